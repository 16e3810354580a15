/*
 * Loads RoleUser rows from MySQL into an InAdministratorRoleDataSet, keeping only rows whose role
 * is an administrator role and whose user has a given user name. Fill and FillPage first ask the
 * library cache for a stored result. The cache key is built from the user name, the Filter string
 * and the ascending order string. On a miss they reset state with Initialize, open a connection in
 * the current transaction, run executePrivate and add the loaded set to the cache. GetRecordCount
 * runs a COUNT(*) over the same joins and conditions. The user name from the last fill or count
 * stays in the fill parameters, so the overloads without a user name reuse it.
 */
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL
{
    /// <summary>
    /// The IInAdministratorRoleDataAdapter implementation for DBMS MySQL.
    /// </summary>
    public class InAdministratorRoleDataAdapter :
        System.Data.IDataAdapter,
        DataSets.IInAdministratorRoleDataAdapter
    {
        /// <summary>
        /// Target of the current fill; executePrivate adds its rows to the RoleUser table of this
        /// set, so it must be assigned before executePrivate runs.
        /// </summary>
        private DataSets.InAdministratorRoleDataSet                 InAdministratorRoleSet;

        private System.Data.IDbTransaction                daCurrentTransaction;
        /// <summary>
        /// Transaction that Initialize last took from the thread's named data slot; comparing
        /// Transaction with it tells a slot-provided transaction apart from one the caller set
        /// explicitly.
        /// </summary>
        private System.Data.IDbTransaction m_SlotTransaction;
        /// <summary>
        /// Raw text given to Filter; the queries and cache keys use filterString, which is built
        /// from it by QueryHelper.AddFilterString.
        /// </summary>
        private string                          filterCondition;
        private string                          filterString;
        private string                          filterStringCond;
        private string                          orderString;
        private string                          reverseOrderString;
        /// <summary>
        /// List of OrderAttribute items; GetOrderString casts every element to OrderAttribute, so
        /// any other element type makes building the order string fail.
        /// </summary>
        private System.Collections.ArrayList    orderArray;

        /// <summary>
        /// One-element array whose only entry holds the user name; GetFillParameters creates it
        /// lazily and SetFillParameters writes its value.
        /// </summary>
        private System.Data.Common.DbParameter[] fillDataParameters;

        private DataSets.InAdministratorRoleDataSet.RoleUserRow         rowRoleUser;

        private int             m_RecordCount;
        private int             m_RoleId;
        private int             m_UserId;
        private string          scmdbuf;
        private string          m_WhereString;
        /// <summary>
        /// Null flags paired with the m_ column values; the Db getters set them by reference, and
        /// executePrivate writes DBNull into the row wherever a flag is true.
        /// </summary>
        private bool            m__RoleIsAdministratorIsNull;
        private bool            m_RoleIsAdministrator;
        private bool            m__UserNameIsNull;
        private string          AV8UserNam;
        private string          m_UserName;
        private bool            m__RoleIdIsNull;
        private bool            m__UserIdIsNull;

        /// <summary>
        /// Data store built in the constructor with the MySQL driver and the configured connection
        /// string; Cleanup disposes it after a fill or count.
        /// </summary>
        private Vallevan.Data.DataStore dsDefault;

        private System.Resources.ResourceManager resourceManager;
        private System.Resources.ResourceManager resourceManagerTables;

        private Vallevan.Data.ReadWriteConnection connDefault;

        private Vallevan.Data.ReadWriteCommand cmRoleUserSelect1;
        private System.Data.IDataReader                RoleUserSelect1;

        private Vallevan.Data.ReadWriteCommand cmRoleUserSelect2;
        private System.Data.IDataReader                RoleUserSelect2;

        #region public InAdministratorRoleDataAdapter

        /// <summary>
        /// Constructor.
        /// </summary>
        public InAdministratorRoleDataAdapter() 
        {
            this.dsDefault = new Vallevan.Data.DataStore(new Vallevan.Data.MySQLDriverHandler(), "MySQLDriverCS", Configuration.ConnectionString, Vallevan.Data.VallevanTransaction.TransactionSlotName);

            // Order starts as an empty list, so both order strings start as "" until Order is
            // filled and a fill recomputes them.
            Init_order_Roleuser();
            orderString = GetOrderString(this.Order, true);
            reverseOrderString = GetOrderString(this.Order, false);
        }
        #endregion

        #region public IDataAdapter members

        /// <summary>
        /// The current active transaction.
        /// </summary>
        public System.Data.IDbTransaction Transaction
        {
            get
            {
                return this.daCurrentTransaction;
            }
            set
            {
                this.daCurrentTransaction = value;
            }
        }

        /// <summary>
        /// The order in which the results are returned.
        /// </summary>
        public System.Collections.ArrayList Order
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
        /// Returns a string representing the generated order statement.
        /// </summary>
        /// <param name="ListOrder">Array of attributes representing the order fields.</param>
        /// <param name="AscendingOrder">True if the order's ascending.</param>
        public static string GetOrderString(System.Collections.ArrayList ListOrder, bool AscendingOrder)
        {
            string orderString = "";
            string delimiter = "";

            // An empty list leaves the delimiter empty and the loop never runs, so the result is
            // "" and no ORDER BY clause is added.
            if (ListOrder.Count > 0)
            {
                delimiter = " ORDER BY ";
            }

            // ArrayList.ToArray(Type) throws InvalidCastException if an element is not an
            // OrderAttribute. An item whose direction matches AscendingOrder is written plain,
            // otherwise with DESC, so passing false reverses every item. Example: Order =
            // [UserName ascending, RoleIsAdministrator descending] gives " ORDER BY
            // T3.`UserName`,  T2.`RoleIsAdministrator` DESC" for true and " ORDER BY
            // T3.`UserName` DESC,  T2.`RoleIsAdministrator`" for false.
            foreach (OrderAttribute orderAttribute in (OrderAttribute[]) ListOrder.ToArray(typeof(OrderAttribute)))
            {
                if (orderAttribute.OrderAttributeAscending == AscendingOrder)
                {
                    orderString = orderString + delimiter + " " + orderAttribute.OrderAttributeString;
                }
                else
                {
                    orderString = orderString + delimiter + " " + orderAttribute.OrderAttributeString + " DESC";
                }
                // Every item after the first is joined with a comma instead of the ORDER BY
                // keyword.
                delimiter = ", ";
            }
            return orderString;
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        public System.Data.MissingMappingAction MissingMappingAction
        {
            get
            {
                return System.Data.MissingMappingAction.Passthrough;
            }
            // Assigned values are discarded, so the property keeps returning Passthrough.
            set
            {
            }
        }
        /// <summary>
        /// Not supported.
        /// </summary>
        public System.Data.MissingSchemaAction	MissingSchemaAction
        {
            get
            {
                return System.Data.MissingSchemaAction.Ignore;
            }
            // Assigned values are discarded, so the property keeps returning Ignore.
            set
            {
            }
        }
        /// <summary>
        /// Not supported.
        /// </summary>
        public System.Data.ITableMappingCollection TableMappings
        {
            get
            {
                // can't return null
                System.Data.Common.DataTableMappingCollection tableMappings = new System.Data.Common.DataTableMappingCollection();
                // A new empty collection is built on every read, so mappings added through it are
                // not kept.
                return tableMappings;
            }
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        public virtual System.Data.DataTable[]	FillSchema(System.Data.DataSet dataSet, System.Data.SchemaType schemaType)
        {
            // Returns the tables already present in dataSet without reading any schema from the
            // database; an empty set gives an empty array.
            System.Data.DataTable[] resultDataTables = new System.Data.DataTable[dataSet.Tables.Count];
            dataSet.Tables.CopyTo(resultDataTables, 0);
            return resultDataTables;
        }
        /// <summary>
        /// Not supported.
        /// </summary>
        public virtual int Update(System.Data.DataSet dataSet)
        {
            // Any call throws; rows cannot be written back through this adapter.
            throw new System.InvalidOperationException();
        }

        /// <summary>
        /// Returns the parameters needed by the current Fill function.
        /// </summary>
        public virtual System.Data.IDataParameter[] GetFillParameters()
        {
            // The array is built once and reused, so the same parameter object carries the user
            // name from one call to the next.
            if (this.fillDataParameters == null)
            {
                // DbProviderFactories.GetFactory throws ArgumentException when no provider with
                // this invariant name is registered.
                System.Data.Common.DbProviderFactory dbFactory = System.Data.Common.DbProviderFactories.GetFactory("MySQLDriverCS");
                System.Data.Common.DbParameter      parameterUserName = dbFactory.CreateParameter();
                parameterUserName.ParameterName  = "UserName";
                parameterUserName.DbType         = System.Data.DbType.AnsiString;
                this.fillDataParameters = new System.Data.Common.DbParameter[] { parameterUserName };
            }

            return this.fillDataParameters;
        }
        /// <summary>
        /// Sets the Fill paramters.
        /// Internal use only.
        /// </summary>
        private void SetFillParameters(string userName)
        {
            // Makes sure the array exists before index 0 is written; index 0 is the UserName
            // parameter, so array layout and name must stay in step.
            if (this.fillDataParameters == null)
            {
                // cache values // WARNING trigger change if ParameterName changes
                GetFillParameters();
            }

            // value setting
            this.fillDataParameters[0].Value = userName;
        }

        #endregion

        #region public IInAdministratorRoleDataAdapter

        /// <summary>
        /// Retrieves the requested records.
        /// </summary>
        /// <param name="dataSet">The DataSet where the data is loaded.</param>
        /// <param name="userName">The user name.</param>
        public virtual int Fill(DataSets.InAdministratorRoleDataSet dataSet, string userName)
        {
            // The cache key is the method name, the paging mode, and the UserName, Filter and Order
            // names and values.
            // On a hit, the DataSet is served from the cache and no query runs.
            Vallevan.Caching.Cache cache = Vallevan.EnterpriseLibrary.EnterpriseLibrary.Instance.GetCache();

            // Concatenating with "" turns a null filterString into "", so the key never holds null
            // for the filter.
            if(!cache.Retrieve(
                dataSet, 
                "Fill",
                Vallevan.Caching.FillMethod.WITHOUT_PAGING,
                new string[] { "UserName", "Filter", "Order" },
                new object[] { userName, "" + this.filterString, GetOrderString(this.Order, true) }))
            {
                // Initialize must run before the connection is requested, because it may replace
                // Transaction with the one in the thread's data slot and the connection is opened
                // in that transaction.
                Initialize();
                this.connDefault = dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
                this.InAdministratorRoleSet = dataSet;

                // The user name goes both into the fill parameters, for later overloads without a
                // user name, and into AV8UserNam, which executePrivate binds to @UserName.
                this.SetFillParameters(userName);
                this.AV8UserNam = userName;
                // Rebuilt here so changes made to Order since construction reach the query and the
                // cache key.
                orderString = GetOrderString(this.Order, true);
                reverseOrderString = GetOrderString(this.Order, false);

                try
                {
                    // startRow 0 with maxRows -1 loads every matching row with no LIMIT clause.
                    executePrivate(0, -1);

                    // The set is cached only after executePrivate returns; if the query throws,
                    // nothing is cached and the finally block still runs Cleanup.
                    cache.Add(
                        dataSet,
                        "Fill",
                        Vallevan.Caching.FillMethod.WITHOUT_PAGING,
                        new string[] { "UserName", "Filter", "Order" }, 
                        new object[] { userName, "" + this.filterString, orderString },
                        Configuration.Cache.AlmostNever);
                }
                finally
                {
                    Cleanup();
                }

            }
            // Always 0, not the number of rows loaded; the RoleUser table of dataSet holds the
            // result.
            return 0;
        }

        /// <summary>
        /// Retrieves the requested records.
        /// </summary>
        /// <param name="dataSet">The DataSet where the data is loaded.</param>
        /// <param name="userName">The user name.</param>
        /// <param name="startRow">Start returning records from this row. The first row is row 0.</param>
        /// <param name="maxRows">Maximum records to return.</param>
        public virtual int FillPage(DataSets.InAdministratorRoleDataSet dataSet, string userName, int startRow, int maxRows)
        {
            Vallevan.Caching.Cache cache = Vallevan.EnterpriseLibrary.EnterpriseLibrary.Instance.GetCache();

            // startRow and maxRows are part of the key, so each page is cached separately.
            if(!cache.Retrieve(
                dataSet, 
                "FillPage",
                Vallevan.Caching.FillMethod.WITH_PAGING,
                new string[] { "UserName", "Filter", "Order" }, 
                new object[] { userName, "" + this.filterString, GetOrderString(this.Order, true) }, 
                startRow, 
                maxRows))
            {
                Initialize();
                this.connDefault = dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
                this.InAdministratorRoleSet = dataSet;

                this.SetFillParameters(userName);
                this.AV8UserNam = userName;
                orderString = GetOrderString(this.Order, true);
                reverseOrderString = GetOrderString(this.Order, false);

                try
                {
                    // Example: startRow 20 with maxRows 10 asks for at most ten rows beginning
                    // with the twenty-first matching row.
                    executePrivate(startRow, maxRows);

                    cache.Add(
                        dataSet,
                        "FillPage",
                        Vallevan.Caching.FillMethod.WITH_PAGING,
                        new string[] { "UserName", "Filter", "Order" }, 
                        new object[] { userName, "" + this.filterString, orderString },
                        startRow, 
                        maxRows,
                        Configuration.Cache.AlmostNever);
                }
                finally
                {
                    Cleanup();
                }
            }
            // Always 0, as in Fill.
            return 0;
        }

        /// <summary>
        /// Retrieves the number of records.
        /// </summary>
        /// <param name="userName">The user name.</param>
        public virtual int GetRecordCount(string userName)
        {
            try
            {
                // Storing the name here means a later Fill or FillPage without a user name reuses
                // it.
                this.SetFillParameters(userName);
                return GetInternalRecordCount(userName);
            }
            finally
            {
                // Cleanup runs whether the count succeeds or throws.
                Cleanup();
            }
        }

        /// <summary>
        /// Retrieves the requested records.
        /// Internal use only.
        /// </summary>
        /// <param name="userName">The user name.</param>
        private int GetInternalRecordCount(string userName)
        {
            // No Initialize call happens on this path, so the connection uses whatever Transaction
            // currently holds.
            this.connDefault = this.dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
            // The count uses the same joins, conditions and Filter as the select in executePrivate,
            // so the count and a full fill agree.
            string filterbufCond = " WHERE " + this.filterString + "  (T2.`RoleIsAdministrator`) AND (T3.`UserName` = @UserName)";
            scmdbuf = "SELECT COUNT(*) FROM ((`RoleUser` T1 INNER JOIN `Role` T2 ON T2.`RoleId` = T1.`RoleId`) INNER JOIN `User` T3 ON T3.`UserId` = T1.`UserId`)" + filterbufCond + "  ";
            this.cmRoleUserSelect1 = this.connDefault.GetCommand(this.scmdbuf, false);

            #region parameters
            // The parameter is added only when the command has none; otherwise the existing first
            // parameter just receives the new value.
            if (this.cmRoleUserSelect1.IDbCommand.Parameters.Count == 0)
            {
                this.cmRoleUserSelect1.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("@UserName", System.Data.DbType.AnsiString));
            }

            this.cmRoleUserSelect1.SetParameter(0, userName);
            #endregion

            this.cmRoleUserSelect1.ErrorMask |= Vallevan.Data.ErrorMask.External;

            RoleUserSelect1 = this.cmRoleUserSelect1.FetchData();

            // No Read call comes before GetInt32, so the reader from FetchData must already sit on
            // the single result row; a NULL count reads as 0.
            this.m_RecordCount = (RoleUserSelect1.IsDBNull(0) ? 0 : RoleUserSelect1.GetInt32(0));
            RoleUserSelect1.Close();

            return m_RecordCount;
        }

        #endregion

        #region public DataAdapter methods

        /// <summary>
        /// A typed set is filled directly; any other DataSet receives the rows through a temporary
        /// typed set merged in with DataSet.Merge.
        /// </summary>
        public virtual int Fill(System.Data.DataSet dataSet)
        {
            this.InAdministratorRoleSet = dataSet as DataSets.InAdministratorRoleDataSet;

            if (this.InAdministratorRoleSet != null)
            {
                // This overload takes no user name, so the fill uses the one stored by the last
                // SetFillParameters call.
                return this.Fill(this.InAdministratorRoleSet);
            }

            this.InAdministratorRoleSet = new DataSets.InAdministratorRoleDataSet();

            this.Fill(this.InAdministratorRoleSet);
            dataSet.Merge(this.InAdministratorRoleSet);
            return 0;
        }

        public virtual int FillPage(System.Data.DataSet dataSet, int startRow, int maxRows)
        {
            InAdministratorRoleSet = dataSet as DataSets.InAdministratorRoleDataSet;

            if (this.InAdministratorRoleSet != null)
            {
                return this.FillPage(InAdministratorRoleSet, startRow, maxRows);
            }

            this.InAdministratorRoleSet = new DataSets.InAdministratorRoleDataSet();

            this.FillPage(this.InAdministratorRoleSet, startRow, maxRows);
            dataSet.Merge(this.InAdministratorRoleSet);
            return 0;
        }

        public virtual int Fill(DataSets.InAdministratorRoleDataSet dataSet)
        {

            // Throws ArgumentException when no earlier fill, count or GetFillParameters call has
            // created the parameter array.
            if (this.fillDataParameters != null)
            {
                this.Fill(dataSet, fillDataParameters[0].Value.ToString());
            }
            else
            {
                throw new System.ArgumentException();
            }
            return 0;
        }

        public virtual int FillPage(DataSets.InAdministratorRoleDataSet dataSet, int startRow, int maxRows)
        {
            if (this.fillDataParameters != null)
            {
                // Reuses the stored user name, as in Fill without a user name.
                this.FillPage(dataSet, fillDataParameters[0].Value.ToString(), startRow, maxRows);
            }
            else
            {
                throw new System.ArgumentException();
            }
            return 0;
        }
        #endregion

        #region executePrivate
        private void executePrivate(int startRow, int maxRows)
        {
            // filterString is placed verbatim ahead of the two fixed conditions: the role must be
            // an administrator role and the user name must equal @UserName.
            m_WhereString = " WHERE " + this.filterString + "  (T2.`RoleIsAdministrator`) AND (T3.`UserName` = @UserName)";

            #region Select
            // A negative maxRows means no limit, and startRow is then ignored. With a limit,
            // startRow 20 and maxRows 10 give " LIMIT 20,10" (rows 21 to 30), while startRow 0
            // gives the shorter " LIMIT 10". maxRows 0 gives LIMIT 0 and no rows.
            if (maxRows >= 0)
            {
                if (startRow == 0)
                {
                    this.scmdbuf = " SELECT T2.`RoleIsAdministrator`, T3.`UserName`, T1.`RoleId`, T1.`UserId` FROM ((`RoleUser` T1 INNER JOIN `Role` T2 ON T2.`RoleId` = T1.`RoleId`) INNER JOIN `User` T3 ON T3.`UserId` = T1.`UserId`)" + m_WhereString + orderString + " LIMIT " + maxRows;
                }
                else
                {
                    this.scmdbuf = " SELECT T2.`RoleIsAdministrator`, T3.`UserName`, T1.`RoleId`, T1.`UserId` FROM ((`RoleUser` T1 INNER JOIN `Role` T2 ON T2.`RoleId` = T1.`RoleId`) INNER JOIN `User` T3 ON T3.`UserId` = T1.`UserId`)" + m_WhereString + orderString + " LIMIT " + startRow + "," + maxRows;
                }
            }
            else
            {
                this.scmdbuf = "SELECT T2.`RoleIsAdministrator`, T3.`UserName`, T1.`RoleId`, T1.`UserId` FROM ((`RoleUser` T1 INNER JOIN `Role` T2 ON T2.`RoleId` = T1.`RoleId`) INNER JOIN `User` T3 ON T3.`UserId` = T1.`UserId`)" + m_WhereString + orderString + " ";
            }
            #endregion

            this.cmRoleUserSelect2 = this.connDefault.GetCommand(this.scmdbuf, false);

            #region parameters
            if (this.cmRoleUserSelect2.IDbCommand.Parameters.Count == 0)
            {
                this.cmRoleUserSelect2.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("@UserName", System.Data.DbType.AnsiString));
            }

            // Binds the user name the caller stored in AV8UserNam, not the value in the fill
            // parameter array.
            this.cmRoleUserSelect2.SetParameter(0, this.AV8UserNam);
            #endregion

            this.cmRoleUserSelect2.ErrorMask |= Vallevan.Data.ErrorMask.External;

            RoleUserSelect2 = this.cmRoleUserSelect2.FetchData();
            // load and store
            int count = 0;
            // Stops when the command reports no more rows or count reaches maxRows; with maxRows
            // -1 only the end of the rows stops it. Columns are read before the first Read, so the
            // reader from FetchData must already be on the first row.
            while(this.cmRoleUserSelect2.HasMoreRows && count != maxRows)
            {
                    this.m_RoleIsAdministrator = this.dsDefault.Db.GetBoolean(RoleUserSelect2, 0, ref this.m__RoleIsAdministratorIsNull);
                    this.m_UserName = this.dsDefault.Db.GetString(RoleUserSelect2, 1, ref this.m__UserNameIsNull);
                    this.m_RoleId = this.dsDefault.Db.GetInt32(RoleUserSelect2, 2, ref this.m__RoleIdIsNull);
                    this.m_UserId = this.dsDefault.Db.GetInt32(RoleUserSelect2, 3, ref this.m__UserIdIsNull);
                    this.m_RoleIsAdministrator = this.dsDefault.Db.GetBoolean(RoleUserSelect2, 0, ref this.m__RoleIsAdministratorIsNull);
                    this.m_UserName = this.dsDefault.Db.GetString(RoleUserSelect2, 1, ref this.m__UserNameIsNull);

                    // Only RoleIsAdministrator and UserName are copied into the new row; a set
                    // null flag writes DBNull instead of the value.
                    this.rowRoleUser = this.InAdministratorRoleSet.RoleUser.NewRoleUserRow();
                    this.rowRoleUser["RoleIsAdministrator"] = this.m__RoleIsAdministratorIsNull ? System.Convert.DBNull : (object)this.m_RoleIsAdministrator;
                    this.rowRoleUser["UserName"] = this.m__UserNameIsNull ? System.Convert.DBNull : (object)this.m_UserName;
                    AddRowRoleuser();

                count++;
                // Advancing the reader and storing the result in HasMoreRows drives the loop
                // condition.
                this.cmRoleUserSelect2.HasMoreRows = RoleUserSelect2.Read();
            }
            RoleUserSelect2.Close();

            // Disposes the data store here; Fill and FillPage also call Cleanup in their finally
            // blocks.
            Cleanup();
        }

        #endregion

        /// <summary>
        /// Internal use only.
        /// </summary>
        protected void Cleanup()
        {
            this.dsDefault.Dispose();
        }

        /// <summary>
        /// Internal use only.
        /// </summary>
        private void AddRowRoleuser()
        {
            // AcceptChanges marks the added row Unchanged, so after a fill the DataSet holds no
            // pending inserts for these rows.
            this.InAdministratorRoleSet.RoleUser.AddRoleUserRow(this.rowRoleUser);
            ((System.Data.DataRow)this.rowRoleUser).AcceptChanges();
        }

        /// <summary>
        /// The filtering string (comma separated).
        /// </summary>
        public string Filter
        {
            get
            {
                return this.filterCondition;
            }
            set
            {
                // filterString is rebuilt at once and is part of every query and cache key, so
                // Filter must be set before Fill, FillPage or GetRecordCount.
                this.filterCondition = value;
                this.filterString = Vallevan.Data.QueryHelper.AddFilterString(this.filterCondition);
            }
        }

        private void Init_order_Roleuser()
        {
            this.Order = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Translates an enumerated attribute into a string.
        /// </summary>
        /// <param name="attribute">The attribute the name is returned for.</param>
        public static string GetAttributeName(Attribute attribute)
        {
            // The enum value is used as an index into attributeNames, so the array order must
            // match the enum order; a value outside the enum throws IndexOutOfRangeException.
            return attributeNames[(int)attribute];
        }

        /// <summary>
        /// Initializes the adapter.
        /// Internal use only.
        /// </summary>
        private void Initialize()
        {
            this.resourceManager = Vallevan.Utils.ResourceManager.Instance;
            this.resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", System.Reflection.Assembly.GetExecutingAssembly());
            // Resets every per-fill field so values from a previous fill do not carry into the
            // next one.
            AV8UserNam = "";
            scmdbuf = "";
            m_WhereString = "";
            m_RecordCount = 0;
            m__RoleIsAdministratorIsNull = false;
            m_RoleIsAdministrator = false;
            m__UserNameIsNull = false;
            m_UserName = "";
            m__RoleIdIsNull = false;
            m_RoleId = 0;
            m__UserIdIsNull = false;
            m_UserId = 0;

            // A null Transaction, or one still equal to the transaction taken from the slot last
            // time, is replaced by whatever the thread's named data slot holds now; a transaction
            // the caller set explicitly is kept.
            if (this.Transaction == null || this.Transaction == m_SlotTransaction)
            {
                this.Transaction = m_SlotTransaction = (System.Data.IDbTransaction)System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(Vallevan.Data.VallevanTransaction.TransactionSlotName));
            }
        }


        #region Order support.
        /// <summary>
        /// The enumeration of available SortableAttribute attributes.
        /// </summary>
        public enum Attribute
        {
            RoleIsAdministrator,
            UserName
        }

        /// <summary>
        /// Column expressions indexed by Attribute; they use the T2 and T3 aliases of the select,
        /// so they only fit inside these queries.
        /// </summary>
        private static string[] attributeNames = { "T2.`RoleIsAdministrator`", "T3.`UserName`" };

        /// <summary>
        /// A single sort attribute.
        /// </summary>
        public class OrderAttribute
        {
            public Attribute OrderAttributeName;
            public bool OrderAttributeAscending;
            public string OrderAttributeString;

            /// <summary>
            /// OrderAttributeString is looked up once here from attributeNames, so the column text
            /// is fixed when the item is created.
            /// </summary>
            public OrderAttribute(Attribute orderAttributeName,
                bool orderAttributeAscending)
            {
                this.OrderAttributeName = orderAttributeName;
                this.OrderAttributeAscending = orderAttributeAscending;
                this.OrderAttributeString = attributeNames[(int)this.OrderAttributeName];
            }
            /// <summary>
            /// Without a direction argument the attribute sorts ascending.
            /// </summary>
            public OrderAttribute(Attribute orderAttributeName)
            {
                this.OrderAttributeName = orderAttributeName;
                this.OrderAttributeAscending = true;
                this.OrderAttributeString = attributeNames[(int)this.OrderAttributeName];
            }
        }
        #endregion
    }
}
