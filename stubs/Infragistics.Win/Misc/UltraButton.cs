// Stand-in for Infragistics' misc controls (Infragistics.Win.Misc): a push button over a WinForms Button; only the members this project calls.
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	public class UltraButton : Button
	{
		private UIElementButtonStyle buttonStyle;
		private bool showFocusRect = true;

		public UIElementButtonStyle ButtonStyle
		{
			get { return buttonStyle; }
			set { buttonStyle = value; }
		}

		public bool ShowFocusRect
		{
			get { return showFocusRect; }
			set { showFocusRect = value; }
		}
	}
}
