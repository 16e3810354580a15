using System.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ObjectBuilder;
using Vallevan.EnterpriseLibrary.Security.Configuration;

namespace Vallevan.EnterpriseLibrary.Security.Permissions
{
	/// <summary>
	/// Builds the permission provider of a named entry of the "vallevanSecurityConfiguration"
	/// section, through the assembler its data class names.
	/// </summary>
	public class PermissionFactory
	{
		public static IPermissionProvider GetPermissionProvider(string name, IConfigurationSource configurationSource)
		{
			return new PermissionProviderCustomFactory().Create(name, configurationSource);
		}

		/// <summary>
		/// The "PermissionProvider" entry of the application's own configuration.
		/// </summary>
		public static IPermissionProvider GetPermissionProvider()
		{
			return GetPermissionProvider("PermissionProvider", ConfigurationSourceFactory.Create());
		}
	}

	public class PermissionProviderCustomFactory : AssemblerBasedCustomFactory<IPermissionProvider, PermissionProviderData>
	{
		protected override PermissionProviderData GetConfiguration(string name, IConfigurationSource configurationSource)
		{
			VallevanSecuritySettings settings = (VallevanSecuritySettings)configurationSource.GetSection(VallevanSecuritySettings.SectionName);
			if (settings == null)
			{
				throw new ConfigurationErrorsException("The configuration has no " + VallevanSecuritySettings.SectionName + " section.");
			}
			return settings.PermissionProviders.Get(name);
		}
	}
}
