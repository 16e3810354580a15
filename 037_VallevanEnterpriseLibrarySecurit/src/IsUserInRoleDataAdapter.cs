using System;
using System.Data;
using System.Data.Common;
using System.Collections;
using System.Threading;
using Vallevan.Data;
using Vallevan.Caching;
using Vallevan.Utils;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;
using DataStoreDb2Impl = Vallevan.Data.DataStore;
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2 {
   /// <summary>
   /// Data adapter that fills an IsUserInRoleDataSet with the RoleUser rows whose role name and
   /// user name both match the two parameters. Update always throws, so it only reads.
   /// </summary>
   public class IsUserInRoleDataAdapter : IDataAdapter, IIsUserInRoleDataAdapter
   {
      #region PROCEDURE;_COMPONENT_
      private IsUserInRoleDataSet IsUserInRoleSet;

      private IDbTransaction daCurrentTransaction;
      private IDbTransaction m_SlotTransaction;
      private string filterCondition;
      private string filterString;
      private string filterStringCond;
      private string orderString;
      private string reverseOrderString;
      private ArrayList orderArray;
      private DbParameter[] fillDataParameters;
      private IsUserInRoleDataSet.RoleUserRow rowRoleUser;
      // DataSet properties
      private int m_RecordCount; // This is not a DataSet property
      private int m_RoleId;
      private int m_UserId;

      private string scmdbuf;
      String m_WhereString;
      String sWhereSep;
      // Variables AutoUpdate
      private string dktmp_char1, dktmp_char2, dktmp_char3;
      // Variables Exit
      private bool m__RoleNameIsNull;
      private bool m__UserNameIsNull;
      private bool m__RoleIdIsNull;
      private bool m__UserIdIsNull;
      private string AV8RoleNam;
      private string AV9UserNam;
      private string m_RoleName;
      private string m_UserName;
      // Connection Section
      private DataStoreDb2Impl dsDefault;
      System.Resources.ResourceManager resourceManager;
      System.Resources.ResourceManager resourceManagerTables;
      private ReadWriteConnection connDefault;
      // DataImpl statements
      private ReadWriteCommand cmRoleUserSelect1;
      private IDataReader RoleUserSelect1;
      private ReadWriteCommand cmRoleUserSelect2;
      private IDataReader RoleUserSelect2;

      public IsUserInRoleDataAdapter()
      {
		 // The data store is created once here, but every fill calls Cleanup, which disposes it
		 // again, so it is reused after each Dispose.
		 dsDefault = new DataStoreDb2Impl(new Vallevan.Data.Db2Handler(), "IBM.Data.DB2", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName); Init_order_Roleuser();
	     // Order starts empty, so both order strings are empty until Order is set and a fill
	     // rebuilds them.
	     this.orderString = GetOrderString(Order, true);
	     this.reverseOrderString = GetOrderString(Order, false);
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
      public ArrayList Order
      {
	     get
	     {
	        return this.orderArray;
	     }
	     set
	     {
                this.orderArray = value;
	     }
      } 

    /// <summary>
    /// Return the order clause
    /// </summary>
    /// <param name="ListOrder">A comma separated list of attributes names</param>
    /// <param name="AscendingOrder">true - Ascending order; false - Descending order</param>
    /// <returns></returns>
      public static string GetOrderString(System.Collections.ArrayList ListOrder, bool AscendingOrder)
      {
         // Builds the clause from the list in order. For RoleName ascending and UserName
         // descending, true gives " ORDER BY  T2.RoleName,  T3.UserName DESC"; false flips each
         // direction. An empty list gives an empty string, and a null list throws.
         string sOrder ="";
         string sComma = "";
		 if (ListOrder.Count > 0)
			sComma = " ORDER BY ";
		 // Every item must be an OrderAttribute, or the foreach cast throws InvalidCastException.
		 foreach(OrderAttribute orderItem in ListOrder)
		 {
			if (orderItem.OrderAttributeAscending == AscendingOrder)
			   sOrder += sComma + " " + orderItem.OrderAttributeString;
			else
			   sOrder += sComma + " " + orderItem.OrderAttributeString + " DESC";
			sComma = ", ";
		 }
		 return sOrder;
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
		    // A new empty collection is returned on every get, so mappings added by a caller are
		    // not kept.
		    DataTableMappingCollection tableMappings = new DataTableMappingCollection();

                    return tableMappings;
	     }
      }

      public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
      {
         // CopyTo starts at index 0 in an array of length Count, so every table is copied.
         DataTable[] dataTableSchemaArray = new DataTable[dataSet.Tables.Count];
         dataSet.Tables.CopyTo(dataTableSchemaArray, 0);
         return dataTableSchemaArray;
      }

      public virtual int Update(DataSet dataSet)
      {
         throw new System.InvalidOperationException();
      }

   	  /// <summary>
	  /// Get the fill parameters that the Data Adapter uses. Parameter values will not be 
	  /// set.
	  /// </summary>
      public virtual IDataParameter[] GetFillParameters()
      {
	     // The parameters are created once and shared by later calls. SetFillParameters overwrites
	     // their values in place, and Fill(dataSet) with no names reads them back.
	     if (this.fillDataParameters == null)
	     {
            DbProviderFactory dbProviderFactory = DbProviderFactories.GetFactory("IBM.Data.DB2");
            DbParameter paramRoleName = dbProviderFactory.CreateParameter();
            paramRoleName.ParameterName = "RoleName";
            paramRoleName.DbType = DbType.AnsiString;

            DbParameter paramUsername = dbProviderFactory.CreateParameter();
            paramUsername.ParameterName = "UserName";
            paramUsername.DbType = DbType.AnsiString;

            this.fillDataParameters = new DbParameter[]
               {
                  paramRoleName, 
                  paramUsername,
               };
	     }

	     return this.fillDataParameters;
      }

   	  /// <summary>
	  /// Set the values of the fill parameters that the Data Adapter uses.
	  /// </summary>
      private void SetFillParameters(string roleName, string userName)
      {
         if (this.fillDataParameters == null)
         {
            GetFillParameters();
         }

	     // Index 0 is the role name and index 1 the user name, matching the order of the
	     // placeholders in the SQL.
	     this.fillDataParameters[0].Value = roleName;
         this.fillDataParameters[1].Value = userName;
      }

	  /// <summary>
	  /// Fill the CachedDataSet by executing the stored Procedure.
	  /// </summary>
	  /// <param name="dataSet">The CachedDataSet to fill</param>
	  /// <param name="roleName">RoleName IN parameter</param>
	  /// <param name="userName">Username IN parameter</param>
      public virtual int Fill(IsUserInRoleDataSet dataSet, String roleName, String userName)
      {
		// On a cache hit the dataset is filled from the cache and no query runs. The key is the
		// method name plus both parameter values, the filter and the order.
		if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet,"Fill",FillMethod.Fill, new string[]{"RoleName","UserName","Filter","Order"}, new object[]{roleName,userName,filterString,GetOrderString(Order, true)}))
	   	{
            // Initialize resets AV8RoleNam and AV9UserNam to empty strings, so they must be
            // assigned after this call and before executePrivate.
            Initialize();
			// Uses the explicit transaction if one is set. Otherwise Initialize has already taken
			// it from the thread slot.
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			IsUserInRoleSet = dataSet;
			SetFillParameters(roleName, userName);
            AV8RoleNam = roleName;
            AV9UserNam = userName;
            
            // The order strings are rebuilt here so changes made to Order after construction take
            // effect.
            this.orderString = GetOrderString(Order, true);
            this.reverseOrderString = GetOrderString(Order, false);

            try
            {
			   // Start row 0 with maxRows -1 takes the unpaged branch and reads every row. The
			   // result is cached only if no exception is thrown.
			   executePrivate(0, -1);
			   EnterpriseLibrary.Instance.GetCache().Add(dataSet,"Fill",FillMethod.Fill, new string[]{"RoleName","UserName","Filter","Order"}, new object[]{roleName,userName,filterString,this.orderString}, Configuration.Cache.PrettyOften );
            }
            finally
            {
	            this.Cleanup();
            }
	    }
         
	  // Always returns 0, not the number of rows read.
	  return 0;
      }

	  /// <summary>
	  /// Fill the CachedDataSet by executing the stored Procedure and searching to the start page 
	  /// </summary>
	  /// <param name="dataSet">The CachedDataSet to fill</param>
	  /// <param name="roleName">RoleName IN parameter</param>
	  /// <param name="userName">Username IN parameter</param>
	  /// <param name="startRow">Position from which to start filling records</param>
	  /// <param name="maxRows">Maximum number of rows to return in CachedDataSet</param>
      public virtual int FillPage(IsUserInRoleDataSet dataSet, String roleName, String userName, int startRow, int maxRows)
      {
		// Paged results are cached separately for each startRow and maxRows pair.
		if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPage",FillMethod.FillPage, new string[]{"RoleName","UserName","Filter","Order"}, new object[]{roleName,userName,filterString,GetOrderString(Order, true)},startRow,maxRows))
	   	{
            Initialize();
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			IsUserInRoleSet = dataSet;
			SetFillParameters(roleName, userName);
            AV8RoleNam = roleName;
            AV9UserNam = userName;
            
            this.orderString = GetOrderString(Order, true);
            this.reverseOrderString = GetOrderString(Order, false);

            try
            {
			   // A negative maxRows ignores startRow and reads all rows.
			   executePrivate(startRow, maxRows);
			   EnterpriseLibrary.Instance.GetCache().Add(dataSet,"FillPage",FillMethod.FillPage, new string[]{"RoleName","UserName","Filter","Order"}, new object[]{roleName,userName,filterString,this.orderString},startRow, maxRows, Configuration.Cache.PrettyOften);
            }
            finally
            {
	            this.Cleanup();
            }
	    }
         
	  return 0;
      }

	  /// <summary>
	  /// Get although Record Count
	  /// </summary>
	  /// <param name="roleName">RoleName IN parameter</param>
	  /// <param name="userName">Username IN parameter</param>
      public virtual int GetRecordCount(String roleName, String userName)
      {
         try
         {
            SetFillParameters(roleName, userName);
            // Runs outside the cache and applies Filter as FillPage does.
            return GetInternalRecordCount(roleName, userName);
         }
         finally
         {
	         this.Cleanup();
         }
      }

	  /// <summary>
	  /// Get although Record Count
	  /// </summary>
	  /// <param name="roleName">RoleName IN parameter</param>
	  /// <param name="userName">Username IN parameter</param>
      private int GetInternalRecordCount(String roleName, String userName)
      {
	     
	     connDefault =  dsDefault.GetReadWriteConnection(daCurrentTransaction);
         // Same joins, filter and conditions as executePrivate, without the ordering.
         string whereString = " WHERE " + filterString + "  (T2.RoleName = ?) AND (T3.UserName = ?)";
	     scmdbuf = "SELECT COUNT(*) FROM ((RoleUser TM1 INNER JOIN Role T2 ON T2.RoleId = TM1.RoleId) INNER JOIN User T3 ON T3.UserId = TM1.UserId)" + whereString + "   FOR FETCH ONLY";
	        cmRoleUserSelect1 = connDefault.GetNewCommand(scmdbuf, false);
	        if (cmRoleUserSelect1.IDbCommand.Parameters.Count == 0) {
		       cmRoleUserSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleName", DbType.AnsiString, 255));
		       cmRoleUserSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserName", DbType.AnsiString, 255));
	        }
	        cmRoleUserSelect1.SetParameter(0, roleName);
	        cmRoleUserSelect1.SetParameter(1, userName);


            cmRoleUserSelect1.ErrorMask |= Vallevan.Data.ErrorMask.RecordNotFoundWarning;
	        RoleUserSelect1 = cmRoleUserSelect1.FetchData();
	        // COUNT(*) always returns one row. The DBNull check maps a null result to 0.
	        m_RecordCount = RoleUserSelect1.IsDBNull(0) ? 0 : RoleUserSelect1.GetInt32(0);
	        RoleUserSelect1.Close();
	        return m_RecordCount;
      }

	  /// <summary>
	  /// Fill the CachedDataSet by executing the stored Procedure.
	  /// </summary>
	  /// <param name="dataSet">The CachedDataSet to fill</param>
      public virtual int Fill(DataSet dataSet)
      {
         // A typed dataset goes straight to the overload that uses the stored parameters. Any
         // other DataSet is filled into a temporary typed set and then merged in.
         IsUserInRoleSet = dataSet as IsUserInRoleDataSet;
         if (IsUserInRoleSet != null)
         {
            return Fill(IsUserInRoleSet);
         }

         IsUserInRoleSet = new IsUserInRoleDataSet();
         Fill(IsUserInRoleSet);
         dataSet.Merge(IsUserInRoleSet);
         return 0; //there are no OUT vars
      }

	  /// <summary>
	  /// Fill the CachedDataSet by executing the stored Procedure and searching to the start page 
	  /// </summary>
	  /// <param name="dataSet">The CachedDataSet to fill</param>
	  /// <param name="startRow">Position from which to start filling records</param>
	  /// <param name="maxRows">Maximum number of rows to return in CachedDataSet</param>
      public virtual int FillPage(DataSet dataSet, int startRow, int maxRows)
      {
         IsUserInRoleSet = dataSet as IsUserInRoleDataSet;
         if (IsUserInRoleSet != null)
         {
            return FillPage(IsUserInRoleSet, startRow, maxRows);
         }

         IsUserInRoleSet = new IsUserInRoleDataSet();
         FillPage(IsUserInRoleSet, startRow, maxRows);
         dataSet.Merge(IsUserInRoleSet);
         return 0; //there are no OUT vars
      }

	  /// <summary>
	  /// Fill the CachedDataSet by executing the stored Procedure. Parameter values need to have 
	  /// been set previously.
	  /// </summary>
	  /// <param name="dataSet">The CachedDataSet to fill</param>
      public virtual int Fill(IsUserInRoleDataSet dataSet)
      {
	     if (this.fillDataParameters != null)
	     {
            // Needs SetFillParameters or an earlier named fill to have run first. A null Value
            // makes ToString throw NullReferenceException.
            Fill(
               dataSet,
               this.fillDataParameters[0].Value.ToString(), 
               this.fillDataParameters[1].Value.ToString()
               );
         }
         else
         {
            throw new ArgumentException();
         }

         return 0; //there are no OUT vars
      }

	  /// <summary>
	  /// Fill the CachedDataSet by executing the stored Procedure and searching to the start page. 
	  /// Parameter values need to have been set previously.
	  /// </summary>
	  /// <param name="dataSet">The CachedDataSet to fill</param>
	  /// <param name="startRow">Position from which to start filling records</param>
	  /// <param name="maxRows">Maximum number of rows to return in CachedDataSet</param>
      public virtual int FillPage(IsUserInRoleDataSet dataSet, int startRow, int maxRows)
      {
	     if (this.fillDataParameters != null)
	     {
            FillPage(
               dataSet,
               this.fillDataParameters[0].Value.ToString(), 
               this.fillDataParameters[1].Value.ToString(), 
               startRow, 
               maxRows
               );
          }
          else
          {
             throw new ArgumentException();
          }
      
          return 0; //there are no OUT vars
       }

      private void executePrivate(int startRow, int maxRows)
      {
	     int cRows;
	     // Load Data from DataStore
	     m_WhereString = " WHERE " + filterString + "  (T2.RoleName = ?) AND (T3.UserName = ?)";
	     if (maxRows >= 0)
	     {
		    // The first page uses FETCH FIRST. Later pages number the rows with rownumber() and
		    // keep a 1-based range; for example, startRow 20 with maxRows 10 keeps DK_PAGENUM 21
		    // to 30.
		    if (startRow == 0)
		    {
		       this.scmdbuf = "SELECT   "
		                    + GetAttributeName(Attribute.RoleName) + ", "
		                    + GetAttributeName(Attribute.UserName) + ", "
		                    + "TM1.RoleId, TM1.UserId FROM ((RoleUser TM1 "
		                    + "INNER JOIN Role T2 "
		                    + "ON T2.RoleId = TM1.RoleId) "
		                    + "INNER JOIN User T3 "
		                    + "ON T3.UserId = TM1.UserId)"
		                    + m_WhereString + orderString + " FETCH FIRST " + maxRows.ToString() + " ROWS ONLY";
		    }
		    else
		    {
		       // m_WhereString is never empty here, so sWhereSep is always " AND ", and it is not
		       // used in the query.
		       if ("".TrimEnd().Equals(m_WhereString.TrimEnd()) == true)
		          sWhereSep = " WHERE ";
		       else
		          sWhereSep = " AND ";

		       this.scmdbuf = " SELECT * FROM ( SELECT  "
		                    + GetAttributeName(Attribute.RoleName) + ", "
		                    + GetAttributeName(Attribute.UserName) + ", "
		                    + "TM1.RoleId, TM1.UserId, rownumber() OVER  ( " + ((orderString + "".TrimEnd()).Equals("".TrimEnd()) == false ? orderString : " ORDER BY TM1.RoleId ") + " ) AS DK_PAGENUM "
		                    + " FROM ((RoleUser TM1 INNER JOIN Role T2 ON T2.RoleId = TM1.RoleId) INNER JOIN User T3 ON T3.UserId = TM1.UserId) " 
		                    + m_WhereString
 		                    + " ) AS DK_PAGE WHERE DK_PAGENUM BETWEEN " + (startRow+1) + " AND " + (startRow+maxRows);
		    }
	     }
	     else
	     {
		    scmdbuf = "SELECT "
		      + GetAttributeName(Attribute.RoleName) + ", "
		      + GetAttributeName(Attribute.UserName) + ", "
		      + "TM1.RoleId, TM1.UserId FROM ((RoleUser TM1 "
		      + "INNER JOIN Role T2 "
		      + "ON T2.RoleId = TM1.RoleId) "
		      + "INNER JOIN User T3 "
		      + "ON T3.UserId = TM1.UserId)"
		      + m_WhereString + orderString +"  FOR FETCH ONLY";
	     }
	     cmRoleUserSelect2 = connDefault.GetNewCommand(scmdbuf, false);
	     if (cmRoleUserSelect2.IDbCommand.Parameters.Count == 0) {
		    cmRoleUserSelect2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleName", DbType.AnsiString, 255));
		    cmRoleUserSelect2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserName", DbType.AnsiString, 255));
	     }
	     cmRoleUserSelect2.SetParameter(0, this.AV8RoleNam);
	     cmRoleUserSelect2.SetParameter(1, this.AV9UserNam);


	     cmRoleUserSelect2.ErrorMask |= Vallevan.Data.ErrorMask.RecordNotFoundWarning;
	     RoleUserSelect2 = cmRoleUserSelect2.FetchData();
	     cRows = 0;
	     // Stops at maxRows when paging. With -1, cRows never equals it, so every row is read.
	     while (cmRoleUserSelect2.HasMoreRows && cRows != maxRows) 
	     {
		    this.m_RoleName = dsDefault.Db.GetString(RoleUserSelect2, 0, ref this.m__RoleNameIsNull);
		    this.m_UserName = dsDefault.Db.GetString(RoleUserSelect2, 1, ref this.m__UserNameIsNull);
		    // RoleId and UserId are read but never copied into the row; only the two names are
		    // stored.
		    this.m_RoleId = dsDefault.Db.GetInt32(RoleUserSelect2, 2, ref this.m__RoleIdIsNull);
		    this.m_UserId = dsDefault.Db.GetInt32(RoleUserSelect2, 3, ref this.m__UserIdIsNull);
		    this.m_RoleName = dsDefault.Db.GetString(RoleUserSelect2, 0, ref this.m__RoleNameIsNull);
		    this.m_UserName = dsDefault.Db.GetString(RoleUserSelect2, 1, ref this.m__UserNameIsNull);
		    this.rowRoleUser = IsUserInRoleSet.RoleUser.NewRoleUserRow(); 
		    this.rowRoleUser["RoleName"] = m__RoleNameIsNull ? Convert.DBNull : (object)(m_RoleName);
		    this.rowRoleUser["UserName"] = m__UserNameIsNull ? Convert.DBNull : (object)(m_UserName);
		    // AcceptChanges runs on each added row, so the filled set shows no pending inserts.
		    this.AddRowRoleuser();
		    cRows = cRows + 1;

		    cmRoleUserSelect2.HasMoreRows = RoleUserSelect2.Read();
	     }
	     RoleUserSelect2.Close();
	     // Disposes the data store here, and Fill and FillPage then dispose it again in their
	     // finally blocks.
	     Cleanup();
      }

      protected void Cleanup()
      {
	     this.dsDefault.Dispose();
      }

      private void AddRowRoleuser()
      {
	     this.IsUserInRoleSet.RoleUser.AddRoleUserRow(this.rowRoleUser);
	     this.rowRoleUser.AcceptChanges();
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
	        // The raw condition is kept for the getter. The SQL uses the string built by
	        // QueryHelper.
	        filterString = QueryHelper.AddFilterString(filterCondition);
	     }
      }
      private void Init_order_Roleuser()
      {
	     this.Order = new ArrayList();
      }

      public static string GetAttributeName(Attribute attribute)
      {
	     // The index comes from the Attribute value, so each enum value must match its position in
	     // attributeNames.
	     return attributeNames[(int)attribute];
      }
      private void Initialize()
      {
	     resourceManager = Vallevan.Utils.ResourceManager.Instance;
	     resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", System.Reflection.Assembly.GetExecutingAssembly());
         AV8RoleNam = "";
         AV9UserNam = "";
         scmdbuf = "";
	     m_WhereString = "";
	     m_RecordCount = 0;
	     sWhereSep = "";
	     dktmp_char1 = "";
	     dktmp_char2 = "";
	     dktmp_char3 = "";
	     m__RoleNameIsNull = false;
	     m_RoleName = "";
	     m__UserNameIsNull = false;
	     m_UserName = "";
	     m__RoleIdIsNull = false;
	     m_RoleId = 0;
	     m__UserIdIsNull = false;
	     m_UserId = 0;
	     // A transaction stored in the named thread slot is picked up only if none was set
	     // explicitly. Once picked up, it is read again from the slot on later calls.
	     if (this.Transaction == null || this.Transaction == m_SlotTransaction)
	     {
		    this.Transaction = m_SlotTransaction = (IDbTransaction)Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
	     }	   
      }

      /// <summary>
      /// Column names in the same order as the Attribute enum: 0 is RoleName, 1 is UserName.
      /// </summary>
      private static string[] attributeNames = new string[] {"T2.RoleName", "T3.UserName"};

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

      public enum Attribute : int
      {
	     RoleName = 0,
	     UserName = 1,
      }
   }
   #endregion
}
