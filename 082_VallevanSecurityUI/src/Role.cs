/*
 * A Role keeps a name and its own RoleUsersDataTable of user names, which callers fill or clear in
 * place because the property has no setter. FromArrayToList turns an array of names into Roles in
 * the same order, each with an empty users table. RoleUsersDataTable is a typed table: overriding
 * GetRowType and NewRowFromBuilder makes NewRow create RoleUsersRow objects, which is what lets
 * NewRoleUsersRow cast its result. UserName is the table's primary key, so adding a second row
 * with the same name throws a ConstraintException.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Vallevan.Security.UI
{
    /// <summary>
    /// A role by name, with the users in it as edited in the role form.
    /// </summary>
    public class Role
    {
        private string m_Name;
        /// <summary>
        /// One table per Role, created with it and never replaced.
        /// </summary>
        private RoleUsersDataTable m_Users = new RoleUsersDataTable();

        public Role(string name)
        {
            m_Name = name;
        }

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public RoleUsersDataTable Users
        {
            get { return m_Users; }
        }

        public static List<Role> FromArrayToList(string[] roleNames)
        {
            // The list is sized to the array, e.g. three names give three Roles. A null array
            // throws on Length.
            List<Role> roles = new List<Role>(roleNames.Length);
            foreach (string roleName in roleNames)
                roles.Add(new Role(roleName));
            return roles;
        }
    }

    /// <summary>
    /// The users of a role, keyed by user name.
    /// </summary>
    public class RoleUsersDataTable : DataTable
    {
        public RoleUsersDataTable()
            : base("RoleUsers")
        {
            // Columns.Add returns the new column, which becomes the single-column key. A key
            // column also rejects null values.
            PrimaryKey = new DataColumn[] { Columns.Add("UserName", typeof(string)) };
        }

        public RoleUsersRow NewRoleUsersRow()
        {
            return (RoleUsersRow)NewRow();
        }

        public void AddRoleUsersRow(RoleUsersRow row)
        {
            Rows.Add(row);
        }

        protected override Type GetRowType()
        {
            return typeof(RoleUsersRow);
        }

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
        {
            return new RoleUsersRow(builder);
        }
    }

    public class RoleUsersRow : DataRow
    {
        internal RoleUsersRow(DataRowBuilder builder)
            : base(builder)
        {
        }

        public string UserName
        {
            // The value is stored as an object and cast back to string.
            get { return (string)this["UserName"]; }
            set { this["UserName"] = value; }
        }
    }

    public class RoleUsersRowChangeEvent : EventArgs
    {
    }
}
