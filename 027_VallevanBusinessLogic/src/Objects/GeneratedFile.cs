/*
 * Describes one generated project file. From the base name, folder, file type and extension, the
 * constructor derives the file name, build action, subtype and dependency. Defaults are build
 * action "Compile", subtype "Code" and no dependency, overridden per type. RelPath is computed
 * once in the constructor, so later changes to Name, Folder, Type or Extension do not update it.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;


namespace Vallevan.BusinessLogic.Objects
{
	[ComVisible(true)]
	public class GeneratedFile : IGeneratedFile
	{
		
		private string m_Name;
		private GeneratedFileType m_Type;
		private string m_Extension;
		private string m_BuildAction;
		private string m_DependentUpon;
		private string m_SubType;
		private string m_Folder="";
        private string m_RelPath;

        public string RelPath
        {
            get
            {
                return m_RelPath;
            }
        }

		public string Folder
		{
			get
			{
				return m_Folder;
			}
			set
			{
				m_Folder = value;
			}
		}
			
		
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

		public GeneratedFileType Type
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

		public string Extension
		{
			get
			{
				return m_Extension;
			}
			set
			{
				m_Extension = value;
			}
		}

		public string BuildAction
		{
			get
			{
				return m_BuildAction;
			}
			set
			{
				m_BuildAction = value;
			}
		}

		public string DependentUpon
		{
			get
			{
				return m_DependentUpon;
			}
			set
			{
				m_DependentUpon = value;
			}
		}

		public string SubType
		{
			get
			{
				return m_SubType;
			}
			set
			{
				m_SubType = value;
			}
		}


		public GeneratedFile(string name, string folder, GeneratedFileType type, string extension)
		{
			m_Name = name;
			m_Type = type;
			m_Folder = folder;
            m_Extension = extension;
            // Defaults used by the code-file cases, which do not override them.
            m_BuildAction = "Compile";
			m_DependentUpon = "";
			m_SubType = "Code";

            StringBuilder file = new StringBuilder();
            // For name "Customer" and extension "cs": IDataAdapter gives "ICustomerDataAdapter.cs"
            // and DataAdapter gives "CustomerDataAdapter.cs". DataSet gives "CustomerDataSet.cs",
            // depending on "CustomerDataSet.xsd". CSharpCode and Resource use the name as given
            // and ignore the extension.
            switch(m_Type)
			{
				case GeneratedFileType.CSharpCode:
					file.AppendFormat("{0}", name);
					break;
				case GeneratedFileType.IDataAdapter:
					file.AppendFormat("I{0}DataAdapter.{1}", name, extension);
					break;
				case GeneratedFileType.DataAdapter:
					file.AppendFormat("{0}DataAdapter.{1}",name, extension);
					break;
				case GeneratedFileType.DataSet:
					file.AppendFormat("{0}DataSet.{1}", name, extension);
					m_DependentUpon = string.Format("{0}DataSet.xsd", name);
					break;
				case GeneratedFileType.Resource:
					file.AppendFormat("{0}", name);
					m_BuildAction = "EmbeddedResource";
					m_SubType = "Content";
					break;
				// SchemaDiagram and Metadata use fixed .xsd and .dklx extensions and, like
				// Resource, become embedded content.
				case GeneratedFileType.SchemaDiagram:
                    file.AppendFormat("{0}DataSet.xsd", name);
                    m_BuildAction = "EmbeddedResource";
					m_SubType = "Content";
					break;
				case GeneratedFileType.Metadata:
                    file.AppendFormat("{0}DataSet.dklx", name);
                    m_BuildAction = "EmbeddedResource";
					m_SubType = "Content";
					break;
			}

			// With folder "Data", the path becomes "Data\CustomerDataSet.cs"; with an empty
			// folder, only the file name is used. A type not handled by the switch leaves the file
			// part empty.
			m_RelPath = (m_Folder.Length > 0) ? m_Folder + "\\" + file.ToString() : file.ToString();
		}
	}
}
