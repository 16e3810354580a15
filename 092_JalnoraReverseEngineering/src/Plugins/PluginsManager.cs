using Jalnora.ReverseEngineering.Data;
using Jalnora.ReverseEngineering.Wizard;

namespace Jalnora.ReverseEngineering.Plugins
{
	/// <summary>
	/// Gives the wizard the pages its plug-ins add before and after the analysis, and the plug-ins
	/// the database connection. No plug-in is installed, so there are no such pages.
	/// </summary>
	public class PluginsManager
	{
		private static PluginsManager instance = null;

		private DBConnection connection;

		private PluginsManager()
		{
		}

		public static PluginsManager Instance
		{
			get
			{
				if (instance == null)
					instance = new PluginsManager();
				return instance;
			}
		}

		/// <summary>
		/// Connection the metadata was read through; null when it came from a file.
		/// </summary>
		public DBConnection Connection
		{
			get { return connection; }
		}

		public void SetPluginsConnection(DBConnection conn)
		{
			connection = conn;
		}

		public WizardPageCollection CallPluginsBeforeAnalisis()
		{
			return new WizardPageCollection();
		}

		public WizardPageCollection CallPluginsAfterAnalisis()
		{
			return new WizardPageCollection();
		}
	}
}
