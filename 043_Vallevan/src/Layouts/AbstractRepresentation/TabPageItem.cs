/*
 * One page of a tab control, holding one table. A visit walks the page and then its table, if one
 * is set.
 */
using Vallevan.Patterns;

namespace Vallevan.Layouts.AbstractRepresentation
{
    public class TabPageItem : Item
    {
        private TableItem table;

        public TableItem Table
        {
            get { return table; }
            set { table = value; }
        }

        public override void Accept(IVisitor visitor)
        {
            visitor.EnterVisitor(this);
            visitor.Visit(this);
            if (table != null)
                table.Accept(visitor);
            visitor.LeaveVisitor(this);
        }
    }
}
