/*
 * Two filtering enumerators over a form control list. ContainerEnumerator yields items whose
 * runtime type is the given type or a subclass of it, and NotContainerEnumerator yields every item
 * that is not a Container. Each returns itself from GetEnumerator, so the position is shared and
 * one instance gives a single pass until Reset.
 */
using System;
using System.Collections;

namespace Vallevan.Metadata.Forms
{
	[Serializable]
	internal class ContainerEnumerator : IEnumerator, IEnumerable
	{
		private IFormControlList m_List;
		private int m_CurrentIndex;
		private Type m_Type;

		public ContainerEnumerator(IFormControlList list, Type type)
		{
			m_List = list;
			m_CurrentIndex = -1;
			m_Type = type;
		}

		public IEnumerator GetEnumerator()
		{
			return this;
		}

		public object Current
		{
			get { return m_List[m_CurrentIndex]; }
		}

		public bool MoveNext()
		{
			do
			{
				m_CurrentIndex++;
			}
			// Skips items of other types; when none remain, the index stops at Count and false is
			// returned.
			while (m_CurrentIndex < m_List.Count &&
				!m_List[m_CurrentIndex].GetType().IsSubclassOf(m_Type) &&
				!m_List[m_CurrentIndex].GetType().Equals(m_Type));
			return m_CurrentIndex < m_List.Count;
		}

		public void Reset()
		{
			m_CurrentIndex = -1;
		}
	}

	[Serializable]
	internal class NotContainerEnumerator : IEnumerator, IEnumerable
	{
		private IFormControlList m_List;
		private int m_CurrentIndex;

		public NotContainerEnumerator(IFormControlList list)
		{
			m_List = list;
			m_CurrentIndex = -1;
		}

		public IEnumerator GetEnumerator()
		{
			return this;
		}

		public object Current
		{
			get { return m_List[m_CurrentIndex]; }
		}

		public bool MoveNext()
		{
			do
			{
				m_CurrentIndex++;
			}
			while (m_CurrentIndex < m_List.Count && m_List[m_CurrentIndex] is Container);
			return m_CurrentIndex < m_List.Count;
		}

		public void Reset()
		{
			m_CurrentIndex = -1;
		}
	}
}
