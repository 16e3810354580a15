/*
 * Reads rows of the Permission table of a DB2 database over OLE DB into a typed PermissionDataSet,
 * and writes changed rows back. Each public fill or count first calls InitializeMembers to build a
 * fresh DataStore and reset the shared fields. It then opens a connection, runs a scan routine
 * that streams joined Permission/PermissionType records into the shared rowPermission and appends
 * them to the table, and finally calls Cleanup to dispose the store. Fill results are looked up
 * in, and added to, the library cache, keyed by method name, filter columns, filter values and
 * page bounds. Update walks the changed rows inside one transaction and routes each to insert,
 * update or delete, with concurrency checks, lookups and events before and after each statement.
 * Most private routines take their inputs from instance fields set by the step before them rather
 * than from arguments, so the order of calls matters.
 */
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries
{
using System;
using System.Globalization;
using System.Resources;
using System.Data;
using System.Data.Common;
using System.Configuration;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using Vallevan.Data;
using Vallevan.Caching;
using Vallevan.Utils;
using Vallevan.EnterpriseLibrary;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;
/// <summary>
/// Implements IDataAdapter so it can stand where ADO.NET expects an adapter, but the mapping and
/// schema members are fixed; the database work is done by the Fill, FillBy, FillPage,
/// GetRecordCount and Update members.
/// </summary>
public class PermissionDataAdapter : IDataAdapter, IPermissionDataAdapter
{
	/// <summary>
	/// Typed data set that the scan and update routines write into. InitializeMembers replaces it
	/// with an empty set, so each public method assigns the caller's set only after that call.
	/// </summary>
	private PermissionDataSet PermissionSet;
	/// <summary>
	/// Transaction handed to GetReadWriteConnection on every operation; Initialize may replace it
	/// with the transaction stored in the thread's named slot.
	/// </summary>
	private IDbTransaction daCurrentTransaction;
	/// <summary>
	/// Last transaction taken from the thread's named data slot. Initialize compares against it so
	/// that a transaction the caller set explicitly is kept, while one earlier taken from the slot
	/// is refreshed.
	/// </summary>
	private IDbTransaction m_SlotTransaction;
	/// <summary>
	/// Working row shared by all routines. Fill methods preset it with the filter values that the
	/// scan commands bind as parameters, the scan overwrites its columns with each fetched record,
	/// and Update points it at the row being written.
	/// </summary>
	private PermissionDataSet.PermissionRow rowPermission = null;
	/// <summary>
	/// Created lazily by GetFillParameters; when it exists and its first value is set,
	/// Fill(PermissionDataSet) loads a single permission by id.
	/// </summary>
	private DbParameter[] fillDataParameters;
	public PermissionDataAdapter()
	{
	}

	/// <summary>
	/// Must run before any connection is opened, because it builds the DataStore that
	/// GetReadWriteConnection and Cleanup use and it resets the shared fields. It also discards
	/// PermissionSet, so callers assign their data set after this call.
	/// </summary>
	private void InitializeMembers()
	{
		PermissionSet = new PermissionDataSet();
		Initialize();
		// The store uses the OLE DB provider and the configured connection string, and is given
		// the same named thread slot that Initialize reads the ambient transaction from.
		dsDefault = new DataStore(new Vallevan.Data.ISeriesOleDbHandler(), "System.Data.OleDb", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
	}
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
	/// Fixed at Passthrough; the setter discards any assigned value.
	/// </summary>
	public MissingMappingAction MissingMappingAction 
	{ 
		get
		{
			return MissingMappingAction.Passthrough;
		}
		set
		{
			return;
		}
	}
	/// <summary>
	/// Fixed at Ignore; the setter discards any assigned value.
	/// </summary>
	public MissingSchemaAction MissingSchemaAction 
	{ 
		get
		{
			return MissingSchemaAction.Ignore;
		}
		set
		{
			return;
		}
	}

	/// <summary>
	/// Returns a new empty collection on each call, so mappings added to it are not kept.
	/// </summary>
	public ITableMappingCollection TableMappings 
	{ 
		get
		{
			DataTableMappingCollection d = new DataTableMappingCollection();
			return d;
		}
	}

	/// <summary>
	/// Loads no schema: returns the data set's existing tables in collection order and ignores
	/// schemaType. An empty data set yields an empty array.
	/// </summary>
	public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
	{
		DataTable[] tables = new DataTable[dataSet.Tables.Count];
		dataSet.Tables.CopyTo(tables, 0);
		return tables;
	}

	/// <summary>
	/// The PermissionId value is unboxed with an int cast, so it must be a boxed Int32; DBNull or
	/// another numeric type throws InvalidCastException.
	/// </summary>
	public virtual int Fill(PermissionDataSet dataSet, IDataRecord dataRecord)
	{
		return Fill(dataSet, (int)dataRecord["PermissionId"]);
	}

	/// <summary>
	/// Same unboxing rule as the IDataRecord overload: the column value must be an Int32.
	/// </summary>
	public virtual int Fill(PermissionDataSet dataSet, DataRow dataRecord)
	{
		return Fill(dataSet, (int)dataRecord["PermissionId"]);
	}

	/// <summary>
	/// Turns a not-found result from FillByPermissionId into PermissionNotFoundException. Its
	/// message is the "inex" resource format filled with the localized Permission table name.
	/// Returns 0 when the row is found.
	/// </summary>
	public virtual int Fill(PermissionDataSet dataSet, int permissionId)
	{
		if (!FillByPermissionId(dataSet, permissionId))
		{
			string exceptionMessage = string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("inex"), 
											resourceManagerTables.GetString("Permission"));
			throw new PermissionNotFoundException(exceptionMessage);
		}
		return 0;
	}


	public virtual int Fill(PermissionDataSet dataSet)
	{
		// When fill parameters were requested through GetFillParameters, this loads the single
		// permission whose id is in the first parameter, instead of the whole table. An unset
		// value loads the whole table; a non-numeric one makes int.Parse throw.
		if (fillDataParameters != null && fillDataParameters[0].Value != null)
			Fill(dataSet, int.Parse(fillDataParameters[0].Value.ToString()));
		else
		{
			// Whole-table load. When Retrieve returns true the database is not queried. On a miss,
			// every row is scanned with startRow 0 and maxRows -1 (no limit), and the result is
			// cached.
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "Fill", Vallevan.Caching.FillMethod.Fill, new string[]{}, new object[]{}))
			{
				try
				{
					InitializeMembers();
					connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
					PermissionSet = dataSet;
					LoadChildPermission(0, -1);
					// AcceptChanges marks the loaded rows Unchanged, so a later Update does not
					// treat them as inserts.
					dataSet.AcceptChanges();
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "Fill", Vallevan.Caching.FillMethod.Fill, new string[]{}, new object[]{}, Configuration.Cache.PrettyOften);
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
	/// Returns true when the permission exists. The preset rowPermission carries the id that
	/// ScanByPermissionId binds as its parameter. LoadByPermissionId does not create a fresh row
	/// first, so this preset row receives the fetched record.
	/// </summary>
	public virtual bool FillByPermissionId(PermissionDataSet dataSet, int permissionId)
	{
		if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillByPermissionId", Vallevan.Caching.FillMethod.FillByTable, new string[]{"PermissionId"}, new object[]{permissionId}))
		{
			InitializeMembers();
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			PermissionSet = dataSet;
			rowPermission = PermissionSet.Permission.NewPermissionRow();
			rowPermission.PermissionId = permissionId;
			try
			{
				LoadByPermissionId(0, -1);
				dataSet.AcceptChanges();
				// Only a load that found the row is cached, so a missing id is queried again on
				// every call. RcdFound2 is 1 here whenever a row was loaded, because
				// LoadDataPermission sets it back after the scan ends.
				if (RcdFound2 != 0)
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillByPermissionId", Vallevan.Caching.FillMethod.FillByTable, new string[]{"PermissionId"}, new object[]{permissionId}, Configuration.Cache.PrettyOften);
			}
			finally
			{
				Cleanup();
			}
			// RcdFound2 is checked only when the data came from the database. On a cache hit the
			// method returns true, because only loads that found a row are cached.
			if (RcdFound2 == 0)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Loads every permission that matches both ApplicationId and PermissionName; the filter values
	/// travel in the preset rowPermission. Unlike FillByPermissionId, an empty result is cached as
	/// well.
	/// </summary>
	public virtual int FillByApplicationIdPermissionName(PermissionDataSet dataSet, string applicationId, string permissionName)
	{
		if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillByApplicationIdPermissionName", Vallevan.Caching.FillMethod.FillByForeignKey, new string[]{"ApplicationId", "PermissionName"}, new object[]{applicationId, permissionName}))
		{
			InitializeMembers();
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			PermissionSet = dataSet;
			rowPermission = PermissionSet.Permission.NewPermissionRow();
			rowPermission.ApplicationId = applicationId;
			rowPermission.PermissionName = permissionName;
			try
			{
				LoadByApplicationIdPermissionName(0, -1);
				dataSet.AcceptChanges();
				EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillByApplicationIdPermissionName", Vallevan.Caching.FillMethod.FillByForeignKey, new string[]{"ApplicationId", "PermissionName"}, new object[]{applicationId, permissionName}, Configuration.Cache.PrettyOften);
			}
			finally
			{
				Cleanup();
			}
		}
		return 0;
	}


	/// <summary>
	/// Same filter as FillByApplicationIdPermissionName, but it skips the first startRow matches
	/// and loads at most maxRows. The page bounds are part of the cache key, so each page is cached
	/// separately.
	/// </summary>
	public virtual int FillPageByApplicationIdPermissionName(PermissionDataSet dataSet, string applicationId, string permissionName, int startRow, int maxRows)
	{
		if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPageByApplicationIdPermissionName", Vallevan.Caching.FillMethod.FillPageByForeignKey, new string[]{"ApplicationId", "PermissionName"}, new object[]{applicationId, permissionName}, startRow, maxRows))
		{
			InitializeMembers();
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			PermissionSet = dataSet;
			rowPermission = PermissionSet.Permission.NewPermissionRow();
			rowPermission.ApplicationId = applicationId;
			rowPermission.PermissionName = permissionName;
			try
			{
				LoadByApplicationIdPermissionName(startRow, maxRows);
				dataSet.AcceptChanges();
				EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPageByApplicationIdPermissionName", Vallevan.Caching.FillMethod.FillPageByForeignKey, new string[]{"ApplicationId", "PermissionName"}, new object[]{applicationId, permissionName}, startRow, maxRows, Configuration.Cache.PrettyOften);
			}
			finally
			{
				Cleanup();
			}
		}
		return 0;
	}


	/// <summary>
	/// Counts without touching a data set or the cache; Cleanup runs even when the query throws.
	/// </summary>
	public virtual int GetRecordCountByApplicationIdPermissionName(string applicationId, string permissionName)
	{
		try
		{
			InitializeMembers();
			return GetInternalRecordCountByApplicationIdPermissionName(applicationId, permissionName);
		}
		finally
		{
			Cleanup();
		}
	}

	/// <summary>
	/// OLE DB parameters are positional, so PermissionName must be added and set before
	/// ApplicationId, matching the order of the ? markers in the SQL.
	/// </summary>
	private int GetInternalRecordCountByApplicationIdPermissionName(string applicationId, string permissionName)
	{
		connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
		cmPermissionSelect1 = connDefault.GetNewCommand("SELECT COUNT(*) FROM Permission WHERE PermissionName = ? and ApplicationId = ?  FOR FETCH ONLY", false);
		// Parameters are added only when the command comes back with none, so a command that
		// already carries them is not given a second set.
		if (cmPermissionSelect1.IDbCommand.Parameters.Count == 0)
		{
			cmPermissionSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionName", DbType.AnsiString, 255));
			cmPermissionSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("ApplicationId", DbType.AnsiString, 50));
		}
		cmPermissionSelect1.SetParameter(0, permissionName);
		cmPermissionSelect1.SetParameter(1, applicationId);
		// The reader is used as already positioned on the single COUNT row: column 0 is read,
		// DBNull maps to 0, and the reader is closed.
		PermissionSelect1 = cmPermissionSelect1.FetchData();
		recordCount = PermissionSelect1.IsDBNull(0) ? 0 : PermissionSelect1.GetInt32(0);
		PermissionSelect1.Close();
		return recordCount;
	}

	/// <summary>
	/// Loads every permission of one application; the filter value is carried in the preset
	/// rowPermission and read by ScanByApplicationId.
	/// </summary>
	public virtual int FillByApplicationId(PermissionDataSet dataSet, string applicationId)
	{
		if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillByApplicationId", Vallevan.Caching.FillMethod.FillByForeignKey, new string[]{"ApplicationId"}, new object[]{applicationId}))
		{
			InitializeMembers();
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			PermissionSet = dataSet;
			rowPermission = PermissionSet.Permission.NewPermissionRow();
			rowPermission.ApplicationId = applicationId;
			try
			{
				LoadByApplicationId(0, -1);
				dataSet.AcceptChanges();
				EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillByApplicationId", Vallevan.Caching.FillMethod.FillByForeignKey, new string[]{"ApplicationId"}, new object[]{applicationId}, Configuration.Cache.PrettyOften);
			}
			finally
			{
				Cleanup();
			}
		}
		return 0;
	}


	/// <summary>
	/// Paged form of FillByApplicationId; the startRow and maxRows semantics are traced at
	/// LoadDataPermission.
	/// </summary>
	public virtual int FillPageByApplicationId(PermissionDataSet dataSet, string applicationId, int startRow, int maxRows)
	{
		if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPageByApplicationId", Vallevan.Caching.FillMethod.FillPageByForeignKey, new string[]{"ApplicationId"}, new object[]{applicationId}, startRow, maxRows))
		{
			InitializeMembers();
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			PermissionSet = dataSet;
			rowPermission = PermissionSet.Permission.NewPermissionRow();
			rowPermission.ApplicationId = applicationId;
			try
			{
				LoadByApplicationId(startRow, maxRows);
				dataSet.AcceptChanges();
				EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPageByApplicationId", Vallevan.Caching.FillMethod.FillPageByForeignKey, new string[]{"ApplicationId"}, new object[]{applicationId}, startRow, maxRows, Configuration.Cache.PrettyOften);
			}
			finally
			{
				Cleanup();
			}
		}
		return 0;
	}


	/// <summary>
	/// Counts the permissions of one application; Cleanup runs even when the query throws.
	/// </summary>
	public virtual int GetRecordCountByApplicationId(string applicationId)
	{
		try
		{
			InitializeMembers();
			return GetInternalRecordCountByApplicationId(applicationId);
		}
		finally
		{
			Cleanup();
		}
	}

	/// <summary>
	/// Same pattern as the name-and-application count, with one positional ApplicationId parameter.
	/// </summary>
	private int GetInternalRecordCountByApplicationId(string applicationId)
	{
		connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
		cmPermissionSelect2 = connDefault.GetNewCommand("SELECT COUNT(*) FROM Permission WHERE ApplicationId = ?  FOR FETCH ONLY", false);
		if (cmPermissionSelect2.IDbCommand.Parameters.Count == 0)
		{
			cmPermissionSelect2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("ApplicationId", DbType.AnsiString, 50));
		}
		cmPermissionSelect2.SetParameter(0, applicationId);
		PermissionSelect2 = cmPermissionSelect2.FetchData();
		recordCount = PermissionSelect2.IsDBNull(0) ? 0 : PermissionSelect2.GetInt32(0);
		PermissionSelect2.Close();
		return recordCount;
	}

	/// <summary>
	/// Loads every permission of one permission type; the type id is carried in the preset
	/// rowPermission.
	/// </summary>
	public virtual int FillByPermissionTypeId(PermissionDataSet dataSet, int permissionTypeId)
	{
		if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillByPermissionTypeId", Vallevan.Caching.FillMethod.FillByForeignKey, new string[]{"PermissionTypeId"}, new object[]{permissionTypeId}))
		{
			InitializeMembers();
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			PermissionSet = dataSet;
			rowPermission = PermissionSet.Permission.NewPermissionRow();
			rowPermission.PermissionTypeId = permissionTypeId;
			try
			{
				LoadByPermissionTypeId(0, -1);
				dataSet.AcceptChanges();
				EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillByPermissionTypeId", Vallevan.Caching.FillMethod.FillByForeignKey, new string[]{"PermissionTypeId"}, new object[]{permissionTypeId}, Configuration.Cache.PrettyOften);
			}
			finally
			{
				Cleanup();
			}
		}
		return 0;
	}


	/// <summary>
	/// Paged form of FillByPermissionTypeId; the page bounds are part of the cache key.
	/// </summary>
	public virtual int FillPageByPermissionTypeId(PermissionDataSet dataSet, int permissionTypeId, int startRow, int maxRows)
	{
		if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPageByPermissionTypeId", Vallevan.Caching.FillMethod.FillPageByForeignKey, new string[]{"PermissionTypeId"}, new object[]{permissionTypeId}, startRow, maxRows))
		{
			InitializeMembers();
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			PermissionSet = dataSet;
			rowPermission = PermissionSet.Permission.NewPermissionRow();
			rowPermission.PermissionTypeId = permissionTypeId;
			try
			{
				LoadByPermissionTypeId(startRow, maxRows);
				dataSet.AcceptChanges();
				EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPageByPermissionTypeId", Vallevan.Caching.FillMethod.FillPageByForeignKey, new string[]{"PermissionTypeId"}, new object[]{permissionTypeId}, startRow, maxRows, Configuration.Cache.PrettyOften);
			}
			finally
			{
				Cleanup();
			}
		}
		return 0;
	}


	/// <summary>
	/// Counts permissions of one type; Cleanup runs even when the query throws.
	/// </summary>
	public virtual int GetRecordCountByPermissionTypeId(int permissionTypeId)
	{
		try
		{
			InitializeMembers();
			return GetInternalRecordCountByPermissionTypeId(permissionTypeId);
		}
		finally
		{
			Cleanup();
		}
	}

	/// <summary>
	/// One Int32 parameter bound to the type id; a NULL count maps to 0.
	/// </summary>
	private int GetInternalRecordCountByPermissionTypeId(int permissionTypeId)
	{
		connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
		cmPermissionSelect3 = connDefault.GetNewCommand("SELECT COUNT(*) FROM Permission WHERE PermissionTypeId = ?  FOR FETCH ONLY", false);
		if (cmPermissionSelect3.IDbCommand.Parameters.Count == 0)
		{
			cmPermissionSelect3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionTypeId", DbType.Int32));
		}
		cmPermissionSelect3.SetParameter(0, permissionTypeId);
		PermissionSelect3 = cmPermissionSelect3.FetchData();
		recordCount = PermissionSelect3.IsDBNull(0) ? 0 : PermissionSelect3.GetInt32(0);
		PermissionSelect3.Close();
		return recordCount;
	}

	/// <summary>
	/// Typed sets go straight to Fill(PermissionDataSet). Any other set receives a full load into a
	/// fresh PermissionDataSet, which is then merged in; the merge adds any PermissionDataSet
	/// tables and columns the target lacks. Both paths return 0.
	/// </summary>
	public virtual int Fill(DataSet dataSet)
	{
		PermissionSet = dataSet as PermissionDataSet;
		if (PermissionSet != null)
			return Fill(PermissionSet);
		else
		{
			PermissionSet = new PermissionDataSet();
			Fill(PermissionSet);
			dataSet.Merge(PermissionSet);
		}
		return 0;
	}

	/// <summary>
	/// Pages over the whole table in PermissionId order; a worked example is at LoadDataPermission.
	/// </summary>
	public virtual int FillPage(PermissionDataSet dataSet, int startRow, int maxRows)
	{
		if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPage", Vallevan.Caching.FillMethod.FillPage, new string[]{}, new object[]{}, startRow, maxRows))
		{
			InitializeMembers();
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			PermissionSet = dataSet;
			try
			{
				LoadChildPermission(startRow, maxRows);
				dataSet.AcceptChanges();
				EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPage", Vallevan.Caching.FillMethod.FillPage, new string[]{}, new object[]{}, startRow, maxRows, Configuration.Cache.PrettyOften);
			}
			finally
			{
				Cleanup();
			}
		}
		return 0;
	}

	/// <summary>
	/// Counts all rows of the table; Cleanup runs even when the query throws.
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

	/// <summary>
	/// The unfiltered count has no parameters, so the parameter setup the other counts use is
	/// absent.
	/// </summary>
	private int GetInternalRecordCount()
	{
		connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
		cmPermissionSelect4 = connDefault.GetNewCommand("SELECT COUNT(*) FROM Permission  FOR FETCH ONLY", false);
		PermissionSelect4 = cmPermissionSelect4.FetchData();
		recordCount = PermissionSelect4.IsDBNull(0) ? 0 : PermissionSelect4.GetInt32(0);
		PermissionSelect4.Close();
		return recordCount;
	}


	/// <summary>
	/// Builds one Int32 parameter named PermissionId from the OLE DB provider factory on first
	/// call, then returns the same array on later calls. A caller sets its Value to make
	/// Fill(PermissionDataSet) load just that permission.
	/// </summary>
	public virtual IDataParameter[] GetFillParameters()
	{
		if (fillDataParameters == null)
		{
			DbProviderFactory factory = DbProviderFactories.GetFactory("System.Data.OleDb");
			DbParameter parameter = factory.CreateParameter();
			parameter.ParameterName = "PermissionId";
			parameter.DbType = DbType.Int32;
		
			this.fillDataParameters = new DbParameter[] { parameter };
		}

		return fillDataParameters;
	}

	#region Update
	/// <summary>
	/// Writes every changed row of the typed set in one connection transaction, handling rows in
	/// table order. Added rows are inserted, deleted rows are deleted, and other changed rows are
	/// updated. Any exception rolls back the whole batch and is rethrown.
	/// </summary>
	public virtual int Update(DataSet dataSet)
	{
		InitializeMembers();
		PermissionSet = dataSet as PermissionDataSet;
		connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
		if (PermissionSet != null)
		{
			try
			{
				connDefault.BeginTransaction();
				foreach (PermissionDataSet.PermissionRow r in PermissionSet.Permission)
				{
					rowPermission = r;
					if (Vallevan.Data.Helpers.IsRowChanged(rowPermission))
					{
						// Must run before the branch below, because it sets Gx_mode and _Gxremove,
						// captures the original values that the concurrency check compares, and
						// swaps a deleted row for a readable copy.
						ReadRowPermission();
						if (rowPermission.RowState == DataRowState.Added)
						{
							InsertPermission();
						}
						else
						{
							if (_Gxremove)
							{
								Delete();
							}
							else
							{
								UpdatePermission();
							}
						}
					}
				}
				// The cache is updated and the changes accepted only after the commit, so a
				// failed commit leaves the pending changes in the data set.
				connDefault.Commit();
				EnterpriseLibrary.Instance.GetCache().Update(PermissionSet, Configuration.Cache.PrettyOften);
				dataSet.AcceptChanges();
			}
			catch(Exception)
			{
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
			throw new ArgumentException(resourceManager.GetString("nulldset"));
		}

		return 0;
	}

	/// <summary>
	/// Runs the load actions on the filled working row and appends it to the Permission table.
	/// LoadDataPermission then creates a new working row, so the appended row is not overwritten by
	/// the next record.
	/// </summary>
	private void LoadRowPermission()
	{
		OnLoadActionsPermission();
		AddRowPermission();
	}

	/// <summary>
	/// Captures the values the optimistic check compares against later. An Added row has no
	/// Original version, and reading one would throw, so its current values are taken instead.
	/// </summary>
	private void ReadRowPermission()
	{
		Gx_mode = Vallevan.Utils.Mode.FromRowState(rowPermission.RowState);
		if (rowPermission.RowState != DataRowState.Added)
		{
			m__PermissionNameOriginal = rowPermission["PermissionName", DataRowVersion.Original];
			m__PermissionDescriptionOriginal = rowPermission["PermissionDescription", DataRowVersion.Original];
			m__VallevanObjectNameOriginal = rowPermission["VallevanObjectName", DataRowVersion.Original];
			m__ApplicationIdOriginal = rowPermission["ApplicationId", DataRowVersion.Original];
			m__PermissionTypeIdOriginal = rowPermission["PermissionTypeId", DataRowVersion.Original];
		}
		else
		{
			m__PermissionNameOriginal = rowPermission["PermissionName"];
			m__PermissionDescriptionOriginal = rowPermission["PermissionDescription"];
			m__VallevanObjectNameOriginal = rowPermission["VallevanObjectName"];
			m__ApplicationIdOriginal = rowPermission["ApplicationId"];
			m__PermissionTypeIdOriginal = rowPermission["PermissionTypeId"];
		}
		// A deleted row's current values cannot be read. The working row is therefore replaced by
		// the row CloneOriginalDataRow returns, and Delete reads PermissionId and PermissionTypeId
		// from it.
		_Gxremove = rowPermission.RowState == DataRowState.Deleted;
		if (_Gxremove)
		{
			rowPermission = (PermissionDataSet.PermissionRow)Vallevan.Utils.DataSetUtil.CloneOriginalDataRow(rowPermission);
		}
	}

	/// <summary>
	/// Loads the PermissionType lookup for the working row: copies PermissionScope into the row,
	/// keeps the type description, then builds PermissionTypeFullDescription. A missing type row
	/// leaves the previous values in place instead of throwing. In Insert mode it first fills an
	/// empty ApplicationId.
	/// </summary>
	private void LoadPermission()
	{
		if (rowPermission.IsApplicationIdNull() || 
			rowPermission.ApplicationId.Length == 0)
		{
			if (Gx_mode == StatementType.Insert)
			{
				rowPermission.ApplicationId = Util.AddApplication();
			}
		}
		IDataReader PermissionSelect8;
		ReadWriteCommand cmPermissionSelect8 = connDefault.GetNewCommand("SELECT PermissionScope, PermissionTypeDescription FROM PermissionType WHERE PermissionTypeId = ?  FOR FETCH ONLY", false);
		if (cmPermissionSelect8.IDbCommand.Parameters.Count == 0)
		{
			cmPermissionSelect8.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionTypeId", DbType.Int32));
		}
		cmPermissionSelect8.SetParameter(0, rowPermission["PermissionTypeId"]);
		PermissionSelect8 = cmPermissionSelect8.FetchData();
		if (cmPermissionSelect8.HasMoreRows)
		{
			rowPermission["PermissionScope"] = dsDefault.Db.GetInt32(PermissionSelect8,0);
			m_PermissionTypeDescription = dsDefault.Db.GetString(PermissionSelect8, 1, ref m__PermissionTypeDescriptionIsNull);

		}
		PermissionSelect8.Close();
		if (!rowPermission.IsPermissionScopeNull() && !m__PermissionTypeDescriptionIsNull)
		{
			// Example: scope 2 with type description "Read" gives "2 / Read". A null scope or a
			// null description leaves the column unchanged.
			rowPermission.PermissionTypeFullDescription = rowPermission.PermissionScope.ToString().Trim() + " / " + m_PermissionTypeDescription;
		}
	}

	/// <summary>
	/// Same defaulting and description building as LoadPermission, but without a query. It relies
	/// on the scope and type description that ScanLoadPermission already read from the joined
	/// PermissionType columns.
	/// </summary>
	private void OnLoadActionsPermission()
	{
		if (rowPermission.IsApplicationIdNull() || 
			rowPermission.ApplicationId.Length == 0)
		{
			if (Gx_mode == StatementType.Insert)
			{
				rowPermission.ApplicationId = Util.AddApplication();
			}
		}
		if (!rowPermission.IsPermissionScopeNull() && !m__PermissionTypeDescriptionIsNull)
		{
			rowPermission.PermissionTypeFullDescription = rowPermission.PermissionScope.ToString().Trim() + " / " + m_PermissionTypeDescription;
		}
	}

	/// <summary>
	/// Validation run before each insert and update. It fills an empty ApplicationId when
	/// inserting, requires the referenced PermissionType to exist, copies that type's scope into
	/// the row, and rejects a scope that is not a declared PermissionScopeEnum value.
	/// </summary>
	private void CheckExtendedTablePermission()
	{
		if (rowPermission.IsApplicationIdNull() || 
			rowPermission.ApplicationId.Length == 0)
		{
			if (Gx_mode == StatementType.Insert)
			{
				rowPermission.ApplicationId = Util.AddApplication();
			}
		}
		IDataReader PermissionSelect5;
		ReadWriteCommand cmPermissionSelect5 = connDefault.GetNewCommand("SELECT PermissionScope, PermissionTypeDescription FROM PermissionType WHERE PermissionTypeId = ?  FOR FETCH ONLY", false);
		if (cmPermissionSelect5.IDbCommand.Parameters.Count == 0)
		{
			cmPermissionSelect5.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionTypeId", DbType.Int32));
		}
		cmPermissionSelect5.SetParameter(0, rowPermission["PermissionTypeId"]);
		PermissionSelect5 = cmPermissionSelect5.FetchData();
		// The reader is closed before throwing, so the command is not left with an open result
		// set.
		if (!cmPermissionSelect5.HasMoreRows)
		{
			PermissionSelect5.Close();
			string exceptionMessage = string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("inex"), 
											resourceManagerTables.GetString("PermissionType"));
			throw new PermissionTypeForeignKeyNotFoundException(exceptionMessage);
		}
		rowPermission["PermissionScope"] = dsDefault.Db.GetInt32(PermissionSelect5, 0);
		m_PermissionTypeDescription = dsDefault.Db.GetString(PermissionSelect5, 1, ref m__PermissionTypeDescriptionIsNull);
		PermissionSelect5.Close();
		// The scope has already been written into the row when this check throws
		// PermissionScopeInvalidValue.
		if (!rowPermission.IsPermissionScopeNull() && !( Enum.IsDefined(typeof(PermissionScopeEnum), (int)rowPermission["PermissionScope"])))
		{
			throw new PermissionScopeInvalidValue("Invalid Component Type Value");
		}
		if (!rowPermission.IsPermissionScopeNull() && !m__PermissionTypeDescriptionIsNull)
		{
			rowPermission.PermissionTypeFullDescription = rowPermission.PermissionScope.ToString().Trim() + " / " + m_PermissionTypeDescription;
		}
	}

	/// <summary>
	/// Called after a statement reports a foreign-key error, to name the failing reference. Every
	/// path ends in an exception. A missing Application row gives
	/// ApplicationForeignKeyNotFoundException; otherwise the nested ForeignKeyNotFoundException is
	/// thrown with the "refinterror" message.
	/// </summary>
	private void CheckIntegrityErrorsPermission()
	{
		IDataReader PermissionSelect6;
		ReadWriteCommand cmPermissionSelect6 = connDefault.GetNewCommand("SELECT ApplicationId FROM Application WHERE ApplicationId = ?  FOR FETCH ONLY", false);
		if (cmPermissionSelect6.IDbCommand.Parameters.Count == 0)
		{
			cmPermissionSelect6.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("ApplicationId", DbType.AnsiString, 50));
		}
		cmPermissionSelect6.SetParameter(0, rowPermission["ApplicationId"]);
		PermissionSelect6 = cmPermissionSelect6.FetchData();
		if (!cmPermissionSelect6.HasMoreRows)
		{
			PermissionSelect6.Close();
			string exceptionMessage = string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("inex"), 
											resourceManagerTables.GetString("Application"));
			throw new ApplicationForeignKeyNotFoundException(exceptionMessage);
		}
		PermissionSelect6.Close();
		// Inside this class the unqualified name resolves to the nested
		// ForeignKeyNotFoundException, not to Vallevan.ForeignKeyNotFoundException.
		throw new ForeignKeyNotFoundException(resourceManager.GetString("refinterror"));
	}

	/// <summary>
	/// Keeps the ApplicationId plus PermissionName pair unique: any other row holding the same pair
	/// raises IPermissionApplicationIndexAlreadyExistsException. Excluding the row's own
	/// PermissionId stops an updated or just-inserted row from matching itself.
	/// </summary>
	private void CheckUniqueIndexPermission()
	{
		IDataReader PermissionSelect7;
		ReadWriteCommand cmPermissionSelect7 = connDefault.GetNewCommand("SELECT ApplicationId FROM Permission WHERE ( ApplicationId = ? and PermissionName = ?) and Not ( PermissionId = ?)  FOR FETCH ONLY", false);
		if (cmPermissionSelect7.IDbCommand.Parameters.Count == 0)
		{
			cmPermissionSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("ApplicationId", DbType.AnsiString, 50));
			cmPermissionSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionName", DbType.AnsiString, 255));
			cmPermissionSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionId", DbType.Int32));
		}
		cmPermissionSelect7.SetParameter(0, rowPermission["ApplicationId"]);
		cmPermissionSelect7.SetParameter(1, rowPermission["PermissionName"]);
		cmPermissionSelect7.SetParameter(2, rowPermission["PermissionId"]);
		PermissionSelect7 = cmPermissionSelect7.FetchData();
		if (cmPermissionSelect7.HasMoreRows)
		{
			PermissionSelect7.Close();
			throw new IPermissionApplicationIndexAlreadyExistsException(string.Format(resourceManager.GetString("1004"),"Permission", "Application Id, Permission"));
		}
		PermissionSelect7.Close();
	}

	/// <summary>
	/// Reloads the working row by its PermissionId and sets RcdFound2 to 1 or 0. The mode is
	/// switched to Select around LoadPermission, so its Insert-only ApplicationId defaulting stays
	/// off, and is restored afterwards.
	/// </summary>
	private void GetByPrimaryKey()
	{
		// This local command and reader shadow the fields of the same names that
		// GetInternalRecordCountByApplicationId uses.
		IDataReader PermissionSelect2;
		ReadWriteCommand cmPermissionSelect2 = connDefault.GetNewCommand("SELECT PermissionId, PermissionName, PermissionDescription, VallevanObjectName, ApplicationId, PermissionTypeId FROM Permission WHERE PermissionId = ?  FOR FETCH ONLY", false);
		if (cmPermissionSelect2.IDbCommand.Parameters.Count == 0)
		{
			cmPermissionSelect2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionId", DbType.Int32));
		}
		cmPermissionSelect2.SetParameter(0, rowPermission["PermissionId"]);
		PermissionSelect2 = cmPermissionSelect2.FetchData();

		if (cmPermissionSelect2.HasMoreRows)
		{
			RcdFound2 = 1;
			rowPermission["PermissionId"] = dsDefault.Db.GetInt32(PermissionSelect2,0);
			rowPermission["PermissionName"] = dsDefault.Db.GetString(PermissionSelect2,1);
			rowPermission["PermissionDescription"] = dsDefault.Db.GetString(PermissionSelect2,2);
			rowPermission["VallevanObjectName"] = dsDefault.Db.GetString(PermissionSelect2,3);
			rowPermission["ApplicationId"] = dsDefault.Db.GetString(PermissionSelect2,4);
			rowPermission["PermissionTypeId"] = dsDefault.Db.GetInt32(PermissionSelect2,5);
			sMode2 = Gx_mode;
			Gx_mode = StatementType.Select;
			LoadPermission();
			Gx_mode = sMode2;
		}
		else
		{
			RcdFound2 = 0;
		}
		PermissionSelect2.Close();		
	}

	/// <summary>
	/// Optimistic check for updates and deletes. It reads the stored row FOR UPDATE and compares
	/// each column with the value ReadRowPermission captured. A lock raises
	/// PermissionDataLockedException; a missing row or any differing column raises
	/// PermissionDataChangedException. In Insert mode it does nothing.
	/// </summary>
	private void CheckOptimisticConcurrencyPermission()
	{
		if (Gx_mode != StatementType.Insert)
		{
			IDataReader PermissionSelect10;
			ReadWriteCommand cmPermissionSelect10 = connDefault.GetNewCommand("SELECT PermissionId, PermissionName, PermissionDescription, VallevanObjectName, ApplicationId, PermissionTypeId FROM Permission WHERE PermissionId = ?  FOR UPDATE ", false);
			if (cmPermissionSelect10.IDbCommand.Parameters.Count == 0)
			{
				cmPermissionSelect10.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionId", DbType.Int32));
			}
			cmPermissionSelect10.SetParameter(0, rowPermission["PermissionId"]);
			PermissionSelect10 = cmPermissionSelect10.FetchData();
			if (cmPermissionSelect10.Locked)
			{
				PermissionSelect10.Close();
				string exceptionMessage = string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("lock"), 
												resourceManagerTables.GetString("Permission"));
				throw new PermissionDataLockedException(exceptionMessage);
			}
			// String columns compare through StringUtil.ObjectStringEquals. PermissionTypeId
			// compares through Equals on the boxed original, so an Int32 original must equal the
			// Int32 read back. PermissionId is the lookup key, so it is not compared.
			if (!cmPermissionSelect10.HasMoreRows || !StringUtil.ObjectStringEquals(m__PermissionNameOriginal, dsDefault.Db.GetString(PermissionSelect10,1)) || !StringUtil.ObjectStringEquals(m__PermissionDescriptionOriginal, dsDefault.Db.GetString(PermissionSelect10,2)) || !StringUtil.ObjectStringEquals(m__VallevanObjectNameOriginal, dsDefault.Db.GetString(PermissionSelect10,3)) || !StringUtil.ObjectStringEquals(m__ApplicationIdOriginal, dsDefault.Db.GetString(PermissionSelect10,4)) || !m__PermissionTypeIdOriginal.Equals(dsDefault.Db.GetInt32(PermissionSelect10,5)))
			{
				PermissionSelect10.Close();
				string exceptionMessage = string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("waschg"), 
												resourceManagerTables.GetString("Permission"));
				throw new PermissionDataChangedException(exceptionMessage);
			}
			PermissionSelect10.Close();
		}
	}

	/// <summary>
	/// Order of steps: concurrency check (no-op in Insert mode), lookup validation,
	/// PermissionUpdating event, INSERT, identity read-back, uniqueness check, foreign-key
	/// diagnosis, PermissionUpdated event. Because the values are bound after PermissionUpdating,
	/// handlers can still change the row before it is written.
	/// </summary>
	private void InsertPermission()
	{
		CheckOptimisticConcurrencyPermission();
		CheckExtendedTablePermission();
		AfterConfirmPermission();
		IDataReader IdentityValueResultSet;
		ReadWriteCommand cmPermissionNewID;
		ReadWriteCommand cmPermissionInsert;
		// PermissionId is left out so the database assigns it; the new value is read back below.
		cmPermissionInsert = connDefault.GetNewCommand("INSERT INTO Permission (PermissionName, PermissionDescription, VallevanObjectName, ApplicationId, PermissionTypeId) VALUES (?, ?, ?, ?, ?)", false);
		if (cmPermissionInsert.IDbCommand.Parameters.Count == 0)
		{
			cmPermissionInsert.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionName", DbType.AnsiString, 255));
			cmPermissionInsert.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionDescription", DbType.AnsiString, 128));
			cmPermissionInsert.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("VallevanObjectName", DbType.AnsiString, 255));
			cmPermissionInsert.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("ApplicationId", DbType.AnsiString, 50));
			cmPermissionInsert.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionTypeId", DbType.Int32));
		}
		// These mask bits correspond to the ForeignKeyError and DupKey flags that are read after
		// ExecuteStmt.
		cmPermissionInsert.ErrorMask |= ErrorMask.ForeignKey;
		cmPermissionInsert.ErrorMask |= ErrorMask.DuplicateKey;

		cmPermissionInsert.SetParameter(0, rowPermission["PermissionName"]);
		cmPermissionInsert.SetParameter(1, rowPermission["PermissionDescription"]);
		cmPermissionInsert.SetParameter(2, rowPermission["VallevanObjectName"]);
		cmPermissionInsert.SetParameter(3, rowPermission["ApplicationId"]);
		cmPermissionInsert.SetParameter(4, rowPermission["PermissionTypeId"]);
		cmPermissionInsert.ExecuteStmt();


		if (!cmPermissionInsert.ForeignKeyError && !cmPermissionInsert.DupKey)
		{
			// DB2's IDENTITY_VAL_LOCAL() returns the most recent identity value assigned in this
			// connection's session as a DECIMAL, hence GetDecimal and the int cast. The query runs
			// only when the insert reported no error, so the value belongs to this row.
			cmPermissionNewID = connDefault.GetNewCommand("SELECT IDENTITY_VAL_LOCAL() FROM Permission  FOR FETCH ONLY", true);
			IdentityValueResultSet = cmPermissionNewID.FetchData();
			rowPermission.PermissionId = (int)IdentityValueResultSet.GetDecimal(0);
			IdentityValueResultSet.Close();
		}

		// Runs after every insert. With the row's new id excluded, any match means another row
		// already holds the same application and name.
		CheckUniqueIndexPermission();
		if (cmPermissionInsert.ForeignKeyError)
		{
			CheckIntegrityErrorsPermission();
		}
		OnPermissionUpdated(new PermissionEventArgs (rowPermission, StatementType.Insert));
		EndLevelPermission();

	}

	/// <summary>
	/// Same sequence as InsertPermission, with PermissionId bound as the WHERE key. The foreign-key
	/// and uniqueness diagnostics run only when ExecuteStmt set the matching flag.
	/// </summary>
	private void UpdatePermission()
	{
		CheckOptimisticConcurrencyPermission();
		CheckExtendedTablePermission();
		AfterConfirmPermission();
		ReadWriteCommand cmPermissionUpdate;
		cmPermissionUpdate = connDefault.GetNewCommand("UPDATE Permission SET PermissionName=?, PermissionDescription=?, VallevanObjectName=?, ApplicationId=?, PermissionTypeId=?  WHERE PermissionId = ?", false);
		if (cmPermissionUpdate.IDbCommand.Parameters.Count == 0)
		{
			cmPermissionUpdate.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionName", DbType.AnsiString, 255));
			cmPermissionUpdate.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionDescription", DbType.AnsiString, 128));
			cmPermissionUpdate.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("VallevanObjectName", DbType.AnsiString, 255));
			cmPermissionUpdate.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("ApplicationId", DbType.AnsiString, 50));
			cmPermissionUpdate.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionTypeId", DbType.Int32));
			cmPermissionUpdate.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionId", DbType.Int32));
		}
		cmPermissionUpdate.ErrorMask |= ErrorMask.ForeignKey;
		cmPermissionUpdate.ErrorMask |= ErrorMask.DuplicateKey;

		cmPermissionUpdate.SetParameter(0, rowPermission["PermissionName"]);
		cmPermissionUpdate.SetParameter(1, rowPermission["PermissionDescription"]);
		cmPermissionUpdate.SetParameter(2, rowPermission["VallevanObjectName"]);
		cmPermissionUpdate.SetParameter(3, rowPermission["ApplicationId"]);
		cmPermissionUpdate.SetParameter(4, rowPermission["PermissionTypeId"]);
		cmPermissionUpdate.SetParameter(5, rowPermission["PermissionId"]);
		cmPermissionUpdate.ExecuteStmt();

		if (cmPermissionUpdate.ForeignKeyError)
		{
			CheckIntegrityErrorsPermission();
		}

		if (cmPermissionUpdate.DupKey)
		{
			CheckUniqueIndexPermission();
		}
		OnPermissionUpdated(new PermissionEventArgs(rowPermission, StatementType.Update));
		EndLevelPermission();
	}
	/// <summary>
	/// Deletes the working row, which is the copy made by ReadRowPermission. The mode is forced to
	/// Delete first so the concurrency check and events see it. A foreign-key error is diagnosed by
	/// CheckDeleteErrorsPermission.
	/// </summary>
	private void Delete()
	{
		Gx_mode = StatementType.Delete;
		CheckOptimisticConcurrencyPermission();
		OnDeleteControlsPermission();
		AfterConfirmPermission();
		ReadWriteCommand cmPermissionDelete;
		cmPermissionDelete = connDefault.GetNewCommand("DELETE FROM Permission  WHERE PermissionId = ?", false);
		if (cmPermissionDelete.IDbCommand.Parameters.Count == 0)
		{
			cmPermissionDelete.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionId", DbType.Int32));
		}
		cmPermissionDelete.ErrorMask |= ErrorMask.ForeignKey;

		cmPermissionDelete.SetParameter(0, rowPermission["PermissionId"]);
		cmPermissionDelete.ExecuteStmt();

		if (cmPermissionDelete.ForeignKeyError)
		{
			CheckDeleteErrorsPermission();
		}
		OnPermissionUpdated(new PermissionEventArgs(rowPermission, StatementType.Delete));
		rowPermission.Delete();
		sMode2 = Gx_mode;
		Gx_mode = StatementType.Delete;
		EndLevelPermission();
		Gx_mode = sMode2;
	}

	/// <summary>
	/// Refreshes scope and type description for the row being deleted, before PermissionUpdating is
	/// raised. Unlike CheckExtendedTablePermission, a missing type does not throw. The local
	/// command shadows the scan field cmPermissionSelect9, so an open scan is not disturbed.
	/// </summary>
	private void OnDeleteControlsPermission()
	{
		IDataReader PermissionSelect9;
		ReadWriteCommand cmPermissionSelect9 = connDefault.GetNewCommand("SELECT PermissionScope, PermissionTypeDescription FROM PermissionType WHERE PermissionTypeId = ?  FOR FETCH ONLY", false);
		if (cmPermissionSelect9.IDbCommand.Parameters.Count == 0)
		{
			cmPermissionSelect9.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionTypeId", DbType.Int32));
		}
		cmPermissionSelect9.SetParameter(0, rowPermission["PermissionTypeId"]);
		PermissionSelect9 = cmPermissionSelect9.FetchData();
		if (cmPermissionSelect9.HasMoreRows)
		{
			rowPermission["PermissionScope"] = dsDefault.Db.GetInt32(PermissionSelect9,0);
			m_PermissionTypeDescription = dsDefault.Db.GetString(PermissionSelect9, 1, ref m__PermissionTypeDescriptionIsNull);

		}
		PermissionSelect9.Close();
		if (!rowPermission.IsPermissionScopeNull() && !m__PermissionTypeDescriptionIsNull)
		{
			rowPermission.PermissionTypeFullDescription = rowPermission.PermissionScope.ToString().Trim() + " / " + m_PermissionTypeDescription;
		}

	}

	/// <summary>
	/// Throws RolePermissionInvalidDeleteException when a RolePermission row still references the
	/// permission; FETCH FIRST 1 ROWS ONLY stops at the first one. If none is found it returns
	/// quietly and Delete carries on.
	/// </summary>
	private void CheckDeleteErrorsPermission()
	{
		IDataReader PermissionSelect10;
		ReadWriteCommand cmPermissionSelect10 = connDefault.GetNewCommand("SELECT RoleId, PermissionId FROM RolePermission WHERE PermissionId = ? FETCH FIRST 1 ROWS ONLY  FOR FETCH ONLY", false);
		if (cmPermissionSelect10.IDbCommand.Parameters.Count == 0)
		{
			cmPermissionSelect10.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionId", DbType.Int32));
		}
		cmPermissionSelect10.SetParameter(0, rowPermission["PermissionId"]);
		PermissionSelect10 = cmPermissionSelect10.FetchData();
		if (cmPermissionSelect10.HasMoreRows)
		{
			PermissionSelect10.Close();
			throw new RolePermissionInvalidDeleteException(string.Format(resourceManager.GetString("del"),"RolePermission")); 
		}
		PermissionSelect10.Close();

	}

	/// <summary>
	/// Clears IsModified after each written row.
	/// </summary>
	private void EndLevelPermission()
	{
		IsModified = 0;
	}
	#endregion Update

	#region Scanroutines
	/// <summary>
	/// Each scan routine builds the joined select from m_SelectString2 plus its WHERE clause and
	/// opens the shared cmPermissionSelect9/PermissionSelect9 reader. ScanNext, SkipNext and
	/// ScanEnd then use that reader. The routine resets RcdFound2 and copies the first record, if
	/// any, into rowPermission. Paging happens later in LoadDataPermission.
	/// </summary>
	private void ScanByPermissionId(int startRow, int maxRows)
	{
		m_WhereString = " WHERE TM1.PermissionId = ?";
		// ORDER BY PermissionId gives the stable order that paging by skip count relies on. The
		// inner join leaves out permissions whose PermissionType row is missing.
		string scmdbuf = "SELECT " + m_SelectString2 + "  FROM (Permission TM1 INNER JOIN PermissionType T2 ON T2.PermissionTypeId = TM1.PermissionTypeId)" + m_WhereString + "  ORDER BY TM1.PermissionId  FOR FETCH ONLY";
		cmPermissionSelect9 = connDefault.GetNewCommand(scmdbuf, false);
		if (cmPermissionSelect9.IDbCommand.Parameters.Count == 0)
		{
			cmPermissionSelect9.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionId", DbType.Int32));
		}
		// The filter value comes from the working row that the FillBy method preset.
		cmPermissionSelect9.SetParameter(0, rowPermission["PermissionId"]);
		PermissionSelect9 = cmPermissionSelect9.FetchData();
		RcdFound2 = 0;
		ScanLoadPermission();
	}

	/// <summary>
	/// Same pattern, filtering on the PermissionTypeId preset in the working row.
	/// </summary>
	private void ScanByPermissionTypeId(int startRow, int maxRows)
	{
		m_WhereString = " WHERE TM1.PermissionTypeId = ?";
		string scmdbuf = "SELECT " + m_SelectString2 + "  FROM (Permission TM1 INNER JOIN PermissionType T2 ON T2.PermissionTypeId = TM1.PermissionTypeId)" + m_WhereString + "  ORDER BY TM1.PermissionId  FOR FETCH ONLY";
		cmPermissionSelect9 = connDefault.GetNewCommand(scmdbuf, false);
		if (cmPermissionSelect9.IDbCommand.Parameters.Count == 0)
		{
			cmPermissionSelect9.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionTypeId", DbType.Int32));
		}
		cmPermissionSelect9.SetParameter(0, rowPermission["PermissionTypeId"]);
		PermissionSelect9 = cmPermissionSelect9.FetchData();
		RcdFound2 = 0;
		ScanLoadPermission();
	}

	/// <summary>
	/// Same pattern, filtering on the ApplicationId preset in the working row.
	/// </summary>
	private void ScanByApplicationId(int startRow, int maxRows)
	{
		m_WhereString = " WHERE TM1.ApplicationId = ?";
		string scmdbuf = "SELECT " + m_SelectString2 + "  FROM (Permission TM1 INNER JOIN PermissionType T2 ON T2.PermissionTypeId = TM1.PermissionTypeId)" + m_WhereString + "  ORDER BY TM1.PermissionId  FOR FETCH ONLY";
		cmPermissionSelect9 = connDefault.GetNewCommand(scmdbuf, false);
		if (cmPermissionSelect9.IDbCommand.Parameters.Count == 0)
		{
			cmPermissionSelect9.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("ApplicationId", DbType.AnsiString, 50));
		}
		cmPermissionSelect9.SetParameter(0, rowPermission["ApplicationId"]);
		PermissionSelect9 = cmPermissionSelect9.FetchData();
		RcdFound2 = 0;
		ScanLoadPermission();
	}

	private void ScanByApplicationIdPermissionName(int startRow, int maxRows)
	{
		// The markers run PermissionName then ApplicationId, matching the order the parameters are
		// added and set below.
		m_WhereString = " WHERE TM1.PermissionName = ? and TM1.ApplicationId = ?";
		string scmdbuf = "SELECT " + m_SelectString2 + "  FROM (Permission TM1 INNER JOIN PermissionType T2 ON T2.PermissionTypeId = TM1.PermissionTypeId)" + m_WhereString + "  ORDER BY TM1.PermissionId  FOR FETCH ONLY";
		cmPermissionSelect9 = connDefault.GetNewCommand(scmdbuf, false);
		if (cmPermissionSelect9.IDbCommand.Parameters.Count == 0)
		{
			cmPermissionSelect9.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionName", DbType.AnsiString, 255));
			cmPermissionSelect9.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("ApplicationId", DbType.AnsiString, 50));
		}
		cmPermissionSelect9.SetParameter(0, rowPermission["PermissionName"]);
		cmPermissionSelect9.SetParameter(1, rowPermission["ApplicationId"]);
		PermissionSelect9 = cmPermissionSelect9.FetchData();
		RcdFound2 = 0;
		ScanLoadPermission();
	}

	/// <summary>
	/// Unfiltered scan of the whole table, so no parameters are bound.
	/// </summary>
	private void ScanStartPermission(int startRow, int maxRows)
	{
		m_WhereString = "";
		string scmdbuf = "SELECT " + m_SelectString2 + "  FROM (Permission TM1 INNER JOIN PermissionType T2 ON T2.PermissionTypeId = TM1.PermissionTypeId)" + m_WhereString + "  ORDER BY TM1.PermissionId  FOR FETCH ONLY";
		cmPermissionSelect9 = connDefault.GetNewCommand(scmdbuf, false);
		PermissionSelect9 = cmPermissionSelect9.FetchData();
		RcdFound2 = 0;
		ScanLoadPermission();
	}

	/// <summary>
	/// Advances the shared reader and copies the next record into the working row; RcdFound2 stays
	/// 0 at end of data.
	/// </summary>
	private void ScanNextPermission()
	{
		cmPermissionSelect9.HasMoreRows = PermissionSelect9.Read();
		RcdFound2 = 0;
		ScanLoadPermission();
	}

	/// <summary>
	/// Advances without copying columns; LoadDataPermission uses it to skip the rows before a page.
	/// </summary>
	private void SkipNextPermission()
	{
		cmPermissionSelect9.HasMoreRows = PermissionSelect9.Read();
		RcdFound2 = 0;
		if (cmPermissionSelect9.HasMoreRows)
		{
			RcdFound2 = 1;
		}
	}

	/// <summary>
	/// Copies the current record into rowPermission by column index, so the indexes must follow the
	/// order of m_SelectString2. Setting Gx_mode to Select keeps the later load actions from
	/// filling ApplicationId.
	/// </summary>
	private void ScanLoadPermission()
	{
		Gx_mode = StatementType.Select;
		if (cmPermissionSelect9.HasMoreRows)
		{
			RcdFound2 = 1;
			rowPermission["PermissionId"] = dsDefault.Db.GetInt32(PermissionSelect9,0);
			rowPermission["PermissionName"] = dsDefault.Db.GetString(PermissionSelect9,1);
			rowPermission["PermissionDescription"] = dsDefault.Db.GetString(PermissionSelect9,2);
			rowPermission["PermissionScope"] = dsDefault.Db.GetInt32(PermissionSelect9,3);
			rowPermission["VallevanObjectName"] = dsDefault.Db.GetString(PermissionSelect9,4);
			m_PermissionTypeDescription = dsDefault.Db.GetString(PermissionSelect9,5, ref m__PermissionTypeDescriptionIsNull);
			rowPermission["ApplicationId"] = dsDefault.Db.GetString(PermissionSelect9,6);
			rowPermission["PermissionTypeId"] = dsDefault.Db.GetInt32(PermissionSelect9,7);
			rowPermission["PermissionScope"] = dsDefault.Db.GetInt32(PermissionSelect9,3);
			m_PermissionTypeDescription = dsDefault.Db.GetString(PermissionSelect9,5, ref m__PermissionTypeDescriptionIsNull);
		}
	}

	private void ScanEndPermission()
	{
		PermissionSelect9.Close();
	}
	#endregion Scanroutines

	#region Confirm_Records
	/// <summary>
	/// Raises PermissionUpdating with the working row and the current mode, before each statement's
	/// values are bound.
	/// </summary>
	private void AfterConfirmPermission()
	{
		OnPermissionUpdating(new PermissionEventArgs (rowPermission, Gx_mode));
	}
	#endregion Confirm_Records

	#region Private_Coding

	/// <summary>
	/// NewPermissionRow returns a detached row; it joins the table only through AddRowPermission.
	/// </summary>
	private void CreateNewRowPermission()
	{
		rowPermission = PermissionSet.Permission.NewPermissionRow();
	}

	/// <summary>
	/// Whole-table load used by Fill and FillPage; the filtered loads expect the caller to have
	/// preset the working row instead.
	/// </summary>
	private void LoadChildPermission(int startRow, int maxRows)
	{
		CreateNewRowPermission();
		// EnforceConstraints is saved and restored around the load; BeginLoadData suspends
		// notifications, index maintenance and constraints until EndLoadData.
		bool origEnforceConstraints = PermissionSet.EnforceConstraints;
		PermissionSet.Permission.BeginLoadData();
		ScanStartPermission(startRow, maxRows);
		LoadDataPermission(startRow, maxRows);
		PermissionSet.Permission.EndLoadData();
		PermissionSet.EnforceConstraints = origEnforceConstraints;
	}

	/// <summary>
	/// Paging core. Example with ids 1 to 5, startRow 2 and maxRows 2: the scan start leaves the
	/// reader on 1, two SkipNextPermission calls move it to 3, and ScanLoadPermission copies 3. The
	/// loop adds 3 and 4 and stops when nRecords reaches 2. maxRows -1 never equals nRecords, so
	/// all remaining rows load; maxRows 0 loads none.
	/// </summary>
	private void LoadDataPermission(int startRow, int maxRows)
	{
		while((RcdFound2 != 0) && (startRow > 0))
		{
			SkipNextPermission();
			startRow--;
		}
		int nRecords = 0;
		if (RcdFound2 != 0)
		{
			ScanLoadPermission();
			while (RcdFound2 != 0 && (nRecords != maxRows))
			{
				nRecords++;
				LoadRowPermission();
				CreateNewRowPermission();
				ScanNextPermission();
			}
		}
		// The loop leaves RcdFound2 at 0 once the reader runs out. It is set back to 1 when
		// anything was loaded, so FillByPermissionId can tell found from not found.
		if (nRecords > 0)
		{
			RcdFound2 = 1;
		}
		ScanEndPermission();
	}

	/// <summary>
	/// Uses the working row the caller preset; no new row is created before the scan.
	/// </summary>
	private void LoadByPermissionId(int startRow, int maxRows)
	{
		bool origEnforceConstraints = PermissionSet.EnforceConstraints;
		PermissionSet.Permission.BeginLoadData();
		ScanByPermissionId(startRow, maxRows);
		LoadDataPermission(startRow, maxRows);
		PermissionSet.Permission.EndLoadData();
		PermissionSet.EnforceConstraints = origEnforceConstraints;
	}

	private void LoadByApplicationIdPermissionName(int startRow, int maxRows)
	{
		bool origEnforceConstraints = PermissionSet.EnforceConstraints;
		PermissionSet.Permission.BeginLoadData();
		ScanByApplicationIdPermissionName(startRow, maxRows);
		LoadDataPermission(startRow, maxRows);
		PermissionSet.Permission.EndLoadData();
		PermissionSet.EnforceConstraints = origEnforceConstraints;
	}

	private void LoadByApplicationId(int startRow, int maxRows)
	{
		bool origEnforceConstraints = PermissionSet.EnforceConstraints;
		PermissionSet.Permission.BeginLoadData();
		ScanByApplicationId(startRow, maxRows);
		LoadDataPermission(startRow, maxRows);
		PermissionSet.Permission.EndLoadData();
		PermissionSet.EnforceConstraints = origEnforceConstraints;
	}

	private void LoadByPermissionTypeId(int startRow, int maxRows)
	{
		bool origEnforceConstraints = PermissionSet.EnforceConstraints;
		PermissionSet.Permission.BeginLoadData();
		ScanByPermissionTypeId(startRow, maxRows);
		LoadDataPermission(startRow, maxRows);
		PermissionSet.Permission.EndLoadData();
		PermissionSet.EnforceConstraints = origEnforceConstraints;
	}

	private void AddRowPermission()
	{
		PermissionSet.Permission.AddPermissionRow(rowPermission);
	}
	#endregion Private_Coding

	#region Events
	#region PermissionUpdated Event
	/// <summary>
	/// Delegate shared by the PermissionUpdated and PermissionUpdating events.
	/// </summary>
	public delegate void PermissionUpdateEventHandler(Object sender, PermissionEventArgs e);

	private PermissionUpdateEventHandler permissionUpdatedHandler;

	/// <summary>
	/// Raised after each row's statement inside the Update transaction. A handler exception
	/// propagates to Update, which rolls back the whole batch.
	/// </summary>
	public event PermissionUpdateEventHandler PermissionUpdated
	{  
		// Synchronized makes the add and remove accessors lock on the adapter instance, so
		// concurrent subscriptions do not lose handlers.
		[MethodImpl(MethodImplOptions.Synchronized)] 
		add  
		{
			permissionUpdatedHandler += value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)] 
		remove  
		{
			permissionUpdatedHandler -= value;
		}
	}
	/// <summary>
	/// Invokes the handlers synchronously on the calling thread; nothing happens when there are no
	/// subscribers.
	/// </summary>
	private void OnPermissionUpdated(PermissionEventArgs e)
	{
		if (permissionUpdatedHandler != null) 
		{
			permissionUpdatedHandler(this, e);
		}
	}

	/// <summary>
	/// Carries the affected row and the statement kind; Row can be replaced by a handler.
	/// </summary>
	public class PermissionEventArgs : EventArgs
	{
		private StatementType m_statementType;
		private PermissionDataSet.PermissionRow m_dataRow;

		public PermissionEventArgs (PermissionDataSet.PermissionRow row, StatementType statementType)
		{
			m_dataRow = row;
			m_statementType = statementType;
		}

		public StatementType StatementType
		{
			get { return m_statementType;}
		}
		public PermissionDataSet.PermissionRow Row
		{
			get { return m_dataRow;}
			set { m_dataRow = value;}
		}
	}
	#endregion PermissionUpdated Event

	#region PermissionUpdating Event
	private PermissionUpdateEventHandler permissionUpdatingHandler;

	/// <summary>
	/// Raised through AfterConfirmPermission before each INSERT, UPDATE or DELETE has its values
	/// bound, so handlers can still adjust the row.
	/// </summary>
	public event PermissionUpdateEventHandler PermissionUpdating
	{  
		[MethodImpl(MethodImplOptions.Synchronized)] 
		add  
		{
			permissionUpdatingHandler += value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)] 
		remove  
		{
			permissionUpdatingHandler -= value;
		}
	}

	private void OnPermissionUpdating(PermissionEventArgs e)
	{
		if (permissionUpdatingHandler != null) 
		{
			permissionUpdatingHandler(this, e);
		}
	}

	#endregion PermissionUpdating Event
	#endregion Events

	#region GeneratedCode
	/// <summary>
	/// Thrown by Fill(PermissionDataSet, int) when no row has the requested id.
	/// </summary>
	[Serializable]
	public class PermissionNotFoundException : DataNotFoundException
	{
		public PermissionNotFoundException()
		{
		}

		public PermissionNotFoundException(string message) : base(message)
		{
		}

		public PermissionNotFoundException(string message, Exception inner) : base(message, inner)
		{
		}

		/// <summary>
		/// The protected serialization constructor lets the [Serializable] exception be rebuilt
		/// from SerializationInfo; the other exception types below follow the same pattern.
		/// </summary>
		protected PermissionNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
	/// <summary>
	/// Thrown when a row refers to a PermissionTypeId with no PermissionType row.
	/// </summary>
	[Serializable]
	public class PermissionTypeForeignKeyNotFoundException : Vallevan.ForeignKeyNotFoundException
	{
		public PermissionTypeForeignKeyNotFoundException()
		{
		}

		public PermissionTypeForeignKeyNotFoundException(string message) : base(message)
		{
		}

		public PermissionTypeForeignKeyNotFoundException(string message, Exception inner) : base(message, inner)
		{
		}

		protected PermissionTypeForeignKeyNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
	/// <summary>
	/// Thrown when the scope copied from PermissionType is not a declared PermissionScopeEnum
	/// value.
	/// </summary>
	[Serializable]
	public class PermissionScopeInvalidValue : UserException
	{
		public PermissionScopeInvalidValue()
		{
		}

		public PermissionScopeInvalidValue(string message) : base(message)
		{
		}

		public PermissionScopeInvalidValue(string message, Exception inner) : base(message, inner)
		{
		}

		protected PermissionScopeInvalidValue(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
	/// <summary>
	/// Thrown from CheckIntegrityErrorsPermission when the row's ApplicationId has no Application
	/// row.
	/// </summary>
	[Serializable]
	public class ApplicationForeignKeyNotFoundException : Vallevan.ForeignKeyNotFoundException
	{
		public ApplicationForeignKeyNotFoundException()
		{
		}

		public ApplicationForeignKeyNotFoundException(string message) : base(message)
		{
		}

		public ApplicationForeignKeyNotFoundException(string message, Exception inner) : base(message, inner)
		{
		}

		protected ApplicationForeignKeyNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
	/// <summary>
	/// Shares its simple name with its base class; thrown when a foreign-key error occurs although
	/// the Application row exists.
	/// </summary>
	[Serializable]
	public class ForeignKeyNotFoundException : Vallevan.ForeignKeyNotFoundException
	{
		public ForeignKeyNotFoundException()
		{
		}

		public ForeignKeyNotFoundException(string message) : base(message)
		{
		}

		public ForeignKeyNotFoundException(string message, Exception inner) : base(message, inner)
		{
		}

		protected ForeignKeyNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}

	/// <summary>
	/// Thrown when another permission already has the same ApplicationId and PermissionName.
	/// </summary>
	[Serializable]
	public class IPermissionApplicationIndexAlreadyExistsException : IndexAlreadyExistsException
	{
		public IPermissionApplicationIndexAlreadyExistsException()
		{
		}

		public IPermissionApplicationIndexAlreadyExistsException(string message) : base(message)
		{
		}

		public IPermissionApplicationIndexAlreadyExistsException(string message, Exception inner) : base(message, inner)
		{
		}

		protected IPermissionApplicationIndexAlreadyExistsException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
	/// <summary>
	/// Thrown when the row read FOR UPDATE is reported locked.
	/// </summary>
	[Serializable]
	public class PermissionDataLockedException : DataLockedException
	{
		public PermissionDataLockedException()
		{
		}

		public PermissionDataLockedException(string message) : base(message)
		{
		}

		public PermissionDataLockedException(string message, Exception inner) : base(message, inner)
		{
		}

		protected PermissionDataLockedException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
	/// <summary>
	/// Thrown when the stored row is missing or differs from the captured original values.
	/// </summary>
	[Serializable]
	public class PermissionDataChangedException : DataChangedException
	{
		public PermissionDataChangedException()
		{
		}

		public PermissionDataChangedException(string message) : base(message)
		{
		}

		public PermissionDataChangedException(string message, Exception inner) : base(message, inner)
		{
		}

		protected PermissionDataChangedException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
	/// <summary>
	/// Thrown when a delete is refused because RolePermission rows still reference the permission.
	/// </summary>
	[Serializable]
	public class RolePermissionInvalidDeleteException : InvalidDeleteException
	{
		public RolePermissionInvalidDeleteException()
		{
		}

		public RolePermissionInvalidDeleteException(string message) : base(message)
		{
		}

		public RolePermissionInvalidDeleteException(string message, Exception inner) : base(message, inner)
		{
		}

		protected RolePermissionInvalidDeleteException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}

	#endregion GeneratedCode

	#region Initializer

	/// <summary>
	/// Disposes the DataStore created by InitializeMembers; the public fill, count and update paths
	/// call it from finally blocks.
	/// </summary>
	protected void Cleanup()
	{
		dsDefault.Dispose();
	}

	/// <summary>
	/// Resets per-operation state. The original-value fields start as fresh objects and are
	/// overwritten by ReadRowPermission before any comparison.
	/// </summary>
	private void Initialize()
	{
		resourceManager = Vallevan.Utils.ResourceManager.Instance;
		resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables",Assembly.GetExecutingAssembly());
		RcdFound2 = 0;
		scmdbuf = "";
		recordCount = 0;
		_Gxremove = false;
		m__PermissionNameOriginal = new Object();
		m__PermissionDescriptionOriginal = new Object();
		m__VallevanObjectNameOriginal = new Object();
		m__ApplicationIdOriginal = new Object();
		m__PermissionTypeIdOriginal = new Object();
		m__PermissionTypeDescriptionIsNull = false;
		m_PermissionTypeDescription = "";
		IsModified = 0;
		m_WhereString = "";
		// Example: a transaction the caller set explicitly is kept; a null one, or the one taken
		// from the slot last time, is replaced by the slot's current value, which may itself be
		// null.
		if (Transaction == null || Transaction == m_SlotTransaction)
		{
			Transaction = m_SlotTransaction = (IDbTransaction)System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
		}

	}
	/// <summary>
	/// 1 when the last scan step or key read was positioned on a record, 0 otherwise; checked by
	/// LoadDataPermission and FillByPermissionId.
	/// </summary>
	private short RcdFound2;
	private short IsModified;
	private int recordCount;
	private String scmdbuf;
	private String m_WhereString;
	private bool _Gxremove;
	/// <summary>
	/// Column values captured by ReadRowPermission and compared by
	/// CheckOptimisticConcurrencyPermission.
	/// </summary>
	private object m__PermissionNameOriginal;
	/// <summary>
	/// Set through the ref argument of Db.GetString when the type description is null; it blocks
	/// building PermissionTypeFullDescription.
	/// </summary>
	private bool m__PermissionTypeDescriptionIsNull;
	private object m__PermissionDescriptionOriginal;
	private object m__VallevanObjectNameOriginal;
	private object m__ApplicationIdOriginal;
	private object m__PermissionTypeIdOriginal;
	private string m_PermissionTypeDescription;
	/// <summary>
	/// Column order that ScanLoadPermission reads by index: 0 id, 1 name, 2 description, 3 scope, 4
	/// object name, 5 type description, 6 application id, 7 type id.
	/// </summary>
	private readonly string m_SelectString2 = "TM1.PermissionId, TM1.PermissionName, TM1.PermissionDescription, T2.PermissionScope, TM1.VallevanObjectName, T2.PermissionTypeDescription, TM1.ApplicationId, TM1.PermissionTypeId";
	private DataStore dsDefault;

	private System.Resources.ResourceManager resourceManager;
	private System.Resources.ResourceManager resourceManagerTables;
	private ReadWriteConnection connDefault;
	private ReadWriteCommand cmPermissionSelect1;
	private IDataReader PermissionSelect1;
	private ReadWriteCommand cmPermissionSelect2;
	private IDataReader PermissionSelect2;
	private ReadWriteCommand cmPermissionSelect3;
	private IDataReader PermissionSelect3;
	private ReadWriteCommand cmPermissionSelect4;
	private IDataReader PermissionSelect4;
	/// <summary>
	/// Command and reader of the current scan, opened by a Scan routine, advanced by
	/// ScanNext/SkipNext and closed by ScanEndPermission.
	/// </summary>
	private ReadWriteCommand cmPermissionSelect9;
	private IDataReader PermissionSelect9;
	/// <summary>
	/// Statement kind of the current step, read by the events and the Insert-only defaulting;
	/// sMode2 holds it while a routine switches modes temporarily.
	/// </summary>
	StatementType Gx_mode;
	StatementType sMode2;

	#endregion Initializer
}
}
