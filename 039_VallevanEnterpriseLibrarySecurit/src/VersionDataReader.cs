/*
 * Opens a forward-only reader over the Version table, either every row ordered by VersionNumber or
 * only the rows matching one number. Each open rebuilds the DataStore through init_reader, takes a
 * connection for the current Transaction and returns the live reader to the caller. The caller
 * reads it and then calls Close or Dispose, which closes the reader, then the connection, then
 * disposes the store. Because init_reader clears m_Disposed, one Dispose is honoured after each
 * open.
 */
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL
{
  using System;
  using System.Data;
  using System.Resources;
  using System.Threading;

  using Vallevan.Data;
  using Vallevan.EnterpriseLibrary.Security.Database.DataSets;

  public class VersionDataReader : IDisposable
  {
    private IDbTransaction daCurrentTransaction;
    private IDbTransaction m_SlotTransaction;
    private string scmdbuf;
    private bool m_Disposed;
    private bool m_Closed;
    private DataStore dsDefault;
    private ReadWriteConnection connDefault;
    private ReadWriteCommand cmVersionSelect5;
    private IDataReader VersionSelect5;

    // CONSTRUCTORS
    public VersionDataReader()
    {
    }

    // REFERENCIAS
    #region IVersionDataAdapter Members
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
    #endregion

    // METODOS PRIVADOS

    private void init_reader()
    {
      Initialize();
      dsDefault = new DataStore(new MySQLDriverHandler(),
                                      "MySQLDriverCS",
                                      Configuration.ConnectionString,
                                      VallevanTransaction.TransactionSlotName);
      m_Disposed = false;
      m_Closed = true;
    }

    public IDataReader Open()
    {
      init_reader();
      m_Closed = false;
      this.connDefault = this.dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
      this.cmVersionSelect5 = this.connDefault.GetCommand("SELECT TM1.`VersionNumber` FROM `Version` TM1 ORDER BY TM1.`VersionNumber` ", false);
      this.VersionSelect5 = this.cmVersionSelect5.ExecuteReader((this.daCurrentTransaction == null) ? Configuration.ReaderCommandBehavior : 0);
      return VersionSelect5;
    }

    public IDataReader OpenByVersionNumber(int versionNumber)
    {
      init_reader();
      m_Closed = false;
      this.connDefault = this.dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
      this.cmVersionSelect5 = this.connDefault.GetCommand("SELECT TM1.`VersionNumber` FROM `Version` TM1" +
                                                               " WHERE TM1.`VersionNumber` = @VersionNumber" +
                                                               " ORDER BY TM1.`VersionNumber` ", false);
      // The parameter is added only when the command has none, so a command that already carries
      // it is not given a second one.
      if (this.cmVersionSelect5.IDbCommand.Parameters.Count == 0)
        this.cmVersionSelect5.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@VersionNumber", DbType.Int32));
      this.cmVersionSelect5.SetParameter(0, versionNumber);
      this.VersionSelect5 = this.cmVersionSelect5.ExecuteReader((this.daCurrentTransaction == null) ? Configuration.ReaderCommandBehavior : 0);
      return VersionSelect5;
    }

    public void Dispose()
    {
      if (m_Disposed != true)
      {
        m_Disposed = true;
        try
        {
          // m_Closed is false only between an open and the first Dispose, and the null check
          // covers an open that threw before the reader was assigned.
          if (!m_Closed && VersionSelect5 != null)
          {
            m_Closed = true;
            VersionSelect5.Close();
          }
        }
        finally
        {
          // The nested finally blocks close the connection even if closing the reader throws, and
          // dispose the store even if closing the connection throws.
          try
          {
            if (this.connDefault != null)
              this.connDefault.Close();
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
      Dispose();
    }

    #region Housekeeping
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
      // A Transaction that was assigned explicitly is kept. A null one, or one that still equals
      // the value last taken from the thread's named slot, is re-read from that slot on every
      // open.
      if (Transaction == null || Transaction == m_SlotTransaction)
        Transaction = m_SlotTransaction = (IDbTransaction)Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
    }
    #endregion
  }
}
