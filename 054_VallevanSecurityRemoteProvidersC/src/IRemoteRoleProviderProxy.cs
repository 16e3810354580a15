/*
 * Declares the client contract for a remote role service, covering role creation, deletion and
 * lookup, and membership of users in roles. Apart from the endpoint and authentication settings,
 * every member maps to one remote operation.
 */
using System.Web.Services;
using System.Web.Services.Configuration;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using Microsoft.Web.Services3;
using Microsoft.Web.Services3.Messaging;
using Microsoft.Web.Services3.Design;
using Vallevan.EnterpriseLibrary.Security;
using Microsoft.Web.Services3.Security.Tokens;

namespace Vallevan.Security.RemoteProvidersClient.WSE
{
    public interface IRemoteRoleProviderProxy
	{
        /// <summary>
        /// Unlike the membership and permission contracts, this one declares no
        /// UseDefaultCredentials member; the implementing class exposes that flag separately.
        /// </summary>
        string Url { get; set; }
        int AuthenticationProviderType { get; set; }
        string WindowsAuthenticationMethod { get; set; }

		string GetApplicationName();
		
		void SetApplicationName(string name);
		
		void AddUsersToRoles(string[] usernames, string[] roleNames);
		
		void CreateRole(string roleName);
		
		bool DeleteRole(string roleName, bool throwOnPopulatedRole);
		
		string[] FindUsersInRole(string roleName, string usernameToMatch);
		
		string[] GetAllRoles();
		
		string[] GetRolesForUser(string username);
		
		string[] GetUsersInRole(string roleName);
		
		bool IsUserInRole(string username, string roleName);
		
		void RemoveUsersFromRoles(string[] usernames, string[] roleNames);

		bool RoleExists(string roleName);
	}

}
