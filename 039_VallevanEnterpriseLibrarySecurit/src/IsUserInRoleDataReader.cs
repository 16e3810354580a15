/*
 * Runs the same role and user query as IsUserInRoleDataAdapter but returns a forward-only
 * IDataReader instead of filling a dataset. Each Open builds a new DataStore and connection,
 * applies Filter and Order and has no row limit. Outside a transaction the reader closes its
 * connection when it is closed. The caller must call Close or Dispose, which close the reader and
 * the connection and dispose the store once per Open.
 */
using System;
using System.Data;
using System.Collections;
using System.Resources;
using System.Threading;
using Vallevan;
using Vallevan.Data;
using Vallevan.Configuration;
using Vallevan.Utils;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL {
public class IsUserInRoleDataReader : IDisposable {
  /// <summary>
  /// Indexed by the Attribute values, so the two must stay in the same order.
  /// </summary>
  private static string[] attributeNames = new string[] { "T2.`RoleName`" , "T3.`UserName`" };
    public enum Attribute { RoleName = 0, UserName = 1 };

    public class OrderAttribute { 
      public Attribute OrderAttributeName;
      public bool OrderAttributeAscending;
      public string OrderAttributeString;

      public OrderAttribute(Attribute orderAttributeName, bool orderAttributeAscending) {
        OrderAttributeName = orderAttributeName;
        OrderAttributeAscending = orderAttributeAscending;
        OrderAttributeString = IsUserInRoleDataReader.attributeNames[(int) OrderAttributeName];
      }
      public OrderAttribute(Attribute orderAttributeName) {
        OrderAttributeName = orderAttributeName;
        OrderAttributeAscending = true;
        OrderAttributeString = IsUserInRoleDataReader.attributeNames[(int) OrderAttributeName];
      }
    }

  private IDbTransaction daCurrentTransaction;
  private IDbTransaction m_SlotTransaction;
  private string filterCondition;
  private string filterString;
  private string filterStringCond;
  private string orderString;
  private string reverseOrderString;
  private ArrayList orderArray;

  /// <summary>
  /// Order starts empty, so both order strings start as "".
  /// </summary>
  public IsUserInRoleDataReader() {
     Init_order_Roleuser();
     orderString = GetOrderString(Order, true);
     reverseOrderString = GetOrderString(Order, false);
  }

  /// <summary>
  /// Recomputes the order strings so that changes to Order since construction apply. It also
  /// re-arms Dispose by clearing m_Disposed.
  /// </summary>
  private void init_reader() {
    Initialize();
    orderString = GetOrderString(Order, true);
    reverseOrderString = GetOrderString(Order, false);
     dsDefault = new Vallevan.Data.DataStore(new Vallevan.Data.MySQLDriverHandler(), "MySQLDriverCS", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
    m_Disposed = false;
    m_Closed = true;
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

  /// <summary>
  /// Filter and Order must be set before calling Open. The returned reader stays valid until Close
  /// or Dispose.
  /// </summary>
  public IDataReader Open(string roleName, string userName) {

    init_reader();
    m_Closed = false;
    connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
    m_WhereString = " WHERE " + filterString + "  (T2.`RoleName` = @RoleName) AND (T3.`UserName` = @UserName)";
    // No LIMIT here: the reader returns every matching row.
    scmdbuf = "SELECT T2.`RoleName`, T3.`UserName`, T1.`RoleId`, T1.`UserId` FROM ((`RoleUser` T1 INNER JOIN `Role` T2 ON T2.`RoleId` = T1.`RoleId`) INNER JOIN `User` T3 ON T3.`UserId` = T1.`UserId`)" + m_WhereString + " " + orderString + "  ";
    cmRoleUserSelect3 = connDefault.GetCommand(scmdbuf, false);
      if (cmRoleUserSelect3.IDbCommand.Parameters.Count == 0)
      {
        cmRoleUserSelect3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleName", DbType.AnsiString));
        cmRoleUserSelect3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserName", DbType.AnsiString));
      }
      cmRoleUserSelect3.SetParameter(0,roleName);
      cmRoleUserSelect3.SetParameter(1,userName);
    cmRoleUserSelect3.ErrorMask = cmRoleUserSelect3.ErrorMask | ErrorMask.IgnoreFetchEndOfDataResourceNotFound;
    // With no transaction the reader uses CloseConnection. Inside a transaction it uses Default,
    // so closing the reader leaves the transaction's connection open.
    RoleUserSelect3 = cmRoleUserSelect3.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior :  CommandBehavior.Default);
    return RoleUserSelect3;

  }

    /// <summary>
    /// m_Disposed makes repeated calls do nothing until the next Open. The nested finally blocks
    /// close the connection and dispose the store even if closing the reader throws.
    /// </summary>
    public void Dispose() {
      if (!m_Disposed) {
        m_Disposed =true;
        try {
          if (RoleUserSelect3 != null) RoleUserSelect3.Close();
        } finally {
          try {
            if (connDefault != null) connDefault.Close();
          } finally {
          if (dsDefault != null) Cleanup();
          }
        }
      }
    }

    public void Close()
    {
      // make sure we pass along close
      Dispose();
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
  /// Builds the same text as IsUserInRoleDataAdapter.GetOrderString; the items must be this class's
  /// OrderAttribute.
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

  public string Filter {
    get {
      return filterCondition;
    }
    set {
      filterCondition = value;
      // Applies from the next Open onward.
      filterString = QueryHelper.AddFilterString(filterCondition);
    }
  }

  private void Init_order_Roleuser() {
    Order = new ArrayList();
  }

  public static string GetAttributeName(Attribute attribute) {
    return attributeNames[(int) attribute];
  }

  string scmdbuf;
  string m_WhereString;
  bool m_Disposed;
  bool m_Closed;
    DataStore dsDefault;
    ReadWriteConnection connDefault;
  ReadWriteCommand cmRoleUserSelect3;
  IDataReader  RoleUserSelect3;

  protected void Cleanup() {
    dsDefault.Dispose();
  }

  private void Initialize() {
    m_Disposed = false;
    m_Closed = false;
    scmdbuf = "";
    m_WhereString = "";
    // The slot's transaction replaces Transaction only when it is null or still the earlier slot
    // value, so a transaction the caller assigned is kept.
    if (Transaction == null || Transaction == m_SlotTransaction) {
      Transaction = m_SlotTransaction = (IDbTransaction) Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
    }
  }
}
}
