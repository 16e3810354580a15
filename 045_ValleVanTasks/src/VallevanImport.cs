/*
 * Imports components into the opened project from a file. The File setter resolves the path when
 * it is assigned, and CreateCommand hands the result to an ImportCommand.
 */
using Microsoft.Build.Utilities;
using Microsoft.Build.Framework;
using System.IO;
using Jalnora.KnowledgeBase;
using Jalnora.Commands;

namespace ValleVan.Tasks
{
    public class VallevanImport: VallevanTask
    {
        private string m_ImportFile;

        public string File
        {
            get { return m_ImportFile; }
            set {
                // The path is made relative to the directory of the MSBuild file that calls the
                // task; Path.Combine keeps an absolute value unchanged.
                FileInfo fi = new FileInfo(BuildEngine.ProjectFileOfTaskNode);
                string baseDirectory = fi.DirectoryName;
                string newPath = Path.Combine(baseDirectory, value);
                m_ImportFile = newPath;  }
        }

        protected override ICommand CreateCommand(Vallevan.BusinessLogic.Project.VallevanProject kbase)
        {
            ImportCommand cmd = new ImportCommand(kbase, m_ImportFile);
            cmd.Info = "Importing Components";
            return cmd;
        }

    }
}
