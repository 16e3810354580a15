namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL
{
	using System;
	using System.Data;
	using System.Data.Common;
	using System.Collections;
	using Vallevan.Caching;
	using Vallevan.Data;
	using Vallevan.EnterpriseLibrary;
	using Vallevan.Utils;
	using Vallevan.EnterpriseLibrary.Security.Database.DataSets;
	/// <summary> 
	///DataAdapterMySQL GetOnlineUsersDataAdapter
	///</summary> 
	///
	public  class GetOnlineUsersDataAdapter: System.Data.IDataAdapter, IGetOnlineUsersDataAdapter 
	
	{
		/// <summary>
		/// Index into this array by casting an Attribute value, so its order must match the enum:
		/// UserId is 0, UserName is 1. Adding an enum member without a matching entry makes the
		/// lookup throw.
		/// </summary>
		private static string[] attributeNames = new string[] {"`UserId`", "`UserName`"};
		/// <summary>
		/// One ORDER BY term. The column text is resolved once in the constructor, so changing
		/// OrderAttributeName later does not change the SQL.
		/// </summary>
		public class OrderAttribute
		{
			public GetOnlineUsersDataAdapter.Attribute OrderAttributeName;
			public bool OrderAttributeAscending;
			public string OrderAttributeString;
			public OrderAttribute(GetOnlineUsersDataAdapter.Attribute orderAttributeName, bool orderAttributeAscending)
			{
				OrderAttributeName = orderAttributeName;
				OrderAttributeAscending = orderAttributeAscending;
				OrderAttributeString = attributeNames[(int)OrderAttributeName];
			}
			public OrderAttribute(GetOnlineUsersDataAdapter.Attribute orderAttributeName)
			{
				OrderAttributeName = orderAttributeName;
				OrderAttributeAscending = true;
				OrderAttributeString = attributeNames[(int)OrderAttributeName];
			}
		}
		public enum Attribute
		{
			UserId,
			UserName
		}
		// Variables declaration
		private GetOnlineUsersDataSet GetOnlineUsersSet;
		// Current Transaction
		private IDbTransaction daCurrentTransaction;
		private IDbTransaction m_SlotTransaction;
		// Filter Condition
		private string filterCondition;
		// Filter String
		private string filterString;
		// Filter String used when combined with where conditions
		private string filterStringCond;
		// order string
		private string orderString;
		// reverse order string
		private string reverseOrderString;

		// order ArrayList
		private ArrayList orderArray;
		private DbParameter[] fillDataParameters;
		// Property GetOnlineUsers staff
		private GetOnlineUsersDataSet.UserRow rowUser;
		// query record count
		private int m_RecordCount;
		private int m_UserId;
		private string scmdbuf;
		private string m_WhereString;
		private DateTime AV8UserLas;
		private DateTime m_UserLastActivityDate;
		private bool m__UserIdIsNull = false;
		private bool m__UserNameIsNull = false;
		private bool m__UserLastActivityDateIsNull = false;
		private string m_UserName;
		private DataStore dsDefault;
		System.Resources.ResourceManager resourceManager;
		System.Resources.ResourceManager resourceManagerTables ;
		ReadWriteConnection connDefault;
		private ReadWriteCommand cmUserSelect1 ;
		private IDataReader UserSelect1 ;
		private ReadWriteCommand cmUserSelect2 ;
		private IDataReader UserSelect2 ;
		
		// Class constructor
		public GetOnlineUsersDataAdapter ()
		{
			// The store is created once here, but Cleanup disposes it after every fill and count.
			// A later call on the same instance goes through the disposed store.
			dsDefault = new DataStore(new MySQLDriverHandler(), "MySQLDriverCS", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
			Init_order_User();
			// Order is empty at this point, so both strings are empty. Fill and FillPage rebuild
			// them from the current Order before each query.
			orderString = GetOrderString(Order, true);
			reverseOrderString = GetOrderString(Order, false);	
		}

		#region Public methods
		/// <summary>
		///  Transaction Property allows the developer to obtain 
		///  the current transaction of the Adapter in Application Server.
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
		///  Define Order of Recordset.
		/// </summary>
		/// <remarks>
		/// This property holds the list of <see cref="OrderAttribute"/> items to order by.<br/>
		/// Each item tells whether its order is ascending or not. <br/>      
		///  <br/>An example is:        <br/><code>daGetOnlineUsers.Order.Add(new GetOnlineUsersDataAdapter.OrderAttribute(GetOnlineUsersDataAdapter.Attribute.UserName, false));</code>
				///</remarks>
		/// <returns>
		///  <seealso cref="ArrayList"/></returns>
		public ArrayList Order
		{
			set
			{
				orderArray = value;
			}
			get
			{
				return orderArray;
			}
		}	
		/// <summary>
		///  GetOrderString(ArrayList ListOrder, bool AscendingOrder): Get Order SQLString for a list of Attributes: ListOrder
		/// </summary>
		public static String GetOrderString(ArrayList ListOrder, bool AscendingOrder)
		{
			string s = "";
			string conj = "";
			// An empty list yields an empty string, so callers can append the result to the query
			// without checking.
			if (ListOrder.Count > 0)
			{
				conj = " ORDER BY ";
			}
      
			foreach (GetOnlineUsersDataAdapter.OrderAttribute oa in ListOrder)
			{
				// Direction is flipped relative to AscendingOrder. With false, ascending items get
				// DESC and descending items get none. For example, [UserName desc] gives " ORDER
				// BY  `UserName` DESC" when passed true and " ORDER BY  `UserName`" when passed
				// false.
				if (oa.OrderAttributeAscending == AscendingOrder)
				{
					s = s + conj + " " + oa.OrderAttributeString;
				}
				else
				{
					s = s + conj + " " + oa.OrderAttributeString + " DESC";
				}
				conj = ", ";
			}
			return s;
		}
       

/// <summary>
/// Specifies a mapping between a source table to a <see cref="System.Data.DataTable"></see> named "User".
/// </summary>
		/// <returns>
		///  <see cref="MissingMappingAction"/></returns>
		public MissingMappingAction MissingMappingAction
		{
			get
			{
				return MissingMappingAction.Passthrough;
			}
			set
			{ }
		}
        
		/// <summary>
		/// MissingSchemaAction Property - Ignore Recordset.
		/// Gets or sets a value that specifies how missing tables and columns should be handled.
		/// The default is Ignore.
		/// </summary>
		/// <returns>
		///  <see cref="MissingSchemaAction"/></returns>
 		public MissingSchemaAction MissingSchemaAction
		{
			get
			{
				return MissingSchemaAction.Ignore;
			}
			set
			{ }	
		}

		/// <summary>
		/// Gets a collection of DataTableMapping objects that are used to provide user-defined naming 
		/// to DataTable object table names or DataColumn objects column names.
		/// </summary>
		/// <returns>
		///  <see cref="ITableMappingCollection"/></returns>
		/// <seealso cref="DataTableMapping"/>
		/// <seealso cref="DataColumnMappingCollection"/>
		public ITableMappingCollection TableMappings
		{
			get
			{
				// A fresh empty collection is returned on each get, so mappings added by a caller
				// are never kept.
				var tableMappings = new DataTableMappingCollection();
				return tableMappings;
			}
		}
		/// <summary>
		///	FillSchema Method - Ignore Recordset.
		///	Returns the tables of the specified DataSet.
		/// </summary>
		/// <returns>
		///  <see cref="DataTable[]"/></returns>
		/// <seealso cref="DataSet"/>
		/// <seealso cref="DataTable"/>
		/// <seealso cref="SchemaType"/>
		public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
		{
		// No schema is read from the database. This only copies the tables the DataSet already
		// holds.
		var relations = new DataTable[dataSet.Tables.Count];
			dataSet.Tables.CopyTo(relations, 0);
			return relations;
		}
		
		/// <summary>
		///	Update Method  - Ignore Recordset.
		///	Updates the data source with the changes made to each DataRow in the DataSet.
		/// </summary>
		/// <returns>
		///  <see cref="Integer"/></returns>
		/// <seealso cref="DataSet"/>
		/// <seealso cref="DataRow"/>
		public virtual int Update (DataSet dataSet)
		{
			throw new InvalidOperationException();
		}

		/// <summary>
		///   Get SQLParameters for FillDataSet.
		/// </summary>
		/// <returns> 
		///   <see cref="IDataParameter Array"/>
		/// </returns>  
		/// <remarks>
		///   <seealso cref="IDataParameter"/>
		/// </remarks> 		
		public virtual IDataParameter[] GetFillParameters()
		{
			if (fillDataParameters == null)
			{
				// The provider factory must be registered under this invariant name, or GetFactory
				// throws.
				DbProviderFactory factory = DbProviderFactories.GetFactory( "MySQLDriverCS");
				DbParameter parameterUserLastActivityDate = factory.CreateParameter();
				parameterUserLastActivityDate.ParameterName = "UserLastActivityDate";
				parameterUserLastActivityDate.DbType = DbType.DateTime;
				fillDataParameters = new DbParameter[] { parameterUserLastActivityDate };
			}

			return fillDataParameters;
		}

		private void SetFillParameters(DateTime userLastActivityDate)
		{
			// The value is written on every call, and Fill(dataSet) reads that stored
			// value.
			if (fillDataParameters == null)
			{
				GetFillParameters();
			}
			fillDataParameters[0].Value = userLastActivityDate;
		}
     
/// <summary> 
/// Fill datarows using TypedDataSet GetOnlineUsersDataSet
/// </summary>
/// <returns>
///  <see cref="Integer"/></returns> 
///  <seealso cref="GetOnlineUsersDataSet"/> 
		public virtual int Fill(GetOnlineUsersDataSet dataSet, DateTime userLastActivityDate)
		{
			Cache cache = Vallevan.EnterpriseLibrary.EnterpriseLibrary.Instance.GetCache();
			// The cache is keyed by method name, date, Filter and Order. On a hit the dataSet is
			// filled from the cache and the database is not queried.
			if (!cache.Retrieve(dataSet, "Fill",  FillMethod.DataSet, 
				new string[]{"UserLastActivityDate", "Filter", "Order"}, 
				new Object[] {userLastActivityDate, "" + filterString, GetOrderString(Order, true)}))
			{
				// Variables Initialization
				// Connections Initialization
				Initialize();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				// DataSet Assignment
				GetOnlineUsersSet = dataSet;
				// Parameters Assignment
				SetFillParameters(userLastActivityDate);
				// Define COM Parameters assignment
				AV8UserLas = DateTimeUtil.ResetMilliseconds(userLastActivityDate);
				// Set order string
				orderString = GetOrderString(Order, true);
				reverseOrderString = GetOrderString(Order, false);	
			
				try
				{ 
					// Execute Query
					executePrivate(0, -1);
					cache.Add(dataSet, "Fill",  FillMethod.DataSet, 
						new string[]{"UserLastActivityDate", "Filter", "Order"}, 
						new Object[] {userLastActivityDate, "" + filterString, orderString}, Configuration.Cache.PrettyOften);
				}
				finally
				{ 
					// Close cursors and cleanup
					Cleanup();
				}					
			}
			// Always returns 0, not the number of rows loaded.
			return 0;
			
		}
     
/// <summary> 
/// Fill datarows page using TypedDataSet GetOnlineUsersDataSet
/// </summary>
///
///	<param name="dataSet"></param>
///
/// <param name="startRow"></param>
///
/// <param name="maxRows"></param>
///
/// <returns>
///  <see cref="Integer"/></returns> 
///  <seealso cref="GetOnlineUsersDataSet"/> 
		public virtual int FillPage(GetOnlineUsersDataSet dataSet, DateTime userLastActivityDate, int startRow, int maxRows)
		{
			Cache cache = Vallevan.EnterpriseLibrary.EnterpriseLibrary.Instance.GetCache();
			// Paged results are cached per date, Filter and Order together with startRow and
			// maxRows, so each page is a separate entry.
			if (!cache.Retrieve(dataSet, "FillPage",  FillMethod.DataSetPage, 
				new string[]{"UserLastActivityDate", "Filter", "Order"}, 
				new Object[] {userLastActivityDate, "" + filterString, GetOrderString(Order, true)},
				startRow, maxRows))
			{
				// Variables Initialization
				// Connections Initialization
				Initialize();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				// DataSet Assignment
				GetOnlineUsersSet = dataSet;
				// Parameters Assignment
				SetFillParameters(userLastActivityDate);
				// Define COM Parameters assignment
				AV8UserLas = DateTimeUtil.ResetMilliseconds(userLastActivityDate);
				// Set order string
				orderString = GetOrderString(Order, true);
				reverseOrderString = GetOrderString(Order, false);	
			
				try
				{ 
					// Execute Query
					executePrivate(startRow, maxRows);
					cache.Add(dataSet, "FillPage",  FillMethod.DataSetPage, 
						new string[]{"UserLastActivityDate", "Filter", "Order"}, 
						new Object[] {userLastActivityDate, "" + filterString, orderString}, startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally
				{ 
					// Close cursors and cleanup
					Cleanup();
				}					
			}
			return 0;
			
		}
     
/// <summary> 
/// Get Record Count using TypedDataSet GetOnlineUsersDataSet
/// </summary> 
		public virtual int GetRecordCount(DateTime userLastActivityDate)
		{
			try
			{
		
				// Parameters Assignment
				SetFillParameters(userLastActivityDate);
				// get record count
				return GetInternalRecordCount(userLastActivityDate);
			}
			finally
			{
				// Close cursors and cleanup
				Cleanup();
			}
		} // end function GetRecordCount

		private int GetInternalRecordCount(DateTime userLastActivityDate)
		{
			// Connections Initialization
			
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			
			String whereString1 = " WHERE " + filterString + "  `UserLastActivityDate` >= @UserLastActivityDate";
			// The WHERE condition must stay the same as in executePrivate so that counts and fills
			// agree on the date rule.
			scmdbuf = "SELECT COUNT(*) FROM `User`" + whereString1 + "  ";
			cmUserSelect1 = connDefault.GetCommand(scmdbuf, false);
		
			if (cmUserSelect1.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserLastActivityDate", DbType.DateTime));
			}
			cmUserSelect1.SetParameterDateTimeObject(0, userLastActivityDate);
			cmUserSelect1.ErrorMask = cmUserSelect1.ErrorMask | ErrorMask.NoRecordFound;
			UserSelect1 = cmUserSelect1.FetchData();
			// The count is read from the first column of the current row. This relies on FetchData
			// leaving the reader positioned on that row.
			m_RecordCount = UserSelect1.IsDBNull(0)? 0 : (int) UserSelect1.GetInt32(0);
			UserSelect1.Close();
			return m_RecordCount;

		} // end function GetInternalRecordCount
        
		// Overload Fill method to work with System.Data.DataSet.
		public virtual int Fill(DataSet dataSet)
		{
			// A typed set is filled in place. Any other DataSet is filled through a temporary
			// typed set, and the result is merged into it.
			GetOnlineUsersSet = dataSet as GetOnlineUsersDataSet;
			if (GetOnlineUsersSet != null)
			{
				return Fill (GetOnlineUsersSet );
			}

			GetOnlineUsersSet = new GetOnlineUsersDataSet();
			Fill (GetOnlineUsersSet  );
			dataSet.Merge(GetOnlineUsersSet );
			return 0;
		}

		// Overload FillPage method to work with System.Data.DataSet.
		public virtual int FillPage(DataSet dataSet, int startRow, int maxRows)
		{
			GetOnlineUsersSet = dataSet as GetOnlineUsersDataSet;
			if (GetOnlineUsersSet != null)
			{
				return FillPage (GetOnlineUsersSet,  startRow, maxRows);
			}

			GetOnlineUsersSet = new GetOnlineUsersDataSet();
			FillPage (GetOnlineUsersSet, startRow, maxRows );
			dataSet.Merge(GetOnlineUsersSet );
			return 0;
		}

		/// <summary> 
		///  Fill Method
		/// </summary>
		/// <returns>
		///  <see cref="Integer"/>
		/// </returns>
		/// <remarks>
		/// This Fill Method assumes that you have already
		/// assigned all the parameters values using the
		/// setParameter Method.
		/// </remarks>
		public virtual int Fill (GetOnlineUsersDataSet dataSet)
		{
			if (fillDataParameters != null)
			{
				// The stored parameter value goes through a string round-trip. Parse has to read
				// back the same culture format that ToString wrote.
				this.Fill(dataSet, DateTime.Parse(fillDataParameters[0].Value.ToString())); 
			}
			else
			{
				// This is thrown when no earlier call has created the fill parameters.
				throw new ArgumentException();
			}
			return 0;
		}

		/// <summary> 
		///  FillPage Method
		/// </summary>
		/// <returns>
		///  <see cref="Integer"/>
		/// </returns>
		/// <remarks>
		/// This FillPage Method assumes that you have already
		/// assigned all the parameters values using the
		/// setParameter Method.
		/// </remarks>

		public virtual int FillPage(GetOnlineUsersDataSet dataSet, int startRow, int maxRows)
		{
			if (fillDataParameters != null)
			{
				this.FillPage(dataSet, DateTime.Parse(fillDataParameters[0].Value.ToString()), startRow, maxRows);
			}
			else
			{
				throw new ArgumentException();
			}
			return 0;
		}

		#endregion // Public methods
		#region AutoGenExecuteMethod
		// AutoGen Fill execute
		private void executePrivate(int startRow, int maxRows)
		{
			// Define COM Parameters assignment
			m_WhereString = " WHERE " + filterString + "  `UserLastActivityDate` >= @UserLastActivityDate";
			// Script to SQL for Fill_SQL method

			if (maxRows >= 0)
			{
			// MySQL LIMIT offset,count. For example, startRow 20 with maxRows 10 gives "LIMIT
			// 20,10", which is rows 21–30.
			if (startRow == 0 )
			{
				scmdbuf = 
	" SELECT `UserId`, `UserName`, `UserLastActivityDate` FROM `User`" + m_WhereString + orderString + " LIMIT " + maxRows;
			}
			else
			{
				scmdbuf = 
	" SELECT `UserId`, `UserName`, `UserLastActivityDate` FROM `User`" + m_WhereString + orderString + " LIMIT " + startRow + "," + maxRows;
			}
				}
			else
			{
				scmdbuf = 
	"SELECT `UserId`, `UserName`, `UserLastActivityDate` FROM `User`" + m_WhereString + orderString + " ";
			}
			// Create command using DataService layer
			cmUserSelect2 = connDefault.GetCommand(scmdbuf, false);
        
			// Add parameters to Query
			if (cmUserSelect2.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserLastActivityDate", DbType.DateTime));
			}
			cmUserSelect2.SetParameterDateTimeObject(0, AV8UserLas);
			// Execute SQL Query and Fill DataSet
			cmUserSelect2.ErrorMask = cmUserSelect2.ErrorMask | ErrorMask.NoRecordFound;
			UserSelect2 = cmUserSelect2.FetchData();
			int recordCount= 0;
			// The loop stops at maxRows. With -1 the counter never equals it, so every row is
			// read.
			while (cmUserSelect2.HasMoreRows && recordCount != maxRows)
			{
				m_UserId = dsDefault.Db.GetInt32(UserSelect2,0,ref m__UserIdIsNull);
				m_UserName = dsDefault.Db.GetString(UserSelect2,1,ref m__UserNameIsNull);
				// The date is read here but not stored in the row, since the row only gets UserId
				// and UserName.
				m_UserLastActivityDate = dsDefault.Db.GetDateTime(UserSelect2,2,ref m__UserLastActivityDateIsNull);
				rowUser = GetOnlineUsersSet.User.NewUserRow();
				rowUser["UserId"] = m__UserIdIsNull ? Convert.DBNull : (object)m_UserId;
				rowUser["UserName"] = m__UserNameIsNull ? Convert.DBNull : (object)m_UserName;
				AddRowUser();
				recordCount++;
				cmUserSelect2.HasMoreRows = UserSelect2.Read();
			}
			UserSelect2.Close();
			Cleanup();

		}//end function Execute
		#endregion 
		#region IDisposable members
		protected void Cleanup()
		{
			dsDefault.Dispose();
		}
		#endregion

		private void AddRowUser()
		{
			GetOnlineUsersSet.User.AddUserRow(rowUser);
			// The rows are marked unchanged so the filled set has no pending inserts.
			rowUser.AcceptChanges();
		}
		#region Public Properties
		/// <summary>
		///  Filter           
		///  <br/> <br/>
		///  Description: Assign the criteria to be used in the Where clause <br/>
		/// </summary>
		public string Filter
		{
			get
			{
				return (filterCondition);
			}
			set
			{ 
				filterCondition  = value;
				// Only the processed string is used in SQL. The raw condition is kept for the
				// getter.
				filterString = QueryHelper.AddFilterString(filterCondition);
			}
		}

 
 
		private void Init_order_User()
		{
			Order = new ArrayList();
		}
			
		/// <summary>
		///  GetAttributeName(Attribute attribute): Get Attribute Name of Attribute in the SQLString context
		/// </summary>
		public static string GetAttributeName(Attribute attribute)
		{
			return attributeNames[(int)attribute];
		}

		private void Initialize()
		{
			resourceManager = ResourceManager.Instance;
			resourceManagerTables = new System.Resources.ResourceManager ("Vallevan.Tables", System.Reflection.Assembly.GetExecutingAssembly());
			AV8UserLas = DateTime.MinValue;
			scmdbuf = "";
			m_WhereString = "";
			m_RecordCount = 0;
			m__UserIdIsNull = false;
			m_UserId = 0;
			m__UserNameIsNull = false;
			m_UserName = "";
			m__UserLastActivityDateIsNull = false;
			m_UserLastActivityDate = DateTime.MinValue;
			// If no transaction was set, the one stored in the thread's named data slot is used.
			// That value may be null.
			if (Transaction == null || Transaction == m_SlotTransaction)
			{
				Transaction = m_SlotTransaction = (IDbTransaction)System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
			}
		}
        #endregion
	}//end of GetOnlineUsersDataAdapter
} // end of namespace
