/*
 * Supplies the DB2 settings used by the security data adapters. Most static members forward to a
 * replaceable IVallevanConfiguration held in Instance. Its default, VallevanConfiguration, reads
 * the connection string from a swappable IConfigurationProvider and opens connections through a
 * DB2 handler. The nested Cache class reads cache lifetimes in minutes from appSettings and falls
 * back to fixed values when a key is absent. Assigning Instance or ConfigurationProvider changes
 * what the forwarding members return from then on.
 */
using System;
using System.Data;
using System.Configuration;
using Vallevan.Configuration;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2 {
	public class Configuration {
		public static IConfigurationProvider ConfigurationProvider {
			get { return Instance.ConfigurationProvider; }
			set { Instance.ConfigurationProvider = value; }
		}
		public static string ConnectionString {
			get { return Instance.ConnectionString; }
		}

		public static DatabaseEngineType DatabaseEngineType {
			get { return Instance.DatabaseEngineType; }
		}

		/// <summary>
		/// CloseConnection makes closing a reader also close its connection. The reader class uses
		/// this only when no transaction is active.
		/// </summary>
		public static CommandBehavior ReaderCommandBehavior {
			get { return CommandBehavior.CloseConnection; }
		}

		public static IDbConnection GetConnection() {
			return Instance.GetConnection();
		}

		/// <summary>
		/// The name of the cache manager instance.
		/// </summary>
		public static string CacheManagerName {
			get { return m_CacheManager; }
			set { m_CacheManager = value; }
		}

		/// <summary>
		/// Instance is a public static field, so replacing it redirects ConfigurationProvider,
		/// ConnectionString, DatabaseEngineType and GetConnection; CacheManagerName does not go
		/// through it.
		/// </summary>
		public static IVallevanConfiguration Instance = new VallevanConfiguration();

		private static string m_CacheManager = "VallevanSecurityCacheManager";
		
	public class Cache {
		/// <summary>
		/// If the key is missing the lifetime is 0 minutes. If the key is present but not a number,
		/// Int32.Parse throws a FormatException instead of falling back.
		/// </summary>
		public static int PrettyOften {
			get {
				int ret;
				string pretty_often = ConfigurationManager.AppSettings["VallevanCachePrettyOftenMinutes"];
				if (pretty_often != null) {
					ret = Int32.Parse(pretty_often);
				}else {
					ret = 0;
				}
				return ret;
			}
		}
		
		/// <summary>
		/// Same lookup pattern with a default of 60; HardlyEver and AlmostNever below default to
		/// 180 and 360 minutes.
		/// </summary>
		public static int TimeToTime {
			get {
				int ret;
				string time_to_time = ConfigurationManager.AppSettings["VallevanCacheTimeToTimeMinutes"];
				if (time_to_time != null) {
					ret = Int32.Parse(time_to_time);
				}else {
					ret = 60;
				}
				return ret;
			}
		}
		
		public static int HardlyEver {
			get {
				int ret;
				string hardly_ever = ConfigurationManager.AppSettings["VallevanCacheHardlyEverMinutes"];
				if (hardly_ever != null) {
					ret = Int32.Parse(hardly_ever);
				}else {
					ret = 180;
				}
				return ret;
			}
		}
		
		public static int AlmostNever {
			get {
				int ret;
				string almost_never = ConfigurationManager.AppSettings["VallevanCacheAlmostNeverMinutes"];
				if (almost_never != null) {
					ret = Int32.Parse(almost_never);
				}else {
					ret = 360;
				}
				return ret;
			}
		}
	}
}

public class VallevanConfiguration : IVallevanConfiguration {
		/// <summary>
		/// Each VallevanConfiguration gets its own provider, which reads configuration on every
		/// ConnectionString access.
		/// </summary>
		private IConfigurationProvider m_ConfigurationProvider = new DefaultConfigurationProvider();

		public IConfigurationProvider ConfigurationProvider {
			get { return m_ConfigurationProvider; }
			set { m_ConfigurationProvider = value; }
		}
		public string ConnectionString {
			get { return m_ConfigurationProvider.ConnectionString; }
		}

		public DatabaseEngineType  DatabaseEngineType {
			get {  return DatabaseEngineType.Db2; }
		}

		/// <summary>
		/// Each call creates a new Db2Handler and passes it the provider's current connection
		/// string with the "IBM.Data.DB2" provider name, so a provider change shows up on the next
		/// call.
		/// </summary>
		public IDbConnection GetConnection() {
   	     Vallevan.Data.IDbmsHandler dbmsHandler = new Vallevan.Data.Db2Handler();
	     return dbmsHandler.NewConnection(ConnectionString,"IBM.Data.DB2");
		}
	}
}
