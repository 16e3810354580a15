/*
 * Loads users from the SQL Server [User] table whose UserLastActivityDate is at or after a given
 * date into a GetOnlineUsersDataSet, with an optional Filter, an Order and optional paging. The
 * Fill and FillPage overloads that take a date first ask the library cache for a result keyed by
 * the date, the filter string and the ascending order string. On a miss they reset per-call state
 * with Initialize, open a connection, run executePrivate and then add the result to the cache.
 * Filter and Order are built into both the SQL text and the cache key, so set them before filling.
 * The overloads without a date reuse the date stored by an earlier dated call.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;
using Vallevan.Caching;
using Vallevan.Data;
using Vallevan.EnterpriseLibrary.Security;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets; 
using Vallevan.EnterpriseLibrary.Security.Database;
using Vallevan.EnterpriseLibrary.Security.Database.DataAdapters;
using Vallevan.Utils;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.SqlServer
{
	public class GetOnlineUsersDataAdapter : IDataAdapter, IGetOnlineUsersDataAdapter
	{
		private GetOnlineUsersDataSet GetOnlineUsersSet;
		private IDbTransaction daCurrentTransaction;
		private IDbTransaction m_SlotTransaction;
		private string filterCondition;
		private string filterString;
		private string filterStringCond;
		private string orderString;
		private string reverseOrderString;
		private ArrayList orderArray;
		private DbParameter[] fillDataParameters;
		private GetOnlineUsersDataSet.UserRow rowUser;
		private int m_RecordCount;
		private int m_TopRowCount;
		private int m_UserId;
		private string scmdbuf;
		private string m_WhereString;
		private string sWhereSep;
		private DateTime AV8UserLas;
		private DateTime m_UserLastActivityDate;
		private bool m__UserIdIsNull;
		private bool m__UserNameIsNull;
		private bool m__UserLastActivityDateIsNull;
		private string m_UserName;
		private DataStore dsDefault;
		private System.Resources.ResourceManager resourceManager;
		private System.Resources.ResourceManager resourceManagerTables;
		private ReadWriteConnection connDefault;
		private ReadWriteCommand cmUserSelect1;
		private IDataReader UserSelect1;
		private ReadWriteCommand cmUserSelect2;
		private IDataReader UserSelect2;
		/// <summary>
		/// Indexed by (int)Attribute, so the entries must stay in enum order: UserId is 0 and maps
		/// to "TM1.[UserId]", UserName is 1 and maps to "TM1.[UserName]".
		/// </summary>
		private static string[] attributeNames = new string [] {"TM1.[UserId]","TM1.[UserName]"} ;

		/// <summary>
		/// Order starts as an empty list, so both order strings are "" until attributes are added
		/// to Order.
		/// </summary>
		public GetOnlineUsersDataAdapter ()
		{
			dsDefault = new DataStore(new SqlServer2005Handler(), "System.Data.SqlClient", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
			Init_order_User();
			orderString = GetOrderString(Order, true);
			reverseOrderString = GetOrderString(Order, false);
		}

		public IDbTransaction Transaction
		{
			get { return daCurrentTransaction; }
			set { daCurrentTransaction = value; }
		}

		public enum Attribute
		{
			UserId,
			UserName
		}

		/// <summary>
		/// Pairs an attribute with a direction and looks up its SQL column text once, at
		/// construction; the one-argument constructor means ascending.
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
				OrderAttributeString = GetOnlineUsersDataAdapter.attributeNames[(int)OrderAttributeName];
			}
			public OrderAttribute(Attribute orderAttributeName)
			{
				OrderAttributeName = orderAttributeName;
				OrderAttributeAscending = true;
				OrderAttributeString = GetOnlineUsersDataAdapter.attributeNames[(int)OrderAttributeName];
			}
		}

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

		/// <summary>
		/// When AscendingOrder is false every direction is flipped, which gives the reverse order.
		/// Example: [UserName ascending, UserId descending] gives " ORDER BY  TM1.[UserName],
		/// TM1.[UserId] DESC" for true and " ORDER BY  TM1.[UserName] DESC,  TM1.[UserId]" for
		/// false. An empty list gives "".
		/// </summary>
		public static string GetOrderString(ArrayList ListOrder, bool AscendingOrder)
		{
			string sOrderString = "";
			string sOrderSep = "";
			if (ListOrder.Count > 0)
				sOrderSep = " ORDER BY ";
			foreach (GetOnlineUsersDataAdapter.OrderAttribute oAttribute in ListOrder)
			{
				if (oAttribute.OrderAttributeAscending == AscendingOrder)
					sOrderString = sOrderString + sOrderSep + " " + oAttribute.OrderAttributeString;
				else
					sOrderString = sOrderString + sOrderSep + " " + oAttribute.OrderAttributeString + " DESC";
				sOrderSep = ", ";
			}
			return sOrderString;
		}

		public MissingMappingAction MissingMappingAction
		{
			get { return MissingMappingAction.Passthrough; }
			// The setter ignores its value, so this property always reads Passthrough;
			// MissingSchemaAction below likewise always reads Ignore.
			set { }
		}

		public MissingSchemaAction MissingSchemaAction
		{
			get { return MissingSchemaAction.Ignore; }
			set { }
		}

		public ITableMappingCollection TableMappings
		{
			// A new empty collection is returned on each read, so mappings added to it are not
			// kept.
			get { return new DataTableMappingCollection(); }
		}

		/// <summary>
		/// Returns the data set's existing tables unchanged; schemaType is not used.
		/// </summary>
		public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
		{
		  DataTable[] retVal=new DataTable[dataSet.Tables.Count];
		  dataSet.Tables.CopyTo(retVal,0);
		  return retVal;
		}

		public virtual int Update(DataSet dataSet)
		{
		  throw new InvalidOperationException();
		}

		/// <summary>
		/// Builds a single DateTime parameter once and returns that same array afterwards;
		/// SetFillParameters writes the date into its Value.
		/// </summary>
		public virtual IDataParameter[] GetFillParameters()
		{
		  if(fillDataParameters==null)
		  {
		    // Create and initialize fill parameters
		    DbProviderFactory instance=DbProviderFactories.GetFactory("System.Data.SqlClient");
		    DbParameter parameter0;

			parameter0=instance.CreateParameter();
			parameter0.ParameterName="UserLastActivityDate";
			parameter0.DbType=DbType.DateTime;
			fillDataParameters=new DbParameter[]{parameter0};
		  }
		  return fillDataParameters;
		}

		private void SetFillParameters(DateTime userLastActivityDate)
		{
		  // Every call stores the date, and Fill(dataSet) without a date reuses the last one.
		  if (fillDataParameters == null)
		  {
		  	this.GetFillParameters();
		  }
		  fillDataParameters[0].Value = userLastActivityDate;
		}

		/// <summary>
		/// Returns 0 whether the rows came from the cache or the database.
		/// </summary>
		public virtual int Fill(GetOnlineUsersDataSet dataSet, DateTime userLastActivityDate)
		{
			// A cache hit for the same date, Filter and Order leaves the data set as the cache filled
			// it and skips the database entirely.
			if(!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "Fill", FillMethod.WithParameters, new string [] {"UserLastActivityDate", "Filter", "Order"},new object [] {userLastActivityDate, filterString ?? "", GetOrderString(Order, true)}))
			{
				Initialize();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				GetOnlineUsersSet = dataSet;
				SetFillParameters(userLastActivityDate);
				// The cache key below uses the raw date, while the query gets this
				// millisecond-free copy.
				AV8UserLas = DateTimeUtil.ResetMilliseconds(userLastActivityDate);
				// Rebuilt here because Order may have changed since the constructor built these
				// strings.
				orderString = GetOrderString(Order, true);
				reverseOrderString = GetOrderString(Order, false);
				try
				{
					executePrivate(0,-1);
					// Caching happens only after executePrivate returns, so a failed query leaves
					// nothing cached; the finally still disposes the data store, which covers the
					// early return in executePrivate that skips its own Cleanup.
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "Fill", FillMethod.WithParameters, new string [] {"UserLastActivityDate", "Filter", "Order"},new object [] {userLastActivityDate, filterString ?? "", orderString}, Configuration.Cache.PrettyOften);
				}
				finally
				{
				  Cleanup();
				}
			}
			return 0;
		}

		/// <summary>
		/// Same flow as the dated Fill, but startRow and maxRows go into both the cache key and
		/// executePrivate.
		/// </summary>
		public virtual int FillPage(GetOnlineUsersDataSet dataSet, DateTime userLastActivityDate, int startRow,int maxRows)
		{
			if(!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPage", FillMethod.Page, new string [] {"UserLastActivityDate", "Filter", "Order"},new object [] {userLastActivityDate, filterString ?? "", GetOrderString(Order, true)}, startRow, maxRows))
			{
				Initialize();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				GetOnlineUsersSet = dataSet;
				SetFillParameters(userLastActivityDate);
				AV8UserLas = DateTimeUtil.ResetMilliseconds(userLastActivityDate);
				orderString = GetOrderString(Order, true);
				reverseOrderString = GetOrderString(Order, false);
				try
				{
					executePrivate(startRow,maxRows);
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPage", FillMethod.Page, new string [] {"UserLastActivityDate", "Filter", "Order"},new object [] {userLastActivityDate, filterString ?? "", orderString}, startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally
				{
				  Cleanup();
				}
			}
			return 0;
		}

		/// <summary>
		/// Also stores the date, so a later Fill or FillPage without a date uses it. This path does
		/// not call Initialize, so it runs with whatever Transaction is currently set.
		/// </summary>
		public virtual int GetRecordCount(DateTime userLastActivityDate)
		{
			try
			{
				SetFillParameters(userLastActivityDate);
				return GetInternalRecordCount(userLastActivityDate);
			}
			finally
			{
			  Cleanup();
			}
		}

		private int GetInternalRecordCount(DateTime userLastActivityDate)
		{
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			// filterString sits between WHERE and the date test; a null filter concatenates as
			// empty, leaving just the date test.
			string sCountCond = " WHERE " + filterString + "  TM1.[UserLastActivityDate] >= @UserLastActivityDate";
			scmdbuf = "SELECT COUNT(*) FROM [User] TM1" + sCountCond + "  ";
			cmUserSelect1 = connDefault.GetCommand(scmdbuf, false);
				// The parameter is added only when the command has none yet, so the date is always
				// parameter index 0.
				if (cmUserSelect1.IDbCommand.Parameters.Count == 0)
				{
				cmUserSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserLastActivityDate",DbType.DateTime));
				}
			cmUserSelect1.SetParameterDateTimeObject(0,userLastActivityDate);
			cmUserSelect1.ErrorMask=cmUserSelect1.ErrorMask | ErrorMask.RecordNotFoundOnConnectionObject;
			UserSelect1 = cmUserSelect1. FetchData();
			// A NULL count is read as 0.
			m_RecordCount=UserSelect1.IsDBNull(0) ? 0 : UserSelect1.GetInt32(0);
			UserSelect1.Close();
			return m_RecordCount;
		}


		/// <summary>
		/// A typed set is filled in place; any other DataSet gets a new typed set that is filled
		/// and then merged in. Both paths need an earlier call that stored a date.
		/// </summary>
		public virtual int Fill(DataSet dataSet)
		{
		  GetOnlineUsersSet=dataSet as GetOnlineUsersDataSet;
		  if(GetOnlineUsersSet!=null)
		  {
			return Fill(GetOnlineUsersSet);
		  }
		  else
		  {
			GetOnlineUsersSet = new GetOnlineUsersDataSet();
			Fill(GetOnlineUsersSet);
			dataSet.Merge(GetOnlineUsersSet);
			return 0;
		  }
		}
		public virtual int FillPage(DataSet dataSet,int startRow,int maxRows)
		{
		  GetOnlineUsersSet=dataSet as GetOnlineUsersDataSet;
		  if(GetOnlineUsersSet!=null)
		  {
			return FillPage(GetOnlineUsersSet,startRow,maxRows);
		  }
		  else
		  {
			GetOnlineUsersSet = new GetOnlineUsersDataSet();
			FillPage(GetOnlineUsersSet,startRow,maxRows);
			dataSet.Merge(GetOnlineUsersSet);
			return 0;
		  }
		}

		public virtual int Fill(GetOnlineUsersDataSet dataSet)
		{
		  if(fillDataParameters != null)
		  {
		    // The stored date is turned back into a DateTime through its default text form, which
		    // holds no fractional seconds.
		    Fill(dataSet, System.DateTime.Parse(fillDataParameters[0].Value.ToString()));
		  }
		  else
		  {
		    throw new ArgumentException();
		  }
		  return 0;
		}

		public virtual int FillPage(GetOnlineUsersDataSet dataSet, int startRow,int maxRows)
		{
		  if(fillDataParameters != null)
		  {
		    FillPage(dataSet, System.DateTime.Parse(fillDataParameters[0].Value.ToString()),startRow,maxRows);
		  }
		  else
		  {
		    throw new ArgumentException();
		  }
		  return 0;
		}
		/// <summary>
		/// Builds one of three queries. maxRows &lt; 0 reads every matching row; startRow 0 uses
		/// TOP maxRows; anything else skips the first startRow ids in Order with NOT IN and takes
		/// the next maxRows. Example: startRow 20, maxRows 10 and 25 matching rows give
		/// m_TopRowCount 5, while 15 matching rows give 0 and return before any query.
		/// </summary>
		private void executePrivate(int startRow, int maxRows)
		{
			
			m_WhereString = " WHERE " + filterString + "  TM1.[UserLastActivityDate] >= @UserLastActivityDate";
			if (maxRows >=0 )
			{
				if (startRow == 0)
				{
					scmdbuf = "SELECT TOP " +maxRows.ToString()+ "  TM1.[UserId], TM1.[UserName], TM1.[UserLastActivityDate] FROM [User] TM1" + m_WhereString + orderString;
				}
				else
				{
					if (string.Compare(m_WhereString.TrimEnd(' '),"".TrimEnd(' '),false, CultureInfo.CurrentCulture) == 0)
						sWhereSep = " WHERE ";
					else
						sWhereSep = " AND ";
							
					// Counts with the millisecond-free date, so the count matches the rows the
					// page query will select.
					int nTotRecords = GetInternalRecordCount(AV8UserLas);
					this.m_TopRowCount = (nTotRecords >= startRow + maxRows) ? maxRows : (nTotRecords >= startRow) ? nTotRecords - startRow : 0;
					if (this.m_TopRowCount == 0)
					{
						return ;
					}
					// The NOT IN subquery needs orderString to pick the same leading rows that the
					// outer TOP query skips.
					scmdbuf ="SELECT TM1.[UserId], TM1.[UserName], TM1.[UserLastActivityDate] FROM [User] TM1 WHERE TM1.[UserId] IN" + 
					         " ( SELECT TOP " +  maxRows.ToString() + " TM1.[UserId]"+
					         "  FROM [User] TM1" +
					         m_WhereString +
					         sWhereSep +
					         "TM1.[UserId] NOT IN" +
					         " ( SELECT TOP " + startRow.ToString()  +
					         " TM1.[UserId]" +
					         "  FROM [User] TM1" +
					         m_WhereString +
					         orderString +
					         ")" +
					         orderString +
					         ")" +
					         orderString;
				}
			}
			else	{scmdbuf = "SELECT TM1.[UserId], TM1.[UserName], TM1.[UserLastActivityDate] FROM [User] TM1" + m_WhereString + orderString + " ";}
			cmUserSelect2 = connDefault.GetCommand(scmdbuf, false);
				if (cmUserSelect2.IDbCommand.Parameters.Count == 0)
				{
				cmUserSelect2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserLastActivityDate",DbType.DateTime));
				}
			cmUserSelect2.SetParameterDateTimeObject(0,AV8UserLas);
			cmUserSelect2.ErrorMask=cmUserSelect2.ErrorMask | ErrorMask.RecordNotFoundOnConnectionObject;
			UserSelect2 = cmUserSelect2. FetchData();
			int cRows=0;
			// With maxRows -1 the counter never equals it, so all rows are read; with maxRows 0 no
			// row is read.
			while ((cmUserSelect2.HasMoreRows) && (cRows != maxRows))
			{
			   m_UserId = dsDefault.Db.GetInt32(UserSelect2, 0, out m__UserIdIsNull);
			   m_UserName = dsDefault.Db.GetString(UserSelect2, 1, out m__UserNameIsNull);
			   m_UserLastActivityDate = dsDefault.Db.GetDateTime(UserSelect2, 2, out m__UserLastActivityDateIsNull);
				rowUser = GetOnlineUsersSet.User.NewUserRow();
				// NULL column values are stored as DBNull in the row.
				rowUser["UserId"] = m__UserIdIsNull ? Convert.DBNull : (object) m_UserId;
				rowUser["UserName"] = m__UserNameIsNull ? Convert.DBNull : (object) m_UserName;
				AddRowUser();
				cRows++;
				// Advancing the reader here updates HasMoreRows, which ends the loop once the
				// results run out.
				cmUserSelect2.HasMoreRows = UserSelect2.Read();
			}
			UserSelect2.Close();
			// Disposes the data store here; the calling Fill or FillPage disposes it again in its
			// finally.
			Cleanup();
		}

		protected void Cleanup()
		{
			dsDefault.Dispose();
		}

		/// <summary>
		/// AcceptChanges marks each added row as unchanged, so the filled set holds no pending
		/// inserts.
		/// </summary>
		private void AddRowUser()
		{
			GetOnlineUsersSet.User.AddUserRow(rowUser);
			rowUser.AcceptChanges();
		}

		/// <summary>
		/// Keeps the raw condition for the getter and the SQL fragment built by QueryHelper for
		/// queries and cache keys.
		/// </summary>
		public string Filter
		{
		    get { return filterCondition; }
		    set { filterCondition = value;
	              filterString = QueryHelper.AddFilterString(filterCondition); }
		}

		private void Init_order_User()
		{
			Order = new ArrayList();
		}

		public static string GetAttributeName(Attribute attribute)
		{
			return attributeNames[(int) attribute];
		}
		/// <summary>
		/// Clears the per-call working fields before a fill. The transaction is taken from the
		/// thread's named data slot when none is set or when the current one came from that slot,
		/// so an explicitly assigned transaction is kept while one from the slot is read again on
		/// each call.
		/// </summary>
		private void Initialize()
		{
			resourceManager = Vallevan.Utils.ResourceManager.Instance;
			resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", Assembly.GetExecutingAssembly()  );
			AV8UserLas = DateTime.MinValue;
			scmdbuf = "";
			m_WhereString = "";
			m_RecordCount=0;
			sWhereSep = "";
			m_TopRowCount = 0;
			m__UserIdIsNull = false;
			m_UserId = 0;
			m__UserNameIsNull = false;
			m_UserName = "";
			m__UserLastActivityDateIsNull = false;
			m_UserLastActivityDate = DateTime.MinValue;
            if (Transaction == null || Transaction == m_SlotTransaction)
            {
                Transaction = m_SlotTransaction = (IDbTransaction)Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
            }
		}
	}
}
