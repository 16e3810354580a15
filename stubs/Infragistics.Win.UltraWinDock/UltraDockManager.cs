// Stand-in for Infragistics' docking manager (Infragistics.Win.UltraWinDock): each dock area is a panel docked to one side of the host control, holding its panes' controls as tabs; only the members this project calls.
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock
{
	public class UltraDockManager : Component, ISupportInitialize
	{
		private Control hostControl;
		private bool showCloseButton = true;
		private DockAreasCollection dockAreas;

		public UltraDockManager()
		{
			dockAreas = new DockAreasCollection(this);
		}

		public UltraDockManager(IContainer container) : this()
		{
			container.Add(this);
		}

		public Control HostControl
		{
			get { return hostControl; }
			set { hostControl = value; }
		}

		public bool ShowCloseButton
		{
			get { return showCloseButton; }
			set { showCloseButton = value; }
		}

		public DockAreasCollection DockAreas
		{
			get { return dockAreas; }
		}

		/// <summary>
		/// Shows every dock area, including closed ones.
		/// </summary>
		public void ShowAll()
		{
			foreach (DockAreaPane area in dockAreas)
				area.Show();
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}

	public class DockAreasCollection : CollectionBase
	{
		private UltraDockManager manager;

		internal DockAreasCollection(UltraDockManager manager)
		{
			this.manager = manager;
		}

		/// <summary>
		/// Docks the area's panel in the host control inside the bars docked at its top and bottom
		/// (toolbars, status bars) and outside the other docked controls.
		/// </summary>
		public void Add(DockAreaPane area)
		{
			List.Add(area);
			Control host = manager.HostControl;
			if (host != null)
			{
				host.Controls.Add(area.Panel);
				int index = host.Controls.Count - 1;
				foreach (Control control in host.Controls)
				{
					if (control != area.Panel && (control.Dock == DockStyle.Top || control.Dock == DockStyle.Bottom))
						index = System.Math.Min(index, host.Controls.GetChildIndex(control));
				}
				host.Controls.SetChildIndex(area.Panel, index);
			}
		}
	}
}
