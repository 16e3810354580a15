/*
 * Streams the rows of the Oracle "User" table whose name and full name match caller-supplied
 * patterns through a live data reader instead of filling a DataSet. The caller sets Filter, Order
 * and Transaction, then calls Open, which builds the SELECT, binds both patterns and hands back
 * the reader. That reader stays tied to this object's connection and data store until Close or
 * Dispose releases them, so the caller must dispose this object rather than only the returned
 * reader.
 */
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle {
  public class GetUserListDataReader:System.IDisposable {
  protected 	System.Data.IDbTransaction daCurrentTransaction = null;
  private 	System.Data.IDbTransaction m_SlotTransaction;
    /// <summary>
    /// Order starts as an empty list so GetOrderString has something to read; the data store itself
    /// is only created when Open runs.
    /// </summary>
    public GetUserListDataReader() {
      Init_order_User();
      orderString = GetOrderString(Order, true);
      reverseOrderString = GetOrderString(Order, false);
    }

    /// <summary>
    /// Runs at the start of every Open, so Order changes made after construction reach the SQL, and
    /// each Open gets a fresh DataStore.
    /// </summary>
    private void init_reader() {
      Initialize();
      orderString = GetOrderString(Order, true);
      reverseOrderString = GetOrderString(Order, false);
      dsDefault = new Vallevan.Data.DataStore( new Vallevan.Data.OracleHandler() , "System.Data.OracleClient", Configuration.ConnectionString, Vallevan.Data.VallevanTransaction.TransactionSlotName );
      m_Disposed = false;
      m_Closed = true;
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

    Vallevan.Data.DataStore dsDefault;
    Vallevan.Data.ReadWriteConnection connDefault;

    Vallevan.Data.ReadWriteCommand cmUserSelect3;
    System.Data.IDataReader UserSelect3;

    string scmdbuf;
    string m_WhereString;
    string lV8UserNam;

    public System.Data.IDataReader Open(
string userName,
string userFullName
)
{
  init_reader();
  m_Closed = false;
  connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
  // Using Select UserSelect3
  m_WhereString = " WHERE "+filterString+"  (TM1.UserName like '%' || :UserName)"+" AND (TM1.UserFullName like '%' || :UserFullName)";
  // filterString is placed right after WHERE, so the condition Filter sets must end with its own
  // joining operator; with no Filter set, the empty string leaves just the two LIKE tests.
  scmdbuf = "SELECT TM1.UserId, TM1.UserFullName, TM1.UserName, TM1.UserPassword FROM \"User\" TM1" + m_WhereString + " " + orderString + "  ";
  cmUserSelect3 = connDefault.GetCommand(scmdbuf, false);

  // Parameters are added only when the command has none, so a command that comes back with its
  // parameters already attached doesn't get a second pair.
  if (((Vallevan.Data.Command)cmUserSelect3).IDbCommand.Parameters.Count == 0) {
      ((Vallevan.Data.Command)cmUserSelect3).IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserName",System.Data.DbType.AnsiString,255));
      ((Vallevan.Data.Command)cmUserSelect3).IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserFullName",System.Data.DbType.AnsiString,255));
  }
  // Each pattern is right-trimmed and padded with '%' before binding, and the SQL puts another '%'
  // in front, so an empty argument matches every non-null value.
  lV8UserNam = Vallevan.Utils.StringUtil.PadRight(Vallevan.Utils.StringUtil.RTrim(userName),255,"%");
  ((Vallevan.Data.Command)cmUserSelect3).SetParameter(0, lV8UserNam);
  ((Vallevan.Data.Command)cmUserSelect3).SetParameter(1, Vallevan.Utils.StringUtil.PadRight(Vallevan.Utils.StringUtil.RTrim(userFullName),255,"%"));
  ((Vallevan.Data.Command)cmUserSelect3).ErrorMask = ((Vallevan.Data.Command)cmUserSelect3).ErrorMask|Vallevan.Data.ErrorMask.MaskNoDataRetrieved;
	// Outside a transaction the configured reader behavior is used; inside one, Default leaves the
	// connection open for the transaction's other work.
	UserSelect3 = (System.Data.IDataReader)cmUserSelect3.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : System.Data.CommandBehavior.Default);
  return UserSelect3;
}

private bool m_Disposed;
private bool m_Closed;

/// <summary>
/// The nested finally blocks make sure the connection close and Cleanup still run when closing the
/// reader throws; m_Disposed turns repeat calls into no-ops until the next Open resets it.
/// </summary>
public void Dispose() {
  if (!m_Disposed) {
    m_Disposed = true;
    try {
    // This is to close the dataReader
    if (UserSelect3 != null) UserSelect3.Close();
    } finally {
      try {
        if (connDefault != null) connDefault.Close();
      } finally {
        Cleanup();
      }
    }
  }
}
/// <summary>
/// Closes the data reader and releases the connection
/// </summary>
public void Close()
{
  Dispose();
}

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
    
    /// <summary>
    /// For example, [UserName ascending, UserId descending] with true gives " ORDER BY
    /// TM1.UserName,  TM1.UserId DESC"; passing false flips each entry instead. An empty list gives
    /// "", and a null list throws on Count.
    /// </summary>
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
    
    /// <summary>
    /// Indexed by the Attribute enum's numeric value, so this array has to stay in the same order
    /// as that enum.
    /// </summary>
    static string[] attributeNames =
    {"TM1.UserId",
    "TM1.UserFullName",
    "TM1.UserPassword",
    "TM1.UserName"
    };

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

    public static string GetAttributeName(Attribute attribute) {
      return attributeNames[(int)attribute];
    }
    

    protected void Cleanup() {

      if (dsDefault != null) dsDefault.Dispose();
    }

    void Initialize() {
      #region Inicialization

      #region Using Select UserSelect3: Init Variables
      scmdbuf = "";
      m_WhereString = "";
      lV8UserNam = "";
      #endregion

      m_Disposed = false;
      m_Closed = false;

      // An explicitly assigned transaction is kept; one that is null or was taken from the
      // thread's named slot is refreshed from that slot on every Open.
      if(Transaction==null || Transaction==m_SlotTransaction) Transaction = m_SlotTransaction = (System.Data.IDbTransaction)System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(Vallevan.Data.VallevanTransaction.TransactionSlotName));

      #endregion Inicialization
    }
  }
}
