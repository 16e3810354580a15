namespace Objects
{
	/// <summary>
	/// Type of NavigElement
	/// </summary>
	public enum NavigElementType
	{
		/// <summary>
		/// Navigator element is a file (Image,HyperLink or ElementWithFile)
		/// </summary>
		ElementWithFile,
		/// <summary>
		/// Navigator element is a page
		/// </summary>
		PageElement,
		/// <summary>
		/// Navigator element is a HTML page
		/// </summary>
		SimpleElement
	}

	/// <summary>
	/// Represents a Navigator element
	/// </summary>
	public interface INavigElement
	{
		/// <summary>
		/// Gets the Name of the element
		/// </summary>
		string Name { get;}

		/// <summary>
		/// NavigElement Type
		/// </summary>
		NavigElementType Type { get;}

		/// <summary>
		/// Gets the HTML representation of this element
		/// </summary>
		string HTMLRepresentation { get;}
	}
}
