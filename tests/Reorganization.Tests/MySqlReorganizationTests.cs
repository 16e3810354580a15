/*
 * Tests the MySQL reorganization program in two ways. The console executable runs under mono
 * against a freshly created database, and the test checks its exit codes, its output and the
 * resulting schema. The window runs in this process with a provider configured from the same kind
 * of connection string. AssertSchema is the shared check, and each test uses its own database name
 * so their databases do not collide.
 */
using System.Linq;
using System.Windows.Forms;
using Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL;
using Vallevan.Reorganization;
using Xunit;
using static Reorganization.Tests.ReorganizationDatabase;

namespace Reorganization.Tests
{
	/// <summary>
	/// The MySQL reorganization (088) as its console and window run it.
	/// </summary>
	public class MySqlReorganizationTests
	{
		/// <summary>
		/// Executable file name; RunMono joins it to the build folder and starts it under mono.
		/// </summary>
		const string Console = "Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL.Reorg.exe";

		/// <summary>
		/// Expects 8 tables, 6 foreign keys and 3 non-primary unique indexes in the schema; the
		/// name is pasted into the SQL text, so it must be a plain identifier.
		/// </summary>
		static void AssertSchema(string database)
		{
			Assert.Equal(8, Count(database, "SELECT COUNT(*) FROM information_schema.TABLES WHERE TABLE_SCHEMA = '" + database + "'"));
			Assert.Equal(6, Count(database, "SELECT COUNT(*) FROM information_schema.REFERENTIAL_CONSTRAINTS WHERE CONSTRAINT_SCHEMA = '" + database + "'"));
			// STATISTICS has one row per indexed column, so COUNT(DISTINCT INDEX_NAME) keeps a
			// two-column unique index from counting twice.
			Assert.Equal(3, Count(database, "SELECT COUNT(DISTINCT INDEX_NAME) FROM information_schema.STATISTICS WHERE TABLE_SCHEMA = '" + database + "' AND NON_UNIQUE = 0 AND INDEX_NAME <> 'PRIMARY'"));
		}

		[Fact]
		public void ConsoleCreatesTheSchemaAndRebuildsIt()
		{
			string connectionString = Create("reorg_t_console");
			string output;

			// The quotes keep the connection string, with its semicolons, as one argument; exit
			// code 0 means the run succeeded.
			Assert.Equal(0, RunMono(Console, "\"/connectionstring:" + connectionString + "\"", out output));
			Assert.Contains("Creating index IUserName", output);
			AssertSchema("reorg_t_console");

			// Fills the fresh tables: the permission refers to the application 'app' and to type
			// id 1, the only type in the empty table.
			Scalar(connectionString, "INSERT INTO Application VALUES ('app', 'app')");
			Scalar(connectionString, "INSERT INTO PermissionType (PermissionTypeDescription, PermissionScope) VALUES ('type', 0)");
			Scalar(connectionString, "INSERT INTO Permission (PermissionName, ApplicationId, PermissionDescription, PermissionTypeId) VALUES ('p', 'app', 'p', 1)");
			// A second run over a populated schema must also exit 0, leave the same schema and
			// drop the data, so Permission ends up empty.
			Assert.Equal(0, RunMono(Console, "\"/connectionstring:" + connectionString + "\"", out output));
			AssertSchema("reorg_t_console");
			Assert.Equal(0, Count("reorg_t_console", "SELECT COUNT(*) FROM Permission"));
		}

		[Fact]
		public void ConsoleReportsAServerItCannotReachAndExits4()
		{
			string output;
			// Nothing listens on port 1, so the console must print a connection failure and exit
			// with code 4.
			Assert.Equal(4, RunMono(Console, "\"/connectionstring:Server=127.0.0.1;Port=1;Database=none;User ID=root;Password=\"", out output));
			Assert.Contains("Unable to connect", output);
		}

		[Fact]
		public void WindowRunsTheReorganizationAndListsItsMessages()
		{
			string connectionString = Create("reorg_t_window");
			CommandLineConfigurationProvider configuration = new CommandLineConfigurationProvider();
			configuration.SetConnectionString(connectionString);
			// The provider is built in process and given a configuration that carries only the
			// connection string.
			IReorganizationProvider reorganization = new Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL.Reorg.Reorganization();
			reorganization.ConfigurationProvider = configuration;

			using (FrmReorg window = new FrmReorg(reorganization))
			{
				window.Show();
				// Single() requires exactly one top-level ListBox on the window, which is where
				// the messages appear.
				ListBox messages = window.Controls.OfType<ListBox>().Single();
				// The work runs only while events are pumped; waits until the last message is the
				// completion line, and fails after a minute.
				PumpUntil(() => messages.Items.Count > 0 && messages.Items[messages.Items.Count - 1].Equals("Reorganization completed."));
				Assert.Contains("Step 3: creating tables", messages.Items.Cast<string>());
			}
			AssertSchema("reorg_t_window");
		}
	}
}
