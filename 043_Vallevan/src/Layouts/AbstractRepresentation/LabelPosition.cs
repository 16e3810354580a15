namespace Vallevan.Layouts.AbstractRepresentation
{
    /// <summary>
    /// None places no label beside the field. Horizontal is the label on the left of its field,
    /// Vertical the label above it.
    /// </summary>
    public enum LabelPosition
    {
        None,
        Left,
        Top,
        Horizontal = Left,
        Vertical = Top
    }
}
