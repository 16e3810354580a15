// Stand-in for Infragistics' docking manager (Infragistics.Win.UltraWinDock): the panes of a dock area; only the members this project calls.
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock
{
	public enum DockedLocation {DockedLeft, DockedRight, DockedTop, DockedBottom, Floating}

	public enum ChildPaneStyle {VerticalSplit, HorizontalSplit, TabGroup, SlidingGroup}

	/// <summary>
	/// A pane that holds other panes.
	/// </summary>
	public abstract class DockablePaneBase
	{
		internal abstract Control Control { get; }
	}

	public class DockablePanesCollection : CollectionBase
	{
		private DockablePaneBase owner;

		internal DockablePanesCollection(DockablePaneBase owner)
		{
			this.owner = owner;
		}

		public void Add(DockablePaneBase pane)
		{
			List.Add(pane);
			Control child = pane.Control;
			child.Dock = DockStyle.Fill;
			owner.Control.Controls.Add(child);
		}
	}

	/// <summary>
	/// A pane showing one control under the pane's caption.
	/// </summary>
	public class DockableControlPane : DockablePaneBase
	{
		private TabPage page;

		public DockableControlPane(string key, string text, Control control)
		{
			page = new TabPage(text);
			page.Name = key;
			control.Dock = DockStyle.Fill;
			page.Controls.Add(control);
		}

		internal override Control Control
		{
			get { return page; }
		}
	}

	/// <summary>
	/// A group of panes; with ChildPaneStyle.TabGroup each pane is a tab.
	/// </summary>
	public class DockableGroupPane : DockablePaneBase
	{
		private TabControl tabs = new TabControl();
		private DockablePanesCollection panes;
		private ChildPaneStyle childPaneStyle;

		public DockableGroupPane()
		{
			panes = new DockablePanesCollection(this);
		}

		public ChildPaneStyle ChildPaneStyle
		{
			get { return childPaneStyle; }
			set { childPaneStyle = value; }
		}

		public DockablePanesCollection Panes
		{
			get { return panes; }
		}

		public Size Size
		{
			get { return tabs.Size; }
			set { tabs.Size = value; }
		}

		internal override Control Control
		{
			get { return tabs; }
		}
	}

	public class PaneSettings
	{
		private DefaultableBoolean allowDragging;

		public DefaultableBoolean AllowDragging
		{
			get { return allowDragging; }
			set { allowDragging = value; }
		}
	}

	/// <summary>
	/// One side of the host control; its panel is as wide (or high) as the area's size.
	/// </summary>
	public class DockAreaPane : DockablePaneBase
	{
		private Panel panel = new Panel();
		private DockablePanesCollection panes;
		private PaneSettings defaultPaneSettings = new PaneSettings();

		public DockAreaPane(DockedLocation location)
		{
			panes = new DockablePanesCollection(this);
			switch (location)
			{
				case DockedLocation.DockedLeft: panel.Dock = DockStyle.Left; break;
				case DockedLocation.DockedRight: panel.Dock = DockStyle.Right; break;
				case DockedLocation.DockedTop: panel.Dock = DockStyle.Top; break;
				case DockedLocation.DockedBottom: panel.Dock = DockStyle.Bottom; break;
			}
		}

		public DockablePanesCollection Panes
		{
			get { return panes; }
		}

		public Size Size
		{
			get { return panel.Size; }
			set { panel.Size = value; }
		}

		public PaneSettings DefaultPaneSettings
		{
			get { return defaultPaneSettings; }
		}

		public void Show()
		{
			panel.Visible = true;
		}

		public void Close()
		{
			panel.Visible = false;
		}

		internal Panel Panel
		{
			get { return panel; }
		}

		internal override Control Control
		{
			get { return panel; }
		}
	}
}
