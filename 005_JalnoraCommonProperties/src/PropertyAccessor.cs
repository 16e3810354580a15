using System.ComponentModel;

namespace Jalnora.Common.Properties
{
    /// <summary>
    /// Reads a property of any object by name through its type descriptor, so bags that describe
    /// their own properties are read the same way as plain objects.
    /// </summary>
    public static class PropertyAccessor
    {
        /// <summary>
        /// Null when the object is null or has no property of that name.
        /// </summary>
        public static PropertyDescriptor GetDescriptor(object component, string propertyName)
        {
            if (component == null)
                return null;
            return TypeDescriptor.GetProperties(component)[propertyName];
        }

        public static object GetValue(object component, string propertyName)
        {
            PropertyDescriptor descriptor = GetDescriptor(component, propertyName);
            if (descriptor == null)
                return null;
            return descriptor.GetValue(component);
        }

        /// <summary>
        /// The value as its converter writes it; null when there is no such property or value.
        /// </summary>
        public static string GetPropertyValue(object component, string propertyName)
        {
            PropertyDescriptor descriptor = GetDescriptor(component, propertyName);
            if (descriptor == null)
                return null;
            object value = descriptor.GetValue(component);
            if (value == null)
                return null;
            return descriptor.Converter.ConvertToString(value);
        }
    }
}
