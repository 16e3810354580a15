/*
 * Copies a reflected method parameter's type name, name and enum flag into a serializable object,
 * so the data can be stored or passed on without holding the reflection object.
 */
using System;
using System.Reflection;

namespace Vallevan.Metadata.SerializedInfo
{
    [Serializable]
	public class ParameterInfoString
	{
        private string parameterType = null;
        private string name = null;
        private bool isEnum = false;

        public ParameterInfoString(ParameterInfo info)
		{
            this.parameterType = info.ParameterType.FullName;
            this.name = info.Name;
            this.isEnum = info.ParameterType.IsEnum;
		}

        public string ParameterType { get { return this.parameterType; } }
        public string Name { get { return this.name; } }
        public bool IsEnum { get { return this.isEnum; } }

        /// <summary>
        /// Capitalizes only the first character, for example "count" gives "Count"; an empty name
        /// makes Substring throw, and a null name throws as well.
        /// </summary>
        public string NameUppercase { get { return this.name.Substring(0,1).ToUpper()+this.name.Substring(1); } }

	}
}
