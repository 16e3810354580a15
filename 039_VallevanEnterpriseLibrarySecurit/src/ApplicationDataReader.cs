/*
 * Reads rows of the Application table (id and description, ordered by id) through the
 * Vallevan.Data layer and hands the caller a live data reader. Each Open call first rebuilds the
 * data store and picks up an ambient transaction from a thread-named data slot, then gets a
 * connection bound to that transaction and runs the query. The caller owns the returned reader but
 * must call Dispose or Close on this object, which closes the reader, the connection and the data
 * store in that order.
 */
using System.Data;
using System.Threading;
using Vallevan.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL
{
    public class ApplicationDataReader : System.IDisposable
    {
        #region Declarations

        /// <summary>
        /// Transaction the connection and commands run under; null means the query runs outside a
        /// transaction.
        /// </summary>
        private System.Data.IDbTransaction daCurrentTransaction = null;
        /// <summary>
        /// Transaction last read from the thread slot, kept so a slot-supplied value can be told
        /// apart from one the caller set.
        /// </summary>
        private System.Data.IDbTransaction m_SlotTransaction;
        private System.String scmdbuf;
        private bool m_Disposed;
        private bool m_Closed;
        private Vallevan.Data.DataStore dsDefault;
        private Vallevan.Data.ReadWriteConnection connDefault;
        private Vallevan.Data.ReadWriteCommand cmApplicationSelect5;
        private System.Data.IDataReader ApplicationSelect5;

        #endregion



        #region Constructors
        public ApplicationDataReader()
        {}
        #endregion

        #region Initialization
        private void init_reader()
        {
            Initialize();
            dsDefault = new Vallevan.Data.DataStore(new Vallevan.Data.MySQLDriverHandler(), "MySQLDriverCS", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
            m_Disposed = false;
            m_Closed = true;
            return;
        }
        #endregion

        #region Transaction

        /// <summary>
        /// Must be set before Open to affect the query, since Open binds the connection to this
        /// value.
        /// </summary>
        public System.Data.IDbTransaction Transaction
        {
            set
            {
                daCurrentTransaction = value;
                return;
            }
            get
            {
                return daCurrentTransaction;
            }
        }
        #endregion

        #region Open Methods

        /// <summary>
        /// Returns every application row; the reader stays open until this object is disposed.
        /// </summary>
        public System.Data.IDataReader Open()
        {
            init_reader();
            m_Closed = false;
            connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
            cmApplicationSelect5 = (Vallevan.Data.ReadWriteCommand)connDefault.GetCommand("SELECT TM1.`ApplicationId`, TM1.`ApplicationDescription` FROM `Application` TM1 ORDER BY TM1.`ApplicationId` " , false);
            // Without a transaction the configured reader behavior is used; inside one, Default is
            // used.
            ApplicationSelect5 = cmApplicationSelect5.ExecuteReader((daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default));
            return ApplicationSelect5;
        }
        /// <summary>
        /// Returns the rows whose ApplicationId equals the given value, passed as an AnsiString
        /// parameter rather than spliced into the SQL.
        /// </summary>
        public System.Data.IDataReader OpenByApplicationId(System.String applicationId)
        {
            init_reader();
            m_Closed = false;
            connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
            cmApplicationSelect5 = (Vallevan.Data.ReadWriteCommand)connDefault.GetCommand("SELECT TM1.`ApplicationId`, TM1.`ApplicationDescription` FROM `Application` TM1 WHERE TM1.`ApplicationId` = @ApplicationId ORDER BY TM1.`ApplicationId` " , false);
            // The parameter is added only when the command has none, then filled by position 0 on
            // the next line.
            if (cmApplicationSelect5.IDbCommand.Parameters.Count == 0) cmApplicationSelect5.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@ApplicationId", System.Data.DbType.AnsiString));
            cmApplicationSelect5.SetParameter(0, applicationId);
            ApplicationSelect5 = cmApplicationSelect5.ExecuteReader((daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default));
            return ApplicationSelect5;
        }
        #endregion

        #region Disposer
        /// <summary>
        /// Runs once; the nested finally blocks close the connection and dispose the data store
        /// even if closing the reader throws.
        /// </summary>
        public void Dispose() 
        {
            if (!m_Disposed) 
            {
                m_Disposed = true;

                try 
                {
                    if (!m_Closed && ApplicationSelect5 != null) 
                    {
                        m_Closed = true;
                        ApplicationSelect5.Close();
                    }
                } 
                finally //For Connections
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
        #endregion

        #region Close
        /// <summary>
        /// Same as Dispose.
        /// </summary>
        public void Close()
        {
            Dispose();
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Disposes the data store created by the last Open.
        /// </summary>
        protected void Cleanup()
        {
            if (dsDefault != null) dsDefault.Dispose();
            return;
        }
        #endregion

        #region Initializer
        private void Initialize()
        {
            m_Disposed = false;
            m_Closed = false;
            scmdbuf = "";
            // A transaction the caller set that differs from the slot value is kept; otherwise the
            // current thread slot value replaces it.
            if (Transaction==null || Transaction==m_SlotTransaction)
                Transaction = m_SlotTransaction = (System.Data.IDbTransaction)Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
            
            return;
        }
        #endregion
    }
}
