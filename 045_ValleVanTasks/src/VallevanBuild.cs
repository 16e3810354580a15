using System.Collections.Generic;
using Microsoft.Build.Utilities;
using Microsoft.Build.Framework;
using Jalnora.KnowledgeBase;
using Jalnora.Commands;
using Vallevan.MsBuild.Tasks.Configuration;
using Vallevan.BusinessLogic.Project;
using Vallevan.BusinessLogic.Commands;
using Vallevan.Utils;
using System.Collections;

namespace ValleVan.Tasks
{
    /// <summary>
    /// Incremental build of the generated code; VallevanRebuild differs only in the rebuild flag
    /// passed to the command and in publishing the resulting project paths.
    /// </summary>
    public class VallevanBuild: VallevanTask
    {
        private int m_VisualStudioVersion = 2008;
        private bool m_ReorganizeIfNeeded = true;
        private string m_ActiveConfiguration = "Debug";

        public string ActiveConfiguration
        {
            get { return m_ActiveConfiguration; }
            set { m_ActiveConfiguration = value; }
        }

        public bool ReorganizeIfNeeded
        {
            get { return m_ReorganizeIfNeeded; }
            set { m_ReorganizeIfNeeded = value; }
        }

        public int VisualStudioVersion
        {
            get { return m_VisualStudioVersion; }
            set
            {
                m_VisualStudioVersion = value;
                // The version is also pushed to the shared PathResolver, so it affects every later
                // task in the same process, not only this one.
                PathResolver.VisualStudioVersion = value;
            }
        }

        protected override ICommand CreateCommand(VallevanProject kbase)
        {
            // The .NET Framework 2.0 folder is handed to the command for compiling the generated
            // code.
            string fxPath = ToolLocationHelper.GetPathToDotNetFramework(TargetDotNetFrameworkVersion.Version20);
            
            BuildCommand cmd = new BuildCommand(kbase, ReorganizeIfNeeded, fxPath, m_ActiveConfiguration, false, true);
            cmd.AutoClose = true;
            cmd.Info = "Building Project";
            return cmd;
        }

        protected override void OnAfterDo()
        {
            // The project count is read here but not published; VallevanRebuild exposes the paths
            // instead.
            IList projects = m_VallevanProject.ResultProjects;
            int count = projects.Count;

            base.OnAfterDo();
        }
    }
}
