// Stand-in for Visual Studio (devenv.exe): the open solution (EnvDTE.Solution, EnvDTE80.Solution2), its
// projects, its project templates and its build; only the members this project calls do work, the
// others throw.
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using EnvDTE;
using EnvDTE80;

namespace VisualStudio.StandIn
{
	public class StandInSolution : MarshalByRefObject, Solution, Solution2, Projects, SolutionBuild
	{
		// The project kinds of the stand-in's own templates and the output type of each.
		private static readonly string[] TemplateKinds = { "Windows Application", "WinExe", "Windows Service", "WinExe",
			"Console Application", "Exe", "Class Library", "Library", "WebApplication", "Library", "WebService", "Library" };
		private static readonly string Templates = Path.Combine(Path.GetTempPath(), "devenv-templates");
		private Dte dte;
		private string fileName;
		private ArrayList projects = new ArrayList();
		private StandInProperties properties = new StandInProperties();
		private int lastBuildInfo;

		internal StandInSolution(Dte dte, string fileName)
		{
			this.dte = dte;
			this.fileName = fileName;
			properties.Set("StartupProject", "");
		}

		internal string Directory
		{
			get { return Path.GetDirectoryName(fileName); }
		}

		/// <summary>
		/// Exclusive is ignored, so the project always joins this solution. In Visual Studio,
		/// Exclusive true closes the open solution and adds the project to a new one.
		/// </summary>
		Project _Solution.AddFromFile(string FileName, bool Exclusive)
		{
			StandInProject project = new StandInProject(dte, this, Path.GetFullPath(FileName));
			projects.Add(project);
			return project;
		}

		/// <summary>
		/// Copies the template project file to Destination\ProjectName with the project's name
		/// as assembly name and root namespace, and opens it. A web site (from a Web template) is
		/// named by its folder, as Visual Studio names it.
		/// </summary>
		Project _Solution.AddFromTemplate(string FileName, string Destination, string ProjectName, bool Exclusive)
		{
			// Exclusive is ignored here as well, so the new project always joins this solution.
			System.IO.Directory.CreateDirectory(Destination);
			string projectFile = Path.Combine(Destination, ProjectName + Path.GetExtension(FileName));
			File.Copy(FileName, projectFile, true);
			StandInProject project = new StandInProject(dte, this, Path.GetFullPath(projectFile));
			if (FileName.StartsWith(Path.Combine(Templates, "Web")))
				project.Name = Destination;
			project.Properties.Set("AssemblyName", ProjectName);
			project.Properties.Set("RootNamespace", ProjectName);
			project.Save(projectFile);
			projects.Add(project);
			return project;
		}

		/// <summary>
		/// The stand-in's template of a project kind (Windows\Class Library, WebService, ...) in a
		/// language folder (CSharp, VisualBasic, Web\CSharp, Web\VisualBasic): a project file of the
		/// kind's output type that references System, System.Data and System.Xml, as Visual Studio's
		/// templates do, and builds with the language's targets.
		/// </summary>
		string Solution2.GetProjectTemplate(string TemplateName, string Language)
		{
			// Visual Studio returns the path of one of its installed templates. This stub instead
			// writes a bare project file under the temp folder on every call and returns that
			// file; Language only picks the file extension and the targets.
			int kind = Array.IndexOf(TemplateKinds, TemplateName.Substring(TemplateName.LastIndexOf('\\') + 1));
			if (kind == -1 || kind % 2 == 1)
				throw new FileNotFoundException("No project template " + TemplateName + " for " + Language);
			bool visualBasic = Language.EndsWith("VisualBasic");
			string folder = Path.Combine(Templates, Path.Combine(Language.Replace('\\', '/'), TemplateName.Replace('\\', '/')));
			string file = Path.Combine(folder, visualBasic ? "project.vbproj" : "project.csproj");
			System.IO.Directory.CreateDirectory(folder);
			File.WriteAllText(file, "<Project xmlns=\"" + StandInProject.MsBuildNamespace + "\"><PropertyGroup><OutputType>" + TemplateKinds[kind + 1] +
				"</OutputType></PropertyGroup><PropertyGroup Condition=\" '$(Configuration)' == 'Debug' \"><OutputPath>bin\\Debug\\</OutputPath></PropertyGroup>" +
				"<ItemGroup><Reference Include=\"System\" /><Reference Include=\"System.Data\" /><Reference Include=\"System.Xml\" /></ItemGroup>" +
				"<Import Project=\"$(MSBuildToolsPath)\\Microsoft." + (visualBasic ? "VisualBasic" : "CSharp") + ".targets\" /></Project>");
			return file;
		}

		void _Solution.Remove(Project proj) { throw new NotImplementedException(); }

		Projects _Solution.Projects { get { return this; } }
		Properties _Solution.Properties { get { return properties; } }
		SolutionBuild _Solution.SolutionBuild { get { return this; } }
		string _Solution.FileName { get { return fileName; } }
		string _Solution.FullName { get { return fileName; } }
		EnvDTE.DTE _Solution.DTE { get { return dte; } }
		int _Solution.Count { get { return projects.Count; } }
		/// <summary>
		/// Always true here, whereas Visual Studio reports false when no solution is open.
		/// </summary>
		bool _Solution.IsOpen { get { return true; } }
		Project _Solution.Item(object index) { throw new NotImplementedException(); }
		IEnumerator _Solution.GetEnumerator() { throw new NotImplementedException(); }
		IEnumerator IEnumerable.GetEnumerator() { return projects.GetEnumerator(); }

		/// <summary>
		/// A 1-based index, or a project's unique name or name.
		/// </summary>
		Project Projects.Item(object index)
		{
			if (index is int)
				return (Project)projects[(int)index - 1];
			foreach (Project project in projects)
			{
				if (string.Compare(project.UniqueName, index.ToString(), true) == 0 || string.Compare(project.Name, index.ToString(), true) == 0)
					return project;
			}
			throw new ArgumentException("No project " + index);
		}

		int Projects.Count { get { return projects.Count; } }
		EnvDTE.DTE Projects.DTE { get { return dte; } }
		IEnumerator Projects.GetEnumerator() { return projects.GetEnumerator(); }

		/// <summary>
		/// Saves the project and builds it with xbuild; LastBuildInfo counts the projects that failed.
		/// </summary>
		void SolutionBuild.BuildProject(string SolutionConfiguration, string ProjectUniqueName, bool WaitForBuildToFinish)
		{
			// WaitForBuildToFinish is ignored, so the call always blocks until xbuild exits.
			// Visual Studio returns at once when it is false.
			Project project = ((Projects)this).Item(ProjectUniqueName);
			project.Save("");
			ProcessStartInfo start = new ProcessStartInfo("xbuild", "/nologo /verbosity:quiet /p:Configuration=" + SolutionConfiguration + " \"" + project.FullName + "\"");
			start.UseShellExecute = false;
			using (System.Diagnostics.Process build = System.Diagnostics.Process.Start(start))
			{
				build.WaitForExit();
				lastBuildInfo = build.ExitCode == 0 ? 0 : 1;
			}
		}

		int SolutionBuild.LastBuildInfo { get { return lastBuildInfo; } }
		EnvDTE.DTE SolutionBuild.DTE { get { return dte; } }
		EnvDTE.DTE EnvDTE._Solution.Parent { get { throw new NotImplementedException(); } }
		bool EnvDTE._Solution.IsDirty { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		string EnvDTE._Solution.get_TemplatePath(string ProjectType) { throw new NotImplementedException(); }
		bool EnvDTE._Solution.Saved { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		EnvDTE.Globals EnvDTE._Solution.Globals { get { throw new NotImplementedException(); } }
		EnvDTE.AddIns EnvDTE._Solution.AddIns { get { throw new NotImplementedException(); } }
		object EnvDTE._Solution.get_Extender(string ExtenderName) { throw new NotImplementedException(); }
		object EnvDTE._Solution.ExtenderNames { get { throw new NotImplementedException(); } }
		string EnvDTE._Solution.ExtenderCATID { get { throw new NotImplementedException(); } }
		void EnvDTE._Solution.SaveAs(string FileName) { throw new NotImplementedException(); }
		void EnvDTE._Solution.Open(string FileName) { throw new NotImplementedException(); }
		void EnvDTE._Solution.Close(bool SaveFirst) { throw new NotImplementedException(); }
		void EnvDTE._Solution.Create(string Destination, string Name) { throw new NotImplementedException(); }
		EnvDTE.ProjectItem EnvDTE._Solution.FindProjectItem(string FileName) { throw new NotImplementedException(); }
		string EnvDTE._Solution.ProjectItemsTemplatePath(string ProjectKind) { throw new NotImplementedException(); }
		EnvDTE.DTE EnvDTE.Projects.Parent { get { throw new NotImplementedException(); } }
		EnvDTE.Properties EnvDTE.Projects.Properties { get { throw new NotImplementedException(); } }
		string EnvDTE.Projects.Kind { get { throw new NotImplementedException(); } }
		EnvDTE.Solution EnvDTE.SolutionBuild.Parent { get { throw new NotImplementedException(); } }
		EnvDTE.SolutionConfiguration EnvDTE.SolutionBuild.ActiveConfiguration { get { throw new NotImplementedException(); } }
		EnvDTE.BuildDependencies EnvDTE.SolutionBuild.BuildDependencies { get { throw new NotImplementedException(); } }
		EnvDTE.vsBuildState EnvDTE.SolutionBuild.BuildState { get { throw new NotImplementedException(); } }
		object EnvDTE.SolutionBuild.StartupProjects { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		EnvDTE.SolutionConfigurations EnvDTE.SolutionBuild.SolutionConfigurations { get { throw new NotImplementedException(); } }
		void EnvDTE.SolutionBuild.Build(bool WaitForBuildToFinish) { throw new NotImplementedException(); }
		void EnvDTE.SolutionBuild.Debug() { throw new NotImplementedException(); }
		void EnvDTE.SolutionBuild.Deploy(bool WaitForDeployToFinish) { throw new NotImplementedException(); }
		void EnvDTE.SolutionBuild.Clean(bool WaitForCleanToFinish) { throw new NotImplementedException(); }
		void EnvDTE.SolutionBuild.Run() { throw new NotImplementedException(); }
		/// <summary>
		/// These Solution2 members throw even where the matching _Solution member works, so the
		/// same call succeeds or fails depending on the interface it goes through. In Visual Studio
		/// both interfaces behave alike.
		/// </summary>
		EnvDTE.Project EnvDTE80.Solution2.Item(object index) { throw new NotImplementedException(); }
		IEnumerator EnvDTE80.Solution2.GetEnumerator() { throw new NotImplementedException(); }
		EnvDTE.DTE EnvDTE80.Solution2.DTE { get { throw new NotImplementedException(); } }
		EnvDTE.DTE EnvDTE80.Solution2.Parent { get { throw new NotImplementedException(); } }
		int EnvDTE80.Solution2.Count { get { throw new NotImplementedException(); } }
		string EnvDTE80.Solution2.FileName { get { throw new NotImplementedException(); } }
		void EnvDTE80.Solution2.SaveAs(string FileName) { throw new NotImplementedException(); }
		EnvDTE.Project EnvDTE80.Solution2.AddFromTemplate(string FileName, string Destination, string ProjectName, bool Exclusive) { throw new NotImplementedException(); }
		EnvDTE.Project EnvDTE80.Solution2.AddFromFile(string FileName, bool Exclusive) { throw new NotImplementedException(); }
		void EnvDTE80.Solution2.Open(string FileName) { throw new NotImplementedException(); }
		void EnvDTE80.Solution2.Close(bool SaveFirst) { throw new NotImplementedException(); }
		EnvDTE.Properties EnvDTE80.Solution2.Properties { get { throw new NotImplementedException(); } }
		bool EnvDTE80.Solution2.IsDirty { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		void EnvDTE80.Solution2.Remove(EnvDTE.Project proj) { throw new NotImplementedException(); }
		string EnvDTE80.Solution2.get_TemplatePath(string projectType) { throw new NotImplementedException(); }
		string EnvDTE80.Solution2.FullName { get { throw new NotImplementedException(); } }
		bool EnvDTE80.Solution2.Saved { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		EnvDTE.Globals EnvDTE80.Solution2.Globals { get { throw new NotImplementedException(); } }
		EnvDTE.AddIns EnvDTE80.Solution2.AddIns { get { throw new NotImplementedException(); } }
		object EnvDTE80.Solution2.get_Extender(string extenderName) { throw new NotImplementedException(); }
		object EnvDTE80.Solution2.ExtenderNames { get { throw new NotImplementedException(); } }
		string EnvDTE80.Solution2.ExtenderCATID { get { throw new NotImplementedException(); } }
		bool EnvDTE80.Solution2.IsOpen { get { throw new NotImplementedException(); } }
		EnvDTE.SolutionBuild EnvDTE80.Solution2.SolutionBuild { get { throw new NotImplementedException(); } }
		void EnvDTE80.Solution2.Create(string Destination, string Name) { throw new NotImplementedException(); }
		EnvDTE.Projects EnvDTE80.Solution2.Projects { get { throw new NotImplementedException(); } }
		EnvDTE.ProjectItem EnvDTE80.Solution2.FindProjectItem(string FileName) { throw new NotImplementedException(); }
		string EnvDTE80.Solution2.ProjectItemsTemplatePath(string ProjectKind) { throw new NotImplementedException(); }
		EnvDTE.Project EnvDTE80.Solution2.AddSolutionFolder(string Name) { throw new NotImplementedException(); }
		string EnvDTE80.Solution2.GetProjectItemTemplate(string TemplateName, string Language) { throw new NotImplementedException(); }
	}

	/// <summary>
	/// Named values that any name can be read from (empty when never set) and written to.
	/// </summary>
	public class StandInProperties : MarshalByRefObject, Properties
	{
		private ArrayList properties = new ArrayList();

		internal StandInProperty Find(string name)
		{
			foreach (StandInProperty property in properties)
			{
				if (string.Compare(property.Name, name, true) == 0)
					return property;
			}
			return null;
		}

		internal StandInProperty Get(string name)
		{
			StandInProperty property = Find(name);
			if (property == null)
			{
				property = new StandInProperty(this, name, "");
				properties.Add(property);
			}
			return property;
		}

		internal void Set(string name, object value)
		{
			Get(name).Value = value;
		}

		internal IEnumerable All
		{
			get { return properties; }
		}

		Property Properties.Item(object index)
		{
			if (index is int)
				return (Property)properties[(int)index - 1];
			// An unknown name adds an empty property and returns it, where Visual Studio's
			// Properties.Item fails with an exception.
			return Get(index.ToString());
		}

		int Properties.Count { get { return properties.Count; } }
		IEnumerator Properties.GetEnumerator() { return properties.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return properties.GetEnumerator(); }
		object EnvDTE.Properties.Application { get { throw new NotImplementedException(); } }
		object EnvDTE.Properties.Parent { get { throw new NotImplementedException(); } }
		EnvDTE.DTE EnvDTE.Properties.DTE { get { throw new NotImplementedException(); } }
	}

	public class StandInProperty : MarshalByRefObject, Property
	{
		private StandInProperties parent;
		private string name;
		internal object Value;
		internal bool Changed;

		internal StandInProperty(StandInProperties parent, string name, object value)
		{
			this.parent = parent;
			this.name = name;
			Value = value;
		}

		internal string Name
		{
			get { return name; }
		}

		object Property.Value
		{
			get { return Value; }
			set
			{
				Value = value;
				Changed = true;
			}
		}

		void Property.let_Value(object lppvReturn)
		{
			((Property)this).Value = lppvReturn;
		}

		void Property.set_IndexedValue(object Index1, object Index2, object Index3, object Index4, object Val) { throw new NotImplementedException(); }
		string Property.Name { get { return name; } }
		Properties Property.Parent { get { return parent; } }
		Properties Property.Collection { get { return parent; } }
		object EnvDTE.Property.get_IndexedValue(object Index1, object Index2, object Index3, object Index4) { throw new NotImplementedException(); }
		short EnvDTE.Property.NumIndices { get { throw new NotImplementedException(); } }
		object EnvDTE.Property.Application { get { throw new NotImplementedException(); } }
		object EnvDTE.Property.Object { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		EnvDTE.DTE EnvDTE.Property.DTE { get { throw new NotImplementedException(); } }
	}
}
