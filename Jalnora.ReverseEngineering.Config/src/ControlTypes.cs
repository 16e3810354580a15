namespace Jalnora.ReverseEngineering.Config
{
	/// <summary>
	/// Editor an edit control shows; Text and TextBox are Edit, MRUComboBox is ComboBox.
	/// </summary>
	public enum ControlTypes {Edit = 0, Text = Edit, TextBox = Edit, ComboBox = 1, MRUComboBox = ComboBox, CheckBox = 2}
}
