/*
 * Supplies the command cache with SqlCeCommand objects, casting the given connection to
 * SqlCeConnection.
 */
namespace Vallevan.Data {
	using Vallevan.Data.CommandCache;
	using System.Data;
	using System.Data.SqlServerCe;

	public class SqlCeCommandProvider: ICommandProvider {
		public IDbCommand GetCommand(string stmt, IDbConnection connection) {
			return new SqlCeCommand(stmt, (SqlCeConnection)connection);
		}
	}
}
