/*
 * Pairs a WinForms Label with its field control, that control's kind and a spacing value.
 */
using System.Windows.Forms;
using Vallevan.Editors.Layout.Editor.Toolbox;

namespace Vallevan.Editors.Layout.Editor.Toolbox
{
    public interface ILabelControlComponent
    {
		Label Label { get; }
		
	   Control Control { get; }

       ControlType ControlType { get; set; }

       float Spacing { get; set; }
    }
}
