/*
 * Keeps the help generator's choices as public fields that XmlSerializer writes to, and reads
 * from, a file in the user's application data folder. LoadAppSetting deserializes a separate
 * instance and copies its five fields onto this one, so callers keep the object they hold.
 * SaveAppSetting overwrites the file with this object's fields.
 */
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Vallevan.AddIns.HelpGenerator
{
	/// <summary>
	/// The help generator's last choices, kept for the user in helpgenerator.config.
	/// </summary>
	public class HelpProjectSetting
	{
		private const string SettingsFileName = "helpgenerator.config";

		public bool UseNDoc;
		public string DestinationPath = "";
		public string NDocPath = "";
		public string DocumentationFilePath = "";
		public string DocumentationFile2Path = "";

		private static string FullFileName
		{
			// Application.UserAppDataPath is per user and per product version, so settings saved
			// under one version are not found under another.
			get { return Path.Combine(Application.UserAppDataPath, SettingsFileName); }
		}

		/// <summary>
		/// False when nothing was saved yet, which keeps the defaults.
		/// </summary>
		public bool LoadAppSetting()
		{
			if (!File.Exists(FullFileName))
				return false;
			HelpProjectSetting saved;
			using (StreamReader reader = new StreamReader(FullFileName))
				saved = (HelpProjectSetting)new XmlSerializer(typeof(HelpProjectSetting)).Deserialize(reader);
			UseNDoc = saved.UseNDoc;
			DestinationPath = saved.DestinationPath;
			NDocPath = saved.NDocPath;
			DocumentationFilePath = saved.DocumentationFilePath;
			DocumentationFile2Path = saved.DocumentationFile2Path;
			return true;
		}

		public void SaveAppSetting()
		{
			using (StreamWriter writer = new StreamWriter(FullFileName, false))
				new XmlSerializer(typeof(HelpProjectSetting)).Serialize(writer, this);
		}
	}
}
