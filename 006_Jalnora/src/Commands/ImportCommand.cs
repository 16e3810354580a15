/*
 * Builds CONSOLIDATE @"file" for the import file, so "in.xml" gives CONSOLIDATE @"in.xml"; success
 * is the default OnAfterDo result, true once the query has run.
 */
using System.Text;
using Jalnora.KnowledgeBase;

namespace Jalnora.Commands
{
	public class ImportCommand : KnowledgeBaseCommand
	{
		private string m_importFile;

		public ImportCommand(Jalnora.KnowledgeBase.KnowledgeBase kb, string importFile) : base(kb)
		{
			m_importFile = importFile;
			Info = "Importing";
		}
		protected override string CommandText
		{
			get
			{
				StringBuilder str = new StringBuilder();				
				str.AppendFormat("CONSOLIDATE @\"{0}\"", m_importFile);
				return str.ToString();
			}
		}
	}
}
