/*
 * Builds a DISTRIBUTE statement for the given object list, output path and numeric flags.
 */
using Jalnora.KnowledgeBase;

namespace Jalnora.Commands
{
	public class ExportCommand : KnowledgeBaseCommand
	{
		private string m_exportFile;
		private string m_Objects;
		private int m_Flags;
		int m_ModelId = 1;

		public ExportCommand(Jalnora.KnowledgeBase.KnowledgeBase kb, int modelId, string exportFile, string objects) : base(kb)
		{
			m_exportFile = exportFile;
			Info = "Exporting";
			m_ModelId = modelId;
			m_Objects = objects;
		}

		public int Flags
		{
			get {return m_Flags;}
			set{m_Flags = value;}
		}

		protected override string CommandText
		{
			get
			{
				// Objects go in unquoted, and Flags that were never set give 0, so "*" and "x.xml"
				// yield DISTRIBUTE * WITH (OutputPath="x.xml", DistributionFlags=0).
				return string.Format("DISTRIBUTE {0} WITH (OutputPath=\"{1}\", DistributionFlags={2})", m_Objects, m_exportFile, m_Flags);
			}
		}
	}
}
