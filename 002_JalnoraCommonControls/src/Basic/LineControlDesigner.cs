/*
 * Supplies design-time behaviour for a control; its SelectionRules returns exactly the rules of
 * the base ControlDesigner.
 */
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace Jalnora.Common.Controls.Basic
{
    public class LineControlDesigner : ControlDesigner
    {
        public LineControlDesigner()
        {
            
        }

        public override SelectionRules SelectionRules
        {
            get
            {
                SelectionRules sr = base.SelectionRules;
                return sr;
            }
        }
    }
}
