using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using MySQLDriverCS;
using Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL.Reorg;

/// <summary>
/// A security database of the tests on 127.0.0.1, made once per run by the product's MySQL
/// reorganization program (088), as a user runs it. Test projects link this file and reference 088.
/// </summary>
static class SecurityDatabase
{
	static readonly List<string> created = new List<string>();

	public static void Create(string database)
	{
		lock (created)
		{
			if (created.Contains(database))
				return;
			using (MySQLConnection connection = new MySQLConnection("Server=127.0.0.1;Port=3306;Uid=root;Pwd=;"))
			{
				connection.Open();
				// MySql.Data 6.9 fails on the warning of DROP DATABASE IF EXISTS from MariaDB, so the
				// database is looked up first.
				using (MySQLCommand command = new MySQLCommand("SELECT COUNT(*) FROM information_schema.SCHEMATA WHERE SCHEMA_NAME = '" + database + "'", connection))
					if (Convert.ToInt32(command.ExecuteScalar()) > 0)
						Execute(connection, "DROP DATABASE " + database);
				Execute(connection, "CREATE DATABASE " + database);
			}
			string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, typeof(ConsoleReorganization).Assembly.GetName().Name + ".exe");
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + exe + "\" \"/connectionstring:Server=127.0.0.1;Port=3306;Database=" + database + ";User ID=root;Password=\"");
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			start.RedirectStandardError = true;
			using (Process reorg = Process.Start(start))
			{
				string output = reorg.StandardOutput.ReadToEnd() + reorg.StandardError.ReadToEnd();
				reorg.WaitForExit();
				if (reorg.ExitCode != 0)
					throw new InvalidOperationException("The MySQL reorganization exited with " + reorg.ExitCode + ": " + output);
			}
			created.Add(database);
		}
	}

	static void Execute(MySQLConnection connection, string sql)
	{
		using (MySQLCommand command = new MySQLCommand(sql, connection))
			command.ExecuteNonQuery();
	}
}
