using System.Data;
using System.Threading;

namespace Vallevan.Data
{
	public interface IVallevanTransaction : System.IDisposable
	{
		void Commit();
	}

	/// <summary>
	/// One transaction for every adapter used on this thread until it is committed or disposed.
	/// It waits in the thread's transaction slot, where the adapters take their transaction from;
	/// the first data store that meets it opens the connection and begins the database
	/// transaction, and every later one joins that transaction. Disposing without Commit rolls
	/// back.
	/// </summary>
	public class VallevanTransaction : IVallevanTransaction, IDbTransaction
	{
		public static readonly string TransactionSlotName = "Vallevan.VallevanTransaction";

		private IsolationLevel m_IsolationLevel;
		private IDbConnection m_Connection;
		private IDbTransaction m_Transaction;
		private bool m_Completed;

		/// <summary>
		/// The provider's default isolation level is used.
		/// </summary>
		public VallevanTransaction() : this(IsolationLevel.Unspecified)
		{
		}

		public VallevanTransaction(IsolationLevel isolationLevel)
		{
			m_IsolationLevel = isolationLevel;
			Thread.SetData(Thread.GetNamedDataSlot(TransactionSlotName), this);
		}

		internal IDbTransaction Join(IDbmsHandler handler, string connectionString)
		{
			if (m_Transaction == null)
			{
				m_Connection = handler.NewConnection(connectionString);
				m_Connection.Open();
				if (m_IsolationLevel == IsolationLevel.Unspecified)
					m_Transaction = m_Connection.BeginTransaction();
				else
					m_Transaction = m_Connection.BeginTransaction(m_IsolationLevel);
			}
			return m_Transaction;
		}

		public IDbConnection Connection
		{
			get { return m_Connection; }
		}

		public IsolationLevel IsolationLevel
		{
			get { return m_IsolationLevel; }
		}

		public void Commit()
		{
			if (m_Transaction != null)
				m_Transaction.Commit();
			m_Completed = true;
		}

		public void Rollback()
		{
			if (m_Transaction != null)
				m_Transaction.Rollback();
			m_Completed = true;
		}

		public void Dispose()
		{
			try
			{
				if (!m_Completed)
					Rollback();
			}
			finally
			{
				Thread.FreeNamedDataSlot(TransactionSlotName);
				if (m_Connection != null)
					m_Connection.Close();
			}
		}
	}
}
