/*
 * A layout button holding only the base item's name, caption and metadata.
 */
namespace Vallevan.Layouts.AbstractRepresentation
{
    public class ButtonItem : Item
    {
    }
}
