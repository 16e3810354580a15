/*
 * Adapts a CustomProperty to the PropertyDescriptor model. The caption, help text, category and
 * read-only state come from the property. Reads and writes go to the property's Value, and a write
 * also updates any bound control.
 */
using System;
using System.ComponentModel;

namespace Jalnora.ReverseEngineering.Config.Properties
{
	/// <summary>
	/// Shows a CustomProperty in a property grid: its caption, help, category, converter and
	/// value.
	/// </summary>
	public class CustomPropertyDescriptor : PropertyDescriptor
	{
		protected CustomProperty prop;

		public CustomPropertyDescriptor(ref CustomProperty prop)
			: base(prop.Name, new Attribute[0])
		{
			this.prop = prop;
		}

		public override string DisplayName
		{
			get { return prop.DisplayName; }
		}

		public override string Description
		{
			get { return prop.Description; }
		}

		public override string Category
		{
			get { return prop.Category; }
		}

		public override TypeConverter Converter
		{
			get
			{
				// Falls back to the default converter for PropertyType when the property sets
				// none.
				if (prop.Converter != null)
					return prop.Converter;
				return base.Converter;
			}
		}

		public override Type ComponentType
		{
			get { return typeof(CustomPropertyCollection); }
		}

		public override bool IsReadOnly
		{
			get { return prop.ReadOnly; }
		}

		public override Type PropertyType
		{
			// A null value is typed as string. Otherwise the type is the runtime type of the
			// current value, so the reported type can change when the value changes.
			get { return prop.Value == null ? typeof(string) : prop.Value.GetType(); }
		}

		public override bool CanResetValue(object component)
		{
			return false;
		}

		/// <summary>
		/// Both the getter and the setter ignore the component argument and act on the wrapped
		/// property.
		/// </summary>
		public override object GetValue(object component)
		{
			return prop.Value;
		}

		public override void SetValue(object component, object value)
		{
			prop.Value = value;
		}

		public override void ResetValue(object component)
		{
		}

		public override bool ShouldSerializeValue(object component)
		{
			return false;
		}
	}
}
