/*
 * Tests ProjectManagerFromFile editing an MSBuild project file on disk. Each test writes a minimal
 * App.csproj into a fresh temp folder, loads it, makes changes and saves. It then reads the XML
 * again through XPath with the MSBuild namespace bound to prefix b. It checks items and
 * references, signing settings, that properties change only where they exist, and that a project
 * reference is added once.
 */
using System.IO;
using System.Xml;
using Vallevan.AddIns.Helper;
using Xunit;

public class ProjectManagerFromFileTests
{
	/// <summary>
	/// Taken from the class itself so the written files and the XPath queries use the same
	/// namespace.
	/// </summary>
	const string Ns = ProjectManagerFromFile.MSBUILD_NAMESPACE;

	/// <summary>
	/// The project holds AssemblyName, RootNamespace and a System reference, but no StartupObject;
	/// it returns the file path and passes back the folder.
	/// </summary>
	static string NewProject(out string dir)
	{
		dir = Path.Combine(Path.GetTempPath(), "pmff-" + Path.GetRandomFileName());
		Directory.CreateDirectory(dir);
		string file = Path.Combine(dir, "App.csproj");
		File.WriteAllText(file,
			"<Project xmlns=\"" + Ns + "\"><PropertyGroup><AssemblyName>App</AssemblyName><RootNamespace>App</RootNamespace></PropertyGroup>" +
			"<ItemGroup><Reference Include=\"System\" /></ItemGroup></Project>");
		return file;
	}

	/// <summary>
	/// Elements in a default namespace match in XPath only through a prefix, so every query uses
	/// b:.
	/// </summary>
	static XmlNamespaceManager Names(XmlDocument doc)
	{
		XmlNamespaceManager m = new XmlNamespaceManager(doc.NameTable);
		m.AddNamespace("b", Ns);
		return m;
	}

	[Fact]
	public void AddsAndRemovesItemsAndReferencesInTheProjectFile()
	{
		string dir;
		string file = NewProject(out dir);
		string source = Path.Combine(Path.GetTempPath(), "Main-" + Path.GetRandomFileName() + ".cs");
		File.WriteAllText(source, "class Main {}");

		ProjectManagerFromFile manager = new ProjectManagerFromFile();
		manager.LoadDoc(file);
		// Adding the same file twice copies it into the Forms subfolder and leaves a single
		// Compile item.
		manager.AddFromFileToProject(source, "Forms");
		manager.AddFromFileToProject(source, "Forms");
		// Given as a file name, the reference is stored as Include="System.Xml".
		manager.AddReference("System.Xml.dll");
		// Setting a key file also turns SignAssembly to true.
		manager.SetAssemblyKeyFile("key.snk");
		manager.SetRootNamespace("Other");
		manager.SaveDoc();

		// The item path is relative to the project folder: the subfolder joined with the file
		// name.
		string include = Path.Combine("Forms", Path.GetFileName(source));
		Assert.True(File.Exists(Path.Combine(dir, include)));
		XmlDocument doc = new XmlDocument();
		doc.Load(file);
		XmlNamespaceManager ns = Names(doc);
		Assert.Equal(1, doc.SelectNodes("//b:Compile[@Include='" + include + "']", ns).Count);
		Assert.NotNull(doc.SelectSingleNode("//b:Reference[@Include='System.Xml']", ns));
		Assert.Equal("key.snk", doc.SelectSingleNode("//b:AssemblyOriginatorKeyFile", ns).InnerText);
		Assert.Equal("true", doc.SelectSingleNode("//b:SignAssembly", ns).InnerText);
		Assert.Equal("Other", doc.SelectSingleNode("//b:RootNamespace", ns).InnerText);

		// Reloads from disk, so the removals below work on what was saved.
		manager.LoadDoc(file);
		Assert.True(manager.ExistsItemByName(include));
		manager.DeleteItem(include);
		manager.RemoveReference("System.Xml");
		manager.SaveDoc();

		doc.Load(file);
		Assert.Null(doc.SelectSingleNode("//b:Compile", ns));
		Assert.Null(doc.SelectSingleNode("//b:Reference[@Include='System.Xml']", ns));
		Assert.NotNull(doc.SelectSingleNode("//b:Reference[@Include='System']", ns));
	}

	[Fact]
	public void SetPropertyChangesOnlyPropertiesThatExist()
	{
		string dir;
		string file = NewProject(out dir);
		ProjectManagerFromFile manager = new ProjectManagerFromFile();
		manager.LoadDoc(file);
		// AssemblyName exists and is renamed; StartupObject is absent and is not created.
		manager.SetAssemblyName("Renamed");
		manager.SetStartupObject("App.Main");
		manager.SaveDoc();

		XmlDocument doc = new XmlDocument();
		doc.Load(file);
		XmlNamespaceManager ns = Names(doc);
		Assert.Equal("Renamed", doc.SelectSingleNode("//b:AssemblyName", ns).InnerText);
		Assert.Null(doc.SelectSingleNode("//b:StartupObject", ns));
	}

	[Fact]
	public void AddsAProjectReferenceOnce()
	{
		string dir;
		string file = NewProject(out dir);
		string other = Path.Combine(dir, "Data.csproj");
		File.WriteAllText(other, "<Project xmlns=\"" + Ns + "\" />");
		ProjectManagerFromFile manager = new ProjectManagerFromFile();
		manager.LoadDoc(file);
		// The second add of the same project is ignored, leaving one ProjectReference.
		manager.AddProjectReference(new FileProject(other, null));
		manager.AddProjectReference(new FileProject(other, null));
		manager.SaveDoc();

		XmlDocument doc = new XmlDocument();
		doc.Load(file);
		Assert.Equal(1, doc.SelectNodes("//b:ProjectReference", Names(doc)).Count);
	}
}
