/*
 * Declares the single source from which callers obtain every data adapter in this namespace, with
 * one getter per adapter interface.
 */
namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets
{
	/// <summary>
	/// DynamicDataAdapterFactory creates implementations with Activator.CreateInstance and casts
	/// them to this interface. An implementation therefore needs a public parameterless constructor
	/// to be loaded that way.
	/// </summary>
	public interface IDataAdapterFactory
	{
		/// <summary>
		/// The first nine getters, through the application adapter, return adapters that also
		/// declare Update(DataSet) for writing changes back, besides their Fill, FillPage and
		/// record-count methods.
		/// </summary>
		IVersionDataAdapter GetVersionDataAdapter();
		IUserRolesDataAdapter GetUserRolesDataAdapter();
		IUserDataAdapter GetUserDataAdapter();
		IRoleUsersDataAdapter GetRoleUsersDataAdapter();
		IRolePermissionDataAdapter GetRolePermissionDataAdapter();
		IRoleDataAdapter GetRoleDataAdapter();
		IPermissionTypeDataAdapter GetPermissionTypeDataAdapter();
		IPermissionDataAdapter GetPermissionDataAdapter();
		IApplicationDataAdapter GetApplicationDataAdapter();
		/// <summary>
		/// From here on the getters return query adapters that declare only Fill, FillPage and
		/// GetRecordCount, with no Update, each filtered by its own parameters.
		/// </summary>
		IIsUserInRoleDataAdapter GetIsUserInRoleDataAdapter();
		IInAdministratorRoleDataAdapter GetInAdministratorRoleDataAdapter();
		IGetUsersInRoleDataAdapter GetGetUsersInRoleDataAdapter();
		IGetUsersByNamesDataAdapter GetGetUsersByNamesDataAdapter();
		IGetUsersByNameDataAdapter GetGetUsersByNameDataAdapter();
		IGetUsersByEmailDataAdapter GetGetUsersByEmailDataAdapter();
		IGetUserRolesByUserNamesDataAdapter GetGetUserRolesByUserNamesDataAdapter();
		IGetUserListDataAdapter GetGetUserListDataAdapter();
		IGetUserDataAdapter GetGetUserDataAdapter();
		IGetUniqueVallevanObjectsDataAdapter GetGetUniqueVallevanObjectsDataAdapter();
		IGetRolesByNamesDataAdapter GetGetRolesByNamesDataAdapter();
		IGetRolesDataAdapter GetGetRolesDataAdapter();
		IGetRolePermissionsDataAdapter GetGetRolePermissionsDataAdapter();
		IGetRolePermissionByRolesDataAdapter GetGetRolePermissionByRolesDataAdapter();
		IGetRolePermissionDataAdapter GetGetRolePermissionDataAdapter();
		IGetPermissionsDataAdapter GetGetPermissionsDataAdapter();
		IGetOnlineUsersDataAdapter GetGetOnlineUsersDataAdapter();
	}
}
