using System;
using System.Data;
using System.Xml.Serialization;

namespace Vallevan.ActionLogger
{
    /// <summary>
    /// One recorded call to a data adapter: which class and method, with which arguments (the
    /// data set argument left out), and the exception it threw, if any.
    /// </summary>
    [Serializable()]
    [XmlInclude(typeof(UpdateInformation)), XmlInclude(typeof(FillInformation)), XmlInclude(typeof(GetRecordCountInformation)), XmlInclude(typeof(ExceptionInformation))]
    public abstract class ActionInformation
    {
        private string m_ClassName = "";
        private string m_MethodName = "";
        private string[] m_ParameterNames = new string[0];
        private object[] m_Parameters = new object[0];
        private string m_ExceptionType = "";

        protected ActionInformation()
        {
        }

        protected ActionInformation(string className, string methodName, string[] parameterNames, object[] parameters, string exceptionType)
        {
            m_ClassName = className;
            m_MethodName = methodName;
            m_ParameterNames = parameterNames;
            m_Parameters = parameters;
            m_ExceptionType = exceptionType;
        }

        /// <summary>
        /// Data adapter class called.
        /// </summary>
        public string ClassName
        {
            get { return m_ClassName; }
            set { m_ClassName = value; }
        }

        public string MethodName
        {
            get { return m_MethodName; }
            set { m_MethodName = value; }
        }

        public string[] ParameterNames
        {
            get { return m_ParameterNames; }
            set { m_ParameterNames = value; }
        }

        public object[] Parameters
        {
            get { return m_Parameters; }
            set { m_Parameters = value; }
        }

        /// <summary>
        /// Full name of the exception the call threw; empty when it returned.
        /// </summary>
        public string ExceptionType
        {
            get { return m_ExceptionType; }
            set { m_ExceptionType = value; }
        }

        /// <summary>
        /// The call as text, e.g. "Shop.OrderDataAdapter.FillByCustomer(3)".
        /// </summary>
        [XmlIgnore]
        public virtual string Description
        {
            get
            {
                string description = m_ClassName + "." + m_MethodName + "(" + Util.GetParameterList(m_Parameters) + ")";
                if (m_ExceptionType.Length > 0)
                    description += " throws " + m_ExceptionType;
                return description;
            }
        }

        /// <summary>
        /// Name of the data table the call works on; empty when it works on none.
        /// </summary>
        public abstract string GetActionDataTable();

        /// <summary>
        /// The rows, with their states, in a plain DataSet: an action holds no type of the
        /// business framework, as a saved test holds none when loaded.
        /// </summary>
        protected static DataSet Detach(DataSet dataSet)
        {
            if (dataSet == null)
                return null;
            DataSet plain = new DataSet(dataSet.DataSetName);
            plain.Merge(dataSet);
            return plain;
        }
    }
}
