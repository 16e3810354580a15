/*
 * Reads and deletes rows of the Permission table through a MySQL DataStore, and joins each
 * Permission row to its PermissionType row to add scope and type description. Every public Open
 * and Delete method first calls init_reader, which releases what an earlier call left behind,
 * picks up the thread's slot transaction and builds a new DataStore. The method then gets a
 * connection bound to Transaction, builds a parameterized command and runs it. Open methods return
 * a live IDataReader that still depends on this object's connection, so the caller reads it and
 * then calls Close or Dispose.
 */
using System;
using Vallevan.Data;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Configuration = Vallevan.EnterpriseLibrary.Security.Configuration;
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL
{
	#region Permission
    /// <summary>
    /// One instance can be reused for many calls, but it holds at most one open reader at a time,
    /// because each new call tears down the state of the previous one.
    /// </summary>
    public class PermissionDataReader : IDisposable
    {
        #region private variables
		/// <summary>
		/// Backing field for Transaction. Null means no explicit transaction, and Initialize then
		/// fills it from the thread's named data slot.
		/// </summary>
		private System.Data.IDbTransaction daCurrentTransaction = null;
		/// <summary>
		/// Holds the transaction last read from the thread slot. Initialize compares Transaction
		/// with it, so a transaction the caller set to some other value is kept, while one copied
		/// from the slot is refreshed.
		/// </summary>
		private System.Data.IDbTransaction m_SlotTransaction;
		private String scmdbuf;
		/// <summary>
		/// Stops the body of Dispose from running twice. Initialize clears it again on the next
		/// call.
		/// </summary>
		private bool m_Disposed; 
		/// <summary>
		/// Tells Dispose whether a reader is still open and must be closed. It is false only after
		/// an Open method has run.
		/// </summary>
		private bool m_Closed;
		private DataStore dsDefault;
		private ReadWriteConnection connDefault;
		private ReadWriteCommand cmPermissionSelect9;
		/// <summary>
		/// The same reader object is returned to the caller and closed later by Dispose, so the
		/// caller must not keep using it after Close.
		/// </summary>
		private System.Data.IDataReader PermissionSelect9;
		private ReadWriteCommand cmPermissionDelete2;
		private ReadWriteCommand cmPermissionDelete3;
		private ReadWriteCommand cmPermissionDelete4;
        #endregion

        #region Constructors and Destructors
		private void init_reader()
		{
			// Dispose does anything here only if the previous call has not been disposed yet. In
			// that case it closes that call's open reader, its connection and its data store
			// before a new one replaces them.
			if (this.dsDefault != null)
			{
				this.Dispose();
			}
			Initialize();
			// Each call gets a fresh DataStore built from the MySQL handler, the configured
			// connection string and the transaction slot name.
			dsDefault = new DataStore(((Vallevan.Data.IDbmsHandler) (new Vallevan.Data.MySQLDriverHandler())), "MySQLDriverCS", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
			this.m_Disposed = false;
			// Stays true until an Open method sets it to false. Delete methods leave it true, so
			// Dispose does not try to close a reader they never opened.
			this.m_Closed = true;
		}

         #endregion
		#region	 Construction Methods
	    /// <summary>
	    /// Get/Set DB Transaction.
	    /// </summary>
	    public IDbTransaction Transaction
	    {
	        get
	        {
				return daCurrentTransaction;
	        }
	        set
	        {
				// Affects only later calls. Initialize may still overwrite the value when it is
				// null or equal to the last slot transaction.
				daCurrentTransaction = value;
	        }
	    }
         
        #endregion
		
        #region	 OpenByXXX Methods
        /// <summary>
        /// This method is used to open a generic PermissionSelect9 DataReader.
        /// </summary>
		public IDataReader Open()
		{
			this.init_reader();
			this.m_Closed = false;
			this.connDefault = this.dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
			this.cmPermissionSelect9 = this.connDefault.GetCommand(
			@"SELECT TM1.`PermissionId`, TM1.`PermissionName`, TM1.`PermissionDescription`, T2.`PermissionScope`, TM1.`VallevanObjectName`, T2.`PermissionTypeDescription`, TM1.`ApplicationId`, TM1.`PermissionTypeId` FROM (`Permission` TM1 LEFT JOIN `PermissionType` T2 ON T2.`PermissionTypeId` = TM1.`PermissionTypeId`) ORDER BY TM1.`PermissionId` "
			, false);
			// Inside a transaction, 0 (CommandBehavior.Default) is passed instead of
			// Configuration.ReaderCommandBehavior, so the configured behavior applies only to
			// reads outside a transaction.
			this.PermissionSelect9 = this.cmPermissionSelect9.ExecuteReader((this.daCurrentTransaction != null) ? 0 : Configuration.ReaderCommandBehavior);
			return PermissionSelect9;
		}	
		
        /// <summary>
        /// This method is used to open a select9 by PermissionIdDataReader.
        /// </summary>
		public IDataReader OpenByPermissionId(int permissionId)
		{
			this.init_reader();
			this.m_Closed = false;
			this.connDefault = this.dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
			this.cmPermissionSelect9 = this.connDefault.GetCommand(
			@"SELECT TM1.`PermissionId`, TM1.`PermissionName`, TM1.`PermissionDescription`, T2.`PermissionScope`, TM1.`VallevanObjectName`, T2.`PermissionTypeDescription`, TM1.`ApplicationId`, TM1.`PermissionTypeId` FROM (`Permission` TM1 LEFT JOIN `PermissionType` T2 ON T2.`PermissionTypeId` = TM1.`PermissionTypeId`) WHERE TM1.`PermissionId` = @PermissionId ORDER BY TM1.`PermissionId` "
			, false);
			// The parameter is added only if the command has none yet, so a command that already
			// carries it does not get a duplicate. The value is then set by position 0.
			if (this.cmPermissionSelect9.IDbCommand.Parameters.Count == 0) 
			{ 
				this.cmPermissionSelect9.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("@PermissionId", System.Data.DbType.Int32));
			}
			this.cmPermissionSelect9.SetParameter(0, permissionId);
			this.PermissionSelect9 = this.cmPermissionSelect9.ExecuteReader((this.daCurrentTransaction != null) ? 0 : Configuration.ReaderCommandBehavior);
			return PermissionSelect9;
		}	
		
        /// <summary>
        /// This method is used to open a select9 by PermissionTypeIdDataReader.
        /// </summary>
		public IDataReader OpenByPermissionTypeId(int permissionTypeId)
		{
			this.init_reader();
			this.m_Closed = false;
			this.connDefault = this.dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
			this.cmPermissionSelect9 = this.connDefault.GetCommand(
			@"SELECT TM1.`PermissionId`, TM1.`PermissionName`, TM1.`PermissionDescription`, T2.`PermissionScope`, TM1.`VallevanObjectName`, T2.`PermissionTypeDescription`, TM1.`ApplicationId`, TM1.`PermissionTypeId` FROM (`Permission` TM1 LEFT JOIN `PermissionType` T2 ON T2.`PermissionTypeId` = TM1.`PermissionTypeId`) WHERE TM1.`PermissionTypeId` = @PermissionTypeId ORDER BY TM1.`PermissionId` "
			, false);
			if (this.cmPermissionSelect9.IDbCommand.Parameters.Count == 0) 
			{ 
				// Uses the same guard as OpenByPermissionId. Position 0 is the only parameter,
				// matching @PermissionTypeId in the SQL.
				this.cmPermissionSelect9.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("@PermissionTypeId", System.Data.DbType.Int32));
			}
			this.cmPermissionSelect9.SetParameter(0, permissionTypeId);
			this.PermissionSelect9 = this.cmPermissionSelect9.ExecuteReader((this.daCurrentTransaction != null) ? 0 : Configuration.ReaderCommandBehavior);
			return PermissionSelect9;
		}	
		
        /// <summary>
        /// This method is used to open a select9 by ApplicationIdDataReader.
        /// </summary>
		public IDataReader OpenByApplicationId(string applicationId)
		{
			this.init_reader();
			this.m_Closed = false;
			this.connDefault = this.dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
			this.cmPermissionSelect9 = this.connDefault.GetCommand(
			@"SELECT TM1.`PermissionId`, TM1.`PermissionName`, TM1.`PermissionDescription`, T2.`PermissionScope`, TM1.`VallevanObjectName`, T2.`PermissionTypeDescription`, TM1.`ApplicationId`, TM1.`PermissionTypeId` FROM (`Permission` TM1 LEFT JOIN `PermissionType` T2 ON T2.`PermissionTypeId` = TM1.`PermissionTypeId`) WHERE TM1.`ApplicationId` = @ApplicationId ORDER BY TM1.`PermissionId` "
			, false);
			if (this.cmPermissionSelect9.IDbCommand.Parameters.Count == 0) 
			{ 
				// ApplicationId is a string key and is bound as AnsiString, unlike the Int32 ids.
				this.cmPermissionSelect9.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("@ApplicationId", System.Data.DbType.AnsiString));
			}
			this.cmPermissionSelect9.SetParameter(0, applicationId);
			this.PermissionSelect9 = this.cmPermissionSelect9.ExecuteReader((this.daCurrentTransaction != null) ? 0 : Configuration.ReaderCommandBehavior);
			return PermissionSelect9;
		}	
		
        /// <summary>
        /// This method is used to open a select9 by ApplicationIdPermissionNameDataReader.
        /// </summary>
		public IDataReader OpenByApplicationIdPermissionName(string applicationId, string permissionName)
		{
			this.init_reader();
			this.m_Closed = false;
			this.connDefault = this.dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
			this.cmPermissionSelect9 = this.connDefault.GetCommand(
			@"SELECT TM1.`PermissionId`, TM1.`PermissionName`, TM1.`PermissionDescription`, T2.`PermissionScope`, TM1.`VallevanObjectName`, T2.`PermissionTypeDescription`, TM1.`ApplicationId`, TM1.`PermissionTypeId` FROM (`Permission` TM1 LEFT JOIN `PermissionType` T2 ON T2.`PermissionTypeId` = TM1.`PermissionTypeId`) WHERE TM1.`PermissionName` = @PermissionName and TM1.`ApplicationId` = @ApplicationId ORDER BY TM1.`PermissionId` "
			, false);
			if (this.cmPermissionSelect9.IDbCommand.Parameters.Count == 0) 
			{ 
				// Parameters are added in the order they appear in the SQL, PermissionName first.
				// The method takes applicationId first, so position 0 gets permissionName and
				// position 1 gets applicationId.
				this.cmPermissionSelect9.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("@PermissionName", System.Data.DbType.AnsiString));
				this.cmPermissionSelect9.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("@ApplicationId", System.Data.DbType.AnsiString));
			}
			// The values must follow the order the parameters were added. Swapping them would
			// compare the name against ApplicationId and the application against PermissionName.
			this.cmPermissionSelect9.SetParameter(0, permissionName);
			this.cmPermissionSelect9.SetParameter(1, applicationId);
			this.PermissionSelect9 = this.cmPermissionSelect9.ExecuteReader((this.daCurrentTransaction != null) ? 0 : Configuration.ReaderCommandBehavior);
			return PermissionSelect9;
		}	
        #endregion
		
        #region	 DeleteByXXX Methods
        /// <summary>
        /// This method is used to delete rows from 
        ///	Permission by application id and permission name.
        /// Returns the result of the delete statement.
        /// </summary>
        public int DeleteByApplicationIdPermissionName(string applicationId, string permissionName)
		{
			// init_reader also runs before deletes. A reader still open from an earlier Open on
			// this object is closed at this point.
			this.init_reader(); 
			int iRetVal = 0;
			this.connDefault = this.dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
			this.cmPermissionDelete2 = this.connDefault.GetCommand("DELETE FROM `Permission` " + 
				" WHERE `PermissionName` = @PermissionName and `ApplicationId` = @ApplicationId", false);
			if (this.cmPermissionDelete2.IDbCommand.Parameters.Count == 0) 
			{ 
				// As in OpenByApplicationIdPermissionName, PermissionName is position 0 and
				// ApplicationId is position 1, matching the WHERE clause order.
				this.cmPermissionDelete2.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("@PermissionName", System.Data.DbType.AnsiString));
				this.cmPermissionDelete2.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("@ApplicationId", System.Data.DbType.AnsiString));
			}
			this.cmPermissionDelete2.SetParameter(0, permissionName);
			this.cmPermissionDelete2.SetParameter(1, applicationId);
			// The value of ExecuteStmt is passed back unchanged. The method does not check it.
			iRetVal = this.cmPermissionDelete2.ExecuteStmt();
			return iRetVal;
		}	

        /// <summary>
        /// This method is used to delete rows from 
        ///	Permission by application id.
        /// Returns the result of the delete statement.
        /// </summary>
        public int DeleteByApplicationId(string applicationId)
		{
			this.init_reader(); 
			int iRetVal = 0;
			this.connDefault = this.dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
			this.cmPermissionDelete3 = this.connDefault.GetCommand("DELETE FROM `Permission` " + 
				" WHERE `ApplicationId` = @ApplicationId", false);
			if (this.cmPermissionDelete3.IDbCommand.Parameters.Count == 0) 
			{ 
				// With no other filter, every Permission row for the given application is removed.
				this.cmPermissionDelete3.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("@ApplicationId", System.Data.DbType.AnsiString));
			}
			this.cmPermissionDelete3.SetParameter(0, applicationId);
			iRetVal = this.cmPermissionDelete3.ExecuteStmt();
			return iRetVal;
		}	

        /// <summary>
        /// This method is used to delete rows from 
        ///	Permission by permission type id.
        /// Returns the result of the delete statement.
        /// </summary>
        public int DeleteByPermissionTypeId(int permissionTypeId)
		{
			this.init_reader(); 
			int iRetVal = 0;
			this.connDefault = this.dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
			this.cmPermissionDelete4 = this.connDefault.GetCommand("DELETE FROM `Permission` " + 
				" WHERE `PermissionTypeId` = @PermissionTypeId", false);
			if (this.cmPermissionDelete4.IDbCommand.Parameters.Count == 0) 
			{ 
				// Deletes every Permission row of the given type. Rows in PermissionType are not
				// touched.
				this.cmPermissionDelete4.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("@PermissionTypeId", System.Data.DbType.Int32));
			}
			this.cmPermissionDelete4.SetParameter(0, permissionTypeId);
			iRetVal = this.cmPermissionDelete4.ExecuteStmt();
			return iRetVal;
		}	
        #endregion
        #region IDisposable Members

        /// <summary>
        /// Close Reader and dispose all command and connection objects
        /// </summary>
        public void Dispose()
        {
            // The flag is set before any closing, so a second Dispose or Close call does nothing
            // until init_reader starts a new cycle.
            if(!m_Disposed)
            {
                this.m_Disposed = true;
                try
                {
                    // The reader is closed only if an Open method ran. m_Closed is set first, so a
                    // failing Close is not retried.
                    if(!m_Closed && this.PermissionSelect9 != null)
                    {
                        this.m_Closed = true;
                                
                        this.PermissionSelect9.Close();
                                
                    }
                }
                finally{
                    // The nested finally blocks keep the order reader, then connection, then data
                    // store. If closing the reader throws, the connection is still closed. If
                    // closing the connection throws, Cleanup still runs.
                    try{
                        if (connDefault != null)
                        {
                            ((Connection)connDefault).Close();
                        }
                        }
                    finally{
                        Cleanup();
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Close Reader and dispose all command and connection objects
        /// </summary>
        public void Close()
        {
            // Close and Dispose do the same thing. The object can still be used afterwards,
            // because the next Open or Delete call starts it again.
            this.Dispose();
        }

		#region Cleanup Routine
		/// <summary>
		/// Cleanup is used to dispose of the datastore
		/// </summary>
		protected void Cleanup()
		{
			// dsDefault is not set back to null, so init_reader later still sees it. Its Dispose
			// call then does nothing, because m_Disposed is already true.
			if (this.dsDefault != null)
			{
				this.dsDefault.Dispose();
			}
		}
		#endregion

        private void Initialize()
        {
            this.m_Disposed = false;
            this.m_Closed = false;
			scmdbuf = "";
			// Example: with Transaction null, the slot value is copied in, and that value may
			// itself be null. With Transaction equal to the earlier slot value, it is refreshed
			// from the slot. A transaction set by the caller that differs from the slot value is
			// left unchanged.
			if (this.Transaction == null || this.Transaction == m_SlotTransaction)
			{
				// Both fields take the slot value, so on the next call the equality test can tell
				// whether the slot value or a caller's value is in Transaction.
				this.Transaction = m_SlotTransaction = (System.Data.IDbTransaction) System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(Vallevan.Data.VallevanTransaction.TransactionSlotName));
			}
	    }
    }
	#endregion
}
