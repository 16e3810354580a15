/*
 * Holds pairs of a superordinate and a subordinated attribute in an ArrayList. Each pair gets its
 * two GXAttribute objects when it is built, either looked up by id through the KnowledgeBase or
 * passed in directly. The collection finds a pair by either side using IsEqual, returning the
 * first match or null. It can also build AttriLists of either side, or comma-joined text, from its
 * pairs.
 */
using System.Collections;

namespace Jalnora.KnowledgeBase.Table
{
	public class GXSubordinationAttributes
	{
		private ArrayList m_List = new ArrayList();

		internal int Add(GXSubordinationAttribute att)
		{
			return m_List.Add(att);
		}

		/// <summary>
		/// Appends each pair of the other collection in order, with no check for duplicates.
		/// </summary>
		internal void Add(GXSubordinationAttributes atts)
		{
			foreach (GXSubordinationAttribute att in atts)
				Add(att);
		}

		public GXSubordinationAttribute this[int index]
		{
			get { return (GXSubordinationAttribute)m_List[index]; }
			set { m_List[index] = value; }
		}

		/// <summary>
		/// Linear scan: the first pair whose subordinated side IsEqual the argument wins, and null
		/// comes back when none matches.
		/// </summary>
		public GXSubordinationAttribute GetBySubordinatedAttribute(Objects.GXAttribute att)
		{
			foreach (GXSubordinationAttribute subt in this)
				if (subt.SubordinatedAttribute.IsEqual(att))
					return subt;
			return null;
		}
		public GXSubordinationAttribute GetBySuperordinatedAttribute(Objects.GXAttribute att)
		{
			foreach (GXSubordinationAttribute subt in this)
				if (subt.SuperAttribute.IsEqual(att))
					return subt;

			return null;
		}

		public int Count
		{
			get { return m_List.Count; }
		}

		/// <summary>
		/// Calls Add once per pair, in list order.
		/// </summary>
		public Collections.AttriList GetSubordinated()
		{
			Collections.AttriList all = new Collections.AttriList();

			foreach(GXSubordinationAttribute subt in this)
				all.Add(subt.SubordinatedAttribute);

			return all;
		}

		public Collections.AttriList GetSuperordinated()
		{
			Collections.AttriList all = new Collections.AttriList();

			foreach(GXSubordinationAttribute subt in this)
				all.Add(subt.SuperAttribute);

			return all;
		}

		public override string ToString()
		{ 
			string s = "";

			// Example: pairs with super A and sub B, then super C and sub D, give "B (A), C (D)";
			// the first item gets no separator because s is still empty.
			foreach(GXSubordinationAttribute subt in this)
				s += (s != "" ? ", " : "") + subt.ToString();

			return s;
		}

		/// <summary>
		/// The public GetEnumerator lets foreach run over the collection, as the loops above do.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return m_List.GetEnumerator();
		}
	}

	public class GXSubordinationAttribute
	{
		private KnowledgeBase m_KB;

		private Objects.GXAttribute	m_SuperAttribute;
		private Objects.GXAttribute	m_SubordinatedAttribute;

		internal GXSubordinationAttribute(KnowledgeBase kb, int superAttrId, int subAttrId)
		{
			m_KB = kb;
			m_SuperAttribute = m_KB.GetAttribute(superAttrId);
			m_SubordinatedAttribute = m_KB.GetAttribute(subAttrId);
		}
		/// <summary>
		/// Takes the attributes as given, with no KnowledgeBase lookup.
		/// </summary>
		internal GXSubordinationAttribute(KnowledgeBase kb, Objects.GXAttribute superAtt, Objects.GXAttribute subAtt)
		{
			m_SuperAttribute = superAtt;
			m_SubordinatedAttribute = subAtt;
		}

		public Objects.GXAttribute SuperAttribute
		{
			get { return m_SuperAttribute; }
		}
		public Objects.GXAttribute SubordinatedAttribute
		{
			get { return m_SubordinatedAttribute; }
		}

		/// <summary>
		/// True when both sides are the same attribute by IsEqual.
		/// </summary>
		internal bool IsSameAttribute()
		{
			return SuperAttribute.IsEqual(SubordinatedAttribute);
		}

		public override string ToString()
		{
			return string.Format("{0} ({1})", SubordinatedAttribute.Name, SuperAttribute.Name);
		}
	}
}
