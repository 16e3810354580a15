// Stand-in for Enterprise Library's Cryptography block (Microsoft.Practices.EnterpriseLibrary.Security.Cryptography):
// hash providers built from their named entry in a configuration source.
using System.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ObjectBuilder;
using Microsoft.Practices.EnterpriseLibrary.Security.Cryptography.Configuration;

namespace Microsoft.Practices.EnterpriseLibrary.Security.Cryptography
{
	public class HashProviderFactory : AssemblerBasedCustomFactory<IHashProvider, HashProviderData>
	{
		private IConfigurationSource m_ConfigurationSource;

		public HashProviderFactory(IConfigurationSource configurationSource)
		{
			m_ConfigurationSource = configurationSource;
		}

		public IHashProvider Create(string name)
		{
			return Create(name, m_ConfigurationSource);
		}

		protected override HashProviderData GetConfiguration(string name, IConfigurationSource configurationSource)
		{
			CryptographySettings settings = (CryptographySettings)configurationSource.GetSection(CryptographySettings.SectionName);
			if (settings == null)
			{
				throw new ConfigurationErrorsException("The configuration has no " + CryptographySettings.SectionName + " section.");
			}
			return settings.HashProviders.Get(name);
		}
	}
}
