using System;
using System.Linq;
using System.Threading;
using System.Web.Security;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Vallevan.EnterpriseLibrary.Security;
using Vallevan.EnterpriseLibrary.Security.Permissions;

namespace RemoteProviders.Tests
{
	/// <summary>
	/// The client program: it runs in the domain of Client.config and reaches the providers that the
	/// configuration names, by name, as an application would.
	/// </summary>
	public class ClientJobs : MarshalByRefObject
	{
		public MembershipCreateStatus CreateUser(string provider, string userName, string password)
		{
			MembershipCreateStatus status;
			Membership.Providers[provider].CreateUser(userName, password, userName + "@example.org", null, null, true, null, out status);
			return status;
		}

		public bool ValidateUser(string provider, string userName, string password)
		{
			return Membership.Providers[provider].ValidateUser(userName, password);
		}

		public string[] FindUsersByEmail(string provider, string emailToMatch)
		{
			int totalRecords;
			return Membership.Providers[provider].FindUsersByEmail(emailToMatch, 0, 10, out totalRecords)
				.Cast<MembershipUser>().Select(u => u.UserName).ToArray();
		}

		/// <summary>
		/// Changes the password through the user fetched by name, then back through the user fetched by key.
		/// </summary>
		public bool ChangePasswordThroughTheUser(string provider, string userName, string password, string newPassword)
		{
			MembershipUser user = Membership.Providers[provider].GetUser(userName, false);
			return user.ChangePassword(password, newPassword)
				&& Membership.Providers[provider].GetUser(user.ProviderUserKey, false).ChangePassword(newPassword, password);
		}

		public bool UserExists(string provider, string userName)
		{
			int totalRecords;
			return Membership.Providers[provider].FindUsersByName(userName, 0, 10, out totalRecords).Count > 0;
		}

		public void CreateRole(string provider, string roleName)
		{
			Roles.Providers[provider].CreateRole(roleName);
		}

		public void AddUserToRole(string provider, string userName, string roleName)
		{
			Roles.Providers[provider].AddUsersToRoles(new[] { userName }, new[] { roleName });
		}

		public bool IsUserInRole(string provider, string userName, string roleName)
		{
			return Roles.Providers[provider].IsUserInRole(userName, roleName);
		}

		/// <summary>
		/// The user the web service clients send their token for.
		/// </summary>
		public void SignIn(string userName, string password)
		{
			AppDomain.CurrentDomain.SetData("Vallevan.UserName", userName);
			AppDomain.CurrentDomain.SetData("Vallevan.Password", password);
		}

		/// <summary>
		/// Asks the web service whether the signed-in user holds the permission.
		/// </summary>
		public bool AuthorizeThroughWse(string url, string permission)
		{
			Vallevan.Security.RemoteProvidersClient.WSE.RemotePermissionProviderProxyWse proxy = new Vallevan.Security.RemoteProvidersClient.WSE.RemotePermissionProviderProxyWse(1, "WSE");
			proxy.Url = url;
			return proxy.Authorize(permission);
		}

		/// <summary>
		/// Grants a new permission to a role, then asks for the permissions of the principal.
		/// </summary>
		public string[] GrantAndGetPermissions(string provider, string roleName, string permission)
		{
			IPermissionProvider permissions = PermissionFactory.GetPermissionProvider(provider, new SystemConfigurationSource());
			permissions.AddPermissionType(new PermissionType(0, permission, PermissionScope.Transaction));
			int typeId = permissions.GetPermissionTypes().Single(t => t.Description == permission).Id;
			permissions.SavePermissions(new[] { new PermissionDefinition(permission, 1, permission, "Orders", typeId, PermissionType.ClassSecurity) });
			permissions.UpdateRolePermissions(new[] { new RolePermission { RoleName = roleName, Permissions = new[] { permission } } }, new RolePermission[0]);
			return permissions.GetPermissions(Thread.CurrentPrincipal);
		}
	}
}
