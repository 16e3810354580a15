using System.Windows.Forms;
using Vallevan.LayoutEditor.Controls;
using Jalnora.Common.Properties;
using Vallevan.Patterns;

namespace Vallevan.Editors.Layout.Controls
{
    /// <summary>
    /// A layout table on the design surface; visiting it visits the controls in its cells.
    /// </summary>
    public class Table : TableLayoutPanel, ISelectableControl, IVisitable
    {
        public Table()
        {
            AutoSize = true;
        }

        /// <summary>
        /// Shows the cell borders so the cells can be seen and dropped on while designing.
        /// </summary>
        public void InitForDesign()
        {
            CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            AllowDrop = true;
        }

        public object GetSelection()
        {
            return new PropertyAdapter(this, new string[] { "Name", "ColumnSpan", "RowSpan" });
        }

        public void Accept(IVisitor visitor)
        {
            foreach (Control control in Controls)
            {
                IVisitable visitable = control as IVisitable;
                if (visitable != null)
                    visitable.Accept(visitor);
            }
        }
    }
}
