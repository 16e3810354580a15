/*
 * Lets a property grid show and edit properties that exist only as data. Specs are listed in a
 * bag, and the bag, acting as a custom type descriptor, turns each spec into a property descriptor
 * that carries category, description and editor attributes. The grid reads and writes through
 * those descriptors, which call back into the bag's GetValue and SetValue. The base bag answers
 * with each spec's default and stores nothing, while PropertyTable keeps values in a hashtable
 * keyed by spec name. Descriptors are built afresh on every GetProperties call, so a spec added
 * later appears on the next call.
 */
namespace Jalnora.Helper
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing.Design;

	/// <summary>
	/// Describes one property of a bag: its name, type, grid category and description. The type
	/// is kept by its assembly-qualified name, so a spec crosses application domains without
	/// loading the type.
	/// </summary>
	[Serializable]
	public class PropertySpec
	{
		private string name;
		private string typeName;
		private string category;
		private string description;
		/// <summary>
		/// Null unless set. The base bag returns it as the value and ResetValue writes it back;
		/// while it is null, CanResetValue is false.
		/// </summary>
		private object defaultValue;
		private string editorTypeName;

		public PropertySpec(string name, Type type, string category, string description)
		{
			this.name = name;
			// Keeping the name instead of the Type means PropertyType must resolve it again with
			// Type.GetType, which gives null when the type cannot be found.
			this.typeName = type.AssemblyQualifiedName;
			this.category = category;
			this.description = description;
		}

		public string Name
		{
			get { return name; }
		}

		public string TypeName
		{
			get { return typeName; }
		}

		public string Category
		{
			get { return category; }
		}

		public string Description
		{
			get { return description; }
		}

		public object DefaultValue
		{
			get { return defaultValue; }
			set { defaultValue = value; }
		}

		/// <summary>
		/// Assembly-qualified name of the UITypeEditor the property grid uses, or null.
		/// </summary>
		public string EditorTypeName
		{
			get { return editorTypeName; }
			set { editorTypeName = value; }
		}
	}

	[Serializable]
	public class PropertySpecCollection : CollectionBase
	{
		/// <summary>
		/// Duplicate names are not rejected; in PropertyTable, two specs with the same name read
		/// and write the same entry.
		/// </summary>
		public int Add(PropertySpec value)
		{
			return List.Add(value);
		}

		public PropertySpec this[int index]
		{
			get { return (PropertySpec)List[index]; }
		}
	}

	/// <summary>
	/// A set of property specs that a property grid shows as the properties of this object.
	/// </summary>
	[Serializable]
	public class PropertyBag : ICustomTypeDescriptor
	{
		private PropertySpecCollection properties = new PropertySpecCollection();

		public PropertySpecCollection Properties
		{
			get { return properties; }
		}

		/// <summary>
		/// Called by the descriptors on every read. The base returns the spec's default, so without
		/// an override every property shows its default.
		/// </summary>
		protected virtual object GetValue(PropertySpec spec)
		{
			return spec.DefaultValue;
		}

		/// <summary>
		/// The base drops the value, so a grid edit on a plain PropertyBag changes nothing;
		/// PropertyTable overrides this to store it.
		/// </summary>
		protected virtual void SetValue(PropertySpec spec, object value)
		{
		}

		#region ICustomTypeDescriptor

		AttributeCollection ICustomTypeDescriptor.GetAttributes()
		{
			return TypeDescriptor.GetAttributes(this, true);
		}

		string ICustomTypeDescriptor.GetClassName()
		{
			return TypeDescriptor.GetClassName(this, true);
		}

		string ICustomTypeDescriptor.GetComponentName()
		{
			return TypeDescriptor.GetComponentName(this, true);
		}

		TypeConverter ICustomTypeDescriptor.GetConverter()
		{
			return TypeDescriptor.GetConverter(this, true);
		}

		EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent(this, true);
		}

		PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
		{
			// Null means the bag names no default property.
			return null;
		}

		object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
		{
			return TypeDescriptor.GetEditor(this, editorBaseType, true);
		}

		EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
		{
			return TypeDescriptor.GetEvents(this, true);
		}

		EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(this, attributes, true);
		}

		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
		{
			// Delegates with an empty filter; the filtering overload does not look at its
			// attributes argument.
			return ((ICustomTypeDescriptor)this).GetProperties(new Attribute[0]);
		}

		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
		{
			ArrayList descriptors = new ArrayList();
			foreach (PropertySpec spec in properties)
			{
				ArrayList attrs = new ArrayList();
				// A null or empty category, description or editor name adds no attribute for that
				// property.
				if (spec.Category != null && spec.Category != "")
					attrs.Add(new CategoryAttribute(spec.Category));
				if (spec.Description != null && spec.Description != "")
					attrs.Add(new DescriptionAttribute(spec.Description));
				if (spec.EditorTypeName != null && spec.EditorTypeName != "")
					attrs.Add(new EditorAttribute(spec.EditorTypeName, typeof(UITypeEditor)));
				descriptors.Add(new PropertySpecDescriptor(spec, this, (Attribute[])attrs.ToArray(typeof(Attribute))));
			}
			return new PropertyDescriptorCollection((PropertyDescriptor[])descriptors.ToArray(typeof(PropertyDescriptor)));
		}

		object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
		{
			// Every descriptor targets the bag itself, so the component handed to the descriptors
			// is this bag.
			return this;
		}

		#endregion

		/// <summary>
		/// Routes the reads and writes for one spec to the bag that built it. The component
		/// argument is ignored in favour of the bag captured at construction.
		/// </summary>
		private class PropertySpecDescriptor : PropertyDescriptor
		{
			private PropertyBag bag;
			private PropertySpec spec;

			public PropertySpecDescriptor(PropertySpec spec, PropertyBag bag, Attribute[] attrs) : base(spec.Name, attrs)
			{
				this.bag = bag;
				this.spec = spec;
			}

			public override Type ComponentType
			{
				get { return bag.GetType(); }
			}

			public override bool IsReadOnly
			{
				get { return false; }
			}

			public override Type PropertyType
			{
				// Resolved on each call; throwOnError is false, so an unknown type name yields
				// null instead of an exception.
				get { return Type.GetType(spec.TypeName, false); }
			}

			public override bool CanResetValue(object component)
			{
				// Example: default 5 and current value 7 gives true; a current value of 5, or a
				// null default, gives false. ShouldSerializeValue returns the same answer.
				return spec.DefaultValue != null && !spec.DefaultValue.Equals(GetValue(component));
			}

			public override object GetValue(object component)
			{
				return bag.GetValue(spec);
			}

			public override void ResetValue(object component)
			{
				// Goes through SetValue, so on a plain PropertyBag a reset also changes nothing.
				SetValue(component, spec.DefaultValue);
			}

			public override void SetValue(object component, object value)
			{
				bag.SetValue(spec, value);
			}

			public override bool ShouldSerializeValue(object component)
			{
				return CanResetValue(component);
			}
		}
	}

	/// <summary>
	/// A property bag that keeps its values in a table by name. Values may be stored under names
	/// that have no spec; the grid shows only the specs.
	/// </summary>
	[Serializable]
	public class PropertyTable : PropertyBag
	{
		/// <summary>
		/// Keys need not match any spec, and a name with no stored value reads as null.
		/// </summary>
		private Hashtable propValues = new Hashtable();

		public object this[string key]
		{
			get { return propValues[key]; }
			set { propValues[key] = value; }
		}

		public Hashtable PropertiesValues
		{
			get { return propValues; }
			// Replacing the table swaps every value at once; after a null is assigned, later reads
			// and writes throw.
			set { propValues = value; }
		}

		protected override object GetValue(PropertySpec spec)
		{
			// Uses the same table as the string indexer, so values set by key and values edited in
			// the grid are the same entries.
			return propValues[spec.Name];
		}

		protected override void SetValue(PropertySpec spec, object value)
		{
			propValues[spec.Name] = value;
		}
	}
}
