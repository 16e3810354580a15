/*
 * Updates the working model by running a CopyModelCommand with models 1 and 2 on the opened
 * project.
 */
using System;
using Microsoft.Build.Utilities;
using Microsoft.Build.Framework;
using Jalnora.KnowledgeBase;
using Jalnora.Commands;
using Vallevan.BusinessLogic.Project;


namespace ValleVan.Tasks
{
    public class VallevanUpdateWorkingVersion: VallevanTask
    {
        protected override ICommand CreateCommand(VallevanProject kbase)
        {
            CopyModelCommand cmd = new CopyModelCommand(kbase, 1,  2);
            cmd.Info = "Updating Working Version";
            return cmd;
        }
    }
}
