// Stand-in for the MySQLDriverCS ADO.NET driver: the provider factory that DbProviderFactories
// hands out for the invariant name "MySQLDriverCS" once a configuration file registers it
// (system.data/DbProviderFactories). Its parameters are the ones MySQLCommand carries.
using System.Data.Common;
using MySql.Data.MySqlClient;

namespace MySQLDriverCS
{
	public sealed class MySQLFactory : DbProviderFactory
	{
		public static readonly MySQLFactory Instance = new MySQLFactory();

		public override DbParameter CreateParameter()
		{
			return new MySqlParameter();
		}
	}
}
