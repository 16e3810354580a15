using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL.Reorg;

/// <summary>
/// A security database of the tests on 127.0.0.1, made once per run by the product's MySQL
/// reorganization program (088), as a user runs it. Test projects link this file and TestServer.cs and
/// reference 088.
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
			TestServer.Recreate(database);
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
}
