/*
 * Supplies the shared MSBuild flow for every Vallevan task. Execute runs ExecuteTask, which checks
 * parameters, opens the project from the folder of ProjectFile and asks the subclass for a
 * command. When that command is a KnowledgeBaseCommand, its messages and object notices are routed
 * to the MSBuild log. The command then runs, and OnAfterDo follows for any post-processing.
 */
using System;
using System.Text;
using Microsoft.Build.Utilities;
using Microsoft.Build.Framework;
using System.IO;
using Jalnora.KnowledgeBase;
using Jalnora.Commands;
using Vallevan.MsBuild.Tasks.Configuration;
using Vallevan.BusinessLogic.Project;
using Vallevan.Utils;

namespace ValleVan.Tasks
{
    public abstract class VallevanTask: Task
    {
        /// <summary>
        /// The directory that holds the project file, set together with m_ProjectFile and used to
        /// open the project.
        /// </summary>
        private string m_KB;
        protected string m_ProjectFile;
        protected VallevanProject m_VallevanProject;

        protected abstract ICommand CreateCommand(VallevanProject kb);
        /// <summary>
        /// Handles the ProjectFile property.
        /// </summary>
        [Required]
        public string ProjectFile
        {
            get { return m_ProjectFile; }
            set
            {
                // For example, with the build file in build and a value of kb/app.dklp,
                // m_ProjectFile becomes build/kb/app.dklp and m_KB becomes build/kb. An absolute
                // value is kept as is.
                m_ProjectFile = Path.Combine(GetBaseDirectory(), value);
                FileInfo fi = new FileInfo(m_ProjectFile);
                m_KB = fi.DirectoryName;
            }
        }

        protected string GetBaseDirectory()
        {
            // Needs BuildEngine, so it works only once MSBuild has attached the task to a build.
            FileInfo fi = new FileInfo(BuildEngine.ProjectFileOfTaskNode);
            string baseDirectory = fi.DirectoryName;
            return baseDirectory;
        }

        protected virtual void OnAfterDo()
        {
        }
        /// <summary>
        /// Opens the knowledge base specified.
        /// </summary>
        protected virtual VallevanProject GetKnowledgeBase()
        {
            VallevanProject kb;
            // The project name is the file name without its extension, so app.dklp gives app.
            kb = new VallevanProject(Path.GetFileNameWithoutExtension(m_ProjectFile));

            kb.Open(m_KB);
            m_VallevanProject = kb;
            return kb;
        }
        /// <summary>
        /// Validates all the parameters needed for execute the Task.
        /// </summary>
        protected virtual void CheckParameters()
        {
            // Runs before the project is opened, so a missing installation or ProjectFile stops
            // the task before any project work starts.
            if (PathResolver.VallevanInstallationPath == null)
                throw new System.ApplicationException("Vallevan is not Installed correctly");
            if (m_ProjectFile == null)
                throw new System.ApplicationException("There is not active Vallevan project, please use Project property in order to specify the project");

        }

        protected void ExecuteTask()
        {
            CheckParameters();
            VallevanProject kb = GetKnowledgeBase();


            ICommand cmd = CreateCommand(kb);
            // Other ICommand types still run, but their progress is not logged.
            KnowledgeBaseCommand kbCmd = cmd as KnowledgeBaseCommand;
            if (kbCmd != null)
            {
                kbCmd.NewMessage += new SpecifyEventHandler(cmd_NewMessage);
                kbCmd.NewObject += new ObjectEventHandler(cmd_NewObject);
            }
            cmd.Do();
            OnAfterDo();
        }

        void cmd_NewMessage(int kind, string message)
        {
            this.Log.LogMessage(MessageImportance.High, message);
        }

        void cmd_NewObject(string name, string type, string desc)
        {
            // Objects with this name produce no log line.
            if (name == "GXLRED")
                return;

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0} : {1}", GetType(type), name);
            this.Log.LogMessage(sb.ToString());
        }

        private string GetType(string type)
        {
            // Any type other than the two listed gets the third label, and so does null.
            switch (type)
            {
                case "Transaction":
                    return "Business Component";
                case "Procedure":
                    return "Data Provider";
            }
            return "Load Redundancy Procedure";

        }
        public override bool Execute()
        {
            // Always reports success; a failure surfaces as an exception from ExecuteTask rather
            // than as a false result.
            ExecuteTask();
            return true;
        }

    }
}
