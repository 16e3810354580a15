/*
 * Loads and saves rows of the RolePermission link table in MySQL through a typed
 * RolePermissionDataSet. Each public fill runs the same way: ask the shared cache first, and on a
 * miss call InitializeMembers to build a new DataStore, take a connection bound to the current
 * transaction, run a joined SELECT, copy each reader row into a new typed row through the Scan and
 * Load methods, accept the changes, store the result in the cache and dispose the store in
 * Cleanup. Update walks the changed rows inside one database transaction and sends each to an
 * insert, update or delete path. Each path checks locks or foreign keys and raises
 * RolePermissionUpdating after its checks and RolePermissionUpdated at the end. The current row,
 * statement mode, found flag and readers live in instance fields, so overlapping calls on one
 * instance would share them.
 */
using System;
using System.Configuration;
using System.Data;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Text;
using System.Threading;
using System.Globalization;
using System.Data.Common;
using Vallevan.Caching;
using Vallevan.Data;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;
using Vallevan.Utils;
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL
{
	/// <summary>
	/// RolePermission DataAdapter for MySQL
	/// </summary>
	public class RolePermissionDataAdapter : IDataAdapter, IRolePermissionDataAdapter
	{
		// allocate the data set
		private RolePermissionDataSet RolePermissionSet;
		// other variables
		private IDbTransaction daCurrentTransaction;
		/// <summary>
		/// Transaction last taken from the thread's named data slot. Initialize compares
		/// Transaction against it to tell a slot transaction, which is refreshed on every call,
		/// from one a caller set directly, which is kept.
		/// </summary>
		private IDbTransaction m_SlotTransaction;
		// data row
		private RolePermissionDataSet.RolePermissionRow rowRolePermission;
		// fill data parameters
		private DbParameter[] fillDataParameters;
		/// <summary>
		/// Handlers receive this adapter and the row plus its StatementType. An exception thrown by
		/// a handler during Update reaches Update's catch block and rolls the whole batch back.
		/// </summary>
		public delegate void RolePermissionUpdateEventHandler(object sender, RolePermissionEventArgs e);
		/// <summary>
		/// Raised at the end of the insert, update and delete paths. For insert and delete this is
		/// after the SQL statement has run but before the transaction commits.
		/// </summary>
		public event RolePermissionUpdateEventHandler	RolePermissionUpdated;
		/// <summary>
		/// Raised by AfterConfirmRolepermission once the lock and foreign key checks have passed.
		/// For inserts and deletes this is before any statement changes the table.
		/// </summary>
		public event RolePermissionUpdateEventHandler	RolePermissionUpdating;
		/// <summary>
		/// Found flag for the current scan or key lookup: 1 while a reader row is loaded into
		/// rowRolePermission, 0 when the reader is exhausted or nothing matched.
		/// </summary>
		private short RcdFound5;
		/// <summary>
		/// Cleared to 0 by EndLevelRolepermission after every insert, update or delete.
		/// </summary>
		private short IsModified;
		/// <summary>
		/// Holds the result of the last COUNT query and is returned directly by the record count
		/// helpers.
		/// </summary>
		private int	  recordCount;
		/// <summary>
		/// PermissionTypeId read from the Permission table. It is used only to look up
		/// PermissionScope and PermissionTypeDescription in PermissionType and is never written to
		/// the row.
		/// </summary>
		private Int32  m_PermissionTypeId;
		/// <summary>
		/// SQL text built by the Scan methods, with the optional LIMIT clause already appended.
		/// </summary>
		private String scmdbuf;
		private String m_WhereString;
		/// <summary>
		/// True when the row being saved is in the Deleted state. It sends Update to the delete
		/// path and makes ReadRowRolepermission work on a copy of the row's original values.
		/// </summary>
		private bool   _Gxremove;
		/// <summary>
		/// Set by each PermissionTypeId read. When true, the PermissionType lookup is skipped and
		/// scope and description are set to 0 and "". If no Permission row matches, the flag keeps
		/// its earlier value, starting from false in Initialize.
		/// </summary>
		private bool   m__PermissionTypeIdIsNull;
		/// <summary>
		/// Column list shared by every scan. ScanLoadRolepermission reads the reader by position,
		/// so the order here is part of that method's contract.
		/// </summary>
		private readonly string m_SelectString5 = "T3.`PermissionTypeId`, T3.`VallevanObjectName`, T4.`PermissionScope`, T4.`PermissionTypeDescription`, T3.`PermissionName`, T2.`RoleName`, TM1.`RoleId`, TM1.`PermissionId`";
		// data store
		private DataStore dsDefault;
		// VallevanLibrary variables
		private System.Resources.ResourceManager resourceManager;
		/// <summary>
		/// Localized table names used in exception messages. A new manager is built on each
		/// Initialize call from the "Vallevan.Tables" resources of this assembly.
		/// </summary>
		private System.Resources.ResourceManager resourceManagerTables;
		// connections
		private ReadWriteConnection connDefault;
		// buffered readers
		private ReadWriteCommand cmRolePermissionSelect1;
		/// <summary>
		/// Reader for the count-by-role query. It is closed right after its single value is read.
		/// </summary>
		private IDataReader		 RolePermissionSelect1;
		/// <summary>
		/// Command for the count by PermissionId, fetched again on each count call.
		/// </summary>
		private ReadWriteCommand cmRolePermissionSelect2;
		private IDataReader		 RolePermissionSelect2;
		/// <summary>
		/// Command and reader for the plain COUNT over the whole table.
		/// </summary>
		private ReadWriteCommand cmRolePermissionSelect3;
		private IDataReader		 RolePermissionSelect3;
		/// <summary>
		/// Shared scan command and reader. The Scan* methods open them, ScanNextRolepermission
		/// advances them and ScanEndRolepermission closes them. Their HasMoreRows flag decides
		/// whether a current row exists.
		/// </summary>
		private ReadWriteCommand cmRolePermissionSelect6;
		private IDataReader		 RolePermissionSelect6;
		// transactional statements
		private StatementType Gx_mode;
		/// <summary>
		/// Holds Gx_mode while GetByPrimaryKey or Delete switches it for a nested step, so the
		/// caller's mode is restored afterwards.
		/// </summary>
		private StatementType sMode5;
		/// <summary>
		/// Does no setup. Each public operation calls InitializeMembers itself, so dsDefault, the
		/// resource managers and the typed set stay null until the first such call.
		/// </summary>
		public RolePermissionDataAdapter()
		{
		}
		/// <summary>
		/// Resets the per-call fields and the transaction through Initialize, then builds a new
		/// typed set and a new DataStore. Cleanup disposes that store, so every public operation
		/// pairs this call with Cleanup.
		/// </summary>
		private void InitializeMembers()
		{
			RolePermissionSet = new RolePermissionDataSet();
			Initialize();
		    this.dsDefault = new DataStore(new MySQLDriverHandler(), "MySQLDriverCS", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
		}
		#region IDataAdapter properties
		/// <summary>
		/// Transaction that GetReadWriteConnection binds connections to. When it is null, or is
		/// still the one last taken from the thread slot, Initialize replaces it with the slot's
		/// current value.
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
		#endregion
		#region IDataAdapter methods
		/// <summary>
		/// Gets or sets an AD.NET mapping action.
		/// </summary>
		public MissingMappingAction MissingMappingAction
		{
			get
			{
				return MissingMappingAction.Passthrough;
			}
			// The setter ignores the value, so the getter keeps returning Passthrough.
			set
			{
			}
		}
		/// <summary>
		/// Gets or sets an ADO.NET mapping action.
		/// </summary>
		public MissingSchemaAction MissingSchemaAction
		{
			get
			{
				return MissingSchemaAction.Ignore;
			}
			// The setter ignores the value, so the getter keeps returning Ignore.
			set
			{
			}
		}
		/// <summary>
		/// Gets or sets the TableMappings object.
		/// </summary>
		public ITableMappingCollection TableMappings
		{
			get
			{
				// we don't really support mappings because there
				// are no multiple sources for table data.
				DataTableMappingCollection tm = new DataTableMappingCollection();
				// Each get returns a new empty collection, so mappings added to it are not kept.
				return tm;
			}
		}
		/// <summary>
		/// Adds or refreshes rows in the <see cref='System.Data.DataSet'/> to match those in the data source using the specified <see cref='System.Data.DataSet'/> name, and creates a <see cref='System.Data.DataTable'/> named "Table".
		/// </summary>
		/// <param name="dataSet">A <see cref='System.Data.DataSet'/> to fill with records and, if necessary, schema.</param>
		/// <param name="schemaType">An <see cref='System.Data.SchemaType'/> that specifies how to insert columns and constraints into the <see cref='System.Data.DataSet'/>. </param>
		/// <returns><see cref='Int32'/> number of applicable rows.</returns>
		public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
		{
			// Copies the tables already in dataSet into an array and returns it. Nothing is read
			// from the database, and schemaType is not used.
			DataTable[] dataTables = new DataTable[dataSet.Tables.Count];
			dataSet.Tables.CopyTo(dataTables, 0);
			return dataTables;
		}
		#endregion
		#region IRolePermissionDataAdapter methods
		/// <summary>
		/// Fills a RolePermission DataSet instance with rows from the RolePermission Data Storage
		/// based upon the RoleId and PermissionId keys.
		/// </summary>
		/// <param name="dataSet">RolePermission DataSet instance to be filled.</param>
		/// <param name="dataRecord">Keys of record to find</param>		
		/// <exception cref="RolePermissionDataAdapter.RolePermissionNotFoundException">
		/// If RolePermission row not located using keys.
		/// </exception>
		/// <c>Fill(RolePermissionDataSet dataSet, IDataRecord dataRecord)</c>
		public virtual int Fill(RolePermissionDataSet dataSet, IDataRecord dataRecord)
		{
			// The unboxing casts need both columns to hold boxed Int32 values. A DBNull or another
			// numeric type throws InvalidCastException before any query runs.
			return Fill(dataSet, (Int32)dataRecord["RoleId"], (Int32)dataRecord["PermissionId"]);
		}
		/// <summary>
		/// Fills a RolePermission DataSet instance with a DataRow.
		/// </summary>
		/// <param name="dataSet">RolePermission DataSet instance to be filled.</param>
		/// <param name="dataRecord">DataRow from which keys are extracted</param>		
		/// <exception cref="RolePermissionDataAdapter.RolePermissionNotFoundException">
		/// If RolePermission row not located using keys.
		/// </exception>
		/// <c>Fill(RolePermissionDataSet dataSet, DataRow dataRecord)</c>
		public virtual int Fill(RolePermissionDataSet dataSet, DataRow dataRecord)
		{
			// The same casts apply to a DataRow. A null key column yields DBNull, and the cast
			// then throws InvalidCastException.
			return Fill(dataSet, (Int32)dataRecord["RoleId"], (Int32)dataRecord["PermissionId"]);
		}
		/// <summary>
		/// Fills a RolePermission DataSet instance with rows from RolePermission Data Storage
		/// using the specified value for keys.
		/// </summary>
		/// <param name="dataSet">RolePermission DataSet instance to be filled.</param>
		/// <param name="roleId">Primary Key field.</param>
		/// <param name="permissionId">Primary Key field.</param>
		/// <c>Fill(RolePermissionDataSet dataSet, Int32 roleId, Int32 permissionId)</c>
		/// <exception cref="RolePermissionDataAdapter.RolePermissionNotFoundException">
		/// Throws if service is unable to find the row specified by key.
		/// </exception>
		public virtual int Fill(RolePermissionDataSet dataSet, Int32 roleId, Int32 permissionId)
		{
			// load the data
			if (! FillByRoleIdPermissionId(dataSet, roleId, permissionId))
			{
				// Thrown only when FillByRoleIdPermissionId reports no match. The message is the
				// "inex" resource formatted with the localized RolePermission table name.
				throw new RolePermissionNotFoundException(
					String.Format(
						CultureInfo.InvariantCulture,
						resourceManager.GetString("inex"),
						resourceManagerTables.GetString("RolePermission")
						)
						);
			}
			// Returns 0 whether the row came from the cache or the database. Success is signalled
			// only by the absence of an exception.
			return 0;
		}
		/// <summary>
		/// Fills a RolePermission DataSet instance with rows from RolePermission Data Storage
		/// using the bound parameters for keys.
		/// <c>Fill(RolePermissionDataSet dataSet)</c>
		/// </summary>
		/// <param name="dataSet">RolePermission DataSet instance to be filled.</param>
		public virtual int Fill(RolePermissionDataSet dataSet) 
		{
			// Both parameter values must be set, in RoleId then PermissionId order, and their text
			// must parse as integers. A null second value fails at ToString, and non-numeric text
			// makes int.Parse throw FormatException. When the first value is null, the whole table
			// is loaded instead.
			if (fillDataParameters != null && fillDataParameters[0].Value != null)
			{
				// filling by parameters.  We assume that the user has set the proper values
				// accodording to the number and order of arguments.
				Fill(dataSet, int.Parse(fillDataParameters[0].Value.ToString()), int.Parse(fillDataParameters[1].Value.ToString()));
			}
			else
			{
				// The whole-table fill is cached under "Fill" with no key values. A false result
				// from Retrieve leads to the database read below.
				if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "Fill",
					FillMethod.Simple,
					new string[] {}, new object[] { }))
				{
					try
					{
						// InitializeMembers runs inside the try, so Cleanup disposes the new store
						// even when the load throws.
						InitializeMembers();

						// Binds to Transaction, which Initialize may just have replaced with the
						// thread slot's transaction.
						connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

						// set the dataset in case of subtype query
						RolePermissionSet = dataSet;

						// startRow 0 and maxRows -1 load every joined row: no LIMIT clause is
						// built, and the row counter in LoadDataRolepermission never equals -1.
						LoadChildRolepermission(0, -1);
				
						// notify dataset we've accepted the changes
						dataSet.AcceptChanges();

						// The set is cached only after AcceptChanges, so the cached copy holds
						// unchanged rows.
						EnterpriseLibrary.Instance.GetCache().Add( dataSet, "Fill",
							FillMethod.Simple,
							new string[] { }, new object[] { }, Configuration.Cache.PrettyOften);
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
		/// Returns true when the pair was found in the cache or by the joined SELECT. Returns false
		/// only after a database read finds nothing. Only a found result is cached.
		/// </summary>
		public virtual bool FillByRoleIdPermissionId( RolePermissionDataSet dataSet, 
				Int32 roleId, Int32 permissionId )
		{
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve( dataSet, "FillByRoleIdPermissionId",
				FillMethod.Primary, 
				new string[] { "RoleId", "PermissionId" }, new object[] { roleId, permissionId }))
			{
				// Here InitializeMembers runs before the try, so a failure while building the
				// store or taking the connection skips Cleanup.
				InitializeMembers();

				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

				// set the dataset in case of subtype query
				RolePermissionSet = dataSet;

				// get the primary key
				rowRolePermission = RolePermissionSet.RolePermission.NewRolePermissionRow();
				// This row is not yet in the table. It carries the two keys that
				// ScanByRoleIdPermissionId reads back as query parameters, and
				// LoadDataRolepermission adds it only when a match is returned.
				rowRolePermission.RoleId = roleId;
				rowRolePermission.PermissionId = permissionId;
				try 
				{
					// Passing maxRows -1 builds no LIMIT clause. The key equality already narrows
					// the result to one row at most.
					LoadByRoleIdPermissionId(0, -1);
					
					// notify dataset we've accepted the changes
					dataSet.AcceptChanges();

					// RcdFound5 stays 1 after a successful load because LoadDataRolepermission
					// restores it once at least one row was added.
					if (RcdFound5 != 0)
					{
						EnterpriseLibrary.Instance.GetCache().Add( dataSet, "FillByRoleIdPermissionId",
							FillMethod.Primary, 
							new string[] { "RoleId", "PermissionId" }, new object[] { roleId, permissionId }, Configuration.Cache.PrettyOften);
					}
				}
				finally
				{
					Cleanup();
				}

				// This test runs only after a database read. Only found rows are cached, so a
				// cache hit returns true.
				if (RcdFound5 == 0)
				{
					return false;
				}

			}
			return true;
		}
		/// <summary>
		/// Fills a RolePermission DataSet instance with rows from RolePermission Data Storage
		/// using the specified value for RoleIdKey.
		/// </summary>
		/// <param name="dataSet">RolePermission DataSet instance to be filled.</param>
		/// <param name="roleId">Orphan Parameter</param>
		/// <c>FillByRoleId(RolePermissionDataSet dataSet, Int32 roleId)</c>
		public virtual int FillByRoleId(RolePermissionDataSet dataSet,  Int32 roleId)
		{
			// Loads every permission linked to one role. Unlike the primary key fill, the result
			// is cached even when no row matches.
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve( dataSet, "FillByRoleId",
				FillMethod.Foreign, 
				new string[] { "RoleId" }, new object[] { roleId}))
			{
				InitializeMembers();

				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

				// set the dataset in case of subtype query
				RolePermissionSet = dataSet;

				// get the primary key
				rowRolePermission = RolePermissionSet.RolePermission.NewRolePermissionRow();
				// Only RoleId is set, because ScanByRoleId binds just that parameter.
				rowRolePermission.RoleId = roleId;

				try 
				{
					LoadByRoleId(0, -1);
					
					// notify dataset we've accepted the changes
					dataSet.AcceptChanges();

					EnterpriseLibrary.Instance.GetCache().Add( dataSet, "FillByRoleId",
						FillMethod.Foreign, 
						new string[] { "RoleId" }, new object[] { roleId}, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}
		/// <summary>
		/// Loads one page of a role's links in RoleId, PermissionId order. For example, startRow 10
		/// and maxRows 5 build LIMIT 10,5, which returns the 11th to 15th matching rows.
		/// </summary>
		public virtual int FillPageByRoleId(RolePermissionDataSet dataSet, 
				 Int32 roleId, 
				int startRow, int maxRows)
		{
			// The page bounds are part of the cache key, so different pages of the same role are
			// cached separately.
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve( dataSet, "FillPageByRoleId",
				FillMethod.ForeignPage, 
				new string[] { "RoleId" }, new object[] { roleId}, startRow, maxRows))
			{
				InitializeMembers();

				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

				// set the dataset in case of subtype query
				RolePermissionSet = dataSet;

				// get the foreign key
				rowRolePermission = RolePermissionSet.RolePermission.NewRolePermissionRow();
				rowRolePermission.RoleId = roleId;
				try 
				{
					LoadByRoleId(startRow, maxRows);
					
					// notify dataset we've accepted the changes
					dataSet.AcceptChanges();

					EnterpriseLibrary.Instance.GetCache().Add( dataSet, "FillPageByRoleId",
						FillMethod.ForeignPage, 
						new string[] { "RoleId" }, new object[] { roleId}, startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

		/// <summary>
		/// Not cached: every call runs the COUNT query against the database.
		/// </summary>
		public virtual int GetRecordCountByRoleId(Int32 roleId)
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
		private int GetInternalRecordCountByRoleId(Int32 roleId)
		{
			// The count counts RolePermission alone, without the joins the fills use, so links
			// whose Role, Permission or PermissionType is missing are counted but never loaded.
			// Page arithmetic based on this count can therefore overshoot.
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

			cmRolePermissionSelect1 = connDefault.GetCommand("SELECT COUNT(*) FROM `RolePermission` WHERE `RoleId` = @RoleId ", false);
			// Parameters are added only when the command has none, so a command that GetCommand
			// hands back again does not get a second set. Values are then bound by position.
			if (cmRolePermissionSelect1.IDbCommand.Parameters.Count == 0)
			{
				cmRolePermissionSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleId", DbType.Int32));
			}
			cmRolePermissionSelect1.SetParameter(0, roleId);
			RolePermissionSelect1 = cmRolePermissionSelect1.FetchData();
			// A NULL result reads as 0 instead of failing in GetInt32.
			recordCount = RolePermissionSelect1.IsDBNull(0) ? 0 : RolePermissionSelect1.GetInt32(0);
			RolePermissionSelect1.Close();
			return recordCount;
		}
		/// <summary>
		/// Loads every role linked to one permission. The result is cached under
		/// "FillByPermissionId" even when empty.
		/// </summary>
		public virtual int FillByPermissionId(RolePermissionDataSet dataSet,  Int32 permissionId)
		{
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve( dataSet, "FillByPermissionId",
				FillMethod.Foreign, 
				new string[] { "PermissionId" }, new object[] { permissionId}))
			{
				InitializeMembers();

				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

				// set the dataset in case of subtype query
				RolePermissionSet = dataSet;

				// get the primary key
				rowRolePermission = RolePermissionSet.RolePermission.NewRolePermissionRow();
				// Only PermissionId is set, because ScanByPermissionId binds just that parameter.
				rowRolePermission.PermissionId = permissionId;

				try 
				{
					LoadByPermissionId(0, -1);
					
					// notify dataset we've accepted the changes
					dataSet.AcceptChanges();

					EnterpriseLibrary.Instance.GetCache().Add( dataSet, "FillByPermissionId",
						FillMethod.Foreign, 
						new string[] { "PermissionId" }, new object[] { permissionId}, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}
		/// <summary>
		/// Permission-side counterpart of FillPageByRoleId. startRow 0 with maxRows 20 builds LIMIT
		/// 20, the first twenty rows in key order.
		/// </summary>
		public virtual int FillPageByPermissionId(RolePermissionDataSet dataSet, 
				 Int32 permissionId, 
				int startRow, int maxRows)
		{
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve( dataSet, "FillPageByPermissionId",
				FillMethod.ForeignPage, 
				new string[] { "PermissionId" }, new object[] { permissionId}, startRow, maxRows))
			{
				InitializeMembers();

				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

				// set the dataset in case of subtype query
				RolePermissionSet = dataSet;

				// get the foreign key
				rowRolePermission = RolePermissionSet.RolePermission.NewRolePermissionRow();
				rowRolePermission.PermissionId = permissionId;
				try 
				{
					LoadByPermissionId(startRow, maxRows);
					
					// notify dataset we've accepted the changes
					dataSet.AcceptChanges();

					EnterpriseLibrary.Instance.GetCache().Add( dataSet, "FillPageByPermissionId",
						FillMethod.ForeignPage, 
						new string[] { "PermissionId" }, new object[] { permissionId}, startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

		/// <summary>
		/// Not cached. The helper runs the COUNT query under the store that InitializeMembers
		/// builds and Cleanup disposes.
		/// </summary>
		public virtual int GetRecordCountByPermissionId(Int32 permissionId)
		{
			try
			{
				InitializeMembers();
				return GetInternalRecordCountByPermissionId(permissionId);
			}
			finally
			{
				Cleanup();
			}
		}
		private int GetInternalRecordCountByPermissionId(Int32 permissionId)
		{
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

			// Same counting rule as the role count: RolePermission is counted without the joins
			// the fills apply.
			cmRolePermissionSelect2 = connDefault.GetCommand("SELECT COUNT(*) FROM `RolePermission` WHERE `PermissionId` = @PermissionId ", false);
			if (cmRolePermissionSelect2.IDbCommand.Parameters.Count == 0)
			{
				cmRolePermissionSelect2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionId", DbType.Int32));
			}
			cmRolePermissionSelect2.SetParameter(0, permissionId);
			RolePermissionSelect2 = cmRolePermissionSelect2.FetchData();
			recordCount = RolePermissionSelect2.IsDBNull(0) ? 0 : RolePermissionSelect2.GetInt32(0);
			RolePermissionSelect2.Close();
			return recordCount;
		}

		/// <summary> 
		/// Fill a data source with a DataSet
		/// </summary> 
		public virtual int Fill(DataSet dataSet)
		{
			// A typed set is filled directly. Any other DataSet gets a new typed set filled and
			// then merged into it, so its existing tables receive the RolePermission table through
			// Merge.
			RolePermissionSet = dataSet as RolePermissionDataSet;
			if (RolePermissionSet != null)
				return Fill(RolePermissionSet);
			// Assigning the field here is temporary. Fill(RolePermissionDataSet) runs
			// InitializeMembers, which replaces it, and the scan then points it back at this set.
			RolePermissionSet = new RolePermissionDataSet();
			Fill(RolePermissionSet);
			dataSet.Merge(RolePermissionSet);
			return 0;
		}

		/// <summary>
		/// Fills a RolePermission DataSet instance with a page of rows from the RolePermission Data Storage.
		/// </summary>
		/// <param name="dataSet">RolePermission DataSet instance to be filled.</param>
		/// <param name="startRow">Index of the first row to load.</param>
		/// <param name="maxRows">Maximum number of rows to load.</param>
		public virtual int FillPage(RolePermissionDataSet dataSet, 
			int startRow, int maxRows)
		{
			// Pages through the whole table. startRow and maxRows go into the cache key and into
			// the LIMIT clause built by ScanStartRolepermission.
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve( dataSet, "FillPage",
				FillMethod.Paging, 
				new string[] { }, new object[] { }, startRow, maxRows))
			{
				InitializeMembers();

				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

				// set the dataset in case of subtype query
				RolePermissionSet = dataSet;

				try 
				{
					// With maxRows 0, LIMIT 0 returns nothing, and the counter check also stops
					// before any row is added.
					LoadChildRolepermission(startRow, maxRows);

					// notify dataset we've accepted the changes
					dataSet.AcceptChanges();

					EnterpriseLibrary.Instance.GetCache().Add( dataSet, "FillPage",
						FillMethod.Paging, 
						new string[] { }, new object[] { }, startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

		/// <summary>
		/// Gets a record count of RolePermission rows in the Data Storage.
		/// </summary>
		/// <returns>The number of rows.</returns>
		public virtual int GetRecordCount()
		{
			// Counts the whole table without any joins, and without using the cache.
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

			cmRolePermissionSelect3 = connDefault.GetCommand("SELECT COUNT(*) FROM `RolePermission` ", false);
			RolePermissionSelect3 = cmRolePermissionSelect3.FetchData();
			recordCount = RolePermissionSelect3.IsDBNull(0) ? 0 : RolePermissionSelect3.GetInt32(0);
			RolePermissionSelect3.Close();
			return recordCount;
		}
		/// <summary>
		/// Creates the two parameters once per instance and returns the same array on later calls.
		/// A caller sets Value on its entries, and Fill(RolePermissionDataSet) reads them back by
		/// position: RoleId first, PermissionId second.
		/// </summary>
		public virtual IDataParameter[] GetFillParameters()
		{
			if (fillDataParameters == null)
			{
				// DbProviderFactories.GetFactory throws ArgumentException when no provider is
				// registered under the invariant name "MySQLDriverCS".
				DbProviderFactory factory = DbProviderFactories.GetFactory("MySQLDriverCS");

				DbParameter parameterRoleId = factory.CreateParameter();
				parameterRoleId.ParameterName = "RoleId";
				parameterRoleId.DbType = DbType.Int32;

				DbParameter parameterPermissionId = factory.CreateParameter();
				parameterPermissionId.ParameterName = "PermissionId";
				parameterPermissionId.DbType = DbType.Int32;

				fillDataParameters = new DbParameter[]{ parameterRoleId, parameterPermissionId};
			}
			return fillDataParameters;
		}
		/// <summary>
		/// Update the data storage with RolePermission DataSet changes
		/// </summary>
		/// <param name="dataSet">A base dataset.</param>
		public virtual int Update( DataSet dataSet)
		{
			// Writes every changed row inside one transaction. A failure in any row rolls back all
			// earlier rows of the same call.
			InitializeMembers();

			// check for valid parameters
			this.RolePermissionSet = dataSet as RolePermissionDataSet;
			// The connection is taken before the type check, so a non-typed set still builds a
			// store and connection before the ArgumentException.
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

			if (RolePermissionSet != null)
			{
				// update to database moved here:
				// create the database manipulation objects
				try 
				{
					// Everything up to Commit runs in this transaction, including the FOR UPDATE
					// lock reads and the foreign key lookups.
					connDefault.BeginTransaction();
					
				
					// for each record
					foreach (RolePermissionDataSet.RolePermissionRow tRolePermissionRow in RolePermissionSet.RolePermission )
					{
						// rowRolePermission is the shared current row that every check, statement
						// and event below reads.
						rowRolePermission = tRolePermissionRow;
						// Rows that Helpers.IsRowChanged reports as unchanged are skipped
						// entirely.
						if ( Helpers.IsRowChanged(rowRolePermission) )
						{

							// Sets Gx_mode and _Gxremove from the row state. For deleted rows it
							// also swaps rowRolePermission for a copy of the original values.
							ReadRowRolepermission();
							// Added rows are inserted, deleted rows go to Delete, and any other
							// changed row goes through UpdateRolepermission's checks and events.
							if (rowRolePermission.RowState == DataRowState.Added)
							{
								InsertRolepermission();
							} 
							else if (_Gxremove) 
							{
								Delete();
							} 
							else 
							{
								UpdateRolepermission();
							}
						}
					}

					// Commit comes before the cache update and AcceptChanges. A failed save
					// therefore leaves the row states in place, and the same set can be passed to
					// Update again.
					connDefault.Commit();

					// cache the update
					EnterpriseLibrary.Instance.GetCache().Update( RolePermissionSet, (long)Configuration.Cache.PrettyOften);

					// notify dataset we've accepted the changes
					dataSet.AcceptChanges();
				}
				catch (Exception )
				{
					// Rollback undoes the rows already written in this call. The bare throw keeps
					// the original exception and its stack trace.
					connDefault.Rollback();
					throw; // re-throw exception
				}
				finally
				{
					Cleanup();
				}
			}
			else 
			{
				// Thrown for null and for any DataSet that is not a RolePermissionDataSet. The
				// message comes from the "nulldset" resource.
				throw new ArgumentException(resourceManager.GetString("nulldset"));
			}
			return 0;
		}

		#endregion
		#region Row Handling Procedures
	
		/// <summary>
		/// Applies the load-time rules to the current row, then appends it to the typed table.
		/// </summary>
		private void LoadRowRolepermission()
		{
			OnLoadActionsRolepermission();
			AddRowRolepermission();
		}
		/// <summary>
		/// Derives the statement mode from the row state through Mode.FromRowState. Every later
		/// check in the save path reads that mode.
		/// </summary>
		private void ReadRowRolepermission()
		{
			Gx_mode = Mode.FromRowState(rowRolePermission.RowState);

			_Gxremove = (rowRolePermission.RowState == DataRowState.Deleted);
			if (_Gxremove)
			{
				// In ADO.NET, reading a Deleted row's current values throws
				// DeletedRowInaccessibleException. The delete path therefore works on a row
				// rebuilt from the original version, whose keys identify the database row.
				rowRolePermission = (RolePermissionDataSet.RolePermissionRow)Vallevan.Utils.DataSetUtil.CloneOriginalDataRow(rowRolePermission);
			}
		}
		/// <summary>
		/// Fills the lookup columns of the current row from Role, Permission and PermissionType by
		/// its keys. A missing parent simply leaves the matching columns unchanged. The local
		/// readers shadow the fields of the same name, so the scan reader stays untouched.
		/// </summary>
		private void LoadRolepermission()
		{
			IDataReader RolePermissionSelect4;
			ReadWriteCommand cmRolePermissionSelect4;
			IDataReader RolePermissionSelect2;
			ReadWriteCommand cmRolePermissionSelect2;
			IDataReader RolePermissionSelect3;
			ReadWriteCommand cmRolePermissionSelect3;
	
			cmRolePermissionSelect4 = connDefault.GetCommand("SELECT `RoleName` FROM `Role` WHERE `RoleId` = @RoleId ", false);
			if (cmRolePermissionSelect4.IDbCommand.Parameters.Count == 0)
			{
				cmRolePermissionSelect4.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleId", DbType.Int32));
			}
			cmRolePermissionSelect4.SetParameter(0, rowRolePermission["RoleId"]);
			RolePermissionSelect4 = cmRolePermissionSelect4.FetchData(); 
			if (cmRolePermissionSelect4.HasMoreRows)
			{
				// RoleName is set only when a Role row exists. Otherwise the value already in the
				// row remains.
				rowRolePermission["RoleName"] = dsDefault.Db.GetString(RolePermissionSelect4, 0);
			}
			RolePermissionSelect4.Close();

			// During GetByPrimaryKey the mode is Select, so this sentence-casing does not apply
			// there.
			if (!rowRolePermission.IsRoleNameNull())
			{
				if ((Gx_mode == StatementType.Insert) || (Gx_mode == StatementType.Update)) 
				{
					rowRolePermission.RoleName = StringUtil.ToSentenceCase( rowRolePermission.RoleName );
				}
			}
			cmRolePermissionSelect2 = connDefault.GetCommand("SELECT `PermissionTypeId`, `VallevanObjectName`, `PermissionName` FROM `Permission` WHERE `PermissionId` = @PermissionId ", false);
			if (cmRolePermissionSelect2.IDbCommand.Parameters.Count == 0)
			{
				cmRolePermissionSelect2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionId", DbType.Int32));
			}
			cmRolePermissionSelect2.SetParameter(0, rowRolePermission["PermissionId"]);
			RolePermissionSelect2 = cmRolePermissionSelect2.FetchData(); 
			if (cmRolePermissionSelect2.HasMoreRows)
			{
				// The out flag decides the branch below. If no Permission row matched, the flag
				// and m_PermissionTypeId keep their previous values.
				m_PermissionTypeId = dsDefault.Db.GetInt32(RolePermissionSelect2, 0, out m__PermissionTypeIdIsNull);
				rowRolePermission["VallevanObjectName"] = dsDefault.Db.GetString(RolePermissionSelect2, 1);
				rowRolePermission["PermissionName"] = dsDefault.Db.GetString(RolePermissionSelect2, 2);
			}
			RolePermissionSelect2.Close();
			// When the type id is not NULL, scope and description come from PermissionType. When
			// it is NULL, they fall back to 0 and an empty string.
			if (!m__PermissionTypeIdIsNull)
			{
				cmRolePermissionSelect3 = connDefault.GetCommand("SELECT `PermissionScope`, `PermissionTypeDescription` FROM `PermissionType` WHERE `PermissionTypeId` = @PermissionTypeId ", false);
				if (cmRolePermissionSelect3.IDbCommand.Parameters.Count == 0)
				{
					cmRolePermissionSelect3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionTypeId", DbType.Int32));
				}
				cmRolePermissionSelect3.SetParameter(0, m_PermissionTypeId);
				RolePermissionSelect3 = cmRolePermissionSelect3.FetchData(); 
				if (cmRolePermissionSelect3.HasMoreRows)
				{
					rowRolePermission["PermissionScope"] = dsDefault.Db.GetInt32(RolePermissionSelect3, 0);
					rowRolePermission["PermissionTypeDescription"] = dsDefault.Db.GetString(RolePermissionSelect3, 1);
				}
				RolePermissionSelect3.Close();
			}
			else
			{
				rowRolePermission["PermissionScope"] = 0;
				rowRolePermission["PermissionTypeDescription"] = "";
			}
		}
		/// <summary>
		/// Sentence-cases RoleName only in Insert or Update mode. Rows loaded by a scan are in
		/// Select mode, so they keep the spelling stored in the database.
		/// </summary>
		private void OnLoadActionsRolepermission()
		{
			if (!rowRolePermission.IsRoleNameNull())
			{
				if ((Gx_mode == StatementType.Insert) || (Gx_mode == StatementType.Update)) 
				{
					rowRolePermission.RoleName = StringUtil.ToSentenceCase( rowRolePermission.RoleName );
				}
			}
		}
		/// <summary>
		/// Validates and completes the row before insert or update. Permission must exist, and
		/// PermissionType must exist when the type id is not NULL. The scope must be a defined
		/// PermissionScopeEnum value. RoleId is then re-resolved from RoleName.
		/// </summary>
		private void CheckExtendedTableRolepermission()
		{
			IDataReader RolePermissionSelect4;
			ReadWriteCommand cmRolePermissionSelect4;
			IDataReader RolePermissionSelect2;
			ReadWriteCommand cmRolePermissionSelect2;
			IDataReader RolePermissionSelect3;
			ReadWriteCommand cmRolePermissionSelect3;
	
			cmRolePermissionSelect4 = connDefault.GetCommand("SELECT `PermissionTypeId`, `VallevanObjectName`, `PermissionName` FROM `Permission` WHERE `PermissionId` = @PermissionId ", false);
			if (cmRolePermissionSelect4.IDbCommand.Parameters.Count == 0)
			{
				cmRolePermissionSelect4.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionId", DbType.Int32));
			}
			cmRolePermissionSelect4.SetParameter(0, rowRolePermission["PermissionId"]);
			RolePermissionSelect4 = cmRolePermissionSelect4.FetchData(); 
			// The reader is closed before the throw, so the exception does not leave the command's
			// reader open.
			if (!cmRolePermissionSelect4.HasMoreRows)
			{
				RolePermissionSelect4.Close();
				throw new PermissionForeignKeyNotFoundException(
					String.Format(
						CultureInfo.InvariantCulture,
						resourceManager.GetString("inex"),
						resourceManagerTables.GetString("Permission")
						)
						);
			}
			// Unlike LoadRolepermission, this read runs only after a row was confirmed, so the
			// null flag always reflects this Permission row.
			m_PermissionTypeId = dsDefault.Db.GetInt32(RolePermissionSelect4, 0, out m__PermissionTypeIdIsNull);
			rowRolePermission["VallevanObjectName"] = dsDefault.Db.GetString(RolePermissionSelect4, 1);
			rowRolePermission["PermissionName"] = dsDefault.Db.GetString(RolePermissionSelect4, 2);
			RolePermissionSelect4.Close();
			if (!m__PermissionTypeIdIsNull)
			{
				cmRolePermissionSelect2 = connDefault.GetCommand("SELECT `PermissionScope`, `PermissionTypeDescription` FROM `PermissionType` WHERE `PermissionTypeId` = @PermissionTypeId ", false);
				if (cmRolePermissionSelect2.IDbCommand.Parameters.Count == 0)
				{
					cmRolePermissionSelect2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionTypeId", DbType.Int32));
				}
				cmRolePermissionSelect2.SetParameter(0, m_PermissionTypeId);
				RolePermissionSelect2 = cmRolePermissionSelect2.FetchData(); 
				// A type id that points to no PermissionType row is rejected rather than
				// defaulted.
				if (!cmRolePermissionSelect2.HasMoreRows)
				{
					RolePermissionSelect2.Close();
					throw new PermissionTypeForeignKeyNotFoundException(
						String.Format(
							CultureInfo.InvariantCulture,
							resourceManager.GetString("inex"),
							resourceManagerTables.GetString("PermissionType")
							)
							);
				}
				rowRolePermission["PermissionScope"] = dsDefault.Db.GetInt32(RolePermissionSelect2, 0);
				rowRolePermission["PermissionTypeDescription"] = dsDefault.Db.GetString(RolePermissionSelect2, 1);
				RolePermissionSelect2.Close();
			}
			else
			{
				// With a NULL type id, scope becomes 0. The next check then requires 0 to be a
				// defined PermissionScopeEnum value, or PermissionScopeInvalidValue is thrown.
				rowRolePermission["PermissionScope"] = 0;
				rowRolePermission["PermissionTypeDescription"] = "";
			}
			// The unboxing cast needs the column to hold an Int32. Enum.IsDefined then rejects
			// values that no PermissionScopeEnum member has.
			if ((!rowRolePermission.IsPermissionScopeNull()) &&  (!Enum.IsDefined(typeof(PermissionScopeEnum), (Int32)rowRolePermission["PermissionScope"])))
			{
				throw new PermissionScopeInvalidValue("Invalid Component Type Value");
			}

			// The name is sentence-cased before the lookup below, so the Role query searches for
			// the cased form.
			if (!rowRolePermission.IsRoleNameNull())
			{
				if ((Gx_mode == StatementType.Insert) || (Gx_mode == StatementType.Update)) 
				{
					rowRolePermission.RoleName = StringUtil.ToSentenceCase( rowRolePermission.RoleName );
				}
			}
			// RoleId is overwritten by the id of the Role whose name matches. The key that gets
			// inserted can therefore differ from the RoleId the row carried. An unmatched name
			// throws RoleForeignKeyNotFoundException.
			if (!rowRolePermission.IsRoleNameNull())
			{
				cmRolePermissionSelect3 = connDefault.GetCommand("SELECT `RoleId` FROM `Role` WHERE `RoleName` = @RoleName ", false);
				if (cmRolePermissionSelect3.IDbCommand.Parameters.Count == 0)
				{
					cmRolePermissionSelect3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleName", DbType.AnsiString));
				}
				cmRolePermissionSelect3.SetParameter(0, rowRolePermission["RoleName"]);
				RolePermissionSelect3 = cmRolePermissionSelect3.FetchData(); 
				if (!cmRolePermissionSelect3.HasMoreRows)
				{
					RolePermissionSelect3.Close();
					throw new RoleForeignKeyNotFoundException(
						String.Format(
							CultureInfo.InvariantCulture,
							resourceManager.GetString("inex"),
							resourceManagerTables.GetString("Role")
							)
							);
				}
				rowRolePermission["RoleId"] = dsDefault.Db.GetInt32(RolePermissionSelect3, 0);
				RolePermissionSelect3.Close();
			}
			else
			{
				// A null RoleName becomes an empty string, and RoleId keeps its current value.
				rowRolePermission["RoleName"] = "";
			}
		}
		/// <summary>
		/// Checks that the current row's key pair exists and sets RcdFound5 to 1 or 0. On a match
		/// it reloads the keys and fills the lookup columns under Select mode.
		/// </summary>
		private void GetByPrimaryKey()
		{
			IDataReader RolePermissionSelect6;
			ReadWriteCommand cmRolePermissionSelect6;

			// These locals shadow the scan command and reader fields, so this lookup does not
			// disturb a scan in progress.
			cmRolePermissionSelect6 = connDefault.GetCommand("SELECT `RoleId`, `PermissionId` FROM `RolePermission` WHERE `RoleId` = @RoleId AND `PermissionId` = @PermissionId ", false);
			if (cmRolePermissionSelect6.IDbCommand.Parameters.Count == 0)
			{
				cmRolePermissionSelect6.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleId", DbType.Int32));
				cmRolePermissionSelect6.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionId", DbType.Int32));
			}
			cmRolePermissionSelect6.SetParameter(0, rowRolePermission["RoleId"]);
			cmRolePermissionSelect6.SetParameter(1, rowRolePermission["PermissionId"]);
			RolePermissionSelect6 = cmRolePermissionSelect6.FetchData(); 
			if (cmRolePermissionSelect6.HasMoreRows)
			{
				RcdFound5 = 1;
				rowRolePermission["RoleId"] = dsDefault.Db.GetInt32(RolePermissionSelect6, 0);
				rowRolePermission["PermissionId"] = dsDefault.Db.GetInt32(RolePermissionSelect6, 1);
				// Select mode keeps LoadRolepermission from sentence-casing RoleName. The saved
				// mode is restored right after.
				sMode5 = Gx_mode; 
				Gx_mode = StatementType.Select;	
				LoadRolepermission();
				Gx_mode = sMode5;	// restore previous mode
			}
			else
			{
				RcdFound5 = 0;
			}
			RolePermissionSelect6.Close();
		}
		/// <summary>
		/// Skipped in Insert mode. Otherwise it re-reads the key pair with FOR UPDATE, which in a
		/// MySQL transaction locks the row until commit or rollback.
		/// </summary>
		private void CheckOptimisticConcurrencyRolepermission()
		{
			if (Gx_mode != StatementType.Insert)
			{
				IDataReader RolePermissionLockSelect;
				ReadWriteCommand cmRolePermissionLockSelect;

				cmRolePermissionLockSelect = connDefault.GetCommand("SELECT `RoleId`, `PermissionId` FROM `RolePermission` WHERE `RoleId` = @RoleId AND `PermissionId` = @PermissionId  FOR UPDATE ", false);
				if (cmRolePermissionLockSelect.IDbCommand.Parameters.Count == 0)
				{
					cmRolePermissionLockSelect.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleId", DbType.Int32));
					cmRolePermissionLockSelect.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionId", DbType.Int32));
				}
				cmRolePermissionLockSelect.SetParameter(0, rowRolePermission["RoleId"]);
				cmRolePermissionLockSelect.SetParameter(1, rowRolePermission["PermissionId"]);
				RolePermissionLockSelect = cmRolePermissionLockSelect.FetchData();
				// Locked is checked before HasMoreRows, so a row held by another transaction gives
				// RolePermissionDataLockedException and never the data-changed one.
				if ( cmRolePermissionLockSelect.Locked ) 
				{
					RolePermissionLockSelect.Close();
					throw new RolePermissionDataLockedException(
						String.Format(
							CultureInfo.InvariantCulture,
							resourceManager.GetString("lock"),
							resourceManagerTables.GetString("RolePermission")
							)
							);
				}
				else if (!cmRolePermissionLockSelect.HasMoreRows)
				{
					// No row with these keys means the pair was removed from the database after it
					// was read into the set. The message uses the "waschg" resource.
					RolePermissionLockSelect.Close();
					throw new RolePermissionDataChangedException(
						String.Format(
							CultureInfo.InvariantCulture,
							resourceManager.GetString("waschg"),
							resourceManagerTables.GetString("RolePermission")
							)
							);
				}
				RolePermissionLockSelect.Close();
			}
		}
		/// <summary>
		/// Order matters. The concurrency check runs first (skipped in Insert mode). The
		/// extended-table check then fixes RoleId and fills the lookup columns. The Updating event
		/// fires, and only then is the row inserted.
		/// </summary>
		private void InsertRolepermission()
		{
			CheckOptimisticConcurrencyRolepermission();
			CheckExtendedTableRolepermission();
			AfterConfirmRolepermission();
			ReadWriteCommand cmRolePermissionInsert;

			cmRolePermissionInsert = connDefault.GetCommand("INSERT INTO `RolePermission` (`RoleId`, `PermissionId`) VALUES (@RoleId, @PermissionId)", false);
			if (cmRolePermissionInsert.IDbCommand.Parameters.Count == 0)
			{
				cmRolePermissionInsert.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleId", DbType.Int32));
				cmRolePermissionInsert.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionId", DbType.Int32));
			}
			// Adding ErrDup to the mask lets the DupKey check below report an existing pair as
			// RolePermissionDuplicateKeyException.
			cmRolePermissionInsert.ErrorMask = (cmRolePermissionInsert.ErrorMask | ErrorMask.ErrDup);
			cmRolePermissionInsert.SetParameter(0, rowRolePermission["RoleId"]);
			cmRolePermissionInsert.SetParameter(1, rowRolePermission["PermissionId"]);
			cmRolePermissionInsert.ExecuteStmt();
			if (cmRolePermissionInsert.DupKey)
			{
				throw new RolePermissionDuplicateKeyException(resourceManager.GetString("noupdate"));
			}
			// The event passes StatementType.Insert explicitly rather than Gx_mode.
			OnRolePermissionUpdated(new RolePermissionEventArgs(rowRolePermission, StatementType.Insert));
			EndLevelRolepermission ();
		}
		/// <summary>
		/// Runs the lock check, the foreign key checks and both events. The checks can still change
		/// RoleId and the lookup columns on the row.
		/// </summary>
		private void UpdateRolepermission()
		{
			CheckOptimisticConcurrencyRolepermission();
			CheckExtendedTableRolepermission();
			AfterConfirmRolepermission();
			OnRolePermissionUpdated(new RolePermissionEventArgs(rowRolePermission, StatementType.Update));
			EndLevelRolepermission ();
		}
		/// <summary>
		/// Deletes the current pair. The order is: mode set to Delete, lock check, lookup columns
		/// filled, Updating event, DELETE, Updated event, then the row marked deleted.
		/// </summary>
		private void Delete()
		{
			ReadWriteCommand cmRolePermissionDelete;

			// Forcing Delete here makes the concurrency check run, because only Insert mode skips
			// it.
			Gx_mode = StatementType.Delete;
			CheckOptimisticConcurrencyRolepermission();
			// No foreign key is enforced here. The lookup columns are only filled so that event
			// handlers see role and permission details.
			OnDeleteControlsRolepermission();
			AfterConfirmRolepermission();
			cmRolePermissionDelete = connDefault.GetCommand("DELETE FROM `RolePermission`  WHERE `RoleId` = @RoleId AND `PermissionId` = @PermissionId", false);
			if (cmRolePermissionDelete.IDbCommand.Parameters.Count == 0)
			{
				cmRolePermissionDelete.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleId", DbType.Int32));
				cmRolePermissionDelete.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionId", DbType.Int32));
			}
			// ErrLock is added to the delete command's error mask before it runs.
			cmRolePermissionDelete.ErrorMask = (cmRolePermissionDelete.ErrorMask | ErrorMask.ErrLock);
			cmRolePermissionDelete.SetParameter(0, rowRolePermission["RoleId"]);
			cmRolePermissionDelete.SetParameter(1, rowRolePermission["PermissionId"]);
			cmRolePermissionDelete.ExecuteStmt();
			OnRolePermissionUpdated(new RolePermissionEventArgs(rowRolePermission, StatementType.Delete));
			// Marks the current row Deleted. For a row reached through Update, this is the copy
			// rebuilt from the original values.
			rowRolePermission.Delete();

			// The mode is saved and restored around EndLevelRolepermission, so Gx_mode is Delete
			// again afterwards.
			sMode5 = Gx_mode;
			Gx_mode = StatementType.Delete;
			EndLevelRolepermission ();
			Gx_mode = sMode5;
		}
		/// <summary>
		/// Same three lookups as LoadRolepermission, used before a delete. A missing parent raises
		/// nothing, and the previous type-id state carries over when no Permission row matches.
		/// </summary>
		private void OnDeleteControlsRolepermission()
		{
			IDataReader RolePermissionSelect4;
			ReadWriteCommand cmRolePermissionSelect4;
			IDataReader RolePermissionSelect2;
			ReadWriteCommand cmRolePermissionSelect2;
			IDataReader RolePermissionSelect3;
			ReadWriteCommand cmRolePermissionSelect3;
	
			cmRolePermissionSelect4 = connDefault.GetCommand("SELECT `RoleName` FROM `Role` WHERE `RoleId` = @RoleId ", false);
			if (cmRolePermissionSelect4.IDbCommand.Parameters.Count == 0)
			{
				cmRolePermissionSelect4.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleId", DbType.Int32));
			}
			cmRolePermissionSelect4.SetParameter(0, rowRolePermission["RoleId"]);
			RolePermissionSelect4 = cmRolePermissionSelect4.FetchData(); 
			if (cmRolePermissionSelect4.HasMoreRows)
			{
				rowRolePermission["RoleName"] = dsDefault.Db.GetString(RolePermissionSelect4, 0);
			}
			RolePermissionSelect4.Close();

			if (!rowRolePermission.IsRoleNameNull())
			{
				if ((Gx_mode == StatementType.Insert) || (Gx_mode == StatementType.Update)) 
				{
					rowRolePermission.RoleName = StringUtil.ToSentenceCase( rowRolePermission.RoleName );
				}
			}
			cmRolePermissionSelect2 = connDefault.GetCommand("SELECT `PermissionTypeId`, `VallevanObjectName`, `PermissionName` FROM `Permission` WHERE `PermissionId` = @PermissionId ", false);
			if (cmRolePermissionSelect2.IDbCommand.Parameters.Count == 0)
			{
				cmRolePermissionSelect2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionId", DbType.Int32));
			}
			cmRolePermissionSelect2.SetParameter(0, rowRolePermission["PermissionId"]);
			RolePermissionSelect2 = cmRolePermissionSelect2.FetchData(); 
			if (cmRolePermissionSelect2.HasMoreRows)
			{
				m_PermissionTypeId = dsDefault.Db.GetInt32(RolePermissionSelect2, 0, out m__PermissionTypeIdIsNull);
				rowRolePermission["VallevanObjectName"] = dsDefault.Db.GetString(RolePermissionSelect2, 1);
				rowRolePermission["PermissionName"] = dsDefault.Db.GetString(RolePermissionSelect2, 2);
			}
			RolePermissionSelect2.Close();
			if (!m__PermissionTypeIdIsNull)
			{
				cmRolePermissionSelect3 = connDefault.GetCommand("SELECT `PermissionScope`, `PermissionTypeDescription` FROM `PermissionType` WHERE `PermissionTypeId` = @PermissionTypeId ", false);
				if (cmRolePermissionSelect3.IDbCommand.Parameters.Count == 0)
				{
					cmRolePermissionSelect3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionTypeId", DbType.Int32));
				}
				cmRolePermissionSelect3.SetParameter(0, m_PermissionTypeId);
				RolePermissionSelect3 = cmRolePermissionSelect3.FetchData(); 
				if (cmRolePermissionSelect3.HasMoreRows)
				{
					rowRolePermission["PermissionScope"] = dsDefault.Db.GetInt32(RolePermissionSelect3, 0);
					rowRolePermission["PermissionTypeDescription"] = dsDefault.Db.GetString(RolePermissionSelect3, 1);
				}
				RolePermissionSelect3.Close();
			}
			else
			{
				rowRolePermission["PermissionScope"] = 0;
				rowRolePermission["PermissionTypeDescription"] = "";
			}
		}
		/// <summary>
		/// Runs at the end of each insert, update and delete path.
		/// </summary>
		private void EndLevelRolepermission()
		{
			IsModified = 0;
		}

		/// <summary>
		/// Builds and runs the joined SELECT for one key pair, then positions on its first row. The
		/// inner joins drop pairs whose Role, Permission or PermissionType is missing, including
		/// Permissions with a NULL PermissionTypeId.
		/// </summary>
		private void ScanByRoleIdPermissionId(int startRow, int maxRows)
		{

			m_WhereString = " WHERE TM1.`RoleId` = @RoleId and TM1.`PermissionId` = @PermissionId";
			// LIMIT n returns the first n rows, and LIMIT offset,count skips offset rows. For
			// example, startRow 0 with maxRows 5 gives LIMIT 5, and startRow 10 with maxRows 5
			// gives LIMIT 10,5. A negative maxRows drops LIMIT entirely, and startRow is then
			// ignored.
			if (maxRows >= 0) 
			{
				if (startRow == 0) 
				{
					scmdbuf = " SELECT " + m_SelectString5 + " FROM (((`RolePermission` TM1 INNER JOIN `Role` T2 ON T2.`RoleId` = TM1.`RoleId`) INNER JOIN `Permission` T3 ON T3.`PermissionId` = TM1.`PermissionId`) INNER JOIN `PermissionType` T4 ON T4.`PermissionTypeId` = T3.`PermissionTypeId`)" + m_WhereString + " ORDER BY TM1.`RoleId`, TM1.`PermissionId` LIMIT " + maxRows.ToString();
				}
				else 
				{
					scmdbuf = " SELECT " + m_SelectString5 + " FROM (((`RolePermission` TM1 INNER JOIN `Role` T2 ON T2.`RoleId` = TM1.`RoleId`) INNER JOIN `Permission` T3 ON T3.`PermissionId` = TM1.`PermissionId`) INNER JOIN `PermissionType` T4 ON T4.`PermissionTypeId` = T3.`PermissionTypeId`)" + m_WhereString + " ORDER BY TM1.`RoleId`, TM1.`PermissionId` LIMIT " + startRow.ToString() + "," + maxRows.ToString();
				}
			}
			else 
			{
				scmdbuf = "SELECT " + m_SelectString5 + " FROM (((`RolePermission` TM1 INNER JOIN `Role` T2 ON T2.`RoleId` = TM1.`RoleId`) INNER JOIN `Permission` T3 ON T3.`PermissionId` = TM1.`PermissionId`) INNER JOIN `PermissionType` T4 ON T4.`PermissionTypeId` = T3.`PermissionTypeId`)" + m_WhereString + " ORDER BY TM1.`RoleId`, TM1.`PermissionId` ";
			}

			cmRolePermissionSelect6 = connDefault.GetCommand(scmdbuf, false);
			if (cmRolePermissionSelect6.IDbCommand.Parameters.Count == 0)
			{
				cmRolePermissionSelect6.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleId", DbType.Int32));
				cmRolePermissionSelect6.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionId", DbType.Int32));
			}
			// The key values come from the row the caller prepared, so that row must have both
			// keys set before this scan.
			cmRolePermissionSelect6.SetParameter(0, rowRolePermission["RoleId"] );
				cmRolePermissionSelect6.SetParameter(1, rowRolePermission["PermissionId"] );
			RolePermissionSelect6 = cmRolePermissionSelect6.FetchData(); 
			// Cleared so that ScanLoadRolepermission alone decides, from HasMoreRows, whether a
			// first row exists.
			RcdFound5 = 0;
			ScanLoadRolepermission();
		}
		/// <summary>
		/// Same query shape filtered on PermissionId alone. The ORDER BY on both keys keeps pages
		/// stable between calls.
		/// </summary>
		private void ScanByPermissionId(int startRow, int maxRows)
		{

			m_WhereString = " WHERE TM1.`PermissionId` = @PermissionId";
			if (maxRows >= 0) 
			{
				if (startRow == 0) 
				{
					scmdbuf = " SELECT " + m_SelectString5 + " FROM (((`RolePermission` TM1 INNER JOIN `Role` T2 ON T2.`RoleId` = TM1.`RoleId`) INNER JOIN `Permission` T3 ON T3.`PermissionId` = TM1.`PermissionId`) INNER JOIN `PermissionType` T4 ON T4.`PermissionTypeId` = T3.`PermissionTypeId`)" + m_WhereString + " ORDER BY TM1.`RoleId`, TM1.`PermissionId` LIMIT " + maxRows.ToString();
				}
				else 
				{
					scmdbuf = " SELECT " + m_SelectString5 + " FROM (((`RolePermission` TM1 INNER JOIN `Role` T2 ON T2.`RoleId` = TM1.`RoleId`) INNER JOIN `Permission` T3 ON T3.`PermissionId` = TM1.`PermissionId`) INNER JOIN `PermissionType` T4 ON T4.`PermissionTypeId` = T3.`PermissionTypeId`)" + m_WhereString + " ORDER BY TM1.`RoleId`, TM1.`PermissionId` LIMIT " + startRow.ToString() + "," + maxRows.ToString();
				}
			}
			else 
			{
				scmdbuf = "SELECT " + m_SelectString5 + " FROM (((`RolePermission` TM1 INNER JOIN `Role` T2 ON T2.`RoleId` = TM1.`RoleId`) INNER JOIN `Permission` T3 ON T3.`PermissionId` = TM1.`PermissionId`) INNER JOIN `PermissionType` T4 ON T4.`PermissionTypeId` = T3.`PermissionTypeId`)" + m_WhereString + " ORDER BY TM1.`RoleId`, TM1.`PermissionId` ";
			}

			cmRolePermissionSelect6 = connDefault.GetCommand(scmdbuf, false);
			if (cmRolePermissionSelect6.IDbCommand.Parameters.Count == 0)
			{
				cmRolePermissionSelect6.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionId", DbType.Int32));
			}
			// Only PermissionId is bound, so the row needs nothing else set.
			cmRolePermissionSelect6.SetParameter(0, rowRolePermission["PermissionId"] );
			RolePermissionSelect6 = cmRolePermissionSelect6.FetchData(); 
			RcdFound5 = 0;
			ScanLoadRolepermission();
		}
		/// <summary>
		/// Role-filtered scan. Its LIMIT handling matches ScanByPermissionId, so paging behaves the
		/// same on both sides.
		/// </summary>
		private void ScanByRoleId(int startRow, int maxRows)
		{

			m_WhereString = " WHERE TM1.`RoleId` = @RoleId";
			if (maxRows >= 0) 
			{
				if (startRow == 0) 
				{
					scmdbuf = " SELECT " + m_SelectString5 + " FROM (((`RolePermission` TM1 INNER JOIN `Role` T2 ON T2.`RoleId` = TM1.`RoleId`) INNER JOIN `Permission` T3 ON T3.`PermissionId` = TM1.`PermissionId`) INNER JOIN `PermissionType` T4 ON T4.`PermissionTypeId` = T3.`PermissionTypeId`)" + m_WhereString + " ORDER BY TM1.`RoleId`, TM1.`PermissionId` LIMIT " + maxRows.ToString();
				}
				else 
				{
					scmdbuf = " SELECT " + m_SelectString5 + " FROM (((`RolePermission` TM1 INNER JOIN `Role` T2 ON T2.`RoleId` = TM1.`RoleId`) INNER JOIN `Permission` T3 ON T3.`PermissionId` = TM1.`PermissionId`) INNER JOIN `PermissionType` T4 ON T4.`PermissionTypeId` = T3.`PermissionTypeId`)" + m_WhereString + " ORDER BY TM1.`RoleId`, TM1.`PermissionId` LIMIT " + startRow.ToString() + "," + maxRows.ToString();
				}
			}
			else 
			{
				scmdbuf = "SELECT " + m_SelectString5 + " FROM (((`RolePermission` TM1 INNER JOIN `Role` T2 ON T2.`RoleId` = TM1.`RoleId`) INNER JOIN `Permission` T3 ON T3.`PermissionId` = TM1.`PermissionId`) INNER JOIN `PermissionType` T4 ON T4.`PermissionTypeId` = T3.`PermissionTypeId`)" + m_WhereString + " ORDER BY TM1.`RoleId`, TM1.`PermissionId` ";
			}

			cmRolePermissionSelect6 = connDefault.GetCommand(scmdbuf, false);
			if (cmRolePermissionSelect6.IDbCommand.Parameters.Count == 0)
			{
				cmRolePermissionSelect6.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@RoleId", DbType.Int32));
			}
			cmRolePermissionSelect6.SetParameter(0, rowRolePermission["RoleId"] );
			RolePermissionSelect6 = cmRolePermissionSelect6.FetchData(); 
			RcdFound5 = 0;
			ScanLoadRolepermission();
		}
		/// <summary>
		/// Unfiltered scan over all joined rows. The command gets no parameters because the WHERE
		/// clause is empty.
		/// </summary>
		private void ScanStartRolepermission(int startRow, int maxRows)
		{
			m_WhereString = "";
			if (maxRows >= 0) 
			{
				if (startRow == 0) 
				{
					scmdbuf = " SELECT " + m_SelectString5 + " FROM (((`RolePermission` TM1 INNER JOIN `Role` T2 ON T2.`RoleId` = TM1.`RoleId`) INNER JOIN `Permission` T3 ON T3.`PermissionId` = TM1.`PermissionId`) INNER JOIN `PermissionType` T4 ON T4.`PermissionTypeId` = T3.`PermissionTypeId`)" + m_WhereString + " ORDER BY TM1.`RoleId`, TM1.`PermissionId` LIMIT " + maxRows.ToString();
				}
				else 
				{
					scmdbuf = " SELECT " + m_SelectString5 + " FROM (((`RolePermission` TM1 INNER JOIN `Role` T2 ON T2.`RoleId` = TM1.`RoleId`) INNER JOIN `Permission` T3 ON T3.`PermissionId` = TM1.`PermissionId`) INNER JOIN `PermissionType` T4 ON T4.`PermissionTypeId` = T3.`PermissionTypeId`)" + m_WhereString + " ORDER BY TM1.`RoleId`, TM1.`PermissionId` LIMIT " + startRow.ToString() + "," + maxRows.ToString();
				}
			}
			else 
			{
				scmdbuf = "SELECT " + m_SelectString5 + " FROM (((`RolePermission` TM1 INNER JOIN `Role` T2 ON T2.`RoleId` = TM1.`RoleId`) INNER JOIN `Permission` T3 ON T3.`PermissionId` = TM1.`PermissionId`) INNER JOIN `PermissionType` T4 ON T4.`PermissionTypeId` = T3.`PermissionTypeId`)" + m_WhereString + " ORDER BY TM1.`RoleId`, TM1.`PermissionId` ";
			}

			cmRolePermissionSelect6 = connDefault.GetCommand(scmdbuf, false);
			RolePermissionSelect6 = cmRolePermissionSelect6.FetchData(); 
			RcdFound5 = 0;
			ScanLoadRolepermission();
		}
		/// <summary>
		/// Advances the shared reader and stores Read's result in HasMoreRows.
		/// ScanLoadRolepermission then copies the new row or leaves RcdFound5 at 0.
		/// </summary>
		private void ScanNextRolepermission()
		{
			cmRolePermissionSelect6.HasMoreRows = RolePermissionSelect6.Read();
			RcdFound5 = 0;
			ScanLoadRolepermission();
		}
		/// <summary>
		/// Copies the reader's current row into rowRolePermission by column position when one
		/// exists. It also forces Select mode, so load-time rules do not sentence-case RoleName.
		/// </summary>
		private void ScanLoadRolepermission()
		{
			// Set even when no row remains, so the mode after any scan is Select.
			Gx_mode = StatementType.Select;
			if (cmRolePermissionSelect6.HasMoreRows)
			{
				RcdFound5 = 1;
				// The reader ordinals follow the column order in m_SelectString5: 0
				// PermissionTypeId, 1 VallevanObjectName, 2 PermissionScope, 3
				// PermissionTypeDescription, 4 PermissionName, 5 RoleName, 6 RoleId, 7
				// PermissionId. Reordering that string means renumbering every read here.
				m_PermissionTypeId = dsDefault.Db.GetInt32(RolePermissionSelect6, 0, out m__PermissionTypeIdIsNull);
				rowRolePermission["VallevanObjectName"] = dsDefault.Db.GetString(RolePermissionSelect6, 1);
				rowRolePermission["PermissionScope"] = dsDefault.Db.GetInt32(RolePermissionSelect6, 2);
				rowRolePermission["PermissionTypeDescription"] = dsDefault.Db.GetString(RolePermissionSelect6, 3);
				rowRolePermission["PermissionName"] = dsDefault.Db.GetString(RolePermissionSelect6, 4);
				rowRolePermission["RoleName"] = dsDefault.Db.GetString(RolePermissionSelect6, 5);
				rowRolePermission["RoleId"] = dsDefault.Db.GetInt32(RolePermissionSelect6, 6);
				rowRolePermission["PermissionId"] = dsDefault.Db.GetInt32(RolePermissionSelect6, 7);
				rowRolePermission["RoleName"] = dsDefault.Db.GetString(RolePermissionSelect6, 5);
				m_PermissionTypeId = dsDefault.Db.GetInt32(RolePermissionSelect6, 0, out m__PermissionTypeIdIsNull);
				rowRolePermission["VallevanObjectName"] = dsDefault.Db.GetString(RolePermissionSelect6, 1);
				rowRolePermission["PermissionName"] = dsDefault.Db.GetString(RolePermissionSelect6, 4);
				rowRolePermission["PermissionScope"] = dsDefault.Db.GetInt32(RolePermissionSelect6, 2);
				rowRolePermission["PermissionTypeDescription"] = dsDefault.Db.GetString(RolePermissionSelect6, 3);
			}
		}
		/// <summary>
		/// Closes the shared scan reader. It is called once at the end of LoadDataRolepermission,
		/// whether or not any row was read.
		/// </summary>
		private void ScanEndRolepermission()
		{
			RolePermissionSelect6.Close();
		}
		/// <summary>
		/// The event carries the current Gx_mode: Insert, Update or Delete on the save paths.
		/// </summary>
		private void AfterConfirmRolepermission()
		{
			OnRolePermissionUpdating(new RolePermissionEventArgs(rowRolePermission, Gx_mode));
		}
		/// <summary>
		/// The new row is detached. It joins the table only through AddRowRolepermission.
		/// </summary>
		private void CreateNewRowRolepermission()
		{
			rowRolePermission = RolePermissionSet.RolePermission.NewRolePermissionRow();
		}
		/// <summary>
		/// Whole-table load. A blank row must exist before ScanStartRolepermission, because
		/// ScanLoadRolepermission writes straight into rowRolePermission.
		/// </summary>
		private void LoadChildRolepermission(int startRow, int maxRows)
		{

			CreateNewRowRolepermission();

			// BeginLoadData suspends notifications, index upkeep and constraints while rows are
			// added. The saved EnforceConstraints value is put back after EndLoadData.
			bool bEnforceConstraints = RolePermissionSet.EnforceConstraints;

			RolePermissionSet.RolePermission.BeginLoadData();
			ScanStartRolepermission(startRow, maxRows);
			LoadDataRolepermission(maxRows);
			RolePermissionSet.RolePermission.EndLoadData();
			RolePermissionSet.EnforceConstraints = bEnforceConstraints;

		}
		/// <summary>
		/// Adds rows until the reader runs out or maxRows rows are added. For example, with three
		/// rows and maxRows -1, rcds reaches 3 and the third ScanNext finds nothing. With maxRows 0
		/// the loop never runs. The blank row created after the last add is never added to the
		/// table.
		/// </summary>
		private void LoadDataRolepermission(int maxRows)
		{
			int rcds = 0;
			if(RcdFound5 != 0) 
			{
				ScanLoadRolepermission();
				// A negative maxRows never equals rcds, so only the end of the reader stops the
				// loop.
				while(RcdFound5 != 0 && rcds != maxRows) 
				{
					rcds++;
					LoadRowRolepermission();
					CreateNewRowRolepermission();
					ScanNextRolepermission();
				}
			}
			// The loop always ends with RcdFound5 at 0 after the final read. Restoring it to 1
			// lets FillByRoleIdPermissionId see that a row was found.
			if (rcds > 0) RcdFound5 = 1;

			ScanEndRolepermission();
		}
		/// <summary>
		/// No blank row is created here. The caller has already built rowRolePermission with the
		/// keys that ScanByRoleIdPermissionId binds.
		/// </summary>
		private void LoadByRoleIdPermissionId(int startRow, int maxRows)
		{

			bool bEnforceConstraints = RolePermissionSet.EnforceConstraints;

			RolePermissionSet.RolePermission.BeginLoadData();
			ScanByRoleIdPermissionId(startRow, maxRows);
			LoadDataRolepermission(maxRows);
			RolePermissionSet.RolePermission.EndLoadData();
			RolePermissionSet.EnforceConstraints = bEnforceConstraints;

		}
		/// <summary>
		/// Expects rowRolePermission to hold the RoleId, as FillByRoleId and FillPageByRoleId set
		/// it.
		/// </summary>
		private void LoadByRoleId(int startRow, int maxRows)
		{

			bool bEnforceConstraints = RolePermissionSet.EnforceConstraints;

			RolePermissionSet.RolePermission.BeginLoadData();
			ScanByRoleId(startRow, maxRows);
			LoadDataRolepermission(maxRows);
			RolePermissionSet.RolePermission.EndLoadData();
			RolePermissionSet.EnforceConstraints = bEnforceConstraints;

		}
		/// <summary>
		/// Expects rowRolePermission to hold the PermissionId set by the permission fill methods.
		/// </summary>
		private void LoadByPermissionId(int startRow, int maxRows)
		{

			bool bEnforceConstraints = RolePermissionSet.EnforceConstraints;

			RolePermissionSet.RolePermission.BeginLoadData();
			ScanByPermissionId(startRow, maxRows);
			LoadDataRolepermission(maxRows);
			RolePermissionSet.RolePermission.EndLoadData();
			RolePermissionSet.EnforceConstraints = bEnforceConstraints;

		}
		/// <summary>
		/// Adding to the table enforces the key constraints unless loading is suspended by
		/// BeginLoadData, as it is during every scan here.
		/// </summary>
		private void AddRowRolepermission()
		{
			RolePermissionSet.RolePermission.AddRolePermissionRow(rowRolePermission);
		}
		#endregion

		#region OnEvent Procedures
		/// <summary>
		/// Invoked only when at least one handler is attached. Handlers run in order on the calling
		/// thread, inside the open transaction.
		/// </summary>
		private void OnRolePermissionUpdated(RolePermissionEventArgs e)
		{
			if (RolePermissionUpdated != null) 
			{
				RolePermissionUpdated(this,e);
			}
		}
		/// <summary>
		/// Same pattern for the event raised before the write. A throwing handler stops that row
		/// and triggers the rollback in Update.
		/// </summary>
		private void OnRolePermissionUpdating(RolePermissionEventArgs e)
		{
			if (RolePermissionUpdating != null) 
			{
				RolePermissionUpdating(this,e);
			}
		}
		#endregion

		/// <summary>
		///  RolePermissionEventArgs
		/// </summary>
		public class RolePermissionEventArgs : EventArgs
		{

			private StatementType m_statementType;
			private RolePermissionDataSet.RolePermissionRow m_dataRow;
		
			/// <summary>
			/// Holds a reference to the row object itself, so handlers that change its fields
			/// change the row being saved.
			/// </summary>
			public RolePermissionEventArgs(RolePermissionDataSet.RolePermissionRow row, StatementType statementType)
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
			public RolePermissionDataSet.RolePermissionRow Row
			{
				get
				{
					return m_dataRow;
				}
				// Replacing Row gives later handlers of the same event the new row object. It does
				// not change which row the adapter saves.
				set
				{
					m_dataRow = value;
				}
			}
		}


		/// <summary>
		/// 	RolePermissionNotFoundException.
		/// </summary>
		[Serializable]
		public class RolePermissionNotFoundException : DataNotFoundException
		{
			public RolePermissionNotFoundException() : base() {}
			public RolePermissionNotFoundException(string message) : base(message) {}
			public RolePermissionNotFoundException(string message, Exception inner ) : base(message, inner) {}
			/// <summary>
			/// Serialization constructor, needed so the [Serializable] exception can be rebuilt
			/// from SerializationInfo.
			/// </summary>
			protected RolePermissionNotFoundException(SerializationInfo info, StreamingContext context ) : base(info, context) {}
		}
		/// <summary>
		/// 	PermissionForeignKeyNotFoundException.
		/// </summary>
		[Serializable]
		public class PermissionForeignKeyNotFoundException : ForeignKeyNotFoundException
		{
			public PermissionForeignKeyNotFoundException() : base() {}
			/// <summary>
			/// Thrown by CheckExtendedTableRolepermission when the PermissionId matches no
			/// Permission row.
			/// </summary>
			public PermissionForeignKeyNotFoundException(string message) : base(message) {}
			public PermissionForeignKeyNotFoundException(string message, Exception inner ) : base(message, inner) {}
			protected PermissionForeignKeyNotFoundException(SerializationInfo info, StreamingContext context ) : base(info, context) {}
		}
		/// <summary>
		/// 	PermissionTypeForeignKeyNotFoundException.
		/// </summary>
		[Serializable]
		public class PermissionTypeForeignKeyNotFoundException : ForeignKeyNotFoundException
		{
			public PermissionTypeForeignKeyNotFoundException() : base() {}
			/// <summary>
			/// Thrown when a non-NULL PermissionTypeId matches no PermissionType row.
			/// </summary>
			public PermissionTypeForeignKeyNotFoundException(string message) : base(message) {}
			public PermissionTypeForeignKeyNotFoundException(string message, Exception inner ) : base(message, inner) {}
			protected PermissionTypeForeignKeyNotFoundException(SerializationInfo info, StreamingContext context ) : base(info, context) {}
		}
		/// <summary>
		/// 	PermissionScopeInvalidValue.
		/// </summary>
		[Serializable]
		public class PermissionScopeInvalidValue : UserException
		{
			public PermissionScopeInvalidValue() : base() {}
			/// <summary>
			/// Derives from UserException rather than a data exception. It is raised when
			/// PermissionScope is not a defined PermissionScopeEnum value.
			/// </summary>
			public PermissionScopeInvalidValue(string message) : base(message) {}
			public PermissionScopeInvalidValue(string message, Exception inner ) : base(message, inner) {}
			protected PermissionScopeInvalidValue(SerializationInfo info, StreamingContext context ) : base(info, context) {}
		}
		/// <summary>
		/// 	RoleForeignKeyNotFoundException.
		/// </summary>
		[Serializable]
		public class RoleForeignKeyNotFoundException : ForeignKeyNotFoundException
		{
			public RoleForeignKeyNotFoundException() : base() {}
			/// <summary>
			/// Thrown when RoleName matches no Role row during insert or update.
			/// </summary>
			public RoleForeignKeyNotFoundException(string message) : base(message) {}
			public RoleForeignKeyNotFoundException(string message, Exception inner ) : base(message, inner) {}
			protected RoleForeignKeyNotFoundException(SerializationInfo info, StreamingContext context ) : base(info, context) {}
		}
		/// <summary>
		/// 	RolePermissionDataLockedException.
		/// </summary>
		[Serializable]
		public class RolePermissionDataLockedException : DataLockedException
		{
			public RolePermissionDataLockedException() : base() {}
			/// <summary>
			/// Raised when the FOR UPDATE read reports the pair as locked.
			/// </summary>
			public RolePermissionDataLockedException(string message) : base(message) {}
			public RolePermissionDataLockedException(string message, Exception inner ) : base(message, inner) {}
			protected RolePermissionDataLockedException(SerializationInfo info, StreamingContext context ) : base(info, context) {}
		}
		/// <summary>
		/// 	RolePermissionDataChangedException.
		/// </summary>
		[Serializable]
		public class RolePermissionDataChangedException : DataChangedException
		{
			public RolePermissionDataChangedException() : base() {}
			/// <summary>
			/// Raised when the FOR UPDATE read finds no row for a pair being updated or deleted.
			/// </summary>
			public RolePermissionDataChangedException(string message) : base(message) {}
			public RolePermissionDataChangedException(string message, Exception inner ) : base(message, inner) {}
			protected RolePermissionDataChangedException(SerializationInfo info, StreamingContext context ) : base(info, context) {}
		}
		/// <summary>
		/// 	RolePermissionDuplicateKeyException.
		/// </summary>
		[Serializable]
		public class RolePermissionDuplicateKeyException : DuplicateKeyException
		{
			public RolePermissionDuplicateKeyException() : base() {}
			/// <summary>
			/// Raised when the INSERT reports a duplicate RoleId, PermissionId pair. The message
			/// uses the "noupdate" resource.
			/// </summary>
			public RolePermissionDuplicateKeyException(string message) : base(message) {}
			public RolePermissionDuplicateKeyException(string message, Exception inner ) : base(message, inner) {}
			protected RolePermissionDuplicateKeyException(SerializationInfo info, StreamingContext context ) : base(info, context) {}
		}

		// Support Methods
		protected void Cleanup()
		{
			// Disposes the store built by the last InitializeMembers call. Every public method
			// except Update calls it in a finally block; Update reaches it only in the typed-set
			// branch.
			dsDefault.Dispose();
		}
		private void Initialize()
		{
			// VallevanLibrary variables
			resourceManager = ResourceManager.Instance; 
			// Looks up the "Vallevan.Tables" resources in the assembly that contains this class.
			resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables",System.Reflection.Assembly.GetExecutingAssembly());
			// runtime rule members
			RcdFound5 = 0;
			scmdbuf = "";
			recordCount = 0;
			// _Gxremove init
			_Gxremove = false;
			// _PermissionTypeId init
			m__PermissionTypeIdIsNull = false;
			m_PermissionTypeId = 0;
			IsModified = 0;
			m_WhereString = "";
			// Thread.GetNamedDataSlot and GetData read the transaction stored for the current
			// thread under the shared slot name. The value is taken only when no transaction is
			// set, or when the current one came from the slot. A transaction a caller assigned
			// directly is left alone.
			if (Transaction == null || Transaction == m_SlotTransaction) Transaction = m_SlotTransaction = (IDbTransaction) Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
		}
	}
}
// End of Class RolePermissionDataAdapter
