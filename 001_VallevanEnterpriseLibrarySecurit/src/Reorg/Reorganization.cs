using Vallevan.Configuration;
using Vallevan.Data;
using Vallevan.Reorganization;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Access.Reorg
{
    /// <summary>
    /// Runs the gxrgza and gxrgzb steps in sequence on one DataStore and forwards their progress
    /// messages.
    /// </summary>
    public class Reorganization : IReorganizationProvider
    {
        private ReorganizationMessageEventHandler messageHandler;

        public event ReorganizationMessageEventHandler MessageHandler
        {
            add { messageHandler += value; }
            remove { messageHandler -= value; }
        }

        public void Execute()
        {
            DataStore ds = new DataStore(new AccessHandler(), "System.Data.OleDb", Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Access.Configuration.ConnectionString, "_Reorganization.VallevanTransaction");
            ds.AutoCommit = true;
            new gxrgza(ds, messageHandler).execute();
            new gxrgzb(ds, messageHandler).execute();
            ds.GetReadWriteConnection().Commit();
            ds.Dispose();
        }

        public IConfigurationProvider ConfigurationProvider
        {
            get { return Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Access.Configuration.ConfigurationProvider; }
            set { Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Access.Configuration.ConfigurationProvider = value; }
        }

        public DatabaseEngineType DatabaseEngineType
        {
            get { return DatabaseEngineType.Access; }
        }

        public string Description
        {
            get { return string.Empty; }
        }

        public ReorganizationType Type
        {
            get { return ReorganizationType.Vallevan; }
        }
    }
}
