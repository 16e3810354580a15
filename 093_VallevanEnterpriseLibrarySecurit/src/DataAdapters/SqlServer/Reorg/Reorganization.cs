namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.SqlServer.Reorg {
using System;
using Vallevan.Reorganization;
using Vallevan.Data;
using System.Resources;
using Vallevan.Configuration;
	/// <summary>
	/// Summary description for Reorganization.
	/// </summary>
	public class Reorganization : IReorganizationProvider
	{
		private ReorganizationMessageEventHandler messageHandler;

        public IConfigurationProvider ConfigurationProvider
        {
            get { return Configuration.ConfigurationProvider; }
            set { Configuration.ConfigurationProvider = value; }
        }

		public System.String Description
		{
			get {
				return ""; 
			}
		}

		public void Execute()
		{
			// All three steps share this one store and run in one transaction, committed after the
			// last step.
			DataStore DS = new DataStore(new SqlServer2005Handler(), "System.Data.SqlClient", Configuration.ConnectionString, "_Reorganization.VallevanTransaction");
			DS.AutoCommit = false;
			DS.GetReadWriteConnection().BeginTransaction();
			try
			{
				// The steps run in this fixed order. Each receives the handler list as it stands now,
				// so subscribe before calling Execute.
				new gxrgza(DS, messageHandler).execute();
				new gxrgzb(DS, messageHandler).execute();
				new gxrgzc(DS, messageHandler).execute();
				DS.GetReadWriteConnection().Commit();
			}
			finally
			{
				// Closing the connection rolls back what a failing step left uncommitted.
				DS.Dispose();
			}
		}


        public DatabaseEngineType DatabaseEngineType
        {
            get { return DatabaseEngineType.SqlServer; }
        }

		public ReorganizationType Type
		{
			get { return ReorganizationType.Patch; }
		}

		public event ReorganizationMessageEventHandler MessageHandler
		{
			add { messageHandler += value; }
			remove { messageHandler -= value; }
		}
	}
}
