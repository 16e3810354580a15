using System.Data;
using System.Linq;
using System.Web.Security;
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

		static IPermissionProvider Provider(ConsoleHost host)
		{
			return host.Root.Services.Get<IPermissionProvider>();
		}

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

		static void SelectRow(DataGridView grid, int index)
		{
			grid.CurrentCell = grid.Rows[index].Cells[0];
		}

		[Fact]
		public void PermissionTypesAndPermissionsListCreateEditDelete()
		{
			ConsoleHost.Run(UserTests.Config, host =>
			{
				host.Execute("Vallevan.Security.UI.WorkWithPermissionsTypes");
				host.OnDialog(form =>
				{
					ConsoleHost.Find<TextBox>(form, "textBoxDescription").Text = "Old Type";
					ConsoleHost.Find<ComboBox>(form, "comboBoxComponentType").SelectedIndex = 2;
					ConsoleHost.Click(form, "SaveAndNew");
					ConsoleHost.Find<TextBox>(form, "textBoxDescription").Text = "Insert Rows";
					ConsoleHost.Click(form, "SaveAndClose");
				});
				host.Execute("Insert");
				PermissionType[] types = Provider(host).GetPermissionTypes();
				Assert.Equal(new[] { "Insert Rows:Transaction", "Old Type:Process" }, types.Select(t => t.Description + ":" + t.Scope).OrderBy(s => s));
				DataGridView typesGrid = ListGrid(host, "PermissionType");
				Assert.Equal(2, typesGrid.Rows.Count);

				SelectRow(typesGrid, typesGrid.Rows.Cast<DataGridViewRow>().Single(r => ((PermissionType)r.DataBoundItem).Description == "Old Type").Index);
				host.OnDialog(form =>
				{
					ConsoleHost.Find<TextBox>(form, "textBoxDescription").Text = "Gone Type";
					ConsoleHost.Click(form, "SaveAndClose");
				});
				host.Execute("Update");
				Assert.Contains("Gone Type", Provider(host).GetPermissionTypes().Select(t => t.Description));
				SelectRow(typesGrid, typesGrid.Rows.Cast<DataGridViewRow>().Single(r => ((PermissionType)r.DataBoundItem).Description == "Gone Type").Index);
				host.OnDialog(form => ConsoleHost.Click(form, "Delete"));
				host.Execute("Delete");
				PermissionType insertRows = Provider(host).GetPermissionTypes().Single();
				Assert.Equal("Insert Rows", insertRows.Description);

				// The targets offered are those of the permissions stored already (an import stores the
				// application too).
				Provider(host).SavePermissions(new[] { new PermissionDefinition("Orders.InsertRows", 0, "Insert orders", "Orders", insertRows.Id, (int)PermissionScope.Transaction) });
				host.Execute("Vallevan.Security.UI.WorkWithPermissions");
				host.OnDialog(form =>
				{
					ConsoleHost.Find<TextBox>(form, "textBoxName").Text = "Orders.Extra";
					ConsoleHost.Find<TextBox>(form, "textBoxDescription").Text = "Extra";
					ConsoleHost.Click(form, "SaveAndClose");
				});
				host.Execute("Insert");
				PermissionDefinition extra = Provider(host).GetPermissionDefinitions().Single(p => p.Name == "Orders.Extra");
				Assert.Equal("Orders", extra.VallevanObjectName);
				Assert.Equal(insertRows.Id, extra.PermissionTypeId);
				DataGridView permissionsGrid = ListGrid(host, "Permission");
				Assert.Equal(2, permissionsGrid.Rows.Count);

				SelectRow(permissionsGrid, permissionsGrid.Rows.Cast<DataGridViewRow>().Single(r => ((PermissionDefinition)r.DataBoundItem).Name == "Orders.Extra").Index);
				host.OnDialog(form =>
				{
					ConsoleHost.Find<TextBox>(form, "textBoxDescription").Text = "Extra rights";
					ConsoleHost.Click(form, "SaveAndClose");
				});
				host.Execute("Update");
				Assert.Equal("Extra rights", Provider(host).GetPermissionDefinitions().Single(p => p.Name == "Orders.Extra").Description);
				SelectRow(permissionsGrid, 0);
				host.OnDialog(form => ConsoleHost.Click(form, "Delete"));
				host.Execute("Delete");
				Assert.Equal(new[] { "Orders.Extra" }, Provider(host).GetPermissionDefinitions().Select(p => p.Name));
			});
		}

		[Fact]
		public void RolePermissionsAreGrantedAndRevoked()
		{
			Roles.CreateRole("Admins");
			ConsoleHost.Run(UserTests.Config, host =>
			{
				IPermissionProvider provider = Provider(host);
				provider.AddPermissionType(new PermissionType(0, "Insert Rows", PermissionScope.Transaction));
				int typeId = provider.GetPermissionTypes().Single().Id;
				provider.SavePermissions(new[] { new PermissionDefinition("Orders.InsertRows", 0, "Insert orders", "Orders", typeId, (int)PermissionScope.Transaction) });

				host.OnDialog(form =>
				{
					PermissionEditor editor = ConsoleHost.Find<PermissionEditor>(form);
					Assert.Equal(new[] { "Transaction" }, editor.Tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
					DataTable permissions = (DataTable)ConsoleHost.Find<DataGridView>(editor.Tabs.TabPages[0]).DataSource;
					DataRow row = permissions.Rows.Find(new object[] { "Admins", "Orders" });
					row["Insert Rows"] = true;
					Assert.True((bool)row["All"]);
					ConsoleHost.Click(form, "Save");
					Assert.Equal(new[] { "Orders.InsertRows" }, provider.GetRolePermissions("Admins").Single().Permissions);
					row["None"] = true;
					Assert.False((bool)row["Insert Rows"]);
					ConsoleHost.Click(form, "SaveAndClose");
				});
				host.Execute("Vallevan.Security.UI.ManageRolePermissions");
				Assert.Empty(provider.GetRolePermissions("Admins").SelectMany(r => r.Permissions));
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
				host.Execute("Vallevan.Security.UI.ManageRolePermissions");
				Assert.Equal(new[] { "You need to define roles and permissions before granting permissions" }, host.Messages);
			});
		}

		[Fact]
		public void PermissionNamesFollowTheScope()
		{
			Assert.Equal("Orders.ReadOnly", PermissionEditorController.GetPermissionName(" Orders ", PermissionScope.DataSource, "Read Only"));
			Assert.Equal("Orders.ReadOnly", PermissionEditorController.GetPermissionName("Orders", PermissionScope.Transaction, "Read Only"));
			Assert.Equal("Orders$ReadOnly", PermissionEditorController.GetPermissionName("Orders", PermissionScope.Process, "Read Only"));
			Assert.Equal("Read Only", PermissionEditorController.GetPermissionName("Orders", PermissionScope.WebPage, "Read Only"));
		}
	}
}
