/*
 * Supplies the display words for projects, transactions, dataviews and tables for the product
 * named by DVGSystemClass.Product, which is read again on every property access. Each property
 * returns an empty string for a product other than the three handled.
 */
namespace Jalnora.ReverseEngineering.Core.Util
{
	public class ProductData
	{
		public static string Project
		{
			get
			{
				switch (DVGSystemClass.Product)
				{
					case (DVGSystemClass.Products.ELDEREN):
						return "Knowledge Base";
					case (DVGSystemClass.Products.VALLEVAN):
						return "ValleVan Project";
					case (DVGSystemClass.Products.GXQUERY):
						return "Metadata";
					default:
						return "";
				}
			}
		}

		/// <summary>
		/// VALLEVAN uses "Business Component" where the other two products use "Transaction".
		/// </summary>
		public static string Transaction
		{
			get
			{
				switch (DVGSystemClass.Product)
				{
					case (DVGSystemClass.Products.ELDEREN):
						return "Transaction";
					case (DVGSystemClass.Products.VALLEVAN):
						return "Business Component";
					case (DVGSystemClass.Products.GXQUERY):
						return "Transaction";
					default:
						return "";
				}
			}
		}

		public static string Dataview
		{
			get
			{
				switch (DVGSystemClass.Product)
				{
					case (DVGSystemClass.Products.ELDEREN):
						return "Dataview";
					case (DVGSystemClass.Products.VALLEVAN):
						return "External View";
					case (DVGSystemClass.Products.GXQUERY):
						return "Dataview";
					default:
						return "";
				}
			}
		}

		
		/// <summary>
		/// Example: under VALLEVAN this returns "External Table", and under ELDEREN and GXQUERY it
		/// returns "Table".
		/// </summary>
		public static string Table
		{
			get
			{
				switch (DVGSystemClass.Product)
				{
					case (DVGSystemClass.Products.ELDEREN):
						return "Table";
					case (DVGSystemClass.Products.VALLEVAN):
						return "External Table";
					case (DVGSystemClass.Products.GXQUERY):
						return "Table";
					default:
						return "";
				}
			}
		}
	}
}
