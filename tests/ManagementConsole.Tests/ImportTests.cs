/*
 * Drives the console's permission import end to end. The constructor empties the test database
 * before each test, and CompileFramework builds the shop framework into a fresh temporary folder
 * with its framework XML and two schemas embedded, each schema tagged with a permission base id.
 * One test imports that assembly through the console's file dialog and checks the stored
 * permission names; the other stores its permissions directly with
 * BusinessFrameworkPermissionLoader and then ticks and clears one in the permission editor,
 * reading the role's grants back from the provider after each save.
 */
using System.CodeDom.Compiler;
using System.Data;
using System.IO;
using System.Linq;
using System.Web.Security;
using System.Windows.Forms;
using Metadata.Tests;
using Microsoft.CSharp;
using Vallevan.EnterpriseLibrary.Security;
using Vallevan.Security.UI;
using Xunit;

namespace ManagementConsole.Tests
{
	public class ImportTests
	{
		/// <summary>
		/// xUnit builds a new instance for every test, so each test starts from emptied security
		/// tables.
		/// </summary>
		public ImportTests()
		{
			ConsoleDatabase.Create();
		}

		/// <summary>
		/// The shop framework of the metadata tests, its objects numbered for permissions
		/// (Vallevan.PermissionBaseId 1 and 2).
		/// </summary>
		static string CompileFramework()
		{
			string folder = Path.Combine(Path.GetTempPath(), "console-tests-" + System.Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			CompilerParameters parameters = new CompilerParameters(new[] { "System.dll", "System.Data.dll", "System.Xml.dll" });
			parameters.OutputAssembly = Path.Combine(folder, "Shop.dll");
			// Each pair is a file name and its text; Replace inserts the base id before every
			// ObjectType property of the schema, giving Customer 1 and Order 2.
			string[][] resources = {
				new[] { "Shop.Framework.xml", "<Framework Name=\"Shop\" />" },
				new[] { "Shop.Customer.xsd", ShopFramework.CustomerXsd.Replace("msprop:ObjectType=", "msprop:Vallevan.PermissionBaseId=\"1\" msprop:ObjectType=") },
				new[] { "Shop.Order.xsd", ShopFramework.OrderXsd.Replace("msprop:ObjectType=", "msprop:Vallevan.PermissionBaseId=\"2\" msprop:ObjectType=") } };
			foreach (string[] resource in resources)
			{
				File.WriteAllText(Path.Combine(folder, resource[0]), resource[1]);
				parameters.EmbeddedResources.Add(Path.Combine(folder, resource[0]));
			}
			CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(parameters, ShopFramework.Source);
			Assert.False(results.Errors.HasErrors);
			return parameters.OutputAssembly;
		}

		/// <summary>
		/// Depth first, each control before its own descendants; the file dialog's boxes and
		/// buttons sit nested below the form, not directly on it.
		/// </summary>
		static System.Collections.Generic.IEnumerable<Control> All(Control parent)
		{
			foreach (Control c in parent.Controls) { yield return c; foreach (Control d in All(c)) yield return d; }
		}

		[Fact]
		public void PermissionsAreImportedFromABusinessFramework()
		{
			string framework = CompileFramework();
			// The script runs on the console's UI thread once the shell is up; a failed assertion
			// inside is kept by the host and rethrown by Run after the console closes.
			ConsoleHost.Run(UserTests.Config, host =>
			{
				IPermissionProvider provider = host.Root.Services.Get<IPermissionProvider>();
				ConsoleDatabase.AddSeedPermissionTypes(provider);
				// The permissions list is opened first because ImportPermissions is found only
				// while it has an entry on screen.
				host.Execute("Vallevan.Security.UI.WorkWithPermissions");
				// Queued before the command that opens the file dialog; the host hands each
				// non-message dialog to the next queued handler.
				host.OnDialog(dialog =>
				{
					// Mono's file dialog: the file name box is its editable combo box.
					All(dialog).OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle != ComboBoxStyle.DropDownList).Text = framework;
					All(dialog).OfType<Button>().Single(b => b.Text == "Open").PerformClick();
				});
				host.Execute("ImportPermissions");
				// Message boxes are recorded in the order they open; exactly this one, in the
				// product's spelling, must appear.
				Assert.Equal(new[] { "Permissions sucessfully loaded" }, host.Messages);
				string[] names = provider.GetPermissionDefinitions().Select(p => p.Name).ToArray();
				Assert.Contains("Manage Security", names);
				Assert.Contains("Customer.Insert", names);
				Assert.Contains("Order.Select", names);
			});
		}

		/// <summary>
		/// A tick on an imported permission is stored under the name the loader gave it and shown
		/// again when the editor reopens; None takes it back.
		/// </summary>
		[Fact]
		public void ImportedPermissionsAreGrantedAndRevoked()
		{
			string framework = CompileFramework();
			// The role must exist before the editor opens, since the editor needs both roles and
			// permissions.
			Roles.CreateRole("Admins");
			ConsoleHost.Run(UserTests.Config, host =>
			{
				IPermissionProvider provider = host.Root.Services.Get<IPermissionProvider>();
				ConsoleDatabase.AddSeedPermissionTypes(provider);
				// Stores the framework's permissions directly, so this test does not depend on the
				// file dialog.
				provider.SavePermissions(BusinessFrameworkPermissionLoader.GetPermissions(framework, true));
				// Two passes: the first ticks Insert on Customer, the second ticks None; each
				// handler first checks what the previous pass saved, Insert cleared then set.
				foreach (string column in new[] { "Insert", "None" })
				{
					host.OnDialog(form =>
					{
						TabPage transactions = ConsoleHost.Find<PermissionEditor>(form).Tabs.TabPages.Cast<TabPage>().Single(p => p.Text == "Transaction");
						// Rows.Find by role and object name needs the table keyed on those two
						// columns.
						DataRow customer = ((DataTable)ConsoleHost.Find<DataGridView>(transactions).DataSource).Rows.Find(new object[] { "Admins", "Customer" });
						Assert.Equal(column == "None", (bool)customer["Insert"]);
						customer[column] = true;
						ConsoleHost.Click(form, "SaveAndClose");
					});
					host.Execute("Vallevan.Security.UI.ManageRolePermissions");
					// After the Insert pass Admins holds exactly Customer.Insert; after None it
					// holds nothing.
					Assert.Equal(column == "None" ? new string[0] : new[] { "Customer.Insert" }, provider.GetRolePermissions("Admins").SelectMany(r => r.Permissions));
				}
			});
		}
	}
}
