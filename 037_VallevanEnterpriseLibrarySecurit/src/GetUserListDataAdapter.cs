/*
 * Reads user rows (id, full name, name and password bytes) from the DB2 table User, keeping rows
 * whose name and full name contain the given text, with an optional extra filter and an optional
 * sort list. GetUserListDataAdapter copies the rows into a GetUserListDataSet, either all of them
 * or one page. It first asks the library cache, keyed by method, filter, ascending sort text and
 * the two search values, and it stores what it reads from the database under the same key.
 * GetUserListDataReader runs the same query but returns a live IDataReader, which the caller must
 * release through Dispose or Close. Both classes take the transaction from the thread's named data
 * slot unless the caller has set a different one.
 */
using System;
using Vallevan.Data;
using Vallevan.Utils;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Threading;
using System.Reflection;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2 {
	/// <summary>
	/// Read-only adapter: it implements the fill side of IDataAdapter, and its mapping, schema and
	/// update members are fixed or refuse work. Its fill methods keep per-call state in fields, so
	/// an instance should not run two fills at the same time.
	/// </summary>
	public class GetUserListDataAdapter: IDataAdapter, IGetUserListDataAdapter {
			GetUserListDataSet GetUserListSet;
			IDbTransaction daCurrentTransaction;
			IDbTransaction m_SlotTransaction;
			string filterCondition;
			string filterString;
			string filterStringCond;
			string orderString;
			string reverseOrderString;
			/// <summary>
			/// Holds OrderAttribute items. The adapter rebuilds its ORDER BY text from this list at
			/// every Fill or FillPage, so changes made after construction take effect on the next
			/// call.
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
			ArrayList orderArray;
			/// <summary>
			/// Builds an ORDER BY clause from the list, or an empty string for an empty list. An
			/// item gets DESC when its own direction differs from AscendingOrder, so passing false
			/// reverses every item. For example, [UserName ascending, UserId descending] with true
			/// gives " ORDER BY  TM1.UserName,  TM1.UserId DESC", and with false gives " ORDER BY
			/// TM1.UserName DESC,  TM1.UserId".
			/// </summary>
			public static string GetOrderString(ArrayList ListOrder, bool AscendingOrder)
			{
				string order = "";
				string addOrderChars = "";
				if (ListOrder.Count > 0)
				{
					addOrderChars = " ORDER BY ";
				}

				foreach (OrderAttribute orderAttr in ListOrder)
				{
					if (orderAttr.OrderAttributeAscending == AscendingOrder)
					{
						order += addOrderChars + " " + orderAttr.OrderAttributeString;
					}		
					else
					{
						order += addOrderChars + " " + orderAttr.OrderAttributeString + " DESC";
					}		
					addOrderChars = ", ";
				}
				return order;
			}
			DbParameter[] fillDataParameters;
			GetUserListDataSet.UserRow rowUser;
			int m_RecordCount;
		int m_UserId;
		string scmdbuf;
		string m_WhereString;
	
		string sWhereSep;
		string dktmp_char1;
		string dktmp_char2;
		string dktmp_char3;
		bool m__UserIdIsNull;
		bool m__UserFullNameIsNull;
		bool m__UserNameIsNull;
		bool m__UserPasswordIsNull;
		string AV8UserNam;
		string AV9UserFul;
		string lV8UserNam;
		string m_UserFullName;
		string m_UserName;
		byte[] m_UserPassword;
		DataStore dsDefault;
		System.Resources.ResourceManager resourceManager;
		System.Resources.ResourceManager resourceManagerTables;
		ReadWriteConnection connDefault;
		ReadWriteCommand cmUserSelect1;
		IDataReader UserSelect1;
		ReadWriteCommand cmUserSelect2;
		IDataReader UserSelect2;
		/// <summary>
		/// Indexed by the Attribute enum value, so this array must keep the same order as the enum
		/// members.
		/// </summary>
		static string[] attributeNames = new string[4]{"TM1.UserId",
		"TM1.UserFullName",
		"TM1.UserPassword",
		"TM1.UserName"};
		public enum Attribute
		{
			UserId,
			UserFullName,
			UserPassword,
			UserName
		}
		public static string GetAttributeName(Attribute attribute)
		{
			return attributeNames[(int) attribute];
		}
		/// <summary>
		/// One sort key: the enum member, its direction, and the qualified column name looked up
		/// from attributeNames when it is constructed.
		/// </summary>
		public class OrderAttribute
		{
			public Attribute OrderAttributeName;
			public bool OrderAttributeAscending;
			public string OrderAttributeString;
							
			public OrderAttribute(Attribute orderAttributeName, bool orderAttributeAscending)
			{
				OrderAttributeName = orderAttributeName;
				OrderAttributeAscending = orderAttributeAscending;
				OrderAttributeString = attributeNames[(int)OrderAttributeName];
			}
			/// <summary>
			/// Same as the two-argument constructor with ascending order.
			/// </summary>
			public OrderAttribute(Attribute orderAttributeName)
			{
				OrderAttributeName = orderAttributeName;
				OrderAttributeAscending = true;
				OrderAttributeString = attributeNames[(int)OrderAttributeName];
			}
		}
		/// <summary>
		/// Creates the DB2 data store bound to the configured connection string and transaction
		/// slot, and starts with an empty sort list, so both order strings are empty.
		/// </summary>
		public GetUserListDataAdapter ()
		{
			dsDefault = new DataStore(new Db2Handler(), "IBM.Data.DB2", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
			Init_order_User();
			orderString = GetOrderString(Order, true);
			reverseOrderString = GetOrderString(Order, false);
		}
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
		/// Fixed value; the setter ignores what it is given.
		/// </summary>
		public MissingMappingAction MissingMappingAction
		{
			get	{return MissingMappingAction.Passthrough;}
			set	{}
		}
		public MissingSchemaAction MissingSchemaAction
		{
			get	{return System.Data.MissingSchemaAction.Ignore;}
			set	{}
		}
		/// <summary>
		/// Returns a new empty collection on each read, so mappings added to it are not kept.
		/// </summary>
		public ITableMappingCollection TableMappings
		{
			get
			{
				ITableMappingCollection ret = new DataTableMappingCollection();
				return ret;
			}
		}
		/// <summary>
		/// Returns the tables already in the data set and leaves the schema unchanged.
		/// </summary>
		public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
		{
			DataTable[] oDataTables = new DataTable[dataSet.Tables.Count];
			dataSet.Tables.CopyTo(oDataTables, 0);
			return oDataTables;
		}
		/// <summary>
		/// Updates are not supported; any call throws.
		/// </summary>
		public virtual int Update(DataSet dataSet)
		{
			throw new InvalidOperationException();
		}
		/// <summary>
		/// Creates the two DB2 parameters on first use and returns the same array afterwards. Index
		/// 0 is the user name and index 1 is the full name, and SetFillParameters and the
		/// parameterless Fill overloads rely on that order.
		/// </summary>
		public virtual IDataParameter[] GetFillParameters()
		{
			if(fillDataParameters == null)
			{
				{
				DbProviderFactory factory = DbProviderFactories.GetFactory("IBM.Data.DB2");
					DbParameter parUserName = factory.CreateParameter();
					parUserName.ParameterName = "UserName";
					parUserName.DbType = DbType.AnsiString;
					DbParameter parUserFullName = factory.CreateParameter();
					parUserFullName.ParameterName = "UserFullName";
					parUserFullName.DbType = DbType.AnsiString;
					fillDataParameters = new DbParameter[2] {parUserName, parUserFullName	};
				}
			}
			return fillDataParameters;
		}
		void SetFillParameters(string userName, string userFullName)
		{
			if(fillDataParameters == null)
			{
				GetFillParameters();
			}
			fillDataParameters[0].Value = userName;
			fillDataParameters[1].Value = userFullName;
		}
		/// <summary>
		/// A cache hit fills dataSet without touching the database. The cache key includes the raw
		/// filter condition and the ascending order text, so different filters or sorts never share
		/// an entry. This overload returns 0 whether the rows came from the cache or from the
		/// database.
		/// </summary>
		public virtual int Fill(Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetUserListDataSet dataSet, string userName, string userFullName)
		{
			Vallevan.Caching.Cache cache = EnterpriseLibrary.Instance.GetCache();
			if (!cache.Retrieve(dataSet, "Fill" + filterCondition + GetOrderString(Order, true), Vallevan.Caching.FillMethod.Fill, new string[2] {"UserName", "UserFullName"}, new object[2] {userName, userFullName}))
			{
				// Resets the per-call fields and picks up the ambient transaction before the
				// connection is taken, so the connection joins that transaction.
				Initialize();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				GetUserListSet = dataSet;
				SetFillParameters (userName, userFullName);
				AV8UserNam = userName;
				AV9UserFul = userFullName;
				orderString = GetOrderString(Order, true);
				reverseOrderString = GetOrderString(Order, false);
				try
				{
					// startRow 0 with maxRows -1 selects the unpaged query and reads every row.
					executePrivate(0, -1);
				cache = EnterpriseLibrary.Instance.GetCache();
				// Reached only if the query succeeded, so a failed read adds nothing to the cache.
				// The finally below disposes the data store in either case.
				cache.Add(dataSet, "Fill" + filterCondition + GetOrderString(Order, true), Vallevan.Caching.FillMethod.Fill, new string[2] {"UserName", "UserFullName"}, new object[2] {userName, userFullName}, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}
		public virtual int FillPage(Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetUserListDataSet dataSet, string userName, string userFullName, int startRow, int maxRows)
		{
			Vallevan.Caching.Cache cache = EnterpriseLibrary.Instance.GetCache();
			// Page bounds go into the cache lookup, so each page of the same search is cached
			// separately.
			if (!cache.Retrieve(dataSet, "FillPage" + filterCondition + GetOrderString(Order, true), Vallevan.Caching.FillMethod.FillPage, new string[2] {"UserName", "UserFullName"}, new object[2] {userName, userFullName}, startRow, maxRows))
			{
				Initialize();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				GetUserListSet = dataSet;
				SetFillParameters (userName, userFullName);
				AV8UserNam = userName;
				AV9UserFul = userFullName;
				orderString = GetOrderString(Order, true);
				reverseOrderString = GetOrderString(Order, false);
				try
				{
					executePrivate(startRow, maxRows);
				cache = EnterpriseLibrary.Instance.GetCache();
				cache.Add(dataSet, "FillPage" + filterCondition + GetOrderString(Order, true), Vallevan.Caching.FillMethod.FillPage, new string[2] {"UserName", "UserFullName"}, new object[2] {userName, userFullName}, startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}
		/// <summary>
		/// Counts matching rows straight from the database, without the cache and without ordering.
		/// It also stores the values as the fill parameters for later parameterless fills.
		/// </summary>
		public virtual int GetRecordCount(string userName, string userFullName)
		{
			try
			{
				SetFillParameters (userName, userFullName);
				return GetInternalRecordCount(userName, userFullName);
			}
			finally
			{
				Cleanup();
			}
		}
		int GetInternalRecordCount(string userName, string userFullName)
		{
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			// Uses the same filter and match conditions as executePrivate, so the count agrees
			// with the rows a full Fill returns.
			string filterStringCond = " WHERE " + filterString + "  (TM1.UserName like '%' CONCAT ?) AND (TM1.UserFullName like '%' CONCAT ?)";
			scmdbuf = "SELECT COUNT(*) FROM User TM1" + filterStringCond + "   FOR FETCH ONLY";
			cmUserSelect1 = connDefault.GetNewCommand(scmdbuf, false);
				if (cmUserSelect1.IDbCommand.Parameters.Count == 0) 
				{
					cmUserSelect1.IDbCommand.Parameters.Add (dsDefault.GetDbParameter("UserName", System.Data.DbType.AnsiString, 255));
					cmUserSelect1.IDbCommand.Parameters.Add (dsDefault.GetDbParameter("UserFullName", System.Data.DbType.AnsiString, 255));
				
				}
			// The SQL puts '%' in front and this value, padded with '%', follows it, so the name
			// matches anywhere in the column. For example, "ann  " is trimmed to "ann" and matches
			// "joanna".
			lV8UserNam = StringUtil.PadRight(StringUtil.RTrim(userName), 255, "%");
			cmUserSelect1.SetParameter (0, lV8UserNam);
			cmUserSelect1.SetParameter (1, StringUtil.RTrim(userFullName) + "%");
			cmUserSelect1.ErrorMask |= ErrorMask.FatalError;
			UserSelect1 = cmUserSelect1.FetchData();
			// A NULL count is read as 0.
			m_RecordCount = (UserSelect1.IsDBNull(0) ? 0 : UserSelect1.GetInt32(0));

			UserSelect1.Close();
			return m_RecordCount;
		}
		/// <summary>
		/// An untyped set is filled through a temporary typed set and then merged. Both paths use
		/// the stored fill parameters, so those must have been set beforehand.
		/// </summary>
		public virtual int Fill(DataSet dataSet)
		{
		GetUserListSet = dataSet as GetUserListDataSet;
				if(GetUserListSet != null)
					return Fill(GetUserListSet);
				GetUserListSet = new GetUserListDataSet();
				Fill(GetUserListSet);
				dataSet.Merge(GetUserListSet);
				return 0;
		}
		public virtual int FillPage(DataSet dataSet, int startRow, int maxRows)
		{
		GetUserListSet = dataSet as GetUserListDataSet;
				if(GetUserListSet != null)
					return FillPage(GetUserListSet, startRow, maxRows);
				GetUserListSet = new GetUserListDataSet();
				FillPage(GetUserListSet, startRow, maxRows);
				dataSet.Merge(GetUserListSet);
				return 0;
		}
		/// <summary>
		/// Reuses the values last stored in the fill parameters. If the parameters were never
		/// created it throws ArgumentException.
		/// </summary>
		public virtual int Fill(Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetUserListDataSet dataSet)
		{
			if (fillDataParameters != null)
			{
				Fill(dataSet, fillDataParameters[0].Value.ToString(), fillDataParameters[1].Value.ToString());
			}
			else
			{
				throw new ArgumentException();

			}
			return 0;
		}
		public virtual int FillPage(Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetUserListDataSet dataSet, int startRow, int maxRows)
		{
			if (fillDataParameters != null)
			{
				FillPage(dataSet, fillDataParameters[0].Value.ToString(), fillDataParameters[1].Value.ToString(), startRow, maxRows);
			}
			else
			{
				throw new ArgumentException();
			}
			return 0;
		}
		/// <summary>
		/// Builds one of three query forms, binds the search values saved by Fill or FillPage, and
		/// copies rows into GetUserListSet. maxRows -1 means no limit.
		/// </summary>
		void executePrivate(int startRow, int maxRows)
		{
			m_WhereString = " WHERE " + filterString + "  (TM1.UserName like '%' CONCAT ?) AND (TM1.UserFullName like '%' CONCAT ?)";
			int i;
			if (maxRows >= 0)
			{
				// The first page needs only FETCH FIRST. A later page numbers the rows with
				// rownumber() in the chosen order and keeps a range. For example, startRow 20 with
				// maxRows 10 keeps DK_PAGENUM 21 through 30.
				if (startRow == 0)
				{
				scmdbuf = "SELECT   TM1.UserId, TM1.UserFullName, TM1.UserName, TM1.UserPassword FROM User TM1" + m_WhereString+  orderString +" FETCH FIRST "+maxRows.ToString()+" ROWS ONLY";
				}
				else
				{
					if(m_WhereString.TrimEnd(' ') == "")
					{
						sWhereSep = " WHERE ";
					}
					else 
					{
						sWhereSep = " AND ";
					}
					scmdbuf = " SELECT * FROM (" +

					" SELECT  TM1.UserId, TM1.UserFullName, TM1.UserName, TM1.UserPassword, rownumber() OVER " +
					" ( " +
					(string.IsNullOrEmpty(orderString) ? " ORDER BY TM1.UserId " : orderString) +
					" ) AS DK_PAGENUM " +
					" FROM User TM1 "+
					m_WhereString+					" ) AS DK_PAGE WHERE DK_PAGENUM BETWEEN "+(startRow+1).ToString()+" AND "+(startRow+maxRows).ToString();
				}
			}
			else
			{
				scmdbuf = "SELECT TM1.UserId, TM1.UserFullName, TM1.UserName, TM1.UserPassword FROM User TM1" + m_WhereString+  orderString +"  FOR FETCH ONLY";}
			cmUserSelect2 = connDefault.GetNewCommand(scmdbuf, false);
				// Parameters are added only when the command comes back without any, so a reused
				// command is not bound twice.
				if (cmUserSelect2.IDbCommand.Parameters.Count == 0) 
				{
					cmUserSelect2.IDbCommand.Parameters.Add (dsDefault.GetDbParameter("UserName", System.Data.DbType.AnsiString, 255));
					cmUserSelect2.IDbCommand.Parameters.Add (dsDefault.GetDbParameter("UserFullName", System.Data.DbType.AnsiString, 255));
				
				}
			lV8UserNam = StringUtil.PadRight(StringUtil.RTrim(AV8UserNam), 255, "%");
			cmUserSelect2.SetParameter (0, lV8UserNam);
			cmUserSelect2.SetParameter (1, StringUtil.RTrim(AV9UserFul) + "%");
			cmUserSelect2.ErrorMask |= ErrorMask.FatalError;
			UserSelect2 = cmUserSelect2.FetchData();
			i = 0;
			// Reads the current row and then advances. With maxRows -1, i never equals maxRows, so
			// only the end of the data stops the loop.
			while (cmUserSelect2.HasMoreRows && i != maxRows)
			{
				
				// Column indexes 0 to 3 follow the SELECT list: id, full name, name, password. The
				// IsNull flags set here turn into DBNull values in the row.
				m_UserId = dsDefault.Db.GetInt32(UserSelect2, 0, ref m__UserIdIsNull);

				m_UserFullName = dsDefault.Db.GetStringNE(UserSelect2, 1, ref m__UserFullNameIsNull);
				m_UserName = dsDefault.Db.GetString(UserSelect2, 2, ref m__UserNameIsNull);
				m_UserPassword = dsDefault.Db.GetBinary(UserSelect2, 3, ref m__UserPasswordIsNull);
				rowUser = GetUserListSet.User.NewUserRow();				rowUser["UserId"] = m__UserIdIsNull?System.Convert.DBNull:(object)m_UserId;
				rowUser["UserFullName"] = m__UserFullNameIsNull?System.Convert.DBNull:(object)m_UserFullName;
				rowUser["UserPassword"] = m__UserPasswordIsNull?System.Convert.DBNull:(object)m_UserPassword;
				rowUser["UserName"] = m__UserNameIsNull?System.Convert.DBNull:(object)m_UserName;
				AddRowUser();
				i = i+1;
				cmUserSelect2.HasMoreRows = UserSelect2.Read();
			}
			UserSelect2.Close();
			Cleanup();
		}
		/// <summary>
		/// Disposes the data store. Fill and FillPage call it in finally blocks, so it runs even
		/// when the query throws.
		/// </summary>
		protected void Cleanup()
		{
			dsDefault.Dispose();
		}
	
	

		/// <summary>
		/// AcceptChanges marks the new row as unchanged, so the filled set does not report it as a
		/// pending insert.
		/// </summary>
		void AddRowUser()
		{
			GetUserListSet.User.AddUserRow(rowUser);
			rowUser.AcceptChanges();
		}
		/// <summary>
		/// Keeps the raw condition, which is used in cache keys, and the fragment built from it,
		/// which is placed straight after WHERE and before the name and full-name conditions.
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
				filterString = QueryHelper.AddFilterString(filterCondition);
			}
		}

		void Init_order_User()
		{
			Order = new ArrayList();
		}


		/// <summary>
		/// Clears the scratch fields left by a previous call. The slot transaction replaces
		/// Transaction only when none is set or when it still holds the value last taken from the
		/// slot, so a transaction set by the caller is kept.
		/// </summary>
		void Initialize()
		{
			resourceManager = Vallevan.Utils.ResourceManager.Instance;
			resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", System.Reflection.Assembly.GetExecutingAssembly());
			AV8UserNam = "";
			AV9UserFul = "";
			scmdbuf = "";
			m_WhereString = "";
			lV8UserNam = "";
			m_RecordCount = 0;
			sWhereSep = "";
			dktmp_char1 = "";
			dktmp_char2 = "";
			dktmp_char3 = "";
			m__UserIdIsNull = false;
			m_UserId = 0;
			m__UserFullNameIsNull = false;
			m_UserFullName = "";
			m__UserNameIsNull = false;
			m_UserName = "";
			m__UserPasswordIsNull = false;
			m_UserPassword = new byte[] {};
			if (Transaction == null || Transaction == m_SlotTransaction)
				Transaction = m_SlotTransaction = (IDbTransaction)Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
		}

	}

	/// <summary>
	/// Opens a forward-only reader over the same user query. The object owns the reader, the
	/// connection and the data store until Dispose or Close.
	/// </summary>
	public class GetUserListDataReader: IDisposable
	{
		IDbTransaction daCurrentTransaction;
		IDbTransaction m_SlotTransaction;
		string filterCondition;
		string filterString;
		string filterStringCond;
		string orderString;
		string reverseOrderString;
		/// <summary>
		/// Read by Open through init_reader, so changes made before Open decide the sort.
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
		ArrayList orderArray;
		public static string GetOrderString(ArrayList ListOrder, bool AscendingOrder)
		{
			string order = "";
			string addOrderChars = "";
			if (ListOrder.Count > 0)
			{
				addOrderChars = " ORDER BY ";
			}

			foreach (OrderAttribute orderAttr in ListOrder)
			{
				if (orderAttr.OrderAttributeAscending == AscendingOrder)
				{
					order += addOrderChars + " " + orderAttr.OrderAttributeString;
				}		
				else
				{
					order += addOrderChars + " " + orderAttr.OrderAttributeString + " DESC";
				}		
				addOrderChars = ", ";
			}
			return order;
		}
		/// <summary>
		/// Runs at every Open. It creates a new data store and clears m_Disposed, so a disposed
		/// instance can be opened again.
		/// </summary>
		void init_reader()
		{
			Initialize();
			orderString = GetOrderString(Order, true);
			reverseOrderString = GetOrderString(Order, false);
			dsDefault = new DataStore(new Db2Handler(), "IBM.Data.DB2", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
			m_Disposed = false;
			m_Closed = true;
		}
		string scmdbuf;
		string m_WhereString;
		bool m_Disposed;
		bool m_Closed;
		string lV8UserNam;
		DataStore dsDefault;
		ReadWriteConnection connDefault;
		ReadWriteCommand cmUserSelect3;
		IDataReader UserSelect3;
		/// <summary>
		/// Indexed by the Attribute enum value, so this array must keep the same order as the enum
		/// members.
		/// </summary>
		static string[] attributeNames = new string[4]{"TM1.UserId",
		"TM1.UserFullName",
		"TM1.UserPassword",
		"TM1.UserName"};
		public enum Attribute
		{
			UserId,
			UserFullName,
			UserPassword,
			UserName
		}
		public static string GetAttributeName(Attribute attribute)
		{
			return attributeNames[(int) attribute];
		}
		public class OrderAttribute
		{
			public Attribute OrderAttributeName;
			public bool OrderAttributeAscending;
			public string OrderAttributeString;
							
			public OrderAttribute(Attribute orderAttributeName, bool orderAttributeAscending)
			{
				OrderAttributeName = orderAttributeName;
				OrderAttributeAscending = orderAttributeAscending;
				OrderAttributeString = attributeNames[(int)OrderAttributeName];
			}
			public OrderAttribute(Attribute orderAttributeName)
			{
				OrderAttributeName = orderAttributeName;
				OrderAttributeAscending = true;
				OrderAttributeString = attributeNames[(int)OrderAttributeName];
			}
		}
		public GetUserListDataReader ()
		{
			Init_order_User();
			orderString = GetOrderString(Order, true);
			reverseOrderString = GetOrderString(Order, false);
		}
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
		/// The returned reader stays valid until this object is disposed or closed. The name
		/// matches anywhere in the column, as in the adapter's count query.
		/// </summary>
		public IDataReader Open(string userName, string userFullName)
		{
			init_reader();

			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			m_WhereString = " WHERE " + filterString + "  (TM1.UserName like '%' CONCAT ?) AND (TM1.UserFullName like '%' CONCAT ?)";
			scmdbuf = "SELECT TM1.UserId, TM1.UserFullName, TM1.UserName, TM1.UserPassword FROM User TM1" + m_WhereString + " "+ orderString +"   FOR FETCH ONLY";
			cmUserSelect3 = connDefault.GetNewCommand(scmdbuf, false);
				if (cmUserSelect3.IDbCommand.Parameters.Count == 0) 
				{
					cmUserSelect3.IDbCommand.Parameters.Add (dsDefault.GetDbParameter("UserName", System.Data.DbType.AnsiString, 255));
					cmUserSelect3.IDbCommand.Parameters.Add (dsDefault.GetDbParameter("UserFullName", System.Data.DbType.AnsiString, 255));
				
				}
			lV8UserNam = StringUtil.PadRight(StringUtil.RTrim(userName), 255, "%");
			cmUserSelect3.SetParameter (0, lV8UserNam);
			cmUserSelect3.SetParameter (1, StringUtil.RTrim(userFullName) + "%");
			cmUserSelect3.ErrorMask |= ErrorMask.FatalError;
			// Configuration.ReaderCommandBehavior is used only when no transaction is attached;
			// with a transaction the default behavior is used.
			if (daCurrentTransaction == null)
				UserSelect3 = cmUserSelect3.ExecuteReader(Configuration.ReaderCommandBehavior);
			else
				UserSelect3 = cmUserSelect3.ExecuteReader (CommandBehavior.Default);
			return UserSelect3;
		}
		/// <summary>
		/// Closes the reader, then the connection, then the data store. Each step sits in its own
		/// finally, so later steps still run if an earlier one throws. m_Disposed makes repeat
		/// calls do nothing.
		/// </summary>
		public void Dispose()
		{
			if (!m_Disposed)
			{
				m_Disposed = true;
				try
				{
					if (UserSelect3 != null)
						UserSelect3.Close();
				}
				finally
				{
					try 
					{
						if (connDefault != null)
							connDefault.Close();
					}
					finally
					{
						Cleanup();
					}
				}
			}
		}

		/// <summary>
		/// Same as Dispose.
		/// </summary>
		public void Close ()
		{
			Dispose();
		}
		public string Filter
		{
			get
			{
				return filterCondition;
			}
			set
			{
				filterCondition = value;
				filterString = QueryHelper.AddFilterString(filterCondition);
			}
		}

		void Init_order_User()
		{
			Order = new ArrayList();
		}

		/// <summary>
		/// Checks for null because Dispose may run before Open has created a data store.
		/// </summary>
		protected void Cleanup()
		{
			if (dsDefault != null)
				dsDefault.Dispose();
		}
	

	/// <summary>
	/// Resets the state flags and query text for a new Open. The transaction rule is the same as in
	/// the adapter: a caller-set transaction is kept, otherwise the value comes from the thread's
	/// named slot.
	/// </summary>
	void Initialize()
	{
		m_Disposed = false;
		m_Closed = false;
		scmdbuf = "";
		m_WhereString = "";
			lV8UserNam = "";
			if (Transaction == null || Transaction == m_SlotTransaction)
				Transaction = m_SlotTransaction = (IDbTransaction)Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
	}

	}
}
