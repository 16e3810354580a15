/*
 * Holds a subtype group's attribute list and splits it on demand into inferred and non-inferred
 * attributes. A plain ArrayList-backed collection of groups is defined alongside it.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using Jalnora.KnowledgeBase.Collections;

namespace Jalnora.KnowledgeBase.Objects
{
    [GxObjectFactory(GXClass.SubtypeGroup), Serializable, XmlInclude(typeof(GXSubtypeGroup))]
    public class GXSubtypeGroup : GxObject
    {
        private AttriList m_Attributes = new AttriList();

        public GXSubtypeGroup(GxModel model, int id, string name) :
            base(model, id, name, GXClass.SubtypeGroup)
        {
        }

        public AttriList Attributes
        {
            get
            {
                return m_Attributes;
            }
        }

        /// <summary>
        /// Builds a new list on each access, holding every attribute whose AttClass is not
        /// Inferred. Together with InferredAttributes it splits Attributes into two disjoint parts,
        /// each keeping the original order.
        /// </summary>
        public AttriList PrimaryAttributes
        {
            get
            {
                AttriList att = new AttriList();
                foreach (GXAttribute attribute in Attributes)
                {
                    if (attribute.AttClass != AttributeClass.Inferred)
                        att.Add(attribute);
                }
                return att;
            }
        }

        /// <summary>
        /// Complement of PrimaryAttributes and also rebuilt on every read, so adding to the
        /// returned list does not change the group itself.
        /// </summary>
        public AttriList InferredAttributes
        {
            get
            {
                AttriList att = new AttriList();
                foreach (GXAttribute attribute in Attributes)
                {
                    if (attribute.AttClass == AttributeClass.Inferred)
                        att.Add(attribute);
                }
                return att;
            }
        }

    }
    
    /// <summary>
    /// Indexed, counted list of groups. It does not declare IEnumerable, but foreach still works
    /// through its public GetEnumerator. Add is internal, so only this assembly fills it.
    /// </summary>
    public class GXSubtypeGroupList
    {
        private ArrayList m_List = new ArrayList();

        public GXSubtypeGroup this[int index]
        {
            get
            {
                // The stored item is cast back to GXSubtypeGroup; an index outside 0..Count-1
                // throws from the ArrayList.
                return (GXSubtypeGroup)m_List[index];
            }
            set
            {
                m_List[index] = value;
            }
        }
        public int Count
        {
            get
            {
                return m_List.Count;
            }
        }
        internal int Add(GXSubtypeGroup group)
        {
            return m_List.Add(group);
        }

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            return m_List.GetEnumerator();
        }

        #endregion
    }
}
