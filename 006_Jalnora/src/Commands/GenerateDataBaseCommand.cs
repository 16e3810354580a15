using System.Text;
using Jalnora.KnowledgeBase;

namespace Jalnora.Commands
{
	/// <summary>
	/// This inherits ImpactAnalysisCommand.OnAfterDo, so success is judged by the same summary row
	/// with state 2.
	/// </summary>
	public class GenerateDataBaseCommand : ImpactAnalysisCommand
	{
        /// <summary>
        /// Constructor del comando de generado de base de datos
        /// </summary>
        /// <param name="kb">knowledge base sobre el que se genera</param>
        /// <param name="from">modelo desde el que se genera</param>
        /// <param name="to">modelo destino de la generación</param>
		public GenerateDataBaseCommand(Jalnora.KnowledgeBase.KnowledgeBase kb, int from, int to) : base(kb, from, to)
		{
			Info = "Generating Create Database Program";
		}

		protected override string CommandText
		{
			get
			{
				StringBuilder str = new StringBuilder();				
				// The model ids are the same as for impact analysis; only the verb and the
				// execution option differ.
				str.AppendFormat("GENERATE CREATE DB FROM {0} TO {1} with (execution=1)", m_ModelFrom.ToString(), m_ModelTo.ToString());
				return str.ToString();
			}
		}
	}
}
