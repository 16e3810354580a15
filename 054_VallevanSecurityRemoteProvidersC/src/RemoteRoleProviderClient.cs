/*
 * Implements an ASP.NET role provider that keeps no role data itself and forwards every call to a
 * remote service through the proxy built in Initialize. Initialize must run first, because the
 * proxy field stays null until then.
 */
using System.Web;
using System.Collections.Specialized;
using System.Configuration.Provider;

using System.Web.Security;
using System.Xml.Serialization;

using Microsoft.Web.Services3;

namespace Vallevan.Security.RemoteProvidersClient.WSE
{
	public class RemoteRoleProviderClient : RoleProvider
	{
		IRemoteRoleProviderProxy m_InnerProvider;

		public override void Initialize(string name, NameValueCollection config)
		{
			base.Initialize(name, config);
			
			// int.Parse throws if this setting is missing or not an integer, so initialization
			// stops before any proxy exists.
			int authenticationProviderType = int.Parse(config["AuthenticationProviderType"]);
			string windowsAuthenticationMethod = config["WindowsAuthenticationMethod"];

			// Both settings go to the proxy unchanged, and its endpoint address comes from the
			// baseUrl key.
			this.m_InnerProvider = new RemoteRoleProviderProxyWse(authenticationProviderType, windowsAuthenticationMethod);
			this.m_InnerProvider.Url = config["baseUrl"];
		}

		public override void AddUsersToRoles(string[] usernames, string[] roleNames)
		{
			this.m_InnerProvider.AddUsersToRoles(usernames, roleNames);
		}
		/// <summary>
		/// The application name is not cached here, so every get and every set is a separate remote
		/// call.
		/// </summary>
		public override string ApplicationName { get { return m_InnerProvider.GetApplicationName(); } set { m_InnerProvider.SetApplicationName(value); } }
		public override void CreateRole(string roleName)
		{
			this.m_InnerProvider.CreateRole(roleName);
		}
		public override bool DeleteRole(string roleName, bool throwOnPopulatedRole)
		{
			// The throwOnPopulatedRole flag is passed through as given.
			return this.m_InnerProvider.DeleteRole(roleName, throwOnPopulatedRole);
		}
		public override string[] FindUsersInRole(string roleName, string usernameToMatch)
		{
			return this.m_InnerProvider.FindUsersInRole(roleName, usernameToMatch);
		}
		public override string[] GetAllRoles()
		{
			return this.m_InnerProvider.GetAllRoles();
		}
		public override string[] GetRolesForUser(string username)
		{
			return this.m_InnerProvider.GetRolesForUser(username);
		}
		public override string[] GetUsersInRole(string roleName)
		{
			return this.m_InnerProvider.GetUsersInRole(roleName);
		}
		public override bool IsUserInRole(string username, string roleName)
		{
			return this.m_InnerProvider.IsUserInRole(username, roleName);
		}
		public override void RemoveUsersFromRoles(string[] usernames, string[] roleNames)
		{
			this.m_InnerProvider.RemoveUsersFromRoles(usernames, roleNames);
		}
		public override bool RoleExists(string roleName)
		{
			return this.m_InnerProvider.RoleExists(roleName);
		}
	}

}
