/*
 * Base class for the reverse engineering tests; xUnit builds one instance per test and disposes it
 * afterwards. The constructor makes a random temp folder and resets the process-wide
 * DVGSystemClass singleton. It also clears the four rule lists, applies default settings with
 * MySQL and registers the instance as runtime listener, so reported errors land in Errors.
 * CreateDatabase builds revtest over ODBC once per process, Analyze runs the pipeline from
 * database to converted objects, and Dispose resets the singleton again.
 */
using System;
using System.Collections;
using System.Data.Odbc;
using System.IO;
using Jalnora.ReverseEngineering.Core;
using Jalnora.ReverseEngineering.Data;
using Xunit;

/// <summary>
/// The wizard's session is one per process: each test starts it afresh and listens to it. The
/// database revtest is made once on the MariaDB at 127.0.0.1:3306: customer (auto-increment key),
/// orders (key, foreign key to customer) and the view customer_orders.
/// </summary>
public class Session : IRuntimeListener, IDisposable
{
	/// <summary>
	/// Has no database part; the statements below qualify every name with revtest.
	/// </summary>
	const string Server = "DRIVER={MariaDB Unicode};SERVER=127.0.0.1;PORT=3306;UID=root;PWD=;";
	/// <summary>
	/// Set only after every statement has succeeded, so a failure leaves it false and the next call
	/// starts again from the DROP.
	/// </summary>
	static bool created;

	public ArrayList Errors = new ArrayList();
	public readonly string Folder;

	public Session()
	{
		// A random folder per instance keeps each test's metadata and connection files apart.
		Folder = Path.Combine(Path.GetTempPath(), "revtests-" + Path.GetRandomFileName());
		Directory.CreateDirectory(Folder);
		DVGSystemClass system = DVGSystemClass.Instance;
		system.ResetSituation();
		system.GlobalRules.Clear();
		system.AttributeRules.Clear();
		system.IndexRules.Clear();
		system.TableRules.Clear();
		system.KBConnected = false;
		system.SetSettings(new UserSettings());
		system.DBMS = "MySQL";
		system.AddRuntimeListener(this);
	}

	public static void CreateDatabase()
	{
		if (created) return;
		using (OdbcConnection conn = new OdbcConnection(Server))
		{
			conn.Open();
			// The DROP comes first so that a revtest left by an earlier process is replaced, not
			// reused.
			foreach (string sql in new string[] {
				"DROP DATABASE IF EXISTS revtest",
				"CREATE DATABASE revtest",
				"CREATE TABLE revtest.customer (customer_id INT NOT NULL AUTO_INCREMENT, name VARCHAR(60) NOT NULL COMMENT 'Customer name', city VARCHAR(40) NULL, PRIMARY KEY (customer_id))",
				"CREATE TABLE revtest.orders (order_id INT NOT NULL, customer_id INT NOT NULL, order_date DATETIME NOT NULL, total DECIMAL(10,2) NULL, PRIMARY KEY (order_id), " +
					"CONSTRAINT fk_orders_customer FOREIGN KEY (customer_id) REFERENCES revtest.customer(customer_id))",
				"CREATE VIEW revtest.customer_orders AS SELECT c.name, o.order_id, o.total FROM revtest.customer c JOIN revtest.orders o ON o.customer_id = c.customer_id"})
			{
				using (OdbcCommand cmd = new OdbcCommand(sql, conn))
					cmd.ExecuteNonQuery();
			}
		}
		created = true;
	}

	/// <summary>
	/// Connection as the wizard's first page fills it for the database revtest.
	/// </summary>
	public ConnectionInfo Connection(string port)
	{
		// The metadata file revtest.xml is placed in this test's folder; Analyze loads it from the
		// same path, so the two must match.
		ConnectionInfo info = new ConnectionInfo();
		info.Properties.GetProperty("ConnectionDBMS").Value = "MySQL";
		info.Properties.GetProperty("Server").Value = "127.0.0.1";
		info.Properties.GetProperty("Username").Value = "root";
		info.Properties.GetProperty("Database").Value = "revtest";
		info.Properties.GetProperty("MetadataPath").Value = Path.Combine(Folder, "revtest.xml");
		info.Properties.GetProperty("ConnectionSettingsFile").Value = Path.Combine(Folder, "connection.xml");
		info.PropertiesToObject();
		// Port is set after the first PropertiesToObject and copied over by a second call.
		info.Properties.GetProperty("Port").Value = port;
		info.PropertiesToObject();
		return info;
	}

	/// <summary>
	/// Reads revtest into a metadata file, loads it, selects every object and analyzes them.
	/// </summary>
	public void Analyze()
	{
		CreateDatabase();
		// The metadata creator must report success; it writes the revtest.xml that the next lines
		// load.
		Assert.True(new Jalnora.ReverseEngineering.Controls.MetadataCreator().CreateMetadata(Connection("3306")));
		DVGSystemClass.Instance.MetadataPath = Path.Combine(Folder, "revtest.xml");
		DVGSystemClass.Instance.LoadMetadata();
		DVGSystemClass.Instance.SelectedObjects.AddRange(DVGSystemClass.Instance.DBObjects);
		DVGSystemClass.Instance.Analyze();
		DVGSystemClass.Instance.ConvertMetadata();
	}

	/// <summary>
	/// Resets the singleton so that objects and rules from this test do not reach the next one.
	/// </summary>
	public void Dispose()
	{
		DVGSystemClass.Instance.ResetSituation();
	}

	public void HandleError(string errorMessage) { Errors.Add(errorMessage); }
	/// <summary>
	/// Stores the message, a newline and the inner message; the inner exception must not be null.
	/// </summary>
	public void HandleError(string errorMessage, Exception innerException) { Errors.Add(errorMessage + "\n" + innerException.Message); }
	/// <summary>
	/// The progress and report callbacks are ignored; only errors are recorded.
	/// </summary>
	public void Start() { }
	public void Stop() { }
	public void SetProcessName(string processName) { }
	public void SetProcessNoProgress(string processName) { }
	public void SetObjectsQuantity(int objsQty) { }
	public void UpdateObject(string message) { }
	public void ObjectSelectedForReport(string objPreffix, string objName) { }
	public void AttributeSelectedForReport(string attName) { }
	public void UpdateAfterReAnalysis() { }
	public void UpdateSystemState() { }
}
