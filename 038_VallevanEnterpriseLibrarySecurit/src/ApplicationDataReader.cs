/*
 * Opens a forward-only reader over the ApplicationId and ApplicationDescription columns of the
 * Application table, ordered by id, returning either every row or only rows matching one id. Each
 * Open call first resets state and creates a fresh DataStore over the OLE DB handler. When no
 * transaction was set explicitly, it adopts the one stored in a named thread data slot. It then
 * gets a connection, builds the command and executes it. Dispose or Close closes the reader, then
 * the connection, then the DataStore, with each step in a finally so later steps still run if an
 * earlier one throws.
 */
using System;
using System.Data;
using System.Configuration;
using System.Data.Common;
using System.Threading;
using Vallevan;
using Vallevan.Data;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries
{
    public class ApplicationDataReader :
        IDisposable
    {
        #region Private declarations

        private IDbTransaction daCurrentTransaction;
        /// <summary>
        /// Holds the transaction last read from the thread slot, so Initialize can tell a
        /// slot-provided transaction, which it refreshes, from one the caller assigned, which it
        /// keeps.
        /// </summary>
        private IDbTransaction m_SlotTransaction;
        
        private string scmdbuf;
        
        
        
        private bool m_Disposed;
        private bool m_Closed;
        
        private Vallevan.Data.DataStore dsDefault;
        private Vallevan.Data.ReadWriteConnection connDefault;
        private Vallevan.Data.ReadWriteCommand cmApplicationSelect5;
        private IDataReader ApplicationSelect5;
    
        #endregion
        
    public ApplicationDataReader()
        {
            
        }

    private void init_reader()
        {
            Initialize();
            // A new DataStore is built on every Open, and Cleanup disposes it during Dispose.
            dsDefault = new Vallevan.Data.DataStore(new Vallevan.Data.ISeriesOleDbHandler(), "System.Data.OleDb", Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries.Configuration.ConnectionString, Vallevan.Data.VallevanTransaction.TransactionSlotName);
            m_Disposed = false;
            m_Closed = true;
        }
    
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

        #region IDataReader methods
    
        public IDataReader Open()
        {
            init_reader();
            m_Closed = false;
            connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
            cmApplicationSelect5 = connDefault.GetNewCommand( @"SELECT TM1.ApplicationId, TM1.ApplicationDescription FROM Application TM1 ORDER BY TM1.ApplicationId  FOR FETCH ONLY", false);
            // Without a transaction the configured ReaderCommandBehavior is used; inside a
            // transaction the reader runs with CommandBehavior.Default.
            ApplicationSelect5 = cmApplicationSelect5.ExecuteReader(daCurrentTransaction == null ? Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries.Configuration.ReaderCommandBehavior : CommandBehavior.Default);
            return ApplicationSelect5;
        }
        public IDataReader OpenByApplicationId
            (System.String applicationId)
        {
            init_reader();
            m_Closed = false;
            connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
            cmApplicationSelect5 = connDefault.GetNewCommand( @"SELECT TM1.ApplicationId, TM1.ApplicationDescription FROM Application TM1 WHERE TM1.ApplicationId = ? ORDER BY TM1.ApplicationId  FOR FETCH ONLY", false);
            // The parameter is added only when the command has none, so a command that already
            // carries it does not get a duplicate.
            if (cmApplicationSelect5.IDbCommand.Parameters.Count == 0)
            {
                cmApplicationSelect5.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("ApplicationId", DbType.AnsiString, 50));
                }
            // Binds position 0, the single ? placeholder, declared as an AnsiString of size 50.
            cmApplicationSelect5.SetParameter(0, applicationId);
                    
            ApplicationSelect5 = cmApplicationSelect5.ExecuteReader(daCurrentTransaction == null ? Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries.Configuration.ReaderCommandBehavior : CommandBehavior.Default);
            return ApplicationSelect5;
        }
            #endregion
            
      #region IDisposable methods
    

        public void Dispose()
        {
            if (!m_Disposed)
            {
                // The flag is set before anything is closed, so a repeated call does nothing even
                // if a close below throws; the next Open resets it.
                m_Disposed = true;
                try
                {
                    // The reader is closed only after an Open has run and actually assigned it.
                    if (!m_Closed)
                        if (ApplicationSelect5 != null) {
                            m_Closed = true;
                            ApplicationSelect5.Close();
                        }
                }
                finally
                {
                    try
                    {
                        // connDefault is only assigned by one of the Open methods, so it is
                        // closed only when one of them got as far as acquiring it.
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
        
        public void Close()
        {
            // Close and Dispose are interchangeable.
            Dispose();
        }
        
         #endregion

        protected void Cleanup()
        {
            if (dsDefault != null)
                dsDefault.Dispose();
        }
        
        private void Initialize()
        {
            
            m_Disposed = false;
            m_Closed = false;
            scmdbuf = "";
            // If the caller assigned transaction T, it is kept. If Transaction is null or still
            // equals the last slot value, it is replaced by the slot's current value, which may be
            // null.
            if (this.Transaction == null || this.Transaction == m_SlotTransaction)
            {
                this.Transaction = m_SlotTransaction = (IDbTransaction) System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(Vallevan.Data.VallevanTransaction.TransactionSlotName));
            }
        }
            
    }
}
