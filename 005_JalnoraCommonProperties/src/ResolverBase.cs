using System;
using System.ComponentModel;

namespace Jalnora.Common.Properties
{
    #region [node: ResolverBase]
    /// <summary>
    /// This class is the base for all descendemt resolver
    /// </summary>
    public class ResolverBase
    {
        // Property Bag to be used for Resolver classes
        protected IPropertyBag b_propertyBag;

        // Property Name
        protected string b_propertyName;

        /// <summary>
        /// Compare two object values.
        /// </summary>
        /// <param name="value1">First object to compare.</param>
        /// <param name="value">Second object to compare.</param>
        /// <returns>Zero if two objects are equals</returns>
        protected int Compare(object value1, object value)
        {
            // Only equality is meaningful. 0 means equal; any other outcome, including exactly one
            // null, returns -1 and never 1.
            if (value1 == null && value == null)
                return 0;

            if (value1 == null || value == null)
                return -1;

            // Booleans match the strings "-1" (true) and "0" (false). Compare(true, "-1") is 0 and
            // Compare(false, "-1") is -1; other strings fall through to the converter.
            if (value1 is bool &&
                (value.Equals("0")
                || value.Equals("-1"))
                )
            {
                bool yValue = value.Equals("-1");
                if ((bool)value1 != yValue)
                    return -1;

                return 0;
            }

            // The second value is converted to the first value's type. Compare(5, "5") uses the
            // Int32 converter and returns 0; a source type the converter rejects gives -1.
            if (value1.GetType() == value.GetType())
                return value1.Equals(value) ? 0 : -1;

            TypeConverter converter = TypeDescriptor.GetConverter(value1);

            if (converter.CanConvertFrom(value.GetType()))
            {
                if (!value1.Equals(converter.ConvertFrom(value)))
                    return -1;

                return 0;
            }
            return -1;
        }

        /// <summary>
        /// Compare a property value of the property bag with an outer value.
        /// </summary>
        /// <param name="propName">The name of the property to be compared.</param>
        /// <param name="value">The outer object to compare.</param>
        /// <returns>Zero if two objects are equals</returns>
        protected int Compare(string propName, object value)
        {
            // Reads from b_propertyBag, which the derived resolver must set before this is called.
            object value1 = b_propertyBag.GetPropertyValue(propName);

            return Compare(value1, value);
        }

        /// <summary>
        /// Get a specify value from a list of <see cref="ValuesItem">values</see>
        /// </summary>
        /// <param name="items">A list of <see cref="ValuesItem">values</see></param>
        /// <param name="name">Specified value searched</param>
        /// <returns>The searched value or null.</returns>
        protected object GetValue(ValuesItem[] items, string name)
        {
            // The first item whose Name matches exactly wins; null when none does.
            foreach (ValuesItem item in items)
            {
                if (item.Name.CompareTo(name) == 0)
                    return item.Value;
            }

            return null;
        }

        /// <summary>
        /// Get <see cref="ValuesItem.Name">Name</see> from a specific
        /// <see cref="ValuesItem.Value">Value</see>.
        /// </summary>
        /// <param name="items">The list of values.</param>
        /// <param name="value">Specific value.</param>
        /// <returns>The Name of the searched value, or a default Name.</returns>
        protected string GetName(ValuesItem[] items, object value)
        {
            foreach (ValuesItem item in items)
            {
                // Matching uses the item value's Equals, so types must agree: a boxed int 1 does
                // not match a long 1.
                if (item.Value.Equals(value))
                    return item.Name;
            }

            return "(Unknown)";
        }
    }
    #endregion
}
