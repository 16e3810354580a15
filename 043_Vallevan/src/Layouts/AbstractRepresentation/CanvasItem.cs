using Vallevan.Patterns;

namespace Vallevan.Layouts.AbstractRepresentation
{
    /// <summary>
    /// A saved form layout of a level: one main table. Its name is the layout key,
    /// "&lt;LevelName&gt;:&lt;LayoutName&gt;".
    /// </summary>
    public class CanvasItem : Item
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
