/*
 * Exposes the application's configured ASP.NET role provider, taken from Roles.Provider, as a SOAP
 * web service. Each web method passes its arguments unchanged to that provider and returns the
 * result. The ApplicationName property is split into a get method and a set method.
 * RemoteRoleProviderWSE offers the same operations under the same namespace, with the WSE 3.0
 * ServerPolicy applied.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Services;
using System.Web.Services.Protocols;
using Vallevan.EnterpriseLibrary.Security;


namespace Vallevan.Security.RemoteProvidersServer
{
    [WebService(Namespace = LocalNamespace)]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class RemoteRoleProvider : System.Web.Services.WebService
    {
        protected const string LocalNamespace = "Vallevan.Security.RemoteProvidersServer/RemoteRoleProvider";
        protected RoleProvider m_InnerProvider;

        public RemoteRoleProvider()
        {
            // Roles.Provider is the shared default instance, so remote requests and the local
            // application use the same provider.
            this.m_InnerProvider = Roles.Provider;
        }

        [WebMethod]
        public string GetApplicationName()
        {
            return this.m_InnerProvider.ApplicationName;
        }

        [WebMethod]
        public void SetApplicationName(string value)
        {
            // Changes the name on the shared provider for every later caller, not just this
            // client.
            this.m_InnerProvider.ApplicationName = value;
        }

        [WebMethod]
        public void AddUsersToRoles(string[] usernames, string[] roleNames)
        {
            // Each listed user is added to each listed role, so two users and three roles give six
            // pairings.
            this.m_InnerProvider.AddUsersToRoles(usernames, roleNames);
        }

        [WebMethod]
        public void CreateRole(string roleName)
        {
            this.m_InnerProvider.CreateRole(roleName);
        }

        [WebMethod]
        public bool DeleteRole(string roleName, bool throwOnPopulatedRole)
        {
            // When throwOnPopulatedRole is true, the provider throws rather than delete a role
            // that still has members.
            return this.m_InnerProvider.DeleteRole(roleName, throwOnPopulatedRole);
        }

        [WebMethod]
        public string[]  FindUsersInRole(string roleName, string usernameToMatch)
        {
            // Returns users in roleName whose names match usernameToMatch. How the match is made
            // is up to the inner provider.
            return this.m_InnerProvider.FindUsersInRole(roleName, usernameToMatch);
        }

        [WebMethod]
        public string[] GetAllRoles()
        {
            return this.m_InnerProvider.GetAllRoles();
        }

        [WebMethod]
        public string[] GetRolesForUser(string username)
        {
            return this.m_InnerProvider.GetRolesForUser(username);
        }

        [WebMethod]
        public string[] GetUsersInRole(string roleName)
        {
            return this.m_InnerProvider.GetUsersInRole(roleName);
        }

        [WebMethod]
        public bool IsUserInRole(string username, string roleName)
        {
            return this.m_InnerProvider.IsUserInRole(username,roleName);
        }

        [WebMethod]
        public void RemoveUsersFromRoles(string[] usernames, string[] roleNames)
        {
            this.m_InnerProvider.RemoveUsersFromRoles(usernames,roleNames);
        }

         [WebMethod]
        public bool RoleExists(string roleName)
        {
            return this.m_InnerProvider.RoleExists(roleName);
        }

    }

    [WebService(Namespace = RemoteRoleProvider.LocalNamespace)]
    [Microsoft.Web.Services3.Policy("ServerPolicy")]
    public class RemoteRoleProviderWSE : RemoteRoleProvider
    {
        /// <summary>
        /// Empty, but the base constructor still runs and picks up Roles.Provider.
        /// </summary>
        public RemoteRoleProviderWSE()
        {
          
        }
        
    }
}
