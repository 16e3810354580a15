/*
 * Forwards every permission, permission type and role-permission call of IWCFPermissionProvider to
 * the service over a WCF channel, one round trip per call. The endpoint comes from
 * system.serviceModel through ClientBase's parameterless constructor, and the proxy adds no state,
 * checks or caching of its own.
 */
using System.ServiceModel;
using Vallevan.EnterpriseLibrary.Security;
using Vallevan.EnterpriseLibrary.Security.WCF;

namespace Vallevan.Security.RemoteProvidersClient.WCF
{
	/// <summary>
	/// Client of the permission service, through the client endpoint of its contract in
	/// system.serviceModel.
	/// </summary>
	public class WCFPermissionProviderProxy : ClientBase<IWCFPermissionProvider>, IWCFPermissionProvider
	{
		public string[] GetPermissions()
		{
			return Channel.GetPermissions();
		}

		public PermissionDefinition[] GetPermissionDefinitions()
		{
			return Channel.GetPermissionDefinitions();
		}

		public void AddPermissionDefinition(PermissionDefinition definition)
		{
			Channel.AddPermissionDefinition(definition);
		}

		public void DeletePermissionDefinition(PermissionDefinition definition)
		{
			Channel.DeletePermissionDefinition(definition);
		}

		public void UpdatePermissionDefinition(PermissionDefinition definition)
		{
			Channel.UpdatePermissionDefinition(definition);
		}

		/// <summary>
		/// The whole array goes in one message; the proxy does not split it or check it for null or
		/// duplicates.
		/// </summary>
		public void SavePermissions(PermissionDefinition[] permissions)
		{
			Channel.SavePermissions(permissions);
		}

		public PermissionType[] GetPermissionTypes()
		{
			return Channel.GetPermissionTypes();
		}

		public void AddPermissionType(PermissionType type)
		{
			Channel.AddPermissionType(type);
		}

		public void DeletePermissionType(int permissionTypeId)
		{
			Channel.DeletePermissionType(permissionTypeId);
		}

		public void UpdatePermissionType(PermissionType type)
		{
			Channel.UpdatePermissionType(type);
		}

		/// <summary>
		/// Both lists travel in the same call, so the service receives the additions and removals
		/// together.
		/// </summary>
		public void UpdateRolePermissions(RolePermission[] addedRolePermissions, RolePermission[] deletedRolePermissions)
		{
			Channel.UpdateRolePermissions(addedRolePermissions, deletedRolePermissions);
		}

		public RolePermission[] GetRolePermissions(string roleName)
		{
			return Channel.GetRolePermissions(roleName);
		}

		public PermissionTargetDefinition[] GetPermissionTargetDefinitions()
		{
			return Channel.GetPermissionTargetDefinitions();
		}
	}
}
