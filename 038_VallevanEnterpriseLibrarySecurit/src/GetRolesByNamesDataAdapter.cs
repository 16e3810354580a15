/*
 * Loads rows of the Role table whose RoleName is in a given list of names into a
 * GetRolesByNamesDataSet, either in full or as a page, and counts such rows. Each typed Fill or
 * FillPage first asks the shared cache for a stored result keyed by method and name list. Only on
 * a miss does it run Initialize, open a connection on dsDefault, build and run the query in
 * executePrivate, and add the result to the cache. The name list is kept in fillDataParameters, so
 * the overloads without names reuse the list from the last call. Cleanup disposes dsDefault after
 * each query that runs.
 */
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries {
   using System;
   using System.Data;
   using System.Data.Common;
   using System.Data.OleDb;
   using System.Reflection;
   using System.Resources;
   using System.Threading;
   using Vallevan.Caching;
   using Vallevan.Data;
   using Vallevan.Utils;
   using Vallevan.EnterpriseLibrary;
   using Vallevan.EnterpriseLibrary.Security.Database.DataSets;

   public class GetRolesByNamesDataAdapter : System.Data.IDataAdapter, Vallevan.EnterpriseLibrary.Security.Database.DataSets.IGetRolesByNamesDataAdapter {

      /// <summary>
      /// Target set for the current fill; set by the Fill overloads and written to by
      /// executePrivate and AddRowRole.
      /// </summary>
      GetRolesByNamesDataSet GetRolesByNamesSet;

      private IDbTransaction daCurrentTransaction;
      private IDbTransaction m_SlotTransaction;
      private string filterCondition;
      private string filterString;
      private string filterStringCond;
      private string orderString;
      private string reverseOrderString;
      private System.Collections.ArrayList orderArray;
      private System.Data.Common.DbParameter[] fillDataParameters;
      private GetRolesByNamesDataSet.RoleRow rowRole;
      private int m_RecordCount;
      private int m_RoleId;
      private string scmdbuf;
      private bool m__RoleIdIsNull;
      private bool m__RoleNameIsNull;
      /// <summary>
      /// Name list read by executePrivate to build the IN condition; Fill and FillPage assign it
      /// just before executing.
      /// </summary>
      private string[] AV8RoleNam;
      private string m_RoleName;
      /// <summary>
      /// Created once in the constructor and disposed by Cleanup at the end of each query.
      /// </summary>
      DataStore dsDefault;
      private System.Resources.ResourceManager resourceManager;
      private System.Resources.ResourceManager resourceManagerTables;
      private ReadWriteConnection connDefault;
      private ReadWriteCommand cmRoleSelect1;
      private IDataReader RoleSelect1;
      private ReadWriteCommand cmRoleSelect2;
      private IDataReader RoleSelect2;

      /// <summary>
      /// Indexed by (int)Attribute, so entries must stay in enum order; RoleId (0) maps to the
      /// column text "RoleId" used in ORDER BY.
      /// </summary>
      private static string[] attributeNames = new string[]
      {
         "RoleId"
      };

      public enum Attribute
      {
         RoleId
      }

      /// <summary>
      /// One entry of the Order list; the column text is resolved once, at construction, from
      /// attributeNames.
      /// </summary>
      public class OrderAttribute
      {
         public Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries.GetRolesByNamesDataAdapter.Attribute OrderAttributeName;
         public bool OrderAttributeAscending;
         public string OrderAttributeString;

         public OrderAttribute ( Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries.GetRolesByNamesDataAdapter.Attribute orderAttributeName , bool orderAttributeAscending )
         {
            OrderAttributeName = orderAttributeName;
            OrderAttributeAscending = orderAttributeAscending;
            OrderAttributeString = attributeNames[(int) OrderAttributeName];
         }
         public OrderAttribute ( Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries.GetRolesByNamesDataAdapter.Attribute orderAttributeName )
         {
            OrderAttributeName = orderAttributeName;
            OrderAttributeAscending = true;
            OrderAttributeString = attributeNames[(int) OrderAttributeName];
         }
      }

      public GetRolesByNamesDataAdapter ( )
      {
         // Order starts empty, so both order strings start as "" and queries carry no ORDER BY
         // until entries are added.
         dsDefault = new DataStore(new ISeriesOleDbHandler() , "System.Data.OleDb" , Configuration.ConnectionString , VallevanTransaction.TransactionSlotName);
         Init_order_Role();
         orderString = GetOrderString(Order , true);
         reverseOrderString = GetOrderString(Order , false);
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
      /// Example: with Order holding RoleId ascending, true yields " ORDER BY  RoleId" and false
      /// yields " ORDER BY  RoleId DESC". An entry marked descending flips the other way. An empty
      /// list yields "", and later entries are joined with ", ".
      /// </summary>
      public static string GetOrderString ( System.Collections.ArrayList ListOrder , bool AscendingOrder )
      {
         string orderStr = "";
         string prefix = "";
         if ( ListOrder.Count > 0 )
         {
            prefix = " ORDER BY ";
         }
         // Each entry is cast to OrderAttribute, so an entry of another type throws
         // InvalidCastException.
         foreach ( OrderAttribute attribute in ListOrder )
         {
            if ( attribute.OrderAttributeAscending == AscendingOrder )
            {
               orderStr = orderStr + prefix + " " + attribute.OrderAttributeString;
            }
            else
            {
               orderStr = orderStr + prefix + " " + attribute.OrderAttributeString + " DESC";
            }
            prefix = ", ";
         }
         return orderStr;
      }

      public MissingMappingAction MissingMappingAction
      {

         // Assignments are ignored; the getter always returns Passthrough.
         set
         {
         }
         get
         {
            return MissingMappingAction.Passthrough;
         }
      }

      public MissingSchemaAction MissingSchemaAction
      {

         // Assignments are ignored; the getter always returns Ignore.
         set
         {
         }
         get
         {
            return MissingSchemaAction.Ignore;
         }
      }

      public ITableMappingCollection TableMappings
      {
         get
         {
            // A new empty collection is returned on every get, so mappings added to it are not
            // kept.
            DataTableMappingCollection TableMappings = new DataTableMappingCollection();
            return TableMappings;
         }
      }

      /// <summary>
      /// Returns the tables the dataset already has; schemaType is ignored and no schema is read
      /// from the database.
      /// </summary>
      public virtual DataTable[] FillSchema ( System.Data.DataSet dataSet , SchemaType schemaType )
      {
         DataTable[] dataTables = new DataTable[dataSet.Tables.Count];
            dataSet.Tables.CopyTo(dataTables , 0);
            return dataTables;
      }

      public virtual int Update ( System.Data.DataSet dataSet )
      {
         // The adapter only reads, so Update always throws.
         throw new InvalidOperationException();
      }

      /// <summary>
      /// Creates one OleDb parameter named RoleName on the first call. Later calls return that same
      /// array, so setting its Value changes the list the name-less Fill and FillPage use.
      /// </summary>
      public virtual IDataParameter[] GetFillParameters ()
      {
         if ( fillDataParameters == null )
         {
            System.Data.Common.DbProviderFactory dbFactory = System.Data.Common.DbProviderFactories.GetFactory("System.Data.OleDb");
                System.Data.Common.DbParameter dbParameterRoleName = dbFactory.CreateParameter();
                dbParameterRoleName.ParameterName = "RoleName";
                dbParameterRoleName.DbType = System.Data.DbType.AnsiString;
                fillDataParameters = new System.Data.Common.DbParameter[]{dbParameterRoleName};
         }
         return fillDataParameters;
      }

      /// <summary>
      /// The parameters are created on the first call, and the roleName is stored on every call.
      /// </summary>
      private void SetFillParameters ( string[] roleName )
      {
         if ( fillDataParameters == null )
         {
            GetFillParameters();
         }
         fillDataParameters[0].Value = roleName;
      }

      public virtual int Fill ( GetRolesByNamesDataSet dataSet , string[] roleName )
      {
         Cache cache = EnterpriseLibrary.Instance.GetCache();

         // The key combines the method label, the FillMethod value, the parameter names and the
         // roleName values. When Retrieve returns true, no query runs and the method returns 0.
         if (!cache.Retrieve(dataSet , "Fill" , FillMethod.Fill , new string[]{"RoleName"} , new object[]{roleName}  ))
         {
            // Must run before GetReadWriteConnection, because it can replace daCurrentTransaction
            // with the transaction held in the thread's slot.
            Initialize();

            // Using declarations.

            connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

            // Service Data.

            GetRolesByNamesSet = dataSet;
            // Stores the list so a later Fill(dataSet) without names repeats this query.
            SetFillParameters(roleName);

            // Optimized Conditions.

            AV8RoleNam = roleName;

            // Rebuilt here because Order may have been changed after construction.
            orderString = GetOrderString( Order , true );
            reverseOrderString = GetOrderString( Order , false );

            // Execute.

            try
            {
               // maxRows -1 means no limit: countMaxRows starts at 0 and only grows, so it never
               // equals -1 and reading runs to the end.
               executePrivate(0 , -1);
               // Reached only when executePrivate returns without throwing, so a failed query
               // leaves nothing in the cache.
               EnterpriseLibrary.Instance.GetCache().Add(dataSet , "Fill" , FillMethod.Fill , new string[]{"RoleName"} , new object[]{roleName} , Configuration.Cache.PrettyOften);
            }
            finally
            {
               Cleanup();
            }
         }
         // Returns 0 whatever the number of rows loaded.
         return 0;
      }

      public virtual int FillPage ( GetRolesByNamesDataSet dataSet , string[] roleName , int startRow , int maxRows )
      {
         Cache cache = EnterpriseLibrary.Instance.GetCache();

         // startRow and maxRows are part of the key, so each page is cached separately.
         if (!cache.Retrieve(dataSet , "FillPage" , FillMethod.FillPage , new string[]{"RoleName"} , new object[]{roleName} , startRow , maxRows))
         {
            Initialize();

            // Using declarations.

            connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

            // Service Data.

            GetRolesByNamesSet = dataSet;
            SetFillParameters(roleName);

            // Optimized Conditions.

            AV8RoleNam = roleName;

            orderString = GetOrderString( Order , true );
            reverseOrderString = GetOrderString( Order , false );

            // Execute.

            try
            {
               executePrivate(startRow , maxRows);
               EnterpriseLibrary.Instance.GetCache().Add(dataSet , "FillPage" , FillMethod.FillPage , new string[]{"RoleName"} , new object[]{roleName} , startRow , maxRows , Configuration.Cache.PrettyOften);
            }
            finally
            {
               Cleanup();
            }
         }
         return 0;
      }

      /// <summary>
      /// Neither asks the cache nor calls Initialize, so it uses Transaction as it currently
      /// stands. It also stores roleName as the list for later name-less fills.
      /// </summary>
      public virtual int GetRecordCount ( string[] roleName )
      {
         try
         {
            SetFillParameters(roleName);
            return GetInternalRecordCount(roleName);
         }
         finally
         {
            Cleanup();
         }
      }

      private int GetInternalRecordCount ( string[] roleName )
      {
         // Using declarations.

         connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

         // Execute statement.

         scmdbuf = "SELECT" + " COUNT(*)" + " FROM Role" ;
         // The condition text is produced by dsDefault.ValueList from the names, with "RoleName IN
         // (" and ")" passed as the surrounding text.
         scmdbuf = scmdbuf + " WHERE (" + dsDefault.ValueList(roleName , "RoleName IN (" , ")") + ")";
         scmdbuf += " FOR FETCH ONLY" ;
         cmRoleSelect1 = connDefault.GetNewCommand(scmdbuf , false);
         cmRoleSelect1.ErrorMask = cmRoleSelect1.ErrorMask | ErrorMask.EndOfFile;
         RoleSelect1 = cmRoleSelect1.FetchData();
         // A NULL count is read as 0.
         m_RecordCount = ( RoleSelect1.IsDBNull(0) ) ? (int) 0 : RoleSelect1.GetInt32(0);
         RoleSelect1.Close();
         return m_RecordCount;
      }

      public virtual int Fill ( System.Data.DataSet dataSet )
      {
         // A typed dataset goes straight to the typed overload. Any other dataset gets a fresh
         // typed set, which is filled with the stored name list and merged into it.
         GetRolesByNamesSet = dataSet as GetRolesByNamesDataSet;
         if ( GetRolesByNamesSet != null )
         {
            return Fill(GetRolesByNamesSet);
         }
         GetRolesByNamesSet = new GetRolesByNamesDataSet();
         Fill(GetRolesByNamesSet);
         dataSet.Merge(GetRolesByNamesSet);
         return 0;
      }

      public virtual int FillPage ( System.Data.DataSet dataSet , int startRow , int maxRows )
      {
         GetRolesByNamesSet = dataSet as GetRolesByNamesDataSet;
         if ( GetRolesByNamesSet != null )
         {
            return FillPage(GetRolesByNamesSet , startRow , maxRows);
         }
         GetRolesByNamesSet = new GetRolesByNamesDataSet();
         FillPage(GetRolesByNamesSet , startRow , maxRows);
         dataSet.Merge(GetRolesByNamesSet);
         return 0;
      }

      /// <summary>
      /// Throws unless the fill parameters were created earlier, for example by a previous fill.
      /// Otherwise it queries with the stored name list.
      /// </summary>
      public virtual int Fill ( GetRolesByNamesDataSet dataSet )
      {
         if ( fillDataParameters != null )
         {
            // If the stored Value is not a string array (for example null), an empty array is
            // passed instead.
            Fill(dataSet , fillDataParameters[0].Value as string[] ?? new string[0]);
         }
         else
         {
            throw new System.ArgumentException();
         }
         return 0;
      }

      public virtual int FillPage ( GetRolesByNamesDataSet dataSet , int startRow , int maxRows )
      {
         if ( fillDataParameters != null )
         {
            FillPage(dataSet , fillDataParameters[0].Value as string[] ?? new string[0] , startRow , maxRows);
         }
         else
         {
            throw new System.ArgumentException();
         }
         return 0;
      }

      /// <summary>
      /// Builds the same IN query as the count, adds orderString, then copies rows starting after
      /// startRow skipped rows, up to maxRows rows, into GetRolesByNamesSet.
      /// </summary>
      private void executePrivate ( int startRow , int maxRows )
      {
         // Execute statement.

         scmdbuf = "SELECT" + " RoleId" + ", RoleName" + " FROM Role" ;
         scmdbuf = scmdbuf + " WHERE (" + dsDefault.ValueList(AV8RoleNam , "RoleName IN (" , ")") + ")";
         scmdbuf += orderString ;
         scmdbuf += " FOR FETCH ONLY" ;
         cmRoleSelect2 = connDefault.GetNewCommand(scmdbuf , false);
         cmRoleSelect2.ErrorMask = cmRoleSelect2.ErrorMask | ErrorMask.EndOfFile;
         RoleSelect2 = cmRoleSelect2.FetchData();
         // Each skip iteration calls Read once: with startRow 2 the reader is advanced twice
         // before copying begins. The loop stops early once HasMoreRows turns false.
         while ( cmRoleSelect2.HasMoreRows && startRow > 0 )
         {
            startRow--;
            cmRoleSelect2.HasMoreRows = RoleSelect2.Read();
         }
         int countMaxRows = 0;
         // With maxRows 3, at most three rows are copied; a negative maxRows never matches, so all
         // remaining rows are copied.
         while ( cmRoleSelect2.HasMoreRows && countMaxRows != maxRows )
         {
            m_RoleId = dsDefault.Db.GetInt32(RoleSelect2 , 0 , ref m__RoleIdIsNull);
            m_RoleName = dsDefault.Db.GetString(RoleSelect2 , 1 , ref m__RoleNameIsNull);
            rowRole = GetRolesByNamesSet.Role.NewRoleRow();
            // Only RoleId is set on the new row, stored as DBNull when the column was NULL.
            rowRole["RoleId"] = ( m__RoleIdIsNull ) ? System.Convert.DBNull : (object) m_RoleId;
            AddRowRole();
            countMaxRows++;
            cmRoleSelect2.HasMoreRows = RoleSelect2.Read();
         }
         RoleSelect2.Close();
         // Disposes dsDefault once the reader is closed; the caller's finally block also calls
         // Cleanup.
         Cleanup();
      }

      protected void Cleanup() {
         
          dsDefault.Dispose();
      }

      private void AddRowRole () {
         GetRolesByNamesSet.Role.AddRoleRow(rowRole);
         // AcceptChanges marks the row Unchanged, so the dataset does not report it as a pending
         // insert.
         rowRole.AcceptChanges();
      }

      private void Init_order_Role ()
      {
         this.Order = new System.Collections.ArrayList();

      }

      public static string GetAttributeName ( GetRolesByNamesDataAdapter.Attribute attribute )
      {
         return attributeNames[(int) attribute];
      }
      /// <summary>
      /// Resets the per-query scratch fields before every fill that misses the cache.
      /// </summary>
      private void Initialize ( ) {
       this.resourceManager = Vallevan.Utils.ResourceManager.Instance;
       this.resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", System.Reflection.Assembly.GetExecutingAssembly());
            this.scmdbuf = "";
            this.m_RecordCount = 0;
            this.m__RoleIdIsNull = false;
            this.m_RoleId = 0;
            this.m__RoleNameIsNull = false;
            this.m_RoleName = "";

       // The thread slot's transaction is re-read when none is set or the current one came from
       // the slot earlier. A transaction assigned by the caller that differs from the slot's is
       // kept.
       if (Transaction == null || Transaction == m_SlotTransaction) {
          Transaction = m_SlotTransaction = (System.Data.IDbTransaction) System.Threading.Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
       }

      }
   }

}
