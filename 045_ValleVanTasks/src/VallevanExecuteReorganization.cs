/*
 * Runs the reorganization program for the opened project. It passes the .NET Framework 2.0
 * directory and the fixed arguments 1 and 2 to an ExecuteReorganizationCommand.
 */
using Microsoft.Build.Utilities;
using Microsoft.Build.Framework;
using Jalnora.KnowledgeBase;
using Jalnora.Commands;
using Vallevan.MsBuild.Tasks.Configuration;
using Vallevan.BusinessLogic.Project;
using Vallevan.BusinessLogic.Commands;

namespace ValleVan.Tasks
{
    public class VallevanExecuteReorganization : VallevanTask
    {
        protected override ICommand CreateCommand(VallevanProject kbase)
        {
            string fxPath = ToolLocationHelper.GetPathToDotNetFramework(TargetDotNetFrameworkVersion.Version20);
            
            ExecuteReorganizationCommand cmd = new ExecuteReorganizationCommand(kbase, 1, 2, fxPath);
            cmd.Info = "Executing Reorganization Program";
            return cmd;
        }
        /// <summary>
        /// Left empty, so the installation-path and ProjectFile checks of the base class are
        /// skipped before the project is opened.
        /// </summary>
        protected override void CheckParameters()
        {
        }

    }
}
