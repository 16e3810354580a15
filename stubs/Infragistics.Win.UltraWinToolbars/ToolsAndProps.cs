// Stand-in for Infragistics' toolbars (Infragistics.Win.UltraWinToolbars): a tool's own click event, the state and tag it shares, toolbars by key, the main menu bar and adding, finding and placing tools by key; only the members this project calls.
namespace Infragistics.Win.UltraWinToolbars
{
	public abstract partial class ToolBase
	{
		public event ToolClickEventHandler ToolClick;

		internal void OnToolClick(object manager)
		{
			if (ToolClick != null)
				ToolClick(manager, new ToolClickEventArgs(this));
		}
	}

	public partial class SharedProps
	{
		private bool enabled = true;
		private string customizerCaption = "";
		private object tag;

		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; }
		}

		public string CustomizerCaption
		{
			get { return customizerCaption; }
			set { customizerCaption = value; }
		}

		public object Tag
		{
			get { return tag; }
			set { tag = value; }
		}
	}

	public partial class UltraToolbar
	{
		private bool isMainMenuBar;

		public string Key
		{
			get { return key; }
		}

		public bool IsMainMenuBar
		{
			get { return isMainMenuBar; }
			set { isMainMenuBar = value; }
		}
	}

	public partial class ToolbarsCollection
	{
		/// <summary>
		/// The toolbar with that key; null when there is none.
		/// </summary>
		public UltraToolbar this[string key]
		{
			get
			{
				foreach (UltraToolbar toolbar in List)
				{
					if (toolbar.Key == key)
						return toolbar;
				}
				return null;
			}
		}
	}

	public partial class ToolsCollection
	{
		public void Add(ToolBase tool)
		{
			List.Add(tool);
		}

		public bool Exists(string key)
		{
			return this[key] != null;
		}

		/// <summary>
		/// Places the manager's tool with that key here; it shows with the shared properties of
		/// that tool.
		/// </summary>
		public ToolBase AddTool(string key)
		{
			ToolBase tool = new ButtonTool(key);
			List.Add(tool);
			return tool;
		}
	}

	public partial class UltraToolbarsManager
	{
		private int showFullMenusDelay;

		public int ShowFullMenusDelay
		{
			get { return showFullMenusDelay; }
			set { showFullMenusDelay = value; }
		}
	}
}
