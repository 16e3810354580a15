namespace Vallevan.Practices.CompositeUI
{
	/// <summary>
	/// What a form does with its object: CreateUpdate edits an existing object that the save may
	/// complete, and is saved as an update.
	/// </summary>
	public enum VallevanMode
	{
		Insert,
		Update,
		CreateUpdate,
		Delete,
		Display
	}
}
