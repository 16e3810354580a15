/*
 * Records a call that threw: the exception's full type name goes to the base class and only its
 * message is kept here, and the call works on no data table.
 */
using System;

namespace Vallevan.ActionLogger
{
    /// <summary>
    /// A recorded call that threw before it gave any data back.
    /// </summary>
    [Serializable()]
    public class ExceptionInformation : ActionInformation
    {
        private string m_Message = "";

        public ExceptionInformation()
        {
        }

        /// <summary>
        /// Because ExceptionType is filled here, Description ends in " throws " and that type name.
        /// </summary>
        public ExceptionInformation(string className, string methodName, string[] parameterNames, object[] parameters, Exception exception)
            : base(className, methodName, parameterNames, parameters, exception.GetType().FullName)
        {
            m_Message = exception.Message;
        }

        public string Message
        {
            get { return m_Message; }
            set { m_Message = value; }
        }

        /// <summary>
        /// Empty means no table, as the call gave no data set back.
        /// </summary>
        public override string GetActionDataTable()
        {
            return "";
        }
    }
}
