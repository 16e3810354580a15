using System;
using Vallevan.Data;
using System.Data;
using System.Data.Common;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL
{
	/// <summary>
	/// This class corresponds to the PermissionType table.
	/// </summary>
    public class PermissionTypeDataReader : IDisposable
    {

        private IDbTransaction daCurrentTransaction = null;
        private IDbTransaction m_SlotTransaction;
        private string scmdbuf;
        private bool m_Disposed = false;
        private bool m_Closed = false;
        private DataStore dsDefault;
        private ReadWriteConnection connDefault;
        private ReadWriteCommand cmPermissionTypeSelect5;
        private IDataReader PermissionTypeSelect5;

		public PermissionTypeDataReader()
			: base()
		{
		}
		
		/// <summary>
		/// This method is used to initialize the objects for the new reader.
		/// </summary>
		private void init_reader()
		{
			// Initialize runs before the store is created so the transaction lookup happens on
			// every Open call.
			Initialize();
			dsDefault = new DataStore(new MySQLDriverHandler(), "MySQLDriverCS", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
			m_Disposed = false;
			m_Closed = true;
		
		}
		
		/// <summary>
		/// Gets or sets the transaction related to this PermissionTypeDataReader.
		/// 
		/// Setting this property will make the PermissionTypeDataReader use this
		/// IDbTransaction for serving its requests.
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
		/// Returns all permission types ordered by id; the caller must call Close or Dispose to
		/// release the connection.
		/// </summary>
		public IDataReader Open()
		{
		
			init_reader();
			m_Closed = false;
		
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmPermissionTypeSelect5 = connDefault.GetCommand("SELECT TM1.`PermissionTypeId`, TM1.`PermissionTypeDescription`, TM1.`PermissionScope` FROM `PermissionType` TM1 ORDER BY TM1.`PermissionTypeId` ", false);
		
		
            // With no transaction the configured reader behavior applies; inside a transaction
            // Default is used so closing the reader does not close the connection the transaction
            // still needs.
            PermissionTypeSelect5 = cmPermissionTypeSelect5.ExecuteReader(daCurrentTransaction==null? Configuration.ReaderCommandBehavior : CommandBehavior.Default);

			return PermissionTypeSelect5;
		}
		
		
		public IDataReader OpenByPermissionTypeId(int permissionTypeId)
		{
			init_reader();
			m_Closed = false;
		
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmPermissionTypeSelect5 = connDefault.GetCommand("SELECT TM1.`PermissionTypeId`, TM1.`PermissionTypeDescription`, TM1.`PermissionScope` FROM `PermissionType` TM1 WHERE TM1.`PermissionTypeId` = @PermissionTypeId ORDER BY TM1.`PermissionTypeId` ", false);
			
			// The command may come back already holding the parameter, so it is added only when
			// the collection is empty; SetParameter then fills index 0.
			if (cmPermissionTypeSelect5.IDbCommand.Parameters.Count == 0)  //so we don't add the parameter more than once
			{		
            	cmPermissionTypeSelect5.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionTypeId", DbType.Int32));
			}
			cmPermissionTypeSelect5.SetParameter(0, permissionTypeId);

            PermissionTypeSelect5 = cmPermissionTypeSelect5.ExecuteReader(daCurrentTransaction==null? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
		
			return PermissionTypeSelect5;
		}
		
		
		public void Dispose()
		{
			// Dispose runs its body once; later calls, including through Close, do nothing.
			if (!(m_Disposed))
			{
				m_Disposed = true;
				try
				{
					// The reader is closed only if one was opened and not already closed; the
					// nested finally blocks still close the connection and dispose the store if
					// closing the reader throws.
					if ((!(m_Closed)) && (PermissionTypeSelect5 != null))
					{
						m_Closed = true;
						PermissionTypeSelect5.Close();
					}
				}
				finally
				{
					try
					{
						if (connDefault != null) connDefault.Close();
					}
					finally
					{
						Cleanup();
					}
				}
			}
		}
		
		/// <summary>
		/// This method is used to close and cleanup all the database
		/// objects for the PermissionTypeDataReader.
		/// 
		/// Calling this method after one is done with the
		/// PermissionTypeDataReader profits a performance gain as this method will
		/// return the database connection related to this PermissionTypeDataReader to the
		/// pool of connections.
		/// </summary>
		public void Close()
		{
			Dispose();
		}
		
		
		protected void Cleanup()
		{
			if (dsDefault != null) dsDefault.Dispose();
		}

		private void Initialize() 
		{
			this.m_Disposed = false;
			this.m_Closed = false;
			this.scmdbuf = "";
			if (Transaction == null || Transaction == m_SlotTransaction)
			{
				// An ambient transaction is picked up from the thread's named data slot only when
				// none was set, so a caller-supplied transaction always takes precedence.
				Transaction = m_SlotTransaction = (IDbTransaction) System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
			}
		}

	} // End of class
} // End of Namespace
