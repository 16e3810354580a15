// Stand-in for Infragistics' tab control (Infragistics.Win.UltraWinTabControl): the panel of controls a tab shows; only the members this project calls.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabControl
{
	public class UltraTabPageControl : Panel
	{
	}

	public class UltraTabSharedControlsPage : UltraTabPageControl
	{
	}
}
