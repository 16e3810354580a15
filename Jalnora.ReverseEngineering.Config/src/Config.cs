using System.Configuration;

namespace Jalnora.ReverseEngineering.Config
{
	/// <summary>
	/// Settings of the program, read from the appSettings of its configuration file under the key
	/// "section.key" (for example "app.Product"). A missing setting reads as "".
	/// </summary>
	public class Config
	{
		private static bool appLoaded = false;

		public static string Get(string section, string key)
		{
			string value = ConfigurationManager.AppSettings[section + "." + key];
			return value == null ? "" : value;
		}

		/// <summary>
		/// Set once the main window of the program has been built.
		/// </summary>
		public static bool AppLoaded
		{
			get { return appLoaded; }
			set { appLoaded = value; }
		}
	}
}
