/*
 * Reads and deletes rows of the RoleUser table, joined to User, through a MySQL DataStore, and
 * returns open readers to the caller. Each public Open or Delete method first calls init_reader.
 * That settles the transaction, taking it from the thread's named data slot unless the caller set
 * one, and builds a new DataStore. The method then gets a connection bound to that transaction,
 * prepares a command, binds parameters by position and executes it. The reader, connection and
 * DataStore stay in fields until Dispose or Close releases them in that order.
 */
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Threading;
	using Vallevan.Caching;
	using Vallevan.EnterpriseLibrary.Security.Database.DataSets;
	using Vallevan.Data;
	
	
	
	public class RoleUsersDataReader : IDisposable
	{
		//transactions
		private IDbTransaction daCurrentTransaction = null;
		/// <summary>
		/// Holds the transaction last read from the thread slot, so Initialize can tell a
		/// slot-supplied transaction from one the caller set.
		/// </summary>
		private IDbTransaction m_SlotTransaction;
		
		private String 	scmdbuf;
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
		/// Initialize runs before the DataStore is built, so Transaction is already settled when a
		/// connection is requested.
		/// </summary>
		private void init_reader()
		{
			Initialize();
			dsDefault = new DataStore(new MySQLDriverHandler(),"MySQLDriverCS", Configuration.ConnectionString,VallevanTransaction.TransactionSlotName);
			
			m_Disposed = false;
			// Stays true after a Delete call, so Dispose skips the reader; Open methods set it to
			// false right after this returns.
			m_Closed	= true;
		}

		
		/// <summary>
		/// Setting this before an Open or Delete call makes that call use the given transaction;
		/// Initialize replaces it only when it is null or equals the last slot value.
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
		
		
		// Interface Open
		// Open - select with no parameters
		public IDataReader Open()
		{
			init_reader();
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
			// The LEFT JOIN keeps RoleUser rows without a matching User, and UserName and
			// UserFullName then read as database nulls; rows come back ordered by RoleId, then
			// UserId.
			cmRoleUserSelect7 = connDefault.GetCommand(@"SELECT T2.`UserName`, T2.`UserFullName`, TM1.`RoleId`, TM1.`UserId` FROM (`RoleUser` TM1 LEFT JOIN `User` T2 ON T2.`UserId` = TM1.`UserId`) ORDER BY TM1.`RoleId`, TM1.`UserId` ",false);
			// Without a transaction, the configured reader behavior applies; inside one,
			// CommandBehavior.Default is used. The reader is also kept in RoleUserSelect7 so
			// Dispose can close it together with the connection.
			RoleUserSelect7 =	cmRoleUserSelect7.ExecuteReader((this.daCurrentTransaction == null)? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
			return RoleUserSelect7;
		}
		
		
		// SelectByPkey - select by primary key
		public IDataReader OpenByRoleIdUserId(Int32 roleId, Int32 userId)
		{
			init_reader();
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
			cmRoleUserSelect7 = connDefault.GetCommand(@"SELECT T2.`UserName`, T2.`UserFullName`, TM1.`RoleId`, TM1.`UserId` FROM (`RoleUser` TM1 LEFT JOIN `User` T2 ON T2.`UserId` = TM1.`UserId`) WHERE TM1.`RoleId` = @RoleId and TM1.`UserId` = @UserId ORDER BY TM1.`RoleId`, TM1.`UserId` ",false);
			// Parameters are added only when the command has none, and SetParameter fills them by
			// index, so the Add order fixes index 0 as @RoleId and index 1 as @UserId.
			if (cmRoleUserSelect7.IDbCommand.Parameters.Count == 0)
			{
				cmRoleUserSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleId", System.Data.DbType.Int32));
				cmRoleUserSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", System.Data.DbType.Int32));
			}
			// For example, OpenByRoleIdUserId(3, 7) binds @RoleId = 3 and @UserId = 7.
			cmRoleUserSelect7.SetParameter(0, roleId);
			cmRoleUserSelect7.SetParameter(1, userId);
			RoleUserSelect7 =	cmRoleUserSelect7.ExecuteReader((this.daCurrentTransaction == null)? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
			return RoleUserSelect7;
		}
		
		
		// SelectFKeyUser1 - select based on a fkey (auto generated - Relation One To Many)
		public IDataReader OpenByUserId(Int32 userId)
		{
			init_reader();
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
			cmRoleUserSelect7 = connDefault.GetCommand(@"SELECT T2.`UserName`, T2.`UserFullName`, TM1.`RoleId`, TM1.`UserId` FROM (`RoleUser` TM1 LEFT JOIN `User` T2 ON T2.`UserId` = TM1.`UserId`) WHERE TM1.`UserId` = @UserId ORDER BY TM1.`RoleId`, TM1.`UserId` ",false);
			if (cmRoleUserSelect7.IDbCommand.Parameters.Count == 0)
			{
				cmRoleUserSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", System.Data.DbType.Int32));
			}
			cmRoleUserSelect7.SetParameter(0, userId);
			RoleUserSelect7 =	cmRoleUserSelect7.ExecuteReader((this.daCurrentTransaction == null)? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
			return RoleUserSelect7;
		}
		
		
		// SelectFKeyUser - select based on a fkey (auto generated - Relation One To Many)
		public IDataReader OpenByRoleId(Int32 roleId)
		{
			init_reader();
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
			cmRoleUserSelect7 = connDefault.GetCommand(@"SELECT T2.`UserName`, T2.`UserFullName`, TM1.`RoleId`, TM1.`UserId` FROM (`RoleUser` TM1 LEFT JOIN `User` T2 ON T2.`UserId` = TM1.`UserId`) WHERE TM1.`RoleId` = @RoleId ORDER BY TM1.`RoleId`, TM1.`UserId` ",false);
			if (cmRoleUserSelect7.IDbCommand.Parameters.Count == 0)
			{
				cmRoleUserSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleId", System.Data.DbType.Int32));
			}
			cmRoleUserSelect7.SetParameter(0, roleId);
			RoleUserSelect7 =	cmRoleUserSelect7.ExecuteReader((this.daCurrentTransaction == null)? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
			return RoleUserSelect7;
		}
		
		// Delete all role memberships of a role
		public int DeleteByRoleId(Int32 roleId)
		{
			init_reader();
			int retCode = 0;
			connDefault = dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
			cmRoleUserDelete2 = connDefault.GetCommand(@"DELETE FROM `RoleUser`  WHERE `RoleId` = @RoleId",false);
			if (cmRoleUserDelete2.IDbCommand.Parameters.Count == 0)
			{
				cmRoleUserDelete2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleId", System.Data.DbType.Int32));
			}
			cmRoleUserDelete2.SetParameter(0, roleId);
			// Whatever ExecuteStmt returns is handed back unchanged, replacing the initial 0.
			retCode = cmRoleUserDelete2.ExecuteStmt();
			return retCode;
		}
		// Delete all role memberships of a user
		public int DeleteByUserId(Int32 userId)
		{
			init_reader();
			int retCode = 0;
			connDefault = dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
			cmRoleUserDelete3 = connDefault.GetCommand(@"DELETE FROM `RoleUser`  WHERE `UserId` = @UserId",false);
			if (cmRoleUserDelete3.IDbCommand.Parameters.Count == 0)
			{
				cmRoleUserDelete3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", System.Data.DbType.Int32));
			}
			cmRoleUserDelete3.SetParameter(0, userId);
			retCode = cmRoleUserDelete3.ExecuteStmt();
			return retCode;
		}
		
		// InterfaceClose
		public void Dispose()
		{
			// The flag is set before any closing, so a second Dispose or Close does nothing, even
			// if the first one threw.
			if (!this.m_Disposed)
			{ 
				this.m_Disposed = true;
				try
				{
					if (!this.m_Closed)
					{
						// The reader is closed before its connection; the nested finally blocks
						// still close the connection and run Cleanup if closing the reader throws.
						if(this.RoleUserSelect7 != null)
						{
							this.m_Closed = true;
							this.RoleUserSelect7.Close(); 
						}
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
		
		/// <summary>
		/// Same as Dispose, so the object cannot be reopened after Close.
		/// </summary>
		public void Close()
		{
			Dispose();
		}
		
		
		/// <summary>
		/// Disposes only the DataStore built by the most recent init_reader call.
		/// </summary>
		protected void Cleanup()
		{
			if (dsDefault != null)
				dsDefault.Dispose();
		}
		
		
		private void Initialize()
		{
			this.m_Disposed = false;
			this.m_Closed = false;
			this.scmdbuf = "";
			//If there is an activeTransaction use it, otherwise
			//	look for any transaction that was marked for this command and use that one.
			if (this.Transaction == null || this.Transaction == m_SlotTransaction)
			{ 
				// Thread.GetData returns null for an empty slot, so Transaction can become null
				// here, and commands then run without a transaction.
				this.Transaction = m_SlotTransaction = (IDbTransaction)System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName)); 
			}
		}
	}
}
