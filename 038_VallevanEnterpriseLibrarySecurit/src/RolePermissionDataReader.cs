using System;
using System.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries 
{	
	/// <summary>
	/// The RolePermissionDataReader implements the RolePermissionSelect7,RolePermissionDelete2,RolePermissionDelete3
	/// commands using the iSeries OleDb databaseHandler. 
	/// </summary>
	public class RolePermissionDataReader : IDisposable
	{
		private IDbTransaction daCurrentTransaction= null;
		private IDbTransaction m_SlotTransaction;
		private string scmdbuf;
		private bool m_Disposed = false;
		private bool m_Closed = false;
		private Vallevan.Data.DataStore dsDefault;
		private Vallevan.Data.ReadWriteConnection connDefault;
		private Vallevan.Data.ReadWriteCommand cmRolePermissionSelect7;
		private IDataReader RolePermissionSelect7 = null;
		private Vallevan.Data.ReadWriteCommand cmRolePermissionDelete2;
		private Vallevan.Data.ReadWriteCommand cmRolePermissionDelete3;

		/// <summary>
		/// Constructor
		/// </summary>
		public RolePermissionDataReader() {}
		
		/// <summary>
		/// Initializes the Data access object.
		/// </summary>
		private void init_reader()
		{
			// Initialize must run before the data store is built, so the thread-slot transaction
			// is resolved and the flags are reset before any connection is taken.
			Initialize();
			this.dsDefault = new Vallevan.Data.DataStore(new Vallevan.Data.ISeriesOleDbHandler(), "System.Data.OleDb", Configuration.ConnectionString, Vallevan.Data.VallevanTransaction.TransactionSlotName);
			this.m_Disposed=false;
			// Marked closed until an Open method sets it false, so Dispose does not try to close a
			// select reader that was never opened.
			this.m_Closed=true;
		}

		/// <summary>
		/// Returns or sets the transaction associated with the data reader.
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
		/// Creates a new instance of the RolePermissionDataReader and executes the
		/// RolePermissionSelect7 command.
		/// </summary>
		/// <returns>Generic DataReader with any of database columns specified in the SELECT</returns>
		/// <example>
		/// The following example uses this method to get an IDataReader
		/// <code>
		/// 
		/// RolePermissionDataReader reader = new RolePermissionDataReader();
		/// IDataReader   dr = null;
		/// try
		/// {
		///		dr = reader.Open();
		///		while (dr.Read ())
		///		{
		///		   //... your code here
		///		}
		///	}
		///	finally 
		///	{
		///		if (reader != null) reader.Close();
		///	}
		/// </code>
		/// </example>
		public IDataReader Open()
		{
			init_reader();
			m_Closed=false;
			// Each call builds a new data store and connection, so one instance should run one
			// command at a time and be closed before the next.
			connDefault = this.dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
			// LEFT JOINs keep every RolePermission row even when the matching Role, Permission or
			// PermissionType row is missing; those columns then read as DBNull. FOR FETCH ONLY
			// marks the cursor read-only.
			cmRolePermissionSelect7 = connDefault.GetNewCommand(@"SELECT T3.PermissionTypeId, T3.VallevanObjectName, T4.PermissionScope, T4.PermissionTypeDescription, T3.PermissionName, T2.RoleName, TM1.RoleId, TM1.PermissionId FROM (((RolePermission TM1 LEFT JOIN Role T2 ON T2.RoleId = TM1.RoleId) LEFT JOIN Permission T3 ON T3.PermissionId = TM1.PermissionId) LEFT JOIN PermissionType T4 ON T4.PermissionTypeId = T3.PermissionTypeId) ORDER BY TM1.RoleId, TM1.PermissionId  FOR FETCH ONLY",false);
			// With no transaction the configured reader behavior is used, which may tie the
			// connection's lifetime to the reader; inside a transaction CommandBehavior.Default is
			// forced so closing the reader leaves the shared transactional connection open.
			RolePermissionSelect7=cmRolePermissionSelect7.ExecuteReader(this.daCurrentTransaction==null?Configuration.ReaderCommandBehavior:CommandBehavior.Default);
			return RolePermissionSelect7;
		} 
		
		/// <summary>
		/// Creates a new instance of the RolePermissionDataReader and executes the
		/// RolePermissionSelect7 command.
		/// This method takes a special argument as input and returns a generic 
		/// IDataReader object.
		/// </summary>
		/// <param name="roleId"></param>
		/// <param name="permissionId"></param>
		/// <returns>Generic DataReader with any of database columns specified in the SELECT</returns>
		/// <example>
		/// The following example uses this method to get an IDataReader
		/// <code>
		/// 
		/// RolePermissionDataReader reader = new RolePermissionDataReader();
		/// int pRoleId =...;
		/// int pPermissionId =...;
		/// IDataReader   dr = null;
		/// try
		/// {
		///		dr = reader.OpenByRoleIdPermissionId(pRoleId, pPermissionId);
		///		while (dr.Read ())
		///		{
		///		   //... your code here
		///		}
		///	}
		///	finally 
		///	{
		///		if (reader != null) reader.Close();
		///	}
		/// </code>
		/// </example>
		public IDataReader OpenByRoleIdPermissionId(int roleId, int permissionId)
		{
			init_reader();
			m_Closed=false;
			connDefault = this.dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
			cmRolePermissionSelect7 = connDefault.GetNewCommand(@"SELECT T3.PermissionTypeId, T3.VallevanObjectName, T4.PermissionScope, T4.PermissionTypeDescription, T3.PermissionName, T2.RoleName, TM1.RoleId, TM1.PermissionId FROM (((RolePermission TM1 LEFT JOIN Role T2 ON T2.RoleId = TM1.RoleId) LEFT JOIN Permission T3 ON T3.PermissionId = TM1.PermissionId) LEFT JOIN PermissionType T4 ON T4.PermissionTypeId = T3.PermissionTypeId) WHERE TM1.RoleId = ? and TM1.PermissionId = ? ORDER BY TM1.RoleId, TM1.PermissionId  FOR FETCH ONLY",false);
			// Parameters are added only when the command has none, so a command handed back
			// already prepared is not given duplicates; values are always rebound by position
			// below.
			if (cmRolePermissionSelect7.IDbCommand.Parameters.Count == 0)
			{
				cmRolePermissionSelect7.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("RoleId", DbType.Int32));
				cmRolePermissionSelect7.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("PermissionId", DbType.Int32));
			}
			// Positions must follow the order of the ? markers in the SQL: 0 is RoleId, 1 is
			// PermissionId.
			cmRolePermissionSelect7.SetParameter(0, roleId);
			cmRolePermissionSelect7.SetParameter(1, permissionId);
			RolePermissionSelect7=cmRolePermissionSelect7.ExecuteReader(this.daCurrentTransaction==null?Configuration.ReaderCommandBehavior:CommandBehavior.Default);
			return RolePermissionSelect7;
		} 
		
		
		/// <summary>
		/// Creates a new instance of the RolePermissionDataReader and executes the
		/// RolePermissionSelect7 command.
		/// This method takes a special argument as input and returns a generic 
		/// IDataReader object.
		/// </summary>
		/// <param name="permissionId"></param>
		/// <returns>Generic DataReader with any of database columns specified in the SELECT</returns>
		/// <example>
		/// The following example uses this method to get an IDataReader
		/// <code>
		/// 
		/// RolePermissionDataReader reader = new RolePermissionDataReader();
		/// int pPermissionId =...;
		/// IDataReader   dr = null;
		/// try
		/// {
		///		dr = reader.OpenByPermissionId(pPermissionId);
		///		while (dr.Read ())
		///		{
		///		   //... your code here
		///		}
		///	}
		///	finally 
		///	{
		///		if (reader != null) reader.Close();
		///	}
		/// </code>
		/// </example>
		public IDataReader OpenByPermissionId(int permissionId)
		{
			init_reader();
			m_Closed=false;
			connDefault = this.dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
			cmRolePermissionSelect7 = connDefault.GetNewCommand(@"SELECT T3.PermissionTypeId, T3.VallevanObjectName, T4.PermissionScope, T4.PermissionTypeDescription, T3.PermissionName, T2.RoleName, TM1.RoleId, TM1.PermissionId FROM (((RolePermission TM1 LEFT JOIN Role T2 ON T2.RoleId = TM1.RoleId) LEFT JOIN Permission T3 ON T3.PermissionId = TM1.PermissionId) LEFT JOIN PermissionType T4 ON T4.PermissionTypeId = T3.PermissionTypeId) WHERE TM1.PermissionId = ? ORDER BY TM1.RoleId, TM1.PermissionId  FOR FETCH ONLY",false);
			if (cmRolePermissionSelect7.IDbCommand.Parameters.Count == 0)
			{
				cmRolePermissionSelect7.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("PermissionId", DbType.Int32));
			}
			cmRolePermissionSelect7.SetParameter(0, permissionId);
			RolePermissionSelect7=cmRolePermissionSelect7.ExecuteReader(this.daCurrentTransaction==null?Configuration.ReaderCommandBehavior:CommandBehavior.Default);
			return RolePermissionSelect7;
		} 
		
		
		/// <summary>
		/// Creates a new instance of the RolePermissionDataReader and executes the
		/// RolePermissionSelect7 command.
		/// This method takes a special argument as input and returns a generic 
		/// IDataReader object.
		/// </summary>
		/// <param name="roleId"></param>
		/// <returns>Generic DataReader with any of database columns specified in the SELECT</returns>
		/// <example>
		/// The following example uses this method to get an IDataReader
		/// <code>
		/// 
		/// RolePermissionDataReader reader = new RolePermissionDataReader();
		/// int pRoleId =...;
		/// IDataReader   dr = null;
		/// try
		/// {
		///		dr = reader.OpenByRoleId(pRoleId);
		///		while (dr.Read ())
		///		{
		///		   //... your code here
		///		}
		///	}
		///	finally 
		///	{
		///		if (reader != null) reader.Close();
		///	}
		/// </code>
		/// </example>
		public IDataReader OpenByRoleId(int roleId)
		{
			init_reader();
			m_Closed=false;
			connDefault = this.dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
			cmRolePermissionSelect7 = connDefault.GetNewCommand(@"SELECT T3.PermissionTypeId, T3.VallevanObjectName, T4.PermissionScope, T4.PermissionTypeDescription, T3.PermissionName, T2.RoleName, TM1.RoleId, TM1.PermissionId FROM (((RolePermission TM1 LEFT JOIN Role T2 ON T2.RoleId = TM1.RoleId) LEFT JOIN Permission T3 ON T3.PermissionId = TM1.PermissionId) LEFT JOIN PermissionType T4 ON T4.PermissionTypeId = T3.PermissionTypeId) WHERE TM1.RoleId = ? ORDER BY TM1.RoleId, TM1.PermissionId  FOR FETCH ONLY",false);
			if (cmRolePermissionSelect7.IDbCommand.Parameters.Count == 0)
			{
				cmRolePermissionSelect7.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("RoleId", DbType.Int32));
			}
			cmRolePermissionSelect7.SetParameter(0, roleId);
			RolePermissionSelect7=cmRolePermissionSelect7.ExecuteReader(this.daCurrentTransaction==null?Configuration.ReaderCommandBehavior:CommandBehavior.Default);
			return RolePermissionSelect7;
		} 
		
		/// <summary>
		/// Creates a new instance of the RolePermissionDataReader and executes the
		/// RolePermissionDelete2 command. The command may insert, update or delete
		/// rows in the underlying database. The return value represent the number
		/// of rows affected.
		/// This method takes a special argument as input and returns an integer 
		/// value.
		/// </summary>
		/// <param name="roleId"></param>
		/// <returns>Number of rows affected </returns>
		/// <example>
		/// The following example uses this method to insert/update/delete in a table
		/// <code>
		/// 
		/// RolePermissionDataReader reader = new RolePermissionDataReader();
		/// int intRowAffected;
		/// int pRoleId =...;
		/// try
		/// {
		///		intRowAffected = reader.DeleteByRoleId(pRoleId);
		///		//... your code here
		///	}
		///	finally 
		///	{
		///		if (reader != null) reader.Close();
		///	}
		/// </code>
		/// </example>
		public int DeleteByRoleId(int roleId)
		{
			init_reader();
			int rowsaffected = 0;
			connDefault = this.dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
			// Removes every assignment of the role; returns 0 when none exist, without error.
			cmRolePermissionDelete2 = connDefault.GetNewCommand(@"DELETE FROM RolePermission  WHERE RoleId = ?",false);
			if (cmRolePermissionDelete2.IDbCommand.Parameters.Count == 0)
			{
				cmRolePermissionDelete2.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("RoleId", DbType.Int32));
			}
			cmRolePermissionDelete2.SetParameter(0, roleId);
			rowsaffected=cmRolePermissionDelete2.ExecuteStmt();
			return rowsaffected;
		} 
		
		/// <summary>
		/// Creates a new instance of the RolePermissionDataReader and executes the
		/// RolePermissionDelete3 command. The command may insert, update or delete
		/// rows in the underlying database. The return value represent the number
		/// of rows affected.
		/// This method takes a special argument as input and returns an integer 
		/// value.
		/// </summary>
		/// <param name="permissionId"></param>
		/// <returns>Number of rows affected </returns>
		/// <example>
		/// The following example uses this method to insert/update/delete in a table
		/// <code>
		/// 
		/// RolePermissionDataReader reader = new RolePermissionDataReader();
		/// int intRowAffected;
		/// int pPermissionId =...;
		/// try
		/// {
		///		intRowAffected = reader.DeleteByPermissionId(pPermissionId);
		///		//... your code here
		///	}
		///	finally 
		///	{
		///		if (reader != null) reader.Close();
		///	}
		/// </code>
		/// </example>
		public int DeleteByPermissionId(int permissionId)
		{
			init_reader();
			int rowsaffected = 0;
			connDefault = this.dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
			// Removes every assignment of the permission; returns 0 when none exist, without
			// error.
			cmRolePermissionDelete3 = connDefault.GetNewCommand(@"DELETE FROM RolePermission  WHERE PermissionId = ?",false);
			if (cmRolePermissionDelete3.IDbCommand.Parameters.Count == 0)
			{
				cmRolePermissionDelete3.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("PermissionId", DbType.Int32));
			}
			cmRolePermissionDelete3.SetParameter(0, permissionId);
			rowsaffected=cmRolePermissionDelete3.ExecuteStmt();
			return rowsaffected;
		} 
		
								
		/// <summary>
		/// Dispose the underlying database resources.
		/// </summary>
		public void Dispose()
		{
			// Dispose runs its body once; repeated Close or Dispose calls do nothing until another
			// Open or Delete call reinitializes the flags.
			if (!this.m_Disposed)
			{
				this.m_Disposed = true;
				try
				{										
					// The select reader is closed only if an Open method ran and it was not
					// already closed; after a Delete call it stays null and only the connection is
					// closed.
					if (!this.m_Closed && RolePermissionSelect7 != null)
					{
						this.m_Closed = true;
						this.RolePermissionSelect7.Close();
					}
				}
				finally
				{
					// Nested finally blocks ensure the connection is closed even if closing the
					// reader throws, and the data store is disposed even if closing the connection
					// throws.
					try
					{
						if (this.connDefault != null) this.connDefault.Close();
					}
					finally
					{
						Cleanup();
					}
				}
			
			}
		}

		/// <summary>
		/// Close the underlying database resources.
		/// </summary>
		public void Close()
		{
			Dispose();
		}
		
		/// <summary>
		/// Cleanup resources.
		/// </summary>
		protected void Cleanup()
		{
			// Releases the data store created in init_reader; runs last so the connection is
			// closed first.
			if (this.dsDefault != null) this.dsDefault.Dispose();
		}
		
		/// <summary>
		/// Initialization
		/// </summary>
		private void Initialize()
		{
			m_Disposed = false;
			m_Closed = false;
			scmdbuf= "";
			if (this.Transaction == null || this.Transaction == m_SlotTransaction)
			{	//first try to get the transaction from thread slot
				// Picks up the ambient transaction stored in the named thread data slot, so a
				// reader created without an explicit Transaction still joins work already begun on
				// this thread; an explicitly set Transaction is never replaced.
				this.Transaction = m_SlotTransaction = (System.Data.IDbTransaction)System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(Vallevan.Data.VallevanTransaction.TransactionSlotName));
			}
		}														
	}
}
