using System;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using EnvDTE;
using Vallevan.Metadata;
using Vallevan.AddIns.Helper;
using Vallevan.AddIns.Definition;
using Vallevan.AddIns.AddInsInterface;
using Jalnora.Template.Helper;
using Jalnora.Helper;

namespace Vallevan.TemplateProjectRunner
{
	/// <summary>
	/// One object serves as add-in, configuration and settings provider; SetAddinDefinitionFile
	/// must run first, since most members read m_AddInDefinition without a null check.
	/// </summary>
	public class EntryPoint : IVallevanAddInConfiguration, Vallevan.AddIns.AddInsInterface.IAddInsInterface, IAddInProject, IAddInsSettings
	{

		private AddInDefinition m_AddInDefinition;
		private string m_AddInDefinitionFile;		
		private PropertyTable m_PropertyBag;
		private Vallevan.AddIns.AddInsInterface.Settings m_Settings;
		
		/// <summary>
		/// Class default constructor
		/// </summary>
		public EntryPoint()
		{
		}
		
		/// <summary>
		/// Sets the intance AddInDefinition based on AddInDefinition File
		/// </summary>
		/// <param name="fileName">AddInDefinition File</param>
		public void SetAddinDefinitionFile(string fileName)
		{
			// Stored before parsing, so the name and templates path can still be derived from the
			// file even if deserialization throws.
			m_AddInDefinitionFile = fileName;
            FileStream myFileStream = null;
			try
			{
                XmlSerializer mySerializer = new XmlSerializer(typeof(AddInDefinition));
               
                myFileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                XmlReaderSettings readerSettings = new XmlReaderSettings();
                // DTDs are skipped and no external resolver is used, so reading the definition
                // never fetches outside entities.
                readerSettings.DtdProcessing = DtdProcessing.Ignore;
                readerSettings.XmlResolver = null;
                m_AddInDefinition	= (AddInDefinition)mySerializer.Deserialize(XmlReader.Create(myFileStream, readerSettings));

				// This section allows to add custom properties
				m_PropertyBag = new PropertyTable();
				if (m_AddInDefinition.Metadata.AddinProperties != null && m_AddInDefinition.Metadata.AddinProperties.Length > 0)
				{
					Type t;
					PropertySpec property;
					foreach (Vallevan.AddIns.Definition.Property p in m_AddInDefinition.Metadata.AddinProperties)
					{
						t = TypeLoader.GetType(p.Type);
						property = new PropertySpec(p.Name, t, p.Category, p.Description);
						// String properties always get a default, even an empty one; other types
						// with an empty default keep none, since an empty string may not convert
						// to them.
						if (p.DefaultValue != "" || t.Equals(typeof(string)))
						{
							property.DefaultValue = PropertiesManager.ConvertStringToTyped(p.DefaultValue, t);							
						}
						m_PropertyBag.Properties.Add(property);
						// The same condition is repeated so the table value is set only when a
						// default was assigned above.
						if (p.DefaultValue != "" || t.Equals(typeof(string)))
						{
							m_PropertyBag[p.Name] = property.DefaultValue;
						}
					}
				}
		}
			finally
			{
				if (myFileStream != null)
				{
					myFileStream.Close();
				}
			}
		}

		/// <summary>
		/// AddIn supporteded languages
		/// </summary>
		public LanguageId Languages
		{
			get
			{
				return m_AddInDefinition.GetSupportedLanguages();
			}
		}

		/// <summary>
		/// AddIn Output Project Types
		/// </summary>
		public ProjectType ProjectTypes
		{
			get
			{	
				// Only the first output project's type is reported; with none, Custom is returned.
				foreach(OutputProject oProject in m_AddInDefinition.OutputProjects)
				{
					return oProject.Type;
				}
				return ProjectType.Custom;
			}
		}


		/// <summary>
		/// This method wraps and executes the batch of generating the code it is meant to be invoked from the addin wizard
		/// </summary>
		/// <param name="dte">EnvDTE._DTE <value>EnvDTE._DTE</value> 
		/// object</param>
		/// <param name="sourceProject">EnvDTE.Project <value>EnvDTE.Project</value>
		/// object</param>
		/// <param name="businessFramework">Vallevan.Metadata.BusinessFramework <value>Vallevan.Metadata.BusinessFramework</value> object</param>
		/// <param name="addInsInfo">Wizard AddInsInfo <value>AddInsInfo</value> object</param>
		public void ExecuteBatch(_DTE dte, EnvDTE.Project sourceProject, BusinessFramework businessFramework,  AddInsInfo addInsInfo, EnvDTE.Project sourceProjectDataSet, EnvDTE.Project vallevanProject)
		{
			if (m_AddInDefinition.Configuration.RequireMultipleProjects && sourceProjectDataSet == null)
			{
				MessageBox.Show("You must set Multiple Project to True in the ValleVan project \n Advanced Properties to run this Add-ins", "Remoting Generator",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// The bitwise test passes only when every flag of the selected language is among the
			// supported flags.
			if (addInsInfo.SelectedLanguage.Id !=  
				(m_AddInDefinition.GetSupportedLanguages() & addInsInfo.SelectedLanguage.Id))
			{
				MessageBox.Show("Selected Language not supported by this addin. \n Please change output Language  ", "ValleVan Addins",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}			
			
			Vallevan.AddIns.AddInsInterface.Settings settings = new Vallevan.AddIns.AddInsInterface.Settings();
			try
			{
				settings.AddInDefinition = m_AddInDefinition;
				settings.PropertyBag = m_PropertyBag;
				settings.AddInsInfo = addInsInfo;
				settings.BusinessFramework = businessFramework;
				if (sourceProject != null)
				{
					settings.DataAdaptersProject = new EnvDteProject(sourceProject);
				}
				if (sourceProjectDataSet != null)
				{
					settings.DataSetsProject = new EnvDteProject(sourceProjectDataSet);
				}
				if (vallevanProject != null)
				{
					settings.VallevanProject = new EnvDteProject(vallevanProject);
				}

				string addinName = new FileInfo(m_AddInDefinitionFile).Name;
				// Takes the file name up to the first dot, so "Gen.addin.xml" gives "Gen"; a name
				// with no dot makes IndexOf return -1 and Substring throw.
				addinName = addinName.Substring(0,addinName.IndexOf('.'));
				// Templates are expected in a folder named after the add-in beside the definition
				// file; the trailing separator marks it as a directory.
				settings.TemplatesPath = Path.Combine(new FileInfo(m_AddInDefinitionFile).DirectoryName, addinName + @"\");

				settings.SelectedObjects = addInsInfo.GetSelectedObjects(businessFramework);

				// Kept in m_Settings so the post-generation actions below, and later callers, see
				// the same settings object.
				m_Settings = settings;

				// Pre actions run first, then generation unless OnlyCustomActions is set, then
				// post actions; this order lets post actions work on generated output.
				if (m_AddInDefinition.CustomActions != null)
				{
					foreach (AddinCustomAction cAction in m_AddInDefinition.CustomActions)
					{
						if (cAction.Type == AddinCustomActionsType.PreExecuteBatch)
						{	
							TemplateGenerator.RunCustomAction(cAction, dte, settings, null);
						}
					}
				}

				if (!m_AddInDefinition.Configuration.OnlyCustomActions)
				{
					new TemplateGenerator().GenerateAllProjects(dte, settings, businessFramework);
				}

				if (m_AddInDefinition.CustomActions != null)
				{
					foreach (AddinCustomAction cAction in m_AddInDefinition.CustomActions)
					{
						if (cAction.Type == AddinCustomActionsType.PostExecuteBatch)
						{							
							TemplateGenerator.RunCustomAction(cAction, dte, m_Settings, null);
						}
					}
				}


			}
			catch (Exception ex)
			{
                // Errors go to the IDE output pane when the project manager is in use, otherwise
                // to a message box.
                if (settings != null && settings.UseVSProjectManager)
                {
                    OutputWindowManager windowManager = new OutputWindowManager();
                    windowManager.SetOutputWindow(dte, settings.AddInDefinition.Configuration.Description);
                    windowManager.WriteOutputString("Error executing addin. \n" + ex.Message + "\nStackTrace: \n" + ex.StackTrace);
                }
                else
                {
				    MessageBox.Show(ex.Message + "\n" + ex.StackTrace, "ValleVan Addins",
					    MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
			}
		}
		
		/// <summary>
		/// Event handler for messages sent by AddIn
		/// </summary>
		public event EventHandlerMessage MessageEvent;

		/// <summary>
		/// This method wraps and executes the batch of generating the code it should be called from the console application instead of the Addin wizard
		/// </summary>
		/// <param name="sourceProjectPath">Source proiject path</param>
		/// <param name="sourceProjectOutputFilePath">Source project output file path</param>
		/// <param name="businessFramework">Vallevan.Metadata.BusinessFramework <value>Vallevan.Metadata.BusinessFramework</value> object</param>
		/// <param name="addInsInfo">Wizard AddInsInfo <value>AddInsInfo</value> object</param>
		/// <param name="sourceProjectDataSetPath">Source projrct configuration data set path</param>
		/// <param name="sourceProjectDataSetOutputFilePath">Source projrct configuration data set output path</param>
		/// <param name="vallevanProjectPath">Vallevan model project path</param>
		/// <param name="outputProjectFile">Returns the main project generated path</param>
		public void ExecuteBatch(string sourceProjectPath, string sourceProjectOutputFilePath, BusinessFramework businessFramework,  AddInsInfo addInsInfo, string sourceProjectDataSetPath, string sourceProjectDataSetOutputFilePath, string vallevanProjectPath , ref String outputProjectFile)
		{
			// Stays null in console mode; the generator and custom actions receive no IDE object.
			EnvDTE._DTE dte = null;
			if (m_AddInDefinition.Configuration.RequireMultipleProjects && sourceProjectDataSetPath == null)
			{
				MessageBox.Show("You must set Multiple Project to True in the ValleVan project \n Advanced Properties to run this Add-ins", "Remoting Generator",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			try
			{
				Vallevan.AddIns.AddInsInterface.Settings settings = new Vallevan.AddIns.AddInsInterface.Settings();
				settings.AddInDefinition = m_AddInDefinition;
				settings.PropertyBag = m_PropertyBag;
				settings.AddInsInfo = addInsInfo;				
				settings.BusinessFramework = businessFramework;
				if (sourceProjectPath != null)
				{
					settings.DataAdaptersProject = new FileProject(sourceProjectPath, sourceProjectOutputFilePath);
				}
				if (sourceProjectDataSetPath != null)
				{
					settings.DataSetsProject = new FileProject(sourceProjectDataSetPath, sourceProjectDataSetOutputFilePath);
				}
				if (vallevanProjectPath != null)
				{
					settings.VallevanProject = new FileProject(vallevanProjectPath, null);
				}
				// Forces file-based project handling, since no IDE project manager exists here.
				settings.UseVSProjectManager = false;

				string addinName = new FileInfo(m_AddInDefinitionFile).Name;
				addinName = addinName.Substring(0,addinName.IndexOf('.'));
				settings.TemplatesPath = Path.Combine(new FileInfo(m_AddInDefinitionFile).DirectoryName, addinName + @"\");

				// Console runs process every object in the framework rather than a wizard
				// selection.
				settings.SelectedObjects = businessFramework.ObjectCollection;

				m_Settings = settings;

				TemplateGenerator generator = new TemplateGenerator();
				OutputWindowManager outputWindowManager = new OutputWindowManager();
				// Forwards output messages to this object's subscribers, because with no pane set
				// WriteOutputString raises the event instead.
				outputWindowManager.MessageEvent  += MessageEvent;
				generator.outputWindowManager = outputWindowManager;
				// A status bar manager with no status bar set, so progress calls do nothing.
				generator.statusBarManager = new StatusBarManager();

				if (m_AddInDefinition.CustomActions != null)
				{
					foreach (AddinCustomAction cAction in m_AddInDefinition.CustomActions)
					{
						if (cAction.Type == AddinCustomActionsType.PreExecuteBatch)
						{	
							TemplateGenerator.RunCustomAction(cAction, dte, settings, null);
						}
					}
				}

				 
				if (!m_AddInDefinition.Configuration.OnlyCustomActions)
				{
					generator.GenerateAllProjects(dte, settings, businessFramework);
				}

				// Only the first generated output project's file path is returned; it is read
				// after generation so the project reflects what was generated. A project its
				// conditions left out has no IProject.
				foreach (OutputProject oProject in settings.AddInDefinition.OutputProjects)
				{
					if (oProject.IProject == null)
						continue;
					outputProjectFile = oProject.IProject.ProjectFilePath;
					break;
				}

				if (m_AddInDefinition.CustomActions != null)
				{
					foreach (AddinCustomAction cAction in m_AddInDefinition.CustomActions)
					{
						if (cAction.Type == AddinCustomActionsType.PostExecuteBatch)
						{							
							TemplateGenerator.RunCustomAction(cAction, dte, m_Settings, null);
						}
					}
				}
				
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + "\n" + ex.StackTrace, "ValleVan Addins",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// AddIn description
		/// </summary>
		public string Description
		{
			get
			{
				return m_AddInDefinition.Configuration.Description;
			}
		}
		
		/// <summary>
		/// AddIn name
		/// </summary>
		public string Name
		{
			get
			{	
				// Falls back to the file name before the first dot, then to a fixed name when
				// neither is available.
				if (m_AddInDefinition != null && m_AddInDefinition.Configuration.Name.Length > 0)
				{
					return m_AddInDefinition.Configuration.Name;
				}                    			
				else if (m_AddInDefinitionFile != null && File.Exists(m_AddInDefinitionFile))
				{
					string addinName = new FileInfo(m_AddInDefinitionFile).Name;
					addinName = addinName.Substring(0,addinName.IndexOf('.'));
					return addinName;
				}
				return "GenericAddIn";
			}
		}

		/// <summary>
		/// AddIn configuration
		/// </summary>
		public Vallevan.AddIns.Helper.IVallevanAddInConfiguration AddinConfiguration
		{
			get
			{
				return this;				
			}
		}
		
		/// <summary>
		/// Icon name
		/// </summary>
		public string IconResourceName
		{
			get
			{
				if (m_AddInDefinition != null && m_AddInDefinition.Configuration.Icon != "")
				{
					return m_AddInDefinition.Configuration.Icon;
				}
				return "default";
				
			}
		}
		
		/// <summary>
		/// Category name
		/// </summary>
		public string CategoryName
		{
			get
			{
				if (m_AddInDefinition != null && m_AddInDefinition.Configuration.Category != "")
				{
					return m_AddInDefinition.Configuration.Category;
				}
				return "Others";
			}
		}
		
		/// <summary>
		/// Sets if the is a path selecton addin or not
		/// </summary>
		public bool OnlySelectPath
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Help URL
		/// </summary>
		public string HelpUrl
		{
			get
			{
				return "";
			}
		}

		/// <summary>
		/// This method does nothing
		/// </summary>
		/// <param name="applicationObject">EnvDTE._DTE</param>
		/// <param name="sourceProject">EnvDTE.Project</param>
		/// <param name="addInsInfo">AddInsInfo</param>
		/// <param name="sourceProjectDataSet">EnvDTE.Project</param>
		/// <param name="vallevanProject">EnvDTE.Project</param>
		void Vallevan.AddIns.AddInsInterface.IAddInsInterface.PostExecuteBatch(EnvDTE._DTE applicationObject, EnvDTE.Project sourceProject, Vallevan.AddIns.Helper.AddInsInfo addInsInfo, EnvDTE.Project sourceProjectDataSet, EnvDTE.Project vallevanProject)
		{
		}

		/// <summary>
		/// Show addvance form button property
		/// </summary>
		public bool ShowAdvancedFormButton
		{
			get
			{
				// The button appears only when the definition declares properties in
				// Metadata.Properties, a list separate from the AddinProperties loaded into the
				// table.
				return m_AddInDefinition != null && m_AddInDefinition.Metadata.Properties != null && m_AddInDefinition.Metadata.Properties.Length > 0;
			}
		}
		
		/// <summary>
		/// Settings form button text
		/// </summary>
		public string FormText
		{
			get
			{
				return "Settings";
			}
		}

		/// <summary>
		/// Settings object property
		/// </summary>
		public object SettingObject
		{
			get

			{
				return m_PropertyBag;
			}
			set
			{
				m_PropertyBag = (PropertyTable)value;
			}
		}

		/// <summary>
		/// Propery table object
		/// </summary>
		public PropertyTable PropertyTableObject
		{
			get

			{
				return m_PropertyBag;
			}
			set
			{
				m_PropertyBag = value;
			}
		}
		
		/// <summary>
		/// Use custom avanced form dialog
		/// </summary>
		public bool UseCustomAdvancedFormDialog
		{
			get
			{
				return false;
			}
		}
		
		/// <summary>
		///  Custom avanced form dialog
		/// </summary>
		public Form CustomAdvancedFormDialog
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Supports smart devices property
		/// </summary>
		public bool SupportsSmartDevices
		{
			get
			{
				// True when the first output project is a device type or any output project
				// declares device support.
				bool supportsSmartDevices = (this.ProjectTypes == ProjectType.CSharpDevice || this.ProjectTypes == ProjectType.VBDevice);
				if (!supportsSmartDevices)
				{
					foreach (OutputProject oProject in m_AddInDefinition.OutputProjects)
					{
						if (oProject.SupportsSmartDevices)
						{
							supportsSmartDevices = true;
							break;
						}
					}
				}
				return supportsSmartDevices;
			}
		}
	}
}
