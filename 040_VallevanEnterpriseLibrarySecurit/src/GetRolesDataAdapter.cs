#pragma warning disable 1591
using System;
using System.Data;
using System.Data.Common;
using System.Collections;
using System.Threading;
using Vallevan.Data;
using Vallevan.Caching;
using Vallevan.Utils;
using System.Reflection;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle
{
	/// <summary>
	/// DataAdapter Class Used to Fill GetRolesDataSet
	/// </summary>
	/// <remarks>
	/// Includes convenience Methods to re-Load Filled DataAdapters
	/// </remarks>
	public class GetRolesDataAdapter : System.Data.IDataAdapter, Vallevan.EnterpriseLibrary.Security.Database.DataSets.IGetRolesDataAdapter
	{
		#region Properties

		/// <summary>
		/// Data Set to Fill 
		/// </summary>
		private Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetRolesDataSet GetRolesSet;

		/// <summary>
		/// <para>Transaction Handle where the Data Adapter is Enrolled</para> 
		/// </summary>
		private IDbTransaction daCurrentTransaction;
		private IDbTransaction m_SlotTransaction;

		private string filterCondition;

		private string filterString;

		private string filterStringCond;

		private string orderString;

		private string reverseOrderString;

		private System.Collections.ArrayList orderArray;

		private DbParameter[] fillDataParameters;

		private Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetRolesDataSet.RoleUserRow rowRoleUser;

		private int m_RecordCount;

		private int m_RoleId;

		private int m_UserId;

		private string scmdbuf;

		private string m_WhereString;

		private string sWhereSep;

		private bool m__RoleNameIsNull;

		private bool m__RoleIdIsNull;

		private bool m__UserIdIsNull;

		private bool m__UserNameIsNull;

		private string AV8userNam;

		private string m_RoleName;

		private string m_UserName;

		// transaction management
		Vallevan.Data.DataStore dsDefault;
		System.Resources.ResourceManager resourceManager;
		System.Resources.ResourceManager resourceManagerTables;
		Vallevan.Data.ReadWriteConnection connDefault;
		Vallevan.Data.ReadWriteCommand cmRoleUserSelect1;
		System.Data.IDataReader RoleUserSelect1;

		Vallevan.Data.ReadWriteCommand cmRoleUserSelect2;
		System.Data.IDataReader RoleUserSelect2;

		#endregion Properties

		/// <summary>
		/// The data store is built once per adapter with the Oracle client provider and the
		/// thread-slot name that Initialize also reads. The order list starts empty, so both order
		/// strings start as "".
		/// </summary>
		public GetRolesDataAdapter()
		{
			this.dsDefault = new Vallevan.Data.DataStore(new Vallevan.Data.OracleHandler(), "System.Data.OracleClient", Configuration.ConnectionString, Vallevan.Data.VallevanTransaction.TransactionSlotName); 
			Init_order_Roleuser();
			this.orderString = GetOrderString(Order, true);
			this.reverseOrderString = GetOrderString(Order, false);
		}

		#region Programmer Methods

		//<summary>Transaction where the Data Adapter Participates</summary>
		public IDbTransaction Transaction
		{
			get { return daCurrentTransaction; }
			set { daCurrentTransaction = value; }
		}

		/// <summary> Order Attributes List </summary>
		public System.Collections.ArrayList Order
		{
			get { return orderArray; }
			set { orderArray = value; }
		}

		/// <summary> Translates Order Attributes List to Order Expression </summary>

		public static string GetOrderString(System.Collections.ArrayList ListOrder, bool AscendingOrder)
		{
			// An empty list yields "", so no ORDER BY clause is appended. An attribute whose
			// ascending flag equals AscendingOrder is emitted plain; otherwise " DESC" is added.
			// Passing false therefore reverses every attribute. For example, RoleName ascending
			// gives " ORDER BY  T2.RoleName" for true and " ORDER BY  T2.RoleName DESC" for false.
			string sOrder = "";
			string sSep = ""; 
			if (ListOrder.Count > 0)
				sSep = " ORDER BY ";

			foreach (OrderAttribute Order in ListOrder)
			{
				if (Order.OrderAttributeAscending == AscendingOrder)
					sOrder = sOrder + sSep + " " + Order.OrderAttributeString;
				else
					sOrder = sOrder + sSep + " " + Order.OrderAttributeString + " DESC"; 
				sSep = ", "; 
			}
			return sOrder;
		}
		#endregion


		/// <summary>Missing Table Mappings Handling for Select Set.
		/// In this Case we Use the Default Passthrough choice, one (or more) 
		/// table(s) will be created when the DataSet is Filled.  
		/// </summary>

		#region IDataAdapter methods
		public MissingMappingAction MissingMappingAction
		{
			// Always Passthrough; the setter ignores the assigned value.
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
				// Always Ignore; the setter ignores the assigned value.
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
				// A new empty collection is returned on every call, so mappings added to it are
				// never kept.
				DataTableMappingCollection dataTableMappings = new DataTableMappingCollection(); 
				return dataTableMappings;
			}
		}

		public virtual DataTable[] FillSchema(DataSet dataSet, System.Data.SchemaType schemaType)
		{
			// Runs no query; it only returns the tables already in the data set.
			DataTable[] dataSchema = new DataTable[dataSet.Tables.Count];
			dataSet.Tables.CopyTo(dataSchema, 0); 
			return dataSchema;
		}

		public virtual int Update(DataSet dataSet)
		{
			throw new System.InvalidOperationException();
		}
		#endregion

		#region GetFillParameters Method
		//<summary>Method to Acess Select Command Parameters</summary>
		public virtual IDataParameter[] GetFillParameters()
		{
			// Created lazily once and then reused, so the value set by the last typed Fill stays
			// available to the parameterless overloads.
			if (fillDataParameters == null) 
			{
				DbProviderFactory dbProviderFactory = DbProviderFactories.GetFactory("System.Data.OracleClient");
				System.Data.Common.DbParameter parameter_userName = dbProviderFactory.CreateParameter();
				parameter_userName.ParameterName = "userName"; 
				parameter_userName.DbType = System.Data.DbType.AnsiString;

				this.fillDataParameters = new System.Data.Common.DbParameter[]{
												   parameter_userName};
			}
			return this.fillDataParameters;
		}
		#endregion

		#region SetFillParameters Method
		private void SetFillParameters( string userName)
		{
			if (fillDataParameters == null) 
			{
				GetFillParameters();
			}
			// Stores the user name so Fill(GetRolesDataSet) and FillPage(GetRolesDataSet, ...) can
			// repeat the last query without it being passed again.
			this.fillDataParameters[0].Value = (System.Object)userName;
		}
		#endregion

		#region Fill Methods

		/// <summary>
		///  Fill method that adds or refreshes rows in the GetRolesDataSet to match
		///  those in the data source using GetRolesDataSet.ATTR, starting at record 0.
		///  The IGetRolesDataAdapter Transaction property specifies the
		///  Transaction where the Data Adapter is enrolled.
		///  <seealso cref="GetRolesDataAdapter.Transaction"/>
		///  This method takes the following parameters:
		///  <para>dataSet : Data Set to Fill</para>.
		/// </summary>

		public virtual int Fill(Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetRolesDataSet dataSet,  string userName)
		{
			// On a cache hit, dataSet is filled from the cache under the key "Fill" plus userName,
			// Filter and Order, and the database is not touched. The return value is always 0,
			// whether or not a hit occurs.
			Cache cache = EnterpriseLibrary.Instance.GetCache(); 
			if ( !cache.Retrieve(dataSet, "Fill", Vallevan.Caching.FillMethod.Fill, new string[] {"userName", "filter", "order"}, new object[] {userName, this.filterString ?? "", GetOrderString(Order, true)} ) )
			{
				// Runs before the connection is taken, because Initialize may pick up the thread's
				// ambient transaction for GetReadWriteConnection.
				Initialize();
				this.connDefault = dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
				this.GetRolesSet = dataSet;
				SetFillParameters(userName);

				this.AV8userNam = userName;
				this.orderString = GetOrderString(Order, true);
				this.reverseOrderString = GetOrderString(Order, false);

				try
				{
					// A maxRows value of -1 never equals the row counter, so every row is read and
					// no rownum limit is added.
					executePrivate (0, -1); 
					// Results are cached only after the query succeeds; a failure leaves the cache
					// unchanged.
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "Fill", Vallevan.Caching.FillMethod.Fill, new string[] {"userName", "filter", "order"}, new object[] {userName, this.filterString ?? "", GetOrderString(Order, true)}, Configuration.Cache.PrettyOften ); 
				}
				finally
				{
					// The data store is disposed whether or not the query throws.
					Cleanup();
				}
			}
			return 0;
		}


		/// <summary>
		///  Fill method that adds or refreshes rows in the GetRolesDataSet to match
		///  those in the data source using GetRolesDataSet.ATTR.
		///  The IGetRolesDataAdapter Transaction property specifies the
		///  Transaction where the Data Adapter is enrolled.
		///  <seealso cref="GetRolesDataAdapter.Transaction"/>
		///  This method takes the following parameters:
		///  <para>dataSet : Data Set to Fill</para>
		///  <para>startRow : start fill at record "startRow"</para>
		///  <para>maxRows : Stop Fill at record "startRow + maxRows - 1"</para>.
		/// </summary>

		public virtual int FillPage(Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetRolesDataSet dataSet,  string userName, int startRow, int maxRows)
		{
			Cache cache = EnterpriseLibrary.Instance.GetCache(); 
			// The page cache key includes startRow and maxRows, so each page is cached separately.
			if ( !cache.Retrieve(dataSet, "FillPage", Vallevan.Caching.FillMethod.FillPage, new string[] {"userName", "filter", "order"}, new object[] {userName, this.filterString ?? "", GetOrderString(Order, true)}, startRow, maxRows ) )
			{
				Initialize();
				this.connDefault = dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
				this.GetRolesSet = dataSet;
				SetFillParameters(userName);

				this.AV8userNam = userName;
				this.orderString = GetOrderString(Order, true);
				this.reverseOrderString = GetOrderString(Order, false);

				try
				{
					executePrivate (startRow, maxRows); 
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPage", Vallevan.Caching.FillMethod.FillPage, new string[] {"userName", "filter", "order"}, new object[] {userName, this.filterString ?? "", GetOrderString(Order, true)}, startRow, maxRows, Configuration.Cache.PrettyOften ); 
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}


		///<summary>Method to Get Number of Selected Records.</summary>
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

		/// <summary>
		/// The count query applies Filter the same way a fill does; Order does not change the
		/// count.
		/// </summary>
		private int GetInternalRecordCount(string userName)
		{
			this.connDefault = dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
			string sFRC = " WHERE " + filterString + "  T3.UserName = :userName";
			this.scmdbuf = 
				"SELECT COUNT(*) "+
				"FROM ((RoleUser TM1 INNER JOIN Role T2 ON T2.RoleId = TM1.RoleId) INNER JOIN \"User\" T3 ON T3.UserId = TM1.UserId)"+
				sFRC+"  ";
			this.cmRoleUserSelect1 = this.connDefault.GetCommand(scmdbuf, false);
			if (this.cmRoleUserSelect1.IDbCommand.Parameters.Count == 0 )
				this.cmRoleUserSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("userName", System.Data.DbType.AnsiString, 255)); 
			this.cmRoleUserSelect1.SetParameter(0, userName);
			this.cmRoleUserSelect1.ErrorMask |= ErrorMask.ErrDuplicateRow;
			RoleUserSelect1 = this.cmRoleUserSelect1.FetchData();
			// A NULL count is reported as 0.
			this.m_RecordCount = RoleUserSelect1.IsDBNull(0) ? 0 : RoleUserSelect1.GetInt32(0);
			RoleUserSelect1.Close();
			return m_RecordCount;
		}

		public virtual int Fill(DataSet dataSet)
		{
			// A typed data set is filled directly. Any other DataSet is filled through a temporary
			// typed set, and the result is merged into it.
			this.GetRolesSet = dataSet as Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetRolesDataSet;  
			if (GetRolesSet != null)
				return Fill(GetRolesSet);
			this.GetRolesSet = new Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetRolesDataSet();  
			Fill(GetRolesSet); 
			dataSet.Merge(GetRolesSet); 
			return 0; 
		}

		public virtual int FillPage(DataSet dataSet, int startRow, int maxRows)
		{
			this.GetRolesSet = dataSet as Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetRolesDataSet;  
			if (GetRolesSet != null)
				return FillPage(GetRolesSet, startRow, maxRows);
			this.GetRolesSet = new Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetRolesDataSet();  
			FillPage(GetRolesSet, startRow, maxRows); 
			dataSet.Merge(GetRolesSet); 
			return 0; 
		}

		public virtual int Fill(Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetRolesDataSet dataSet)
		{
			// Reuses the user name from the last call that set the parameters. If no parameters
			// were ever created, ArgumentException is thrown.
			if (fillDataParameters != null)
				Fill(dataSet, this.fillDataParameters[0].Value.ToString()); 
			else
				throw new System.ArgumentException();
			return 0; 
		}

		public virtual int FillPage(Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetRolesDataSet dataSet, int startRow, int maxRows)
		{
			if (fillDataParameters != null)
				FillPage(dataSet, this.fillDataParameters[0].Value.ToString(), startRow, maxRows); 
			else
				throw new System.ArgumentException();
			return 0; 
		}

		private void executePrivate(int startRow, int maxRows)
		{
			// The filter fragment is inserted directly before the user-name condition.
			this.m_WhereString = " WHERE " + filterString + "  T3.UserName = :userName"; 	
			int rows;
			// For paging, rownum is applied outside the ordered subquery, so the sort happens
			// before rows are cut. With startRow 0 and maxRows 10, the query keeps rownum <= 10.
			// With startRow 20 and maxRows 10, it keeps rownum <= 30 and rnum > 20, which returns
			// rows 21 to 30.
			if (maxRows >= 0)
			{
				if (startRow == 0)
					scmdbuf = 
						"SELECT * "+
						"FROM ( SELECT T2.RoleName, TM1.RoleId, TM1.UserId, T3.UserName FROM ((RoleUser TM1 INNER JOIN Role T2 ON T2.RoleId = TM1.RoleId) INNER JOIN \"User\" T3 ON T3.UserId = TM1.UserId)"+
						this.m_WhereString+
						this.orderString + ") WHERE rownum <= " + ( startRow + maxRows );
				else
				{
					this.sWhereSep = ((this.m_WhereString.TrimEnd(' ')) == "".TrimEnd(' ') ? " WHERE " : " AND ");
					scmdbuf = 
						"SELECT * "+
						"FROM ( SELECT a.*, rownum rnum FROM ( SELECT T2.RoleName, TM1.RoleId, TM1.UserId, T3.UserName FROM ((RoleUser TM1 INNER JOIN Role T2 ON T2.RoleId = TM1.RoleId) INNER JOIN \"User\" T3 ON T3.UserId = TM1.UserId)"+
						this.m_WhereString+
						this.orderString + ") a WHERE rownum <= " + ( startRow + maxRows ) + 
						" ) WHERE rnum > " + startRow;
				}
			}
			else
				scmdbuf = 
					"SELECT T2.RoleName, TM1.RoleId, TM1.UserId, T3.UserName FROM ((RoleUser TM1 INNER JOIN Role T2 ON T2.RoleId = TM1.RoleId) INNER JOIN \"User\" T3 ON T3.UserId = TM1.UserId)"+
					this.m_WhereString+
					this.orderString+" ";
			this.cmRoleUserSelect2 = this.connDefault.GetCommand(scmdbuf, false);
			if (this.cmRoleUserSelect2.IDbCommand.Parameters.Count == 0 )
				this.cmRoleUserSelect2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("userName", System.Data.DbType.AnsiString, 255)); 
			this.cmRoleUserSelect2.SetParameter(0, AV8userNam);
			this.cmRoleUserSelect2.ErrorMask |= ErrorMask.ErrDuplicateRow;
			RoleUserSelect2 = this.cmRoleUserSelect2.FetchData();
			rows = 0;
			// Stops either at maxRows rows or when the reader has no more rows. The read loop
			// itself caps the result even when the SQL already limits it.
			while (this.cmRoleUserSelect2.HasMoreRows && rows != maxRows)
			{
				this.m_RoleName = dsDefault.Db.GetString(RoleUserSelect2,0, ref m__RoleNameIsNull);
				this.m_RoleId = dsDefault.Db.GetInt32(RoleUserSelect2,1, ref m__RoleIdIsNull);
				this.m_UserId = dsDefault.Db.GetInt32(RoleUserSelect2,2, ref m__UserIdIsNull);
				this.m_UserName = dsDefault.Db.GetString(RoleUserSelect2,3, ref m__UserNameIsNull);
				this.m_RoleName = dsDefault.Db.GetString(RoleUserSelect2,0, ref m__RoleNameIsNull);
				this.m_UserName = dsDefault.Db.GetString(RoleUserSelect2,3, ref m__UserNameIsNull);
				this.rowRoleUser = GetRolesSet.RoleUser.NewRoleUserRow();
				rowRoleUser["RoleName"] = m__RoleNameIsNull ? System.Convert.DBNull : (System.Object)m_RoleName;
				AddRowRoleuser(); 
				rows = rows + 1;
				// Advances the reader; the loop condition depends on this flag rather than on Read
				// directly.
				this.cmRoleUserSelect2.HasMoreRows = RoleUserSelect2.Read();
			}
			RoleUserSelect2.Close();
			Cleanup();
		}

		protected void Cleanup()
		{
			dsDefault.Dispose();
		}

		private void AddRowRoleuser()
		{
			// Add the new Row
			GetRolesSet.RoleUser.AddRoleUserRow(rowRoleUser);

			// Mark row as unchanged
			rowRoleUser.AcceptChanges(); 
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
				// Keeps the raw condition for the getter, and the fragment built from it for SQL.
				this.filterString = Vallevan.Data.QueryHelper.AddFilterString(this.filterCondition);
			}
		}
		#endregion

		#region Order public methods

		private void Init_order_Roleuser()
		{

			Order = new System.Collections.ArrayList();
			// Empty Order
		}
		#endregion

		#region Attributes Support

		public class OrderAttribute
		{
			// This class represents an order Attribute
			// The following three public fields represent the attribute,
			// the ascending order and the attribute expression

			public Attribute OrderAttributeName;
			public bool OrderAttributeAscending;
			public string OrderAttributeString; 

			public OrderAttribute(Attribute orderAttributeName, bool orderAttributeAscending)
			{
				this.OrderAttributeName = orderAttributeName;
				this.OrderAttributeAscending = orderAttributeAscending;
				// The Attribute value indexes attributeNames, so the enum and the array must stay
				// in the same order and length.
				this.OrderAttributeString = attributeNames[(int)OrderAttributeName];
			}
			public OrderAttribute(Attribute orderAttributeName)
			{
				this.OrderAttributeName = orderAttributeName;
				this.OrderAttributeAscending = true;
				this.OrderAttributeString = attributeNames[(int)OrderAttributeName];
			}
		}

		public enum Attribute {
			RoleName
		}

		// Attributes Name array

		private static readonly string[] attributeNames =
		{
			"T2.RoleName"
		};
		/// <summary> Returns the Attribute Name as a string </summary>
		public static string GetAttributeName(Attribute attribute)
		{
			return attributeNames[(int)attribute];
		}
		#endregion

		/// <summary> Executes the initialization code </summary>
		private void Initialize()
		{
			this.resourceManager = ResourceManager.Instance;
			this.resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", Assembly.GetExecutingAssembly()); 
			this.AV8userNam = "";
			this.scmdbuf = "";
			this.m_WhereString = "";
			this.m_RecordCount = 0;
			this.sWhereSep = "";
			this.m__RoleNameIsNull = false;
			this.m_RoleName = "";
			this.m__RoleIdIsNull = false;
			this.m_RoleId = 0;
			this.m__UserIdIsNull = false;
			this.m_UserId = 0;
			this.m__UserNameIsNull = false;
			this.m_UserName = "";
			// The thread-slot transaction is used only when no transaction was assigned
			// explicitly.
			if ( Transaction == null || Transaction == m_SlotTransaction )
				this.Transaction = m_SlotTransaction = (IDbTransaction)Thread.GetData(Thread.GetNamedDataSlot(Vallevan.Data.VallevanTransaction.TransactionSlotName));

		}
	}	// End of GetRolesDataAdapter Class
}	// End of namespace
