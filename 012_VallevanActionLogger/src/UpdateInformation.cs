/*
 * Records an Update call with plain copies of the data set sent in and the one left afterwards.
 * The call's table is taken from the set sent in.
 */
using System;
using System.Data;

namespace Vallevan.ActionLogger
{
    /// <summary>
    /// A recorded Update: the data set sent in and the data set it left.
    /// </summary>
    [Serializable()]
    public class UpdateInformation : ActionInformation
    {
        private DataSet m_DataSetIn;
        private DataSet m_DataSetOut;

        public UpdateInformation()
        {
        }

        public UpdateInformation(string className, DataSet dataSetIn, DataSet dataSetOut)
            : this(className, dataSetIn, dataSetOut, "")
        {
        }

        /// <summary>
        /// Method name is fixed to Update with no parameters, so Description reads like
        /// "Class.Update()".
        /// </summary>
        public UpdateInformation(string className, DataSet dataSetIn, DataSet dataSetOut, string exceptionType)
            : base(className, "Update", new string[0], new object[0], exceptionType)
        {
            // Each set is detached separately, so the in copy keeps the row states as sent and the
            // out copy those after the call.
            m_DataSetIn = Detach(dataSetIn);
            m_DataSetOut = Detach(dataSetOut);
        }

        public DataSet DataSetIn
        {
            get { return m_DataSetIn; }
            set { m_DataSetIn = value; }
        }

        public DataSet DataSetOut
        {
            get { return m_DataSetOut; }
            set { m_DataSetOut = value; }
        }

        public override string GetActionDataTable()
        {
            // The table comes from the input set, not the returned one.
            return Util.GetRootDataTable(m_DataSetIn).TableName;
        }
    }
}
