/*
 * Reads and deletes rows of the RoleUser link table in an Access database over OleDb, joining user
 * name and full name from the User table. Each Open variant and each delete starts with
 * init_reader, which picks up a transaction and builds a new DataStore; it then takes a connection
 * from that store, prepares a parameterized command and runs it. The Open variants return a live
 * reader that the caller consumes while this object is still open. Dispose, or Close, then closes
 * that reader, the connection and the store, in that order.
 */
using System;
using System.Data;
using System.Threading;
using Vallevan.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Access
{	
	public class RoleUsersDataReader : IDisposable
	{
		private IDbTransaction daCurrentTransaction;
		/// <summary>
		/// Holds the transaction last taken from the thread's named data slot, so Initialize can
		/// tell a slot-supplied transaction apart from one the caller set and refresh only the slot
		/// one.
		/// </summary>
		private IDbTransaction m_SlotTransaction;
		private String scmdbuf;
		private bool m_Disposed;
		private bool m_Closed;
		private DataStore dsDefault;
		private ReadWriteConnection connDefault;
		private ReadWriteCommand cmRoleUserSelect7;
		private IDataReader RoleUserSelect7;
		private ReadWriteCommand cmRoleUserDelete2;
		private ReadWriteCommand cmRoleUserDelete3;

		
		public RoleUsersDataReader()
		{
		}

		/// <summary>
		/// Leaves m_Closed true; the Open variants set it false right after, while the delete
		/// methods keep it true, so Dispose only tries to close a reader that an Open call
		/// produced.
		/// </summary>
		private void init_reader()
		{
			Initialize();
			dsDefault = new DataStore(new AccessHandler(),
				"System.Data.OleDb", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
			m_Disposed = false;
			m_Closed = true;
		}
		
		/// <summary>
		/// A transaction set here before an Open or delete call is kept by Initialize, since it is
		/// neither null nor the slot transaction; Initialize replaces it only in those two cases.
		/// </summary>
		public IDbTransaction Transaction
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

		/// <summary>
		/// Without a transaction the reader uses Configuration.ReaderCommandBehavior; inside one it
		/// uses CommandBehavior.Default.
		/// </summary>
		public IDataReader Open()
		{
			init_reader();
			m_Closed = false;
			// The connection is fetched with the current transaction so the query runs inside it
			// when one is set.
			connDefault = (ReadWriteConnection)dsDefault.GetReadWriteConnection(daCurrentTransaction);

			// Build the prepared select statement
			cmRoleUserSelect7 = connDefault.GetCommand(@"SELECT T2.[UserName], T2.[UserFullName], TM1.[RoleId], TM1.[UserId] FROM ([RoleUser] TM1 LEFT JOIN [User] T2 ON T2.[UserId] = TM1.[UserId]) ORDER BY TM1.[RoleId], TM1.[UserId] ", false );

			// Execute the prepared command and return the reader
			return RoleUserSelect7 = cmRoleUserSelect7.ExecuteReader(
			daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
		}

		public IDataReader OpenByRoleIdUserId(int roleId, int userId)
		{
			init_reader();
			m_Closed = false;
			connDefault = (ReadWriteConnection)dsDefault.GetReadWriteConnection(daCurrentTransaction);

			// Build the prepared select statement
			cmRoleUserSelect7 = connDefault.GetCommand(@"SELECT T2.[UserName], T2.[UserFullName], TM1.[RoleId], TM1.[UserId] FROM ([RoleUser] TM1 LEFT JOIN [User] T2 ON T2.[UserId] = TM1.[UserId]) WHERE TM1.[RoleId] = @RoleId and TM1.[UserId] = @UserId ORDER BY TM1.[RoleId], TM1.[UserId] ", false );

			// Parameters are added only when the command has none, so they are never added twice.
			// SetParameter fills them by position, so the Add order must match the indexes below:
			// RoleId at 0, UserId at 1.
			if (cmRoleUserSelect7.IDbCommand.Parameters.Count == 0)
			{
				cmRoleUserSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleId", DbType.Int32));
				cmRoleUserSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", DbType.Int32));
			}

			cmRoleUserSelect7.SetParameter(0, roleId);
			cmRoleUserSelect7.SetParameter(1, userId);

			// Execute the prepared command and return the reader
			return RoleUserSelect7 = cmRoleUserSelect7.ExecuteReader(
			daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
		}

		public IDataReader OpenByUserId(int userId)
		{
			init_reader();
			m_Closed = false;
			connDefault = (ReadWriteConnection)dsDefault.GetReadWriteConnection(daCurrentTransaction);

			// Build the prepared select statement
			cmRoleUserSelect7 = connDefault.GetCommand(@"SELECT T2.[UserName], T2.[UserFullName], TM1.[RoleId], TM1.[UserId] FROM ([RoleUser] TM1 LEFT JOIN [User] T2 ON T2.[UserId] = TM1.[UserId]) WHERE TM1.[UserId] = @UserId ORDER BY TM1.[RoleId], TM1.[UserId] ", false );

			if (cmRoleUserSelect7.IDbCommand.Parameters.Count == 0)
			{
				cmRoleUserSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", DbType.Int32));
			}

			cmRoleUserSelect7.SetParameter(0, userId);

			// Execute the prepared command and return the reader
			return RoleUserSelect7 = cmRoleUserSelect7.ExecuteReader(
			daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
		}

		public IDataReader OpenByRoleId(int roleId)
		{
			init_reader();
			m_Closed = false;
			connDefault = (ReadWriteConnection)dsDefault.GetReadWriteConnection(daCurrentTransaction);

			// Build the prepared select statement
			cmRoleUserSelect7 = connDefault.GetCommand(@"SELECT T2.[UserName], T2.[UserFullName], TM1.[RoleId], TM1.[UserId] FROM ([RoleUser] TM1 LEFT JOIN [User] T2 ON T2.[UserId] = TM1.[UserId]) WHERE TM1.[RoleId] = @RoleId ORDER BY TM1.[RoleId], TM1.[UserId] ", false );

			if (cmRoleUserSelect7.IDbCommand.Parameters.Count == 0)
			{
				cmRoleUserSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleId", DbType.Int32));
			}

			cmRoleUserSelect7.SetParameter(0, roleId);

			// Execute the prepared command and return the reader
			return RoleUserSelect7 = cmRoleUserSelect7.ExecuteReader(
			daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
		}

		/// <summary>
		/// Returns the value from ExecuteStmt cast to int. No reader is opened, so Dispose only
		/// closes the connection and the store.
		/// </summary>
		public int DeleteByRoleId(int roleId)
		{
			init_reader();
			int iReturnValue = 0;
			connDefault = (ReadWriteConnection)dsDefault.GetReadWriteConnection(daCurrentTransaction);

			// Build the prepared delete statement
			cmRoleUserDelete2 = connDefault.GetCommand(@"DELETE FROM [RoleUser] " +
				" WHERE [RoleId] = @RoleId", false);

			if (cmRoleUserDelete2.IDbCommand.Parameters.Count == 0)
			{
				cmRoleUserDelete2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleId", DbType.Int32));
			}
			cmRoleUserDelete2.SetParameter(0, roleId);

			// Execute the prepared command
			iReturnValue = (int) cmRoleUserDelete2.ExecuteStmt();

			return iReturnValue;
		}

		public int DeleteByUserId(int userId)
		{
			init_reader();
			int iReturnValue = 0;
			connDefault = (ReadWriteConnection)dsDefault.GetReadWriteConnection(daCurrentTransaction);

			// Build the prepared delete statement
			cmRoleUserDelete3 = connDefault.GetCommand(@"DELETE FROM [RoleUser] " +
				" WHERE [UserId] = @UserId", false);

			if (cmRoleUserDelete3.IDbCommand.Parameters.Count == 0)
			{
				cmRoleUserDelete3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", DbType.Int32));
			}
			cmRoleUserDelete3.SetParameter(0, userId);

			// Execute the prepared command
			iReturnValue = (int) cmRoleUserDelete3.ExecuteStmt();

			return iReturnValue;
		}

		/// <summary>
		/// m_Disposed is set first so a second call does nothing. The nested finally blocks make
		/// the connection close and Cleanup still run if closing the reader throws. Because
		/// init_reader clears m_Disposed, a later Open or delete makes the object usable, and
		/// disposable, again.
		/// </summary>
		public void Dispose()
		{
			if (!m_Disposed)
			{
				m_Disposed = true;
				try
				{
					if (!m_Closed && (RoleUserSelect7 != null))
					{	m_Closed = true;
						RoleUserSelect7.Close();
					}
				}
				finally
				{
					try
					{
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
			Dispose();
		}
		/// <summary>
		/// Disposes only the store from the most recent init_reader call.
		/// </summary>
		protected void Cleanup()
		{
			if (dsDefault != null)
				dsDefault.Dispose();
		}
		
		private void Initialize()
		{
			// Set the globals to a known value
			m_Disposed = false;
			m_Closed = false;
			// scmdbuf is reset to an empty string on every call.
			scmdbuf = "";

			// Get the transaction info from the context if there isn't one passed
			if (Transaction == null || Transaction == m_SlotTransaction)
			{
				// Thread.GetData yields null when nothing was stored in the slot, so Transaction
				// then stays null. Otherwise the slot's transaction becomes both the current and
				// the remembered one.
				Transaction = m_SlotTransaction = (IDbTransaction)Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
			}
		}
	}
}
