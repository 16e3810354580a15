#pragma warning disable 1591

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle {
	
	
	/// <summary>
	///Loads data into Application rows.
	///</summary>
	public class ApplicationDataReader : System.IDisposable {
		
		/// <summary>
		///Transaction to be used when executing the command.  
		///If not assigned, this member will be initialized from the current managed thread 
		///by the TransactionSlotName.
		///</summary>
		private System.Data.IDbTransaction daCurrentTransaction = null;
		private System.Data.IDbTransaction m_SlotTransaction;
		
		/// <summary>
		///This member holds the current sql text context and command
		///</summary>
		private string scmdbuf;
		
		private bool m_Disposed;
		
		private bool m_Closed;
		
		private Vallevan.Data.DataStore dsDefault;
		
		private Vallevan.Data.ReadWriteConnection connDefault;
		
		private Vallevan.Data.ReadWriteCommand cmApplicationSelect5;
		
		private System.Data.IDataReader ApplicationSelect5;
		
		/// <summary>
		///Create a new Application data reader.
		///</summary>
		public ApplicationDataReader() {
		}
		
		private void init_reader() {
			// Initialize must run before the DataStore is built so the transaction, possibly taken
			// from the thread slot, is settled before the connection is requested.
			Initialize();
			// Create Instance of DataStore Class
			dsDefault = new Vallevan.Data.DataStore(new Vallevan.Data.OracleHandler(), "System.Data.OracleClient", Configuration.ConnectionString, Vallevan.Data.VallevanTransaction.TransactionSlotName);
			m_Disposed = false;
			m_Closed = true;
		}
		
		/// <summary>
		///Set the parent transaction to be used by this command.
		///If not assigned, this member will be initialized from the current managed thread 
		///by the TransactionSlotName.
		///</summary>
		public System.Data.IDbTransaction Transaction {
			get {
				return daCurrentTransaction;
			}
			set {
				daCurrentTransaction = value;
			}
		}
		
		/// <summary>
		///Open the command for all Application objects.
		///</summary>
		public System.Data.IDataReader Open() {
			init_reader();
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmApplicationSelect5 = connDefault.GetCommand("SELECT /*+ FIRST_ROWS(10) */ TM1.ApplicationId, TM1.ApplicationDescripti" +
					"on FROM Application TM1 ORDER BY TM1.ApplicationId ", false);
			// Without a transaction the configured reader behavior applies; inside a caller or
			// thread transaction Default is used.
			ApplicationSelect5 = cmApplicationSelect5.ExecuteReader((daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : System.Data.CommandBehavior.Default));
			return ApplicationSelect5;
		}
		
		/// <summary>
		/// Opens the reader for the one Application whose identifier matches applicationId, sent as
		/// an ANSI string parameter of size 50.
		/// </summary>
		public System.Data.IDataReader OpenByApplicationId(string applicationId) {
			init_reader();
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmApplicationSelect5 = connDefault.GetCommand("SELECT /*+ FIRST_ROWS(10) */ TM1.ApplicationId, TM1.ApplicationDescripti" +
					"on FROM Application TM1 WHERE TM1.ApplicationId = :ApplicationId ORDER BY TM1" +
					".ApplicationId ", false);
			// The parameter is added only when the command has none, so a command that already
			// carries it is not given a second one.
			if ((((Vallevan.Data.Command)(cmApplicationSelect5)).IDbCommand.Parameters.Count == 0)) {
				((Vallevan.Data.Command)(cmApplicationSelect5)).IDbCommand.Parameters.Add(dsDefault.GetDbParameter("ApplicationId", System.Data.DbType.AnsiString, 50));
			}
			((Vallevan.Data.Command)(cmApplicationSelect5)).SetParameter(0, applicationId);
			ApplicationSelect5 = cmApplicationSelect5.ExecuteReader((daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : System.Data.CommandBehavior.Default));
			return ApplicationSelect5;
		}
		
		/// <summary>
		/// Runs once; after the first call later calls do nothing. The reader is closed first, then
		/// the connection, then the DataStore, and each finally ensures the later steps run even if
		/// an earlier close throws.
		/// </summary>
		public void Dispose() {
			if ((m_Disposed == false)) {
				m_Disposed = true;
				try {
					// m_Closed stays true when no Open call was made, so no reader is closed in
					// that case.
					if ((m_Closed == false)) {
						if ((ApplicationSelect5 != null)) {
							m_Closed = true;
							ApplicationSelect5.Close();
						}
					}
				}
				finally {
					try {
						if ((connDefault != null)) {
							((Vallevan.Data.Connection)(connDefault)).Close();
						}
					}
					finally {
						Cleanup();
					}
				}
			}
		}
		
		/// <summary>
		///Close the DataReader if not previously closed.
		///</summary>
		public void Close() {
			Dispose();
		}
		
		/// <summary>
		///Cleanup the Command
		///</summary>
		protected void Cleanup() {
			if ((dsDefault != null)) {
				dsDefault.Dispose();
			}
		}
		
		private void Initialize() {
			m_Disposed = false;
			m_Closed = false;
			scmdbuf = "";
			// An explicitly assigned transaction wins; only when none is set is it taken from the
			// thread's named data slot, which may also be null.
			if ((this.Transaction == null || this.Transaction == m_SlotTransaction)) {
				this.Transaction = m_SlotTransaction = ((System.Data.IDbTransaction)(System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(Vallevan.Data.VallevanTransaction.TransactionSlotName))));
			}
		}
	}
}
