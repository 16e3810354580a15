/*
 * Writes a template project into a new temporary folder, with the smart-device generator class as
 * its only custom action and a one-line template for each device file. It then runs the project
 * through the Executer on a solution that already holds the Shop and ShopModel projects. Run does
 * all of this and returns the Dte, so each test can inspect the project list, the written project
 * files and the output text.
 */
using System;
using System.IO;
using System.Linq;
using EnvDTE;
using Vallevan.AddIns.Executer;
using VisualStudio.StandIn;
using Xunit;

namespace AddIns.Tests
{
	/// <summary>
	/// The smart-device generators (019, with 020's components) as the only custom action of a
	/// template project, run by 014's Executer on the Visual Studio stand-in over the Shop framework;
	/// the device templates are the user's own, one line each here, in the template project's folder.
	/// </summary>
	public class SmartDeviceGeneratorTests
	{
		/// <summary>
		/// Paths under the Smart Device Cs template folder. Run writes every entry except the one
		/// it is told to leave out, so any of them can be dropped to test a missing template. With
		/// leftOut null, no path equals it, so all are written.
		/// </summary>
		private static readonly string[] Templates = { "Components/TemplateDataGridCs.dkt", "Components/TemplateDataGridProviderCs.dkt",
			"Components/TemplateListViewCs.dkt", "Components/TemplateListViewProviderCs.dkt", "Components/TemplateComboBoxCs.dkt",
			"Components/TemplateComboBoxProviderCs.dkt", "Components/TemplateEnumComboBoxCs.dkt", "Components/embeddedCodes/TemplateDataGridBaseWinCs.dkt",
			"Components/embeddedCodes/TemplateComboBoxBaseWinCs.dkt", "Components/embeddedCodes/TemplateComponentsHelperCs.dkt",
			"TemplateDefaultMenuCs.dkt", "TemplateWorkWithCs.dkt", "TemplateWorkWithProviderCs.dkt", "TemplateLookupProviderCs.dkt",
			"TemplateProviderCs.dkt", "TemplateFormCs.dkt", "TemplateSubFormCs.dkt", "embeddedCodes/TemplateGenericFormClassCs.dkt",
			"embeddedCodes/MainMenu.resx.dkt", "embeddedCodes/AssemblyInfo.cs" };

		/// <summary>
		/// Makes the device project ShopDevice in the folder with every template but the one left out.
		/// </summary>
		private static Dte Run(string folder, string leftOut)
		{
			TemplateEngine.Tests.TestEnvironment.Init();
			string templates = Path.Combine(folder, "SmartDevices/templates/Smart Device Cs");
			foreach (string template in Templates.Where(t => t != leftOut))
			{
				// Makes nested folders such as Components/embeddedCodes, and the template root on
				// the first pass. It does nothing for a folder that already exists.
				Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(templates, template)));
				// Each template takes a FrameworkObject property and prints a comment with its
				// ObjectName, so every generated file is that one comment line.
				File.WriteAllText(Path.Combine(templates, template), "<%@ Property Name=\"FrameworkObject\" Type=\"Vallevan.Metadata.FrameworkObject\" %>// <%= FrameworkObject.ObjectName %>");
			}
			// The embeddedCodes folder exists by now because several listed templates live in it,
			// so leaving any single one out still lets this file be written.
			File.WriteAllText(Path.Combine(templates, "embeddedCodes/default.csdproj.dkt"), "<Project xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\"><PropertyGroup /></Project>");
			// The definition declares no output projects or metadata and sets OnlyCustomActions,
			// leaving the PostExecuteBatch generator class as its one action.
			File.WriteAllText(Path.Combine(folder, "SmartDevices.dktp"), "<AddInDefinition><Configuration Name=\"SmartDevices\" OnlyCustomActions=\"true\" /><OutputProjects /><Metadata />" +
				"<CustomActions><CustomAction Type=\"PostExecuteBatch\" CustomActionsClass=\"Vallevan.AddIns.SmartDeviceGenerator.SmartDeviceGeneratorClass, Vallevan.AddIns.SmartDeviceGenerator\" /></CustomActions></AddInDefinition>");
			Dte dte = new Dte(Path.Combine(folder, "Shop.sln"));
			((_DTE)dte).Solution.AddFromFile(WrapperGeneratorTests.Project(folder, "Shop"), false);
			File.Copy(ShopBusinessFramework.AssemblyPath, Path.Combine(folder, "Shop/Shop.dll"));
			((_DTE)dte).Solution.AddFromFile(WrapperGeneratorTests.Project(folder, "ShopModel"), false);
			// The Parameters name the result ShopDevice and give the test folder, with a trailing
			// slash, as the output path. Both tests look there for ShopDeviceComponents and
			// ShopDevice.
			new Executer().ExecuteAddInsTemplateProject(dte, "Shop", null, false, "ShopModel", Path.Combine(folder, "SmartDevices.dktp"), "<Parameters><Info><Name>ShopDevice</Name>" +
				"<Language>0</Language><OutputPath>" + folder + "/</OutputPath><RunningSet></RunningSet></Info><Data></Data><ModelProperties></ModelProperties></Parameters>");
			return dte;
		}

		private static string NewFolder()
		{
			return Path.Combine(Path.GetTempPath(), "addins-smartdevice-" + Guid.NewGuid().ToString("N"));
		}

		[Fact]
		public void MakesTheComponentsAndTheDeviceProject()
		{
			string folder = NewFolder();
			Dte dte = Run(folder, null);

			Assert.Equal(new[] { "Shop", "ShopModel", "ShopDeviceComponents", "ShopDevice" }, ((_DTE)dte).Solution.Projects.Cast<Project>().Select(p => p.Name));
			string components = File.ReadAllText(Path.Combine(folder, "ShopDeviceComponents/ShopDeviceComponents.csproj"));
			foreach (string file in new[] { "DataGridBaseWin.cs", "ComponentsHelper.cs", "CustomerDataGrid.cs", "OrderListView.cs" })
				Assert.Contains("<Compile Include=\"" + file + "\" />", components);
			string device = File.ReadAllText(Path.Combine(folder, "ShopDevice/ShopDevice.csproj"));
			foreach (string file in new[] { "AssemblyInfo.cs", "CustomerWorkWith.cs", "OrderForm.cs", "OrderFormOrderLine.cs", "MainMenu.cs" })
				Assert.Contains("<Compile Include=\"" + file + "\" />", device);
			Assert.Contains("<StartupObject>ShopDevice.MainMenu</StartupObject>", device);
			// The order lines sub-form file reads // Order, so its template was given the Order
			// object.
			Assert.Equal("// Order", File.ReadAllText(Path.Combine(folder, "ShopDevice/OrderFormOrderLine.cs")).Trim());
		}

		[Fact]
		public void AMissingTemplateIsNamedAndNothingIsGenerated()
		{
			string folder = NewFolder();
			Dte dte = Run(folder, "Components/TemplateDataGridCs.dkt");

			// The full path of the left-out template is expected, in quotes, in the Dte's output
			// text.
			Assert.Contains("Could not find file \"" + Path.Combine(folder, "SmartDevices/templates/Smart Device Cs/Components/TemplateDataGridCs.dkt") + "\"", dte.OutputText);
			// The components folder holds only its project file, and the device project folder is
			// never made.
			Assert.Equal(new[] { "ShopDeviceComponents.csproj" }, Directory.GetFiles(Path.Combine(folder, "ShopDeviceComponents")).Select(Path.GetFileName));
			Assert.False(Directory.Exists(Path.Combine(folder, "ShopDevice")));
		}
	}
}
