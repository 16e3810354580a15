/*
 * Reads and deletes RoleUser rows in SQL Server through a Vallevan.Data DataStore. Every public
 * Open or Delete method first calls init_reader, which resolves the transaction from a thread data
 * slot and builds a new DataStore. The method then gets a read-write connection bound to that
 * transaction and runs a fixed SQL statement. Open methods hand back a live reader, so the caller
 * must call Close or Dispose afterward. That closes the reader, then the connection, then disposes
 * the DataStore, with each step still running if an earlier one throws.
 */
using System;
using System.Security.Principal;
using System.Data;
using System.Data.SqlClient;
using Vallevan.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.SqlServer
{

	public class RoleUsersDataReader : IDisposable
	{
		private IDbTransaction daCurrentTransaction;
		/// <summary>
		/// Remembers the transaction last taken from the thread slot, so Initialize can tell a slot
		/// transaction apart from one the caller assigned.
		/// </summary>
		private IDbTransaction m_SlotTransaction;
		private string scmdbuf;

		private bool m_Disposed;
		/// <summary>
		/// init_reader sets this to true and only the Open methods set it back to false, so after a
		/// Delete call Dispose skips the reader and only closes the connection and store.
		/// </summary>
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

		private void init_reader()
		{
			Initialize();
			// A fresh DataStore is built on every Open or Delete call, using the configured
			// connection string and the transaction slot name.
			dsDefault = new DataStore(new SqlServer2005Handler(), "System.Data.SqlClient", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
			
			this.m_Disposed = false;
			this.m_Closed = true;
		}

		public IDbTransaction Transaction
		{
			get { return daCurrentTransaction; }
			set { daCurrentTransaction = value; }
		}
		
		public IDataReader Open()
		{
			init_reader();

			m_Closed = false;
			
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			// The LEFT JOIN keeps RoleUser rows that have no matching User, leaving UserName and
			// UserFullName as DBNull for them. NOLOCK lets the read see uncommitted rows.
			cmRoleUserSelect7 = connDefault.GetCommand(@"SELECT T2.[UserName], T2.[UserFullName], TM1.[RoleId], TM1.[UserId] FROM ([RoleUser] TM1 WITH (NOLOCK) LEFT JOIN [User] T2 WITH (NOLOCK) ON T2.[UserId] = TM1.[UserId]) ORDER BY TM1.[RoleId], TM1.[UserId] ", false);
			// Inside a transaction CommandBehavior.Default is forced, so the configured reader
			// behavior applies only when no transaction is active.
			RoleUserSelect7 = cmRoleUserSelect7.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
	
			return RoleUserSelect7;
		}

		public IDataReader OpenByRoleIdUserId(Int32 roleId, Int32 userId)
		{
			init_reader();

			m_Closed = false;
			
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmRoleUserSelect7 = connDefault.GetCommand(@"SELECT T2.[UserName], T2.[UserFullName], TM1.[RoleId], TM1.[UserId] FROM ([RoleUser] TM1 WITH (NOLOCK) LEFT JOIN [User] T2 WITH (NOLOCK) ON T2.[UserId] = TM1.[UserId]) WHERE TM1.[RoleId] = @RoleId and TM1.[UserId] = @UserId ORDER BY TM1.[RoleId], TM1.[UserId] ", false);
			// The parameters are added only when the command has none, which keeps them from being
			// added twice. SetParameter fills them by position, so index 0 is @RoleId and index 1
			// is @UserId, matching the add order.
			if (cmRoleUserSelect7.IDbCommand.Parameters.Count == 0)
			{
				cmRoleUserSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleId", DbType.Int32));
				cmRoleUserSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", DbType.Int32));
			}
			cmRoleUserSelect7.SetParameter(0, roleId);
			cmRoleUserSelect7.SetParameter(1, userId);
			RoleUserSelect7 = cmRoleUserSelect7.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
	
			return RoleUserSelect7;
		}

		public IDataReader OpenByUserId(Int32 userId)
		{
			init_reader();

			m_Closed = false;
			
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmRoleUserSelect7 = connDefault.GetCommand(@"SELECT T2.[UserName], T2.[UserFullName], TM1.[RoleId], TM1.[UserId] FROM ([RoleUser] TM1 WITH (NOLOCK) LEFT JOIN [User] T2 WITH (NOLOCK) ON T2.[UserId] = TM1.[UserId]) WHERE TM1.[UserId] = @UserId ORDER BY TM1.[RoleId], TM1.[UserId] ", false);
			if (cmRoleUserSelect7.IDbCommand.Parameters.Count == 0)
			{
				cmRoleUserSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", DbType.Int32));
			}
			cmRoleUserSelect7.SetParameter(0, userId);
			RoleUserSelect7 = cmRoleUserSelect7.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
	
			return RoleUserSelect7;
		}

		public IDataReader OpenByRoleId(Int32 roleId)
		{
			init_reader();

			m_Closed = false;
			
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmRoleUserSelect7 = connDefault.GetCommand(@"SELECT T2.[UserName], T2.[UserFullName], TM1.[RoleId], TM1.[UserId] FROM ([RoleUser] TM1 WITH (NOLOCK) LEFT JOIN [User] T2 WITH (NOLOCK) ON T2.[UserId] = TM1.[UserId]) WHERE TM1.[RoleId] = @RoleId ORDER BY TM1.[RoleId], TM1.[UserId] ", false);
			if (cmRoleUserSelect7.IDbCommand.Parameters.Count == 0)
			{
				cmRoleUserSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleId", DbType.Int32));
			}
			cmRoleUserSelect7.SetParameter(0, roleId);
			RoleUserSelect7 = cmRoleUserSelect7.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
	
			return RoleUserSelect7;
		}

		/// <summary>
		/// Deletes every RoleUser row for the role and returns ExecuteStmt's result unchanged. No
		/// reader is opened, so the instance still needs Dispose to close its connection.
		/// </summary>
		public Int32 DeleteByRoleId(Int32 roleId)
		{
			init_reader();
			Int32 rtn = 0;
			
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmRoleUserDelete2 = connDefault.GetCommand(@"DELETE FROM [RoleUser]  WHERE [RoleId] = @RoleId", false);
			if (cmRoleUserDelete2.IDbCommand.Parameters.Count == 0)
			{
				cmRoleUserDelete2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleId", DbType.Int32));
			}
			cmRoleUserDelete2.SetParameter(0, roleId);
			rtn = cmRoleUserDelete2.ExecuteStmt();
			return rtn;
		}

		public Int32 DeleteByUserId(Int32 userId)
		{
			init_reader();
			Int32 rtn = 0;
			
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmRoleUserDelete3 = connDefault.GetCommand(@"DELETE FROM [RoleUser]  WHERE [UserId] = @UserId", false);
			if (cmRoleUserDelete3.IDbCommand.Parameters.Count == 0)
			{
				cmRoleUserDelete3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", DbType.Int32));
			}
			cmRoleUserDelete3.SetParameter(0, userId);
			rtn = cmRoleUserDelete3.ExecuteStmt();
			return rtn;
		}

		public void Dispose() 
		{
			// The flag makes a second Dispose or Close call do nothing.
			if (!m_Disposed)
			{
				m_Disposed = true;
				try
				{
					if (!m_Closed && RoleUserSelect7 != null)
					{
						m_Closed = true;
						RoleUserSelect7.Close();
					}
				}
				finally
				{
					// The nested finally blocks make sure the DataStore is disposed even if
					// closing the connection throws.
					try { if (connDefault != null) connDefault.Close(); } finally { if (dsDefault != null) Cleanup(); }
				}
			}
		}
		
		public void Close() 
		{
			Dispose();
		}

		protected void Cleanup()
		{
			dsDefault.Dispose();
		}
		
		private void Initialize()
		{
			m_Disposed = false;
			m_Closed = false;
			scmdbuf = "";

			// The slot is re-read when no transaction is set or when the current one came from the
			// slot. For example, if the caller assigned T1 that differs from the slot, T1 is kept.
			// If Transaction is null and the slot holds T2, Transaction becomes T2.
			if (Transaction == null || Transaction == m_SlotTransaction)
			{
				Transaction = m_SlotTransaction = (IDbTransaction)System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
			}
		}
	}
}
