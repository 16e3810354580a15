/*
 * Static access point for the MySQL security adapters' settings. The connection string, engine
 * type, new connections and the provider swap are all forwarded to the shared Instance, so
 * replacing Instance or its provider redirects every caller. The nested Cache class reads cache
 * lifetimes in minutes from app settings on each access, defaulting to 0, 60, 180 and 360.
 */
using System.Data;
using Vallevan.Configuration;
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL {

    public class Configuration {
        public static Vallevan.Configuration.IConfigurationProvider ConfigurationProvider {
            get{return( Instance.ConfigurationProvider );}
            // Swapping the provider changes what ConnectionString returns from then on, because
            // Instance reads it from the provider on every call.
            set{Instance.ConfigurationProvider = value;}
        }

        public static string CacheManagerName {
              get { return m_CacheManager; } 
              set { m_CacheManager = value ;}
        }

        public static string ConnectionString {
            get{return( Instance.ConnectionString );}
        }

        public static Vallevan.Configuration.DatabaseEngineType DatabaseEngineType{
            get{return( Instance.DatabaseEngineType );}
        }
        
       /// <summary>
       /// Closing a reader opened with this behaviour also closes its connection;
       /// IsUserInRoleDataReader uses it only when no transaction is active.
       /// </summary>
       public static CommandBehavior ReaderCommandBehavior {
           get { return CommandBehavior.CloseConnection; }
       }
        
        public static IDbConnection GetConnection() {
            return( Instance.GetConnection() );
        }
#region Cache
	public class Cache {
		/// <summary>
		/// A missing key yields 0; a value that is not an integer makes int.Parse throw
		/// FormatException. The adapter passes this value as the lifetime of cached Fill and
		/// FillPage results.
		/// </summary>
		public static int PrettyOften
		{
			get
			{
				int ret;
				string  setting =  System.Configuration.ConfigurationManager.AppSettings["VallevanCachePrettyOftenMinutes"];
				if ( setting != null)
				{
					 ret = int.Parse(setting);
				}
				else
				{
					 ret = 0;
				}
				return ret;
			}
		}
		public static int TimeToTime
		{
			get
			{
				int ret;
				string  setting =  System.Configuration.ConfigurationManager.AppSettings["VallevanCacheTimeToTimeMinutes"];
				if ( setting != null)
				{
					 ret = int.Parse(setting);
				}
				else
				{
					 ret = 60;
				}
				return ret;
			}
		}
		public static int HardlyEver
		{
			get
			{
				int ret;
				string  setting =  System.Configuration.ConfigurationManager.AppSettings["VallevanCacheHardlyEverMinutes"];
				if ( setting != null)
				{
					 ret = int.Parse(setting);
				}
				else
				{
					 ret = 180;
				}
				return ret;
			}
		}
		public static int AlmostNever
		{
			get
			{
				int ret;
				string  setting =  System.Configuration.ConfigurationManager.AppSettings["VallevanCacheAlmostNeverMinutes"];
				if ( setting != null)
				{
					 ret = int.Parse(setting);
				}
				else
				{
					 ret = 360;
				}
				return ret;
			}
		}

	}
#endregion

    	/// <summary>
    	/// Public and mutable: assigning another IVallevanConfiguration changes every static member
    	/// above except CacheManagerName and Cache.
    	/// </summary>
    	public static IVallevanConfiguration Instance = new VallevanConfiguration();
	private static string m_CacheManager = "VallevanSecurityCacheManager";
    }
}
