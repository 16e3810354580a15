/*
 * Reads rows of a User table on an iSeries database through OLE DB (all rows, or those matching a
 * user id, email or user name, always ordered by UserId) and deletes rows by user name or email.
 * Each query or delete method first calls init_reader, which picks up a transaction and builds a
 * new DataStore. The Open methods return a live IDataReader on this object's connection. Callers
 * must call Close or Dispose once finished, which closes the reader, then the connection, then
 * disposes the store.
 */
using System;
using Vallevan.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries
{
	public class UserRolesDataReader : IDisposable
	{
		private System.Data.IDbTransaction daCurrentTransaction;
		/// <summary>
		/// Holds the transaction last read from the thread's named data slot. Initialize uses it to
		/// tell an inherited transaction, which it refreshes, from one a caller assigned, which it
		/// keeps.
		/// </summary>
		private System.Data.IDbTransaction m_SlotTransaction;
		private string scmdbuf;
		private bool m_Disposed;
		/// <summary>
		/// True when there is no open reader to close. Dispose closes UserSelect9 only while this
		/// is false.
		/// </summary>
		private bool m_Closed;
		private Vallevan.Data.DataStore dsDefault;
		private Vallevan.Data.ReadWriteConnection connDefault;
		private Vallevan.Data.ReadWriteCommand cmUserSelect9;
		private System.Data.IDataReader UserSelect9;
		private Vallevan.Data.ReadWriteCommand cmUserDelete2;
		private Vallevan.Data.ReadWriteCommand cmUserDelete3;
		public UserRolesDataReader()
		{
		}
		private void init_reader()
		{
			Initialize();
			// A new DataStore is created on every query or delete. m_Closed is set to true here,
			// and the delete methods never set it back to false, so after a delete Dispose skips
			// the reader and closes only the connection and the store.
			dsDefault = new Vallevan.Data.DataStore(new Vallevan.Data.ISeriesOleDbHandler(), "System.Data.OleDb", Configuration.ConnectionString, Vallevan.Data.VallevanTransaction.TransactionSlotName);
			m_Disposed = false;
			m_Closed = true;
		}
		public System.Data.IDbTransaction Transaction
		{
			get { return daCurrentTransaction; }
			set { daCurrentTransaction = value; }
		}
		public System.Data.IDataReader Open()
		{
			init_reader();
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmUserSelect9 = connDefault.GetNewCommand(@"SELECT TM1.UserId, TM1.UserFullName, TM1.UserName, TM1.UserCanLogin, TM1.UserComment, TM1.UserCreationDate, TM1.UserEmail, TM1.UserIsApproved, TM1.UserLastActivityDate, TM1.UserLastLockoutDate, TM1.UserLastLoginDate, TM1.UserPasswordQuestion, TM1.UserLastPasswordChangedDate, TM1.UserPassword, TM1.UserPasswordAnswer FROM User TM1 ORDER BY TM1.UserId " + @" FOR FETCH ONLY", false);
			// Inside a transaction, CommandBehavior.Default replaces the configured reader
			// behavior, so that setting applies only to reads made without a transaction.
			UserSelect9 = cmUserSelect9.ExecuteReader((daCurrentTransaction == null) ? Configuration.ReaderCommandBehavior : System.Data.CommandBehavior.Default);
			return UserSelect9;
		}
		public System.Data.IDataReader OpenByUserId(int userId)
		{
			init_reader();
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmUserSelect9 = connDefault.GetNewCommand(@"SELECT TM1.UserId, TM1.UserFullName, TM1.UserName, TM1.UserCanLogin, TM1.UserComment, TM1.UserCreationDate, TM1.UserEmail, TM1.UserIsApproved, TM1.UserLastActivityDate, TM1.UserLastLockoutDate, TM1.UserLastLoginDate, TM1.UserPasswordQuestion, TM1.UserLastPasswordChangedDate, TM1.UserPassword, TM1.UserPasswordAnswer FROM User TM1 WHERE TM1.UserId = ? ORDER BY TM1.UserId " + @" FOR FETCH ONLY", false);
			// The single parameter is added only when the command has none, so the one ?
			// placeholder never gets a second parameter.
			if (cmUserSelect9.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect9.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserId", System.Data.DbType.Int32));
			}
			// Binds userId by position to the only placeholder.
			cmUserSelect9.SetParameter(0, userId);
			UserSelect9 = cmUserSelect9.ExecuteReader((daCurrentTransaction == null) ? Configuration.ReaderCommandBehavior : System.Data.CommandBehavior.Default);
			return UserSelect9;
		}
		public System.Data.IDataReader OpenByUserEmail(string userEmail)
		{
			init_reader();
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmUserSelect9 = connDefault.GetNewCommand(@"SELECT TM1.UserId, TM1.UserFullName, TM1.UserName, TM1.UserCanLogin, TM1.UserComment, TM1.UserCreationDate, TM1.UserEmail, TM1.UserIsApproved, TM1.UserLastActivityDate, TM1.UserLastLockoutDate, TM1.UserLastLoginDate, TM1.UserPasswordQuestion, TM1.UserLastPasswordChangedDate, TM1.UserPassword, TM1.UserPasswordAnswer FROM User TM1 WHERE TM1.UserEmail = ? ORDER BY TM1.UserId " + @" FOR FETCH ONLY", false);
			if (cmUserSelect9.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect9.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserEmail", System.Data.DbType.AnsiString, 256));
			}
			cmUserSelect9.SetParameterString(0, userEmail);
			UserSelect9 = cmUserSelect9.ExecuteReader((daCurrentTransaction == null) ? Configuration.ReaderCommandBehavior : System.Data.CommandBehavior.Default);
			return UserSelect9;
		}
		public System.Data.IDataReader OpenByUserName(string userName)
		{
			init_reader();
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmUserSelect9 = connDefault.GetNewCommand(@"SELECT TM1.UserId, TM1.UserFullName, TM1.UserName, TM1.UserCanLogin, TM1.UserComment, TM1.UserCreationDate, TM1.UserEmail, TM1.UserIsApproved, TM1.UserLastActivityDate, TM1.UserLastLockoutDate, TM1.UserLastLoginDate, TM1.UserPasswordQuestion, TM1.UserLastPasswordChangedDate, TM1.UserPassword, TM1.UserPasswordAnswer FROM User TM1 WHERE TM1.UserName = ? ORDER BY TM1.UserId " + @" FOR FETCH ONLY", false);
			if (cmUserSelect9.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect9.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserName", System.Data.DbType.AnsiString, 255));
			}
			cmUserSelect9.SetParameter(0, userName);
			UserSelect9 = cmUserSelect9.ExecuteReader((daCurrentTransaction == null) ? Configuration.ReaderCommandBehavior : System.Data.CommandBehavior.Default);
			return UserSelect9;
		}
		/// <summary>
		/// Returns the value of ExecuteStmt, the affected-row result, and returns no reader. The
		/// connection stays open until Close or Dispose is called.
		/// </summary>
		public int DeleteByUserName(string userName)
		{
			init_reader();
			int iRetVal = 0;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmUserDelete2 = connDefault.GetNewCommand(@"DELETE FROM User  WHERE UserName = ?", false);
			if (cmUserDelete2.IDbCommand.Parameters.Count == 0)
			{
				cmUserDelete2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserName", System.Data.DbType.AnsiString, 255));
			}
			cmUserDelete2.SetParameter(0, userName);
			iRetVal = cmUserDelete2.ExecuteStmt();
			return iRetVal;
		}
		public int DeleteByUserEmail(string userEmail)
		{
			init_reader();
			int iRetVal = 0;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmUserDelete3 = connDefault.GetNewCommand(@"DELETE FROM User  WHERE UserEmail = ?", false);
			if (cmUserDelete3.IDbCommand.Parameters.Count == 0)
			{
				cmUserDelete3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserEmail", System.Data.DbType.AnsiString, 256));
			}
			cmUserDelete3.SetParameterString(0, userEmail);
			iRetVal = cmUserDelete3.ExecuteStmt();
			return iRetVal;
		}
		public void Dispose()
		{
			// Repeated Dispose or Close calls do nothing. The flag is set before any closing, so a
			// close that throws is not tried again.
			if (!(m_Disposed))
			{
				{
					m_Disposed = true;
					// The nested finally blocks make the connection close and Cleanup run even if
					// the reader or the connection throws while closing.
					try {
						if ((!(m_Closed) && UserSelect9 != null))
						{
							m_Closed = true;
							UserSelect9.Close();
						}
					} finally {
						try {
							if (connDefault != null)
							{
								connDefault.Close();
							}
						} finally {
							Cleanup();
						}
					}
				}
			}
		}
		/// <summary>
		/// Same as Dispose, so the object cannot be reopened through Close. A later Open call
		/// builds a new store through init_reader.
		/// </summary>
		public void Close()
		{
			Dispose();
		}
		protected void Cleanup()
		{
			if (dsDefault != null)
			{
				dsDefault.Dispose();
			}
		}
	
		/// <summary>
		/// Resets both flags for the new operation. init_reader then sets m_Closed back to true
		/// until an Open method marks a reader as live.
		/// </summary>
		private void Initialize()
		{
			m_Disposed = false;
			m_Closed = false;
			scmdbuf = "";
			// Example: a caller assigns transaction T while the slot holds S. T is not null and
			// differs from m_SlotTransaction, so T is kept. If Transaction is null, or still
			// equals the last slot value, the current slot value, which may be null, replaces it.
			if (Transaction == null || Transaction == m_SlotTransaction)
			{
				Transaction = m_SlotTransaction = (System.Data.IDbTransaction)System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(Vallevan.Data.VallevanTransaction.TransactionSlotName));
			}
		}
	}
}
