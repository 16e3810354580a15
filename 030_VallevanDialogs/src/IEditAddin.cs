namespace Vallevan.Dialogs
{
	/// <summary>
	/// Provides UI dialog interface for editing addin properties.
	/// </summary>
	public interface IEditAddin
	{
		void EditAddin(string dktpFile);
		/// <summary>
		/// Takes the current metadata and returns the edited metadata.
		/// </summary>
		string EditProperties(string dktpFile, string currentMetadata, object dte);
	}
}
