// Stand-in for Infragistics' toolbars (Infragistics.Win.UltraWinToolbars): the strip along one side of a container where toolbars dock; only the members this project calls.
using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	public partial class UltraToolbarsDockArea : Control
	{
		private DockedPosition dockedPosition;
		private UltraToolbarsManager manager;

		public DockedPosition DockedPosition
		{
			get { return dockedPosition; }
			set
			{
				dockedPosition = value;
				switch (value)
				{
					case DockedPosition.Top: Dock = DockStyle.Top; break;
					case DockedPosition.Bottom: Dock = DockStyle.Bottom; break;
					case DockedPosition.Left: Dock = DockStyle.Left; break;
					default: Dock = DockStyle.Right; break;
				}
			}
		}

		public UltraToolbarsManager ToolbarsManager
		{
			get { return manager; }
			set
			{
				manager = value;
				if (manager != null)
					manager.AddDockArea(this);
			}
		}

		internal void ShowToolbars(UltraToolbarsManager manager, ToolbarsCollection toolbars)
		{
			Controls.Clear();
			foreach (UltraToolbar toolbar in toolbars)
			{
				// DockedRow and DockedColumn are not read: each toolbar becomes its own strip in
				// list order, unlike Infragistics, which places toolbars by them.
				ToolStrip strip = new ToolStrip();
				strip.GripStyle = ToolStripGripStyle.Hidden;
				foreach (ToolBase tool in toolbar.Tools)
				{
					ToolBase shared = manager.SharedTool(tool);
					if (tool.InstanceProps.IsFirstInGroup)
						strip.Items.Add(new ToolStripSeparator());
					if (shared is PopupMenuTool)
						strip.Items.Add(MenuItem(manager, (PopupMenuTool)shared));
					else if (shared is ComboBoxTool)
						strip.Items.Add(ComboItem(manager, (ComboBoxTool)shared, tool.InstanceProps.Width));
					else if (shared is ButtonTool)
					{
						// Buttons show only their caption, with no image, whatever DisplayStyle
						// says; Infragistics draws image, text or both.
						ToolStripButton button = new ToolStripButton(shared.SharedProps.Caption);
						button.Click += delegate { manager.OnToolClick(shared); };
						strip.Items.Add(button);
					}
					else
						strip.Items.Add(new ToolStripLabel(shared.SharedProps.Caption));
				}
				strip.Dock = DockStyle.Top;
				Controls.Add(strip);
				Height = strip.PreferredSize.Height;
			}
		}

		private static ToolStripComboBox ComboItem(UltraToolbarsManager manager, ComboBoxTool tool, int width)
		{
			ToolStripComboBox combo = new ToolStripComboBox();
			combo.DropDownStyle = ComboBoxStyle.DropDownList;
			if (width > 0)
				combo.Width = width;
			if (tool.ValueList != null)
			{
				foreach (ValueListItem item in tool.ValueList.ValueListItems)
					combo.Items.Add(item.ToString());
			}
			combo.SelectedItem = tool.Text;
			combo.SelectedIndexChanged += delegate
			{
				tool.Text = combo.SelectedItem == null ? "" : combo.SelectedItem.ToString();
				manager.OnToolValueChanged(tool);
			};
			return combo;
		}
	}
}
