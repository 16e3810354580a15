/*
 * Base for objects that own a GXAttributeCollection. The collection is created empty and can be
 * replaced through the setter. GetAttribute searches it linearly with a case-insensitive name
 * match and returns the first hit, or null.
 */
using Jalnora.ReverseEngineering.Config.Util;
using Jalnora.ReverseEngineering.Core.GX;

namespace Jalnora.ReverseEngineering.Core.GX
{
	public abstract class GXObjectWAttributes : GXObject
	{
		protected GXAttributeCollection attributes;

		public GXObjectWAttributes()
		{
			this.attributes = new GXAttributeCollection();
		}
		
		public GXAttributeCollection Attributes
		{
			get {
				return attributes;
			}
			set {
				this.attributes = value;
			}
		}

		public GXAttribute GetAttribute(string attName)
		{
			foreach (GXAttribute att in attributes) 
			{
				if (StringUtil.EqualsIgnoreCase(att.Name, attName))
				{
					return att;
				}
			}
			return null;
		}
	}
}
