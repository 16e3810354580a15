using System;

namespace Jalnora.ReverseEngineering.Data.Errors
{
	/// <summary>
	/// Thrown for a DBMS whose metadata the program can't read through the chosen connection.
	/// </summary>
	public class InvalidConnectionDBMSException : Exception
	{
		public InvalidConnectionDBMSException(string dbms, string connectionType)
			: base("The metadata of " + dbms + " can't be read through " + connectionType)
		{
		}
	}
}
