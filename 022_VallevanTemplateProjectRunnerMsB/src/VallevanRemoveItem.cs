/*
 * An MSBuild task that removes one file's item from a project file through ProjectManagerFromFile.
 * Execute checks that the project exists, loads it, and builds the item name from the file name
 * and Folder. It deletes the item when the project has one of that name and saves the project in
 * both cases.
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
	/// Remove Item From Project
	/// </summary>
	public class VallevanRemoveItem : Task
	{
		public VallevanRemoveItem()
		{
		}
		
		string m_FileProjectPath;
		[Required]
		public string FileProjectPath
		{
			get { return m_FileProjectPath;}
			set { m_FileProjectPath=value;}
		}

		string m_RemoveFile=@"C:\develop\ValleVan\modelos30\GettingStarted\GettingStarted\Working Version\AssemblyInfo.cs";
		[Required]
		public string File
		{
			get { return m_RemoveFile;}
			set { m_RemoveFile=value;}
		}
		/// <summary>
		/// Empty by default, which makes the item name the bare file name.
		/// </summary>
		string m_OutputDirectory="";
		public string Folder
		{
			get { return m_OutputDirectory;}
			set { m_OutputDirectory=value;}
		}
		public override bool Execute()
		{
			// Only the project must exist. File is used just for its name, so the file itself may
			// already be gone from disk.
			if (!System.IO.File.Exists(m_FileProjectPath))
			{
				throw(new Exception(" FileProjectPath not exits. "+m_FileProjectPath));
			}
			XmlDocument document=new XmlDocument();
			document.XmlResolver=null;
			document.Load(m_FileProjectPath);
			string projectFolder=Path.GetDirectoryName(m_FileProjectPath);
			Log.LogMessage(MessageImportance.High,  "====> Remove Item From Project "+Path.GetFileNameWithoutExtension(m_RemoveFile)+" \n");
			IProjectManager projectManager=new ProjectManagerFromFile();
			projectManager.LoadDoc(m_FileProjectPath);
			// Builds the item name the same way VallevanAddItem does, so the same File and Folder
			// pair removes what that task added.
			string fileName=TasksHelpers.GetFileRelativePath(Path.GetFileName(m_RemoveFile),m_OutputDirectory);
			if (projectManager.ExistsItemByName(fileName))
			{
				projectManager.DeleteItem(fileName);
				Log.LogMessage(MessageImportance.High, " File "+fileName+" Removed Succeeded " );
			}
			else
			{
				// A missing item is logged, not treated as an error, so the task still succeeds.
				Log.LogMessage(MessageImportance.High, " File "+fileName+" Not Removed. Not Found in project " );

			}

			// Saved even when nothing was removed.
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
