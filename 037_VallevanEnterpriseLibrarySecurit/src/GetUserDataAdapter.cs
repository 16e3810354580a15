namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2
{
	using System;
	using System.Text;
	using Vallevan.Data;
	using Vallevan.Utils;
	using System.Data;
	using System.Data.Common;
	using System.Collections;
	using Vallevan.EnterpriseLibrary.Security.Database.DataSets;
	using Vallevan.Caching;
	using System.Reflection;
	using System.Configuration;
	using Vallevan.Configuration;
							
	/// <summary>
	/// DataAdapter implementation.
	/// GetUser Data Adapter
	/// </summary>
	public class GetUserDataAdapter : System.Data.IDataAdapter, IGetUserDataAdapter
	{
		/// <summary>
		/// Builds the data store for the DB2 provider and computes both ORDER BY clauses up front,
		/// so Order must already hold the default UserName ascending entry before the strings are
		/// built.
		/// </summary>
		public GetUserDataAdapter()
		{	
			dsDefault = new DataStore(new Db2Handler(), "IBM.Data.DB2", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
			this.Init_order_User();
			orderString = GetOrderString(Order, true);
			reverseOrderString = GetOrderString(Order, false);
		}
		public System.Data.IDbTransaction Transaction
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
		/// Class orders.
		/// </summary>
		public System.Collections.ArrayList Order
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

		/// <summary>
		/// Construct a string clause with the sorting atributes list
		/// </summary>
		public static string GetOrderString(System.Collections.ArrayList ListOrder, bool AscendingOrder)
		{
			// Returns an empty string when ListOrder is empty, so no ORDER BY is emitted. With
			// UserName ascending it yields " ORDER BY  TM1.UserName" for true and " ORDER BY
			// TM1.UserName DESC" for false.
			string orderCondition = "";
			string init = "";
			if (ListOrder.Count > 0)
			{
				init = " ORDER BY ";
			}
			foreach (OrderAttribute att in ListOrder)
			{
				// An attribute whose direction matches AscendingOrder is written plainly and the
				// others get DESC, so passing false reverses every column's direction.
				if (att.OrderAttributeAscending == AscendingOrder)
				{
					orderCondition = orderCondition + init + " " + att.OrderAttributeString;
				}
				else
				{
					orderCondition = orderCondition + init + " " + att.OrderAttributeString + " DESC";
				}
				// Every attribute after the first is joined with a comma instead of repeating
				// ORDER BY.
				init = ", ";
			}
			return orderCondition;
		}
		public enum Attribute
		{
			UserName,
			UserId,
			UserFullName,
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
				// The enum value indexes attributeNames, so the enum members and the array entries
				// must stay in the same order.
				this.OrderAttributeString = (string) attributeNames[(int) OrderAttributeName];
			}
			public OrderAttribute(Attribute orderAttributeName)
			{
				this.OrderAttributeName = orderAttributeName;
				this.OrderAttributeAscending = true;
				this.OrderAttributeString = (string) attributeNames[(int) OrderAttributeName];
			}
		}
		/// <summary>
		/// Column names in the same order as the Attribute enum, qualified with the TM1 alias that
		/// every query here uses.
		/// </summary>
		private static string[] attributeNames = {
			"TM1.UserName",
			"TM1.UserId",
			"TM1.UserFullName"
		};


		public System.Data.MissingMappingAction MissingMappingAction
		{
			// The setter ignores its value, so this always reports Passthrough.
			get { return System.Data.MissingMappingAction.Passthrough; }
			set { }
		}

		public System.Data.MissingSchemaAction MissingSchemaAction
		{
			get { return System.Data.MissingSchemaAction.Ignore; }
			set { }
		}

		public System.Data.ITableMappingCollection TableMappings
		{
			get 
			{
				// A new empty collection is returned on every call, so mappings added to it are
				// never kept.
				System.Data.Common.DataTableMappingCollection collectionTableMappings = new System.Data.Common.DataTableMappingCollection();
				return collectionTableMappings;
			}
		}

		/// <summary>
		/// by definition should do nothing as we do not define schemad tables / columns etc...your user has to
		/// do it himself
		/// </summary>
		public virtual System.Data.DataTable[] FillSchema(System.Data.DataSet dataSet ,System.Data.SchemaType schemaType)
		{
			// Returns the tables already in the data set and changes no schema.
			System.Data.DataTable[] tables = new System.Data.DataTable[dataSet.Tables.Count];
			dataSet.Tables.CopyTo(tables, 0);
			return tables;
		}

		/// <summary>
		/// we do not allow updating with user supplied datasets
		/// </summary>
		public virtual int Update(System.Data.DataSet dataSet)
		{
			throw new System.InvalidOperationException();
		}

		/// <summary>
		/// retrieve the filling parameters used by default...
		/// it is expected the user will set them up and they will remain
		/// </summary>
		public virtual System.Data.IDataParameter[] GetFillParameters()
		{		
			// The parameter array is created once, on first request, and reused on later calls.
			if (fillDataParameters == null)
			{						
				DbProviderFactory factory = DbProviderFactories.GetFactory("IBM.Data.DB2");
				DbParameter userNameFillPar = factory.CreateParameter();
				userNameFillPar.ParameterName = "UserName";
				userNameFillPar.DbType = System.Data.DbType.AnsiString;
				fillDataParameters = new DbParameter[] {userNameFillPar};
			}
			return fillDataParameters;
		}

		/// <summary>
		/// we override this method to provide hints for pooling derived commands 
		/// that sets parameter based on filling methods
		/// </summary>
		private void SetFillParameters(string userName)
		{
			// The array is created only when it did not exist yet, and the value is stored on
			// every call.
			if (fillDataParameters == null)
			{
				GetFillParameters();
			}
			fillDataParameters[0].Value = userName;
		}

		/// <summary>
		/// perform the filling on a strongly typed dataset and do the proper merging 
		/// in the current transaction context....we use dynamic parameters for the 
		/// fill method as not all providers may support the named / positional already doesn't
		/// support named, we expect the user to have set the filling parameters on the
		/// data adapter ie: odbcDA.FillParameters[1].Value = "1234"
		/// </summary>
		public virtual int Fill(GetUserDataSet dataSet, string userName)
		{
			// The cache is keyed on the method name, the fill kind and the user name, and a hit
			// fills dataSet without touching the database.
			Cache _derivedFillCache = EnterpriseLibrary.Instance.GetCache();
			if (!_derivedFillCache.Retrieve(dataSet, "Fill" + filterString + GetOrderString(Order, true), FillMethod.SimpleFill, new string[]{"UserName"}, new object[]{userName}))
			{
				// Initialize resets the working fields and picks up a thread-slot transaction, and
				// it must run before the connection is opened against that transaction.
				Initialize();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				GetUserSet = dataSet;
				SetFillParameters(userName);
				AV8UserNam = userName;

				// The order strings are rebuilt here so that changes to Order made after
				// construction are applied.
				orderString = GetOrderString(Order, true);
				reverseOrderString = GetOrderString(Order, false);
				try
				{
					executePrivate(0, -1);
					// The result is cached only after the query succeeds. Cleanup runs even when
					// it fails.
					_derivedFillCache.Add(dataSet, "Fill" + filterString + GetOrderString(Order, true), FillMethod.SimpleFill, new string[]{"UserName"}, new object[]{userName}, Configuration.Cache.AlmostNever);
				}
				finally
				{
					Cleanup();
				}
			}
			// Always returns 0, not the number of rows filled.
			return 0;
		}

		/// <summary>
		/// perform the paged filling on a strongly typed dataset and do the proper merging 
		/// in the current transaction context....we use dynamic parameters for the 
		/// fill method as not all providers may support the named / positional already doesn't
		/// support named, we expect the user to have set the filling parameters on the
		/// data adapter ie: odbcDA.FillParameters[1].Value = "1234"
		/// </summary>
		public virtual int FillPage(GetUserDataSet dataSet, string userName, int startRow, int maxRows)
		{
			Cache _derivedFillCache = EnterpriseLibrary.Instance.GetCache();
			// Paged results are cached separately for each startRow and maxRows pair.
			if (!_derivedFillCache.Retrieve(dataSet, "FillPage" + filterString + GetOrderString(Order, true), FillMethod.PagedFill, new string[]{"UserName"}, new object[]{userName}, startRow, maxRows))
			{
				Initialize();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				GetUserSet = dataSet;
				SetFillParameters(userName);
				AV8UserNam = userName;

				orderString = GetOrderString(Order, true);
				reverseOrderString = GetOrderString(Order, false);
				try
				{
					executePrivate(startRow, maxRows);
					_derivedFillCache.Add(dataSet, "FillPage" + filterString + GetOrderString(Order, true), FillMethod.PagedFill, new string[]{"UserName"}, new object[]{userName}, startRow, maxRows, Configuration.Cache.AlmostNever);

				}
				finally
				{
					Cleanup();
				}							
			}
			// Always returns 0, not the number of rows filled.
			return 0;
		}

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
			string filterStringCond = " WHERE " + filterString + "  TM1.UserName = ?";
			// Counts the matching rows with the Filter applied as in a fill.
			scmdbuf = "SELECT COUNT(*) FROM User TM1" + filterStringCond + "   FOR FETCH ONLY";
			//----------------------------------------------------------------------------------------
			// Using cursor UserSelect1
			//----------------------------------------------------------------------------------------
			cmUserSelect1 = connDefault.GetNewCommand(scmdbuf, false);
			if (cmUserSelect1.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserName", System.Data.DbType.AnsiString, 255));
			}
			cmUserSelect1.SetParameter(0, userName);
			cmUserSelect1.ErrorMask = cmUserSelect1.ErrorMask | Vallevan.Data.ErrorMask.CacheIfNull;
			UserSelect1 = cmUserSelect1.FetchData();
			// A NULL count is read as 0.
			m_RecordCount = UserSelect1.IsDBNull(0) ? 0 : UserSelect1.GetInt32(0);
			UserSelect1.Close();
			return m_RecordCount;
		}

		/// <summary>
		/// perform the filling but will perform a merge operation
		/// </summary>
		public virtual int Fill(System.Data.DataSet dataSet)
		{
			// A data set that is not a GetUserDataSet is filled through a temporary typed set and
			// then merged into it.
			GetUserSet = dataSet as GetUserDataSet;
			if (GetUserSet != null)
			{
				return Fill(GetUserSet);
			}
			else
			{
				GetUserSet = new GetUserDataSet();
				Fill(GetUserSet);
				dataSet.Merge(GetUserSet);
				return 0;
			}
		}

		/// <summary>
		/// fill the dataset with a subset of records
		/// </summary>
		public virtual int FillPage(System.Data.DataSet dataSet, int startRow, int maxRows)
		{
			GetUserSet = dataSet as GetUserDataSet;
			if (GetUserSet != null)
			{
				return FillPage(GetUserSet, startRow, maxRows);
			}
			else
			{
				GetUserSet = new GetUserDataSet();
				FillPage(GetUserSet, startRow, maxRows);
				dataSet.Merge(GetUserSet);
				return 0;
			}
		}

		/// <summary>
		/// perform the filling in a strongly typed dataset, if it supports the merge in
		/// the durrent transaction context
		/// </summary>
		public virtual int Fill(GetUserDataSet dataSet)
		{
			// Uses the user name stored by an earlier SetFillParameters call. Without one it
			// throws ArgumentException.
			if (fillDataParameters != null)
			{
				Fill(dataSet, fillDataParameters[0].Value.ToString());
			}
			else
			{
				throw new System.ArgumentException();
			}
			return 0;
		}

		/// <summary>
		/// fill the dataset with a subset of records
		/// </summary>
		public virtual int FillPage(GetUserDataSet dataSet, int startRow, int maxRows)
		{
			if (fillDataParameters != null)
			{
				FillPage(dataSet, fillDataParameters[0].Value.ToString(), startRow, maxRows);
			}
			else
			{
				throw new System.ArgumentException();
			}
			return 0;
		}

		private void executePrivate(int startRow, int maxRows)
		{
			// The Filter text, if any, is placed before the user name condition.
			m_WhereString = " WHERE " + filterString + "  TM1.UserName = ?";
			// A negative maxRows means every row. Zero with startRow 0 fetches no rows.
			if (maxRows >= 0)
			{
				if (startRow == 0)
				{
					scmdbuf = "SELECT   TM1.UserId, TM1.UserFullName, TM1.UserName FROM User TM1" + m_WhereString + orderString + " FETCH FIRST " + maxRows.ToString() + " ROWS ONLY";
				}
				else
				{
					// When the WHERE string holds only spaces it is treated as empty, so a
					// separator is chosen for a later condition.
					if (m_WhereString.TrimEnd(' ') == " ".TrimEnd(' '))
					{
						sWhereSep = " WHERE ";
					}
					else
					{
						sWhereSep = " AND ";
					}
					// The page is picked by row number. Without an ORDER BY it falls back to
					// UserId. For example, startRow 20 and maxRows 10 give rows 21 through 30.
					scmdbuf = " SELECT * FROM ( SELECT  TM1.UserId, TM1.UserFullName, TM1.UserName, rownumber() OVER  ( " + (orderString + " ".TrimEnd(' ')!=" ".TrimEnd(' ')? orderString ?? "" : " ORDER BY TM1.UserId ") + " ) AS DK_PAGENUM  FROM User TM1 " + m_WhereString + " ) AS DK_PAGE WHERE DK_PAGENUM BETWEEN " + (startRow+1).ToString() + " AND " + (startRow + maxRows).ToString();
				}
			}
			else
			{
				scmdbuf = "SELECT TM1.UserId, TM1.UserFullName, TM1.UserName FROM User TM1" + m_WhereString + orderString + "  FOR FETCH ONLY";
			}
			//----------------------------------------------------------------------------------------
			// Using cursor UserSelect2
			//----------------------------------------------------------------------------------------
			cmUserSelect2 = connDefault.GetNewCommand(scmdbuf, false);
			if (cmUserSelect2.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserName", System.Data.DbType.AnsiString, 255));
			}
			cmUserSelect2.SetParameter(0, AV8UserNam);
			cmUserSelect2.ErrorMask = cmUserSelect2.ErrorMask | Vallevan.Data.ErrorMask.CacheIfNull;
			UserSelect2 = cmUserSelect2.FetchData();
			int UserRecordCount=0;
			
			// The count stops the loop after maxRows rows. With -1 it never matches, so every row
			// is read.
			while(cmUserSelect2.HasMoreRows && UserRecordCount!=maxRows)
			{
				// Start For each line of UserSelect2
				m_UserId = dsDefault.Db.GetInt32(UserSelect2, 0, ref m__UserIdIsNull);
				m_UserFullName = dsDefault.Db.GetStringNE(UserSelect2, 1, ref m__UserFullNameIsNull);
				m_UserName = dsDefault.Db.GetString(UserSelect2, 2, ref m__UserNameIsNull);
				this.rowUser = GetUserSet.User.NewUserRow();
				// UserName is read from the row but never copied into the typed row.
				rowUser[GetUserSet.User.UserIdColumn] = m__UserIdIsNull ? System.Convert.DBNull : (object) m_UserId;
				rowUser[GetUserSet.User.UserFullNameColumn] = m__UserFullNameIsNull ? System.Convert.DBNull :  m_UserFullName;
				this.AddRowUser();
				UserRecordCount = UserRecordCount + 1;
				cmUserSelect2.HasMoreRows = UserSelect2.Read();
				// End For each line of UserSelect2
            }
			UserSelect2.Close();

			// This cleanup runs again in the callers' finally blocks.
			this.Cleanup();
		}

		protected void Cleanup()
		{
			dsDefault.Dispose();
		}

		/// <summary>
		/// Add table User row.
		/// </summary>
		private void AddRowUser()
		{
			GetUserSet.User.AddUserRow(rowUser);
			// Accepting changes marks the row as Unchanged, so a later merge or update does not
			// see it as inserted.
			this.rowUser.AcceptChanges();
		}

		string filterCondition;
		/// <summary>
		/// Condition to filt result. (Without WHERE clause)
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
				// Keeps the helper's form of the condition, which is placed straight after WHERE
				// in the queries.
				filterString = Vallevan.Data.QueryHelper.AddFilterString(filterCondition);
			}
		}

		/// <summary>
		/// Initializes Class orders.
		/// </summary>
		private void Init_order_User()
		{
			Order = new System.Collections.ArrayList();
			Order.Add(new OrderAttribute(Attribute.UserName, true));
		}
		public static string GetAttributeName(Attribute attribute)
		{
			return attributeNames[(int) attribute];
		}
		private GetUserDataSet GetUserSet = null;
		private System.Data.IDbTransaction daCurrentTransaction = null;
		private System.Data.IDbTransaction m_SlotTransaction;
		private string filterString;
		private string filterStringCond;
		private string orderString;
		private string reverseOrderString;
		private System.Collections.ArrayList orderArray;

		private System.Data.Common.DbParameter[] fillDataParameters;
		/// <summary>
		/// Initializes variables.
		/// </summary>
		private void Initialize()
		{
			resourceManager = Vallevan.Utils.ResourceManager.Instance;
			resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", System.Reflection.Assembly.GetExecutingAssembly());
			// Init variables.
			AV8UserNam = "";
			scmdbuf = "";
			m_WhereString = "";
			m_RecordCount = 0;
			sWhereSep = "";
			dktmp_char1 = "";
			dktmp_char2 = "";
			dktmp_char3 = "";
			// Init null indicators.
			m__UserIdIsNull = false;
			m_UserId = 0;
			m__UserFullNameIsNull = false;
			m_UserFullName = "";
			m__UserNameIsNull = false;
			m_UserName = "";
			if (this.Transaction == null || this.Transaction == m_SlotTransaction)
			{
				// When no transaction is set, the one stored in the named thread slot is used. The
				// slot may be empty.
				this.Transaction = m_SlotTransaction = (System.Data.IDbTransaction) System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
			}
		}
		private  GetUserDataSet.UserRow rowUser = null;
		
		private int m_RecordCount;
		#region userSelect2
		private int m_UserId;
		#endregion

		private string scmdbuf;
		private string m_WhereString;
		private string sWhereSep= "";
		string dktmp_char1;
		string dktmp_char2;
		string dktmp_char3;

		#region UserSelect2
		private bool m__UserIdIsNull;
		private bool m__UserFullNameIsNull;
		private bool m__UserNameIsNull;
		#endregion

		#region Parameters
		private string AV8UserNam = "";
		#endregion

		#region Outputs
		private string m_UserFullName;
		private string m_UserName;
		#endregion

		#region Custom Variable Declaration
		private DataStore dsDefault;
		private System.Resources.ResourceManager resourceManager;
		private System.Resources.ResourceManager resourceManagerTables;
		private ReadWriteConnection connDefault;
		private ReadWriteCommand cmUserSelect1;
		private System.Data.IDataReader UserSelect1;
		private ReadWriteCommand cmUserSelect2;
		private System.Data.IDataReader UserSelect2;
		#endregion
	}
} // end of namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2
