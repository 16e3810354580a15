/*
 * Holds a project file path and the path of the assembly that project builds, and takes the
 * project name from the file path. An instance is either filled in directly or built by reading
 * the project file, and GetObject returns the instance itself.
 */
using System;

namespace Vallevan.AddIns.Helper
{
	[Serializable]
	public class FileProject : IProject 
	{
		private string m_ProjectFilePath;
		private string m_ProjectOutputFilePath;

		public FileProject()
		{
	
		}
		/// <summary>
		/// Reads the project XML once and takes the output path from the first OutputPath through
		/// ProjectManagerFromFile.GetProjectOutputFile.
		/// </summary>
		public FileProject(string ProjectFilePath)
		{
			m_ProjectFilePath = ProjectFilePath;
			System.Xml.XmlDocument projectDoc = new System.Xml.XmlDocument();
			projectDoc.Load(ProjectFilePath);
			m_ProjectOutputFilePath = ProjectManagerFromFile.GetProjectOutputFile
				(projectDoc,System.IO.Path.GetDirectoryName(ProjectFilePath),"");
		}
		public FileProject(string ProjectFilePath,string ProjectOutputFilePath)
		{
			m_ProjectFilePath = ProjectFilePath;
			m_ProjectOutputFilePath = ProjectOutputFilePath;
		}

		#region IProject Members

		public string ProjectFilePath
		{
			
			get
			{
				return m_ProjectFilePath;
			}
			set
			{
				m_ProjectFilePath = value;
			}


		}
		

		public string ProjectOutputFilePath
		{
			
			get
			{
				return m_ProjectOutputFilePath;
			}
			set
			{
				m_ProjectOutputFilePath = value;
			}

		}
		

		public string ProjectName
		{
			
			get
			{
			  // For example, C:\Src\Foo\Foo.csproj gives Foo.
			  return System.IO.Path.GetFileNameWithoutExtension(m_ProjectFilePath);
			}
		}
		

		public object GetObject()
		{
			return this;
		}

		#endregion

	}
}
