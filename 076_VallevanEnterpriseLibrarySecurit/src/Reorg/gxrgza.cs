/*
 * Rebuilds the eight security tables on the data store's read-write connection and reports
 * progress through messageHandler. executePrivate runs three numbered phases in order. First it
 * takes an exclusive lock on every table. Then it emits one message per table for phase 2 without
 * running SQL. Finally, for each table, it drops the table and issues a CREATE TABLE with its
 * columns and primary key. Each statement reuses cmdBuffer and the RGZ field and has no command
 * timeout. Existing rows are lost because each table is dropped before it is recreated.
 */
using System;
using Vallevan.Data;
using Vallevan.Reorganization;
using Vallevan.Utils;
using System.Resources;
using System.Globalization;
using System.Reflection;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2.Reorg
{
   /// <summary>
   /// gxrgza.
   /// </summary>
   public class gxrgza
   {
     protected DataStore dsDefault;
     /// <summary>
     /// Holds the SQL text of the next statement. Each step overwrites it just before GetNewCommand
     /// reads it.
     /// </summary>
     protected string cmdBuffer ;
     protected System.Resources.ResourceManager resourceManager;
     protected System.Resources.ResourceManager resourceManagerTables;
     protected ReadWriteConnection connDefault;
     /// <summary>
     /// A new command replaces this one for every statement, so after execute it refers to the last
     /// CREATE TABLE.
     /// </summary>
     protected ReadWriteCommand RGZ;
     public event ReorganizationMessageEventHandler messageHandler;

     /// <summary>
     /// The handler is stored straight into the event's field, so it receives every message from
     /// construction on. Initialize must run here because executePrivate reads resourceManager
     /// without checking it.
     /// </summary>
     public gxrgza(DataStore ds, ReorganizationMessageEventHandler messageHandler)
     {
       dsDefault = ds;
       this.messageHandler = messageHandler;
       connDefault = dsDefault.GetReadWriteConnection();
       Initialize();
     }

     /// <summary>
     /// Raises the event synchronously with this object as sender. With no handler the message is
     /// dropped.
     /// </summary>
     public void AddMsg(string message)
     {
       if (messageHandler != null)
        messageHandler(this, new ReorganizationMessageEventArgs(message));
     }
	
    public  void execute()
     {
			executePrivate();
     }

     /// <summary>
     /// There is no try/catch. An exception from any resource lookup or statement stops execution
     /// at that point, so later tables are not locked, dropped or recreated and Cleanup is not
     /// reached.
     /// </summary>
     private void executePrivate()
     {
       // Each progress line formats a resource string with the invariant culture. Here the phase
       // number "1" is the argument, and the next messages name each table in turn.
       AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzlcktb"), new object[] {"1" }));
       AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgztbllck"), new object[] {"Application" }));
       // All eight locks are requested before any drop, in the order Application, Permission,
       // PermissionType, Role, RolePermission, RoleUser, User, Version.
       cmdBuffer=" LOCK TABLE Application IN EXCLUSIVE MODE ";
        RGZ = connDefault.GetNewCommand(cmdBuffer, false);
			// In ADO.NET a CommandTimeout of 0 means no limit, so a statement that must wait for
			// other sessions keeps waiting instead of timing out.
			RGZ.IDbCommand.CommandTimeout=0;
			// Lock commands replace the mask with SuppressAll plus WarnDuplicate and WarnNoData.
			// Drops only add WarnNoData to the command's own mask, and creates leave it unchanged,
			// so the three kinds of statement run under different masks.
			RGZ.ErrorMask=ErrorMask.SuppressAll|ErrorMask.WarnDuplicate|ErrorMask.WarnNoData;
			RGZ.ExecuteStmt();
       AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgztbllck"), new object[] {"Permission" }));
       cmdBuffer=" LOCK TABLE Permission IN EXCLUSIVE MODE ";
        RGZ = connDefault.GetNewCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout=0;
			RGZ.ErrorMask=ErrorMask.SuppressAll|ErrorMask.WarnDuplicate|ErrorMask.WarnNoData;
			RGZ.ExecuteStmt();
       AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgztbllck"), new object[] {"PermissionType" }));
       cmdBuffer=" LOCK TABLE PermissionType IN EXCLUSIVE MODE ";
        RGZ = connDefault.GetNewCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout=0;
			RGZ.ErrorMask=ErrorMask.SuppressAll|ErrorMask.WarnDuplicate|ErrorMask.WarnNoData;
			RGZ.ExecuteStmt();
       AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgztbllck"), new object[] {"Role" }));
       cmdBuffer=" LOCK TABLE Role IN EXCLUSIVE MODE ";
        RGZ = connDefault.GetNewCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout=0;
			RGZ.ErrorMask=ErrorMask.SuppressAll|ErrorMask.WarnDuplicate|ErrorMask.WarnNoData;
			RGZ.ExecuteStmt();
       AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgztbllck"), new object[] {"RolePermission" }));
       cmdBuffer=" LOCK TABLE RolePermission IN EXCLUSIVE MODE ";
        RGZ = connDefault.GetNewCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout=0;
			RGZ.ErrorMask=ErrorMask.SuppressAll|ErrorMask.WarnDuplicate|ErrorMask.WarnNoData;
			RGZ.ExecuteStmt();
       AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgztbllck"), new object[] {"RoleUser" }));
       cmdBuffer=" LOCK TABLE RoleUser IN EXCLUSIVE MODE ";
        RGZ = connDefault.GetNewCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout=0;
			RGZ.ErrorMask=ErrorMask.SuppressAll|ErrorMask.WarnDuplicate|ErrorMask.WarnNoData;
			RGZ.ExecuteStmt();
       AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgztbllck"), new object[] {"User" }));
       cmdBuffer=" LOCK TABLE User IN EXCLUSIVE MODE ";
        RGZ = connDefault.GetNewCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout=0;
			RGZ.ErrorMask=ErrorMask.SuppressAll|ErrorMask.WarnDuplicate|ErrorMask.WarnNoData;
			RGZ.ExecuteStmt();
       AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgztbllck"), new object[] {"Version" }));
       cmdBuffer=" LOCK TABLE Version IN EXCLUSIVE MODE ";
        RGZ = connDefault.GetNewCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout=0;
			RGZ.ErrorMask=ErrorMask.SuppressAll|ErrorMask.WarnDuplicate|ErrorMask.WarnNoData;
			RGZ.ExecuteStmt();
       // Phase 2 only reports each table, in the same order as the locks. No statement is executed
       // for it.
       AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzdic"), new object[] {"2" }));
       AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzd1c"), new object[] {"Application" }));
       AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzd1c"), new object[] {"Permission" }));
       AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzd1c"), new object[] {"PermissionType" }));
       AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzd1c"), new object[] {"Role" }));
       AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzd1c"), new object[] {"RolePermission" }));
       AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzd1c"), new object[] {"RoleUser" }));
       AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzd1c"), new object[] {"User" }));
       AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzd1c"), new object[] {"Version" }));
       // Phase 3 announces each table with the table name and an empty string as the two format
       // arguments, then drops and recreates it.
       AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzctnt"), new object[] {"3" }));
       AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("filecrea"), new object[] {"Application", "" }));
       // The drop comes first so the following CREATE TABLE does not meet a table of the same
       // name. Any rows in it are discarded.
       cmdBuffer=" DROP TABLE Application ";
        RGZ = connDefault.GetNewCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout=0;
			// ORs WarnNoData into whatever mask GetNewCommand gave this command.
			RGZ.ErrorMask=RGZ.ErrorMask|ErrorMask.WarnNoData;
			RGZ.ExecuteStmt();
       // The create runs with the command's default mask. ApplicationId is a supplied VARCHAR key
       // and is not generated.
       cmdBuffer=" CREATE TABLE Application "+
       "(ApplicationId VARCHAR(50) NOT null , "+
       "ApplicationDescription VARCHAR(128) NOT null , "+
       "PRIMARY KEY(ApplicationId)) "+
       " ";
        RGZ = connDefault.GetNewCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout=0;
			RGZ.ExecuteStmt();
       AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("filecrea"), new object[] {"Permission", "" }));
       cmdBuffer=" DROP TABLE Permission ";
        RGZ = connDefault.GetNewCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout=0;
			RGZ.ErrorMask=RGZ.ErrorMask|ErrorMask.WarnNoData;
			RGZ.ExecuteStmt();
       // GENERATED BY DEFAULT lets an insert supply PermissionId explicitly. When it is omitted,
       // DB2 assigns 1, 2, 3 and so on. ApplicationId and PermissionTypeId are plain columns with
       // no foreign key declared.
       cmdBuffer=" CREATE TABLE Permission "+
       "(PermissionId INTEGER NOT null  GENERATED BY DEFAULT AS IDENTITY (START "+
       "WITH 1, INCREMENT BY 1), "+
       "PermissionName VARCHAR(255) NOT null , "+
       "ApplicationId VARCHAR(50) NOT null , "+
       "PermissionDescription VARCHAR(128) NOT null , "+
       "PermissionTypeId INTEGER NOT null , "+
       "VallevanObjectName VARCHAR(255) , "+
       "PRIMARY KEY(PermissionId)) "+
       " ";
        RGZ = connDefault.GetNewCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout=0;
			RGZ.ExecuteStmt();
       AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("filecrea"), new object[] {"PermissionType", "" }));
       cmdBuffer=" DROP TABLE PermissionType ";
        RGZ = connDefault.GetNewCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout=0;
			RGZ.ErrorMask=RGZ.ErrorMask|ErrorMask.WarnNoData;
			RGZ.ExecuteStmt();
       // PermissionTypeId uses the same identity rule, starting at 1 and rising by 1.
       cmdBuffer=" CREATE TABLE PermissionType "+
       "(PermissionTypeId INTEGER NOT null  GENERATED BY DEFAULT AS IDENTITY "+
       "(START WITH 1, INCREMENT BY 1), "+
       "PermissionTypeDescription VARCHAR(50) NOT null , "+
       "PermissionScope INTEGER NOT null , "+
       "PRIMARY KEY(PermissionTypeId)) "+
       " ";
        RGZ = connDefault.GetNewCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout=0;
			RGZ.ExecuteStmt();
       AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("filecrea"), new object[] {"Role", "" }));
       cmdBuffer=" DROP TABLE Role ";
        RGZ = connDefault.GetNewCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout=0;
			RGZ.ErrorMask=RGZ.ErrorMask|ErrorMask.WarnNoData;
			RGZ.ExecuteStmt();
       // RoleIsAdministrator is a one-digit NUMERIC and may not be null, so inserts must provide
       // it.
       cmdBuffer=" CREATE TABLE Role "+
       "(RoleId INTEGER NOT null  GENERATED BY DEFAULT AS IDENTITY (START WITH 1, "+
       "INCREMENT BY 1), "+
       "RoleName VARCHAR(255) NOT null , "+
       "RoleDescription VARCHAR(128) NOT null , "+
       "RoleIsAdministrator NUMERIC(1) NOT null , "+
       "PRIMARY KEY(RoleId)) "+
       " ";
        RGZ = connDefault.GetNewCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout=0;
			RGZ.ExecuteStmt();
       AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("filecrea"), new object[] {"RolePermission", "" }));
       cmdBuffer=" DROP TABLE RolePermission ";
        RGZ = connDefault.GetNewCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout=0;
			RGZ.ErrorMask=RGZ.ErrorMask|ErrorMask.WarnNoData;
			RGZ.ExecuteStmt();
       // The composite key allows each RoleId and PermissionId pair only once. Neither column
       // references another table, so the database does not reject ids that have no matching row.
       cmdBuffer=" CREATE TABLE RolePermission "+
       "(RoleId INTEGER NOT null , "+
       "PermissionId INTEGER NOT null , "+
       "PRIMARY KEY(RoleId, "+
       "PermissionId)) "+
       " ";
        RGZ = connDefault.GetNewCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout=0;
			RGZ.ExecuteStmt();
       AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("filecrea"), new object[] {"RoleUser", "" }));
       cmdBuffer=" DROP TABLE RoleUser ";
        RGZ = connDefault.GetNewCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout=0;
			RGZ.ErrorMask=RGZ.ErrorMask|ErrorMask.WarnNoData;
			RGZ.ExecuteStmt();
       // Same shape as RolePermission: each RoleId and UserId pair may appear only once.
       cmdBuffer=" CREATE TABLE RoleUser "+
       "(RoleId INTEGER NOT null , "+
       "UserId INTEGER NOT null , "+
       "PRIMARY KEY(RoleId, "+
       "UserId)) "+
       " ";
        RGZ = connDefault.GetNewCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout=0;
			RGZ.ExecuteStmt();
       AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("filecrea"), new object[] {"User", "" }));
       cmdBuffer=" DROP TABLE User ";
        RGZ = connDefault.GetNewCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout=0;
			RGZ.ErrorMask=RGZ.ErrorMask|ErrorMask.WarnNoData;
			RGZ.ExecuteStmt();
       // UserPassword and UserPasswordAnswer are BLOBs of up to 2 GB declared NOT LOGGED, so DB2
       // does not write their changes to the recovery log. All five TIMESTAMP columns are NOT
       // NULL, so an insert must supply every date. UserFullName, UserComment, UserEmail,
       // UserPasswordQuestion and UserPasswordAnswer may be null.
       cmdBuffer=" CREATE TABLE User "+
       "(UserId INTEGER NOT null  GENERATED BY DEFAULT AS IDENTITY (START WITH 1, "+
       "INCREMENT BY 1), "+
       "UserName VARCHAR(255) NOT null , "+
       "UserFullName VARCHAR(128) , "+
       "UserPassword BLOB( 2G) NOT LOGGED NOT null , "+
       "UserCanLogin NUMERIC(1) NOT null , "+
       "UserComment CLOB(5) , "+
       "UserCreationDate TIMESTAMP NOT null , "+
       "UserEmail VARCHAR(256) , "+
       "UserIsApproved NUMERIC(1) NOT null , "+
       "UserLastActivityDate TIMESTAMP NOT null , "+
       "UserLastLockoutDate TIMESTAMP NOT null , "+
       "UserLastLoginDate TIMESTAMP NOT null , "+
       "UserPasswordQuestion VARCHAR(255) , "+
       "UserPasswordAnswer BLOB( 2G) NOT LOGGED , "+
       "UserLastPasswordChangedDate TIMESTAMP NOT null , "+
       "PRIMARY KEY(UserId)) "+
       " ";
        RGZ = connDefault.GetNewCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout=0;
			RGZ.ExecuteStmt();
       AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("filecrea"), new object[] {"Version", "" }));
       cmdBuffer=" DROP TABLE Version ";
        RGZ = connDefault.GetNewCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout=0;
			RGZ.ErrorMask=RGZ.ErrorMask|ErrorMask.WarnNoData;
			RGZ.ExecuteStmt();
       // The primary key lets each VersionNumber appear once. Like every table here, it is empty
       // after this step.
       cmdBuffer=" CREATE TABLE Version "+
       "(VersionNumber INTEGER NOT null , "+
       "PRIMARY KEY(VersionNumber)) "+
       " ";
        RGZ = connDefault.GetNewCommand(cmdBuffer, false);
			RGZ.IDbCommand.CommandTimeout=0;
			RGZ.ExecuteStmt();
			// Cleanup has no body, so nothing is released after the last statement.
			Cleanup();
     }

     protected void Cleanup()
     {
     }

     /// <summary>
     /// Loads the shared resource manager that every AddMsg text comes from, plus a
     /// "Vallevan.Tables" resource set from this assembly.
     /// </summary>
     public void Initialize()
     {
			resourceManager = Vallevan.Utils.ResourceManager.Instance;
			resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", System.Reflection.Assembly.GetExecutingAssembly());
			cmdBuffer=""
			;
     }
  }
}
