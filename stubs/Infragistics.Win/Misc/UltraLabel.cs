// Stand-in for Infragistics' misc controls (Infragistics.Win.Misc): a label over a WinForms Label whose appearance gives its text colour and vertical alignment; only the members this project calls.
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	public class UltraLabel : Label
	{
		private Appearance appearance = new Appearance();

		public Appearance Appearance
		{
			get { return appearance; }
			set
			{
				appearance = value;
				if (!value.ForeColor.IsEmpty)
					ForeColor = value.ForeColor;
				if (value.TextVAlign == VAlign.Middle)
					TextAlign = ContentAlignment.MiddleLeft;
			}
		}
	}
}
