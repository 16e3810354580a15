/*
 * Runs fixed SQL reads and deletes against the Permission table through a Vallevan DataStore,
 * using OLE DB and the connection string from Configuration. Each Open or Delete call first goes
 * through init_reader, which disposes whatever an earlier call left open and builds a fresh
 * DataStore. It then takes a read-write connection bound to the current transaction, builds a
 * command with positional "?" parameters and runs it. The transaction is the one assigned through
 * Transaction, or else the one stored in the thread's named data slot. Open methods hand back a
 * live reader that this instance still owns, so calling Close or Dispose releases the reader, the
 * connection and the DataStore. One instance therefore holds at most one open reader at a time.
 */
using System;
using System.Data;
using Vallevan.Data;
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries {


/// <summary>
/// Reads and deletes permissions through plain SQL statements; the SELECT statements end with the FOR FETCH ONLY clause
/// </summary>
public class PermissionDataReader : IDisposable
{
    /// <summary>
    /// Transaction passed to GetReadWriteConnection; when it is null the reader commands use the
    /// configured ReaderCommandBehavior instead of CommandBehavior.Default.
    /// </summary>
    private System.Data.IDbTransaction daCurrentTransaction;
    /// <summary>
    /// Last transaction copied from the thread data slot, kept so Initialize can tell a
    /// slot-supplied transaction from one assigned explicitly by the caller.
    /// </summary>
    private System.Data.IDbTransaction m_SlotTransaction;
    private string scmdbuf;
    /// <summary>
    /// Set once Dispose has run, so repeated Dispose or Close calls do nothing.
    /// </summary>
    private bool m_Disposed;
    /// <summary>
    /// True while no reader needs closing; only the Open methods clear it, so Dispose closes
    /// PermissionSelect10 only after an Open call.
    /// </summary>
    private bool m_Closed;
       
    //==============================================================
    // DataStore, Connection and Command Handlers
    //==============================================================
    private Vallevan.Data.DataStore dsDefault;
    private Vallevan.Data.ReadWriteConnection connDefault;
    private Vallevan.Data.ReadWriteCommand cmPermissionSelect10;
    /// <summary>
    /// Reader returned to the caller by every Open method; each new Open call disposes the previous
    /// one through init_reader.
    /// </summary>
    private IDataReader PermissionSelect10;
    private Vallevan.Data.ReadWriteCommand cmPermissionDelete2;
    private Vallevan.Data.ReadWriteCommand cmPermissionDelete3;
    private Vallevan.Data.ReadWriteCommand cmPermissionDelete4;

    /// <summary>Instantiates a new data store over a reader (as opposed to a Table and a TableImage) </summary>
    public PermissionDataReader()
    {
    }

    /// <summary>
    /// Resets this instance before each Open or Delete, so state from an earlier call is released
    /// before new resources are taken.
    /// </summary>
    private void init_reader(){
      // A non-null DataStore means an earlier call ran; its reader, connection and DataStore are
      // released first, and if Dispose already ran this does nothing.
      if (dsDefault != null){
        Dispose();
      }
      // Initialize runs before the connection is requested so that Transaction already holds the
      // slot transaction when GetReadWriteConnection reads it.
      Initialize();
      dsDefault = new Vallevan.Data.DataStore(new Vallevan.Data.ISeriesOleDbHandler(), "System.Data.OleDb", Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries.Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
      m_Disposed = false;
      // Starts as closed so that Dispose after a Delete call does not touch a reader; the Open
      // methods set it back to false.
      m_Closed = true;
    }

    /// <summary>
    /// An assigned non-null transaction that differs from the slot one is kept by Initialize;
    /// assigning null lets the next call pick up the thread slot transaction again.
    /// </summary>
    public IDbTransaction Transaction
    {
      set
      {
        this.daCurrentTransaction = value;
      }
      get
      {
        return this.daCurrentTransaction;
      }
    }

    #region OpenXxxxx methods
    /// <summary>Opens a reader over all permissions</summary>
    public IDataReader Open(){
        init_reader();
        m_Closed = false;
        connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
        cmPermissionSelect10 = connDefault.GetNewCommand("SELECT TM1.PermissionId, TM1.PermissionName, TM1.PermissionDescription, T2.PermissionScope, TM1.VallevanObjectName, T2.PermissionTypeDescription, TM1.ApplicationId, TM1.PermissionTypeId FROM (Permission TM1 LEFT JOIN PermissionType T2 ON T2.PermissionTypeId = TM1.PermissionTypeId) ORDER BY TM1.PermissionId  FOR FETCH ONLY", false);
        // Outside a transaction the configured behavior is used; inside one,
        // CommandBehavior.Default is used.
        PermissionSelect10 = cmPermissionSelect10.ExecuteReader((daCurrentTransaction == null ? Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries.Configuration.ReaderCommandBehavior : CommandBehavior.Default));
        return PermissionSelect10;
    }
    /// <summary>Opens a reader over the permission with the given id</summary>
    public IDataReader OpenByPermissionId(int permissionId){
        init_reader();
        m_Closed = false;
        connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
        cmPermissionSelect10 = connDefault.GetNewCommand("SELECT TM1.PermissionId, TM1.PermissionName, TM1.PermissionDescription, T2.PermissionScope, TM1.VallevanObjectName, T2.PermissionTypeDescription, TM1.ApplicationId, TM1.PermissionTypeId FROM (Permission TM1 LEFT JOIN PermissionType T2 ON T2.PermissionTypeId = TM1.PermissionTypeId) WHERE TM1.PermissionId = ? ORDER BY TM1.PermissionId  FOR FETCH ONLY", false);
        // Parameters are added only when the command has none yet, so a command that already
        // carries them does not get a second set.
        if (cmPermissionSelect10.IDbCommand.Parameters.Count == 0){
            cmPermissionSelect10.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionId", DbType.Int32));
        }
        cmPermissionSelect10.SetParameter(0, permissionId);
        // The single "?" binds by position, so parameter 0 is the id filter.
        PermissionSelect10 = cmPermissionSelect10.ExecuteReader((daCurrentTransaction == null ? Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries.Configuration.ReaderCommandBehavior : CommandBehavior.Default));
        return PermissionSelect10;
    }
    /// <summary>Opens a reader over the permissions of the given permission type</summary>
    public IDataReader OpenByPermissionTypeId(int permissionTypeId){
        init_reader();
        m_Closed = false;
        connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
        cmPermissionSelect10 = connDefault.GetNewCommand("SELECT TM1.PermissionId, TM1.PermissionName, TM1.PermissionDescription, T2.PermissionScope, TM1.VallevanObjectName, T2.PermissionTypeDescription, TM1.ApplicationId, TM1.PermissionTypeId FROM (Permission TM1 LEFT JOIN PermissionType T2 ON T2.PermissionTypeId = TM1.PermissionTypeId) WHERE TM1.PermissionTypeId = ? ORDER BY TM1.PermissionId  FOR FETCH ONLY", false);
        if (cmPermissionSelect10.IDbCommand.Parameters.Count == 0){
            cmPermissionSelect10.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionTypeId", DbType.Int32));
        }
        cmPermissionSelect10.SetParameter(0, permissionTypeId);
        PermissionSelect10 = cmPermissionSelect10.ExecuteReader((daCurrentTransaction == null ? Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries.Configuration.ReaderCommandBehavior : CommandBehavior.Default));
        return PermissionSelect10;
    }
    /// <summary>Opens a reader over the permissions of the given application</summary>
    public IDataReader OpenByApplicationId(string applicationId){
        init_reader();
        m_Closed = false;
        connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
        cmPermissionSelect10 = connDefault.GetNewCommand("SELECT TM1.PermissionId, TM1.PermissionName, TM1.PermissionDescription, T2.PermissionScope, TM1.VallevanObjectName, T2.PermissionTypeDescription, TM1.ApplicationId, TM1.PermissionTypeId FROM (Permission TM1 LEFT JOIN PermissionType T2 ON T2.PermissionTypeId = TM1.PermissionTypeId) WHERE TM1.ApplicationId = ? ORDER BY TM1.PermissionId  FOR FETCH ONLY", false);
        if (cmPermissionSelect10.IDbCommand.Parameters.Count == 0){
            // The parameter is declared as AnsiString with size 50, matching the ApplicationId
            // parameter used by the other methods.
            cmPermissionSelect10.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("ApplicationId", DbType.AnsiString,50));
        }
        cmPermissionSelect10.SetParameter(0, applicationId);
        PermissionSelect10 = cmPermissionSelect10.ExecuteReader((daCurrentTransaction == null ? Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries.Configuration.ReaderCommandBehavior : CommandBehavior.Default));
        return PermissionSelect10;
    }
    /// <summary>Opens a reader over the permissions with the given application and permission name</summary>
    public IDataReader OpenByApplicationIdPermissionName(string applicationId, string permissionName){
        init_reader();
        m_Closed = false;
        connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
        // No row is lost when the type is missing: the LEFT JOIN still returns it, with
        // PermissionScope and PermissionTypeDescription as null.
        cmPermissionSelect10 = connDefault.GetNewCommand("SELECT TM1.PermissionId, TM1.PermissionName, TM1.PermissionDescription, T2.PermissionScope, TM1.VallevanObjectName, T2.PermissionTypeDescription, TM1.ApplicationId, TM1.PermissionTypeId FROM (Permission TM1 LEFT JOIN PermissionType T2 ON T2.PermissionTypeId = TM1.PermissionTypeId) WHERE TM1.PermissionName = ? and TM1.ApplicationId = ? ORDER BY TM1.PermissionId  FOR FETCH ONLY", false);
        if (cmPermissionSelect10.IDbCommand.Parameters.Count == 0){
            cmPermissionSelect10.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionName", DbType.AnsiString,255));
            cmPermissionSelect10.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("ApplicationId", DbType.AnsiString,50));
        }
        // Positional binding follows the SQL, not the argument list: PermissionName is bound to
        // index 0 and ApplicationId to index 1, even though the method takes applicationId first.
        cmPermissionSelect10.SetParameter(0, permissionName);
        cmPermissionSelect10.SetParameter(1, applicationId);
        PermissionSelect10 = cmPermissionSelect10.ExecuteReader((daCurrentTransaction == null ? Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries.Configuration.ReaderCommandBehavior : CommandBehavior.Default));
        return PermissionSelect10;
    }
    #endregion

    #region ExecuteXxxxx methods
    /// <summary>Deletes the permissions with the given application and permission name</summary>
    public int DeleteByApplicationIdPermissionName(string applicationId, string permissionName){
        // Delete calls also release any reader left open by an earlier Open call, because
        // init_reader disposes it first.
        init_reader();
        int iExeRes = 0;
        connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
        cmPermissionDelete2 = connDefault.GetNewCommand("DELETE FROM Permission  WHERE PermissionName = ? and ApplicationId = ?", false);
        if (cmPermissionDelete2.IDbCommand.Parameters.Count == 0){
            cmPermissionDelete2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionName", DbType.AnsiString,255));
            cmPermissionDelete2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("ApplicationId", DbType.AnsiString,50));
        }
        // As in the matching Open method, index 0 is PermissionName and index 1 is ApplicationId,
        // following the WHERE clause order.
        cmPermissionDelete2.SetParameter(0, permissionName);
        cmPermissionDelete2.SetParameter(1, applicationId);
        // The value from ExecuteStmt is returned unchanged to the caller.
        iExeRes = cmPermissionDelete2.ExecuteStmt();
        return iExeRes;
    }
    /// <summary>Deletes the permissions of the given application</summary>
    public int DeleteByApplicationId(string applicationId){
        init_reader();
        int iExeRes = 0;
        connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
        cmPermissionDelete3 = connDefault.GetNewCommand("DELETE FROM Permission  WHERE ApplicationId = ?", false);
        if (cmPermissionDelete3.IDbCommand.Parameters.Count == 0){
            cmPermissionDelete3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("ApplicationId", DbType.AnsiString,50));
        }
        cmPermissionDelete3.SetParameter(0, applicationId);
        // The result of ExecuteStmt is passed back unchanged; the connection stays open until
        // Dispose or the next call.
        iExeRes = cmPermissionDelete3.ExecuteStmt();
        return iExeRes;
    }
    /// <summary>Deletes the permissions of the given permission type</summary>
    public int DeleteByPermissionTypeId(int permissionTypeId){
        init_reader();
        int iExeRes = 0;
        connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
        cmPermissionDelete4 = connDefault.GetNewCommand("DELETE FROM Permission  WHERE PermissionTypeId = ?", false);
        if (cmPermissionDelete4.IDbCommand.Parameters.Count == 0){
            cmPermissionDelete4.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionTypeId", DbType.Int32));
        }
        cmPermissionDelete4.SetParameter(0, permissionTypeId);
        // The result of ExecuteStmt is passed back unchanged; the connection stays open until
        // Dispose or the next call.
        iExeRes = cmPermissionDelete4.ExecuteStmt();
        return iExeRes;
    }
    #endregion

    ///<summary>IDisposable.IDisposable, Forces closing of the DataReader and clean up the associated objects</summary>
    public void Dispose(){
      // The flag is set before any release step, so a failure partway through is not retried by a
      // later Dispose.
      if (!m_Disposed){
        m_Disposed = true;
        try {//ensure connections are closed and pools released
          //For .NET data providers, if the reader is open it should be closed
          if (!m_Closed && PermissionSelect10 != null){
            m_Closed = true;
            PermissionSelect10.Close();
          }
        } finally {
          //Even if the closing of the reader failed, try to release all its resources
          try {
            // connDefault is null only if no Open or Delete call has reached
            // GetReadWriteConnection.
            if (connDefault != null){
              connDefault.Close();
            }
          } finally {
            // Placed in the innermost finally so the DataStore is disposed even when closing the
            // reader or the connection throws.
            Cleanup();
          }
        }
      }
    }

    /// <summary>Closes the reader (same as Dispose, but added for naming and idiomatic consistency </summary>
    public void Close(){
      // Close and Dispose are interchangeable, and after either one the next Open or Delete call
      // sets the instance up again.
      Dispose();
    }
    
    /// <summary>Releases the resources used by this PermissionDataReader instance </summary>
    protected void Cleanup(){
        //======================================================
        //==  Release DataStore's
        //======================================================
        if (dsDefault != null){
          // The field keeps its reference after disposal; init_reader relies on a non-null
          // dsDefault to detect that an earlier call ran.
          dsDefault.Dispose();
        }
    }
    private void Initialize()
    {
      this.m_Disposed = false;
      this.m_Closed = false;
      scmdbuf = "";
      // The slot value is reloaded only when no transaction is set or the current one came from
      // the slot, so a transaction assigned explicitly stays in force.
      if (this.Transaction == null || this.Transaction == m_SlotTransaction)
      {
        // The named data slot belongs to the calling thread, so a transaction stored there by
        // other code on the same thread is picked up here; if the slot is empty, Transaction
        // becomes null.
        this.Transaction = m_SlotTransaction = (IDbTransaction) System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
      }
    }
}
}
