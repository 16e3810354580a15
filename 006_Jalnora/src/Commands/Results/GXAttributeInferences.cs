/*
 * Indexed, enumerable list of attribute inferences; only this assembly can add entries, but any
 * caller can replace one through the indexer.
 */
using System.Collections;

namespace Jalnora.KnowledgeBase.Attribute
{
	public class GXAttributeInferences : IEnumerable
	{
		private ArrayList m_List = new ArrayList();

		internal int Add(GXAttributeInference attInference)
		{
			// Returns the index of the new entry.
			return m_List.Add(attInference);
		}

		public GXAttributeInference this[int index]
		{
			get{return (GXAttributeInference)m_List[index];}
			set{m_List[index] = value;}
		}

		public int Count
		{
			get{return m_List.Count;}
		}
		public IEnumerator GetEnumerator()
		{
			return m_List.GetEnumerator();
		}
	}
}
