/*
 * Exports project components to a file through an ExportCommand, passing the fixed argument 1, the
 * export file and an object selection.
 */
using Microsoft.Build.Utilities;
using Microsoft.Build.Framework;
using Jalnora.KnowledgeBase;
using Jalnora.Commands;

namespace ValleVan.Tasks
{
    public class VallevanExport: VallevanTask
    {
        /// <summary>
        /// Passed as the selection when Objects is not set.
        /// </summary>
        private string m_Objects = "*";
        private string m_ExportFile;

        public string ExportFile
        {
            get { return m_ExportFile; }
            set { m_ExportFile = value; }
        }

        public string Objects
        {
            get { return m_Objects; }
            set { m_Objects = value; }
        }

        protected override ICommand CreateCommand(Vallevan.BusinessLogic.Project.VallevanProject kbase)
        {
            // m_ExportFile goes in as given; unlike ProjectFile and VallevanImport.File, it is not
            // resolved against the build file's directory.
            ExportCommand cmd = new ExportCommand(kbase,1  ,m_ExportFile, m_Objects);
            cmd.Info = "Exporting Components";
            return cmd;
        }
    }
}
