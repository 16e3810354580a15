/*
 * Property descriptor that reads and writes the rule's Attributes custom property directly through
 * its Value. It reports the property type as ForeignKeyAttributes, so the property grid can find
 * the editor declared on that type.
 */
using System;
using Jalnora.ReverseEngineering.Core.GX;
using Jalnora.ReverseEngineering.Config.Properties;

namespace Jalnora.ReverseEngineering.Core.Rules
{
	public partial class AddRelationRule : Rule
	{
		public class AttributesDescriptor : CustomPropertyDescriptor
		{
			public AttributesDescriptor(CustomProperty prop)
				: base(ref prop)
			{
				this.prop = prop;
			}
			public override object GetValue(object component)
			{
				return prop.Value;
			}

			public override void SetValue(object component, object value)
			{
				prop.Value = value;
			}

			public override Type PropertyType
			{
				get
				{
					return typeof(ForeignKeyAttributes);
				}
			}
		}

	}
}
