/*
 * Splits a business-framework project into a Client and a Server class-library project in the open
 * solution through DTE. The client gets AssemblyInfo, each object's data adapter interface and
 * dataset files, and the factory interface and factory. The server gets AssemblyInfo, each
 * object's data adapter, the configuration and SimpleDataAdapterFactory files, references to the
 * client project and a library DLL, and warning level 0. Every copy first removes any existing
 * project item of that name, and a file is added only if it exists on disk.
 */
using System;
using System.IO;
using EnvDTE;
using VSLangProj;
using Jalnora.Template.Helper;
using Language = Jalnora.Template.Helper.Language;
using Vallevan.Metadata;

namespace Vallevan.AddIns.Helper
{
	/// <summary>
	/// This class allows to split a business framework in two 
	/// isolated parts, client and server.
	/// </summary>
	
	 
	public class BusinessFrameworkSplitter
	{
		private Project clientProject;
		private Project serverProject;

		public BusinessFrameworkSplitter()
        {
		}

		public Project ClientProject
		{
			get { return clientProject; }
		}
		
		public Project ServerProject
		{
		    get { return serverProject; }
		}
		
		public void Split(_DTE dte,
			Project sourceProject,
			BusinessFramework businessFramework,string basePath)
		{
            // languages
			AddInSplitConfiguration addInConfiguration= new AddInSplitConfiguration();
			Language language= null;
			// A Visual Basic source project gives the first Visual Basic language. Any other
			// project kind gives the first C# language.
			if (sourceProject.Kind==PrjKind.prjKindVBProject)
            {
                language = (Language)Language.FilterLanguages(LanguageId.VisualBasic)[0];
            }
            else
            {
                language = (Language)Language.FilterLanguages(LanguageId.CSharp)[0];
            }
            
			int index;
			string sourcePathProject="";
			string path = "";
            if (sourceProject!=null)
			{
				// Example: for C:\Sol\Biz\Biz.csproj, sourcePathProject is C:\Sol\Biz\ and path is
				// C:\Sol\. AssemblyInfo comes from the project folder, and all other files come
				// from its parent folder.
				index= sourceProject.FullName.LastIndexOf("\\");
				sourcePathProject = sourceProject.FullName.Substring(0, index+1); 
				path = sourceProject.FullName.Substring(0, index); 
				index= path.LastIndexOf("\\");
				path = sourceProject.FullName.Substring(0, index+1); 

			}


            // builds client project
			clientProject = DTEHelper.GetOrCreateProjectByName(dte ,
				sourceProject.Name + "Client",language,
                ProjectType.ClassLibrary, basePath, false);
		
            UpdateSourceFile(sourcePathProject, clientProject, "AssemblyInfo" + language.DotExtension);

			// One progress step per framework object. The client and server passes each show their
			// own bar.
			ProgressBarForm progressBar = 
				new ProgressBarForm(businessFramework.ObjectCollection.Length,1 ,"Business Framework Split Project Client");
			progressBar.Show();
			progressBar.Focus();
            foreach (FrameworkObject fo in businessFramework.ObjectCollection)
			{
				progressBar.PerformStep("Copying  " + fo.ObjectName);
                UpdateSourceFile(path, clientProject, fo.DataAdapterInterfaceName + language.DotExtension);
				UpdateSourceFile(path, clientProject, fo.DataSetName + language.DotExtension);
                
			}
			progressBar.Hide();


			// builds server project
			serverProject = DTEHelper.GetOrCreateProjectByName(dte,
                sourceProject.Name + "Server", language,
                ProjectType.ClassLibrary, basePath, false);
				UpdateSourceFile(sourcePathProject, serverProject, "AssemblyInfo" + language.DotExtension);

			progressBar =
				new ProgressBarForm(businessFramework.ObjectCollection.Length,1 ,"Business Framework Split Project Server");
			progressBar.Show();
			progressBar.Focus();
            foreach (FrameworkObject fo in businessFramework.ObjectCollection)
			{
				progressBar.PerformStep("Copying  " + fo.ObjectName);
                UpdateSourceFile(path, serverProject, fo.DataAdapterName + language.DotExtension);
			}
			progressBar.Hide();
			
			// The configuration and factory files are copied only when the framework has at least
			// one object.
			if (businessFramework.ObjectCollection.Length > 0)
			{
                UpdateSourceFile(path, serverProject, "Configuration" + language.DotExtension);
                UpdateSourceFile(path, serverProject, "SimpleDataAdapterFactory" + language.DotExtension);

                UpdateSourceFile(path, clientProject, "IDataAdapterFactory" + language.DotExtension);
				UpdateSourceFile(path, clientProject, "DataAdapterFactory" + language.DotExtension);
				
			}

			// adds references to server project
			VSProject vsProject = (VSProject) serverProject.Object;
			// The server references the client project, because the client holds the adapter
			// interfaces and datasets while the server holds the adapters. The library DLL is
			// expected in the bin folder under path.
			vsProject.References.AddProject(clientProject);
			vsProject.References.Add(path + "bin\\VallevanLibrary.dll");

			// sets the warning level to 0
			Property property = serverProject.
				ConfigurationManager.ActiveConfiguration.
				Properties.Item("WarningLevel");

			if (property!=null)
			{
				// Only the active configuration's warning level is changed.
				property.Value = 0;
			}
		}

		/// <summary>
		/// Deleting first lets a re-run replace an item rather than add it twice. If the source
		/// file is missing, the old item is still removed and nothing is added.
		/// </summary>
		private static void UpdateSourceFile(string sPath, Project project, string itemName)
		{
			DTEHelper.DeleteItem(itemName, project);

			string fileName = sPath + itemName;
			if (File.Exists(fileName ))
                project.ProjectItems.AddFromFileCopy(fileName);
		}

	}
	


	//Class to be use by Helper Class to implement fns. without an Addin interface object
	public class AddInSplitConfiguration:IVallevanAddInConfiguration
	{
		/// <summary>
		/// Fixed answers: any language, and class-library projects only.
		/// </summary>
		public LanguageId Languages
		{
			get { return LanguageId.All; }
		}

		public ProjectType ProjectTypes
		{
			get { return ProjectType.ClassLibrary;}
		}


	}
}
