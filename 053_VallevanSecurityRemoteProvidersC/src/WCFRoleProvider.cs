/*
 * Adapts the ASP.NET RoleProvider contract to a remote role service. Every member, including
 * ApplicationName, forwards its arguments to one WCF proxy and returns the answer as is, with no
 * local caching.
 */
using System.Web.Security;
using System.Configuration.Provider;

namespace Vallevan.Security.RemoteProvidersClient.WCF
{
	public class WCFRoleProvider : RoleProvider
	{
		/// <summary>
		/// One proxy per provider instance, shared by all members.
		/// </summary>
		WCFRoleProviderProxy wcfRoleProxy = new WCFRoleProviderProxy();

		public override void AddUsersToRoles(string[] usernames, string[] roleNames)
		{
			wcfRoleProxy.AddUsersToRoles(usernames, roleNames);
		}

		/// <summary>
		/// Both reads and writes reach the service, so the application name lives on the remote
		/// side.
		/// </summary>
		public override string ApplicationName
		{
			get
			{
				return wcfRoleProxy.GetApplicationName();
			}
			set
			{
				wcfRoleProxy.SetApplicationName(value);
			}
		}

		public override void CreateRole(string roleName)
		{
			wcfRoleProxy.CreateRole(roleName);
		}

		public override bool DeleteRole(string roleName, bool throwOnPopulatedRole)
		{
			// throwOnPopulatedRole is only forwarded, so whether deleting a role that has members
			// raises an error is up to the service.
			return wcfRoleProxy.DeleteRole(roleName, throwOnPopulatedRole);
		}

		public override string[] FindUsersInRole(string roleName, string usernameToMatch)
		{
			return wcfRoleProxy.FindUsersInRole(roleName, usernameToMatch);
		}

		public override string[] GetAllRoles()
		{
			return wcfRoleProxy.GetAllRoles();
		}

		public override string[] GetRolesForUser(string username)
		{
			return wcfRoleProxy.GetRolesForUser(username);
		}

		public override string[] GetUsersInRole(string roleName)
		{
			return wcfRoleProxy.GetUsersInRole(roleName);
		}

		public override bool IsUserInRole(string username, string roleName)
		{
			return wcfRoleProxy.IsUserInRole(username, roleName);
		}

		public override void RemoveUsersFromRoles(string[] usernames, string[] roleNames)
		{
			wcfRoleProxy.RemoveUsersFromRoles(usernames, roleNames);
		}

		public override bool RoleExists(string roleName)
		{
			return wcfRoleProxy.RoleExists(roleName);
		}
	}
}
