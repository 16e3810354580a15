/*
 * Holds the pixel sizes and margins PropertiesPanelBuilder uses to lay out a label column and an
 * editor column row by row; PreferredControlLeft acts as a minimum width for the label column, and
 * each row is EditorHeight tall.
 */
namespace Jalnora.Common.Controls.Descriptors
{
    public class PanelConfiguration
    {
        int editorWidth = 150; public int EditorWidth { get { return editorWidth; } set { editorWidth = value; } }
        int editorHeight = 30; public int EditorHeight { get { return editorHeight; } set { editorHeight = value; } }
        int topMargin = 10; public int TopMargin { get { return topMargin; } set { topMargin = value; } }
        int leftMargin = 0; public int LeftMargin { get { return leftMargin; } set { leftMargin = value; } }
        int labelSpacing = 10; public int LabelSpacing { get { return labelSpacing; } set { labelSpacing = value; } }
        int preferredControlLeft = 0; public int PreferredControlLeft { get { return preferredControlLeft; } set { preferredControlLeft = value; } }

        public PanelConfiguration()
        {
        }
    }
}
