/*
 * Loads User rows whose UserName is in a given list into a typed GetUsersByNamesDataSet over
 * MySQL, through the IDataAdapter contract. Each typed Fill or FillPage first asks the shared
 * cache for a stored result, keyed by method name, user-name array and page bounds. Only on a miss
 * does it reset state, take a connection bound to the current transaction, build and run the SQL
 * in executePrivate, and cache the filled set. The user names travel through a single lazily built
 * parameter, so the overloads without a name list work only after that parameter exists. Ordering
 * comes from the Order list, which is turned into an ORDER BY suffix on each fill, and the adapter
 * is read-only.
 */
using System;
using System.Collections;
using System.Data;
using Vallevan.Data;
using Vallevan.Caching;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL
{
	public class GetUsersByNamesDataAdapter : IDataAdapter, Vallevan.EnterpriseLibrary.Security.Database.DataSets.IGetUsersByNamesDataAdapter {
		/// <summary>
		/// Target of the current fill. AddRowUser adds rows here, so it must be set before
		/// executePrivate runs.
		/// </summary>
		private Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetUsersByNamesDataSet GetUsersByNamesSet; //typed dataset
		private IDbTransaction daCurrentTransaction;
		/// <summary>
		/// Holds the transaction last taken from the thread slot. Initialize compares against it to
		/// tell a caller-set transaction from one it fetched itself.
		/// </summary>
		private IDbTransaction m_SlotTransaction;
		private string filterCondition = "";
		private string filterString = "";
		private string filterStringCond = "";
		private string orderString;
		private string reverseOrderString;
		private System.Collections.ArrayList orderArray;
		/// <summary>
		/// Holds one parameter whose Value is the user-name array of the last fill or count. The
		/// overloads without a name array read it back from index 0.
		/// </summary>
		private System.Data.Common.DbParameter[] fillDataParameters = null; //the parameters required to execute the fill operation

		//Convenience variables
		private Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetUsersByNamesDataSet.UserRow rowUser;
		private int m_RecordCount = 0;

		////// Output Variables
		private int m_UserId = 0;
		private string scmdbuf = "";
		private string sDynWhereString = "";
		private string sDynOrderString = "";
		private string sDynRevOrderString = "";
		private bool m__UserIdIsNull = false;
		private bool m__UserNameIsNull = false;
		private string[] AV8UserNam;
		private string m_UserName = "";
		/// <summary>
		/// Created once in the constructor. Each fill and each count asks it for a read-write
		/// connection tied to the current transaction.
		/// </summary>
		private Vallevan.Data.DataStore dsDefault;
		private System.Resources.ResourceManager resourceManager;
		private System.Resources.ResourceManager resourceManagerTables;
		private Vallevan.Data.ReadWriteConnection connDefault;
		private Vallevan.Data.ReadWriteCommand cmUserSelect1;
		private IDataReader UserSelect1;
		private Vallevan.Data.ReadWriteCommand cmUserSelect2;
		private IDataReader UserSelect2;
		/// <summary>
		/// Column names indexed by the Attribute enum value. Each enum member needs an entry at its
		/// number, or GetAttributeName and OrderAttribute throw IndexOutOfRangeException.
		/// </summary>
		private static string[] attributeNames = {"`UserId`"};

		/// <summary>
		/// Order is empty here, so both order strings start out empty. The fills rebuild them,
		/// which lets Order be changed after construction.
		/// </summary>
		public GetUsersByNamesDataAdapter() {
			dsDefault = new Vallevan.Data.DataStore(new MySQLDriverHandler(), "MySQLDriverCS", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);

			Init_order_User();
			orderString = GetOrderString(Order, true);
			reverseOrderString = GetOrderString(Order, false);
		}


		public virtual int Fill(Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetUsersByNamesDataSet dataSet, string[] userName) {
			// Retrieve from cache
			Cache cacheManager			= EnterpriseLibrary.Instance.GetCache();
			// A true result skips the query entirely and leaves dataSet as Retrieve left it. The
			// key is the method name plus the user-name array.
			if (!cacheManager.Retrieve(dataSet, "Fill", FillMethod.Find, new string[] {"UserName"}, new object[] {userName})) {
				Initialize(); //Initialize all variables in the data adapter
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction); //Get connection to default

				//Initialize all class variables
				GetUsersByNamesSet = dataSet; //The typed dataset reffers in the adapter
				// Stores the names in the shared parameter, so later calls to the parameterless
				// Fill and FillPage reuse them.
				SetFillParameters(userName);
				// executePrivate builds its IN list from this field, not from the parameter.
				AV8UserNam = userName;
				orderString = GetOrderString(Order, true);
				reverseOrderString = GetOrderString(Order, false);
				try {
					// startRow 0 with maxRows -1 means no LIMIT and no row cap, so every matching
					// row is loaded.
					executePrivate( 0, -1 );
					// Add to cache
					cacheManager.Add(dataSet, "Fill", FillMethod.Find, new string[] {"UserName"},
						new object[] {userName}, Configuration.Cache.PrettyOften);
					
				} finally {
					// Runs even when the query throws. The data store is then disposed, and the
					// failed result is never added to the cache, since Add sits after
					// executePrivate.
					Cleanup();
				}
			}
			return 0;
		}
		public virtual int FillPage(Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetUsersByNamesDataSet dataSet, string[] userName, int startRow, int maxRows) {
			// Retrieve from Cache
			Cache cacheManager			= EnterpriseLibrary.Instance.GetCache();
			// Page bounds are part of the cache key, so each page of the same name list is cached
			// separately.
			if (!cacheManager.Retrieve(dataSet, "FillPage", FillMethod.FindPage, new string[] {"UserName"}, new object[] {userName}, startRow, maxRows)) {
				Initialize(); //Initialize all variables in the data adapter
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction); //Get connection to default

				//Initialize all class variables
				GetUsersByNamesSet = dataSet; //The typed dataset reffers in the adapter
				SetFillParameters(userName);
				AV8UserNam = userName;
				orderString = GetOrderString(Order, true);
				reverseOrderString = GetOrderString(Order, false);
				try {
					executePrivate( startRow, maxRows );
					//Add to Cache
					cacheManager.Add(dataSet, "FillPage", FillMethod.FindPage, new string[] {"UserName"},
						new object[] {userName}, startRow,maxRows, Configuration.Cache.PrettyOften);

				} finally {
					Cleanup();
				}
			}
			return 0;
		}
		/// <summary>
		/// Counts matching rows without the cache and without calling Initialize, so it runs under
		/// whatever Transaction holds at that moment.
		/// </summary>
		public virtual int GetRecordCount(string[] userName) {
			try{
				SetFillParameters(userName);
				return GetInternalRecordCount(userName);
			} finally {Cleanup();}
		}
		private int GetInternalRecordCount(string[] userName) {
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			scmdbuf = "SELECT COUNT(*) FROM `User`";
			// Uses the same IN condition as the fill, so the count matches the rows an unpaged
			// Fill would load.
			scmdbuf += " WHERE (" + ((DataStore)dsDefault).ValueList( userName, "`UserName` IN (", ")" ) + ")";
			cmUserSelect1 = connDefault.GetCommand(scmdbuf ,false);
			cmUserSelect1.ErrorMask |= ErrorMask.IgnoreRelock;
			UserSelect1 = cmUserSelect1.FetchData();
			// COUNT(*) comes back in column 0 of the first row, and a NULL there is read as 0.
			m_RecordCount = (UserSelect1.IsDBNull(0) ? 0 : ((System.Int32)(UserSelect1.GetInt32(0))));

			UserSelect1.Close();
			return m_RecordCount;
		}
		/// <summary>
		/// IDataAdapter entry point. It goes through the parameterless typed Fill, so it throws
		/// ArgumentException unless GetFillParameters or an earlier fill or count has set up the
		/// name parameter.
		/// </summary>
		public virtual int Fill(System.Data.DataSet dataSet) {
			GetUsersByNamesSet = dataSet as Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetUsersByNamesDataSet;
			if(GetUsersByNamesSet != null)
				return Fill(GetUsersByNamesSet);
			else
				// The provided dataset is untyped, so we fill a typed one and then merge his
				// conntents into the provided dataset.
			{
				// The typed set is filled on its own, and Merge then copies its tables and rows
				// into the caller's set.
				GetUsersByNamesSet = new Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetUsersByNamesDataSet();
				Fill(GetUsersByNamesSet);
				dataSet.Merge(GetUsersByNamesSet);
				return 0;
			}
		}
		public virtual int FillPage(System.Data.DataSet dataSet, int startRow, int maxRows) {
			GetUsersByNamesSet = dataSet as Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetUsersByNamesDataSet;
			if(GetUsersByNamesSet != null)
				return FillPage(GetUsersByNamesSet, startRow, maxRows);
			else
				// The provided dataset is untyped, so we fill a typed one and then merge his
				// conntents into the provided dataset.
			{
				GetUsersByNamesSet = new Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetUsersByNamesDataSet();
				FillPage(GetUsersByNamesSet, startRow, maxRows);
				dataSet.Merge(GetUsersByNamesSet);
				return 0;
			}
		}
		public virtual int Fill(Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetUsersByNamesDataSet dataSet) {
			// Throws unless the fill parameters were built first, through GetFillParameters or an
			// earlier fill or count. The query is then run with the user-name list stored in them.
			if(fillDataParameters != null)
				Fill(dataSet, fillDataParameters[0].Value as string[] ?? new string[0]);
			else
				throw new ArgumentException();

			return 0;
		}
		/// <summary>
		/// Paged counterpart of the parameterless Fill, with the same requirement on
		/// fillDataParameters. A null Value falls back to an empty name list.
		/// </summary>
		public virtual int FillPage(Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetUsersByNamesDataSet dataSet, int startRow, int maxRows) {
			if(fillDataParameters != null)
				FillPage(dataSet, fillDataParameters[0].Value as string[] ?? new string[0], startRow, maxRows);
			else
				throw new ArgumentException();

			return 0;
		}
		public System.Data.IDbTransaction Transaction {
			get {
				return daCurrentTransaction;
			}
			set {
				daCurrentTransaction = value;
			}
		}
		public System.Collections.ArrayList Order {
			get {
				return orderArray;
			}
			set {
				orderArray = value;
			}
		}
		/// <summary>
		/// Builds the parameter only once, and repeated calls return the same array. A Value set on
		/// it by a caller is what the next parameterless fill uses.
		/// </summary>
		public virtual IDataParameter[] GetFillParameters() {
			if( fillDataParameters == null) {
				// GetFactory throws if no provider is registered under the invariant name
				// MySQLDriverCS.
				System.Data.Common.DbProviderFactory dbFactory = System.Data.Common.DbProviderFactories.GetFactory("MySQLDriverCS");
				System.Data.Common.DbParameter parameter;
				parameter = dbFactory.CreateParameter();
				parameter.ParameterName = "UserName";
				parameter.DbType = DbType.AnsiString;
				this.fillDataParameters = new System.Data.Common.DbParameter[] {parameter};
			}
			return fillDataParameters;

		}
		private void SetFillParameters(string[] userName)
		{
			if (fillDataParameters == null) {
				GetFillParameters();
			}
			fillDataParameters[0].Value = userName;
		}
		/// <summary>
		/// Builds the full SELECT from the stored name list and order string, then copies each
		/// fetched row into the User table of the typed set.
		/// </summary>
		private void executePrivate(int startRow, int maxRows)
		{
			sDynWhereString = "";
			sDynWhereString += " WHERE (" + ((DataStore)dsDefault).ValueList( AV8UserNam, "`UserName` IN (", ")" ) + ")";
			sDynOrderString = orderString;
			sDynRevOrderString = reverseOrderString;

			sDynOrderString = sDynOrderString == null?"":sDynOrderString;
			sDynRevOrderString = sDynRevOrderString == null?"":sDynRevOrderString;

			// With startRow 20 and maxRows 10 the query gets LIMIT 20,10 (skip 20, take 10); with
			// startRow 0 it gets LIMIT 10. A negative maxRows omits LIMIT entirely, which also
			// drops any startRow offset.
			if (maxRows >=0) {
				if (startRow==0) {
					scmdbuf = @" SELECT `UserId`, `UserName` FROM `User`" + this.sDynWhereString + this.sDynOrderString + " LIMIT " + maxRows.ToString();}
				else {
					scmdbuf = @" SELECT `UserId`, `UserName` FROM `User`" + this.sDynWhereString + this.sDynOrderString + " LIMIT " + startRow.ToString() + "," + maxRows.ToString();}}
			else {
				scmdbuf = "SELECT `UserId`, `UserName` FROM `User`"  + this.sDynWhereString + this.sDynOrderString;}
			cmUserSelect2 = connDefault.GetCommand(scmdbuf ,false);
			cmUserSelect2.ErrorMask |= ErrorMask.IgnoreRelock;
			UserSelect2 = cmUserSelect2.FetchData();
			int nLastRow2 = 0;
			// The first row is read right after FetchData, before any Read(), and later rows come
			// from Read(), whose result feeds HasMoreRows. The counter stops the loop at maxRows;
			// with -1 it never matches, so the loop ends only when the rows run out.
			while (cmUserSelect2.HasMoreRows && nLastRow2 != maxRows) {
				m_UserId = dsDefault.Db.GetInt32(UserSelect2,0, ref m__UserIdIsNull);
				m_UserName = dsDefault.Db.GetString(UserSelect2,1, ref m__UserNameIsNull);
				rowUser = GetUsersByNamesSet.User.NewUserRow();
				// Null columns become DBNull in the row rather than the 0 or empty default held in
				// the fields.
				rowUser["UserId"] = m__UserIdIsNull ? Convert.DBNull : (Object)m_UserId;
				rowUser["UserName"] = m__UserNameIsNull ? Convert.DBNull : (Object)m_UserName;
				AddRowUser();
				nLastRow2 = nLastRow2 + 1;
				cmUserSelect2.HasMoreRows = UserSelect2.Read();}
			UserSelect2.Close();
			Cleanup();
		}
		protected void Cleanup() {
			dsDefault.Dispose();
		}

		private void AddRowUser() {
			GetUsersByNamesSet.User.AddUserRow(rowUser);
			// AcceptChanges marks the new row Unchanged, so the filled set carries no pending
			// inserts.
			rowUser.AcceptChanges();
		}
		private void Init_order_User() {
			Order = new System.Collections.ArrayList();
		}

		public static string GetAttributeName(Attribute attribute) {
			return attributeNames[(int)attribute];
		}
		private void Initialize() {
			resourceManager = Vallevan.Utils.ResourceManager.Instance;
			resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", System.Reflection.Assembly.GetExecutingAssembly());

			scmdbuf = "";
			m_RecordCount = 0;
			// Output Variables
			sDynWhereString = "";
			sDynOrderString = "";
			sDynRevOrderString = "";
			this.m__UserIdIsNull = false;
			m_UserId = 0;
			this.m__UserNameIsNull = false;
			m_UserName = "";

			// A transaction set by the caller wins. Otherwise the one stored in the thread's named
			// slot is used, and it is read again from the slot on later calls.
			if (Transaction == null || Transaction == m_SlotTransaction) { //Get the transaction object from thread storage.
				Transaction = m_SlotTransaction = (IDbTransaction)System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
			}
		}
		/// <summary>
		/// One sort key for the Order list: the column comes from attributeNames, and the direction
		/// is ascending unless given otherwise.
		/// </summary>
		public class OrderAttribute {
			public Attribute OrderAttributeName;
			public bool OrderAttributeAscending;
			public string OrderAttributeString;
			public OrderAttribute(Attribute orderAttributeName, bool orderAttributeAscending) {
				OrderAttributeName = orderAttributeName;
				OrderAttributeAscending = orderAttributeAscending;
				OrderAttributeString = attributeNames[(int)OrderAttributeName];
			}
			public OrderAttribute(Attribute orderAttributeName) {
				OrderAttributeName = orderAttributeName;
				OrderAttributeAscending = true; //default setting
				OrderAttributeString = attributeNames[(int)OrderAttributeName];
			}
		}
		public enum Attribute : int {
			UserId = 0,
		}
		/// <summary>
		/// One ascending UserId entry gives " ORDER BY  `UserId`" when AscendingOrder is true and "
		/// ORDER BY  `UserId` DESC" when it is false, so the false call yields the reversed order.
		/// An empty list yields an empty string and adds no ORDER BY. Every item must be this
		/// class's OrderAttribute, or the foreach cast throws InvalidCastException.
		/// </summary>
		public static string GetOrderString(System.Collections.ArrayList ListOrder, bool AscendingOrder) {
			string orderString = "";
			string orderExpression = "";

			// In first iteration we have to open ORDER BY clause.
			// and for other iterations include a ", " string as exp separator
			if (ListOrder.Count > 0){
				orderExpression = " ORDER BY ";
			}

			// Cycle on Attributes to let only the attributes to be order on in order clause
			foreach(OrderAttribute currentOrderAttr in ListOrder) {
				if (currentOrderAttr.OrderAttributeAscending == AscendingOrder) {
					orderString += orderExpression + " " + currentOrderAttr.OrderAttributeString;}
				else {
					orderString += orderExpression + " " + currentOrderAttr.OrderAttributeString + " DESC";
				}
				orderExpression = ", ";
			}

			return orderString;
		}
		/// <summary>
		/// Always reports Passthrough, and any assigned value is discarded.
		/// </summary>
		public MissingMappingAction MissingMappingAction {
			get {
				return MissingMappingAction.Passthrough;
			}
			set {

			}
		}
		public MissingSchemaAction MissingSchemaAction {
			get {
				return MissingSchemaAction.Ignore;
			}
			set {
			}
		}
		/// <summary>
		/// Returns a new empty collection on each get, so mappings added to it are not kept.
		/// </summary>
		public ITableMappingCollection TableMappings {
			get {
				System.Data.Common.DataTableMappingCollection tableMappings = new System.Data.Common.DataTableMappingCollection();
				return tableMappings;
			}
		}
		/// <summary>
		/// Returns the tables already in dataSet and ignores schemaType. No schema is read from the
		/// database.
		/// </summary>
		public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType) {
			DataTable[] tables = new DataTable[dataSet.Tables.Count];
			dataSet.Tables.CopyTo(tables, 0);
			return tables;
		}
		/// <summary>
		/// Writing back is not supported, and every call throws InvalidOperationException.
		/// </summary>
		public virtual int Update(DataSet dataSet) {
			throw new InvalidOperationException();
		}
	}
}
