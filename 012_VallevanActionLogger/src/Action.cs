/*
 * Wraps one recorded ActionInformation as a serializable test step; the parameterless constructor
 * leaves it null so a serializer can set it through the property afterwards.
 */
using System;

namespace Vallevan.ActionLogger
{
    /// <summary>
    /// One step of a recorded test.
    /// </summary>
    [Serializable()]
    public class Action
    {
        private ActionInformation m_ActionInformation;

        public Action()
        {
        }

        public Action(ActionInformation actionInformation)
        {
            m_ActionInformation = actionInformation;
        }

        public ActionInformation ActionInformation
        {
            get { return m_ActionInformation; }
            set { m_ActionInformation = value; }
        }
    }
}
