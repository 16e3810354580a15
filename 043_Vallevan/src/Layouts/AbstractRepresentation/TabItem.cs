/*
 * A tab control of a layout with its pages in order. A visit enters the tab, visits it, then walks
 * each page with its own table, and leaves.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Vallevan.Patterns;

namespace Vallevan.Layouts.AbstractRepresentation
{
    public class TabItem : Item
    {
        private List<TabPageItem> pages = new List<TabPageItem>();

        [XmlArrayItem("Page")]
        public List<TabPageItem> Pages
        {
            get { return pages; }
        }

        public override void Accept(IVisitor visitor)
        {
            visitor.EnterVisitor(this);
            visitor.Visit(this);
            foreach (TabPageItem page in pages)
                page.Accept(visitor);
            visitor.LeaveVisitor(this);
        }
    }
}
