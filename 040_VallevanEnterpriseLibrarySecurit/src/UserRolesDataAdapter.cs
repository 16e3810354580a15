/*
 * Loads users and their role memberships from an Oracle database into a typed UserRolesDataSet,
 * and writes changes to those rows back. On a cache miss, each Fill method resets per-call state,
 * opens a connection on the current transaction and runs a Scan method. The Scan method builds a
 * user query, optionally paged with rownum, and copies each row into the User table. It then runs
 * a matching RoleUser/Role join over the same users to load their role rows. Update walks the
 * changed User rows inside one database transaction and runs a locking concurrency check and
 * password hashing before each write. The role rows of that user are handled along with it, and on
 * failure everything is rolled back and plaintext passwords are put back. Per-call state lives in
 * instance fields (current rows, modes, readers, SQL text), so one instance serves one call at a
 * time.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.PolicyInjection;
using Vallevan.Caching;
using Vallevan.Data;
using Vallevan.Utils;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;
using System.Runtime.Serialization;
using System.Data.Common;
using System.Globalization;
using System.Reflection;
using System.Threading;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle
{
/// <summary>
/// Serves both the generic IDataAdapter contract and the typed user-roles adapter contract; the
/// generic Fill and Update overloads forward to the typed ones.
/// </summary>
public class UserRolesDataAdapter : IDataAdapter, Vallevan.EnterpriseLibrary.Security.Database.DataSets.IUserRolesDataAdapter
{
	/// <summary>
	/// The dataset the current call fills or saves; each public entry point sets it before any
	/// Load, Scan or Process helper writes into it.
	/// </summary>
	private UserRolesDataSet UserRolesSet;
	/// <summary>
	/// Transaction handed to GetReadWriteConnection on every call; Initialize replaces it from the
	/// thread data slot when it is null or still holds the slot's last value.
	/// </summary>
	private IDbTransaction daCurrentTransaction;
	/// <summary>
	/// Last transaction taken from the named thread slot, kept so Initialize can tell a
	/// slot-supplied transaction (refreshed each call) from one a caller set explicitly (kept).
	/// </summary>
	private IDbTransaction m_SlotTransaction;
	#region Generated Declarations

		/// <summary>
		/// Cursor row for RoleUser work: scans copy reader columns into it, and the insert, delete
		/// and concurrency helpers read its UserId and RoleId.
		/// </summary>
		private UserRolesDataSet.RoleUserRow rowRoleUser;
		/// <summary>
		/// Cursor row for User work: a Fill first puts only the search key in it for the Scan
		/// parameter, then it receives the first loaded row; during Update it is the row being
		/// written.
		/// </summary>
		private UserRolesDataSet.UserRow rowUser;
		/// <summary>
		/// Created by GetFillParameters; when the caller puts a value in its first entry,
		/// Fill(UserRolesDataSet) loads just that user id.
		/// </summary>
		private System.Data.Common.DbParameter[] fillDataParameters;
		/// <summary>
		/// UserUpdating (and RoleUserUpdating) fire from the AfterConfirm helpers before a row's
		/// statement runs; the Updated events fire after the statement, each carrying the row and
		/// statement type.
		/// </summary>
		public event RoleUserUpdateEventHandler RoleUserUpdated;
		public event RoleUserUpdateEventHandler RoleUserUpdating;
		public event UserUpdateEventHandler UserUpdated;
		public event UserUpdateEventHandler UserUpdating;
		/// <summary>
		/// 1 while the user reader sits on a row, 0 when exhausted; LoadDataUser sets it back to 1
		/// after loading at least one row so callers can test whether anything was found.
		/// </summary>
		private short RcdFound7;
		/// <summary>
		/// Same flag for the role reader; the role load loops run while it is non-zero.
		/// </summary>
		private short RcdFound6;
		private short IsModified;
		/// <summary>
		/// Result of the last COUNT(*) query, returned by the GetInternalRecordCount methods.
		/// </summary>
		private int recordCount;
		/// <summary>
		/// SQL text assembled by the Scan methods and SubLvlScanStartRoleuser before it is turned
		/// into a command.
		/// </summary>
		private string scmdbuf;
		/// <summary>
		/// Subquery or table name that the role query joins on, so the roles loaded belong to
		/// exactly the users the user query returned.
		/// </summary>
		private string m_SubSelTopString6;
		private string m_WhereStringSub;
		/// <summary>
		/// Where clause of the current user scan; SubLvlScanStartRoleuser reuses it so the role
		/// query filters on the same user condition.
		/// </summary>
		private string m_WhereString;
		/// <summary>
		/// True when the User row being saved was deleted; Update then calls Delete instead of
		/// UpdateUser.
		/// </summary>
		private bool _Gxremove;
		/// <summary>
		/// True when the RoleUser row being saved was deleted; ProcessNestedLevelRoleuser then
		/// calls DeleteRoleuser.
		/// </summary>
		private bool _Gxremove41;
		/// <summary>
		/// Carries a mismatch found in one comparison group of CheckOptimisticConcurrencyUser into
		/// the next, so the final test throws if any column differed.
		/// </summary>
		private bool _Condition;
		/// <summary>
		/// Password as last stored (original row value or value read by GetByPrimaryKey);
		/// BeforeUpdateUser hashes only when the row's password differs from it. A one-byte array
		/// stands in for no stored value.
		/// </summary>
		private byte[] m__UserPasswordPrevious;
		/// <summary>
		/// Each row whose password was replaced by a hash during this Update, paired with its
		/// plaintext; the catch block in Update writes these back so a failed save leaves the rows
		/// holding the caller's values.
		/// </summary>
		private List<KeyValuePair<UserRolesDataSet.UserRow, byte[]>> m__UserPasswordsBeforeHash = new List<KeyValuePair<UserRolesDataSet.UserRow, byte[]>>();
	#endregion

		/// <summary>
		/// Data store rebuilt by InitializeMembers at the start of each call and disposed by
		/// Cleanup at its end.
		/// </summary>
		Vallevan.Data.DataStore dsDefault;
		/// <summary>
		/// Message strings for the exceptions, looked up by key; resourceManagerTables supplies the
		/// table display names inserted into those messages.
		/// </summary>
		private System.Resources.ResourceManager resourceManager;
		private System.Resources.ResourceManager resourceManagerTables;
		/// <summary>
		/// Connection for the current call, obtained from dsDefault for daCurrentTransaction.
		/// </summary>
		Vallevan.Data.ReadWriteConnection connDefault;
		/// <summary>
		/// Commands and readers 1 to 3 serve the COUNT(*) queries by name, by email and over all
		/// users; each reader is closed right after its single value is read.
		/// </summary>
		Vallevan.Data.ReadWriteCommand cmUserSelect1;
		IDataReader UserSelect1;
		Vallevan.Data.ReadWriteCommand cmUserSelect2;
		IDataReader UserSelect2;
		Vallevan.Data.ReadWriteCommand cmUserSelect3;
		IDataReader UserSelect3;
		/// <summary>
		/// Role reader shared by the scan helpers: ScanLoadRoleuser reads from it and
		/// ScanNextRoleuser advances it until HasMoreRows is false.
		/// </summary>
		Vallevan.Data.ReadWriteCommand cmRoleUserSelect2;
		IDataReader RoleUserSelect2;
		/// <summary>
		/// Main user reader: the Scan methods execute it, ScanLoadUser copies its current row and
		/// ScanNextUser advances it.
		/// </summary>
		Vallevan.Data.ReadWriteCommand cmUserSelect7;
		IDataReader UserSelect7;
		/// <summary>
		/// Statement kind for the current row: taken from RowState in ReadRowUser/ReadRowRoleuser,
		/// forced to Select during scans, tested by the concurrency checks (skipped on Insert) and
		/// by the role-name casing.
		/// </summary>
		private StatementType Gx_mode;
		/// <summary>
		/// Saved copies of Gx_mode, restored after nested processing has overwritten it.
		/// </summary>
		private StatementType sMode6;
		private StatementType sMode7;
		private ReadWriteCommand m_Command;
		/// <summary>
		/// Column list for the user queries; its order fixes the reader ordinals ScanLoadUser uses
		/// (0 UserComment, 1 UserId through 13 UserPassword, 14 UserPasswordAnswer), so reordering
		/// it breaks loading. It is placed right after SELECT so the optimizer hint sits in the
		/// right position.
		/// </summary>
		private readonly string m_SelectString7 = "/*+ FIRST_ROWS(1) */ TM1.UserComment, TM1.UserId, TM1.UserFullName, TM1.UserName, TM1.UserCanLogin, TM1.UserCreationDate, TM1.UserEmail, TM1.UserIsApproved, TM1.UserLastActivityDate, TM1.UserLastLockoutDate, TM1.UserLastLoginDate, TM1.UserPasswordQuestion, TM1.UserLastPasswordChangedDate, TM1.UserPassword, TM1.UserPasswordAnswer";
		#region Generated Constructor

		/// <summary>
		/// Builds nothing; resources, state and the data store are created by InitializeMembers
		/// when each operation starts.
		/// </summary>
		public UserRolesDataAdapter()
		{
		}
		/// <summary>
		/// Runs Initialize before building the data store so the transaction from the thread slot
		/// is already resolved; the fresh dataset is replaced by the caller's dataset right after
		/// in every caller.
		/// </summary>
		private void InitializeMembers()
		{

			UserRolesSet = new Vallevan.EnterpriseLibrary.Security.Database.DataSets.UserRolesDataSet();
			Initialize();
				// The store gets the Oracle handler, the OracleClient provider name, the
				// configured connection string and the name of the thread slot that holds the
				// ambient transaction.
				dsDefault = new Vallevan.Data.DataStore(new Vallevan.Data.OracleHandler(), "System.Data.OracleClient", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
		}
		#endregion

		/// <summary>
		/// Caller-supplied transaction; left null, each call picks up whatever the named thread
		/// slot holds.
		/// </summary>
		public IDbTransaction Transaction
		{
			get {return daCurrentTransaction;}
			set {daCurrentTransaction = value;}
		}
		/// <summary>
		/// Fixed to Passthrough and MissingSchemaAction to Ignore; their setters discard the value.
		/// </summary>
		public MissingMappingAction MissingMappingAction
		{
			get { return MissingMappingAction.Passthrough; }
			set { }
		}
		public MissingSchemaAction MissingSchemaAction
		{
			get {  return MissingSchemaAction.Ignore; }
			set { }
		}
		/// <summary>
		/// Returns a new, empty collection on every read, so mappings added to it have no effect on
		/// later calls.
		/// </summary>
		public ITableMappingCollection TableMappings
		{
			get
			{
				System.Data.Common.DataTableMappingCollection tableMappings = new System.Data.Common.DataTableMappingCollection();

				return tableMappings;
			}
		}

		/// <summary>
		/// Runs no query: copies the dataset's existing tables, in order, into an array; schemaType
		/// is not read.
		/// </summary>
		public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
		{
			DataTable[] dataTables = new DataTable[dataSet.Tables.Count];
			dataSet.Tables.CopyTo(dataTables, 0);
			return dataTables;
		}

		/// <summary>
		/// Reads the UserId column of the record and loads that user; a DBNull UserId makes
		/// Convert.ToInt32 throw.
		/// </summary>
		public virtual int Fill(UserRolesDataSet dataSet, IDataRecord dataRecord)
		{
			return Fill(dataSet, Convert.ToInt32(dataRecord["UserId"]));
		}

		public virtual int Fill(UserRolesDataSet dataSet, DataRow dataRecord)
		{
			return Fill(dataSet, Convert.ToInt32(dataRecord["UserId"]));
		}

		/// <summary>
		/// Always returns 0; the only signal of a missing user is the UserNotFoundException, built
		/// from the "inex" message with the User table name.
		/// </summary>
		public virtual int Fill(UserRolesDataSet dataSet, int userId)
		{
			if (! FillByUserId(dataSet, userId))
			{
				throw new UserNotFoundException(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("inex"), resourceManagerTables.GetString("User")));
			}
			return 0;
		}

		/// <summary>
		/// With a fill parameter value present it loads that one user and skips the cache entry for
		/// the full load; e.g. a Value of 42 becomes "42" and then 42, and a non-numeric value
		/// makes int.Parse throw.
		/// </summary>
		public virtual int Fill(UserRolesDataSet dataSet)
		{
			if (fillDataParameters != null && fillDataParameters[0].Value != null)
			{
				Fill(dataSet, int.Parse(this.fillDataParameters[0].Value.ToString()));
				return 0;
			}
			

			// The cache key is the method name with FillMethod.Normal and no key columns; on a hit
			// the database is not touched.
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "Fill", FillMethod.Normal, new string[0], new object[0]))
			{
				try
				{

					InitializeMembers();
					connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
					this.UserRolesSet = (UserRolesDataSet)dataSet;
					// maxRows -1 selects the unpaged query, and LoadDataUser's row count never
					// equals -1, so every user is loaded.
					LoadChildUser(0, -1);
					// Rows added during loading are in the Added state; accepting them makes them
					// Unchanged so a later Update does not insert them again.
					dataSet.AcceptChanges();
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "Fill", FillMethod.Normal, new string[0], new object[0], Configuration.Cache.PrettyOften);
				}
				finally {
					Cleanup();
				}
			}
			return 0;
		}


		/// <summary>
		/// Returns true on a cache hit or when a row was found, false only when the query found
		/// nothing; a not-found result is not cached, so the next call queries again.
		/// </summary>
		public virtual bool FillByUserId(UserRolesDataSet dataSet, int userId)
        {            
            if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillByUserId", FillMethod.WithWhere, new string[] { "UserId" }, new object[] { userId }))
			{
				InitializeMembers();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				this.UserRolesSet = (UserRolesDataSet)dataSet;
				// Detached row used only to carry the UserId into ScanByUserId's parameter; when a
				// user is found, this same row is filled and added as the first loaded row.
				rowUser = UserRolesSet.User.NewUserRow();
				rowUser.UserId = userId;
				try {

					LoadByUserId(0, -1);
					dataSet.AcceptChanges();
					if (RcdFound7 != 0)
						EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillByUserId", FillMethod.WithWhere, new string[] { "UserId" }, new object[] { userId }, Configuration.Cache.PrettyOften);
				}
				finally {
					Cleanup();
				}
				// Reached only on a cache miss; a cache hit falls through to return true.
				if (RcdFound7 == 0) 
				{
					return false;
				}
			}
			return true;

		}

		/// <summary>
		/// Unlike FillByUserId, caches the result even when no row matched and returns 0 either
		/// way, so callers check the User table for rows.
		/// </summary>
		public virtual int FillByUserName(UserRolesDataSet dataSet, string userName)
        {              
            if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillByUserName", FillMethod.Unique, new string[] { "UserName" }, new object[] { userName }))
			{
				InitializeMembers();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				this.UserRolesSet = (UserRolesDataSet)dataSet;
				rowUser = UserRolesSet.User.NewUserRow();
				rowUser.UserName = userName;
				try {

					LoadByUserName(0, -1);
					dataSet.AcceptChanges();
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillByUserName", FillMethod.Unique, new string[] { "UserName" }, new object[] { userName }, Configuration.Cache.PrettyOften);
				}
				finally {
					Cleanup();
				}
			}
			return 0;
		}

		/// <summary>
		/// The paging arguments are part of the cache key, so each page of a given name is cached
		/// separately.
		/// </summary>
		public virtual int FillPageByUserName(UserRolesDataSet dataSet, string userName, int startRow, int maxRows)
        {              
            if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPageByUserName", FillMethod.PageWithWhere, new string[] { "UserName" }, new object[] { userName }, startRow, maxRows))
			{
				InitializeMembers();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				this.UserRolesSet = (UserRolesDataSet)dataSet;
				rowUser = UserRolesSet.User.NewUserRow();
				rowUser.UserName = userName;
				try {

					LoadByUserName(startRow, maxRows);
					dataSet.AcceptChanges();
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPageByUserName", FillMethod.PageWithWhere, new string[] { "UserName" }, new object[] { userName }, startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally {
					Cleanup();
				}
			}
			return 0;
		}

		/// <summary>
		/// Always queries the database (no cache); InitializeMembers provides the store and Cleanup
		/// disposes it even when the query throws.
		/// </summary>
		public virtual int GetRecordCountByUserName(string userName)
		{
			try {
				InitializeMembers();
				return GetInternalRecordCountByUserName(userName);
			}
			finally {
				Cleanup();
			}
		}

		int GetInternalRecordCountByUserName(string userName)
		{

																								connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			// "User" is quoted because USER is reserved in Oracle; the quoted name is also
			// case-sensitive.
			cmUserSelect1 = connDefault.GetCommand(@"SELECT COUNT(*) FROM ""User"" WHERE UserName = :UserName ", false);
			// The parameter is added only when the command has none, so a command returned with
			// its parameter list already built does not get a duplicate.
			if (cmUserSelect1.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserName", System.Data.DbType.AnsiString, 255));
			}
			cmUserSelect1.SetParameter(0, userName);
			UserSelect1 = cmUserSelect1.FetchData();
			// COUNT(*) always returns one row; a NULL there would be read as 0.
			recordCount =(UserSelect1.IsDBNull(0)?0:UserSelect1.GetInt32(0));
			UserSelect1.Close();
			return recordCount;
		}

		/// <summary>
		/// Same flow as FillByUserName but keyed on the email column; note the email parameter is
		/// set with SetParameterString rather than SetParameter.
		/// </summary>
		public virtual int FillByUserEmail(UserRolesDataSet dataSet, string userEmail)
        {              
            if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillByUserEmail", FillMethod.Unique, new string[] { "UserEmail" }, new object[] { userEmail }))
			{
				InitializeMembers();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				this.UserRolesSet = (UserRolesDataSet)dataSet;
				rowUser = UserRolesSet.User.NewUserRow();
				rowUser.UserEmail = userEmail;
				try {

					LoadByUserEmail(0, -1);
					dataSet.AcceptChanges();
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillByUserEmail", FillMethod.Unique, new string[] { "UserEmail" }, new object[] { userEmail }, Configuration.Cache.PrettyOften);
				}
				finally {
					Cleanup();
				}
			}
			return 0;
		}

		public virtual int FillPageByUserEmail(UserRolesDataSet dataSet, string userEmail, int startRow, int maxRows)
        {              
            if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPageByUserEmail", FillMethod.PageWithWhere, new string[] { "UserEmail" }, new object[] { userEmail }, startRow, maxRows))
			{
				InitializeMembers();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				this.UserRolesSet = (UserRolesDataSet)dataSet;
				rowUser = UserRolesSet.User.NewUserRow();
				rowUser.UserEmail = userEmail;
				try {

					LoadByUserEmail(startRow, maxRows);
					dataSet.AcceptChanges();
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPageByUserEmail", FillMethod.PageWithWhere, new string[] { "UserEmail" }, new object[] { userEmail }, startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally {
					Cleanup();
				}
			}
			return 0;
		}

		public virtual int GetRecordCountByUserEmail(string userEmail)
		{
			try {
				InitializeMembers();
				return GetInternalRecordCountByUserEmail(userEmail);
			}
			finally {
				Cleanup();
			}
		}

		int GetInternalRecordCountByUserEmail(string userEmail)
		{

																								connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmUserSelect2 = connDefault.GetCommand(@"SELECT COUNT(*) FROM ""User"" WHERE UserEmail = :UserEmail ", false);
			if (cmUserSelect2.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserEmail", System.Data.DbType.AnsiString, 256));
			}
			cmUserSelect2.SetParameterString(0, userEmail);
			UserSelect2 = cmUserSelect2.FetchData();
			recordCount =(UserSelect2.IsDBNull(0)?0:UserSelect2.GetInt32(0));
			UserSelect2.Close();
			return recordCount;
		}

		/// <summary>
		/// A typed set is filled directly; any other DataSet gets a freshly filled typed set merged
		/// into it, and 0 is returned in both cases.
		/// </summary>
		public virtual int Fill(System.Data.DataSet dataSet)
		{
            UserRolesSet = dataSet as UserRolesDataSet;
			if (UserRolesSet != null)
			{
				return Fill(UserRolesSet);
			}
			else
			{
				UserRolesSet = new UserRolesDataSet();
				Fill(UserRolesSet);
				dataSet.Merge(UserRolesSet);
				return 0;
			}
		}

		/// <summary>
		/// Loads one page of all users plus their roles; e.g. startRow 20 and maxRows 10 load users
		/// 21 to 30 in UserId order.
		/// </summary>
		public virtual int FillPage(UserRolesDataSet dataSet, int startRow, int maxRows)
		{
            if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPage", FillMethod.Page, new string[0], new object[0], startRow, maxRows))
			{
				InitializeMembers();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				this.UserRolesSet = dataSet;
				try { 
				LoadChildUser(startRow, maxRows);
				dataSet.AcceptChanges();
				EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPage", FillMethod.Page, new string[0], new object[0], startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally {
					Cleanup();
				}
			}
			return 0;
		}

		public virtual int GetRecordCount()
		{
			try {
				InitializeMembers();
				return GetInternalRecordCount();
			}
			finally {
				Cleanup();
			}
		}

		/// <summary>
		/// Counts every user, with no parameters.
		/// </summary>
		int GetInternalRecordCount()
		{
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmUserSelect3 = connDefault.GetCommand(@"SELECT COUNT(*) FROM ""User"" ", false);
			UserSelect3 = cmUserSelect3.FetchData();
			recordCount =(UserSelect3.IsDBNull(0)?0:UserSelect3.GetInt32(0));
			UserSelect3.Close();
			return recordCount;
		}

		/// <summary>
		/// Creates the single Int32 "UserId" parameter through the OracleClient provider factory on
		/// first call and returns the same array afterwards, so a value the caller sets on it
		/// persists and is read by Fill(UserRolesDataSet).
		/// </summary>
		public virtual IDataParameter[] GetFillParameters()
		{
			if (this.fillDataParameters == null)
			{
				DbProviderFactory factory = DbProviderFactories.GetFactory("System.Data.OracleClient");
				DbParameter dataParameter = factory.CreateParameter();
				dataParameter.ParameterName = "UserId";
				dataParameter.DbType = DbType.Int32;
				this.fillDataParameters =
				new System.Data.Common.DbParameter[] { dataParameter };
				return this.fillDataParameters;
			}

			return this.fillDataParameters;
		}


		/// <summary>
		/// Only User rows are iterated; RoleUser rows are written from inside the insert, update or
		/// delete of the User row they belong to. Commit, cache update and AcceptChanges happen
		/// only after every row succeeds.
		/// </summary>
		public virtual int Update(System.Data.DataSet dataSet)
		{
			InitializeMembers();
			UserRolesSet = dataSet as UserRolesDataSet;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			if (UserRolesSet != null)
			{
				try {
					// All statements of this save share one transaction, so any exception below
					// undoes the whole batch.
					connDefault.BeginTransaction();
					// Starts the password restore list empty so the catch block only restores rows
					// hashed during this call.
					m__UserPasswordsBeforeHash.Clear();
					foreach (UserRolesDataSet.UserRow row in UserRolesSet.User)
					{
						rowUser = row;
						// Rows reported as unchanged are skipped entirely, together with their
						// role rows.
						if (Vallevan.Data.Helpers.IsRowChanged(rowUser)) 
						{
							// Must run before branching: it sets Gx_mode, captures the original
							// values the concurrency check compares, and sets _Gxremove, swapping
							// a deleted row for a readable clone.
							ReadRowUser();
							if (rowUser.RowState == DataRowState.Added) {
								InsertUser();
							}
							else 
							{
								if (_Gxremove) {
									Delete();
								}
								else {
									UpdateUser();
								}
							}
						}
					}
					// The cache is updated only after a successful commit, so a failed save never
					// puts uncommitted data into the cache.
					connDefault.Commit();
					EnterpriseLibrary.Instance.GetCache().Update(UserRolesSet, Configuration.Cache.PrettyOften);
					dataSet.AcceptChanges();
				}
				catch (Exception)
				{
					// Undo the database work, then write each plaintext password back over its
					// hash so the dataset again holds what the caller supplied, then rethrow the
					// original exception.
					connDefault.Rollback();
					foreach (KeyValuePair<UserRolesDataSet.UserRow, byte[]> entry in m__UserPasswordsBeforeHash)
						entry.Key.UserPassword = entry.Value;
					m__UserPasswordsBeforeHash.Clear();
					throw;
				}
				finally {
					Cleanup();
				}
			}
			else 
			{
				// Anything other than a typed UserRolesDataSet is rejected with the "nulldset"
				// message.
				throw new System.ArgumentException(resourceManager.GetString("nulldset"));
			}
			return 0;
		}

		/// <summary>
		/// Applies load-time adjustments and appends the row; during loads Gx_mode is Select, so
		/// the role name is kept as read.
		/// </summary>
		void LoadRowRoleuser()
		{
			OnLoadActionsRoleuser();
			AddRowRoleuser();
		}

		/// <summary>
		/// A deleted row's current values cannot be read, so it is replaced by a clone of its
		/// original values for the key lookups and events that follow.
		/// </summary>
		void ReadRowRoleuser()
		{
			Gx_mode = Vallevan.Utils.Mode.FromRowState(rowRoleUser.RowState);

			_Gxremove41 = rowRoleUser.RowState == DataRowState.Deleted;
			if (_Gxremove41)
			{
				rowRoleUser = (UserRolesDataSet.RoleUserRow)Vallevan.Utils.DataSetUtil.CloneOriginalDataRow(rowRoleUser);;
			}
		}

		/// <summary>
		/// Sentence-cases a non-null RoleName only when the row is being inserted or updated.
		/// </summary>
		void OnLoadActionsRoleuser()
		{
			if (!rowRoleUser.IsRoleNameNull())
			{
				if (Gx_mode == StatementType.Insert  ||  Gx_mode == StatementType.Update)
				{
					rowRoleUser.RoleName = Vallevan.Utils.StringUtil.ToSentenceCase(rowRoleUser.RoleName);
				}
			}
		}

		/// <summary>
		/// For inserts and updates the role name decides the key: it is recased, looked up in Role,
		/// and the RoleId found overwrites the row's RoleId. A null name is set to empty text and
		/// no lookup runs.
		/// </summary>
		void CheckExtendedTableRoleuser()
		{
			if (!rowRoleUser.IsRoleNameNull())
			{
				if (Gx_mode == StatementType.Insert  ||  Gx_mode == StatementType.Update)
				{
					rowRoleUser.RoleName = Vallevan.Utils.StringUtil.ToSentenceCase(rowRoleUser.RoleName);
				}
			}
			// The lookup uses the recased name, so the Role row must match that exact text.
			if (!rowRoleUser.IsRoleNameNull())
			{
				IDataReader dataReader;
                Vallevan.Data.ReadWriteCommand cmdRole2 = connDefault.GetCommand(
                @"SELECT RoleId FROM Role WHERE RoleName = :RoleName ", false);
                if (cmdRole2.IDbCommand.Parameters.Count == 0)
                {
                    cmdRole2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleName", System.Data.DbType.AnsiString, 255));
                }
                cmdRole2.SetParameter(0, rowRoleUser["RoleName"]);
	            dataReader = cmdRole2.FetchData();
	            if (!cmdRole2.HasMoreRows) 
	            {
		            dataReader.Close();
		            throw new RoleForeignKeyNotFoundException(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("inex"), resourceManagerTables.GetString("Role")));
	            }
	            // RoleId is taken from the database, so a RoleId set on the row by the caller is
	            // replaced by the id of the named role.
	            rowRoleUser["RoleId"] = dsDefault.Db.GetInt32(dataReader, 0);
                dataReader.Close();
            }
            else
            {
                rowRoleUser.RoleName = "";
            }
		}

		/// <summary>
		/// Skipped for inserts. Locks the existing pair with FOR UPDATE NOWAIT: a lock held
		/// elsewhere raises the locked exception, and a missing row raises the changed exception.
		/// The row holds only keys, so existence is the whole check.
		/// </summary>
		void CheckOptimisticConcurrencyRoleuser()
		{
			if (Gx_mode != StatementType.Insert)
			{
				IDataReader dataReader;
				ReadWriteCommand checkCmd = connDefault.GetCommand(
				@"SELECT UserId, RoleId FROM RoleUser WHERE RoleId = :RoleId AND UserId = :UserId  FOR UPDATE OF UserId NOWAIT", false);
				if (checkCmd.IDbCommand.Parameters.Count == 0)
				{
					checkCmd.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId", System.Data.DbType.Int32));
					checkCmd.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserId", System.Data.DbType.Int32));
				}
				checkCmd.SetParameter(0, rowRoleUser["RoleId"]);
				checkCmd.SetParameter(1, rowRoleUser["UserId"]);
				dataReader = checkCmd.FetchData();
				if (checkCmd.Locked) 
				{
					dataReader.Close();
					throw new RoleUserDataLockedException(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("lock"), resourceManagerTables.GetString("RoleUser")));
				} 
				else if (!checkCmd.HasMoreRows) 
				{
					dataReader.Close();
					throw new RoleUserDataChangedException(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("waschg"), resourceManagerTables.GetString("RoleUser")));
				}
                dataReader.Close();
			}
		}

		/// <summary>
		/// Order: concurrency check (no-op for inserts), RoleId resolution, Updating event, INSERT,
		/// Updated event; handlers of the Updating event see the resolved RoleId.
		/// </summary>
		void InsertRoleuser()
		{
			CheckOptimisticConcurrencyRoleuser();
			CheckExtendedTableRoleuser();
			AfterConfirmRoleuser();
			Vallevan.Data.ReadWriteCommand cmdRoleUser4 = connDefault.GetCommand(
			"INSERT INTO RoleUser (UserId, RoleId) VALUES (:UserId, :RoleId)", false);
			if (cmdRoleUser4.IDbCommand.Parameters.Count == 0)
			{
				cmdRoleUser4.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserId", System.Data.DbType.Int32));
				cmdRoleUser4.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId", System.Data.DbType.Int32));
			}
			// With Duplicate in the mask, a repeated (UserId, RoleId) pair is reported through
			// DupKey and turned into RoleUserDuplicateKeyException.
			cmdRoleUser4.ErrorMask |= Vallevan.Data.ErrorMask.Duplicate;
			cmdRoleUser4.SetParameter(0, rowRoleUser["UserId"]);
			cmdRoleUser4.SetParameter(1, rowRoleUser["RoleId"]);
			cmdRoleUser4.ExecuteStmt();
			if (cmdRoleUser4.DupKey) 
			{
				throw new RoleUserDuplicateKeyException(resourceManager.GetString("noupdate"));
			}
			OnRoleUserUpdated(new RoleUserEventArgs(rowRoleUser, StatementType.Insert));
		}

		/// <summary>
		/// Runs the lock check and RoleId resolution and raises both events, but sends no
		/// statement, since the row holds only key columns.
		/// </summary>
		void UpdateRoleuser()
		{
			CheckOptimisticConcurrencyRoleuser();
			CheckExtendedTableRoleuser();
			AfterConfirmRoleuser();
			OnRoleUserUpdated(new RoleUserEventArgs(rowRoleUser, StatementType.Update));
		}

		/// <summary>
		/// Locks and checks the pair, reloads RoleName for the event arguments, raises Updating,
		/// deletes, raises Updated, then marks the cloned row deleted.
		/// </summary>
		void DeleteRoleuser()
		{
			Gx_mode = StatementType.Delete;
			CheckOptimisticConcurrencyRoleuser();
			// Runs after the lock check, so the Role lookup reads while the RoleUser row is held.
			OnDeleteControlsRoleuser();
			AfterConfirmRoleuser();
			Vallevan.Data.ReadWriteCommand cmdRoleUser15 = connDefault.GetCommand(@"DELETE FROM RoleUser " +
			" WHERE RoleId = :RoleId AND UserId = :UserId", false);
			if (cmdRoleUser15.IDbCommand.Parameters.Count == 0)
			{
				cmdRoleUser15.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId", System.Data.DbType.Int32));
				cmdRoleUser15.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserId", System.Data.DbType.Int32));
			}
			// NotFound is added to the mask so a pair already gone is reported through the
			// command's flags.
			cmdRoleUser15.ErrorMask |= Vallevan.Data.ErrorMask.NotFound;
			cmdRoleUser15.SetParameter(0, rowRoleUser["RoleId"]);
			cmdRoleUser15.SetParameter(1, rowRoleUser["UserId"]);
			cmdRoleUser15.ExecuteStmt();
			OnRoleUserUpdated(new RoleUserEventArgs(rowRoleUser, StatementType.Delete));
			rowRoleUser.Delete();
			sMode6 = Gx_mode;
			Gx_mode = StatementType.Delete;
			Gx_mode = sMode6;
		}

		/// <summary>
		/// Fills RoleName from Role by RoleId when the role exists; Gx_mode is Delete here, so the
		/// casing branch does not apply.
		/// </summary>
		void OnDeleteControlsRoleuser()
		{
			IDataReader dataReader;
			ReadWriteCommand deleteCmd2 = connDefault.GetCommand(
			@"SELECT RoleName FROM Role WHERE RoleId = :RoleId ", false);
			if (deleteCmd2.IDbCommand.Parameters.Count == 0)
			{
				deleteCmd2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId", System.Data.DbType.Int32));
			}
			deleteCmd2.SetParameter(0, rowRoleUser["RoleId"]);
			dataReader = deleteCmd2.FetchData();
			if (deleteCmd2.HasMoreRows) 
			{
				rowRoleUser["RoleName"] = dsDefault.Db.GetString(dataReader, 0);
			}
			dataReader.Close();
			if (!rowRoleUser.IsRoleNameNull())
			{
				if (Gx_mode == StatementType.Insert  ||  Gx_mode == StatementType.Update)
				{
					rowRoleUser.RoleName = Vallevan.Utils.StringUtil.ToSentenceCase(rowRoleUser.RoleName);
				}
			}
		}

		/// <summary>
		/// Opens the role query for the single UserId on rowRoleUser, joined to Role for the name,
		/// and positions on the first row.
		/// </summary>
		void ScanStartRoleuser()
		{
			cmRoleUserSelect2 = connDefault.GetCommand(
			@"SELECT T1.UserId, T2.RoleName, T1.RoleId FROM (RoleUser T1 INNER JOIN Role T2 ON T2.RoleId = T1.RoleId) WHERE T1.UserId = :UserId ORDER BY T1.RoleId, T1.UserId ", false);
			if (cmRoleUserSelect2.IDbCommand.Parameters.Count == 0)
			{
				cmRoleUserSelect2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserId", System.Data.DbType.Int32));
			}
			cmRoleUserSelect2.SetParameter(0, rowRoleUser["UserId"]);
			RoleUserSelect2 = cmRoleUserSelect2.FetchData();
			RcdFound6 = 0;
			ScanLoadRoleuser();
		}

		/// <summary>
		/// Builds the role query over the same users the user scan selected, reusing its where
		/// clause and page, so each loaded user gets exactly its roles. Parameters are bound
		/// afterwards by a SetParameters method.
		/// </summary>
		void SubLvlScanStartRoleuser(string sCondition, int startRow, int maxRows)
		{
			m_WhereStringSub = "";
			if (maxRows >= 0)
			{
				// First page: only the top limit is needed; e.g. maxRows 10 keeps UserIds ranked 1
				// to 10.
				if (startRow == 0) 
				{
					m_WhereString = sCondition;
					// The UserIds are ordered inside the subquery before rownum is applied,
					// because Oracle assigns rownum before an ORDER BY in the same query block.
					m_SubSelTopString6="( SELECT * FROM ( SELECT TM1.UserId FROM \"User\" TM1" + m_WhereString + @" ORDER BY TM1.UserId ) WHERE rownum <= "+ (startRow + maxRows) + @")";
					scmdbuf = "SELECT T1.UserId, T3.RoleName, T1.RoleId FROM ((RoleUser T1 INNER JOIN  " + m_SubSelTopString6 + "  TMX ON TMX.UserId = T1.UserId) INNER JOIN Role T3 ON T3.RoleId = T1.RoleId) ORDER BY T1.RoleId, T1.UserId";
				} 
				else
				{
					m_WhereString = sCondition;
					m_SubSelTopString6="( SELECT * FROM ( SELECT a.*, rownum rnum FROM ( SELECT TM1.UserId FROM \"User\" TM1" + m_WhereString + @" ORDER BY TM1.UserId ) a WHERE rownum <= "+ (startRow + maxRows) +" ) WHERE rnum > "+ startRow +")";
					scmdbuf = "SELECT T1.UserId, T3.RoleName, T1.RoleId FROM ((RoleUser T1 INNER JOIN  " + m_SubSelTopString6 + "  TMX ON TMX.UserId = T1.UserId) INNER JOIN Role T3 ON T3.RoleId = T1.RoleId) ORDER BY T1.RoleId, T1.UserId";
				}
			}
			else
			{
				// Unpaged: joins the User table directly under alias TM1, so the user where clause
				// (which names TM1) is appended to the join itself.
				m_WhereString = sCondition;
				m_SubSelTopString6="\"User\"";
				scmdbuf = @"SELECT T1.UserId, T3.RoleName, T1.RoleId FROM ((RoleUser T1 INNER JOIN  " + m_SubSelTopString6 + @"  TM1 ON TM1.UserId = T1.UserId) INNER JOIN Role T3 ON T3.RoleId = T1.RoleId)" + m_WhereString + " ORDER BY T1.RoleId, T1.UserId ";
			}
			cmRoleUserSelect2 = connDefault.GetCommand(scmdbuf, false);
		}

		/// <summary>
		/// Starts a new cursor row, executes the prepared role command and loads its first row,
		/// leaving RcdFound6 set for the load loop.
		/// </summary>
		void SubLvlFetchRoleuser()
		{
			rowRoleUser = UserRolesSet.RoleUser.NewRoleUserRow();
			RoleUserSelect2 = cmRoleUserSelect2.FetchData();
			RcdFound6 = 0;
			ScanLoadRoleuser();
		}

		/// <summary>
		/// Advances the role reader, records whether a row exists and copies it into rowRoleUser.
		/// </summary>
		void ScanNextRoleuser()
		{
			cmRoleUserSelect2.HasMoreRows = RoleUserSelect2.Read();
			RcdFound6 = 0;
			ScanLoadRoleuser();
		}

		/// <summary>
		/// Advances the role reader and sets RcdFound6 without copying any values.
		/// </summary>
		void SkipNextRoleuser()
		{
			cmRoleUserSelect2.HasMoreRows = RoleUserSelect2.Read();
			RcdFound6 = 0;
			if (cmRoleUserSelect2.HasMoreRows)
			{
				RcdFound6 = 1;
			}
		}

		/// <summary>
		/// Ordinals match the role select lists: 0 UserId, 1 RoleName, 2 RoleId. Gx_mode becomes
		/// Select so load-time casing is not applied.
		/// </summary>
		void ScanLoadRoleuser()
		{
			Gx_mode = StatementType.Select;
			if (cmRoleUserSelect2.HasMoreRows) 
			{
				RcdFound6 = 1;
				rowRoleUser["UserId"] = dsDefault.Db.GetInt32(RoleUserSelect2, 0);
                rowRoleUser["RoleName"] = dsDefault.Db.GetString(RoleUserSelect2, 1);
				rowRoleUser["RoleId"] = dsDefault.Db.GetInt32(RoleUserSelect2, 2);
				rowRoleUser["RoleName"] = dsDefault.Db.GetString(RoleUserSelect2, 1);
			}
		}

		/// <summary>
		/// Closes the role reader once its rows have been loaded.
		/// </summary>
		void ScanEndRoleuser()
		{
			RoleUserSelect2.Close();
		}

		/// <summary>
		/// Raises RoleUserUpdating before the statement; an exception from a handler ends the save
		/// and reaches Update's rollback.
		/// </summary>
		void AfterConfirmRoleuser()
		{
			OnRoleUserUpdating(new RoleUserEventArgs(rowRoleUser, Gx_mode));
		}

		/// <summary>
		/// Appends the current cursor row to the RoleUser table.
		/// </summary>
		void AddRowRoleuser()
		{
			UserRolesSet.RoleUser.AddRoleUserRow(rowRoleUser);
		}

		/// <summary>
		/// Appends the current cursor row to the User table.
		/// </summary>
		void LoadRowUser()
		{
			AddRowUser();
		}

		/// <summary>
		/// Prepares a changed User row for saving: sets Gx_mode, strips milliseconds from the date
		/// columns, snapshots the values the concurrency check compares, and flags and clones
		/// deleted rows.
		/// </summary>
		void ReadRowUser()
		{
			Gx_mode = Vallevan.Utils.Mode.FromRowState(rowUser.RowState);
			
		    // A deleted row's values cannot be read or written, so date normalisation applies only
		    // to rows still present.
		    if (rowUser.RowState != DataRowState.Deleted)
			{
                rowUser["UserCreationDate"] = DateTimeUtil.ResetMillisecondsObject(rowUser["UserCreationDate"]);
                rowUser["UserLastActivityDate"] = DateTimeUtil.ResetMillisecondsObject(rowUser["UserLastActivityDate"]);
                rowUser["UserLastLockoutDate"] = DateTimeUtil.ResetMillisecondsObject(rowUser["UserLastLockoutDate"]);
                rowUser["UserLastLoginDate"] = DateTimeUtil.ResetMillisecondsObject(rowUser["UserLastLoginDate"]);
                rowUser["UserLastPasswordChangedDate"] = DateTimeUtil.ResetMillisecondsObject(rowUser["UserLastPasswordChangedDate"]);
			}
			// An added row has no original version, so its snapshot comes from the current values;
			// otherwise the snapshot is the values the row was loaded with.
			if(rowUser.RowState != DataRowState.Added)
			{
				// A DBNull original password is represented by the one-byte placeholder used
				// elsewhere for no stored value.
				m__UserPasswordPrevious = (byte[])(rowUser["UserPassword", DataRowVersion.Original] == DBNull.Value ? new byte[1] : rowUser["UserPassword", DataRowVersion.Original]);
				m__UserFullNameOriginal = rowUser["UserFullName", DataRowVersion.Original];
				m__UserNameOriginal = rowUser["UserName", DataRowVersion.Original];
				m__UserPasswordOriginal = rowUser["UserPassword", DataRowVersion.Original];
				m__UserCanLoginOriginal = rowUser["UserCanLogin", DataRowVersion.Original];
				m__UserCommentOriginal = rowUser["UserComment", DataRowVersion.Original];
				m__UserCreationDateOriginal = rowUser["UserCreationDate", DataRowVersion.Original];
				m__UserEmailOriginal = rowUser["UserEmail", DataRowVersion.Original];
				m__UserIsApprovedOriginal = rowUser["UserIsApproved", DataRowVersion.Original];
				m__UserLastActivityDateOriginal = rowUser["UserLastActivityDate", DataRowVersion.Original];
				m__UserLastLockoutDateOriginal = rowUser["UserLastLockoutDate", DataRowVersion.Original];
				m__UserLastLoginDateOriginal = rowUser["UserLastLoginDate", DataRowVersion.Original];
				m__UserPasswordQuestionOriginal = rowUser["UserPasswordQuestion", DataRowVersion.Original];
				m__UserPasswordAnswerOriginal = rowUser["UserPasswordAnswer", DataRowVersion.Original];
				m__UserLastPasswordChangedDateOriginal = rowUser["UserLastPasswordChangedDate", DataRowVersion.Original];
			}
			else
			{
				m__UserPasswordPrevious = new byte[1];
				m__UserFullNameOriginal = rowUser["UserFullName"];
				m__UserNameOriginal = rowUser["UserName"];
				m__UserPasswordOriginal = rowUser["UserPassword"];
				m__UserCanLoginOriginal = rowUser["UserCanLogin"];
				m__UserCommentOriginal = rowUser["UserComment"];
				m__UserCreationDateOriginal = rowUser["UserCreationDate"];
				m__UserEmailOriginal = rowUser["UserEmail"];
				m__UserIsApprovedOriginal = rowUser["UserIsApproved"];
				m__UserLastActivityDateOriginal = rowUser["UserLastActivityDate"];
				m__UserLastLockoutDateOriginal = rowUser["UserLastLockoutDate"];
				m__UserLastLoginDateOriginal = rowUser["UserLastLoginDate"];
				m__UserPasswordQuestionOriginal = rowUser["UserPasswordQuestion"];
				m__UserPasswordAnswerOriginal = rowUser["UserPasswordAnswer"];
				m__UserLastPasswordChangedDateOriginal = rowUser["UserLastPasswordChangedDate"];
			}
			// Set after the snapshot, because the snapshot above reads the original version, which
			// a deleted row still has.
			_Gxremove = rowUser.RowState == DataRowState.Deleted;
			if (_Gxremove)
			{
				// The clone carries the original values, so the delete, its concurrency check and
				// its events use the key the row was loaded with.
				rowUser = (UserRolesDataSet.UserRow)Vallevan.Utils.DataSetUtil.CloneOriginalDataRow(rowUser);;
			}
		}

		/// <summary>
		/// Throws IUserNameIndexAlreadyExistsException when a different UserId already has this
		/// UserName; the row's own id is excluded, so it works after an insert has assigned the new
		/// id.
		/// </summary>
		void CheckUniqueIndexUser()
		{
			IDataReader dataReader;
            Vallevan.Data.ReadWriteCommand u_userNameCmdUser9 = connDefault.GetCommand(
            @"SELECT UserName FROM ""User"" WHERE ( UserName = :UserName) and Not ( UserId = :UserId) ", false);
            if (u_userNameCmdUser9.IDbCommand.Parameters.Count == 0)
            {
                u_userNameCmdUser9.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserName", System.Data.DbType.AnsiString, 255));
                u_userNameCmdUser9.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserId", System.Data.DbType.Int32));
            }
            u_userNameCmdUser9.SetParameter(0, rowUser["UserName"]);
            u_userNameCmdUser9.SetParameter(1, rowUser["UserId"]);
	        dataReader = u_userNameCmdUser9.FetchData();
	        // Any returned row means the name is taken by another user; the message is built from
	        // the "1004" resource key.
	        if (u_userNameCmdUser9.HasMoreRows)
	        {
		        dataReader.Close();
			    throw new IUserNameIndexAlreadyExistsException(string.Format(resourceManager.GetString("1004"), "User", "User Name"));
	        }
            dataReader.Close();
        }

		/// <summary>
		/// Reads one user by UserId into rowUser with the same ordinals as ScanLoadUser, sets
		/// RcdFound7, and records the stored password as the baseline for BeforeUpdateUser.
		/// </summary>
		void GetByPrimaryKey()
		{
			IDataReader dataReader;
			ReadWriteCommand selectCmdUser7 = connDefault.GetCommand(
			@"SELECT UserComment, UserId, UserFullName, UserName, UserCanLogin, UserCreationDate, UserEmail, UserIsApproved, UserLastActivityDate, UserLastLockoutDate, UserLastLoginDate, UserPasswordQuestion, UserLastPasswordChangedDate, UserPassword, UserPasswordAnswer FROM ""User"" WHERE UserId = :UserId ", false);
			if (selectCmdUser7.IDbCommand.Parameters.Count == 0)
			{
				selectCmdUser7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserId", System.Data.DbType.Int32));
			}
			selectCmdUser7.SetParameter(0, rowUser["UserId"]);
			dataReader = selectCmdUser7.FetchData();
			if (selectCmdUser7.HasMoreRows) 
			{
				RcdFound7 = 1;
				rowUser["UserComment"] = dsDefault.Db.GetString(dataReader, 0);
				rowUser["UserId"] = dsDefault.Db.GetInt32(dataReader, 1);
				rowUser["UserFullName"] = dsDefault.Db.GetStringNE(dataReader, 2);
				rowUser["UserName"] = dsDefault.Db.GetString(dataReader, 3);
				rowUser["UserCanLogin"] = dsDefault.Db.GetBoolean(dataReader, 4);
				rowUser["UserCreationDate"] = dsDefault.Db.GetDateTime(dataReader, 5);
                rowUser["UserEmail"] = dsDefault.Db.GetStringNE(dataReader, 6);
				rowUser["UserIsApproved"] = dsDefault.Db.GetBoolean(dataReader, 7);
				rowUser["UserLastActivityDate"] = dsDefault.Db.GetDateTime(dataReader, 8);
				rowUser["UserLastLockoutDate"] = dsDefault.Db.GetDateTime(dataReader, 9);
				rowUser["UserLastLoginDate"] = dsDefault.Db.GetDateTime(dataReader, 10);
                rowUser["UserPasswordQuestion"] = dsDefault.Db.GetStringNE(dataReader, 11);
				rowUser["UserLastPasswordChangedDate"] = dsDefault.Db.GetDateTime(dataReader, 12);
				rowUser["UserPassword"] = dsDefault.Db.GetBinary(dataReader, 13);
                rowUser["UserPasswordAnswer"] = dsDefault.Db.GetBinary(dataReader, 14);
				
				// The stored value, not a newly typed one, so an unchanged hash is not hashed
				// again on update.
				m__UserPasswordPrevious = rowUser.UserPassword;
				sMode7 = Gx_mode;
				Gx_mode = StatementType.Select;
				Gx_mode = sMode7;
			} 
			else 
			{
				RcdFound7 = 0;
			}
			dataReader.Close();
		}

		/// <summary>
		/// Snapshot of each column as loaded, filled by ReadRowUser and compared by
		/// CheckOptimisticConcurrencyUser; Initialize sets each to a fresh placeholder object.
		/// </summary>
		private object m__UserFullNameOriginal;
		private object m__UserNameOriginal;
		private object m__UserPasswordOriginal;
		private object m__UserCanLoginOriginal;
		private object m__UserCommentOriginal;
		private object m__UserCreationDateOriginal;
		private object m__UserEmailOriginal;
		private object m__UserIsApprovedOriginal;
		private object m__UserLastActivityDateOriginal;
		private object m__UserLastLockoutDateOriginal;
		private object m__UserLastLoginDateOriginal;
		private object m__UserPasswordQuestionOriginal;
		private object m__UserPasswordAnswerOriginal;
		private object m__UserLastPasswordChangedDateOriginal;

		/// <summary>
		/// Skipped for inserts. Locks the stored row with NOWAIT and compares every column with the
		/// snapshot; a lock held elsewhere, a missing row or any difference throws, so another
		/// session's change is not overwritten.
		/// </summary>
		void CheckOptimisticConcurrencyUser()
		{
			if (Gx_mode != StatementType.Insert)
			{
				IDataReader dataReader;
				ReadWriteCommand checkCmdUser6 = connDefault.GetCommand(
				@"SELECT UserComment, UserId, UserFullName, UserName, UserCanLogin, UserCreationDate, UserEmail, UserIsApproved, UserLastActivityDate, UserLastLockoutDate, UserLastLoginDate, UserPasswordQuestion, UserLastPasswordChangedDate, UserPassword, UserPasswordAnswer FROM ""User"" WHERE UserId = :UserId  FOR UPDATE OF UserFullName, UserName, UserPassword, UserCanLogin, UserComment, UserCreationDate, UserEmail, UserIsApproved, UserLastActivityDate, UserLastLockoutDate, UserLastLoginDate, UserPasswordQuestion, UserPasswordAnswer, UserLastPasswordChangedDate NOWAIT", false);
				if (checkCmdUser6.IDbCommand.Parameters.Count == 0)
				{
					checkCmdUser6.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserId", System.Data.DbType.Int32));
				}
				checkCmdUser6.SetParameter(0, rowUser["UserId"]);
				dataReader = checkCmdUser6.FetchData();
				// NOWAIT makes a held lock show up at once through Locked instead of waiting.
				if (checkCmdUser6.Locked) 
				{
					dataReader.Close();
					throw new UserDataLockedException(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("lock"), resourceManagerTables.GetString("User")));
				} 
				else
				{
					// Reset per row so a mismatch found for an earlier row cannot carry over.
					_Condition = false;
					// A missing row satisfies the first test and short-circuits the rest, so no
					// column is read from an empty reader; _Condition then short-circuits the
					// later groups the same way.
					if (!checkCmdUser6.HasMoreRows || !Vallevan.Utils.StringUtil.ObjectStringEquals(m__UserFullNameOriginal, dsDefault.Db.GetStringNE(dataReader, 2)) || !Vallevan.Utils.StringUtil.ObjectStringEquals(m__UserNameOriginal, dsDefault.Db.GetString(dataReader, 3)) || !Vallevan.Utils.BlobUtil.IsEqual(m__UserPasswordOriginal, dsDefault.Db.GetBinary(dataReader, 13)) || !m__UserCanLoginOriginal.Equals(dsDefault.Db.GetBoolean(dataReader, 4)) || !Vallevan.Utils.StringUtil.ObjectStringEquals(m__UserCommentOriginal, dsDefault.Db.GetString(dataReader, 0)))
					{
						_Condition = true;
					}
					// Second group: creation date, email, approval flag, last activity and last
					// lockout dates.
					if (_Condition || !Vallevan.Utils.DateTimeUtil.ObjectDateTimeEquals(m__UserCreationDateOriginal, dsDefault.Db.GetDateTime(dataReader, 5)) || !Vallevan.Utils.StringUtil.ObjectStringEquals(m__UserEmailOriginal, dsDefault.Db.GetStringNE(dataReader, 6)) || !m__UserIsApprovedOriginal.Equals(dsDefault.Db.GetBoolean(dataReader, 7)) || !Vallevan.Utils.DateTimeUtil.ObjectDateTimeEquals(m__UserLastActivityDateOriginal, dsDefault.Db.GetDateTime(dataReader, 8)) || !Vallevan.Utils.DateTimeUtil.ObjectDateTimeEquals(m__UserLastLockoutDateOriginal, dsDefault.Db.GetDateTime(dataReader, 9)))
					{
						_Condition = true;
					}
					// Last group: last login, password question, password answer and last password
					// change date; any mismatch in any group ends here in
					// UserDataChangedException.
					if (_Condition || !Vallevan.Utils.DateTimeUtil.ObjectDateTimeEquals(m__UserLastLoginDateOriginal, dsDefault.Db.GetDateTime(dataReader, 10)) || !Vallevan.Utils.StringUtil.ObjectStringEquals(m__UserPasswordQuestionOriginal, dsDefault.Db.GetStringNE(dataReader, 11)) || !Vallevan.Utils.BlobUtil.IsEqual(m__UserPasswordAnswerOriginal, dsDefault.Db.GetBinary(dataReader, 14)) || !Vallevan.Utils.DateTimeUtil.ObjectDateTimeEquals(m__UserLastPasswordChangedDateOriginal, dsDefault.Db.GetDateTime(dataReader, 12)))
				{
					dataReader.Close();
					throw new UserDataChangedException(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("waschg"), resourceManagerTables.GetString("User")));
				}
				}
				dataReader.Close();
			}
		}

		/// <summary>
		/// Order: concurrency check (no-op for Insert), UserUpdating with the plaintext password,
		/// hashing, INSERT, new id read back, name uniqueness check, UserUpdated, then the user's
		/// role rows.
		/// </summary>
		void InsertUser()
		{
			CheckOptimisticConcurrencyUser();
			AfterConfirmUser();
			// Hashing happens after the Updating event, so handlers see the caller's plaintext and
			// the database only receives the hash.
			BeforeInsertUser();
			IDataReader dataReader;
			ReadWriteCommand identityCmdUser19;
			// UserId is not in the column list; the new key is read back from the UserId sequence
			// after the insert.
			Vallevan.Data.ReadWriteCommand cmdUser4 = connDefault.GetCommand(
			@"INSERT INTO ""User"" (UserFullName, UserName, UserPassword, UserCanLogin, UserComment, UserCreationDate, UserEmail, UserIsApproved, UserLastActivityDate, UserLastLockoutDate, UserLastLoginDate, UserPasswordQuestion, UserPasswordAnswer, UserLastPasswordChangedDate) VALUES (:UserFullName, :UserName, :UserPassword, :UserCanLogin, :UserComment, :UserCreationDate, :UserEmail, :UserIsApproved, :UserLastActivityDate, :UserLastLockoutDate, :UserLastLoginDate, :UserPasswordQuestion, :UserPasswordAnswer, :UserLastPasswordChangedDate)", false);
			// The SetParameter calls below bind by index, so their order must stay aligned with
			// the order these parameters are added.
			if (cmdUser4.IDbCommand.Parameters.Count == 0)
			{
				cmdUser4.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserFullName", System.Data.DbType.AnsiString, 128));
				cmdUser4.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserName", System.Data.DbType.AnsiString, 255));
				cmdUser4.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserPassword", System.Data.DbType.Binary));
				cmdUser4.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserCanLogin", System.Data.DbType.Boolean));
				cmdUser4.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserComment", System.Data.DbType.AnsiString));
				cmdUser4.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserCreationDate", System.Data.DbType.DateTime));
				cmdUser4.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserEmail", System.Data.DbType.AnsiString, 256));
				cmdUser4.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserIsApproved", System.Data.DbType.Boolean));
				cmdUser4.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserLastActivityDate", System.Data.DbType.DateTime));
				cmdUser4.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserLastLockoutDate", System.Data.DbType.DateTime));
				cmdUser4.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserLastLoginDate", System.Data.DbType.DateTime));
				cmdUser4.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserPasswordQuestion", System.Data.DbType.AnsiString, 255));
				cmdUser4.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserPasswordAnswer", System.Data.DbType.Binary));
				cmdUser4.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserLastPasswordChangedDate", System.Data.DbType.DateTime));
			}
			// Duplicate is added to the mask so a unique-key clash is reported through DupKey; the
			// id is then not read back.
			cmdUser4.ErrorMask |= Vallevan.Data.ErrorMask.Duplicate;		
			cmdUser4.SetParameterString(0, rowUser["UserFullName"]);
			cmdUser4.SetParameter(1, rowUser["UserName"]);
			cmdUser4.SetParameter(2, rowUser["UserPassword"]);
			cmdUser4.SetParameter(3, rowUser["UserCanLogin"]);
			cmdUser4.SetParameter(4, rowUser["UserComment"]);
			cmdUser4.SetParameterDateTimeObject(5, rowUser["UserCreationDate"]);
			cmdUser4.SetParameterString(6, rowUser["UserEmail"]);
			cmdUser4.SetParameter(7, rowUser["UserIsApproved"]);
			cmdUser4.SetParameterDateTimeObject(8, rowUser["UserLastActivityDate"]);
			cmdUser4.SetParameterDateTimeObject(9, rowUser["UserLastLockoutDate"]);
			cmdUser4.SetParameterDateTimeObject(10, rowUser["UserLastLoginDate"]);
			cmdUser4.SetParameterString(11, rowUser["UserPasswordQuestion"]);
			cmdUser4.SetParameter(12, rowUser["UserPasswordAnswer"]);
			cmdUser4.SetParameterDateTimeObject(13, rowUser["UserLastPasswordChangedDate"]);
			cmdUser4.ExecuteStmt();
			if (!cmdUser4.ForeignKeyError && !cmdUser4.DupKey)
			{
				// CURRVAL returns the value this session last drew from the UserId sequence, which
				// is taken as the new row's key.
				identityCmdUser19 = connDefault.GetCommand(@"SELECT UserId.CURRVAL FROM DUAL ", true);
				dataReader = identityCmdUser19.FetchData();
				rowUser.UserId = (int)dataReader.GetDecimal(0);
				dataReader.Close();
			}
			// Runs after the id is known so the new row excludes itself; a clash throws and the
			// whole save rolls back.
			CheckUniqueIndexUser();
			OnUserUpdated(new UserEventArgs(rowUser, StatementType.Insert));
			// Role rows are processed after the user row exists and carries its new UserId.
			ProcessLevelUser();
			EndLevelUser();
		}

		/// <summary>
		/// Same order as InsertUser, but the password is hashed only when it changed, and every
		/// column is rewritten by UserId.
		/// </summary>
		void UpdateUser()
		{
			CheckOptimisticConcurrencyUser();
			AfterConfirmUser();
			// Compares the row's password with the stored one: e.g. a loaded hash left as is is
			// written unchanged, while a new plaintext value is replaced by its hash.
			BeforeUpdateUser();
			// UserId is parameter 14, after the 14 column values; the order of the SET list must
			// match the index order below.
			Vallevan.Data.ReadWriteCommand cmdUser11 = connDefault.GetCommand(
			@"UPDATE ""User"" SET " + "UserFullName=:UserFullName, UserName=:UserName, UserPassword=:UserPassword, UserCanLogin=:UserCanLogin, UserComment=:UserComment, UserCreationDate=:UserCreationDate, UserEmail=:UserEmail, UserIsApproved=:UserIsApproved, UserLastActivityDate=:UserLastActivityDate, UserLastLockoutDate=:UserLastLockoutDate, UserLastLoginDate=:UserLastLoginDate, UserPasswordQuestion=:UserPasswordQuestion, UserPasswordAnswer=:UserPasswordAnswer, UserLastPasswordChangedDate=:UserLastPasswordChangedDate" + @" " +
			@" WHERE UserId = :UserId", false);
			if (cmdUser11.IDbCommand.Parameters.Count == 0)
			{
				cmdUser11.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserFullName", System.Data.DbType.AnsiString, 128));
				cmdUser11.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserName", System.Data.DbType.AnsiString, 255));
				cmdUser11.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserPassword", System.Data.DbType.Binary));
				cmdUser11.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserCanLogin", System.Data.DbType.Boolean));
				cmdUser11.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserComment", System.Data.DbType.AnsiString));
				cmdUser11.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserCreationDate", System.Data.DbType.DateTime));
				cmdUser11.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserEmail", System.Data.DbType.AnsiString, 256));
				cmdUser11.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserIsApproved", System.Data.DbType.Boolean));
				cmdUser11.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserLastActivityDate", System.Data.DbType.DateTime));
				cmdUser11.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserLastLockoutDate", System.Data.DbType.DateTime));
				cmdUser11.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserLastLoginDate", System.Data.DbType.DateTime));
				cmdUser11.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserPasswordQuestion", System.Data.DbType.AnsiString, 255));
				cmdUser11.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserPasswordAnswer", System.Data.DbType.Binary));
				cmdUser11.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserLastPasswordChangedDate", System.Data.DbType.DateTime));
				cmdUser11.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserId", System.Data.DbType.Int32));
			}
			cmdUser11.ErrorMask |= Vallevan.Data.ErrorMask.Duplicate;		
			cmdUser11.SetParameterString(0, rowUser["UserFullName"]);
			cmdUser11.SetParameter(1, rowUser["UserName"]);
			cmdUser11.SetParameter(2, rowUser["UserPassword"]);
			cmdUser11.SetParameter(3, rowUser["UserCanLogin"]);
			cmdUser11.SetParameter(4, rowUser["UserComment"]);
			cmdUser11.SetParameterDateTimeObject(5, rowUser["UserCreationDate"]);
			cmdUser11.SetParameterString(6, rowUser["UserEmail"]);
			cmdUser11.SetParameter(7, rowUser["UserIsApproved"]);
			cmdUser11.SetParameterDateTimeObject(8, rowUser["UserLastActivityDate"]);
			cmdUser11.SetParameterDateTimeObject(9, rowUser["UserLastLockoutDate"]);
			cmdUser11.SetParameterDateTimeObject(10, rowUser["UserLastLoginDate"]);
			cmdUser11.SetParameterString(11, rowUser["UserPasswordQuestion"]);
			cmdUser11.SetParameter(12, rowUser["UserPasswordAnswer"]);
			cmdUser11.SetParameterDateTimeObject(13, rowUser["UserLastPasswordChangedDate"]);
			cmdUser11.SetParameter(14, rowUser["UserId"]);
			cmdUser11.ExecuteStmt();
			// On a duplicate key, the uniqueness check throws the specific exception when the name
			// is the clashing value.
			if (cmdUser11.DupKey)
			{
				CheckUniqueIndexUser();
			}
			OnUserUpdated(new UserEventArgs(rowUser, StatementType.Update));
			ProcessLevelUser();
			EndLevelUser();
		}

		/// <summary>
		/// Locks and checks the user row, processes this user's changed role rows before the user
		/// row is deleted, raises UserUpdating, deletes by UserId and raises UserUpdated.
		/// </summary>
		void Delete()
		{
			Gx_mode = StatementType.Delete;
			CheckOptimisticConcurrencyUser();
			// Deleted role rows of this user are removed before the user row itself.
			ProcessNestedLevelRoleuser();
			AfterConfirmUser();
			Vallevan.Data.ReadWriteCommand cmdUser16 = connDefault.GetCommand(@"DELETE FROM ""User"" " +
			" WHERE UserId = :UserId", false);
			if (cmdUser16.IDbCommand.Parameters.Count == 0)
			{
				cmdUser16.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserId", System.Data.DbType.Int32));
			}
			// NotFound is added to the mask so a row already gone is reported through the
			// command's flags.
			cmdUser16.ErrorMask |= Vallevan.Data.ErrorMask.NotFound;
			cmdUser16.SetParameter(0, rowUser["UserId"]);
			cmdUser16.ExecuteStmt();
			OnUserUpdated(new UserEventArgs(rowUser, StatementType.Delete));
			rowUser.Delete();
			sMode7 = Gx_mode;
			Gx_mode = StatementType.Delete;
			EndLevelUser();
			Gx_mode = sMode7;
		}

		/// <summary>
		/// Handles each changed RoleUser row belonging to the current user, dispatching to insert,
		/// update or delete, each with Gx_mode set to match.
		/// </summary>
		void ProcessNestedLevelRoleuser()
		{
			bool flag;
			foreach(DataRow dataRow in this.UserRolesSet.RoleUser)
			{
				rowRoleUser = (UserRolesDataSet.RoleUserRow)dataRow;
				if (Vallevan.Data.Helpers.IsRowChanged(rowRoleUser))
				{
					// Deleted rows can only be read through their original version, so their
					// UserId is matched from it.
					if (rowRoleUser.RowState != DataRowState.Deleted)
					{
						flag = rowRoleUser.UserId == rowUser.UserId;
					}
					else
					{
						flag = rowRoleUser["UserId", DataRowVersion.Original].Equals(rowUser.UserId);
					}
					if (flag)
					{
						ReadRowRoleuser();
						if (rowRoleUser.RowState == DataRowState.Added) 
						{
							Gx_mode = StatementType.Insert;
							InsertRoleuser();
						}
						else 
						{
							if (_Gxremove41) 
							{
								Gx_mode = StatementType.Delete;
								DeleteRoleuser();
							}
							else 
							{
								Gx_mode = StatementType.Update;
								UpdateRoleuser();
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Saves Gx_mode around role processing, which overwrites it, so the user's mode is intact
		/// afterwards.
		/// </summary>
		void ProcessLevelUser()
		{
			sMode7 = Gx_mode;
			ProcessNestedLevelRoleuser();
			Gx_mode = sMode7;
		}

		/// <summary>
		/// Resets IsModified after a user row is finished.
		/// </summary>
		void EndLevelUser()
		{
			IsModified = 0;
		}

		/// <summary>
		/// Loads users matching rowUser's UserId, then their roles, with optional paging.
		/// </summary>
		void ScanByUserId(int startRow, int maxRows)
		{
			m_WhereString=" WHERE TM1.UserId = :UserId";
			if (maxRows >= 0)
			{
				// First page: rownum can bound only from the top; e.g. maxRows 10 yields WHERE
				// rownum <= 10.
				if (startRow == 0)
				{
					scmdbuf = @"SELECT * FROM ( SELECT "+ m_SelectString7 + "" +
					" FROM \"User\" TM1" + m_WhereString + " ORDER BY TM1.UserId) WHERE rownum <= "+ (startRow + maxRows);
				} 
				else 
				{
					// Later pages number the ordered rows and keep rnum above startRow; e.g.
					// startRow 20 and maxRows 10 give rownum <= 30 and rnum > 20, rows 21 to 30.
					// The extra rnum column lands after ordinal 14 and is not read.
					scmdbuf = @"SELECT * FROM ( SELECT a.*, rownum rnum FROM ( SELECT "+ m_SelectString7 + "" +
					" FROM \"User\" TM1" + m_WhereString + " ORDER BY TM1.UserId) a WHERE rownum <= "+ (startRow + maxRows) +" ) WHERE rnum > "+ startRow + "";
				}
			}
			else
			{
				// maxRows below zero means no paging: every matching row, ordered by UserId.
				scmdbuf = @"SELECT "+ m_SelectString7 + "" +
				" FROM \"User\" TM1" + m_WhereString + " ORDER BY TM1.UserId ";
			}
			cmUserSelect7 = connDefault.GetCommand(scmdbuf, false);
			if (cmUserSelect7.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserId", System.Data.DbType.Int32));
			}
			cmUserSelect7.SetParameter(0, rowUser["UserId"]);
			UserSelect7 = cmUserSelect7.FetchData();
			RcdFound7 = 0;
			ScanLoadUser();
			LoadDataUser(maxRows);
			// Roles are loaded only when at least one user was loaded.
			if (RcdFound7 > 0)
			{
				SubLvlScanStartRoleuser(m_WhereString, startRow, maxRows);
				// The role query reuses the same :UserId placeholder, bound from rowUser, which
				// LoadDataUser has pointed at the last loaded row.
				SetParametersUserIdUser(cmRoleUserSelect2);
				SubLvlFetchRoleuser();
				SubLoadDataRoleuser();
			}
		}

		/// <summary>
		/// Binds the UserId parameter of the role command, adding its definition first if the
		/// command has none.
		/// </summary>
		void SetParametersUserIdUser(ReadWriteCommand m_Command)
		{
			if (m_Command.IDbCommand.Parameters.Count == 0)
			{
				m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserId", System.Data.DbType.Int32));
			}
			m_Command.SetParameter(0, rowUser["UserId"]);
		}

		/// <summary>
		/// Same as ScanByUserId, filtered on UserEmail; the role query's email parameter comes from
		/// the last loaded row, which matched the same email.
		/// </summary>
		void ScanByUserEmail(int startRow, int maxRows)
		{
			m_WhereString=" WHERE TM1.UserEmail = :UserEmail";
			if (maxRows >= 0)
			{
				if (startRow == 0)
				{
					scmdbuf = @"SELECT * FROM ( SELECT "+ m_SelectString7 + "" +
					" FROM \"User\" TM1" + m_WhereString + " ORDER BY TM1.UserId) WHERE rownum <= "+ (startRow + maxRows);
				} 
				else 
				{
					scmdbuf = @"SELECT * FROM ( SELECT a.*, rownum rnum FROM ( SELECT "+ m_SelectString7 + "" +
					" FROM \"User\" TM1" + m_WhereString + " ORDER BY TM1.UserId) a WHERE rownum <= "+ (startRow + maxRows) +" ) WHERE rnum > "+ startRow + "";
				}
			}
			else
			{
				scmdbuf = @"SELECT "+ m_SelectString7 + "" +
				" FROM \"User\" TM1" + m_WhereString + " ORDER BY TM1.UserId ";
			}
			cmUserSelect7 = connDefault.GetCommand(scmdbuf, false);
			if (cmUserSelect7.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserEmail", System.Data.DbType.AnsiString, 256));
			}
			cmUserSelect7.SetParameterString(0, rowUser["UserEmail"]);
			UserSelect7 = cmUserSelect7.FetchData();
			RcdFound7 = 0;
			ScanLoadUser();
			LoadDataUser(maxRows);
			if (RcdFound7 > 0)
			{
				SubLvlScanStartRoleuser(m_WhereString, startRow, maxRows);
				SetParametersUserEmailUser(cmRoleUserSelect2);
				SubLvlFetchRoleuser();
				SubLoadDataRoleuser();
			}
		}

		void SetParametersUserEmailUser(ReadWriteCommand m_Command)
		{
			if (m_Command.IDbCommand.Parameters.Count == 0)
			{
				m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserEmail", System.Data.DbType.AnsiString, 256));
			}
			m_Command.SetParameterString(0, rowUser["UserEmail"]);
		}

		/// <summary>
		/// Same as ScanByUserId, filtered on UserName.
		/// </summary>
		void ScanByUserName(int startRow, int maxRows)
		{
			m_WhereString=" WHERE TM1.UserName = :UserName";
			if (maxRows >= 0)
			{
				if (startRow == 0)
				{
					scmdbuf = @"SELECT * FROM ( SELECT "+ m_SelectString7 + "" +
					" FROM \"User\" TM1" + m_WhereString + " ORDER BY TM1.UserId) WHERE rownum <= "+ (startRow + maxRows);
				} 
				else 
				{
					scmdbuf = @"SELECT * FROM ( SELECT a.*, rownum rnum FROM ( SELECT "+ m_SelectString7 + "" +
					" FROM \"User\" TM1" + m_WhereString + " ORDER BY TM1.UserId) a WHERE rownum <= "+ (startRow + maxRows) +" ) WHERE rnum > "+ startRow + "";
				}
			}
			else
			{
				scmdbuf = @"SELECT "+ m_SelectString7 + "" +
				" FROM \"User\" TM1" + m_WhereString + " ORDER BY TM1.UserId ";
			}
			cmUserSelect7 = connDefault.GetCommand(scmdbuf, false);
			if (cmUserSelect7.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserName", System.Data.DbType.AnsiString, 255));
			}
			cmUserSelect7.SetParameter(0, rowUser["UserName"]);
			UserSelect7 = cmUserSelect7.FetchData();
			RcdFound7 = 0;
			ScanLoadUser();
			LoadDataUser(maxRows);
			if (RcdFound7 > 0)
			{
				SubLvlScanStartRoleuser(m_WhereString, startRow, maxRows);
				SetParametersUserNameUser(cmRoleUserSelect2);
				SubLvlFetchRoleuser();
				SubLoadDataRoleuser();
			}
		}

		void SetParametersUserNameUser(ReadWriteCommand m_Command)
		{
			if (m_Command.IDbCommand.Parameters.Count == 0)
			{
				m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserName", System.Data.DbType.AnsiString, 255));
			}
			m_Command.SetParameter(0, rowUser["UserName"]);
		}

		/// <summary>
		/// Scan over all users; the where clause is empty, so the role query needs no parameters.
		/// </summary>
		void ScanStartUser(int startRow, int maxRows)
		{
			m_WhereString="";
			if (maxRows >= 0)
			{
				if (startRow == 0)
				{
					scmdbuf = @"SELECT * FROM ( SELECT "+ m_SelectString7 + "" +
					" FROM \"User\" TM1" + m_WhereString + " ORDER BY TM1.UserId) WHERE rownum <= "+ (startRow + maxRows);
				} 
				else 
				{
					scmdbuf = @"SELECT * FROM ( SELECT a.*, rownum rnum FROM ( SELECT "+ m_SelectString7 + "" +
					" FROM \"User\" TM1" + m_WhereString + " ORDER BY TM1.UserId) a WHERE rownum <= "+ (startRow + maxRows) +" ) WHERE rnum > "+ startRow + "";
				}
			}
			else
			{
				scmdbuf = @"SELECT "+ m_SelectString7 + "" +
				" FROM \"User\" TM1" + m_WhereString + " ORDER BY TM1.UserId ";
			}
			cmUserSelect7 = connDefault.GetCommand(scmdbuf, false);
			UserSelect7 = cmUserSelect7.FetchData();
			RcdFound7 = 0;
			ScanLoadUser();
			LoadDataUser(maxRows);
			if (RcdFound7 > 0)
			{
				SubLvlScanStartRoleuser(m_WhereString, startRow, maxRows);
				SetParametersUserUser(cmRoleUserSelect2);
				SubLvlFetchRoleuser();
				SubLoadDataRoleuser();
			}
		}

		/// <summary>
		/// Nothing to bind: the unfiltered scan has no placeholders.
		/// </summary>
		void SetParametersUserUser(ReadWriteCommand m_Command)
		{
		}

		/// <summary>
		/// Advances the user reader, records whether a row exists and copies it into rowUser.
		/// </summary>
		void ScanNextUser()
		{
			cmUserSelect7.HasMoreRows = UserSelect7.Read();
			RcdFound7 = 0;
			ScanLoadUser();
		}

		/// <summary>
		/// Copies the reader's current row into rowUser by the ordinals fixed by m_SelectString7,
		/// setting RcdFound7 to 1; at the end of the reader it leaves rowUser untouched and
		/// RcdFound7 at 0.
		/// </summary>
		void ScanLoadUser()
		{
			Gx_mode = StatementType.Select;
			if (cmUserSelect7.HasMoreRows) 
			{
				RcdFound7 = 1;
				rowUser["UserComment"] = dsDefault.Db.GetString(UserSelect7, 0);
				rowUser["UserId"] = dsDefault.Db.GetInt32(UserSelect7, 1);
				rowUser["UserFullName"] = dsDefault.Db.GetStringNE(UserSelect7, 2);
				rowUser["UserName"] = dsDefault.Db.GetString(UserSelect7, 3);
				rowUser["UserCanLogin"] = dsDefault.Db.GetBoolean(UserSelect7, 4);
				rowUser["UserCreationDate"] = dsDefault.Db.GetDateTime(UserSelect7, 5);
				rowUser["UserEmail"] = dsDefault.Db.GetStringNE(UserSelect7, 6);
				rowUser["UserIsApproved"] = dsDefault.Db.GetBoolean(UserSelect7, 7);
				rowUser["UserLastActivityDate"] = dsDefault.Db.GetDateTime(UserSelect7, 8);
				rowUser["UserLastLockoutDate"] = dsDefault.Db.GetDateTime(UserSelect7, 9);
				rowUser["UserLastLoginDate"] = dsDefault.Db.GetDateTime(UserSelect7, 10);
                rowUser["UserPasswordQuestion"] = dsDefault.Db.GetStringNE(UserSelect7, 11);
				rowUser["UserLastPasswordChangedDate"] = dsDefault.Db.GetDateTime(UserSelect7, 12);
				rowUser["UserPassword"] = dsDefault.Db.GetBinary(UserSelect7, 13);
                rowUser["UserPasswordAnswer"] = dsDefault.Db.GetBinary(UserSelect7, 14);

			}
		}

		/// <summary>
		/// Closes the user reader after loading.
		/// </summary>
		void ScanEndUser()
		{
			UserSelect7.Close();
		}

		/// <summary>
		/// Raises UserUpdating with the current Gx_mode; the handler gets the same row object that
		/// will be written.
		/// </summary>
		void AfterConfirmUser()
		{
			OnUserUpdating(new UserEventArgs(rowUser, Gx_mode));
		}

		/// <summary>
		/// Records the plaintext before hashing so Update's catch can restore it if the save fails.
		/// </summary>
		void BeforeInsertUser()
		{
			m__UserPasswordsBeforeHash.Add(new KeyValuePair<UserRolesDataSet.UserRow, byte[]>(rowUser, rowUser.UserPassword));
            rowUser.UserPassword = EnterpriseLibrary.Instance.CreateHash(rowUser.UserPassword);
		}

		/// <summary>
		/// Hashes only a password that differs from the stored one, so an unchanged hash is not
		/// hashed twice.
		/// </summary>
		void BeforeUpdateUser()
		{
			if( ! Vallevan.Utils.BlobUtil.IsEqual(rowUser.UserPassword, m__UserPasswordPrevious)) 
			{
				m__UserPasswordsBeforeHash.Add(new KeyValuePair<UserRolesDataSet.UserRow, byte[]>(rowUser, rowUser.UserPassword));
                rowUser.UserPassword = EnterpriseLibrary.Instance.CreateHash(rowUser.UserPassword);
			}
		}

		void CreateNewRowUser()
		{
rowUser = UserRolesSet.User.NewUserRow();
		}

		/// <summary>
		/// Loads every user (or one page) and their roles into the current dataset.
		/// </summary>
		void LoadChildUser(int startRow, int maxRows)
		{
			CreateNewRowUser();
			// EnforceConstraints is saved here and restored after loading.
			bool activeEnforceContraints = UserRolesSet.EnforceConstraints;
			// BeginLoadData turns off notifications, index maintenance and constraints while rows
			// are added in bulk.
			UserRolesSet.RoleUser.BeginLoadData();
			UserRolesSet.User.BeginLoadData();
			ScanStartUser(startRow, maxRows);
			// EndLoadData turns them back on; a constraint broken by the loaded rows raises its
			// error here.
			UserRolesSet.RoleUser.EndLoadData();
			UserRolesSet.User.EndLoadData();
			UserRolesSet.EnforceConstraints = activeEnforceContraints;
		}

		/// <summary>
		/// Copies up to maxRows users into the table. For example, 3 matching rows and maxRows -1:
		/// rows 1 to 3 are added, the reader runs dry and RcdFound7 drops to 0, then it is set back
		/// to 1 because count is 3.
		/// </summary>
		void LoadDataUser(int maxRows)
		{
			int count = 0;
			if (RcdFound7 != 0) 
			{
				ScanLoadUser();
				// Each pass adds the filled row, starts a fresh one and reads the next; a negative
				// maxRows never equals count, so only the reader's end stops the loop.
				while (RcdFound7 != 0  &&  count != maxRows)
				{
					count++;
					LoadRowUser();
					CreateNewRowUser();
					ScanNextUser();
				}
			}
			
			// Restores the found flag for callers (role loading, FillByUserId), since the last
			// read always clears it.
			if (count > 0)
			{
				RcdFound7 = 1;
			}
			
			ScanEndUser();
			
			// Points rowUser back at the last added row, because the loop leaves it on an empty
			// new row; the role-query parameters are read from it.
			if (UserRolesSet.User.Count > 0)
			{
				rowUser = (UserRolesDataSet.UserRow)UserRolesSet.User[UserRolesSet.User.Count - 1];
			}

		}

		/// <summary>
		/// Same load bracket as LoadChildUser, scanning by UserId, and leaves rowUser on the last
		/// user row for the caller.
		/// </summary>
		void LoadByUserId(int startRow, int maxRows)
		{
			bool activeEnforceContraints = UserRolesSet.EnforceConstraints;
			UserRolesSet.RoleUser.BeginLoadData();
			UserRolesSet.User.BeginLoadData();
			ScanByUserId(startRow, maxRows);
			UserRolesSet.RoleUser.EndLoadData();
			UserRolesSet.User.EndLoadData();
			UserRolesSet.EnforceConstraints = activeEnforceContraints;
			// FillByUserId relies on RcdFound7 rather than this row to decide whether the user was
			// found.
			if (UserRolesSet.User.Count > 0)
			{
				rowUser = (UserRolesDataSet.UserRow)UserRolesSet.User[UserRolesSet.User.Count - 1];
			}
		}

		/// <summary>
		/// Same load bracket, scanning by UserName.
		/// </summary>
		void LoadByUserName(int startRow, int maxRows)
		{
			bool activeEnforceContraints = UserRolesSet.EnforceConstraints;
			UserRolesSet.RoleUser.BeginLoadData();
			UserRolesSet.User.BeginLoadData();
			ScanByUserName(startRow, maxRows);
			UserRolesSet.RoleUser.EndLoadData();
			UserRolesSet.User.EndLoadData();
			UserRolesSet.EnforceConstraints = activeEnforceContraints;
			if (UserRolesSet.User.Count > 0)
			{
				rowUser = (UserRolesDataSet.UserRow)UserRolesSet.User[UserRolesSet.User.Count - 1];
			}
		}

		/// <summary>
		/// Same load bracket, scanning by UserEmail.
		/// </summary>
		void LoadByUserEmail(int startRow, int maxRows)
		{
			bool activeEnforceContraints = UserRolesSet.EnforceConstraints;
			UserRolesSet.RoleUser.BeginLoadData();
			UserRolesSet.User.BeginLoadData();
			ScanByUserEmail(startRow, maxRows);
			UserRolesSet.RoleUser.EndLoadData();
			UserRolesSet.User.EndLoadData();
			UserRolesSet.EnforceConstraints = activeEnforceContraints;
			if (UserRolesSet.User.Count > 0)
			{
				rowUser = (UserRolesDataSet.UserRow)UserRolesSet.User[UserRolesSet.User.Count - 1];
			}
		}

		/// <summary>
		/// Starts a fresh, detached RoleUser cursor row.
		/// </summary>
		void CreateNewRowRoleuser()
		{
			rowRoleUser = UserRolesSet.RoleUser.NewRoleUserRow();
		}

		/// <summary>
		/// Starts a fresh cursor row and opens the single-user role scan.
		/// </summary>
		void LoadChildRoleuser()
		{
			rowRoleUser = UserRolesSet.RoleUser.NewRoleUserRow();
			ScanStartRoleuser();
		}

		/// <summary>
		/// Adds role rows until the reader runs out, then closes it.
		/// </summary>
		void LoadDataRoleuser()
		{
			while (RcdFound6 != 0) 
			{
				LoadRowRoleuser();
				rowRoleUser = UserRolesSet.RoleUser.NewRoleUserRow();
				ScanNextRoleuser();
			}
			ScanEndRoleuser();
		}

		/// <summary>
		/// Adds every role row the query returned; no count is needed, because the query itself is
		/// limited to the users already loaded.
		/// </summary>
		void SubLoadDataRoleuser()
		{
			while ( RcdFound6 != 0)
			{
				LoadRowRoleuser();
				CreateNewRowRoleuser();
				ScanNextRoleuser();
			}
			ScanEndRoleuser();
		}

		/// <summary>
		/// Appends the current cursor row to the User table.
		/// </summary>
		void AddRowUser()
		{
			UserRolesSet.User.AddUserRow(rowUser);
		}

		/// <summary>
		/// Raises the event only when a handler is attached.
		/// </summary>
		private void OnRoleUserUpdated(RoleUserEventArgs e)
		{
			if (RoleUserUpdated != null)
			{
				RoleUserUpdated(this, e);
			}
		}

		/// <summary>
		/// Raises RoleUserUpdating only when a handler is attached.
		/// </summary>
		private void OnRoleUserUpdating(RoleUserEventArgs e)
		{
			if (RoleUserUpdating != null)
			{
				RoleUserUpdating(this, e);
			}
		}

		private void OnUserUpdated(UserEventArgs e)
		{
			if (UserUpdated != null)
			{
				UserUpdated(this, e);
			}
		}

		private void OnUserUpdating(UserEventArgs e)
		{
			if (UserUpdating != null)
			{
				UserUpdating(this, e);
			}
		}

        #region Nested type: IUserNameIndexAlreadyExistsException

        /// <summary>
        /// Thrown by CheckUniqueIndexUser when a different user already has the same UserName.
        /// </summary>
        [Serializable()]
		public class IUserNameIndexAlreadyExistsException : IndexAlreadyExistsException
		{
			public IUserNameIndexAlreadyExistsException() {}
			public IUserNameIndexAlreadyExistsException(string message) : base(message) {}
			public IUserNameIndexAlreadyExistsException(string message, Exception inner) : base(message, inner) { }
			/// <summary>
			/// Serialization constructor that the Serializable attribute needs so the exception can
			/// be rebuilt from serialized data.
			/// </summary>
			protected IUserNameIndexAlreadyExistsException(SerializationInfo info, StreamingContext context) : base(info, context) {}
		}
		#endregion

		#region Nested type: RoleForeignKeyNotFoundException

		/// <summary>
		/// Thrown when a role row names a role that does not exist in Role.
		/// </summary>
		[Serializable()]
		public class RoleForeignKeyNotFoundException : ForeignKeyNotFoundException
		{
			public RoleForeignKeyNotFoundException() {}
			public RoleForeignKeyNotFoundException(string message) : base(message) {}
			public RoleForeignKeyNotFoundException(string message, Exception inner) : base(message, inner) { }
			protected RoleForeignKeyNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) {}
		}
		#endregion

		#region Nested type: RoleUserDataChangedException

		/// <summary>
		/// Thrown when the RoleUser pair being updated or deleted no longer exists.
		/// </summary>
		[Serializable()]
		public class RoleUserDataChangedException : DataChangedException
		{
			public RoleUserDataChangedException() {}
			public RoleUserDataChangedException(string message) : base(message) {}
			public RoleUserDataChangedException(string message, Exception inner) : base(message, inner) { }
			protected RoleUserDataChangedException(SerializationInfo info, StreamingContext context) : base(info, context) {}
		}
		#endregion

		#region Nested type: RoleUserDataLockedException

		/// <summary>
		/// Thrown when another session holds the lock on the RoleUser row.
		/// </summary>
		[Serializable()]
		public class RoleUserDataLockedException : DataLockedException
		{
			public RoleUserDataLockedException() {}
			public RoleUserDataLockedException(string message) : base(message) {}
			public RoleUserDataLockedException(string message, Exception inner) : base(message, inner) { }
			protected RoleUserDataLockedException(SerializationInfo info, StreamingContext context) : base(info, context) {}
		}
		#endregion

		#region Nested type: RoleUserDuplicateKeyException

		/// <summary>
		/// Thrown when the (UserId, RoleId) pair being inserted already exists.
		/// </summary>
		[Serializable()]
		public class RoleUserDuplicateKeyException : DuplicateKeyException
		{
			public RoleUserDuplicateKeyException() {}
			public RoleUserDuplicateKeyException(string message) : base(message) {}
			public RoleUserDuplicateKeyException(string message, Exception inner) : base(message, inner) { }
			protected RoleUserDuplicateKeyException(SerializationInfo info, StreamingContext context) : base(info, context) {}
		}
		#endregion

		#region Nested type: RoleUserEventArgs

		/// <summary>
		/// Arguments for the RoleUser events: the row and the statement type it is being saved
		/// with.
		/// </summary>
		public class RoleUserEventArgs : EventArgs
		{
			StatementType m_statementType;
			UserRolesDataSet.RoleUserRow m_dataRow;
			public RoleUserEventArgs(UserRolesDataSet.RoleUserRow row, StatementType statementType)
			{
				m_dataRow = row;
				m_statementType = statementType;
			}
			public StatementType StatementType { get { return m_statementType; } }

			/// <summary>
			/// Assigning Row changes only this arguments object; the adapter keeps writing its own
			/// rowRoleUser.
			/// </summary>
			public UserRolesDataSet.RoleUserRow Row 
			{
				get { return m_dataRow; }
				set { m_dataRow = value; }
			}
		}
		#endregion

		#region Nested type: RoleUserUpdateEventHandler

		/// <summary>
		/// Handler signature shared by RoleUserUpdating and RoleUserUpdated.
		/// </summary>
		public delegate void RoleUserUpdateEventHandler(object sender, RoleUserEventArgs e);
		#endregion

		#region Nested type: UserDataChangedException

		/// <summary>
		/// Thrown when the stored user row is missing or differs from the snapshot taken when it
		/// was loaded.
		/// </summary>
		[Serializable()]
		public class UserDataChangedException : DataChangedException
		{
			public UserDataChangedException() {}
			public UserDataChangedException(string message) : base(message) {}
			public UserDataChangedException(string message, Exception inner) : base(message, inner) { }
			protected UserDataChangedException(SerializationInfo info, StreamingContext context) : base(info, context) {}
		}
		#endregion

		#region Nested type: UserDataLockedException

		/// <summary>
		/// Thrown when another session holds the lock on the user row.
		/// </summary>
		[Serializable()]
		public class UserDataLockedException : DataLockedException
		{
			public UserDataLockedException() {}
			public UserDataLockedException(string message) : base(message) {}
			public UserDataLockedException(string message, Exception inner) : base(message, inner) { }
			protected UserDataLockedException(SerializationInfo info, StreamingContext context) : base(info, context) {}
		}
		#endregion

		#region Nested type: UserEventArgs

		/// <summary>
		/// Arguments for the User events: the row and its statement type.
		/// </summary>
		public class UserEventArgs : EventArgs
		{
			StatementType m_statementType;
			UserRolesDataSet.UserRow m_dataRow;
			public UserEventArgs(UserRolesDataSet.UserRow row, StatementType statementType)
			{
				m_dataRow = row;
				m_statementType = statementType;
			}
			public StatementType StatementType { get { return m_statementType; } }

			/// <summary>
			/// As for RoleUserEventArgs, assigning Row does not change which row is saved.
			/// </summary>
			public UserRolesDataSet.UserRow Row 
			{
				get { return m_dataRow; }
				set { m_dataRow = value; }
			}
		}
		#endregion

		#region Nested type: UserNotFoundException

		/// <summary>
		/// Thrown by Fill(UserRolesDataSet, int) when no user has the requested id.
		/// </summary>
		[Serializable()]
		public class UserNotFoundException : DataNotFoundException
		{
			public UserNotFoundException() {}
			public UserNotFoundException(string message) : base(message) {}
			public UserNotFoundException(string message, Exception inner) : base(message, inner) { }
			protected UserNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) {}
		}
		#endregion

		#region Nested type: UserUpdateEventHandler

		/// <summary>
		/// Handler signature shared by UserUpdating and UserUpdated.
		/// </summary>
		public delegate void UserUpdateEventHandler(object sender, UserEventArgs e);
		#endregion

		/// <summary>
		/// Disposes the data store at the end of each call; the dataset and its rows are not
		/// touched, and the next call's InitializeMembers builds a new store.
		/// </summary>
		protected void Cleanup()
		{
			dsDefault.Dispose();
		}
		/// <summary>
		/// Resets every per-call field to its starting value and resolves the transaction, so no
		/// state from an earlier call carries into this one.
		/// </summary>
		void Initialize()
		{
			resourceManager = Vallevan.Utils.ResourceManager.Instance;
			// Table display names come from the "Vallevan.Tables" resources of the executing
			// assembly.
			resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", Assembly.GetExecutingAssembly());
			RcdFound7 = 0;
			scmdbuf = "";
			recordCount = 0;
			_Gxremove = false;
			_Gxremove41 = false;
			RcdFound6 = 0;
			m_SubSelTopString6 = "";
			m_WhereStringSub = "";
			m__UserPasswordPrevious = new byte[1];
			m__UserFullNameOriginal = new object();
			m__UserNameOriginal = new object();
			m__UserPasswordOriginal = new object();
			m__UserCanLoginOriginal = new object();
			m__UserCommentOriginal = new object();
			m__UserCreationDateOriginal = new object();
			m__UserEmailOriginal = new object();
			m__UserIsApprovedOriginal = new object();
			m__UserLastActivityDateOriginal = new object();
			m__UserLastLockoutDateOriginal = new object();
			m__UserLastLoginDateOriginal = new object();
			m__UserPasswordQuestionOriginal = new object();
			m__UserPasswordAnswerOriginal = new object();
			m__UserLastPasswordChangedDateOriginal = new object();
			_Condition =false;
			IsModified=0;
			m_WhereString="";
            // A transaction set through Transaction is kept; otherwise whatever the named thread
            // slot holds is used and remembered, so a slot value that changes is picked up on the
            // next call.
            if (Transaction == null || Transaction == m_SlotTransaction)
            {
                Transaction = m_SlotTransaction = (IDbTransaction)System.Threading.Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
            }

        }
	}
}
