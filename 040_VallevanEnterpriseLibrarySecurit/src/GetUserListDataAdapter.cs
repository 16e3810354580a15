namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle {
/// <summary>
/// Data Adapter class for table GetUserList
/// This class is initialized externally, and has the following methods:
/// GetRecordCount() - Returns how many records there are, using the defined filter
/// Fill()           - Fills the dataset with all the rows that match the parameters
/// FillPage()       - Returns a PAGE of data depending on startRow and maxRows
/// </summary>
public class GetUserListDataAdapter : System.Data.IDataAdapter, Vallevan.EnterpriseLibrary.Security.Database.DataSets.IGetUserListDataAdapter {
    protected Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetUserListDataSet GetUserListSet;
  protected	System.Data.IDbTransaction daCurrentTransaction = null;
  private	System.Data.IDbTransaction m_SlotTransaction;

    public GetUserListDataAdapter() {
      dsDefault = new Vallevan.Data.DataStore( new Vallevan.Data.OracleHandler() , "System.Data.OracleClient", Configuration.ConnectionString, Vallevan.Data.VallevanTransaction.TransactionSlotName );
      Init_order_User();
      orderString = GetOrderString(Order, true);
      reverseOrderString = GetOrderString(Order, false);
    }
    /// <summary>
    /// Sets or Gets the transaction to use on database access
    /// </summary>
    /// 
    public System.Data.IDbTransaction Transaction {
      get {
        return daCurrentTransaction;
      }
      set {
        daCurrentTransaction = value;
      }
    }

    protected string filterCondition = null;
    protected string filterString = null;
    protected string filterStringCond = null;

    protected string orderString = null;
    protected string reverseOrderString = null;

    protected System.Collections.ArrayList orderArray = null;

    protected System.Data.Common.DbParameter[] fillDataParameters;

    Vallevan.Data.DataStore dsDefault;
    System.Resources.ResourceManager resourceManager;
    System.Resources.ResourceManager resourceManagerTables;
    Vallevan.Data.ReadWriteConnection connDefault;

    Vallevan.Data.ReadWriteCommand cmUserSelect1;
    System.Data.IDataReader UserSelect1;
    Vallevan.Data.ReadWriteCommand cmUserSelect2;
    System.Data.IDataReader UserSelect2;

    Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetUserListDataSet.UserRow rowUser;

    string AV8UserNam;
    string AV9UserFul;
    string scmdbuf;
    string m_WhereString;
    string lV8UserNam;
    int m_RecordCount;
    string sWhereSep;

    bool m__UserIdIsNull;
    int m_UserId;
    bool m__UserFullNameIsNull;
    string m_UserFullName;
    bool m__UserNameIsNull;
    string m_UserName;
    bool m__UserPasswordIsNull;
    byte[] m_UserPassword;

    // Order property.
    // Sets or Gets the order of the retrieval into the dataset.
    // If not set, there's no repeatable order in the retrieval
    public System.Collections.ArrayList Order {
      get {
        return orderArray;
      }
      set {
        orderArray = value;
      }
    }
    
    public static string GetOrderString(System.Collections.ArrayList ListOrder, bool AscendingOrder) {
      string strOrderString = "";
      string strActualOrder = "";
      if (ListOrder.Count > 0)
      {
            strActualOrder = " ORDER BY ";
          }
      foreach (OrderAttribute orderAttribute in ListOrder) {
        if(orderAttribute.OrderAttributeAscending==AscendingOrder) {
          strOrderString += strActualOrder+ " " +orderAttribute.OrderAttributeString ;
        }
        else {
          strOrderString += strActualOrder +" "+orderAttribute.OrderAttributeString+" DESC" ;
        }
        strActualOrder = ", ";
      }
      return strOrderString;
    }

        
    public enum Attribute {
      UserId,
      UserFullName,
      UserPassword,
      UserName
    };
    
    public class OrderAttribute {
      public Attribute  OrderAttributeName;
      public bool       OrderAttributeAscending;
      public string     OrderAttributeString;
      
      public OrderAttribute(Attribute orderAttributeName, bool orderAttributeAscending)
      {
        OrderAttributeName       = orderAttributeName;
        OrderAttributeAscending  = orderAttributeAscending;
        OrderAttributeString     = attributeNames[(int)OrderAttributeName];
      }
      public OrderAttribute(Attribute orderAttributeName)
      {
        OrderAttributeName       = orderAttributeName;
        OrderAttributeAscending  = true;
        OrderAttributeString     = attributeNames[(int)OrderAttributeName];
      }
    }
    
    static string[] attributeNames =
    {"TM1.UserId",
    "TM1.UserFullName",
    "TM1.UserPassword",
    "TM1.UserName"
    };

    public virtual System.Data.IDataParameter[] GetFillParameters() {
      if(fillDataParameters==null) {
        System.Data.Common.DbProviderFactory dbFactory = System.Data.Common.DbProviderFactories.GetFactory("System.Data.OracleClient");
        System.Data.Common.DbParameter param0 = dbFactory.CreateParameter();
        param0.ParameterName = "UserName";
        param0.DbType = System.Data.DbType.AnsiString;
        System.Data.Common.DbParameter param1 = dbFactory.CreateParameter();
        param1.ParameterName = "UserFullName";
        param1.DbType = System.Data.DbType.AnsiString;
        fillDataParameters = new System.Data.Common.DbParameter[2];
        fillDataParameters[0] = param0;
        fillDataParameters[1] = param1;
      }
      return fillDataParameters;
    }
    private void SetFillParameters(string userName,string userFullName) {
      if(fillDataParameters==null) {
        GetFillParameters();
      }
      fillDataParameters[0].Value = userName;
      fillDataParameters[1].Value = userFullName;
    }

    /// <summary>
    /// Fills DataSet with the rows that result from the execution
    /// </summary>
    /// <param name="dataSet">DataSet to fill</param>
    /// <param name="userName">Parameter for the SQL query statement</param>
    /// <param name="userFullName">Parameter for the SQL query statement</param>
    public virtual int Fill(Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetUserListDataSet dataSet,string userName,string userFullName) {
      Vallevan.Caching.Cache cache=Vallevan.EnterpriseLibrary.EnterpriseLibrary.Instance.GetCache();
      if(!(cache.Retrieve(dataSet, "Fill", Vallevan.Caching.FillMethod.Fill, new string[] {"UserName","UserFullName"}, new object[] {userName,userFullName}))) {
        Initialize();

        connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

        GetUserListSet = dataSet;
        SetFillParameters(userName, userFullName);

        AV8UserNam = userName;
        AV9UserFul = userFullName;

        orderString = GetOrderString(Order, true);
        reverseOrderString = GetOrderString(Order, false);
        try {      
          executePrivate(0, -1);
          cache.Add(dataSet, "Fill", Vallevan.Caching.FillMethod.Fill, new string[] {"UserName","UserFullName"}, new object[] {userName,userFullName}, Configuration.Cache.PrettyOften);
        } finally {
          Cleanup();
        }
      }
      return 0;
    }

    /// <summary>
    /// Fills DataSet with the PAGE that results from the execution of the main SELECT statement, returning any 
    /// output value previously defined when building this class. The exact number of rows returned are <B>not</B> the ones
    /// that correspond to startRow-maxRows, rather the PAGE they belong to.
    /// </summary>
    /// <param name="dataSet">DataSet to fill</param>
    /// <param name="startRow">Initial record of the page that should be filled in to manage paging</param>
    /// <param name="maxRows">Maximum number of rows, initial number of rows returned is 0 to manage paging</param>
    /// <param name="userName">Parameter for the SQL query statement</param>
    /// <param name="userFullName">Parameter for the SQL query statement</param>
    public virtual int FillPage(Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetUserListDataSet dataSet,string userName,string userFullName, int startRow, int maxRows) {
      Vallevan.Caching.Cache cache=Vallevan.EnterpriseLibrary.EnterpriseLibrary.Instance.GetCache();
      if(!(cache.Retrieve(dataSet, "FillPage", Vallevan.Caching.FillMethod.FillPage, new string[] {"UserName","UserFullName"}, new object[] {userName,userFullName}, startRow, maxRows))) {
        Initialize();

        connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

        GetUserListSet = dataSet;
        SetFillParameters(userName, userFullName);

        AV8UserNam = userName;
        AV9UserFul = userFullName;

        orderString = GetOrderString(Order, true);
        reverseOrderString = GetOrderString(Order, false);
        try {      
          executePrivate(startRow, maxRows);
          cache.Add(dataSet, "FillPage", Vallevan.Caching.FillMethod.FillPage, new string[] {"UserName","UserFullName"}, new object[] {userName,userFullName}, startRow, maxRows, Configuration.Cache.PrettyOften);
        } finally {
          Cleanup();
        }
      }
      return 0;
    }

    /// <summary>
    /// Gets the total number of records that will retrieved from the database if the data were to be fetched
    /// </summary>
    /// <param name="userName">Parameter for the SQL query statement</param>
    /// <param name="userFullName">Parameter for the SQL query statement</param>
    /// <returns>Integer number representing the count of records that would be fetched</returns>
    public virtual int GetRecordCount(string userName,string userFullName) {
      try {
        SetFillParameters(userName, userFullName);
        return GetInternalRecordCount(userName, userFullName);
      } finally {
        Cleanup();
      }
    }

    int GetInternalRecordCount(string userName,string userFullName) {
      connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
      // Using Select UserSelect1
      m_RecordCount = 0;
      string m_WhereString;
      m_WhereString = " WHERE "+filterString+"  (TM1.UserName like '%' || :UserName)"+" AND (TM1.UserFullName like '%' || :UserFullName)";
      scmdbuf = "SELECT COUNT(*) FROM \"User\" TM1"+m_WhereString+"  ";
      cmUserSelect1 = connDefault.GetCommand(scmdbuf, false);
      if (((Vallevan.Data.Command)cmUserSelect1).IDbCommand.Parameters.Count == 0) {
        ((Vallevan.Data.Command)cmUserSelect1).IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserName",System.Data.DbType.AnsiString,255));
        ((Vallevan.Data.Command)cmUserSelect1).IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserFullName",System.Data.DbType.AnsiString,255));
      }
      lV8UserNam = Vallevan.Utils.StringUtil.PadRight(Vallevan.Utils.StringUtil.RTrim(userName),255,"%");
      ((Vallevan.Data.Command)cmUserSelect1).SetParameter(0, lV8UserNam);
      ((Vallevan.Data.Command)cmUserSelect1).SetParameter(1, Vallevan.Utils.StringUtil.PadRight(Vallevan.Utils.StringUtil.RTrim(userFullName),255,"%"));
      ((Vallevan.Data.Command)cmUserSelect1).ErrorMask = ((Vallevan.Data.Command)cmUserSelect1).ErrorMask|Vallevan.Data.ErrorMask.MaskNoDataRetrieved;
      UserSelect1 = (System.Data.IDataReader)cmUserSelect1.FetchData();

      System.Data.IDataReader rUserSelect1 = UserSelect1;
      if(rUserSelect1.IsDBNull(0)==false) m_RecordCount = rUserSelect1.GetInt32(0);
      UserSelect1.Close();

      return m_RecordCount;
    }

    #region Fill Methods Compliant with IDataAdapter
    public virtual int Fill(System.Data.DataSet dataSet) {
      GetUserListSet = dataSet as Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetUserListDataSet;
      if(GetUserListSet!=null) {
        return Fill(GetUserListSet);
      }
      else {
        GetUserListSet = new Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetUserListDataSet();
        Fill(GetUserListSet);
        dataSet.Merge(GetUserListSet);
        return 0;
      }
    }
    public virtual int FillPage(System.Data.DataSet dataSet, int startRow, int maxRows) {
      GetUserListSet = dataSet as Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetUserListDataSet;
      if(GetUserListSet!=null) {
        return FillPage(GetUserListSet, startRow, maxRows);
      }
      else {
        GetUserListSet = new Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetUserListDataSet();
        FillPage(GetUserListSet, startRow, maxRows);
        dataSet.Merge(GetUserListSet);
        return 0;
      }
    }
    /// <summary>
    /// Fills DataSet with the returned from the execution of the SQL satement. DataAdapter comes with all parameters needed
    /// so Fill is called with no additional parameters.
    /// </summary>
    /// <param name="dataSet">DataSet to be filled with data</param>
    public virtual int Fill(Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetUserListDataSet dataSet) {
      if(fillDataParameters!=null) {
        Fill(dataSet, (string)fillDataParameters[0].Value.ToString(),(string)fillDataParameters[1].Value.ToString());
      }
      else {
        throw new System.ArgumentException();
      }
      return 0;
    }
    /// <summary>
    /// Fills DataSet with the returned from the execution of the SQL satement. DataAdapter comes with all parameters needed
    /// so Fill is called with no additional parameters.
    /// </summary>
    /// <param name="dataSet">DataSet to be filled with data</param>
    /// <param name="startRow">Initial record of the page that should be filled in to manage paging</param>
    /// <param name="maxRows">Maximum number of rows, initial number of rows returned is 0 to manage paging</param>
    public virtual int FillPage(Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetUserListDataSet dataSet, int startRow, int maxRows) {
      if(fillDataParameters!=null) {
        FillPage(dataSet, (string)fillDataParameters[0].Value.ToString(),(string)fillDataParameters[1].Value.ToString(), startRow, maxRows);
      }
      else {
        throw new System.ArgumentException();
      }
      return 0;
    }
    #endregion
    // Reader methods
    private void executePrivate(int startRow, int maxRows) {
            m_WhereString = " WHERE "+filterString+"  (TM1.UserName like '%' || :UserName)"+" AND (TM1.UserFullName like '%' || :UserFullName)";
      // Using Select UserSelect2
      int index;
      if (maxRows>=0) {
        if(startRow==0) {
          scmdbuf = "SELECT * FROM ( SELECT TM1.UserId, TM1.UserFullName, TM1.UserName, TM1.UserPassword FROM \"User\" TM1" + m_WhereString + orderString + ") WHERE rownum <= "+(startRow+maxRows).ToString();
        }
        else {
          if(m_WhereString.TrimEnd(' ')=="".TrimEnd(' ')) {
            sWhereSep = " WHERE ";
          }
          else {
            sWhereSep = " AND ";
          }
          scmdbuf = "SELECT * FROM ( SELECT a.*, rownum rnum FROM ( SELECT TM1.UserId, TM1.UserFullName, TM1.UserName, TM1.UserPassword FROM \"User\" TM1" + m_WhereString + orderString + ") a WHERE rownum <= "+(startRow+maxRows).ToString() + " ) WHERE rnum > " + startRow.ToString();        }
      }
      else {
        scmdbuf = "SELECT TM1.UserId, TM1.UserFullName, TM1.UserName, TM1.UserPassword FROM \"User\" TM1" + m_WhereString + orderString + " ";
      }
      cmUserSelect2 = connDefault.GetCommand(scmdbuf, false);
      if (((Vallevan.Data.Command)cmUserSelect2).IDbCommand.Parameters.Count == 0) {
        ((Vallevan.Data.Command)cmUserSelect2).IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserName",System.Data.DbType.AnsiString,255));
        ((Vallevan.Data.Command)cmUserSelect2).IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserFullName",System.Data.DbType.AnsiString,255));
      }
      lV8UserNam = Vallevan.Utils.StringUtil.PadRight(Vallevan.Utils.StringUtil.RTrim(AV8UserNam),255,"%");
      ((Vallevan.Data.Command)cmUserSelect2).SetParameter(0, lV8UserNam);
      ((Vallevan.Data.Command)cmUserSelect2).SetParameter(1, Vallevan.Utils.StringUtil.PadRight(Vallevan.Utils.StringUtil.RTrim(AV9UserFul),255,"%"));
      ((Vallevan.Data.Command)cmUserSelect2).ErrorMask = ((Vallevan.Data.Command)cmUserSelect2).ErrorMask|Vallevan.Data.ErrorMask.MaskNoDataRetrieved;
      UserSelect2 = (System.Data.IDataReader)cmUserSelect2.FetchData();

      index = 0;
      while (((Vallevan.Data.Command)cmUserSelect2).HasMoreRows && (index!=maxRows)) {
        m_UserId = dsDefault.Db.GetInt32((System.Data.IDataReader)UserSelect2, 0, ref m__UserIdIsNull);
        m_UserFullName = dsDefault.Db.GetStringNE((System.Data.IDataReader)UserSelect2, 1, ref m__UserFullNameIsNull);
        m_UserName = dsDefault.Db.GetString((System.Data.IDataReader)UserSelect2, 2, ref m__UserNameIsNull);
        m_UserPassword = dsDefault.Db.GetBinary((System.Data.IDataReader)UserSelect2, 3, ref m__UserPasswordIsNull);
        rowUser = GetUserListSet.User.NewUserRow();

        rowUser["UserId"] = m__UserIdIsNull?System.Convert.DBNull:(object)m_UserId;
        rowUser["UserFullName"] = m__UserFullNameIsNull?System.Convert.DBNull:(object)m_UserFullName;
        rowUser["UserPassword"] = m__UserPasswordIsNull?System.Convert.DBNull:(object)m_UserPassword;
        rowUser["UserName"] = m__UserNameIsNull?System.Convert.DBNull:(object)m_UserName;
        
        AddRowUser();
        index++;
        ((Vallevan.Data.Command)cmUserSelect2).HasMoreRows = UserSelect2.Read();
      }
      UserSelect2.Close();

      Cleanup();
    }

    protected void Cleanup() {

      dsDefault.Dispose();
    }


       private void AddRowUser() {
         GetUserListSet.User.AddUserRow(rowUser);
         rowUser.AcceptChanges();
       }


    public string Filter {
      // Gets and sets the return value filter for the main select
      set {
        this.filterCondition = value;
        filterString = Vallevan.Data.QueryHelper.AddFilterString(filterCondition);
      }
      get {
        return this.filterCondition;
      }
    }

    private void Init_order_User() {
      Order = new System.Collections.ArrayList(); 
    }

    public virtual System.Data.DataTable[] FillSchema(System.Data.DataSet dataSet, System.Data.SchemaType schemaType) {
      System.Data.DataTable[] tables = new System.Data.DataTable[dataSet.Tables.Count];
      dataSet.Tables.CopyTo(tables,0);
      return tables;
    }

    public virtual int Update(System.Data.DataSet dataSet) {
      throw new System.InvalidOperationException();
    }
    public static string GetAttributeName(Attribute attribute) {
      return attributeNames[(int)attribute];
    }
    

    public System.Data.MissingMappingAction MissingMappingAction {
      get {
        return System.Data.MissingMappingAction.Passthrough;
      }
      set {
        // ignoring the set
      }
    }

    public System.Data.MissingSchemaAction MissingSchemaAction {
      get {
        // Silently ignore 
        return System.Data.MissingSchemaAction.Ignore;
      }
      set {
      }
    }

    public System.Data.ITableMappingCollection TableMappings {
      get {
        System.Data.Common.DataTableMappingCollection mappings = new System.Data.Common.DataTableMappingCollection();
        return mappings;
      }
    }

    void Initialize() {
      #region Inicialization
      resourceManager = Vallevan.Utils.ResourceManager.Instance;
      resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", System.Reflection.Assembly.GetExecutingAssembly());

      #region Using Select UserSelect1: Init Variables
      AV8UserNam = "";
      AV9UserFul = "";
      scmdbuf = "";
      m_WhereString = "";
      lV8UserNam = "";
      m_RecordCount = 0;
      sWhereSep = "";
      m__UserIdIsNull = false;
      m_UserId = 0;
      m__UserFullNameIsNull = false;
      m_UserFullName = "";
      m__UserNameIsNull = false;
      m_UserName = "";
      m__UserPasswordIsNull = false;
      m_UserPassword = new byte [1];
      #endregion

      if(Transaction==null || Transaction==m_SlotTransaction) Transaction = m_SlotTransaction = (System.Data.IDbTransaction)System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(Vallevan.Data.VallevanTransaction.TransactionSlotName));

      #endregion Inicialization
    }
  }
}
