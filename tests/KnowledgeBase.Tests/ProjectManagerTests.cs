/*
 * Checks that ProjectManager turns ProjectOutput descriptions into MSBuild project files on disk.
 * Output builds each output over a temporary model folder with the C# template's path and
 * extensions and writes stub source files into the output's own subfolder; Load opens a written
 * project with the "b" prefix bound to the MSBuild namespace. The test registers the installation,
 * adds two outputs, runs CreateOutputProjects once and then reads both projects' XML and the files
 * beside them.
 */
using System;
using System.IO;
using System.Xml;
using Vallevan.AddIns.Helper;
using Vallevan.BusinessLogic.Objects;
using Vallevan.BusinessLogic.Project;
using Xunit;

public class ProjectManagerTests
{
	/// <summary>
	/// Each stub file holds "// " and its own name, so a later read can tell whether generation
	/// rewrote it.
	/// </summary>
	static ProjectOutput Output(string model, string name, ContentType content, params string[] files)
	{
		TemplateProject template = new CSharpTemplateProject();
		ProjectOutput p = new ProjectOutput();
		p.Name = name;
		p.ContentType = content;
		p.Path = model;
		p.TemplatePath = template.FullPath;
		p.Extension = template.Extension;
		p.DefaultFilesExtension = template.FilesExtension;
		// The output's folder, model/name, must exist before the stubs are written; it is also
		// where the project file is expected to land.
		Directory.CreateDirectory(Path.Combine(model, name));
		foreach (string f in files)
			File.WriteAllText(Path.Combine(Path.Combine(model, name), f), "// " + f);
		return p;
	}

	/// <summary>
	/// Project elements sit in the MSBuild default namespace, so unprefixed XPath names would match
	/// nothing; the queries use "b:" bound here instead.
	/// </summary>
	static XmlDocument Load(string file, out XmlNamespaceManager ns)
	{
		XmlDocument doc = new XmlDocument();
		doc.Load(file);
		ns = new XmlNamespaceManager(doc.NameTable);
		ns.AddNamespace("b", ProjectManagerFromFile.MSBUILD_NAMESPACE);
		return doc;
	}

	[Fact]
	public void CreateOutputProjectsWritesProjectsFilesReferencesAndAssemblyInfo()
	{
		// Register returns at once after its first call (a flag checked under a lock), so every
		// test can call it.
		Install.Register();
		string model = Install.NewFolder("kbmodel");
		ProjectOutput adapters = Output(model, "SalesDataAdapters", ContentType.DataAdapters, "CustomerDataAdapter.cs");
		adapters.AddGeneratedFile("Customer", "", (int)GeneratedFileType.DataAdapter, "cs");
		// The test later expects this named entry as Reference Include 'Vallevan.Data' with
		// HintPath "..\bin\Vallevan.Data.dll": the ".dll" dropped from Include, and the path
		// resolving to model\bin from model\SalesDataAdapters.
		File.WriteAllText(Path.Combine(Path.Combine(model, "SalesDataAdapters"), "DKLREF.XML"),
			"<References><Reference><Name>Vallevan.Data.dll</Name></Reference><Reference/></References>");
		adapters.AddReferences(model);
		ProjectOutput dataSets = Output(model, "SalesDataSets", ContentType.DataSets, "CustomerDataSet.cs", "CustomerDataSet.xsd");
		dataSets.AddGeneratedFile("Customer", "", (int)GeneratedFileType.DataSet, "cs");
		dataSets.AddGeneratedFile("Customer", "", (int)GeneratedFileType.SchemaDiagram, "cs");

		ProjectManager manager = new ProjectManager();
		// Added after the adapters: the data sets project must still be written first, so the
		// adapters project can reference it.
		manager.AddProjectOutput(adapters);
		manager.AddProjectOutput(dataSets);
		Assert.True(manager.CreateOutputProjects("Debug"));

		XmlNamespaceManager ns;
		// The project path is folder/name/name plus the template's extension, here
		// "SalesDataSets.csproj".
		Assert.Equal(Path.Combine(Path.Combine(model, "SalesDataSets"), "SalesDataSets.csproj"), dataSets.ProjectPath);
		XmlDocument ds = Load(dataSets.ProjectPath, out ns);
		Assert.Equal("SalesDataSets", ds.SelectSingleNode("//b:AssemblyName", ns).InnerText);
		// new Guid throws on malformed text, so a badly written ProjectGuid fails the test here as
		// well as an empty one.
		Assert.NotEqual(Guid.Empty, new Guid(ds.SelectSingleNode("//b:ProjectGuid", ns).InnerText));
		Assert.Equal("CustomerDataSet.xsd", ds.SelectSingleNode("//b:Compile[@Include='CustomerDataSet.cs']/b:DependentUpon", ns).InnerText);
		Assert.NotNull(ds.SelectSingleNode("//b:EmbeddedResource[@Include='CustomerDataSet.xsd']", ns));
		Assert.NotNull(ds.SelectSingleNode("//b:Compile[@Include='AssemblyInfo.cs']", ns));
		Assert.Contains("AssemblyVersion", File.ReadAllText(Path.Combine(Path.Combine(model, "SalesDataSets"), "AssemblyInfo.cs")));
		// The stub's text is unchanged, so writing the project leaves existing source files as
		// they were.
		Assert.Equal("// CustomerDataSet.cs", File.ReadAllText(Path.Combine(Path.Combine(model, "SalesDataSets"), "CustomerDataSet.cs")));

		XmlDocument da = Load(adapters.ProjectPath, out ns);
		Assert.Equal("SalesDataAdapters", da.SelectSingleNode("//b:AssemblyName", ns).InnerText);
		Assert.NotNull(da.SelectSingleNode("//b:Compile[@Include='CustomerDataAdapter.cs']", ns));
		// Each project lists only its own folder's files: the data set's source is not compiled
		// into the adapters project.
		Assert.Null(da.SelectSingleNode("//b:Compile[@Include='CustomerDataSet.cs']", ns));
		Assert.Equal("..\\bin\\Vallevan.Data.dll", da.SelectSingleNode("//b:Reference[@Include='Vallevan.Data']/b:HintPath", ns).InnerText);
		// Include carries the data sets project's full ProjectPath, not a path relative to the
		// adapters project.
		Assert.Equal(dataSets.ProjectPath, da.SelectSingleNode("//b:ProjectReference", ns).Attributes["Include"].Value);
		Assert.True(File.Exists(Path.Combine(Path.Combine(model, "SalesDataAdapters"), "AssemblyInfo.cs")));
	}
}
