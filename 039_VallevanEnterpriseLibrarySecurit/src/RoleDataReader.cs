/*
 * Reads and deletes rows of the MySQL `Role` table through the Vallevan.Data layer. Each public
 * operation first calls init_reader, which runs Initialize to pick up a transaction from a named
 * thread data slot and then builds a new DataStore. It then gets a connection bound to the current
 * transaction and prepares a parameterized command. Finally it either returns the open IDataReader
 * or returns the statement's result. Callers then call Dispose or Close, which closes the last
 * reader, then the connection, then the DataStore.
 */
using System;
using System.Data;
using Vallevan.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL
{
	//=================================================================
	//	class RoleDataReader
	//=================================================================
	public class RoleDataReader : IDisposable
	{
		private IDbTransaction daCurrentTransaction = null;
		/// <summary>
		/// Remembers the transaction last taken from the thread slot, so Initialize can tell a
		/// slot-supplied transaction from one the caller assigned.
		/// </summary>
		private IDbTransaction m_SlotTransaction;
		private string scmdbuf;
		private bool m_Disposed = false;
		private bool m_Closed = false;
		private DataStore dsDefault;
		private ReadWriteConnection	connDefault;
		private ReadWriteCommand cmRoleSelect7;
		private IDataReader RoleSelect7 = null;
		private ReadWriteCommand cmRoleDelete2;

		public RoleDataReader()	{}
		private void	init_reader()
		{
			this.Initialize();
			this.dsDefault = new DataStore(new MySQLDriverHandler(),"MySQLDriverCS",Configuration.ConnectionString , VallevanTransaction.TransactionSlotName);
			this.m_Disposed = false;
			// m_Closed stays true until an Open method clears it, so Dispose only closes a reader
			// that an Open call created.
			this.m_Closed = true;
		}

		public IDbTransaction Transaction{
			get { return daCurrentTransaction; }
			set { daCurrentTransaction = value;}
		}

		public IDataReader	Open()
		{
			init_reader();
			this.m_Closed = false;

			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmRoleSelect7 = connDefault.GetCommand("SELECT TM1.`RoleId`, TM1.`RoleName`, TM1.`RoleDescription`, TM1.`RoleIsAdministrator` FROM `Role` TM1 ORDER BY TM1.`RoleId` ",false);
			// Outside a transaction the configured reader behavior applies; inside one,
			// CommandBehavior.Default is used instead.
			RoleSelect7 = cmRoleSelect7.ExecuteReader((daCurrentTransaction==null)?Configuration.ReaderCommandBehavior:CommandBehavior.Default);
		
			return RoleSelect7;
		}
        
		public IDataReader	OpenByRoleId(int roleId)
		{
			init_reader();
			this.m_Closed = false;

			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmRoleSelect7 = connDefault.GetCommand("SELECT TM1.`RoleId`, TM1.`RoleName`, TM1.`RoleDescription`, TM1.`RoleIsAdministrator` FROM `Role` TM1 WHERE TM1.`RoleId` = @RoleId ORDER BY TM1.`RoleId` ",false);
			// The parameter is added only when the command has none, so it is never added twice;
			// SetParameter(0, ...) then fills that single parameter.
			if (cmRoleSelect7.IDbCommand.Parameters.Count == 0)
				cmRoleSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleId", DbType.Int32));
			cmRoleSelect7.SetParameter(0, roleId);
			RoleSelect7 = cmRoleSelect7.ExecuteReader((daCurrentTransaction==null)?Configuration.ReaderCommandBehavior:CommandBehavior.Default);
	
			return RoleSelect7;
		}
        
		public IDataReader	OpenByRoleName(string roleName)
		{
			init_reader();
			this.m_Closed = false;

			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmRoleSelect7 = connDefault.GetCommand("SELECT TM1.`RoleId`, TM1.`RoleName`, TM1.`RoleDescription`, TM1.`RoleIsAdministrator` FROM `Role` TM1 WHERE TM1.`RoleName` = @RoleName ORDER BY TM1.`RoleId` ",false);
			if (cmRoleSelect7.IDbCommand.Parameters.Count == 0)
				cmRoleSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleName", DbType.AnsiString));
			cmRoleSelect7.SetParameter(0, roleName);
			RoleSelect7 = cmRoleSelect7.ExecuteReader((daCurrentTransaction==null)?Configuration.ReaderCommandBehavior:CommandBehavior.Default);
	
			return RoleSelect7;
		}
		        
		public int DeleteByRoleName(string roleName)
		{
			init_reader();
			int stm=0;

			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmRoleDelete2 = connDefault.GetCommand("DELETE FROM `Role`  WHERE `RoleName` = @RoleName",false);
			if (cmRoleDelete2.IDbCommand.Parameters.Count ==0)
				cmRoleDelete2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleName", DbType.AnsiString));
			cmRoleDelete2.SetParameter(0, roleName);
			// init_reader left m_Closed true here, so Dispose skips the reader and only closes the
			// connection and DataStore.
			stm = cmRoleDelete2.ExecuteStmt();

			return stm;
		}

		public void Dispose ()
		{
			if (!m_Disposed)
			{
				// Set before any closing, so a second Dispose or Close does nothing even if a
				// close below throws.
				m_Disposed = true;

				try
				{
					if (!m_Closed)
					{
						if (RoleSelect7 != null)
						{
							m_Closed = true;
							RoleSelect7.Close();
						}
					}
				}
				finally
				{  
					// The nested finally blocks ensure the connection close and Cleanup still run
					// when closing the reader throws.
					try
					{
						if (this.connDefault != null)
						{
							this.connDefault.Close();
						}
					}
					finally
					{
						Cleanup();
					}
				}
			}
		}	
		
		public void	Close()
		{
			Dispose();
		}
		
		protected void	Cleanup()
		{
			if (this.dsDefault != null)
			{
				this.dsDefault.Dispose();
			}
		}

		private void	    Initialize()
		{
			m_Disposed = false;
			m_Closed = false;
			scmdbuf = "";
			
	        // For example, on the first call Transaction is null, so both fields take the slot
	        // value. A transaction the caller assigns later differs from m_SlotTransaction and is
	        // kept. A slot-supplied one is re-read from the slot on every call.
	        if(Transaction == null || Transaction == m_SlotTransaction)
	            Transaction = m_SlotTransaction = (IDbTransaction)System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot( VallevanTransaction.TransactionSlotName));
		}
	}
}
