/*
 * Reads rows of the Oracle Role table through a DataStore built from the configured connection
 * string, and deletes roles by name. Each Open method and DeleteByRoleName first calls
 * init_reader, which picks up the ambient transaction from the thread's named data slot and builds
 * a new DataStore. It then takes a read-write connection bound to the current transaction and runs
 * one command. The Open methods return the live reader, so the caller reads it and then calls
 * Dispose or Close, which closes the reader, then the connection, then disposes the DataStore.
 */
using System;
using System.Data;
using System.Data.Common;

using Vallevan;
using Vallevan.Data;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle
{
	/// <summary>
	///  Non-transactional data readers
	/// </summary>
	public class RoleDataReader:IDisposable
	{
      #region Setup namespace
      /// <summary>
      /// Class level transaction member variable used for namespace management.
      /// </summary>
      IDbTransaction daCurrentTransaction;
      /// <summary>
      /// Holds the transaction last read from the thread's named slot, so Initialize can tell a
      /// slot transaction apart from one set through the Transaction property.
      /// </summary>
      IDbTransaction m_SlotTransaction;
      #endregion

      #region Non-public members
      string scmdbuf;
		private bool m_Disposed = false;
		/// <summary>
		/// True when there is no open reader to close; init_reader sets it, and the Open methods
		/// clear it after init_reader returns.
		/// </summary>
		private bool m_Closed = false;
        private DataStore dsDefault = null;
      private Vallevan.Data.ReadWriteConnection connDefault = null;

      private Vallevan.Data.ReadWriteCommand cmRoleSelect7 = null;
      private IDataReader RoleSelect7 = null;

      private Vallevan.Data.ReadWriteCommand cmRoleDelete2 = null;

      
        #endregion

		#region Constructor

		public RoleDataReader()
		{
		}
		#endregion

      #region Initialize Reader
      /// <summary>
      /// Used to initializes all the class level variables.
      /// </summary>
      private void init_reader()
      {
         
        Initialize();
        // A new DataStore is built on every call, so each Open or delete starts from fresh store
        // state, and Cleanup disposes only the latest one.
        dsDefault = new DataStore(new OracleHandler(), "System.Data.OracleClient", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
        this.m_Disposed = false;
        this.m_Closed = true;
      }
      #endregion

      #region Transaction Support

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
      #endregion


      #region Methods

      public IDataReader Open()
		{
         init_reader();
         this.m_Closed = false;

         // Get a connection pair from the DataStore.
         connDefault = this.dsDefault.GetReadWriteConnection(daCurrentTransaction);

         cmRoleSelect7 = connDefault.GetCommand("SELECT /*+ FIRST_ROWS(10) */ TM1.RoleId, TM1.RoleName, TM1.RoleDescription, TM1.RoleIsAdministrator FROM Role TM1 ORDER BY TM1.RoleId ", false);
         // The configured reader behavior applies only when no transaction is present; inside a
         // transaction CommandBehavior.Default is used instead.
         RoleSelect7 = cmRoleSelect7.ExecuteReader((daCurrentTransaction==null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default));
         return RoleSelect7;
      }

      public IDataReader OpenByRoleId(int roleId)
		{
         init_reader();
         this.m_Closed = false;

         // Get a connection pair from the DataStore.
         connDefault = this.dsDefault.GetReadWriteConnection(daCurrentTransaction);

         cmRoleSelect7 = connDefault.GetCommand("SELECT /*+ FIRST_ROWS(10) */ TM1.RoleId, TM1.RoleName, TM1.RoleDescription, TM1.RoleIsAdministrator FROM Role TM1 WHERE TM1.RoleId = :RoleId ORDER BY TM1.RoleId ", false);
         // The parameter is added only when the command has none, so SetParameter(0, ...) refers
         // to it and repeated calls don't add duplicates.
         if(cmRoleSelect7.IDbCommand.Parameters.Count == 0)
         {
            cmRoleSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId", DbType.Int32));
         }
         cmRoleSelect7.SetParameter(0, roleId);
         RoleSelect7 = cmRoleSelect7.ExecuteReader((daCurrentTransaction==null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default));
         return RoleSelect7;
      }

      public IDataReader OpenByRoleName(string roleName)
		{
         init_reader();
         this.m_Closed = false;

         // Get a connection pair from the DataStore.
         connDefault = this.dsDefault.GetReadWriteConnection(daCurrentTransaction);

         cmRoleSelect7 = connDefault.GetCommand("SELECT /*+ FIRST_ROWS(10) */ TM1.RoleId, TM1.RoleName, TM1.RoleDescription, TM1.RoleIsAdministrator FROM Role TM1 WHERE TM1.RoleName = :RoleName ORDER BY TM1.RoleId ", false);
         if(cmRoleSelect7.IDbCommand.Parameters.Count == 0)
         {
            // The RoleName parameter is an ANSI string of size 255, and the delete command
            // declares it the same way.
            cmRoleSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleName", DbType.AnsiString, 255));
         }
         cmRoleSelect7.SetParameter(0, roleName);
         RoleSelect7 = cmRoleSelect7.ExecuteReader((daCurrentTransaction==null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default));
         return RoleSelect7;
      }
      #endregion

      #region Business logic
      /// <param name="roleName">Name of the role to delete</param>
      public int DeleteByRoleName(string roleName)
      {
         init_reader();
         int ret = 0;
         connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
         cmRoleDelete2 = connDefault.GetCommand("DELETE FROM Role  WHERE RoleName = :RoleName", false);
         if(cmRoleDelete2.IDbCommand.Parameters.Count==0)
         {
           cmRoleDelete2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleName", DbType.AnsiString, 255));
         }
         cmRoleDelete2.SetParameter(0,roleName);
         // Returns the count reported by ExecuteStmt, for example 0 when no role has that name.
         ret = cmRoleDelete2.ExecuteStmt();
         return ret;
      }
      #endregion 

      #region IDisposable Implementation
      /// <summary>
      /// Close the connection to the database.
      /// </summary>
		public void Dispose()
		{
			if(!m_Disposed)
			{
				// The flag is set before any cleanup, so a second Dispose or Close does nothing
				// until init_reader resets it.
				m_Disposed = true;
				// The nested finally blocks make sure the connection is closed and Cleanup runs
				// even if closing the reader throws.
				try
				{
					// The reader is closed only after an Open method has cleared m_Closed and a
					// reader exists. DeleteByRoleName leaves m_Closed true, so this step is
					// skipped after a delete.
					if( !m_Closed )
					{
						if( (RoleSelect7!=null) )
						{
							this.m_Closed = true;
							RoleSelect7.Close();
						}
					}
				}
				finally
				{
					try
					{
                     if( connDefault!=null )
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

      /// <summary>
      /// An alias for Dispose, may be useful in some languages.
      /// </summary>
		public void Close()
		{
			Dispose();
		}

      /// <summary>
      /// Perform cleanup operations. Call this after the Dispose method has completed.
      /// </summary>
		protected void Cleanup()
		{
         if( dsDefault!=null )
         {
            dsDefault.Dispose();
         }
		}
		#endregion

      #region Named Transaction Support


      private void Initialize()
      {
         this.m_Disposed = false;
         this.m_Closed = false;
         // Function level Variables Declaration
         scmdbuf = "";
         // A transaction set explicitly through the property is kept. Otherwise both fields are
         // refreshed from the thread's named slot, for example becoming null when the slot is
         // empty.
         if ((Transaction==null || Transaction==m_SlotTransaction))
         {
            daCurrentTransaction = m_SlotTransaction = (IDbTransaction)(System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName)));
         }
      }
      #endregion
	}
}
