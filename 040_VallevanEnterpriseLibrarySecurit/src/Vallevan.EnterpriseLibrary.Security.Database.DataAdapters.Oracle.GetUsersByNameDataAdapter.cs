/*
 * Reads rows of the Oracle "User" table whose UserName matches a LIKE prefix pattern into a typed
 * UserDataSet, optionally narrowed by a filter and sorted by Order. Fill and FillPage first ask
 * the shared cache for a result stored under the same user name, filter and ascending order
 * string. On a miss they reset state with Initialize, take a connection from the data store, build
 * and run the SELECT in executePrivate, copy each row into the dataset, cache the result and
 * dispose the store through Cleanup. GetRecordCount runs a matching COUNT(*) query. The DataSet
 * overloads and the parameterless Fill read the user name from the single fill parameter, which
 * GetFillParameters creates and SetFillParameters fills, while Update is refused.
 */
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle {
    using System;
    using System.Data;
    using System.Reflection;
    using System.Resources;
    using System.Collections;
    using System.Data.Common;
    using System.Threading;
    using System.Globalization;
    using Vallevan.Data;
    using Vallevan.Caching;
    using Vallevan.Utils;
    using Vallevan.EnterpriseLibrary;
    using OracleDbms = Vallevan.Data.OracleHandler;
    using Vallevan.EnterpriseLibrary.Security.Database.DataSets;
    
    
    // Data Adapter class: GetUsersByName
    public class GetUsersByNameDataAdapter : IDataAdapter, IGetUsersByNameDataAdapter {
        
        /// <summary>
        /// Dataset that executePrivate adds rows to; Fill, FillPage and the DataSet overloads
        /// assign it, so it must be set before executePrivate is reached.
        /// </summary>
        private UserDataSet GetUsersByNameSet;

        /// <summary>
        /// Backs the Transaction property and is passed to GetReadWriteConnection; Initialize may
        /// replace it with the transaction stored in the thread's named slot.
        /// </summary>
        private IDbTransaction daCurrentTransaction;
        /// <summary>
        /// Last transaction read from the thread's named data slot, kept so Initialize can tell a
        /// slot transaction from one the caller assigned and refresh only the former.
        /// </summary>
        private IDbTransaction m_SlotTransaction;

        /// <summary>
        /// Each value is an index into attributeNames, so this order and the order of that array
        /// must stay the same; for example UserEmail = 7 resolves to "TM1.UserEmail".
        /// </summary>
        public enum Attribute {
            
            UserId = 0,
            
            UserName = 1,
            
            UserFullName = 2,
            
            UserCanLogin = 3,
            
            UserPassword = 4,
            
            UserComment = 5,
            
            UserCreationDate = 6,
            
            UserEmail = 7,
            
            UserIsApproved = 8,
            
            UserLastActivityDate = 9,
            
            UserLastLockoutDate = 10,
            
            UserLastLoginDate = 11,
            
            UserPasswordQuestion = 12,
            
            UserPasswordAnswer = 13,
            
            UserLastPasswordChangedDate = 14,
        }
        
        /// <summary>
        /// One sort key for Order; GetOrderString reads its column text and direction.
        /// </summary>
        public class OrderAttribute {
            
            public Attribute OrderAttributeName;
            
            public bool OrderAttributeAscending = true;
            
            /// <summary>
            /// Resolved once in the constructor from attributeNames, so changing OrderAttributeName
            /// afterwards does not update this text.
            /// </summary>
            public string OrderAttributeString;
            
            public OrderAttribute(Attribute orderAttributeName, bool orderAttributeAscending) {
                OrderAttributeName = orderAttributeName;
                OrderAttributeAscending = orderAttributeAscending;
                OrderAttributeString = GetUsersByNameDataAdapter.attributeNames[((int)(OrderAttributeName))];
            }
            
            public OrderAttribute(Attribute orderAttributeName) {
                OrderAttributeName = orderAttributeName;
                OrderAttributeAscending = true;
                OrderAttributeString = GetUsersByNameDataAdapter.attributeNames[((int)(OrderAttributeName))];
            }
        }
        
        private string filterCondition;
        
        private string filterString;
        
        private string filterStringCond;
        
        /// <summary>
        /// Setting the raw condition also recomputes filterString through
        /// QueryHelper.AddFilterString; the queries use only filterString, placed verbatim between
        /// " WHERE " and the UserName condition.
        /// </summary>
        public string Filter {
            get {
                return this.filterCondition;
            }
            set {
                this.filterCondition = value;
                this.filterString = QueryHelper.AddFilterString(this.filterCondition);
            }
        }
        
        private string orderString;
        
        private string reverseOrderString;
        
        public IDbTransaction Transaction {
            get {
                return this.daCurrentTransaction;
            }
            set {
                this.daCurrentTransaction = value;
            }
        }

        // Order declarations.
        private ArrayList orderArray = new ArrayList();
        
        /// <summary>
        /// Every element must be an OrderAttribute, since GetOrderString casts each one in its
        /// foreach, and a null list fails at the Count check. The list is read on each Fill and
        /// FillPage, so changes apply from the next call.
        /// </summary>
        public ArrayList Order {
            get {
                return this.orderArray;
            }
            set {
                this.orderArray = value;
            }
        }
        
        /// <summary>
        /// Qualified column names indexed by Attribute; they use the TM1 alias that the FROM
        /// clauses give the "User" table.
        /// </summary>
        private static string[] attributeNames = new string[] {
                "TM1.UserId",
                "TM1.UserName",
                "TM1.UserFullName",
                "TM1.UserCanLogin",
                "TM1.UserPassword",
                "TM1.UserComment",
                "TM1.UserCreationDate",
                "TM1.UserEmail",
                "TM1.UserIsApproved",
                "TM1.UserLastActivityDate",
                "TM1.UserLastLockoutDate",
                "TM1.UserLastLoginDate",
                "TM1.UserPasswordQuestion",
                "TM1.UserPasswordAnswer",
                "TM1.UserLastPasswordChangedDate"};
        
        /// <summary>
        /// Builds the ORDER BY text, with AscendingOrder choosing which direction stays unmarked.
        /// With Order = [UserName ascending, UserCreationDate descending], true yields " ORDER BY
        /// TM1.UserName,  TM1.UserCreationDate DESC" and false yields " ORDER BY  TM1.UserName
        /// DESC,  TM1.UserCreationDate". An empty list returns "", so the query gets no ORDER BY.
        /// </summary>
        public static string GetOrderString(ArrayList ListOrder, bool AscendingOrder) {
            string OrderString = "";
            string orderSep = "";
            if ((ListOrder.Count > 0)) {
                orderSep = " ORDER BY ";
            }
            foreach (OrderAttribute oa in ListOrder) {
                if ((oa.OrderAttributeAscending == AscendingOrder)) {
                    OrderString = ((OrderString + orderSep) 
                                + (" " + oa.OrderAttributeString));
                }
                else {
                    OrderString = ((OrderString + orderSep) 
                                + (" " + (oa.OrderAttributeString + " DESC")));
                }
                // After the first key the separator becomes a comma, so " ORDER BY " appears
                // exactly once.
                orderSep = ", ";
            }
            return OrderString;
        }
        
        /// <summary>
        /// Fixed values; the setters discard whatever is assigned.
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
        /// Returns a new, empty collection on each read, so mappings added to it are not kept.
        /// </summary>
        public ITableMappingCollection TableMappings {
            get {
                DataTableMappingCollection tableMappings = new DataTableMappingCollection();
                return tableMappings;
            }
        }
        
        /// <summary>
        /// Returns the dataSet's existing tables in a new array of the same length.
        /// </summary>
        public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType) {
            // Mapping not supported, return copy of table schemas.
            DataTable[] tables = new DataTable[dataSet.Tables.Count];
            dataSet.Tables.CopyTo(tables, 0);
            return tables;
        }
        
        /// <summary>
        /// Rows are only read here; any call throws InvalidOperationException.
        /// </summary>
        public virtual int Update(DataSet dataSet) {
            throw new InvalidOperationException();
        }
        
        private DbParameter[] fillDataParameters = null;
        
        /// <summary>
        /// Creates the single UserName parameter on the first call from the
        /// System.Data.OracleClient provider factory and caches the array, so later calls return
        /// the same objects and a Value set on them persists.
        /// </summary>
        public virtual IDataParameter[] GetFillParameters() {
            if ((this.fillDataParameters == null)) {
                DbProviderFactory factory = DbProviderFactories.GetFactory("System.Data.OracleClient");
                // UserName
                DbParameter fillUserName = factory.CreateParameter();
                fillUserName.ParameterName = "UserName";
                fillUserName.DbType = DbType.AnsiString;
                this.fillDataParameters = new DbParameter[] {
                        fillUserName};
            }
            return this.fillDataParameters;
        }
        
        /// <summary>
        /// Puts userName into the cached parameter; the parameterless Fill and FillPage later read
        /// it back from there.
        /// </summary>
        private void SetFillParameters(string userName) {
            if ((this.fillDataParameters == null)) {
                this.GetFillParameters();
            }
            this.fillDataParameters[0].Value = userName;
        }
        
        private Vallevan.EnterpriseLibrary.Security.Database.DataSets.UserDataSet.UserRow rowUser;
        
        /// <summary>
        /// Returns 0 whether the rows came from the cache or the database; on a cache hit Retrieve
        /// fills the dataset and no connection is opened.
        /// </summary>
        public virtual int Fill(UserDataSet dataSet, string userName) {
            Cache cache = EnterpriseLibrary.Instance.GetCache();
            // The cache key combines the method name, the user name, the filter text and the
            // ascending order string, so changing Filter or Order produces a separate entry.
            if (!cache.Retrieve(dataSet, "Fill", FillMethod.FillWithArguments, new string[] {
                        "UserName", "Filter", "Order"}, new object[] {
                        userName, Convert.ToString(filterString), GetOrderString(Order, true)})) {
                // Initialize clears AV8UserNam and the per-row fields, so the assignments below
                // must come after it.
                this.Initialize();
                connDefault = dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
                this.GetUsersByNameSet = dataSet;
                SetFillParameters(userName);
                AV8UserNam = userName;
                // Recomputed because Order may have changed since construction; executePrivate
                // appends orderString to its query.
                orderString = GetOrderString(Order, true);
                reverseOrderString = GetOrderString(Order, false);
                try {
                    // A maxRows of -1 selects the unpaged query, and the read loop never stops on
                    // a row count because nRows starts at 0 and only grows.
                    this.executePrivate(0, (-1));
                    // Stored only after executePrivate returns normally, so a failed query leaves
                    // no cache entry.
                    cache.Add(dataSet, "Fill", FillMethod.FillWithArguments, new string[] {
                                "UserName", "Filter", "Order"}, new object[] {
                                userName, Convert.ToString(filterString), orderString}, Configuration.Cache.PrettyOften);
                }
                finally {
                    // Disposes the data store even when the query throws.
                    this.Cleanup();
                }
            }
            return 0;
        }
        
        public virtual int FillPage(UserDataSet dataSet, string userName, int startRow, int maxRows) {
            Cache cache = EnterpriseLibrary.Instance.GetCache();
            // startRow and maxRows are part of the lookup, so each page is cached separately.
            if (!cache.Retrieve(dataSet, "FillPage", FillMethod.FillPageWithArguments, new string[] {
                        "UserName", "Filter", "Order"}, new object[] {
                        userName, Convert.ToString(filterString), GetOrderString(Order, true)}, startRow, maxRows)) {
                this.Initialize();
                connDefault = dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
                this.GetUsersByNameSet = dataSet;
                SetFillParameters(userName);
                AV8UserNam = userName;
                orderString = GetOrderString(Order, true);
                reverseOrderString = GetOrderString(Order, false);
                try {
                    this.executePrivate(startRow, maxRows);
                    cache.Add(dataSet, "FillPage", FillMethod.FillPageWithArguments, new string[] {
                                "UserName", "Filter", "Order"}, new object[] {
                                userName, Convert.ToString(filterString), orderString}, startRow, maxRows, Configuration.Cache.PrettyOften);
                }
                finally {
                    this.Cleanup();
                }
            }
            return 0;
        }
        
        /// <summary>
        /// Neither cached nor preceded by Initialize; it counts with the same filter and UserName
        /// pattern as Fill, so it reports how many rows an unpaged Fill would return.
        /// </summary>
        public virtual int GetRecordCount(string userName) {
            try {
                SetFillParameters(userName);
                return this.GetInternalRecordCount(userName);
            }
            finally {
                this.Cleanup();
            }
        }
        
        private int m_RecordCount = 0;
        
        /// <summary>
        /// Builds SELECT COUNT(*) over the same FROM and WHERE text that executePrivate uses and
        /// returns the single value, also keeping it in m_RecordCount.
        /// </summary>
        private int GetInternalRecordCount(string userName) {
            connDefault = dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
            // Using cursor "TM1"
            String SubFromClause1Vallevan = null;
            // FROM
            SubFromClause1Vallevan = "\"User\" TM1";
            String SubWhereClause1Vallevan = null;
            // WHERE
            SubWhereClause1Vallevan = ((" WHERE " + filterString) + "  TM1.UserName like :UserName");
            scmdbuf = ((("SELECT COUNT(*) FROM " + SubFromClause1Vallevan) + (SubWhereClause1Vallevan + "  ")));
            cmUserSelect1 = connDefault.GetCommand(scmdbuf, false);
            // The parameter is added only when the command has none, so a command that already
            // carries it is not given a second one.
            if ((cmUserSelect1.IDbCommand.Parameters.Count == 0)) {
                cmUserSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserName", DbType.AnsiString, 255));
            }
            // The name is right-trimmed and padded with '%' up to 255 characters; because the
            // comparison uses LIKE, the '%' characters are wildcards and the query matches names
            // that begin with the given text, so "ann " matches "anna".
            lV8UserNam = StringUtil.PadRight(StringUtil.RTrim(userName), 255, "%");
            cmUserSelect1.SetParameter(0, lV8UserNam);
            cmUserSelect1.ErrorMask |= ErrorMask.NoCount;
            UserSelect1 = cmUserSelect1.FetchData();
            // A NULL count is read as 0.
            m_RecordCount = (UserSelect1.IsDBNull(0) ? 0 : UserSelect1.GetInt32(0));
            UserSelect1.Close();
            return m_RecordCount;
        }
        
        /// <summary>
        /// A plain DataSet is filled through a temporary UserDataSet whose contents are then merged
        /// into it; in both branches the user name comes from the fill parameter.
        /// </summary>
        public virtual int Fill(DataSet dataSet) {
            this.GetUsersByNameSet = (dataSet as UserDataSet);
            if ((GetUsersByNameSet != null)) {
                return this.Fill(GetUsersByNameSet);
            }
            else {
                this.GetUsersByNameSet = new UserDataSet();
                this.Fill(GetUsersByNameSet);
                // Merge the retrieved data with the current dataset
                dataSet.Merge(GetUsersByNameSet);
            }
            return 0;
        }
        
        public virtual int FillPage(DataSet dataSet, int startRow, int maxRows) {
            this.GetUsersByNameSet = (dataSet as UserDataSet);
            if ((GetUsersByNameSet != null)) {
                return this.FillPage(GetUsersByNameSet, startRow, maxRows);
            }
            else {
                this.GetUsersByNameSet = new UserDataSet();
                this.FillPage(GetUsersByNameSet, startRow, maxRows);
                // Merge the retrieved data with the current dataset
                dataSet.Merge(GetUsersByNameSet);
            }
            return 0;
        }
        
        /// <summary>
        /// Requires the parameter array to exist and its Value to be set, since ToString is called
        /// on it; without the array it throws ArgumentException.
        /// </summary>
        public virtual int Fill(UserDataSet dataSet) {
            if ((this.fillDataParameters != null)) {
                this.Fill(dataSet, this.fillDataParameters[0].Value.ToString());
            }
            else {
                throw new ArgumentException();
            }
            return 0;
        }
        
        public virtual int FillPage(UserDataSet dataSet, int startRow, int maxRows) {
            if ((this.fillDataParameters != null)) {
                this.FillPage(dataSet, this.fillDataParameters[0].Value.ToString(), startRow, maxRows);
            }
            else {
                throw new ArgumentException();
            }
            return 0;
        }
        
        /// <summary>
        /// User name for the query being run, set by Fill and FillPage after Initialize and read in
        /// executePrivate to build lV8UserNam.
        /// </summary>
        private string AV8UserNam;
        
        private string lV8UserNam;
        
        private string scmdbuf;
        
        private string m_WhereString;
        
        private string sWhereSep;
        
        /// <summary>
        /// Per-row buffers: executePrivate reads each column into one of these fields and its
        /// matching IsNull flag, then copies them into the new row.
        /// </summary>
        private string m_UserName;
        
        private string m_UserFullName;
        
        private string m_UserEmail;
        
        private string m_UserPasswordQuestion;
        
        private byte[] m_UserPassword;
        
        private byte[] m_UserPasswordAnswer;
        
        private string m_UserComment;
        
        private DateTime m_UserCreationDate;
        
        private DateTime m_UserLastActivityDate;
        
        private DateTime m_UserLastLockoutDate;
        
        private DateTime m_UserLastLoginDate;
        
        private DateTime m_UserLastPasswordChangedDate;
        
        private bool m__UserCommentIsNull = false;
        
        private bool m__UserIdIsNull = false;
        
        private bool m__UserNameIsNull = false;
        
        private int m_UserId;
        
        private bool m__UserFullNameIsNull = false;
        
        private bool m__UserCanLoginIsNull = false;
        
        private bool m_UserCanLogin;
        
        private bool m__UserCreationDateIsNull = false;
        
        private bool m__UserEmailIsNull = false;
        
        private bool m__UserIsApprovedIsNull = false;
        
        private bool m_UserIsApproved;
        
        private bool m__UserLastActivityDateIsNull = false;
        
        private bool m__UserLastLockoutDateIsNull = false;
        
        private bool m__UserLastLoginDateIsNull = false;
        
        private bool m__UserPasswordQuestionIsNull = false;
        
        private bool m__UserLastPasswordChangedDateIsNull = false;
        
        private bool m__UserPasswordIsNull = false;
        
        private bool m__UserPasswordAnswerIsNull = false;
        
        /// <summary>
        /// Builds one of three SELECT forms, runs it and appends each returned row to
        /// GetUsersByNameSet. All three share one select list, and the ordinal reads below (0
        /// UserComment through 14 UserPasswordAnswer) depend on its column order.
        /// </summary>
        private void executePrivate(int startRow, int maxRows) {
            // Using cursor "TM1"
            String SubFromClause1Vallevan = null;
            // FROM
            SubFromClause1Vallevan = "\"User\" TM1";
            String SubWhereClause1Vallevan = null;
            // WHERE
            SubWhereClause1Vallevan = ((" WHERE " + filterString) + "  TM1.UserName like :UserName");
            m_WhereString = SubWhereClause1Vallevan;
            if ((maxRows >= 0)) {
                // Determine query for pagable retrieval, using rownum
                if ((startRow == 0)) {
                    // For the first page the ordered query is wrapped so that rownum applies after
                    // the ORDER BY; with maxRows 10 it keeps rows 1 to 10.
                    scmdbuf = ("SELECT * FROM ( SELECT TM1.UserComment, TM1.UserId, TM1.UserName, TM1.UserFullName, " +
                            "TM1.UserCanLogin, TM1.UserCreationDate, TM1.UserEmail, TM1.UserIsApproved, TM1.UserLastActivityDate, " +
                            "TM1.UserLastLockoutDate, TM1.UserLastLoginDate, TM1.UserPasswordQuestion, TM1.UserLastPasswordChangedDate, " +
                            "TM1.UserPassword, TM1.UserPasswordAnswer" +
                            " FROM " + SubFromClause1Vallevan + m_WhereString +
                            orderString + ") WHERE rownum <= " + (startRow + maxRows).ToString());
                }
                else {
                    if ((string.Compare(m_WhereString.TrimEnd(' '), "".TrimEnd(' '), false, CultureInfo.CurrentCulture) == 0)) {
                        sWhereSep = " WHERE ";
                    }
                    else {
                        sWhereSep = " AND ";
                    }
                    // Later pages number the ordered rows as rnum, keep those up to startRow +
                    // maxRows and then drop the first startRow; with startRow 20 and maxRows 10
                    // this returns rows 21 to 30.
                    scmdbuf = ("SELECT * FROM ( SELECT a.*, rownum rnum FROM ( SELECT TM1.UserComment, " +
                            "TM1.UserId, TM1.UserName, TM1.UserFullName, TM1.UserCanLogin, TM1.UserCreationDate" +
                            ", TM1.UserEmail, TM1.UserIsApproved, TM1.UserLastActivityDate, TM1.UserLastLockoutDate, " +
                            "TM1.UserLastLoginDate, TM1.UserPasswordQuestion, TM1.UserLastPasswordChangedDate, TM1.UserPassword, TM1.UserPasswordAnswer" +
                            " FROM " + SubFromClause1Vallevan + m_WhereString +
                            orderString + ") a WHERE rownum <= " + (startRow + maxRows).ToString() +
                            " ) WHERE rnum > " + startRow.ToString());
                }
            }
            else {
                // A negative maxRows means no row limit, so every matching row is returned.
                scmdbuf = ("SELECT TM1.UserComment, TM1.UserId, TM1.UserName, TM1.UserFullName, TM1.UserCanLogin, TM1.UserCreationDate, " +
                    "TM1.UserEmail, TM1.UserIsApproved, TM1.UserLastActivityDate, TM1.UserLastLockoutDate, TM1." +
                    "UserLastLoginDate, TM1.UserPasswordQuestion, TM1.UserLastPasswordChangedDate, TM1.UserPassword, TM1.UserPasswordAnswer FROM " +
                    SubFromClause1Vallevan + m_WhereString + orderString + " ");
            }
            cmUserSelect2 = connDefault.GetCommand(scmdbuf, false);
            if ((cmUserSelect2.IDbCommand.Parameters.Count == 0)) {
                cmUserSelect2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserName", DbType.AnsiString, 255));
            }
            lV8UserNam = StringUtil.PadRight(StringUtil.RTrim(AV8UserNam), 255, "%");
            cmUserSelect2.SetParameter(0, lV8UserNam);
            cmUserSelect2.ErrorMask |= ErrorMask.NoCount;
            UserSelect2 = cmUserSelect2.FetchData();
            int nRows = 0;
            // Stops when the reader has no more rows or when maxRows rows have been added; a
            // negative maxRows never equals nRows, so only the first condition applies then.
            while ((cmUserSelect2.HasMoreRows && (nRows != maxRows))) {
                // Each getter sets its IsNull flag by ref, and that flag decides below whether the
                // column gets DBNull.Value or the value read.
                m_UserComment = dsDefault.Db.GetString(UserSelect2, 0, ref this.m__UserCommentIsNull);
                m_UserId = dsDefault.Db.GetInt32(UserSelect2, 1, ref this.m__UserIdIsNull);
                m_UserName = dsDefault.Db.GetString(UserSelect2, 2, ref this.m__UserNameIsNull);
                m_UserFullName = dsDefault.Db.GetStringNE(UserSelect2, 3, ref this.m__UserFullNameIsNull);
                m_UserCanLogin = dsDefault.Db.GetBoolean(UserSelect2, 4, ref this.m__UserCanLoginIsNull);
                m_UserCreationDate = dsDefault.Db.GetDateTime(UserSelect2, 5, ref this.m__UserCreationDateIsNull);
                m_UserEmail = dsDefault.Db.GetStringNE(UserSelect2, 6, ref this.m__UserEmailIsNull);
                m_UserIsApproved = dsDefault.Db.GetBoolean(UserSelect2, 7, ref this.m__UserIsApprovedIsNull);
                m_UserLastActivityDate = dsDefault.Db.GetDateTime(UserSelect2, 8, ref this.m__UserLastActivityDateIsNull);
                m_UserLastLockoutDate = dsDefault.Db.GetDateTime(UserSelect2, 9, ref this.m__UserLastLockoutDateIsNull);
                m_UserLastLoginDate = dsDefault.Db.GetDateTime(UserSelect2, 10, ref this.m__UserLastLoginDateIsNull);
                m_UserPasswordQuestion = dsDefault.Db.GetStringNE(UserSelect2, 11, ref this.m__UserPasswordQuestionIsNull);
                m_UserLastPasswordChangedDate = dsDefault.Db.GetDateTime(UserSelect2, 12, ref this.m__UserLastPasswordChangedDateIsNull);
                m_UserPassword = dsDefault.Db.GetBinary(UserSelect2, 13, ref this.m__UserPasswordIsNull);
                m_UserPasswordAnswer = dsDefault.Db.GetBinary(UserSelect2, 14, ref this.m__UserPasswordAnswerIsNull);
                // New row from the typed table; it joins the table only when AddRowUser adds it.
                rowUser = this.GetUsersByNameSet.User.NewUserRow();
                ((DataRow)(rowUser))["UserId"] = ((this.m__UserIdIsNull ? (DBNull.Value) : ((object)(m_UserId))));
                ((DataRow)(rowUser))["UserName"] = ((this.m__UserNameIsNull ? (DBNull.Value) : ((object)(m_UserName))));
                ((DataRow)(rowUser))["UserFullName"] = ((this.m__UserFullNameIsNull ? (DBNull.Value) : ((object)(m_UserFullName))));
                ((DataRow)(rowUser))["UserCanLogin"] = ((this.m__UserCanLoginIsNull ? (DBNull.Value) : ((object)(m_UserCanLogin))));
                ((DataRow)(rowUser))["UserPassword"] = ((this.m__UserPasswordIsNull ? (DBNull.Value) : ((object)(m_UserPassword))));
                ((DataRow)(rowUser))["UserComment"] = ((this.m__UserCommentIsNull ? (DBNull.Value) : ((object)(m_UserComment))));
                ((DataRow)(rowUser))["UserCreationDate"] = ((this.m__UserCreationDateIsNull ? (DBNull.Value) : ((object)(m_UserCreationDate))));
                ((DataRow)(rowUser))["UserEmail"] = ((this.m__UserEmailIsNull ? (DBNull.Value) : ((object)(m_UserEmail))));
                ((DataRow)(rowUser))["UserIsApproved"] = ((this.m__UserIsApprovedIsNull ? (DBNull.Value) : ((object)(m_UserIsApproved))));
                ((DataRow)(rowUser))["UserLastActivityDate"] = ((this.m__UserLastActivityDateIsNull ? (DBNull.Value) : ((object)(m_UserLastActivityDate))));
                ((DataRow)(rowUser))["UserLastLockoutDate"] = ((this.m__UserLastLockoutDateIsNull ? (DBNull.Value) : ((object)(m_UserLastLockoutDate))));
                ((DataRow)(rowUser))["UserLastLoginDate"] = ((this.m__UserLastLoginDateIsNull ? (DBNull.Value) : ((object)(m_UserLastLoginDate))));
                ((DataRow)(rowUser))["UserPasswordQuestion"] = ((this.m__UserPasswordQuestionIsNull ? (DBNull.Value) : ((object)(m_UserPasswordQuestion))));
                ((DataRow)(rowUser))["UserPasswordAnswer"] = ((this.m__UserPasswordAnswerIsNull ? (DBNull.Value) : ((object)(m_UserPasswordAnswer))));
                ((DataRow)(rowUser))["UserLastPasswordChangedDate"] = ((this.m__UserLastPasswordChangedDateIsNull ? (DBNull.Value) : ((object)(m_UserLastPasswordChangedDate))));
                this.AddRowUser();
                nRows = (nRows + 1);
                // Read advances HasMoreRows, so the loop condition sees whether another row
                // exists.
                cmUserSelect2.HasMoreRows = UserSelect2.Read();
            }
            UserSelect2.Close();
            // Disposes the data store once the reader is closed.
            this.Cleanup();
        }
        
        private System.Resources.ResourceManager resourceManager;
        
        private System.Resources.ResourceManager resourceManagerTables;
        
        protected void Cleanup() {
            dsDefault.Dispose();
        }
        
        DataStore dsDefault;
        
        ReadWriteConnection connDefault;

        ReadWriteCommand cmUserSelect1;

        IDataReader UserSelect1;
        
        ReadWriteCommand cmUserSelect2;

        IDataReader UserSelect2;

        /// <summary>
        /// AcceptChanges marks the added row Unchanged, so the dataset does not treat loaded rows
        /// as pending inserts.
        /// </summary>
        private void AddRowUser() {
            this.GetUsersByNameSet.User.AddUserRow(this.rowUser);
            this.rowUser.AcceptChanges();
        }
        
        public GetUsersByNameDataAdapter() {
            // The data store uses the Oracle handler, the OracleClient provider, the configured
            // connection string and the thread slot name that Initialize also reads transactions
            // from.
            dsDefault = new DataStore((new OracleDbms()), "System.Data.OracleClient", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
            this.Init_order_User();
            // With the empty list built by Init_order_User both strings are "", so queries carry
            // no ORDER BY until Order is filled.
            orderString = GetOrderString(Order, true);
            reverseOrderString = GetOrderString(Order, false);
        }
        
        private void Init_order_User() {
            Order = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// Gives the qualified column text for an attribute, the same lookup OrderAttribute uses.
        /// </summary>
        public static string GetAttributeName(Attribute attribute) {
            return attributeNames[((int)(attribute))];
        }

        /// <summary>
        /// Resets all per-query state to defaults before a Fill or FillPage query: the user name,
        /// query text, record count and every row buffer and IsNull flag.
        /// </summary>
        private void Initialize() {
            resourceManager = Vallevan.Utils.ResourceManager.Instance;
            resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", Assembly.GetExecutingAssembly());
            AV8UserNam = "";
            scmdbuf = "";
            m_WhereString = "";
            lV8UserNam = "";
            m_RecordCount = 0;
            sWhereSep = "";
            m__UserCommentIsNull = false;
            m_UserComment = "";
            m__UserIdIsNull = false;
            m_UserId = 0;
            m__UserNameIsNull = false;
            m_UserName = "";
            m__UserFullNameIsNull = false;
            m_UserFullName = "";
            m__UserCanLoginIsNull = false;
            m_UserCanLogin = false;
            m__UserCreationDateIsNull = false;
            m_UserCreationDate = DateTime.MinValue;
            m__UserEmailIsNull = false;
            m_UserEmail = "";
            m__UserIsApprovedIsNull = false;
            m_UserIsApproved = false;
            m__UserLastActivityDateIsNull = false;
            m_UserLastActivityDate = DateTime.MinValue;
            m__UserLastLockoutDateIsNull = false;
            m_UserLastLockoutDate = DateTime.MinValue;
            m__UserLastLoginDateIsNull = false;
            m_UserLastLoginDate = DateTime.MinValue;
            m__UserPasswordQuestionIsNull = false;
            m_UserPasswordQuestion = "";
            m__UserLastPasswordChangedDateIsNull = false;
            m_UserLastPasswordChangedDate = DateTime.MinValue;
            m__UserPasswordIsNull = false;
            m_UserPassword = new byte[1];
            m__UserPasswordAnswerIsNull = false;
            m_UserPasswordAnswer = new byte[1];
            // A transaction the caller assigned that differs from the last slot transaction is
            // kept; otherwise the current thread's slot value is taken and also remembered in
            // m_SlotTransaction. After Transaction = t, t is used; after Transaction = null, the
            // slot value is used.
            if ((Transaction == null || Transaction == m_SlotTransaction)) {
                Transaction = m_SlotTransaction = ((IDbTransaction)(Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName))));
            }
        }
    }
}
