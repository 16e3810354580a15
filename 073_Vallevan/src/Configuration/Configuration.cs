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
        ISeries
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

    public interface IVallevanConfiguration
    {
        IConfigurationProvider ConfigurationProvider { get; set; }
        string ConnectionString { get; }
        DatabaseEngineType DatabaseEngineType { get; }
        IDbConnection GetConnection();
    }
}
