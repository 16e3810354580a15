/*
 * Replaces the [User] table with the table [GXA0007] on the read-write connection of the DataStore
 * passed in, which Reorganization has already put in a transaction. It drops every foreign key
 * that references [User], drops [User], renames [GXA0007] to User, and adds a primary key and two
 * indexes. It then drops and re-adds the named foreign keys on RoleUser, Permission and
 * RolePermission. Progress goes out through AddMsg, and the command and buffer fields are reused
 * from one step to the next.
 */
using System;
using System.Data;
using System.Resources;
using System.Reflection;
using System.Globalization;
using Vallevan.Utils;
using Vallevan.Data;
using Vallevan.Reorganization;

namespace SecurityDB.Reorg
{
	/// <summary>
	/// Reorganization Procedure.
	/// </summary>
	public class UserTableRebuilder {

		/// <summary>
		/// Starts as the handler passed to the constructor; the public event adds to or removes
		/// from this same delegate, and AddMsg invokes it.
		/// </summary>
		private ReorganizationMessageEventHandler messageHandlerDelegate;
		protected int rkeyid;
		protected string sqlBuffer;
		protected string cmdBuffer;
		/// <summary>
		/// Null flags that Db.GetString and GetInt32 fill by ref for the three columns of each
		/// sysreferences row.
		/// </summary>
		protected bool nconstid;
		protected bool foreignKeyIdIsNull;
		protected bool referencedKeyIdIsNull;
		protected string constid;
		protected string fkeyid;
		protected DataStore dsDefault;
		protected System.Resources.ResourceManager resourceManager;
		protected System.Resources.ResourceManager resourceManagerTables;
		protected ReadWriteConnection connDefault;
		protected ReadWriteCommand cmsysreferencesSelect4;
		protected IDataReader sysreferencesSelect4;
		protected ReadWriteCommand statementCommand;

		public event ReorganizationMessageEventHandler messageHandler
		{
			add
			{
				messageHandlerDelegate += value;
			}

			remove
			{
				messageHandlerDelegate -= value;
			}
		}


		/// <summary>
		/// Takes the read-write connection once, and every statement in executePrivate is created
		/// from it. Initialize runs after that.
		/// </summary>
		public UserTableRebuilder(DataStore ds,ReorganizationMessageEventHandler messageHandler)
		{
			dsDefault = ds;
			messageHandlerDelegate = messageHandler;
			connDefault = dsDefault.GetReadWriteConnection();
			Initialize();		
		}

		/// <summary>
		/// Does nothing when no handler is attached, so the rebuilder runs the same with or without
		/// a listener.
		/// </summary>
		public void AddMsg(string message)
		{
			if (messageHandlerDelegate != null) 
				messageHandlerDelegate(this,new ReorganizationMessageEventArgs(message));	
		}

		public void execute()
		{
			executePrivate();
		}

		/// <summary>
		/// Wraps a name in brackets and doubles any closing bracket, so a name read from
		/// sysreferences stays one identifier. For example, Order]x becomes [Order]]x], and null
		/// becomes [].
		/// </summary>
		private static string QuoteIdentifier(string name)
		{
			return "[" + (name ?? "").Replace("]", "]]") + "]";
		}

		private void executePrivate()
		{
				// The step numbers 6, 7 and 8 are formatted into the resource messages rgzrnmtbl,
				// rgzbldidx and rgzdroptbl with the invariant culture.
				AddMsg(String.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzrnmtbl"),"6"));
				AddMsg(String.Format(CultureInfo.InvariantCulture, resourceManager.GetString("fileren"),"GXA0007","User"));
			// Lists each foreign key whose referenced table is [User], with its constraint name
			// and referencing table. SQL Server will not drop a table that a foreign key still
			// references, so these constraints go first.
			cmsysreferencesSelect4 = connDefault.GetCommand("SELECT OBJECT_NAME(constid), OBJECT_NAME(fkeyid), [rkeyid] " +
				"FROM [sysreferences] WHERE [rkeyid] = OBJECT_ID('[User]') ", true);
			cmsysreferencesSelect4.ErrorMask = cmsysreferencesSelect4.ErrorMask | ErrorMask.Notfound;
			sysreferencesSelect4 = cmsysreferencesSelect4.FetchData();
			while (cmsysreferencesSelect4.HasMoreRows)
			{
				constid = dsDefault.Db.GetString(sysreferencesSelect4,0,ref nconstid);;
				fkeyid = dsDefault.Db.GetString(sysreferencesSelect4,1,ref foreignKeyIdIsNull);;
				rkeyid = (int)dsDefault.Db.GetInt32(sysreferencesSelect4,2,ref referencedKeyIdIsNull);;
				// Builds ALTER TABLE [referencing] DROP CONSTRAINT [name] from the quoted row
				// values. A CommandTimeout of 0, here and below, lets each statement run without a
				// time limit.
				cmdBuffer = "ALTER TABLE " + QuoteIdentifier(fkeyid) + " DROP CONSTRAINT " + QuoteIdentifier(constid);
				statementCommand = connDefault.GetCommand(cmdBuffer, false);
				statementCommand.IDbCommand.CommandTimeout = 0;
				statementCommand.ExecuteStmt();
				// Read is called only after a row is handled, so the loop expects FetchData to
				// have positioned the first row and set HasMoreRows.
				cmsysreferencesSelect4.HasMoreRows = sysreferencesSelect4.Read();
			}
			sysreferencesSelect4.Close();;
			// Like every DROP below, this one adds UndefinedTable to its ErrorMask; the ADD and
			// CREATE statements keep their default mask.
			cmdBuffer = " DROP TABLE [User] " ;
			statementCommand = connDefault.GetCommand(cmdBuffer, false);
			statementCommand.IDbCommand.CommandTimeout = 0;
			statementCommand.ErrorMask = statementCommand.ErrorMask | ErrorMask.UndefinedTable;
			statementCommand.ExecuteStmt();;
			// sp_rename takes the new name as given, so User is passed without brackets, which
			// would otherwise become part of the name.
			statementCommand = connDefault.GetNewCommand("sp_rename", false);
			statementCommand.IDbCommand.CommandType = CommandType.StoredProcedure;
			statementCommand.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@objname", "[GXA0007]"));
			statementCommand.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@newname", "User"));
			statementCommand.ExecuteStmt();
			statementCommand.IDbCommand.CommandType = CommandType.Text;;
			// Fails if the renamed table holds a null or duplicate UserId, and that failure ends
			// the method before any later step runs.
			cmdBuffer = " ALTER TABLE [User] ADD PRIMARY KEY([UserId]) " ;
			statementCommand = connDefault.GetCommand(cmdBuffer, false);
			statementCommand.IDbCommand.CommandTimeout = 0;
			statementCommand.ExecuteStmt();;
			cmdBuffer = " ALTER TABLE [Permission] ALTER COLUMN [VallevanObjectName] varchar(255) null  " ;
			statementCommand = connDefault.GetCommand(cmdBuffer, false);
			statementCommand.IDbCommand.CommandTimeout = 0;
			statementCommand.ExecuteStmt();
				AddMsg(String.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzbldidx"),"7"));
				AddMsg(String.Format(CultureInfo.InvariantCulture, resourceManager.GetString("creaindx"),"IUser"));
				AddMsg(String.Format(CultureInfo.InvariantCulture, resourceManager.GetString("creaindx"),"IUserName"));
			// Each index is dropped before it is created, so the step runs whether or not the
			// renamed table already carries it.
			cmdBuffer = " DROP INDEX [User].[IUserName] " ;
			statementCommand = connDefault.GetCommand(cmdBuffer, false);
			statementCommand.IDbCommand.CommandTimeout = 0;
			statementCommand.ErrorMask = statementCommand.ErrorMask | ErrorMask.UndefinedTable;
			statementCommand.ExecuteStmt();;
			// The index is unique, so duplicate UserName values in the data make this statement
			// fail.
			cmdBuffer = " CREATE UNIQUE NONCLUSTERED INDEX [IUserName] ON [User] ([UserName] ) " ;
			statementCommand = connDefault.GetCommand(cmdBuffer, false);
			statementCommand.IDbCommand.CommandTimeout = 0;
			statementCommand.ExecuteStmt();
				AddMsg(String.Format(CultureInfo.InvariantCulture, resourceManager.GetString("creaindx"),"IUserEmail"));
			cmdBuffer = " DROP INDEX [User].[IUserEmail] " ;
			statementCommand = connDefault.GetCommand(cmdBuffer, false);
			statementCommand.IDbCommand.CommandTimeout = 0;
			statementCommand.ErrorMask = statementCommand.ErrorMask | ErrorMask.UndefinedTable;
			statementCommand.ExecuteStmt();;
			cmdBuffer = " CREATE NONCLUSTERED INDEX [IUserEmail] ON [User] ([UserEmail] ) " ;
			statementCommand = connDefault.GetCommand(cmdBuffer, false);
			statementCommand.IDbCommand.CommandTimeout = 0;
			statementCommand.ExecuteStmt();;
			// The named foreign keys on RoleUser, Permission and RolePermission are dropped and
			// added back table by table, so IRoleUser1 ends up pointing at the renamed [User].
			cmdBuffer = " ALTER TABLE [RoleUser] DROP CONSTRAINT IRoleUser1 " ;
			statementCommand = connDefault.GetCommand(cmdBuffer, false);
			statementCommand.IDbCommand.CommandTimeout = 0;
			statementCommand.ErrorMask = statementCommand.ErrorMask | ErrorMask.UndefinedTable;
			statementCommand.ExecuteStmt();;
			cmdBuffer = " ALTER TABLE [RoleUser] DROP CONSTRAINT IRoleUser2 " ;
			statementCommand = connDefault.GetCommand(cmdBuffer, false);
			statementCommand.IDbCommand.CommandTimeout = 0;
			statementCommand.ErrorMask = statementCommand.ErrorMask | ErrorMask.UndefinedTable;
			statementCommand.ExecuteStmt();;
			// Adding a foreign key checks the existing rows, so a RoleUser row whose UserId is
			// missing from [User] makes this statement fail.
			cmdBuffer = " ALTER TABLE [RoleUser] ADD CONSTRAINT IRoleUser1 FOREIGN KEY ([UserId]) REFERENCES [User] ([UserId]) " ;
			statementCommand = connDefault.GetCommand(cmdBuffer, false);
			statementCommand.IDbCommand.CommandTimeout = 0;
			statementCommand.ExecuteStmt();;
			cmdBuffer = " ALTER TABLE [RoleUser] ADD CONSTRAINT IRoleUser2 FOREIGN KEY ([RoleId]) REFERENCES [Role] ([RoleId]) " ;
			statementCommand = connDefault.GetCommand(cmdBuffer, false);
			statementCommand.IDbCommand.CommandTimeout = 0;
			statementCommand.ExecuteStmt();;
			cmdBuffer = " ALTER TABLE [Permission] DROP CONSTRAINT IPermission1 " ;
			statementCommand = connDefault.GetCommand(cmdBuffer, false);
			statementCommand.IDbCommand.CommandTimeout = 0;
			statementCommand.ErrorMask = statementCommand.ErrorMask | ErrorMask.UndefinedTable;
			statementCommand.ExecuteStmt();;
			cmdBuffer = " ALTER TABLE [Permission] DROP CONSTRAINT IPermission2 " ;
			statementCommand = connDefault.GetCommand(cmdBuffer, false);
			statementCommand.IDbCommand.CommandTimeout = 0;
			statementCommand.ErrorMask = statementCommand.ErrorMask | ErrorMask.UndefinedTable;
			statementCommand.ExecuteStmt();;
			cmdBuffer = " ALTER TABLE [Permission] ADD CONSTRAINT IPermission1 FOREIGN KEY ([PermissionTypeId]) REFERENCES [PermissionType] ([PermissionTypeId]) " ;
			statementCommand = connDefault.GetCommand(cmdBuffer, false);
			statementCommand.IDbCommand.CommandTimeout = 0;
			statementCommand.ExecuteStmt();;
			cmdBuffer = " ALTER TABLE [Permission] ADD CONSTRAINT IPermission2 FOREIGN KEY ([ApplicationId]) REFERENCES [Application] ([ApplicationId]) " ;
			statementCommand = connDefault.GetCommand(cmdBuffer, false);
			statementCommand.IDbCommand.CommandTimeout = 0;
			statementCommand.ExecuteStmt();;
			cmdBuffer = " ALTER TABLE [RolePermission] DROP CONSTRAINT IRolePermission1 " ;
			statementCommand = connDefault.GetCommand(cmdBuffer, false);
			statementCommand.IDbCommand.CommandTimeout = 0;
			statementCommand.ErrorMask = statementCommand.ErrorMask | ErrorMask.UndefinedTable;
			statementCommand.ExecuteStmt();;
			cmdBuffer = " ALTER TABLE [RolePermission] DROP CONSTRAINT IRolePermission2 " ;
			statementCommand = connDefault.GetCommand(cmdBuffer, false);
			statementCommand.IDbCommand.CommandTimeout = 0;
			statementCommand.ErrorMask = statementCommand.ErrorMask | ErrorMask.UndefinedTable;
			statementCommand.ExecuteStmt();;
			cmdBuffer = " ALTER TABLE [RolePermission] ADD CONSTRAINT IRolePermission1 FOREIGN KEY ([PermissionId]) REFERENCES [Permission] ([PermissionId]) " ;
			statementCommand = connDefault.GetCommand(cmdBuffer, false);
			statementCommand.IDbCommand.CommandTimeout = 0;
			statementCommand.ExecuteStmt();;
			cmdBuffer = " ALTER TABLE [RolePermission] ADD CONSTRAINT IRolePermission2 FOREIGN KEY ([RoleId]) REFERENCES [Role] ([RoleId]) " ;
			statementCommand = connDefault.GetCommand(cmdBuffer, false);
			statementCommand.IDbCommand.CommandTimeout = 0;
			statementCommand.ExecuteStmt();
				AddMsg(String.Format(CultureInfo.InvariantCulture, resourceManager.GetString("creaindx"),"IVersion"));;
				AddMsg(String.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzdroptbl"),"8"));
		// No try block surrounds the steps, so an exception from any statement skips Cleanup and
		// leaves the rollback to the caller.
		Cleanup();

	}


		protected void Cleanup()
		{

		}


		/// <summary>
		/// Initialize class attributes.
		/// </summary>
		public void Initialize()
		{
			// Sets both resource managers and resets the row and buffer fields; the constructor
			// calls it after taking the connection.
			resourceManager = Vallevan.Utils.ResourceManager.Instance;
			resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables",Assembly.GetExecutingAssembly());
			constid = "";
			fkeyid = "";
			rkeyid = 0;
			sqlBuffer = "";
			nconstid = false;
			foreignKeyIdIsNull = false;
			referencedKeyIdIsNull = false;
			cmdBuffer = "";
		}

	}
}
