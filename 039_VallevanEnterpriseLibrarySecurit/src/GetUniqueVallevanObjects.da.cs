using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using Vallevan.Data;
using Vallevan.Utils;
using System.Resources;
using System.Reflection;
using System.Data.SqlClient;
using Vallevan.Caching;
using Vallevan.EnterpriseLibrary;
using Vallevan.EnterpriseLibrary.Security.Database;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;
using Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL {

public class GetUniqueVallevanObjectsDataAdapter : IDataAdapter, IGetUniqueVallevanObjectsDataAdapter
{	GetUniqueVallevanObjectsDataSet GetUniqueVallevanObjectsSet;
	IDbTransaction daCurrentTransaction;
	IDbTransaction m_SlotTransaction;
	DataStore dsDefault;
	System.Resources.ResourceManager resourceManager;
	System.Resources.ResourceManager resourceManagerTables;
	ReadWriteConnection connDefault;
	ReadWriteCommand cmPermissionSelect1;
	IDataReader PermissionSelect1;
	ReadWriteCommand cmPermissionSelect2;
	IDataReader PermissionSelect2;
	String filterCondition;
	String filterString;
	String filterStringCond;
	String orderString;
	String reverseOrderString;
	ArrayList orderArray;
	DbParameter[] fillDataParameters;
	GetUniqueVallevanObjectsDataSet.PermissionRow rowPermission;
	String AV8Applica;
	String scmdbuf;
	int m_RecordCount;
	String m_WhereString;
	Boolean m__VallevanObjectNameIsNull;
	String m_VallevanObjectName;
	Boolean m__PermissionScopeIsNull;
	int m_PermissionScope;

	/// <summary>
	/// GetUniqueVallevanObjectsDataAdapter constructor.
	/// </summary>
	public GetUniqueVallevanObjectsDataAdapter()
	{
		dsDefault = new DataStore(new MySQLDriverHandler(), "MySQLDriverCS", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
		#region OrderBy Permission
		Init_order_Permission();
		// The order list starts empty, so both order strings are empty here until Order is filled
		// and a Fill call rebuilds them.
		orderString = GetOrderString(Order, true);
		reverseOrderString = GetOrderString(Order, false);
	}
	#endregion OrderBy Permission
	/// <summary>
	/// Current DbTransaction value
	/// </summary>
	public System.Data.IDbTransaction Transaction {
		set { daCurrentTransaction = value; }
		get { return daCurrentTransaction; }
	}
	/// <summary>
	/// Current Order values
	/// </summary>
	public ArrayList Order {
		set { orderArray = value; }
		get { return orderArray; }
	}
	/// <summary>
	/// Obtains order string to include within SQL
	/// </summary>
	///  <param name="ListOrder">
	/// Current order list
	/// </param> 
	/// <param name="AscendingOrder">
	/// Specify if order is ascending or descending
	/// </param>
	/// <returns>
	/// Order string
	/// </returns> 
	public static string GetOrderString(ArrayList ListOrder, bool AscendingOrder)
	{
		string OrderString = "";
		string OrderSeparator = "";
		if (ListOrder.Count > 0) {
			OrderSeparator = " ORDER BY ";
		}
		foreach (OrderAttribute orderitem in ListOrder) {
			// An item keeps its own direction when AscendingOrder is true and is inverted when it
			// is false, which is how reverseOrderString is built.
			if (orderitem.OrderAttributeAscending == AscendingOrder) {
				OrderString = OrderString + OrderSeparator + ' ' + orderitem.OrderAttributeString;
			} else {
				OrderString = OrderString + OrderSeparator + ' ' + orderitem.OrderAttributeString + " DESC";
			}
			// Only the first item gets " ORDER BY "; every later one is joined with a comma.
			OrderSeparator = ", ";
		}
		return OrderString;
	}
	/// <summary>
	/// Missing mapping action will always be passed through this DataAdapter.
	/// </summary>
	public System.Data.MissingMappingAction MissingMappingAction {
		set { }
		get { return MissingMappingAction.Passthrough; }
	}
	/// <summary>
	/// Missing schema action will always be ignored by this DataAdapter.
	/// </summary>
	public System.Data.MissingSchemaAction MissingSchemaAction {
		set { }
		get { return MissingSchemaAction.Ignore; }
	}
	/// <summary>
	/// Default TableMappings
	/// </summary>
	public System.Data.ITableMappingCollection TableMappings {
		get {
			// A new, empty collection is returned on every call, so mappings added to it are not
			// kept.
			var map = new DataTableMappingCollection();
			return map;
		}
	}
	/// <summary>
	/// Default FillSchema implementation
	/// </summary>
	public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
	{
		var tables = new DataTable[dataSet.Tables.Count];
		dataSet.Tables.CopyTo(tables, 0);
		return tables;
	}
	/// <summary>
	/// Default Update implementation. This method cannot be called
	/// because this DataAdapter is read only.
	/// </summary>
	public virtual int Update(DataSet dataSet)
	{
		// This adapter is read-only, so any attempt to write back throws.
		throw new InvalidOperationException();
	}
	/// <summary>
	/// Get Parameters for Fill method.
	/// This method returns an array of DbParameters that should be passed
	/// to the Fill method.
	/// </summary>
	public virtual IDataParameter[] GetFillParameters()
	{
		// The parameter array is created once and reused; its Value stays unset until
		// SetFillParameters runs.
		if (fillDataParameters == null) {
			DbProviderFactory providerFactory = DbProviderFactories.GetFactory("MySQLDriverCS");
			DbParameter fillDataParameter_0 = providerFactory.CreateParameter();
			fillDataParameter_0.ParameterName = "ApplicationId";
			fillDataParameter_0.DbType = DbType.AnsiString;
			fillDataParameters = new DbParameter[] {fillDataParameter_0};
		}
		return fillDataParameters;
	}
	private void SetFillParameters(string applicationId)
	{
		if (fillDataParameters == null) {
			GetFillParameters();
		}
		// The parameterless Fill and FillPage overloads later read the application id back from
		// this value.
		fillDataParameters[0].Value = applicationId;
	}
	/// <summary>
	/// Fill a DataSet with rows from the Permission table
	/// <param name="dataSet">
	/// DataSet to fill records with.
	/// </param>
	/// <returns>
	/// Count of records returned by the datastore
	/// </returns>
	/// </summary>
	public virtual int Fill(GetUniqueVallevanObjectsDataSet dataSet, string applicationId)
	{
		Vallevan.Caching.Cache cache = EnterpriseLibrary.Instance.GetCache();
		// When the cache already holds this result for the method name and application id, the
		// dataset is filled from it and the database is not queried. Filter and Order are not part
		// of this key.
		if (!cache.Retrieve(dataSet, "Fill", Vallevan.Caching.FillMethod.Fill2, new string[] {"ApplicationId"}, new object[] {applicationId}))
		{
		Initialize();
		connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
		GetUniqueVallevanObjectsSet = dataSet;
		SetFillParameters(applicationId);
		AV8Applica = applicationId;
		// The order strings are rebuilt on every call, so changes to Order after construction take
		// effect.
		orderString = GetOrderString(Order, true); ;
		reverseOrderString = GetOrderString(Order, false);
		try {
			// A maxRows of -1 never equals the row counter in executePrivate, so every row after
			// the first zero skipped ones is read.
			executePrivate(0, -1);
			Vallevan.Caching.Cache cache__ = EnterpriseLibrary.Instance.GetCache();
			// The result is stored under the same key that Retrieve checks above.
			cache__.Add(dataSet, "Fill", Vallevan.Caching.FillMethod.Fill2, new string[] {"ApplicationId"}, new object[] {applicationId}, Configuration.Cache.AlmostNever);
		} finally {
			Cleanup();
		}
		}
		// The return value is always 0, whether the rows came from the cache or the database.
		return 0;
	}
	/// <summary>
	/// Fill a DataSet with rows from the Permission table within a range of rows
	/// <param name="dataSet">
	/// DataSet to fill records with.
	/// </param>
	/// <param name="startRow">Index of first row to obtain</param>
	/// <param name="maxRows">Quantity of rows to fill</param>
	/// <returns>
	/// Count of records returned by the datastore
	/// </returns>
	/// </summary>
	public virtual int FillPage(GetUniqueVallevanObjectsDataSet dataSet, string applicationId, int startRow, int maxRows)
	{
		Vallevan.Caching.Cache cache = EnterpriseLibrary.Instance.GetCache();
		// The page bounds are part of this cache key, so each page is cached on its own.
		if (!cache.Retrieve(dataSet, "FillPage", Vallevan.Caching.FillMethod.Fill3, new string[] {"ApplicationId"}, new object[] {applicationId}, startRow, maxRows))
		{
		Initialize();
		connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
		GetUniqueVallevanObjectsSet = dataSet;
		SetFillParameters(applicationId);
		AV8Applica = applicationId;
		orderString = GetOrderString(Order, true); ;
		reverseOrderString = GetOrderString(Order, false);
		try {
			executePrivate(startRow, maxRows);
			Vallevan.Caching.Cache cache__ = EnterpriseLibrary.Instance.GetCache();
			cache__.Add(dataSet, "FillPage", Vallevan.Caching.FillMethod.Fill3, new string[] {"ApplicationId"}, new object[] {applicationId}, startRow, maxRows, Configuration.Cache.AlmostNever);
		} finally {
			Cleanup();
		}
		}
		return 0;
	}
	/// <summary>
	/// Get the total count of records by executing the COUNT SQL statement.
	/// <returns>
	/// Count of records returned by the datastore
	/// </returns>
	/// </summary>
	public virtual int GetRecordCount(string applicationId)
	{
		try {
			SetFillParameters(applicationId);
			// Return the number of rows related to the SQL
			return GetInternalRecordCount(applicationId);
		} finally {
			Cleanup();
		}
	}

	private int GetInternalRecordCount(string applicationId)
	{
		connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
		String lcmSQL ;
		// The count applies Filter the same way a fill does.
		lcmSQL = " WHERE " + filterString + "  T1.`ApplicationId` = @ApplicationId";
		// The inner DISTINCT covers the same columns as the fill query, object name and scope,
		// and the outer query counts those combinations.
		scmdbuf = "SELECT COUNT(*) FROM (SELECT DISTINCT T1.`VallevanObjectName`, T2.`PermissionScope` " +
			"FROM (`Permission` T1 INNER JOIN `PermissionType` T2 ON T2.`PermissionTypeId` = T1.`PermissionTypeId`)" + lcmSQL + "  " +
			") AS QX" ;
		cmPermissionSelect1 = connDefault.GetCommand(scmdbuf, false);
		// The parameter is added only when the command has none, so a command that already carries
		// it is not given a second one.
		if (cmPermissionSelect1.IDbCommand.Parameters.Count == 0) {
			cmPermissionSelect1.IDbCommand.Parameters.Add (dsDefault.GetDbParameter("@ApplicationId",DbType.AnsiString));
		}
		cmPermissionSelect1.SetParameter(0,applicationId);
		cmPermissionSelect1.ErrorMask |= ErrorMask.NoUpdate;
		PermissionSelect1 = cmPermissionSelect1.FetchData();
		// A NULL count is reported as 0.
		m_RecordCount = (PermissionSelect1.IsDBNull(0) ? 0 : PermissionSelect1.GetInt32(0));
		PermissionSelect1.Close();
		return m_RecordCount;
	}
	/// <summary>
	/// Fill a DataSet with rows from the Permission table
	/// <param name="dataSet">
	/// DataSet to fill records with.
	/// </param>
	/// <returns>
	/// Count of records returned by the datastore
	/// </returns>
	/// </summary>
	public virtual int Fill(DataSet dataSet)
	{
		// A typed dataset is filled directly. Any other DataSet gets a new typed set filled and
		// merged into it.
		GetUniqueVallevanObjectsSet = dataSet as GetUniqueVallevanObjectsDataSet;
		if (GetUniqueVallevanObjectsSet != null) {
			return Fill(GetUniqueVallevanObjectsSet);
		}
		GetUniqueVallevanObjectsSet = new GetUniqueVallevanObjectsDataSet();
		Fill(GetUniqueVallevanObjectsSet);
		dataSet.Merge(GetUniqueVallevanObjectsSet);
		return 0;
	}
	/// <summary>
	/// Fill a DataSet with rows from the Permission table within a range of rows
	/// <param name="dataSet">
	/// DataSet to fill records with.
	/// </param>
	/// <param name="startRow">Index of first row to obtain</param>
	/// <param name="maxRows">Quantity of rows to fill</param>
	/// <returns>
	/// Count of records returned by the datastore
	/// </returns>
	/// </summary>
	public virtual int FillPage(DataSet dataSet, int startRow, int maxRows)
	{
		GetUniqueVallevanObjectsSet = dataSet as GetUniqueVallevanObjectsDataSet;
		if (GetUniqueVallevanObjectsSet != null) {
			return FillPage(GetUniqueVallevanObjectsSet, startRow, maxRows);
		}
		GetUniqueVallevanObjectsSet = new GetUniqueVallevanObjectsDataSet();
		FillPage(GetUniqueVallevanObjectsSet, startRow, maxRows);
		dataSet.Merge(GetUniqueVallevanObjectsSet);
		return 0;
	}
	/// <summary>
	/// Fill GetUniqueVallevanObjectsDataSet with data.
	/// Assumes 'Get' Data Access Methodology where input to
	/// the SELECT is passed in as ID, and output from
	/// the SELECT is returned as an ADO.NET DataReader.  Requires that the correct 'filterX'
	/// and 'setParametersX' APIs have already been called.
	/// <param name="dataSet">
	/// </param>
	/// <returns>
	/// Count of records returned by the datastore
	/// </returns>
	/// </summary>
	public virtual int Fill(GetUniqueVallevanObjectsDataSet dataSet)
	{
		// The application id must already have been given by an earlier call that set the fill
		// parameters; otherwise this throws ArgumentException.
		if (fillDataParameters != null) {
			Fill(dataSet, fillDataParameters[0].Value.ToString());
		} else {
			throw new System.ArgumentException();
		}
		return 0;
	}
	/// <summary>
	/// Fill GetUniqueVallevanObjectsDataSet with data with data within a range of rows.
	/// Assumes 'Get' Data Access Methodology where input to
	/// the SELECT is passed in as ID, and output from
	/// the SELECT is returned as an ADO.NET DataReader.  Requires that the correct 'filterX'
	/// and 'setParametersX' APIs have already been called.
	/// <param name="dataSet">
	/// </param>
	/// <returns>
	/// Count of records returned by the datastore
	/// </returns>
	/// </summary>
	public virtual int FillPage(GetUniqueVallevanObjectsDataSet dataSet, int startRow, int maxRows)
	{
		if (fillDataParameters != null) {
			FillPage(dataSet, fillDataParameters[0].Value.ToString(), startRow, maxRows);
		} else {
			throw new System.ArgumentException();
		}
		return 0;
	}

	/// <summary>
	/// This runs the SELECT and adds rows to GetUniqueVallevanObjectsSet, skipping startRow rows and
	/// then taking at most maxRows rows. For example, startRow 20 and maxRows 10 give rows 21 to
	/// 30, and fewer if the result runs out.
	/// </summary>
	private void executePrivate(int startRow, int maxRows)
	{
		// The filter text from QueryHelper.AddFilterString goes directly before the application
		// condition, so it has to join to it. When Filter was never set, filterString is null and
		// adds nothing to the string.
		m_WhereString = " WHERE " + filterString + "  T1.`ApplicationId` = @ApplicationId";
		scmdbuf = "SELECT DISTINCT T1.`VallevanObjectName`, T2.`PermissionScope` " +
		"FROM (`Permission` T1 INNER JOIN `PermissionType` T2 ON T2.`PermissionTypeId` = T1.`PermissionTypeId`)" + m_WhereString + " " + 
		orderString + "  " ;
		// Execute statement using a DataReader to retrieve data.
		cmPermissionSelect2 = connDefault.GetCommand(scmdbuf, false);
		if (cmPermissionSelect2.IDbCommand.Parameters.Count == 0) {
			cmPermissionSelect2.IDbCommand.Parameters.Add (dsDefault.GetDbParameter("@ApplicationId",DbType.AnsiString));
		}
		cmPermissionSelect2.SetParameter(0,AV8Applica);
		cmPermissionSelect2.ErrorMask |= ErrorMask.NoUpdate;
		PermissionSelect2 = cmPermissionSelect2.FetchData();
		// Skip in the rows previously read
		while (cmPermissionSelect2.HasMoreRows && startRow > 0) {
			startRow--;
			cmPermissionSelect2.HasMoreRows = PermissionSelect2.Read();
		}
		int nRecordCount = 0;
		// A count that starts at 0 can never equal a negative maxRows, so -1 means no limit.
		while (cmPermissionSelect2.HasMoreRows && nRecordCount != maxRows) {
			m_VallevanObjectName = dsDefault.Db.GetString(PermissionSelect2, 0, ref m__VallevanObjectNameIsNull);
			m_PermissionScope = dsDefault.Db.GetInt32(PermissionSelect2, 1, ref m__PermissionScopeIsNull);
			// Move data to Bussiness Entity
			m_PermissionScope = dsDefault.Db.GetInt32(PermissionSelect2, 1, ref m__PermissionScopeIsNull);
			rowPermission = GetUniqueVallevanObjectsSet.Permission.NewPermissionRow();
			// NULL columns are stored as DBNull, not as the empty string or 0 left in the fields.
			rowPermission["VallevanObjectName"] = (m__VallevanObjectNameIsNull ? System.Convert.DBNull : m_VallevanObjectName);
			rowPermission["PermissionScope"] = (m__PermissionScopeIsNull ? System.Convert.DBNull : (object)m_PermissionScope);
			AddRowPermission();
			nRecordCount = nRecordCount + 1;
			cmPermissionSelect2.HasMoreRows = PermissionSelect2.Read();
		}
		PermissionSelect2.Close();
		// The data store is also released here, before Fill and FillPage call Cleanup again in
		// their finally blocks.
		Cleanup();
	}
	/// <summary>
	/// Release allocated resources.
	/// </summary>
	protected void Cleanup()
	{
		dsDefault.Dispose();
	}

	void AddRowPermission()
	{
		GetUniqueVallevanObjectsSet.Permission.AddPermissionRow(rowPermission);
		// Rows are accepted as they are added, so the filled dataset has no pending changes.
		rowPermission.AcceptChanges();
	}
	public String Filter {
		set {
			filterCondition = value;
			// The raw condition is kept for the getter. The form returned by QueryHelper is what
			// goes into the SQL.
			filterString = QueryHelper.AddFilterString(filterCondition);
		}
		get { return filterCondition; }
	}
	#region OrderBy Permission
	private void Init_order_Permission()
	{
		Order = new ArrayList();
	}
	/// <summary>
	/// Definitions for Order by Attributes
	/// </summary>
	public class OrderAttribute
	{
		public Attribute OrderAttributeName;
		public bool OrderAttributeAscending;
		public string OrderAttributeString;
		/// <summary>
		/// Class constructor. Creates a new OrderAttribute object
		/// </summary>
		/// <param name="orderAttributeName">
		/// Attribute value by which a order clause is constructed
		/// </param> 
		/// <param name="orderAttributeAscending">
		/// Specify if order is ascending or descending
		/// </param> 
		public OrderAttribute(Attribute orderAttributeName, bool orderAttributeAscending)
		{
			OrderAttributeName = orderAttributeName;
			OrderAttributeAscending = orderAttributeAscending;
			// The enum value indexes attributeNames, so the enum order and that array must stay in
			// step.
			OrderAttributeString = GetUniqueVallevanObjectsDataAdapter.attributeNames[(int)OrderAttributeName];
		}
		/// <summary>
		/// Class constructor. Creates a new ascending OrderAttribute object
		/// </summary>
		/// <param name="orderAttributeName">
		/// Attribute value by which a order clause is constructed
		/// </param> 
		public OrderAttribute(Attribute orderAttributeName)
		{
			OrderAttributeName = orderAttributeName;
			OrderAttributeAscending = true;
			OrderAttributeString = GetUniqueVallevanObjectsDataAdapter.attributeNames[(int)OrderAttributeName];
		}
	}
	public enum Attribute
	{
		VallevanObjectName,
		PermissionScope,
	}
	/// <summary>
	/// Entries are SQL column references with table aliases, indexed by Attribute. They are placed
	/// into ORDER BY without escaping.
	/// </summary>
	private static  string[] attributeNames = new string[]{
		"T1.`VallevanObjectName`",
		"T2.`PermissionScope`",
	};
	#endregion OrderBy Permission
	/// <summary>
	/// Get attribute name based on Attribute enum value
	/// </summary>
	/// <param name="attribute">
	/// Attribute enum value for which attribute name is returned
	/// </param>
	public static string GetAttributeName(Attribute attribute)
	{
		return attributeNames[(int)attribute];
	}
	void Initialize()
	{
	resourceManager = Vallevan.Utils.ResourceManager.Instance;
	resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", System.Reflection.Assembly.GetExecutingAssembly());
	AV8Applica = "";
	scmdbuf = "";
	m_WhereString = "";
	m_RecordCount = 0;
	m__VallevanObjectNameIsNull = false;
	m_VallevanObjectName = "";
	m__PermissionScopeIsNull = false;
	m_PermissionScope = 0;
		// An explicit Transaction is kept. Without one, the transaction stored in the thread's
		// named data slot is used, which may also be null.
		if (Transaction == null || Transaction == m_SlotTransaction) {
			Transaction = m_SlotTransaction = (IDbTransaction) System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
		}
	}
}
/// <summary>
/// This opens the same DISTINCT query as the adapter and hands back the open reader. The caller
/// must call Dispose or Close to release the reader, the connection and the data store.
/// </summary>
public class GetUniqueVallevanObjectsDataReader : IDisposable
{	IDbTransaction daCurrentTransaction;
	IDbTransaction m_SlotTransaction;
	DataStore dsDefault;
	ReadWriteConnection connDefault;
	ReadWriteCommand cmPermissionSelect3;
	IDataReader PermissionSelect3;
	String filterCondition;
	String filterString;
	String filterStringCond;
	String orderString;
	String reverseOrderString;
	ArrayList orderArray;
	String scmdbuf;
	String m_WhereString;
	Boolean m_Disposed;
	Boolean m_Closed;

	/// <summary>
	/// GetUniqueVallevanObjectsDataReader constructor.
	/// </summary>
	public GetUniqueVallevanObjectsDataReader()
	{
		#region OrderBy Permission
		Init_order_Permission();
		orderString = GetOrderString(Order, true);
		reverseOrderString = GetOrderString(Order, false);
	}
	#endregion OrderBy Permission

	/// <summary>
	/// Actuall initialization of data objects
	/// </summary>
	private void init_reader()
	{
		Initialize();
		orderString = GetOrderString(Order, true);
		reverseOrderString = GetOrderString(Order, false);
		// A new data store is created on each Open, because Dispose releases the previous one.
		dsDefault = new DataStore(new MySQLDriverHandler(), "MySQLDriverCS", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
		m_Disposed = false;
		// This overrides the m_Closed value set by Initialize. Open then sets it back to false.
		m_Closed = true;
	}
	/// <summary>
	/// Current IDbTransaction value
	/// </summary>
	public System.Data.IDbTransaction Transaction {
		set { daCurrentTransaction = value; }
		get { return daCurrentTransaction; }
	}
	/// <summary>
	/// Read rows from Permission table. Assumes 'Get' Data Access Methodology where
	/// input to the SELECT is passed in as ID, and output from
	/// the SELECT is returned as an ADO.NET DataReader.
	/// <returns>
	/// DataReader for results 
	/// </returns>
	/// </summary>
	public IDataReader Open(string applicationId)
	{
		init_reader();
		m_Closed = false;
		connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
		m_WhereString = " WHERE " + filterString + "  T1.`ApplicationId` = @ApplicationId";
		scmdbuf = "SELECT DISTINCT T1.`VallevanObjectName`, T2.`PermissionScope` " +
		"FROM (`Permission` T1 INNER JOIN `PermissionType` T2 ON T2.`PermissionTypeId` = T1.`PermissionTypeId`)" + m_WhereString + " " + 
		orderString + "  " ;
		// Execute statement using a DataReader to retrieve data.
		cmPermissionSelect3 = connDefault.GetCommand(scmdbuf, false);
		if (cmPermissionSelect3.IDbCommand.Parameters.Count == 0) {
			cmPermissionSelect3.IDbCommand.Parameters.Add (dsDefault.GetDbParameter("@ApplicationId",DbType.AnsiString));
		}
		cmPermissionSelect3.SetParameter(0,applicationId);
		cmPermissionSelect3.ErrorMask |= ErrorMask.NoUpdate;
		// Without a transaction, the configured reader behavior is used. Inside a transaction,
		// Default is used so the transaction's connection is left alone when the reader closes.
		PermissionSelect3 = cmPermissionSelect3.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
		return PermissionSelect3;
	}
	/// <summary>
	/// Release allocated resources.
	/// </summary>
	public void Dispose()
	{
		// The flag is set before releasing anything, so a second Dispose or Close does nothing
		// even if the first one threw partway.
		if (!m_Disposed) {
			m_Disposed = true;
			// The nested finally blocks make sure the connection is closed and the data store is
			// released even when an earlier step throws.
			try {
				if (PermissionSelect3 != null) PermissionSelect3.Close();
			} finally {
				try {
					if (connDefault != null) connDefault.Close();
				}
				finally
				{
					Cleanup();
				}
			}
		}
	}
	/// <summary>
	/// Release allocated resources.
	/// </summary>
	public void Close()
	{
		// Close and Dispose are the same operation.
		Dispose();
	}
	/// <summary>
	/// Current Order values
	/// </summary>
	public ArrayList Order {
		set { orderArray = value; }
		get { return orderArray; }
	}
	/// <summary>
	/// Obtains order string to include within SQL
	/// </summary>
	///  <param name="ListOrder">
	/// Current order list
	/// </param> 
	/// <param name="AscendingOrder">
	/// Specify if order is ascending or descending
	/// </param>
	/// <returns>
	/// Order string
	/// </returns> 
	public static string GetOrderString(ArrayList ListOrder, bool AscendingOrder)
	{
		string OrderString = "";
		string OrderSeparator = "";
		if (ListOrder.Count > 0) {
			OrderSeparator = " ORDER BY ";
		}
		foreach (OrderAttribute orderitem in ListOrder) {
			if (orderitem.OrderAttributeAscending == AscendingOrder) {
				OrderString = OrderString + OrderSeparator + ' ' + orderitem.OrderAttributeString;
			} else {
				OrderString = OrderString + OrderSeparator + ' ' + orderitem.OrderAttributeString + " DESC";
			}
			OrderSeparator = ", ";
		}
		return OrderString;
	}
	public String Filter {
		set {
			filterCondition = value;
			filterString = QueryHelper.AddFilterString(filterCondition);
		}
		get { return filterCondition; }
	}
	#region OrderBy Permission
	private void Init_order_Permission()
	{
		Order = new ArrayList();
	}
	/// <summary>
	/// Definitions for Order by Attributes
	/// </summary>
	public class OrderAttribute
	{
		public Attribute OrderAttributeName;
		public bool OrderAttributeAscending;
		public string OrderAttributeString;
		/// <summary>
		/// Class constructor. Creates a new OrderAttribute object
		/// </summary>
		/// <param name="orderAttributeName">
		/// Attribute value by which a order clause is constructed
		/// </param> 
		/// <param name="orderAttributeAscending">
		/// Specify if order is ascending or descending
		/// </param> 
		public OrderAttribute(Attribute orderAttributeName, bool orderAttributeAscending)
		{
			OrderAttributeName = orderAttributeName;
			OrderAttributeAscending = orderAttributeAscending;
			// The enum order must match attributeNames, since the enum value is used as the index.
			OrderAttributeString = attributeNames[(int)OrderAttributeName];
		}
		/// <summary>
		/// Class constructor. Creates a new ascending OrderAttribute object
		/// </summary>
		/// <param name="orderAttributeName">
		/// Attribute value by which a order clause is constructed
		/// </param> 
		public OrderAttribute(Attribute orderAttributeName)
		{
			OrderAttributeName = orderAttributeName;
			OrderAttributeAscending = true;
			OrderAttributeString = attributeNames[(int)OrderAttributeName];
		}
	}
	public enum Attribute
	{
		VallevanObjectName,
		PermissionScope,
	}
	private static  string[] attributeNames = new string[]{
		"T1.`VallevanObjectName`",
		"T2.`PermissionScope`",
	};
	#endregion OrderBy Permission
	/// <summary>
	/// Get attribute name based on Attribute enum value
	/// </summary>
	/// <param name="attribute">
	/// Attribute enum value for which attribute name is returned
	/// </param>
	public static string GetAttributeName(Attribute attribute)
	{
		return attributeNames[(int)attribute];
	}
	/// <summary>
	/// Release allocated resources.
	/// </summary>
	protected void Cleanup()
	{
		if (dsDefault != null) dsDefault.Dispose();
	}

	void Initialize()
	{
	m_Disposed = false;
	m_Closed = false;
	scmdbuf = "";
	m_WhereString = "";
		// An explicit Transaction is kept. Without one, the transaction stored in the thread's
		// named data slot is used.
		if (Transaction == null || Transaction == m_SlotTransaction) {
			Transaction = m_SlotTransaction = (IDbTransaction) System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
		}
	}
}
}
