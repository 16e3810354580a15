// Stand-in for Enterprise Library's Caching block (Microsoft.Practices.EnterpriseLibrary.Caching): cache
// managers built from their named entry in a configuration source.
using System.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Caching.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ObjectBuilder;

namespace Microsoft.Practices.EnterpriseLibrary.Caching
{
	/// <summary>
	/// Unlike Enterprise Library's CacheManagerFactory, this stub has no parameterless constructor
	/// that reads the application configuration, so a source must be passed.
	/// </summary>
	public class CacheManagerFactory : AssemblerBasedCustomFactory<CacheManager, CacheManagerData>
	{
		private IConfigurationSource m_ConfigurationSource;

		public CacheManagerFactory(IConfigurationSource configurationSource)
		{
			m_ConfigurationSource = configurationSource;
		}

		public CacheManager Create(string cacheManagerName)
		{
			return Create(cacheManagerName, m_ConfigurationSource);
		}

		protected override CacheManagerData GetConfiguration(string name, IConfigurationSource configurationSource)
		{
			CacheManagerSettings settings = (CacheManagerSettings)configurationSource.GetSection(CacheManagerSettings.SectionName);
			if (settings == null)
			{
				throw new ConfigurationErrorsException("The configuration has no " + CacheManagerSettings.SectionName + " section.");
			}
			return settings.CacheManagers.Get(name);
		}
	}
}
