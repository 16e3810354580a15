using System;
using System.Data;
using System.Data.Common;
using System.Resources;
using System.Threading;
using System.Collections;
using Vallevan;
using Vallevan.Data;
using Vallevan.Caching;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle
{
/// <summary>
/// DataReader that can fill back RoleName
/// </summary>
public class GetRolesByNamesDataReader: IDisposable {	
	private IDbTransaction daCurrentTransaction;
	private IDbTransaction m_SlotTransaction;
	private string filterCondition;
	private string filterString;
	private string filterStringCond;
	private string orderString;
	private string reverseOrderString;
	private ArrayList orderArray;
	private bool m_Disposed;
	private bool m_Closed;
	
    /// <summary>
    /// Creates a data reader to read back RoleName
    /// </summary>
	public GetRolesByNamesDataReader() {
		Init_order_Role();
		orderString = GetOrderString(Order, true);
		reverseOrderString = GetOrderString(Order, false);
	}
	
	/// <summary>
	/// Use this function to initialize the reader object, also in a using statement.
	/// </summary>
	private void init_reader() {
    Initialize();
		orderString = GetOrderString(Order, true);
		reverseOrderString = GetOrderString(Order, false);

		dsDefault = new DataStore(new OracleHandler(), "System.Data.OracleClient", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
		m_Disposed = false;
		m_Closed = true;
	}
	
	public IDbTransaction Transaction {
		get {
			return daCurrentTransaction;
		}
		set {
			daCurrentTransaction = value;
		}
	}
	
	public IDataReader Open(
		string[] roleName) {
		init_reader();
		m_Closed = false;
        connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
		scmdbuf = "SELECT TM1.RoleId, TM1.RoleName FROM Role TM1";
		scmdbuf = scmdbuf + " WHERE (" + dsDefault.ValueList(roleName, "TM1.RoleName IN (", ")") + ")";
		scmdbuf += orderString;
		scmdbuf = scmdbuf ?? "";
		cmRoleSelect3 = connDefault.GetCommand(scmdbuf, false);
		cmRoleSelect3.ErrorMask |= (Vallevan.Data.ErrorMask) 1; // Don't log errors; just catch ODBC/OLEDB errors
		RoleSelect3 = cmRoleSelect3.ExecuteReader((Transaction == null) ? (CommandBehavior) Configuration.ReaderCommandBehavior : 0);
		return RoleSelect3;
	}
	
	/// <summary>
	/// Dispose releases the DataReader and the DataStore
	/// </summary>
	public void Dispose() {
		if (!m_Disposed) {
			m_Disposed = true;
			try {
				if (RoleSelect3 != null) RoleSelect3.Close();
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
	/// Close the DataStore by calling Dispose.
	/// </summary>
	public void Close() {
		Dispose();
	}
	
	/// <summary>
	/// Attribute(s) on which the result set will be ordered.
	/// </summary>
	public ArrayList Order {
		get {
			return orderArray;
		}
		set {
			orderArray = value;
		}
	}
	
    /// <summary>
    /// Order clause for Fill orders.
    /// </summary>
    public static string GetOrderString(ArrayList ListOrder, Boolean AscendingOrder)
    {
      string result = "";
      string preString = "";
      if (ListOrder.Count > 0)
        preString = " ORDER BY ";
      foreach (OrderAttribute attr in ListOrder)
      {
        if (attr.OrderAttributeAscending == AscendingOrder)
        {
          result = result + preString + " " + attr.OrderAttributeString;
        }
        else
        {
        	result = result + preString + " " + attr.OrderAttributeString + " DESC";
        }
        preString = ", ";
      }
      return result;
    }
	
	/// <summary>
	/// Enum of attributes, to query which Attributes are available, their variable types and string representation (e.g. GetAttributeName(Attribute)).
	/// </summary>
	private static string[] attributeNames = { "TM1.RoleId" };
    public enum Attribute 
    {
      RoleId
    }

      /// <summary>
      /// Contains an enum that specifies the order attributes. It "knows" how to represent itself as a string.
      /// </summary>
      public class OrderAttribute
      {
        /// <summary>
        /// Order attribute name.
        /// </summary>
        public Attribute OrderAttributeName;
        
        /// <summary>
        /// Ascending or Descending order.
        /// </summary>
        public Boolean OrderAttributeAscending;
        
        /// <summary>
        /// The string in the SQL statement to specify the order by.
        /// </summary>
        public string OrderAttributeString;
		
        /// <summary>
        /// Order attribute constructor.
        /// </summary>
        public OrderAttribute(Attribute orderAttributeName, Boolean orderAttributeAscending)
        {
          OrderAttributeName = orderAttributeName;
          OrderAttributeAscending = orderAttributeAscending;
          OrderAttributeString = attributeNames[(int)OrderAttributeName];
        }
		
        /// <summary>
        /// Ascending order attribute constructor.
        /// </summary>
        public OrderAttribute(Attribute orderAttributeName)
        {
          OrderAttributeName = orderAttributeName;
          OrderAttributeAscending = true;
          OrderAttributeString = attributeNames[(int)OrderAttributeName];
        }
      }
	
	/// <summary>
	/// Initialize the default sort order. This is done in the constructor.
	/// </summary>
	private void Init_order_Role()
	{	
		Order = new ArrayList();
	}
	
	/// <summary>
	/// GetAttributeName returns the string representation of an attribute 
	/// </summary>
	public static string GetAttributeName(GetRolesByNamesDataReader.Attribute attribute) {
		return attributeNames[(int)attribute];
	}
	
	private DataStore dsDefault;
	private ReadWriteConnection connDefault;
    private string scmdbuf;
	private ReadWriteCommand cmRoleSelect3;
	private IDataReader RoleSelect3;
	/// <summary>
	/// Cleanup disposes the DataStore
	/// </summary>
	protected void Cleanup() {
		if (dsDefault != null) dsDefault.Dispose();
	}
	/// <summary>
	/// Internal initialize
	/// </summary>
	private void Initialize() {
		m_Disposed = false;
		m_Closed = false;
        scmdbuf = "";
            if (Transaction == null || Transaction == m_SlotTransaction) {
                Transaction = m_SlotTransaction = (System.Data.IDbTransaction) Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
            }
	}
}
}
