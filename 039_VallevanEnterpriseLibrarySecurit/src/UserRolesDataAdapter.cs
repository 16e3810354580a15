/*
 * Loads User rows and their RoleUser links from MySQL into a typed UserRolesDataSet, and writes
 * the data set's changes back. Each fill or count call first asks the library cache. On a miss it
 * builds a fresh DataStore through InitializeMembers, runs a User scan that pages with LIMIT, adds
 * each user and reads its role links through a join to Role, then disposes the store in Cleanup.
 * Update walks changed User rows inside one transaction and handles each user's changed RoleUser
 * rows nested under it, with FOR UPDATE concurrency checks, password hashing and Updating/Updated
 * events. The current rows, mode and readers live in instance fields that each step reads and
 * writes in turn.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Resources;
using System.Reflection;
using System.Threading;

using System.Runtime.Serialization;
using System.Runtime.CompilerServices;

using Vallevan;
using Vallevan.Data;
using Vallevan.Utils;
using Vallevan.Caching;

using Vallevan.EnterpriseLibrary.Security.Database.DataSets;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL 
{
	/// <summary>
	/// DataAdapter object for Business Component UserRoles.
	///  With MySQL DataBase engine.
	/// </summary>
	public class UserRolesDataAdapter : IDataAdapter, IUserRolesDataAdapter
	{
		/// <summary>
		/// The data set every load and save step reads and writes. InitializeMembers sets a
		/// throwaway one, and the public methods then point it at the caller's data set.
		/// </summary>
		UserRolesDataSet UserRolesSet;
		/// <summary>
		/// Transaction passed to GetReadWriteConnection. Initialize replaces it with the thread's
		/// slot transaction only when it is null or still equals m_SlotTransaction, so a value set
		/// through the Transaction property is kept.
		/// </summary>
		IDbTransaction daCurrentTransaction;
		/// <summary>
		/// Last transaction taken from the named thread data slot; Initialize uses it to tell a
		/// slot value from one the caller set.
		/// </summary>
		IDbTransaction m_SlotTransaction;
		/// <summary>
		/// Current RoleUser row that the RoleUser scan, load, check and write steps all work on;
		/// ProcessNestedLevelRoleuser and CreateNewRowRoleuser set it.
		/// </summary>
		UserRolesDataSet.RoleUserRow rowRoleUser;
		/// <summary>
		/// Current User row, shared the same way by the User steps; during Update, ReadRowUser may
		/// swap it for the row returned for a deleted row.
		/// </summary>
		UserRolesDataSet.UserRow rowUser;
		/// <summary>
		/// Created once by GetFillParameters; when its first value is set, Fill(UserRolesDataSet)
		/// parses it as the UserId to load.
		/// </summary>
		DbParameter[] fillDataParameters;
		public delegate void RoleUserUpdateEventHandler(object sender, RoleUserEventArgs e);
		/// <summary>
		/// RoleUserUpdated is raised after a RoleUser statement has been sent, and RoleUserUpdating
		/// just before it, from AfterConfirmRoleuser.
		/// </summary>
		public event RoleUserUpdateEventHandler RoleUserUpdated;
		public event RoleUserUpdateEventHandler RoleUserUpdating;
		public delegate void UserUpdateEventHandler(object sender, UserEventArgs e);
		/// <summary>
		/// On insert and update, UserUpdating fires before the password is hashed, so its handlers
		/// see the unhashed bytes; UserUpdated fires after the User statement and before the user's
		/// role links are written.
		/// </summary>
		public event UserUpdateEventHandler UserUpdated;
		public event UserUpdateEventHandler UserUpdating;
		/// <summary>
		/// Set to 1 by ScanLoadUser or GetByPrimaryKey when a User row was read, and reset to 0
		/// before each read. LoadDataUser sets it back to 1 if any row was loaded, and FillByUserId
		/// uses it to report found or not.
		/// </summary>
		Int16 RcdFound7;
		/// <summary>
		/// Same flag for the RoleUser scan; LoadDataRoleuser loops while it is nonzero.
		/// </summary>
		Int16 RcdFound6;
		Int16 IsModified;
		int recordCount;
		String scmdbuf;
		/// <summary>
		/// Column list for every User scan. Its order fixes the reader indexes 0 to 14 used by
		/// ScanLoadUser, so a column added here must also be read there at the matching index.
		/// </summary>
		readonly String m_SelectString7 = "TM1.`UserId`, TM1.`UserFullName`, TM1.`UserName`, TM1.`UserCanLogin`, TM1.`UserComment`, TM1.`UserCreationDate`, TM1.`UserEmail`, TM1.`UserIsApproved`, TM1.`UserLastActivityDate`, TM1.`UserLastLockoutDate`, TM1.`UserLastLoginDate`, TM1.`UserPasswordQuestion`, TM1.`UserLastPasswordChangedDate`, TM1.`UserPassword`, TM1.`UserPasswordAnswer`";
		String m_WhereString;
		Boolean _Gxremove;
		Boolean _Gxremove41;
		Boolean _Condition;
		/// <summary>
		/// Password bytes as last stored, read from the row's original version in ReadRowUser;
		/// BeforeUpdateUser hashes the current password only when it differs from these bytes.
		/// </summary>
		byte[] m__UserPasswordPrevious;
		/// <summary>
		/// Each row whose password was replaced by its hash during Update, paired with the value
		/// before hashing, so the catch block can put the unhashed values back after a rollback.
		/// </summary>
		List<KeyValuePair<UserRolesDataSet.UserRow, byte[]>> m__UserPasswordsBeforeHash = new List<KeyValuePair<UserRolesDataSet.UserRow, byte[]>>();
	
		/// <summary>
		/// Created anew by each InitializeMembers call and disposed by Cleanup, so each operation
		/// works on its own store and connection.
		/// </summary>
		DataStore dsDefault;
		System.Resources.ResourceManager resourceManager;
		System.Resources.ResourceManager resourceManagerTables;
		ReadWriteConnection connDefault;
		ReadWriteCommand cmUserSelect1;
		IDataReader UserSelect1;
		ReadWriteCommand cmUserSelect2;
		IDataReader UserSelect2;
		ReadWriteCommand cmUserSelect3;
		IDataReader UserSelect3;
		ReadWriteCommand cmRoleUserSelect2;
		IDataReader RoleUserSelect2;
		ReadWriteCommand cmUserSelect7;
		IDataReader UserSelect7;
		/// <summary>
		/// Statement kind of the row now being handled; the sentence-case, concurrency and event
		/// steps branch on it.
		/// </summary>
		StatementType Gx_mode;
		StatementType sMode6;
		StatementType sMode7;
		/// <summary>
		/// Values of the User row as first read, captured by ReadRowUser;
		/// CheckOptimisticConcurrencyUser compares each of them with the locked database row.
		/// </summary>
		Object m__UserFullNameOriginal;
		Object m__UserNameOriginal;
		Object m__UserPasswordOriginal;
		Object m__UserCanLoginOriginal;
		Object m__UserCommentOriginal;
		Object m__UserCreationDateOriginal;
		Object m__UserEmailOriginal;
		Object m__UserIsApprovedOriginal;
		Object m__UserLastActivityDateOriginal;
		Object m__UserLastLockoutDateOriginal;
		Object m__UserLastLoginDateOriginal;
		Object m__UserPasswordQuestionOriginal;
		Object m__UserPasswordAnswerOriginal;
		Object m__UserLastPasswordChangedDateOriginal;
		ReadWriteCommand m_Command;

		/// <summary>
		/// Dependency Injection Constructor for UserRolesDataAdapter
		/// </summary>
		public UserRolesDataAdapter()
		{
		}
		/// <summary>
		/// Initialize all objects.
		/// </summary>
		void InitializeMembers()
		{
			// This data set is only a placeholder: each public method replaces UserRolesSet with
			// the caller's data set right after this call.
			UserRolesSet = new UserRolesDataSet();
			this.Initialize();
			// Initialize runs first because it picks the transaction that is later passed to
			// GetReadWriteConnection; the DataStore is given the same thread slot name.
			dsDefault = new DataStore(new MySQLDriverHandler(), "MySQLDriverCS", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
		}		

		/// <summary>
		/// Gets or sets the IDbTransaction to use on this DataAdapter's
		///  operations.
		/// </summary>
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
		/// Fixed to Passthrough, and the setter ignores any value; MissingSchemaAction below
		/// follows the same pattern, fixed to Ignore.
		/// </summary>
		public MissingMappingAction MissingMappingAction
		{
			get
			{
				return MissingMappingAction.Passthrough;
			}
			set
			{
				// Do nothing
			}
		}

		public MissingSchemaAction MissingSchemaAction
		{
			get
			{
				return MissingSchemaAction.Ignore;
			}
			set
			{
				// Do nothing
			}
		}
		/// <summary>
		/// Returns a new empty collection on each get, so mappings a caller adds are not kept and
		/// play no part in Fill or Update.
		/// </summary>
		public ITableMappingCollection TableMappings
		{
			get
			{
				DataTableMappingCollection tableMappings = new DataTableMappingCollection();
				return tableMappings;
			}
		}

		/// <summary>
		/// Makes no schema changes and ignores schemaType; it returns the tables the data set
		/// already has, in collection order.
		/// </summary>
		public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
		{
			DataTable[] dataTables = new DataTable[dataSet.Tables.Count];
			dataSet.Tables.CopyTo(dataTables, 0);
            		
			return dataTables;
		}

		/// <summary>
		/// Reads UserId from the record and loads that user; the unboxing cast throws
		/// InvalidCastException unless the field holds a boxed Int32.
		/// </summary>
		public virtual int Fill(UserRolesDataSet dataSet, IDataRecord dataRecord)
		{
			return this.Fill(dataSet, (int)dataRecord["UserId"]);
		}

		/// <summary>
		/// Same as the IDataRecord overload, taking UserId from a data row.
		/// </summary>
		public virtual int Fill(UserRolesDataSet dataSet, DataRow dataRecord)
		{
			return this.Fill(dataSet, (int)dataRecord["UserId"]);
		}

		/// <summary>
		/// Fills the UserRolesDataSet with the User of the supplied key.
		///  An exception is thrown if no such User exists.
		/// </summary>
		/// <param name="UserId">INFERRED.</param>
		public virtual int Fill(UserRolesDataSet dataSet, Int32 userId)
		{
			// FillByUserId reports false only when the query found no row, and a cache hit counts
			// as found. The exception message is the 'inex' resource formatted with the User table
			// name from the tables resource.
			if (this.FillByUserId(dataSet, userId) == false)
				throw new UserNotFoundException(String.Format(CultureInfo.InvariantCulture, resourceManager.GetString("inex"), resourceManagerTables.GetString("User")));
			// Returns 0 rather than a row count.
			return 0;
		}

		public virtual int Fill(UserRolesDataSet dataSet)
		{
			// Example: after GetFillParameters()[0].Value = 7, this branch parses "7" and loads
			// user 7, throwing UserNotFoundException if no such user exists.
			if (fillDataParameters != null && fillDataParameters[0].Value != null)
			{
				Fill(dataSet, Int32.Parse(fillDataParameters[0].Value.ToString()));
			}
			else
			{
				// This path is taken only when no fill parameters or no value are set. With
				// GetFillParameters called and a value set, Fill parses the first parameter's value
				// as UserId and loads that single user.
				if (EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "Fill", FillMethod.Single, new string[0], new object[0]))
					return 0;

				// On a cache miss, all users are read and the filled data set is cached under the
				// key 'Fill' with no key values.
				try
				{
					InitializeMembers();
					connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
					UserRolesSet = dataSet;

					// With startRow 0 and maxRows -1, the query gets no LIMIT, and LoadDataUser's
					// counter can never equal -1, so every user and all of their role links are
					// loaded.
					LoadChildUser(0, -1);
					// AcceptChanges marks the loaded rows Unchanged, so a later Update sees only
					// edits made after the fill.
					dataSet.AcceptChanges();

					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "Fill", FillMethod.Single, new string[0], new object[0], Configuration.Cache.PrettyOften);
				}
				finally
				{
					// Runs even when loading throws, disposing this call's DataStore.
					Cleanup();
				}
			}
			return 0;
		}

		/// <summary>
		/// Executes a select command on the UserRolesDataSet and returns a UserRolesDataSet, 
		///  limiting results by Primary Key.
		///  No business logic or validation logic is executed.
		/// </summary>
		/// <param name="userId">INFERRED.</param>
		public virtual bool FillByUserId(UserRolesDataSet dataSet, Int32 userId)
		{
			// The cache key is the method name plus UserId; a hit fills dataSet, skips the query
			// and returns true.
			if (EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillByUserId", FillMethod.ByPrimaryKey, new string[] { "UserId" }, new object[] { userId }) == false)
			{
				InitializeMembers();
                connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				this.UserRolesSet = dataSet;
				// A detached row, never added to the table, carries the key that ScanByUserId
				// binds; ScanLoadUser then fills this same row from the reader.
				rowUser = this.UserRolesSet.User.NewUserRow();
				rowUser.UserId = userId;

				try
				{
					LoadByUserId(0, -1);

					dataSet.AcceptChanges();

					// Only a found user is cached, so a missing id is queried again on the next
					// call instead of being served as an empty hit.
					if (RcdFound7 != 0)
						EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillByUserId", FillMethod.ByPrimaryKey, new string[] { "UserId" }, new object[] { userId }, Configuration.Cache.PrettyOften);	
				}
				finally
				{
					Cleanup();
				}
				// RcdFound7 can still be read after Cleanup because it is a field, set by
				// LoadDataUser.
				if (RcdFound7 == 0)
					return false;
			}

			return true;
		}

		/// <summary>
		/// Executes a select command on the UserRolesDataSet and returns a UserRolesDataSet, 
		///  limiting results by the supplied UserName.
		///  No business logic or validation logic is executed.
		/// </summary>
		/// <param name="userName">INFERRED.</param>
		public virtual int FillByUserName(UserRolesDataSet dataSet, String userName)
		{
			if (EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillByUserName", FillMethod.ByUniqueIndex, new string[] { "UserName" }, new object[] { userName }) == false)
			{
				InitializeMembers();
                connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				this.UserRolesSet = dataSet;
				rowUser = this.UserRolesSet.User.NewUserRow();
				// The row only carries the name for ScanByUserName to bind; matching is SQL
				// equality on UserName.
				rowUser.UserName = userName;

				try
				{
					LoadByUserName(0, -1);

					dataSet.AcceptChanges();

					// Unlike FillByUserId, the result is cached even when no user matched, and the
					// method returns 0 either way; callers check the User table to see whether a
					// row arrived.
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillByUserName", FillMethod.ByUniqueIndex, new string[] { "UserName" }, new object[] { userName }, Configuration.Cache.PrettyOften);	
				}
				finally
				{
					Cleanup();
				}
			}

			return 0;
		}

		/// <summary>
		/// Executes a select command on the UserRolesDataSet and returns a FillPageByUserName.  
		///  limiting results by UserName.   Useful for data paging.
		///  No business logic or validation logic is executed.
		/// </summary>
		/// <param name="UserName">INFERRED.</param>
		public virtual int FillPageByUserName(UserRolesDataSet dataSet, String userName, int startRow, int maxRows)
		{
			// startRow and maxRows are part of the cache key, so each page is cached separately.
			if (EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPageByUserName", FillMethod.PageByUniqueIndex, new string[] { "UserName" }, new object[] { userName }, startRow, maxRows) == false)
			{
				InitializeMembers();
                connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				this.UserRolesSet = dataSet;
				rowUser = this.UserRolesSet.User.NewUserRow();
				rowUser.UserName = userName;

				try
				{
					// Example: startRow 20 and maxRows 10 make ScanByUserName append LIMIT 20,10,
					// and LoadDataUser stops after 10 rows.
					LoadByUserName(startRow, maxRows);

					dataSet.AcceptChanges();

					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPageByUserName", FillMethod.PageByUniqueIndex, new string[] { "UserName" }, new object[] { userName }, startRow, maxRows, Configuration.Cache.PrettyOften);	
				}
				finally
				{
					Cleanup();
				}
			}

			return 0;
		}

		/// <summary>
		/// Returns the number of rows effected by select command on the
		///  UserRolesDataSet for the supplied UserName using no business rules.
		///  No business logic or validation logic is executed.
		/// </summary>
		/// <param name="UserName">INFERRED.</param>
		public virtual int GetRecordCountByUserName(String userName)
		{
			// Counts are not cached; each call runs COUNT(*) on a fresh DataStore.
			try
			{
				InitializeMembers();
				return GetInternalRecordCountByUserName(userName);
			}
			finally
			{
				Cleanup();
			}
		}

		private int GetInternalRecordCountByUserName(String userName)
		{
			this.connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			// Counts exact matches of UserName in the User table without loading any rows.
			this.cmUserSelect1 = connDefault.GetCommand("SELECT COUNT(*) FROM `User` WHERE `UserName` = @UserName ", false);
			// The parameter is added only when the command comes back without one and is then
			// bound by position, so a returned command that already has it keeps a single
			// parameter.
			if (cmUserSelect1.IDbCommand.Parameters.Count == 0)
				cmUserSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserName", DbType.AnsiString));
			cmUserSelect1.SetParameter(0, userName);
			UserSelect1 = cmUserSelect1.FetchData();
			// Column 0 is read with no prior Read call, relying on FetchData having positioned the
			// reader on the result row; a NULL count becomes 0.
			recordCount = (UserSelect1.IsDBNull(0) ? 0 : (Int32)UserSelect1.GetInt32(0));
			UserSelect1.Close();
			
			return recordCount;
		}

		/// <summary>
		/// Executes a select command on the UserRolesDataSet and returns a UserRolesDataSet, 
		///  limiting results by the supplied UserEmail.
		///  No business logic or validation logic is executed.
		/// </summary>
		/// <param name="userEmail">INFERRED.</param>
		public virtual int FillByUserEmail(UserRolesDataSet dataSet, String userEmail)
		{
			// Same flow as FillByUserName, with UserEmail as the key; results are cached, empty
			// ones included.
			if (EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillByUserEmail", FillMethod.ByUniqueIndex, new string[] { "UserEmail" }, new object[] { userEmail }) == false)
			{
				InitializeMembers();
                connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				this.UserRolesSet = dataSet;
				rowUser = this.UserRolesSet.User.NewUserRow();
				rowUser.UserEmail = userEmail;

				try
				{
					LoadByUserEmail(0, -1);

					dataSet.AcceptChanges();

					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillByUserEmail", FillMethod.ByUniqueIndex, new string[] { "UserEmail" }, new object[] { userEmail }, Configuration.Cache.PrettyOften);	
				}
				finally
				{
					Cleanup();
				}
			}

			return 0;
		}

		/// <summary>
		/// Executes a select command on the UserRolesDataSet and returns a FillPageByUserEmail.  
		///  limiting results by UserEmail.   Useful for data paging.
		///  No business logic or validation logic is executed.
		/// </summary>
		/// <param name="UserEmail">INFERRED.</param>
		public virtual int FillPageByUserEmail(UserRolesDataSet dataSet, String userEmail, int startRow, int maxRows)
		{
			// Each page of an email lookup is cached under its own startRow and maxRows.
			if (EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPageByUserEmail", FillMethod.PageByUniqueIndex, new string[] { "UserEmail" }, new object[] { userEmail }, startRow, maxRows) == false)
			{
				InitializeMembers();
                connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				this.UserRolesSet = dataSet;
				rowUser = this.UserRolesSet.User.NewUserRow();
				rowUser.UserEmail = userEmail;

				try
				{
					LoadByUserEmail(startRow, maxRows);

					dataSet.AcceptChanges();

					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPageByUserEmail", FillMethod.PageByUniqueIndex, new string[] { "UserEmail" }, new object[] { userEmail }, startRow, maxRows, Configuration.Cache.PrettyOften);	
				}
				finally
				{
					Cleanup();
				}
			}

			return 0;
		}

		/// <summary>
		/// Returns the number of rows effected by select command on the
		///  UserRolesDataSet for the supplied UserEmail using no business rules.
		///  No business logic or validation logic is executed.
		/// </summary>
		/// <param name="UserEmail">INFERRED.</param>
		public virtual int GetRecordCountByUserEmail(String userEmail)
		{
			try
			{
				InitializeMembers();
				return GetInternalRecordCountByUserEmail(userEmail);
			}
			finally
			{
				Cleanup();
			}
		}

		private int GetInternalRecordCountByUserEmail(String userEmail)
		{
			this.connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			// Same counting query as for UserName, run on the UserEmail column and bound with
			// SetParameterString.
			this.cmUserSelect2 = connDefault.GetCommand("SELECT COUNT(*) FROM `User` WHERE `UserEmail` = @UserEmail ", false);
			if (cmUserSelect2.IDbCommand.Parameters.Count == 0)
				cmUserSelect2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserEmail", DbType.AnsiString));
			cmUserSelect2.SetParameterString(0, userEmail);
			UserSelect2 = cmUserSelect2.FetchData();
			recordCount = (UserSelect2.IsDBNull(0) ? 0 : (Int32)UserSelect2.GetInt32(0));
			UserSelect2.Close();
			
			return recordCount;
		}

		/// <summary>
		/// Executes a Fill Command for the UserRolesDataSet 
		///  business component and returns a DataSet.
		///  No business logic or validation logic is executed.
		/// </summary>
		public virtual int Fill(DataSet dataSet)
		{
			// A typed UserRolesDataSet is filled directly. Any other data set gets all users
			// loaded into a new typed set, which is then merged into it with DataSet.Merge.
			UserRolesSet = dataSet as UserRolesDataSet;
			if (UserRolesSet != null)
				return this.Fill(UserRolesSet);
			
			UserRolesSet = new UserRolesDataSet();
			// Both branches return 0 rather than a row count.
			Fill(UserRolesSet);
			dataSet.Merge(UserRolesSet);
			
			return 0;
		}

		public virtual int FillPage(UserRolesDataSet dataSet, int startRow, int maxRows)
		{
			// Pages over all users ordered by UserId. Example: startRow 0 and maxRows 25 give
			// LIMIT 25, while startRow 50 and maxRows 25 give LIMIT 50,25.
			if (EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPage", FillMethod.Page, new string[0], new object[0], startRow, maxRows) == false)
			{
				InitializeMembers();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				this.UserRolesSet = dataSet;

				try
				{
					LoadChildUser(startRow, maxRows);

					dataSet.AcceptChanges();

					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPage", FillMethod.Page, new string[0], new object[0], startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

		/// <summary>
		/// Executes a select command on the UserRolesDataSet and returns the number of rows,
		///  effected by the command.  No primary keys or unique indexes are used.
		///  All records will be counted.
		///  No business logic or validation logic is executed.
		/// </summary>
		public virtual int GetRecordCount()
		{
			try
			{
				InitializeMembers();
				return GetInternalRecordCount();
			}
			finally
			{
				Cleanup();
			}
		}

		private int GetInternalRecordCount()
		{
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			// Counts every row in User, with no filter.
			cmUserSelect3 = connDefault.GetCommand("SELECT COUNT(*) FROM `User` ", false);
			UserSelect3 = cmUserSelect3.FetchData();
			recordCount = (UserSelect3.IsDBNull(0) ? 0 : (Int32)UserSelect3.GetInt32(0));
			UserSelect3.Close();
			
			return recordCount;
		}
		
		/// <summary>
		/// Retrieve the parameters used by the fill method.
		/// This is useful when different structures need to be returned by the same linq,
		/// and you wish to Fill a custom DataSet or need to pass a filter parameter to the fill method.
		/// </summary>
		public virtual IDataParameter[] GetFillParameters()
		{
			// Built once per adapter and then returned as the same array, so a value the caller
			// sets on it stays for Fill(UserRolesDataSet) to read.
			if (fillDataParameters == null)
			{
				// DbProviderFactories.GetFactory throws if no provider is registered under the
				// invariant name MySQLDriverCS.
				DbProviderFactory m_DbProviderFactory = DbProviderFactories.GetFactory("MySQLDriverCS");
				DbParameter m_Parameter;
				m_Parameter = m_DbProviderFactory.CreateParameter();
				m_Parameter.ParameterName = "UserId";
				m_Parameter.DbType = DbType.Int32;
				fillDataParameters = new DbParameter[] { m_Parameter };
			}
			return fillDataParameters;
		}

		/// <summary>
		/// Executes the respective command for each row inserted,
		///  updated, or deleted within the UserRolesDataSet
		///  changeset and executed by a Linq command(ReadWriteCommand).
		/// </summary>
		public virtual int Update(DataSet dataSet)
		{
			// InitializeMembers runs before the type test because the ArgumentException path below
			// needs resourceManager for its message.
			InitializeMembers();
			UserRolesSet = dataSet as UserRolesDataSet;
			this.connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			if (UserRolesSet != null)
			{
				try
				{
					// All User and RoleUser statements of this call run inside this one
					// transaction on connDefault.
					connDefault.BeginTransaction();
					// The list starts empty, so it holds only passwords hashed during this call.
					m__UserPasswordsBeforeHash.Clear();
					// Foreach information LEVEL, Processing New and Deleted Rows
					// User
					foreach (UserRolesDataSet.UserRow row in UserRolesSet.User)
					{
						rowUser = row as UserRolesDataSet.UserRow;
						// Rows that Helpers.IsRowChanged does not select are skipped, and their
						// RoleUser rows with them, since role links are written only from inside
						// InsertUser, UpdateUser or Delete.
						if (Helpers.IsRowChanged(rowUser))
						{
							// ReadRowUser sets Gx_mode, captures the original values, sets
							// _Gxremove and may replace rowUser, so it must run before the state
							// tests below.
							ReadRowUser();
							// If Insert statement
							if (rowUser.RowState == DataRowState.Added)
							{
								// Insert User Record
								InsertUser();
							}
							else
							{
								// A deleted row is recognised through _Gxremove, which ReadRowUser
								// set from the row state before rowUser was replaced.
								if (_Gxremove)
								{
									Delete();
								}
								else
								{
									// Update User Record
									UpdateUser();
								}
							}
						}
					}
					// The cache is refreshed only after Commit and before AcceptChanges, so it still
					// sees the row states and a failed Commit leaves the pending changes in the data set.
					connDefault.Commit();
					EnterpriseLibrary.Instance.GetCache().Update(UserRolesSet, Configuration.Cache.PrettyOften);
					// Accept all new and Deleted rows after successful Transaction
					dataSet.AcceptChanges();
				}
				catch(Exception)
				{
					// After the rollback, every password hashed in this call is put back to its
					// value before hashing, so the data set again holds what the caller set and a
					// retry hashes it only once.
					connDefault.Rollback();
					foreach (KeyValuePair<UserRolesDataSet.UserRow, byte[]> entry in m__UserPasswordsBeforeHash)
						entry.Key.UserPassword = entry.Value;
					m__UserPasswordsBeforeHash.Clear();
					// The exception is rethrown unchanged; AcceptChanges has not run, so the row
					// states still show the pending changes.
					throw;
				}
				// Release Database Resources
				finally
				{
					Cleanup();
				}
			}
			else
				// If user tried to save a null DataSet, throw an exception.
				throw new ArgumentException(resourceManager.GetString("nulldset"));
			// The ArgumentException is thrown whenever the argument is not a UserRolesDataSet, a
			// null argument included; on success the method returns 0 rather than a row count.
			return 0;
		}

		#region RoleUser
		/// <summary>
		/// Called for each row the RoleUser scan reads. Because ScanLoadRoleuser has set Gx_mode to
		/// Select, the sentence-case step in OnLoadActionsRoleuser leaves RoleName as it was read.
		/// </summary>
		private void LoadRowRoleuser()
		{
			OnLoadActionsRoleuser();
			AddRowRoleuser();
		}

		private void ReadRowRoleuser()
		{
			// Sets Gx_mode from the row state and flags deleted rows in _Gxremove41, which
			// ProcessNestedLevelRoleuser tests after this call.
			Gx_mode = Mode.FromRowState(rowRoleUser.RowState);
			_Gxremove41 = (rowRoleUser.RowState == DataRowState.Deleted);
			if (_Gxremove41)
			{
				// ADO.NET refuses to read the current values of a deleted row, so later steps work
				// on the row returned by DataSetUtil.CloneOriginalDataRow instead.
				rowRoleUser =(UserRolesDataSet.RoleUserRow) Vallevan.Utils.DataSetUtil.CloneOriginalDataRow(rowRoleUser);
			}
		}

		private void OnLoadActionsRoleuser()
		{
			// On insert and update, RoleName is passed through StringUtil.ToSentenceCase; other
			// modes leave it unchanged.
			if (!rowRoleUser.IsRoleNameNull())
			{
				if (Gx_mode == StatementType.Insert || Gx_mode == StatementType.Update)
				{
					rowRoleUser.RoleName = StringUtil.ToSentenceCase(rowRoleUser.RoleName);
				}
			}
		}

		/// <summary>
		/// Prepares a RoleUser row for writing. On insert and update, RoleName is sentence-cased,
		/// and then the matching RoleId is looked up by that converted name. A null RoleName skips
		/// the lookup: RoleName is set to an empty string and RoleId stays as it was.
		/// </summary>
		private void CheckExtendedTableRoleuser()
		{
			if (!rowRoleUser.IsRoleNameNull())
			{
				if (Gx_mode == StatementType.Insert || Gx_mode == StatementType.Update)
				{
					rowRoleUser.RoleName = StringUtil.ToSentenceCase(rowRoleUser.RoleName);
				}
			}
			// Using cursors
			if (!rowRoleUser.IsRoleNameNull())
			{
				ReadWriteCommand m_Command;
				IDataReader m_DataReader;
				// The name in the row decides which role is linked, because the RoleId already in
				// the row is overwritten with the looked-up value.
				m_Command = connDefault.GetCommand("SELECT `RoleId` FROM `Role` WHERE `RoleName` = @RoleName ", false);
				if (m_Command.IDbCommand.Parameters.Count == 0)
					m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleName", DbType.AnsiString));
				m_Command.SetParameter(0, rowRoleUser["RoleName"]);
				m_DataReader = m_Command.FetchData();
				// If no Role has this name, RoleForeignKeyNotFoundException is thrown with the
				// 'inex' message for table Role.
				if (!m_Command.HasMoreRows)
				{
					m_DataReader.Close();
					throw new UserRolesDataAdapter.RoleForeignKeyNotFoundException(String.Format(CultureInfo.InvariantCulture, resourceManager.GetString("inex"), resourceManagerTables.GetString("Role")));
				}
				rowRoleUser["RoleId"] = dsDefault.Db.GetInt32(m_DataReader, 0);
				m_DataReader.Close();
			}
			else
				rowRoleUser["RoleName"] = "";
		}

		

		/// <summary>
		/// Skipped on insert. Otherwise it selects the link by RoleId and UserId with FOR UPDATE,
		/// which in MySQL locks the row until the transaction ends.
		/// </summary>
		private void CheckOptimisticConcurrencyRoleuser()
		{
			if (Gx_mode != StatementType.Insert)
			{
				ReadWriteCommand m_Command;
				IDataReader m_DataReader;
				m_Command = connDefault.GetCommand("SELECT `UserId`, `RoleId` FROM `RoleUser` WHERE `RoleId` = @RoleId AND `UserId` = @UserId  FOR UPDATE ", false);
				if (m_Command.IDbCommand.Parameters.Count == 0)
				{
					m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleId", DbType.Int32));
					m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", DbType.Int32));
				}
				m_Command.SetParameter(0, rowRoleUser["RoleId"]);
				m_Command.SetParameter(1, rowRoleUser["UserId"]);
				m_DataReader = m_Command.FetchData();
				// A Locked command ends in RoleUserDataLockedException with the 'lock' message.
				if(m_Command.Locked)
				{
					m_DataReader.Close();
					throw new UserRolesDataAdapter.RoleUserDataLockedException(String.Format(CultureInfo.InvariantCulture, resourceManager.GetString("lock"), resourceManagerTables.GetString("RoleUser")));
				}
				// If no row comes back, the link is gone from the database, and the update or
				// delete stops with RoleUserDataChangedException.
				if ( !m_Command.HasMoreRows )
				{
					m_DataReader.Close();
					throw new UserRolesDataAdapter.RoleUserDataChangedException(String.Format(CultureInfo.InvariantCulture, resourceManager.GetString("waschg"), resourceManagerTables.GetString("RoleUser")));
				}
				m_DataReader.Close();
			}
		}

		/// <summary>
		/// Runs in this order: the concurrency check (which returns at once, since
		/// ProcessNestedLevelRoleuser set Gx_mode to Insert), the role lookup that resolves RoleId,
		/// the RoleUserUpdating event, the INSERT, then RoleUserUpdated.
		/// </summary>
		private void InsertRoleuser()
		{
			CheckOptimisticConcurrencyRoleuser();
			CheckExtendedTableRoleuser();
			AfterConfirmRoleuser();
			{
				ReadWriteCommand m_Command;
				m_Command = connDefault.GetCommand("INSERT INTO `RoleUser` (`UserId`, `RoleId`) VALUES (@UserId, @RoleId)", false);
				if (m_Command.IDbCommand.Parameters.Count == 0)
				{
					m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", DbType.Int32));
					m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleId", DbType.Int32));
				}
				// With TolerateDupKey added to the mask, a duplicate (UserId, RoleId) pair is
				// reported through DupKey, which the next lines throw as
				// RoleUserDuplicateKeyException with the 'noupdate' message.
				m_Command.ErrorMask = (ErrorMask)((int)m_Command.ErrorMask | (int)ErrorMask.TolerateDupKey);
				m_Command.SetParameter(0, rowRoleUser["UserId"]);
				m_Command.SetParameter(1, rowRoleUser["RoleId"]);
				m_Command.ExecuteStmt();
				if(m_Command.DupKey)
					throw new UserRolesDataAdapter.RoleUserDuplicateKeyException(resourceManager.GetString("noupdate"));
			}
			OnRoleUserUpdated(new RoleUserEventArgs(rowRoleUser, StatementType.Insert));
		}

		/// <summary>
		/// Both columns form the key the link is found by, so there is no SQL to send. The call
		/// still checks that the link exists and is not locked, resolves RoleId from RoleName and
		/// raises both events.
		/// </summary>
		private void UpdateRoleuser()
		{
			CheckOptimisticConcurrencyRoleuser();
			CheckExtendedTableRoleuser();
			AfterConfirmRoleuser();
			// No columns to Update.
			OnRoleUserUpdated(new RoleUserEventArgs(rowRoleUser, StatementType.Update));
		}

		private void DeleteRoleuser()
		{
			// Delete mode is set first, so the concurrency check runs its locked select instead of
			// returning as it does for Insert.
			Gx_mode = StatementType.Delete;
			CheckOptimisticConcurrencyRoleuser();
			//Delete Mode Array Controls
			OnDeleteControlsRoleuser();
			AfterConfirmRoleuser();
			{
				ReadWriteCommand m_Command;
				m_Command = connDefault.GetCommand("DELETE FROM `RoleUser`  WHERE `RoleId` = @RoleId AND `UserId` = @UserId", false);
				if (m_Command.IDbCommand.Parameters.Count == 0)
				{
					m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleId", DbType.Int32));
					m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", DbType.Int32));
				}
				// TolerateNotFound keeps a link that is already gone from failing the DELETE.
				m_Command.ErrorMask = (ErrorMask)((int)m_Command.ErrorMask | (int)ErrorMask.TolerateNotFound);
				m_Command.SetParameter(0, rowRoleUser["RoleId"]);
				m_Command.SetParameter(1, rowRoleUser["UserId"]);
				m_Command.ExecuteStmt();
			}
			// RoleUserUpdated fires before rowRoleUser.Delete is called, so handlers receive the
			// row as it was before that call.
			OnRoleUserUpdated(new RoleUserEventArgs(rowRoleUser, StatementType.Delete));
			rowRoleUser.Delete();
			sMode6 = Gx_mode; 
			Gx_mode = StatementType.Delete;
			Gx_mode = sMode6; 
		}

		

		/// <summary>
		/// Reads the role's name for the link being deleted so the row and the events carry it; if
		/// the role is gone, the name is left as it was. The sentence-case branch below does not
		/// apply, because DeleteRoleuser has set Gx_mode to Delete.
		/// </summary>
		private void OnDeleteControlsRoleuser()
		{
			IDataReader m_DataReader;
			ReadWriteCommand m_Command;
			m_Command = connDefault.GetCommand("SELECT `RoleName` FROM `Role` WHERE `RoleId` = @RoleId ", false);
			if (m_Command.IDbCommand.Parameters.Count == 0)
				m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleId", DbType.Int32));
			m_Command.SetParameter(0, rowRoleUser["RoleId"]);
			m_DataReader = m_Command.FetchData();
			if(m_Command.HasMoreRows)
			{
				rowRoleUser["RoleName"] = dsDefault.Db.GetString(m_DataReader, 0);
			}
			m_DataReader.Close();
			if (!rowRoleUser.IsRoleNameNull())
			{
				if (Gx_mode == StatementType.Insert || Gx_mode == StatementType.Update)
				{
					rowRoleUser.RoleName = StringUtil.ToSentenceCase(rowRoleUser.RoleName);
				}
			}
		}

		

		private void ScanStartRoleuser()
		{
			// Opens the role-link scan for the current user. RoleUser is inner-joined to Role, so
			// a link whose role no longer exists is not returned, and rows come ordered by RoleId.
			// The UserId is the one CreateNewRowRoleuser copied from rowUser.
			cmRoleUserSelect2 = connDefault.GetCommand("SELECT T1.`UserId`, T2.`RoleName`, T1.`RoleId` FROM (`RoleUser` T1 INNER JOIN `Role` T2 ON T2.`RoleId` = T1.`RoleId`) WHERE T1.`UserId` = @UserId ORDER BY T1.`RoleId`, T1.`UserId` ", false);
			if (cmRoleUserSelect2.IDbCommand.Parameters.Count == 0)
				cmRoleUserSelect2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", DbType.Int32));
			cmRoleUserSelect2.SetParameter(0, rowRoleUser["UserId"]);
			// ScanLoadRoleuser reads the current reader row without calling Read, so the first row
			// is the one FetchData left the reader on; later rows come from Read in
			// ScanNextRoleuser.
			RoleUserSelect2 = cmRoleUserSelect2.FetchData();
			RcdFound6 = 0;
			ScanLoadRoleuser();
		}

		private void ScanNextRoleuser()
		{
			// Advances the reader and loads the next row into rowRoleUser; once the reader is
			// exhausted, RcdFound6 stays 0.
			cmRoleUserSelect2.HasMoreRows = RoleUserSelect2.Read();
			RcdFound6 = 0;
			ScanLoadRoleuser();
		}

		/// <summary>
		/// Moves past a row without copying its values, setting only RcdFound6.
		/// </summary>
		private void SkipNextRoleuser()
		{
			cmRoleUserSelect2.HasMoreRows = RoleUserSelect2.Read();
			RcdFound6 = 0;
			if (cmRoleUserSelect2.HasMoreRows)
			{
				RcdFound6 = 1;
			}
		}

		/// <summary>
		/// Copies RoleName (column 1) and RoleId (column 2) into rowRoleUser; UserId is not read,
		/// because the new row already carries it.
		/// </summary>
		private void ScanLoadRoleuser()
		{
			Gx_mode = StatementType.Select;
			if (cmRoleUserSelect2.HasMoreRows)
			{
				RcdFound6 = 1;
				rowRoleUser["RoleName"] = dsDefault.Db.GetString(RoleUserSelect2, 1);
				rowRoleUser["RoleId"] = dsDefault.Db.GetInt32(RoleUserSelect2, 2);
				rowRoleUser["RoleName"] = dsDefault.Db.GetString(RoleUserSelect2, 1);
			}
		}

		private void ScanEndRoleuser()
		{
			RoleUserSelect2.Close();
		}

		
		private void AfterConfirmRoleuser()
		{
			// Raises RoleUserUpdating with the current Gx_mode just before the statement. Handlers
			// get the same row instance the adapter then writes, so changes they make to it are
			// sent to the database.
			OnRoleUserUpdating(new RoleUserEventArgs(rowRoleUser, Gx_mode));
		}

		

		private void AddRowRoleuser()
		{
			UserRolesSet.RoleUser.AddRoleUserRow(rowRoleUser);
		}
		#endregion RoleUser

		#region User
		private void LoadRowUser()
		{
			// Adds the user just read to the table, then loads its role links, whose query needs
			// rowUser.UserId.
			AddRowUser();
			LoadChildRoleuser();
		}

		private void ReadRowUser()
		{
			// Prepares rowUser for writing: it sets Gx_mode, passes each date column of a
			// non-deleted row through DateTimeUtil.ResetMillisecondsObject, and records the values
			// the concurrency check compares against.
			Gx_mode = Mode.FromRowState(rowUser.RowState);
			switch(rowUser.RowState)
			{
				default:
					if (rowUser.RowState != DataRowState.Deleted)
					{
						rowUser["UserCreationDate"] = DateTimeUtil.ResetMillisecondsObject(rowUser["UserCreationDate"]);
						rowUser["UserLastActivityDate"] = DateTimeUtil.ResetMillisecondsObject(rowUser["UserLastActivityDate"]);
						rowUser["UserLastLockoutDate"] = DateTimeUtil.ResetMillisecondsObject(rowUser["UserLastLockoutDate"]);
						rowUser["UserLastLoginDate"] = DateTimeUtil.ResetMillisecondsObject(rowUser["UserLastLoginDate"]);
						rowUser["UserLastPasswordChangedDate"] = DateTimeUtil.ResetMillisecondsObject(rowUser["UserLastPasswordChangedDate"]);
					}
					break;
			}
			// Added rows have no Original version in ADO.NET, so for them the current values are
			// taken instead, and the previous password starts empty.
			if (rowUser.RowState != DataRowState.Added)
			{
				// A NULL stored password becomes an empty array, so m__UserPasswordPrevious never
				// holds DBNull.
				m__UserPasswordPrevious = (byte[])(rowUser["UserPassword", DataRowVersion.Original] == DBNull.Value ? new byte[0] : rowUser["UserPassword", DataRowVersion.Original]);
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
				m__UserPasswordPrevious = new byte[0];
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
			// _Gxremove keeps the deleted state for Update's test, because rowUser may be replaced
			// on the next line.
			_Gxremove = (rowUser.RowState == DataRowState.Deleted);
			if (_Gxremove)
			{
				rowUser =(UserRolesDataSet.UserRow) Vallevan.Utils.DataSetUtil.CloneOriginalDataRow(rowUser);
			}
		}

		/// <summary>
		/// Looks for another user with the same UserName, excluding this row's UserId, and throws
		/// IUserNameIndexAlreadyExistsException if one exists. Example: saving name 'alpha' as id 9
		/// while id 4 is already 'alpha' finds id 4 and throws, and Update then rolls back.
		/// </summary>
		private void CheckUniqueIndexUser()
		{
			IDataReader m_DataReader;
			ReadWriteCommand m_Command;
			m_Command = connDefault.GetCommand("SELECT `UserName` FROM `User` WHERE ( `UserName` = @UserName) and Not ( `UserId` = @UserId) ", false);
			if (m_Command.IDbCommand.Parameters.Count == 0)
			{
				m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserName", DbType.AnsiString));
				m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", DbType.Int32));
			}
			m_Command.SetParameter(0, rowUser["UserName"]);
			m_Command.SetParameter(1, rowUser["UserId"]);
			m_DataReader = m_Command.FetchData();
			if (m_Command.HasMoreRows)
			{
				m_DataReader.Close();
				throw new UserRolesDataAdapter.IUserNameIndexAlreadyExistsException(String.Format(resourceManager.GetString("1004"), "User", "User Name"));
			}
			m_DataReader.Close();
		}

		/// <summary>
		/// Using a key value, retrieve a database record and
		///  store it in the corresponding row.
		/// </summary>
		private void GetByPrimaryKey()
		{
			IDataReader m_DataReader;
			ReadWriteCommand m_Command;
			// Reads all fifteen columns of the user whose UserId is in rowUser, in the same order
			// as m_SelectString7, and sets RcdFound7 to 1 or 0.
			m_Command = connDefault.GetCommand("SELECT `UserId`, `UserFullName`, `UserName`, `UserCanLogin`, `UserComment`, `UserCreationDate`, `UserEmail`, `UserIsApproved`, `UserLastActivityDate`, `UserLastLockoutDate`, `UserLastLoginDate`, `UserPasswordQuestion`, `UserLastPasswordChangedDate`, `UserPassword`, `UserPasswordAnswer` FROM `User` WHERE `UserId` = @UserId ", false);
			if (m_Command.IDbCommand.Parameters.Count == 0)
				m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", DbType.Int32));
			m_Command.SetParameter(0, rowUser["UserId"]);
			m_DataReader = m_Command.FetchData();
			if (m_Command.HasMoreRows)
			{
				RcdFound7 = 1;
				rowUser["UserId"] = dsDefault.Db.GetInt32(m_DataReader, 0);
				rowUser["UserFullName"] = dsDefault.Db.GetStringNE(m_DataReader, 1);
				rowUser["UserName"] = dsDefault.Db.GetString(m_DataReader, 2);
				rowUser["UserCanLogin"] = dsDefault.Db.GetBoolean(m_DataReader, 3);
				rowUser["UserComment"] = dsDefault.Db.GetString(m_DataReader, 4);
				rowUser["UserCreationDate"] = dsDefault.Db.GetDateTime(m_DataReader, 5);
				rowUser["UserEmail"] = dsDefault.Db.GetStringNE(m_DataReader, 6);
				rowUser["UserIsApproved"] = dsDefault.Db.GetBoolean(m_DataReader, 7);
				rowUser["UserLastActivityDate"] = dsDefault.Db.GetDateTime(m_DataReader, 8);
				rowUser["UserLastLockoutDate"] = dsDefault.Db.GetDateTime(m_DataReader, 9);
				rowUser["UserLastLoginDate"] = dsDefault.Db.GetDateTime(m_DataReader, 10);
				rowUser["UserPasswordQuestion"] = dsDefault.Db.GetStringNE(m_DataReader, 11);
				rowUser["UserLastPasswordChangedDate"] = dsDefault.Db.GetDateTime(m_DataReader, 12);
				rowUser["UserPassword"] = dsDefault.Db.GetBinary(m_DataReader, 13);
				rowUser["UserPasswordAnswer"] = dsDefault.Db.GetBinary(m_DataReader, 14);
				// The loaded bytes become the baseline BeforeUpdateUser compares against, so an
				// unchanged stored hash is not hashed again.
				m__UserPasswordPrevious = rowUser.UserPassword;
				sMode7 = Gx_mode;
				Gx_mode = StatementType.Select;
				Gx_mode = sMode7;
			}
			else
			{
				RcdFound7 = 0;
			}
			m_DataReader.Close();
		}

		/// <summary>
		/// Skipped for inserts. Otherwise it locks the stored row with FOR UPDATE and compares
		/// every column with the value captured by ReadRowUser. A missing row or any difference
		/// throws UserDataChangedException, so the statement goes ahead only when the stored row
		/// matches what was read.
		/// </summary>
		private void CheckOptimisticConcurrencyUser()
		{
			if (Gx_mode != StatementType.Insert)
			{
				IDataReader m_DataReader;
				ReadWriteCommand m_Command;
				m_Command = connDefault.GetCommand("SELECT `UserId`, `UserFullName`, `UserName`, `UserCanLogin`, `UserComment`, `UserCreationDate`, `UserEmail`, `UserIsApproved`, `UserLastActivityDate`, `UserLastLockoutDate`, `UserLastLoginDate`, `UserPasswordQuestion`, `UserLastPasswordChangedDate`, `UserPassword`, `UserPasswordAnswer` FROM `User` WHERE `UserId` = @UserId  FOR UPDATE ", false);
				if (m_Command.IDbCommand.Parameters.Count == 0)
					m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", DbType.Int32));
				m_Command.SetParameter(0, rowUser["UserId"]);
				m_DataReader = m_Command.FetchData();
				// A Locked command ends here with UserDataLockedException, before any column is
				// compared.
				if(m_Command.Locked)
				{
					m_DataReader.Close();
					throw new UserRolesDataAdapter.UserDataLockedException(String.Format(CultureInfo.InvariantCulture, resourceManager.GetString("lock"), resourceManagerTables.GetString("User")));
				}
				// The comparison is split over three conditions chained through _Condition.
				// Because !HasMoreRows is tested first and each later test starts with _Condition,
				// no column is read from a reader that has no row.
				_Condition = false;
				// Strings and dates go through the StringUtil and DateTimeUtil helpers, the two
				// binary columns through BlobUtil.IsEqual, and the boolean columns through Equals
				// on the boxed original.
				if ( !m_Command.HasMoreRows || !StringUtil.ObjectStringEquals(m__UserFullNameOriginal, dsDefault.Db.GetStringNE(m_DataReader, 1)) || !StringUtil.ObjectStringEquals(m__UserNameOriginal, dsDefault.Db.GetString(m_DataReader, 2)) || !BlobUtil.IsEqual(m__UserPasswordOriginal, dsDefault.Db.GetBinary(m_DataReader, 13)) || !m__UserCanLoginOriginal.Equals(dsDefault.Db.GetBoolean(m_DataReader, 3)) || !StringUtil.ObjectStringEquals(m__UserCommentOriginal, dsDefault.Db.GetString(m_DataReader, 4)) )
				{
					_Condition = true;
				}
				if (_Condition ||  !DateTimeUtil.ObjectDateTimeEquals(m__UserCreationDateOriginal, dsDefault.Db.GetDateTime(m_DataReader, 5)) ||  !StringUtil.ObjectStringEquals(m__UserEmailOriginal, dsDefault.Db.GetStringNE(m_DataReader, 6)) || !m__UserIsApprovedOriginal.Equals(dsDefault.Db.GetBoolean(m_DataReader, 7)) ||  !DateTimeUtil.ObjectDateTimeEquals(m__UserLastActivityDateOriginal, dsDefault.Db.GetDateTime(m_DataReader, 8)) ||  !DateTimeUtil.ObjectDateTimeEquals(m__UserLastLockoutDateOriginal, dsDefault.Db.GetDateTime(m_DataReader, 9)) )
				{
					_Condition = true;
				}
				if (_Condition ||  !DateTimeUtil.ObjectDateTimeEquals(m__UserLastLoginDateOriginal, dsDefault.Db.GetDateTime(m_DataReader, 10)) ||  !StringUtil.ObjectStringEquals(m__UserPasswordQuestionOriginal, dsDefault.Db.GetStringNE(m_DataReader, 11)) ||  !BlobUtil.IsEqual(m__UserPasswordAnswerOriginal, dsDefault.Db.GetBinary(m_DataReader, 14)) ||  !DateTimeUtil.ObjectDateTimeEquals(m__UserLastPasswordChangedDateOriginal, dsDefault.Db.GetDateTime(m_DataReader, 12)) )
				{
					m_DataReader.Close();
					throw new UserRolesDataAdapter.UserDataChangedException(String.Format(CultureInfo.InvariantCulture, resourceManager.GetString("waschg"), resourceManagerTables.GetString("User")));
				}
				m_DataReader.Close();
			}
		}

		/// <summary>
		/// Order matters. UserUpdating is raised with the password still unhashed; BeforeInsertUser
		/// then hashes it and records the old value for rollback; the INSERT runs and the generated
		/// id is read back. Only then are the role links written, since they are matched against
		/// rowUser.UserId.
		/// </summary>
		private void InsertUser()
		{
			CheckOptimisticConcurrencyUser();
			AfterConfirmUser();
			BeforeInsertUser();
			{
				IDataReader m_DataReader;
				ReadWriteCommand m_Command, m_Command1;
				m_Command = connDefault.GetCommand("INSERT INTO `User` (`UserFullName`, `UserName`, `UserPassword`, `UserCanLogin`, `UserComment`, `UserCreationDate`, `UserEmail`, `UserIsApproved`, `UserLastActivityDate`, `UserLastLockoutDate`, `UserLastLoginDate`, `UserPasswordQuestion`, `UserPasswordAnswer`, `UserLastPasswordChangedDate`) VALUES (@UserFullName, @UserName, @UserPassword, @UserCanLogin, @UserComment, @UserCreationDate, @UserEmail, @UserIsApproved, @UserLastActivityDate, @UserLastLockoutDate, @UserLastLoginDate, @UserPasswordQuestion, @UserPasswordAnswer, @UserLastPasswordChangedDate)", false);
				if (m_Command.IDbCommand.Parameters.Count == 0)
				{
					m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserFullName", DbType.AnsiString));
					m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserName", DbType.AnsiString));
					m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserPassword", DbType.Binary));
					m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserCanLogin", DbType.Int16));
					m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserComment", DbType.AnsiString));
					m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserCreationDate", DbType.DateTime));
					m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserEmail", DbType.AnsiString));
					m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserIsApproved", DbType.Int16));
					m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserLastActivityDate", DbType.DateTime));
					m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserLastLockoutDate", DbType.DateTime));
					m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserLastLoginDate", DbType.DateTime));
					m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserPasswordQuestion", DbType.AnsiString));
					m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserPasswordAnswer", DbType.Binary));
					m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserLastPasswordChangedDate", DbType.DateTime));
				}
				// Duplicate keys and foreign key errors are reported through flags, and the new id
				// is read back only when neither flag was set.
				m_Command.ErrorMask = (ErrorMask)((int)m_Command.ErrorMask | (int)ErrorMask.TolerateDupKey);
				m_Command.SetParameterString(0, rowUser["UserFullName"]);
				m_Command.SetParameter(1, rowUser["UserName"]);
				m_Command.SetParameter(2, rowUser["UserPassword"]);
				m_Command.SetParameter(3, rowUser["UserCanLogin"]);
				m_Command.SetParameter(4, rowUser["UserComment"]);
				m_Command.SetParameterDateTimeObject(5, rowUser["UserCreationDate"]);
				m_Command.SetParameterString(6, rowUser["UserEmail"]);
				m_Command.SetParameter(7, rowUser["UserIsApproved"]);
				m_Command.SetParameterDateTimeObject(8, rowUser["UserLastActivityDate"]);
				m_Command.SetParameterDateTimeObject(9, rowUser["UserLastLockoutDate"]);
				m_Command.SetParameterDateTimeObject(10, rowUser["UserLastLoginDate"]);
				m_Command.SetParameterString(11, rowUser["UserPasswordQuestion"]);
				m_Command.SetParameter(12, rowUser["UserPasswordAnswer"]);
				m_Command.SetParameterDateTimeObject(13, rowUser["UserLastPasswordChangedDate"]);
				m_Command.ExecuteStmt();
				if (!(m_Command.ForeignKeyError || m_Command.DupKey))
				{
					// LAST_INSERT_ID is kept per connection in MySQL, so it returns the
					// AUTO_INCREMENT value of the INSERT just run on connDefault.
					m_Command1 = connDefault.GetCommand("SELECT LAST_INSERT_ID() ", true);
					m_DataReader = m_Command1.FetchData();
					// The value is read as a string and converted through decimal and double;
					// example: "42" gives 42m, then 42.0, then UserId 42.
					rowUser.UserId = (int)(double)Convert.ToDecimal(m_DataReader.GetString(0));
					m_DataReader.Close();
				}
			}
			// Runs after every insert, so a clash on UserName with another user comes out as
			// IUserNameIndexAlreadyExistsException and aborts the transaction.
			CheckUniqueIndexUser();
			// UserUpdated carries the hashed password and, after a successful INSERT, the database
			// id.
			OnUserUpdated(new UserEventArgs(rowUser, StatementType.Insert));
			// ProcessLevelUser writes the role links and restores Gx_mode afterwards; EndLevelUser
			// then clears IsModified.
			ProcessLevelUser();
			EndLevelUser();
		}

		/// <summary>
		/// Follows the same sequence as InsertUser, with an UPDATE of all fourteen data columns
		/// keyed by UserId. The locked concurrency check runs first, so the row stays locked by
		/// that select while it is written.
		/// </summary>
		private void UpdateUser()
		{
			CheckOptimisticConcurrencyUser();
			AfterConfirmUser();
			BeforeUpdateUser();
			{
				ReadWriteCommand m_Command;
				m_Command = connDefault.GetCommand("UPDATE `User` SET `UserFullName`=@UserFullName, `UserName`=@UserName, `UserPassword`=@UserPassword, `UserCanLogin`=@UserCanLogin, `UserComment`=@UserComment, `UserCreationDate`=@UserCreationDate, `UserEmail`=@UserEmail, `UserIsApproved`=@UserIsApproved, `UserLastActivityDate`=@UserLastActivityDate, `UserLastLockoutDate`=@UserLastLockoutDate, `UserLastLoginDate`=@UserLastLoginDate, `UserPasswordQuestion`=@UserPasswordQuestion, `UserPasswordAnswer`=@UserPasswordAnswer, `UserLastPasswordChangedDate`=@UserLastPasswordChangedDate  WHERE `UserId` = @UserId", false);
				if (m_Command.IDbCommand.Parameters.Count == 0)
				{
					m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserFullName", DbType.AnsiString));
					m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserName", DbType.AnsiString));
					m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserPassword", DbType.Binary));
					m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserCanLogin", DbType.Int16));
					m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserComment", DbType.AnsiString));
					m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserCreationDate", DbType.DateTime));
					m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserEmail", DbType.AnsiString));
					m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserIsApproved", DbType.Int16));
					m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserLastActivityDate", DbType.DateTime));
					m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserLastLockoutDate", DbType.DateTime));
					m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserLastLoginDate", DbType.DateTime));
					m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserPasswordQuestion", DbType.AnsiString));
					m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserPasswordAnswer", DbType.Binary));
					m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserLastPasswordChangedDate", DbType.DateTime));
					m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", DbType.Int32));
				}
				// A duplicate key sets DupKey and sends the row to CheckUniqueIndexUser, which
				// throws if another user has the same UserName.
				m_Command.ErrorMask = (ErrorMask)((int)m_Command.ErrorMask | (int)ErrorMask.TolerateDupKey);
				m_Command.SetParameterString(0, rowUser["UserFullName"]);
				m_Command.SetParameter(1, rowUser["UserName"]);
				m_Command.SetParameter(2, rowUser["UserPassword"]);
				m_Command.SetParameter(3, rowUser["UserCanLogin"]);
				m_Command.SetParameter(4, rowUser["UserComment"]);
				m_Command.SetParameterDateTimeObject(5, rowUser["UserCreationDate"]);
				m_Command.SetParameterString(6, rowUser["UserEmail"]);
				m_Command.SetParameter(7, rowUser["UserIsApproved"]);
				m_Command.SetParameterDateTimeObject(8, rowUser["UserLastActivityDate"]);
				m_Command.SetParameterDateTimeObject(9, rowUser["UserLastLockoutDate"]);
				m_Command.SetParameterDateTimeObject(10, rowUser["UserLastLoginDate"]);
				m_Command.SetParameterString(11, rowUser["UserPasswordQuestion"]);
				m_Command.SetParameter(12, rowUser["UserPasswordAnswer"]);
				m_Command.SetParameterDateTimeObject(13, rowUser["UserLastPasswordChangedDate"]);
				// UserId is the last parameter, matching the WHERE placeholder that follows the
				// fourteen SET values.
				m_Command.SetParameter(14, rowUser["UserId"]);
				m_Command.ExecuteStmt();
				if (m_Command.DupKey)
					CheckUniqueIndexUser();
			}
			OnUserUpdated(new UserEventArgs(rowUser, StatementType.Update));
			ProcessLevelUser();
			EndLevelUser();
		}

		private void Delete()
		{
			// Gx_mode is set to Delete first, so the concurrency check locks and compares the row
			// instead of returning as it does for an insert.
			Gx_mode = StatementType.Delete;
			CheckOptimisticConcurrencyUser();
			// Role links are handled before the User DELETE, in the same transaction; only the
			// RoleUser rows in the data set that are themselves changed are written here.
			ProcessNestedLevelRoleuser();
			AfterConfirmUser();
			{
				ReadWriteCommand m_Command;
				m_Command = connDefault.GetCommand("DELETE FROM `User`  WHERE `UserId` = @UserId", false);
				if (m_Command.IDbCommand.Parameters.Count == 0)
					m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", DbType.Int32));
				m_Command.ErrorMask = (ErrorMask)((int)m_Command.ErrorMask | (int)ErrorMask.TolerateNotFound);
				m_Command.SetParameter(0, rowUser["UserId"]);
				m_Command.ExecuteStmt();
			}
			OnUserUpdated(new UserEventArgs(rowUser, StatementType.Delete));
			// rowUser.Delete is called after UserUpdated fires, so handlers get the row as it was
			// before that call.
			rowUser.Delete();
			sMode7 = Gx_mode; 
			Gx_mode = StatementType.Delete;
			EndLevelUser();
			Gx_mode = sMode7; 
		}

		/// <summary>
		/// Walks every RoleUser row in the data set and writes those that are changed and belong to
		/// the current user, choosing insert, delete or update from the row state.
		/// </summary>
		private void ProcessNestedLevelRoleuser()
		{
			bool isRelated;
			foreach (DataRow row in UserRolesSet.RoleUser)
			{
				rowRoleUser = row as UserRolesDataSet.RoleUserRow;
				if (Helpers.IsRowChanged(rowRoleUser))
				{
					if (rowRoleUser.RowState != DataRowState.Deleted)
					{
						isRelated = rowRoleUser.UserId == rowUser.UserId;
					}
					else
					{
						// ADO.NET refuses current values on a deleted row, so the owner comes from
						// the Original version. Example: a deleted link whose original UserId is 5
						// is written while rowUser.UserId is 5.
						isRelated = rowRoleUser["UserId", DataRowVersion.Original].Equals(rowUser.UserId);
					}
					if (isRelated)
					{
						// ReadRowRoleuser may replace rowRoleUser and sets _Gxremove41, which the
						// branch below tests.
						ReadRowRoleuser();
						if (rowRoleUser.RowState == DataRowState.Added)
						{
							// Gx_mode is set before each call, because the RoleUser check, lookup
							// and events branch on it.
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

		private void ProcessLevelUser()
		{
			// ProcessNestedLevelRoleuser changes Gx_mode for each link, so the user's mode is
			// saved in sMode7 and put back afterwards.
			sMode7 = Gx_mode;
			ProcessNestedLevelRoleuser();
			Gx_mode = sMode7; 
		}

		private void EndLevelUser()
		{
			IsModified = 0;
		}

		private void ScanByUserId(int startRow, int maxRows)
		{
			// Only startRow and maxRows are concatenated into the SQL, while the key is bound as a
			// parameter. Example: startRow 0 and maxRows 1 give LIMIT 1; startRow 5 and maxRows 10
			// give LIMIT 5,10, MySQL's offset,count form; maxRows -1 gives no LIMIT.
			this.m_WhereString = " WHERE TM1.`UserId` = @UserId";
			if (maxRows >= 0)
			{
				if(startRow == 0)
					scmdbuf = " SELECT " + m_SelectString7 + " FROM `User` TM1" + m_WhereString + " ORDER BY TM1.`UserId` LIMIT " + maxRows.ToString();
				else
					scmdbuf = " SELECT " + m_SelectString7 + " FROM `User` TM1" + m_WhereString + " ORDER BY TM1.`UserId` LIMIT " + startRow.ToString() + "," + maxRows.ToString();
			}
			else
				scmdbuf = "SELECT " + m_SelectString7 + " FROM `User` TM1" + m_WhereString + " ORDER BY TM1.`UserId` ";
			// cmUserSelect7 and UserSelect7 are shared by all User scans; ScanNextUser and
			// ScanEndUser work on whichever scan opened them last.
			cmUserSelect7 = connDefault.GetCommand(scmdbuf, false);
			if (cmUserSelect7.IDbCommand.Parameters.Count == 0)
				cmUserSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", DbType.Int32));
			cmUserSelect7.SetParameter(0, rowUser["UserId"]);
			UserSelect7 = cmUserSelect7.FetchData();
			RcdFound7 = 0;
			ScanLoadUser();
		}

		private void SetParametersUserIdUser(ReadWriteCommand m_Command)
		{
			if (m_Command.IDbCommand.Parameters.Count == 0)
				m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", DbType.Int32));
			m_Command.SetParameter(0, rowUser["UserId"]);
	
		}

		private void ScanByUserEmail(int startRow, int maxRows)
		{
			// Same query shape as ScanByUserId, filtered on UserEmail and ordered by UserId, so
			// pages follow UserId order when several users share an email.
			this.m_WhereString = " WHERE TM1.`UserEmail` = @UserEmail";
			if (maxRows >= 0)
			{
				if(startRow == 0)
					scmdbuf = " SELECT " + m_SelectString7 + " FROM `User` TM1" + m_WhereString + " ORDER BY TM1.`UserId` LIMIT " + maxRows.ToString();
				else
					scmdbuf = " SELECT " + m_SelectString7 + " FROM `User` TM1" + m_WhereString + " ORDER BY TM1.`UserId` LIMIT " + startRow.ToString() + "," + maxRows.ToString();
			}
			else
				scmdbuf = "SELECT " + m_SelectString7 + " FROM `User` TM1" + m_WhereString + " ORDER BY TM1.`UserId` ";
			cmUserSelect7 = connDefault.GetCommand(scmdbuf, false);
			if (cmUserSelect7.IDbCommand.Parameters.Count == 0)
				cmUserSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserEmail", DbType.AnsiString));
			cmUserSelect7.SetParameterString(0, rowUser["UserEmail"]);
			UserSelect7 = cmUserSelect7.FetchData();
			RcdFound7 = 0;
			ScanLoadUser();
		}

		private void SetParametersUserEmailUser(ReadWriteCommand m_Command)
		{
			// Adds @UserEmail if the command has none and binds rowUser's UserEmail at position 0.
			if (m_Command.IDbCommand.Parameters.Count == 0)
				m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserEmail", DbType.AnsiString));
			m_Command.SetParameterString(0, rowUser["UserEmail"]);
	
		}

		private void ScanByUserName(int startRow, int maxRows)
		{
			// Same query shape again, filtered on UserName.
			this.m_WhereString = " WHERE TM1.`UserName` = @UserName";
			if (maxRows >= 0)
			{
				if(startRow == 0)
					scmdbuf = " SELECT " + m_SelectString7 + " FROM `User` TM1" + m_WhereString + " ORDER BY TM1.`UserId` LIMIT " + maxRows.ToString();
				else
					scmdbuf = " SELECT " + m_SelectString7 + " FROM `User` TM1" + m_WhereString + " ORDER BY TM1.`UserId` LIMIT " + startRow.ToString() + "," + maxRows.ToString();
			}
			else
				scmdbuf = "SELECT " + m_SelectString7 + " FROM `User` TM1" + m_WhereString + " ORDER BY TM1.`UserId` ";
			cmUserSelect7 = connDefault.GetCommand(scmdbuf, false);
			if (cmUserSelect7.IDbCommand.Parameters.Count == 0)
				cmUserSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserName", DbType.AnsiString));
			cmUserSelect7.SetParameter(0, rowUser["UserName"]);
			UserSelect7 = cmUserSelect7.FetchData();
			RcdFound7 = 0;
			ScanLoadUser();
		}

		private void SetParametersUserNameUser(ReadWriteCommand m_Command)
		{
			// Adds @UserName if the command has none and binds rowUser's UserName at position 0.
			if (m_Command.IDbCommand.Parameters.Count == 0)
				m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserName", DbType.AnsiString));
			m_Command.SetParameter(0, rowUser["UserName"]);
	
		}

		private void ScanStartUser(int startRow, int maxRows)
		{
			// Unfiltered scan over all users: the WHERE part is empty, so the command takes no
			// parameters.
			this.m_WhereString = "";
			if (maxRows >= 0)
			{
				if(startRow == 0)
					scmdbuf = " SELECT " + m_SelectString7 + " FROM `User` TM1" + m_WhereString + " ORDER BY TM1.`UserId` LIMIT " + maxRows.ToString();
				else
					scmdbuf = " SELECT " + m_SelectString7 + " FROM `User` TM1" + m_WhereString + " ORDER BY TM1.`UserId` LIMIT " + startRow.ToString() + "," + maxRows.ToString();
			}
			else
				scmdbuf = "SELECT " + m_SelectString7 + " FROM `User` TM1" + m_WhereString + " ORDER BY TM1.`UserId` ";
			cmUserSelect7 = connDefault.GetCommand(scmdbuf, false);
			UserSelect7 = cmUserSelect7.FetchData();
			RcdFound7 = 0;
			ScanLoadUser();
		}

		/// <summary>
		/// Binds nothing, because the unfiltered scan takes no parameters.
		/// </summary>
		private void SetParametersUserUser(ReadWriteCommand m_Command)
		{
	
		}

		private void ScanNextUser()
		{
			// Moves the reader on with Read and stores the result in HasMoreRows; at the end,
			// RcdFound7 stays 0 and rowUser keeps its values.
			cmUserSelect7.HasMoreRows = UserSelect7.Read();
			RcdFound7 = 0;
			ScanLoadUser();
		}

		private void ScanLoadUser()
		{
			// Sets Gx_mode to Select and, when the reader has a row, copies its fifteen columns
			// into rowUser by the indexes of m_SelectString7. UserFullName, UserEmail and
			// UserPasswordQuestion are read with GetStringNE, the other strings with GetString.
			Gx_mode = StatementType.Select;
			if (cmUserSelect7.HasMoreRows)
			{
				RcdFound7 = 1;
				rowUser["UserId"] = dsDefault.Db.GetInt32(UserSelect7, 0);
				rowUser["UserFullName"] = dsDefault.Db.GetStringNE(UserSelect7, 1);
				rowUser["UserName"] = dsDefault.Db.GetString(UserSelect7, 2);
				rowUser["UserCanLogin"] = dsDefault.Db.GetBoolean(UserSelect7, 3);
				rowUser["UserComment"] = dsDefault.Db.GetString(UserSelect7, 4);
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

		private void ScanEndUser()
		{
			// Closes the shared User reader; LoadDataUser calls it after its loop, whether or not
			// any row was read.
			UserSelect7.Close();
		}

		

		private void AfterConfirmUser()
		{
			// Raises UserUpdating with the current Gx_mode. Handlers receive the same rowUser
			// instance that the next steps hash and write, so changes they make to it reach the
			// database.
			OnUserUpdating(new UserEventArgs(rowUser, Gx_mode));
		}

		private void BeforeInsertUser()
		{
			// Every insert is hashed: the unhashed value is recorded for rollback and then
			// replaced by EnterpriseLibrary.Instance.CreateHash of it.
			m__UserPasswordsBeforeHash.Add(new KeyValuePair<UserRolesDataSet.UserRow, byte[]>(rowUser, rowUser.UserPassword));
			rowUser.UserPassword = EnterpriseLibrary.Instance.CreateHash(rowUser.UserPassword);
		}

		private void BeforeUpdateUser()
		{
			// If the original password is not the same as the password now, hash it again.
			if (!BlobUtil.IsEqual(rowUser.UserPassword, m__UserPasswordPrevious))
			{
				// Example: a user read with stored hash bytes H and then given new password bytes
				// P has P unequal to H, so P is recorded and replaced by its hash. Leaving H in
				// place means no rehash, so a stored hash is never hashed a second time.
				m__UserPasswordsBeforeHash.Add(new KeyValuePair<UserRolesDataSet.UserRow, byte[]>(rowUser, rowUser.UserPassword));
				rowUser.UserPassword = EnterpriseLibrary.Instance.CreateHash(rowUser.UserPassword);
			}
		}

		private void CreateNewRowUser()
		{
			rowUser = UserRolesSet.User.NewUserRow();
		}

		private void LoadChildUser(int startRow, int maxRows)
		{
			// Loads all users or one page of them. EnforceConstraints is saved, both tables are
			// put in load mode while rows and links are added, and the saved setting is put back
			// after EndLoadData.
			CreateNewRowUser();
			bool constraints = UserRolesSet.EnforceConstraints;
			UserRolesSet.RoleUser.BeginLoadData();
			UserRolesSet.User.BeginLoadData();
			ScanStartUser(startRow, maxRows);
			LoadDataUser(maxRows);
			UserRolesSet.RoleUser.EndLoadData();
			UserRolesSet.User.EndLoadData();
			UserRolesSet.EnforceConstraints = constraints;
		}

		private void LoadDataUser(int maxRows)
		{
			// Loads rows until the scan ends or maxRows rows have been added. Example: maxRows 2
			// over three rows loads two; maxRows -1 never equals the counter, so every row loads.
			int recordCounter = 0;
			if (RcdFound7 != 0)
			{
				// Copies the current reader row into rowUser again; this is the same row the
				// scan's first ScanLoadUser call filled.
				ScanLoadUser();
				while (RcdFound7 != 0 && recordCounter != maxRows)
				{
					recordCounter++;
					LoadRowUser();
					CreateNewRowUser();
					// The fresh row from CreateNewRowUser receives the next reader row; after the
					// last row, it stays detached and is never added.
					ScanNextUser();
				}
			}
			// ScanNextUser leaves RcdFound7 at 0 once the reader ends, so it is set back to 1 when
			// anything was loaded; FillByUserId reads it to report found or not.
			if (recordCounter > 0)
				RcdFound7 = 1;
			ScanEndUser();
		}

		private void LoadByUserId(int startRow, int maxRows)
		{
			// Same load frame as LoadChildUser, but it scans by UserId into the row the caller
			// prepared instead of a new one.
			bool constraints = UserRolesSet.EnforceConstraints;
			UserRolesSet.RoleUser.BeginLoadData();
			UserRolesSet.User.BeginLoadData();
			ScanByUserId(startRow, maxRows);
			LoadDataUser(maxRows);
			UserRolesSet.RoleUser.EndLoadData();
			UserRolesSet.User.EndLoadData();
			UserRolesSet.EnforceConstraints = constraints;
		}

		private void LoadByUserName(int startRow, int maxRows)
		{
			// Same frame, scanning by UserName from the prepared row.
			bool constraints = UserRolesSet.EnforceConstraints;
			UserRolesSet.RoleUser.BeginLoadData();
			UserRolesSet.User.BeginLoadData();
			ScanByUserName(startRow, maxRows);
			LoadDataUser(maxRows);
			UserRolesSet.RoleUser.EndLoadData();
			UserRolesSet.User.EndLoadData();
			UserRolesSet.EnforceConstraints = constraints;
		}

		private void LoadByUserEmail(int startRow, int maxRows)
		{
			// Same frame, scanning by UserEmail from the prepared row.
			bool constraints = UserRolesSet.EnforceConstraints;
			UserRolesSet.RoleUser.BeginLoadData();
			UserRolesSet.User.BeginLoadData();
			ScanByUserEmail(startRow, maxRows);
			LoadDataUser(maxRows);
			UserRolesSet.RoleUser.EndLoadData();
			UserRolesSet.User.EndLoadData();
			UserRolesSet.EnforceConstraints = constraints;
		}

		private void CreateNewRowRoleuser()
		{
			// Each new link row takes the current user's UserId, which ScanStartRoleuser binds;
			// the id stays in the row because ScanLoadRoleuser never reads UserId.
			rowRoleUser = UserRolesSet.RoleUser.NewRoleUserRow();
			rowRoleUser.UserId = rowUser.UserId;
		}

		private void LoadChildRoleuser()
		{
			CreateNewRowRoleuser();
			ScanStartRoleuser();
			LoadDataRoleuser();
		}

		private void LoadDataRoleuser()
		{
			// Adds each link the scan finds, and the row created after the last one is left
			// detached. If the user has no links, RcdFound6 is 0 from the start, and the reader is
			// still closed.
			while (RcdFound6 != 0)
			{
				LoadRowRoleuser();
				CreateNewRowRoleuser();
				ScanNextRoleuser();
			}
			ScanEndRoleuser();
		}

		private void AddRowUser()
		{
			UserRolesSet.User.AddUserRow(rowUser);
		}
		#endregion User

		private void OnRoleUserUpdated(RoleUserEventArgs e)
		{
			// Each On method invokes its event only when a handler is attached. Handlers run
			// inside the open transaction, so an exception from one makes Update roll back and
			// rethrow.
			if (RoleUserUpdated != null)
				RoleUserUpdated(this, e);
		}

		private void OnRoleUserUpdating(RoleUserEventArgs e)
		{
			if (RoleUserUpdating != null)
				RoleUserUpdating(this, e);
		}

		private void OnUserUpdated(UserEventArgs e)
		{
			if (UserUpdated != null)
				UserUpdated(this, e);
		}

		private void OnUserUpdating(UserEventArgs e)
		{
			if (UserUpdating != null)
				UserUpdating(this, e);
		}

		/// <summary>
		/// Event Arguments passed to RoleUserUpdate event handler
		/// </summary>
		public class RoleUserEventArgs : EventArgs
		{
			/// <summary>
			/// Statement kind and row passed to RoleUser handlers. The adapter does not read Row
			/// back after raising, so replacing it only changes what later handlers of the same
			/// raise see.
			/// </summary>
			StatementType m_statementType;
			UserRolesDataSet.RoleUserRow m_dataRow;

			public RoleUserEventArgs(UserRolesDataSet.RoleUserRow row, StatementType statementType)
			{
				m_dataRow = row;
				m_statementType = statementType;
			}

			public StatementType StatementType
			{
				get
				{
					return m_statementType;
				}
			}

			public UserRolesDataSet.RoleUserRow Row
			{
				get
				{
					return m_dataRow;
				}
				set 
				{
					m_dataRow = value;
				}
			}
		}
		/// <summary>
		/// Event Arguments passed to UserUpdate event handler
		/// </summary>
		public class UserEventArgs : EventArgs
		{
			/// <summary>
			/// Same shape for User rows; StatementType is the Gx_mode at the time of raising for
			/// Updating, or the fixed kind passed by the Updated calls.
			/// </summary>
			StatementType m_statementType;
			UserRolesDataSet.UserRow m_dataRow;

			public UserEventArgs(UserRolesDataSet.UserRow row, StatementType statementType)
			{
				m_dataRow = row;
				m_statementType = statementType;
			}

			public StatementType StatementType
			{
				get
				{
					return m_statementType;
				}
			}

			public UserRolesDataSet.UserRow Row
			{
				get
				{
					return m_dataRow;
				}
				set 
				{
					m_dataRow = value;
				}
			}
		}
		/// <summary>
		/// Thrown by Fill(dataSet, userId) when FillByUserId finds no user; the protected
		/// constructor supports serialization, as in the exception classes below.
		/// </summary>
		[Serializable]
		public class UserNotFoundException : DataNotFoundException
		{
			public UserNotFoundException()
			{
			}
			public UserNotFoundException(String message) : base (message)
			{
			}
			public UserNotFoundException(String message, Exception inner) : base (message, inner)
			{
			}
			protected UserNotFoundException(SerializationInfo info, StreamingContext context) : base (info, context)
			{
			}
		}
		/// <summary>
		/// Thrown by CheckExtendedTableRoleuser when no Role has the link's RoleName.
		/// </summary>
		[Serializable]
		public class RoleForeignKeyNotFoundException : ForeignKeyNotFoundException
		{
			public RoleForeignKeyNotFoundException()
			{
			}
			public RoleForeignKeyNotFoundException(String message) : base (message)
			{
			}
			public RoleForeignKeyNotFoundException(String message, Exception inner) : base (message, inner)
			{
			}
			protected RoleForeignKeyNotFoundException(SerializationInfo info, StreamingContext context) : base (info, context)
			{
			}
		}
		/// <summary>
		/// Thrown by CheckOptimisticConcurrencyRoleuser when the locked select reports Locked.
		/// </summary>
		[Serializable]
		public class RoleUserDataLockedException : DataLockedException
		{
			public RoleUserDataLockedException()
			{
			}
			public RoleUserDataLockedException(String message) : base (message)
			{
			}
			public RoleUserDataLockedException(String message, Exception inner) : base (message, inner)
			{
			}
			protected RoleUserDataLockedException(SerializationInfo info, StreamingContext context) : base (info, context)
			{
			}
		}
		/// <summary>
		/// Thrown when the RoleUser row to update or delete is no longer in the database.
		/// </summary>
		[Serializable]
		public class RoleUserDataChangedException : DataChangedException
		{
			public RoleUserDataChangedException()
			{
			}
			public RoleUserDataChangedException(String message) : base (message)
			{
			}
			public RoleUserDataChangedException(String message, Exception inner) : base (message, inner)
			{
			}
			protected RoleUserDataChangedException(SerializationInfo info, StreamingContext context) : base (info, context)
			{
			}
		}
		/// <summary>
		/// Thrown by InsertRoleuser when the (UserId, RoleId) insert reports a duplicate key.
		/// </summary>
		[Serializable]
		public class RoleUserDuplicateKeyException : DuplicateKeyException
		{
			public RoleUserDuplicateKeyException()
			{
			}
			public RoleUserDuplicateKeyException(String message) : base (message)
			{
			}
			public RoleUserDuplicateKeyException(String message, Exception inner) : base (message, inner)
			{
			}
			protected RoleUserDuplicateKeyException(SerializationInfo info, StreamingContext context) : base (info, context)
			{
			}
		}
		/// <summary>
		/// Thrown by CheckUniqueIndexUser when another user already has the same UserName, with the
		/// '1004' message.
		/// </summary>
		[Serializable]
		public class IUserNameIndexAlreadyExistsException : IndexAlreadyExistsException
		{
			public IUserNameIndexAlreadyExistsException()
			{
			}
			public IUserNameIndexAlreadyExistsException(String message) : base (message)
			{
			}
			public IUserNameIndexAlreadyExistsException(String message, Exception inner) : base (message, inner)
			{
			}
			protected IUserNameIndexAlreadyExistsException(SerializationInfo info, StreamingContext context) : base (info, context)
			{
			}
		}
		/// <summary>
		/// Thrown by CheckOptimisticConcurrencyUser when the locked select reports Locked.
		/// </summary>
		[Serializable]
		public class UserDataLockedException : DataLockedException
		{
			public UserDataLockedException()
			{
			}
			public UserDataLockedException(String message) : base (message)
			{
			}
			public UserDataLockedException(String message, Exception inner) : base (message, inner)
			{
			}
			protected UserDataLockedException(SerializationInfo info, StreamingContext context) : base (info, context)
			{
			}
		}
		/// <summary>
		/// Thrown when the stored User row is missing or any of its columns differs from the values
		/// read earlier.
		/// </summary>
		[Serializable]
		public class UserDataChangedException : DataChangedException
		{
			public UserDataChangedException()
			{
			}
			public UserDataChangedException(String message) : base (message)
			{
			}
			public UserDataChangedException(String message, Exception inner) : base (message, inner)
			{
			}
			protected UserDataChangedException(SerializationInfo info, StreamingContext context) : base (info, context)
			{
			}
		}
		/// <summary>
		/// Clean up after ourselfs.
		/// </summary>
		protected void Cleanup()
		{
			// Disposes the DataStore that InitializeMembers created; the fill, count and update
			// methods call this from finally blocks, and the next call builds a new store.
			dsDefault.Dispose();
		}

		/// <summary>
		/// Initialize member variables.
		/// </summary>
		private void Initialize()
		{
			// Message texts come from the shared resource manager, and table names from the
			// 'Vallevan.Tables' resources in this assembly.
			resourceManager = Vallevan.Utils.ResourceManager.Instance;

			resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", Assembly.GetExecutingAssembly());

			// Resets the per-call state so nothing from an earlier operation carries over; each
			// captured original starts as a plain new Object until ReadRowUser sets it.
			RcdFound7 = 0;
			scmdbuf = "";
			recordCount = 0;
			_Gxremove = false;
			_Gxremove41 = false;
			RcdFound6 = 0;
			m__UserPasswordPrevious = new byte[0];
			m__UserFullNameOriginal = new Object();
			m__UserNameOriginal = new Object();
			m__UserPasswordOriginal = new Object();
			m__UserCanLoginOriginal = new Object();
			m__UserCommentOriginal = new Object();
			m__UserCreationDateOriginal = new Object();
			m__UserEmailOriginal = new Object();
			m__UserIsApprovedOriginal = new Object();
			m__UserLastActivityDateOriginal = new Object();
			m__UserLastLockoutDateOriginal = new Object();
			m__UserLastLoginDateOriginal = new Object();
			m__UserPasswordQuestionOriginal = new Object();
			m__UserPasswordAnswerOriginal = new Object();
			m__UserLastPasswordChangedDateOriginal = new Object();
			_Condition = false;
			IsModified = 0;
			m_WhereString = "";
			// The thread's slot transaction is taken only when no transaction is set or the
			// current one came from the slot earlier. Example: after a caller sets Transaction to
			// t, t stays; a slot value is read again on each call and follows the thread's current
			// slot.
			if (Transaction == null || Transaction == m_SlotTransaction)
			{
				Transaction = m_SlotTransaction = (IDbTransaction)Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
			}
		}


	}
}
