/*
 * Reads and deletes rows of the RoleUser table in an Oracle database, joined to the User table for
 * names. Each Open or Delete method first calls init_reader, which resolves the transaction and
 * builds a new DataStore. It then takes a read-write connection bound to that transaction and runs
 * one command. The Open methods hand the live IDataReader to the caller, so the instance must not
 * be disposed until reading ends; Dispose or Close then closes the reader, the connection and the
 * DataStore, in that order. The Delete methods return row counts and leave no reader open.
 */
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle
{
using System;
using System.Data;
using Vallevan.Data;


    public class RoleUsersDataReader : System.IDisposable
    {


        /// <summary>
        /// Transaction the commands run in. When it is null, the reader uses the configured command
        /// behavior instead of the default one.
        /// </summary>
        IDbTransaction daCurrentTransaction;
        /// <summary>
        /// Last transaction taken from the thread's named data slot. Initialize compares against it
        /// to tell a caller-set transaction from one it picked up itself.
        /// </summary>
        IDbTransaction m_SlotTransaction;
        string scmdbuf;
        /// <summary>
        /// Set as Dispose's first step, so a second Dispose or Close call does nothing.
        /// </summary>
        bool m_Disposed;
        /// <summary>
        /// False only while an Open method's reader may still be open, which tells Dispose to close
        /// it.
        /// </summary>
        bool m_Closed;


        DataStore dsDefault = null;
        ReadWriteConnection connDefault;
        ReadWriteCommand cmRoleUserSelect7 = null;
        /// <summary>
        /// Reader returned by whichever Open method ran last; Dispose closes it.
        /// </summary>
        IDataReader RoleUserSelect7;
        ReadWriteCommand cmRoleUserDelete2 = null;
        ReadWriteCommand cmRoleUserDelete3 = null;

        /// <overloads>Initializes a new instance of the class.</overloads>
        /// <summary>
        /// Initializes a new instance of the class using the default configuration options.
        /// </summary>
        public RoleUsersDataReader()
        {
        }

        /// <summary>
        /// Called first by every public data method. Initialize runs before the DataStore is built,
        /// so the transaction from the thread slot is already resolved. m_Closed is then set true,
        /// so a Delete call, which opens no reader, leaves Dispose no reader to close.
        /// </summary>
        private void init_reader()
        {
            Initialize();

            // create & init the external objects

            dsDefault = new DataStore(new OracleHandler(), "System.Data.OracleClient", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
            m_Disposed = false;
            m_Closed = true;

        }

        public IDbTransaction Transaction
        {
            set
            {
                daCurrentTransaction = value;
            }
            get
            {
                return daCurrentTransaction;
            }
        }


        /// <summary>
        /// Returns all role assignments. The LEFT JOIN keeps RoleUser rows that have no matching
        /// User, and their UserName and UserFullName read as null. Columns come in the order
        /// UserName, UserFullName, RoleId, UserId, sorted by RoleId and then UserId.
        /// </summary>
        public IDataReader Open()
        {
            init_reader();
            m_Closed = false;

            connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
            cmRoleUserSelect7 = (ReadWriteCommand)connDefault.GetCommand("SELECT /*+ FIRST_ROWS(10) */ T2.UserName, T2.UserFullName, TM1.RoleId, TM1.UserId FROM (RoleUser TM1 LEFT JOIN \"User\" T2 ON T2.UserId = TM1.UserId) ORDER BY TM1.RoleId, TM1.UserId ", false);
            // With no transaction the configured reader behavior is used; inside a transaction
            // CommandBehavior.Default is passed.
            RoleUserSelect7 = cmRoleUserSelect7.ExecuteReader((daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default));

            return RoleUserSelect7;
        }

        public IDataReader OpenByRoleIdUserId(int roleId, int userId)
        {
            init_reader();
            m_Closed = false;

            connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
            cmRoleUserSelect7 = (ReadWriteCommand)connDefault.GetCommand("SELECT /*+ FIRST_ROWS(10) */ T2.UserName, T2.UserFullName, TM1.RoleId, TM1.UserId FROM (RoleUser TM1 LEFT JOIN \"User\" T2 ON T2.UserId = TM1.UserId) WHERE TM1.RoleId = :RoleId and TM1.UserId = :UserId ORDER BY TM1.RoleId, TM1.UserId ", false);
            // Parameters are added only when the command has none, so a command that already
            // carries them gets no duplicates. Values are then set by position, RoleId at 0 and
            // UserId at 1, matching the order of adding.
            if (cmRoleUserSelect7.IDbCommand.Parameters.Count == 0)
            {
                cmRoleUserSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId", DbType.Int32));
                cmRoleUserSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserId", DbType.Int32));
            }
            cmRoleUserSelect7.SetParameter(0, roleId);
            cmRoleUserSelect7.SetParameter(1, userId);
            RoleUserSelect7 = cmRoleUserSelect7.ExecuteReader((daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default));

            return RoleUserSelect7;
        }

        /// <summary>
        /// Same columns and order as Open, limited to one user. For example, userId 5 yields that
        /// user's rows sorted by RoleId.
        /// </summary>
        public IDataReader OpenByUserId(int userId)
        {
            init_reader();
            m_Closed = false;

            connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
            cmRoleUserSelect7 = (ReadWriteCommand)connDefault.GetCommand("SELECT /*+ FIRST_ROWS(10) */ T2.UserName, T2.UserFullName, TM1.RoleId, TM1.UserId FROM (RoleUser TM1 LEFT JOIN \"User\" T2 ON T2.UserId = TM1.UserId) WHERE TM1.UserId = :UserId ORDER BY TM1.RoleId, TM1.UserId ", false);
            if (cmRoleUserSelect7.IDbCommand.Parameters.Count == 0)
            {
                cmRoleUserSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserId", DbType.Int32));
            }
            cmRoleUserSelect7.SetParameter(0, userId);
            RoleUserSelect7 = cmRoleUserSelect7.ExecuteReader((daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default));

            return RoleUserSelect7;
        }

        /// <summary>
        /// Same columns and order as Open, limited to one role. The rows come sorted by UserId
        /// within that role.
        /// </summary>
        public IDataReader OpenByRoleId(int roleId)
        {
            init_reader();
            m_Closed = false;

            connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
            cmRoleUserSelect7 = (ReadWriteCommand)connDefault.GetCommand("SELECT /*+ FIRST_ROWS(10) */ T2.UserName, T2.UserFullName, TM1.RoleId, TM1.UserId FROM (RoleUser TM1 LEFT JOIN \"User\" T2 ON T2.UserId = TM1.UserId) WHERE TM1.RoleId = :RoleId ORDER BY TM1.RoleId, TM1.UserId ", false);
            if (cmRoleUserSelect7.IDbCommand.Parameters.Count == 0)
            {
                cmRoleUserSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId", DbType.Int32));
            }
            cmRoleUserSelect7.SetParameter(0, roleId);
            RoleUserSelect7 = cmRoleUserSelect7.ExecuteReader((daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default));

            return RoleUserSelect7;
        }

        /// <summary>
        /// Deletes the role assignments of the given role.
        /// </summary>
        /// <param name="roleId">The role id to search for in the RoleUser table.</param>
        /// <returns>An <see cref="int"/> containing the number of rows deleted from the RoleUser.</returns>
        public int DeleteByRoleId(int roleId)
        {
            init_reader();
            int iResult = 0;
            // The connection stays open after the delete; only Dispose or Close releases it.
            connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
            cmRoleUserDelete2 = (ReadWriteCommand)connDefault.GetCommand("DELETE FROM RoleUser  WHERE RoleId = :RoleId", false);
            if (cmRoleUserDelete2.IDbCommand.Parameters.Count == 0)
            {
                cmRoleUserDelete2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId", DbType.Int32));
            }
            cmRoleUserDelete2.SetParameter(0, roleId);
            // ExecuteStmt's count is returned as is; 0 means no assignment held that role.
            iResult = cmRoleUserDelete2.ExecuteStmt();

            return iResult;
        }

        /// <summary>
        /// Deletes the role assignments of the given user.
        /// </summary>
        /// <param name="userId">The user id to search for in the RoleUser table.</param>
        /// <returns>An <see cref="int"/> containing the number of rows deleted from the RoleUser.</returns>
        public int DeleteByUserId(int userId)
        {
            // Same steps as DeleteByRoleId, filtered on UserId instead.
            init_reader();
            int iResult = 0;
            connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
            cmRoleUserDelete3 = (ReadWriteCommand)connDefault.GetCommand("DELETE FROM RoleUser  WHERE UserId = :UserId", false);
            if (cmRoleUserDelete3.IDbCommand.Parameters.Count == 0)
            {
                cmRoleUserDelete3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserId", DbType.Int32));
            }
            cmRoleUserDelete3.SetParameter(0, userId);
            iResult = cmRoleUserDelete3.ExecuteStmt();

            return iResult;
        }

        /// <summary>
        /// Each step sits in its own finally block. If closing the reader throws, the connection is
        /// still closed and the DataStore still disposed.
        /// </summary>
        public void Dispose()
        {
            if (m_Disposed == false)
            {
                m_Disposed = true;
                try
                {
                    if (m_Closed == false && RoleUserSelect7 != null)
                    {
                        // The flag is set before Close, so the reader counts as closed even if
                        // Close throws.
                        m_Closed = true;
                        RoleUserSelect7.Close();
                    }
                }
                finally
                {
                    try
                    {
                        if (connDefault != null)
                        {
                            connDefault.Close();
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
        /// Same as Dispose, so calling both runs the cleanup once.
        /// </summary>
        public void Close()
        {
            Dispose();
        }

        /// <summary>
        /// Disposes the DataStore held in dsDefault, which is the one built by the latest
        /// init_reader call.
        /// </summary>
        protected void Cleanup()
        {
            if (dsDefault != null)
            {
                dsDefault.Dispose();
            }
        }

        private void Initialize()
        {
            // create and init the default internal objects
            m_Disposed = false;
            // init_reader sets this back to true right after this method returns; only the Open
            // methods set it false again.
            m_Closed = false;
            scmdbuf = "";
            if (Transaction == null || Transaction == m_SlotTransaction)
            {
                // A transaction set explicitly is kept; only when none is set is it picked up from
                // the thread's named data slot, and later calls on this instance read the slot
                // again.
                Transaction = m_SlotTransaction = (IDbTransaction)System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
            }
        }

    }
}
