/*
 * Sets one named property of the project to a value in a chosen model through a
 * SetPropertyCommand, then logs the assignment at high importance.
 */
using System.Text;
using Microsoft.Build.Utilities;
using Microsoft.Build.Framework;
using Jalnora.KnowledgeBase;
using Jalnora.Commands;
using Vallevan.MsBuild.Tasks.Configuration;
using Vallevan.BusinessLogic.Project;
using Vallevan.BusinessLogic.Commands;

namespace ValleVan.Tasks
{
    public class VallevanSetProperty : VallevanTask
    {
        private string m_Name;
        private string m_Value;
        /// <summary>
        /// Defaults to model 2, the working model updated by VallevanUpdateWorkingVersion.
        /// </summary>
        private int model = 2;

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public int Model
        {
            get { return model; }
            set { model = value; }
        }


        public string Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }

        protected override ICommand CreateCommand(VallevanProject kbase)
        {
            // Name and Value are passed as given; nothing here checks them for null.
            Vallevan.BusinessLogic.Commands.SetPropertyCommand cmd = new Vallevan.BusinessLogic.Commands.SetPropertyCommand(kbase, Name, Value, model);
            cmd.Info = "Setting Property";
            return cmd;
        }

        /// <summary>
        /// Does not call the base OnAfterDo, which is empty, so nothing is skipped. For example,
        /// Name Timeout and Value 30 log "Property Timeout = 30".
        /// </summary>
        protected override void OnAfterDo()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("Property {0} = {1}", m_Name, m_Value);
            this.Log.LogMessage(MessageImportance.High, sb.ToString());
        }
    }
}
