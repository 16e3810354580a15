// Stand-in for Enterprise Library's Cryptography block (Microsoft.Practices.EnterpriseLibrary.Security.Cryptography):
// the "securityCryptographyConfiguration" section, its hash provider entries and their assembler.
using System;
using System.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ObjectBuilder;
using Microsoft.Practices.ObjectBuilder;

namespace Microsoft.Practices.EnterpriseLibrary.Security.Cryptography.Configuration
{
	public class CryptographySettings : ConfigurationSection
	{
		public const string SectionName = "securityCryptographyConfiguration";
		private const string hashProvidersProperty = "hashProviders";

		[ConfigurationProperty(hashProvidersProperty, IsRequired = false)]
		public NameTypeConfigurationElementCollection<HashProviderData> HashProviders
		{
			get { return (NameTypeConfigurationElementCollection<HashProviderData>)this[hashProvidersProperty]; }
		}
	}

	public class HashProviderData : NameTypeConfigurationElement
	{
	}

	[Assembler(typeof(HashAlgorithmProviderAssembler))]
	public class HashAlgorithmProviderData : HashProviderData
	{
		private const string algorithmTypeProperty = "algorithmType";
		private const string saltEnabledProperty = "saltEnabled";

		[ConfigurationProperty(algorithmTypeProperty, IsRequired = true)]
		public string AlgorithmTypeName
		{
			get { return (string)this[algorithmTypeProperty]; }
			set { this[algorithmTypeProperty] = value; }
		}

		public Type AlgorithmType
		{
			get { return Type.GetType(AlgorithmTypeName, true); }
		}

		[ConfigurationProperty(saltEnabledProperty, DefaultValue = true)]
		public bool SaltEnabled
		{
			get { return (bool)this[saltEnabledProperty]; }
			set { this[saltEnabledProperty] = value; }
		}
	}

	public class HashAlgorithmProviderAssembler : IAssembler<IHashProvider, HashProviderData>
	{
		public IHashProvider Assemble(IBuilderContext context, HashProviderData objectConfiguration, IConfigurationSource configurationSource, ConfigurationReflectionCache reflectionCache)
		{
			HashAlgorithmProviderData data = (HashAlgorithmProviderData)objectConfiguration;
			return new HashAlgorithmProvider(data.AlgorithmType, data.SaltEnabled);
		}
	}
}
