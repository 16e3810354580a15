using System;
using System.Data;
using System.Data.Common;
using System.Resources;
using System.Reflection;
using System.Threading;
using System.Collections;
using Vallevan;
using Vallevan.Data;
using Vallevan.Caching;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle
{
/// <summary>
/// DataAdapter that can fill back RoleName
/// </summary>
public class GetRolesByNamesDataAdapter: IDataAdapter, IGetRolesByNamesDataAdapter {	
	private GetRolesByNamesDataSet GetRolesByNamesSet;
	private IDbTransaction daCurrentTransaction;
	private IDbTransaction m_SlotTransaction;
	private string filterCondition;
	private string filterString;
	private string filterStringCond;
	private string orderString;
	private string reverseOrderString;
	private ArrayList orderArray;
	private DbParameter[] fillDataParameters;
	
	/// <summary>
	/// Creates a data adapter to fill back RoleName
	/// </summary>
	public GetRolesByNamesDataAdapter() {
		dsDefault = new DataStore(new OracleHandler(), "System.Data.OracleClient", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
		Init_order_Role();
		orderString = GetOrderString(Order, true);
		reverseOrderString = GetOrderString(Order, false);
	}
	
	/// <summary>
	/// Transaction property.
	/// </summary>
	public IDbTransaction Transaction {
		get {
			return daCurrentTransaction;
		}
		set {
			daCurrentTransaction = value;
		}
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
	  /// Implements IDataAdapter.
	  /// </summary>
	  public MissingMappingAction MissingMappingAction
	  {
	    get { return MissingMappingAction.Passthrough; }
	    set { }
	  }
	
	  /// <summary>
	  /// Implements IDataAdapter.
	  /// </summary>
	  public MissingSchemaAction MissingSchemaAction
	  {
	    get { return MissingSchemaAction.Ignore; }
	    set { }
	  }
	
	  /// <summary>
	  /// Implements IDataAdapter.
	  /// </summary>
	  public ITableMappingCollection TableMappings
	  {
	    get {
	      DataTableMappingCollection tableMappings =
	        new DataTableMappingCollection();
	      return tableMappings;
	    }
	  }
	
	/// <summary>
	/// Implements IDataAdapter.FillSchema without the data
	/// </summary>
    public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
    {
      DataTable[] addedTables = new DataTable[dataSet.Tables.Count];
      dataSet.Tables.CopyTo(addedTables,0);
      return addedTables;
    }
	
    /// <summary>
    /// Implements IDataAdapter: not implemented, only a read/only, unbound, data adapter
    /// </summary>
    public virtual int Update(DataSet dataSet)
    {
      throw new InvalidOperationException();
    }
	
    /// <summary>
    /// GetFillParameters returns an array of paramters for Fill. 
    /// </summary>
    public virtual IDataParameter[] GetFillParameters()
    {
      if (fillDataParameters == null)
      {
        DbProviderFactory factory = DbProviderFactories.GetFactory("System.Data.OracleClient");
        DbParameter tmpParameter;
        tmpParameter = factory.CreateParameter();
        tmpParameter.ParameterName = "RoleName";
        tmpParameter.DbType = DbType.AnsiString;
        fillDataParameters = new DbParameter[] { tmpParameter};
      }
      return fillDataParameters;
    }

    private void SetFillParameters(
		string[] roleName)
    {
		  if (fillDataParameters == null) {
		    GetFillParameters();
		  }
		  fillDataParameters[0].Value = roleName;
    }
    /// <summary>Fill with only parameters. Use filters, orders and such to add the WHERE clause</summary>
    public virtual int Fill(
		GetRolesByNamesDataSet dataSet,
		string[] roleName) {
        if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "Fill", FillMethod.FillBinding, new string[] {"RoleName"}, new object[] {roleName})) {
		    Initialize();
		    connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
		    GetRolesByNamesSet = dataSet;
		    SetFillParameters(
			roleName);
		    AV8RoleNam = roleName;
		    orderString = GetOrderString(Order, true);
		    reverseOrderString = GetOrderString(Order, false);
		
		    try { 
		      executePrivate(0, -1);
		      EnterpriseLibrary.Instance.GetCache().Add(dataSet, "Fill", FillMethod.FillBinding, new string[] {"RoleName"}, new object[] {roleName}, Configuration.Cache.PrettyOften);
		    }
		    finally {
		      Cleanup();
            }
        }

		return 0;
	}

    /// <summary>Fill page with only parameters. Use filters, orders and such to add the WHERE clause</summary>
	public virtual int FillPage(
		GetRolesByNamesDataSet dataSet,
		string[] roleName,
		int startRow, int maxRows) {
        if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPage", FillMethod.FillPageBinding, new string[] {"RoleName"}, new object[] {roleName}, startRow, maxRows)) {
		    Initialize();
		    connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
		    GetRolesByNamesSet = dataSet;
		    SetFillParameters(
			roleName);
		    AV8RoleNam = roleName;
		    orderString = GetOrderString(Order, true);
		    reverseOrderString = GetOrderString(Order, false);
		
		    try { 
		      executePrivate(startRow, maxRows);
		      EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPage", FillMethod.FillPageBinding, new string[] {"RoleName"}, new object[] {roleName}, startRow, maxRows, Configuration.Cache.PrettyOften);
		    }
		    finally {
		      Cleanup();
            }
        }

		return 0;
	}

	/// <summary>
	/// GetRecordCount returns the number of records that will be returned by the fill/select.
	/// </summary>
	public virtual int GetRecordCount(
		string[] roleName) {
		try {
			SetFillParameters(
			roleName);
			return GetInternalRecordCount(roleName);
		}
		finally {
		  Cleanup();
		}
	}
	
	/// <summary>
	/// Internal method to get the record count
	/// </summary>
	private int GetInternalRecordCount(
		string[] roleName) {
		connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
		scmdbuf = "SELECT COUNT(*) FROM Role";
		scmdbuf = scmdbuf + " WHERE (" + dsDefault.ValueList(roleName, "RoleName IN (", ")") + ")";
		cmRoleSelect1 = connDefault.GetCommand(scmdbuf, false);
		cmRoleSelect1.ErrorMask |= (Vallevan.Data.ErrorMask) 1; // Don't log errors; just catch ODBC/OLEDB errors
		RoleSelect1 = cmRoleSelect1.FetchData();
	
		m_RecordCount = RoleSelect1.IsDBNull(0) ? 0 : RoleSelect1.GetInt32(0);
		RoleSelect1.Close();
		return m_RecordCount;
	}

    /// <summary>
    /// Implements IDataAdapter.
    /// </summary>
    public virtual int Fill(DataSet dataSet)
    {
      // if dataSet is a GetRolesByNamesDataSet call the filtered Fill, otherwise the default Fill
      GetRolesByNamesSet = dataSet as GetRolesByNamesDataSet;
      if (GetRolesByNamesSet != null)
        return Fill(GetRolesByNamesSet);
		GetRolesByNamesSet = new GetRolesByNamesDataSet();
		Fill(GetRolesByNamesSet);
		dataSet.Merge(GetRolesByNamesSet);
		return 0;
	}

    /// <summary>
    /// Implements IDataAdapter.
    /// </summary>
    public virtual int FillPage(DataSet dataSet, int startRow, int maxRows)
    {
      // if GetRolesByNamesDataSet call filtered Fill, otherwise default Fill
      GetRolesByNamesSet = dataSet as GetRolesByNamesDataSet;
      if (GetRolesByNamesSet != null)
        return FillPage(GetRolesByNamesSet, startRow, maxRows);
		GetRolesByNamesSet = new GetRolesByNamesDataSet();
		FillPage(GetRolesByNamesSet, startRow, maxRows);
		dataSet.Merge(GetRolesByNamesSet);
		return 0;
	}
	
    /// <summary>
    /// Fill without parameters in filtered Fill dataset.
    /// </summary>
    public virtual int Fill(GetRolesByNamesDataSet dataSet)
    {
		if (fillDataParameters != null) {
			Fill(dataSet, fillDataParameters[0].Value as string[] ?? new string[0]);
		} else {
			throw new ArgumentException();
		}
		return 0;
	}
    
    /// <summary>
    /// Page Fill without parameters in filtered Fill dataset.
    /// </summary>
    public virtual int FillPage(GetRolesByNamesDataSet dataSet, int startRow, int maxRows)
    {
		if (fillDataParameters != null) {
			FillPage(dataSet, fillDataParameters[0].Value as string[] ?? new string[0], startRow, maxRows);
		} else {
			throw new ArgumentException();
		}
		return 0;
	}
    
    /// <summary>
    /// Private and only executes 
    /// </summary>
    private void executePrivate(int startRow, int maxRows)
    {
		sDynWhereString = "";
		sDynWhereString = sDynWhereString + " WHERE (" + dsDefault.ValueList(AV8RoleNam, "TM1.RoleName IN (", ")") + ")";
		sDynOrderString = orderString;
		sDynRevOrderString = reverseOrderString;
		sDynOrderString = sDynOrderString ?? "";
		sDynRevOrderString = sDynRevOrderString ?? "";
		int RecordsProcessed;
	
		// Select maxRows records to chew-up slack, fastest.
		if (maxRows >= 0) {
			if (startRow == 0) {
				//This is the fastest method with startRow = 0
				scmdbuf = "SELECT * FROM ( SELECT TM1.RoleId, TM1.RoleName FROM Role TM1" + sDynWhereString + sDynOrderString + ") WHERE rownum <= " + (startRow + maxRows).ToString();
			}
			else
			{
				scmdbuf = "SELECT * FROM ( SELECT a.*, rownum rnum FROM ( SELECT TM1.RoleId, TM1.RoleName FROM Role TM1" + sDynWhereString + sDynOrderString + ") a WHERE rownum <= " + (startRow + maxRows).ToString() + " ) WHERE rnum > " + startRow.ToString();
			}
		} else {
			scmdbuf = "SELECT TM1.RoleId, TM1.RoleName FROM Role TM1" + sDynWhereString + sDynOrderString;
		}
		cmRoleSelect2 = connDefault.GetCommand(scmdbuf, false);
		cmRoleSelect2.ErrorMask |= (Vallevan.Data.ErrorMask) 1; // Don't log errors; just catch ODBC/OLEDB errors
		RoleSelect2 = cmRoleSelect2.FetchData();
	
		RecordsProcessed = 0;
		while(cmRoleSelect2.HasMoreRows && RecordsProcessed != maxRows) {
			m_RoleId = dsDefault.Db.GetInt32(RoleSelect2, 0, ref m__RoleIdIsNull);
			m_RoleName = dsDefault.Db.GetString(RoleSelect2, 1, ref m__RoleNameIsNull);
		
			rowRole = GetRolesByNamesSet.Role.NewRoleRow();
		
			rowRole["RoleId"] = m__RoleIdIsNull ? Convert.DBNull : (System.Object) m_RoleId;
			AddRowRole();
		
			RecordsProcessed++;
			cmRoleSelect2.HasMoreRows = RoleSelect2.Read();
		}
		RoleSelect2.Close();
		Cleanup();
	}
	
	/// <summary>
	/// Cleanup disposes the DataStore
	/// </summary>
	protected void Cleanup() {
		dsDefault.Dispose();
	}
	
	/// <summary>
	/// Add a row to the filtered dataset (depending on the row filter specified in the SELECT filter).
	/// </summary>
	private void AddRowRole() {
		GetRolesByNamesSet.Role.AddRoleRow(rowRole);
		rowRole.AcceptChanges();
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
	public static string GetAttributeName(GetRolesByNamesDataAdapter.Attribute attribute) {
		return attributeNames[(int)attribute];
	}
	
	private DataStore dsDefault;
	private ResourceManager resourceManager;
	private ResourceManager resourceManagerTables;
	private ReadWriteConnection connDefault;
	private ReadWriteCommand cmRoleSelect1;
	private IDataReader RoleSelect1;
	private ReadWriteCommand cmRoleSelect2;
	private IDataReader RoleSelect2;
	private GetRolesByNamesDataSet.RoleRow rowRole;
        private int m_RecordCount;
        private int m_RoleId;
        private string scmdbuf;
        private string sDynWhereString;
        private string sDynOrderString;
        private string sDynRevOrderString;
        private bool m__RoleIdIsNull;
        private bool m__RoleNameIsNull;
        private string[] AV8RoleNam;
        private string m_RoleName;
        /// <summary>
        /// Internal initialize
        /// </summary>
        private void Initialize() {
        	resourceManager = Vallevan.Utils.ResourceManager.Instance;
        	resourceManagerTables = new ResourceManager("Vallevan.Tables", Assembly.GetExecutingAssembly());
            scmdbuf = "";
        	m_RecordCount = 0;
            sDynWhereString = "";
            sDynOrderString = "";
            sDynRevOrderString = "";
            m__RoleIdIsNull = false;
            m_RoleId = 0;
            m__RoleNameIsNull = false;
            m_RoleName = "";
            if (Transaction == null || Transaction == m_SlotTransaction) {
                Transaction = m_SlotTransaction = (System.Data.IDbTransaction) Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
            }
        }
}

}
