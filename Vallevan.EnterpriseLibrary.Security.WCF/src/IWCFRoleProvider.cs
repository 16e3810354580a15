/*
 * Exposes RoleProvider's operations one-to-one as a WCF service contract. The application name is
 * a Get/Set pair, because a contract carries operations but not properties.
 */
using System.ServiceModel;

namespace Vallevan.EnterpriseLibrary.Security.WCF
{
	/// <summary>
	/// The role service.
	/// </summary>
	[ServiceContract(Namespace = "http://www.tempuri.org/Security/ServiceContracts")]
	public interface IWCFRoleProvider
	{
		[OperationContract]
		string GetApplicationName();
		[OperationContract]
		void SetApplicationName(string appName);
		[OperationContract]
		void AddUsersToRoles(string[] usernames, string[] roleNames);
		[OperationContract]
		void CreateRole(string roleName);
		/// <summary>
		/// In RoleProvider's contract, a true throwOnPopulatedRole makes deleting a role that still
		/// has users fail instead of going ahead.
		/// </summary>
		[OperationContract]
		bool DeleteRole(string roleName, bool throwOnPopulatedRole);
		[OperationContract]
		string[] FindUsersInRole(string roleName, string usernameToMatch);
		[OperationContract]
		string[] GetAllRoles();
		[OperationContract]
		string[] GetRolesForUser(string username);
		[OperationContract]
		string[] GetUsersInRole(string roleName);
		[OperationContract]
		bool IsUserInRole(string username, string roleName);
		[OperationContract]
		void RemoveUsersFromRoles(string[] usernames, string[] roleNames);
		[OperationContract]
		bool RoleExists(string roleName);
	}
}
