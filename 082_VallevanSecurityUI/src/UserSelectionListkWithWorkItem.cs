/*
 * Lets the user pick one membership user from a modal UserWorkWith list. On run start, a
 * controller is created and filled, and the list is shown modally. After ShowModal returns, the
 * selected row is kept for the MembershipUser property, which is null until then or when no row is
 * selected.
 */
using Microsoft.Practices.CompositeUI.Collections;
using Vallevan.Practices.CompositeUI;
using System.Web.Security;

namespace Vallevan.Security.UI
{
	public class UserSelectionListkWithWorkItem : Practices.CompositeUI.WorkItems.SimpleSelectionListWorkItemBase<UserWorkWith>
	{
		MembershipUser m_User = null;

		public UserSelectionListkWithWorkItem()
			: base()
		{
			UICommandDefinitionContainer.Add(
				Vallevan.Practices.CompositeUI.Constants.StandardCommandDefinitions.GetCommandDefinitions(
				Site, Constants.Command.Tasks, Constants.Command.Select, Constants.Command.Refresh));
		}

		protected override void OnRunStarted()
		{
			base.OnRunStarted();

			Items.AddNew<UserWorkWithController>().Fill();
			UserWorkWith ctl = Items.AddNew<UserWorkWith>();
			this.ShowModal(ctl);
			m_User = ctl.CurrentDataRow;
		}

		internal MembershipUser MembershipUser
		{
			get { return m_User; }
		}
	}
}
