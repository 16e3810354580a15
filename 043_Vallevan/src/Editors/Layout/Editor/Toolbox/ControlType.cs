namespace Vallevan.Editors.Layout.Editor.Toolbox
{
    /// <summary>
    /// Can be used to persist the type of the control and theoretically change to a different kind 
    /// of control afterwards.
    /// </summary>
    public enum ControlType
    {
        /// <summary>
        /// Stored by name or value, so existing members should not be reordered.
        /// </summary>
        TextBox,
        TextArea,
        Combo,
        Check, 
        Image,
        Label,
        Prompt,
        DateTimePicker
    }
}
