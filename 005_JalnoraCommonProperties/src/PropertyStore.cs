using System.Collections;

namespace Jalnora.Common.Properties
{
    /// <summary>
    /// Stores correct values of properties
    /// </summary>
    public class PropertyStore : IPropertyBag
    {
        /// <summary>
        /// contains correct value of properties.
        /// <see cref="PropertyValue">PropertyValue</see>
        /// </summary>
        private Hashtable m_propValues;
        
        /// <summary>
        /// Create an empty table of values
        /// </summary>
        public PropertyStore()
        {
            // Keys are property names; each maps to a PropertyValue entry. An entry is created the
            // first time its property is set or reset.
            this.m_propValues = new Hashtable();
        }

        /// <summary>
        /// Helper method for getting the <see cref="PropertyValue" /> of a
        /// <see cref="PropertySpec">PropertySpec</see>
        /// </summary>
        /// <param name="propName">the name of the property</param>
        /// <returns>the <see cref="PropertyValue" /> of the requested property</returns>
        protected PropertyValue getPropertyValue(string propName)
        {
            // A name that was never set or reset has no entry. It reads as the shared
            // PropertyValue.DefaultValue, so Value is null and IsDefault is true. A null name
            // makes the Hashtable indexer throw.
            PropertyValue propValue = (PropertyValue)this.m_propValues[propName];
            if (null == propValue)
            {
                propValue = PropertyValue.DefaultValue;
            }
            return propValue;
        }

        /// <summary>
        /// Helper method for setting the Value of a
        /// <see cref="PropertySpec">PropertySpec</see>
        /// </summary>
        /// <param name="propName">the name of the property</param>
        /// <param name="value">the value to be set</param>
        protected void setPropertyValue(string propName, object value)
        {
            // A plain set always marks the property as non-default.
            this.setPropertyValue(propName, value, true);
        }

        /// <summary>
        /// Helper method for setting the Value of a
        /// <see cref="PropertySpec">PropertySpec</see>
        /// </summary>
        /// <param name="propName">the name of the property</param>
        /// <param name="value">the value to be set</param>
        /// <param name="clearDefault">if true, is not a default property value.</param>
        protected void setPropertyValue(string propName, object value, bool clearDefault)
        {
            // A new entry starts with IsDefault true. It keeps that flag when clearDefault is
            // false.
            PropertyValue propValue = (PropertyValue)this.m_propValues[propName];
            if (null == propValue)
            {
                propValue = new PropertyValue();
                this.m_propValues[propName] = propValue;
            }
            propValue.Value = value;
            // With clearDefault false the existing flag is left as it was, so a value can be
            // stored without changing whether the property counts as default.
            if (clearDefault)
            {
                propValue.IsDefault = false;
            }
        }

        /// <summary>
        /// Helper method for reseting the Value of a
        /// <see cref="PropertySpec">PropertySpec</see> to the default.
        /// </summary>
        /// <param name="propName">the name of the property</param>
        protected void resetPropertyValue(string propName)
        {
            PropertyValue propValue = (PropertyValue)this.m_propValues[propName];
            if (null == propValue)
            {
                propValue = new PropertyValue();
                this.m_propValues[propName] = propValue;
            }
            // Only the flag changes and the stored Value is kept. After a reset, GetPropertyValue
            // still returns the last value set.
            propValue.IsDefault = true;
        }

        #region IPropertyBag Members

        /// <summary>
        /// Return the property value for the
        /// <see cref="PropertySpec">PropertySpec</see> <c>propName</c>.
        /// </summary>
        /// <param name="propName">the name of the property</param>
        /// <returns>the <c>Value</c> of the requested property</returns>
        public object GetPropertyValue(string propName)
        {
            return this.getPropertyValue(propName).Value;
        }

        /// <summary>
        /// Store the property value for the <c>propName</c> into the PropertyBag.
        /// </summary>
        /// <param name="propName">the name of the property</param>
        /// <param name="value">the value to be set</param>
        public void SetPropertyValue(string propName, object value)
        {
            this.setPropertyValue(propName, value);
        }

        /// <summary>
        /// Check if a specific property has the default value
        /// <see cref="PropertySpec.Attributes">Default Attribution</see>
        /// </summary>
        /// <param name="propName">the name of the property</param>
        /// <returns>true if it has the default value, else false</returns>
        public bool IsPropertyDefault(string propName)
        {
            return this.getPropertyValue(propName).IsDefault;
        }

        /// <summary>
        /// Set the default value of <c>propName</c>.
        /// <seealso cref="IPropertyBag.SetPropertyValue" />
        /// <seealso cref="IPropertyBag.IsPropertyDefault" />
        /// </summary>
        /// <param name="propName">the name of the property</param>
        public void ResetProperty(string propName)
        {
            this.resetPropertyValue(propName);
        }

        /// <summary>
        /// Clear all <see cref="PropertyValue">property values</see>
        /// </summary>
        public void Reset()
        {
            // Drops every entry, so afterwards every name reads as null and default again.
            this.m_propValues.Clear();
        }

        #endregion
    }
}
