/*
 * Parses the command line, then runs the reorganization form with the given config path until it
 * closes.
 */
using System;
using System.Windows.Forms;

namespace Vallevan.Security.Database.Reorganization
{
	public class EntryPoint
	{
		[STAThread]
		public static void Main(string[] args)
		{
			DeveloperConsoleCommandLine commandLine = new DeveloperConsoleCommandLine();
			try
			{
				commandLine.Parse(args, false);
			}catch{
				// Any parse failure shows the usage text and exits with code 1 before the form is
				// created.
				MessageBox.Show(commandLine.GetUsage());
				Environment.Exit(1);
			}

			try
			{
				Application.Run(new DatabaseReorganizationForm(commandLine.config));
			}
			catch (ApplicationException exception)
			{
				MessageBox.Show(exception.Message);
			}
		}
	}
}
