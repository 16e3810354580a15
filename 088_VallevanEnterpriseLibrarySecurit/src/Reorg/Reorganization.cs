/*
 * Runs one transactional MySQL reorganization of the security database. Execute builds a single
 * data store with autocommit on from the static Configuration connection string, and passes it and
 * the MessageHandler event to steps gxrgza, gxrgzb and gxrgzc. These run in that order. It then
 * commits the store's read-write connection and disposes the store.
 */
using System;
using Vallevan.Configuration;
using Vallevan.Data;
using Vallevan.Reorganization;

#pragma warning disable 1591
#pragma warning disable 169

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL.Reorg
{
    public class Reorganization : IReorganizationProvider
    {
        #region Private
        #endregion
        #region Events
        public event ReorganizationMessageEventHandler MessageHandler;
        #endregion
        public void Execute()
        {
            DataStore reorgDataStore = null;
			reorgDataStore = new DataStore(new MySQLDriverHandler(),"MySQLDriverCS", Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL.Configuration.ConnectionString,
 				"_Reorganization.VallevanTransaction");
			reorgDataStore.AutoCommit = true;
            // Each step receives the same store and the delegate currently attached to
            // MessageHandler. Handlers added after this line do not reach the step.
            gxrgza Task1 = new gxrgza(reorgDataStore,this.MessageHandler);
            Task1.execute();
            gxrgzb Task2 = new gxrgzb(reorgDataStore,this.MessageHandler);
            Task2.execute();
            gxrgzc Task3 = new gxrgzc(reorgDataStore,this.MessageHandler);
            Task3.execute();
            // The commit comes only after all three steps have returned.
            reorgDataStore.GetReadWriteConnection().Commit();
            reorgDataStore.Dispose();
		}

        /// <summary>
        /// Reads and writes the static Configuration.ConfigurationProvider, so a value set here is
        /// seen by every user of that static.
        /// </summary>
        public Vallevan.Configuration.IConfigurationProvider ConfigurationProvider
        {
            get { return Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL.Configuration.ConfigurationProvider; }
            set { Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL.Configuration.ConfigurationProvider = value; }
        }

        public DatabaseEngineType DatabaseEngineType { get { return DatabaseEngineType.MySQL; } }
        public string Description { get { return ""; } }
        public ReorganizationType Type { get { return ReorganizationType.Transactional; } }
    }
}
