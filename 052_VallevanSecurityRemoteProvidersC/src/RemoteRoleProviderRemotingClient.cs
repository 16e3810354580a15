/*
 * Implements the ASP.NET role provider contract by forwarding every member to a server object
 * obtained through RemotingHelper when the instance is built. Names and arrays pass through
 * unchanged. Results such as role lists and membership checks come straight from the server.
 */
using System.Web.Security;

using Vallevan.EnterpriseLibrary.Security;
using Vallevan.EnterpriseLibrary.Security.Remoting;

namespace Vallevan.Security.RemoteProvidersClient {
	public class RemoteRoleProviderRemotingClient : RoleProvider {
		private IRemotingServerRoleProvider remoteServer = (IRemotingServerRoleProvider) RemotingHelper.GetObject(typeof(IRemotingServerRoleProvider));

		/// <summary>
		/// Reads and writes both go to the remote object, and this instance keeps no copy of the
		/// name.
		/// </summary>
		public override string ApplicationName {
			get {
				return this.remoteServer.ApplicationName;
			}
			set {
				this.remoteServer.ApplicationName=value;
			}
		}

		public override void AddUsersToRoles(
			string[] usernames,
			string[] roleNames) {
			this.remoteServer.AddUsersToRoles(
				usernames,
				roleNames);
		}

		public override void CreateRole(string roleName) {
			this.remoteServer.CreateRole(roleName);
		}

		/// <summary>
		/// throwOnPopulatedRole is passed on, so the server decides whether deleting a role that
		/// still has users throws or returns false.
		/// </summary>
		public override bool DeleteRole(string roleName, bool throwOnPopulatedRole) {
			return this.remoteServer.DeleteRole(roleName, throwOnPopulatedRole);
		}

		public override string[] FindUsersInRole(string roleName, string usernameToMatch) {
			return this.remoteServer.FindUsersInRole(roleName, usernameToMatch);
		}

		public override string[] GetAllRoles() {
			return this.remoteServer.GetAllRoles();
		}

		public override string[] GetRolesForUser(string username) {
			return this.remoteServer.GetRolesForUser(username);
		}

		public override string[] GetUsersInRole(string roleName) {
			return this.remoteServer.GetUsersInRole(roleName);
		}

		public override bool IsUserInRole(string username, string roleName) {
			return this.remoteServer.IsUserInRole(username, roleName);
		}

		public override void RemoveUsersFromRoles(string[] usernames, string[] roleNames) {
			this.remoteServer.RemoveUsersFromRoles(usernames, roleNames);
		}

		public override bool RoleExists(string roleName) {
			return this.remoteServer.RoleExists(roleName);
		}
	}
}
