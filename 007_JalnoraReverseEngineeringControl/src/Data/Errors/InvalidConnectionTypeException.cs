using System;

namespace Jalnora.ReverseEngineering.Data.Errors
{
	/// <summary>
	/// Thrown for a connection type the program can't read a database through.
	/// </summary>
	public class InvalidConnectionTypeException : Exception
	{
		public InvalidConnectionTypeException(string connectionType)
			: base("Connection type not supported: " + connectionType)
		{
		}
	}
}
