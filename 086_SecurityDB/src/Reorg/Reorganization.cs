/*
 * Runs the SecurityDB reorganization as one transaction. Execute opens a DataStore on the
 * configured connection string with AutoCommit off and runs the permission, user and user-table
 * steps in that order on that one store. It commits only after all three steps return. The
 * remaining members report MsSql, the description and a Pre type, and pass the configuration
 * provider through to Configuration.
 */
using System;
 using System.ComponentModel;
using System.Resources;
using Vallevan.Configuration;
using Vallevan.Reorganization;
using Vallevan.Data;
using Vallevan.Utils;

namespace SecurityDB.Reorg
{
    public class Reorganization : IReorganizationProvider
    {
		private event ReorganizationMessageEventHandler messageHandler;

		public event ReorganizationMessageEventHandler MessageHandler
		{
			add
			{
				messageHandler += value;
			}
			remove
			{
				messageHandler -= value;
			}
		}

		public void Execute()
		{
			Vallevan.Data.DataStore ds = new Vallevan.Data.DataStore(new SqlServer2005Handler(), "System.Data.SqlClient", Configuration.ConnectionString, "_Reorganization.VallevanTransaction");
					ds.AutoCommit = false;
			ds.GetReadWriteConnection().BeginTransaction();
			try
			{
				// Each step receives the handlers subscribed at this moment, because a delegate
				// value is passed; subscribers added later are not seen.
				new PermissionReorganizer2(ds, messageHandler).execute();
				new UserReorganizer2(ds, messageHandler).execute();
				new UserTableRebuilder(ds, messageHandler).execute();
						ds.GetReadWriteConnection().Commit();
			}
			finally
			{
				// Closing the connection rolls back what a failing step left uncommitted.
				ds.Dispose();
			}
		}

		public IConfigurationProvider ConfigurationProvider
		{
			get
			{
				return Configuration.ConfigurationProvider;
			}
			set
			{
				Configuration.ConfigurationProvider = value;
			}
		}

		public  Vallevan.Configuration.DatabaseEngineType DatabaseEngineType
		{
			get
			{
				return DatabaseEngineType.MsSql;
			}
		}

		public String Description
		{
			get
			{
				return "SecurityDB - Reorganización Aplicativo 3.5 -> 4.0";
			}
		}

		public Vallevan.Reorganization.ReorganizationType Type
		{
			get
			{
				return ReorganizationType.Pre;
			}
		}

	}
}
