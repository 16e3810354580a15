/*
 * Builds an AzManPermissionProvider through PermissionFactory from a configuration file that
 * points it at the XML store AzManStore writes into a fresh folder. xUnit makes a new instance of
 * the class for each test and calls Dispose after it, so every test starts from the same store.
 * Tests read the store back with XPath to see what SavePermissions wrote, and ask the provider
 * about the current user.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Xml;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Vallevan.EnterpriseLibrary.Security;
using Vallevan.EnterpriseLibrary.Security.AzMan;
using Vallevan.EnterpriseLibrary.Security.Permissions;
using Xunit;

namespace AzMan.Tests
{
	/// <summary>
	/// Disposable so xUnit deletes each test's store folder, config included, after the test.
	/// </summary>
	public class AzManPermissionProviderTests : IDisposable
	{
		readonly AzManStore store = new AzManStore();
		readonly AzManPermissionProvider provider;

		public AzManPermissionProviderTests()
		{
			string config = Path.Combine(store.Folder, "azman.config");
			File.WriteAllText(config,
				"<configuration>\n" +
				"  <configSections>\n" +
				"    <section name=\"vallevanSecurityConfiguration\" type=\"Vallevan.EnterpriseLibrary.Security.Configuration.VallevanSecuritySettings, Vallevan.EnterpriseLibrary.Security\" />\n" +
				"  </configSections>\n" +
				"  <vallevanSecurityConfiguration>\n" +
				"    <permissionProviders>\n" +
				"      <add name=\"PermissionProvider\" type=\"Vallevan.EnterpriseLibrary.Security.AzMan.AzManPermissionProvider, Vallevan.EnterpriseLibrary.Security.AzMan\"\n" +
				"           storeLocation=\"" + store.Location + "\" applicationName=\"VallevanApplication\" />\n" +
				"    </permissionProviders>\n" +
				"  </vallevanSecurityConfiguration>\n" +
				"</configuration>\n");
			provider = (AzManPermissionProvider)PermissionFactory.GetPermissionProvider("PermissionProvider", new FileConfigurationSource(config));
		}

		public void Dispose()
		{
			store.Dispose();
		}

		XmlElement Operation(string name)
		{
			XmlDocument document = new XmlDocument();
			// The store is reloaded on every call, so each assertion sees what is on disk. It
			// returns null when no operation of that name exists.
			document.Load(store.StorePath);
			return (XmlElement)document.SelectSingleNode("/AzAdminManager/AzApplication[@Name='VallevanApplication']/AzOperation[@Name='" + name + "']");
		}

		[Fact]
		public void SavePermissionsWritesThemAsOperations()
		{
			provider.SavePermissions(new PermissionDefinition[] {
				new PermissionDefinition("Customer$Insert", 11, "Insert a customer", "Customer", 1, 0),
				new PermissionDefinition("Customer$Delete", 2, "Delete a customer", "Customer", 1, 0),
				new PermissionDefinition("Customer$Print", 3, "Print a customer", "Customer", 1, 0) });

			// Customer$Insert is used by task Edit: kept as it was; Customer$Delete, used by no task,
			// is written anew.
			Assert.Equal("1", Operation("Customer$Insert").GetAttribute("OperationID"));
			Assert.Equal("Insert", Operation("Customer$Insert").GetAttribute("Description"));
			// Delete had ID 7 and description Old in the store, and both are replaced by the given
			// 2 and its text. Insert keeps 1 although 11 was asked.
			Assert.Equal("2", Operation("Customer$Delete").GetAttribute("OperationID"));
			Assert.Equal("Delete a customer", Operation("Customer$Delete").GetAttribute("Description"));
			Assert.Equal("3", Operation("Customer$Print").GetAttribute("OperationID"));
			Assert.Equal("Print a customer", Operation("Customer$Print").GetAttribute("Description"));
		}

		[Fact]
		public void SavePermissionsRefusesAnIdAlreadyUsed()
		{
			// ID 1 already belongs to Customer$Insert, so the whole save is refused, naming Print,
			// and Print never reaches the store.
			ArgumentException e = Assert.Throws<ArgumentException>(() => provider.SavePermissions(new PermissionDefinition[] {
				new PermissionDefinition("Customer$Print", 1, "Print a customer", "Customer", 1, 0) }));
			Assert.Contains("Customer$Print", e.Message);
			Assert.Null(Operation("Customer$Print"));
		}

		[Fact]
		public void CurrentUserGetsTheOperationsOfHisRoles()
		{
			// Clerks links task Edit, which holds Insert, and links Update directly, so both come
			// back. Delete belongs only to Managers. The result is sorted because only its
			// contents are compared.
			Assert.Equal(new[] { "Customer$Insert", "Customer$Update" }, provider.GetPermissions(AzManStore.CurrentUser).OrderBy(p => p).ToArray());
			Assert.True(provider.Authorize(AzManStore.CurrentUser, "Customer$Insert"));
			Assert.False(provider.Authorize(AzManStore.CurrentUser, "Customer$Delete"));
			Assert.False(provider.Authorize(null, "Customer$Insert"));
			// someone-else is a Managers member in the store, yet given as a GenericPrincipal it
			// is refused with ArgumentException.
			Assert.Throws<ArgumentException>(() => provider.GetPermissions(new GenericPrincipal(new GenericIdentity("someone-else"), new string[0])));
		}
	}
}
