/*
 * Works out which foreign attributes of a transaction level can be inferred from transactions of
 * superordinated tables. For each subordination of the level's table, and for each transaction
 * associated with the superordinated table, it looks for a direct match by attribute. For a
 * subtype-based subordination it looks instead for a match through a subtype group. Only
 * inferences that found at least one attribute are kept, and subtype questions go to the
 * SubtypeGroupLookup of the knowledge base.
 */
using System;
using Jalnora.KnowledgeBase.Objects;
using Jalnora.KnowledgeBase.Attribute;
using Jalnora.KnowledgeBase.Transaction;
using Jalnora.KnowledgeBase.Table;


namespace Jalnora.KnowledgeBase.Lookup
{
	internal class InferenceLookup
	{
		private KnowledgeBase m_KB;
		public InferenceLookup(KnowledgeBase kb)
		{
			m_KB = kb;
		}
		
		public GXAttributeInferences GetInferences(GXTrnLevel level)
		{
			GXAttributeInferences inferences = new GXAttributeInferences();
			// A level with no foreign attributes has nothing to infer, so the table walk is
			// skipped and an empty collection is returned.
			if(level.ForeignAttributes.Count == 0)
			{
				return inferences;
			}
			foreach(GXTableSubordination subordination in level.Table.SuperordinatedTables)
			{
				foreach(GXTransaction superTransaction in subordination.SuperordinatedTable.AssociatedTransactions)
				{
					GXAttributeInference inference = null;
					if(!subordination.IsSubtypeBased)
					{
						inference = GetDirectInference(level, superTransaction, subordination);
					}
					else
					{
						inference = GetSubtypeBasedInference(level, superTransaction, subordination);						
					}
					if(inference != null)
					{
						inferences.Add(inference);
					}
				}
			}
			return inferences;
		}

		private GXAttributeInference GetDirectInference(GXTrnLevel level, GXTransaction superTrn, GXTableSubordination subordination)
		{
			GXAttributeInference inference = new GXAttributeInference();
			inference.InferringTransaction = superTrn;
			inference.Subordination = subordination;
			foreach(GXAttribute att in level.ForeignAttributes)
			{
				// In the direct case an attribute is inferred only when the superordinated
				// transaction holds that same attribute.
				if(superTrn.Attributes.Contains(att))
				{
					inference.InferredAttributes.Add(new GXSubordinationAttribute(m_KB, att, att));
						//Only using one attribute, so can use qualifiers.
				}
			}
			if(inference.InferredAttributes.Count > 0)
			{
				return inference;
			}
			return null;

		}

		private GXAttributeInference GetSubtypeBasedInference(GXTrnLevel level, GXTransaction superTrn, GXTableSubordination subordination)
		{
			GXAttributeInference inf = new GXAttributeInference();
			inf.InferringTransaction = superTrn;
			inf.Subordination = subordination;
			
			// Uses the group whose primary key equals the subordinated key attributes of this
			// inference. When there is no such group, no attribute is inferred and null is
			// returned.
			GXSubtypeGroup group = m_KB.SubtypeGroupLookup.GetGroupWithPrimaryKey(inf.KeyAttributes.GetSubordinated());
			
			if(group != null)
			{
				foreach(GXAttribute att in level.ForeignAttributes)
				{
					SeekInferringAttribute(inf, group, att);
				}
			}
			if(inf.InferredAttributes.Count > 0)
			{
				return inf;
			}
			return null;
		}
	
		private void SeekInferringAttribute(GXAttributeInference inference, GXSubtypeGroup group, GXAttribute att)
		{
			// Only attributes that the group lists as inferred are considered.
			if(group.InferredAttributes.Contains(att))
			{
				foreach(GXAttribute curAtt in inference.InferringTransaction.Attributes)
					{	
						// Pairs att with the first attribute of the inferring transaction that att
						// equals or descends from through supertypes; the break ignores any later
						// match.
						if(m_KB.SubtypeGroupLookup.IsAttributeSubtypeOf(att, curAtt))
						{
							inference.InferredAttributes.Add(new GXSubordinationAttribute(m_KB, curAtt, att));//Omitting use of qualifiers.
							break;        
						}
					}    
			}
		}
	}
}
