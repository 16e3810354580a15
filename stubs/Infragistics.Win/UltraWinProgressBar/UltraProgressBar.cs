// Stand-in for Infragistics' progress bar (Infragistics.Win.UltraWinProgressBar) over a WinForms ProgressBar; only the members this project calls.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinProgressBar
{
	public class UltraProgressBar : ProgressBar
	{
	}
}
