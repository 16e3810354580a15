namespace Vallevan.Layouts.AbstractRepresentation
{
    /// <summary>
    /// A column of a layout table; columns size to their content.
    /// </summary>
    public class ColumnItem
    {
    }
}
