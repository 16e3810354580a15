// Stand-in for Infragistics' editors (Infragistics.Win.UltraWinEditors): a date editor over a WinForms DateTimePicker whose check box tells a date from none; only the members this project calls.
using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
	public class UltraDateTimeEditor : DateTimePicker
	{
		public UltraDateTimeEditor()
		{
			ShowCheckBox = true;
		}

		/// <summary>
		/// The date, or null when none is chosen.
		/// </summary>
		public object Value
		{
			get { return Checked ? (object)base.Value : null; }
			set
			{
				Checked = value != null && value != DBNull.Value;
				if (Checked)
					base.Value = Convert.ToDateTime(value);
			}
		}
	}
}
