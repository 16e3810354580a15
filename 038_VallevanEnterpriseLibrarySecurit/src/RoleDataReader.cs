/*
 * Reads and deletes rows of the Role table on a DB2 for iSeries database through the OleDb
 * provider. Every open or delete call first runs init_reader, which picks up a transaction from a
 * named thread data slot and builds a fresh DataStore. The call then takes a connection bound to
 * the current transaction and runs one SQL command. The open methods return the live IDataReader,
 * so the caller reads it and then calls Close or Dispose. That closes the reader, then the
 * connection, then disposes the DataStore.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using Vallevan.Data;
using Vallevan.EnterpriseLibrary.Security;
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries
{
	public class RoleDataReader : IDisposable
	{
		private IDbTransaction daCurrentTransaction;
		/// <summary>
		/// Holds the transaction last taken from the thread slot, so Initialize can tell it apart
		/// from one set explicitly through Transaction.
		/// </summary>
		private IDbTransaction m_SlotTransaction;

		private string scmdbuf;

		private bool m_Disposed;
		private bool m_Closed;

		private DataStore dsDefault;
		private ReadWriteConnection connDefault;

		private ReadWriteCommand cmRoleSelect8;
		private IDataReader RoleSelect8;
		private ReadWriteCommand cmRoleDelete2;

		
		
		public RoleDataReader()
		{
		}

		private void init_reader()
		{
			Initialize();
			// Beginning of user code section: RolePersister.RoleDataReader.init_reader
			
			dsDefault = new DataStore(new ISeriesOleDbHandler(), 
				"System.Data.OleDb", Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries.Configuration.ConnectionString, 
				VallevanTransaction.TransactionSlotName);
			// End of user code
			m_Disposed = false;
			// Initialize cleared this flag and it is set back here; the open methods clear it
			// again. DeleteByRoleName leaves it set, so Dispose does not try to close a reader
			// there.
			m_Closed = true;
		}

		public IDbTransaction Transaction
		{
			set { daCurrentTransaction = value; }
			get { return daCurrentTransaction; }
		}

		public IDataReader Open()
		{
			init_reader();
			// Beginning of user code section: RolePersister.RoleDataReader.open
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
cmRoleSelect8 = connDefault.GetNewCommand("SELECT TM1.RoleId, TM1.RoleName, TM1.RoleDescription, TM1.RoleIsAdministrator FROM Role TM1 ORDER BY TM1.RoleId  FOR FETCH ONLY", false);
// Without a transaction the configured ReaderCommandBehavior is used; inside a transaction
// CommandBehavior.Default is used.
RoleSelect8 = cmRoleSelect8.ExecuteReader(daCurrentTransaction == null ? Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries.Configuration.ReaderCommandBehavior : CommandBehavior.Default);
return RoleSelect8;
			// End of user code
		}

		public IDataReader OpenByRoleId(int roleId)
		{
			init_reader();
			// Beginning of user code section: RolePersister.RoleDataReader.openByroleId
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmRoleSelect8 = connDefault.GetNewCommand(
				"SELECT TM1.RoleId, TM1.RoleName, TM1.RoleDescription, TM1.RoleIsAdministrator FROM Role TM1 WHERE TM1.RoleId = ? ORDER BY TM1.RoleId  FOR FETCH ONLY", false);
// The parameter is added only when the command has none; SetParameter(0, …) then fills the single
// ? marker.
if (cmRoleSelect8.IDbCommand.Parameters.Count == 0)
{
	cmRoleSelect8.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId", DbType.Int32));
}
cmRoleSelect8.SetParameter(0, roleId);
RoleSelect8 = cmRoleSelect8.ExecuteReader(daCurrentTransaction == null ? Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries.Configuration.ReaderCommandBehavior : CommandBehavior.Default);
return RoleSelect8;
			// End of user code
		}

		public IDataReader OpenByRoleName(string roleName)
		{
			init_reader();
			// Beginning of user code section: RolePersister.RoleDataReader.openByroleName
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmRoleSelect8 = connDefault.GetNewCommand(
				"SELECT TM1.RoleId, TM1.RoleName, TM1.RoleDescription, TM1.RoleIsAdministrator FROM Role TM1 WHERE TM1.RoleName = ? ORDER BY TM1.RoleId  FOR FETCH ONLY", false);
if (cmRoleSelect8.IDbCommand.Parameters.Count == 0)
{
	cmRoleSelect8.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleName", DbType.AnsiString, 255));
}
cmRoleSelect8.SetParameter(0, roleName);
RoleSelect8 = cmRoleSelect8.ExecuteReader(daCurrentTransaction == null ? Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries.Configuration.ReaderCommandBehavior : CommandBehavior.Default);
return RoleSelect8;
			// End of user code
		}

		/// <summary>
		/// Returns the count reported by ExecuteStmt for rows with this name; the caller must still
		/// call Dispose to close the connection and DataStore.
		/// </summary>
		public int DeleteByRoleName(string roleName)
		{
			init_reader();
			// Beginning of user code section: RolePersister.RoleDataReader.deleteByroleName
			int n = 0;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmRoleDelete2 = connDefault.GetNewCommand("DELETE FROM Role  WHERE RoleName = ?", false);
if (cmRoleDelete2.IDbCommand.Parameters.Count == 0)
{
	cmRoleDelete2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleName", DbType.AnsiString, 255));
}
cmRoleDelete2.SetParameter(0, roleName);
n = cmRoleDelete2.ExecuteStmt();
			return n;
			// End of user code
		}

		public void Dispose()
		{
			// m_Disposed makes repeated Dispose or Close calls do nothing after the first.
			if (!m_Disposed)
			{
				m_Disposed = true;
				try
				{
					if (!m_Closed)
					{
						if (RoleSelect8 != null)
						{
							m_Closed = true;
							RoleSelect8.Close();
						}
					}
				}
				finally
				{
					// The nested finally blocks ensure the connection is closed and Cleanup runs
					// even if closing the reader or connection throws.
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
			m_Disposed = false;
			m_Closed = false;

			// Beginning of user code section: RolePersister.RoleDataReader.init_Properties
			scmdbuf = "";

			// The slot transaction is used when none is set, or when the current one came from the
			// slot itself. For example, if Transaction was set to T1 and the slot holds T2, T1 is
			// kept. If Transaction is null, it becomes T2.
			if (Transaction == null || Transaction == m_SlotTransaction)
			{
				Transaction = m_SlotTransaction = (IDbTransaction)(System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName)));
			}
			// End of user code
		}
	}

}
