/*
 * Reads and deletes rows of an Oracle Permission table. Each query returns a live data reader over
 * Permission left-joined to PermissionType, ordered by PermissionId, and each delete returns the
 * count from ExecuteStmt. Each Open and Delete method first calls init_reader, which resolves the
 * transaction (taking it from a named thread data slot unless the caller set one) and builds a new
 * DataStore from configuration. The connection and reader are kept in fields so Dispose or Close
 * can release the reader, the connection and the store. A returned reader must be consumed before
 * this object is disposed.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Microsoft.Practices.EnterpriseLibrary.PolicyInjection;
using Vallevan.Caching;
using System.Threading;
using System.Data;
using Vallevan.Data;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using System.Configuration;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle
{
	public class PermissionDataReader : IDisposable
	{

		// Variables
		IDbTransaction daCurrentTransaction;
		/// <summary>
		/// The transaction last read from the thread slot; Initialize compares against it to tell a
		/// slot transaction from one the caller assigned.
		/// </summary>
		IDbTransaction m_SlotTransaction;
		string scmdbuf;
		/// <summary>
		/// Dispose guard flag, reset by every init_reader call.
		/// </summary>
		bool m_Disposed;
		/// <summary>
		/// False while a reader returned by an Open method may still be open; Dispose only closes
		/// the reader when this is false.
		/// </summary>
		bool m_Closed;

		Vallevan.Data.DataStore dsDefault;
		Vallevan.Data.ReadWriteConnection connDefault;
		Vallevan.Data.ReadWriteCommand cmPermissionSelect9;
		/// <summary>
		/// The reader most recently handed out by an Open method, closed by Dispose.
		/// </summary>
		IDataReader PermissionSelect9;
		Vallevan.Data.ReadWriteCommand cmPermissionDelete2;
		Vallevan.Data.ReadWriteCommand cmPermissionDelete3;
		Vallevan.Data.ReadWriteCommand cmPermissionDelete4;

		// Constructor
		public PermissionDataReader()
		{
		}
		
		// Initialize the Reader
		private void init_reader()
		{
			// Initialize must run first so the transaction is resolved before any connection is
			// requested.
			Initialize();
			dsDefault = new Vallevan.Data.DataStore(new Vallevan.Data.OracleHandler(), "System.Data.OracleClient", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
			m_Disposed = false;
			// Overrides the false set by Initialize. Open methods set it back to false, while
			// Delete methods leave it true, so disposing after a delete skips the reader and only
			// closes the connection and store.
			m_Closed = true;
		}

		// Transaction Property
		public IDbTransaction Transaction
		{
			get { return daCurrentTransaction; }
			set { daCurrentTransaction = value; }
		}
		////////////////////////////////////////////////////////
		// Public Methods
		////////////////////////////////////////////////////////

		/* Open */
		public IDataReader Open()
		{
			init_reader();
			// Open
			#region Open
			m_Closed = false;
			// Passing a null transaction is allowed and yields a connection outside any
			// transaction.
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmPermissionSelect9 
				= connDefault
				.GetCommand(
					@"SELECT /*+ FIRST_ROWS(10) */ " +
					  "TM1.PermissionId, TM1.PermissionName, TM1.PermissionDescription, T2.PermissionScope, TM1.VallevanObjectName, T2.PermissionTypeDescription, TM1.ApplicationId, TM1.PermissionTypeId FROM (Permission TM1 LEFT JOIN PermissionType T2 ON T2.PermissionTypeId = TM1.PermissionTypeId) ORDER BY TM1.PermissionId " 
					,false 
				);
			// Outside a transaction the configured reader behavior applies; inside one,
			// CommandBehavior.Default is used instead.
			PermissionSelect9 
				= cmPermissionSelect9
				.ExecuteReader(
					daCurrentTransaction == null
					? Configuration.ReaderCommandBehavior
					: CommandBehavior.Default
				);
			// The reader stays owned by this object; disposing it closes this reader and its
			// connection, so reading must finish first.
			return PermissionSelect9;
			#endregion
		}

		/* OpenByPermissionId */
		public IDataReader OpenByPermissionId(int permissionId)
		{
			init_reader();
			// OpenByPermissionId
			#region OpenByPermissionId
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmPermissionSelect9 
				= connDefault
				.GetCommand(
					@"SELECT /*+ FIRST_ROWS(10) */ " +
					  "TM1.PermissionId, TM1.PermissionName, TM1.PermissionDescription, T2.PermissionScope, TM1.VallevanObjectName, T2.PermissionTypeDescription, TM1.ApplicationId, TM1.PermissionTypeId FROM (Permission TM1 LEFT JOIN PermissionType T2 ON T2.PermissionTypeId = TM1.PermissionTypeId) WHERE TM1.PermissionId = :PermissionId ORDER BY TM1.PermissionId " 
					,false 
				);
			// Parameters are added only when the command has none, so a command that already
			// carries them gets no duplicates. Values are then assigned by position.
			if (cmPermissionSelect9.IDbCommand.Parameters.Count == 0)
			{
				cmPermissionSelect9.IDbCommand.Parameters.Add((object)dsDefault.GetDbParameter("PermissionId", DbType.Int32));
				
			}
			// Index 0 is the only parameter, PermissionId.
			cmPermissionSelect9.SetParameter(0, permissionId);
			
			PermissionSelect9 
				= cmPermissionSelect9
				.ExecuteReader(
					daCurrentTransaction == null
					? Configuration.ReaderCommandBehavior
					: CommandBehavior.Default
				);
			return PermissionSelect9;
			#endregion
		}
		/* OpenByPermissionTypeId */
		public IDataReader OpenByPermissionTypeId(int permissionTypeId)
		{
			init_reader();
			// OpenByPermissionTypeId
			#region OpenByPermissionTypeId
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmPermissionSelect9 
				= connDefault
				.GetCommand(
					@"SELECT /*+ FIRST_ROWS(10) */ " +
					  "TM1.PermissionId, TM1.PermissionName, TM1.PermissionDescription, T2.PermissionScope, TM1.VallevanObjectName, T2.PermissionTypeDescription, TM1.ApplicationId, TM1.PermissionTypeId FROM (Permission TM1 LEFT JOIN PermissionType T2 ON T2.PermissionTypeId = TM1.PermissionTypeId) WHERE TM1.PermissionTypeId = :PermissionTypeId ORDER BY TM1.PermissionId " 
					,false 
				);
			if (cmPermissionSelect9.IDbCommand.Parameters.Count == 0)
			{
				cmPermissionSelect9.IDbCommand.Parameters.Add((object)dsDefault.GetDbParameter("PermissionTypeId", DbType.Int32));
				
			}
			cmPermissionSelect9.SetParameter(0, permissionTypeId);
			
			PermissionSelect9 
				= cmPermissionSelect9
				.ExecuteReader(
					daCurrentTransaction == null
					? Configuration.ReaderCommandBehavior
					: CommandBehavior.Default
				);
			return PermissionSelect9;
			#endregion
		}
		/* OpenByApplicationId */
		public IDataReader OpenByApplicationId(string applicationId)
		{
			init_reader();
			// OpenByApplicationId
			#region OpenByApplicationId
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmPermissionSelect9 
				= connDefault
				.GetCommand(
					@"SELECT /*+ FIRST_ROWS(10) */ " +
					  "TM1.PermissionId, TM1.PermissionName, TM1.PermissionDescription, T2.PermissionScope, TM1.VallevanObjectName, T2.PermissionTypeDescription, TM1.ApplicationId, TM1.PermissionTypeId FROM (Permission TM1 LEFT JOIN PermissionType T2 ON T2.PermissionTypeId = TM1.PermissionTypeId) WHERE TM1.ApplicationId = :ApplicationId ORDER BY TM1.PermissionId " 
					,false 
				);
			if (cmPermissionSelect9.IDbCommand.Parameters.Count == 0)
			{
				// ApplicationId is bound as an AnsiString of size 50, the same as in the delete
				// methods.
				cmPermissionSelect9.IDbCommand.Parameters.Add((object)dsDefault.GetDbParameter("ApplicationId", DbType.AnsiString, 50));
				
			}
			cmPermissionSelect9.SetParameter(0, applicationId);
			
			PermissionSelect9 
				= cmPermissionSelect9
				.ExecuteReader(
					daCurrentTransaction == null
					? Configuration.ReaderCommandBehavior
					: CommandBehavior.Default
				);
			return PermissionSelect9;
			#endregion
		}
		/* OpenByApplicationIdPermissionName */
		public IDataReader OpenByApplicationIdPermissionName(string applicationId, string permissionName)
		{
			init_reader();
			// OpenByApplicationIdPermissionName
			#region OpenByApplicationIdPermissionName
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmPermissionSelect9 
				= connDefault
				.GetCommand(
					@"SELECT /*+ FIRST_ROWS(10) */ " +
					  "TM1.PermissionId, TM1.PermissionName, TM1.PermissionDescription, T2.PermissionScope, TM1.VallevanObjectName, T2.PermissionTypeDescription, TM1.ApplicationId, TM1.PermissionTypeId FROM (Permission TM1 LEFT JOIN PermissionType T2 ON T2.PermissionTypeId = TM1.PermissionTypeId) WHERE TM1.PermissionName = :PermissionName and TM1.ApplicationId = :ApplicationId ORDER BY TM1.PermissionId " 
					,false 
				);
			if (cmPermissionSelect9.IDbCommand.Parameters.Count == 0)
			{
				// Add order fixes the positions: PermissionName is index 0 and ApplicationId is
				// index 1. This matches the placeholder order in the WHERE clause and the
				// SetParameter calls below.
				cmPermissionSelect9.IDbCommand.Parameters.Add((object)dsDefault.GetDbParameter("PermissionName", DbType.AnsiString, 255));
				cmPermissionSelect9.IDbCommand.Parameters.Add((object)dsDefault.GetDbParameter("ApplicationId", DbType.AnsiString, 50));
				
			}
			cmPermissionSelect9.SetParameter(0, permissionName);
			cmPermissionSelect9.SetParameter(1, applicationId);
			
			PermissionSelect9 
				= cmPermissionSelect9
				.ExecuteReader(
					daCurrentTransaction == null
					? Configuration.ReaderCommandBehavior
					: CommandBehavior.Default
				);
			return PermissionSelect9;
			#endregion
		}
		/* DeleteByApplicationIdPermissionName */
		public int DeleteByApplicationIdPermissionName(string applicationId, string permissionName)
		{
			// m_Closed stays true here because no reader is created.
			init_reader();
			// DeleteByApplicationIdPermissionName
			#region DeleteByApplicationIdPermissionName
			int ret=0;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmPermissionDelete2 = connDefault
				.GetCommand(
				"DELETE FROM Permission " +
				" WHERE PermissionName = :PermissionName and ApplicationId = :ApplicationId", false);
			if (cmPermissionDelete2.IDbCommand.Parameters.Count == 0)
			{
				cmPermissionDelete2.IDbCommand.Parameters.Add((object)dsDefault.GetDbParameter("PermissionName", DbType.AnsiString, 255));
				cmPermissionDelete2.IDbCommand.Parameters.Add((object)dsDefault.GetDbParameter("ApplicationId", DbType.AnsiString, 50));
				
			}
			// Same positional order as the add calls: 0 is PermissionName, 1 is ApplicationId.
			cmPermissionDelete2.SetParameter(0, permissionName);
			cmPermissionDelete2.SetParameter(1, applicationId);
			
			// The statement runs on the resolved transaction, if any, and its result is returned
			// unchanged.
			ret = cmPermissionDelete2.ExecuteStmt();
			return ret;
			#endregion
		}
		/* DeleteByApplicationId */
		public int DeleteByApplicationId(string applicationId)
		{
			init_reader();
			// DeleteByApplicationId
			#region DeleteByApplicationId
			int ret=0;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmPermissionDelete3 = connDefault
				.GetCommand(
				"DELETE FROM Permission " +
				" WHERE ApplicationId = :ApplicationId", false);
			if (cmPermissionDelete3.IDbCommand.Parameters.Count == 0)
			{
				cmPermissionDelete3.IDbCommand.Parameters.Add((object)dsDefault.GetDbParameter("ApplicationId", DbType.AnsiString, 50));
				
			}
			cmPermissionDelete3.SetParameter(0, applicationId);
			
			ret = cmPermissionDelete3.ExecuteStmt();
			return ret;
			#endregion
		}
		/* DeleteByPermissionTypeId */
		public int DeleteByPermissionTypeId(int permissionTypeId)
		{
			init_reader();
			// DeleteByPermissionTypeId
			#region DeleteByPermissionTypeId
			int ret=0;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmPermissionDelete4 = connDefault
				.GetCommand(
				"DELETE FROM Permission " +
				" WHERE PermissionTypeId = :PermissionTypeId", false);
			if (cmPermissionDelete4.IDbCommand.Parameters.Count == 0)
			{
				cmPermissionDelete4.IDbCommand.Parameters.Add((object)dsDefault.GetDbParameter("PermissionTypeId", DbType.Int32));
				
			}
			cmPermissionDelete4.SetParameter(0, permissionTypeId);
			
			ret = cmPermissionDelete4.ExecuteStmt();
			return ret;
			#endregion
		}
		/* Dispose */
		public void Dispose() 
		{
			// Makes repeated Dispose or Close calls do nothing until init_reader resets the flag
			// on the next Open or Delete call.
			if (!m_Disposed)
			{
				m_Disposed = true;
				try
				{
					if (!m_Closed)
					{
						if (PermissionSelect9 != null)
						{
							// The flag is set before closing, so it is already true even if Close
							// throws.
							m_Closed = true;
							PermissionSelect9.Close();
							
						}
					}
				}
				finally
				{
					// The nested finally blocks close the connection even if closing the reader
					// throws, and dispose the store even if closing the connection throws.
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
		/* Close */
		public void Close()
		{
			// Close and Dispose are the same operation, so the object can be opened again
			// afterwards because init_reader resets the flags.
			Dispose();
		}
		////////////////////////////////////////////////////////
		// Private Methods
		////////////////////////////////////////////////////////
		/* Cleanup */
		protected void Cleanup() 
		{
			// Releases the DataStore built by the last init_reader call.
			if (dsDefault != null)
				dsDefault.Dispose();
		}

		/* Initialize */
		private void Initialize()
		{
			m_Disposed = false;
			m_Closed = false;
			// Only ever reset to empty here.
			scmdbuf = "";
    		// A transaction assigned by the caller is kept. The slot is re-read only when
    		// Transaction is null or still equals the value last taken from the slot. For example,
    		// if the caller assigns T1, T1 is used; if Transaction is a slot value S1 and the slot
    		// now holds S2, both fields become S2.
    		if (Transaction == null || Transaction == m_SlotTransaction)
            {
	    		// If the thread slot holds no transaction, both fields become null and the work
	    		// runs outside a transaction.
	    		Transaction = m_SlotTransaction = (IDbTransaction)Thread.GetData(
                    Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
            }
		}
	}
}
