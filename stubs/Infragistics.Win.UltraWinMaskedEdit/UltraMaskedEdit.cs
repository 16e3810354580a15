// Stand-in for Infragistics' masked editor (Infragistics.Win.UltraWinMaskedEdit) over a WinForms MaskedTextBox; only the members this project calls.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	public class UltraMaskedEdit : MaskedTextBox
	{
		/// <summary>
		/// The text typed, or null when the box is empty.
		/// </summary>
		public object Value
		{
			get { return Text.Length == 0 ? null : Text; }
			set { Text = value == null ? "" : value.ToString(); }
		}
	}
}
