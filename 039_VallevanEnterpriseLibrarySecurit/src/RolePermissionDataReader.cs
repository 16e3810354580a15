/*
 * Reads and deletes rows of the MySQL RolePermission link table through the Vallevan.Data layer.
 * Every public operation first builds a fresh DataStore and resolves its transaction, either one
 * assigned through Transaction or the one held in the thread's named data slot. It then gets a
 * read-write connection from the DataStore, prepares a parameterised statement and runs it. The
 * Open methods return a live IDataReader tied to this object's connection, so the caller must call
 * Close or Dispose after reading. That call closes the reader, then the connection, then disposes
 * the DataStore.
 */
using System;
using System.Data;
using System.Threading;
using Vallevan.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL{
	public class RolePermissionDataReader: IDisposable {
		/// <summary>
		/// Backing field of Transaction; it is passed to every connection request and chooses the
		/// reader's command behaviour.
		/// </summary>
		private IDbTransaction daCurrentTransaction;
		/// <summary>
		/// Last transaction taken from the thread slot, kept so Initialize can tell a slot-supplied
		/// transaction from one the caller set.
		/// </summary>
		private IDbTransaction m_SlotTransaction;

		private string scmdbuf;
		private bool m_Disposed;
		/// <summary>
		/// True when no reader of this object needs closing; init_reader sets it and only the Open
		/// methods clear it, so a Dispose after a delete skips the reader.
		/// </summary>
		private bool m_Closed;

		DataStore dsDefault;
		ReadWriteConnection connDefault;
		ReadWriteCommand cmRolePermissionSelect7;
		IDataReader RolePermissionSelect7;
		ReadWriteCommand cmRolePermissionDelete2;
		ReadWriteCommand cmRolePermissionDelete3;

		public RolePermissionDataReader(){}

		/// <summary>
		/// Runs before every operation: Initialize resets the flags and resolves the transaction,
		/// then a new DataStore bound to the thread slot name replaces any earlier one.
		/// </summary>
		private void init_reader(){
			Initialize();

			dsDefault = new DataStore(new MySQLDriverHandler(), "MySQLDriverCS", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
			m_Disposed = false;
			m_Closed = true;
		}

		public IDbTransaction Transaction {
			get {
				return daCurrentTransaction;
			}
			set {
				daCurrentTransaction = value;
			}
		}

		public IDataReader Open() {
			init_reader();
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			// The LEFT JOINs keep every RolePermission row even when its role, permission or
			// permission type has no match; those columns then read as null. Callers reading by
			// ordinal depend on this column order, with RoleId at 6 and PermissionId at 7.
			cmRolePermissionSelect7 = connDefault.GetCommand("SELECT T3.`PermissionTypeId`, T3.`VallevanObjectName`, T4.`PermissionScope`, T4.`PermissionTypeDescription`, T3.`PermissionName`, T2.`RoleName`, TM1.`RoleId`, TM1.`PermissionId` FROM (((`RolePermission` TM1 LEFT JOIN `Role` T2 ON T2.`RoleId` = TM1.`RoleId`) LEFT JOIN `Permission` T3 ON T3.`PermissionId` = TM1.`PermissionId`) LEFT JOIN `PermissionType` T4 ON T4.`PermissionTypeId` = T3.`PermissionTypeId`) ORDER BY TM1.`RoleId`, TM1.`PermissionId` ",false);





			// The reader is kept in RolePermissionSelect7 so Dispose can close it; with no
			// transaction the configured reader behaviour applies, otherwise
			// CommandBehavior.Default.
			RolePermissionSelect7 = cmRolePermissionSelect7.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
			return RolePermissionSelect7;
		}

		public IDataReader OpenByRoleIdPermissionId(int roleId,int permissionId) {
			init_reader();
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmRolePermissionSelect7 = connDefault.GetCommand("SELECT T3.`PermissionTypeId`, T3.`VallevanObjectName`, T4.`PermissionScope`, T4.`PermissionTypeDescription`, T3.`PermissionName`, T2.`RoleName`, TM1.`RoleId`, TM1.`PermissionId` FROM (((`RolePermission` TM1 LEFT JOIN `Role` T2 ON T2.`RoleId` = TM1.`RoleId`) LEFT JOIN `Permission` T3 ON T3.`PermissionId` = TM1.`PermissionId`) LEFT JOIN `PermissionType` T4 ON T4.`PermissionTypeId` = T3.`PermissionTypeId`) WHERE TM1.`RoleId` = @RoleId and TM1.`PermissionId` = @PermissionId ORDER BY TM1.`RoleId`, TM1.`PermissionId` ",false);





			// Parameters are added only when the command has none, so a command that already
			// carries them just gets new values. SetParameter fills by position in Add order, so
			// index 0 is @RoleId and index 1 is @PermissionId.
			if (cmRolePermissionSelect7.IDbCommand.Parameters.Count == 0) {
				cmRolePermissionSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleId", DbType.Int32));
				cmRolePermissionSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionId", DbType.Int32));
			}
			cmRolePermissionSelect7.SetParameter(0, roleId);
			cmRolePermissionSelect7.SetParameter(1, permissionId);






			RolePermissionSelect7 = cmRolePermissionSelect7.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
			return RolePermissionSelect7;
		}

		public IDataReader OpenByPermissionId(int permissionId) {
			init_reader();
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmRolePermissionSelect7 = connDefault.GetCommand("SELECT T3.`PermissionTypeId`, T3.`VallevanObjectName`, T4.`PermissionScope`, T4.`PermissionTypeDescription`, T3.`PermissionName`, T2.`RoleName`, TM1.`RoleId`, TM1.`PermissionId` FROM (((`RolePermission` TM1 LEFT JOIN `Role` T2 ON T2.`RoleId` = TM1.`RoleId`) LEFT JOIN `Permission` T3 ON T3.`PermissionId` = TM1.`PermissionId`) LEFT JOIN `PermissionType` T4 ON T4.`PermissionTypeId` = T3.`PermissionTypeId`) WHERE TM1.`PermissionId` = @PermissionId ORDER BY TM1.`RoleId`, TM1.`PermissionId` ",false);





			// Single parameter, so index 0 is @PermissionId.
			if (cmRolePermissionSelect7.IDbCommand.Parameters.Count == 0) {
				cmRolePermissionSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionId", DbType.Int32));
			}
			cmRolePermissionSelect7.SetParameter(0, permissionId);






			RolePermissionSelect7 = cmRolePermissionSelect7.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
			return RolePermissionSelect7;
		}

		public IDataReader OpenByRoleId(int roleId) {
			init_reader();
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmRolePermissionSelect7 = connDefault.GetCommand("SELECT T3.`PermissionTypeId`, T3.`VallevanObjectName`, T4.`PermissionScope`, T4.`PermissionTypeDescription`, T3.`PermissionName`, T2.`RoleName`, TM1.`RoleId`, TM1.`PermissionId` FROM (((`RolePermission` TM1 LEFT JOIN `Role` T2 ON T2.`RoleId` = TM1.`RoleId`) LEFT JOIN `Permission` T3 ON T3.`PermissionId` = TM1.`PermissionId`) LEFT JOIN `PermissionType` T4 ON T4.`PermissionTypeId` = T3.`PermissionTypeId`) WHERE TM1.`RoleId` = @RoleId ORDER BY TM1.`RoleId`, TM1.`PermissionId` ",false);





			// Single parameter, so index 0 is @RoleId.
			if (cmRolePermissionSelect7.IDbCommand.Parameters.Count == 0) {
				cmRolePermissionSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleId", DbType.Int32));
			}
			cmRolePermissionSelect7.SetParameter(0, roleId);






			RolePermissionSelect7 = cmRolePermissionSelect7.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
			return RolePermissionSelect7;
		}

		public int DeleteByRoleId(int roleId) {
			init_reader();
			int RetVal= 0;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			// No reader is opened here, so m_Closed stays true from init_reader, yet the
			// connection stays open until Close or Dispose.
			cmRolePermissionDelete2 = connDefault.GetCommand("DELETE FROM `RolePermission`  WHERE `RoleId` = @RoleId",false);






			if (cmRolePermissionDelete2.IDbCommand.Parameters.Count == 0) {
				cmRolePermissionDelete2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleId", DbType.Int32));
			}
			cmRolePermissionDelete2.SetParameter(0, roleId);



			// The method returns exactly what ExecuteStmt reports for this DELETE.
			RetVal = cmRolePermissionDelete2.ExecuteStmt();


			return RetVal;
		}

		public int DeleteByPermissionId(int permissionId) {
			init_reader();
			int RetVal= 0;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			// Same flow as DeleteByRoleId, filtered on PermissionId instead.
			cmRolePermissionDelete3 = connDefault.GetCommand("DELETE FROM `RolePermission`  WHERE `PermissionId` = @PermissionId",false);






			if (cmRolePermissionDelete3.IDbCommand.Parameters.Count == 0) {
				cmRolePermissionDelete3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionId", DbType.Int32));
			}
			cmRolePermissionDelete3.SetParameter(0, permissionId);



			RetVal = cmRolePermissionDelete3.ExecuteStmt();


			return RetVal;
		}


		public void Dispose() {
			// The flag makes a repeated Dispose or Close do nothing until the next operation,
			// whose Initialize clears it again.
			if (!m_Disposed) {
				m_Disposed = true;

				try {
					
						// The reader is closed before the connection it reads from.
						if (!m_Closed) {
							if (RolePermissionSelect7 != null) {
								m_Closed = true;
								
								RolePermissionSelect7.Close();
								
							}
						}

				}
				finally {
					// Nested finally blocks ensure the connection is closed even if closing the
					// reader throws, and the DataStore is disposed even if closing the connection
					// throws.
					try {
						if (connDefault != null)
							connDefault.Close();
					}
					finally {
						Cleanup();
					}
				}
			}
		}

		/// <summary>
		/// Close and Dispose do the same thing.
		/// </summary>
		public void Close() {
			Dispose();
		}

		protected void Cleanup() {
			
			if (dsDefault != null)
				dsDefault.Dispose();

		}



		private void Initialize() {
			m_Disposed = false;
			m_Closed = false;
			scmdbuf = "";
			// Only an unset or slot-taken transaction is filled from the thread's named slot, so an
			// explicitly assigned Transaction always wins over the ambient one.
			if (Transaction == null || Transaction == m_SlotTransaction) 
				Transaction = m_SlotTransaction = (IDbTransaction)Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
		}




	}
} 
