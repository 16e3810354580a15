/*
 * Loads the `Role` rows whose `RoleName` is in a given list into a GetRolesByNamesDataSet, through
 * a MySQL DataStore. The typed Fill and FillPage overloads first ask the library cache for a
 * stored result. On a miss they run Initialize, open a connection, store the names in the single
 * fill parameter and in AV8RoleNam, and rebuild the ORDER BY strings from Order. They then call
 * executePrivate, which builds the SELECT and copies rows into the Role table, and finally add the
 * result to the cache. The parameterless and DataSet overloads reuse the names kept in the fill
 * parameter, and GetRecordCount runs a COUNT(*) with the same WHERE clause. All query state lives
 * in instance fields, so calls on one instance overwrite each other's state.
 */
using System;
using System.Data;
using System.Resources;
using System.Reflection;
using System.Collections;
using Vallevan;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL
{
    public class GetRolesByNamesDataAdapter : IDataAdapter, Vallevan.EnterpriseLibrary.Security.Database.DataSets.IGetRolesByNamesDataAdapter
    {
        /// <summary>
        /// Target of the current fill; executePrivate and AddRowRole write rows into its Role
        /// table, so it must be set before executePrivate runs.
        /// </summary>
        private Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetRolesByNamesDataSet GetRolesByNamesSet;
        private IDbTransaction daCurrentTransaction;
        /// <summary>
        /// Remembers the transaction last taken from the thread's named data slot, so Initialize
        /// can tell a slot transaction from one assigned through Transaction.
        /// </summary>
        private IDbTransaction m_SlotTransaction;

        public GetRolesByNamesDataAdapter()
        {
            // Built once per adapter with the MySQL driver handler, the configured connection
            // string and the transaction slot name; every fill and count gets its connection from
            // this store.
            dsDefault = new Vallevan.Data.DataStore(new Vallevan.Data.MySQLDriverHandler(),  "MySQLDriverCS", Configuration.ConnectionString, Vallevan.Data.VallevanTransaction.TransactionSlotName );
            
							
			Init_order_Role();
			// Order starts empty here, so both strings start as empty strings; the fills rebuild
			// them on each call, so changes made to Order later still apply.
			orderString = GetOrderString( Order, true );
			reverseOrderString = GetOrderString( Order, false );
        }

		#region Transaction property
        public IDbTransaction Transaction
        {
            get { return this.daCurrentTransaction; }
            set
            {
                // An assigned transaction survives Initialize; only a null value or the slot's own
                // transaction is replaced from the thread slot.
                this.daCurrentTransaction = value;
            }
        }
		#endregion Transaction property

		#region Filter properties
		private string filterCondition;
		private string filterString;
		private string filterStringCond;
		#endregion

		#region Order properties
		private string orderString;
		private string reverseOrderString;
		private ArrayList orderArray;
		public ArrayList Order
		{
            get { return this.orderArray; }
            set {
                this.orderArray = value;
            }
		}
		
		// Create a SQL ORDER By clause out of ArrayList of Order Attributes
		// NOTE: This is a static method.
        public static string GetOrderString(ArrayList ListOrder, bool AscendingOrder)
        {
            string strReturn = "";
            string separator = "";

            // An empty list yields an empty string, so no ORDER BY clause is added; a null list
            // throws NullReferenceException here.
            if (ListOrder.Count > 0)
            {
                separator = " ORDER BY ";
            }

            // Every element must be an OrderAttribute or the foreach cast throws
            // InvalidCastException. Example: one ascending RoleId attribute gives " ORDER BY
            // `RoleId`" for AscendingOrder true and " ORDER BY  `RoleId` DESC" for false, so the
            // false call reverses each attribute's own direction.
            foreach (OrderAttribute SO in ListOrder)
            {
                if (SO.OrderAttributeAscending == AscendingOrder)
                {
                    strReturn = strReturn + separator + " " + SO.OrderAttributeString;
                }
                else
                {
                    strReturn = strReturn + separator + " " + SO.OrderAttributeString + " DESC";
                }

                // Only the first attribute is preceded by ORDER BY; each later one is joined with
                // a comma.
                separator = ", ";
            }

            return strReturn;
        }
		#endregion Order properties


		#region DataAdapter properties
		/// <summary>
		/// Both mapping properties report fixed values and discard whatever is assigned to them.
		/// </summary>
		public MissingMappingAction MissingMappingAction
        {
            get { return MissingMappingAction.Passthrough; }
            set { ; }
        }

        public MissingSchemaAction MissingSchemaAction
        {
            get { return MissingSchemaAction.Ignore; }
            set { ; }
        }

        public ITableMappingCollection TableMappings
        {
            get
            {
                // A new empty collection is returned on each call, so mappings added to it are
                // lost.
                System.Data.Common.DataTableMappingCollection collectionReturn = new System.Data.Common.DataTableMappingCollection();
                return collectionReturn;
            }
        }

        public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
        {
            // Returns the tables already present in dataSet without reading any schema from the
            // database; schemaType is not used.
            DataTable[] tablesReturn = new DataTable[dataSet.Tables.Count];
            dataSet.Tables.CopyTo(tablesReturn, 0);
            return tablesReturn;
        }

        public virtual int Update(DataSet dataSet)
        {
            // The adapter only reads, so every Update call throws.
            throw(new System.InvalidOperationException());
        }
		#endregion

		#region Fill methods
		#region Fill Parameters
		private System.Data.Common.DbParameter[] fillDataParameters;

        public virtual IDataParameter[] GetFillParameters()
        {
            // Created once and then reused, so the same array instance backs SetFillParameters and
            // the parameterless fills.
            if (fillDataParameters == null)
            {
                // GetFactory throws ArgumentException if no provider with this invariant name is
                // registered.
                System.Data.Common.DbProviderFactory dbProviderFactoryReturn = System.Data.Common.DbProviderFactories.GetFactory("MySQLDriverCS");
                System.Data.Common.DbParameter parameter_1 = dbProviderFactoryReturn.CreateParameter();
																										parameter_1.ParameterName = "RoleName";
																										parameter_1.DbType = System.Data.DbType.AnsiString;
				// A single parameter; index 0 is the one that SetFillParameters and the
				// parameterless fills use.
				fillDataParameters = new System.Data.Common.DbParameter[] {parameter_1};
            }
            return fillDataParameters;
        }
        
        /// <summary>
        /// The value is stored on every call. The parameterless Fill and FillPage read the
        /// role names back from this parameter.
        /// </summary>
        private void SetFillParameters(string[] roleName)
        {
            if (fillDataParameters == null)
            {
                GetFillParameters();
            }
            fillDataParameters[0].Value = roleName;
        }
		#endregion

		// Methods to fill dataset with a whole table
        public virtual int Fill(Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetRolesByNamesDataSet dataSet, string[] roleName)
        {
            // When Retrieve returns true no query runs; the cache key combines the method name,
            // the fill kind and the role names.
            if (!Vallevan.EnterpriseLibrary.EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "Fill", Vallevan.Caching.FillMethod.FillWhole, new String [] {"RoleName"}, new object [] {roleName}))
            {

				Initialize();
				connDefault = dsDefault.GetReadWriteConnection( daCurrentTransaction );
				// The names go into the fill parameter, for later parameterless calls, and into
				// AV8RoleNam, which executePrivate reads to build its WHERE clause.
				GetRolesByNamesSet = dataSet;				SetFillParameters(roleName);
				AV8RoleNam = roleName;
                                // Rebuilt on each call so changes made to Order since construction
                                // are applied.
                                orderString = GetOrderString(Order, true);
                                reverseOrderString = GetOrderString(Order, false);
				try
				{
					// A start row of 0 and maxRows of -1 mean no LIMIT and no row cap in
					// executePrivate.
					executePrivate(0, -1);

					// Reached only if executePrivate returned without throwing, so a failed query
					// is never cached.
					Vallevan.EnterpriseLibrary.EnterpriseLibrary.Instance.GetCache().Add(dataSet, "Fill", Vallevan.Caching.FillMethod.FillWhole, new String [] {"RoleName"}, new object [] {roleName}, Configuration.Cache.PrettyOften);
				}
				finally
				{
					// DataReader cleanup code
					Cleanup();
				}
            }
			// Returns 0 whether rows were loaded or came from the cache, so the result is not a
			// row count.
			return( 0);
		}

		// Methods to fill dataset with an arbitrary range
        public virtual int FillPage(Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetRolesByNamesDataSet dataSet, string[] roleName, int startRow, int maxRows)
        {
            // startRow and maxRows are part of the cache key, so each page is cached separately.
            if (!Vallevan.EnterpriseLibrary.EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPage", Vallevan.Caching.FillMethod.FillPaged, new String [] {"RoleName"}, new object [] {roleName}, startRow, maxRows))
            {
				Initialize();
				connDefault = dsDefault.GetReadWriteConnection( daCurrentTransaction );
				GetRolesByNamesSet = dataSet;				SetFillParameters(roleName);
				AV8RoleNam = roleName;
                                orderString = GetOrderString(Order, true);
                                reverseOrderString = GetOrderString(Order, false);
				try
				{
					executePrivate(startRow, maxRows);

					Vallevan.EnterpriseLibrary.EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPage", Vallevan.Caching.FillMethod.FillPaged, new String [] {"RoleName"}, new object [] {roleName}, startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally
				{
					// DataReader cleanup code
					Cleanup();
				}
			 }
			return(0);
		}
		#endregion

		#region GetRecordCount method
        public virtual int GetRecordCount(string[] roleName)
        {
            try
            {
                // The names are stored for later parameterless fills. Unlike the fills, this path
                // neither calls Initialize nor consults the cache, so the transaction is the
                // Transaction property as it stands.
                SetFillParameters(roleName);
                return GetInternalRecordCount(roleName);
            }
            finally
            {
                // DataReader cleanup code
                Cleanup();
            }
        }

        private int GetInternalRecordCount(string[] roleName)
        {
			connDefault = dsDefault.GetReadWriteConnection( daCurrentTransaction );
            m_RecordCount = 0;
            // Uses the same WHERE clause as executePrivate, so the count matches the rows a whole
            // Fill would load.
            scmdbuf = "SELECT COUNT(*) FROM " + "`Role`";
            scmdbuf = scmdbuf + " WHERE (" + dsDefault.ValueList(roleName, "`RoleName` IN (", ")") + ")";
			cmRoleSelect1 = connDefault.GetCommand(scmdbuf, false);
                cmRoleSelect1.ErrorMask |= Vallevan.Data.ErrorMask.SetToNull;
            RoleSelect1 = cmRoleSelect1.FetchData();
            // A NULL count is reported as 0.
            m_RecordCount = RoleSelect1.IsDBNull(0)? 0: RoleSelect1.GetInt32(0);
            RoleSelect1.Close();
            return m_RecordCount;
        }
		#endregion

		#region DataAdapter Fill methods
		// Methods to fill dataset with a whole table
        public virtual int Fill(DataSet dataSet)
        {
            // A typed data set is filled in place from the stored names; any other DataSet gets a
            // fresh typed set that is merged in afterwards. Both paths throw ArgumentException
            // when no names have been stored yet.
            GetRolesByNamesSet = dataSet as Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetRolesByNamesDataSet;
            if (GetRolesByNamesSet != null) 
            {
				return( Fill(GetRolesByNamesSet));
            }

            GetRolesByNamesSet = new Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetRolesByNamesDataSet();
            Fill (GetRolesByNamesSet );
            // Merge copies the Role table of the temporary typed set into the caller's data set.
            dataSet.Merge(GetRolesByNamesSet);
			return( 0);
		}

		// Methods to fill dataset with an arbitrary range
        public virtual int FillPage(DataSet dataSet, int startRow, int maxRows)
        {
            // Same dispatch as Fill(DataSet), with the page bounds passed on.
            GetRolesByNamesSet = dataSet as Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetRolesByNamesDataSet;
            if (GetRolesByNamesSet != null) 
            {
				return( FillPage(GetRolesByNamesSet, startRow, maxRows));
			}
            GetRolesByNamesSet = new Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetRolesByNamesDataSet();
            FillPage(GetRolesByNamesSet, startRow, maxRows);
            dataSet.Merge(GetRolesByNamesSet);
			return(0);
		}
		#endregion

		// Methods to fill dataset with a whole table
        public virtual int Fill(Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetRolesByNamesDataSet dataSet)
        {
            // Fills with the stored name list and throws ArgumentException unless GetFillParameters
            // or a filtered fill has already run on this instance.
            if (fillDataParameters != null)
			{
				// A null stored value is replaced by an empty array before the filtered Fill runs.
				Fill( dataSet, (string[]) fillDataParameters[0].Value ?? new string[] {});
			}
			else
			{
				throw(new System.ArgumentException());
			}
			return( 0);
		}

		// Methods to fill dataset with an arbitrary range
        public virtual int FillPage(Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetRolesByNamesDataSet dataSet, int startRow, int maxRows)
        {
            if (fillDataParameters != null)
			{
				// Same as the parameterless Fill, but passes the page bounds to the filtered
				// FillPage.
				FillPage( dataSet, (string[]) fillDataParameters[0].Value ?? new string[] {}, startRow, maxRows);
			}
			else
			{
				throw(new System.ArgumentException());
			}
			return( 0);
		}

		#region Execution method
		// NOTE: This is a private method.
        private void executePrivate(int startRow, int maxRows)
        {
			// BEGIN Prepare Dynamic WHERE clause code
            sDynWhereString = "";
            // ValueList builds the IN list from AV8RoleNam, so Fill or FillPage must have set it
            // first.
            sDynWhereString = sDynWhereString + " WHERE (" + dsDefault.ValueList(AV8RoleNam, "`RoleName` IN (", ")") + ")";

			// END Prepare Dynamic WHERE clause code

			// BEGIN Prepare Dynamic Order BY clause code
            sDynOrderString = orderString;
            sDynRevOrderString = reverseOrderString;

			// Avoid NULL values in the concatenation below...
			sDynOrderString = sDynOrderString ?? "";
			// The null checks cover order strings left null; after the constructor or a fill they
			// are already strings.
			sDynRevOrderString = sDynRevOrderString ?? "";

			// END Prepare Dynamic ORDER BY clause code

            // Optimized paging SQL statements for different DBMSs

            if (maxRows >= 0)
            {
                // MySQL LIMIT takes offset,count: startRow 20 with maxRows 10 gives LIMIT 20,10,
                // that is rows 21 to 30, while startRow 0 with maxRows 10 gives LIMIT 10. maxRows
                // 0 gives LIMIT 0 and no rows.
                if (startRow == 0)
                    // First page
                    scmdbuf = " SELECT `RoleId`, `RoleName` FROM `Role`" + sDynWhereString + sDynOrderString + " LIMIT " + maxRows.ToString() + "";
                else
                    // Others
                    scmdbuf = " SELECT `RoleId`, `RoleName` FROM `Role`" + sDynWhereString + sDynOrderString + " LIMIT " + startRow.ToString() + "," + maxRows.ToString() + "";
            }
            else
            {
                // A negative maxRows, as sent by the whole-table Fill, leaves out LIMIT entirely.
                scmdbuf = "SELECT `RoleId`, `RoleName` FROM " + "`Role`" + sDynWhereString + sDynOrderString + "";
			}

			cmRoleSelect2 = connDefault.GetCommand(scmdbuf, false);
                cmRoleSelect2.ErrorMask |= Vallevan.Data.ErrorMask.SetToNull;

			RoleSelect2 = cmRoleSelect2.FetchData();
            int count = 0;
            // The loop also stops after maxRows rows; with maxRows -1 count never equals it, so
            // every row is read. HasMoreRows is tested before any Read call here, so the loop
            // relies on FetchData having set it for the first row.
            while (cmRoleSelect2.HasMoreRows && (count != maxRows))
            {
                // The ref flags report NULL columns; the RoleId flag decides what goes into the
                // row below.
                m_RoleId = dsDefault.Db.GetInt32(RoleSelect2, 0, ref m__RoleIdIsNull);
                m_RoleName = dsDefault.Db.GetString(RoleSelect2, 1, ref m__RoleNameIsNull);
                rowRole = GetRolesByNamesSet.Role.NewRoleRow();
                // A NULL RoleId is stored as DBNull instead of the value in m_RoleId.
                rowRole["RoleId"] = m__RoleIdIsNull ? System.Convert.DBNull : (object)m_RoleId;
                AddRowRole();
                count++;
                cmRoleSelect2.HasMoreRows = RoleSelect2.Read();
			}
			// The reader is closed on the normal path only; if reading throws, the finally in Fill
			// or FillPage still runs Cleanup.
			RoleSelect2.Close();

			// DataReader cleanup code
			Cleanup();
		}
		#endregion

		#region IDataReader cleanup
        /// <summary>
        /// Disposes the data store; executePrivate calls it and the finally blocks of Fill and
        /// FillPage call it again, so the store is disposed more than once per fill.
        /// </summary>
        protected void Cleanup()
        {
		// 	DataReader cleanup code goes here
			dsDefault.Dispose();
		}
		#endregion

		#region AddRow methods
		// AddRow method for joined tables
        private void AddRowRole()
        {
			GetRolesByNamesSet.Role.AddRoleRow(rowRole);
			// AcceptChanges marks each loaded row Unchanged, so the data set does not report the
			// rows as pending inserts.
			rowRole.AcceptChanges();
		}
		#endregion

		#region Row variables
		private Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetRolesByNamesDataSet.RoleRow rowRole;
		#endregion

		private void Init_order_Role()
        {

            // The default order is empty, so queries carry no ORDER BY until the caller sets
            // Order.
            Order = new ArrayList();
                }

		private int m_RecordCount;
		#region colsRole enum
		/// <summary>
		/// Each member's numeric value indexes attributeNames, so a new member needs a matching
		/// entry there or OrderAttribute and GetAttributeName throw IndexOutOfRangeException.
		/// </summary>
		public enum Attribute
        {
			RoleId,
		}
		
		// Static array of Order Attribute names defined by colsRole enum
		private static string[] attributeNames = {"`RoleId`"};

		#region OrderAttribute inner class
		public class OrderAttribute
		{ 
            public GetRolesByNamesDataAdapter.Attribute OrderAttributeName;
			public bool OrderAttributeAscending;
			
			public string OrderAttributeString;
		
            public OrderAttribute(GetRolesByNamesDataAdapter.Attribute orderAttributeName, bool orderAttributeAscending)
			{
				OrderAttributeName = orderAttributeName;
				OrderAttributeAscending = orderAttributeAscending;
                // The quoted column name is resolved once here and later concatenated into the
                // ORDER BY clause by GetOrderString.
                OrderAttributeString = GetRolesByNamesDataAdapter.attributeNames[(int)OrderAttributeName];
    		}

            public OrderAttribute(GetRolesByNamesDataAdapter.Attribute orderAttributeName)
			{
				OrderAttributeName = orderAttributeName;
				// The one-argument constructor defaults to ascending.
				OrderAttributeAscending = true;
                OrderAttributeString = GetRolesByNamesDataAdapter.attributeNames[(int)OrderAttributeName];
			}
		}
		#endregion OrderAttribute inner class

		#endregion colsRole enum

        // Returns the DB Table Column name that maps the enumerated Attribute
        public static string GetAttributeName(GetRolesByNamesDataAdapter.Attribute attribute)
        {
            return attributeNames[(int)attribute];
        }

		#region Initialize method
        private void Initialize()
        {
			resourceManager = Vallevan.Utils.ResourceManager.Instance;

			// "Vallevan.Tables" must be embedded in the executing assembly before this manager can
			// look up resources.
			resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", System.Reflection.Assembly.GetExecutingAssembly());
            // Resets the per-query scratch fields so values from an earlier call do not carry into
            // this one.
            scmdbuf = "";
            m_RecordCount = 0;
            sDynWhereString = "";
            sDynOrderString = "";
            sDynRevOrderString = "";
			m__RoleIdIsNull = false;
			m_RoleId = 0;
			m__RoleNameIsNull = false;
			m_RoleName = "";

			// Thread.GetData returns null for an empty slot, which leaves Transaction null; a
			// transaction assigned directly through Transaction is kept.
			if (Transaction == null || Transaction == m_SlotTransaction)
				Transaction = m_SlotTransaction = (IDbTransaction) System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(Vallevan.Data.VallevanTransaction.TransactionSlotName));
        }
		#endregion Initialize method

		// Command declarations for non-reader methods (Fill*)
		Vallevan.Data.ReadWriteConnection connDefault;
		Vallevan.Data.ReadWriteCommand cmRoleSelect1;
		private IDataReader RoleSelect1;
		Vallevan.Data.ReadWriteCommand cmRoleSelect2;
		private IDataReader RoleSelect2;
		Vallevan.Data.DataStore dsDefault;
		string scmdbuf;
		string sDynWhereString;
		string sDynOrderString;
		string sDynRevOrderString;
        /// <summary>
        /// Role names for the pending query; written by Fill and FillPage and read by
        /// executePrivate.
        /// </summary>
        string[] AV8RoleNam;

		#region Culture-dependent message strings
		private int m_RoleId;
		private string m_RoleName;
		private System.Resources.ResourceManager resourceManager;
		private System.Resources.ResourceManager resourceManagerTables;
		/// <summary>
		/// Set by the Db getters in executePrivate when the matching column is NULL.
		/// </summary>
		bool m__RoleIdIsNull;
		bool m__RoleNameIsNull;
		#endregion

	}
}
