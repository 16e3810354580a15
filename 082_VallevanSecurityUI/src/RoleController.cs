/*
 * Persists role edits through the ASP.NET Roles API. Membership changes are read from the row
 * states of the Role's Users table. Rows added since the last AcceptChanges are new members, and
 * rows deleted since then are removed ones. Insert creates the role and then adds its members,
 * Update applies removals and then additions, and Delete drops the role. CallUserSelectionList
 * adds a row for a picked user unless that user is already listed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.Security;
using Vallevan.Practices.CompositeUI;
using Vallevan.Practices.CompositeUI.Controllers;



namespace Vallevan.Security.UI
{
    public class RoleController : SimpleController<Role>
    {
        #region Controller Implementation

        /// <summary>
        /// Gives the same "Role already exists" message whether the existence check finds the role
        /// or CreateRole throws IndexAlreadyExistsException. Members are added only after the role
        /// has been created.
        /// </summary>
        protected override void Insert(Role simpleType)
        {
            if (!Roles.Provider.RoleExists(simpleType.Name))
            {
                try
                {
                    Roles.Provider.CreateRole(simpleType.Name);
                    string[] addedUsers = GetAddedUsers();
                    if (addedUsers.Length > 0)
                        Roles.AddUsersToRole(addedUsers, simpleType.Name);
                }
                catch (IndexAlreadyExistsException)
                { 
                    throw new ApplicationException("Role already exists"); 
                }
            }
            else
                throw new ApplicationException("Role already exists");

        }

        protected override void Update(Role simpleType)
        {
            // Removals run before additions, so a member removed and picked again in the same
            // edit is taken out and put back in.
            string[] deletedUsers = GetDeletedUsers();
            if (deletedUsers.Length > 0)
                Roles.RemoveUsersFromRole(deletedUsers, simpleType.Name); 
            string[] addedUsers = GetAddedUsers();
            if (addedUsers.Length > 0)
                Roles.AddUsersToRole(addedUsers, simpleType.Name);
        }

        /// <summary>
        /// Passing true asks the provider to refuse deleting a role that still has members.
        /// </summary>
        protected override void Delete(Role simpleType)
        {
            Roles.Provider.DeleteRole(simpleType.Name, true);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Only rows added since the table's last AcceptChanges count. A freshly loaded table
        /// yields an empty array.
        /// </summary>
        private string[] GetAddedUsers()
        {
            List<string> users = new List<string>();
            foreach (DataRow row in Users.Rows)
            {
                if (row.RowState == DataRowState.Added)
                    users.Add((String)row["UserName"]);
            }

            return users.ToArray();
        }

        private string[] GetDeletedUsers()
        {
            List<string> users = new List<string>();

            // Deleted rows are reachable only through a view filtered on the Deleted state.
            DataView removedItems = new DataView(Users, "", "", DataViewRowState.Deleted);
            foreach (DataRowView row in removedItems)
            {
                // A deleted row's current values cannot be read, so the name is taken from the
                // original version.
                users.Add((String)row.Row["UserName", DataRowVersion.Original]);
            }
            return users.ToArray();
        }
        #endregion

        public DataTable Users
        {
            get { return ((Role)Instance).Users; }
        }

        /// <summary>
        /// Runs the user picker. A null MembershipUser means nothing was chosen. Find looks the
        /// name up by the table's primary key, so a user already listed is not added twice.
        /// </summary>
        public void CallUserSelectionList()
        {
            UserSelectionListkWithWorkItem selectUserItem;
            selectUserItem = WorkItem.Items.AddNew<UserSelectionListkWithWorkItem>();
            selectUserItem.Run();

            if (selectUserItem.MembershipUser != null)
            {
                DataRow newuserRow;
                if (Users.Rows.Find(selectUserItem.MembershipUser.UserName) == null)
                {
                    newuserRow = Users.NewRow();
                    newuserRow["UserName"] = selectUserItem.MembershipUser.UserName;
                    Users.Rows.Add(newuserRow);
                }
            }

            // Hands focus back to this controller's work item once the picker is done.
            WorkItem.Activate();
        }
    }
}
