/*
 * Lazily builds and caches one configuration source and one permission provider named
 * "PermissionProvider", shared through the static Instance; building the provider reads
 * ConfigurationContext, which fixes the configuration for later calls.
 */
using System.IO;

using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;

using Vallevan.EnterpriseLibrary.Security;
using Vallevan.EnterpriseLibrary.Security.Permissions;

namespace Vallevan.Security.Database.Reorganization
{
	public class EnterpriseLibraryFactory
	{
		private IPermissionProvider m_PermissionStorageProvider;
		private IConfigurationSource m_ConfigurationContext;

		#region ConfigurationContext
		public IConfigurationSource ConfigurationContext
		{
			get
			{
				if (m_ConfigurationContext == null)
				{
					DeveloperConsoleCommandLine commandLine = new DeveloperConsoleCommandLine();
					commandLine.Parse();
					// An existing file at the parsed config path wins; a missing path or file
					// falls back to the default configuration source.
					if (commandLine.config != null && new FileInfo(commandLine.config).Exists)
					{
						m_ConfigurationContext = new FileConfigurationSource(commandLine.config);
					}
					else
					{
						m_ConfigurationContext = ConfigurationSourceFactory.Create();
					}
				}
				return m_ConfigurationContext;
			}
		}
		#endregion

		private object m_PermissionStorageProviderLock = new object();
		public IPermissionProvider GetPermissionStorageProvider()
		{
			if (m_PermissionStorageProvider == null)
			{
				lock (m_PermissionStorageProviderLock)
				{
					// Rechecked under the lock so threads that both saw null build the provider
					// only once.
					if (m_PermissionStorageProvider == null)
					{
						m_PermissionStorageProvider = PermissionFactory.GetPermissionProvider("PermissionProvider", ConfigurationContext);
					}
				}
			}
			return m_PermissionStorageProvider;
		}

		public static EnterpriseLibraryFactory Instance = new EnterpriseLibraryFactory();
	}
}
