/*
 * Implements IPermissionProvider by forwarding each call to a server object obtained through
 * RemotingHelper when the instance is built. Permission definitions, types, role permissions and
 * target definitions pass straight to and from the server as objects and arrays, with no local
 * storage or checking. The ConfigurationElementType attribute ties the class to
 * RemotePermissionProviderRemotingData, whose assembler creates it.
 */
using System.Security.Principal;

using Vallevan.EnterpriseLibrary.Security;
using Vallevan.EnterpriseLibrary.Security.Remoting;

using Microsoft.Practices.EnterpriseLibrary.Common;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration; // ConfigurationElementType

namespace Vallevan.Security.RemoteProvidersClient{
	/// <summary>
	/// The class uses Microsoft Enterprise Application Block and its inherited from 
	/// Vallevan.EnterpriseLibrary.Security.IPermissionProvider interface
	/// </summary>
	[ConfigurationElementType(typeof(RemotePermissionProviderRemotingData))]
	public class RemotePermissionProviderRemotingClient : IPermissionProvider {

		/// <summary>
		/// The field initializer sets this each time an instance is built, so every client holds
		/// its own reference from RemotingHelper.
		/// </summary>
		private IRemotingServerPermissionProvider remoteServer = (IRemotingServerPermissionProvider) RemotingHelper.GetObject(typeof(IRemotingServerPermissionProvider));

		public RemotePermissionProviderRemotingClient() {}
		public string[] GetPermissions(IPrincipal principal) {
			return this.remoteServer.GetPermissions();
		}

		public PermissionDefinition[] GetPermissionDefinitions() {
			return this.remoteServer.GetPermissionDefinitions();
		}
		
		public void AddPermissionDefinition(PermissionDefinition definition) {
			this.remoteServer.AddPermissionDefinition(definition);
		}
		
		public void DeletePermissionDefinition(PermissionDefinition definition) {
			this.remoteServer.DeletePermissionDefinition(definition);
		}
		
		public void UpdatePermissionDefinition(PermissionDefinition definition) {
			this.remoteServer.UpdatePermissionDefinition(definition);
		}

		public void SavePermissions(PermissionDefinition[] permissions) {
			this.remoteServer.SavePermissions(permissions);
		}
		
		public PermissionType[] GetPermissionTypes() {
			return this.remoteServer.GetPermissionTypes();
		}
		
		public void AddPermissionType(PermissionType type) {
			this.remoteServer.AddPermissionType(type);
		}
		/// <summary>
		/// Unlike the other deletes, a permission type is identified by its id alone rather than by
		/// a whole object.
		/// </summary>
		public void DeletePermissionType(int permissionTypeId) {
			this.remoteServer.DeletePermissionType(permissionTypeId);
		}
		
		public void UpdatePermissionType(PermissionType type) {
			this.remoteServer.UpdatePermissionType(type);
		}
		
		/// <summary>
		/// Additions and deletions travel in one remote call, so the server receives both sets
		/// together.
		/// </summary>
		public void UpdateRolePermissions(RolePermission[] addedRolePermissions, RolePermission[] deletedRolePermissions) {
			this.remoteServer.UpdateRolePermissions(addedRolePermissions, deletedRolePermissions);
		}
		
		/// <summary>
		/// Calls the same remote method as the overload that takes a role name, passing an empty
		/// string as that name.
		/// </summary>
		public RolePermission[] GetRolePermissions() {
			return this.remoteServer.GetRolePermissions("");
		}

		public RolePermission[] GetRolePermissions(string roleName) {
			return this.remoteServer.GetRolePermissions(roleName);
		}
		
		public PermissionTargetDefinition[] GetPermissionTargetDefinitions() {
			return this.remoteServer.GetPermissionTargetDefinitions();
		}
	}
}
