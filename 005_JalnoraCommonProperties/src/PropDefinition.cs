/*
 * Describes one property of a property bag: its name, type name, category, description, static
 * default, and editor and converter type names. It also holds a CompositeResolver that answers
 * default, visibility, validity, read-only and standard-value questions. Every constructor funnels
 * into the five-argument string form, with Type arguments turned into assembly-qualified names.
 * The virtual methods take the component as object, cast it to IPropertyBag, and read or write
 * through the bag by Name. Resolved defaults take precedence over the static DefaultValue, and
 * standard values come from the resolvers after filtering by validity.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.ComponentModel;

namespace Jalnora.Common.Properties
{
	public class PropDefinition
	{
		/// <summary>
		/// The owning collection, stored by SetParent.
		/// </summary>
		private PropDefinitionCollection m_propDefinitions;
		private Attribute[] m_attributes;
		private string m_category;
		private object m_defaultValue;
		private string m_description;
		private string m_editor;
		private string m_name;
		private string m_displayname;
		private string m_type;
		private string m_typeConverter;
		private bool m_direct;
		private bool m_forceSerialize;

		/// <summary>
		/// Created empty in the constructor and never replaced, so every resolver property below
		/// returns this same instance.
		/// </summary>
		private CompositeResolver m_resolvers;
		
		public PropDefinition(string name, string type)
            : this(name, type, null, null, null)
		{
		}

		/// <summary>
		/// Type overloads pass AssemblyQualifiedName, so a null Type throws NullReferenceException
		/// before the main constructor runs.
		/// </summary>
		public PropDefinition(string name, Type type)
            : this(name, type.AssemblyQualifiedName, null, null, null)
		{
		}		

		public PropDefinition(string name, string type, string category)
            : this(name, type, category, null, null)
		{
		}

		public PropDefinition(string name, Type type, string category)
            : this(name, type.AssemblyQualifiedName, category, null, null)
		{
		}		

		public PropDefinition(string name, string type, string category, string description)
            : this(name, type, category, description, null)
		{
		}

		public PropDefinition(string name, Type type, string category, string description)
            : this(name, type.AssemblyQualifiedName, category, description, null)
		{
		}
        System.Collections.ArrayList m_CurrentValues = new System.Collections.ArrayList();
		/// <summary>
		/// Every other constructor chains to this one; attributes start null, and the property
		/// starts neither direct nor force-serialized.
		/// </summary>
		public PropDefinition(string name, string type, string category, string description, object defaultValue)
		{
			m_name = name;
			m_type = type;
			m_category = category;
			m_description = description;
			m_defaultValue = defaultValue;
			m_attributes = null;
			m_direct = false;
			m_resolvers = new CompositeResolver();
			m_forceSerialize = false;
		}

		public PropDefinition(string name, Type type, string category, string description, object defaultValue)
            : this(name, type.AssemblyQualifiedName, category, description, defaultValue)
		{
		}

		/// <summary>
		/// Editor and converter names are set after the chained constructor; shorter overloads
		/// leave them null.
		/// </summary>
		public PropDefinition(string name, string type, string category, string description, object defaultValue, string editor, string typeConverter)
            : this(name, type, category, description, defaultValue)
		{
            m_editor = editor;
            m_typeConverter = typeConverter;
		}

		public PropDefinition(string name, Type type, string category, string description, object defaultValue, string editor, string typeConverter)
            : this(name, type.AssemblyQualifiedName, category, description, defaultValue, editor, typeConverter)
		{
		}

		public PropDefinition(string name, string type, string category, string description, object defaultValue, Type editor, string typeConverter)
            : this(name, type, category, description, defaultValue, editor.AssemblyQualifiedName, typeConverter)
		{}

		public PropDefinition(string name, Type type, string category, string description, object defaultValue, Type editor, string typeConverter)
            : this(name, type.AssemblyQualifiedName, category, description, defaultValue, editor.AssemblyQualifiedName, typeConverter)
		{
		}

		public PropDefinition(string name, string type, string category, string description, object defaultValue, string editor, Type typeConverter)
            : this(name, type, category, description, defaultValue, editor, typeConverter.AssemblyQualifiedName)
		{}

		public PropDefinition(string name, Type type, string category, string description, object defaultValue, string editor, Type typeConverter)
            : this(name, type.AssemblyQualifiedName, category, description, defaultValue, editor, typeConverter.AssemblyQualifiedName)
		{
		}

		public PropDefinition(string name, string type, string category, string description, object defaultValue, Type editor, Type typeConverter)
            : this(name, type, category, description, defaultValue, editor.AssemblyQualifiedName, typeConverter.AssemblyQualifiedName)
		{}
		
		public PropDefinition(string name, Type type, string category, string description, object defaultValue, Type editor, Type typeConverter)
            : this(name, type.AssemblyQualifiedName, category, description, defaultValue, editor.AssemblyQualifiedName, typeConverter.AssemblyQualifiedName)
		{
		}		

		public CompositeResolver Resolvers
		{
			get{return m_resolvers;}
		}

		/// <summary>
		/// Each of these properties exposes the shared composite through one interface, so callers
		/// get the combined answer of all resolvers of that kind.
		/// </summary>
		public IValidResolver ValidResolver
		{
			get{return m_resolvers;}
		}

		public IVisibleResolver VisibleResolver
		{
			get{return m_resolvers;}
		}

		public IDefaultResolver DefaultResolver
		{
			get{return m_resolvers;}
		}

		public IReadOnlyResolver ReadOnlyResolver
		{
			get{return m_resolvers;}
		}

		public IApplyResolver ApplyResolver
		{
			get{return m_resolvers;}
		}

		public Attribute[] Attributes
		{
			get{return m_attributes;}
			set{m_attributes = value;}
		}

		public string Category
		{
			get{return m_category;}
			set{m_category = value;}
		}

		public string ConverterTypeName
		{
			get{return m_typeConverter;}
			set{m_typeConverter = value;}
		}

		/// <summary>
		/// Tries the named converter first by loading its type and creating it with a parameterless
		/// constructor. If creation throws, a trace line is written and the converter registered
		/// for PropertyType is used instead. If the created object is not a TypeConverter, the
		/// getter returns null rather than the fallback.
		/// </summary>
		public TypeConverter PropertyConverter
		{
			get{
				if((ConverterTypeName != null) && (ConverterTypeName.Length > 0))
				{
					Type converterType = TypeLoader.GetType(ConverterTypeName);
					if(converterType != null)
					{
						try
						{
							Object converterObject = Activator.CreateInstance(converterType);
							return converterObject as TypeConverter;
						}
						catch
						{
							Trace.WriteLine("Unable to create " + converterType.Name);
						}
					}
				}
			   // Also reached when no converter name is set or its type cannot be loaded.
			   return TypeDescriptor.GetConverter(this.PropertyType);
			}
		}

		public object DefaultValue
		{
			get{return m_defaultValue;}
			set{m_defaultValue = value;}
		}

		public string Description
		{
			get{return m_description;}
			set{m_description = value;}
		}

		public string EditorTypeName
		{
			get{return m_editor;}
			set{m_editor = value;}
		}

		public string Name
		{
			get{return m_name;}
			set{m_name = value;}
		}

		public string DisplayName
		{
			get{
				// Falls back to Name when no display name is set or it is empty.
				if(m_displayname == null || m_displayname.Length == 0)
					return Name;
				return m_displayname;
			}
			set{m_displayname = value;}
		}

		public string TypeName
		{
			get{return m_type;}
			set{m_type = value;}
		}

		public Type PropertyType
		{
            // Resolved through TypeLoader on every read; the result is not cached.
            get { return TypeLoader.GetType(TypeName); }
		}

		public bool IsDirect
		{
			get{return m_direct;}
			set{m_direct = value;}
		}
		

		public bool ForceSerialization
		{
			get{return m_forceSerialize;}
			set{ m_forceSerialize = value;}
		}
		
		
		public void SetParent(PropDefinitionCollection propDefinitions)
		{
			m_propDefinitions = propDefinitions;
		}

		/// <summary>
		/// Depends only on the static DefaultValue and ignores resolver defaults.
		/// </summary>
		public virtual bool CanResetValue(object component)
		{
			return !(this.DefaultValue == null);
		}

		public virtual bool IsDefaultValue(object component)
		{
			IPropertyBag bag = (IPropertyBag)component;
			return bag.IsPropertyDefault(this.Name);
		}

		/// <summary>
		/// Resolver defaults win; when no resolver reports one, the static DefaultValue is
		/// returned. A component that is not an IPropertyBag makes the cast throw
		/// InvalidCastException.
		/// </summary>
		public virtual object GetDefaultValue(object component)
		{
			object value;
			bool result = this.DefaultResolver.GetDefaultValue((IPropertyBag)component, out value);
			if(result == false)
				return this.DefaultValue;
			else
				return value;
		}

		public virtual void ResetValue(object component)
		{
			IPropertyBag bag = (IPropertyBag)component;
			bag.ResetProperty(this.Name);
		}

		public virtual void SetValue(object component, object value)
		{
			IPropertyBag bag = (IPropertyBag)component;
			bag.SetPropertyValue(this.Name, value);
		}

		public virtual bool ShouldSerializeValue(object component)
		{
			IPropertyBag bag = (IPropertyBag)component;
			// Because && binds tighter than ||, this reads as ForceSerialization || (!IsDirect &&
			// !IsDefaultValue). For example, a direct property with a changed value serializes
			// only when ForceSerialization is true, while a non-direct property with a changed
			// value always serializes.
			return this.ForceSerialization || (!this.IsDirect) && (!this.IsDefaultValue(component));
		}		

		public int GetStandardValuesCount(IPropertyBag store)
		{
			// Builds the whole filtered collection just to count it, so it costs as much as
			// GetStandardValues.
			return GetStandardValues(store).Count;
		}
		
		/// <summary>
		/// Keeps only the Value of each item that passed IsValid filtering in the resolvers;
		/// display names are dropped.
		/// </summary>
		public TypeConverter.StandardValuesCollection GetStandardValues(IPropertyBag store)
		{			
			System.Collections.ArrayList coll = new System.Collections.ArrayList();
			foreach(ValuesItem vi in this.Resolvers.GetValues(store))
			{
				coll.Add(vi.Value);
			}
			
			return new TypeConverter.StandardValuesCollection(coll);
		}

        public object GetStandardValueFromName(string name)
        {
            return this.Resolvers.GetValueFromName(name);
        }

        public string GetStandardNameFromValue(object value)
        {
            return this.Resolvers.GetNameFromValue(value);
        }

        public bool IsHidden(PropDefinitionCollection definitions, IPropertyBag store)
		{            
			// Depends only on the visible resolvers and the bag.
			return !this.Resolvers.IsVisible(store);
		}
		
	}

    
	
}
