/*
 * Implements IProjectManager by forwarding to DTEHelper and to the automation object of one
 * current project, m_Project. Dte must hold a _DTE before any member that reaches the solution,
 * and LoadDoc, GetOrCreateProjectByName or GetProjectByName must select the current project before
 * the setters and item methods act on it. Methods that take an IProject map it back to a solution
 * project through ToProject, so both wrapped automation objects and file paths work. Files enter
 * the project as copies, and every item added through AddItem is recorded with
 * DTEHelper.AddItemInfoToProject.
 */
using System;
using System.IO;
using EnvDTE;
using VSLangProj;

namespace Vallevan.AddIns.Helper
{
	/// <summary>
	/// IProjectManager over a project of the solution open in Visual Studio, through the
	/// automation model; Dte must be set before the project is opened.
	/// </summary>
	[Serializable]
	public class ProjectManagerVS : IProjectManager
	{
		/// <summary>
		/// Kept as object; the DTE property casts it, so a value that is not a _DTE fails on first
		/// use.
		/// </summary>
		private object m_Dte;
		private Project m_Project;

		public object Dte
		{
			get { return m_Dte; }
			set { m_Dte = value; }
		}

		/// <summary>
		/// Returns a new wrapper on each call, over whatever project is current, possibly none.
		/// </summary>
		public IProject IProject
		{
			get { return new EnvDteProject(m_Project); }
		}

		private _DTE DTE
		{
			get { return (_DTE)m_Dte; }
		}

		/// <summary>
		/// The solution's project for an IProject: its automation object, or the solution
		/// project with the same file.
		/// </summary>
		private Project ToProject(IProject project)
		{
			Project result = project.GetObject() as Project;
			if (result == null)
			{
				foreach (Project solutionProject in DTE.Solution.Projects)
				{
					if (string.Compare(solutionProject.FullName, project.ProjectFilePath, true) == 0)
						return solutionProject;
				}
			}
			return result;
		}

		public void LoadDoc(string projectFilePath)
		{
			// The lookup goes by path alone because the FileProject has no object, and the project
			// is added to the solution only when it is not already there.
			m_Project = ToProject(new FileProject(projectFilePath, null));
			if (m_Project == null)
				m_Project = DTEHelper.AddExistingProjectToSolution(DTE, projectFilePath);
		}

		public void SaveDoc()
		{
			DTEHelper.SaveProject(m_Project);
		}

		public void SaveDoc(string projectFilePath)
		{
			m_Project.Save(projectFilePath);
		}

		public void GetOrCreateProjectByName(string name, string path, bool startup, string templatePath, string extension, string filesExtension, bool isSmartDevices)
		{
			m_Project = DTEHelper.GetOrCreateProjectByName(DTE, name, path, startup, templatePath, extension, filesExtension, isSmartDevices);
		}

		/// <summary>
		/// Works on the solution's project of that name; IProject.GetObject() is null when there
		/// is none.
		/// </summary>
		public void GetProjectByName(string name)
		{
			m_Project = DTEHelper.GetProjectByName(DTE, name);
		}

		public void SetPostBuildEvent(string postBuildEvent)
		{
			DTEHelper.SetPostBuildEvent(m_Project, postBuildEvent);
		}

		public void SetPreBuildEvent(string preBuildEvent)
		{
			DTEHelper.SetPreBuildEvent(m_Project, preBuildEvent);
		}

		public void SetRootNamespace(string rootNamespace)
		{
			DTEHelper.SetRootNamespace(m_Project, rootNamespace);
		}

		public void SetStartupObject(string objectName)
		{
			DTEHelper.SetStartupObject(m_Project, objectName);
		}

		public void SetStartPage(string startPage)
		{
			DTEHelper.SetStartPage(m_Project, startPage);
		}

		public void SetAssemblyName(string name)
		{
			SetProperty("AssemblyName", name);
		}

		public void SetAssemblyKeyFile(string keyFile)
		{
			// The key file is set first and signing is then switched on.
			m_Project.Properties.Item("AssemblyOriginatorKeyFile").Value = keyFile;
			m_Project.Properties.Item("SignAssembly").Value = true;
		}

		/// <summary>
		/// Visual Studio keeps the source control binding itself; the project has nothing to
		/// remove through automation.
		/// </summary>
		public void RemoveSourceControl()
		{
		}

		public void SetProperty(string name, string value)
		{
			m_Project.Properties.Item(name).Value = value;
		}

		public void AddReference(string reference)
		{
			// Requires a project whose Object is a VSProject, as do the other reference methods.
			DTEHelper.AddReference((VSProject)m_Project.Object, reference);
		}

		public void AddReference(string reference, string hintPath)
		{
			// The hint path wins only when it names an existing file; a null or missing hint path
			// falls back to the plain reference.
			DTEHelper.AddReference((VSProject)m_Project.Object, hintPath != null && File.Exists(hintPath) ? hintPath : reference);
		}

		public void AddProjectReference(IProject referenceProject)
		{
			DTEHelper.AddReference((VSProject)m_Project.Object, ToProject(referenceProject));
		}

		public void AddFromFileToProject(string pathFileNameExtension, string OutputFolder)
		{
			// Empty strings mean no build action and no parent item.
			AddFromFileToProject(pathFileNameExtension, OutputFolder, "", "");
		}

		public void AddFromFileToProject(string pathFileNameExtension, string OutputFolder, string BuildAction, string DependentUpon)
		{
			AddItem(pathFileNameExtension, OutputFolder, BuildAction, DependentUpon);
		}

		public void AddFromFileToProject(string pathFileNameExtension, string OutputFolder, string BuildAction, string DependentUpon, string copyToOutput, string customTool)
		{
			ProjectItem item = AddItem(pathFileNameExtension, OutputFolder, BuildAction, DependentUpon);
			// The text is parsed as an unsigned number matching CopyToOutput, so "2" is written as
			// 2; text that is not a number throws.
			if (copyToOutput != "")
				item.Properties.Item("CopyToOutputDirectory").Value = uint.Parse(copyToOutput);
			if (customTool != "")
				item.Properties.Item("CustomTool").Value = customTool;
		}

		/// <summary>
		/// Copies the file into the folder (created when missing), under the DependentUpon item
		/// when one is named, and records it in DTEHelper's item table.
		/// </summary>
		private ProjectItem AddItem(string pathFileNameExtension, string outputFolder, string buildAction, string dependentUpon)
		{
			DTEHelper.FindItemByName(Path.GetFileName(pathFileNameExtension), m_Project);
			// A null folder means the file goes into the project root.
			ProjectItem folder = DTEHelper.GetOrCreateFolderByPath(outputFolder, m_Project);
			ProjectItems items = folder == null ? m_Project.ProjectItems : folder.ProjectItems;
			// The folder is recorded even when the file ends up under a parent item instead.
			string itemFolder = outputFolder;
			if (dependentUpon != "")
			{
				// The parent is looked up relative to the folder: outputFolder "Forms" with
				// dependentUpon "Main.cs" finds "Forms\Main.cs". When no parent is found, the file
				// stays in the folder.
				ProjectItem parent = DTEHelper.FindItemByName(outputFolder == "" ? dependentUpon : Path.Combine(outputFolder, dependentUpon), m_Project);
				if (parent != null)
					items = parent.ProjectItems;
			}
			ProjectItem item = items.AddFromFileCopy(pathFileNameExtension);
			if (buildAction != "")
				item.Properties.Item("BuildAction").Value = (int)Enum.Parse(typeof(prjBuildAction), "prjBuildAction" + buildAction);
			DTEHelper.AddItemInfoToProject(item, itemFolder, m_Project);
			return item;
		}

		public void DeleteItem(string fileName)
		{
			DTEHelper.DeleteItem(fileName, m_Project);
		}

		public void AddFromFileToProjectAndRemoveOld(string pathFileNameExtension, string OutputFolder, string fileName)
		{
			// The old item goes first, so the new copy does not meet an item of the same name.
			DeleteItem(fileName);
			AddFromFileToProject(pathFileNameExtension, OutputFolder);
		}

		public void AddFromFileToProjectAndRemoveOld(string pathFileNameExtension, string OutputFolder, string fileName, string copyToOutput, string customTool, string buildAction)
		{
			DeleteItem(fileName);
			AddFromFileToProject(pathFileNameExtension, OutputFolder, buildAction, "", copyToOutput, customTool);
		}

		/// <summary>
		/// Writes the new file over the item's file when the item exists, so the item keeps its
		/// place and sub-items in the project; otherwise adds it.
		/// </summary>
		public void AddFromFileToProjectAndRemoveOldFileSystem(string pathFileNameExtension, string OutputFolder, string fileName, string dotExtension)
		{
			ProjectItem oldItem = DTEHelper.FindItemByName(fileName, m_Project);
			if (oldItem != null)
				File.Copy(pathFileNameExtension, oldItem.get_FileNames(1), true);
			else
				AddFromFileToProject(pathFileNameExtension, OutputFolder);
		}

		public bool ExistsItemByName(string filePathExtension)
		{
			return DTEHelper.FindItemByName(filePathExtension, m_Project) != null;
		}

		public string GetVallevanBinPath(IProject project)
		{
			return DTEHelper.GetVallevanBinPath(ToProject(project));
		}

		public void BuildProject(IProject project)
		{
			DTEHelper.BuildProject(ToProject(project));
		}

		public bool CheckIfLastBuildSuccess(IProject project)
		{
			// LastBuildInfo counts the projects that failed in the solution's last build, so 0
			// means none failed.
			return DTE.Solution.SolutionBuild.LastBuildInfo == 0;
		}

		public void AddProjectToToolBox(IProject project)
		{
			DTEHelper.AddProjectToToolBox(DTE, ToProject(project));
		}

		public string GetProjectPath(IProject project)
		{
			return DTEHelper.GetProjectPath(ToProject(project));
		}

		public string GetProjectFullName(IProject project)
		{
			return ToProject(project).FullName;
		}

		public void AddFilesToProject(string fromDirectory, string toFolder)
		{
			// Only the files directly in the directory are added, not those in subdirectories, and
			// all of them go to the same folder.
			foreach (string file in Directory.GetFiles(fromDirectory))
			{
				AddFromFileToProject(file, toFolder);
			}
		}

		public void Save(IProject project)
		{
			DTEHelper.SaveProject(ToProject(project));
		}

		public void Colapse(IProject project)
		{
			DTEHelper.ColapseProject(DTE, ToProject(project));
		}

		public void SetAsStartupProject()
		{
			DTEHelper.SetStartupProject(DTE, m_Project);
		}

		/// <summary>
		/// Runs the custom tool of every item that names one, in folders and under other items
		/// too.
		/// </summary>
		public void RunCustomToolForAllItems()
		{
			RunCustomTools(m_Project.ProjectItems);
		}

		private void RunCustomTools(ProjectItems items)
		{
			foreach (ProjectItem item in items)
			{
				// Only physical files are checked; Convert.ToString turns a missing value into "",
				// so such items are skipped.
				if (item.Kind == Constants.vsProjectItemKindPhysicalFile && Convert.ToString(item.Properties.Item("CustomTool").Value) != "")
					((VSProjectItem)item.Object).RunCustomTool();
				// Recursion reaches files inside folders and items nested under other items.
				if (item.ProjectItems != null)
					RunCustomTools(item.ProjectItems);
			}
		}
	}
}
