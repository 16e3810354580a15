/*
 * Describes one project the add-in generates: its language, references, custom actions, build
 * options mapped to XML attributes, and seven lists of template references. The template lists
 * live in one HybridDictionary keyed by property name, so TemplateCollections and the typed
 * properties are two views of the same data. Changing Id raises IdChanged. Members marked
 * XmlIgnore hold runtime objects that the XML serializer neither reads nor writes.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Xml.Serialization;
using Jalnora.Template.Helper;
using Vallevan.AddIns.Helper;


namespace Vallevan.AddIns.Definition
{
	[Serializable]
	public class OutputProject
	{
		/// <summary>
		/// Has no DefaultValue, so the attribute is written even when it is CSharp.
		/// </summary>
		[XmlAttribute()]
		public LanguageId DefaultLanguage = LanguageId.CSharp;

		public OutputProjectReference[] References;

		[XmlArray(ElementName="CustomActions")]
		[XmlArrayItem(ElementName="CustomAction")]
		public ProjectCustomAction[] CustomActions;

		/// <summary>
		/// Backing delegate for IdChanged; the explicit accessors combine handlers into it and
		/// remove them from it.
		/// </summary>
		private EventHandler _idChanged;
		public event EventHandler IdChanged
		{
			add
			{
				this._idChanged = (EventHandler)Delegate.Combine(this._idChanged, value);
			}
			remove
			{
				this._idChanged = (EventHandler)Delegate.Remove(this._idChanged, value);
			}
		}

		/// <summary>
		/// Handlers receive null EventArgs, not EventArgs.Empty.
		/// </summary>
		private void OnIdChanged()
		{
			if (this._idChanged != null)
			{
				this._idChanged(this, null);
			}
		}



		/// <summary>
		/// Keys are the template property names, and a key is absent until its setter runs.
		/// </summary>
		private HybridDictionary templateCollections = new HybridDictionary(6);

		[XmlIgnore()]
		public HybridDictionary TemplateCollections
		{
			get
			{
				return this.templateCollections;
			}
		}

		[XmlArray(ElementName="BusinessFrameworkTemplates")]
		[XmlArrayItem(ElementName="Template", Type=typeof(TemplateReference))]
		public ArrayList BusinessFrameworkTemplates
		{
			get
			{
				// Returns null when the key is missing or holds something other than an ArrayList.
				// AddInDefinition's language scan treats a null list as contributing only the
				// default language.
				return this.templateCollections["BusinessFrameworkTemplates"] as ArrayList;
			}
			set
			{
				// Setting null keeps the key but stores null, which reads back as null.
				this.templateCollections["BusinessFrameworkTemplates"] = value;
			}
		}

		[XmlArray(ElementName="DataProviderTemplates")]
		[XmlArrayItem(ElementName="Template", Type=typeof(TemplateReference))]
		public ArrayList DataProviderTemplates
		{
			get
			{
				return this.templateCollections["DataProviderTemplates"] as ArrayList;
			}
			set
			{
				this.templateCollections["DataProviderTemplates"] = value;
			}
		}

		[XmlArray(ElementName="BusinessComponentTemplates")]
		[XmlArrayItem(ElementName="Template", Type=typeof(TemplateReference))]
		public ArrayList BusinessComponentTemplates
		{
			get
			{
				return this.templateCollections["BusinessComponentTemplates"] as ArrayList;
			}
			set
			{
				this.templateCollections["BusinessComponentTemplates"] = value;
			}
		}

		[XmlArray(ElementName="BusinessComponentLevelsTemplates")]
		[XmlArrayItem(ElementName="Template", Type=typeof(TemplateReference))]
		public ArrayList BusinessComponentLevelsTemplates
		{
			get
			{
				return this.templateCollections["BusinessComponentLevelsTemplates"] as ArrayList;
			}
			set
			{
				this.templateCollections["BusinessComponentLevelsTemplates"] = value;
			}
		}

		[XmlArray(ElementName="DataProviderLevelsTemplates")]
		[XmlArrayItem(ElementName="Template", Type=typeof(TemplateReference))]
		public ArrayList DataProviderLevelsTemplates
		{
			get
			{
				return this.templateCollections["DataProviderLevelsTemplates"] as ArrayList;
			}
			set
			{
				this.templateCollections["DataProviderLevelsTemplates"] = value;
			}
		}

		[XmlArray(ElementName="AllObjectsTemplates")]
		[XmlArrayItem(ElementName="Template", Type=typeof(TemplateReference))]
		public ArrayList AllObjectsTemplates
		{
			get
			{
				return this.templateCollections["AllObjectsTemplates"] as ArrayList;
			}
			set
			{
				this.templateCollections["AllObjectsTemplates"] = value;
			}
		}

		[XmlArray(ElementName="EnumTemplates")]
		[XmlArrayItem(ElementName="Template", Type=typeof(TemplateReference))]
		public ArrayList EnumTemplates
		{
			get
			{
				return this.templateCollections["EnumTemplates"] as ArrayList;
			}
			set
			{
				this.templateCollections["EnumTemplates"] = value;
			}
		}

		private string id = "";
		/// <summary>
		/// DefaultValue makes XmlSerializer omit the attribute while Id is empty.
		/// </summary>
		[System.ComponentModel.DefaultValue("")]
		[XmlAttribute()]
		public string Id
		{
			get
			{
				return this.id;
			}
			set
			{
				// Raises IdChanged on every assignment, even when the value is unchanged. A
				// freshly deserialized instance has no handler attached yet.
				this.id = value;
				this.OnIdChanged();
			}
		}

		private ProjectType projectType = ProjectType.ClassLibrary;
		[System.ComponentModel.DefaultValue(ProjectType.ClassLibrary)]
		[XmlAttribute()]
		public ProjectType Type
		{
			get
			{
				return this.projectType;
			}
			set
			{
				this.projectType = value;
			}
		}
		
		private bool promptName = false;
		[System.ComponentModel.DefaultValue(false)]
		[XmlAttribute()]
		public bool PromptName
		{
			get
			{
				return this.promptName;
			}
			set
			{
				this.promptName = value;
			}
		}
		
		
		private string projectBasePath = "";
		[System.ComponentModel.DefaultValue("")]
		[XmlAttribute()]
		public string ProjectBasePath
		{
			get
			{
				return this.projectBasePath;
			}
			set
			{
				this.projectBasePath = value;
			}
		}

		private bool setAsStartup = false;
		[System.ComponentModel.DefaultValue(false)]
		[XmlAttribute()]
		public bool SetAsStartup
		{
			get
			{
				return this.setAsStartup;
			}
			set
			{
				this.setAsStartup = value;
			}
		}
		private bool addToToolBox = false;
		[System.ComponentModel.DefaultValue(false)]
		[XmlAttribute()]
		public bool AddToToolBox
		{
			get
			{
				return this.addToToolBox;
			}
			set
			{
				this.addToToolBox = value;
			}
		}
		private string projectName = "";
		[System.ComponentModel.DefaultValue("")]
		[XmlAttribute()]
		public string ProjectName
		{
			get
			{
				return this.projectName;
			}
			set
			{
				this.projectName = value;
			}
		}

		/// <summary>
		/// Has no initializer, so the field starts at the enum's zero value. The attribute is
		/// omitted only when the value equals NameToUse.Default.
		/// </summary>
		private NameToUse nameToUse;
		[XmlAttribute()]
		[DefaultValue(NameToUse.Default)]
		public NameToUse NameToUse
		{
			get
			{
				return nameToUse;
			}
			set
			{
				nameToUse = value;
			}
		}

		/// <summary>
		/// Starts true and is omitted from XML while true, so only a disabled build is written.
		/// </summary>
		private bool build = true;
		[DefaultValue(true)]
		[XmlAttribute()]
		public bool Build
		{
			get
			{
				return build;
			}
			set
			{
				this.build = value;
			}
		}

		private OutputPath outputPath;

		[XmlAttribute()]
		[DefaultValue(OutputPath.Default)]
		public OutputPath OutputPath
		{
			get
			{
				return outputPath;
			}
			set
			{
				this.outputPath = value;
			}
		}

		private string outputPathNestedToId = "";
		[XmlAttribute()]
		[DefaultValue("")]
		public string OutputPathNestedToId
		{
			get
			{
				return this.outputPathNestedToId;
			}
			set
			{
				this.outputPathNestedToId = value;
			}
		}
		
		private bool supportSmartDevices = false;
		[System.ComponentModel.DefaultValue(false)]
		[XmlAttribute()]
		public bool SupportsSmartDevices
		{
			get
			{
				return this.supportSmartDevices;
			}
			set
			{
				this.supportSmartDevices = value;
			}
		}
				
		/// <summary>
		/// The same pair of XPath conditions as BaseCustomAction, here attached to the project;
		/// both are omitted from XML while empty.
		/// </summary>
		private string xpathbusinessFrameworkCondition = "";
		[System.ComponentModel.DefaultValue("")]
		[XmlAttribute()]
		public string XPathBusinessFrameworkCondition
		{
			get { return xpathbusinessFrameworkCondition; }
			set { xpathbusinessFrameworkCondition = value; }
		}
		
		private string xpathPropertiesCondition = "";
		[System.ComponentModel.DefaultValue("")]
		[XmlAttribute()]
		public string XPathPropertiesCondition
		{
			get { return xpathPropertiesCondition; }
			set { xpathPropertiesCondition = value; }
		}

		private bool copyImageResources = false;
		[System.ComponentModel.DefaultValue(false)]
		[XmlAttribute()]
		public bool CopyImageResources
		{
			get
			{
				return this.copyImageResources;
			}
			set
			{
				this.copyImageResources = value;
			}
		}

        /// <summary>
        /// Runtime-only members kept out of XML: the project's path and its manager and project
        /// objects.
        /// </summary>
        [XmlIgnoreAttribute()]
        public string ProjectPath;

        [XmlIgnoreAttribute()]
        public IProjectManager ProjectManager = null;

		[XmlIgnoreAttribute()]
		public IProject IProject = null;

	}
}
