using System;
using EnvDTE;

namespace Vallevan.AddIns.Helper
{
	/// <summary>
	/// IProject over a project of the solution open in Visual Studio.
	/// </summary>
	[Serializable]
	public class EnvDteProject : IProject
	{
		private Project m_Project;

		public EnvDteProject(Project project)
		{
			m_Project = project;
		}

		public object GetObject()
		{
			return m_Project;
		}

		public string ProjectFilePath
		{
			get { return m_Project.FullName; }
		}

		public string ProjectOutputFilePath
		{
			get { return DTEHelper.GetProjectOutput(m_Project); }
		}

		public string ProjectName
		{
			get { return m_Project.Name; }
		}
	}
}
