namespace Jalnora.Common.Intellitips
{
  /// <summary>
  /// Interface for the DKLNamespace .NET COM class.
  /// Every .NET class that has to be COM visible has to have associated this interface.
  /// </summary>
	public interface IDKLNamespace
	{

    /// <summary>
    /// Name of the namespace
    /// </summary>
    string Name { get; set; }
    /// <summary>
    /// List of types in the namespace
    /// </summary>
    IComList Types { get; }

	}
}
