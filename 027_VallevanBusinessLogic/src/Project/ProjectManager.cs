/*
 * Turns the collected output projects into project files on disk. Projects come from a
 * VallevanProject's result list or from AddProjectOutput. CreateOutputProjects puts DataSets
 * projects first. For each project it copies the template if the project file is missing, loads
 * the file, and adds generated files, AssemblyInfo and assembly references. Adapter projects also
 * get a reference to the data-set project. That data-set project's path is kept in a static field
 * shared by all instances, so adapter projects handled later can reference it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Jalnora.KnowledgeBase.Objects;
using Vallevan.BusinessLogic.Objects;
using Jalnora.KnowledgeBase;
using Vallevan.Utils;
using Vallevan.AddIns.Helper;

namespace Vallevan.BusinessLogic.Project
{
	[System.Runtime.InteropServices.ComVisible(true)]
	public class ProjectManager : IOutputProjectManager
	{		
		private Collection<IProjectOutput> outputProjects = new Collection<IProjectOutput>();

		#region Constructors
		public ProjectManager(object project)
		{
			VallevanProject prj = project as VallevanProject;
			// Assumes project is a VallevanProject; any other object leaves prj null and throws
			// here.
			foreach (ProjectOutput prOut in prj.ResultProjects)
			{
				// Each result project gets the template's source extension, which later picks the
				// AssemblyInfo file to copy.
				prOut.DefaultFilesExtension = prj.TemplateProject.FilesExtension;
				this.outputProjects.Add(prOut);
			}
		}
		public ProjectManager() { }
		#endregion

		#region IOutputProjectManager Members
		public void AddProjectOutput(IProjectOutput outputProject)
		{
			// CreateOutputProjects iterates with a ProjectOutput cast, so any other IProjectOutput
			// implementation added here throws there.
			outputProjects.Add(outputProject);
		}

		/// <summary>
		/// Static, so the path outlives this instance and later calls; it stays empty until a
		/// DataSets project has been created.
		/// </summary>
		static string m_dataSetProject = "";

		public bool CreateOutputProjects(string configuration)
		{
			
			// To avoid problems with the output project generation, the data sets project
			// is created first.
			List<ProjectOutput> executionOrderOutputProjects = new List<ProjectOutput>();
			foreach (ProjectOutput op in outputProjects)
			{
				if (op.ContentType == ContentType.DataSets)
				{
					// Insert(0) moves each DataSets project to the front; with several, the last
					// one found runs first.
					executionOrderOutputProjects.Insert(0, op);
				}
				else
				{
					executionOrderOutputProjects.Add(op);
				}
			}

			foreach (ProjectOutput op in executionOrderOutputProjects)
			{
				string outputpath;
				// CreateProject only returns true, so a failure surfaces as an exception; projects
				// saved before it stay on disk.
				if (!CreateProject(op, configuration, out outputpath))
				{
					return false;
				}
				if (op.ContentType == ContentType.DataSets)
				{
					// Recorded after the project is saved, so DataAdapters projects handled later
					// in the loop reference it.
					m_dataSetProject = op.ProjectPath;
				}
			}
			return true;
		}

		private bool CreateProject(ProjectOutput project, string configuration, out string outputpath)
		{
			ProjectManagerFromFile pm = new ProjectManagerFromFile();
			bool isNew = false;
			// An existing project file is updated in place; the template is copied only when the
			// file is missing.
			if (!File.Exists(project.ProjectPath))
			{
				if (!Directory.Exists(Path.GetDirectoryName(project.ProjectPath)))
				{
					Directory.CreateDirectory(Path.GetDirectoryName(project.ProjectPath));
				}

				//.Net Compact precisa da pasta My Project para ser criada corretamente
				if (project.TemplatePath.Contains(".vb"))
				{
					// This matches any template path containing ".vb", so it covers both vbproj
					// and vbdproj. The template's My Project files are copied only when the
					// destination folder does not yet exist.
					String myProjectDestDir = Path.Combine(Path.GetDirectoryName(project.ProjectPath), "My Project");
					if (!Directory.Exists(myProjectDestDir))
					{
						Directory.CreateDirectory(myProjectDestDir);
						String myProjectSourceDir = Path.Combine(Path.GetDirectoryName(project.TemplatePath), "My Project");
						foreach (string fileName in Directory.GetFiles(myProjectSourceDir))
						{
							File.Copy(fileName, Path.Combine(myProjectDestDir, Path.GetFileName(fileName)));
						}
					}
				}

				File.Copy(project.TemplatePath, project.ProjectPath);
				isNew = true;
			}
			pm.LoadDoc(project.ProjectPath);
			if (isNew)
			{
				// Only a newly copied template gets a fresh GUID, so existing projects keep their
				// id.
				pm.ProjectGuid = System.Guid.NewGuid();
			}
			pm.SetAssemblyName(project.Name);
			// Generated files are resolved under Path\Name, the same folder as the project file.
			string outputPath = System.IO.Path.Combine(project.Path, project.Name);
			for (int i = 0; i < project.Files.Count; i++)
			{
				GeneratedFile f = project.Files.GetAt(i) as GeneratedFile;
				string sourceFile = System.IO.Path.Combine(outputPath, f.RelPath);
				pm.AddFromFileToProject(sourceFile, f.Folder, f.BuildAction, f.DependentUpon);
			}
			// E.g. DefaultFilesExtension "cs" copies AssemblyInfo.cs from the templates folder; an
			// existing target copy is not overwritten.
			string sourceDlr = System.IO.Path.Combine(PathResolver.TemplatesOutputProjectPath, ("AssemblyInfo." + project.DefaultFilesExtension));
			string targetDlr = System.IO.Path.Combine(outputPath, ("AssemblyInfo." + project.DefaultFilesExtension));
			if (!File.Exists(targetDlr))
			{
				File.Copy(sourceDlr, targetDlr);
			}
			pm.AddFromFileToProject(targetDlr, "", "Compile","");
			for (int i = 0; i < project.References.Count; i++)
			{
				string reference = project.References.GetAt(i) as string;
				// E.g. reference "X.dll" is added with the hint path ..\bin\X.dll.
				pm.AddReference(reference, ("..\\bin\\" + reference));
			}
			// Only DataAdapters projects get this reference, and only once a data-set project path
			// is known; a combined DataSetsAndAdapters project gets none.
			if (m_dataSetProject.Length > 0 && project.ContentType == ContentType.DataAdapters)
			{
				FileProject fp = new FileProject(m_dataSetProject);
				pm.AddProjectReference(fp);
			}
			pm.SaveDoc();
			outputpath = pm.GetProjectOutputFile(configuration);
			return true;
		}


		#endregion
	}

}
