/*
 * Builds the COPY MODEL statement, so from 1 to 2 gives "COPY MODEL FROM 1 TO 2"; Info is never
 * set, so the base Do prints no header or footer.
 */
using System.Text;
using Jalnora.KnowledgeBase;

namespace Jalnora.Commands
{
	public class CopyModelCommand : KnowledgeBaseCommand
	{
		int m_ModelFrom;
		int m_ModelTo;
		public CopyModelCommand(Jalnora.KnowledgeBase.KnowledgeBase kb, int from, int to) : base(kb)
		{
			m_ModelFrom = from;
			m_ModelTo = to;
		}

		protected override string CommandText
		{
			get
			{
				StringBuilder str = new StringBuilder();				
				str.AppendFormat("COPY MODEL FROM {0} TO {1}", m_ModelFrom.ToString(), m_ModelTo.ToString());
				
				return str.ToString();
			}
		}
	}
}
