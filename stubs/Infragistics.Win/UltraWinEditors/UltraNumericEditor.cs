// Stand-in for Infragistics' editors (Infragistics.Win.UltraWinEditors): a number editor over a WinForms TextBox holding an Int64 or a Double; only the members this project calls.
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
	public enum NumericType {Integer, Double, Decimal}

	public class UltraNumericEditor : TextBox
	{
		private NumericType numericType = NumericType.Integer;

		public NumericType NumericType
		{
			get { return numericType; }
			set { numericType = value; }
		}

		/// <summary>
		/// The number typed, or null when the box is empty.
		/// </summary>
		public object Value
		{
			get
			{
				if (Text.Length == 0)
					return null;
				if (numericType == NumericType.Integer)
					return Int64.Parse(Text, CultureInfo.CurrentCulture);
				if (numericType == NumericType.Double)
					return Double.Parse(Text, CultureInfo.CurrentCulture);
				return Decimal.Parse(Text, CultureInfo.CurrentCulture);
			}
			set { Text = value == null ? "" : Convert.ToString(value, CultureInfo.CurrentCulture); }
		}
	}
}
