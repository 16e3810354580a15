using System;
using System.Data;
using System.Data.Common;
using System.Collections;
using System.Data.SqlClient;
using System.Resources;
using System.Threading;
using Vallevan.Data;
using Vallevan.Utils;
using Vallevan.Caching;
using Vallevan.EnterpriseLibrary.Security.Database;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries
{
	#region DB2ISeries

	#region DB2ISeries.GetUsersByNames

	#region DB2ISeries.GetUsersByNamesDataAdapter

	/// <summary>
	/// Represents a set of data commands and a database connection
	/// that are used to fill the <see cref="GetUsersByNamesDataSet"/> dataset
	/// and update the data source.
	/// </summary>
	/// <remarks>The <b>GetUsersByNamesDataAdapter</b> object can be created using <b>DataSetGenerator</b>.
	/// Use <b>DataSetGenerator</b> to specify the database connection and to create this data adapter.
	/// <para>For additional reference see ".NET Developer's Guide".</para>
	/// </remarks>
	/// <seealso cref="DataSetGenerator"/>
	/// <seealso cref="GetUsersByNamesDataSet"/>
	/// <seealso cref="GetUsersByNamesDataAdapter"/>
	/// <seealso cref="GetUsersByNamesDataAdapter"/>
	/// <seealso cref="GetUsersByNamesDataAdapter"/>
	/// <seealso cref="GetUsersByNamesDataAdapter"/>
	/// <seealso cref="GetUsersByNamesDataReader"/>
	/// <seealso cref="GetUsersByNamesDataAdapter"/>
	/// <seealso cref="GetUsersByNamesDataAdapter"/>
    public class GetUsersByNamesDataAdapter : IDataAdapter, IGetUsersByNamesDataAdapter
	{
		#region Fields

		private GetUsersByNamesDataSet GetUsersByNamesSet;
		private IDbTransaction daCurrentTransaction;
		private IDbTransaction m_SlotTransaction;

		private string filterCondition = null;
		private string filterString = null;
		private string filterStringCond = null;
		private string orderString = null;
		private string reverseOrderString = null;
		private ArrayList orderArray = null;

		/// <summary>
		/// Describes the Attribute list.
		/// </summary>
		public enum Attribute {
			UserId
		}

		/// <summary>
		/// The names of the attributes.
		/// </summary>
		private static string[] attributeNames = {
			"UserId"};

		/// <summary>
		/// Represents a column by which to order.
		/// </summary>
		public class OrderAttribute {
			/// <summary>
			/// The attribute name.
			/// </summary>
			public Attribute OrderAttributeName;

			/// <summary>
			/// If true then the order is ascending.
			/// </summary>
			public bool OrderAttributeAscending;

			/// <summary>
			/// The column name in the table.
			/// </summary>
			public string OrderAttributeString;

			/// <summary>
			/// Represents a column by which to order (ascending).
			/// </summary>
			/// <param name="orderAttributeName">
			/// The column by which to order.
			/// </param>
			/// <param name="orderAttributeAscending">
			/// If true then the order is ascending.
			/// </param>
			public OrderAttribute(Attribute orderAttributeName,
				bool orderAttributeAscending) {

				OrderAttributeName = orderAttributeName;
				OrderAttributeAscending = orderAttributeAscending;
				// The cast relies on attributeNames being in the same order as the Attribute enum.
				OrderAttributeString = attributeNames[(int) OrderAttributeName];
			}


			/// <summary>
			/// Represents a column by which to order (ascending).
			/// </summary>
			/// <param name="orderAttributeName">
			/// The column by which to order.
			/// </param>
			public OrderAttribute(Attribute orderAttributeName) {
				OrderAttributeName = orderAttributeName;
				OrderAttributeAscending = true;
				OrderAttributeString = attributeNames[(int) OrderAttributeName];
			}
		}

		#endregion // Fields

        /// <summary>
        /// The data store is created once per adapter here, and every fill, page and count goes
        /// through it.
        /// </summary>
        public GetUsersByNamesDataAdapter() 
		{
			// Instantiate the Data Stores.
            dsDefault = new DataStore(new Vallevan.Data.ISeriesOleDbHandler(), "System.Data.OleDb", Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries.Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
			Init_order_User();
			// The order list starts empty, so both order strings are empty until Order is set and
			// a fill rebuilds them.
			orderString = GetOrderString(Order, (bool) true);
			reverseOrderString = GetOrderString(Order, (bool) false);
		}

		#region IDataAdapter Members

		public IDbTransaction Transaction {
			get {
				return this.daCurrentTransaction;
			}
			set {
				this.daCurrentTransaction = value;
			}
		}

		public ArrayList Order {
			get {
 				return this.orderArray;
			}
			set {
				this.orderArray = value;
			}
		}

		/// <summary>
		/// Builds an ORDER BY clause from the OrderAttribute list. An attribute whose direction
		/// matches AscendingOrder gets no suffix, and any other gets " DESC". For one ascending
		/// UserId attribute, true gives " ORDER BY  UserId" and false gives " ORDER BY  UserId
		/// DESC". An empty list gives an empty string.
		/// </summary>
		public static string GetOrderString(ArrayList ListOrder, bool AscendingOrder)
		{
			string orderStr = "";
			string comma = "";
			// The first attribute is joined with " ORDER BY " and every later one with ", ".
			if (ListOrder.Count > 0) {
				comma = " ORDER BY ";
			}
			// Each item must be an OrderAttribute, or the foreach cast throws
			// InvalidCastException.
			foreach (OrderAttribute oatr in ListOrder) {
				if (oatr.OrderAttributeAscending == AscendingOrder) {
					orderStr = orderStr + comma +" "+oatr.OrderAttributeString;
				}
				else {
                    orderStr = orderStr + comma + " " + oatr.OrderAttributeString + " DESC";
				}
				comma = ", ";
			}
			return orderStr;
		}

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

		public ITableMappingCollection TableMappings {
			get {
				return new DataTableMappingCollection();
			}
		}

		/// <summary>
		/// No schema is read from the database. The tables already in the dataset are returned as
		/// they are.
		/// </summary>
		public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
		{
			DataTable[] myDataTable = new DataTable[dataSet.Tables.Count];
			dataSet.Tables.CopyTo(myDataTable, 0);
			return myDataTable;
		}

		/// <summary>
		/// This adapter only reads, so any attempt to write back changes throws.
		/// </summary>
		public virtual int Update(DataSet dataSet) 
		{
			throw new InvalidOperationException();
		}

		#endregion

		#region IGetUsersByNamesDataAdapter

		/// <summary>
		/// The single parameter is created on the first call and reused after that.
		/// </summary>
		public virtual IDataParameter[] GetFillParameters()
		{
			if (fillDataParameters == null) {
				DbProviderFactory factory = DbProviderFactories.GetFactory("System.Data.OleDb");
				DbParameter dbparam_UserName = factory.CreateParameter();
				dbparam_UserName.ParameterName = "UserName";dbparam_UserName.DbType = DbType.AnsiString;
				this.fillDataParameters = new DbParameter[] {
					dbparam_UserName};

			}

			return fillDataParameters;
		}

		/// <summary>
		/// The parameters are created on the first call, and the value is stored on every call.
		/// </summary>
		private void SetFillParameters(String[] userName)
		{
			if (fillDataParameters == null) {
				GetFillParameters();
			}
			fillDataParameters[0].Value = userName;
		}

		/// <summary>
		/// Fills the specified table in the dataset based on the passed in parameters.
		/// </summary>
		/// <remarks>All parameters for fill must be set if UsePropertiesAsParameters is true.
		/// </remarks>
		/// <param name="dataSet">The table to fill.</param>
		/// <param name="userName">Used as part of the WHERE clause.</param>
		public virtual int Fill(GetUsersByNamesDataSet dataSet, String[] userName)
		{
			// Results are cached under the method name and the user names. On a hit the dataset is
			// filled from the cache and the database is not touched.
			Cache theCache = EnterpriseLibrary.Instance.GetCache();
			if (!theCache.Retrieve(dataSet, "Fill", FillMethod.Fill, 
				new string[]{"UserName"}, new object[]{userName}))
			{
				// Initialize must run before the connection is taken, because it may pick up the
				// transaction from the thread slot.
				Initialize();
				// Create a DbConnection, DbCommand and DataReader for this statement
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

				// Set local defaults
				GetUsersByNamesSet = dataSet;
				SetFillParameters(userName);
				AV8UserNam = userName;
				// The order strings are rebuilt on every fill, so changes made to Order since
				// construction take effect.
				orderString = GetOrderString(Order, (bool) true);
				reverseOrderString = GetOrderString(Order, (bool) false);
				try {
					// Start row 0 and max rows -1 read every row, since the row counter never
					// reaches -1.
					executePrivate(0, -1);;

					// The result is cached only after the query has completed without throwing.
					theCache.Add(dataSet, "Fill", FillMethod.Fill, 
						new string[]{"UserName"}, new object[]{userName},
						DataAdapters.DB2ISeries.Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			// The return value is always 0 and is not a row count.
			return 0;
		} 

		/// <summary>
		/// The cache key also includes startRow and maxRows, so each page is cached on its own.
		/// </summary>
		public virtual int FillPage(GetUsersByNamesDataSet dataSet, String[] userName, int startRow, int maxRows)
		{
			Cache theCache = EnterpriseLibrary.Instance.GetCache();
			if (!theCache.Retrieve(dataSet, "FillPage", FillMethod.FillPage, 
				new string[]{"UserName"}, new object[]{userName}, startRow, maxRows))
			{
				Initialize();
				// Create a DbConnection, DbCommand and DataReader for this statement
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

				// Set local defaults
				GetUsersByNamesSet = dataSet;
				SetFillParameters(userName);
				AV8UserNam = userName;
				orderString = GetOrderString(Order, (bool) true);
				reverseOrderString = GetOrderString(Order, (bool) false);
				try {
					// For example, startRow 20 and maxRows 10 skip 20 rows and add the next 10,
					// which are rows 21 to 30 of the result.
					executePrivate(startRow, maxRows);;

					theCache.Add(dataSet, "FillPage", FillMethod.FillPage, 
						new string[]{"UserName"}, new object[]{userName},
						startRow, maxRows, DataAdapters.DB2ISeries.Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			// The return value is always 0, whatever the page size.
			return 0;
		} 
 
		/// <summary>
		/// Returns the total number of records for this query.
		/// </summary>
		/// <remarks>All parameters for fill must be set if UsePropertiesAsParameters is true.
		/// </remarks>
		/// <param name="userName">Used as part of the WHERE clause.</param>
		/// <returns>The record count for this query.</returns>
		public virtual int GetRecordCount(String[] userName)
		{
			try {
				SetFillParameters(userName);
				return GetInternalRecordCount(userName);
			} finally {
				Cleanup();
			}
		}
 
		/// <summary>
		/// Counts the users whose UserName is in the list, using the same WHERE clause as the fill
		/// query.
		/// </summary>
		private int GetInternalRecordCount(String[] userName)
		{
			// Create a DbConnection, DbCommand and DataReader for this statement
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			scmdbuf = "SELECT COUNT(*) FROM User";
			scmdbuf = scmdbuf + " WHERE (" + dsDefault.ValueList(userName, "UserName IN (", ")") + ")";
			scmdbuf += " FOR FETCH ONLY";
			cmUserSelect1 = (ReadWriteCommand) connDefault.GetNewCommand(scmdbuf, false);
			// Adding DataNotFound to the mask allows an empty result without an error.
			cmUserSelect1.ErrorMask = cmUserSelect1.ErrorMask | ErrorMask.DataNotFound;
			UserSelect1 = cmUserSelect1.FetchData();
			// Setting the results
			m_RecordCount = ((UserSelect1.IsDBNull(0))?(0):(Convert.ToInt32(UserSelect1.GetInt32(0))));
			UserSelect1.Close();
			return m_RecordCount;
		}

		/// <summary>
		/// Fills the specified table based on passed in query.
		/// </summary>
		/// <remarks>Parameters for fill cannot by set when using this method.
		/// </remarks>
		/// <param name="dataSet">The table to fill.</param>
		public virtual int Fill(DataSet dataSet)
		{
			// A typed dataset is filled directly. Any other dataset is filled through a temporary
			// typed dataset, which is then merged into it.
			GetUsersByNamesSet = dataSet as GetUsersByNamesDataSet;
			if (GetUsersByNamesSet != null) {
				return Fill(GetUsersByNamesSet);
			}
			GetUsersByNamesSet = new GetUsersByNamesDataSet();
			Fill(GetUsersByNamesSet);
			dataSet.Merge(GetUsersByNamesSet);
			return 0;
		}

		/// <summary>
		/// Fills the specified page based on passed in query.
		/// </summary>
		/// <remarks>Parameters for fill cannot by set when using this method.
		/// </remarks>
		/// <param name="dataSet">The table to fill.</param>
		public virtual int FillPage(DataSet dataSet, int startRow, int maxRows)
		{
			GetUsersByNamesSet = dataSet as GetUsersByNamesDataSet;
			if (GetUsersByNamesSet != null) {
				return FillPage(GetUsersByNamesSet, startRow, maxRows);
			}
			GetUsersByNamesSet = new GetUsersByNamesDataSet();
			FillPage(GetUsersByNamesSet, startRow, maxRows);
			dataSet.Merge(GetUsersByNamesSet);
			return 0;
		}

		/// <summary>
		/// Fills with the stored user name list. This throws ArgumentException unless fill parameters
		/// have already been created, for example by GetFillParameters or an earlier fill.
		/// </summary>
		public virtual int Fill(GetUsersByNamesDataSet dataSet)
		{
			if (fillDataParameters != null) {
				Fill(dataSet, fillDataParameters[0].Value as string[] ?? new string[]{});
			}
			else {
				throw new ArgumentException();
			}
			return 0;
		}

		public virtual int FillPage(GetUsersByNamesDataSet dataSet, int startRow, int maxRows)
		{
			if (fillDataParameters != null) {
				FillPage(dataSet, fillDataParameters[0].Value as string[] ?? new string[]{}, startRow, maxRows);
			}
			else {
				throw new ArgumentException();
			}
			return 0;
		}
		
		#endregion // IGetUsersByNamesDataAdapter
		
		#region DB2ISeries.GetUsersByNamesDataAdapter.ExecutePrivate()

		/// <summary>
		/// Fills the dataset using private methods.
		/// </summary>
		/// <remarks>Uses resource information for prepared statement.</remarks>
		private void executePrivate(int startRow, int maxRows)
		{
			scmdbuf = "SELECT UserId, UserName FROM User";
			// The user names go into an IN list built by the data store and are not passed as a
			// bound parameter.
			scmdbuf = scmdbuf + " WHERE (" + dsDefault.ValueList(AV8UserNam, "UserName IN (", ")") + ")";
			scmdbuf = scmdbuf ?? "";
			scmdbuf += orderString;
			scmdbuf += " FOR FETCH ONLY";
			cmUserSelect2 = (ReadWriteCommand) connDefault.GetNewCommand(scmdbuf, false);
			cmUserSelect2.ErrorMask = cmUserSelect2.ErrorMask | ErrorMask.DataNotFound;
			UserSelect2 = cmUserSelect2.FetchData();

			// Skips rows until startRow reaches zero or the reader runs out of rows. If it runs
			// out, no rows are added.
			while (cmUserSelect2.HasMoreRows && startRow > 0)
			{
				startRow--;
				cmUserSelect2.HasMoreRows = UserSelect2.Read();
			}
			int numRows = 0;
			// The loop checks numRows != maxRows, so only a non-negative maxRows stops it early.
			while (cmUserSelect2.HasMoreRows && (numRows != maxRows))
			{
				// Getting values
				m_UserId = dsDefault.Db.GetInt32(UserSelect2, 0, ref m__UserIdIsNull);
				m_UserName = dsDefault.Db.GetString(UserSelect2, 1, ref m__UserNameIsNull);

				// Assigning output values
				rowUser = GetUsersByNamesSet.User.NewUserRow();
				// Only UserId is copied into the row. A NULL id is stored as DBNull.
				rowUser["UserId"] = (m__UserIdIsNull)?(Convert.DBNull):((object)m_UserId);
 
				// Adding row to dataset
				AddRowUser();
				//Move to next result
				numRows++;
				cmUserSelect2.HasMoreRows = UserSelect2.Read();
			}
			UserSelect2.Close();
			Cleanup();

		}

		#endregion // DB2ISeries.GetUsersByNamesDataAdapter.ExecutePrivate()
	
		protected void Cleanup()
		{
			dsDefault.Dispose();
		}

		/// <summary>
		/// Adds a row to the GetUsersByNamesDataSet.UserDataTable.
		/// </summary>
		private void AddRowUser() 
		{
			GetUsersByNamesSet.User.AddUserRow(rowUser);
			// Rows are accepted as they are added, so a filled dataset shows no pending changes.
			rowUser.AcceptChanges();
		}

		private void Init_order_User() {
			Order = new ArrayList();
		}

		#region Getting Attribute Names

		/// <summary>
		/// Gets the name of the attribute.
		/// </summary>
		/// <param name="attribute">The attribute.</param>
		public static string GetAttributeName(Attribute attribute)
		{
			return attributeNames[(int) attribute];
		}

		#endregion	// Getting Attribute Names

		#region DB2ISeries.GetUsersByNamesDataAdapter - Initialize

		private void Initialize()
		{
			resourceManager = Vallevan.Utils.ResourceManager.Instance;
			resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", System.Reflection.Assembly.GetExecutingAssembly());
			scmdbuf = "";
			m_RecordCount = 0;
			m__UserIdIsNull = false;
			m_UserId = 0;
			m__UserNameIsNull = false;
			m_UserName = "";
			// A transaction set explicitly takes priority. The thread slot is consulted only while
			// Transaction is null.
			if (Transaction == null || Transaction == m_SlotTransaction)
				Transaction = m_SlotTransaction = (IDbTransaction) Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
		}

		#endregion // DB2ISeries.GetUsersByNamesDataAdapter - Initialize

		#region DB2ISeries.GetUsersByNamesDataAdapter - Instances

		private DbParameter[] fillDataParameters = null;
		private bool			m__UserIdIsNull = false;
		private bool			m__UserNameIsNull = false;
		private String[]		AV8UserNam = {};
		private int		m_RecordCount = 0;

		private int		m_UserId = 0;
		private string		m_UserName = "";
		private Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetUsersByNamesDataSet.UserRow	rowUser = null;	// Table row
		private string	scmdbuf = "";	// A statement.
		private DataStore dsDefault = null;
		private System.Resources.ResourceManager resourceManager;
		private System.Resources.ResourceManager resourceManagerTables;
		// Initialize connection resources

		private ReadWriteConnection connDefault = null;

		private ReadWriteCommand cmUserSelect1 = null;
		private IDataReader UserSelect1 = null;

		private ReadWriteCommand cmUserSelect2 = null;
		private IDataReader UserSelect2 = null;

		#endregion // DB2ISeries.GetUsersByNamesDataAdapter - Instances

	}

	#endregion // DB2ISeries.GetUsersByNamesDataAdapter

	#region DB2ISeries.GetUsersByNamesDataReader

	/// <summary>
	/// Use <see cref="GetUsersByNamesDataReader"/> object to retrieve the rows of
	/// a database by a passing in database connection an SQL query to run
	/// without the data being persisted in a dataset. 
	/// <para>For additional reference see ".NET Developer's Guide".</para>
	/// <para>The use of the <see cref="GetUsersByNamesDataReader"/> is encouraged 
	/// over the use of adapters and datasets if the results only need to be
	/// read. Resources are no longer needed after the reader is closed while 
	/// adapters and datasets persist in the clr even when the resource is no
	/// longer needed.</para>
	/// </summary>
	/// <remarks>The <see cref="GetUsersByNamesDataReader"/> object can be created using <see cref="DataSetGenerator"/>.
	/// Use <b>DataSetGenerator</b> to specify the database connection and to create this object.
	/// For additional reference on the reader see <see cref="GetUsersByNamesDataReader"/>.
	/// </remarks>
	/// <seealso cref="DataSetGenerator"/>
	/// <seealso cref="GetUsersByNamesDataReader"/>
	public class GetUsersByNamesDataReader : IDisposable
	{
		#region Fields

		private IDbTransaction daCurrentTransaction;
		private IDbTransaction m_SlotTransaction;

		private string filterCondition = null;
		private string filterString = null;
		private string filterStringCond = null;
		private string orderString = null;
		private string reverseOrderString = null;
		private ArrayList orderArray = null;

		/// <summary>
		/// Describes the Attribute list.
		/// </summary>
		public enum Attribute {
			UserId
		}

		/// <summary>
		/// The names of the attributes.
		/// </summary>
		private static string[] attributeNames = {
			"UserId"};

		/// <summary>
		/// Represents a column by which to order.
		/// </summary>
		public class OrderAttribute {
			/// <summary>
			/// The attribute name.
			/// </summary>
			public Attribute OrderAttributeName;

			/// <summary>
			/// If true then the order is ascending.
			/// </summary>
			public bool OrderAttributeAscending;

			/// <summary>
			/// The column name in the table.
			/// </summary>
			public string OrderAttributeString;

			/// <summary>
			/// Represents a column by which to order (ascending).
			/// </summary>
			/// <param name="orderAttributeName">
			/// The column by which to order.
			/// </param>
			/// <param name="orderAttributeAscending">
			/// If true then the order is ascending.
			/// </param>
			public OrderAttribute(Attribute orderAttributeName,
				bool orderAttributeAscending) {

				OrderAttributeName = orderAttributeName;
				OrderAttributeAscending = orderAttributeAscending;
				OrderAttributeString = attributeNames[(int) OrderAttributeName];
			}


			/// <summary>
			/// Represents a column by which to order (ascending).
			/// </summary>
			/// <param name="orderAttributeName">
			/// The column by which to order.
			/// </param>
			public OrderAttribute(Attribute orderAttributeName) {
				OrderAttributeName = orderAttributeName;
				OrderAttributeAscending = true;
				OrderAttributeString = attributeNames[(int) OrderAttributeName];
			}
		}
 
		#endregion // Fields

		/// <summary>
		/// Only the order list is set up here. The data store is created on each Open.
		/// </summary>
		public GetUsersByNamesDataReader()
		{
			Init_order_User();
			// Build order clause
			orderString = GetOrderString(Order, (bool) true);
			reverseOrderString = GetOrderString(Order, (bool) false);
		}

		#region DB2ISeries.GetUsersByNamesDataReader - Initialize

		/// <summary>
		/// Each Open replaces the data store, so any earlier store is not reused.
		/// </summary>
		private void init_reader()
		{
			Initialize();
			// Build order clause
			orderString = GetOrderString(Order, (bool) true);
			reverseOrderString = GetOrderString(Order, (bool) false);
			// Instantiate the Data Stores.
			dsDefault = new DataStore(new Vallevan.Data.ISeriesOleDbHandler(), "System.Data.OleDb", Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries.Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
			m_Disposed = false;
			m_Closed = true;
		}

		#endregion // DB2ISeries.GetUsersByNamesDataReader - Initialize

		/// <summary>
		/// The current transaction used by all commands in the reader.
		/// </summary>
		public IDbTransaction Transaction {
			get {
				return this.daCurrentTransaction;
			}
			set {
				this.daCurrentTransaction = value;
			}
		}
 
		/// <summary>

		/// Call <see cref="GetUsersByNamesDataReader"/> to retrieve the rows
		/// of a database by passing in a database connection and an SQL query to 
		/// run without being persisted in a dataset. 
		/// </summary>
		/// <returns>IDataReader that can be used to read the rows of a database.
		/// </returns>
		/// <param name="userName"> Used as part of the WHERE clause.</param>
		public IDataReader Open(String[] userName)
		{
			// Set local defaults
			init_reader();
			m_Closed = false;

			// Create a DbConnection, DbCommand and DataReader for this statement
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

			scmdbuf = "SELECT UserId, UserName FROM User";
			scmdbuf = scmdbuf + " WHERE (" + dsDefault.ValueList(userName, "UserName IN (", ")") + ")";
			scmdbuf = scmdbuf ?? "";
			scmdbuf += orderString;
			scmdbuf += " FOR FETCH ONLY";
			cmUserSelect3 = (ReadWriteCommand) connDefault.GetNewCommand(scmdbuf, false);
			cmUserSelect3.ErrorMask = cmUserSelect3.ErrorMask | ErrorMask.DataNotFound;
			// With no transaction, the configured reader behavior is used. Inside a transaction,
			// Default is used.
			UserSelect3 = cmUserSelect3.ExecuteReader((Transaction == null)?(Configuration.ReaderCommandBehavior):(CommandBehavior.Default));
			// The caller reads from this reader, then calls Close or Dispose on this object to
			// release the connection.
			return UserSelect3;
		} 

		/// <summary>
		/// The flag is set before any cleanup, so a second call does nothing even if the first one
		/// threw. The nested finally blocks still close the connection and dispose the store if
		/// closing the reader fails.
		/// </summary>
		public void Dispose()
		{
			if (!m_Disposed)
			{
				m_Disposed = true;
				try {
					if (UserSelect3 != null) UserSelect3.Close();
				} finally {
					try {
						if (connDefault != null) connDefault.Close();
					} finally {
						Cleanup();
					}
				}
			}
		}

		/// <summary>
		/// Close and Dispose behave the same.
		/// </summary>
		public void Close() {
			Dispose();
		}

		public ArrayList Order {
			get {
 				return this.orderArray;
			}
			set {
				this.orderArray = value;
			}
		}

		public static string GetOrderString(ArrayList ListOrder, bool AscendingOrder)
		{
			string orderStr = "";
			string comma = "";
			if (ListOrder.Count > 0) {
				comma = " ORDER BY ";
			}
			foreach (OrderAttribute oatr in ListOrder) {
				if (oatr.OrderAttributeAscending == AscendingOrder) {
					orderStr = orderStr + comma +" "+oatr.OrderAttributeString;
				}
				else {
                    orderStr = orderStr + comma + " " + oatr.OrderAttributeString + " DESC";
				}
				comma = ", ";
			}
			return orderStr;
		}

		/// <summary>
		/// Initializes the 'order by' property with the default value.
		/// </summary>
		private void Init_order_User() {
			Order = new ArrayList();
		}

		#region Getting Attribute Names

		/// <summary>
		/// Gets the name of the attribute.
		/// </summary>
		/// <param name="attribute">The attribute.</param>
		public static string GetAttributeName(Attribute attribute)
		{
			return attributeNames[(int) attribute];
		}

		#endregion	// Getting Attribute Names

		#region DB2ISeries.GetUsersByNamesDataReader.Cleanup()

		protected void Cleanup()
		{
			if (dsDefault != null) dsDefault.Dispose();
		}
		
		#endregion // DB2ISeries.GetUsersByNamesDataReader.Cleanup()

		#region DB2ISeries.GetUsersByNamesDataReader - Initialize

		private void Initialize()
		{
			m_Disposed = false;
			m_Closed = false;
			scmdbuf = "";
			// The thread's transaction is adopted only if none was set on the reader before Open.
			if (Transaction == null || Transaction == m_SlotTransaction)
				Transaction = m_SlotTransaction = (IDbTransaction) Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
		}

		#endregion // DB2ISeries.GetUsersByNamesDataReader - Initialize

		#region DB2ISeries.GetUsersByNamesDataReader - Instances

		private bool			m_Disposed = false;
		private bool			m_Closed = false;
		private string		scmdbuf = "";	// A statement.
		private DataStore dsDefault = null;
		// Initialize connection resources

		private ReadWriteConnection connDefault = null;

		private ReadWriteCommand cmUserSelect3 = null;
		private IDataReader UserSelect3 = null;

		#endregion // DB2ISeries.GetUsersByNamesDataReader - Instances

	}

	#endregion // DB2ISeries.GetUsersByNamesDataReader

	#endregion // DB2ISeries.GetUsersByNames 

	#endregion // DB2ISeries
}
