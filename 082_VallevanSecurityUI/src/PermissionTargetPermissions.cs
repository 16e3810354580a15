/*
 * A typed DataSet holding one Permissions table, whose rows come back as PermissionsRow objects
 * with typed accessors for role and object name. A row is identified by role and object name
 * together, while Id is numbered automatically.
 */
using System;
using System.Collections;
using System.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.Administration
{
    /// <summary>
    /// The grid of the permission editor for one scope: a row per role and target object (the key),
    /// with an id and a description; the editor adds a column per permission type.
    /// </summary>
    public class PermissionTargetPermissions : DataSet
    {
        private PermissionsDataTable m_Permissions;

        public PermissionTargetPermissions()
        {
            DataSetName = "PermissionTargetPermissions";
            m_Permissions = new PermissionsDataTable();
            Tables.Add(m_Permissions);
        }

        public PermissionsDataTable Permissions
        {
            get { return m_Permissions; }
        }

        public class PermissionsDataTable : DataTable, IEnumerable
        {
            public PermissionsDataTable()
                : base("Permissions")
            {
                // Id is filled in when a row is added: 0 for the first row, then 1, 2 and so on,
                // using the default seed and step.
                DataColumn id = Columns.Add("Id", typeof(int));
                id.AutoIncrement = true;
                DataColumn roleName = Columns.Add("RoleName", typeof(string));
                DataColumn objectName = Columns.Add("VallevanObjectName", typeof(string));
                Columns.Add("Description", typeof(string));
                // The key is role plus object name, so adding the same pair twice throws a
                // ConstraintException, and Rows.Find needs both values.
                PrimaryKey = new DataColumn[] { roleName, objectName };
            }

            public PermissionsRow AddPermissionsRow(string roleName, string vallevanObjectName)
            {
                // The cast holds because NewRowFromBuilder creates a PermissionsRow; Description
                // stays null until it is set.
                PermissionsRow row = (PermissionsRow)NewRow();
                row.RoleName = roleName;
                row.VallevanObjectName = vallevanObjectName;
                Rows.Add(row);
                return row;
            }

            /// <summary>
            /// Lets foreach walk the table's rows directly.
            /// </summary>
            public IEnumerator GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            /// <summary>
            /// Both this override and NewRowFromBuilder are needed for NewRow to return the typed
            /// row.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(PermissionsRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new PermissionsRow(builder);
            }
        }

        public class PermissionsRow : DataRow
        {
            internal PermissionsRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string RoleName
            {
                // A DBNull in the column makes this cast fail.
                get { return (string)this["RoleName"]; }
                set { this["RoleName"] = value; }
            }

            public string VallevanObjectName
            {
                get { return (string)this["VallevanObjectName"]; }
                set { this["VallevanObjectName"] = value; }
            }
        }
    }
}
