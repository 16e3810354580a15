/*
 * Rebuilds indexes and foreign keys on the Permission, Role, RolePermission, RoleUser and User
 * tables in SQL Server, and reports progress through a message event. The constructor takes the
 * caller's data store and handler, gets the store's read-write connection and calls Initialize to
 * load the message resources. execute then runs every statement in a fixed order on that
 * connection. Each index is dropped and created again, and each table's foreign keys are all
 * dropped before any is added back. Nothing here commits or rolls back; that is left to whoever
 * owns the connection's transaction.
 */
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.SqlServer.Reorg {
using System;
using Vallevan.Data;
using System.Data.SqlClient;
using System.Globalization;
using Vallevan.Reorganization;
using Vallevan.Configuration;

/// <summary>
/// Summary description for rgzrnmtbl.
/// </summary>
public class gxrgzc{
	/*
	** Event raised when messages need to be printed
	*/
	public event ReorganizationMessageEventHandler messageHandler {
		// Delegate.Combine and Delegate.Remove return new delegates, so subscribing replaces d and
		// builds on the handler the constructor stored.
		add {d = (ReorganizationMessageEventHandler)System.Delegate.Combine(d, value);}
		remove {d = (ReorganizationMessageEventHandler)System.Delegate.Remove(d, value);}
	}
	/// <summary>
	/// Handler list that AddMsg invokes; it starts as the constructor's handler argument and may be
	/// null.
	/// </summary>
	private ReorganizationMessageEventHandler d;

	protected	string				cmdBuffer;			// Contains the next SQL-statement to be executed.
	protected	DataStore			dsDefault;
	protected	System.Resources.ResourceManager	resourceManager;
	protected	System.Resources.ResourceManager	resourceManagerTables;
	/// <summary>
	/// Taken once from dsDefault in the constructor; every statement below runs through it, the
	/// connection Reorganization.Execute begins a transaction on.
	/// </summary>
	protected   ReadWriteConnection	connDefault;
	/// <summary>
	/// Holds only the latest command; each statement overwrites it before running.
	/// </summary>
	protected	ReadWriteCommand	RGZ;



	/// <summary>
	/// Delegates are immutable, so handlers added to the caller's event after this call don't reach
	/// this object.
	/// </summary>
	public gxrgzc(DataStore ds, ReorganizationMessageEventHandler messageHandler){
		dsDefault = ds;
		d = messageHandler;
		connDefault = dsDefault.GetReadWriteConnection();

		// Must run before executePrivate, whose first line reads resourceManager.
		Initialize();
	}

	//delegate to handle Reorganization messages
	//raises the event if there are any messages to be displayed
    public void AddMsg(string message)
	{
		// With no handler the message is dropped; otherwise each subscriber gets it with this
		// object as sender.
		if (d!=null)
			d(this, new	ReorganizationMessageEventArgs(message));
	}


/// <summary>
/// Start de Reorganization. 
/// </summary>
	public	void	execute(){
		executePrivate();

	}

/// <summary>
/// toont de huidige stap in de Reorganization, en start daarna de Reorganization
/// </summary>
	private	void	executePrivate(){

		// GetString returns null for a missing key, and string.Format then throws
		// ArgumentNullException, so every key used in this method must exist in the loaded
		// resources.
		AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzrnmtbl"), "6"));
		AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzbldidx"), "7"));

		// Only messages are sent for IApplication and IPermission; the first SQL of this step is
		// for IPermissionApplication.
		AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("creaindx"), "IApplication"));
		AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("creaindx"), "IPermission"));
		AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("creaindx"), "IPermissionApplication"));
		// Dropping first frees the name for the CREATE below; ignoreTableNotFoundError is added
		// only to drop statements, whose target may not exist yet.
		cmdBuffer	= " DROP INDEX [Permission].[IPermissionApplication] ";
		RGZ	= connDefault.GetCommand(cmdBuffer,false);
		// In ADO.NET a timeout of 0 means no limit, so a long index build on a large table is not
		// cut off.
		RGZ.IDbCommand.CommandTimeout	= 0;
		RGZ.ErrorMask |= ErrorMask.ignoreTableNotFoundError;
		RGZ.ExecuteStmt();
		// Building a UNIQUE index fails if two Permission rows share the same ApplicationId and
		// PermissionName.
		cmdBuffer = " CREATE UNIQUE NONCLUSTERED INDEX [IPermissionApplication] ON [Permission] ([ApplicationId] ,[PermissionName] ) ";
		RGZ		= connDefault.GetCommand(cmdBuffer,false);
		RGZ.IDbCommand.CommandTimeout	= 0;
		RGZ.ExecuteStmt();
		AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("creaindx"), "IPermission1"));
		cmdBuffer	= " DROP INDEX [Permission].[IPermission1] ";
		RGZ	= connDefault.GetCommand(cmdBuffer,false);
		RGZ.IDbCommand.CommandTimeout	= 0;
		RGZ.ErrorMask |= ErrorMask.ignoreTableNotFoundError;
		RGZ.ExecuteStmt();
		cmdBuffer = " CREATE NONCLUSTERED INDEX [IPermission1] ON [Permission] ([PermissionTypeId] ) ";
		RGZ		= connDefault.GetCommand(cmdBuffer,false);
		RGZ.IDbCommand.CommandTimeout	= 0;
		RGZ.ExecuteStmt();

		// Both foreign keys are dropped before either is added back, so the ADD statements never
		// meet a constraint that already has the name.
		cmdBuffer = " ALTER TABLE [Permission] DROP CONSTRAINT IPermission1 ";
		RGZ		= connDefault.GetCommand(cmdBuffer,false);
		RGZ.IDbCommand.CommandTimeout	= 0;
		RGZ.ErrorMask |= ErrorMask.ignoreTableNotFoundError;
		RGZ.ExecuteStmt();
		cmdBuffer = " ALTER TABLE [Permission] DROP CONSTRAINT IPermission2 ";
		RGZ		= connDefault.GetCommand(cmdBuffer,false);
		RGZ.IDbCommand.CommandTimeout	= 0;
		RGZ.ErrorMask |= ErrorMask.ignoreTableNotFoundError;
		RGZ.ExecuteStmt();
		// By default SQL Server checks existing rows when a foreign key is added, so any
		// PermissionTypeId without a matching PermissionType row makes this statement fail.
		cmdBuffer = " ALTER TABLE [Permission] ADD CONSTRAINT IPermission1 FOREIGN KEY ([PermissionTypeId]) REFERENCES [PermissionType] ([PermissionTypeId]) ";
		RGZ		= connDefault.GetCommand(cmdBuffer,false);
		RGZ.IDbCommand.CommandTimeout	= 0;
		RGZ.ExecuteStmt();
		cmdBuffer = " ALTER TABLE [Permission] ADD CONSTRAINT IPermission2 FOREIGN KEY ([ApplicationId]) REFERENCES [Application] ([ApplicationId]) ";
		RGZ		= connDefault.GetCommand(cmdBuffer,false);
		RGZ.IDbCommand.CommandTimeout	= 0;
		RGZ.ExecuteStmt();
		// IPermissionType gets a message only; no statement follows it.
		AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("creaindx"), "IPermissionType"));

		AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("creaindx"), "IRole"));
		AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("creaindx"), "IRoleName"));
		cmdBuffer	= " DROP INDEX [Role].[IRoleName] ";
		RGZ	= connDefault.GetCommand(cmdBuffer,false);
		RGZ.IDbCommand.CommandTimeout	= 0;
		RGZ.ErrorMask |= ErrorMask.ignoreTableNotFoundError;
		RGZ.ExecuteStmt();
		// Fails if two Role rows share a RoleName.
		cmdBuffer = " CREATE UNIQUE NONCLUSTERED INDEX [IRoleName] ON [Role] ([RoleName] ) ";
		RGZ		= connDefault.GetCommand(cmdBuffer,false);
		RGZ.IDbCommand.CommandTimeout	= 0;
		RGZ.ExecuteStmt();

		AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("creaindx"), "IRolePermission"));
		AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("creaindx"), "IRolePermission1"));
		cmdBuffer	= " DROP INDEX [RolePermission].[IRolePermission1] ";
		RGZ	= connDefault.GetCommand(cmdBuffer,false);
		RGZ.IDbCommand.CommandTimeout	= 0;
		RGZ.ErrorMask |= ErrorMask.ignoreTableNotFoundError;
		RGZ.ExecuteStmt();
		cmdBuffer = " CREATE NONCLUSTERED INDEX [IRolePermission1] ON [RolePermission] ([PermissionId] ) ";
		RGZ		= connDefault.GetCommand(cmdBuffer,false);
		RGZ.IDbCommand.CommandTimeout	= 0;
		RGZ.ExecuteStmt();

		// Same order as for Permission: both keys are dropped before either is added back.
		cmdBuffer = " ALTER TABLE [RolePermission] DROP CONSTRAINT IRolePermission1 ";
		RGZ		= connDefault.GetCommand(cmdBuffer,false);
		RGZ.IDbCommand.CommandTimeout	= 0;
		RGZ.ErrorMask |= ErrorMask.ignoreTableNotFoundError;
		RGZ.ExecuteStmt();
		cmdBuffer = " ALTER TABLE [RolePermission] DROP CONSTRAINT IRolePermission2 ";
		RGZ		= connDefault.GetCommand(cmdBuffer,false);
		RGZ.IDbCommand.CommandTimeout	= 0;
		RGZ.ErrorMask |= ErrorMask.ignoreTableNotFoundError;
		RGZ.ExecuteStmt();
		// Existing RolePermission rows must each point to a Permission and a Role, or these two
		// ADD statements fail.
		cmdBuffer = " ALTER TABLE [RolePermission] ADD CONSTRAINT IRolePermission1 FOREIGN KEY ([PermissionId]) REFERENCES [Permission] ([PermissionId]) ";
		RGZ		= connDefault.GetCommand(cmdBuffer,false);
		RGZ.IDbCommand.CommandTimeout	= 0;
		RGZ.ExecuteStmt();
		cmdBuffer = " ALTER TABLE [RolePermission] ADD CONSTRAINT IRolePermission2 FOREIGN KEY ([RoleId]) REFERENCES [Role] ([RoleId]) ";
		RGZ		= connDefault.GetCommand(cmdBuffer,false);
		RGZ.IDbCommand.CommandTimeout	= 0;
		RGZ.ExecuteStmt();
		AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("creaindx"), "IRoleUser"));
		AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("creaindx"), "IRoleUser1"));
		cmdBuffer	= " DROP INDEX [RoleUser].[IRoleUser1] ";
		RGZ	= connDefault.GetCommand(cmdBuffer,false);
		RGZ.IDbCommand.CommandTimeout	= 0;
		RGZ.ErrorMask |= ErrorMask.ignoreTableNotFoundError;
		RGZ.ExecuteStmt();
		cmdBuffer = " CREATE NONCLUSTERED INDEX [IRoleUser1] ON [RoleUser] ([UserId] ) ";
		RGZ		= connDefault.GetCommand(cmdBuffer,false);
		RGZ.IDbCommand.CommandTimeout	= 0;
		RGZ.ExecuteStmt();

		cmdBuffer = " ALTER TABLE [RoleUser] DROP CONSTRAINT IRoleUser1 ";
		RGZ		= connDefault.GetCommand(cmdBuffer,false);
		RGZ.IDbCommand.CommandTimeout	= 0;
		RGZ.ErrorMask |= ErrorMask.ignoreTableNotFoundError;
		RGZ.ExecuteStmt();
		cmdBuffer = " ALTER TABLE [RoleUser] DROP CONSTRAINT IRoleUser2 ";
		RGZ		= connDefault.GetCommand(cmdBuffer,false);
		RGZ.IDbCommand.CommandTimeout	= 0;
		RGZ.ErrorMask |= ErrorMask.ignoreTableNotFoundError;
		RGZ.ExecuteStmt();
		// USER is a reserved word in T-SQL, which is why the table name is always bracketed.
		cmdBuffer = " ALTER TABLE [RoleUser] ADD CONSTRAINT IRoleUser1 FOREIGN KEY ([UserId]) REFERENCES [User] ([UserId]) ";
		RGZ		= connDefault.GetCommand(cmdBuffer,false);
		RGZ.IDbCommand.CommandTimeout	= 0;
		RGZ.ExecuteStmt();
		cmdBuffer = " ALTER TABLE [RoleUser] ADD CONSTRAINT IRoleUser2 FOREIGN KEY ([RoleId]) REFERENCES [Role] ([RoleId]) ";
		RGZ		= connDefault.GetCommand(cmdBuffer,false);
		RGZ.IDbCommand.CommandTimeout	= 0;
		RGZ.ExecuteStmt();
		AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("creaindx"), "IUser"));
		AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("creaindx"), "IUserName"));
		cmdBuffer	= " DROP INDEX [User].[IUserName] ";
		RGZ	= connDefault.GetCommand(cmdBuffer,false);
		RGZ.IDbCommand.CommandTimeout	= 0;
		RGZ.ErrorMask |= ErrorMask.ignoreTableNotFoundError;
		RGZ.ExecuteStmt();
		// A duplicate UserName in existing rows makes this UNIQUE build fail; IUserEmail below is
		// non-unique, so repeated emails are accepted.
		cmdBuffer = " CREATE UNIQUE NONCLUSTERED INDEX [IUserName] ON [User] ([UserName] ) ";
		RGZ		= connDefault.GetCommand(cmdBuffer,false);
		RGZ.IDbCommand.CommandTimeout	= 0;
		RGZ.ExecuteStmt();
		AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("creaindx"), "IUserEmail"));
		cmdBuffer	= " DROP INDEX [User].[IUserEmail] ";
		RGZ	= connDefault.GetCommand(cmdBuffer,false);
		RGZ.IDbCommand.CommandTimeout	= 0;
		RGZ.ErrorMask |= ErrorMask.ignoreTableNotFoundError;
		RGZ.ExecuteStmt();
		cmdBuffer = " CREATE NONCLUSTERED INDEX [IUserEmail] ON [User] ([UserEmail] ) ";
		RGZ		= connDefault.GetCommand(cmdBuffer,false);
		RGZ.IDbCommand.CommandTimeout	= 0;
		RGZ.ExecuteStmt();
		// IVersion is announced with no statement after it; the next message closes the index
		// section.
		AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("creaindx"), "IVersion"));
//		End of new indexes

		AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzdroptbl"), "8"));

		Cleanup();
	}
	
	/// <summary>
	/// Berichten opkuisen.
	/// </summary>
	protected void Cleanup() {
	}
	/// <summary>
	/// Laat de default resourceManager laden. 
	/// Initialiseert de buffer waarin SQL-instructies worden opgebouwd.
	/// </summary>
	public void Initialize(){
		// Taken from the static Instance rather than created here, so messages come from whatever
		// resources that instance holds.
		resourceManager	= Vallevan.Utils.ResourceManager.Instance;
		// Loads the resources named "Vallevan.Tables" from this assembly.
		resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables",System.Reflection.Assembly.GetExecutingAssembly());
		// Cleared so the buffer starts empty before executePrivate fills it.
		cmdBuffer		= "";
	}

}//gxrgzc
}
