/*
 * Runs the BusinessObjects template project over a generated Shop framework in three ways: reading
 * the add-in list, running it through xbuild with the MSBuild task assembly, and running it
 * through Executer against a DTE holding a solution. ShopProject compiles the Shop framework with
 * Order marked as a data provider, copies the dll into bin/Debug and writes a minimal project file
 * for it. NewFolder gives every test a new temporary folder, so no two runs share output. Load
 * opens a project file with the MSBuild namespace bound to the prefix b for XPath. AssertGenerated
 * checks what both runs must produce.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;
using EnvDTE;
using Metadata.Tests;
using Vallevan.AddIns.AddInsInterface;
using Vallevan.AddIns.Executer;
using Xunit;

namespace TemplateEngine.Tests
{
	/// <summary>
	/// The BusinessObjects template project (Addins/TemplateProjects) run over the Shop business
	/// framework: listed as an add-in, run from MSBuild and run from Visual Studio.
	/// </summary>
	public class TemplateProjectTests
	{
		public TemplateProjectTests()
		{
			// Init runs in the constructor, so it comes before every test.
			TestEnvironment.Init();
		}

		/// <summary>
		/// The Shop framework, with Order as a data provider, as a Visual Studio project of its
		/// own folder, built to bin\Debug.
		/// </summary>
		private static string ShopProject(string folder)
		{
			// bin/Debug must exist before the copy; it matches the OutputPath that the project
			// file gives for Debug.
			Directory.CreateDirectory(Path.Combine(folder, "Shop/bin/Debug"));
			string order = "ExtendedProperties[\"DataAdapterName\"] = \"OrderDataAdapter\";";
			// The Replace puts an ObjectType of DataProvider right after Order's DataAdapterName
			// setting, so the line becomes that setting followed by
			// ExtendedProperties["ObjectType"] = "DataProvider"; and only Order gets the mark.
			File.Copy(ShopFramework.Compile("Shop", ShopFramework.Source.Replace(order, order + " ExtendedProperties[\"ObjectType\"] = \"DataProvider\";"), true),
				Path.Combine(folder, "Shop/bin/Debug/Shop.dll"));
			string project = Path.Combine(folder, "Shop/Shop.csproj");
			// The project holds only the assembly name, output type, root namespace and Debug
			// output path, with no items.
			File.WriteAllText(project, "<Project xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\">" +
				"<PropertyGroup><AssemblyName>Shop</AssemblyName><OutputType>Library</OutputType><RootNamespace>Shop</RootNamespace></PropertyGroup>" +
				"<PropertyGroup Condition=\" '$(Configuration)' == 'Debug' \"><OutputPath>bin\\Debug\\</OutputPath></PropertyGroup></Project>");
			return project;
		}

		private static string NewFolder()
		{
			// A Guid without hyphens makes the folder name unique for each test.
			string folder = Path.Combine(Path.GetTempPath(), "h4-templateproject-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return folder;
		}

		private static XmlDocument Load(string file, out XmlNamespaceManager names)
		{
			XmlDocument document = new XmlDocument();
			document.Load(file);
			names = new XmlNamespaceManager(document.NameTable);
			// MSBuild elements live in the 2003 namespace, so XPath needs a prefix bound to it; b
			// is that prefix throughout.
			names.AddNamespace("b", "http://schemas.microsoft.com/developer/msbuild/2003");
			return document;
		}

		/// <summary>
		/// What both runs write: the two output projects with their templates' files (a file per
		/// object, per business component and per data provider), the project template's own
		/// source, the references and the root namespace property.
		/// </summary>
		private static void AssertGenerated(string folder)
		{
			XmlNamespaceManager names;
			XmlDocument objects = Load(Path.Combine(folder, "ShopObjects/ShopObjects.csproj"), out names);
			// contains is used because the Include value holds the subfolder path; the file is
			// read from Objects below.
			Assert.NotNull(objects.SelectSingleNode("//b:Compile[contains(@Include,'CustomerObject.cs')]", names));
			Assert.NotNull(objects.SelectSingleNode("//b:Compile[contains(@Include,'OrderObject.cs')]", names));
			Assert.NotNull(objects.SelectSingleNode("//b:Compile[@Include='ShopCatalog.cs']", names));
			// Exactly one file in each folder: Customer's component and Order's provider.
			Assert.Equal(new[] { "CustomerComponent.cs" }, Directory.GetFiles(Path.Combine(folder, "ShopObjects/Components")).Select(Path.GetFileName));
			Assert.Equal(new[] { "OrderProvider.cs" }, Directory.GetFiles(Path.Combine(folder, "ShopObjects/Providers")).Select(Path.GetFileName));
			Assert.NotNull(objects.SelectSingleNode("//b:ProjectReference[contains(@Include,'Shop.csproj')]", names));
			Assert.Equal("ShopObjects", objects.SelectSingleNode("//b:AssemblyName", names).InnerText);
			// The root namespace differs from the assembly name, and the generated service refers
			// to Shop.Objects.Catalog.
			Assert.Equal("Shop.Objects", objects.SelectSingleNode("//b:RootNamespace", names).InnerText);
			string customer = File.ReadAllText(Path.Combine(folder, "ShopObjects/Objects/CustomerObject.cs"));
			Assert.Contains("public class CustomerObject", customer);
			// The generated object holds an instance of the framework's own class.
			Assert.Contains("private Shop.Customer data = new Shop.Customer();", customer);
			// The catalog lists object names as quoted strings, Customer before Order.
			Assert.Contains("\"Customer\", \"Order\", ", File.ReadAllText(Path.Combine(folder, "ShopObjects/ShopCatalog.cs")));
			XmlDocument services = Load(Path.Combine(folder, "ShopObjectsServices/ShopObjectsServices.csproj"), out names);
			Assert.NotNull(services.SelectSingleNode("//b:Compile[@Include='ShopService.cs']", names));
			Assert.NotNull(services.SelectSingleNode("//b:ProjectReference[contains(@Include,'ShopObjects.csproj')]", names));
			Assert.Contains("return Shop.Objects.Catalog.Objects;", File.ReadAllText(Path.Combine(folder, "ShopObjectsServices/ShopService.cs")));
		}

		[Fact]
		public void ListsTheInstalledAddIns()
		{
			// Exactly one add-in must be found among those installed.
			AddInsObjects addIns = new AddInsObjects(false);

			AddInsObject addIn = Assert.Single(addIns.objects);
			Assert.Equal("BusinessObjects", addIn.Name);
			Assert.Equal("Vallevan.TemplateProjectRunner.EntryPoint", addIn.Class);
			Assert.Equal("Vallevan.TemplateProjectRunner.dll", addIn.File);
			Assert.True(addIn.HasProjectFile);
			Assert.Equal("BusinessObjects.dktp", Path.GetFileName(addIn.ProjectFile));
			IAddInsInterface instance = addIn.GetAddInsInstance();
			Assert.Equal("Business objects over the data sets", instance.Description);
			Assert.Equal("Test", instance.CategoryName);
		}

		[Fact]
		public void RunsTheTemplateProjectAndEditsItsProjectFromMSBuild()
		{
			string folder = NewFolder();
			string framework = ShopProject(folder);
			string extra = Path.Combine(folder, "Readme.txt");
			File.WriteAllText(extra, "Generated from the Shop framework.");
			// xbuild runs the Generate.proj in the binaries folder, with properties naming the
			// task assembly, the framework project, the output folder, an extra file and the
			// template project.
			ProcessStartInfo start = new ProcessStartInfo("xbuild", "/nologo \"" + Path.Combine(TestEnvironment.BinDirectory, "MSBuild/Generate.proj") + "\"" +
				" /p:TasksAssembly=" + Path.Combine(TestEnvironment.BinDirectory, "Vallevan.TemplateProjectRunner.MsBuild.Tasks.dll") +
				" /p:Framework=" + framework + " /p:OutputDirectory=" + folder + " /p:ExtraFile=" + extra +
				" /p:AddIn=" + Path.Combine(TestEnvironment.BinDirectory, "Addins/TemplateProjects/BusinessObjects.dktp"));
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			string log;
			using (System.Diagnostics.Process xbuild = System.Diagnostics.Process.Start(start))
			{
				// Standard output is read to the end before WaitForExit, so a full pipe cannot
				// stall the child, and the log serves as the assert message on a nonzero exit.
				log = xbuild.StandardOutput.ReadToEnd();
				xbuild.WaitForExit();
				Assert.True(xbuild.ExitCode == 0, log);
			}

			// The log must show the creation line with the output folder.
			Assert.Contains("Creating project " + folder, log);
			AssertGenerated(folder);
			XmlNamespaceManager names;
			XmlDocument objects = Load(Path.Combine(folder, "ShopObjects/ShopObjects.csproj"), out names);
			// The extra file is added as Content and copied under Extra.
			Assert.NotNull(objects.SelectSingleNode("//b:Content[contains(@Include,'Readme.txt')]", names));
			Assert.True(File.Exists(Path.Combine(folder, "ShopObjects/Extra/Readme.txt")));
			// This run also edits the project: no AssemblyInfo.cs compile item, System.Web
			// referenced and System.Xml not, and signing switched on with Shop.snk.
			Assert.Null(objects.SelectSingleNode("//b:Compile[@Include='AssemblyInfo.cs']", names));
			Assert.NotNull(objects.SelectSingleNode("//b:Reference[@Include='System.Web']", names));
			Assert.Null(objects.SelectSingleNode("//b:Reference[@Include='System.Xml']", names));
			Assert.Equal("Shop.snk", objects.SelectSingleNode("//b:AssemblyOriginatorKeyFile", names).InnerText);
			Assert.Equal("true", objects.SelectSingleNode("//b:SignAssembly", names).InnerText);
		}

		[Fact]
		public void SkipsTheReferenceToAProjectItsConditionLeftOut()
		{
			// The BusinessObjects template project with its Objects project, which Services
			// references, left out by its business framework condition.
			string folder = NewFolder();
			string framework = ShopProject(folder);
			string shipped = Path.Combine(TestEnvironment.BinDirectory, "Addins/TemplateProjects");
			foreach (string file in Directory.GetFiles(Path.Combine(shipped, "BusinessObjects"), "*", SearchOption.AllDirectories))
			{
				// Substring drops the shipped folder and its separator, so the copy keeps the
				// BusinessObjects subtree under the test folder.
				string copy = Path.Combine(folder, file.Substring(shipped.Length + 1));
				Directory.CreateDirectory(Path.GetDirectoryName(copy));
				File.Copy(file, copy);
			}
			string addIn = Path.Combine(folder, "BusinessObjects.dktp");
			// Adds a false() condition to the Objects output project in the copied template, so
			// that project is not generated.
			File.WriteAllText(addIn, File.ReadAllText(Path.Combine(shipped, "BusinessObjects.dktp"))
				.Replace("<OutputProject Id=\"Objects\"", "<OutputProject Id=\"Objects\" XPathBusinessFrameworkCondition=\"false()\""));
			// This run names the Generate target, uses the edited template copy and passes no
			// extra file.
			ProcessStartInfo start = new ProcessStartInfo("xbuild", "/nologo /t:Generate \"" + Path.Combine(TestEnvironment.BinDirectory, "MSBuild/Generate.proj") + "\"" +
				" /p:TasksAssembly=" + Path.Combine(TestEnvironment.BinDirectory, "Vallevan.TemplateProjectRunner.MsBuild.Tasks.dll") +
				" /p:Framework=" + framework + " /p:OutputDirectory=" + folder + " /p:AddIn=" + addIn);
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			// A failed run shows its message box, which fails here instead of waiting for a click.
			start.EnvironmentVariables.Remove("DISPLAY");
			using (System.Diagnostics.Process xbuild = System.Diagnostics.Process.Start(start))
			{
				string log = xbuild.StandardOutput.ReadToEnd();
				xbuild.WaitForExit();
				Assert.True(xbuild.ExitCode == 0, log);
			}

			// No ShopObjects folder exists, and Services keeps its own source but has no
			// ProjectReference to the left-out project.
			Assert.False(Directory.Exists(Path.Combine(folder, "ShopObjects")));
			XmlNamespaceManager names;
			XmlDocument services = Load(Path.Combine(folder, "ShopObjectsServices/ShopObjectsServices.csproj"), out names);
			Assert.NotNull(services.SelectSingleNode("//b:Compile[@Include='ShopService.cs']", names));
			Assert.Null(services.SelectSingleNode("//b:ProjectReference", names));
		}

		[Fact]
		public void RunsTheTemplateProjectFromVisualStudio()
		{
			string folder = NewFolder();
			string framework = ShopProject(folder);
			// The Dte gets the solution path, and its Solution receives the framework project
			// before the run.
			VisualStudio.StandIn.Dte dte = new VisualStudio.StandIn.Dte(Path.Combine(folder, "Shop.sln"));
			Solution solution = ((_DTE)dte).Solution;
			solution.AddFromFile(framework, false);

			// Executer runs the BusinessObjects add-in for the Shop project; the Parameters XML
			// gives ShopObjects as the output name and the test folder as the output path.
			new Executer().ExecuteAddInsTemplateProject(dte, "Shop", null, false, "ShopModel", "BusinessObjects",
				"<Parameters><Info><Name>ShopObjects</Name><Language>0</Language><OutputPath>" + folder + "</OutputPath><RunningSet></RunningSet></Info>" +
				"<Data></Data><ModelProperties></ModelProperties></Parameters>");

			Assert.Contains("Creating project " + folder, dte.OutputText);
			// Three projects: Shop plus the two that the run added.
			Assert.Equal(3, solution.Projects.Count);
			Assert.Equal("ShopObjects", solution.Projects.Item("ShopObjects").Name);
			Assert.Equal("ShopObjectsServices", solution.Projects.Item("ShopObjectsServices").Name);
			// The same helper checks that the files on disk match those of the MSBuild run.
			AssertGenerated(folder);
		}
	}
}
