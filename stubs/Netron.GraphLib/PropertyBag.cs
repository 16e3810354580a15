// Stand-in for the Netron graph library (Netron.GraphLib): the properties a shape shows in a property grid.
using System;
using System.Collections.ObjectModel;

namespace Netron.GraphLib
{
	public class PropertySpec
	{
		private string name;

		/// <summary>
		/// Only the name is kept; Netron's PropertySpec also keeps the type, category and
		/// description.
		/// </summary>
		public PropertySpec(string name, Type type, string category, string description)
		{
			this.name = name;
		}

		public string Name { get { return name; } }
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
