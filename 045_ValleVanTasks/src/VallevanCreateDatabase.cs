/*
 * Creates the database for the opened project. CreateCommand looks up the .NET Framework 2.0
 * directory through ToolLocationHelper and passes it, with the fixed arguments 1 and 2, to a
 * CreateDatabaseCommand that the base task runs.
 */
using Jalnora.KnowledgeBase;
using Jalnora.Commands;
using Vallevan.MsBuild.Tasks.Configuration;
using Vallevan.BusinessLogic.Project;
using Vallevan.BusinessLogic.Commands;
using Microsoft.Build.Utilities;

namespace ValleVan.Tasks
{
    public class VallevanCreateDatabase : VallevanTask
    {
        protected override ICommand CreateCommand(VallevanProject kbase)
        {
            string fxPath = ToolLocationHelper.GetPathToDotNetFramework(TargetDotNetFrameworkVersion.Version20);
            
            CreateDatabaseCommand cmd = new CreateDatabaseCommand(kbase, 1, 2, fxPath);
            cmd.Info = "Creating Database";
            return cmd;
        }

    }
}
