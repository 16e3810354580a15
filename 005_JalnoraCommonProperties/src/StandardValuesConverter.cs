/*
 * A TypeConverter that hands standard-value and string-conversion questions to the
 * PropertyManager.PropertySpecDescriptor found in the context. When the context carries no such
 * descriptor, it falls back to TypeConverter's own behaviour. StandardValuesStore keeps two
 * parallel ArrayLists, one of values and one of display names, filled through AddStandardValue.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Globalization;

namespace Jalnora.Common.Properties
{
    #region [Class: StandardValuesConverter]
    public class StandardValuesConverter : TypeConverter
    {
        public StandardValuesConverter()
        { }

        /// <summary>
        /// Returns null when the context is null or its descriptor is of any other type; every
        /// override below then uses the base behaviour.
        /// </summary>
        protected PropertyManager.PropertySpecDescriptor GetSpecDescriptor(ITypeDescriptorContext context)
        {
            if (context != null && context.PropertyDescriptor is PropertyManager.PropertySpecDescriptor)
                return context.PropertyDescriptor as PropertyManager.PropertySpecDescriptor;
            return null;
        }

        #region TypeConverter Members

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            PropertyManager.PropertySpecDescriptor sd = GetSpecDescriptor(context);
            
            if (sd != null)
            {
                return sd.GetStandardValuesSupported(context);
            }
            
            return base.GetStandardValuesSupported(context); 
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            PropertyManager.PropertySpecDescriptor sd = GetSpecDescriptor(context);
			
            if (sd != null)
			{
				return sd.GetStandardValues(context);
			}

            return base.GetStandardValues(context);
        }

        /// <summary>
        /// Exclusive whenever values are supported, so a property with standard values accepts only
        /// entries from the list.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return GetStandardValuesSupported(context);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            PropertyManager.PropertySpecDescriptor sd = GetSpecDescriptor(context);
            // String conversion is offered only when the descriptor supports standard values;
            // other source types go to the base converter.
            if (sd != null && sourceType == typeof(string))
            {
                return sd.GetStandardValuesSupported(context);
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            PropertyManager.PropertySpecDescriptor sd = GetSpecDescriptor(context);
            if (sd != null && destinationType == typeof(string))
            {
                return sd.GetStandardValuesSupported(context);
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            PropertyManager.PropertySpecDescriptor sd = GetSpecDescriptor(context);
            // The value must not be null here, because its type is read before the comparison with
            // string.
            if (sd != null && value.GetType() == typeof(string))
            {
                return sd.ConvertFromString(context, culture, (string)value);
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            PropertyManager.PropertySpecDescriptor sd = GetSpecDescriptor(context);
            // Only conversion to string goes to the descriptor; other target types use the base
            // converter.
            if (sd != null && destinationType == typeof(string))
            {
                return sd.ConvertToString(context, culture, value);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        #endregion
    }
    #endregion

    #region [Class: StandardValuesStore]
    public class StandardValuesStore
    {
        private ArrayList m_values;
        private ArrayList m_names;

        public StandardValuesStore()
        {
            this.m_values = new ArrayList();
            this.m_names = new ArrayList();
        }

        /// <summary>
        /// Uses the lists passed in as they are, so the caller must keep values and names at
        /// matching positions.
        /// </summary>
        public StandardValuesStore(ArrayList values, ArrayList names)
        {
            this.m_values = values;
            this.m_names = names;
        }
        
        public ArrayList Values
        {
            get { return m_values; }
        }
        
        public ArrayList Names
        {
            get { return m_names; }
        }
        
        /// <summary>
        /// Skips the pair if either the value or the name is already present, so both lists stay
        /// the same length. For example, after adding (1, "One"), both (1, "Uno") and (2, "One")
        /// are ignored. Contains compares with Equals.
        /// </summary>
        public void AddStandardValue(object value, string name)
        {
            if (!m_values.Contains(value) && !m_names.Contains(name))
            {
                this.m_values.Add(value);
                this.m_names.Add(name);
            }
        }
    }

    #endregion
}
