/*
 * Configuration element for the AzMan permission provider, with two required attributes, store
 * location and application name, kept in the element's property bag. The three-argument
 * constructor ties the entry to AzManPermissionProvider and sets both. The Assembler attribute
 * names the class that builds the provider.
 */
using System.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ObjectBuilder;
using Vallevan.EnterpriseLibrary.Security.Configuration;

namespace Vallevan.EnterpriseLibrary.Security.AzMan.Configuration
{
	/// <summary>
	/// The entry of the AzMan permission provider: the store location and the application of the
	/// store its permissions belong to.
	/// </summary>
	[Assembler(typeof(AzManPermissionProviderAssembler))]
	public class AzManPermissionProviderData : PermissionProviderData
	{
		/// <summary>
		/// Shared by the ConfigurationProperty attributes and the indexers; a missing required
		/// attribute makes loading fail.
		/// </summary>
		private const string storeLocationProperty = "storeLocation";
		private const string applicationNameProperty = "applicationName";

		public AzManPermissionProviderData()
		{
		}

		public AzManPermissionProviderData(string name, string storeLocation, string applicationName)
			: base(name, typeof(AzManPermissionProvider))
		{
			StoreLocation = storeLocation;
			ApplicationName = applicationName;
		}

		[ConfigurationProperty(storeLocationProperty, IsRequired = true)]
		public string StoreLocation
		{
			get { return (string)this[storeLocationProperty]; }
			set { this[storeLocationProperty] = value; }
		}

		[ConfigurationProperty(applicationNameProperty, IsRequired = true)]
		public string ApplicationName
		{
			get { return (string)this[applicationNameProperty]; }
			set { this[applicationNameProperty] = value; }
		}
	}
}
