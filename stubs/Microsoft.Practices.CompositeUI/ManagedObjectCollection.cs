// Stand-in for the Composite UI Application Block (Microsoft.Practices.CompositeUI): the collections
// of a work item's objects; each one sees the objects of its type.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Practices.CompositeUI.Collections
{
	public class ManagedObjectCollection<TItem> : IEnumerable<TItem>
	{
		private WorkItem m_Owner;
		private Dictionary<string, object> m_Objects;
		private bool m_CreateOnIndex;

		internal ManagedObjectCollection(WorkItem owner, Dictionary<string, object> objects, bool createOnIndex)
		{
			m_Owner = owner;
			m_Objects = objects;
			m_CreateOnIndex = createOnIndex;
		}

		/// <summary>
		/// Looks in this work item, then in its parents; for commands, one not found is created here.
		/// </summary>
		public TItem this[string id]
		{
			get
			{
				for (WorkItem workItem = m_Owner; workItem != null; workItem = workItem.Parent)
				{
					object item = Find(workItem, id);
					if (item is TItem)
						return (TItem)item;
				}
				return m_CreateOnIndex ? AddNew<TItem>(id) : default(TItem);
			}
		}

		private static object Find(WorkItem workItem, string id)
		{
			object item;
			workItem.ItemsById().TryGetValue(id, out item);
			return item;
		}

		public TTypeToBuild AddNew<TTypeToBuild>()
		{
			return AddNew<TTypeToBuild>(null);
		}

		public TTypeToBuild AddNew<TTypeToBuild>(string id)
		{
			return (TTypeToBuild)AddNew(typeof(TTypeToBuild), id);
		}

		/// <summary>
		/// A work item is created first and then made a child before it is built up, so that its
		/// dependencies resolve from its own place in the tree.
		/// </summary>
		public object AddNew(Type typeToBuild, string id)
		{
			if (typeof(WorkItem).IsAssignableFrom(typeToBuild))
			{
				object workItem = Activator.CreateInstance(typeToBuild);
				Add(workItem, id);
				return workItem;
			}
			object item = m_Owner.BuildNew(typeToBuild);
			Store(item, id);
			return item;
		}

		public void Add(object item)
		{
			Add(item, null);
		}

		/// <summary>
		/// Builds up the object (injection, command handlers) unless it is already held.
		/// </summary>
		public void Add(object item, string id)
		{
			if (m_Objects.ContainsValue(item))
				return;
			WorkItem workItem = item as WorkItem;
			if (workItem != null)
				workItem.SetParent(m_Owner);
			Store(item, id);
			if (workItem != null)
				workItem.BuildUp(workItem);
			else
				m_Owner.BuildUp(item);
		}

		private void Store(object item, string id)
		{
			m_Objects[id ?? Guid.NewGuid().ToString()] = item;
		}

		public TItem Get(string id)
		{
			object item = Find(m_Owner, id);
			return item is TItem ? (TItem)item : default(TItem);
		}

		public TTypeToGet Get<TTypeToGet>(string id)
		{
			object item = Find(m_Owner, id);
			return item is TTypeToGet ? (TTypeToGet)item : default(TTypeToGet);
		}

		public void Remove(object item)
		{
			foreach (KeyValuePair<string, object> pair in m_Objects)
			{
				if (pair.Value == item)
				{
					m_Objects.Remove(pair.Key);
					return;
				}
			}
		}

		private List<TItem> List()
		{
			List<TItem> items = new List<TItem>();
			foreach (object item in m_Objects.Values)
			{
				if (item is TItem)
					items.Add((TItem)item);
			}
			return items;
		}

		public IEnumerator<TItem> GetEnumerator()
		{
			return List().GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
