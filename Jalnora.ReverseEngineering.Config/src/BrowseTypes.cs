namespace Jalnora.ReverseEngineering.Config
{
	/// <summary>
	/// What the browse button of an edit control opens; None is NoBrowse and OpenFile is File.
	/// </summary>
	public enum BrowseTypes {NoBrowse = 0, None = NoBrowse, File = 1, OpenFile = File, Folder = 2}
}
