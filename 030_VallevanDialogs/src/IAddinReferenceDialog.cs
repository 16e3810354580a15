namespace Vallevan.Dialogs
{
	/// <summary>
	/// Provides UI dialog interface for selecting and setting up addin references.
	/// </summary>
	public interface IAddinReferenceDialog
	{
		/// <summary>
		/// Returns the edited add-in reference list as a string.
		/// </summary>
		string EditReferences(string basePath, string modelPath, string addins);
	}
}
