/*
 * Records a call that returned a count, keeping only the number; it works on no data table, so the
 * table name is empty.
 */
using System;

namespace Vallevan.ActionLogger
{
    /// <summary>
    /// A recorded GetRecordCount call and the count it returned.
    /// </summary>
    [Serializable()]
    public class GetRecordCountInformation : ActionInformation
    {
        private int m_RecordCount;

        public GetRecordCountInformation()
        {
        }

        /// <summary>
        /// This constructor always passes an empty exception type, so Description never shows a
        /// throws part for it.
        /// </summary>
        public GetRecordCountInformation(string className, string methodName, string[] parameterNames, object[] parameters, int recordCount)
            : base(className, methodName, parameterNames, parameters, "")
        {
            m_RecordCount = recordCount;
        }

        public int RecordCount
        {
            get { return m_RecordCount; }
            set { m_RecordCount = value; }
        }

        public override string GetActionDataTable()
        {
            return "";
        }
    }
}
