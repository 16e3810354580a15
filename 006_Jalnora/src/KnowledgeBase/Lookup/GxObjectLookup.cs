/*
 * Retrieves objects of every class from the Object table of one model, which is the default model
 * unless the constructor is given another id. Each row becomes a GxObject with its id, name, class
 * and its update and specification times. GetAll returns every object of the model without calling
 * RetrieveExtraData or AddItem.
 */
using System;

using Jalnora.KnowledgeBase.Objects;
using Jalnora.KnowledgeBase.Collections;

namespace Jalnora.KnowledgeBase.Lookup
{
    internal class GxObjectLookup : GXBaseLookup
    {
        /// <summary>
        /// The model id used by every query in this class, fixed when the object is constructed.
        /// </summary>
        private int model = GxModel.DEFAULT_MODEL;
        internal GxObjectLookup(KnowledgeBase kb)
            : base(kb) 
        {
        }
        internal GxObjectLookup(KnowledgeBase kb, int model)
            : base(kb)
        {
            this.model = model;
        }
        //--------    ID/Name Lookup           //----------
        protected override string GetRetrieveByIdString(int id)
        {
            return GetQueryString("Object", string.Format("MdlId = {0} and ObjId = {1}", model, id));
        }

        protected override string GetRetrieveByNameString(string name)
        {
            return string.Format("SELECT * FROM Object WHERE MdlId = {0} and ObjNam = \"{1}\"", model, (name ?? string.Empty).Replace("\"", "\"\""));
        }

        public GxObjectCollection GetAll()
        {
            GxObjectCollection coll = new GxObjectCollection();
            using (KnowledgeBaseQuery query = m_KB.ExecuteQuery(
                GetQueryString("OBJECT", string.Format("MdlId = {0}", model))))
            {
                while (query.Read())
                {
                    GxObject e = RetrieveRowData(query) as GxObject;
                    coll.Add(e);
                }
            }
            return coll;
        }

        protected override void RetrieveExtraData(IGxObject obj)
        {
        }

        protected override IGxObject RetrieveRowData(KnowledgeBaseQuery query)
        {
            // Objects are attached to the knowledge base's design model whatever value the model
            // field had in the query.
            GxObject o = new GxObject(m_KB.DesignModel, (int)query["ObjId"],
                                        (string)query["ObjNam"], (GXClass)query["ObjCls"]);
            // These two timestamps decide GxObject.ShouldGenerate.
            o.UpdateTime = (DateTime)query["ObjUpdTS"];
            o.SpecifyTime = (DateTime)query["ObjSpcTS"];
			return o;
        }
    }
}
