/*
 * Shows a ModifyUserControl as the smart part of a work item over a MembershipUser and adds
 * nothing else of its own.
 */
using System.Windows.Forms;
using Vallevan.Practices.CompositeUI.WorkItems;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI.Collections;
using Vallevan.Practices.CompositeUI;
using System.Web.Security;

namespace Vallevan.Security.UI
{
	public class ModifyUserWorkItem : SimpleWorkItem<MembershipUser>
	{
		public ModifyUserWorkItem()
			: base()
		{
			SmartPart = new ModifyUserControl();
		}
	}
}
