/*
 * Declares the Remoting server's operations on permission definitions, permission types, role
 * permissions and permission targets.
 */
namespace Vallevan.EnterpriseLibrary.Security.Remoting
{
	/// <summary>
	/// The permission provider of the Remoting server; GetPermissions answers for the principal of
	/// the server's thread.
	/// </summary>
	public interface IRemotingServerPermissionProvider
	{
		string[] GetPermissions();
		PermissionDefinition[] GetPermissionDefinitions();
		void AddPermissionDefinition(PermissionDefinition definition);
		void DeletePermissionDefinition(PermissionDefinition definition);
		void UpdatePermissionDefinition(PermissionDefinition definition);
		void SavePermissions(PermissionDefinition[] permissions);
		PermissionType[] GetPermissionTypes();
		void AddPermissionType(PermissionType type);
		/// <summary>
		/// A permission type is deleted by its integer id, whereas a definition is deleted by
		/// passing the whole definition.
		/// </summary>
		void DeletePermissionType(int permissionTypeId);
		void UpdatePermissionType(PermissionType type);
		/// <summary>
		/// Takes the additions and the removals of role permissions together in one call.
		/// </summary>
		void UpdateRolePermissions(RolePermission[] addedRolePermissions, RolePermission[] deletedRolePermissions);
		RolePermission[] GetRolePermissions(string roleName);
		PermissionTargetDefinition[] GetPermissionTargetDefinitions();
	}
}
