/*
 * Holds one scope's permission table: a row per role and object, plus the bool columns added by
 * the controller. It also creates the UI companion for that table. Columns tagged
 * PermissionColumn="true" are the permission cells. SetAllNoneColumnValues derives the All and
 * None columns from them, while SetAllValues and SetNoneValues set every tagged cell along with
 * both composite columns.
 */
using System;
using System.Data;

using Vallevan.EnterpriseLibrary.Security;
using Vallevan.EnterpriseLibrary.Security.Database.Administration;

namespace Vallevan.Security.UI
{
    public class PermissionTarget
    {
        #region Fields
        PermissionTargetPermissions m_PermissionTargetDataSet;
        PermissionScope m_ComponentType;
        PermissionTargetUI m_PermissionTargetUI;

        #endregion

        #region Constructors

        

        /// <summary>
        /// Sets the display captions, then passes this object to the UI after the dataset and scope
        /// fields are already assigned.
        /// </summary>
        public PermissionTarget(PermissionScope componentType)
        {
            m_PermissionTargetDataSet = new PermissionTargetPermissions();
            m_PermissionTargetDataSet.Permissions.Columns["RoleName"].Caption = "Role";
            m_PermissionTargetDataSet.Permissions.Columns["VallevanObjectName"].Caption = "Object";
            m_ComponentType = componentType;
            m_PermissionTargetUI = new PermissionTargetUI(this);
        }

        #endregion

        #region Properties

        public PermissionTargetUI PermissionTargetUI
        {
            get
            {
                return m_PermissionTargetUI;
            }
        }

        public PermissionScope PermissionScope
        {
            get
            {
                return m_ComponentType;
            }
        }

        public PermissionTargetPermissions PermissionTargetPermissions
        {
            get
            {
                return m_PermissionTargetDataSet;
            }
        }

        public PermissionTargetPermissions.PermissionsDataTable Permissions
        {
            get
            {
                return this.m_PermissionTargetDataSet.Permissions;
            }
        }

        public void AcceptChanges()
        {
            m_PermissionTargetDataSet.AcceptChanges();
        }

        /// <summary>
        /// True once the table has more than four columns, counting its built-in ones. The
        /// controller checks this after adding type columns. Once All and None are added it stays
        /// true, which SetCompositeColumns relies on.
        /// </summary>
        public bool HasAllNoneColumns
        {
            get
            {
                return (this.m_PermissionTargetDataSet.Permissions.Columns.Count > 4);
            }
        }

        /// <summary>
        /// All stays true only if every tagged cell is true, and None only if every tagged cell is
        /// false. For example, cells true, false, true give All false and None false. With no
        /// tagged columns both end up true.
        /// </summary>
        public void SetAllNoneColumnValues(PermissionTargetPermissions.PermissionsRow permissionsRow)
        {
            if (permissionsRow.Table.Columns["All"] != null)
            {
                bool AllValue = true;
                bool NoneValue = true;
                foreach (DataColumn column in this.m_PermissionTargetDataSet.Permissions.Columns)
                {
                    if (column.ExtendedProperties["PermissionColumn"] != null &&
                        ((string)column.ExtendedProperties["PermissionColumn"]) == "true")
                    {
                        if (!(bool)permissionsRow[column])
                        {
                            AllValue = false;
                        }
                        else
                        {
                            NoneValue = false;
                        }
                    }
                }
                permissionsRow["All"] = AllValue;
                permissionsRow["None"] = NoneValue;
            }
        }

        /// <summary>
        /// Writes "All" and "None" without checking they exist, so it is only usable on tables
        /// where HasAllNoneColumns added them.
        /// </summary>
        public void SetAllValues(PermissionTargetPermissions.PermissionsRow permissionsRow)
        {
            foreach (DataColumn column in this.m_PermissionTargetDataSet.Permissions.Columns)
            {
                if (column.ExtendedProperties["PermissionColumn"] != null &&
                    ((string)column.ExtendedProperties["PermissionColumn"]) == "true")
                {
                    permissionsRow[column] = true;
                }
            }   
            permissionsRow["All"] = true;
            permissionsRow["None"] = false;
        }

        /// <summary>
        /// Mirror of SetAllValues: clears every tagged cell and sets None. It has the same need for
        /// the All and None columns.
        /// </summary>
        public void SetNoneValues(PermissionTargetPermissions.PermissionsRow permissionsRow)
        {
            foreach (DataColumn column in this.m_PermissionTargetDataSet.Permissions.Columns)
            {
                if (column.ExtendedProperties["PermissionColumn"] != null && 
                    ((string)column.ExtendedProperties["PermissionColumn"]) == "true")
                {
                    permissionsRow[column] = false;
                }
            }
            permissionsRow["All"] = false;
            permissionsRow["None"] = true;
        }



        #endregion


    }
}
