// Stand-in for Visual Studio (devenv.exe): the files and folders of a project (EnvDTE.ProjectItems,
// EnvDTE.ProjectItem, VSLangProj.VSProjectItem) over the files on disk; only the members this project
// calls do work, the others throw.
using System;
using System.Collections;
using System.IO;
using System.Xml;
using EnvDTE;
using VSLangProj;

namespace VisualStudio.StandIn
{
	/// <summary>
	/// The items directly under the project, a folder or a file (its dependent files).
	/// </summary>
	public class StandInProjectItems : MarshalByRefObject, ProjectItems
	{
		private StandInProject project;
		private StandInProjectItem owner;
		private string directory;
		internal ArrayList Items = new ArrayList();

		internal StandInProjectItems(StandInProject project, StandInProjectItem owner, string directory)
		{
			this.project = project;
			this.owner = owner;
			this.directory = directory;
		}

		internal StandInProject Project
		{
			get { return project; }
		}

		internal StandInProjectItem Find(string name)
		{
			foreach (StandInProjectItem item in Items)
			{
				if (string.Compare(item.Name, name, true) == 0)
					return item;
			}
			return null;
		}

		/// <summary>
		/// Adds an item read from the project file, with the folders of its path.
		/// </summary>
		internal StandInProjectItem LoadItem(string include, string elementName)
		{
			string[] parts = include.TrimEnd('\\').Split('\\');
			StandInProjectItems items = this;
			for (int i = 0; i < parts.Length - 1; i++)
			{
				StandInProjectItem folder = items.Find(parts[i]) ?? items.Add(new StandInProjectItem(items, parts[i], true, 0));
				items = folder.Children;
			}
			StandInProjectItem item = items.Find(parts[parts.Length - 1]);
			if (item == null)
				item = items.Add(new StandInProjectItem(items, parts[parts.Length - 1], elementName == "Folder", Array.IndexOf(StandInProjectItem.BuildActions, elementName)));
			return item;
		}

		internal StandInProjectItem Add(StandInProjectItem item)
		{
			Items.Add(item);
			return item;
		}

		internal void Save(XmlElement group)
		{
			foreach (StandInProjectItem item in Items)
			{
				item.Save(group);
				item.Children.Save(group);
			}
		}

		internal string Directory
		{
			get { return directory; }
		}

		internal StandInProjectItem Owner
		{
			get { return owner; }
		}

		/// <summary>
		/// Copies the file here, or finds the item when the file is already one of the project.
		/// </summary>
		ProjectItem ProjectItems.AddFromFileCopy(string FilePath)
		{
			string target = Path.Combine(owner != null && !owner.IsFolder ? Path.GetDirectoryName(owner.FullPath) : directory, Path.GetFileName(FilePath));
			if (Path.GetFullPath(FilePath) != Path.GetFullPath(target))
				File.Copy(FilePath, target, true);
			return Find(Path.GetFileName(FilePath)) ?? Add(new StandInProjectItem(this, Path.GetFileName(FilePath), false, StandInProjectItem.DefaultBuildAction(FilePath)));
		}

		ProjectItem ProjectItems.AddFromFile(string FileName)
		{
			// Visual Studio adds a file from any folder as a link, but this stub accepts only
			// files that already lie in the item's folder.
			if (Path.GetFullPath(Path.GetDirectoryName(FileName)) != Path.GetFullPath(directory))
				throw new ArgumentException("The stand-in links only files that lie in the item's folder: " + FileName);
			return Find(Path.GetFileName(FileName)) ?? Add(new StandInProjectItem(this, Path.GetFileName(FileName), false, StandInProjectItem.DefaultBuildAction(FileName)));
		}

		ProjectItem ProjectItems.AddFolder(string Name, string Kind)
		{
			// Kind is ignored and a folder is always created on disk. In Visual Studio, Kind
			// chooses between a physical and a virtual folder.
			System.IO.Directory.CreateDirectory(Path.Combine(directory, Name));
			return Find(Name) ?? Add(new StandInProjectItem(this, Name, true, 0));
		}

		ProjectItem ProjectItems.Item(object index) { throw new NotImplementedException(); }
		int ProjectItems.Count { get { return Items.Count; } }
		object ProjectItems.Parent { get { return owner != null ? (object)owner : project; } }
		EnvDTE.Project ProjectItems.ContainingProject { get { return project; } }
		EnvDTE.DTE ProjectItems.DTE { get { return project.Dte; } }
		IEnumerator ProjectItems.GetEnumerator() { return ((ArrayList)Items.Clone()).GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return ((ArrayList)Items.Clone()).GetEnumerator(); }
		string EnvDTE.ProjectItems.Kind { get { throw new NotImplementedException(); } }
		EnvDTE.ProjectItem EnvDTE.ProjectItems.AddFromTemplate(string FileName, string Name) { throw new NotImplementedException(); }
		EnvDTE.ProjectItem EnvDTE.ProjectItems.AddFromDirectory(string Directory) { throw new NotImplementedException(); }
	}

	public class StandInProjectItem : MarshalByRefObject, ProjectItem, VSProjectItem
	{
		internal static readonly string[] BuildActions = { "None", "Compile", "Content", "EmbeddedResource" };
		private StandInProjectItems collection;
		private string name;
		private bool isFolder;
		internal StandInProjectItems Children;
		internal StandInProperties Properties = new StandInProperties();

		internal StandInProjectItem(StandInProjectItems collection, string name, bool isFolder, int buildAction)
		{
			this.collection = collection;
			this.name = name;
			this.isFolder = isFolder;
			Children = new StandInProjectItems(collection.Project, this, isFolder ? Path.Combine(collection.Directory, name) : collection.Directory);
			Properties.Get("BuildAction").Value = Math.Max(buildAction, 0);
			Properties.Get("CustomTool").Value = "";
			Properties.Get("CopyToOutputDirectory").Value = 0u;
		}

		internal static int DefaultBuildAction(string file)
		{
			string extension = Path.GetExtension(file).ToLower();
			return extension == ".cs" || extension == ".vb" ? 1 : extension == ".resx" ? 3 : 0;
		}

		internal string Name
		{
			get { return name; }
		}

		internal bool IsFolder
		{
			get { return isFolder; }
		}

		internal string FullPath
		{
			get { return Path.Combine(collection.Owner != null && !collection.Owner.IsFolder ? Path.GetDirectoryName(collection.Owner.FullPath) : collection.Directory, name); }
		}

		internal void MoveUnder(StandInProjectItem parent)
		{
			collection.Items.Remove(this);
			collection = parent.Children;
			collection.Items.Add(this);
		}

		internal void Save(XmlElement group)
		{
			StandInProject project = collection.Project;
			int buildAction = Convert.ToInt32(Properties.Get("BuildAction").Value);
			XmlElement element = project.CreateElement(isFolder ? "Folder" : BuildActions[buildAction]);
			element.SetAttribute("Include", project.RelativePath(FullPath) + (isFolder ? "\\" : ""));
			if (collection.Owner != null && !collection.Owner.IsFolder)
				element.AppendChild(project.CreateElement("DependentUpon")).InnerText = collection.Owner.Name;
			string customTool = (string)Properties.Get("CustomTool").Value;
			if (customTool != "")
				element.AppendChild(project.CreateElement("Generator")).InnerText = customTool;
			uint copy = Convert.ToUInt32(Properties.Get("CopyToOutputDirectory").Value);
			if (copy != 0)
				element.AppendChild(project.CreateElement("CopyToOutputDirectory")).InnerText = copy == 1 ? "Always" : "PreserveNewest";
			group.AppendChild(element);
		}

		/// <summary>
		/// Removes the item and its file or folder from disk.
		/// </summary>
		void ProjectItem.Delete()
		{
			collection.Items.Remove(this);
			if (isFolder)
			{
				if (Directory.Exists(FullPath))
					Directory.Delete(FullPath, true);
			}
			else if (File.Exists(FullPath))
			{
				File.Delete(FullPath);
			}
		}

		void ProjectItem.Remove()
		{
			collection.Items.Remove(this);
		}

		string ProjectItem.get_FileNames(short index)
		{
			return FullPath;
		}

		/// <summary>
		/// The stand-in has no single-file generators; the item keeps its generated files as they
		/// are.
		/// </summary>
		void VSProjectItem.RunCustomTool()
		{
		}

		/// <summary>
		/// Setting the name changes it only in memory, so the file on disk keeps its old name,
		/// whereas Visual Studio renames the file.
		/// </summary>
		string ProjectItem.Name { get { return name; } set { name = value; } }
		string ProjectItem.Kind { get { return isFolder ? Constants.vsProjectItemKindPhysicalFolder : Constants.vsProjectItemKindPhysicalFile; } }
		short ProjectItem.FileCount { get { return 1; } }
		ProjectItems ProjectItem.ProjectItems { get { return Children; } }
		ProjectItems ProjectItem.Collection { get { return collection; } }
		Properties ProjectItem.Properties
		{
			get
			{
				Properties.Get("FullPath").Value = FullPath;
				Properties.Get("FileName").Value = name;
				return Properties;
			}
		}
		object ProjectItem.Object { get { return this; } }
		EnvDTE.Project ProjectItem.ContainingProject { get { return collection.Project; } }
		EnvDTE.DTE ProjectItem.DTE { get { return collection.Project.Dte; } }
		ProjectItem VSProjectItem.ProjectItem { get { return this; } }
		EnvDTE.Project VSProjectItem.ContainingProject { get { return collection.Project; } }
		EnvDTE.DTE VSProjectItem.DTE { get { return collection.Project.Dte; } }
		bool EnvDTE.ProjectItem.IsDirty { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		bool EnvDTE.ProjectItem.get_IsOpen(string ViewKind) { throw new NotImplementedException(); }
		object EnvDTE.ProjectItem.get_Extender(string ExtenderName) { throw new NotImplementedException(); }
		object EnvDTE.ProjectItem.ExtenderNames { get { throw new NotImplementedException(); } }
		string EnvDTE.ProjectItem.ExtenderCATID { get { throw new NotImplementedException(); } }
		bool EnvDTE.ProjectItem.Saved { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		EnvDTE.ConfigurationManager EnvDTE.ProjectItem.ConfigurationManager { get { throw new NotImplementedException(); } }
		EnvDTE.FileCodeModel EnvDTE.ProjectItem.FileCodeModel { get { throw new NotImplementedException(); } }
		EnvDTE.Document EnvDTE.ProjectItem.Document { get { throw new NotImplementedException(); } }
		EnvDTE.Project EnvDTE.ProjectItem.SubProject { get { throw new NotImplementedException(); } }
		bool EnvDTE.ProjectItem.SaveAs(string NewFileName) { throw new NotImplementedException(); }
		EnvDTE.Window EnvDTE.ProjectItem.Open(string ViewKind) { throw new NotImplementedException(); }
		void EnvDTE.ProjectItem.ExpandView() { throw new NotImplementedException(); }
		void EnvDTE.ProjectItem.Save(string FileName) { throw new NotImplementedException(); }
	}
}
