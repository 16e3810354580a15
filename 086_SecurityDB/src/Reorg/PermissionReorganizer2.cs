/*
 * Drops a fixed set of named constraints on the Permission, RoleUser and RolePermission tables,
 * then rebuilds the GXA0007 and Version tables from scratch, reporting each step through the
 * message event. The constructor takes a read-write connection from the data store and calls
 * Initialize, which loads the resource manager that every progress message reads from. execute
 * runs the steps in one fixed order. For each rebuilt table, the foreign keys that reference it
 * are found in sysreferences and dropped before the table itself is dropped and recreated.
 */
using Vallevan;
using Vallevan.Data;
using Vallevan.Reorganization;
using System;
using System.Reflection;
using System.Resources;
using System.Globalization;
using System.Data;
using System.Data.OleDb;
using Vallevan.Utils;

namespace SecurityDB.Reorg
{
	public class PermissionReorganizer2
	{
		/// <summary>
		/// Progress sink; when nothing is attached, AddMsg discards messages instead of failing.
		/// </summary>
		public event Vallevan.Reorganization.ReorganizationMessageEventHandler messageHandler;
		/// <summary>
		/// Scratch values for the current sysreferences row (referenced id, constraint name,
		/// referencing table name, plus null flags), overwritten on every row of both loops.
		/// </summary>
		protected int rkeyid;
		protected string cmdBuffer;
		protected string stagedCommandBuffer;
		protected bool nconstid;
		protected bool nfkeyid;
		protected bool nrkeyid;
		protected string constid;
		protected string fkeyid;
		protected DataStore dsDefault;
		protected System.Resources.ResourceManager resourceManager;
		protected System.Resources.ResourceManager resourceManagerTables;
		protected ReadWriteConnection connDefault;
		/// <summary>
		/// Replaced by a fresh command for every statement; only the most recent one is kept.
		/// </summary>
		protected ReadWriteCommand reorgCommand;
		protected ReadWriteCommand cmsysreferencesSelect1;
		protected IDataReader sysreferencesSelect1;
		protected ReadWriteCommand cmsysreferencesSelect2;
		protected IDataReader sysreferencesSelect2;

 /// <summary>
 /// Both the connection and Initialize are needed here, because executePrivate uses connDefault and
 /// resourceManager directly.
 /// </summary>
 public PermissionReorganizer2( DataStore ds, Vallevan.Reorganization.ReorganizationMessageEventHandler messageHandler) : base()
		{
			dsDefault = ds;
			this.messageHandler = messageHandler;
			connDefault = dsDefault.GetReadWriteConnection();
			Initialize();
		}


 public void AddMsg(string message)
		{
			if (messageHandler != null)
			{
				messageHandler(this, new ReorganizationMessageEventArgs(message));
			}
		}
	
 public void execute()
		{
			executePrivate();
		}

 /// <summary>
 /// Wraps a name in brackets and doubles any closing bracket, so a catalog name cannot end the
 /// quoted identifier early: "a]b" becomes "[a]]b]" and null becomes "[]".
 /// </summary>
 private static string QuoteIdentifier(string name)
		{
			return "[" + (name ?? "").Replace("]", "]]") + "]";
		}

 private void executePrivate()
		{
			// The second format argument is either a step label ("1", "2", "3") or a table name,
			// inserted into the looked-up resource text.
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzlcktb"), "1"));
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzdic"), "2"));
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzd1c"), "User"));
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzd1c"), "Permission"));
			// Two named constraints per table are dropped on Permission, RoleUser and
			// RolePermission before any table is rebuilt, each as its own statement on a new
			// command.
			cmdBuffer = @" ALTER TABLE [Permission] DROP CONSTRAINT IPermission1 ";
			reorgCommand = connDefault.GetCommand(cmdBuffer,false);
			// In ADO.NET a timeout of 0 means no limit, so long schema changes are not cut off.
			reorgCommand.IDbCommand.CommandTimeout = 0;
			reorgCommand.ErrorMask = reorgCommand.ErrorMask | ErrorMask.IntegrityConstraintViolation;
			reorgCommand.ExecuteStmt();
			cmdBuffer = @" ALTER TABLE [Permission] DROP CONSTRAINT IPermission2 ";
			reorgCommand = connDefault.GetCommand(cmdBuffer,false);
			reorgCommand.IDbCommand.CommandTimeout = 0;
			reorgCommand.ErrorMask = reorgCommand.ErrorMask | ErrorMask.IntegrityConstraintViolation;
			reorgCommand.ExecuteStmt();
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzd1c"), "RoleUser"));
			cmdBuffer = @" ALTER TABLE [RoleUser] DROP CONSTRAINT IRoleUser1 ";
			reorgCommand = connDefault.GetCommand(cmdBuffer,false);
			reorgCommand.IDbCommand.CommandTimeout = 0;
			reorgCommand.ErrorMask = reorgCommand.ErrorMask | ErrorMask.IntegrityConstraintViolation;
			reorgCommand.ExecuteStmt();
			cmdBuffer = @" ALTER TABLE [RoleUser] DROP CONSTRAINT IRoleUser2 ";
			reorgCommand = connDefault.GetCommand(cmdBuffer,false);
			reorgCommand.IDbCommand.CommandTimeout = 0;
			reorgCommand.ErrorMask = reorgCommand.ErrorMask | ErrorMask.IntegrityConstraintViolation;
			reorgCommand.ExecuteStmt();
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzd1c"), "RolePermission"));
			cmdBuffer = @" ALTER TABLE [RolePermission] DROP CONSTRAINT IRolePermission1 ";
			reorgCommand = connDefault.GetCommand(cmdBuffer,false);
			reorgCommand.IDbCommand.CommandTimeout = 0;
			reorgCommand.ErrorMask = reorgCommand.ErrorMask | ErrorMask.IntegrityConstraintViolation;
			reorgCommand.ExecuteStmt();
			cmdBuffer = @" ALTER TABLE [RolePermission] DROP CONSTRAINT IRolePermission2 ";
			reorgCommand = connDefault.GetCommand(cmdBuffer,false);
			reorgCommand.IDbCommand.CommandTimeout = 0;
			reorgCommand.ErrorMask = reorgCommand.ErrorMask | ErrorMask.IntegrityConstraintViolation;
			reorgCommand.ExecuteStmt();
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzctnt"), "3"));
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("filecrea"), "GXA0007", ""));
			// SQL Server refuses to drop a table that a foreign key still references, so every
			// constraint pointing at GXA0007 is listed first as constraint name, referencing table
			// name and referenced id.
			cmsysreferencesSelect1 = connDefault.GetCommand("SELECT OBJECT_NAME(constid), OBJECT_NAME(fkeyid), [rkeyid] FROM [sysreferences] WHERE [rkeyid] = OBJECT_ID('[GXA0007]') ",true);
			cmsysreferencesSelect1.ErrorMask = cmsysreferencesSelect1.ErrorMask | ErrorMask.RecordNotFound;
			sysreferencesSelect1 = cmsysreferencesSelect1.FetchData();
			// Columns are read before Read() is called, so each pass handles the current row and
			// then advances; Read() returning false ends the loop.
			while (cmsysreferencesSelect1.HasMoreRows)
			{
				constid = dsDefault.Db.GetString(sysreferencesSelect1,0, out nconstid);
				fkeyid = dsDefault.Db.GetString(sysreferencesSelect1,1, out nfkeyid);
				rkeyid = dsDefault.Db.GetInt32(sysreferencesSelect1,2, out nrkeyid);
				// The names come from the catalog and are bracket-quoted, e.g. table Order with
				// constraint FK]x gives ALTER TABLE [Order] DROP CONSTRAINT [FK]]x].
				cmdBuffer = "ALTER TABLE " + QuoteIdentifier(fkeyid) + " DROP CONSTRAINT " + QuoteIdentifier(constid);
						// Unlike the fixed drops above, these generated drops do not add
						// IntegrityConstraintViolation to the error mask.
						reorgCommand = connDefault.GetCommand(cmdBuffer,false);
						reorgCommand.IDbCommand.CommandTimeout = 0;
						reorgCommand.ExecuteStmt();
				cmsysreferencesSelect1.HasMoreRows = sysreferencesSelect1.Read();
			}
			// The reader is closed before DROP TABLE is sent on the same connection.
			sysreferencesSelect1.Close();
			cmdBuffer = @" DROP TABLE [GXA0007] ";
			reorgCommand = connDefault.GetCommand(cmdBuffer,false);
			reorgCommand.IDbCommand.CommandTimeout = 0;
			reorgCommand.ErrorMask = reorgCommand.ErrorMask | ErrorMask.IntegrityConstraintViolation;
			reorgCommand.ExecuteStmt();
			// GXA0007 is recreated empty, with the same columns as the User table built in
			// UserReorganizer2 but no PRIMARY KEY; UserId is an identity starting at 1 and
			// increasing by 1.
			cmdBuffer = @" CREATE TABLE [GXA0007] ([UserId] int NOT null  IDENTITY(1,1), [UserName] varchar(255) NOT null , [UserFullName] varchar(128) null , [UserPassword] VARBINARY(MAX) NOT null , [UserCanLogin] BIT NOT null , [UserComment] varchar(MAX) null , [UserCreationDate] datetime NOT null , [UserEmail] varchar(256) null , [UserIsApproved] BIT NOT null , [UserLastActivityDate] datetime NOT null , [UserLastLockoutDate] datetime NOT null , [UserLastLoginDate] datetime NOT null , [UserPasswordQuestion] varchar(255) null , [UserPasswordAnswer] VARBINARY(MAX) null , [UserLastPasswordChangedDate] datetime NOT null )  ";
			reorgCommand = connDefault.GetCommand(cmdBuffer,false);
			reorgCommand.IDbCommand.CommandTimeout = 0;
			reorgCommand.ExecuteStmt();
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("filecrea"), "Version", ""));
			// Version follows the same sequence: drop the foreign keys that reference it, drop the
			// table, then create it again.
			cmsysreferencesSelect2 = connDefault.GetCommand("SELECT OBJECT_NAME(constid), OBJECT_NAME(fkeyid), [rkeyid] FROM [sysreferences] WHERE [rkeyid] = OBJECT_ID('[Version]') ",true);
			cmsysreferencesSelect2.ErrorMask = cmsysreferencesSelect2.ErrorMask | ErrorMask.RecordNotFound;
			sysreferencesSelect2 = cmsysreferencesSelect2.FetchData();
			while (cmsysreferencesSelect2.HasMoreRows)
			{
				constid = dsDefault.Db.GetString(sysreferencesSelect2,0, out nconstid);
				fkeyid = dsDefault.Db.GetString(sysreferencesSelect2,1, out nfkeyid);
				rkeyid = dsDefault.Db.GetInt32(sysreferencesSelect2,2, out nrkeyid);
				cmdBuffer = "ALTER TABLE " + QuoteIdentifier(fkeyid) + " DROP CONSTRAINT " + QuoteIdentifier(constid);
						reorgCommand = connDefault.GetCommand(cmdBuffer,false);
						reorgCommand.IDbCommand.CommandTimeout = 0;
						reorgCommand.ExecuteStmt();
				cmsysreferencesSelect2.HasMoreRows = sysreferencesSelect2.Read();
			}
			sysreferencesSelect2.Close();
			cmdBuffer = @" DROP TABLE [Version] ";
			reorgCommand = connDefault.GetCommand(cmdBuffer,false);
			reorgCommand.IDbCommand.CommandTimeout = 0;
			reorgCommand.ErrorMask = reorgCommand.ErrorMask | ErrorMask.IntegrityConstraintViolation;
			reorgCommand.ExecuteStmt();
			// Rows in the old Version table do not carry over; the new table starts empty, keyed
			// on VersionNumber.
			cmdBuffer = @" CREATE TABLE [Version] ([VersionNumber] int NOT null , PRIMARY KEY([VersionNumber]))  ";
			reorgCommand = connDefault.GetCommand(cmdBuffer,false);
			reorgCommand.IDbCommand.CommandTimeout = 0;
			reorgCommand.ExecuteStmt();
			Cleanup();
		}

		protected void Cleanup()
		{
		}
 /// <summary>
 /// Resets the scratch fields and loads both resource managers; executePrivate's messages depend on
 /// resourceManager being set here first.
 /// </summary>
 public void Initialize()
		{
			resourceManager = Vallevan.Utils.ResourceManager.Instance;
			resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables",Assembly.GetExecutingAssembly());
			cmdBuffer = "";
			constid = "";
			fkeyid = "";
			rkeyid = 0;
			stagedCommandBuffer = "";
			nconstid = false;
			nfkeyid = false;
			nrkeyid = false;
		}

	}

}
