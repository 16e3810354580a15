/*
 * Drives the user screens of the management console against the emptied test database. Each test
 * starts the console with Config through ConsoleHost.Run. The script executes commands as menu
 * clicks would, and dialog handlers are queued with OnDialog just before the command that opens
 * the dialog. Message boxes are closed and their text collected in host.Messages, which the tests
 * compare. Outcomes are checked through Membership and Roles, or in the grid itself.
 */
using System.Linq;
using System.Web.Security;
using System.Windows.Forms;
using Infragistics.Win.UltraWinExplorerBar;
using Microsoft.Practices.CompositeUI;
using Vallevan.EnterpriseLibrary.Security;
using Vallevan.EnterpriseLibrary.Security.Administration;
using Vallevan.Security.UI;
using Xunit;

namespace ManagementConsole.Tests
{
	public class UserTests
	{
		/// <summary>
		/// Passed as the console's command-line arguments; RoleTests reuses these arguments, hence
		/// internal.
		/// </summary>
		internal static readonly string[] Config = { "/config:entlib.config" };

		/// <summary>
		/// Runs before each test, so every test starts with empty tables.
		/// </summary>
		public UserTests()
		{
			ConsoleDatabase.Create();
		}

		static void CreateUser(ConsoleHost host, string name, string email)
		{
			// The handler is queued before Insert opens the wizard.
			host.OnDialog(dialog =>
			{
				ConsoleHost.Find<TextBox>(dialog, "textBoxUserName").Text = name;
				ConsoleHost.Find<TextBox>(dialog, "textBoxPassword").Text = "secret1";
				ConsoleHost.Find<TextBox>(dialog, "textBoxConfirmPassword").Text = "secret1";
				ConsoleHost.Find<TextBox>(dialog, "textBoxEmail").Text = email;
				ConsoleHost.Click(dialog, "SaveAndClose");
			});
			host.Execute("Insert");
		}

		static DataGridView UsersGrid(ConsoleHost host)
		{
			// Single throws unless WorkWithUsers has been executed once, making exactly one users
			// work item.
			UsersWorkWithWorkItem users = host.Root.WorkItems.SelectMany(w => w.WorkItems).OfType<UsersWorkWithWorkItem>().Single();
			return ConsoleHost.Find<DataGridView>((Control)users.Items.Get("Users"));
		}

		static void Select(DataGridView grid, string userName)
		{
			// Only the named user's row ends up selected; the rest are deselected.
			foreach (DataGridViewRow row in grid.Rows)
				row.Selected = ((MembershipUser)row.DataBoundItem).UserName == userName;
			// The first selected row becomes current; First throws if no row has the name.
			grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().First(r => r.Selected).Cells[0];
		}

		[Fact]
		public void StartsWithConfigFileAndShowsTheSecurityMenu()
		{
			// Without /config: the console reads the same sections from its own configuration; in this
			// process System.Web has taken over that configuration by then, so only /config: is run.
			foreach (string[] args in new[] { Config })
			{
				// The loop runs once, with the /config arguments only.
				ConsoleHost.Run(args, host =>
				{
					// The permission provider must be registered as a root service once the
					// console is up.
					Assert.NotNull(host.Root.Services.Get<IPermissionProvider>());
					UltraExplorerBar menu = ConsoleHost.Find<MenuPanel>(host.Application.Shell).ExplorerBar;
					// Single requires the explorer bar to hold exactly one group.
					UltraExplorerBarGroup security = menu.Groups.Cast<UltraExplorerBarGroup>().Single();
					Assert.Equal("Security", security.Text);
					Assert.Equal(new[] { "Users", "Roles", "Grant Permissions", "Permission Types", "Permissions" },
						security.Items.Cast<UltraExplorerBarItem>().Select(i => i.Text).ToArray());
				});
			}
		}

		[Fact]
		public void UsersCreateListFilterModifyUnlockResetDelete()
		{
			ConsoleHost.Run(Config, host =>
			{
				host.Execute("Vallevan.Security.UI.WorkWithUsers");
				// An empty name: the provider's answer is shown and the wizard stays open.
				host.OnDialog(dialog =>
				{
					ConsoleHost.Click(dialog, "SaveAndClose");
					Assert.True(dialog.Visible);
					dialog.Close();
				});
				host.Execute("Insert");
				// The provider's status name is shown as the message for an empty user name.
				Assert.Equal(new[] { "InvalidUserName" }, host.Messages);
				CreateUser(host, "alice", "alice@example.org");
				CreateUser(host, "bob", "bob@example.org");
				DataGridView grid = UsersGrid(host);
				// Only the two saved users are listed; the refused one was not created.
				Assert.Equal(2, grid.Rows.Count);

				// The filter boxes sit on the grid's grandparent.
				Control view = grid.Parent.Parent;
				ConsoleHost.Find<TextBox>(view, "textBoxUserName").Text = "bo";
				host.Execute("Refresh");
				// "bo" matches only one user, and the first cell shows the user name.
				Assert.Equal(new[] { "bob" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].FormattedValue));
				ConsoleHost.Find<TextBox>(view, "textBoxUserName").Text = "";
				// The name filter is cleared first, so only the e-mail filter "alice@" applies.
				ConsoleHost.Find<TextBox>(view, "textBoxEmail").Text = "alice@";
				host.Execute("Refresh");
				Assert.Equal(new[] { "alice" }, grid.Rows.Cast<DataGridViewRow>().Select(r => ((MembershipUser)r.DataBoundItem).UserName));
				ConsoleHost.Find<TextBox>(view, "textBoxEmail").Text = "";
				// Both filters are emptied, so both users are listed again before the later
				// selections.
				host.Execute("Refresh");

				Select(grid, "bob");
				host.OnDialog(dialog =>
				{
					ConsoleHost.Find<TextBox>(dialog, "textBoxEmail").Text = "robert@example.org";
					ConsoleHost.Click(dialog, "SaveAndClose");
				});
				host.Execute("Update");
				// The change is checked in the database through Membership, not in the grid.
				Assert.Equal("robert@example.org", Membership.GetUser("bob").Email);

				// Login is switched off directly in the table; the next assertion shows the
				// provider reads this as locked out until Unlock.
				ConsoleDatabase.Execute("UPDATE User SET UserCanLogin = 0 WHERE UserName = 'bob'");
				Select(grid, "bob");
				host.Execute("Unlock");
				Assert.False(Membership.GetUser("bob").IsLockedOut);
				// The message shows the user name in upper case.
				Assert.Equal("User BOB unlocked", host.Messages.Last());

				// ResetPassword acts on the same current row, since the selection has not changed.
				host.Execute("ResetPassword");
				Assert.StartsWith("BOB: ", host.Messages.Last());
				// The message is "BOB: " plus the new password; that prefix is 5 characters, so
				// Substring(5) leaves the password, which must validate.
				Assert.True(Membership.ValidateUser("bob", host.Messages.Last().Substring(5)));

				// The last row, then the only one: each time the list is reloaded shorter.
				foreach (string userName in new[] { "bob", "alice" })
				{
					Select(grid, userName);
					host.OnDialog(dialog => ConsoleHost.Click(dialog, "Delete"));
					host.Execute("Delete");
					// Each deletion is confirmed in the database, not just in the grid.
					Assert.Empty(Membership.FindUsersByName(userName));
				}
				// After both deletions the grid has no rows left.
				Assert.Equal(0, grid.Rows.Count);
			});
		}

		/// <summary>
		/// The list loads 60 users at first and the next page as it scrolls, without repeating any.
		/// </summary>
		[Fact]
		public void UsersArePagedAsTheListScrolls()
		{
			MembershipCreateStatus status;
			for (int i = 0; i < 65; i++)
				Membership.CreateUser("user" + i.ToString("00"), "secret1", "u" + i + "@example.org", null, null, true, out status);
			ConsoleHost.Run(Config, host =>
			{
				host.Execute("Vallevan.Security.UI.WorkWithUsers");
				DataGridView grid = UsersGrid(host);
				// Unfiltered, then filtered by name and by e-mail: the same pages.
				foreach (string[] filter in new[] { new[] { "textBoxUserName", "" }, new[] { "textBoxUserName", "user" }, new[] { "textBoxEmail", "example.org" } })
				{
					// The filter boxes sit on the grid's grandparent.
					Control view = grid.Parent.Parent;
					// The name box is emptied each round so the previous name filter does not
					// carry over.
					ConsoleHost.Find<TextBox>(view, "textBoxUserName").Text = "";
					ConsoleHost.Find<TextBox>(view, filter[0]).Text = filter[1];
					host.Execute("Refresh");
					// Each load, filtered or not, brings 60 of the 65 users.
					Assert.Equal(60, grid.Rows.Count);
					// As the grid does when its user scrolls down to row 50.
					typeof(DataGridView).GetMethod("OnScroll", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
						.Invoke(grid, new object[] { new ScrollEventArgs(ScrollEventType.SmallIncrement, 50) });
					// After the scroll, all 65 different names are in the grid.
					Assert.Equal(65, grid.Rows.Cast<DataGridViewRow>().Select(r => ((MembershipUser)r.DataBoundItem).UserName).Distinct().Count());
				}
			});
		}

		[Fact]
		public void UserRolesAreChanged()
		{
			Roles.CreateRole("Admins");
			Roles.CreateRole("Editors");
			MembershipCreateStatus status;
			Membership.CreateUser("carol", "secret1", "carol@example.org", null, null, true, out status);
			// The user starts in Editors only.
			Roles.AddUserToRole("carol", "Editors");
			ConsoleHost.Run(Config, host =>
			{
				host.Execute("Vallevan.Security.UI.WorkWithUsers");
				Select(UsersGrid(host), "carol");
				host.OnDialog(dialog =>
				{
					ListBox available = ConsoleHost.Find<ListBox>(dialog, "listBoxAvailable");
					ListBox selected = ConsoleHost.Find<ListBox>(dialog, "listBoxSelected");
					// The final assertion needs index 0 of the available list to be Admins.
					available.SelectedIndex = 0;
					ConsoleHost.Find<Button>(dialog, "buttonAdd").PerformClick();
					// The selected list's items are DataRowViews with a Name column; Editors is
					// found by that column to be removed.
					selected.SelectedIndex = selected.Items.Cast<System.Data.DataRowView>().ToList().FindIndex(r => (string)r["Name"] == "Editors");
					ConsoleHost.Find<Button>(dialog, "buttonRemove").PerformClick();
					ConsoleHost.Click(dialog, "SaveAndClose");
				});
				// The Roles command opens the role dialog for the current user.
				host.Execute("Roles");
			});
			// Checked after Run returns, once the console has closed: only the added role is left.
			Assert.Equal(new[] { "Admins" }, Roles.GetRolesForUser("carol"));
		}
	}
}
