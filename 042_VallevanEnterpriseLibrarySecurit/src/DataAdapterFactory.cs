/*
 * Forwards each static Get call to one IDataAdapterFactory held in a static field and returns that
 * object's result unchanged, so callers never name the concrete factory. Provider has to be
 * assigned before the first Get call, because each method dereferences the field directly and
 * throws NullReferenceException while it is null. The field is static, so assigning Provider
 * switches the source of adapters for every caller in the process from then on.
 */
namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets
{
	/// <summary>
	/// Static entry to the adapters: every Get method asks the factory set in Provider.
	/// </summary>
	public class DataAdapterFactory
	{
		/// <summary>
		/// Stays null until the Provider setter runs; every Get method below reads this one field.
		/// </summary>
		private static IDataAdapterFactory provider;

		public static IDataAdapterFactory Provider
		{
			get { return provider; }
			// Null is accepted too, which puts every Get method back in the state where it throws
			// NullReferenceException.
			set { provider = value; }
		}

		public static IVersionDataAdapter GetVersionDataAdapter()
		{
			// Each Get method has this shape: one read of the field and one call, with nothing
			// cached here. Two calls can therefore return different objects if the provider builds
			// a new adapter each time or if Provider is reassigned between them.
			return provider.GetVersionDataAdapter();
		}

		public static IUserRolesDataAdapter GetUserRolesDataAdapter()
		{
			return provider.GetUserRolesDataAdapter();
		}

		public static IUserDataAdapter GetUserDataAdapter()
		{
			return provider.GetUserDataAdapter();
		}

		public static IRoleUsersDataAdapter GetRoleUsersDataAdapter()
		{
			return provider.GetRoleUsersDataAdapter();
		}

		public static IRolePermissionDataAdapter GetRolePermissionDataAdapter()
		{
			return provider.GetRolePermissionDataAdapter();
		}

		public static IRoleDataAdapter GetRoleDataAdapter()
		{
			return provider.GetRoleDataAdapter();
		}

		public static IPermissionTypeDataAdapter GetPermissionTypeDataAdapter()
		{
			return provider.GetPermissionTypeDataAdapter();
		}

		public static IPermissionDataAdapter GetPermissionDataAdapter()
		{
			return provider.GetPermissionDataAdapter();
		}

		public static IApplicationDataAdapter GetApplicationDataAdapter()
		{
			return provider.GetApplicationDataAdapter();
		}

		public static IIsUserInRoleDataAdapter GetIsUserInRoleDataAdapter()
		{
			return provider.GetIsUserInRoleDataAdapter();
		}

		public static IInAdministratorRoleDataAdapter GetInAdministratorRoleDataAdapter()
		{
			return provider.GetInAdministratorRoleDataAdapter();
		}

		public static IGetUsersInRoleDataAdapter GetGetUsersInRoleDataAdapter()
		{
			return provider.GetGetUsersInRoleDataAdapter();
		}

		public static IGetUsersByNamesDataAdapter GetGetUsersByNamesDataAdapter()
		{
			return provider.GetGetUsersByNamesDataAdapter();
		}

		public static IGetUsersByNameDataAdapter GetGetUsersByNameDataAdapter()
		{
			return provider.GetGetUsersByNameDataAdapter();
		}

		public static IGetUsersByEmailDataAdapter GetGetUsersByEmailDataAdapter()
		{
			return provider.GetGetUsersByEmailDataAdapter();
		}

		public static IGetUserRolesByUserNamesDataAdapter GetGetUserRolesByUserNamesDataAdapter()
		{
			return provider.GetGetUserRolesByUserNamesDataAdapter();
		}

		public static IGetUserListDataAdapter GetGetUserListDataAdapter()
		{
			return provider.GetGetUserListDataAdapter();
		}

		public static IGetUserDataAdapter GetGetUserDataAdapter()
		{
			return provider.GetGetUserDataAdapter();
		}

		public static IGetUniqueVallevanObjectsDataAdapter GetGetUniqueVallevanObjectsDataAdapter()
		{
			return provider.GetGetUniqueVallevanObjectsDataAdapter();
		}

		public static IGetRolesByNamesDataAdapter GetGetRolesByNamesDataAdapter()
		{
			return provider.GetGetRolesByNamesDataAdapter();
		}

		public static IGetRolesDataAdapter GetGetRolesDataAdapter()
		{
			return provider.GetGetRolesDataAdapter();
		}

		public static IGetRolePermissionsDataAdapter GetGetRolePermissionsDataAdapter()
		{
			return provider.GetGetRolePermissionsDataAdapter();
		}

		public static IGetRolePermissionByRolesDataAdapter GetGetRolePermissionByRolesDataAdapter()
		{
			return provider.GetGetRolePermissionByRolesDataAdapter();
		}

		public static IGetRolePermissionDataAdapter GetGetRolePermissionDataAdapter()
		{
			return provider.GetGetRolePermissionDataAdapter();
		}

		public static IGetPermissionsDataAdapter GetGetPermissionsDataAdapter()
		{
			return provider.GetGetPermissionsDataAdapter();
		}

		public static IGetOnlineUsersDataAdapter GetGetOnlineUsersDataAdapter()
		{
			// Like the others, this returns whatever the provider gives back, null included,
			// without checking or wrapping it.
			return provider.GetGetOnlineUsersDataAdapter();
		}
	}
}
