/*
 * Turns reflected methods into serializable records of name, parameter wrappers and return type
 * full name. The static helpers convert a MethodInfo array in order, optionally keeping only the
 * methods a filter includes, and always return an array, which is empty when nothing passes.
 */
using System;
using System.Reflection;
using System.Collections;
using Vallevan.Metadata.Filters;

namespace Vallevan.Metadata.SerializedInfo
{
	[Serializable]
	public class MethodInfoString
	{
		private string name;
		private ParameterInfoString[] parameterInfoString;
		private string returnType;

		/// <summary>
		/// Each parameter is wrapped in a ParameterInfoString in declaration order, so positions
		/// line up with the method's signature.
		/// </summary>
		public MethodInfoString(MethodInfo info)
		{
			this.name = info.Name;
			this.parameterInfoString = new ParameterInfoString[info.GetParameters().Length];
			ParameterInfo[] pi = info.GetParameters();
			for (int i = 0; i < pi.Length; i++)
			{
				this.parameterInfoString[i] = new ParameterInfoString(pi[i]);
			}
			if (info.ReturnType != null)
			{
				this.returnType = info.ReturnType.FullName;
			}
		}

		/// <summary>
		/// Calls filter.Include once per method, and only methods it approves are wrapped.
		/// </summary>
		public static MethodInfoString[] GetMethodInfoString(MethodInfo[] infoList, IMethodFilter filter)
		{
			ArrayList methodInfoStrings = new ArrayList();
			foreach (MethodInfo mi in infoList)
			{
				if (filter.Include(mi))
				{
					methodInfoStrings.Add(new MethodInfoString(mi));
				}
			}
			return (MethodInfoString[])methodInfoStrings.ToArray(typeof(MethodInfoString));
		}

		public static MethodInfoString[] GetMethodInfoString(MethodInfo[] infoList)
		{
			ArrayList methodInfoStrings = new ArrayList();
			foreach (MethodInfo mi in infoList)
			{
				methodInfoStrings.Add(new MethodInfoString(mi));
			}
			return (MethodInfoString[])methodInfoStrings.ToArray(typeof(MethodInfoString));
		}

		public string Name
		{
			get
			{
				return name;
			}
		}

		public ParameterInfoString[] ParameterInfo
		{
			get
			{
				return parameterInfoString;
			}
		}

        /// <summary>
        /// Builds a new array on each read, without parameters named exactly "dataSet"
        /// (case-sensitive), so the remaining parameters can be compared with key lists by
        /// position.
        /// </summary>
        public ParameterInfoString[] ParameterInfoWithOutDataSet
        {
            get
            {
                ArrayList parameters = new ArrayList();
                foreach (ParameterInfoString pi in this.parameterInfoString)
                {
                    if (pi.Name != "dataSet")
                    {
                        parameters.Add(pi);
                    }
                }
                return (ParameterInfoString[])parameters.ToArray(typeof(ParameterInfoString));
            }
        }

        public string ReturnType
        {
            get
            {
                return this.returnType;
            }
        }
	}
}
