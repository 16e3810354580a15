namespace Jalnora.Common.Controls.Editors
{
    /// <summary>
    /// Provides a class that implements this interface for a cell editor at runtime using the TextEditor.SetAutoCompleteHelper function
    /// to turn auto-complete on for that editor.
    /// 
    /// When the auto-complete state changes the editor will use this interface to:
    /// 1) Symbolically find the number of possible string matches that are based on the text in the editor
    /// 2) Find the exact match to the partial string in the editor
    /// </summary>
    public interface IAutoCompleteHelper
    {
        /// <summary>
        /// Searches a list of strings to find how many possible strings would match a partially completed string
        /// </summary>
        /// <param name="text">The text the counter will be searching for possible matches</param>
        /// <returns>The number of possible matches</returns>
        int GetMatchCount(string text);
        /// <summary>
        /// Searches a list of strings to find the exact match the partially completed string
        /// </summary>
        /// <param name="partialText">The text the matcher will be searching for an exact match</param>
        /// <returns>The exact match to the partial text provided. Should be null if no exact match is found.</returns>
        string Match(string partialText);
    }
}
