/*
 * Loads and saves the RolePermission link rows that pair a role with a permission, filling a typed
 * data set joined with role, permission and permission type columns. Each public fill first tries
 * the shared cache. On a miss it resets state, gets a connection from a new DataStore, runs a Scan
 * method and streams the reader into rows through LoadDataRolepermission, then caches the set and
 * disposes the store. Update sends each changed row to an insert, delete or update path inside one
 * transaction. The current row, mode and found flag are shared instance fields, so one instance
 * serves one call at a time.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using System.Data.Common;
using System.Threading;
using Vallevan.Caching;
using Vallevan.Data;
using Vallevan.Utils;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;
using System.Resources;
using System.Reflection;
using System.Globalization;
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries
{
  /// <summary>
  /// Data Adapter Class for RolePermission
  /// </summary>
  public class RolePermissionDataAdapter : IDataAdapter, IRolePermissionDataAdapter
	{
    #region Member Variables 
    
    /// <summary>
    /// The typed set the current call reads into or writes from; each Fill and Update points it at
    /// the caller's set, so loaded rows land directly in the caller's object.
    /// </summary>
    private RolePermissionDataSet RolePermissionSet; 
    
    /// <summary>
    /// Transaction handed to GetReadWriteConnection; either set by the caller through Transaction
    /// or copied from the thread's named data slot by Initialize.
    /// </summary>
    private IDbTransaction daCurrentTransaction;
    /// <summary>
    /// Remembers the transaction last taken from the thread slot, so Initialize can tell one the
    /// caller set (kept) from one it picked up itself (refreshed on every call).
    /// </summary>
    private IDbTransaction m_SlotTransaction;
    /// <summary>
    /// Row the current step works on: scans copy columns into it, LoadRowRolepermission adds it to
    /// the table, and Update points it at each changed row in turn.
    /// </summary>
    private RolePermissionDataSet.RolePermissionRow rowRolePermission;
    /// <summary>
    /// Stays null until GetFillParameters creates it; once its RoleId parameter has a value,
    /// Fill(RolePermissionDataSet) loads that single key instead of the whole table.
    /// </summary>
    private DbParameter[] fillDataParameters = null;

    /// <summary>
    /// Set to 1 while the scan reader sits on a row (or when GetByPrimaryKey finds the key) and to
    /// 0 otherwise; the load loops stop on 0, and FillByRoleIdPermissionId returns false on 0.
    /// </summary>
    private short RcdFound5;
    private short IsModified;
    /// <summary>
    /// Holds the result of the last COUNT query; a DBNull count is stored as 0.
    /// </summary>
    private int recordCount;
    /// <summary>
    /// PermissionTypeId read from the Permission row, paired with the null flag at
    /// m__PermissionTypeIdIsNull; a null id skips the PermissionType lookup and gives scope 0 and
    /// an empty description.
    /// </summary>
    private int m_PermissionTypeId;
    private string scmdbuf;
    /// <summary>
    /// WHERE text spliced into the scan query; empty for the whole-table scan.
    /// </summary>
    private string m_WhereString;
    /// <summary>
    /// True when the row being saved was Deleted in the set; Update uses it to choose the delete
    /// path.
    /// </summary>
    private bool _Gxremove;
    private bool m__PermissionTypeIdIsNull;
    /// <summary>
    /// Select list shared by all four scan queries, so every scan yields the same column layout for
    /// ScanLoadRolepermission.
    /// </summary>
    private readonly string m_SelectString5 = "T3.PermissionTypeId, T3.VallevanObjectName, T4.PermissionScope, T4.PermissionTypeDescription, T3.PermissionName, T2.RoleName, " +
    "TM1.RoleId, TM1.PermissionId";
    /// <summary>
    /// Created fresh by each public call in InitializeMembers and disposed in Cleanup, so no store
    /// outlives a call.
    /// </summary>
    private DataStore dsDefault;
    /// <summary>
    /// Supplies the message templates looked up by key ("inex", "lock", "waschg", "noupdate",
    /// "nulldset").
    /// </summary>
    private System.Resources.ResourceManager resourceManager;
    /// <summary>
    /// Supplies the table display names that are formatted into the message templates.
    /// </summary>
    private System.Resources.ResourceManager resourceManagerTables;
    /// <summary>
    /// Connection for the current call, bound to daCurrentTransaction when one is set.
    /// </summary>
    private ReadWriteConnection connDefault;
    /// <summary>
    /// Commands 1, 2 and 3 back the counts by role, by permission and over the whole table; command
    /// 6 and its reader back every scan and are shared by Scan, Skip, ScanLoad and ScanEnd.
    /// </summary>
    private ReadWriteCommand cmRolePermissionSelect1;
    private IDataReader RolePermissionSelect1 = null;
    private ReadWriteCommand cmRolePermissionSelect2;
    private IDataReader RolePermissionSelect2 = null;
    private ReadWriteCommand cmRolePermissionSelect3;
    private IDataReader RolePermissionSelect3 = null;
    private ReadWriteCommand cmRolePermissionSelect6;
    private IDataReader RolePermissionSelect6 = null;
    /// <summary>
    /// Statement type of the current step: taken from the row state for saves, forced to Select
    /// while loading and to Delete on removal; it decides whether RoleName is sentence-cased and
    /// whether the lock check runs.
    /// </summary>
    StatementType Gx_mode;
    /// <summary>
    /// Saves Gx_mode while a nested step overrides it, so the outer mode can be restored
    /// afterwards.
    /// </summary>
    StatementType sMode5;

    #endregion // Member Variables
		
    #region Constructors 
    /// <summary>
    /// Does nothing; all setup happens in InitializeMembers at the start of each public call, so
    /// Transaction can be set before any call runs.
    /// </summary>
    public RolePermissionDataAdapter()
    {
    }

    #endregion // Constructors

    #region Methods Used To Initialize Data Set And DataTable Types 
    /// <summary>
    /// Must run before any database access in a call; Initialize resolves the transaction from the
    /// thread slot before the DataStore is built with the same slot name.
    /// </summary>
    private void InitializeMembers()
    {
      RolePermissionSet = new RolePermissionDataSet();
      Initialize();
      dsDefault = new DataStore(new ISeriesOleDbHandler(),"System.Data.OleDb",Configuration.ConnectionString,VallevanTransaction.TransactionSlotName);
    }
    #endregion // Methods Used To Initialize Data Set And DataTable Types

    #region Properties 
    /// <summary>
    /// A non-null value set here is kept by Initialize; leaving it null lets each call pick up the
    /// transaction stored in the thread slot.
    /// </summary>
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

    /// <summary>
    /// Always reports Passthrough; the setter ignores its value.
    /// </summary>
    public MissingMappingAction MissingMappingAction
    {
      get {return MissingMappingAction.Passthrough;}
      set {}
    }

    /// <summary>
    /// Always reports Ignore; the setter ignores its value.
    /// </summary>
    public MissingSchemaAction MissingSchemaAction
    {
      get {return MissingSchemaAction.Ignore;}
      set {}
    }

    public ITableMappingCollection TableMappings
    {
      // Returns a new empty collection on every get, so mappings a caller adds are not retained
      // between reads.
      get 
      {
        DataTableMappingCollection TableMappingCollection = new DataTableMappingCollection();
        return TableMappingCollection;
      }
    }
		
    #endregion // Properties

    #region IDataAdapter FillSchema method 
    /// <summary>
    /// Returns the tables already present in the set, copied into a new array, without querying the
    /// database; schemaType does not affect the result.
    /// </summary>
    public virtual DataTable[] FillSchema(DataSet dataSet, System.Data.SchemaType schemaType)
    {
      DataTable[] ret = new DataTable[dataSet.Tables.Count];
      dataSet.Tables.CopyTo(ret, 0);
      return ret;
    }
    #endregion // IDataAdapter FillSchema method

    #region Fill By Primary Key Methods 
    /// <summary>
    /// Key fields are read by column name and unboxed to int, so a DBNull or non-int value throws
    /// InvalidCastException before any query runs.
    /// </summary>
    public virtual int Fill(RolePermissionDataSet dataSet, IDataRecord dataRecord)
    {
      return Fill(dataSet, (int)dataRecord["RoleId"], (int)dataRecord["PermissionId"]);
    }

    public virtual int Fill(RolePermissionDataSet dataSet, DataRow dataRecord)
    {
      return Fill(dataSet, (int)dataRecord["RoleId"], (int)dataRecord["PermissionId"]);
    }

    /// <summary>
    /// Returns 0 when the key is found; otherwise throws RolePermissionNotFoundException, whose
    /// message is the "inex" template filled with the RolePermission display name.
    /// </summary>
    public virtual int Fill(RolePermissionDataSet dataSet, int roleId, int permissionId)
    {
      if (!FillByRoleIdPermissionId(dataSet, roleId, permissionId))
        throw new RolePermissionNotFoundException(string.Format(CultureInfo.InvariantCulture,resourceManager.GetString("inex"),resourceManagerTables.GetString("RolePermission")));
      return 0;
    }
    #endregion // Fill By Primary Key Methods

    #region Fill Methods 
    /// <summary>
    /// Loads one key when fill parameters carry values, otherwise every link in the table; the
    /// whole-table result is cached under "Fill" with no qualifiers.
    /// </summary>
    public virtual int Fill(RolePermissionDataSet dataSet)
    {
      // Only the RoleId parameter's Value is tested; both values are turned into ints through
      // their string form, so a Value of 7 or "7" both give key 7.
      if (null != fillDataParameters && null != fillDataParameters[0].Value)
      {
        Fill(dataSet, int.Parse(fillDataParameters[0].Value.ToString()), int.Parse(fillDataParameters[1].Value.ToString()));
        return 0;
      }

      // On a cache hit the call returns 0 without opening a connection.
      if (EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "Fill", FillMethod.NoQualifiers, new string[0], new object[0]))
        return 0;

      try
      {
        InitializeMembers();
        connDefault =  dsDefault.GetReadWriteConnection(daCurrentTransaction);
        RolePermissionSet = dataSet; 
        // startRow 0 with maxRows -1 loads from the first row with no limit, because the row
        // counter in LoadDataRolepermission starts at 0 and never equals -1.
        LoadChildRolepermission(0,-1);
        // Marks the loaded rows Unchanged, so a later Update on this set does not treat them as
        // Added and try to insert them again.
        dataSet.AcceptChanges();
        EnterpriseLibrary.Instance.GetCache().Add(dataSet, "Fill", FillMethod.NoQualifiers, new string[0], new object[0], Configuration.Cache.PrettyOften);
      }
      finally
      {
        // Disposes the store whether the load finished or threw.
        Cleanup();
      }
      return 0;
    }

    /// <summary>
    /// Builds a detached row carrying the two keys, which ScanByRoleIdPermissionId reads as its
    /// query parameters, then reports whether a matching link was loaded.
    /// </summary>
    public virtual bool FillByRoleIdPermissionId(RolePermissionDataSet dataSet, int roleId, int permissionId)
    {
      // Only loads that found the row are cached, so a cache hit returns true.
      if (EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillByRoleIdPermissionId", FillMethod.Qualifiers, new string[] {"RoleId", "PermissionId"}, new object[] {roleId, permissionId}))
        return true;

      InitializeMembers();
      connDefault =  dsDefault.GetReadWriteConnection(daCurrentTransaction);
      RolePermissionSet = dataSet; 
      // The new row stays detached; it is added to the table only by LoadRowRolepermission when
      // the reader returns a match, so on a miss the set is not changed.
      rowRolePermission = RolePermissionSet.RolePermission.NewRolePermissionRow();
      rowRolePermission.RoleId = roleId;
      rowRolePermission.PermissionId = permissionId;
      try
      {
        LoadByRoleIdPermissionId(0, -1);
        dataSet.AcceptChanges();
        if (RcdFound5 != 0)
          EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillByRoleIdPermissionId", FillMethod.Qualifiers, new string[] {"RoleId", "PermissionId"}, new object[] {roleId, permissionId}, Configuration.Cache.PrettyOften);
      }
      finally
      {
        Cleanup();
      }
      // After LoadDataRolepermission, RcdFound5 is 1 exactly when at least one row was added to
      // the set.
      if (RcdFound5 == 0)
        return false;
      return true;
    }

    /// <summary>
    /// Loads all links of one role in RoleId, PermissionId order and caches them as an entire list
    /// keyed by RoleId.
    /// </summary>
    public virtual int FillByRoleId(RolePermissionDataSet dataSet, int roleId)
    {
      if (EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillByRoleId", FillMethod.EntireList, new string[] {"RoleId"}, new object[] {roleId}))
        return 0;

      InitializeMembers();
      connDefault =  dsDefault.GetReadWriteConnection(daCurrentTransaction);
      RolePermissionSet = dataSet; 
      // Only RoleId is set on this detached row because ScanByRoleId reads just that column as its
      // parameter.
      rowRolePermission = RolePermissionSet.RolePermission.NewRolePermissionRow();
      rowRolePermission.RoleId = roleId;
      try
      {
        LoadByRoleId(0,-1);
        dataSet.AcceptChanges();
        EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillByRoleId", FillMethod.EntireList, new string[] {"RoleId"}, new object[] {roleId}, Configuration.Cache.PrettyOften);
      }
      finally
      {
        Cleanup();
      }
      return 0;
    }

    /// <summary>
    /// Skips startRow rows and loads at most maxRows; for example startRow 20 and maxRows 10 load
    /// the 21st to 30th links of the role. The cache key includes both numbers, so each page is
    /// cached on its own.
    /// </summary>
    public virtual int FillPageByRoleId(RolePermissionDataSet dataSet, int roleId, int startRow, int maxRows)
    {
      if (EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPageByRoleId", FillMethod.Page, new string[] {"RoleId"}, new object[] {roleId}, startRow, maxRows))
        return 0;

      InitializeMembers();
      connDefault =  dsDefault.GetReadWriteConnection(daCurrentTransaction);
      RolePermissionSet = dataSet; 
      rowRolePermission = RolePermissionSet.RolePermission.NewRolePermissionRow();
      rowRolePermission.RoleId = roleId;
      try
      {
        LoadByRoleId(startRow,maxRows);
        dataSet.AcceptChanges();
        EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPageByRoleId", FillMethod.Page, new string[] {"RoleId"}, new object[] {roleId}, startRow, maxRows, Configuration.Cache.PrettyOften);
      }
      finally
      {
        Cleanup();
      }
      return 0;
    }

    /// <summary>
    /// Counts are never cached; each call queries the database.
    /// </summary>
    public virtual int GetRecordCountByRoleId(int roleId)
    {
      try
      {
        InitializeMembers();
        return GetInternalRecordCountByRoleId(roleId);
      }
      finally
      {
        Cleanup();
      }
    }

    /// <summary>
    /// Needs InitializeMembers to have run first, since it uses dsDefault and the resolved
    /// transaction.
    /// </summary>
    private int GetInternalRecordCountByRoleId(int roleId)
    {
      connDefault =  dsDefault.GetReadWriteConnection(daCurrentTransaction);
      cmRolePermissionSelect1 = connDefault.GetNewCommand("SELECT COUNT(*) FROM RolePermission " +
      "WHERE RoleId = ?  FOR FETCH ONLY", false);
      // Adds the parameter only when the command has none, so a command that already carries it is
      // not given a second one.
      if( cmRolePermissionSelect1.IDbCommand.Parameters.Count == 0 )
        cmRolePermissionSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId", DbType.Int32));
      cmRolePermissionSelect1.SetParameter(0, roleId);
      RolePermissionSelect1 = cmRolePermissionSelect1.FetchData();
      // A DBNull count is returned as 0.
      recordCount = RolePermissionSelect1.IsDBNull(0) ? 0 : RolePermissionSelect1.GetInt32(0);
      RolePermissionSelect1.Close();
      return recordCount;
    }

    /// <summary>
    /// Loads all links for one permission in RoleId, PermissionId order and caches them as an
    /// entire list keyed by PermissionId.
    /// </summary>
    public virtual int FillByPermissionId(RolePermissionDataSet dataSet, int permissionId)
    {
      if (EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillByPermissionId", FillMethod.EntireList, new string[] {"PermissionId"}, new object[] {permissionId}))
        return 0;

      InitializeMembers();
      connDefault =  dsDefault.GetReadWriteConnection(daCurrentTransaction);
      RolePermissionSet = dataSet; 
      rowRolePermission = RolePermissionSet.RolePermission.NewRolePermissionRow();
      rowRolePermission.PermissionId = permissionId;
      try
      {
        LoadByPermissionId(0,-1);
        dataSet.AcceptChanges();
        EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillByPermissionId", FillMethod.EntireList, new string[] {"PermissionId"}, new object[] {permissionId}, Configuration.Cache.PrettyOften);
      }
      finally
      {
        Cleanup();
      }
      return 0;
    }

    /// <summary>
    /// Paged variant of FillByPermissionId; skipping and limiting happen in LoadDataRolepermission,
    /// and the cache key includes startRow and maxRows.
    /// </summary>
    public virtual int FillPageByPermissionId(RolePermissionDataSet dataSet, int permissionId, int startRow, int maxRows)
    {
      if (EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPageByPermissionId", FillMethod.Page, new string[] {"PermissionId"}, new object[] {permissionId}, startRow, maxRows))
        return 0;

      InitializeMembers();
      connDefault =  dsDefault.GetReadWriteConnection(daCurrentTransaction);
      RolePermissionSet = dataSet; 
      rowRolePermission = RolePermissionSet.RolePermission.NewRolePermissionRow();
      rowRolePermission.PermissionId = permissionId;
      try
      {
        LoadByPermissionId(startRow,maxRows);
        dataSet.AcceptChanges();
        EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPageByPermissionId", FillMethod.Page, new string[] {"PermissionId"}, new object[] {permissionId}, startRow, maxRows, Configuration.Cache.PrettyOften);
      }
      finally
      {
        Cleanup();
      }
      return 0;
    }

    /// <summary>
    /// Counts the links of one permission straight from the database on every call.
    /// </summary>
    public virtual int GetRecordCountByPermissionId(int permissionId)
    {
      try
      {
        InitializeMembers();
        return GetInternalRecordCountByPermissionId(permissionId);
      }
      finally
      {
        Cleanup();
      }
    }

    /// <summary>
    /// Relies on InitializeMembers having set up dsDefault and the transaction.
    /// </summary>
    private int GetInternalRecordCountByPermissionId(int permissionId)
    {
      connDefault =  dsDefault.GetReadWriteConnection(daCurrentTransaction);
      cmRolePermissionSelect2 = connDefault.GetNewCommand("SELECT COUNT(*) FROM RolePermission " +
      "WHERE PermissionId = ?  FOR FETCH ONLY", false);
      if( cmRolePermissionSelect2.IDbCommand.Parameters.Count == 0 )
        cmRolePermissionSelect2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionId", DbType.Int32));
      cmRolePermissionSelect2.SetParameter(0, permissionId);
      RolePermissionSelect2 = cmRolePermissionSelect2.FetchData();
      recordCount = RolePermissionSelect2.IsDBNull(0) ? 0 : RolePermissionSelect2.GetInt32(0);
      RolePermissionSelect2.Close();
      return recordCount;
    }

    /// <summary>
    /// A typed set is filled in place; any other set receives the rows through Merge, which adds
    /// the typed RolePermission table and its rows to the caller's set.
    /// </summary>
    public virtual int Fill(DataSet dataSet)
    {
      RolePermissionSet = dataSet as RolePermissionDataSet;
      if (RolePermissionSet != null)
      {
        return Fill(RolePermissionSet);
      }
      // The typed fill caches under "Fill", so a later untyped call can be served from the cache
      // as well.
      RolePermissionSet = new RolePermissionDataSet();
      Fill(RolePermissionSet);
      dataSet.Merge(RolePermissionSet);
      return 0;
    }

    /// <summary>
    /// Pages over the whole table in RoleId, PermissionId order; the cache entry has empty key
    /// lists and carries startRow and maxRows.
    /// </summary>
    public virtual int FillPage(RolePermissionDataSet dataSet, int startRow, int maxRows)
    {
      if (EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPage", FillMethod.QualifiersPage, new string[0], new object[0], startRow, maxRows))
        return 0;

      InitializeMembers();
      connDefault =  dsDefault.GetReadWriteConnection(daCurrentTransaction);
      RolePermissionSet = dataSet; 
      try
      {
        LoadChildRolepermission(startRow,maxRows);
        dataSet.AcceptChanges();
        EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPage", FillMethod.QualifiersPage, new string[0], new object[0], startRow, maxRows, Configuration.Cache.PrettyOften);
      }
      finally
      {
        Cleanup();
      }
      return 0;
    }

    /// <summary>
    /// Counts every row of the table on every call, without using the cache.
    /// </summary>
    public virtual int GetRecordCount()
    {
      try
      {
        InitializeMembers();
        return GetInternalRecordCount();
      }
      finally
      {
        Cleanup();
      }
    }

    /// <summary>
    /// Relies on InitializeMembers having set up dsDefault and the transaction.
    /// </summary>
    private int GetInternalRecordCount()
    {
      connDefault =  dsDefault.GetReadWriteConnection(daCurrentTransaction);
      cmRolePermissionSelect3 = connDefault.GetNewCommand("SELECT COUNT(*) FROM RolePermission " + 
      " FOR FETCH ONLY", false);
      RolePermissionSelect3 = cmRolePermissionSelect3.FetchData();
      recordCount = RolePermissionSelect3.IsDBNull(0) ? 0 : RolePermissionSelect3.GetInt32(0);
      RolePermissionSelect3.Close();
      return recordCount;
    }
    #endregion // Fill Methods

    #region Fill Parameters 
    /// <summary>
    /// Creates the two Int32 parameters through the OLE DB provider factory on the first call and
    /// returns the same array afterwards; values a caller sets on it steer the next
    /// Fill(RolePermissionDataSet) to the single-key path.
    /// </summary>
    public virtual IDataParameter[] GetFillParameters()
    {
      if(null == fillDataParameters)
      {
        DbProviderFactory dbProviderFactory = DbProviderFactories.GetFactory("System.Data.OleDb");

        DbParameter parmRoleId = dbProviderFactory.CreateParameter();
        parmRoleId.ParameterName = "RoleId";
        parmRoleId.DbType = DbType.Int32;

        DbParameter parmPermissionId = dbProviderFactory.CreateParameter();
        parmPermissionId.ParameterName = "PermissionId";
        parmPermissionId.DbType = DbType.Int32;

        fillDataParameters = new DbParameter[] {parmRoleId, parmPermissionId};
      }

      return fillDataParameters;
    }
    #endregion // Fill Parameters

    #region Update 
    /// <summary>
    /// Writes every changed row in one transaction: any exception rolls back all rows already
    /// written and is rethrown, and only after a commit are the cache refreshed and the changes
    /// accepted.
    /// </summary>
    public virtual int Update(DataSet dataSet)
    {
      InitializeMembers();
      RolePermissionSet = dataSet as RolePermissionDataSet;
      connDefault =  dsDefault.GetReadWriteConnection(daCurrentTransaction);

      if (RolePermissionSet != null)
      {
        try
        {
          connDefault.BeginTransaction();
          // Rows that Helpers.IsRowChanged reports as unchanged are skipped without touching the
          // database.
          foreach (RolePermissionDataSet.RolePermissionRow dsRow in RolePermissionSet.RolePermission)
          {
            this.rowRolePermission = dsRow;
            if (Helpers.IsRowChanged(rowRolePermission))
            {
              // Sets Gx_mode from the row state and, for a deleted row, swaps in a copy holding
              // its original values before the branch below reads it.
              ReadRowRolepermission();
              // Added rows are inserted, deleted rows removed, and any other changed row goes down
              // the update path.
              if (rowRolePermission.RowState == DataRowState.Added)
                InsertRolepermission();
              else if (_Gxremove)
                Delete();
              else
                UpdateRolepermission();
            }
          }
          // Reached only when every changed row has gone through without an exception.
          connDefault.Commit();
          EnterpriseLibrary.Instance.GetCache().Update(RolePermissionSet, (long)Configuration.Cache.PrettyOften);
          // Accepting after the commit turns saved rows Unchanged and drops deleted ones; on
          // rollback this is skipped, so the pending changes stay in the set for another attempt.
          dataSet.AcceptChanges();
        }
        catch(Exception)
        {
          // Undoes the writes for earlier rows too; the bare throw keeps the original exception
          // and stack.
          connDefault.Rollback();
          throw;
        }
        finally
        {
          Cleanup();
        }
      } 
      else
      {
        throw new System.ArgumentException(resourceManager.GetString("nulldset"));
      }
      return 0;
    }
    #endregion // Update

    #region Methods Used to Handle Load Method 
    /// <summary>
    /// Runs once per reader row: applies load-time actions, then attaches the current row to the
    /// table.
    /// </summary>
    private void LoadRowRolepermission()
    {
      OnLoadActionsRolepermission();
      AddRowRolepermission();
    }

    /// <summary>
    /// Prepares the current row for saving by recording its mode and whether it is being removed.
    /// </summary>
    private void ReadRowRolepermission()
    {
      Gx_mode = Mode.FromRowState(rowRolePermission.RowState);
      DataRowState sState = rowRolePermission.RowState;
      _Gxremove = (rowRolePermission.RowState == DataRowState.Deleted);
      // A Deleted row's current values cannot be read, so the key values for the delete come from
      // a copy of its original version.
      if (_Gxremove)
        rowRolePermission = (RolePermissionDataSet.RolePermissionRow) Vallevan.Utils.DataSetUtil.CloneOriginalDataRow(rowRolePermission);
    }

    /// <summary>
    /// Fills the current row's descriptive columns from its keys with three lookups: role name by
    /// RoleId, permission fields by PermissionId, then permission type fields by the permission's
    /// type id. A missing lookup row leaves those columns unset instead of throwing.
    /// </summary>
    private void LoadRolepermission()
    {
      ReadWriteCommand cmRolePermissionSelectRolePermissionRoleLink1;
      IDataReader RolePermissionSelectRolePermissionRoleLink1 = null;
      ReadWriteCommand cmRolePermissionSelectRolePermissionPermissionLink1;
      IDataReader RolePermissionSelectRolePermissionPermissionLink1 = null;
      ReadWriteCommand cmRolePermissionSelectRolePermissionPermissionPermissionTypeLink1;
      IDataReader RolePermissionSelectRolePermissionPermissionPermissionTypeLink1 = null;
      cmRolePermissionSelectRolePermissionRoleLink1 = connDefault.GetNewCommand("SELECT RoleName FROM Role " +
      "WHERE RoleId = ?  FOR FETCH ONLY", false);
      if( cmRolePermissionSelectRolePermissionRoleLink1.IDbCommand.Parameters.Count == 0 )
        cmRolePermissionSelectRolePermissionRoleLink1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId", DbType.Int32));
      cmRolePermissionSelectRolePermissionRoleLink1.SetParameter(0, rowRolePermission["RoleId"]);
      RolePermissionSelectRolePermissionRoleLink1 = cmRolePermissionSelectRolePermissionRoleLink1.FetchData();
      if (cmRolePermissionSelectRolePermissionRoleLink1.HasMoreRows)
        rowRolePermission["RoleName"] = dsDefault.Db.GetString(RolePermissionSelectRolePermissionRoleLink1,0); // RoleName      
      RolePermissionSelectRolePermissionRoleLink1.Close();

      // Sentence-casing applies only in Insert or Update mode; GetByPrimaryKey sets Select before
      // calling here, so names it loads stay as stored.
      if (!rowRolePermission.IsRoleNameNull())
      {
        if ((Gx_mode == StatementType.Insert)||
        (Gx_mode == StatementType.Update))
        {
          rowRolePermission.RoleName = StringUtil.ToSentenceCase(rowRolePermission.RoleName);
        }
      }

      cmRolePermissionSelectRolePermissionPermissionLink1 = connDefault.GetNewCommand("SELECT PermissionTypeId, VallevanObjectName, PermissionName FROM Permission " +
      "WHERE PermissionId = ?  FOR FETCH ONLY", false);
      if( cmRolePermissionSelectRolePermissionPermissionLink1.IDbCommand.Parameters.Count == 0 )
        cmRolePermissionSelectRolePermissionPermissionLink1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionId", DbType.Int32));
      cmRolePermissionSelectRolePermissionPermissionLink1.SetParameter(0, rowRolePermission["PermissionId"]);
      RolePermissionSelectRolePermissionPermissionLink1 = cmRolePermissionSelectRolePermissionPermissionLink1.FetchData();
      if (cmRolePermissionSelectRolePermissionPermissionLink1.HasMoreRows)
      {
        m_PermissionTypeId = dsDefault.Db.GetInt32(RolePermissionSelectRolePermissionPermissionLink1,0, ref m__PermissionTypeIdIsNull); // PermissionTypeId
        rowRolePermission["VallevanObjectName"] = dsDefault.Db.GetString(RolePermissionSelectRolePermissionPermissionLink1,1); // VallevanObjectName
        rowRolePermission["PermissionName"] = dsDefault.Db.GetString(RolePermissionSelectRolePermissionPermissionLink1,2); // PermissionName
        
        
      }
      RolePermissionSelectRolePermissionPermissionLink1.Close();

      // The PermissionType query runs only when the permission row gave a non-null type id.
      if (!m__PermissionTypeIdIsNull)
      {
        cmRolePermissionSelectRolePermissionPermissionPermissionTypeLink1 = connDefault.GetNewCommand("SELECT PermissionScope, PermissionTypeDescription FROM PermissionType " +
        "WHERE PermissionTypeId = ?  FOR FETCH ONLY", false);
        if( cmRolePermissionSelectRolePermissionPermissionPermissionTypeLink1.IDbCommand.Parameters.Count == 0 )
          cmRolePermissionSelectRolePermissionPermissionPermissionTypeLink1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionTypeId", DbType.Int32));
        cmRolePermissionSelectRolePermissionPermissionPermissionTypeLink1.SetParameter(0, m_PermissionTypeId);
        RolePermissionSelectRolePermissionPermissionPermissionTypeLink1 = cmRolePermissionSelectRolePermissionPermissionPermissionTypeLink1.FetchData();
        if (cmRolePermissionSelectRolePermissionPermissionPermissionTypeLink1.HasMoreRows)
        {
          rowRolePermission["PermissionScope"] = dsDefault.Db.GetInt32(RolePermissionSelectRolePermissionPermissionPermissionTypeLink1,0); // PermissionScope
          rowRolePermission["PermissionTypeDescription"] = dsDefault.Db.GetString(RolePermissionSelectRolePermissionPermissionPermissionTypeLink1,1); // PermissionTypeDescription
          
        }
        RolePermissionSelectRolePermissionPermissionPermissionTypeLink1.Close();
      }
      else
      {
        // Without a type id the row gets scope 0 and an empty description.
        rowRolePermission.PermissionScope = 0;
        rowRolePermission.PermissionTypeDescription = "";
      }
    }

    /// <summary>
    /// Scans set Gx_mode to Select before each row is loaded, so loaded role names are kept exactly
    /// as read.
    /// </summary>
    private void OnLoadActionsRolepermission()
    {
      if (!rowRolePermission.IsRoleNameNull())
      {
        if ((Gx_mode == StatementType.Insert)||
        (Gx_mode == StatementType.Update))
        {
          rowRolePermission.RoleName = StringUtil.ToSentenceCase(rowRolePermission.RoleName);
        }
      }
    }

    #endregion // Methods Used To Handle Load Method

    #region Methods Used To Handle CheckExtendedTable Method 
    /// <summary>
    /// Validates a row's links before insert or update: the permission must exist, its type must
    /// exist when the id is non-null, the scope must be a defined PermissionScopeEnum value, and a
    /// non-null RoleName must match a Role. Each failure throws a specific exception, and RoleId is
    /// replaced by the id found for the name.
    /// </summary>
    private void CheckExtendedTableRolepermission()
    {
      ReadWriteCommand cmRolePermissionSelectRolePermissionPermissionLink1;
      IDataReader RolePermissionSelectRolePermissionPermissionLink1 = null;
      ReadWriteCommand cmRolePermissionSelectRolePermissionPermissionPermissionTypeLink1;
      IDataReader RolePermissionSelectRolePermissionPermissionPermissionTypeLink1 = null;
      ReadWriteCommand cmRolePermissionSelectRolePermissionRoleLink1;
      IDataReader RolePermissionSelectRolePermissionRoleLink1 = null;
      cmRolePermissionSelectRolePermissionPermissionLink1 = connDefault.GetNewCommand("SELECT PermissionTypeId, VallevanObjectName, PermissionName FROM Permission " +
      "WHERE PermissionId = ?  FOR FETCH ONLY", false);
      if( cmRolePermissionSelectRolePermissionPermissionLink1.IDbCommand.Parameters.Count == 0 )
        cmRolePermissionSelectRolePermissionPermissionLink1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionId", DbType.Int32));
      cmRolePermissionSelectRolePermissionPermissionLink1.SetParameter(0, rowRolePermission["PermissionId"]);
      RolePermissionSelectRolePermissionPermissionLink1 = cmRolePermissionSelectRolePermissionPermissionLink1.FetchData();
      // The reader is closed before throwing, so no open reader is left behind when the exception
      // reaches Update's rollback.
      if (!cmRolePermissionSelectRolePermissionPermissionLink1.HasMoreRows)
      {
        RolePermissionSelectRolePermissionPermissionLink1.Close();
        throw new PermissionForeignKeyNotFoundException(string.Format(CultureInfo.InvariantCulture,resourceManager.GetString("inex"),resourceManagerTables.GetString("Permission")));
      }
      // Unlike LoadRolepermission, the permission columns are read unconditionally here because a
      // missing permission has already thrown above.
      m_PermissionTypeId = dsDefault.Db.GetInt32(RolePermissionSelectRolePermissionPermissionLink1,0, ref m__PermissionTypeIdIsNull); // PermissionTypeId
      rowRolePermission["VallevanObjectName"] = dsDefault.Db.GetString(RolePermissionSelectRolePermissionPermissionLink1,1); // VallevanObjectName
      rowRolePermission["PermissionName"] = dsDefault.Db.GetString(RolePermissionSelectRolePermissionPermissionLink1,2); // PermissionName
      
      RolePermissionSelectRolePermissionPermissionLink1.Close();

      if (!m__PermissionTypeIdIsNull)
      {
        cmRolePermissionSelectRolePermissionPermissionPermissionTypeLink1 = connDefault.GetNewCommand("SELECT PermissionScope, PermissionTypeDescription FROM PermissionType " +
        "WHERE PermissionTypeId = ?  FOR FETCH ONLY", false);
        if( cmRolePermissionSelectRolePermissionPermissionPermissionTypeLink1.IDbCommand.Parameters.Count == 0 )
          cmRolePermissionSelectRolePermissionPermissionPermissionTypeLink1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionTypeId", DbType.Int32));
        cmRolePermissionSelectRolePermissionPermissionPermissionTypeLink1.SetParameter(0, m_PermissionTypeId);
        RolePermissionSelectRolePermissionPermissionPermissionTypeLink1 = cmRolePermissionSelectRolePermissionPermissionPermissionTypeLink1.FetchData();
        if (!cmRolePermissionSelectRolePermissionPermissionPermissionTypeLink1.HasMoreRows)
        {
          RolePermissionSelectRolePermissionPermissionPermissionTypeLink1.Close();
          throw new PermissionTypeForeignKeyNotFoundException(string.Format(CultureInfo.InvariantCulture,resourceManager.GetString("inex"),resourceManagerTables.GetString("PermissionType")));
        }
        rowRolePermission["PermissionScope"] = dsDefault.Db.GetInt32(RolePermissionSelectRolePermissionPermissionPermissionTypeLink1,0); // PermissionScope
        rowRolePermission["PermissionTypeDescription"] = dsDefault.Db.GetString(RolePermissionSelectRolePermissionPermissionPermissionTypeLink1,1); // PermissionTypeDescription
        
        RolePermissionSelectRolePermissionPermissionPermissionTypeLink1.Close();
      }
      else
      {
        // A null type id gives scope 0, which must still pass the check below; it succeeds only if
        // 0 is a defined PermissionScopeEnum value.
        rowRolePermission.PermissionScope = 0;
        rowRolePermission.PermissionTypeDescription = "";
      }

      // The scope is cast to int for Enum.IsDefined; a null scope is not checked.
      if ((!rowRolePermission.IsPermissionScopeNull())&&
      (!Enum.IsDefined(typeof(PermissionScopeEnum),(int)rowRolePermission.PermissionScope)))
      {
        throw new PermissionScopeInvalidValue("Invalid Component Type Value");
      }

      // On insert or update the name is sentence-cased before it is used in the Role lookup below.
      if (!rowRolePermission.IsRoleNameNull())
      {
        if ((Gx_mode == StatementType.Insert)||
        (Gx_mode == StatementType.Update))
        {
          rowRolePermission.RoleName = StringUtil.ToSentenceCase(rowRolePermission.RoleName);
        }
      }

      // The role is resolved by name, not by the row's RoleId; the first matching Role row's id
      // overwrites RoleId, so the inserted key is the one found for the name.
      if (!rowRolePermission.IsRoleNameNull())
      {
        cmRolePermissionSelectRolePermissionRoleLink1 = connDefault.GetNewCommand("SELECT RoleId FROM Role " +
        "WHERE RoleName = ?  FOR FETCH ONLY", false);
        if( cmRolePermissionSelectRolePermissionRoleLink1.IDbCommand.Parameters.Count == 0 )
          cmRolePermissionSelectRolePermissionRoleLink1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleName", DbType.AnsiString,255));
        cmRolePermissionSelectRolePermissionRoleLink1.SetParameter(0, rowRolePermission["RoleName"]);
        RolePermissionSelectRolePermissionRoleLink1 = cmRolePermissionSelectRolePermissionRoleLink1.FetchData();
        if (!cmRolePermissionSelectRolePermissionRoleLink1.HasMoreRows)
        {
          RolePermissionSelectRolePermissionRoleLink1.Close();
          throw new RoleForeignKeyNotFoundException(string.Format(CultureInfo.InvariantCulture,resourceManager.GetString("inex"),resourceManagerTables.GetString("Role")));
        }
        rowRolePermission["RoleId"] = dsDefault.Db.GetInt32(RolePermissionSelectRolePermissionRoleLink1,0); // RoleId
        RolePermissionSelectRolePermissionRoleLink1.Close();

      }
      else
      {
        // Without a RoleName the row's RoleId is kept and the name becomes an empty string.
        rowRolePermission.RoleName = "";
      }
    }

    #endregion

    #region GetByPrimaryKey Method 
    /// <summary>
    /// Checks that the current row's key exists and sets RcdFound5 to 1 or 0; when found it reloads
    /// the descriptive columns through LoadRolepermission.
    /// </summary>
    private void GetByPrimaryKey()
    {
      ReadWriteCommand cmRolePermissionSelectrp15 = connDefault.GetNewCommand("SELECT RoleId, PermissionId FROM RolePermission " +
      "WHERE RoleId = ? AND PermissionId = ? " +
      " FOR FETCH ONLY", false);
      if( cmRolePermissionSelectrp15.IDbCommand.Parameters.Count == 0 )
      {
        cmRolePermissionSelectrp15.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId", DbType.Int32));
        cmRolePermissionSelectrp15.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionId", DbType.Int32));
      }
      cmRolePermissionSelectrp15.SetParameter(0, rowRolePermission["RoleId"]);
      cmRolePermissionSelectrp15.SetParameter(1, rowRolePermission["PermissionId"]);
      IDataReader RolePermissionSelectrp15 = cmRolePermissionSelectrp15.FetchData();
      if (cmRolePermissionSelectrp15.HasMoreRows)
      {
        RcdFound5 = 1;
        rowRolePermission["RoleId"] = dsDefault.Db.GetInt32(RolePermissionSelectrp15, 0); // RoleId
        rowRolePermission["PermissionId"] = dsDefault.Db.GetInt32(RolePermissionSelectrp15, 1); // PermissionId
        
        // Saves the caller's mode and runs LoadRolepermission in Select mode so no sentence-casing
        // happens, then restores the mode.
        sMode5 = Gx_mode;
        Gx_mode = StatementType.Select;
        LoadRolepermission();
	      Gx_mode = sMode5;
	    }
	    else
 	    {
 		    RcdFound5 = 0;
 	    }
 	    RolePermissionSelectrp15.Close();
 	  }
    #endregion // GetByPrimaryKey Method

    #region Methods Used To Handle OptimisticConcurrency 
    /// <summary>
    /// For every mode except Insert, re-reads the key with FOR UPDATE inside the save transaction.
    /// A lock held elsewhere throws RolePermissionDataLockedException, and a key no longer present
    /// throws RolePermissionDataChangedException. Insert skips this because the row does not exist
    /// yet.
    /// </summary>
    private void CheckOptimisticConcurrencyRolepermission()
    {
      if (Gx_mode != StatementType.Insert)
      {
        ReadWriteCommand cmRolePermissionSelectrp16 = connDefault.GetNewCommand("SELECT RoleId, PermissionId FROM RolePermission " +
        "WHERE RoleId = ? AND PermissionId = ? " +
        " FOR UPDATE ", false);
        if( cmRolePermissionSelectrp16.IDbCommand.Parameters.Count == 0 )
        {
          cmRolePermissionSelectrp16.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId", DbType.Int32));
          cmRolePermissionSelectrp16.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionId", DbType.Int32));
        }
        cmRolePermissionSelectrp16.SetParameter(0, rowRolePermission["RoleId"]);
        cmRolePermissionSelectrp16.SetParameter(1, rowRolePermission["PermissionId"]);
				IDataReader RolePermissionSelectrp16 = cmRolePermissionSelectrp16.FetchData();

        if (cmRolePermissionSelectrp16.Locked)
        {
          RolePermissionSelectrp16.Close();
          // Message is the "lock" template filled with the RolePermission display name.
          throw new RolePermissionDataLockedException(string.Format(CultureInfo.InvariantCulture,resourceManager.GetString("lock"),resourceManagerTables.GetString("RolePermission")));
        }
        if (!cmRolePermissionSelectrp16.HasMoreRows)
        {
          RolePermissionSelectrp16.Close();
          // The key vanished since the set was loaded; the message uses the "waschg" template.
          throw new RolePermissionDataChangedException(string.Format(CultureInfo.InvariantCulture,resourceManager.GetString("waschg"),resourceManagerTables.GetString("RolePermission")));
        }
        RolePermissionSelectrp16.Close();
      }
    }
    #endregion // Methods Used To Handle OptimisticConcurrency

    #region Methods Used To Handle Insert 
    /// <summary>
    /// Order matters: the lock check (a no-op for Insert), then link validation, which may rewrite
    /// RoleId, then the Updating event, and only then the INSERT. Handlers of the Updating event
    /// can therefore still change the key values that get written.
    /// </summary>
    private void InsertRolepermission()
    {
      CheckOptimisticConcurrencyRolepermission();
      CheckExtendedTableRolepermission();
      AfterConfirmRolepermission();
      ReadWriteCommand cmRolePermissionInsertrp16 = connDefault.GetNewCommand("INSERT INTO RolePermission (RoleId, PermissionId) VALUES (?, ?)", false);
      if( cmRolePermissionInsertrp16.IDbCommand.Parameters.Count == 0 )
      {
        cmRolePermissionInsertrp16.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId", DbType.Int32));
        cmRolePermissionInsertrp16.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionId", DbType.Int32));
      }
      // Adds DupKey to the command's error mask, and the DupKey test after execution turns a
      // duplicate key into RolePermissionDuplicateKeyException.
      cmRolePermissionInsertrp16.ErrorMask = cmRolePermissionInsertrp16.ErrorMask | ErrorMask.DupKey;
      cmRolePermissionInsertrp16.SetParameter(0, rowRolePermission["RoleId"]);
      cmRolePermissionInsertrp16.SetParameter(1, rowRolePermission["PermissionId"]);
      cmRolePermissionInsertrp16.ExecuteStmt();
      if (cmRolePermissionInsertrp16.DupKey)
        throw new RolePermissionDuplicateKeyException(resourceManager.GetString("noupdate"));
      // Updated is raised only after the INSERT has run without a duplicate key.
      OnRolePermissionUpdated(new RolePermissionEventArgs(rowRolePermission, StatementType.Insert)); 
      EndLevelRolepermission();
    }
    #endregion // Methods Used To Handle Insert

    #region Methods Used To Handle Update 
    /// <summary>
    /// Locks and validates the row and raises both events; no SQL write is issued on this path.
    /// </summary>
    private void UpdateRolepermission()
    {
      CheckOptimisticConcurrencyRolepermission();
      CheckExtendedTableRolepermission();
      AfterConfirmRolepermission();
      OnRolePermissionUpdated(new RolePermissionEventArgs(rowRolePermission, StatementType.Update));
      EndLevelRolepermission();
    }
    #endregion // Methods Used To Handle Update

    #region Methods Used To Handle Delete 
    /// <summary>
    /// Forces Delete mode so the lock check runs and sentence-casing is skipped, fills the
    /// descriptive columns for event handlers, raises Updating, deletes by key, then raises
    /// Updated.
    /// </summary>
    private void Delete()
    {
      Gx_mode = StatementType.Delete;
      CheckOptimisticConcurrencyRolepermission();
      OnDeleteControlsRolepermission();
      AfterConfirmRolepermission();
      ReadWriteCommand cmRolePermissionDeleterp18 = connDefault.GetNewCommand("DELETE FROM RolePermission " +
      " WHERE RoleId = ? AND PermissionId = ?", false);
      if( cmRolePermissionDeleterp18.IDbCommand.Parameters.Count == 0 )
      {
        cmRolePermissionDeleterp18.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId", DbType.Int32));
        cmRolePermissionDeleterp18.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionId", DbType.Int32));
      }
	    // Adds KeyOk to the error mask before the DELETE runs.
	    cmRolePermissionDeleterp18.ErrorMask = cmRolePermissionDeleterp18.ErrorMask | ErrorMask.KeyOk;
      cmRolePermissionDeleterp18.SetParameter(0, rowRolePermission["RoleId"]);
      cmRolePermissionDeleterp18.SetParameter(1, rowRolePermission["PermissionId"]);
	    cmRolePermissionDeleterp18.ExecuteStmt();
      OnRolePermissionUpdated(new RolePermissionEventArgs(rowRolePermission, StatementType.Delete));
      // Marks the working row, which after ReadRowRolepermission is the copy of the original
      // values, as deleted.
      rowRolePermission.Delete();
      sMode5 = Gx_mode;
      Gx_mode = StatementType.Delete;
      EndLevelRolepermission();
      Gx_mode = sMode5;
    }

    /// <summary>
    /// Performs the same three lookups as LoadRolepermission so the row passed to the delete events
    /// carries role, permission and type fields; missing rows leave fields unchanged. Casing is
    /// skipped because Delete sets the mode first.
    /// </summary>
    private void OnDeleteControlsRolepermission()
    {
      ReadWriteCommand cmRolePermissionSelectRolePermissionPermissionLink1;
      IDataReader RolePermissionSelectRolePermissionPermissionLink1 = null;
      ReadWriteCommand cmRolePermissionSelectRolePermissionPermissionPermissionTypeLink1;
      IDataReader RolePermissionSelectRolePermissionPermissionPermissionTypeLink1 = null;
      ReadWriteCommand cmRolePermissionSelectRolePermissionRoleLink1;
      IDataReader RolePermissionSelectRolePermissionRoleLink1 = null;
      cmRolePermissionSelectRolePermissionRoleLink1 = connDefault.GetNewCommand("SELECT RoleName FROM Role " +
      "WHERE RoleId = ?  FOR FETCH ONLY", false);
      if( cmRolePermissionSelectRolePermissionRoleLink1.IDbCommand.Parameters.Count == 0 )
        cmRolePermissionSelectRolePermissionRoleLink1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId", DbType.Int32));
      cmRolePermissionSelectRolePermissionRoleLink1.SetParameter(0, rowRolePermission["RoleId"]);
      RolePermissionSelectRolePermissionRoleLink1 = cmRolePermissionSelectRolePermissionRoleLink1.FetchData();
      if (cmRolePermissionSelectRolePermissionRoleLink1.HasMoreRows)
        rowRolePermission["RoleName"] = dsDefault.Db.GetString(RolePermissionSelectRolePermissionRoleLink1,0); // RoleName      
      RolePermissionSelectRolePermissionRoleLink1.Close();

      if (!rowRolePermission.IsRoleNameNull())
      {
        if ((Gx_mode == StatementType.Insert)||
        (Gx_mode == StatementType.Update))
        {
          rowRolePermission.RoleName = StringUtil.ToSentenceCase(rowRolePermission.RoleName);
        }
      }

      cmRolePermissionSelectRolePermissionPermissionLink1 = connDefault.GetNewCommand("SELECT PermissionTypeId, VallevanObjectName, PermissionName FROM Permission " +
      "WHERE PermissionId = ?  FOR FETCH ONLY", false);
      if( cmRolePermissionSelectRolePermissionPermissionLink1.IDbCommand.Parameters.Count == 0 )
        cmRolePermissionSelectRolePermissionPermissionLink1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionId", DbType.Int32));
      cmRolePermissionSelectRolePermissionPermissionLink1.SetParameter(0, rowRolePermission["PermissionId"]);
      RolePermissionSelectRolePermissionPermissionLink1 = cmRolePermissionSelectRolePermissionPermissionLink1.FetchData();
      if (cmRolePermissionSelectRolePermissionPermissionLink1.HasMoreRows)
      {
        m_PermissionTypeId = dsDefault.Db.GetInt32(RolePermissionSelectRolePermissionPermissionLink1,0, ref m__PermissionTypeIdIsNull); // PermissionTypeId
        rowRolePermission["VallevanObjectName"] = dsDefault.Db.GetString(RolePermissionSelectRolePermissionPermissionLink1,1); // VallevanObjectName
        rowRolePermission["PermissionName"] = dsDefault.Db.GetString(RolePermissionSelectRolePermissionPermissionLink1,2); // PermissionName
        
      }
      RolePermissionSelectRolePermissionPermissionLink1.Close();

      // The type lookup runs only for a non-null PermissionTypeId; otherwise scope 0 and an empty
      // description are set.
      if (!m__PermissionTypeIdIsNull)
      {
        cmRolePermissionSelectRolePermissionPermissionPermissionTypeLink1 = connDefault.GetNewCommand("SELECT PermissionScope, PermissionTypeDescription FROM PermissionType " +
        "WHERE PermissionTypeId = ?  FOR FETCH ONLY", false);
        if( cmRolePermissionSelectRolePermissionPermissionPermissionTypeLink1.IDbCommand.Parameters.Count == 0 )
          cmRolePermissionSelectRolePermissionPermissionPermissionTypeLink1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionTypeId", DbType.Int32));
        cmRolePermissionSelectRolePermissionPermissionPermissionTypeLink1.SetParameter(0, m_PermissionTypeId);
        RolePermissionSelectRolePermissionPermissionPermissionTypeLink1 = cmRolePermissionSelectRolePermissionPermissionPermissionTypeLink1.FetchData();
        if (cmRolePermissionSelectRolePermissionPermissionPermissionTypeLink1.HasMoreRows)
        {
          rowRolePermission["PermissionScope"] = dsDefault.Db.GetInt32(RolePermissionSelectRolePermissionPermissionPermissionTypeLink1,0); // PermissionScope
          rowRolePermission["PermissionTypeDescription"] = dsDefault.Db.GetString(RolePermissionSelectRolePermissionPermissionPermissionTypeLink1,1); // PermissionTypeDescription
          
        }
        RolePermissionSelectRolePermissionPermissionPermissionTypeLink1.Close();
      }
      else
      {
        rowRolePermission.PermissionScope = 0;
        rowRolePermission.PermissionTypeDescription = "";
      }
    }

    /// <summary>
    /// Resets IsModified at the end of each save path.
    /// </summary>
    private void EndLevelRolepermission()
    {
      IsModified = 0;
    }
    #endregion // Methods Used To Handle Delete

    #region Scanning methods 
    /// <summary>
    /// Filters the joined query by both keys. Because all three joins are INNER, a link whose role,
    /// permission or permission type row is missing (or whose permission has a null type id) is not
    /// returned. Paging is applied by LoadDataRolepermission, not in the SQL.
    /// </summary>
    private void ScanByRoleIdPermissionId(int startRow,int maxRows)
    {
      m_WhereString = " WHERE TM1.RoleId = ? and TM1.PermissionId = ?";
      scmdbuf = "SELECT " + m_SelectString5 + "  FROM (((RolePermission TM1 " +
      "INNER JOIN Role T2 ON T2.RoleId = TM1.RoleId) " +
      "INNER JOIN Permission T3 ON T3.PermissionId = TM1.PermissionId) " +
      "INNER JOIN PermissionType T4 ON T4.PermissionTypeId = T3.PermissionTypeId)" + m_WhereString + "  ORDER BY TM1.RoleId, TM1.PermissionId " + " FOR FETCH ONLY";
      cmRolePermissionSelect6 = connDefault.GetNewCommand(scmdbuf, false);
      if( cmRolePermissionSelect6.IDbCommand.Parameters.Count == 0 )
      {
        cmRolePermissionSelect6.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId", DbType.Int32));
        cmRolePermissionSelect6.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionId", DbType.Int32));
      }
      // Parameter values come from the detached row filled by FillByRoleIdPermissionId.
      cmRolePermissionSelect6.SetParameter(0, rowRolePermission["RoleId"]);
      cmRolePermissionSelect6.SetParameter(1, rowRolePermission["PermissionId"]);
      // ScanLoadRolepermission tests HasMoreRows right after this call, so the code relies on
      // FetchData leaving the command positioned on the first row when one exists.
      RolePermissionSelect6 = cmRolePermissionSelect6.FetchData();
      // Cleared before the load so that an empty result leaves it at 0.
      RcdFound5 = 0;
      ScanLoadRolepermission();
    }

    /// <summary>
    /// Same joined query filtered only by PermissionId; the value comes from the detached row set
    /// in FillByPermissionId or FillPageByPermissionId.
    /// </summary>
    private void ScanByPermissionId(int startRow,int maxRows)
    {
      m_WhereString = " WHERE TM1.PermissionId = ?";
      scmdbuf = "SELECT " + m_SelectString5 + "  FROM (((RolePermission TM1 " +
      "INNER JOIN Role T2 ON T2.RoleId = TM1.RoleId) " +
      "INNER JOIN Permission T3 ON T3.PermissionId = TM1.PermissionId) " +
      "INNER JOIN PermissionType T4 ON T4.PermissionTypeId = T3.PermissionTypeId)" + m_WhereString + "  ORDER BY TM1.RoleId, TM1.PermissionId " + " FOR FETCH ONLY";
      cmRolePermissionSelect6 = connDefault.GetNewCommand(scmdbuf, false);
      if( cmRolePermissionSelect6.IDbCommand.Parameters.Count == 0 )
      {
        cmRolePermissionSelect6.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionId", DbType.Int32));
      }
      cmRolePermissionSelect6.SetParameter(0, rowRolePermission["PermissionId"]);
      RolePermissionSelect6 = cmRolePermissionSelect6.FetchData();
      RcdFound5 = 0;
      ScanLoadRolepermission();
    }

    /// <summary>
    /// Same joined query filtered only by RoleId; the value comes from the detached row set in
    /// FillByRoleId or FillPageByRoleId.
    /// </summary>
    private void ScanByRoleId(int startRow,int maxRows)
    {
      m_WhereString = " WHERE TM1.RoleId = ?";
      scmdbuf = "SELECT " + m_SelectString5 + "  FROM (((RolePermission TM1 " +
      "INNER JOIN Role T2 ON T2.RoleId = TM1.RoleId) " +
      "INNER JOIN Permission T3 ON T3.PermissionId = TM1.PermissionId) " +
      "INNER JOIN PermissionType T4 ON T4.PermissionTypeId = T3.PermissionTypeId)" + m_WhereString + "  ORDER BY TM1.RoleId, TM1.PermissionId " + " FOR FETCH ONLY";
      cmRolePermissionSelect6 = connDefault.GetNewCommand(scmdbuf, false);
      if( cmRolePermissionSelect6.IDbCommand.Parameters.Count == 0 )
      {
        cmRolePermissionSelect6.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId", DbType.Int32));
      }
      cmRolePermissionSelect6.SetParameter(0, rowRolePermission["RoleId"]);
      RolePermissionSelect6 = cmRolePermissionSelect6.FetchData();
      RcdFound5 = 0;
      ScanLoadRolepermission();
    }

    /// <summary>
    /// Whole-table scan: the WHERE text is empty, so every fully joined link is returned in key
    /// order.
    /// </summary>
    private void ScanStartRolepermission(int startRow,int maxRows)
    {
      m_WhereString = "";
      scmdbuf = "SELECT " + m_SelectString5 + "  FROM (((RolePermission TM1 " +
      "INNER JOIN Role T2 ON T2.RoleId = TM1.RoleId) " +
      "INNER JOIN Permission T3 ON T3.PermissionId = TM1.PermissionId) " +
      "INNER JOIN PermissionType T4 ON T4.PermissionTypeId = T3.PermissionTypeId)" + m_WhereString + "  ORDER BY TM1.RoleId, TM1.PermissionId " + " FOR FETCH ONLY";
      cmRolePermissionSelect6 = connDefault.GetNewCommand(scmdbuf, false);
      RolePermissionSelect6 = cmRolePermissionSelect6.FetchData();
      RcdFound5 = 0;
      ScanLoadRolepermission();
    }

    /// <summary>
    /// Advances the reader, records whether a row was found and copies its columns into the current
    /// row, which the caller has just replaced with a fresh one.
    /// </summary>
    private void ScanNextRolepermission()
    {
      cmRolePermissionSelect6.HasMoreRows = RolePermissionSelect6.Read();
      RcdFound5 = 0;
      ScanLoadRolepermission();
    }

    /// <summary>
    /// Advances the reader without copying columns; used only to skip the leading rows of a page.
    /// </summary>
    private void SkipNextRolepermission()
    {
      cmRolePermissionSelect6.HasMoreRows = RolePermissionSelect6.Read();
      RcdFound5 = 0;
      if (cmRolePermissionSelect6.HasMoreRows) 
          RcdFound5 = 1;
    }

    /// <summary>
    /// Column ordinals follow m_SelectString5: 0 PermissionTypeId, 1 VallevanObjectName, 2
    /// PermissionScope, 3 PermissionTypeDescription, 4 PermissionName, 5 RoleName, 6 RoleId, 7
    /// PermissionId. Changing the select list means changing these indexes too.
    /// </summary>
    private void ScanLoadRolepermission()
    {
      // Select mode keeps OnLoadActionsRolepermission from sentence-casing names read from the
      // database.
      Gx_mode = StatementType.Select;
      if (cmRolePermissionSelect6.HasMoreRows)
      {
        RcdFound5 = 1;
        m_PermissionTypeId = dsDefault.Db.GetInt32(RolePermissionSelect6, 0, ref m__PermissionTypeIdIsNull); // PermissionTypeId
        rowRolePermission["VallevanObjectName"] = dsDefault.Db.GetString(RolePermissionSelect6, 1); // VallevanObjectName
        rowRolePermission["PermissionScope"] = dsDefault.Db.GetInt32(RolePermissionSelect6, 2); // PermissionScope
        rowRolePermission["PermissionTypeDescription"] = dsDefault.Db.GetString(RolePermissionSelect6, 3); // PermissionTypeDescription
        rowRolePermission["PermissionName"] = dsDefault.Db.GetString(RolePermissionSelect6, 4); // PermissionName
        rowRolePermission["RoleName"] = dsDefault.Db.GetString(RolePermissionSelect6, 5); // RoleName
        rowRolePermission["RoleId"] = dsDefault.Db.GetInt32(RolePermissionSelect6, 6); // RoleId
        rowRolePermission["PermissionId"] = dsDefault.Db.GetInt32(RolePermissionSelect6, 7); // PermissionId
        rowRolePermission["RoleName"] = dsDefault.Db.GetString(RolePermissionSelect6, 5); // RoleName 
        m_PermissionTypeId = dsDefault.Db.GetInt32(RolePermissionSelect6, 0, ref m__PermissionTypeIdIsNull); // PermissionTypeId
        rowRolePermission["VallevanObjectName"] = dsDefault.Db.GetString(RolePermissionSelect6, 1); // VallevanObjectName
        rowRolePermission["PermissionName"] = dsDefault.Db.GetString(RolePermissionSelect6, 4); // PermissionName 
        rowRolePermission["PermissionScope"] = dsDefault.Db.GetInt32(RolePermissionSelect6, 2); // PermissionScope
        rowRolePermission["PermissionTypeDescription"] = dsDefault.Db.GetString(RolePermissionSelect6, 3); // PermissionTypeDescription 
      }
    }

    /// <summary>
    /// Closes the scan reader; LoadDataRolepermission calls this once the loop ends.
    /// </summary>
    private void ScanEndRolepermission()
    {
      RolePermissionSelect6.Close();
    }
    #endregion // Scanning methods

    #region private Methods

    /// <summary>
    /// Raises RolePermissionUpdating with the current mode before the write; an exception thrown by
    /// a handler reaches Update's catch and rolls back the whole batch.
    /// </summary>
    private void AfterConfirmRolepermission()
    {
      OnRolePermissionUpdating(new RolePermissionEventArgs(rowRolePermission, Gx_mode));
    }
    /// <summary>
    /// A fresh detached row is needed before each scan load, because the previous one has already
    /// been added to the table.
    /// </summary>
    private void CreateNewRowRolepermission()
    {
      rowRolePermission = RolePermissionSet.RolePermission.NewRolePermissionRow();
    }

    /// <summary>
    /// Loads a page of the whole table; the first row is created before ScanStartRolepermission
    /// because the scan writes into it. BeginLoadData and EndLoadData bracket the bulk add, and the
    /// set's EnforceConstraints value is saved and restored around it.
    /// </summary>
    private void LoadChildRolepermission(int startRow,int maxRows)
    {
      CreateNewRowRolepermission();
      bool currentConstraints = RolePermissionSet.EnforceConstraints;
      RolePermissionSet.RolePermission.BeginLoadData();
      ScanStartRolepermission(startRow,maxRows);
      LoadDataRolepermission(startRow,maxRows);
      RolePermissionSet.RolePermission.EndLoadData();
      RolePermissionSet.EnforceConstraints = currentConstraints;
    }

    /// <summary>
    /// Worked example with rows A, B, C, D, startRow 1 and maxRows 2: the scan sits on A, one skip
    /// moves to B, B is loaded and added, C is loaded and added, and the counter reaches 2 and
    /// stops, so B and C are added. With maxRows -1 it runs to the end; with maxRows 0 nothing is
    /// added.
    /// </summary>
    private void LoadDataRolepermission(int startRow,int maxRows)
    {
      // Skipping stops early when the reader runs out, so a startRow past the end adds no rows.
      for (; RcdFound5 != 0 && startRow > 0; startRow--)
      {
        SkipNextRolepermission();
      }
      int rowsProcessed = 0;
      if (RcdFound5 != 0 )
      {
        // Reloads the current position, because SkipNextRolepermission moved the reader without
        // copying columns.
        ScanLoadRolepermission();
        while (RcdFound5 != 0 && rowsProcessed != maxRows)
        {
          rowsProcessed++;
          LoadRowRolepermission();
          CreateNewRowRolepermission();
          ScanNextRolepermission();
        }
      }
      // Reaching the end of the reader leaves RcdFound5 at 0, so it is set back to 1 whenever any
      // row was added, letting callers read it as "something was loaded".
      if (rowsProcessed > 0) RcdFound5 = 1;
      // Closes the reader on every path that finishes normally.
      ScanEndRolepermission();
    }

    /// <summary>
    /// Uses the row already holding both keys as the scan's parameters, with the same load-data
    /// bracketing and constraint restore as LoadChildRolepermission.
    /// </summary>
    private void LoadByRoleIdPermissionId(int startRow,int maxRows)
    {
      bool currentConstraints = RolePermissionSet.EnforceConstraints;
      RolePermissionSet.RolePermission.BeginLoadData();
      ScanByRoleIdPermissionId(startRow,maxRows);
      LoadDataRolepermission(startRow,maxRows);
      RolePermissionSet.RolePermission.EndLoadData();
      RolePermissionSet.EnforceConstraints = currentConstraints;
    }

    /// <summary>
    /// Uses the row holding RoleId as the scan parameter; same bracketing as the other Load
    /// methods.
    /// </summary>
    private void LoadByRoleId(int startRow,int maxRows)
    {
      bool currentConstraints = RolePermissionSet.EnforceConstraints;
      RolePermissionSet.RolePermission.BeginLoadData();
      ScanByRoleId(startRow,maxRows);
      LoadDataRolepermission(startRow,maxRows);
      RolePermissionSet.RolePermission.EndLoadData();
      RolePermissionSet.EnforceConstraints = currentConstraints;
    }

    /// <summary>
    /// Uses the row holding PermissionId as the scan parameter; same bracketing as the other Load
    /// methods.
    /// </summary>
    private void LoadByPermissionId(int startRow,int maxRows)
    {
      bool currentConstraints = RolePermissionSet.EnforceConstraints;
      RolePermissionSet.RolePermission.BeginLoadData();
      ScanByPermissionId(startRow,maxRows);
      LoadDataRolepermission(startRow,maxRows);
      RolePermissionSet.RolePermission.EndLoadData();
      RolePermissionSet.EnforceConstraints = currentConstraints;
    }

    /// <summary>
    /// Attaches the current row; the caller must then create a new row so the next scan does not
    /// overwrite this one.
    /// </summary>
    private void AddRowRolepermission()
    {
      RolePermissionSet.RolePermission.AddRolePermissionRow(rowRolePermission);
    }
    #endregion // private Methods

    #region Delegates and Events 
    /// <summary>
    /// Signature shared by the Updating and Updated events raised during Update.
    /// </summary>
    public delegate void RolePermissionUpdateEventHandler(object sender, RolePermissionEventArgs e);

    /// <summary>
    /// Carries the row being saved and its statement type. Replacing Row changes only this object;
    /// the adapter keeps writing from its own current row.
    /// </summary>
    public class RolePermissionEventArgs : EventArgs
    {
      private StatementType m_statementType;
      private RolePermissionDataSet.RolePermissionRow m_dataRow;
      public RolePermissionEventArgs(RolePermissionDataSet.RolePermissionRow row, StatementType statementType) 
      { 
        m_dataRow = row;
        m_statementType = statementType; 
      }
      public StatementType StatementType
      {
        get {return m_statementType;}
      }
      public RolePermissionDataSet.RolePermissionRow Row
      {
        get {return m_dataRow; }
        set {m_dataRow = value; }
      }
    }

    /// <summary>
    /// Backing delegate for RolePermissionUpdated; null until a handler subscribes.
    /// </summary>
    private RolePermissionUpdateEventHandler rolePermissionUpdatedHandler;
    public event RolePermissionUpdateEventHandler RolePermissionUpdated 
    {
      // Synchronized makes add and remove lock on the adapter instance, so concurrent
      // subscriptions do not lose handlers.
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { rolePermissionUpdatedHandler += value; } 
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { rolePermissionUpdatedHandler -= value; } 
    }

    /// <summary>
    /// Invokes handlers synchronously on the saving thread, inside the open transaction; an
    /// exception from a handler rolls back the batch.
    /// </summary>
    private void OnRolePermissionUpdated(RolePermissionEventArgs e)
    {
      if (rolePermissionUpdatedHandler != null)
        rolePermissionUpdatedHandler(this, e);
    }

    /// <summary>
    /// Backing delegate for RolePermissionUpdating, raised before each write.
    /// </summary>
    private RolePermissionUpdateEventHandler rolePermissionUpdatingHandler;
    public event RolePermissionUpdateEventHandler RolePermissionUpdating 
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { rolePermissionUpdatingHandler += value; } 
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { rolePermissionUpdatingHandler -= value; } 
    }

    /// <summary>
    /// Runs handlers before the write, so they see and may modify the row whose values are then
    /// written.
    /// </summary>
    private void OnRolePermissionUpdating(RolePermissionEventArgs e)
    {
      if (rolePermissionUpdatingHandler != null)
        rolePermissionUpdatingHandler(this, e);
    }
    #endregion //Delegates and Events

    /// <summary>
    /// Disposes the store created by InitializeMembers; each public call builds a new one, so later
    /// calls are not affected.
    /// </summary>
    protected void Cleanup()
    {
      dsDefault.Dispose();
    }

    /// <summary>
    /// Resets every per-call field so state from an earlier call does not leak into the next, and
    /// resolves the transaction.
    /// </summary>
    private void Initialize()
    {
      resourceManager = Vallevan.Utils.ResourceManager.Instance;
      // Table display names come from the "Vallevan.Tables" resources in this assembly.
      resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", Assembly.GetExecutingAssembly());
      RcdFound5 = 0;
      scmdbuf = "";
      recordCount = 0;
      _Gxremove = false;
      m__PermissionTypeIdIsNull = false;
      m_PermissionTypeId = 0;
      IsModified = 0;
      m_WhereString = "";
      // When no transaction is set, or the set one was itself taken from the slot, both fields are
      // refreshed from the thread's named slot, which may hold null. A transaction assigned by the
      // caller that differs from the slot copy is kept.
      if (daCurrentTransaction == null || daCurrentTransaction == m_SlotTransaction) daCurrentTransaction = m_SlotTransaction = (IDbTransaction) Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
    }
    /// <summary>
    /// Thrown by Fill(dataSet, roleId, permissionId) when the key does not exist; like the
    /// exception types below, it offers the four standard constructors, including the serialization
    /// one.
    /// </summary>
    [Serializable]public class RolePermissionNotFoundException : DataNotFoundException
    {
      public RolePermissionNotFoundException() : base() {}
      public RolePermissionNotFoundException(string message) : base(message) {}
      public RolePermissionNotFoundException(string message, Exception inner ) : base( message, inner ) {}
      protected RolePermissionNotFoundException( SerializationInfo info, StreamingContext context ) : base( info, context ) {}
    }
    /// <summary>
    /// Thrown by CheckExtendedTableRolepermission when the row's PermissionId has no Permission
    /// row.
    /// </summary>
    [Serializable]public class PermissionForeignKeyNotFoundException : ForeignKeyNotFoundException
    {
      public PermissionForeignKeyNotFoundException() : base() {}
      public PermissionForeignKeyNotFoundException(string message) : base(message) {}
      public PermissionForeignKeyNotFoundException(string message, Exception inner ) : base( message, inner ) {}
      protected PermissionForeignKeyNotFoundException( SerializationInfo info, StreamingContext context ) : base( info, context ) {}
    }
    /// <summary>
    /// Thrown when the permission's non-null PermissionTypeId has no PermissionType row.
    /// </summary>
    [Serializable]public class PermissionTypeForeignKeyNotFoundException : ForeignKeyNotFoundException
    {
      public PermissionTypeForeignKeyNotFoundException() : base() {}
      public PermissionTypeForeignKeyNotFoundException(string message) : base(message) {}
      public PermissionTypeForeignKeyNotFoundException(string message, Exception inner ) : base( message, inner ) {}
      protected PermissionTypeForeignKeyNotFoundException( SerializationInfo info, StreamingContext context ) : base( info, context ) {}
    }
    /// <summary>
    /// Thrown when a non-null PermissionScope is not a defined PermissionScopeEnum value.
    /// </summary>
    [Serializable]public class PermissionScopeInvalidValue : UserException
    {
      public PermissionScopeInvalidValue() : base() {}
      public PermissionScopeInvalidValue(string message) : base(message) {}
      public PermissionScopeInvalidValue(string message, Exception inner ) : base( message, inner ) {}
      protected PermissionScopeInvalidValue( SerializationInfo info, StreamingContext context ) : base( info, context ) {}
    }
    /// <summary>
    /// Thrown when a non-null RoleName matches no Role row.
    /// </summary>
    [Serializable]public class RoleForeignKeyNotFoundException : ForeignKeyNotFoundException
    {
      public RoleForeignKeyNotFoundException() : base() {}
      public RoleForeignKeyNotFoundException(string message) : base(message) {}
      public RoleForeignKeyNotFoundException(string message, Exception inner ) : base( message, inner ) {}
      protected RoleForeignKeyNotFoundException( SerializationInfo info, StreamingContext context ) : base( info, context ) {}
    }
    /// <summary>
    /// Thrown when the FOR UPDATE re-read finds the row locked.
    /// </summary>
    [Serializable]public class RolePermissionDataLockedException : DataLockedException
    {
      public RolePermissionDataLockedException() : base() {}
      public RolePermissionDataLockedException(string message) : base(message) {}
      public RolePermissionDataLockedException(string message, Exception inner ) : base( message, inner ) {}
      protected RolePermissionDataLockedException( SerializationInfo info, StreamingContext context ) : base( info, context ) {}
    }
    /// <summary>
    /// Thrown when the key being updated or deleted is no longer in the table.
    /// </summary>
    [Serializable]public class RolePermissionDataChangedException : DataChangedException
    {
      public RolePermissionDataChangedException() : base() {}
      public RolePermissionDataChangedException(string message) : base(message) {}
      public RolePermissionDataChangedException(string message, Exception inner ) : base( message, inner ) {}
      protected RolePermissionDataChangedException( SerializationInfo info, StreamingContext context ) : base( info, context ) {}
    }
    /// <summary>
    /// Thrown when an INSERT hits an existing RoleId, PermissionId pair.
    /// </summary>
    [Serializable]public class RolePermissionDuplicateKeyException : DuplicateKeyException
    {
      public RolePermissionDuplicateKeyException() : base() {}
      public RolePermissionDuplicateKeyException(string message) : base(message) {}
      public RolePermissionDuplicateKeyException(string message, Exception inner ) : base( message, inner ) {}
      protected RolePermissionDuplicateKeyException( SerializationInfo info, StreamingContext context ) : base( info, context ) {}
    }
  }
}
