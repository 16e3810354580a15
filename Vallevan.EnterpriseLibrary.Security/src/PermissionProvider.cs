/*
 * Gives an abstract base that declares every IPermissionProvider member abstract. It holds no
 * state and adds no behaviour, so a derived provider must implement all of them.
 */
using System.Security.Principal;

namespace Vallevan.EnterpriseLibrary.Security
{
	/// <summary>
	/// PermissionFactory hands out IPermissionProvider, so a provider built from configuration only
	/// has to implement the interface; deriving from this class is one way to do that.
	/// </summary>
	public abstract class PermissionProvider : IPermissionProvider
	{
		public abstract string[] GetPermissions(IPrincipal principal);
		public abstract PermissionDefinition[] GetPermissionDefinitions();
		public abstract void AddPermissionDefinition(PermissionDefinition definition);
		public abstract void UpdatePermissionDefinition(PermissionDefinition definition);
		public abstract void DeletePermissionDefinition(PermissionDefinition definition);
		public abstract void SavePermissions(PermissionDefinition[] permissions);
		public abstract PermissionType[] GetPermissionTypes();
		public abstract void AddPermissionType(PermissionType type);
		public abstract void UpdatePermissionType(PermissionType type);
		public abstract void DeletePermissionType(int permissionTypeId);
		public abstract RolePermission[] GetRolePermissions();
		public abstract RolePermission[] GetRolePermissions(string roleName);
		public abstract void UpdateRolePermissions(RolePermission[] addedRolePermissions, RolePermission[] deletedRolePermissions);
		public abstract PermissionTargetDefinition[] GetPermissionTargetDefinitions();
	}
}
