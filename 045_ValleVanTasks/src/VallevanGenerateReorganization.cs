/*
 * Produces the reorganization program between two models, passing the From and To properties to a
 * GenerateReorganizationCommand.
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
    public class VallevanGenerateReorganization: VallevanTask
    {
        protected override ICommand CreateCommand(VallevanProject kbase)
        {
            GenerateReorganizationCommand cmd = new GenerateReorganizationCommand(kbase, from, to);
            cmd.Info =  "Generating Reorganization program";
            return cmd;
        }

        /// <summary>
        /// Defaults 1 and 2 (see to below) are used unless the build sets From or To.
        /// </summary>
        private int from = 1;

        public int From
        {
            get { return from; }
            set { from = value; }
        }

        public int To
        {
            get { return to; }
            set { to = value; }
        }

        private int to = 2;
    }
}
