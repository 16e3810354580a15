using System.Windows.Forms;
using Vallevan.LayoutEditor.Controls;
using Jalnora.Common.Properties;

namespace Vallevan.Editors.Layout.Controls
{
    /// <summary>
    /// Stands on the design surface for a user control of the layout, shown by its caption.
    /// </summary>
    public class UserDefinedControl : Label, ISelectableControl
    {
        public string Metadata;

        public UserDefinedControl()
        {
            AutoSize = true;
            BorderStyle = BorderStyle.FixedSingle;
        }

        public object GetSelection()
        {
            return new PropertyAdapter(this, new string[] { "Name", "Text", "ColumnSpan", "RowSpan" });
        }
    }
}
