using System.Windows.Forms;
using Vallevan.Editors.Layout.Editor;
using Vallevan.Layouts.AbstractRepresentation;
using Vallevan.Patterns;
using Jalnora.Common.Properties;

namespace Vallevan.LayoutEditor.Controls
{
    /// <summary>
    /// A tab control on the design surface; new pages are made through ControlFactory so they
    /// are sited like every other control.
    /// </summary>
    public class Tab : TabControl, ISelectableControl, IVisitable
    {
        private IControlFactory controlFactory;

        public string Metadata;

        public IControlFactory ControlFactory
        {
            get { return controlFactory; }
            set { controlFactory = value; }
        }

        /// <summary>
        /// Takes the tab's name from the saved item and starts without pages.
        /// </summary>
        public void Init(TabItem tabItem)
        {
            Name = tabItem.Name;
            TabPages.Clear();
        }

        public object GetSelection()
        {
            return new PropertyAdapter(this, new string[] { "Name", "ColumnSpan", "RowSpan" });
        }

        public void Accept(IVisitor visitor)
        {
            visitor.EnterVisitor(this);
            visitor.Visit(this);
            foreach (TabPage page in TabPages)
            {
                visitor.EnterVisitor(page);
                visitor.Visit(page);
                foreach (Control control in page.Controls)
                {
                    IVisitable visitable = control as IVisitable;
                    if (visitable != null)
                        visitable.Accept(visitor);
                }
                visitor.LeaveVisitor(page);
            }
            visitor.LeaveVisitor(this);
        }
    }
}
