/*
 * Reads and deletes rows of the RolePermission table in an Oracle database, using a DataStore that
 * is built anew on each call. Every Open and Delete method first calls init_reader, which settles
 * the transaction from the caller or from the thread's named slot. It then gets a read-write
 * connection tied to that transaction and runs one SQL statement. The Open methods return a live
 * IDataReader over RolePermission left-joined to Role, Permission and PermissionType, ordered by
 * RoleId then PermissionId. The caller must read it and then call Dispose or Close, which closes
 * the reader, then the connection, then disposes the DataStore.
 */
using System.Data ;
using System.Threading ;
using Vallevan.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle
{
	public class RolePermissionDataReader: System.IDisposable
	{
		/// <summary>
		/// Transaction used for the next connection; when left null, Initialize fills it from the
		/// thread's named slot.
		/// </summary>
		private IDbTransaction daCurrentTransaction = null;
		/// <summary>
		/// Last value read from the thread slot, kept so Initialize can tell a caller-set
		/// transaction from a slot one and refresh only the latter.
		/// </summary>
		private IDbTransaction m_SlotTransaction;
		private string scmdbuf = "";
		private bool m_Disposed;
		/// <summary>
		/// True when there is no open reader for Dispose to close; the Delete methods leave it
		/// true.
		/// </summary>
		private bool m_Closed;
		private DataStore dsDefault;
		private ReadWriteConnection connDefault;
		private ReadWriteCommand cmRolePermissionSelect7 ;
		private System.Data.IDataReader RolePermissionSelect7 ;
		private ReadWriteCommand cmRolePermissionDelete2 ;
		private ReadWriteCommand cmRolePermissionDelete3 ;
		
		public RolePermissionDataReader()
		{
			
		}
		
		/// <summary>
		/// Called at the start of every Open and Delete method, so each call gets a new DataStore
		/// and the disposed and closed flags are reset.
		/// </summary>
		private void init_reader()
		{
			this.Initialize();
			// Runs after Initialize, so the transaction that GetReadWriteConnection receives is
			// already settled.
			dsDefault = new DataStore(new OracleHandler() ,"System.Data.OracleClient" ,Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
			m_Disposed = false;
			m_Closed = true;
		}
		
		public IDbTransaction Transaction
		{
		    get { return daCurrentTransaction; }
		    set { daCurrentTransaction = value; }
		}

		public System.Data.IDataReader Open()
		{
			this.init_reader();
			m_Closed = false;
			this.connDefault = this.dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
			cmRolePermissionSelect7 = connDefault.GetCommand("SELECT /*+ FIRST_ROWS(10) */ T3.PermissionTypeId, T3.VallevanObjectName, T4.PermissionScope, T4.PermissionTypeDescription, T3.PermissionName, T2.RoleName, TM1.RoleId, TM1.PermissionId FROM (((RolePermission TM1 LEFT JOIN Role T2 ON T2.RoleId = TM1.RoleId) LEFT JOIN Permission T3 ON T3.PermissionId = TM1.PermissionId) LEFT JOIN PermissionType T4 ON T4.PermissionTypeId = T3.PermissionTypeId) ORDER BY TM1.RoleId, TM1.PermissionId ", false);
			// Transaction is the value Initialize just settled, so a slot transaction counts too:
			// the configured behavior is used only when no transaction exists at all, otherwise
			// CommandBehavior.Default.
			RolePermissionSelect7 = cmRolePermissionSelect7.ExecuteReader((Transaction == null) ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
			return RolePermissionSelect7;
		}

		public System.Data.IDataReader OpenByRoleIdPermissionId(int roleId, int permissionId)
		{
			this.init_reader();
			m_Closed = false;
			this.connDefault = this.dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
			cmRolePermissionSelect7 = connDefault.GetCommand("SELECT /*+ FIRST_ROWS(10) */ T3.PermissionTypeId, T3.VallevanObjectName, T4.PermissionScope, T4.PermissionTypeDescription, T3.PermissionName, T2.RoleName, TM1.RoleId, TM1.PermissionId FROM (((RolePermission TM1 LEFT JOIN Role T2 ON T2.RoleId = TM1.RoleId) LEFT JOIN Permission T3 ON T3.PermissionId = TM1.PermissionId) LEFT JOIN PermissionType T4 ON T4.PermissionTypeId = T3.PermissionTypeId) WHERE TM1.RoleId = :RoleId and TM1.PermissionId = :PermissionId ORDER BY TM1.RoleId, TM1.PermissionId ", false);
			// Parameters are added only when the command has none, so a command that already holds
			// them gets no duplicates. SetParameter binds by position: 0 is :RoleId and 1 is
			// :PermissionId, matching the order they are added here.
			if(cmRolePermissionSelect7.IDbCommand.Parameters.Count == 0)
			{
				cmRolePermissionSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId", DbType.Int32)) ;
				cmRolePermissionSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionId", DbType.Int32)) ;
			}
			cmRolePermissionSelect7.SetParameter(0, roleId); 
			cmRolePermissionSelect7.SetParameter(1, permissionId); 
			RolePermissionSelect7 = cmRolePermissionSelect7.ExecuteReader((Transaction == null) ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
			return RolePermissionSelect7;
		}

		public System.Data.IDataReader OpenByPermissionId(int permissionId)
		{
			this.init_reader();
			m_Closed = false;
			this.connDefault = this.dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
			cmRolePermissionSelect7 = connDefault.GetCommand("SELECT /*+ FIRST_ROWS(10) */ T3.PermissionTypeId, T3.VallevanObjectName, T4.PermissionScope, T4.PermissionTypeDescription, T3.PermissionName, T2.RoleName, TM1.RoleId, TM1.PermissionId FROM (((RolePermission TM1 LEFT JOIN Role T2 ON T2.RoleId = TM1.RoleId) LEFT JOIN Permission T3 ON T3.PermissionId = TM1.PermissionId) LEFT JOIN PermissionType T4 ON T4.PermissionTypeId = T3.PermissionTypeId) WHERE TM1.PermissionId = :PermissionId ORDER BY TM1.RoleId, TM1.PermissionId ", false);
			// Position 0 is the only parameter, :PermissionId.
			if(cmRolePermissionSelect7.IDbCommand.Parameters.Count == 0)
			{
				cmRolePermissionSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionId", DbType.Int32)) ;
			}
			cmRolePermissionSelect7.SetParameter(0, permissionId); 
			RolePermissionSelect7 = cmRolePermissionSelect7.ExecuteReader((Transaction == null) ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
			return RolePermissionSelect7;
		}

		public System.Data.IDataReader OpenByRoleId(int roleId)
		{
			this.init_reader();
			m_Closed = false;
			this.connDefault = this.dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
			cmRolePermissionSelect7 = connDefault.GetCommand("SELECT /*+ FIRST_ROWS(10) */ T3.PermissionTypeId, T3.VallevanObjectName, T4.PermissionScope, T4.PermissionTypeDescription, T3.PermissionName, T2.RoleName, TM1.RoleId, TM1.PermissionId FROM (((RolePermission TM1 LEFT JOIN Role T2 ON T2.RoleId = TM1.RoleId) LEFT JOIN Permission T3 ON T3.PermissionId = TM1.PermissionId) LEFT JOIN PermissionType T4 ON T4.PermissionTypeId = T3.PermissionTypeId) WHERE TM1.RoleId = :RoleId ORDER BY TM1.RoleId, TM1.PermissionId ", false);
			// Position 0 is the only parameter, :RoleId.
			if(cmRolePermissionSelect7.IDbCommand.Parameters.Count == 0)
			{
				cmRolePermissionSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId", DbType.Int32)) ;
			}
			cmRolePermissionSelect7.SetParameter(0, roleId); 
			RolePermissionSelect7 = cmRolePermissionSelect7.ExecuteReader((Transaction == null) ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
			return RolePermissionSelect7;
		}

		/// <summary>
		/// Removes every RolePermission row whose RoleId matches and returns the int from
		/// ExecuteStmt. The connection stays open until Dispose or Close, so the caller must still
		/// dispose this object.
		/// </summary>
		public int DeleteByRoleId(int roleId)
		{
			this.init_reader();
			int ret = 0;
			this.connDefault = this.dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
			cmRolePermissionDelete2 = connDefault.GetCommand("DELETE FROM RolePermission  WHERE RoleId = :RoleId", false);
			if(cmRolePermissionDelete2.IDbCommand.Parameters.Count == 0)
			{
				cmRolePermissionDelete2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId", DbType.Int32)) ;
			}
			cmRolePermissionDelete2.SetParameter(0, roleId); 
			ret = cmRolePermissionDelete2.ExecuteStmt();
			return ret;
		}

		/// <summary>
		/// Same as DeleteByRoleId but keyed on PermissionId, through its own command field.
		/// </summary>
		public int DeleteByPermissionId(int permissionId)
		{
			this.init_reader();
			int ret = 0;
			this.connDefault = this.dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
			cmRolePermissionDelete3 = connDefault.GetCommand("DELETE FROM RolePermission  WHERE PermissionId = :PermissionId", false);
			if(cmRolePermissionDelete3.IDbCommand.Parameters.Count == 0)
			{
				cmRolePermissionDelete3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionId", DbType.Int32)) ;
			}
			cmRolePermissionDelete3.SetParameter(0, permissionId); 
			ret = cmRolePermissionDelete3.ExecuteStmt();
			return ret;
		}
		
		/// <summary>
		/// Runs its body once per init_reader call. The nested finally blocks make the connection
		/// close and Cleanup still run if closing the reader throws, and Cleanup still run if
		/// closing the connection throws.
		/// </summary>
		public void Dispose()
		{
			if(!this.m_Disposed)
			{
			    this.m_Disposed = true;

				try
				{
				  // The reader is closed only when an Open method ran; after a Delete, m_Closed is
				  // still true and this step is skipped.
				  if((!this.m_Closed) && (this.RolePermissionSelect7 != null))
				  {
				    this.m_Closed = true;
				    this.RolePermissionSelect7.Close();
				  }
				}
				finally
				{
					// basic connection
					try
					{
						// Skipped if no Open or Delete method was called first, since the
						// connection is created only there.
						if(this.connDefault != null)
							this.connDefault.Close();
					}
					finally
					{
						Cleanup();
					}
				}
			}
		}
		
		/// <summary>
		/// Same as Dispose. A second call does nothing unless an Open or Delete method has reset
		/// the flags in between.
		/// </summary>
		public void Close()
		{
		  this.Dispose();
		}

		/// <summary>
		/// Disposes the DataStore built by the last init_reader call; when no method ran, dsDefault
		/// is null and nothing happens.
		/// </summary>
		protected void Cleanup()
		{
		  if(dsDefault != null)
		    dsDefault.Dispose();
		}

		/// <summary>
		/// Clears the flags and settles the transaction.
		/// </summary>
		private void Initialize()
		{
			m_Disposed = false;
			m_Closed = false;
			
			// clear misc buffers
			scmdbuf = "";
			
			// For example, if the caller set Transaction to its own T, which differs from
			// m_SlotTransaction, T is kept. If Transaction is null, or still equals the slot value
			// read on an earlier call, it is replaced by the slot's current content, which may
			// itself be null.
			if (this.Transaction == null || this.Transaction == m_SlotTransaction) 
			{
				// With no transaction set by the caller, the one stored in the named thread slot
				// is used, so commands on this thread join that ambient transaction. It is read
				// again on later calls, so a transaction that has ended is not kept.
				this.Transaction = m_SlotTransaction = (System.Data.IDbTransaction) Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName)) ;
			}
		}
	}
}
