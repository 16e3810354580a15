/*
 * Owns a database connection and one transaction, begun here or received at construction, and
 * hands out ReadWriteCommands that take that transaction at each run. BeginTransaction also stores
 * the transaction in a named thread data slot, and Commit or Rollback free the slot, so code on
 * the same thread can find it by slot name.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading;

namespace Vallevan.Data
{
	public class ReadWriteConnection : Connection
	{
		#region PRIVATE_VARIABLES
		private IDbTransaction m_Transaction;
		/// <summary>
		/// True while the transaction is stored in the thread slot, so FreeDataSlot knows whether
		/// there is a slot to free.
		/// </summary>
		private bool m_IsTransactionInContext;
		/// <summary>
		/// Name of the thread data slot that holds the transaction; empty unless a constructor sets
		/// it.
		/// </summary>
		protected string m_TransactionSlotName = "";
		#endregion PRIVATE_VARIABLES
 
		#region CONSTRUCTORS

		/// <summary>
		/// Leaves the connection uninitialised; subclasses such as ReadWriteAutocommitConnection
		/// call InitConnection themselves.
		/// </summary>
		internal ReadWriteConnection()
		{
		
		}

		internal ReadWriteConnection(IDbmsHandler dr, IDbConnection conn, string TransactionSlotName, IDbTransaction transaction)
		{
			m_TransactionSlotName = TransactionSlotName;
			InitConnection(dr, conn);
			// A transaction handed in is adopted as current but not stored in the thread slot, so
			// TransactionInContext stays false.
			m_Transaction = transaction;
		}

		internal ReadWriteConnection(IDbmsHandler dr, string TransactionSlotName, string cs)
		{
			m_TransactionSlotName = TransactionSlotName;
			InitConnection(dr, cs);
		}
		#endregion CONSTRUCTORS

		#region PUBLIC_PROPERTIES
		public IDbTransaction CurrentTransaction
		{
			get{return m_Transaction;}
		}
 
		public bool TransactionInContext
		{
			get{return m_IsTransactionInContext;}
			set{m_IsTransactionInContext = value;}
		}
		#endregion PUBLIC_PROPERTIES

		#region PUBLIC_METHODS

		public void FreeDataSlot()
		{
			if (TransactionInContext)
			{
				Thread.FreeNamedDataSlot(m_TransactionSlotName);
				TransactionInContext = false;
			}
		}

		public virtual ReadWriteCommand GetCommand(string statement, bool external)
		{
			ReadWriteCommand cm = new ReadWriteCommand(m_DbmsHandler.NewCommandFromCache(statement, m_Connection), m_DbmsHandler, this, external);
			cm.ReaderOpened+=new ReaderOpenedEventHandler(this.readerOpened);
			return cm;
		}

		public virtual ReadWriteCommand GetNewCommand(string statement, bool external)
		{
			ReadWriteCommand cm = new ReadWriteCommand(m_DbmsHandler.NewCommand(statement, m_Connection), m_DbmsHandler, this, external);
			cm.ReaderOpened+=new ReaderOpenedEventHandler(this.readerOpened);
			return cm;
		}

		public virtual void BeginTransaction()
		{

			// Closes the connection's open reader first, as every command does before it runs.
			CloseReader();
			m_Transaction = m_Connection.BeginTransaction(); // Inicia la transaccion

			// GetNamedDataSlot returns the existing slot for this name or allocates one.
			LocalDataStoreSlot lsSlot = Thread.GetNamedDataSlot(m_TransactionSlotName);
			Thread.SetData(lsSlot, m_Transaction);

			m_IsTransactionInContext = true;
		}

		public virtual void Commit()
		{
			
			CloseReader();
			
			m_Transaction.Commit();

			Thread.FreeNamedDataSlot(m_TransactionSlotName);
			m_IsTransactionInContext = false;
		}
		
		public virtual void Rollback()
		{
			
			CloseReader();
			
			m_Transaction.Rollback();

			Thread.FreeNamedDataSlot(m_TransactionSlotName);
			m_IsTransactionInContext = false;
		}

		public string ServerUserId()
		{
			// Runs outside any transaction, since commands do not take the transaction until
			// ExecuteReader, ExecuteStmt or FetchData.
			ReadWriteCommand command=GetCommand(m_DbmsHandler.GetUserStmt(),false);
			return (string)command.IDbCommand.ExecuteScalar();
		}
		#endregion PUBLIC_METHODS
	}
}
