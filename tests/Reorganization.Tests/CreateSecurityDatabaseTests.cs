/*
 * Drives the "Create Security Database" window and the reorganization factory against MySQL test
 * databases made by ReorganizationDatabase. Each test recreates its own database and writes a
 * configuration pointing at it, whose versions section holds the given plug-in entries. It then
 * checks the window's label text, row counts in the new tables, or which provider the factory
 * resolves.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Vallevan.Configuration;
using Vallevan.EnterpriseLibrary.Reorganization;
using Vallevan.Reorganization;
using Vallevan.Security.Database.Reorganization;
using Xunit;
using static Reorganization.Tests.ReorganizationDatabase;

namespace Reorganization.Tests
{
	/// <summary>
	/// The "Create Security Database" window (048) over the MySQL provider and the build folder.
	/// </summary>
	public class CreateSecurityDatabaseTests
	{
		/// <summary>
		/// A single versions entry named "0" whose type name is a file pattern, used to pick the
		/// plug-in from the build folder.
		/// </summary>
		const string MySqlPlugIn = "<add name=\"0\" reorganizationTypeName=\"*.MySQL.Reorg.exe\" />";

		[Fact]
		public void CreatesTheSchemaSeedDataAndAdministratorThenCallsTheDatabaseCurrent()
		{
			// Starting from an empty database makes the window report that no previous version was
			// found.
			Create("reorg_t_create");
			string configuration = Configuration("reorg_t_create", MySqlPlugIn);

			using (DatabaseReorganizationForm window = new DatabaseReorganizationForm(configuration))
			{
				window.Show();
				Application.DoEvents();
				Assert.Contains("not detected a previous version", Find(window, "labelSchemaVersion").Text);
				Find(window, "textAdministratorRole").Text = "Administrators";
				Find(window, "textUserName").Text = "admin";
				Find(window, "textPassword").Text = "Secret1";
				Find(window, "textConfirmPassword").Text = "Secret1";
				((Button)Find(window, "buttonCreate")).PerformClick();
				Control status = Find(window, "labelConnectionString");
				// Creation finishes asynchronously, so messages are pumped for up to a minute
				// until the status starts with "Database creation". The exact text then tells
				// success from failure.
				PumpUntil(() => status.Text.StartsWith("Database creation"));
				Assert.Equal("Database creation succeeded.", status.Text);
			}

			// The run must leave one Application row, nine permission types and the user admin in
			// the Administrators role, flagged as administrator.
			Assert.Equal(1, Count("reorg_t_create", "SELECT COUNT(*) FROM Application"));
			Assert.Equal(9, Count("reorg_t_create", "SELECT COUNT(*) FROM PermissionType"));
			Assert.Equal(1, Count("reorg_t_create", "SELECT COUNT(*) FROM Role r JOIN RoleUser ru ON ru.RoleId = r.RoleId JOIN User u ON u.UserId = ru.UserId WHERE r.RoleName = 'Administrators' AND r.RoleIsAdministrator AND u.UserName = 'admin'"));

			// Another administrator in the role that exists now joins that role.
			IConfigurationSource source = new FileConfigurationSource(configuration);
			// Adding admin2 to the role that now exists must join that role rather than make
			// another.
			DeveloperConsoleController.AddAdministrator(ReorganizationFactory.GetReorganizationProvider("ReorganizationProvider", source).ConnectedDataAdapterFactory,
				"admin2", "Secret2", "Administrators", "Administrators");
			Assert.Equal(1, Count("reorg_t_create", "SELECT COUNT(*) FROM Role r JOIN RoleUser ru ON ru.RoleId = r.RoleId JOIN User u ON u.UserId = ru.UserId WHERE r.RoleName = 'Administrators' AND u.UserName = 'admin2'"));

			// A second window on the same configuration reads the stored version when constructed,
			// without being shown, and calls it current.
			using (DatabaseReorganizationForm window = new DatabaseReorganizationForm(configuration))
				Assert.Contains("up-to-date version", Find(window, "labelSchemaVersion").Text);
		}

		[Fact]
		public void AConfigurationFileThatDoesNotExistGivesTheProgramsOwnConfiguration()
		{
			// The name reorg_t_default is the database the tests' own configuration names. A
			// missing configuration path must therefore still reach this database, which is given
			// a Version table holding one row.
			Create("reorg_t_default");
			Scalar(Server + ";Database=reorg_t_default", "CREATE TABLE Version (VersionNumber mediumint NOT NULL PRIMARY KEY)");
			Scalar(Server + ";Database=reorg_t_default", "INSERT INTO Version VALUES (400)");

			using (DatabaseReorganizationForm window = new DatabaseReorganizationForm("/no/such/folder/reorganization.config"))
				Assert.Contains("up-to-date version", Find(window, "labelSchemaVersion").Text);
		}

		/// <summary>
		/// Each engine's plug-in is taken from the folder by the file pattern its version entry gives;
		/// a 3.5 database (one with a PERMISSIONTYPE table) gets the 3.5-to-4.0 upgrade.
		/// </summary>
		[Fact]
		public void FindsThePlugInOfEachEngineAndTheUpgradeOf35()
		{
			Create("reorg_t_plugins");
			string[][] plugIns = {
				new[] { "*.SqlServer.Reorg.exe", "SqlServer", "Patch" },
				new[] { "*.Oracle.Reorg.dll", "Oracle", "DataChange" },
				new[] { "*.DB2.Reorg.exe", "DB2", "Vallevan" },
				new[] { "*.Access.Reorg.exe", "Access", "Vallevan" },
				new[] { "*.MySQL.Reorg.exe", "MySql", "Transactional" } };
			// Each pattern must resolve to a plug-in whose engine matches the parsed
			// DatabaseEngineType name and whose Type prints as the expected text.
			foreach (string[] plugIn in plugIns)
			{
				IReorganizationProvider provider = GetReorganizationProvider("<add name=\"0\" reorganizationTypeName=\"" + plugIn[0] + "\" />");
				Assert.Equal(Enum.Parse(typeof(DatabaseEngineType), plugIn[1]), provider.DatabaseEngineType);
				Assert.Equal(plugIn[2], provider.Type.ToString());
			}

			// A PERMISSIONTYPE table makes the database look like 3.5. With entries "0" and "350",
			// the factory must then hand back the pre-type upgrade class from SecurityDB.exe.
			Scalar(Server + ";Database=reorg_t_plugins", "CREATE TABLE PERMISSIONTYPE (PermissionTypeId int)");
			IReorganizationProvider upgrade = GetReorganizationProvider(MySqlPlugIn + "<add name=\"350\" reorganizationTypeName=\"SecurityDB.exe\" />");
			Assert.Equal("SecurityDB.Reorg.Reorganization", upgrade.GetType().FullName);
			Assert.Equal(ReorganizationType.Pre, upgrade.Type);
		}

		/// <summary>
		/// Writes a configuration on reorg_t_plugins with the given versions entries. It returns
		/// the provider that the configured reorganization provider picks.
		/// </summary>
		static IReorganizationProvider GetReorganizationProvider(string versions)
		{
			IConfigurationSource source = new FileConfigurationSource(Configuration("reorg_t_plugins", versions));
			return ReorganizationFactory.GetReorganizationProvider("ReorganizationProvider", source).GetReorganizationProvider();
		}
	}
}
