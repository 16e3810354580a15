using System.Collections;
using Jalnora.KnowledgeBase.Objects;

namespace Jalnora.KnowledgeBase.Collections
{
	/// <summary>
	/// Ordered list of attributes. Attributes are compared with GxObject.IsEqual, so two
	/// instances of the same attribute match.
	/// </summary>
	public class AttriList : IEnumerable
	{
		private ArrayList m_List = new ArrayList();

		public GXAttribute this[int index]
		{
			get { return (GXAttribute)m_List[index]; }
		}

		public int Count
		{
			get { return m_List.Count; }
		}

		public int Add(GXAttribute att)
		{
			return m_List.Add(att);
		}

		public bool Contains(GXAttribute att)
		{
			foreach (GXAttribute a in m_List)
			{
				if (a.IsEqual(att))
					return true;
			}
			return false;
		}

		/// <summary>
		/// True when every attribute of atts is in this list.
		/// </summary>
		public bool Contains(AttriList atts)
		{
			foreach (GXAttribute a in atts)
			{
				if (!Contains(a))
					return false;
			}
			return true;
		}

		/// <summary>
		/// Same attributes in both lists, in any order.
		/// </summary>
		public bool IsEqual(AttriList atts)
		{
			return Count == atts.Count && Contains(atts) && atts.Contains(this);
		}

		/// <summary>
		/// The attributes of this list that are not in atts, in this list's order.
		/// </summary>
		public AttriList Diff(AttriList atts)
		{
			AttriList diff = new AttriList();
			foreach (GXAttribute a in m_List)
			{
				if (!atts.Contains(a))
					diff.Add(a);
			}
			return diff;
		}

		public IEnumerator GetEnumerator()
		{
			return m_List.GetEnumerator();
		}
	}
}
