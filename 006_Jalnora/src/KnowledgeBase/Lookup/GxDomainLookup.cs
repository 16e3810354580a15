/*
 * Maps Domain rows of the default model, looked up by id or by name, into GXDomain objects
 * carrying description, type, length and decimals. A domain loads nothing beyond its own row.
 */
using System;

using Jalnora.KnowledgeBase.Objects;
using Jalnora.KnowledgeBase.Collections;

namespace Jalnora.KnowledgeBase.Lookup
{
    internal class GXDomainLookup : GXBaseLookup
    {

        public GXDomainLookup(KnowledgeBase kb) : base(kb)
        {
        }
        //--------    ID/Name Lookup           //----------
        protected override string GetRetrieveByIdString(int id)
        {
            return GetQueryString("Domain", string.Format("MdlId = {0} AND DomId = {1}", GxModel.DEFAULT_MODEL, id));
        }

        protected override string GetRetrieveByNameString(string name)
        {
            // Writes the full SELECT itself instead of calling GetQueryString, still doubling
            // quotes and treating a null name as empty.
            return string.Format("SELECT * FROM Domain WHERE MdlId = {0} AND DomNam = \"{1}\"", GxModel.DEFAULT_MODEL, (name ?? string.Empty).Replace("\"", "\"\""));
        }

        protected override IGxObject RetrieveRowData(KnowledgeBaseQuery query)
        {
            GXDomain dom = (GXDomain)ObjectFactory.CreateObject(m_KB.DesignModel,
                GXClass.Domain, (int)query["DomId"], (string)query["DomNam"]);
            dom.Description = (string)query["DomDsc"];
            // DomTyp is cast directly to DataType, so the stored number must match a DataType
            // value.
            dom.Type = (DataType)query["DomTyp"];
            dom.Length = (int)query["DomLen"];
            dom.Decimals = (int)query["DomDec"];
            return dom;
        }

        protected override void RetrieveExtraData(IGxObject obj)
        {
        }
    }
}
