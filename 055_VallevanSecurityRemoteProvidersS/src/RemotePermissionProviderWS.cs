/*
 * Exposes the configured permission provider as a SOAP web service for reading and maintaining
 * permission definitions, permission types and role-permission assignments. The constructor gets
 * the provider from PermissionFactory, and each web method forwards to it. GetPermissions and
 * Authorize answer for the calling user. The base class takes that user from the thread's current
 * principal. RemotePermissionProviderWSE overrides GetPermissions to use the principal from the
 * WSE security token instead, and Authorize follows, because it calls GetPermissions virtually.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Services;
using System.Web.Services.Protocols;
using Vallevan.EnterpriseLibrary.Security;
using Vallevan.EnterpriseLibrary.Security.Permissions;


namespace Vallevan.Security.RemoteProvidersServer
{
    [WebService(Namespace = LocalNamespace)]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class RemotePermissionProvider : System.Web.Services.WebService
    {
        protected const string LocalNamespace = "Vallevan.Security.RemoteProvidersServer/RemotePermissionProvider";
        protected IPermissionProvider m_InnerProvider;

        public RemotePermissionProvider()
        {
            // Resolved again for every request, because ASP.NET creates a new service instance per
            // call.
            this.m_InnerProvider = PermissionFactory.GetPermissionProvider();
        }

        [WebMethod()]
        public virtual string[] GetPermissions()
        {
            // Uses the principal attached to the request thread, which ASP.NET sets to the user
            // authenticated for this request.
            return this.m_InnerProvider.GetPermissions(System.Threading.Thread.CurrentPrincipal);
        }

        [WebMethod()]
        public void SavePermissions(PermissionDefinition[] permissions)
        {
            this.m_InnerProvider.SavePermissions(permissions);
        }


        [WebMethod()]
        public bool Authorize(string context)
        {
            // Compares exact, case-sensitive strings against the caller's permission names. With
            // permissions {"Orders.Read"}, the context "Orders.Read" returns true and
            // "orders.read" returns false. An empty list returns false.
            foreach (string s in this.GetPermissions())
            {
                if (s == context)
                {
                    return true;
                }
            }
            return false;
        }

        [WebMethod()]
        public PermissionDefinition[] GetPermissionDefinitions()
        {
            return this.m_InnerProvider.GetPermissionDefinitions();
        }

        [WebMethod()]
        public void AddPermissionDefinition(PermissionDefinition definition)
        {
            this.m_InnerProvider.AddPermissionDefinition(definition);
        }

        [WebMethod()]
        public void DeletePermissionDefinition(PermissionDefinition definition)
        {
            this.m_InnerProvider.DeletePermissionDefinition(definition);
        }

        [WebMethod()]
        public void UpdatePermissionDefinition(PermissionDefinition definition)
        {
            this.m_InnerProvider.UpdatePermissionDefinition(definition);
        }

        [WebMethod()]
        public PermissionType[] GetPermissionTypes()
        {
            return this.m_InnerProvider.GetPermissionTypes();
        }

        [WebMethod()]
        public void AddPermissionType(PermissionType type)
        {
            this.m_InnerProvider.AddPermissionType(type);
        }

        [WebMethod]
        public void DeletePermissionType(int  permissionTypeId)
        {
            this.m_InnerProvider.DeletePermissionType(permissionTypeId);
        }

        [WebMethod()]
        public void UpdatePermissionType(PermissionType type)
        {
            this.m_InnerProvider.UpdatePermissionType(type);
        }

        [ WebMethod()]
        public void UpdateRolePermissions(RolePermission[] addedRolePermissions, RolePermission[] deletedRolePermissions)
        {
            // Additions and deletions reach the provider in one call, so a client sends its whole
            // change set together.
            this.m_InnerProvider.UpdateRolePermissions(addedRolePermissions, deletedRolePermissions);
        }

        [WebMethod()]
        public RolePermission[] GetRolePermissions(string roleName)
        {
            return this.m_InnerProvider.GetRolePermissions(roleName);
        }

        [WebMethod()]
        public PermissionTargetDefinition[] GetPermissionTargetDefinitions()
        {
            return this.m_InnerProvider.GetPermissionTargetDefinitions();
        }
    }

    /// <summary>
    /// Publishes under the base class's namespace, with the configured ServerPolicy applied to its
    /// messages.
    /// </summary>
    [WebService(Namespace = RemotePermissionProvider.LocalNamespace)]
    [Microsoft.Web.Services3.Policy("ServerPolicy")]
    public class RemotePermissionProviderWSE : RemotePermissionProvider
    {
        [WebMethod()]
        public override string[] GetPermissions()
        {
            // Takes the principal from the identity token of the current WSE SOAP request, so
            // Authorize on this endpoint also checks that identity.
            return this.m_InnerProvider.GetPermissions(Microsoft.Web.Services3.RequestSoapContext.Current.IdentityToken.Principal);
        }
    }
}
