/*
 * Reads and deletes rows of the SQL Server Role table through a Vallevan.Data DataStore. Each Open
 * method and DeleteByRoleName first calls init_reader, which picks up the thread's ambient
 * transaction from a named thread data slot and builds a new DataStore. The method then takes a
 * connection bound to the current Transaction and runs one parameterized command. A returned
 * reader stays tied to this object's connection, so callers must call Dispose or Close after
 * reading; that closes the reader, then the connection, then disposes the DataStore.
 */
using System;
using System.Threading;
using System.Data;
using System.Configuration;
using Vallevan.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.SqlServer {
        public class RoleDataReader : IDisposable {
                private IDbTransaction daCurrentTransaction = null;
                /// <summary>
                /// Holds the transaction last copied from the thread slot, so Initialize can tell a
                /// caller-assigned Transaction from one it loaded itself.
                /// </summary>
                private IDbTransaction m_SlotTransaction;
                private string scmdbuf;
                private bool m_Disposed;
                private bool m_Closed;
    
                private DataStore dsDefault;
                private ReadWriteConnection connDefault;

                private ReadWriteCommand cmRoleSelect7;
                private IDataReader RoleSelect7;
                private ReadWriteCommand cmRoleDelete2;

                public RoleDataReader() {
                }
    
                private void init_reader() {
                        Initialize();
                        dsDefault = new DataStore(new SqlServer2005Handler(), "System.Data.SqlClient", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
                        m_Disposed = false;
                        // Initialize has just set m_Closed to false; it is set to true here. The
                        // Open methods set it back to false, while DeleteByRoleName leaves it
                        // true, so Dispose does not try to close a reader after a delete.
                        m_Closed = true;
                }

                public IDbTransaction Transaction {
                        get { return daCurrentTransaction; }
                        set { daCurrentTransaction = value; }
                }

                public IDataReader Open() {
                        init_reader() ;
                        m_Closed = false ;
                        connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
                        cmRoleSelect7 = connDefault.GetCommand("SELECT TM1.[RoleId], TM1.[RoleName], TM1.[RoleDescription], TM1.[RoleIsAdministrator] FROM [Role] TM1 WITH (NOLOCK) ORDER BY TM1.[RoleId] ", false);
                        // Without a transaction the configured reader behaviour applies; inside a
                        // transaction CommandBehavior.Default is forced instead.
                        RoleSelect7 = cmRoleSelect7.ExecuteReader((daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default));
                        return RoleSelect7 ;
                }

                public IDataReader OpenByRoleId(Int32 roleId) {
                        init_reader() ;
                        m_Closed = false ;
                        connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
                        cmRoleSelect7 = connDefault.GetCommand("SELECT TM1.[RoleId], TM1.[RoleName], TM1.[RoleDescription], TM1.[RoleIsAdministrator] FROM [Role] TM1 WITH (NOLOCK) WHERE TM1.[RoleId] = @RoleId ORDER BY TM1.[RoleId] ", false);
                        // The parameter is added only when the command comes back with no
                        // parameters, so @RoleId is never added twice; SetParameter(0, ...) then
                        // fills that first position.
                        if (cmRoleSelect7.IDbCommand.Parameters.Count == 0)
                                cmRoleSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleId", DbType.Int32));
                        cmRoleSelect7.SetParameter(0, roleId);
                        RoleSelect7 = cmRoleSelect7.ExecuteReader((daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default));
                        return RoleSelect7 ;
                }

                public IDataReader OpenByRoleName(string roleName) {
                        init_reader() ;
                        m_Closed = false ;
                        connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
                        cmRoleSelect7 = connDefault.GetCommand("SELECT TM1.[RoleId], TM1.[RoleName], TM1.[RoleDescription], TM1.[RoleIsAdministrator] FROM [Role] TM1 WITH (NOLOCK) WHERE TM1.[RoleName] = @RoleName ORDER BY TM1.[RoleId] ", false);
                        if (cmRoleSelect7.IDbCommand.Parameters.Count == 0)
                                cmRoleSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleName", DbType.AnsiString, 255));
                        cmRoleSelect7.SetParameter(0, roleName);
                        RoleSelect7 = cmRoleSelect7.ExecuteReader((daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default));
                        return RoleSelect7 ;
                }

                /// <summary>
                /// Removes every role with the given name and returns the affected row count from
                /// ExecuteStmt; the connection it opens is still released only by Dispose.
                /// </summary>
                public int DeleteByRoleName(string roleName) {
                        init_reader() ;
                        int rows = 0;
                        connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
                        cmRoleDelete2 = connDefault.GetCommand("DELETE FROM [Role]  WHERE [RoleName] = @RoleName", false);
                        if (cmRoleDelete2.IDbCommand.Parameters.Count == 0)
                                cmRoleDelete2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleName", DbType.AnsiString, 255));
                        cmRoleDelete2.SetParameter(0, roleName);
                        rows = cmRoleDelete2.ExecuteStmt();
                        return rows;
                }

                public void Dispose() {
                        // The flag makes repeated Dispose or Close calls do nothing, until a later
                        // Open or delete resets it through Initialize.
                        if (!m_Disposed) {
                                m_Disposed = true;
                                // The nested finally blocks ensure the connection is closed and
                                // Cleanup runs even if closing the reader throws.
                                try {
                                        if (!m_Closed && RoleSelect7 != null) {
                                                m_Closed = true;
                                                RoleSelect7.Close();
                                        }
                                }
                                finally {
                                        try {
                                                if (connDefault != null) connDefault.Close();
                                        }
                                        finally {
                                                Cleanup();
                                        }
                                }
                        }
                }

                public void Close() {
                        Dispose();
                }

                protected void Cleanup() {
                        if (dsDefault != null) dsDefault.Dispose();
                }

                /// <summary>
                /// Resets the state flags and chooses the transaction for the next command.
                /// </summary>
                private void Initialize() {
                        m_Disposed = false;
                        m_Closed = false;
                        scmdbuf = "";
                        // The slot is reread only when Transaction is unset or still holds the
                        // value loaded last time. For example, if a caller assigns transaction t,
                        // then t differs from m_SlotTransaction (null), so t is kept.
                        if (Transaction == null || Transaction == m_SlotTransaction)
                                Transaction = m_SlotTransaction = (IDbTransaction)Thread.GetData(Thread.GetNamedDataSlot(Vallevan.Data.VallevanTransaction.TransactionSlotName));
                }
        }
}
