// Stand-in for Infragistics' docking manager (Infragistics.Win.UltraWinDock): the strips that hold unpinned panes and the control that slides them out; no pane is ever unpinned here, so they stay empty.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock
{
	public class UnpinnedTabArea : Control
	{
		private UltraDockManager owner;

		public UltraDockManager Owner
		{
			get { return owner; }
			set { owner = value; }
		}
	}

	public class AutoHideControl : Control
	{
		private UltraDockManager owner;

		public UltraDockManager Owner
		{
			get { return owner; }
			set { owner = value; }
		}
	}
}
