using System.Data;
using System.Text;

namespace Vallevan.Data
{
	/// <summary>
	/// An adapter's way to its database: one read-write connection per store (joined to the
	/// caller's transaction when one is given), parameters of the handler's provider, and the
	/// handler itself as Db for reading typed values.
	/// </summary>
	public class DataStore
	{
		private IDbmsHandler m_DbmsHandler;
		private string m_ConnectionString;
		private string m_TransactionSlotName;
		private bool m_AutoCommit;
		private ReadWriteConnection m_ReadWriteConnection;
		private IDbCommand m_ParameterFactory;

		public DataStore(IDbmsHandler handler, string providerInvariantName, string connectionString, string transactionSlotName)
		{
			m_DbmsHandler = handler;
			m_ConnectionString = connectionString;
			m_TransactionSlotName = transactionSlotName;
		}

		public IDbmsHandler Db
		{
			get { return m_DbmsHandler; }
		}

		/// <summary>
		/// With AutoCommit each statement commits on its own; it must be set before the first
		/// connection is asked for.
		/// </summary>
		public bool AutoCommit
		{
			get { return m_AutoCommit; }
			set { m_AutoCommit = value; }
		}

		public ReadWriteConnection GetReadWriteConnection()
		{
			return GetReadWriteConnection(null);
		}

		/// <summary>
		/// The first call opens the connection; later calls return the same one. With a
		/// transaction the connection is the transaction's, and begin, commit, rollback and close
		/// are left to its owner.
		/// </summary>
		public ReadWriteConnection GetReadWriteConnection(IDbTransaction transaction)
		{
			if (m_ReadWriteConnection == null)
			{
				VallevanTransaction vallevanTransaction = transaction as VallevanTransaction;
				if (vallevanTransaction != null)
					transaction = vallevanTransaction.Join(m_DbmsHandler, m_ConnectionString);

				if (transaction != null)
					m_ReadWriteConnection = new ReadWriteExternalConnection(m_DbmsHandler, transaction.Connection, m_TransactionSlotName, transaction);
				else if (m_AutoCommit)
					m_ReadWriteConnection = new ReadWriteAutocommitConnection(m_DbmsHandler, m_ConnectionString, m_TransactionSlotName);
				else
					m_ReadWriteConnection = new ReadWriteConnection(m_DbmsHandler, m_TransactionSlotName, m_ConnectionString);
			}
			return m_ReadWriteConnection;
		}

		internal ReadOnlyConnection NewReadOnlyConnection()
		{
			return new ReadOnlyConnection(m_DbmsHandler, m_ConnectionString);
		}

		public IDbDataParameter GetDbParameter(string name, DbType type)
		{
			IDbDataParameter parameter = NewParameter(name);
			parameter.DbType = type;
			return parameter;
		}

		public IDbDataParameter GetDbParameter(string name, DbType type, int size)
		{
			IDbDataParameter parameter = GetDbParameter(name, type);
			parameter.Size = size;
			return parameter;
		}

		public IDbDataParameter GetDbParameter(string name, object value)
		{
			IDbDataParameter parameter = NewParameter(name);
			parameter.Value = value;
			return parameter;
		}

		private IDbDataParameter NewParameter(string name)
		{
			// Parameters come from a command of the handler's provider on a connection that is
			// never opened.
			if (m_ParameterFactory == null)
				m_ParameterFactory = m_DbmsHandler.NewCommand("", m_DbmsHandler.NewConnection(m_ConnectionString));
			IDbDataParameter parameter = m_ParameterFactory.CreateParameter();
			parameter.ParameterName = name;
			return parameter;
		}

		/// <summary>
		/// Builds prefix + the values as SQL constants separated by commas + suffix, e.g.
		/// "RoleName IN ('a', 'b')". An empty list gives the handler's always-false condition.
		/// </summary>
		public string ValueList(string[] values, string prefix, string suffix)
		{
			if (values.Length == 0)
				return m_DbmsHandler.FalseCondition();
			StringBuilder list = new StringBuilder(prefix);
			for (int i = 0; i < values.Length; i++)
			{
				if (i > 0)
					list.Append(", ");
				list.Append(m_DbmsHandler.ToDbmsConstant(values[i]));
			}
			list.Append(suffix);
			return list.ToString();
		}

		/// <summary>
		/// Closes the read-write connection (a caller's transaction connection stays open) and
		/// frees the transaction slot if a transaction begun here was never ended.
		/// </summary>
		public void Dispose()
		{
			if (m_ReadWriteConnection != null)
			{
				m_ReadWriteConnection.FreeDataSlot();
				m_ReadWriteConnection.Close();
				m_ReadWriteConnection = null;
			}
		}
	}
}
