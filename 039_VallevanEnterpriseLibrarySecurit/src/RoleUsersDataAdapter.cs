/*
 * Loads and saves role-to-user links kept in a MySQL `RoleUser` table, filling a typed
 * RoleUsersDataSet whose rows also carry the user's name and full name joined from `User`. Each
 * public fill first asks the EnterpriseLibrary cache, keyed by method name and key values. Only on
 * a miss does it build a fresh DataStore and connection, stream rows into the data set through a
 * scan, accept changes, store the result in the cache and dispose the store. Update walks the
 * changed rows inside one transaction, running lock and reference checks and raising the updating
 * and updated events, then commits before refreshing the cache. Most working state lives in
 * instance fields, so overlapping calls on one instance would share it.
 */
using System;
using System.Data.Common;
using System.Data;
using System.Data.SqlTypes;
using System.Resources;
using System.Globalization;
using System.Configuration;

using Vallevan.Data;
using Vallevan.Caching;
using Vallevan.Utils;
using Vallevan.EnterpriseLibrary;

using Vallevan.EnterpriseLibrary.Security.Database.DataSets;


namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL
{
    /// <summary>
    /// Implements both IDataAdapter and the role-users adapter interface. The public fill, count
    /// and Update methods each build their own DataStore through InitializeMembers and dispose it
    /// through Cleanup.
    /// </summary>
    public class RoleUsersDataAdapter : IDataAdapter, Vallevan.EnterpriseLibrary.Security.Database.DataSets.IRoleUsersDataAdapter
    {
        /// <summary>
        /// The data set the current call loads into or saves from; each fill points it at the
        /// caller's set before scanning.
        /// </summary>
        private RoleUsersDataSet RoleUsersSet;
        /// <summary>
        /// Transaction handed to GetReadWriteConnection. Initialize replaces it with the thread's
        /// slot transaction when it is null or still equals m_SlotTransaction.
        /// </summary>
        private IDbTransaction daCurrentTransaction;
        /// <summary>
        /// Last transaction taken from the thread's named data slot, kept so Initialize can tell a
        /// slot value from one the caller set.
        /// </summary>
        private IDbTransaction m_SlotTransaction;
        /// <summary>
        /// The row being read or written now. Scans fill it and then add it to the table, and
        /// Update points it at each changed row in turn.
        /// </summary>
        private RoleUsersDataSet.RoleUserRow rowRoleUser;
        /// <summary>
        /// Created once by GetFillParameters; the parameterless Fill reads RoleId from index 0 and
        /// UserId from index 1.
        /// </summary>
        private DbParameter[] fillDataParameters;
        /// <summary>
        /// 1 when the last scan or lookup found a row, else 0. After LoadDataRoleuser it is 1 if at
        /// least one row was added.
        /// </summary>
        private short RcdFound6;
        private short IsModified;
        /// <summary>
        /// Holds the last COUNT(*) result; a NULL from the reader counts as 0.
        /// </summary>
        private int recordCount;
        /// <summary>
        /// SQL text of the statement being prepared; each query method overwrites it before calling
        /// GetCommand.
        /// </summary>
        private string scmdbuf;
        /// <summary>
        /// WHERE clause of the current scan, empty for the unfiltered scan.
        /// </summary>
        private string m_WhereString;
        /// <summary>
        /// True while Update handles a row in Deleted state. ReadRowRoleuser sets it, and it picks
        /// Delete over UpdateRoleuser.
        /// </summary>
        private bool _Gxremove;
        /// <summary>
        /// Column order matters: ScanLoadRoleuser reads UserName at 0, UserFullName at 1, RoleId at
        /// 2 and UserId at 3.
        /// </summary>
        private readonly string m_SelectString6 = "T2.`UserName`, T2.`UserFullName`, TM1.`RoleId`, TM1.`UserId`";
        /// <summary>
        /// Signature shared by the RoleUserUpdating and RoleUserUpdated events.
        /// </summary>
        public delegate void RoleUserUpdateEventHandler(object sender, RoleUserEventArgs e);
        /// <summary>
        /// Handlers of RoleUserUpdated, invoked after the insert, update or delete path for a link.
        /// </summary>
        private RoleUserUpdateEventHandler roleUserUpdatedHandler;
        /// <summary>
        /// Handlers of RoleUserUpdating, invoked from AfterConfirmRoleuser before any statement of
        /// a write path runs.
        /// </summary>
        private RoleUserUpdateEventHandler roleUserUpdatingHandler;
        /// <summary>
        /// Carries the row and statement type to event handlers. A new instance is built for each
        /// event, and the adapter does not read Row back after raising it.
        /// </summary>
        public class RoleUserEventArgs : System.EventArgs
        {
            private System.Data.StatementType m_statementType;
            private RoleUsersDataSet.RoleUserRow m_dataRow;
            public RoleUserEventArgs(RoleUsersDataSet.RoleUserRow row, StatementType statementType)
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

            public RoleUsersDataSet.RoleUserRow Row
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
        /// Does no setup; each public operation calls InitializeMembers itself, so no connection is
        /// held between calls.
        /// </summary>
        public RoleUsersDataAdapter()
        {}

        /// <summary>
        /// Starts an empty scratch data set, resets the working fields and resolves the transaction
        /// through Initialize, then builds a new DataStore on the configured connection string. The
        /// public callers dispose that store through Cleanup when they finish.
        /// </summary>
        private void InitializeMembers()
        {
            RoleUsersSet = new RoleUsersDataSet();
            Initialize();
            dsDefault = new DataStore(new Vallevan.Data.MySQLDriverHandler(), "MySQLDriverCS", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
        }


        /// <summary>
        /// Set this to run the adapter's commands in an existing transaction. Leaving it null lets
        /// Initialize take the one stored in the thread's named slot.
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
        /// Fixed value; the setter ignores what it is given.
        /// </summary>
        public MissingMappingAction MissingMappingAction
        {
            get { return MissingMappingAction.Passthrough; }
            set { }
        }

        /// <summary>
        /// Also fixed; assignments are discarded.
        /// </summary>
        public MissingSchemaAction MissingSchemaAction
        {
            get { return MissingSchemaAction.Ignore; }
            set { }
        }
        
        /// <summary>
        /// Returns a new empty collection on every read, so mappings added to it are not kept.
        /// </summary>
        public ITableMappingCollection TableMappings
        {
            get { DataTableMappingCollection tableMappings = new DataTableMappingCollection();
                return tableMappings;
            }
        }

        /// <summary>
        /// Adds no schema. It returns the tables the data set already has, copied into an array,
        /// and ignores schemaType.
        /// </summary>
        public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
        {
            DataTable[] tables = new DataTable[dataSet.Tables.Count];
            dataSet.Tables.CopyTo(tables, 0);
            return tables;
        }

        /// <summary>
        /// Reads the two key columns from the record; both must hold boxed Int32 values or the
        /// casts throw InvalidCastException.
        /// </summary>
        public virtual int Fill(RoleUsersDataSet dataSet, IDataRecord dataRecord)
        {
            return Fill(dataSet, (System.Int32)dataRecord["RoleId"], (System.Int32)dataRecord["UserId"]);
        }

        /// <summary>
        /// Same as the IDataRecord overload, taking the keys from a DataRow.
        /// </summary>
        public virtual int Fill(RoleUsersDataSet dataSet, DataRow dataRecord)
        {
            return Fill(dataSet, (System.Int32)dataRecord["RoleId"], (System.Int32)dataRecord["UserId"]);
        }

        /// <summary>
        /// Delegates to FillByRoleIdUserId and turns a miss into RoleUserNotFoundException, whose
        /// message is the "inex" resource formatted with the localized table name. Returns 0 on
        /// success.
        /// </summary>
        public virtual int Fill(RoleUsersDataSet dataSet, int roleId, int userId)
        {
            if (!FillByRoleIdUserId(dataSet, roleId, userId))
            {
                throw new RoleUserNotFoundException(String.Format(CultureInfo.InvariantCulture, resourceManager.GetString("inex"),
                    resourceManagerTables.GetString("RoleUser")));
            }
            return 0;
        }

        /// <summary>
        /// With fill parameters set, this loads the single link whose keys are held in those
        /// parameters; otherwise, or with no value set, it loads every link. The parameter values
        /// must parse as integers.
        /// </summary>
        public virtual int Fill(RoleUsersDataSet dataSet)
        {
            // Only the first parameter's value is checked. When it is set, both values are parsed,
            // so an unset UserId value makes ToString raise NullReferenceException.
            if (fillDataParameters != null && fillDataParameters[0].Value != null)
            {
                Fill(dataSet, int.Parse(fillDataParameters[0].Value.ToString()), 
                    int.Parse(fillDataParameters[1].Value.ToString()));
            }
            else
            {
                // A cache hit fills dataSet and skips the database. The key is "Fill" with no key
                // columns, so all unfiltered fills share one entry.
                if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "Fill", FillMethod.NoKeys, new string[] {}, new object[] {}))
                {
                    try
                    {
	                    // Inside try so the store built here is disposed by Cleanup even if the
	                    // scan throws.
	                    InitializeMembers();
					    this.connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
					    this.RoleUsersSet = dataSet;
					    // startRow 0 and maxRows -1 build a query with no LIMIT and load every
					    // row.
					    LoadChildRoleuser(0, 
					        -1);
					    // Rows added by the scan are in Added state; AcceptChanges marks them
					    // Unchanged before the set is cached and returned.
					    dataSet.AcceptChanges();
					    EnterpriseLibrary.Instance.GetCache().Add(dataSet, "Fill", FillMethod.NoKeys, new string[] {}, new object[] {},
					        Configuration.Cache.PrettyOften);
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
        /// Returns true when the link exists, whether found in the cache or the database, and false
        /// otherwise. Only a found link is cached, so a miss queries the database again next time.
        /// </summary>
        public virtual bool FillByRoleIdUserId(RoleUsersDataSet dataSet, int roleId, int userId)
        {
            if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillByRoleIdUserId", FillMethod.KeyedFetch, new string[] {
                "RoleId", "UserId", }, new object[] { roleId, userId }))
            {
	            InitializeMembers();
			    this.connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				this.RoleUsersSet= dataSet;
	            // The new row holds the search keys. ScanByRoleIdUserId reads its parameters from
	            // this row, and the scan then overwrites it with the fetched values.
	            this.rowRoleUser = RoleUsersSet.RoleUser.NewRoleUserRow();
                this.rowRoleUser.RoleId = roleId;
		        this.rowRoleUser.UserId = userId;
	            try
	            {
			        LoadByRoleIdUserId(0, 
			            -1);
			        dataSet.AcceptChanges();
			        // RcdFound6 is 1 here only if LoadDataRoleuser added at least one row.
			        if (RcdFound6 != 0)
				        EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillByRoleIdUserId", FillMethod.KeyedFetch, new string[] {
                        "RoleId", "UserId", }, new object[] { roleId, userId },
                        Configuration.Cache.PrettyOften);
	            }
	            finally
	            {
	                Cleanup();
	            }
		        if (RcdFound6 == 0) 
		        {
					return false ; 
				}
			}
			return true;
        }

        /// <summary>
        /// Loads all links for one role, cached under "FillByRoleId" keyed on RoleId. Returns 0
        /// whether or not anything matched.
        /// </summary>
        public virtual int FillByRoleId(RoleUsersDataSet dataSet, int roleId)
        {
            if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillByRoleId", FillMethod.KeyedFetchPaged, new string[] {
                "RoleId", }, new object[] { roleId }))
            {
	            InitializeMembers();
			    this.connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				this.RoleUsersSet= dataSet;
	            this.rowRoleUser = RoleUsersSet.RoleUser.NewRoleUserRow();
                this.rowRoleUser.RoleId = roleId;
	            try
	            {
			        LoadByRoleId(0, 
			            -1);
			        dataSet.AcceptChanges();
			        // The entry is stored even when the role has no links, so an empty result is
			        // also served from the cache afterward.
			        EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillByRoleId", FillMethod.KeyedFetchPaged, new string[] {
                        "RoleId", }, new object[] { roleId },
                        Configuration.Cache.PrettyOften);
	            }
	            finally
	            {
	                Cleanup();
	            }
			}
            return 0;
        }

        /// <summary>
        /// Loads one page of a role's links, ordered by RoleId then UserId. startRow and maxRows go
        /// into the cache key, so each page has its own entry. Example: startRow 20 and maxRows 10
        /// give LIMIT 20,10, which is rows 21 to 30.
        /// </summary>
        public virtual int FillPageByRoleId(RoleUsersDataSet dataSet, int roleId, int startRow, int maxRows)
        {
            if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPageByRoleId", FillMethod.KeyedPage, new string[] {
                "RoleId", }, new object[] { roleId }, startRow, maxRows))
            {
	            InitializeMembers();
			    this.connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				this.RoleUsersSet= dataSet;
	            this.rowRoleUser = RoleUsersSet.RoleUser.NewRoleUserRow();
                this.rowRoleUser.RoleId = roleId;
	            try
	            {
			        LoadByRoleId(startRow, 
			            maxRows);
			        dataSet.AcceptChanges();
			        EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPageByRoleId", FillMethod.KeyedPage, new string[] {
                        "RoleId", }, new object[] { roleId }, startRow, maxRows,
                        Configuration.Cache.PrettyOften);
	            }
	            finally
	            {
	                Cleanup();
	            }
			}
            return 0;
        }

		/// <summary>
		/// Counts a role's links straight from the database; the cache is not consulted.
		/// </summary>
		public virtual int GetRecordCountByRoleId(int roleId)
		{
			try
			{
				InitializeMembers();
				return GetInternalRecordCountByRoleId(roleId);
			}
			finally
			{
				Cleanup();
			}
		}

		/// <summary>
		/// Binds RoleId and reads column 0 directly from the reader FetchData returns; a NULL
		/// result maps to 0.
		/// </summary>
		private int GetInternalRecordCountByRoleId(int roleId)
		{
			this.connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
	            scmdbuf = "SELECT COUNT(*) FROM `RoleUser` WHERE `RoleId` = @RoleId " ;
	            this.cmRoleUserSelect1 = connDefault.GetCommand(scmdbuf, false);
	        // Parameters are added only when the command has none, so a command already carrying
	        // them is not given a second set.
	        if (this.cmRoleUserSelect1.IDbCommand.Parameters.Count == 0)
	        {
                this.cmRoleUserSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleId", DbType.Int32));
	        }
            cmRoleUserSelect1.SetParameter(0, roleId);
			RoleUserSelect1 = cmRoleUserSelect1.FetchData();
	        recordCount = (RoleUserSelect1.IsDBNull(0) ? 0 : RoleUserSelect1.GetInt32(0));
			RoleUserSelect1.Close();
			return recordCount;
		}

        /// <summary>
        /// Same as FillByRoleId, filtered on UserId and cached under "FillByUserId".
        /// </summary>
        public virtual int FillByUserId(RoleUsersDataSet dataSet, int userId)
        {
            if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillByUserId", FillMethod.KeyedFetchPaged, new string[] {
                "UserId", }, new object[] { userId }))
            {
	            InitializeMembers();
			    this.connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				this.RoleUsersSet= dataSet;
	            this.rowRoleUser = RoleUsersSet.RoleUser.NewRoleUserRow();
                this.rowRoleUser.UserId = userId;
	            try
	            {
			        LoadByUserId(0, 
			            -1);
			        dataSet.AcceptChanges();
			        EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillByUserId", FillMethod.KeyedFetchPaged, new string[] {
                        "UserId", }, new object[] { userId },
                        Configuration.Cache.PrettyOften);
	            }
	            finally
	            {
	                Cleanup();
	            }
			}
            return 0;
        }

        /// <summary>
        /// Paged form of FillByUserId. For example, startRow 0 with maxRows 25 gives LIMIT 25, the
        /// first 25 links of the user.
        /// </summary>
        public virtual int FillPageByUserId(RoleUsersDataSet dataSet, int userId, int startRow, int maxRows)
        {
            if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPageByUserId", FillMethod.KeyedPage, new string[] {
                "UserId", }, new object[] { userId }, startRow, maxRows))
            {
	            InitializeMembers();
			    this.connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				this.RoleUsersSet= dataSet;
	            this.rowRoleUser = RoleUsersSet.RoleUser.NewRoleUserRow();
                this.rowRoleUser.UserId = userId;
	            try
	            {
			        LoadByUserId(startRow, 
			            maxRows);
			        dataSet.AcceptChanges();
			        EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPageByUserId", FillMethod.KeyedPage, new string[] {
                        "UserId", }, new object[] { userId }, startRow, maxRows,
                        Configuration.Cache.PrettyOften);
	            }
	            finally
	            {
	                Cleanup();
	            }
			}
            return 0;
        }

		/// <summary>
		/// Counts one user's links from the database, bypassing the cache.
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
			this.connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
	            scmdbuf = "SELECT COUNT(*) FROM `RoleUser` WHERE `UserId` = @UserId " ;
	            this.cmRoleUserSelect2 = connDefault.GetCommand(scmdbuf, false);
	        if (this.cmRoleUserSelect2.IDbCommand.Parameters.Count == 0)
	        {
                this.cmRoleUserSelect2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", DbType.Int32));
	        }
            cmRoleUserSelect2.SetParameter(0, userId);
			RoleUserSelect2 = cmRoleUserSelect2.FetchData();
	        recordCount = (RoleUserSelect2.IsDBNull(0) ? 0 : RoleUserSelect2.GetInt32(0));
			RoleUserSelect2.Close();
			return recordCount;
		}
		
        /// <summary>
        /// A typed set is filled in place. Any other DataSet gets a fresh RoleUsersDataSet, filled
        /// through the parameterless Fill and merged into it, so the caller's set receives the
        /// RoleUser rows under Merge's default schema handling.
        /// </summary>
        public virtual int Fill(DataSet dataSet)
        {
            RoleUsersSet = dataSet as RoleUsersDataSet;
            if (RoleUsersSet != null)
            {
	            return Fill(RoleUsersSet);
			}
			RoleUsersSet = new RoleUsersDataSet();
			Fill(RoleUsersSet);
	        dataSet.Merge(RoleUsersSet);
	        return 0;
        }

        /// <summary>
        /// Unfiltered page of links ordered by RoleId then UserId; a maxRows of -1 drops the LIMIT
        /// and loads from startRow to the end.
        /// </summary>
        public virtual int FillPage(RoleUsersDataSet dataSet, int startRow, int maxRows)
        {
            if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPage", FillMethod.Paged, new string[] {}, new object[] {}, startRow, maxRows))
            {
	            InitializeMembers();
			    this.connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				this.RoleUsersSet= dataSet;
        		try
        		{
				    LoadChildRoleuser(startRow, 
				        maxRows);
				    dataSet.AcceptChanges();
				    EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPage", FillMethod.Paged, new string[] {}, new object[] {}, startRow, maxRows,
				        Configuration.Cache.PrettyOften);
				}
				finally
				{
				    Cleanup();
				}
			}
            return 0;
        }

		/// <summary>
		/// Counts every link in `RoleUser`, bypassing the cache.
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
			this.connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
	            scmdbuf = "SELECT COUNT(*) FROM `RoleUser` " ;
	            this.cmRoleUserSelect3 = connDefault.GetCommand(scmdbuf, false);
			RoleUserSelect3 = cmRoleUserSelect3.FetchData();
	        recordCount = (RoleUserSelect3.IsDBNull(0) ? 0 : RoleUserSelect3.GetInt32(0));
			RoleUserSelect3.Close();
			return recordCount;
		}

        /// <summary>
        /// Builds the two Int32 parameters once and returns the same array afterward, so values set
        /// on them feed the parameterless Fill. DbProviderFactories.GetFactory throws
        /// ArgumentException if no provider is registered under "MySQLDriverCS".
        /// </summary>
        public virtual IDataParameter[] GetFillParameters()
        {
            if (fillDataParameters == null)
            {
                DbProviderFactory dbFactory = DbProviderFactories.GetFactory("MySQLDriverCS");

                DbParameter parameter0 = dbFactory.CreateParameter();
                parameter0.ParameterName = "RoleId";
				parameter0.DbType = DbType.Int32;

                DbParameter parameter1 = dbFactory.CreateParameter();
                parameter1.ParameterName = "UserId";
				parameter1.DbType = DbType.Int32;

				fillDataParameters = new DbParameter[] { parameter0, parameter1 };
            }
            return fillDataParameters;
        }


        /// <summary>
        /// Saves every changed row of a RoleUsersDataSet in one transaction. Any other DataSet,
        /// including null, ends in ArgumentException.
        /// </summary>
        public virtual int Update(DataSet dataSet)
        {
	        InitializeMembers();
	        this.RoleUsersSet= dataSet as RoleUsersDataSet;
		    this.connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			if (this.RoleUsersSet != null)
			{
	            try
	            {
	            	// Begun before the row loop so the FOR UPDATE locks taken by the checks last
	            	// until Commit or Rollback.
	            	connDefault.BeginTransaction();
			        // Rows are handled in table order: Added rows go to InsertRoleuser, Deleted
			        // rows to Delete, and other changed rows to UpdateRoleuser.
			        foreach (RoleUsersDataSet.RoleUserRow rowRoleUser in this.RoleUsersSet.RoleUser)
			        {
				        this.rowRoleUser = rowRoleUser;
			            if (Helpers.IsRowChanged(rowRoleUser))
			            {
				            // Must run before the branch. It sets Gx_mode and _Gxremove and, for a
				            // deleted row, swaps rowRoleUser for a copy of its original values.
				            ReadRowRoleuser();
			                if (rowRoleUser.RowState == DataRowState.Added)
			                {
				                InsertRoleuser();
							}
							else 
							{
							    if (this._Gxremove)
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
					// The cache and AcceptChanges are updated only after Commit, so a failed Commit
					// leaves the pending changes in the data set.
					connDefault.Commit();
					EnterpriseLibrary.Instance.GetCache().Update(this.RoleUsersSet, (long)Configuration.Cache.PrettyOften);
					dataSet.AcceptChanges();
				}
				catch (Exception)
				{
					// Any failure, including the lock, changed-row and key exceptions raised by
					// the checks, undoes every statement of this call; `throw;` then rethrows the
					// exception with its stack trace intact.
					connDefault.Rollback();
					throw;
				}
				finally
				{
				    Cleanup();
				}
			}
			else
			{
			    // Reached when dataSet is not a RoleUsersDataSet; the message comes from the
			    // "nulldset" resource.
			    throw new ArgumentException(resourceManager.GetString("nulldset"));
			}
			
			return 0;
        }

        /// <summary>
        /// Adds the current row to the table; LoadDataRoleuser calls it once per scanned record.
        /// </summary>
        private void LoadRowRoleuser()
        {
            AddRowRoleuser();
        }

        /// <summary>
        /// Fields of a Deleted DataRow cannot be read through its current version, so the row is
        /// replaced by a copy of its original values before its key columns are used.
        /// </summary>
        private void ReadRowRoleuser()
        {
            this.Gx_mode = Utils.Mode.FromRowState(rowRoleUser.RowState);
	        this._Gxremove = rowRoleUser.RowState == DataRowState.Deleted;
			if (this._Gxremove)
			{
			    rowRoleUser = (RoleUsersDataSet.RoleUserRow)Vallevan.Utils.DataSetUtil.CloneOriginalDataRow(rowRoleUser);
			}
		}

        /// <summary>
        /// Copies the user's name and full name into the current row when the user exists; a
        /// missing user leaves those columns untouched.
        /// </summary>
        private void LoadRoleuser()
        {
	        scmdbuf = "SELECT `UserName`, `UserFullName` FROM `User` WHERE `UserId` = @UserId " ;
	            ReadWriteCommand cmCommoncmdSelect1 = connDefault.GetCommand(scmdbuf, false);
	        if (cmCommoncmdSelect1.IDbCommand.Parameters.Count == 0)
	        {
                cmCommoncmdSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", DbType.Int32));
	        }
            cmCommoncmdSelect1.SetParameter(0, this.rowRoleUser["UserId"]);
			IDataReader CommoncmdSelect1 = cmCommoncmdSelect1.FetchData();
        	if (cmCommoncmdSelect1.HasMoreRows)
        	{
				rowRoleUser["UserName"] = dsDefault.Db.GetString(CommoncmdSelect1, 0);
				rowRoleUser["UserFullName"] = dsDefault.Db.GetStringNE(CommoncmdSelect1, 1);
			}
			CommoncmdSelect1.Close();
        }

        /// <summary>
        /// Like LoadRoleuser, but a missing `User` row raises UserForeignKeyNotFoundException after
        /// the reader is closed. Insert and update run this before writing.
        /// </summary>
        private void CheckExtendedTableRoleuser()
        {
	        scmdbuf = "SELECT `UserName`, `UserFullName` FROM `User` WHERE `UserId` = @UserId " ;
	            ReadWriteCommand cmCommoncmdSelect1 = connDefault.GetCommand(scmdbuf, false);
	        if (cmCommoncmdSelect1.IDbCommand.Parameters.Count == 0)
	        {
                cmCommoncmdSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", DbType.Int32));
	        }
            cmCommoncmdSelect1.SetParameter(0, this.rowRoleUser["UserId"]);
			IDataReader CommoncmdSelect1 = cmCommoncmdSelect1.FetchData();
        	if (!cmCommoncmdSelect1.HasMoreRows)
        	{
				CommoncmdSelect1.Close();
				throw new RoleUsersDataAdapter.UserForeignKeyNotFoundException(String.Format(CultureInfo.InvariantCulture, resourceManager.GetString("inex"),
				resourceManagerTables.GetString("User")));
			}
			rowRoleUser["UserName"] = dsDefault.Db.GetString(CommoncmdSelect1, 0);
			rowRoleUser["UserFullName"] = dsDefault.Db.GetStringNE(CommoncmdSelect1, 1);
			CommoncmdSelect1.Close();
        }

        /// <summary>
        /// Runs only after an insert reports a foreign-key error, and it always throws. When the
        /// role is missing it raises RoleForeignKeyNotFoundException; otherwise it raises the
        /// generic ForeignKeyNotFoundException with the "refinterror" message.
        /// </summary>
        private void CheckIntegrityErrorsRoleuser()
        {
	        scmdbuf = "SELECT `RoleId` FROM `Role` WHERE `RoleId` = @RoleId " ;
	            ReadWriteCommand cmCommoncmdSelect2 = connDefault.GetCommand(scmdbuf, false);
	        if (cmCommoncmdSelect2.IDbCommand.Parameters.Count == 0)
	        {
                cmCommoncmdSelect2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleId", DbType.Int32));
	        }
            cmCommoncmdSelect2.SetParameter(0, this.rowRoleUser["RoleId"]);
			IDataReader CommoncmdSelect2 = cmCommoncmdSelect2.FetchData();
        	if (!cmCommoncmdSelect2.HasMoreRows)
        	{
				CommoncmdSelect2.Close();
				throw new RoleUsersDataAdapter.RoleForeignKeyNotFoundException(String.Format(CultureInfo.InvariantCulture, resourceManager.GetString("inex"),
				resourceManagerTables.GetString("Role")));
			}
			CommoncmdSelect2.Close();
	        throw new RoleUsersDataAdapter.ForeignKeyNotFoundException(resourceManager.GetString("refinterror"));
		}

			
		/// <summary>
		/// Looks up one link by both keys and sets RcdFound6. When the link is found it pulls in
		/// the user's names, switching Gx_mode to Select for the lookup and then restoring it from
		/// sMode6.
		/// </summary>
		private void GetByPrimaryKey()
		{
			scmdbuf = "SELECT `RoleId`, `UserId` FROM `RoleUser` WHERE `RoleId` = @RoleId AND `UserId` = @UserId " ;
			            ReadWriteCommand cmCommoncmdSelect3 = connDefault.GetCommand(scmdbuf, false);
            if (cmCommoncmdSelect3.IDbCommand.Parameters.Count == 0)
            {
                cmCommoncmdSelect3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleId", DbType.Int32));
                cmCommoncmdSelect3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", DbType.Int32));
            }
            cmCommoncmdSelect3.SetParameter(0, this.rowRoleUser["RoleId"]);
            cmCommoncmdSelect3.SetParameter(1, this.rowRoleUser["UserId"]);
			IDataReader CommoncmdSelect3 = cmCommoncmdSelect3.FetchData();
			if (cmCommoncmdSelect3.HasMoreRows)
			{
				RcdFound6 = 1;
				rowRoleUser["RoleId"] = dsDefault.Db.GetInt32(CommoncmdSelect3, 0);
				rowRoleUser["UserId"] = dsDefault.Db.GetInt32(CommoncmdSelect3, 1);
				this.sMode6 = Gx_mode;
				this.Gx_mode = StatementType.Select;
				LoadRoleuser();
				this.Gx_mode = this.sMode6;
			}
			else
			{
				RcdFound6 = 0;
			}
			CommoncmdSelect3.Close();
				
        }
		
        /// <summary>
        /// Runs for every mode except Insert. Inside the open transaction, SELECT ... FOR UPDATE
        /// locks the key row. When the command reports Locked it raises
        /// RoleUserDataLockedException, and a row that no longer exists raises
        /// RoleUserDataChangedException.
        /// </summary>
        private void CheckOptimisticConcurrencyRoleuser()
        {
			if (Gx_mode != StatementType.Insert)
			{
				scmdbuf = "SELECT `RoleId`, `UserId` FROM `RoleUser` WHERE `RoleId` = @RoleId AND `UserId` = @UserId  FOR UPDATE " ;
				ReadWriteCommand cmCommoncmdSelect4 = connDefault.GetCommand(scmdbuf, false);
                if (cmCommoncmdSelect4.IDbCommand.Parameters.Count == 0)
                {
                    cmCommoncmdSelect4.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleId", DbType.Int32));
                    cmCommoncmdSelect4.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", DbType.Int32));
                }
                cmCommoncmdSelect4.SetParameter(0, this.rowRoleUser["RoleId"]);
                cmCommoncmdSelect4.SetParameter(1, this.rowRoleUser["UserId"]);
				IDataReader CommoncmdSelect4 = cmCommoncmdSelect4.FetchData();
	            if (cmCommoncmdSelect4.Locked)
	            {
					CommoncmdSelect4.Close();
					throw new RoleUsersDataAdapter.RoleUserDataLockedException(String.Format(CultureInfo.InvariantCulture, resourceManager.GetString("lock"),
					resourceManagerTables.GetString("RoleUser")));
				}
				if (!cmCommoncmdSelect4.HasMoreRows)
				{
					CommoncmdSelect4.Close();
					throw new RoleUsersDataAdapter.RoleUserDataChangedException(String.Format(CultureInfo.InvariantCulture, resourceManager.GetString("waschg"),
					resourceManagerTables.GetString("RoleUser")));
				}
				CommoncmdSelect4.Close();
			}
        }

        /// <summary>
        /// Order: lock check, User lookup (which also fills the name columns), RoleUserUpdating,
        /// then the INSERT, RoleUserUpdated and the level reset. A rejected insert throws before
        /// RoleUserUpdated is raised.
        /// </summary>
        private void InsertRoleuser()
        {
			CheckOptimisticConcurrencyRoleuser();
            CheckExtendedTableRoleuser();
            AfterConfirmRoleuser();
	        scmdbuf = "INSERT INTO `RoleUser` (`RoleId`, `UserId`) VALUES (@RoleId, @UserId)";
            ReadWriteCommand cmRoleUserInsert1 = connDefault.GetCommand(scmdbuf, false);
            if (cmRoleUserInsert1.IDbCommand.Parameters.Count == 0)
            {
                cmRoleUserInsert1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleId", DbType.Int32));
                cmRoleUserInsert1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", DbType.Int32));
            }
            // Both mask bits are set before execution, and the outcome is read afterward from
            // DupKey and ForeignKeyError.
            cmRoleUserInsert1.ErrorMask = cmRoleUserInsert1.ErrorMask | ErrorMask.ExecuteStmt_IntegrityError;
            cmRoleUserInsert1.ErrorMask = cmRoleUserInsert1.ErrorMask | ErrorMask.ExecuteStmt_DupKey;
            cmRoleUserInsert1.SetParameter(0, this.rowRoleUser["RoleId"]);
            cmRoleUserInsert1.SetParameter(1, this.rowRoleUser["UserId"]);
            cmRoleUserInsert1.ExecuteStmt();
            // A pair already present in `RoleUser` ends here with RoleUserDuplicateKeyException
            // and the "noupdate" message.
            if (cmRoleUserInsert1.DupKey)
            {
				throw new RoleUsersDataAdapter.RoleUserDuplicateKeyException(resourceManager.GetString("noupdate"));
            }
			if (cmRoleUserInsert1.ForeignKeyError)
			{
				CheckIntegrityErrorsRoleuser();
			}
			OnRoleUserUpdated(new RoleUserEventArgs(rowRoleUser, StatementType.Insert));
     		EndLevelRoleuser();
        }
        /// <summary>
        /// Runs the lock check and User lookup and raises both events with StatementType.Update; it
        /// issues no write statement of its own.
        /// </summary>
        private void UpdateRoleuser()
        {
			CheckOptimisticConcurrencyRoleuser();
            CheckExtendedTableRoleuser();
            AfterConfirmRoleuser();
			OnRoleUserUpdated(new RoleUserEventArgs(rowRoleUser, StatementType.Update));
     		EndLevelRoleuser();
        }

        /// <summary>
        /// Gx_mode is set to Delete first, so the lock check runs and RoleUserUpdating reports
        /// Delete.
        /// </summary>
        private void Delete()
        {
			Gx_mode = StatementType.Delete;
            CheckOptimisticConcurrencyRoleuser();
            OnDeleteControlsRoleuser();
            AfterConfirmRoleuser();
	        scmdbuf = "DELETE FROM `RoleUser`  WHERE `RoleId` = @RoleId AND `UserId` = @UserId";
            ReadWriteCommand cmRoleUserDelete1 = connDefault.GetCommand(scmdbuf, false);
            if (cmRoleUserDelete1.IDbCommand.Parameters.Count == 0)
            {
                cmRoleUserDelete1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleId", DbType.Int32));
                cmRoleUserDelete1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", DbType.Int32));
            }
            cmRoleUserDelete1.ErrorMask = cmRoleUserDelete1.ErrorMask | ErrorMask.ExecuteStmt_IntegrityError;
            cmRoleUserDelete1.SetParameter(0, this.rowRoleUser["RoleId"]);
            cmRoleUserDelete1.SetParameter(1, this.rowRoleUser["UserId"]);
			cmRoleUserDelete1.ExecuteStmt();
			OnRoleUserUpdated(new RoleUserEventArgs(rowRoleUser, StatementType.Delete));
			// Called on the copy made by ReadRowRoleuser, which is the row rowRoleUser now holds.
			rowRoleUser.Delete();
			this.sMode6 = Gx_mode;
			Gx_mode = StatementType.Delete;
			EndLevelRoleuser();
			Gx_mode = this.sMode6;
        }

        /// <summary>
        /// Before a delete, fills the name columns of the row copy when the user exists. A missing
        /// user raises no error, so links to removed users can still be deleted.
        /// </summary>
        private void OnDeleteControlsRoleuser()
        {
	        scmdbuf = "SELECT `UserName`, `UserFullName` FROM `User` WHERE `UserId` = @UserId " ;
	            ReadWriteCommand cmCommoncmdSelect5 = connDefault.GetCommand(scmdbuf, false);
	        if (cmCommoncmdSelect5.IDbCommand.Parameters.Count == 0)
	        {
                cmCommoncmdSelect5.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", DbType.Int32));
	        }
            cmCommoncmdSelect5.SetParameter(0, this.rowRoleUser["UserId"]);
			IDataReader CommoncmdSelect5 = cmCommoncmdSelect5.FetchData();
        	if (cmCommoncmdSelect5.HasMoreRows)
        	{
				rowRoleUser["UserName"] = dsDefault.Db.GetString(CommoncmdSelect5, 0);
				rowRoleUser["UserFullName"] = dsDefault.Db.GetStringNE(CommoncmdSelect5, 1);
			}
			CommoncmdSelect5.Close();
        }

        /// <summary>
        /// Only resets IsModified; the insert, update and delete paths each finish with it.
        /// </summary>
        private void EndLevelRoleuser()
        {
            IsModified = 0;
        }

        /// <summary>
        /// Builds the joined SELECT for both keys, binds them from rowRoleUser and positions on the
        /// first result. A maxRows below 0 drops LIMIT; startRow 0 gives LIMIT maxRows, and any
        /// other startRow gives LIMIT startRow,maxRows. Example: startRow 40 and maxRows 20 give
        /// LIMIT 40,20.
        /// </summary>
        private void ScanByRoleIdUserId(int startRow, int maxRows)
        {
				m_WhereString = " WHERE TM1.`RoleId` = @RoleId and TM1.`UserId` = @UserId";
	            if (maxRows >= 0)
	            {
	                if (startRow == 0)
	                {
						// The INNER JOIN leaves out links whose user is not in `User`.
						scmdbuf = " SELECT " + m_SelectString6 +" FROM (`RoleUser` TM1 INNER JOIN `User` T2 ON T2.`UserId` = TM1.`UserId`)" + m_WhereString +" ORDER BY TM1.`RoleId`, TM1.`UserId` LIMIT " + maxRows.ToString();
					}
					else
					{
						scmdbuf = " SELECT " + m_SelectString6 +" FROM (`RoleUser` TM1 INNER JOIN `User` T2 ON T2.`UserId` = TM1.`UserId`)" + m_WhereString +" ORDER BY TM1.`RoleId`, TM1.`UserId` LIMIT " + startRow.ToString() +"," + maxRows.ToString();
					}
	            }
				else
				{
					scmdbuf = "SELECT " + m_SelectString6 +" FROM (`RoleUser` TM1 INNER JOIN `User` T2 ON T2.`UserId` = TM1.`UserId`)" + m_WhereString +" ORDER BY TM1.`RoleId`, TM1.`UserId` ";
				}
	            cmRoleUserSelect6 = connDefault.GetCommand(scmdbuf, false);
            if (this.cmRoleUserSelect6.IDbCommand.Parameters.Count == 0)
            {
                this.cmRoleUserSelect6.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleId", DbType.Int32));
                this.cmRoleUserSelect6.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", DbType.Int32));
            }
            cmRoleUserSelect6.SetParameter(0, this.rowRoleUser["RoleId"]);
            cmRoleUserSelect6.SetParameter(1, this.rowRoleUser["UserId"]);
			RoleUserSelect6 = cmRoleUserSelect6.FetchData();
			// Reset before ScanLoadRoleuser, which sets it back to 1 only when the command reports
			// a current row.
			RcdFound6 = 0;
            ScanLoadRoleuser();
        }

        /// <summary>
        /// Same query shape as ScanByRoleIdUserId, with only the UserId filter and one parameter.
        /// </summary>
        private void ScanByUserId(int startRow, int maxRows)
        {
				m_WhereString = " WHERE TM1.`UserId` = @UserId";
	            if (maxRows >= 0)
	            {
	                if (startRow == 0)
	                {
						scmdbuf = " SELECT " + m_SelectString6 +" FROM (`RoleUser` TM1 INNER JOIN `User` T2 ON T2.`UserId` = TM1.`UserId`)" + m_WhereString +" ORDER BY TM1.`RoleId`, TM1.`UserId` LIMIT " + maxRows.ToString();
					}
					else
					{
						scmdbuf = " SELECT " + m_SelectString6 +" FROM (`RoleUser` TM1 INNER JOIN `User` T2 ON T2.`UserId` = TM1.`UserId`)" + m_WhereString +" ORDER BY TM1.`RoleId`, TM1.`UserId` LIMIT " + startRow.ToString() +"," + maxRows.ToString();
					}
	            }
				else
				{
					scmdbuf = "SELECT " + m_SelectString6 +" FROM (`RoleUser` TM1 INNER JOIN `User` T2 ON T2.`UserId` = TM1.`UserId`)" + m_WhereString +" ORDER BY TM1.`RoleId`, TM1.`UserId` ";
				}
	            cmRoleUserSelect6 = connDefault.GetCommand(scmdbuf, false);
            if (this.cmRoleUserSelect6.IDbCommand.Parameters.Count == 0)
            {
                this.cmRoleUserSelect6.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", DbType.Int32));
            }
            cmRoleUserSelect6.SetParameter(0, this.rowRoleUser["UserId"]);
			RoleUserSelect6 = cmRoleUserSelect6.FetchData();
			RcdFound6 = 0;
            ScanLoadRoleuser();
        }

        /// <summary>
        /// Same query shape as ScanByRoleIdUserId, with only the RoleId filter and one parameter.
        /// </summary>
        private void ScanByRoleId(int startRow, int maxRows)
        {
				m_WhereString = " WHERE TM1.`RoleId` = @RoleId";
	            if (maxRows >= 0)
	            {
	                if (startRow == 0)
	                {
						scmdbuf = " SELECT " + m_SelectString6 +" FROM (`RoleUser` TM1 INNER JOIN `User` T2 ON T2.`UserId` = TM1.`UserId`)" + m_WhereString +" ORDER BY TM1.`RoleId`, TM1.`UserId` LIMIT " + maxRows.ToString();
					}
					else
					{
						scmdbuf = " SELECT " + m_SelectString6 +" FROM (`RoleUser` TM1 INNER JOIN `User` T2 ON T2.`UserId` = TM1.`UserId`)" + m_WhereString +" ORDER BY TM1.`RoleId`, TM1.`UserId` LIMIT " + startRow.ToString() +"," + maxRows.ToString();
					}
	            }
				else
				{
					scmdbuf = "SELECT " + m_SelectString6 +" FROM (`RoleUser` TM1 INNER JOIN `User` T2 ON T2.`UserId` = TM1.`UserId`)" + m_WhereString +" ORDER BY TM1.`RoleId`, TM1.`UserId` ";
				}
	            cmRoleUserSelect6 = connDefault.GetCommand(scmdbuf, false);
            if (this.cmRoleUserSelect6.IDbCommand.Parameters.Count == 0)
            {
                this.cmRoleUserSelect6.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleId", DbType.Int32));
            }
            cmRoleUserSelect6.SetParameter(0, this.rowRoleUser["RoleId"]);
			RoleUserSelect6 = cmRoleUserSelect6.FetchData();
			RcdFound6 = 0;
            ScanLoadRoleuser();
        }

        /// <summary>
        /// Unfiltered scan; with no WHERE clause the command takes no parameters.
        /// </summary>
        private void ScanStartRoleuser(int startRow, int maxRows)
        {
				m_WhereString = "";
	            if (maxRows >= 0)
	            {
	                if (startRow == 0)
	                {
						scmdbuf = " SELECT " + m_SelectString6 +" FROM (`RoleUser` TM1 INNER JOIN `User` T2 ON T2.`UserId` = TM1.`UserId`)" + m_WhereString +" ORDER BY TM1.`RoleId`, TM1.`UserId` LIMIT " + maxRows.ToString();
					}
					else
					{
						scmdbuf = " SELECT " + m_SelectString6 +" FROM (`RoleUser` TM1 INNER JOIN `User` T2 ON T2.`UserId` = TM1.`UserId`)" + m_WhereString +" ORDER BY TM1.`RoleId`, TM1.`UserId` LIMIT " + startRow.ToString() +"," + maxRows.ToString();
					}
	            }
				else
				{
					scmdbuf = "SELECT " + m_SelectString6 +" FROM (`RoleUser` TM1 INNER JOIN `User` T2 ON T2.`UserId` = TM1.`UserId`)" + m_WhereString +" ORDER BY TM1.`RoleId`, TM1.`UserId` ";
				}
	            cmRoleUserSelect6 = connDefault.GetCommand(scmdbuf, false);
            RoleUserSelect6 = cmRoleUserSelect6.FetchData();
            RcdFound6 = 0;
            ScanLoadRoleuser();
        }

        /// <summary>
        /// Advances the shared reader and stores Read's result in HasMoreRows. Once the results run
        /// out, RcdFound6 stays 0 and LoadDataRoleuser stops.
        /// </summary>
        private void ScanNextRoleuser()
        {
            cmRoleUserSelect6.HasMoreRows = RoleUserSelect6.Read();
            RcdFound6 = 0;
            ScanLoadRoleuser();
        }

        /// <summary>
        /// Copies the reader's current record into rowRoleUser when there is one; Gx_mode is set to
        /// Select either way.
        /// </summary>
        private void ScanLoadRoleuser()
        {
            this.Gx_mode = StatementType.Select;
            if (cmRoleUserSelect6.HasMoreRows)
            {
				RcdFound6 = 1;
				rowRoleUser["UserName"] = dsDefault.Db.GetString(RoleUserSelect6, 0);
				rowRoleUser["UserFullName"] = dsDefault.Db.GetStringNE(RoleUserSelect6, 1);
				rowRoleUser["RoleId"] = dsDefault.Db.GetInt32(RoleUserSelect6, 2);
				rowRoleUser["UserId"] = dsDefault.Db.GetInt32(RoleUserSelect6, 3);
				rowRoleUser["UserName"] = dsDefault.Db.GetString(RoleUserSelect6, 0);
				rowRoleUser["UserFullName"] = dsDefault.Db.GetStringNE(RoleUserSelect6, 1);
            }
        }

        /// <summary>
        /// Closes the scan reader. LoadDataRoleuser calls it on every path, including an empty
        /// result.
        /// </summary>
        private void ScanEndRoleuser()
        {
            RoleUserSelect6.Close();
        }
        /// <summary>
        /// Raises RoleUserUpdating with the current row and Gx_mode, just before the statement of
        /// each write path.
        /// </summary>
        private void AfterConfirmRoleuser()
        {
			OnRoleUserUpdating(new RoleUserEventArgs(rowRoleUser, Gx_mode));
        }

        private void CreateNewRowRoleuser()
        {
			rowRoleUser = RoleUsersSet.RoleUser.NewRoleUserRow();
        }

        /// <summary>
        /// Prepares a fresh row and suspends index and constraint upkeep with BeginLoadData while
        /// the scan loads rows. It then ends the load and puts EnforceConstraints back to the value
        /// it had before.
        /// </summary>
        private void LoadChildRoleuser(int startRow, int maxRows)
        {
            CreateNewRowRoleuser();
			bool isEnforced = RoleUsersSet.EnforceConstraints;
            RoleUsersSet.RoleUser.BeginLoadData();
            ScanStartRoleuser(startRow, maxRows);
            LoadDataRoleuser(maxRows);
            RoleUsersSet.RoleUser.EndLoadData();
            RoleUsersSet.EnforceConstraints = isEnforced;
        }

        /// <summary>
        /// Loads up to maxRows records, starting from the one the scan is positioned on. The loop
        /// counts added rows in scanned and stops when none remain or scanned reaches maxRows; with
        /// maxRows -1 the count never matches, so every row is read. Example: maxRows 2 with three
        /// rows adds two, and the reader stays open until ScanEndRoleuser.
        /// </summary>
        private void LoadDataRoleuser(int maxRows)
        {
        	int scanned = 0;
			if (RcdFound6 != 0)
			{
			    // Re-copies the current record into the row prepared by the caller before the loop
			    // adds it.
			    ScanLoadRoleuser();
				while ((this.RcdFound6 != 0) && (scanned != maxRows))
				{
				    scanned++;
				    LoadRowRoleuser();
					// Each added row stays in the table, so a new detached row is made before the
					// next record is read into it.
					CreateNewRowRoleuser();
					ScanNextRoleuser();
				}
			}
			// The final ScanNextRoleuser leaves RcdFound6 at 0 once the rows run out, so it is set
			// back to 1 here to report that rows were loaded.
			if (scanned > 0)
			{
				RcdFound6 = 1;
			}
            ScanEndRoleuser();
        }

        /// <summary>
        /// Same load frame as LoadChildRoleuser, but it reuses the row that already holds the key
        /// values instead of creating one first.
        /// </summary>
        private void LoadByRoleIdUserId(int startRow, int maxRows)
        {
			bool isEnforced = RoleUsersSet.EnforceConstraints;
            RoleUsersSet.RoleUser.BeginLoadData();
            ScanByRoleIdUserId(startRow, maxRows);
            LoadDataRoleuser(maxRows);
            RoleUsersSet.RoleUser.EndLoadData();
            RoleUsersSet.EnforceConstraints = isEnforced;
        }

        private void LoadByRoleId(int startRow, int maxRows)
        {
			bool isEnforced = RoleUsersSet.EnforceConstraints;
            RoleUsersSet.RoleUser.BeginLoadData();
            ScanByRoleId(startRow, maxRows);
            LoadDataRoleuser(maxRows);
            RoleUsersSet.RoleUser.EndLoadData();
            RoleUsersSet.EnforceConstraints = isEnforced;
        }

        private void LoadByUserId(int startRow, int maxRows)
        {
			bool isEnforced = RoleUsersSet.EnforceConstraints;
            RoleUsersSet.RoleUser.BeginLoadData();
            ScanByUserId(startRow, maxRows);
            LoadDataRoleuser(maxRows);
            RoleUsersSet.RoleUser.EndLoadData();
            RoleUsersSet.EnforceConstraints = isEnforced;
        }

        /// <summary>
        /// AddRoleUserRow puts the row into the table in Added state, where it stays until the
        /// caller's AcceptChanges.
        /// </summary>
        private void AddRowRoleuser()
        {
            RoleUsersSet.RoleUser.AddRoleUserRow(rowRoleUser);
        }

        /// <summary>
        /// add and remove are marked Synchronized, which locks on this instance while the handler
        /// list changes.
        /// </summary>
        public event RoleUserUpdateEventHandler RoleUserUpdated
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                roleUserUpdatedHandler += value;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                roleUserUpdatedHandler -= value;
            }

        }

        /// <summary>
        /// Handlers run synchronously inside the open transaction. An exception from one propagates
        /// to Update, which rolls back.
        /// </summary>
        private void OnRoleUserUpdated(RoleUserEventArgs e)
        {
            if (roleUserUpdatedHandler != null)
            {
                roleUserUpdatedHandler(this, e);
            }
        }

        public event RoleUserUpdateEventHandler RoleUserUpdating
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                roleUserUpdatingHandler += value;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                roleUserUpdatingHandler -= value;
            }

        }

        private void OnRoleUserUpdating(RoleUserEventArgs e)
        {
            if (roleUserUpdatingHandler != null)
            {
                roleUserUpdatingHandler(this, e);
            }
        }

        /// <summary>
        /// Disposes the DataStore built by InitializeMembers; the next operation builds a new one.
        /// </summary>
        protected void Cleanup()
        {
			dsDefault.Dispose();
		}

        /// <summary>
        /// Resets the scan, count and removal fields so values from an earlier call do not carry
        /// into this one, and loads the two resource managers used for messages.
        /// </summary>
        private void Initialize()
        {
            resourceManager = Vallevan.Utils.ResourceManager.Instance;
            resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", System.Reflection.Assembly.GetExecutingAssembly());
            RcdFound6 = 0;
            scmdbuf = "";
            recordCount = 0;
            _Gxremove = false;
            IsModified = 0;
            m_WhereString = "";
            // An explicit Transaction that differs from the last slot value is kept. Otherwise the
            // value in the thread's named data slot replaces it, and that value is null when
            // nothing was stored there.
            if (Transaction == null || Transaction == m_SlotTransaction)
            {
                Transaction = m_SlotTransaction = (IDbTransaction)System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
            }
        }

        /// <summary>
        /// Thrown by Fill(dataSet, roleId, userId) when no link has both keys.
        /// </summary>
        [Serializable]
        public class RoleUserNotFoundException : DataNotFoundException
        {
            public RoleUserNotFoundException() { }
            public RoleUserNotFoundException(string message) : base(message) { }
            public RoleUserNotFoundException(string message, System.Exception inner) : base(message, inner) { }
            protected RoleUserNotFoundException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
                : base(info, context) { }
        }

        /// <summary>
        /// Thrown when the UserId of a row being inserted or updated has no `User` row.
        /// </summary>
        [Serializable]
        public class UserForeignKeyNotFoundException : Vallevan.ForeignKeyNotFoundException
        {
            public UserForeignKeyNotFoundException() { }
            public UserForeignKeyNotFoundException(string message) : base(message) { }
            public UserForeignKeyNotFoundException(string message, System.Exception inner) : base(message, inner) { }
            protected UserForeignKeyNotFoundException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
                : base(info, context) { }
        }

        /// <summary>
        /// Thrown after a rejected insert when the RoleId has no `Role` row.
        /// </summary>
        [Serializable]
        public class RoleForeignKeyNotFoundException : Vallevan.ForeignKeyNotFoundException
        {
            public RoleForeignKeyNotFoundException() { }
            public RoleForeignKeyNotFoundException(string message) : base(message) { }
            public RoleForeignKeyNotFoundException(string message, System.Exception inner) : base(message, inner) { }
            protected RoleForeignKeyNotFoundException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
                : base(info, context) { }
        }

        /// <summary>
        /// Thrown after a rejected insert when the role is found; the error is then reported with
        /// the generic "refinterror" message.
        /// </summary>
        [Serializable]
        public class ForeignKeyNotFoundException : Vallevan.ForeignKeyNotFoundException
        {
            public ForeignKeyNotFoundException() { }
            public ForeignKeyNotFoundException(string message) : base(message) { }
            public ForeignKeyNotFoundException(string message, System.Exception inner) : base(message, inner) { }
            protected ForeignKeyNotFoundException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
                : base(info, context) { }
        }

        /// <summary>
        /// Thrown when the FOR UPDATE check reports the row locked.
        /// </summary>
        [Serializable]
        public class RoleUserDataLockedException : DataLockedException
        {
            public RoleUserDataLockedException() { }
            public RoleUserDataLockedException(string message) : base(message) { }
            public RoleUserDataLockedException(string message, System.Exception inner) : base(message, inner) { }
            protected RoleUserDataLockedException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
                : base(info, context) { }
        }

        /// <summary>
        /// Thrown when the row to update or delete is no longer in the table.
        /// </summary>
        [Serializable]
        public class RoleUserDataChangedException : DataChangedException
        {
            public RoleUserDataChangedException() { }
            public RoleUserDataChangedException(string message) : base(message) { }
            public RoleUserDataChangedException(string message, System.Exception inner) : base(message, inner) { }
            protected RoleUserDataChangedException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
                : base(info, context) { }
        }

        /// <summary>
        /// Thrown when an insert reports a duplicate key.
        /// </summary>
        [Serializable]
        public class RoleUserDuplicateKeyException : DuplicateKeyException
        {
            public RoleUserDuplicateKeyException() { }
            public RoleUserDuplicateKeyException(string message) : base(message) { }
            public RoleUserDuplicateKeyException(string message, System.Exception inner) : base(message, inner) { }
            protected RoleUserDuplicateKeyException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
                : base(info, context) { }
        }

        // Table
        private System.Resources.ResourceManager resourceManager;
        /// <summary>
        /// Resource set "Vallevan.Tables" in this assembly, supplying the table names placed into
        /// messages.
        /// </summary>
        private System.Resources.ResourceManager resourceManagerTables;
        /// <summary>
        /// Built anew by InitializeMembers and disposed by Cleanup.
        /// </summary>
        private DataStore dsDefault;
        /// <summary>
        /// Connection obtained from dsDefault for the current transaction; every command of a call
        /// is created on it.
        /// </summary>
        private ReadWriteConnection connDefault;

        // GetInternalRecordCountByRoleId
        private ReadWriteCommand cmRoleUserSelect1;
        private IDataReader RoleUserSelect1;

        // GetInternalRecordCountByUserId
        private ReadWriteCommand cmRoleUserSelect2;
        private IDataReader RoleUserSelect2;

        // GetInternalRecordCount
        private ReadWriteCommand cmRoleUserSelect3;
        private IDataReader RoleUserSelect3;

        // Scans
        private ReadWriteCommand cmRoleUserSelect6;
        /// <summary>
        /// Reader shared by the scan builders, ScanNextRoleuser, ScanLoadRoleuser and
        /// ScanEndRoleuser; it stays open across the whole load loop.
        /// </summary>
        private IDataReader RoleUserSelect6;
        /// <summary>
        /// Saves Gx_mode while GetByPrimaryKey or Delete switches it temporarily.
        /// </summary>
        private StatementType sMode6;

        /// <summary>
        /// Statement type of the current row. ReadRowRoleuser takes it from the row state, Delete
        /// forces it to Delete and the scans set it to Select; it is passed to RoleUserUpdating.
        /// </summary>
        private StatementType Gx_mode;
    }
}
