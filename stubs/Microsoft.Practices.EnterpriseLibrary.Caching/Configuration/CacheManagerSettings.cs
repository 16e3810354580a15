// Stand-in for Enterprise Library's Caching block (Microsoft.Practices.EnterpriseLibrary.Caching): the
// "cachingConfiguration" section and the assembler that builds a cache manager from its entry.
using System.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ObjectBuilder;
using Microsoft.Practices.ObjectBuilder;

namespace Microsoft.Practices.EnterpriseLibrary.Caching.Configuration
{
	public class CacheManagerSettings : ConfigurationSection
	{
		public const string SectionName = "cachingConfiguration";
		private const string defaultCacheManagerProperty = "defaultCacheManager";
		private const string cacheManagersProperty = "cacheManagers";

		/// <summary>
		/// Accepted so existing files load; callers always name their cache manager.
		/// </summary>
		[ConfigurationProperty(defaultCacheManagerProperty)]
		public string DefaultCacheManager
		{
			get { return (string)this[defaultCacheManagerProperty]; }
			set { this[defaultCacheManagerProperty] = value; }
		}

		[ConfigurationProperty(cacheManagersProperty, IsRequired = true)]
		public NamedElementCollection<CacheManagerData> CacheManagers
		{
			get { return (NamedElementCollection<CacheManagerData>)this[cacheManagersProperty]; }
		}
	}

	[Assembler(typeof(CacheManagerAssembler))]
	public class CacheManagerData : NamedConfigurationElement
	{
		private const string expirationPollFrequencyInSecondsProperty = "expirationPollFrequencyInSeconds";
		private const string maximumElementsInCacheBeforeScavengingProperty = "maximumElementsInCacheBeforeScavenging";
		private const string numberToRemoveWhenScavengingProperty = "numberToRemoveWhenScavenging";
		private const string backingStoreNameProperty = "backingStoreName";

		[ConfigurationProperty(expirationPollFrequencyInSecondsProperty, DefaultValue = 60)]
		public int ExpirationPollFrequencyInSeconds
		{
			get { return (int)this[expirationPollFrequencyInSecondsProperty]; }
			set { this[expirationPollFrequencyInSecondsProperty] = value; }
		}

		[ConfigurationProperty(maximumElementsInCacheBeforeScavengingProperty, DefaultValue = 1000)]
		public int MaximumElementsInCacheBeforeScavenging
		{
			get { return (int)this[maximumElementsInCacheBeforeScavengingProperty]; }
			set { this[maximumElementsInCacheBeforeScavengingProperty] = value; }
		}

		[ConfigurationProperty(numberToRemoveWhenScavengingProperty, DefaultValue = 10)]
		public int NumberToRemoveWhenScavenging
		{
			get { return (int)this[numberToRemoveWhenScavengingProperty]; }
			set { this[numberToRemoveWhenScavengingProperty] = value; }
		}

		/// <summary>
		/// Accepted so existing files load; items are only ever kept in memory.
		/// </summary>
		[ConfigurationProperty(backingStoreNameProperty)]
		public string BackingStoreName
		{
			get { return (string)this[backingStoreNameProperty]; }
			set { this[backingStoreNameProperty] = value; }
		}
	}

	public class CacheManagerAssembler : IAssembler<CacheManager, CacheManagerData>
	{
		/// <summary>
		/// Enterprise Library's assembler also uses the configuration source to build the backing
		/// store the entry names. This one ignores the context, the configuration source and the
		/// reflection cache, and passes only the poll frequency, scavenging limit and removal count
		/// to the CacheManager constructor.
		/// </summary>
		public CacheManager Assemble(IBuilderContext context, CacheManagerData objectConfiguration, IConfigurationSource configurationSource, ConfigurationReflectionCache reflectionCache)
		{
			return new CacheManager(objectConfiguration.ExpirationPollFrequencyInSeconds,
				objectConfiguration.MaximumElementsInCacheBeforeScavenging,
				objectConfiguration.NumberToRemoveWhenScavenging);
		}
	}
}
