/*
 * Builds SqlCommands for the command cache; the connection must be a SqlConnection or the cast
 * throws InvalidCastException.
 */
using System.Data;
using System.Data.SqlClient;
using Vallevan.Data.CommandCache;

namespace Vallevan.Data
{
	public class SqlCommandProvider : ICommandProvider
	{
		
		public IDbCommand GetCommand(string stmt, IDbConnection connection)
		{
			return new SqlCommand(stmt,(SqlConnection)connection);
		}		
	}
}
