/*
 * A growable list of form controls backed by a List, with a hand-written enumerator. Indexing,
 * adding, inserting and removing all pass straight to the list, so an out-of-range index throws
 * just as List does.
 */
using System;
using System.Collections.Generic;

namespace Vallevan.Metadata.Forms
{
	[Serializable]
	public class FormControlList : IFormControlList
	{
		private List<FormControl> m_Items = new List<FormControl>();

		public int Count
		{
			get { return m_Items.Count; }
		}

		public bool IsSynchronized
		{
			get { return false; }
		}

		public object SyncRoot
		{
			// The inner list serves as the lock object, though IsSynchronized is false and nothing
			// here takes a lock.
			get { return m_Items; }
		}

		public bool IsFixedSize
		{
			get { return false; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		public FormControl this[int index]
		{
			get { return m_Items[index]; }
			set { m_Items[index] = value; }
		}

		public int Add(FormControl value)
		{
			m_Items.Add(value);
			// Returns the new item's index; for example, the first add returns 0.
			return m_Items.Count - 1;
		}

		public void Clear()
		{
			m_Items.Clear();
		}

		public bool Contains(FormControl value)
		{
			return m_Items.Contains(value);
		}

		public int IndexOf(FormControl value)
		{
			return m_Items.IndexOf(value);
		}

		public void Insert(int index, FormControl value)
		{
			m_Items.Insert(index, value);
		}

		public void Remove(FormControl value)
		{
			m_Items.Remove(value);
		}

		public void RemoveAt(int index)
		{
			m_Items.RemoveAt(index);
		}

		public void CopyTo(FormControl[] array, int arrayIndex)
		{
			m_Items.CopyTo(array, arrayIndex);
		}

		public IFormControlEnumerator GetEnumerator()
		{
			return new Enumerator(m_Items);
		}

		/// <summary>
		/// Walks the live list, not a copy, so changing the list during a walk shifts what it sees.
		/// </summary>
		private class Enumerator : IFormControlEnumerator
		{
			private List<FormControl> m_Items;
			/// <summary>
			/// Starts before the first item, so Current is valid only after MoveNext returns true.
			/// </summary>
			private int m_Index = -1;

			public Enumerator(List<FormControl> items)
			{
				m_Items = items;
			}

			public FormControl Current
			{
				get { return m_Items[m_Index]; }
			}

			public bool MoveNext()
			{
				m_Index++;
				return m_Index < m_Items.Count;
			}

			public void Reset()
			{
				m_Index = -1;
			}
		}
	}
}
