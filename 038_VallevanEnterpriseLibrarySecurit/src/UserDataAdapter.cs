/*
 * Loads and saves user records between a typed UserDataSet and a DB2 for i table named User,
 * through the Vallevan data layer, and caches the results by fill method and key. Each call that
 * reaches the database builds a fresh DataStore in InitializeMembers and opens a connection bound
 * to the current transaction. It then works through shared row, cursor and mode fields, and
 * disposes the store in Cleanup. Because that state lives in fields, calls on one instance must
 * not overlap. Reads run one SELECT, skip rows for paging and copy each row into the table. Update
 * writes every changed row inside one database transaction. It checks each row against the stored
 * row, hashes passwords before writing them, and puts the unhashed values back if the batch fails.
 */
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries
{
	using System;
	using System.Data;
	using System.Collections.Generic;
	using System.Data.Common;
	using System.Globalization;
	using System.Reflection;
	using System.Resources;
	using System.Runtime.Serialization;
	using System.Threading;

	using Vallevan.Utils;
	using Vallevan.Caching;
	using Vallevan.Data;
	using Vallevan.EnterpriseLibrary.Security.Database.DataSets;

	/// <summary>
	/// Besides the typed methods, the IDataAdapter members send untyped calls into the same paths:
	/// Fill(DataSet) reaches Fill(UserDataSet) and Update(DataSet) does all the writing.
	/// </summary>
	public class UserDataAdapter: IDataAdapter, IUserDataAdapter
	{
		#region DataSets
		/// <summary>
		/// Each call sets this to the caller's data set, so loaded rows go straight into the
		/// caller's User table and Update reads its rows from there.
		/// </summary>
		private UserDataSet UserSet;
		#endregion

		#region Transactions
		/// <summary>
		/// Passed to GetReadWriteConnection on every call. m_SlotTransaction remembers the value
		/// Initialize last took from the thread's named data slot, so it can tell that value apart
		/// from one the caller assigned.
		/// </summary>
		private System.Data.IDbTransaction daCurrentTransaction;
		private System.Data.IDbTransaction m_SlotTransaction;
		#endregion

		#region Entities
		/// <summary>
		/// The row being filled or saved. The scan helpers bind its key columns as query parameters
		/// and write loaded columns into it. During Update it can be the row that ReadRowUser
		/// returned in place of a deleted row.
		/// </summary>
		private UserDataSet.UserRow rowUser;
		#endregion

		#region Members
		/// <summary>
		/// Created lazily by GetFillParameters. Once its first parameter has a Value,
		/// Fill(UserDataSet) loads only that id instead of the whole table.
		/// </summary>
		private DbParameter[] fillDataParameters;
		/// <summary>
		/// 1 while the shared cursor stands on a loaded row, or after LoadDataUser when at least
		/// one row was added; otherwise 0. FillByUserId reads it to choose its result and whether
		/// to cache.
		/// </summary>
		private short RcdFound7;
		private short IsModified;
		private int recordCount;
		private string scmdbuf;
		private string m_WhereString;
		private bool _Gxremove;
		private bool _Condition;
		/// <summary>
		/// Stored password bytes of the row being saved; empty for new rows and for a DBNull
		/// password. BeforeUpdateUser hashes only when the current value differs from this.
		/// </summary>
		private byte[] m__UserPasswordPrevious;
		/// <summary>
		/// Pairs each row with the password it held before hashing, so the catch block in Update
		/// can put those values back after a rollback. Update clears it at the start of each run.
		/// </summary>
		private List<KeyValuePair<UserDataSet.UserRow, byte[]>> m__UserPasswordsBeforeHash = new List<KeyValuePair<UserDataSet.UserRow, byte[]>>();
		private DataStore dsDefault;
		private System.Resources.ResourceManager resourceManager;
		private System.Resources.ResourceManager resourceManagerTables;
		private ReadWriteConnection connDefault;
		private Vallevan.Data.ReadWriteCommand cmUserSelect1;
		private System.Data.IDataReader UserSelect1;
		private Vallevan.Data.ReadWriteCommand cmUserSelect2;
		private System.Data.IDataReader UserSelect2;
		private Vallevan.Data.ReadWriteCommand cmUserSelect3;
		private System.Data.IDataReader UserSelect3;
		/// <summary>
		/// The count methods use commands 1 to 3. cmUserSelect7 and readerUserSelect7 form the
		/// single cursor that all scan, skip and load helpers share, so only one scan can be open
		/// at a time.
		/// </summary>
		private Vallevan.Data.ReadWriteCommand cmUserSelect7;
		private System.Data.IDataReader readerUserSelect7;
		/// <summary>
		/// Statement kind of the row being processed. CheckOptimisticConcurrencyUser skips its
		/// check in Insert mode, and AfterConfirmUser passes the mode to UserUpdating handlers.
		/// </summary>
		private StatementType Gx_mode;
		private StatementType sMode7;
		/// <summary>
		/// Values captured before saving. Existing rows supply their DataRowVersion.Original values
		/// and new rows their current values. CheckOptimisticConcurrencyUser compares these
		/// captures with the locked database row.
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
		/// The column order fixes the reader indexes used in ScanLoadUser: 0 is UserId, 12
		/// UserLastPasswordChangedDate, 13 UserPassword and 14 UserPasswordAnswer. A change to this
		/// list needs the same change to those indexes.
		/// </summary>
		private readonly string m_SelectString7 = "TM1.UserId, TM1.UserCanLogin, TM1.UserName, TM1.UserFullName, TM1.UserComment, TM1.UserCreationDate, TM1.UserEmail, TM1.UserIsApproved, TM1.UserLastActivityDate, TM1.UserLastLockoutDate, TM1.UserLastLoginDate, TM1.UserPasswordQuestion, TM1.UserLastPasswordChangedDate, TM1.UserPassword, TM1.UserPasswordAnswer";
		#endregion

		#region Young Class Implementation
		/// <summary>
		/// Does no setup. Every operation that reaches the database calls InitializeMembers itself,
		/// which resets the per-call fields.
		/// </summary>
		public UserDataAdapter ()
		{
		}

		/// <summary>
		/// The order matters: Initialize resolves the transaction before the store is built, and
		/// callers then pass that transaction to GetReadWriteConnection. The DataStore made here is
		/// disposed by Cleanup at the end of the same call.
		/// </summary>
		private void InitializeMembers()
		{
			UserSet = new UserDataSet();
			Initialize();
			dsDefault = new DataStore(new ISeriesOleDbHandler(), "System.Data.OleDb", Configuration.ConnectionString,
				Vallevan.Data.VallevanTransaction.TransactionSlotName);
		}
		#endregion

		#region IDataAdapter Members

		/// <summary>
		/// A value set here before a call is kept by Initialize, unless it is null or is the
		/// transaction Initialize last took from the thread slot.
		/// </summary>
		public IDbTransaction Transaction
		{
			get
			{
				return this.daCurrentTransaction;
			}
			set
			{
				this.daCurrentTransaction = value;
			}
		}

		/// <summary>
		/// Always reports Passthrough, and assigned values are discarded.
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
		/// Always reports Ignore, and assigned values are discarded.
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
		/// Returns a new, empty collection on every get, so any mapping added to it is neither kept
		/// nor used.
		/// </summary>
		public ITableMappingCollection TableMappings
		{
			get
			{
				System.Data.Common.DataTableMappingCollection tableMappingCollection =
					new System.Data.Common.DataTableMappingCollection();

				return tableMappingCollection;
			}
		}

		/// <summary>
		/// Returns the data set's existing tables in their order and reads no schema from the
		/// database. schemaType has no effect.
		/// </summary>
		public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
		{
			DataTable[] dataTables = new DataTable[dataSet.Tables.Count];
			dataSet.Tables.CopyTo(dataTables, 0);

			return dataTables;
		}
		#endregion

		#region Read Methods

		#region Fill
		/// <summary>
		/// Reads the key from the record's UserId column. The unboxing cast throws
		/// InvalidCastException unless that value is a boxed int.
		/// </summary>
		public virtual int Fill(UserDataSet dataSet, IDataRecord dataRecord)
		{
			return Fill(dataSet, (int) dataRecord["UserId"]);
		}

		public virtual int Fill(UserDataSet dataSet, DataRow dataRecord)
		{
			return Fill(dataSet, (int) dataRecord["UserId"]);
		}

		/// <summary>
		/// Goes through FillByUserId and its cache, and turns a miss into UserNotFoundException.
		/// The message is a resource format string, with the table name taken from the table
		/// resources.
		/// </summary>
		public virtual int Fill(UserDataSet dataSet, int userId)
		{
			if (!FillByUserId(dataSet, userId))
			{
				throw new UserNotFoundException(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("inex"), resourceManagerTables.GetString("User")));
			}
			return 0;
		}

		public virtual int Fill(UserDataSet dataSet)
		{
			// When GetFillParameters has been called and a value set, its first parameter's value
			// is parsed as an integer id. That fill then throws UserNotFoundException if no row
			// exists, and the cache is bypassed for the whole-table case.
			if (fillDataParameters != null && fillDataParameters[0].Value != null)
			{
				Fill(dataSet, int.Parse(fillDataParameters[0].Value.ToString()));
			}
			else
			{
				// Whole-table fill. It is served from the cache entry keyed by the method name
				// Fill with no key columns, when one exists. Otherwise every row is read with no
				// offset and no limit (maxRows -1), and the loaded set is cached.
				if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "Fill", FillMethod.Table, new string[] { }, new object[] { }))
				{
					try
					{
						InitializeMembers();
						connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
						this.UserSet = dataSet;
						LoadChildUser(0, -1);
						// AcceptChanges moves the loaded rows from Added to Unchanged, so a later
						// Update does not insert them again.
						dataSet.AcceptChanges();
						EnterpriseLibrary.Instance.GetCache().Add(dataSet, "Fill",
							FillMethod.Table, new string[] { }, new object[] { }, Configuration.Cache.PrettyOften);
					}
					finally
					{
						Cleanup();
					}
				}
			}
			return 0;
		}

		/// <summary>
		/// Returns true on a cache hit or when the database had the row. Only found rows are
		/// cached, so a missing id is queried again on every call.
		/// </summary>
		public virtual bool FillByUserId(UserDataSet dataSet, int userId)
		{
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillByUserId", 
				FillMethod.Data, new string[] { "UserId" }, new object[] { userId })) 
			{
				InitializeMembers();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				this.UserSet = dataSet;
				// This new row carries the key to ScanByUserId, which binds rowUser["UserId"] as
				// its parameter, and it then receives the loaded columns. LoadDataUser adds it to
				// the table only when a row matched.
				rowUser = UserSet.User.NewUserRow();
				rowUser.UserId = userId;

				try
				{
					LoadByUserId(0, -1);
					dataSet.AcceptChanges();
					if (RcdFound7 != 0)
						EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillByUserId",
							FillMethod.Data, new string[] { "UserId" }, new object[] { userId }, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}

				// Reached only on a database read. A cache hit skips this test and returns true,
				// because only loads that found the row are cached.
				if (RcdFound7 == 0)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Unlike FillByUserId, this caches the result even when no row matched, so a later call
		/// with the same name can get an empty result from the cache. The return value is 0 either
		/// way.
		/// </summary>
		public virtual int FillByUserName(UserDataSet dataSet, string userName)
		{
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillByUserName", 
				FillMethod.Partial, new string[] { "UserName" }, new object[] { userName })) 
			{
				InitializeMembers();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				this.UserSet = dataSet;
				rowUser = UserSet.User.NewUserRow();
				rowUser.UserName = userName;

				try
				{
					LoadByUserName(0, -1);
					dataSet.AcceptChanges();
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillByUserName",
						FillMethod.Partial, new string[] { "UserName" }, new object[] { userName }, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

		/// <summary>
		/// Paging variant: the cache key also holds startRow and maxRows. LoadByUserName passes
		/// over startRow matches before taking at most maxRows. Example: with 7 matches, startRow 5
		/// and maxRows 5, only matches 6 and 7 are added.
		/// </summary>
		public virtual int FillPageByUserName(UserDataSet dataSet, string userName, int startRow, int maxRows)
		{
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPageByUserName", 
				FillMethod.PartialRange, new string[] { "UserName" }, new object[] { userName }, startRow, maxRows)) 
			{
				InitializeMembers();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				this.UserSet = dataSet;
				rowUser = UserSet.User.NewUserRow();
				rowUser.UserName = userName;

				try
				{
					LoadByUserName(startRow, maxRows);
					dataSet.AcceptChanges();
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPageByUserName",
						FillMethod.PartialRange, new string[] { "UserName" }, new object[] { userName }, startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

		/// <summary>
		/// Not cached: every call runs a COUNT query. Cleanup disposes the store after the return
		/// value has been read.
		/// </summary>
		public virtual int GetRecordCountByUserName(string userName)
		{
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

		/// <summary>
		/// A null COUNT result is turned into 0. The parameter is added only when the command has
		/// none, so this works whether GetNewCommand returns a new command or one already prepared.
		/// </summary>
		private int GetInternalRecordCountByUserName(string userName)
		{
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			
			cmUserSelect1 = connDefault.GetNewCommand("SELECT COUNT(*) FROM User WHERE UserName = ?  FOR FETCH ONLY", false);
			if (cmUserSelect1.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect1.IDbCommand.Parameters.Add(
					dsDefault.GetDbParameter("UserName", DbType.AnsiString, 255));
			}
			cmUserSelect1.SetParameter(0, userName);
			UserSelect1 = (System.Data.IDataReader) cmUserSelect1.FetchData();
			recordCount = UserSelect1.IsDBNull(0) ? 0 : UserSelect1.GetInt32(0) ;
			UserSelect1.Close();
			return recordCount;
		}

		/// <summary>
		/// Same flow as FillByUserName, but it filters on UserEmail and uses its own cache key.
		/// </summary>
		public virtual int FillByUserEmail(UserDataSet dataSet, string userEmail)
		{
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillByUserEmail", 
				FillMethod.Partial, new string[] { "UserEmail" }, new object[] { userEmail })) 
			{
				InitializeMembers();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				this.UserSet = dataSet;
				rowUser = UserSet.User.NewUserRow();
				rowUser.UserEmail = userEmail;

				try
				{
					LoadByUserEmail(0, -1);
					dataSet.AcceptChanges();
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillByUserEmail",
						FillMethod.Partial, new string[] { "UserEmail" }, new object[] { userEmail }, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

		/// <summary>
		/// Paging by e-mail, with the same skip-then-take rule and cache keying as
		/// FillPageByUserName.
		/// </summary>
		public virtual int FillPageByUserEmail(UserDataSet dataSet, string userEmail, int startRow, int maxRows)
		{
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPageByUserEmail", 
				FillMethod.PartialRange, new string[] { "UserEmail" }, new object[] { userEmail }, startRow, maxRows)) 
			{
				InitializeMembers();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				this.UserSet = dataSet;
				rowUser = UserSet.User.NewUserRow();
				rowUser.UserEmail = userEmail;

				try
				{
					LoadByUserEmail(startRow, maxRows);
					dataSet.AcceptChanges();
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPageByUserEmail",
						FillMethod.PartialRange, new string[] { "UserEmail" }, new object[] { userEmail }, startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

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

		/// <summary>
		/// Same pattern as the UserName count, with a 256-character UserEmail parameter bound
		/// through SetParameterString.
		/// </summary>
		private int GetInternalRecordCountByUserEmail(string userEmail)
		{
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			
			cmUserSelect2 = connDefault.GetNewCommand("SELECT COUNT(*) FROM User WHERE UserEmail = ?  FOR FETCH ONLY", false);
			if (cmUserSelect2.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect2.IDbCommand.Parameters.Add(
					dsDefault.GetDbParameter("UserEmail", DbType.AnsiString, 256));
			}
			cmUserSelect2.SetParameterString(0, userEmail);
			UserSelect2 = (System.Data.IDataReader) cmUserSelect2.FetchData();
			recordCount = UserSelect2.IsDBNull(0) ? 0 : UserSelect2.GetInt32(0) ;
			UserSelect2.Close();
			return recordCount;
		}

		/// <summary>
		/// A plain DataSet is filled through a new typed set, which is then merged in, so the
		/// caller's set gains the User table and its rows. A UserDataSet is filled directly. In
		/// both cases a UserId set through GetFillParameters still applies.
		/// </summary>
		public virtual int Fill(DataSet dataSet)
		{
			if (dataSet is UserDataSet)
			{
				this.UserSet = (UserDataSet) dataSet;
				return Fill(this.UserSet);
			}
			else
			{
				this.UserSet = new UserDataSet();
				Fill(this.UserSet);
				dataSet.Merge(this.UserSet);
				return 0;
			}
		}

		/// <summary>
		/// Pages over the whole table in UserId order. Example: startRow 20 and maxRows 10 add the
		/// rows at positions 21 to 30, when that many exist.
		/// </summary>
		public virtual int FillPage(UserDataSet dataSet, int startRow, int maxRows)
		{
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPage", FillMethod.Range, new string[] { }, new object[] { }, startRow, maxRows))
			{
				InitializeMembers();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				this.UserSet = dataSet;
				try
				{
					LoadChildUser(startRow, maxRows);
					dataSet.AcceptChanges();
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPage", FillMethod.Range, new string[] { }, new object[] { },
						 startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

		/// <summary>
		/// Counts every row in the table, uncached, with its own DataStore for this one call.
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
			
			cmUserSelect3 = connDefault.GetNewCommand("SELECT COUNT(*) FROM User  FOR FETCH ONLY", false);
			UserSelect3 = (System.Data.IDataReader) cmUserSelect3.FetchData();
			recordCount = UserSelect3.IsDBNull(0) ? 0 : UserSelect3.GetInt32(0) ;
			UserSelect3.Close();
			return recordCount;
		}

		/// <summary>
		/// Creates the single Int32 UserId parameter once, through the OleDb provider factory, and
		/// returns the same array on later calls. Fill parses the parameter's Value from its
		/// ToString text, so a value that is not an integer string makes int.Parse throw.
		/// </summary>
		public virtual IDataParameter[] GetFillParameters()
		{
			if (fillDataParameters == null)
			{
				DbProviderFactory factory = DbProviderFactories.GetFactory("System.Data.OleDb");
				DbParameter param1 = factory.CreateParameter();
				param1.ParameterName = "UserId";
				param1.DbType = DbType.Int32;

				fillDataParameters = new DbParameter[] {
					  param1
					};
			}
			return fillDataParameters;
		}
		#endregion
		#endregion

		#region Write Methods

		public virtual int Update(System.Data.DataSet dataSet)
		{
			InitializeMembers();
			UserSet = dataSet as UserDataSet;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			if (UserSet != null)
			{
				try
				{
					// One database transaction covers every changed row, so a failure on any row
					// also undoes the rows written before it.
					connDefault.BeginTransaction();
					m__UserPasswordsBeforeHash.Clear();
					// The loop variable hides the field of the same name. The next line copies it
					// into this.rowUser, which is the row every helper reads.
					foreach (UserDataSet.UserRow rowUser in UserSet.User) 
					{
						this.rowUser = rowUser;
						if (Helpers.IsRowChanged(rowUser)) 
						{
							ReadRowUser();
							// New rows are inserted and rows that ReadRowUser flagged as deleted
							// go through Delete. Every other changed row is updated.
							if (rowUser.RowState == DataRowState.Added)
							{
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
					// The cache is refreshed and changes are accepted only after the commit, so a
					// failed commit leaves the pending changes in the data set.
					connDefault.Commit();
					// The cache is updated with the saved set only after a successful commit,
					// followed by AcceptChanges.
					EnterpriseLibrary.Instance.GetCache().Update(UserSet, Configuration.Cache.PrettyOften);
					dataSet.AcceptChanges();
				}
				catch (Exception)
				{
					// After the rollback, the hashed passwords in the data set are replaced with
					// the values the caller had set. A retry therefore hashes each password once,
					// not a hash a second time. throw; rethrows with the original stack.
					connDefault.Rollback();
					foreach (KeyValuePair<UserDataSet.UserRow, byte[]> entry in m__UserPasswordsBeforeHash)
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
				// Anything other than a UserDataSet, including null, is rejected, since the as
				// cast yields null for both.
				throw new ArgumentException(resourceManager.GetString("nulldset"));
			}
			return 0;
		}

		private void LoadRowUser()
		{
			AddRowUser();
		}

		/// <summary>
		/// Prepares the field row for saving. It sets Gx_mode from the row state, captures the
		/// values to compare with the database, and records whether the row is a delete.
		/// </summary>
		private void ReadRowUser()
		{
			Gx_mode = Mode.FromRowState(rowUser.RowState);
			// In ADO.NET the current version of a deleted row can be neither read nor written. The
			// five date columns are therefore passed through ResetMillisecondsObject and written
			// back only for rows that still have one.
			if ( rowUser.RowState != DataRowState.Deleted )
			{
				rowUser["UserCreationDate"] = DateTimeUtil.ResetMillisecondsObject(rowUser["UserCreationDate"]);
				rowUser["UserLastActivityDate"] = DateTimeUtil.ResetMillisecondsObject(rowUser["UserLastActivityDate"]);
				rowUser["UserLastLockoutDate"] = DateTimeUtil.ResetMillisecondsObject(rowUser["UserLastLockoutDate"]);
				rowUser["UserLastLoginDate"] = DateTimeUtil.ResetMillisecondsObject(rowUser["UserLastLoginDate"]);
				rowUser["UserLastPasswordChangedDate"] = DateTimeUtil.ResetMillisecondsObject(rowUser["UserLastPasswordChangedDate"]);
			}
			if ( rowUser.RowState != DataRowState.Added )
			{
				// A DBNull stored password becomes an empty array, so BeforeUpdateUser always has
				// bytes to compare.
				m__UserPasswordPrevious = (byte[]) (rowUser["UserPassword", DataRowVersion.Original] == System.DBNull.Value ? new byte[] {} : rowUser["UserPassword", DataRowVersion.Original]);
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
				// A new row has no Original version, so its current values fill the captured
				// fields and the previous password is empty.
				m__UserPasswordPrevious = new byte[]{};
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
			_Gxremove = (rowUser.RowState == DataRowState.Deleted);
			if (_Gxremove)
			{
				// A deleted row is replaced by the row that DataSetUtil.CloneOriginalDataRow
				// returns for it. Delete, the events and the SQL parameters then read that row
				// instead of the deleted one.
				rowUser = (UserDataSet.UserRow) Vallevan.Utils.DataSetUtil.CloneOriginalDataRow(rowUser);
			}
		}

		/// <summary>
		/// Looks for another row with the same UserName but a different UserId, and throws
		/// IUserNameIndexAlreadyExistsException when one exists. InsertUser runs it after every
		/// insert; UpdateUser runs it only when the database reported a duplicate key.
		/// </summary>
		private void CheckUniqueIndexUser()
		{
			Vallevan.Data.ReadWriteCommand cmUserCheckUniqueIndex = connDefault.GetNewCommand("SELECT UserName FROM User WHERE ( UserName = ?) and Not ( UserId = ?)  FOR FETCH ONLY", false);
			if (cmUserCheckUniqueIndex.IDbCommand.Parameters.Count == 0)
			{
				cmUserCheckUniqueIndex.IDbCommand.Parameters.Add(
					dsDefault.GetDbParameter("UserName", DbType.AnsiString, 255));
				cmUserCheckUniqueIndex.IDbCommand.Parameters.Add(
					dsDefault.GetDbParameter("UserId", DbType.Int32));
			}
			cmUserCheckUniqueIndex.SetParameter(0, rowUser["UserName"]);
			cmUserCheckUniqueIndex.SetParameter(1, rowUser["UserId"]);
			System.Data.IDataReader readerUserCheckUniqueIndex = cmUserCheckUniqueIndex.FetchData() ;
			if (cmUserCheckUniqueIndex.HasMoreRows)
			{
				readerUserCheckUniqueIndex.Close();
				throw new IUserNameIndexAlreadyExistsException(string.Format(resourceManager.GetString("1004"), "User", "User Name"));
			}
			readerUserCheckUniqueIndex.Close();
		}

		/// <summary>
		/// Loads the row whose UserId matches rowUser into rowUser and sets RcdFound7 to 1 or 0.
		/// The loaded password also becomes the previous password that BeforeUpdateUser compares
		/// against.
		/// </summary>
		private void GetByPrimaryKey()
		{
			Vallevan.Data.ReadWriteCommand cmUserSelect = connDefault.GetNewCommand("SELECT UserId, UserCanLogin, UserName, UserFullName, UserComment, UserCreationDate, UserEmail, UserIsApproved, UserLastActivityDate, UserLastLockoutDate, UserLastLoginDate, UserPasswordQuestion, UserLastPasswordChangedDate, UserPassword, UserPasswordAnswer FROM User WHERE UserId = ?  FOR FETCH ONLY", false);
			if (cmUserSelect.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect.IDbCommand.Parameters.Add(
					dsDefault.GetDbParameter("UserId", DbType.Int32));
			}
			cmUserSelect.SetParameter(0, rowUser["UserId"]);
			System.Data.IDataReader readerUserSelect = cmUserSelect.FetchData() ;
			if (cmUserSelect.HasMoreRows)
			{
				RcdFound7 = 1;
				rowUser["UserId"] = dsDefault.Db.GetInt32(readerUserSelect, 0);
				rowUser["UserCanLogin"] = dsDefault.Db.GetBoolean(readerUserSelect, 1);
				rowUser["UserName"] = dsDefault.Db.GetString(readerUserSelect, 2);
				rowUser["UserFullName"] = dsDefault.Db.GetStringNE(readerUserSelect, 3);
				rowUser["UserComment"] = dsDefault.Db.GetString(readerUserSelect, 4);
				rowUser["UserCreationDate"] = dsDefault.Db.GetDateTime(readerUserSelect, 5);
				rowUser["UserEmail"] = dsDefault.Db.GetStringNE(readerUserSelect, 6);
				rowUser["UserIsApproved"] = dsDefault.Db.GetBoolean(readerUserSelect, 7);
				rowUser["UserLastActivityDate"] = dsDefault.Db.GetDateTime(readerUserSelect, 8);
				rowUser["UserLastLockoutDate"] = dsDefault.Db.GetDateTime(readerUserSelect, 9);
				rowUser["UserLastLoginDate"] = dsDefault.Db.GetDateTime(readerUserSelect, 10);
				rowUser["UserPasswordQuestion"] = dsDefault.Db.GetStringNE(readerUserSelect, 11);
				rowUser["UserLastPasswordChangedDate"] = dsDefault.Db.GetDateTime(readerUserSelect, 12);
				rowUser["UserPassword"] = dsDefault.Db.GetBinary(readerUserSelect, 13);
				rowUser["UserPasswordAnswer"] = dsDefault.Db.GetBinary(readerUserSelect, 14);
				m__UserPasswordPrevious = rowUser.UserPassword;
				sMode7 = Gx_mode;
				Gx_mode = StatementType.Select;
				Gx_mode = sMode7;
			}
			else
			{
				RcdFound7 = 0;
			}
			readerUserSelect.Close();
		}

		/// <summary>
		/// In any mode except Insert, this reads the stored row with FOR UPDATE, which asks the
		/// database to lock it for update. It then compares every non-key column with the values
		/// ReadRowUser captured.
		/// </summary>
		private void CheckOptimisticConcurrencyUser()
		{
			if (Gx_mode != StatementType.Insert)
			{
				Vallevan.Data.ReadWriteCommand cmUserSelect = connDefault.GetNewCommand("SELECT UserId, UserCanLogin, UserName, UserFullName, UserComment, UserCreationDate, UserEmail, UserIsApproved, UserLastActivityDate, UserLastLockoutDate, UserLastLoginDate, UserPasswordQuestion, UserLastPasswordChangedDate, UserPassword, UserPasswordAnswer FROM User WHERE UserId = ?  FOR UPDATE ", false);
				if (cmUserSelect.IDbCommand.Parameters.Count == 0)
				{
					cmUserSelect.IDbCommand.Parameters.Add(
								dsDefault.GetDbParameter("UserId", DbType.Int32));
				}
				cmUserSelect.SetParameter(0, rowUser["UserId"]);
				System.Data.IDataReader readerUserSelect = cmUserSelect.FetchData() ;
				// A row held by another transaction is reported as UserDataLockedException before
				// any comparison is made.
				if (cmUserSelect.Locked)
				{
					readerUserSelect.Close();
					throw new UserDataLockedException(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("lock"), resourceManagerTables.GetString("User")));
				}
				// The comparison is split into three tests chained through _Condition, and once
				// one is true the later ones short-circuit. A missing row sets it in the first
				// test without reading any column. Example: if only UserEmail changed since the
				// load, the second test sets _Condition and the third throws
				// UserDataChangedException.
				_Condition = false;
				// The captured values are boxed objects. Passwords and answers are therefore
				// compared as bytes with BlobUtil.IsEqual, strings through
				// StringUtil.ObjectStringEquals, and dates through
				// DateTimeUtil.ObjectDateTimeEquals.
				if ((!cmUserSelect.HasMoreRows) || !(m__UserCanLoginOriginal.Equals(dsDefault.Db.GetBoolean(readerUserSelect, 1)) && StringUtil.ObjectStringEquals(m__UserNameOriginal, dsDefault.Db.GetString(readerUserSelect, 2)) && StringUtil.ObjectStringEquals(m__UserFullNameOriginal, dsDefault.Db.GetStringNE(readerUserSelect, 3)) && BlobUtil.IsEqual(m__UserPasswordOriginal, dsDefault.Db.GetBinary(readerUserSelect, 13)) && StringUtil.ObjectStringEquals(m__UserCommentOriginal, dsDefault.Db.GetString(readerUserSelect, 4))))
				{
					_Condition = true;
				}
				if (_Condition || (!(DateTimeUtil.ObjectDateTimeEquals(m__UserCreationDateOriginal, dsDefault.Db.GetDateTime(readerUserSelect, 5)) && StringUtil.ObjectStringEquals(m__UserEmailOriginal, dsDefault.Db.GetStringNE(readerUserSelect, 6)) && m__UserIsApprovedOriginal.Equals(dsDefault.Db.GetBoolean(readerUserSelect, 7)) && DateTimeUtil.ObjectDateTimeEquals(m__UserLastActivityDateOriginal, dsDefault.Db.GetDateTime(readerUserSelect, 8)) && DateTimeUtil.ObjectDateTimeEquals(m__UserLastLockoutDateOriginal, dsDefault.Db.GetDateTime(readerUserSelect, 9)))))
				{
					_Condition = true;
				}
				if (_Condition || (!(DateTimeUtil.ObjectDateTimeEquals(m__UserLastLoginDateOriginal, dsDefault.Db.GetDateTime(readerUserSelect, 10)) && StringUtil.ObjectStringEquals(m__UserPasswordQuestionOriginal, dsDefault.Db.GetStringNE(readerUserSelect, 11)) && BlobUtil.IsEqual(m__UserPasswordAnswerOriginal, dsDefault.Db.GetBinary(readerUserSelect, 14)) && DateTimeUtil.ObjectDateTimeEquals(m__UserLastPasswordChangedDateOriginal, dsDefault.Db.GetDateTime(readerUserSelect, 12)))))
				{
					readerUserSelect.Close();
					throw new UserDataChangedException(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("waschg"), resourceManagerTables.GetString("User")));
				}
				readerUserSelect.Close();
			}
		}

		/// <summary>
		/// Order of steps: concurrency check (skipped in Insert mode), UserUpdating event, password
		/// hashing, INSERT, identity read-back, duplicate-name check, then UserUpdated.
		/// UserUpdating handlers therefore see the password before it is hashed.
		/// </summary>
		private void InsertUser()
		{
			CheckOptimisticConcurrencyUser();
			AfterConfirmUser();
			BeforeInsertUser();
			Vallevan.Data.ReadWriteCommand cmUserInsert = connDefault.GetNewCommand("INSERT INTO User (UserCanLogin, UserName, UserFullName, UserPassword, UserComment, UserCreationDate, UserEmail, UserIsApproved, UserLastActivityDate, UserLastLockoutDate, UserLastLoginDate, UserPasswordQuestion, UserPasswordAnswer, UserLastPasswordChangedDate) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)", false);
			if (cmUserInsert.IDbCommand.Parameters.Count == 0)
			{
				cmUserInsert.IDbCommand.Parameters.Add(
					dsDefault.GetDbParameter("UserCanLogin", DbType.Int16));
				cmUserInsert.IDbCommand.Parameters.Add(
					dsDefault.GetDbParameter("UserName", DbType.AnsiString, 255));
				cmUserInsert.IDbCommand.Parameters.Add(
					dsDefault.GetDbParameter("UserFullName", DbType.AnsiString, 128));
				cmUserInsert.IDbCommand.Parameters.Add(
					dsDefault.GetDbParameter("UserPassword", DbType.Binary));
				cmUserInsert.IDbCommand.Parameters.Add(
					dsDefault.GetDbParameter("UserComment", DbType.AnsiString));
				cmUserInsert.IDbCommand.Parameters.Add(
					dsDefault.GetDbParameter("UserCreationDate", DbType.DateTime));
				cmUserInsert.IDbCommand.Parameters.Add(
					dsDefault.GetDbParameter("UserEmail", DbType.AnsiString, 256));
				cmUserInsert.IDbCommand.Parameters.Add(
					dsDefault.GetDbParameter("UserIsApproved", DbType.Int16));
				cmUserInsert.IDbCommand.Parameters.Add(
					dsDefault.GetDbParameter("UserLastActivityDate", DbType.DateTime));
				cmUserInsert.IDbCommand.Parameters.Add(
					dsDefault.GetDbParameter("UserLastLockoutDate", DbType.DateTime));
				cmUserInsert.IDbCommand.Parameters.Add(
					dsDefault.GetDbParameter("UserLastLoginDate", DbType.DateTime));
				cmUserInsert.IDbCommand.Parameters.Add(
					dsDefault.GetDbParameter("UserPasswordQuestion", DbType.AnsiString, 255));
				cmUserInsert.IDbCommand.Parameters.Add(
					dsDefault.GetDbParameter("UserPasswordAnswer", DbType.Binary));
				cmUserInsert.IDbCommand.Parameters.Add(
					dsDefault.GetDbParameter("UserLastPasswordChangedDate", DbType.DateTime));
			}
			// DUPKEY is added to the command's error mask. DupKey and ForeignKeyError are then
			// read after ExecuteStmt to decide the next steps.
			cmUserInsert.ErrorMask = cmUserInsert.ErrorMask | Vallevan.Data.ErrorMask.DUPKEY ;
			// Booleans go to Int16 parameters as 1 or 0. The cast throws InvalidCastException if
			// the column holds DBNull.
			cmUserInsert.SetParameter(0, ((bool)rowUser["UserCanLogin"]) ? 1 : 0 );
			cmUserInsert.SetParameter(1, rowUser["UserName"]);
			cmUserInsert.SetParameterString(2, rowUser["UserFullName"]);
			cmUserInsert.SetParameter(3, rowUser["UserPassword"]);
			cmUserInsert.SetParameter(4, rowUser["UserComment"]);
			cmUserInsert.SetParameterDateTimeObject(5, rowUser["UserCreationDate"]);
			cmUserInsert.SetParameterString(6, rowUser["UserEmail"]);
			cmUserInsert.SetParameter(7, ((bool)rowUser["UserIsApproved"]) ? 1 : 0 );
			cmUserInsert.SetParameterDateTimeObject(8, rowUser["UserLastActivityDate"]);
			cmUserInsert.SetParameterDateTimeObject(9, rowUser["UserLastLockoutDate"]);
			cmUserInsert.SetParameterDateTimeObject(10, rowUser["UserLastLoginDate"]);
			cmUserInsert.SetParameterString(11, rowUser["UserPasswordQuestion"]);
			cmUserInsert.SetParameter(12, rowUser["UserPasswordAnswer"]);
			cmUserInsert.SetParameterDateTimeObject(13, rowUser["UserLastPasswordChangedDate"]);
			cmUserInsert.ExecuteStmt();
			// The INSERT leaves UserId out, so after a clean insert IDENTITY_VAL_LOCAL() is read
			// back and written into the row. It arrives as DECIMAL, hence GetDecimal and the cast.
			// This must come before CheckUniqueIndexUser, which excludes the row's own UserId.
			if (!cmUserInsert.ForeignKeyError && !cmUserInsert.DupKey) 
			{
				Vallevan.Data.ReadWriteCommand cmUserCurrval6 = connDefault.GetNewCommand("SELECT IDENTITY_VAL_LOCAL() FROM User  FOR FETCH ONLY", true);
				System.Data.IDataReader readerUserCurrval6 = cmUserCurrval6.FetchData();
				rowUser.UserId = (int) readerUserCurrval6.GetDecimal(0);
				readerUserCurrval6.Close();
			}
			CheckUniqueIndexUser();
			OnUserUpdated(new UserEventArgs(rowUser, System.Data.StatementType.Insert));
			EndLevelUser();
		}

		/// <summary>
		/// Follows the same order as InsertUser, but BeforeUpdateUser hashes only a changed
		/// password, and the row is addressed by UserId as the fifteenth parameter.
		/// </summary>
		private void UpdateUser()
		{
			CheckOptimisticConcurrencyUser();
			AfterConfirmUser();
			BeforeUpdateUser();
			Vallevan.Data.ReadWriteCommand cmUserUpdate = connDefault.GetNewCommand("UPDATE User SET UserCanLogin=?, UserName=?, UserFullName=?, UserPassword=?, UserComment=?, UserCreationDate=?, UserEmail=?, UserIsApproved=?, UserLastActivityDate=?, UserLastLockoutDate=?, UserLastLoginDate=?, UserPasswordQuestion=?, UserPasswordAnswer=?, UserLastPasswordChangedDate=?  WHERE UserId = ?", false);
			if (cmUserUpdate.IDbCommand.Parameters.Count == 0)
			{
				cmUserUpdate.IDbCommand.Parameters.Add(
					dsDefault.GetDbParameter("UserCanLogin", DbType.Int16));
				cmUserUpdate.IDbCommand.Parameters.Add(
					dsDefault.GetDbParameter("UserName", DbType.AnsiString, 255));
				cmUserUpdate.IDbCommand.Parameters.Add(
					dsDefault.GetDbParameter("UserFullName", DbType.AnsiString, 128));
				cmUserUpdate.IDbCommand.Parameters.Add(
					dsDefault.GetDbParameter("UserPassword", DbType.Binary));
				cmUserUpdate.IDbCommand.Parameters.Add(
					dsDefault.GetDbParameter("UserComment", DbType.AnsiString));
				cmUserUpdate.IDbCommand.Parameters.Add(
					dsDefault.GetDbParameter("UserCreationDate", DbType.DateTime));
				cmUserUpdate.IDbCommand.Parameters.Add(
					dsDefault.GetDbParameter("UserEmail", DbType.AnsiString, 256));
				cmUserUpdate.IDbCommand.Parameters.Add(
					dsDefault.GetDbParameter("UserIsApproved", DbType.Int16));
				cmUserUpdate.IDbCommand.Parameters.Add(
					dsDefault.GetDbParameter("UserLastActivityDate", DbType.DateTime));
				cmUserUpdate.IDbCommand.Parameters.Add(
					dsDefault.GetDbParameter("UserLastLockoutDate", DbType.DateTime));
				cmUserUpdate.IDbCommand.Parameters.Add(
					dsDefault.GetDbParameter("UserLastLoginDate", DbType.DateTime));
				cmUserUpdate.IDbCommand.Parameters.Add(
					dsDefault.GetDbParameter("UserPasswordQuestion", DbType.AnsiString, 255));
				cmUserUpdate.IDbCommand.Parameters.Add(
					dsDefault.GetDbParameter("UserPasswordAnswer", DbType.Binary));
				cmUserUpdate.IDbCommand.Parameters.Add(
					dsDefault.GetDbParameter("UserLastPasswordChangedDate", DbType.DateTime));
				cmUserUpdate.IDbCommand.Parameters.Add(
					dsDefault.GetDbParameter("UserId", DbType.Int32));
			}
			cmUserUpdate.ErrorMask = cmUserUpdate.ErrorMask | Vallevan.Data.ErrorMask.DUPKEY ;
			cmUserUpdate.SetParameter(0, ((bool)rowUser["UserCanLogin"]) ? 1 : 0 );
			cmUserUpdate.SetParameter(1, rowUser["UserName"]);
			cmUserUpdate.SetParameterString(2, rowUser["UserFullName"]);
			cmUserUpdate.SetParameter(3, rowUser["UserPassword"]);
			cmUserUpdate.SetParameter(4, rowUser["UserComment"]);
			cmUserUpdate.SetParameterDateTimeObject(5, rowUser["UserCreationDate"]);
			cmUserUpdate.SetParameterString(6, rowUser["UserEmail"]);
			cmUserUpdate.SetParameter(7, ((bool)rowUser["UserIsApproved"]) ? 1 : 0 );
			cmUserUpdate.SetParameterDateTimeObject(8, rowUser["UserLastActivityDate"]);
			cmUserUpdate.SetParameterDateTimeObject(9, rowUser["UserLastLockoutDate"]);
			cmUserUpdate.SetParameterDateTimeObject(10, rowUser["UserLastLoginDate"]);
			cmUserUpdate.SetParameterString(11, rowUser["UserPasswordQuestion"]);
			cmUserUpdate.SetParameter(12, rowUser["UserPasswordAnswer"]);
			cmUserUpdate.SetParameterDateTimeObject(13, rowUser["UserLastPasswordChangedDate"]);
			cmUserUpdate.SetParameter(14, rowUser["UserId"]);
			cmUserUpdate.ExecuteStmt();
			// The name query runs only after the database reports a duplicate key, so a clash on
			// UserName is reported as IUserNameIndexAlreadyExistsException.
			if (cmUserUpdate.DupKey)
			{
				CheckUniqueIndexUser();
			}
			OnUserUpdated(new UserEventArgs(rowUser, System.Data.StatementType.Update));
			EndLevelUser();
		}

		private void Delete()
		{
			// The mode is forced to Delete so the concurrency check runs and UserUpdating reports
			// a delete.
			Gx_mode = StatementType.Delete;
			CheckOptimisticConcurrencyUser();
			AfterConfirmUser();
			Vallevan.Data.ReadWriteCommand cmUserDelete = connDefault.GetNewCommand("DELETE FROM User  WHERE UserId = ?", false);
			if (cmUserDelete.IDbCommand.Parameters.Count == 0)
			{
				cmUserDelete.IDbCommand.Parameters.Add(
					dsDefault.GetDbParameter("UserId", DbType.Int32));
			}
			// With FOREIGNKEY added to the mask, ForeignKeyError is read after ExecuteStmt. When
			// it is set, CheckDeleteErrorsUser looks for the RoleUser row that blocks the delete.
			cmUserDelete.ErrorMask = cmUserDelete.ErrorMask | Vallevan.Data.ErrorMask.FOREIGNKEY ;
			cmUserDelete.SetParameter(0, rowUser["UserId"]);
			cmUserDelete.ExecuteStmt();
			if (cmUserDelete.ForeignKeyError)
			{
				CheckDeleteErrorsUser();
			}
			OnUserUpdated(new UserEventArgs(rowUser, System.Data.StatementType.Delete));
			// UserUpdated is raised before rowUser.Delete() is called on the field row, so
			// handlers can still read that row's current values.
			rowUser.Delete();
			sMode7 = Gx_mode;
			Gx_mode = StatementType.Delete;
			EndLevelUser();
			Gx_mode = sMode7;
		}

		/// <summary>
		/// Fetches at most one RoleUser row for the user. Any row found means a role membership
		/// still refers to the user, and RoleUserInvalidDeleteException is thrown.
		/// </summary>
		private void CheckDeleteErrorsUser()
		{
			Vallevan.Data.ReadWriteCommand cmUserCheckDeleteError = connDefault.GetNewCommand("SELECT RoleId, UserId FROM RoleUser WHERE UserId = ? FETCH FIRST 1 ROWS ONLY  FOR FETCH ONLY", false);
			if (cmUserCheckDeleteError.IDbCommand.Parameters.Count == 0)
			{
				cmUserCheckDeleteError.IDbCommand.Parameters.Add(
					dsDefault.GetDbParameter("UserId", DbType.Int32));
			}
			cmUserCheckDeleteError.SetParameter(0, rowUser["UserId"]);
			System.Data.IDataReader readerUserCheckDeleteError = cmUserCheckDeleteError.FetchData() ;
			if (cmUserCheckDeleteError.HasMoreRows)
			{
				readerUserCheckDeleteError.Close();
				throw new RoleUserInvalidDeleteException(string.Format(resourceManager.GetString("del"), "RoleUser"));
			}
			readerUserCheckDeleteError.Close();
		}
		/// <summary>
		/// Called at the end of every insert, update and delete to reset IsModified for the next
		/// row.
		/// </summary>
		private void EndLevelUser()
		{
			IsModified = 0;
		}

		/// <summary>
		/// Builds the query from m_SelectString7 with a UserId filter in UserId order, runs it on
		/// the shared cursor and loads the first result into rowUser. startRow and maxRows are not
		/// used here; LoadDataUser applies them.
		/// </summary>
		private void ScanByUserId(int startRow, int maxRows)
		{
			m_WhereString = " WHERE TM1.UserId = ?";
			scmdbuf = "SELECT " + m_SelectString7 + "  FROM User TM1" + m_WhereString + "  ORDER BY TM1.UserId  FOR FETCH ONLY";
			cmUserSelect7 = connDefault.GetNewCommand(scmdbuf, false);
			if (cmUserSelect7.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect7.IDbCommand.Parameters.Add(
					dsDefault.GetDbParameter("UserId", DbType.Int32));
			}
			cmUserSelect7.SetParameter(0, rowUser["UserId"]);
			readerUserSelect7 = (System.Data.IDataReader) cmUserSelect7.FetchData();
			RcdFound7 = 0;
			ScanLoadUser();
			return ;
		}

		/// <summary>
		/// Same as ScanByUserId, but it filters on rowUser's UserEmail, bound through
		/// SetParameterString.
		/// </summary>
		private void ScanByUserEmail(int startRow, int maxRows)
		{
			m_WhereString = " WHERE TM1.UserEmail = ?";
			scmdbuf = "SELECT " + m_SelectString7 + "  FROM User TM1" + m_WhereString + "  ORDER BY TM1.UserId  FOR FETCH ONLY";
			cmUserSelect7 = connDefault.GetNewCommand(scmdbuf, false);
			if (cmUserSelect7.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect7.IDbCommand.Parameters.Add(
					dsDefault.GetDbParameter("UserEmail", DbType.AnsiString, 256));
			}
			cmUserSelect7.SetParameterString(0, rowUser["UserEmail"]);
			readerUserSelect7 = (System.Data.IDataReader) cmUserSelect7.FetchData();
			RcdFound7 = 0;
			ScanLoadUser();
			return ;
		}

		/// <summary>
		/// Same as ScanByUserId, but it filters on rowUser's UserName.
		/// </summary>
		private void ScanByUserName(int startRow, int maxRows)
		{
			m_WhereString = " WHERE TM1.UserName = ?";
			scmdbuf = "SELECT " + m_SelectString7 + "  FROM User TM1" + m_WhereString + "  ORDER BY TM1.UserId  FOR FETCH ONLY";
			cmUserSelect7 = connDefault.GetNewCommand(scmdbuf, false);
			if (cmUserSelect7.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect7.IDbCommand.Parameters.Add(
					dsDefault.GetDbParameter("UserName", DbType.AnsiString, 255));
			}
			cmUserSelect7.SetParameter(0, rowUser["UserName"]);
			readerUserSelect7 = (System.Data.IDataReader) cmUserSelect7.FetchData();
			RcdFound7 = 0;
			ScanLoadUser();
			return ;
		}

		/// <summary>
		/// Unfiltered scan used for whole-table and paged loads. It has no parameters, so the empty
		/// filter string leaves the query ordered by UserId only.
		/// </summary>
		private void ScanStartUser(int startRow, int maxRows)
		{
			m_WhereString = "";
			scmdbuf = "SELECT " + m_SelectString7 + "  FROM User TM1" + m_WhereString + "  ORDER BY TM1.UserId  FOR FETCH ONLY";
			cmUserSelect7 = connDefault.GetNewCommand(scmdbuf, false);
			readerUserSelect7 = (System.Data.IDataReader) cmUserSelect7.FetchData();
			RcdFound7 = 0;
			ScanLoadUser();
			return ;
		}

		/// <summary>
		/// Advances the shared cursor and loads the new row into rowUser. RcdFound7 is cleared
		/// first, so reaching the end of the data leaves it at 0.
		/// </summary>
		private void ScanNextUser()
		{
			cmUserSelect7.HasMoreRows = readerUserSelect7.Read();
			RcdFound7 = 0;
			ScanLoadUser();
		}

		/// <summary>
		/// Advances without copying any columns. Paging uses this to pass over the first startRow
		/// rows.
		/// </summary>
		private void SkipNextUser()
		{
			cmUserSelect7.HasMoreRows = readerUserSelect7.Read();
			RcdFound7 = 0;
			if (cmUserSelect7.HasMoreRows)
			{
				RcdFound7 = 1;
			}
		}

		/// <summary>
		/// Copies the current cursor row into rowUser, using the column indexes of m_SelectString7,
		/// and sets RcdFound7 to 1. With no current row nothing changes, and RcdFound7 keeps the
		/// value the caller set.
		/// </summary>
		private void ScanLoadUser()
		{
			Vallevan.Data.ReadWriteCommand executor = cmUserSelect7;
			System.Data.IDataReader reader = readerUserSelect7;
			Gx_mode = StatementType.Select;
			if (executor.HasMoreRows)
			{
				RcdFound7 = 1;
				rowUser["UserId"] = dsDefault.Db.GetInt32(reader, 0);
				rowUser["UserCanLogin"] = dsDefault.Db.GetBoolean(reader, 1);
				rowUser["UserName"] = dsDefault.Db.GetString(reader, 2);
				rowUser["UserFullName"] = dsDefault.Db.GetStringNE(reader, 3);
				rowUser["UserComment"] = dsDefault.Db.GetString(reader, 4);
				rowUser["UserCreationDate"] = dsDefault.Db.GetDateTime(reader, 5);
				rowUser["UserEmail"] = dsDefault.Db.GetStringNE(reader, 6);
				rowUser["UserIsApproved"] = dsDefault.Db.GetBoolean(reader, 7);
				rowUser["UserLastActivityDate"] = dsDefault.Db.GetDateTime(reader, 8);
				rowUser["UserLastLockoutDate"] = dsDefault.Db.GetDateTime(reader, 9);
				rowUser["UserLastLoginDate"] = dsDefault.Db.GetDateTime(reader, 10);
				rowUser["UserPasswordQuestion"] = dsDefault.Db.GetStringNE(reader, 11);
				rowUser["UserLastPasswordChangedDate"] = dsDefault.Db.GetDateTime(reader, 12);
				rowUser["UserPassword"] = dsDefault.Db.GetBinary(reader, 13);
				rowUser["UserPasswordAnswer"] = dsDefault.Db.GetBinary(reader, 14);
			}
		}

		/// <summary>
		/// Closes the shared reader. LoadDataUser calls it once loading has finished.
		/// </summary>
		private void ScanEndUser()
		{
			readerUserSelect7.Close();
		}

		/// <summary>
		/// Raises UserUpdating with the current mode after the concurrency check has passed. An
		/// exception from a handler propagates to Update, which rolls back.
		/// </summary>
		private void AfterConfirmUser()
		{
			OnUserUpdating(new UserEventArgs(rowUser, Gx_mode));
		}

		/// <summary>
		/// Records the password as given and then replaces it with EnterpriseLibrary's hash. A new
		/// row is always hashed, and the record lets Update restore the given value on rollback.
		/// </summary>
		private void BeforeInsertUser()
		{
			m__UserPasswordsBeforeHash.Add(new KeyValuePair<UserDataSet.UserRow, byte[]>(rowUser, rowUser.UserPassword));
			rowUser.UserPassword = EnterpriseLibrary.Instance.CreateHash(rowUser.UserPassword);
		}

		/// <summary>
		/// Compares the current password with the stored one captured by ReadRowUser, and only a
		/// different value is hashed. Example: a row whose other columns changed but whose password
		/// still equals the stored hash is written back unchanged.
		/// </summary>
		private void BeforeUpdateUser()
		{
			if (!Vallevan.Utils.BlobUtil.IsEqual( rowUser.UserPassword, m__UserPasswordPrevious )) 
			{
				m__UserPasswordsBeforeHash.Add(new KeyValuePair<UserDataSet.UserRow, byte[]>(rowUser, rowUser.UserPassword));
				rowUser.UserPassword = EnterpriseLibrary.Instance.CreateHash( rowUser.UserPassword );
			}
		}

		private void CreateNewRowUser()
		{
			rowUser = UserSet.User.NewUserRow();
		}

		/// <summary>
		/// Whole-table load. It starts with a fresh, empty row because there is no key to bind.
		/// </summary>
		private void LoadChildUser(int startRow, int maxRows)
		{
			CreateNewRowUser();
			// The data set's EnforceConstraints is captured before BeginLoadData and written back
			// after EndLoadData, so the flag ends as the caller had set it.
			bool __enforceConstraints = UserSet.EnforceConstraints;
			UserSet.User.BeginLoadData();
			ScanStartUser(startRow, maxRows);
			LoadDataUser(startRow, maxRows);
			UserSet.User.EndLoadData();
			UserSet.EnforceConstraints = __enforceConstraints;
		}

		/// <summary>
		/// Skips startRow rows, then adds up to maxRows rows to the table. Example: with 5 rows,
		/// startRow 1 and maxRows 2, the scan loads row 1 and one skip moves to row 2. Rows 2 and 3
		/// are then added, and the loop stops at counter 2 with row 4 loaded into a row that is
		/// never added.
		/// </summary>
		private void LoadDataUser(int startRow, int maxRows)
		{
			while (RcdFound7 != 0 && startRow > 0)
			{
				SkipNextUser();
				startRow--;
			}
			int localRecordCounter = 0;
			if (RcdFound7 != 0)
			{
				// Skipping moved the cursor without copying, so the current row is loaded again
				// before the add loop.
				ScanLoadUser();
				// maxRows -1 never equals the counter, so that loop stops only when the cursor
				// runs out. Each pass adds the filled row, makes a new empty row and loads the
				// next result into it.
				while (RcdFound7 != 0 && localRecordCounter != maxRows)
				{
					localRecordCounter++;
					LoadRowUser();
					CreateNewRowUser();
					ScanNextUser();
				}
			}
			// Inside the loop the last ScanNextUser usually leaves RcdFound7 at 0. Setting it to 1
			// here lets callers such as FillByUserId see that rows were found. When startRow
			// passes every row, nothing is added and it stays 0.
			if (localRecordCounter > 0)
			{
				RcdFound7 = 1;
			}
			ScanEndUser();
		}

		/// <summary>
		/// Binds the key already set on rowUser. Unlike LoadChildUser it makes no new row first, so
		/// the caller's keyed row is the first one filled and added.
		/// </summary>
		private void LoadByUserId(int startRow, int maxRows)
		{
			bool __enforceConstraints = UserSet.EnforceConstraints;
			UserSet.User.BeginLoadData();
			ScanByUserId(startRow, maxRows);
			LoadDataUser(startRow, maxRows);
			UserSet.User.EndLoadData();
			UserSet.EnforceConstraints = __enforceConstraints;
		}

		private void LoadByUserName(int startRow, int maxRows)
		{
			bool __enforceConstraints = UserSet.EnforceConstraints;
			UserSet.User.BeginLoadData();
			ScanByUserName(startRow, maxRows);
			LoadDataUser(startRow, maxRows);
			UserSet.User.EndLoadData();
			UserSet.EnforceConstraints = __enforceConstraints;
		}

		private void LoadByUserEmail(int startRow, int maxRows)
		{
			bool __enforceConstraints = UserSet.EnforceConstraints;
			UserSet.User.BeginLoadData();
			ScanByUserEmail(startRow, maxRows);
			LoadDataUser(startRow, maxRows);
			UserSet.User.EndLoadData();
			UserSet.EnforceConstraints = __enforceConstraints;
		}

		/// <summary>
		/// AddUserRow puts the row into the User table, where it stays Added until the caller's
		/// AcceptChanges.
		/// </summary>
		private void AddRowUser()
		{
			UserSet.User.AddUserRow(this.rowUser);
		}
		#endregion

		#region TableEvents
		/// <summary>
		/// Carries the row and the statement kind to UserUpdating and UserUpdated handlers. Row can
		/// be set, but the adapter keeps working with its own field after the event.
		/// </summary>
		public class UserEventArgs : System.EventArgs
		{
			private System.Data.StatementType m_statementType;
			private UserDataSet.UserRow m_dataRow;

			public UserEventArgs(UserDataSet.UserRow row, System.Data.StatementType statementType)
			{
				this.m_dataRow = row;
				this.m_statementType = statementType;
			}

			public StatementType StatementType
			{
				get
				{
					return this.m_statementType;
				}
			}
			public UserDataSet.UserRow Row
			{
				get
				{
					return this.m_dataRow;
				}
				set
				{
					this.m_dataRow = value;
				}
			}
		}

		public delegate void UserUpdateEventHandler(object sender, UserEventArgs e);
		/// <summary>
		/// Raised after each INSERT, UPDATE or DELETE statement, inside the open transaction, so
		/// the change can still be rolled back later in the batch.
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
		/// Raised after the concurrency check and before hashing and the statement itself.
		/// </summary>
		public event UserUpdateEventHandler UserUpdating;

		private void OnUserUpdating(UserEventArgs e)
		{
			if (UserUpdating != null) 
			{
				UserUpdating(this, e);
			}
		}
		#endregion

		#region Housekeeping
		/// <summary>
		/// Disposes the DataStore that InitializeMembers made, so the next call builds a new one.
		/// </summary>
		protected void Cleanup()
		{
			dsDefault.Dispose();
		}

		/// <summary>
		/// Resets all per-call state. The captured-value fields start as new placeholder objects
		/// until ReadRowUser fills them for a row.
		/// </summary>
		private void Initialize()
		{
			this.resourceManager = Vallevan.Utils.ResourceManager.Instance;
			// Table names for messages come from the Vallevan.Tables resources in this assembly.
			this.resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", System.Reflection.Assembly.GetExecutingAssembly());
			RcdFound7 = 0;
			scmdbuf = "";
			recordCount = 0;
			_Gxremove = false;
			m__UserPasswordPrevious = new byte[]{};
			m__UserCanLoginOriginal = new System.Object();
			m__UserNameOriginal = new System.Object();
			m__UserFullNameOriginal = new System.Object();
			m__UserPasswordOriginal = new System.Object();
			m__UserCommentOriginal = new System.Object();
			m__UserCreationDateOriginal = new System.Object();
			m__UserEmailOriginal = new System.Object();
			m__UserIsApprovedOriginal = new System.Object();
			m__UserLastActivityDateOriginal = new System.Object();
			m__UserLastLockoutDateOriginal = new System.Object();
			m__UserLastLoginDateOriginal = new System.Object();
			m__UserPasswordQuestionOriginal = new System.Object();
			m__UserPasswordAnswerOriginal = new System.Object();
			m__UserLastPasswordChangedDateOriginal = new System.Object();
			_Condition = false;
			IsModified = 0;
			m_WhereString = "";
			// The transaction is taken from the thread's named data slot when none is set, or when
			// the current one came from that slot last time. A transaction the caller assigned
			// directly is kept. Example: setting Transaction to t before Fill keeps t. Leaving it
			// null picks up whatever the thread slot holds, which may itself be null.
			if (Transaction == null || Transaction == m_SlotTransaction) 
			{
				Transaction = m_SlotTransaction = (IDbTransaction)Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
			}
		}

		/// <summary>
		/// Thrown by Fill(UserDataSet, int) when no row has the requested UserId. The protected
		/// constructor supports serialization.
		/// </summary>
		[Serializable()]
		public class UserNotFoundException: Vallevan.DataNotFoundException
		{
			public UserNotFoundException() : base()
			{
			}

			public UserNotFoundException(string message) : base(message)
			{
			}

			public UserNotFoundException(string message, System.Exception inner) : base(message, inner)
			{
			}

			protected UserNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}
		}

		/// <summary>
		/// Thrown when another row already has the same UserName during an insert or update.
		/// </summary>
		[Serializable()]
		public class IUserNameIndexAlreadyExistsException: Vallevan.IndexAlreadyExistsException
		{
			public IUserNameIndexAlreadyExistsException() : base()
			{
			}

			public IUserNameIndexAlreadyExistsException(string message) : base(message)
			{
			}

			public IUserNameIndexAlreadyExistsException(string message, System.Exception inner) : base(message, inner)
			{
			}

			protected IUserNameIndexAlreadyExistsException(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}
		}

		/// <summary>
		/// Thrown by the concurrency check when the stored row is locked.
		/// </summary>
		[Serializable()]
		public class UserDataLockedException: Vallevan.DataLockedException
		{
			public UserDataLockedException() : base()
			{
			}

			public UserDataLockedException(string message) : base(message)
			{
			}

			public UserDataLockedException(string message, System.Exception inner) : base(message, inner)
			{
			}

			protected UserDataLockedException(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}
		}

		/// <summary>
		/// Thrown when the stored row is gone or any compared column differs from the captured
		/// values.
		/// </summary>
		[Serializable()]
		public class UserDataChangedException: Vallevan.DataChangedException
		{
			public UserDataChangedException() : base()
			{
			}

			public UserDataChangedException(string message) : base(message)
			{
			}

			public UserDataChangedException(string message, System.Exception inner) : base(message, inner)
			{
			}

			protected UserDataChangedException(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}
		}

		/// <summary>
		/// Thrown when a delete fails because RoleUser rows still refer to the user.
		/// </summary>
		[Serializable()]
		public class RoleUserInvalidDeleteException: Vallevan.InvalidDeleteException
		{
			public RoleUserInvalidDeleteException() : base()
			{
			}

			public RoleUserInvalidDeleteException(string message) : base(message)
			{
			}

			public RoleUserInvalidDeleteException(string message, System.Exception inner) : base(message, inner)
			{
			}

			protected RoleUserInvalidDeleteException(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}
		}
		#endregion
	}
}
