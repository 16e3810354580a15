using System.Data;

namespace Vallevan.Configuration
{
    /// <summary>
    /// Members take implicit values from 0 in listed order. Inserting one renumbers every member
    /// after it.
    /// </summary>
    public enum DatabaseEngineType
    {
        SqlServer,
        SqlServerMobile,
        Access,
        Oracle,
        DB2,
        MySql,
        ISeries,

        // Other names the configurations and reorganizations use for the same engines.
        MsSql = SqlServer,
        Db2 = DB2,
        MySQL = MySql,
        MySQLDriver = MySql,
        DB2ISeries = ISeries
    }

    public interface IConfigurationProvider
    {
        string ConnectionString { get; }
    }

    public interface IConnectedDataAdapterFactory
    {
        Data.IVallevanTransaction GetVallevanTransaction();
        Data.IVallevanTransaction GetVallevanTransaction(IsolationLevel level);
        IVallevanConfiguration IVallevanConfiguration { get; set; }
        object EnterpriseLibraryConfigurationContext { get; set; }
    }

    /// <summary>
    /// What an adapter assembly offers about itself: its configuration, its Enterprise Library
    /// configuration source, its adapter factory, its transactions and its cache.
    /// </summary>
    public abstract class BusinessFrameworkContextBase
    {
        public abstract IVallevanConfiguration VallevanConfiguration { get; }
        public abstract object EnterpriseLibraryConfigurationSource { get; }
        public abstract object DataAdapterFactory { get; }
        public abstract Data.IVallevanTransaction GetVallevanTransaction();
        public abstract Data.IVallevanTransaction GetVallevanTransaction(IsolationLevel isolationLevel);
        public abstract object GetCache();
    }

    public interface IVallevanConfiguration
    {
        IConfigurationProvider ConfigurationProvider { get; set; }
        string ConnectionString { get; }
        DatabaseEngineType DatabaseEngineType { get; }
        IDbConnection GetConnection();
    }
}
