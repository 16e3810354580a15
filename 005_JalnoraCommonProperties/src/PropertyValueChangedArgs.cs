/*
 * Event data for property changes. PropertyValueChangedArgs reports a value after it was stored or
 * reset, together with the affected dependants. AboutPropertyValueChangeArgs is raised before a
 * change, and handlers can set its Cancel flag to veto the change. PropertySpecEventArgs pairs a
 * PropertySpec with a value and a default flag.
 */
using System;
using System.ComponentModel;

namespace Jalnora.Common.Properties
{
    public class PropertyValueChangedArgs
    {
        public string Name;
        public object Value;

        /// <summary>
        /// Null when the two-argument constructor is used; PropertyManager always passes the
        /// dependant list.
        /// </summary>
        public string[] PropertiesAffected = null;

        public PropertyValueChangedArgs(string name, object value)
            : this(name, value, null)
        {
        }

        public PropertyValueChangedArgs(string name, object value, string[] propsAffected)
        {
            this.Name = name;
            this.Value = value;
            this.PropertiesAffected = propsAffected;
        }
    }

    /// <summary>
    /// Cancel is inherited from CancelEventArgs; PropertyManager reads it once every handler has
    /// run and skips the change when it is true.
    /// </summary>
    public class AboutPropertyValueChangeArgs : CancelEventArgs
    {
        public string Name;
        public object NewValue;
        public object CurrentValue;
        public string Category;

        public AboutPropertyValueChangeArgs(string name, object currentValue, object newValue, string category)
        {
            this.Name = name;
            this.CurrentValue = currentValue;
            this.NewValue = newValue;
            this.Category = category;
        }
    }

    /// <summary>
    /// Value and IsDefault are settable, so handlers can change them after construction.
    /// </summary>
    public class PropertySpecEventArgs : EventArgs
    {
        private PropertySpec property;
        private object val;
        private bool isDefault;

        public PropertySpecEventArgs(PropertySpec property, object val)
            : this(property, val, false)
        {
        }

        /// <summary>
        /// Used when only the default flag matters; the value is left null.
        /// </summary>
        public PropertySpecEventArgs(PropertySpec property, bool isDefault)
            : this(property, null, isDefault)
        {
        }

        public PropertySpecEventArgs(PropertySpec property, object val, bool isDefault)
        {
            this.property = property;
            this.val = val;
            this.isDefault = isDefault;
        }

        public PropertySpec Property { get { return property; } }
        public object Value { get { return val; } set { val = value; } }
        public bool IsDefault { get { return isDefault; } set { isDefault = value; } }
    }
}
