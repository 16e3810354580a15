/*
 * Exposes the permission provider to callers outside this application domain. As a
 * MarshalByRefObject, the class is used through a proxy and runs on the server side. Every method
 * forwards unchanged to InnerProvider, which gets its provider from PermissionFactory on first use
 * and then keeps it. Reads and changes of permission definitions, permission types, target
 * definitions and role permissions all pass through it.
 */
using System;
using Vallevan.EnterpriseLibrary.Security;
using System.Security.Permissions;
using Vallevan.EnterpriseLibrary.Security.Permissions;
using Vallevan.EnterpriseLibrary.Security.Remoting;
using System.Threading;

namespace Vallevan.Security.RemotingServerProvider
{
	public partial class RemotingServerPermissionProvider: MarshalByRefObject, IRemotingServerPermissionProvider
	{
        /// <summary>
        /// Protected so a subclass can supply its own provider; while it stays null, the getter
        /// fills it from PermissionFactory.
        /// </summary>
        protected IPermissionProvider m_InnerProvider;
        /// <summary>
        /// The constructor does no work, so no provider is resolved until the first method call.
        /// </summary>
        public RemotingServerPermissionProvider()
        {
            
        } 

		public IPermissionProvider InnerProvider
		{
			get
			{
				if (m_InnerProvider == null)
				{
					m_InnerProvider = PermissionFactory.GetPermissionProvider();
				}
				return m_InnerProvider;
			}
		}

        public string[] GetPermissions()
        {
            // There is no user argument: permissions are looked up for Thread.CurrentPrincipal,
            // the principal of the server thread running this call. The result therefore depends
            // on whatever identity the host has set on that thread.
            return InnerProvider.GetPermissions(Thread.CurrentPrincipal);
        }

        public PermissionDefinition[] GetPermissionDefinitions()
        {
            return InnerProvider.GetPermissionDefinitions();
        }

        public void AddPermissionDefinition(PermissionDefinition definition)
        {
            InnerProvider.AddPermissionDefinition(definition);
        }

        public void DeletePermissionDefinition(PermissionDefinition definition)
        {
            InnerProvider.DeletePermissionDefinition(definition);
        }

        public void UpdatePermissionDefinition(PermissionDefinition definition)
        {
            InnerProvider.UpdatePermissionDefinition(definition);
        }

        public void SavePermissions(PermissionDefinition[] permissions)
        {
            InnerProvider.SavePermissions(permissions);
        }

        public PermissionType[] GetPermissionTypes()
        {
            return InnerProvider.GetPermissionTypes();
        }

        public void AddPermissionType(PermissionType type)
        {
            InnerProvider.AddPermissionType(type);
        }

        public void DeletePermissionType(int permissionTypeId)
        {
            InnerProvider.DeletePermissionType(permissionTypeId);
        }

        public void UpdatePermissionType(PermissionType type)
        {
            InnerProvider.UpdatePermissionType(type);
        }

        public void UpdateRolePermissions(RolePermission[] addedRolePermissions, RolePermission[] deletedRolePermissions)
        {
            InnerProvider.UpdateRolePermissions(addedRolePermissions, deletedRolePermissions);
        }

        public RolePermission[] GetRolePermissions(string roleName)
        {
            return InnerProvider.GetRolePermissions(roleName);
        }

        public PermissionTargetDefinition[] GetPermissionTargetDefinitions()
        {
            return InnerProvider.GetPermissionTargetDefinitions();
        }
	}
}
