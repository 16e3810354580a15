/*
 * Finds fill methods on a data adapter type by reflection and pairs each with its paged fill
 * method and record-count method that share the same name suffix. For example, "FillByCustomer"
 * has the suffix "ByCustomer", so it is paired with "FillPageByCustomer" and
 * "GetRecordCountByCustomer". The parameter list the caller supplies is the fill method's
 * parameters without the first one, which receives the data set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace Vallevan.Web.DataSource
{
    /// <summary>
    /// One discovered fill method: its name, the reflected fill, paged fill and record-count
    /// members, and the parameters the caller supplies.
    /// </summary>
    public class FillMethod
    {
        private string m_Name;
        private MemberInfo m_FillMethod;
        private MemberInfo m_FillPageMethod;
        private MemberInfo m_GetRecordCountMethod;
        /// <summary>
        /// Starts as an empty array, so Parameters is never null unless it is set to null.
        /// </summary>
        private ParameterInfo[] m_Parameters = new ParameterInfo[0];

        public string Name { get { return m_Name; } set { m_Name = value; } }
        public MemberInfo Fill { get { return m_FillMethod; } set { m_FillMethod = value; } }
        public MemberInfo FillPage { get { return m_FillPageMethod; } set { m_FillPageMethod = value; } }
        public MemberInfo GetRecordCount { get { return m_GetRecordCountMethod; } set { m_GetRecordCountMethod = value; } }
        public ParameterInfo[] Parameters { get { return m_Parameters; } set { m_Parameters = value; } }

        /// <summary>
        /// Compares this name with the name of the other entry's Fill member; CreateFillMethods
        /// relies on it through List.Contains to detect names already added.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is FillMethod)
                return this.m_Name == ((FillMethod)obj).Fill.Name;
            return base.Equals (obj);
        }

        public static FillMethod[] CreateFillMethods(Type dataAdapterType, DataSet parameterDataSet)
        {

            MethodInfo[] methods = dataAdapterType.GetMethods(BindingFlags.Public | BindingFlags.Instance);
            List<FillMethod> fillMethods = new List<FillMethod>();
            foreach (MethodInfo method in methods)
            {
                // Accepts names that start with "Fill" but not "FillPage", and excludes
                // FillSchema.
                if (!method.Name.StartsWith("FillPage") && method.Name.StartsWith("Fill") && method.Name != "FillSchema")
                {
                    ParameterInfo[] parameters = method.GetParameters();
                    // A plain "Fill" is kept only if GetRecordCount exists, takes one fewer
                    // parameter than this overload, and this overload's first parameter is not
                    // DataSet.
                    if (method.Name == "Fill")
                    {
                        MethodInfo getRecordCount = dataAdapterType.GetMethod("GetRecordCount");
                        if (getRecordCount == null || getRecordCount.GetParameters().Length != parameters.Length - 1 || parameters[0].ParameterType == typeof(DataSet))
                            continue;
                    }
                    FillMethod fillMethod = new FillMethod();
                    // For a data-provider parameter set, each name is stored once, using its
                    // overload with the most parameters, and later overloads with that name are
                    // skipped. Otherwise every overload gets its own entry.
                    if (Util.IsDataProvider(parameterDataSet))
                    {
                        fillMethod.Fill = GetMethod(dataAdapterType, method.Name);
                        fillMethod.Name = method.Name;
                        if (fillMethods.Contains(fillMethod))
                            continue;
                    }
                    else
                    {
                        fillMethod.Fill = method;
                        fillMethod.Name = method.Name;
                    }
                    // Substring(4) removes "Fill" to get the suffix. FillPage is null if no method
                    // has that name.
                    fillMethod.FillPage = GetMethod(dataAdapterType, "FillPage" + method.Name.Substring(4, method.Name.Length - 4));
                    fillMethod.GetRecordCount = dataAdapterType.GetMethod("GetRecordCount" + method.Name.Substring(4, method.Name.Length - 4));
                    // Parameters come from the stored fill method, minus its leading data
                    // set argument.
                    fillMethod.Parameters = new ParameterInfo[((MethodInfo)fillMethod.Fill).GetParameters().Length - 1];
                    Array.Copy(((MethodInfo)fillMethod.Fill).GetParameters(), 1, fillMethod.Parameters, 0, fillMethod.Parameters.Length);
                    fillMethods.Add(fillMethod);
                }
            }
            return fillMethods.ToArray();
        }

        /// <summary>
        /// Returns the public instance method with this exact name that has the most parameters, or
        /// null if none exists. On a tie, the first one found is kept.
        /// </summary>
        private static MethodInfo GetMethod(Type type, string methodName)
        {
            List<MethodInfo> methods = new List<MethodInfo>();
            foreach ( MethodInfo methodInfo in type.GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                if (methodInfo.Name == methodName)
                    methods.Add(methodInfo);
            }
            MethodInfo selectedMethod = null;
            foreach (MethodInfo tableAdapterMethodInfo in methods)
            {
                if (selectedMethod == null || tableAdapterMethodInfo.GetParameters().Length > selectedMethod.GetParameters().Length)
                    selectedMethod = tableAdapterMethodInfo;
            }
            return selectedMethod;
        }
    }
}
