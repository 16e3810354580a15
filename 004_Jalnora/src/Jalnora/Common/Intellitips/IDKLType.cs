namespace Jalnora.Common.Intellitips
{
	/// <summary>
	/// Interface for the DKLType .NET COM class.
	/// Every .NET class that has to be COM visible has to have associated this interface.
	/// </summary>
  public interface IDKLType
	{
    /// <summary>
    /// Name of the type
    /// </summary>
    string Name { get; }
    /// <summary>
    /// Full name of the type. Usually includes the namespace
    /// </summary>
    string FullName { get; }
    /// <summary>
    /// The namespace of the type
    /// </summary>
    string Namespace { get; }

    /// <summary>
    /// true if the type is an enumerator
    /// </summary>
    bool IsEnum { get; }
    /// <summary>
    /// Retrieves the properties and methods in the type
    /// </summary>
    IComList GetStaticMethods();
    /// <summary>
    /// Retrieves the member information by member name
    /// </summary>
    IDKLMemberInfo GetMember(string member);
	}
}
