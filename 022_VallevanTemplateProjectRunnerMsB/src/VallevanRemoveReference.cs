/*
 * An MSBuild task that loads a project file through ProjectManagerFromFile, asks it to remove the
 * reference named by ReferencePath, and saves the project.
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
	/// Remove Reference From Project
	/// </summary>
	public class VallevanRemoveReference : Task
	{
		public VallevanRemoveReference()
		{
		}

		string m_FileProjectPath;
		[Required]
		public string FileProjectPath
		{
			get { return m_FileProjectPath;}
			set { m_FileProjectPath=value;}
		}

		/// <summary>
		/// Not marked Required and empty by default, so an unset value is passed to RemoveReference
		/// as an empty string.
		/// </summary>
		string m_ReferencePath="";
		public string ReferencePath
		{
			get { return m_ReferencePath;}
			set { m_ReferencePath=value;}
		}

		public override bool Execute()
		{
			if (!File.Exists(m_FileProjectPath))
			{
				throw(new Exception(" FileProjectPath not exits. "+m_FileProjectPath));
			}
			XmlDocument document=new XmlDocument();
			document.XmlResolver=null;
			document.Load(m_FileProjectPath);
			string projectFolder=Path.GetDirectoryName(m_FileProjectPath);
			// Path.GetFileNameWithoutExtension is used only for this log line; RemoveReference
			// receives the full ReferencePath.
			Log.LogMessage(MessageImportance.High,  "====> Remove Reference To Project "+Path.GetFileNameWithoutExtension(m_ReferencePath)+" \n");
			ProjectManagerFromFile projectManager=new ProjectManagerFromFile();

			projectManager.LoadDoc(m_FileProjectPath);
			projectManager.RemoveReference(m_ReferencePath);
			// This message follows any RemoveReference call that returns without throwing.
			Log.LogMessage(MessageImportance.High, " Reference "+m_ReferencePath+" Removed Succeeded to "+m_FileProjectPath );

			// Saving comes last, and an exception from RemoveReference leaves SaveDoc unreached.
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
