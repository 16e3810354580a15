/*
 * Exposes permission operations through the IWCFPermissionProvider contract by handing each call
 * to an inner IPermissionProvider. That inner provider is obtained from PermissionFactory on first
 * use and kept in a field, so later calls on the same instance reuse it. The calls fall into
 * groups: the current caller's permissions, permission definitions, permission types, role
 * permissions and target definitions. No call has to come before another, and return values and
 * exceptions come straight from the inner provider, since nothing here catches or changes them.
 */
using System.ServiceModel;
using System.Web.Security;
using System.ServiceModel.Description;
using System.Threading;

using Vallevan.EnterpriseLibrary.Security.WCF;
using Vallevan.EnterpriseLibrary.Security;
using Vallevan.EnterpriseLibrary.Security.Permissions;

namespace Vallevan.Security.WCFServerProvider
{
	public class WCFServerPermissionProvider : IWCFPermissionProvider
	{
		/// <summary>
		/// Stays null until InnerProvider is first read; a derived class can assign it beforehand,
		/// and the getter will then keep that provider instead of asking the factory.
		/// </summary>
		protected IPermissionProvider m_InnerProvider = null;

		#region Constructor

		public WCFServerPermissionProvider()
		{
		}

		#endregion 

		#region Methods
		
		public IPermissionProvider InnerProvider
		{
			get
			{
				// Because the factory runs only while the field is null, it is consulted once per
				// instance unless the field is set back to null.
				if (m_InnerProvider == null)
				{
					// Uses the PermissionProvider specified in the Configuration
					m_InnerProvider = PermissionFactory.GetPermissionProvider();
				}
				return m_InnerProvider;
			}
		}

		#region Public Methods
		public string[] GetPermissions()
		{
			// The principal is read from the thread running this call rather than sent by the
			// client, so the result depends on the identity set on that thread.
			return InnerProvider.GetPermissions(Thread.CurrentPrincipal);
		}

		#region Definitions Methods

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		/// <see cref="Vallevan.EnterpriseLibrary.Security.IPermissionProvider"/>
		public PermissionDefinition[] GetPermissionDefinitions()
		{
			return InnerProvider.GetPermissionDefinitions();
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="definition"></param>
		/// <see cref="Vallevan.EnterpriseLibrary.Security.IPermissionProvider"/>
		public void AddPermissionDefinition(PermissionDefinition definition)
		{
			InnerProvider.AddPermissionDefinition(definition);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="definition"></param>
		/// <see cref="Vallevan.EnterpriseLibrary.Security.IPermissionProvider"/>
		public void DeletePermissionDefinition(PermissionDefinition definition)
		{
			InnerProvider.DeletePermissionDefinition(definition);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="definition"></param>
		/// <see cref="Vallevan.EnterpriseLibrary.Security.IPermissionProvider"/>
		public void UpdatePermissionDefinition(PermissionDefinition definition)
		{
			InnerProvider.UpdatePermissionDefinition(definition);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="permissions"></param>
		/// <see cref="Vallevan.EnterpriseLibrary.Security.IPermissionProvider"/>
		public void SavePermissions(PermissionDefinition[] permissions)
		{
			// The whole array goes to the inner provider in one call; how it relates to the
			// single-definition add, update and delete methods is up to that provider.
			InnerProvider.SavePermissions(permissions);
		}
		#endregion Definitions

		#region Types Methods

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		/// <see cref="Vallevan.EnterpriseLibrary.Security.IPermissionProvider"/>
		public PermissionType[] GetPermissionTypes()
		{
			return InnerProvider.GetPermissionTypes();
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="type"></param>
		/// <see cref="Vallevan.EnterpriseLibrary.Security.IPermissionProvider"/>
		public void AddPermissionType(PermissionType type)
		{
			InnerProvider.AddPermissionType(type);
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="permissionTypeId"></param>
		/// <see cref="Vallevan.EnterpriseLibrary.Security.IPermissionProvider"/>
		public void DeletePermissionType(int permissionTypeId)
		{
			// Unlike the add and update calls, removal needs only the numeric id rather than a
			// full PermissionType.
			InnerProvider.DeletePermissionType(permissionTypeId);
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="type"></param>
		/// <see cref="Vallevan.EnterpriseLibrary.Security.IPermissionProvider"/>
		public void UpdatePermissionType(PermissionType type)
		{
			InnerProvider.UpdatePermissionType(type);
		}

		#endregion  Types Methods

		#region Roles Methods

		/// <summary>
		/// 
		/// </summary>
		/// <param name="addedRolePermissions"></param>
		/// <param name="deletedRolePermissions"></param>
		/// <see cref="Vallevan.EnterpriseLibrary.Security.IPermissionProvider"/>
		public void UpdateRolePermissions(RolePermission[] addedRolePermissions, RolePermission[] deletedRolePermissions)
		{
			// Both arrays are passed as received in a single call, so any ordering between
			// additions and deletions is left to the inner provider.
			InnerProvider.UpdateRolePermissions(addedRolePermissions, deletedRolePermissions);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="roleName"></param>
		/// <returns></returns>
		/// <see cref="Vallevan.EnterpriseLibrary.Security.IPermissionProvider"/>
		public RolePermission[] GetRolePermissions(string roleName)
		{
			return InnerProvider.GetRolePermissions(roleName);
		}
		#endregion Roles Methods

		#region Targets Methods

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		/// <see cref="Vallevan.EnterpriseLibrary.Security.IPermissionProvider"/>
		public PermissionTargetDefinition[] GetPermissionTargetDefinitions()
		{
			return InnerProvider.GetPermissionTargetDefinitions();
		}

		#endregion Targets Methods

		#endregion Public Methods
		#endregion
	}
}
