namespace Jalnora.ReverseEngineering.Core.DB
{
	/// <summary>
	/// Column type as the database names it, with its length and decimals.
	/// </summary>
	public class DBDataType
	{
		private string name = "";
		private long length = 0;
		private int decimals = 0;

		public string Name
		{
			get { return name; }
			set { name = value; }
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
