/*
 * Parses the command line into DeveloperConsoleCommandLine, then runs the console's main window
 * with the parsed business framework path; a parse failure shows the usage text and exits with
 * code 1.
 */
using System;
using System.Windows.Forms;

namespace Vallevan.Security.DeveloperConsole
{
	public class EntryPoint
	{
		/// <summary>
		/// Main method where the execution starts
		/// </summary>
		/// <param name="args">command line arguments</param>
		[STAThread]

		public static void Main(string[] args)
		{			
            DeveloperConsoleCommandLine command=new DeveloperConsoleCommandLine();			
			try
			{
				command.Parse(args,false);	
			}
			catch(System.Exception ex)
			{
				MessageBox.Show(Environment.CommandLine +"\n"+command.GetUsage());
				Environment.Exit(1);
			}

		    try
		    {
				// Only ApplicationException is caught and shown as a message box; any other
				// exception propagates out of Main.
				System.Windows.Forms.Application.Run(new DeveloperConsole.Main(command.businessFramework));   
            }
            catch (ApplicationException e)
            {
                MessageBox.Show(e.Message);
            }    
        }
	}
}
