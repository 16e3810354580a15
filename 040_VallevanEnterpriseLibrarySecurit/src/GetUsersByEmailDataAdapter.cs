/*
 * Reads user rows whose email matches a LIKE pattern from an Oracle "User" table into a typed
 * UserDataSet, either all at once or one page at a time. Each fill that takes an email first asks
 * the library cache for a result keyed by method name, email and any page bounds. Only on a miss
 * does it reset state in Initialize, get a connection from the data store and build and run the
 * SQL in executePrivate, copying each row into the dataset before adding the result to the cache.
 * An optional extra filter and an ordered list of OrderAttribute entries are spliced into the SQL
 * text. Query text, column buffers and the target dataset are instance fields, so all calls on one
 * instance share them.
 */
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle {
using System;
using System.Data;
using System.Text;
using Vallevan.Data;
using Vallevan.Utils;
using Vallevan.Caching;
using System.Resources;
using System.Collections;
using System.Data.Common;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;
using Vallevan;

/// <summary>
/// Implements IDataAdapter as read-only: Update throws, and the mapping and schema-action
/// properties return fixed values.
/// </summary>
public class GetUsersByEmailDataAdapter : IDataAdapter, IGetUsersByEmailDataAdapter {

/// <summary>
/// Target dataset of the current fill; executePrivate appends rows to its User table.
/// </summary>
private UserDataSet                                 GetUsersByEmailSet;
/// <summary>
/// Transaction passed to the data store when a connection is obtained; it is either set by the
/// caller or taken from the thread slot in Initialize.
/// </summary>
private System.Data.IDbTransaction					daCurrentTransaction;
/// <summary>
/// Last transaction read from the thread's named data slot, kept so Initialize can tell a
/// slot-supplied transaction from one the caller set.
/// </summary>
private System.Data.IDbTransaction m_SlotTransaction;

private string                                            filterCondition;
/// <summary>
/// Derived from Filter by QueryHelper and placed directly before the email condition; while Filter
/// is unset it is null, which C# string concatenation treats as empty.
/// </summary>
private string                                            filterString;
private string                                            filterStringCond;
/// <summary>
/// ORDER BY text built from Order; every fill rebuilds it, so entries added after construction take
/// effect.
/// </summary>
private string                                            orderString;
private string                                            reverseOrderString;
private ArrayList                                         orderArray;

/// <summary>
/// Holds the single Useremail parameter whose Value remembers the last email, which the overloads
/// without an email argument reuse.
/// </summary>
private System.Data.Common.DbParameter[]                  fillDataParameters;


private UserDataSet.UserRow rowUser;

private int    m_RecordCount;
private int    m_UserId;
private string scmdbuf;
private string m_WhereString;
private string m_UserComment;
private string sWhereSep;
private string AV8Userema;
private System.DateTime m_UserCreationDate;
private System.DateTime m_UserLastActivityDate;
private System.DateTime m_UserLastLockoutDate;
private System.DateTime m_UserLastLoginDate;
private System.DateTime m_UserLastPasswordChangedDate;
/// <summary>
/// Null flags filled by reference while each column is read; a true flag puts DBNull into the row
/// instead of the buffered value.
/// </summary>
private bool m__UserCommentIsNull;
private bool m__UserIdIsNull;
private bool m__UserNameIsNull;
private bool m__UserFullNameIsNull;
private bool m__UserCanLoginIsNull;
private bool m_UserCanLogin;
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
/// <summary>
/// LIKE pattern actually bound to the command, derived from the email text.
/// </summary>
private string lV8Userema;
private string m_UserName;
private string m_UserFullName;
private string m_UserEmail;
private string m_UserPasswordQuestion;
private System.Byte[] m_UserPassword;
private System.Byte[] m_UserPasswordAnswer;

private DataStore                                         dsDefault;
private System.Resources.ResourceManager                  resourceManager;
private System.Resources.ResourceManager                  resourceManagerTables;
private ReadWriteConnection                               connDefault;
private ReadWriteCommand                                  cmUserSelect1;
private System.Data.IDataReader                           UserSelect1;
private ReadWriteCommand                                  cmUserSelect2;
private System.Data.IDataReader                           UserSelect2;

#region Constructor(s)
	/// <summary>
	/// Order starts empty, so both order strings are empty until entries are added and a fill
	/// recomputes them.
	/// </summary>
	public GetUsersByEmailDataAdapter() {
		dsDefault = new DataStore(new OracleHandler(), "System.Data.OracleClient", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
		Init_order_User();
 		orderString = GetOrderString(Order, true);
		reverseOrderString = GetOrderString(Order, false);
	}
#endregion Constructor(s)

#region IDataAdapter NL Readprovider
	public System.Data.IDbTransaction	Transaction {
		get { return daCurrentTransaction; }
		set { daCurrentTransaction = value; }
	}

	public ArrayList Order{
		get {	return orderArray; }
		set {	orderArray = value; }
	}
	
	/// <summary>
	/// Entries whose direction equals AscendingOrder are written plain, and the others get DESC.
	/// For [UserName ascending, UserId descending], true gives " ORDER BY  TM1.UserName,
	/// TM1.UserId DESC" and false gives " ORDER BY  TM1.UserName DESC,  TM1.UserId".
	/// </summary>
	public static string GetOrderString(ArrayList ListOrder, bool AscendingOrder) {
		string sOrder = String.Empty;
		string sComma = String.Empty;

		// Only a non-empty list gets the ORDER BY keyword; each later entry is prefixed with a
		// comma.
		if (ListOrder.Count > 0) sComma = " ORDER BY ";
		foreach (OrderAttribute atrOrder in ListOrder) { 
			if (atrOrder.OrderAttributeAscending == AscendingOrder)
				sOrder += sComma + " " + atrOrder.OrderAttributeString;
			else
				sOrder += sComma + " " + atrOrder.OrderAttributeString + " DESC";
			sComma = ", ";
		}
		return sOrder;
	}

	public MissingMappingAction MissingMappingAction{
		get { 
			return MissingMappingAction.Passthrough;
		}
		set {	/* read only */ }
	}

	public MissingSchemaAction MissingSchemaAction{
		get { 
			return MissingSchemaAction.Ignore;
		}
		set {	/* read only */ }
	}

	/// <summary>
	/// A new empty collection is returned on every read, so mappings added to it are not kept.
	/// </summary>
	public ITableMappingCollection TableMappings{
		get { 
			DataTableMappingCollection mappings = new DataTableMappingCollection();
			return mappings;
		}
	}

	/// <summary>
	/// Returns the tables already in the dataset without adding or changing any schema.
	/// </summary>
	public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType){
		DataTable[] tables = new DataTable[dataSet.Tables.Count];
		dataSet.Tables.CopyTo(tables, 0);
		return tables;
	}

	public virtual int Update(DataSet dataSet){
		throw new System.InvalidOperationException();
	}
#endregion IDataAdapter NL Readprovider

	/// <summary>
	/// Created once through the OracleClient provider factory and cached. The commands in
	/// executePrivate and GetInternalRecordCount add their own parameter, so this array only
	/// carries the email value between calls.
	/// </summary>
	public virtual IDataParameter[] GetFillParameters() {
		if (fillDataParameters == null) {
			DbProviderFactory providerFactory = DbProviderFactories.GetFactory("System.Data.OracleClient");
			System.Data.Common.DbParameter p1 = providerFactory.CreateParameter();
			p1.ParameterName = "Useremail";
			p1.DbType = System.Data.DbType.AnsiString;
			fillDataParameters = new System.Data.Common.DbParameter[] {
				p1};
		}
		return fillDataParameters;
	}

	/// <summary>
	/// The parameter array is created on the first call; every call stores the given address.
	/// </summary>
	private void SetFillParameters(String useremail) {
		if (fillDataParameters == null) {
			this.GetFillParameters();
		}
		fillDataParameters[0].Value = useremail;
	}

	public virtual int Fill(UserDataSet dataSet, String useremail){
		// On a cache hit no query runs. On a miss the query runs and the dataset is added under
		// the same key, so the Retrieve and Add arguments must stay identical.
		if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, 
			"Fill", 
			FillMethod.FillByKeyLike, 
			new string [] {"Useremail" }, 
			new object [] { useremail})) {
			// Initialize runs before the connection is taken because it may replace Transaction
			// with the one in the thread slot.
			Initialize();
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			GetUsersByEmailSet = dataSet; SetFillParameters(useremail);
			AV8Userema = useremail;
			orderString = GetOrderString(Order, true);
			reverseOrderString = GetOrderString(Order, false);
			try {
				// Start 0 with maxRows -1 selects the unpaged query and lets the read loop run to
				// the end.
				executePrivate(0, -1);
				EnterpriseLibrary.Instance.GetCache().Add(dataSet, 
					"Fill", 
					FillMethod.FillByKeyLike, 
					new string [] {"Useremail" }, 
					new object [] { useremail}, Configuration.Cache.PrettyOften);
			} finally {
				// Disposes the data store even when the query throws.
				Cleanup();
			}
		}
		return 0;
	}
	public virtual int FillPage(UserDataSet dataSet, String useremail, int startRow, int maxRows){
		// Page bounds are part of the cache key, so each page is cached separately.
		if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, 
			"FillPage", 
			FillMethod.FillByKeyLikePage, 
			new string [] {"Useremail" }, 
			new object [] { useremail}, startRow, maxRows)) {
			Initialize();
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			GetUsersByEmailSet = dataSet; SetFillParameters(useremail);
			AV8Userema = useremail;
			orderString = GetOrderString(Order, true);
			reverseOrderString = GetOrderString(Order, false);
			try {
				executePrivate(startRow, maxRows);
				EnterpriseLibrary.Instance.GetCache().Add(dataSet, 
					"FillPage", 
					FillMethod.FillByKeyLikePage, 
					new string [] {"Useremail" }, 
					new object [] { useremail}, startRow, maxRows, Configuration.Cache.PrettyOften);
			} finally {
				Cleanup();
			}
		}
		return 0;
	}

	/// <summary>
	/// Skips the cache and Initialize, so the count uses whatever Transaction already holds.
	/// </summary>
	public virtual int GetRecordCount(String useremail){
		try {
			SetFillParameters(useremail);
			return GetInternalRecordCount(useremail);
		} finally {
			Cleanup();
		}
	}

	private int GetInternalRecordCount(String useremail){
		connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
		// Same WHERE clause as executePrivate, so the count covers the rows an unpaged fill would
		// return; no ordering is added.
		m_WhereString = " WHERE " + filterString + "  TM1.UserEmail like :Useremail";
		scmdbuf = "SELECT COUNT(*) FROM \"User\" TM1" + m_WhereString + "  ";
		cmUserSelect1 = connDefault.GetCommand(scmdbuf, false);
		// A parameter is added only when the command has none, which avoids binding a second one
		// on a reused command.
		if (cmUserSelect1.IDbCommand.Parameters.Count == 0){
			cmUserSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("Useremail", DbType.AnsiString, 256));
		}
		// Trailing blanks are trimmed, then the text is padded to 256 characters with "%". For
		// example, "ann" becomes "ann" followed by 253 "%" characters.
		lV8Userema = StringUtil.PadRight(StringUtil.RTrim(useremail), 256, "%");
		cmUserSelect1.SetParameter(0, lV8Userema);
		cmUserSelect1.ErrorMask |= ErrorMask.ReservedConnection;
		UserSelect1 = cmUserSelect1.FetchData();
		// A DBNull count is read as 0.
		m_RecordCount = UserSelect1.IsDBNull(0)?0:UserSelect1.GetInt32( 0 );
		UserSelect1.Close();
		return m_RecordCount;
	}

	/// <summary>
	/// A typed dataset goes straight to the typed overload; any other DataSet is filled through a
	/// new UserDataSet, which is then merged into it.
	/// </summary>
	public virtual int Fill(DataSet dataSet) {
		GetUsersByEmailSet = dataSet as UserDataSet;
		if (GetUsersByEmailSet != null) {
			return this.Fill(GetUsersByEmailSet);
		}
		else {
			GetUsersByEmailSet = new UserDataSet();
			Fill(GetUsersByEmailSet);
			dataSet.Merge(GetUsersByEmailSet);
		}
		return 0;
	}

	public virtual int FillPage(DataSet dataSet, int startRow, int maxRows) {
		GetUsersByEmailSet = dataSet as UserDataSet;
		if (GetUsersByEmailSet != null) {
			return this.FillPage(GetUsersByEmailSet, startRow, maxRows);
		}
		else {
			GetUsersByEmailSet = new UserDataSet();
			FillPage(GetUsersByEmailSet, startRow, maxRows);
			dataSet.Merge(GetUsersByEmailSet);
		}
		return 0;
	}

	/// <summary>
	/// Reuses the email stored in the parameter array by an earlier call; if the array has never
	/// been created, it throws ArgumentException.
	/// </summary>
	public virtual int Fill(UserDataSet dataSet) {
		if (fillDataParameters != null) {
			this.Fill(dataSet, fillDataParameters[0].Value.ToString());
		} else {
			throw new System.ArgumentException();
		}
		return 0;
	}

	public virtual int FillPage(UserDataSet dataSet, int startRow, int maxRows) {
		if (fillDataParameters != null) {
			this.FillPage(dataSet, fillDataParameters[0].Value.ToString(), startRow, maxRows);
		} else {
			throw new System.ArgumentException();
		}
		return 0;
	}

	/// <summary>
	/// Builds one of three SELECT forms over the same fifteen columns, binds the email pattern, and
	/// copies each fetched row into GetUsersByEmailSet.
	/// </summary>
	private void executePrivate(int startRow, int maxRows){

		m_WhereString = " WHERE " + filterString + "  TM1.UserEmail like :Useremail";

		// A negative maxRows (Fill passes -1) gives the plain query; any non-negative value limits
		// the result through Oracle rownum.
		if (maxRows >= 0) {
			// The first page needs only an upper bound: with maxRows 10, rownum <= 10 keeps the
			// first ten ordered rows.
			if (startRow == 0) {
				scmdbuf = "SELECT * FROM ( SELECT TM1.UserComment, TM1.UserId, TM1.UserName, TM1.UserFullName, TM1.UserCanLogin, TM1.UserCreationDate, TM1.UserEmail, TM1.UserIsApproved, TM1.UserLastActivityDate, TM1.UserLastLockoutDate, TM1.UserLastLoginDate, TM1.UserPasswordQuestion, TM1.UserLastPasswordChangedDate, TM1.UserPassword, TM1.UserPasswordAnswer FROM \"User\" TM1" + m_WhereString + orderString + ") WHERE rownum <= " + (startRow + maxRows);
			}
			else {
				if ( m_WhereString.TrimEnd( ' ' ).CompareTo( "".TrimEnd( ' ' ) ) == 0	)
					sWhereSep = " WHERE ";
				else 
					sWhereSep = " AND ";

				// The inner query orders first, then rownum is aliased as rnum so the outer filter
				// can drop earlier rows. With startRow 20 and maxRows 10, rownum <= 30 and rnum >
				// 20 keep rows 21 to 30.
				scmdbuf = "SELECT * FROM ( SELECT a.*, rownum rnum FROM ( SELECT TM1.UserComment, TM1.UserId, TM1.UserName, TM1.UserFullName, TM1.UserCanLogin, TM1.UserCreationDate, TM1.UserEmail, TM1.UserIsApproved, TM1.UserLastActivityDate, TM1.UserLastLockoutDate, TM1.UserLastLoginDate, TM1.UserPasswordQuestion, TM1.UserLastPasswordChangedDate, TM1.UserPassword, TM1.UserPasswordAnswer FROM \"User\" TM1" + m_WhereString + orderString + ") a WHERE rownum <= " + (startRow + maxRows) + " ) WHERE rnum > " + startRow;
			}
		}
		else {
			scmdbuf = "SELECT TM1.UserComment, TM1.UserId, TM1.UserName, TM1.UserFullName, TM1.UserCanLogin, TM1.UserCreationDate, TM1.UserEmail, TM1.UserIsApproved, TM1.UserLastActivityDate, TM1.UserLastLockoutDate, TM1.UserLastLoginDate, TM1.UserPasswordQuestion, TM1.UserLastPasswordChangedDate, TM1.UserPassword, TM1.UserPasswordAnswer FROM \"User\" TM1" + m_WhereString + orderString + " ";
		}
		cmUserSelect2 = connDefault.GetCommand(scmdbuf, false);
		if (cmUserSelect2.IDbCommand.Parameters.Count == 0){
			cmUserSelect2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("Useremail", DbType.AnsiString, 256));
		}
		// Uses the email copied into AV8Userema by the calling fill, padded the same way as in
		// GetInternalRecordCount.
		lV8Userema = StringUtil.PadRight(StringUtil.RTrim(AV8Userema), 256, "%");
		cmUserSelect2.SetParameter(0, lV8Userema);
		cmUserSelect2.ErrorMask |= ErrorMask.ReservedConnection;
		UserSelect2 = cmUserSelect2.FetchData();
		int rowsProcessed = 0;
		// Each pass reads the current row and then advances with Read(). rowsProcessed never
		// equals -1, so an unpaged fill reads to the end, while a page also stops after maxRows
		// rows.
		while((cmUserSelect2.HasMoreRows) && rowsProcessed != maxRows) {
			// Ordinals 0 to 14 follow the column list of the SELECT above, not the Attribute enum
			// order, so changing the list means changing these reads.
			m_UserComment = dsDefault.Db.GetString( UserSelect2, 0 , ref m__UserCommentIsNull);
			m_UserId = dsDefault.Db.GetInt32( UserSelect2, 1 , ref m__UserIdIsNull);
			m_UserName = dsDefault.Db.GetString( UserSelect2, 2 , ref m__UserNameIsNull);
			m_UserFullName = dsDefault.Db.GetStringNE( UserSelect2, 3 , ref m__UserFullNameIsNull);
			m_UserCanLogin = dsDefault.Db.GetBoolean( UserSelect2, 4 , ref m__UserCanLoginIsNull);
			m_UserCreationDate = dsDefault.Db.GetDateTime( UserSelect2, 5 , ref m__UserCreationDateIsNull);
			m_UserEmail = dsDefault.Db.GetStringNE( UserSelect2, 6 , ref m__UserEmailIsNull);
			m_UserIsApproved = dsDefault.Db.GetBoolean( UserSelect2, 7 , ref m__UserIsApprovedIsNull);
			m_UserLastActivityDate = dsDefault.Db.GetDateTime( UserSelect2, 8 , ref m__UserLastActivityDateIsNull);
			m_UserLastLockoutDate = dsDefault.Db.GetDateTime( UserSelect2, 9 , ref m__UserLastLockoutDateIsNull);
			m_UserLastLoginDate = dsDefault.Db.GetDateTime( UserSelect2, 10 , ref m__UserLastLoginDateIsNull);
			m_UserPasswordQuestion = dsDefault.Db.GetStringNE( UserSelect2, 11 , ref m__UserPasswordQuestionIsNull);
			m_UserLastPasswordChangedDate = dsDefault.Db.GetDateTime( UserSelect2, 12 , ref m__UserLastPasswordChangedDateIsNull);
			m_UserPassword = dsDefault.Db.GetBinary( UserSelect2, 13 , ref m__UserPasswordIsNull);
			m_UserPasswordAnswer = dsDefault.Db.GetBinary( UserSelect2, 14 , ref m__UserPasswordAnswerIsNull);
			rowUser = GetUsersByEmailSet.User.NewUserRow();
			
			// Each column gets DBNull when its null flag is set, otherwise the buffered value.
			rowUser["UserId"] = (m__UserIdIsNull?(object)System.Convert.DBNull:(object)m_UserId);
			rowUser["UserName"] = (m__UserNameIsNull?(object)System.Convert.DBNull:(object)m_UserName);
			rowUser["UserFullName"] = (m__UserFullNameIsNull?(object)System.Convert.DBNull:(object)m_UserFullName);
			rowUser["UserCanLogin"] = (m__UserCanLoginIsNull?(object)System.Convert.DBNull:(object)m_UserCanLogin);
			rowUser["UserPassword"] = (m__UserPasswordIsNull?(object)System.Convert.DBNull:(object)m_UserPassword);
			rowUser["UserComment"] = (m__UserCommentIsNull?(object)System.Convert.DBNull:(object)m_UserComment);
			rowUser["UserCreationDate"] = (m__UserCreationDateIsNull?(object)System.Convert.DBNull:(object)m_UserCreationDate);
			rowUser["UserEmail"] = (m__UserEmailIsNull?(object)System.Convert.DBNull:(object)m_UserEmail);
			rowUser["UserIsApproved"] = (m__UserIsApprovedIsNull?(object)System.Convert.DBNull:(object)m_UserIsApproved);
			rowUser["UserLastActivityDate"] = (m__UserLastActivityDateIsNull?(object)System.Convert.DBNull:(object)m_UserLastActivityDate);
			rowUser["UserLastLockoutDate"] = (m__UserLastLockoutDateIsNull?(object)System.Convert.DBNull:(object)m_UserLastLockoutDate);
			rowUser["UserLastLoginDate"] = (m__UserLastLoginDateIsNull?(object)System.Convert.DBNull:(object)m_UserLastLoginDate);
			rowUser["UserPasswordQuestion"] = (m__UserPasswordQuestionIsNull?(object)System.Convert.DBNull:(object)m_UserPasswordQuestion);
			rowUser["UserPasswordAnswer"] = (m__UserPasswordAnswerIsNull?(object)System.Convert.DBNull:(object)m_UserPasswordAnswer);
			rowUser["UserLastPasswordChangedDate"] = (m__UserLastPasswordChangedDateIsNull?(object)System.Convert.DBNull:(object)m_UserLastPasswordChangedDate);
			AddRowUser();

			rowsProcessed++;
			cmUserSelect2.HasMoreRows = UserSelect2.Read();
		}
		UserSelect2.Close();
		// The data store is disposed here as well as in the caller's finally block.
		Cleanup();
	}
	protected void Cleanup() {
		dsDefault.Dispose();
	}

	private void AddRowUser() {
		GetUsersByEmailSet.User.AddUserRow(rowUser);
		// AcceptChanges marks the new row unchanged, so loaded rows are not reported as pending
		// inserts.
		rowUser.AcceptChanges();
	}

	public string Filter {
		get { return filterCondition; }
		set {
			filterCondition = value;
			// The derived text is placed directly before "TM1.UserEmail like" in both queries, so
			// whatever QueryHelper returns must join onto that condition.
			filterString = QueryHelper.AddFilterString(filterCondition);
		}
	}
	private void Init_order_User() {
		Order = new ArrayList();
	}

	public static string GetAttributeName(Attribute attribute) {
		// Indexes attributeNames by the enum's integer value.
		return attributeNames[(int)attribute];
	}
	/// <summary>
	/// Entries must stay in the order of Attribute values 0 to 14, since GetAttributeName and
	/// OrderAttribute both index by that value.
	/// </summary>
	private static readonly string[] attributeNames = {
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
	/// One ORDER BY entry; the column text is looked up once, when the entry is constructed.
	/// </summary>
	public class OrderAttribute {
		public Attribute				OrderAttributeName;
		public bool 					OrderAttributeAscending;
		public string	 				OrderAttributeString;

		public OrderAttribute(Attribute orderAttributeName, bool orderAttributeAscending) {
			OrderAttributeName = orderAttributeName;
			OrderAttributeAscending = orderAttributeAscending;
			OrderAttributeString = attributeNames[(int)OrderAttributeName];
		}
		/// <summary>
		/// Defaults to ascending.
		/// </summary>
		public OrderAttribute(Attribute orderAttributeName) {
			OrderAttributeName = orderAttributeName;
			OrderAttributeAscending = true;
			OrderAttributeString = attributeNames[(int)OrderAttributeName];
		}
	}

	public enum Attribute : int {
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
UserLastPasswordChangedDate = 14
	}
	/// <summary>
	/// Resets every query buffer and null flag so nothing carries over from an earlier fill.
	/// </summary>
	private void Initialize() {
		resourceManager				= Vallevan.Utils.ResourceManager.Instance;
		resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", System.Reflection.Assembly.GetExecutingAssembly());
		AV8Userema = "";
		scmdbuf = "";
		m_WhereString = "";
		lV8Userema = "";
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
		m_UserCreationDate = System.DateTime.MinValue;
		m__UserEmailIsNull = false;
		m_UserEmail = "";
		m__UserIsApprovedIsNull = false;
		m_UserIsApproved = false;
		m__UserLastActivityDateIsNull = false;
		m_UserLastActivityDate = System.DateTime.MinValue;
		m__UserLastLockoutDateIsNull = false;
		m_UserLastLockoutDate = System.DateTime.MinValue;
		m__UserLastLoginDateIsNull = false;
		m_UserLastLoginDate = System.DateTime.MinValue;
		m__UserPasswordQuestionIsNull = false;
		m_UserPasswordQuestion = "";
		m__UserLastPasswordChangedDateIsNull = false;
		m_UserLastPasswordChangedDate = System.DateTime.MinValue;
		m__UserPasswordIsNull = false;
		m_UserPassword = new byte[1];
		m__UserPasswordAnswerIsNull = false;
		m_UserPasswordAnswer = new byte[1];
		// A transaction set explicitly by the caller is kept. If none is set, or the current one
		// came from the slot, the slot is read again, so a transaction stored there after the last
		// fill is picked up, and null is taken if the slot is now empty.
		if (Transaction == null || Transaction == m_SlotTransaction) {
			Transaction = m_SlotTransaction = (System.Data.IDbTransaction)System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
		}
	}
}
}
