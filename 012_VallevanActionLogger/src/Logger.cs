/*
 * Forwards logged actions to whichever test definition is current, reached through the static
 * Instance.
 */
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Collections;

namespace Vallevan.ActionLogger
{
	public class Logger
	{
		private ArrayList m_Log = new ArrayList();
		public static Logger Instance = new Logger();
        private static TestDefinition m_CurrentTestDefinition;

        public Logger()
		{
		}

        public static TestDefinition CurrentTestDefinition
        {
            get
            {
                return m_CurrentTestDefinition;
            }
            set
            {
                m_CurrentTestDefinition = value;
            }
        }

        /// <summary>
        /// CurrentTestDefinition is static and must be set before this is called. Log stores
        /// nothing itself and only delegates to that definition.
        /// </summary>
        public void Log(ActionInformation logInformation)
        {
            m_CurrentTestDefinition.Log(logInformation);
        }

    }
}
