namespace Vallevan.Dialogs
{
	/// <summary>
	/// Provides UI dialog interface for selecting objects of a project.
	/// </summary>
	public interface IObjectSelector
	{
		/// <summary>
		/// Takes the initial selection and returns the chosen objects as a string.
		/// </summary>
		string SelectObjects(object project, string initialObjects);
	}
}
