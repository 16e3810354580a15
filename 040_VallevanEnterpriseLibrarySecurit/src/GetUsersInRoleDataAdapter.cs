/*
 * Loads the user names that belong to one named role from an Oracle database into the RoleUser
 * table of a GetUsersInRoleDataSet. The rows can be narrowed by a user-name prefix and cut to one
 * page. The Fill and FillPage overloads first ask the EnterpriseLibrary cache for a stored result.
 * On a miss they reset state, take a connection from the DataStore for the current transaction and
 * store the arguments in fields, then call executePrivate, which builds the SQL text, reads the
 * rows and appends them; the filled set is then cached. GetRecordCount runs a COUNT(*) with the
 * same filter, and ordering comes from the Order list of OrderAttribute items, turned into ORDER
 * BY text by GetOrderString.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Reflection;
using System.Resources;
using System.Collections;
using System.Threading;
using System.Configuration;
using Vallevan.Utils;
using Vallevan.Data;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;
using Vallevan.Caching;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle {
    /// <summary>
    /// Database Fill Method: GetUsersInRole
    /// </summary>
     /// <title>Database Fill Class</title>
    /// <summary>
        /// This Data Access Component is used to fill the DB with
        /// the DataAdapter pattern.
        /// Implements the Fill method for method GetUsersInRole
        /// It is used to retrieve the table RoleUser.
        /// </summary>
    /// <param name="GetUsersInRoleSet">GetUsersInRole is a GetUsersInRoleDataSet</param>
    /// <param name="roleName">roleName is the formal name of the role</param>
    /// <param name="userName">userName is the username of the user</param>
    public class GetUsersInRoleDataAdapter : IDataAdapter, IGetUsersInRoleDataAdapter {
        /// <summary>
        /// Columns that can be used for ordering. Each value is an index into attributeNames, so
        /// UserName (0) maps to T3.UserName, and the two must stay in the same order.
        /// </summary>
        public enum Attribute {
            UserName
        };
        /// <summary>
        /// One ORDER BY entry: the chosen column, its direction, and the SQL column text looked up
        /// from attributeNames when the entry is constructed.
        /// </summary>
        public class OrderAttribute {
            public Attribute OrderAttributeName;
            public bool OrderAttributeAscending;
            public string OrderAttributeString;

            public OrderAttribute(Attribute orderAttributeName, bool orderAttributeAscending) {
                this.OrderAttributeName = orderAttributeName;
                this.OrderAttributeAscending = orderAttributeAscending;
                this.OrderAttributeString = attributeNames[(int)this.OrderAttributeName];
            }
            /// <summary>
            /// Uses ascending order when no direction is given.
            /// </summary>
            public OrderAttribute(Attribute orderAttributeName) {
                this.OrderAttributeName = orderAttributeName;
                this.OrderAttributeAscending = true;
                this.OrderAttributeString = attributeNames[(int)this.OrderAttributeName];
            }
        }
        
        //
        // Declaration Section
        //
    
        private GetUsersInRoleDataSet GetUsersInRoleSet;
        /// <summary>
        /// Transaction the connection is taken for. When it is null, Initialize replaces it with
        /// the transaction stored in the thread's slot.
        /// </summary>
        private IDbTransaction daCurrentTransaction = null;
        /// <summary>
        /// Last transaction taken from the thread slot. Initialize uses it to tell a slot-provided
        /// transaction from one set explicitly through Transaction, and refreshes only the former.
        /// </summary>
        private IDbTransaction m_SlotTransaction;
        /// <summary>
        /// SQL column text for each Attribute value; T3 is the alias given to the "User" table in
        /// the queries below.
        /// </summary>
        private static string [] attributeNames = 
                new string [] {
                                  "T3.UserName"
                              };
        private string filterCondition;
        private string filterString;
        private string filterStringCond;
        private string orderString;
        private string reverseOrderString;
        private ArrayList orderArray;
        /// <summary>
        /// Two parameters, RoleName then UserName, created on first use. They hold the last
        /// arguments so the overloads without role and user arguments can reuse them.
        /// </summary>
        private DbParameter[] fillDataParameters;
        private GetUsersInRoleDataSet.RoleUserRow rowRoleUser;
        private int m_RecordCount;
        private int m_RoleId;
        private int m_UserId;
        private string scmdbuf;
        private string sWhereString;
        private string m_WhereString;
        private string dktmp_char1;
        private string sDynOrderString;
        private string sDynRevOrderString;
        private bool m__UserNameIsNull = false;
        private bool m__RoleIdIsNull = false;
        private bool m__UserIdIsNull = false;
        private bool m__RoleNameIsNull = false;
        /// <summary>
        /// Role and user names for the running Fill or FillPage; executePrivate reads them when it
        /// builds the WHERE clause.
        /// </summary>
        private string AV8RoleNam;
        private string AV9UserNam;
        private string m_UserName;
        private string m_RoleName;
        private DataStore dsDefault;
        private System.Resources.ResourceManager resourceManager;
        private System.Resources.ResourceManager resourceManagerTables; 
        private ReadWriteConnection connDefault;
        private ReadWriteCommand cmRoleUserSelect1;
        private IDataReader RoleUserSelect1;
        private ReadWriteCommand cmRoleUserSelect2;
        private IDataReader RoleUserSelect2;

        //
        // Construction Section
        //

        public GetUsersInRoleDataAdapter() {
            // The DataStore is created once per instance, for the OracleClient provider with the
            // configured connection string and transaction slot name. The Order list starts empty,
            // so both order strings start as empty strings.
            dsDefault = new DataStore((IDbmsHandler) new OracleHandler(), "System.Data.OracleClient", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);  Init_order_Roleuser();
            orderString = GetOrderString(Order, true);
            reverseOrderString = GetOrderString(Order, false);
        }

        //
        // Public Services Section
        //
        public IDbTransaction Transaction {
            get {
                return daCurrentTransaction;
            }
            set {
                daCurrentTransaction = value;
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
        /// Builds the ORDER BY clause from the list, or returns an empty string for an empty list.
        /// With AscendingOrder true each entry keeps its own direction; with false each is flipped,
        /// which gives the reverse order. Example: one ascending UserName entry gives " ORDER BY
        /// T3.UserName" for true and " ORDER BY  T3.UserName DESC" for false, and a second entry is
        /// joined with ", ". A null list throws.
        /// </summary>
        public static string GetOrderString(ArrayList ListOrder, bool AscendingOrder) {
            string stringSort = "";
            string stringDel = "";
            if (ListOrder.Count > 0) {
                stringDel = " ORDER BY ";
            }
            foreach (OrderAttribute attribute in ListOrder) {
                if (attribute.OrderAttributeAscending == AscendingOrder) {
                    stringSort = stringSort + stringDel + " " + attribute.OrderAttributeString;
                } else {
                    stringSort = stringSort + stringDel + " " + attribute.OrderAttributeString + " DESC";
                }
                stringDel = ", ";
            }
            return stringSort;
        }
        /// <summary>
        /// Fixed value; the setter ignores whatever is assigned.
        /// </summary>
        public MissingMappingAction MissingMappingAction {
            get {
                return MissingMappingAction.Passthrough;
            }
            set {
            }
        }
        /// <summary>
        /// Fixed value; the setter ignores whatever is assigned.
        /// </summary>
        public MissingSchemaAction MissingSchemaAction {
            get {
                return MissingSchemaAction.Ignore;
            }
            set {
            }
        }
        /// <summary>
        /// Returns a new empty collection on each call, so mappings added to it are not kept.
        /// </summary>
        public ITableMappingCollection TableMappings {
            get {
                DataTableMappingCollection tableMappings = new DataTableMappingCollection();
                return tableMappings;
            }
        }
        /// <summary>
        /// Does not read or change any schema; it only returns the tables already in the data set,
        /// in their current order.
        /// </summary>
        public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType) {
            DataTable[] dataTables = new DataTable[dataSet.Tables.Count];
            dataSet.Tables.CopyTo(dataTables, 0);
            return dataTables;
        }
        /// <summary>
        /// This method is not allowed in this class.
        /// It simply generates a System.Data.InvalidOperationException.
        /// </summary>
        /// <returns>
        /// Not applicable. This method never returns.
        /// </returns>
        public virtual int Update(DataSet dataSet) {
            throw new System.InvalidOperationException();
        }
        /// <summary>
        /// Creates the two parameters once through the OracleClient provider factory and returns
        /// the same array afterwards. A caller can set their Value here before calling
        /// Fill(DataSet) or FillPage(DataSet, ...). The SQL built below embeds the values as
        /// literals rather than binding these objects.
        /// </summary>
        public virtual IDataParameter [] GetFillParameters() {
            if (fillDataParameters == null) {
                DbProviderFactory dbFactory = DbProviderFactories.GetFactory("System.Data.OracleClient");
                DbParameter param0, param1;
                param0 = dbFactory.CreateParameter();
                param0.ParameterName = @"RoleName";
                param0.DbType = DbType.AnsiString;
                param1 = dbFactory.CreateParameter();
                param1.ParameterName = @"UserName";
                param1.DbType = DbType.AnsiString;

                fillDataParameters = new DbParameter[] {param0, param1};
            }
            return fillDataParameters;
        }
        /// <summary>
        /// Values are set by position: index 0 is the role name and index 1 the user name.
        /// </summary>
        private void SetFillParameters(string roleName, string userName) {
            if (fillDataParameters == null) {
                this.GetFillParameters();
            }
            fillDataParameters[0].Value = roleName;
            fillDataParameters[1].Value = userName;
        }
        /// <summary>
        /// Returns 0 whether rows were read or the cache answered. When Retrieve finds a result
        /// cached under the method name and argument values, the database is not queried. Otherwise
        /// the order strings are rebuilt from the current Order list and all rows are read, since
        /// maxRows -1 means no limit. The filled set is then cached under the same key. Cleanup
        /// runs even if the query throws, and in that case nothing is cached.
        /// </summary>
        public virtual int Fill(GetUsersInRoleDataSet dataSet, string roleName, string userName) {
		    if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, @"Fill", FillMethod.Fill, new string[] {"RoleName","UserName"}, new object[] {roleName,userName})) {
				// Initialize must come before the connection is taken, because it may replace
				// Transaction with the thread's slot transaction.
				Initialize();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				GetUsersInRoleSet = dataSet;
				SetFillParameters(roleName, userName);
				AV8RoleNam = roleName;
				AV9UserNam = userName;
				orderString = GetOrderString(this.Order, true);
				reverseOrderString = GetOrderString(this.Order, false);
				try {executePrivate(0, -1);
				EnterpriseLibrary.Instance.GetCache().Add(dataSet, @"Fill", FillMethod.Fill, new string[] {"RoleName","UserName"}, new object[] {roleName,userName}, Configuration.Cache.PrettyOften);
				} finally {
				    Cleanup();
				}
			}
            return 0;
		}
        /// <summary>
        /// Follows the same path as Fill, but the cache key also includes startRow and maxRows, and
        /// only rows startRow+1 to startRow+maxRows of the ordered result are read. Example:
        /// startRow 20 and maxRows 10 read rows 21 to 30.
        /// </summary>
        public virtual int FillPage(GetUsersInRoleDataSet dataSet, string roleName, string userName, int startRow, int maxRows) {
		    if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, @"FillPage", FillMethod.FillPage, new string[] {"RoleName","UserName"}, new object[] {roleName,userName}, startRow, maxRows)) {
				Initialize();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				GetUsersInRoleSet = dataSet;
				SetFillParameters(roleName, userName);
				AV8RoleNam = roleName;
				AV9UserNam = userName;
				orderString = GetOrderString(this.Order, true);
				reverseOrderString = GetOrderString(this.Order, false);
				try {executePrivate(startRow, maxRows);
				EnterpriseLibrary.Instance.GetCache().Add(dataSet, @"FillPage", FillMethod.FillPage, new string[] {"RoleName","UserName"}, new object[] {roleName,userName}, startRow, maxRows, Configuration.Cache.PrettyOften);
				} finally {
				    Cleanup();
				}
			}
            return 0;
		}

        /// <summary>
        /// Counts matching rows with a COUNT(*) query using the same role and user-name filter as
        /// the fills, ignoring Order and the cache. It also stores the arguments for the
        /// parameterless Fill overloads, and Cleanup runs even if the query throws.
        /// </summary>
        public virtual int GetRecordCount(string roleName, string userName) {
            try {
                SetFillParameters(roleName, userName);
                return GetInternalRecordCount(roleName, userName);
            } finally {
                Cleanup();
            }
        }
        private int GetInternalRecordCount(string roleName, string userName)
        {
            connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
            // The aliases T1, T2 and T3 join each RoleUser row to its Role row and its "User" row;
            // User is quoted in the SQL text.
            scmdbuf = "SELECT COUNT(*) FROM ((RoleUser T1 INNER JOIN Role T2 ON T2.RoleId = T1.RoleId) INNER JOIN \"User\" T3 ON T3.UserId = T1.UserId)";
            // Single quotes in the role name are doubled and trailing spaces removed before it is
            // placed in a literal. A role name that is empty or only spaces becomes the literal '
            // ' (one space). Example: O'Brien becomes 'O''Brien'.
            scmdbuf = scmdbuf + " WHERE (T2.RoleName = " + (StringUtil.RTrim((string)(roleName)).TrimEnd(' ') == "" ? "' " : "'" + StringUtil.RTrim(StringUtil.StringReplace((string)(roleName), (string)("'"), (string)("''")))) + "')";
            sWhereString = "";
            // An empty userName adds no user filter; a null one throws here.
            if ((userName.Length != 0))
            {
                // Turns the name into a LIKE pattern: quotes are doubled and trailing spaces
                // trimmed, and the result is passed to PadRight with 255 and %, so the pattern
                // ends in % signs that match any further characters.
                sWhereString = sWhereString + " and (T3.UserName like '" + StringUtil.PadRight(StringUtil.RTrim(StringUtil.StringReplace((string)(userName), (string)("'"), (string)("''"))), (short)(255), "%") + "')";
            }
            scmdbuf = scmdbuf + sWhereString;
            cmRoleUserSelect1 = connDefault.GetCommand(scmdbuf, false);
            cmRoleUserSelect1.ErrorMask = cmRoleUserSelect1.ErrorMask | ErrorMask.AutoRowLock;
            RoleUserSelect1 = cmRoleUserSelect1.FetchData();
            // The reader is read at column 0 without a Read call, and a NULL count is taken as 0.
            m_RecordCount = RoleUserSelect1.IsDBNull(0) ? 0 : RoleUserSelect1.GetInt32(0);
            RoleUserSelect1.Close();
            return m_RecordCount;
        }
        /// <summary>
        /// A typed data set is filled in place using the stored parameter values. Any other DataSet
        /// gets a fresh typed set, which is filled and then merged into it; the method returns 0.
        /// </summary>
        public virtual int Fill(DataSet dataSet) {
            GetUsersInRoleSet = dataSet as GetUsersInRoleDataSet;
            if (GetUsersInRoleSet != null) {
                return Fill(GetUsersInRoleSet);
            }
            GetUsersInRoleSet = new GetUsersInRoleDataSet();
            Fill(GetUsersInRoleSet);
            dataSet.Merge(GetUsersInRoleSet);
            return 0;
        }
        public virtual int FillPage(DataSet dataSet, int startRow, int maxRows) {
            GetUsersInRoleSet = dataSet as GetUsersInRoleDataSet;
            if (GetUsersInRoleSet != null) {
                return FillPage(GetUsersInRoleSet, startRow, maxRows);
            }
            GetUsersInRoleSet = new GetUsersInRoleDataSet();
            FillPage(GetUsersInRoleSet, startRow, maxRows);
            dataSet.Merge(GetUsersInRoleSet);
            return 0;
        }
        /// <summary>
        /// Reuses the role and user name last stored in fillDataParameters. Throws
        /// ArgumentException if GetFillParameters, a Fill with arguments or GetRecordCount has not
        /// created them yet.
        /// </summary>
        public virtual int Fill(GetUsersInRoleDataSet dataSet) {
            if (fillDataParameters != null) {
                Fill(dataSet, fillDataParameters[0].Value.ToString(), fillDataParameters[1].Value.ToString());
            } else {
                throw new ArgumentException();
            }
            return 0;
        }
        public virtual int FillPage(GetUsersInRoleDataSet dataSet, int startRow, int maxRows) {
            if (fillDataParameters != null) {
                FillPage (dataSet, fillDataParameters[0].Value.ToString(), fillDataParameters[1].Value.ToString(), startRow, maxRows);
            } else {
                throw new ArgumentException();
            }
            return 0;
        }

        //
        // Protected Services Section
        //

        private void executePrivate(int startRow, int maxRows)
        {
            // Builds the same role and user-name filter as GetInternalRecordCount, from the fields
            // set by the calling fill.
            m_WhereString = "";
            m_WhereString = m_WhereString + " WHERE (T2.RoleName = " + (StringUtil.RTrim((string)(AV8RoleNam)).TrimEnd(' ') == "" ? "' " : "'" + StringUtil.RTrim(StringUtil.StringReplace((string)(AV8RoleNam), (string)("'"), (string)("''")))) + "')";
            sWhereString = "";
            if ((AV9UserNam.Length != 0))
            {
                sWhereString = sWhereString + " and (T3.UserName like '" + StringUtil.PadRight(StringUtil.RTrim(StringUtil.StringReplace((string)(AV9UserNam), (string)("'"), (string)("''"))), (short)(255), "%") + "')";
            }
            m_WhereString += sWhereString;
            sDynOrderString = "";
            sDynRevOrderString = "";
            // An empty Order list adds no ORDER BY, so rows come back in whatever order the
            // database returns.
            if (orderString.TrimEnd() != "")
            {
                sDynOrderString += orderString;
                sDynRevOrderString += reverseOrderString;
            }
            // Builds one of three query shapes. With a negative maxRows there is no limit. For the
            // first page an outer rownum <= maxRows is used. For later pages the inner query
            // numbers rows as rnum up to startRow+maxRows and the outer one keeps rnum > startRow.
            // Example: startRow 0 and maxRows 10 give rownum <= 10; startRow 20 and maxRows 10
            // give rownum <= 30 and rnum > 20. rownum is applied to an already ordered subquery,
            // so the page follows Order.
            if (maxRows >= 0) {
                if (startRow == 0) {
                    scmdbuf = "SELECT * FROM ( SELECT T3.UserName, TM1.RoleId, TM1.UserId, T2.RoleName " + "FROM ((RoleUser TM1 INNER JOIN Role T2 ON T2.RoleId = TM1.RoleId) INNER JOIN \"User\" T3 ON T3.UserId = TM1.UserId)" + m_WhereString + sDynOrderString + ") WHERE rownum <= " + (startRow + maxRows).ToString();
                } else {
                    scmdbuf = "SELECT * FROM ( SELECT a.*, rownum rnum FROM ( SELECT T3.UserName, TM1.RoleId, TM1.UserId, T2.RoleName " + "FROM ((RoleUser TM1 INNER JOIN Role T2 ON T2.RoleId = TM1.RoleId) INNER JOIN \"User\" T3 ON T3.UserId = TM1.UserId)" + m_WhereString + sDynOrderString + ") a WHERE rownum <= " + (startRow + maxRows).ToString() + " ) WHERE rnum > " + startRow.ToString();
                }
            } else {
                scmdbuf = "SELECT T3.UserName, TM1.RoleId, TM1.UserId, T2.RoleName " + "FROM ((RoleUser TM1 INNER JOIN Role T2 ON T2.RoleId = TM1.RoleId) INNER JOIN \"User\" T3 ON T3.UserId = TM1.UserId)" + m_WhereString + sDynOrderString;
            }
            cmRoleUserSelect2 = connDefault.GetCommand(scmdbuf, false);
            cmRoleUserSelect2.ErrorMask = cmRoleUserSelect2.ErrorMask | ErrorMask.AutoRowLock;
            RoleUserSelect2 = cmRoleUserSelect2.FetchData();
            {
                int countRows;
                // Stops when the reader has no more rows or maxRows rows were added. With maxRows
                // -1 the count never matches, so every row is read; with maxRows 0 nothing is
                // added.
                for (countRows = 0; ((cmRoleUserSelect2.HasMoreRows) && (countRows != maxRows)); ++countRows) {
                    m_UserName = dsDefault.Db.GetString(RoleUserSelect2, 0, ref m__UserNameIsNull);
                    m_RoleId = dsDefault.Db.GetInt32(RoleUserSelect2, 1, ref m__RoleIdIsNull);
                    m_UserId = dsDefault.Db.GetInt32(RoleUserSelect2, 2, ref m__UserIdIsNull);
                    m_RoleName = dsDefault.Db.GetString(RoleUserSelect2, 3, ref m__RoleNameIsNull);
                    m_RoleName = dsDefault.Db.GetString(RoleUserSelect2, 3, ref m__RoleNameIsNull);

            m_UserName = dsDefault.Db.GetString(RoleUserSelect2, 0, ref m__UserNameIsNull);
                    // Only UserName is copied into the new RoleUser row, and a NULL user name is
                    // stored as DBNull.
                    rowRoleUser = GetUsersInRoleSet.RoleUser.NewRoleUserRow();
                    rowRoleUser["UserName"] = m__UserNameIsNull ? Convert.DBNull : m_UserName;
                     AddRowRoleuser(); 

                    // Advances the reader and records whether a row is there for the next loop
                    // test.
                    cmRoleUserSelect2.HasMoreRows = RoleUserSelect2.Read();
                }
                RoleUserSelect2.Close();
                Cleanup();
            }
        }

        /// <summary>
        /// Disposes the DataStore created in the constructor.
        /// </summary>
        protected void Cleanup() {
            this.dsDefault.Dispose();
        }
 
        /// <summary>
        /// The row is accepted right after being added, so it is left Unchanged rather than Added
        /// in the data set.
        /// </summary>
        private void AddRowRoleuser() 
        {
            GetUsersInRoleSet.RoleUser.AddRoleUserRow(rowRoleUser);
            rowRoleUser.AcceptChanges();
        } 
        //
        // Private Services Section
        //

        private void Init_order_Roleuser() 
        {
            Order = new ArrayList();
        }
        /// <summary>
        /// Returns the SQL column text for an attribute, for example T3.UserName for UserName.
        /// </summary>
        public static string GetAttributeName(GetUsersInRoleDataAdapter.Attribute attribute) 
        {
            return attributeNames[(int)attribute];
        }
        /// <summary>
        /// Initializes object fields
        /// </summary>
        private void Initialize() {
            // Resets every per-call field so that values from an earlier call do not carry into
            // this one.
            resourceManager = Vallevan.Utils.ResourceManager.Instance;
            resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", Assembly.GetExecutingAssembly());
            AV8RoleNam = "";
            AV9UserNam = "";
            scmdbuf = "";
            sWhereString = "";
            m_RecordCount = 0;
            m_WhereString = "";
            dktmp_char1 = "";
            sDynOrderString = "";
            sDynRevOrderString = "";
            m__UserNameIsNull = false;
            m_UserName = "";
            m__RoleIdIsNull = false;
            m_RoleId = 0;
            m__UserIdIsNull = false;
            m_UserId = 0;
            m__RoleNameIsNull = false;
            m_RoleName = "";

            // The transaction is replaced by the one in the thread's named slot only when none is
            // set or the current one came from that slot. A different transaction assigned through
            // Transaction is kept.
            if (Transaction == null || Transaction == m_SlotTransaction) {
                Transaction = m_SlotTransaction = (IDbTransaction) Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
            }
        }
    }
}
