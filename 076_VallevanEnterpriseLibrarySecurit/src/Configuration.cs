/*
 * Resolves connection settings for a DB2 security data adapter and reads cache durations from
 * appSettings. The static Configuration class forwards to a replaceable IVallevanConfiguration.
 * The default VallevanConfiguration always reports DB2 and opens connections through a Db2Handler,
 * using the connection string from its provider. That provider is
 * CommandLineConfigurationProvider. It tries a /connectionstring: argument first, then a value set
 * in code, then falls back to DefaultConfigurationProvider. DefaultConfigurationProvider reads
 * connectionStrings and appSettings, then its own set value, then a fixed literal. Cache durations
 * are read again on every access, with a default when a key is absent.
 */
using System;
using System.Configuration;
using Vallevan.Configuration;
using System.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2
{
    /// <summary>
    /// Static facade over a single shared IVallevanConfiguration; every member forwards to
    /// Instance, so replacing Instance redirects all of them at once.
    /// </summary>
    public class Configuration
    {
        /// <summary>
        /// The setter writes to whatever object Instance holds now. If Instance is replaced later,
        /// the provider assigned here stays with the old object.
        /// </summary>
        public static IConfigurationProvider ConfigurationProvider { get { return Configuration.Instance.ConfigurationProvider; } set { Configuration.Instance.ConfigurationProvider = value; } }
        public static string ConnectionString { get { return Configuration.Instance.ConnectionString; } }
        /// <summary>
        /// VallevanConfiguration answers DB2 here no matter which provider it holds.
        /// </summary>
        public static DatabaseEngineType DatabaseEngineType { get { return Configuration.Instance.DatabaseEngineType; } }
        /// <summary>
        /// Starts as a VallevanConfiguration, so by default the connection string comes from the
        /// command-line provider chain.
        /// </summary>
        public static IVallevanConfiguration Instance = new VallevanConfiguration();
        /// <summary>
        /// With CommandBehavior.CloseConnection, closing a data reader opened with this behavior
        /// also closes its connection.
        /// </summary>
        public static CommandBehavior ReaderCommandBehavior { get { return CommandBehavior.CloseConnection; } }
        /// <summary>
        /// With VallevanConfiguration, each call creates a new Db2Handler and resolves the
        /// connection string again before asking for a connection.
        /// </summary>
        public static IDbConnection GetConnection()
        {
            return Configuration.Instance.GetConnection();
        }

        /// <summary>
        /// The field is static, so setting CacheManagerName changes the name for every caller in
        /// the process.
        /// </summary>
        private static string m_CacheManager = "VallevanSecurityCacheManager";
        public static string CacheManagerName { get { return m_CacheManager; } set { m_CacheManager = value; } }

        /// <summary>
        /// Each duration is in minutes and is read from its appSettings key on every access. A
        /// missing key gives the default. A present value goes through int.Parse, so non-numeric
        /// text throws FormatException and a value outside the int range throws OverflowException.
        /// </summary>
        public class Cache
        {
            public static int PrettyOften
            {
                get
                {
                    // Defaults to 0 when the key is missing. For example, a key value of "15"
                    // returns 15.
                    if (System.Configuration.ConfigurationManager.AppSettings["VallevanCachePrettyOftenMinutes"] != null)
                        return int.Parse(System.Configuration.ConfigurationManager.AppSettings["VallevanCachePrettyOftenMinutes"]);
                    else
                        return 0;
                }
            }
            public static int TimeToTime
            {
                get
                {
                    // Defaults to 60 minutes.
                    if (System.Configuration.ConfigurationManager.AppSettings["VallevanCacheTimeToTimeMinutes"] != null)
                        return int.Parse(System.Configuration.ConfigurationManager.AppSettings["VallevanCacheTimeToTimeMinutes"]);
                    else
                        return 60;
                }
            }
            public static int HardlyEver
            {
                get
                {
                    // Defaults to 180 minutes.
                    if (System.Configuration.ConfigurationManager.AppSettings["VallevanCacheHardlyEverMinutes"] != null)
                        return int.Parse(System.Configuration.ConfigurationManager.AppSettings["VallevanCacheHardlyEverMinutes"]);
                    else
                        return 180;
                }
            }
            public static int AlmostNever
            {
                get
                {
                    // Defaults to 360 minutes.
                    if (System.Configuration.ConfigurationManager.AppSettings["VallevanCacheAlmostNeverMinutes"] != null)
                        return int.Parse(System.Configuration.ConfigurationManager.AppSettings["VallevanCacheAlmostNeverMinutes"]);
                    else
                        return 360;
                }
            }
        }
    }
    /// <summary>
    /// The engine is fixed at DB2. Only the connection string depends on the provider, and the
    /// provider can be swapped through the setter.
    /// </summary>
    public class VallevanConfiguration : IVallevanConfiguration
    {
        public IConfigurationProvider ConfigurationProvider { get { return m_ConfigurationProvider; } set { m_ConfigurationProvider = value; } }

        public string ConnectionString
        {
            get
            {
                // Delegates to the provider on every read, so a changed provider takes effect at
                // once. A null provider set through the setter throws NullReferenceException here.
                return m_ConfigurationProvider.ConnectionString;
            }
        }
        public DatabaseEngineType DatabaseEngineType
        {
            get
            {
                return DatabaseEngineType.DB2;
            }
        }
        public IDbConnection GetConnection()
        {
            // The engine name passed with the connection string is the ADO.NET provider name
            // "IBM.Data.DB2".
            Vallevan.Data.IDbmsHandler dbmsHandler = new Vallevan.Data.Db2Handler();

            return dbmsHandler.NewConnection(this.ConnectionString, "IBM.Data.DB2");
        }
        /// <summary>
        /// The command-line provider is the default, so a /connectionstring: argument takes
        /// precedence over the config file.
        /// </summary>
        private IConfigurationProvider m_ConfigurationProvider = new CommandLineConfigurationProvider();
    }
    /// <summary>
    /// Lookup order: connectionStrings entry "Vallevan.Security", then the appSettings key of the
    /// same name, then a value set through SetConnectionString, then a fixed literal.
    /// </summary>
    public class DefaultConfigurationProvider : IConfigurationProvider
    {
        /// <summary>
        /// Consulted only when neither config source has a "Vallevan.Security" entry.
        /// </summary>
        private string m_ConnectionString;

        public void SetConnectionString(string sConnStr)
        {
            this.m_ConnectionString = sConnStr;
        }
        public string ConnectionString
        {
            get
            {
                string sConnStr = null;
                // The connectionStrings entry wins when both sources exist. Only null is tested,
                // so an empty string found in either source is still returned.
                if (System.Configuration.ConfigurationManager.ConnectionStrings["Vallevan.Security"] != null)
                    sConnStr = System.Configuration.ConfigurationManager.ConnectionStrings["Vallevan.Security"].ConnectionString;
                else if (System.Configuration.ConfigurationManager.AppSettings["Vallevan.Security"] != null)
                    sConnStr = System.Configuration.ConfigurationManager.AppSettings["Vallevan.Security"];
                // Fallback order: a non-empty value from SetConnectionString, otherwise the
                // literal. For example, after SetConnectionString("") the literal is returned.
                if (sConnStr == null)
                {
                    if (this.m_ConnectionString == null || this.m_ConnectionString.Length == 0)
                        sConnStr = @"Provider";
                    else
                        sConnStr = this.m_ConnectionString;
                }
                return sConnStr;
            }
        }
    }
    public class CommandLineConfigurationProvider : IConfigurationProvider
    {
        private string m_ConnectionString;

        public void SetConnectionString(string sConnStr)
        {
            this.m_ConnectionString = sConnStr;
        }
        public string ConnectionString
        {
            get
            {
                string sConnStr = null;

                // Environment.GetCommandLineArgs is read on every access, and its first element is
                // the program name.
                sConnStr = GetConnectionString(Environment.GetCommandLineArgs());

                if (sConnStr == null)
                {
                    if (this.m_ConnectionString == null || this.m_ConnectionString.Length == 0)
                        sConnStr = new DefaultConfigurationProvider().ConnectionString;
                    else
                        sConnStr = this.m_ConnectionString;
                }
                return sConnStr;
            }
        }

        /// <summary>
        /// Scans the arguments in order and takes the first one whose lowercase form starts with
        /// the prefix. The prefix match ignores case, but the value keeps its original casing. For
        /// example, "/ConnectionString:Database=X" yields "Database=X". A bare "/connectionstring:"
        /// yields an empty string, which is not null, so it overrides every fallback.
        /// </summary>
        private string GetConnectionString(string[] args)
        {
            string value = "/connectionstring:";

            foreach (string str in args)
            {
                if (str.ToLower().StartsWith(value))
                {
                    // Takes everything after the prefix.
                    return str.Substring(value.Length, str.Length - value.Length);
                }
            }
            return null;
        }
    }
}
