/*
 * Retrieves transactions of the default model, which are stored as Object rows of the Transaction
 * class, and rebuilds their level structure. After a transaction row is mapped, RetrieveExtraData
 * calls LoadStructure, which reads TrnStructure and attaches each item to its level. GetNames
 * caches the sorted names until Clear resets them. GetTrnLevelTable maps a level to its table
 * through TrnLvl.
 */
using System;
using System.Collections;
using Jalnora.KnowledgeBase.Objects;
using Jalnora.KnowledgeBase.Transaction;
using Jalnora.KnowledgeBase.Enums;

namespace Jalnora.KnowledgeBase.Lookup
{
    internal class GXTransactionLookup : GXBaseLookup
    {
        /// <summary>
        /// Transaction names sorted case-insensitively. The field is null until GetNames first runs
        /// and becomes null again after Clear.
        /// </summary>
        private ArrayList m_TransactionNames;

        public GXTransactionLookup(KnowledgeBase kb) : base(kb)
        {
        }
        internal override void Clear()
        {
            // Dropping the cache together with the base state makes the next GetNames call query
            // the names again.
            base.Clear();
            m_TransactionNames = null;
        }
        //--------    ID/Name Lookup           //----------
        protected override string GetRetrieveByIdString(int id)
        {
            return GetQueryString("Object", string.Format("MdlId = {0} AND ObjCls = {1} AND ObjId = {2}", GxModel.DEFAULT_MODEL, (int)GXClass.Transaction, id));
        }

        protected override string GetRetrieveByNameString(string name)
        {
            return GetQueryString("Object", string.Format("MdlId = {0} AND ObjCls = {1} AND ObjNam = \"{2}\"", GxModel.DEFAULT_MODEL, (int)GXClass.Transaction, (name ?? string.Empty).Replace("\"", "\"\"")));
        }

        protected override IGxObject RetrieveRowData(KnowledgeBaseQuery query)
        {
            GXTransaction trn = (GXTransaction)ObjectFactory.CreateObject(m_KB.DesignModel,
                GXClass.Transaction, (int)query["ObjId"], (string)query["ObjNam"]);
            trn.Description = (string)query["ObjDsc"];
            return trn;
        }
        protected override void RetrieveExtraData(IGxObject obj)
        {
            LoadStructure((GXTransaction)obj);
        }

        public ArrayList GetNames()
        {
            if (m_TransactionNames == null)
            {
                m_TransactionNames = new ArrayList();
                using (KnowledgeBaseQuery query = m_KB.ExecuteQuery("OBJECT", string.Format("MdlId = {0} and ObjCls = {1}", GxModel.DEFAULT_MODEL, (int)GXClass.Transaction)))
                {
                    while (query.Read())
                    {
                        m_TransactionNames.Add(query["ObjNam"]);
                    }
                }
                // The order ignores case, so "beta" and "Alpha" come back as "Alpha", "beta".
                m_TransactionNames.Sort(new CaseInsensitiveComparer());
            }
            // The cached list itself is returned, so a caller that changes it changes what later
            // calls see.
            return m_TransactionNames;
        }

        public void LoadStructure(GXTransaction trn)
        {
            using (KnowledgeBaseQuery query = m_KB.ExecuteQuery("TrnStructure",
                string.Format("MdlId = {0} and TrnId = {1}", GxModel.DEFAULT_MODEL, trn.Id)))
            {
                while (query.Read())
                {
                    int lvlId = (int)query["TrnLvlId"];
                    int ItmTyp = (int)query["TrnItmTyp"];
                    int ItmId = (int)query["TrnItmId"];
                    bool isKey = ((int)query["TrnItmIsKey"]) == 1;
                    // Each row names its level by id. An attribute item is added to that level
                    // with its key flag, and any other item type creates a child level whose id is
                    // the item id.
                    GXTrnLevel trnLevel = trn.GetLevel(lvlId);
                    if (ItmTyp == (int)GXTrnItemType.Attribute)
                    {
                        GXAttribute att = m_KB.GetAttribute(ItmId);
                        trnLevel.AddAttribute(att, isKey);
                    }
                    else
                    {
                        GXTrnLevel child = new GXTrnLevel(trn, ItmId);
                        trnLevel.AddLevel(child);
                    }
                }
            }
        }

        public GXTable GetTrnLevelTable(GXTrnLevel level)
        {
            using (KnowledgeBaseQuery query = m_KB.ExecuteQuery("TrnLvl", 
                string.Format("MdlId = {0} and TrnId = {1} and TrnLvlId = {2}", 
                    GxModel.DEFAULT_MODEL, level.Transaction.Id, level.Id)))
            {
                // Only the first TrnLvl row is used. With no row, the exception names the
                // transaction and level, for example "Transaction Level Customer-1 does not have
                // an associated table."
                if (query.Read())
                {
                    return m_KB.GetTable((int)query["TblId"]);
                }
                throw new Exceptions.KnowledgeBaseException(string.Format("Transaction Level {0}-{1} does not have an associated table.", 
                                level.Transaction.Name, level.Id));
            }
        }
    }
}
