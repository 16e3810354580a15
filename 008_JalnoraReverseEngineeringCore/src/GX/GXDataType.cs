namespace Jalnora.ReverseEngineering.Core.GX
{
	/// <summary>
	/// Type of an attribute in the knowledge base: Numeric, Character, VarChar, ShortVarChar,
	/// Date, TimeDate, BLOb, Boolean or GUID, with its length and decimals.
	/// </summary>
	public class GXDataType
	{
		private string type = "";
		private long length = 0;
		private int decimals = 0;

		public string Type
		{
			get { return type; }
			set { type = value; }
		}

		public long Length
		{
			get { return length; }
			set { length = value; }
		}

		public int Decimals
		{
			get { return decimals; }
			set { decimals = value; }
		}
	}
}
