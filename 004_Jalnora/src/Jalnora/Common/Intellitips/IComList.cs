namespace Jalnora.Common.Intellitips
{
  /// <summary>
  /// Common interface for .NET collections used because CCOM do not support standard .NET interfaces
  /// </summary>
  public interface IComList
	{
    /// <summary>
    /// Count of elements
    /// </summary>
    int Count { get; }
    /// <summary>
    /// Returns item at i
    /// </summary>
    object GetAt(int i);
	}
}
