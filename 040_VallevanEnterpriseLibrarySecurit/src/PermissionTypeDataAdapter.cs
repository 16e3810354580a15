using System;
using System.Data;
using System.Data.Common;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Resources;
using System.Globalization;
using System.Threading;
using Vallevan.Data;
using Vallevan.Utils;
using Vallevan.Caching;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle
{
	///<summary>
	///   Represents the Oracle implementation of a DataAdapter.
	///</summary>
	public class PermissionTypeDataAdapter: IDataAdapter , IPermissionTypeDataAdapter
	{
		#region Declarations
		///<summary>
		///   Initializes the dataset to be filled or used for Updates.
		///</summary>
		private PermissionTypeDataSet PermissionTypeSet ;
		///<summary>
		///   Contains current transaction.
		///</summary>
		private IDbTransaction daCurrentTransaction ;
		private IDbTransaction m_SlotTransaction;
		///<summary>
		///   Represents a row of table PermissionType.
		///</summary>
		private PermissionTypeDataSet.PermissionTypeRow rowPermissionType ;
		///<summary>
		///   Contains parameters used for Fill statements.
		///</summary>
		private DbParameter [] fillDataParameters ;
		///<summary>
		///   Indicates whether no error occurred in Level PermissionType
		///</summary>
		private short RcdFound3 ;
		///<summary>
		///   Indicates whether record has been modified or not.
		///</summary>
		private short IsModified ;
		///<summary>
		///   Contains the number of records in the sql result set.
		///</summary>
		private int recordCount ;
		///<summary>
		///   Contains the sql select statement.
		///</summary>
		private string scmdbuf ;
		///<summary>
		///   Contains the sql where clause.
		///</summary>
		private string m_WhereString ;
		///<summary>
		///   Indicates whether Level PermissionType has been removed from DB or not
		///</summary>
		private bool _Gxremove ;
		///<summary>
		///   Data store.
		///</summary>
		private DataStore dsDefault ;
		///<summary>
		///   Represents the resources manager.
		///</summary>
		private System.Resources.ResourceManager resourceManager ;
		///<summary>
		///   Represents the resource manager for tables.
		///</summary>
		private System.Resources.ResourceManager resourceManagerTables ;
		///<summary>
		///   Represents the database connection.
		///</summary>
		private ReadWriteConnection connDefault ;
		///<summary>
		///   Represents the command for data retrieval.
		///</summary>
		private ReadWriteCommand cmPermissionTypeSelect1 ;
		///<summary>
		///   Represents the data reader.
		///</summary>
		private IDataReader PermissionTypeSelect1 ;
		private StatementType Gx_mode ;
		///<summary>
		///   Represents the command for data retrieval.
		///</summary>
		private ReadWriteCommand cmPermissionTypeSelect4 ;
		///<summary>
		///   Represents the data reader.
		///</summary>
		private IDataReader PermissionTypeSelect4 ;
		private StatementType sMode3 ;
		private object m__PermissionTypeDescriptionOriginal ;
		private object m__PermissionScopeOriginal ;
		///<summary>
		///   Contains the select clause for a SQL statement.
		///</summary>
		private readonly string m_SelectString3 = "/*+ FIRST_ROWS(10) */ TM1.PermissionTypeId, TM1.PermissionTypeDescription, TM1.PermissionScope";
		#endregion

		#region Constructor
		///<summary>
		///   Creates and initializes an instance of PermissionTypeDataAdapter.
		///</summary>
		public PermissionTypeDataAdapter()
		{
		}

		///<summary>
		/// Contains the initialization logic for class members.
		///</summary>
		private void InitializeMembers()
		{			
			// Every public entry point calls InitializeMembers, so each Fill, FillPage, Update or
			// GetRecordCount starts with a fresh data store and cleared working state. Cleanup
			// disposes that data store again at the end of the call.
			PermissionTypeSet = new PermissionTypeDataSet();
			Initialize();
			// The data store is bound to the transaction slot name, and Initialize has already
			// taken a transaction from that thread slot. A connection obtained later can therefore
			// join a transaction the caller opened on the same thread.
			dsDefault = new DataStore(new OracleHandler(), "System.Data.OracleClient", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
		}
		#endregion

		#region Properties
		///<summary>
		///    Current Transaction in Adapter.
		///</summary>
		///<remarks>
		///    Gets or sets the transaction to be used by all adapters involved.
		///</remarks>
		public IDbTransaction Transaction
		{
			get{ return daCurrentTransaction; }
			set{ daCurrentTransaction = value; }
		}
		///<summary>
		///    Missing Mapping Action.
		///</summary>
		///<remarks>
		///    This property is un-implemented yet. Support for other schemas other than the default schema is pending.
		///</remarks>
		public MissingMappingAction MissingMappingAction
		{
			get{ return MissingMappingAction.Passthrough; }
			set{ }
		}
		///<summary>
		///    Missing Schema Action.
		///</summary>
		///<remarks>
		///    This property is un-implemented yet. Support for other schemas other than the default schema is pending.
		///</remarks>
		public MissingSchemaAction MissingSchemaAction
		{
			get{ return MissingSchemaAction.Ignore; }
			set{ }
		}
		///<summary>
		///    Table Mappings.
		///</summary>
		///<remarks>
		///    This property is unimplemented yet. Support for other schemas other than the default schema is pending.
		///</remarks>
		public ITableMappingCollection TableMappings
		{
			get{
				// A new, empty mapping collection is returned on every call, so any mapping added
				// to it is not kept.
				DataTableMappingCollection TableMappings = new System.Data.Common.DataTableMappingCollection();
				return TableMappings;
			}
		}
		#endregion

		#region Methods
		///<summary>
		///   Returns the tables contained in the given dataset.
		///</summary>
		///<param name="dataSet">DataSet whose DataTables are returned.</param>
		///<param name="schemaType">Determines how much schema to add, Source or Mapped.</param>
		///<returns>A collection of DataTables in the DataSet.</returns>
		public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
		{
			// Only copies the tables the dataset already holds. No schema is read from the
			// database.
			DataTable [] myDataTables = new DataTable[dataSet.Tables.Count];
			dataSet.Tables.CopyTo(myDataTables, 0);
			return myDataTables;
		}
		/// <summary>
		/// Fill the dataset with records using values from the IDataRecord passed in.
		/// </summary>
		/// <param name="dataSet">The dataset to fill.</param>
		/// <param name="dataRecord">The IDataRecord to pull values from.</param>
		/// <returns>The number of records loaded.</returns>
		public virtual int Fill(PermissionTypeDataSet dataSet, IDataRecord dataRecord)
		{
			// The record must hold a PermissionTypeId convertible to int. Lookup is then the same
			// as Fill by id, including the not-found exception.
			return Fill(dataSet, Convert.ToInt32((dataRecord["PermissionTypeId"])));
		}

		/// <summary>
		/// Fill the dataset with records using values from the DataRow passed in.
		/// </summary>
		/// <param name="dataSet">The dataset to fill.</param>
		/// <param name="dataRecord">The DataRow to pull values from.</param>
		/// <returns>The number of records loaded.</returns>
		public virtual int Fill(PermissionTypeDataSet dataSet, DataRow dataRecord)
		{
			return Fill(dataSet, Convert.ToInt32((dataRecord["PermissionTypeId"])));
		}
		///<summary>
		///   Fills the PermissionType dataset using PermissionTypeId criteria.       
		///</summary>
		///<remarks>
		///   Throws PermissionTypeNotFoundException when no record matches.
		///</remarks>
		///<param name="dataSet">The PermissionType dataset that will be filled.</param>
		///<param name="permissionTypeId">Value for PermissionTypeId.</param>
		///<returns>Records that were loaded in the DataSet.</returns>
		public virtual int Fill(PermissionTypeDataSet dataSet, int permissionTypeId)
		{
			// Fill by id throws when the row is missing, while FillByPermissionTypeId reports a
			// missing row by returning false.
			if (!FillByPermissionTypeId(dataSet, permissionTypeId))
			{
				throw new PermissionTypeNotFoundException(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("inex"), resourceManagerTables.GetString("PermissionType")));
			}
			// Returns 0 even when a row was loaded, so the return value carries no row count.
			return 0;
		}
		///<summary>
		///   Fills the PermissionType dataset.
		///</summary>
		///<param name="dataSet">The PermissionType dataset that will be filled.</param>
		///<returns>Records that were loaded in the DataSet.</returns>
		public virtual int Fill(PermissionTypeDataSet dataSet)
		{
			// Once GetFillParameters has been called and a value set, this overload loads by the
			// id in the first parameter instead of loading every row. The value must parse as
			// int; a parameter with no value loads every row.
			if (fillDataParameters != null && fillDataParameters[0].Value != null)
			{
				Fill(dataSet, int.Parse(fillDataParameters[0].Value.ToString()));
			}
			else if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "Fill", FillMethod.Fill, new string[0], new object[0]))
			{
				try
				{
					InitializeMembers();
					connDefault = (ReadWriteConnection)dsDefault.GetReadWriteConnection(daCurrentTransaction);
					PermissionTypeSet = dataSet;
					// Start row 0 and max rows -1 mean all rows, ordered by PermissionTypeId.
					LoadChildPermissiontype(0, -1);
					// AcceptChanges runs before the cache add, so loaded rows are stored as
					// unchanged and are not taken as inserts by a later Update.
					dataSet.AcceptChanges();
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "Fill", FillMethod.Fill, new string[0], new object[0], Configuration.Cache.AlmostNever);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}
		///<summary>
		///   Fills the PermissionType dataset with the record matching PermissionTypeId.
		///</summary>
		///<param name="dataSet">The PermissionType dataset that will be filled.</param>
		///<param name="permissionTypeId">Value for PermissionTypeId.</param>
		///<returns>False when the record was not found in the database; otherwise true.</returns>
		public virtual bool FillByPermissionTypeId(PermissionTypeDataSet dataSet, int permissionTypeId)
		{
			// Cache key includes the id, so each id is cached on its own.
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillByPermissionTypeId", FillMethod.FillBy, new string[] {"PermissionTypeId"}, new object[] {permissionTypeId}))
			{
				InitializeMembers();
				connDefault = (ReadWriteConnection)dsDefault.GetReadWriteConnection(daCurrentTransaction);
				PermissionTypeSet = dataSet;
				// A detached row carries the requested id into the scan's parameter. It is added
				// to the dataset only if a matching record is read.
				rowPermissionType = PermissionTypeSet.PermissionType.NewPermissionTypeRow();
				rowPermissionType.PermissionTypeId = permissionTypeId;
				try
				{
					LoadByPermissionTypeId(0, -1);
					dataSet.AcceptChanges();
					if (RcdFound3 != 0)
						EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillByPermissionTypeId", FillMethod.FillBy, new string[] {"PermissionTypeId"}, new object[] {permissionTypeId}, Configuration.Cache.AlmostNever);
				}
				finally
				{
					Cleanup();
				}
				// RcdFound3 is checked only after a database read. A cache hit returns true,
				// since only a found row is cached.
				if (RcdFound3 == 0)
				{
					return false;
				}
			}
			return true;
		}
		///<summary>
		///   Fills the given dataset with PermissionType records.
		///</summary>
		///<param name="dataSet">The dataset that will be filled.</param>
		///<returns>Records that were loaded in the DataSet.</returns>
		public virtual int Fill(DataSet dataSet)
		{
			// A typed dataset is filled directly. Any other dataset gets a typed copy merged into
			// it.
			PermissionTypeSet = dataSet as PermissionTypeDataSet;
			if (PermissionTypeSet != null)
			{
				return Fill(PermissionTypeSet);
			}
			PermissionTypeSet = new PermissionTypeDataSet();
			Fill(PermissionTypeSet);
			dataSet.Merge(PermissionTypeSet);
			return 0;
		}
		///<summary>
		///   Return PermissionType dataset containing first N records starting at record X.
		///</summary>
		///<remarks>
		///   You must pass a PermissionTypeDataSet.
		///   <br />
		///   Use <code>FillPage(dataSet, 9, 15)</code> to fetch 15 records from 10 through 24.
		///   <br />
		///   Set maxRows argument to -1 for getting all records starting from XthRecord.  
		///</remarks>
		///<param name="dataSet">Data Set used to Fill PermissionType</param>
		///<param name="startRow">Starting record for page.</param>
		///<param name="maxRows">Maximum rows returned in DataSet. Use -1 for all of the rows</param>
		///<returns>An integer value representing the number of rows fetched</returns>
		public virtual int FillPage(PermissionTypeDataSet dataSet, int startRow, int maxRows)
		{
			// Start row and max rows are part of the cache key, so each page is cached apart from
			// the others.
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPage", FillMethod.FillPage, new string[0], new object[0], startRow, maxRows))
			{
				InitializeMembers();
				connDefault = (ReadWriteConnection)dsDefault.GetReadWriteConnection(daCurrentTransaction);
				PermissionTypeSet = dataSet;
				try
				{
					// Example: startRow 9, maxRows 15 loads rows 10 through 24 in PermissionTypeId
					// order. maxRows -1 loads every row from startRow on.
					LoadChildPermissiontype(startRow, maxRows);
					dataSet.AcceptChanges();
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPage", FillMethod.FillPage, new string[0], new object[0], startRow, maxRows, Configuration.Cache.AlmostNever);
				}
				finally
				{
					Cleanup();
				}
			}
			// Returns 0 rather than the number of rows fetched.
			return 0;
		}
		///<summary>
		///   Determines the number of records matching the search criteria.
		///</summary>
		///<returns>Record count.</returns>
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
		///<summary>
		///   Determines the number of records matching the search criteria.
		///</summary>
		///<returns>Record count.</returns>
		private int GetInternalRecordCount()
		{
			connDefault = (ReadWriteConnection) dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmPermissionTypeSelect1 = connDefault.GetCommand("SELECT COUNT(*) FROM " + "PermissionType ", false);
			PermissionTypeSelect1 = cmPermissionTypeSelect1.FetchData();
			// A NULL count is read as 0.
			recordCount = PermissionTypeSelect1.IsDBNull(0)?0:PermissionTypeSelect1.GetInt32(0);
			PermissionTypeSelect1.Close();
			return recordCount;
		}
		///<summary>
		///   Gets the array of input parameters needed by the Fill method.
		///</summary>
		///<returns>A DbParameter array containing an array of SQL input parameters used within the Fill statement.</returns>
		public virtual IDataParameter[] GetFillParameters()
		{
			// The parameter array is built once and then reused. Its presence, with a value set,
			// changes the behavior of Fill(PermissionTypeDataSet).
			if (fillDataParameters == null )
			{
				DbProviderFactory factory = DbProviderFactories.GetFactory("System.Data.OracleClient");
				DbParameter param2;
				param2 = factory.CreateParameter();
				param2.ParameterName = "PermissionTypeId";
				param2.DbType = DbType.Int32;
				this.fillDataParameters = new DbParameter[] {param2};
			}
			return fillDataParameters;
		}
		///<summary>
		///   Updates the current data set and/or the underlying database table.
		///</summary>
		///<example>
		///   <code>
		///      PermissionTypeDataSet PermissionTypeDS;
		///      PermissionTypeDataAdapter PermissionTypeAdapter;
		///      // Update the dataset and/or the underlying database's table
		///      PermissionTypeAdapter.Update(PermissionTypeDS);
		///   </code>
		///</example>
		///<param name="dataSet">The PermissionType dataset that will be updated.</param>
		///<returns>The number of rows added, modified, or deleted.</returns>
		public virtual int Update(DataSet dataSet)
		{
			InitializeMembers();
			PermissionTypeSet = dataSet as PermissionTypeDataSet;
			connDefault = (ReadWriteConnection)dsDefault.GetReadWriteConnection(daCurrentTransaction);
			if (PermissionTypeSet != null)
			{
				try 
				{
					// All inserts, updates and deletes of one call run in a single transaction.
					// Any exception rolls back every statement issued so far and is then rethrown.
					connDefault.BeginTransaction();
					foreach ( PermissionTypeDataSet.PermissionTypeRow row in PermissionTypeSet.PermissionType )
					{
						rowPermissionType = row;
						// Unchanged rows are skipped, so they get no concurrency check and raise
						// no events.
						if (Helpers.IsRowChanged(rowPermissionType))
						{
							// Row state and original values must be captured before the branch
							// below. Deleted rows are swapped for a readable clone.
							ReadRowPermissiontype();
							// Added rows are inserted, deleted rows are deleted, and all other
							// changed rows are updated.
							if (rowPermissionType.RowState == DataRowState.Added)
							{
								InsertPermissiontype();
							}
							else if (_Gxremove)
							{
								Delete();
							}
							else
							{
								UpdatePermissiontype();
							}
						}
					}
					// The cache is refreshed, and AcceptChanges runs, only after Commit, so a failed
					// Commit leaves the pending changes in the data set.
					connDefault.Commit();
					EnterpriseLibrary.Instance.GetCache().Update(PermissionTypeSet, (long)Configuration.Cache.AlmostNever);
					dataSet.AcceptChanges();
				}
				catch (Exception)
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
				// Only PermissionTypeDataSet is accepted. A null or untyped dataset throws before
				// any transaction starts.
				throw new ArgumentException(resourceManager.GetString("nulldset"));
			}
			return 0;
		}
		#endregion

		#region PermissionType Methods
		private void LoadRowPermissiontype()
		{
			OnLoadActionsPermissiontype();
			AddRowPermissiontype();
		}
		private void ReadRowPermissiontype()
		{
			// Gx_mode follows the row state and is passed to the Updating event handlers.
			Gx_mode = Mode.FromRowState(rowPermissionType.RowState);
			if (rowPermissionType.RowState != DataRowState.Added)
			{
				// Original versions are stored so the concurrency check can compare them with the
				// database copy.
				m__PermissionTypeDescriptionOriginal = rowPermissionType["PermissionTypeDescription", DataRowVersion.Original];
				m__PermissionScopeOriginal = rowPermissionType["PermissionScope", DataRowVersion.Original];
			}
			else
			{
				// Added rows have no original version, so current values are stored. Insert skips
				// the concurrency check in any case.
				m__PermissionTypeDescriptionOriginal = rowPermissionType["PermissionTypeDescription"];
				m__PermissionScopeOriginal = rowPermissionType["PermissionScope"];
			}
			_Gxremove = (rowPermissionType.RowState == DataRowState.Deleted);
			if (_Gxremove )
			{
				// A deleted row's fields cannot be read in their current version. A clone holding
				// the original values is used instead, so the id and values stay readable for the
				// delete statement and the events.
				rowPermissionType = (PermissionTypeDataSet.PermissionTypeRow)Vallevan.Utils.DataSetUtil.CloneOriginalDataRow(rowPermissionType);
			}
		}
		/// <summary>
		/// On Load Actions - PermissionType
		/// </summary>
		private void LoadPermissiontype()
		{
			// The full description is derived as the scope text, trimmed, then " / ", then the
			// description. It is recomputed on load, on save checks and on delete, and never read
			// from the table.
			rowPermissionType.PermissionTypeFullDescription = rowPermissionType.PermissionScope.ToString().Trim() + " / " + rowPermissionType.PermissionTypeDescription;
		}
		private void OnLoadActionsPermissiontype()
		{
			rowPermissionType.PermissionTypeFullDescription = rowPermissionType.PermissionScope.ToString().Trim() + " / " + rowPermissionType.PermissionTypeDescription;
		}
		/// <summary>
		/// Check Extended Table PermissionType
		/// </summary>
		private void CheckExtendedTablePermissiontype()
		{
			rowPermissionType.PermissionTypeFullDescription = rowPermissionType.PermissionScope.ToString().Trim() + " / " + rowPermissionType.PermissionTypeDescription;
			// PermissionScope must be a defined PermissionScopeEnum value. Otherwise the insert or
			// update stops before any statement is issued.
			if (!Enum.IsDefined(typeof(Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionScopeEnum), (int)rowPermissionType["PermissionScope"]))
			{
				throw new PermissionScopeInvalidValue("Invalid Component Type Value");
			}
		}
		private void GetByPrimaryKey()
		{
			IDataReader PermissionTypeSelect2;
			ReadWriteCommand cmPermissionTypeSelect2 = connDefault.GetCommand("SELECT " + "PermissionTypeId" + ", " + "PermissionTypeDescription" + ", " + "PermissionScope" + " " + "FROM " + "PermissionType " + "WHERE " + "PermissionTypeId" + " = " + ":PermissionTypeId " , false);
			// Parameters are added only when the command has none, so a command handed back again
			// is not given duplicates.
			if (cmPermissionTypeSelect2.IDbCommand.Parameters.Count == 0)
			{
				cmPermissionTypeSelect2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionTypeId", DbType.Int32));
			}
			cmPermissionTypeSelect2.SetParameter(0, rowPermissionType["PermissionTypeId"]);
			PermissionTypeSelect2 = cmPermissionTypeSelect2.FetchData();
			if (cmPermissionTypeSelect2.HasMoreRows)
			{
				RcdFound3 = 1;
				rowPermissionType["PermissionTypeId"] = dsDefault.Db.GetInt32(PermissionTypeSelect2,0);
				rowPermissionType["PermissionTypeDescription"] = dsDefault.Db.GetString(PermissionTypeSelect2,1);
				rowPermissionType["PermissionScope"] = dsDefault.Db.GetInt32(PermissionTypeSelect2,2);
				// The mode is switched to Select only while derived fields are computed, then
				// restored for the save in progress.
				sMode3 = Gx_mode;
				Gx_mode = StatementType.Select;
				LoadPermissiontype();
				Gx_mode = sMode3;
			}
			else
			{
				RcdFound3 = 0;
			}
			PermissionTypeSelect2.Close();
		}
		private void CheckOptimisticConcurrencyPermissiontype()
		{
			IDataReader currentCopyForUpdate;
			if (Gx_mode != StatementType.Insert)
			{
				// FOR UPDATE NOWAIT locks the row until commit or rollback. If another session
				// holds the row, the call fails at once instead of waiting, and this is reported
				// as Locked.
				ReadWriteCommand cmPermissionTypeSelect3 = connDefault.GetCommand("SELECT " + "PermissionTypeId" + ", " + "PermissionTypeDescription" + ", " + "PermissionScope" + " " + "FROM " + "PermissionType " + "WHERE " + "PermissionTypeId" + " = " + ":PermissionTypeId " + " FOR UPDATE OF " + "PermissionTypeDescription" + ", " + "PermissionScope" + " NOWAIT" , false);
				if (cmPermissionTypeSelect3.IDbCommand.Parameters.Count == 0)
				{
					cmPermissionTypeSelect3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionTypeId", DbType.Int32));
				}
				cmPermissionTypeSelect3.SetParameter(0, rowPermissionType["PermissionTypeId"]);
				currentCopyForUpdate = cmPermissionTypeSelect3.FetchData();
				if (cmPermissionTypeSelect3.Locked)
				{
					currentCopyForUpdate.Close();
					throw new PermissionTypeDataLockedException(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("lock"), resourceManagerTables.GetString("PermissionType")));
				}
				// The save is refused when the row no longer exists, or when the description or
				// scope in the database differ from the values originally read. Changes made by
				// another user are therefore not overwritten.
				if (!(cmPermissionTypeSelect3.HasMoreRows) || !(StringUtil.ObjectStringEquals(m__PermissionTypeDescriptionOriginal, dsDefault.Db.GetString(currentCopyForUpdate,1))) || !(m__PermissionScopeOriginal.Equals(dsDefault.Db.GetInt32(currentCopyForUpdate,2))))
				{
					currentCopyForUpdate.Close();
					throw new PermissionTypeDataChangedException(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("waschg"), resourceManagerTables.GetString("PermissionType")));
				}
				currentCopyForUpdate.Close();
			}
		}
		private void InsertPermissiontype()
		{
			// The concurrency check does nothing for Insert. The scope validation and the Updating
			// event still run before the statement.
			CheckOptimisticConcurrencyPermissiontype();
			CheckExtendedTablePermissiontype();
			AfterConfirmPermissiontype();
			IDataReader PermissionTypeSelect2;
			ReadWriteCommand cmPermissionTypeInsert1;
			cmPermissionTypeInsert1 = connDefault.GetCommand("INSERT INTO PermissionType" + " (" + "PermissionTypeDescription" + ", " + "PermissionScope" + ") " + "VALUES " + "(" + ":PermissionTypeDescription" + ", " + ":PermissionScope" + ")" , false);
			if (cmPermissionTypeInsert1.IDbCommand.Parameters.Count == 0)
			{
				// Description is bound as ANSI text with size 50.
				cmPermissionTypeInsert1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionTypeDescription", DbType.AnsiString, 50));
				cmPermissionTypeInsert1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionScope", DbType.Int32));
			}
			// Foreign key errors are flagged on this command instead of being raised directly.
			cmPermissionTypeInsert1.ErrorMask |= ErrorMask.ForeignKey;
			cmPermissionTypeInsert1.SetParameter(0, rowPermissionType["PermissionTypeDescription"]);
			cmPermissionTypeInsert1.SetParameter(1, rowPermissionType["PermissionScope"]);
			cmPermissionTypeInsert1.ExecuteStmt();
			// CURRVAL returns the value last generated in this session. It must run on the same
			// connection, right after the insert, to give the new row's id.
			ReadWriteCommand cmPermissionTypeSelect2 = connDefault.GetCommand("SELECT PermissionTypeId.CURRVAL FROM DUAL " , true);
			PermissionTypeSelect2 = cmPermissionTypeSelect2.FetchData();
			// The id is written back into the row, so Updated handlers and the dataset see the
			// generated key.
			rowPermissionType.PermissionTypeId = (int)PermissionTypeSelect2.GetDecimal(0);
			PermissionTypeSelect2.Close();
			// The Updated event fires inside the transaction, before commit. A handler that throws
			// rolls back the whole Update call.
			OnPermissionTypeUpdated(new PermissionTypeEventArgs(rowPermissionType, StatementType.Insert));
			EndLevelPermissiontype();
		}
		private void UpdatePermissiontype()
		{
			CheckOptimisticConcurrencyPermissiontype();
			CheckExtendedTablePermissiontype();
			AfterConfirmPermissiontype();
			ReadWriteCommand cmPermissionTypeUpdate1;
			cmPermissionTypeUpdate1 = connDefault.GetCommand("UPDATE " + "PermissionType" + " SET " + "PermissionTypeDescription" + "=:PermissionTypeDescription, " + "PermissionScope" + "=:PermissionScope " + " WHERE " + "PermissionTypeId" + " = " + ":PermissionTypeId" , false);
			if (cmPermissionTypeUpdate1.IDbCommand.Parameters.Count == 0)
			{
				cmPermissionTypeUpdate1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionTypeDescription", DbType.AnsiString, 50));
				cmPermissionTypeUpdate1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionScope", DbType.Int32));
				cmPermissionTypeUpdate1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionTypeId", DbType.Int32));
			}
			cmPermissionTypeUpdate1.SetParameter(0, rowPermissionType["PermissionTypeDescription"]);
			cmPermissionTypeUpdate1.SetParameter(1, rowPermissionType["PermissionScope"]);
			cmPermissionTypeUpdate1.SetParameter(2, rowPermissionType["PermissionTypeId"]);
			cmPermissionTypeUpdate1.ExecuteStmt();
			OnPermissionTypeUpdated(new PermissionTypeEventArgs(rowPermissionType, StatementType.Update));
			EndLevelPermissiontype();
		}
		private void Delete()
		{
			// Set explicitly because Delete is reached from the Deleted row state, and the
			// concurrency check and the Updating event must see Delete.
			Gx_mode = StatementType.Delete;
			CheckOptimisticConcurrencyPermissiontype();
			OnDeleteControlsPermissiontype();
			AfterConfirmPermissiontype();
			ReadWriteCommand cmPermissionTypeDelete1;
			cmPermissionTypeDelete1 = connDefault.GetCommand("DELETE " + "FROM " + "PermissionType " + " WHERE " + "PermissionTypeId" + " = " + ":PermissionTypeId" , false);
			if (cmPermissionTypeDelete1.IDbCommand.Parameters.Count == 0)
			{
				cmPermissionTypeDelete1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionTypeId", DbType.Int32));
			}
			// Errors from an existing row are flagged on this command. A foreign key error is
			// checked below, so a reference can be reported with its own exception.
			cmPermissionTypeDelete1.ErrorMask |= ErrorMask.RowExists;
			cmPermissionTypeDelete1.SetParameter(0, rowPermissionType["PermissionTypeId"]);
			cmPermissionTypeDelete1.ExecuteStmt();
			if (cmPermissionTypeDelete1.ForeignKeyError)
			{
				// Turns a reference violation into PermissionInvalidDeleteException when a
				// Permission row still refers to this id.
				CheckDeleteErrorsPermissiontype();
			}
			OnPermissionTypeUpdated(new PermissionTypeEventArgs(rowPermissionType, StatementType.Delete));
			// Marks the working row, which is the clone made in ReadRowPermissiontype, as deleted.
			rowPermissionType.Delete();
			sMode3 = Gx_mode;
			Gx_mode = StatementType.Delete;
			EndLevelPermissiontype();
			Gx_mode = sMode3;
		}
		private void OnDeleteControlsPermissiontype()
		{
			rowPermissionType.PermissionTypeFullDescription = rowPermissionType.PermissionScope.ToString().Trim() + " / " + rowPermissionType.PermissionTypeDescription;
		}
		/// <summary>
		/// Check Records
		/// </summary>
		private void CheckDeleteErrorsPermissiontype()
		{
			IDataReader currentCopyForUpdate;
			// rownum <= 1 stops after the first referencing Permission row; one row is enough to
			// refuse the delete.
			ReadWriteCommand cmPermissionTypeSelect3Delete = connDefault.GetCommand("SELECT * FROM (SELECT " + "PermissionId" + " FROM " + "Permission" + " WHERE " + "PermissionTypeId" + " = " + ":PermissionTypeId) WHERE rownum <= 1 " , false);
			if (cmPermissionTypeSelect3Delete.IDbCommand.Parameters.Count == 0)
			{
				cmPermissionTypeSelect3Delete.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionTypeId", DbType.Int32));
			}
			cmPermissionTypeSelect3Delete.SetParameter(0, rowPermissionType["PermissionTypeId"]);
			currentCopyForUpdate = cmPermissionTypeSelect3Delete.FetchData();
			if (cmPermissionTypeSelect3Delete.HasMoreRows)
			{
				currentCopyForUpdate.Close();
				throw new PermissionInvalidDeleteException(string.Format(resourceManager.GetString("del"), "Permission"));
			}
			currentCopyForUpdate.Close();
		}
		private void EndLevelPermissiontype()
		{
			IsModified = 0;
		}
		private void ScanByPermissionTypeId(int startRow, int maxRows)
		{
			m_WhereString = " WHERE TM1.PermissionTypeId = :PermissionTypeId";
			if (maxRows >=0)
			{
				if (startRow == 0)
				{
					// With startRow 0, only rownum is needed. Example: maxRows 15 keeps rows 1 to
					// 15.
					scmdbuf = "SELECT * FROM ( SELECT " + m_SelectString3 + " FROM PermissionType TM1" + m_WhereString + " ORDER BY TM1.PermissionTypeId) WHERE rownum <= " + (startRow + maxRows).ToString();
				}
				else
				{
					// rownum is applied after ORDER BY in the inner query, so rnum numbers the
					// ordered rows. Example: startRow 9, maxRows 15 keeps rnum 10 to 24.
					scmdbuf = "SELECT * FROM ( SELECT a.*, rownum rnum FROM ( SELECT " + m_SelectString3 + " FROM PermissionType TM1" + m_WhereString + " ORDER BY TM1.PermissionTypeId) a WHERE rownum <= " + (startRow + maxRows).ToString() + " ) WHERE rnum > " + startRow.ToString();
				}
			}
			else
			{
				// A negative maxRows drops the row limit and returns every matching row.
				scmdbuf = "SELECT " + m_SelectString3 + " FROM PermissionType TM1" + m_WhereString + " ORDER BY TM1.PermissionTypeId ";
			}

			/* Using cursor PermissionTypeSelect4 */
			cmPermissionTypeSelect4 = connDefault.GetCommand(scmdbuf, false);
			if (cmPermissionTypeSelect4.IDbCommand.Parameters.Count == 0)
			{
				cmPermissionTypeSelect4.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionTypeId", DbType.Int32));
			}
			// The id comes from the detached row set up in FillByPermissionTypeId.
			cmPermissionTypeSelect4.SetParameter(0, rowPermissionType["PermissionTypeId"]);
			PermissionTypeSelect4 = cmPermissionTypeSelect4.FetchData();
			// RcdFound3 is reset so that ScanLoadPermissiontype alone decides whether the first
			// row exists.
			RcdFound3 = 0;
			ScanLoadPermissiontype();
			LoadDataPermissiontype(maxRows);
		}
		private void ScanStartPermissiontype(int startRow, int maxRows)
		{
			m_WhereString = "";
			if (maxRows >=0)
			{
				if (startRow == 0)
				{
					// Same paging as ScanByPermissionTypeId, but with no WHERE clause, so the
					// whole table is paged.
					scmdbuf = "SELECT * FROM ( SELECT " + m_SelectString3 + " FROM PermissionType TM1" + m_WhereString + " ORDER BY TM1.PermissionTypeId) WHERE rownum <= " + (startRow + maxRows).ToString();
				}
				else
				{
					scmdbuf = "SELECT * FROM ( SELECT a.*, rownum rnum FROM ( SELECT " + m_SelectString3 + " FROM PermissionType TM1" + m_WhereString + " ORDER BY TM1.PermissionTypeId) a WHERE rownum <= " + (startRow + maxRows).ToString() + " ) WHERE rnum > " + startRow.ToString();
				}
			}
			else
			{
				scmdbuf = "SELECT " + m_SelectString3 + " FROM PermissionType TM1" + m_WhereString + " ORDER BY TM1.PermissionTypeId ";
			}
			/* Using cursor PermissionTypeSelect4 */
			cmPermissionTypeSelect4 = connDefault.GetCommand(scmdbuf, false);
			PermissionTypeSelect4 = cmPermissionTypeSelect4.FetchData();
			RcdFound3 = 0;
			ScanLoadPermissiontype();
			LoadDataPermissiontype(maxRows);
		}
		private void ScanNextPermissiontype()
		{
			// The HasMoreRows flag of the command is driven by this reader's Read result.
			cmPermissionTypeSelect4.HasMoreRows = PermissionTypeSelect4.Read();
			RcdFound3 = 0;
			ScanLoadPermissiontype();
		}
		/// <summary>
		/// Copies the reader's current row into the working row and sets RcdFound3 to 1 if a row is
		/// there.
		/// </summary>
		private void ScanLoadPermissiontype()
		{
			Gx_mode = StatementType.Select;
			if (cmPermissionTypeSelect4.HasMoreRows)
			{
				RcdFound3 = 1;
				rowPermissionType["PermissionTypeId"] = dsDefault.Db.GetInt32(PermissionTypeSelect4,0);
				rowPermissionType["PermissionTypeDescription"] = dsDefault.Db.GetString(PermissionTypeSelect4,1);
				rowPermissionType["PermissionScope"] = dsDefault.Db.GetInt32(PermissionTypeSelect4,2);
			}
		}
		private void ScanEndPermissiontype()
		{
			PermissionTypeSelect4.Close();
		}
		private void AfterConfirmPermissiontype()
		{
			OnPermissionTypeUpdating(new PermissionTypeEventArgs(rowPermissionType, Gx_mode));
		}
		private void CreateNewRowPermissiontype()
		{
			rowPermissionType = PermissionTypeSet.PermissionType.NewPermissionTypeRow();
		}
		private void LoadChildPermissiontype(int startRow, int maxRows)
		{
			CreateNewRowPermissiontype();
			// EnforceConstraints is saved and restored around BeginLoadData and EndLoadData, so
			// loading does not leave the caller's constraint setting changed.
			bool enforceConstraints = PermissionTypeSet.EnforceConstraints ;
			PermissionTypeSet.PermissionType.BeginLoadData();
			ScanStartPermissiontype(startRow, maxRows);
			PermissionTypeSet.PermissionType.EndLoadData();
			PermissionTypeSet.EnforceConstraints = enforceConstraints ;
		}
		private void LoadDataPermissiontype(int maxRows)
		{
			int currentRowCount = 0;
			if (RcdFound3 != 0)
			{
				// Reloads the current reader row into the working row before the loop adds it.
				ScanLoadPermissiontype();
				// A maxRows of -1 never equals the counter, so all rows are read. A maxRows of 0
				// adds no rows.
				while (RcdFound3 != 0 && currentRowCount != maxRows)
				{
					currentRowCount++;
					LoadRowPermissiontype();
					// Each loaded row is added to the table, and a fresh row is created for the
					// next read, so added rows are never overwritten.
					CreateNewRowPermissiontype();
					ScanNextPermissiontype();
				}
			}
			if (currentRowCount > 0)
			{
				// RcdFound3 ends as 1 when at least one row was added, which
				// FillByPermissionTypeId reads as found.
				RcdFound3 = 1;
			}
			ScanEndPermissiontype();
			if ( PermissionTypeSet.PermissionType.Count > 0 )
			{
				// The working row is left on the last row in the table, not on the unused new row.
				rowPermissionType = PermissionTypeSet.PermissionType[ PermissionTypeSet.PermissionType.Count - 1 ];
			}
		}
		private void LoadByPermissionTypeId(int startRow, int maxRows)
		{
			bool enforceConstraints = PermissionTypeSet.EnforceConstraints ;
			PermissionTypeSet.PermissionType.BeginLoadData();
			ScanByPermissionTypeId(startRow, maxRows);
			PermissionTypeSet.PermissionType.EndLoadData();
			PermissionTypeSet.EnforceConstraints = enforceConstraints ;
			if ( PermissionTypeSet.PermissionType.Count > 0 )
			{
				rowPermissionType = PermissionTypeSet.PermissionType[ PermissionTypeSet.PermissionType.Count - 1 ];
			}
		}
		private void AddRowPermissiontype()
		{
			PermissionTypeSet.PermissionType.AddPermissionTypeRow(rowPermissionType);
		}
		#endregion

		#region PermissionType Event handlers

		///<summary>
		///	Delegate declaration
		///</summary>
		///<remarks>This class contains event handlers that will be called upon PermissionTypeRows update.</remarks>
		public delegate void PermissionTypeUpdateEventHandler(Object sender, PermissionTypeEventArgs e);                    
		
		///<summary>
		///   Adds an event handler, raised after the PermissionType data has been updated.
		///</summary>
		///<remarks> When the data has been updated, the listener method will be automatically called.</remarks>
		public event PermissionTypeUpdateEventHandler PermissionTypeUpdated
		{
			// Synchronized accessors lock on this instance, so concurrent subscribe and
			// unsubscribe calls do not lose handlers.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { permissionTypeUpdatedHandler += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { permissionTypeUpdatedHandler -= value; }
		}
		private PermissionTypeUpdateEventHandler permissionTypeUpdatedHandler;

		private void OnPermissionTypeUpdated(PermissionTypeEventArgs e)  
		{
			// Handlers are raised on the saving thread, inside the open transaction.
			if (permissionTypeUpdatedHandler != null)
			{
				permissionTypeUpdatedHandler(this,e);
			}                
		}
		
		///<summary>
		///   Adds an event handler, raised before update of the PermissionType data.
		///</summary>
		///<remarks> When the data gets updated, the listener method will be automatically called.</remarks>
		public event PermissionTypeUpdateEventHandler PermissionTypeUpdating
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { permissionTypeUpdatingHandler += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { permissionTypeUpdatingHandler -= value; }
		}
		private PermissionTypeUpdateEventHandler permissionTypeUpdatingHandler;

		/// <summary>
		/// The Updating event fires before each insert, update or delete statement. A handler may
		/// change the row values that are then written.
		/// </summary>
		private void OnPermissionTypeUpdating(PermissionTypeEventArgs e)  
		{
			if (permissionTypeUpdatingHandler != null)
			{
				permissionTypeUpdatingHandler(this,e);
			}                
		}
		#endregion

		#region CleanUp

		///<summary>
		///   Contains cleanup statements.
		///</summary>
		protected void Cleanup()
		{
			// Disposes the data store created by InitializeMembers, which ends the use of its
			// connection for this call.
			dsDefault.Dispose();
		}
		#endregion

		#region Initialize

		///<summary>
		///   Contains member variable initializations.
		///</summary>
		private void Initialize()
		{
			resourceManager = Vallevan.Utils.ResourceManager.Instance;
			// Table names for messages are read from the "Vallevan.Tables" resources in this
			// assembly.
			resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", Assembly.GetExecutingAssembly());
			RcdFound3 = 0;
			scmdbuf = "";
			recordCount = 0;
			_Gxremove = false;
			// Placeholder objects are used until ReadRowPermissiontype stores the real original
			// values.
			m__PermissionTypeDescriptionOriginal = new object();
			m__PermissionScopeOriginal = new object();
			IsModified = 0;
			m_WhereString = "";
			// A transaction set on the adapter takes precedence. Otherwise the one stored in the
			// thread's named slot is used, if there is one.
			if (Transaction==null || Transaction==m_SlotTransaction)
				Transaction = m_SlotTransaction = (IDbTransaction)Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
		}
		#endregion

		#region Event Classes
		///<summary>
		///   Defines methods that can be used to manage PermissionType events.
		///</summary>
		public class PermissionTypeEventArgs : EventArgs
		{
			private StatementType m_statementType;
			private PermissionTypeDataSet.PermissionTypeRow m_dataRow;
			/// <summary>
			/// Initializes a new instance of the PermissionTypeEventArgs class.
			/// </summary>
			/// <param name="row">The PermissionType database row.</param>
			/// <param name="statementType">The statement type from the row state.</param>
			public PermissionTypeEventArgs(PermissionTypeDataSet.PermissionTypeRow row, StatementType statementType)
			{
				m_dataRow = row;
				m_statementType = statementType;
			}
			/// <summary>
			/// Gets the statement type from the current sql statement.
			/// </summary>
			/// <value>Returns a statement type.</value>
			public StatementType StatementType { get { return m_statementType; } }
			/// <summary>
			/// Gets or sets the current PermissionType data row.
			/// </summary>
			/// <value>PermissionType data row.</value>
			public PermissionTypeDataSet.PermissionTypeRow Row { get { return m_dataRow; } set { m_dataRow = value; } }
		}
		#endregion

		#region Exceptions
		/// <summary>
		/// The exception that is thrown when a PermissionType record is not found in the database.
		/// </summary>
		[Serializable]
		public class PermissionTypeNotFoundException : DataNotFoundException
		{
			/// <summary>
			/// Initializes a new instance of the PermissionTypeNotFoundException class.
			/// </summary>
			public PermissionTypeNotFoundException() {}
			/// <summary>
			/// Initializes a new instance of the PermissionTypeNotFoundException class with a specified error message.
			/// </summary>
			/// <param name="message">The message that describes the error.</param>
			public PermissionTypeNotFoundException(string message) : base(message) {}
			/// <summary>
			/// Initializes a new instance of the PermissionTypeNotFoundException class with a specified error message and a reference to the inner exception that is the cause of this exception.
			/// </summary>
			/// <param name="message">The message that describes the error.</param>
			/// <param name="inner">The exception that is the cause of the current exception.</param>
			public PermissionTypeNotFoundException(string message, Exception inner) : base(message, inner) {}
			/// <summary>
			/// Initializes a new instance of the PermissionTypeNotFoundException class with serialized data.
			/// </summary>
			/// <param name="info">The object that holds the serialized object data.</param>
			/// <param name="context">The contextual information about the source or destination.</param>
			protected PermissionTypeNotFoundException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}
		}
		///<summary>
		/// The exception that is thrown when a PermissionScope value is not a defined scope.
		///</summary>
		[Serializable]
		public class PermissionScopeInvalidValue : UserException
		{
			/// <summary>
			/// Initializes a new instance of the PermissionScopeInvalidValue class.
			/// </summary>
			public PermissionScopeInvalidValue () {}
			/// <summary>
			/// Initializes a new instance of the PermissionScopeInvalidValue class with a specified error message.
			/// </summary>
			/// <param name="message">The message that describes the error.</param>
			public PermissionScopeInvalidValue(string message) : base(message) {}
			/// <summary>
			/// Initializes a new instance of the PermissionScopeInvalidValue class with a specified error message and a reference to the inner exception that is the cause of this exception.
			/// </summary>
			/// <param name="message">The message that describes the error.</param>
			/// <param name="inner">The exception that is the cause of the current exception.</param>
			public PermissionScopeInvalidValue(string message, Exception inner) : base(message, inner) {}
			/// <summary>
			/// Initializes a new instance of the PermissionScopeInvalidValue class with serialized data.
			/// </summary>
			/// <param name="info">The object that holds the serialized object data.</param>
			/// <param name="context">The contextual information about the source or destination.</param>
			protected PermissionScopeInvalidValue(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}
		}
		/// <summary>
		/// The exception that is thrown when a PermissionType record is locked.
		/// </summary>
		[Serializable]
		public class PermissionTypeDataLockedException : DataLockedException
		{
			/// <summary>
			/// Initializes a new instance of the PermissionTypeDataLockedException class.
			/// </summary>
			public PermissionTypeDataLockedException() {}
			/// <summary>
			/// Initializes a new instance of the PermissionTypeDataLockedException class with a specified error message.
			/// </summary>
			/// <param name="message">The message that describes the error.</param>
			public PermissionTypeDataLockedException(string message) : base(message) {}
			/// <summary>
			/// Initializes a new instance of the PermissionTypeDataLockedException class with a specified error message and a reference to the inner exception that is the cause of this exception.
			/// </summary>
			/// <param name="message">The message that describes the error.</param>
			/// <param name="inner">The exception that is the cause of the current exception.</param>
			public PermissionTypeDataLockedException(string message, Exception inner) : base(message, inner) {}
			/// <summary>
			/// Initializes a new instance of the PermissionTypeDataLockedException class with serialized data.
			/// </summary>
			/// <param name="info">The object that holds the serialized object data.</param>
			/// <param name="context">The contextual information about the source or destination.</param>
			protected PermissionTypeDataLockedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}
		}
		/// <summary>
		/// The exception that is thrown when a PermissionType record was changed in the database since it was read.
		/// </summary>
		[Serializable]
		public class PermissionTypeDataChangedException : DataChangedException
		{
			/// <summary>
			/// Initializes a new instance of the PermissionTypeDataChangedException class.
			/// </summary>
			public PermissionTypeDataChangedException() {}
			/// <summary>
			/// Initializes a new instance of the PermissionTypeDataChangedException class with a specified error message.
			/// </summary>
			/// <param name="message">The message that describes the error.</param>
			public PermissionTypeDataChangedException(string message) : base(message) {}
			/// <summary>
			/// Initializes a new instance of the PermissionTypeDataChangedException class with a specified error message and a reference to the inner exception that is the cause of this exception.
			/// </summary>
			/// <param name="message">The message that describes the error.</param>
			/// <param name="inner">The exception that is the cause of the current exception.</param>
			public PermissionTypeDataChangedException(string message, Exception inner) : base(message, inner) {}
			/// <summary>
			/// Initializes a new instance of the PermissionTypeDataChangedException class with serialized data.
			/// </summary>
			/// <param name="info">The object that holds the serialized object data.</param>
			/// <param name="context">The contextual information about the source or destination.</param>
			protected PermissionTypeDataChangedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}
		}
		///<summary>
		///   The exception that is thrown when a PermissionType record cannot be deleted because Permission records refer to it.
		///</summary>
		[Serializable]
		public class PermissionInvalidDeleteException : InvalidDeleteException
		{
			/// <summary>
			/// Initializes a new instance of the PermissionInvalidDeleteException class.
			/// </summary>
			public PermissionInvalidDeleteException() {}
			/// <summary>
			/// Initializes a new instance of the PermissionInvalidDeleteException class with a specified error message.
			/// </summary>
			/// <param name="message">The message that describes the error.</param>
			public PermissionInvalidDeleteException(string message) : base(message) {}
			/// <summary>
			/// Initializes a new instance of the PermissionInvalidDeleteException class with a specified error message and a reference to the inner exception that is the cause of this exception.
			/// </summary>
			/// <param name="message">The message that describes the error.</param>
			/// <param name="inner">The exception that is the cause of the current exception.</param>
			public PermissionInvalidDeleteException(string message, Exception inner) : base(message, inner) {}
			/// <summary>
			/// Initializes a new instance of the PermissionInvalidDeleteException class with serialized data.
			/// </summary>
			/// <param name="info">The object that holds the serialized object data.</param>
			/// <param name="context">The contextual information about the source or destination.</param>
			protected PermissionInvalidDeleteException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}
		}
		#endregion
	}
}
