using System;
using System.Collections;
using System.Resources;
using System.Data;
using System.Data.Common;
using System.Threading;
using Vallevan.Caching;
using Vallevan.Data;
using Vallevan.Utils;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2
{
	/// <summary>
	/// Implementation of <see cref="IInAdministratorRoleDataAdapter"/> interface for database DB2.
	/// Sample code:
	/// <code>
	/// InAdministratorRoleDataAdapter da = new InAdministratorRoleDataAdapter() ;
	/// da.Transaction = myTransaction ;
	/// da.Filter = "T3.UserName LIKE 'A%'" ;
	/// da.Fill(myInAdministratorRoleDataSet, userName) ;
	/// </code>
	/// </summary>
	public class InAdministratorRoleDataAdapter : IDataAdapter, IInAdministratorRoleDataAdapter
	{
		/// <summary>
		/// Enumeration that contains the possible attribute names than can be used for ordering.
		/// </summary>
		public enum Attribute
		{
			/// <summary>
			/// The member order must match attributeNames, because each value is used as an index
			/// into that array.
			/// </summary>
			RoleIsAdministrator ,
			UserName ,
		}

		/// <summary>
		/// Same order as the Attribute enum. Adding a member to one without the other shifts or
		/// breaks every lookup.
		/// </summary>
		private static string[] attributeNames =
			{
			"T2.RoleIsAdministrator" ,
			"T3.UserName" ,
			} ;

		/// <summary>
		/// Returns the string representation of the attribute name passed.
		/// </summary>
		/// <param name="attribute">Attribute name</param>
		/// <returns>String representation of the attribute name</returns>
		public static string GetAttributeName(Attribute attribute)
		{
			// A value outside the enum range throws IndexOutOfRangeException.
			return attributeNames[(int)attribute];
		}

		/// <summary>
		/// Represents ordering attributes.
		/// </summary>
		public class OrderAttribute
		{
			/// <summary>
			/// OrderAttributeString is resolved once here, so changing OrderAttributeName later
			/// leaves the SQL column name unchanged.
			/// </summary>
			public OrderAttribute(Attribute orderAttributeName, bool orderAttributeAscending)
			{
				OrderAttributeName      = orderAttributeName;
				OrderAttributeAscending = orderAttributeAscending;
				OrderAttributeString    = attributeNames[(int)OrderAttributeName];
			}

			public OrderAttribute(Attribute orderAttributeName)
			{
				OrderAttributeName      = orderAttributeName;
				OrderAttributeAscending = true;
				OrderAttributeString    = attributeNames[(int)OrderAttributeName];
			}

			public Attribute OrderAttributeName ;
			public bool OrderAttributeAscending ;
			public string OrderAttributeString ;
		}

		/// <summary>
		/// Gets ordered string from a given ArrayList.
		/// </summary>
		/// <param name="ListOrder">ArrayList containing ordering attributes (OrderAttribute)</param>
		/// <param name="AscendingOrder">Indicates if the strng order will be ascending or not.</param>
		/// <returns>String containing SQL syntax of ordering.</returns>
		public static string GetOrderString(ArrayList ListOrder, bool AscendingOrder)
		{
			// An empty list gives an empty string, and callers append that straight onto the
			// query.
			string s = "" ;
			string separator = "" ;
			if (ListOrder.Count>0) separator = " ORDER BY " ;
			foreach (OrderAttribute o in ListOrder)
			{
				// With AscendingOrder false, every direction is flipped. For [UserName asc,
				// RoleIsAdministrator desc], true gives " ORDER BY  T3.UserName,
				// T2.RoleIsAdministrator DESC" and false gives " ORDER BY  T3.UserName DESC,
				// T2.RoleIsAdministrator".
				if (o.OrderAttributeAscending == AscendingOrder)
				{
					s += separator + " " + o.OrderAttributeString ;
				}
				else
				{
					s += separator + " " + o.OrderAttributeString + " DESC" ;
				}
				separator = ", " ;
			}
			return s ;
		}
 
		/// <summary>
		/// Current transaction.
		/// </summary>
		public IDbTransaction Transaction
		{
			get
			{
				return daCurrentTransaction ;
			}
			set
			{
				daCurrentTransaction = value ;
			}
		}
    
		/// <summary>
		/// Gets or sets filtering conditions.
		/// </summary>
		/// <example>
		/// <code>
		/// InAdministratorRoleDataAdapter da = new InAdministratorRoleDataAdapter() ;
		/// da.Transaction = myTransaction ;
		/// da.Filter = "T3.UserName LIKE 'A%'" ;
		/// da.Fill(myInAdministratorRoleDataSet, userName) ;
		/// </code>
		/// </example>
		public string Filter
		{
			get
			{
				return filterCondition;
			}
			set
			{
				filterCondition = value ;
				// The converted string is placed directly between " WHERE " and the fixed
				// condition, so it must carry its own trailing connective or be empty.
				filterString = QueryHelper.AddFilterString(filterCondition) ;
			}
		}
		private IDbTransaction daCurrentTransaction	= null;
		private IDbTransaction m_SlotTransaction;
		private string         filterCondition		= "";
		private string         filterString			= "";
		private string         filterStringCond		= "";
		private string         orderString			= "";
		private string         reverseOrderString	= "";
		private ArrayList      orderArray			= null;

		private InAdministratorRoleDataSet InAdministratorRoleSet ;

		/// <summary>
		/// Order attributes ArrayList.
		/// </summary>
		public ArrayList Order
		{
			get
			{
				return orderArray ;
			}
			set
			{
				orderArray = value ;
			}
		}
   
		/// <summary>
		/// Default constructor. This constructor can only be called after the ConnectionString and DefaultIsolationLevel
		/// properties have been set to valid values.
		/// </summary>
		public InAdministratorRoleDataAdapter()
		{
			// The store is created once per adapter, and every fill or count ends by disposing it
			// through Cleanup.
			dsDefault         = new DataStore(new Db2Handler(), "IBM.Data.DB2", Configuration.ConnectionString, Vallevan.Data.VallevanTransaction.TransactionSlotName) ;

			// Order must exist before GetOrderString runs, because a null list would throw on
			// Count.
			this.Init_order_Roleuser() ;
			orderString        = GetOrderString(Order, true ) ;
			reverseOrderString = GetOrderString(Order, false) ;
		}

		/// <summary>
		/// Gets or sets the MissingMappingAction property. MissingMappingAction determines the action that occurs when mapping
		/// is absent.
		/// </summary>
		/// <remarks>
		/// The value is always MissingMappingAction.Passthrough; setting it has no effect.
		/// </remarks>
		/// <value>One of the MissingMappingAction values. </value>
		public MissingMappingAction MissingMappingAction
		{
			get { return MissingMappingAction.Passthrough ; }
			set { }
		}
		
		/// <summary>
		/// Gets or sets the MissingSchemaAction property. MissingSchemaAction determines the action that occurs when 
		/// the schema is absent.
		/// </summary>
		/// <remarks>
		/// The value is always MissingSchemaAction.Ignore; setting it has no effect.
		/// </remarks>
		/// <value>One of the MissingSchemaAction values that determine the action taken when mapping is missing.</value>
		public MissingSchemaAction MissingSchemaAction
		{
			get { return MissingSchemaAction.Ignore ; }
			set { }
		}
		
		/// <summary>
		/// Gets a TableMappingCollection object, which describes how source and destination tables will be mapped.
		/// </summary>
		/// <value>A <see cref="ITableMappingCollection"/> object used to map tables.</value>
		public ITableMappingCollection TableMappings
		{
			get
			{
				DataTableMappingCollection dataTableMappings = new DataTableMappingCollection() ;
				return dataTableMappings ;
			}
		}
		
		virtual public DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
		{
			DataTable[] dt = new DataTable[dataSet.Tables.Count] ;
			dataSet.Tables.CopyTo(dt, 0) ;
			return dt ;
		}
		
		virtual public int Update(DataSet dataSet)
		{
			throw new InvalidOperationException() ;
		}

		/// <summary>
		/// Gets an array containing IDataParameter interfaces for the usual UserName parameter.
		/// </summary>
		virtual public IDataParameter[] GetFillParameters()
		{
			// The parameter array is built once and then reused. Later calls return the same
			// objects.
			if (fillDataParameters == null)
			{
				DbProviderFactory factory = DbProviderFactories.GetFactory("IBM.Data.DB2");
				DbParameter p1 = factory.CreateParameter() ;
				p1.ParameterName    = "UserName";
				p1.DbType           = DbType.AnsiString ;
				fillDataParameters  = new DbParameter[1] {p1} ;
			}
			return fillDataParameters ;
		}
		private void SetFillParameters(string userName)
		{
			// The array is created on the first call; the value is assigned on every call.
			if (this.fillDataParameters == null)
			{
				this.GetFillParameters() ;
			}
			this.fillDataParameters[0].Value = userName;
		}
		private DbParameter[] fillDataParameters = null;
		private InAdministratorRoleDataSet.RoleUserRow rowRoleUser ;
		
		/// <summary>
		/// Fills the complete resultset, obtained with query <c>SELECT   T2.RoleIsAdministrator, T3.UserName, TM1.RoleId, TM1.UserId FROM RoleUser TM1 INNER JOIN role T2 ON T2.RoleId = TM1.RoleId INNER JOIN user T3 ON T3.UserId = TM1.UserId</c>, in the given InAdministratorRoleDataSet.
		/// </summary>
		/// <example>
		/// <code>
		/// InAdministratorRoleDataAdapter da = new InAdministratorRoleDataAdapter() ;
		/// da.Transaction = myTransaction ;
		/// InAdministratorRoleDataSet roleUser = new InAdministratorRoleDataSet() ;
		/// da.Fill(roleUser, userName) ;
		/// </code></example>
		/// <param name="dataSet">Destination dataset.</param>
		/// <param name="userName">Parameter userName.</param>
		/// <returns>Always 0.</returns>
		virtual public int Fill(InAdministratorRoleDataSet dataSet, string userName)
		{
			Vallevan.Caching.Cache cache = EnterpriseLibrary.Instance.GetCache();
			// The cache key is the method name, fill kind and user name. On a hit the dataset is
			// filled from the cache and no query runs.
			if (!cache.Retrieve(dataSet, "Fill" + filterString + GetOrderString(Order, true), Vallevan.Caching.FillMethod.Normal, new string[] {"UserName"}, new object[] {userName}))
			{
				// Initialize resets the working fields and may pick up the thread's ambient
				// transaction before a connection is requested.
				Initialize() ;
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction) ;
				InAdministratorRoleSet = dataSet ;
				this.SetFillParameters(userName) ;
				AV8UserNam = userName;
				// The order strings are rebuilt on every fill, so changes to Order made after
				// construction take effect.
				orderString        = GetOrderString(Order, true ) ;
				reverseOrderString = GetOrderString(Order, false) ;
				try
				{
					// Start row 0 and max rows -1 select the unpaged query, and no row limit is
					// applied in the read loop.
					this.executePrivate(0, -1);
					// Add data to cache.
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "Fill" + filterString + GetOrderString(Order, true), Vallevan.Caching.FillMethod.Normal, new string[] {"UserName"}, new object[] {userName}, Configuration.Cache.AlmostNever);
				}
				finally
				{
					this.Cleanup() ;
				}
			}
			return 0;
		}

		/// <summary>
		/// Fills a page of row resulting in the execution of the query given by method <see cref="Fill(InAdministratorRoleDataSet)"/> 
		/// into the InAdministratorRoleDataSet parameter. Only rows starting at row <c>startRow</c> (0 based) up to a 
		/// a number equal to <c>maxRows</c> are fetched.
		/// </summary>
		/// <example>
		/// <code>
		/// InAdministratorRoleDataAdapter da = new InAdministratorRoleDataAdapter() ;
		/// da.Transaction = myTransaction ;
		/// InAdministratorRoleDataSet roleUser = new InAdministratorRoleDataSet() ;
		/// int startRow = 0 ;
		/// int maxRow   = 10 ;
		/// da.FillPage(roleUser, userName, startRow, maxRow) ;
		/// </code></example>
		/// <param name="dataSet">Destination dataset.</param>
		/// <param name="startRow">Starting row for filling.</param>
		/// <param name="maxRows">Maximum number of rows to be filled.</param>
		/// <param name="userName">Parameter userName.</param>
		/// <returns>Always 0.</returns>
		virtual public int FillPage(InAdministratorRoleDataSet dataSet, string userName, int startRow, int maxRows)
		{
			Vallevan.Caching.Cache cache = EnterpriseLibrary.Instance.GetCache();
			// The paged cache key also includes startRow and maxRows, so each page is cached
			// separately.
			if (!cache.Retrieve(dataSet, "FillPage" + filterString + GetOrderString(Order, true), Vallevan.Caching.FillMethod.PagedFill, new string[] {"UserName"}, new object[] {userName}, startRow, maxRows))
			{
				Initialize() ;
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction) ;
				InAdministratorRoleSet = dataSet ;
				this.SetFillParameters(userName) ;
				AV8UserNam = userName;
				orderString        = GetOrderString(Order, true ) ;
				reverseOrderString = GetOrderString(Order, false) ;
				try
				{
					// For example, startRow 20 and maxRows 10 fetch rows 21 to 30 of the ordered
					// result.
					this.executePrivate(startRow, maxRows);
					// Add data to cache.
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPage" + filterString + GetOrderString(Order, true), Vallevan.Caching.FillMethod.PagedFill, new string[] {"UserName"}, new object[] {userName}, startRow, maxRows, Configuration.Cache.AlmostNever);
				}
				finally
				{
					this.Cleanup() ;
				}
			}
			return 0;
		}

		/// <summary>
		/// Gets the total number of rows resulting from query <c>SELECT   T2.RoleIsAdministrator, T3.UserName, TM1.RoleId, TM1.UserId FROM RoleUser TM1 INNER JOIN role T2 ON T2.RoleId = TM1.RoleId INNER JOIN user T3 ON T3.UserId = TM1.UserId</c>.
		/// </summary>
		/// <example>
		/// <code>
		/// InAdministratorRoleDataAdapter da = new InAdministratorRoleDataAdapter() ;
		/// da.Transaction = myTransaction ;
		/// InAdministratorRoleDataSet roleUser = new InAdministratorRoleDataSet() ;
		/// int count = da.GetRecordCount(userName) ;
		/// </code>
		/// </example>
		/// <returns>Number of rows from query above.</returns>
		virtual public int GetRecordCount(string userName)
		{
			try
			{
				this.SetFillParameters(userName) ;
				return this.GetInternalRecordCount(userName) ;
			}
			finally
			{
				this.Cleanup() ;
			}
		}

		private int GetInternalRecordCount(string userName)
		{
			connDefault  = dsDefault.GetReadWriteConnection(daCurrentTransaction) ;
			// This count applies Filter as a Fill does, so it matches the number of rows a
			// filtered Fill returns; Order does not change a count.
			string whereCondition = " WHERE " + this.filterString + "  (T2.RoleIsAdministrator = 1) AND (T3.UserName = ?)";
			scmdbuf      = "SELECT COUNT(*) FROM ((RoleUser TM1 INNER JOIN Role T2 ON T2.RoleId = TM1.RoleId) INNER JOIN User T3 ON T3.UserId = TM1.UserId)" + whereCondition + "   FOR FETCH ONLY" ;
			cmRoleUserSelect1 = connDefault.GetNewCommand(scmdbuf, false) ;
			if (cmRoleUserSelect1.IDbCommand.Parameters.Count == 0)
			{
				cmRoleUserSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserName", DbType.AnsiString, 255)) ;
			}
			cmRoleUserSelect1.SetParameter(0, userName) ;
			cmRoleUserSelect1.ErrorMask = cmRoleUserSelect1.ErrorMask | ErrorMask.TableNotFound ;
			RoleUserSelect1 = cmRoleUserSelect1.FetchData() ;
			// A NULL count is reported as 0.
			m_RecordCount = RoleUserSelect1.IsDBNull(0) ? 0 : RoleUserSelect1.GetInt32(0) ;
			RoleUserSelect1.Close() ;
			return m_RecordCount;
		}
		private ReadWriteCommand cmRoleUserSelect1 ;
		private IDataReader RoleUserSelect1 ;
		
		/// <summary>
		/// Fills in a DataSet using a query <c>SELECT   T2.RoleIsAdministrator, T3.UserName, TM1.RoleId, TM1.UserId FROM RoleUser TM1 INNER JOIN role T2 ON T2.RoleId = TM1.RoleId INNER JOIN user T3 ON T3.UserId = TM1.UserId</c>.
		/// </summary>
		/// <param name="dataSet">DataSet where the data is returned to. The data will be merged with existing data.</param>
		/// <returns>Always 0.</returns>
		virtual public int Fill(DataSet dataSet)
		{
			// A typed dataset is filled directly. Any other DataSet is filled through a temporary
			// typed one and then merged.
			InAdministratorRoleSet = dataSet as InAdministratorRoleDataSet;
			if ((object)InAdministratorRoleSet != null)
				return this.Fill(InAdministratorRoleSet);
			else
			{
				InAdministratorRoleSet = new InAdministratorRoleDataSet();
				this.Fill(InAdministratorRoleSet);
				dataSet.Merge(InAdministratorRoleSet);
			}
			return 0 ;
		}
		
		/// <summary>
		/// Fills in a page of rows in dataset using a query <c>SELECT   T2.RoleIsAdministrator, T3.UserName, TM1.RoleId, TM1.UserId FROM RoleUser TM1 INNER JOIN role T2 ON T2.RoleId = TM1.RoleId INNER JOIN user T3 ON T3.UserId = TM1.UserId</c>.
		/// Only rows starting at row <c>startRow</c> (0 based) with a maximum 
		/// number of rows of <c>maxRows</c> are fetched.
		/// </summary>
		/// <param name="dataSet">DataSet where the data is returned to. The data will be merged with the existing data.</param>
		/// <param name="startRow">First row to be fetched.</param>
		/// <param name="maxRows">Maximum number of rows.</param>
		/// <returns>Always 0.</returns>
		virtual public int FillPage(DataSet dataSet, int startRow, int maxRows)
		{
			InAdministratorRoleSet = dataSet as InAdministratorRoleDataSet;
			if ((object)InAdministratorRoleSet != null)
				return this.FillPage(InAdministratorRoleSet, startRow, maxRows);
			else
			{
				InAdministratorRoleSet = new InAdministratorRoleDataSet();
				this.FillPage(InAdministratorRoleSet, startRow, maxRows);
				dataSet.Merge(InAdministratorRoleSet);
			}
			return 0 ;
		}
		
		/// <summary>
		/// Fills the complete resultset, obtained with query <c>SELECT   T2.RoleIsAdministrator, T3.UserName, TM1.RoleId, TM1.UserId FROM RoleUser TM1 INNER JOIN role T2 ON T2.RoleId = TM1.RoleId INNER JOIN user T3 ON T3.UserId = TM1.UserId</c>, in the given InAdministratorRoleDataSet.
		/// </summary>
		/// <param name="dataSet">Destination dataset.</param>
		/// <returns>Always 0.</returns>
		virtual public int Fill(InAdministratorRoleDataSet dataSet)
		{
			// This uses the user name stored by an earlier fill or count. If no parameter array
			// exists yet, it throws ArgumentException.
			if ((null != fillDataParameters)) this.Fill(dataSet, fillDataParameters[0].Value.ToString()); else throw new ArgumentException();
			return 0 ;
		}

		/// <summary>
		/// Fills a page of row resulting in the execution of the query given by method <see cref="Fill(InAdministratorRoleDataSet)"/> 
		/// into the InAdministratorRoleDataSet parameter. Only rows starting at row <c>startRow</c> (0 based) up to a 
		/// a number equal to <c>maxRows</c> are fetched.
		/// </summary>
		/// <param name="dataSet">Destination dataset.</param>
		/// <param name="startRow">Starting row for filling.</param>
		/// <param name="maxRows">Maximum number of rows to be filled.</param>
		/// <returns>Always 0.</returns>
		virtual public int FillPage(InAdministratorRoleDataSet dataSet, int startRow, int maxRows)
		{
			if ((null != fillDataParameters)) this.FillPage(dataSet, fillDataParameters[0].Value.ToString(), startRow, maxRows); else throw new ArgumentException();
			return 0 ;
		}

		private void executePrivate(int startRow, int maxRows)
		{

			// The filter text sits between WHERE and the fixed administrator-and-user condition,
			// which is always present.
			m_WhereString = " WHERE " + this.filterString + "  (T2.RoleIsAdministrator = 1) AND (T3.UserName = ?)";
			// A negative maxRows means no limit and takes the FOR FETCH ONLY branch.
			if (maxRows >= 0)
			{
				// The first page needs only FETCH FIRST n ROWS ONLY. Later pages need row
				// numbering.
				if (startRow==0)
					scmdbuf = "SELECT   T2.RoleIsAdministrator, T3.UserName, TM1.RoleId, TM1.UserId FROM ((RoleUser TM1 INNER JOIN Role T2 ON T2.RoleId = TM1.RoleId) INNER JOIN User T3 ON T3.UserId = TM1.UserId)" + m_WhereString + orderString + " FETCH FIRST " + maxRows.ToString() + " ROWS ONLY" ;
				else
				{
					if( m_WhereString.TrimEnd(' ')== "".TrimEnd(' '))
						sWhereSep=" WHERE "  ;
					else
						sWhereSep=" AND "    ;
					// ROW_NUMBER needs an ORDER BY. When Order is empty, TM1.RoleId is used so
					// that page boundaries are deterministic.
					scmdbuf = " SELECT * FROM ( SELECT  T2.RoleIsAdministrator, T3.UserName, TM1.RoleId, TM1.UserId"
					 + ", rownumber() OVER  ( " + ((orderString + "".TrimEnd(' ')) != "".TrimEnd(' ')   ? (orderString+"") : " ORDER BY TM1.RoleId ") + " ) AS DK_PAGENUM "
						+ " FROM ((RoleUser TM1 INNER JOIN Role T2 ON T2.RoleId = TM1.RoleId) INNER JOIN User T3 ON T3.UserId = TM1.UserId) " + m_WhereString ;
					
					// DK_PAGENUM is 1-based while startRow is 0-based, hence the +1. For example,
					// startRow 0 and maxRows 5 give 1 to 5.
					scmdbuf = scmdbuf + " ) AS DK_PAGE WHERE DK_PAGENUM BETWEEN " + (startRow+1).ToString()  + " AND " + (startRow+maxRows).ToString() ;

				}
			}
			else
			{
				scmdbuf = "SELECT T2.RoleIsAdministrator, T3.UserName, TM1.RoleId, TM1.UserId FROM ((RoleUser TM1 INNER JOIN Role T2 ON T2.RoleId = TM1.RoleId) INNER JOIN User T3 ON T3.UserId = TM1.UserId)" + m_WhereString + orderString + "  FOR FETCH ONLY" ;
			}
			cmRoleUserSelect2 = connDefault.GetNewCommand(scmdbuf, false) ;
			if (cmRoleUserSelect2.IDbCommand.Parameters.Count == 0)
			{
				cmRoleUserSelect2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserName", DbType.AnsiString, 255)) ;
			}
			// The parameter is bound from AV8UserNam, which Fill sets after Initialize has cleared
			// it.
			cmRoleUserSelect2.SetParameter(0, AV8UserNam) ;
			cmRoleUserSelect2.ErrorMask = cmRoleUserSelect2.ErrorMask | ErrorMask.TableNotFound ;
			RoleUserSelect2 = cmRoleUserSelect2.FetchData() ;
			int nRows = 0;
			// With maxRows -1, nRows never equals it, so every row is read.
			while (cmRoleUserSelect2.HasMoreRows && nRows != maxRows)
			{
				m_RoleIsAdministrator = dsDefault.Db.GetBoolean(RoleUserSelect2, 0, ref m__RoleIsAdministratorIsNull);
				m_UserName = dsDefault.Db.GetString(RoleUserSelect2, 1, ref m__UserNameIsNull );
				m_RoleId = dsDefault.Db.GetInt32(RoleUserSelect2, 2, ref m__RoleIdIsNull);
				m_UserId = dsDefault.Db.GetInt32(RoleUserSelect2, 3, ref m__UserIdIsNull);
				m_RoleIsAdministrator = dsDefault.Db.GetBoolean(RoleUserSelect2, 0, ref m__RoleIsAdministratorIsNull);
				m_UserName = dsDefault.Db.GetString(RoleUserSelect2, 1, ref m__UserNameIsNull );
				rowRoleUser = InAdministratorRoleSet.RoleUser.NewRoleUserRow();
				// NULL columns are stored as DBNull rather than as the default value read.
				rowRoleUser["RoleIsAdministrator"] = (m__RoleIsAdministratorIsNull ? System.Convert.DBNull : (object)m_RoleIsAdministrator);
				rowRoleUser["UserName"]    = m__UserNameIsNull ? DBNull.Value : (object)m_UserName;
				AddRowRoleuser();
				nRows++;
				// The command's HasMoreRows flag drives the loop and must be refreshed from Read
				// after each row.
				cmRoleUserSelect2.HasMoreRows = RoleUserSelect2.Read();
			}
			RoleUserSelect2.Close() ;
			this.Cleanup() ;
		}
		private ReadWriteCommand cmRoleUserSelect2 ;
		private IDataReader RoleUserSelect2 ;

		/// <summary>
		/// General cleanup.
		/// </summary>
		protected void Cleanup()
		{
			dsDefault.Dispose() ;
		}
		private void AddRowRoleuser()
		{
			InAdministratorRoleSet.RoleUser.AddRoleUserRow(rowRoleUser);
			// Rows are marked unchanged so the filled dataset reports no pending changes.
			rowRoleUser.AcceptChanges();

		}
      
		private void Init_order_Roleuser()
		{
			// Description: This method initializes the ArrayList with the
			//              ordering criteria.
			this.Order = new System.Collections.ArrayList() ;
		}
 
		/// <summary>
		/// Initializes the variables used in the data adapter.
		/// </summary>
		private void Initialize()
		{
			resourceManager = Vallevan.Utils.ResourceManager.Instance;
			resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", System.Reflection.Assembly.GetExecutingAssembly()) ;
			AV8UserNam = "";
			scmdbuf = "";
			m_WhereString = "";
			m_RecordCount = 0;
			sWhereSep = "";
			dktmp_char1 = "";
			dktmp_char2 = "";
			dktmp_char3 = "";
			m__RoleIsAdministratorIsNull = false ;
			m_RoleIsAdministrator = false ;
			m__UserNameIsNull = false ;
			m_UserName = "";
			m__RoleIdIsNull = false ;
			m_RoleId = 0;
			m__UserIdIsNull = false ;
			m_UserId = 0;
			// When no transaction was assigned, the one stored in the thread's named data slot is
			// used, which may also be null.
			if (Transaction == null || Transaction == m_SlotTransaction)
				Transaction = m_SlotTransaction = (IDbTransaction)Thread.GetData(Thread.GetNamedDataSlot(Vallevan.Data.VallevanTransaction.TransactionSlotName)) ;
		}

		private int m_RecordCount;
		private int m_RoleId;
		private int m_UserId;
		private string scmdbuf;
		private string m_WhereString;
		private string sWhereSep;
		private string dktmp_char1, dktmp_char2, dktmp_char3;
		private bool m__RoleIsAdministratorIsNull;
		private bool m_RoleIsAdministrator;
		private bool m__UserNameIsNull;
		private bool m__RoleIdIsNull;
		private bool m__UserIdIsNull;
		private string AV8UserNam ;
		private string m_UserName;
		private DataStore dsDefault ;
		private System.Resources.ResourceManager resourceManager ;
		private System.Resources.ResourceManager resourceManagerTables ;
		private ReadWriteConnection connDefault ;
	}
} // End of namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2
