/*
 * An MSBuild task that adds one file to a project file through ProjectManagerFromFile and saves
 * the project. Execute checks that both the project and the file exist, loads the project, and
 * builds the item name from the file name and Folder with TasksHelpers. It then uses Replace and
 * whether an item of that name already exists to decide whether to add the file, replace the old
 * item, or leave the project as it is. The project is saved at the end of every path that does not
 * throw.
 */
namespace Vallevan.TemplateProjectRunner.MsBuild.Tasks
{
	using System;
	using System.IO;
	using Microsoft.Build.Framework;
	using Microsoft.Build.Utilities;
	using Vallevan.AddIns.Helper;
	using System.Xml;



	/// <summary>
	/// Add Item To Project
	/// </summary>
	public class VallevanAddItem : Task
	{
		public VallevanAddItem()
		{
		}

		string m_FileProjectPath;
		[Required]
		public string FileProjectPath
		{
			get { return m_FileProjectPath;}
			set { m_FileProjectPath=value;}
		}

		string m_AddFile = @"C:\develop\ValleVan\modelos30\GettingStarted\GettingStarted\Working Version\AssemblyInfo.cs";
		[Required]
		public string File
		{
			get { return m_AddFile;}
			set { m_AddFile=value;}
		}
		string m_OutputDirectory="";
		public string Folder
		{
			get { return m_OutputDirectory;}
			set { m_OutputDirectory=value;}
		}

		string m_BuildAction="";
		public string BuildAction
		{
			get { return m_BuildAction;}
			set { m_BuildAction=value;}
		}

		/// <summary>
		/// Defaults to true, so an existing item with the same name is replaced unless the build
		/// sets Replace to false.
		/// </summary>
		bool m_Replace=true;
		public bool Replace
		{
			get { return m_Replace;}
			set { m_Replace=value;}
		}

		public override bool Execute()
		{
			if (!System.IO.File.Exists(m_FileProjectPath))
			{
				throw(new Exception(" FileProjectPath not exits. "+m_FileProjectPath));
			}
			XmlDocument document=new XmlDocument();
			document.XmlResolver=null;
			document.Load(m_FileProjectPath);
			string projectFolder=Path.GetDirectoryName(m_FileProjectPath);
			Log.LogMessage(MessageImportance.High,  "====> Add Item To Project "+Path.GetFileNameWithoutExtension(m_AddFile)+" \n");
			IProjectManager projectManager=new ProjectManagerFromFile();
			projectManager.LoadDoc(m_FileProjectPath);
			// The file is checked only after the project is loaded, and a missing file throws
			// before SaveDoc is reached.
			if (!System.IO.File.Exists(m_AddFile))
			{
				throw(new Exception(" File not exits. "+m_AddFile));
			}
			string fileName=TasksHelpers.GetFileRelativePath(Path.GetFileName(m_AddFile),m_OutputDirectory);
			if (Replace)
			{
				if (projectManager.ExistsItemByName(fileName))
				{
					// The replace path passes the computed item name, not BuildAction.
					projectManager.AddFromFileToProjectAndRemoveOld(m_AddFile,m_OutputDirectory,fileName);
					Log.LogMessage(MessageImportance.High, " File "+fileName+" Added Succeeded " );
				}
				else
				{
					projectManager.AddFromFileToProject(m_AddFile,m_OutputDirectory,  m_BuildAction,  "");
					Log.LogMessage(MessageImportance.High, " File "+fileName+" Added Succeeded " );
				}
			}
			else
			{
				// With Replace false an existing item is only logged, but SaveDoc below still
				// runs.
				if (projectManager.ExistsItemByName(fileName))
				{
					Log.LogMessage(MessageImportance.High, " File "+fileName+" Not Updated. Already Exists and Replace set to False " );
				}
				else
				{
					projectManager.AddFromFileToProject(m_AddFile,m_OutputDirectory,  m_BuildAction,  "");
					Log.LogMessage(MessageImportance.High, " File "+fileName+" Added Succeeded " );
				}
			}

			projectManager.SaveDoc();
			Log.LogMessage(MessageImportance.High,  "====> Execute Succeeded " );
			return true;
		}
		private void addin_MessageEvent(object sender, EventArgsMessage e)
		{
			Log.LogMessage(Microsoft.Build.Framework.MessageImportance.High,  e.message);

		}
	}
}
