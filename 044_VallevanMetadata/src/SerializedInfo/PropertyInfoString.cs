/*
 * Copies a property's name and full type name into a serializable object, either one at a time
 * through the constructor or for a whole array through the static factory.
 */
using System;

namespace Vallevan.Metadata.SerializedInfo
{
    [Serializable]
    public class PropertyInfoString
    {
        private string name = null;
        private string typeString = null;

        /// <summary>
        /// The result keeps the input order, with one entry per property; an empty input array
        /// gives an empty result array.
        /// </summary>
        public static PropertyInfoString[] GetPropertyInfoString(System.Reflection.PropertyInfo[] infoList)
        {
            System.Collections.ArrayList resultado = new System.Collections.ArrayList();
            foreach (System.Reflection.PropertyInfo info in infoList)
            {
                resultado.Add(new PropertyInfoString(info));
            }
            return (PropertyInfoString[])resultado.ToArray(typeof(PropertyInfoString));
        }

        public PropertyInfoString(System.Reflection.PropertyInfo info)
		{
            this.name = info.Name;
            this.typeString = info.PropertyType.FullName;
		}

        public string Name { get { return name; } }
        public string TypeString { get { return typeString; } }
    }
}
