namespace Vallevan.Layouts.AbstractRepresentation
{
    /// <summary>
    /// None places no label beside the field.
    /// </summary>
    public enum LabelPosition
    {
        None,
        Left,
        Top
    }
}
