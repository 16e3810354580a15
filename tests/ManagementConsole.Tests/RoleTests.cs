/*
 * Drives the role screens of the management console. Each test starts from an emptied security
 * database and adds members with the Membership and Roles APIs. It runs the console through
 * ConsoleHost with the /config arguments from UserTests. Handlers for dialogs are queued with
 * OnDialog before the command that opens them, because dialogs are handed to handlers in order.
 * Results are checked through the Roles API, and refusals through the message boxes ConsoleHost
 * records.
 */
using System.Data;
using System.Linq;
using System.Web.Security;
using System.Windows.Forms;
using Vallevan.Security.UI;
using Xunit;

namespace ManagementConsole.Tests
{
	public class RoleTests
	{
		public RoleTests()
		{
			// xUnit makes a new instance for each test, so every test starts with emptied tables
			// and these two users.
			ConsoleDatabase.Create();
			MembershipCreateStatus status;
			Membership.CreateUser("bob", "secret1", "bob@example.org", null, null, true, out status);
			Membership.CreateUser("carol", "secret1", "carol@example.org", null, null, true, out status);
		}

		static DataGridView RolesGrid(ConsoleHost host)
		{
			// Single finds the one roles work item two levels below the root; it throws unless
			// WorkWithRoles has been executed exactly once.
			RoleWorkWithWorkItem roles = host.Root.WorkItems.SelectMany(w => w.WorkItems).OfType<RoleWorkWithWorkItem>().Single();
			// The work item's "Role" item is a control; the first grid under it is the role list.
			return ConsoleHost.Find<DataGridView>((Control)roles.Items.Get("Role"));
		}

		static void Select(DataGridView grid, string roleName)
		{
			// Rows are bound to Role objects; First throws when no row has the name.
			DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().First(r => ((Role)r.DataBoundItem).Name == roleName);
			// Making the row current is what Update and Delete act on.
			grid.CurrentCell = row.Cells[0];
		}

		/// <summary>
		/// Picks a user in the user selection list the role form opens.
		/// </summary>
		static void PickUser(ConsoleHost host, Form roleForm, string userName)
		{
			// Queued before the click below, because the click opens the selection list and
			// ConsoleHost hands it the next handler in the queue.
			host.OnDialog(list =>
			{
				DataGridView users = ConsoleHost.Find<DataGridView>(list);
				// The selection list's rows are bound to MembershipUser, unlike the role form's
				// member grid, which is bound to DataRowView.
				DataGridViewRow row = users.Rows.Cast<DataGridViewRow>().First(r => ((MembershipUser)r.DataBoundItem).UserName == userName);
				// The selection is cleared first so that the chosen user is the only row selected
				// when Select is clicked.
				users.ClearSelection();
				row.Selected = true;
				users.CurrentCell = row.Cells[0];
				ConsoleHost.Click(list, "Select");
			});
			ConsoleHost.Find<Button>(roleForm, "buttonAddUser").PerformClick();
		}

		[Fact]
		public void RolesListCreateEditDeleteAddAndRemoveUsers()
		{
			ConsoleHost.Run(UserTests.Config, host =>
			{
				host.Execute("Vallevan.Security.UI.WorkWithRoles");
				// The role form's handler is queued before Insert opens the form; the picker's
				// handler is queued from inside it.
				host.OnDialog(form =>
				{
					ConsoleHost.Find<TextBox>(form, "textBoxName").Text = "Admins";
					PickUser(host, form, "bob");
					// SaveAndNew saves the first role and keeps the form open, so a second name
					// can be typed.
					ConsoleHost.Click(form, "SaveAndNew");
					ConsoleHost.Find<TextBox>(form, "textBoxName").Text = "Editors";
					ConsoleHost.Click(form, "SaveAndClose");
				});
				host.Execute("Insert");
				DataGridView grid = RolesGrid(host);
				// The grid's row order is not relied on, so the names are sorted before comparing.
				Assert.Equal(new[] { "Admins", "Editors" }, grid.Rows.Cast<DataGridViewRow>().Select(r => ((Role)r.DataBoundItem).Name).OrderBy(n => n));
				Assert.Equal(new[] { "bob" }, Roles.GetUsersInRole("Admins"));

				Select(grid, "Admins");
				host.OnDialog(form =>
				{
					// An existing role's name cannot be edited.
					Assert.True(ConsoleHost.Find<TextBox>(form, "textBoxName").ReadOnly);
					PickUser(host, form, "carol");
					DataGridView users = ConsoleHost.Find<DataGridView>(form, "usersDataGridView");
					// Removal acts on the current row of the member grid, found by its UserName
					// column.
					users.CurrentCell = users.Rows.Cast<DataGridViewRow>().First(r => (string)((DataRowView)r.DataBoundItem)["UserName"] == "bob").Cells[0];
					ConsoleHost.Find<Button>(form, "buttonRemoveUser").PerformClick();
					ConsoleHost.Click(form, "SaveAndClose");
				});
				host.Execute("Update");
				Assert.Equal(new[] { "carol" }, Roles.GetUsersInRole("Admins"));

				Select(grid, "Editors");
				// Delete opens a confirmation form; its Delete entry confirms.
				host.OnDialog(form => ConsoleHost.Click(form, "Delete"));
				host.Execute("Delete");
				Assert.Equal(new[] { "Admins" }, Roles.GetAllRoles());
			});
		}

		/// <summary>
		/// A member removed and picked again before the save stays in the role, and the save goes through.
		/// </summary>
		[Fact]
		public void AMemberRemovedAndPickedAgainStaysInTheRole()
		{
			// The role and its one member are made before the console starts, so the member grid
			// opens with one row.
			Roles.CreateRole("Admins");
			Roles.AddUserToRole("bob", "Admins");
			ConsoleHost.Run(UserTests.Config, host =>
			{
				host.Execute("Vallevan.Security.UI.WorkWithRoles");
				Select(RolesGrid(host), "Admins");
				host.OnDialog(form =>
				{
					DataGridView users = ConsoleHost.Find<DataGridView>(form, "usersDataGridView");
					// Row 0 is the only member, which is then removed and picked again.
					users.CurrentCell = users.Rows[0].Cells[0];
					ConsoleHost.Find<Button>(form, "buttonRemoveUser").PerformClick();
					PickUser(host, form, "bob");
					ConsoleHost.Click(form, "SaveAndClose");
					// If the save did not close the form, the form is closed here, so the console
					// does not wait out its 30-second limit.
					if (form.Visible)
						form.Close();
				});
				host.Execute("Update");
				// No message box was recorded, so the save was not refused.
				Assert.Empty(host.Messages);
				Assert.Equal(new[] { "bob" }, Roles.GetUsersInRole("Admins"));
			});
		}

		/// <summary>
		/// An empty role name (the provider's ArgumentException) and a name taken already (the
		/// controller's message): each refusal is shown and the form stays open.
		/// </summary>
		[Fact]
		public void EmptyAndExistingRoleNamesAreRefused()
		{
			Roles.CreateRole("Admins");
			ConsoleHost.Run(UserTests.Config, host =>
			{
				host.Execute("Vallevan.Security.UI.WorkWithRoles");
				host.OnDialog(form =>
				{
					// Saving with an empty name must be refused while the form stays open.
					ConsoleHost.Click(form, "SaveAndClose");
					Assert.True(form.Visible);
					ConsoleHost.Find<TextBox>(form, "textBoxName").Text = "Admins";
					ConsoleHost.Click(form, "SaveAndClose");
					Assert.True(form.Visible);
					form.Close();
				});
				host.Execute("Insert");
				// The first message is the text of a fresh ArgumentException, so the provider's
				// exception message is shown unchanged; the duplicate name gives the controller's
				// own message.
				Assert.Equal(new[] { new System.ArgumentException().Message, "Role already exists" }, host.Messages);
				// Neither refused save added a role.
				Assert.Equal(new[] { "Admins" }, Roles.GetAllRoles());
			});
		}
	}
}
