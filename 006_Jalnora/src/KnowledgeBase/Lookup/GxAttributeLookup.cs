/*
 * Maps Attribute rows of the default model, looked up by id or by name, into GXAttribute objects.
 * It copies the description, type, length, decimals, supertype, domain and class, then reads the
 * AttProp rows of the attribute to set its display titles.
 */
using System;
using Jalnora.KnowledgeBase.Objects;
using Jalnora.KnowledgeBase.Collections;

namespace Jalnora.KnowledgeBase.Lookup
{
    internal class GXAttributeLookup : GXBaseLookup
    {

        public GXAttributeLookup(KnowledgeBase kb) : base(kb)
        {
        }
        //--------    ID/Name Lookup           //----------
        protected override string GetRetrieveByIdString(int id)
        {
            return GetQueryString("Attribute", 
							string.Format("MdlId = {0} and AttId = {1}", GxModel.DEFAULT_MODEL, id));
        }

        protected override string GetRetrieveByNameString(string name)
        {
            return GetQueryString("Attribute", 
										string.Format("MdlId = {0} and AttNam = \"{1}\"", GxModel.DEFAULT_MODEL, (name ?? string.Empty).Replace("\"", "\"\"")));
        }
        protected override IGxObject RetrieveRowData(KnowledgeBaseQuery query)
        {
            GXAttribute att = (GXAttribute)ObjectFactory.CreateObject(m_KB.DesignModel,
                GXClass.Attribute, (int)query["AttId"], (string)query["AttNam"]);
            att.Description = (string)query["AttDsc"];
            // AttTyp and AttCls are cast straight to their enums, so the stored numbers must match
            // the enum values.
            att.Type = (DataType)query["AttTyp"];
            att.Length = (int)query["AttLen"];
            att.Decimals = (int)query["AttDec"];
            // An AttIdSup of 0 means the attribute has no supertype, which is how GetSupertypeOf
            // in the subtype group lookup reads it.
            att.SupertypeId = (int)query["AttIdSup"];
            att.DomainId = (int)query["AttDom"];
            att.AttClass = (AttributeClass)query["AttCls"];
            return att;
        }
        protected override void RetrieveExtraData(IGxObject obj)
        {
            GXAttribute att = (GXAttribute)obj;
            using (KnowledgeBaseQuery query = m_KB.ExecuteQuery("AttProp", 
				string.Format("MdlId = {0} AND AttId = {1}", GxModel.DEFAULT_MODEL, att.Id)))
            {
                while (query.Read())
                {
                    // PropValue is read as an object and cast to string only for the two property
                    // ids handled below.
                    object value = query["PropValue"];
                    // Other property ids are ignored. A later row with the same id overwrites the
                    // title set by an earlier one.
                    switch ((string)query["PropId"])
                    {
                        case "HORIZONTAL_DESCRIPTION":
                            att.Title = (string)value;
                            break;
                        case "VERTICAL_DESCRIPTION":
                            att.ColumnTitle = (string)value;
                            break;
                    }
                }
            }
        }
    }
}
