using System;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Collections;
using System.Configuration;
using Vallevan;
using Vallevan.Data;
using Vallevan.Utils;
using System.Resources;
using Vallevan.Caching;
using Microsoft.Practices.EnterpriseLibrary;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;


namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL
{
	/// <summary>
	/// Represents a set of data commands and a database connection that are used to fill the System.Data.DataSet
	/// and update the data source for the Get User Data procedure.
	/// </summary>
	public class GetUserDataAdapter : IDataAdapter, IGetUserDataAdapter
	{
		public GetUserDataAdapter()
		{
			dsDefault = new DataStore(new MySQLDriverHandler(), "MySQLDriverCS" 
				, Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
			Init_order_User();
			orderString = GetOrderString(Order, true);
			reverseOrderString = GetOrderString(Order, false);
		}

		private GetUserDataSet GetUserSet;
		private IDbTransaction daCurrentTransaction;
		private IDbTransaction m_SlotTransaction;
		/// <summary>
		/// Transaction associated with the procedure invocations.
		/// </summary>
		public  IDbTransaction Transaction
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
		
		private string filterCondition;
		private string filterString;
		private string filterStringCond;
		
		private string orderString;
		private string reverseOrderString;
		private ArrayList orderArray;
		/// <summary>
		/// Order of the records returned by the procedure invocations
		/// </summary>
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
		
		public static string GetOrderString(ArrayList ListOrder, bool AscendingOrder)
		{
			string ReturnValue = "";
			string OrderSeparator = "";
			if (ListOrder.Count > 0)
			{
				OrderSeparator = " ORDER BY ";
			}
			foreach (OrderAttribute orderAttribute in ListOrder)
			{
				if (orderAttribute.OrderAttributeAscending == AscendingOrder)
				{
					ReturnValue = ReturnValue + OrderSeparator + " " + orderAttribute.OrderAttributeString;
				}
				else
				{
					ReturnValue = ReturnValue + OrderSeparator + " " + orderAttribute.OrderAttributeString + " DESC";
				}
				OrderSeparator = ", ";
			}
			return ReturnValue;
		}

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

		public ITableMappingCollection TableMappings
		{
			get
			{
				System.Data.Common.DataTableMappingCollection tableMapping = new DataTableMappingCollection();
				return tableMapping;
			}
		}
		
		/// <summary>
		/// Adds a System.Data.DataTable named "User" to the specified DataSet and configures the schema to match that in the data source based on the specified SchemaType.
		/// </summary>
		/// <param name="dataSet"> A System.Data.DataSet to insert the schema in.</param>
		/// <param name="schemaType"> One of the System.Data.SchemaType values that specify how to insert the schema.</param>
		/// <returns> An array of System.Data.DataTable objects.</returns>
		public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
		{
			DataTable[] tables = new DataTable[dataSet.Tables.Count];
			dataSet.Tables.CopyTo(tables, 0);
			return tables;
		}

		/// <summary>
		/// Calls the respective INSERT, UPDATE, or DELETE statements for each inserted, updated, or deleted row in the specified System.Data.DataSet from a table named "User".
		/// </summary>
		/// <param name="dataSet"> Dataset containing records to update </param>
		/// <exception cref="System.InvalidOperationException">Update is not supported by this DataAdapter instance</exception>
		/// <returns> This method is not supported</returns>
		public virtual int Update(DataSet dataSet)
		{
			throw new InvalidOperationException();
		}

		private DbParameter[] fillDataParameters;
		/// <summary>
		/// Gets the parameters set by the user when executing an SQL SELECT statement.
		/// </summary>
		/// <returns>An array of System.Data.IDataParameter objects that contains the parameters set by the user.</returns>
		public virtual IDataParameter[] GetFillParameters()
		{
			if(fillDataParameters == null)
			{
				DbProviderFactory factory = DbProviderFactories.GetFactory("MySQLDriverCS");
				DbParameter  param  = (DbParameter) factory.CreateParameter();
				param.ParameterName = "UserName";
				param.DbType = DbType.AnsiString;
				fillDataParameters = new DbParameter[]{param};
			}
			return fillDataParameters;
		}

		private void SetFillParameters(string userName)
		{
			if(fillDataParameters == null)
			{
				GetFillParameters();
			}
			fillDataParameters[ 0].Value = userName;
		}
		
		
		
		/// <summary>
		/// Adds or refreshes rows in the System.Data.DataSet to match those in the data source using the System.Data.DataSet name, and creates a System.Data.DataTable named "User".
		/// </summary>
		/// <param name="dataSet"> A typed DataSet to insert the data in.</param>
		/// <param name="userName"> Input parameter for the "User" procedure</param>
		public virtual int Fill(GetUserDataSet dataSet, string userName)
		{
			Cache cache = EnterpriseLibrary.Instance.GetCache();
			if (! cache.Retrieve(dataSet, "Fill", FillMethod.TypedFillSimpleParameters, 
				new string[]{"UserName", "Filter", "Order"}, new object[]{userName, "" + filterString, GetOrderString(Order, true)}))
			{
				Initialize();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				GetUserSet = dataSet;

				SetFillParameters(userName);
				this.AV8UserNam = userName;
				orderString = GetOrderString(Order, true);
				reverseOrderString = GetOrderString(Order, false);
				try
				{
					executePrivate(0, -1);
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "Fill", FillMethod.TypedFillSimpleParameters, 
						new string[]{"UserName", "Filter", "Order"}, new object[]{userName, "" + filterString, orderString}, Configuration.Cache.AlmostNever);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}
		
		/// <summary>
		/// Adds or refreshes rows in the System.Data.DataSet to match those in the data source using the System.Data.DataSet name, and creates a System.Data.DataTable named "User".
		/// </summary>
		/// <param name="dataSet"> A System.Data.DataSet to insert the data in.</param>
		/// <param name="userName"> Input parameter for the "User" procedure</param>
		public virtual int FillPage(GetUserDataSet dataSet, string userName, int startRow, int maxRows)
		{
			Cache cache = EnterpriseLibrary.Instance.GetCache();
			if (! cache.Retrieve(dataSet, "FillPage", FillMethod.TypedFillPageSimpleParameters, 
				new string[]{"UserName", "Filter", "Order"}, new object[]{userName, "" + filterString, GetOrderString(Order, true)}, startRow, maxRows))
			{
				Initialize();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				GetUserSet = dataSet;
				SetFillParameters(userName);
				this.AV8UserNam = userName;
				orderString = GetOrderString(Order, true);
				reverseOrderString = GetOrderString(Order, false);
				try
				{
					executePrivate(startRow, maxRows);
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPage", FillMethod.TypedFillPageSimpleParameters, 
						new string[]{"UserName", "Filter", "Order"}, new object[]{userName, "" + filterString, orderString}, startRow, maxRows, Configuration.Cache.AlmostNever);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}
		
		/// <summary>
		/// Returns the total number of records returned by the procedure invocation
		/// </summary>
		/// <param name="userName"> Input parameter for the "GetUserData" procedure</param>
		/// <returns>Total number of records returned (not affected by paging)</returns>
		public virtual int GetRecordCount(string userName)
		{
			try
			{
				SetFillParameters(userName);
				return GetInternalRecordCount(userName);
			
			}
			finally
			{
				Cleanup();
			}
		}
		private int GetInternalRecordCount(string userName)
		{
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			string sWhere = " WHERE " + filterString + "  `UserName` = @UserName";
			scmdbuf = "SELECT COUNT(*) FROM `User`" + sWhere + "  ";
			cmUserSelect1 = connDefault.GetCommand(scmdbuf, false);
			if (cmUserSelect1.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserName", DbType.AnsiString));
			}
			cmUserSelect1.SetParameter(0, userName);
			cmUserSelect1.ErrorMask |= ErrorMask.SuppressNotFound;
			UserSelect1 = cmUserSelect1.FetchData();
			m_RecordCount = (UserSelect1.IsDBNull(0) ? 0 : UserSelect1.GetInt32(0));
			UserSelect1.Close();
			return m_RecordCount;
		}

		/// <summary>
		/// Adds or refreshes rows in the System.Data.DataSet to match those in the data source using the System.Data.DataSet name, and creates a System.Data.DataTable named "User".
		/// </summary>
		/// <param name="dataSet"> A typed DataSet to insert the data in.</param>
		public virtual int Fill(DataSet dataSet)
		{
			GetUserSet = dataSet as GetUserDataSet;
			if (GetUserSet != null) return Fill(GetUserSet);
			GetUserSet = new GetUserDataSet();
			Fill(GetUserSet);
			dataSet.Merge(GetUserSet);
			return 0;
		}
		
		/// <summary>
		/// Adds or refreshes rows in the System.Data.DataSet to match those in the data source using the System.Data.DataSet name, and creates a System.Data.DataTable named "User".
		/// </summary>
		/// <param name="dataSet"> A typed DataSet to insert the data in.</param>
		/// <param name="startRow"> First row to be copied </param>
		/// <param name="maxRows"> Maximum number of rows to copy </param>
		public virtual int FillPage(DataSet dataSet, int startRow, int maxRows)
		{
			GetUserSet = dataSet as GetUserDataSet;
			if (GetUserSet != null) return FillPage(GetUserSet, startRow, maxRows);
			GetUserSet = new GetUserDataSet();
			FillPage(GetUserSet, startRow, maxRows);
			dataSet.Merge(GetUserSet);
			return 0;
		}
		
		/// <summary>
		/// Adds or refreshes rows in the System.Data.DataSet to match those in the data source using the System.Data.DataSet name, and creates a System.Data.DataTable named "User".
		/// </summary>
		/// <param name="dataSet"> A typed DataSet to insert the data in.</param>
		public virtual int Fill(GetUserDataSet dataSet)
		{
			if (fillDataParameters != null)
				Fill(dataSet, fillDataParameters[0].Value.ToString());
			else
				throw new ArgumentException();
			return 0;
		}
		
		/// <summary>
		/// Adds or refreshes rows in the System.Data.DataSet to match those in the data source using the System.Data.DataSet name, and creates a System.Data.DataTable named "User".
		/// </summary>
		/// <param name="dataSet"> A typed DataSet to insert the data in.</param>
		/// <param name="startRow"> First row to be copied </param>
		/// <param name="maxRows"> Maximum number of rows to copy </param>
		public virtual int FillPage(GetUserDataSet dataSet, int startRow, int maxRows)
		{
			if (fillDataParameters != null)
				FillPage(dataSet, fillDataParameters[0].Value.ToString(), startRow, maxRows);
			else
				throw new ArgumentException();
			return 0;
		}
		
		private void executePrivate(int startRow, int maxRows)
		{
			m_WhereString = " WHERE " + filterString + "  `UserName` = @UserName";
			if (maxRows >= 0)
			{
				if (startRow == 0)
					scmdbuf = " SELECT `UserId`, `UserFullName`, `UserName` FROM `User`" + m_WhereString + orderString + " LIMIT " + maxRows.ToString();
				else
					scmdbuf = " SELECT `UserId`, `UserFullName`, `UserName` FROM `User`" + m_WhereString + orderString + " LIMIT " + startRow.ToString() + "," + maxRows.ToString();
			}
			else
			{
					scmdbuf = "SELECT `UserId`, `UserFullName`, `UserName` FROM `User`" + m_WhereString + orderString + " ";
			}
			cmUserSelect2 = connDefault.GetCommand(scmdbuf, false);
			if (cmUserSelect2.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserName", DbType.AnsiString));
			}
			cmUserSelect2.SetParameter(0, AV8UserNam);
			cmUserSelect2.ErrorMask |= ErrorMask.SuppressNotFound;
			UserSelect2 = cmUserSelect2.FetchData();

			int counter = 0 ;
			while (cmUserSelect2.HasMoreRows && counter != maxRows )
			{
			m_UserId = dsDefault.Db.GetInt32(UserSelect2, 0, ref m__UserIdIsNull);
			m_UserFullName = dsDefault.Db.GetStringNE(UserSelect2, 1, ref m__UserFullNameIsNull);
			m_UserName = dsDefault.Db.GetString(UserSelect2, 2, ref m__UserNameIsNull);
				rowUser = GetUserSet.User.NewUserRow();
				rowUser["UserId"] = (m__UserIdIsNull ? Convert.DBNull : (object)m_UserId);
				rowUser["UserFullName"] = (m__UserFullNameIsNull ? Convert.DBNull : m_UserFullName);
				
				AddRowUser();
				counter ++;
				break;
			}
			UserSelect2.Close();
			Cleanup();
		}

		/// <summary>
		/// Releases the resources used by the data store.
		/// </summary>
		protected  void Cleanup ()
		{
			this.dsDefault.Dispose();
		}

		private GetUserDataSet.UserRow rowUser = null;
		private void AddRowUser()
		{
			GetUserSet.User.AddUserRow(rowUser);
			rowUser.AcceptChanges();
		}

		public string Filter
		{
			get
			{
				return this.filterCondition;
			}
			set
			{
				this.filterCondition = value;
				this.filterString = QueryHelper.AddFilterString(this.filterCondition);
			}
		}
		public class OrderAttribute
		{
			public Attribute OrderAttributeName;
			public bool OrderAttributeAscending;
			public string OrderAttributeString;

			public OrderAttribute(Attribute orderAttributeName, bool orderAttributeAscending)
			{
				this.OrderAttributeName = orderAttributeName;
				this.OrderAttributeAscending = orderAttributeAscending;
				this.OrderAttributeString = attributeNames[(int)OrderAttributeName];
			}

			public OrderAttribute(Attribute orderAttributeName)
			{
				this.OrderAttributeName = orderAttributeName;
				this.OrderAttributeAscending = true;
				this.OrderAttributeString = attributeNames[(int)OrderAttributeName];
			}

		}

		public enum Attribute
		{
			UserName ,
			UserId ,
			UserFullName ,
		}

		private static string[] attributeNames = {
		   "`UserName`",
		   "`UserId`",
		   "`UserFullName`",
		};

		private void Init_order_User()
		{
			Order = new ArrayList();
			Order.Add(new OrderAttribute(Attribute.UserName  , true ));
		}
	
		public static  string GetAttributeName(Attribute attribute)
		{
			return attributeNames[(int)attribute];
		}

		private System.Resources.ResourceManager resourceManager;
		private System.Resources.ResourceManager resourceManagerTables;
		private void Initialize()
		{
			resourceManager = Vallevan.Utils.ResourceManager.Instance;
			resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", 
			   System.Reflection.Assembly.GetExecutingAssembly() );
			AV8UserNam = "";
			scmdbuf = "";
			m_WhereString = "";
			m_RecordCount = 0;
			m__UserIdIsNull = false;
			m_UserId = 0;
			m__UserFullNameIsNull = false;
			m_UserFullName = "";
			m__UserNameIsNull = false;
			m_UserName = "";
			if (Transaction == null || Transaction == m_SlotTransaction)
				Transaction = m_SlotTransaction = (IDbTransaction)System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
		}

		private DataStore dsDefault;

		private ReadWriteConnection connDefault;
		private ReadWriteCommand cmUserSelect1;
		private IDataReader UserSelect1;
		private ReadWriteCommand cmUserSelect2;
		private IDataReader UserSelect2;

		private int m_RecordCount;
		private int m_UserId;
		private string scmdbuf;
		private string m_WhereString;
		private bool m__UserIdIsNull;
		private bool m__UserFullNameIsNull;
		private bool m__UserNameIsNull;
		private string AV8UserNam;

		private string m_UserFullName;
		private string m_UserName;
	}
}
