/*
 * An attribute holding an Icon, given to the constructor and replaceable through the Icon
 * property.
 */
using System;
using System.Drawing;

namespace Jalnora.Common.Helpers.Hierarchy.Definition
{
    public class HierarchyIconAttribute : Attribute
    {
        private Icon icon = null;
        public Icon Icon
        {
            get { return icon; }
            set { icon = value; }
        }

        public HierarchyIconAttribute(Icon ico)
        {
            icon = ico;
        }
    }
}
