/*
 * Reads rows of the MySQL `User` table whose `UserEmail` matches a LIKE pattern built from a given
 * email into a typed UserDataSet, either every matching row or one LIMIT page. Fill and FillPage
 * first ask the library cache for a stored result keyed by email, Filter and ascending order
 * string. Only when that lookup fails do they run Initialize, bind the email, call executePrivate
 * to build and run the SELECT and copy each row in, and then store the set in the cache. Filter
 * and Order are instance settings read by every query, and GetRecordCount counts with the same
 * WHERE clause. Writing back through Update is not supported.
 */
using System;
using System.Resources;
using System.Reflection;
using System.Collections;
using System.Data;
using System.Threading;
using System.Data.Common;

using Vallevan.Data;
using Vallevan.Utils;
using Vallevan.EnterpriseLibrary;
using Vallevan.EnterpriseLibrary.Security.Database;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL
{
	/// <summary>
	/// The query text, the bound value and the per-column values all live in instance fields. Each
	/// call on one instance therefore relies on no other call running on it at the same time.
	/// </summary>
	public class GetUsersByEmailDataAdapter: System.Data.IDataAdapter, IGetUsersByEmailDataAdapter
	{
		/// <summary>
		/// Sort columns. Each value is the index of its backtick-quoted name in attributeNames, so
		/// the two lists must stay in the same order. This order differs from the column order of
		/// the SELECT in executePrivate.
		/// </summary>
		public enum Attribute {
			UserId = 0,
			UserName,
			UserFullName,
			UserCanLogin,
			UserPassword,
			UserComment,
			UserCreationDate,
			UserEmail,
			UserIsApproved,
			UserLastActivityDate,
			UserLastLockoutDate,
			UserLastLoginDate,
			UserPasswordQuestion,
			UserPasswordAnswer,
			UserLastPasswordChangedDate
		};
		/// <summary>
		/// One sort key for Order: the column, its direction, and the quoted column name, which is
		/// looked up once when the key is built.
		/// </summary>
		public class OrderAttribute {

			public OrderAttribute(Attribute orderAttributeName, bool orderAttributeAscending)
			{
				this.OrderAttributeName = orderAttributeName;
				this.OrderAttributeAscending = orderAttributeAscending;
				this.OrderAttributeString = attributeNames[(int)this.OrderAttributeName];

			}
			/// <summary>
			/// Defaults to ascending.
			/// </summary>
			public OrderAttribute(Attribute orderAttributeName)
			{
				this.OrderAttributeName = orderAttributeName;
				this.OrderAttributeAscending = true;
				this.OrderAttributeString = attributeNames[(int)this.OrderAttributeName];
			}
			public Attribute OrderAttributeName;
			public bool OrderAttributeAscending;
			public string OrderAttributeString;
		};

		/// <summary>
		/// Index i holds the quoted name of the Attribute with value i, and the 15 entries match
		/// the 15 enum members one for one.
		/// </summary>
		private static string[] attributeNames = { "`UserId`", 
																			 "`UserName`", 
																			 "`UserFullName`", 
																			 "`UserCanLogin`", 
																			 "`UserPassword`", 
																			 "`UserComment`", 
																			 "`UserCreationDate`", 
																			 "`UserEmail`", 
																			 "`UserIsApproved`", 
																			 "`UserLastActivityDate`", 
																			 "`UserLastLockoutDate`", 
																			 "`UserLastLoginDate`", 
																			 "`UserPasswordQuestion`", 
																			 "`UserPasswordAnswer`", 
																			 "`UserLastPasswordChangedDate`" };

		/// <summary>
		/// Target set of the running fill; the row loop adds its rows to the User table of this
		/// set.
		/// </summary>
		private UserDataSet GetUsersByEmailSet;
		private IDbTransaction daCurrentTransaction;
		/// <summary>
		/// Transaction last taken from the thread's named data slot. Initialize compares
		/// Transaction with it to tell a slot transaction from one the caller assigned.
		/// </summary>
		private IDbTransaction m_SlotTransaction;
		private string filterCondition;
		/// <summary>
		/// SQL fragment produced from Filter by QueryHelper. It is empty by default, in which case
		/// the WHERE clause holds only the email condition.
		/// </summary>
		private string filterString = "";
		private string filterStringCond;
		private string orderString = "";
		private string reverseOrderString = "";
		private ArrayList orderArray;
		/// <summary>
		/// Single parameter named Useremail, built lazily. Its value is the email that the
		/// overloads without an email argument use.
		/// </summary>
		private System.Data.Common.DbParameter[] fillDataParameters;
		private UserDataSet.UserRow rowUser;
		private int m_RecordCount;
		private int m_UserId;
		private string scmdbuf;
		private string m_WhereString;
		private DateTime m_UserCreationDate;
		private DateTime m_UserLastActivityDate;
		private DateTime m_UserLastLockoutDate;
		private DateTime m_UserLastLoginDate;
		private DateTime m_UserLastPasswordChangedDate;
		private bool m__UserIdIsNull;
		private bool m__UserNameIsNull;
		private bool m__UserFullNameIsNull;
		private bool m__UserCanLoginIsNull;
		private bool m_UserCanLogin;
		private bool m__UserCommentIsNull;
		private bool m__UserCreationDateIsNull;
		private bool m__UserEmailIsNull;
		private bool m__UserIsApprovedIsNull;
		private bool m_UserIsApproved;
		private bool m__UserLastActivityDateIsNull;
		private bool m__UserLastLockoutDateIsNull;
		private bool m__UserLastLoginDateIsNull;
		private bool m__UserPasswordQuestionIsNull;
		private bool m__UserLastPasswordChangedDateIsNull;
		private bool m__UserPasswordIsNull;
		private bool m__UserPasswordAnswerIsNull;
		private string m_UserComment;
		private string AV8Userema = "";
		private string lV8Userema = "";
		private string m_UserName;
		private string m_UserFullName;
		private string m_UserEmail;
		private string m_UserPasswordQuestion;
		private byte[] m_UserPassword;
		private byte[] m_UserPasswordAnswer;
		/// <summary>
		/// Created once per adapter with the transaction slot name; Cleanup disposes it at the end
		/// of each query call.
		/// </summary>
		private DataStore dsDefault;
		private System.Resources.ResourceManager resourceManager;
		private System.Resources.ResourceManager resourceManagerTables;
		private ReadWriteConnection connDefault;
		private ReadWriteCommand cmUserSelect1;
		private IDataReader UserSelect1;
		private ReadWriteCommand cmUserSelect2;
		private IDataReader UserSelect2;

		/// <summary>
		/// Starts with an empty Order, so both order strings stay empty until sort keys are added.
		/// </summary>
		public GetUsersByEmailDataAdapter()
		{
			dsDefault 			= new DataStore(new MySQLDriverHandler(), "MySQLDriverCS", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
			this.Order			= new System.Collections.ArrayList();
			this.orderString	= GetOrderString(this.Order, true);
			this.reverseOrderString	= GetOrderString(this.Order, false);
		}

		#region IDataAdapter interface methods

		/// <summary>
		/// While this is null, Initialize picks up whatever transaction the thread slot holds at
		/// the next fill.
		/// </summary>
		public IDbTransaction Transaction {
			get {
				return daCurrentTransaction;
			}
			set {
				daCurrentTransaction = value;
			}
		}

		#region Order Management
		/// <summary>
		/// Holds OrderAttribute objects and is read again at every fill, so keys added after
		/// construction take effect. Setting it to null makes the next fill throw when
		/// GetOrderString reads Count.
		/// </summary>
		public System.Collections.ArrayList Order {
			set {
				this.orderArray = value;
			}
			get {
				return this.orderArray;
			}
		}

		/// <summary>
		/// Builds the ORDER BY clause. A key keeps its direction when its flag equals
		/// AscendingOrder and gets DESC otherwise, so false gives the reverse of true. For
		/// [UserName ascending, UserId descending], true yields " ORDER BY  `UserName`,  `UserId`
		/// DESC" and false yields " ORDER BY  `UserName` DESC,  `UserId`". An empty list yields an
		/// empty string.
		/// </summary>
		public static string GetOrderString(System.Collections.ArrayList ListOrder, bool AscendingOrder)
		{
			string orderString = "";
			string separator = "";

			if(ListOrder.Count > 0)
			{
				separator = " ORDER BY ";
			}
			foreach(OrderAttribute ListOrderAttribute in ListOrder)
			{
				if(ListOrderAttribute.OrderAttributeAscending == AscendingOrder)
				{
					orderString += separator + " " + ListOrderAttribute.OrderAttributeString;
				}
				else
				{
					orderString += separator + " " + ListOrderAttribute.OrderAttributeString + " DESC";
				}
				// After the first key, only a comma separates keys.
				separator = ", ";
			}
			return orderString;
		}

		#endregion Order Management

		/// <summary>
		/// The setter discards its value, so this always reports Passthrough; MissingSchemaAction
		/// below likewise always reports Ignore.
		/// </summary>
		public MissingMappingAction MissingMappingAction 
		{
				get { return System.Data.MissingMappingAction.Passthrough; }
				set { }
		}

		public MissingSchemaAction MissingSchemaAction 
		{
				get { return System.Data.MissingSchemaAction.Ignore; }
				set { }
		}

		/// <summary>
		/// Each get returns a new empty collection, so mappings added to it are not kept and are
		/// never used by the fills.
		/// </summary>
		public ITableMappingCollection TableMappings {
			get {
				DataTableMappingCollection TableMappings = new DataTableMappingCollection();
				return TableMappings;
			}
		}

		/// <summary>
		/// Returns the tables already in dataSet without reading any schema from the database;
		/// schemaType is not used.
		/// </summary>
		public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType) 
		{
			DataTable[] dataTables = new DataTable[dataSet.Tables.Count];
			dataSet.Tables.CopyTo(dataTables, 0);
			return dataTables;
		}

		/// <summary>
		/// The adapter only reads, so every call throws.
		/// </summary>
		public virtual int Update(DataSet dataSet) 
		{
			throw new InvalidOperationException();
		}

		#endregion IDataAdapter interface methods

		/// <summary>
		/// Creates the parameter on first use through the MySQLDriverCS provider factory and
		/// returns the same array afterwards, so a value set on it persists across calls.
		/// </summary>
		public virtual IDataParameter[] GetFillParameters()
		{
			if(fillDataParameters == null) {
				DbProviderFactory factory = DbProviderFactories.GetFactory("MySQLDriverCS");
				DbParameter parameter;
				parameter = factory.CreateParameter();
				parameter.ParameterName = "Useremail";
				parameter.DbType = System.Data.DbType.AnsiString;
				fillDataParameters = new DbParameter[] { parameter };
			}
			return this.fillDataParameters;
		}

		private void SetFillParameters(
			string useremail)
		{
			if(fillDataParameters == null) {
				GetFillParameters();
			}
			// Stores the email in the shared parameter, where Fill(UserDataSet) and
			// FillPage(UserDataSet, ...) later read it.
			fillDataParameters[0].Value = useremail;
		}

		/// <summary>
		/// Returns 0 whether the rows came from the cache or from the database.
		/// </summary>
		public virtual int Fill(UserDataSet dataSet, String useremail)
		{
			Vallevan.Caching.Cache cache = EnterpriseLibrary.Instance.GetCache();
			// The key includes the current filter fragment and ascending order string, so a fill
			// after Filter or Order changes does not reuse an earlier result. A false return leads
			// to running the query.
			if(!cache.Retrieve(
				dataSet,
				"Fill",
				Vallevan.Caching.FillMethod.Fill,
				new string[] { "Useremail", "Filter", "Order" },
				new object[] {useremail, filterString, GetOrderString(this.Order, true)}))
			{
			// Initialize must run before AV8Userema is assigned below, because it resets that
			// field to an empty string. It also resolves the slot transaction that the connection
			// on the next line uses.
			Initialize();
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

			GetUsersByEmailSet = dataSet; 
			this.SetFillParameters(useremail );

			AV8Userema = useremail;

			orderString = GetOrderString(this.Order, true);
			reverseOrderString = GetOrderString(this.Order, false);
			try {
				// startRow 0 with maxRows -1 means no LIMIT clause and no row cap, so every
				// matching row is read.
				executePrivate(0, -1);
				Vallevan.Caching.Cache cache1 = EnterpriseLibrary.Instance.GetCache();
				// The order value stored here was recomputed just above with the same call as the
				// lookup, so later lookups with unchanged settings use the same key values.
				cache1.Add((DataSet) GetUsersByEmailSet,
					"Fill",
					Vallevan.Caching.FillMethod.Fill,
					new string[] { "Useremail", "Filter", "Order"},
					new object[] {useremail, filterString, orderString},
					Configuration.Cache.PrettyOften);
			}
			finally {
				// Disposes the DataStore even when the query throws.
				Cleanup();
			}
			}
			return 0;
		}
				
		/// <summary>
		/// The cache key also includes startRow and maxRows, so each page is cached under its own
		/// entry.
		/// </summary>
		public virtual int FillPage(UserDataSet dataSet, String useremail, int startRow, int maxRows)
		{
			Vallevan.Caching.Cache cache = EnterpriseLibrary.Instance.GetCache();
			if(!cache.Retrieve(
				dataSet,
				"FillPage",
				Vallevan.Caching.FillMethod.Page,
				new string[] { "Useremail", "Filter", "Order" },
				new object[] {useremail, filterString, GetOrderString(this.Order, true)},
				startRow,
				maxRows))
			{
			Initialize();
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

			GetUsersByEmailSet = dataSet; 
			this.SetFillParameters(useremail);

			AV8Userema = useremail;

			orderString = GetOrderString(this.Order, true);
			reverseOrderString = GetOrderString(this.Order, false);
			try {
				// The page bounds go straight into the LIMIT clause; see executePrivate.
				executePrivate(startRow, maxRows);
				Vallevan.Caching.Cache cache1 = EnterpriseLibrary.Instance.GetCache();
				cache1.Add((DataSet) GetUsersByEmailSet,
					"FillPage",
					Vallevan.Caching.FillMethod.Page,
					new string[] { "Useremail", "Filter", "Order"},
					new object[] {useremail, filterString, orderString},
					startRow,
					maxRows,
					Configuration.Cache.PrettyOften);
			}
			finally {
				Cleanup();
			}
			}
			return 0;
		}

		/// <summary>
		/// Counts matching rows without the cache and ignores paging and order. As a side effect,
		/// the email is also stored in the fill parameter.
		/// </summary>
		public virtual int GetRecordCount(String useremail)
		{
			try {
			SetFillParameters(useremail);
			return this.GetInternalRecordCount(useremail);
			}
			finally {
				Cleanup();
			}
		}

		private int GetInternalRecordCount(String useremail)
		{
			// Unlike the fills, this does not call Initialize, so it uses whatever Transaction is
			// already set.
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

			// The count applies Filter the same way a Fill does.
			string filter = " WHERE " + filterString + "  `UserEmail` like @Useremail";
			this.scmdbuf = "SELECT COUNT(*) FROM `User`" + filter + "  ";
			cmUserSelect1 = connDefault.GetCommand(scmdbuf, false);
			#region Parameters Creation
			if(cmUserSelect1.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@Useremail", System.Data.DbType.AnsiString));

			}
			#endregion Parameters Creation

			// The email is right-trimmed and passed through StringUtil.PadRight with 256 and "%".
			// Because the comparison is LIKE, any % in the bound value acts as a wildcard.
			lV8Userema = StringUtil.PadRight(StringUtil.RTrim(useremail),256,"%");
			cmUserSelect1.SetParameter(0, lV8Userema);
			cmUserSelect1.ErrorMask |= ErrorMask.RelaxEmptySource;

			UserSelect1 = cmUserSelect1.FetchData();

			// A NULL count is treated as zero.
			if (!UserSelect1.IsDBNull(0))
			{
				m_RecordCount = UserSelect1.GetInt32(0);
			}
			else
			{
				m_RecordCount = 0;
			}
			UserSelect1.Close();
			return m_RecordCount;
		}

		/// <summary>
		/// A UserDataSet is filled in place. Any other DataSet receives the rows through Merge from
		/// a temporary UserDataSet. Either way, the email comes from the fill parameter, which must
		/// already hold a value.
		/// </summary>
		public virtual int Fill(DataSet dataSet) 
		{
			this.GetUsersByEmailSet = dataSet as UserDataSet;
			if(this.GetUsersByEmailSet != null)
			{
				return this.Fill(this.GetUsersByEmailSet);
			}
			this.GetUsersByEmailSet = new UserDataSet();
			Fill(this.GetUsersByEmailSet);
			dataSet.Merge(this.GetUsersByEmailSet);
			return 0;
		}
				
		public virtual int FillPage(DataSet dataSet, int startRow, int maxRows)
		{
			this.GetUsersByEmailSet = dataSet as UserDataSet;
			if(this.GetUsersByEmailSet != null)
			{
				return this.FillPage(this.GetUsersByEmailSet, startRow, maxRows);
			}
			this.GetUsersByEmailSet = new UserDataSet();
			FillPage(this.GetUsersByEmailSet, startRow, maxRows);
			dataSet.Merge(this.GetUsersByEmailSet);
			return 0;
		}

		public virtual int Fill(UserDataSet dataSet) 
		{
			// Throws ArgumentException when no fill parameter has been created yet. Otherwise the
			// stored value is converted to a string and used as the email.
			if(fillDataParameters != null) {
				Fill(dataSet, fillDataParameters[0].Value.ToString());
			}
			else {
				throw new ArgumentException();
			}
			return 0;
		}
				
		public virtual int FillPage(UserDataSet dataSet, int startRow, int maxRows)
		{
			if(fillDataParameters != null) {
				FillPage(dataSet, fillDataParameters[0].Value.ToString(), startRow, maxRows);
			}
			else {
				throw new ArgumentException();
			}
			return 0;
		}

		/// <summary>
		/// Builds the SELECT for the current filter, order and page, runs it and copies each row
		/// into GetUsersByEmailSet. With maxRows 10, startRow 0 gives " LIMIT 10" and startRow 20
		/// gives " LIMIT 20,10", MySQL's offset,count form, which returns matching rows 21 to 30. A
		/// negative maxRows drops LIMIT and ignores startRow.
		/// </summary>
		private void executePrivate(int startRow, int maxRows)
		{
		int localRecordsCount = 0;
		// filterString sits directly before the email condition with only spaces between them. A
		// non-empty fragment must therefore end in something that joins it to that condition.
		m_WhereString = " WHERE " + filterString + "  `UserEmail` like @Useremail";
		if(maxRows >= 0) {
		if(startRow == 0) {
		this.scmdbuf = " SELECT `UserId`, `UserName`, `UserFullName`, `UserCanLogin`, `UserComment`, `UserCreationDate`, `UserEmail`, `UserIsApproved`, `UserLastActivityDate`, `UserLastLockoutDate`, `UserLastLoginDate`, `UserPasswordQuestion`, `UserLastPasswordChangedDate`, `UserPassword`, `UserPasswordAnswer` FROM `User`" + m_WhereString + orderString + " LIMIT " + maxRows.ToString();
		}
		else {
		this.scmdbuf = " SELECT `UserId`, `UserName`, `UserFullName`, `UserCanLogin`, `UserComment`, `UserCreationDate`, `UserEmail`, `UserIsApproved`, `UserLastActivityDate`, `UserLastLockoutDate`, `UserLastLoginDate`, `UserPasswordQuestion`, `UserLastPasswordChangedDate`, `UserPassword`, `UserPasswordAnswer` FROM `User`" + m_WhereString + orderString + " LIMIT " + startRow.ToString() + "," + maxRows.ToString();
		}
		}
		else {
		this.scmdbuf = "SELECT `UserId`, `UserName`, `UserFullName`, `UserCanLogin`, `UserComment`, `UserCreationDate`, `UserEmail`, `UserIsApproved`, `UserLastActivityDate`, `UserLastLockoutDate`, `UserLastLoginDate`, `UserPasswordQuestion`, `UserLastPasswordChangedDate`, `UserPassword`, `UserPasswordAnswer` FROM `User`" + m_WhereString + orderString + " ";
		}

		cmUserSelect2 = connDefault.GetCommand(scmdbuf, false);

		#region Parameters Creation
		// The parameter is added only when the command has none, so it is never added twice.
		if(cmUserSelect2.IDbCommand.Parameters.Count == 0)
		{
				cmUserSelect2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@Useremail", System.Data.DbType.AnsiString));

		}
		#endregion Parameters Creation

		// Reads AV8Userema, which the caller sets after Initialize; the value is derived the same
		// way as in GetInternalRecordCount.
		lV8Userema = StringUtil.PadRight(StringUtil.RTrim(AV8Userema),256,"%");
		cmUserSelect2.SetParameter(0, lV8Userema);
		cmUserSelect2.ErrorMask |= ErrorMask.RelaxEmptySource;

		UserSelect2 = cmUserSelect2.FetchData();

		localRecordsCount = 0;
		// The count check caps the loop at maxRows. With -1 it never matches, so reading stops
		// only when the rows run out, and Read at the end of each pass advances HasMoreRows.
		while(cmUserSelect2.HasMoreRows && localRecordsCount != maxRows)
		{
		// Ordinals follow the SELECT column list, where UserPassword and UserPasswordAnswer come
		// last, not the Attribute order. Each getter sets its matching IsNull flag by ref.
		m_UserId = dsDefault.Db.GetInt32(UserSelect2, 0, ref m__UserIdIsNull);
		m_UserName = dsDefault.Db.GetString(UserSelect2, 1, ref m__UserNameIsNull);
		m_UserFullName = dsDefault.Db.GetStringNE(UserSelect2, 2, ref m__UserFullNameIsNull);
		m_UserCanLogin = dsDefault.Db.GetBoolean(UserSelect2, 3, ref m__UserCanLoginIsNull);
		m_UserComment = dsDefault.Db.GetString(UserSelect2, 4, ref m__UserCommentIsNull);
		m_UserCreationDate = dsDefault.Db.GetDateTime(UserSelect2, 5, ref m__UserCreationDateIsNull);
		m_UserEmail = dsDefault.Db.GetStringNE(UserSelect2, 6, ref m__UserEmailIsNull);
		m_UserIsApproved = dsDefault.Db.GetBoolean(UserSelect2, 7, ref m__UserIsApprovedIsNull);
		m_UserLastActivityDate = dsDefault.Db.GetDateTime(UserSelect2, 8, ref m__UserLastActivityDateIsNull);
		m_UserLastLockoutDate = dsDefault.Db.GetDateTime(UserSelect2, 9, ref m__UserLastLockoutDateIsNull);
		m_UserLastLoginDate = dsDefault.Db.GetDateTime(UserSelect2, 10, ref m__UserLastLoginDateIsNull);
		m_UserPasswordQuestion = dsDefault.Db.GetStringNE(UserSelect2, 11, ref m__UserPasswordQuestionIsNull);
		m_UserLastPasswordChangedDate = dsDefault.Db.GetDateTime(UserSelect2, 12, ref m__UserLastPasswordChangedDateIsNull);
		m_UserPassword = dsDefault.Db.GetBinary(UserSelect2, 13, ref m__UserPasswordIsNull);
		m_UserPasswordAnswer = dsDefault.Db.GetBinary(UserSelect2, 14, ref m__UserPasswordAnswerIsNull);
			rowUser = GetUsersByEmailSet.User.NewUserRow();

			// A column that came back NULL is stored as DBNull instead of the getter's value.
			rowUser["UserId"]	=	m__UserIdIsNull ? System.Convert.DBNull : (object)m_UserId ;
			rowUser["UserName"]	=	m__UserNameIsNull ? System.Convert.DBNull : (object)m_UserName ;
			rowUser["UserFullName"]	=	m__UserFullNameIsNull ? System.Convert.DBNull : (object)m_UserFullName ;
			rowUser["UserCanLogin"]	=	m__UserCanLoginIsNull ? System.Convert.DBNull : (object)m_UserCanLogin ;
			rowUser["UserPassword"]	=	m__UserPasswordIsNull ? System.Convert.DBNull : (object)m_UserPassword ;
			rowUser["UserComment"]	=	m__UserCommentIsNull ? System.Convert.DBNull : (object)m_UserComment ;
			rowUser["UserCreationDate"]	=	m__UserCreationDateIsNull ? System.Convert.DBNull : (object)m_UserCreationDate ;
			rowUser["UserEmail"]	=	m__UserEmailIsNull ? System.Convert.DBNull : (object)m_UserEmail ;
			rowUser["UserIsApproved"]	=	m__UserIsApprovedIsNull ? System.Convert.DBNull : (object)m_UserIsApproved ;
			rowUser["UserLastActivityDate"]	=	m__UserLastActivityDateIsNull ? System.Convert.DBNull : (object)m_UserLastActivityDate ;
			rowUser["UserLastLockoutDate"]	=	m__UserLastLockoutDateIsNull ? System.Convert.DBNull : (object)m_UserLastLockoutDate ;
			rowUser["UserLastLoginDate"]	=	m__UserLastLoginDateIsNull ? System.Convert.DBNull : (object)m_UserLastLoginDate ;
			rowUser["UserPasswordQuestion"]	=	m__UserPasswordQuestionIsNull ? System.Convert.DBNull : (object)m_UserPasswordQuestion ;
			rowUser["UserPasswordAnswer"]	=	m__UserPasswordAnswerIsNull ? System.Convert.DBNull : (object)m_UserPasswordAnswer ;
			rowUser["UserLastPasswordChangedDate"]	=	m__UserLastPasswordChangedDateIsNull ? System.Convert.DBNull : (object)m_UserLastPasswordChangedDate ;
			AddRowUser();
			localRecordsCount++;
			cmUserSelect2.HasMoreRows = UserSelect2.Read();
		}
		UserSelect2.Close();
		// The DataStore is disposed here and again by the caller's finally block.
		this.Cleanup();
		}

		protected void Cleanup()
		{
			dsDefault.Dispose();
		}

		private void AddRowUser()
		{

			GetUsersByEmailSet.User.AddUserRow(rowUser);
			// AcceptChanges marks the new row Unchanged, so the filled set carries no pending
			// inserts.
			rowUser.AcceptChanges();		
		}

		public string Filter {
			get {
				return filterCondition;
			}
			// Setting Filter only rebuilds filterString. It takes effect, and changes the cache
			// key, at the next query.
			set {
				filterCondition = value;
				filterString = QueryHelper.AddFilterString(filterCondition);
			}
		}

		#region Order Management
		/// <summary>
		/// Replaces Order with an empty list, which makes GetOrderString return an empty clause.
		/// </summary>
		private void Init_order_User()
		{

			this.Order = new System.Collections.ArrayList();
		}

		/// <summary>
		/// Returns the backtick-quoted column name, for example `UserEmail` for
		/// Attribute.UserEmail.
		/// </summary>
		public static string GetAttributeName(Attribute attribute)
		{
			return attributeNames[(int)attribute];
		}
		#endregion Order Management

		/// <summary>
		/// Resets the per-call fields to their defaults before a fill, including the byte arrays,
		/// which become empty rather than null.
		/// </summary>
		private void Initialize() 
		{
			resourceManager = Vallevan.Utils.ResourceManager.Instance;
			resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", Assembly.GetExecutingAssembly());
			AV8Userema = "";
			scmdbuf = "";
			m_WhereString = "";
			lV8Userema = "";
			m_RecordCount = 0;
			m__UserIdIsNull = false;
			m_UserId = 0;
			m__UserNameIsNull = false;
			m_UserName = "";
			m__UserFullNameIsNull = false;
			m_UserFullName = "";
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
			// A transaction the caller assigned is kept. Only when Transaction is null, or still
			// the one taken from the slot last time, is it replaced by the slot's current value,
			// which may itself be null.
			if (Transaction == null || Transaction == m_SlotTransaction)
				Transaction = m_SlotTransaction = (IDbTransaction)Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
		}
	}
}
