/*
 * Lists roles and opens the role form for update or delete. Before opening, it reloads the role's
 * current members into role.Users and accepts changes, so RoleController's added/deleted row
 * detection starts from a clean baseline. Fill stores one Role per role name under
 * State["WorkWithList"].
 */
using System.Web.Security;
using Vallevan.Practices.CompositeUI;
using Vallevan.Practices.CompositeUI.Controllers;

namespace Vallevan.Security.UI
{
    public class RoleWorkWithController : SimpleWorkWithController<Role>
    {
        protected override Role CreateInstance()
        {
            // A new role starts with an empty name.
            return new Role("");
        }

        protected override ISimpleUserControl SmartPart
        {
            get
            {
                // Each read creates a new control.
                return new RoleFormUserControl();
            }
        }


        public override void Update(Role simpleType)
        {
            LoadRoleUsers(simpleType); 
            base.Show(simpleType, VallevanMode.CreateUpdate);
        }

        public override void Delete(Role simpleType)
        {
            LoadRoleUsers(simpleType);
            base.Show(simpleType, VallevanMode.Delete);
        }

        private static void LoadRoleUsers(Role role)
        {
            role.Users.Clear();
            foreach (string userInRole in Roles.GetUsersInRole(role.Name))
            {
                RoleUsersRow userRow = role.Users.NewRoleUsersRow();
                userRow.UserName = userInRole;
                role.Users.AddRoleUsersRow(userRow);
            }
            // Marks the loaded members as unchanged, so only later edits show up as Added or
            // Deleted rows.
            role.Users.AcceptChanges();
        }

        #region Provider Calls

        /// <summary>
        /// Builds the list from every role name the provider returns, in the provider's order.
        /// </summary>
        public void Fill()
        {
            string[] roles = Roles.Provider.GetAllRoles();
            Role[] allRoles = new Role[roles.Length];
            int index = 0;
            foreach (string rolename in roles)
            {
                allRoles[index++] = new Role(rolename);
            }

            State["WorkWithList"] = allRoles;
        }

        #endregion
    }
}
