/*
 * Reads the role names held by one user from a DB2 database into a typed GetRolesDataSet, either
 * whole or as a page of rows, and can count those rows. The Fill and FillPage overloads first ask
 * the library cache for a stored result. The cache key is built from the method name, the filter,
 * the ascending order string and the arguments. On a miss they reset per-call state, bind the user
 * name and run executePrivate to build and execute the SQL, then store the filled set in the
 * cache. Filter and Order shape the WHERE and ORDER BY clauses, and Update throws because the
 * adapter is read-only.
 */
using System;
using System.Data;
using System.Text;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;
using Vallevan.Caching;
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2 
{
    public class GetRolesDataAdapter  : IDataAdapter , IGetRolesDataAdapter
    {
        /// <summary>
        /// Builds the DB2 data store from the configured connection string and the thread
        /// transaction slot name. It then starts with an empty Order, so both order strings are
        /// empty until attributes are added.
        /// </summary>
        public GetRolesDataAdapter() 
        {
            dsDefault = new Vallevan.Data.DataStore(new Vallevan.Data.Db2Handler(),"IBM.Data.DB2" , Configuration.ConnectionString , Vallevan.Data.VallevanTransaction.TransactionSlotName);
            Init_order_Roleuser();
            orderString = GetOrderString(Order, true);
            reverseOrderString = GetOrderString(Order, false);
        }

        /// <summary>
        /// A transaction other than the one last read from the thread slot is kept by Initialize.
        /// Leaving it null lets the slot's transaction be used.
        /// </summary>
        public IDbTransaction Transaction
        {
            get { return daCurrentTransaction; }
            set { daCurrentTransaction = value; }
        }
        
        public enum Attribute 
        {
            RoleName
            // If adding attributes here, do not forget to update attributeNames array below
        }

        /// <summary>
        /// One ORDER BY term: an attribute, its direction, and the SQL column text looked up from
        /// attributeNames by the enum's position. For example, RoleName (0) gives T2.RoleName.
        /// </summary>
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

            /// <summary>
            /// Same as the two-argument constructor with ascending set to true.
            /// </summary>
            public OrderAttribute(Attribute orderAttributeName)
            {
                OrderAttributeName = orderAttributeName;
                OrderAttributeAscending = true;
                OrderAttributeString = attributeNames[(int)OrderAttributeName];
            }
        }
        private GetRolesDataSet GetRolesSet;
        private IDbTransaction daCurrentTransaction;
        private IDbTransaction m_SlotTransaction;

        private string filterCondition;
        private string filterString;
        private string filterStringCond;
        private string orderString;
        private string reverseOrderString;
        private ArrayList orderArray;
        private System.Data.Common.DbParameter[] fillDataParameters;

        private GetRolesDataSet.RoleUserRow rowRoleUser;
        private int m_RecordCount;
        private int m_RoleId;
        private int m_UserId;
        private string scmdbuf;
        private string m_WhereString;
        private string sWhereSep;
        private string dktmp_char1;
        private string dktmp_char2;
        private string dktmp_char3;
        private bool m__RoleNameIsNull;
        private bool m__RoleIdIsNull;
        private bool m__UserIdIsNull;
        private bool m__UserNameIsNull;
        private string AV8userNam;
        private string m_RoleName;
        private string m_UserName;
        private Vallevan.Data.DataStore dsDefault;
        private Vallevan.Data.ReadWriteConnection connDefault;
        private Vallevan.Data.ReadWriteCommand cmRoleUserSelect1;
        private IDataReader RoleUserSelect1;
        private Vallevan.Data.ReadWriteCommand cmRoleUserSelect2;
        private IDataReader RoleUserSelect2;

        /// <summary>
        /// Holds OrderAttribute items, and each fill rebuilds the order strings from it, so changes
        /// made after construction take effect at the next fill. Setting it to null makes
        /// GetOrderString throw when it reads Count.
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
        /// Joins the list into an ORDER BY clause. A term is written plain when its own direction
        /// equals AscendingOrder and with DESC otherwise, so passing false reverses every term. For
        /// one ascending RoleName entry, true gives " ORDER BY  T2.RoleName" and false gives "
        /// ORDER BY  T2.RoleName DESC". An empty list gives an empty string, and any item that is
        /// not an OrderAttribute fails the cast in the loop.
        /// </summary>
        public static string GetOrderString(ArrayList ListOrder, Boolean AscendingOrder)
        {
            string sResult = "";
            string sPrefix = "";
            if (ListOrder.Count > 0)
            {
                sPrefix = " ORDER BY ";
            }

            foreach (OrderAttribute myOrderAttribute in ListOrder)
            {
                if (myOrderAttribute.OrderAttributeAscending == AscendingOrder)
                {
                    sResult = sResult + sPrefix + " " + myOrderAttribute.OrderAttributeString;
                }
                else
                    sResult = sResult + sPrefix + " " + myOrderAttribute.OrderAttributeString + " DESC";

                // Terms after the first are joined with a comma instead of the ORDER BY keyword.
                sPrefix = ", ";
            }
            return sResult;
        }


        #region IDataAdapter Members

        /// <summary>
        /// The setter ignores its value, so Passthrough is always reported.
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
        /// Also fixed: Ignore is returned whatever is assigned.
        /// </summary>
        public MissingSchemaAction MissingSchemaAction
        {
            get
            {
                return MissingSchemaAction.Ignore;
            }
            set
            {
                // do nothing
            }
        }

        /// <summary>
        /// A new empty collection is returned on each read, so mappings added to it are neither
        /// kept nor used.
        /// </summary>
        public ITableMappingCollection TableMappings
        {
            get
            {
                System.Data.Common.DataTableMappingCollection col = new System.Data.Common.DataTableMappingCollection();
                return col;
            }
        }

        /// <summary>
        /// No schema is read from the database; the dataset's existing tables are returned as they
        /// are.
        /// </summary>
        public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
        {
            DataTable[] dataTables = new DataTable[dataSet.Tables.Count];
            // The copy starts at index 0, filling the array with every table of the dataset.
            dataSet.Tables.CopyTo(dataTables, 0);
            return dataTables;
        }

        /// <summary>
        /// Changes cannot be written back through this adapter.
        /// </summary>
        public virtual int Update(DataSet dataSet)
        {
            throw new InvalidOperationException();
        }

        #endregion


        /// <summary>
        /// Creates the single userName parameter once, through the IBM.Data.DB2 provider factory,
        /// and keeps it in the field. Its Value therefore persists between calls, and the
        /// parameterless Fill and FillPage read it.
        /// </summary>
        public virtual IDataParameter[] GetFillParameters()
        {
            if (null == this.fillDataParameters)
            {
                System.Data.Common.DbProviderFactory dbFactory = System.Data.Common.DbProviderFactories.GetFactory("IBM.Data.DB2");
                System.Data.Common.DbParameter dataParameter0 = dbFactory.CreateParameter();
                dataParameter0.ParameterName = "userName";
                dataParameter0.DbType = DbType.AnsiString;


                this.fillDataParameters = new System.Data.Common.DbParameter[] { dataParameter0 };
            }

            return this.fillDataParameters;
        }

        /// <summary>
        /// The value is set on every call, and that stored value is what the parameterless Fill and
        /// FillPage reuse.
        /// </summary>
        private void SetFillParameters(string userName)
        {
            if (null == this.fillDataParameters)
            {
                GetFillParameters();
            }
            this.fillDataParameters[0].Value = userName;
        }

        
        #region Fill dataset command       
        public virtual int Fill(GetRolesDataSet dataSet, string userName)
        {
            // On a cache hit for the same filter, ascending order and user name, the method
            // returns 0 without querying. The key contains the filter string and the ascending
            // order string, so changing Filter or Order misses the cache.
            if (EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "Fill" + filterString + GetOrderString(Order, true), FillMethod.StringParam, new string[]{"userName"}, new object[]{userName}))
            {            
                return 0;
            }

            // Initialize clears AV8userNam and chooses the transaction, so it must run before the
            // connection is taken and before the user name is stored below.
            this.Initialize();
            connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
            GetRolesSet = dataSet;

            SetFillParameters(userName);

            // executePrivate binds this field, not the method argument, so it must be set after
            // Initialize has cleared it.
            AV8userNam = userName;
            orderString = GetOrderString(Order, true);
            reverseOrderString = GetOrderString(Order, false);

            try
            {
                // A start row of 0 with maxRows of -1 selects every matching row without paging.
                // The result is cached only when this call returns without throwing.
                executePrivate(0, -1);

                EnterpriseLibrary.Instance.GetCache().Add(dataSet, "Fill" + filterString + GetOrderString(Order, true), FillMethod.StringParam, new string[]{"userName"}, new object[]{userName}, Configuration.Cache.PrettyOften);            
            }
            finally
            {
                this.Cleanup();
            }
            return 0;
        }
        #endregion


        /// <summary>
        /// Skips startRow rows and adds at most maxRows. The cache key also carries startRow and
        /// maxRows, so each page is stored separately.
        /// </summary>
        public virtual int FillPage(GetRolesDataSet dataSet, string userName, int startRow, int maxRows)
        {
             if (EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPage" + filterString + GetOrderString(Order, true), FillMethod.StringIntIntParams, new string[]{"userName"}, new object[]{userName}, startRow, maxRows))
             {
                 return 0;
             }
           
            this.Initialize();
            connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
            GetRolesSet = dataSet;

            SetFillParameters(userName);

            AV8userNam = userName;
            orderString = GetOrderString(Order, true);
            reverseOrderString = GetOrderString(Order, false);

            try
            {
                executePrivate(startRow, maxRows);

                EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPage" + filterString + GetOrderString(Order, true), FillMethod.StringIntIntParams, new string[]{"userName"}, new object[]{userName}, startRow, maxRows, Configuration.Cache.PrettyOften);            
            }
            finally
            {
                this.Cleanup();
            }
            return 0;


        }


        /// <summary>
        /// Counts matching rows without building them. Filter is applied as in a fill, so the count
        /// matches a filtered fill; Order does not change a count.
        /// </summary>
        public virtual int GetRecordCount(string userName)
        {
            try
            {
                SetFillParameters(userName);
                return GetInternalRecordCount(userName);
            }
            finally
            {
                this.Cleanup();
            }
        }

        private int GetInternalRecordCount(string userName)
        {
            connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
            {
                // Uses the same join and filter as executePrivate but has no ORDER BY, because
                // ordering does not change a count.
                string whereString = " WHERE " + filterString + "  T3.UserName = ?";
                scmdbuf = "SELECT COUNT(*) FROM ((RoleUser TM1 INNER JOIN Role T2 ON T2.RoleId = TM1.RoleId) INNER JOIN User T3 ON T3.UserId = TM1.UserId)" + whereString + "   FOR FETCH ONLY";
                cmRoleUserSelect1 = connDefault.GetNewCommand(scmdbuf, false);
                // The parameter is added only when the command comes back without one.
                if (cmRoleUserSelect1.IDbCommand.Parameters.Count == 0)
                {
                    cmRoleUserSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("userName", DbType.AnsiString, 255));
                }
                cmRoleUserSelect1.SetParameter(0, userName);

                cmRoleUserSelect1.ErrorMask = cmRoleUserSelect1.ErrorMask | Vallevan.Data.ErrorMask.SQL_NO_RECORDS_FOUND;
                RoleUserSelect1 = cmRoleUserSelect1.FetchData();
                // A null count is read as 0.
                m_RecordCount = RoleUserSelect1.IsDBNull(0) ? 0 : RoleUserSelect1.GetInt32(0);
                RoleUserSelect1.Close();
            }
            return m_RecordCount;
        }


        #region IGetRolesDataAdapter Members

        /// <summary>
        /// A plain DataSet is filled through a temporary typed set, which is then merged into it;
        /// that branch returns 0.
        /// </summary>
        public virtual int Fill(DataSet dataSet)
        {
            GetRolesSet = dataSet as GetRolesDataSet;

            if (GetRolesSet != null)
                return Fill(GetRolesSet);
            else
            {
                GetRolesSet = new GetRolesDataSet();
                Fill(GetRolesSet);
                dataSet.Merge(GetRolesSet);
                return 0;
            }            
        }

        public virtual int FillPage(DataSet dataSet, int startRow, int maxRows)
        {
            GetRolesSet = dataSet as GetRolesDataSet;

            if (GetRolesSet != null)
                return FillPage(GetRolesSet, startRow, maxRows);
            else
            {
                GetRolesSet = new GetRolesDataSet();
                FillPage(GetRolesSet, startRow, maxRows);
                dataSet.Merge(GetRolesSet);
                return 0;
            }
                
        }

        /// <summary>
        /// Reuses the user name stored by the last SetFillParameters call. When no parameters exist
        /// yet, it throws ArgumentException.
        /// </summary>
        public virtual int Fill(GetRolesDataSet dataSet)
        {
            if (fillDataParameters != null)
            {
                Fill(dataSet, fillDataParameters[0].Value.ToString());
            }
            else
                throw new ArgumentException();
            
            return 0;
        }

        public virtual int FillPage(GetRolesDataSet dataSet, int startRow, int maxRows)
        {
            if (fillDataParameters != null)
            {
                FillPage(dataSet, fillDataParameters[0].Value.ToString(), startRow, maxRows);
            }
            else
                throw new ArgumentException();
            return 0;
        }

        #endregion

        /// <summary>
        /// Builds one of three SELECT forms from startRow and maxRows, binds AV8userNam, and
        /// appends each fetched row to GetRolesSet. The calling fill must already have set the
        /// connection, GetRolesSet and the order strings.
        /// </summary>
        private void executePrivate(int startRow, int maxRows)
        {
            m_WhereString = " WHERE " + filterString + "  T3.UserName = ?";

            {
                // A negative maxRows means no row limit, which selects the last form.
                if (maxRows >= 0)
                {
                    // The first page needs no row numbering because FETCH FIRST caps the result;
                    // for example, maxRows 20 returns at most 20 rows.
                    if (startRow == 0)
                        scmdbuf = "SELECT   T2.RoleName, TM1.RoleId, TM1.UserId, T3.UserName FROM ((RoleUser TM1 INNER JOIN Role T2 ON T2.RoleId = TM1.RoleId) INNER JOIN User T3 ON T3.UserId = TM1.UserId)" + m_WhereString + orderString + " FETCH FIRST " + maxRows + " ROWS ONLY";
                    else
                    {
                        if (m_WhereString.TrimEnd(' ') == "".TrimEnd(' '))
                            sWhereSep = " WHERE ";
                        else
                            sWhereSep = " AND ";

                        // Later pages number the rows with rownumber() over the chosen order,
                        // falling back to TM1.RoleId when Order is empty. They then keep a range
                        // of those numbers; for example, startRow 40 and maxRows 20 give BETWEEN
                        // 41 AND 60.
                        scmdbuf = " SELECT * FROM ( SELECT  T2.RoleName, TM1.RoleId, TM1.UserId, T3.UserName, rownumber() OVER  ( " + ((orderString + "".TrimEnd(' ')) == "".TrimEnd(' ') ? " ORDER BY TM1.RoleId " : orderString) + " ) AS DK_PAGENUM  FROM ((RoleUser TM1 INNER JOIN Role T2 ON T2.RoleId = TM1.RoleId) INNER JOIN User T3 ON T3.UserId = TM1.UserId) " + m_WhereString + " ) AS DK_PAGE WHERE DK_PAGENUM BETWEEN " + (startRow + 1) + " AND " + (startRow + maxRows);
                    }
                }
                else
                {
                    scmdbuf = "SELECT T2.RoleName, TM1.RoleId, TM1.UserId, T3.UserName FROM ((RoleUser TM1 INNER JOIN Role T2 ON T2.RoleId = TM1.RoleId) INNER JOIN User T3 ON T3.UserId = TM1.UserId)" + m_WhereString + orderString + "  FOR FETCH ONLY";
                }

                cmRoleUserSelect2 = connDefault.GetNewCommand(scmdbuf, false);
                if (cmRoleUserSelect2.IDbCommand.Parameters.Count == 0)
                {
                    cmRoleUserSelect2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("userName", DbType.AnsiString, 255));
                }
                cmRoleUserSelect2.SetParameter(0, AV8userNam);

                cmRoleUserSelect2.ErrorMask = cmRoleUserSelect2.ErrorMask | Vallevan.Data.ErrorMask.SQL_NO_RECORDS_FOUND;
                RoleUserSelect2 = cmRoleUserSelect2.FetchData();

                // Stops when the reader runs out or after maxRows rows. With maxRows of -1 the
                // counter never equals it, so all rows are read.
                for (int i = 0; cmRoleUserSelect2.HasMoreRows && i != maxRows; ++i)
                {
                    m_RoleName = dsDefault.Db.GetString(RoleUserSelect2, 0, ref  m__RoleNameIsNull);
                    m_RoleId = dsDefault.Db.GetInt32(RoleUserSelect2, 1, ref m__RoleIdIsNull);
                    m_UserId = dsDefault.Db.GetInt32(RoleUserSelect2, 2, ref m__UserIdIsNull);
                    m_UserName = dsDefault.Db.GetString(RoleUserSelect2, 3, ref  m__UserNameIsNull);
                    m_RoleName = dsDefault.Db.GetString(RoleUserSelect2, 0, ref  m__RoleNameIsNull);
                    m_UserName = dsDefault.Db.GetString(RoleUserSelect2, 3, ref  m__UserNameIsNull);
                    // Only RoleName is copied into the new row; the other columns read above are
                    // not stored in it.
                    rowRoleUser = GetRolesSet.RoleUser.NewRoleUserRow();
                    rowRoleUser["RoleName"] = (m__RoleNameIsNull ? Convert.DBNull: (object)m_RoleName);
                    AddRowRoleuser();
                    cmRoleUserSelect2.HasMoreRows = RoleUserSelect2.Read();
                }

                RoleUserSelect2.Close();
            }
            // Disposes the data store once the rows are read, and each fill calls Cleanup again in
            // its finally block.
            Cleanup();
        }

        protected void Cleanup()
        {
            dsDefault.Dispose();
        }

        private void AddRowRoleuser()
        {
            GetRolesSet.RoleUser.AddRoleUserRow(rowRoleUser);
            // AcceptChanges leaves each added row in the Unchanged state, so the filled set
            // reports no pending changes.
            rowRoleUser.AcceptChanges();
        }

        /// <summary>
        /// The helper's output is placed between WHERE and the user name condition in every query,
        /// and it is part of the cache key. If Filter was never set, filterString is null and
        /// string concatenation treats it as empty.
        /// </summary>
        public string Filter
        {
            get
            {
                return filterCondition;
            }
            set
            {
                filterCondition = value;
                filterString = Vallevan.Data.QueryHelper.AddFilterString(filterCondition);
            }
        }

        private void Init_order_Roleuser()
        {
            Order = new ArrayList();
        }

        /// <summary>
        /// Indexed by the numeric value of Attribute, so each enum member needs an entry at the
        /// same position.
        /// </summary>
        private static string[] attributeNames = new string[] { "T2.RoleName" };

        public static string GetAttributeName(Attribute attribute)
        {
            return attributeNames[(int)attribute];
        }

        private ResourceManager resourceManager;
        private ResourceManager resourceManagerTables;


        /// <summary>
        ///Initializes class instance's properties
        /// </summary>
        private void Initialize()
        {
            resourceManager = Vallevan.Utils.ResourceManager.Instance;
            resourceManagerTables = new ResourceManager("Vallevan.Tables", Assembly.GetExecutingAssembly());
            AV8userNam = "";
            scmdbuf = "";
            m_WhereString = "";
            m_RecordCount = 0;
            sWhereSep = "";
            dktmp_char1 = "";
            dktmp_char2 = "";
            dktmp_char3 = "";
            m__RoleNameIsNull = false;
            m_RoleName = "";
            m__RoleIdIsNull = false;
            m_RoleId = 0;
            m__UserIdIsNull = false;
            m_UserId = 0;
            m__UserNameIsNull = false;
            m_UserName = "";

            // The thread slot's transaction is taken only when none is set or the current one came
            // from that slot. A transaction assigned through Transaction is therefore kept across
            // fills.
            if(Transaction == null || Transaction == m_SlotTransaction)
            {
                Transaction = m_SlotTransaction = (IDbTransaction) System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(Vallevan.Data.VallevanTransaction.TransactionSlotName));
            }
        }
    }
}
