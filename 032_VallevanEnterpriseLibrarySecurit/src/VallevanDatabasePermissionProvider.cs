/*
 * Stores permissions in the Vallevan security database, exposed through the PermissionProvider
 * base class. Each method creates a typed DataSet and fills it through an adapter from the static
 * DataAdapterFactory. It then maps rows to or from the permission API types, and write methods
 * call Update on the adapter. The constructor's BusinessFrameworkAdapter installs that factory,
 * and every write method ends by flushing the framework cache through that adapter. The configured
 * application name scopes the permission, role permission and target queries to one application.
 */
using System;
using Vallevan.EnterpriseLibrary.Security;
using System.Security.Principal;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Vallevan.EnterpriseLibrary.Security.AspNetProviders.Configuration;
using System.Data.SqlClient;
using System.Data;

namespace Vallevan.EnterpriseLibrary.Security.AspNetProviders
{
    [ConfigurationElementTypeAttribute(typeof(VallevanDatabasePermissionProviderData))]
    public class VallevanDatabasePermissionProvider : PermissionProvider
    {
        /// <summary>
        /// Holds the configured application name, which this class passes wherever the data
        /// adapters take an application id.
        /// </summary>
        string m_ApplicationId;
        BusinessFrameworkAdapter m_Adapter;

        /// <summary>
        /// Building the adapter also replaces the static DataAdapterFactory provider. With several
        /// providers, the most recently built one therefore decides which factory all of them
        /// query.
        /// </summary>
        public VallevanDatabasePermissionProvider(VallevanDatabasePermissionProviderData data,
            IConfigurationSource source)
        {
            m_ApplicationId = data.ApplicationName;
            m_Adapter = new BusinessFrameworkAdapter();
            m_Adapter.Initialize(data.DataAdapterFactoryType, data.ConnectionStringName, source);
        }

        private string ApplicationId
        {
            get
            {
                return m_ApplicationId;
            }
        }

        /// <summary>
        /// Looks up the principal's user by identity name, then fills the permissions linked to
        /// that user for this application. An unknown user gets an empty array rather than an
        /// exception.
        /// </summary>
        public override string[] GetPermissions(IPrincipal principal)
        {
            string[] permissions;
            Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetPermissionsDataSet ds =
                new Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetPermissionsDataSet();
            Vallevan.EnterpriseLibrary.Security.Database.DataSets.UserDataSet.UserRow userRow =
                VallevanDatabaseMembershipProvider.GetUserByNameNullable(principal.Identity.Name);
            if (userRow != null)
            {
                Vallevan.EnterpriseLibrary.Security.Database.DataSets.DataAdapterFactory.GetGetPermissionsDataAdapter().Fill(ds,
                    userRow.UserId, ApplicationId);

                // One name is produced per RolePermission row, in fill order, and duplicates are
                // not removed here.
                permissions = new string[ds.RolePermission.Count];
                int i = 0;
                foreach (Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetPermissionsDataSet.RolePermissionRow row in ds.RolePermission)
                {
                    permissions[i++] = row.PermissionName;
                }
            }
            else
            {
                permissions = new string[0];
            }
            return permissions;
        }

        /// <summary>
        /// Returns each permission defined for this application, built row by row from the filled
        /// DataSet.
        /// </summary>
        public override PermissionDefinition[] GetPermissionDefinitions()
        {
            Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionDataSet ds =
                new Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionDataSet();
            Vallevan.EnterpriseLibrary.Security.Database.DataSets.DataAdapterFactory.GetPermissionDataAdapter().FillByApplicationId(ds, ApplicationId);
            PermissionDefinition[] ret = new PermissionDefinition[ds.Permission.Count];
            int i = 0;
            foreach (Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionDataSet.PermissionRow row in ds.Permission)
            {
                // The second argument is always 0, a null object name becomes an empty string, and
                // the scope enum is passed as its int value.
                ret[i++] = new PermissionDefinition(row.PermissionName, 0, row.PermissionDescription,
                    row.IsVallevanObjectNameNull() ? "" : row.VallevanObjectName,
                    row.PermissionTypeId, (int)row.PermissionScope);
            }
            return ret;
        }

        /// <summary>
        /// Adds each definition whose name is not yet stored for this application. Existing
        /// definitions are left unchanged, so this inserts but never updates or deletes.
        /// </summary>
        public override void SavePermissions(PermissionDefinition[] permissions)
        {
            // Makes sure the application row exists before any permission rows that refer to it
            // are written.
            AddApplication();

            Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionDataSet ds =
                new Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionDataSet();
            Vallevan.EnterpriseLibrary.Security.Database.DataSets.IPermissionDataAdapter ida = Vallevan.EnterpriseLibrary.Security.Database.DataSets.DataAdapterFactory.GetPermissionDataAdapter();
            // This fill takes no application, unlike FillByApplicationId, which is why the filter
            // below also matches on ApplicationId.
            ida.Fill(ds);

            foreach (PermissionDefinition definition in permissions)
            {
                // Values are passed through EscapeFilterValue, so a name such as Can't Edit
                // becomes Can''t Edit and remains a valid DataTable.Select literal.
                if (ds.Permission.Select("ApplicationId = '" + EscapeFilterValue(ApplicationId) +
                    "' and PermissionName = '" + EscapeFilterValue(definition.Name) + "'").Length == 0)
                {
                    Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionDataSet.PermissionRow row
                        = ds.Permission.NewPermissionRow();
                    row.PermissionName = definition.Name;
                    row.PermissionDescription = definition.Description;
                    row.ApplicationId = this.ApplicationId;
                    row.VallevanObjectName = definition.VallevanObjectName;
                    row.PermissionTypeId = definition.PermissionTypeId;
                    // The definition's ObjectType number is cast straight to the scope enum, so
                    // both must use the same numeric values.
                    row.PermissionScope = (Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionScopeEnum)definition.ObjectType;
                    ds.Permission.AddPermissionRow(row);
                }
            }

            // All new rows are written in a single Update call; rows that already existed are
            // unmodified and so are not sent.
            ida.Update(ds);

            m_Adapter.InvalidateCache();
        }

        /// <summary>
        /// Doubles each single quote so the value fits inside a quoted filter literal; null is
        /// returned unchanged.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// The fill passes no application id, and each row's scope is converted by GetScope.
        /// </summary>
        public override PermissionType[] GetPermissionTypes()
        {
            Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionTypeDataSet ds =
                new Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionTypeDataSet();
            Vallevan.EnterpriseLibrary.Security.Database.DataSets.DataAdapterFactory.GetPermissionTypeDataAdapter().Fill(ds);
            PermissionType[] ret = new PermissionType[ds.PermissionType.Count];
            int i = 0;
            foreach (Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionTypeDataSet.PermissionTypeRow row in ds.PermissionType)
            {
                ret[i++] = new PermissionType(row.PermissionTypeId, row.PermissionTypeDescription,
                    GetScope(row.PermissionScope));
            }
            return ret;
        }

        public override void AddPermissionType(PermissionType type)
        {
            Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionTypeDataSet ds =
                new Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionTypeDataSet();
            // Only the new row is in the DataSet, so Update performs a single insert; the type's
            // Id is not passed.
            ds.PermissionType.AddPermissionTypeRow(type.Description, (Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionScopeEnum)type.Scope);
            Vallevan.EnterpriseLibrary.Security.Database.DataSets.DataAdapterFactory.GetPermissionTypeDataAdapter().Update(ds);
            m_Adapter.InvalidateCache();
        }

        public override void DeletePermissionType(int permissionTypeId)
        {
            Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionTypeDataSet ds =
                new Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionTypeDataSet();
            // Loads the single type by id. If none exists, PermissionType[0] throws before
            // anything is deleted.
            Vallevan.EnterpriseLibrary.Security.Database.DataSets.DataAdapterFactory.GetPermissionTypeDataAdapter().Fill(ds, permissionTypeId);
            ds.PermissionType[0].Delete();
            Vallevan.EnterpriseLibrary.Security.Database.DataSets.DataAdapterFactory.GetPermissionTypeDataAdapter().Update(ds);
            m_Adapter.InvalidateCache();
        }

        /// <summary>
        /// Uses the same load-by-id pattern as DeletePermissionType; only the description and scope
        /// are changed.
        /// </summary>
        public override void UpdatePermissionType(PermissionType type)
        {
            Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionTypeDataSet ds =
                new Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionTypeDataSet();
            Vallevan.EnterpriseLibrary.Security.Database.DataSets.DataAdapterFactory.GetPermissionTypeDataAdapter().Fill(ds, type.Id);
            ds.PermissionType[0].PermissionTypeDescription = type.Description;
            ds.PermissionType[0].PermissionScope = (Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionScopeEnum)type.Scope;
            Vallevan.EnterpriseLibrary.Security.Database.DataSets.DataAdapterFactory.GetPermissionTypeDataAdapter().Update(ds);
            m_Adapter.InvalidateCache();
        }

        /// <summary>
        /// Applies deletions and additions of role-to-permission links in one DataSet with one
        /// Update, then flushes the cache even when both arrays are empty. Neither array may be
        /// null.
        /// </summary>
        public override void UpdateRolePermissions(RolePermission[] addedRolePermissions, RolePermission[] deletedRolePermissions)
        {
            Vallevan.EnterpriseLibrary.Security.Database.DataSets.RolePermissionDataSet ds =
                new Vallevan.EnterpriseLibrary.Security.Database.DataSets.RolePermissionDataSet();
            if (deletedRolePermissions.Length > 0)
            {
                // Role names are collected so only rows for the affected roles are loaded; a role
                // listed twice simply appears twice.
                string[] roles = new string[deletedRolePermissions.Length];
                int i = 0;
                foreach (RolePermission rolePermission in deletedRolePermissions)
                {
                    roles[i] = rolePermission.RoleName;
                    i++;
                }
                Vallevan.EnterpriseLibrary.Security.Database.DataSets.IGetRolePermissionByRolesDataAdapter ida =
                    Vallevan.EnterpriseLibrary.Security.Database.DataSets.DataAdapterFactory.GetGetRolePermissionByRolesDataAdapter();
                ida.Fill(ds, ApplicationId, roles);
                // Sorting the view on RoleName then PermissionName lets FindRows search by that
                // key pair. Each pair to delete must exist, otherwise indexing [0] on the empty
                // result throws.
                ds.RolePermission.DefaultView.Sort = "RoleName, PermissionName";
                foreach (RolePermission rolePermission in deletedRolePermissions)
                {
                    foreach (string permission in rolePermission.Permissions)
                    {
                        ds.RolePermission.DefaultView.FindRows(
                            new object[] { rolePermission.RoleName, permission })[0].Delete();
                    }
                }
            }
            if (addedRolePermissions.Length > 0)
            {
                Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionDataSet ds1 =
                    new Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionDataSet();
                // Permission ids are resolved by name within this application; the view is sorted
                // by name so FindRows can search it.
                Vallevan.EnterpriseLibrary.Security.Database.DataSets.DataAdapterFactory.GetPermissionDataAdapter().FillByApplicationId(ds1, ApplicationId);
                ds1.Permission.DefaultView.Sort = "PermissionName";
                int id = 0;
                foreach (RolePermission rolePermission in addedRolePermissions)
                {
                    foreach (string permission in rolePermission.Permissions)
                    {
                        DataRowView[] rows = ds1.Permission.DefaultView.FindRows(
                            new object[] { permission });
                        // Permission names not defined for this application are skipped without
                        // error.
                        if (rows.Length > 0)
                        {
                            Vallevan.EnterpriseLibrary.Security.Database.DataSets.RolePermissionDataSet.RolePermissionRow
                                row = ds.RolePermission.NewRolePermissionRow();
                            row.PermissionId = ((Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionDataSet.PermissionRow)rows[0].Row).PermissionId;
                            row.RoleName = rolePermission.RoleName;
                            // Each new row gets a distinct RoleId counting down from 0, giving 0,
                            // -1, -2 and so on across all added pairs.
                            row.RoleId = id--;
                            ds.RolePermission.AddRolePermissionRow(row);
                        }
                    }
                }
            }
            // Skips the database call when there is nothing to write.
            if (deletedRolePermissions.Length > 0 || addedRolePermissions.Length > 0)
            {
                Vallevan.EnterpriseLibrary.Security.Database.DataSets.DataAdapterFactory.GetRolePermissionDataAdapter().Update(ds);
            }
            m_Adapter.InvalidateCache();
        }

        /// <summary>
        /// Both overloads fill through the same adapter and share GetRolePermission for the
        /// mapping; this one passes an empty role name where the other passes roleName.
        /// </summary>
        public override RolePermission[] GetRolePermissions()
        {
            Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetRolePermissionDataSet ds =
                new Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetRolePermissionDataSet();
            Vallevan.EnterpriseLibrary.Security.Database.DataSets.DataAdapterFactory.GetGetRolePermissionDataAdapter().Fill(ds, "", "", ApplicationId);
            return GetRolePermission(ds);
        }

        public override RolePermission[] GetRolePermissions(string roleName)
        {
            Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetRolePermissionDataSet ds =
                new Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetRolePermissionDataSet();
            Vallevan.EnterpriseLibrary.Security.Database.DataSets.DataAdapterFactory.GetGetRolePermissionDataAdapter().Fill(ds, roleName, "", ApplicationId);
            return GetRolePermission(ds);
        }

        /// <summary>
        /// Lists the object names that this application's permissions target, each with its scope;
        /// a null name becomes an empty string.
        /// </summary>
        public override PermissionTargetDefinition[] GetPermissionTargetDefinitions()
        {
            Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetUniqueVallevanObjectsDataSet ds =
                new Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetUniqueVallevanObjectsDataSet();
            Vallevan.EnterpriseLibrary.Security.Database.DataSets.DataAdapterFactory.GetGetUniqueVallevanObjectsDataAdapter().Fill(ds, ApplicationId);
            PermissionTargetDefinition[] ret = new PermissionTargetDefinition[ds.Permission.Count];
            int i = 0;
            foreach (Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetUniqueVallevanObjectsDataSet.PermissionRow row in ds.Permission)
            {
                ret[i] = new PermissionTargetDefinition();
                ret[i].TargetName = row.IsVallevanObjectNameNull() ? "" : row.VallevanObjectName;
                ret[i].Scope = GetScope(row.PermissionScope);
                i++;
            }
            return ret;
        }

        /// <summary>
        /// Performs a plain numeric cast between the two scope enums, so their members must keep
        /// the same values.
        /// </summary>
        private PermissionScope GetScope(Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionScopeEnum vallevanScope)
        {
            return (PermissionScope)vallevanScope;
        }

        /// <summary>
        /// Builds one RolePermission per parent row and gathers its permission names from the child
        /// rows reached through the DataSet relation. A role with no child rows gets an empty
        /// array.
        /// </summary>
        private RolePermission[] GetRolePermission(Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetRolePermissionDataSet ds)
        {
            RolePermission[] ret = new RolePermission[ds.GetRolePermission.Count];
            int i = 0;
            foreach (Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetRolePermissionDataSet.GetRolePermissionRow row in ds.GetRolePermission)
            {
                ret[i] = new RolePermission();
                ret[i].RoleName = row.RoleName;
                Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetRolePermissionDataSet.GetRolePermission1Row[]
                    perms = row.GetGetRolePermission1Rows();
                ret[i].Permissions = new string[perms.Length];
                for (int j = 0; j < perms.Length; j++)
                {
                    ret[i].Permissions[j] = perms[j].PermissionName;
                }
                i++;
            }
            return ret;
        }

        /// <summary>
        /// Inserts a single new definition for this application with one Update, then flushes the
        /// cache.
        /// </summary>
        public override void AddPermissionDefinition(PermissionDefinition definition)
        {
            Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionDataSet ds =
                new Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionDataSet();
            Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionDataSet.PermissionRow row =
                ds.Permission.NewPermissionRow();
            row.PermissionName = definition.Name;
            row.PermissionDescription = definition.Description;
            row.PermissionTypeId = definition.PermissionTypeId;
            row.VallevanObjectName = definition.VallevanObjectName;
            row.ApplicationId = this.ApplicationId;
            ds.Permission.AddPermissionRow(row);
            Vallevan.EnterpriseLibrary.Security.Database.DataSets.DataAdapterFactory.GetPermissionDataAdapter().Update(ds);
            m_Adapter.InvalidateCache();
        }

        public override void UpdatePermissionDefinition(PermissionDefinition definition)
        {
            Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionDataSet ds =
                new Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionDataSet();
            // The row is found by application and name, so the name acts as the key and is
            // effectively unchanged by the assignment below. No match makes ds.Permission[0]
            // throw.
            Vallevan.EnterpriseLibrary.Security.Database.DataSets.DataAdapterFactory.GetPermissionDataAdapter().FillByApplicationIdPermissionName(ds,
                ApplicationId, definition.Name);
            Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionDataSet.PermissionRow row = ds.Permission[0];
            row.PermissionName = definition.Name;
            row.PermissionDescription = definition.Description;
            row.PermissionTypeId = definition.PermissionTypeId;
            row.VallevanObjectName = definition.VallevanObjectName;
            Vallevan.EnterpriseLibrary.Security.Database.DataSets.DataAdapterFactory.GetPermissionDataAdapter().Update(ds);
            m_Adapter.InvalidateCache();
        }

        public override void DeletePermissionDefinition(PermissionDefinition definition)
        {
            Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionDataSet ds =
                new Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionDataSet();
            Vallevan.EnterpriseLibrary.Security.Database.DataSets.DataAdapterFactory.GetPermissionDataAdapter().FillByApplicationIdPermissionName(ds,
                ApplicationId, definition.Name);
            // Deletes the row found by application and name; if no row exists, ds.Permission[0]
            // throws before any Update.
            ds.Permission[0].Delete();
            Vallevan.EnterpriseLibrary.Security.Database.DataSets.DataAdapterFactory.GetPermissionDataAdapter().Update(ds);
            m_Adapter.InvalidateCache();
        }

        /// <summary>
        /// Inserts an application row using the application name for both values. If the row
        /// already exists, the DuplicateKeyException is ignored, so repeated calls succeed.
        /// </summary>
        private void AddApplication()
        {
            Vallevan.EnterpriseLibrary.Security.Database.DataSets.IApplicationDataAdapter ida =
                Vallevan.EnterpriseLibrary.Security.Database.DataSets.DataAdapterFactory.GetApplicationDataAdapter();
            Vallevan.EnterpriseLibrary.Security.Database.DataSets.ApplicationDataSet ds =
                new Vallevan.EnterpriseLibrary.Security.Database.DataSets.ApplicationDataSet();

            ds.Application.AddApplicationRow(ApplicationId, ApplicationId);

            try
            {
                ida.Update(ds);
            }
            catch (DuplicateKeyException)
            {
            }
            m_Adapter.InvalidateCache();
        }
    }
}
