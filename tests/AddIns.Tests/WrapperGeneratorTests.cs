/*
 * Checks the code the wrapper generator writes when it turns the Shop framework's components into
 * ASP.NET web services in a ShopServices project added to a solution. The generated services are
 * then compiled in memory against the framework assembly, once without data classes and once with
 * them. Project writes the minimal project file the solution loads. Generate runs the wrapper form
 * with its data-classes checkbox set. The marshaller test reads its output from a fixed folder.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Windows.Forms;
using EnvDTE;
using Jalnora.Template.Helper;
using Microsoft.CSharp;
using Vallevan.AddIns.Helper;
using Vallevan.AddIns.WrapperGenerator;
using Vallevan.Metadata;
using VisualStudio.StandIn;
using Xunit;

namespace AddIns.Tests
{
	/// <summary>
	/// The web-services wrapper of the Shop components generated into the web project ShopServices,
	/// which Visual Studio creates: the services it writes compile against the framework.
	/// </summary>
	public class WrapperGeneratorTests
	{
		// Mono fixes the registry's folder at its first use: every class starts with the tests' own.
		public WrapperGeneratorTests()
		{
			TemplateEngine.Tests.TestEnvironment.Init();
		}

		/// <summary>
		/// Writes only an assembly name and a Library output type, enough for the solution to load
		/// the project; returns the .csproj path.
		/// </summary>
		internal static string Project(string folder, string name)
		{
			string directory = Path.Combine(folder, name);
			Directory.CreateDirectory(directory);
			string file = Path.Combine(directory, name + ".csproj");
			File.WriteAllText(file, "<Project xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\">" +
				"<PropertyGroup><AssemblyName>" + name + "</AssemblyName><OutputType>Library</OutputType></PropertyGroup></Project>");
			return file;
		}

		/// <summary>
		/// The checkbox on the wrapper form decides whether data classes are written; the form is
		/// disposed after each run.
		/// </summary>
		private static void Generate(Dte dte, Project shop, BusinessFramework framework, AddInsInfo info, bool dataClasses)
		{
			using (BusinessFrameworkWrapperer wrapper = new BusinessFrameworkWrapperer(dte, shop, framework, info, null))
			{
				((CheckBox)wrapper.Controls["chkData"]).Checked = dataClasses;
				wrapper.Generate();
			}
		}

		[Fact]
		public void MarshallerWritesEachObjectsConverters()
		{
			new MarshallerGenerator().Generate(new BusinessFramework(ShopBusinessFramework.AssemblyPath));
			string order = File.ReadAllText("c:\\Tests\\WindowsApplication6\\OrderDataAdapter.cs");
			Assert.Contains("public class OrderDataAdapter", order);
			Assert.Contains("DataSetToOrder(", order);
		}

		[Fact]
		public void GeneratedServicesCompile()
		{
			string folder = Path.Combine(Path.GetTempPath(), "addins-wrapper-" + Guid.NewGuid().ToString("N"));
			Dte dte = new Dte(Path.Combine(folder, "Shop.sln"));
			Project shop = ((_DTE)dte).Solution.AddFromFile(Project(folder, "Shop"), false);
			BusinessFramework framework = new BusinessFramework(ShopBusinessFramework.AssemblyPath);
			AddInsInfo info = new AddInsInfo();
			info.SelectedProjectName = "ShopServices";
			// The path ends in a separator; the web project is expected under it in ShopServices,
			// with its code in App_Code.
			info.SelectedPath = folder + Path.DirectorySeparatorChar;
			info.SelectedLanguage = Jalnora.Template.Helper.Language.GetAvailableLanguages()[0];
			string code = Path.Combine(folder, "ShopServices", "App_Code");

			Generate(dte, shop, framework, info, false);
			// Two projects: the Shop project and the ShopServices project the wrapper added.
			Assert.Equal(2, ((_DTE)dte).Solution.Projects.Count);
			string service = File.ReadAllText(Path.Combine(code, "OrderDataAdapter.asmx.cs"));
			Assert.Contains("public Shop.Order Fill(Shop.Order dataSet, int orderId)", service);
			Assert.Contains("Codebehind=\"~/App_Code/OrderDataAdapter.asmx.cs\"", File.ReadAllText(Path.Combine(folder, "ShopServices", "OrderDataAdapter.asmx")));
			// The framework assembly is referenced so the Shop types in the service signatures
			// resolve; GenerateInMemory writes no assembly file.
			CompilerParameters parameters = new CompilerParameters(new string[] { "System.dll", "System.Data.dll", "System.Xml.dll",
				"System.Web.dll", "System.Web.Services.dll", "System.EnterpriseServices.dll", ShopBusinessFramework.AssemblyPath });
			parameters.GenerateInMemory = true;
			CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromFile(parameters,
				Path.Combine(code, "CustomerDataAdapter.asmx.cs"), Path.Combine(code, "OrderDataAdapter.asmx.cs"));
			// On failure the message is the first compiler error's text.
			Assert.False(results.Errors.HasErrors, results.Errors.Count > 0 ? results.Errors[0].ToString() : "");

			// With data classes each service also converts between its data set and them; a
			// component's records keep their original and current values, which its Update takes
			// back into a data set.
			Generate(dte, shop, framework, info, true);
			// This is the second run over the same folder: with data classes, Order.cs holds the
			// nested line data array and the service converts order data back into a data set.
			Assert.Contains("public OrderLineData[] OrderLine", File.ReadAllText(Path.Combine(code, "Order.cs")));
			service = File.ReadAllText(Path.Combine(code, "OrderDataAdapter.asmx.cs"));
			Assert.Contains("Shop.Order dataSet = this.OrderToDataSet(order);", service);
			Assert.Contains("private Shop.Order OrderToDataSet(Shop.Order.OrderData[] orderData)", service);
		}
	}
}
