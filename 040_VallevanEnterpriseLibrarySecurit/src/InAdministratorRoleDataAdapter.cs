using System;
using System.Data;
using System.Data.Common;
using System.Collections;
using Vallevan.Data;
using Vallevan.Caching;
using Vallevan.Utils;
using System.Resources;
using System.Reflection;
using System.Threading;
using Vallevan.EnterpriseLibrary;
using Vallevan.EnterpriseLibrary.Security;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle
{
	/// <summary>
	/// Data adapter for the data set 'InAdministratorRole'
	/// </summary>
	public class InAdministratorRoleDataAdapter: IDataAdapter , IInAdministratorRoleDataAdapter
	{
		private InAdministratorRoleDataSet InAdministratorRoleSet;

		private IDbTransaction daCurrentTransaction;
		private IDbTransaction m_SlotTransaction;

		// Variables used to implement Filter and Order
		private String filterCondition;
		private String filterString;
		private String filterStringCond;
		private String orderString;
		private String reverseOrderString;
		private ArrayList orderArray;

		// Variables used to implement Fill and Update

		private DbParameter[] fillDataParameters;
		private InAdministratorRoleDataSet.RoleUserRow rowRoleUser;

        private int m_RecordCount;
        private int m_RoleId;
        private int m_UserId;

        private String scmdbuf;
        private String m_WhereString;
        private string sWhereSep;

        private bool m__RoleIsAdministratorIsNull;
        private bool m_RoleIsAdministrator;
        private bool m__UserNameIsNull;
        private bool m__RoleIdIsNull;
        private bool m__UserIdIsNull;
        private String m_UserName;


		public InAdministratorRoleDataAdapter()
		{
			// The store is built against the Oracle client provider and the thread slot named by
			// VallevanTransaction, so queries can join a transaction kept on the calling thread.
			dsDefault = new Vallevan.Data.DataStore(new Vallevan.Data.OracleHandler(), "System.Data.OracleClient", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
			Init_order_Roleuser();
			// Order is empty here, so both order strings start as empty and queries carry no ORDER
			// BY until Order is filled and a Fill call rebuilds them.
			orderString = GetOrderString ( Order, true);
			reverseOrderString = GetOrderString ( Order, false);
		}

		/// <value>Set the transaction used for all queries</value>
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

		/// <value>Set the name of the filter to be applied in the queries</value>
		public String Filter
		{
			get
			{
				return filterCondition;
			}

			set
			{
				filterCondition =  value;
				// The raw condition is kept for the getter; only the helper's output is spliced
				// into the WHERE clause, directly before the fixed administrator and user name
				// terms.
				filterString = QueryHelper.AddFilterString(filterCondition);

			}
		}


		/// <value>Set the name of the sorting order to be applied in the queries</value>
		public ArrayList Order
		{
			get
			{
				return orderArray;
			}
			set
			{
				orderArray =  value;
			}
		}


        public class OrderAttribute
        {
            public Attribute OrderAttributeName;
            public bool OrderAttributeAscending;
            public string OrderAttributeString;

            #region Constructors

            public OrderAttribute(Attribute orderAttributeName, bool orderAttributeAscending)
            {
                OrderAttributeName = orderAttributeName;
                OrderAttributeAscending = orderAttributeAscending;
                // The enum value indexes attributeNames, so each Attribute member must keep the
                // same position as its column name in that array.
                OrderAttributeString = attributeNames[(int)OrderAttributeName];
            }

            public OrderAttribute(Attribute orderAttributeName)
            {
                OrderAttributeName = orderAttributeName;
                OrderAttributeAscending = true;
                OrderAttributeString = attributeNames[(int)OrderAttributeName];
            }

            #endregion
        }

        /// <summary>
        /// Generates a string of attributes ordered by the position in ListOrder.
        /// </summary>
        /// <param name="ListOrder">
        /// An object of type <code>System.Collections.ArrayList</code> which 
        /// contains the attributes in sort-priority and their ascending/descending order.
        /// </param>
        /// <param name="AscendingOrder">
        /// A boolean indicating if the order must be ascending or descending.
        /// </param>
        /// <returns>A string with the attributes ordered and the ascending or descending order.</returns>
        public static string GetOrderString(ArrayList ListOrder, bool AscendingOrder)
        {
            // Empty list gives an empty string. With [UserName ascending, RoleIsAdministrator
            // descending] and AscendingOrder true the result is " ORDER BY  T3.UserName,
            // T2.RoleIsAdministrator DESC"; with false the DESC moves to the other column.
            string strOrder = "";
            string Separator = "";

            if (ListOrder.Count > 0)
            {
                Separator = " ORDER BY ";
            }

            foreach (OrderAttribute objOrder in ListOrder)
            {
                // A column is left ascending only when its own flag matches AscendingOrder, so
                // passing false flips every column's direction.
                if (objOrder.OrderAttributeAscending == AscendingOrder)
                {
                    strOrder = strOrder + Separator + " " + objOrder.OrderAttributeString;
                }
                else
                {
                    strOrder = strOrder + Separator + " " + objOrder.OrderAttributeString + " DESC";
                }
                // Only the first column gets the ORDER BY keyword; later ones are joined with
                // commas.
                Separator = ", ";
            }
            return strOrder;
        }



		/// <value>Specifies how missing mapping is handled</value>
		public MissingMappingAction MissingMappingAction
		{
			get
			{
				return MissingMappingAction.Passthrough;
			}
			set
			{
			}
		}

		/// <value>Specifies how missing schema is handled</value>
		public MissingSchemaAction MissingSchemaAction
		{
			get
			{
				return MissingSchemaAction.Ignore;
			}
			set
			{
			}
		}


		/// <value>Indicates what know tables are hanlded by the data adapter</value>
		public ITableMappingCollection TableMappings
		{
			get 
			{
				// A fresh empty collection is returned on every get, so mappings added to it are
				// not kept.
				DataTableMappingCollection table = new DataTableMappingCollection();
				return table;
			}

		}


		/// <summary>
		/// Returns the tables of the data set
		/// </summary>
		public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
		{
			// Returns the tables already present in the data set; no schema is read from the
			// database.
			DataTable[] res = new DataTable[dataSet.Tables.Count];
			dataSet.Tables.CopyTo(res, 0);
			return res;
		}


		/// <summary>
		/// Not supported
		/// </summary>
		public virtual int Update(DataSet dataSet)
		{
			throw new System.InvalidOperationException();
		}


		/// <summary>
		/// Returns the collection of parameters of the data set and associated selection query
		/// </summary>
		public virtual IDataParameter[] GetFillParameters()
		{

			// The parameter array is created once and reused by later Fill calls without a user
			// name.
			if (fillDataParameters == null)
			{
				DbProviderFactory dbFactory = DbProviderFactories.GetFactory("System.Data.OracleClient");
				
				DbParameter UserName = dbFactory.CreateParameter();
				UserName.ParameterName = "UserName";
				UserName.DbType = DbType.AnsiString;
				fillDataParameters = new DbParameter[]{UserName};
			}
			return fillDataParameters;

		}

		/// <summary>
		/// Sets the value of the parameters to be used in the selection of data
		/// </summary>
		private void SetFillParameters(String userName)
		{
			// The array is created on the first call; every call stores the given user name.
			if (fillDataParameters == null)
			{
				GetFillParameters();
			}
			fillDataParameters[0].Value = userName;
		}


		/// <summary>
		/// Fills the data set by selecting the corresponding subset of records
		/// </summary>
		public virtual int Fill(InAdministratorRoleDataSet dataSet,String userName)
		{
			Cache cache = EnterpriseLibrary.Instance.GetCache();

			// A cache hit fills the data set from the cache and skips the database, the order
			// strings and the filter; the cache key holds the method name, the user name, the filter
			// and the order.
			if (!cache.Retrieve(dataSet, "Fill", FillMethod.FillSimple, new string[]{"UserName", "Filter", "Order"},new object [] {userName, Convert.ToString(filterString), GetOrderString(Order, true)}))
			{
				Initialize();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				InAdministratorRoleSet = dataSet;

				SetFillParameters(userName);
				// The query reads the user name from this field, not from the parameter array.
				AV8UserNam = userName;

				// The order strings are rebuilt here so changes to Order made after construction
				// reach the query.
				orderString = GetOrderString(Order, true);
				reverseOrderString = GetOrderString(Order, false);

				try
				{
					executePrivate(0, -1);
					// Results are cached only after the query finishes without throwing.
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "Fill", FillMethod.FillSimple, new string[]{"UserName", "Filter", "Order"},new object [] {userName, Convert.ToString(filterString), orderString},Configuration.Cache.AlmostNever);

				}
				finally
				{
					Cleanup();
				}

			}
			// Returns 0 whether rows came from the cache or the database, not the number of rows.
			return 0;
		}


		/// <summary>
		/// Fills the data set by selecting the corresponding subset of records
		/// </summary>
		public virtual int FillPage(InAdministratorRoleDataSet dataSet,String userName,int startRow,int maxRows)
		{
			Cache cache = EnterpriseLibrary.Instance.GetCache();

			// Paged results are cached per user name, filter, order, start row and page size.
			if (!cache.Retrieve(dataSet, "FillPage", FillMethod.FillPage, new string[]{"UserName", "Filter", "Order"},new object [] {userName, Convert.ToString(filterString), GetOrderString(Order, true)},startRow,maxRows))
			{
				Initialize();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				InAdministratorRoleSet = dataSet;

				SetFillParameters(userName);
				AV8UserNam = userName;

				orderString = GetOrderString(Order, true);
				reverseOrderString = GetOrderString(Order, false);

				try
				{
					// A negative maxRows fetches every row; see executePrivate.
					executePrivate(startRow, maxRows);
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPage", FillMethod.FillPage, new string[]{"UserName", "Filter", "Order"},new object [] {userName, Convert.ToString(filterString), orderString},startRow, maxRows,Configuration.Cache.AlmostNever);

				}
				finally
				{
					Cleanup();
				}

			}
			return 0;
		}

		/// <summary>
		/// Returns the total number of records available for the current filter condition.
		/// </summary>
		public virtual int GetRecordCount(String userName)
		{
			try 
			{
				SetFillParameters(userName);
				// The count query uses the filter the same way Fill does.
				return GetInternalRecordCount(userName);
				
			}
			
			finally 
			{
				Cleanup();
			}
			
		}

		/// <summary>
		/// Returns the total number of records available for the current filter condition.
		/// </summary>
		private int GetInternalRecordCount(String userName)
		{
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			string whereString = " WHERE " + filterString + "  (T2.RoleIsAdministrator = 1) AND (T3.UserName = :UserName)";
			scmdbuf = "SELECT COUNT(*) FROM ((RoleUser TM1 INNER JOIN Role T2 ON T2.RoleId = TM1.RoleId) INNER JOIN \"User\" T3 ON T3.UserId = TM1.UserId)" + whereString +"  ";
			cmRoleUserSelect1 = connDefault.GetCommand(scmdbuf,false); 
			// The parameter is added only once per command so repeated calls do not stack
			// duplicate bind variables.
			if (cmRoleUserSelect1.IDbCommand.Parameters.Count == 0 )
			{
				cmRoleUserSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserName", DbType.AnsiString, 255));
			}

            cmRoleUserSelect1.SetParameter(0 , userName );
			cmRoleUserSelect1.ErrorMask = cmRoleUserSelect1.ErrorMask | ErrorMask.IgnoreErrorRecord;
			RoleUserSelect1 = cmRoleUserSelect1.FetchData();
			// A NULL count reads as 0.
			m_RecordCount = RoleUserSelect1.IsDBNull(0)?0:RoleUserSelect1.GetInt32(0);
			RoleUserSelect1.Close();
			return m_RecordCount;

		}


		/// <summary>
		/// Fills a data set by selecting a subset of records that satisfy the current filter and order conditions
		/// </summary>
		public virtual int Fill(DataSet dataSet)
		{
			InAdministratorRoleSet = dataSet as Vallevan.EnterpriseLibrary.Security.Database.DataSets.InAdministratorRoleDataSet;
			if (InAdministratorRoleSet != null)
				 return Fill(InAdministratorRoleSet);
			else
			{
				// Other data set types are filled through a temporary typed set and merged into
				// the caller's set.
				InAdministratorRoleSet = new Vallevan.EnterpriseLibrary.Security.Database.DataSets.InAdministratorRoleDataSet();
				Fill(InAdministratorRoleSet);
				dataSet.Merge(InAdministratorRoleSet);
				return 0;
			}

		}

		/// <summary>
		/// Fills a data set with a subset of records that satisfy the current filter and order conditions
		/// </summary>
		public virtual int FillPage(DataSet dataSet, int startRow, int maxRows)
		{
			InAdministratorRoleSet = dataSet as Vallevan.EnterpriseLibrary.Security.Database.DataSets.InAdministratorRoleDataSet;
			if (InAdministratorRoleSet != null)
				 return FillPage(InAdministratorRoleSet,startRow, maxRows);
			else
			{
				InAdministratorRoleSet = new Vallevan.EnterpriseLibrary.Security.Database.DataSets.InAdministratorRoleDataSet();
				FillPage(InAdministratorRoleSet, startRow, maxRows);
				dataSet.Merge(InAdministratorRoleSet);
				return 0;
			}

		}

		/// <summary>
		/// Fills a data set by selecting the corresponding subset of records
		/// </summary>
		public virtual int Fill(InAdministratorRoleDataSet dataSet)
		{
			// Without an earlier call that supplied a user name there is no stored value, so an
			// ArgumentException is thrown.
			if (fillDataParameters != null)
			{
				Fill(dataSet, fillDataParameters[0].Value.ToString());
			}
			else
				 throw new ArgumentException();
			return 0;
		}


		/// <summary>
		/// Fills a data set with a subset of records that satisfy the current filter and order conditions
		/// </summary>
		public virtual int FillPage(InAdministratorRoleDataSet dataSet, int startRow, int maxRows)
		{
			if (fillDataParameters != null)
			{
				FillPage(dataSet,fillDataParameters[0].Value.ToString() , startRow, maxRows);
			}
			else
				 throw new ArgumentException();
			return 0;

		}

        /// <summary>
        /// Internal query execution function.
        /// </summary>
        private void executePrivate(int startRow, int maxRows)
        {
            // The filter sits with no joining keyword before the fixed terms, so filterString must
            // end in its own connector when it is not empty.
            m_WhereString = " WHERE " + filterString + "  (T2.RoleIsAdministrator = 1) AND (T3.UserName = :UserName)";

            int GXt_int2;
            // Oracle paging with rownum: for startRow 20 and maxRows 10 the inner query keeps
            // rownum <= 30 and the outer keeps rnum > 20, giving rows 21 to 30.
            if (maxRows >= 0)
            {
                // From the first row a single rownum bound is enough; the extra rnum column is
                // needed only to skip rows.
                if (startRow == 0)
                {
                    scmdbuf = "SELECT * FROM ( " + "SELECT T2.RoleIsAdministrator, T3.UserName, TM1.RoleId, TM1.UserId FROM ((RoleUser TM1 INNER JOIN Role T2 ON T2.RoleId = TM1.RoleId) INNER JOIN \"User\" T3 ON T3.UserId = TM1.UserId)" + m_WhereString  + orderString + ") WHERE rownum <= "+(startRow+maxRows).ToString();
                }
                else
                {
                    if (m_WhereString.TrimEnd(' ') == "".TrimEnd(' '))
                    {
                        this.sWhereSep = " WHERE ";
                    }
                    else
                    {
                        this.sWhereSep = " AND ";
                    }
			        scmdbuf = "SELECT * FROM ( " + "SELECT a.*, rownum rnum FROM (" + " SELECT T2.RoleIsAdministrator, T3.UserName, TM1.RoleId, TM1.UserId FROM ((RoleUser TM1 INNER JOIN Role T2 ON T2.RoleId = TM1.RoleId) INNER JOIN \"User\" T3 ON T3.UserId = TM1.UserId)" + m_WhereString + orderString +") a WHERE rownum <= "+(startRow + maxRows).ToString() +" ) WHERE rnum > " + startRow.ToString();
                }
            }
            else
            {
                scmdbuf = "SELECT T2.RoleIsAdministrator, T3.UserName, TM1.RoleId, TM1.UserId FROM ((RoleUser TM1 INNER JOIN Role T2 ON T2.RoleId = TM1.RoleId) INNER JOIN \"User\" T3 ON T3.UserId = TM1.UserId)" + m_WhereString + orderString +" ";
            }
        
            cmRoleUserSelect2 = connDefault.GetCommand(scmdbuf,false); 
            if (cmRoleUserSelect2.IDbCommand.Parameters.Count == 0 )
            {
                cmRoleUserSelect2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserName", DbType.AnsiString, 255));
            }

            cmRoleUserSelect2.SetParameter(0 , AV8UserNam );
		    cmRoleUserSelect2.ErrorMask = cmRoleUserSelect2.ErrorMask | ErrorMask.IgnoreErrorRecord;
            RoleUserSelect2 = cmRoleUserSelect2.FetchData();
            GXt_int2 = 0;
            // The loop also stops after maxRows rows; with a negative maxRows the counter never
            // matches, so every row is read.
            while (cmRoleUserSelect2.HasMoreRows && GXt_int2 != maxRows)
            {
                m_RoleIsAdministrator = dsDefault.Db.GetBoolean(RoleUserSelect2, 0, out m__RoleIsAdministratorIsNull);
                m_UserName = dsDefault.Db.GetString(RoleUserSelect2, 1, out m__UserNameIsNull);
                m_RoleId = dsDefault.Db.GetInt32(RoleUserSelect2, 2, out m__RoleIdIsNull);
                m_UserId = dsDefault.Db.GetInt32(RoleUserSelect2, 3, out m__UserIdIsNull);
                m_RoleIsAdministrator = dsDefault.Db.GetBoolean(RoleUserSelect2, 0, out m__RoleIsAdministratorIsNull);
                m_UserName = dsDefault.Db.GetString(RoleUserSelect2, 1, out m__UserNameIsNull);

                rowRoleUser = (InAdministratorRoleDataSet.RoleUserRow)InAdministratorRoleSet.RoleUser.NewRow();
                // Only RoleIsAdministrator and UserName are copied into the row; RoleId and UserId
                // are read but not stored.
                rowRoleUser["RoleIsAdministrator"] = m__RoleIsAdministratorIsNull ? System.Convert.DBNull : (object)m_RoleIsAdministrator;
                rowRoleUser["UserName"] = m__UserNameIsNull ? System.Convert.DBNull : (object)m_UserName;
                AddRowRoleuser();
                GXt_int2 = (int)(GXt_int2 + 1);
                cmRoleUserSelect2.HasMoreRows = RoleUserSelect2.Read();
            }
            RoleUserSelect2.Close();
            // The data store is disposed here, and again by the caller's finally block.
            Cleanup();
        }

		protected void Cleanup()
		{
			dsDefault.Dispose();
		}
		private void AddRowRoleuser()
		{
			InAdministratorRoleSet.RoleUser.AddRoleUserRow(rowRoleUser);
			// Rows are accepted at once, so the filled set shows no pending changes.
			rowRoleUser.AcceptChanges();
		}


        // Static methods for getting attribute names
        
        static string[] attributeNames = new string[2] {"T2.RoleIsAdministrator" ,"T3.UserName"};

        public static string GetAttributeName(Attribute attribute)
        {
            return attributeNames[(int)attribute];
        }


        public enum Attribute
        {
            RoleIsAdministrator ,
UserName ,
}





		/// <summary>
		/// Initializes the class
		/// </summary>
        private void Initialize()
        {
            resourceManager = Vallevan.Utils.ResourceManager.Instance;
            resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", Assembly.GetExecutingAssembly());
            AV8UserNam = "";
            scmdbuf = "";
            m_WhereString = "";
            m_RecordCount = 0;
            sWhereSep = "";
            m__RoleIsAdministratorIsNull = false;
            m_RoleIsAdministrator = false;
            m__UserNameIsNull = false;
            m_UserName = "";
            m__RoleIdIsNull = false;
            m_RoleId = 0;
            m__UserIdIsNull = false;
            m_UserId = 0;
            
            // When no transaction is set, the one stored in the named thread slot is picked up,
            // which may be null.
            if (Transaction == null || Transaction == m_SlotTransaction)
			{
				Transaction = m_SlotTransaction = (IDbTransaction)Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
			}
        }


        #region External_tools_API
		private String AV8UserNam;

		private Vallevan.Data.DataStore dsDefault ;
		private System.Resources.ResourceManager resourceManager;
		private System.Resources.ResourceManager resourceManagerTables;

        private ReadWriteConnection connDefault;
        private ReadWriteCommand cmRoleUserSelect1 ;
		private IDataReader RoleUserSelect1  ;

        private ReadWriteCommand cmRoleUserSelect2 ;
		private IDataReader RoleUserSelect2  ;
		#endregion

		private void Init_order_Roleuser()
		{
			Order = new ArrayList();
		}
	}

}
