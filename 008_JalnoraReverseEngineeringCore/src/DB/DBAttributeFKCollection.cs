using System.Collections;
using Jalnora.ReverseEngineering.Config.Util;

namespace Jalnora.ReverseEngineering.Core.DB
{
	/// <summary>
	/// The foreign keys one attribute takes part in.
	/// </summary>
	public class DBAttributeFKCollection : CollectionBase
	{
		public void Add(DBAttributeFK fk)
		{
			List.Add(fk);
		}

		public DBAttributeFK this[int index]
		{
			get { return (DBAttributeFK)List[index]; }
			set { List[index] = value; }
		}

		/// <summary>
		/// The keys that point at the table tableName.
		/// </summary>
		public DBAttributeFKCollection this[string tableName]
		{
			get
			{
				DBAttributeFKCollection fks = new DBAttributeFKCollection();
				foreach (DBAttributeFK fk in List)
				{
					if (StringUtil.EqualsIgnoreCase(fk.FKTableName, tableName))
						fks.Add(fk);
				}
				return fks;
			}
		}

		/// <summary>
		/// The key with that id; null when there is none.
		/// </summary>
		public DBAttributeFK GetById(string fkId)
		{
			foreach (DBAttributeFK fk in List)
			{
				if (fk.DBFKId.Equals(fkId))
					return fk;
			}
			return null;
		}

		/// <summary>
		/// Names of the tables the keys point at.
		/// </summary>
		public ArrayList RelatedTables
		{
			get
			{
				ArrayList tables = new ArrayList();
				foreach (DBAttributeFK fk in List)
				{
					if (!tables.Contains(fk.FKTableName))
						tables.Add(fk.FKTableName);
				}
				return tables;
			}
		}
	}
}
