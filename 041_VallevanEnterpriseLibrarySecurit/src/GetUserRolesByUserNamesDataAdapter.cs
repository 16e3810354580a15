/*
 * Loads the user accounts whose names are in a given list, with each account's roles, into a typed
 * UserRolesDataSet, either all at once or one page at a time. Fill and FillPage first ask the
 * shared cache for a stored result keyed by method name, names and ascending order string. On a
 * miss they reset per-fill state with Initialize, get a connection for the current transaction,
 * store the names and order strings in fields, and call executePrivate. executePrivate runs a User
 * query and then a RoleUser/Role query limited to the same user ids, adding rows to the dataset,
 * after which the result is cached and the DataStore disposed. Sort order comes from
 * OrderAttribute entries placed in Order before a fill.
 */
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.SqlServer {
    using System;
    using System.Collections;
    using System.Configuration;
    using System.Data;
    using System.Data.Common;
    using System.Globalization;
    using System.Resources;
    using System.Reflection;
    using System.Threading;

    using Vallevan.Caching;
    using Vallevan.Data;
    using Vallevan.EnterpriseLibrary.Security.Database.DataSets;

    /// <summary>
    /// A read-only IDataAdapter: Update always throws, and the mapping and schema members return
    /// fixed values. Fill state lives in instance fields that each fill overwrites.
    /// </summary>
    public class GetUserRolesByUserNamesDataAdapter : IDataAdapter, IGetUserRolesByUserNamesDataAdapter {
        #region Attributes

        /// <summary>
        /// The typed dataset that executePrivate, AddRowUser and AddRowRoleuser write into; every
        /// Fill and FillPage overload sets it before reading.
        /// </summary>
        UserRolesDataSet GetUserRolesByUserNamesSet;
        /// <summary>
        /// Passed to GetReadWriteConnection for every query; Initialize may replace it with the
        /// thread-slot transaction.
        /// </summary>
        private IDbTransaction daCurrentTransaction;
        /// <summary>
        /// The transaction Initialize last took from the thread's named data slot, kept so a later
        /// Initialize can tell it apart from a transaction the caller set.
        /// </summary>
        private IDbTransaction m_SlotTransaction;

        #region All sort of variables

        private string filterCondition;
        private string filterString;
        private string filterStringCond;
        /// <summary>
        /// Built from Order by GetOrderString; orderString is appended to the queries and is also
        /// part of the cache key.
        /// </summary>
        private string orderString;
        private string reverseOrderString;
        private ArrayList orderArray;

        /// <summary>
        /// A one-element array whose parameter Value holds the whole string[] of user names; the
        /// overloads that take no names read the names from here.
        /// </summary>
        private DbParameter[] fillDataParameters;

        private UserRolesDataSet.RoleUserRow rowRoleUser;
        private UserRolesDataSet.UserRow rowUser;
        /// <summary>
        /// Result of the last COUNT(*) query run by GetInternalRecordCount.
        /// </summary>
        private int m_RecordCount = 0;
        /// <summary>
        /// Number of rows the requested page can hold, worked out from the count, startRow and
        /// maxRows.
        /// </summary>
        private int m_TopRowCount = 0;
        private int m_UserId;
        private int m_RoleId;
        /// <summary>
        /// Command text buffer reused for the count, user and role queries.
        /// </summary>
        private string scmdbuf = "";
        private string sDynWhereString = "";
        private string sDynOrderString = "";
        private string sDynRevOrderString = "";
        private string sWhereSep = "";
        private string m_SubSelTopString6 = "";
        private string m_WhereString3 = "";
        private DateTime m_UserCreationDate;
        private DateTime m_UserLastActivityDate;
        private DateTime m_UserLastLockoutDate;
        private DateTime m_UserLastLoginDate;
        private DateTime m_UserLastPasswordChangedDate;


        #endregion
        #region Attributes declaration:  UserRow

        /// <summary>
        /// Each IsNull flag is passed by ref to a Db getter, which sets it; when it is true the
        /// matching dataset column gets DBNull instead of the field value.
        /// </summary>
        private bool m__UserIdIsNull = false;
        private bool m__UserFullNameIsNull = false;
        private bool m__UserNameIsNull = false;
        private bool m__UserCanLoginIsNull = false;
        private bool m_UserCanLogin;
        private bool m__UserCommentIsNull = false;        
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

        string m_UserComment;
        /// <summary>
        /// The names of the current fill; executePrivate and GetInternalRecordCount build their IN
        /// lists from it.
        /// </summary>
        string[] AV8UserNam;

        private bool whereFixed = false;
        private string m_UserFullName ;
        private string m_UserName ;
        private string m_UserEmail ;
        private string m_UserPasswordQuestion ;
        #endregion

        #region Attributes Declaration: RoleRow
        private bool m__RoleIdIsNull = false;
        private bool m__RoleNameIsNull = false;
        string m_RoleName;
        #endregion

        #region Attributes Declaration: Other
        byte[] m_UserPassword;
        byte[] m_UserPasswordAnswer;

        #endregion
        #region DataStore Attributes

        /// <summary>
        /// Supplies connections, the ValueList helper that turns the names into an IN list, and
        /// typed column reads through Db.
        /// </summary>
        DataStore dsDefault;
        private ResourceManager resourceManager;
        private ResourceManager resourceManagerTables;

        ReadWriteConnection connDefault;
        /// <summary>
        /// Each command has a reader beside it: cmUserSelect1 for the count, cmUserSelect2 for user
        /// rows, cmRoleUserSelect1 for role rows. The loops read a row before calling Read, so they
        /// rely on FetchData leaving the reader on its first row and setting HasMoreRows.
        /// </summary>
        private ReadWriteCommand cmUserSelect1;
        private IDataReader UserSelect1;
        private ReadWriteCommand cmUserSelect2;
        private IDataReader UserSelect2;
        private ReadWriteCommand cmRoleUserSelect1;
        private IDataReader RoleUserSelect1;
        #endregion

        #endregion

        /// <summary>
        /// Creates the DataStore for SqlClient with the configured connection string and
        /// transaction slot name, and starts with an empty Order, so both order strings begin as
        /// empty strings.
        /// </summary>
        public GetUserRolesByUserNamesDataAdapter() {
            dsDefault = new DataStore(new SqlServer2005Handler(), "System.Data.SqlClient", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
            this.Init_order_User();
            orderString = GetOrderString(this.Order, true);
            reverseOrderString = GetOrderString(this.Order, false);
        }
        
        #region Members

        #region Datamember Transaction
        /// <summary>
        /// If this is left null, or still holds the transaction Initialize took from the thread
        /// slot, Initialize sets it to the thread slot's current value before each fill.
        /// </summary>
        public IDbTransaction Transaction {
            get {
                return daCurrentTransaction;
            }
            set {
                daCurrentTransaction = value;
            }
        }
        #endregion

        #region Datamember Order
        /// <summary>
        /// Must hold only OrderAttribute items, because GetOrderString casts each one in its
        /// foreach. Changes take effect at the next fill, which rebuilds both order strings from
        /// it.
        /// </summary>
        public ArrayList Order {
            get {
                return orderArray;
            }
            set {
                orderArray = value;
            }
        }

        /// <summary>
        /// Builds an ORDER BY clause, or an empty string for an empty list. For [UserName
        /// ascending, UserId descending] and AscendingOrder true it gives " ORDER BY
        /// TM1.[UserName],  TM1.[UserId] DESC"; with false the directions flip, giving UserName
        /// DESC and UserId ascending.
        /// </summary>
        public static string GetOrderString(ArrayList ListOrder, bool AscendingOrder) {
            string AscendingX = "";
            string vComma2 = "";
            // The keyword goes in front of the first entry only; vComma2 switches to a comma after
            // the first pass of the loop.
            if (ListOrder.Count > 0) {
                vComma2 = " ORDER BY ";
            }
            foreach (OrderAttribute aux in ListOrder) {
                if (aux.OrderAttributeAscending == AscendingOrder) {
                    AscendingX = AscendingX + vComma2 + " " + aux.OrderAttributeString;
                } else {
                    AscendingX = AscendingX + vComma2 + " " + aux.OrderAttributeString + " DESC";
                }
                vComma2 = ", ";
            }
            return AscendingX;
        }
        #endregion


        #region Unnecessary members to implement the IDataAdapter interface

        /// <summary>
        /// Always Passthrough; the setter discards the value.
        /// </summary>
        public MissingMappingAction MissingMappingAction {
            get {
                return MissingMappingAction.Passthrough;
            }
            set { }
        }
        /// <summary>
        /// Always Ignore; the setter discards the value.
        /// </summary>
        public MissingSchemaAction MissingSchemaAction {
            get {
                return MissingSchemaAction.Ignore;
            }
            set { }
        }
        /// <summary>
        /// Returns a new empty collection on each get, so mappings added to it are not kept.
        /// </summary>
        public ITableMappingCollection TableMappings {
            get {
                DataTableMappingCollection dataTableMappingCollection = new DataTableMappingCollection();
                return dataTableMappingCollection;
            }
        }

        /// <summary>
        /// Does not read a schema from the database and ignores schemaType; it only copies the
        /// dataset's existing tables into an array.
        /// </summary>
        public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType) {
            DataTable[] datatables = new DataTable[dataSet.Tables.Count];
            dataSet.Tables.CopyTo(datatables, 0);
            return datatables;
        }

        /// <summary>
        /// The adapter only reads, so every Update call throws InvalidOperationException.
        /// </summary>
        public virtual int Update(DataSet dataSet) {
            throw new System.InvalidOperationException();
        }
        #endregion

        #region Fill methods
        /// <summary>
        /// Creates the parameter array on first use through the SqlClient provider factory: one
        /// AnsiString parameter named UserName. Later calls return the same array, so a caller can
        /// set its Value before the name-less Fill or FillPage.
        /// </summary>
        public virtual IDataParameter[] GetFillParameters() {
            if (this.fillDataParameters == null) {
                DbProviderFactory factory = DbProviderFactories.GetFactory("System.Data.SqlClient");
                DbParameter InUserName = factory.CreateParameter();
                InUserName.ParameterName= "UserName";
                InUserName.DbType = DbType.AnsiString;
                this.fillDataParameters = new DbParameter[] { InUserName};

            }
            return this.fillDataParameters;
        }


        /// <summary>
        /// The parameter array is created on the first call; every call stores the given names.
        /// </summary>
        private void SetFillParameters(string[] userName) {
            if (this.fillDataParameters == null) {
                this.GetFillParameters();
            }
            this.fillDataParameters[0].Value= userName;
        }

        /// <summary>
        /// Fills the typed dataset with the named users and their roles. It returns 0 whether rows
        /// came from the cache, from the database, or not at all.
        /// </summary>
        public virtual int Fill(UserRolesDataSet dataSet, string[] userName) {
            Cache cache = EnterpriseLibrary.Instance.GetCache();
            // On a hit, Retrieve fills dataSet from the cache and no query runs. The key pairs the
            // names with the current ascending order string, so the same names under another Order
            // are cached apart.
            if (!cache.Retrieve(dataSet, "Fill", FillMethod.Fill, new string[] { "UserName", "Order" }, new object[] { userName, GetOrderString(this.Order, true) })) {
                Initialize();
                // The connection is requested after Initialize because Initialize may replace
                // Transaction with the thread-slot transaction.
                this.connDefault = dsDefault.GetReadWriteConnection(this.Transaction);
                this.GetUserRolesByUserNamesSet = dataSet;
                SetFillParameters(userName);

                this.AV8UserNam = userName;

                // Rebuilt here so that changes to Order since construction or since the last fill
                // are used.
                this.orderString = GetOrderString(this.Order, true);
                this.reverseOrderString = GetOrderString(this.Order, false);

                try {
                    // A maxRows of -1 selects every matching row: the read loop compares its count
                    // with -1, which a count starting at 0 never equals.
                    this.executePrivate(0, -1);
                    cache = EnterpriseLibrary.Instance.GetCache();
                    // Reached only when executePrivate does not throw, so a failed query caches
                    // nothing.
                    cache.Add(dataSet, "Fill", FillMethod.Fill, new string[] { "UserName", "Order" }, new object[] { userName, orderString }, Configuration.Cache.PrettyOften);
                } finally {
                    // Disposes the DataStore whether the query succeeded or threw.
                    Cleanup();
                }
            }
            return 0;
        }

        /// <summary>
        /// Like Fill, but loads maxRows users after skipping the first startRow (zero-based), plus
        /// their roles. startRow and maxRows are part of the cache key, so each page is cached on
        /// its own.
        /// </summary>
        public virtual int FillPage(UserRolesDataSet dataSet, string[] userName, int startRow, int maxRows) {
            Cache cache = EnterpriseLibrary.Instance.GetCache();
            if (!cache.Retrieve(dataSet, "FillPage", FillMethod.FillPage, new string[] { "UserName", "Order" }, new object[] { userName, GetOrderString(this.Order, true) }, startRow, maxRows)) {
                Initialize();
                this.connDefault = dsDefault.GetReadWriteConnection(this.Transaction);
                this.GetUserRolesByUserNamesSet = dataSet;
                SetFillParameters(userName);

                this.AV8UserNam = userName;

                this.orderString = GetOrderString(this.Order, true);
                this.reverseOrderString = GetOrderString(this.Order, false);

                try {
                    this.executePrivate(startRow, maxRows);
                    cache = EnterpriseLibrary.Instance.GetCache();
                    cache.Add(dataSet, "FillPage", FillMethod.FillPage, new string[] { "UserName", "Order" }, new object[] { userName, orderString }, startRow, maxRows, Configuration.Cache.PrettyOften );
                } finally {
                    Cleanup();
                }
            }
            return 0;
            
        }


        /// <summary>
        /// Counts the users whose names are in the list. It never consults the cache, stores the
        /// names in the fill parameters as a side effect, and disposes the DataStore when done.
        /// </summary>
        public virtual int GetRecordCount(string[] userName) {
            try {
                SetFillParameters(userName);
                return GetInternalRecordCount(userName);
            } finally {
                Cleanup();
            }
        }

        /// <summary>
        /// Runs SELECT COUNT(*) over [User] with the same name filter as the fills; the paging
        /// branches use this count to size the last page.
        /// </summary>
        private int GetInternalRecordCount(string[] userName) {
            connDefault = dsDefault.GetReadWriteConnection(this.Transaction);
            scmdbuf = @"SELECT COUNT(*) FROM [User]";
            scmdbuf = scmdbuf + @" WHERE ("+dsDefault.ValueList(userName, "[UserName] IN (", ")")+")";
            cmUserSelect1 = connDefault.GetCommand(scmdbuf, false);
            cmUserSelect1.ErrorMask = cmUserSelect1.ErrorMask | ErrorMask.TreatDuplicatesAsErrors;
            UserSelect1 = cmUserSelect1.FetchData();
            // A NULL count is read as 0.
            if (!UserSelect1.IsDBNull(0)) {
                m_RecordCount = UserSelect1.GetInt32(0);
            } else {
                m_RecordCount = 0;
            }
            // The reader is closed before returning the count.
            UserSelect1.Close();
            return m_RecordCount;
        }

        /// <summary>
        /// A typed dataset goes straight to the name-less typed Fill. Any other DataSet gets a new
        /// typed set that is filled and then merged into it. Either way the fill parameters must
        /// already exist.
        /// </summary>
        public virtual int Fill(DataSet dataSet) {
            GetUserRolesByUserNamesSet = dataSet as UserRolesDataSet;
            if (GetUserRolesByUserNamesSet != null) {
                return this.Fill(GetUserRolesByUserNamesSet);
            } else {
                GetUserRolesByUserNamesSet = new UserRolesDataSet();
                Fill(GetUserRolesByUserNamesSet);
                dataSet.Merge(GetUserRolesByUserNamesSet);
                return 0;
            }
        }

        /// <summary>
        /// Same dispatch as Fill(DataSet), for one page.
        /// </summary>
        public virtual int FillPage(DataSet dataSet, int startRow, int maxRows) {
            GetUserRolesByUserNamesSet = dataSet as UserRolesDataSet;
            if (GetUserRolesByUserNamesSet != null) {
                return this.FillPage(GetUserRolesByUserNamesSet, startRow, maxRows);
            } else {
                GetUserRolesByUserNamesSet = new UserRolesDataSet();
                FillPage(GetUserRolesByUserNamesSet, startRow, maxRows);
                dataSet.Merge(GetUserRolesByUserNamesSet);
                return 0;
            }
        }


        /// <summary>
        /// This overload needs the fill parameters to exist already, through GetFillParameters or
        /// an earlier fill. Without them it throws ArgumentException. It queries with the names
        /// stored in the first parameter.
        /// </summary>
        public virtual int Fill(UserRolesDataSet dataSet) {
            if (this.fillDataParameters != null) {
                // If Value is not a string array, an empty name list is passed on.
                this.Fill(dataSet, this.fillDataParameters[0].Value as string[] ?? new string[] { });

            } else {
                throw new System.ArgumentException();
            }
            return 0;
        }

        /// <summary>
        /// Follows the same rule as the name-less Fill: the fill parameters must exist, else it
        /// throws ArgumentException; the names come from the first parameter.
        /// </summary>
        public virtual int FillPage(UserRolesDataSet dataSet, int startRow, int maxRows) {
            if (this.fillDataParameters != null) {
                this.FillPage(dataSet, this.fillDataParameters[0].Value as string[] ?? new string[] { }, startRow, maxRows);

            } else {
                throw new System.ArgumentException();
            }
            return 0;
        }
        #endregion

        /// <summary>
        /// Runs two queries in order: users first, then the roles of the same users. The role query
        /// rebuilds the user selection as a subquery, so both phases must use the same filter,
        /// order, startRow and maxRows to cover the same ids.
        /// </summary>
        private void executePrivate(int startRow, int maxRows) {

            sDynWhereString = "";
            // The filter is always set, so every user query is limited to the given names.
            sDynWhereString = sDynWhereString + @" WHERE ("+dsDefault.ValueList(AV8UserNam, "TM1.[UserName] IN (", ")")+")";
            sDynOrderString = orderString;
            sDynRevOrderString = reverseOrderString;
            sDynOrderString = sDynOrderString ?? "";
            sDynRevOrderString = sDynRevOrderString ?? "";
            sWhereSep = "";
            // sDynWhereString is never empty here, so the comparison is nonzero and sWhereSep
            // becomes " AND ", which joins the NOT IN test onto the existing WHERE.
            if (String.Compare(sDynWhereString.TrimEnd(' '), "".TrimEnd(' '), false, CultureInfo.CurrentCulture) != 0) {
                sWhereSep = " AND ";
            } else {
                sWhereSep = " WHERE ";
            }
            // Three cases: maxRows below 0 loads all matches; startRow 0 uses a plain TOP maxRows;
            // any other startRow uses a nested TOP with NOT IN.
            if (maxRows >= 0) {
                if (startRow == 0) {
                    scmdbuf = @"SELECT TOP "+maxRows.ToString()+@"  TM1.[UserId], TM1.[UserFullName], TM1.[UserName], TM1.[UserCanLogin], TM1.[UserComment], TM1.[UserCreationDate], TM1.[UserEmail], TM1.[UserIsApproved], TM1.[UserLastActivityDate], TM1.[UserLastLockoutDate], TM1.[UserLastLoginDate], TM1.[UserPasswordQuestion], TM1.[UserLastPasswordChangedDate], TM1.[UserPassword], TM1.[UserPasswordAnswer]" + " FROM [User] TM1";
                    scmdbuf = scmdbuf + sDynWhereString + sDynOrderString;

                } else {
                    // With 25 matches, startRow 10 and maxRows 10, 25 >= 20, so the page holds 10
                    // rows. With startRow 30 neither test holds, the result is 0, and the method
                    // returns before any user or role query.
                    m_TopRowCount = GetInternalRecordCount(AV8UserNam);
                    m_TopRowCount = (m_TopRowCount >= startRow + maxRows) ? maxRows: ((m_TopRowCount >= startRow) ? m_TopRowCount  - startRow: 0);
                    // This early return also skips the role phase and the Cleanup call at the end;
                    // the caller's finally block still runs Cleanup.
                    if(m_TopRowCount == 0) return;

                    // Users whose id is in the TOP maxRows ids that match the filter and are not
                    // among the TOP startRow ids, each level under the same ORDER BY. Without an
                    // Order the TOP subqueries have no ORDER BY, and SQL Server then does not
                    // define which rows TOP picks.
                    scmdbuf = @"SELECT TM1.[UserId], TM1.[UserFullName], TM1.[UserName], TM1.[UserCanLogin], TM1.[UserComment], TM1.[UserCreationDate], TM1.[UserEmail], TM1.[UserIsApproved], TM1.[UserLastActivityDate], TM1.[UserLastLockoutDate], TM1.[UserLastLoginDate], TM1.[UserPasswordQuestion], TM1.[UserLastPasswordChangedDate], TM1.[UserPassword], TM1.[UserPasswordAnswer]" + " FROM [User] TM1" + " WHERE TM1.[UserId] IN ( SELECT TOP " + maxRows.ToString() + " TM1.[UserId] " + " FROM [User] TM1";
                    scmdbuf = scmdbuf + sDynWhereString + sWhereSep + "TM1.[UserId]" + " NOT IN ( SELECT TOP " + startRow.ToString() + " TM1.[UserId] " + " FROM [User] TM1";
                    scmdbuf = scmdbuf + sDynWhereString + sDynOrderString + ")" + sDynOrderString + ")" + sDynOrderString;

                }
            } else {
                scmdbuf = @"SELECT TM1.[UserId], TM1.[UserFullName], TM1.[UserName], TM1.[UserCanLogin], TM1.[UserComment], TM1.[UserCreationDate], TM1.[UserEmail], TM1.[UserIsApproved], TM1.[UserLastActivityDate], TM1.[UserLastLockoutDate], TM1.[UserLastLoginDate], TM1.[UserPasswordQuestion], TM1.[UserLastPasswordChangedDate], TM1.[UserPassword], TM1.[UserPasswordAnswer]" + " FROM [User] TM1" + sDynWhereString + sDynOrderString;

            }

            // Each query adds TreatDuplicatesAsErrors to the command's ErrorMask before it is
            // fetched.
            cmUserSelect2 = connDefault.GetCommand(scmdbuf, false);
            cmUserSelect2.ErrorMask = cmUserSelect2.ErrorMask | ErrorMask.TreatDuplicatesAsErrors;
            UserSelect2 = cmUserSelect2.FetchData();
            int UserSelect_ReadCount = 0;
            // Stops after maxRows rows or at the end of the results; maxRows -1 is never reached,
            // so all rows are read.
            while (cmUserSelect2.HasMoreRows && UserSelect_ReadCount != maxRows) {
                // The column indexes follow the SELECT list, where UserPassword is at 13, not the
                // numbering of the Attribute enum.
                m_UserId = dsDefault.Db.GetInt32(UserSelect2, 0, ref this.m__UserIdIsNull);
                m_UserFullName = dsDefault.Db.GetStringNE(UserSelect2, 1, ref this.m__UserFullNameIsNull);
                m_UserName = dsDefault.Db.GetString(UserSelect2, 2, ref this.m__UserNameIsNull);
                this.m_UserCanLogin = dsDefault.Db.GetBoolean(UserSelect2, 3, ref this.m__UserCanLoginIsNull);
                m_UserComment = dsDefault.Db.GetString(UserSelect2, 4, ref this.m__UserCommentIsNull);
                m_UserCreationDate = dsDefault.Db.GetDateTime(UserSelect2, 5, ref this.m__UserCreationDateIsNull);
                m_UserEmail = dsDefault.Db.GetStringNE(UserSelect2, 6, ref this.m__UserEmailIsNull);
                this.m_UserIsApproved = dsDefault.Db.GetBoolean(UserSelect2, 7, ref this.m__UserIsApprovedIsNull);
                m_UserLastActivityDate = dsDefault.Db.GetDateTime(UserSelect2, 8, ref this.m__UserLastActivityDateIsNull);
                m_UserLastLockoutDate = dsDefault.Db.GetDateTime(UserSelect2, 9, ref this.m__UserLastLockoutDateIsNull);
                m_UserLastLoginDate = dsDefault.Db.GetDateTime(UserSelect2, 10, ref this.m__UserLastLoginDateIsNull);
                m_UserPasswordQuestion = dsDefault.Db.GetStringNE(UserSelect2, 11, ref this.m__UserPasswordQuestionIsNull);
                m_UserLastPasswordChangedDate = dsDefault.Db.GetDateTime(UserSelect2, 12, ref this.m__UserLastPasswordChangedDateIsNull);
                m_UserPassword = dsDefault.Db.GetBinary(UserSelect2, 13, ref this.m__UserPasswordIsNull);
                m_UserPasswordAnswer = dsDefault.Db.GetBinary(UserSelect2, 14, ref this.m__UserPasswordAnswerIsNull);
                // Columns are set by name, so the order of these assignments does not have to
                // match the SELECT list.
                rowUser = GetUserRolesByUserNamesSet.User.NewUserRow();
                rowUser["UserId"] = (this.m__UserIdIsNull) ? System.Convert.DBNull: (object)this.m_UserId;
                rowUser["UserFullName"] = (this.m__UserFullNameIsNull) ? System.Convert.DBNull: (object)this.m_UserFullName;
                rowUser["UserName"] = (this.m__UserNameIsNull) ? System.Convert.DBNull: (object)this.m_UserName;
                rowUser["UserPassword"] = (this.m__UserPasswordIsNull) ? System.Convert.DBNull: (object)this.m_UserPassword;
                rowUser["UserCanLogin"] = (this.m__UserCanLoginIsNull) ? System.Convert.DBNull: (object)this.m_UserCanLogin;
                rowUser["UserComment"] = (this.m__UserCommentIsNull) ? System.Convert.DBNull: (object)this.m_UserComment;
                rowUser["UserCreationDate"] = (this.m__UserCreationDateIsNull) ? System.Convert.DBNull: (object)this.m_UserCreationDate;
                rowUser["UserEmail"] = (this.m__UserEmailIsNull) ? System.Convert.DBNull: (object)this.m_UserEmail;
                rowUser["UserIsApproved"] = (this.m__UserIsApprovedIsNull) ? System.Convert.DBNull: (object)this.m_UserIsApproved;
                rowUser["UserLastActivityDate"] = (this.m__UserLastActivityDateIsNull) ? System.Convert.DBNull: (object)this.m_UserLastActivityDate;
                rowUser["UserLastLockoutDate"] = (this.m__UserLastLockoutDateIsNull) ? System.Convert.DBNull: (object)this.m_UserLastLockoutDate;
                rowUser["UserLastLoginDate"] = (this.m__UserLastLoginDateIsNull) ? System.Convert.DBNull: (object)this.m_UserLastLoginDate;
                rowUser["UserPasswordQuestion"] = (this.m__UserPasswordQuestionIsNull) ? System.Convert.DBNull: (object)this.m_UserPasswordQuestion;
                rowUser["UserPasswordAnswer"] = (this.m__UserPasswordAnswerIsNull) ? System.Convert.DBNull: (object)this.m_UserPasswordAnswer;
                rowUser["UserLastPasswordChangedDate"] = (this.m__UserLastPasswordChangedDateIsNull) ? System.Convert.DBNull: (object)this.m_UserLastPasswordChangedDate;
                // The row goes in already accepted, so the dataset does not see it as a pending
                // insert.
                AddRowUser();
                ++UserSelect_ReadCount;
                cmUserSelect2.HasMoreRows = UserSelect2.Read();
            }
            UserSelect2.Close();

            // The user-id subqueries below order by unqualified columns; the reverse order string
            // is renamed for the alias DK_A1 but is not used by them.
            sDynRevOrderString = sDynRevOrderString.Replace("TM1", "DK_A1");
            // For example " ORDER BY  TM1.[UserName]" becomes " ORDER BY  [UserName]".
            sDynOrderString = sDynOrderString.Replace("TM1.", "");
            // Left empty, so in every branch below it adds nothing to the command text.
            m_WhereString3 = "";
            if (maxRows >= 0) {
                if (startRow == 0) {
                    // The first page joins roles to the same TOP maxRows ids the user query
                    // loaded, under the same filter and order.
                    m_SubSelTopString6 = @"( SELECT TOP "+maxRows.ToString()+@" TM1.[UserId] FROM [User] TM1";
                    m_SubSelTopString6 = m_SubSelTopString6 + sDynWhereString + sDynOrderString + ")";
                    // Inner joins keep only users that have at least one role with a matching Role
                    // row; results are sorted by user id.
                    scmdbuf = @"SELECT T1.[UserId], T1.[RoleId], T2.[RoleName] FROM (([RoleUser] T1 INNER JOIN [Role] T2 ON T2.[RoleId] = T1.[RoleId]) INNER JOIN  " + m_SubSelTopString6 + "  TMX ON TMX.[UserId] = T1.[UserId])";
                    scmdbuf = scmdbuf + m_WhereString3 + " ORDER BY T1.[UserId]";
                } else {
                    // The count is taken again so that a page past the last account loads no
                    // roles, as the user page above loads no accounts.
                    m_TopRowCount = GetInternalRecordCount(AV8UserNam);
                    // The same page arithmetic as for the user rows, with the same early return
                    // when the page is empty.
                    m_TopRowCount = (m_TopRowCount >= startRow + maxRows) ? maxRows: ((m_TopRowCount >= startRow) ? m_TopRowCount - startRow: 0);
                    if(m_TopRowCount == 0) return;
                    
                    // This selects the same ids as the user page above: the first maxRows ids that
                    // are not among the first startRow ids, under the same filter and order. With 25
                    // matches, startRow 20 and maxRows 10 that is rows 21 to 25.
                    m_SubSelTopString6 = @"( SELECT TOP "+maxRows.ToString()+@" TM1.[UserId] FROM [User] TM1" + sDynWhereString + sWhereSep + "TM1.[UserId] NOT IN ( SELECT TOP " + startRow.ToString() + " TM1.[UserId] FROM [User] TM1";
                    m_SubSelTopString6 = m_SubSelTopString6 + sDynWhereString + sDynOrderString + ")" + sDynOrderString + ")";
                    scmdbuf = @"SELECT T1.[UserId], T1.[RoleId], T2.[RoleName] FROM (([RoleUser] T1 INNER JOIN [Role] T2 ON T2.[RoleId] = T1.[RoleId]) INNER JOIN  " + m_SubSelTopString6 + "  TMX ON TMX.[UserId] = T1.[UserId])";
                    scmdbuf = scmdbuf + m_WhereString3 + " ORDER BY T1.[UserId]";
                }
            } else {
                // m_WhereString3 is empty here, so this comparison is zero and sWhereSep is set to
                // "".
                if (String.Compare(m_WhereString3.TrimEnd(' '), "".TrimEnd(' '), false, CultureInfo.CurrentCulture) == 0) {
                    sWhereSep = "";
                } else {
                    sWhereSep = "";
                    if (String.Compare(sDynWhereString.TrimEnd(' '), "".TrimEnd(' '), false, CultureInfo.CurrentCulture) != 0) {
                        sWhereSep = " AND ";
                    } else {
                        sWhereSep = " WHERE ";
                    }
                    m_WhereString3 = m_WhereString3.Substring(7);
                }
                // With no paging, the join goes straight to the User table aliased TM1, so the
                // TM1.[UserName] filter in sDynWhereString applies to it directly.
                m_SubSelTopString6 = "[User]";
                scmdbuf = @"SELECT T1.[UserId], T1.[RoleId], T2.[RoleName] FROM (([RoleUser] T1 INNER JOIN [Role] T2 ON T2.[RoleId] = T1.[RoleId]) INNER JOIN  " + m_SubSelTopString6 + "  TM1 ON TM1.[UserId] = T1.[UserId])" + sDynWhereString + " " + sWhereSep + " " + m_WhereString3 + " ORDER BY T1.[UserId] ";

            }

            cmRoleUserSelect1 = connDefault.GetCommand(scmdbuf, false);
            cmRoleUserSelect1.ErrorMask = cmRoleUserSelect1.ErrorMask | ErrorMask.TreatDuplicatesAsErrors;
            RoleUserSelect1 = cmRoleUserSelect1.FetchData();
            // No row limit here: the user-id subquery has already limited which users' roles come
            // back.
            while (cmRoleUserSelect1.HasMoreRows) {
                m_UserId = dsDefault.Db.GetInt32(RoleUserSelect1, 0, ref this.m__UserIdIsNull);
                m_RoleId = dsDefault.Db.GetInt32(RoleUserSelect1, 1, ref this.m__RoleIdIsNull);
                m_RoleName = dsDefault.Db.GetString(RoleUserSelect1, 2, ref this.m__RoleNameIsNull);
                // RoleName is read from column 2 a second time, overwriting the same field and
                // flag.
                m_RoleName = dsDefault.Db.GetString(RoleUserSelect1, 2, ref this.m__RoleNameIsNull);
                rowRoleUser = GetUserRolesByUserNamesSet.RoleUser.NewRoleUserRow();
                rowRoleUser["RoleId"] = (this.m__RoleIdIsNull) ? System.Convert.DBNull: (object)this.m_RoleId;
                rowRoleUser["RoleName"] = (this.m__RoleNameIsNull) ? System.Convert.DBNull: (object)this.m_RoleName;
                // UserId is set through the typed property, with no null test on the id.
                rowRoleUser.UserId = m_UserId;
                // Added already accepted, the same as the user rows.
                AddRowRoleuser();
                cmRoleUserSelect1.HasMoreRows = RoleUserSelect1.Read();
            }
            RoleUserSelect1.Close();

            Cleanup();
        }

        /// <summary>
        /// Disposes the DataStore; Fill, FillPage, GetRecordCount and executePrivate call it.
        /// </summary>
        protected void Cleanup() {
            dsDefault.Dispose();
        }

        private void AddRowRoleuser() {
            GetUserRolesByUserNamesSet.RoleUser.AddRoleUserRow(rowRoleUser);
            rowRoleUser.AcceptChanges();
        }
        private void AddRowUser() {
            GetUserRolesByUserNamesSet.User.AddUserRow(rowUser);
            rowUser.AcceptChanges();
        }

        /// <summary>
        /// Names the User columns for ordering; each value is an index into attributeNames.
        /// </summary>
        public enum Attribute {
            UserId= 0, UserFullName= 1, UserName= 2, UserPassword= 3, UserCanLogin= 4, UserComment= 5, UserCreationDate= 6, UserEmail= 7, UserIsApproved= 8, UserLastActivityDate= 9, UserLastLockoutDate= 10, UserLastLoginDate= 11, UserPasswordQuestion= 12, UserPasswordAnswer= 13, UserLastPasswordChangedDate= 14        
        }
        /// <summary>
        /// Entries follow the enum's numbering, so a new Attribute value needs an entry at the same
        /// index or the lookup throws IndexOutOfRangeException.
        /// </summary>
        private static string[] attributeNames = new string[] {"TM1.[UserId]", "TM1.[UserFullName]", "TM1.[UserName]", "TM1.[UserPassword]", "TM1.[UserCanLogin]", "TM1.[UserComment]", "TM1.[UserCreationDate]", "TM1.[UserEmail]", "TM1.[UserIsApproved]", "TM1.[UserLastActivityDate]", "TM1.[UserLastLockoutDate]", "TM1.[UserLastLoginDate]", "TM1.[UserPasswordQuestion]", "TM1.[UserPasswordAnswer]", "TM1.[UserLastPasswordChangedDate]"};
        /// <summary>
        /// Returns the qualified column text; for example Attribute.UserEmail gives
        /// "TM1.[UserEmail]".
        /// </summary>
        public static string GetAttributeName(GetUserRolesByUserNamesDataAdapter.Attribute attribute) {
            return GetUserRolesByUserNamesDataAdapter.attributeNames[(int)attribute];
        }
        #region Order classes
        /// <summary>
        /// One ORDER BY entry: a column and its direction. The column text is looked up once, in
        /// the constructor.
        /// </summary>
        public class OrderAttribute {
            public GetUserRolesByUserNamesDataAdapter.Attribute OrderAttributeName;
            public bool OrderAttributeAscending;
            public string OrderAttributeString;

            public OrderAttribute(GetUserRolesByUserNamesDataAdapter.Attribute orderAttributeName, bool orderAttributeAscending) {
                OrderAttributeName = orderAttributeName;
                OrderAttributeAscending = orderAttributeAscending;
                OrderAttributeString = GetUserRolesByUserNamesDataAdapter.attributeNames[(int)OrderAttributeName];
            }
            /// <summary>
            /// Sorts ascending by default.
            /// </summary>
            public OrderAttribute(GetUserRolesByUserNamesDataAdapter.Attribute orderAttributeName) {
                OrderAttributeName = orderAttributeName;
                OrderAttributeAscending = true;
                OrderAttributeString = GetUserRolesByUserNamesDataAdapter.attributeNames[(int)OrderAttributeName];
            }
        }
        /// <summary>
        /// Empty list, so a new adapter sorts nothing until entries are added to Order.
        /// </summary>
        private void Init_order_User() {
            this.Order = new ArrayList();
        }
        #endregion

        #region Initialize methods
        /// <summary>
        /// Resets every per-fill field so values from an earlier fill cannot leak into this one,
        /// and loads the two resource managers.
        /// </summary>
        private void Initialize() {
            resourceManager = Vallevan.Utils.ResourceManager.Instance;
            resourceManagerTables = new ResourceManager("Vallevan.Tables",Assembly.GetExecutingAssembly());
            #region Attributes Initialization


            scmdbuf = "";
            m_RecordCount = 0;
            sDynWhereString = "";
            sDynOrderString = "";
            sDynRevOrderString = "";
            sWhereSep = "";
            m_TopRowCount = 0;
            #region UserRow
            m__UserIdIsNull = false;
            m_UserId = 0;
            m__UserFullNameIsNull = false;
            m_UserFullName = "";
            m__UserNameIsNull = false;
            m_UserName = "";
            m__UserCanLoginIsNull = false;
            m_UserCanLogin = false;
            m__UserCommentIsNull = false;
            m_UserComment = "";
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
            m_UserPassword = new byte[0];
            m__UserPasswordAnswerIsNull = false;
            m_UserPasswordAnswer = new byte[0];
            #endregion
            m_SubSelTopString6 = "";
            m_WhereString3 = "";
            whereFixed = false;
            #region RoleRow
            m__RoleIdIsNull = false;
            m_RoleId = 0;
            m__RoleNameIsNull = false;
            m_RoleName = "";
            #endregion

			// A transaction the caller set themselves is left alone. Otherwise the one in the
			// thread's named data slot is taken and remembered in m_SlotTransaction, so that the
			// next Initialize again treats it as slot-supplied and refreshes it from the slot.
			if (Transaction == null || Transaction == m_SlotTransaction) {
				Transaction = m_SlotTransaction = (IDbTransaction) Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
			}
			#endregion
		}
		#endregion
        #endregion
    }
}
