/*
 * Edits a membership user's role assignments in an MNListBoxControl. Show titles the window with
 * the user's name and fills the control with every role and with the user's current roles. On
 * SaveAndClose, rows added to the selected-items table are passed to Roles.AddUserToRoles and
 * deleted rows to Roles.RemoveUserFromRoles. The parent form's DialogResult is then set to OK.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Vallevan.Practices.CompositeUI;
using Vallevan.Practices.CompositeUI.WorkItems;
using Vallevan.Practices.CompositeUI.Workspaces;
using Microsoft.Practices.CompositeUI.Commands;
using System.Web.Security;
using System.Resources;
using Vallevan.Resources;

namespace Vallevan.Security.UI
{
	public class UserRoleWorkItems : SimpleWorkItem<MembershipUser>
	{
		MNListBoxControl m_Control;
		ResourceManager m_ResourceManager = ResourcesManager.Instance;

		public UserRoleWorkItems()
			: base()
		{
			m_Control = new MNListBoxControl();
			SmartPart = m_Control;
		}

		protected override System.Collections.Generic.IEnumerable<Practices.CompositeUI.UICommandDefinition> GetUICommandDefinition(string site)
		{
			return new UICommandDefinition[] {
				new UICommandDefinition(Constants.Command.SaveAndClose, m_ResourceManager.GetString(Constants.ResourceKeys.captionSaveAndClose),
				FormDefinition.Site, Constants.Images.SaveAndClose, Keys.Return)
			};
		}

		public override void Show(MembershipUser value, Vallevan.Practices.CompositeUI.VallevanMode mode)
		{
			m_Control.GetSmartPartInfo(typeof(ExtendedWindowSmartPartInfo)).Title 
				= String.Format(m_ResourceManager.GetString("RolesFor"), value.UserName);
			// Both "Name" arguments match the column that the two save helpers read.
			m_Control.Initialize(Role.FromArrayToList(Roles.GetAllRoles()), Role.FromArrayToList(Roles.GetRolesForUser(value.UserName)), "Name", "Name", true);
			base.Show(value, mode);
		}

		[CommandHandler(Constants.Command.SaveAndClose)]
		public void Save(object sender, EventArgs args)
		{
			string[] addedRoles = GetAddedRoles();
			string[] deletedRoles = GetDeletedRoles();

			// Each call is skipped for an empty array, so a save with no changes makes no role
			// calls.
			if (addedRoles.Length > 0)
				Roles.AddUserToRoles(Instance.UserName, addedRoles);

			if (deletedRoles.Length > 0)
				Roles.RemoveUserFromRoles(Instance.UserName, deletedRoles);

			m_Control.ParentForm.DialogResult = DialogResult.OK;
		}

		string[] GetAddedRoles()
		{
			List<string> lista = new List<string>();

			foreach (DataRow row in m_Control.SelectedItems.Rows)
				if (row.RowState == DataRowState.Added)
					lista.Add((string)row["Name"]);

			return lista.ToArray();
		}

		string[] GetDeletedRoles()
		{
			List<string> lista = new List<string>();

			// Deleted rows cannot be read in their current version. A view filtered to Deleted
			// rows is used instead, and Name is read from the Original version.
			DataView deletedRows = new DataView(m_Control.SelectedItems, "", "", DataViewRowState.Deleted);
			foreach (DataRowView row in deletedRows)
				lista.Add((string)row.Row["Name", DataRowVersion.Original]);

			return lista.ToArray();
		}
	}
}
