using System;

namespace Jalnora.ReverseEngineering.Core.DB.DBExceptions
{
	/// <summary>
	/// Thrown when a relation names an attribute its table doesn't have.
	/// </summary>
	public class AttributeNotFoundException : Exception
	{
		public AttributeNotFoundException(string tableName, string attName)
			: base("The table " + tableName + " has no attribute " + attName)
		{
		}
	}
}
