/*
 * Configuration element for the database permission provider, with three required attributes kept
 * in the element's property bag under the names in the constants. The four-argument constructor
 * ties the entry to VallevanDatabasePermissionProvider and fills every attribute. The Assembler
 * attribute names the class that builds the provider from this data.
 */
using System;
using System.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ObjectBuilder;
using Vallevan.EnterpriseLibrary.Security.Configuration;

namespace Vallevan.EnterpriseLibrary.Security.AspNetProviders.Configuration
{
	/// <summary>
	/// The entry of the database permission provider: the application its permissions belong to,
	/// the connection string entry and the data adapter factory type.
	/// </summary>
	[Assembler(typeof(AspNetPermissionProviderAssembler))]
	public class VallevanDatabasePermissionProviderData : PermissionProviderData
	{
		/// <summary>
		/// Each name is used both by a ConfigurationProperty attribute and by its property's
		/// indexer, so the two uses must match.
		/// </summary>
		private const string connectionStringNameProperty = "connectionStringName";
		private const string applicationNameProperty = "applicationName";
		private const string dataAdapterFactoryTypeProperty = "dataAdapterFactoryType";

		/// <summary>
		/// Leaves every attribute unset until configuration loading or the setters fill them.
		/// </summary>
		public VallevanDatabasePermissionProviderData()
		{
		}

		public VallevanDatabasePermissionProviderData(string name, string connectionStringName, string applicationName, string dataAdapterFactoryType)
			: base(name, typeof(VallevanDatabasePermissionProvider))
		{
			ConnectionStringName = connectionStringName;
			ApplicationName = applicationName;
			DataAdapterFactoryType = dataAdapterFactoryType;
		}

		/// <summary>
		/// IsRequired makes loading fail with a configuration error when the attribute is absent.
		/// </summary>
		[ConfigurationProperty(connectionStringNameProperty, IsRequired = true)]
		public string ConnectionStringName
		{
			get { return (string)this[connectionStringNameProperty]; }
			set { this[connectionStringNameProperty] = value; }
		}

		[ConfigurationProperty(applicationNameProperty, IsRequired = true)]
		public string ApplicationName
		{
			get { return (string)this[applicationNameProperty]; }
			set { this[applicationNameProperty] = value; }
		}

		[ConfigurationProperty(dataAdapterFactoryTypeProperty, IsRequired = true)]
		public string DataAdapterFactoryType
		{
			get { return (string)this[dataAdapterFactoryTypeProperty]; }
			set { this[dataAdapterFactoryTypeProperty] = value; }
		}
	}
}
