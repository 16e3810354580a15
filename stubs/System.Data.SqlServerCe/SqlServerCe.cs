// Stand-in for SQL Server Compact's ADO.NET provider (System.Data.SqlServerCe): only the members
// the SQL CE handler calls. No SQL Server Compact engine exists on this machine, so every call that
// would reach the engine throws NotSupportedException.
using System.Data.Common;

namespace System.Data.SqlServerCe
{
	public class SqlCeException : DbException
	{
		private int m_NativeError;

		public SqlCeException(string message, int nativeError) : base(message)
		{
			m_NativeError = nativeError;
		}

		public int NativeError
		{
			get { return m_NativeError; }
		}
	}

	internal static class Engine
	{
		internal static NotSupportedException Missing()
		{
			return new NotSupportedException("SQL Server Compact is not installed on this machine.");
		}
	}

	public class SqlCeEngine : IDisposable
	{
		/// <summary>
		/// The connection string is dropped here, whereas the real SqlCeEngine keeps it as its
		/// LocalConnectionString.
		/// </summary>
		public SqlCeEngine(string connectionString)
		{
		}

		public void CreateDatabase()
		{
			throw Engine.Missing();
		}

		public void Dispose()
		{
		}
	}

	public class SqlCeConnection : IDbConnection
	{
		public SqlCeConnection(string connectionString)
		{
			ConnectionString = connectionString;
		}

		public string ConnectionString { get; set; }
		public int ConnectionTimeout { get { return 0; } }
		public string Database { get { return ""; } }
		public ConnectionState State { get { return ConnectionState.Closed; } }

		public void Open() { throw Engine.Missing(); }
		public void Close() { }
		public void ChangeDatabase(string databaseName) { throw Engine.Missing(); }
		public IDbTransaction BeginTransaction() { throw Engine.Missing(); }
		public IDbTransaction BeginTransaction(IsolationLevel il) { throw Engine.Missing(); }
		public IDbCommand CreateCommand() { return new SqlCeCommand("", this); }
		public void Dispose() { }
	}

	public class SqlCeCommand : IDbCommand
	{
		public SqlCeCommand(string commandText, SqlCeConnection connection)
		{
			CommandText = commandText;
			Connection = connection;
		}

		public string CommandText { get; set; }
		public int CommandTimeout { get; set; }
		public CommandType CommandType { get; set; }
		public IDbConnection Connection { get; set; }
		public IDbTransaction Transaction { get; set; }
		public UpdateRowSource UpdatedRowSource { get; set; }
		/// <summary>
		/// Parameters and CreateParameter throw here, whereas the real command hands back its
		/// parameter collection and a new SqlCeParameter without reaching the engine.
		/// </summary>
		public IDataParameterCollection Parameters { get { throw Engine.Missing(); } }

		public IDbDataParameter CreateParameter() { throw Engine.Missing(); }
		public void Cancel() { }
		public void Prepare() { throw Engine.Missing(); }
		public int ExecuteNonQuery() { throw Engine.Missing(); }
		public object ExecuteScalar() { throw Engine.Missing(); }
		public IDataReader ExecuteReader() { throw Engine.Missing(); }
		public IDataReader ExecuteReader(CommandBehavior behavior) { throw Engine.Missing(); }
		public void Dispose() { }
	}
}
