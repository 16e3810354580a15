namespace Vallevan.Layouts.AbstractRepresentation
{
    /// <summary>
    /// A user-defined control placed on the layout by name.
    /// </summary>
    public class UserItem : Item
    {
    }
}
