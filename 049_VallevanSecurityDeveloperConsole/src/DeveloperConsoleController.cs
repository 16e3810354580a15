using Vallevan.EnterpriseLibrary.Security;
using Vallevan.Security.PermissionLoader;

namespace Vallevan.Security.DeveloperConsole
{
    /// <summary>
    /// Holds the permission loader of the business framework and of the configuration file that
    /// the command line names.
    /// </summary>
    public class DeveloperConsoleController
	{
		private Loader m_Loader;

		/// <summary>
		/// class constructor
		/// </summary>
		public DeveloperConsoleController(string businessFramework)
		{
			// Main gets only the business framework; the configuration file is read again from
			// the program's command line.
			DeveloperConsoleCommandLine command = new DeveloperConsoleCommandLine();
			command.Parse();
			m_Loader = new Loader(businessFramework, command.config);
		}

		public PermissionDefinition[] GetPermissions()
		{
			return m_Loader.GetPermissions();
		}

		public void LoadToStorage()
		{
			m_Loader.LoadToStorage();
		}
    }
}
