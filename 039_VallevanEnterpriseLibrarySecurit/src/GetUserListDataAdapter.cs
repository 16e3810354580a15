namespace  Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL
{
	using System;
	using System.Collections;
	using System.Data;
	using System.Data.SqlTypes;
	using System.Data.Common;
	using System.Reflection;
	using System.Resources;
	using System.Threading;
	using Vallevan.EnterpriseLibrary.Security.Database.DataSets;
	using Vallevan;
	using Vallevan.Data;
	using Vallevan.Utils;
	using Vallevan.Caching;
	
	/// <summary>
	/// DataAdapter component of GetUserList Procedure.
	/// </summary>		
	public class GetUserListDataAdapter : IDataAdapter, IGetUserListDataAdapter
	{
	
	
		#region Private members of GetUserList Procedure.
		
	/// <summary>
	/// Attribute return structure to verify GetUserList Procedure parameter.
	/// </summary>
	public enum Attribute {
		/// <summary>
		/// Attribute UserId
		/// </summary>
		UserId, 
		/// <summary>
		/// Attribute UserFullName
		/// </summary>
		UserFullName, 
		/// <summary>
		/// Attribute UserPassword
		/// </summary>
		UserPassword, 
		/// <summary>
		/// Attribute UserName
		/// </summary>
		UserName
	};
	
	/// <summary>
	/// Sorting structure to give the GetUserList Procedure parameters order attribute and direction.
	/// </summary>
	public class OrderAttribute
	{	
		/// <summary>
		/// Order attribute type
		/// </summary>
		public GetUserListDataAdapter.Attribute OrderAttributeName;
		
		/// <summary>
		/// Determines if the ordering is ascending (true) or not (false)
		/// </summary>
		public bool OrderAttributeAscending;

		/// <summary>
		/// Returns the column name of the order attribute.
		/// </summary>
		public string OrderAttributeString;
		
		/// <summary>
		/// Orders a column in a particular sort direction.
		/// </summary>
		/// <param name="orderAttributeName">Column to order with</param>
		/// <param name="orderAttributeAscending">Sorts true in ascending order; false descending order</param>
		public OrderAttribute(GetUserListDataAdapter.Attribute orderAttributeName, bool orderAttributeAscending)
		{
			// OrderAttributeString is looked up by the enum's ordinal, so the Attribute members
			// must stay in the same order as attributeNames (UserId, UserFullName, UserPassword,
			// UserName), or sorting will name the wrong column.
			OrderAttributeName = orderAttributeName;
			OrderAttributeAscending = orderAttributeAscending;
			OrderAttributeString = attributeNames[(int)OrderAttributeName];
		}

		/// <summary>
		/// Orders a column in ascending order.
		/// </summary>
		/// <param name="orderAttributeName">Column to order with</param>
		public OrderAttribute(GetUserListDataAdapter.Attribute orderAttributeName)
		{
			OrderAttributeName = orderAttributeName;
			OrderAttributeAscending = true;
			OrderAttributeString = attributeNames[(int)OrderAttributeName];
		}

	}
	
	/// <summary>
	/// The members below hold per-call state shared by Fill, FillPage and GetRecordCount, so one
	/// instance should not run two fills at the same time.
	/// </summary>
	private GetUserListDataSet GetUserListSet;
	private System.Data.IDbTransaction daCurrentTransaction;
	private System.Data.IDbTransaction m_SlotTransaction;
	private string filterCondition;
	private string filterString;
	private string filterStringCond;
	private string orderString;
	private string reverseOrderString;
	private ArrayList orderArray;

	/// <summary>
	/// Fill parameter. 
	/// </summary>
	private System.Data.Common.DbParameter[] fillDataParameters;
	private GetUserListDataSet.UserRow rowUser;

	private int m_RecordCount;
	private int m_UserId;
	private string scmdbuf;
	private string m_WhereString;
	private bool m__UserIdIsNull,m__UserFullNameIsNull,m__UserNameIsNull,m__UserPasswordIsNull;
	private string AV8UserNam;
	private string AV9UserFul;
	private string lV8UserNam;

//class members
	private string   m_UserFullName;
	private string   m_UserName;
	private byte[]   m_UserPassword;

	private DataStore dsDefault;

	private System.Resources.ResourceManager resourceManager;
	private System.Resources.ResourceManager resourceManagerTables;
	
	private Vallevan.Data.ReadWriteConnection connDefault;

	private ReadWriteCommand cmUserSelect1;
	private IDataReader UserSelect1;
	private ReadWriteCommand cmUserSelect2;
	private IDataReader UserSelect2;

		#endregion

		#region Constructor

		/// <summary>
		/// DataAdapter constructor of GetUserList Procedure.
		/// </summary>		
		public GetUserListDataAdapter()
		{
			// Changes: Instantiate the datastore 
			dsDefault = new DataStore(new MySQLDriverHandler(),
					"MySQLDriverCS", Configuration.ConnectionString, Vallevan.Data.VallevanTransaction.TransactionSlotName);

			// Changes: Setup the default ordering 
			Init_order_User();

			//Initialize ordering accordingly to the declared order
			orderString = GetOrderString(Order, true);
			// The order list is empty here, so both strings start out empty; Fill and FillPage
			// rebuild them before each query.
			reverseOrderString = GetOrderString(Order, false);
		}
		#endregion
		#region Public interface of GetUserList Procedure.
		
		public System.Data.IDbTransaction Transaction {
			get{return daCurrentTransaction;}	
			set{daCurrentTransaction = value;}
		}
		
		public ArrayList Order 
		{
			get { return orderArray; }
			set	{ orderArray = value; }
		}

		/// <summary>
		/// Order the resulting columns in the GetUserList Procedure Datatable.
		/// </summary>
		/// <param name="ListOrder">The attributes to order</param>
		/// <param name="AscendingOrder">Order direction</param>
		/// <returns>The ordering string</returns>
		public static string GetOrderString(ArrayList ListOrder, bool AscendingOrder)
		{
			string Result = "";
			string Separator = "";
			// An empty list returns "", so no ORDER BY clause is added. For example, [UserName
			// ascending, UserId descending] with AscendingOrder true gives " ORDER BY  `UserName`,
			// `UserId` DESC".
			if (ListOrder.Count > 0)
				Separator = " ORDER BY ";
			foreach (GetUserListDataAdapter.OrderAttribute Attribute in ListOrder)
			{
				// DESC is added when an attribute's direction differs from AscendingOrder, so
				// passing false reverses every column. That is how reverseOrderString is built.
				if (Attribute.OrderAttributeAscending == AscendingOrder)	
					Result += Separator + " " + Attribute.OrderAttributeString;
				else
					Result += Separator + " " + Attribute.OrderAttributeString + " DESC";
				// Only the first column gets " ORDER BY "; every later column is joined with a
				// comma.
				Separator = ", ";
			}
			return Result;
		}
		/// <summary>
		/// Gets or sets a value that controls the behavior when a table or column mapping
		/// is not present.
		/// </summary>
		public MissingMappingAction MissingMappingAction 
		{
			// This is fixed at Passthrough, and the setter ignores any value it is given.
			get { return MissingMappingAction.Passthrough; }
			set {}
		}
		
		/// <summary>
		/// Gets or sets a value that controls the behavior when a table or column mapping
		/// is not present
		/// </summary>
		public MissingSchemaAction MissingSchemaAction
		{
			// This is fixed at Ignore, and the setter ignores any value it is given.
			get { return MissingSchemaAction.Ignore; }
			set {}
		}
		
		/// <summary>
		/// Gets how a source table is mapped to a dataset table.
		/// </summary>
		public ITableMappingCollection TableMappings 
		{
			get 
			{
				// Each call returns a new empty collection, so mappings added to it are not kept.
				DataTableMappingCollection mappings = new DataTableMappingCollection();
				return mappings;
			}
		}
		
		/// <summary>
		/// Configures the schema of the specified System.Data.DataSet.
		/// </summary>
		/// <param name="dataSet"></param>
		/// <param name="schemaType"></param>
		/// <returns></returns>
		public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType){
			// No schema is applied; the method only returns the tables the DataSet already has.
			DataTable[] tables = new DataTable[dataSet.Tables.Count];
			dataSet.Tables.CopyTo(tables, 0);
			return tables;
		}

		/// <summary>
		/// Used for updating the table.
		/// </summary>
		/// <param name="dataSet"></param>
		/// <returns></returns>
		public virtual int Update(DataSet dataSet){
			// This adapter is read-only, and every call to Update throws.
			throw new InvalidOperationException();
		}

		public virtual IDataParameter[] GetFillParameters()
		{
			if (fillDataParameters == null)
			{
				// The "MySQLDriverCS" provider must be registered with DbProviderFactories, or
				// GetFactory throws.
				System.Data.Common.DbProviderFactory factory = System.Data.Common.DbProviderFactories.GetFactory("MySQLDriverCS");
				DbParameter paramuserName = factory.CreateParameter();
				paramuserName.ParameterName = "UserName";
				paramuserName.DbType = DbType.AnsiString;
				DbParameter paramuserFullName = factory.CreateParameter();
				paramuserFullName.ParameterName = "UserFullName";
				paramuserFullName.DbType = DbType.AnsiString;
				// Index 0 is UserName and index 1 is UserFullName. Fill(GetUserListDataSet) and
				// FillPage read the values back by these positions.
				this.fillDataParameters = new DbParameter[] {paramuserName, paramuserFullName};
			}
			return fillDataParameters;
		}

		private void SetFillParameters(string userName,
									string userFullName)
		{
			if (fillDataParameters == null)
			{
				this.GetFillParameters();
			}
			this.fillDataParameters[0].Value = userName;
			this.fillDataParameters[1].Value = userFullName;
		}
		public virtual int Fill(Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetUserListDataSet dataSet, 
				string userName,
				string userFullName) 
		{

			// The cache key is made from the method name, the parameter names and their values. On
			// a cache hit the database is not touched. Either way the method returns 0, not a row
			// count.
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "Fill", FillMethod.None, new string[] {"UserName", "UserFullName"}, new object[] {userName, userFullName}))
			{
				// Initialize runs before the connection is opened, so a transaction stored in the
				// thread slot is picked up by GetReadWriteConnection.
				this.Initialize();

				// Changes: Initialize connections
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

				// Changes: Set members
				GetUserListSet = dataSet;
				SetFillParameters(userName, userFullName);

				AV8UserNam = userName ;
				AV9UserFul = userFullName ;
				//Initialize ordering accordingly to the declared order

				orderString = GetOrderString(Order, true);
				reverseOrderString = GetOrderString(Order, false);
		
				try
				{
					// A maxRows of -1 means there is no LIMIT; the row loop's count never reaches
					// -1, so it reads every row.
					executePrivate(0, -1);
					// The result is cached only after executePrivate succeeds. If it throws,
					// nothing is cached and Cleanup still runs.
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "Fill", FillMethod.None, new string[] {"UserName", "UserFullName"}, new object[] {userName, userFullName}, 
						Configuration.Cache.PrettyOften);
				}
				finally
				{
					this.Cleanup();
				}
			}
			return 0;
		}
		
		public virtual int FillPage(Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetUserListDataSet dataSet,
				string userName,
				string userFullName,
				
				int startRow,
				int maxRows)
		{
			// startRow and maxRows are part of the cache key, so each page is cached separately.
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPage", FillMethod.Range, new string[] {"UserName", "UserFullName"}, new object[] {userName, userFullName}, startRow, maxRows))
			{
				this.Initialize();

				// Changes: Initialize connections
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

				// Changes: Set members
				GetUserListSet = dataSet;
				SetFillParameters(userName, userFullName);

				AV8UserNam = userName ;
				AV9UserFul = userFullName ;
				//Initialize ordering accordingly to the declared order

				orderString = GetOrderString(Order, true);
				reverseOrderString = GetOrderString(Order, false);
		
				try
				{
					executePrivate(startRow, maxRows);
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPage", FillMethod.Range, new string[] {"UserName", "UserFullName"}, new object[] {userName, userFullName}, 
						startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally
				{
					this.Cleanup();
				}
			}
			return 0;
		}
		
		public virtual int GetRecordCount(string userName,
		                            string userFullName)
		{ 
			try
			{
				SetFillParameters(userName, userFullName);

				return GetInternalRecordCount(userName,userFullName);
			}
			finally
			{
				this.Cleanup();
			}
		}
		
		private int GetInternalRecordCount(string userName,
				                        string userFullName)
		{
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);;

			// The count applies Filter the same way executePrivate does.
			string whereString = " WHERE " + filterString + "  (`UserName` like CONCAT('%',@UserName)) AND (`UserFullName` like CONCAT('%',@UserFullName))";

			scmdbuf = "SELECT COUNT(*) FROM `User`" +  whereString + "  ";
			cmUserSelect1 = connDefault.GetCommand(scmdbuf, false);

			if (cmUserSelect1.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserName", DbType.AnsiString));
				cmUserSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserFullName", DbType.AnsiString));
			}
			// The trimmed name is padded to 255 characters with '%'. For example, "bob  " becomes
			// "bob" followed by 252 '%'. Together with the leading '%' in the SQL, this matches
			// any user name containing "bob".
			lV8UserNam = StringUtil.PadRight(StringUtil.RTrim(userName),255,"%");
			cmUserSelect1.SetParameter(0,lV8UserNam);
			cmUserSelect1.SetParameter(1,StringUtil.RTrim(userFullName) + "%");
			cmUserSelect1.ErrorMask |= ErrorMask.databaseError;
			UserSelect1 = cmUserSelect1.FetchData();

  
			// A NULL count is treated as 0.
			m_RecordCount = UserSelect1.IsDBNull(0) ? 0 : UserSelect1.GetInt32(0);
			UserSelect1.Close();
			return m_RecordCount;
		}
		
		/// <summary>
		/// Allows loading a DataSet with the GetUserList Procedure DataTable definition.
		/// </summary>
		public virtual int Fill(DataSet dataSet)
		{
		        
			// A typed dataset is filled directly. Any other DataSet is filled through a temporary
			// GetUserListDataSet, which is then merged into it.
			GetUserListSet = dataSet as GetUserListDataSet;
			if (GetUserListSet != null)
	  	        {
	  	        	return Fill(GetUserListSet);
			}
			GetUserListSet = new GetUserListDataSet();
			Fill(GetUserListSet);
			dataSet.Merge(GetUserListSet);
	    
			return 0;
		}
		
		/// <summary>
		/// Allows loading a DataSet with the GetUserList Procedure DataTable definition (Multi-record pagination supported).
		/// </summary>
		public virtual int FillPage(DataSet dataSet, int startRow, int maxRows)
		{
		        
			GetUserListSet = dataSet as GetUserListDataSet;
			if (GetUserListSet != null)
	  	        {
	  	        	return FillPage(GetUserListSet, startRow, maxRows);
			}
			GetUserListSet = new GetUserListDataSet();
			FillPage(GetUserListSet, startRow, maxRows);
			dataSet.Merge(GetUserListSet);
	    
			return 0;
		}
		
		
		public virtual int Fill (GetUserListDataSet dataSet)
		{
			// This overload needs the fill parameters to exist already, from GetFillParameters or
			// an earlier Fill. Otherwise it throws ArgumentException.
			if (fillDataParameters != null)
			{
				Fill (
				dataSet, fillDataParameters[0].Value.ToString(),
				fillDataParameters[1].Value.ToString());
			}
			else 
				throw new ArgumentException();
			return 0;
		}
		
		/// <summary>
		/// Allows loading a DataSet with the GetUserList Procedure DataTable definition (Multi-record pagination supported).
		/// </summary>
		public virtual int FillPage(GetUserListDataSet dataSet, int startRow, int maxRows)
		{
			if (fillDataParameters != null)
			{
				FillPage (
					dataSet, fillDataParameters[0].Value.ToString(),
					fillDataParameters[1].Value.ToString(),
					startRow, maxRows);
			}
			else 
				throw new ArgumentException();
			return 0;
		}

		private void executePrivate(int startRow, int maxRows)
		{
			// filterString is placed before the fixed conditions. If no Filter was set it is null,
			// which concatenates as an empty string.
			m_WhereString = " WHERE " + filterString + "  (`UserName` like CONCAT('%',@UserName)) AND (`UserFullName` like CONCAT('%',@UserFullName))";

			if (maxRows >= 0) 
			{
				// With startRow 0 only a row count is needed. Otherwise MySQL's "LIMIT
				// offset,count" is used; for example, startRow 20 and maxRows 10 return rows 21 to
				// 30.
				if (startRow == 0)
					scmdbuf = " SELECT `UserId`, `UserFullName`, `UserName`, `UserPassword` FROM `User`" +  m_WhereString +  orderString + " LIMIT " + maxRows ;
				else {
					scmdbuf = " SELECT `UserId`, `UserFullName`, `UserName`, `UserPassword` FROM `User`" +  m_WhereString +  orderString + " LIMIT " +  startRow + "," +  maxRows ;
				}
			}
			else
				scmdbuf = "SELECT `UserId`, `UserFullName`, `UserName`, `UserPassword` FROM `User`" +  m_WhereString +  orderString + " ";

			cmUserSelect2 = connDefault.GetCommand(scmdbuf, false);

			if (cmUserSelect2.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserName", DbType.AnsiString));
				cmUserSelect2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserFullName", DbType.AnsiString));
			}
			lV8UserNam = StringUtil.PadRight(StringUtil.RTrim(AV8UserNam),255,"%");
			cmUserSelect2.SetParameter(0,lV8UserNam);
			cmUserSelect2.SetParameter(1,StringUtil.RTrim(AV9UserFul) + "%");
			cmUserSelect2.ErrorMask |= ErrorMask.databaseError;
			UserSelect2 = cmUserSelect2.FetchData();
			int count = 0;
			// The count check also caps the rows at maxRows, on top of the LIMIT. HasMoreRows is
			// moved forward at the end of each pass.
			while (cmUserSelect2.HasMoreRows && count != maxRows)
			{
				m_UserId = dsDefault.Db.GetInt32(UserSelect2, 0, ref m__UserIdIsNull);
				m_UserFullName = dsDefault.Db.GetStringNE(UserSelect2, 1, ref m__UserFullNameIsNull);
				m_UserName = dsDefault.Db.GetString(UserSelect2, 2, ref m__UserNameIsNull);
				m_UserPassword = dsDefault.Db.GetBinary(UserSelect2, 3, ref m__UserPasswordIsNull);
				rowUser = GetUserListSet.User.NewUserRow();
				// A NULL column is stored as DBNull rather than as the default value left in the
				// field.
				rowUser["UserId"] = m__UserIdIsNull ? Convert.DBNull : (object)m_UserId;
				rowUser["UserFullName"] = m__UserFullNameIsNull ? Convert.DBNull : (object)m_UserFullName;
				rowUser["UserPassword"] = m__UserPasswordIsNull ? Convert.DBNull : (object)m_UserPassword;
				rowUser["UserName"] = m__UserNameIsNull ? Convert.DBNull : (object)m_UserName;
				AddRowUser();
				count++;
				cmUserSelect2.HasMoreRows = UserSelect2.Read();
			}
			UserSelect2.Close();
			Cleanup();
		}
		#endregion
		
		#region Protected members of GetUserList Procedure.
		
		/// <summary>
		/// Cleanup...
		/// </summary>
		protected void Cleanup() 
		{
			dsDefault.Dispose();
		}
		
		/// <summary>
		/// Add search results from GetUserList Procedure to dataset.
		/// </summary>
		private void AddRowUser()
		{
			GetUserListSet.User.AddUserRow(rowUser);
			// AcceptChanges leaves the loaded rows in the Unchanged state, so they are not seen as
			// pending inserts.
			rowUser.AcceptChanges();
		}
		#endregion
		
		#region Public properties

		/// <summary>
		/// Filter Conditions.
		/// </summary>
		public string Filter
		{
			get
			{
				return filterCondition;
			}
			set
			{
				filterCondition = value;
				// The SQL fragment is rebuilt on every set, so the next query picks up the new
				// filter.
				filterString = QueryHelper.AddFilterString(filterCondition);
			}
		}

		#endregion

	
		#region Initialization of Order array.
	
		/// <summary>
		/// An empty list means no ORDER BY clause until the caller fills Order.
		/// </summary>
		private void Init_order_User(){ orderArray = new System.Collections.ArrayList(); }
		#endregion
	
		#region Initialization of Attribute names.
		private static readonly string[] attributeNames = 
			new string[] {"`UserId`","`UserFullName`","`UserPassword`","`UserName`"};
		#endregion

		/// <summary>
		/// Returns the column name of a particular attribute.
		/// </summary>
		/// <param name="attribute">The attribute of interest</param>
		/// <returns>The column name of the attribute</returns>
		public static string GetAttributeName(GetUserListDataAdapter.Attribute attribute)
		{
			// The array index is the enum's ordinal, so the two must stay in step.
			return attributeNames[(int)attribute];
		}
		
		#region initialize() and Cleanup() methods
		
		/// <summary>
		/// Initialize of GetUserList Procedure.
		/// </summary>
		private void Initialize()
		{
			// Changes: assign resource manager
			resourceManager = Vallevan.Utils.ResourceManager.Instance;
			resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", Assembly.GetExecutingAssembly());
			AV8UserNam = "" ;
			AV9UserFul = "" ;
			scmdbuf = "" ;
			m_WhereString = "" ;
			lV8UserNam = "" ;

			m_RecordCount = 0 ;
			m__UserIdIsNull = false ;
			m_UserId = 0 ;
			m__UserFullNameIsNull = false ;
			m_UserFullName = "" ;
			m__UserNameIsNull = false ;
			m_UserName = "" ;
			m__UserPasswordIsNull = false ;
			m_UserPassword = new byte[0] ;

			// The thread-slot transaction is used only when none was set explicitly; an explicit
			// Transaction takes priority.
			if (Transaction == null || Transaction == m_SlotTransaction) {
				Transaction = m_SlotTransaction = (System.Data.IDbTransaction) Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
			}
		}
		#endregion
	} 
} 
