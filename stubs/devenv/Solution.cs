// Stand-in for Visual Studio (devenv.exe): the open solution (EnvDTE.Solution), its projects and its
// build; only the members this project calls do work, the others throw.
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using EnvDTE;

namespace VisualStudio.StandIn
{
	public class StandInSolution : MarshalByRefObject, Solution, Projects, SolutionBuild
	{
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

		Project _Solution.AddFromFile(string FileName, bool Exclusive)
		{
			StandInProject project = new StandInProject(dte, this, Path.GetFullPath(FileName));
			projects.Add(project);
			return project;
		}

		/// <summary>
		/// Copies the template project file to Destination\ProjectName with the project's name
		/// as assembly name and root namespace, and opens it.
		/// </summary>
		Project _Solution.AddFromTemplate(string FileName, string Destination, string ProjectName, bool Exclusive)
		{
			System.IO.Directory.CreateDirectory(Destination);
			string projectFile = Path.Combine(Destination, ProjectName + Path.GetExtension(FileName));
			File.Copy(FileName, projectFile, true);
			StandInProject project = new StandInProject(dte, this, Path.GetFullPath(projectFile));
			project.Properties.Set("AssemblyName", ProjectName);
			project.Properties.Set("RootNamespace", ProjectName);
			project.Save(projectFile);
			projects.Add(project);
			return project;
		}

		void _Solution.Remove(Project proj) { throw new NotImplementedException(); }

		Projects _Solution.Projects { get { return this; } }
		Properties _Solution.Properties { get { return properties; } }
		SolutionBuild _Solution.SolutionBuild { get { return this; } }
		string _Solution.FileName { get { return fileName; } }
		string _Solution.FullName { get { return fileName; } }
		EnvDTE.DTE _Solution.DTE { get { return dte; } }
		int _Solution.Count { get { return projects.Count; } }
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
		/// Builds the project with xbuild; LastBuildInfo counts the projects that failed.
		/// </summary>
		void SolutionBuild.BuildProject(string SolutionConfiguration, string ProjectUniqueName, bool WaitForBuildToFinish)
		{
			Project project = ((Projects)this).Item(ProjectUniqueName);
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
