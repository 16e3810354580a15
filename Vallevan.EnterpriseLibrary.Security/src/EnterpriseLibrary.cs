using Microsoft.Practices.EnterpriseLibrary.Caching;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Security.Cryptography;
using Vallevan.Caching;

namespace Vallevan.EnterpriseLibrary
{
	/// <summary>
	/// The Enterprise Library configuration source the data adapters work with, the cache they
	/// share, and the hash they store passwords with.
	/// </summary>
	public class EnterpriseLibrary
	{
		public static EnterpriseLibrary Instance = new EnterpriseLibrary();

		private IConfigurationSource m_ConfigurationContext;
		private Cache m_Cache;
		private object m_SyncRoot = new object();

		/// <summary>
		/// The application's own configuration until a source is set.
		/// </summary>
		public IConfigurationSource ConfigurationContext
		{
			get
			{
				lock (m_SyncRoot)
				{
					if (m_ConfigurationContext == null)
						m_ConfigurationContext = ConfigurationSourceFactory.Create();
					return m_ConfigurationContext;
				}
			}
			set
			{
				lock (m_SyncRoot)
				{
					m_ConfigurationContext = value;
					m_Cache = null;
				}
			}
		}

		/// <summary>
		/// One cache over the "VallevanSecurityCacheManager" cache manager of the configuration
		/// source, the name the adapters' configurations give as CacheManagerName.
		/// </summary>
		public Cache GetCache()
		{
			IConfigurationSource source = ConfigurationContext;
			lock (m_SyncRoot)
			{
				if (m_Cache == null)
					m_Cache = new Cache(new CacheManagerFactory(source).Create("VallevanSecurityCacheManager"));
				return m_Cache;
			}
		}

		/// <summary>
		/// Hashes with the "HashProvider" entry of the configuration source, the one the membership
		/// provider compares passwords with.
		/// </summary>
		public byte[] CreateHash(byte[] plaintext)
		{
			return new HashProviderFactory(ConfigurationContext).Create("HashProvider").CreateHash(plaintext);
		}
	}
}
