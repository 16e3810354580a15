using System;


namespace Vallevan.Metadata
{
	/// <summary>
	/// Tells the two kinds of structure item apart: a level or an attribute.
	/// </summary>
	public enum ItemType
	{
		Level,
		Attribute
	}
}
