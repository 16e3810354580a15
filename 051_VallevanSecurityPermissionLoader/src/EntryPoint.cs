using System;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using Vallevan.Security.PermissionLoader;

namespace Vallevan.Security.PermissionLoaderConsole {
	
	/// <summary>
	/// Entry point of Permission Loader Console Client Application.
	/// </summary>
	public class EntryPoint {
		
		/// <summary>
		/// Entry point of Permission Loader Console Client Application.
		/// </summary>
		/// <param name="args">Name of the exe of framework to be scanned</param>
		/// <returns>0 if successfull, 1 in case or errors</returns>
		[STAThread]
		static int Main(string[] args) {
			
			// The log goes to PermissionLoader.log under the user's local application data folder.
			Trace.Listeners.Add(new TextWriterTraceListener(Path.Combine(
				Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
				"PermissionLoader.log"
			)));

			CommandLine parameters = new CommandLine();
			
			try {
				// Any parse failure, including a missing required businessFramework value, ends
				// here: the usage text is shown in a message box rather than on the console, and
				// the exit code is 1.
				parameters.Parse(args, false);
			} catch(System.Exception) {
				MessageBox.Show(parameters.GetUsage());
				return 1;
			}
			
			Trace.WriteLine("Adding permissions to storage ... ");
			try {
				new Loader(
					parameters.businessFramework,
					parameters.config)
					.LoadToStorage();
				Trace.WriteLine("Permissions successfully added.");
				// Flushing is needed so the log file holds the result before exit; nothing else
				// flushes the listener.
				Trace.Flush();
			} catch(System.Exception exc) {
				Trace.WriteLine(String.Format("Error adding permissions: {0}", exc.Message));
				Trace.WriteLine(exc.StackTrace);
				Trace.Flush();

				return 1;
			}
			
			return 0;
		}
	}
}
