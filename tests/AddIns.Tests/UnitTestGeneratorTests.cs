using System;
using System.CodeDom.Compiler;
using System.Data;
using System.IO;
using System.Xml;
using Microsoft.CSharp;
using Vallevan.ActionLogger;
using Vallevan.Designer;
using Vallevan.Metadata;
using TemplateEngine.Tests;
using Xunit;

namespace AddIns.Tests
{
	/// <summary>
	/// Actions recorded while working with the Shop customers, as the Prototyper records them,
	/// saved to a .dktest file, loaded back and turned into NUnit tests.
	/// </summary>
	public class UnitTestGeneratorTests
	{
		private static string NewFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "addins-unittests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return folder;
		}

		private static TestDefinition Record(BusinessFramework framework)
		{
			FrameworkObject customer = framework.FindFrameworkObjectByName("Customer");
			TestSettings settings = new TestSettings();
			settings.ExcludeFillFromWorkWith = false;
			TestDefinition definition = new TestDefinition();
			Logger.CurrentTestDefinition = definition;
			Helper.Recording = true;
			try
			{
				using (new FormWorkWithGeneric(customer, false, false, settings))
				{
				}
				DataSet customers = customer.GetDataSet();
				IDataAdapter adapter = customer.GetDataAdapter();
				adapter.Fill(customers);
				DataRow row = customers.Tables["Customer"].NewRow();
				row["CustomerId"] = -1;
				row["CustomerName"] = "Ana";
				row["CustomerSince"] = new DateTime(2008, 5, 1);
				customers.Tables["Customer"].Rows.Add(row);
				Assert.True(DataInterchange.DataUpdate(adapter, customers, "Customers"));
			}
			finally
			{
				Helper.Recording = false;
			}
			// The name the test information dialog proposes.
			definition.Name = definition.GetTestNameSuggestion();
			return definition;
		}

		[Fact]
		public void WritesCompilableTestsForRecordedActions()
		{
			TestEnvironment.Init();
			BusinessFramework framework = new BusinessFramework(ShopBusinessFramework.AssemblyPath);
			TestDefinition definition = Record(framework);
			Assert.Equal(2, definition.Actions.Count);
			Assert.IsType<FillInformation>(definition.Actions[0].ActionInformation);
			Assert.Equal("Shop.CustomerDataAdapter.Update()", definition.Actions[1].ActionInformation.Description);

			string folder = NewFolder();
			UnitTestGenerator recorder = new UnitTestGenerator();
			recorder.AddTest(definition);
			Assert.Equal("CustomerTest", recorder.GetSuggestedUnitTestName());
			string source = Path.Combine(folder, "CustomerTest.cs");
			recorder.Generate(source, "CustomerTest", "Shop.Test", framework, true);

			// Saved and loaded back, the tests generate the same test.
			recorder.Save(Path.Combine(folder, "customers.dktest"));
			UnitTestGenerator loaded = new UnitTestGenerator();
			loaded.Load(Path.Combine(folder, "customers.dktest"));
			loaded.Generate(Path.Combine(folder, "Loaded.cs"), "CustomerTest", "Shop.Test", framework, true);
			string loadedText = File.ReadAllText(Path.Combine(folder, "Loaded.cs"));
			Assert.Contains("public void Test1CustomerTest()", loadedText);
			Assert.Contains("<CustomerName>Ana</CustomerName>", loadedText);

			string text = File.ReadAllText(source);
			Assert.Contains("public void Test1CustomerTest()", text);
			Assert.Contains("new Shop.CustomerDataAdapter().Update(dataSet);", text);
			CompilerParameters parameters = new CompilerParameters(new string[] { "System.dll", "System.Data.dll", "System.Xml.dll",
				ShopBusinessFramework.AssemblyPath, typeof(NUnit.Framework.TestFixtureAttribute).Assembly.Location });
			parameters.OutputAssembly = Path.Combine(folder, "CustomerTest.dll");
			CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromFile(parameters, source);
			Assert.False(results.Errors.HasErrors, results.Errors.Count > 0 ? results.Errors[0].ToString() : "");
		}

		[Fact]
		public void AddsTheTestsToTheProjectItCreatedBefore()
		{
			TestEnvironment.Init();
			BusinessFramework framework = new BusinessFramework(ShopBusinessFramework.AssemblyPath);
			string folder = NewFolder();
			string project = Path.Combine(folder, "ShopTests.csproj");
			new VisualStudioProjectGenerator().Generate(framework, project, folder, "ShopTests.csproj", "CustomerTest", "/opt/nunit");
			new VisualStudioProjectGenerator().AddFileToProject(project, "OrderTest.cs");

			XmlDocument document = new XmlDocument();
			document.Load(project);
			Assert.Equal(2, document.SelectNodes("//Files/Include/File[@BuildAction='Compile']").Count);
			Assert.NotNull(document.SelectSingleNode("//File[@RelPath='OrderTest.cs']"));
			Assert.Equal(ShopBusinessFramework.AssemblyPath, document.SelectSingleNode("//Reference[@Name='Shop']/@HintPath").Value);
			Assert.Contains("ShopTests.dll", File.ReadAllText(project + ".user"));
		}
	}
}
