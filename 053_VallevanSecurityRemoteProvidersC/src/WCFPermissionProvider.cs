/*
 * Implements IPermissionProvider as a thin client that hands each permission, permission type,
 * role-permission and target-definition call to one WCF proxy and returns its answers unchanged.
 * The class keeps no state besides that proxy.
 */
using System.Security.Principal;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ObjectBuilder;
using System.ServiceModel;
using Vallevan.EnterpriseLibrary.Security.Configuration;
using Vallevan.EnterpriseLibrary.Security;

namespace Vallevan.Security.RemoteProvidersClient.WCF
{
	/// <summary>
	/// Ties this provider to WCFPermissionProviderData, so Enterprise Library configuration that
	/// names that element type builds this class.
	/// </summary>
	[ConfigurationElementType(typeof(WCFPermissionProviderData))]
	public class WCFPermissionProvider : IPermissionProvider
	{
		WCFPermissionProviderProxy wcfPermissionProxy = new WCFPermissionProviderProxy();

		#region IPermissionProvider Members

		public string[] GetPermissions(IPrincipal principal)
		{
			// The principal argument is not sent because the proxy call takes no arguments, so
			// every principal gets the same answer from this client.
			return wcfPermissionProxy.GetPermissions();
		}

		public PermissionDefinition[] GetPermissionDefinitions()
		{
			return wcfPermissionProxy.GetPermissionDefinitions();
		}

		public void AddPermissionDefinition(PermissionDefinition definition)
		{
			wcfPermissionProxy.AddPermissionDefinition(definition);
		}

		public void DeletePermissionDefinition(PermissionDefinition definition)
		{
			wcfPermissionProxy.DeletePermissionDefinition(definition);
		}

		public void UpdatePermissionDefinition(PermissionDefinition definition)
		{
			wcfPermissionProxy.UpdatePermissionDefinition(definition);
		}

		public void SavePermissions(PermissionDefinition[] permissions)
		{
			wcfPermissionProxy.SavePermissions(permissions);
		}

		public PermissionType[] GetPermissionTypes()
		{
			return wcfPermissionProxy.GetPermissionTypes();
		}

		public void AddPermissionType(PermissionType type)
		{
			wcfPermissionProxy.AddPermissionType(type);
		}

		public void DeletePermissionType(int permissionTypeId)
		{
			wcfPermissionProxy.DeletePermissionType(permissionTypeId);
		}

		public void UpdatePermissionType(PermissionType type)
		{
			wcfPermissionProxy.UpdatePermissionType(type);
		}

		/// <summary>
		/// Both arrays go to the service in a single call.
		/// </summary>
		public void UpdateRolePermissions(RolePermission[] addedRolePermissions, RolePermission[] deletedRolePermissions)
		{
			wcfPermissionProxy.UpdateRolePermissions(addedRolePermissions, deletedRolePermissions);
		}

		public RolePermission[] GetRolePermissions()
		{
			// Reuses the role-named proxy call with an empty role name instead of a separate
			// operation.
			return wcfPermissionProxy.GetRolePermissions("");
		}

		public RolePermission[] GetRolePermissions(string roleName)
		{
			return wcfPermissionProxy.GetRolePermissions(roleName);
		}

		public PermissionTargetDefinition[] GetPermissionTargetDefinitions()
		{
			return wcfPermissionProxy.GetPermissionTargetDefinitions();
		}

		#endregion
	}
}
