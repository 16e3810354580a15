using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Jalnora.Common.Properties
{
    /// <summary>
    /// Shows an object in a property grid with only the named properties, extender properties
    /// (such as a table cell's ColumnSpan) included. Names the object lacks are left out.
    /// </summary>
    public class PropertyAdapter : ICustomTypeDescriptor
    {
        private object component;
        private string[] propertyNames;

        public PropertyAdapter(object component, string[] propertyNames)
        {
            this.component = component;
            this.propertyNames = propertyNames;
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            PropertyDescriptorCollection all = TypeDescriptor.GetProperties(component, attributes);
            List<PropertyDescriptor> shown = new List<PropertyDescriptor>();
            foreach (string name in propertyNames)
            {
                PropertyDescriptor descriptor = all[name];
                if (descriptor != null)
                    shown.Add(descriptor);
            }
            return new PropertyDescriptorCollection(shown.ToArray());
        }

        public PropertyDescriptorCollection GetProperties()
        {
            return GetProperties(null);
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return component;
        }

        public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(component); }
        public string GetClassName() { return TypeDescriptor.GetClassName(component); }
        public string GetComponentName() { return TypeDescriptor.GetComponentName(component); }
        public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(component); }
        public EventDescriptor GetDefaultEvent() { return null; }
        public PropertyDescriptor GetDefaultProperty() { return null; }
        public object GetEditor(Type editorBaseType) { return null; }
        public EventDescriptorCollection GetEvents(Attribute[] attributes) { return EventDescriptorCollection.Empty; }
        public EventDescriptorCollection GetEvents() { return EventDescriptorCollection.Empty; }
    }
}
