namespace Jalnora.ReverseEngineering.Core.DB
{
	/// <summary>
	/// The attribute of the referenced table that one foreign key attribute points at.
	/// </summary>
	public class DBAttributeFK
	{
		private string dbFKId;
		private string fkTableName;
		private string fkAttributeName;

		public DBAttributeFK()
		{
		}

		public DBAttributeFK(string fkId, string fkTable, string fkAttName)
		{
			dbFKId = fkId;
			fkTableName = fkTable;
			fkAttributeName = fkAttName;
		}

		public string DBFKId
		{
			get { return dbFKId; }
			set { dbFKId = value; }
		}

		public string FKTableName
		{
			get { return fkTableName; }
			set { fkTableName = value; }
		}

		public string FKAttributeName
		{
			get { return fkAttributeName; }
			set { fkAttributeName = value; }
		}
	}
}
