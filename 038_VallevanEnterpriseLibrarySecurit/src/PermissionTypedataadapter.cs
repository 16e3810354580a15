/*
 * Loads rows of the PermissionType table into a typed PermissionTypeDataSet and writes that
 * dataset's changes back, over an OLE DB DataStore that is created anew by InitializeMembers and
 * disposed by Cleanup around each load or write. Reads check the library cache first and, on a
 * miss, run a forward-only scan that skips startRow records and then copies up to maxRows records
 * into fresh rows. Writes go row by row inside one connection transaction: each changed row is
 * re-read FOR UPDATE and compared with its original values, validated, announced through
 * PermissionTypeUpdating, written, then announced through PermissionTypeUpdated. The private
 * helpers share state through fields, above all the current row rowPermissionType, the found flag
 * RcdFound3 and the statement mode Gx_mode, so they only work in the order the public methods call
 * them.
 */
using Vallevan.Utils;
using Vallevan.Data;
using System.Data;
using System.Data.Common;
using System.Resources;
using System.Reflection;
using System.Globalization;
using System.Runtime.Serialization;
using System.Threading;
using System;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries
{
	/// <summary>
	/// Implements IDataAdapter so the table can be filled through the generic Fill(DataSet) and
	/// Update(DataSet) calls as well as through the typed overloads.
	/// </summary>
	public class PermissionTypeDataAdapter : IDataAdapter, Vallevan.EnterpriseLibrary.Security.Database.DataSets.IPermissionTypeDataAdapter
	{
		private Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionTypeDataSet PermissionTypeSet;
		/// <summary>
		/// Current row that the scan, validation and write helpers read from and write into; it is
		/// reassigned for every record loaded and every row written.
		/// </summary>
		private Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionTypeDataSet.PermissionTypeRow rowPermissionType;
		/// <summary>
		/// Set to 1 when the last fetch landed on a record and 0 otherwise; the load loops test it
		/// to know whether to go on.
		/// </summary>
		private short RcdFound3;
		private short IsModified;
		private int recordCount;
		private string scmdbuf;
		private string m_WhereString;
		private bool _Gxremove;
		private DataStore dsDefault;
		private System.Resources.ResourceManager resourceManager;
		private System.Resources.ResourceManager resourceManagerTables;
		private ReadWriteConnection connDefault;
		private ReadWriteCommand cmPermissionTypeSelect1;
		private IDataReader PermissionTypeSelect1;
		private ReadWriteCommand cmPermissionTypeSelect5;
		private IDataReader PermissionTypeSelect5;
		/// <summary>
		/// Statement kind of the row being processed; it is what the PermissionTypeUpdating
		/// handlers receive and what decides whether the concurrency check runs.
		/// </summary>
		private StatementType Gx_mode;
		private StatementType sMode3;
		/// <summary>
		/// Values of the description and scope as they were when read, compared against the
		/// database row in CheckOptimisticConcurrencyPermissiontype.
		/// </summary>
		private object m__PermissionTypeDescriptionOriginal;
		private object m__PermissionScopeOriginal;

		/// <summary>
		/// Column list with the TM1 alias shared by the full scan and the by-key scan, so both fill
		/// the reader in the same column order 0, 1, 2.
		/// </summary>
		private const string m_SelectString3 = "TM1.PermissionTypeId, TM1.PermissionTypeDescription, TM1.PermissionScope";
		/// <summary>
		/// Builds nothing; every member the methods need is set up by InitializeMembers at the
		/// start of each load or write.
		/// </summary>
		public PermissionTypeDataAdapter()
		{

		}

		/// <summary>
		/// Initialize runs first so that the transaction taken from the thread slot is in place
		/// before the DataStore is built; each call makes a new DataStore that the matching Cleanup
		/// disposes.
		/// </summary>
		private void InitializeMembers()
		{
			PermissionTypeSet = new Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionTypeDataSet();
			Initialize();
			dsDefault = new DataStore(new ISeriesOleDbHandler(), "System.Data.OleDb", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
		}

		private IDbTransaction daCurrentTransaction;
		private IDbTransaction m_SlotTransaction;
		/// <summary>
		/// When this is null, or equals the transaction last taken from the thread slot, Initialize
		/// overwrites it with the slot's current value on the next call.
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
		/// The getter always returns Passthrough and the setter discards what it is given.
		/// </summary>
		public MissingMappingAction MissingMappingAction
		{
			get
			{
				return MissingMappingAction.Passthrough;
			}
			set
			{
			}
		}

		/// <summary>
		/// The getter always returns Ignore and the setter discards what it is given.
		/// </summary>
		public MissingSchemaAction MissingSchemaAction
		{
			get
			{
				return MissingSchemaAction.Ignore;
			}
			set
			{
			}
		}

		/// <summary>
		/// A new, empty collection is returned on every read, so mappings added to it are not kept.
		/// </summary>
		public ITableMappingCollection TableMappings
		{
			get
			{
				return new System.Data.Common.DataTableMappingCollection();
			}
		}
		
		/// <summary>
		/// Reads nothing from the database and ignores schemaType; it returns the tables already in
		/// the dataset, in their collection order.
		/// </summary>
		public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
		{
			DataTable[] dataTables = new DataTable[dataSet.Tables.Count];
				dataSet.Tables.CopyTo(dataTables, 0);
			return dataTables;
		}


        /// <summary>
        /// Fill PermissionTypeDataSet with data contained in the DataRecord
        /// </summary>
        /// <param name="dataSet">The PermissionTypeDataSet</param>
        /// <param name="dataRecord">The DataRecord</param>
        public virtual int Fill(Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionTypeDataSet dataSet, IDataRecord dataRecord)
        {
            // The key is cast straight to int, so a record whose PermissionTypeId holds DBNull or
            // a non-int value throws InvalidCastException; the return value is always 0, not a row
            // count.
            Fill(dataSet, (int)dataRecord["PermissionTypeId"]);
            return 0;
        }

        /// <summary>
        /// Fill PermissionTypeDataSet with data contained in the DataRecord
        /// </summary>
        /// <param name="dataSet">The PermissionTypeDataSet</param>
        /// <param name="dataRecord">The DataRecord</param>
        public virtual int Fill(Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionTypeDataSet dataSet, DataRow dataRecord)
        {
            // Same path as the IDataRecord overload, taking the key from a DataRow's
            // PermissionTypeId column.
            Fill(dataSet, (int)dataRecord["PermissionTypeId"]);
            return 0;
        }

        /// <summary>
        /// Fill the PermissionTypeDataSet with data according to the parameters
        /// </summary>
        /// <param name="dataSet">The PermissionTypeDataSet to fill</param>
        /// <param name="permissionTypeId">Specifies the value for the search parameter PermissionTypeId</param>
        public virtual int Fill(Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionTypeDataSet dataSet, int permissionTypeId)
        {
            // A missing row becomes a PermissionTypeNotFoundException whose message is built from
            // the shared resource string and the table's display name.
            if (!FillByPermissionTypeId(dataSet, permissionTypeId))
            {
                throw new PermissionTypeNotFoundException(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("inex"), resourceManagerTables.GetString("PermissionType")));
            }
            return 0;
        }

		public virtual int Fill(Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionTypeDataSet dataSet)
		{
            // Once GetFillParameters has been called and a value set, this overload loads the single
            // row whose key is in the first parameter and skips the load of all rows.
            if (fillDataParameters != null && fillDataParameters[0].Value != null)
            {
                // The parameter value goes through its string form, so a value 7 set on the
                // parameter loads key 7, and this throws if that key does not exist.
                Fill(dataSet, Int32.Parse(fillDataParameters[0].Value.ToString()));
                return 0;
            }

            //Check if there is a valid cache 
            if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "Fill", Vallevan.Caching.FillMethod.Fill, new string[] { }, new object[] { }))
            {
                try
                {
                    // Only reached on a cache miss; a cache hit leaves the dataset as the cache
                    // filled it.
                    InitializeMembers();
                    connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

                    // The scan helpers add rows to PermissionTypeSet, so pointing it at the
                    // caller's dataset makes the rows land there.
                    PermissionTypeSet = dataSet;

                    // With maxRows -1 the row counter, which starts at 0 and only grows, never
                    // equals maxRows, so every record in the table is loaded.
                    LoadChildPermissiontype(0, -1);
                    // Marks the loaded rows Unchanged so a later Update does not treat them as
                    // inserts.
                    dataSet.AcceptChanges();
                    EnterpriseLibrary.Instance.GetCache().Add(dataSet, "Fill", Vallevan.Caching.FillMethod.Fill, new string[] { }, new object[] { },
                        Configuration.Cache.AlmostNever);
                }
                finally
                {
                    Cleanup();
                }
            }
			return 0; 
		}

        /// <summary>
        /// Fill the PermissionTypeDataSet with data according to the given parameters
        /// </summary>
        /// <param name="dataSet">The PermissionTypeDataSet holding the result</param>
        /// <param name="permissionTypeId">Specifies the value for the search parameter PermissionTypeId</param>
        /// <returns>True, if row found</returns>
        public virtual bool FillByPermissionTypeId(Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionTypeDataSet dataSet, int permissionTypeId)
        {
            //Check if there is a valid cache
            if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillByPermissionTypeId", Vallevan.Caching.FillMethod.FillBy, new string[] { "PermissionTypeId" }, new object[] { permissionTypeId }))
            {
                // The connection is taken before the try, so only failures from the load onward
                // reach the Cleanup in finally.
                InitializeMembers();
                connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

                PermissionTypeSet = dataSet;

                // A detached row carrying only the key; ScanByPermissionTypeId reads the key from
                // it and the scan then fills and adds this same row.
                rowPermissionType = PermissionTypeSet.PermissionType.NewPermissionTypeRow();
                rowPermissionType.PermissionTypeId = permissionTypeId;
                try
                {
                    LoadByPermissionTypeId(0, -1);
                    dataSet.AcceptChanges();
                    // Only a found row is cached, so a missing key is queried again on the next
                    // call instead of being served as empty.
                    if (RcdFound3 != 0)
                        EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillByPermissionTypeId", Vallevan.Caching.FillMethod.FillBy, new string[] { "PermissionTypeId" }, new object[] { permissionTypeId },
                            Configuration.Cache.AlmostNever);
                }
                finally
                {
                    Cleanup();
                }
                // Set to 1 by LoadDataPermissiontype when a row was loaded; on a cache hit this
                // check is skipped and true is returned.
                if (RcdFound3 == 0)
                {
                    return false;
                }
            }
            return true;
        }

		public virtual int Fill(DataSet dataSet)
		{
			// The assignment inside the test also stores the cast result in PermissionTypeSet,
			// which is then passed to the typed Fill.
			if ((PermissionTypeSet = dataSet as Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionTypeDataSet) != null)
			{
				return Fill(PermissionTypeSet);
			}
			// For a plain DataSet the rows are loaded into a new typed dataset first and then
			// merged into the caller's.
			PermissionTypeSet = new Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionTypeDataSet();
			Fill(PermissionTypeSet);
			dataSet.Merge(PermissionTypeSet);
			return 0;
		}

		/// <summary>
		/// Skips startRow records in key order and loads up to maxRows after them; for example
		/// startRow 10 and maxRows 5 loads the 11th to 15th records, while maxRows 0 loads none and
		/// a negative maxRows loads all that remain.
		/// </summary>
		public virtual int FillPage(Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionTypeDataSet dataSet, int startRow, int maxRows)
		{
            //Check if there is a valid cache
            if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPage", Vallevan.Caching.FillMethod.FillPage,
                new string[] {}, new object[] {}, startRow, maxRows)) {
                    InitializeMembers();
                    connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

                    PermissionTypeSet = dataSet;
                    try
                    {
                        LoadChildPermissiontype(startRow, maxRows);
                        dataSet.AcceptChanges();
                        // The cache entry is keyed by startRow and maxRows as well, so each page
                        // is cached on its own.
                        EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPage", Vallevan.Caching.FillMethod.FillPage, new string[] { }, new object[] { },
                            startRow, maxRows,
                             Configuration.Cache.AlmostNever);
                    }
                    finally
                    {
                        Cleanup();
                    }
                }
			return 0;
		}

		/// <summary>
		/// Not cached: each call opens a new DataStore and runs the count query again.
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
			cmPermissionTypeSelect1 = connDefault.GetNewCommand("SELECT COUNT(*) FROM PermissionType  FOR FETCH ONLY", false);
			PermissionTypeSelect1 = cmPermissionTypeSelect1.FetchData();

			// A null count is read as 0.
			recordCount = (PermissionTypeSelect1.IsDBNull(0) ? 0 : (int)PermissionTypeSelect1.GetInt32(0));
			PermissionTypeSelect1.Close();

			return recordCount;
		}
		
		/// <summary>
		/// Built once by GetFillParameters; the parameterless typed Fill checks its first element
		/// for a key to load.
		/// </summary>
		private DbParameter[] fillDataParameters;
		public virtual IDataParameter[] GetFillParameters()
		{
			// The same array is returned on every call, so a value set on the returned parameter
			// is the one the parameterless Fill later reads.
			if (fillDataParameters == null)
			{
			  DbProviderFactory factory = DbProviderFactories.GetFactory("System.Data.OleDb");
				DbParameter parameter = factory.CreateParameter();
				parameter.ParameterName = "PermissionTypeId";
				parameter.DbType = DbType.Int32;
				fillDataParameters = new DbParameter[]{ parameter};
			}

			return fillDataParameters;
		}

		/// <summary>
		/// All changed rows are written in one transaction; any exception rolls it back and is
		/// rethrown, and a dataset that is not a PermissionTypeDataSet is rejected with
		/// ArgumentException.
		/// </summary>
		public virtual int Update(DataSet dataSet)
		{
			InitializeMembers();
			PermissionTypeSet = dataSet as Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionTypeDataSet;
            connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

			if (PermissionTypeSet != null)
			{
                try
                {
                    connDefault.BeginTransaction();
                    // Rows are walked in table order, and Rows also holds rows in the Deleted
                    // state.
                    foreach (Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionTypeDataSet.PermissionTypeRow rowPermissionType in PermissionTypeSet.PermissionType.Rows)
                    {
                        // The loop variable has the same name as the field, so this. is needed to
                        // make the helpers, which all work on the field, see the current row.
                        this.rowPermissionType = rowPermissionType;
                        if (Vallevan.Data.Helpers.IsRowChanged(rowPermissionType))
                        {
                            // Sets Gx_mode, the original values and _Gxremove for this row, and
                            // for a deleted row swaps the field to a row built from the original
                            // version.
                            ReadRowPermissiontype();
                            // Added rows are inserted; other changed rows are deleted when
                            // _Gxremove is set and updated otherwise.
                            if (this.rowPermissionType.RowState == DataRowState.Added)
                            {
                                InsertPermissiontype();
                            }
                            else
                            {
                                if (_Gxremove)
                                {
                                    Delete();
                                }
                                else
                                {
                                    UpdatePermissiontype();
                                }
                            }
                        }
                    }
                    // The cache is refreshed only after the commit and before AcceptChanges, while the
                    // row states still show what changed.
                    connDefault.Commit();
                    EnterpriseLibrary.Instance.GetCache().Update(PermissionTypeSet, Configuration.Cache.AlmostNever);
                    // After this the written rows are Unchanged and deleted rows are removed from
                    // the table.
                    dataSet.AcceptChanges();
                }
                catch (System.Exception)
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
		/// The full description is worked out before the row is added, so it is already filled when
		/// the row joins the table.
		/// </summary>
		private void LoadRowPermissiontype()
		{

				OnLoadActionsPermissiontype();
			AddRowPermissiontype();
		}

		private void ReadRowPermissiontype()
		{
			// Modified and Deleted rows keep their Original version for the concurrency check; an
			// Added row has none, so its current values stand in.
			Gx_mode = Vallevan.Utils.Mode.FromRowState(rowPermissionType.RowState);
			if (rowPermissionType.RowState != DataRowState.Added)
			{
				m__PermissionTypeDescriptionOriginal = rowPermissionType["PermissionTypeDescription", DataRowVersion.Original];
				m__PermissionScopeOriginal = rowPermissionType["PermissionScope", DataRowVersion.Original];
			}
			else
			{
				m__PermissionTypeDescriptionOriginal = rowPermissionType["PermissionTypeDescription"];
				m__PermissionScopeOriginal = rowPermissionType["PermissionScope"];
			}
			_Gxremove = (rowPermissionType.RowState == DataRowState.Deleted);
			if (_Gxremove)
			{
				// Current values of a deleted row cannot be read, so from here on the delete works
				// on the row that CloneOriginalDataRow builds from the original version, while the
				// row in the dataset stays Deleted.
				rowPermissionType = (Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionTypeDataSet.PermissionTypeRow)DataSetUtil.CloneOriginalDataRow(rowPermissionType);
			}
		}

		private void LoadPermissiontype()
		{
			// Joins the trimmed string form of the scope and the description with " / "; for
			// example a scope whose string form is "X " and the description "Read" give "X /
			// Read".
			rowPermissionType.PermissionTypeFullDescription = rowPermissionType.PermissionScope.ToString().Trim() + " / " + rowPermissionType.PermissionTypeDescription;
		}

		private void OnLoadActionsPermissiontype()
		{
			rowPermissionType.PermissionTypeFullDescription = rowPermissionType.PermissionScope.ToString().Trim() + " / " + rowPermissionType.PermissionTypeDescription;
		}

		private void CheckExtendedTablePermissiontype()
		{
			rowPermissionType.PermissionTypeFullDescription = rowPermissionType.PermissionScope.ToString().Trim() + " / " + rowPermissionType.PermissionTypeDescription;
			// Runs before every insert and update, so a scope value that is not a member of
			// PermissionScopeEnum aborts the write and, through Update's catch, rolls back the
			// whole transaction.
			if (!Enum.IsDefined(typeof(Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionScopeEnum), (int)rowPermissionType["PermissionScope"]))
			{
				throw new PermissionScopeInvalidValue("Invalid Component Type Value");
			}
		}

		/// <summary>
		/// Reads one record by the key held in rowPermissionType, sets RcdFound3 to 1 or 0, and on
		/// a hit copies the columns into that row.
		/// </summary>
		private void GetByPrimaryKey()
		{
			System.Data.IDataReader state;
			cmPermissionTypeSelect1 = connDefault.GetNewCommand("SELECT PermissionTypeId, PermissionTypeDescription, PermissionScope FROM PermissionType WHERE PermissionTypeId = ?  FOR FETCH ONLY", false);
			// The parameter is added only when the command has none, so a command that already
			// carries it is not given a second one.
			if (cmPermissionTypeSelect1.IDbCommand.Parameters.Count == 0)
			{
				cmPermissionTypeSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionTypeId", DbType.Int32));
			}
			cmPermissionTypeSelect1.SetParameter(0, rowPermissionType["PermissionTypeId"]);
			state = cmPermissionTypeSelect1.FetchData();

			if (cmPermissionTypeSelect1.HasMoreRows)
			{
				RcdFound3 = 1;
				rowPermissionType["PermissionTypeId"] = dsDefault.Db.GetInt32(state, 0);
				rowPermissionType["PermissionTypeDescription"] = dsDefault.Db.GetString(state, 1);
				rowPermissionType["PermissionScope"] = dsDefault.Db.GetInt32(state, 2);
				// Gx_mode is switched to Select only while the description is computed and then
				// put back.
				sMode3 = Gx_mode;
				Gx_mode = StatementType.Select;
				LoadPermissiontype();
				Gx_mode = sMode3;
			}
			else
			{
				RcdFound3 = 0;
			}
			state.Close();
		}

		/// <summary>
		/// Inserts skip the check; for updates and deletes the database row is re-read with FOR
		/// UPDATE and must still be there and match the values first read, otherwise the write is
		/// refused.
		/// </summary>
		private void CheckOptimisticConcurrencyPermissiontype()
		{
			if (Gx_mode != StatementType.Insert)
			{
				System.Data.IDataReader state;
				cmPermissionTypeSelect1 = connDefault.GetNewCommand("SELECT PermissionTypeId, PermissionTypeDescription, PermissionScope FROM PermissionType WHERE PermissionTypeId = ?  FOR UPDATE ", false);
				if (cmPermissionTypeSelect1.IDbCommand.Parameters.Count == 0)
				{
					cmPermissionTypeSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionTypeId", DbType.Int32));
				}
				cmPermissionTypeSelect1.SetParameter(0, rowPermissionType["PermissionTypeId"]);
				state = cmPermissionTypeSelect1.FetchData();

				// A locked row ends the check with PermissionTypeDataLockedException, after the
				// reader is closed.
				if (cmPermissionTypeSelect1.Locked)
				{
					state.Close();
					throw new PermissionTypeDataLockedException(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("lock"), resourceManagerTables.GetString("PermissionType"))); 
				}

				// The HasMoreRows test comes first, so when the row is gone the columns are never
				// read; for example original values "Read" and 1 against a stored "Read" and 2
				// raise PermissionTypeDataChangedException.
				if (!cmPermissionTypeSelect1.HasMoreRows || !Vallevan.Utils.StringUtil.ObjectStringEquals(m__PermissionTypeDescriptionOriginal, dsDefault.Db.GetString(state, 1))
						|| !m__PermissionScopeOriginal.Equals(dsDefault.Db.GetInt32(state, 2))
					)
				{
					state.Close();
					throw new PermissionTypeDataChangedException(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("waschg"), resourceManagerTables.GetString("PermissionType")));
				}
				state.Close();
			}
		}

		/// <summary>
		/// Order of steps: concurrency check, scope validation and description,
		/// PermissionTypeUpdating, the INSERT, reading back the new key, then
		/// PermissionTypeUpdated.
		/// </summary>
		private void InsertPermissiontype()
		{
			CheckOptimisticConcurrencyPermissiontype();
			CheckExtendedTablePermissiontype();
			AfterConfirmPermissiontype();
			// The key is not in the column list; the database assigns it.
			ReadWriteCommand cmStmtInsert = connDefault.GetNewCommand("INSERT INTO PermissionType (PermissionTypeDescription, PermissionScope) VALUES (?, ?)", false);
			if (cmStmtInsert.IDbCommand.Parameters.Count == 0)
			{
				cmStmtInsert.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionTypeDescription", DbType.AnsiString, 50));
				cmStmtInsert.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionScope", DbType.Int32));
			}
            cmStmtInsert.ErrorMask |= ErrorMask.DuplicateKey;
			cmStmtInsert.SetParameter(0, rowPermissionType["PermissionTypeDescription"]);
			cmStmtInsert.SetParameter(1, rowPermissionType["PermissionScope"]);
            cmStmtInsert.ExecuteStmt();

			// IDENTITY_VAL_LOCAL returns the identity most recently assigned on this connection,
			// so it must run on the same connection right after the INSERT; the value is written
			// into the row so the dataset holds the new key.
			ReadWriteCommand cm = connDefault.GetNewCommand("SELECT IDENTITY_VAL_LOCAL() FROM PermissionType  FOR FETCH ONLY", true);
			IDataReader rdr = cm.FetchData();
			rowPermissionType.PermissionTypeId = (int)rdr.GetDecimal(0);
			rdr.Close();

			OnPermissionTypeUpdated(new PermissionTypeEventArgs(rowPermissionType, StatementType.Insert));
			EndLevelPermissiontype();
		}

		/// <summary>
		/// Same sequence as the insert; the key is only used in the WHERE clause, so an update
		/// never changes it.
		/// </summary>
		private void UpdatePermissiontype()
		{
			CheckOptimisticConcurrencyPermissiontype();
			CheckExtendedTablePermissiontype();
			AfterConfirmPermissiontype();
			ReadWriteCommand cmStmtUpdate = connDefault.GetNewCommand("UPDATE PermissionType SET PermissionTypeDescription=?, PermissionScope=?  WHERE PermissionTypeId = ?", false);
			if (cmStmtUpdate.IDbCommand.Parameters.Count == 0)
			{
				cmStmtUpdate.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionTypeDescription", DbType.AnsiString, 50));
				cmStmtUpdate.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionScope", DbType.Int32));
				cmStmtUpdate.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionTypeId", DbType.Int32));
			}
			cmStmtUpdate.SetParameter(0, rowPermissionType["PermissionTypeDescription"]);
			cmStmtUpdate.SetParameter(1, rowPermissionType["PermissionScope"]);
			cmStmtUpdate.SetParameter(2, rowPermissionType["PermissionTypeId"]);
			cmStmtUpdate.ExecuteStmt();

			OnPermissionTypeUpdated(new PermissionTypeEventArgs(rowPermissionType, StatementType.Update));
			EndLevelPermissiontype();
		}

		/// <summary>
		/// Gx_mode is set to Delete here so the concurrency check runs and the
		/// PermissionTypeUpdating handlers see a delete.
		/// </summary>
		private void Delete()
		{
			Gx_mode = StatementType.Delete;
			CheckOptimisticConcurrencyPermissiontype();
			// Only fills the full description on the row built from original values, so handlers
			// receive it filled.
			OnDeleteControlsPermissiontype();
			AfterConfirmPermissiontype();
			ReadWriteCommand cmStmtDelete = connDefault.GetNewCommand("DELETE FROM PermissionType  WHERE PermissionTypeId = ?", false);
			if (cmStmtDelete.IDbCommand.Parameters.Count == 0)
			{
				cmStmtDelete.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionTypeId", DbType.Int32));
			}
			// With the not-found mask set, deleting a row that is already gone does not fail at
			// this call; with the foreign key mask set, a reference violation is reported through
			// ForeignKeyError instead of failing here.
			cmStmtDelete.ErrorMask |= ErrorMask.NotFound | ErrorMask.ForeignKey;
			cmStmtDelete.SetParameter(0, rowPermissionType["PermissionTypeId"]);
			cmStmtDelete.ExecuteStmt();
			// When a reference violation was reported, CheckDeleteErrorsPermissiontype throws if a
			// Permission row still uses this key; if none is found the delete carries on.
			if (cmStmtDelete.ForeignKeyError)
			{
				CheckDeleteErrorsPermissiontype();
			}

			// PermissionTypeUpdated is raised before Delete is called on the row, so handlers
			// still see its values.
			OnPermissionTypeUpdated(new PermissionTypeEventArgs(rowPermissionType, StatementType.Delete));
			rowPermissionType.Delete();

			// Gx_mode is saved and put back around EndLevelPermissiontype, which only resets
			// IsModified.
			sMode3 = Gx_mode;
			Gx_mode = StatementType.Delete;
			EndLevelPermissiontype();
			Gx_mode = sMode3;
		}

		/// <summary>
		/// Passed to the Updating and Updated handlers: the row being written and the kind of
		/// statement; for deletes the row is the one built from original values.
		/// </summary>
		public class PermissionTypeEventArgs : EventArgs
		{
			private StatementType m_statementType;
			private Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionTypeDataSet.PermissionTypeRow m_dataRow;
			public PermissionTypeEventArgs(Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionTypeDataSet.PermissionTypeRow row, StatementType statementType)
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
			public Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionTypeDataSet.PermissionTypeRow Row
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

		private void OnDeleteControlsPermissiontype()
		{
			rowPermissionType.PermissionTypeFullDescription = rowPermissionType.PermissionScope.ToString().Trim() + " / " + rowPermissionType.PermissionTypeDescription;
		}

		/// <summary>
		/// Looks for any Permission row that still refers to this key and, if one exists, throws
		/// PermissionInvalidDeleteException naming the Permission table.
		/// </summary>
		private void CheckDeleteErrorsPermissiontype()
		{
			System.Data.IDataReader state;
			cmPermissionTypeSelect1 = connDefault.GetNewCommand("SELECT PermissionId FROM Permission WHERE PermissionTypeId = ? FETCH FIRST 1 ROWS ONLY  FOR FETCH ONLY", false);
			if (cmPermissionTypeSelect1.IDbCommand.Parameters.Count == 0)
			{
				cmPermissionTypeSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionTypeId", DbType.Int32));
			}
			cmPermissionTypeSelect1.SetParameter(0, rowPermissionType["PermissionTypeId"]);
			state = cmPermissionTypeSelect1.FetchData();

			if (cmPermissionTypeSelect1.HasMoreRows)
			{
				state.Close();
				throw new PermissionInvalidDeleteException(string.Format(resourceManager.GetString("del"), "Permission"));
			}
			state.Close();
		}

		private void EndLevelPermissiontype()
		{
			IsModified = 0;
		}

		/// <summary>
		/// startRow and maxRows are not used in the SQL; paging is done afterwards by
		/// LoadDataPermissiontype on the open reader.
		/// </summary>
		private void ScanByPermissionTypeId(int startRow, int maxRows)
		{
			m_WhereString = " WHERE TM1.PermissionTypeId = ?";
			
			scmdbuf = "SELECT " + m_SelectString3 + "  FROM PermissionType TM1" + m_WhereString + "  ORDER BY TM1.PermissionTypeId  FOR FETCH ONLY";
			cmPermissionTypeSelect5 = connDefault.GetNewCommand(scmdbuf, false);
			if (cmPermissionTypeSelect5.IDbCommand.Parameters.Count == 0)
			{
				cmPermissionTypeSelect5.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("PermissionTypeId", DbType.Int32));
			}
			// The key comes from the row set up by FillByPermissionTypeId.
			cmPermissionTypeSelect5.SetParameter(0, rowPermissionType["PermissionTypeId"]);
			PermissionTypeSelect5 = cmPermissionTypeSelect5.FetchData();

			// Reset before ScanLoadPermissiontype, which sets it back to 1 when the reader landed
			// on a record.
			RcdFound3 = 0;
			ScanLoadPermissiontype();
		}

		/// <summary>
		/// Opens a reader over the whole table in key order, without parameters, and copies the
		/// first record, if any, into the current row.
		/// </summary>
		private void ScanStartPermissiontype(int startRow, int maxRows)
		{
			m_WhereString = "";
			
			scmdbuf = "SELECT " + m_SelectString3 + "  FROM PermissionType TM1" + m_WhereString + "  ORDER BY TM1.PermissionTypeId  FOR FETCH ONLY";
			cmPermissionTypeSelect5 = connDefault.GetNewCommand(scmdbuf, false);
			PermissionTypeSelect5 = cmPermissionTypeSelect5.FetchData();

			RcdFound3 = 0;
			ScanLoadPermissiontype();
		}

		/// <summary>
		/// Moves the reader on, stores the result where ScanLoadPermissiontype reads it, and copies
		/// the new record into the current row.
		/// </summary>
		private void ScanNextPermissiontype()
		{
			cmPermissionTypeSelect5.HasMoreRows = PermissionTypeSelect5.Read();
			RcdFound3 = 0;
			ScanLoadPermissiontype();
		}

		/// <summary>
		/// Moves the reader on without copying any columns, so skipping leading records costs only
		/// the read.
		/// </summary>
		private void SkipNextPermissiontype()
		{
			cmPermissionTypeSelect5.HasMoreRows = PermissionTypeSelect5.Read();
			RcdFound3 = 0;
			if (cmPermissionTypeSelect5.HasMoreRows)
			{
				RcdFound3 = 1;
			}
		}

		/// <summary>
		/// Copies the three columns in the select list order into rowPermissionType, which is a new
		/// detached row when called from the load loop.
		/// </summary>
		private void ScanLoadPermissiontype()
		{
			this.Gx_mode = StatementType.Select;
			if (cmPermissionTypeSelect5.HasMoreRows)
			{
				RcdFound3 = 1;
				rowPermissionType["PermissionTypeId"] = dsDefault.Db.GetInt32(PermissionTypeSelect5, 0);
				rowPermissionType["PermissionTypeDescription"] = dsDefault.Db.GetString(PermissionTypeSelect5, 1);
				rowPermissionType["PermissionScope"] = dsDefault.Db.GetInt32(PermissionTypeSelect5, 2);
			}
		}

		private void ScanEndPermissiontype()
		{
			PermissionTypeSelect5.Close();
		}

		/// <summary>
		/// Raised before the SQL statement runs; an exception from a handler stops the write and,
		/// in Update, rolls back the transaction.
		/// </summary>
		private void AfterConfirmPermissiontype()
		{
			OnPermissionTypeUpdating(new PermissionTypeEventArgs(rowPermissionType, Gx_mode));
		}

		private void CreateNewRowPermissiontype()
		{
			rowPermissionType = PermissionTypeSet.PermissionType.NewPermissionTypeRow();
		}

		/// <summary>
		/// Creates the first detached row before the scan so the first record has a row to go into,
		/// and puts EnforceConstraints back to its earlier value once loading ends.
		/// </summary>
		private void LoadChildPermissiontype(int startRow, int maxRows)
		{

			CreateNewRowPermissiontype();

			bool savedConstraints = PermissionTypeSet.EnforceConstraints;
			
			PermissionTypeSet.PermissionType.BeginLoadData();

			ScanStartPermissiontype(startRow, maxRows);
			LoadDataPermissiontype(startRow, maxRows);

			PermissionTypeSet.PermissionType.EndLoadData();
			PermissionTypeSet.EnforceConstraints = savedConstraints;
		}

		/// <summary>
		/// For example with records A, B, C, D, startRow 2 and maxRows 2: the scan starts on A, two
		/// skips land on C, C is copied again, and C and D are added.
		/// </summary>
		private void LoadDataPermissiontype(int startRow, int maxRows)
		{
			while (RcdFound3 != 0 && startRow > 0)
			{
				SkipNextPermissiontype();
				startRow--;
			}
			int rowCount = 0;
 			if (RcdFound3 != 0)
			{
				// Copies the record again because SkipNextPermissiontype moved the reader without
				// copying.
				ScanLoadPermissiontype();

				while ((RcdFound3 != 0) && (rowCount != maxRows))
				{
					rowCount++;
					LoadRowPermissiontype();

					// A new row is needed for each record because the one just added now belongs
					// to the table.
					CreateNewRowPermissiontype();
				
					ScanNextPermissiontype();
				}
			}
			// The final ScanNextPermissiontype leaves RcdFound3 at 0, so it is set back to 1 to
			// tell FillByPermissionTypeId that a row was loaded.
			if (rowCount > 0)
			{
				RcdFound3 = 1;
			}
			ScanEndPermissiontype();
		}

		/// <summary>
		/// Unlike LoadChildPermissiontype it creates no row first, so the row already holding the
		/// key is the one filled and added.
		/// </summary>
		private void LoadByPermissionTypeId(int startRow, int maxRows)
		{
			bool savedConstraints = PermissionTypeSet.EnforceConstraints;
			
			PermissionTypeSet.PermissionType.BeginLoadData();

			ScanByPermissionTypeId(startRow, maxRows);

			LoadDataPermissiontype(startRow, maxRows);

			PermissionTypeSet.PermissionType.EndLoadData();
			PermissionTypeSet.EnforceConstraints = savedConstraints;
		}

		private void AddRowPermissiontype()
		{
			PermissionTypeSet.PermissionType.AddPermissionTypeRow(rowPermissionType);
		}

		public event PermissionTypeUpdateEventHandler PermissionTypeUpdated;

		public delegate void PermissionTypeUpdateEventHandler(object sender, PermissionTypeEventArgs e);

		/// <summary>
		/// Raised after the SQL statement but before the commit, so a handler exception still rolls
		/// back the whole Update.
		/// </summary>
		private void OnPermissionTypeUpdated(PermissionTypeEventArgs e)
		{
			if (PermissionTypeUpdated != null)
			{
				PermissionTypeUpdated(this, e);
			}
		}
		public event PermissionTypeUpdateEventHandler PermissionTypeUpdating;
		private void OnPermissionTypeUpdating(PermissionTypeEventArgs e)
		{
			if (PermissionTypeUpdating != null)
			{
				PermissionTypeUpdating(this, e);
			}
		}

		/// <summary>
		/// Thrown by the single-key Fill when no row has the requested key.
		/// </summary>
		[Serializable()]
		public class PermissionTypeNotFoundException : DataNotFoundException
		{
			public PermissionTypeNotFoundException()
			{
			}
			public PermissionTypeNotFoundException(string message) : base(message)
			{
			}
			public PermissionTypeNotFoundException(string message, Exception inner) : base(message, inner)
			{
			}
			protected PermissionTypeNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}
		}

		/// <summary>
		/// Thrown when a row's PermissionScope value is not a member of PermissionScopeEnum.
		/// </summary>
		[Serializable()]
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
		/// Thrown when the row to update or delete is locked while being re-read.
		/// </summary>
		[Serializable()]
		public class PermissionTypeDataLockedException : DataLockedException
		{
			public PermissionTypeDataLockedException()
			{
			}
			public PermissionTypeDataLockedException(string message) : base(message)
			{
			}
			public PermissionTypeDataLockedException(string message, Exception inner) : base(message, inner)
			{
			}
			protected PermissionTypeDataLockedException(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}
		}

		/// <summary>
		/// Thrown when the row to update or delete is gone or its description or scope differ from
		/// the values first read.
		/// </summary>
		[Serializable()]
		public class PermissionTypeDataChangedException : DataChangedException
		{
			public PermissionTypeDataChangedException()
			{
			}
			public PermissionTypeDataChangedException(string message) : base(message)
			{
			}
			public PermissionTypeDataChangedException(string message, Exception inner) : base(message, inner)
			{
			}
			protected PermissionTypeDataChangedException(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}
		}

		/// <summary>
		/// Thrown when a delete hits a key still used by a Permission row.
		/// </summary>
		[Serializable()]
		public class PermissionInvalidDeleteException : InvalidDeleteException
		{
			public PermissionInvalidDeleteException()
			{
			}
			public PermissionInvalidDeleteException(string message) : base(message)
			{
			}
			public PermissionInvalidDeleteException(string message, Exception inner) : base(message, inner)
			{
			}
			protected PermissionInvalidDeleteException(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}
		}

		/// <summary>
		/// Disposes the DataStore made by InitializeMembers; the load and write methods call it in
		/// finally blocks.
		/// </summary>
		protected void Cleanup()
		{
			dsDefault.Dispose();
		}
		/// <summary>
		/// Resets the per-call fields so state from an earlier call does not carry over.
		/// </summary>
		private void Initialize()
		{
			this.resourceManager = Vallevan.Utils.ResourceManager.Instance;
			resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", System.Reflection.Assembly.GetExecutingAssembly());
			RcdFound3 = 0;
			scmdbuf = "";
			recordCount = 0;
			_Gxremove = false;
			m__PermissionTypeDescriptionOriginal = new object();
			m__PermissionScopeOriginal = new object();
			IsModified = 0;
			m_WhereString = "";
			// A Transaction set by the caller is kept; when none is set, or it is the one last
			// taken from the slot, the thread slot's current transaction is used instead.
			if (this.Transaction == null || this.Transaction == m_SlotTransaction)
			{
				this.Transaction = m_SlotTransaction = (IDbTransaction) System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
			}
		}
	}
}
