/*
 * Produces the create-database program for the opened project by running a GenerateDataBaseCommand
 * with the fixed arguments 1 and 2.
 */
using Microsoft.Build.Utilities;
using Microsoft.Build.Framework;
using Jalnora.KnowledgeBase;
using Jalnora.Commands;
using Vallevan.MsBuild.Tasks.Configuration;
using Vallevan.BusinessLogic.Project;

namespace ValleVan.Tasks
{
    public class VallevanGenerateDatabase : VallevanTask
    {
        protected override ICommand CreateCommand(VallevanProject kbase)
        {
            GenerateDataBaseCommand cmd = new GenerateDataBaseCommand(kbase, 1, 2);
            cmd.Info = "Generating Create Database program";
            return cmd;
        }

    }
}
