namespace Jalnora.ReverseEngineering.Core.DB
{
	/// <summary>
	/// Attribute that is part of one or more foreign keys of its table.
	/// </summary>
	public class DBFKAttribute : DBAttribute
	{
		private DBAttributeFKCollection foreignKeys = new DBAttributeFKCollection();

		public DBFKAttribute()
		{
		}

		public DBFKAttribute(DBAttribute att) : base(att)
		{
		}

		public DBAttributeFKCollection ForeignKeys
		{
			get { return foreignKeys; }
			set { foreignKeys = value; }
		}

		public override bool IsForeignKey
		{
			get { return true; }
			set { }
		}
	}
}
