/*
 * Plain value record holding an attribute name, its external name and an order string.
 */
namespace Jalnora.ReverseEngineering.Core
{
	public struct AttributeOrder
	{
		public string attributeName;
		public string externalAttributeName;
		public string order;
	}
}
