/*
 * Controls that can report their current selection as an untyped object.
 */
using Vallevan.Layouts.AbstractRepresentation;

namespace Vallevan.LayoutEditor.Controls
{
    public interface ISelectableControl
    {
        object GetSelection();
    }
}
