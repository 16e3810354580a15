/*
 * Records a Fill-style call with a plain copy of the data set it filled, and names the call's
 * table by that set's root table. The parameterless constructor lets XmlSerializer rebuild it when
 * a saved test is loaded.
 */
using System;
using System.Data;

namespace Vallevan.ActionLogger
{
    /// <summary>
    /// A recorded Fill or FillBy call and the data set it filled.
    /// </summary>
    [Serializable()]
    public class FillInformation : ActionInformation
    {
        private DataSet m_DataSetOut;

        public FillInformation()
        {
        }

        /// <summary>
        /// An empty exception type marks a call that returned, so Description has no throws part.
        /// </summary>
        public FillInformation(string className, string methodName, string[] parameterNames, object[] parameters, DataSet dataSetOut)
            : this(className, methodName, parameterNames, parameters, dataSetOut, "")
        {
        }

        public FillInformation(string className, string methodName, string[] parameterNames, object[] parameters, DataSet dataSetOut, string exceptionType)
            : base(className, methodName, parameterNames, parameters, exceptionType)
        {
            // Detach copies rows and their states into a plain DataSet; a null set stays null.
            m_DataSetOut = Detach(dataSetOut);
        }

        public DataSet DataSetOut
        {
            get { return m_DataSetOut; }
            set { m_DataSetOut = value; }
        }

        public override string GetActionDataTable()
        {
            // The table comes from the filled set, so it reflects the data returned.
            return Util.GetRootDataTable(m_DataSetOut).TableName;
        }
    }
}
