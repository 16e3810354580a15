/*
 * Binds the permissionProviders element of the named section. PermissionFactory fetches the
 * section by SectionName and then looks up a provider entry in this collection by its name.
 */
using System.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;

namespace Vallevan.EnterpriseLibrary.Security.Configuration
{
	/// <summary>
	/// The "vallevanSecurityConfiguration" section.
	/// </summary>
	public class VallevanSecuritySettings : ConfigurationSection
	{
		public const string SectionName = "vallevanSecurityConfiguration";
		/// <summary>
		/// Serves as both the attribute's property name and the indexer key below, so the two
		/// always refer to the same element.
		/// </summary>
		private const string permissionProvidersProperty = "permissionProviders";

		[ConfigurationProperty(permissionProvidersProperty, IsRequired = false)]
		public NameTypeConfigurationElementCollection<PermissionProviderData> PermissionProviders
		{
			get { return (NameTypeConfigurationElementCollection<PermissionProviderData>)this[permissionProvidersProperty]; }
		}
	}
}
