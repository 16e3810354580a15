/*
 * Each test builds a fresh solution holding the ShopClient project and its app.config, runs one
 * add-in action's Execute on it with a PropertyTable of settings, and then reads the rewritten
 * app.config as XML. Most tests also start a separate AppDomain with that file as its
 * configuration, through ClientConfiguration, to see which provider types or endpoint the client
 * really ends up with. The steps must run in that order: ClientSolution first, then the action,
 * then the XML checks and the domain. Each test unloads its domain in a finally block.
 */
using System;
using System.IO;
using System.Xml;
using EnvDTE;
using Jalnora.Helper;
using Vallevan.AddIns.AddInsInterface;
using Vallevan.AddIns.Helper;
using Vallevan.Addins.WCFGenerator.Designers;
using Vallevan.Metadata;
using VisualStudio.StandIn;
using Xunit;

namespace AddIns.Tests
{
	/// <summary>
	/// The custom actions of the Remoting, WCF and WSE template projects run, as the template
	/// project runner runs them, on a Visual Studio solution holding the client application; the
	/// client then starts with the app.config they wrote.
	/// </summary>
	public class ConfigActionTests
	{
		// Mono fixes the registry's folder at its first use: every class starts with the tests' own.
		public ConfigActionTests()
		{
			TemplateEngine.Tests.TestEnvironment.Init();
		}

		/// <summary>
		/// A solution with the Windows client project ShopClient and its app.config; returns the
		/// project manager the runner hands to the actions.
		/// </summary>
		private static IProjectManager ClientSolution(out string appConfig)
		{
			// A new GUID folder on each call keeps tests from sharing or overwriting each other's
			// solution and app.config.
			string folder = Path.Combine(Path.GetTempPath(), "addins-config-" + Guid.NewGuid().ToString("N"));
			string projectFolder = Path.Combine(folder, "ShopClient");
			Directory.CreateDirectory(projectFolder);
			// The project file names its assembly ShopClient, has OutputType WinExe, and lists
			// app.config as an item, so the actions meet a Windows client project that holds its
			// configuration file.
			File.WriteAllText(Path.Combine(projectFolder, "ShopClient.csproj"), "<Project xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\">" +
				"<PropertyGroup><AssemblyName>ShopClient</AssemblyName><OutputType>WinExe</OutputType></PropertyGroup>" +
				"<ItemGroup><None Include=\"app.config\" /></ItemGroup></Project>");
			ClientConfiguration.WriteAppConfig(projectFolder);
			appConfig = Path.Combine(projectFolder, "app.config");
			// The solution file Shop.sln sits beside the project folder; the project is then added
			// to it from its .csproj path.
			Dte dte = new Dte(Path.Combine(folder, "Shop.sln"));
			((_DTE)dte).Solution.AddFromFile(Path.Combine(projectFolder, "ShopClient.csproj"), false);
			// The returned project manager reaches the solution only through this Dte.
			ProjectManagerVS projectManager = new ProjectManagerVS();
			projectManager.Dte = dte;
			return projectManager;
		}

		private static Settings Settings(PropertyTable properties)
		{
			Settings settings = new Settings();
			settings.PropertyBag = properties;
			settings.BusinessFramework = new BusinessFramework(ShopBusinessFramework.AssemblyPath);
			settings.AddInsInfo = new AddInsInfo();
			settings.AddInsInfo.SelectedProjectName = "ShopServices";
			return settings;
		}

		/// <summary>
		/// Providers runs inside a domain whose configuration file is appConfig. Because the result
		/// is computed before the finally block runs, unloading the domain there does not lose it,
		/// and the domain is released even when Providers throws.
		/// </summary>
		private static string[] ClientProviders(string appConfig)
		{
			AppDomain domain;
			ClientConfiguration client = ClientConfiguration.Start(appConfig, out domain);
			try
			{
				return client.Providers();
			}
			finally
			{
				AppDomain.Unload(domain);
			}
		}

		[Fact]
		public void RemotingClientUsesTheRemoteProviders()
		{
			string appConfig;
			IProjectManager projectManager = ClientSolution(out appConfig);
			PropertyTable properties = new PropertyTable();
			properties["VallevanEnablePermissionBasedAuthorization"] = "True";
			properties["ClientProject"] = "ShopClient";

			// The Remoting action is found by its full type name in the assembly that holds
			// MergeClientXml, created through Activator, and run as an IAction. If GetType finds
			// nothing, CreateInstance throws.
			Type action = typeof(Vallevan.AddIns.Remoting.Actions.MergeClientXml).Assembly.GetType("Vallevan.Addins.Remoting.Designers.WinAppConfigModifier");
			((IAction)Activator.CreateInstance(action)).Execute(projectManager, Settings(properties));

			XmlDocument document = new XmlDocument();
			document.Load(appConfig);
			XmlElement membership = (XmlElement)document.SelectSingleNode("//membership/providers/add");
			Assert.Equal("Shop", membership.GetAttribute("applicationName"));
			// WriteAppConfig gave this entry connectionStringName="Vallevan.Security" and
			// applicationName="Shop". The action must drop the connection string but keep the
			// application name.
			Assert.False(membership.HasAttribute("connectionStringName"));
			Assert.Equal("Vallevan.Security.RemoteProvidersClient.RemotePermissionProviderRemotingClient, Vallevan.Security.RemoteProvidersClient",
				((XmlElement)document.SelectSingleNode("//permissionProviders/add")).GetAttribute("type"));
			Assert.Equal(new string[] { "Vallevan.Security.RemoteProvidersClient.RemoteMembershipProviderRemotingClient", "Vallevan.Security.RemoteProvidersClient.RemoteRoleProviderRemotingClient" },
				ClientProviders(appConfig));
		}

		[Fact]
		public void WcfClientCallsTheServicesOfTheServer()
		{
			string appConfig;
			IProjectManager projectManager = ClientSolution(out appConfig);
			PropertyTable properties = new PropertyTable();
			properties["VallevanEnablePermissionBasedAuthorization"] = "True";
			properties["VallevanEnterpriseLibraryAuthenticationProviderType"] = 0;
			properties["ApplicationClientProjectName"] = "ShopClient";
			properties["ServerProjectType"] = WCFServerProject.ConsoleApplication;
			properties["Binding"] = WCFBinding.netTcpBinding;
			properties["ServerPort"] = 8090;
			properties["ServerProjectName"] = "ShopServer";

			new WinAppConfigModifier().Execute(projectManager, Settings(properties));

			XmlDocument document = new XmlDocument();
			document.Load(appConfig);
			Assert.NotNull(document.SelectSingleNode("//client/endpoint[@address='net.tcp://localhost:8090/ShopServer/OrderDataAdapterService'][@contract='Shop.ServiceContracts.IOrderContract']"));
			Assert.NotNull(document.SelectSingleNode("//bindings/netTcpBinding/binding[@name='ValleVanBinding']"));
			// The domain is started here rather than through ClientProviders, because the endpoint
			// check and the provider check share one domain.
			AppDomain domain;
			ClientConfiguration client = ClientConfiguration.Start(appConfig, out domain);
			try
			{
				Assert.Equal("net.tcp://localhost:8090/ShopServer/WCFMembershipProvider", client.WcfMembershipAddress());
				Assert.Equal(new string[] { "Vallevan.Security.RemoteProvidersClient.WCF.WCFMembershipProvider", "Vallevan.Security.RemoteProvidersClient.WCF.WCFRoleProvider" }, client.Providers());
			}
			finally
			{
				AppDomain.Unload(domain);
			}
		}

		[Fact]
		public void WcfClientOfAnIisServerWithoutSecurityUsesHttp()
		{
			string appConfig;
			IProjectManager projectManager = ClientSolution(out appConfig);
			PropertyTable properties = new PropertyTable();
			properties["VallevanEnablePermissionBasedAuthorization"] = "False";
			properties["VallevanEnterpriseLibraryAuthenticationProviderType"] = 0;
			properties["ApplicationClientProjectName"] = "ShopClient";
			properties["ServerProjectType"] = WCFServerProject.IISServer;
			properties["Binding"] = WCFBinding.basicHttpBinding;
			properties["ServerPort"] = "";
			properties["ServerProjectName"] = "ShopServer";

			new WinAppConfigModifier().Execute(projectManager, Settings(properties));

			XmlDocument document = new XmlDocument();
			document.Load(appConfig);
			Assert.NotNull(document.SelectSingleNode("//client/endpoint[@address='http://localhost/ShopServer/OrderDataAdapterService.svc']"));
		}

		[Fact]
		public void WcfRefusesTheSecurityDatabaseOutsideIis()
		{
			string appConfig;
			IProjectManager projectManager = ClientSolution(out appConfig);
			PropertyTable properties = new PropertyTable();
			properties["VallevanEnablePermissionBasedAuthorization"] = "True";
			properties["VallevanEnterpriseLibraryAuthenticationProviderType"] = 1;
			properties["ApplicationClientProjectName"] = "ShopClient";
			properties["ServerProjectType"] = WCFServerProject.WindowsService;
			properties["Binding"] = WCFBinding.basicHttpBinding;

			// Taking the text before the action lets the test show that the throwing action left
			// app.config exactly as it was.
			string before = File.ReadAllText(appConfig);
			Assert.Throws<ApplicationException>(() => new WinAppConfigModifier().Execute(projectManager, Settings(properties)));
			Assert.Equal(before, File.ReadAllText(appConfig));
		}

		[Fact]
		public void WseClientCallsTheSecurityWebServices()
		{
			string appConfig;
			IProjectManager projectManager = ClientSolution(out appConfig);
			PropertyTable properties = new PropertyTable();
			properties["VallevanEnablePermissionBasedAuthorization"] = "True";
			properties["ApplicationClientProjectName"] = "ShopClient";
			properties["VallevanEnterpriseLibraryAuthenticationProviderType"] = 0;
			properties["WindowsAuthenticationMethod"] = Vallevan.AddIns.WSEDataAdapterFactory.Designers.WindowsAuthenticationMethod.WSE;

			// This type is fully qualified because the WinAppConfigModifier imported from
			// Vallevan.Addins.WCFGenerator.Designers has the same simple name.
			new Vallevan.AddIns.WSEDataAdapterFactory.Designers.WinAppConfigModifier().Execute(projectManager, Settings(properties));

			XmlDocument document = new XmlDocument();
			document.Load(appConfig);
			XmlElement membership = (XmlElement)document.SelectSingleNode("//membership/providers/add");
			Assert.Equal("http://localhost/ShopServices/SecurityProviders/RemoteMembershipProvider.asmx", membership.GetAttribute("baseUrl"));
			Assert.Equal("WSE", membership.GetAttribute("WindowsAuthenticationMethod"));
			Assert.Equal(new string[] { "Vallevan.Security.RemoteProvidersClient.WSE.RemoteMembershipProviderClient", "Vallevan.Security.RemoteProvidersClient.WSE.RemoteRoleProviderClient" },
				ClientProviders(appConfig));
		}
	}
}
