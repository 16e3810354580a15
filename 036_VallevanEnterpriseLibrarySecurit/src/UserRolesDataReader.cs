/*
 * Reads and deletes rows of the [User] table in an Access database through the OleDb provider.
 * Each Open or Delete call first runs init_reader, which picks up the thread's current transaction
 * and builds a new DataStore. The call then gets a connection bound to that transaction and runs a
 * parameterized command. It returns either a live IDataReader or the count of affected rows. The
 * reader stays owned by this instance: Dispose closes it, then the connection, then the DataStore.
 */
using System;
using System.Data;
using Vallevan.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Access
{
	public class UserRolesDataReader: IDisposable
	{
		private System.Data.IDbTransaction daCurrentTransaction = null;
		/// <summary>
		/// Holds the transaction last read from the thread's named slot, so Initialize can tell a
		/// slot-supplied transaction, which it may refresh, from one the caller set, which it
		/// keeps.
		/// </summary>
		private System.Data.IDbTransaction m_SlotTransaction;
		private string scmdbuf;
		/// <summary>
		/// m_Disposed makes Dispose run once; m_Closed tells Dispose whether an Open call left a
		/// reader that still needs closing.
		/// </summary>
		private bool m_Disposed;
		private bool m_Closed;
		
		private DataStore dsDefault;
	
		private ReadWriteConnection connDefault;
	
		private ReadWriteCommand cmUserSelect8;
		private IDataReader UserSelect8;
		private ReadWriteCommand cmUserDelete2;
		private ReadWriteCommand cmUserDelete3;

		public UserRolesDataReader()
		{
			// Constructor
		}

		private void init_reader()
		{
			Initialize();
			// Uses the same slot name that Initialize reads, so the store and this reader look up
			// the same thread-bound transaction.
			dsDefault = new DataStore(new AccessHandler(), "System.Data.OleDb", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
			m_Disposed = false;
			// Overrides the false set by Initialize: Delete calls create no reader, so Dispose
			// must not try to close one; Open methods set it back to false.
			m_Closed = true;
		}

		public IDbTransaction Transaction
		{
			get {
				return daCurrentTransaction;
			}
			set {
				daCurrentTransaction = value;
			}
		}

		public IDataReader Open()
		{
			init_reader();

			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmUserSelect8 = connDefault.GetCommand("SELECT TM1.[UserId], TM1.[UserFullName], TM1.[UserName], TM1.[UserCanLogin], TM1.[UserComment], TM1.[UserCreationDate], TM1.[UserEmail], TM1.[UserIsApproved], TM1.[UserLastActivityDate], TM1.[UserLastLockoutDate], TM1.[UserLastLoginDate], TM1.[UserPasswordQuestion], TM1.[UserLastPasswordChangedDate], TM1.[UserPassword], TM1.[UserPasswordAnswer] FROM [User] TM1 ORDER BY TM1.[UserId] "
				,false);
			// The configured reader behavior applies only when no transaction is set; inside a
			// transaction CommandBehavior.Default is used instead.
			UserSelect8 = cmUserSelect8.ExecuteReader((daCurrentTransaction == null) ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
			return UserSelect8;
		}

		public IDataReader OpenByUserId(int userId)
		{
			init_reader();

			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmUserSelect8 = connDefault.GetCommand("SELECT TM1.[UserId], TM1.[UserFullName], TM1.[UserName], TM1.[UserCanLogin], TM1.[UserComment], TM1.[UserCreationDate], TM1.[UserEmail], TM1.[UserIsApproved], TM1.[UserLastActivityDate], TM1.[UserLastLockoutDate], TM1.[UserLastLoginDate], TM1.[UserPasswordQuestion], TM1.[UserLastPasswordChangedDate], TM1.[UserPassword], TM1.[UserPasswordAnswer] FROM [User] TM1 WHERE TM1.[UserId] = @UserId ORDER BY TM1.[UserId] "
				,false);
			// The parameter is added only when the command has none, so a command returned with
			// its parameter already present is not given a second one; index 0 below then always
			// refers to @UserId.
			if (cmUserSelect8.IDbCommand.Parameters.Count == 0)
				cmUserSelect8.IDbCommand.Parameters.Add( dsDefault.GetDbParameter("@UserId", System.Data.DbType.Int32));
			cmUserSelect8.SetParameter(0, userId);
			UserSelect8 = cmUserSelect8.ExecuteReader((daCurrentTransaction == null) ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
			return UserSelect8;
		}

		public IDataReader OpenByUserEmail(string userEmail)
		{
			init_reader();

			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmUserSelect8 = connDefault.GetCommand("SELECT TM1.[UserId], TM1.[UserFullName], TM1.[UserName], TM1.[UserCanLogin], TM1.[UserComment], TM1.[UserCreationDate], TM1.[UserEmail], TM1.[UserIsApproved], TM1.[UserLastActivityDate], TM1.[UserLastLockoutDate], TM1.[UserLastLoginDate], TM1.[UserPasswordQuestion], TM1.[UserLastPasswordChangedDate], TM1.[UserPassword], TM1.[UserPasswordAnswer] FROM [User] TM1 WHERE TM1.[UserEmail] = @UserEmail ORDER BY TM1.[UserId] "
				,false);
			if (cmUserSelect8.IDbCommand.Parameters.Count == 0)
				cmUserSelect8.IDbCommand.Parameters.Add( dsDefault.GetDbParameter("@UserEmail", System.Data.DbType.AnsiString, 256));
			cmUserSelect8.SetParameterString(0, userEmail);
			UserSelect8 = cmUserSelect8.ExecuteReader((daCurrentTransaction == null) ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
			return UserSelect8;
		}

		public IDataReader OpenByUserName(string userName)
		{
			init_reader();

			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmUserSelect8 = connDefault.GetCommand("SELECT TM1.[UserId], TM1.[UserFullName], TM1.[UserName], TM1.[UserCanLogin], TM1.[UserComment], TM1.[UserCreationDate], TM1.[UserEmail], TM1.[UserIsApproved], TM1.[UserLastActivityDate], TM1.[UserLastLockoutDate], TM1.[UserLastLoginDate], TM1.[UserPasswordQuestion], TM1.[UserLastPasswordChangedDate], TM1.[UserPassword], TM1.[UserPasswordAnswer] FROM [User] TM1 WHERE TM1.[UserName] = @UserName ORDER BY TM1.[UserId] "
				,false);
			if (cmUserSelect8.IDbCommand.Parameters.Count == 0)
				cmUserSelect8.IDbCommand.Parameters.Add( dsDefault.GetDbParameter("@UserName", System.Data.DbType.AnsiString, 255));
			cmUserSelect8.SetParameter(0, userName);
			UserSelect8 = cmUserSelect8.ExecuteReader((daCurrentTransaction == null) ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
			return UserSelect8;
		}

		public int DeleteByUserName(string userName)
		{
			init_reader();
			int e = 0;

			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmUserDelete2 = connDefault.GetCommand("DELETE FROM [User]  WHERE [UserName] = @UserName",false);
			if (cmUserDelete2.IDbCommand.Parameters.Count == 0)
				cmUserDelete2.IDbCommand.Parameters.Add( dsDefault.GetDbParameter("@UserName", System.Data.DbType.AnsiString, 255));
			cmUserDelete2.SetParameter(0, userName);
			// Returns the number of rows deleted: 0 when no user has that name, and more than 1 if
			// several rows share it.
			e = cmUserDelete2.ExecuteStmt();
			return e;
		}

		public int DeleteByUserEmail(string userEmail)
		{
			init_reader();
			int e = 0;

			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmUserDelete3 = connDefault.GetCommand("DELETE FROM [User]  WHERE [UserEmail] = @UserEmail",false);
			if (cmUserDelete3.IDbCommand.Parameters.Count == 0)
				cmUserDelete3.IDbCommand.Parameters.Add( dsDefault.GetDbParameter("@UserEmail", System.Data.DbType.AnsiString, 256));
			cmUserDelete3.SetParameterString(0, userEmail);
			e = cmUserDelete3.ExecuteStmt();
			return e;
		}
		
		public void Dispose()
		{
			// A second Dispose or Close does nothing until another Open or Delete call, because
			// init_reader resets m_Disposed to false.
			if (!m_Disposed)
			{
				m_Disposed = true;
				// Each step sits in its own finally, so a failing reader close still closes the
				// connection, and a failing connection close still disposes the DataStore.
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
					try
					{
						// connDefault is assigned only by an Open or Delete call, so it is null when
						// disposing an instance that never ran one.
						if (connDefault != null)
							connDefault.Close();
					}
					finally
					{
						Cleanup();
					}
				}
			}
		}
		
		public void Close()
		{
			// Close and Dispose are the same; the instance can still be used again, since each
			// Open or Delete rebuilds its state.
			Dispose();
		}

		protected void Cleanup()
		{
			if (dsDefault != null)
				dsDefault.Dispose();
		}
		
		private void Initialize()
		{
			m_Disposed = false;
			m_Closed = false;

			scmdbuf = "";

			// Example: with Transaction null and the slot holding T1, Transaction becomes T1. If
			// the caller then sets T2, that differs from m_SlotTransaction, so T2 is kept on later
			// calls.
			if (Transaction == null || Transaction == m_SlotTransaction)
			{
				// Thread.GetData returns null for an empty slot, so commands then run outside any
				// transaction.
				Transaction = m_SlotTransaction = (IDbTransaction) System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(Vallevan.Data.VallevanTransaction.TransactionSlotName));
			}
		}
	}
}
