/*
 * Loads rows of the "User" table of an Oracle database into a typed UserDataSet and writes a data
 * set's changes back, with a cache in front of every read. Each read asks the cache first; on a
 * miss InitializeMembers builds a fresh DataStore, a Scan method builds the SELECT, LoadDataUser
 * copies reader rows into the data set, the result is cached, and Cleanup disposes the store.
 * Update walks the changed rows in one database transaction, doing per row a locking concurrency
 * check, the UserUpdating and UserUpdated events, password hashing and the insert, update or
 * delete. The helpers share rowUser, RcdFound7, Gx_mode, the commands and the readers through
 * instance fields, not through parameters.
 */
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle
{
	using System;
	using System.Data;
	using System.Collections.Generic;
	using System.Data.Common;
	using System.Resources;
	using System.Threading;
	using System.Reflection;
	using System.Globalization;
    using System.Runtime.Serialization;
	using System.Runtime.CompilerServices;

	using Microsoft.Practices.EnterpriseLibrary.Caching;
	using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
	using Microsoft.Practices.EnterpriseLibrary.PolicyInjection;

    using Vallevan;
    using Vallevan.Data;
    using Vallevan.Utils;
	using Vallevan.Configuration;
	using Vallevan.EnterpriseLibrary.Security;
	using Vallevan.EnterpriseLibrary.Security.Database.DataSets;

	/// 
    /// Implements a data adapter for the object: User
    /// 
	public class UserDataAdapter : IDataAdapter, IUserDataAdapter
	{

        /// <summary>
        /// Typed data set that the private load and save helpers work on; each public Fill, FillBy
        /// and Update method points it at the caller's data set before loading or saving.
        /// </summary>
        private UserDataSet UserSet;
        /// <summary>
        /// Column list used by every Scan method, with the Oracle FIRST_ROWS(1) optimizer hint in
        /// front. Its order fixes the reader indexes 0 to 14 that ScanLoadUser reads, so adding or
        /// moving a column means changing those indexes as well.
        /// </summary>
        private readonly string m_SelectString7 = "/*+ FIRST_ROWS(1) */ TM1.UserComment, TM1.UserId, TM1.UserCanLogin, TM1.UserName, TM1.UserFullName, TM1.UserCreationDate, TM1.UserEmail, TM1.UserIsApproved, TM1.UserLastActivityDate, TM1.UserLastLockoutDate, TM1.UserLastLoginDate, TM1.UserPasswordQuestion, TM1.UserLastPasswordChangedDate, TM1.UserPassword, TM1.UserPasswordAnswer";
		/// <summary>
		/// Transaction handed to GetReadWriteConnection. Initialize replaces it with the thread's
		/// ambient transaction unless a caller has set a different one.
		/// </summary>
		private IDbTransaction daCurrentTransaction;

        #region Constructors and Destructors

        /// 
        /// Constructor
        /// 
		public UserDataAdapter() 
		{
		}

		/// <summary>
		/// Each public operation calls this before opening a connection. It gets its own DataStore,
		/// which the matching Cleanup disposes. Initialize runs first because it resets the working
		/// fields and resolves Transaction, which the later GetReadWriteConnection call receives.
		/// </summary>
		private void InitializeMembers()
		{
			UserSet = new UserDataSet();
			Initialize();
			dsDefault = new DataStore( new OracleHandler(), "System.Data.OracleClient", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName );
		}
		
        #endregion

        #region Public Methods

        #region IDataAdapter Members

		/// <summary>
		/// A caller sets this to join an existing transaction. A value different from the last
		/// ambient one survives Initialize. Null, or the last ambient value, is replaced by
		/// whatever the thread slot holds.
		/// </summary>
		public virtual IDbTransaction Transaction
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

        public MissingMappingAction MissingMappingAction
        {
            // The getter always returns Passthrough and the setter discards its value, so
            // assigning this property changes nothing.
            get
            {
                return MissingMappingAction.Passthrough;
            }

            set
            {
            }
        }

        public MissingSchemaAction MissingSchemaAction
        {
            // The getter always returns Ignore and assignments are discarded, the same as
            // MissingMappingAction.
            get
            {
                return MissingSchemaAction.Ignore;
            }

            set
            {
            }
        }

        public ITableMappingCollection TableMappings
        {
            // A new empty collection is made on every read, so mappings added to the returned
            // object are not kept.
            get
            {
                return new DataTableMappingCollection();
            }
        }

        /// <summary>
        /// Returns the tables already present in the data set, copied into an array in collection
        /// order; nothing is read from the database.
        /// </summary>
        public virtual DataTable[] FillSchema(DataSet dataSet,SchemaType schemaType)
        {
            DataTable[] dataTables = new DataTable[dataSet.Tables.Count];
            dataSet.Tables.CopyTo( dataTables, 0 );
            return dataTables;
        }

        /// <summary>
        /// Only the UserId column of the record is read. It is converted with Convert.ToInt32,
        /// which throws on DBNull, and passed to Fill(UserDataSet, int).
        /// </summary>
        public virtual int Fill(UserDataSet dataSet, IDataRecord dataRecord)
        {
            return Fill( dataSet, Convert.ToInt32( dataRecord["UserId"] ) );
        }

        /// <summary>
        /// Same as the IDataRecord overload, taking the id from a DataRow.
        /// </summary>
        public virtual int Fill(UserDataSet dataSet, DataRow dataRecord)
        {
            return Fill( dataSet, Convert.ToInt32( dataRecord["UserId"] ) );
        }

        /// <summary>
        /// Turns a false from FillByUserId into UserNotFoundException, with a message built from
        /// the "inex" resource and the table's display name. Returns 0 when the row was loaded or
        /// served from the cache.
        /// </summary>
        public virtual int Fill(UserDataSet dataSet, int userId)
        {
            if( ! FillByUserId( dataSet, userId ) )
            {
                throw new UserNotFoundException( string.Format( CultureInfo.InvariantCulture, resourceManager.GetString( "inex" ), resourceManagerTables.GetString( "User" ) ) );
            }
            return 0;
        }

        /// <summary>
        /// When GetFillParameters has been called and a value set, the first parameter's value is
        /// parsed as the UserId and only that row is loaded. Otherwise every user is loaded, and
        /// the result is cached under the "Fill" key.
        /// </summary>
        public virtual int Fill(UserDataSet dataSet)
        {
	        // fillDataParameters exists only after GetFillParameters has been called, and its
	        // single entry is consulted only when its Value is not null.
	        if ( fillDataParameters != null && fillDataParameters[0].Value != null )
	        {
		        // int.Parse throws if the parameter value is not an integer string.
		        Fill( dataSet, int.Parse( fillDataParameters[0].Value.ToString() ) );
	        }
	        else
	        {
	            // The cache key is the name "Fill" with FillMethod.All and no arguments. On a miss
	            // every user is read with no page limit (startRow 0, maxRows -1), and the filled
	            // data set is added under the same key.
	            if( EnterpriseLibrary.Instance.GetCache().Retrieve( dataSet, "Fill", Vallevan.Caching.FillMethod.All, new string[]{}, new object[]{} ) == false )
	            {
					try
					{
						// This must come before GetReadWriteConnection, because it creates the
						// dsDefault that the connection is taken from.
						InitializeMembers();
						connDefault = dsDefault.GetReadWriteConnection( daCurrentTransaction );
						UserSet = dataSet;
						LoadChildUser( 0, -1 );
						// The loaded rows were added through AddUserRow and are in the Added
						// state. AcceptChanges marks them Unchanged, so a later Update does not
						// try to insert them again.
						dataSet.AcceptChanges();
                        EnterpriseLibrary.Instance.GetCache().Add( dataSet, "Fill", Vallevan.Caching.FillMethod.All, new string[]{}, new object[]{}, Configuration.Cache.PrettyOften );
					}
					finally
					{
						// Sits in finally, so the DataStore made by InitializeMembers is disposed
						// when the load throws as well.
						Cleanup();
					}
				}
			}
			return 0;
		}

        /// <summary>
        /// On a cache hit this returns true; only a found row is cached. Only a database read can
        /// return false.
        /// </summary>
        public virtual bool FillByUserId(UserDataSet dataSet,int userId)
        {
            // The cache key is "FillByUserId" with FillMethod.ByPrimaryKey and the id as its only
            // argument. On a hit the method returns true without touching the database.
            if( EnterpriseLibrary.Instance.GetCache().Retrieve( dataSet, "FillByUserId", Vallevan.Caching.FillMethod.ByPrimaryKey, new string[]{ "UserId" }, new object[]{ userId } ) == false )
            {
                InitializeMembers();
                connDefault = dsDefault.GetReadWriteConnection( daCurrentTransaction );
                UserSet = dataSet;
                // The new row is not yet in the table. ScanByUserId binds its UserId, and when a
                // match is read, ScanLoadUser overwrites its columns and LoadRowUser adds it.
                rowUser = UserSet.User.NewUserRow();
                rowUser.UserId = userId;
                try 
                {
                    LoadByUserId( 0, -1 );
                    dataSet.AcceptChanges();
                    // LoadDataUser leaves RcdFound7 at 1 whenever at least one row was loaded. A
                    // miss is therefore never cached, and the next call for the same id queries
                    // the database again.
                    if ( RcdFound7 != 0 )
                        EnterpriseLibrary.Instance.GetCache().Add( dataSet, "FillByUserId", Vallevan.Caching.FillMethod.ByPrimaryKey, new string[]{ "UserId" }, new object[]{ userId }, Configuration.Cache.PrettyOften );
                }
                finally 
                {
                    Cleanup();
                }
                // The check comes after the finally block, so Cleanup has already run when false
                // is returned.
                if ( RcdFound7 == 0 )
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Works like FillByUserId but is keyed on UserName with FillMethod.ByIndex. Every matching
        /// row is loaded, the result is cached even when nothing matched, and 0 is returned in
        /// every case.
        /// </summary>
        public virtual int FillByUserName(UserDataSet dataSet,string userName)
        {
            if( EnterpriseLibrary.Instance.GetCache().Retrieve( dataSet, "FillByUserName", Vallevan.Caching.FillMethod.ByIndex, new string[]{ "UserName" }, new object[]{ userName } ) == false )
            {
                InitializeMembers();
                connDefault = dsDefault.GetReadWriteConnection( daCurrentTransaction );
                UserSet = dataSet;
                rowUser = UserSet.User.NewUserRow();
                rowUser.UserName = userName;
                try 
                {
                    LoadByUserName( 0, -1 );
                    dataSet.AcceptChanges();
                    EnterpriseLibrary.Instance.GetCache().Add( dataSet, "FillByUserName", Vallevan.Caching.FillMethod.ByIndex, new string[]{ "UserName" }, new object[]{ userName }, Configuration.Cache.PrettyOften );
                }
                finally 
                {
                    Cleanup();
                }
            }
            return 0;
        }

        /// <summary>
        /// startRow and maxRows go into both the cache key and the SQL built by ScanByUserName, so
        /// each page is cached separately. For example, startRow 20 and maxRows 10 load the 21st to
        /// 30th matches in UserId order.
        /// </summary>
        public virtual int FillPageByUserName(UserDataSet dataSet,string userName,int startRow,int maxRows)
        {
            if( EnterpriseLibrary.Instance.GetCache().Retrieve( dataSet, "FillPageByUserName", Vallevan.Caching.FillMethod.PageByIndex, new string[]{ "UserName" }, new object[]{ userName }, startRow, maxRows ) == false )
            {
                InitializeMembers();
                connDefault = dsDefault.GetReadWriteConnection( daCurrentTransaction );
                UserSet = dataSet;
                rowUser = UserSet.User.NewUserRow();
                rowUser.UserName = userName;
                try 
                {
                    LoadByUserName( startRow, maxRows );
                    dataSet.AcceptChanges();
                    EnterpriseLibrary.Instance.GetCache().Add( dataSet, "FillPageByUserName", Vallevan.Caching.FillMethod.PageByIndex, new string[]{ "UserName" }, new object[]{ userName }, startRow, maxRows, Configuration.Cache.PrettyOften );
                }
                finally 
                {
                    Cleanup();
                }
            }
            return 0;
        }

        /// <summary>
        /// Not cached: each call runs COUNT(*) on the server within its own DataStore, which is
        /// disposed in finally even if the query throws.
        /// </summary>
        public virtual int GetRecordCountByUserName(string userName)
        {
            try 
            {
                InitializeMembers();
                return GetInternalRecordCountByUserName( userName );
            }
            finally 
            {
                Cleanup();
            }
        }

        // Gets the total count of records in UserByUserName by accessing the server
        private int GetInternalRecordCountByUserName(string userName)
        {
            connDefault = dsDefault.GetReadWriteConnection( daCurrentTransaction );
            // Using cursor cmUserSelect1
            cmUserSelect1 = connDefault.GetCommand( "SELECT COUNT(*) FROM \"User\" WHERE UserName = :UserName ", false );
            // Parameters are added only to a command that has none yet, so running against a
            // command that already carries them does not add a second set.
            if ( cmUserSelect1.IDbCommand.Parameters.Count == 0 )
            {
                cmUserSelect1.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "UserName", DbType.AnsiString, 255 ) );
            }
            cmUserSelect1.SetParameter( 0, userName);
            UserSelect1 = cmUserSelect1.FetchData();
            // A null count maps to 0. The reader is closed right after the value is read, before
            // the count is returned.
            recordCount = ( UserSelect1.IsDBNull(0) ) ? 0 : UserSelect1.GetInt32(0);
            UserSelect1.Close();
            return recordCount;
        }

        /// <summary>
        /// Works like FillByUserName but filters on UserEmail, with "FillByUserEmail" as the cache
        /// name. Every match is cached, including an empty result.
        /// </summary>
        public virtual int FillByUserEmail(UserDataSet dataSet,string userEmail)
        {
            if( EnterpriseLibrary.Instance.GetCache().Retrieve( dataSet, "FillByUserEmail", Vallevan.Caching.FillMethod.ByIndex, new string[]{ "UserEmail" }, new object[]{ userEmail } ) == false )
            {
                InitializeMembers();
                connDefault = dsDefault.GetReadWriteConnection( daCurrentTransaction );
                UserSet = dataSet;
                rowUser = UserSet.User.NewUserRow();
                rowUser.UserEmail = userEmail;
                try 
                {
                    LoadByUserEmail( 0, -1 );
                    dataSet.AcceptChanges();
                    EnterpriseLibrary.Instance.GetCache().Add( dataSet, "FillByUserEmail", Vallevan.Caching.FillMethod.ByIndex, new string[]{ "UserEmail" }, new object[]{ userEmail }, Configuration.Cache.PrettyOften );
                }
                finally 
                {
                    Cleanup();
                }
            }
            return 0;
        }

        /// <summary>
        /// Paged form of FillByUserEmail: startRow and maxRows are part of the cache key and of the
        /// SQL that ScanByUserEmail builds.
        /// </summary>
        public virtual int FillPageByUserEmail(UserDataSet dataSet,string userEmail,int startRow,int maxRows)
        {
            if( EnterpriseLibrary.Instance.GetCache().Retrieve( dataSet, "FillPageByUserEmail", Vallevan.Caching.FillMethod.PageByIndex, new string[]{ "UserEmail" }, new object[]{ userEmail }, startRow, maxRows ) == false )
            {
                InitializeMembers();
                connDefault = dsDefault.GetReadWriteConnection( daCurrentTransaction );
                UserSet = dataSet;
                rowUser = UserSet.User.NewUserRow();
                rowUser.UserEmail = userEmail;
                try 
                {
                    LoadByUserEmail( startRow, maxRows );
                    dataSet.AcceptChanges();
                    EnterpriseLibrary.Instance.GetCache().Add( dataSet, "FillPageByUserEmail", Vallevan.Caching.FillMethod.PageByIndex, new string[]{ "UserEmail" }, new object[]{ userEmail }, startRow, maxRows, Configuration.Cache.PrettyOften );
                }
                finally 
                {
                    Cleanup();
                }
            }
            return 0;
        }

        /// <summary>
        /// Counts users with the given UserEmail on the server. Like the UserName count it bypasses
        /// the cache and disposes its DataStore in finally.
        /// </summary>
        public virtual int GetRecordCountByUserEmail(string userEmail)
        {
            try 
            {
                InitializeMembers();
                return GetInternalRecordCountByUserEmail( userEmail );
            }
            finally 
            {
                Cleanup();
            }
        }

        // Gets the total count of records in UserByUserEmail by accessing the server
        private int GetInternalRecordCountByUserEmail(string userEmail)
        {
            connDefault = dsDefault.GetReadWriteConnection( daCurrentTransaction );
            // Using cursor cmUserSelect2
            cmUserSelect2 = connDefault.GetCommand( "SELECT COUNT(*) FROM \"User\" WHERE UserEmail = :UserEmail ", false );
            if ( cmUserSelect2.IDbCommand.Parameters.Count == 0 )
            {
                cmUserSelect2.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "UserEmail", DbType.AnsiString, 256 ) );
            }
            cmUserSelect2.SetParameterString( 0, userEmail);
            UserSelect2 = cmUserSelect2.FetchData();
            // COUNT(*) yields one row, so column 0 is read directly; a null value counts as 0.
            recordCount = ( UserSelect2.IsDBNull(0) ) ? 0 : UserSelect2.GetInt32(0);
            UserSelect2.Close();
            return recordCount;
        }

        #region IDataAdapter Members

        /// <summary>
        /// A UserDataSet is filled in place. Any other DataSet gets a fresh UserDataSet that is
        /// filled and then merged in through DataSet.Merge, so the caller's data set gains the User
        /// table's schema and rows. Returns 0.
        /// </summary>
        public virtual int Fill(DataSet dataSet)
        {
	        UserSet = dataSet as UserDataSet;
			// check that we got a valid dataset
			if ( UserSet != null )
			{
				return Fill( UserSet );
			}
			UserSet = new UserDataSet();
			Fill( UserSet );
			// merge the result with the input dataset
			dataSet.Merge( UserSet );

            return 0;
        }

        #endregion

        // Fills a UserDataSet by using startRow and maxRows.
        public virtual int FillPage(UserDataSet dataSet, int startRow, int maxRows)
        {
            // Cached under "FillPage" with FillMethod.Page plus startRow and maxRows. On a miss
            // LoadChildUser reads that window of the unfiltered table, ordered by UserId.
            if( EnterpriseLibrary.Instance.GetCache().Retrieve( dataSet, "FillPage", Vallevan.Caching.FillMethod.Page, new string[]{}, new object[]{}, startRow, maxRows ) == false )
            {
                InitializeMembers();
                connDefault = dsDefault.GetReadWriteConnection( daCurrentTransaction );
                UserSet = dataSet;
                try 
                {
                    LoadChildUser( startRow, maxRows );
                    dataSet.AcceptChanges();
                    EnterpriseLibrary.Instance.GetCache().Add( dataSet, "FillPage", Vallevan.Caching.FillMethod.Page, new string[]{}, new object[]{}, startRow, maxRows, Configuration.Cache.PrettyOften );
                }
                finally 
                {
                    Cleanup();
                }
            }
            return 0;
        }

        /// <summary>
        /// Unfiltered row count of the User table, read from the server on every call and never
        /// cached.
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

        // Gets the total count of records in User by accessing the server
        private int GetInternalRecordCount()
        {
            connDefault = dsDefault.GetReadWriteConnection( daCurrentTransaction );
            // Using cursor cmUserSelect3
            cmUserSelect3 = connDefault.GetCommand( "SELECT COUNT(*) FROM \"User\" ", false );
            UserSelect3 = cmUserSelect3.FetchData();
            recordCount = ( UserSelect3.IsDBNull(0) ) ? 0 : UserSelect3.GetInt32(0);
            UserSelect3.Close();
            return recordCount;
        }

		/// <summary>
		/// Built once per instance through the System.Data.OracleClient factory: a single Int32
		/// parameter named "UserId". Setting its Value makes Fill(UserDataSet) load only that user,
		/// while leaving it null keeps the full-table fill.
		/// </summary>
		public virtual IDataParameter[] GetFillParameters()
		{
			// create the parameter if it doesn't already exist
			if ( fillDataParameters == null )
			{
			    fillDataParameters = new DbParameter[]
				{
					DbProviderFactories.GetFactory( "System.Data.OracleClient" ).CreateParameter()
				};
				fillDataParameters[0].ParameterName = "UserId";
				fillDataParameters[0].DbType = DbType.Int32;
			}
    		return fillDataParameters;
		}

        #endregion

        #region Update function

        /// <summary>
        /// Saves every changed row of a UserDataSet in one database transaction. It then commits,
        /// refreshes the cache, and calls AcceptChanges. On any exception it rolls back, puts back
        /// the plain-text passwords it hashed, and rethrows. Returns 0.
        /// </summary>
        public virtual int Update(DataSet dataSet)
        {
            InitializeMembers();
            UserSet = dataSet as UserDataSet;
            connDefault = dsDefault.GetReadWriteConnection( daCurrentTransaction );
            // check that we got a valid dataset
            if ( UserSet != null )
            {
                try 
                {
					// Begins a transaction on the connection. The list of replaced passwords is
					// emptied so that only rows hashed during this call are restored on failure.
					connDefault.BeginTransaction();
					m__UserPasswordsBeforeHash.Clear();
                    foreach ( UserDataSet.UserRow user in UserSet.User)
                    {
                        rowUser = user;
                        // Rows that Vallevan.Data.Helpers.IsRowChanged does not report as changed
                        // are skipped entirely.
                        if ( Vallevan.Data.Helpers.IsRowChanged(rowUser) )
                        {
                            // ReadRowUser must run before the branch. It sets Gx_mode, _Gxremove
                            // and the original values the concurrency check compares, and it swaps
                            // a deleted row for a readable clone.
                            ReadRowUser();
                            if ( rowUser.RowState == DataRowState.Added )
                            {
                                InsertUser();
                            }
                            else
                            {
                                if ( _Gxremove )
                                {
                                    Delete();
                                }
                                else
                                {
                                    UpdateUser();
                                }
                            }
                        }
                    }
				    // Commit comes before the cache update and AcceptChanges. If the commit or the
				    // cache call throws, the catch block still rolls back and restores passwords.
				    connDefault.Commit();
                    // if we got here then there are no exceptions, so accept the changes
					EnterpriseLibrary.Instance.GetCache().Update( UserSet, Configuration.Cache.PrettyOften );
                    // AcceptChanges runs last. If anything earlier throws, the rows keep their
                    // Added, Modified or Deleted states and can be saved again.
                    dataSet.AcceptChanges();
                }
                catch ( System.Exception )
                {
                    // Rolls back, then writes the plain passwords recorded by BeforeInsertUser and
                    // BeforeUpdateUser back into their rows. The caller's rows then hold what they
                    // held before the call, and a retry hashes each password once rather than
                    // hashing a hash.
                    connDefault.Rollback();
                    foreach ( KeyValuePair<UserDataSet.UserRow, byte[]> entry in m__UserPasswordsBeforeHash )
                        entry.Key.UserPassword = entry.Value;
                    m__UserPasswordsBeforeHash.Clear();
                    throw;
                }
                finally 
                {
                    Cleanup();
                }
            }
            else
            {
                // Input that is not a UserDataSet is refused with an ArgumentException carrying
                // the "nulldset" resource text.
                throw new ArgumentException( resourceManager.GetString( "nulldset" ) );
            }
            return 0;
        }

        /// <summary>
        /// Adds the current rowUser to the User table; called by LoadDataUser once per fetched
        /// record.
        /// </summary>
        private void LoadRowUser()
        {
            AddRowUser();
        }

        // Inserts, deletes or updates the current row in User according to the user and property settings.
        private void ReadRowUser()
        {
            // Gx_mode is derived from the row state through Utils.Mode.FromRowState.
            // CheckOptimisticConcurrencyUser and the UserUpdating event read it later.
            Gx_mode = Utils.Mode.FromRowState( rowUser.RowState );
            // Deleted rows are skipped because a deleted DataRow's current values cannot be read
            // or set. The date columns of every other row are passed through
            // DateTimeUtil.ResetMillisecondsObject before they are written.
            if ( rowUser.RowState != DataRowState.Deleted )
            {
                rowUser["UserCreationDate"] = DateTimeUtil.ResetMillisecondsObject( rowUser["UserCreationDate"] );
                rowUser["UserLastActivityDate"] = DateTimeUtil.ResetMillisecondsObject( rowUser["UserLastActivityDate"] );
                rowUser["UserLastLockoutDate"] = DateTimeUtil.ResetMillisecondsObject( rowUser["UserLastLockoutDate"] );
                rowUser["UserLastLoginDate"] = DateTimeUtil.ResetMillisecondsObject( rowUser["UserLastLoginDate"] );
                rowUser["UserLastPasswordChangedDate"] = DateTimeUtil.ResetMillisecondsObject( rowUser["UserLastPasswordChangedDate"] );
            }
            // An Added row has no Original version in ADO.NET, so its current values stand in as
            // originals. Every other row captures its Original values for the comparison in
            // CheckOptimisticConcurrencyUser.
            if ( rowUser.RowState != DataRowState.Added )
            {
				// A DBNull original password becomes a one-byte array, so BeforeUpdateUser always
				// compares the current password against a byte array.
				m__UserPasswordPrevious = rowUser["UserPassword", DataRowVersion.Original] == DBNull.Value ? new byte[1] : (byte[])rowUser["UserPassword", DataRowVersion.Original];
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
				m__UserPasswordPrevious = new byte[1];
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
            // Deleted rows set _Gxremove. They are replaced by a clone made from their original
            // values, so Delete and CheckDeleteErrorsUser can still read UserId from rowUser.
            _Gxremove = rowUser.RowState == DataRowState.Deleted;
            if ( _Gxremove )
            {
                rowUser = (UserDataSet.UserRow)DataSetUtil.CloneOriginalDataRow(rowUser);
            }
        }

        // Makes sure that the index UserName remains unique.
        private void CheckUniqueIndexUser()
        {
            // Using cursor cmUserSelect4
            ReadWriteCommand cmUserSelect4 = connDefault.GetCommand( "SELECT UserName FROM \"User\" WHERE ( UserName = :UserName) and Not ( UserId = :UserId) ", false );
            // The query looks for another row with the same UserName and a different UserId. The
            // row's own id is excluded, so saving a user under its existing name never trips the
            // check.
            if ( cmUserSelect4.IDbCommand.Parameters.Count == 0 )
            {
                cmUserSelect4.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "UserName", DbType.AnsiString, 255 ) );
                cmUserSelect4.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "UserId", DbType.Int32 ) );
            }
            cmUserSelect4.SetParameter( 0, rowUser["UserName"] );
            cmUserSelect4.SetParameter( 1, rowUser["UserId"] );
            IDataReader UserSelect4 = cmUserSelect4.FetchData();
            // Any hit closes the reader first and then throws
            // IUserNameIndexAlreadyExistsException, built from the "1004" resource, the table name
            // and the index caption.
            if ( cmUserSelect4.HasMoreRows ) 
            {
                UserSelect4.Close();
                throw new IUserNameIndexAlreadyExistsException( string.Format( resourceManager.GetString( "1004" ), new object[]{ "User", "User Name" }) );
            }
            UserSelect4.Close();
        }

        // Load the row by its primary key
        private void GetByPrimaryKey()
        {
            // Using cursor cmUserSelect5
            ReadWriteCommand cmUserSelect5 = connDefault.GetCommand( "SELECT UserComment, UserId, UserCanLogin, UserName, UserFullName, UserCreationDate, UserEmail, UserIsApproved, UserLastActivityDate, UserLastLockoutDate, UserLastLoginDate, UserPasswordQuestion, UserLastPasswordChangedDate, UserPassword, UserPasswordAnswer FROM \"User\" WHERE UserId = :UserId ", false );
            // Reads the row whose UserId equals rowUser's into rowUser and sets RcdFound7 to 1 or
            // 0. It also records the stored password in m__UserPasswordPrevious for later
            // comparison in BeforeUpdateUser.
            if ( cmUserSelect5.IDbCommand.Parameters.Count == 0 )
            {
                cmUserSelect5.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "UserId", DbType.Int32 ) );
            }
            cmUserSelect5.SetParameter( 0, rowUser["UserId"] );
            IDataReader UserSelect5 = cmUserSelect5.FetchData();
            if ( cmUserSelect5.HasMoreRows ) 
            {
                RcdFound7 = 1;
                rowUser["UserComment"] = dsDefault.Db.GetString(UserSelect5, 0);
                rowUser["UserId"] = dsDefault.Db.GetInt32(UserSelect5, 1);
                rowUser["UserCanLogin"] = dsDefault.Db.GetBoolean(UserSelect5, 2);
                rowUser["UserName"] = dsDefault.Db.GetString(UserSelect5, 3);
                rowUser["UserFullName"] = dsDefault.Db.GetStringNE(UserSelect5, 4);
                rowUser["UserCreationDate"] = dsDefault.Db.GetDateTime(UserSelect5, 5);
                rowUser["UserEmail"] = dsDefault.Db.GetStringNE(UserSelect5, 6);
                rowUser["UserIsApproved"] = dsDefault.Db.GetBoolean(UserSelect5, 7);
                rowUser["UserLastActivityDate"] = dsDefault.Db.GetDateTime(UserSelect5, 8);
                rowUser["UserLastLockoutDate"] = dsDefault.Db.GetDateTime(UserSelect5, 9);
                rowUser["UserLastLoginDate"] = dsDefault.Db.GetDateTime(UserSelect5, 10);
                rowUser["UserPasswordQuestion"] = dsDefault.Db.GetStringNE(UserSelect5, 11);
                rowUser["UserLastPasswordChangedDate"] = dsDefault.Db.GetDateTime(UserSelect5, 12);
                rowUser["UserPassword"] = dsDefault.Db.GetBinary(UserSelect5, 13);
                rowUser["UserPasswordAnswer"] = dsDefault.Db.GetBinary(UserSelect5, 14);
				m__UserPasswordPrevious = rowUser.UserPassword;
                sMode7 = Gx_mode;
                Gx_mode = StatementType.Select;
                Gx_mode = sMode7;
            }
            else
            {
                RcdFound7 = 0;
            }
			UserSelect5.Close();
        }

        // Check for concurrency errors before updating
        private void CheckOptimisticConcurrencyUser()
        {
            // Inserts skip the check because there is no stored row to compare against. Delete
            // sets Gx_mode to Delete before calling, so deletions are checked too.
            if ( Gx_mode != StatementType.Insert )
            {
                // Using cursor cmUserSelect6
                ReadWriteCommand cmUserSelect6 = connDefault.GetCommand( "SELECT UserComment, UserId, UserCanLogin, UserName, UserFullName, UserCreationDate, UserEmail, UserIsApproved, UserLastActivityDate, UserLastLockoutDate, UserLastLoginDate, UserPasswordQuestion, UserLastPasswordChangedDate, UserPassword, UserPasswordAnswer FROM \"User\" WHERE UserId = :UserId  FOR UPDATE OF UserCanLogin, UserName, UserFullName, UserPassword, UserComment, UserCreationDate, UserEmail, UserIsApproved, UserLastActivityDate, UserLastLockoutDate, UserLastLoginDate, UserPasswordQuestion, UserPasswordAnswer, UserLastPasswordChangedDate NOWAIT", false );
                // FOR UPDATE ... NOWAIT locks the stored row until Update commits or rolls back. A
                // row already locked by another session is reported at once through Locked instead
                // of the query waiting.
                if ( cmUserSelect6.IDbCommand.Parameters.Count == 0 )
                {
                    cmUserSelect6.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "UserId", DbType.Int32 ) );
                }
                cmUserSelect6.SetParameter( 0, rowUser["UserId"] );
                IDataReader UserSelect6 = cmUserSelect6.FetchData();
                // A lock held elsewhere closes the reader and throws UserDataLockedException,
                // built from the "lock" resource.
                if ( cmUserSelect6.Locked ) 
                {
                    UserSelect6.Close();
                    throw new UserDataLockedException( string.Format( CultureInfo.InvariantCulture, resourceManager.GetString( "lock" ), resourceManagerTables.GetString( "User" ) ) );
                }
                // The comparison is split across three conditions linked by _Condition. A mismatch
                // in the first or second group sets it, and the third throws if it is set or its
                // own columns differ. Because || stops at the first true operand, a missing row
                // never reaches the column reads.
                _Condition = false;
                // First group: whether the row still exists, then UserCanLogin, UserName,
                // UserFullName, UserPassword and UserComment. The passwords are compared as blobs
                // through BlobUtil.IsEqual.
                if ( ! cmUserSelect6.HasMoreRows || ! m__UserCanLoginOriginal.Equals( dsDefault.Db.GetBoolean(UserSelect6, 2) ) || ! StringUtil.ObjectStringEquals( m__UserNameOriginal, dsDefault.Db.GetString(UserSelect6, 3) ) || ! StringUtil.ObjectStringEquals( m__UserFullNameOriginal, dsDefault.Db.GetStringNE(UserSelect6, 4) ) || ! BlobUtil.IsEqual( m__UserPasswordOriginal, dsDefault.Db.GetBinary(UserSelect6, 13) ) || ! StringUtil.ObjectStringEquals( m__UserCommentOriginal, dsDefault.Db.GetString(UserSelect6, 0) ) )
                {
                    _Condition = true;
                }
                // Second group: UserCreationDate, UserEmail, UserIsApproved, UserLastActivityDate
                // and UserLastLockoutDate. If another session changed UserEmail after this row was
                // read, this group sets _Condition and the next one throws.
                if ( _Condition || ! DateTimeUtil.ObjectDateTimeEquals( m__UserCreationDateOriginal, dsDefault.Db.GetDateTime(UserSelect6, 5) ) || ! StringUtil.ObjectStringEquals( m__UserEmailOriginal, dsDefault.Db.GetStringNE(UserSelect6, 6) ) || ! m__UserIsApprovedOriginal.Equals( dsDefault.Db.GetBoolean(UserSelect6, 7) ) || ! DateTimeUtil.ObjectDateTimeEquals( m__UserLastActivityDateOriginal, dsDefault.Db.GetDateTime(UserSelect6, 8) ) || ! DateTimeUtil.ObjectDateTimeEquals( m__UserLastLockoutDateOriginal, dsDefault.Db.GetDateTime(UserSelect6, 9) ) )
                {
                    _Condition = true;
                }
                // Third group: UserLastLoginDate, UserPasswordQuestion, UserPasswordAnswer and
                // UserLastPasswordChangedDate. Any difference here, or an earlier one, closes the
                // reader and throws UserDataChangedException built from the "waschg" resource.
                if ( _Condition || ! DateTimeUtil.ObjectDateTimeEquals( m__UserLastLoginDateOriginal, dsDefault.Db.GetDateTime(UserSelect6, 10) ) || ! StringUtil.ObjectStringEquals( m__UserPasswordQuestionOriginal, dsDefault.Db.GetStringNE(UserSelect6, 11) ) || ! BlobUtil.IsEqual( m__UserPasswordAnswerOriginal, dsDefault.Db.GetBinary(UserSelect6, 14) ) || ! DateTimeUtil.ObjectDateTimeEquals( m__UserLastPasswordChangedDateOriginal, dsDefault.Db.GetDateTime(UserSelect6, 12) ) )
                {
                    UserSelect6.Close();
                    throw new UserDataChangedException( string.Format( CultureInfo.InvariantCulture, resourceManager.GetString( "waschg" ), resourceManagerTables.GetString( "User" ) ) );
                }
                UserSelect6.Close();
            }
        }

        // Insert record
        private void InsertUser()
        {
            // The order matters. The concurrency check runs first, then the UserUpdating event,
            // then hashing in BeforeInsertUser, so UserUpdating handlers see the password as the
            // caller set it, not its hash.
            CheckOptimisticConcurrencyUser();
            AfterConfirmUser();
            BeforeInsertUser();
            // Using cursor cmUserSelect8
            ReadWriteCommand cmUserInsert;
            ReadWriteCommand cmUserSelect8 = connDefault.GetCommand( "INSERT INTO \"User\" (UserCanLogin, UserName, UserFullName, UserPassword, UserComment, UserCreationDate, UserEmail, UserIsApproved, UserLastActivityDate, UserLastLockoutDate, UserLastLoginDate, UserPasswordQuestion, UserPasswordAnswer, UserLastPasswordChangedDate) VALUES (:UserCanLogin, :UserName, :UserFullName, :UserPassword, :UserComment, :UserCreationDate, :UserEmail, :UserIsApproved, :UserLastActivityDate, :UserLastLockoutDate, :UserLastLoginDate, :UserPasswordQuestion, :UserPasswordAnswer, :UserLastPasswordChangedDate)", false );
            if ( cmUserSelect8.IDbCommand.Parameters.Count == 0 )
            {
                cmUserSelect8.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "UserCanLogin", DbType.Boolean ) );
                cmUserSelect8.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "UserName", DbType.AnsiString, 255 ) );
                cmUserSelect8.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "UserFullName", DbType.AnsiString, 128 ) );
                cmUserSelect8.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "UserPassword", DbType.Binary ) );
                cmUserSelect8.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "UserComment", DbType.AnsiString ) );
                cmUserSelect8.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "UserCreationDate", DbType.DateTime ) );
                cmUserSelect8.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "UserEmail", DbType.AnsiString, 256 ) );
                cmUserSelect8.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "UserIsApproved", DbType.Boolean ) );
                cmUserSelect8.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "UserLastActivityDate", DbType.DateTime ) );
                cmUserSelect8.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "UserLastLockoutDate", DbType.DateTime ) );
                cmUserSelect8.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "UserLastLoginDate", DbType.DateTime ) );
                cmUserSelect8.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "UserPasswordQuestion", DbType.AnsiString, 255 ) );
                cmUserSelect8.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "UserPasswordAnswer", DbType.Binary ) );
                cmUserSelect8.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "UserLastPasswordChangedDate", DbType.DateTime ) );
            }
            cmUserSelect8.ErrorMask |= ErrorMask.RetryInsertAfterCreatingTable;
            cmUserSelect8.SetParameter( 0, rowUser["UserCanLogin"] );
            cmUserSelect8.SetParameter( 1, rowUser["UserName"] );
            cmUserSelect8.SetParameterString( 2, rowUser["UserFullName"] );
            cmUserSelect8.SetParameter( 3, rowUser["UserPassword"] );
            cmUserSelect8.SetParameter( 4, rowUser["UserComment"] );
            cmUserSelect8.SetParameterDateTimeObject( 5, rowUser["UserCreationDate"] );
            cmUserSelect8.SetParameterString( 6, rowUser["UserEmail"] );
            cmUserSelect8.SetParameter( 7, rowUser["UserIsApproved"] );
            cmUserSelect8.SetParameterDateTimeObject( 8, rowUser["UserLastActivityDate"] );
            cmUserSelect8.SetParameterDateTimeObject( 9, rowUser["UserLastLockoutDate"] );
            cmUserSelect8.SetParameterDateTimeObject( 10, rowUser["UserLastLoginDate"] );
            cmUserSelect8.SetParameterString( 11, rowUser["UserPasswordQuestion"] );
            cmUserSelect8.SetParameter( 12, rowUser["UserPasswordAnswer"] );
            cmUserSelect8.SetParameterDateTimeObject( 13, rowUser["UserLastPasswordChangedDate"] );
            cmUserSelect8.ExecuteStmt(); 
            // The generated key is read only when the insert raised neither a foreign-key nor a
            // duplicate-key error. The row's UserId is then set from this session's current value
            // of the UserId sequence, read as a decimal and cast to int.
            if ( ! cmUserSelect8.ForeignKeyError && ! cmUserSelect8.DupKey )
            {
                cmUserInsert = connDefault.GetCommand( "SELECT UserId.CURRVAL FROM DUAL ", true );
                IDataReader UserInsert = cmUserInsert.FetchData();
                rowUser.UserId = (int)UserInsert.GetDecimal(0);
                UserInsert.Close();
            }
            // Runs after every insert, so a duplicate UserName surfaces as
            // IUserNameIndexAlreadyExistsException and Update's catch rolls the whole batch back.
            CheckUniqueIndexUser();
            // UserUpdated fires after the statement but before the commit. A later row that fails
            // still rolls this insert back, even though handlers have already seen it.
            OnUserUpdated( new UserEventArgs( rowUser, StatementType.Insert) );
            EndLevelUser();
        }

        // Update record
        private void UpdateUser()
        {
            // Same order as InsertUser. BeforeUpdateUser hashes the password only when it differs
            // from the stored one.
            CheckOptimisticConcurrencyUser();
            AfterConfirmUser();
            BeforeUpdateUser();
            // Update User
            ReadWriteCommand cmUserUpdate = connDefault.GetCommand( "UPDATE \"User\" SET UserCanLogin=:UserCanLogin, UserName=:UserName, UserFullName=:UserFullName, UserPassword=:UserPassword, UserComment=:UserComment, UserCreationDate=:UserCreationDate, UserEmail=:UserEmail, UserIsApproved=:UserIsApproved, UserLastActivityDate=:UserLastActivityDate, UserLastLockoutDate=:UserLastLockoutDate, UserLastLoginDate=:UserLastLoginDate, UserPasswordQuestion=:UserPasswordQuestion, UserPasswordAnswer=:UserPasswordAnswer, UserLastPasswordChangedDate=:UserLastPasswordChangedDate  WHERE UserId = :UserId", false );
            if ( cmUserUpdate.IDbCommand.Parameters.Count == 0 )
            {
                cmUserUpdate.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "UserCanLogin", DbType.Boolean ) );
                cmUserUpdate.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "UserName", DbType.AnsiString, 255 ) );
                cmUserUpdate.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "UserFullName", DbType.AnsiString, 128 ) );
                cmUserUpdate.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "UserPassword", DbType.Binary ) );
                cmUserUpdate.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "UserComment", DbType.AnsiString ) );
                cmUserUpdate.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "UserCreationDate", DbType.DateTime ) );
                cmUserUpdate.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "UserEmail", DbType.AnsiString, 256 ) );
                cmUserUpdate.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "UserIsApproved", DbType.Boolean ) );
                cmUserUpdate.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "UserLastActivityDate", DbType.DateTime ) );
                cmUserUpdate.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "UserLastLockoutDate", DbType.DateTime ) );
                cmUserUpdate.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "UserLastLoginDate", DbType.DateTime ) );
                cmUserUpdate.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "UserPasswordQuestion", DbType.AnsiString, 255 ) );
                cmUserUpdate.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "UserPasswordAnswer", DbType.Binary ) );
                cmUserUpdate.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "UserLastPasswordChangedDate", DbType.DateTime ) );
                cmUserUpdate.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "UserId", DbType.Int32 ) );
            }
            cmUserUpdate.ErrorMask |= ErrorMask.RetryInsertAfterCreatingTable;
            cmUserUpdate.SetParameter( 0, rowUser["UserCanLogin"] );
            cmUserUpdate.SetParameter( 1, rowUser["UserName"] );
            cmUserUpdate.SetParameterString( 2, rowUser["UserFullName"] );
            cmUserUpdate.SetParameter( 3, rowUser["UserPassword"] );
            cmUserUpdate.SetParameter( 4, rowUser["UserComment"] );
            cmUserUpdate.SetParameterDateTimeObject( 5, rowUser["UserCreationDate"] );
            cmUserUpdate.SetParameterString( 6, rowUser["UserEmail"] );
            cmUserUpdate.SetParameter( 7, rowUser["UserIsApproved"] );
            cmUserUpdate.SetParameterDateTimeObject( 8, rowUser["UserLastActivityDate"] );
            cmUserUpdate.SetParameterDateTimeObject( 9, rowUser["UserLastLockoutDate"] );
            cmUserUpdate.SetParameterDateTimeObject( 10, rowUser["UserLastLoginDate"] );
            cmUserUpdate.SetParameterString( 11, rowUser["UserPasswordQuestion"] );
            cmUserUpdate.SetParameter( 12, rowUser["UserPasswordAnswer"] );
            cmUserUpdate.SetParameterDateTimeObject( 13, rowUser["UserLastPasswordChangedDate"] );
            // UserId is bound last because it fills the WHERE clause; the fourteen SET values take
            // indexes 0 to 13.
            cmUserUpdate.SetParameter( 14, rowUser["UserId"] );
            cmUserUpdate.ExecuteStmt();
            // On a duplicate-key error, CheckUniqueIndexUser checks the UserName and throws
            // IUserNameIndexAlreadyExistsException when another row already holds it.
            if ( cmUserUpdate.DupKey )
            {
                CheckUniqueIndexUser();
            }
            OnUserUpdated( new UserEventArgs( rowUser, StatementType.Update ) );
            EndLevelUser();
        }

        // Delete record
        private void Delete()
        {
            // Set before the concurrency check so that the check runs rather than being skipped,
            // and so that UserUpdating receives Delete.
            Gx_mode = StatementType.Delete;
            CheckOptimisticConcurrencyUser();
            AfterConfirmUser();
            // Delete User
            ReadWriteCommand cmUserDelete = connDefault.GetCommand( "DELETE FROM \"User\"  WHERE UserId = :UserId", false );
            if ( cmUserDelete.IDbCommand.Parameters.Count == 0 )
            {
                cmUserDelete.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "UserId", DbType.Int32 ) );
            }
            // The ForeignKeyError flag is set on the command, and the command's ForeignKeyError
            // result is checked right after the statement.
            cmUserDelete.ErrorMask |= ErrorMask.ForeignKeyError;
            cmUserDelete.SetParameter( 0, rowUser["UserId"] );
            cmUserDelete.ExecuteStmt();
            // When the delete hits a foreign-key error, CheckDeleteErrorsUser looks for a
            // referencing RoleUser row and throws RoleUserInvalidDeleteException when one exists.
            if ( cmUserDelete.ForeignKeyError )
            {
                CheckDeleteErrorsUser();
            }
            OnUserUpdated( new UserEventArgs( rowUser, StatementType.Delete) );
            rowUser.Delete();
            // Gx_mode is saved in sMode7, set to Delete around EndLevelUser, and then restored.
            sMode7 = Gx_mode;
            Gx_mode = StatementType.Delete;
            EndLevelUser();
            Gx_mode = sMode7;
        }

        // Check errors before deleting
        private void CheckDeleteErrorsUser()
        {
            // Using cursor cmUserSelect9
            ReadWriteCommand cmUserSelect9 = connDefault.GetCommand( "SELECT * FROM (SELECT RoleId, UserId FROM RoleUser WHERE UserId = :UserId) WHERE rownum <= 1 ", false );
            // The rownum <= 1 bound stops after the first RoleUser row referencing this UserId;
            // one row is enough to refuse the delete.
            if ( cmUserSelect9.IDbCommand.Parameters.Count == 0 )
            {
                cmUserSelect9.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "UserId", DbType.Int32 ) );
            }
            cmUserSelect9.SetParameter( 0, rowUser["UserId"] );
            IDataReader UserSelect9 = cmUserSelect9.FetchData();
            if ( cmUserSelect9.HasMoreRows ) 
            {
                UserSelect9.Close();
                // The message comes from the "del" resource with "RoleUser" as its argument; the
                // reader is closed before the throw.
                throw new RoleUserInvalidDeleteException( string.Format( resourceManager.GetString( "del" ), new object[]{ "RoleUser" }) );
            }
            UserSelect9.Close();
        }

        /// <summary>
        /// Resets IsModified once the current row's statement has run; called at the end of each
        /// insert, update and delete.
        /// </summary>
        private void EndLevelUser()
        {
            IsModified = 0;
        }

        // Scans records filtered by UserId.
        private void ScanByUserId(int startRow, int maxRows)
        {
            m_WhereString = " WHERE TM1.UserId = :UserId";
            // A maxRows below 0 means no limit. With startRow 0 only a rownum bound is needed, so
            // maxRows 10 gives rownum <= 10. Otherwise the ordered rows are numbered as rnum and a
            // window is kept: startRow 20 and maxRows 10 give rownum <= 30 and rnum > 20, which
            // are rows 21 to 30. The ORDER BY sits in the inner query because Oracle assigns
            // rownum before sorting.
            if ( maxRows >= 0 )
            {
                if ( startRow == 0 )
                {
                    scmdbuf = "SELECT * FROM ( SELECT " + m_SelectString7 + " FROM \"User\" TM1" + m_WhereString + " ORDER BY TM1.UserId) WHERE rownum <= " + (startRow + maxRows).ToString();
                }
                else
                {
                    // The paged form adds rnum as a trailing column. The selected columns keep
                    // indexes 0 to 14, so ScanLoadUser reads them unchanged.
                    scmdbuf = "SELECT * FROM ( SELECT a.*, rownum rnum FROM ( SELECT " + m_SelectString7 + " FROM \"User\" TM1" + m_WhereString + " ORDER BY TM1.UserId) a WHERE rownum <= " + (startRow + maxRows).ToString() + " ) WHERE rnum > " + startRow.ToString();
                }
            }
            else
            {
                scmdbuf = "SELECT " + m_SelectString7 + " FROM \"User\" TM1" + m_WhereString + " ORDER BY TM1.UserId ";
            }
            // Using cursor cmUserSelect7
            cmUserSelect7 = connDefault.GetCommand( scmdbuf, false );
            if ( cmUserSelect7.IDbCommand.Parameters.Count == 0 )
            {
                cmUserSelect7.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "UserId", DbType.Int32 ) );
            }
            // Binds the id from rowUser, which the calling FillByUserId set on a detached row
            // beforehand.
            cmUserSelect7.SetParameter( 0, rowUser["UserId"] );
            UserSelect7 = cmUserSelect7.FetchData();
            // RcdFound7 is cleared here, and ScanLoadUser sets it back to 1 when the reader has a
            // first row.
            RcdFound7 = 0;
            ScanLoadUser();
            LoadDataUser( maxRows );
        }

        // Scans records filtered by UserEmail.
        private void ScanByUserEmail(int startRow, int maxRows)
        {
            // Same SQL shapes and paging rules as ScanByUserId, filtered on UserEmail instead.
            m_WhereString = " WHERE TM1.UserEmail = :UserEmail";
            if ( maxRows >= 0 )
            {
                if ( startRow == 0 )
                {
                    scmdbuf = "SELECT * FROM ( SELECT " + m_SelectString7 + " FROM \"User\" TM1" + m_WhereString + " ORDER BY TM1.UserId) WHERE rownum <= " + (startRow + maxRows).ToString();
                }
                else
                {
                    scmdbuf = "SELECT * FROM ( SELECT a.*, rownum rnum FROM ( SELECT " + m_SelectString7 + " FROM \"User\" TM1" + m_WhereString + " ORDER BY TM1.UserId) a WHERE rownum <= " + (startRow + maxRows).ToString() + " ) WHERE rnum > " + startRow.ToString();
                }
            }
            else
            {
                scmdbuf = "SELECT " + m_SelectString7 + " FROM \"User\" TM1" + m_WhereString + " ORDER BY TM1.UserId ";
            }
            // Using cursor cmUserSelect7
            cmUserSelect7 = connDefault.GetCommand( scmdbuf, false );
            if ( cmUserSelect7.IDbCommand.Parameters.Count == 0 )
            {
                cmUserSelect7.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "UserEmail", DbType.AnsiString, 256 ) );
            }
            // The email comes from the detached rowUser that FillByUserEmail or
            // FillPageByUserEmail set up.
            cmUserSelect7.SetParameterString( 0, rowUser["UserEmail"] );
            UserSelect7 = cmUserSelect7.FetchData();
            RcdFound7 = 0;
            ScanLoadUser();
            LoadDataUser( maxRows );
        }

        // Scans records filtered by UserName.
        private void ScanByUserName(int startRow, int maxRows)
        {
            // Same SQL shapes and paging rules as ScanByUserId, filtered on UserName instead.
            m_WhereString = " WHERE TM1.UserName = :UserName";
            if ( maxRows >= 0 )
            {
                if ( startRow == 0 )
                {
                    scmdbuf = "SELECT * FROM ( SELECT " + m_SelectString7 + " FROM \"User\" TM1" + m_WhereString + " ORDER BY TM1.UserId) WHERE rownum <= " + (startRow + maxRows).ToString();
                }
                else
                {
                    scmdbuf = "SELECT * FROM ( SELECT a.*, rownum rnum FROM ( SELECT " + m_SelectString7 + " FROM \"User\" TM1" + m_WhereString + " ORDER BY TM1.UserId) a WHERE rownum <= " + (startRow + maxRows).ToString() + " ) WHERE rnum > " + startRow.ToString();
                }
            }
            else
            {
                scmdbuf = "SELECT " + m_SelectString7 + " FROM \"User\" TM1" + m_WhereString + " ORDER BY TM1.UserId ";
            }
            // Using cursor cmUserSelect7
            cmUserSelect7 = connDefault.GetCommand( scmdbuf, false );
            if ( cmUserSelect7.IDbCommand.Parameters.Count == 0 )
            {
                cmUserSelect7.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "UserName", DbType.AnsiString, 255 ) );
            }
            cmUserSelect7.SetParameter( 0, rowUser["UserName"] );
            UserSelect7 = cmUserSelect7.FetchData();
            RcdFound7 = 0;
            ScanLoadUser();
            LoadDataUser( maxRows );
        }

        // Inits Scan process.
        private void ScanStartUser(int startRow, int maxRows)
        {
            // With an empty WHERE clause the same paging shapes cover the whole User table, still
            // ordered by UserId.
            m_WhereString = "";
            if ( maxRows >= 0 )
            {
                if ( startRow == 0 )
                {
                    scmdbuf = "SELECT * FROM ( SELECT " + m_SelectString7 + " FROM \"User\" TM1" + m_WhereString + " ORDER BY TM1.UserId) WHERE rownum <= " + (startRow + maxRows).ToString();
                }
                else
                {
                    scmdbuf = "SELECT * FROM ( SELECT a.*, rownum rnum FROM ( SELECT " + m_SelectString7 + " FROM \"User\" TM1" + m_WhereString + " ORDER BY TM1.UserId) a WHERE rownum <= " + (startRow + maxRows).ToString() + " ) WHERE rnum > " + startRow.ToString();
                }
            }
            else
            {
                scmdbuf = "SELECT " + m_SelectString7 + " FROM \"User\" TM1" + m_WhereString + " ORDER BY TM1.UserId ";
            }
            // Using cursor cmUserSelect7
            cmUserSelect7 = connDefault.GetCommand( scmdbuf, false );
            // The query has no bind variables, so no parameters are added or set before fetching.
            UserSelect7 = cmUserSelect7.FetchData();
            RcdFound7 = 0;
            ScanLoadUser();
            LoadDataUser( maxRows );
        }

        // Gets next Scan record.
        private void ScanNextUser()
        {
            // Advances the shared reader and stores the result in HasMoreRows, which ScanLoadUser
            // tests before copying columns.
            cmUserSelect7.HasMoreRows = UserSelect7.Read();
            RcdFound7 = 0;
            ScanLoadUser();
        }

        // Load record into the buffers.
        private void ScanLoadUser()
        {
            // Copies the reader's current record into rowUser when HasMoreRows is true, following
            // the column order of m_SelectString7, and sets RcdFound7 to 1. When the reader is
            // exhausted rowUser is left as it was.
            Gx_mode = StatementType.Select;
            if ( cmUserSelect7.HasMoreRows ) 
            {
                RcdFound7 = 1;
                rowUser["UserComment"] = dsDefault.Db.GetString(UserSelect7, 0);
                rowUser["UserId"] = dsDefault.Db.GetInt32(UserSelect7, 1);
                rowUser["UserCanLogin"] = dsDefault.Db.GetBoolean(UserSelect7, 2);
                rowUser["UserName"] = dsDefault.Db.GetString(UserSelect7, 3);
                rowUser["UserFullName"] = dsDefault.Db.GetStringNE(UserSelect7, 4);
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

        // Close cursor when scan ends.
        private void ScanEndUser()
        {
            // Closes the shared reader; LoadDataUser calls this once the rows have been copied.
            UserSelect7.Close();
        }

        // Actions to take after confirming a record.
        private void AfterConfirmUser()
        {
            // Raises UserUpdating with the current row and Gx_mode before any statement runs for
            // the row.
            OnUserUpdating( new UserEventArgs( rowUser, Gx_mode) );
        }

        private void BeforeInsertUser()
        {
            // The plain password is recorded together with its row before hashing, so Update's
            // catch block can put it back after a rollback.
            m__UserPasswordsBeforeHash.Add( new KeyValuePair<UserDataSet.UserRow, byte[]>( rowUser, rowUser.UserPassword ) );
            rowUser.UserPassword = EnterpriseLibrary.Instance.CreateHash( rowUser.UserPassword );
        }

        private void BeforeUpdateUser()
        {
            // Compares the current password with m__UserPasswordPrevious, the original value. A
            // row whose hash was loaded and left untouched is not rehashed, while a row given a
            // new plain value differs and is hashed. A DBNull original was turned into a one-byte
            // array, so any real password differs from it.
            if ( ! BlobUtil.IsEqual(rowUser.UserPassword, m__UserPasswordPrevious) ) 
            {
                m__UserPasswordsBeforeHash.Add( new KeyValuePair<UserDataSet.UserRow, byte[]>( rowUser, rowUser.UserPassword ) );
                rowUser.UserPassword = EnterpriseLibrary.Instance.CreateHash( rowUser.UserPassword );
            }
        }

		// Create a new empty row.
        private void CreateNewRowUser()
        {
            // ScanLoadUser writes into rowUser, so a fresh detached row must exist before each
            // record is read.
            rowUser = UserSet.User.NewUserRow();
        }

		// Load the child rows.
        private void LoadChildUser(int startRow, int maxRows)
        {
            CreateNewRowUser();
	        // EnforceConstraints is saved before BeginLoadData, which suspends notifications,
	        // index maintenance and constraints while rows are added. The saved value is written
	        // back after EndLoadData.
	        bool currentConstraintState = UserSet.EnforceConstraints;
			UserSet.User.BeginLoadData();
			ScanStartUser( startRow, maxRows );
			UserSet.User.EndLoadData();
			UserSet.EnforceConstraints = currentConstraintState;
        }

        // User Load
        private void LoadDataUser(int maxRows)
        {
            // User's load
            int currentFetchedRows = 0;
            // Example with three matching rows and maxRows 2: the loop adds two rows and stops
            // when currentFetchedRows equals 2. With maxRows -1 the counter never equals it, so
            // the loop runs until ScanNextUser finds no more rows.
            if ( RcdFound7 != 0 )
            {
                ScanLoadUser();
                while ( RcdFound7 != 0 && currentFetchedRows != maxRows )
                {
                    currentFetchedRows ++;
                    // Each pass adds the filled row, makes a new empty one for the next record,
                    // and reads that record. The empty row left after the last pass is never
                    // added.
                    LoadRowUser();
                    CreateNewRowUser();
                    ScanNextUser();
                }
            }
            // Reading past the last record leaves RcdFound7 at 0. It is set back to 1 here so that
            // FillByUserId can tell from RcdFound7 that at least one row was loaded.
            if ( currentFetchedRows > 0 )
            {
                RcdFound7 = 1;
            }
            ScanEndUser();
            // rowUser is pointed at the last row in the table, which can be a row that was already
            // in the data set before this load when nothing new was found.
            if ( UserSet.User.Count > 0 )
            {
                rowUser = UserSet.User[UserSet.User.Count - 1];
            }
        }

        // Loads the first row of User by using the primary key.
        private void LoadByUserId(int startRow, int maxRows)
        {
	        // Same constraint save, bulk load and restore as LoadChildUser, with the scan filtered
	        // on rowUser's UserId.
	        bool currentConstraintState = UserSet.EnforceConstraints;
			UserSet.User.BeginLoadData();
			ScanByUserId( startRow, maxRows );
			UserSet.User.EndLoadData();
			UserSet.EnforceConstraints = currentConstraintState;
            if ( UserSet.User.Count > 0 )
            {
                rowUser = UserSet.User[UserSet.User.Count - 1];
            }
        }

        // Loads a page in the dataset of User using UserName.
        private void LoadByUserName(int startRow, int maxRows)
        {
	        // Same bulk-load pattern, with the scan filtered on rowUser's UserName and limited by
	        // startRow and maxRows.
	        bool currentConstraintState = UserSet.EnforceConstraints;
			UserSet.User.BeginLoadData();
			ScanByUserName( startRow, maxRows );
			UserSet.User.EndLoadData();
			UserSet.EnforceConstraints = currentConstraintState;
            if ( UserSet.User.Count > 0 )
            {
                rowUser = UserSet.User[UserSet.User.Count - 1];
            }
        }

        // Loads a page in the dataset of User using UserEmail.
        private void LoadByUserEmail(int startRow, int maxRows)
        {
	        // Same bulk-load pattern, with the scan filtered on rowUser's UserEmail.
	        bool currentConstraintState = UserSet.EnforceConstraints;
			UserSet.User.BeginLoadData();
			ScanByUserEmail( startRow, maxRows );
			UserSet.User.EndLoadData();
			UserSet.EnforceConstraints = currentConstraintState;
            if ( UserSet.User.Count > 0 )
            {
                rowUser = UserSet.User[UserSet.User.Count - 1];
            }
        }

		// Adds a new row to the dataset.
        private void AddRowUser()
        {
            // Adds rowUser to the User table through the typed table's AddUserRow.
            UserSet.User.AddUserRow(rowUser);
        }

		/// <summary>
		/// Raised after each insert, update or delete statement has run, while the transaction is
		/// still open.
		/// </summary>
		public event UserUpdateEventHandler UserUpdated;

		private void OnUserUpdated(UserEventArgs e)
		{
			if (UserUpdated != null)
			{
				UserUpdated(this, e);
			}
		}

		/// <summary>
		/// Raised before each insert, update or delete, and before any password is hashed.
		/// </summary>
		public event UserUpdateEventHandler UserUpdating;

		private void OnUserUpdating(UserEventArgs e)
		{
			if (UserUpdating != null)
			{
				UserUpdating(this, e);
			}
		}

		// Implements helper class to fire custom defined events.
		public class UserEventArgs : System.EventArgs 
		{
			/// <summary>
			/// Kind of statement (Insert, Update, Delete) that the event is raised for.
			/// </summary>
			private StatementType m_statementType;
			/// <summary>
			/// The row being saved. For a delete it is the clone holding the original values.
			/// </summary>
			private UserDataSet.UserRow m_dataRow;

			/// 
            /// Class Constructor
            /// 
			public UserEventArgs(UserDataSet.UserRow row, StatementType statementType)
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

			public UserDataSet.UserRow Row 
			{
				get
				{
					return m_dataRow;
				}
				// Handlers can replace the row through this setter; the adapter keeps working with
				// its own rowUser reference.
				set
				{
					m_dataRow = value;
				}
			}
		}

		// Implements delegate to handle custom defined events.
		public delegate void UserUpdateEventHandler(object sender, UserEventArgs e);

        #region Exceptions

        /// <summary>
        /// Thrown by Fill(UserDataSet, int) when no user has the requested UserId.
        /// </summary>
        [Serializable]
        public class UserNotFoundException : DataNotFoundException 
        {
            public UserNotFoundException() 
                :
                base()
            {
            }

            public UserNotFoundException(string message) 
                :
                base(message) 
            {
            }

            public UserNotFoundException(string message, System.Exception inner) 
                :
                base(message, inner) 
            {
            }

            protected UserNotFoundException(SerializationInfo info, StreamingContext context) 
                : 
                base(info, context) 
            {
            }
        }

        /// <summary>
        /// Thrown by CheckUniqueIndexUser when another row already has the same UserName.
        /// </summary>
        [Serializable]
        public class IUserNameIndexAlreadyExistsException : IndexAlreadyExistsException 
        {
            public IUserNameIndexAlreadyExistsException() 
                :
                base()
            {
            }

            public IUserNameIndexAlreadyExistsException(string message) 
                :
                base(message) 
            {
            }

            public IUserNameIndexAlreadyExistsException(string message, System.Exception inner) 
                :
                base(message, inner) 
            {
            }

            protected IUserNameIndexAlreadyExistsException(SerializationInfo info, StreamingContext context) 
                : 
                base(info, context) 
            {
            }
        }

        /// <summary>
        /// Thrown by CheckOptimisticConcurrencyUser when the row is locked by another session and
        /// NOWAIT reports it.
        /// </summary>
        [Serializable]
        public class UserDataLockedException : DataLockedException 
        {
            public UserDataLockedException() 
                :
                base()
            {
            }

            public UserDataLockedException(string message) 
                :
                base(message) 
            {
            }

            public UserDataLockedException(string message, System.Exception inner) 
                :
                base(message, inner) 
            {
            }

            protected UserDataLockedException(SerializationInfo info, StreamingContext context) 
                : 
                base(info, context) 
            {
            }
        }

        /// <summary>
        /// Thrown by CheckOptimisticConcurrencyUser when the stored row is gone or any column
        /// differs from its original value.
        /// </summary>
        [Serializable]
        public class UserDataChangedException : DataChangedException 
        {
            public UserDataChangedException() 
                :
                base()
            {
            }

            public UserDataChangedException(string message) 
                :
                base(message) 
            {
            }

            public UserDataChangedException(string message, System.Exception inner) 
                :
                base(message, inner) 
            {
            }

            protected UserDataChangedException(SerializationInfo info, StreamingContext context) 
                : 
                base(info, context) 
            {
            }
        }

        /// <summary>
        /// Thrown by CheckDeleteErrorsUser when a RoleUser row still references the user being
        /// deleted.
        /// </summary>
        [Serializable]
        public class RoleUserInvalidDeleteException : InvalidDeleteException 
        {
            public RoleUserInvalidDeleteException() 
                :
                base()
            {
            }

            public RoleUserInvalidDeleteException(string message) 
                :
                base(message) 
            {
            }

            public RoleUserInvalidDeleteException(string message, System.Exception inner) 
                :
                base(message, inner) 
            {
            }

            protected RoleUserInvalidDeleteException(SerializationInfo info, StreamingContext context) 
                : 
                base(info, context) 
            {
            }
        }

        #endregion
        
        #endregion

        #endregion

		#region Internal Methods

		/// <summary>
		/// Disposes the DataStore built by the last InitializeMembers call. The public fill, count
		/// and update methods call it in finally.
		/// </summary>
		protected void Cleanup()
		{
			dsDefault.Dispose();
		}

        #endregion

        #region Private Methods

        #region Initialize

        /// 
        /// Prepare to work with the final user
        /// 
        private void Initialize()
        {
            resourceManager = Vallevan.Utils.ResourceManager.Instance;
            // Table display names used in the exception messages are looked up in the
            // "Vallevan.Tables" resources of this assembly.
            resourceManagerTables = new System.Resources.ResourceManager( "Vallevan.Tables", Assembly.GetExecutingAssembly() );
            RcdFound7 = 0;
            scmdbuf = "";
            recordCount = 0;
            _Gxremove = false;
			// Placeholder originals for the concurrency check. ReadRowUser overwrites each of them
			// before CheckOptimisticConcurrencyUser reads it.
			m__UserPasswordPrevious = new byte[1];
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
			// The thread slot is consulted only when no transaction is set or when the current one
			// is the ambient transaction taken last time. A transaction a caller assigned
			// explicitly is kept.
			if ( Transaction == null || Transaction == m_AmbientTransaction )
			{
				// Thread.GetData returns null when nothing is stored in the named slot, so
				// Transaction becomes null and the connection is opened without a transaction.
				Transaction = (IDbTransaction)Thread.GetData( Thread.GetNamedDataSlot( VallevanTransaction.TransactionSlotName ) );
				m_AmbientTransaction = Transaction;
			}
       }

        #endregion

        #endregion

        #region Fields

		private DataStore dsDefault;
		/// <summary>
		/// The transaction last taken from the thread slot, remembered so that Initialize can tell
		/// it apart from one set by a caller.
		/// </summary>
		private IDbTransaction m_AmbientTransaction;
        private System.Resources.ResourceManager resourceManager;
        private System.Resources.ResourceManager resourceManagerTables;
        private ReadWriteConnection connDefault;
        private ReadWriteCommand cmUserSelect1;
        private IDataReader UserSelect1;
        private ReadWriteCommand cmUserSelect2;
        private IDataReader UserSelect2;
        private ReadWriteCommand cmUserSelect3;
        private IDataReader UserSelect3;
        private ReadWriteCommand cmUserSelect7;
        private IDataReader UserSelect7;
        /// <summary>
        /// 1 when the last read loaded a row, 0 otherwise. LoadDataUser sets it to 1 after any
        /// fetched rows, and FillByUserId decides from it both its result and whether to cache.
        /// </summary>
        private short RcdFound7;
        private short IsModified;
        private int recordCount;
        private string scmdbuf;
        /// <summary>
        /// Statement kind for the current row, set by ReadRowUser, ScanLoadUser and Delete, and
        /// read by the concurrency check and the events.
        /// </summary>
        private StatementType Gx_mode;
        private string m_WhereString;
        private StatementType sMode7;
        /// <summary>
        /// True while the current row is a deletion; Update uses it to choose Delete over
        /// UpdateUser.
        /// </summary>
        private bool _Gxremove;
        private bool _Condition;
		/// <summary>
		/// The password as it was before the caller's changes. BeforeUpdateUser compares against it
		/// to decide whether to hash.
		/// </summary>
		private byte[] m__UserPasswordPrevious;
		/// <summary>
		/// Rows whose passwords were replaced by hashes during the current Update call, each with
		/// its plain value. The catch block restores them after a rollback.
		/// </summary>
		private List<KeyValuePair<UserDataSet.UserRow, byte[]>> m__UserPasswordsBeforeHash = new List<KeyValuePair<UserDataSet.UserRow, byte[]>>();
		/// <summary>
		/// Original column values captured by ReadRowUser and compared with the locked stored row
		/// in CheckOptimisticConcurrencyUser.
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
        /// <summary>
        /// The row that every scan, load and save helper reads from and writes into; callers set it
        /// up before invoking a helper.
        /// </summary>
        private UserDataSet.UserRow rowUser;
		/// <summary>
		/// Created lazily by GetFillParameters and read by Fill(UserDataSet); null until
		/// GetFillParameters is first called.
		/// </summary>
		DbParameter[] fillDataParameters;
		#endregion

	}
}
