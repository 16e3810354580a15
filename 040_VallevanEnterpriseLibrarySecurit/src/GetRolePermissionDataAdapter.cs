/*
 * Reads role-to-permission links from an Oracle database by joining the RolePermission, Role and
 * Permission tables, and fills a typed dataset with one parent row per role name in
 * GetRolePermission and one child row per permission in GetRolePermission1. The filter is an
 * application id plus an optional role name and permission name. Fill and FillPage first ask the
 * library cache. On a miss they reset state with Initialize, take a connection under the current
 * transaction, store the filter values, rebuild the ORDER BY text, run ExecutePrivate and then
 * cache the result. The parameterless overloads reuse the values last stored in
 * fillDataParameters. GetRecordCount runs a COUNT(*) with the same filters, and Update is not
 * supported.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;

using Vallevan;
using Vallevan.Caching;
using Vallevan.Data;
using Vallevan.Utils;

using Vallevan.EnterpriseLibrary.Security.Database.DataSets;
using Vallevan.EnterpriseLibrary.Security;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle
{
  /// <summary>
  /// A read-only IDataAdapter: the schema, mapping and update members are fixed or throw, and the
  /// typed Fill, FillPage and GetRecordCount methods do the real work.
  /// </summary>
  public class GetRolePermissionDataAdapter : IDataAdapter, IGetRolePermissionDataAdapter
  {
    /// <summary>
    /// The dataset that the current call writes to; ExecutePrivate and the AddRow helpers add rows
    /// to it.
    /// </summary>
    GetRolePermissionDataSet GetRolePermissionSet;

    /// <summary>
    /// Transaction passed to GetReadWriteConnection; when it is null or equals m_SlotTransaction,
    /// Initialize replaces it with the transaction held in the thread's named data slot.
    /// </summary>
    [NonSerialized()]
    private IDbTransaction daCurrentTransaction = null;
    /// <summary>
    /// The transaction last taken from the thread slot, which lets Initialize keep a transaction
    /// the caller set while refreshing one it picked up itself.
    /// </summary>
    private IDbTransaction m_SlotTransaction;

    /// <summary>
    /// Each value is used as an index into attributeNames, so the two must stay in the same order;
    /// RoleName (0) maps to "T2.RoleName".
    /// </summary>
    public enum Attribute
    {
      RoleName,
    }
    private static string[] attributeNames = new string[] 
		{ 
			"T2.RoleName", };

    /// <summary>
    /// One ORDER BY term, which pairs a column with its direction.
    /// </summary>
    public class OrderAttribute
    {
      public Attribute OrderAttributeName;
      public bool OrderAttributeAscending;
      public string OrderAttributeString;

      public OrderAttribute(Attribute orderAttributeName,
        bool orderAttributeAscending)
      {
        OrderAttributeName = orderAttributeName;
        OrderAttributeAscending = orderAttributeAscending;
        // The SQL column text is resolved once here, so later edits to attributeNames don't affect
        // existing instances.
        OrderAttributeString = attributeNames[(int)OrderAttributeName];
      }

      public OrderAttribute(Attribute orderAttributeName)
      {
        OrderAttributeName = orderAttributeName;
        OrderAttributeAscending = true;
        OrderAttributeString = attributeNames[(int)OrderAttributeName];
      }
    }

    private string filterCondition;
    private string filterString;
    private string filterStringCond;

    /// <summary>
    /// Both strings are built from Order, but only orderString is appended to the query in
    /// ExecutePrivate.
    /// </summary>
    private string orderString, reverseOrderString;
    private ArrayList orderArray;

    /// <summary>
    /// Created lazily with index 0 as role name, 1 as permission name and 2 as application id; it
    /// also holds the last filter values for the parameterless Fill and FillPage overloads.
    /// </summary>
    private DbParameter[] fillDataParameters = null;
    /// <summary>
    /// The parent row being built; it is kept so each child row can copy its RoleName.
    /// </summary>
    private GetRolePermissionDataSet.GetRolePermissionRow rowGetRolePermission;

    private GetRolePermissionDataSet.GetRolePermission1Row rowGetRolePermission1;
    private int m_RecordCount = 0;
    private int m_RoleId = 0;
    private int m_PermissionId = 0;
    string scmdbuf;
    string sWhereString = "";
    String dktmp_char1 = "";

    /// <summary>
    /// Set to true once the inner loop has advanced the reader, so the outer loop does not read
    /// again and skip a row.
    /// </summary>
    private bool BrkGetrolepermission = false;
    /// <summary>
    /// The IsNull flags are written through ref by dsDefault.Db.GetString and GetInt32 and decide
    /// whether a column becomes DBNull.
    /// </summary>
    private bool m__RoleNameIsNull = false;
    private String m_RoleName = "";
    private bool m__PermissionNameIsNull = false;
    private String m_PermissionName = "";
    private bool m__RoleIdIsNull = false;
    private bool m__PermissionIdIsNull = false;
    private bool m__ApplicationIdIsNull = false;
    private String m_ApplicationId = "";
    /// <summary>
    /// The filter values that ExecutePrivate reads; Initialize clears them, so Fill and FillPage
    /// must assign them after that call.
    /// </summary>
    private string AV8RoleNam = "";
    private string AV9Permiss = "";
    private string AV10Applic = "";

    /// <summary>
    /// Built once in the constructor from Configuration.ConnectionString and the transaction slot
    /// name; Cleanup disposes it at the end of each fill or count.
    /// </summary>
    private DataStore dsDefault;
    private System.Resources.ResourceManager resourceManager;
    private System.Resources.ResourceManager resourceManagerTables;
    private ReadWriteConnection connDefault;

    private ReadWriteCommand cmRolePermissionSelect1;
    private IDataReader RolePermissionSelect1;

    private ReadWriteCommand cmRolePermissionSelect2;
    private IDataReader RolePermissionSelect2;

    /// <summary>
    /// The default order is RoleName ascending, and the order strings are computed here; Fill and
    /// FillPage compute them again, so changes to Order between calls take effect.
    /// </summary>
    public GetRolePermissionDataAdapter()
    {
      dsDefault = new DataStore(new Vallevan.Data.OracleHandler(), "System.Data.OracleClient",
        Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
      Init_order_Getrolepermission();
            
      orderString = GetOrderString(Order, true);
      reverseOrderString = GetOrderString(Order, false);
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

    public ArrayList Order
    {
      get
      {
        return orderArray;
      }
      set
      {
        orderArray = value;
      }
    }

    /// <summary>
    /// Example: for [RoleName ascending] with AscendingOrder true the result is " ORDER BY
    /// T2.RoleName", and with false it is " ORDER BY  T2.RoleName DESC". An empty list gives "",
    /// and later terms are joined with ", ". A null list or a non-OrderAttribute element throws.
    /// </summary>
    public static string GetOrderString(ArrayList ListOrder, bool AscendingOrder)
    {
      String orderString = "";
      string ordersep = "";

      if (ListOrder.Count > 0)
      {
        ordersep = " ORDER BY ";
      }
      foreach (OrderAttribute orderAttribute in ListOrder)
      {
        if (orderAttribute.OrderAttributeAscending == AscendingOrder)
        {
          orderString = orderString + ordersep + " " + orderAttribute.OrderAttributeString;
        }
        else
        {
          orderString = orderString + ordersep + " " + orderAttribute.OrderAttributeString + " DESC";
        }
        ordersep = ", ";
      }
      return orderString;
    }

    /// <summary>
    /// The value is fixed, and the setter discards whatever is assigned.
    /// </summary>
    public MissingMappingAction MissingMappingAction
    {
      get
      {
        return MissingMappingAction.Passthrough;
      }
      set
      {
      }
    }

    public MissingSchemaAction MissingSchemaAction
    {
      get
      {
        return MissingSchemaAction.Ignore;
      }
      set
      {
      }
    }

    /// <summary>
    /// A new empty collection is returned on every get, so mappings added to it are not kept.
    /// </summary>
    public ITableMappingCollection TableMappings
    {
      get
      {
        ITableMappingCollection retValue;

        retValue = new DataTableMappingCollection();
        return retValue;
      }
    }

    /// <summary>
    /// Returns the dataset's existing tables without adding any schema; schemaType is ignored.
    /// </summary>
    public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
    {
      DataTable[] retValue = new DataTable[dataSet.Tables.Count];
      dataSet.Tables.CopyTo(retValue, 0);
      return retValue;
    }

    /// <summary>
    /// The adapter only reads, so any update is refused.
    /// </summary>
    public virtual int Update(DataSet dataSet)
    {
      throw new InvalidOperationException();
    }

    /// <summary>
    /// Builds three AnsiString parameters through the OracleClient provider factory. The same array
    /// is returned on later calls, so values set through it persist.
    /// </summary>
    public virtual IDataParameter[] GetFillParameters()
    {
      if (fillDataParameters == null)
      {
        DbProviderFactory providerFactory = DbProviderFactories.GetFactory("System.Data.OracleClient");

        DbParameter RoleName = providerFactory.CreateParameter();
        RoleName.ParameterName = "RoleName";
        RoleName.DbType = System.Data.DbType.AnsiString;
        DbParameter PermissionName = providerFactory.CreateParameter();
        PermissionName.ParameterName = "PermissionName";
        PermissionName.DbType = System.Data.DbType.AnsiString;
        DbParameter ApplicationId = providerFactory.CreateParameter();
        ApplicationId.ParameterName = "ApplicationId";
        ApplicationId.DbType = System.Data.DbType.AnsiString;
        fillDataParameters = new DbParameter[] 
								{				
									RoleName,			
									PermissionName,			
									ApplicationId
								};
      }
      return fillDataParameters;
    }

    /// <summary>
    /// Stores the filter values in the shared parameter array so the parameterless overloads can
    /// replay them.
    /// </summary>
    private void SetFillParameters(string roleName, string permissionName, string applicationId)
    {
      if (fillDataParameters == null)
      {
        GetFillParameters();
      }
      fillDataParameters[0].Value = roleName;
      fillDataParameters[1].Value = permissionName;
      fillDataParameters[2].Value = applicationId;
    }

    /// <summary>
    /// Always returns 0, not a row count. On a cache hit for the three key values it returns at
    /// once without touching the database.
    /// </summary>
    public virtual int Fill(GetRolePermissionDataSet dataSet,
      String roleName,
      String permissionName,
      String applicationId
    )
    {
      if (EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "Fill", FillMethod.MissingKeys,
        new string[] { "RoleName" ,"PermissionName" ,"ApplicationId" },
        new object[] { roleName,permissionName,applicationId }))
      {
        return (0);
      }
      
      // Must run before the filter values are assigned below, because it resets them to "".
      Initialize();

      connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
      GetRolePermissionSet = dataSet;

      SetFillParameters(roleName, permissionName, applicationId);

      AV8RoleNam = roleName;
      AV9Permiss = permissionName;
      AV10Applic = applicationId;
      orderString = GetOrderString(Order, true);
      reverseOrderString = GetOrderString(Order, false);

      try
      {
      	// With startRow 0 and maxRows -1 the paging loops skip nothing, and count never equals -1,
      	// so every role is read. The result is cached only if the query succeeds, but the finally
      	// block still runs Cleanup.
      	ExecutePrivate(0, -1);
      	
				EnterpriseLibrary.Instance.GetCache().Add(dataSet, "Fill", FillMethod.MissingKeys,
				  new string[] { "RoleName" ,"PermissionName" ,"ApplicationId" },
				  new object[] { roleName,permissionName,applicationId }, Configuration.Cache.PrettyOften);
      }
      finally
      {
        Cleanup();
      }
      return (0);
    }

    /// <summary>
    /// startRow and maxRows count role groups rather than raw rows, because ExecutePrivate pages
    /// over consecutive equal role names.
    /// </summary>
    public virtual int FillPage(GetRolePermissionDataSet dataSet,
      String roleName,
      String permissionName,
      String applicationId,
      int startRow, int maxRows)
    {
      // The page bounds are part of the cache key, so each page is cached separately.
      if (EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPage", FillMethod.MissingKeysPage,
        new string[] { "RoleName" ,"PermissionName" ,"ApplicationId" },
        new object[] { roleName,permissionName,applicationId },
        startRow, maxRows))
      {
        return (0);
      }
      
      Initialize();

      connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
      GetRolePermissionSet = dataSet;

      SetFillParameters(roleName, permissionName, applicationId);

      AV8RoleNam = roleName;
      AV9Permiss = permissionName;
      AV10Applic = applicationId;
      orderString = GetOrderString(Order, true);
      reverseOrderString = GetOrderString(Order, false);

      try
      {
      	ExecutePrivate(startRow, maxRows);
      	
				EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPage", FillMethod.MissingKeysPage,
				  new string[] { "RoleName" ,"PermissionName" ,"ApplicationId" },
				  new object[] { roleName,permissionName,applicationId },
				  startRow, maxRows, Configuration.Cache.PrettyOften);
      }
      finally
      {
        Cleanup();
      }
      return (0);
    }

    /// <summary>
    /// Does not consult the cache or call Initialize. It counts raw joined rows, one per
    /// role-permission pair, which is not the role-group unit that FillPage pages by.
    /// </summary>
    public virtual int GetRecordCount(String roleName,
      String permissionName,
      String applicationId
    )
    {
      try
      {
        SetFillParameters(roleName, permissionName, applicationId);

        return GetInternalRecordCount(roleName,
          permissionName,
          applicationId
        );
      }
      finally
      {
        Cleanup();
      }
    }

    private int GetInternalRecordCount(String roleName,
      String permissionName,
      String applicationId
    )
    {
      connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
      // The application id filter is always applied; the role and permission filters are added
      // only when their values are non-empty.
      scmdbuf = "SELECT COUNT(*) FROM ((RolePermission T1 INNER JOIN Role T2 ON T2.RoleId = T1.RoleId) INNER JOIN Permission T3 ON T3.PermissionId = T1.PermissionId)";
      // Single quotes are doubled and trailing spaces trimmed, so "ab'c " becomes 'ab''c'. A blank
      // or whitespace-only value becomes the literal ' ' containing one space.
      scmdbuf += " WHERE (T3.ApplicationId = "
        + (applicationId.Trim() == "" ? "' " :
        "'" + StringUtil.RTrim(StringUtil.StringReplace(applicationId, "'", "''"))) + "')";

      sWhereString = "";
      // Length, not Trim, decides inclusion, so "  " still adds a filter on T2.RoleName = ' ',
      // while "" adds none.
      if (roleName.Length > 0)
      {
        sWhereString = sWhereString + " and (T2.RoleName = "
          + (roleName.Trim() == "" ? "' " :
          "'" + StringUtil.RTrim(StringUtil.StringReplace(roleName, "'", "''"))) + "')";
      }
      if (permissionName.Length > 0)
      {
        sWhereString = sWhereString + " and (T3.PermissionName = "
          + (permissionName.Trim() == "" ? "' " :
          "'" + StringUtil.RTrim(StringUtil.StringReplace(permissionName, "'", "''"))) + "')";
      }
      scmdbuf += sWhereString;
      cmRolePermissionSelect1 = connDefault.GetCommand(scmdbuf, false);
      cmRolePermissionSelect1.ErrorMask = cmRolePermissionSelect1.ErrorMask | ErrorMask.MayReturnNullRecord;
      RolePermissionSelect1 = cmRolePermissionSelect1.FetchData();

      // COUNT(*) is read from column 0, and a DBNull result is reported as 0.
      m_RecordCount = RolePermissionSelect1.IsDBNull(0) ? 0 : RolePermissionSelect1.GetInt32(0);

      RolePermissionSelect1.Close();
      return (m_RecordCount);
    }

    /// <summary>
    /// A typed dataset is filled directly. Any other DataSet gets a temporary typed dataset filled
    /// and merged into it. Either way, filter values must already be stored.
    /// </summary>
    public virtual int Fill(DataSet dataSet)
    {
      GetRolePermissionSet = dataSet as GetRolePermissionDataSet;
      if (GetRolePermissionSet != null)
      {
        return Fill(GetRolePermissionSet);
      }
      else
      {
        GetRolePermissionSet = new GetRolePermissionDataSet();
        Fill(GetRolePermissionSet);
        dataSet.Merge(GetRolePermissionSet);
        return (0);
      }
    }

    public virtual int FillPage(DataSet dataSet, int startRow, int maxRows)
    {
      GetRolePermissionSet = dataSet as GetRolePermissionDataSet;
      if (GetRolePermissionSet != null)
      {
        return FillPage(GetRolePermissionSet, startRow, maxRows);
      }
      else
      {
        GetRolePermissionSet = new GetRolePermissionDataSet();
        FillPage(GetRolePermissionSet, startRow, maxRows);
        dataSet.Merge(GetRolePermissionSet);
        return (0);
      }
    }

    /// <summary>
    /// Replays the last stored filter values; if none were ever stored, the parameter array is null
    /// and ArgumentException is thrown.
    /// </summary>
    public virtual int Fill(GetRolePermissionDataSet dataSet)
    {
      if (fillDataParameters != null)
      {
        Fill(dataSet, fillDataParameters[0].Value.ToString(),
          fillDataParameters[1].Value.ToString(),
          fillDataParameters[2].Value.ToString());
      }
      else
      {
        throw new ArgumentException();
      }
      return (0);
    }

    public virtual int FillPage(GetRolePermissionDataSet dataSet, int startRow, int maxRows)
    {
      if (fillDataParameters != null)
      {
        FillPage(dataSet, fillDataParameters[0].Value.ToString(),
          fillDataParameters[1].Value.ToString(),
          fillDataParameters[2].Value.ToString(),
          startRow, maxRows);
      }
      else
      {
        throw new ArgumentException();
      }
      return (0);
    }

    /// <summary>
    /// Rows must arrive with equal role names next to each other. The default RoleName order
    /// ensures this, but an Order without RoleName can split one role into several parent rows.
    /// </summary>
    private void ExecutePrivate(int startRow, int maxRows)
    {
      scmdbuf = "SELECT T2.RoleName, T3.PermissionName, T1.RoleId, T1.PermissionId, T3.ApplicationId FROM ((RolePermission T1 INNER JOIN Role T2 ON T2.RoleId = T1.RoleId) INNER JOIN Permission T3 ON T3.PermissionId = T1.PermissionId)";
      scmdbuf += " WHERE (T3.ApplicationId = "
        + (AV10Applic.Trim() == "" ? "' " :
        "'" + StringUtil.RTrim(StringUtil.StringReplace(AV10Applic, "'", "''"))) + "')";


      sWhereString = "";
      if (AV8RoleNam.Length > 0)
      {
        sWhereString = sWhereString + " and (T2.RoleName = "
          + (AV8RoleNam.Trim() == "" ? "' " :
          "'" + StringUtil.RTrim(StringUtil.StringReplace(AV8RoleNam, "'", "''"))) + "')";
      }
      if (AV9Permiss.Length > 0)
      {
        sWhereString = sWhereString + " and (T3.PermissionName = "
          + (AV9Permiss.Trim() == "" ? "' " :
          "'" + StringUtil.RTrim(StringUtil.StringReplace(AV9Permiss, "'", "''"))) + "')";
      }
      scmdbuf += sWhereString;
      // The ORDER BY text is appended only when it is not blank, which happens when Order is
      // empty.
      if (orderString.TrimEnd() != "")
      {
        scmdbuf += orderString;
      }
      cmRolePermissionSelect2 = connDefault.GetCommand(scmdbuf, false);
      cmRolePermissionSelect2.ErrorMask = cmRolePermissionSelect2.ErrorMask | ErrorMask.MayReturnNullRecord;
      RolePermissionSelect2 = cmRolePermissionSelect2.FetchData();

      // Each iteration skips one whole role group; for rows A, A, B, C with startRow 1, both A
      // rows are skipped and filling starts at B.
      while (cmRolePermissionSelect2.HasMoreRows && startRow > 0)
      {
        startRow--;
        string skipRoleName = StringUtil.RTrim(RolePermissionSelect2.GetString(0));
        do
        {
          cmRolePermissionSelect2.HasMoreRows = RolePermissionSelect2.Read();
        } while (cmRolePermissionSelect2.HasMoreRows &&
          StringUtil.RTrim(RolePermissionSelect2.GetString(0)) == skipRoleName);
      }
      // count counts parent rows. If maxRows is 0, count already equals it and nothing is added.
      int count = 0;

      while (cmRolePermissionSelect2.HasMoreRows && count != maxRows)
      {
        BrkGetrolepermission = false;
        m_RoleName = dsDefault.Db.GetString(RolePermissionSelect2, 0, ref m__RoleNameIsNull);
        m_PermissionName = dsDefault.Db.GetString(RolePermissionSelect2, 1, ref m__PermissionNameIsNull);
        m_RoleId = dsDefault.Db.GetInt32(RolePermissionSelect2, 2, ref m__RoleIdIsNull);
        m_PermissionId = dsDefault.Db.GetInt32(RolePermissionSelect2, 3, ref m__PermissionIdIsNull);
        m_ApplicationId = dsDefault.Db.GetString(RolePermissionSelect2, 4, ref m__ApplicationIdIsNull);
        m_RoleName = dsDefault.Db.GetString(RolePermissionSelect2, 0, ref m__RoleNameIsNull);
        m_PermissionName = dsDefault.Db.GetString(RolePermissionSelect2, 1, ref m__PermissionNameIsNull);
        m_ApplicationId = dsDefault.Db.GetString(RolePermissionSelect2, 4, ref m__ApplicationIdIsNull);
        // Only RoleName is stored on the parent row, even though all five columns are read above.
        rowGetRolePermission = GetRolePermissionSet.GetRolePermission.NewGetRolePermissionRow();
        rowGetRolePermission["RoleName"] = m__RoleNameIsNull ? System.Convert.DBNull : (object)m_RoleName;
        AddRowGetrolepermission();
        count++;

        // The first row of the group also matches here, so every fetched row, including the first,
        // produces one child row.
        while (cmRolePermissionSelect2.HasMoreRows &&
          StringUtil.RTrim(RolePermissionSelect2.GetString(0)) == StringUtil.RTrim(m_RoleName))
        {
          BrkGetrolepermission = false;
          m_PermissionName = dsDefault.Db.GetString(RolePermissionSelect2, 1, ref m__PermissionNameIsNull);
          m_RoleId = dsDefault.Db.GetInt32(RolePermissionSelect2, 2, ref m__RoleIdIsNull);
          m_PermissionId = dsDefault.Db.GetInt32(RolePermissionSelect2, 3, ref m__PermissionIdIsNull);
          m_PermissionName = dsDefault.Db.GetString(RolePermissionSelect2, 1, ref m__PermissionNameIsNull);
          rowGetRolePermission1 = GetRolePermissionSet.GetRolePermission1.NewGetRolePermission1Row();
          rowGetRolePermission1["PermissionName"] = m__PermissionNameIsNull ? System.Convert.DBNull : (object)m_PermissionName;
          // The child is tied to its parent by a copy of RoleName.
          rowGetRolePermission1.RoleName = rowGetRolePermission.RoleName;
          AddRowGetrolepermission1();
          BrkGetrolepermission = true;
          cmRolePermissionSelect2.HasMoreRows = RolePermissionSelect2.Read();
        }

        // If the inner loop never ran, this advances the reader so the outer loop does not process
        // the same row again.
        if (!BrkGetrolepermission)
        {
          BrkGetrolepermission = true;
          cmRolePermissionSelect2.HasMoreRows = RolePermissionSelect2.Read();
        }
      }
      // The reader is closed and the data store disposed here; Fill and FillPage call Cleanup
      // again in their finally blocks.
      RolePermissionSelect2.Close();
      Cleanup();
    }
    /// <summary>
    /// Disposes the shared data store at the end of each fill or count path.
    /// </summary>
    protected void Cleanup()
    {
      dsDefault.Dispose();
    }
    /// <summary>
    /// AcceptChanges marks the new row Unchanged, so the filled dataset shows no pending inserts.
    /// </summary>
    private void AddRowGetrolepermission()
    {
      GetRolePermissionSet.GetRolePermission.AddGetRolePermissionRow(rowGetRolePermission);
      rowGetRolePermission.AcceptChanges();
    }

    /// <summary>
    /// Replaces any existing Order with the single default term, RoleName ascending.
    /// </summary>
    private void Init_order_Getrolepermission()
    {
      Order = new ArrayList();

      Order.Add(new OrderAttribute(Attribute.RoleName));
          }

    /// <summary>
    /// Returns the SQL column expression for an attribute, using the same mapping as
    /// OrderAttribute.
    /// </summary>
    public static string GetAttributeName(Attribute attribute)
    {
      return attributeNames[(int)attribute];
    }
    private void AddRowGetrolepermission1()
    {
      GetRolePermissionSet.GetRolePermission1.AddGetRolePermission1Row(rowGetRolePermission1);
      rowGetRolePermission1.AcceptChanges();
    }
    /// <summary>
    /// Resets every per-call field so that values left from an earlier fill cannot leak into the
    /// next one, then resolves which transaction to use.
    /// </summary>
    private void Initialize()
    {
      resourceManager = ResourceManager.Instance;
      resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables",
        System.Reflection.Assembly.GetExecutingAssembly());

      AV8RoleNam = "";
      AV9Permiss = "";
      AV10Applic = "";
      scmdbuf = "";
      sWhereString = "";
      m_RecordCount = 0;
      dktmp_char1 = "";
      BrkGetrolepermission = false;
      m__RoleNameIsNull = false;
      m_RoleName = "";
      m__PermissionNameIsNull = false;
      m_PermissionName = "";
      m__RoleIdIsNull = false;
      m_RoleId = 0;
      m__PermissionIdIsNull = false;
      m_PermissionId = 0;
      m__ApplicationIdIsNull = false;
      m_ApplicationId = "";


      // A transaction set by the caller and different from the slot one is kept. Otherwise the
      // thread's named data slot is read again, and both fields are set to whatever it holds,
      // which may be null.
      if (Transaction == null || Transaction == m_SlotTransaction)
      {
        Transaction = m_SlotTransaction = (IDbTransaction)System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));

      }
    }
  }
}
