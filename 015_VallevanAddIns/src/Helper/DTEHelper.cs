/*
 * Wraps the Visual Studio automation model for an add-in. It finds or creates projects in the open
 * solution from built-in or folder-based templates, classifies projects by language kind and
 * output type, and manages project items, properties, references and toolbox tabs. Project lookup
 * goes through GetProjectByName, which the create methods call both before and after
 * AddFromTemplate. Item lookup and folder creation share the static projectsItems cache, filled
 * lazily by FindItemByName or FindInFoldersByName. CreateFolderAndSubItemsByPath,
 * AddItemInfoToProject and DeleteItem update that cache and need its entry for the project to
 * exist already, so a Find method must run first for that project.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Reflection;
using EnvDTE;
using EnvDTE80;
using VSLangProj;
using VsWebSite;
using Jalnora.Template.Helper;
using Language = Jalnora.Template.Helper.Language;
using Jalnora.VisualStudio.Framework;
using Microsoft.VisualStudio.Shell.Interop;


namespace Vallevan.AddIns.Helper
{
	/// <summary>
	/// Summary description for DTEHelper.
	/// </summary>
	public class DTEHelper
	{
		/// <summary>
		/// Kind string compared, together with "FLD", to tell folder items from files, and passed
		/// as the kind argument whenever a folder is created with AddFolder.
		/// </summary>
		private const string guidFolder = "{6BB5F8EF-4483-11D3-8BCF-00C04F8EC28C}";
		/// <summary>
		/// Item id handed to IVsHierarchy.GetProperty in SetStartupProject when reading a web
		/// site's project name.
		/// </summary>
		private const uint itemIdRoot = 0xFFFFFFFE;
		/// <summary>
		/// Returns the project called name, or creates it from a built-in template when none
		/// exists; removes the template's default file, and optionally makes the project the
		/// startup project.
		/// </summary>
		public static Project GetOrCreateProjectByName(_DTE dte, string name, Language language, ProjectType projectType, string path, bool startup)
		{
			// Looking the project up first means an existing project is returned unchanged; the
			// name comparison ignores case.
			Project myProject = GetProjectByName(dte, name);
			string newPath = path+name;
			if(myProject == null)
			{
				switch (projectType)
				{
					case ProjectType.Web:
					case ProjectType.Service:
						break;
					default:
						// En principio creamos el proyecto en el subdirector con el nombre pasado
						newPath = Path.Combine(path,name);
						break;
				}
				if (projectType == ProjectType.Web || projectType == ProjectType.Service)
				{
					if((!newPath.EndsWith("/"))&&(newPath.Contains("/")))
					{
						newPath = newPath +"/";
					}
					else if((!newPath.EndsWith("\\"))&&(newPath.Contains("\\")))
					{
						newPath = newPath +"\\";
					}
					myProject = GetProjectByName(dte,newPath);
					if (myProject != null)
						return myProject;
				}
				// The cast to Solution2 is what gives access to GetProjectTemplate.
				Solution2 slnWithTemplates = (Solution2) dte.DTE.Solution;
				slnWithTemplates.GetProjectTemplate("Windows\\Class Library", "CSharp");

				// The template folder is "CSharp" or "VisualBasic", prefixed with "Web\" for Web
				// and Service, so a Visual Basic service uses "Web\VisualBasic"; the template name
				// itself comes from ProjectTypes.GetTemplateName.
				string templateFolder = "CSharp";
				if(language.Id == LanguageId.VisualBasic)
				{
					templateFolder = "VisualBasic";
				}
				if (projectType == ProjectType.Web || projectType == ProjectType.Service)
				{
					templateFolder = @"Web\" + templateFolder;
				}
				string path1 = slnWithTemplates.GetProjectTemplate(ProjectTypes.GetTemplateName(projectType, language.Id),templateFolder);
				myProject = dte.DTE.Solution.AddFromTemplate(path1,newPath,name, false);
				// The project is re-read from the solution's list, by location for web types and
				// by name otherwise, rather than taken from AddFromTemplate's return value.
				if (projectType == ProjectType.Web || projectType == ProjectType.Service)
				{
					myProject = GetProjectByName(dte,newPath);
				}
				else
				{
					myProject = GetProjectByName(dte,name);
				}
								
				// Each template's default file (Form1, WebForm1.aspx, Class1, Service1.asmx) is
				// deleted; a CompactFrameworkForm keeps its items. DeleteItem goes through
				// FindItemByName, which builds this project's item cache on first use.
				if (projectType == ProjectType.Window)
				{
					string vallevanClassPathFile = "Form1" + language.DotExtension;
					DeleteItem(vallevanClassPathFile, myProject);
				}
				if (projectType == ProjectType.Web)
				{
					string defaultaspxFile = "WebForm1.aspx";
					DeleteItem(defaultaspxFile, myProject);
				}
				if (projectType == ProjectType.BusinessRule)
				{
					string vallevanClassPathFile = "Class1" + language.DotExtension;
					DeleteItem(vallevanClassPathFile, myProject);
					
				}
				if (projectType == ProjectType.Service)
				{
					string defaultWebServiceFile = "Service1.asmx";
					DeleteItem(defaultWebServiceFile, myProject);
				}
				if((projectType == ProjectType.CompactFramework)||(projectType == ProjectType.CompactFrameworkForm))
				{
				
					if (projectType == ProjectType.CompactFramework)
					{
						string vallevanClassPathFile = "Class1" + language.DotExtension;
						DeleteItem(vallevanClassPathFile, myProject);
					}
				}
			}
			// Startup is only set when a project was found or created.
			if(startup)
				if(myProject != null)
				{
					SetStartupProject(dte,myProject);
				}
			return myProject;
		}
		/// <summary>
		/// Folder-based variant: templates are files under templatePath\VS, chosen by the extension
		/// arguments, and the template folder's source files are copied into the new project.
		/// </summary>
		public static Project GetOrCreateProjectByName(_DTE dte, string name, string path, bool startup, string templatePath, string extension, string filesExtension, bool isSmartDevices)
		{
			Project myProject = GetProjectByName(dte, name);
			if (myProject == null)
			{
				// A backslash is added only when path already contains one, so a URL path is
				// untouched; "C:\Src" becomes "C:\Src\", and the location looked up is
				// "C:\Src\App\".
				if((!path.EndsWith(@"\"))&&(path.Contains(@"\")))
				{
					path = path +@"\";
				}
				string newPath = path+name;
				if((!newPath.EndsWith("/"))&&(newPath.Contains("/")))
				{
					newPath = newPath +"/";
				}
				else if((!newPath.EndsWith(@"\"))&&(newPath.Contains(@"\")))
				{
					newPath = newPath +@"\";
				}
				myProject = GetProjectByName(dte,newPath);
				if (myProject != null)
					return myProject;
			}

			if (myProject == null)
			{
				string projectTemplateFolder = Path.Combine(templatePath, "VS");
				
				// The location is rebuilt here without the trailing separator added above, for
				// example "C:\Src\App".
				string newPath = path+name;

				// Si se trata de un proyecto de reporting. hay que crear el directorio. Los
				// otros directorios se crean al hacer AddFromTemplate
				if(extension == "rptproj")
				{
					if (!Directory.Exists(newPath))
					{
						Directory.CreateDirectory(newPath);
					}
				}
				
				// Smart-device projects first try a "projectD.<extension>" template; if that file
				// is absent or the project is not then found by name, the general templates below
				// are tried.
				if (isSmartDevices)
				{
					if (Directory.GetFiles(projectTemplateFolder, "projectD." + extension).Length > 0)
					{
						dte.DTE.Solution.AddFromTemplate(Directory.GetFiles(projectTemplateFolder, "projectD." + extension)[0], newPath, name, false);
						myProject = GetProjectByName(dte, name);
					}
				}
				if (myProject == null)
				{
					// Without a "project.<extension>" file, a .vstemplate is used:
					// "*Vb.vstemplate" when filesExtension is "vb" in any case, otherwise the
					// first "*.vstemplate". Such projects are then found by their location with a
					// trailing separator, like the web lookup above.
					if (Directory.GetFiles(projectTemplateFolder, "project." + extension).Length == 0)
					{
						 if (Directory.GetFiles(projectTemplateFolder, "*Vb.vstemplate").Length > 0 && filesExtension.ToLower() == "vb")
						 {
							 dte.DTE.Solution.AddFromTemplate(Directory.GetFiles(projectTemplateFolder, "*Vb.vstemplate")[0], newPath, name, false);
						 }
						 else if (Directory.GetFiles(projectTemplateFolder, "*.vstemplate").Length > 0)
						 {
							 dte.DTE.Solution.AddFromTemplate(Directory.GetFiles(projectTemplateFolder, "*.vstemplate")[0], newPath, name, false);
						 }
						if((!newPath.EndsWith("/"))&&(newPath.Contains("/")))
						{
							newPath = newPath +"/";
						}
						else if((!newPath.EndsWith(@"\"))&&(newPath.Contains(@"\")))
						{
							newPath = newPath +@"\";
						}
						myProject = GetProjectByName(dte,newPath);
					}
					else
					{						
						dte.DTE.Solution.AddFromTemplate(Directory.GetFiles(projectTemplateFolder, "project." + extension)[0], newPath, name, false);
						myProject = GetProjectByName(dte, name);
					}
				}
				// A "sources" subfolder has all its files copied; otherwise the template folder's
				// files matching "*"+filesExtension are copied, each in its own try so one failed
				// copy does not stop the rest. Both loops need the project found above.
				if (Directory.Exists(Path.Combine(projectTemplateFolder, "sources")))
				{
					foreach (string f in Directory.GetFiles(Path.Combine(projectTemplateFolder, "sources"), "*.*"))
					{
						myProject.ProjectItems.AddFromFileCopy(f);
					}
				}
				else
				{
					foreach (string f in Directory.GetFiles(projectTemplateFolder, "*" + filesExtension))
					{
						try
						{
							myProject.ProjectItems.AddFromFileCopy(f);
						}
						catch
						{
							//No hace falta el error
						}
					}
				}
			}
			if(startup)
				if(myProject != null)
				{
					SetStartupProject(dte,myProject);
				}
			return myProject;
		}

		/// <summary>
		/// Passing false for Exclusive adds the project to the open solution instead of replacing
		/// it.
		/// </summary>
		public static Project AddExistingProjectToSolution(_DTE dte, string path)
		{
			return dte.DTE.Solution.AddFromFile(path, false);
		}

		/// <summary>
		/// Sets the solution's "StartupProject" property to the project's name. For a web site the
		/// name is read from its IVsHierarchy root instead of Project.Name; if that read throws,
		/// Project.Name is kept.
		/// </summary>
		public static void SetStartupProject(_DTE dte, Project project)
		{
			Property startupProject = dte.DTE.Solution.Properties.Item("StartupProject");
			if (startupProject != null)
			{
				string projectName = project.Name;
				if (project.Object != null && project.Object is VsWebSite.VSWebSite)
				{
					try
					{
						IVsHierarchy hierarchy = VsHelper.ToHierarchy(project);
						if (hierarchy != null)
						{
							object p;
							hierarchy.GetProperty(itemIdRoot, (int)__VSHPROPID.VSHPROPID_ProjectName, out p);
							projectName = p.ToString();
						}
					}
					catch
					{
						//No hace falta el error
					}
				}
				try
				{
					startupProject.Value = projectName;
				}
				catch
				{
					// Si falla por esta via es que no era un proyecto válido y sigue funcionando el proyecto activo anterior.
					//No hace falta el error
				}
			}
		}

		/// <summary>
		/// WebSite gives "vsz"; every other type gives "vbproj" for Visual Basic and "csproj" for
		/// any other language, so the compact-framework branch yields the same result as the
		/// general rule.
		/// </summary>
		public static string GetProjectExtensionByType(Language language, ProjectType projectType)
		{
			if (projectType == ProjectType.WebSite)
			{
				return "vsz";
			}
			if(projectType == ProjectType.CompactFramework || projectType == ProjectType.CompactFrameworkForm)
			{
				if(language.Id == LanguageId.VisualBasic)
				{
					return "vbproj";
				}
				else
					return "csproj";
			}
			if(language.Id == LanguageId.VisualBasic)
			{
				return "vbproj";
			}
			else
				return "csproj";
		}
		/// <summary>
		/// Walks Solution.Projects with 1-based indexes and returns the first entry whose name
		/// equals name ignoring case, or null. Only the entries of that collection are compared;
		/// their nested items are not searched.
		/// </summary>
		public static Project GetProjectByName(_DTE dte, string name)
		{
			int projectCount = dte.Solution.Projects.Count;
			for (int i=1; i<=projectCount; i++)
			{
                try
                {
                    Project project = dte.Solution.Projects.Item(i);
                    if (project.Name.ToUpper().Equals(name.ToUpper()))
                        return project;
                }
                catch
                {
                    //Esto falla si el proyecto no está cargado. En ese caso continuamos con el bucle
                }
			}
			return null;
		}
		
		/// <summary>
		/// Returns the projects that pass IncludeProject, leaving out exception by Equals; with a
		/// null exception nothing is left out. Projects that throw while being read are skipped
		/// silently.
		/// </summary>
		public static ArrayList GetProjects(_DTE dte, LanguageId languageId, ProjectType projectType, Project exception)
		{
			ArrayList projs = new ArrayList();
			int projectCount = dte.Solution.Projects.Count;
			for (int i=1; i<=projectCount; i++)
			{
				try
				{
					Project project = dte.Solution.Projects.Item(i);
					if (DTEHelper.IncludeProject(project, languageId, projectType))
					{
						if(!project.Equals(exception))
							projs.Add(project);
					}
				}
				catch
				{
				}
			}
			return projs;
		}
		/// <summary>
		/// Same filter as GetProjects but returns names and leaves out two projects.
		/// </summary>
		public static ArrayList GetProjectsNames(_DTE dte, LanguageId languageId, ProjectType projectType, Project exception, Project exception2)
		{
			ArrayList projs = new ArrayList();
			int projectCount = dte.Solution.Projects.Count;
			for (int i=1; i<=projectCount; i++)
			{
				try
				{
					Project project = dte.Solution.Projects.Item(i);
					if (DTEHelper.IncludeProject(project, languageId, projectType))
					{
						if((!project.Equals(exception))&&(!project.Equals(exception2)))
							projs.Add(project.Name);
					}
				}
				catch
				{
				}
			}
			return projs;
		}
			
		/// <summary>
		/// Obtiene la carpeta del proyecto fuente para utilizarla por defecto en el formulario
		/// </summary>
		/// <param name="sourceProject"></param>
		/// <returns></returns>
		public static string GetDefaultProjectPath(Project sourceProject, ProjectType projectType)
		{
			// Web and Service get a fixed local web root. For other types the parent of the
			// project folder is used: a project at "C:\Src\App\App.csproj" gives "C:\Src\App\"
			// from GetProjectPath and so "C:\Src\".
			if (projectType == ProjectType.Web || projectType == ProjectType.Service)
			{
				return "http://localhost/";
			}
			else
			{
				string path = GetProjectPath(sourceProject);
				DirectoryInfo d = new DirectoryInfo(path);
				if (d != null)
				{
					if (d.Parent != null)
						return d.Parent.FullName + "\\";
					else
						return d.FullName +"\\";
				}
				else
				{
					return path;
				}
			}
		}
		/// <summary>
		/// Obtiene si el proyecto es un Web Project
		/// </summary>
		/// <param name="projectType"></param>
		/// <returns></returns>
		public static bool IsWebProject(ProjectType projectType)
		{
			if (projectType == ProjectType.Web || projectType == ProjectType.Service)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Obtiene la carpeta del proyecto fuente
		/// </summary>
		/// <param name="sourceProject"></param>
		/// <returns></returns>
		public static string GetProjectPath(Project project)
		{
			if (IsWebProject(project))
			{
				Uri uri = new Uri(project.UniqueName);
				return uri.Scheme + "://" + uri.Host + @"/";
			}
			else
			{
				return Path.GetDirectoryName(project.FullName) + "\\";
			}
		}
		/// <summary>
		/// Obtener la ruta del Vallevan Library relativa al proyecto pasado como parámetro
		/// </summary>
		/// <param name="project"></param>
		/// <returns></returns>
		public static string GetVallevanLibraryPath(Project project)
		{
			string path = GetProjectPath(project);
			DirectoryInfo d = new DirectoryInfo(path);

			string vallevanLibrary = "ValleVanLibrary.dll";
			if (IsSmartDeviceProject(project))
				vallevanLibrary = "VallevanLibrarySmartDevices.dll";

			if (d.Parent != null)
				return d.Parent.FullName + "\\bin\\" + vallevanLibrary;
			else
				return d.FullName + "..\\bin\\" + vallevanLibrary;
		}
		/// <summary>
		/// Obtener la ruta del Bin donde se guardan las librerías
		/// </summary>
		/// <param name="project"></param>
		/// <returns></returns>
		public static string GetVallevanBinPath(Project project)
		{
			string path = GetProjectPath(project);
			DirectoryInfo d = new DirectoryInfo(path);
			if (d.Parent != null)
				return d.Parent.FullName + "\\bin\\";
			else
				return d.FullName + "..\\bin\\";
		}

		/// <summary>
		/// Compares the "ProjectType" property value, as an int, with ProjectType.Web; a missing
		/// property or a failed cast gives false.
		/// </summary>
		private static bool IsWebProject(Project project)
		{
			try
			{
				Property property = project.Properties.Item("ProjectType");
				if (property != null)
					return (int)property.Value == (int)ProjectType.Web;
			}
			catch
			{
				//No hace falta el error
			}
			return false;
		}
		/// <summary>
		/// Decided only by the file extension, compared case-sensitively.
		/// </summary>
		public static bool IsSmartDeviceProject(Project project)
		{
			try
			{
				string projectFullName = project.FullName;
				if (projectFullName.EndsWith(".csdproj") || projectFullName.EndsWith(".vbdproj"))
				{
					return true;
				}
			}
			catch
			{
				//No hace falta el error
			}
			return false;
		}
		public static bool IsConsoleApplicationProject(Project project)
		{
			return IsOutputTypeProject(project, (int)prjOutputType.prjOutputTypeExe);
		}
		/// <summary>
		/// A Windows service here is a WinExe project whose "ApplicationIcon" is empty, so such a
		/// project also counts as a Windows application.
		/// </summary>
		public static bool IsWindowsServiceProject(Project project)
		{
			bool result = IsWindowsApplicationProject(project);
			try
			{
				if (result)
					return project.Properties.Item("ApplicationIcon").Value.Equals("");
			}
			catch
			{
				//No hace falta el error
			}
			return false;
		}
		public static bool IsWindowsApplicationProject(Project project)
		{
			return IsOutputTypeProject(project, (int)prjOutputType.prjOutputTypeWinExe);
		}
		public static bool IsClassLibraryProject(Project project)
		{
			return IsOutputTypeProject(project, (int)prjOutputType.prjOutputTypeLibrary);
		}
		/// <summary>
		/// Any failure reading or casting "OutputType" yields false.
		/// </summary>
		private static bool IsOutputTypeProject(Project project, int outputType)
		{
			try
			{
				return (((int)project.Properties.Item("OutputType").Value) == outputType);
			}
			catch
			{
				//No hace falta el error
			}
			return false;
		}

		/// <summary>
		/// A project is included only when both its language and its type match.
		/// </summary>
		public static bool IncludeProject(Project project, LanguageId languageId, ProjectType projectType)
		{
			if (!IncludeLanguage(project, languageId))
				return false;

			return (IncludeProjectType(project, projectType));
		}

		/// <summary>
		/// languageId is tested as flags, so CSharp|VisualBasic accepts both languages. The first
		/// two kinds are the ones GetLanguageProjectKind gives for C# and Visual Basic; the other
		/// two are also mapped to C# and to Visual Basic. Any other kind is excluded.
		/// </summary>
		private static bool IncludeLanguage(Project project, LanguageId languageId)
		{
			if (project.Kind == "{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}")
			{
				return ((languageId & LanguageId.CSharp) > 0);
			}
			if (project.Kind == "{F184B08F-C81C-45F6-A57F-5ABD9991F28F}")
			{
				return ((languageId & LanguageId.VisualBasic) > 0);
			}
			if (project.Kind == "{20D4826A-C6FA-45db-90F4-C717570B9F32}")
			{
				return ((languageId & LanguageId.CSharp) > 0);
			}
			if (project.Kind == "{CB4CE8C6-1BDB-4dc7-A4D3-65A1999772F8}")
			{
				return ((languageId & LanguageId.VisualBasic) > 0);
			}
			return false;
		}
		/// <summary>
		/// projectType is also tested as flags, and the first matching rule returns true. Web and
		/// Service need a web project with class-library output. BusinessRule takes any non-web
		/// class library, smart-device ones included.
		/// </summary>
		private static bool IncludeProjectType(Project project, ProjectType projectType)
		{
			if (((projectType & ProjectType.WindowsService) > 0) && (IsWindowsServiceProject(project)))
				return true;

			if (((projectType & ProjectType.Window) > 0) && (IsWindowsApplicationProject(project)))
				return true;

			if (((projectType & ProjectType.Web) > 0) || ((projectType & ProjectType.Service) > 0))
			{
				if (IsWebProject(project) && IsClassLibraryProject(project))
					return true;
			}
			if(((projectType & ProjectType.CompactFramework)> 0) && (IsSmartDeviceProject(project)) && (IsClassLibraryProject(project)))
			{
				return true;
			}
			if(((projectType & ProjectType.CompactFrameworkForm)> 0) && (IsSmartDeviceProject(project)) && (!IsClassLibraryProject(project)))
			{
				return true;
			}
			if (((projectType & ProjectType.BusinessRule) > 0) && (IsClassLibraryProject(project) && !IsWebProject(project)))
				return true;
			if (((projectType & ProjectType.Console) > 0) && (IsConsoleApplicationProject(project)))
				return true;

			return false;
		}

		/// <summary>
		/// Cache keyed by project Name. Each value is a Hashtable from an upper-cased item path,
		/// with folders joined by "\", to its ProjectItem. The methods here fill an entry only when
		/// it is null, so items changed by other means are not reflected, and projects sharing a
		/// name share an entry.
		/// </summary>
		public static Hashtable projectsItems = new Hashtable();
		
		/// <summary>
		/// The first call for a project indexes top-level items by name and folders recursively
		/// with a "FOLDER\" prefix. Children of a non-folder item are indexed beside their parent,
		/// so "Forms\Main.cs" is "FORMS\MAIN.CS" and a child of top-level "Main.cs" is "MAIN.RESX".
		/// Lookups ignore case and return null when missing.
		/// </summary>
		public static ProjectItem FindItemByName(string name, Project myProject)
		{
			if(projectsItems[myProject.Name]==null)
			{
				projectsItems[myProject.Name]=new Hashtable();
				foreach(ProjectItem item in myProject.ProjectItems)
				{
					((Hashtable)projectsItems[myProject.Name])[item.Name.ToUpper()] = item;
					if((item.Kind == guidFolder)||(item.Kind == "FLD"))
					{
						AddSubItem(item.Name.ToUpper()+"\\",((Hashtable)projectsItems[myProject.Name]),item);
					}
					else if (item.ProjectItems != null)
					{
						foreach(ProjectItem subItem in item.ProjectItems)
						{
							((Hashtable)projectsItems[myProject.Name])[subItem.Name.ToUpper()] = subItem;
						}
					}

				}
			}

			return (ProjectItem)((Hashtable)projectsItems[myProject.Name])[name.ToUpper()];

		}
		
		/// <summary>
		/// Builds the same cache, then returns the first key ending in "\"+name whose item Kind is
		/// "BC" or "DP". Only items inside a folder can match, and with several matches Hashtable
		/// enumeration order decides which one is returned.
		/// </summary>
		public static ProjectItem FindInFoldersByName(string name, Project myProject)
		{
			if(projectsItems[myProject.Name]==null)
			{
				projectsItems[myProject.Name]=new Hashtable();
				foreach(ProjectItem item in myProject.ProjectItems)
				{
					((Hashtable)projectsItems[myProject.Name])[item.Name.ToUpper()] = item;
					if((item.Kind == guidFolder)||(item.Kind == "FLD"))
					{
						AddSubItem(item.Name.ToUpper()+"\\",((Hashtable)projectsItems[myProject.Name]),item);
					}
					else if (item.ProjectItems != null)
					{
						foreach(ProjectItem subItem in item.ProjectItems)
						{
							((Hashtable)projectsItems[myProject.Name])[subItem.Name.ToUpper()] = subItem;
						}
					}

				}
			}
			
			Hashtable projectElement = ((Hashtable)projectsItems[myProject.Name]);
			foreach(string key in projectElement.Keys)
			{
                if (key.EndsWith("\\" + name.ToUpper()))
                {
                    ProjectItem item = (ProjectItem)projectElement[key];
                    if ( (item.Kind == "BC") || (item.Kind == "DP") )
                    {
                        return item;
                    }
                }
			}
			return null;
		}

		/// <summary>
		/// Checks only top-level folders, ignoring case, and does not use the cache.
		/// </summary>
		public static ProjectItem FindFolderByName(string name, Project myProject)
		{
			foreach (ProjectItem item in myProject.ProjectItems)
			{
				if ((item.Kind == guidFolder) || (item.Kind == "FLD"))
				{
					if(item.Name.ToUpper()==name.ToUpper())
						return item;
				}
			}
			return null;
		}

		/// <summary>
		/// Works on top-level folders only; a folder created here is not added to the cache.
		/// </summary>
		public static ProjectItem GetOrCreateFolder(string name, Project project)
		{
			ProjectItem item;
			item=FindFolderByName(name, project);
			if(item==null)
				item = project.ProjectItems.AddFolder(name, guidFolder);
			return item;
		}
		/// <summary>
		/// The prefix grows per level, such as "A\" then "A\B\". Children of a non-folder item are
		/// keyed with the same prefix as that item.
		/// </summary>
		private static void AddSubItem(string prefix, Hashtable items, ProjectItem item)
		{
			foreach (ProjectItem subItem in item.ProjectItems)
			{
				items[prefix + subItem.Name.ToUpper()] = subItem;
				if ((subItem.Kind == guidFolder) || (subItem.Kind == "FLD"))
				{
					AddSubItem(prefix + subItem.Name.ToUpper() + "\\", items, subItem);
				}
				else if (subItem.ProjectItems != null)
				{
					foreach (ProjectItem tmpItem in subItem.ProjectItems)
					{
						items[prefix + tmpItem.Name.ToUpper()] = tmpItem;
					}
				}
			}
		}

		/// <summary>
		/// An empty folder gives null. The full path is tried first as a cache key, so "Data\Sql"
		/// becomes "DATA\SQL"; the path therefore uses backslashes with no leading separator.
		/// Otherwise it is split and walked segment by segment, creating what is missing.
		/// </summary>
		public static ProjectItem GetOrCreateFolderByPath(string outputFileFolder, Project project)
		{
			if(outputFileFolder != "")
			{
				string folderName = outputFileFolder;
				ProjectItem myProjectFolder = FindItemByName(folderName.ToUpper(), project);
				if(myProjectFolder==null)
				{
					string[] arrayFolderString= outputFileFolder.Split(@"\".ToCharArray());
					return CreateFolderByPath("", 0, arrayFolderString, project);
				}
				else
					return myProjectFolder;
			}
			else
				return null;
		}
		
		/// <summary>
		/// Empty segments from doubled or trailing separators are skipped. For "Data\Sql" with only
		/// Data present, item becomes Data and the path becomes "DATA\", then the missing Sql hands
		/// off creation at index 1 with Data as parent. When every segment exists, the last folder
		/// is returned.
		/// </summary>
		private static ProjectItem CreateFolderByPath(string currentPath, int currentFolder, string[] arrayFolderString, Project project)
		{
			ProjectItem item = null;
			for(;currentFolder<arrayFolderString.Length; currentFolder++)
			{
				string folderName = arrayFolderString[currentFolder];
				if(folderName.Trim().Length>0)
				{
					ProjectItem endItem = FindItemByName(currentPath+folderName.ToUpper(), project);
					if(endItem == null)
						// Hay q crear todas las carpetas a mano
						return CreateFolderAndSubItemsByPath(currentPath, currentFolder, item, arrayFolderString, project);
					else
					{
						item = endItem;
						currentPath = currentPath + folderName.ToUpper()+ "\\";
					}
				}
			}
			return item;
		}
		
		/// <summary>
		/// Creates each remaining segment under the previous folder, or under the project root when
		/// item is null, and records it in the cache under the path built so far. It relies on
		/// FindItemByName having created this project's cache entry.
		/// </summary>
		private static ProjectItem CreateFolderAndSubItemsByPath(string currentPath, int currentFolder, ProjectItem item, string[] arrayFolderString, Project project)
		{
			for(;currentFolder<arrayFolderString.Length; currentFolder++)
			{
				string folderName = arrayFolderString[currentFolder];
				if(folderName.Trim().Length>0)
				{
					if(item == null)
					{
						item = project.ProjectItems.AddFolder(folderName, guidFolder);
						((Hashtable)projectsItems[project.Name])[item.Name.ToUpper()] = item;
					}
					else
					{
						item = item.ProjectItems.AddFolder(folderName, guidFolder);
						((Hashtable)projectsItems[project.Name])[currentPath.ToUpper() + item.Name.ToUpper()] = item;
					}
					currentPath = currentPath + folderName.ToUpper()+ "\\";
				}
			}
			return item;
		}
		/// <summary>
		/// Registers an item added elsewhere: itemFolder "Data" and item "Order.cs" give key
		/// "DATA\ORDER.CS", and the item's children get the same folder prefix. The cache entry for
		/// the project must already exist.
		/// </summary>
		public static void AddItemInfoToProject(ProjectItem item, string itemFolder, Project project)
		{
			string folderPath = "";
			if(itemFolder != "")
			{
				folderPath = itemFolder.ToUpper();
				if(!itemFolder.EndsWith(@"\"))
					folderPath = folderPath + @"\";
			}
			((Hashtable)projectsItems[project.Name])[folderPath.ToUpper()+item.Name.ToUpper()] = item;
			if (item.ProjectItems != null)
			{
				foreach (ProjectItem subItem in item.ProjectItems)
				{
					((Hashtable)projectsItems[project.Name])[folderPath.ToUpper() + subItem.Name.ToUpper()] = subItem;
				}
			}
		}
		public static void SetStartupObject(Project p, string objectName)
		{
			Property startupObjectProperty = p.Properties.Item("StartupObject");
			if(startupObjectProperty != null)
			{	
				startupObjectProperty.Value = objectName;
			}
		}
		public static void SetStartPage(Project p, string startupObject)
		{
			Property startupObjectProperty = p.Properties.Item("StartPage");
			if(startupObjectProperty != null)
			{	
				startupObjectProperty.Value = startupObject;
				// StartAction is only written when the StartPage property was found.
				Property startActionProperty = p.Properties.Item("StartAction");
				if(startActionProperty != null)
				{
					startActionProperty.Value = 1;
				}
			}
		}
		public static void SetRootNamespace(Project p, string rootNamespace)
		{
			Property startupObjectProperty = p.Properties.Item("RootNamespace");
			if(startupObjectProperty != null)
			{	
				startupObjectProperty.Value = rootNamespace;
			}
		}
		public static void SetPostBuildEvent(Project p, string postbuildEvent)
		{
			Property startupObjectProperty = p.Properties.Item("PostBuildEvent");
			if(startupObjectProperty != null)
			{	
				startupObjectProperty.Value = postbuildEvent;
			}
		}
		public static void SetPreBuildEvent(Project p, string prebuildEvent)
		{
			Property startupObjectProperty = p.Properties.Item("PreBuildEvent");
			if(startupObjectProperty != null)
			{	
				startupObjectProperty.Value = prebuildEvent;
			}
		}
		/// <summary>
		/// fileName is a path relative to the project, and its folder part builds the cache keys to
		/// remove: "Forms\Main.cs" gives folder "Forms\" and key "FORMS\MAIN.CS". Children are
		/// deleted before the item itself.
		/// </summary>
		public static void DeleteItem(string fileName, Project project)
		{
			ProjectItem projectItemTodelete = FindItemByName(fileName, project);
			int indice = fileName.LastIndexOf("\\");
			string folder="";
			if(indice != -1)
			{
				folder = fileName.Substring(0,indice+1);
			}
			
			if(projectItemTodelete != null)
			{
				if (projectItemTodelete.ProjectItems != null)
				{
					foreach (ProjectItem subItem in projectItemTodelete.ProjectItems)
					{
						((Hashtable)projectsItems[project.Name]).Remove((folder.ToUpper()+subItem.Name.ToUpper()));
						subItem.Delete();
					}
				}
				((Hashtable)projectsItems[project.Name]).Remove((folder.ToUpper()+projectItemTodelete.Name.ToUpper()));
				projectItemTodelete.Delete();
			}
		}
		/// <summary>
		/// Searches only the direct members of the given collection, ignoring case, deletes the
		/// first match with its children, and does not update the cache.
		/// </summary>
		public static void DeleteItemInFolder(string fileName, ProjectItems folder)
		{
			foreach(ProjectItem item in folder)
			{
				if(item.Name.ToUpper()==fileName.ToUpper())
				{
					foreach(ProjectItem subItem in item.ProjectItems)
					{
						subItem.Delete();
					}
					item.Delete();
					return;
				}
			}
		}

		/// <summary>
		/// Joins project folder, active configuration output path and output file name, for example
		/// "C:\Src\App\" + "bin\Debug\" + "App.dll"; a null project gives "".
		/// </summary>
		public static string GetProjectOutput(Project project)
		{
			string outName = "";
			if(project != null)
			{
				outName = project.Properties.Item("FullPath").Value.ToString();
				outName = outName+ project.ConfigurationManager.ActiveConfiguration.Properties.Item("OutputPath").Value.ToString();
				outName = outName+ project.Properties.Item("OutputFileName").Value.ToString();
			}
			return outName;
		}
		public static ToolBoxTab GetOrCreateToolBoxTab(_DTE dte, string name)
		{
			// The toolbox is reached through the window with this fixed id; tabs are matched
			// ignoring case and created when missing.
			Window toolBoxWindow = dte.Windows.Item("{B1E99781-AB81-11D0-B683-00AA00A3EE26}");
			ToolBox toolBox = (ToolBox)toolBoxWindow.Object;
			ToolBoxTab neededTab = null;
			foreach(ToolBoxTab tab in toolBox.ToolBoxTabs)
			{
				if(tab.Name.ToUpper() == name.ToUpper())
				{
					neededTab = tab;
					break;
				}
			}
			if (neededTab == null)
				neededTab = toolBox.ToolBoxTabs.Add(name);
			return neededTab;
		}
		public static void BuildProject(Project project)
		{
			// Passing true waits for the build to finish before returning.
			project.DTE.Solution.SolutionBuild.BuildProject(project.ConfigurationManager.ActiveConfiguration.ConfigurationName, project.UniqueName, true);
		}
		/// <summary>
		/// The tab named after the project is emptied and refilled with the project's output
		/// assembly as a .NET component, so that assembly should already be built. Each delete
		/// failure is ignored.
		/// </summary>
		public static void AddProjectToToolBox(_DTE dte, Project newProject)
		{
			string outName = GetProjectOutput(newProject);
			ToolBoxTab neededTab = GetOrCreateToolBoxTab(dte, newProject.Name);
			if (neededTab != null)
			{
				neededTab.Activate();
				foreach (ToolBoxItem item in neededTab.ToolBoxItems)
				{
					try
					{
						item.Delete();
					}
					catch
					{
						//No hace falta el error
					}
				}
				neededTab.ToolBoxItems.Add(outName, outName, vsToolBoxItemFormat.vsToolBoxItemFormatDotNETComponent);
			}
		}
		/// <summary>
		/// After refilling the tab, removes items whose Name equals excludeClass exactly.
		/// </summary>
		public static void AddProjectToToolBox(_DTE dte, Project newProject, string excludeClass)
		{
			AddProjectToToolBox(dte,newProject);
			ToolBoxTab neededTab = GetOrCreateToolBoxTab(dte, newProject.Name);
			if (neededTab != null)
			{
				neededTab.Activate();
				foreach (ToolBoxItem item in neededTab.ToolBoxItems)
				{
					try
					{
						if(item.Name == excludeClass)
							item.Delete();
					}
					catch
					{
						//No hace falta el error
					}
				}
			}
		}
		/// <summary>
		/// Same as the project overload, but with a caller-supplied tab name and assembly path.
		/// </summary>
		public static void AddProjectToToolBox(_DTE dte, string name, string dllPath)
		{
			ToolBoxTab neededTab = GetOrCreateToolBoxTab(dte, name);
			if (neededTab != null)
			{
				neededTab.Activate();
				foreach (ToolBoxItem item in neededTab.ToolBoxItems)
				{
					try
					{
						item.Delete();
					}
					catch
					{
						//No hace falta el error
					}
				}
				neededTab.ToolBoxItems.Add(dllPath, dllPath, vsToolBoxItemFormat.vsToolBoxItemFormatDotNETComponent);
			}
		}
		/// <summary>
		/// Collapses the project's node in Solution Explorer. Activating that window first makes it
		/// ActiveWindow, whose UIHierarchy is used; the root is named after the solution file and
		/// the node after the project file, both without extension. Failures are ignored.
		/// </summary>
		public static void ColapseProject(_DTE dte, Project newProject)
		{
			Solution sol = dte.Solution;
			
			string sname = System.IO.Path.GetFileNameWithoutExtension(sol.FileName); 
			Window SolutionViewer = dte.Windows.Item(EnvDTE.Constants.vsWindowKindSolutionExplorer);
			SolutionViewer.Activate(); 
			UIHierarchy uiHierarchy = dte.ActiveWindow.Object as UIHierarchy; 
			try
			{
				foreach(UIHierarchyItem item in uiHierarchy.GetItem(sname).UIHierarchyItems)
				{
					if(item.Name == System.IO.Path.GetFileNameWithoutExtension(newProject.FileName))
						uiHierarchy.GetItem(sname + @"\" + item.Name).UIHierarchyItems.Expanded = false;
				}
			}
			catch
			{
				//No hace falta el error
			}
		}
		public static void SaveProject(Project project)
		{
			// Saves the project to its own file.
			project.Save(project.FullName);
		}
		
		/// <summary>
		/// The resource name is resourcePath + name + extension, and its text is handed to
		/// CodeDomHelper with the temporary directory. A missing resource makes
		/// GetManifestResourceStream return null, and the StreamReader constructor then throws.
		/// </summary>
		public static void AddResourceItemToProject(Project project, Assembly baseAssembly, string name, string resourcePath, Language language)
		{
			string vallevanClassPathFile = name + language.DotExtension;
			StreamReader sr = new StreamReader(baseAssembly.GetManifestResourceStream(resourcePath + name + language.DotExtension));
			string vallevanClassText = sr.ReadToEnd();
			CodeDomHelper.GenerateSourceFileFromString(project, FileUtil.TemporaryDirectory,vallevanClassPathFile,vallevanClassText);
		}
		
		public static void AddResourceItemToProject(Project project, Assembly baseAssembly, string name, string resourcePath)
		{
			string vallevanClassPathFile = name;
			StreamReader sr = new StreamReader(baseAssembly.GetManifestResourceStream(resourcePath + name));
			string vallevanClassText = sr.ReadToEnd();
			CodeDomHelper.GenerateSourceFileFromString(project, FileUtil.TemporaryDirectory,vallevanClassPathFile,vallevanClassText);
		}
		
		/// <summary>
		/// Replacements run in order, each on the previous result, pairing finds[i] with
		/// replaces[i], so replaces needs at least as many entries as finds.
		/// </summary>
		public static void AddResourceItemToProject(Project project, Assembly baseAssembly, string name, string resourcePath, Language language, string[] finds, string[] replaces)
		{
			string vallevanClassPathFile = name + language.DotExtension;
			StreamReader sr = new StreamReader(baseAssembly.GetManifestResourceStream(resourcePath + name + language.DotExtension));
			string vallevanClassText = sr.ReadToEnd();
			int i=0;
			foreach(string find in finds)
			{
				vallevanClassText = vallevanClassText.Replace(find, replaces[i]);
				i++;
			}
			
			CodeDomHelper.GenerateSourceFileFromString(project, FileUtil.TemporaryDirectory,vallevanClassPathFile,vallevanClassText);
		}

		
		/// <summary>
		/// "ShopComponents" becomes "Shop.Components"; "Shop.Components" and names without that
		/// suffix are returned unchanged.
		/// </summary>
		public static string GetComponentsDefaultNamespace(string name)
		{
			string componentsDefaultNamespace = name;
			if (name.EndsWith("Components") && !name.EndsWith(".Components"))
			{
				int index = name.LastIndexOf("Components");
				componentsDefaultNamespace = name.Substring(0, index) + ".Components";
			}
			return componentsDefaultNamespace;
		}

		/// <summary>
		/// Returns the first available language whose kind from GetLanguageProjectKind equals
		/// project.Kind, or null.
		/// </summary>
		public static Language GetProjectLanguage(Project project)
		{
			foreach (Language language in Language.GetAvailableLanguages())
			{
				if(DTEHelper.GetLanguageProjectKind(language) == project.Kind)
				{
					return language;
				}
			}
			return null;
		}
		public static string GetLanguageProjectKind(Language language)
		{
			if (language.Id == LanguageId.CSharp)
			{
				return "{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}";
			}
			if (language.Id == LanguageId.VisualBasic)
			{
				return "{F184B08F-C81C-45F6-A57F-5ABD9991F28F}";
			}
				return "";
		}

		/// <summary>
		/// A COMException while adding the reference gives null instead of propagating.
		/// </summary>
		public static Reference AddReference(VSLangProj.VSProject vsProject, EnvDTE.Project projectToAdd)
		{
			try
			{
				return vsProject.References.AddProject(projectToAdd);
			}
			catch (System.Runtime.InteropServices.COMException)
			{
				return null;
			}
		}

		public static Reference AddReference(VSLangProj.VSProject vsProject, string fileToAdd)
		{
			try
			{
				return vsProject.References.Add(fileToAdd);
			}
			catch (System.Runtime.InteropServices.COMException)
			{
				return null;
			}
		}
		
		public static void AddReferenceProject(VsWebSite.VSWebSite vsProject, EnvDTE.Project projectToAdd)
		{
			try
			{
				vsProject.References.AddFromProject(projectToAdd);
			}
			catch(System.Runtime.InteropServices.COMException)
			{
				
			}
		}
		/// <summary>
		/// Returns null without adding when a reference already has the same file name without
		/// extension, compared case-sensitively, and also on any exception, so null does not tell
		/// these cases apart.
		/// </summary>
		public static AssemblyReference AddReferenceFile(VsWebSite.VSWebSite vsProject, string filePath)
		{
			try
			{
				string fileName = Path.GetFileNameWithoutExtension(filePath);
				foreach(VsWebSite.AssemblyReference reference in vsProject.References)
				{
					if(Path.GetFileNameWithoutExtension(reference.FullPath) == fileName)
					return null;
				}
				return vsProject.References.AddFromFile(filePath);
			}
			catch(System.Runtime.InteropServices.COMException)
			{
				return null;
			}
			catch(Exception ex)
			{
				string message = ex.Message;
				return null;
			}
		}
		
		/// <summary>
		/// COM, bad-image and file-not-found exceptions give null; any other exception propagates
		/// to the caller.
		/// </summary>
		public static AssemblyReference AddReferenceGAC(VsWebSite.VSWebSite vsProject, string file)
		{
			try
			{
				foreach(VsWebSite.AssemblyReference reference in vsProject.References)
				{
				}

				return vsProject.References.AddFromGAC(file);
			}
			catch(System.Runtime.InteropServices.COMException)
			{
				return null;
			}
			catch(System.BadImageFormatException)
			{
				return null;
			}
			catch(System.IO.FileNotFoundException)
			{
				return null;
			}

		}
	}
}
