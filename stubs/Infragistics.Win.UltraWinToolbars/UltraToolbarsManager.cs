// Stand-in for Infragistics' toolbars (Infragistics.Win.UltraWinToolbars): the toolbars of a form and their tools, shown by its top dock area as a WinForms ToolStrip once initialized; only the members this project calls.
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	public partial class UltraToolbarsManager : Component, ISupportInitialize
	{
		private ToolbarsCollection toolbars = new ToolbarsCollection();
		private ToolsCollection tools = new ToolsCollection();
		private ToolbarSettings toolbarSettings = new ToolbarSettings();
		private ArrayList dockAreas = new ArrayList();
		private int designerFlags;
		private Appearance dockAreaAppearance;
		private Control dockWithinContainer;
		private bool lockToolbars;
		private ToolbarStyle style;

		public event ToolClickEventHandler ToolClick;
		public event ToolEventHandler ToolValueChanged;

		public UltraToolbarsManager(IContainer container)
		{
			container.Add(this);
		}

		public ToolbarsCollection Toolbars
		{
			get { return toolbars; }
		}

		/// <summary>
		/// The shared tools; a tool on a toolbar takes the shared properties of the one with its
		/// key.
		/// </summary>
		public ToolsCollection Tools
		{
			get { return tools; }
		}

		public ToolbarSettings ToolbarSettings
		{
			get { return toolbarSettings; }
		}

		public int DesignerFlags
		{
			get { return designerFlags; }
			set { designerFlags = value; }
		}

		public Appearance DockAreaAppearance
		{
			get { return dockAreaAppearance; }
			set { dockAreaAppearance = value; }
		}

		public Control DockWithinContainer
		{
			get { return dockWithinContainer; }
			set { dockWithinContainer = value; }
		}

		public bool LockToolbars
		{
			get { return lockToolbars; }
			set { lockToolbars = value; }
		}

		public ToolbarStyle Style
		{
			get { return style; }
			set { style = value; }
		}

		internal void AddDockArea(UltraToolbarsDockArea area)
		{
			dockAreas.Add(area);
		}

		public void BeginInit()
		{
		}

		/// <summary>
		/// Puts the toolbars in the top dock area.
		/// </summary>
		public void EndInit()
		{
			ShareMenuTools();
			foreach (UltraToolbarsDockArea area in dockAreas)
			{
				if (area.DockedPosition == DockedPosition.Top)
					area.ShowToolbars(this, toolbars);
			}
		}

		internal ToolBase SharedTool(ToolBase tool)
		{
			ToolBase shared = tools[tool.Key];
			return shared != null ? shared : tool;
		}

		internal void OnToolClick(ToolBase tool)
		{
			if (ToolClick != null)
				ToolClick(this, new ToolClickEventArgs(tool));
			tool.OnToolClick(this);
		}

		internal void OnToolValueChanged(ToolBase tool)
		{
			if (ToolValueChanged != null)
				ToolValueChanged(this, new ToolEventArgs(tool));
		}
	}
}
