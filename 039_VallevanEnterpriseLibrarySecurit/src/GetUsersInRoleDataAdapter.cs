/*
 * Loads the users of a named role from MySQL into a typed GetUsersInRoleDataSet by joining
 * RoleUser, Role and User, matching the role name exactly and, when a user name is given,
 * narrowing by a LIKE pattern on it. Each Fill or FillPage call first asks the shared
 * EnterpriseLibrary cache. On a miss it resets the working fields in Initialize, takes a
 * connection from the DataStore, stores the filter values, rebuilds the ORDER BY text from Order,
 * runs Execute, caches the result and disposes the store. GetRecordCount runs a COUNT(*) query
 * over the same join and filters. Per-call state lives in instance fields, so concurrent calls on
 * one instance overwrite each other's values.
 */
using System;
using System.Collections;
using System.Data.Common;
using System.Data;
using Vallevan;
using Vallevan.Caching;
using Vallevan.Data;
using Vallevan.Utils;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL
{
    /// <summary>
    /// Implements IDataAdapter only in part: the schema and update members are fixed or throw, and
    /// the real work is done by the typed Fill and FillPage overloads.
    /// </summary>
    public class GetUsersInRoleDataAdapter : IDataAdapter, IGetUsersInRoleDataAdapter
    {
        #region Constructor
        /// <summary>
        /// Creates the DataStore for the MySQLDriverCS provider with the configured connection
        /// string and transaction slot name, then starts with an empty Order list, so both order
        /// strings begin empty.
        /// </summary>
        public GetUsersInRoleDataAdapter()
        {
            dsDefault = new DataStore(new MySQLDriverHandler(), "MySQLDriverCS", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
            Init_order_Roleuser();
            orderString = GetOrderString(Order, true);
            reverseOrderString = GetOrderString(Order, false);

        }
        #endregion
        #region Attributes
        /// <summary>
        /// Columns a caller may sort by; each value's integer is its index in attributeNames, so a
        /// new member needs a matching entry at the same position or the lookup throws
        /// IndexOutOfRangeException.
        /// </summary>
        public enum Attribute
        {
            UserName
        }
        /// <summary>
        /// One sort key for Order: the enum value, its direction, and the SQL column text looked up
        /// from attributeNames when it is constructed.
        /// </summary>
        public class OrderAttribute
        {
            public Attribute                            OrderAttributeName;
            public bool                                 OrderAttributeAscending;
            public string                               OrderAttributeString;
            public OrderAttribute(Attribute orderAttributeName,
            bool orderAttributeAscending)
            {
                OrderAttributeName      = orderAttributeName;
                OrderAttributeAscending = orderAttributeAscending;
                OrderAttributeString    = attributeNames[(int)OrderAttributeName];
            }
            /// <summary>
            /// The single-argument form defaults to ascending.
            /// </summary>
            public OrderAttribute(Attribute orderAttributeName)
            {
                OrderAttributeName      = orderAttributeName;
                OrderAttributeAscending = true;
                OrderAttributeString    = attributeNames[(int)OrderAttributeName];
            }
        }
        #endregion
        #region IDataAdapter Members
        /// <summary>
        /// Explicit transaction for the connection; when it is null, or equal to the one last read
        /// from the thread slot, Initialize replaces it with the thread's current slot transaction.
        /// </summary>
        public IDbTransaction Transaction
        {
            set
            {
                daCurrentTransaction = value;
            }
            get
            {
                return daCurrentTransaction;
            }
        }

        /// <summary>
        /// List of OrderAttribute items; GetOrderString casts every element to OrderAttribute, so
        /// any other type in the list throws InvalidCastException.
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
        /// Builds the ORDER BY text: an empty list gives an empty string, otherwise the first key
        /// is prefixed with ' ORDER BY ' and later ones with ', '. A key gets ' DESC' when its own
        /// direction differs from AscendingOrder, so passing false flips every key. Example: one
        /// ascending UserName key gives ' ORDER BY  T3.`UserName`' for true and the same text with
        /// ' DESC' appended for false.
        /// </summary>
        public static string GetOrderString(ArrayList ListOrder, bool AscendingOrder)
        {
            string				sOrderString;
            string				sOrder					=   "";

            if (ListOrder.Count > 0)
            {
                sOrder							=   " ORDER BY ";
            }
            sOrderString					=   "";

            foreach (OrderAttribute attrib in ListOrder)
            {
                if (attrib.OrderAttributeAscending == AscendingOrder)
                {
                        sOrderString					+=  sOrder + " " + attrib.OrderAttributeString;
                }
                else
                {
                    sOrderString						+=  sOrder + " " + attrib.OrderAttributeString + " DESC";
                }
                            
                // After the first key the separator becomes a comma.
                sOrder							=   ", ";
            }
    
            return sOrderString;
        }

        #endregion
        #region IDataAdapter Members

        /// <summary>
        /// Fixed at Passthrough; assignments are ignored.
        /// </summary>
        public MissingMappingAction MissingMappingAction
        {
            get
            {
                return MissingMappingAction.Passthrough;
            }
            set
            {
                // do nothing
            }
        }

        /// <summary>
        /// Fixed at Ignore; assignments are ignored.
        /// </summary>
        public MissingSchemaAction MissingSchemaAction
        {
            get
            {
                return MissingSchemaAction.Ignore;
            }
            set
            {
                // DoNothing
            }
        }

        /// <summary>
        /// Each get builds a new empty collection, so mappings added through this property are not
        /// kept.
        /// </summary>
        public ITableMappingCollection TableMappings
        {
            get
            {
                DataTableMappingCollection  tableMappings = new DataTableMappingCollection();
                return tableMappings;
            }
        }

        /// <summary>
        /// Does not query the database: returns the tables already present in the dataset, copied
        /// into an array, whatever schemaType is.
        /// </summary>
        public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
        {
            DataTable[] resultDataSet   = new DataTable[dataSet.Tables.Count];
            dataSet.Tables.CopyTo(resultDataSet, 0);
            return resultDataSet;
        }

               
        /// <summary>
        /// Writing changes back is not supported; every call throws.
        /// </summary>
        public virtual int Update(DataSet dataSet)
        {
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Creates the two parameters once through the MySQLDriverCS provider factory and keeps
        /// them. Their positions matter, because SetFillParameters and the parameterless Fill
        /// overloads read index 0 as the role name and index 1 as the user name.
        /// </summary>
        public virtual IDataParameter[] GetFillParameters()
        {
            if (fillDataParameters == null)
            {
                // Create required ADO.Net components
                DbProviderFactory	PFac				=   DbProviderFactories.GetFactory("MySQLDriverCS");
                DbParameter			RoleName			=   PFac.CreateParameter();
                DbParameter			UserName			=   PFac.CreateParameter();
                fillDataParameters						=   new DbParameter[] { RoleName, UserName };
                // Initialize parameter metadata
                RoleName.ParameterName						=   "RoleName";
                RoleName.DbType							=   System.Data.DbType.AnsiString;
                UserName.ParameterName						=   "UserName";
                UserName.DbType							=   System.Data.DbType.AnsiString;
            }

            return fillDataParameters;
        }

        /// <summary>
        /// Stores the filter values in the parameters so the Fill(GetUsersInRoleDataSet) overloads
        /// can reuse them; it creates the parameters first when needed.
        /// </summary>
        private void SetFillParameters(string roleName, string userName)
        {
            if (fillDataParameters == null)
            {
                GetFillParameters();
            }
            fillDataParameters[0].Value = roleName;
            fillDataParameters[1].Value = userName;
        }

        /// <summary>
        /// Fills dataSet with every matching row and always returns 0, not a row count. The cache
        /// key is the method name, FillMethod.Conventional and both filter values; when Retrieve
        /// returns true, no query runs.
        /// </summary>
        public virtual int Fill(GetUsersInRoleDataSet dataSet,
                string roleName, 
                string userName)
        {
            if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "Fill", FillMethod.Conventional,
                new string[] { "RoleName", "UserName" }, new object[] { roleName, userName }))
            {
                // Initialize resets the working fields and refreshes Transaction from the thread
                // slot before the connection is taken, so the connection uses the current
                // transaction.
                Initialize();
                connDefault				    =   dsDefault.GetReadWriteConnection				(daCurrentTransaction);
                GetUsersInRoleSet   	    =   dataSet;
                // Prepare the Data Access Object for execution.
                SetFillParameters(roleName, userName);
                AV8RoleNam				    =   roleName;
                AV9UserNam				    =   userName;
                // Order may have changed since construction, so both clauses are rebuilt for every
                // query.
                orderString				    =   GetOrderString									(Order, true);
                reverseOrderString		    =   GetOrderString									(Order, false);
                try
                {
                    // A start of 0 with maxRows -1 means no LIMIT clause and no cap on rows read.
                    Execute(0, -1);
                    // Reached only when Execute succeeds, so a failed query caches nothing; the
                    // finally block still disposes the store.
                    EnterpriseLibrary.Instance.GetCache().Add(dataSet, "Fill", FillMethod.Conventional,
                        new string[] { "RoleName", "UserName" },
                        new object[] { roleName, userName }, 
                        Configuration.Cache.PrettyOften);
                }
                finally
                {
                    Cleanup			    	    (							    							);
                }
            }
            return 0;
        }

        /// <summary>
        /// Same flow as Fill, but for one page. startRow and maxRows are part of the cache key, so
        /// each page is cached separately. Example: startRow 20 with maxRows 10 asks for the 21st
        /// to 30th rows.
        /// </summary>
        public virtual int FillPage(GetUsersInRoleDataSet dataSet,
                string roleName, 
                string userName,
                int startRow, 
                int maxRows)
        {
            if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPage", FillMethod.Paging,
                new string[] { "RoleName", "UserName" }, new object[] { roleName, userName }, startRow, maxRows))
            {
                Initialize();
                connDefault				    =   dsDefault.GetReadWriteConnection				(daCurrentTransaction);
                GetUsersInRoleSet   	    =   dataSet;
                // Prepare the Data Access Object for execution.
                SetFillParameters(roleName, userName);
                AV8RoleNam				    =   roleName;
                AV9UserNam				    =   userName;
                orderString				    =   GetOrderString									(Order, true);
                reverseOrderString		    =   GetOrderString									(Order, false);
                try
                {
                    Execute(startRow, maxRows);
                    EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPage", FillMethod.Paging,
                        new string[] { "RoleName", "UserName" },
                        new object[] { roleName, userName }, startRow, maxRows,
                        Configuration.Cache.PrettyOften);
                }
                finally
                {
                    Cleanup			    	    (							    							);
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns how many rows the same join and filters match, ignoring Order and paging; the
        /// store is disposed afterwards even when the query fails.
        /// </summary>
        public virtual int GetRecordCount(string roleName, string userName)
        {
            try
            {
                SetFillParameters(roleName, userName);
                return getInternalRecordCount(roleName, userName);
            }
            finally
            {
                Cleanup();
            }
        }

        /// <summary>
        /// Unlike Fill, this path skips Initialize, so it uses the Transaction property as it
        /// stands rather than rereading the thread slot. A null userName throws at the Length
        /// check; an empty one drops the user filter.
        /// </summary>
        private int getInternalRecordCount(string roleName,string userName)
        {
            connDefault				        =   dsDefault.GetReadWriteConnection				(daCurrentTransaction);
            scmdbuf					        =   "SELECT COUNT(*) " + "FROM ((`RoleUser` T1 INNER JOIN `Role` T2 ON T2.`RoleId` = T1.`RoleId`) INNER JOIN `User` T3 " + "ON T3.`UserId` = T1.`UserId`)";
            // The role name is matched exactly after EscapeLiteral.
            scmdbuf					        +=  " WHERE (T2.`RoleName` = " + "'" + EscapeLiteral(roleName) + "')";
            sWhereString			        =   "";
            if (userName.Length != 0)
            {
                // The user name is escaped, right-trimmed and padded with '%' to a width of 255,
                // so the LIKE pattern ends in wildcards.
                sWhereString				+=  " and (T3.`UserName` like " + "'" + Vallevan.Utils.StringUtil.PadRight(StringUtil.RTrim(EscapeLiteral(userName)), 255, "%") + "'" + ")";
            }
                
            scmdbuf						    +=  sWhereString;
            cmRoleUserSelect1				=   connDefault.GetCommand							(scmdbuf, false);
            cmRoleUserSelect1.ErrorMask		|=  ErrorMask.SuppressDataNotFoundMessage;
            RoleUserSelect1   				=   cmRoleUserSelect1.FetchData							(											);
            // COUNT(*) comes back in column 0; a DBNull value is read as 0.
            m_RecordCount				    =   RoleUserSelect1.IsDBNull(0) ? 0 : RoleUserSelect1.GetInt32(0);
            RoleUserSelect1.Close			(							    							);
            return m_RecordCount;	 
        }

        /// <summary>
        /// Untyped entry point: a GetUsersInRoleDataSet is filled directly, and any other DataSet
        /// gets a new typed set that is filled and then merged into it. Both routes rely on filter
        /// values stored earlier by SetFillParameters.
        /// </summary>
        public virtual int Fill(System.Data.DataSet dataSet)
        {
            GetUsersInRoleSet				=   dataSet as GetUsersInRoleDataSet;
            if (GetUsersInRoleSet != null)
            {
                return Fill(GetUsersInRoleSet);
            }
            else
            {
                GetUsersInRoleSet			=   new GetUsersInRoleDataSet();
                Fill						(GetUsersInRoleSet);
                dataSet.Merge				(GetUsersInRoleSet);
            }
            return 0;
        }

        /// <summary>
        /// Paged counterpart of the untyped Fill, with the same choice between filling directly and
        /// merging.
        /// </summary>
        public virtual int FillPage(System.Data.DataSet dataSet, int startRow, int maxRows)
        {
            GetUsersInRoleSet				=   dataSet as GetUsersInRoleDataSet;
            if (GetUsersInRoleSet != null)
            {
                return FillPage				(GetUsersInRoleSet, startRow, maxRows);
            }
            else
            {
                GetUsersInRoleSet			=   new GetUsersInRoleDataSet();
                FillPage					(GetUsersInRoleSet, startRow, maxRows);
                dataSet.Merge				(GetUsersInRoleSet);
            }
            return 0;
        }
                
        /// <summary>
        /// Reuses the role and user values stored by the last SetFillParameters; throws
        /// ArgumentException when the parameters were never created.
        /// </summary>
        public virtual int Fill(GetUsersInRoleDataSet dataSet)
        {
            if (fillDataParameters != null)
            {
                Fill						(dataSet, fillDataParameters[0].Value.ToString(), fillDataParameters[1].Value.ToString());
            }
            else
            {
                throw new ArgumentException	(							    							);
            }
            return 0;
        }

        /// <summary>
        /// Paged form of the overload above, with the same precondition on the stored parameters.
        /// </summary>
        public virtual int FillPage(GetUsersInRoleDataSet dataSet, int startRow, int maxRows)
        {
            if (fillDataParameters != null)
            {
                FillPage					(dataSet, fillDataParameters[0].Value.ToString(), fillDataParameters[1].Value.ToString(), startRow, maxRows);    
            }
            else
            {
                throw new ArgumentException	(							    							);
            }
            return 0;
        }
        #endregion
        #region Command execution and cleanup methods
        /// <summary>
        /// Builds and runs the SELECT from AV8RoleNam, AV9UserNam and orderString, then copies rows
        /// into GetUsersInRoleSet. A maxRows of 0 or more adds a MySQL LIMIT; a negative value
        /// reads every row.
        /// </summary>
        private void Execute(int startRow, int maxRows)
        {
            m_WhereString				    =   "";
            m_WhereString					+=  " WHERE (T2.`RoleName` = " + "'" + EscapeLiteral(AV8RoleNam) + "')";
            sWhereString					=   "";
            if (AV9UserNam.Length != 0)
            {
                sWhereString				+=  " and (T3.`UserName` like " + "'" + Vallevan.Utils.StringUtil.PadRight(StringUtil.RTrim(EscapeLiteral(AV9UserNam)), 255, "%") + "'" + ")";
            }
                
            m_WhereString					+=  sWhereString;
            // Ordering...
            sDynOrderString					=   "";
            sDynRevOrderString				=   "";
            // The order text is appended only when it is not blank.
            if (orderString.TrimEnd(' ') != "".TrimEnd(' '))
            {
                sDynOrderString				+=  orderString;
                sDynRevOrderString			+=  reverseOrderString;
            }
            // ...and paging
            if (maxRows >= 0)
            {
                // MySQL LIMIT takes 'offset,count', and with a zero offset only the count is sent.
                // Example: startRow 0 with maxRows 10 gives LIMIT 10, and startRow 20 gives LIMIT
                // 20,10.
                if (startRow == 0)
                {
                    scmdbuf					=   " SELECT T3.`UserName`, T1.`RoleId`, T1.`UserId`, T2.`RoleName` " + "FROM ((`RoleUser` T1 INNER JOIN `Role` T2 ON T2.`RoleId` = T1.`RoleId`) INNER JOIN `User` T3 " + "ON T3.`UserId` = T1.`UserId`)" + m_WhereString + sDynOrderString + " LIMIT " + maxRows.ToString();
                }
                else
                {
                    scmdbuf					=   " SELECT T3.`UserName`, T1.`RoleId`, T1.`UserId`, T2.`RoleName` " + "FROM ((`RoleUser` T1 INNER JOIN `Role` T2 ON T2.`RoleId` = T1.`RoleId`) INNER JOIN `User` T3 " + "ON T3.`UserId` = T1.`UserId`)" + m_WhereString + sDynOrderString + " LIMIT " + startRow.ToString() + "," + maxRows.ToString();
                }

            }
            else
            {
                scmdbuf					=   "SELECT T3.`UserName`, T1.`RoleId`, T1.`UserId`, T2.`RoleName` " + "FROM ((`RoleUser` T1 INNER JOIN `Role` T2 ON T2.`RoleId` = T1.`RoleId`) INNER JOIN `User` T3 " + "ON T3.`UserId` = T1.`UserId`)" + m_WhereString + sDynOrderString;
            }
                    
            cmRoleUserSelect2				=   connDefault.GetCommand							(scmdbuf, false);
            cmRoleUserSelect2.ErrorMask		|=  ErrorMask.SuppressDataNotFoundMessage;
            RoleUserSelect2					=   cmRoleUserSelect2.FetchData						(											);
            int numRows						=   0;

            // Stops when the reader runs out or numRows reaches maxRows. With maxRows -1, numRows
            // counts up from 0 and never equals it, so only the end of the data stops the loop.
            while (cmRoleUserSelect2.HasMoreRows && numRows != maxRows)
            {
                m_UserName					=   dsDefault.Db.GetString(RoleUserSelect2, 0, ref m__UserNameIsNull);
                m_RoleId					=   dsDefault.Db.GetInt32(RoleUserSelect2, 1, ref m__RoleIdIsNull);
                m_UserId					=   dsDefault.Db.GetInt32(RoleUserSelect2, 2, ref m__UserIdIsNull);
                m_RoleName					=   dsDefault.Db.GetString(RoleUserSelect2, 3, ref m__RoleNameIsNull);
                m_RoleName					=   dsDefault.Db.GetString(RoleUserSelect2, 3, ref m__RoleNameIsNull);
                m_UserName					=   dsDefault.Db.GetString(RoleUserSelect2, 0, ref m__UserNameIsNull);
                rowRoleUser						=   GetUsersInRoleSet.RoleUser.NewRoleUserRow();
                // The null flag set by GetString decides whether the column gets DBNull or the
                // string.
                rowRoleUser["UserName"]    	    =   m__UserNameIsNull ? Convert.DBNull : (object)m_UserName;
                AddRowRoleuser				(							    							);
                numRows						+=  1;
                // Read advances the reader and reports whether another row exists.
                cmRoleUserSelect2.HasMoreRows	=   RoleUserSelect2.Read						(											);
            }
                
            RoleUserSelect2.Close				(							    							);
            Cleanup								(							    							);
        }

        /// <summary>
        /// Disposes the DataStore created by the constructor; Fill, FillPage and GetRecordCount
        /// call this when they finish.
        /// </summary>
        protected void Cleanup()
        {
            dsDefault.Dispose();
        }
        #endregion
        #region Data storage manipulation procedures
        /// <summary>
        /// AcceptChanges marks the new row Unchanged, so loaded rows do not count as pending
        /// inserts.
        /// </summary>
        private void AddRowRoleuser()
        {
            GetUsersInRoleSet.RoleUser.AddRoleUserRow(rowRoleUser);
            rowRoleUser.AcceptChanges();
        }
        #endregion
        #region Internal procedures & functions
        private void Init_order_Roleuser()
        {
            Order						        =   new ArrayList(                                  );
        }

        /// <summary>
        /// Doubles backslashes, then single quotes, before a value goes inside a quoted SQL
        /// literal; for example a\b'c becomes a\\b''c.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return StringUtil.StringReplace(StringUtil.StringReplace(value, "\\", "\\\\"), "'", "''");
        }
        #endregion
        #region Miscellaneous
        /// <summary>
        /// Returns the SQL column text for a sort attribute, indexed by the enum's integer value.
        /// </summary>
        public static string GetAttributeName(Attribute attribute)
        {
            return attributeNames[(int)attribute];
        }

        #endregion
        #region Variable declarations
        /// <summary>
        /// Target typed dataset for the current Fill or FillPage.
        /// </summary>
        private GetUsersInRoleDataSet GetUsersInRoleSet;
        private System.Data.IDbTransaction daCurrentTransaction;
        /// <summary>
        /// The transaction last taken from the thread slot; Initialize compares Transaction with it
        /// to tell a slot transaction from one the caller set.
        /// </summary>
        private System.Data.IDbTransaction m_SlotTransaction;
        /// <summary>
        /// SQL column text for each Attribute value, in enum order.
        /// </summary>
        private static readonly string[] attributeNames = { "T3.`UserName`" };
        private string filterCondition;
        private string filterString;
        private string filterStringCond;
        /// <summary>
        /// Current ORDER BY text and its reversed form, both built by GetOrderString.
        /// </summary>
        private string orderString;
        private string reverseOrderString;
        private ArrayList orderArray;
        private System.Data.Common.DbParameter[] fillDataParameters;
        private DataStore dsDefault;
        private GetUsersInRoleDataSet.RoleUserRow rowRoleUser;
        private System.Resources.ResourceManager resourceManager;
        private System.Resources.ResourceManager resourceManagerTables;
        private ReadWriteConnection connDefault;
        private ReadWriteCommand cmRoleUserSelect1;
        private IDataReader RoleUserSelect1;
        private ReadWriteCommand cmRoleUserSelect2;
        private IDataReader RoleUserSelect2;
        private int m_RecordCount;
        private int m_RoleId;
        private int m_UserId;
        /// <summary>
        /// Filter values stored by Fill and FillPage for Execute to read.
        /// </summary>
        private string AV8RoleNam;
        private string AV9UserNam;
        private string scmdbuf;
        private string sWhereString;
        private string m_WhereString;
        private string m_UserName;
        private string m_RoleName;
        private string sDynOrderString;
        private string sDynRevOrderString;
        private bool m__UserNameIsNull;
        private bool m__RoleIdIsNull;
        private bool m__UserIdIsNull;
        private bool m__RoleNameIsNull;
        /// <summary>
        /// Resets the per-call fields, creates the resource managers and picks the transaction. A
        /// caller-set transaction that differs from the last slot value is kept; otherwise the
        /// thread's named data slot is read again, which can yield null.
        /// </summary>
        private void Initialize()
        {
            #region Variable initialization
            resourceManager				    =   Vallevan.Utils.ResourceManager.Instance;
            resourceManagerTables           =   new System.Resources.ResourceManager("Vallevan.Tables", System.Reflection.Assembly.GetExecutingAssembly());
            AV8RoleNam					    =   "";
            AV9UserNam					    =   "";
            scmdbuf						    =   "";
            sWhereString				    =   "";
            m_RecordCount				    =   0;
            m_WhereString				    =   "";
            sDynOrderString				    =   "";
            sDynRevOrderString			    =   "";
            m__UserNameIsNull			    =   false;
            m_UserName					    =   "";
            m__RoleIdIsNull				    =   false;
            m_RoleId					    =   0;
            m__UserIdIsNull				    =   false;
            m_UserId					    =   0;
            m__RoleNameIsNull			    =   false;
            m_RoleName					    =   "";
            
            #endregion
            #region Preamble
            if ( Transaction == null || Transaction == m_SlotTransaction )
            {
                Transaction					=   m_SlotTransaction = (System.Data.IDbTransaction)System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
            }
            #endregion
        }
        #endregion
    }
}
