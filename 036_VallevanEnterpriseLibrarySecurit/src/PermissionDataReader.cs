/*
 * Reads and deletes rows of an Access Permission table through OleDb, using the Vallevan.Data
 * DataStore wrapper. Each Open or Delete method first calls init_reader. That call takes a
 * transaction from the thread's named data slot and builds a fresh DataStore. The method then gets
 * a connection bound to the current transaction and runs one SQL statement. The Open methods
 * return the live IDataReader, which the caller reads while this object stays alive; Dispose or
 * Close then closes the reader, the connection and the DataStore, in that order.
 */
using System;
using System.Data;   
using Vallevan.Data;   

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Access
{   

/// <summary>Reader class for the Permission table</summary>   
public class PermissionDataReader: IDisposable
{   
    /// <summary>
    /// The transaction passed to connections and reader execution; it stays null when none was
    /// assigned and the thread slot held none.
    /// </summary>
    private IDbTransaction daCurrentTransaction = null;   
    /// <summary>
    /// The transaction last read from the thread's data slot, kept so Initialize can tell a
    /// slot-supplied transaction from one the caller assigned.
    /// </summary>
    private IDbTransaction m_SlotTransaction;   
    private string scmdbuf;
    /// <summary>
    /// Lets Dispose run its cleanup once per init_reader cycle.
    /// </summary>
    private bool m_Disposed;

    /// <summary>
    /// True when there is no open reader for Dispose to close; only the Open methods leave it
    /// false.
    /// </summary>
    private bool m_Closed;

    /// <summary>
    /// Rebuilt by every init_reader call and disposed by Cleanup.
    /// </summary>
    DataStore dsDefault;
    ReadWriteConnection connDefault;
    /// <summary>
    /// Shared by all Open methods; only the latest command and its reader, PermissionSelect9, are
    /// kept for Dispose.
    /// </summary>
    ReadWriteCommand cmPermissionSelect9;
    IDataReader PermissionSelect9;
    ReadWriteCommand cmPermissionDelete2;
    ReadWriteCommand cmPermissionDelete3;
    ReadWriteCommand cmPermissionDelete4;

    /// <summary>Default constructor</summary>
    public PermissionDataReader()
    {
    }

    /// <summary>
    /// Initialize resolves the transaction before the DataStore is built. m_Closed ends true, so
    /// after a Delete call Dispose has no reader to close, while the Open methods set it back to
    /// false.
    /// </summary>
    private void init_reader()
    {
        Initialize();

        dsDefault = new DataStore(new Vallevan.Data.AccessHandler(), "System.Data.OleDb", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
        m_Disposed = false;
        m_Closed = true;
    }

    /// <summary>Gets/Sets the IDbTransaction object</summary>	
    public IDbTransaction Transaction
    {   
        get { return daCurrentTransaction; }   
        set { daCurrentTransaction = value; }   
    }

    /// <summary>Open an IDataReader</summary>   
    public IDataReader Open()
    {
        init_reader();

        m_Closed = false;

        connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
        cmPermissionSelect9 = connDefault.GetCommand(@"SELECT TM1.[PermissionId], TM1.[PermissionName], TM1.[PermissionDescription], T2.[PermissionScope], TM1.[VallevanObjectName], T2.[PermissionTypeDescription], TM1.[ApplicationId], TM1.[PermissionTypeId] FROM ([Permission] TM1 LEFT JOIN [PermissionType] T2 ON T2.[PermissionTypeId] = TM1.[PermissionTypeId]) ORDER BY TM1.[PermissionId] ", false);
        // Without a transaction the reader runs with Configuration.ReaderCommandBehavior; inside a
        // transaction it uses CommandBehavior.Default.
        PermissionSelect9 = cmPermissionSelect9.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);

        // The reader stays open on connDefault, so the caller must dispose this object after
        // reading.
        return PermissionSelect9;
    }

    /// <summary>Open an IDataReader Permission filtered by PermissionId</summary>   
    public IDataReader OpenByPermissionId(System.Int32 permissionId)
    {
        init_reader();

        m_Closed = false;

        connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
        // The LEFT JOIN still returns a permission that has no matching PermissionType row;
        // PermissionScope and PermissionTypeDescription are then DBNull.
        cmPermissionSelect9 = connDefault.GetCommand(@"SELECT TM1.[PermissionId], TM1.[PermissionName], TM1.[PermissionDescription], T2.[PermissionScope], TM1.[VallevanObjectName], T2.[PermissionTypeDescription], TM1.[ApplicationId], TM1.[PermissionTypeId] FROM ([Permission] TM1 LEFT JOIN [PermissionType] T2 ON T2.[PermissionTypeId] = TM1.[PermissionTypeId]) WHERE TM1.[PermissionId] = @PermissionId ORDER BY TM1.[PermissionId] ", false);
        // Parameters are added only when the command has none, so a command that already carries
        // them just has its values replaced below.
        if (cmPermissionSelect9.IDbCommand.Parameters.Count == 0)
        {
            cmPermissionSelect9.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionId",System.Data.DbType.Int32  ));
        }

        // Values are set by position, here the single placeholder at index 0.
        cmPermissionSelect9.SetParameter(0, permissionId);
        PermissionSelect9 = cmPermissionSelect9.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);

        return PermissionSelect9;
    }

    /// <summary>Open an IDataReader Permission filtered by PermissionTypeId</summary>   
    public IDataReader OpenByPermissionTypeId(System.Int32 permissionTypeId)
    {
        init_reader();

        m_Closed = false;

        connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
        cmPermissionSelect9 = connDefault.GetCommand(@"SELECT TM1.[PermissionId], TM1.[PermissionName], TM1.[PermissionDescription], T2.[PermissionScope], TM1.[VallevanObjectName], T2.[PermissionTypeDescription], TM1.[ApplicationId], TM1.[PermissionTypeId] FROM ([Permission] TM1 LEFT JOIN [PermissionType] T2 ON T2.[PermissionTypeId] = TM1.[PermissionTypeId]) WHERE TM1.[PermissionTypeId] = @PermissionTypeId ORDER BY TM1.[PermissionId] ", false);
        if (cmPermissionSelect9.IDbCommand.Parameters.Count == 0)
        {
            cmPermissionSelect9.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionTypeId",System.Data.DbType.Int32  ));
        }

        cmPermissionSelect9.SetParameter(0, permissionTypeId);
        PermissionSelect9 = cmPermissionSelect9.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);

        return PermissionSelect9;
    }

    /// <summary>Open an IDataReader Permission filtered by ApplicationId</summary>   
    public IDataReader OpenByApplicationId(System.String applicationId)
    {
        init_reader();

        m_Closed = false;

        connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
        cmPermissionSelect9 = connDefault.GetCommand(@"SELECT TM1.[PermissionId], TM1.[PermissionName], TM1.[PermissionDescription], T2.[PermissionScope], TM1.[VallevanObjectName], T2.[PermissionTypeDescription], TM1.[ApplicationId], TM1.[PermissionTypeId] FROM ([Permission] TM1 LEFT JOIN [PermissionType] T2 ON T2.[PermissionTypeId] = TM1.[PermissionTypeId]) WHERE TM1.[ApplicationId] = @ApplicationId ORDER BY TM1.[PermissionId] ", false);
        if (cmPermissionSelect9.IDbCommand.Parameters.Count == 0)
        {
            // ApplicationId is bound as an ANSI string of size 50, the same as in the other
            // ApplicationId queries and deletes.
            cmPermissionSelect9.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@ApplicationId",System.Data.DbType.AnsiString, 50));
        }

        cmPermissionSelect9.SetParameter(0, applicationId);
        PermissionSelect9 = cmPermissionSelect9.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);

        return PermissionSelect9;
    }

    /// <summary>Open an IDataReader Permission filtered by ApplicationId and PermissionName</summary>   
    public IDataReader OpenByApplicationIdPermissionName(System.String applicationId,System.String permissionName)
    {
        init_reader();

        m_Closed = false;

        connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
        // OleDb binds parameters by position, so the parameter order must follow the placeholders
        // in this WHERE clause: PermissionName first, then ApplicationId.
        cmPermissionSelect9 = connDefault.GetCommand(@"SELECT TM1.[PermissionId], TM1.[PermissionName], TM1.[PermissionDescription], T2.[PermissionScope], TM1.[VallevanObjectName], T2.[PermissionTypeDescription], TM1.[ApplicationId], TM1.[PermissionTypeId] FROM ([Permission] TM1 LEFT JOIN [PermissionType] T2 ON T2.[PermissionTypeId] = TM1.[PermissionTypeId]) WHERE TM1.[PermissionName] = @PermissionName and TM1.[ApplicationId] = @ApplicationId ORDER BY TM1.[PermissionId] ", false);
        if (cmPermissionSelect9.IDbCommand.Parameters.Count == 0)
        {
            cmPermissionSelect9.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionName",System.Data.DbType.AnsiString, 255));
            cmPermissionSelect9.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@ApplicationId",System.Data.DbType.AnsiString, 50));
        }

        // Index 0 takes permissionName although the method receives applicationId first; for
        // example, ("app1", "Read") binds "Read" to PermissionName and "app1" to ApplicationId.
        cmPermissionSelect9.SetParameter(0, permissionName);
        cmPermissionSelect9.SetParameter(1, applicationId);
        PermissionSelect9 = cmPermissionSelect9.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);

        return PermissionSelect9;
    }

    /// <summary>Deletes Permission by ApplicationId and PermissionName</summary>   
    public int DeleteByApplicationIdPermissionName(System.String applicationId,System.String permissionName)
    {
        init_reader();

	// Holds the value ExecuteStmt returns, which the method passes back unchanged.
	int e = 0;

        connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
        // Deletes every Permission row that matches both values; the SetParameter indexes below
        // again follow the placeholder order, PermissionName then ApplicationId.
        cmPermissionDelete2 = connDefault.GetCommand(@"DELETE FROM [Permission]  WHERE [PermissionName] = @PermissionName and [ApplicationId] = @ApplicationId", false);
        if (cmPermissionDelete2.IDbCommand.Parameters.Count == 0)
        {
            cmPermissionDelete2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionName",System.Data.DbType.AnsiString, 255));
            cmPermissionDelete2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@ApplicationId",System.Data.DbType.AnsiString, 50));
	}

        cmPermissionDelete2.SetParameter(0, permissionName);
        cmPermissionDelete2.SetParameter(1, applicationId);
	e = cmPermissionDelete2.ExecuteStmt();
        return e;
    }

    /// <summary>Deletes Permission by ApplicationId</summary>   
    public int DeleteByApplicationId(System.String applicationId)
    {
        init_reader();

	int e = 0;

        connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
        // Removes every permission of one application in a single statement.
        cmPermissionDelete3 = connDefault.GetCommand(@"DELETE FROM [Permission]  WHERE [ApplicationId] = @ApplicationId", false);
        if (cmPermissionDelete3.IDbCommand.Parameters.Count == 0)
        {
            cmPermissionDelete3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@ApplicationId",System.Data.DbType.AnsiString, 50));
	}

        cmPermissionDelete3.SetParameter(0, applicationId);
	e = cmPermissionDelete3.ExecuteStmt();
        return e;
    }

    /// <summary>Deletes Permission by PermissionTypeId</summary>   
    public int DeleteByPermissionTypeId(System.Int32 permissionTypeId)
    {
        init_reader();

	int e = 0;

        connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
        // Removes every permission of the given type.
        cmPermissionDelete4 = connDefault.GetCommand(@"DELETE FROM [Permission]  WHERE [PermissionTypeId] = @PermissionTypeId", false);
        if (cmPermissionDelete4.IDbCommand.Parameters.Count == 0)
        {
            cmPermissionDelete4.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionTypeId",System.Data.DbType.Int32  ));
	}

        cmPermissionDelete4.SetParameter(0, permissionTypeId);
	e = cmPermissionDelete4.ExecuteStmt();
        return e;
    }

    /// <summary>Closes the IDataReader object</summary>
    public void Dispose()
    {
        // The flag is set before any work, so a second Dispose or Close does nothing until another
        // Open or Delete runs init_reader.
        if (!m_Disposed)
        {
            m_Disposed = true;

            // Because the try/finally blocks are nested, each later step runs even if an earlier
            // one throws. The connection is closed even when closing the reader fails, and Cleanup
            // runs even when closing the connection fails.
            try
            {
                if (!m_Closed)
                {
                    if (null != PermissionSelect9) 
                    { 
                        // The flag is set before Close, so the reader counts as closed even if
                        // Close throws.
                        m_Closed = true;
                        PermissionSelect9.Close();
                    }
                }
            }
            finally
            {
                try
                {
                    if (null != connDefault)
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

    /// <summary>Closes the IDataReader object</summary>
    public void Close()
    {
        // Close and Dispose do the same work.
        Dispose();
    }

    /// <summary>
    /// Disposes the DataStore built by init_reader; the null check covers Dispose on an instance
    /// that never opened or deleted anything.
    /// </summary>
    protected void Cleanup()
    {
        if (null != dsDefault)
        {
            dsDefault.Dispose();
        }
    }


    /// <summary>
    /// Resets state for a new call; init_reader overwrites m_Closed again right after.
    /// </summary>
    private void Initialize()
    {
	m_Disposed = false;   
	m_Closed = false;
	scmdbuf = "";

        // The transaction is replaced from the thread slot only when none is set or the current
        // one came from the slot earlier, so one the caller assigned through Transaction is kept.
        // If the slot is empty, Thread.GetData returns null and Transaction becomes null.
        if (Transaction == null || Transaction == m_SlotTransaction)
        {
            Transaction = m_SlotTransaction = (IDbTransaction) System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
        }
    }

}
}
