/*
 * Holds a pair of AttributeItem references, one per side of a relation, set by the constructor and
 * replaceable through read-write properties.
 */
using System;
namespace Vallevan.Metadata
{
	[Serializable]
	public class AttributeRelation
	{
		private AttributeItem m_AttributeItemInBC;
		private AttributeItem m_AttributeItemInRelationBC;
		/// <summary>
		/// Both arguments are stored as given without null checks, so either side may hold null.
		/// </summary>
		public AttributeRelation(AttributeItem attributeItemInBC , AttributeItem attributeItemInRelationBC)
		{
			m_AttributeItemInBC = attributeItemInBC;
			m_AttributeItemInRelationBC = attributeItemInRelationBC;
		}
		public AttributeItem AttributeItemInBC 
		{ 
			get { return m_AttributeItemInBC; } 
			set { m_AttributeItemInBC = value; } 
		}
		public AttributeItem AttributeItemInRelationBC 
		{ 
			get { return m_AttributeItemInRelationBC; } 
			set { m_AttributeItemInRelationBC = value; } 
		}
	}
}
