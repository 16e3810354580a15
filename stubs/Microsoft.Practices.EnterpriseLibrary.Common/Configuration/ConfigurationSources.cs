// Stand-in for Enterprise Library's configuration sources (Microsoft.Practices.EnterpriseLibrary.Common):
// only the members this project calls.
using System;
using System.Configuration;

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration
{
	public interface IConfigurationSource
	{
		/// <summary>
		/// The section of that name, or null when the source has none.
		/// </summary>
		ConfigurationSection GetSection(string sectionName);
	}

	/// <summary>
	/// The application's own configuration file.
	/// </summary>
	public class SystemConfigurationSource : IConfigurationSource
	{
		public ConfigurationSection GetSection(string sectionName)
		{
			return ConfigurationManager.GetSection(sectionName) as ConfigurationSection;
		}
	}

	/// <summary>
	/// The sections of the configuration file at the given path; each section type is named by the
	/// file's own configSections.
	/// </summary>
	public class FileConfigurationSource : IConfigurationSource
	{
		private System.Configuration.Configuration m_Configuration;

		public FileConfigurationSource(string configurationFilepath)
		{
			if (String.IsNullOrEmpty(configurationFilepath))
			{
				throw new ArgumentException("The configuration file path is empty.", "configurationFilepath");
			}
			string path = System.IO.Path.GetFullPath(configurationFilepath);
			if (!System.IO.File.Exists(path))
			{
				throw new System.IO.FileNotFoundException("The configuration file does not exist.", path);
			}
			ExeConfigurationFileMap map = new ExeConfigurationFileMap();
			map.ExeConfigFilename = path;
			m_Configuration = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
		}

		public ConfigurationSection GetSection(string sectionName)
		{
			return m_Configuration.GetSection(sectionName);
		}
	}

	public static class ConfigurationSourceFactory
	{
		/// <summary>
		/// The default source: the application's own configuration file.
		/// </summary>
		public static IConfigurationSource Create()
		{
			return new SystemConfigurationSource();
		}
	}
}
