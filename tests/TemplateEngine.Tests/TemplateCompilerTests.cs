/*
 * Compiles .dkt templates from the test's Templates folder with TemplateCompiler, renders them
 * with ClassName "Customer" and Count 2, and compares the text. The constructor runs
 * TestEnvironment.Init first, so the registry and PATH are set before any compiler runs. The error
 * cases check only that the messages contain file(line,column) prefixes and that no instance is
 * created.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using Microsoft.CSharp;
using Jalnora.Helper;
using Jalnora.TemplateEngine;
using Xunit;

namespace TemplateEngine.Tests
{
	public class TemplateCompilerTests
	{
		public TemplateCompilerTests()
		{
			TestEnvironment.Init();
		}

		private static string Render(string template)
		{
			TemplateCompiler compiler = new TemplateCompiler(Path.Combine(TestEnvironment.Templates, template), false);
			compiler.Compile();
			// Joins every compiler error into the failure message, so a broken template shows all
			// its errors at once.
			Assert.True(compiler.Errors.Count == 0, string.Join("\n", (string[])compiler.Errors.ToArray(typeof(string))));
			Template instance = compiler.CreateInstance();
			try
			{
				PropertyTable properties = instance.GetTemplateInfo().PropertiesObject;
				properties["ClassName"] = "Customer";
				properties["Count"] = 2;
				instance.GetTemplateInfo().PropertiesObject = properties;
				StringWriter writer = new StringWriter();
				instance.Render(writer);
				return writer.ToString();
			}
			finally
			{
				// Runs in finally, so the compiled assemblies are unloaded even when setting
				// properties or rendering throws.
				compiler.UnloadAssemblies();
			}
		}

		[Fact]
		public void CompilesAndRendersCSharpTemplate()
		{
			Assert.Equal("// CUSTOMER entity\npublic class Customer\n{\n    public int Field0; // of Customer\n    public int Field2; // of Customer\n}\n", Render("CSharp/Entity.dkt"));
		}

		[Fact]
		public void CompilesAndRendersVisualBasicTemplate()
		{
			Assert.Equal("' CUSTOMER entity\nPublic Class Customer\n    Public Field0 As Integer ' of Customer\n    Public Field2 As Integer ' of Customer\nEnd Class\n", Render("VisualBasic/Entity.dkt"));
		}

		[Fact]
		public void RendersWithAnAssemblyBesideTheTemplate()
		{
			// A fresh temp folder each run, so Greeter.dll and the copied template sit side by
			// side with no leftovers from earlier runs.
			string folder = Path.Combine(Path.GetTempPath(), "h4-assembly-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			CompilerParameters parameters = new CompilerParameters();
			parameters.OutputAssembly = Path.Combine(folder, "Greeter.dll");
			Assert.False(new CSharpCodeProvider().CompileAssemblyFromSource(parameters, "namespace Lib { public static class Greeter { public static string Hello(string name) { return \"Hello \" + name; } } }").Errors.HasErrors);
			File.Copy(Path.Combine(TestEnvironment.Templates, "Assembly/Greeting.dkt"), Path.Combine(folder, "Greeting.dkt"));

			// The path is rooted, so Path.Combine inside Render returns it unchanged instead of
			// looking under Templates.
			Assert.Equal("Hello Customer\n", Render(Path.Combine(folder, "Greeting.dkt")));
		}

		[Theory]
		[InlineData("Syntax.dkt", new string[] { "Syntax.dkt(2,1): error DKT1", "Syntax.dkt(4,1): error DKT1", "Syntax.dkt(5,1): error DKT1", "Syntax.dkt(6,1): error DKT1" })]
		[InlineData("MissingSubTemplate.dkt", new string[] { "MissingSubTemplate.dkt(3,1): error DKT2" })]
		[InlineData("Code.dkt", new string[] { "Code.dkt(4," })]
		public void ErrorsNameTheTemplateLine(string template, string[] expected)
		{
			TemplateCompiler compiler = new TemplateCompiler(Path.Combine(TestEnvironment.Templates, "Errors/" + template), false);
			compiler.Compile();
			string errors = string.Join("\n", (string[])compiler.Errors.ToArray(typeof(string)));
			foreach (string error in expected)
				Assert.Contains(error, errors);
			// After a failed compile, CreateInstance is expected to return null.
			Assert.Null(compiler.CreateInstance());
		}
	}
}
