/*
 * Reads rows of the Application table (id and description) through a DataStore, either all of them
 * or those matching one id, ordered by id. Each Open call first runs init_reader, which takes a
 * transaction from a thread-local named data slot when none is set and builds a new DataStore. It
 * then gets a connection bound to that transaction, runs the query and hands back the live reader.
 * The caller must Dispose or Close this object, which closes the reader, then the connection, then
 * disposes the DataStore.
 */
#pragma warning disable 1591
#pragma warning disable 1573
#region Using Directives...

using System;
using System.Data;
using Vallevan.Data;

#endregion
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.SqlServer
{
    public class ApplicationDataReader: IDisposable
    {
        #region Class Members

        /// <summary>
        /// Passed to GetReadWriteConnection and checked at execution time to choose the reader's
        /// CommandBehavior.
        /// </summary>
        IDbTransaction daCurrentTransaction = null;
        /// <summary>
        /// Holds the transaction last fetched from the thread slot, so Initialize can tell one it
        /// fetched itself (refreshed on every Open) from one a caller assigned (kept).
        /// </summary>
        IDbTransaction m_SlotTransaction;
        String scmdbuf;
        private bool m_Disposed;
        private bool m_Closed;

        private DataStore dsDefault = null;
        private ReadWriteConnection connDefault = null;
        private ReadWriteCommand cmApplicationSelect5 = null;
        private IDataReader ApplicationSelect5 = null;
        #endregion
        #region Constructors, Destructors, and Finalizers

        public ApplicationDataReader()
        {
        }

        #endregion
        #region Instance Methods: Initialization

        private void init_reader()
        {
            this.Initialize();

            // A fresh DataStore is built on each Open from the configured connection string and
            // the transaction slot name.
            dsDefault = new DataStore(new
                SqlServer2005Handler(), "System.Data.SqlClient",
                Configuration.ConnectionString,
                VallevanTransaction.TransactionSlotName);
            m_Disposed = false;
            m_Closed = true;
        }
        #endregion
        #region Instance Member Properties



        /// <summary>
        /// Set before Open to run the query inside a given transaction; if left null, Initialize
        /// fills it from the thread slot, and it may stay null.
        /// </summary>
        public IDbTransaction Transaction
        {
            get { return daCurrentTransaction; }
            set { daCurrentTransaction = value; }
        }


        #endregion
        #region Instance Methods: Public



        public IDataReader Open()
        {
            this.init_reader();
            // init_reader leaves m_Closed true, so it is reset here; Dispose only closes the
            // reader when this flag is false.
            m_Closed = false;

            connDefault = (ReadWriteConnection)dsDefault.GetReadWriteConnection(daCurrentTransaction);

            cmApplicationSelect5 = (ReadWriteCommand)connDefault.
                GetCommand(@"SELECT TM1.[ApplicationId], TM1.[ApplicationDescription] FROM [Application] TM1 WITH (NOLOCK) ORDER BY TM1.[ApplicationId] ", false);


            // The configured reader behavior applies only when no transaction is in use; with a
            // transaction, CommandBehavior.Default is used instead.
            ApplicationSelect5 = cmApplicationSelect5.ExecuteReader((daCurrentTransaction == null) ?
                Configuration.ReaderCommandBehavior:CommandBehavior.Default);

            return ApplicationSelect5;
        }

        public IDataReader OpenByApplicationId(string applicationId)
        {
            this.init_reader();
            m_Closed = false;

            connDefault = (ReadWriteConnection)dsDefault.GetReadWriteConnection(daCurrentTransaction);


            cmApplicationSelect5 = (ReadWriteCommand)connDefault.
                GetCommand(@"SELECT TM1.[ApplicationId], TM1.[ApplicationDescription] FROM [Application] TM1 WITH (NOLOCK) WHERE TM1.[ApplicationId] = @ApplicationId ORDER BY TM1.[ApplicationId] ", false);

            // Adds the single AnsiString(50) parameter only when the command has none, so it is
            // never added twice; SetParameter then fills position 0 with the id.
            if (cmApplicationSelect5.IDbCommand.Parameters.Count == 0)
                cmApplicationSelect5.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@ApplicationId", DbType.AnsiString, 50));

            cmApplicationSelect5.SetParameter(0, applicationId);


            ApplicationSelect5 = cmApplicationSelect5.ExecuteReader((daCurrentTransaction == null) ?
                Configuration.ReaderCommandBehavior:CommandBehavior.Default);

            return ApplicationSelect5;
        }

        #endregion
        #region Instance Methods: Protected

        /// <summary>
        /// Required to dispose all objects which are members of this
        /// Data Access object.
        /// </summary>
        protected void Cleanup()
        {
            if (dsDefault != null) dsDefault.Dispose();
        }

        /// <summary>
        /// Sets the class members and assigns a default transaction object
        /// when none has been given.
        /// </summary>
        private void Initialize()
        {
            m_Disposed = false;
            m_Closed = false;
            scmdbuf = "";

            // When no transaction has been assigned, get the transaction out
            // of the thread-local slot provided for storing objects which are
            // transactions. If no such object is found, then transaction
            // remains null.
            if (Transaction == null || Transaction == m_SlotTransaction)
                Transaction = m_SlotTransaction = (IDbTransaction) System.Threading.Thread.GetData
                    (System.Threading.Thread.GetNamedDataSlot
                    (VallevanTransaction.TransactionSlotName));
        }
        #endregion

        #region Implements interface System.IDisposable

        public void Dispose()
        {

            // After the first call this flag makes further Dispose or Close calls do nothing.
            if (m_Disposed == false)
            {
                m_Disposed = true;
                try
                {
                    if ((m_Closed == false)
                        && (ApplicationSelect5 != null))
                    {
                        m_Closed = true;
                        ApplicationSelect5.Close();
                    }
                }
                finally
                {
                    // The nested finally blocks make the connection close and Cleanup run even
                    // when closing the reader or the connection throws.
                    try
                    {
                        if (connDefault != null) connDefault.Close();
                    }
                    finally
                    {
                        this.Cleanup();
                    }
                }
            }
        }
        #endregion
        #region Implements interface System.Data.IDataReader

        /// <summary>
        /// Same as Dispose; closing also releases the connection and the DataStore.
        /// </summary>
        public void Close()
        {
            this.Dispose();
        }

        #endregion
    }
}
