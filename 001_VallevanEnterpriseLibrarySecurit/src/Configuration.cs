/*
 * Works out where the Access security adapter gets its connection string, engine type and cache
 * timings. The static Configuration class forwards each call to a replaceable Instance, which is a
 * VallevanConfiguration by default. That instance always reports the Access engine and opens OleDb
 * connections through AccessHandler. By default its connection string comes from
 * CommandLineConfigurationProvider, which checks for a /connectionstring: argument first, then a
 * string given with SetConnectionString, and finally falls back to DefaultConfigurationProvider.
 * The nested Cache class reads minute counts from app settings and uses a default for each key
 * that is missing.
 */
using System.Configuration;
using System.Data;
using Vallevan.Configuration;
using Vallevan.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Access
{
    public class Configuration
    {
        public static Vallevan.Configuration.IConfigurationProvider ConfigurationProvider
        {
            // Reads and writes the provider on whatever Instance holds now, so a provider set here
            // is lost if Instance is replaced later.
            get { return Instance.ConfigurationProvider; }
            set { Instance.ConfigurationProvider = value; }
        }
        public static string ConnectionString
        {
            get { return Instance.ConnectionString; }
        }
        public static DatabaseEngineType DatabaseEngineType
        {
            get { return Instance.DatabaseEngineType; }
        }
        public static CommandBehavior ReaderCommandBehavior
        {
            // With CloseConnection, disposing or closing a reader also closes the connection that
            // GetConnection opened for it.
            get { return CommandBehavior.CloseConnection; }
        }
        public static IDbConnection GetConnection()
        {
            return Instance.GetConnection();
        }

        /// <summary>
        /// Public and assignable, so another IVallevanConfiguration can be swapped in; all
        /// forwarding members above follow the swap at once.
        /// </summary>
        public static IVallevanConfiguration Instance = new VallevanConfiguration();

        /// <summary>
        /// Name used when no other cache manager name has been assigned.
        /// </summary>
        private static string m_CacheManager = "VallevanSecurityCacheManager";
        public static string CacheManagerName
        {
            get { return m_CacheManager; }
            set { m_CacheManager = value; }
        }

        public class Cache
        {
            public static int PrettyOften
            {
                get
                {
                    // A missing key gives the default below. A value that is present but not an
                    // integer makes int.Parse throw a FormatException, so no default is used in
                    // that case.
                    string sAppSettingCache = ConfigurationSettings.AppSettings["VallevanCachePrettyOftenMinutes"];
                    int iCache;

                    if (sAppSettingCache != null)
                    {
                        iCache = int.Parse(sAppSettingCache);
                    }
                    else
                    {
                        // Defaults in this class rise in order: 0 here, then 60, 180 and 360
                        // minutes.
                        iCache = 0;
                    }

                    return iCache;
                }
            }

            public static int TimeToTime
            {
                get
                {
                    string sAppSettingCache = ConfigurationSettings.AppSettings["VallevanCacheTimeToTimeMinutes"];
                    int iCache;

                    if (sAppSettingCache != null)
                    {
                        iCache = int.Parse(sAppSettingCache);
                    }
                    else
                    {
                        iCache = 60;
                    }

                    return iCache;
                }
            }

            public static int HardlyEver
            {
                get
                {
                    string sAppSettingCache = ConfigurationSettings.AppSettings["VallevanCacheHardlyEverMinutes"];
                    int iCache;

                    if (sAppSettingCache != null)
                    {
                        iCache = int.Parse(sAppSettingCache);
                    }
                    else
                    {
                        iCache = 180;
                    }

                    return iCache;
                }
            }

            public static int AlmostNever
            {
                get
                {
                    string sAppSettingCache = ConfigurationSettings.AppSettings["VallevanCacheAlmostNeverMinutes"];
                    int iCache;

                    if (sAppSettingCache != null)
                    {
                        iCache = int.Parse(sAppSettingCache);
                    }
                    else
                    {
                        iCache = 360;
                    }

                    return iCache;
                }
            }
        }
    }

    public class VallevanConfiguration : IVallevanConfiguration
    {
        /// <summary>
        /// Start of the lookup chain for the connection string: command line, then the set value,
        /// then the default provider.
        /// </summary>
        private Vallevan.Configuration.IConfigurationProvider m_ConfigurationProvider = new CommandLineConfigurationProvider();
        public Vallevan.Configuration.IConfigurationProvider ConfigurationProvider
        {
            get { return m_ConfigurationProvider; }
            set { m_ConfigurationProvider = value; }
        }

        public string ConnectionString
        {
            // Nothing is cached here, so every read runs the provider lookup again; with the
            // default provider that means scanning the command line each time.
            get { return m_ConfigurationProvider.ConnectionString; }
        }

        /// <summary>
        /// Get Database Engine Type.
        /// </summary>
        public DatabaseEngineType DatabaseEngineType
        {
            get { return DatabaseEngineType.Access; }
        }

        /// <summary>
        /// Create new IDbConnection based on ADO.NET Provider
        /// </summary>
        public IDbConnection GetConnection()
        {
            IDbmsHandler h = new AccessHandler();
            // Each call creates a new, unshared connection for the OleDb provider, built from the
            // current connection string.
            return h.NewConnection(ConnectionString, "System.Data.OleDb");
        }
    }

    public class DefaultConfigurationProvider : IConfigurationProvider
    {
        private string m_ConnectionString;
        public void SetConnectionString(string sConnStr) { this.m_ConnectionString = sConnStr; }

        /// <summary>
        /// Get Connection String.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                string sConnStr = null;

                // A named entry in the connectionStrings section takes precedence over an
                // appSettings key with the same name.
                if (ConfigurationManager.ConnectionStrings["Vallevan.Security"] != null)
                {
                    sConnStr = ConfigurationManager.ConnectionStrings["Vallevan.Security"].ConnectionString;
                }
                else if (ConfigurationSettings.AppSettings["Vallevan.Security"] != null)
                {
                    sConnStr = ConfigurationSettings.AppSettings["Vallevan.Security"];
                }

                if (sConnStr == null)
                {
                    // An empty string set through SetConnectionString counts as unset, so the
                    // literal below is returned instead.
                    if (m_ConnectionString == null || m_ConnectionString.Length == 0)
                    {
                        sConnStr = "Provider";
                    }
                    else
                    {
                        sConnStr = m_ConnectionString;
                    }
                }
                return sConnStr;
            }
        }
    }

    public class CommandLineConfigurationProvider : IConfigurationProvider
    {
        private string m_ConnectionString;
        public void SetConnectionString(string sConnStr) { this.m_ConnectionString = sConnStr; }

        /// <summary>
        /// Get Connection String.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                string sConnStr = null;

                // A matching argument wins over both SetConnectionString and any config file
                // entry.
                sConnStr = GetConnectionString(System.Environment.GetCommandLineArgs());

                if (sConnStr == null)
                {
                    if (m_ConnectionString == null || m_ConnectionString.Length == 0)
                    {
                        // Falls back to a new DefaultConfigurationProvider, whose own set string
                        // is never assigned. This fallback therefore ends in the config file or
                        // the literal "Provider".
                        sConnStr = new DefaultConfigurationProvider().ConnectionString;
                    }
                    else
                    {
                        sConnStr = m_ConnectionString;
                    }
                }
                return sConnStr;
            }
        }

        private string GetConnectionString(string[] args)
        {
            // Only the argument is lowercased before the comparison, so the prefix is matched
            // without regard to case. The value keeps its original case: "/ConnectionString:Data
            // Source=a.mdb" yields "Data Source=a.mdb".
            string connstr = "/connectionstring:";
            foreach (string arg in args)
            {
                if (arg.ToLower().StartsWith(connstr))
                {
                    // The first matching argument wins. A bare "/connectionstring:" returns an
                    // empty string, which is not null, so no fallback follows.
                    return arg.Substring(connstr.Length, arg.Length - connstr.Length);
                }
            }
            return null;
        }
    }
}
