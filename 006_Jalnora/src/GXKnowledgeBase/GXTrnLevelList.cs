/*
 * Holds transaction levels in an untyped list that only this assembly can fill, and that callers
 * can count or enumerate in the order they were added.
 */
using System.Collections.Generic;

namespace GXKnowledgeBase
{
	public class GXTrnLevelList : System.Collections.IEnumerable
	{
		private System.Collections.ArrayList m_List = new System.Collections.ArrayList();
		
		internal void Add(Jalnora.KnowledgeBase.Transaction.GXTrnLevel level)
		{
			m_List.Add(level);
		}

		public int Count
		{
			get
			{
				return m_List.Count;
			}
		}

		#region IEnumerable Members

		public System.Collections.IEnumerator GetEnumerator()
		{
			return m_List.GetEnumerator();
		}

		#endregion
	}
}
