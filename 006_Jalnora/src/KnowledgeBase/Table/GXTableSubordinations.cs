/*
 * Records subordination links between pairs of tables. Each GXTableSubordination pairs a
 * superordinated and a subordinated table with the attributes that relate them.
 * GXTableSubordinations is an ArrayList-backed list of such links, filled through its internal
 * Add.
 */
using System;
using System.Collections;
using Jalnora.KnowledgeBase.Objects;

namespace Jalnora.KnowledgeBase.Table
{
    public class GXTableSubordinations
	{
		private ArrayList	m_List			= new ArrayList();

		public GXTableSubordination this[int index]		
		{			
			get
			{
				return (GXTableSubordination)m_List[index];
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

		internal int Add(GXTableSubordination subordination)
		{
			return m_List.Add(subordination);
		}

		#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
			return m_List.GetEnumerator();
		}

		#endregion
	}

    public class GXTableSubordination
    {
        private GXTable m_SuperordinatedTable;
        private GXTable m_SubordinatedTable;
        private GXSubordinationAttributes m_SubordinationAttributes;

        /// <summary>
        /// The attribute list starts empty and has no setter, so it is only ever filled, never
        /// replaced.
        /// </summary>
        internal GXTableSubordination(GXTable superTable, GXTable subTable)
        {
            m_SuperordinatedTable = superTable;
            m_SubordinatedTable = subTable;
            m_SubordinationAttributes = new GXSubordinationAttributes();
        }

        public GXTable SuperordinatedTable
        {
            get
            {
                return m_SuperordinatedTable;
            }
            set
            {
                m_SuperordinatedTable = value;
            }
        }
        public GXTable SubordinatedTable
        {
            get
            {
                return m_SubordinatedTable;
            }
            set
            {
                m_SubordinatedTable = value;
            }
        }

        public GXSubordinationAttributes SubordinationAttributes
        {
            get
            {
                return m_SubordinationAttributes;
            }
        }

        /// <summary>
        /// True as soon as one attribute pair is not the same attribute; an empty list gives false.
        /// </summary>
        internal bool IsSubtypeBased
        {
            get
            {
                foreach (GXSubordinationAttribute attribute in this.SubordinationAttributes)
                {
                    if (!attribute.IsSameAttribute())
                        return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Upper-cases both table names. For example, Invoice subordinated to Customer gives
        /// "[INVOICE (CUSTOMER)] " followed by the attribute list's own text. Throws
        /// NullReferenceException if either table is null.
        /// </summary>
        public override string ToString()
        {
            return string.Format("[{0} ({1})] {2}", this.SubordinatedTable.Name.ToUpper(), this.SuperordinatedTable.Name.ToUpper(), this.SubordinationAttributes.ToString());
        }        
    }		

}
