using Jalnora.ReverseEngineering.Config.Util;

namespace Jalnora.ReverseEngineering.Core.DB
{
	/// <summary>
	/// Foreign key from a table to FKTableName, made of the attributes in FKAttributes.
	/// </summary>
	public class DBForeignKey
	{
		private string dbFKId = "";
		private string fkTableName = "";
		private bool isSubtypeGroup = false;
		private DBAttributeCollection fkAttributes = new DBAttributeCollection();

		public DBForeignKey()
		{
		}

		public DBForeignKey(string fkId, string fkTable)
		{
			dbFKId = fkId;
			fkTableName = fkTable;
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

		/// <summary>
		/// Set when the key makes its attributes subtypes of the referenced table's attributes.
		/// </summary>
		public bool IsSubtypeGroup
		{
			get { return isSubtypeGroup; }
			set { isSubtypeGroup = value; }
		}

		public DBAttributeCollection FKAttributes
		{
			get { return fkAttributes; }
			set { fkAttributes = value; }
		}

		/// <summary>
		/// Database name of the attribute of this key that points at the referenced table's
		/// attribute fkAttName; null when none does.
		/// </summary>
		public string AttNameForFKAttribute(string fkAttName)
		{
			foreach (DBAttribute att in fkAttributes)
			{
				DBAttributeFK attFK = ((DBFKAttribute)att).ForeignKeys.GetById(dbFKId);
				if (attFK != null && StringUtil.EqualsIgnoreCase(attFK.FKAttributeName, fkAttName))
					return att.ExternalName;
			}
			return null;
		}
	}
}
