/*
 * Passes each role call of IWCFRoleProvider unchanged to the role service over a WCF channel, from
 * the endpoint in system.serviceModel. The proxy holds no role data, so every query is answered
 * fresh by the service.
 */
using System.ServiceModel;
using Vallevan.EnterpriseLibrary.Security.WCF;

namespace Vallevan.Security.RemoteProvidersClient.WCF
{
	/// <summary>
	/// Client of the role service, through the client endpoint of its contract in
	/// system.serviceModel.
	/// </summary>
	public class WCFRoleProviderProxy : ClientBase<IWCFRoleProvider>, IWCFRoleProvider
	{
		public string GetApplicationName()
		{
			return Channel.GetApplicationName();
		}

		public void SetApplicationName(string appName)
		{
			Channel.SetApplicationName(appName);
		}

		public void AddUsersToRoles(string[] usernames, string[] roleNames)
		{
			Channel.AddUsersToRoles(usernames, roleNames);
		}

		public void CreateRole(string roleName)
		{
			Channel.CreateRole(roleName);
		}

		/// <summary>
		/// throwOnPopulatedRole is only passed along; any exception for a role that still has users
		/// reaches the caller through the channel.
		/// </summary>
		public bool DeleteRole(string roleName, bool throwOnPopulatedRole)
		{
			return Channel.DeleteRole(roleName, throwOnPopulatedRole);
		}

		public string[] FindUsersInRole(string roleName, string usernameToMatch)
		{
			return Channel.FindUsersInRole(roleName, usernameToMatch);
		}

		public string[] GetAllRoles()
		{
			return Channel.GetAllRoles();
		}

		public string[] GetRolesForUser(string username)
		{
			return Channel.GetRolesForUser(username);
		}

		public string[] GetUsersInRole(string roleName)
		{
			return Channel.GetUsersInRole(roleName);
		}

		/// <summary>
		/// Each check is a separate remote call; testing many users or roles costs one round trip
		/// each.
		/// </summary>
		public bool IsUserInRole(string username, string roleName)
		{
			return Channel.IsUserInRole(username, roleName);
		}

		public void RemoveUsersFromRoles(string[] usernames, string[] roleNames)
		{
			Channel.RemoveUsersFromRoles(usernames, roleNames);
		}

		public bool RoleExists(string roleName)
		{
			return Channel.RoleExists(roleName);
		}
	}
}
