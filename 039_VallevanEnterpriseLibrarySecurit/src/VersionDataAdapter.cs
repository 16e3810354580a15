namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL
{
  using System;
  using System.Data;
  using System.Data.Common;
  using System.Globalization;
  using System.Resources;
  using System.Threading;

  using Vallevan.Utils;
  using Vallevan.Data;
  using Vallevan.EnterpriseLibrary.Security.Database.DataSets;
  using Vallevan.Caching;

  /// <summary>
  /// <para>
  /// This dataAdapter class wraps the data access interface SDT_VersionIn and SDT_VersionOut.
  /// This class is useful to connect the Data Access Layer with a DataSet.
  /// </para>
  /// </summary>
  public class VersionDataAdapter : IDataAdapter, IVersionDataAdapter
  {
    private VersionDataSet VersionSet;

    // Transaction to use to execute the commands
    private IDbTransaction daCurrentTransaction;
    private IDbTransaction m_SlotTransaction;
    private VersionDataSet.VersionRow rowVersion;
    private DbParameter[] fillDataParameters;
    public delegate void VersionUpdateEventHandler(object sender, VersionEventArgs e);
    private short RcdFound8;
    private short IsModified;
    private int recordCount;
    private string scmdbuf;
    private string m_WhereString;
    private bool _Gxremove;
    private DataStore dsDefault;
    private System.Resources.ResourceManager resourceManager;
    private System.Resources.ResourceManager resourceManagerTables;
    private ReadWriteConnection connDefault;
    private ReadWriteCommand cmVersionSelect1;
    private IDataReader VersionSelect1;
    private ReadWriteCommand cmVersionSelect4;
    private IDataReader VersionSelect4;
    private StatementType Gx_mode;
    private StatementType sMode8;
    private readonly string m_SelectString8 = "TM1.`VersionNumber`";

    //CONSTRUCTORS
    public VersionDataAdapter()
    {
    }

    //PRIVATE METHODS
    private void InitializeMembers()
    {
      // Every public entry point calls this first, so each call gets a fresh dataset, fresh
      // resource managers and a fresh DataStore. Any dataset the caller passes in replaces
      // VersionSet afterwards.
      VersionSet = new VersionDataSet();
      // Initialize must run before the DataStore is built, because it adopts the thread's
      // transaction slot into Transaction when none was set. GetReadWriteConnection later receives
      // that value.
      Initialize();
      dsDefault = new DataStore(new MySQLDriverHandler(),
                                      "MySQLDriverCS",
                                      Configuration.ConnectionString,
                                      VallevanTransaction.TransactionSlotName);
    }

    #region IVersionDataAdapter Members
    public System.Data.IDbTransaction Transaction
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


    #region IDataAdapter Members

    public MissingMappingAction MissingMappingAction
    {
      set { }
      get { return MissingMappingAction.Passthrough; }
    }

    public MissingSchemaAction MissingSchemaAction
    {
      set { }
      get { return MissingSchemaAction.Ignore; }
    }

    public ITableMappingCollection TableMappings
    {
      get
      {
        ITableMappingCollection m_TableMappings;

        m_TableMappings = new DataTableMappingCollection();
        return m_TableMappings;
      }
    }

    public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
    {
      DataTable[] tables = new DataTable[dataSet.Tables.Count];
      dataSet.Tables.CopyTo(tables, 0);
      return tables;
    }

    /// <summary>
    /// <para>
    /// Fills a Version row from the database.
    /// </para>
    /// </summary>
    /// <param name="dataSet">
    /// <para>
    /// The VersionDataSet instance to fill from the database.
    /// </para>
    /// </param>
    /// <param name="dataRecord">
    /// <para>
    /// A IDataRecord instance containing the keys to search for.
    /// </para>
    /// </param>
    /// <returns cref="int">
    /// <para>
    /// Always zero for a successfull return.
    /// </para>
    /// </returns>
    public virtual int Fill(VersionDataSet dataSet, IDataRecord dataRecord)
    {
      return Fill(dataSet, (int)dataRecord["VersionNumber"]);
    }

    /// <summary>
    /// <para>
    /// Fills a Version row from the database.
    /// </para>
    /// </summary>
    /// <param name="dataSet">
    /// <para>
    /// The VersionDataSet instance to fill from the database.
    /// </para>
    /// </param>
    /// <param name="dataRecord">
    /// <para>
    /// A dataRow instance containing the keys to search for.
    /// </para>
    /// </param>
    /// <returns cref="int">
    /// <para>
    /// Always zero for a successfull return.
    /// </para>
    /// </returns>
    public virtual int Fill(VersionDataSet dataSet, DataRow dataRecord)
    {
      return Fill(dataSet, (int)dataRecord["VersionNumber"]);
    }

    /// <summary>
    /// <para>
    /// Fills a Version row from the database.
    /// </para>
    /// </summary>
    /// <param name="dataSet">
    /// <para>
    /// The VersionDataSet instance to fill from the database.
    /// </para>
    /// </param>
    /// <param name="versionNumber">
    /// <para>
    /// Too look for.
    /// </para>
    /// </param>
    /// <returns cref="int">
    /// <para>
    /// Always zero for a successfull return.
    /// </para>
    /// </returns>
    public virtual int Fill(VersionDataSet dataSet, int versionNumber)
    {
      // Turns the false return of FillByVersionNumber into VersionNotFoundException, so this
      // overload only returns when a row exists.
      if (!FillByVersionNumber(dataSet, versionNumber))
        throw new VersionNotFoundException(String.Format(CultureInfo.InvariantCulture, this.resourceManager.GetString("inex"), this.resourceManagerTables.GetString("Version")));

      return 0;
    }

    /// <summary>
    /// <para>
    /// Fills a Version DataSet with the Version table.
    /// </para>
    /// </summary>
    /// <param name="dataSet">
    /// <para>
    /// The VersionDataSet instance to fill from the database.
    /// </para>
    /// </param>
    /// <returns cref="int">
    /// <para>
    /// Always zero for a successfull return.
    /// </para>
    /// </returns>
    public virtual int Fill(Vallevan.EnterpriseLibrary.Security.Database.DataSets.VersionDataSet dataSet)
    {
      // Once GetFillParameters has created the parameter array and a value is set, Fill loads the
      // single row whose number is held in the first parameter. The value must parse as an int,
      // or int.Parse throws; with no value set the whole table is loaded.
      if (this.fillDataParameters != null && this.fillDataParameters[0].Value != null)
      {
        Fill(dataSet, int.Parse(this.fillDataParameters[0].Value.ToString()));
      }
      else
      {
        // When the cache already holds the result, Retrieve fills the dataset from it and no
        // database work is done.
        if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "Fill", FillMethod.Fill, new string[0], new object[0]))
        {
          try
          {
            InitializeMembers();
            this.connDefault = this.dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
            VersionSet = dataSet;
            // A start of 0 and a maximum of -1 mean no LIMIT clause, so the whole table is read in
            // VersionNumber order.
            LoadChildVersion(0, -1);
            // The dataset is accepted before it is cached, so the rows that are stored and
            // returned are in the Unchanged state rather than Added.
            dataSet.AcceptChanges();
            EnterpriseLibrary.Instance.GetCache().Add(dataSet, "Fill", FillMethod.Fill, new string[0], new object[0], Configuration.Cache.PrettyOften);
          }
          finally
          {
            Cleanup();
          }
        }
      }
      return 0;
    }

    /// <summary>
    /// <para>
    /// Fills a Version DataSet with the Version table with the given
    ///    VersionNumber.
    /// </para>
    /// </summary>
    /// <param name="dataSet">
    /// <para>
    /// The VersionDataSet instance to fill from the database.
    /// </para>
    /// </param>
    /// <returns cref="bool">
    /// <para>
    /// False if the database row was not found.
    /// </para>
    /// </returns>
    public virtual bool FillByVersionNumber(VersionDataSet dataSet, int versionNumber)
    {
      // The cache key includes the version number, so each number is cached on its own.
      if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillByVersionNumber", FillMethod.FillByVersionNumber, new string[] { "VersionNumber" }, new object[] { versionNumber }))
      {
        this.InitializeMembers();
        this.connDefault = this.dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
        VersionSet = dataSet;
        // This row only carries the key into ScanByVersionNumber as a parameter. It is never added
        // to the table itself, because LoadDataVersion adds only the rows it reads back.
        rowVersion = VersionSet.Version.NewVersionRow();
        rowVersion.VersionNumber = versionNumber;
        try
        {
          // A maximum of -1 means no limit; the WHERE clause on the key already limits the result
          // to one row.
          LoadByVersionNumber(0, -1);
          dataSet.AcceptChanges();
          if (RcdFound8 != 0)
            EnterpriseLibrary.Instance.GetCache().Add(dataSet,
                                                    "FillByVersionNumber",
                                                    FillMethod.FillByVersionNumber,
                                                    new string[] { "VersionNumber" },
                                                    new object[] { versionNumber },
                                                    Configuration.Cache.PrettyOften);
        }
        finally
        {
          Cleanup();
        }
        // RcdFound8 is only read after a real query. On a cache hit the method returns true, since
        // only a found row is cached.
        if (RcdFound8 == 0)
          return false;
      }

      return true;
    }

    /// <summary>
    /// <para>
    /// Fills any DataSet with the result of the Version DataReader.
    /// </para>
    /// </summary>
    /// <param name="dataSet">
    /// <para>
    /// The DataSet instance to fill from the database.
    /// </para>
    /// </param>
    /// <returns>
    /// <para>
    /// Always zero for a successfull return.
    /// </para>
    /// </returns>
    public virtual int Fill(System.Data.DataSet dataSet)
    {
      // A VersionDataSet is filled directly. Any other DataSet is filled through a temporary
      // VersionDataSet whose rows are then merged into it.
      if ((VersionSet = dataSet as VersionDataSet) != null)
        return (Fill(VersionSet));

      VersionSet = new VersionDataSet();
      Fill(VersionSet);
      dataSet.Merge(VersionSet);

      return 0;
    }

    /// <summary>
    /// <para>
    /// Fills a Version DataSet from the database with pagination.
    /// </para>
    /// </summary>
    /// <param name="dataSet">
    /// <para>
    /// The VersionDataSet instance to fill from the database.
    /// </para>
    /// </param>
    /// <param name="startRow">
    /// <para>
    /// Start page row.
    /// </para>
    /// </param>
    /// <param name="maxRows">
    /// <para>
    /// Max page row.
    /// </para>
    /// </param>
    /// <returns cref="int">
    /// <para>
    /// Always zero for a successfull return.
    /// </para>
    /// </returns>
    public virtual int FillPage(VersionDataSet dataSet, int startRow, int maxRows)
    {
      // The page bounds are part of the cache key, so each page is cached separately.
      if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPage", FillMethod.FillPage, new string[0], new object[0], startRow, maxRows))
      {
        InitializeMembers();
        this.connDefault = this.dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
        VersionSet = dataSet;
        try
        {
          // If maxRows is 0, the SQL limit is 0 and the loop reads nothing. If maxRows is
          // negative, the whole table is read.
          LoadChildVersion(startRow, maxRows);
          dataSet.AcceptChanges();
          EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPage", FillMethod.FillPage, new string[0], new object[0], startRow, maxRows, Configuration.Cache.PrettyOften);
        }
        finally
        {
          Cleanup();
        }
      }
      return 0;
    }

    /// <summary>
    /// <para>
    /// Get the number of rows in the Version table.
    /// </para>
    /// </summary>
    /// <returns cref="int">
    /// <para>
    /// Number of rows
    /// </para>
    /// </returns>
    public virtual int GetRecordCount()
    {
      try
      {
        this.InitializeMembers();
        return this.GetInternalRecordCount();
      }
      finally
      {
        Cleanup();
      }
    }

    private int GetInternalRecordCount()
    {
      this.connDefault = this.dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
      this.cmVersionSelect1 = this.connDefault.GetCommand("SELECT COUNT(*) FROM `Version` ", false);
      this.VersionSelect1 = this.cmVersionSelect1.FetchData();
      // A NULL count is read as 0.
      recordCount = this.VersionSelect1.IsDBNull(0) ? 0 : this.VersionSelect1.GetInt32(0);
      this.VersionSelect1.Close();

      return this.recordCount;
    }

    /// <summary>
    /// <para>
    /// Returns the parameters used to fill the dataset.
    /// </para>
    /// </summary>
    /// <returns cref="IDataParameter[]">
    /// <para>
    /// An IDataParameter[] instance which contains the parameters used by
    ///    the data adapter.
    /// </para>
    /// </returns>
    public virtual IDataParameter[] GetFillParameters()
    {
      // Creates the parameter on first call. Once a value is set, Fill(VersionDataSet) is switched
      // to a single-row fill by that parameter's value.
      if (this.fillDataParameters == null)
      {
        DbProviderFactory factory = DbProviderFactories.GetFactory("MySQLDriverCS");
        this.fillDataParameters = new DbParameter[] { factory.CreateParameter() };
        this.fillDataParameters[0].ParameterName = "VersionNumber";
        this.fillDataParameters[0].DbType = DbType.Int32;
      }
      return this.fillDataParameters;
    }

    /// <summary>
    /// <para>
    /// Updates the DataRow contained by the VersionDataSet.
    /// </para>
    /// </summary>
    /// <param name="dataSet">
    /// <para>
    /// The VersionDataSet instance to update to the database.
    /// </para>
    /// </param>
    /// <returns cref="int">
    /// <para>
    /// Always zero for a successfull return.
    /// </para>
    /// </returns>
    public virtual int Update(System.Data.DataSet dataSet)
    {
      InitializeMembers();
      VersionSet = dataSet as VersionDataSet;
      this.connDefault = this.dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
      if (VersionSet != null)
      {
        try
        {
          // The whole batch runs in one database transaction. Any exception rolls everything back
          // and is rethrown, and the dataset's changes are then not accepted.
          this.connDefault.BeginTransaction();
          foreach (VersionDataSet.VersionRow row in VersionSet.Version)
          {
            rowVersion = row;
            // Rows with no pending change are skipped, so unchanged rows produce no queries and no
            // events.
            if (Helpers.IsRowChanged(rowVersion))
            {

              // This must run before the branch below. It sets Gx_mode and _Gxremove from the row
              // state and, for deleted rows, swaps in a copy of the original values. A deleted
              // row's current values cannot be read.
              this.ReadRowVersion();
              if (rowVersion.RowState == DataRowState.Added)
              {
                InsertVersion();
              }
              else
              {
                if (_Gxremove)
                {
                  this.Delete();
                }
                else
                {
                  // Modified rows are only re-checked under a lock and announced through the
                  // events. No UPDATE statement is issued, because the table has only its key
                  // column.
                  UpdateVersion();
                }
              }
            }
          }
          // The cache is refreshed and changes accepted only after the commit, so a failed
          // commit leaves the pending changes in the data set.
          this.connDefault.Commit();
          EnterpriseLibrary.Instance.GetCache().Update(VersionSet, Configuration.Cache.PrettyOften);
          dataSet.AcceptChanges();
        }
        catch (Exception)
        {
          this.connDefault.Rollback();
          throw;
        }
        finally
        {
          Cleanup();
        }
      }
      else
      {
        throw new ArgumentException(this.resourceManager.GetString("nulldset"));
      }
      return 0;
    }
    #endregion

    private void LoadRowVersion()
    {
      AddRowVersion();
    }

    private void ReadRowVersion()
    {
      Gx_mode = Mode.FromRowState(rowVersion.RowState);
      DataRowState state = rowVersion.RowState;
      // Deleted rows take the Delete path in Update. Every other changed row is an insert or an
      // update.
      _Gxremove = rowVersion.RowState == DataRowState.Deleted;
      if (_Gxremove)
        rowVersion = (VersionDataSet.VersionRow)Vallevan.Utils.DataSetUtil.CloneOriginalDataRow(rowVersion);
    }

    private void GetByPrimaryKey()
    {
      ReadWriteCommand cmVersionDataAdapter = this.connDefault.GetCommand("SELECT `VersionNumber` FROM `Version` WHERE `VersionNumber` = @VersionNumber ", false);
      if (cmVersionDataAdapter.IDbCommand.Parameters.Count == 0)
        cmVersionDataAdapter.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@VersionNumber", DbType.Int32));
      cmVersionDataAdapter.SetParameter(0, rowVersion["VersionNumber"]);
      IDataReader reader = cmVersionDataAdapter.FetchData();
      // The key is read back into the row only when a matching row exists. RcdFound8 records
      // whether it did.
      if (cmVersionDataAdapter.HasMoreRows)
      {
        RcdFound8 = 1;
        rowVersion["VersionNumber"] = dsDefault.Db.GetInt32(reader, 0); // VersionNumber
        sMode8 = this.Gx_mode;
        this.Gx_mode = StatementType.Select;
        this.Gx_mode = sMode8;
      }
      else
      {
        RcdFound8 = 0;
      }

      reader.Close();
    }

    private void CheckOptimisticConcurrencyVersion()
    {
      // Insert skips the check because there is no existing row to lock yet.
      if (this.Gx_mode != StatementType.Insert)
      {
        // FOR UPDATE locks the row until the batch transaction ends. A row locked elsewhere raises
        // VersionDataLockedException, and a row that is gone raises VersionDataChangedException.
        ReadWriteCommand cmVersionDataAdapter = this.connDefault.GetCommand("SELECT `VersionNumber` FROM `Version` WHERE `VersionNumber` = @VersionNumber  FOR UPDATE ", false);
        if (cmVersionDataAdapter.IDbCommand.Parameters.Count == 0)
          cmVersionDataAdapter.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@VersionNumber", DbType.Int32));
        cmVersionDataAdapter.SetParameter(0, rowVersion["VersionNumber"]);
        IDataReader reader = cmVersionDataAdapter.FetchData();
        if (cmVersionDataAdapter.Locked)
        {
          reader.Close();
          throw new VersionDataLockedException(String.Format(CultureInfo.InvariantCulture, this.resourceManager.GetString("lock"), this.resourceManagerTables.GetString("Version")));
        }
        if (!cmVersionDataAdapter.HasMoreRows)
        {
          reader.Close();
          throw new VersionDataChangedException(String.Format(CultureInfo.InvariantCulture, this.resourceManager.GetString("waschg"), this.resourceManagerTables.GetString("Version")));
        }

        reader.Close();
      }
    }

    private void InsertVersion()
    {
      // Gx_mode is Insert here, so the check does nothing and only the VersionUpdating event fires
      // before the INSERT.
      CheckOptimisticConcurrencyVersion();
      AfterConfirmVersion();
      ReadWriteCommand cmVersionDataAdapter;
      cmVersionDataAdapter = this.connDefault.GetCommand("INSERT INTO `Version` (`VersionNumber`) VALUES (@VersionNumber)", false);
      if (cmVersionDataAdapter.IDbCommand.Parameters.Count == 0)
        cmVersionDataAdapter.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@VersionNumber", DbType.Int32));
      // With this flag set, a duplicate key is reported through DupKey instead of being raised by
      // the command. It is then turned into VersionDuplicateKeyException.
      cmVersionDataAdapter.ErrorMask |= ErrorMask.INACTIVATE_DUP_KEY;
      cmVersionDataAdapter.SetParameter(0, rowVersion["VersionNumber"]);
      cmVersionDataAdapter.ExecuteStmt();
      if (cmVersionDataAdapter.DupKey)
      {
        throw new VersionDuplicateKeyException(this.resourceManager.GetString("noupdate"));
      }
      OnVersionUpdated(new VersionEventArgs(rowVersion, StatementType.Insert));

      this.EndLevelVersion();
    }

    private void UpdateVersion()
    {
      CheckOptimisticConcurrencyVersion();
      AfterConfirmVersion();
      OnVersionUpdated(new VersionEventArgs(rowVersion, StatementType.Update));
      EndLevelVersion();
    }

    /// <summary>
    /// Metodo para cuando StatementType == DataRowState.Deleted
    /// </summary>
    private void Delete()
    {
      // Forces Delete mode so that the lock check runs and the VersionUpdating event reports the
      // change as a Delete.
      Gx_mode = StatementType.Delete;

      CheckOptimisticConcurrencyVersion();
      AfterConfirmVersion();
      ReadWriteCommand cmVersionDataAdapter = this.connDefault.GetCommand("DELETE FROM `Version`  WHERE `VersionNumber` = @VersionNumber", false);
      if (cmVersionDataAdapter.IDbCommand.Parameters.Count == 0)
        cmVersionDataAdapter.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@VersionNumber", DbType.Int32));
      // A row that is already gone does not raise an error here; the lock check above already
      // requires the row to exist.
      cmVersionDataAdapter.ErrorMask |= ErrorMask.INACTIVATE_NOT_FOUND;
      cmVersionDataAdapter.SetParameter(0, rowVersion["VersionNumber"]);
      cmVersionDataAdapter.ExecuteStmt();
      OnVersionUpdated(new VersionEventArgs(rowVersion, StatementType.Delete));

      // The row here is the detached copy made by ReadRowVersion. The Update loop's AcceptChanges
      // removes the original deleted row.
      rowVersion.Delete();
      sMode8 = this.Gx_mode;
      this.Gx_mode = StatementType.Delete;
      this.EndLevelVersion();
      this.Gx_mode = sMode8;
    }

    private void EndLevelVersion()
    {
      IsModified = 0;
    }

    private void ScanByVersionNumber(int startRow, int maxRows)
    {
      m_WhereString = " WHERE TM1.`VersionNumber` = @VersionNumber";
      // A negative maxRows means no limit. When startRow is 0, only LIMIT n is used; otherwise
      // LIMIT start,n. For example, a start of 20 with a maximum of 10 gives LIMIT 20,10, which is
      // rows 21 to 30.
      if (maxRows >= 0)
      {
        if (startRow == 0)
        {
          scmdbuf = " SELECT " + m_SelectString8 + " FROM `Version` TM1" + m_WhereString + " ORDER BY TM1.`VersionNumber` LIMIT " + maxRows.ToString();
        }
        else
        {
          scmdbuf = " SELECT " + m_SelectString8 + " FROM `Version` TM1" + m_WhereString + " ORDER BY TM1.`VersionNumber` LIMIT " + startRow.ToString() + "," + maxRows.ToString();
        }
      }
      else
      {
        scmdbuf = "SELECT " + m_SelectString8 + " FROM `Version` TM1" + m_WhereString + " ORDER BY TM1.`VersionNumber` ";
      }
      cmVersionSelect4 = this.connDefault.GetCommand(scmdbuf, false);
      if (cmVersionSelect4.IDbCommand.Parameters.Count == 0)
        cmVersionSelect4.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@VersionNumber", DbType.Int32));
      cmVersionSelect4.SetParameter(0, rowVersion["VersionNumber"]);
      VersionSelect4 = cmVersionSelect4.FetchData();
      // RcdFound8 is reset here and set to 1 by ScanLoadVersion only if the reader produced a row.
      RcdFound8 = 0;
      ScanLoadVersion();
    }

    private void ScanStartVersion(int startRow, int maxRows)
    {
      m_WhereString = "";
      if (maxRows >= 0)
      {
        if (startRow == 0)
        {
          scmdbuf = " SELECT " + m_SelectString8 + " FROM `Version` TM1" + m_WhereString + " ORDER BY TM1.`VersionNumber` LIMIT " + maxRows.ToString();
        }
        else
        {
          scmdbuf = " SELECT " + m_SelectString8 + " FROM `Version` TM1" + m_WhereString + " ORDER BY TM1.`VersionNumber` LIMIT " + startRow.ToString() + "," + maxRows.ToString();
        }
      }
      else
      {
        scmdbuf = "SELECT " + m_SelectString8 + " FROM `Version` TM1" + m_WhereString + " ORDER BY TM1.`VersionNumber` ";
      }
      cmVersionSelect4 = this.connDefault.GetCommand(scmdbuf, false);
      VersionSelect4 = cmVersionSelect4.FetchData();
      RcdFound8 = 0;
      ScanLoadVersion();
    }

    private void ScanNextVersion()
    {
      // The reader's result is copied into HasMoreRows, because ScanLoadVersion decides from the
      // command and not from the reader.
      cmVersionSelect4.HasMoreRows = VersionSelect4.Read();
      RcdFound8 = 0;
      ScanLoadVersion();
    }

    private void ScanLoadVersion()
    {
      Gx_mode = StatementType.Select;
      if (cmVersionSelect4.HasMoreRows)
      {
        RcdFound8 = 1;
        // The value is written into the fresh row that CreateNewRowVersion made. Reusing a row
        // that had already been added would overwrite it.
        rowVersion["VersionNumber"] = dsDefault.Db.GetInt32(VersionSelect4, 0); // VersionNumber
      }
    }

    private void ScanEndVersion()
    {
      VersionSelect4.Close();
    }

    private void AfterConfirmVersion()
    {
      OnVersionUpdating(new VersionEventArgs(rowVersion, Gx_mode));
    }

    private void CreateNewRowVersion()
    {
      rowVersion = VersionSet.Version.NewVersionRow();
    }

    private void LoadChildVersion(int startRow, int maxRows)
    {
      CreateNewRowVersion();

      // The EnforceConstraints setting is saved and restored around BeginLoadData and EndLoadData,
      // so the load leaves it as it found it.
      bool enforceConstraints = VersionSet.EnforceConstraints;

      VersionSet.Version.BeginLoadData();
      ScanStartVersion(startRow, maxRows);
      LoadDataVersion(maxRows);
      VersionSet.Version.EndLoadData();
      VersionSet.EnforceConstraints = enforceConstraints;
    }

    private void LoadDataVersion(int maxRows)
    {
      int rowsRead = 0;
      if (RcdFound8 != 0)
      {
        ScanLoadVersion();
        // Stops when the reader is exhausted or when rowsRead reaches maxRows. With maxRows at -1,
        // the count never matches, so every row is read.
        while (RcdFound8 != 0 && (rowsRead != maxRows))
        {
          rowsRead++;

          LoadRowVersion();

          this.CreateNewRowVersion();
          this.ScanNextVersion();
        }
      }
      // When no rows were read, RcdFound8 stays 0. FillByVersionNumber relies on this to report
      // that nothing was found.
      if (rowsRead > 0)
        RcdFound8 = 1; // true
      ScanEndVersion();
    }

    private void LoadByVersionNumber(int startRow, int maxRows)
    {
      bool enforceConstraints = VersionSet.EnforceConstraints;
      VersionSet.Version.BeginLoadData();
      ScanByVersionNumber(startRow, maxRows);
      LoadDataVersion(maxRows);
      VersionSet.Version.EndLoadData();
      VersionSet.EnforceConstraints = enforceConstraints;
    }

    private void AddRowVersion()
    {
      VersionSet.Version.AddVersionRow(rowVersion);
    }

    private VersionUpdateEventHandler versionUpdatedHandler;

    public event VersionUpdateEventHandler VersionUpdated
    {
      // Handlers are added and removed under a lock on the instance. They are then invoked
      // synchronously on the calling thread, inside the open transaction.
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add { versionUpdatedHandler += value; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove { versionUpdatedHandler -= value; }
    }

    private void OnVersionUpdated(VersionEventArgs e)
    {
      if (versionUpdatedHandler != null)
      {
        versionUpdatedHandler(this, e);
      }
    }

    private VersionUpdateEventHandler versionUpdatingHandler;
    public event VersionUpdateEventHandler VersionUpdating
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add { versionUpdatingHandler += value; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove { versionUpdatingHandler -= value; }
    }

    private void OnVersionUpdating(VersionEventArgs e)
    {
      if (versionUpdatingHandler != null)
      {
        versionUpdatingHandler(this, e);
      }
    }

    #region Nested Classes

    public class VersionEventArgs : EventArgs
    {
      VersionDataSet.VersionRow m_dataRow;
      StatementType m_statementType;

      public VersionEventArgs(VersionDataSet.VersionRow row, StatementType statementType)
      {
        m_dataRow = row;
        m_statementType = statementType;
      }

      public StatementType StatementType
      {
        get { return m_statementType; }
      }

      public VersionDataSet.VersionRow Row
      {
        get { return m_dataRow; }
        set { m_dataRow = value; }
      }
    }

    [Serializable]
    public class VersionNotFoundException : DataNotFoundException
    {
      public VersionNotFoundException() : base() { }
      public VersionNotFoundException(string message) : base(message) { }
      public VersionNotFoundException(string message, System.Exception inner) : base(message, inner) { }
      protected VersionNotFoundException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class VersionDataLockedException : DataLockedException
    {
      public VersionDataLockedException() : base() { }
      public VersionDataLockedException(string message) : base(message) { }
      public VersionDataLockedException(string message, System.Exception inner) : base(message, inner) { }
      protected VersionDataLockedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class VersionDataChangedException : DataChangedException
    {
      public VersionDataChangedException() : base() { }
      public VersionDataChangedException(string message) : base(message) { }
      public VersionDataChangedException(string message, System.Exception inner) : base(message, inner) { }
      protected VersionDataChangedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class VersionDuplicateKeyException : DuplicateKeyException
    {
      public VersionDuplicateKeyException() : base() { }
      public VersionDuplicateKeyException(string message) : base(message) { }
      public VersionDuplicateKeyException(string message, System.Exception inner) : base(message, inner) { }
      protected VersionDuplicateKeyException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    #endregion

    #region Housekeeping
    protected void Cleanup()
    {
      // Every public method disposes the DataStore when it finishes. Each call therefore needs
      // InitializeMembers again before any database access.
      dsDefault.Dispose();
    }

    private void Initialize()
    {
      this.resourceManager = Vallevan.Utils.ResourceManager.Instance;
      this.resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", System.Reflection.Assembly.GetExecutingAssembly());
      RcdFound8 = 0;
      scmdbuf = "";
      recordCount = 0;
      _Gxremove = false;
      IsModified = 0;
      m_WhereString = "";
      // A transaction set explicitly takes precedence. Otherwise the one stored in the thread's
      // named slot is used, which may be null.
      if (Transaction == null || Transaction == m_SlotTransaction)
        Transaction = m_SlotTransaction = (IDbTransaction)Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
    }
    #endregion
  }
}
