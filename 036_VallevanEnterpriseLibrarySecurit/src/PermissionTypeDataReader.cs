/*
 * Reads rows of the PermissionType table from an Access database over OLE DB and returns an open
 * IDataReader, either for every row or for one id, ordered by id. Each open first re-runs
 * initialization, which settles the transaction and builds a fresh DataStore. It then takes a
 * connection and command from that store and executes. Dispose and Close release the reader, then
 * the connection, then the store, each step in a finally block so later steps still run if an
 * earlier one throws.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Configuration;
using System.Data.SqlTypes;
using Vallevan.Data;
using System.Threading;
using System.Runtime.CompilerServices;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Access
{
	public class PermissionTypeDataReader: IDisposable
	{

		private IDbTransaction daCurrentTransaction = null;
		/// <summary>
		/// Last transaction read from the thread slot, so Initialize can tell a slot transaction
		/// from one the caller assigned.
		/// </summary>
		private IDbTransaction m_SlotTransaction;
		private	string scmdbuf;
		private bool m_Disposed;
		private bool m_Closed;
		private DataStore dsDefault;
		private ReadWriteConnection connDefault;
		private ReadWriteCommand cmPermissionTypeSelect5;
		private IDataReader PermissionTypeSelect5;

		public PermissionTypeDataReader()
		{
		}

		private void init_reader()
		{
			Initialize();
			dsDefault = new DataStore(new AccessHandler(), "System.Data.OleDb", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
			m_Disposed = false;
			m_Closed = true;
		}
		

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

		public IDataReader Open()
		{	
			init_reader();
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmPermissionTypeSelect5 = connDefault.GetCommand("SELECT	TM1.[PermissionTypeId],	TM1.[PermissionTypeDescription],	TM1.[PermissionScope]  FROM	[PermissionType] TM1 ORDER BY TM1.[PermissionTypeId] ", false);
			// With no transaction the configured reader behavior applies; inside a transaction
			// CommandBehavior.Default is used.
			PermissionTypeSelect5 = (IDataReader)cmPermissionTypeSelect5.ExecuteReader( daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default );
			return( PermissionTypeSelect5 );
		}

		public IDataReader OpenByPermissionTypeId( int permissionTypeId)
		{	
			init_reader();
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmPermissionTypeSelect5 = connDefault.GetCommand("SELECT	TM1.[PermissionTypeId],	TM1.[PermissionTypeDescription],	TM1.[PermissionScope]  FROM	[PermissionType] TM1  WHERE	TM1.[PermissionTypeId] = @PermissionTypeId  ORDER BY TM1.[PermissionTypeId] ", false);
			// The parameter is added only when the command has none yet, so index 0 in
			// SetParameter refers to it.
			if( cmPermissionTypeSelect5.IDbCommand.Parameters.Count == 0)
			{
				cmPermissionTypeSelect5.IDbCommand.Parameters.Add(
				     dsDefault.GetDbParameter( "@PermissionTypeId", DbType.Int32)
				   );
			}
			cmPermissionTypeSelect5.SetParameter(0, permissionTypeId);
			PermissionTypeSelect5 = (IDataReader)cmPermissionTypeSelect5.ExecuteReader( daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default );
			return( PermissionTypeSelect5 );
		}

		public void Dispose()
		{
			// Repeat calls do nothing, though an Open in between resets the flag through
			// Initialize.
			if(!m_Disposed)
			{
				m_Disposed = true;
				try{
					// The reader is closed only after an Open has run.
					if(!m_Closed && PermissionTypeSelect5 != null)
					{
						m_Closed = true;
						PermissionTypeSelect5.Close();
					}
				}
				finally{
					try{
						if (connDefault != null)
							connDefault.Close();
					}
					finally{
						Cleanup();
					}
				}
			}
		}

		public void Close()
		{
			this.Dispose();
		}

		protected void Cleanup()
		{
			if (dsDefault != null)
				dsDefault.Dispose();
		}

		private void Initialize()
		{
			m_Disposed = false;
			m_Closed = false;
			scmdbuf = "";

			// A transaction assigned before opening wins; otherwise the one stored in the current
			// thread's named slot is joined, and it is read again on later opens.
			if(Transaction == null || Transaction == m_SlotTransaction)
				Transaction = m_SlotTransaction = (IDbTransaction)Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
		}

	}
}
