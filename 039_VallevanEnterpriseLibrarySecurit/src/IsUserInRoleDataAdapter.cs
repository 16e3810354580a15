/*
 * Looks up the rows that link one role name to one user name by joining RoleUser with Role and
 * User in MySQL, narrowed by an optional Filter and sorted by Order. Fill and FillPage first ask
 * the shared cache, keyed on role, user, filter and order (plus page bounds). On a miss they call
 * Initialize, take a connection from the DataStore built in the constructor and run
 * executePrivate, which copies each row's RoleName and UserName into the dataset's RoleUser table;
 * the result is then cached. The role and user held in fillDataParameters let the parameterless
 * Fill overloads repeat the last query. Initialize adopts the thread's slot transaction unless the
 * caller set another one.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Collections;
using System.Resources;
using System.Threading;
using System.Text;
using Vallevan;
using Vallevan.Data;
using Vallevan.Configuration;
using Vallevan.Utils;
using Vallevan.Caching;
using Vallevan.EnterpriseLibrary;
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL {
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;

public class IsUserInRoleDataAdapter : IDataAdapter, IIsUserInRoleDataAdapter {
  /// <summary>
  /// Indexed by the Attribute values, so both must keep the same order (RoleName 0, UserName 1).
  /// The entries are column references that use the T2 and T3 aliases of the queries below.
  /// </summary>
  private static string[] attributeNames = new string[] { "T2.`RoleName`" , "T3.`UserName`" };
    public enum Attribute { RoleName = 0, UserName = 1 };

    /// <summary>
    /// One sort key. Its column text is looked up once, at construction.
    /// </summary>
    public class OrderAttribute { 
      public Attribute OrderAttributeName;
      public bool OrderAttributeAscending;
      public string OrderAttributeString;

      public OrderAttribute(Attribute orderAttributeName, bool orderAttributeAscending) {
        OrderAttributeName = orderAttributeName;
        OrderAttributeAscending = orderAttributeAscending;
        OrderAttributeString = IsUserInRoleDataAdapter.attributeNames[(int) OrderAttributeName];
      }
      public OrderAttribute(Attribute orderAttributeName) {
        OrderAttributeName = orderAttributeName;
        OrderAttributeAscending = true;
        OrderAttributeString = IsUserInRoleDataAdapter.attributeNames[(int) OrderAttributeName];
      }
    }

  /// <summary>
  /// The dataset that executePrivate adds rows to. Fill sets it before each query.
  /// </summary>
  private IsUserInRoleDataSet IsUserInRoleSet;
  private IDbTransaction daCurrentTransaction;
  /// <summary>
  /// Remembers the transaction taken from the thread slot, so Initialize can tell it apart from one
  /// the caller assigned.
  /// </summary>
  private IDbTransaction m_SlotTransaction;
  private string filterCondition;
  /// <summary>
  /// Produced from Filter by QueryHelper and placed directly after WHERE. While Filter is unset it
  /// stays null, which concatenates as an empty string.
  /// </summary>
  private string filterString;
  private string filterStringCond;
  private string orderString;
  private string reverseOrderString;
  private ArrayList orderArray;
  /// <summary>
  /// Created lazily. It holds the last role and user values so that Fill(DataSet) and
  /// FillPage(DataSet, ...) can reuse them.
  /// </summary>
  private DbParameter[] fillDataParameters;
  private IsUserInRoleDataSet.RoleUserRow rowRoleUser;

  /// <summary>
  /// Order starts empty, so both order strings start as "".
  /// </summary>
  public IsUserInRoleDataAdapter() {
     dsDefault = new Vallevan.Data.DataStore(new Vallevan.Data.MySQLDriverHandler(), "MySQLDriverCS", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
     Init_order_Roleuser();
     orderString = GetOrderString(Order, true);
     reverseOrderString = GetOrderString(Order, false);
  }

  public IDbTransaction Transaction
  {
    get {
      return daCurrentTransaction;
    }
    set  {
      daCurrentTransaction = value;
    }
  }

  public ArrayList Order
  {
    get {
      return orderArray;
    }
    set  {
      orderArray = value;
    }
  }

  /// <summary>
  /// Example: for [RoleName ascending, UserName descending] and AscendingOrder true, the result is
  /// " ORDER BY  T2.`RoleName`,  T3.`UserName` DESC"; with false, the DESC moves to RoleName. An
  /// empty list gives "". Every item must be this class's OrderAttribute, or the foreach cast
  /// throws.
  /// </summary>
  public static string GetOrderString(ArrayList ListOrder, bool AscendingOrder) {

    string result;
    string sPrefix;

    result = "";
    sPrefix = "";
    if (ListOrder.Count > 0)
      sPrefix = " ORDER BY ";

    foreach(OrderAttribute orderItem in ListOrder) {
      if (orderItem.OrderAttributeAscending == AscendingOrder) {
        result += sPrefix + " " + orderItem.OrderAttributeString;
      } else {
        result += sPrefix + " " + orderItem.OrderAttributeString + " DESC";
      }
      sPrefix = ", ";
    }
    return result;
  }

  /// <summary>
  /// Fixed value. The setter ignores what it is given.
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

  /// <summary>
  /// Fixed value. The setter ignores what it is given.
  /// </summary>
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

  public ITableMappingCollection TableMappings
  {
    get  {
       // A new empty collection on every call, so mappings added to it are not kept.
       DataTableMappingCollection collectionMappings = new DataTableMappingCollection();
      return collectionMappings;
    }
  }

  /// <summary>
  /// The dataset's tables are copied into a new array of the same size, starting at index 0.
  /// </summary>
  public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
  {
    DataTable[] dataTables = new DataTable[ dataSet.Tables.Count];
    dataSet.Tables.CopyTo(dataTables, 0);
    return dataTables;
  }

  public virtual int Update(DataSet dataSet)
  {
    // The adapter is read-only, so every update attempt throws.
    throw new InvalidOperationException();
  }

  public virtual IDataParameter[] GetFillParameters()
  {
    if (fillDataParameters == null) {
      // GetFactory throws if no "MySQLDriverCS" provider is registered. These parameters only
      // carry values; the queries add their own @-named parameters.
      DbProviderFactory factory = DbProviderFactories.GetFactory("MySQLDriverCS");

      DbParameter parmRoleName = factory.CreateParameter();
        parmRoleName.ParameterName = "RoleName";
        parmRoleName.DbType = DbType.AnsiString;
      DbParameter parmUserName = factory.CreateParameter();
        parmUserName.ParameterName = "UserName";
        parmUserName.DbType = DbType.AnsiString;

      fillDataParameters = new DbParameter[]
      {
        parmRoleName,
        parmUserName
      };
    }
    return fillDataParameters;
  }

  /// <summary>
  /// Creates the parameters if needed, then stores the values by position: 0 is the role and 1 is
  /// the user.
  /// </summary>
  private void SetFillParameters(string roleName, string userName) {
    if (fillDataParameters == null) {
      GetFillParameters();
    }
    fillDataParameters[0].Value = roleName;
    fillDataParameters[1].Value = userName;
  }
  
  /// <summary>
  /// The dataset is filled from the cache when an entry exists for this role, user, Filter and
  /// Order. Otherwise it is queried and then cached for Cache.PrettyOften minutes. The return value
  /// is always 0, not a row count.
  /// </summary>
  public virtual int Fill(IsUserInRoleDataSet dataSet, string roleName, string userName) {
    // Names and values match by position. "" + filterString turns a null filter into "", so an
    // unset filter always gives the same key. When Retrieve returns true, the cached data has
    // filled the dataset and the database is not touched.
    if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "Fill", Vallevan.Caching.FillMethod.FilteredList, new string[] {"RoleName", "UserName", "Filter", "Order"}, new Object[] { roleName, userName, "" + filterString, GetOrderString(Order, true)} )){
      // Must run before the connection is taken, so that the thread's transaction is picked up
      // first.
      Initialize();
      connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
      IsUserInRoleSet = dataSet;
      SetFillParameters(roleName, userName);
      // Set after Initialize, which resets both to "".
      AV8RoleNam = roleName;
      AV9UserNam = userName;
    // Recomputed here so that changes to Order made after construction take effect.
    orderString = GetOrderString(Order, true);
    reverseOrderString = GetOrderString(Order, false);
      try {
        // maxRows -1 means no LIMIT, and loopCount never equals -1, so every row is read.
        executePrivate(0,-1);	
        // orderString equals the GetOrderString(Order, true) used in the lookup, so the entry is
        // stored under the same key.
        EnterpriseLibrary.Instance.GetCache().Add(dataSet, "Fill", Vallevan.Caching.FillMethod.FilteredList, new string[] {"RoleName", "UserName", "Filter", "Order"}, new Object[] { roleName, userName, "" + filterString, orderString},Configuration.Cache.PrettyOften );  

      } finally {
        Cleanup();
      }
    }
    return 0;
  }

  public virtual int FillPage(IsUserInRoleDataSet dataSet, string roleName, string userName, int startRow, int maxRows) {
    // startRow and maxRows are also part of the lookup, so each page is cached separately.
    if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPage", Vallevan.Caching.FillMethod.FilteredListPaged, new string[] {"RoleName", "UserName", "Filter", "Order"}, new Object[] { roleName, userName, "" + filterString, GetOrderString(Order, true)} , startRow, maxRows)){
      Initialize();
      connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
      IsUserInRoleSet = dataSet;
      SetFillParameters(roleName, userName);
      AV8RoleNam = roleName;
      AV9UserNam = userName;
      orderString = GetOrderString(Order, true);
      reverseOrderString = GetOrderString(Order, false);
      try {
        executePrivate(startRow, maxRows);	
        EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPage", Vallevan.Caching.FillMethod.FilteredListPaged, new string[] {"RoleName", "UserName", "Filter", "Order"}, new Object[] { roleName, userName, "" + filterString, orderString},startRow, maxRows,Configuration.Cache.PrettyOften );  

      } finally {
        Cleanup();
      }
    }
    return 0;
    }


  /// <summary>
  /// This count never goes through the cache; it applies Filter and ignores Order.
  /// </summary>
  public virtual int GetRecordCount(string roleName, string userName) {
    // Initialize is not called here, so the transaction is whatever Transaction holds at this
    // point.
    try {
      SetFillParameters(roleName, userName);
      return GetInternalRecordCount(roleName, userName);
    } finally {
      Cleanup();
    }
  }

  private int GetInternalRecordCount(string roleName, string userName) {
    connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
    // Same WHERE clause as executePrivate, so the count matches the rows an unpaged Fill returns.
    string whereString = " WHERE " + filterString + "  (T2.`RoleName` = @RoleName) AND (T3.`UserName` = @UserName)";
    scmdbuf = "SELECT COUNT(*) FROM ((`RoleUser` T1 INNER JOIN `Role` T2 ON T2.`RoleId` = T1.`RoleId`) INNER JOIN `User` T3 ON T3.`UserId` = T1.`UserId`)" + whereString + "  ";
    cmRoleUserSelect1 = connDefault.GetCommand(scmdbuf, false);
    // The two parameters are added only if the command has none yet. Their values are then set by
    // position in the order they were added.
    if (cmRoleUserSelect1.IDbCommand.Parameters.Count == 0)
      {
        cmRoleUserSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleName", DbType.AnsiString));
        cmRoleUserSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserName", DbType.AnsiString));
      }
    cmRoleUserSelect1.SetParameter(0, roleName);
    cmRoleUserSelect1.SetParameter(1, userName);
    cmRoleUserSelect1.ErrorMask = cmRoleUserSelect1.ErrorMask | ErrorMask.IgnoreFetchEndOfDataResourceNotFound;
    RoleUserSelect1 = cmRoleUserSelect1.FetchData();
    // A NULL count is reported as 0.
    m_RecordCount = RoleUserSelect1.IsDBNull(0) ? 0 : RoleUserSelect1.GetInt32(0);
    RoleUserSelect1.Close();
    return m_RecordCount;
  }

  /// <summary>
  /// A typed dataset is filled directly. Any other dataset gets the rows through a temporary
  /// IsUserInRoleDataSet that is merged into it.
  /// </summary>
  public virtual int Fill(DataSet dataSet) {
    IsUserInRoleSet = dataSet as IsUserInRoleDataSet;
    if (IsUserInRoleSet != null) {
      return Fill(IsUserInRoleSet);
    } else {
      IsUserInRoleSet = new IsUserInRoleDataSet();
      Fill(IsUserInRoleSet);
      dataSet.Merge(IsUserInRoleSet);
    }
    return 0;
  }

  public virtual int FillPage(DataSet dataSet, int startRow, int maxRows) {
    IsUserInRoleSet = dataSet as IsUserInRoleDataSet;
    if (IsUserInRoleSet != null) {
      return FillPage(IsUserInRoleSet,startRow, maxRows);
    } else {
      IsUserInRoleSet = new IsUserInRoleDataSet();
      FillPage(IsUserInRoleSet,startRow, maxRows);
      dataSet.Merge(IsUserInRoleSet);
    }
    return 0;
    }

  /// <summary>
  /// Repeats the last role and user stored in the fill parameters. Throws ArgumentException if the
  /// parameters were never created, and both Values must be non-null.
  /// </summary>
  public virtual int Fill(IsUserInRoleDataSet dataSet) {

    if (fillDataParameters != null) {
      Fill(dataSet, fillDataParameters[0].Value.ToString(), fillDataParameters[1].Value.ToString());
    } else {
      throw new ArgumentException();
    }
    return 0;
  }

  public virtual int FillPage(IsUserInRoleDataSet dataSet, int startRow, int maxRows) {
    if (fillDataParameters != null) {
      FillPage(dataSet, fillDataParameters[0].Value.ToString(), fillDataParameters[1].Value.ToString(), startRow, maxRows);
    } else {
      throw new ArgumentException();
    }
    return 0;
    }

  /// <summary>
  /// Example: startRow 0 with maxRows 10 appends " LIMIT 10"; startRow 20 with maxRows 10 appends "
  /// LIMIT 20,10", which is rows 21 to 30; a negative maxRows appends no LIMIT.
  /// </summary>
  private void executePrivate(int startRow, int maxRows) {
    m_WhereString = " WHERE " + filterString  + "  (T2.`RoleName` = @RoleName) AND (T3.`UserName` = @UserName)";
    if (maxRows >= 0) {
      if (startRow == 0) {
        scmdbuf = " SELECT T2.`RoleName`, T3.`UserName`, T1.`RoleId`, T1.`UserId` FROM ((`RoleUser` T1 INNER JOIN `Role` T2 ON T2.`RoleId` = T1.`RoleId`) INNER JOIN `User` T3 ON T3.`UserId` = T1.`UserId`)" + m_WhereString + orderString + " LIMIT " + maxRows;
      } else {
        scmdbuf = " SELECT T2.`RoleName`, T3.`UserName`, T1.`RoleId`, T1.`UserId` FROM ((`RoleUser` T1 INNER JOIN `Role` T2 ON T2.`RoleId` = T1.`RoleId`) INNER JOIN `User` T3 ON T3.`UserId` = T1.`UserId`)" + m_WhereString + orderString + " LIMIT " + startRow + "," + maxRows;
      }
    } else {
      scmdbuf = "SELECT T2.`RoleName`, T3.`UserName`, T1.`RoleId`, T1.`UserId` FROM ((`RoleUser` T1 INNER JOIN `Role` T2 ON T2.`RoleId` = T1.`RoleId`) INNER JOIN `User` T3 ON T3.`UserId` = T1.`UserId`)" + m_WhereString + orderString + " ";
    }
    cmRoleUserSelect2 = connDefault.GetCommand(scmdbuf, false);
      if (cmRoleUserSelect2.IDbCommand.Parameters.Count == 0)
      {
        cmRoleUserSelect2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleName", DbType.AnsiString));
        cmRoleUserSelect2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserName", DbType.AnsiString));
      }
      cmRoleUserSelect2.SetParameter(0,AV8RoleNam);
      cmRoleUserSelect2.SetParameter(1,AV9UserNam);
      cmRoleUserSelect2.ErrorMask = cmRoleUserSelect2.ErrorMask | ErrorMask.IgnoreFetchEndOfDataResourceNotFound;
      RoleUserSelect2 = cmRoleUserSelect2.FetchData();
      int loopCount = 0;
      // The loop stops at the end of the rows or after exactly maxRows rows. With maxRows 0 it
      // does not run at all.
      while (cmRoleUserSelect2.HasMoreRows && loopCount != maxRows){
        m_RoleName = dsDefault.Db.GetString ( RoleUserSelect2, 0 , ref m__RoleNameIsNull);
        m_UserName = dsDefault.Db.GetString ( RoleUserSelect2, 1 , ref m__UserNameIsNull);
        // RoleId and UserId are read, but only RoleName and UserName are copied into the row.
        m_RoleId = dsDefault.Db.GetInt32 ( RoleUserSelect2, 2 , ref m__RoleIdIsNull);
        m_UserId = dsDefault.Db.GetInt32 ( RoleUserSelect2, 3 , ref m__UserIdIsNull);
        m_RoleName = dsDefault.Db.GetString ( RoleUserSelect2, 0 , ref m__RoleNameIsNull);
        m_UserName = dsDefault.Db.GetString ( RoleUserSelect2, 1 , ref m__UserNameIsNull);
        rowRoleUser = IsUserInRoleSet.RoleUser.NewRoleUserRow();
        // A NULL column becomes DBNull in the row rather than the empty string held in m_RoleName.
        rowRoleUser["RoleName"] = m__RoleNameIsNull? Convert.DBNull : m_RoleName;
        rowRoleUser["UserName"] = m__UserNameIsNull? Convert.DBNull : m_UserName;
        AddRowRoleuser();
        loopCount ++;
        cmRoleUserSelect2.HasMoreRows = RoleUserSelect2.Read();
      }
      RoleUserSelect2.Close();
    // The reader is closed before the store is disposed.
    Cleanup();
  }

  protected void Cleanup() {
    dsDefault.Dispose();
  }

  private void AddRowRoleuser()
  {
    IsUserInRoleSet.RoleUser.AddRoleUserRow(rowRoleUser);

    // Marks the fetched row as Unchanged, so GetChanges on the dataset does not report it as new.
    rowRoleUser.AcceptChanges();
  }

  public string Filter {
    get {
      return filterCondition;
    }
    set {
      filterCondition = value;
      // Only recomputed here. The new filter applies to the next Fill or count and is also part of
      // their cache keys.
      filterString = QueryHelper.AddFilterString(filterCondition);
    }
  }

  private void Init_order_Roleuser() {
    Order = new ArrayList();
  }

  public static string GetAttributeName(Attribute attribute) {
    // A value outside 0 and 1 throws IndexOutOfRangeException.
    return attributeNames[(int) attribute];
  }

  /// <summary>
  /// Working state for one query. Initialize resets it before each Fill or FillPage.
  /// </summary>
  string scmdbuf ;
  string m_WhereString;
  bool m__RoleNameIsNull;
  bool m__UserNameIsNull;
  bool m__RoleIdIsNull;
  bool m__UserIdIsNull;
  string AV8RoleNam;
  string AV9UserNam;
  string m_RoleName;
  string m_UserName;
  int m_RoleId;
  int m_UserId;
    DataStore dsDefault;
    ReadWriteConnection connDefault;
  int m_RecordCount;
  ReadWriteCommand cmRoleUserSelect1;
  IDataReader  RoleUserSelect1;
  ReadWriteCommand cmRoleUserSelect2;
  IDataReader  RoleUserSelect2;

  private void Initialize() {
    resourceManager = Vallevan.Utils.ResourceManager.Instance;
    resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", Assembly.GetExecutingAssembly());
    AV8RoleNam = "";
    AV9UserNam = "";
    scmdbuf = "";
    m_WhereString = "";
    m_RecordCount = 0;
    m__RoleNameIsNull = false;
    m_RoleName = "";
    m__UserNameIsNull = false;
    m_UserName = "";
    m__RoleIdIsNull = false;
    m_RoleId = 0;
    m__UserIdIsNull = false;
    m_UserId = 0;
    // The thread slot's transaction replaces Transaction only when it is null or still the
    // previous slot value, so a transaction assigned by the caller survives. An empty slot yields
    // null.
    if (Transaction == null || Transaction == m_SlotTransaction) {
      Transaction = m_SlotTransaction = (IDbTransaction) Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
    }
  }

  System.Resources.ResourceManager resourceManager;
  System.Resources.ResourceManager resourceManagerTables;
}
}
