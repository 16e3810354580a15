/*
 * Reads rows of the PermissionType table from Oracle, either all rows or the row with one id, and
 * hands the open IDataReader to the caller. Each open call first takes the transaction stored in
 * the thread's named data slot when none was set explicitly. It then builds a DataStore, takes a
 * connection bound to that transaction and runs the query. The caller must then call Dispose or
 * Close, which closes the reader, then the connection, then the DataStore.
 */
using System;
using System.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle
{
	public class PermissionTypeDataReader: IDisposable {

		// Local Transaction active only for this class
		private IDbTransaction daCurrentTransaction;
		private IDbTransaction m_SlotTransaction;
	
		private string scmdbuf;
		private bool m_Disposed;
		private bool m_Closed;

		private Vallevan.Data.DataStore dsDefault;
		private Vallevan.Data.ReadWriteConnection connDefault;
		private Vallevan.Data.ReadWriteCommand cmPermissionTypeSelect5;
		private IDataReader PermissionTypeSelect5;

		public PermissionTypeDataReader() {
		}

		private void init_reader() {
			Initialize();

			dsDefault = new Vallevan.Data.DataStore(new Vallevan.Data.OracleHandler(), "System.Data.OracleClient", Configuration.ConnectionString, Vallevan.Data.VallevanTransaction.TransactionSlotName);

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

			cmPermissionTypeSelect5 = connDefault.GetCommand("SELECT /*+ FIRST_ROWS(10) */ TM1.PermissionTypeId, TM1.PermissionTypeDescription, TM1.PermissionScope FROM PermissionType TM1 ORDER BY TM1.PermissionTypeId " ,false );

			PermissionTypeSelect5 = cmPermissionTypeSelect5.ExecuteReader((daCurrentTransaction == null) ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);

			return PermissionTypeSelect5;
		}

		public IDataReader OpenByPermissionTypeId(int permissionTypeId) {
			init_reader();

			m_Closed = false;

			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

			cmPermissionTypeSelect5 = connDefault.GetCommand("SELECT /*+ FIRST_ROWS(10) */ TM1.PermissionTypeId, TM1.PermissionTypeDescription, TM1.PermissionScope FROM PermissionType TM1 WHERE TM1.PermissionTypeId = :PermissionTypeId ORDER BY TM1.PermissionTypeId " ,false );
			// The parameter is added only when the command has none, so it never gets a second
			// copy; SetParameter then binds position 0.
			if (cmPermissionTypeSelect5.IDbCommand.Parameters.Count == 0) {
				cmPermissionTypeSelect5.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionTypeId",DbType.Int32));

			}
			cmPermissionTypeSelect5.SetParameter(0, permissionTypeId);

			PermissionTypeSelect5 = cmPermissionTypeSelect5.ExecuteReader((daCurrentTransaction == null) ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);

			return PermissionTypeSelect5;
		}

		public void Dispose() {
			if (!m_Disposed) {
				m_Disposed = true;
				try {
					if (!m_Closed && PermissionTypeSelect5 != null) {
						m_Closed = true;
						PermissionTypeSelect5.Close();
					}
				}
				finally {
					// The nested finally blocks make the connection close and the DataStore
					// disposal run even when closing the reader throws.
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

			// An explicitly assigned transaction is kept. Only a missing one, or one taken earlier
			// from the slot, is read again from the thread slot, so a changed slot value is seen
			// on the next open.
			if (Transaction == null || Transaction == m_SlotTransaction) {
				Transaction = m_SlotTransaction = (IDbTransaction)System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(Vallevan.Data.VallevanTransaction.TransactionSlotName));
			}
		}
	}
}
