/*
 * Rebuilds the security schema in the Access database by dropping and recreating eight tables. Any
 * data they hold is lost. Progress lines are built from resource format strings and passed to the
 * handler given to the constructor. Handlers added later through the event are called too.
 * RecreateTable always runs the drop first and then the create, both on the shared read-write
 * connection.
 */
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using Vallevan.Data;
using Vallevan.Reorganization;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Access.Reorg
{
    public class gxrgza
    {
        private ReorganizationMessageEventHandler m_MessageHandler;
        protected string cmdBuffer;
        protected DataStore dsDefault;
        protected ResourceManager resourceManager;
        protected ResourceManager resourceManagerTables;
        protected ReadWriteConnection connDefault;
        protected ReadWriteCommand RGZ;

        public event ReorganizationMessageEventHandler messageHandler
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_MessageHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_MessageHandler -= value; }
        }

        public gxrgza(DataStore ds, ReorganizationMessageEventHandler messageHandler)
        {
            dsDefault = ds;
            // The handler from the constructor becomes the first subscriber; the event can add
            // more.
            m_MessageHandler = messageHandler;
            connDefault = dsDefault.GetReadWriteConnection();
            Initialize();
        }

        public void AddMsg(string message)
        {
            if (m_MessageHandler != null)
            {
                m_MessageHandler(this, new ReorganizationMessageEventArgs(message));
            }
        }

        public void execute()
        {
            executePrivate();
        }

        private void executePrivate()
        {
            // This array only drives the progress messages. The RecreateTable calls below name
            // their tables separately, so both lists must change together.
            string[] tables = new string[] { "Application", "Permission", "PermissionType", "Role", "RolePermission", "RoleUser", "User", "Version" };

            // The arguments "1" to "3" are the numeric arguments for these format strings; gxrgzb
            // continues with "4".
            AddResourceMsg("rgzlcktb", "1");
            AddResourceMsg("rgzdic", "2");
            foreach (string table in tables)
            {
                AddResourceMsg("rgzd1c", table);
            }
            AddResourceMsg("rgzctnt", "3");

            // None of these statements declares a foreign key, so no recreate depends on another
            // table already existing. AutoIncrement and LONGBINARY are Access column types.
            RecreateTable("Application", " CREATE TABLE [Application] ([ApplicationId] varchar(50) NOT null , [ApplicationDescription] varchar(128) NOT null , PRIMARY KEY([ApplicationId]))  ");
            RecreateTable("Permission", " CREATE TABLE [Permission] ([PermissionId] AutoIncrement NOT null , [PermissionName] varchar(254) NOT null , [ApplicationId] varchar(50) NOT null , [PermissionDescription] varchar(128) NOT null , [PermissionTypeId] int NOT null , [VallevanObjectName] varchar(254) , PRIMARY KEY([PermissionId]))  ");
            RecreateTable("PermissionType", " CREATE TABLE [PermissionType] ([PermissionTypeId] AutoIncrement NOT null , [PermissionTypeDescription] varchar(50) NOT null , [PermissionScope] int NOT null , PRIMARY KEY([PermissionTypeId]))  ");
            RecreateTable("Role", " CREATE TABLE [Role] ([RoleId] AutoIncrement NOT null , [RoleName] varchar(254) NOT null , [RoleDescription] varchar(128) NOT null , [RoleIsAdministrator] BIT NOT null , PRIMARY KEY([RoleId]))  ");
            RecreateTable("RolePermission", " CREATE TABLE [RolePermission] ([RoleId] int NOT null , [PermissionId] int NOT null , PRIMARY KEY([RoleId], [PermissionId]))  ");
            RecreateTable("RoleUser", " CREATE TABLE [RoleUser] ([RoleId] int NOT null , [UserId] int NOT null , PRIMARY KEY([RoleId], [UserId]))  ");
            RecreateTable("User", " CREATE TABLE [User] ([UserId] AutoIncrement NOT null , [UserName] varchar(254) NOT null , [UserFullName] varchar(128) , [UserPassword] LONGBINARY NOT null , [UserCanLogin] BIT NOT null , [UserComment] TEXT , [UserCreationDate] datetime NOT null , [UserEmail] varchar(254) , [UserIsApproved] BIT NOT null , [UserLastActivityDate] datetime NOT null , [UserLastLockoutDate] datetime NOT null , [UserLastLoginDate] datetime NOT null , [UserPasswordQuestion] varchar(254) , [UserPasswordAnswer] LONGBINARY , [UserLastPasswordChangedDate] datetime NOT null , PRIMARY KEY([UserId]))  ");
            RecreateTable("Version", " CREATE TABLE [Version] ([VersionNumber] int NOT null , PRIMARY KEY([VersionNumber]))  ");

            Cleanup();
        }

        private void AddResourceMsg(string resourceKey, params object[] args)
        {
            // Formatting uses the invariant culture, so output does not depend on the machine
            // locale. A key missing from the resources returns null, and string.Format then
            // throws.
            AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString(resourceKey), args));
        }

        private void RecreateTable(string tableName, string createStatement)
        {
            // Passes the table name plus an empty second argument to the "filecrea" format string.
            AddResourceMsg("filecrea", tableName, "");

            // A missing table must not stop the drop
            cmdBuffer = " DROP TABLE [" + tableName + "] ";
            RGZ = connDefault.GetCommand(cmdBuffer, false);
            // A timeout of 0 means the command waits without limit.
            RGZ.IDbCommand.CommandTimeout = 0;
            // Adds the flag to the existing mask rather than replacing it, so other ignored
            // conditions stay in force.
            RGZ.ErrorMask = RGZ.ErrorMask | ErrorMask.IgnoreNotFound;
            RGZ.ExecuteStmt();

            cmdBuffer = createStatement;
            RGZ = connDefault.GetCommand(cmdBuffer, false);
            RGZ.IDbCommand.CommandTimeout = 0;
            // This command keeps its default error mask, so a failed create surfaces even though
            // the drop's errors are partly ignored.
            RGZ.ExecuteStmt();
        }

        protected void Cleanup()
        {
        }

        public void Initialize()
        {
            resourceManager = Vallevan.Utils.ResourceManager.Instance;
            resourceManagerTables = new ResourceManager("Vallevan.Tables", Assembly.GetExecutingAssembly());
            // Cleared here so no statement text is left over from an earlier use.
            cmdBuffer = "";
        }
    }
}
