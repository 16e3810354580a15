/*
 * Drops and recreates eight SQL Server tables in a fixed order: Application, Permission,
 * PermissionType, Role, RolePermission, RoleUser, User and Version. Progress is reported through a
 * message event. The constructor opens the DataStore's read-write connection and calls Initialize,
 * which loads the resource manager that every progress message takes its format string from. For
 * each table, executePrivate looks up the foreign keys that reference it in sysreferences, drops
 * them, drops the table and then runs a CREATE TABLE with the full column list. All statements
 * share one connection and the same scratch fields, so the steps run strictly one after another.
 */
using System;
using Vallevan.Data;
using Vallevan;
using System.Resources;
using System.Globalization;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.SqlServer.Reorg
{
	/// <summary>
	/// Each call to execute drops and recreates all eight tables, so any rows in them are lost. A
	/// second call repeats the whole rebuild.
	/// </summary>
	public class gxrgza
	{
		/// <summary>
		/// Raised by AddMsg with one formatted progress string per step. It may be null, in which
		/// case messages are discarded.
		/// </summary>
		public event Vallevan.Reorganization.ReorganizationMessageEventHandler messageHandler;

		/// <summary>
		/// Scratch values for the sysreferences row being processed: the referenced table id, the
		/// constraint name, the referencing table name and the out flags returned alongside each.
		/// They are overwritten on every row of every table.
		/// </summary>
		protected int rkeyid;
		protected string scmdbuf;
		/// <summary>
		/// Text of the statement currently being built, reused for every ALTER, DROP and CREATE.
		/// </summary>
		protected string cmdBuffer;
		protected bool nconstid;
		protected bool nfkeyid;
		protected bool nrkeyid;
		protected string constid;
		protected string fkeyid;
		/// <summary>
		/// Data store passed to the constructor. Its Db helper reads typed values out of the reader
		/// columns.
		/// </summary>
		protected DataStore dsDefault;
		protected ResourceManager resourceManager;
		protected ResourceManager resourceManagerTables;
		/// <summary>
		/// Single read-write connection, obtained once in the constructor and used for every query
		/// and statement.
		/// </summary>
		protected ReadWriteConnection connDefault;
		/// <summary>
		/// Each table gets its own sysreferences command and reader pair, numbered 1 to 8 in table
		/// order, while RGZ is reassigned for every DDL statement.
		/// </summary>
		protected ReadWriteCommand cmsysreferencesSelect1 = null ;
		protected System.Data.IDataReader sysreferencesSelect1 = null ;
		protected ReadWriteCommand RGZ = null ;
		protected ReadWriteCommand cmsysreferencesSelect2 = null ;
		protected System.Data.IDataReader sysreferencesSelect2 = null ;
		protected ReadWriteCommand cmsysreferencesSelect3 = null ;
		protected System.Data.IDataReader sysreferencesSelect3 = null ;
		protected ReadWriteCommand cmsysreferencesSelect4 = null ;
		protected System.Data.IDataReader sysreferencesSelect4 = null ;
		protected ReadWriteCommand cmsysreferencesSelect5 = null ;
		protected System.Data.IDataReader sysreferencesSelect5 = null ;
		protected ReadWriteCommand cmsysreferencesSelect6 = null ;
		protected System.Data.IDataReader sysreferencesSelect6 = null ;
		protected ReadWriteCommand cmsysreferencesSelect7 = null ;
		protected System.Data.IDataReader sysreferencesSelect7 = null ;
		protected ReadWriteCommand cmsysreferencesSelect8 = null ;
		protected System.Data.IDataReader sysreferencesSelect8 = null ;

		/// <summary>
		/// Both the connection and Initialize must be in place before execute, because
		/// executePrivate reads resourceManager in its very first statement.
		/// </summary>
		public  gxrgza (DataStore ds, Vallevan.Reorganization.ReorganizationMessageEventHandler messageHandler)
		{
			dsDefault = ds;
			this.messageHandler = messageHandler;
			connDefault = dsDefault.GetReadWriteConnection();
			Initialize();
		}

		/// <summary>
		/// Sends a string the caller has already formatted. The call does nothing when no handler
		/// is attached.
		/// </summary>
		public void AddMsg(string message)
		{
			if (this.messageHandler != null) {
				this.messageHandler( this, new Vallevan.Reorganization.ReorganizationMessageEventArgs(message));
			}
		}

		public void execute()
		{
			executePrivate();
		}

		/// <summary>
		/// Runs the same block once per table: list the foreign keys that reference it, drop them,
		/// drop the table, then create it. Nothing here catches exceptions, so if any statement
		/// throws, the run stops part way, with earlier tables already rebuilt and later ones
		/// untouched.
		/// </summary>
		private void executePrivate()
		{

			// Opening messages are formatted with the invariant culture and given the step numbers
			// "1", "2" and "3" as arguments. One message per table names each table before any SQL
			// runs.
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzlcktb"),"1"));
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzdic"),"2"));
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzd1c"),"Application"));
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzd1c"),"Permission"));
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzd1c"),"PermissionType"));
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzd1c"),"Role"));
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzd1c"),"RolePermission"));
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzd1c"),"RoleUser"));
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzd1c"),"User"));
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzd1c"),"Version"));
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzctnt"),"3"));
			// The filecrea message takes two arguments: the table name and an empty string.
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("filecrea"),"Application",""));
			// sysreferences has one row per foreign key. The filter on rkeyid =
			// OBJECT_ID('[Application]') keeps only the keys that reference Application, and
			// OBJECT_NAME turns the constraint and referencing-table ids into the names the ALTER
			// TABLE below needs. If the table is absent, OBJECT_ID yields NULL and no row matches.
			cmsysreferencesSelect1 = connDefault.GetCommand("SELECT OBJECT_NAME(constid), OBJECT_NAME(fkeyid), [rkeyid] FROM [sysreferences] WHERE [rkeyid] = OBJECT_ID('[Application]') ", true);
			cmsysreferencesSelect1.ErrorMask |= ErrorMask.NoMoreRows;

			sysreferencesSelect1 = cmsysreferencesSelect1.FetchData();
			// The loop has no initializer. It takes HasMoreRows as FetchData left it for the first
			// row, and each later pass stores the result of Read back into HasMoreRows, so the
			// body runs once per row until Read returns false.
			for ( ; cmsysreferencesSelect1.HasMoreRows ; cmsysreferencesSelect1.HasMoreRows = sysreferencesSelect1.Read())
			{
				// Columns 0 to 2 follow the SELECT order: constraint name, referencing table name,
				// referenced table id.
				constid = dsDefault.Db.GetString(sysreferencesSelect1, 0, out nconstid);
				fkeyid = dsDefault.Db.GetString(sysreferencesSelect1, 1, out nfkeyid);
				rkeyid = dsDefault.Db.GetInt32(sysreferencesSelect1, 2, out nrkeyid);
				// Both names come from the catalog. QuoteName brackets them and doubles any ] so
				// that each stays a single identifier. For example, constraint FK_x on table Per]m
				// gives ALTER TABLE [Per]]m] DROP CONSTRAINT [FK_x].
				cmdBuffer = "ALTER TABLE " + QuoteName(fkeyid) + " DROP CONSTRAINT " + QuoteName(constid);
				RGZ = connDefault.GetCommand(cmdBuffer, false);
				// In ADO.NET a CommandTimeout of 0 means wait without limit, and every DDL
				// statement here sets it. As a result, a long-running statement is never cancelled
				// by a timeout.
				RGZ.IDbCommand.CommandTimeout = 0;
				RGZ.ExecuteStmt();
			}

			// The constraint drops above run while this reader is still open. It is closed before
			// the DROP TABLE is sent on the same connection.
			sysreferencesSelect1.Close();
			// This step must come after the loop, because SQL Server refuses to drop a table that
			// a FOREIGN KEY constraint still references.
			cmdBuffer = " DROP TABLE [Application] ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			// Only the DROP TABLE commands add NoObject to their error mask. The CREATE statements
			// and the constraint drops do not.
			RGZ.ErrorMask |= ErrorMask.NoObject;
			RGZ.ExecuteStmt();
			// ApplicationId is a varchar(50) key that callers supply, unlike the IDENTITY keys of
			// Permission, PermissionType, Role and User. Permission.ApplicationId uses the same
			// type.
			cmdBuffer = " CREATE TABLE [Application] ([ApplicationId] varchar(50) NOT null , [ApplicationDescription] varchar(128) NOT null , PRIMARY KEY([ApplicationId]))  ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ExecuteStmt();
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("filecrea"),"Permission",""));
			cmsysreferencesSelect2 = connDefault.GetCommand("SELECT OBJECT_NAME(constid), OBJECT_NAME(fkeyid), [rkeyid] FROM [sysreferences] WHERE [rkeyid] = OBJECT_ID('[Permission]') ", true);
			cmsysreferencesSelect2.ErrorMask |= ErrorMask.NoMoreRows;

			sysreferencesSelect2 = cmsysreferencesSelect2.FetchData();
			for ( ; cmsysreferencesSelect2.HasMoreRows ; cmsysreferencesSelect2.HasMoreRows = sysreferencesSelect2.Read())
			{
				constid = dsDefault.Db.GetString(sysreferencesSelect2, 0, out nconstid);
				fkeyid = dsDefault.Db.GetString(sysreferencesSelect2, 1, out nfkeyid);
				rkeyid = dsDefault.Db.GetInt32(sysreferencesSelect2, 2, out nrkeyid);
				cmdBuffer = "ALTER TABLE " + QuoteName(fkeyid) + " DROP CONSTRAINT " + QuoteName(constid);
				RGZ = connDefault.GetCommand(cmdBuffer, false);
				RGZ.IDbCommand.CommandTimeout = 0;
				RGZ.ExecuteStmt();
			}

			sysreferencesSelect2.Close();
			cmdBuffer = " DROP TABLE [Permission] ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ErrorMask |= ErrorMask.NoObject;
			RGZ.ExecuteStmt();
			// No CREATE here declares a FOREIGN KEY. PermissionTypeId and ApplicationId therefore
			// link to their tables by value only, and the tables can be created in any order.
			cmdBuffer = " CREATE TABLE [Permission] ([PermissionId] int NOT null  IDENTITY(1,1), [PermissionName] varchar(255) NOT null , [ApplicationId] varchar(50) NOT null , [PermissionDescription] varchar(128) NOT null , [PermissionTypeId] int NOT null , [VallevanObjectName] varchar(255) null , PRIMARY KEY([PermissionId]))  ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ExecuteStmt();
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("filecrea"),"PermissionType",""));
			cmsysreferencesSelect3 = connDefault.GetCommand("SELECT OBJECT_NAME(constid), OBJECT_NAME(fkeyid), [rkeyid] FROM [sysreferences] WHERE [rkeyid] = OBJECT_ID('[PermissionType]') ", true);
			cmsysreferencesSelect3.ErrorMask |= ErrorMask.NoMoreRows;

			sysreferencesSelect3 = cmsysreferencesSelect3.FetchData();
			for ( ; cmsysreferencesSelect3.HasMoreRows ; cmsysreferencesSelect3.HasMoreRows = sysreferencesSelect3.Read())
			{
				constid = dsDefault.Db.GetString(sysreferencesSelect3, 0, out nconstid);
				fkeyid = dsDefault.Db.GetString(sysreferencesSelect3, 1, out nfkeyid);
				rkeyid = dsDefault.Db.GetInt32(sysreferencesSelect3, 2, out nrkeyid);
				cmdBuffer = "ALTER TABLE " + QuoteName(fkeyid) + " DROP CONSTRAINT " + QuoteName(constid);
				RGZ = connDefault.GetCommand(cmdBuffer, false);
				RGZ.IDbCommand.CommandTimeout = 0;
				RGZ.ExecuteStmt();
			}

			sysreferencesSelect3.Close();
			cmdBuffer = " DROP TABLE [PermissionType] ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ErrorMask |= ErrorMask.NoObject;
			RGZ.ExecuteStmt();
			cmdBuffer = " CREATE TABLE [PermissionType] ([PermissionTypeId] int NOT null  IDENTITY(1,1), [PermissionTypeDescription] varchar(50) NOT null , [PermissionScope] int NOT null , PRIMARY KEY([PermissionTypeId]))  ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ExecuteStmt();
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("filecrea"),"Role",""));
			cmsysreferencesSelect4 = connDefault.GetCommand("SELECT OBJECT_NAME(constid), OBJECT_NAME(fkeyid), [rkeyid] FROM [sysreferences] WHERE [rkeyid] = OBJECT_ID('[Role]') ", true);
			cmsysreferencesSelect4.ErrorMask |= ErrorMask.NoMoreRows;

			sysreferencesSelect4 = cmsysreferencesSelect4.FetchData();
			for ( ; cmsysreferencesSelect4.HasMoreRows ; cmsysreferencesSelect4.HasMoreRows = sysreferencesSelect4.Read())
			{
				constid = dsDefault.Db.GetString(sysreferencesSelect4, 0, out nconstid);
				fkeyid = dsDefault.Db.GetString(sysreferencesSelect4, 1, out nfkeyid);
				rkeyid = dsDefault.Db.GetInt32(sysreferencesSelect4, 2, out nrkeyid);
				cmdBuffer = "ALTER TABLE " + QuoteName(fkeyid) + " DROP CONSTRAINT " + QuoteName(constid);
				RGZ = connDefault.GetCommand(cmdBuffer, false);
				RGZ.IDbCommand.CommandTimeout = 0;
				RGZ.ExecuteStmt();
			}

			sysreferencesSelect4.Close();
			cmdBuffer = " DROP TABLE [Role] ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ErrorMask |= ErrorMask.NoObject;
			RGZ.ExecuteStmt();
			cmdBuffer = " CREATE TABLE [Role] ([RoleId] int NOT null  IDENTITY(1,1), [RoleName] varchar(255) NOT null , [RoleDescription] varchar(128) NOT null , [RoleIsAdministrator] BIT NOT null , PRIMARY KEY([RoleId]))  ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ExecuteStmt();
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("filecrea"),"RolePermission",""));
			cmsysreferencesSelect5 = connDefault.GetCommand("SELECT OBJECT_NAME(constid), OBJECT_NAME(fkeyid), [rkeyid] FROM [sysreferences] WHERE [rkeyid] = OBJECT_ID('[RolePermission]') ", true);
			cmsysreferencesSelect5.ErrorMask |= ErrorMask.NoMoreRows;

			sysreferencesSelect5 = cmsysreferencesSelect5.FetchData();
			for ( ; cmsysreferencesSelect5.HasMoreRows ; cmsysreferencesSelect5.HasMoreRows = sysreferencesSelect5.Read())
			{
				constid = dsDefault.Db.GetString(sysreferencesSelect5, 0, out nconstid);
				fkeyid = dsDefault.Db.GetString(sysreferencesSelect5, 1, out nfkeyid);
				rkeyid = dsDefault.Db.GetInt32(sysreferencesSelect5, 2, out nrkeyid);
				cmdBuffer = "ALTER TABLE " + QuoteName(fkeyid) + " DROP CONSTRAINT " + QuoteName(constid);
				RGZ = connDefault.GetCommand(cmdBuffer, false);
				RGZ.IDbCommand.CommandTimeout = 0;
				RGZ.ExecuteStmt();
			}

			sysreferencesSelect5.Close();
			cmdBuffer = " DROP TABLE [RolePermission] ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ErrorMask |= ErrorMask.NoObject;
			RGZ.ExecuteStmt();
			// Composite key: each (RoleId, PermissionId) pair can appear only once.
			cmdBuffer = " CREATE TABLE [RolePermission] ([RoleId] int NOT null , [PermissionId] int NOT null , PRIMARY KEY([RoleId], [PermissionId]))  ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ExecuteStmt();
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("filecrea"),"RoleUser",""));
			cmsysreferencesSelect6 = connDefault.GetCommand("SELECT OBJECT_NAME(constid), OBJECT_NAME(fkeyid), [rkeyid] FROM [sysreferences] WHERE [rkeyid] = OBJECT_ID('[RoleUser]') ", true);
			cmsysreferencesSelect6.ErrorMask |= ErrorMask.NoMoreRows;

			sysreferencesSelect6 = cmsysreferencesSelect6.FetchData();
			for ( ; cmsysreferencesSelect6.HasMoreRows ; cmsysreferencesSelect6.HasMoreRows = sysreferencesSelect6.Read())
			{
				constid = dsDefault.Db.GetString(sysreferencesSelect6, 0, out nconstid);
				fkeyid = dsDefault.Db.GetString(sysreferencesSelect6, 1, out nfkeyid);
				rkeyid = dsDefault.Db.GetInt32(sysreferencesSelect6, 2, out nrkeyid);
				cmdBuffer = "ALTER TABLE " + QuoteName(fkeyid) + " DROP CONSTRAINT " + QuoteName(constid);
				RGZ = connDefault.GetCommand(cmdBuffer, false);
				RGZ.IDbCommand.CommandTimeout = 0;
				RGZ.ExecuteStmt();
			}

			sysreferencesSelect6.Close();
			cmdBuffer = " DROP TABLE [RoleUser] ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ErrorMask |= ErrorMask.NoObject;
			RGZ.ExecuteStmt();
			// Composite key: each (RoleId, UserId) pair can appear only once.
			cmdBuffer = " CREATE TABLE [RoleUser] ([RoleId] int NOT null , [UserId] int NOT null , PRIMARY KEY([RoleId], [UserId]))  ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ExecuteStmt();
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("filecrea"),"User",""));
			cmsysreferencesSelect7 = connDefault.GetCommand("SELECT OBJECT_NAME(constid), OBJECT_NAME(fkeyid), [rkeyid] FROM [sysreferences] WHERE [rkeyid] = OBJECT_ID('[User]') ", true);
			cmsysreferencesSelect7.ErrorMask |= ErrorMask.NoMoreRows;

			sysreferencesSelect7 = cmsysreferencesSelect7.FetchData();
			for ( ; cmsysreferencesSelect7.HasMoreRows ; cmsysreferencesSelect7.HasMoreRows = sysreferencesSelect7.Read())
			{
				constid = dsDefault.Db.GetString(sysreferencesSelect7, 0, out nconstid);
				fkeyid = dsDefault.Db.GetString(sysreferencesSelect7, 1, out nfkeyid);
				rkeyid = dsDefault.Db.GetInt32(sysreferencesSelect7, 2, out nrkeyid);
				cmdBuffer = "ALTER TABLE " + QuoteName(fkeyid) + " DROP CONSTRAINT " + QuoteName(constid);
				RGZ = connDefault.GetCommand(cmdBuffer, false);
				RGZ.IDbCommand.CommandTimeout = 0;
				RGZ.ExecuteStmt();
			}

			sysreferencesSelect7.Close();
			cmdBuffer = " DROP TABLE [User] ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ErrorMask |= ErrorMask.NoObject;
			RGZ.ExecuteStmt();
			// UserPassword and UserPasswordAnswer are VARBINARY(MAX), so they store bytes rather
			// than text. All five datetime columns are NOT null, so every insert must supply them.
			cmdBuffer = " CREATE TABLE [User] ([UserId] int NOT null  IDENTITY(1,1), [UserName] varchar(255) NOT null , [UserFullName] varchar(128) null , [UserPassword] VARBINARY(MAX) NOT null , [UserCanLogin] BIT NOT null , [UserComment] varchar(MAX) null , [UserCreationDate] datetime NOT null , [UserEmail] varchar(256) null , [UserIsApproved] BIT NOT null , [UserLastActivityDate] datetime NOT null , [UserLastLockoutDate] datetime NOT null , [UserLastLoginDate] datetime NOT null , [UserPasswordQuestion] varchar(255) null , [UserPasswordAnswer] VARBINARY(MAX) null , [UserLastPasswordChangedDate] datetime NOT null , PRIMARY KEY([UserId]))  ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ExecuteStmt();
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("filecrea"),"Version",""));
			cmsysreferencesSelect8 = connDefault.GetCommand("SELECT OBJECT_NAME(constid), OBJECT_NAME(fkeyid), [rkeyid] FROM [sysreferences] WHERE [rkeyid] = OBJECT_ID('[Version]') ", true);
			cmsysreferencesSelect8.ErrorMask |= ErrorMask.NoMoreRows;

			sysreferencesSelect8 = cmsysreferencesSelect8.FetchData();
			for ( ; cmsysreferencesSelect8.HasMoreRows ; cmsysreferencesSelect8.HasMoreRows = sysreferencesSelect8.Read())
			{
				constid = dsDefault.Db.GetString(sysreferencesSelect8, 0, out nconstid);
				fkeyid = dsDefault.Db.GetString(sysreferencesSelect8, 1, out nfkeyid);
				rkeyid = dsDefault.Db.GetInt32(sysreferencesSelect8, 2, out nrkeyid);
				cmdBuffer = "ALTER TABLE " + QuoteName(fkeyid) + " DROP CONSTRAINT " + QuoteName(constid);
				RGZ = connDefault.GetCommand(cmdBuffer, false);
				RGZ.IDbCommand.CommandTimeout = 0;
				RGZ.ExecuteStmt();
			}

			sysreferencesSelect8.Close();
			cmdBuffer = " DROP TABLE [Version] ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ErrorMask |= ErrorMask.NoObject;
			RGZ.ExecuteStmt();
			// VersionNumber is both the only column and the key, so each number can be stored at
			// most once.
			cmdBuffer = " CREATE TABLE [Version] ([VersionNumber] int NOT null , PRIMARY KEY([VersionNumber]))  ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ExecuteStmt();
			Cleanup();
		}

		/// <summary>
		/// Brackets a SQL Server identifier. A null name becomes "[]", and each ] is doubled, so
		/// "a]b" becomes "[a]]b]".
		/// </summary>
		private static string QuoteName(string name)
		{
			return "[" + (name ?? "").Replace("]", "]]") + "]";
		}

		protected void Cleanup()
		{
		}

		/// <summary>
		/// Loads the shared resource manager that all progress messages read, and resets the
		/// scratch fields to empty strings, zero and false. Because it is public, calling it again
		/// between runs resets the same state.
		/// </summary>
		public void Initialize()
		{
			resourceManager = Vallevan.Utils.ResourceManager.Instance;
			// Reads resources named Vallevan.Tables from the assembly that contains this class.
			resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", System.Reflection.Assembly.GetExecutingAssembly());
			constid = "";
			fkeyid = "";
			rkeyid = 0;
			scmdbuf = "";
			nconstid = false;
			nfkeyid = false;
			nrkeyid = false;
			cmdBuffer = "";
		}
	}
}
