namespace Vallevan.Practices.CompositeUI.UIElements
{
	/// <summary>
	/// The standard actions of the work-with lists and forms; the value orders their entries.
	/// </summary>
	public enum EditorWorkWithActions
	{
		Insert,
		Update,
		Delete,
		Refresh,
		Display,
		Select,
		Save,
		SaveAndClose,
		SaveAndNew,
		Close,
		Custom
	}
}
