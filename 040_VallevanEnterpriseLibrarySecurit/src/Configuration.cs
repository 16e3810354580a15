using System;
using System.Configuration;
using System.Data;
using Vallevan.Configuration;
using Vallevan.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle
{
	/// <summary>
	/// Settings of the Oracle security store; every member but the cache lifetimes goes to Instance.
	/// </summary>
	public class Configuration
	{
		public static Vallevan.Configuration.IConfigurationProvider ConfigurationProvider
		{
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

		/// <summary>
		/// Readers opened without a transaction close their connection when they are closed.
		/// </summary>
		public static CommandBehavior ReaderCommandBehavior
		{
			get { return CommandBehavior.CloseConnection; }
		}

		public static IDbConnection GetConnection()
		{
			return Instance.GetConnection();
		}

		public static IVallevanConfiguration Instance = new VallevanConfiguration();

		private static string m_CacheManager = "VallevanSecurityCacheManager";
		public static string CacheManagerName
		{
			get { return m_CacheManager; }
			set { m_CacheManager = value; }
		}

		/// <summary>
		/// Cache lifetimes in minutes, read from appSettings on every access.
		/// </summary>
		public class Cache
		{
			public static int PrettyOften
			{
				get { return GetMinutes("VallevanCachePrettyOftenMinutes", 0); }
			}

			public static int TimeToTime
			{
				get { return GetMinutes("VallevanCacheTimeToTimeMinutes", 60); }
			}

			public static int HardlyEver
			{
				get { return GetMinutes("VallevanCacheHardlyEverMinutes", 180); }
			}

			public static int AlmostNever
			{
				get { return GetMinutes("VallevanCacheAlmostNeverMinutes", 360); }
			}

			private static int GetMinutes(string key, int defaultMinutes)
			{
				string setting = ConfigurationManager.AppSettings[key];
				return setting != null ? Int32.Parse(setting) : defaultMinutes;
			}
		}
	}

	public class VallevanConfiguration : IVallevanConfiguration
	{
		private Vallevan.Configuration.IConfigurationProvider m_ConfigurationProvider = new CommandLineConfigurationProvider();

		public Vallevan.Configuration.IConfigurationProvider ConfigurationProvider
		{
			get { return m_ConfigurationProvider; }
			set { m_ConfigurationProvider = value; }
		}

		public string ConnectionString
		{
			get { return m_ConfigurationProvider.ConnectionString; }
		}

		public DatabaseEngineType DatabaseEngineType
		{
			get { return DatabaseEngineType.Oracle; }
		}

		/// <summary>
		/// A new connection on every call; the caller closes it.
		/// </summary>
		public IDbConnection GetConnection()
		{
			IDbmsHandler dbmsHandler = new OracleHandler();
			return dbmsHandler.NewConnection(ConnectionString, "System.Data.OracleClient");
		}
	}

	public class DefaultConfigurationProvider : Vallevan.Configuration.IConfigurationProvider
	{
		private string m_ConnectionString;

		public void SetConnectionString(string sConnStr)
		{
			m_ConnectionString = sConnStr;
		}

		/// <summary>
		/// The "Vallevan.Security" connection string, else the app setting of that name, else the
		/// value set in code, else "Provider".
		/// </summary>
		public virtual string ConnectionString
		{
			get
			{
				if (ConfigurationManager.ConnectionStrings["Vallevan.Security"] != null)
					return ConfigurationManager.ConnectionStrings["Vallevan.Security"].ConnectionString;
				if (ConfigurationManager.AppSettings["Vallevan.Security"] != null)
					return ConfigurationManager.AppSettings["Vallevan.Security"];
				return String.IsNullOrEmpty(m_ConnectionString) ? "Provider" : m_ConnectionString;
			}
		}
	}

	/// <summary>
	/// The "/connectionstring:" argument of the command line (the prefix in any case; the first one
	/// counts), else the lookup of DefaultConfigurationProvider.
	/// </summary>
	public class CommandLineConfigurationProvider : DefaultConfigurationProvider
	{
		public override string ConnectionString
		{
			get
			{
				foreach (string arg in Environment.GetCommandLineArgs())
					if (arg.ToLower().StartsWith("/connectionstring:"))
						return arg.Substring("/connectionstring:".Length);
				return base.ConnectionString;
			}
		}
	}
}
