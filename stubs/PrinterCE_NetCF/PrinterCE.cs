// Stand-in for the PrinterCE printing library for Windows CE devices (FieldSoftware.PrinterCE_NetCF), a
// device library: no device printer is reachable from a desktop, so no printer can be selected and the
// drawing calls only keep the printer state they set.
using System;
using System.Drawing;

namespace FieldSoftware.PrinterCE_NetCF
{
	public class PrinterCE
	{
		public enum MEASUREMENT_UNITS { TWIPS, POINTS, PIXELS, INCHES, CENTIMETERS }
		public enum FILL_STYLE { SOLID, TRANSPARENT }
		public enum JUSTIFY_HORIZ { LEFT, CENTER, RIGHT }

		private bool selected;

		public PrinterCE(string licenseKey)
		{
		}

		public MEASUREMENT_UNITS ScaleMode;
		public int DrawWidth = 1;
		public Color FillColor = Color.Empty;
		public FILL_STYLE FillStyle = FILL_STYLE.TRANSPARENT;
		public int FontSize = 10;
		public bool FontBold;
		public bool FontItalic;
		public bool FontStrikethru;
		public bool FontUnderline;
		public string FontName = "Tahoma";
		public Color ForeColor = Color.Black;
		public JUSTIFY_HORIZ JustifyHoriz = JUSTIFY_HORIZ.LEFT;

		/// <summary>
		/// Lists the device's printers; a desktop has none, so nothing is selected.
		/// </summary>
		public bool SelectPrinter(bool showDialog)
		{
			selected = false;
			return selected;
		}

		/// <summary>
		/// Without a selected printer a page cannot be started, ended or drawn on.
		/// </summary>
		public void NewPage() { CheckSelected(); }
		public void EndDoc() { CheckSelected(); }
		public void ShutDown() { selected = false; }
		public void DrawLine(float x1, float y1, float x2, float y2, Color color) { CheckSelected(); }
		public void DrawRect(float x1, float y1, float x2, float y2, Color color) { CheckSelected(); }
		public void DrawPicture(string picture, float x1, float y1, float x2, float y2, bool keepAspect) { CheckSelected(); }
		public void DrawText(string text, float x, float y) { CheckSelected(); }

		private void CheckSelected()
		{
			if (!selected)
				throw new PrinterCEException("No printer selected");
		}
	}

	public class PrinterCEException : Exception
	{
		public PrinterCEException(string message) : base(message)
		{
		}
	}
}
