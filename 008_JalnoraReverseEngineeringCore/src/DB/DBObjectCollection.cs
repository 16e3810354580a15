using System.Collections;

namespace Jalnora.ReverseEngineering.Core.DB
{
	public class DBObjectCollection : CollectionBase
	{
		public void Add(DBObject obj)
		{
			List.Add(obj);
		}

		/// <summary>
		/// Appends every object of the collection; a null collection adds nothing.
		/// </summary>
		public void AddRange(DBObjectCollection objs)
		{
			if (objs == null)
				return;
			foreach (DBObject obj in objs)
				List.Add(obj);
		}

		public void Remove(DBObject obj)
		{
			List.Remove(obj);
		}

		/// <summary>
		/// Removes every object of the collection that is in this one.
		/// </summary>
		public void Remove(DBObjectCollection objs)
		{
			foreach (DBObject obj in objs)
			{
				if (List.Contains(obj))
					List.Remove(obj);
			}
		}

		public bool Contains(DBObject obj)
		{
			return List.Contains(obj);
		}

		public DBObject this[int index]
		{
			get { return (DBObject)List[index]; }
			set { List[index] = value; }
		}
	}
}
