using System;
using System.Configuration;
using System.Configuration.Provider;
using System.IO;
using System.Web.Configuration;
using System.Web.Security;
using Vallevan.Security.RemoteProvidersClient.WCF;

namespace AddIns.Tests
{
	/// <summary>
	/// A client application started with the app.config a configuration action wrote: a domain
	/// whose configuration file it is, where the membership and role providers it names are
	/// created and initialized as the application creates them.
	/// </summary>
	public class ClientConfiguration : MarshalByRefObject
	{
		/// <summary>
		/// An app.config as the client project has it before the add-in runs: the database
		/// security providers, and the remoting client entries of the security services.
		/// </summary>
		public static void WriteAppConfig(string folder)
		{
			File.WriteAllText(Path.Combine(folder, "app.config"), @"<?xml version=""1.0"" encoding=""utf-8""?>
<configuration>
  <configSections>
    <section name=""vallevanSecurityConfiguration"" type=""Vallevan.EnterpriseLibrary.Security.Configuration.VallevanSecuritySettings, Vallevan.EnterpriseLibrary.Security"" />
  </configSections>
  <system.runtime.remoting>
    <application>
      <client>
        <wellknown type=""Vallevan.EnterpriseLibrary.Security.Remoting.IRemotingServerMembershipProvider, Vallevan.EnterpriseLibrary.Security.Remoting"" url=""tcp://localhost:8085/RemotingServerMembershipProvider.rem"" />
        <wellknown type=""Vallevan.EnterpriseLibrary.Security.Remoting.IRemotingServerRoleProvider, Vallevan.EnterpriseLibrary.Security.Remoting"" url=""tcp://localhost:8085/RemotingServerRoleProvider.rem"" />
      </client>
    </application>
  </system.runtime.remoting>
  <system.web>
    <membership defaultProvider=""VallevanMembership"">
      <providers>
        <clear />
        <add name=""VallevanMembership"" type=""Vallevan.EnterpriseLibrary.Security.AspNetProviders.VallevanDatabaseMembershipProvider, Vallevan.EnterpriseLibrary.Security.AspNetProviders"" connectionStringName=""Vallevan.Security"" applicationName=""Shop"" enterpriseLibraryConfigurationFile=""entlib.config"" />
      </providers>
    </membership>
    <roleManager enabled=""true"" defaultProvider=""VallevanRoles"">
      <providers>
        <clear />
        <add name=""VallevanRoles"" type=""Vallevan.EnterpriseLibrary.Security.AspNetProviders.VallevanDatabaseRoleProvider, Vallevan.EnterpriseLibrary.Security.AspNetProviders"" connectionStringName=""Vallevan.Security"" applicationName=""Shop"" />
      </providers>
    </roleManager>
  </system.web>
  <vallevanSecurityConfiguration>
    <permissionProviders>
      <add name=""PermissionProvider"" type=""Vallevan.EnterpriseLibrary.Security.AspNetProviders.VallevanDatabasePermissionProvider, Vallevan.EnterpriseLibrary.Security.AspNetProviders"" connectionStringName=""Vallevan.Security"" applicationName=""Shop"" />
    </permissionProviders>
  </vallevanSecurityConfiguration>
</configuration>");
		}

		/// <summary>
		/// Runs the reader in a domain of the client's configuration file.
		/// </summary>
		public static ClientConfiguration Start(string configFile, out AppDomain domain)
		{
			AppDomainSetup setup = new AppDomainSetup();
			setup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
			setup.ConfigurationFile = configFile;
			domain = AppDomain.CreateDomain("client", null, setup);
			return (ClientConfiguration)domain.CreateInstanceAndUnwrap(typeof(ClientConfiguration).Assembly.FullName, typeof(ClientConfiguration).FullName);
		}

		/// <summary>
		/// The membership and role providers of the configuration, created and initialized.
		/// </summary>
		public string[] Providers()
		{
			ExeConfigurationFileMap map = new ExeConfigurationFileMap();
			map.ExeConfigFilename = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
			System.Configuration.Configuration configuration = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
			ProviderSettings membership = ((MembershipSection)configuration.GetSection("system.web/membership")).Providers[0];
			ProviderSettings roles = ((RoleManagerSection)configuration.GetSection("system.web/roleManager")).Providers[0];
			return new string[] {
				ProvidersHelper.InstantiateProvider(membership, typeof(MembershipProvider)).GetType().FullName,
				ProvidersHelper.InstantiateProvider(roles, typeof(RoleProvider)).GetType().FullName };
		}

		/// <summary>
		/// Where the WCF client of the membership service sends its calls.
		/// </summary>
		public string WcfMembershipAddress()
		{
			return new WCFMembershipProviderProxy().Endpoint.Address.Uri.ToString();
		}
	}
}
