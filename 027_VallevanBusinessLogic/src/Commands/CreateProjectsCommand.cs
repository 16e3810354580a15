/*
 * Adapts output-project creation to the ICommand interface. Do builds a ProjectManager for the
 * stored project and returns the result of creating the output projects for the configuration
 * given at construction. Info is only stored for callers and is never read here.
 */
using Jalnora.Commands;
using Jalnora.KnowledgeBase;
using Vallevan.BusinessLogic.Project;


namespace Vallevan.BusinessLogic.Commands
{
    public class CreateProjectsCommand: ICommand
    {
        private VallevanProject m_Project;
        private string m_Info;
        private string m_activeConfiguration; 

        public CreateProjectsCommand(VallevanProject kb, string activeConfiguration)
        {
            m_Project = kb;
            m_activeConfiguration = activeConfiguration;
        }

        public bool Do()
        {
            ProjectManager projManager = new ProjectManager(m_Project);
            return projManager.CreateOutputProjects(m_activeConfiguration);
        }

        public string Info { get { return m_Info; } set { m_Info = value; } }
        
    }
}
