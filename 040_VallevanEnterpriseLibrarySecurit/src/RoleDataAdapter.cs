/*
 * Loads and saves rows of the Oracle Role table for a typed RoleDataSet. Each public fill first
 * asks the shared EnterpriseLibrary cache for a result keyed by method name, key values and page
 * bounds. On a miss it calls InitializeMembers, opens a connection from the DataStore and builds a
 * rownum-paged query. It copies each reader row into the shared rowRole field, adds it to the
 * table, caches the result and disposes the store in Cleanup. Update walks the changed rows in one
 * transaction, checks each against a locked copy of the database row, runs INSERT, UPDATE or
 * DELETE, and raises RoleUpdating before and RoleUpdated after each statement.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Configuration;
using System.Reflection;
using System.Resources;
using Vallevan.Data;
using Vallevan.Utils;
using Vallevan.Caching;
using Vallevan.EnterpriseLibrary;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle
{
	/// <summary>
	/// Data-Source : Role
	/// </summary>
	public class RoleDataAdapter : System.Data.IDataAdapter, Vallevan.EnterpriseLibrary.Security.Database.DataSets.IRoleDataAdapter
	{
		#region CLASS MEMBERS

		/// <summary>
		/// Data set the current call reads into or writes from; InitializeMembers sets a fresh
		/// empty one, and each public method then replaces it with its own argument.
		/// </summary>
		Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet RoleSet;
		/// <summary>
		/// Backs the Transaction property; every load, count and save passes it to
		/// GetReadWriteConnection.
		/// </summary>
		IDbTransaction daCurrentTransaction;
		/// <summary>
		/// The transaction Initialize last took from the thread's named data slot, kept so
		/// Initialize can tell a slot-supplied transaction from one the caller set.
		/// </summary>
		IDbTransaction m_SlotTransaction;

		// ROW VARIABLES
		Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet.RoleRow rowRole = null;

		// PARAMETER VARIABLES
		DbParameter[] fillDataParameters = null;

		// EVENT DELEGATES
		public delegate void RoleUpdateEventHandler(object sender, RoleEventArgs e);
		/// <summary>
		/// Raised after each insert, update or delete statement in Update has run, with the row and
		/// the statement kind.
		/// </summary>
		public event RoleUpdateEventHandler RoleUpdated;
		/// <summary>
		/// Raised through AfterConfirmRole once the concurrency check has passed and before the
		/// statement runs; an exception thrown by a handler reaches Update's catch and rolls the
		/// transaction back.
		/// </summary>
		public event RoleUpdateEventHandler RoleUpdating;

		// COMMAND VARIABLES
		private short RcdFound4;
		/// <summary>
		/// Set to 0 by Initialize and by EndLevelRole.
		/// </summary>
		private short IsModified;
		/// <summary>
		/// Holds the last COUNT(*) result; both count queries write it before returning it.
		/// </summary>
		private int recordCount;
		/// <summary>
		/// SQL text built by the Scan methods, which vary it by the page bounds.
		/// </summary>
		private String scmdbuf;
		/// <summary>
		/// Filter clause placed between the FROM and ORDER BY parts; empty in ScanStartRole so
		/// every row is read.
		/// </summary>
		private String m_WhereString;
		/// <summary>
		/// Set by ReadRowRole when the current row is marked Deleted; Update then sends the row to
		/// Delete.
		/// </summary>
		private bool _Gxremove;

		// UTILITY DATA STORE VARIABLES
		private DataStore dsDefault;

		// WORKVAR VARIABLES
		System.Resources.ResourceManager resourceManager;
		/// <summary>
		/// Resolves table display names for exception messages; created in Initialize from the
		/// executing assembly's resources.
		/// </summary>
		System.Resources.ResourceManager resourceManagerTables;

		#region COMMAND HANDLES
		/// <summary>
		/// Connection obtained from dsDefault at the start of each call; every command in that
		/// call, including Update's transaction, runs on it.
		/// </summary>
		Vallevan.Data.ReadWriteConnection connDefault;
		/// <summary>
		/// Command and reader pairs kept as fields: 1 counts by name, 2 counts all rows, 6 runs the
		/// row scans, and the scan reader stays open across ScanNextRole calls until ScanEndRole
		/// closes it.
		/// </summary>
		Vallevan.Data.ReadWriteCommand cmRoleSelect1;
		IDataReader RoleSelect1;
		Vallevan.Data.ReadWriteCommand cmRoleSelect2;
		IDataReader RoleSelect2;
		Vallevan.Data.ReadWriteCommand cmRoleSelect6;
		IDataReader RoleSelect6;
		#endregion

		#region TABLE STATEMENTS

		#region SELECT: Select TM1.RoleId, TM1.RoleName, TM1.RoleDescription, TM1.RoleIsAdministrator FROM Role TM1  WHERE TM1.RoleName = :RoleName  ORDER BY TM1.RoleId
		/// <summary>
		/// Column list shared by the three Scan methods. It starts with an Oracle optimizer hint,
		/// so it must follow the SELECT keyword directly, and its column order 0 to 3 matches the
		/// ordinals ScanLoadRole reads.
		/// </summary>
		readonly string m_SelectString4 = "/*+ FIRST_ROWS(10) */ TM1.RoleId, TM1.RoleName, TM1.RoleDescription, TM1.RoleIsAdministrator";
		#endregion
		#endregion

		#region TEMP VARIABLES
		/// <summary>
		/// Kind of statement the current row is handled as; the RoleName casing methods act only on
		/// Insert or Update, and CheckOptimisticConcurrencyRole skips its check on Insert.
		/// </summary>
		StatementType Gx_mode;
		/// <summary>
		/// Saves Gx_mode while a step switches it temporarily, so it can be restored afterwards.
		/// </summary>
		private StatementType sMode4;

		// ORIGINAL VARIABLES
		object m__RoleNameOriginal;
		/// <summary>
		/// With the RoleName value above, these are the column values from before the change,
		/// compared with the locked database row to detect edits made by others since the data was
		/// loaded.
		/// </summary>
		object m__RoleDescriptionOriginal;
		object m__RoleIsAdministratorOriginal;

		#endregion
		#endregion

		#region CLASS EVENT ARGS

		/// <summary>
		/// Carries the row being saved and its statement kind to RoleUpdating and RoleUpdated
		/// handlers. Row has a setter, but the adapter does not read it back after raising an
		/// event, so replacing it does not change what gets saved.
		/// </summary>
		public class RoleEventArgs : EventArgs
		{
			private StatementType m_statementType;
			private Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet.RoleRow m_dataRow;

			public RoleEventArgs(Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet.RoleRow row, StatementType statementType)
			{
				m_dataRow = row;
				m_statementType = statementType;
			}

			public StatementType StatementType
			{
				get { return m_statementType; }
			}

			public Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet.RoleRow Row
			{
				get { return m_dataRow; }
				set { m_dataRow = value; }
			}
		}
		#endregion

		#region CLASS INITIALIZER

		/// <summary>
		/// Does no setup; each public method calls InitializeMembers itself, so one adapter can
		/// serve several calls in turn.
		/// </summary>
		public RoleDataAdapter()
		{
		}

		/// <summary>
		/// Resets per-call state: a fresh empty RoleSet, the work fields and transaction through
		/// Initialize, and a new Oracle DataStore built from the configured connection string and
		/// the thread transaction slot name. Callers then set RoleSet to their own data set and
		/// take connDefault from dsDefault; Cleanup disposes the store.
		/// </summary>
		private void InitializeMembers()
		{
			this.RoleSet = new Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet();
			Initialize();
			this.dsDefault = new Vallevan.Data.DataStore(new Vallevan.Data.OracleHandler(), "System.Data.OracleClient", Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle.Configuration.ConnectionString, Vallevan.Data.VallevanTransaction.TransactionSlotName);
		}
		#endregion

		#region IDataAdapter MEMBERS
		/// <summary>
		/// When left null, or still equal to the transaction last read from the thread slot,
		/// Initialize replaces it with the slot's current value; a different transaction set here
		/// is kept.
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
		/// Always reports Passthrough; the setter discards its value.
		/// </summary>
		public MissingMappingAction MissingMappingAction
		{
			get
			{
				return MissingMappingAction.Passthrough;
			}
			set
			{
				// Not supported
			}
		}

		/// <summary>
		/// Always reports Ignore; the setter discards its value.
		/// </summary>
		public MissingSchemaAction MissingSchemaAction
		{
			get
			{
				return MissingSchemaAction.Ignore;
			}
			set
			{
				// Not supported
			}
		}

		/// <summary>
		/// Returns a new empty collection on each get, so mappings added to it have no effect.
		/// </summary>
		public ITableMappingCollection TableMappings
		{
			get
			{
				DataTableMappingCollection dtmc = new DataTableMappingCollection();
				// Table mapping is not supported
				return dtmc;
			}
		}

		/// <summary>
		/// Reads no schema from the database: it only copies the data set's existing tables into a
		/// new array, and schemaType is not used.
		/// </summary>
		public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
		{
			DataTable[] dtA = new DataTable[dataSet.Tables.Count];
			dataSet.Tables.CopyTo(dtA, 0);
			return dtA;
		}
		#endregion

		#region FILL

		/// <summary>
		/// Loads the single role whose id is in the record's RoleId column; Convert.ToInt32 throws
		/// if that column holds DBNull.
		/// </summary>
		public virtual int Fill(Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet dataSet, System.Data.IDataRecord dataRecord)
		{
			return Fill(dataSet, Convert.ToInt32(dataRecord["RoleId"]));
		}

		/// <summary>
		/// Same as the IDataRecord overload, taking RoleId from a DataRow.
		/// </summary>
		public virtual int Fill(Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet dataSet, System.Data.DataRow dataRecord)
		{
			return Fill(dataSet, Convert.ToInt32(dataRecord["RoleId"]));
		}


		/// <summary>
		/// Requires the role to exist: when FillByRoleId returns false, a RoleNotFoundException is
		/// thrown with the "inex" resource string formatted with the table's display name. Returns
		/// 0 on success, not a row count.
		/// </summary>
		public virtual int Fill(Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet dataSet, int roleId)
		{
			if (!FillByRoleId(dataSet, roleId))
				throw new RoleNotFoundException(string.Format(System.Globalization.CultureInfo.InvariantCulture, this.resourceManager.GetString("inex"), this.resourceManagerTables.GetString("Role")));

			return 0;
		}

		public virtual int Fill(Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet dataSet)
		{
			// When GetFillParameters has been called and a value set, this fills one role by the
			// RoleId in its first parameter. With no value set every role is loaded.
			if (fillDataParameters != null && fillDataParameters[0].Value != null)
			{
				// The value is parsed from its text, so 7 and "7" both load role 7; text that is
				// not an integer throws FormatException.
				Fill(dataSet, int.Parse(fillDataParameters[0].Value.ToString()));
			}
			else
			{
				// The unfiltered load is cached with no key names or values; when Retrieve returns
				// true the database is not queried at all.
				if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "Fill", FillMethod.FillMultiple, new string[0], new object[0]))
				{
					try
					{
						InitializeMembers();

						// Order matters: the connection must come after InitializeMembers, which
						// replaces dsDefault, and RoleSet must be reassigned because
						// InitializeMembers set it to a new empty data set.
						this.connDefault = dsDefault.GetReadWriteConnection(Transaction);
						this.RoleSet = dataSet;

						// OPEN CURSORS
						// SCAN TABLES
						LoadChildRole(0, -1);
						// CLOSE CURSORS

						dataSet.AcceptChanges();
						// Stored after AcceptChanges, so the cached rows are in the Unchanged
						// state.
						EnterpriseLibrary.Instance.GetCache().Add(dataSet, "Fill", FillMethod.FillMultiple, new string[0], new object[0], Configuration.Cache.PrettyOften);
					}
					finally
					{
						// Disposes dsDefault even when loading throws; the next call builds a new
						// store in InitializeMembers.
						Cleanup();
					}
				}
			}

			return 0;
		}

		/// <summary>
		/// Returns whether the role exists. On a cache miss it seeds a detached row with the id so
		/// ScanByRoleId can bind :RoleId from it, then loads with maxRows -1, which means no page
		/// limit.
		/// </summary>
		public virtual bool FillByRoleId(Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet dataSet, int roleId)
		{
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillByRoleId", FillMethod.FillSingleByPrimaryKey, new string[] {"RoleId"}, new object[] {roleId}))
			{
			this.InitializeMembers();

			this.connDefault = dsDefault.GetReadWriteConnection(Transaction);
			this.RoleSet = dataSet;
			this.rowRole = RoleSet.Role.NewRoleRow();

			rowRole.RoleId = roleId;
			// OPEN CURSORS
			// SCAN TABLES
				try
				{
					LoadByRoleId(0, -1);
					// CLOSE CURSORS

					dataSet.AcceptChanges();
					// Only a found role is cached, so a missing id is queried again on every call.
					if (this.RcdFound4 != 0)
						EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillByRoleId", FillMethod.FillSingleByPrimaryKey, new string[] {"RoleId"}, new object[] {roleId}, Configuration.Cache.PrettyOften);
			}
			finally
			{
						Cleanup();
					}
				// RcdFound4 is only set on a cache miss. A cache hit returns true, since only a
				// RoleId found in the database is cached.
				if (this.RcdFound4 == 0)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Loads every role whose RoleName equals roleName exactly, ordered by RoleId; the result
		/// is cached under that name even when it is empty. Returns 0, not a row count.
		/// </summary>
		public virtual int FillByRoleName(Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet dataSet, string roleName)
		{
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillByRoleName", FillMethod.FillMultipleByKey, new string[] {"RoleName"}, new object[] {roleName}))
			{
			this.InitializeMembers();

			this.connDefault = dsDefault.GetReadWriteConnection(Transaction);
			this.RoleSet = dataSet;
			this.rowRole = RoleSet.Role.NewRoleRow();

			// The detached row only carries the name to ScanByRoleName, which binds :RoleName from
			// it; ScanLoadRole then overwrites its columns with the first match.
			rowRole.RoleName = roleName;
			// OPEN CURSORS
			// SCAN TABLES
				try
				{
					LoadByRoleName(0, -1);
					// CLOSE CURSORS

					dataSet.AcceptChanges();
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillByRoleName", FillMethod.FillMultipleByKey, new string[] {"RoleName"}, new object[] {roleName}, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
				}

			return 0;
		}

		/// <summary>
		/// Like FillByRoleName but limited to one page: startRow rows are skipped and at most
		/// maxRows loaded. With startRow 20 and maxRows 10 the query keeps rnum 21 to 30. The page
		/// bounds are part of the cache key, so each page is cached separately.
		/// </summary>
		public virtual int FillPageByRoleName(Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet dataSet, string roleName, int startRow, int maxRows)
		{
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPageByRoleName", FillMethod.FillPageByKey, new string[] {"RoleName"}, new object[] {roleName}, startRow, maxRows))
			{
			this.InitializeMembers();

			this.connDefault = dsDefault.GetReadWriteConnection(Transaction);
			this.RoleSet = dataSet;
			this.rowRole = RoleSet.Role.NewRoleRow();

			rowRole.RoleName = roleName;
			// OPEN CURSORS
			// SCAN TABLES
				try
				{
					LoadByRoleName(startRow, maxRows);
					// CLOSE CURSORS

					dataSet.AcceptChanges();
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPageByRoleName", FillMethod.FillPageByKey, new string[] {"RoleName"}, new object[] {roleName}, startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
				}

			return 0;
		}
		#endregion

		#region GET RECORD COUNT

		/// <summary>
		/// Counts roles with the given name between its own InitializeMembers and Cleanup; it
		/// touches no data set.
		/// </summary>
		public virtual int GetRecordCountByRoleName(string roleName)
		{
			int result = 0;

			try
			{
				InitializeMembers();
				result = GetInternalRecordCountByRoleName(roleName);
			}
			finally
			{
				Cleanup();
			}

			return result;
		}

		private int GetInternalRecordCountByRoleName(string roleName)
		{
			connDefault = dsDefault.GetReadWriteConnection(Transaction);
			// The Count check keeps the parameter from being added twice when the command already
			// carries it; values are then set by position, so index 0 must stay :RoleName.
			cmRoleSelect1 = connDefault.GetCommand("SELECT COUNT(*) FROM Role WHERE RoleName = :RoleName " , false);
			if (cmRoleSelect1.IDbCommand.Parameters.Count == 0)
				cmRoleSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleName", DbType.AnsiString, 255));

			cmRoleSelect1.SetParameter(0, roleName);
			///////////////////////////////////////////////////////////////////////////////
			RoleSelect1 = cmRoleSelect1.FetchData();
			// A NULL count is read as 0.
			recordCount = RoleSelect1.IsDBNull(0)?0:RoleSelect1.GetInt32(0);
			RoleSelect1.Close();
			return recordCount;
		}
		#endregion

		#region BEGIN IRoleDataAdapter IMPLEMENTATION

		/// <summary>
		/// Entry point for any DataSet. A RoleDataSet is filled directly; any other data set gets
		/// the roles by Merge from a temporary RoleDataSet, and Merge adds a Role table to it if it
		/// has none.
		/// </summary>
		public virtual int Fill(System.Data.DataSet dataSet)
		{
			RoleSet = dataSet as Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet;
			if (RoleSet != null)
			{
				return Fill(RoleSet);
			}
			else
			{
				RoleSet = new Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet();
				Fill(RoleSet);
				dataSet.Merge(RoleSet);
				return 0;
			}
		}

		/// <summary>
		/// Pages over all roles ordered by RoleId, with the same startRow and maxRows rules as
		/// FillPageByRoleName; a negative maxRows turns paging off and startRow is then ignored.
		/// </summary>
		public virtual int FillPage(Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet dataSet, int startRow, int maxRows)
		{
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPage", FillMethod.FillPage, new string[0], new object[0], startRow, maxRows))
			{
			InitializeMembers();

			connDefault = dsDefault.GetReadWriteConnection(Transaction);
			RoleSet = dataSet;

			// OPEN CURSORS
			// SCAN TABLES
			try
			{
				LoadChildRole(startRow, maxRows);
				// CLOSE CURSORS
				dataSet.AcceptChanges();
				EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPage", FillMethod.FillPage, new string[0], new object[0], startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
				}

			return 0;
		}

		/// <summary>
		/// Counts all rows in Role; like GetRecordCountByRoleName it opens and disposes its own
		/// store.
		/// </summary>
		public virtual int GetRecordCount()
		{
			int result = 0;

			try
			{
				InitializeMembers();
				result = GetInternalRecordCount();
			}
			finally
			{
				Cleanup();
			}

			return result;
		}

		private int GetInternalRecordCount()
		{
			connDefault = dsDefault.GetReadWriteConnection(Transaction);
			cmRoleSelect2 = connDefault.GetCommand("SELECT COUNT(*) FROM Role " , false);
			RoleSelect2 = cmRoleSelect2.FetchData();
			recordCount = RoleSelect2.IsDBNull(0)?0:RoleSelect2.GetInt32(0);
			RoleSelect2.Close();
			return recordCount;
		}
		#endregion

		#region FILL PARAMETER METHODS

		/// <summary>
		/// Creates the single RoleId parameter on the first call and returns the same array
		/// afterwards, so a Value the caller sets on it is what Fill(RoleDataSet) reads. The
		/// parameter comes from the System.Data.OracleClient provider factory, and GetFactory
		/// throws if that provider is not registered.
		/// </summary>
		public virtual IDataParameter[] GetFillParameters()
		{
			if (fillDataParameters == null)
			{
				DbProviderFactory dpf = DbProviderFactories.GetFactory("System.Data.OracleClient");
				DbParameter parameter; 
				parameter= dpf.CreateParameter();
				parameter.ParameterName = @"RoleId";
				parameter.DbType = DbType.Int32;
				this.fillDataParameters = new DbParameter[]{parameter};

			}
			return this.fillDataParameters;
		}
		#endregion

		#region UPDATE

		/// <summary>
		/// Saves every changed Role row in one transaction on connDefault, in table order. Rows
		/// marked Added are inserted, Deleted rows are deleted, and other changed rows are updated.
		/// Any exception, including those from the concurrency, unique-name and child-row checks,
		/// rolls the transaction back and is rethrown. A data set that is not a RoleDataSet throws
		/// ArgumentException with the "nulldset" message.
		/// </summary>
		public virtual int Update(DataSet dataSet)
		{
			this.InitializeMembers();

			RoleSet = dataSet as Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet;
			connDefault = dsDefault.GetReadWriteConnection(Transaction);

			if (RoleSet != null)
			{
				try
				{
					connDefault.BeginTransaction();
					// Iterating RoleSet.Role also visits Deleted rows, which the table keeps until
					// AcceptChanges; this is how deletions reach Delete.
					foreach (Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet.RoleRow row in RoleSet.Role)
					{
						rowRole = row;
						if (Helpers.IsRowChanged(rowRole)) 
						{
							// ReadRowRole must run first: it sets Gx_mode, the original values and
							// _Gxremove, which the branch below and the checks depend on, and it
							// swaps a deleted row for a readable clone.
							this.ReadRowRole();
							if (rowRole.RowState == DataRowState.Added) 
							{
								this.InsertRole();
							}
							else
								if (_Gxremove)
								{
									this.Delete();
								}
								else
								{
									this.UpdateRole();
								}
						}
					}
					// The cache is refreshed only after Commit and before AcceptChanges, while row
					// states still show what changed; a failed commit leaves the pending changes in
					// the data set.
					connDefault.Commit();
					EnterpriseLibrary.Instance.GetCache().Update(RoleSet, Configuration.Cache.PrettyOften);
					dataSet.AcceptChanges();
				}
				catch (Exception)
				{
					// Rolls back the whole batch, so rows already saved earlier in the loop are
					// undone too.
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
				throw new ArgumentException(this.resourceManager.GetString("nulldset"));
			}

			return 0;
		}

		///////////////////////////////////////////
		#region Method LoadRowRole
		private void LoadRowRole()
		{
			// Applies load-time actions, then adds the row. During scans Gx_mode is Select, so
			// OnLoadActionsRole leaves RoleName unchanged.
			OnLoadActionsRole();
			this.AddRowRole();
		}
		#endregion
		#region Method ReadRowRole
		/// <summary>
		/// Prepares the current rowRole for saving. An Added row has no original version, so its
		/// current values stand in as originals. For example, a role renamed from Guests to Members
		/// keeps Guests in m__RoleNameOriginal, and the concurrency check compares the database
		/// against Guests.
		/// </summary>
		private void ReadRowRole()
		{
			this.Gx_mode = Mode.FromRowState(rowRole.RowState);

			// STORE PREVIOUS VALUES TO TEST CONCURRENCY 
			if (rowRole.RowState != DataRowState.Added)
			{
				m__RoleNameOriginal = rowRole["RoleName", DataRowVersion.Original];
				m__RoleDescriptionOriginal = rowRole["RoleDescription", DataRowVersion.Original];
				m__RoleIsAdministratorOriginal = rowRole["RoleIsAdministrator", DataRowVersion.Original];
			}
			else
			{
				m__RoleNameOriginal = rowRole["RoleName"];
				m__RoleDescriptionOriginal = rowRole["RoleDescription"];
				m__RoleIsAdministratorOriginal = rowRole["RoleIsAdministrator"];
			}
			this._Gxremove = rowRole.RowState == DataRowState.Deleted;

			if (_Gxremove)
			{
				// Reading current values of a Deleted row throws, so the row is replaced by a
				// clone built from its original version; later steps read RoleId from the clone.
				rowRole =(Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet.RoleRow)Vallevan.Utils.DataSetUtil.CloneOriginalDataRow(rowRole);
			}
		}
		#endregion
		#region Method LoadRole
		/// <summary>
		/// Sentence-cases RoleName only for Insert or Update; GetByPrimaryKey calls it with Gx_mode
		/// switched to Select, so there the name stays as read.
		/// </summary>
		private void LoadRole()
		{
			if (!rowRole.IsRoleNameNull())
			{
				if ((Gx_mode == StatementType.Insert) || (Gx_mode == StatementType.Update))
				{
					rowRole.RoleName = StringUtil.ToSentenceCase(rowRole.RoleName);
				}
			}
		}
		#endregion
		#region Method OnLoadActionsRole
		/// <summary>
		/// Same rule as LoadRole, applied to each scanned row before it is added.
		/// </summary>
		private void OnLoadActionsRole()
		{
			if (!rowRole.IsRoleNameNull())
			{
				if ((Gx_mode == StatementType.Insert) || (Gx_mode == StatementType.Update))
				{
					rowRole.RoleName = StringUtil.ToSentenceCase(rowRole.RoleName);
				}
			}
		}

		#endregion
		#region Method CheckExtendedTableRole
		/// <summary>
		/// Runs in InsertRole and UpdateRole before the SQL, so the name written to the database is
		/// the form StringUtil.ToSentenceCase returns.
		/// </summary>
		private void CheckExtendedTableRole()
		{
			if (!rowRole.IsRoleNameNull())
			{
				if ((Gx_mode == StatementType.Insert) || (Gx_mode == StatementType.Update))
				{
					rowRole.RoleName = StringUtil.ToSentenceCase(rowRole.RoleName);
				}
			}
		}
		#endregion
		#region Method CheckUniqueIndexRole
		/// <summary>
		/// Throws IRoleNameIndexAlreadyExistsException when another row with a different RoleId
		/// already has this RoleName. It runs after every INSERT and after an UPDATE that reported
		/// a duplicate key.
		/// </summary>
		void CheckUniqueIndexRole()
		{
			IDataReader RoleSelect4;
			Vallevan.Data.ReadWriteCommand cmRoleSelect4 = connDefault.GetCommand("SELECT RoleName FROM Role WHERE ( RoleName = :RoleName) and Not ( RoleId = :RoleId) " , false);
			if (cmRoleSelect4.IDbCommand.Parameters.Count == 0)
			{
				cmRoleSelect4.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleName", DbType.AnsiString, 255));
				cmRoleSelect4.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId", DbType.Int32));
			}

			cmRoleSelect4.SetParameter(0, rowRole["RoleName"]); // :RoleName
			cmRoleSelect4.SetParameter(1, rowRole["RoleId"]); // :RoleId
			///////////////////////////////////////////////////////////////////////////////
			RoleSelect4 = cmRoleSelect4.FetchData();
			if (cmRoleSelect4.HasMoreRows)  
			{  
				RoleSelect4.Close();  
				// The message uses the "1004" resource string with fixed table and column names.
				throw new IRoleNameIndexAlreadyExistsException(string.Format(resourceManager.GetString("1004"), "Role", "Role Name"));
			}  
			RoleSelect4.Close();
		}
		#endregion
		#region Method GetByPrimaryKey
		/// <summary>
		/// Reads the role whose RoleId is in rowRole back into rowRole and sets RcdFound4 to 1, or
		/// to 0 when no row matches.
		/// </summary>
		void GetByPrimaryKey()
		{
			IDataReader RoleSelect5;
			Vallevan.Data.ReadWriteCommand cmRoleSelect5 = connDefault.GetCommand("SELECT RoleId, RoleName, RoleDescription, RoleIsAdministrator FROM Role WHERE RoleId = :RoleId " , false);
			if  (cmRoleSelect5.IDbCommand.Parameters.Count == 0)
				cmRoleSelect5.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId", DbType.Int32));

			cmRoleSelect5.SetParameter(0, rowRole["RoleId"]); // :RoleId
			///////////////////////////////////////////////////////////////////////////////
			RoleSelect5 = cmRoleSelect5.FetchData();
			if (cmRoleSelect5.HasMoreRows)  
			{  
				RcdFound4 = 1;
				rowRole["RoleId"] = dsDefault.Db.GetInt32(RoleSelect5, 0);
				rowRole["RoleName"] = dsDefault.Db.GetString(RoleSelect5, 1);
				rowRole["RoleDescription"] = dsDefault.Db.GetString(RoleSelect5, 2);
				rowRole["RoleIsAdministrator"] = dsDefault.Db.GetBoolean(RoleSelect5, 3);
				// Gx_mode is saved and switched to Select so LoadRole keeps the name as stored,
				// then restored.
				this.sMode4 = Gx_mode;
				this.Gx_mode = StatementType.Select;
				this.LoadRole();
				this.Gx_mode = sMode4;
			}
			else
			{
				RcdFound4 = 0;
			}
			RoleSelect5.Close();
		}
		#endregion
		#region Method CheckOptimisticConcurrencyRole
		/// <summary>
		/// Skipped for inserts. FOR UPDATE locks the database row until the transaction ends, and
		/// NOWAIT makes Oracle fail at once instead of waiting on another session's lock. A locked
		/// row throws RoleDataLockedException; a missing row, or any of the three columns differing
		/// from the values ReadRowRole saved, throws RoleDataChangedException.
		/// </summary>
		void CheckOptimisticConcurrencyRole()
		{
			if (Gx_mode != StatementType.Insert)
			{
				IDataReader RoleSelect3;
				Vallevan.Data.ReadWriteCommand cmRoleSelect3 = connDefault.GetCommand("SELECT RoleId, RoleName, RoleDescription, RoleIsAdministrator FROM Role WHERE RoleId = :RoleId  FOR UPDATE OF RoleName, RoleDescription, RoleIsAdministrator NOWAIT" , false);
				if (cmRoleSelect3.IDbCommand.Parameters.Count == 0)
					cmRoleSelect3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId", DbType.Int32));

				cmRoleSelect3.SetParameter(0, rowRole["RoleId"]); // :RoleId
				///////////////////////////////////////////////////////////////////////////////
				RoleSelect3 = cmRoleSelect3.FetchData();
				if (cmRoleSelect3.Locked) 
				{  
					RoleSelect3.Close();  
					throw new RoleDataLockedException(string.Format(System.Globalization.CultureInfo.InvariantCulture, resourceManager.GetString("lock"), resourceManagerTables.GetString("Role")));
				}  
				// The missing-row test comes first, so the columns are compared only when a row
				// was fetched. Name and description are compared as strings through
				// StringUtil.ObjectStringEquals, and the flag by Equals on the boxed original
				// value.
				if ((!cmRoleSelect3.HasMoreRows) || (!StringUtil.ObjectStringEquals(this.m__RoleNameOriginal, dsDefault.Db.GetString(RoleSelect3, 1))) || (!StringUtil.ObjectStringEquals(this.m__RoleDescriptionOriginal, dsDefault.Db.GetString(RoleSelect3, 2))) || (this.m__RoleIsAdministratorOriginal.Equals(dsDefault.Db.GetBoolean(RoleSelect3, 3)) == false))
				{
					RoleSelect3.Close();
					throw new RoleDataChangedException(string.Format(System.Globalization.CultureInfo.InvariantCulture, resourceManager.GetString("waschg"), resourceManagerTables.GetString("Role")));
				}
				RoleSelect3.Close();
			}
		}
		#endregion
		#region Method InsertRole
		/// <summary>
		/// Order: the concurrency check (which returns at once for Insert), name casing,
		/// RoleUpdating, the INSERT, reading back the new id, the unique-name check, then
		/// RoleUpdated.
		/// </summary>
		private void InsertRole()
		{
			CheckOptimisticConcurrencyRole();
			CheckExtendedTableRole();
			AfterConfirmRole();

			IDataReader dataRow;
			///////////////////////////////////////////////////////////////////////////////
			Vallevan.Data.ReadWriteCommand cmRole;
			// RoleId is not in the column list; the database supplies it, and it is read back
			// below from the RoleId sequence.
			cmRole = connDefault.GetCommand("INSERT INTO Role (RoleName, RoleDescription, RoleIsAdministrator) VALUES (:RoleName, :RoleDescription, :RoleIsAdministrator)", false);
			if (cmRole.IDbCommand.Parameters.Count==0)
			{
				cmRole.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleName", DbType.AnsiString, 255));
				cmRole.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleDescription", DbType.AnsiString, 128));
				cmRole.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleIsAdministrator", DbType.Boolean));
			}

			cmRole.ErrorMask |= ErrorMask.FKError;
			cmRole.SetParameter(0, rowRole["RoleName"]); // :RoleName
			cmRole.SetParameter(1, rowRole["RoleDescription"]); // :RoleDescription
			cmRole.SetParameter(2, rowRole["RoleIsAdministrator"]); // :RoleIsAdministrator
			///////////////////////////////////////////////////////////////////////////////
			cmRole.ExecuteStmt();
			if (!cmRole.ForeignKeyError)
				if (!cmRole.DupKey) 
				{ 
					///////////////////////////////////////////////////////////////////////////////
					Vallevan.Data.ReadWriteCommand cmRoleRowBookmark;
					// CURRVAL gives the value this session last drew from the RoleId sequence, so
					// it has to be read on the same connection right after the INSERT. Oracle
					// returns it as a number, which is read as decimal and cast to int.
					cmRoleRowBookmark = connDefault.GetCommand("SELECT RoleId.CURRVAL FROM DUAL ", true);
					dataRow = cmRoleRowBookmark.FetchData();
					rowRole.RoleId = (int)dataRow.GetDecimal(0);
					dataRow.Close();
				} 

			// Runs after the insert; when it finds a duplicate name it throws, and Update rolls
			// the insert back.
			CheckUniqueIndexRole();
			OnRoleUpdated(new RoleEventArgs(rowRole, StatementType.Insert));
			EndLevelRole();
		}
		#endregion
		#region Method UpdateRole
		/// <summary>
		/// Same order as InsertRole, but here the concurrency check really runs and locks the row,
		/// and the name check runs only when the UPDATE reported a duplicate key.
		/// </summary>
		private void UpdateRole()
		{
			CheckOptimisticConcurrencyRole();
			CheckExtendedTableRole();
			AfterConfirmRole();

			// PROCEED with UPDATE / REMOVE / INSERT
			///////////////////////////////////////////////////////////////////////////////
			Vallevan.Data.ReadWriteCommand cmRole;
			cmRole = connDefault.GetCommand("UPDATE Role SET RoleName=:RoleName, RoleDescription=:RoleDescription, RoleIsAdministrator=:RoleIsAdministrator  WHERE RoleId = :RoleId", false);
			if (cmRole.IDbCommand.Parameters.Count==0)
			{
				cmRole.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleName", DbType.AnsiString, 255));
				cmRole.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleDescription", DbType.AnsiString, 128));
				cmRole.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleIsAdministrator", DbType.Boolean));
				cmRole.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId", DbType.Int32));
			}

			cmRole.ErrorMask |= ErrorMask.FKError;
			cmRole.SetParameter(0, rowRole["RoleName"]); // :RoleName
			cmRole.SetParameter(1, rowRole["RoleDescription"]); // :RoleDescription
			cmRole.SetParameter(2, rowRole["RoleIsAdministrator"]); // :RoleIsAdministrator
			cmRole.SetParameter(3, rowRole["RoleId"]); // :RoleId
			///////////////////////////////////////////////////////////////////////////////
			cmRole.ExecuteStmt();
			// A duplicate key leads to CheckUniqueIndexRole, which throws the name-specific
			// exception when it finds the clashing row.
			if (cmRole.DupKey)  
			{  
				CheckUniqueIndexRole();
			}  
			OnRoleUpdated(new RoleEventArgs(rowRole, StatementType.Update));
			EndLevelRole();
		}
		#endregion
		#region Method Delete
		/// <summary>
		/// Deletes the role after the concurrency check. If the DELETE reports a foreign-key error,
		/// CheckDeleteErrorsRole throws for the first child table that still references the role.
		/// After RoleUpdated, rowRole.Delete runs on the row that ReadRowRole prepared.
		/// </summary>
		void Delete()
		{
			this.Gx_mode = StatementType.Delete;

			CheckOptimisticConcurrencyRole();

			AfterConfirmRole();
			// sequential deletion 
			{
				///////////////////////////////////////////////////////////////////////////////
				Vallevan.Data.ReadWriteCommand cmRole;
				cmRole = connDefault.GetCommand("DELETE FROM Role  WHERE RoleId = :RoleId" , false);
				if (cmRole.IDbCommand.Parameters.Count==0)
					cmRole.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId", DbType.Int32));

				cmRole.ErrorMask |= ErrorMask.NotFound;
				cmRole.SetParameter(0, rowRole["RoleId"]); // :RoleId
				///////////////////////////////////////////////////////////////////////////////
				cmRole.ExecuteStmt();
				if (cmRole.ForeignKeyError) 
				{ 
					CheckDeleteErrorsRole();
				} 
			} 
			OnRoleUpdated(new RoleEventArgs(rowRole, StatementType.Delete));
			rowRole.Delete();
			// Gx_mode is saved, set to Delete and restored around EndLevelRole, as in the other
			// steps.
			this.sMode4 = this.Gx_mode;
			Gx_mode = StatementType.Delete;
			EndLevelRole();
			Gx_mode = this.sMode4;
		}
		#endregion
		#region Method CheckDeleteErrorsRole
		/// <summary>
		/// Looks for a referencing row in RoleUser and then in RolePermission, fetching at most one
		/// row from each through rownum &lt;= 1, and throws the matching InvalidDeleteException for
		/// the first table that has one. If neither table has such a row it returns without
		/// throwing.
		/// </summary>
		private void CheckDeleteErrorsRole()
		{
			IDataReader RoleSelect7;
			IDataReader RoleSelect8;
			Vallevan.Data.ReadWriteCommand cmRoleSelect8 = connDefault.GetCommand("SELECT * FROM (SELECT RoleId, UserId FROM RoleUser WHERE RoleId = :RoleId) WHERE rownum <= 1 " , false);
			if (cmRoleSelect8.IDbCommand.Parameters.Count == 0)
			{
				cmRoleSelect8.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId", DbType.Int32));
			}

			cmRoleSelect8.SetParameter(0, rowRole["RoleId"]); // :RoleId
			///////////////////////////////////////////////////////////////////////////////
			RoleSelect8 = cmRoleSelect8.FetchData();

			if (cmRoleSelect8.HasMoreRows)  
			{  
				RoleSelect8.Close();  
				throw new RoleUserInvalidDeleteException(string.Format(this.resourceManager.GetString("del"), "RoleUser"));					
			}  
			RoleSelect8.Close();
			Vallevan.Data.ReadWriteCommand cmRoleSelect7 = connDefault.GetCommand("SELECT * FROM (SELECT RoleId, PermissionId FROM RolePermission WHERE RoleId = :RoleId) WHERE rownum <= 1 " , false);
			if (cmRoleSelect7.IDbCommand.Parameters.Count == 0)
			{
				cmRoleSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId", DbType.Int32));
			}

			cmRoleSelect7.SetParameter(0, rowRole["RoleId"]); // :RoleId
			///////////////////////////////////////////////////////////////////////////////
			RoleSelect7 = cmRoleSelect7.FetchData();

			if (cmRoleSelect7.HasMoreRows)  
			{  
				RoleSelect7.Close();  
				throw new RolePermissionInvalidDeleteException(string.Format(this.resourceManager.GetString("del"), "RolePermission"));					
			}  
			RoleSelect7.Close();
		}		
		#endregion
		#region Method EndLevelRole
		private void EndLevelRole()
		{
			IsModified = 0;
		}
		#endregion
		#region Method ScanByRoleId
		/// <summary>
		/// Builds the Role query filtered by :RoleId. With maxRows -1 there is no paging. With
		/// startRow 0 and maxRows 5 the ordered inner query is cut at rownum &lt;= 5. With startRow
		/// 10 and maxRows 5 the ordered rows get a rownum alias rnum, up to 15 are kept, and only
		/// rnum 11 to 15 are returned. Ordering sits inside the subquery because Oracle assigns
		/// rownum before an ORDER BY at the same level.
		/// </summary>
		private void ScanByRoleId(int startRow, int maxRows)
		{
			m_WhereString = " WHERE TM1.RoleId = :RoleId";
			if (maxRows >= 0)
			{
				if (startRow==0)
				{
					scmdbuf="SELECT * FROM ( SELECT " + m_SelectString4 + " FROM Role TM1" + m_WhereString +" ORDER BY TM1.RoleId) WHERE rownum <= " + (startRow + maxRows).ToString();
				}
				else
				{
					scmdbuf="SELECT * FROM ( SELECT a.*, rownum rnum FROM ( SELECT " + m_SelectString4 + " FROM Role TM1" + m_WhereString +" ORDER BY TM1.RoleId) a WHERE rownum <= "  + (startRow + maxRows).ToString() + " ) WHERE rnum > "  + startRow.ToString();
				}
			}
			else
			{
				scmdbuf="SELECT " + m_SelectString4 + " FROM Role TM1" + m_WhereString +" ORDER BY TM1.RoleId ";
			}
			cmRoleSelect6 = connDefault.GetCommand(scmdbuf, false);
			if (cmRoleSelect6.IDbCommand.Parameters.Count == 0)
				cmRoleSelect6.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId", DbType.Int32));

			cmRoleSelect6.SetParameter(0, rowRole["RoleId"]); // :RoleId
			/////////////////////////////////////////////////////////
			RoleSelect6 = cmRoleSelect6.FetchData();
			// RcdFound4 is cleared so ScanLoadRole sets it only when FetchData left a row
			// available; LoadDataRole then loops while it is 1.
			RcdFound4 = 0;
			ScanLoadRole();
			LoadDataRole(maxRows);
		}
		#endregion
		#region Method ScanByRoleName
		/// <summary>
		/// Same paging as ScanByRoleId, filtered by :RoleName instead of :RoleId.
		/// </summary>
		private void ScanByRoleName(int startRow, int maxRows)
		{
			m_WhereString = " WHERE TM1.RoleName = :RoleName";
			if (maxRows >= 0)
			{
				if (startRow==0)
				{
					scmdbuf="SELECT * FROM ( SELECT " + m_SelectString4 + " FROM Role TM1" + m_WhereString +" ORDER BY TM1.RoleId) WHERE rownum <= " + (startRow + maxRows).ToString();
				}
				else
				{
					scmdbuf="SELECT * FROM ( SELECT a.*, rownum rnum FROM ( SELECT " + m_SelectString4 + " FROM Role TM1" + m_WhereString +" ORDER BY TM1.RoleId) a WHERE rownum <= "  + (startRow + maxRows).ToString() + " ) WHERE rnum > "  + startRow.ToString();
				}
			}
			else
			{
				scmdbuf="SELECT " + m_SelectString4 + " FROM Role TM1" + m_WhereString +" ORDER BY TM1.RoleId ";
			}
			cmRoleSelect6 = connDefault.GetCommand(scmdbuf, false);
			if (cmRoleSelect6.IDbCommand.Parameters.Count == 0)
				cmRoleSelect6.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleName", DbType.AnsiString, 255));

			cmRoleSelect6.SetParameter(0, rowRole["RoleName"]); // :RoleName
			/////////////////////////////////////////////////////////
			RoleSelect6 = cmRoleSelect6.FetchData();
			RcdFound4 = 0;
			ScanLoadRole();
			LoadDataRole(maxRows);
		}
		#endregion
		#region Method ScanStartRole
		/// <summary>
		/// Same paging as ScanByRoleId with no filter, so every role is read in RoleId order.
		/// </summary>
		private void ScanStartRole(int startRow, int maxRows)
		{
			m_WhereString = "";
			if (maxRows >= 0)
			{
				if (startRow==0)
				{
					scmdbuf="SELECT * FROM ( SELECT " + m_SelectString4 + " FROM Role TM1" + m_WhereString +" ORDER BY TM1.RoleId) WHERE rownum <= " + (startRow + maxRows).ToString();
				}
				else
				{
					scmdbuf="SELECT * FROM ( SELECT a.*, rownum rnum FROM ( SELECT " + m_SelectString4 + " FROM Role TM1" + m_WhereString +" ORDER BY TM1.RoleId) a WHERE rownum <= "  + (startRow + maxRows).ToString() + " ) WHERE rnum > "  + startRow.ToString();
				}
			}
			else
			{
				scmdbuf="SELECT " + m_SelectString4 + " FROM Role TM1" + m_WhereString +" ORDER BY TM1.RoleId ";
			}
			// No parameter is bound because the query has no filter.
			cmRoleSelect6 = connDefault.GetCommand(scmdbuf, false);
			/////////////////////////////////////////////////////////
			RoleSelect6 = cmRoleSelect6.FetchData();
			RcdFound4 = 0;
			ScanLoadRole();
			LoadDataRole(maxRows);
		}
		#endregion
		#region Method ScanNextRole
		/// <summary>
		/// Advances the open reader and copies the next row into rowRole; when Read returns false,
		/// HasMoreRows becomes false and RcdFound4 stays 0, which ends the LoadDataRole loop.
		/// </summary>
		private void ScanNextRole()
		{
			cmRoleSelect6.HasMoreRows = RoleSelect6.Read();
			RcdFound4 = 0;
			ScanLoadRole();
		}
		#endregion
		#region Method ScanLoadRole
		/// <summary>
		/// Copies reader columns 0 to 3 into rowRole when a row is available. It writes into
		/// whatever row rowRole holds, so callers must first create a fresh row.
		/// </summary>
		private void ScanLoadRole()
		{
			this.Gx_mode = StatementType.Select;		
			if (cmRoleSelect6.HasMoreRows)  
			{  
				RcdFound4 = 1;
				rowRole["RoleId"] = dsDefault.Db.GetInt32(RoleSelect6, 0);
				rowRole["RoleName"] = dsDefault.Db.GetString(RoleSelect6, 1);
				rowRole["RoleDescription"] = dsDefault.Db.GetString(RoleSelect6, 2);
				rowRole["RoleIsAdministrator"] = dsDefault.Db.GetBoolean(RoleSelect6, 3);
			}  
		}
		#endregion
		#region Method ScanEndRole
		/// <summary>
		/// Closes the scan reader; LoadDataRole calls it whether or not rows were found.
		/// </summary>
		private void ScanEndRole()
		{
			RoleSelect6.Close();
		}
		#endregion
		#region Method AfterConfirmRole
		/// <summary>
		/// Raises RoleUpdating with the current Gx_mode as the statement kind.
		/// </summary>
		private void AfterConfirmRole()
		{
			OnRoleUpdating(new RoleEventArgs(rowRole, Gx_mode));
		}
		#endregion
		#region Method CreateNewRowRole
		/// <summary>
		/// Creates a detached row; it joins the table only when AddRowRole adds it.
		/// </summary>
		private void CreateNewRowRole()
		{
			this.rowRole = RoleSet.Role.NewRoleRow();
		}
		#endregion
		#region Method LoadChildRole
		/// <summary>
		/// Loads all roles or one page of them. EnforceConstraints is saved and restored around
		/// BeginLoadData and EndLoadData, which suspend notifications, index upkeep and constraints
		/// during the load; EndLoadData checks constraints again and throws if the loaded rows
		/// break them.
		/// </summary>
		private void LoadChildRole(int startRow, int maxRows)
		{
			this.CreateNewRowRole();

			bool bEnforceConstraints;

			bEnforceConstraints = RoleSet.EnforceConstraints;

			this.RoleSet.Role.BeginLoadData();
			this.ScanStartRole(startRow, maxRows);
			this.RoleSet.Role.EndLoadData();

			RoleSet.EnforceConstraints = bEnforceConstraints;
		}
		#endregion
		#region Method LoadDataRole
		/// <summary>
		/// Adds up to maxRows scanned rows to the table. Each pass adds rowRole, makes a fresh row
		/// and reads the next one; with maxRows -1 fetchCount never equals it, so every row is
		/// loaded. For example, maxRows 10 with 25 matches stops after 10 rows. Afterwards rowRole
		/// points at the last row in the table, not at the unused fresh row.
		/// </summary>
		private void LoadDataRole(int maxRows)
		{
			int fetchCount = 0;

			if (RcdFound4 != 0)
			{
				ScanLoadRole();
				while (RcdFound4 != 0 && fetchCount != maxRows)
				{
					fetchCount++;
					this.LoadRowRole();
					this.CreateNewRowRole();
					this.ScanNextRole();
				}
			}
			if (fetchCount > 0)
				RcdFound4 = 1;
			ScanEndRole();

			if (RoleSet.Role.Count > 0)
				this.rowRole = RoleSet.Role[RoleSet.Role.Count - 1];
		}
		#endregion
		#region Method LoadByRoleId
		/// <summary>
		/// Loads the rows for the id held in rowRole and leaves rowRole on the last table row;
		/// RcdFound4 keeps the scan result that FillByRoleId tests.
		/// </summary>
		private void LoadByRoleId(int startRow, int maxRows)
		{
			bool bEnforceConstraints;

			bEnforceConstraints = RoleSet.EnforceConstraints;

			this.RoleSet.Role.BeginLoadData();
			this.ScanByRoleId(startRow, maxRows);
			this.RoleSet.Role.EndLoadData();

			RoleSet.EnforceConstraints = bEnforceConstraints;

			if (RoleSet.Role.Count > 0)
				this.rowRole = RoleSet.Role[RoleSet.Role.Count - 1];
		}
		#endregion
		#region Method LoadByRoleName
		/// <summary>
		/// Same as LoadByRoleId, matching on RoleName.
		/// </summary>
		private void LoadByRoleName(int startRow, int maxRows)
		{
			bool bEnforceConstraints;

			bEnforceConstraints = RoleSet.EnforceConstraints;

			this.RoleSet.Role.BeginLoadData();
			this.ScanByRoleName(startRow, maxRows);
			this.RoleSet.Role.EndLoadData();

			RoleSet.EnforceConstraints = bEnforceConstraints;

			if (RoleSet.Role.Count > 0)
				this.rowRole = RoleSet.Role[RoleSet.Role.Count - 1];
		}
		#endregion
		#region Method AddRowRole
		private void AddRowRole()
		{
			RoleSet.Role.AddRoleRow(rowRole);
		}
		#endregion
		#endregion

		#region EVENT TRIGGERS

		/// <summary>
		/// Raised synchronously inside Update's open transaction, so a handler that throws rolls
		/// the whole batch back.
		/// </summary>
		private void OnRoleUpdated(RoleEventArgs e)
		{
			if (this.RoleUpdated != null)
				this.RoleUpdated(this, e);
		}
		private void OnRoleUpdating(RoleEventArgs e)
		{
			if (this.RoleUpdating != null)
				this.RoleUpdating(this, e);
		}
		#endregion

		#region TERMINATION MANAGEMENT

		/// <summary>
		/// Disposes the DataStore created by InitializeMembers; the load, count and save paths call
		/// it in finally blocks.
		/// </summary>
		protected void Cleanup()
		{
			this.dsDefault.Dispose();
		}
		#endregion

		#region INITIALIZATION METHOD
		/// <summary>
		/// Initializes all table-level inter-object relations.
		/// </summary>
		private void Initialize()
		{
			// resourceManager is the shared Vallevan.Utils instance; the table resource manager is
			// created anew on each call.
			resourceManager = Vallevan.Utils.ResourceManager.Instance;
			resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", System.Reflection.Assembly.GetExecutingAssembly());
			#region WORKVAR INITIALIZATION
			this.RcdFound4 = 0;
			this.scmdbuf = "";
			this.recordCount = 0;
			this._Gxremove = false;
			// Placeholder objects until ReadRowRole stores the real original values.
			this.m__RoleNameOriginal = new Object();
			this.m__RoleDescriptionOriginal = new Object();
			this.m__RoleIsAdministratorOriginal = new Object();
			this.IsModified = 0;
			this.m_WhereString = "";
			#endregion
			// For example, with Transaction null and a transaction T in the thread's slot, both
			// fields become T; if the caller later sets Transaction to U, U differs from
			// m_SlotTransaction and is kept. The slot is looked up by the same name that is passed
			// to the DataStore.
			if (Transaction == null || Transaction == m_SlotTransaction)
				Transaction = m_SlotTransaction = (IDbTransaction)System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(Vallevan.Data.VallevanTransaction.TransactionSlotName));
		}
		#endregion
		#region CLASS EXCEPTIONS

		/// <summary>
		/// Thrown by Fill(dataSet, roleId) when no role has the given id.
		/// </summary>
		[global::System.Serializable]
		public class RoleNotFoundException : DataNotFoundException 
		{
			public RoleNotFoundException() : base() { }
			public RoleNotFoundException(string message) : base (message) { }
			public RoleNotFoundException(string message, Exception inner) : base (message, inner) { }
			protected RoleNotFoundException(
				System.Runtime.Serialization.SerializationInfo info,
				System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
		}

		/// <summary>
		/// Thrown by CheckUniqueIndexRole when another row already uses the role name.
		/// </summary>
		[global::System.Serializable]
		public class IRoleNameIndexAlreadyExistsException : IndexAlreadyExistsException 
		{
			public IRoleNameIndexAlreadyExistsException() : base() { }
			public IRoleNameIndexAlreadyExistsException(string message) : base (message) { }
			public IRoleNameIndexAlreadyExistsException(string message, Exception inner) : base (message, inner) { }
			protected IRoleNameIndexAlreadyExistsException(
				System.Runtime.Serialization.SerializationInfo info,
				System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
		}

		/// <summary>
		/// Thrown by CheckOptimisticConcurrencyRole when another session holds a lock on the row.
		/// </summary>
		[global::System.Serializable]
		public class RoleDataLockedException : DataLockedException 
		{
			public RoleDataLockedException() : base() { }
			public RoleDataLockedException(string message) : base (message) { }
			public RoleDataLockedException(string message, Exception inner) : base (message, inner) { }
			protected RoleDataLockedException(
				System.Runtime.Serialization.SerializationInfo info,
				System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
		}

		/// <summary>
		/// Thrown by CheckOptimisticConcurrencyRole when the row is gone or no longer matches the
		/// original values.
		/// </summary>
		[global::System.Serializable]
		public class RoleDataChangedException : DataChangedException 
		{
			public RoleDataChangedException() : base() { }
			public RoleDataChangedException(string message) : base (message) { }
			public RoleDataChangedException(string message, Exception inner) : base (message, inner) { }
			protected RoleDataChangedException(
				System.Runtime.Serialization.SerializationInfo info,
				System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
		}

		/////////////////
		[global::System.Serializable]
		public class RoleUserInvalidDeleteException : InvalidDeleteException 
		{
			/// <summary>
			/// Thrown by CheckDeleteErrorsRole when a RoleUser row still references the role.
			/// </summary>
			public RoleUserInvalidDeleteException() : base() { }
			public RoleUserInvalidDeleteException(string message) : base (message) { }
			public RoleUserInvalidDeleteException(string message, Exception inner) : base (message, inner) { }
			protected RoleUserInvalidDeleteException(
				System.Runtime.Serialization.SerializationInfo info,
				System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
		}

		/// <summary>
		/// Thrown by CheckDeleteErrorsRole when a RolePermission row still references the role.
		/// </summary>
		[global::System.Serializable]
		public class RolePermissionInvalidDeleteException : InvalidDeleteException 
		{
			public RolePermissionInvalidDeleteException() : base() { }
			public RolePermissionInvalidDeleteException(string message) : base (message) { }
			public RolePermissionInvalidDeleteException(string message, Exception inner) : base (message, inner) { }
			protected RolePermissionInvalidDeleteException(
				System.Runtime.Serialization.SerializationInfo info,
				System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
		}

		#endregion
	}
}
