/*
 * An MSBuild task that adds an assembly reference to a project file through ProjectManagerFromFile
 * and saves the project. Execute checks that the project exists and loads it. It derives a short
 * name from ReferencePath for the log message, passes ReferencePath unchanged to AddReference, and
 * then saves.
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
	/// Add Reference To Project
	/// </summary>
	public class VallevanAddReference : Task
	{
		public VallevanAddReference()
		{
		}

		string m_FileProjectPath;
		[Required]
		public string FileProjectPath
		{
			get { return m_FileProjectPath;}
			set { m_FileProjectPath=value;}
		}

		string m_ReferencePath="";
		[Required]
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
			Log.LogMessage(MessageImportance.High,  "====> Add Reference To Project "+Path.GetFileNameWithoutExtension(m_ReferencePath)+" \n");
			IProjectManager projectManager=new ProjectManagerFromFile();

			projectManager.LoadDoc(m_FileProjectPath);
			// The short name appears only in the log. An existing C:\Lib\Foo.dll becomes Foo, a
			// missing Foo.dll becomes Foo by cutting at the last dot, and a missing Foo stays Foo.
			string name=m_ReferencePath;
			if (File.Exists(name))
			{
				name=Path.GetFileNameWithoutExtension(name);
			}
			else
			{
				// EndsWith here is case sensitive, so a missing Foo.DLL keeps its extension in the
				// name.
				if (name!=null && name.EndsWith(".dll"))
				{
					int i=name.LastIndexOf(".");
					if (i!=-1)
						name=name.Substring(0,i);
				}
			}
			Log.LogMessage(MessageImportance.High, " Trying to add "+m_ReferencePath+" as "+name+" to "+m_FileProjectPath);
			projectManager.AddReference(m_ReferencePath);
			Log.LogMessage(MessageImportance.High, " Reference "+m_ReferencePath+" Add Succeeded to "+m_FileProjectPath );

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
