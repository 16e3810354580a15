/*
 * Resolves database connection settings for SecurityDB. The static Configuration class forwards
 * each call to a replaceable IVallevanConfiguration instance, which is a VallevanConfiguration by
 * default. That instance reads its connection string from its configuration provider, which is a
 * CommandLineConfigurationProvider by default. The provider checks for a /connectionstring:
 * argument on the process command line, then for a string given through SetConnectionString, and
 * then falls back to DefaultConfigurationProvider, which reads the application config file.
 * GetConnection opens a SQL Server connection using whatever string this chain returns.
 */
namespace SecurityDB
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Configuration;
	using Vallevan.Configuration;




	public class Configuration
	{
		/// <summary>
		/// Public and mutable, so another IVallevanConfiguration can be substituted; each static
		/// member below reads it at call time, so a replacement takes effect on the next call.
		/// </summary>
		public static IVallevanConfiguration Instance = new VallevanConfiguration();

		public static IConfigurationProvider ConfigurationProvider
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

		public static string ConnectionString
		{
			get
			{
				return Instance.ConnectionString;
			}
		}

		public static DatabaseEngineType DatabaseEngineType
		{
			get
			{
				return Instance.DatabaseEngineType;
			}
		}

		/// <summary>
		/// With CommandBehavior.CloseConnection, closing the reader also closes its connection, so
		/// callers need not close the connection themselves.
		/// </summary>
		public static CommandBehavior ReaderCommandBehavior
		{
			get
			{
				return CommandBehavior.CloseConnection;
			}
		}

		public static IDbConnection GetConnection()
		{
			return Instance.GetConnection();
		}
 
	}

	public class VallevanConfiguration : IVallevanConfiguration
	{
		/// <summary>
		/// The default provider tries the command line first, then the set string, then the config
		/// file.
		/// </summary>
		private IConfigurationProvider m_ConfigurationProvider = new CommandLineConfigurationProvider();

		public IConfigurationProvider ConfigurationProvider
		{
			get
			{
				return m_ConfigurationProvider;
			}
			set
			{
				m_ConfigurationProvider = value;
			}
		}

		public string ConnectionString
		{
			get
			{
				return m_ConfigurationProvider.ConnectionString;
			}
		}

		/// <summary>
		/// Always SqlServer, whatever the provider or the connection string.
		/// </summary>
		public DatabaseEngineType DatabaseEngineType
		{
			get
			{
				return DatabaseEngineType.SqlServer;
			}
		}

		/// <summary>
		/// Creates a new handler and connection on each call, and reads the connection string
		/// through the provider again each time.
		/// </summary>
		public IDbConnection GetConnection()
		{
			Vallevan.Data.IDbmsHandler sqlHandler = new Vallevan.Data.SqlServer2005Handler();
			return sqlHandler.NewConnection(ConnectionString,  "System.Data.SqlClient");
		}
	}


	public class DefaultConfigurationProvider : IConfigurationProvider
	{
		private string m_ConnectionString;

		public void SetConnectionString(string sConnStr)
		{
			m_ConnectionString = sConnStr;
		}

		/// <summary>
		/// Checks the connectionStrings entry named ConnectionString, then the appSettings key of
		/// the same name, then the string passed to SetConnectionString. If the set string is null
		/// or empty, the result is an empty string.
		/// </summary>
		public string ConnectionString
		{
			get
			{
				string connectionString = null;
				if (ConfigurationManager.ConnectionStrings["ConnectionString"] != null)
				{
					connectionString = ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString;				
				}
				else if(ConfigurationManager.AppSettings["ConnectionString"] != null)
				{
					connectionString = ConfigurationManager.AppSettings["ConnectionString"];
				}

				if (connectionString == null)
				{
					if (m_ConnectionString == null || m_ConnectionString.Length ==0)
						connectionString = "";
					else
						connectionString = m_ConnectionString;
				}

				return connectionString; 
			}
		}
	} 

	public class CommandLineConfigurationProvider : IConfigurationProvider
	{
		private string m_ConnectionString;

		public void SetConnectionString(string sConnStr)
		{
			m_ConnectionString = sConnStr;
		}

		/// <summary>
		/// A command-line value wins. Without one, the set string is used if it is non-empty;
		/// otherwise a new DefaultConfigurationProvider is asked. That provider's own set string is
		/// unset, so it returns an empty string when the config file has no entry.
		/// </summary>
		public string ConnectionString
		{
			get
			{
				string connectionString = null;
				connectionString = GetConnectionString(Environment.GetCommandLineArgs());
				
				if (connectionString == null)
				{
					if (m_ConnectionString == null || m_ConnectionString.Length ==0)
						connectionString = new DefaultConfigurationProvider().ConnectionString;
					else
						connectionString = m_ConnectionString;
				}
				return connectionString; 
			}
		}

		/// <summary>
		/// Matches the lowercased argument against the prefix but returns the rest of the original
		/// argument, so case is kept: /ConnectionString:Server=x yields Server=x. A bare
		/// /connectionstring: yields an empty string rather than null, so it still beats the
		/// fallbacks.
		/// </summary>
		private string GetConnectionString(string[] args)
		{
			string newConnectionString = "/connectionstring:";
			foreach(string arg in args)
			{
				if (arg.ToLower().StartsWith(newConnectionString))
				{
					return arg.Substring(newConnectionString.Length,arg.Length-newConnectionString.Length);
				}
			}
			return null;
		}
	} 

}
