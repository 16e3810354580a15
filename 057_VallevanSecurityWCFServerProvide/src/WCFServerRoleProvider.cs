using System.ServiceModel;
using System.Web.Security;
using System.ServiceModel.Description;


using Vallevan.EnterpriseLibrary.Security.WCF;
using Vallevan.EnterpriseLibrary.Security;

namespace Vallevan.Security.WCFServerProvider
{
	/// <summary>
	/// WCF service that forwards every role contract call to the application's default ASP.NET role
	/// provider. Name and Namespace fix how the service is described in its metadata.
	/// </summary>
	[ServiceBehavior(Name = "WCFServerRoleProvider", Namespace = "http://www.tempuri.org/Security/ServiceContracts")]
	public class WCFServerRoleProvider : IWCFRoleProvider
	{
		protected RoleProvider m_InnerProvider = null;

		#region Constructor

		public WCFServerRoleProvider()
		{
		}

		#endregion 


		#region Methods
		
		public RoleProvider InnerProvider
		{
			get
			{
				if(m_InnerProvider == null)
				{
					// Roles.Provider throws a ProviderException when role management is not
					// enabled in configuration, so the first call fails rather than construction.
					m_InnerProvider = Roles.Provider; 
				}
				return m_InnerProvider;
			}
		}

		#region Properties

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		/// <see cref="System.Web.Security.RoleProvider"/>
		public string GetApplicationName()
		{
			return InnerProvider.ApplicationName;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="appName"></param>
		/// <see cref="System.Web.Security.RoleProvider"/>
		public void SetApplicationName(string appName)
		{
			// The default role provider is shared across the application domain, so the name set
			// here applies to all later callers.
			InnerProvider.ApplicationName = appName;
		}

		#endregion Properties


		#region Public Methods


		/// <summary>
		/// 
		/// </summary>
		/// <param name="usernames"></param>
		/// <param name="roleNames"></param>
		/// <see cref="System.Web.Security.RoleProvider"/>
		public void AddUsersToRoles(string[] usernames, string[] roleNames)
		{
			// Every listed user is added to every listed role, so 2 users and 3 roles give 6
			// memberships.
			InnerProvider.AddUsersToRoles(usernames, roleNames);
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="roleName"></param>
		/// <see cref="System.Web.Security.RoleProvider"/>
		public void CreateRole(string roleName)
		{
			InnerProvider.CreateRole(roleName);
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="roleName"></param>
		/// <param name="throwOnPopulatedRole"></param>
		/// <returns></returns>
		/// <see cref="System.Web.Security.RoleProvider"/>
		public bool DeleteRole(string roleName, bool throwOnPopulatedRole)
		{
			// With throwOnPopulatedRole true, a role that still has members makes the provider
			// throw instead of deleting it.
			return InnerProvider.DeleteRole(roleName, throwOnPopulatedRole);
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="roleName"></param>
		/// <param name="usernameToMatch"></param>
		/// <returns></returns>
		/// <see cref="System.Web.Security.RoleProvider"/>
		public string[] FindUsersInRole(string roleName, string usernameToMatch)
		{
			return InnerProvider.FindUsersInRole(roleName, usernameToMatch);
		}
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		/// <see cref="System.Web.Security.RoleProvider"/>
		public string[] GetAllRoles()
		{
			return InnerProvider.GetAllRoles();
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="username"></param>
		/// <returns></returns>
		/// <see cref="System.Web.Security.RoleProvider"/>
		public string[] GetRolesForUser(string username)
		{
			return InnerProvider.GetRolesForUser(username);
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="roleName"></param>
		/// <returns></returns>
		/// <see cref="System.Web.Security.RoleProvider"/>
		public string[] GetUsersInRole(string roleName)
		{
			return InnerProvider.GetUsersInRole(roleName);
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="username"></param>
		/// <param name="roleName"></param>
		/// <returns></returns>
		/// <see cref="System.Web.Security.RoleProvider"/>
		public bool IsUserInRole(string username, string roleName)
		{
			return InnerProvider.IsUserInRole(username, roleName);
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="usernames"></param>
		/// <param name="roleNames"></param>
		/// <see cref="System.Web.Security.RoleProvider"/>
		public void RemoveUsersFromRoles(string[] usernames, string[] roleNames)
		{
			// Same cross product as AddUsersToRoles, with each listed user removed from each
			// listed role.
			InnerProvider.RemoveUsersFromRoles(usernames, roleNames);
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="roleName"></param>
		/// <returns></returns>
		/// <see cref="System.Web.Security.RoleProvider"/>
		public bool RoleExists(string roleName)
		{
			return InnerProvider.RoleExists(roleName);
		}
		#endregion Public Methods
		#endregion
	}
}
