/*
 * Reports progress and then runs a fixed series of MySQL DDL statements on the data store's
 * read-write connection. For Permission, Role, RolePermission, RoleUser and User it drops and
 * recreates named indexes, and for three of these tables it drops and re-adds both foreign keys.
 * Each statement is placed in cmdBuffer, turned into a command held in RGZ, given a zero timeout
 * and executed. The constructor stores the store and connection and calls Initialize, which sets
 * the resource manager that executePrivate reads its message templates from.
 */
using System ;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.Reflection;
using System.Resources;
using Vallevan;
using Vallevan.Data;
using Vallevan.Reorganization;


namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL.Reorg
{

	/// <summary>
	/// gxrgzc / Add Indexes
	/// </summary>
public class gxrgzc
{
        /// <summary>
        /// Event with reorganization messages
        /// </summary>
	public event ReorganizationMessageEventHandler messageHandler;

	
	// Local Variables
	protected string cmdBuffer;
	
	/// <summary>
	/// Process Variables
	/// </summary>
        protected ReadWriteCommand			RGZ;
	
	/// <summary>
	/// Constructor
	/// </summary>
	public gxrgzc (DataStore ds, ReorganizationMessageEventHandler messageHandler)
	{
		// The store is dereferenced on the next line but one, so a null ds fails inside the
		// constructor.
		dsDefault = ds;
		this.messageHandler = messageHandler;
		connDefault = this.dsDefault.GetReadWriteConnection();
		// Initialize has to run here because every AddMsg call in executePrivate formats a
		// template from resourceManager.
		Initialize();
	}
	/// <summary>
	/// Function to Trigger Events
	/// </summary>
    public void AddMsg (string message)
    {
		// Without a subscriber the messages are dropped, but the SQL below still runs.
		if (messageHandler != null)
            messageHandler (this, new ReorganizationMessageEventArgs(message));
    }
	
	/// <summary>
	/// Execute Flow Overrider
	/// </summary>
    public void execute ()
	{
		// This is the only public way in; it forwards straight to executePrivate.
		executePrivate();
	}


	/// <summary>
	/// Clean manually allocated objects
	/// </summary>
	protected void Cleanup ()
	{
	}
	
	/// <summary>
	/// Initialize the resource managers
	/// </summary>
	public void Initialize()
   	{
		resourceManager = Vallevan.Utils.ResourceManager.Instance;
		// The step itself never uses this manager; only resourceManager is read.
		resourceManagerTables = (ResourceManager)(new ResourceManager("Vallevan.Tables", Assembly.GetExecutingAssembly()));
		// cmdBuffer stays empty until the first statement is assigned.
		cmdBuffer = "";
	}
	// PRIVATE IMPLEMENTATION

	/// <summary>
	/// gxrgzc/ Add Indexes logic
	/// </summary>
	private void executePrivate()
	{
		// The "6" and "7" are step numbers put into the templates. InvariantCulture keeps the
		// formatting the same on any machine locale.
		AddMsg(string.Format(CultureInfo.InvariantCulture,resourceManager.GetString("rgzrnmtbl"),"6"));
		AddMsg(string.Format(CultureInfo.InvariantCulture,resourceManager.GetString("rgzbldidx"),"7"));
		// IApplication and IPermission get a message only; IPermissionApplication is the first
		// name in this run with SQL behind it.
		AddMsg(string.Format(CultureInfo.InvariantCulture,resourceManager.GetString("creaindx"),"IApplication"));
		AddMsg(string.Format(CultureInfo.InvariantCulture,resourceManager.GetString("creaindx"),"IPermission"));
		AddMsg(string.Format(CultureInfo.InvariantCulture,resourceManager.GetString("creaindx"),"IPermissionApplication"));
 // The drop comes before the create so that the create can reuse the existing index name.
 cmdBuffer = " DROP INDEX `IPermissionApplication` ON `Permission` " ; 
     RGZ = connDefault.GetCommand(cmdBuffer,false);
	// In ADO.NET a CommandTimeout of 0 means the command waits with no time limit, which matters
	// for index builds on large tables.
	RGZ.IDbCommand.CommandTimeout = 0;
	// Only the DROP statements OR in MASK_REORG. The CREATE and ADD CONSTRAINT commands keep the
	// mask that GetCommand returns.
	RGZ.ErrorMask |= ErrorMask.MASK_REORG;
     RGZ.ExecuteStmt();
 // A unique index on (ApplicationId, PermissionName) fails if existing rows hold a duplicate pair.
 cmdBuffer = " CREATE UNIQUE INDEX `IPermissionApplication` ON `Permission` (`ApplicationId` ,`PermissionName` ) " ; 
     RGZ = connDefault.GetCommand(cmdBuffer,false);
	RGZ.IDbCommand.CommandTimeout = 0;
     RGZ.ExecuteStmt();
		AddMsg(string.Format(CultureInfo.InvariantCulture,resourceManager.GetString("creaindx"),"IPermission1"));
 cmdBuffer = " DROP INDEX `IPermission1` ON `Permission` " ; 
     RGZ = connDefault.GetCommand(cmdBuffer,false);
	RGZ.IDbCommand.CommandTimeout = 0;
	RGZ.ErrorMask |= ErrorMask.MASK_REORG;
     RGZ.ExecuteStmt();
 cmdBuffer = " CREATE INDEX `IPermission1` ON `Permission` (`PermissionTypeId` ) " ; 
     RGZ = connDefault.GetCommand(cmdBuffer,false);
	RGZ.IDbCommand.CommandTimeout = 0;
     RGZ.ExecuteStmt();
 // Both foreign keys are dropped before either is re-added, because ADD CONSTRAINT with a name
 // that is still in use is rejected.
 cmdBuffer = " ALTER TABLE `Permission` DROP FOREIGN KEY IPermission1 " ; 
     RGZ = connDefault.GetCommand(cmdBuffer,false);
	RGZ.IDbCommand.CommandTimeout = 0;
	RGZ.ErrorMask |= ErrorMask.MASK_REORG;
     RGZ.ExecuteStmt();
 cmdBuffer = " ALTER TABLE `Permission` DROP FOREIGN KEY IPermission2 " ; 
     RGZ = connDefault.GetCommand(cmdBuffer,false);
	RGZ.IDbCommand.CommandTimeout = 0;
	RGZ.ErrorMask |= ErrorMask.MASK_REORG;
     RGZ.ExecuteStmt();
 // Re-adding the key checks existing rows, so a PermissionTypeId with no PermissionType row makes
 // this statement fail.
 cmdBuffer = " ALTER TABLE `Permission` ADD CONSTRAINT IPermission1 FOREIGN KEY (`PermissionTypeId`) REFERENCES `PermissionType` (`PermissionTypeId`) " ; 
     RGZ = connDefault.GetCommand(cmdBuffer,false);
	RGZ.IDbCommand.CommandTimeout = 0;
     RGZ.ExecuteStmt();
 cmdBuffer = " ALTER TABLE `Permission` ADD CONSTRAINT IPermission2 FOREIGN KEY (`ApplicationId`) REFERENCES `Application` (`ApplicationId`) " ; 
     RGZ = connDefault.GetCommand(cmdBuffer,false);
	RGZ.IDbCommand.CommandTimeout = 0;
     RGZ.ExecuteStmt();
		// IPermissionType and IRole are reported without any SQL.
		AddMsg(string.Format(CultureInfo.InvariantCulture,resourceManager.GetString("creaindx"),"IPermissionType"));
		AddMsg(string.Format(CultureInfo.InvariantCulture,resourceManager.GetString("creaindx"),"IRole"));
		AddMsg(string.Format(CultureInfo.InvariantCulture,resourceManager.GetString("creaindx"),"IRoleName"));
 cmdBuffer = " DROP INDEX `IRoleName` ON `Role` " ; 
     RGZ = connDefault.GetCommand(cmdBuffer,false);
	RGZ.IDbCommand.CommandTimeout = 0;
	RGZ.ErrorMask |= ErrorMask.MASK_REORG;
     RGZ.ExecuteStmt();
 // A unique index on RoleName fails if two roles already share a name.
 cmdBuffer = " CREATE UNIQUE INDEX `IRoleName` ON `Role` (`RoleName` ) " ; 
     RGZ = connDefault.GetCommand(cmdBuffer,false);
	RGZ.IDbCommand.CommandTimeout = 0;
     RGZ.ExecuteStmt();
		AddMsg(string.Format(CultureInfo.InvariantCulture,resourceManager.GetString("creaindx"),"IRolePermission"));
		AddMsg(string.Format(CultureInfo.InvariantCulture,resourceManager.GetString("creaindx"),"IRolePermission1"));
 // RolePermission follows the same pattern: recreate the index on PermissionId, drop both keys,
 // then re-add them against Permission and Role.
 cmdBuffer = " DROP INDEX `IRolePermission1` ON `RolePermission` " ; 
     RGZ = connDefault.GetCommand(cmdBuffer,false);
	RGZ.IDbCommand.CommandTimeout = 0;
	RGZ.ErrorMask |= ErrorMask.MASK_REORG;
     RGZ.ExecuteStmt();
 cmdBuffer = " CREATE INDEX `IRolePermission1` ON `RolePermission` (`PermissionId` ) " ; 
     RGZ = connDefault.GetCommand(cmdBuffer,false);
	RGZ.IDbCommand.CommandTimeout = 0;
     RGZ.ExecuteStmt();
 cmdBuffer = " ALTER TABLE `RolePermission` DROP FOREIGN KEY IRolePermission1 " ; 
     RGZ = connDefault.GetCommand(cmdBuffer,false);
	RGZ.IDbCommand.CommandTimeout = 0;
	RGZ.ErrorMask |= ErrorMask.MASK_REORG;
     RGZ.ExecuteStmt();
 cmdBuffer = " ALTER TABLE `RolePermission` DROP FOREIGN KEY IRolePermission2 " ; 
     RGZ = connDefault.GetCommand(cmdBuffer,false);
	RGZ.IDbCommand.CommandTimeout = 0;
	RGZ.ErrorMask |= ErrorMask.MASK_REORG;
     RGZ.ExecuteStmt();
 cmdBuffer = " ALTER TABLE `RolePermission` ADD CONSTRAINT IRolePermission1 FOREIGN KEY (`PermissionId`) REFERENCES `Permission` (`PermissionId`) " ; 
     RGZ = connDefault.GetCommand(cmdBuffer,false);
	RGZ.IDbCommand.CommandTimeout = 0;
     RGZ.ExecuteStmt();
 cmdBuffer = " ALTER TABLE `RolePermission` ADD CONSTRAINT IRolePermission2 FOREIGN KEY (`RoleId`) REFERENCES `Role` (`RoleId`) " ; 
     RGZ = connDefault.GetCommand(cmdBuffer,false);
	RGZ.IDbCommand.CommandTimeout = 0;
     RGZ.ExecuteStmt();
		AddMsg(string.Format(CultureInfo.InvariantCulture,resourceManager.GetString("creaindx"),"IRoleUser"));
		AddMsg(string.Format(CultureInfo.InvariantCulture,resourceManager.GetString("creaindx"),"IRoleUser1"));
 // RoleUser follows the same pattern, with UserId referencing User and RoleId referencing Role.
 cmdBuffer = " DROP INDEX `IRoleUser1` ON `RoleUser` " ; 
     RGZ = connDefault.GetCommand(cmdBuffer,false);
	RGZ.IDbCommand.CommandTimeout = 0;
	RGZ.ErrorMask |= ErrorMask.MASK_REORG;
     RGZ.ExecuteStmt();
 cmdBuffer = " CREATE INDEX `IRoleUser1` ON `RoleUser` (`UserId` ) " ; 
     RGZ = connDefault.GetCommand(cmdBuffer,false);
	RGZ.IDbCommand.CommandTimeout = 0;
     RGZ.ExecuteStmt();
 cmdBuffer = " ALTER TABLE `RoleUser` DROP FOREIGN KEY IRoleUser1 " ; 
     RGZ = connDefault.GetCommand(cmdBuffer,false);
	RGZ.IDbCommand.CommandTimeout = 0;
	RGZ.ErrorMask |= ErrorMask.MASK_REORG;
     RGZ.ExecuteStmt();
 cmdBuffer = " ALTER TABLE `RoleUser` DROP FOREIGN KEY IRoleUser2 " ; 
     RGZ = connDefault.GetCommand(cmdBuffer,false);
	RGZ.IDbCommand.CommandTimeout = 0;
	RGZ.ErrorMask |= ErrorMask.MASK_REORG;
     RGZ.ExecuteStmt();
 cmdBuffer = " ALTER TABLE `RoleUser` ADD CONSTRAINT IRoleUser1 FOREIGN KEY (`UserId`) REFERENCES `User` (`UserId`) " ; 
     RGZ = connDefault.GetCommand(cmdBuffer,false);
	RGZ.IDbCommand.CommandTimeout = 0;
     RGZ.ExecuteStmt();
 cmdBuffer = " ALTER TABLE `RoleUser` ADD CONSTRAINT IRoleUser2 FOREIGN KEY (`RoleId`) REFERENCES `Role` (`RoleId`) " ; 
     RGZ = connDefault.GetCommand(cmdBuffer,false);
	RGZ.IDbCommand.CommandTimeout = 0;
     RGZ.ExecuteStmt();
		AddMsg(string.Format(CultureInfo.InvariantCulture,resourceManager.GetString("creaindx"),"IUser"));
		AddMsg(string.Format(CultureInfo.InvariantCulture,resourceManager.GetString("creaindx"),"IUserName"));
 cmdBuffer = " DROP INDEX `IUserName` ON `User` " ; 
     RGZ = connDefault.GetCommand(cmdBuffer,false);
	RGZ.IDbCommand.CommandTimeout = 0;
	RGZ.ErrorMask |= ErrorMask.MASK_REORG;
     RGZ.ExecuteStmt();
 // Existing duplicate UserName values make this unique index fail.
 cmdBuffer = " CREATE UNIQUE INDEX `IUserName` ON `User` (`UserName` ) " ; 
     RGZ = connDefault.GetCommand(cmdBuffer,false);
	RGZ.IDbCommand.CommandTimeout = 0;
     RGZ.ExecuteStmt();
		AddMsg(string.Format(CultureInfo.InvariantCulture,resourceManager.GetString("creaindx"),"IUserEmail"));
 cmdBuffer = " DROP INDEX `IUserEmail` ON `User` " ; 
     RGZ = connDefault.GetCommand(cmdBuffer,false);
	RGZ.IDbCommand.CommandTimeout = 0;
	RGZ.ErrorMask |= ErrorMask.MASK_REORG;
     RGZ.ExecuteStmt();
 // IUserEmail is not unique, so repeated UserEmail values are allowed.
 cmdBuffer = " CREATE INDEX `IUserEmail` ON `User` (`UserEmail` ) " ; 
     RGZ = connDefault.GetCommand(cmdBuffer,false);
	RGZ.IDbCommand.CommandTimeout = 0;
     RGZ.ExecuteStmt();
		AddMsg(string.Format(CultureInfo.InvariantCulture,resourceManager.GetString("creaindx"),"IVersion"));
		// IVersion gets a message only, and "8" is the final step message.
		AddMsg(string.Format(CultureInfo.InvariantCulture,resourceManager.GetString("rgzdroptbl"),"8"));

		Cleanup();
	}

	// DEFINITIONS

		protected DataStore dsDefault;
			protected ResourceManager resourceManager;
		protected ResourceManager resourceManagerTables;
		protected ReadWriteConnection connDefault;


}
}
