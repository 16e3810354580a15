/*
 * Exercises the console's permission type and permission lists, the duplicate-name check of the
 * permission form, the permission editor's precondition and the naming rule of
 * PermissionEditorController. Each test starts from emptied tables and runs a script on the
 * console through ConsoleHost: a list is opened by its command, a dialog handler is queued just
 * before the Insert, Update or Delete command whose form it fills, and the outcome is checked both
 * in the provider's store and in the list's grid.
 */
using System.Linq;
using System.Windows.Forms;
using Vallevan.EnterpriseLibrary.Security;
using Vallevan.Security.UI;
using Xunit;

namespace ManagementConsole.Tests
{
	public class PermissionTests
	{
		public PermissionTests()
		{
			ConsoleDatabase.Create();
		}

		/// <summary>
		/// The same provider the console itself uses, taken from the root work item's services.
		/// </summary>
		static IPermissionProvider Provider(ConsoleHost host)
		{
			return host.Root.Services.Get<IPermissionProvider>();
		}

		/// <summary>
		/// Searches only the root's grandchildren work items and returns the grid inside the first
		/// item registered under the name; null when no such list is open.
		/// </summary>
		static DataGridView ListGrid(ConsoleHost host, string name)
		{
			foreach (var workItem in host.Root.WorkItems.SelectMany(w => w.WorkItems))
			{
				Control view = workItem.Items.Get(name) as Control;
				if (view != null)
					return ConsoleHost.Find<DataGridView>(view);
			}
			return null;
		}

		/// <summary>
		/// Moving the current cell to the row's first cell marks the row the next Update or Delete
		/// acts on.
		/// </summary>
		static void SelectRow(DataGridView grid, int index)
		{
			grid.CurrentCell = grid.Rows[index].Cells[0];
		}

		/// <summary>
		/// The last row of each list is deleted; an edited permission keeps its type and target
		/// (neither the first of its list) and its name.
		/// </summary>
		[Fact]
		public void PermissionTypesAndPermissionsListCreateEditDelete()
		{
			ConsoleHost.Run(UserTests.Config, host =>
			{
				host.Execute("Vallevan.Security.UI.WorkWithPermissionsTypes");
				host.OnDialog(form =>
				{
					ConsoleHost.Find<TextBox>(form, "textBoxDescription").Text = "Insert Rows";
					// SaveAndNew stores the type and leaves the form open for another; the two
					// saved this way get the default scope, Transaction.
					ConsoleHost.Click(form, "SaveAndNew");
					ConsoleHost.Find<TextBox>(form, "textBoxDescription").Text = "Update Rows";
					ConsoleHost.Click(form, "SaveAndNew");
					ConsoleHost.Find<TextBox>(form, "textBoxDescription").Text = "Old Type";
					// Index 2 of the component list is the Process scope, as the stored "Old
					// Type:Process" confirms.
					ConsoleHost.Find<ComboBox>(form, "comboBoxComponentType").SelectedIndex = 2;
					ConsoleHost.Click(form, "SaveAndClose");
				});
				host.Execute("Insert");
				// Sorted, because the store's order is not what is checked here.
				Assert.Equal(new[] { "Insert Rows:Transaction", "Old Type:Process", "Update Rows:Transaction" }, Provider(host).GetPermissionTypes().Select(t => t.Description + ":" + t.Scope).OrderBy(s => s));
				DataGridView typesGrid = ListGrid(host, "PermissionType");
				// The grid lists types in the order they were added, so row 2 is the third one,
				// "Old Type".
				Assert.Equal("Old Type", ((PermissionType)typesGrid.Rows[2].DataBoundItem).Description);

				SelectRow(typesGrid, 2);
				host.OnDialog(form =>
				{
					ConsoleHost.Find<TextBox>(form, "textBoxDescription").Text = "Gone Type";
					ConsoleHost.Click(form, "SaveAndClose");
				});
				host.Execute("Update");
				Assert.Contains("Gone Type", Provider(host).GetPermissionTypes().Select(t => t.Description));
				SelectRow(typesGrid, 2);
				// The form opened by Delete removes the type only when its own Delete entry is
				// clicked.
				host.OnDialog(form => ConsoleHost.Click(form, "Delete"));
				host.Execute("Delete");
				PermissionType[] types = Provider(host).GetPermissionTypes();
				Assert.Equal(new[] { "Insert Rows", "Update Rows" }, types.Select(t => t.Description));
				Assert.Equal(2, typesGrid.Rows.Count);

				// The targets offered are those of the permissions stored already (an import stores the
				// application too).
				Provider(host).SavePermissions(new[] {
					new PermissionDefinition("Lines.InsertRows", 0, "Insert lines", "Lines", types[0].Id, 0),
					new PermissionDefinition("Orders.UpdateRows", 0, "Update orders", "Orders", types[1].Id, 0) });
				host.Execute("Vallevan.Security.UI.WorkWithPermissions");
				host.OnDialog(form =>
				{
					// Only name and description are filled; the stored target and type come out as
					// Lines and types[0], the first entries each list offers.
					ConsoleHost.Find<TextBox>(form, "textBoxName").Text = "Lines.Extra";
					ConsoleHost.Find<TextBox>(form, "textBoxDescription").Text = "Extra";
					ConsoleHost.Click(form, "SaveAndClose");
				});
				host.Execute("Insert");
				PermissionDefinition extra = Provider(host).GetPermissionDefinitions().Single(p => p.Name == "Lines.Extra");
				Assert.Equal("Lines", extra.VallevanObjectName);
				Assert.Equal(types[0].Id, extra.PermissionTypeId);
				DataGridView permissionsGrid = ListGrid(host, "Permission");
				Assert.Equal(3, permissionsGrid.Rows.Count);

				// The grid keeps insertion order: Lines.InsertRows, Orders.UpdateRows,
				// Lines.Extra, so row 1 is Orders.UpdateRows and row 2 Lines.Extra.
				SelectRow(permissionsGrid, 1);
				host.OnDialog(form =>
				{
					// A stored permission's name cannot be changed in the form.
					Assert.True(ConsoleHost.Find<TextBox>(form, "textBoxName").ReadOnly);
					ConsoleHost.Find<TextBox>(form, "textBoxDescription").Text = "Update all orders";
					ConsoleHost.Click(form, "SaveAndClose");
				});
				host.Execute("Update");
				PermissionDefinition edited = Provider(host).GetPermissionDefinitions().Single(p => p.Name == "Orders.UpdateRows");
				// Target Orders and type types[1] survive the edit, rather than falling back to
				// the first entries of their lists.
				Assert.Equal("Update all orders:Orders:" + types[1].Id, edited.Description + ":" + edited.VallevanObjectName + ":" + edited.PermissionTypeId);
				SelectRow(permissionsGrid, 2);
				host.OnDialog(form => ConsoleHost.Click(form, "Delete"));
				host.Execute("Delete");
				Assert.Equal(new[] { "Lines.InsertRows", "Orders.UpdateRows" }, Provider(host).GetPermissionDefinitions().Select(p => p.Name));
				Assert.Equal(2, permissionsGrid.Rows.Count);
			});
		}

		/// <summary>
		/// A permission name stored already: the adapter's own check refuses it, its message is
		/// shown and the form stays open.
		/// </summary>
		[Fact]
		public void ExistingPermissionNameIsRefused()
		{
			ConsoleHost.Run(UserTests.Config, host =>
			{
				IPermissionProvider provider = Provider(host);
				provider.AddPermissionType(new PermissionType(0, "Insert Rows", PermissionScope.Transaction));
				provider.SavePermissions(new[] { new PermissionDefinition("Orders.InsertRows", 0, "Insert orders", "Orders", provider.GetPermissionTypes().Single().Id, 0) });
				host.Execute("Vallevan.Security.UI.WorkWithPermissions");
				host.OnDialog(form =>
				{
					ConsoleHost.Find<TextBox>(form, "textBoxName").Text = "Orders.InsertRows";
					ConsoleHost.Find<TextBox>(form, "textBoxDescription").Text = "Again";
					// The refusal's message box is recorded and closed by the host while the click
					// is still running.
					ConsoleHost.Click(form, "SaveAndClose");
					Assert.True(form.Visible);
					// The form is still open after the refusal, so the handler closes it itself.
					form.Close();
				});
				host.Execute("Insert");
				Assert.Equal(new[] { "A Permission with this Application Id, Permission already exists." }, host.Messages);
				// The stored permission is untouched, its description still the original one.
				Assert.Equal("Insert orders", provider.GetPermissionDefinitions().Single().Description);
			});
		}

		/// <summary>
		/// With no roles or no permissions the editor is not opened; the code's message tells why.
		/// </summary>
		[Fact]
		public void PermissionEditorNeedsRolesAndPermissions()
		{
			ConsoleHost.Run(UserTests.Config, host =>
			{
				// No handler is queued: an editor opening here would count as an unexpected dialog
				// and fail the test.
				host.Execute("Vallevan.Security.UI.ManageRolePermissions");
				Assert.Equal(new[] { "You need to define roles and permissions before granting permissions" }, host.Messages);
			});
		}

		[Fact]
		public void PermissionNamesFollowTheScope()
		{
			// Data source and transaction scopes give the trimmed object, a dot and the type with
			// spaces removed; process uses "$" instead; a web page takes the type name as it is.
			Assert.Equal("Orders.ReadOnly", PermissionEditorController.GetPermissionName(" Orders ", PermissionScope.DataSource, "Read Only"));
			Assert.Equal("Orders.ReadOnly", PermissionEditorController.GetPermissionName("Orders", PermissionScope.Transaction, "Read Only"));
			Assert.Equal("Orders$ReadOnly", PermissionEditorController.GetPermissionName("Orders", PermissionScope.Process, "Read Only"));
			Assert.Equal("Read Only", PermissionEditorController.GetPermissionName("Orders", PermissionScope.WebPage, "Read Only"));
		}
	}
}
