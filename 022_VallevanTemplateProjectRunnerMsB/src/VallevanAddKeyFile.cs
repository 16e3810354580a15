/*
 * An MSBuild task that loads a project file through ProjectManagerFromFile, sets its assembly key
 * file to the KeyFile value and saves the project.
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
	/// Add Key File To Project
	/// </summary>
	public class VallevanAddKeyFile : Task
	{
		public VallevanAddKeyFile()
		{
		}

		string m_FileProjectPath;
		[Required]
		public string FileProjectPath
		{
			get { return m_FileProjectPath;}
			set { m_FileProjectPath=value;}
		}

		string m_KeyFilePath="";
		[Required]
		public string KeyFile
		{
			get { return m_KeyFilePath;}
			set { m_KeyFilePath=value;}
		}

		public override bool Execute()
		{
			if (!File.Exists(m_FileProjectPath))
			{
				throw(new Exception(" FileProjectPath not exits. "+m_FileProjectPath));
			}
			// Loading the project as XML here makes a malformed project fail with an exception
			// before the project manager is created.
			XmlDocument document=new XmlDocument();
			document.XmlResolver=null;
			document.Load(m_FileProjectPath);
			string projectFolder=Path.GetDirectoryName(m_FileProjectPath);
			Log.LogMessage(MessageImportance.High,  "====> Add Key File To Project "+KeyFile+" \n");
			IProjectManager projectManager=new ProjectManagerFromFile();

			projectManager.LoadDoc(m_FileProjectPath);
            // KeyFile is passed through exactly as given, with no check or path change in this
            // task.
            projectManager.SetAssemblyKeyFile(KeyFile);

			Log.LogMessage(MessageImportance.High, " Key File  "+KeyFile+" Add Succeeded to "+m_FileProjectPath );

			// Saving comes last, after the key file is set, and an exception from any earlier step
			// skips it.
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
