/*
 * Builds GENERATE REORG FROM from TO to with (execution=1); as an ImpactAnalysisCommand, its
 * success is judged by that class's row check in OnAfterDo, not by the default true.
 */
using System.Text;
using Jalnora.KnowledgeBase;

namespace Jalnora.Commands
{
	public class GenerateReorganizationCommand : ImpactAnalysisCommand
	{
		public GenerateReorganizationCommand(Jalnora.KnowledgeBase.KnowledgeBase kb, int from, int to) : base(kb, from, to)
		{
			Info = "Generating Reorganization Program";
		}

		protected override string CommandText
		{
			get
			{
				StringBuilder str = new StringBuilder();				
				str.AppendFormat("GENERATE REORG FROM {0} TO {1} with (execution=1)", m_ModelFrom.ToString(), m_ModelTo.ToString());
				return str.ToString();
			}
		}
	}
}
