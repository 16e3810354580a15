/*
 * Each icon property loads a new Icon from the same embedded Blank.ico resource on every get. The
 * resource name must match the embedded file.
 */
using System.Drawing;

namespace Vallevan.Layouts.Resources
{
    /// <summary>
    /// Icons of the layout controls (blank placeholders).
    /// </summary>
    internal static class Images
    {
        internal static Icon GroupControl
        {
            get { return GetIcon(); }
        }

        internal static Icon ButtonControl
        {
            get { return GetIcon(); }
        }

        private static Icon GetIcon()
        {
            return new Icon(typeof(Images).Assembly.GetManifestResourceStream("Vallevan.Layouts.Resources.Blank.ico"));
        }
    }
}
