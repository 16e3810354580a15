/*
 * A layout table saved as Column and Row elements. Visiting walks its placed items row by row and
 * cell by cell, in list order.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Vallevan.Patterns;

namespace Vallevan.Layouts.AbstractRepresentation
{
    /// <summary>
    /// A grid of cells: its columns and its rows, each row holding its cells left to right.
    /// </summary>
    public class TableItem : Item
    {
        private List<ColumnItem> columns = new List<ColumnItem>();
        private List<RowItem> rows = new List<RowItem>();

        [XmlArrayItem("Column")]
        public List<ColumnItem> Columns
        {
            get { return columns; }
        }

        [XmlArrayItem("Row")]
        public List<RowItem> Rows
        {
            get { return rows; }
        }

        /// <summary>
        /// Columns are not visited; only the items in cells are. Nested containers bracket their
        /// own children, so a visitor sees the tree depth-first. A table with no rows gets only
        /// Enter, Visit and Leave.
        /// </summary>
        public override void Accept(IVisitor visitor)
        {
            visitor.EnterVisitor(this);
            visitor.Visit(this);
            foreach (RowItem row in rows)
            {
                foreach (CellItem cell in row.Cells)
                {
                    foreach (Item item in cell.Controls)
                        item.Accept(visitor);
                }
            }
            visitor.LeaveVisitor(this);
        }
    }
}
