// Stand-in for Infragistics' WinForms base library (Infragistics.Win): the colours of an element when disabled, its border, theme blending and mouse cursor; only the members this project calls.
using System.Drawing;

namespace Infragistics.Win
{
	public partial class Appearance
	{
		private Color foreColorDisabled;
		private Color backColorDisabled;
		private Color borderColor;
		private Alpha themedElementAlpha;
		private System.Windows.Forms.Cursor cursor;

		public Color ForeColorDisabled
		{
			get { return foreColorDisabled; }
			set { foreColorDisabled = value; }
		}

		public Color BackColorDisabled
		{
			get { return backColorDisabled; }
			set { backColorDisabled = value; }
		}

		public Color BorderColor
		{
			get { return borderColor; }
			set { borderColor = value; }
		}

		public Alpha ThemedElementAlpha
		{
			get { return themedElementAlpha; }
			set { themedElementAlpha = value; }
		}

		public System.Windows.Forms.Cursor Cursor
		{
			get { return cursor; }
			set { cursor = value; }
		}
	}

	public enum Alpha {Default, UseAlphaLevel, Opaque, Transparent}

	public enum UIElementBorderStyle {Default, None, Solid, Inset, Raised, Etched, Dashed, Dotted, InsetSoft, RaisedSoft, Rounded1, Rounded4, TwoColor, WindowsVista}
}
