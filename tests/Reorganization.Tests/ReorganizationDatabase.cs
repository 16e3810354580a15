using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Xunit;

namespace Reorganization.Tests
{
	/// <summary>
	/// Test databases on 127.0.0.1, the programs of the build folder (a reorganization folder:
	/// plug-ins and Data\*.xml) and configuration files made from the tests' own one.
	/// </summary>
	static class ReorganizationDatabase
	{
		public const string Server = TestServer.ConnectionString;

		public static string Folder
		{
			get { return AppDomain.CurrentDomain.BaseDirectory; }
		}

		/// <summary>
		/// An empty database of that name; its connection string.
		/// </summary>
		public static string Create(string name)
		{
			TestServer.Recreate(name);
			return Server + ";Database=" + name;
		}

		public static object Scalar(string connectionString, string sql)
		{
			using (MySqlConnection connection = new MySqlConnection(connectionString))
			{
				connection.Open();
				return Scalar(connection, sql);
			}
		}

		static object Scalar(MySqlConnection connection, string sql)
		{
			using (MySqlCommand command = new MySqlCommand(sql, connection))
				return command.ExecuteScalar();
		}

		public static int Count(string database, string sql)
		{
			return Convert.ToInt32(Scalar(Server + ";Database=" + database, sql));
		}

		/// <summary>
		/// The tests' configuration (048's) on another database, this folder as reorganization folder
		/// and the given plug-in entries.
		/// </summary>
		public static string Configuration(string database, string versions)
		{
			string text = File.ReadAllText(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile)
				.Replace("Database=reorg_t_default", "Database=" + database)
				.Replace("reorganizationFolder=\".\"", "reorganizationFolder=\"" + Folder + "\"");
			int start = text.IndexOf("<versions>");
			int end = text.IndexOf("</versions>");
			text = text.Substring(0, start + "<versions>".Length) + versions + text.Substring(end);
			string path = Path.Combine(Path.GetTempPath(), database + ".config");
			File.WriteAllText(path, text);
			return path;
		}

		public static int RunMono(string program, string arguments, out string output)
		{
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(Folder, program) + "\" " + arguments);
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			using (Process process = Process.Start(start))
			{
				output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return process.ExitCode;
			}
		}

		/// <summary>
		/// Lets the windows work until the condition holds (at most a minute).
		/// </summary>
		public static void PumpUntil(Func<bool> condition)
		{
			DateTime limit = DateTime.Now.AddMinutes(1);
			while (!condition() && DateTime.Now < limit)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
			Assert.True(condition(), "The window did not finish in time.");
		}

		public static Control Find(Control parent, string name)
		{
			return parent.Controls.Find(name, true)[0];
		}
	}
}
