/*
 * Loads and saves rows of the RoleUser link table, each a pair of RoleId and UserId, between an
 * Oracle database and a typed RoleUsersDataSet, joining each loaded row with UserName and
 * UserFullName from the "User" table. Each Fill method first asks the library cache. On a miss it
 * builds a fresh DataStore through InitializeMembers, opens a connection bound to the current
 * transaction, runs one Scan method that builds the SQL with optional rownum paging, and copies
 * rows through ScanLoadRoleuser and LoadDataRoleuser. It then accepts the changes, stores the
 * result in the cache and disposes the store in Cleanup. Update walks the changed rows inside a
 * transaction and routes each to an insert, update or delete path with lock and reference checks,
 * firing the Updating and Updated events. The working row, the open cursor and the found flag live
 * in instance fields, so one instance serves one call at a time.
 */
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle {
	using System;
	using System.Collections;
	using System.Data;
	using System.Data.Common;
	using System.Data.SqlTypes;
	using System.Globalization;
	using System.Text;
	using System.Runtime.CompilerServices;
	using System.Resources;
	using System.Security.Cryptography;
	using System.Reflection;
	using System.Threading;
	using Vallevan;
	using DataSets = Vallevan.EnterpriseLibrary.Security.Database.DataSets;
	using DataAdapters = Vallevan.EnterpriseLibrary.Security.Database.DataAdapters;
	using Vallevan.Utils;
	
	/// <summary>
	/// Every public entry point builds its own DataStore and disposes it before returning, so an
	/// instance holds no open connection between calls; only Transaction and the fill parameters
	/// persist across calls.
	/// </summary>
	public class RoleUsersDataAdapter: IDataAdapter, DataSets.IRoleUsersDataAdapter
	{
		/// <summary>
		/// Target data set of the current call; the Fill and Update paths replace it with the
		/// caller's set.
		/// </summary>
		private DataSets.RoleUsersDataSet RoleUsersSet;
		/// <summary>
		/// Transaction handed to GetReadWriteConnection; Initialize may replace it with the one
		/// stored in the thread's named data slot.
		/// </summary>
		private IDbTransaction daCurrentTransaction;
		/// <summary>
		/// Last transaction taken from the thread slot, kept so Initialize can tell a slot
		/// transaction apart from one set explicitly by the caller.
		/// </summary>
		private IDbTransaction m_SlotTransaction;
		/// <summary>
		/// Row being worked on: it carries the key values for the scan parameters, receives each
		/// fetched record before being added, and in Update holds the row being written.
		/// </summary>
		private DataSets.RoleUsersDataSet.RoleUserRow rowRoleUser = null;
		/// <summary>
		/// Built lazily by GetFillParameters; Fill(RoleUsersDataSet) reads RoleId at index 0 and
		/// UserId at index 1 when a value has been set.
		/// </summary>
		DbParameter[] fillDataParameters;
		/// <summary>
		/// Found flag: 1 when the last scan or key lookup produced a row, 0 otherwise;
		/// FillByRoleIdUserId reads it to decide whether to cache and what to return.
		/// </summary>
		private short RcdFound6;
		private short IsModified;
		private int recordCount;
		private string scmdbuf;
		private string m_WhereString;
		private bool _Gxremove;
		private Vallevan.Data.DataStore dsDefault;
		private System.Resources.ResourceManager resourceManager;
		private System.Resources.ResourceManager resourceManagerTables;
		private Vallevan.Data.ReadWriteConnection connDefault;
		private Vallevan.Data.ReadWriteCommand cmRoleUserSelect1;
		private System.Data.IDataReader RoleUserSelect1;
		private Vallevan.Data.ReadWriteCommand cmRoleUserSelect2;
		private System.Data.IDataReader RoleUserSelect2;
		private Vallevan.Data.ReadWriteCommand cmRoleUserSelect3;
		private System.Data.IDataReader RoleUserSelect3;
		private Vallevan.Data.ReadWriteCommand cmRoleUserSelect6;
		private System.Data.IDataReader RoleUserSelect6;
		/// <summary>
		/// Current statement mode; CheckOptimisticConcurrencyRoleuser skips its lock query when
		/// this is Insert, and the Updating event reports it.
		/// </summary>
		private StatementType Gx_mode;
		/// <summary>
		/// Holds Gx_mode while a step temporarily switches the mode, so the previous mode can be
		/// restored afterwards.
		/// </summary>
		private StatementType sMode6;
		/// <summary>
		/// Column list shared by every scan; ScanLoadRoleuser reads positions 0 to 3 in this order,
		/// so any change here must be matched there. The FIRST_ROWS(10) hint asks the Oracle
		/// optimizer to favour returning the first rows quickly.
		/// </summary>
		private readonly string m_SelectString6 = "/*+ FIRST_ROWS(10) */ T2.UserName, T2.UserFullName, TM1.RoleId, TM1.UserId";




		/// <summary>
		/// Called at the start of each public operation, and paired with Cleanup, which disposes
		/// the DataStore created here.
		/// </summary>
		private void InitializeMembers()
		{
			RoleUsersSet = new DataSets.RoleUsersDataSet();
			// Initialize runs before any connection is taken, so Transaction is already resolved
			// from the thread slot when callers pass daCurrentTransaction to
			// GetReadWriteConnection.
			Initialize();
			// The provider name, the configured connection string and the transaction slot name
			// tie the store to the same thread slot that Initialize reads.
			dsDefault = new Vallevan.Data.DataStore(new Vallevan.Data.OracleHandler(),"System.Data.OracleClient",Configuration.ConnectionString, Vallevan.Data.VallevanTransaction.TransactionSlotName);

		}


		//IDataAdapter//
		///<summary>
		///Gets the transaction
		///</summary>
		public IDbTransaction Transaction
		{
			get { return daCurrentTransaction; }
			set { daCurrentTransaction = value; }
		}
		
		///<summary>
		///Gets or sets a value determining how Fill treats missing source tables
		///</summary>
		public MissingMappingAction MissingMappingAction
		{
			// The setter ignores its value; the adapter always reports Passthrough.
			get { return MissingMappingAction.Passthrough; }
			set {}
		}

		///<summary>
		///Gets or sets a value determining how Fill treats missing source table schemas
		///</summary>
		public MissingSchemaAction MissingSchemaAction
		{
			// The setter ignores its value; the adapter always reports Ignore.
			get { return MissingSchemaAction.Ignore; }
			set {}
		}

		///<summary>
		///Returns a collection indicating the mapping between a source table and a DataTable
		///</summary>
		public ITableMappingCollection TableMappings
		{
			get 
			{
 				// A new empty collection is returned on each call, so mappings added to it are not
 				// kept.
 				System.Data.Common.DataTableMappingCollection Result = new System.Data.Common.DataTableMappingCollection();
				return Result;
			}
		}
		
		///<summary>
		/// Returns one or more DataTable objects based on the specified Data.SchemaType parameter
		///</summary>
		public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
		{
			// Copy list of tables to an IList, we must support more than one dataset for rows//
			DataTable[] Result = new DataTable[dataSet.Tables.Count];
			// Returns the tables already in the data set without querying the database; schemaType
			// is not used.
			dataSet.Tables.CopyTo(Result, 0);
			return Result;
		}
		///<summary>
		///Fills a Data.DataTable with values from a data source using the supplied Data.IDataRecord
		///</summary>
		public virtual int Fill(DataSets.RoleUsersDataSet dataSet, System.Data.IDataRecord dataRecord) 
		{
			// Columns are read by name; a DBNull or non-numeric value makes Convert.ToInt32 throw
			// before any query runs.
			return Fill(dataSet, System.Convert.ToInt32(dataRecord["RoleId"]), System.Convert.ToInt32(dataRecord["UserId"]));
		}
		///<summary>
		/// Fills a Data.DataTable with values from a data source using the supplied Data.DataRow
		///</summary>
		public virtual int Fill(DataSets.RoleUsersDataSet dataSet, System.Data.DataRow dataRecord) 
		{
			// Same key extraction as the IDataRecord overload, here from a DataRow.
			return Fill(dataSet, System.Convert.ToInt32(dataRecord["RoleId"]), System.Convert.ToInt32(dataRecord["UserId"]));
		}

	///<summary>
	/// Fills a Data.DataTable with values from a data source
	///</summary>
	public virtual int Fill(DataSets.RoleUsersDataSet dataSet, int roleId, int userId)
	{
		// FillByRoleIdUserId returns false only when the database had no matching row. The message
		// is the "inex" resource text formatted with the table name from the table resources.
		if (!FillByRoleIdUserId(dataSet, roleId, userId))
		{
			throw new RoleUserNotFoundException(String.Format(CultureInfo.InvariantCulture, resourceManager.GetString("inex"), resourceManagerTables.GetString("RoleUser")));
		}
		// Success is always reported as 0, not as a row count.
		return 0;
	}
		/// <summary>
		/// Fills a DataSets.RoleUsersDataSet with values from the database
		/// </summary>
		public virtual int Fill(DataSets.RoleUsersDataSet dataSet)
		{
			// When GetFillParameters has been called and a value set, the fill is driven by the
			// two parameter values: RoleId at index 0 and UserId at index 1. Both must hold text
			// that parses as an int, and a missing row throws RoleUserNotFoundException.
			if (fillDataParameters != null && fillDataParameters[0].Value != null)
			{
			    // The return value of the keyed Fill is discarded, and a missing row surfaces as
			    // its exception.
			    Fill(dataSet, int.Parse(fillDataParameters[0].Value.ToString()), int.Parse(fillDataParameters[1].Value.ToString()));
			}
			else if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "Fill", Caching.FillMethod.Fill, new string [] {}, new Object[] {}))
			{
				try
				{


					// The full load below runs only when the cache reports no stored result for
					// the unparameterised "Fill" key.
					InitializeMembers();
					this.connDefault = this.dsDefault.GetReadWriteConnection(daCurrentTransaction);
					// Rows are written straight into the caller's data set, not into a copy.
					RoleUsersSet = dataSet;
			
					// startRow 0 with maxRows -1 takes the unpaged branch of ScanStartRoleuser and
					// loads every row.
					LoadChildRoleuser(0, -1);

					// Accepting changes marks the loaded rows Unchanged, so a later Update does
					// not treat them as new inserts.
					dataSet.AcceptChanges();
					// Cached under the same key that Retrieve checked, so the next call with an
					// empty cache key is served from the cache.
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "Fill", Caching.FillMethod.Fill, new string [] {}, new Object[] {}, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}
		/// <summary>
		/// Fills a DataSets.RoleUsersDataSet with values from the database
		/// </summary>
		public virtual bool FillByRoleIdUserId(DataSets.RoleUsersDataSet dataSet, int roleId, int userId)
		{
			// Cache key is the method name plus the two key values, so each (roleId, userId) pair
			// is cached separately.
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillByRoleIdUserId", Caching.FillMethod.FillByPrimaryKey, new string [] {"RoleId", "UserId"}, new Object[] {roleId, userId}))
			{
				// InitializeMembers runs outside the try, yet Cleanup in the finally disposes the
				// store it created, since the try follows immediately.
				InitializeMembers();
				this.connDefault = this.dsDefault.GetReadWriteConnection(daCurrentTransaction);
				RoleUsersSet = dataSet;
				// This detached row only carries the two key values into ScanByRoleIdUserId's
				// parameters; if a record is found, ScanLoadRoleuser overwrites it and it becomes
				// the loaded row.
				rowRoleUser = RoleUsersSet.RoleUser.NewRoleUserRow();
				rowRoleUser.RoleId = roleId;
				rowRoleUser.UserId = userId;
				try
				{
					// maxRows -1 selects the unpaged query; the key filter yields at most one row
					// when RoleId and UserId together are unique.
					LoadByRoleIdUserId(0, -1);

					dataSet.AcceptChanges();
					// A miss is not cached, so asking again for an absent pair always queries the
					// database.
					if (RcdFound6 != 0)
						EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillByRoleIdUserId", Caching.FillMethod.FillByPrimaryKey, new string [] {"RoleId", "UserId"}, new Object[] {roleId, userId}, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			    // On a cache hit this point is never reached, so the method returns true; only a
			    // found row is cached.
			    if (RcdFound6 == 0) return false;
			}
		return true;
		}/// <summary>
		/// Fills a DataSets.RoleUsersDataSet with the rows of the given role
		/// </summary>
		public virtual int FillByRoleId(DataSets.RoleUsersDataSet dataSet, int roleId)
		{
			// Cache key holds only roleId, so each role's full list is cached separately from its
			// pages.
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillByRoleId", Caching.FillMethod.FillByForeignKey, new string [] {"RoleId"}, new Object[] {roleId}))
			{
				InitializeMembers();
				this.connDefault = this.dsDefault.GetReadWriteConnection(daCurrentTransaction);
				RoleUsersSet = dataSet;
				// The key-carrying row is reused: its RoleId feeds the query parameter and it then
				// receives the first fetched record.
				rowRoleUser = RoleUsersSet.RoleUser.NewRoleUserRow();
				rowRoleUser.RoleId = roleId;
				
				try
				{
					// Unpaged load of every link row for the role, ordered by RoleId then UserId.
					LoadByRoleId(0, -1);

					dataSet.AcceptChanges();
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillByRoleId", Caching.FillMethod.FillByForeignKey, new string [] {"RoleId"}, new Object[] {roleId}, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
	return 0;
}
		/// <summary>
		/// Fills a DataSets.RoleUsersDataSet with a page of the rows of the given role
		/// </summary>
		public virtual int FillPageByRoleId(DataSets.RoleUsersDataSet dataSet, int roleId, int startRow, int maxRows)
		{
			// Page bounds are part of the cache key, so each (roleId, startRow, maxRows) page is
			// cached separately.
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPageByRoleId", Caching.FillMethod.FillPageByForeignKey, new string [] {"RoleId"}, new Object[] {roleId}, startRow, maxRows))
			{
				InitializeMembers();
				this.connDefault = this.dsDefault.GetReadWriteConnection(daCurrentTransaction);
				RoleUsersSet = dataSet;
				rowRoleUser = RoleUsersSet.RoleUser.NewRoleUserRow();
				rowRoleUser.RoleId = roleId;
				
				try
				{
					// Example: startRow 20 and maxRows 10 build a query keeping rownum 1 to 30 of
					// the ordered rows and then rnum above 20, which yields rows 21 to 30.
					LoadByRoleId(startRow, maxRows);

					dataSet.AcceptChanges();
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPageByRoleId", Caching.FillMethod.FillPageByForeignKey, new string [] {"RoleId"}, new Object[] {roleId}, startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

		/// <summary>
		/// gets record count
		/// </summary>
		public virtual int GetRecordCountByRoleId(int roleId)
		{
			try
			{
				InitializeMembers();
				// The count is always read from the database; the cache is not consulted.
				return GetInternalRecordCountByRoleId(roleId);
			}
			finally
			{
				Cleanup();
			}
		}

		private int GetInternalRecordCountByRoleId(int roleId)
		{
			this.connDefault = this.dsDefault.GetReadWriteConnection(daCurrentTransaction);
			// Counts link rows for the role without the join to "User", so rows whose user is
			// missing still count, unlike the Fill methods, which use an inner join.
			cmRoleUserSelect1 = (Vallevan.Data.ReadWriteCommand) this.connDefault.GetCommand(@"SELECT COUNT(*) FROM RoleUser WHERE RoleId = :RoleId ", false);
			// A command that already has parameters is left as it is, so its parameter is not
			// added a second time.
			if  (cmRoleUserSelect1.IDbCommand.Parameters.Count == 0)
			{
				cmRoleUserSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId",System.Data.DbType.Int32));
			}
			cmRoleUserSelect1.SetParameter(0, roleId);
			RoleUserSelect1=cmRoleUserSelect1.FetchData();
			// A NULL count is read as 0.
			recordCount = RoleUserSelect1.IsDBNull(0) ? 0 : RoleUserSelect1.GetInt32(0);
			RoleUserSelect1.Close();

			return recordCount;
		}
		/// <summary>
		/// Fills a DataSets.RoleUsersDataSet with the rows of the given user
		/// </summary>
		public virtual int FillByUserId(DataSets.RoleUsersDataSet dataSet, int userId)
		{
			// Cache key holds only userId; the full list for each user is cached separately from
			// its pages.
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillByUserId", Caching.FillMethod.FillByForeignKey, new string [] {"UserId"}, new Object[] {userId}))
			{
				InitializeMembers();
				this.connDefault = this.dsDefault.GetReadWriteConnection(daCurrentTransaction);
				RoleUsersSet = dataSet;
				rowRoleUser = RoleUsersSet.RoleUser.NewRoleUserRow();
				rowRoleUser.UserId = userId;
				
				try
				{
					LoadByUserId(0, -1);

					dataSet.AcceptChanges();
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillByUserId", Caching.FillMethod.FillByForeignKey, new string [] {"UserId"}, new Object[] {userId}, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
	return 0;
}
		/// <summary>
		/// Fills a DataSets.RoleUsersDataSet with a page of the rows of the given user
		/// </summary>
		public virtual int FillPageByUserId(DataSets.RoleUsersDataSet dataSet, int userId, int startRow, int maxRows)
		{
			// Same paging scheme as FillPageByRoleId, filtered on UserId instead.
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPageByUserId", Caching.FillMethod.FillPageByForeignKey, new string [] {"UserId"}, new Object[] {userId}, startRow, maxRows))
			{
				InitializeMembers();
				this.connDefault = this.dsDefault.GetReadWriteConnection(daCurrentTransaction);
				RoleUsersSet = dataSet;
				rowRoleUser = RoleUsersSet.RoleUser.NewRoleUserRow();
				rowRoleUser.UserId = userId;
				
				try
				{
					LoadByUserId(startRow, maxRows);

					dataSet.AcceptChanges();
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPageByUserId", Caching.FillMethod.FillPageByForeignKey, new string [] {"UserId"}, new Object[] {userId}, startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

		/// <summary>
		/// gets record count
		/// </summary>
		public virtual int GetRecordCountByUserId(int userId)
		{
			try
			{
				InitializeMembers();
				return GetInternalRecordCountByUserId(userId);
			}
			finally
			{
				Cleanup();
			}
		}

		private int GetInternalRecordCountByUserId(int userId)
		{
			this.connDefault = this.dsDefault.GetReadWriteConnection(daCurrentTransaction);
			// Same counting scheme as the role count, filtered on UserId.
			cmRoleUserSelect2 = (Vallevan.Data.ReadWriteCommand) this.connDefault.GetCommand(@"SELECT COUNT(*) FROM RoleUser WHERE UserId = :UserId ", false);
			if  (cmRoleUserSelect2.IDbCommand.Parameters.Count == 0)
			{
				cmRoleUserSelect2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserId",System.Data.DbType.Int32));
			}
			cmRoleUserSelect2.SetParameter(0, userId);
			RoleUserSelect2=cmRoleUserSelect2.FetchData();
			recordCount = RoleUserSelect2.IsDBNull(0) ? 0 : RoleUserSelect2.GetInt32(0);
			RoleUserSelect2.Close();

			return recordCount;
		}
		/// <summary>
		/// Fills a data set with values from the database
		/// </summary>
		public virtual int Fill(DataSet dataSet)
		{
			// A typed set is filled in place; any other DataSet is filled through a temporary
			// typed set.
			RoleUsersSet =  dataSet as DataSets.RoleUsersDataSet;
			if (RoleUsersSet != null)
			{
				return Fill(RoleUsersSet);
			}
			else 
			{
				// The field is set to a new typed set, and the typed Fill then points it at the
				// same object again.
				RoleUsersSet = new DataSets.RoleUsersDataSet();
				Fill(RoleUsersSet);
				// Merge copies the typed RoleUser table and its rows into the caller's untyped
				// set.
				dataSet.Merge(RoleUsersSet);
			}
			return 0;

		}

		/// <summary>
		/// Fills a DataSets.RoleUsersDataSet with a page of rows from the database
		/// </summary>
		public virtual int FillPage(DataSets.RoleUsersDataSet dataSet, int startRow, int maxRows)
		{
			// Paging over the whole table; the page bounds form part of the cache key.
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPage", Caching.FillMethod.FillPage, new string [] {}, new Object[] {}, startRow, maxRows))
			{
				InitializeMembers();
				this.connDefault = this.dsDefault.GetReadWriteConnection(daCurrentTransaction);
				RoleUsersSet = dataSet;
				
				try
				{
					LoadChildRoleuser(startRow, maxRows);

					dataSet.AcceptChanges();
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPage", Caching.FillMethod.FillPage, new string [] {}, new Object[] {}, startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

		/// <summary>
		/// gets record count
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
			this.connDefault = this.dsDefault.GetReadWriteConnection(daCurrentTransaction);
			// Counts every row of RoleUser, without the join used by the Fill methods.
			cmRoleUserSelect3 = (Vallevan.Data.ReadWriteCommand) this.connDefault.GetCommand(@"SELECT COUNT(*) FROM RoleUser ", false);
			RoleUserSelect3=cmRoleUserSelect3.FetchData();
			recordCount = RoleUserSelect3.IsDBNull(0) ? 0 : RoleUserSelect3.GetInt32(0);
			RoleUserSelect3.Close();

			return recordCount;
		}

		/// <summary>
		/// Get parameters when the dataadapter is configured using FillStoredProcedure
		/// </summary>
		public virtual IDataParameter[] GetFillParameters()
		{
			// The array is built once and the same instance is returned afterwards, so values a
			// caller sets on it are what Fill(RoleUsersDataSet) later reads.
			if (fillDataParameters == null)
			{
			    // Parameters come from the System.Data.OracleClient provider factory; the call
			    // throws if that provider is not registered.
			    DbProviderFactory factory = DbProviderFactories.GetFactory("System.Data.OracleClient");
			    DbParameter parameter;
			    fillDataParameters = new DbParameter[2];
			    /* Parameter index: 0 */
			    parameter = factory.CreateParameter();
			    parameter.ParameterName = "RoleId";
			    parameter.DbType = DbType.Int32;
			    fillDataParameters[0] = parameter;
			    /* Parameter index: 1 */
			    parameter = factory.CreateParameter();
			    parameter.ParameterName = "UserId";
			    parameter.DbType = DbType.Int32;
			    fillDataParameters[1] = parameter;
			}
			// Both values start out null, so Fill(RoleUsersDataSet) takes its full-table path
			// until the caller sets RoleId.
			return fillDataParameters;
		}

        /// <summary>
        /// Updates the database with the values from the supplied data set
        /// </summary>
        public virtual int Update(DataSet dataSet)
        {
            // Initialization and the connection come first so that Cleanup in the finally has a
            // store to dispose.
            InitializeMembers();
            RoleUsersSet = dataSet as DataSets.RoleUsersDataSet;

            this.connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
            if (RoleUsersSet != null)
            {
                try
                {

                    // All row writes and the checks that go with them run inside this one
                    // transaction; any exception rolls all of them back.
                    this.connDefault.BeginTransaction();
                    // Rows are visited in table order, and each one takes the insert, delete or
                    // update path according to its state.
                    foreach (DataSets.RoleUsersDataSet.RoleUserRow row in RoleUsersSet.RoleUser.Rows)
                    {
                        rowRoleUser = row;
                        // Unchanged rows are skipped and produce no events.
                        if (Vallevan.Data.Helpers.IsRowChanged(rowRoleUser))
                        {
                            // ReadRowRoleuser sets the mode and the delete flag, and for a deleted
                            // row swaps in a copy holding its original values.
                            ReadRowRoleuser();
                            // Added rows are inserted; other changed rows go to Delete when they
                            // were deleted and to UpdateRoleuser otherwise.
                            if (rowRoleUser.RowState == DataRowState.Added)
                            {
                                InsertRoleuser();
                            }
							else
							{
								if (_Gxremove)
								{
									Delete();
								}
								else
								{
									UpdateRoleuser();
								}
							}
						}
					}

					// The cache is refreshed and changes accepted only after Commit, so a failed
					// Commit leaves the pending changes in the data set.
					this.connDefault.Commit();
					// Cached query results are updated from the saved data set once the commit has
					// succeeded.
					EnterpriseLibrary.Instance.GetCache().Update( RoleUsersSet, (long)Configuration.Cache.PrettyOften);
					
					dataSet.AcceptChanges();
				}
				catch (System.Exception)
				{
					// The rollback comes before the rethrow, so the caller gets the original
					// exception after the database changes are undone.
					this.connDefault.Rollback();
					throw;
				}
				finally
				{
					Cleanup();
				}					
				
			}
			
			else
			{
				// Reached when the argument is not a RoleUsersDataSet, including when it is null;
				// the message comes from the "nulldset" resource.
				throw new ArgumentException(this.resourceManager.GetString("nulldset"));
			}
			return 0;
		}

		/// <summary>
		/// Loads the row for Roleuser level
		/// </summary>
		private void LoadRowRoleuser()
		{
			AddRowRoleuser();
		}
		/// <summary>
		/// Reads current row Roleuser
		/// </summary>
		private void ReadRowRoleuser()
		{
			// The mode is derived from the row state and later steers the concurrency check and
			// the Updating event.
			Gx_mode = Utils.Mode.FromRowState(rowRoleUser.RowState);

			_Gxremove = (rowRoleUser.RowState == DataRowState.Deleted);

            if (_Gxremove)
            {
                // A Deleted row's current values cannot be read in ADO.NET, so a copy built from
                // its original version supplies RoleId and UserId to the delete.
                rowRoleUser = (DataSets.RoleUsersDataSet.RoleUserRow)Vallevan.Utils.DataSetUtil.CloneOriginalDataRow(rowRoleUser);
            }
		}

		/// <summary>
		/// Loads Roleuser dependents
		/// </summary>
		private void LoadRoleuser()
		{
			System.Data.IDataReader resultSet;
			// "User" is quoted because USER is a reserved word in Oracle.
			Vallevan.Data.ReadWriteCommand cmRoleUserSelect4 = (Vallevan.Data.ReadWriteCommand) this.connDefault.GetCommand(@"SELECT UserName, UserFullName FROM ""User"" WHERE UserId = :UserId ", false);
			if  (cmRoleUserSelect4.IDbCommand.Parameters.Count == 0)
			{
				cmRoleUserSelect4.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserId",System.Data.DbType.Int32));
			}
			// Takes UserId from the current row, so rowRoleUser must be set before this runs.
			cmRoleUserSelect4.SetParameter(0, rowRoleUser["UserId"]);
			resultSet = cmRoleUserSelect4.FetchData();
			/* Load Rule. */
			if (cmRoleUserSelect4.HasMoreRows)
			{
				// When the user is missing, UserName and UserFullName are left as they were and
				// nothing is thrown, unlike CheckExtendedTableRoleuser.
				rowRoleUser["UserName"] = this.dsDefault.Db.GetString(resultSet, 0);
				rowRoleUser["UserFullName"] = this.dsDefault.Db.GetStringNE(resultSet, 1);
			}
			resultSet.Close();
		}

		private void CheckExtendedTableRoleuser()
		{
			System.Data.IDataReader resultSet;
			// Same lookup as LoadRoleuser, but a missing user is treated as an error.
			Vallevan.Data.ReadWriteCommand cmRoleUserSelect5 = (Vallevan.Data.ReadWriteCommand) this.connDefault.GetCommand(@"SELECT UserName, UserFullName FROM ""User"" WHERE UserId = :UserId ", false);
			if  (cmRoleUserSelect5.IDbCommand.Parameters.Count == 0)
			{
				cmRoleUserSelect5.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserId",System.Data.DbType.Int32));
			}
			cmRoleUserSelect5.SetParameter(0, rowRoleUser["UserId"]);
			resultSet = cmRoleUserSelect5.FetchData();
			// Throws UserForeignKeyNotFoundException before anything is written when UserId points
			// at no user; the reader is closed first.
			if (!cmRoleUserSelect5.HasMoreRows)
			{
				resultSet.Close();
				throw new UserForeignKeyNotFoundException(String.Format(CultureInfo.InvariantCulture, resourceManager.GetString("inex"), resourceManagerTables.GetString("User")));
			}
			rowRoleUser["UserName"] = this.dsDefault.Db.GetString(resultSet, 0);
			rowRoleUser["UserFullName"] = this.dsDefault.Db.GetStringNE(resultSet, 1);
			resultSet.Close();
		}

		/// <summary>
		/// Checks if the values infligth for the row level and extended tables comply with referential integrity
		/// </summary>
		private void CheckIntegrityErrorsRoleuser()
		{
			System.Data.IDataReader resultSet;
			// Runs only after an insert reports a foreign-key error, to find out which reference
			// failed.
			Vallevan.Data.ReadWriteCommand cmRoleSelect = (Vallevan.Data.ReadWriteCommand) this.connDefault.GetCommand(@"SELECT RoleId FROM Role WHERE RoleId = :RoleId ", false);
			if  (cmRoleSelect.IDbCommand.Parameters.Count == 0)
			{
				cmRoleSelect.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId",System.Data.DbType.Int32));
			}
			cmRoleSelect.SetParameter(0, rowRoleUser["RoleId"]);
			resultSet = cmRoleSelect.FetchData();
			// A missing role produces the role-specific exception.
			if (!cmRoleSelect.HasMoreRows)
			{
				resultSet.Close();
				throw new RoleForeignKeyNotFoundException(String.Format(CultureInfo.InvariantCulture, resourceManager.GetString("inex"), resourceManagerTables.GetString("Role")));
			}
			resultSet.Close();
			// If the role exists, the failed reference is reported with the general exception;
			// unqualified, the name refers to the nested ForeignKeyNotFoundException declared in
			// this class.
			throw new ForeignKeyNotFoundException(resourceManager.GetString("refinterror"));
		}

		/// <summary>
		///  Retrieves a row by the searched primary key
		/// </summary>
		private void GetByPrimaryKey()
		{
			System.Data.IDataReader resultSet;
			// Looks up the exact key pair and sets RcdFound6 to 1 or 0 depending on whether it
			// exists.
			Vallevan.Data.ReadWriteCommand cmRoleUserSelect7 = (Vallevan.Data.ReadWriteCommand) this.connDefault.GetCommand(@"SELECT RoleId, UserId FROM RoleUser WHERE RoleId = :RoleId AND UserId = :UserId ", false);
			if  (cmRoleUserSelect7.IDbCommand.Parameters.Count == 0)
			{
				cmRoleUserSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId",System.Data.DbType.Int32));
				cmRoleUserSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserId",System.Data.DbType.Int32));
			}
			cmRoleUserSelect7.SetParameter(0, rowRoleUser["RoleId"]);
			cmRoleUserSelect7.SetParameter(1, rowRoleUser["UserId"]);
			resultSet = cmRoleUserSelect7.FetchData();
			// On a hit, the key values are copied back from the database and the user names are
			// loaded.
			if (cmRoleUserSelect7.HasMoreRows)
			{
				RcdFound6 = 1;
				rowRoleUser["RoleId"] = this.dsDefault.Db.GetInt32(resultSet, 0);
				rowRoleUser["UserId"] = this.dsDefault.Db.GetInt32(resultSet, 1);
				// The mode is switched to Select only while LoadRoleuser runs and is then
				// restored.
				sMode6 = Gx_mode;
				Gx_mode = StatementType.Select;
				LoadRoleuser();
				Gx_mode = sMode6;
			}
			else
			{
				RcdFound6 = 0;
			}
			resultSet.Close();
		}

		
		/// <summary>
		/// Check if row has been locked using optimistic concurrency control
		/// </summary>
		private void CheckOptimisticConcurrencyRoleuser()
		{
			// New rows have no database row to lock, so the check runs only for the other modes.
			if(Gx_mode != StatementType.Insert)
			{
				System.Data.IDataReader resultSet;
				// FOR UPDATE ... NOWAIT locks the row in the current transaction and fails at
				// once, instead of waiting, if another session holds a lock on it.
				Vallevan.Data.ReadWriteCommand cmRoleUserSelect8 = (Vallevan.Data.ReadWriteCommand) this.connDefault.GetCommand(@"SELECT RoleId, UserId FROM RoleUser WHERE RoleId = :RoleId AND UserId = :UserId  FOR UPDATE OF RoleId NOWAIT", false);
				if  (cmRoleUserSelect8.IDbCommand.Parameters.Count == 0)
				{
					cmRoleUserSelect8.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId",System.Data.DbType.Int32));
					cmRoleUserSelect8.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserId",System.Data.DbType.Int32));
				}
				cmRoleUserSelect8.SetParameter(0, rowRoleUser["RoleId"]);
				cmRoleUserSelect8.SetParameter(1, rowRoleUser["UserId"]);

				resultSet = cmRoleUserSelect8.FetchData();
				// A row held by another session gives RoleUserDataLockedException, which is tested
				// before the missing-row case.
				if (cmRoleUserSelect8.Locked)
				{
					resultSet.Close();
					throw new RoleUserDataLockedException(String.Format(CultureInfo.InvariantCulture, resourceManager.GetString("lock"), resourceManagerTables.GetString("RoleUser")));
					
				}
				// No row for the key means it was deleted or rekeyed since it was loaded, which is
				// reported as RoleUserDataChangedException.
				if (!cmRoleUserSelect8.HasMoreRows)
				{
					resultSet.Close();
					throw new RoleUserDataChangedException(String.Format(CultureInfo.InvariantCulture, resourceManager.GetString("waschg"), resourceManagerTables.GetString("RoleUser")));
				}
				resultSet.Close();
			}

		}

		/// <summary>
		/// Insert record for Roleuser.
		/// </summary>
		private void InsertRoleuser()
		{
			// The order matters: the lock check (skipped for Insert), then the user check, which
			// also fills the user names, then the Updating event. Handlers therefore see a row
			// whose user names are already loaded.
			CheckOptimisticConcurrencyRoleuser();
			CheckExtendedTableRoleuser();
			AfterConfirmRoleuser();
			Vallevan.Data.ReadWriteCommand cmRoleUserInsert9 = (Vallevan.Data.ReadWriteCommand) this.connDefault.GetCommand(@"INSERT INTO RoleUser (RoleId, UserId) VALUES (:RoleId, :UserId)", false);
			if  (cmRoleUserInsert9.IDbCommand.Parameters.Count == 0)
			{
				cmRoleUserInsert9.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId",System.Data.DbType.Int32));
				cmRoleUserInsert9.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserId",System.Data.DbType.Int32));
			}

			// With these bits set, a duplicate key or a reference failure is read afterwards from
			// the DupKey and ForeignKeyError flags.
			cmRoleUserInsert9.ErrorMask |= Vallevan.Data.ErrorMask.DuplicateKey;
						
			cmRoleUserInsert9.ErrorMask |= Vallevan.Data.ErrorMask.IntegrityError;

			cmRoleUserInsert9.SetParameter(0, rowRoleUser["RoleId"]);
			cmRoleUserInsert9.SetParameter(1, rowRoleUser["UserId"]);

			cmRoleUserInsert9.ExecuteStmt();
			// An existing (RoleId, UserId) pair is reported with the "noupdate" resource message.
			if (cmRoleUserInsert9.DupKey)
			{
				throw new RoleUserDuplicateKeyException(resourceManager.GetString("noupdate"));
			}
			// On a reference failure, CheckIntegrityErrorsRoleuser always throws, naming the role
			// when that is the missing side.
			if (cmRoleUserInsert9.ForeignKeyError)
			{
				CheckIntegrityErrorsRoleuser();
			}
					
			// Updated fires only after the INSERT has run without a duplicate or reference error.
			OnRoleUserUpdated(new RoleUserEventArgs(rowRoleUser, StatementType.Insert));
			EndLevelRoleuser();
		}
		
		/// <summary>
		/// Update record for Roleuser
		/// </summary>
		private void UpdateRoleuser()
		{
			// Runs the lock check, the user check and the events, but sends no statement that
			// writes to RoleUser.
			CheckOptimisticConcurrencyRoleuser();
			CheckExtendedTableRoleuser();
			AfterConfirmRoleuser();
			
			// The Updated event reports Update even though no row was written.
			OnRoleUserUpdated(new RoleUserEventArgs(rowRoleUser, StatementType.Update));
			EndLevelRoleuser();
		}
		/// <summary>
		/// Delete record for Roleuser
		/// </summary>
		private void Delete()
		{
			// Forcing Delete mode makes the lock check run and makes the Updating event report
			// Delete.
			Gx_mode = StatementType.Delete;
			CheckOptimisticConcurrencyRoleuser();
			// Loads the user names for the event row and throws nothing when the user is missing.
			OnDeleteControlsRoleuser();
			AfterConfirmRoleuser();
			Vallevan.Data.ReadWriteCommand cmRoleUserDelete10 = (Vallevan.Data.ReadWriteCommand) this.connDefault.GetCommand(@"DELETE FROM RoleUser  WHERE RoleId = :RoleId AND UserId = :UserId", false);
			if  (cmRoleUserDelete10.IDbCommand.Parameters.Count == 0)
			{
				cmRoleUserDelete10.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId",System.Data.DbType.Int32));
				cmRoleUserDelete10.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserId",System.Data.DbType.Int32));
			}

			// Only the IntegrityError bit is set, and no flag is checked after execution.
			cmRoleUserDelete10.ErrorMask |= Vallevan.Data.ErrorMask.IntegrityError;

			
			cmRoleUserDelete10.SetParameter(0, rowRoleUser["RoleId"]);
			cmRoleUserDelete10.SetParameter(1, rowRoleUser["UserId"]);

			cmRoleUserDelete10.ExecuteStmt();
			OnRoleUserUpdated(new RoleUserEventArgs(rowRoleUser, StatementType.Delete));

			// Deletes the row held in rowRoleUser, which for rows coming from Update is the copy
			// built in ReadRowRoleuser.
			rowRoleUser.Delete();
			// The save and restore around EndLevelRoleuser leaves Gx_mode at Delete, since it was
			// already set to Delete on entry.
			sMode6 = Gx_mode;
			Gx_mode = StatementType.Delete;
			EndLevelRoleuser();
			Gx_mode = sMode6;
		}
		/// <summary>
		/// Loads dependent menus and controls to check when something is deleted
		/// </summary>
		private void OnDeleteControlsRoleuser()
		{
			System.Data.IDataReader resultSet;
			// Same query and same silent behaviour as LoadRoleuser.
			Vallevan.Data.ReadWriteCommand cmRoleUserSelect11 = (Vallevan.Data.ReadWriteCommand) this.connDefault.GetCommand(@"SELECT UserName, UserFullName FROM ""User"" WHERE UserId = :UserId ", false);
			if  (cmRoleUserSelect11.IDbCommand.Parameters.Count == 0)
			{
				cmRoleUserSelect11.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserId",System.Data.DbType.Int32));
			}
			cmRoleUserSelect11.SetParameter(0, rowRoleUser["UserId"]);
			resultSet = cmRoleUserSelect11.FetchData();
			/* Load Rule. */
			if (cmRoleUserSelect11.HasMoreRows)
			{
				rowRoleUser["UserName"] = this.dsDefault.Db.GetString(resultSet, 0);
				rowRoleUser["UserFullName"] = this.dsDefault.Db.GetStringNE(resultSet, 1);
			}
			resultSet.Close();

		}

		/// <summary>
		/// End of level - Roleuser
		/// </summary>
		private void EndLevelRoleuser()
		{
			// Clears the modified flag once a row's write path has finished.
			IsModified = 0;
		}

		
		/// <summary>
		/// Builds one of three queries. With maxRows below 0 there is no limit. With startRow 0
		/// there is one rownum cap, for example rownum &lt;= 5 for maxRows 5. Otherwise a nested
		/// rownum and rnum window is used.
		/// </summary>
		private void ScanByRoleIdUserId(int startRow, int maxRows)
		{
			m_WhereString = @" WHERE TM1.RoleId = :RoleId and TM1.UserId = :UserId";
			// maxRows 0 with startRow 0 gives rownum <= 0, so no row comes back.
			if (maxRows >= 0)
			{
				if (startRow == 0)
				{
					// The ORDER BY sits inside the subquery, so rownum counts rows after sorting
					// and the cap keeps the first rows in key order.
					this.scmdbuf = @"SELECT * FROM ( SELECT " + m_SelectString6 + @" FROM (RoleUser TM1 INNER JOIN ""User"" T2 ON T2.UserId = TM1.UserId)" +  m_WhereString + " ORDER BY TM1.RoleId, TM1.UserId) WHERE rownum <= " + (startRow + maxRows);
				}
				else
				{
					// The inner rownum cap keeps rows up to startRow + maxRows, and the outer rnum
					// filter drops the first startRow rows. The rnum column comes back fifth and
					// is not read.
					this.scmdbuf = "SELECT * FROM ( SELECT a.*, rownum rnum FROM ( SELECT " + m_SelectString6 + " FROM (RoleUser TM1 INNER JOIN \"User\" T2 ON T2.UserId = TM1.UserId)" +  m_WhereString + " ORDER BY TM1.RoleId, TM1.UserId) a WHERE rownum <= " + (startRow + maxRows) + " ) WHERE rnum > " + startRow;
				}
			}
			else 
			{
				// Unpaged query; the inner join drops link rows whose UserId matches no user.
				this.scmdbuf = @"SELECT " + m_SelectString6 + " FROM (RoleUser TM1 INNER JOIN \"User\" T2 ON T2.UserId = TM1.UserId)" +  m_WhereString + " ORDER BY TM1.RoleId, TM1.UserId ";
			}
			cmRoleUserSelect6 = (Vallevan.Data.ReadWriteCommand) this.connDefault.GetCommand(scmdbuf, false);	
			// The key parameters are bound in the order in which they appear in the WHERE text.
			if  (cmRoleUserSelect6.IDbCommand.Parameters.Count == 0)
			{
				cmRoleUserSelect6.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId",System.Data.DbType.Int32));
				cmRoleUserSelect6.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserId",System.Data.DbType.Int32));
			}
			cmRoleUserSelect6.SetParameter(0, rowRoleUser["RoleId"]);
			cmRoleUserSelect6.SetParameter(1, rowRoleUser["UserId"]);
			RoleUserSelect6 = cmRoleUserSelect6.FetchData();
			RcdFound6 = 0;
			ScanLoadRoleuser();
			LoadDataRoleuser(maxRows);			
		}
		/// <summary>
		/// Same three query shapes as ScanByRoleIdUserId, filtered on UserId only, with a single
		/// bound parameter.
		/// </summary>
		private void ScanByUserId(int startRow, int maxRows)
		{
			m_WhereString = @" WHERE TM1.UserId = :UserId";
			if (maxRows >= 0)
			{
				if (startRow == 0)
				{
					this.scmdbuf = @"SELECT * FROM ( SELECT " + m_SelectString6 + @" FROM (RoleUser TM1 INNER JOIN ""User"" T2 ON T2.UserId = TM1.UserId)" +  m_WhereString + " ORDER BY TM1.RoleId, TM1.UserId) WHERE rownum <= " + (startRow + maxRows);
				}
				else
				{
					this.scmdbuf = "SELECT * FROM ( SELECT a.*, rownum rnum FROM ( SELECT " + m_SelectString6 + " FROM (RoleUser TM1 INNER JOIN \"User\" T2 ON T2.UserId = TM1.UserId)" +  m_WhereString + " ORDER BY TM1.RoleId, TM1.UserId) a WHERE rownum <= " + (startRow + maxRows) + " ) WHERE rnum > " + startRow;
				}
			}
			else 
			{
				this.scmdbuf = @"SELECT " + m_SelectString6 + " FROM (RoleUser TM1 INNER JOIN \"User\" T2 ON T2.UserId = TM1.UserId)" +  m_WhereString + " ORDER BY TM1.RoleId, TM1.UserId ";
			}
			cmRoleUserSelect6 = (Vallevan.Data.ReadWriteCommand) this.connDefault.GetCommand(scmdbuf, false);	
			if  (cmRoleUserSelect6.IDbCommand.Parameters.Count == 0)
			{
				cmRoleUserSelect6.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserId",System.Data.DbType.Int32));
			}
			cmRoleUserSelect6.SetParameter(0, rowRoleUser["UserId"]);
			RoleUserSelect6 = cmRoleUserSelect6.FetchData();
			RcdFound6 = 0;
			ScanLoadRoleuser();
			LoadDataRoleuser(maxRows);			
		}
		/// <summary>
		/// Same three query shapes, filtered on RoleId only.
		/// </summary>
		private void ScanByRoleId(int startRow, int maxRows)
		{
			m_WhereString = @" WHERE TM1.RoleId = :RoleId";
			if (maxRows >= 0)
			{
				if (startRow == 0)
				{
					this.scmdbuf = @"SELECT * FROM ( SELECT " + m_SelectString6 + @" FROM (RoleUser TM1 INNER JOIN ""User"" T2 ON T2.UserId = TM1.UserId)" +  m_WhereString + " ORDER BY TM1.RoleId, TM1.UserId) WHERE rownum <= " + (startRow + maxRows);
				}
				else
				{
					this.scmdbuf = "SELECT * FROM ( SELECT a.*, rownum rnum FROM ( SELECT " + m_SelectString6 + " FROM (RoleUser TM1 INNER JOIN \"User\" T2 ON T2.UserId = TM1.UserId)" +  m_WhereString + " ORDER BY TM1.RoleId, TM1.UserId) a WHERE rownum <= " + (startRow + maxRows) + " ) WHERE rnum > " + startRow;
				}
			}
			else 
			{
				this.scmdbuf = @"SELECT " + m_SelectString6 + " FROM (RoleUser TM1 INNER JOIN \"User\" T2 ON T2.UserId = TM1.UserId)" +  m_WhereString + " ORDER BY TM1.RoleId, TM1.UserId ";
			}
			cmRoleUserSelect6 = (Vallevan.Data.ReadWriteCommand) this.connDefault.GetCommand(scmdbuf, false);	
			if  (cmRoleUserSelect6.IDbCommand.Parameters.Count == 0)
			{
				cmRoleUserSelect6.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId",System.Data.DbType.Int32));
			}
			cmRoleUserSelect6.SetParameter(0, rowRoleUser["RoleId"]);
			RoleUserSelect6 = cmRoleUserSelect6.FetchData();
			RcdFound6 = 0;
			ScanLoadRoleuser();
			LoadDataRoleuser(maxRows);			
		}
		/// <summary>
		/// Empty where text gives the unfiltered queries, so no parameters are bound.
		/// </summary>
		private void ScanStartRoleuser(int startRow, int maxRows)
		{
			m_WhereString = "";
			if (maxRows >= 0)
			{
				if (startRow == 0)
				{
					this.scmdbuf = @"SELECT * FROM ( SELECT " + m_SelectString6 + @" FROM (RoleUser TM1 INNER JOIN ""User"" T2 ON T2.UserId = TM1.UserId)" +  m_WhereString + " ORDER BY TM1.RoleId, TM1.UserId) WHERE rownum <= " + (startRow + maxRows);
				}
				else
				{
					this.scmdbuf = "SELECT * FROM ( SELECT a.*, rownum rnum FROM ( SELECT " + m_SelectString6 + " FROM (RoleUser TM1 INNER JOIN \"User\" T2 ON T2.UserId = TM1.UserId)" +  m_WhereString + " ORDER BY TM1.RoleId, TM1.UserId) a WHERE rownum <= " + (startRow + maxRows) + " ) WHERE rnum > " + startRow;
				}
			}
			else 
			{
				this.scmdbuf = @"SELECT " + m_SelectString6 + " FROM (RoleUser TM1 INNER JOIN \"User\" T2 ON T2.UserId = TM1.UserId)" +  m_WhereString + " ORDER BY TM1.RoleId, TM1.UserId ";
			}
			// Unlike the keyed scans, this command gets no parameters, since its query has none.
			cmRoleUserSelect6 = (Vallevan.Data.ReadWriteCommand) this.connDefault.GetCommand(scmdbuf, false);	
			RoleUserSelect6 = cmRoleUserSelect6.FetchData();
			RcdFound6 = 0;
			ScanLoadRoleuser();
			LoadDataRoleuser(maxRows);			
		}

		/// <summary>
		/// Advances the cursor, records whether a row was read in HasMoreRows, and loads that row
		/// into rowRoleUser.
		/// </summary>
		private void ScanNextRoleuser()
		{
			// Read returns false at the end of the result, and ScanLoadRoleuser then leaves
			// RcdFound6 at 0, which ends the loop in LoadDataRoleuser.
			cmRoleUserSelect6.HasMoreRows = RoleUserSelect6.Read();
			RcdFound6 = 0;
			ScanLoadRoleuser();
		}
		/// <summary>
		/// Copies the reader's current record into rowRoleUser when the command reports a row, and
		/// sets RcdFound6 to 1.
		/// </summary>
		private void ScanLoadRoleuser()
		{
			// Every scan runs in Select mode, replacing whatever mode was set before.
			Gx_mode = StatementType.Select;
			if (cmRoleUserSelect6.HasMoreRows)
			{
				RcdFound6 = 1;
				// Positions follow m_SelectString6: 0 UserName, 1 UserFullName, 2 RoleId, 3
				// UserId.
				rowRoleUser["UserName"] = this.dsDefault.Db.GetString(RoleUserSelect6, 0);
				rowRoleUser["UserFullName"] = this.dsDefault.Db.GetStringNE(RoleUserSelect6, 1);
				rowRoleUser["RoleId"] = this.dsDefault.Db.GetInt32(RoleUserSelect6, 2);
				rowRoleUser["UserId"] = this.dsDefault.Db.GetInt32(RoleUserSelect6, 3);
				rowRoleUser["UserName"] = this.dsDefault.Db.GetString(RoleUserSelect6, 0);
				rowRoleUser["UserFullName"] = this.dsDefault.Db.GetStringNE(RoleUserSelect6, 1);
			}
		}

		/// <summary>
		/// Closes the scan cursor; LoadDataRoleuser calls it once per scan, after the loop.
		/// </summary>
		private void ScanEndRoleuser()
		{
			RoleUserSelect6.Close();
		}

		/// <summary>
		/// Fires RoleUserUpdating with the current mode just before the statement for the row runs.
		/// </summary>
		private void AfterConfirmRoleuser()
		{
			OnRoleUserUpdating(new RoleUserEventArgs(rowRoleUser, this.Gx_mode));
		}

		/// <summary>
		/// Creates a detached row that the next fetched record fills.
		/// </summary>
		private void CreateNewRowRoleuser()
		{
			rowRoleUser = RoleUsersSet.RoleUser.NewRoleUserRow();
		}

		// Load child level.
		private void LoadChildRoleuser(int startRow, int maxRows)
		{
			// A fresh row is needed because the unfiltered scan binds no key values and only needs
			// a row to receive the first record.
			CreateNewRowRoleuser();
			// The set's EnforceConstraints value is saved and restored around the load.
			bool EnforceConstraints = RoleUsersSet.EnforceConstraints;
			// BeginLoadData turns off notifications, index maintenance and constraints while many
			// rows are added; EndLoadData turns them back on and checks constraints then.
			RoleUsersSet.RoleUser.BeginLoadData();
			ScanStartRoleuser(startRow, maxRows);
			RoleUsersSet.RoleUser.EndLoadData();
			RoleUsersSet.EnforceConstraints = EnforceConstraints;
		}



		private void LoadDataRoleuser(int maxRows)
		{
			// Counts rows added so far. With maxRows -1 the count never equals maxRows, so the
			// loop runs until the cursor is exhausted.
			int recordCount = 0;
			if (RcdFound6 != 0)
			{
				// Reloads the current record into rowRoleUser before the first add.
				ScanLoadRoleuser();
				// Example: maxRows 3 over five fetched rows adds three rows and stops with
				// recordCount 3, even though RcdFound6 is still 1.
				while (RcdFound6 != 0 && (recordCount != maxRows))
				{
					recordCount++;
					LoadRowRoleuser();
					CreateNewRowRoleuser();
					 this.ScanNextRoleuser();
				}
			}
			// The last ScanNextRoleuser leaves RcdFound6 at 0 once the cursor ends, so it is set
			// back to 1 to report that rows were found.
			if (recordCount > 0)
			{
				RcdFound6 = 1;
			}

			ScanEndRoleuser();
			// After the loop rowRoleUser holds a detached, unused row, so it is pointed back at
			// the last row actually added.
			if (RoleUsersSet.RoleUser.Count > 0)
			{
				rowRoleUser = RoleUsersSet.RoleUser[RoleUsersSet.RoleUser.Count-1];
			}
		}
		/// <summary>
		/// Wraps the key lookup in the same load-data and constraint handling used by the other
		/// loaders.
		/// </summary>
		private void LoadByRoleIdUserId(int startRow, int maxRows)
		{
			bool EnforceConstraints = RoleUsersSet.EnforceConstraints;
			RoleUsersSet.RoleUser.BeginLoadData();
			ScanByRoleIdUserId(startRow, maxRows);
			RoleUsersSet.RoleUser.EndLoadData();
			RoleUsersSet.EnforceConstraints = EnforceConstraints;
		// Leaves rowRoleUser on the last row of the table, which may be a row that was already in
		// the set when nothing new was found.
		if (RoleUsersSet.RoleUser.Count > 0)
		{
			rowRoleUser = RoleUsersSet.RoleUser[RoleUsersSet.RoleUser.Count-1];
		}
		}
		private void LoadByRoleId(int startRow, int maxRows)
		{
			bool EnforceConstraints = RoleUsersSet.EnforceConstraints;
			RoleUsersSet.RoleUser.BeginLoadData();
			ScanByRoleId(startRow, maxRows);
			RoleUsersSet.RoleUser.EndLoadData();
			RoleUsersSet.EnforceConstraints = EnforceConstraints;
		if (RoleUsersSet.RoleUser.Count > 0)
		{
			rowRoleUser = RoleUsersSet.RoleUser[RoleUsersSet.RoleUser.Count-1];
		}
		}

		private void LoadByUserId(int startRow, int maxRows)
		{
			bool EnforceConstraints = RoleUsersSet.EnforceConstraints;
			RoleUsersSet.RoleUser.BeginLoadData();
			ScanByUserId(startRow, maxRows);
			RoleUsersSet.RoleUser.EndLoadData();
			RoleUsersSet.EnforceConstraints = EnforceConstraints;
		if (RoleUsersSet.RoleUser.Count > 0)
		{
			rowRoleUser = RoleUsersSet.RoleUser[RoleUsersSet.RoleUser.Count-1];
		}
		}

		/// <summary>
		/// Adds the filled working row to the RoleUser table; callers then create a new working row
		/// for the next record.
		/// </summary>
		private void AddRowRoleuser()
		{
			RoleUsersSet.RoleUser.AddRoleUserRow(rowRoleUser);
		}


		/// <summary>
		/// Raised after each write with the row and the statement type that was carried out.
		/// </summary>
		public event RoleUserUpdateEventHandler RoleUserUpdated;
		/// <summary>
		/// Raised before each write with the row and the current mode, so handlers can still see or
		/// change the row's values before the statement is bound.
		/// </summary>
		public event RoleUserUpdateEventHandler RoleUserUpdating;

		private void OnRoleUserUpdated(RoleUserEventArgs e)
		{
			// The null test skips raising when no handler is attached.
			if (RoleUserUpdated != null)
				RoleUserUpdated(this, e);
		}
		private void OnRoleUserUpdating(RoleUserEventArgs e)
		{
			if (RoleUserUpdating != null)
				RoleUserUpdating(this, e);
		}
		/// <summary>
		/// Handler signature shared by RoleUserUpdated and RoleUserUpdating.
		/// </summary>
		public delegate void RoleUserUpdateEventHandler(object sender, RoleUserEventArgs e);

		///<summary>
		///Is triggered for each record affected by the Update method
		///</summary>
		public class RoleUserEventArgs: EventArgs
		{
			/// <summary>
			/// Fixed at construction and exposed read-only.
			/// </summary>
			private StatementType m_statementType;
			private DataSets.RoleUsersDataSet.RoleUserRow m_dataRow; 
			
			/// <summary>
			/// Constructor.
			/// </summary>
			public RoleUserEventArgs(DataSets.RoleUsersDataSet.RoleUserRow row, StatementType statementType)
			{
				m_dataRow = row;
				m_statementType = statementType;
			}
			
			/// <summary>
			/// StatementType.Insert, StatementType.Update or StatementType.Delete statment
			/// </summary>
			public StatementType StatementType {
				get { 
					return m_statementType; 
				}
			}
			/// <summary>
			/// DataRow that is being processed
			/// </summary>
			public DataSets.RoleUsersDataSet.RoleUserRow Row {
				get { 
					return m_dataRow; 
				}
				// The adapter creates each args object inline and does not read Row back, so
				// replacing it does not change what gets written.
				set { 
					m_dataRow = value; 
				}
			}

		}

		/// <summary>
		/// Thrown by Fill(dataSet, roleId, userId) when no row matches the key pair.
		/// </summary>
		[Serializable()]
		public class RoleUserNotFoundException: DataNotFoundException
		{ 
			/// <summary>
			/// Constructor
			/// </summary>
			public RoleUserNotFoundException() : base()
			{
			}
			
			/// <summary>
			/// Constructor
			/// </summary>
			///<param name="message">Error message</param>
			public RoleUserNotFoundException(string message) : base(message) 
			{

			} 
			
			/// <summary>
			/// Constructor
			/// </summary>
			///<param name="message">Error message</param>
			///<param name="inner">Original Exception</param>
			public RoleUserNotFoundException (string message, System.Exception inner) : base(message, inner) 
			{

			}

			/// <summary>
			/// Constructor
			/// </summary>
			///<param name="info">SerializationInfo</param>
			///<param name="context">StreamingContext</param>
			protected RoleUserNotFoundException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context) 
			{

			}

		}
		/// <summary>
		/// Thrown by CheckExtendedTableRoleuser when UserId points at no user.
		/// </summary>
		[Serializable()]
		public class UserForeignKeyNotFoundException: Vallevan.ForeignKeyNotFoundException
		{ 
			/// <summary>
			/// Constructor
			/// </summary>
			public UserForeignKeyNotFoundException() : base()
			{
			}
			
			/// <summary>
			/// Constructor
			/// </summary>
			///<param name="message">Error message</param>
			public UserForeignKeyNotFoundException(string message) : base(message) 
			{

			} 
			
			/// <summary>
			/// Constructor
			/// </summary>
			///<param name="message">Error message</param>
			///<param name="inner">Original Exception</param>
			public UserForeignKeyNotFoundException (string message, System.Exception inner) : base(message, inner) 
			{

			}

			/// <summary>
			/// Constructor
			/// </summary>
			///<param name="info">SerializationInfo</param>
			///<param name="context">StreamingContext</param>
			protected UserForeignKeyNotFoundException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context) 
			{

			}

		}
		/// <summary>
		/// Thrown after a failed insert when RoleId points at no role.
		/// </summary>
		[Serializable()]
		public class RoleForeignKeyNotFoundException: Vallevan.ForeignKeyNotFoundException
		{ 
			/// <summary>
			/// Constructor
			/// </summary>
			public RoleForeignKeyNotFoundException() : base()
			{
			}
			
			/// <summary>
			/// Constructor
			/// </summary>
			///<param name="message">Error message</param>
			public RoleForeignKeyNotFoundException(string message) : base(message) 
			{

			} 
			
			/// <summary>
			/// Constructor
			/// </summary>
			///<param name="message">Error message</param>
			///<param name="inner">Original Exception</param>
			public RoleForeignKeyNotFoundException (string message, System.Exception inner) : base(message, inner) 
			{

			}

			/// <summary>
			/// Constructor
			/// </summary>
			///<param name="info">SerializationInfo</param>
			///<param name="context">StreamingContext</param>
			protected RoleForeignKeyNotFoundException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context) 
			{

			}

		}
		/// <summary>
		/// This nested class has the same name as its base, so the unqualified name inside this
		/// adapter refers to the nested type. It is thrown after a failed insert when the role
		/// exists.
		/// </summary>
		[Serializable()]
		public class ForeignKeyNotFoundException: Vallevan.ForeignKeyNotFoundException
		{ 
			/// <summary>
			/// Constructor
			/// </summary>
			public ForeignKeyNotFoundException() : base()
			{
			}
			
			/// <summary>
			/// Constructor
			/// </summary>
			///<param name="message">Error message</param>
			public ForeignKeyNotFoundException(string message) : base(message) 
			{

			} 
			
			/// <summary>
			/// Constructor
			/// </summary>
			///<param name="message">Error message</param>
			///<param name="inner">Original Exception</param>
			public ForeignKeyNotFoundException (string message, System.Exception inner) : base(message, inner) 
			{

			}

			/// <summary>
			/// Constructor
			/// </summary>
			///<param name="info">SerializationInfo</param>
			///<param name="context">StreamingContext</param>
			protected ForeignKeyNotFoundException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context) 
			{

			}

		}

		/// <summary>
		/// Thrown when the NOWAIT lock query finds the row locked by another session.
		/// </summary>
		[Serializable()]
		public class RoleUserDataLockedException: DataLockedException
		{ 
			/// <summary>
			/// Constructor
			/// </summary>
			public RoleUserDataLockedException() : base()
			{
			}
			
			/// <summary>
			/// Constructor
			/// </summary>
			///<param name="message">Error message</param>
			public RoleUserDataLockedException(string message) : base(message) 
			{

			} 
			
			/// <summary>
			/// Constructor
			/// </summary>
			///<param name="message">Error message</param>
			///<param name="inner">Original Exception</param>
			public RoleUserDataLockedException (string message, System.Exception inner) : base(message, inner) 
			{

			}

			/// <summary>
			/// Constructor
			/// </summary>
			///<param name="info">SerializationInfo</param>
			///<param name="context">StreamingContext</param>
			protected RoleUserDataLockedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context) 
			{

			}

		}

		/// <summary>
		/// Thrown when the row to update or delete no longer exists under its key.
		/// </summary>
		[Serializable()]
		public class RoleUserDataChangedException: DataChangedException
		{ 
			/// <summary>
			/// Constructor
			/// </summary>
			public RoleUserDataChangedException() : base()
			{
			}
			
			/// <summary>
			/// Constructor
			/// </summary>
			///<param name="message">Error message</param>
			public RoleUserDataChangedException(string message) : base(message) 
			{

			} 
			
			/// <summary>
			/// Constructor
			/// </summary>
			///<param name="message">Error message</param>
			///<param name="inner">Original Exception</param>
			public RoleUserDataChangedException (string message, System.Exception inner) : base(message, inner) 
			{

			}

			/// <summary>
			/// Constructor
			/// </summary>
			///<param name="info">SerializationInfo</param>
			///<param name="context">StreamingContext</param>
			protected RoleUserDataChangedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context) 
			{

			}

		}

		/// <summary>
		/// Thrown when an insert hits an existing (RoleId, UserId) pair.
		/// </summary>
		[Serializable()]
		public class RoleUserDuplicateKeyException: DuplicateKeyException
		{ 
			/// <summary>
			/// Constructor
			/// </summary>
			public RoleUserDuplicateKeyException() : base()
			{
			}
			
			/// <summary>
			/// Constructor
			/// </summary>
			///<param name="message">Error message</param>
			public RoleUserDuplicateKeyException(string message) : base(message) 
			{

			} 
			
			/// <summary>
			/// Constructor
			/// </summary>
			///<param name="message">Error message</param>
			///<param name="inner">Original Exception</param>
			public RoleUserDuplicateKeyException (string message, System.Exception inner) : base(message, inner) 
			{

			}

			/// <summary>
			/// Constructor
			/// </summary>
			///<param name="info">SerializationInfo</param>
			///<param name="context">StreamingContext</param>
			protected RoleUserDuplicateKeyException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context) 
			{

			}

		}


		/// <summary>
		/// This method cleans up external resources.
		/// Must be called manually after use.
		/// </summary>
		protected void Cleanup()
		{
			// Disposes the store created by the latest InitializeMembers; every public entry point
			// calls this itself in a finally block.
			this.dsDefault.Dispose();
		}

		/// <summary>
		/// Initializes internal members
		/// Static strings are loaded from Resources during initialization to avoid
		/// exeptions being thrown after static strings are put into use.
		/// </summary>
		private void Initialize()
		{
			// Message texts come from the shared resource manager, and table names come from the
			// table resources created next.
			resourceManager = Utils.ResourceManager.Instance;
			// Table names for the error messages come from the "Vallevan.Tables" resources in this
			// assembly.
			resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", System.Reflection.Assembly.GetExecutingAssembly());
			// Per-call state is reset here so that nothing from an earlier call leaks into the
			// next one.
			RcdFound6 = 0;
			scmdbuf = "";
			recordCount = 0;
			_Gxremove = false;
			IsModified = 0;
			m_WhereString = "";
			// A transaction the caller set explicitly, and that differs from the slot's, is kept;
			// only a null one, or one that came from the slot, is refreshed.
			if (Transaction == null || Transaction == m_SlotTransaction)
			{
				// Reads the transaction stored in the thread's named data slot, which may be null,
				// and remembers it so that later calls can still tell it apart.
				Transaction = m_SlotTransaction = (IDbTransaction) Thread.GetData(Thread.GetNamedDataSlot(Vallevan.Data.VallevanTransaction.TransactionSlotName));
			}
		}
	}
}
