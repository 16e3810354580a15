/*
 * Implements the permission provider on top of an authorization-manager store. Permissions are
 * kept as operations of one named application. A principal's permissions are the operation names
 * reachable from the roles its Windows token holds. Each call opens a new Store from the
 * configured location, so no store state is kept between calls.
 */
using System;
using System.Security.Principal;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Vallevan.EnterpriseLibrary.Security.AzMan.Configuration;


namespace Vallevan.EnterpriseLibrary.Security.AzMan
{
    [ConfigurationElementType(typeof(AzManPermissionProviderData))]
	public class AzManPermissionProvider : IPermissionProvider            
	{	
		private string m_StoreLocation = "";
		private string m_Application = "";

		public AzManPermissionProvider(string application, string storeLocation)
		{
			m_StoreLocation = storeLocation;
			m_Application = application;
		}

        /// <summary>
        /// Works in two passes. The first deletes each named operation that no role's task uses;
        /// the second gets or creates each one. Example: if "Read" is used by a role task, it
        /// survives the first pass, and the second pass returns it unchanged, keeping its old
        /// description and id. If "Read" is unused, it is deleted and then recreated with the given
        /// description and id.
        /// </summary>
        public void SavePermissions(PermissionDefinition[] permissions)
        {
            Store storeObj = new Store(m_StoreLocation);
            Application application = storeObj.GetOrCreateApplication(m_Application);
            foreach (PermissionDefinition permission in permissions)
            {
                application.DeleteOperations(permission.Name);
            }

            // The store is reinitialised and the application fetched again, so the second pass
            // works on a fresh view taken after the deletions.
            storeObj.Reopen(m_Application);
            application = storeObj.GetOrCreateApplication(m_Application);
            foreach (PermissionDefinition permission in permissions)
            {
                application.GetOrCreateOperation(permission.Name, permission.Description, permission.Id);
            }
        }

		/// <summary>
		/// GetApplication does not create the application, so a missing one throws; non-Windows
		/// identities throw ArgumentException. A name is added once for each role and task path
		/// that reaches it, so the result can contain duplicates.
		/// </summary>
		public string[] GetPermissions(IPrincipal principal)
		{
			List<string> ret = new List<string>();
			Store storeObj = new Store(m_StoreLocation);
			Application application = storeObj.GetApplication(m_Application);
			ClientContext context = application.GetClientContext(principal.Identity);
			Array roles = context.Roles;
			for(int i = 0; i < roles.Length; i++)
			{
				Role role = application.GetRole((string)roles.GetValue(i));
				Operation[] operations = role.Operations;
				foreach (Operation op in operations)
				{
                    ret.Add( op.Name );
				}
			}

			return ret.ToArray();
		}

		public void AddPermissionDefinition(PermissionDefinition definition)        
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void AddPermissionType(PermissionType type)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void DeletePermissionDefinition(PermissionDefinition definition)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void DeletePermissionType(int permissionTypeId)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public PermissionDefinition[] GetPermissionDefinitions()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public PermissionTargetDefinition[] GetPermissionTargetDefinitions()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public PermissionType[] GetPermissionTypes()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public RolePermission[] GetRolePermissions(string roleName)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public RolePermission[] GetRolePermissions()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void UpdatePermissionDefinition(PermissionDefinition definition)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void UpdatePermissionType(PermissionType type)
		{
			throw new Exception("The method or operation is not implemented.");
		}
        
        public void UpdateRolePermissions(RolePermission[] addedRolePermissions, RolePermission[] deletedRolePermissions)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// A null principal is denied. Otherwise the result is true when any permission name equals
		/// context exactly, using case-sensitive string equality. Each call reads the store again
		/// through GetPermissions.
		/// </summary>
		public bool Authorize(IPrincipal principal, string context)
		{
			if ( principal != null )
			{
				string[] permissions = GetPermissions( principal);
				foreach(string permission in permissions)
				{
					if (permission == context)
					{
						return true;
					}
				}
			}
			return false;
		}

	}
}
