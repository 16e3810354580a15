/*
 * Declares the drawing operations a printer back end must supply: setup through Initialize, page
 * and document control, and drawing of lines, rectangles, pictures and text at float coordinates
 * with pen sizes and colors, plus setters for font, alignment and fore color.
 */
using System.Drawing;

namespace Vallevan.Win
{
    public interface IPrinterAPI
    {
        bool Initialize();
        void NewPage();
        void EndDoc();
        void EndPrint();
        void DrawLine(float x1, float y1, float x2, float y2, int penSize, Color foreColor);
        void DrawRect(float x1, float y1, float x2, float y2, int penSize, Color foreColor, Color backColor);
        void DrawPicture(string bitmapPath, float x1, float y1, float x2, float y2);
        void DrawText(string text, float x1, float y1, Font fnt, int align, Color foreColor, Color backColor);
        /// <summary>
        /// This overload takes only the text and its position; no font, alignment or colors are
        /// passed.
        /// </summary>
        void DrawText(string text, float x1, float y1);
        void SetFont(Font fnt);
        void SetAlign(int align);
        void SetForeColor(Color foreColor);
    }
}
