/*
 * PropertyManager presents a collection of property definitions, backed by an IPropertyBag store,
 * as a dynamic set of component properties through ICustomTypeDescriptor, so a type-descriptor
 * consumer such as a property grid sees one PropertySpecDescriptor per definition. Each descriptor
 * is built on demand from its definition: hidden, not-applicable, read-only, category,
 * description, editor and converter settings become attributes, and values are read and written
 * through the one shared store. A write through a descriptor first raises
 * AboutPropertyValueChange, which can cancel it. It then checks the definition's validity
 * resolver, stores the value, and raises OnValueChanged, plus OnHasDependant when dependants are
 * listed. The IPropertyBag members look names up in the same definitions, and reads of undefined
 * names fall back to the raw store.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Jalnora.Common.Properties
{
    public class PropertyManager : ICustomTypeDescriptor, IPropertyBag
    {
        /// <summary>
        /// Describes one definition to the type-descriptor system. Visibility, read-only state and
        /// validity come from the definition's resolvers, evaluated against the manager each time
        /// they are asked; values come from the shared store. The component argument is ignored by
        /// every member.
        /// </summary>
        public class PropertySpecDescriptor : PropertyDescriptor
        {
            private PropertyManager m_manager;
            private PropDefinition m_definition;
            private IPropertyBag m_store;

            public PropertySpecDescriptor(PropertyManager manager, PropDefinition definition, string name, Attribute[] attrs, IPropertyBag store)
                : base(name, attrs)
            {
                m_manager = manager;
                m_definition = definition;
                m_store = store;
            }

            public override string DisplayName
            {
                get { return m_definition.DisplayName; }
            }
            public override Type ComponentType
            {
                get
                {
                    // Reports the definition object's runtime type, not the manager's type.
                    return m_definition.GetType();
                }
            }
            public override bool IsBrowsable
            {
                // Asks VisibleResolver on every query, whereas the BrowsableAttribute added in
                // GetPropertySpecDescriptor reflects IsHidden and ApplyResolver as they stood when
                // the descriptor was built.
                get { return m_definition.VisibleResolver.IsVisible(m_manager); }
            }
            public override bool IsReadOnly
            {
                get { return m_definition.ReadOnlyResolver.IsReadOnly(m_manager); }
            }
            public override Type PropertyType
            {
                get
                {
                    return m_definition.PropertyType;
                }
            }

            public string[] Dependants
            {
                // Names that the definition collection lists as depending on this property.
                get { return m_manager.GetDependant(this.Name); }
            }

            public override bool CanResetValue(object component)
            {
                return m_definition.CanResetValue(m_store);
            }

            /// <summary>
            /// A stored value is replaced by the definition's default when the definition reports
            /// the store as holding its default, or when the validity resolver rejects the stored
            /// value. A rejected value is therefore never returned, though it stays in the store.
            /// </summary>
            public override object GetValue(object component)
            {
                object val = m_store.GetPropertyValue(m_definition.Name);

                if (m_definition.IsDefaultValue(m_store) || !m_definition.ValidResolver.IsValid(m_manager, val))
                {
                    return m_definition.GetDefaultValue(m_manager);
                }
                return val;
            }

            public override void ResetValue(object component)
            {
                m_definition.ResetValue(m_store);
                string[] propsAffected = m_manager.GetDependant(this.Name);
                // A reset is reported as a change to null, carrying the dependants so listeners
                // can refresh them.
                PropertyValueChangedArgs e = new PropertyValueChangedArgs(this.Name, null, propsAffected);
                if (m_manager.m_valueChanged != null)
                {
                    m_manager.m_valueChanged(this, e);
                }
                // OnHasDependant fires only when the dependant list is non-empty.
                if (propsAffected.Length > 0 && m_manager.m_hasDependant != null)
                {
                    m_manager.m_hasDependant(this, e);
                }
            }

            public override void SetValue(object component, object value)
            {
                // The current value given to the about-to-change handlers is the effective value
                // from GetValue, after default substitution, not the raw stored one. A cancelled
                // change or an invalid value is dropped silently, with no event and no exception.
                if (m_manager.OnAboutPropertyValueChange(this.Name, this.GetValue(component), value, this.Category))
                {
                    if (m_definition.ValidResolver.IsValid(m_manager, value))
                    {
                        m_definition.SetValue(m_store, value);
                        string[] propsAffected = m_manager.GetDependant(this.Name);
                        PropertyValueChangedArgs e = new PropertyValueChangedArgs(this.Name, value, propsAffected);
                        if (m_manager.m_valueChanged != null)
                        {
                            m_manager.m_valueChanged(this, e);
                        }
                        if (propsAffected.Length > 0 && m_manager.m_hasDependant != null)
                        {
                            m_manager.m_hasDependant(this, e);
                        }
                    }
                }
            }

            public override bool ShouldSerializeValue(object component)
            {
                return m_definition.ShouldSerializeValue(m_store);
            }

            /// <summary>
            /// Standard values are offered only when the definition reports at least one for the
            /// store.
            /// </summary>
            public virtual bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return (m_definition.GetStandardValuesCount(m_store) > 0);
            }
            public virtual TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return m_definition.GetStandardValues(m_manager);
            }
            /// <summary>
            /// Context and culture are ignored; the definition maps a standard-value name to its
            /// value, and ConvertToString does the reverse.
            /// </summary>
            public virtual object ConvertFromString(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, string name)
            {
                return m_definition.GetStandardValueFromName(name);
            }

            public virtual string ConvertToString(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
            {
                return m_definition.GetStandardNameFromValue(value);
            }
        }

        /// <summary>
        /// Supplies the order and name lookup of all properties.
        /// </summary>
        private PropDefinitionCollection m_properties;
        /// <summary>
        /// Shared with every descriptor created here, so all of them read and write the same
        /// values.
        /// </summary>
        private IPropertyBag m_store;
        /// <summary>
        /// Name resolved lazily in GetDefaultProperty; null or an unknown name gives no default
        /// property.
        /// </summary>
        private string m_defaultProperty;

        /// <summary>
        /// Backing delegates for the events below; the nested descriptor invokes them directly.
        /// </summary>
        private PropertyValueChangedHandler m_valueChanged;
        private PropertyCauseDependantValidation m_hasDependant;
        private AboutPropertyValueChangeHandler m_aboutPropertyValueChange;

        public PropertyManager(PropDefinitionCollection properties, IPropertyBag store)
        {
            m_defaultProperty = null;
            m_properties = properties;
            m_store = store;
        }

        public string DefaultProperty
        {
            get { return m_defaultProperty; }
            set { m_defaultProperty = value; }
        }

        public string[] GetDependant(string propName)
        {
            return m_properties.GetDependants(propName);
        }

        public PropDefinition GetPropertyDefinition(string propertyName)
        {
            return getPropDefinition(propertyName);
        }

        public PropertySpecDescriptor GetPropertyDescriptor(string propertyName)
        {
            return GetPropertySpecDescriptor(GetPropertyDefinition(propertyName));
        }

        /// <summary>
        /// Lazily yields a fresh descriptor for each definition on every enumeration, so its
        /// attributes reflect the resolver state at that moment.
        /// </summary>
        public IEnumerable<PropertySpecDescriptor> GetPropertiesDescriptors()
        {
            foreach (PropDefinition property in m_properties)
            {
                PropertySpecDescriptor pd = GetPropertySpecDescriptor(property);
                yield return pd;
            }
        }

        public IEnumerable<PropDefinition> GetPropertiesDefinitions()
        {
            foreach (PropDefinition propDef in m_properties)
            {
                yield return propDef;
            }
        }

        public event PropertyValueChangedHandler OnValueChanged
        {
            // Synchronized accessors lock on the instance while combining delegates; raising the
            // events takes no lock.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.m_valueChanged = (PropertyValueChangedHandler)Delegate.Combine(this.m_valueChanged, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.m_valueChanged = (PropertyValueChangedHandler)Delegate.Remove(this.m_valueChanged, value); }
        }
        public event PropertyCauseDependantValidation OnHasDependant
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.m_hasDependant = (PropertyCauseDependantValidation)Delegate.Combine(this.m_hasDependant, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.m_hasDependant = (PropertyCauseDependantValidation)Delegate.Remove(this.m_hasDependant, value); }
        }
        public event AboutPropertyValueChangeHandler AboutPropertyValueChange
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.m_aboutPropertyValueChange = (AboutPropertyValueChangeHandler)Delegate.Combine(this.m_aboutPropertyValueChange, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.m_aboutPropertyValueChange = (AboutPropertyValueChangeHandler)Delegate.Remove(this.m_aboutPropertyValueChange, value); }
        }

        /// <summary>
        /// Returns true when nobody subscribes. Otherwise every handler receives the same args
        /// object, so the outcome is Cancel as left after the last handler runs, and a later
        /// handler can undo an earlier handler's cancel.
        /// </summary>
        public bool OnAboutPropertyValueChange(string name, object currentValue, object newValue, string category)
        {
            if (m_aboutPropertyValueChange != null)
            {
                AboutPropertyValueChangeArgs e = new AboutPropertyValueChangeArgs(name, currentValue, newValue, category);
                this.m_aboutPropertyValueChange(this, e);
                return !e.Cancel;
            }
            return true;
        }

        #region ICustomTypeDescriptor

        protected PropDefinition getPropDefinition(string propName)
        {
            // IndexOf gives a negative index for a name not in the collection, which yields null.
            int index = m_properties.IndexOf(propName);
            if (index >= 0)
            {
                return m_properties[index];
            }
            return null;
        }
        public AttributeCollection GetAttributes()
        {
            // Passing true makes TypeDescriptor use reflection on the manager class itself instead
            // of calling back into this ICustomTypeDescriptor implementation, which would recurse.
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            if (m_defaultProperty == null) return null;
            PropDefinition spec = getPropDefinition(m_defaultProperty);
            if (spec != null)
            {
                // Built with null attributes, so this descriptor lacks the Browsable, ReadOnly,
                // Category and other attributes that GetPropertySpecDescriptor would add.
                return new PropertySpecDescriptor(this, spec, m_defaultProperty, null, m_store);
            }
            return null;
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public PropertyDescriptorCollection GetProperties()
        {
            // An empty filter, which the overload below ignores anyway.
            return GetProperties(new Attribute[] { });
        }

        /// <summary>
        /// The attributes filter is not applied. Every definition is returned, hidden ones
        /// included; those carry Browsable(false), so a grid can skip them.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            ArrayList props = new ArrayList();
            PropertySpecDescriptor pspec;
            foreach (PropDefinition property in m_properties)
            {
                pspec = GetPropertySpecDescriptor(property);
                props.Add(pspec);
            }
            PropertyDescriptor[] propArray = (PropertyDescriptor[])props.ToArray(typeof(PropertyDescriptor));
            return new PropertyDescriptorCollection(propArray);
        }

        private PropertySpecDescriptor GetPropertySpecDescriptor(PropDefinition property)
        {
            // A null definition, such as an unknown name from GetPropertyDescriptor, yields a null
            // descriptor.
            if (property == null) return null;
            ArrayList attrs = new ArrayList();
            // A property is marked non-browsable when it is hidden in this collection or not
            // applicable to this manager. Either condition is enough.
            if (property.IsHidden(m_properties, this) || !property.ApplyResolver.IsApplicable(this))
            {
                attrs.Add(new BrowsableAttribute(false));
            }
            if (property.ReadOnlyResolver.IsReadOnly(this))
            {
                attrs.Add(new ReadOnlyAttribute(true));
            }
            if (property.Category != null)
            {
                attrs.Add(new CategoryAttribute(property.Category));
            }
            if (property.Description != null)
            {
                attrs.Add(new DescriptionAttribute(property.Description));
            }
            if (property.EditorTypeName != null)
            {
                // The editor is named by type string, so it is resolved against UITypeEditor only
                // when a consumer asks for it.
                attrs.Add(new EditorAttribute(property.EditorTypeName, typeof(System.Drawing.Design.UITypeEditor)));
            }
            if (property.ConverterTypeName != null)
            {
                attrs.Add(new TypeConverterAttribute(property.ConverterTypeName));
            }
            if (property.Attributes != null)
            {
                // Definition-supplied attributes are appended last, after the ones derived above.
                attrs.AddRange(property.Attributes);
            }

            Attribute[] attrArr = (Attribute[])attrs.ToArray(typeof(Attribute));

            PropertySpecDescriptor pspec = new PropertySpecDescriptor(this, property, property.Name, attrArr, m_store);
            return pspec;
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // Every descriptor is owned by the manager, so the component handed back to GetValue
            // or SetValue is the manager, which the descriptors ignore.
            return this;
        }

        #endregion

        #region  IPropertyBag Members

        /// <summary>
        /// For a defined name the value goes through the descriptor's GetValue, so default and
        /// validity substitution apply; undefined names return the raw store value.
        /// </summary>
        public object GetPropertyValue(string propName)
        {
            PropDefinition definition = getPropDefinition(propName);
            if (definition != null)
            {
                PropertySpecDescriptor pspec = GetPropertySpecDescriptor(definition);
                return pspec.GetValue(null);
            }
            return m_store.GetPropertyValue(propName);
        }

        /// <summary>
        /// Unlike the descriptor path, this skips the cancel check, the validity check and all
        /// events. For a defined name the value is written through the definition's SetValue, and
        /// it is then written by name to the store in every case.
        /// </summary>
        public void SetPropertyValue(string propName, object value)
        {
            PropDefinition definition = getPropDefinition(propName);
            if (definition != null)
            {
                definition.SetValue(m_store, value);
            }
            m_store.SetPropertyValue(propName, value);
        }

        /// <summary>
        /// A defined property counts as default when its definition says it need not be serialized;
        /// unknown names always count as default.
        /// </summary>
        public bool IsPropertyDefault(string propName)
        {
            PropDefinition definition = getPropDefinition(propName);
            if (definition != null)
            {
                return !definition.ShouldSerializeValue(m_store);
            }
            return true;
        }

        /// <summary>
        /// Unknown names are ignored, and no events are raised, unlike the descriptor's ResetValue.
        /// </summary>
        public void ResetProperty(string propName)
        {
            PropDefinition definition = getPropDefinition(propName);
            if (definition != null)
            {
                definition.ResetValue(m_store);
            }
        }

        /// <summary>
        /// Clears the whole store through its own Reset without raising any change events.
        /// </summary>
        public void Reset()
        {
            m_store.Reset();
        }
        #endregion
    }
}
