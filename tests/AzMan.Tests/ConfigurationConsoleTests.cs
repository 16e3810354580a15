/*
 * Drives the console's design-time pieces without a UI. A ServiceContainer holds the node creation
 * and command services that both design managers register into, and each provider node comes from
 * running the registered command for its node type on a collection node. The nodes' data are then
 * saved into a mapped configuration file, and PermissionFactory reads that file back to build both
 * providers.
 */
using System;
using System.ComponentModel.Design;
using System.Configuration;
using System.IO;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Configuration.Design;
using Microsoft.Practices.EnterpriseLibrary.Data.Configuration.Design;
using Vallevan.EnterpriseLibrary.Security;
using Vallevan.EnterpriseLibrary.Security.AspNetProviders;
using Vallevan.EnterpriseLibrary.Security.AspNetProviders.Configuration;
using Vallevan.EnterpriseLibrary.Security.AspNetProviders.Configuration.Design;
using Vallevan.EnterpriseLibrary.Security.AzMan;
using Vallevan.EnterpriseLibrary.Security.AzManPermissionProvider.Design;
using Vallevan.EnterpriseLibrary.Security.Configuration;
using Vallevan.EnterpriseLibrary.Security.Configuration.Design;
using Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL;
using Vallevan.EnterpriseLibrary.Security.Permissions;
using Xunit;

namespace AzMan.Tests
{
	/// <summary>
	/// The configuration console's part: it registers the design managers, adds a provider node of
	/// each kind through their commands, sets the node's properties and saves the providers'
	/// data in the "vallevanSecurityConfiguration" section.
	/// </summary>
	public class ConfigurationConsoleTests
	{
		[Fact]
		public void ProviderNodesSaveTheProvidersPermissionFactoryBuilds()
		{
			using (AzManStore store = new AzManStore())
			{
				ServiceContainer services = new ServiceContainer();
				// Register is expected to add each manager's commands to this same
				// UICommandService instance, where the test later picks them by node type.
				services.AddService(typeof(NodeCreationService), new NodeCreationService());
				UICommandService commands = new UICommandService();
				services.AddService(typeof(UICommandService), commands);
				new VallevanDatabasePermissionProviderConfigurationDesignManager().Register(services);
				new VallevanAzManPermissionProviderConfigurationDesignManager().Register(services);

				PermissionProviderCollectionNode providers = new PermissionProviderCollectionNode();
				// Single demands exactly one registered command per node type. Execute on the
				// collection node returns the new node, which also shows up in providers.Nodes
				// below.
				VallevanDatabasePermissionProviderNode database = (VallevanDatabasePermissionProviderNode)commands.Commands.Single(c => c.NodeType == typeof(VallevanDatabasePermissionProviderNode)).Execute(providers);
				// The new name is the one PermissionFactory later finds the provider under.
				database.Rename("DatabaseProvider");
				database.ApplicationName = "ConsoleApplication";
				// The connection string node's name is what gets saved as ConnectionStringName.
				database.DatabaseInstance = new ConnectionStringSettingsNode("Vallevan.Security");
				database.DataAdapterFactoryTypeName = typeof(SimpleDataAdapterFactory);
				VallevanAzManPermissionProviderNode azMan = (VallevanAzManPermissionProviderNode)commands.Commands.Single(c => c.NodeType == typeof(VallevanAzManPermissionProviderNode)).Execute(providers);
				azMan.Rename("AzManProvider");
				azMan.StorageName = store.Location;

				string file = Path.Combine(store.Folder, "console.config");
				// An empty configuration root for the mapped configuration to open and save into.
				File.WriteAllText(file, "<configuration />");
				ExeConfigurationFileMap map = new ExeConfigurationFileMap();
				map.ExeConfigFilename = file;
				System.Configuration.Configuration configuration = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
				VallevanSecuritySettings settings = new VallevanSecuritySettings();
				foreach (PermissionProviderNode node in providers.Nodes)
					settings.PermissionProviders.Add(node.PermissionProviderData);
				configuration.Sections.Add(VallevanSecuritySettings.SectionName, settings);
				// Save writes the section together with its configSections declaration, which
				// FileConfigurationSource needs to read it back.
				configuration.Save();

				FileConfigurationSource source = new FileConfigurationSource(file);
				// Only the database provider's type is checked here; its saved settings are read
				// from the section next.
				Assert.IsType<VallevanDatabasePermissionProvider>(PermissionFactory.GetPermissionProvider("DatabaseProvider", source));
				VallevanDatabasePermissionProviderData saved = (VallevanDatabasePermissionProviderData)((VallevanSecuritySettings)source.GetSection(VallevanSecuritySettings.SectionName)).PermissionProviders.Get("DatabaseProvider");
				Assert.Equal("Vallevan.Security", saved.ConnectionStringName);
				Assert.Equal("ConsoleApplication", saved.ApplicationName);
				// The AzMan provider answers from the store and application its node named.
				AzManPermissionProvider azManProvider = (AzManPermissionProvider)PermissionFactory.GetPermissionProvider("AzManProvider", source);
				// Insert reaches the current user through the Clerks role's task Edit.
				Assert.True(azManProvider.Authorize(AzManStore.CurrentUser, "Customer$Insert"));
			}
		}
	}
}
