/*
 * Builds an editable grid of which roles hold which permissions, with one table per permission
 * scope (Process, DataSource, Transaction, WebPage), and writes the edits back through the
 * permission provider. Load must run first. It fetches roles, target definitions, permission
 * definitions and current grants. It then creates the four PermissionTarget tables, adds one bool
 * column per permission type and one row per role and target, ticks the granted cells, derives
 * All/None and accepts changes. Save compares every cell with the cached grants and sends all
 * grants and revocations in one UpdateRolePermissions call. The cache dsRolePermission is shared
 * by Load, Save and GetRolePermissionRow.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.Security;
using System.Collections;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;

using Vallevan.EnterpriseLibrary.Security;
using Vallevan.EnterpriseLibrary.Security.Database.Administration;

namespace Vallevan.Security.UI
{
    public class PermissionEditorController : Controller 
    {
        
        #region Fields
        /// <summary>
        /// Role names filled by Load. CanAssignPermissions reads the lengths of this and
        /// dsPermissions, so it must not be called before Load.
        /// </summary>
        private string[] dsRoles;
        private PermissionTargetDefinition[] dsVallevanObjects;
        /// <summary>
        /// Grants as last read from the provider. Save decides what changed by comparing against
        /// this, and reloads it after writing so a second Save compares against the stored state.
        /// </summary>
        private RolePermission[] dsRolePermission;
        private PermissionType[] dsPermissionType;
        private PermissionDefinition[] dsPermissions;

        /// <summary>
        /// Keyed by PermissionScope and holding one PermissionTarget per scope. A scope outside the
        /// four keys gives null from the indexer, and the member access after the cast then throws.
        /// </summary>
        private SortedList m_PermissionTarget;
        /// <summary>
        /// Keyed by permission name for LoadPermissions. Add throws on a duplicate name.
        /// </summary>
        private Dictionary<string, PermissionDefinition> m_PermissionDefinitionDictionary;
        /// <summary>
        /// Maps a permission type id to its type, so LoadPermissions can find the column named by
        /// the type's Description.
        /// </summary>
        private Dictionary<int, PermissionType> m_PermissionTypeDictionary;

        private IPermissionProvider m_PermissionProvider;

        #endregion

        #region Properties
        private IPermissionProvider PermissionProvider
        {
            // Looks the service up on first use and caches it. A null result is looked up again on
            // the next access.
            get
            {
                if (m_PermissionProvider == null)
                    m_PermissionProvider = WorkItem.Services.Get<IPermissionProvider>();
                return m_PermissionProvider;
            }
        }
        #endregion

        #region Load

        /// <summary>
        /// Recreates all four targets on every call, dropping any earlier tables. It must run
        /// before AddComponentRoleCombinations, which adds rows to these tables.
        /// </summary>
        public void SetDataSetColumns()
        {
            m_PermissionTarget = new SortedList();
            m_PermissionTarget.Add(PermissionScope.Process, new PermissionTarget(PermissionScope.Process));
            m_PermissionTarget.Add(PermissionScope.DataSource, new PermissionTarget(PermissionScope.DataSource));
            m_PermissionTarget.Add(PermissionScope.Transaction, new PermissionTarget(PermissionScope.Transaction));
            m_PermissionTarget.Add(PermissionScope.WebPage, new PermissionTarget(PermissionScope.WebPage));

            dsPermissionType = PermissionProvider.GetPermissionTypes();
            // A duplicate type id makes Add throw.
            m_PermissionTypeDictionary = new Dictionary<int, PermissionType>(dsPermissionType.Length);
            foreach (PermissionType permissionType in dsPermissionType)
            {
                m_PermissionTypeDictionary.Add(permissionType.Id, permissionType);
            }
            // Relies on dsPermissionType having just been read.
            AddPermissionColumns();
        }

        public void Load()
        {
            RoleProvider roleProvider = Roles.Provider;
            dsRoles = roleProvider.GetAllRoles();
            dsVallevanObjects = PermissionProvider.GetPermissionTargetDefinitions();
            // Definitions are loaded before LoadPermissions, which looks each granted name up in
            // the dictionary.
            LoadPermissionDefinitions();

            dsRolePermission = PermissionProvider.GetRolePermissions();

            // Order matters: tables and columns exist before rows are added, rows before granted
            // cells are ticked, and ticked cells before All/None are derived from them.
            SetDataSetColumns();
            AddComponentRoleCombinations();
            LoadPermissions();
            SetCompositeColumns();
            // Marks the loaded values as unchanged, so the grid's baseline is the stored state.
            foreach(PermissionTarget PermissionTarget in m_PermissionTarget.Values)
            {
                PermissionTarget.AcceptChanges();
            }
        }
        #endregion

        #region Permissions
        /// <summary>
        /// True only when at least one permission definition and at least one role exist.
        /// </summary>
        public bool CanAssignPermissions()
        {
            if (dsPermissions.Length > 0  && dsRoles.Length > 0)
                return true;
            return false;
        }

        private void LoadPermissionDefinitions()
        {
            dsPermissions = PermissionProvider.GetPermissionDefinitions();
            m_PermissionDefinitionDictionary = 
                new Dictionary<string, PermissionDefinition>(dsPermissions.Length);
            foreach (PermissionDefinition permDef in dsPermissions)
            {
                m_PermissionDefinitionDictionary.Add(permDef.Name, permDef);
            }
        }

 
        #endregion

        #region Event Handlers

        /// <summary>
        /// Saves first and then closes the first smart part in the "window" workspace. If Save
        /// throws, the close is never reached.
        /// </summary>
        [CommandHandler("SaveAndClose")]
        public void SaveAndClose(object sender, EventArgs e)
        {
            Save(sender, e);
            WorkItem.Workspaces["window"].Close( WorkItem.Workspaces["window"].SmartParts[0]);
        }

        [CommandHandler("Save")]
        public void Save(object sender, EventArgs e)
        {
            Dictionary<string, List<string>> rolesToRemove = 
                new Dictionary<string, List<string>>();
            Dictionary<string, List<string>> newRolePermissions = 
                new Dictionary<string, List<string>>();
            foreach(PermissionType permissionType in dsPermissionType)
            {
                // Each permission type walks the whole table of its scope and reads only its own
                // column. A table holding three types is therefore walked three times.
                foreach (PermissionTargetPermissions.PermissionsRow permissionRow in ((PermissionTarget)m_PermissionTarget[permissionType.Scope]).Permissions)
                {
                    // Builds the name in the form the provider stores, so it can be compared with
                    // dsRolePermission.
                    string permissionName = GetPermissionName(permissionRow.VallevanObjectName,
                              permissionType.Scope, permissionType.Description);

                    bool existingRolePermission = GetRolePermissionRow(permissionRow.RoleName,
                        permissionName);

                    // Columns default to false, so a cell never ticked reads as not granted.
                    if ((bool)permissionRow[permissionType.Description])
                    {
                        // Only cells that differ from the stored grants are collected. An
                        // unchanged grid sends two empty arrays.
                        if (!existingRolePermission)
                        {
                            List<string> permissions;
                            if (newRolePermissions.ContainsKey(permissionRow.RoleName))
                                permissions = newRolePermissions[permissionRow.RoleName];
                            else
                            {
                                permissions = new List<string>();
                                newRolePermissions.Add(permissionRow.RoleName, permissions);
                            }
                            permissions.Add(permissionName);
                        }
                    }
                    else
                    {
                        // A cleared cell whose permission is currently stored becomes a revocation
                        // for that role.
                        if (existingRolePermission)
                        {
                            List<string> permissions;
                            if (rolesToRemove.ContainsKey(permissionRow.RoleName))
                                permissions = rolesToRemove[permissionRow.RoleName];
                            else
                            {
                                permissions = new List<string>();
                                rolesToRemove.Add(permissionRow.RoleName, permissions);
                            }
                            permissions.Add(permissionName);
                        }
                    }
                }
            }
            
            // Grants and revocations go to the provider in a single call.
            PermissionProvider.UpdateRolePermissions(
                GetRolePermissionsFromDictionary(newRolePermissions),
                GetRolePermissionsFromDictionary(rolesToRemove));

            dsRolePermission = PermissionProvider.GetRolePermissions();
        }

        /// <summary>
        /// Turns role → names into one RolePermission per role, in dictionary enumeration order.
        /// For example, {"Admin": ["Orders.Read", "Orders.Write"]} gives one entry with Permissions
        /// of length 2. An empty dictionary gives an empty array.
        /// </summary>
        private static RolePermission[] GetRolePermissionsFromDictionary(
            Dictionary<string, List<string>> rolePermissions)
        {
            RolePermission[] newRolePermissions = new RolePermission[rolePermissions.Count];
            int index = 0;
            foreach (string roleName in rolePermissions.Keys)
            {
                RolePermission newRolePermission = new RolePermission(); 
                newRolePermission.RoleName = roleName; 
                newRolePermission.Permissions = 
                    new string[rolePermissions[roleName].Count];
                newRolePermissions[index] = newRolePermission;
                int i = 0;
                foreach (string permissionName in rolePermissions[roleName])
                {
                    newRolePermission.Permissions[i] = permissionName;
                    i++;
                }
                index++;
            }
            return newRolePermissions;
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Null until SetDataSetColumns has run.
        /// </summary>
        public SortedList PermissionTarget
        {
            get
            {
                return m_PermissionTarget;
            }
        }

        /// <summary>
        /// Each permission type adds a bool column, named by its Description, to its scope's table.
        /// The column is tagged PermissionColumn="true", which PermissionTarget uses to tell
        /// permission cells apart. Two types with the same Description in one scope make
        /// Columns.Add throw.
        /// </summary>
        private void AddPermissionColumns()
        {
            foreach(PermissionType permissionType in dsPermissionType)
            {
                DataColumn newColumn = new DataColumn(permissionType.Description, 
                    typeof(bool));
                newColumn.ExtendedProperties.Add("PermissionColumn", "true");
                newColumn.AllowDBNull = true;
                newColumn.DefaultValue = false;
                ((PermissionTarget)m_PermissionTarget[permissionType.Scope]).PermissionTargetPermissions.Permissions.Columns.Add(newColumn);
            }
            
            // Runs after the type columns are added, so the column count behind HasAllNoneColumns
            // already includes them.
            foreach(PermissionTarget PermissionTarget in m_PermissionTarget.Values)
            {
                if (PermissionTarget.HasAllNoneColumns)
                {
                    PermissionTarget.Permissions.Columns.Add(CreateDataColumn("All", "AllColumn", "true"));
                    PermissionTarget.Permissions.Columns.Add(CreateDataColumn("None", "NoneColumn", "true"));
                }
            }
        }

        /// <summary>
        /// The All and None columns carry the AllColumn/NoneColumn keys, not PermissionColumn, so
        /// they are never counted as permission cells themselves.
        /// </summary>
        private DataColumn CreateDataColumn(string name, string metadataKey, string metadataValue)
        {
            DataColumn newColumn = new DataColumn(name, typeof(bool));
            newColumn.ExtendedProperties.Add(metadataKey, metadataValue);
            newColumn.Caption = name;
            newColumn.AllowDBNull = true;
            newColumn.DefaultValue = false;
            return newColumn;
        }

        /// <summary>
        /// Adds one row per role and target definition to the definition's scope table. For
        /// example, 3 roles and 5 definitions give 15 rows in total.
        /// </summary>
        private void AddComponentRoleCombinations()
        {
            foreach (string role in dsRoles)
            {
                foreach (PermissionTargetDefinition DIObject in dsVallevanObjects)
                {
                    ((PermissionTarget)m_PermissionTarget[DIObject.Scope]).Permissions.AddPermissionsRow(role, DIObject.TargetName);
                }
            }
        }

        /// <summary>
        /// For each stored grant, finds its definition, picks the table from ObjectType cast to a
        /// scope, finds the row for the role and object, and sets the type's column to true. Each
        /// granted name needs a definition and a row built by AddComponentRoleCombinations.
        /// Otherwise the dictionary lookup throws, or Find returns null and the indexer on it
        /// throws.
        /// </summary>
        private void LoadPermissions()
        {
            foreach (RolePermission rolePermission in dsRolePermission)
            {
                foreach (string permissionName in rolePermission.Permissions)
                {
                    PermissionDefinition permDef = m_PermissionDefinitionDictionary[permissionName];
                    PermissionTarget PermissionTarget = ((
                        PermissionTarget)m_PermissionTarget[(PermissionScope)permDef.ObjectType]);
                    PermissionTargetPermissions.PermissionsRow permissionRow =
                        (PermissionTargetPermissions.PermissionsRow)PermissionTarget.Permissions.Rows.Find(
                            new object[] { rolePermission.RoleName,
                                permDef.VallevanObjectName });
                    permissionRow[m_PermissionTypeDictionary[permDef.PermissionTypeId].Description] = true;
                    
                }
            }
        }

        /// <summary>
        /// Derives All/None for every row of each table that has those columns.
        /// </summary>
        private void SetCompositeColumns()
        {
            foreach(PermissionTarget PermissionTarget in m_PermissionTarget.Values)
            {
                if (PermissionTarget.HasAllNoneColumns)
                {
                    foreach (PermissionTargetPermissions.PermissionsRow permissionRow in PermissionTarget.Permissions)
                    {
                        PermissionTarget.SetAllNoneColumnValues(permissionRow);
                    }
                }
            }
            
        }

        /// <summary>
        /// Returns whether the role already holds the permission. The role name is compared
        /// case-insensitively; the permission name is compared exactly.
        /// </summary>
        private bool GetRolePermissionRow(string roleName, string permissionName)
        {
            foreach (RolePermission rolePermissions in dsRolePermission)
            {
                if (String.Compare(rolePermissions.RoleName, roleName, true) == 0)
                {
                    foreach (string DIObject in rolePermissions.Permissions)
                    {
                        if (DIObject == permissionName)
                            return true;
                    }
                }
                    
            }
            return false;
        }

        /// <summary>
        /// DataSource and Transaction use "object.action", Process uses "object$action", and both
        /// trim the object and drop spaces from the action. For example, object " Orders " with
        /// action "Can Read" gives "Orders.CanRead" or "Orders$CanRead". Any other scope returns
        /// the action unchanged, spaces included.
        /// </summary>
        public static string GetPermissionName(string dekaritObject, PermissionScope componentType, string action)
        {
            if (componentType == PermissionScope.DataSource || componentType == PermissionScope.Transaction)
                return String.Format("{0}.{1}", dekaritObject.Trim(), 
                    action.Replace(" ",""));
            else if (componentType == PermissionScope.Process)
                return String.Format("{0}${1}", dekaritObject.Trim(), 
                    action.Replace(" ",""));
            return action;
            
        }

        #endregion
    }
}
