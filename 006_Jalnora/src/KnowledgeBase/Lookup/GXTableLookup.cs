/*
 * Reads tables of the default model and data related to them from the knowledge base. The
 * overrides give the TABLE query for lookup by id or by name and map TblId, TblNam and TblDsc into
 * a GXTable. Nothing extra is loaded on retrieval. Each public method instead runs its own query
 * keyed by the table id: TblAtt for column flags, TrnLvl for the transactions whose levels use the
 * table, and Index followed by IdxAtt for indexes and their ordered attributes.
 */
using System;
using System.Collections;
using Jalnora.KnowledgeBase.Objects;
using Jalnora.KnowledgeBase.Collections;

namespace Jalnora.KnowledgeBase.Lookup
{
    internal class GXTableLookup : GXBaseLookup
    {

        public GXTableLookup(KnowledgeBase kb) : base(kb)
        {
        }
        //--------    ID/Name Lookup           //----------
        protected override string GetRetrieveByIdString(int id)
        {
            return GetQueryString("TABLE", string.Format("MdlId = {0} AND TblId = {1}", GxModel.DEFAULT_MODEL, id));
        }

        protected override string GetRetrieveByNameString(string name)
        {
            // Quotes in the name are doubled and a null name becomes empty, as in the other name
            // lookups.
            return GetQueryString("TABLE", string.Format("MdlId = {0} AND TblNam = \"{1}\"", GxModel.DEFAULT_MODEL, (name ?? string.Empty).Replace("\"", "\"\"")));
        }

        protected override IGxObject RetrieveRowData(KnowledgeBaseQuery query)
        {
            GXTable tab = (GXTable)ObjectFactory.CreateObject(m_KB.DesignModel,
                GXClass.Table, (int)query["TblId"], (string)query["TblNam"]);
            tab.Description = (string)query["TblDsc"];
            return tab;
        }
        /// <summary>
        /// A table needs nothing beyond its row here; its attributes, transactions and indexes are
        /// loaded on demand by the methods below.
        /// </summary>
        protected override void RetrieveExtraData(IGxObject obj)
        {
        }

        public GXTableAttributeList GetTableAttributes(GXTable table)
        {
            GXTableAttributeList atts = new GXTableAttributeList();
            // Each TblAtt row becomes one GXTableAttribute. In every flag column, a value of 1
            // means true and any other value means false.
            using (KnowledgeBaseQuery query = m_KB.ExecuteQuery("TblAtt", string.Format("MdlId = {0} and TblId = {1}", GxModel.DEFAULT_MODEL, table.Id)))
            {
                while (query.Read())
                {
                    GXAttribute att = m_KB.GetAttribute((int)query["AttId"]);
                    GXTableAttribute tableAtt = new GXTableAttribute(att);
                    tableAtt.IsStored = ((int)query["TblAttStd"]) == 1;
                    tableAtt.IsKey = ((int)query["TblAttIsKey"]) == 1;
                    tableAtt.IsRedundant = ((int)query["TblAttRed"]) == 1;
                    tableAtt.AllowNull = ((int)query["TblAttAllowNulls"]) == 1;
                    atts.Add(tableAtt);
                }
            }
            return atts;
        }

        public ArrayList GetTableTransactions(GXTable table)
        {
            ArrayList transactions = new ArrayList();
            // A transaction is added once per matching TrnLvl row, and repeats are not removed.
            using (KnowledgeBaseQuery query = m_KB.ExecuteQuery("TrnLvl", string.Format("MdlId = {0} and TblId = {1}", GxModel.DEFAULT_MODEL, table.Id)))
            {
                while (query.Read())
                {
                    transactions.Add(m_KB.GetTransaction((int)query["TrnId"]));
                }
            }
            return transactions;
        }

        public GXTableIndexes GetTableIndexes(GXTable table)
        {
            GXTableIndexes indexes = new GXTableIndexes();
            // Indexes are stored against generic objects, so the filter identifies the table by
            // its class number together with its id.
            string query = string.Format("MdlId = {0} AND ObjCls = {1} AND ObjId = {2}", GxModel.DEFAULT_MODEL, (int)GXClass.Table, table.Id);
            using (KnowledgeBaseQuery qry = m_KB.ExecuteQuery("Index", query))
            {
                while (qry.Read())
                {
                    GXTableIndex tableIndex = new GXTableIndex();
                    tableIndex.Id = (int)qry["IdxId"];
                    tableIndex.Name = (string)qry["IdxNam"];
                    // IdxTyp and IdxSrc are cast straight to the enums, so the stored numbers must
                    // match the enum values.
                    tableIndex.Type = (GXTableIndex.IndexType)qry["IdxTyp"];
                    tableIndex.Source = (GXTableIndex.IndexSource)qry["IdxSrc"];

                    // Runs inside the read loop, so one IdxAtt query is issued per index row while
                    // the Index reader is still open.
                    LoadIndexAttributes(table, tableIndex);
                    indexes.Add(tableIndex);
                }
            }
            return indexes;
        }

        private void LoadIndexAttributes(GXTable table, GXTableIndex tableIndex)
        {
            string query = string.Format("MdlId = {0} AND ObjCls = {1} AND ObjId = {2} AND IdxId = {3}", GxModel.DEFAULT_MODEL, (int)GXClass.Table, table.Id, tableIndex.Id);
            using (KnowledgeBaseQuery qry = m_KB.ExecuteQuery("IdxAtt", query))
            {
                while (qry.Read())
                {
                    GXTableIndexAttribute index = new GXTableIndexAttribute();
                    index.Attribute = m_KB.GetAttribute((int)qry["AttId"]);
                    // IdxOrder is cast directly to AttributeOrder, giving the sort direction of
                    // this attribute within the index.
                    index.Order = (GXTableIndexAttribute.AttributeOrder)qry["IdxOrder"];
                    tableIndex.Attributes.Add(index);
                }
            }
        }

    }
}
