namespace Jalnora.Common.Controls.Editors
{
    /// <summary>
    /// Interface that provides generic way for a control to override the setting of its value
    /// and the creation of its display string.
    /// </summary>
    public interface ICustomAccessor
    {
        /// <summary>
        /// Provides the capability to override the setting of a control's value.
        /// </summary>
        /// <param name="columnName">The name of the column that the value represents</param>
        /// <param name="value">The value the control should be set to</param>
        /// <param name="displayString">The display string for the value set</param>
        /// <returns>True if the value is set, false if the value is not set</returns>
        bool SetValue(string columnName, object value, out string displayString);
    }
}
