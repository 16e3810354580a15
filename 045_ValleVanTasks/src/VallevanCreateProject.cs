/*
 * Creates a new, empty project on disk. CreateCommand first picks a project folder and .dklp file
 * name, setting ProjectFile and with it the folder the base task records. It then returns a
 * CreateProjectCommand for that file. GetKnowledgeBase and CheckParameters are overridden because
 * no project exists yet to open or check.
 */
using System;
using Microsoft.Build.Utilities;
using Microsoft.Build.Framework;
using System.IO;
using Jalnora.KnowledgeBase;
using Jalnora.Commands;
using Vallevan.MsBuild.Tasks.Configuration;
using Vallevan.BusinessLogic.Project;
using Vallevan.BusinessLogic.Commands;

namespace ValleVan.Tasks
{
    public class VallevanCreateProject: VallevanTask
    {
        private string m_ProjectName;
        private string m_ProjectFolder;
        private bool m_AutoName = true;
        private string m_ProjectOutput = "";

        [Output]
        public string ProjectOutput
        {
            // Reports the .dklp path computed by CalculateProjectFileName, not the value given to
            // the setter.
            get { return m_ProjectFile; }
            set { m_ProjectOutput = value; }
        }

        [Output]
        public string ProjectPath
        {
            get { return Path.GetDirectoryName(m_ProjectFile);}
        }

        protected override ICommand CreateCommand(VallevanProject kbase)
        {
            CalculateProjectFileName();
            // When AutoName is on, the folder was just chosen as one that did not exist, so this
            // mostly fires when AutoName is false and the folder is reused.
            if (File.Exists(ProjectFile))
                throw new System.ApplicationException("Project Already Exists");
            CreateProjectCommand cmd = new CreateProjectCommand(kbase, ProjectFile);
            cmd.AutoClose = true;
            cmd.Info = "Creating Vallevan Project at " + ProjectFile;
            return cmd;
        }

        private void CalculateProjectFileName()
        {
            string path = m_ProjectFolder;
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            string projectPath = Path.Combine(path, m_ProjectName);
            // i counts tries; with AutoName off it stays 0 and the name gets no suffix. Example
            // with name Shop: no Shop folder gives Shop/Shop.dklp with i=1; if Shop exists but
            // Shop1 does not, the loop sets Shop1, i becomes 2, giving Shop1/Shop1.dklp.
            int i = 0;
            if (m_AutoName)
            {
                i++;
                while (Directory.Exists(projectPath))
                {
                    projectPath = Path.Combine(path, m_ProjectName + i.ToString());
                    i++;
                }
            }
            // With AutoName off, this reuses an existing folder without error.
            Directory.CreateDirectory(projectPath);
            ProjectFile = Path.Combine(projectPath, m_ProjectName  + (i > 1 ? (i-1).ToString() : "") + ".dklp");
        }

        public bool AutoName
        {
            get { return m_AutoName; }
            set { m_AutoName = value; }
        }
        public string Folder
        {
            get { return m_ProjectFolder; }
            set { m_ProjectFolder = value; }
        }
        public string Name
        {
            get { return m_ProjectName; }
            set { m_ProjectName = value; }
        }

        protected override void CheckParameters()
        {
        }

        /// <summary>
        /// Opens the knowledge base specified.
        /// </summary>
        protected override VallevanProject GetKnowledgeBase()
        {
            VallevanProject kb;
            // The project is opened with empty arguments because it does not exist yet;
            // m_VallevanProject is not assigned here and stays null.
            kb = new VallevanProject("");

            kb.Open("");
            return kb;
        }
    }
}
