/*
 * Rebuilds indexes and foreign keys on the Permission, Role, RolePermission, RoleUser and User
 * tables, sending a progress message before each group. The constructor takes the caller's
 * DataStore and message handler, fetches the read-write connection and calls Initialize, which
 * loads the resource manager that execute needs for its message texts. execute then runs a fixed
 * series of statements on that connection. Each index is dropped and recreated, and both
 * foreign-key constraints of a table are dropped before either is added back. The statements run
 * on the caller's connection, so any transaction open there covers them.
 */
using System;

using System.Data;

using System.Globalization;

using System.Resources;
using ResourceManager = System.Resources.ResourceManager;




using Vallevan.Utils;

using Vallevan.Data;



namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2.Reorg

{



	public class gxrgzc 

	{



		/// <summary>
		/// Set from the constructor argument. It may be null, in which case AddMsg sends nothing.
		/// </summary>
		public event Vallevan.Reorganization.ReorganizationMessageEventHandler 			messageHandler;



		/// <summary>
		/// SQL text of the statement most recently built; Initialize resets it to empty.
		/// </summary>
		protected string cmdBuffer;	

		protected DataStore dsDefault;



		protected ResourceManager resourceManager;

		protected ResourceManager resourceManagerTables;

		protected ReadWriteConnection connDefault;

		/// <summary>
		/// Replaced by a fresh command for each statement, so after execute it holds only the last
		/// one.
		/// </summary>
		protected ReadWriteCommand RGZ;



		/// <summary>
		/// ds must not be null, since its connection is fetched here. Initialize must run before
		/// execute because message formatting reads resourceManager.
		/// </summary>
		public gxrgzc(DataStore ds,  Vallevan.Reorganization.ReorganizationMessageEventHandler messageHandler)

		{

			dsDefault = ds;

			this.messageHandler = messageHandler;

			connDefault = dsDefault.GetReadWriteConnection();

			Initialize();

		}



		public void AddMsg(string message)

		{

			if (this.messageHandler != null)

			{

				this.messageHandler(this, new Vallevan.Reorganization.ReorganizationMessageEventArgs(message));

			}

		}



		public void execute()

		{

			executePrivate();

		}



		/// <summary>
		/// Statements run strictly in sequence with no catch, so an exception from any ExecuteStmt
		/// stops the remaining ones and propagates to the caller.
		/// </summary>
		private void executePrivate()

		{

			// Wizard Notification

			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzrnmtbl"), "6"));

			// Each message formats a resource text with invariant culture. If GetString returns
			// null for a key, string.Format throws ArgumentNullException and the run stops.
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzbldidx"), "7"));

			// Only messages are sent for IApplication and IPermission; the first statements below
			// belong to IPermissionApplica.
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("creaindx"), "IApplication"));

			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("creaindx"), "IPermission"));

			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("creaindx"), "IPermissionApplica"));

			// The index is dropped first because creating an index under a name that already
			// exists fails in DB2.
			cmdBuffer = " DROP INDEX IPermissionApplica ";

			RGZ = connDefault.GetNewCommand(cmdBuffer, false);

			// Zero removes the ADO.NET command timeout, so a long rebuild on a large table waits
			// instead of failing.
			RGZ.IDbCommand.CommandTimeout = 0;

			// Only drop statements add ErrorMask.IndexOnly to the error mask; create and
			// add-constraint statements run with the mask unchanged.
			RGZ.ErrorMask |= ErrorMask.IndexOnly;

			RGZ.ExecuteStmt();



			// UNIQUE makes the create fail if existing rows repeat an (ApplicationId,
			// PermissionName) pair.
			cmdBuffer = " CREATE UNIQUE INDEX IPermissionApplica ON Permission (ApplicationId ,PermissionName ) ";

			RGZ = connDefault.GetNewCommand(cmdBuffer, false);

			RGZ.IDbCommand.CommandTimeout = 0;

			RGZ.ExecuteStmt();

			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("creaindx"), "IPermission1"));

			cmdBuffer = " DROP INDEX IPermission1 ";

			RGZ = connDefault.GetNewCommand(cmdBuffer, false);

			RGZ.IDbCommand.CommandTimeout = 0;

			RGZ.ErrorMask |= ErrorMask.IndexOnly;

			RGZ.ExecuteStmt();



			cmdBuffer = " CREATE INDEX IPermission1 ON Permission (PermissionTypeId ) ";

			RGZ = connDefault.GetNewCommand(cmdBuffer, false);

			RGZ.IDbCommand.CommandTimeout = 0;

			RGZ.ExecuteStmt();

			// Constraint IPermission1 shares its name with the index just built. Both constraints
			// of Permission are dropped before either is added back.
			cmdBuffer = " ALTER TABLE Permission DROP CONSTRAINT IPermission1 ";

			RGZ = connDefault.GetNewCommand(cmdBuffer, false);

			RGZ.IDbCommand.CommandTimeout = 0;

			RGZ.ErrorMask |= ErrorMask.IndexOnly;

			RGZ.ExecuteStmt();



			cmdBuffer = " ALTER TABLE Permission DROP CONSTRAINT IPermission2 ";

			RGZ = connDefault.GetNewCommand(cmdBuffer, false);

			RGZ.IDbCommand.CommandTimeout = 0;

			RGZ.ErrorMask |= ErrorMask.IndexOnly;

			RGZ.ExecuteStmt();



			// Adding a foreign key makes DB2 check existing rows, so a row whose PermissionTypeId
			// has no PermissionType row makes this statement fail.
			cmdBuffer = " ALTER TABLE Permission ADD CONSTRAINT IPermission1 FOREIGN KEY (PermissionTypeId) REFERENCES PermissionType (PermissionTypeId) ";

			RGZ = connDefault.GetNewCommand(cmdBuffer, false);

			RGZ.IDbCommand.CommandTimeout = 0;

			RGZ.ExecuteStmt();



			cmdBuffer = " ALTER TABLE Permission ADD CONSTRAINT IPermission2 FOREIGN KEY (ApplicationId) REFERENCES Application (ApplicationId) ";

			RGZ = connDefault.GetNewCommand(cmdBuffer, false);

			RGZ.IDbCommand.CommandTimeout = 0;

			RGZ.ExecuteStmt();

			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("creaindx"), "IPermissionType"));

			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("creaindx"), "IRole"));

			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("creaindx"), "IRoleName"));

			cmdBuffer = " DROP INDEX IRoleName ";

			RGZ = connDefault.GetNewCommand(cmdBuffer, false);

			RGZ.IDbCommand.CommandTimeout = 0;

			RGZ.ErrorMask |= ErrorMask.IndexOnly;

			RGZ.ExecuteStmt();



			// Fails if two Role rows share a RoleName.
			cmdBuffer = " CREATE UNIQUE INDEX IRoleName ON Role (RoleName ) ";

			RGZ = connDefault.GetNewCommand(cmdBuffer, false);

			RGZ.IDbCommand.CommandTimeout = 0;

			RGZ.ExecuteStmt();

			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("creaindx"), "IRolePermission"));

			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("creaindx"), "IRolePermission1"));

			cmdBuffer = " DROP INDEX IRolePermission1 ";

			RGZ = connDefault.GetNewCommand(cmdBuffer, false);

			RGZ.IDbCommand.CommandTimeout = 0;

			RGZ.ErrorMask |= ErrorMask.IndexOnly;

			RGZ.ExecuteStmt();



			cmdBuffer = " CREATE INDEX IRolePermission1 ON RolePermission (PermissionId ) ";

			RGZ = connDefault.GetNewCommand(cmdBuffer, false);

			RGZ.IDbCommand.CommandTimeout = 0;

			RGZ.ExecuteStmt();

			cmdBuffer = " ALTER TABLE RolePermission DROP CONSTRAINT IRolePermission1 ";

			RGZ = connDefault.GetNewCommand(cmdBuffer, false);

			RGZ.IDbCommand.CommandTimeout = 0;

			RGZ.ErrorMask |= ErrorMask.IndexOnly;

			RGZ.ExecuteStmt();



			cmdBuffer = " ALTER TABLE RolePermission DROP CONSTRAINT IRolePermission2 ";

			RGZ = connDefault.GetNewCommand(cmdBuffer, false);

			RGZ.IDbCommand.CommandTimeout = 0;

			RGZ.ErrorMask |= ErrorMask.IndexOnly;

			RGZ.ExecuteStmt();



			// Refers to Permission, whose constraints were rebuilt above; the same
			// drop-both-then-add pattern repeats here for RolePermission.
			cmdBuffer = " ALTER TABLE RolePermission ADD CONSTRAINT IRolePermission1 FOREIGN KEY (PermissionId) REFERENCES Permission (PermissionId) ";

			RGZ = connDefault.GetNewCommand(cmdBuffer, false);

			RGZ.IDbCommand.CommandTimeout = 0;

			RGZ.ExecuteStmt();



			cmdBuffer = " ALTER TABLE RolePermission ADD CONSTRAINT IRolePermission2 FOREIGN KEY (RoleId) REFERENCES Role (RoleId) ";

			RGZ = connDefault.GetNewCommand(cmdBuffer, false);

			RGZ.IDbCommand.CommandTimeout = 0;

			RGZ.ExecuteStmt();

			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("creaindx"), "IRoleUser"));

			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("creaindx"), "IRoleUser1"));

			cmdBuffer = " DROP INDEX IRoleUser1 ";

			RGZ = connDefault.GetNewCommand(cmdBuffer, false);

			RGZ.IDbCommand.CommandTimeout = 0;

			RGZ.ErrorMask |= ErrorMask.IndexOnly;

			RGZ.ExecuteStmt();



			cmdBuffer = " CREATE INDEX IRoleUser1 ON RoleUser (UserId ) ";

			RGZ = connDefault.GetNewCommand(cmdBuffer, false);

			RGZ.IDbCommand.CommandTimeout = 0;

			RGZ.ExecuteStmt();

			cmdBuffer = " ALTER TABLE RoleUser DROP CONSTRAINT IRoleUser1 ";

			RGZ = connDefault.GetNewCommand(cmdBuffer, false);

			RGZ.IDbCommand.CommandTimeout = 0;

			RGZ.ErrorMask |= ErrorMask.IndexOnly;

			RGZ.ExecuteStmt();



			cmdBuffer = " ALTER TABLE RoleUser DROP CONSTRAINT IRoleUser2 ";

			RGZ = connDefault.GetNewCommand(cmdBuffer, false);

			RGZ.IDbCommand.CommandTimeout = 0;

			RGZ.ErrorMask |= ErrorMask.IndexOnly;

			RGZ.ExecuteStmt();



			// Same pattern for RoleUser: every UserId must match a User row and every RoleId a
			// Role row for these adds to succeed.
			cmdBuffer = " ALTER TABLE RoleUser ADD CONSTRAINT IRoleUser1 FOREIGN KEY (UserId) REFERENCES User (UserId) ";

			RGZ = connDefault.GetNewCommand(cmdBuffer, false);

			RGZ.IDbCommand.CommandTimeout = 0;

			RGZ.ExecuteStmt();



			cmdBuffer = " ALTER TABLE RoleUser ADD CONSTRAINT IRoleUser2 FOREIGN KEY (RoleId) REFERENCES Role (RoleId) ";

			RGZ = connDefault.GetNewCommand(cmdBuffer, false);

			RGZ.IDbCommand.CommandTimeout = 0;

			RGZ.ExecuteStmt();

			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("creaindx"), "IUser"));

			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("creaindx"), "IUserName"));

			cmdBuffer = " DROP INDEX IUserName ";

			RGZ = connDefault.GetNewCommand(cmdBuffer, false);

			RGZ.IDbCommand.CommandTimeout = 0;

			RGZ.ErrorMask |= ErrorMask.IndexOnly;

			RGZ.ExecuteStmt();



			// Unique on UserName, while IUserEmail below is non-unique, so repeated emails are
			// allowed.
			cmdBuffer = " CREATE UNIQUE INDEX IUserName ON User (UserName ) ";

			RGZ = connDefault.GetNewCommand(cmdBuffer, false);

			RGZ.IDbCommand.CommandTimeout = 0;

			RGZ.ExecuteStmt();

			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("creaindx"), "IUserEmail"));

			cmdBuffer = " DROP INDEX IUserEmail ";

			RGZ = connDefault.GetNewCommand(cmdBuffer, false);

			RGZ.IDbCommand.CommandTimeout = 0;

			RGZ.ErrorMask |= ErrorMask.IndexOnly;

			RGZ.ExecuteStmt();



			cmdBuffer = " CREATE INDEX IUserEmail ON User (UserEmail ) ";

			RGZ = connDefault.GetNewCommand(cmdBuffer, false);

			RGZ.IDbCommand.CommandTimeout = 0;

			RGZ.ExecuteStmt();

			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("creaindx"), "IVersion"));

			// Sent only after every statement has succeeded; no table is dropped in this method.
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzdroptbl"), "8"));

			// Cleanup

			Cleanup();



		}



		/// <summary>
		/// Empty. executePrivate calls it last, so it runs only when every statement succeeded.
		/// </summary>
		protected void Cleanup()

		{

		}



		/// <summary>
		/// Public and called by the constructor; calling it again reloads both resource managers
		/// and clears cmdBuffer.
		/// </summary>
		public void Initialize()

		{

			resourceManager 						= Vallevan.Utils.ResourceManager.Instance;

			// Built over the Vallevan.Tables resources embedded in this assembly. A
			// ResourceManager looks these up only on first use, so a missing resource set surfaces
			// then.
			resourceManagerTables 					= new ResourceManager("Vallevan.Tables", System.Reflection.Assembly.GetExecutingAssembly());



			cmdBuffer				= string.Empty;

		}



	}



}
