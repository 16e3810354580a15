/*
 * Models a transaction as a tree of levels rooted at level 1, which is created together with the
 * object. It exposes the root level's key, attributes, description attribute and table. Flattened
 * attribute lists and the super key are computed on first request and cached in fields, so later
 * changes to the levels are not reflected in them. Subordinated tables are read from the root
 * level's table.
 */
using System;
using System.Xml.Serialization;
using Jalnora.KnowledgeBase.Collections;
using Jalnora.KnowledgeBase.Table;
using Jalnora.KnowledgeBase.Transaction;

namespace Jalnora.KnowledgeBase.Objects
{
    [GxObjectFactory(GXClass.Transaction), Serializable, XmlInclude(typeof(GXTransaction))]
    public class GXTransaction : GxObject
    {
        private GXTrnLevel m_Structure;
        private AttriList m_AllAttributes;
        private AttriList m_AllRelatedAttributes;
        private AttriList m_SuperKey;

        internal GXTransaction(GxModel model, int id, string name) : 
            base(model, id, name, GXClass.Transaction)
        {
            // The root level is created with id 1, which FirstLevel relies on.
            m_Structure = new GXTrnLevel(this, 1);
        }

        /// <summary>
        /// Delegates the search for the level id to the root level.
        /// </summary>
        public GXTrnLevel GetLevel(int id)
        {
            return m_Structure.GetLevel(id);
        }

        public GXTrnLevel FirstLevel
        {
            get 
            { 
                return GetLevel(1);
            }
        }

        // Indica todos los niveles inmediatamente subordinados al nivel actual
        public GXKnowledgeBase.GXTrnLevelList SuborLevels()
        {
            return m_Structure.SuborLevels();
        }

        public AttriList PK
        {
            get
            {
                return m_Structure.PK;
            }
        }
        /// <summary>
        /// Fetched from the knowledge base once; a null result is requested again on the next read.
        /// </summary>
        public AttriList SuperKey
        {
            get
            {
                if (m_SuperKey == null)
                {
                    m_SuperKey = KB.GetTransactionSuperKey(this);
                }
                return m_SuperKey;
            }
        }
        public AttriList Attributes
        {
            get
            {
                return m_Structure.Attributes;
            }
        }
        //Levanta todos los atributos incluyendo los de los subordinados
        public AttriList AllAttributes()
        {
            // Walks the levels depth first: a level's own attributes come before those of its
            // sublevels, in sublevel order. For example, root attributes A and B with one sublevel
            // holding C give A, B, C.
            if (m_AllAttributes == null)
            {
                m_AllAttributes = new AttriList();
                AllSuborAttris(m_Structure, m_AllAttributes);
            }
            return m_AllAttributes;
        }
        /// <summary>
        /// The knowledge base fills an empty list that is then cached here, so the loading runs
        /// once per transaction object.
        /// </summary>
        public AttriList AllRelatedAttributes()
        {
            if (m_AllRelatedAttributes == null)
            {
                m_AllRelatedAttributes = new AttriList();
                KB.LoadRelatedAttributes(this,m_AllRelatedAttributes);
            }
            return m_AllRelatedAttributes;
        }


        /// <summary>
        /// Recursive helper that appends into the single list passed down by the caller.
        /// </summary>
        private void AllSuborAttris(GXTrnLevel lvl, AttriList attris)
        {
            foreach (GXAttribute att in lvl.Attributes)
            {
                attris.Add(att);
            }
            foreach (GXTrnLevel subLvl in lvl.SuborLevels())
            {
                AllSuborAttris(subLvl,attris);
            }
        }

        public GXAttribute DescriptionAttribute
        {
            get
            {
                return this.FirstLevel.DescriptionAttribute;
            }
        }

        public GXTable Table
        {
            get 
            { 
                return m_Structure.Table;
            }
        }
        /// <summary>
        /// Reads through the root level's table, so it shares that table's cached subordination
        /// list.
        /// </summary>
        public GXTableSubordinations SubordinatedTables
        {
            get
            {
                return Table.SubordinatedTables;
            }		
        }


    }
}
