// Stand-in for Infragistics' editors (Infragistics.Win.UltraWinEditors): a text box over a WinForms TextBox; only the members this project calls.
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
	public partial class UltraTextEditor : TextBox, ISupportInitialize
	{
		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
