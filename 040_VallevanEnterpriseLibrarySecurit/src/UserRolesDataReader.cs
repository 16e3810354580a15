/*
 * Reads rows from the quoted "User" table of an Oracle database, and deletes rows from it, through
 * a DataStore that every public call rebuilds. Each Open and Delete method first calls
 * init_reader, which releases the previous reader, connection and store, takes a transaction from
 * a thread data slot when none was set by hand, and builds a new DataStore. Open methods return a
 * live reader that this object still owns and that Dispose or Close shuts. Delete methods return
 * the affected row count. A returned reader must be consumed before the next call, because that
 * call releases it.
 */
using System;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle
{
	using System.Data;
	using Vallevan.Data;
		
	public class UserRolesDataReader: IDisposable
	{
		/// <summary>
		/// Passed to GetReadWriteConnection and tested to pick the reader behaviour; null means no
		/// transaction is in use.
		/// </summary>
		private IDbTransaction daCurrentTransaction = null;
		/// <summary>
		/// Last transaction read from the thread slot, kept so Initialize can tell a slot-supplied
		/// value, refreshed on each call, from one set through the property, which is kept.
		/// </summary>
		private IDbTransaction m_SlotTransaction;
		private string scmdbuf;
		/// <summary>
		/// Stops Dispose from releasing the same store twice.
		/// </summary>
		private bool m_Disposed;
		/// <summary>
		/// True means Dispose must not close UserSelect8.
		/// </summary>
		private bool m_Closed;
		private DataStore dsDefault;
		private ReadWriteConnection connDefault;
		private ReadWriteCommand cmUserSelect8;
		private System.Data.IDataReader UserSelect8;
		private ReadWriteCommand cmUserDelete2;
		private ReadWriteCommand cmUserDelete3;

		public UserRolesDataReader()
		{
		}

		private void init_reader()
		{
			// Dispose must run before Initialize, which clears m_Disposed. In the reverse order
			// Dispose would mark the fresh state as disposed, and the store built below would
			// never be released.
			Dispose();
			Initialize();

			// Every Open or Delete call releases the previous data store and connection, then
			// builds new ones that Dispose later releases.
			dsDefault = new DataStore(new OracleHandler(), "System.Data.OracleClient", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
			
			// Marks the new store for release by Dispose. m_Closed stays true until an Open method
			// sets it false after this returns.
			m_Disposed = false;
			m_Closed = true;
		}

		public System.Data.IDbTransaction Transaction 
		{
			get 
			{
				return daCurrentTransaction;
			}
			set
			{
				daCurrentTransaction = value;
			}
		}
		
		public System.Data.IDataReader Open()
		{
			init_reader();

			m_Closed = false;
			
			// The connection is bound to the current transaction, or to none when it is null.
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

			/* UserSelect8 */
			cmUserSelect8 = connDefault.GetCommand("SELECT /*+ FIRST_ROWS(1) */ TM1.UserComment, TM1.UserId, TM1.UserFullName, TM1.UserName, TM1.UserCanLogin, TM1.UserCreationDate, TM1.UserEmail, TM1.UserIsApproved, TM1.UserLastActivityDate, TM1.UserLastLockoutDate, TM1.UserLastLoginDate, TM1.UserPasswordQuestion, TM1.UserLastPasswordChangedDate, TM1.UserPassword, TM1.UserPasswordAnswer FROM \"User\" TM1 ORDER BY TM1.UserId ", false);
			// Outside a transaction the configured Configuration.ReaderCommandBehavior applies;
			// inside one, CommandBehavior.Default is used.
			UserSelect8 = cmUserSelect8.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : System.Data.CommandBehavior.Default);

			return UserSelect8;
		} 
		
		public System.Data.IDataReader OpenByUserId(int userId)
		{
			init_reader();

			m_Closed = false;
			
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

			/* UserSelect8 */
			cmUserSelect8 = connDefault.GetCommand("SELECT /*+ FIRST_ROWS(1) */ TM1.UserComment, TM1.UserId, TM1.UserFullName, TM1.UserName, TM1.UserCanLogin, TM1.UserCreationDate, TM1.UserEmail, TM1.UserIsApproved, TM1.UserLastActivityDate, TM1.UserLastLockoutDate, TM1.UserLastLoginDate, TM1.UserPasswordQuestion, TM1.UserLastPasswordChangedDate, TM1.UserPassword, TM1.UserPasswordAnswer FROM \"User\" TM1 WHERE TM1.UserId = :UserId ORDER BY TM1.UserId ", false);
			// Adds the parameter only when the command has none, so index 0 always holds the
			// single :UserId parameter that SetParameter fills.
			if (cmUserSelect8.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect8.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserId", System.Data.DbType.Int32));
			}
			cmUserSelect8.SetParameter(0, userId);
			UserSelect8 = cmUserSelect8.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : System.Data.CommandBehavior.Default);

			return UserSelect8;
		}
		
		public System.Data.IDataReader OpenByUserEmail(string userEmail)
		{
			init_reader();

			m_Closed = false;
			
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

			/* UserSelect8 */
			cmUserSelect8 = connDefault.GetCommand("SELECT /*+ FIRST_ROWS(1) */ TM1.UserComment, TM1.UserId, TM1.UserFullName, TM1.UserName, TM1.UserCanLogin, TM1.UserCreationDate, TM1.UserEmail, TM1.UserIsApproved, TM1.UserLastActivityDate, TM1.UserLastLockoutDate, TM1.UserLastLoginDate, TM1.UserPasswordQuestion, TM1.UserLastPasswordChangedDate, TM1.UserPassword, TM1.UserPasswordAnswer FROM \"User\" TM1 WHERE TM1.UserEmail = :UserEmail ORDER BY TM1.UserId ", false);
			if (cmUserSelect8.IDbCommand.Parameters.Count == 0)
			{
				// Email parameters are sized 256, while user name parameters use 255.
				cmUserSelect8.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserEmail", System.Data.DbType.AnsiString, 256));
			}
			// Email values go through SetParameterString, while user names use SetParameter.
			cmUserSelect8.SetParameterString(0, userEmail);
			UserSelect8 = cmUserSelect8.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : System.Data.CommandBehavior.Default);

			return UserSelect8;
		}
		
		public System.Data.IDataReader OpenByUserName(string userName)
		{
			init_reader();

			m_Closed = false;
			
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

			/* UserSelect8 */
			cmUserSelect8 = connDefault.GetCommand("SELECT /*+ FIRST_ROWS(1) */ TM1.UserComment, TM1.UserId, TM1.UserFullName, TM1.UserName, TM1.UserCanLogin, TM1.UserCreationDate, TM1.UserEmail, TM1.UserIsApproved, TM1.UserLastActivityDate, TM1.UserLastLockoutDate, TM1.UserLastLoginDate, TM1.UserPasswordQuestion, TM1.UserLastPasswordChangedDate, TM1.UserPassword, TM1.UserPasswordAnswer FROM \"User\" TM1 WHERE TM1.UserName = :UserName ORDER BY TM1.UserId ", false);
			if (cmUserSelect8.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect8.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserName", System.Data.DbType.AnsiString, 255));
			}
			cmUserSelect8.SetParameter(0, userName);
			UserSelect8 = cmUserSelect8.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : System.Data.CommandBehavior.Default);

			return UserSelect8;
		}
		
		/// <summary>
		/// No reader is opened here, so m_Closed stays true from init_reader and Dispose only
		/// closes the connection and store.
		/// </summary>
		public int DeleteByUserName(string userName)
		{
			init_reader();
			int cnt = 0;

			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

			cmUserDelete2 = connDefault.GetCommand("DELETE FROM \"User\"  WHERE UserName = :UserName", false);
			if (cmUserDelete2.IDbCommand.Parameters.Count == 0)
			{
				cmUserDelete2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserName", System.Data.DbType.AnsiString, 255));
			}
			cmUserDelete2.SetParameter(0, userName);
			// cnt starts at 0, so the result is just the statement's count; for example, it is 0
			// when no row has that name.
			cnt+= cmUserDelete2.ExecuteStmt();
			
			return cnt;
		} 
		
		public int DeleteByUserEmail(string userEmail)
		{
			init_reader();
			int cnt = 0;

			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

			cmUserDelete3 = connDefault.GetCommand("DELETE FROM \"User\"  WHERE UserEmail = :UserEmail", false);
			if (cmUserDelete3.IDbCommand.Parameters.Count == 0)
			{
				cmUserDelete3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserEmail", System.Data.DbType.AnsiString, 256));
			}
			cmUserDelete3.SetParameterString(0, userEmail);
			cnt+= cmUserDelete3.ExecuteStmt();
			
			return cnt;
		}
		
		// IDisposable  ---------------------------------------------------------------
		public void Dispose()
		{
			// Releases in order: reader, connection, then store. The nested finally blocks still
			// run Cleanup if Close throws.
			if (!m_Disposed)
			{
				m_Disposed = true;
				try 
				{
					if (!m_Closed && UserSelect8 != null) 
					{
						m_Closed = true;
						UserSelect8.Close();
					}
				}
				finally
				{
					try	{
						if (connDefault != null)
						{
							connDefault.Close();
						}
					}
					finally
					{
						Cleanup();
					}
				}
			}
		}

		/// <summary>
		/// The object can be reused after Close, since the next Open or Delete rebuilds its store.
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
		
		private void Initialize()
		{
			m_Disposed = false;
			m_Closed = false;
			scmdbuf = "";
			
			// Reloads from the named thread slot when no transaction is set or the current one
			// came from the slot; a transaction set through the property survives.
			if (Transaction == null || Transaction == m_SlotTransaction)
			{
				Transaction = m_SlotTransaction = (IDbTransaction)System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
			}
		}
	}
}
