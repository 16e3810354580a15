/*
 * Default IVallevanConfiguration behind Configuration.Instance. It reads the connection string
 * from a replaceable provider, which starts as a DefaultConfigurationProvider, and always reports
 * the MySQLDriver engine.
 */
using System.Data;
using System.Configuration;
using Vallevan.Configuration;
using Vallevan.Data;
namespace  Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL
{
    public class VallevanConfiguration : IVallevanConfiguration
    {
        private Vallevan.Configuration.IConfigurationProvider m_ConfigurationProvider = new DefaultConfigurationProvider();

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
            get { return DatabaseEngineType.MySQLDriver; }
        }
        public IDbConnection GetConnection()
        {
            // Each call creates a new connection from the connection string current at that
            // moment.
            IDbmsHandler handler = new MySQLDriverHandler() as IDbmsHandler;
                return handler.NewConnection(ConnectionString, "MySQLDriverCS");
        }
    }
}
