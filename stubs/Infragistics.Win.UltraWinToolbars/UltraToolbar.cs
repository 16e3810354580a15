// Stand-in for Infragistics' toolbars (Infragistics.Win.UltraWinToolbars): a toolbar and the tools on it; only the members this project calls.
using System.Collections;

namespace Infragistics.Win.UltraWinToolbars
{
	public partial class UltraToolbar
	{
		private string key;
		private string text = "";
		private int dockedColumn;
		private int dockedRow;
		private ToolsCollection tools = new ToolsCollection();

		public UltraToolbar(string key)
		{
			this.key = key;
		}

		public string Text
		{
			get { return text; }
			set { text = value; }
		}

		public int DockedColumn
		{
			get { return dockedColumn; }
			set { dockedColumn = value; }
		}

		public int DockedRow
		{
			get { return dockedRow; }
			set { dockedRow = value; }
		}

		public ToolsCollection Tools
		{
			get { return tools; }
		}
	}

	public partial class ToolsCollection : CollectionBase
	{
		public void AddRange(ToolBase[] newTools)
		{
			foreach (ToolBase tool in newTools)
				List.Add(tool);
		}

		public ToolBase this[int index]
		{
			get { return (ToolBase)List[index]; }
		}

		/// <summary>
		/// The tool with that key; null when there is none.
		/// </summary>
		public ToolBase this[string key]
		{
			get
			{
				foreach (ToolBase tool in List)
				{
					if (tool.Key.Equals(key))
						return tool;
				}
				return null;
			}
		}
	}

	public partial class ToolbarsCollection : CollectionBase
	{
		public void AddRange(UltraToolbar[] toolbars)
		{
			foreach (UltraToolbar toolbar in toolbars)
				List.Add(toolbar);
		}

		public UltraToolbar this[int index]
		{
			get { return (UltraToolbar)List[index]; }
		}
	}
}
