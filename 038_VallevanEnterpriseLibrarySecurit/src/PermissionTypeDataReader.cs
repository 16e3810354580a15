/*
 * Reads PermissionType rows (id, description, scope) through an OleDb data store as a fetch-only
 * query ordered by id, either all rows or the one matching an id. Each open rebuilds the data
 * store, takes the transaction from the thread's named data slot unless the caller set another
 * one, opens a connection on that transaction and returns the live reader. The caller must Close
 * or Dispose afterwards, which closes the reader, then the connection, then disposes the data
 * store.
 */
using System;
using System.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries
{
	/// <summary>
	/// Datareader object for PermissionType reading
	/// </summary>
	public class PermissionTypeDataReader : IDisposable
	{
		private IDbTransaction daCurrentTransaction;
		/// <summary>
		/// Transaction last read from the thread slot, kept so Initialize can tell a slot
		/// transaction, refreshed on every open, from one the caller assigned.
		/// </summary>
		private IDbTransaction m_SlotTransaction;
		private string scmdbuf;
		private bool m_Disposed;
		private bool m_Closed;
		private Vallevan.Data.DataStore dsDefault;
		private Vallevan.Data.ReadWriteConnection connDefault;
		private Vallevan.Data.ReadWriteCommand cmPermissionTypeSelect6;
		private System.Data.IDataReader PermissionTypeSelect6;

		/// <summary>
		/// Class constructor
		/// </summary>
		public PermissionTypeDataReader()
		{
		}

		/// <summary>
		/// Runs before each query, so every open gets a fresh data store and clears the disposed
		/// flag left by an earlier Dispose.
		/// </summary>
		private void init_reader()
		{
			Initialize();

			dsDefault = new Vallevan.Data.DataStore(new Vallevan.Data.ISeriesOleDbHandler(), "System.Data.OleDb", Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries.Configuration.ConnectionString, Vallevan.Data.VallevanTransaction.TransactionSlotName);
      m_Disposed = false;
			m_Closed = true;
		}

		/// <summary>
		/// Transaction property
		/// </summary>
		public IDbTransaction Transaction
		{
			get{ return daCurrentTransaction; }
			set{ daCurrentTransaction = value; }
		}

		/// <summary>
		/// Opens the data object
		/// </summary>
		/// <returns> The datareader</returns>
		///
		public IDataReader Open()
		{
			init_reader();

			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmPermissionTypeSelect6 = connDefault.GetNewCommand(@"SELECT TM1.PermissionTypeId, TM1.PermissionTypeDescription, TM1.PermissionScope FROM PermissionType TM1 ORDER BY TM1.PermissionTypeId  FOR FETCH ONLY", false);
			// Outside a transaction the configured reader behavior applies; inside one,
			// CommandBehavior.Default is used.
			PermissionTypeSelect6 = cmPermissionTypeSelect6.ExecuteReader((daCurrentTransaction == null ? Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries.Configuration.ReaderCommandBehavior : CommandBehavior.Default));
			return PermissionTypeSelect6;
		}

		/// <summary>
		/// Opens the data object with a primary key
		/// </summary>
		///
		/// <param name="permissionTypeId">The permission type id parameter</param>
		///
		/// <returns>The datareader</returns>
		///
		public IDataReader OpenByPermissionTypeId(System.Int32 permissionTypeId)
		{
			init_reader();

			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmPermissionTypeSelect6 = connDefault.GetNewCommand(@"SELECT TM1.PermissionTypeId, TM1.PermissionTypeDescription, TM1.PermissionScope FROM PermissionType TM1 WHERE TM1.PermissionTypeId = ? ORDER BY TM1.PermissionTypeId  FOR FETCH ONLY", false);
			// Adds the parameter only when the command has none, so a single parameter backs the
			// one positional ? that index 0 below binds.
			if(cmPermissionTypeSelect6.IDbCommand.Parameters.Count == 0)
			{
				cmPermissionTypeSelect6.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionTypeId", DbType.Int32));
			}

			cmPermissionTypeSelect6.SetParameter(0, permissionTypeId);
			PermissionTypeSelect6 = cmPermissionTypeSelect6.ExecuteReader((daCurrentTransaction == null ? Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries.Configuration.ReaderCommandBehavior : CommandBehavior.Default));
			return PermissionTypeSelect6;
		}

		public void Dispose()
		{
			if(!m_Disposed)
			{
				m_Disposed = true;

				try
				{
					// The reader is closed only after an open has marked it open; the m_Disposed
					// check makes repeated Close or Dispose calls do nothing until the next open.
					if(!m_Closed && PermissionTypeSelect6 != null)
					{
						m_Closed = true;
						PermissionTypeSelect6.Close();
					}
				}
				finally
				{
					// Nested finally blocks still close the connection and dispose the data store
					// when closing the reader throws.
					try
					{
						if(connDefault != null)
						{
							connDefault.Close();
						}
					}
					finally
					{
						Cleanup();
					}
				}
			}
		}

		public void Close()
		{
			Dispose();
		}

		protected void Cleanup()
		{
			if(dsDefault != null)
			{
				dsDefault.Dispose();
			}
		}

		private void Initialize()
		{
			m_Disposed = false;
			m_Closed = false;
			scmdbuf = ""; 

			// For example, if the caller set no transaction and the slot holds T1, Transaction
			// becomes T1; if the caller then assigns T2, later opens keep T2.
			if(Transaction == null || Transaction == m_SlotTransaction)
			{
				Transaction = m_SlotTransaction = (IDbTransaction) System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(Vallevan.Data.VallevanTransaction.TransactionSlotName));
			}
		}
	}
}
