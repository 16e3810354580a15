/*
 * Every icon property calls GetIcon, which builds an Icon from the same embedded resource,
 * Blank.ico, so all shapes show one blank image. Nothing is cached: each read opens the resource
 * stream again and creates a new Icon object. Two reads of one property therefore never return the
 * same instance, and each caller owns the icon it gets.
 */
using System.Drawing;

namespace Vallevan.Diagrams.Resources
{
    /// <summary>
    /// Icons of the diagram shapes (blank placeholders).
    /// </summary>
    internal static class Images
    {
        internal static Icon AttAscending
        {
            get { return GetIcon(); }
        }

        internal static Icon AttDescending
        {
            get { return GetIcon(); }
        }

        internal static Icon AttributesIndex
        {
            get { return GetIcon(); }
        }

        internal static Icon FK
        {
            get { return GetIcon(); }
        }

        internal static Icon HideIndexes
        {
            get { return GetIcon(); }
        }

        internal static Icon ShowIndexes
        {
            get { return GetIcon(); }
        }

        internal static Icon down
        {
            get { return GetIcon(); }
        }

        internal static Icon fkSubtype
        {
            get { return GetIcon(); }
        }

        internal static Icon fml
        {
            get { return GetIcon(); }
        }

        internal static Icon index
        {
            get { return GetIcon(); }
        }

        internal static Icon indexkey
        {
            get { return GetIcon(); }
        }

        internal static Icon inf
        {
            get { return GetIcon(); }
        }

        internal static Icon infsubtype
        {
            get { return GetIcon(); }
        }

        internal static Icon key_sub_att
        {
            get { return GetIcon(); }
        }

        internal static Icon plus
        {
            get { return GetIcon(); }
        }

        internal static Icon tbl
        {
            get { return GetIcon(); }
        }

        internal static Icon trn
        {
            get { return GetIcon(); }
        }

        internal static Icon up
        {
            get { return GetIcon(); }
        }

        private static Icon GetIcon()
        {
            // GetManifestResourceStream returns null when no resource with exactly this name is
            // embedded in the assembly. Renaming or moving Blank.ico would therefore break every
            // property at once.
            return new Icon(typeof(Images).Assembly.GetManifestResourceStream("Vallevan.Diagrams.Resources.Blank.ico"));
        }
    }
}
