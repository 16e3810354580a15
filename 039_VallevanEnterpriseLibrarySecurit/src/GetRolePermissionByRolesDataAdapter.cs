/*
 * Reads rows that join RolePermission with Permission, PermissionType and Role, filtered by a list
 * of role names and one application id, into a typed RolePermissionDataSet, and counts those rows.
 * The Fill and FillPage overloads that take the filter values first ask the shared cache. On a
 * miss they reset per-call state with Initialize, get a connection on the current transaction,
 * store the filter in the fill parameters and in AV8Applica and AV9RoleNam, and rebuild the order
 * strings from Order. They then run executePrivate, which builds the SELECT text and copies
 * fetched rows into the set before the result is cached. The overloads without filter values read
 * back the values stored by an earlier filtered call, and Update throws.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Resources;
using System.Reflection;
using System.Data.OleDb;
using System.Collections;
using Vallevan.Data;
using Vallevan.Utils;
using Vallevan.Caching;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL
{
	/// <summary>
	///	This class is used to retrieve the RolePermission table rows when the
	/// ApplicationId and RoleName columns match the given values.
	/// </summary>
	public class GetRolePermissionByRolesDataAdapter: IDataAdapter,
		    Vallevan.EnterpriseLibrary.Security.Database.DataSets.IGetRolePermissionByRolesDataAdapter
	{

	    /// <summary>
	    /// Target set of the current fill; executePrivate and AddRowRolepermission add their rows
	    /// to it.
	    /// </summary>
	    private RolePermissionDataSet GetRolePermissionByRolesSet;

		/// <summary>
		/// Transaction passed when a connection is requested; it stays null until the caller sets
		/// it or Initialize takes one from the thread slot.
		/// </summary>
		private IDbTransaction daCurrentTransaction = null;
		/// <summary>
		/// Last transaction taken from the thread slot, so Initialize can tell a slot transaction
		/// apart from one the caller set.
		/// </summary>
		private IDbTransaction m_SlotTransaction;

	    private string filterCondition;
	    private string filterString;
	    private string filterStringCond;
	    private string orderString;
	    private string reverseOrderString;
		private ArrayList orderArray;
		/// <summary>
		/// Built once by GetFillParameters and kept; holds the ApplicationId and RoleName values of
		/// the last filtered call, which the overloads without filter values read back.
		/// </summary>
		private DbParameter[] fillDataParameters = null;
	    /// <summary>
	    /// Row being built for the current record inside executePrivate.
	    /// </summary>
	    private RolePermissionDataSet.RolePermissionRow rowRolePermission;

	    public GetRolePermissionByRolesDataAdapter()
	    {
			// The store is created only here, once per adapter; Cleanup disposes it after each
			// fill or count, and later calls use this same instance.
			dsDefault = new DataStore(new MySQLDriverHandler(), "MySQLDriverCS",
			    Configuration.ConnectionString,
				Vallevan.Data.VallevanTransaction.TransactionSlotName);

	        // Order starts empty, so both order strings start as empty text and queries stay
	        // unordered until Order holds entries.
	        Init_order_Rolepermission();
	        orderString = GetOrderString(Order, true);
	        reverseOrderString = GetOrderString(Order, false);
	    }		

		/// <summary>
		/// Gets or sets the transaction to be used when fetching data
		/// </summary>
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
		/// Gets or sets the order of the table to be used when fetching data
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
		/// <summary>
		/// Returns the string that will be appended to the Select statement
		///	to order the result rows
		/// </summary>
		public static string GetOrderString(ArrayList ListOrder, bool AscendingOrder)
		{
			// Example: Order holding RoleName ascending, then PermissionId not ascending, with
			// AscendingOrder true gives " ORDER BY  T4.`RoleName`,  T1.`PermissionId` DESC"; with
			// false, DESC moves to RoleName. A null list throws, and an element that is not an
			// OrderAttribute fails the cast.
			string returnedOrderString = "";
			string orderSeparator = "";
			
			if (ListOrder.Count > 0)
			{
				orderSeparator= " ORDER BY ";
			}
			foreach ( OrderAttribute orderAttribute in ListOrder)
			{
				if (orderAttribute.OrderAttributeAscending == AscendingOrder)
					returnedOrderString += orderSeparator + " " + orderAttribute.OrderAttributeString;
				else
					returnedOrderString += orderSeparator + " " + orderAttribute.OrderAttributeString + " DESC";
					
				// Every term after the first is joined with a comma instead of ORDER BY.
				orderSeparator= ", ";
			}
			return returnedOrderString;
		}	public MissingMappingAction MissingMappingAction
		{
			get
			{
				return MissingMappingAction.Passthrough;
			}
			// Assignments are ignored, so the value read is always Passthrough.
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
			// Assignments are ignored, so the value read is always Ignore.
			set
			{
			}
		}
	
		public ITableMappingCollection TableMappings
		{
			get
			{
		 		// A new empty collection is returned on each read, so mappings added to it are not
		 		// kept.
		 		DataTableMappingCollection collectionTableMappings = new DataTableMappingCollection();
				return collectionTableMappings;
			}
		}
	
		public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
		{
		    // Sends nothing to the database; it returns the tables the set already holds, and
		    // schemaType is not used.
		    DataTable[] returnDataSet = new DataTable[dataSet.Tables.Count];
		    dataSet.Tables.CopyTo(returnDataSet, 0);
		    return returnDataSet;
		}

		public virtual int Update(DataSet dataSet)
		{
            // The adapter only reads, so any Update call throws.
            throw new InvalidOperationException();
		}

		public virtual IDataParameter[] GetFillParameters()
		{
			// Parameters are built on the first call only; later calls return the same objects and
			// SetFillParameters just changes their values.
			if (fillDataParameters == null)
			{
				// Looks the provider factory up by its invariant name; GetFactory throws when that
				// provider is not registered.
				DbProviderFactory factory = DbProviderFactories.GetFactory ( "MySQLDriverCS");
				
				DbParameter applicationIdParam = factory.CreateParameter();
				applicationIdParam.ParameterName = "ApplicationId";
				applicationIdParam.DbType = DbType.AnsiString;				
				
				DbParameter roleNameParam = factory.CreateParameter();
				roleNameParam.ParameterName = "RoleName";
				roleNameParam.DbType = DbType.AnsiString;				
				
				fillDataParameters = new DbParameter[] { applicationIdParam, roleNameParam };
			}
			
			return fillDataParameters;
		}
		
		private void SetFillParameters( string applicationId, string[] roleName )
		{
			// Makes sure the array exists before it is written. The RoleName parameter holds the
			// whole string array, which the overloads without filter values cast back to string[].
			GetFillParameters();
			fillDataParameters[0].Value = applicationId;
			fillDataParameters[1].Value = roleName;
		}

	    public virtual int Fill(RolePermissionDataSet dataSet, string applicationId, string[] roleName)
	    {
			Vallevan.Caching.Cache cacheStore = EnterpriseLibrary.Instance.GetCache();
			
			// The cache key is the method name plus the application id and role names; when
			// Retrieve reports a hit, the database is not queried.
			if ( !cacheStore.Retrieve( dataSet, "Fill", FillMethod.Fill, new string[]{"ApplicationId", "RoleName"}, new object[] { applicationId, roleName } ) )
			{
		        // Resets per-call fields and picks up the thread-slot transaction before the
		        // connection is requested with it.
		        Initialize();
			
		        connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				this.GetRolePermissionByRolesSet = dataSet;
				SetFillParameters( applicationId, roleName );
				AV8Applica = applicationId;
				AV9RoleNam = roleName;
				// Order may have changed since construction, so both order strings are rebuilt for
				// this call.
				orderString = GetOrderString(Order, true);
				reverseOrderString = GetOrderString(Order, false);
				try
				{	
           			// startRow 0 with maxRows -1 builds a query without LIMIT and copies every
           			// matching row.
           			this.executePrivate(0, -1 );
					
           			// Add runs only after executePrivate returns; if it throws, nothing is cached
           			// and finally still disposes the store.
           			cacheStore.Add( dataSet, "Fill", FillMethod.Fill, new string[]{"ApplicationId", "RoleName"}, new object[] { applicationId, roleName }, Configuration.Cache.PrettyOften);
           		}
				finally
				{
           			Cleanup();
           		}
			}
			// Returns 0 rather than a row count, on both a cache hit and a miss.
			return 0;
	    }
		
	    public virtual int FillPage(RolePermissionDataSet dataSet, string applicationId, string[] roleName, int startRow, int maxRows)
	    {
			Vallevan.Caching.Cache cacheStore = EnterpriseLibrary.Instance.GetCache();
			
			// startRow and maxRows are part of the cache key, so each page is cached on its own.
			if ( !cacheStore.Retrieve( dataSet, "FillPage", FillMethod.FillPage, new string[]{"ApplicationId", "RoleName"}, new object[] { applicationId, roleName }, startRow, maxRows ) )
			{
				Initialize();
		
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				this.GetRolePermissionByRolesSet = dataSet;
				SetFillParameters( applicationId, roleName );
				AV8Applica = applicationId;
				AV9RoleNam = roleName;
				orderString = GetOrderString(Order, true);
				reverseOrderString = GetOrderString(Order, false);
				try	
				{
           			// Example: startRow 20 and maxRows 10 give "LIMIT 20,10", and the loop copies
           			// at most 10 rows.
           			this.executePrivate(startRow, maxRows );
					
           			cacheStore.Add( dataSet, "FillPage", FillMethod.FillPage, new string[]{"ApplicationId", "RoleName"}, new object[] { applicationId, roleName }, startRow, maxRows, Configuration.Cache.PrettyOften);
           		}
				finally
				{
           			Cleanup();
           		}
			}
			return 0;
	    }
		
		/// <summary>
		/// Returns the number of records in the query
		/// </summary>
		public virtual int GetRecordCount(string applicationId, string[] roleName)
		{
			try	
			{
				// Skips the cache and Initialize; storing the values here also lets a later Fill
				// or FillPage without filter values reuse them.
				SetFillParameters( applicationId, roleName );
				
            	return this.GetInternalRecordCount(applicationId, roleName);
			}
			finally
			{
           		Cleanup();
            }
		}

		private int GetInternalRecordCount(string applicationId, string[] roleName)
	    {
	        connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
	        // Same joins and filter as executePrivate, so the count matches the rows an unpaged
	        // Fill returns.
	        scmdbuf = "SELECT COUNT(*) FROM (((`RolePermission` T1 INNER JOIN `Permission` T2 ON T2.`PermissionId` = T1.`PermissionId`) INNER JOIN `PermissionType` T3 ON T3.`PermissionTypeId` = T2.`PermissionTypeId`) INNER JOIN `Role` T4 ON T4.`RoleId` = T1.`RoleId`)";
	        // ValueList turns the role names into the IN list.
	        scmdbuf += " WHERE (" + dsDefault.ValueList(roleName, "T4.`RoleName` IN (", ")") + ")";
	        // The application id goes in as a quoted literal: backslashes are doubled, then single
	        // quotes, so a'b\c becomes a''b\\c.
	        scmdbuf += " and (T2.`ApplicationId` = '" + Vallevan.Utils.StringUtil.StringReplace(Vallevan.Utils.StringUtil.StringReplace(applicationId,"\\","\\\\"),"'","''") + "')";

	        cmRolePermissionSelect1 = connDefault.GetCommand(scmdbuf, false);

	        // Adds error logging to whatever flags the command's mask already has.
	        cmRolePermissionSelect1.ErrorMask |= ErrorMask.LogErrors;

	        // The count is read straight from the returned reader without a Read call; a NULL
	        // count becomes 0.
	        this.RolePermissionSelect1 = cmRolePermissionSelect1.FetchData();

	        // Fetches Record #
	        m_RecordCount = (RolePermissionSelect1.IsDBNull(0) ? 0 : RolePermissionSelect1.GetInt32(0));
        
	        // Closes sentence
	        RolePermissionSelect1.Close();
        
	        // Returns value
	        return m_RecordCount;
	    }

		/// <summary>
		/// Fills the passed DataSet with the data returned by the query
		/// </summary>
	    public virtual int Fill(DataSet dataSet)
	    {
		    // A typed set is filled in place; any other set gets a new typed set that is filled
		    // and then merged into it.
		    this.GetRolePermissionByRolesSet = dataSet as RolePermissionDataSet;
		    if ( this.GetRolePermissionByRolesSet != null)
		    {
			    return this.Fill(this.GetRolePermissionByRolesSet);
		    }
		    
			this.GetRolePermissionByRolesSet = new RolePermissionDataSet();

		    this.Fill(this.GetRolePermissionByRolesSet);

		    dataSet.Merge(this.GetRolePermissionByRolesSet);

		    return 0;
	    }
		
		/// <summary>
		/// Fills the passed DataSet with the data returned by the query
		/// </summary>
	    public virtual int FillPage(DataSet dataSet, int startRow, int maxRows)
	    {
		    this.GetRolePermissionByRolesSet = dataSet as RolePermissionDataSet;
		    if ( this.GetRolePermissionByRolesSet != null)
		    {
			    return this.FillPage(this.GetRolePermissionByRolesSet, startRow, maxRows);
		    }
		    
			this.GetRolePermissionByRolesSet = new RolePermissionDataSet();

		    this.FillPage(this.GetRolePermissionByRolesSet, startRow, maxRows);

		    dataSet.Merge(this.GetRolePermissionByRolesSet);

		    return 0;
	    }
	    /// <summary>
	    /// This method is used to fill the result of the query using the data
		/// in the parameters used to call this method.
		/// </summary>
	    public virtual int Fill(RolePermissionDataSet dataSet)
	    {
	    // Needs an earlier Fill, FillPage or GetRecordCount with filter values to have stored the
	    // parameters; before that it throws ArgumentException.
	    if ( fillDataParameters != null )
	    {
	        this.Fill(dataSet, fillDataParameters[0].Value.ToString(), (string[])fillDataParameters[1].Value);
		}
		else
			throw (new ArgumentException());

	    return 0;
	    }
	    
	    /// <summary>
	    /// This method is used to fill the result of the query using the data
		/// in the parameters used to call this method.
		/// It returns only a Page of the data.
		/// </summary>
	    public virtual int FillPage(RolePermissionDataSet dataSet, int startRow, int maxRows)
	    {
		if ( fillDataParameters != null )
		{
	        this.FillPage(dataSet, fillDataParameters[0].Value.ToString(), (string[])fillDataParameters[1].Value, startRow, maxRows);
		}
		else
			throw (new ArgumentException());
		
	    return 0;
	    }
	
	    /// <summary>
	    /// This method returns a page of the "RolePermission" table when the
	    /// "ApplicationId" and "RoleName" columns match the given values.
	    /// </summary>
	    private void executePrivate(int startRow, int maxRows )
	    {
	        // Gets WHERE by attributes
	        sDynWhereString = "";
	        // Takes the filter from AV9RoleNam and AV8Applica, set by the caller just before this
	        // runs, not from the parameter array.
	        sDynWhereString += " WHERE (" + dsDefault.ValueList(AV9RoleNam, "T4.`RoleName` IN (", ")") + ")";
	        sDynWhereString += " and (T2.`ApplicationId` = '" + Vallevan.Utils.StringUtil.StringReplace(Vallevan.Utils.StringUtil.StringReplace(AV8Applica,"\\","\\\\"),"'","''") + "')";

			sDynOrderString = orderString;
			sDynRevOrderString = reverseOrderString;

			// Null becomes empty text so the concatenation below adds nothing.
			sDynOrderString = (sDynOrderString == null)? "" : sDynOrderString;
			sDynRevOrderString = (sDynRevOrderString == null)? "" : sDynRevOrderString;

			// A negative maxRows means no LIMIT. Otherwise startRow 0 gives "LIMIT maxRows", and a
			// nonzero startRow gives MySQL's "LIMIT offset,count"; maxRows 0 gives "LIMIT 0" and
			// no rows.
			if ( maxRows >= 0 )
			{
				if ( startRow == 0 )
					scmdbuf = " SELECT T1.`RoleId`, T1.`PermissionId`, T2.`VallevanObjectName`, T2.`PermissionName`, T3.`PermissionScope`, T3.`PermissionTypeDescription`, T4.`RoleName`, T2.`PermissionTypeId`, T2.`ApplicationId` FROM (((`RolePermission` T1 INNER JOIN `Permission` T2 ON T2.`PermissionId` = T1.`PermissionId`) INNER JOIN `PermissionType` T3 ON T3.`PermissionTypeId` = T2.`PermissionTypeId`) INNER JOIN `Role` T4 ON T4.`RoleId` = T1.`RoleId`)" + sDynWhereString + sDynOrderString + " LIMIT " + maxRows;
				else
					scmdbuf = " SELECT T1.`RoleId`, T1.`PermissionId`, T2.`VallevanObjectName`, T2.`PermissionName`, T3.`PermissionScope`, T3.`PermissionTypeDescription`, T4.`RoleName`, T2.`PermissionTypeId`, T2.`ApplicationId` FROM (((`RolePermission` T1 INNER JOIN `Permission` T2 ON T2.`PermissionId` = T1.`PermissionId`) INNER JOIN `PermissionType` T3 ON T3.`PermissionTypeId` = T2.`PermissionTypeId`) INNER JOIN `Role` T4 ON T4.`RoleId` = T1.`RoleId`)" + sDynWhereString + sDynOrderString + " LIMIT " + startRow + "," + maxRows;
			}
			else
				scmdbuf = "SELECT T1.`RoleId`, T1.`PermissionId`, T2.`VallevanObjectName`, T2.`PermissionName`, T3.`PermissionScope`, T3.`PermissionTypeDescription`, T4.`RoleName`, T2.`PermissionTypeId`, T2.`ApplicationId` FROM (((`RolePermission` T1 INNER JOIN `Permission` T2 ON T2.`PermissionId` = T1.`PermissionId`) INNER JOIN `PermissionType` T3 ON T3.`PermissionTypeId` = T2.`PermissionTypeId`) INNER JOIN `Role` T4 ON T4.`RoleId` = T1.`RoleId`)" + sDynWhereString + sDynOrderString;

			cmRolePermissionSelect2 = connDefault.GetCommand(scmdbuf, false);

	        cmRolePermissionSelect2.ErrorMask |= ErrorMask.LogErrors;

	        this.RolePermissionSelect2 = cmRolePermissionSelect2.FetchData();

		// i counts copied rows; with maxRows -1 it never equals maxRows, so only HasMoreRows ends
		// the loop.
		int i = 0;
            // HasMoreRows decides whether the first row exists, and Read updates it after each
            // copied row.
            while (cmRolePermissionSelect2.HasMoreRows && i != maxRows)
            {
	            // Each Get call reports a NULL column through its ref flag, which decides below
	            // whether the row receives DBNull.
	            m_RoleId = dsDefault.Db.GetInt32(this.RolePermissionSelect2, 0, ref m__RoleIdIsNull);
	            m_PermissionId = dsDefault.Db.GetInt32(this.RolePermissionSelect2, 1, ref m__PermissionIdIsNull);
	            m_VallevanObjectName = dsDefault.Db.GetString(this.RolePermissionSelect2, 2, ref m__VallevanObjectNameIsNull);
	            m_PermissionName = dsDefault.Db.GetString(this.RolePermissionSelect2, 3, ref m__PermissionNameIsNull);
	            m_PermissionScope = dsDefault.Db.GetInt32(this.RolePermissionSelect2, 4, ref m__PermissionScopeIsNull);
	            m_PermissionTypeDescription = dsDefault.Db.GetString(this.RolePermissionSelect2, 5, ref m__PermissionTypeDescriptionIsNull);
	            m_RoleName = dsDefault.Db.GetString(this.RolePermissionSelect2, 6, ref m__RoleNameIsNull);
	            m_PermissionTypeId = dsDefault.Db.GetInt32(this.RolePermissionSelect2, 7, ref m__PermissionTypeIdIsNull);
	            m_ApplicationId = dsDefault.Db.GetString(this.RolePermissionSelect2, 8, ref m__ApplicationIdIsNull);
	            m_VallevanObjectName = dsDefault.Db.GetString(this.RolePermissionSelect2, 2, ref m__VallevanObjectNameIsNull);
	            m_PermissionName = dsDefault.Db.GetString(this.RolePermissionSelect2, 3, ref m__PermissionNameIsNull);
	            m_PermissionTypeId = dsDefault.Db.GetInt32(this.RolePermissionSelect2, 7, ref m__PermissionTypeIdIsNull);
	            m_ApplicationId = dsDefault.Db.GetString(this.RolePermissionSelect2, 8, ref m__ApplicationIdIsNull);
	            m_PermissionScope = dsDefault.Db.GetInt32(this.RolePermissionSelect2, 4, ref m__PermissionScopeIsNull);
	            m_PermissionTypeDescription = dsDefault.Db.GetString(this.RolePermissionSelect2, 5, ref m__PermissionTypeDescriptionIsNull);
	            m_RoleName = dsDefault.Db.GetString(this.RolePermissionSelect2, 6, ref m__RoleNameIsNull);
                this.rowRolePermission = this.GetRolePermissionByRolesSet.RolePermission.NewRolePermissionRow();
                // DBNull is stored for a NULL column so the typed row keeps the value as missing
                // instead of 0 or empty text.
                this.rowRolePermission["RoleId"] = (m__RoleIdIsNull ? (object)System.Convert.DBNull : m_RoleId);
                this.rowRolePermission["PermissionId"] = (m__PermissionIdIsNull ? (object)System.Convert.DBNull : m_PermissionId);
                this.rowRolePermission["VallevanObjectName"] = (m__VallevanObjectNameIsNull ? (object)System.Convert.DBNull : m_VallevanObjectName);
                this.rowRolePermission["PermissionName"] = (m__PermissionNameIsNull ? (object)System.Convert.DBNull : m_PermissionName);
                this.rowRolePermission["PermissionScope"] = (m__PermissionScopeIsNull ? (object)System.Convert.DBNull : m_PermissionScope);
                this.rowRolePermission["PermissionTypeDescription"] = (m__PermissionTypeDescriptionIsNull ? (object)System.Convert.DBNull : m_PermissionTypeDescription);
                this.rowRolePermission["RoleName"] = (m__RoleNameIsNull ? (object)System.Convert.DBNull : m_RoleName);
                // Adds the row to the set and counts it toward maxRows.
                AddRowRolepermission ();
                i++;
	            // Reads next record of communication cursor
	            cmRolePermissionSelect2.HasMoreRows = this.RolePermissionSelect2.Read();
            } // End while

	        // Closes sentence
	        RolePermissionSelect2.Close();

	        // Disposes the store once reading ends; Fill and FillPage call Cleanup again in their
	        // finally blocks.
	        Cleanup();
	    }
		
		/// <summary>
		/// Release the data
		/// </summary>
		protected void Cleanup()
		{
			dsDefault.Dispose();
		}
	
	    private void AddRowRolepermission ()
	    {
	        this.GetRolePermissionByRolesSet.RolePermission.AddRolePermissionRow (this.rowRolePermission);
	        // AcceptChanges marks the added row Unchanged, so a filled set shows no pending
	        // inserts.
	        this.rowRolePermission.AcceptChanges();
	    }
		
		private void Init_order_Rolepermission()
		{
	        Order = new ArrayList();
		}
		
		/// <summary>
		/// Each value indexes attributeNames, so the two must stay in the same order.
		/// </summary>
		public enum Attribute
		{
			RoleId = 0,
			PermissionId = 1,
			VallevanObjectName = 2,
			PermissionName = 3,
			PermissionScope = 4,
			PermissionTypeDescription = 5,
			RoleName = 6,
		}
		
		/// <summary>
		/// One ORDER BY term; GetOrderString compares OrderAttributeAscending with the requested
		/// direction to decide whether to add DESC.
		/// </summary>
		public class OrderAttribute 
		{
			public Attribute OrderAttributeName;
			public bool OrderAttributeAscending;
			public string OrderAttributeString;
			
			public OrderAttribute( Attribute orderAttributeName, bool orderAttributeAscending)
			{
				OrderAttributeName =  orderAttributeName;
				OrderAttributeAscending = orderAttributeAscending;
				OrderAttributeString = attributeNames[(int)OrderAttributeName];
			}

			/// <summary>
			/// Without a direction the term is ascending.
			/// </summary>
			public OrderAttribute( Attribute orderAttributeName)
			{
				OrderAttributeName =  orderAttributeName;
				OrderAttributeAscending = true;
				OrderAttributeString = attributeNames[(int)OrderAttributeName];
			}
		}
		
		/// <summary>
		/// Column names by Attribute value, using the table aliases T1 to T4 that the queries use
		/// and quoted with backticks for MySQL.
		/// </summary>
		private static string[] attributeNames = {
			"T1." + '`' + "RoleId" + '`',
			"T1." + '`' + "PermissionId" + '`',
			"T2." + '`' + "VallevanObjectName" + '`',
			"T2." + '`' + "PermissionName" + '`',
			"T3." + '`' + "PermissionScope" + '`',
			"T3." + '`' + "PermissionTypeDescription" + '`',
			"T4." + '`' + "RoleName" + '`'
		};
		
		/// <summary>
		/// A value outside 0 to 6 throws IndexOutOfRangeException.
		/// </summary>
		public static string GetAttributeName( Attribute attribute)
		{
			return attributeNames[(int)attribute];
		}
				
		private void Initialize()
		{
       		// Resets per-query and per-row fields so values from an earlier call do not carry into
       		// this one.
       		resourceManager = Vallevan.Utils.ResourceManager.Instance;
       		resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", Assembly.GetExecutingAssembly());

			AV8Applica = "";
			scmdbuf = "";
			m_RecordCount =  0;
			sDynWhereString = "";
			sDynOrderString = "";
			sDynRevOrderString = "";
			m__RoleIdIsNull =  false;
			m_RoleId =  0;
			m__PermissionIdIsNull =  false;
			m_PermissionId =  0;
			m__VallevanObjectNameIsNull =  false;
			m_VallevanObjectName = "";
			m__PermissionNameIsNull =  false;
			m_PermissionName = "";
			m__PermissionScopeIsNull =  false;
			m_PermissionScope =  0;
			m__PermissionTypeDescriptionIsNull =  false;
			m_PermissionTypeDescription = "";
			m__RoleNameIsNull =  false;
			m_RoleName = "";
			m__PermissionTypeIdIsNull =  false;
			m_PermissionTypeId =  0;
			m__ApplicationIdIsNull =  false;
			m_ApplicationId = "";
			
			// The thread-slot transaction is used only when no transaction was set explicitly; one
			// taken from the slot is read again on each call.
			if ( this.Transaction == null || this.Transaction == m_SlotTransaction)
			{
           		// GetData returns null when nothing is stored in the slot, which leaves
           		// Transaction null.
           		this.Transaction = m_SlotTransaction = (IDbTransaction)System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot( Vallevan.Data.VallevanTransaction.TransactionSlotName ));
			}
		}
		// DataStore for the MySQL server
		private DataStore dsDefault;
		// Resources
	    private	System.Resources.ResourceManager resourceManager;
	    private System.Resources.ResourceManager resourceManagerTables;
		// Database Connections
		ReadWriteConnection connDefault;
		// Command
		ReadWriteCommand cmRolePermissionSelect1;
		// Command
		ReadWriteCommand cmRolePermissionSelect2;
		// Data readers logic names
		IDataReader RolePermissionSelect1;
		IDataReader RolePermissionSelect2;
		
		// Initialized  instance variables
	    string AV8Applica = "";
	    string[] AV9RoleNam;
	    string scmdbuf = "";
	    int m_RecordCount =  0;
	    string sDynWhereString = "";
	    string sDynOrderString = "";
	    string sDynRevOrderString = "";
	    bool m__RoleIdIsNull =  false;
	    int m_RoleId =  0;
	    bool m__PermissionIdIsNull =  false;
	    int m_PermissionId =  0;
	    bool m__VallevanObjectNameIsNull =  false;
	    string m_VallevanObjectName = "";
	    bool m__PermissionNameIsNull =  false;
	    string m_PermissionName = "";
	    bool m__PermissionScopeIsNull =  false;
	    int m_PermissionScope =  0;
	    bool m__PermissionTypeDescriptionIsNull =  false;
	    string m_PermissionTypeDescription = "";
	    bool m__RoleNameIsNull =  false;
	    string m_RoleName = "";
	    bool m__PermissionTypeIdIsNull =  false;
	    int m_PermissionTypeId =  0;
	    bool m__ApplicationIdIsNull =  false;
	    string m_ApplicationId = "";
	}
}
