using System.Windows.Forms;
using Vallevan.Patterns;

namespace Vallevan.Editors.Layout.Controls
{
    /// <summary>
    /// The root component of the layout design surface; it holds the main table.
    /// </summary>
    public class RootForm : UserControl, IVisitable
    {
        public RootForm()
        {
            BackColor = System.Drawing.Color.White;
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
