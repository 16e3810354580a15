/*
 * Typed get and set access to named properties stored on one model. Reads go through the model's
 * PropertyLoader as numeric, boolean or character values. Writes go through its PropertyManager as
 * the value's string form. The constructor installs the shared PropertyDescriptor on the loader
 * before any property is read.
 */
using Jalnora.KnowledgeBase.Objects;
using Vallevan.Utils;
using Jalnora.KnowledgeBase.Properties;

namespace Vallevan.BusinessLogic.Properties
{
	public class PropertyAccessor
	{
		GxModel m_Model;

		public PropertyAccessor(GxModel model)
		{
			// model must not be null; the next line dereferences it.
			m_Model = model;
			// This replaces any descriptor already on the loader. The first use of
			// PropertyDescriptor.Descriptor loads its XML file, and if that load fails, this line
			// throws TypeInitializationException.
			m_Model.PropertyLoader.Descriptor = PropertyDescriptor.Descriptor;
		}
		
#region Project/SQLVersion

		/// <summary>
		/// Every property below uses its own C# name as the stored key; changing a key string
		/// points the property at a different stored value.
		/// </summary>
		public int SQLVersion
		{
			get
			{
				// Numeric getters return the loader's int as it stands; no range is checked here.
				return m_Model.PropertyLoader.GetNumericProperty("SQLVersion");
			}
			set
			{
				// Numeric setters write value.ToString(), so 9 is stored as "9". The write goes to
				// PropertyManager, a different member from the PropertyLoader that reads use.
				m_Model.PropertyManager.SetProperty("SQLVersion", value.ToString());
			}

		}

#endregion

#region Project/OracleVersion

		public int OracleVersion
		{
			get
			{
				return m_Model.PropertyLoader.GetNumericProperty("OracleVersion");
			}
			set
			{
				m_Model.PropertyManager.SetProperty("OracleVersion", value.ToString());
			}

		}

#endregion

#region Project/DB2Version

		public int DB2Version
		{
			get
			{
				return m_Model.PropertyLoader.GetNumericProperty("DB2Version");
			}
			set
			{
				m_Model.PropertyManager.SetProperty("DB2Version", value.ToString());
			}

		}

#endregion

#region Project/NationalLanguageSupport

		public bool NationalLanguageSupport
		{
			get
			{
				// Boolean setters write bool.ToString(), so true is stored as "True" and false as
				// "False".
				return m_Model.PropertyLoader.GetBooleanProperty("NationalLanguageSupport");
			}
			set
			{
				m_Model.PropertyManager.SetProperty("NationalLanguageSupport", value.ToString());
			}

		}

#endregion

#region Project/DatabaseSchema

		public string DatabaseSchema
		{
			get
			{
				// Character setters call ToString on the string itself, so assigning null throws
				// NullReferenceException.
				return m_Model.PropertyLoader.GetCharacterProperty("DatabaseSchema");
			}
			set
			{
				m_Model.PropertyManager.SetProperty("DatabaseSchema", value.ToString());
			}

		}

#endregion

#region Project/DBMS

		public int DBMS
		{
			get
			{
				// A plain number; nothing in this class maps it to DBMSType.
				return m_Model.PropertyLoader.GetNumericProperty("DBMS");
			}
			set
			{
				m_Model.PropertyManager.SetProperty("DBMS", value.ToString());
			}

		}

#endregion

#region Project/ProjectLanguage

		public int ProjectLanguage
		{
			get
			{
				// Compared with ProjectOutputType.CSharp, whose value is 0: 0 picks the C#
				// template, and any other number picks the VB template.
				return m_Model.PropertyLoader.GetNumericProperty("ProjectLanguage");
			}
			set
			{
				m_Model.PropertyManager.SetProperty("ProjectLanguage", value.ToString());
			}

		}

#endregion

#region DotNetFramework

		public int TargetFramework
		{
			get
			{
				// Compared with FrameworkType.Compact (2); only that value switches the template
				// to the SQLServerCE platform.
				return m_Model.PropertyLoader.GetNumericProperty("TargetFramework");
			}
			set
			{
				m_Model.PropertyManager.SetProperty("TargetFramework", value.ToString());
			}

		}

#endregion

#region Project/PreserveCasing

		public bool PreserveCasing
		{
			get
			{
				return m_Model.PropertyLoader.GetBooleanProperty("PreserveCasing");
			}
			set
			{
				m_Model.PropertyManager.SetProperty("PreserveCasing", value.ToString());
			}

		}

#endregion

#region Project/SignificantAttributeLength

		public int SignificantAttributeLength
		{
			get
			{
				return m_Model.PropertyLoader.GetNumericProperty("SignificantAttributeLength");
			}
			set
			{
				m_Model.PropertyManager.SetProperty("SignificantAttributeLength", value.ToString());
			}

		}

#endregion

#region Project/Multiple Projects

		public bool MultipleProjects
		{
			get
			{
				// Decides the project split: true gives separate data-set and adapter projects,
				// and false gives one combined project.
				return m_Model.PropertyLoader.GetBooleanProperty("MultipleProjects");
			}
			set
			{
				m_Model.PropertyManager.SetProperty("MultipleProjects", value.ToString());
			}

		}

#endregion

#region DataAdaptersProject

		public string DataAdaptersProject
		{
			get
			{
				// Used as the adapter project's name only when MultipleProjects is true.
				return m_Model.PropertyLoader.GetCharacterProperty("DataAdaptersProject");
			}
			set
			{
				m_Model.PropertyManager.SetProperty("DataAdaptersProject", value.ToString());
			}

		}

#endregion

#region OutputProject

		public string OutputProject
		{
			get
			{
				// Used as the single project's name only when MultipleProjects is false.
				return m_Model.PropertyLoader.GetCharacterProperty("OutputProject");
			}
			set
			{
				m_Model.PropertyManager.SetProperty("OutputProject", value.ToString());
			}

		}

#endregion

#region NamespaceForDataAdapters

		public string NamespaceForDataAdapters
		{
			get
			{
				return m_Model.PropertyLoader.GetCharacterProperty("NamespaceForDataAdapters");
			}
			set
			{
				m_Model.PropertyManager.SetProperty("NamespaceForDataAdapters", value.ToString());
			}

		}

#endregion

#region DataSetProject

		public string DataSetsProject
		{
			get
			{
				// Names the separate data-set project, which is built only when MultipleProjects
				// is true.
				return m_Model.PropertyLoader.GetCharacterProperty("DataSetsProject");
			}
			set
			{
				m_Model.PropertyManager.SetProperty("DataSetsProject", value.ToString());
			}

		}

#endregion

#region NamespaceForDataSets

		public string NamespaceForDataSets
		{
			get
			{
				return m_Model.PropertyLoader.GetCharacterProperty("NamespaceForDataSets");
			}
			set
			{
				m_Model.PropertyManager.SetProperty("NamespaceForDataSets", value.ToString());
			}

		}

#endregion

#region Project/ThrowGenericExceptions

		public bool ThrowGenericExceptions
		{
			get
			{
				return m_Model.PropertyLoader.GetBooleanProperty("ThrowGenericExceptions");
			}
			set
			{
				m_Model.PropertyManager.SetProperty("ThrowGenericExceptions", value.ToString());
			}

		}

#endregion

#region TargetNamespace

		public string TargetNamespace
		{
			get
			{
				return m_Model.PropertyLoader.GetCharacterProperty("TargetNamespace");
			}
			set
			{
				m_Model.PropertyManager.SetProperty("TargetNamespace", value.ToString());
			}

		}

#endregion

#region Project/EnableCaching

		public bool EnableCaching
		{
			get
			{
				return m_Model.PropertyLoader.GetBooleanProperty("EnableCaching");
			}
			set
			{
				m_Model.PropertyManager.SetProperty("EnableCaching", value.ToString());
			}

		}

#endregion

#region AlmostNever

		/// <summary>
		/// AlmostNever, HardlyEver, TimetoTime and PrettyOften are four separate numeric
		/// properties, each stored under its own name.
		/// </summary>
		public int AlmostNever
		{
			get
			{
				return m_Model.PropertyLoader.GetNumericProperty("AlmostNever");
			}
			set
			{
				m_Model.PropertyManager.SetProperty("AlmostNever", value.ToString());
			}

		}

#endregion

#region HardlyEver

		public int HardlyEver
		{
			get
			{
				return m_Model.PropertyLoader.GetNumericProperty("HardlyEver");
			}
			set
			{
				m_Model.PropertyManager.SetProperty("HardlyEver", value.ToString());
			}

		}

#endregion

#region TimetoTime

		public int TimetoTime
		{
			get
			{
				return m_Model.PropertyLoader.GetNumericProperty("TimetoTime");
			}
			set
			{
				m_Model.PropertyManager.SetProperty("TimetoTime", value.ToString());
			}

		}

#endregion

#region PrettyOften

		public int PrettyOften
		{
			get
			{
				return m_Model.PropertyLoader.GetNumericProperty("PrettyOften");
			}
			set
			{
				m_Model.PropertyManager.SetProperty("PrettyOften", value.ToString());
			}

		}

#endregion

#region Project/ConnectionStringKey

		public string ConnectionStringKey
		{
			get
			{
				// ConnectionStringKey and ConnectionString are stored under separate keys, so
				// setting one leaves the other unchanged.
				return m_Model.PropertyLoader.GetCharacterProperty("ConnectionStringKey");
			}
			set
			{
				m_Model.PropertyManager.SetProperty("ConnectionStringKey", value.ToString());
			}

		}

#endregion

#region Project/ConnectionString

		public string ConnectionString
		{
			get
			{
				return m_Model.PropertyLoader.GetCharacterProperty("ConnectionString");
			}
			set
			{
				m_Model.PropertyManager.SetProperty("ConnectionString", value.ToString());
			}

		}

#endregion

#region Project/CheckReferentialIntegrityForExternalTables

		public bool CheckReferentialIntegrityForExternalTables
		{
			get
			{
				return m_Model.PropertyLoader.GetBooleanProperty("CheckReferentialIntegrityForExternalTables");
			}
			set
			{
				m_Model.PropertyManager.SetProperty("CheckReferentialIntegrityForExternalTables", value.ToString());
			}

		}

#endregion

	}

}
