/*
 * Runs the permission loader console and the developer console under mono against the framework
 * compiled by Programs, and also calls Loader in-process. The tests check the exit codes, the
 * definitions left in the store, and the log that the loader writes in the folder passed as its
 * data home. They also check the id numbering Loader gives each object's permissions.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Metadata.Tests;
using Vallevan.EnterpriseLibrary.Security;
using Vallevan.Security.PermissionLoader;
using Xunit;

namespace PermissionLoader.Tests
{
	public class PermissionLoaderTests
	{
		const string LoaderConsole = "Vallevan.Security.PermissionLoaderConsole.exe";

		/// <summary>
		/// Each switch is quoted whole so that paths containing spaces stay one argument; the
		/// config is the entlib.config beside the tests.
		/// </summary>
		static string Arguments(string framework)
		{
			return "\"/businessFramework:" + framework + "\" \"/config:" + Programs.EntlibConfig + "\"";
		}

		[Fact]
		public void LoaderConsoleLoadsThePermissionsIntoTheStoreOnce()
		{
			// Reading Provider creates the fresh store and seeds the permission types before the
			// console touches it.
			Programs.Provider.GetPermissionDefinitions();
			string dataHome = Programs.NewFolder();

			Assert.Equal(0, Programs.Run(LoaderConsole, Arguments(Programs.Framework), dataHome));
			// A second run on the same input must leave each of the 13 definitions stored once,
			// while the log records both runs.
			Assert.Equal(0, Programs.Run(LoaderConsole, Arguments(Programs.Framework), dataHome));

			PermissionDefinition[] stored = Programs.Provider.GetPermissionDefinitions();
			Assert.Equal(new[] {
					"Manage Security/1/", "Customer.Insert/3/Customer", "Customer.Update/4/Customer", "Customer.Delete/5/Customer",
					"Customer.Select/6/Customer", "CustomerName$Visible/8/CustomerName", "CustomerName$Enabled/9/CustomerName",
					"Order.Insert/3/Order", "Order.Update/4/Order", "Order.Delete/5/Order", "Order.Select/6/Order",
					"Quantity$Visible/8/Quantity", "Quantity$Enabled/9/Quantity" },
				stored.Select(p => p.Name + "/" + p.PermissionTypeId + "/" + p.VallevanObjectName).ToArray());
			string log = File.ReadAllText(Path.Combine(dataHome, "PermissionLoader.log"));
			// Splitting on the message gives n + 1 pieces for n occurrences, so subtracting 1
			// counts the success lines; two runs give 2.
			Assert.Equal(2, log.Split(new[] { "Permissions successfully added." }, StringSplitOptions.None).Length - 1);
		}

		[Fact]
		public void LoaderConsoleLogsAnAssemblyThatIsNoBusinessFramework()
		{
			string dataHome = Programs.NewFolder();
			// Compiled without resources, so it lacks the framework marker and the loader exits
			// with 1.
			string plain = ShopFramework.Compile("Plain", ShopFramework.Source, false);

			Assert.Equal(1, Programs.Run(LoaderConsole, Arguments(plain), dataHome));

			Assert.Contains("Error adding permissions: Assembly is not a ValleVan Business Framework.",
				File.ReadAllText(Path.Combine(dataHome, "PermissionLoader.log")));
		}

		[Fact]
		public void EachObjectNumbersItsPermissionsInItsOwnBlock()
		{
			// With Customer's base id 1 and Order's base id 2, the expected ids place Customer's
			// six permissions at 20–25 and Order's at 40–45, after Manage Security at 1.
			PermissionDefinition[] permissions = new Loader(Programs.Framework, null).GetPermissions();

			Assert.Equal(new[] { 1, 20, 21, 22, 23, 24, 25, 40, 41, 42, 43, 44, 45 }, permissions.Select(p => p.Id).ToArray());
			// Indexes 0, 1 and 5 pick the first entry, Customer's first class permission and its
			// first attribute permission.
			Assert.Equal(new[] { PermissionType.ClassAndItemSecurity, PermissionType.ClassSecurity, PermissionType.AttributeSecurity },
				permissions.Where((p, i) => i == 0 || i == 1 || i == 5).Select(p => p.ObjectType).ToArray());
			// Without base ids (the metadata tests' own input) there are no blocks to number.
			ArgumentException error = Assert.Throws<ArgumentException>(() => new Loader(ShopFramework.AssemblyPath, null).GetPermissions());
			Assert.Equal("Vallevan.PermissionBaseId not set", error.Message);
		}

		[Fact]
		public void DeveloperConsoleOpensItsWindowOnTheBusinessFramework()
		{
			Programs.Provider.GetPermissionDefinitions();
			using (Process console = Programs.Start("Vallevan.Security.DeveloperConsole.exe", Arguments(Programs.Framework), Programs.NewFolder()))
			{
				// The window stays open until the user closes it; a failure to load ends the program.
				bool exited = console.WaitForExit(8000);
				// The console is killed if it is still running, so it does not outlive the test;
				// standard error is read only once the process has ended.
				if (!exited)
					console.Kill();
				// Still running after 8 seconds counts as success; an early exit fails with the
				// console's error output.
				Assert.False(exited, exited ? console.StandardError.ReadToEnd() : null);
			}
		}
	}
}
