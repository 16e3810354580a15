/*
 * Reads the user names that belong to a named role from the RoleUser, Role and User tables into a
 * GetUsersInRoleDataSet. Results can be narrowed by a user-name prefix and paged. On a typed Fill
 * or FillPage, the library cache is checked first. On a miss, the adapter resets its fields, opens
 * a connection, copies the arguments into fields and parameters, rebuilds the ORDER BY text from
 * Order, runs executePrivate and caches the filled set. The untyped and parameterless overloads
 * replay the values last stored in fillDataParameters.
 */
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries
{
	using System;
	using System.Data;
	using System.Data.OleDb;
	
	using Vallevan;
	using Vallevan.Data;
	using Vallevan.Caching;
	
	using Vallevan.EnterpriseLibrary.Security.Database.DataSets;

	/// <summary>
	/// Procedure GetUsersInRole
	/// </summary>
	public class GetUsersInRoleDataAdapter : IDataAdapter, IGetUsersInRoleDataAdapter 
	{
		// Generated source code
		public GetUsersInRoleDataAdapter()
		{
			// The DataStore is built once here, while Cleanup disposes it after each fill. Order
			// starts empty, so both order strings are "" until OrderAttribute items are added.
			dsDefault = new DataStore(new ISeriesOleDbHandler(), "System.Data.OleDb", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
			Init_order_Roleuser();
			orderString = GetOrderString(Order, true);
			reverseOrderString = GetOrderString(Order, false);
		}
		/// <summary>
		/// This is the transaction handed to GetReadWriteConnection. m_SlotTransaction records the
		/// value last taken from the thread slot, so Initialize can tell a caller-set transaction
		/// from one it set itself.
		/// </summary>
		private IDbTransaction daCurrentTransaction;
		private IDbTransaction m_SlotTransaction;
		public System.Data.IDbTransaction Transaction
		{
			get{ return daCurrentTransaction;}
			set{ daCurrentTransaction = value;}
		}
		// Generated source code
		private GetUsersInRoleDataSet GetUsersInRoleSet;
		private string filterCondition = "";
		private string filterString = "";
		private string filterStringCond = "";
		private string orderString;
		private string reverseOrderString;
		private System.Collections.ArrayList orderArray;
		/// <summary>
		/// Holds OrderAttribute items. It is read again at every Fill, so changes take effect on
		/// the next query that misses the cache.
		/// </summary>
		public System.Collections.ArrayList Order
		{
			get		{ return orderArray;}
			set		{ orderArray = value;}
		}

		/// <summary>
		/// CreateOrderString is used to CreateOrderString to add as a ORDER BY clause based an an arraylist of order by attributes
		/// </summary>
		/// <param name="ListOrder">
		/// The ArrayList of ORDER BY atttibutes to combine
		/// </param>
		/// <param name="AscendingOrder">
		/// Ascending or Descending ORDER BY
		/// </param>
		/// <returns>
		/// Composite ORDER BY string
		/// </returns>
		public static string GetOrderString(System.Collections.ArrayList ListOrder, bool AscendingOrder)
		{
			// For example, a list with one ascending UserName item gives " ORDER BY  T3.UserName"
			// when AscendingOrder is true and " ORDER BY  T3.UserName DESC" when it is false. An
			// empty list gives "", so no ORDER BY is added.
			string ReturnString = "";
			string SeparatingString = "";

			if (ListOrder.Count > 0)
			{
				SeparatingString = " ORDER BY ";
			}
			// Each element is cast to OrderAttribute, so any other element type in the list throws
			// InvalidCastException here.
			foreach (OrderAttribute Order in ListOrder)
			{
				if (Order.OrderAttributeAscending == AscendingOrder)
				{
					ReturnString += SeparatingString + " " + Order.OrderAttributeString;
				}
				else
				{
					ReturnString += SeparatingString + " " + Order.OrderAttributeString + " DESC";;
				}
				// After the first item the separator becomes a comma, so only one ORDER BY keyword
				// appears.
				SeparatingString = ", ";
			}
			return ReturnString;
		}
		private DataSets.GetUsersInRoleDataSet.RoleUserRow rowRoleUser;
		private int m_RecordCount;
		private int m_RoleId;
		private int m_UserId;
		private string scmdbuf;
		private string sWhereString;
		private bool m__UserNameIsNull;
		// Generated source code
		public MissingMappingAction MissingMappingAction
		{
			// The setter discards its value, so this property always reports Passthrough.
			get	{ return MissingMappingAction.Passthrough; }
			set	{}
		}
		// Generated source code
		public MissingSchemaAction MissingSchemaAction
		{
			get	{ return MissingSchemaAction.Ignore; }
			set	{}
		}
		// Generated source code
		public ITableMappingCollection TableMappings
		{
			get
			{
				// A new empty collection is returned on each read, so mappings added to it are not
				// kept.
				return new System.Data.Common.DataTableMappingCollection();
			}
		}
		/// <summary>
		/// Returns the tables of the given data set
		/// </summary>
		public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
		{
			// Copies the data set's existing tables into an array. schemaType is ignored and the
			// database is not queried.
			DataTable[] dataTables = new DataTable[dataSet.Tables.Count]; 
			dataSet.Tables.CopyTo(dataTables, 0);
			return dataTables;
		}

		/// <summary>
		/// Update is not supported
		/// </summary>
		public virtual int Update(DataSet dataSet)
		{
			throw new InvalidOperationException();
		}

		/// <summary>
		/// Returns the parameters of the procedure
		/// </summary>
		public virtual IDataParameter[] GetFillParameters()
		{
			// Parameters are created once through the OleDb provider factory and reused. Index 0
			// is RoleName and index 1 is UserName, and SetFillParameters and the parameterless
			// Fill overloads depend on that order.
			if (fillDataParameters == null)
			{
				System.Data.Common.DbProviderFactory Q = System.Data.Common.DbProviderFactories.GetFactory("System.Data.OleDb");
				System.Data.Common.DbParameter PRoleNa = Q.CreateParameter();
				PRoleNa.ParameterName = "RoleName";
				PRoleNa.DbType = DbType.AnsiString;
				System.Data.Common.DbParameter PUserNa = Q.CreateParameter();
				PUserNa.ParameterName = "UserName";
				PUserNa.DbType = DbType.AnsiString;

				fillDataParameters = new System.Data.Common.DbParameter[] {PRoleNa, PUserNa};
			}
			return fillDataParameters;
		}

		private System.Data.Common.DbParameter[] fillDataParameters;

	
		/// <summary>
		/// Sets the values of the parameters for Fill
		/// </summary>
		private void SetFillParameters(string roleName, string userName)
		{
			if (fillDataParameters == null)
			{
				GetFillParameters();
			}
			fillDataParameters[0].Value = roleName;
			fillDataParameters[1].Value = userName;
		}
		
		private string AV8RoleNam;
		private string AV9UserNam;
		/// <summary>
		/// Fills the given data set using the specified parameters
		/// </summary>
		public virtual int Fill(GetUsersInRoleDataSet dataSet, string roleName, string userName)
		{
			// The cache key is the method name, NoPaging, and the parameter names and values. It
			// does not include Order. On a hit the data set is filled from the cache and the
			// database is not touched.
			if(!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "Fill", FillMethod.NoPaging, new string[]{"RoleName",
"UserName"}, new object[]{roleName,
userName}))
			{
				// Initialize blanks AV8RoleNam and AV9UserNam, so it must run before they are
				// assigned below. It may also replace Transaction from the thread slot, which is
				// why the connection is taken afterwards.
				Initialize();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				// Generated source code
				GetUsersInRoleSet = dataSet;
				SetFillParameters(roleName, userName);
				// Generated source code
				AV8RoleNam = roleName;
				AV9UserNam = userName;
				orderString = GetOrderString(Order, true);
				reverseOrderString = GetOrderString(Order, false);
				try
				{
					// A maxRows of -1 never equals the fetched count, so every row after a start
					// of 0 is copied.
					executePrivate(0, -1);
					// The set is cached only after the query succeeds. An exception skips the Add,
					// but the finally block still runs Cleanup.
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "Fill", FillMethod.NoPaging, new string[]{"RoleName",
"UserName"}, new object[]{roleName,
userName}, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			// Returns 0 whatever the number of rows filled.
			return 0;
		}
		/// <summary>
		/// Fills the given data set with a maximum number of rows, starting from a given position using the specified parameters
		/// </summary>
		public virtual int FillPage(GetUsersInRoleDataSet dataSet, string roleName, string userName, int startRow, int maxRows)
		{
			// The paging cache key also includes startRow and maxRows, so each page is cached
			// separately.
			if(!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPage", FillMethod.Paging, new string[]{"RoleName",
"UserName"}, new object[]{roleName,
userName}, startRow, maxRows))
			{
				Initialize();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				// Generated source code
				GetUsersInRoleSet = dataSet;
				SetFillParameters(roleName, userName);
				// Generated source code
				AV8RoleNam = roleName;
				AV9UserNam = userName;
				orderString = GetOrderString(Order, true);
				reverseOrderString = GetOrderString(Order, false);
				try
				{
					executePrivate(startRow, maxRows);
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPage", FillMethod.Paging, new string[]{"RoleName",
"UserName"}, new object[]{roleName,
userName}, startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

		/// <summary>
		/// Returns the number of records returned by the last call to Fill. Valid only with .NET Framework 1.1
		/// </summary>
		public virtual int GetRecordCount (string roleName, string userName)
		{
			// Unlike Fill, this neither consults the cache nor calls Initialize. The current
			// Transaction value is used as is.
			try
			{
				SetFillParameters(roleName, userName);
				return GetInternalRecordCount(roleName, userName);
			}
			finally
			{
				Cleanup();
			}
		}
		private int GetInternalRecordCount(string roleName, string userName)
		{
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			// Preparing Fill Select 
			scmdbuf = "SELECT COUNT(*) FROM ((RoleUser T1 INNER JOIN Role T2 ON T2.RoleId = T1.RoleId) INNER JOIN User T3 ON T3.UserId = T1.UserId)";
			// Single quotes are doubled before splicing, so O'Neil becomes O''Neil inside the
			// literal.
			scmdbuf = scmdbuf + " WHERE (T2.RoleName = '" + Vallevan.Utils.StringUtil.StringReplace(roleName, "'", "''")  + "')";
			sWhereString = ""; 
			// An empty userName adds no user filter and counts every member of the role. A null
			// userName throws here.
			if (userName.Length != 0)
			{
				// Trailing spaces are trimmed, and the text is then passed to PadRight with 255
				// and "%", which fills it out with '%' wildcards so that LIKE matches names
				// starting with the given text.
				sWhereString = sWhereString + " and (T3.UserName like '" + (Vallevan.Utils.StringUtil.PadRight(Vallevan.Utils.StringUtil.RTrim(Vallevan.Utils.StringUtil.StringReplace(userName, "'", "''") ), 255, "%")) + "')";
			}
			scmdbuf = scmdbuf + sWhereString;
			scmdbuf += " FOR FETCH ONLY";
			cmRoleUserSelect1 = connDefault.GetNewCommand(scmdbuf, false);
			cmRoleUserSelect1.ErrorMask = cmRoleUserSelect1.ErrorMask | ErrorMask.Warning;
			RoleUserSelect1 = cmRoleUserSelect1.FetchData();
			// A NULL count is read as 0. The reader is used without a Read call, so FetchData
			// leaves it on the first row.
			m_RecordCount = RoleUserSelect1.IsDBNull(0)?0:RoleUserSelect1.GetInt32(0);
			RoleUserSelect1.Close();
			return m_RecordCount;
		}
		/// <summary>
		/// Fills the given data set using the parameters from a previous Fill. 
		/// </summary>
		public virtual int Fill(DataSet dataSet)
		{
			// A data set that is not the typed set is filled through a fresh typed set, which is
			// then merged into the caller's set.
			GetUsersInRoleSet = dataSet as GetUsersInRoleDataSet;
			if (this.GetUsersInRoleSet != null)
			{
				return Fill(GetUsersInRoleSet);
			}
			else
			{
				GetUsersInRoleSet = new GetUsersInRoleDataSet();
				Fill(GetUsersInRoleSet);
				dataSet.Merge(this.GetUsersInRoleSet);
				return 0;
			}
		}
		/// <summary>
		/// Fills the given data set with a maximum number of rows, starting from a given position using the parameters from a previous Fill. 
		/// </summary>
		public virtual int FillPage(DataSet dataSet, int startRow, int maxRows)
		{
			GetUsersInRoleSet = dataSet as GetUsersInRoleDataSet;
			if (this.GetUsersInRoleSet != null)
			{
				return FillPage(GetUsersInRoleSet, startRow, maxRows);
			}
			else
			{
				GetUsersInRoleSet = new GetUsersInRoleDataSet();
				FillPage(GetUsersInRoleSet, startRow, maxRows);
				dataSet.Merge(this.GetUsersInRoleSet);
				return 0;
			}
		}
		/// <summary>
		/// Fills the given data set using the parameters from a previous Fill. 
		/// </summary>
		public virtual int Fill(GetUsersInRoleDataSet dataSet)
		{
			// Replays the values stored by an earlier typed Fill or GetRecordCount. If neither has
			// created the parameters, ArgumentException is thrown.
			if(fillDataParameters != null)
			{
				Fill(dataSet, fillDataParameters[0].Value.ToString(),
				fillDataParameters[1].Value.ToString());
			}
			else
			{
				throw new ArgumentException();
			}
			
			return 0;
		}

		/// <summary>
		/// Fills the given data set with a maximum number of rows, starting from a given position using the parameters from a previous Fill. 
		/// </summary>
		public virtual int FillPage(GetUsersInRoleDataSet dataSet, int startRow, int maxRows)
		{
			if(fillDataParameters != null)
			{
				FillPage(dataSet, fillDataParameters[0].Value.ToString(),
				fillDataParameters[1].Value.ToString(),
				startRow, maxRows);
			}
			else
			{
				throw new ArgumentException();
			}
	    return 0;
		}
		/// <summary>
		/// Builds the same join and filters as the count query, plus the current order string. It
		/// then copies rows from the reader into the typed set.
		/// </summary>
		private void executePrivate(int startRow, int maxRows)
		{
			// Preparing Fill Select 
			scmdbuf = "SELECT T3.UserName, T1.RoleId, T1.UserId, T2.RoleName FROM ((RoleUser T1 INNER JOIN Role T2 ON T2.RoleId = T1.RoleId) INNER JOIN User T3 ON T3.UserId = T1.UserId)";
			scmdbuf = scmdbuf + " WHERE (T2.RoleName = '" + Vallevan.Utils.StringUtil.StringReplace(AV8RoleNam, "'", "''")  + "')";
			sWhereString = ""; 
			if (AV9UserNam.Length != 0)
			{
				sWhereString = sWhereString + " and (T3.UserName like '" + (Vallevan.Utils.StringUtil.PadRight(Vallevan.Utils.StringUtil.RTrim(Vallevan.Utils.StringUtil.StringReplace(AV9UserNam, "'", "''") ), 255, "%")) + "')";
			}
			scmdbuf = scmdbuf + sWhereString;
			if (orderString.TrimEnd(' ') != "".TrimEnd(' '))
			{
				scmdbuf += orderString;
			}
			scmdbuf += " FOR FETCH ONLY";
			cmRoleUserSelect2 = connDefault.GetNewCommand(scmdbuf, false);
			cmRoleUserSelect2.ErrorMask = cmRoleUserSelect2.ErrorMask | ErrorMask.Warning;
			RoleUserSelect2 = cmRoleUserSelect2.FetchData();
			// Skips startRow rows by reading past them. With startRow 2, two Read calls leave the
			// reader on the third row. If the rows run out first, nothing is copied.
			while (cmRoleUserSelect2.HasMoreRows && startRow > 0)
			{
				startRow--;
				cmRoleUserSelect2.HasMoreRows = RoleUserSelect2.Read();
			}

			int nRecordsFetched = 0;
			// maxRows 0 copies no rows, and -1 copies until the reader is exhausted.
			while (cmRoleUserSelect2.HasMoreRows && nRecordsFetched != maxRows)
			{
				m_UserName = dsDefault.Db.GetString(RoleUserSelect2, 0, ref m__UserNameIsNull);
				m_RoleId = dsDefault.Db.GetInt32(RoleUserSelect2, 1, ref m__RoleIdIsNull);
				m_UserId = dsDefault.Db.GetInt32(RoleUserSelect2, 2, ref m__UserIdIsNull);
				m_RoleName = dsDefault.Db.GetString(RoleUserSelect2, 3, ref m__RoleNameIsNull);
				m_RoleName = dsDefault.Db.GetString(RoleUserSelect2, 3, ref m__RoleNameIsNull);
				m_UserName = dsDefault.Db.GetString(RoleUserSelect2, 0, ref m__UserNameIsNull);
				// Only UserName is stored in the new row. The other columns are read into fields
				// but not copied.
				rowRoleUser = GetUsersInRoleSet.RoleUser.NewRoleUserRow();
				rowRoleUser["UserName"] = m__UserNameIsNull ? Convert.DBNull : (object) m_UserName;
				AddRowRoleuser();
				nRecordsFetched++;
				cmRoleUserSelect2.HasMoreRows = RoleUserSelect2.Read();
			}
			RoleUserSelect2.Close();
			// Disposes the DataStore here, and the caller's finally block calls Cleanup again
			// afterwards.
			Cleanup();
		}

		protected void Cleanup()
		{
			dsDefault.Dispose();
		}

		private void AddRowRoleuser()
		{
			GetUsersInRoleSet.RoleUser.AddRoleUserRow(rowRoleUser);
			// AcceptChanges marks the row Unchanged, so the filled set holds no pending inserts.
			rowRoleUser.AcceptChanges();
		}
		private void Init_order_Roleuser()
		{
			Order = new System.Collections.ArrayList();
		}

		/// <summary>
		/// Resets every per-query field to its default. The transaction is refreshed from the
		/// thread's named slot only when none is set or it still equals the previous slot value, so
		/// a caller-supplied transaction is kept.
		/// </summary>
		private void Initialize()
		{
			resourceManager = Vallevan.Utils.ResourceManager.Instance;
			resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", System.Reflection.Assembly.GetExecutingAssembly());
			AV8RoleNam = "";
			AV9UserNam = "";
			scmdbuf = "";
			sWhereString = "";
			m_RecordCount = 0;
			m__UserNameIsNull = false;
			m_UserName = "";
			m__RoleIdIsNull = false;
			m_RoleId = 0;
			m__UserIdIsNull = false;
			m_UserId = 0;
			m__RoleNameIsNull = false;
			m_RoleName = "";
			if(this.Transaction == null || this.Transaction == m_SlotTransaction)
			{
				Transaction = m_SlotTransaction = (IDbTransaction) System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
			}
		}
		private Vallevan.Data.DataStore dsDefault;
		private System.Resources.ResourceManager resourceManager;
		private System.Resources.ResourceManager resourceManagerTables;
		/// <summary>
		/// Uses the enum value as an index into attributeNames, so UserName (0) maps to
		/// "T3.UserName". The enum and the array must stay in the same order.
		/// </summary>
		public static string GetAttributeName(Attribute attribute)
		{
			return attributeNames[(int)attribute];
		}

		// Variable definition for Select
		private Vallevan.Data.ReadWriteConnection connDefault;
		private Vallevan.Data.ReadWriteCommand cmRoleUserSelect1;
		private System.Data.IDataReader RoleUserSelect1;
		private Vallevan.Data.ReadWriteCommand cmRoleUserSelect2;
		private System.Data.IDataReader RoleUserSelect2;
		private string m_UserName;
		private string m_RoleName;
		private bool m__RoleIdIsNull;
		private bool m__UserIdIsNull;
		private bool m__RoleNameIsNull;
		private static string[] attributeNames = 
		{
			 // UserName
			"T3.UserName"
		};
		public enum Attribute 
		{
			// UserName
			UserName
		}

		/// <summary>
		/// Creates an OrderAttribute
		/// </summary>
		/// <param name="orderAttributeName">
		/// The name of the attribute
		/// </param>
		/// <param name="orderAttributeAscending">
		/// Ascending or Descending ORDER BY
		/// </param>
		public class OrderAttribute
		{
			/// <summary>
			/// The column text is resolved once at construction, and GetOrderString later reads
			/// OrderAttributeString directly.
			/// </summary>
			public OrderAttribute(Attribute orderAttributeName, bool orderAttributeAscending)
			{
				OrderAttributeName = orderAttributeName;
				OrderAttributeAscending = orderAttributeAscending;
				OrderAttributeString = GetAttributeName(OrderAttributeName);
			}

            /// <summary>
            /// Without a direction argument, the attribute sorts ascending.
            /// </summary>
            public OrderAttribute(Attribute orderAttributeName)
			{
				OrderAttributeName = orderAttributeName;
                OrderAttributeAscending = true;
				OrderAttributeString = GetAttributeName(OrderAttributeName);
			}

            public Attribute OrderAttributeName;

            public bool OrderAttributeAscending;

			public string OrderAttributeString;
		}
	}
}
