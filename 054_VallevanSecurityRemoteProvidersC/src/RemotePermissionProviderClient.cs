/*
 * Permission provider that holds a proxy to the remote permission web service, passes each call
 * straight to it, and returns whatever the proxy returns. It keeps no state of its own besides
 * that proxy and caches nothing, so every read is a fresh remote call and every write takes effect
 * only on the server. Exceptions from the proxy propagate to the caller unchanged.
 */
using System.Security.Principal;

using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;

using Vallevan.EnterpriseLibrary.Security;

namespace Vallevan.Security.RemoteProvidersClient.WSE
{
	/// <summary>
	/// Permission provider that forwards every operation to the remote permission web service.
	/// </summary>
	[ConfigurationElementType(typeof(RemotePermissionProviderData))]
	public class RemotePermissionProviderClient : IPermissionProvider
	{
		/// <summary>
		/// This proxy is the only thing every method here depends on.
		/// RemotePermissionProviderAssembler supplies it already configured with an address and
		/// authentication.
		/// </summary>
		private IRemotePermissionProviderProxy m_InnerProvider;

		public RemotePermissionProviderClient(IRemotePermissionProviderProxy innerProvider)
		{
			// The proxy is stored without a null check, so a null proxy fails only at the first
			// operation, with a NullReferenceException.
			this.m_InnerProvider = innerProvider;
		}

		/// <summary>
		/// The principal is not sent; the service answers for the caller it authenticated.
		/// </summary>
		public string[] GetPermissions(IPrincipal principal)
		{
			// The principal argument is never read, so passing null is accepted.
			return this.m_InnerProvider.GetPermissions();
		}

		public PermissionDefinition[] GetPermissionDefinitions()
		{
			// Definitions are fetched anew on every call rather than kept here.
			return this.m_InnerProvider.GetPermissionDefinitions();
		}

		public void AddPermissionDefinition(PermissionDefinition definition)
		{
			this.m_InnerProvider.AddPermissionDefinition(definition);
		}

		public void DeletePermissionDefinition(PermissionDefinition definition)
		{
			this.m_InnerProvider.DeletePermissionDefinition(definition);
		}

		public void UpdatePermissionDefinition(PermissionDefinition definition)
		{
			this.m_InnerProvider.UpdatePermissionDefinition(definition);
		}

		public void SavePermissions(PermissionDefinition[] permissions)
		{
			// The whole array is sent in one call.
			this.m_InnerProvider.SavePermissions(permissions);
		}

		public PermissionType[] GetPermissionTypes()
		{
			return this.m_InnerProvider.GetPermissionTypes();
		}

		public void AddPermissionType(PermissionType type)
		{
			this.m_InnerProvider.AddPermissionType(type);
		}

		public void DeletePermissionType(int permissionTypeId)
		{
			// Only the id is sent, not the type object.
			this.m_InnerProvider.DeletePermissionType(permissionTypeId);
		}

		public void UpdatePermissionType(PermissionType type)
		{
			this.m_InnerProvider.UpdatePermissionType(type);
		}

		public void UpdateRolePermissions(RolePermission[] addedRolePermissions, RolePermission[] deletedRolePermissions)
		{
			// Both arrays go in one call, so additions and deletions reach the service together.
			this.m_InnerProvider.UpdateRolePermissions(addedRolePermissions, deletedRolePermissions);
		}

		/// <summary>
		/// As in the other remote clients, the overload without a role name sends an empty one.
		/// </summary>
		public RolePermission[] GetRolePermissions()
		{
			return this.m_InnerProvider.GetRolePermissions("");
		}

		public RolePermission[] GetRolePermissions(string roleName)
		{
			// The role name is forwarded as given, null included.
			return this.m_InnerProvider.GetRolePermissions(roleName);
		}

		public PermissionTargetDefinition[] GetPermissionTargetDefinitions()
		{
			return this.m_InnerProvider.GetPermissionTargetDefinitions();
		}
	}
}
