/*
 * Records actions on the Shop customers in a generic work-with form while the static
 * Helper.Recording switch is on, with Logger.CurrentTestDefinition pointing at the definition that
 * collects them. UnitTestGenerator turns that definition into NUnit source. The main test saves
 * and reloads the definition, compiles the generated file against the Shop assembly and NUnit, and
 * runs it with the NUnit console under mono, expecting one pass. The second test checks that a
 * project VisualStudioProjectGenerator wrote takes a further file.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Infragistics.Win.UltraWinExplorerBar;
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
	/// saved to a .dktest file, loaded back and turned into NUnit tests, which pass.
	/// </summary>
	public class UnitTestGeneratorTests
	{
		/// <summary>
		/// Created at once, since the generator, the compiler and the copies below write straight
		/// into it.
		/// </summary>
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
			// Left false so the fill the form does when it opens is recorded too; it is expected
			// as the first action.
			settings.ExcludeFillFromWorkWith = false;
			TestDefinition definition = new TestDefinition();
			// Both are static, so recording is switched off in finally even if the form throws.
			Logger.CurrentTestDefinition = definition;
			Helper.Recording = true;
			try
			{
				// A customer typed in the form's add row, which the form's Save task saves.
				using (FormWorkWithGeneric form = new FormWorkWithGeneric(customer, false, false, settings))
				{
					form.Show();
					DataGridView[] grids = Util.GetAllControls(form.Controls).OfType<DataGridView>().ToArray();
					// The add row is told apart from the list grid by being docked at the top.
					// Single here and below throws unless the form has exactly one such grid and
					// one other.
					DataGridView addRow = grids.Single(grid => grid.Dock == DockStyle.Top);
					addRow.Focus();
					foreach (string[] typed in new string[][] { new string[] { "CustomerId", "-1" }, new string[] { "CustomerName", "Ana" }, new string[] { "CustomerSince", "2008-05-01" } })
					{
						// CurrentCell, BeginEdit, setting the editing control's text and EndEdit
						// commit the value as typing would. EditingControl exists only between
						// BeginEdit and EndEdit.
						addRow.CurrentCell = addRow.Rows[0].Cells[typed[0]];
						addRow.BeginEdit(true);
						addRow.EditingControl.Text = typed[1];
						addRow.EndEdit();
					}
					grids.Single(grid => grid != addRow).Focus();
					// The Save item click handler is called directly with an item keyed Save.
					form.ultraExplorerBar1_ItemClick(null, new ItemEventArgs(new UltraExplorerBarItem("Save", "Save")));
				}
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
		public void WritesTestsThatPassForRecordedActions()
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
			// The reloaded copy must yield the same test method and still carry the typed customer
			// name in its recorded XML data.
			UnitTestGenerator loaded = new UnitTestGenerator();
			loaded.Load(Path.Combine(folder, "customers.dktest"));
			loaded.Generate(Path.Combine(folder, "Loaded.cs"), "CustomerTest", "Shop.Test", framework, true);
			string loadedText = File.ReadAllText(Path.Combine(folder, "Loaded.cs"));
			Assert.Contains("public void Test1CustomerTest()", loadedText);
			Assert.Contains("<CustomerName>Ana</CustomerName>", loadedText);

			string text = File.ReadAllText(source);
			Assert.Contains("public void Test1CustomerTest()", text);
			Assert.Contains("new Shop.CustomerDataAdapter().Update(dataSet);", text);
			string nunitFramework = typeof(NUnit.Framework.TestFixtureAttribute).Assembly.Location;
			// Framework assemblies are referenced by name, while Shop and NUnit are referenced by
			// full path. A compile error fails the assertion with the first error as its message.
			CompilerParameters parameters = new CompilerParameters(new string[] { "System.dll", "System.Data.dll", "System.Xml.dll",
				ShopBusinessFramework.AssemblyPath, nunitFramework });
			parameters.OutputAssembly = Path.Combine(folder, "CustomerTest.dll");
			CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromFile(parameters, source);
			Assert.False(results.Errors.HasErrors, results.Errors.Count > 0 ? results.Errors[0].ToString() : "");

			// Built as its project builds it (the references beside it) and run by the NUnit console in
			// a process of its own, whose Shop data are as they were when recorded (no customer yet).
			File.Copy(ShopBusinessFramework.AssemblyPath, Path.Combine(folder, "Shop.dll"));
			File.Copy(nunitFramework, Path.Combine(folder, "nunit.framework.dll"));
			// --noresult keeps the console from writing a result file; only its standard output is
			// read.
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "nunit", "nunit3-console.exe") +
				"\" \"" + parameters.OutputAssembly + "\" --noresult");
			// Must be false for standard output to be redirected.
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			using (Process nunit = Process.Start(start))
			{
				// Reading all output before WaitForExit keeps the child from blocking on a full
				// pipe.
				string output = nunit.StandardOutput.ReadToEnd();
				nunit.WaitForExit();
				Assert.Contains("Test Count: 1, Passed: 1, Failed: 0", output);
			}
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
			// One Compile file comes from Generate and the other is OrderTest.cs, added
			// afterwards.
			Assert.Equal(2, document.SelectNodes("//Files/Include/File[@BuildAction='Compile']").Count);
			Assert.NotNull(document.SelectSingleNode("//File[@RelPath='OrderTest.cs']"));
			Assert.Equal(ShopBusinessFramework.AssemblyPath, document.SelectSingleNode("//Reference[@Name='Shop']/@HintPath").Value);
			// The .user file beside the project is expected to name the test assembly
			// ShopTests.dll.
			Assert.Contains("ShopTests.dll", File.ReadAllText(project + ".user"));
		}
	}
}
