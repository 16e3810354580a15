/*
 * Typed list of column attributes. Contains, Remove and IndexOf find items by object reference
 * through the CollectionBase list, not by name.
 */
using System.Collections;

namespace Jalnora.ReverseEngineering.Core.DB
{
	public class DBAttributeCollection : CollectionBase
	{
		public void Add(DBAttribute att)
		{
			List.Add(att);
		}

		public void Insert(int index, DBAttribute att)
		{
			List.Insert(index, att);
		}

		public void Remove(DBAttribute att)
		{
			List.Remove(att);
		}

		/// <summary>
		/// Puts newAtt where oldAtt was.
		/// </summary>
		public void Replace(DBAttribute oldAtt, DBAttribute newAtt)
		{
			// oldAtt must be in the list. Otherwise IndexOf returns -1 and the indexer throws.
			// Keeping the slot keeps the column's position, as DBTable.AttributeAsFK needs.
			List[List.IndexOf(oldAtt)] = newAtt;
		}

		public bool Contains(DBAttribute att)
		{
			return List.Contains(att);
		}

		public DBAttribute this[int index]
		{
			get { return (DBAttribute)List[index]; }
			set { List[index] = value; }
		}
	}
}
