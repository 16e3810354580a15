// Stand-in for Infragistics' editors (Infragistics.Win.UltraWinEditors): a check box over a WinForms CheckBox; only the members this project calls.
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
	public class UltraCheckEditor : CheckBox
	{
		private Appearance appearance;

		/// <summary>
		/// A bold appearance shows the text in bold.
		/// </summary>
		public Appearance Appearance
		{
			get { return appearance; }
			set
			{
				appearance = value;
				if (value != null && value.FontData.Bold == DefaultableBoolean.True)
					Font = new Font(Font, FontStyle.Bold);
			}
		}
	}
}
