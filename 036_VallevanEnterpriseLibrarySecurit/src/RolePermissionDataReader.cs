/*
 * Reads rows of the RolePermission table, each joined with its role name, permission fields and
 * permission-type fields, or deletes RolePermission rows by role or by permission id, through an
 * OLE DB DataStore. Every public Open or Delete method first calls init_reader, which refreshes
 * the transaction from a thread data slot and builds a new DataStore. It then gets a connection
 * tied to that transaction, builds a command, binds Int32 parameters and runs the command. A
 * returned reader stays open until Close or Dispose closes it, then the connection, then disposes
 * the store, so callers must call one of these when done, including after a delete.
 */
using System;
using System.Data;
using Vallevan.Data;


namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Access
{
	public class RolePermissionDataReader : IDisposable
	{
		/// <summary>
		/// Transaction given to GetReadWriteConnection; when it is null the Open methods run with
		/// Configuration.ReaderCommandBehavior, otherwise with CommandBehavior.Default.
		/// </summary>
		IDbTransaction daCurrentTransaction;
		/// <summary>
		/// Last transaction copied from the thread slot, so Initialize can tell a slot-supplied
		/// transaction, which it refreshes, from one a caller assigned, which it keeps.
		/// </summary>
		IDbTransaction m_SlotTransaction;
		string scmdbuf;
		/// <summary>
		/// m_Closed is true while no reader from this object is open; Dispose closes
		/// RolePermissionSelect7 only when it is false.
		/// </summary>
		bool m_Disposed, m_Closed;
		DataStore dsDefault;
		ReadWriteConnection connDefault;
		
		ReadWriteCommand cmRolePermissionSelect7;
		/// <summary>
		/// Reader handed to callers, kept here so Dispose can close it.
		/// </summary>
		IDataReader RolePermissionSelect7;
		ReadWriteCommand cmRolePermissionDelete2;
		ReadWriteCommand cmRolePermissionDelete3;
		
		private void init_reader()
		{
			Initialize();

			dsDefault = new DataStore(new AccessHandler(), "System.Data.OleDb", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
			m_Disposed = false;
			// Open methods set m_Closed back to false after this, but the delete methods leave it
			// true, so Dispose skips the reader and only closes the connection and store.
			m_Closed = true;
		}
		public RolePermissionDataReader()
		{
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

			// The connection is requested after init_reader so it uses the transaction just taken
			// from the thread slot.
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmRolePermissionSelect7 = connDefault.GetCommand(  "SELECT T3.[PermissionTypeId], T3.[VallevanObjectName], T4.[PermissionScope], T4.[PermissionTypeDescription], T3.[PermissionName], T2.[RoleName], TM1.[RoleId], TM1.[PermissionId] " +
				"FROM ((([RolePermission] TM1 LEFT JOIN [Role] T2 ON T2.[RoleId] = TM1.[RoleId]) LEFT JOIN [Permission] T3 ON T3.[PermissionId] = TM1.[PermissionId]) LEFT JOIN [PermissionType] T4 ON T4.[PermissionTypeId] = T3.[PermissionTypeId]) ORDER BY TM1.[RoleId], TM1.[PermissionId] " 
			, false);

			RolePermissionSelect7 = (IDataReader) cmRolePermissionSelect7.ExecuteReader((daCurrentTransaction==null? Configuration.ReaderCommandBehavior : CommandBehavior.Default));
			return RolePermissionSelect7;
		}
		public IDataReader OpenByRoleIdPermissionId(int roleId, int permissionId)
		{
			init_reader();
			m_Closed = false;

			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmRolePermissionSelect7 = connDefault.GetCommand(  "SELECT T3.[PermissionTypeId], T3.[VallevanObjectName], T4.[PermissionScope], T4.[PermissionTypeDescription], T3.[PermissionName], T2.[RoleName], TM1.[RoleId], TM1.[PermissionId] " +
				"FROM ((([RolePermission] TM1 LEFT JOIN [Role] T2 ON T2.[RoleId] = TM1.[RoleId]) LEFT JOIN [Permission] T3 ON T3.[PermissionId] = TM1.[PermissionId]) LEFT JOIN [PermissionType] T4 ON T4.[PermissionTypeId] = T3.[PermissionTypeId]) WHERE TM1.[RoleId] = @RoleId and TM1.[PermissionId] = @PermissionId ORDER BY TM1.[RoleId], TM1.[PermissionId] " 
			, false);

			// Parameters are added only when the command has none; if it already carries them,
			// they are reused and only their values are set below, which keeps parameters from
			// being added twice.
			if (cmRolePermissionSelect7.IDbCommand.Parameters.Count == 0)
			{
				cmRolePermissionSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleId", DbType.Int32));cmRolePermissionSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionId", DbType.Int32));
			}
			// Values are set by position, 0 for @RoleId and 1 for @PermissionId, matching the
			// order they were added; OLE DB binds parameters by position, not by name, so this
			// order must match the SQL text.
			cmRolePermissionSelect7.SetParameter(0, roleId);cmRolePermissionSelect7.SetParameter(1, permissionId);
			RolePermissionSelect7 = (IDataReader) cmRolePermissionSelect7.ExecuteReader((daCurrentTransaction==null? Configuration.ReaderCommandBehavior : CommandBehavior.Default));
			return RolePermissionSelect7;
		}
		public IDataReader OpenByPermissionId(int permissionId)
		{
			init_reader();
			m_Closed = false;

			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmRolePermissionSelect7 = connDefault.GetCommand(  "SELECT T3.[PermissionTypeId], T3.[VallevanObjectName], T4.[PermissionScope], T4.[PermissionTypeDescription], T3.[PermissionName], T2.[RoleName], TM1.[RoleId], TM1.[PermissionId] " +
				"FROM ((([RolePermission] TM1 LEFT JOIN [Role] T2 ON T2.[RoleId] = TM1.[RoleId]) LEFT JOIN [Permission] T3 ON T3.[PermissionId] = TM1.[PermissionId]) LEFT JOIN [PermissionType] T4 ON T4.[PermissionTypeId] = T3.[PermissionTypeId]) WHERE TM1.[PermissionId] = @PermissionId ORDER BY TM1.[RoleId], TM1.[PermissionId] " 
			, false);

			if (cmRolePermissionSelect7.IDbCommand.Parameters.Count == 0)
			{
				cmRolePermissionSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionId", DbType.Int32));
			}
			cmRolePermissionSelect7.SetParameter(0, permissionId);
			RolePermissionSelect7 = (IDataReader) cmRolePermissionSelect7.ExecuteReader((daCurrentTransaction==null? Configuration.ReaderCommandBehavior : CommandBehavior.Default));
			return RolePermissionSelect7;
		}
		public IDataReader OpenByRoleId(int roleId)
		{
			init_reader();
			m_Closed = false;

			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmRolePermissionSelect7 = connDefault.GetCommand(  "SELECT T3.[PermissionTypeId], T3.[VallevanObjectName], T4.[PermissionScope], T4.[PermissionTypeDescription], T3.[PermissionName], T2.[RoleName], TM1.[RoleId], TM1.[PermissionId] " +
				"FROM ((([RolePermission] TM1 LEFT JOIN [Role] T2 ON T2.[RoleId] = TM1.[RoleId]) LEFT JOIN [Permission] T3 ON T3.[PermissionId] = TM1.[PermissionId]) LEFT JOIN [PermissionType] T4 ON T4.[PermissionTypeId] = T3.[PermissionTypeId]) WHERE TM1.[RoleId] = @RoleId ORDER BY TM1.[RoleId], TM1.[PermissionId] " 
			, false);

			if (cmRolePermissionSelect7.IDbCommand.Parameters.Count == 0)
			{
				cmRolePermissionSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleId", DbType.Int32));
			}
			cmRolePermissionSelect7.SetParameter(0, roleId);
			RolePermissionSelect7 = (IDataReader) cmRolePermissionSelect7.ExecuteReader((daCurrentTransaction==null? Configuration.ReaderCommandBehavior : CommandBehavior.Default));
			return RolePermissionSelect7;
		}
		/// <summary>
		/// Returns the row count from ExecuteStmt; no reader is opened, but the connection and
		/// store stay open until Close or Dispose.
		/// </summary>
		public int DeleteByRoleId(int roleId)
		{
			init_reader();
			int execTuples = 0;

			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmRolePermissionDelete2 = connDefault.GetCommand( "DELETE FROM [RolePermission]  WHERE [RoleId] = @RoleId", false);
			if (cmRolePermissionDelete2.IDbCommand.Parameters.Count == 0)
			{
				cmRolePermissionDelete2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleId", DbType.Int32));
			}

			cmRolePermissionDelete2.SetParameter(0, roleId);

			execTuples = cmRolePermissionDelete2.ExecuteStmt();
			return execTuples;
		}
		
		public int DeleteByPermissionId(int permissionId)
		{
			init_reader();
			int execTuples = 0;

			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmRolePermissionDelete3 = connDefault.GetCommand( "DELETE FROM [RolePermission]  WHERE [PermissionId] = @PermissionId", false);
			if (cmRolePermissionDelete3.IDbCommand.Parameters.Count == 0)
			{
				cmRolePermissionDelete3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionId", DbType.Int32));
			}

			cmRolePermissionDelete3.SetParameter(0, permissionId);

			execTuples = cmRolePermissionDelete3.ExecuteStmt();
			return execTuples;
		}
		
		#region "IDisposable Implementations"
		/// <summary>
		/// m_Disposed makes repeat calls do nothing; the nested finally blocks still close the
		/// connection and dispose the store if closing the reader throws.
		/// </summary>
		public void Dispose()
		{
			if(!m_Disposed)
			{
				m_Disposed = true;
				
				try
				{
					if(!m_Closed && RolePermissionSelect7 != null)
					{
						m_Closed = true;
						RolePermissionSelect7.Close();
					}
				}
				finally
				{
					try
					{ if (connDefault != null) connDefault.Close(); }
					finally
					{ Cleanup(); }
				}
			}
		}
		public void Close() { Dispose(); }
		/// <summary>
		/// Disposes the DataStore created by init_reader; each Open or Delete call replaces
		/// dsDefault with a new store.
		/// </summary>
		protected void Cleanup()
		{
			if (dsDefault != null)
				dsDefault.Dispose();
		}
		#endregion
		
		private void Initialize()
		{
			m_Disposed = false;
			m_Closed = false;
			scmdbuf = "";
			
			// Example: on the first call Transaction is null and the slot holds T, so both fields
			// become T. If the slot later holds T2 and Transaction still equals the saved copy,
			// both become T2. If a caller assigned its own transaction U, U is kept.
			if (Transaction == null || Transaction == m_SlotTransaction)
				Transaction = m_SlotTransaction = (System.Data.IDbTransaction)System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
		}
	}
}
