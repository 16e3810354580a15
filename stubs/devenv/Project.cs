// Stand-in for Visual Studio (devenv.exe): a C# or VB project of the solution (EnvDTE.Project with its
// VSLangProj.VSProject, references and active configuration), read from and saved to its MSBuild
// file; only the members this project calls do work, the others throw.
using System;
using System.Collections;
using System.IO;
using System.Xml;
using EnvDTE;
using VSLangProj;

namespace VisualStudio.StandIn
{
	public class StandInProject : MarshalByRefObject, Project, VSProject, ConfigurationManager, Configuration
	{
		internal const string MsBuildNamespace = "http://schemas.microsoft.com/developer/msbuild/2003";
		internal const string KindCSharp = "{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}";
		internal const string KindVB = "{F184B08F-C81C-45F6-A57F-5ABD9991F28F}";
		private static readonly string[] ItemKinds = { "Compile", "None", "Content", "EmbeddedResource", "Folder", "Reference", "ProjectReference" };

		private Dte dte;
		private StandInSolution solution;
		private string fullName;
		private XmlDocument document;
		private XmlNamespaceManager namespaces;
		private StandInProperties properties = new StandInProperties();
		private StandInProperties configurationProperties = new StandInProperties();
		private string outputType;
		internal StandInProjectItems Items;
		internal StandInReferences References;
		// A web site's name, its folder; other projects are named after their file.
		internal string Name;

		internal StandInProject(Dte dte, StandInSolution solution, string fullName)
		{
			this.dte = dte;
			this.solution = solution;
			this.fullName = fullName;
			Items = new StandInProjectItems(this, null, Path.GetDirectoryName(fullName));
			References = new StandInReferences(this);
			Load();
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}

		internal Dte Dte
		{
			get { return dte; }
		}

		internal string Directory
		{
			get { return Path.GetDirectoryName(fullName); }
		}

		internal StandInProperties Properties
		{
			get { return properties; }
		}

		private void Load()
		{
			document = new XmlDocument();
			document.XmlResolver = null;
			document.Load(fullName);
			namespaces = new XmlNamespaceManager(document.NameTable);
			namespaces.AddNamespace("msbuild", MsBuildNamespace);
			foreach (XmlElement group in document.SelectNodes("/msbuild:Project/msbuild:PropertyGroup", namespaces))
			{
				string condition = group.GetAttribute("Condition");
				// Only property groups with no condition, or with a condition containing Debug,
				// are read, and the first value found for each name wins. Visual Studio evaluates
				// the conditions against the active configuration and platform, so Release
				// settings never reach this stub.
				StandInProperties target = condition == "" ? properties : condition.IndexOf("Debug") != -1 ? configurationProperties : null;
				if (target == null)
					continue;
				foreach (XmlNode node in group.ChildNodes)
				{
					if (node is XmlElement && target.Find(node.LocalName) == null)
						target.Get(node.LocalName).Value = node.InnerText;
				}
			}
			outputType = (string)properties.Get("OutputType").Value;
			Hashtable files = new Hashtable();
			ArrayList dependents = new ArrayList();
			foreach (XmlElement element in document.SelectNodes("/msbuild:Project/msbuild:ItemGroup/*", namespaces))
			{
				string include = element.GetAttribute("Include");
				if (element.LocalName == "Reference")
				{
					XmlNode hintPath = element.SelectSingleNode("msbuild:HintPath", namespaces);
					References.Load(include.Split(',')[0], hintPath == null ? "" : Path.GetFullPath(Path.Combine(Directory, hintPath.InnerText)), null);
				}
				else if (element.LocalName == "ProjectReference")
				{
					References.Load(Path.GetFileNameWithoutExtension(include), Path.GetFullPath(Path.Combine(Directory, include)), null);
				}
				else if (Array.IndexOf(ItemKinds, element.LocalName) != -1)
				{
					StandInProjectItem item = Items.LoadItem(include, element.LocalName);
					files[include.ToUpper()] = item;
					XmlNode generator = element.SelectSingleNode("msbuild:Generator", namespaces);
					if (generator != null)
						item.Properties.Get("CustomTool").Value = generator.InnerText;
					XmlNode copy = element.SelectSingleNode("msbuild:CopyToOutputDirectory", namespaces);
					if (copy != null)
						item.Properties.Get("CopyToOutputDirectory").Value = copy.InnerText == "Always" ? 1u : 2u;
					XmlNode dependentUpon = element.SelectSingleNode("msbuild:DependentUpon", namespaces);
					if (dependentUpon != null)
						dependents.Add(new object[] { item, Path.Combine(Path.GetDirectoryName(include), dependentUpon.InnerText).ToUpper() });
				}
			}
			foreach (object[] dependent in dependents)
			{
				StandInProjectItem parent = (StandInProjectItem)files[(string)dependent[1]];
				if (parent != null)
					((StandInProjectItem)dependent[0]).MoveUnder(parent);
			}
		}

		/// <summary>
		/// Writes the changed properties, the references and the items back into the project file.
		/// </summary>
		internal void Save(string fileName)
		{
			XmlElement project = document.DocumentElement;
			XmlElement group = (XmlElement)document.SelectSingleNode("/msbuild:Project/msbuild:PropertyGroup[not(@Condition)]", namespaces);
			// Only changed properties of the unconditioned property group are written back. Values
			// set through Configuration.Properties are never saved by this stub, whereas Visual
			// Studio stores them in the configuration's own group.
			foreach (StandInProperty property in properties.All)
			{
				if (!property.Changed)
					continue;
				XmlNode node = group.SelectSingleNode("msbuild:" + property.Name, namespaces);
				if (node == null)
					node = group.AppendChild(document.CreateElement(property.Name, MsBuildNamespace));
				node.InnerText = property.Value is bool ? property.Value.ToString().ToLower() : Convert.ToString(property.Value);
			}
			// Every item and reference element is removed and rewritten into new groups at the end
			// of the file. Only Include, HintPath, Name, Generator, CopyToOutputDirectory and
			// DependentUpon are kept. Visual Studio keeps the other metadata and leaves the
			// elements where they stood.
			foreach (XmlElement itemGroup in document.SelectNodes("/msbuild:Project/msbuild:ItemGroup", namespaces))
			{
				foreach (string kind in ItemKinds)
				{
					foreach (XmlNode node in itemGroup.SelectNodes("msbuild:" + kind, namespaces))
						itemGroup.RemoveChild(node);
				}
				if (!itemGroup.HasChildNodes)
					project.RemoveChild(itemGroup);
			}
			XmlElement referencesGroup = (XmlElement)project.AppendChild(document.CreateElement("ItemGroup", MsBuildNamespace));
			References.Save(referencesGroup);
			XmlElement itemsGroup = (XmlElement)project.AppendChild(document.CreateElement("ItemGroup", MsBuildNamespace));
			Items.Save(itemsGroup);
			if (!referencesGroup.HasChildNodes)
				project.RemoveChild(referencesGroup);
			if (!itemsGroup.HasChildNodes)
				project.RemoveChild(itemsGroup);
			document.Save(fileName == null || fileName == "" ? fullName : fileName);
		}

		internal XmlElement CreateElement(string name)
		{
			return document.CreateElement(name, MsBuildNamespace);
		}

		internal string RelativePath(string path)
		{
			string directory = Directory + Path.DirectorySeparatorChar;
			if (path.StartsWith(directory))
				path = path.Substring(directory.Length);
			return path.Replace(Path.DirectorySeparatorChar, '\\');
		}

		/// <summary>
		/// Refreshes the values that Visual Studio works out from the project file.
		/// </summary>
		private Properties ProjectProperties()
		{
			string assemblyName = (string)properties.Get("AssemblyName").Value;
			properties.Get("FullPath").Value = Directory + Path.DirectorySeparatorChar;
			properties.Get("OutputFileName").Value = assemblyName + (outputType == "Library" ? ".dll" : ".exe");
			properties.Get("OutputType").Value = outputType == "WinExe" ? (int)prjOutputType.prjOutputTypeWinExe : outputType == "Exe" ? (int)prjOutputType.prjOutputTypeExe : (int)prjOutputType.prjOutputTypeLibrary;
			// ProjectType is fixed at prjProjectTypeLocal for every project, and OutputFileName
			// only ever ends in .dll or .exe.
			properties.Get("ProjectType").Value = (int)prjProjectType.prjProjectTypeLocal;
			return properties;
		}

		/// <summary>
		/// Setting the name throws here, while in Visual Studio it renames the project.
		/// </summary>
		string Project.Name { get { return Name != null ? Name : Path.GetFileNameWithoutExtension(fullName); } set { throw new NotSupportedException(); } }
		string Project.FullName { get { return fullName; } }
		string Project.FileName { get { return fullName; } }
		string Project.UniqueName
		{
			get
			{
				string directory = solution.Directory + Path.DirectorySeparatorChar;
				return fullName.StartsWith(directory) ? fullName.Substring(directory.Length) : fullName;
			}
		}
		/// <summary>
		/// Any file that does not end in .vbproj is reported as C#, whereas Visual Studio gives
		/// each project type its own kind GUID.
		/// </summary>
		string Project.Kind { get { return fullName.EndsWith(".vbproj") ? KindVB : KindCSharp; } }
		EnvDTE.DTE Project.DTE { get { return dte; } }
		Projects Project.Collection { get { return ((EnvDTE.DTE)dte).Solution.Projects; } }
		ProjectItems Project.ProjectItems { get { return Items; } }
		Properties Project.Properties { get { return ProjectProperties(); } }
		object Project.Object { get { return this; } }
		ConfigurationManager Project.ConfigurationManager { get { return this; } }
		void Project.Save(string FileName) { Save(FileName); }

		References VSProject.References { get { return References; } }
		Project VSProject.Project { get { return this; } }
		EnvDTE.DTE VSProject.DTE { get { return dte; } }

		Configuration ConfigurationManager.ActiveConfiguration { get { return this; } }
		/// <summary>
		/// There is a single configuration, always named Debug, whatever the project file defines.
		/// Visual Studio counts every configuration and platform pair and names the active one as
		/// the user chose it.
		/// </summary>
		int ConfigurationManager.Count { get { return 1; } }
		string Configuration.ConfigurationName { get { return "Debug"; } }
		Properties Configuration.Properties { get { return configurationProperties; } }
		System.Collections.IEnumerator ConfigurationManager.GetEnumerator() { return new object[] { this }.GetEnumerator(); }
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return new object[] { this }.GetEnumerator(); }
		bool EnvDTE.Project.IsDirty { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		object EnvDTE.Project.get_Extender(string ExtenderName) { throw new NotImplementedException(); }
		object EnvDTE.Project.ExtenderNames { get { throw new NotImplementedException(); } }
		string EnvDTE.Project.ExtenderCATID { get { throw new NotImplementedException(); } }
		bool EnvDTE.Project.Saved { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		EnvDTE.Globals EnvDTE.Project.Globals { get { throw new NotImplementedException(); } }
		EnvDTE.ProjectItem EnvDTE.Project.ParentProjectItem { get { throw new NotImplementedException(); } }
		EnvDTE.CodeModel EnvDTE.Project.CodeModel { get { throw new NotImplementedException(); } }
		void EnvDTE.Project.SaveAs(string NewFileName) { throw new NotImplementedException(); }
		void EnvDTE.Project.Delete() { throw new NotImplementedException(); }
		VSLangProj.BuildManager VSLangProj.VSProject.BuildManager { get { throw new NotImplementedException(); } }
		EnvDTE.ProjectItem VSLangProj.VSProject.WebReferencesFolder { get { throw new NotImplementedException(); } }
		string VSLangProj.VSProject.TemplatePath { get { throw new NotImplementedException(); } }
		bool VSLangProj.VSProject.WorkOffline { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		VSLangProj.Imports VSLangProj.VSProject.Imports { get { throw new NotImplementedException(); } }
		VSLangProj.VSProjectEvents VSLangProj.VSProject.Events { get { throw new NotImplementedException(); } }
		EnvDTE.ProjectItem VSLangProj.VSProject.CreateWebReferencesFolder() { throw new NotImplementedException(); }
		EnvDTE.ProjectItem VSLangProj.VSProject.AddWebReference(string bstrUrl) { throw new NotImplementedException(); }
		void VSLangProj.VSProject.Refresh() { throw new NotImplementedException(); }
		void VSLangProj.VSProject.CopyProject(string bstrDestFolder, string bstrDestUNCPath, VSLangProj.prjCopyProjectOption copyProjectOption, string bstrUsername, string bstrPassword) { throw new NotImplementedException(); }
		void VSLangProj.VSProject.Exec(VSLangProj.prjExecCommand command, int bSuppressUI, object varIn, out object pVarOut) { throw new NotImplementedException(); }
		void VSLangProj.VSProject.GenerateKeyPairFiles(string strPublicPrivateFile, string strPublicOnlyFile) { throw new NotImplementedException(); }
		string VSLangProj.VSProject.GetUniqueFilename(object pDispatch, string bstrRoot, string bstrDesiredExt) { throw new NotImplementedException(); }
		EnvDTE.DTE EnvDTE.ConfigurationManager.DTE { get { throw new NotImplementedException(); } }
		object EnvDTE.ConfigurationManager.Parent { get { throw new NotImplementedException(); } }
		object EnvDTE.ConfigurationManager.ConfigurationRowNames { get { throw new NotImplementedException(); } }
		object EnvDTE.ConfigurationManager.PlatformNames { get { throw new NotImplementedException(); } }
		object EnvDTE.ConfigurationManager.SupportedPlatforms { get { throw new NotImplementedException(); } }
		EnvDTE.Configuration EnvDTE.ConfigurationManager.Item(object index, string Platform) { throw new NotImplementedException(); }
		EnvDTE.Configurations EnvDTE.ConfigurationManager.ConfigurationRow(string Name) { throw new NotImplementedException(); }
		EnvDTE.Configurations EnvDTE.ConfigurationManager.AddConfigurationRow(string NewName, string ExistingName, bool Propagate) { throw new NotImplementedException(); }
		void EnvDTE.ConfigurationManager.DeleteConfigurationRow(string Name) { throw new NotImplementedException(); }
		EnvDTE.Configurations EnvDTE.ConfigurationManager.Platform(string Name) { throw new NotImplementedException(); }
		EnvDTE.Configurations EnvDTE.ConfigurationManager.AddPlatform(string NewName, string ExistingName, bool Propagate) { throw new NotImplementedException(); }
		void EnvDTE.ConfigurationManager.DeletePlatform(string Name) { throw new NotImplementedException(); }
		EnvDTE.DTE EnvDTE.Configuration.DTE { get { throw new NotImplementedException(); } }
		EnvDTE.ConfigurationManager EnvDTE.Configuration.Collection { get { throw new NotImplementedException(); } }
		string EnvDTE.Configuration.PlatformName { get { throw new NotImplementedException(); } }
		EnvDTE.vsConfigurationType EnvDTE.Configuration.Type { get { throw new NotImplementedException(); } }
		object EnvDTE.Configuration.Owner { get { throw new NotImplementedException(); } }
		bool EnvDTE.Configuration.IsBuildable { get { throw new NotImplementedException(); } }
		bool EnvDTE.Configuration.IsRunable { get { throw new NotImplementedException(); } }
		bool EnvDTE.Configuration.IsDeployable { get { throw new NotImplementedException(); } }
		object EnvDTE.Configuration.Object { get { throw new NotImplementedException(); } }
		object EnvDTE.Configuration.get_Extender(string ExtenderName) { throw new NotImplementedException(); }
		object EnvDTE.Configuration.ExtenderNames { get { throw new NotImplementedException(); } }
		string EnvDTE.Configuration.ExtenderCATID { get { throw new NotImplementedException(); } }
		EnvDTE.OutputGroups EnvDTE.Configuration.OutputGroups { get { throw new NotImplementedException(); } }
	}

	public class StandInReferences : MarshalByRefObject, References
	{
		private StandInProject project;
		private ArrayList references = new ArrayList();

		internal StandInReferences(StandInProject project)
		{
			this.project = project;
		}

		internal StandInReference Load(string name, string path, Project sourceProject)
		{
			foreach (StandInReference existing in references)
			{
				if (string.Compare(existing.Name, name, true) == 0)
					return existing;
			}
			StandInReference reference = new StandInReference(this, name, path, sourceProject);
			references.Add(reference);
			return reference;
		}

		internal void Remove(StandInReference reference)
		{
			references.Remove(reference);
		}

		internal void Save(XmlElement group)
		{
			foreach (StandInReference reference in references)
			{
				bool projectReference = reference.SourceProject != null || reference.Path.EndsWith("proj");
				XmlElement element = project.CreateElement(projectReference ? "ProjectReference" : "Reference");
				element.SetAttribute("Include", projectReference ? project.RelativePath(reference.ProjectPath) : reference.Name);
				if (!projectReference && reference.Path != "")
					element.AppendChild(project.CreateElement("HintPath")).InnerText = project.RelativePath(reference.Path);
				if (projectReference)
					element.AppendChild(project.CreateElement("Name")).InnerText = reference.Name;
				group.AppendChild(element);
			}
		}

		/// <summary>
		/// A path to an assembly file, or the name of a framework assembly.
		/// </summary>
		Reference References.Add(string bstrPath)
		{
			if (File.Exists(bstrPath))
				return Load(Path.GetFileNameWithoutExtension(bstrPath), Path.GetFullPath(bstrPath), null);
			return Load(bstrPath.EndsWith(".dll") ? bstrPath.Substring(0, bstrPath.Length - 4) : bstrPath, "", null);
		}

		Reference References.AddProject(Project pProject)
		{
			return Load(pProject.Name, pProject.FullName, pProject);
		}

		Reference References.Item(object index) { throw new NotImplementedException(); }
		Reference References.Find(string bstrIdentity) { throw new NotImplementedException(); }
		int References.Count { get { throw new NotImplementedException(); } }
		Project References.ContainingProject { get { return project; } }
		IEnumerator References.GetEnumerator() { return references.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return references.GetEnumerator(); }
		EnvDTE.DTE VSLangProj.References.DTE { get { throw new NotImplementedException(); } }
		object VSLangProj.References.Parent { get { throw new NotImplementedException(); } }
		VSLangProj.Reference VSLangProj.References.AddActiveX(string bstrTypeLibGuid, int lMajorVer, int lMinorVer, int lLocaleId, string bstrWrapperTool) { throw new NotImplementedException(); }
	}

	public class StandInReference : MarshalByRefObject, Reference
	{
		private StandInReferences collection;
		internal string Name;
		internal string Path;
		internal Project SourceProject;

		internal StandInReference(StandInReferences collection, string name, string path, Project sourceProject)
		{
			this.collection = collection;
			Name = name;
			Path = path;
			SourceProject = sourceProject;
		}

		internal string ProjectPath
		{
			get { return SourceProject != null ? SourceProject.FullName : Path; }
		}

		string Reference.Name { get { return Name; } }
		string Reference.Identity { get { return Name; } }
		// A reference by assembly name answers the framework's file of that assembly, as Visual Studio does.
		string Reference.Path { get { return SourceProject != null ? "" : Path != "" ? Path : System.IO.Path.Combine(System.Runtime.InteropServices.RuntimeEnvironment.GetRuntimeDirectory(), Name + ".dll"); } }
		Project Reference.SourceProject { get { return SourceProject; } }
		/// <summary>
		/// Every reference reports the assembly type, whereas Visual Studio reports ActiveX for COM
		/// references.
		/// </summary>
		prjReferenceType Reference.Type { get { return prjReferenceType.prjReferenceTypeAssembly; } }
		void Reference.Remove() { collection.Remove(this); }
		EnvDTE.DTE VSLangProj.Reference.DTE { get { throw new NotImplementedException(); } }
		VSLangProj.References VSLangProj.Reference.Collection { get { throw new NotImplementedException(); } }
		EnvDTE.Project VSLangProj.Reference.ContainingProject { get { throw new NotImplementedException(); } }
		string VSLangProj.Reference.Description { get { throw new NotImplementedException(); } }
		string VSLangProj.Reference.Culture { get { throw new NotImplementedException(); } }
		int VSLangProj.Reference.MajorVersion { get { throw new NotImplementedException(); } }
		int VSLangProj.Reference.MinorVersion { get { throw new NotImplementedException(); } }
		int VSLangProj.Reference.RevisionNumber { get { throw new NotImplementedException(); } }
		int VSLangProj.Reference.BuildNumber { get { throw new NotImplementedException(); } }
		bool VSLangProj.Reference.StrongName { get { throw new NotImplementedException(); } }
		bool VSLangProj.Reference.CopyLocal { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		object VSLangProj.Reference.get_Extender(string ExtenderName) { throw new NotImplementedException(); }
		object VSLangProj.Reference.ExtenderNames { get { throw new NotImplementedException(); } }
		string VSLangProj.Reference.ExtenderCATID { get { throw new NotImplementedException(); } }
		string VSLangProj.Reference.PublicKeyToken { get { throw new NotImplementedException(); } }
		string VSLangProj.Reference.Version { get { throw new NotImplementedException(); } }
	}
}
