/*
 * Moves rows of the MySQL `User` table between the database and a typed UserDataSet. Each Fill
 * variant first asks the shared cache under a key built from its method name, fill kind and
 * arguments. On a miss it opens a fresh DataStore through InitializeMembers, runs a Scan SELECT,
 * copies each record into rowUser and adds it, then stores the result and disposes the store in
 * Cleanup. Update sends every changed row through one transaction: ReadRowUser snapshots the
 * originals, then the insert, update or delete path locks and compares the stored row, raises the
 * events, hashes new passwords and executes. All working state lives in instance fields that these
 * steps share.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Globalization;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Runtime.CompilerServices;
using System.Data.Common;
using System.Collections;

using Vallevan.Data;
using Vallevan.Utils;
using Vallevan.Caching;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL
{
	/// <summary>
	/// Data adapter class for table User.
	/// </summary>
	public class UserDataAdapter : System.Data.IDataAdapter, DataSets.IUserDataAdapter
	{
		#region Constructors

    /// <summary>
    /// Constructs a new <see cref="UserDataAdapter"/> instance.
    /// </summary>
    public UserDataAdapter()
    {
    }

		#endregion  Constructors
    #region Initialize

    /// <summary>
    /// Initializes the members of the <see cref="UserDataAdapter"/> instance.
    /// </summary>
    private void InitializeMembers()
    {
      UserSet = new DataSets.UserDataSet();
      // Resets the per-call state and picks up the thread's transaction before the store is
      // created; see Initialize.
      Initialize();
      // A new DataStore is built on each public call from the configured connection string and the
      // transaction slot name. Cleanup disposes it, so it must not be kept past the call that
      // created it.
      dsDefault = new DataStore(new MySQLDriverHandler(), "MySQLDriverCS", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
    }

    #endregion Initialize
    #region Lifecycle Events
    #region UserUpdated

		/// <summary>
		/// An event that clients can use to be notified whenever the
		/// elements of the <see cref="DataSets.UserDataSet.User" /> are changed.
		/// Inserts, Updates and Deletes
		/// </summary>
		public event UserUpdateEventHandler UserUpdated;
		/// <summary>
		/// Raises the <see cref="UserUpdated" /> event.
		/// </summary>
		/// <param name="e">A <see cref="UserEventArgs"/> that contains the event data.</param>
		private void OnUserUpdated(UserEventArgs e)
		{
			// With no subscribers nothing is raised. It is raised after each statement has run
			// inside Update's transaction, so a handler that throws makes Update roll back the
			// whole batch.
			if (UserUpdated != null)
			{
				UserUpdated(this, e);
			}
		}

    #endregion UserUpdated
    #region UserUpdating

		/// <summary>
		/// Represents the method that will handle events thrown by the <see cref="DataSets.UserDataSet.User" />.
		/// </summary>
		public delegate void UserUpdateEventHandler(object sender, UserEventArgs e);

		/// <summary>
		/// An event that clients can use to be notified before the
		/// elements of the <see cref="DataSets.UserDataSet.User" /> are changed.
		/// Inserts, Updates and Deletes
		/// </summary>
    public event UserUpdateEventHandler UserUpdating;

		/// <summary>
		/// Raises the <see cref="UserUpdating" /> event.
		/// </summary>
		/// <param name="e">A <see cref="UserEventArgs"/> that contains the event data.</param>
		private void OnUserUpdating(UserEventArgs e)
		{
			// Raised from AfterConfirmUser once the concurrency check has passed, and before the
			// password is hashed and the statement runs. A throwing handler aborts the batch.
			// Handlers see the row, but replacing e.Row has no effect, because the adapter keeps
			// writing through its own rowUser field.
			if (UserUpdating != null)
			{
				UserUpdating(this, e);
			}
		}

    #endregion UserUpdating
    #endregion LifecycleEvents
    #region Coding

    #region Fill

		/// <summary>
		/// This property gets the underlying transaction for the DataAdapter
		/// </summary>
		public System.Data.IDbTransaction Transaction
		{
			// Initialize reads this value. A value set here is kept, while null or the last
			// thread-slot transaction is replaced by the slot's current one.
			get { return daCurrentTransaction; }
			set { daCurrentTransaction = value; }
		}

    #region MissingMappingAction

		/// <summary>
		/// This property gets or sets the underlying data adapter's MissingMappingAction
		/// </summary>
		public MissingMappingAction MissingMappingAction
		{
			get
			{
				// Fixed value: the setter below discards anything assigned, and
				// MissingSchemaAction works the same way with Ignore.
				return MissingMappingAction.Passthrough;
			}

			set
			{}
		}

    #endregion MissingMappingAction
    #region MissingSchemaAction

		/// <summary>
		/// This property gets or sets the underlying data adapter's MissingSchemaAction
		/// </summary>
		public MissingSchemaAction MissingSchemaAction
		{
			get
			{
				return MissingSchemaAction.Ignore;
			}

			set
			{}
		}

    #endregion MissingSchemaAction
    #region TableMappings

		/// <summary>
		/// This property gets or sets the underlying data adapter's TableMappings
		/// </summary>
		public ITableMappingCollection TableMappings
		{
			get
			{
				// A new, empty collection is returned on every read, so mappings added through
				// this property are not kept and play no part in loading.
				DataTableMappingCollection R;
				R = new DataTableMappingCollection();
				return R;
			}
		}

    #endregion TableMappings
    #region FillSchema

		/// <summary>
		/// This method gets called when the DataAdapter gets asked to retrieve schema information
		/// </summary>
		/// <param name="dataSet">the dataset that populates the DataSet</param>
		/// <param name="schemaType">the schemaType argument is ignored</param>
		public virtual System.Data.DataTable[] FillSchema(System.Data.DataSet dataSet, SchemaType schemaType)
		{
			// we want typesafe datasets
			DataTable[] schemaTables;
			// The schema comes from the typed data set itself: the array holds the set's own table
			// objects, not copies, and schemaType is never read. A set with no tables gives an
			// empty array.
			schemaTables = new DataTable[dataSet.Tables.Count];
			dataSet.Tables.CopyTo(schemaTables, 0);
			return schemaTables;
		}

    #endregion FillSchema
    #region IDataReader Fill

		/// <summary>
		/// <para>
		/// Load the contents of the User
		/// into the specified <see cref="DataSets.UserDataSet" />.
		/// </para>
		/// </summary> 
		/// <param name="dataSet">Dataset to load into.</param>
		/// <param name="dataRecord">
		/// <para>
		/// Source Record.
		/// Primary key fields of User are
		/// used to determine the actual source record.
		/// </para>
		/// </param> 
		public virtual int Fill(DataSets.UserDataSet dataSet, System.Data.IDataRecord dataRecord)
		{
			// The (int) unbox needs the UserId field to hold a boxed Int32. A DBNull or another
			// numeric type throws InvalidCastException before any database work is done.
			return Fill(dataSet, (int)dataRecord["UserId"]);
		}

    #endregion IDataReader
    #region DataRow Fill

		/// <summary>
		/// <para>
		/// Load the contents of the User
		/// into the specified <see cref="DataSets.UserDataSet" />.
		/// </para>
		/// </summary> 
		/// <param name="dataSet">Dataset to load into.</param>
		/// <param name="dataRecord">
		/// <para>
		/// Source Record.
		/// Primary key fields of User are
		/// used to determine the actual source record.
		/// </para>
		/// </param> 
    public virtual int Fill(DataSets.UserDataSet dataSet, System.Data.DataRow dataRecord)
		{
			// Same rule as the IDataRecord overload: the row's current UserId value must be a
			// boxed Int32.
			return Fill(dataSet, (int)dataRecord["UserId"]);
		}

    #endregion DataRow Fill
    #region ByUserId

		/// <summary>
		/// <para>
		/// Load the contents of the User
		/// into the specified <see cref="DataSets.UserDataSet" />.
		/// </para>
		/// </summary> 
		/// <param name="dataSet">Dataset to load into.</param>
		/// <param name="userId">
		/// <para>
		/// Must not be null.
		/// </para>
		/// </param> 
		public virtual int Fill(DataSets.UserDataSet dataSet, int userId)
		{
			// Returns 0 when the row is found, whether it comes from the cache or the database. A
			// missing row becomes UserNotFoundException, with the message from resource key "inex"
			// formatted with the table's display name.
			if (!FillByUserId(dataSet, userId))
			{
        throw new UserNotFoundException(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("inex"), resourceManagerTables.GetString("User")));
			}
			return 0;
		}

    #endregion ByUserId
    #region Complete Fill

		/// <summary>
		/// <para>
		/// Load all rows from table User
		/// up to Configuration.MaxRecords
		/// rows into the specified <see cref="DataSets.UserDataSet" />.
		/// </para>
		/// </summary> 
		/// <param name="dataSet">Dataset to load into.</param>
    /// <remarks>Does not support MaxRecords setting</remarks>
		public virtual int Fill(DataSets.UserDataSet dataSet)
		{
			// When GetFillParameters has been called and a value set, the first parameter is taken
			// as a UserId filter; a non-numeric Value fails in Int32.Parse. With no value set the
			// whole table is loaded.
			if (fillDataParameters != null && fillDataParameters[0].Value != null)
			{
				// This filtered path throws UserNotFoundException when the id does not exist, and
				// it bypasses the whole-table cache entry below.
				Fill(dataSet, Int32.Parse(fillDataParameters[0].Value.ToString()));
			}
			else if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "Fill", FillMethod.Standard, new String[0], new object[0]))
			{
				try
				{
					InitializeMembers();
					
					connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
					UserSet = dataSet;
          // startRow 0 with maxRows -1 builds a SELECT without LIMIT, and LoadDataUser's counter
          // never equals -1, so every row is loaded.
          LoadChildUser(0, -1);
          // Marks the loaded rows Unchanged. A later Update then skips them, and their Original
          // versions exist for the concurrency check to compare against.
          dataSet.AcceptChanges();

          // Stored only after AcceptChanges, so the cached copy holds unchanged rows.
          EnterpriseLibrary.Instance.GetCache().Add(dataSet, "Fill", FillMethod.Standard, new String[0], new object[0], Configuration.Cache.PrettyOften);
				}
				finally
				{
					// Runs even when the load throws, disposing the store that InitializeMembers
					// opened.
					Cleanup();
				}
			}

			return 0;
		}

    #endregion Complete Fill
    #region ByUserId Fill

		/// <summary>
		/// <para>
		/// Load the contents of User
		/// into the specified <see cref="DataSets.UserDataSet" />.
		/// </para>
		/// </summary> 
		/// <param name="dataSet">Dataset to load into.</param>
    /// <param name="userId">
    /// Must not be null.
    /// </param>
    /// <returns><see langword="true"/> if the requested row was found (and thus loaded), <br/>
    /// otherwise <see langword="false"/> is returned</returns>
		public virtual bool FillByUserId(DataSets.UserDataSet dataSet, int userId)
		{
			// Cached under the PrimaryKey kind with the key column and its value, for example
			// ("UserId", 7). A hit returns true without touching the database.
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillByUserId", FillMethod.PrimaryKey, new String[] {"UserId"}, new object[] {userId}))
			{
				InitializeMembers();

				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				UserSet = dataSet;

        // A detached row that only carries the search key. ScanByUserId reads UserId from it,
        // ScanLoadUser overwrites it with the stored values, and LoadRowUser adds it to the table.
        rowUser = UserSet.User.NewUserRow();
				
        rowUser.UserId = (userId);
				try
				{
          LoadByUserId(0, -1);
          dataSet.AcceptChanges();

          // A miss is not cached, so a later call for the same id queries the database again.
          if (RcdFound7 != 0)
          {
            EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillByUserId", FillMethod.PrimaryKey, new String[] {"UserId"}, new object[] {userId}, Configuration.Cache.PrettyOften);
          }
				}
				finally
				{
					Cleanup();
				}

				// RcdFound7 keeps its value after Cleanup. LoadDataUser leaves it at 1 when at
				// least one row was read and at 0 otherwise.
				if (RcdFound7 == 0)
				{
					return false;
				} 
			}
			return true; 
		}

    #endregion ByUserId Fill
    #region ByUserName Fill

		/// <summary>
		/// <para>
		/// Load all rows from table User
		/// up to Configuration.MaxRecords
		/// rows into the specified <see cref="DataSets.UserDataSet" />.
		/// </para>
		/// </summary> 
		/// <param name="dataSet">Dataset to load into.</param>
    /// <remarks>Does not support MaxRecords setting</remarks>
    /// <param name="userName">
    /// Must not be null.
    /// </param>
		public virtual int FillByUserName(DataSets.UserDataSet dataSet, string userName)
		{
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillByUserName", FillMethod.Delimited, new String[] {"UserName"}, new object[] {userName}))
			{
				InitializeMembers();

				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				UserSet = dataSet;

        // Same key-carrier row as in FillByUserId, here holding the name that ScanByUserName
        // filters on.
        rowUser = UserSet.User.NewUserRow();
				
        rowUser.UserName = (userName);
				try
				{
          LoadByUserName(0, -1);
          dataSet.AcceptChanges();

          // Cached even when no row matched, so an empty result is served from the cache for as
          // long as the entry is kept.
          EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillByUserName", FillMethod.Delimited, new String[] {"UserName"}, new object[] {userName}, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}

			}
			// Always 0; callers learn how many rows came back by reading the table, not this
			// value.
			return 0;
		}

    #endregion ByUserName Fill
    #region ByUserName Fill with Paging

		/// <summary>
		/// <para>
		/// Load all rows from table User
		/// up to a maximum number of Configuration.MaxRecords
    /// rows into the specified <see cref="DataSets.UserDataSet" />.
		/// </para>
		/// </summary> 
		/// <param name="dataSet">Dataset to load into.</param>
		/// <param name="userName">User name to look for.</param>
		/// <param name="startRow">First row to load.</param>
		/// <param name="maxRows">Maximum number of rows to load.</param>
		public virtual int FillPageByUserName(DataSets.UserDataSet dataSet, string userName, int startRow, int maxRows)
		{
			// The paged key adds startRow and maxRows, so each page for one name is cached
			// separately.
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPageByUserName", FillMethod.DelimitedPaged, new String[] {"UserName"}, new object[] {userName}, startRow, maxRows))
			{
				InitializeMembers();

				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				UserSet = dataSet;

        rowUser = UserSet.User.NewUserRow();
				
        rowUser.UserName = (userName);
				try
				{
          // For example, startRow 40 and maxRows 20 become LIMIT 40,20, which returns matches 41
          // to 60 ordered by UserId. A negative maxRows drops LIMIT and ignores startRow.
          LoadByUserName(startRow, maxRows);
          dataSet.AcceptChanges();

          EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPageByUserName", FillMethod.DelimitedPaged, new String[] {"UserName"}, new object[] {userName}, startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

    #endregion ByUserName Fill with Paging
    #region ByUserName RecordCount

		/// <summary>
		/// Get usecount for User records.
		/// </summary>
		/// <param name="userName">
		/// Must not be null.
		/// </param>
		public virtual int GetRecordCountByUserName(string userName)
		{
			try
			{
				InitializeMembers();
				// There is no cache here, so every count goes to the database.
				return GetInternalRecordCountByUserName(userName);
			}
			finally
			{
				Cleanup();
			}
		}
    #region Implementation

		private int GetInternalRecordCountByUserName(string userName)
		{
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmUserSelect1 = connDefault.GetCommand("SELECT COUNT(*) FROM `User` WHERE `UserName` = @UserName ", false);

			// The parameter is added only when the command has none. If GetCommand hands back a
			// command that already has it, there is still a single @UserName at index 0, which
			// SetParameter(0, …) relies on.
			if (cmUserSelect1.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserName", DbType.AnsiString));
			}
			cmUserSelect1.SetParameter(0, (userName));
			UserSelect1 = (IDataReader)cmUserSelect1.FetchData();
			// A NULL count reads as 0.
			recordCount = UserSelect1.IsDBNull(0)? 0: UserSelect1.GetInt32(0);
			// The reader is closed here; the caller's finally block only disposes the store.
			UserSelect1.Close();

			return recordCount;
		}


    #endregion Implementation

    #endregion ByUserName RecordCount
    #region ByUserEmail Fill

		/// <summary>
		/// <para>
		/// Load all rows from table User
		/// up to Configuration.MaxRecords
		/// rows into the specified <see cref="DataSets.UserDataSet" />.
		/// </para>
		/// </summary> 
		/// <param name="dataSet">Dataset to load into.</param>
    /// <remarks>Does not support MaxRecords setting</remarks>
    /// <param name="userEmail">
    /// Must not be null.
    /// </param>
		public virtual int FillByUserEmail(DataSets.UserDataSet dataSet, string userEmail)
		{
			// Same caching and loading as FillByUserName, keyed and filtered on UserEmail instead.
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillByUserEmail", FillMethod.Delimited, new String[] {"UserEmail"}, new object[] {userEmail}))
			{
				InitializeMembers();

				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				UserSet = dataSet;

        rowUser = UserSet.User.NewUserRow();
				
        rowUser.UserEmail = (userEmail);
				try
				{
          LoadByUserEmail(0, -1);
          dataSet.AcceptChanges();

          EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillByUserEmail", FillMethod.Delimited, new String[] {"UserEmail"}, new object[] {userEmail}, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}

			}
			return 0;
		}

    #endregion ByUserEmail Fill
    #region ByUserEmail Fill with Paging

		/// <summary>
		/// <para>
		/// Load all rows from table User
		/// up to a maximum number of Configuration.MaxRecords
    /// rows into the specified <see cref="DataSets.UserDataSet" />.
		/// </para>
		/// </summary> 
		/// <param name="dataSet">Dataset to load into.</param>
		/// <param name="userEmail">User e-mail to look for.</param>
		/// <param name="startRow">First row to load.</param>
		/// <param name="maxRows">Maximum number of rows to load.</param>
		public virtual int FillPageByUserEmail(DataSets.UserDataSet dataSet, string userEmail, int startRow, int maxRows)
		{
			// The paged key adds startRow and maxRows, so each page for one e-mail is cached
			// separately.
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPageByUserEmail", FillMethod.DelimitedPaged, new String[] {"UserEmail"}, new object[] {userEmail}, startRow, maxRows))
			{
				InitializeMembers();

				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				UserSet = dataSet;

        rowUser = UserSet.User.NewUserRow();
				
        rowUser.UserEmail = (userEmail);
				try
				{
          // Same paging as FillPageByUserName: maxRows 10 with startRow 0 gives LIMIT 10, and a
          // negative maxRows loads every match.
          LoadByUserEmail(startRow, maxRows);
          dataSet.AcceptChanges();

          EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPageByUserEmail", FillMethod.DelimitedPaged, new String[] {"UserEmail"}, new object[] {userEmail}, startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

    #endregion ByUserEmail Fill with Paging
    #region ByUserEmail RecordCount

		/// <summary>
		/// Get usecount for User records.
		/// </summary>
		/// <param name="userEmail">
		/// Must not be null.
		/// </param>
		public virtual int GetRecordCountByUserEmail(string userEmail)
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
    #region Implementation

		private int GetInternalRecordCountByUserEmail(string userEmail)
		{
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			// Same shape as the UserName count, but the value is bound with SetParameterString.
			cmUserSelect2 = connDefault.GetCommand("SELECT COUNT(*) FROM `User` WHERE `UserEmail` = @UserEmail ", false);

			if (cmUserSelect2.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserEmail", DbType.AnsiString));
			}
			cmUserSelect2.SetParameterString(0, (userEmail));
			UserSelect2 = (IDataReader)cmUserSelect2.FetchData();
			recordCount = UserSelect2.IsDBNull(0)? 0: UserSelect2.GetInt32(0);
			UserSelect2.Close();

			return recordCount;
		}


    #endregion Implementation

    #endregion ByUserEmail RecordCount
    #region DataSet Fill

		/// <summary>
		/// <para>
		/// Load all rows from table User
		/// up to Configuration.MaxRecords
		/// rows into the specified <see cref="DataSets.UserDataSet" />.
		/// </para>
		/// </summary> 
		/// <param name="dataSet">DataSet to load into.</param>
    /// <remarks>Does not support MaxRecords setting</remarks>
		public virtual int Fill(System.Data.DataSet dataSet)
		{
			// A typed set is filled in place. Any other DataSet gets a fresh typed set that is
			// filled and then merged into it, so its tables receive the User rows under the typed
			// set's schema.
			UserSet = dataSet as DataSets.UserDataSet;

			if (UserSet != null)
			{
				return this.Fill(UserSet);
			}
			else
			{
				// create a typed dataset from data
				UserSet = new DataSets.UserDataSet();
				this.Fill(UserSet);

				// merge with the specified dataset
				dataSet.Merge(UserSet);

				// Returns 0, like the typed path, after the merge.
				return 0;
			}
		}

    #endregion DataSet Fill
    #region Paired Fill

		/// <summary>
		/// <para>
		/// Load all rows from table User
    /// up to a maximum number of Configuration.MaxRecords
    /// rows into the specified <see cref="DataSets.UserDataSet" />.
		/// </para>
		/// </summary> 
		/// <param name="dataSet">Dataset to load into.</param>
		/// <param name="startRow">First row to load.</param>
		/// <param name="maxRows">Maximum number of rows to load.</param>
		public virtual int FillPage(DataSets.UserDataSet dataSet, int startRow, int maxRows)
		{
			// Paged whole-table key: no filter columns, plus startRow and maxRows.
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPage", FillMethod.Paged, new String[0], new object[0], startRow, maxRows))
			{
				InitializeMembers();

				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				UserSet = dataSet;
				try
				{
          // For example, startRow 0 and maxRows 25 give LIMIT 25, and LoadDataUser also stops
          // after 25 rows.
          LoadChildUser(startRow, maxRows);
          dataSet.AcceptChanges();

          EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPage", FillMethod.Paged, new String[0], new object[0], startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

    #endregion Paired Fill
    #region Complete RecordCount

		/// <summary>
		/// Get usecount for User records.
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
    #region Implementation

		private int GetInternalRecordCount()
		{
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			// Counts every row of the table, with no filter.
			cmUserSelect3 = connDefault.GetCommand("SELECT COUNT(*) FROM `User` ", false);
			UserSelect3 = (IDataReader)cmUserSelect3.FetchData();
			recordCount = UserSelect3.IsDBNull(0)? 0: UserSelect3.GetInt32(0);
			UserSelect3.Close();

			return recordCount;
		}


    #endregion Implementation

    #endregion Complete RecordCount
    #region Escape Hatch

		/// <summary>
		/// get the necessary SQL "escape hatch", if the fill needs any extra parameters
		/// </summary>
		/// <returns>the SQL "escape hatch"</returns>  
		public virtual IDataParameter[] GetFillParameters()
		{
			// Built lazily, once. The same array is returned on every call, so a caller can set
			// Value on it and Fill(UserDataSet) will see that value.
			if (fillDataParameters == null)
			{
				// Needs a provider registered under the invariant name "MySQLDriverCS"; otherwise
				// DbProviderFactories.GetFactory throws ArgumentException.
				DbProviderFactory factory = DbProviderFactories.GetFactory("MySQLDriverCS");

				DbParameter userIdParameter = factory.CreateParameter();
				userIdParameter.ParameterName = "UserId";
				userIdParameter.DbType = DbType.Int32;

        // The array is created once and kept. Fill(UserDataSet) filters by its Value, once one is
        // set, for as long as this instance lives.
        fillDataParameters = new DbParameter[]{
        userIdParameter};
			}

			return fillDataParameters;
		}

		#endregion Fill
		#region Update

		/// <summary>
		/// <p>Update the underlying database with the supplied <see cref="DataSets.UserDataSet" />.If the database update fails a
    /// <see cref="Exception"/> is raised.
		/// </p>
		/// </summary>
		/// <param name="dataSet">User typed <see cref="DataSets.UserDataSet" />
		/// containing update data.</param>
		public virtual int Update(System.Data.DataSet dataSet)
		{
			// The store and the connection are opened before the data set's type is checked.
			InitializeMembers();
			UserSet = dataSet as DataSets.UserDataSet;
			
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			if (UserSet != null)
			{
				try
				{
					// Every row in the set goes through this one transaction, and any exception
					// below rolls all of them back.
					connDefault.BeginTransaction();
					// Enumerating the table includes rows in the Deleted state, which is how
					// deletions reach the Delete branch.
					foreach (DataSets.UserDataSet.UserRow modifiedRow in UserSet.User)
					{
						rowUser = modifiedRow;
						// Rows for which Helpers.IsRowChanged is false send no statement.
						if (Vallevan.Data.Helpers.IsRowChanged(rowUser))
						{
							// Must run before the branch. It sets Gx_mode, snapshots the original
							// values for the concurrency check, and sets _Gxremove. For a deleted
							// row it also replaces rowUser with a clone.
							ReadRowUser();

							if (rowUser.RowState == DataRowState.Added)
							{
								// Added rows are inserted. ReadRowUser sets _Gxremove only for
								// Deleted rows, and every other changed row is updated.
								InsertUser();
							}
							else if (_Gxremove)
							{
								Delete();
							}
							else
							{
								UpdateUser();
							}
						}
					}
          // The cache is refreshed and AcceptChanges is called only after the commit, so a failed
          // commit leaves the pending changes in the data set.
					connDefault.Commit();
          // The cache receives the set while its changes are still pending, before AcceptChanges
          // runs.
          EnterpriseLibrary.Instance.GetCache().Update(UserSet, Configuration.Cache.PrettyOften);
          dataSet.AcceptChanges();
				}
				catch (Exception)
				{
					// Undoes every statement of the batch.
					connDefault.Rollback();
					// Rows whose password was hashed in this batch get the caller's plain bytes
					// back. The set then holds what was given again, and a retried Update hashes
					// the password once instead of hashing a hash.
					foreach (DictionaryEntry entry in m__InsertedPasswords)
					{
						((DataSets.UserDataSet.UserRow)entry.Key).UserPassword = (byte[])entry.Value;
					}
					// Rethrows the original exception with its stack after the rollback; the
					// finally block still disposes the store.
					throw;
				}
				finally
				{
					Cleanup();
				}
			}
			else
			{
				// An untyped set is rejected with the message from resource key "nulldset".
				throw new ArgumentException(resourceManager.GetString("nulldset"));
			}
			// Returns 0, not a count of changed rows.
			return 0;
		}


    #endregion Update 
    #region LoadRow

		private void LoadRowUser()
		{
			// Adds the filled rowUser to the User table. LoadDataUser calls it once for each
			// record read.
			AddRowUser();
		}

    #endregion LoadRow
    #region Read Row

		private void ReadRowUser()
		{
			// Gx_mode controls the concurrency check, which is skipped only when the mode is
			// Insert.
			Gx_mode = Vallevan.Utils.Mode.FromRowState(rowUser.RowState);
			// A deleted row has no current version, and reading one throws, so the date rewrite
			// runs only for rows that still have one.
			if (rowUser.RowState != DataRowState.Deleted)
			{
				// Only the current version is rewritten. The Original values snapshotted below for
				// the concurrency check do not pass through this helper.
				rowUser["UserCreationDate"] = Vallevan.Utils.DateTimeUtil.ResetMillisecondsObject(rowUser["UserCreationDate"]);
				rowUser["UserLastActivityDate"] = Vallevan.Utils.DateTimeUtil.ResetMillisecondsObject(rowUser["UserLastActivityDate"]);
				rowUser["UserLastLockoutDate"] = Vallevan.Utils.DateTimeUtil.ResetMillisecondsObject(rowUser["UserLastLockoutDate"]);
				rowUser["UserLastLoginDate"] = Vallevan.Utils.DateTimeUtil.ResetMillisecondsObject(rowUser["UserLastLoginDate"]);
				rowUser["UserLastPasswordChangedDate"] = Vallevan.Utils.DateTimeUtil.ResetMillisecondsObject(rowUser["UserLastPasswordChangedDate"]);
			}
			// has to save the data supplied by user that can be changed
			if (rowUser.RowState != DataRowState.Added)
			{
				// The original password bytes, with DBNull read as an empty array.
				// BeforeUpdateUser compares the current password against this to decide whether
				// the caller supplied a new one.
				m__UserPasswordPrevious = ((rowUser["UserPassword", DataRowVersion.Original] == DBNull.Value) ? new byte[0] : (byte[])rowUser["UserPassword", DataRowVersion.Original]);
				// Snapshot of each column's Original version, which CheckOptimisticConcurrencyUser
				// compares with the locked database row.
				m__UserCanLoginOriginal = rowUser["UserCanLogin", DataRowVersion.Original];
				m__UserNameOriginal = rowUser["UserName", DataRowVersion.Original];
				m__UserFullNameOriginal = rowUser["UserFullName", DataRowVersion.Original];
				m__UserPasswordOriginal = rowUser["UserPassword", DataRowVersion.Original];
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
				// An added row has no Original version, so its current values fill the snapshot.
				// They are not compared while Gx_mode is Insert.
				m__UserPasswordPrevious = new byte[0];
				m__UserCanLoginOriginal = rowUser["UserCanLogin"];
				m__UserNameOriginal = rowUser["UserName"];
				m__UserFullNameOriginal = rowUser["UserFullName"];
				m__UserPasswordOriginal = rowUser["UserPassword"];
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

			// has to test the data supplied by user that can be changed
			_Gxremove = (rowUser.RowState == DataRowState.Deleted);
			// Delete later reads rowUser["UserId"], which a deleted row can't supply, so rowUser
			// becomes the row that DataSetUtil.CloneOriginalDataRow returns. The row in the
			// caller's set is left as it is.
			if (_Gxremove)
			{
        rowUser = (DataSets.UserDataSet.UserRow)Vallevan.Utils.DataSetUtil.CloneOriginalDataRow(rowUser);
			}
		}

    #endregion Read Row
    #region Check Record

		private void CheckUniqueIndexUser()
		{
			IDataReader UserIndex;
			
			// Looks for another row with the same UserName. The UserId filter excludes the row
			// being saved, so re-saving a user under its own name passes.
			cmUserSelect4 = connDefault.GetCommand("SELECT `UserName` FROM `User` WHERE ( `UserName` = @UserName) and Not ( `UserId` = @UserId) ", false);

			if (cmUserSelect4.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect4.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserName", DbType.AnsiString));
				cmUserSelect4.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", DbType.Int32));
			}
			cmUserSelect4.SetParameter(0, (rowUser["UserName"]));
			cmUserSelect4.SetParameter(1, (rowUser["UserId"]));
			UserIndex = (IDataReader)cmUserSelect4.FetchData();
			// Any returned row means the name is taken. The reader is closed before
			// IUserNameIndexAlreadyExistsException is thrown, and Update turns that into a
			// rollback.
			if (cmUserSelect4.HasMoreRows)
			{
				UserIndex.Close();
				throw new IUserNameIndexAlreadyExistsException(string.Format(resourceManager.GetString("1004"), "User", "User Name"));
			}
			UserIndex.Close();
		}

    #endregion Check Records
    #region Retrieve by Primary Key

		private void GetByPrimaryKey()
		{
			IDataReader UserIndex;
			
			cmUserSelect5 = connDefault.GetCommand("SELECT `UserId`, `UserCanLogin`, `UserName`, `UserFullName`, `UserComment`, `UserCreationDate`, `UserEmail`, `UserIsApproved`, `UserLastActivityDate`, `UserLastLockoutDate`, `UserLastLoginDate`, `UserPasswordQuestion`, `UserLastPasswordChangedDate`, `UserPassword`, `UserPasswordAnswer` FROM `User` WHERE `UserId` = @UserId ", false);

			if (cmUserSelect5.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect5.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", DbType.Int32));
			}
			cmUserSelect5.SetParameter(0, (rowUser["UserId"]));
			UserIndex = (IDataReader)cmUserSelect5.FetchData();
			if (cmUserSelect5.HasMoreRows)
			{
				RcdFound7 = 1;
				rowUser["UserId"] = dsDefault.Db.GetInt32(UserIndex, 0);
				rowUser["UserCanLogin"] = dsDefault.Db.GetBoolean(UserIndex, 1);
				rowUser["UserName"] = dsDefault.Db.GetString(UserIndex, 2);
				rowUser["UserFullName"] = dsDefault.Db.GetStringNE(UserIndex, 3);
				rowUser["UserComment"] = dsDefault.Db.GetString(UserIndex, 4);
				rowUser["UserCreationDate"] = dsDefault.Db.GetDateTime(UserIndex, 5);
				rowUser["UserEmail"] = dsDefault.Db.GetStringNE(UserIndex, 6);
				rowUser["UserIsApproved"] = dsDefault.Db.GetBoolean(UserIndex, 7);
				rowUser["UserLastActivityDate"] = dsDefault.Db.GetDateTime(UserIndex, 8);
				rowUser["UserLastLockoutDate"] = dsDefault.Db.GetDateTime(UserIndex, 9);
				rowUser["UserLastLoginDate"] = dsDefault.Db.GetDateTime(UserIndex, 10);
				rowUser["UserPasswordQuestion"] = dsDefault.Db.GetStringNE(UserIndex, 11);
				rowUser["UserLastPasswordChangedDate"] = dsDefault.Db.GetDateTime(UserIndex, 12);
				rowUser["UserPassword"] = dsDefault.Db.GetBinary(UserIndex, 13);
				rowUser["UserPasswordAnswer"] = dsDefault.Db.GetBinary(UserIndex, 14);
				m__UserPasswordPrevious = rowUser.UserPassword;
				sMode7 = Gx_mode;
				Gx_mode = StatementType.Select;
				Gx_mode = sMode7;
			}
			else
			{
				RcdFound7 = 0;
			}
			UserIndex.Close();
		}

    #endregion Retrieve by Primary Key
    #region Check Optimistic Concurrency

		// Optimistic Concurrency Control...
		private void CheckOptimisticConcurrencyUser()
		{
			IDataReader UserIndex;
			
			// An insert has no stored row to compare against, so nothing is read or locked for it.
			if (Gx_mode != StatementType.Insert)
			{
				// FOR UPDATE locks the row until the transaction that Update began commits or
				// rolls back, so the row can't change between this check and the write.
				cmUserSelect6 = connDefault.GetCommand("SELECT `UserId`, `UserCanLogin`, `UserName`, `UserFullName`, `UserComment`, `UserCreationDate`, `UserEmail`, `UserIsApproved`, `UserLastActivityDate`, `UserLastLockoutDate`, `UserLastLoginDate`, `UserPasswordQuestion`, `UserLastPasswordChangedDate`, `UserPassword`, `UserPasswordAnswer` FROM `User` WHERE `UserId` = @UserId  FOR UPDATE ", false);

				if (cmUserSelect6.IDbCommand.Parameters.Count == 0)
				{
					cmUserSelect6.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", DbType.Int32));
				}
				cmUserSelect6.SetParameter(0, (rowUser["UserId"]));
				UserIndex = (IDataReader)cmUserSelect6.FetchData();
				// When the command reports the row as locked, UserDataLockedException is raised
				// with the "lock" resource message, and the reader is closed first.
				if (cmUserSelect6.Locked)
				{
					UserIndex.Close();
          throw new UserDataLockedException(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("lock"), resourceManagerTables.GetString("User")));
				}

				_Condition = false;
				// The comparison is split over three conditions linked through _Condition. Because
				// || stops at the first true term, no column is read from an empty reader when
				// HasMoreRows is false. Example: the set was filled with UserEmail a@x and another
				// session changed it to b@x; the second condition sees the mismatch and the third
				// one throws.
				if (!cmUserSelect6.HasMoreRows
					|| !m__UserCanLoginOriginal.Equals(dsDefault.Db.GetBoolean(UserIndex, 1)) || !Vallevan.Utils.StringUtil.ObjectStringEquals(m__UserNameOriginal, dsDefault.Db.GetString(UserIndex, 2)) || !Vallevan.Utils.StringUtil.ObjectStringEquals(m__UserFullNameOriginal, dsDefault.Db.GetStringNE(UserIndex, 3)) || !Vallevan.Utils.BlobUtil.IsEqual(m__UserPasswordOriginal, dsDefault.Db.GetBinary(UserIndex, 13)) || !Vallevan.Utils.StringUtil.ObjectStringEquals(m__UserCommentOriginal, dsDefault.Db.GetString(UserIndex, 4)))
				{
					_Condition = true;
				}
				if ((_Condition)
					|| !Vallevan.Utils.DateTimeUtil.ObjectDateTimeEquals(m__UserCreationDateOriginal, dsDefault.Db.GetDateTime(UserIndex, 5)) || !Vallevan.Utils.StringUtil.ObjectStringEquals(m__UserEmailOriginal, dsDefault.Db.GetStringNE(UserIndex, 6)) || !m__UserIsApprovedOriginal.Equals(dsDefault.Db.GetBoolean(UserIndex, 7)) || !Vallevan.Utils.DateTimeUtil.ObjectDateTimeEquals(m__UserLastActivityDateOriginal, dsDefault.Db.GetDateTime(UserIndex, 8)) || !Vallevan.Utils.DateTimeUtil.ObjectDateTimeEquals(m__UserLastLockoutDateOriginal, dsDefault.Db.GetDateTime(UserIndex, 9)))
				{
					_Condition = true;
				}
				if ((_Condition)
					|| !Vallevan.Utils.DateTimeUtil.ObjectDateTimeEquals(m__UserLastLoginDateOriginal, dsDefault.Db.GetDateTime(UserIndex, 10)) || !Vallevan.Utils.StringUtil.ObjectStringEquals(m__UserPasswordQuestionOriginal, dsDefault.Db.GetStringNE(UserIndex, 11)) || !Vallevan.Utils.BlobUtil.IsEqual(m__UserPasswordAnswerOriginal, dsDefault.Db.GetBinary(UserIndex, 14)) || !Vallevan.Utils.DateTimeUtil.ObjectDateTimeEquals(m__UserLastPasswordChangedDateOriginal, dsDefault.Db.GetDateTime(UserIndex, 12)))
				{
					// Any mismatch, or a row that is no longer in the table, ends here with
					// UserDataChangedException, after the reader is closed.
					UserIndex.Close();
          throw new UserDataChangedException(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("waschg"), resourceManagerTables.GetString("User")));
				}
				UserIndex.Close();
			}
		}

    #endregion Check Optimistic Concurrency
    #region Insert Record

		private void InsertUser()
		{
			// Order matters: UserUpdating handlers see the caller's plain password, because
			// BeforeInsertUser hashes it only afterwards.
			CheckOptimisticConcurrencyUser();
			AfterConfirmUser();
			BeforeInsertUser();
			IDataReader lastKeyReader;

			// UserId is left out of the column list; the database assigns it and it is read back
			// below.
			cmUserInsert = connDefault.GetCommand("INSERT INTO `User` (`UserCanLogin`, `UserName`, `UserFullName`, `UserPassword`, `UserComment`, `UserCreationDate`, `UserEmail`, `UserIsApproved`, `UserLastActivityDate`, `UserLastLockoutDate`, `UserLastLoginDate`, `UserPasswordQuestion`, `UserPasswordAnswer`, `UserLastPasswordChangedDate`) VALUES (@UserCanLogin, @UserName, @UserFullName, @UserPassword, @UserComment, @UserCreationDate, @UserEmail, @UserIsApproved, @UserLastActivityDate, @UserLastLockoutDate, @UserLastLoginDate, @UserPasswordQuestion, @UserPasswordAnswer, @UserLastPasswordChangedDate)", false);

			if (cmUserInsert.IDbCommand.Parameters.Count == 0)
			{
				// The DbTypes follow the INSERT's column order, and the SetParameter indexes 0 to
				// 13 below must keep that same order.
				cmUserInsert.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserCanLogin", DbType.Int16));
				cmUserInsert.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserName", DbType.AnsiString));
				cmUserInsert.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserFullName", DbType.AnsiString));
				cmUserInsert.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserPassword", DbType.Binary));
				cmUserInsert.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserComment", DbType.AnsiString));
				cmUserInsert.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserCreationDate", DbType.DateTime));
				cmUserInsert.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserEmail", DbType.AnsiString));
				cmUserInsert.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserIsApproved", DbType.Int16));
				cmUserInsert.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserLastActivityDate", DbType.DateTime));
				cmUserInsert.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserLastLockoutDate", DbType.DateTime));
				cmUserInsert.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserLastLoginDate", DbType.DateTime));
				cmUserInsert.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserPasswordQuestion", DbType.AnsiString));
				cmUserInsert.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserPasswordAnswer", DbType.Binary));
				cmUserInsert.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserLastPasswordChangedDate", DbType.DateTime));
			}
			cmUserInsert.ErrorMask |= ErrorMask.NoUpdate;
			cmUserInsert.SetParameter(0, (rowUser["UserCanLogin"]));
			cmUserInsert.SetParameter(1, (rowUser["UserName"]));
			cmUserInsert.SetParameterString(2, (rowUser["UserFullName"]));
			cmUserInsert.SetParameter(3, (rowUser["UserPassword"]));
			cmUserInsert.SetParameter(4, (rowUser["UserComment"]));
			cmUserInsert.SetParameterDateTimeObject(5, (rowUser["UserCreationDate"]));
			cmUserInsert.SetParameterString(6, (rowUser["UserEmail"]));
			cmUserInsert.SetParameter(7, (rowUser["UserIsApproved"]));
			cmUserInsert.SetParameterDateTimeObject(8, (rowUser["UserLastActivityDate"]));
			cmUserInsert.SetParameterDateTimeObject(9, (rowUser["UserLastLockoutDate"]));
			cmUserInsert.SetParameterDateTimeObject(10, (rowUser["UserLastLoginDate"]));
			cmUserInsert.SetParameterString(11, (rowUser["UserPasswordQuestion"]));
			cmUserInsert.SetParameter(12, (rowUser["UserPasswordAnswer"]));
			cmUserInsert.SetParameterDateTimeObject(13, (rowUser["UserLastPasswordChangedDate"]));
			cmUserInsert.ExecuteStmt();
		// The generated key is read only when the insert reported neither a foreign-key error nor
		// a duplicate key.
		if (!cmUserInsert.ForeignKeyError && !cmUserInsert.DupKey)
		{
			cmUserLastUniqueKey = connDefault.GetCommand("SELECT LAST_INSERT_ID() ", true);
			lastKeyReader = (IDataReader)cmUserLastUniqueKey.FetchData();
			// LAST_INSERT_ID arrives as text and is converted through decimal, for example "42" to
			// 42m to 42. It is then written into the row so the set holds the new key.
			rowUser.UserId = (int)Convert.ToDecimal(lastKeyReader.GetString(0));
			lastKeyReader.Close();
		}
		// Runs after every insert. A name clash with another row throws here, so Update rolls back
		// the row just inserted.
		CheckUniqueIndexUser();
		// Raised with the hashed password and the new UserId already in the row.
		OnUserUpdated(new UserEventArgs(rowUser, StatementType.Insert));
			EndLevelUser();
    }

    #endregion Insert Record
    #region Update record

		private void UpdateUser()
		{
			// Compares against the snapshot that ReadRowUser took, so an update to a row changed
			// elsewhere since it was filled stops here.
			CheckOptimisticConcurrencyUser();
			AfterConfirmUser();
			// Rehashes only when the password bytes differ from the loaded ones; an untouched hash
			// is written back unchanged.
			BeforeUpdateUser();
			cmUserUpdate = connDefault.GetCommand("UPDATE `User` SET `UserCanLogin`=@UserCanLogin, `UserName`=@UserName, `UserFullName`=@UserFullName, `UserPassword`=@UserPassword, `UserComment`=@UserComment, `UserCreationDate`=@UserCreationDate, `UserEmail`=@UserEmail, `UserIsApproved`=@UserIsApproved, `UserLastActivityDate`=@UserLastActivityDate, `UserLastLockoutDate`=@UserLastLockoutDate, `UserLastLoginDate`=@UserLastLoginDate, `UserPasswordQuestion`=@UserPasswordQuestion, `UserPasswordAnswer`=@UserPasswordAnswer, `UserLastPasswordChangedDate`=@UserLastPasswordChangedDate  WHERE `UserId` = @UserId", false);

			if (cmUserUpdate.IDbCommand.Parameters.Count == 0)
			{
				cmUserUpdate.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserCanLogin", DbType.Int16));
				cmUserUpdate.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserName", DbType.AnsiString));
				cmUserUpdate.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserFullName", DbType.AnsiString));
				cmUserUpdate.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserPassword", DbType.Binary));
				cmUserUpdate.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserComment", DbType.AnsiString));
				cmUserUpdate.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserCreationDate", DbType.DateTime));
				cmUserUpdate.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserEmail", DbType.AnsiString));
				cmUserUpdate.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserIsApproved", DbType.Int16));
				cmUserUpdate.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserLastActivityDate", DbType.DateTime));
				cmUserUpdate.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserLastLockoutDate", DbType.DateTime));
				cmUserUpdate.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserLastLoginDate", DbType.DateTime));
				cmUserUpdate.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserPasswordQuestion", DbType.AnsiString));
				cmUserUpdate.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserPasswordAnswer", DbType.Binary));
				cmUserUpdate.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserLastPasswordChangedDate", DbType.DateTime));
				// @UserId comes last to match the WHERE clause, and it is bound at index 14 below.
				cmUserUpdate.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", DbType.Int32));
			}
			cmUserUpdate.ErrorMask |= ErrorMask.NoUpdate;
			cmUserUpdate.SetParameter(0, (rowUser["UserCanLogin"]));
			cmUserUpdate.SetParameter(1, (rowUser["UserName"]));
			cmUserUpdate.SetParameterString(2, (rowUser["UserFullName"]));
			cmUserUpdate.SetParameter(3, (rowUser["UserPassword"]));
			cmUserUpdate.SetParameter(4, (rowUser["UserComment"]));
			cmUserUpdate.SetParameterDateTimeObject(5, (rowUser["UserCreationDate"]));
			cmUserUpdate.SetParameterString(6, (rowUser["UserEmail"]));
			cmUserUpdate.SetParameter(7, (rowUser["UserIsApproved"]));
			cmUserUpdate.SetParameterDateTimeObject(8, (rowUser["UserLastActivityDate"]));
			cmUserUpdate.SetParameterDateTimeObject(9, (rowUser["UserLastLockoutDate"]));
			cmUserUpdate.SetParameterDateTimeObject(10, (rowUser["UserLastLoginDate"]));
			cmUserUpdate.SetParameterString(11, (rowUser["UserPasswordQuestion"]));
			cmUserUpdate.SetParameter(12, (rowUser["UserPasswordAnswer"]));
			cmUserUpdate.SetParameterDateTimeObject(13, (rowUser["UserLastPasswordChangedDate"]));
			cmUserUpdate.SetParameter(14, (rowUser["UserId"]));
			cmUserUpdate.ExecuteStmt();
		// On a duplicate key, the name check turns the failure into
		// IUserNameIndexAlreadyExistsException. If it finds no clash, the method carries on and
		// raises UserUpdated.
		if (cmUserUpdate.DupKey)
		{
			CheckUniqueIndexUser();
			}
		OnUserUpdated(new UserEventArgs(rowUser, StatementType.Update));
			EndLevelUser();
		}

    #endregion Update Record
    #region Delete

		private void Delete()
		{
			// Set here so that the concurrency check runs for the delete and UserUpdating reports
			// Delete.
			Gx_mode = StatementType.Delete;
			CheckOptimisticConcurrencyUser();
			AfterConfirmUser();
			cmUserDelete = connDefault.GetCommand("DELETE FROM `User`  WHERE `UserId` = @UserId", false);

			if (cmUserDelete.IDbCommand.Parameters.Count == 0)
			{
				cmUserDelete.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", DbType.Int32));
			}
			cmUserDelete.ErrorMask |= ErrorMask.DeleteMask;
			cmUserDelete.SetParameter(0, (rowUser["UserId"]));
			cmUserDelete.ExecuteStmt();
			// A foreign-key error is looked up in RoleUser. If rows there still point at this
			// user, RoleUserInvalidDeleteException is thrown.
			if (cmUserDelete.ForeignKeyError)
			{
				CheckDeleteErrorsUser();
			}
				OnUserUpdated(new UserEventArgs(rowUser, StatementType.Delete));
				// Deletes the clone that ReadRowUser made, not the row in the caller's set. The
				// set's own deleted row is accepted by AcceptChanges after the commit.
				rowUser.Delete();
				sMode7 = Gx_mode;
				Gx_mode = StatementType.Delete;
				EndLevelUser();
				Gx_mode = sMode7;
		}

		#endregion Delete
		// Check Delete Errors...
		private void CheckDeleteErrorsUser()
		{
			IDataReader UserIndex;
			
			// Only RoleUser is searched for rows that still reference the user.
			cmUserSelect8 = connDefault.GetCommand("SELECT `RoleId`, `UserId` FROM `RoleUser` WHERE `UserId` = @UserId ", false);

			if (cmUserSelect8.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect8.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", DbType.Int32));
			}
			cmUserSelect8.SetParameter(0, (rowUser["UserId"]));
			UserIndex = (IDataReader)cmUserSelect8.FetchData();
			if (cmUserSelect8.HasMoreRows)
			{
				UserIndex.Close();
				throw new RoleUserInvalidDeleteException(
					string.Format(resourceManager.GetString("del"), "RoleUser"));
			}
			UserIndex.Close();
		}

    #region EndLevel Methods

		private void EndLevelUser()
		{
			// Clears the change flag after each insert, update or delete.
			IsModified = 0;
		}

    #endregion EndLevel Methods
    #region Scan methods

		#region ByUserId

		private void ScanByUserId(int startRow, int maxRows)
		{
			// All scans share the select list, the TM1 alias and the ordering by UserId; only the
			// WHERE text and the bound key differ.
			m_WhereString = " WHERE TM1.`UserId` = @UserId";
			// A maxRows of 0 or more adds LIMIT, and a negative value loads everything and ignores
			// startRow. For example, startRow 0 and maxRows 10 give LIMIT 10, while startRow 30
			// and maxRows 10 give LIMIT 30,10.
			if (maxRows >= 0)
			{
				if (startRow == 0)
				{
					scmdbuf = " SELECT " + m_SelectString7 + " FROM `User` TM1" + m_WhereString + " ORDER BY TM1.`UserId`" + " LIMIT " + maxRows;
				}
				else
				{
					scmdbuf = " SELECT " + m_SelectString7 + " FROM `User` TM1" + m_WhereString + " ORDER BY TM1.`UserId`" + " LIMIT " + startRow + "," + maxRows;
				}
			}
			else
			{
				scmdbuf = "SELECT " + m_SelectString7 + " FROM `User` TM1" + m_WhereString + " ORDER BY TM1.`UserId` ";
			}
			cmUserSelect7 = connDefault.GetCommand(scmdbuf, false);

			if (cmUserSelect7.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", DbType.Int32));
			}
			// The key comes from rowUser, which the calling Fill method set before the scan.
			cmUserSelect7.SetParameter(0, (rowUser["UserId"]));
			UserSelect7 = (IDataReader)cmUserSelect7.FetchData();
			// Cleared so that ScanLoadUser alone decides it from HasMoreRows.
			RcdFound7 = 0;
			ScanLoadUser();
		}

		#endregion ByUserId
		#region ByUserEmail

		private void ScanByUserEmail(int startRow, int maxRows)
		{
			m_WhereString = " WHERE TM1.`UserEmail` = @UserEmail";
			if (maxRows >= 0)
			{
				if (startRow == 0)
				{
					scmdbuf = " SELECT " + m_SelectString7 + " FROM `User` TM1" + m_WhereString + " ORDER BY TM1.`UserId`" + " LIMIT " + maxRows;
				}
				else
				{
					scmdbuf = " SELECT " + m_SelectString7 + " FROM `User` TM1" + m_WhereString + " ORDER BY TM1.`UserId`" + " LIMIT " + startRow + "," + maxRows;
				}
			}
			else
			{
				scmdbuf = "SELECT " + m_SelectString7 + " FROM `User` TM1" + m_WhereString + " ORDER BY TM1.`UserId` ";
			}
			cmUserSelect7 = connDefault.GetCommand(scmdbuf, false);

			if (cmUserSelect7.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserEmail", DbType.AnsiString));
			}
			// The e-mail is bound with SetParameterString, while the UserId and UserName scans use
			// SetParameter.
			cmUserSelect7.SetParameterString(0, (rowUser["UserEmail"]));
			UserSelect7 = (IDataReader)cmUserSelect7.FetchData();
			RcdFound7 = 0;
			ScanLoadUser();
		}

		#endregion ByUserEmail
		#region ByUserName

		private void ScanByUserName(int startRow, int maxRows)
		{
			m_WhereString = " WHERE TM1.`UserName` = @UserName";
			if (maxRows >= 0)
			{
				if (startRow == 0)
				{
					scmdbuf = " SELECT " + m_SelectString7 + " FROM `User` TM1" + m_WhereString + " ORDER BY TM1.`UserId`" + " LIMIT " + maxRows;
				}
				else
				{
					scmdbuf = " SELECT " + m_SelectString7 + " FROM `User` TM1" + m_WhereString + " ORDER BY TM1.`UserId`" + " LIMIT " + startRow + "," + maxRows;
				}
			}
			else
			{
				scmdbuf = "SELECT " + m_SelectString7 + " FROM `User` TM1" + m_WhereString + " ORDER BY TM1.`UserId` ";
			}
			cmUserSelect7 = connDefault.GetCommand(scmdbuf, false);

			if (cmUserSelect7.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserName", DbType.AnsiString));
			}
			cmUserSelect7.SetParameter(0, (rowUser["UserName"]));
			UserSelect7 = (IDataReader)cmUserSelect7.FetchData();
			RcdFound7 = 0;
			ScanLoadUser();
		}

		#endregion ByUserName
		private void ScanStartUser(int startRow, int maxRows)
		{
			// No filter: the whole table, ordered by UserId, with the same LIMIT rules as the
			// keyed scans.
			m_WhereString = "";
			if (maxRows >= 0)
			{
				if (startRow == 0)
				{
					scmdbuf = " SELECT " + m_SelectString7 + " FROM `User` TM1" + m_WhereString + " ORDER BY TM1.`UserId`" + " LIMIT " + maxRows;
				}
				else
				{
					scmdbuf = " SELECT " + m_SelectString7 + " FROM `User` TM1" + m_WhereString + " ORDER BY TM1.`UserId`" + " LIMIT " + startRow + "," + maxRows;
				}
			}
			else
			{
				scmdbuf = "SELECT " + m_SelectString7 + " FROM `User` TM1" + m_WhereString + " ORDER BY TM1.`UserId` ";
			}
			cmUserSelect7 = connDefault.GetCommand(scmdbuf, false);

			UserSelect7 = (IDataReader)cmUserSelect7.FetchData();
			RcdFound7 = 0;
			ScanLoadUser();
		}

		private void ScanNextUser()
		{
		    // Advances the shared reader and records whether a record is there, which ScanLoadUser
		    // then checks.
		    cmUserSelect7.HasMoreRows = UserSelect7.Read();
			RcdFound7 = 0;
			ScanLoadUser();
		}

		private void ScanLoadUser()
		{
			// Every loaded row is read in Select mode.
			Gx_mode = StatementType.Select;
			if (cmUserSelect7.HasMoreRows)
			{
				RcdFound7 = 1;
				// Indexes 0 to 14 follow m_SelectString7, where UserPassword and
				// UserPasswordAnswer are the last two; reordering the select list means changing
				// these indexes.
				rowUser["UserId"] = dsDefault.Db.GetInt32(UserSelect7, 0);
				rowUser["UserCanLogin"] = dsDefault.Db.GetBoolean(UserSelect7, 1);
				rowUser["UserName"] = dsDefault.Db.GetString(UserSelect7, 2);
				rowUser["UserFullName"] = dsDefault.Db.GetStringNE(UserSelect7, 3);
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
			// Closes the reader of whichever scan ran last.
			UserSelect7.Close();
		}

    #endregion Scan methods
    #region Trigger methods

		private void AfterConfirmUser()
		{
			OnUserUpdating(new UserEventArgs(rowUser, Gx_mode));
		}

		private void BeforeInsertUser()
		{
			// The plain bytes are kept, keyed by row, so Update's rollback can put them back.
			m__InsertedPasswords[rowUser] = rowUser.UserPassword;
			// The INSERT writes the value returned by EnterpriseLibrary.Instance.CreateHash, not
			// the plain bytes.
			rowUser.UserPassword = EnterpriseLibrary.Instance.CreateHash(rowUser.UserPassword);
		}
    #endregion Trigger methods

    #region Load methods

		private void BeforeUpdateUser()
		{
			// if the password supplied by the user differs from the previously loaded, we create a new hash
      	if (!BlobUtil.IsEqual(rowUser.UserPassword, (m__UserPasswordPrevious)))	
      	{
      		// Kept the same way as on insert, so a rollback restores the plain bytes.
      		m__InsertedPasswords[rowUser] = rowUser.UserPassword;
      		rowUser.UserPassword = EnterpriseLibrary.Instance.CreateHash(rowUser.UserPassword);
      	}
		}

		private void CreateNewRowUser()
		{
			rowUser = UserSet.User.NewUserRow();
		}

		private void LoadChildUser(int startRow, int maxRows)
		{
			// A fresh detached row receives the first scanned record.
			CreateNewRowUser();

			// EnforceConstraints is saved and restored afterwards. BeginLoadData and EndLoadData
			// bracket the load, so constraints and index maintenance are suspended until the end.
			bool oldEnforceConstraintsUser = UserSet.EnforceConstraints;
			UserSet.User.BeginLoadData();
			ScanStartUser(startRow, maxRows);

			LoadDataUser(maxRows);
			UserSet.User.EndLoadData();
			UserSet.EnforceConstraints = oldEnforceConstraintsUser;
		}

		private void LoadDataUser(int maxRows)
		{
			int recordsRead = 0;

			// The scan has already positioned the first record and set RcdFound7. A value of 0
			// means the query found nothing, so the loop is skipped.
			if (RcdFound7 != 0)
			{
				ScanLoadUser();
				// recordsRead is compared with maxRows by inequality. For maxRows -1 it never
				// matches, so the loop ends only when the reader runs out; for maxRows 3 it stops
				// after three rows even if the reader has more.
				while (RcdFound7 != 0 && recordsRead != maxRows)
				{
					recordsRead++;
					LoadRowUser();
					// The row just added now belongs to the table, so a new detached row takes the
					// next record. The last row created, after the reader is exhausted, is never
					// added.
					CreateNewRowUser();

					ScanNextUser();
				}
			}
			// RcdFound7 ends as 1 when any row was added, and FillByUserId relies on this to
			// report a hit.
			if (recordsRead > 0)
			{
				RcdFound7 = 1;
			}
			// The reader is closed whether or not any row was found.
			ScanEndUser();
		}


		// load methods by keys
		private void LoadByUserId(int startRow, int maxRows)
		{
			bool oldEnforceConstraintsUser = UserSet.EnforceConstraints;
			UserSet.User.BeginLoadData();
			ScanByUserId(startRow, maxRows);
			LoadDataUser(maxRows);
			UserSet.User.EndLoadData();
			UserSet.EnforceConstraints = oldEnforceConstraintsUser;
		}

    private void LoadByUserName(int startRow, int maxRows)
    {
      bool oldEnforceConstraintsUser = UserSet.EnforceConstraints;
      UserSet.User.BeginLoadData();
      ScanByUserName(startRow, maxRows);
      LoadDataUser(maxRows);
      UserSet.User.EndLoadData();
      UserSet.EnforceConstraints = oldEnforceConstraintsUser;
    }

    private void LoadByUserEmail(int startRow, int maxRows)
    {
      bool oldEnforceConstraintsUser = UserSet.EnforceConstraints;
      UserSet.User.BeginLoadData();
      ScanByUserEmail(startRow, maxRows);
      LoadDataUser(maxRows);
      UserSet.User.EndLoadData();
      UserSet.EnforceConstraints = oldEnforceConstraintsUser;
    }

    #endregion Load methods
    #region Teardown/Cleanup Methods

		/// <summary>
		/// Releases the data store opened by InitializeMembers
		/// at the beginning of every public method.
		/// </summary>
		protected void Cleanup()
		{
			// Called from the callers' finally blocks, so it also runs when a load fails.
			dsDefault.Dispose();
		}
		#endregion Teardown

    #region AddRow Methods

		private void AddRowUser()
		{
			UserSet.User.AddUserRow(rowUser);
		}
    #endregion AddRow Methods
    #endregion Scan methods
    #region Class Data Members

		#region Initialize

		/// <summary>
		/// Initialize the Init as well as the Data Members.
		/// </summary>
		private void Initialize()
		{
			// Messages are looked up in the shared resource manager, and table display names in
			// the "Vallevan.Tables" resources of this assembly.
			resourceManager = Vallevan.Utils.ResourceManager.Instance;
			resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", Assembly.GetExecutingAssembly());
			// Every piece of per-call state is reset here, so values from an earlier call can't
			// leak into this one.
			RcdFound7 = 0;
			scmdbuf = "";
			recordCount = 0;
			_Gxremove = false;
			m__UserPasswordPrevious = new byte[0];
			// Created anew on each call, so Update's rollback restores only passwords hashed
			// during that same call.
			m__InsertedPasswords = new Hashtable();
			// Placeholder objects that stay in place until ReadRowUser stores the real originals.
			m__UserCanLoginOriginal = new object();
			m__UserNameOriginal = new object();
			m__UserFullNameOriginal = new object();
			m__UserPasswordOriginal = new object();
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
			_Condition = false;
			IsModified = 0;
			m_WhereString = "";
			// An explicitly set Transaction differs from the last slot value and is kept. Example:
			// if Transaction was never set, it is null and takes the slot's T1; on the next call
			// the slot holds T2, Transaction still equals m_SlotTransaction (T1), so it becomes
			// T2.
			if (Transaction == null || Transaction == m_SlotTransaction)
			{
				// Thread.GetData returns null when nothing is stored in the slot, which leaves
				// Transaction null.
				Transaction = m_SlotTransaction = (System.Data.IDbTransaction)System.Threading.Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
			}
		}
		#endregion Initialize
		#region EventArgs

		/// <summary>
		/// Defines a class that provides data for Database 
		/// events. They are "Insert", "Update" and "Delete".
		/// </summary>
		public class UserEventArgs : System.EventArgs
		{
			DataSets.UserDataSet.UserRow m_dataRow;
			StatementType m_statementType;
			/// <summary>
			/// Carries the row and the statement kind; the adapter creates a new instance for each
			/// event it raises.
			/// </summary>
			public UserEventArgs(DataSets.UserDataSet.UserRow row, StatementType statementType)
			{
				m_dataRow = row;
				m_statementType = statementType;
			}
			public StatementType StatementType
			{
				get { return m_statementType; }
			}

			public DataSets.UserDataSet.UserRow Row
			{
				get { return m_dataRow; }
				// Settable, but the adapter does not read Row back after raising the event.
				set { m_dataRow = value; }
			}

		}

		#endregion EventArgs

		#region UI Strings
		private System.Resources.ResourceManager resourceManager;
		private System.Resources.ResourceManager resourceManagerTables;
		#endregion UI Strings

		#region Primary Keys
    #region By UserId
		/// <summary>
		/// 1 when the last scan positioned a record or LoadDataUser added any row, and 0 otherwise.
		/// </summary>
		private int RcdFound7;
    #endregion

		#endregion Primary Keys

		#region Query Strings
    #region By UserId

		/// <summary>
		/// SQL text of the last scan's SELECT, rebuilt on every scan.
		/// </summary>
		private string scmdbuf;
		#endregion

		#region By UserEmail

		/// <summary>
		/// The column order here fixes the reader indexes that ScanLoadUser uses.
		/// </summary>
		private readonly string m_SelectString7 = "TM1.`UserId`, TM1.`UserCanLogin`, TM1.`UserName`, TM1.`UserFullName`, TM1.`UserComment`, TM1.`UserCreationDate`, TM1.`UserEmail`, TM1.`UserIsApproved`, TM1.`UserLastActivityDate`, TM1.`UserLastLockoutDate`, TM1.`UserLastLoginDate`, TM1.`UserPasswordQuestion`, TM1.`UserLastPasswordChangedDate`, TM1.`UserPassword`, TM1.`UserPasswordAnswer`";

		#endregion

		#region By UserName

		/// <summary>
		/// WHERE clause of the last scan, or empty for a whole-table scan.
		/// </summary>
		private string m_WhereString;
    #endregion
    #endregion Query Strings
		#region Additional members
		/// <summary>
		/// Reset to 0 by EndLevelUser after each row is written, and by Initialize.
		/// </summary>
		private short IsModified; // keep info about data changes
		#endregion Additional members
		/// <summary>
		/// Result of the last COUNT query.
		/// </summary>
		private int recordCount;
    #region Record Found Indicators

		// If delete statement was sent.
		private bool _Gxremove;

		// DataServer manager.
		private DataStore dsDefault;

		// Valid for the following tables:
		private DataSets.UserDataSet UserSet;

		// Determines if a data has changed. Used in Trigger declaration and methods.
		private bool _Condition;

		// Variable for storing user password hash value
		private byte[] m__UserPasswordPrevious;

		// Plain passwords of rows inserted or updated in the current Update, keyed by row.
		private Hashtable m__InsertedPasswords;
    #endregion Record Found Indicators
		#endregion Class Data Members

		/// <summary>
		/// Commands and readers are kept in fields between the build step and the read step, and
		/// each COUNT query has its own pair.
		/// </summary>
		private ReadWriteCommand cmUserSelect1;
		private IDataReader UserSelect1;
		private ReadWriteCommand cmUserSelect2;
		private IDataReader UserSelect2;
		private ReadWriteCommand cmUserSelect3;
		private IDataReader UserSelect3;
		private ReadWriteCommand cmUserSelect4;
		private ReadWriteCommand cmUserSelect5;
		private ReadWriteCommand cmUserSelect6;
		/// <summary>
		/// Shared by all scans; ScanNextUser and ScanLoadUser work on whichever scan ran last.
		/// </summary>
		private ReadWriteCommand cmUserSelect7;
		private IDataReader UserSelect7;
		private ReadWriteCommand cmUserSelect8;
		/// <summary>
		/// Statement kind of the row in progress, passed to UserUpdating and checked by the
		/// concurrency check.
		/// </summary>
		private StatementType Gx_mode;
		/// <summary>
		/// Saved copy of Gx_mode while Delete forces the mode to Delete.
		/// </summary>
		private StatementType sMode7;

		/// <summary>
		/// Holds a value of current transaction state, guide global Transaction variable
		/// </summary>
		private IDbTransaction daCurrentTransaction;
		/// <summary>
		/// The transaction last taken from the thread slot, which Initialize compares Transaction
		/// with.
		/// </summary>
		private IDbTransaction m_SlotTransaction;
		/// <summary>
		/// Connection obtained from dsDefault for the current call, bound to daCurrentTransaction.
		/// </summary>
		private ReadWriteConnection connDefault;
		/// <summary>
		/// The row being scanned or written; nearly every private method reads it or replaces it.
		/// </summary>
		private DataSets.UserDataSet.UserRow rowUser;
		/// <summary>
		/// Original column values snapshotted by ReadRowUser for the concurrency check.
		/// </summary>
		private object m__UserCanLoginOriginal;
		private object m__UserNameOriginal;
		private object m__UserFullNameOriginal;
		private object m__UserPasswordOriginal;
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
		private ReadWriteCommand cmUserInsert;
		private ReadWriteCommand cmUserLastUniqueKey;
		private ReadWriteCommand cmUserUpdate;
		private ReadWriteCommand cmUserDelete;
		/// <summary>
		/// Created by GetFillParameters and kept for the life of the instance.
		/// </summary>
		private DbParameter[] fillDataParameters;

		#endregion Coding

	#region UserNotFoundException

	/// <summary>
	/// Represents User could not be found.
	/// </summary>
	[Serializable()]
	public class UserNotFoundException : DataNotFoundException
	{
		/// <summary>
		/// Thrown by Fill(UserDataSet, int) when FillByUserId finds no row.
		/// </summary>
		public UserNotFoundException() : base()
		{
		}

		public UserNotFoundException(string message) : base(message)
		{
		}

		public UserNotFoundException(string message, Exception inner) : base(message, inner)
		{
		}

		/// <summary>
		/// Rebuilds the exception from serialized data, as the [Serializable] attribute requires.
		/// </summary>
		protected UserNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
	#endregion UserNotFoundException

	#region IUserNameIndexAlreadyExistsException

	/// <summary>
	/// An attempt was made to save a duplicated User UserName,
	/// User already has a Row with the same key fields.  
	/// </summary>
	[Serializable()]
	public class IUserNameIndexAlreadyExistsException : IndexAlreadyExistsException
	{
		/// <summary>
		/// Thrown by CheckUniqueIndexUser when another row already uses the UserName.
		/// </summary>
		public IUserNameIndexAlreadyExistsException() : base()
		{
		}

		public IUserNameIndexAlreadyExistsException(string message) : base(message)
		{
		}

		public IUserNameIndexAlreadyExistsException(string message, Exception inner) : base(message, inner)
		{
		}

		protected IUserNameIndexAlreadyExistsException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}

	#endregion IUserNameIndexAlreadyExistsException
	#region UserDataLockedException
	/// <summary>
	/// The User Data was locked
	/// </summary>
  [Serializable()]
	public class UserDataLockedException : DataLockedException
	{
		/// <summary>
		/// Thrown by CheckOptimisticConcurrencyUser when the command reports the row as locked.
		/// </summary>
		public UserDataLockedException() : base()
		{
		}

		public UserDataLockedException(string message) : base(message)
		{
		}

		public UserDataLockedException(string message, Exception inner) : base(message, inner)
		{
		}

		protected UserDataLockedException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
	#endregion UserDataLockedException

	#region UserDataChangedException
  /// <summary>
  /// An attempt was made to save a User that
  /// had been modified or deleted by another user
  /// since it was previously fetched
  /// </summary>
  [Serializable()]
	public class UserDataChangedException : DataChangedException
	{
		/// <summary>
		/// Thrown when the stored row differs from the snapshot or no longer exists.
		/// </summary>
		public UserDataChangedException() : base()
		{
		}

		public UserDataChangedException(string message) : base(message)
		{
		}

		public UserDataChangedException(string message, Exception inner) : base(message, inner)
		{
		}

		protected UserDataChangedException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
	#endregion UserDataChangedException

	#region RoleUserInvalidDeleteException

	/// <summary>
	/// An attempt was maded to delete User with sub-ordinate references in table:
	/// RoleUser. Delete those rows before deleting this row.
	/// </summary>
	[Serializable()]
	public class RoleUserInvalidDeleteException : InvalidDeleteException
	{
		/// <summary>
		/// Thrown when a delete hits a foreign-key error and RoleUser rows still reference the
		/// user.
		/// </summary>
		public RoleUserInvalidDeleteException() : base()
		{
		}

		public RoleUserInvalidDeleteException(string message) : base(message)
		{
		}

		public RoleUserInvalidDeleteException(string message, Exception inner) : base(message, inner)
		{
		}

		protected RoleUserInvalidDeleteException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
	#endregion RoleUserInvalidDeleteException

  }
}
