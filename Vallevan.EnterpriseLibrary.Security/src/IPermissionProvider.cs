/*
 * The contract that every permission provider meets, whether it is built by PermissionFactory or
 * reached through the WCF service. Reads return arrays of the serializable data classes, and
 * writes take the same classes.
 */
using System.Security.Principal;

namespace Vallevan.EnterpriseLibrary.Security
{
	/// <summary>
	/// Keeps the permissions of one application: their definitions and types, and which roles
	/// hold them.
	/// </summary>
	public interface IPermissionProvider
	{
		/// <summary>
		/// Answers with permission names, the same kind of strings that RolePermission.Permissions
		/// lists for a role.
		/// </summary>
		string[] GetPermissions(IPrincipal principal);
		PermissionDefinition[] GetPermissionDefinitions();
		void AddPermissionDefinition(PermissionDefinition definition);
		void UpdatePermissionDefinition(PermissionDefinition definition);
		void DeletePermissionDefinition(PermissionDefinition definition);
		void SavePermissions(PermissionDefinition[] permissions);
		PermissionType[] GetPermissionTypes();
		void AddPermissionType(PermissionType type);
		void UpdatePermissionType(PermissionType type);
		void DeletePermissionType(int permissionTypeId);
		/// <summary>
		/// Returns the grants of every role; the overload below narrows the result to one role.
		/// </summary>
		RolePermission[] GetRolePermissions();
		RolePermission[] GetRolePermissions(string roleName);
		/// <summary>
		/// Takes the additions and the removals as separate arrays, so a caller passes only what
		/// changed.
		/// </summary>
		void UpdateRolePermissions(RolePermission[] addedRolePermissions, RolePermission[] deletedRolePermissions);
		PermissionTargetDefinition[] GetPermissionTargetDefinitions();
	}
}
