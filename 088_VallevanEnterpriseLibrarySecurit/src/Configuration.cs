using System;
using System.Configuration;
using System.Data;

using Vallevan.Data;
using Vallevan.Configuration;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL
{
	/// <summary>
	/// Provides access to the configuration settings for a Vallevan Data Provider.
	/// </summary>
	public class Configuration
	{
		/// <summary>
		/// Static facade over the shared Instance. Setting it swaps the provider on that one shared
		/// object, so every later ConnectionString and GetConnection call in the process uses the
		/// new provider.
		/// </summary>
		static public Vallevan.Configuration.IConfigurationProvider ConfigurationProvider 
		{ 
			get 
			{ 
				return Instance.ConfigurationProvider; 
			} 
			set 
			{ 
				Instance.ConfigurationProvider = value; 
			} 
		}

		static public string ConnectionString
		{
			get 
			{
				return Instance.ConnectionString; 
			}
		}

		static public DatabaseEngineType DatabaseEngineType
		{
			get 
			{
				return Instance.DatabaseEngineType; 
			}
		}

		static public CommandBehavior ReaderCommandBehavior
		{
			get
			{
				// With CloseConnection, closing the reader also closes its connection, so callers
				// must not use that connection again once the reader is done.
				return CommandBehavior.CloseConnection;
			}
		}
		
		static public IDbConnection GetConnection()
		{
			return Instance.GetConnection();
		}
		/// <summary>
		/// Public and reassignable. Replacing it redirects every static member above, including
		/// ConfigurationProvider, to the new object.
		/// </summary>
		static public IVallevanConfiguration Instance = new VallevanConfiguration();

		/// <summary>
		/// Name of the cache manager used for security data; it can be overridden through
		/// CacheManagerName at any time.
		/// </summary>
		static private string m_CacheManager = "VallevanSecurityCacheManager";
		static public string CacheManagerName 
		{ 
			get 
			{ 
				return m_CacheManager; 
			} 
			set 
			{ 
				m_CacheManager = value; 
			} 
		}

		/// <summary>
		/// Cache durations in minutes, read from appSettings on every access, so config changes
		/// take effect without restarting this class.
		/// </summary>
		public class Cache
		{
			// need different values depending on the nature of the data.
			static public int PrettyOften
			{
				get
				{
					// Only a missing key falls back to the default. A present but non-numeric or
					// empty value makes Int32.Parse throw FormatException, and a value outside the
					// int range throws OverflowException.
					if(ConfigurationManager.AppSettings["VallevanCachePrettyOftenMinutes"] != null)
					{
						return Int32.Parse(ConfigurationManager.AppSettings["VallevanCachePrettyOftenMinutes"]);
					}
					else
					{
						// When the key is absent this returns 0 minutes, unlike the other
						// durations.
						return 0;
					}
				}
			}
			static public int TimeToTime	//1 hour
			{
				get
				{
					if(ConfigurationManager.AppSettings["VallevanCacheTimeToTimeMinutes"]  != null)
					{
						return Int32.Parse(ConfigurationManager.AppSettings["VallevanCacheTimeToTimeMinutes"]);
					}
					else
					{
						// 60 minutes is 1 hour.
						return 60;
					}
				}
			}
			static public int HardlyEver	//3 hours
			{
				get
				{
					if(ConfigurationManager.AppSettings["VallevanCacheHardlyEverMinutes"]  != null)
					{
						return Int32.Parse(ConfigurationManager.AppSettings["VallevanCacheHardlyEverMinutes"]);
					}
					else
					{
						// 180 minutes is 3 hours.
						return 180;
					}
				}
			}
			static public int AlmostNever	//6 Hours
			{
				get
				{
					if(ConfigurationManager.AppSettings["VallevanCacheAlmostNeverMinutes"]  != null)
					{
						return Int32.Parse(ConfigurationManager.AppSettings["VallevanCacheAlmostNeverMinutes"]);
					}
					else
					{
						// 360 minutes is 6 hours.
						return 360;
					}
				}
			}
		}
	}

	/// <summary>
	/// Interface for the global configuration object
	/// </summary>
	public class VallevanConfiguration : IVallevanConfiguration
	{
		/// <summary>
		/// The command-line provider is the default. It checks process arguments first and then
		/// falls back to the config-file provider.
		/// </summary>
		private Vallevan.Configuration.IConfigurationProvider m_ConfigurationProvider = new  CommandLineConfigurationProvider(); //default

		public Vallevan.Configuration.IConfigurationProvider ConfigurationProvider { get { return m_ConfigurationProvider; } set { m_ConfigurationProvider = value; } } 
		/// <summary>
		/// Not cached, so each read repeats the provider's full lookup.
		/// </summary>
		public string ConnectionString { get { return m_ConfigurationProvider.ConnectionString; } }
		public DatabaseEngineType DatabaseEngineType { get { return DatabaseEngineType.MySQL; } }

		public IDbConnection GetConnection()
		{
			IDbmsHandler  dbmsHandler;
			dbmsHandler = new MySQLDriverHandler();
			// Builds a new connection on every call, and the caller owns it.
			return dbmsHandler.NewConnection(ConnectionString, "MySQLDriverCS");
		}
	}

	/// <summary>
	/// Configuration Provider Class
	/// </summary>
	public class DefaultConfigurationProvider : IConfigurationProvider
	{
		private string m_ConnectionString;

		 public void SetConnectionString(string sConnStr)
                {
                    m_ConnectionString = sConnStr;
                }

		/// <summary>
		/// Lookup order is the connectionStrings entry, then the appSettings entry, then the value
		/// from SetConnectionString, then a built-in literal. Config-file entries therefore win
		/// over a value set in code.
		/// </summary>
		public string ConnectionString
		{
			
			get
			{

				string connectionString = null;

				// are connstrings in the .config file?
				if (ConfigurationManager.ConnectionStrings["Vallevan.Security"] != null) 
				{
					connectionString = ConfigurationManager.ConnectionStrings["Vallevan.Security"].ConnectionString;
				}
				else
				{
					// look for the connection string that points to the infrastructure
					// store within the applicationSetting key named "Vallevan.Security" 
					if(ConfigurationManager.AppSettings["Vallevan.Security"] != null) 
					{
						connectionString = ConfigurationManager.AppSettings["Vallevan.Security"];
					}
				}

				// Only null falls through, so a config entry that is present but empty is returned
				// as it is.
				if(connectionString == null)
				{
					// if param's not set, see if its hardcoded
					if(m_ConnectionString == null || m_ConnectionString.Length == 0 )
					{
						// if its not hardcoded, use the default value for the local uses
						connectionString = "Provider";
					}
					else
					{
						connectionString = m_ConnectionString;
					}
				}

				return connectionString;
			}
 
		} 
	}

	/// <summary>
	/// Configuration Provider Class
	/// </summary>
	public class CommandLineConfigurationProvider : IConfigurationProvider
        {
            private string m_ConnectionString;

            public void SetConnectionString(string sConnStr)
            {
                m_ConnectionString = sConnStr;
            }

			/// <summary>
			/// Lookup order is the command-line argument, then the value from SetConnectionString,
			/// then DefaultConfigurationProvider. Here a value set in code overrides the config
			/// file, which is the reverse of DefaultConfigurationProvider.
			/// </summary>
			public string ConnectionString
			{
				get
				{
					string connectionString = null;

					// are we using a commandline parameter to point to the db?
					connectionString = GetConnectionString(Environment.GetCommandLineArgs()); 

					// connection string not in the commandline?
					if(connectionString == null) 
					{
						// if its not hardcoded, delegate the default provider
						if(m_ConnectionString == null || m_ConnectionString.Length == 0)
						{
                        				// A fresh provider is created on each read, so a value set
                        				// on some other DefaultConfigurationProvider instance is
                        				// not seen here.
                        				connectionString = new DefaultConfigurationProvider().ConnectionString;
						}
						else
						{
							connectionString = m_ConnectionString;
						}
					}

					return connectionString;
				}
			}

			/// <summary>
			/// Element 0 of GetCommandLineArgs is the program path. It is scanned too but cannot
			/// match unless it starts with the prefix.
			/// </summary>
			private string GetConnectionString(string [] args)
			{
				string param = "/connectionstring:";

				foreach (string arg in args) 
				{
					// The prefix match ignores case, but the returned value keeps its original
					// case. The first matching argument wins, for example
					// "/ConnectionString:Server=x" returns "Server=x".
					if (arg.ToLower().StartsWith(param)) 
					{
						// A bare "/connectionstring:" returns an empty string rather than null,
						// which stops the fallback to the set or config value.
						return arg.Substring(param.Length, arg.Length - param.Length);
					}
				}
				return null;
			}
        }

}
