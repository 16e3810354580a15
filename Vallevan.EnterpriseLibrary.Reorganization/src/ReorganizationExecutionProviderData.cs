using System;
using System.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;

namespace Vallevan.EnterpriseLibrary.Reorganization
{
	/// <summary>
	/// A reorganization execution provider entry: the adapter factory and database it works on, the
	/// latest version, the folder of the plug-ins and seed data, and the plug-in for each version.
	/// </summary>
	public class ReorganizationExecutionProviderData : NameTypeConfigurationElement
	{
		private const string dataAdapterFactoryTypeProperty = "dataAdapterFactoryType";
		private const string connectionStringProperty = "connectionString";
		private const string latestVersionProperty = "latestVersion";
		private const string reorganizationFolderProperty = "reorganizationFolder";
		private const string versionsProperty = "versions";

		public ReorganizationExecutionProviderData()
		{
		}

		public ReorganizationExecutionProviderData(string name, Type type)
			: base(name, type)
		{
		}

		[ConfigurationProperty(dataAdapterFactoryTypeProperty, IsRequired = true)]
		public string DataAdapterFactoryType
		{
			get { return (string)this[dataAdapterFactoryTypeProperty]; }
			set { this[dataAdapterFactoryTypeProperty] = value; }
		}

		[ConfigurationProperty(connectionStringProperty, IsRequired = true)]
		public string ConnectionString
		{
			get { return (string)this[connectionStringProperty]; }
			set { this[connectionStringProperty] = value; }
		}

		[ConfigurationProperty(latestVersionProperty, IsRequired = true)]
		public string LatestVersion
		{
			get { return (string)this[latestVersionProperty]; }
			set { this[latestVersionProperty] = value; }
		}

		[ConfigurationProperty(reorganizationFolderProperty, IsRequired = true)]
		public string ReorganizationFolder
		{
			get { return (string)this[reorganizationFolderProperty]; }
			set { this[reorganizationFolderProperty] = value; }
		}

		[ConfigurationProperty(versionsProperty)]
		public NamedElementCollection<DatabaseVersionData> Versions
		{
			get { return (NamedElementCollection<DatabaseVersionData>)this[versionsProperty]; }
		}
	}

	/// <summary>
	/// The plug-in file (a search pattern in the reorganization folder) for a database version, the
	/// version being the entry's name.
	/// </summary>
	public class DatabaseVersionData : NamedConfigurationElement
	{
		private const string reorganizationTypeNameProperty = "reorganizationTypeName";

		[ConfigurationProperty(reorganizationTypeNameProperty, IsRequired = true)]
		public string ReorganizationTypeName
		{
			get { return (string)this[reorganizationTypeNameProperty]; }
			set { this[reorganizationTypeNameProperty] = value; }
		}
	}
}
