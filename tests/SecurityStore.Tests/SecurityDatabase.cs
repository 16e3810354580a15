using System;
using System.IO;
using System.Text.RegularExpressions;
using MySQLDriverCS;

namespace SecurityStore.Tests
{
	/// <summary>
	/// The security database of the tests (secstore_tests on 127.0.0.1), made once per run from the
	/// CREATE TABLE, CREATE INDEX and ADD CONSTRAINT statements of the MySQL reorganization (088),
	/// read from its source, run through the MySQLDriverCS driver the adapters use.
	/// </summary>
	static class SecurityDatabase
	{
		static readonly object syncRoot = new object();
		static bool created;

		public static void Create()
		{
			lock (syncRoot)
			{
				if (created)
					return;
				string reorg = Path.Combine(FindRoot(), "088_VallevanEnterpriseLibrarySecurit", "src", "Reorg");
				using (MySQLConnection connection = new MySQLConnection("Server=127.0.0.1;Port=3306;Uid=root;Pwd=;"))
				{
					connection.Open();
					// MySql.Data 6.9 fails on the warning of DROP DATABASE IF EXISTS from MariaDB, so
					// the database is looked up first.
					using (MySQLCommand command = new MySQLCommand("SELECT COUNT(*) FROM information_schema.SCHEMATA WHERE SCHEMA_NAME = 'secstore_tests'", connection))
						if (Convert.ToInt32(command.ExecuteScalar()) > 0)
							Execute(connection, "DROP DATABASE secstore_tests");
					Execute(connection, "CREATE DATABASE secstore_tests");
					connection.ChangeDatabase("secstore_tests");
					foreach (string statement in Statements(Path.Combine(reorg, "gxlred.cs"), "CREATE TABLE"))
						Execute(connection, statement);
					foreach (string statement in Statements(Path.Combine(reorg, "gxrgzc.cs"), "CREATE UNIQUE INDEX|CREATE INDEX|ALTER TABLE `\\w+` ADD CONSTRAINT"))
						Execute(connection, statement);
				}
				created = true;
			}
		}

		static string[] Statements(string file, string kinds)
		{
			MatchCollection matches = Regex.Matches(File.ReadAllText(file), "cmdBuffer\\s*=\\s*\"(\\s*(?:" + kinds + ")[^\"]*)\"");
			string[] statements = new string[matches.Count];
			for (int i = 0; i < matches.Count; i++)
				statements[i] = matches[i].Groups[1].Value;
			return statements;
		}

		static void Execute(MySQLConnection connection, string sql)
		{
			using (MySQLCommand command = new MySQLCommand(sql, connection))
				command.ExecuteNonQuery();
		}

		static string FindRoot()
		{
			DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
			while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Security.sln")))
				dir = dir.Parent;
			if (dir == null)
				throw new InvalidOperationException("Security.sln not found above " + AppDomain.CurrentDomain.BaseDirectory);
			return dir.FullName;
		}
	}
}
