/*
 * Loads subtype groups of the default model from the Group and GrpAtt tables and answers questions
 * about how attributes relate to groups. The overrides supply the query text and row mapping to
 * GXBaseLookup. RetrieveRowData builds a group from its Group row, and RetrieveExtraData then
 * fills its attribute list from GrpAtt. GetGroupWithPrimaryKey and GetGroupsWithAttributes begin
 * with the groups that hold the first given attribute, found through GrpAtt, and filter them.
 * IsAttributeSubtypeOf walks the SupertypeId chain upward.
 */
using System;
using Jalnora.KnowledgeBase.Objects;
using Jalnora.KnowledgeBase.Collections;

namespace Jalnora.KnowledgeBase.Lookup
{
    internal class GXSubtypeGroupLookup : GXBaseLookup
    {

        public GXSubtypeGroupLookup(KnowledgeBase kb) : base(kb)
        {
        }
        //--------    ID/Name Lookup           //----------
        protected override string GetRetrieveByIdString(int id)
        {
            return GetQueryString("Group", string.Format("MdlId = {0} AND GrpId = {1}", GxModel.DEFAULT_MODEL, id));
        }

        protected override string GetRetrieveByNameString(string name)
        {
            // Each double quote is doubled so the name stays inside the quoted literal, so A"B is
            // written as "A""B". A null name becomes an empty string.
            return GetQueryString("Group", string.Format("MdlId = {0} AND GrpNam = \"{1}\"", GxModel.DEFAULT_MODEL, (name ?? string.Empty).Replace("\"", "\"\"")));
        }

        protected override IGxObject RetrieveRowData(KnowledgeBaseQuery query)
        {
            return (GXSubtypeGroup)ObjectFactory.CreateObject(m_KB.DesignModel,
                GXClass.SubtypeGroup, (int)query["GrpId"], (string)query["GrpNam"]);
        }
        protected override void RetrieveExtraData(IGxObject obj)
        {
            GXSubtypeGroup stg = (GXSubtypeGroup)obj;
            using (KnowledgeBaseQuery query = m_KB.ExecuteQuery("GrpAtt", string.Format("MdlId = {0} AND GrpId = {1}", GxModel.DEFAULT_MODEL, stg.Id)))
            {
                // Each GrpAtt row for this group adds one attribute, resolved by AttId through the
                // knowledge base.
                while (query.Read())
                {
                    GXAttribute attri = m_KB.GetAttribute((int)query["AttId"]);
                    stg.Attributes.Add(attri);
                }
            }
        }
        public bool IsAttributeSubtypeOf(GXAttribute att, GXAttribute superAtt)
        {
            // Starts at att and climbs one supertype at a time until an attribute equals superAtt
            // or the chain ends, so att counts as a subtype of itself. Example: if A has supertype
            // B and B has SupertypeId 0, checking A against B compares A first, then B, and
            // returns true.
            for (GXAttribute current = att; current != null; current = GetSupertypeOf(current))
            {
                if (current.IsEqual(superAtt))
                    return true;
            }
            return false;
        }
        public GXAttribute GetSupertypeOf(GXAttribute att)
        {
            // A SupertypeId of 0 means there is no supertype, and the null returned here ends the
            // walk in IsAttributeSubtypeOf.
            if (att.SupertypeId != 0)
            {
                return m_KB.GetAttribute(att.SupertypeId);
            }
            return null;
        }
        public GXSubtypeGroup GetGroupWithPrimaryKey(AttriList atts)
        {
            // Only groups containing atts[0] are candidates. This narrows the set before each
            // candidate's primary key is compared with the whole list.
            GXSubtypeGroupList groups = GetGroupsWithAttribute(atts[0]);
            foreach (GXSubtypeGroup group in groups)
            {
                // Returns the first candidate whose primary attributes equal atts, or null when
                // none does.
                if (group.PrimaryAttributes.IsEqual(atts))
                {
                    return group;
                }
            }
            return null;
        }
        public GXSubtypeGroupList GetGroupsWithAttributes(AttriList atts)
        {
            GXSubtypeGroupList stGroups = new GXSubtypeGroupList();
            GXSubtypeGroupList containingGroups = GetGroupsWithAttribute(atts[0]);
            foreach (GXSubtypeGroup group in containingGroups)
            {
                // Keeps each candidate for which Attributes.Contains accepts the whole list.
                if (group.Attributes.Contains(atts))
                {
                    stGroups.Add(group);
                }
            }
            return stGroups;
        }
        private GXSubtypeGroupList GetGroupsWithAttribute(GXAttribute att)
        {
            GXSubtypeGroupList groups = new GXSubtypeGroupList();
            using (KnowledgeBaseQuery query = m_KB.ExecuteQuery("GrpAtt", string.Format("MdlId = {0} AND AttId = {1}", GxModel.DEFAULT_MODEL, att.Id)))
            {
                while (query.Read())
                {
                    // Each group is resolved by id through the inherited GetById rather than built
                    // from this GrpAtt row.
                    groups.Add((GXSubtypeGroup)GetById((int)query["GrpId"]));
                }
            }
            return groups;
        }
    }
}
