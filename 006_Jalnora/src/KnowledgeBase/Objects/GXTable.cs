/*
 * Models a table object and the data linked to it: column attributes, primary key, indexes, sub-
 * and superordinated tables, and associated transactions, all obtained through the knowledge base.
 * The attribute views are rebuilt from KB.TableLookup on every read, while indexes, subordinations
 * and transactions are fetched once and cached in fields. The per-column flags on GXTableAttribute
 * decide which derived attribute lists a column falls into. The helper types are ArrayList-backed
 * lists filled through internal Add methods, and index definitions carry their ordered attributes,
 * each with a direction.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using Jalnora.KnowledgeBase.Collections;
using Jalnora.KnowledgeBase.Table;

namespace Jalnora.KnowledgeBase.Objects
{
    [GxObjectFactory(GXClass.Table), Serializable, XmlInclude(typeof(GXTable))]
    public class GXTable : GxObject
    {
        private GXTableAttributeList	m_AllAttributes;
        private Jalnora.KnowledgeBase.Collections.AttriList		m_Attributes;
        private Jalnora.KnowledgeBase.Collections.AttriList		m_PK;
        private Jalnora.KnowledgeBase.Collections.AttriList		m_RedundantAttributes;
        private Jalnora.KnowledgeBase.Collections.AttriList		m_NonRedundantAttributes;
        private GXTableIndexes	m_Indexes;
        private GXTableSubordinations	m_SubordinatedTables;
        private GXTableSubordinations	m_SuperordinatedTables;
        private ArrayList m_AssociatedTransactions;

        internal GXTable(GxModel model, int id, string name) : 
            base(model, id, name, GXClass.Table)
        {
        }
        /// <summary>
        /// Every read of this property, and of the attribute lists below it, calls
        /// LoadTableAttributes. The lists therefore reflect the lookup's current result, and the
        /// lookup is called again on each read.
        /// </summary>
        internal GXTableAttributeList AllAttributes
        {			
            get
            {
                LoadTableAttributes();
                return m_AllAttributes;
            }		
        }		
        public AttriList Attributes
        {
            get
            {
                LoadTableAttributes();
                return m_Attributes;
            }		
        }		
        public AttriList PK
        {			
            get
            {
                LoadTableAttributes();
                return m_PK;
            }		
        }
        /// <summary>
        /// Internal views that split the stored attributes by the redundancy flag; both are rebuilt
        /// on every read like the rest.
        /// </summary>
        internal AttriList RedundantAttributes
        {			
            get
            {
                LoadTableAttributes();
                return m_RedundantAttributes;
            }
        }		
        internal AttriList NonRedundantAttributes
        {			
            get
            {
                LoadTableAttributes();
                return m_NonRedundantAttributes;
            }
        }

        /// <summary>
        /// Fetched on the first read and kept; later reads return the same list even if the
        /// knowledge base has changed since.
        /// </summary>
        public ArrayList AssociatedTransactions
        {
            get
            {
                if (m_AssociatedTransactions == null)
                    m_AssociatedTransactions = KB.TableLookup.GetTableTransactions(this);
                return m_AssociatedTransactions;
            }
        }

        /// <summary>
        /// Matches by Id rather than by reference, returning true for the first table with the same
        /// id. An empty list gives false, and an item that is not a GXTable throws
        /// InvalidCastException from the foreach cast.
        /// </summary>
        public bool On(ArrayList tables)
        {			
            foreach (GXTable table in tables)
            {
                if (Id == table.Id)
                {
                    return true;
                }
            }
            return false;
        }		
        /// <summary>
        /// Fetched from the knowledge base once and cached; if the fetch returns null, the next
        /// read fetches again.
        /// </summary>
        public GXTableSubordinations SubordinatedTables
        {			
            get
            {
                if (m_SubordinatedTables == null)
                    m_SubordinatedTables = KB.GetSubordinatedTables(this);
                return m_SubordinatedTables;
            }
        }		
        /// <summary>
        /// Same caching as SubordinatedTables, applied to the tables this one depends on.
        /// </summary>
        public GXTableSubordinations SuperordinatedTables
        {			
            get
            {
                if (m_SuperordinatedTables == null)
                    m_SuperordinatedTables = KB.GetSuperordinatedTables(this);
                return m_SuperordinatedTables;
            }
        }		
        /// <summary>
        /// Same lazy caching through the table lookup.
        /// </summary>
        public GXTableIndexes Indexes
        {
            get
            {
                if (m_Indexes==null)
                    m_Indexes = KB.TableLookup.GetTableIndexes(this);
                return m_Indexes;
            }		
        }		

        /// <summary>
        /// Rebuilds all four derived lists from scratch, so repeated calls never accumulate
        /// entries. Only stored columns are considered. Each one goes into Attributes, also into PK
        /// when it is a key, and into exactly one of the redundant and non-redundant lists. For
        /// example, a stored key that is not redundant lands in Attributes, PK and
        /// NonRedundantAttributes, while an unstored column appears only in AllAttributes.
        /// </summary>
        private void LoadTableAttributes()
        {
            m_AllAttributes = KB.TableLookup.GetTableAttributes(this);
            m_Attributes = new AttriList() ;
            m_PK  = new AttriList() ;
            m_RedundantAttributes = new AttriList() ;
            m_NonRedundantAttributes = new AttriList() ;
			
            // foreach works on GXTableAttributeList through its public GetEnumerator, even though
            // that type does not implement IEnumerable.
            foreach (GXTableAttribute tblAttribute in m_AllAttributes)
            {
                if (tblAttribute.IsStored)
                {
                    m_Attributes.Add(tblAttribute.Attribute);
                    if (tblAttribute.IsKey)
                        m_PK.Add(tblAttribute.Attribute);						
                    if (tblAttribute.IsRedundant)
                        m_RedundantAttributes.Add(tblAttribute.Attribute);
                    else
                        m_NonRedundantAttributes.Add(tblAttribute.Attribute);
                }
            }
        }

    }
    /// <summary>
    /// Internal list of a table's columns. Add is internal so only this assembly fills it, and the
    /// indexer casts each item back to GXTableAttribute.
    /// </summary>
    internal class GXTableAttributeList
    {
        private ArrayList m_List = new ArrayList();

        public GXTableAttribute this[int index]
        {
            get
            {
                return (GXTableAttribute)m_List[index];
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

        internal int Add(GXTableAttribute att)
        {
            return m_List.Add(att);
        }

        #region IEnumerable Members

        public System.Collections.IEnumerator GetEnumerator()
        {
            return m_List.GetEnumerator();
        }

        #endregion
    }
    /// <summary>
    /// Wraps an attribute with its per-table flags. The attribute is fixed at construction, while
    /// every flag starts false until it is set.
    /// </summary>
    public class GXTableAttribute
    {
        private readonly GXAttribute		m_Attribute;
        private bool	m_IsKey;
        private bool	m_IsRedundant;
        private bool	m_IsStored;
        private bool	m_AllowNull;

        public GXTableAttribute(GXAttribute att)
        {
            m_Attribute = att;
        }

        public GXAttribute Attribute
        {
            get { return m_Attribute; }
        }
        public bool IsKey
        {
            get{return m_IsKey;}		
            set{m_IsKey = value;}		
        }
        public bool IsRedundant
        {
            get{return m_IsRedundant;}		
            set{m_IsRedundant = value;}		
        }
        public bool IsStored
        {
            get{return m_IsStored;}		
            set{m_IsStored = value;}		
        }
        /// <summary>
        /// AllowNull plays no part in LoadTableAttributes; only IsStored, IsKey and IsRedundant
        /// shape the derived lists.
        /// </summary>
        public bool AllowNull
        {
            get{return m_AllowNull;}		
            set{m_AllowNull = value;}		
        }
    }
    /// <summary>
    /// Ordered list of a table's indexes, filled through the internal Add and enumerated through
    /// the public GetEnumerator.
    /// </summary>
    public class GXTableIndexes
    {
        private ArrayList m_List = new ArrayList();

        public GXTableIndex this[int index]
        {
            get
            {
                return (GXTableIndex)m_List[index];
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
        internal int Add(GXTableIndex tableIndex)
        {
            return m_List.Add(tableIndex);
        }
        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            return m_List.GetEnumerator();
        }

        #endregion
    }
    /// <summary>
    /// Describes one index: its id, name, uniqueness, origin and ordered list of attributes.
    /// </summary>
    public class GXTableIndex 
    {
        public enum IndexType
        {
            /// <summary>
            /// The index values must be unique
            /// </summary>
            Unique = 1,
            /// <summary>
            /// The index values might be repeated
            /// </summary>
            Duplicate = 2
        }
        public enum IndexSource
        {
            /// <summary>
            /// The index created automatically by Elderen
            /// </summary>
            Auto = 1,
            /// <summary>
            /// The index created by the user
            /// </summary>
            User = 2
        }
        private int	m_Id;
        private string	m_Name = "";
        private IndexType	m_Type;
        private string	m_Description = "";
        private IndexSource	m_Source;
        /// <summary>
        /// Created together with the index so Attributes is never null; it is filled through the
        /// list's internal Add.
        /// </summary>
        private GXTableIndexAttributes	m_Attributes	= new GXTableIndexAttributes();

        public int Id
        {
            get{return m_Id;}		
            set{m_Id = value;}		
        }
        public string Name
        {
            get{return m_Name;}		
            set{m_Name = value;}		
        }
        public IndexType Type
        {
            get{return m_Type;}		
            set{m_Type = value;}		
        }
        public IndexSource Source
        {
            get{return m_Source;}		
            set{m_Source = value;}		
        }
        public GXTableIndexAttributes Attributes
        {
            get{return m_Attributes;}		
        }
        /// <summary>
        /// When no description was set, falls back to the description of the last attribute in the
        /// index, and to an empty string if the index has no attributes either. Assigning null also
        /// counts as set, since null differs from "", so null is then returned.
        /// </summary>
        public string Description
        {
            get
            {
                if (m_Description!="") 
                    return m_Description;
                else if (m_Attributes.Count>0)
                    return m_Attributes[m_Attributes.Count-1].Attribute.Description;
                else
                    return "";
            }		
            set{m_Description = value;}		
        }		
    }
    /// <summary>
    /// Unlike the other lists here, this one implements IEnumerable, so it can be passed wherever
    /// that interface is required.
    /// </summary>
    public class GXTableIndexAttributes : System.Collections.IEnumerable
    {
        #region Implementation of IEnumerable

        private ArrayList m_List = new ArrayList();

        public GXTableIndexAttribute this[int index]
        {
            get
            {
                return (GXTableIndexAttribute)m_List[index];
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
        internal int Add(GXTableIndexAttribute indexAtt)
        {
            return m_List.Add(indexAtt);
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return m_List.GetEnumerator();
        }
	#endregion
    }
    public class GXTableIndexAttribute
    {
        /// <summary>
        /// Ascending is 1 and Descending is 0, so a newly created index attribute counts as
        /// Descending until Order is set.
        /// </summary>
        public enum AttributeOrder
        {
            Ascending = 1,
            Descending = 0
        }
        private GXAttribute m_Attribute;
        private AttributeOrder			m_Order;

        public GXAttribute Attribute
        {
            get { return m_Attribute; }
            set { m_Attribute = value; }
        }
        public AttributeOrder Order
        {
            get{return m_Order;}		
            set{m_Order = value;}		
        }
        
    }
}
