/*
 * Builds a SPECIFY statement for a model and an object list; the specification type is sent as its
 * integer value and detailed navigation is off.
 */
using System.Text;
using Jalnora.KnowledgeBase;
using Jalnora.Enums;

namespace Jalnora.Commands
{
	public class SpecifyCommand : KnowledgeBaseCommand
	{
		int m_ModelId;
		GXSpecificationType m_Type;
		GXSpecifierVersion m_Version = GXSpecifierVersion.Yi;
		string m_Objects = "*";

		public SpecifyCommand(Jalnora.KnowledgeBase.KnowledgeBase kb, int modelId, string applyTo) : base(kb)
		{
			m_ModelId = modelId;
			// A null applyTo keeps '*', and an unset Type gives 0, so model 1 yields SPECIFY FROM
			// 1 * WITH (SpecificationType=0, DetailedNavig=0).
			if (applyTo != null) 
			{
				m_Objects = applyTo;
			}
		}
		public GXSpecificationType Type
		{
			get{return m_Type;}
			set{m_Type = value;}
		}
		public GXSpecifierVersion Version
		{
			get{return m_Version;}
			set{m_Version = value;}
		}

		protected override string CommandText
		{
			get
			{
				StringBuilder str = new StringBuilder();				
				str.AppendFormat("SPECIFY FROM {0} {1} WITH (SpecificationType={2}, DetailedNavig=0)", m_ModelId, m_Objects, (int)m_Type);
				return str.ToString();
			}
		}
	}
}
