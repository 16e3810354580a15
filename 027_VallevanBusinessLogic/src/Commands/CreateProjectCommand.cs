/*
 * Creates a new project knowledge base and initializes it. CommandText supplies the CREATE KB
 * statement. OnAfterDo then writes an empty project file and reopens the knowledge base from the
 * project folder. It imports init.xml, creates the "Working Version" model (id 2) from a
 * preferences template, and derives the output project names from the project name. All of these
 * steps run synchronously on m_kb, in that order.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using Jalnora.Commands;
using Jalnora.Engine.Core.KnowledgeBase.Properties;
using Jalnora.KnowledgeBase;
using Vallevan.BusinessLogic.Project;
using Vallevan.BusinessLogic.Properties;
using Vallevan.Utils;

namespace Vallevan.BusinessLogic.Commands
{
    public class CreateProjectCommand : KnowledgeBaseCommand, ICreateProjectCommand
    {
        private string m_ProjectName = "";
        private string m_ProjectPath = "";
        private string m_FullProjectFile = "";

		/// <summary>
		/// Suffix appended to the project name to form OutputProject.
		/// </summary>
		private const string NameComplement = "BusinessFramework";
		
        public CreateProjectCommand()
            : base(null)
		{
		}

        /// <summary>
        /// The project name and folder are split from the given path, so "D:\kb\Shop.prj" gives
        /// name "Shop" and folder "D:\kb".
        /// </summary>
        public CreateProjectCommand(VallevanProject kb, string projectFile)
            : base(kb)
		{
			FileInfo file = new FileInfo(projectFile);
			Info = "Creating Project";
			
            m_FullProjectFile  = projectFile;
            m_ProjectName = Path.GetFileNameWithoutExtension(projectFile);
			m_ProjectPath = file.DirectoryName;
		}
				
		/// <summary>
		/// CreateDirectory does nothing if the folder already exists. FileInfo.Create truncates an
		/// existing file, so the project file always ends up empty.
		/// </summary>
		private void CreateProjectFile()
		{
            Directory.CreateDirectory(m_ProjectPath);
			FileInfo projectFile = new FileInfo(m_FullProjectFile);
			FileStream projectStream = projectFile.Create();
            projectStream.Close();
		}

        /// <summary>
        /// Directory containing the currently executing assembly.
        /// </summary>
        public static string AssemblyPath
        {
            get{ return new System.IO.FileInfo(Assembly.GetExecutingAssembly().Location).Directory.FullName; }
        }

        /// <summary>
        /// Copies the gxpref.gmp template from the bin folder as gxpref{modelId}.gmp into the
        /// knowledge base folder, but only if that file is missing, so an existing copy is kept.
        /// Model 2 gives "gxpref2.gmp".
        /// </summary>
        public virtual string GetPreferencesFile(int modelId)
        {
            string from = Path.Combine(PathResolver.VallevanBinPath, "gxpref.gmp");
            string to = Path.Combine(m_kb.Path, "gxpref" + modelId + ".gmp");
        
            if (!File.Exists(to))
                File.Copy(from, to);
        
            return to;
        }

		/// <summary>
		/// The knowledge base is closed and reopened from m_ProjectPath before the import, so the
		/// import and model creation work on the reopened instance. Property setup runs last, after
		/// the model exists.
		/// </summary>
		public override bool OnAfterDo(KnowledgeBaseQuery query)
		{
            CreateProjectFile();
			m_kb.Close();
			m_kb.Open(m_ProjectPath);
			
            ImportCommand commandImp2 = new ImportCommand(m_kb, Path.Combine(PathResolver.VallevanBinPath, "init.xml"));
			
            commandImp2.Info = "Initializing Project ";
			commandImp2.AutoClose = false;
			commandImp2.NewMessage +=new SpecifyEventHandler(importCommand_NewMessage);
			commandImp2.Do();

       		CreateModelCommand createModel = new CreateModelCommand(m_kb, "Working Version", 2);
            createModel.TemplatePath = GetPreferencesFile(2);
			createModel.Info = "Creating Working Version ";
			createModel.AutoClose = false;
			createModel.NewMessage += new SpecifyEventHandler(createModel_NewMessage);
			createModel.Do();
            SetModelProperties();
			return true;
		}

        /// <summary>
        /// With project name "Shop", the data adapter namespace becomes "Shop", the adapters
        /// project "ShopDataAdapters", the datasets project "ShopDataSets", and the output project
        /// "ShopBusinessFramework".
        /// </summary>
        private void SetModelProperties()
        {
            VallevanProject project = m_kb as VallevanProject;
            project.TargetModel.PropertyManager.Descriptor = PropertyDescriptor.Descriptor;
            project.PropertyAccessor.NamespaceForDataAdapters = m_ProjectName;
            project.PropertyAccessor.DataAdaptersProject = m_ProjectName + "DataAdapters";
            project.PropertyAccessor.DataSetsProject = m_ProjectName + "DataSets";
            project.PropertyAccessor.OutputProject = m_ProjectName + NameComplement;
            project.PropertyAccessor.NamespaceForDataAdapters = m_ProjectName;
        }

		protected override string CommandText
		{
			get
			{
                StringBuilder projName = new StringBuilder();
                // For name "Shop" in "D:\kb", this produces CREATE KB "Shop" @"D:\kb".
                projName.AppendFormat("CREATE KB \"{0}\" @\"{1}\"", m_ProjectName, m_ProjectPath);
                return projName.ToString();
			}
        }
        
        private void importCommand_NewMessage(int kind, string message)
        {
            OnMessage(kind, message, false);
        }

        private void createModel_NewMessage(int kind, string message)
        {
            OnMessage(kind, message, false);
        }
   }
}
