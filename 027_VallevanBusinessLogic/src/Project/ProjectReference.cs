/*
 * Holds a project reference as a name, a file and a ReferenceType. All three are set by the
 * constructor and can be replaced through the properties without any validation.
 */
using System;
using Vallevan.BusinessLogic.Objects;


namespace Vallevan.BusinessLogic.Project
{
	public class ProjectReference
	{
		private string m_Name;
		private string m_File;
		private ReferenceType m_Type;
		

		public string Name
		{
			get
			{
				return m_Name;
			}
			set
			{
				m_Name = value;
			}
		}

		public ReferenceType Type
		{
			get
			{
				return m_Type;
			}
			set
			{
				m_Type = value;
			}
		}

		public string File
		{
			get
			{
				return m_File;
			}
			set
			{
				m_File = value;
			}
		}
				
		
		public ProjectReference(string name, string file, ReferenceType type)
		{
			m_Name = name;
			m_File = file;
			m_Type = type;

		}
	}
}
