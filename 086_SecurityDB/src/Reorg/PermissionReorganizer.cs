/*
 * Copies every Permission row into GXA0002 over the data store's read-write connection, keeping
 * each PermissionId. executePrivate turns identity insert on for GXA0002, runs a single INSERT ...
 * SELECT, and then turns identity insert off again. Messages are raised through the messageHandler
 * event by AddMsg.
 */
namespace SecurityDB.Reorg
{
	using System;
	using System.Resources;
	using System.Data;
	using Vallevan.Data;
	using Vallevan.Utils;
	using Vallevan.Configuration;

	public class PermissionReorganizer 
	{
		public event Vallevan.Reorganization.ReorganizationMessageEventHandler messageHandler;
		short Gx_err;
		string cmdBuffer;
		Vallevan.Data.DataStore dsDefault;
		System.Resources.ResourceManager resourceManager;
		System.Resources.ResourceManager resourceManagerTables;
		Vallevan.Data.ReadWriteConnection connDefault;
		Vallevan.Data.ReadWriteCommand RGZ;
		ReadWriteCommand cmC22;

		/// <summary>
		/// The connection is taken from the data store once, here, and every command in
		/// executePrivate reuses it.
		/// </summary>
		public PermissionReorganizer(ref Vallevan.Data.DataStore ds ) 
		{
			dsDefault = ds;
			messageHandler = this.messageHandler;
			connDefault = dsDefault.GetReadWriteConnection();
			Initialize( );
		}

		public void AddMsg(String message)
		{
			if ( messageHandler != null )
			{
				messageHandler(this, new Vallevan.Reorganization.ReorganizationMessageEventArgs(message));
			}
		}




		public void execute( )
		{
			Initialize() ;
			executePrivate();
		}


		private void executePrivate( )
		{
			// Identity insert lets the explicit PermissionId values go into the identity column.
			// SQL Server allows it for only one table per session, so it is switched off
			// afterwards. A timeout of 0 removes the time limit.
			cmdBuffer=" SET IDENTITY_INSERT [GXA0002] ON ";
			RGZ = connDefault.GetCommand(cmdBuffer,false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ExecuteStmt();
			// If this statement throws, the OFF statement below is skipped and the exception
			// propagates to the caller.
			cmC22 = connDefault.GetCommand("INSERT INTO [GXA0002] ([PermissionId], [PermissionName], [ApplicationId], [PermissionDescription], [PermissionTypeId], [VallevanObjectName]) SELECT [PermissionId], [PermissionName], [ApplicationId], [PermissionDescription], [PermissionTypeId], [VallevanObjectName]  FROM [Permission]",false);
			cmC22.ExecuteStmt();
			cmdBuffer=" SET IDENTITY_INSERT [GXA0002] OFF ";
			RGZ = connDefault.GetCommand(cmdBuffer,false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ExecuteStmt();
			Cleanup();
      }
            

		protected void Cleanup()
		{
		}

		/// <summary>
		/// Runs from both the constructor and execute, so each run starts with empty command text
		/// and Gx_err at 0.
		/// </summary>
		public void Initialize()
		{
			resourceManager =  Vallevan.Utils.ResourceManager.Instance;

			resourceManagerTables =  new System.Resources.ResourceManager("Vallevan.Tables", System.Reflection.Assembly.GetExecutingAssembly());
			cmdBuffer="";
			Gx_err = 0;
      }
	}
}
