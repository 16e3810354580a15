/*
 * Loads models from the Model table, either one at a time by id or name through the overrides, or
 * all at once with GetAll. These queries are not filtered by the default model, since they list
 * the models themselves. Each row gives the id, name, path and table timestamp, and
 * RetrieveExtraData then sets the model type from the MDLTYPE row in Property.
 */
using System;
using Jalnora.KnowledgeBase.Objects;
using Jalnora.KnowledgeBase.Collections;

namespace Jalnora.KnowledgeBase.Lookup
{
    internal class GXModelLookup : GXBaseLookup
    {
        
        internal GXModelLookup(KnowledgeBase kb)
            : base(kb)
        {
        }

        //--------    ID/Name Lookup           //----------
        protected override string GetRetrieveByIdString(int id)
        {			
            return GetQueryString("Model", string.Format("MdlId = {0}", id.ToString()));
        }

        protected override string GetRetrieveByNameString(string name)
        {
            return string.Format("SELECT * FROM Model WHERE MdlNam = \"{0}\"", (name ?? string.Empty).Replace("\"", "\"\""));
        }

        public GxModelCollection GetAll()
        {
            GxModelCollection coll = new GxModelCollection();
            using (KnowledgeBaseQuery query = m_KB.ExecuteQuery("SELECT * FROM Model"))
            {
                while (query.Read())
                {
                    IGxObject obj = RetrieveRowData(query);
                    // Each model is passed to the inherited AddItem as well as added to the
                    // returned collection.
                    AddItem(obj);
                    coll.Add(obj as GxModel);
                }
            }
            // Extra data is read only after the Model reader has been disposed, so no Model query
            // is still open while the Property queries run.
            foreach (GxModel obj in coll)
            {
                RetrieveExtraData(obj);
            }
            return coll;
        }

        protected override void RetrieveExtraData(IGxObject obj)
        {
            GxModel model = obj as GxModel;
            using (KnowledgeBaseQuery query = m_KB.ExecuteQuery(
								string.Format("SELECT * FROM Property WHERE MdlId={0} AND PropId=\"{1}\"", 
                                    model.Id, "MDLTYPE")))
            {
                // Without an MDLTYPE row the model keeps its existing Type. Enum.Parse throws when
                // the stored text names no ModelType member or value.
                if (query.Read())
                {
                    model.Type = (GxModel.ModelType)Enum.Parse(typeof(GxModel.ModelType), query["PropValue"].ToString());
                }
            }
        }

        protected override IGxObject RetrieveRowData(KnowledgeBaseQuery query)
        {
            GxModel m = new GxModel(m_KB, (int)query["MdlId"]);
            m.Name = (string)query["MdlNam"];
            m.RelPath = (string)query["MdlPath"];
            m.TableModified = (DateTime)query["MdlTblUpdTS"];
            return m;
        }
    }
}
