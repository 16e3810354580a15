/*
 * Adapts the PrinterCE_NetCF printing library to the IPrinterAPI interface. One static PrinterCE
 * object is shared by every instance, so font, justification and colour settings carry over from
 * call to call. Callers run Initialize first, which lets the user pick a printer and switches
 * units to points, then draw and add pages, then finish with EndDoc and EndPrint. Drawing either
 * takes its style with each call or uses state set earlier through SetFont, SetAlign, SetForeColor
 * and SetBackColor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Vallevan.Win
{
	public class PrinterCEAPI: IPrinterAPI
	{
        private static String LICENSE_KEY = "LICENSEKEY";
		private static FieldSoftware.PrinterCE_NetCF.PrinterCE m_prce;
		public PrinterCEAPI()
        {
            // The library object is created only for the first instance; later instances reuse it.
            if(m_prce == null)
                m_prce = new FieldSoftware.PrinterCE_NetCF.PrinterCE(LICENSE_KEY);
        }
        public bool Initialize()
        {
            try {
                // automatically show the Printer Selection dialog:
                if (m_prce.SelectPrinter(true))
                {
                    // Points are set only after a printer is chosen, so every coordinate passed to
                    // the drawing methods is read in points.
                    m_prce.ScaleMode = FieldSoftware.PrinterCE_NetCF.PrinterCE.MEASUREMENT_UNITS.POINTS;
                    return true;
                }
            }
            catch(FieldSoftware.PrinterCE_NetCF.PrinterCEException ex)
            {
                MessageBox.Show("PrinterCE Exception " + ex.Message, "Exception");
            }
            return false;
        }
		public void NewPage()
		{
			m_prce.NewPage();
		}
		public void EndDoc()
		{
			m_prce.EndDoc();
		}
        public void EndPrint()
        {
            try
            {
                // Any exception from shutting down is swallowed, so EndPrint never throws.
                m_prce.ShutDown();
            }
            catch(Exception)
            {
                // Currently, only used to prevent Exception from happening here, when
                //  the printer was not properly configured/usable
            }
        }
		public void DrawLine(float x1, float y1, float x2, float y2, int penSize, Color foreColor)
		{
            m_prce.DrawLine(x1, y1, x2, y2, foreColor);
		}
		public void DrawRect(float x1, float y1, float x2, float y2, int penSize, Color foreColor, Color backColor)
		{
			//draw box
			if(penSize>0)
			{
                m_prce.DrawWidth = penSize;
                m_prce.DrawRect(x1, y1, x2, y2, foreColor); 
			}				
			//fill color
			if(backColor!= Color.Empty) 
            {
                // The prior fill colour is put back afterwards, so a colour set through
                // SetBackColor survives a filled rectangle.
                Color prev = m_prce.FillColor;
                m_prce.FillColor = backColor;
                m_prce.FillStyle = FieldSoftware.PrinterCE_NetCF.PrinterCE.FILL_STYLE.SOLID;
                m_prce.DrawRect(x1, y1, x2, y2, backColor);
                m_prce.FillColor = prev;

            }
		}
		public void DrawPicture(string bitmap, float x1, float y1, float x2, float y2)
		{
            m_prce.DrawPicture(bitmap, x1, y1, x2, y2, true);
		}
		public void DrawText(string text, float x1, float y1, Font fnt, int align, Color foreColor, Color backColor)
		{
            // The cast truncates, so a 10.5-point font prints at 10.
            m_prce.FontSize = (int)fnt.Size;
            m_prce.FontBold = (fnt.Style & FontStyle.Bold)>0;
            m_prce.FontItalic = (fnt.Style&FontStyle.Italic)>0;
            m_prce.FontStrikethru = (fnt.Style&FontStyle.Strikeout)>0;
            m_prce.FontUnderline = (fnt.Style&FontStyle.Underline)>0;
            m_prce.FontName = fnt.Name;
            m_prce.ForeColor = foreColor;
			// Only bit 0 is tested: align 3 centres, while align 2 leaves the current
			// justification as it was.
			if((align & 1) > 0)
			{
                m_prce.JustifyHoriz = FieldSoftware.PrinterCE_NetCF.PrinterCE.JUSTIFY_HORIZ.CENTER;
			}
			//Draw the text
            m_prce.DrawText(text, x1, y1);
		}
        /// <summary>
        /// Uses whatever font, colour and justification the shared object already holds.
        /// </summary>
        public void DrawText(string text, float x1, float y1)
        {
            m_prce.DrawText(text, x1, y1);
        }

        public void SetFont(Font fnt)
        {
            m_prce.FontSize = (int)fnt.Size;
            m_prce.FontBold = (fnt.Style & FontStyle.Bold) > 0;
            m_prce.FontItalic = (fnt.Style & FontStyle.Italic) > 0;
            m_prce.FontStrikethru = (fnt.Style & FontStyle.Strikeout) > 0;
            m_prce.FontUnderline = (fnt.Style & FontStyle.Underline) > 0;
            m_prce.FontName = fnt.Name;
        }
		public void SetAlign(int align)
		{
			if((align & 1) > 0)
			{
                m_prce.JustifyHoriz = FieldSoftware.PrinterCE_NetCF.PrinterCE.JUSTIFY_HORIZ.CENTER;
			}
        }
        public void SetForeColor(Color foreColor)
        {
            m_prce.ForeColor = foreColor;
        }
        public void SetBackColor(Color backColor)
        {
            m_prce.FillColor = backColor;
        }

	}
}
