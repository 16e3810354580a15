/*
 * Typed list of a table's indexes in insertion order. DBTable.CopyIndexesFrom refills it with new
 * DBIndex objects.
 */
using System.Collections;

namespace Jalnora.ReverseEngineering.Core.DB
{
	public class DBIndexCollection : CollectionBase
	{
		public void Add(DBIndex index)
		{
			List.Add(index);
		}

		public bool Contains(DBIndex index)
		{
			return List.Contains(index);
		}

		public DBIndex this[int index]
		{
			get { return (DBIndex)List[index]; }
			set { List[index] = value; }
		}
	}
}
