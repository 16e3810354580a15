/*
 * Reads the roles linked to one user name from MySQL through a join of RoleUser, Role and User
 * filtered on T3.`UserName`. GetRolesDataAdapter fills a GetRolesDataSet: it first asks the
 * library cache for a stored result, and on a miss it builds the SELECT text, runs it, copies rows
 * into the RoleUser table and adds the result to the cache. GetRolesDataReader runs the same join
 * but hands the open IDataReader to the caller, who must Dispose or Close it to release the
 * reader, connection and data store. Both classes build ORDER BY text from an Order list and take
 * a transaction from a named thread data slot when none, or only the slot's own, was set.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Resources;
using System.Collections;

using Vallevan.Data;
using Vallevan.Utils;
using Vallevan.Caching;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;
using Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL;
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL {
	/// <summary>
	/// Read-only IDataAdapter for the role query; the Fill overloads without a user name reuse the
	/// value last stored in the fill parameter.
	/// </summary>
	public class GetRolesDataAdapter : IDataAdapter, IGetRolesDataAdapter
	{

		/// <summary>
		/// Typed dataset that executePrivate adds rows to; each Fill overload sets it before
		/// running the query.
		/// </summary>
		private GetRolesDataSet GetRolesSet;

		private string AV8userNam;
		private IDbTransaction daCurrentTransaction;
		/// <summary>
		/// Transaction last read from the thread slot, kept so Initialize can tell a
		/// caller-assigned transaction from one it picked up itself.
		/// </summary>
		private IDbTransaction m_SlotTransaction;
		private string filterCondition;
		private string filterString;
		private string filterStringCond;
		private string orderString;
		private string reverseOrderString;
		private ArrayList orderArray;
		/// <summary>
		/// Created lazily by GetFillParameters; its single element holds the user name used by the
		/// parameterless Fill overloads.
		/// </summary>
		private DbParameter[] fillDataParameters;
		private string scmdbuf;
		private int m_RecordCount;
		private string m_WhereString;
		/// <summary>
		/// Each null flag is paired with the value below it and is set by the Db getters for every
		/// row read.
		/// </summary>
		private bool m__RoleNameIsNull;
		private string m_RoleName;
		private bool m__RoleIdIsNull;
		private int m_RoleId;
		private bool m__UserIdIsNull;
		private int m_UserId;
		private bool m__UserNameIsNull;
		private string m_UserName;
		private GetRolesDataSet.RoleUserRow rowRoleUser;

		private DataStore dsDefault;

		private	System.Resources.ResourceManager resourceManager;
		private	System.Resources.ResourceManager resourceManagerTables;



		private ReadWriteConnection connDefault;

		private ReadWriteCommand cmRoleUserSelect1;
		private IDataReader RoleUserSelect1;
		private ReadWriteCommand cmRoleUserSelect2;
		private IDataReader RoleUserSelect2;
		public GetRolesDataAdapter()
		{
			// The data store is created once per adapter from the MySQL driver handler, the
			// configured connection string and the transaction slot name; Cleanup disposes it
			// after each fill.
			this.dsDefault = new DataStore(new MySQLDriverHandler(), "MySQLDriverCS", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
			this.Init_order_Roleuser();
			// Order is still empty here, so both strings are empty until a Fill call recomputes
			// them.
			this.orderString = GetRolesDataAdapter.GetOrderString(this.Order, true);
			this.reverseOrderString = GetRolesDataAdapter.GetOrderString(this.Order, false);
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
		/// Entries whose ascending flag equals AscendingOrder are written plain and the others get
		/// DESC, so passing false reverses every direction. Example: one ascending RoleName entry
		/// gives " ORDER BY  T2.`RoleName`" for true and the same text plus " DESC" for false; an
		/// empty list gives "".
		/// </summary>
		public static string GetOrderString(ArrayList ListOrder, bool AscendingOrder)
		{
			string str = "";
			string separatorString = "";
			if (ListOrder.Count > 0) separatorString = " ORDER BY ";
			foreach (OrderAttribute orderAtt in ListOrder)
			{
				if (orderAtt.OrderAttributeAscending == AscendingOrder)
					str += separatorString + " " + orderAtt.OrderAttributeString;
				else
					str += separatorString + " " + orderAtt.OrderAttributeString + " DESC";
				// Only the first entry follows ORDER BY; later entries are joined with commas.
				separatorString = ", ";
			}
			return str;
		}

		/// <summary>
		/// Fixed to Passthrough; the setter discards any assigned value.
		/// </summary>
		public MissingMappingAction MissingMappingAction
		{
			get { return MissingMappingAction.Passthrough; }
			set { ; }
		}

		/// <summary>
		/// Fixed to Ignore; the setter discards any assigned value.
		/// </summary>
		public MissingSchemaAction MissingSchemaAction
		{
			get { return MissingSchemaAction.Ignore; }
			set { ; }
		}

		/// <summary>
		/// A new empty collection is returned on each call, so mappings added through it are not
		/// kept.
		/// </summary>
		public ITableMappingCollection TableMappings
		{
			get
			{
				DataTableMappingCollection Mappings = new DataTableMappingCollection();
				return Mappings;
			}
		}

		/// <summary>
		/// Returns the tables already in the dataset without querying the database; schemaType is
		/// not used.
		/// </summary>
		public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
		{
			DataTable[] Tables = new DataTable[dataSet.Tables.Count];
			dataSet.Tables.CopyTo(Tables, 0);
			return Tables;
		}

		/// <summary>
		/// Always throws, because this adapter only reads.
		/// </summary>
		public virtual int Update(DataSet dataSet)
		{
			throw new InvalidOperationException();
		}

		/// <summary>
		/// Builds the single "userName" parameter through the provider factory registered under the
		/// MySQLDriverCS invariant name, once per adapter.
		/// </summary>
		public virtual IDataParameter[] GetFillParameters()
		{
			if (fillDataParameters == null)
			{
                DbProviderFactory factory = DbProviderFactories.GetFactory("MySQLDriverCS");
                DbParameter parameter0;
				parameter0 = factory.CreateParameter();
				parameter0.ParameterName = "userName";
				parameter0.DbType = DbType.AnsiString;
				fillDataParameters = new DbParameter[1] {parameter0};
			}
			return fillDataParameters;
		}

		/// <summary>
		/// Creates the parameter array if needed, then overwrites the value of its only element.
		/// </summary>
		private void SetFillParameters(string userName)
		{
			// Optimizacion: solo se hace la primera vez
			if (fillDataParameters == null)
			{
				GetFillParameters();
			}
			fillDataParameters[0].Value = userName;
		}

		/// <summary>
		/// A cache hit, keyed on "Fill" and the user name, leaves the dataset to the cache and
		/// skips the database. The return value is always 0, not a row count.
		/// </summary>
		virtual public int Fill(GetRolesDataSet dataSet, string userName)
		{
			if(!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "Fill", FillMethod.DataSetUserFilter, new string[] {"userName"}, new object[] {userName}))
			{
				Initialize();
				// Initialize must run first, because it may have just taken the transaction from
				// the thread slot that this connection is bound to.
				this.connDefault = this.dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
				this.GetRolesSet = dataSet;
				this.SetFillParameters(userName);
				AV8userNam = userName;
				// Rebuilt here so Order changes made after construction apply to this query.
				this.orderString = GetRolesDataAdapter.GetOrderString(this.Order, true);
				this.reverseOrderString = GetRolesDataAdapter.GetOrderString(this.Order, false);
				try
				{
					executePrivate(0, -1);
					// Only reached when executePrivate returns, so a failed query caches nothing;
					// the finally still disposes the data store.
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "Fill", FillMethod.DataSetUserFilter, new string[] {"userName"}, new object[] {userName}, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

		/// <summary>
		/// Like the user-name Fill, but startRow and maxRows are part of the cache key, so each
		/// page is cached on its own.
		/// </summary>
		virtual public int FillPage(GetRolesDataSet dataSet, string userName, int startRow, int maxRows)
		{
			if(!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPage", FillMethod.DataSetPageUserFilter, new string[] {"userName"}, new object[] {userName}, startRow, maxRows))
			{
				Initialize();
				this.connDefault = this.dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
				this.GetRolesSet = dataSet;
				this.SetFillParameters(userName);
				AV8userNam = userName;
				this.orderString = GetRolesDataAdapter.GetOrderString(this.Order, true);
				this.reverseOrderString = GetRolesDataAdapter.GetOrderString(this.Order, false);
				try
				{
					executePrivate(startRow, maxRows);
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPage", FillMethod.DataSetPageUserFilter, new string[] {"userName"}, new object[] {userName}, startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}
		/// <summary>
		/// Bypasses the cache and runs COUNT(*) directly; it also stores the user name, so a later
		/// parameterless Fill uses it.
		/// </summary>
		public virtual int GetRecordCount(string userName)
		{
			try
			{
				this.SetFillParameters(userName);
				return GetInternalRecordCount(userName);
			}
			finally
			{
				Cleanup();
			}
		}
		private int GetInternalRecordCount(string userName)
		{
			// Initialize is not called on this path, so the connection uses whatever Transaction
			// currently holds.
			connDefault =this.dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
			// filterString, set through Filter, sits between WHERE and the user-name condition;
			// with no filter set it adds nothing.
			string whereString = " WHERE " + filterString + "  T3.`UserName` = @userName";
			scmdbuf = "SELECT COUNT(*) FROM ((`RoleUser` T1 INNER JOIN `Role` T2 ON T2.`RoleId` = T1.`RoleId`) INNER JOIN `User` T3 ON T3.`UserId` = T1.`UserId`)" + whereString + @"  ";
			cmRoleUserSelect1 = connDefault.GetCommand(scmdbuf, false);
			// The parameter is added only when the command has none, so a reused command keeps one
			// parameter and SetParameter(0) replaces its value.
			if (cmRoleUserSelect1.IDbCommand.Parameters.Count==0)
				cmRoleUserSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@userName", DbType.AnsiString));
			{this.cmRoleUserSelect1.SetParameter(0, userName);
			}
			cmRoleUserSelect1.ErrorMask=cmRoleUserSelect1.ErrorMask|ErrorMask.NotFoundWarning;
			RoleUserSelect1 = cmRoleUserSelect1.FetchData();
			// COUNT(*) yields one row, and a DBNull in its column is read as 0.
			m_RecordCount = RoleUserSelect1.IsDBNull(0)?0:RoleUserSelect1.GetInt32(0);
			RoleUserSelect1.Close();
			return m_RecordCount;
		}
		/// <summary>
		/// A typed dataset is filled directly; any other DataSet gets a new typed dataset filled
		/// and merged into it. Both paths use the stored user name.
		/// </summary>
		virtual public int Fill(DataSet dataSet)
		{
			this.GetRolesSet = (dataSet as GetRolesDataSet);
			if (this.GetRolesSet != null)
			{
				return Fill(this.GetRolesSet);
			}
			else
			{
				this.GetRolesSet = new GetRolesDataSet();
				Fill(this.GetRolesSet);
				dataSet.Merge(this.GetRolesSet); 
			}
			return 0;
		}
		virtual public int FillPage(DataSet dataSet, int startRow, int maxRows)
		{
			this.GetRolesSet = (dataSet as GetRolesDataSet);
			if (this.GetRolesSet != null)
			{
				return FillPage(this.GetRolesSet, startRow, maxRows);
			}
			else
			{
				this.GetRolesSet = new GetRolesDataSet();
				FillPage(this.GetRolesSet, startRow, maxRows);
				dataSet.Merge(this.GetRolesSet); 
			}
			return 0;
		}
		/// <summary>
		/// Needs the fill parameter to exist already, from an earlier Fill with a user name,
		/// GetRecordCount or GetFillParameters; otherwise it throws ArgumentException.
		/// </summary>
		virtual public int Fill(GetRolesDataSet dataSet)
		{
			if (this.fillDataParameters != null)
			{
				Fill(dataSet, this.fillDataParameters[0].Value.ToString());
			}
			else
			{
				throw new System.ArgumentException();
			}
			return 0;
		}
		virtual public int FillPage(GetRolesDataSet dataSet, int startRow, int maxRows)
		{
			if (this.fillDataParameters != null)
			{
				FillPage(dataSet, this.fillDataParameters[0].Value.ToString(), startRow, maxRows);
			}
			else
			{
				throw new System.ArgumentException();
			}
			return 0;
		}
		/// <summary>
		/// A negative maxRows reads every row. With maxRows of zero or more, startRow 0 gives
		/// "LIMIT maxRows" and any other start gives MySQL's "LIMIT offset,count". Example:
		/// startRow 20, maxRows 10 gives LIMIT 20,10, the 21st to 30th rows.
		/// </summary>
		private void executePrivate (int startRow, int maxRows)
		{
			m_WhereString = " WHERE " + filterString + "  T3.`UserName` = @userName";
			int scanRows;
			if (maxRows >= 0)
				if (startRow==0)
					scmdbuf = " SELECT T2.`RoleName`, T1.`RoleId`, T1.`UserId`, T3.`UserName` FROM ((`RoleUser` T1 INNER JOIN `Role` T2 ON T2.`RoleId` = T1.`RoleId`) INNER JOIN `User` T3 ON T3.`UserId` = T1.`UserId`)" + m_WhereString + orderString + " LIMIT " + maxRows.ToString();
				else
					scmdbuf = " SELECT T2.`RoleName`, T1.`RoleId`, T1.`UserId`, T3.`UserName` FROM ((`RoleUser` T1 INNER JOIN `Role` T2 ON T2.`RoleId` = T1.`RoleId`) INNER JOIN `User` T3 ON T3.`UserId` = T1.`UserId`)" + m_WhereString + orderString + " LIMIT " + startRow.ToString()+ ","+ maxRows.ToString();
			else
				scmdbuf = "SELECT T2.`RoleName`, T1.`RoleId`, T1.`UserId`, T3.`UserName` FROM ((`RoleUser` T1 INNER JOIN `Role` T2 ON T2.`RoleId` = T1.`RoleId`) INNER JOIN `User` T3 ON T3.`UserId` = T1.`UserId`)" + m_WhereString + orderString + " ";
			cmRoleUserSelect2 = connDefault.GetCommand(scmdbuf, false);
			if (cmRoleUserSelect2.IDbCommand.Parameters.Count==0)
				cmRoleUserSelect2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@userName", DbType.AnsiString));
			{this.cmRoleUserSelect2.SetParameter(0, AV8userNam);
			}
			cmRoleUserSelect2.ErrorMask=cmRoleUserSelect2.ErrorMask|ErrorMask.NotFoundWarning;
			RoleUserSelect2 = cmRoleUserSelect2.FetchData();
			scanRows = 0;
			// Stops when the reader runs out or scanRows reaches maxRows; with maxRows -1 the
			// count never matches, so all rows are read. HasMoreRows is refreshed from Read() at
			// the end of each pass.
			while (cmRoleUserSelect2.HasMoreRows && (scanRows != maxRows))
			{
				// Each Db getter reports a database null through its ref flag.
				m_RoleName = dsDefault.Db.GetString(RoleUserSelect2, 0, ref m__RoleNameIsNull);
				m_RoleId = dsDefault.Db.GetInt32(RoleUserSelect2, 1, ref m__RoleIdIsNull);
				m_UserId = dsDefault.Db.GetInt32(RoleUserSelect2, 2, ref m__UserIdIsNull);
				m_UserName = dsDefault.Db.GetString(RoleUserSelect2, 3, ref m__UserNameIsNull);
				m_RoleName = dsDefault.Db.GetString(RoleUserSelect2, 0, ref m__RoleNameIsNull);
				m_UserName = dsDefault.Db.GetString(RoleUserSelect2, 3, ref m__UserNameIsNull);
				{
					rowRoleUser = GetRolesSet.RoleUser.NewRoleUserRow();
					// A null RoleName is stored as DBNull rather than as the empty string the
					// field holds.
					rowRoleUser["RoleName"] = (m__RoleNameIsNull ? System.Convert.DBNull : (Object)m_RoleName);
					// AcceptChanges in AddRowRoleuser leaves the new rows Unchanged rather than
					// Added.
					AddRowRoleuser();
				}
				scanRows++;
				cmRoleUserSelect2.HasMoreRows=RoleUserSelect2.Read();
			}
			RoleUserSelect2.Close();
			// Disposes the data store right after reading; the callers' finally blocks call
			// Cleanup as well.
			Cleanup();
		}
		/// <summary>
		/// Releases the data store created in the constructor.
		/// </summary>
		protected void Cleanup()
		{
			dsDefault.Dispose();
		}
		private void AddRowRoleuser()
		{
			GetRolesSet.RoleUser.AddRoleUserRow(this.rowRoleUser);
			this.rowRoleUser.AcceptChanges();
		}
		/// <summary>
		/// Setting a filter also stores the fragment formatted by QueryHelper, which every query
		/// places after WHERE.
		/// </summary>
		public string Filter
		{
			get{ return filterCondition;}
			set { filterCondition = value; filterString = Vallevan.Data.QueryHelper.AddFilterString(filterCondition);}
		}

		private void Init_order_Roleuser()
		{
			Order = new ArrayList();
		}
		/// <summary>
		/// Resolves the column text from attributeNames by enum value when constructed.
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
				OrderAttributeString = GetRolesDataAdapter.attributeNames[(int)this.OrderAttributeName];
			}
			public OrderAttribute(Attribute orderAttributeName)
			{
				OrderAttributeName = orderAttributeName;
				OrderAttributeAscending = true;
				OrderAttributeString = GetRolesDataAdapter.attributeNames[(int)this.OrderAttributeName];
			}
		}
		/// <summary>
		/// Each value indexes attributeNames, so a new member needs a matching entry at the same
		/// position.
		/// </summary>
		public enum Attribute
		{
			RoleName=0
		}
		public static string GetAttributeName(Attribute attribute)
		{
			return attributeNames[(int)attribute];
		}
		private static string[] attributeNames	= {
			"T2.`RoleName`"	}	;
		/// <summary>
		/// Resets the per-call fields and loads the resource managers before each fill.
		/// </summary>
		private void Initialize()
		{
			resourceManager = Vallevan.Utils.ResourceManager.Instance;
			resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", Assembly.GetExecutingAssembly());
			AV8userNam = "";
			scmdbuf = "";
			m_WhereString = "";
			m_RecordCount = 0;
			m__RoleNameIsNull = false;
			m_RoleName = "";
			m__RoleIdIsNull = false;
			m_RoleId = 0;
			m__UserIdIsNull = false;
			m_UserId = 0;
			m__UserNameIsNull = false;
			m_UserName = "";

			// The slot is read when no transaction is set or the current one came from the slot,
			// so a caller-assigned transaction is kept while one from the slot is refreshed on
			// each fill.
			if (Transaction == null || Transaction == m_SlotTransaction)
			{
				Transaction = m_SlotTransaction = (IDbTransaction)System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
			}
		}
	}

	/// <summary>
	/// Streaming counterpart of the adapter: one query per Open, with the caller owning the reader
	/// until Dispose or Close.
	/// </summary>
	public class GetRolesDataReader: IDisposable
	{
		private IDbTransaction daCurrentTransaction;
		private IDbTransaction m_SlotTransaction;
		private string filterCondition;
		private string filterString;
		private string filterStringCond;
		private string orderString;
		private string reverseOrderString;
		private ArrayList orderArray;

		private string scmdbuf;
		private string m_WhereString;

		private bool m_Disposed;
		private bool m_Closed;

		private DataStore dsDefault;



		private ReadWriteConnection connDefault;

		private ReadWriteCommand cmRoleUserSelect3;
		private IDataReader RoleUserSelect3;
		/// <summary>
		/// No data store is created here; init_reader builds a new one on each Open.
		/// </summary>
		public GetRolesDataReader()
		{
			this.Init_order_Roleuser();
			this.orderString = GetRolesDataReader.GetOrderString(this.Order, true);
			this.reverseOrderString = GetRolesDataReader.GetOrderString(this.Order, false);
		}
		/// <summary>
		/// Also clears m_Disposed, so an instance can be opened again after Dispose.
		/// </summary>
		private void init_reader()
		{
			this.Initialize();
			this.orderString = GetRolesDataReader.GetOrderString(this.Order, true);
			this.reverseOrderString = GetRolesDataReader.GetOrderString(this.Order, false);
			this.dsDefault = new DataStore(new MySQLDriverHandler(), "MySQLDriverCS", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
			m_Disposed = false;
			m_Closed = true;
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
		/// <summary>
		/// Returns the live reader. With no transaction, the configured ReaderCommandBehavior is
		/// used; inside a transaction, 0 (default behavior) is passed.
		/// </summary>
		public IDataReader Open(string userName)
		{
			init_reader();
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			m_WhereString = " WHERE " + filterString + "  T3.`UserName` = @userName";
			scmdbuf = @"SELECT T2.`RoleName`, T1.`RoleId`, T1.`UserId`, T3.`UserName` FROM ((`RoleUser` T1 INNER JOIN `Role` T2 ON T2.`RoleId` = T1.`RoleId`) INNER JOIN `User` T3 ON T3.`UserId` = T1.`UserId`)" + m_WhereString + " " + orderString + @"  ";
			cmRoleUserSelect3 = connDefault.GetCommand(scmdbuf, false);
			if (cmRoleUserSelect3.IDbCommand.Parameters.Count==0)
				cmRoleUserSelect3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@userName", DbType.AnsiString));
			{this.cmRoleUserSelect3.SetParameter(0, userName);
			}
			cmRoleUserSelect3.ErrorMask=cmRoleUserSelect3.ErrorMask|ErrorMask.NotFoundWarning;
			RoleUserSelect3 = cmRoleUserSelect3.ExecuteReader((daCurrentTransaction == null) ? Configuration.ReaderCommandBehavior : 0);
			return RoleUserSelect3;
		}
		/// <summary>
		/// The m_Disposed guard makes repeat calls do nothing, and the nested finally blocks close
		/// the connection and dispose the data store even when closing the reader throws.
		/// </summary>
		public void Dispose()
		{
			if (!this.m_Disposed)
			{
				this.m_Disposed = true;
				try
				{
					if (RoleUserSelect3 != null) RoleUserSelect3.Close();
				}
				finally
				{
					try
					{
						if (this.connDefault != null) this.connDefault.Close();
					}
					finally
					{
						Cleanup();
					}
				}
			}
		}
		/// <summary>
		/// Same as Dispose.
		/// </summary>
		public void Close()
		{
			Dispose();
		}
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
		/// Builds ORDER BY text in the same way as the adapter's version.
		/// </summary>
		public static string GetOrderString(ArrayList ListOrder, bool AscendingOrder)
		{
			string str = "";
			string separatorString = "";
			if (ListOrder.Count > 0) separatorString = " ORDER BY ";
			foreach (OrderAttribute orderAtt in ListOrder)
			{
				if (orderAtt.OrderAttributeAscending == AscendingOrder)
					str += separatorString + " " + orderAtt.OrderAttributeString;
				else
					str += separatorString + " " + orderAtt.OrderAttributeString + " DESC";
				separatorString = ", ";
			}
			return str;
		}
		public string Filter
		{
			get{ return filterCondition;}
			set { filterCondition = value; filterString = Vallevan.Data.QueryHelper.AddFilterString(filterCondition);}
		}
		private void Init_order_Roleuser()
		{
			Order = new ArrayList();
		}
		public class OrderAttribute
		{
			public Attribute OrderAttributeName;
			public bool OrderAttributeAscending;
			public string OrderAttributeString;
			public OrderAttribute(Attribute orderAttributeName, bool orderAttributeAscending)
			{
				OrderAttributeName = orderAttributeName;
				OrderAttributeAscending = orderAttributeAscending;
				OrderAttributeString = GetRolesDataReader.attributeNames[(int)this.OrderAttributeName];
			}
			public OrderAttribute(Attribute orderAttributeName)
			{
				OrderAttributeName = orderAttributeName;
				OrderAttributeAscending = true;
				OrderAttributeString = GetRolesDataReader.attributeNames[(int)this.OrderAttributeName];
			}
		}
		public enum Attribute
		{
			RoleName=0
		}
		public static string GetAttributeName(Attribute attribute)
		{
			return attributeNames[(int)attribute];
		}
		private static string[] attributeNames	= {
			"T2.`RoleName`"	}	;
		/// <summary>
		/// The null check covers Dispose before any Open, since the data store exists only after
		/// init_reader.
		/// </summary>
		protected void Cleanup()
		{
			if (dsDefault != null) dsDefault.Dispose();
		}
		/// <summary>
		/// Resets query text and state flags, then applies the same thread-slot transaction rule as
		/// the adapter.
		/// </summary>
		private void Initialize()
		{
			m_Disposed = false;
			m_Closed = false;
			scmdbuf = "";
			m_WhereString = "";

			if (Transaction == null || Transaction == m_SlotTransaction)
			{
				Transaction = m_SlotTransaction = (IDbTransaction)System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
			}
		}
	}
}
