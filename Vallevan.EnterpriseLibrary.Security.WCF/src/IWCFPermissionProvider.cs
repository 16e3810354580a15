/*
 * Exposes the permission provider's operations as a WCF service contract. The service decides
 * whose permissions GetPermissions returns, so a client cannot name another principal through it.
 * Definitions, types and role permissions travel as the serializable classes of the security
 * library.
 */
using System.ServiceModel;

namespace Vallevan.EnterpriseLibrary.Security.WCF
{
	/// <summary>
	/// The permission service; GetPermissions answers for the principal of the service's thread.
	/// </summary>
	[ServiceContract(Namespace = "http://www.tempuri.org/Security/ServiceContracts")]
	public interface IWCFPermissionProvider
	{
		[OperationContract]
		string[] GetPermissions();
		[OperationContract]
		PermissionDefinition[] GetPermissionDefinitions();
		[OperationContract]
		void AddPermissionDefinition(PermissionDefinition definition);
		[OperationContract]
		void DeletePermissionDefinition(PermissionDefinition definition);
		[OperationContract]
		void UpdatePermissionDefinition(PermissionDefinition definition);
		[OperationContract]
		void SavePermissions(PermissionDefinition[] permissions);
		[OperationContract]
		PermissionType[] GetPermissionTypes();
		[OperationContract]
		void AddPermissionType(PermissionType type);
		[OperationContract]
		void DeletePermissionType(int permissionTypeId);
		[OperationContract]
		void UpdatePermissionType(PermissionType type);
		/// <summary>
		/// Takes the grants to add and to remove as two arrays, so a client sends only the changes
		/// for each role instead of the full set.
		/// </summary>
		[OperationContract]
		void UpdateRolePermissions(RolePermission[] addedRolePermissions, RolePermission[] deletedRolePermissions);
		/// <summary>
		/// Only the by-role overload of GetRolePermissions is an operation here. WCF needs
		/// operation names to be unique within a contract, so two overloads could not both be
		/// exposed without giving them distinct names.
		/// </summary>
		[OperationContract]
		RolePermission[] GetRolePermissions(string roleName);
		[OperationContract]
		PermissionTargetDefinition[] GetPermissionTargetDefinitions();
	}
}
