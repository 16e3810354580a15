// Stand-in for the Netron graph library (Netron.GraphLib): the properties a shape shows in a property grid.
using System;
using System.Collections.ObjectModel;

namespace Netron.GraphLib
{
	public class PropertySpec
	{
		private string name;
		private Type type;
		private string category;
		private string description;

		public PropertySpec(string name, Type type, string category, string description)
		{
			this.name = name;
			this.type = type;
			this.category = category;
			this.description = description;
		}

		public string Name { get { return name; } }
		public Type Type { get { return type; } }
		public string Category { get { return category; } }
		public string Description { get { return description; } }
	}

	public class PropertySpecEventArgs : EventArgs
	{
		private PropertySpec property;
		private object value;

		public PropertySpecEventArgs(PropertySpec property, object value)
		{
			this.property = property;
			this.value = value;
		}

		public PropertySpec Property { get { return property; } }

		public object Value
		{
			get { return value; }
			set { this.value = value; }
		}
	}

	public class PropertyBag
	{
		private Collection<PropertySpec> properties = new Collection<PropertySpec>();

		public Collection<PropertySpec> Properties
		{
			get { return properties; }
		}
	}
}
