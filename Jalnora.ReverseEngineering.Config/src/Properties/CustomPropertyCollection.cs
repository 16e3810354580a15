/*
 * Holds CustomProperty objects in the order they were added, and describes itself to a property
 * grid as if they were its own properties. GetProperties hands out descriptors only for the
 * properties that are visible at that moment, so hiding a property removes it from the grid on the
 * next query. The other descriptor calls defer to the standard TypeDescriptor answers for the
 * collection object. The collection itself is named as the owner of every property.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace Jalnora.ReverseEngineering.Config.Properties
{
	/// <summary>
	/// Properties of a UIBindableObject. Given to a property grid, it shows the visible ones.
	/// </summary>
	public class CustomPropertyCollection : CollectionBase, ICustomTypeDescriptor
	{
		public void Add(CustomProperty prop)
		{
			List.Add(prop);
		}

		public CustomProperty this[int index]
		{
			get { return (CustomProperty)List[index]; }
		}

		/// <summary>
		/// Null when no property has that name.
		/// </summary>
		public CustomProperty GetProperty(string name)
		{
			foreach (CustomProperty prop in List)
			{
				// Names are matched case-sensitively, and when names repeat the first property
				// with that name wins.
				if (prop.Name.Equals(name))
					return prop;
			}
			return null;
		}

		#region ICustomTypeDescriptor
		/// <summary>
		/// The attributes argument is ignored. Each call asks every visible property for its
		/// descriptor, which a property creates once and then reuses.
		/// </summary>
		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			ArrayList descriptors = new ArrayList();
			foreach (CustomProperty prop in List)
			{
				if (prop.Visible)
					descriptors.Add(prop.Descriptor);
			}
			return new PropertyDescriptorCollection((PropertyDescriptor[])descriptors.ToArray(typeof(PropertyDescriptor)));
		}

		public PropertyDescriptorCollection GetProperties()
		{
			return GetProperties(null);
		}

		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			return this;
		}

		public AttributeCollection GetAttributes()
		{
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
			return TypeDescriptor.GetDefaultProperty(this, true);
		}

		public object GetEditor(Type editorBaseType)
		{
			return TypeDescriptor.GetEditor(this, editorBaseType, true);
		}

		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(this, attributes, true);
		}

		public EventDescriptorCollection GetEvents()
		{
			return TypeDescriptor.GetEvents(this, true);
		}
		#endregion
	}
}
