/*
 * Holds one inference: the transaction that makes it, the table subordination whose attributes
 * serve as keys, and the attributes inferred from them.
 */
using Jalnora.KnowledgeBase.Table;
using Jalnora.KnowledgeBase.Objects;

namespace Jalnora.KnowledgeBase.Attribute
{
	public class GXAttributeInference
	{
		GXTransaction m_InferringTransaction;
		GXTableSubordination m_Subordination;
		GXSubordinationAttributes m_InferredAttributes = new GXSubordinationAttributes();

		public GXTransaction InferringTransaction
		{
			get{return m_InferringTransaction;}
			set{m_InferringTransaction = value;}
		}
		public GXTableSubordination Subordination
		{
			get{return m_Subordination;}
			set{m_Subordination = value;}
		}
		/// <summary>
		/// Reads through Subordination, so Subordination must be set first.
		/// </summary>
		public GXSubordinationAttributes KeyAttributes
		{
			get{return m_Subordination.SubordinationAttributes;}
		}
		public GXSubordinationAttributes InferredAttributes
		{
			get {return m_InferredAttributes;}
		}
		/// <summary>
		/// Needs InferringTransaction to be set; it prints the transaction name upper-cased in
		/// brackets, followed by the keys, an arrow and the inferred attributes.
		/// </summary>
		public override string ToString()
		{
			return string.Format("[{0}] {1} -> {2}", InferringTransaction.Name.ToUpper(), KeyAttributes.ToString(), InferredAttributes.ToString());
		}
	}
}
