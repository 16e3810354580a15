/*
 * Runs the DB2 reorganization as a provider. Execute builds one DataStore, opens a transaction on
 * its read-write connection, runs the steps gxrgza, gxrgzb and gxrgzc in that order, and commits
 * only after the last step returns. The other members describe the provider or forward to static
 * configuration.
 */
using System;



using Vallevan.Configuration;

using Vallevan.Data;


using Vallevan.Reorganization;



namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2.Reorg

{



	public class Reorganization : IReorganizationProvider

	{



		/// <summary>
		/// Backing delegate for MessageHandler. Each step receives its current value rather than
		/// the event, so a handler added after a step is built is not called by that step.
		/// </summary>
		private event ReorganizationMessageEventHandler 	MessageHandlerDelegate;

		public event ReorganizationMessageEventHandler 		MessageHandler

		{

			add

			{

				this.MessageHandlerDelegate 	+= value;

			}

			remove

			{

				this.MessageHandlerDelegate 	-= value;

			}

		}



		public void Execute()

		{

			DataStore ds = new DataStore(new Db2Handler(), "IBM.Data.DB2", Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2.Configuration.ConnectionString, "_Reorganization.VallevanTransaction");

			// All steps run in one transaction, so a failing step leaves none of them applied.
			ds.AutoCommit = false;

			ds.GetReadWriteConnection().BeginTransaction();

			try
			{

				// Each step gets the same DataStore, so its statements share the open transaction.
				gxrgza    gxrgza = new gxrgza(ds, this.MessageHandlerDelegate);

				gxrgza.execute();

			

				gxrgzb    gxrgzb = new gxrgzb(ds, this.MessageHandlerDelegate);

				gxrgzb.execute();

			

				gxrgzc    gxrgzc = new gxrgzc(ds, this.MessageHandlerDelegate);

				gxrgzc.execute();



				ds.GetReadWriteConnection().Commit();

			}

			finally
			{
				// Closing the connection rolls back what a failing step left uncommitted.
				ds.Dispose();
			}

		}



		/// <summary>
		/// Reads and writes a static, so setting it through one instance changes it for every
		/// instance.
		/// </summary>
		public IConfigurationProvider ConfigurationProvider
		{
			get
			{
				return Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2.Configuration.ConfigurationProvider;
			}
			set
			{
				Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2.Configuration.ConfigurationProvider	= value;
			}
		}

		

		public DatabaseEngineType DatabaseEngineType

		{

			get

			{

				return DatabaseEngineType.DB2;



			}

		}



		public string Description

		{

			get

			{

				return string.Empty;



			}

		}



		public ReorganizationType Type

		{

			get

			{

				return ReorganizationType.Vallevan;



			}

		}



	}



}
