/*
 * Runs IMPACT ANALYSIS between two models and judges success from the returned rows, not just from
 * the query running.
 */
using System.Text;
using Jalnora.KnowledgeBase;
using Jalnora.KnowledgeBase.Objects;

namespace Jalnora.Commands
{
	public class ImpactAnalysisCommand : KnowledgeBaseCommand
	{
		protected int m_ModelFrom;
		protected int m_ModelTo;

		public ImpactAnalysisCommand(Jalnora.KnowledgeBase.KnowledgeBase kb, int from, int to) : base(kb)
		{
			m_ModelFrom = from;
			m_ModelTo = to;
			Info = "Impact Analysis";
		}

		public override bool OnAfterDo(KnowledgeBaseQuery query)
		{
			// Scans the rows for the one with class Nodefinido and id 0 and returns true only if
			// its ObjState is 2; other rows are ignored, and no such row means false.
			while(query.Read())
			{
				GXClass objClass = (GXClass)System.Enum.Parse(typeof(GXClass), query["ObjCls"].ToString());
				int objId = (int)query["ObjId"];
				int objState = (int)query["ObjState"];
				string nav = (string)query["ObjNavPth"];

				if (objClass == GXClass.Nodefinido && objId == 0)
					return (objState==2);
			}
			return false;
		}

		protected override string CommandText
		{
			get
			{
				StringBuilder str = new StringBuilder();				
				str.AppendFormat("IMPACT ANALYSIS FROM {0} TO {1}", m_ModelFrom.ToString(), m_ModelTo.ToString());				
				return str.ToString();
			}
		}
	}
}
