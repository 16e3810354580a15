/*
 * An MSBuild task that strips source control settings from a project file. Files with the .dklp
 * extension are edited as XML here, removing four Scc elements under /ValleVanProject/General. Any
 * other project goes through ProjectManagerFromFile.RemoveSourceControl. Both paths save to
 * OutputFileProjectPath when it is set and overwrite the input project otherwise.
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
	/// Remove Source Control
	/// </summary>
	public class VallevanRemoveSourceControl : Task
	{
		public VallevanRemoveSourceControl()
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
		/// Optional; when null, the cleaned project overwrites FileProjectPath.
		/// </summary>
		string m_OutputFileProjectPath;
		public string OutputFileProjectPath
		{
			get { return m_OutputFileProjectPath;}
			set { m_OutputFileProjectPath=value;}
		}
		public override bool Execute()
		{
			if (!File.Exists(m_FileProjectPath))
			{
				throw(new Exception(string.Format("FileProjectPath {0} does not exist.",m_FileProjectPath)));
			}
			string extension=new FileInfo(m_FileProjectPath).Extension;
			// The comparison is exact and case sensitive, so a .DKLP file takes the other branch.
			if (extension==".dklp")
			{
				Log.LogMessage(MessageImportance.High,  "====> Remove Source Control To Project "+m_FileProjectPath+" "+extension+" \n");
				RemoveSourceControlFromVallevanProject();
			
			}
			else
			{
				Log.LogMessage(MessageImportance.High,  "====> Remove Source From ValleVan Project "+m_FileProjectPath+" "+extension+" \n");
				RemoveSourceControlFromVSProject();

	
			}
	
			Log.LogMessage(MessageImportance.High,  "====> Execute Succeeded " );
			return true;
		}

		private void RemoveSourceControlFromVallevanProject()
		{
			XmlDocument document=new XmlDocument();
			document.XmlResolver=null;
			document.Load(m_FileProjectPath);
			// Each missing element is skipped, so a project with some or none of these settings is
			// still saved.
			RemoveNodestring(document,"/ValleVanProject/General/SccProjectName");
			RemoveNodestring(document,"/ValleVanProject/General/SccLocalPath");
			RemoveNodestring(document,"/ValleVanProject/General/SccAuxPath");
			RemoveNodestring(document,"/ValleVanProject/General/SccProvider");
			
			document.Save(m_OutputFileProjectPath!=null?m_OutputFileProjectPath:m_FileProjectPath);
	
		}
	

		
		private void RemoveSourceControlFromVSProject()
		{			
			IProjectManager projectManager=new ProjectManagerFromFile();
			projectManager.LoadDoc(m_FileProjectPath);
			projectManager.RemoveSourceControl();
			Log.LogMessage(MessageImportance.High, " Source Control Removed Succeeded from "+m_FileProjectPath );
			
			if (m_OutputFileProjectPath!=null)
				projectManager.SaveDoc(m_OutputFileProjectPath);
			else
				projectManager.SaveDoc();
		
		}
		
		/// <summary>
		/// Removes only the first node matching the XPath, and does nothing when there is no match
		/// or the node has no parent.
		/// </summary>
		private void RemoveNodestring(XmlDocument document,string nodePath)
		{
			XmlNode node=document.SelectSingleNode(nodePath);
			if (node!=null&&node.ParentNode!=null)
			{
				node.ParentNode.RemoveChild(node);
			}
		}
	}
}
