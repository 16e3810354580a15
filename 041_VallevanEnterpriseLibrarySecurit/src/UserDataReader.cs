/*
 * Reads and deletes rows of the SQL Server [User] table. Each public Open or Delete call first
 * runs init_reader, which takes the transaction from the thread's named data slot and builds a new
 * DataStore. The call then gets a connection bound to the current transaction and runs one
 * statement. Open methods return a live IDataReader that is still tied to this object, so the
 * caller reads it before calling Dispose or Close. Dispose closes the reader, then the connection,
 * then the DataStore. Delete methods return the value ExecuteStmt gives back.
 */
using System;
using System.Data;
using Vallevan.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.SqlServer {
	public class UserDataReader: IDisposable {
		/// <summary>
		/// Transaction passed to every connection request and checked before every reader is
		/// opened; null means no explicit transaction.
		/// </summary>
		IDbTransaction daCurrentTransaction = null;
		/// <summary>
		/// Last transaction read from the thread slot, kept so Initialize can tell a slot value
		/// apart from one the caller set.
		/// </summary>
		IDbTransaction m_SlotTransaction;
		string scmdbuf;
		bool m_Disposed;
		/// <summary>
		/// True while no reader from an Open call is pending; Dispose closes UserSelect8 only when
		/// this is false.
		/// </summary>
		bool m_Closed;
	
		DataStore dsDefault;
		ReadWriteConnection connDefault;
		ReadWriteCommand cmUserSelect8;
		/// <summary>
		/// Reader from the most recent Open call, kept so Dispose can close it.
		/// </summary>
		IDataReader UserSelect8;
	
		ReadWriteCommand cmUserDelete2;
	
		ReadWriteCommand cmUserDelete3;
	
		public UserDataReader() {
		}
	
		/// <summary>
		/// Initialize clears m_Closed, but the last step here sets it true again. Open methods then
		/// set it false, while Delete methods leave it true, so after a delete Dispose skips the
		/// reader and closes only the connection and DataStore.
		/// </summary>
		void init_reader() {
			Initialize();
			dsDefault = new DataStore(
				new Vallevan.Data.SqlServer2005Handler(),
				"System.Data.SqlClient" , Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
			m_Disposed = false;
			m_Closed = true;
		}
	
		public IDbTransaction Transaction {
			get { return daCurrentTransaction; } set { daCurrentTransaction = value; }
		}
	
	
		public IDataReader Open() {
			init_reader();
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmUserSelect8 = connDefault.GetCommand("SELECT TM1.[UserId], TM1.[UserCanLogin], TM1.[UserName], TM1.[UserFullName], TM1.[UserComment], TM1.[UserCreationDate], TM1.[UserEmail], TM1.[UserIsApproved], TM1.[UserLastActivityDate], TM1.[UserLastLockoutDate], TM1.[UserLastLoginDate], TM1.[UserPasswordQuestion], TM1.[UserLastPasswordChangedDate], TM1.[UserPassword], TM1.[UserPasswordAnswer] FROM [User] TM1 WITH (NOLOCK) ORDER BY TM1.[UserId] ", false);
			// With a transaction the reader uses CommandBehavior.Default; without one the behavior
			// comes from Configuration.ReaderCommandBehavior.
			UserSelect8 = cmUserSelect8.ExecuteReader(daCurrentTransaction != null ? CommandBehavior.Default : Configuration.ReaderCommandBehavior);
			return UserSelect8;
		}
	
		public IDataReader OpenByUserId(int userId) {
			init_reader();
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmUserSelect8 = connDefault.GetCommand("SELECT TM1.[UserId], TM1.[UserCanLogin], TM1.[UserName], TM1.[UserFullName], TM1.[UserComment], TM1.[UserCreationDate], TM1.[UserEmail], TM1.[UserIsApproved], TM1.[UserLastActivityDate], TM1.[UserLastLockoutDate], TM1.[UserLastLoginDate], TM1.[UserPasswordQuestion], TM1.[UserLastPasswordChangedDate], TM1.[UserPassword], TM1.[UserPasswordAnswer] FROM [User] TM1 WITH (NOLOCK) WHERE TM1.[UserId] = @UserId ORDER BY TM1.[UserId] ", false);
			// The parameter is added only when the command has none, so a command that already
			// carries one is not given a duplicate; position 0 is then set to the id.
			if(cmUserSelect8.IDbCommand.Parameters.Count == 0) {
				cmUserSelect8.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", DbType.Int32));
			}
			cmUserSelect8.SetParameter(0, userId);
			UserSelect8 = cmUserSelect8.ExecuteReader(daCurrentTransaction != null ? CommandBehavior.Default : Configuration.ReaderCommandBehavior);
			return UserSelect8;
		}
	
		public IDataReader OpenByUserEmail(string userEmail) {
			init_reader();
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmUserSelect8 = connDefault.GetCommand("SELECT TM1.[UserId], TM1.[UserCanLogin], TM1.[UserName], TM1.[UserFullName], TM1.[UserComment], TM1.[UserCreationDate], TM1.[UserEmail], TM1.[UserIsApproved], TM1.[UserLastActivityDate], TM1.[UserLastLockoutDate], TM1.[UserLastLoginDate], TM1.[UserPasswordQuestion], TM1.[UserLastPasswordChangedDate], TM1.[UserPassword], TM1.[UserPasswordAnswer] FROM [User] TM1 WITH (NOLOCK) WHERE TM1.[UserEmail] = @UserEmail ORDER BY TM1.[UserId] ", false);
			if(cmUserSelect8.IDbCommand.Parameters.Count == 0) {
				cmUserSelect8.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserEmail", DbType.AnsiString, 256));
			}
			cmUserSelect8.SetParameterString(0, userEmail);
			UserSelect8 = cmUserSelect8.ExecuteReader(daCurrentTransaction != null ? CommandBehavior.Default : Configuration.ReaderCommandBehavior);
			return UserSelect8;
		}
	
		public IDataReader OpenByUserName(string userName) {
			init_reader();
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmUserSelect8 = connDefault.GetCommand("SELECT TM1.[UserId], TM1.[UserCanLogin], TM1.[UserName], TM1.[UserFullName], TM1.[UserComment], TM1.[UserCreationDate], TM1.[UserEmail], TM1.[UserIsApproved], TM1.[UserLastActivityDate], TM1.[UserLastLockoutDate], TM1.[UserLastLoginDate], TM1.[UserPasswordQuestion], TM1.[UserLastPasswordChangedDate], TM1.[UserPassword], TM1.[UserPasswordAnswer] FROM [User] TM1 WITH (NOLOCK) WHERE TM1.[UserName] = @UserName ORDER BY TM1.[UserId] ", false);
			if(cmUserSelect8.IDbCommand.Parameters.Count == 0) {
				cmUserSelect8.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserName", DbType.AnsiString, 255));
			}
			cmUserSelect8.SetParameter(0, userName);
			UserSelect8 = cmUserSelect8.ExecuteReader(daCurrentTransaction != null ? CommandBehavior.Default : Configuration.ReaderCommandBehavior);
			return UserSelect8;
		}
	
		/// <summary>
		/// Removes every row whose UserName equals the argument and returns the count from
		/// ExecuteStmt. Unlike the Open methods this leaves no reader behind, but Dispose is still
		/// needed to close the connection.
		/// </summary>
		public int DeleteByUserName(string userName) {
			init_reader();
			int recordsAffected = 0;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmUserDelete2 = connDefault.GetCommand("DELETE FROM [User]  WHERE [UserName] = @UserName", false);
			if(cmUserDelete2.IDbCommand.Parameters.Count == 0) {
				cmUserDelete2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserName", DbType.AnsiString, 255));
			}
			cmUserDelete2.SetParameter(0, userName);
			recordsAffected = cmUserDelete2.ExecuteStmt();
			return recordsAffected;
		}
	
		/// <summary>
		/// Same as DeleteByUserName, except it matches on UserEmail with a 256-length parameter.
		/// </summary>
		public int DeleteByUserEmail(string userEmail) {
			init_reader();
			int recordsAffected = 0;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmUserDelete3 = connDefault.GetCommand("DELETE FROM [User]  WHERE [UserEmail] = @UserEmail", false);
			if(cmUserDelete3.IDbCommand.Parameters.Count == 0) {
				cmUserDelete3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserEmail", DbType.AnsiString, 256));
			}
			cmUserDelete3.SetParameterString(0, userEmail);
			recordsAffected = cmUserDelete3.ExecuteStmt();
			return recordsAffected;
		}
		#region IDisposable Members
	
		/// <summary>
		/// m_Disposed makes repeated calls do nothing until the next Open or Delete resets it. The
		/// nested finally blocks still close the connection if closing the reader throws, and still
		/// dispose the DataStore if closing the connection throws.
		/// </summary>
		public void  Dispose() {
			if(!m_Disposed) {
				m_Disposed = true;
				try	{
					if(!m_Closed && UserSelect8 != null) {
						m_Closed = true;
						UserSelect8.Close();
					}
				}
				finally	{
					try {
						if(connDefault != null) {
							connDefault.Close();
						}
					} finally {
						Cleanup();
					}
				}
			}
		}
		#endregion
	
		/// <summary>
		/// Close and Dispose do the same work, so either can end a read.
		/// </summary>
		public void Close() { Dispose(); }
		protected void Cleanup() {
			if(dsDefault != null) {
				dsDefault.Dispose();
			}
		}
		/// <summary>
		/// Resets the state flags and picks up the thread-slot transaction before each query.
		/// </summary>
		void Initialize() {
			m_Disposed = false;
			m_Closed = false;
			scmdbuf = "";
			// Only an unset or slot-taken transaction is replaced, so one assigned through the
			// Transaction property wins over the one stored in the thread's named data slot.
			if(Transaction == null || Transaction == m_SlotTransaction) {
				Transaction = m_SlotTransaction = (IDbTransaction) System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
			}
	
		}
	}
}
