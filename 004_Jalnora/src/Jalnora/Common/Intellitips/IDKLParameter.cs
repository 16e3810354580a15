using System;

namespace Jalnora.Common.Intellitips
{
	/// <summary>
	/// Interface for the DKLParameter .NET COM class.
	/// Every .NET class that has to be COM visible has to have associated this interface.
	/// </summary>
	public interface IDKLParameter
	{
		string Name { get; }
		/// <summary>
		/// Holds the text form of the parameter type, not a type object.
		/// </summary>
		string Type { get; }
	}
}
