namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.SqlServer
{
	using System;
	using System.Data;
	using System.Threading;
	using Vallevan.Data;
	using DataSets = Vallevan.EnterpriseLibrary.Security.Database.DataSets;


    /// <summary>
    /// A reader class that abstract away all of the functionality 
    /// required to execute select oriented stored procedures.
    /// </summary>

    public class PermissionTypeDataReader : IDisposable
    {
        private IDbTransaction daCurrentTransaction;
        private IDbTransaction m_SlotTransaction;
        private string scmdbuf = "";
        private bool m_Disposed = false;
        private bool m_Closed = false;
        private DataStore dsDefault;
        private ReadWriteConnection connDefault;
        private ReadWriteCommand cmPermissionTypeSelect5;
        private IDataReader PermissionTypeSelect5;
        /// <summary>
        /// Open or OpenByPermissionTypeId must run before Dispose.
        /// </summary>
        public PermissionTypeDataReader()
		{
			
		}

        /// <summary>
        /// Each Open call builds a new DataStore, so one instance should be opened only once per
        /// Dispose, or the earlier store and connection are never released.
        /// </summary>
        private void init_reader()
        {
            Initialize();
            dsDefault = new DataStore(new Vallevan.Data.SqlServer2005Handler(), "System.Data.SqlClient", Configuration.ConnectionString, Vallevan.Data.VallevanTransaction.TransactionSlotName);
            m_Disposed = false;
            m_Closed = true;
        }
        // <summary>
        // The <see cref="IDbTransaction">Transaction</see> to associate this reader with.
        // </summary>
        public IDbTransaction Transaction
        {
            get { return daCurrentTransaction; }
            set { daCurrentTransaction = value; }
        }

        // <summary>
        // Executes a database command that returns all of the 
        // information for the PermissionType table
        // </summary>
        // <returns>An <see cref="IDataReader">IDataReader</see> object.</returns>
        public IDataReader Open()
        {
            init_reader();
            m_Closed = false;
            connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
            // NOLOCK reads without shared locks, so rows from uncommitted transactions may be
            // returned.
            cmPermissionTypeSelect5 = (ReadWriteCommand)connDefault.GetCommand("SELECT TM1.[PermissionTypeId], TM1.[PermissionTypeDescription], " + "TM1.[PermissionScope] " + "FROM [PermissionType] TM1 " + "WITH (NOLOCK) " + "ORDER BY TM1.[PermissionTypeId] ", false);
            // With no transaction, the configured reader behavior applies; inside a transaction
            // Default is used so closing the reader does not close a connection the transaction
            // still needs.
            PermissionTypeSelect5 = (IDataReader)(cmPermissionTypeSelect5.ExecuteReader((Transaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default))); return PermissionTypeSelect5;
        }

        // <summary>
        // Executes a database command that returns all of 
        // the information for the PermissionType table by PermissionTypeId
        // </summary>
        // <param name="permissionTypeId">The PermissionTypeId value to filter by.</param>
        // <returns>An <see cref="IDataReader">IDataReader</see> object.</returns>
        public IDataReader OpenByPermissionTypeId(Int32 permissionTypeId)
        {
            init_reader();
            m_Closed = false;
            connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
            cmPermissionTypeSelect5 = (ReadWriteCommand)connDefault.GetCommand("SELECT TM1.[PermissionTypeId], TM1.[PermissionTypeDescription], " + "TM1.[PermissionScope] " + "FROM [PermissionType] TM1 " + "WITH (NOLOCK) " + "WHERE TM1.[PermissionTypeId] = @PermissionTypeId " + "ORDER BY TM1.[PermissionTypeId] ", false);
            // Adds the parameter only when the command has none, so a command object handed back
            // with @PermissionTypeId already present is not given a duplicate; SetParameter(0)
            // relies on it being the first parameter.
            if (cmPermissionTypeSelect5.IDbCommand.Parameters.Count == 0)
                cmPermissionTypeSelect5.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionTypeId", DbType.Int32));
            cmPermissionTypeSelect5.SetParameter(0, permissionTypeId);
            PermissionTypeSelect5 = (IDataReader)(cmPermissionTypeSelect5.ExecuteReader((Transaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default))); return PermissionTypeSelect5;
        }
        // <summary>
        // Closes all used resources (performs cleanup).
        // </summary>
        public void Dispose()
        {
            // The flag makes repeated Dispose or Close calls do nothing after the first.
            if (!m_Disposed)
            {
                m_Disposed = true;
                try
                {
                    // Only an opened reader is closed; Dispose before Open or after Close skips
                    // this step.
                    if (!m_Closed && PermissionTypeSelect5 != null)
                    {
                        m_Closed = true;
                        PermissionTypeSelect5.Close();
                    }
                }
                finally
                {
                    // Nested finally blocks ensure the connection and data store are still
                    // released if closing the reader throws.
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

        // <summary>
        // Closes the reader and releases all used resources.
        // </summary>

        public void Close()
        {
             Dispose();
        }

        // <summary>
        //  Performs additional custom processes when releasing unmanaged resources
        // </summary>
        protected void Cleanup()
        {
            if (dsDefault != null) dsDefault.Dispose();
        }


        private void Initialize()
        {
            m_Disposed = false;
            m_Closed = false;
            scmdbuf = "";
            if ((Transaction == null || Transaction == m_SlotTransaction))
            {
                // Joins a transaction already stored in the thread's named data slot, so this
                // reader sees uncommitted rows of that work; an explicitly set Transaction takes
                // precedence.
                Transaction = m_SlotTransaction = (IDbTransaction)Thread.GetData(Thread.GetNamedDataSlot(Vallevan.Data.VallevanTransaction.TransactionSlotName));
            }
        }
    }
}
