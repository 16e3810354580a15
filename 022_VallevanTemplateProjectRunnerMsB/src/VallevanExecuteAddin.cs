/*
 * An MSBuild task that runs an addin definition in batch mode against a business framework
 * project. Execute loads the framework project, and also the dataset project when that file
 * exists, to find their output files for the chosen configuration. It then prepares an EntryPoint,
 * a BusinessFramework built on the framework output file, and an AddInsInfo that carries the
 * language, output folder and project name. The addin definition is taken as a path when that file
 * exists, and otherwise from the TemplateProjects folder under the add-ins data directory.
 * Messages raised by the EntryPoint go to the MSBuild log while ExecuteBatch runs.
 */
namespace Vallevan.TemplateProjectRunner.MsBuild.Tasks
{
	using System;
	using System.IO;
	using Microsoft.Build.Framework;
	using Microsoft.Build.Utilities;
	using Vallevan.AddIns.Helper;
	using System.Xml;
	using Vallevan.Metadata;
	using Jalnora.Template.Helper;
	using System.Reflection;

    /// <summary>
    /// Execute an addin.
    /// </summary>
    public class VallevanExecuteAddin : Task
    {
        public VallevanExecuteAddin()
        {
        }

        string m_BusinessFrameworkFileProjectPath;
        [Required]
        public string BusinessFrameworkFileProjectPath
        {
            get { return m_BusinessFrameworkFileProjectPath; }
            set { m_BusinessFrameworkFileProjectPath = value; }
        }
        /// <summary>
        /// Optional. When it is unset or the file is missing, no dataset output file is looked up
        /// and null is passed for it to ExecuteBatch.
        /// </summary>
        string m_BusinessFrameworkDataSetFileProjectPath;
        public string BusinessFrameworkDataSetFileProjectPath
        {
            get { return m_BusinessFrameworkDataSetFileProjectPath; }
            set { m_BusinessFrameworkDataSetFileProjectPath = value; }
        }
        /// <summary>
        /// Configuration name used to locate the projects' output files; defaults to Debug.
        /// </summary>
        string m_BusinessFrameworkActiveConfiguration = "Debug";
        public string BusinessFrameworkActiveConfiguration
        {
            get { return m_BusinessFrameworkActiveConfiguration; }
            set { m_BusinessFrameworkActiveConfiguration = value; }
        }
        /// <summary>
        /// May be given with or without the .dktp extension, which Execute appends when it is
        /// missing.
        /// </summary>
        string m_AddinFile = "BusinessObjects";
        /// <summary>
        /// Name of the Addin can be a full path or a relative path to Addin/TemplateProjects directory
        /// </summary>
        [Required]
        public string Name
        {
            get { return m_AddinFile; }
            set { m_AddinFile = value; }
        }

        string m_OutputProjectName = "BussObjGen8";
        [Required]
        public string OutputProjectName
        {
            get { return m_OutputProjectName; }
            set { m_OutputProjectName = value; }
        }

        /// <summary>
        /// When left null, Execute fills it with the default project path derived from the business
        /// framework project path.
        /// </summary>
        string m_OutputDirectory;
        public string OutputDirectory
        {
            get { return m_OutputDirectory; }
            set { m_OutputDirectory = value; }
        }

        int m_Language = 1;

        /// <summary>
        /// Language 1 =C#, 2=VB
        /// </summary>		
        public int Language
        {
            get { return m_Language; }
            // Only 1 and 2 are accepted. Any other value throws when MSBuild sets the property,
            // before Execute runs.
            set
            {
                if ((value != 1) && (value != 2))
                    throw new InvalidDataException("Possible values for Language are 1 (C#) and 2 (VB)");
                m_Language = value;
            }
        }

        public override bool Execute()
        {
            /// Open input parameters
            #region Input Parameters validations

            if (!File.Exists(m_BusinessFrameworkFileProjectPath))
            {
                throw (new Exception(" BusinessFrameworkFileProjectPath not exits. " + m_BusinessFrameworkFileProjectPath));
            }
            XmlDocument businessFrameworkProjectDocument = new XmlDocument();
            businessFrameworkProjectDocument.XmlResolver = null;
            businessFrameworkProjectDocument.Load(m_BusinessFrameworkFileProjectPath);

            string projectFolder = Path.GetDirectoryName(m_BusinessFrameworkFileProjectPath);
            // get project output file
            string businessFrameworkProjectOutputFile = ProjectManagerFromFile.GetProjectOutputFile(businessFrameworkProjectDocument, projectFolder, m_BusinessFrameworkActiveConfiguration);


            string businessFrameworkDataSetProjectOutputFile = null;
            if (File.Exists(m_BusinessFrameworkDataSetFileProjectPath))
            {
                XmlDocument businessFrameworkDataSetProjectDocument = new XmlDocument();
                businessFrameworkDataSetProjectDocument.XmlResolver = null;
                businessFrameworkDataSetProjectDocument.Load(m_BusinessFrameworkDataSetFileProjectPath);
                string dataSetProjectFolder = Path.GetDirectoryName(m_BusinessFrameworkDataSetFileProjectPath);
                businessFrameworkDataSetProjectOutputFile = ProjectManagerFromFile.GetProjectOutputFile(businessFrameworkDataSetProjectDocument, dataSetProjectFolder, m_BusinessFrameworkActiveConfiguration);
            }
            #endregion
            // Define Addin to execute
            #region Define Addin

            EntryPoint entryPoint = new EntryPoint();
            // Subscribing before the addin is set up lets the messages the EntryPoint raises reach
            // the MSBuild log through addin_MessageEvent.
            entryPoint.MessageEvent += new EventHandlerMessage(addin_MessageEvent);

            // Business Framework
            BusinessFramework businessFramework = new BusinessFramework(businessFrameworkProjectOutputFile);


            // Create the Addin
            if (!m_AddinFile.EndsWith(".dktp"))
            {
                // The field itself is changed, so Name reads back with the extension after
                // Execute: BusinessObjects becomes BusinessObjects.dktp.
                m_AddinFile += ".dktp";
            }

            // Registers the Vallevan.Metadata types with TypeLoader before the addin definition is
            // loaded.
            TypeLoader.AddAssembly(Assembly.LoadWithPartialName("Vallevan.Metadata"));//to load an Data types object when you dont have the ddk installed

            // A relative name is tested against the process's current directory. Only if no file
            // is found there is it looked up under TemplateProjects.
            if (!File.Exists(m_AddinFile))
            {
                string templateFolder = Path.Combine(new FileUtil().AddInsDataDirectory, @"TemplateProjects\");
                entryPoint.SetAddinDefinitionFile(Path.Combine(templateFolder, m_AddinFile));
            }
            else
            {
                // If it has Full Path, send it with out concat
                entryPoint.SetAddinDefinitionFile(m_AddinFile);
            }


            // Define Output Language
            AddInsInfo projectInfo = new AddInsInfo();
            // Parses the number as text, so Language 2 yields the LanguageId whose value is 2. The
            // first language that FilterLanguages returns for it becomes the selected one.
            LanguageId selectedLanguageId = (LanguageId)Enum.Parse(typeof(LanguageId), Language.ToString()) ;
            projectInfo.SelectedLanguage = (Jalnora.Template.Helper.Language)Jalnora.Template.Helper.Language.FilterLanguages(selectedLanguageId)[0];
            
            
            /// Define Outputs
            if (m_OutputDirectory == null)
            {
                // Computed only when OutputDirectory was not set; an empty string is kept as
                // given.
                m_OutputDirectory = ProjectManagerFromFile.GetDefaultProjectPath(m_BusinessFrameworkFileProjectPath);
            }
            projectInfo.SelectedPath = m_OutputDirectory;
            projectInfo.SelectedProjectName = m_OutputProjectName;
            #endregion
            // Run the Addin
            #region Run Addin
            Log.LogMessage(Microsoft.Build.Framework.MessageImportance.High, "====> Executing ValleVan Addin " + Path.GetFileNameWithoutExtension(m_AddinFile) + " \n");

            string warningsInfo = "";
            // Runs the addin with both project paths and their output files; the dataset path and
            // its output file may be null here.
            entryPoint.ExecuteBatch(m_BusinessFrameworkFileProjectPath, businessFrameworkProjectOutputFile, businessFramework, projectInfo,
                m_BusinessFrameworkDataSetFileProjectPath, businessFrameworkDataSetProjectOutputFile, null, ref warningsInfo);
            #endregion

            Log.LogMessage(Microsoft.Build.Framework.MessageImportance.High, "====> Execute Succeeded ");
            return true;
        }
        private void addin_MessageEvent(object sender, EventArgsMessage e)
        {
            Log.LogMessage(Microsoft.Build.Framework.MessageImportance.High, e.message);

        }
    }
}
