/*
 * Reads and deletes rows of the RoleUser table, with each row joined by a LEFT JOIN to its User
 * row, through an OLE DB data store set up for iSeries. Every public call first runs init_reader,
 * which resolves the transaction and builds a new DataStore. The call then asks that store for a
 * connection bound to the transaction and runs one parameterized command on it. Open methods
 * return the live reader, which stays usable until the caller calls Dispose or Close. Dispose then
 * closes the reader, the connection and the data store, in that order.
 */
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries
{
	using System;
	using System.Data;
	using System.Data.OleDb;
	using System.Data.SqlClient;
	using System.Threading;
	using Vallevan.Data;
	using Vallevan;


/// <summary>Reads a set of <see cref="DataRow">DataRow</see> objects from a data source.</summary>
	public class RoleUsersDataReader : IDisposable
	{
		#region Private Vars

		private IDbTransaction daCurrentTransaction;
		/// <summary>
		/// Transaction last taken from the thread's named data slot, kept so Initialize can tell a
		/// caller-assigned transaction from one it picked up itself.
		/// </summary>
		private IDbTransaction m_SlotTransaction;
		private string scmdbuf;
		private bool m_Disposed = false;
		/// <summary>
		/// True while no reader from this instance is open; Dispose closes RoleUserSelect7 only
		/// when this is false.
		/// </summary>
		private bool m_Closed = false;
		private Vallevan.Data.DataStore dsDefault;
		private Vallevan.Data.ReadWriteConnection connDefault;
		private Vallevan.Data.ReadWriteCommand cmRoleUserSelect7;
		private IDataReader RoleUserSelect7;
		private Vallevan.Data.ReadWriteCommand cmRoleUserDelete2;
		private Vallevan.Data.ReadWriteCommand cmRoleUserDelete3;
		#endregion //Private Vars
		#region RoleUsersDataReader

		/// <summary>Constructor.</summary>
		public RoleUsersDataReader()
		{
		}

		#endregion //RoleUsersDataReader

		#region init_reader
		/// <summary>
		/// Leaves m_Closed true so that after a delete, which opens no reader, Dispose skips the
		/// reader and closes only the connection and store. Clearing m_Disposed lets a reused
		/// instance be disposed again.
		/// </summary>
		private void init_reader()
		{
			Initialize();

			

			// The slot name given to the store matches the one Initialize reads the ambient
			// transaction from.
			this.dsDefault=
				new DataStore(new ISeriesOleDbHandler(), "System.Data.OleDb", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
			m_Disposed = false;
			m_Closed = true;
			
		}
	#endregion //init_reader
	#region Transaction

		public IDbTransaction  Transaction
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

	#endregion //Transaction
		#region OpenAll

		public System.Data.IDataReader Open()
		{
			init_reader();
			m_Closed = false;
			// Binding the connection to daCurrentTransaction makes the query run inside that
			// transaction when one is set.
			connDefault = this.dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
			// Because of the LEFT JOIN, a RoleUser row with no matching User still comes back,
			// with UserName and UserFullName null. Rows are ordered by RoleId, then UserId, and
			// FOR FETCH ONLY marks the cursor read-only.
			cmRoleUserSelect7 = connDefault.GetNewCommand("SELECT T2.UserName, T2.UserFullName, TM1.RoleId, TM1.UserId FROM (RoleUser TM1 LEFT JOIN User T2 ON T2.UserId = TM1.UserId) ORDER BY TM1.RoleId, TM1.UserId  FOR FETCH ONLY", false);
			// With no transaction the configured reader behavior is used; inside a transaction the
			// command runs with CommandBehavior.Default.
			RoleUserSelect7=cmRoleUserSelect7.ExecuteReader((daCurrentTransaction==null?Configuration.ReaderCommandBehavior:CommandBehavior.Default));
			return RoleUserSelect7;
		}
		#endregion //OpenAll
		#region OpenByRoleIdUserId

		public System.Data.IDataReader OpenByRoleIdUserId(Int32 roleId, Int32 userId)
		{
			init_reader();
			m_Closed = false;
			connDefault = this.dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
			cmRoleUserSelect7 = connDefault.GetNewCommand("SELECT T2.UserName, T2.UserFullName, TM1.RoleId, TM1.UserId FROM (RoleUser TM1 LEFT JOIN User T2 ON T2.UserId = TM1.UserId) WHERE TM1.RoleId = ? and TM1.UserId = ? ORDER BY TM1.RoleId, TM1.UserId  FOR FETCH ONLY", false);
			// Parameters are added only when the command has none, so a command that already
			// carries them is not given duplicates. Positions 0 and 1 match the two ? markers:
			// RoleId first, then UserId.
			if(cmRoleUserSelect7.IDbCommand.Parameters.Count==0) {
				cmRoleUserSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId",DbType.Int32));
				cmRoleUserSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserId",DbType.Int32));
			}
			cmRoleUserSelect7.SetParameter(0, roleId);
			cmRoleUserSelect7.SetParameter(1, userId);
			RoleUserSelect7=cmRoleUserSelect7.ExecuteReader((daCurrentTransaction==null?Configuration.ReaderCommandBehavior:CommandBehavior.Default));
			return RoleUserSelect7;
		}
		#endregion //OpenByRoleIdUserId

		#region OpenByUserId

		public System.Data.IDataReader OpenByUserId(Int32 userId)
		{
			init_reader();
			m_Closed = false;
			connDefault = this.dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
			cmRoleUserSelect7 = connDefault.GetNewCommand("SELECT T2.UserName, T2.UserFullName, TM1.RoleId, TM1.UserId FROM (RoleUser TM1 LEFT JOIN User T2 ON T2.UserId = TM1.UserId) WHERE TM1.UserId = ? ORDER BY TM1.RoleId, TM1.UserId  FOR FETCH ONLY", false);
			if(cmRoleUserSelect7.IDbCommand.Parameters.Count==0) {
				cmRoleUserSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserId",DbType.Int32));
			}
			cmRoleUserSelect7.SetParameter(0, userId);
			RoleUserSelect7=cmRoleUserSelect7.ExecuteReader((daCurrentTransaction==null?Configuration.ReaderCommandBehavior:CommandBehavior.Default));
			return RoleUserSelect7;
		}
		#endregion //OpenByUserId

		#region OpenByRoleId

		public System.Data.IDataReader OpenByRoleId(Int32 roleId)
		{
			init_reader();
			m_Closed = false;
			connDefault = this.dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
			cmRoleUserSelect7 = connDefault.GetNewCommand("SELECT T2.UserName, T2.UserFullName, TM1.RoleId, TM1.UserId FROM (RoleUser TM1 LEFT JOIN User T2 ON T2.UserId = TM1.UserId) WHERE TM1.RoleId = ? ORDER BY TM1.RoleId, TM1.UserId  FOR FETCH ONLY", false);
			if(cmRoleUserSelect7.IDbCommand.Parameters.Count==0) {
				cmRoleUserSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId",DbType.Int32));
			}
			cmRoleUserSelect7.SetParameter(0, roleId);
			RoleUserSelect7=cmRoleUserSelect7.ExecuteReader((daCurrentTransaction==null?Configuration.ReaderCommandBehavior:CommandBehavior.Default));
			return RoleUserSelect7;
		}
		#endregion //OpenByRoleId
		#region DeleteByRoleId

		public int DeleteByRoleId(Int32 roleId)
		{
			init_reader();
			int i=0;
			connDefault = this.dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
			// The same parameter pattern as the readers applies: one ? marker, filled at position
			// 0.
			cmRoleUserDelete2 = connDefault.GetNewCommand("DELETE FROM RoleUser  WHERE RoleId = ?", false);
			if(cmRoleUserDelete2.IDbCommand.Parameters.Count==0) {
				cmRoleUserDelete2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId",DbType.Int32));
			}
			cmRoleUserDelete2.SetParameter(0, roleId);
			// The value from ExecuteStmt is returned unchanged. This method opens no reader, so
			// Dispose will close only the connection and the data store.
			i=cmRoleUserDelete2.ExecuteStmt();
			return i;
		}

		#endregion //DeleteByRoleId
		#region DeleteByUserId

		public int DeleteByUserId(Int32 userId)
		{
			init_reader();
			int i=0;
			connDefault = this.dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
			cmRoleUserDelete3 = connDefault.GetNewCommand("DELETE FROM RoleUser  WHERE UserId = ?", false);
			if(cmRoleUserDelete3.IDbCommand.Parameters.Count==0) {
				cmRoleUserDelete3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserId",DbType.Int32));
			}
			cmRoleUserDelete3.SetParameter(0, userId);
			i=cmRoleUserDelete3.ExecuteStmt();
			return i;
		}

		#endregion //DeleteByUserId
	#region Dispose
		/// <summary>
		/// The nested finally blocks make sure the connection is closed even if closing the reader
		/// throws, and the store is disposed even if closing the connection throws. Setting
		/// m_Disposed first makes repeat calls do nothing.
		/// </summary>
		public void Dispose()
		{
			if (!this.m_Disposed) 
			{	
				m_Disposed = true;
				try 
				{
					if (!this.m_Closed && RoleUserSelect7 != null) 
					{
						m_Closed = true;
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
		#endregion //Dispose
	#region Close
		/// <summary>
		/// Same as Dispose, so the instance cannot be reopened without another Open call
		/// reinitializing it.
		/// </summary>
		public void Close()
		{
			Dispose();
		}
		#endregion //Close

		#region Cleanup
		protected void Cleanup()
		{
			if (this.dsDefault != null)
				this.dsDefault.Dispose();
		}
		#endregion //Cleanup
		#region Initialize
		/// <summary>
		/// An ambient transaction is taken from the thread slot only when none was assigned, or
		/// when the current one came from the slot. For example, a transaction set by the caller
		/// through the Transaction property is kept as it is, while a slot value is refreshed on
		/// every call.
		/// </summary>
		private void Initialize()
		{
			m_Disposed = false;
			m_Closed = false;
			scmdbuf = "";
			//if the DA instance was not provided with a transaction then
			//try to find a transaction started through TransactionScope
			if(Transaction == null || Transaction == m_SlotTransaction)
				Transaction = m_SlotTransaction = (IDbTransaction) Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
		}
		#endregion //Initialize
	}

}
