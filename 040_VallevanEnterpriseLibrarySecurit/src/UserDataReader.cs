using System;
using System.Data;
using System.Threading;
using System.Collections;

using Vallevan.Data;
using Vallevan.EnterpriseLibrary.Security;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;


namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle
{
    /// <summary>
    /// Reader for table User
    /// </summary>
    public class UserDataReader : IDisposable
    {
        /// <summary>
        /// When this is null, Initialize takes the transaction from the thread's named data slot.
        /// </summary>
        IDbTransaction daCurrentTransaction;
        IDbTransaction m_SlotTransaction;

        public UserDataReader()
        {
        }

        /// <summary>
        /// Runs at the start of every Open and Delete call. It resets the disposed and closed flags
        /// and builds a fresh data store, so a later Dispose releases the resources from the most
        /// recent call.
        /// </summary>
        void init_reader()
        {
            if (dsDefault != null)
            {
                Dispose();
                connDefault = null;
            }
            Initialize();
            dsDefault = new DataStore(new OracleHandler(), "System.Data.OracleClient", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
            m_Disposed = false;
            // The reader counts as closed until an Open method sets m_Closed to false. A
            // delete-only use therefore never tries to close a reader.
            m_Closed = true;
        }

   	/// <summary>transaction : When transaction is not assigned, the DataReader uses the ambient transaction</summary>
   	public IDbTransaction Transaction
	    	{ set { daCurrentTransaction = value; } get { return daCurrentTransaction; } }
    
        string scmdbuf;
        bool m_Disposed;
        bool m_Closed;
        IDataReader UserSelect8;
        DataStore dsDefault;
        ReadWriteCommand cmUserSelect8;
        ReadWriteCommand cmUserDelete2;
        ReadWriteCommand cmUserDelete3;
        ReadWriteConnection connDefault = null;

        /// <summary>
        /// Open DataReader<br/>
        /// Returns: An instance of a class that implements the IDataReader, IDisposable, IEnumerable interfaces
        /// </summary>
        public IDataReader Open()
        {
            init_reader();
            m_Closed = false;
            connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
            // The FIRST_ROWS(1) hint asks Oracle to return the first row quickly. ORDER BY UserId
            // gives callers a stable row order.
            cmUserSelect8 = connDefault.GetCommand("SELECT /*+ FIRST_ROWS(1) */ TM1.UserComment, TM1.UserId, TM1.UserCanLogin, TM1.UserName, TM1.UserFullName, TM1.UserCreationDate, TM1.UserEmail, TM1.UserIsApproved, TM1.UserLastActivityDate, TM1.UserLastLockoutDate, TM1.UserLastLoginDate, TM1.UserPasswordQuestion, TM1.UserLastPasswordChangedDate, TM1.UserPassword, TM1.UserPasswordAnswer FROM \"User\" TM1 ORDER BY TM1.UserId ", false);
            // With no transaction, the configured reader behavior is used. Inside a transaction,
            // Default is used so closing the reader does not close the connection the transaction
            // depends on.
            UserSelect8 = cmUserSelect8.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
            return UserSelect8;
        }

        /// <summary>
        /// Open DataReader<br/>
        /// Returns: An instance of a class that implements the IDataReader, IDisposable, IEnumerable interfaces
        /// </summary>
        public IDataReader OpenByUserId(int userId)
        {
            init_reader();
            m_Closed = false;
            connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
            cmUserSelect8 = connDefault.GetCommand("SELECT /*+ FIRST_ROWS(1) */ TM1.UserComment, TM1.UserId, TM1.UserCanLogin, TM1.UserName, TM1.UserFullName, TM1.UserCreationDate, TM1.UserEmail, TM1.UserIsApproved, TM1.UserLastActivityDate, TM1.UserLastLockoutDate, TM1.UserLastLoginDate, TM1.UserPasswordQuestion, TM1.UserLastPasswordChangedDate, TM1.UserPassword, TM1.UserPasswordAnswer FROM \"User\" TM1 WHERE TM1.UserId = :UserId ORDER BY TM1.UserId ", false);
            // Adds the parameter only when the command has none, so it is never added twice.
            // SetParameter(0, ...) below relies on it being at index 0.
            if (cmUserSelect8.IDbCommand.Parameters.Count == 0)
            {
                cmUserSelect8.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserId", DbType.Int32));
            }
            // The caller's id replaces any value left in the parameter from an earlier call.
            cmUserSelect8.SetParameter(0, userId);
            UserSelect8 = cmUserSelect8.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
            return UserSelect8;
        }

        /// <summary>
        /// Open DataReader<br/>
        /// Returns: An instance of a class that implements the IDataReader, IDisposable, IEnumerable interfaces
        /// </summary>
        public IDataReader OpenByUserEmail(string userEmail)
        {
            init_reader();
            m_Closed = false;
            connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
            cmUserSelect8 = connDefault.GetCommand("SELECT /*+ FIRST_ROWS(1) */ TM1.UserComment, TM1.UserId, TM1.UserCanLogin, TM1.UserName, TM1.UserFullName, TM1.UserCreationDate, TM1.UserEmail, TM1.UserIsApproved, TM1.UserLastActivityDate, TM1.UserLastLockoutDate, TM1.UserLastLoginDate, TM1.UserPasswordQuestion, TM1.UserLastPasswordChangedDate, TM1.UserPassword, TM1.UserPasswordAnswer FROM \"User\" TM1 WHERE TM1.UserEmail = :UserEmail ORDER BY TM1.UserId ", false);
            if (cmUserSelect8.IDbCommand.Parameters.Count == 0)
            {
                // E-mail parameters are sized 256 and user-name parameters 255. Each lookup and
                // its matching delete use the same size.
                cmUserSelect8.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserEmail", DbType.AnsiString, 256));
            }
            cmUserSelect8.SetParameterString(0, userEmail);
            UserSelect8 = cmUserSelect8.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
            return UserSelect8;
        }

        /// <summary>
        /// Open DataReader<br/>
        /// Returns: An instance of a class that implements the IDataReader, IDisposable, IEnumerable interfaces
        /// </summary>
        public IDataReader OpenByUserName(string userName)
        {
            init_reader();
            m_Closed = false;
            connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
            cmUserSelect8 = connDefault.GetCommand("SELECT /*+ FIRST_ROWS(1) */ TM1.UserComment, TM1.UserId, TM1.UserCanLogin, TM1.UserName, TM1.UserFullName, TM1.UserCreationDate, TM1.UserEmail, TM1.UserIsApproved, TM1.UserLastActivityDate, TM1.UserLastLockoutDate, TM1.UserLastLoginDate, TM1.UserPasswordQuestion, TM1.UserLastPasswordChangedDate, TM1.UserPassword, TM1.UserPasswordAnswer FROM \"User\" TM1 WHERE TM1.UserName = :UserName ORDER BY TM1.UserId ", false);
            if (cmUserSelect8.IDbCommand.Parameters.Count == 0)
            {
                cmUserSelect8.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserName", DbType.AnsiString, 255));
            }
            cmUserSelect8.SetParameter(0, userName);
            UserSelect8 = cmUserSelect8.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
            return UserSelect8;
        }

        /// <summary>
        /// If a database error occurs then an exception is thrown and this method will not be completed.<br/>
        /// Returns the number of rows that were deleted.<br/>
        /// </summary>
        public int DeleteByUserName(string userName)
        {
            // A delete uses the same transaction resolution as the readers, so it joins the
            // caller's or the thread's transaction when one exists.
            init_reader();
            int iReturn = 0;
            connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
            cmUserDelete2 = connDefault.GetCommand("DELETE FROM \"User\"  WHERE UserName = :UserName", false);
            if (cmUserDelete2.IDbCommand.Parameters.Count == 0)
            {
                cmUserDelete2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserName", DbType.AnsiString, 255));
            }
            cmUserDelete2.SetParameter(0, userName);
            // Returns the affected row count, which is 0 when no user matches.
            iReturn = cmUserDelete2.ExecuteStmt();
            return iReturn;
        }
		
        /// <summary>
        /// If a database error occurs then an exception is thrown and this method will not be completed.<br/>
        /// Returns the number of rows that were deleted.<br/>
        /// </summary>
        public int DeleteByUserEmail(string userEmail)
        {
            init_reader();
            int iReturn = 0;
            connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
            cmUserDelete3 = connDefault.GetCommand("DELETE FROM \"User\"  WHERE UserEmail = :UserEmail", false);
            if (cmUserDelete3.IDbCommand.Parameters.Count == 0)
            {
                cmUserDelete3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserEmail", DbType.AnsiString, 256));
            }
            cmUserDelete3.SetParameterString(0, userEmail);
            iReturn = cmUserDelete3.ExecuteStmt();
            return iReturn;
        }
		
        /// <summary>
        /// Dispose()<br/>
        /// Closes the open IDataReader and the connection, then releases the data store.
        /// </summary>
        public void Dispose()
        {
            if (!m_Disposed)
            {
                // Set before any cleanup, so a second Dispose or Close call does nothing, even if
                // the first one threw.
                m_Disposed = true;
                // The nested finally blocks make sure the connection is closed and the data store
                // disposed even when closing the reader throws.
                try
                {
                    // The delete methods never clear m_Closed, so after a delete only the
                    // connection and store are released.
                    if (!m_Closed && UserSelect8 != null)
                    {
                        m_Closed = true;
                        UserSelect8.Close();
                    }
                }
                finally
                {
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

        /// <summary>
        /// Close()<br/>
        /// Same as Dispose().
        /// </summary>
        public void Close()
        {
            // Close and Dispose share one code path, so calling both is harmless.
            Dispose();
        }

        // Called by Dispose()
        protected void Cleanup()
        {
            // Releases the data store created by the last Open or Delete call.
            if (dsDefault != null)
                dsDefault.Dispose();
        }

 
        void Initialize()
        {
            m_Disposed = false;
            m_Closed = false;
            scmdbuf = "";
            // Only fills the transaction when none is set or it came from the thread's named
            // slot, so later calls on this instance read the slot again.
            if (Transaction == null || Transaction == m_SlotTransaction)
                Transaction = m_SlotTransaction = (IDbTransaction) Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
        }
    } // End UserDataReader
}
