/*
 * Supplies data adapters by loading another factory implementation at run time and forwarding
 * every request to it. The inner factory can come from an assembly path and class name in app
 * settings, from an explicit assembly and class name, or from a single type name. It can also be
 * replaced later through the property. Each Get method returns whatever the inner factory returns,
 * so the concrete adapters callers receive depend only on the type loaded here.
 */
using System;
using System.Reflection;
using System.Data.OleDb;
using System.Configuration;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets
{
	public class DynamicDataAdapterFactory: IDataAdapterFactory
	{
		/// <summary>
		/// The loaded factory that every Get method calls. A constructor sets it, and the property
		/// can replace it.
		/// </summary>
		private IDataAdapterFactory dataAdapterFactory;
		
		/// <summary>
		/// Looks up factoryClass with throwOnError true and ignoreCase false, so a misspelled or
		/// wrongly cased name throws rather than yielding null. The type needs a public
		/// parameterless constructor for Activator.CreateInstance. A type that does not implement
		/// the factory interface fails at the cast.
		/// </summary>
		public DynamicDataAdapterFactory(Assembly factoryAssembly, string factoryClass)
		{
			dataAdapterFactory = (IDataAdapterFactory)Activator.CreateInstance(factoryAssembly.GetType(factoryClass, true, false));		
		}
		
		/// <summary>
		/// Takes the assembly file path from the DataAdapterFactory app setting and the class name
		/// from DataAdapterFactoryClass, then defers to the assembly constructor. Both settings
		/// must be present, because a missing path reaches Assembly.LoadFrom as null and throws.
		/// </summary>
		public DynamicDataAdapterFactory(): this(Assembly.LoadFrom(ConfigurationManager.AppSettings["DataAdapterFactory"]), ConfigurationManager.AppSettings["DataAdapterFactoryClass"])
		{ 
		}
		
		/// <summary>
		/// Resolves the type by name alone and throws if it is not found. Unless the name is
		/// assembly-qualified, Type.GetType searches only the calling assembly and the core
		/// library.
		/// </summary>
		public DynamicDataAdapterFactory(string typeName) {
			dataAdapterFactory = (IDataAdapterFactory)Activator.CreateInstance(Type.GetType(typeName, true));
		}
		
		/// <summary>
		/// Swaps the inner factory after construction. Assigning null makes every Get method below
		/// throw a NullReferenceException.
		/// </summary>
		public IDataAdapterFactory IDataAdapterFactory {
			get { return dataAdapterFactory; }
			set { dataAdapterFactory = value; }
		}
		
		/// <summary>
		/// Each Get method from here on forwards to the same-named method of the inner factory and
		/// returns its adapter unchanged.
		/// </summary>
		public IVersionDataAdapter GetVersionDataAdapter()
		{
			return (dataAdapterFactory.GetVersionDataAdapter());
		}
		public IUserRolesDataAdapter GetUserRolesDataAdapter()
		{
			return (dataAdapterFactory.GetUserRolesDataAdapter());
		}
		public IUserDataAdapter GetUserDataAdapter()
		{
			return (dataAdapterFactory.GetUserDataAdapter());
		}
		public IRoleUsersDataAdapter GetRoleUsersDataAdapter()
		{
			return (dataAdapterFactory.GetRoleUsersDataAdapter());
		}
		public IRolePermissionDataAdapter GetRolePermissionDataAdapter()
		{
			return (dataAdapterFactory.GetRolePermissionDataAdapter());
		}
		public IRoleDataAdapter GetRoleDataAdapter()
		{
			return (dataAdapterFactory.GetRoleDataAdapter());
		}
		public IPermissionTypeDataAdapter GetPermissionTypeDataAdapter()
		{
			return (dataAdapterFactory.GetPermissionTypeDataAdapter());
		}
		public IPermissionDataAdapter GetPermissionDataAdapter()
		{
			return (dataAdapterFactory.GetPermissionDataAdapter());
		}
		public IApplicationDataAdapter GetApplicationDataAdapter()
		{
			return (dataAdapterFactory.GetApplicationDataAdapter());
		}
		public IIsUserInRoleDataAdapter GetIsUserInRoleDataAdapter()
		{
			return (dataAdapterFactory.GetIsUserInRoleDataAdapter());
		}
		public IInAdministratorRoleDataAdapter GetInAdministratorRoleDataAdapter()
		{
			return (dataAdapterFactory.GetInAdministratorRoleDataAdapter());
		}
		public IGetUsersInRoleDataAdapter GetGetUsersInRoleDataAdapter()
		{
			return (dataAdapterFactory.GetGetUsersInRoleDataAdapter());
		}
		public IGetUsersByNamesDataAdapter GetGetUsersByNamesDataAdapter()
		{
			return (dataAdapterFactory.GetGetUsersByNamesDataAdapter());
		}
		public IGetUsersByNameDataAdapter GetGetUsersByNameDataAdapter()
		{
			return (dataAdapterFactory.GetGetUsersByNameDataAdapter());
		}
		public IGetUsersByEmailDataAdapter GetGetUsersByEmailDataAdapter()
		{
			return (dataAdapterFactory.GetGetUsersByEmailDataAdapter());
		}
		public IGetUserRolesByUserNamesDataAdapter GetGetUserRolesByUserNamesDataAdapter()
		{
			return (dataAdapterFactory.GetGetUserRolesByUserNamesDataAdapter());
		}
		public IGetUserListDataAdapter GetGetUserListDataAdapter()
		{
			return (dataAdapterFactory.GetGetUserListDataAdapter());
		}
		public IGetUserDataAdapter GetGetUserDataAdapter()
		{
			return (dataAdapterFactory.GetGetUserDataAdapter());
		}
		public IGetUniqueVallevanObjectsDataAdapter GetGetUniqueVallevanObjectsDataAdapter()
		{
			return (dataAdapterFactory.GetGetUniqueVallevanObjectsDataAdapter());
		}
		public IGetRolesByNamesDataAdapter GetGetRolesByNamesDataAdapter()
		{
			return (dataAdapterFactory.GetGetRolesByNamesDataAdapter());
		}
		public IGetRolesDataAdapter GetGetRolesDataAdapter()
		{
			return (dataAdapterFactory.GetGetRolesDataAdapter());
		}
		public IGetRolePermissionsDataAdapter GetGetRolePermissionsDataAdapter()
		{
			return (dataAdapterFactory.GetGetRolePermissionsDataAdapter());
		}
		public IGetRolePermissionByRolesDataAdapter GetGetRolePermissionByRolesDataAdapter()
		{
			return (dataAdapterFactory.GetGetRolePermissionByRolesDataAdapter());
		}
		public IGetRolePermissionDataAdapter GetGetRolePermissionDataAdapter()
		{
			return (dataAdapterFactory.GetGetRolePermissionDataAdapter());
		}
		public IGetPermissionsDataAdapter GetGetPermissionsDataAdapter()
		{
			return (dataAdapterFactory.GetGetPermissionsDataAdapter());
		}
		public IGetOnlineUsersDataAdapter GetGetOnlineUsersDataAdapter()
		{
			return (dataAdapterFactory.GetGetOnlineUsersDataAdapter());
		}
	}
}
