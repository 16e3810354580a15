/*
 * Declares the role operations of the Remoting server, following the members of the ASP.NET
 * RoleProvider.
 */
namespace Vallevan.EnterpriseLibrary.Security.Remoting
{
	/// <summary>
	/// The role provider of the Remoting server.
	/// </summary>
	public interface IRemotingServerRoleProvider
	{
		string ApplicationName { get; set; }
		void AddUsersToRoles(string[] usernames, string[] roleNames);
		void CreateRole(string roleName);
		/// <summary>
		/// As in RoleProvider, throwOnPopulatedRole asks for an exception instead of a deletion
		/// when the role still has users.
		/// </summary>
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
