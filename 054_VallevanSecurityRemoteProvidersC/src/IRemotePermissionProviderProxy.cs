/*
 * Declares the client contract for a remote permission service. It covers authorizing a context,
 * reading and editing permission definitions and types, and changing which permissions roles hold.
 */
using Vallevan.EnterpriseLibrary.Security;


namespace Vallevan.Security.RemoteProvidersClient.WSE
{
	public interface IRemotePermissionProviderProxy
	{
		string Url { get; set; }
        bool UseDefaultCredentials { get; set; }
		int AuthenticationProviderType { get; set; }
		string WindowsAuthenticationMethod { get; set; }

		bool Authorize(string context);

		string[] GetPermissions();

		PermissionDefinition[] GetPermissionDefinitions();
		
		void AddPermissionDefinition(PermissionDefinition definition);
		
		void DeletePermissionDefinition(PermissionDefinition definition);

		void UpdatePermissionDefinition(PermissionDefinition definition);

		void SavePermissions(PermissionDefinition[] permissions);

		PermissionType[] GetPermissionTypes();
		
		void AddPermissionType(PermissionType type);
		
		/// <summary>
		/// Types are deleted by id, whereas definitions are deleted by passing the whole object.
		/// </summary>
		void DeletePermissionType(int permissionTypeId);

		void UpdatePermissionType(PermissionType type);

		/// <summary>
		/// Role permissions to add and to remove are passed in one call as two separate arrays.
		/// </summary>
		void UpdateRolePermissions(RolePermission[] addedRolePermissions, RolePermission[] deletedRolePermissions);

		RolePermission[] GetRolePermissions(string roleName);

		PermissionTargetDefinition[] GetPermissionTargetDefinitions();

	}
}
