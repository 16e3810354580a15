/*
 * Rebuilds the indexes and foreign-key constraints on the Permission, RolePermission, RoleUser,
 * Role and "User" tables over the shared connection, sending progress messages to the handler
 * passed in. Each index is dropped, ignoring a not-found error, and then created. Each pair of
 * foreign keys has both constraints dropped the same way before both are added back, so the
 * statements can run whether or not the objects exist yet. cmdBuffer holds the statement text and
 * RGZ the command built from it, and both are rewritten before every statement.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Globalization;
using Vallevan.Data;
using Vallevan.Utils;
using Vallevan.Reorganization;
using Vallevan.EnterpriseLibrary.Security.Database;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle.Reorg {
    /// <summary>
    /// gxrgzc.
    /// </summary>
    public class gxrgzc {
		/// <summary>
		/// messageHandlerEvent
		/// </summary>
		public event ReorganizationMessageEventHandler messageHandler {
			add {
				this._messageHandlerEvent += value;
			}
			remove {
				this._messageHandlerEvent -= value;
			}
		}  

        /// <summary>
        /// Holds the handler given to the constructor plus any added through messageHandler. It is
        /// null when there is none, which AddMsg checks.
        /// </summary>
        private ReorganizationMessageEventHandler _messageHandlerEvent;

        /// <summary>
        /// cmdBuffer.
        /// </summary>
        protected string cmdBuffer;

        /// <summary>
        /// dsDefault.
        /// </summary>
        protected Vallevan.Data.DataStore dsDefault;

        /// <summary>
        /// resourceManager.
        /// </summary>
        protected System.Resources.ResourceManager resourceManager;

        /// <summary>
        /// resourceManagerTables.
        /// </summary>
        protected System.Resources.ResourceManager resourceManagerTables;

        /// <summary>
        /// connDefault.
        /// </summary>
        protected Vallevan.Data.ReadWriteConnection connDefault;

        /// <summary>
        /// RGZ.
        /// </summary>
        protected Vallevan.Data.ReadWriteCommand RGZ;

		/// <summary>
		/// gxrgzc constructor
		/// </summary>
		/// <param name="ds">ds</param>
		/// <param name="messageHandler">messageHandler</param>
        public gxrgzc(Vallevan.Data.DataStore ds,
                 ReorganizationMessageEventHandler messageHandler) {
            this.dsDefault=ds;
            this._messageHandlerEvent = messageHandler;
            // Every statement in executePrivate runs on this connection, which is the one the
            // caller commits after all steps finish.
            this.connDefault=dsDefault.GetReadWriteConnection();
            // Sets resourceManager, which every message in executePrivate reads, so it must run
            // before execute.
            Initialize();
        }

		/// <summary>
		/// AddMsg.
		/// </summary>
		/// <param name="message">message.</param>
        public void AddMsg(string message){
            // The null check lets the step run with no handler, in which case messages are simply
            // dropped.
            if (_messageHandlerEvent != null)
                _messageHandlerEvent(this, new ReorganizationMessageEventArgs(message));
        }

		/// <summary>
		/// execute.
		/// </summary>
        public void execute() {

            executePrivate();
            
            
        }

        /// <remarks>
        /// executePrivate.
        /// </remarks>
        private void executePrivate() {

// The string array serves as the format argument array, so {0} in the text for key rgzrnmtbl
// becomes "6". A missing key makes GetString return null and String.Format throw
// ArgumentNullException.
AddMsg(String.Format(CultureInfo.InvariantCulture,resourceManager.GetString("rgzrnmtbl"),new string[]{"6"}));
AddMsg(String.Format(CultureInfo.InvariantCulture,resourceManager.GetString("rgzbldidx"),new string[]{"7"}));
// Each creaindx message names one index. For some names, such as IApplication and IPermission,
// only the message is sent and no statement follows.
AddMsg(String.Format(CultureInfo.InvariantCulture,resourceManager.GetString("creaindx"),new string[]{"IApplication"}));
AddMsg(String.Format(CultureInfo.InvariantCulture,resourceManager.GetString("creaindx"),new string[]{"IPermission"}));
AddMsg(String.Format(CultureInfo.InvariantCulture,resourceManager.GetString("creaindx"),new string[]{"IPermissionApplication"}));
// The drop comes first so the create below does not fail when the index survives from an earlier
// run.
cmdBuffer = 
" DROP INDEX IPermissionApplication "
;RGZ = connDefault.GetCommand(cmdBuffer,false);
// In ADO.NET a CommandTimeout of 0 means no time limit, so a long index build on a large table is
// not cut off.
RGZ.IDbCommand.CommandTimeout = 0;
// ignoreNotFound lets the drop pass on a schema where the index is absent. The create statements
// do not set this mask.
RGZ.ErrorMask |= ErrorMask.ignoreNotFound;
RGZ.ExecuteStmt();
// Unique on the pair (ApplicationId, PermissionName), so the create fails if existing Permission
// rows repeat a pair.
cmdBuffer = 
" CREATE UNIQUE INDEX IPermissionApplication ON Permission (ApplicationId ,PermissionName ) "
;
RGZ = connDefault.GetCommand(cmdBuffer,false);
RGZ.IDbCommand.CommandTimeout = 0;
RGZ.ExecuteStmt();
AddMsg(String.Format(CultureInfo.InvariantCulture,resourceManager.GetString("creaindx"),new string[]{"IPermission1"}));
cmdBuffer = 
" DROP INDEX IPermission1 "
;RGZ = connDefault.GetCommand(cmdBuffer,false);
RGZ.IDbCommand.CommandTimeout = 0;
RGZ.ErrorMask |= ErrorMask.ignoreNotFound;
RGZ.ExecuteStmt();
// Non-unique, so many Permission rows may share a PermissionTypeId.
cmdBuffer = 
" CREATE INDEX IPermission1 ON Permission (PermissionTypeId ) "
;
RGZ = connDefault.GetCommand(cmdBuffer,false);
RGZ.IDbCommand.CommandTimeout = 0;
RGZ.ExecuteStmt();
// Both Permission constraints are dropped before either is added back, and each drop ignores
// not-found just as the index drops do.
cmdBuffer = 
" ALTER TABLE Permission DROP CONSTRAINT IPermission1 "
;
RGZ = connDefault.GetCommand(cmdBuffer,false);
RGZ.IDbCommand.CommandTimeout = 0;
RGZ.ErrorMask |= ErrorMask.ignoreNotFound;
RGZ.ExecuteStmt();
cmdBuffer = 
" ALTER TABLE Permission DROP CONSTRAINT IPermission2 "
;
RGZ = connDefault.GetCommand(cmdBuffer,false);
RGZ.IDbCommand.CommandTimeout = 0;
RGZ.ErrorMask |= ErrorMask.ignoreNotFound;
RGZ.ExecuteStmt();
// Adding a foreign key checks existing rows, so a Permission row whose PermissionTypeId has no
// match in PermissionType makes this statement fail.
cmdBuffer = 
" ALTER TABLE Permission ADD CONSTRAINT IPermission1 FOREIGN KEY (PermissionTypeId) REFERENCES PermissionType (PermissionTypeId) "
;
RGZ = connDefault.GetCommand(cmdBuffer,false);
RGZ.IDbCommand.CommandTimeout = 0;
RGZ.ExecuteStmt();
cmdBuffer = 
" ALTER TABLE Permission ADD CONSTRAINT IPermission2 FOREIGN KEY (ApplicationId) REFERENCES Application (ApplicationId) "
;
RGZ = connDefault.GetCommand(cmdBuffer,false);
RGZ.IDbCommand.CommandTimeout = 0;
RGZ.ExecuteStmt();
// Only messages are sent for IPermissionType and IRole.
AddMsg(String.Format(CultureInfo.InvariantCulture,resourceManager.GetString("creaindx"),new string[]{"IPermissionType"}));
AddMsg(String.Format(CultureInfo.InvariantCulture,resourceManager.GetString("creaindx"),new string[]{"IRole"}));
AddMsg(String.Format(CultureInfo.InvariantCulture,resourceManager.GetString("creaindx"),new string[]{"IRoleName"}));
cmdBuffer = 
" DROP INDEX IRoleName "
;RGZ = connDefault.GetCommand(cmdBuffer,false);
RGZ.IDbCommand.CommandTimeout = 0;
RGZ.ErrorMask |= ErrorMask.ignoreNotFound;
RGZ.ExecuteStmt();
// Unique on RoleName, so two roles cannot share a name.
cmdBuffer = 
" CREATE UNIQUE INDEX IRoleName ON Role (RoleName ) "
;
RGZ = connDefault.GetCommand(cmdBuffer,false);
RGZ.IDbCommand.CommandTimeout = 0;
RGZ.ExecuteStmt();
AddMsg(String.Format(CultureInfo.InvariantCulture,resourceManager.GetString("creaindx"),new string[]{"IRolePermission"}));
AddMsg(String.Format(CultureInfo.InvariantCulture,resourceManager.GetString("creaindx"),new string[]{"IRolePermission1"}));
cmdBuffer = 
" DROP INDEX IRolePermission1 "
;RGZ = connDefault.GetCommand(cmdBuffer,false);
RGZ.IDbCommand.CommandTimeout = 0;
RGZ.ErrorMask |= ErrorMask.ignoreNotFound;
RGZ.ExecuteStmt();
// Non-unique index on RolePermission.PermissionId, built before the foreign keys on that table are
// rebuilt.
cmdBuffer = 
" CREATE INDEX IRolePermission1 ON RolePermission (PermissionId ) "
;
RGZ = connDefault.GetCommand(cmdBuffer,false);
RGZ.IDbCommand.CommandTimeout = 0;
RGZ.ExecuteStmt();
cmdBuffer = 
" ALTER TABLE RolePermission DROP CONSTRAINT IRolePermission1 "
;
RGZ = connDefault.GetCommand(cmdBuffer,false);
RGZ.IDbCommand.CommandTimeout = 0;
RGZ.ErrorMask |= ErrorMask.ignoreNotFound;
RGZ.ExecuteStmt();
cmdBuffer = 
" ALTER TABLE RolePermission DROP CONSTRAINT IRolePermission2 "
;
RGZ = connDefault.GetCommand(cmdBuffer,false);
RGZ.IDbCommand.CommandTimeout = 0;
RGZ.ErrorMask |= ErrorMask.ignoreNotFound;
RGZ.ExecuteStmt();
// These keys reference Permission and Role by their ids, so the referenced tables and columns must
// already exist when this runs.
cmdBuffer = 
" ALTER TABLE RolePermission ADD CONSTRAINT IRolePermission1 FOREIGN KEY (PermissionId) REFERENCES Permission (PermissionId) "
;
RGZ = connDefault.GetCommand(cmdBuffer,false);
RGZ.IDbCommand.CommandTimeout = 0;
RGZ.ExecuteStmt();
cmdBuffer = 
" ALTER TABLE RolePermission ADD CONSTRAINT IRolePermission2 FOREIGN KEY (RoleId) REFERENCES Role (RoleId) "
;
RGZ = connDefault.GetCommand(cmdBuffer,false);
RGZ.IDbCommand.CommandTimeout = 0;
RGZ.ExecuteStmt();
// Only a message is sent for IRoleUser. IRoleUser1 gets the drop-and-create treatment below.
AddMsg(String.Format(CultureInfo.InvariantCulture,resourceManager.GetString("creaindx"),new string[]{"IRoleUser"}));
AddMsg(String.Format(CultureInfo.InvariantCulture,resourceManager.GetString("creaindx"),new string[]{"IRoleUser1"}));
cmdBuffer = 
" DROP INDEX IRoleUser1 "
;RGZ = connDefault.GetCommand(cmdBuffer,false);
RGZ.IDbCommand.CommandTimeout = 0;
RGZ.ErrorMask |= ErrorMask.ignoreNotFound;
RGZ.ExecuteStmt();
cmdBuffer = 
" CREATE INDEX IRoleUser1 ON RoleUser (UserId ) "
;
RGZ = connDefault.GetCommand(cmdBuffer,false);
RGZ.IDbCommand.CommandTimeout = 0;
RGZ.ExecuteStmt();
cmdBuffer = 
" ALTER TABLE RoleUser DROP CONSTRAINT IRoleUser1 "
;
RGZ = connDefault.GetCommand(cmdBuffer,false);
RGZ.IDbCommand.CommandTimeout = 0;
RGZ.ErrorMask |= ErrorMask.ignoreNotFound;
RGZ.ExecuteStmt();
cmdBuffer = 
" ALTER TABLE RoleUser DROP CONSTRAINT IRoleUser2 "
;
RGZ = connDefault.GetCommand(cmdBuffer,false);
RGZ.IDbCommand.CommandTimeout = 0;
RGZ.ErrorMask |= ErrorMask.ignoreNotFound;
RGZ.ExecuteStmt();
// "User" is quoted because USER is reserved in Oracle. Quoting also makes the name case-sensitive,
// so it matches only a table named exactly User.
cmdBuffer = 
" ALTER TABLE RoleUser ADD CONSTRAINT IRoleUser1 FOREIGN KEY (UserId) REFERENCES \"User\" (UserId) "
;
RGZ = connDefault.GetCommand(cmdBuffer,false);
RGZ.IDbCommand.CommandTimeout = 0;
RGZ.ExecuteStmt();
cmdBuffer = 
" ALTER TABLE RoleUser ADD CONSTRAINT IRoleUser2 FOREIGN KEY (RoleId) REFERENCES Role (RoleId) "
;
RGZ = connDefault.GetCommand(cmdBuffer,false);
RGZ.IDbCommand.CommandTimeout = 0;
RGZ.ExecuteStmt();
AddMsg(String.Format(CultureInfo.InvariantCulture,resourceManager.GetString("creaindx"),new string[]{"IUser"}));
AddMsg(String.Format(CultureInfo.InvariantCulture,resourceManager.GetString("creaindx"),new string[]{"IUserName"}));
cmdBuffer = 
" DROP INDEX IUserName "
;RGZ = connDefault.GetCommand(cmdBuffer,false);
RGZ.IDbCommand.CommandTimeout = 0;
RGZ.ErrorMask |= ErrorMask.ignoreNotFound;
RGZ.ExecuteStmt();
// Unique on UserName, so the create fails if existing users repeat a name.
cmdBuffer = 
" CREATE UNIQUE INDEX IUserName ON \"User\" (UserName ) "
;
RGZ = connDefault.GetCommand(cmdBuffer,false);
RGZ.IDbCommand.CommandTimeout = 0;
RGZ.ExecuteStmt();
AddMsg(String.Format(CultureInfo.InvariantCulture,resourceManager.GetString("creaindx"),new string[]{"IUserEmail"}));
cmdBuffer = 
" DROP INDEX IUserEmail "
;RGZ = connDefault.GetCommand(cmdBuffer,false);
RGZ.IDbCommand.CommandTimeout = 0;
RGZ.ErrorMask |= ErrorMask.ignoreNotFound;
RGZ.ExecuteStmt();
// Non-unique, so several users may share an email.
cmdBuffer = 
" CREATE INDEX IUserEmail ON \"User\" (UserEmail ) "
;
RGZ = connDefault.GetCommand(cmdBuffer,false);
RGZ.IDbCommand.CommandTimeout = 0;
RGZ.ExecuteStmt();
// Only a message is sent for IVersion, and no statement follows.
AddMsg(String.Format(CultureInfo.InvariantCulture,resourceManager.GetString("creaindx"),new string[]{"IVersion"}));

// Final message with argument "8". No statement follows it before Cleanup.
AddMsg(String.Format(CultureInfo.InvariantCulture,resourceManager.GetString("rgzdroptbl"),new string[]{"8"}));


// Cleanup has an empty body, so this call does nothing.
Cleanup();
            
        }

        /// <remarks>
        /// Cleanup.
        /// </remarks>
        protected void Cleanup() {
            
        }

        /// <remarks>
        /// Initialize.
        /// </remarks>
        public void Initialize() {

	resourceManager = Vallevan.Utils.ResourceManager.Instance;

	            // Built per instance to look up resources named Vallevan.Tables in the executing
	            // assembly.
	            resourceManagerTables = new System.Resources.ResourceManager(
                    "Vallevan.Tables",
                    Assembly.GetExecutingAssembly());

// Starts empty. executePrivate overwrites it before each statement.
cmdBuffer = "";
        }

    }
}
