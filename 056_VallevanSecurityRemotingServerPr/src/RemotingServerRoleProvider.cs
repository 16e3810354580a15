/*
 * Exposes the ASP.NET role provider to callers outside this application domain through
 * MarshalByRefObject. Each method forwards unchanged to InnerProvider, which defaults to the
 * configured Roles.Provider, looked up on first access and cached in m_InnerProvider.
 */
using System;
using System.Web.Security;
using Vallevan.EnterpriseLibrary.Security.Remoting;

namespace Vallevan.Security.RemotingServerProvider
{
	public class RemotingServerRoleProvider: MarshalByRefObject, IRemotingServerRoleProvider
	{
        /// <summary>
        /// Protected so a subclass can set another RoleProvider before the first call; once it is
        /// non-null, the getter leaves it alone.
        /// </summary>
        protected RoleProvider m_InnerProvider;
        public RoleProvider InnerProvider
        {
            get
            {
                if (m_InnerProvider == null)
                {
                    m_InnerProvider = Roles.Provider;
                }
                return m_InnerProvider;
            }
        }

        public string ApplicationName
        {
            get { return InnerProvider.ApplicationName; }
            // On the shared Roles.Provider instance, this changes the application name for every
            // user of that provider in this process.
            set { InnerProvider.ApplicationName = value; }
        }

        public void AddUsersToRoles(string[] usernames, string[] roleNames)
        {
            InnerProvider.AddUsersToRoles(usernames, roleNames);
        }

        public void CreateRole(string roleName)
        {
            InnerProvider.CreateRole(roleName);
        }

        /// <summary>
        /// Under the RoleProvider contract, passing throwOnPopulatedRole as true makes deleting a
        /// role that still has members throw instead of deleting it.
        /// </summary>
        public bool DeleteRole(string roleName, bool throwOnPopulatedRole)
        {
            return InnerProvider.DeleteRole(roleName, throwOnPopulatedRole);
        }

        /// <summary>
        /// How usernameToMatch is matched, including any wildcards, is decided entirely by the
        /// inner provider.
        /// </summary>
        public string[] FindUsersInRole(string roleName, string usernameToMatch)
        {
            return InnerProvider.FindUsersInRole(roleName, usernameToMatch);
        }

        public string[] GetAllRoles()
        {
            return InnerProvider.GetAllRoles();
        }

        public string[] GetRolesForUser(string username)
        {
            return InnerProvider.GetRolesForUser(username);
        }

        public string[] GetUsersInRole(string roleName)
        {
            return InnerProvider.GetUsersInRole(roleName);
        }

        public bool IsUserInRole(string username, string roleName)
        {
            return InnerProvider.IsUserInRole(username, roleName);
        }

        public void RemoveUsersFromRoles(string[] usernames, string[] roleNames)
        {
            InnerProvider.RemoveUsersFromRoles(usernames, roleNames);
        }

        public bool RoleExists(string roleName)
        {
            return InnerProvider.RoleExists(roleName);
        }
    }
}
