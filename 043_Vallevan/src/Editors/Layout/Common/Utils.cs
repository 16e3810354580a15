using System;
using System.Drawing;
using System.Windows.Forms;

namespace Vallevan.Editors.Layout.Common
{
    public static class Utils
    {
        /// <summary>
        /// The toolbox image of a control type.
        /// </summary>
        public static Image GetImage(Type controlType)
        {
            return new ToolboxBitmapAttribute(controlType).GetImage(controlType);
        }

        /// <summary>
        /// Holds back layout while many controls are added; ContinuePainting lays out and
        /// repaints once at the end.
        /// </summary>
        public static void StopPainting(Control control)
        {
            control.SuspendLayout();
        }

        public static void ContinuePainting(Control control)
        {
            control.ResumeLayout();
            control.Invalidate(true);
        }
    }
}
