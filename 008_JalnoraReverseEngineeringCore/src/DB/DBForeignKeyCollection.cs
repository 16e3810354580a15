/*
 * Typed list of a table's foreign keys, kept in the order they were added.
 */
using System.Collections;

namespace Jalnora.ReverseEngineering.Core.DB
{
	public class DBForeignKeyCollection : CollectionBase
	{
		public void Add(DBForeignKey fk)
		{
			List.Add(fk);
		}

		public DBForeignKey this[int index]
		{
			get { return (DBForeignKey)List[index]; }
			set { List[index] = value; }
		}
	}
}
