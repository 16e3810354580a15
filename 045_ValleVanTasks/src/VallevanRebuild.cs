/*
 * Rebuilds the generated code like VallevanBuild, but with the rebuild flag set, and publishes the
 * resulting projects. After the command runs, OnAfterDo reads the result list on the project that
 * the base class opened. It copies the project paths into two MSBuild output properties that later
 * targets can use.
 */
using System.Collections.Generic;
using Microsoft.Build.Utilities;
using Microsoft.Build.Framework;
using Jalnora.KnowledgeBase;
using Jalnora.Commands;
using Vallevan.MsBuild.Tasks.Configuration;
using Vallevan.BusinessLogic.Project;
using Vallevan.BusinessLogic.Commands;
using Vallevan.Utils;
using Vallevan.BusinessLogic.Objects;
using System.Collections;
using System.Diagnostics;

namespace ValleVan.Tasks
{
    public class VallevanRebuild : VallevanTask
    {
        /// <summary>
        /// Stay null until OnAfterDo finds results, so an empty result list leaves both outputs
        /// unset.
        /// </summary>
        private string m_OutputProject, m_DataSetProject;
        private int m_VisualStudioVersion = 2008;
        private bool m_ReorganizeIfNeeded = true;
        private string m_ActiveConfiguration = "Debug";
        

        [Output]
        public string OutputProject
        {
            get { return m_OutputProject;  }
            set { m_OutputProject = value; }
        }

        [Output]
        public string DataSetProject
        {
            get { return m_DataSetProject; }
            set { m_DataSetProject = value; }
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
                // Also sets PathResolver.VisualStudioVersion, which is static, so the value
                // carries over to every later use of PathResolver in the same process.
                PathResolver.VisualStudioVersion = value;
            }
        }

        public string ActiveConfiguration
        {
            get { return m_ActiveConfiguration; }
            set { m_ActiveConfiguration = value; }
        }

        protected override ICommand CreateCommand(VallevanProject kbase)
        {
            string fxPath = ToolLocationHelper.GetPathToDotNetFramework(TargetDotNetFrameworkVersion.Version20);
            
            // The fifth argument is true here, unlike VallevanBuild, which is what makes this a
            // rebuild.
            BuildCommand cmd = new BuildCommand(kbase, ReorganizeIfNeeded, fxPath, m_ActiveConfiguration, true, true);
            cmd.AutoClose = true;
            cmd.Info = "Rebuilding Project";
            return cmd;
        }

        protected override void OnAfterDo()
        {
            // m_VallevanProject is set by the base GetKnowledgeBase before the command runs. The
            // items are taken to be ProjectOutput; any other item makes the as-cast yield null and
            // the ProjectPath read throws.
            IList projects = m_VallevanProject.ResultProjects;
            // With two or more results, index 0 is the dataset project and index 1 the output
            // project, and items beyond that are ignored. With exactly one result, only
            // OutputProject is set and DataSetProject keeps its earlier value.
            if (projects.Count > 1)
            {
                m_OutputProject = (projects[1] as ProjectOutput).ProjectPath;
                m_DataSetProject = (projects[0] as ProjectOutput).ProjectPath;
            }
            if (projects.Count == 1)
            {
                m_OutputProject = (projects[0] as ProjectOutput).ProjectPath;
            }
            base.OnAfterDo();
        }

    }
}
