/*
 * Holds a DataStore's read-write connection and reports progress through a handler, in two
 * classes. gxlred's execute only reloads its resource managers and runs an empty cleanup. gxrgza's
 * execute rebuilds eight tables, named from Application to Version, in three phases. It first
 * takes and releases a WRITE lock on each table in turn, then reports each table, then turns off
 * foreign key checks, drops and recreates every table empty, and turns the checks back on. Each
 * constructor gets the connection and calls Initialize, so the resource manager exists before any
 * message is formatted from it.
 */
using Vallevan.Data;
using System;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;
using Vallevan.Utils;
using Vallevan.Reorganization;
using System.Reflection;
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL.Reorg
{
   /// <summary>
   /// Does no database work: execute ends in an empty Cleanup, and nothing shown issues a command
   /// on connDefault.
   /// </summary>
   public class gxlred
	{
		/// <summary>
		/// Stays null until a handler subscribes, and AddMsg checks for that before raising.
		/// </summary>
		private ReorganizationMessageEventHandler m_MessageHandler=null;
		private short Gx_err;
		private DataStore dsDefault;
		private System.Resources.ResourceManager resourceManager;
		private System.Resources.ResourceManager resourceManagerTables;
		private Vallevan.Data.ReadWriteConnection connDefault;

		/// <summary>
		/// Synchronized accessors lock on the instance, so concurrent subscribe and unsubscribe
		/// calls cannot lose a delegate while the multicast chain is rebuilt.
		/// </summary>
		public event ReorganizationMessageEventHandler messageHandler
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_MessageHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_MessageHandler -= value;
			}
		}
		
		/// <summary>
		/// The connection is fetched once here and kept for the object's lifetime, and Initialize
		/// then loads the resource managers.
		/// </summary>
		public gxlred(ref DataStore ds)
		{
			dsDefault = ds;
			connDefault = dsDefault.GetReadWriteConnection();
			this.Initialize();
		}

		/// <summary>
		/// With no subscriber the message is dropped silently; otherwise each handler gets this
		/// object as sender.
		/// </summary>
		public void AddMsg(string message)
		{
			if(m_MessageHandler != null)
			{
				m_MessageHandler(this, new ReorganizationMessageEventArgs(message));
			}
		}


		/// <summary>
		/// Reloads the resource managers on every run, unlike gxrgza, which relies on the call made
		/// in its constructor.
		/// </summary>
		public void execute()
		{
			this.Initialize();
			this.executePrivate();
		}

		private void executePrivate()
		{
			this.Cleanup();
		}

		protected void Cleanup()
		{
		}
		public void Initialize()
		{
			resourceManager = Vallevan.Utils.ResourceManager.Instance;
			// Reads the resource set named Vallevan.Tables embedded in the executing assembly.
			resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", Assembly.GetExecutingAssembly()); 
			Gx_err = (short)(0);
		}
	}

	/// <summary>
	/// Its fields are protected, so a derived class can reach the connection, the command and the
	/// buffer that executePrivate reuses.
	/// </summary>
	public class gxrgza
	{
		private ReorganizationMessageEventHandler m_MessageHandler=null;
		protected string cmdBuffer;
		protected DataStore dsDefault;
		protected System.Resources.ResourceManager resourceManager;
		protected System.Resources.ResourceManager resourceManagerTables;
		protected Vallevan.Data.ReadWriteConnection connDefault;
		protected Vallevan.Data.ReadWriteCommand RGZ;

		public event ReorganizationMessageEventHandler messageHandler
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_MessageHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_MessageHandler -= value;
			}
		}
		
		/// <summary>
		/// The handler is stored directly, so messages from execute reach it without going through
		/// the event. The constructor must finish first, because it runs Initialize, and
		/// executePrivate formats every message from resourceManager.
		/// </summary>
		public gxrgza(DataStore ds,
							ReorganizationMessageEventHandler messageHandler)
		{
			dsDefault = ds;
			m_MessageHandler = messageHandler;
			connDefault = dsDefault.GetReadWriteConnection();
			this.Initialize();
		}
		public void AddMsg(string message)
		{
			if(m_MessageHandler != null)
			{
				m_MessageHandler(this, new ReorganizationMessageEventArgs(message));
			}
		}


		/// <summary>
		/// Does not call Initialize again, so it depends on the resource managers the constructor
		/// loaded.
		/// </summary>
		public void execute()
		{
			this.executePrivate();
		}

		/// <summary>
		/// The three phases are announced with the numbers "1", "2" and "3" passed to the format
		/// strings. The table list is repeated in each phase, so a new table must be added to all
		/// three.
		/// </summary>
		private void executePrivate()
		{
			// Phase one: each table is locked and then unlocked before anything is dropped.
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzlcktb"), "1"));

			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgztbllck"), "Application"));
			// Taking a WRITE lock in MySQL waits until other sessions release their locks on the
			// table, so this pass waits for current users of each table.
			cmdBuffer=" LOCK TABLE `Application` WRITE ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			// A CommandTimeout of 0 means no time limit in ADO.NET, so a lock that is slow to come
			// never aborts the run.
			RGZ.IDbCommand.CommandTimeout = 0;
			// The mask is assigned outright here, replacing whatever the new command carried; the
			// drop steps instead OR one flag into the existing mask.
			RGZ.ErrorMask = ErrorMask.DB_ERR_IGNORE_DUP_KEY | ErrorMask.DB_ERR_IF_NOT_EXISTS;
			RGZ.ExecuteStmt();
			// UNLOCK TABLES releases every lock this session holds, so at most one table is locked
			// at a time during this pass.
			cmdBuffer=" UNLOCK TABLES ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ErrorMask = ErrorMask.DB_ERR_IGNORE_DUP_KEY | ErrorMask.DB_ERR_IF_NOT_EXISTS;
			RGZ.ExecuteStmt();

			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgztbllck"), "Permission"));
			cmdBuffer=" LOCK TABLE `Permission` WRITE ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ErrorMask = ErrorMask.DB_ERR_IGNORE_DUP_KEY | ErrorMask.DB_ERR_IF_NOT_EXISTS;
			RGZ.ExecuteStmt();
			cmdBuffer=" UNLOCK TABLES ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ErrorMask = ErrorMask.DB_ERR_IGNORE_DUP_KEY | ErrorMask.DB_ERR_IF_NOT_EXISTS;
			RGZ.ExecuteStmt();

			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgztbllck"), "PermissionType"));
			cmdBuffer=" LOCK TABLE `PermissionType` WRITE ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ErrorMask = ErrorMask.DB_ERR_IGNORE_DUP_KEY | ErrorMask.DB_ERR_IF_NOT_EXISTS;
			RGZ.ExecuteStmt();
			cmdBuffer=" UNLOCK TABLES ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ErrorMask = ErrorMask.DB_ERR_IGNORE_DUP_KEY | ErrorMask.DB_ERR_IF_NOT_EXISTS;
			RGZ.ExecuteStmt();

			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgztbllck"), "Role"));
			cmdBuffer=" LOCK TABLE `Role` WRITE ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ErrorMask = ErrorMask.DB_ERR_IGNORE_DUP_KEY | ErrorMask.DB_ERR_IF_NOT_EXISTS;
			RGZ.ExecuteStmt();
			cmdBuffer=" UNLOCK TABLES ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ErrorMask = ErrorMask.DB_ERR_IGNORE_DUP_KEY | ErrorMask.DB_ERR_IF_NOT_EXISTS;
			RGZ.ExecuteStmt();

			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgztbllck"), "RolePermission"));
			cmdBuffer=" LOCK TABLE `RolePermission` WRITE ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ErrorMask = ErrorMask.DB_ERR_IGNORE_DUP_KEY | ErrorMask.DB_ERR_IF_NOT_EXISTS;
			RGZ.ExecuteStmt();
			cmdBuffer=" UNLOCK TABLES ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ErrorMask = ErrorMask.DB_ERR_IGNORE_DUP_KEY | ErrorMask.DB_ERR_IF_NOT_EXISTS;
			RGZ.ExecuteStmt();

			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgztbllck"), "RoleUser"));
			cmdBuffer=" LOCK TABLE `RoleUser` WRITE ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ErrorMask = ErrorMask.DB_ERR_IGNORE_DUP_KEY | ErrorMask.DB_ERR_IF_NOT_EXISTS;
			RGZ.ExecuteStmt();
			cmdBuffer=" UNLOCK TABLES ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ErrorMask = ErrorMask.DB_ERR_IGNORE_DUP_KEY | ErrorMask.DB_ERR_IF_NOT_EXISTS;
			RGZ.ExecuteStmt();

			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgztbllck"), "User"));
			cmdBuffer=" LOCK TABLE `User` WRITE ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ErrorMask = ErrorMask.DB_ERR_IGNORE_DUP_KEY | ErrorMask.DB_ERR_IF_NOT_EXISTS;
			RGZ.ExecuteStmt();
			cmdBuffer=" UNLOCK TABLES ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ErrorMask = ErrorMask.DB_ERR_IGNORE_DUP_KEY | ErrorMask.DB_ERR_IF_NOT_EXISTS;
			RGZ.ExecuteStmt();

			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgztbllck"), "Version"));
			cmdBuffer=" LOCK TABLE `Version` WRITE ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ErrorMask = ErrorMask.DB_ERR_IGNORE_DUP_KEY | ErrorMask.DB_ERR_IF_NOT_EXISTS;
			RGZ.ExecuteStmt();
			cmdBuffer=" UNLOCK TABLES ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ErrorMask = ErrorMask.DB_ERR_IGNORE_DUP_KEY | ErrorMask.DB_ERR_IF_NOT_EXISTS;
			RGZ.ExecuteStmt();

			// Phase two only reports each table in turn; no SQL is sent.
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzdic"), "2"));

			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzd1c"), "Application"));
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzd1c"), "Permission"));
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzd1c"), "PermissionType"));
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzd1c"), "Role"));
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzd1c"), "RolePermission"));
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzd1c"), "RoleUser"));
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzd1c"), "User"));
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzd1c"), "Version"));
			// Phase three announces the drop-and-create work that follows.
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzctnt"), "3"));
			// The foreign keys of an earlier run would refuse the drops of the tables they reference;
			// gxrgzc adds them again.
			cmdBuffer=" SET FOREIGN_KEY_CHECKS = 0 ";
			// The setting is session-scoped, so it affects only connDefault's session. No timeout
			// is set on this command or on the one that restores it.
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.ExecuteStmt();

			// The filecrea format gets the table name plus an empty second argument.
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("filecrea"), "Application", ""));
			// Dropping and recreating discards every row and restarts AUTO_INCREMENT counters, so
			// any earlier contents of the table are lost.
			cmdBuffer=" DROP TABLE `Application` ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			// The flag is ORed into the mask the new command already has rather than replacing it.
			RGZ.ErrorMask = RGZ.ErrorMask | ErrorMask.DB_ERR_IF_NOT_EXISTS;
			RGZ.ExecuteStmt();
			// The key is a string of up to 50 characters, and Permission.ApplicationId below uses
			// the same varchar(50) type.
			cmdBuffer=" CREATE TABLE `Application` (`ApplicationId` varchar(50) NOT null , `ApplicationDescription` varchar(128) NOT null , PRIMARY KEY(`ApplicationId`))  TYPE=InnoDB ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ExecuteStmt();

			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("filecrea"), "Permission", ""));
			cmdBuffer=" DROP TABLE `Permission` ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ErrorMask = RGZ.ErrorMask | ErrorMask.DB_ERR_IF_NOT_EXISTS;
			RGZ.ExecuteStmt();
			// ApplicationId and PermissionTypeId match the key types of Application and
			// PermissionType. No FOREIGN KEY clause appears in this statement.
			cmdBuffer=" CREATE TABLE `Permission` (`PermissionId` int NOT null  AUTO_INCREMENT, `PermissionName` varchar(255) NOT null , `ApplicationId` varchar(50) NOT null , `PermissionDescription` varchar(128) NOT null , `PermissionTypeId` mediumint NOT null , `VallevanObjectName` varchar(255) , PRIMARY KEY(`PermissionId`))  TYPE=InnoDB ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ExecuteStmt();

			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("filecrea"), "PermissionType", ""));
			cmdBuffer=" DROP TABLE `PermissionType` ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ErrorMask = RGZ.ErrorMask | ErrorMask.DB_ERR_IF_NOT_EXISTS;
			RGZ.ExecuteStmt();
			// The mediumint key matches Permission.PermissionTypeId.
			cmdBuffer=" CREATE TABLE `PermissionType` (`PermissionTypeId` mediumint NOT null  AUTO_INCREMENT, `PermissionTypeDescription` varchar(50) NOT null , `PermissionScope` mediumint NOT null , PRIMARY KEY(`PermissionTypeId`))  TYPE=InnoDB ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ExecuteStmt();

			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("filecrea"), "Role", ""));
			cmdBuffer=" DROP TABLE `Role` ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ErrorMask = RGZ.ErrorMask | ErrorMask.DB_ERR_IF_NOT_EXISTS;
			RGZ.ExecuteStmt();
			// RoleIsAdministrator is a BOOL, which MySQL stores as TINYINT(1).
			cmdBuffer=" CREATE TABLE `Role` (`RoleId` int NOT null  AUTO_INCREMENT, `RoleName` varchar(255) NOT null , `RoleDescription` varchar(128) NOT null , `RoleIsAdministrator` BOOL NOT null , PRIMARY KEY(`RoleId`))  TYPE=InnoDB ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ExecuteStmt();

			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("filecrea"), "RolePermission", ""));
			cmdBuffer=" DROP TABLE `RolePermission` ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ErrorMask = RGZ.ErrorMask | ErrorMask.DB_ERR_IF_NOT_EXISTS;
			RGZ.ExecuteStmt();
			// The composite key lets each role and permission pair appear only once, for example
			// (3, 7) a single time.
			cmdBuffer=" CREATE TABLE `RolePermission` (`RoleId` int NOT null , `PermissionId` int NOT null , PRIMARY KEY(`RoleId`, `PermissionId`))  TYPE=InnoDB ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ExecuteStmt();

			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("filecrea"), "RoleUser", ""));
			cmdBuffer=" DROP TABLE `RoleUser` ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ErrorMask = RGZ.ErrorMask | ErrorMask.DB_ERR_IF_NOT_EXISTS;
			RGZ.ExecuteStmt();
			// The same composite-key rule as RolePermission applies, so a user is linked to a
			// given role at most once.
			cmdBuffer=" CREATE TABLE `RoleUser` (`RoleId` int NOT null , `UserId` int NOT null , PRIMARY KEY(`RoleId`, `UserId`))  TYPE=InnoDB ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ExecuteStmt();

			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("filecrea"), "User", ""));
			cmdBuffer=" DROP TABLE `User` ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ErrorMask = RGZ.ErrorMask | ErrorMask.DB_ERR_IF_NOT_EXISTS;
			RGZ.ExecuteStmt();
			// UserPassword and UserPasswordAnswer are LONGBLOB, so they hold binary data rather
			// than text. Every date column except none is NOT null, so inserts must supply each
			// datetime.
			cmdBuffer=" CREATE TABLE `User` (`UserId` int NOT null  AUTO_INCREMENT, `UserName` varchar(255) NOT null , `UserFullName` varchar(128) , `UserPassword` LONGBLOB NOT null , `UserCanLogin` BOOL NOT null , `UserComment` LONGTEXT , `UserCreationDate` datetime NOT null , `UserEmail` varchar(256) , `UserIsApproved` BOOL NOT null , `UserLastActivityDate` datetime NOT null , `UserLastLockoutDate` datetime NOT null , `UserLastLoginDate` datetime NOT null , `UserPasswordQuestion` varchar(255) , `UserPasswordAnswer` LONGBLOB , `UserLastPasswordChangedDate` datetime NOT null , PRIMARY KEY(`UserId`))  TYPE=InnoDB ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ExecuteStmt();

			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("filecrea"), "Version", ""));
			cmdBuffer=" DROP TABLE `Version` ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ErrorMask = RGZ.ErrorMask | ErrorMask.DB_ERR_IF_NOT_EXISTS;
			RGZ.ExecuteStmt();
			// The single column is also the primary key, so each version number can be stored only
			// once.
			cmdBuffer=" CREATE TABLE `Version` (`VersionNumber` mediumint NOT null , PRIMARY KEY(`VersionNumber`))  TYPE=InnoDB ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ExecuteStmt();
			// An exception from any earlier statement leaves before this line, so the session
			// keeps foreign key checks off in that case.
			cmdBuffer=" SET FOREIGN_KEY_CHECKS = 1 ";
			RGZ = connDefault.GetCommand(cmdBuffer, false);
			RGZ.ExecuteStmt();
			// Cleanup has an empty body here and in gxlred.
			this.Cleanup();
		}

		protected void Cleanup()
		{

		}
		/// <summary>
		/// Also resets cmdBuffer to an empty string; each step in executePrivate then overwrites it
		/// before building a command.
		/// </summary>
		public void Initialize()
		{
			resourceManager = Vallevan.Utils.ResourceManager.Instance;
			resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", Assembly.GetExecutingAssembly()); 
			cmdBuffer="";
		}
	}
}
