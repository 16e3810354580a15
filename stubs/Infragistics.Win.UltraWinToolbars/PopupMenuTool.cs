// Stand-in for Infragistics' toolbars (Infragistics.Win.UltraWinToolbars): a menu of tools (one set per key), shown as a drop-down whose items are built from its tools each time it opens, so tools added, removed or disabled later show; only the members this project calls.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	public class PopupMenuTool : ToolBase
	{
		private ToolsCollection tools = new ToolsCollection();

		public PopupMenuTool(string key) : base(key)
		{
		}

		/// <summary>
		/// Every menu with one key shows the same tools: those of the manager's menu.
		/// </summary>
		public ToolsCollection Tools
		{
			get { return tools; }
		}

		internal void ShareTools(PopupMenuTool shared)
		{
			tools = shared.tools;
		}
	}

	public partial class UltraToolbarsManager
	{
		private void ShareMenuTools()
		{
			foreach (UltraToolbar toolbar in toolbars)
				ShareMenuTools(toolbar.Tools);
			foreach (ToolBase tool in tools)
			{
				if (tool is PopupMenuTool)
					ShareMenuTools(((PopupMenuTool)tool).Tools);
			}
		}

		private void ShareMenuTools(ToolsCollection instances)
		{
			foreach (ToolBase instance in instances)
			{
				PopupMenuTool shared = tools[instance.Key] as PopupMenuTool;
				if (instance is PopupMenuTool && shared != null && shared != instance)
					((PopupMenuTool)instance).ShareTools(shared);
			}
		}
	}

	public partial class UltraToolbarsDockArea
	{
		private static ToolStripDropDownItem MenuItem(UltraToolbarsManager manager, PopupMenuTool menu)
		{
			ToolStripDropDownButton button = new ToolStripDropDownButton(menu.SharedProps.Caption);
			button.ShowDropDownArrow = false;
			button.DropDownItems.Add(new ToolStripSeparator());
			button.DropDownOpening += delegate { FillMenu(manager, menu, button); };
			return button;
		}

		private static void FillMenu(UltraToolbarsManager manager, PopupMenuTool menu, ToolStripDropDownItem item)
		{
			item.DropDownItems.Clear();
			foreach (ToolBase tool in menu.Tools)
			{
				ToolBase shared = manager.SharedTool(tool);
				if (tool.InstanceProps.IsFirstInGroup && item.DropDownItems.Count > 0)
					item.DropDownItems.Add(new ToolStripSeparator());
				ToolStripMenuItem menuItem = new ToolStripMenuItem(shared.SharedProps.Caption);
				menuItem.Enabled = shared.SharedProps.Enabled;
				if (shared is PopupMenuTool)
				{
					PopupMenuTool subMenu = (PopupMenuTool)shared;
					menuItem.DropDownItems.Add(new ToolStripSeparator());
					menuItem.DropDownOpening += delegate { FillMenu(manager, subMenu, menuItem); };
				}
				else
					menuItem.Click += delegate { manager.OnToolClick(shared); };
				item.DropDownItems.Add(menuItem);
			}
		}
	}
}
