/*
 * Models one level of a transaction: its attributes, its key attributes and its nested sub-levels.
 * AddAttribute and AddLevel fill these and also record every member, in insertion order, in
 * AllMembers. The table and the inferences are fetched from the owning transaction's
 * knowledge-base lookups on first access and then cached. Foreign attributes are derived from that
 * table once and cached as well.
 */
#region Using directives

using System;
using System.Collections;

using Jalnora.KnowledgeBase.Objects;
using Jalnora.KnowledgeBase.Collections;
using Jalnora.KnowledgeBase.Attribute;
using Jalnora.KnowledgeBase.Enums;

#endregion

namespace Jalnora.KnowledgeBase.Transaction
{
	public class GXTrnLevel
	{
		private GXTransaction m_Transaction;
		private int m_Id;
		private string m_Name = "";
		private AttriList m_Attributes;
		private GXKnowledgeBase.GXTrnLevelList m_Levels;
		private ArrayList m_AllMembers;
		private AttriList m_PK;
		private AttriList m_ForeignAttributes;
		private GXAttributeInferences m_Inferences;
		private GXTable m_Table;

		internal GXTrnLevel(GXTransaction trn, int id)
		{
			m_Transaction = trn;
			m_Id = id;
			m_PK = new AttriList();
			m_Attributes = new AttriList();
			m_Levels = new GXKnowledgeBase.GXTrnLevelList();
			m_AllMembers = new ArrayList();
		}

		internal Objects.GXTransaction Transaction
		{
			get { return m_Transaction; }
		}

		internal int Id
		{
			get { return m_Id; }
			set { m_Id = value; }
		}

		public string Name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		public GXTable Table
		{
			get
			{
				if (m_Table == null)
					m_Table = m_Transaction.KB.TransactionLookup.GetTrnLevelTable(this);
				return m_Table;
				}
		}

		internal void AddAttribute(GXAttribute att, bool isKey)
		{
			m_Attributes.Add(att);
			if (isKey)
				m_PK.Add(att);
			m_AllMembers.Add(att);
		}

		internal void AddLevel(GXTrnLevel lvl)
		{
			m_Levels.Add(lvl);
			m_AllMembers.Add(lvl);
		}

		/// <summary>
		/// Depth-first search: returns this level when the id matches, otherwise recurses into the
		/// sub-levels, and returns null when no level in the subtree matches.
		/// </summary>
		internal GXTrnLevel GetLevel(int iId)
		{
			if (iId == Id)
				return this;
			foreach(GXTrnLevel level in m_Levels)
				if (level.GetLevel(iId) != null)
					return level.GetLevel(iId);

			return null;
		}

		public GXKnowledgeBase.GXTrnLevelList SuborLevels()
		{
			return m_Levels;
		}

		public AttriList Attributes
		{
			get { return m_Attributes; }
		}

		public AttriList PK
		{
			get { return m_PK; }
		}

		/// <summary>
		/// Gives the first non-key attribute, in Attributes order, that the level's table also
		/// holds, and otherwise the last key attribute. Example: key Id, then X not in the table,
		/// then Y in the table gives Y. The fallback needs a non-empty PK.
		/// </summary>
		public GXAttribute DescriptionAttribute
		{
			get
			{
				foreach (GXAttribute att in Attributes)
				{
					if (!PK.Contains(att) && Table.Attributes.Contains(att))
						return att;
				}
				return PK[PK.Count-1];
			}
		}

		internal AttriList ForeignAttributes
		{
			get
			{
				// Holds Attributes minus the table's non-redundant attributes. It is computed on
				// first use, so later additions to Attributes are not reflected.
				if (m_ForeignAttributes == null)
					m_ForeignAttributes = Attributes.Diff(Table.NonRedundantAttributes);
				return m_ForeignAttributes;
			}
		}

		public ArrayList AllMembers
		{
			get { return m_AllMembers; }
		}

		public GXAttributeInferences Inferences
		{
			get
			{
				if (m_Inferences == null)
					m_Inferences = m_Transaction.KB.InferenceLookup.GetInferences(this);
				return m_Inferences;
			}
		}
	}
}
