/*
 * Chains three child commands for one pair of models: generating the database model, compiling and
 * running the reorganization program, and copying the model. Only the reorganization step has its
 * progress messages relayed, and the kind it reports is kept unchanged.
 */
using System.Runtime.InteropServices;
using Jalnora.Commands;
using Vallevan.BusinessLogic.Project;

namespace Vallevan.BusinessLogic.Commands
{
    [ComVisible(true)]
    public class CreateDatabaseCommand : CompositeCommand
    {
        string m_Framework;

        /// <summary>
        /// The from and to ids are passed unchanged to all three children, so every step works on
        /// the same model pair.
        /// </summary>
        public CreateDatabaseCommand(VallevanProject project, int from, int to, string frameworkDir)
            : base(project)
        {
            GenerateDataBaseCommand generateDBModel = new GenerateDataBaseCommand(project, from, to);
            generateDBModel.AutoClose = false;
            Add(generateDBModel);

            ExecuteReorganizationCommand executeReorganization = new ExecuteReorganizationCommand(project, from, to, frameworkDir);
            executeReorganization.AutoClose = false;
            executeReorganization.NewMessage += new SpecifyEventHandler(execReorg_NewMessage);
            Add(executeReorganization);

            // This child is the only one whose AutoClose is not set here.
            CopyModelCommand copyDBModel = new CopyModelCommand(project, from, to);
            Add(copyDBModel);
        }


        public string FrameworkDirectory { set { m_Framework = value; } }

        private void execReorg_NewMessage(int kind, string message)
        {
            OnMessage(kind, message);
        }
    }
}
