namespace Jalnora.ReverseEngineering.Config
{
	/// <summary>
	/// Control that edits one CustomProperty; the property pushes its state into it.
	/// </summary>
	public interface IPropertyControl
	{
		string Text { get; set; }

		string LabelText { get; set; }

		bool Visible { get; set; }

		char PasswordChar { get; set; }

		void ClearItems();

		void AddItem(object item);
	}
}
