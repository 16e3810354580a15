using System;
using System.Resources;
using System.Data;
using System.Data.Common;
using System.Runtime.Serialization;
using Vallevan;
using Vallevan.Utils;
using Vallevan.Data;
using Vallevan.Caching;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle
{
	/// <summary>
	/// Data adapter for the Version table; every public fill, count or update call rebuilds its
	/// state through InitializeMembers and releases the data store in Cleanup, so one instance
	/// holds no connection between calls.
	/// </summary>
	public class VersionDataAdapter : IDataAdapter, IVersionDataAdapter
	{
		//*** Required attributes
		private VersionDataSet VersionSet;
		private IDbTransaction daCurrentTransaction;
		private IDbTransaction m_SlotTransaction;
		private VersionDataSet.VersionRow rowVersion;
		private DbParameter[] fillDataParameters;
		private short RcdFound8;
		private short IsModified;
		private int recordCount;
		private string scmdbuf;
		private String m_WhereString;
		private bool _Gxremove;
		private DataStore dsDefault;
		private System.Resources.ResourceManager resourceManager;
		private System.Resources.ResourceManager resourceManagerTables;
		private ReadWriteConnection connDefault;
		private ReadWriteCommand cmVersionSelect1;
		private IDataReader VersionSelect1;
		private ReadWriteCommand cmVersionSelect4;
		private IDataReader VersionSelect4;
		private readonly string m_SelectString8 = "/*+ FIRST_ROWS(10) */ TM1.VersionNumber";


		private StatementType Gx_mode;
		private StatementType sMode8;

		public VersionDataAdapter()
		{
		}

		/// <summary>
		/// Must run before any connection is taken: Initialize picks up the thread's ambient
		/// transaction first, and only then is the data store built with the transaction slot name.
		/// </summary>
		private void InitializeMembers()
		{
			VersionSet = new VersionDataSet();
			Initialize();
			dsDefault = new DataStore(new OracleHandler(), "System.Data.OracleClient", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
		}
		/// <summary>
		/// Gets or sets a local transaction <see cref="IDbTransaction"/>, only required by ADO.NET IDataAdapter interface.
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
		/// Required ADO.NET method, noop.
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
		/// Required ADO.NET method, noop.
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
		/// Required ADO.NET method.
		/// </summary>   
		public ITableMappingCollection TableMappings
		{
			get
			{
				DataTableMappingCollection dtm = new DataTableMappingCollection();
				return dtm;
			}
		}
		/// <summary>
		/// Required ADO.NET method.
		/// </summary>
		public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
		{
			// No schema is read from the database; the tables already in the data set are returned
			// as they are.
			DataTable[] dt = new DataTable[dataSet.Tables.Count];
			dataSet.Tables.CopyTo(dt, 0);
			return dt;
		}
		/// <summary>
		/// Converts a <see cref="IDataRecord"/> to <see cref="VersionDataSet"/>.
		/// </summary>
		/// <param name="dataSet"><see cref="VersionDataSet"/> Where the data will be passed.</param>
		/// <param name="dataRecord"><see cref="IDataRecord"/> to be transformed.</param>      
		public virtual int Fill(VersionDataSet dataSet, IDataRecord dataRecord)
		{
			// The record must carry a VersionNumber convertible to Int32; the row is then reloaded
			// from storage by that key, so values other than the key in the record are not used.
			return Fill(dataSet, Convert.ToInt32(dataRecord["VersionNumber"]));
		}
		/// <summary>
		/// Converts a <see cref="DataRow"/> to <see cref="VersionDataSet"/>.
		/// </summary>
		/// <param name="dataSet"><see cref="VersionDataSet"/> Where the data will be passed.</param>
		/// <param name="dataRecord"><see cref="DataRow"/> to be transformed.</param>   
		public virtual int Fill(VersionDataSet dataSet, DataRow dataRecord)
		{
			return Fill(dataSet, Convert.ToInt32(dataRecord["VersionNumber"]));
		}

		/// <summary>
		/// Retrieves the Version data from persistent storage.
		/// </summary>
		/// <param name="dataSet">VersionDataSet where the data will be loaded.</param>
		/// <param name="versionNumber">Order of the row to be fetched.</param>
		/// <returns>Always 0.</returns>
		public virtual int Fill(VersionDataSet dataSet, int versionNumber)
		{
			// A key that is not stored becomes a VersionNotFoundException here, while
			// FillByVersionNumber only returns false.
			if(!FillByVersionNumber(dataSet, versionNumber))
			{
				throw new VersionNotFoundException(String.Format(System.Globalization.CultureInfo.InvariantCulture, resourceManager.GetString("inex"), resourceManagerTables.GetString("Version")));
			}
			return 0;
		}
		/// <summary>
		/// Retrieves the Version data from persistent storage.
		/// </summary>
		/// <param name="dataSet">VersionDataSet where the data will be loaded.</param>
		/// <returns>Always 0.</returns>
		public virtual int Fill(VersionDataSet dataSet)
		{
			// Once GetFillParameters has been called and a value set, Fill loads the single row
			// whose key is the first parameter's value, parsed from its string form; with no value
			// set the whole table is loaded.
			if(fillDataParameters != null && fillDataParameters[0].Value != null)
			{
				Fill(dataSet, int.Parse(fillDataParameters[0].Value.ToString()));
			}
			else if(!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "Fill", Vallevan.Caching.FillMethod.NoWhere, new string[0], new object[0]))
			{
				try
				{
					InitializeMembers();
					connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
					VersionSet = dataSet;
					// Start row 0 with maxRows -1 selects the unpaged query and loads every row.
					LoadChildVersion(0, -1);
					// Rows are accepted before caching so that later Update calls see them as
					// Unchanged rather than Added.
					dataSet.AcceptChanges();
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "Fill", Vallevan.Caching.FillMethod.NoWhere, new string[0], new object[0], Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}
		/// <summary>
		/// Retrieves one row of the <see cref="VersionDataSet"/>.
		/// </summary>
		/// <param name="dataSet"><see cref="VersionDataSet"/> Where the data will be passed.</param>
		/// <param name="versionNumber">Primary key belonging to the searched row.</param>  
		public virtual bool FillByVersionNumber(VersionDataSet dataSet, int versionNumber)
		{
			// A cache hit returns true without any query, so a cached result is reported as found.
			if(!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillByVersionNumber", Vallevan.Caching.FillMethod.PrimaryKey, new string[]{ "VersionNumber" }, new object[]{ versionNumber }))
			{
				InitializeMembers();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				VersionSet = dataSet;
				rowVersion = VersionSet.Version.NewVersionRow();
				rowVersion.VersionNumber = versionNumber;
				try
				{
					// Rows are accepted before caching so that later Update calls see them as
					// Unchanged rather than Added.
					LoadByVersionNumber(0, -1);
					dataSet.AcceptChanges();
					if(RcdFound8 != 0)
						EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillByVersionNumber", Vallevan.Caching.FillMethod.PrimaryKey, new string[]{ "VersionNumber" }, new object[]{ versionNumber }, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
				// RcdFound8 is set by the scan; 0 means the key matched no row.
				if(RcdFound8 == 0)
				{
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Retrieves all the Version rows into the given <see cref="DataSet"/>.
		/// </summary>
		///<param name="dataSet"><see cref="DataSet"/> Where the data will be passed.</param>
		///<returns>Always 0.</returns>
		public virtual int Fill(DataSet dataSet)
		{
			// A typed VersionDataSet is filled directly; any other DataSet receives a merge of a
			// temporary typed set.
			VersionSet = dataSet as VersionDataSet;
			if(VersionSet != null)
			{
				return Fill(VersionSet);
			}
			VersionSet = new VersionDataSet();
			this.Fill(VersionSet);
			dataSet.Merge(VersionSet);
			return 0;
		}

		/// <summary>
		/// Retrieves the rows of the <see cref="VersionDataSet"/> by page.
		/// </summary>
		/// <param name="dataSet"><see cref="VersionDataSet"/> Where the data will be passed.</param>
		/// <param name="startRow">Row where the page starts.</param>
		/// <param name="maxRows">Maximum quantity of rows to be retrieved.</param>
		/// <returns>Always 0.</returns>
		public virtual int FillPage(VersionDataSet dataSet, int startRow, int maxRows)
		{
			// The cache key includes startRow and maxRows, so each page is cached separately.
			if(!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPage", Vallevan.Caching.FillMethod.Paged, new string[0], new object[0], startRow, maxRows))
			{
				InitializeMembers();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				VersionSet = dataSet;
				try
				{
					LoadChildVersion(startRow, maxRows);
					dataSet.AcceptChanges();
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPage", Vallevan.Caching.FillMethod.Paged, new string[0], new object[0], startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

		/// <summary>
		/// Indicates the number of rows contained in the persistent storage.
		/// </summary>
		/// <returns>The number of rows belonging to the <see cref="VersionDataAdapter"/>.</returns>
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
		/// Non-Public method.
		/// </summary>
		/// <returns></returns>
		private int GetInternalRecordCount()
		{
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmVersionSelect1 = connDefault.GetCommand("SELECT COUNT(*) FROM Version ", false);
			VersionSelect1 = cmVersionSelect1.FetchData();
			// A NULL count is read as 0.
			recordCount = (VersionSelect1.IsDBNull(0) ? 0 : VersionSelect1.GetInt32(0));
			VersionSelect1.Close();
			return recordCount;
		}
		/// <summary>
		/// The VersionDataAdapter.Fill() method needs the parameters
		/// used for the selection of records. This method simplifies the
		/// creation of this DbParameters.
		/// </summary>
		/// <returns>Array of dynamically created parameters.</returns>
		public virtual IDataParameter[] GetFillParameters()
		{
			// The parameter array is created once and reused; once a value is set Fill(VersionDataSet)
			// loads by key instead of loading all rows.
			if(fillDataParameters == null)
			{
				DbProviderFactory df = DbProviderFactories.GetFactory("System.Data.OracleClient");
				DbParameter VersionNumberPrm = df.CreateParameter();
				VersionNumberPrm.ParameterName = "VersionNumber";
				VersionNumberPrm.DbType = DbType.Int32;
				fillDataParameters = new DbParameter[] { VersionNumberPrm} ;
			}
			return fillDataParameters;
		}
		/// <summary>
		/// Modifies the persisted data using the data contained in the VersionDataSet
		/// </summary>
		/// <param name="dataSet"><see cref="VersionDataSet"/> Containing modified rows.</param>
		/// <returns>Always 0.</returns>
		public virtual int Update(DataSet dataSet)
		{
			InitializeMembers();
			VersionSet = dataSet as VersionDataSet;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			if(VersionSet != null)
			{
				try
				{
					// All inserts and deletes in the data set run in one transaction; any failure
					// rolls back every row and rethrows.
					connDefault.BeginTransaction();
					foreach(VersionDataSet.VersionRow rowToRevert in VersionSet.Version)
					{
						rowVersion = rowToRevert;
						// Unchanged rows are skipped, so no locks or events are raised for them.
						if(Helpers.IsRowChanged(rowVersion))
						{
							ReadRowVersion();
							if(rowVersion.RowState == DataRowState.Added)
							{
								InsertVersion();
							}
							else
							{
								if(_Gxremove)
								{
									Delete();
								}
								else
								{
									UpdateVersion();
								}
							}
						}
					}
					// The cache is updated and changes are accepted only after Commit, so a failed
					// Commit leaves the pending changes in the data set.
					connDefault.Commit();
					EnterpriseLibrary.Instance.GetCache().Update(VersionSet, Configuration.Cache.PrettyOften);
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
				// Any data set that is not a VersionDataSet is rejected before a transaction is
				// opened; Cleanup does not run on this path.
				throw new System.ArgumentException(resourceManager.GetString("nulldset"));
			}
			return 0;
		}

		/// <summary>
		/// Non-public method
		/// </summary>
		private void LoadRowVersion()
		{
			AddRowVersion();
		}

		private void ReadRowVersion()
		{
			// The mode and the remove flag must be taken from RowState before a deleted row is
			// replaced by its clone.
			Gx_mode = Utils.Mode.FromRowState(rowVersion.RowState);
			_Gxremove = (rowVersion.RowState == DataRowState.Deleted);
			if(_Gxremove)
			{
				// A deleted row's current values cannot be read, so it is replaced with a copy
				// built from its original version to supply the key.
				rowVersion = (VersionDataSet.VersionRow)Utils.DataSetUtil.CloneOriginalDataRow(rowVersion);
			}
		}

		private void GetByPrimaryKey()
		{
			IDataReader r;
			ReadWriteCommand command = connDefault.GetCommand("SELECT VersionNumber FROM Version WHERE VersionNumber = :VersionNumber ", false);
			if(command.IDbCommand.Parameters.Count == 0)
			{
				command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("VersionNumber", DbType.Int32));
			}
			command.SetParameter(0, rowVersion["VersionNumber"]);
			r = command.FetchData();
			// RcdFound8 records whether the key exists: 1 when found, 0 when not.
			if(command.HasMoreRows)
			{
				RcdFound8 = 1;
				rowVersion["VersionNumber"] = dsDefault.Db.GetInt32(r, 0);
				sMode8 = Gx_mode;
				Gx_mode = StatementType.Select;
				Gx_mode = sMode8;
			}
			else
			{
				RcdFound8 = 0;
			}
			r.Close();
		}

		/// <summary>
		/// For update and delete, locks the stored row with NOWAIT: a row locked by another session
		/// raises VersionDataLockedException, and a row that no longer exists raises
		/// VersionDataChangedException. Inserts skip the check.
		/// </summary>
		private void CheckOptimisticConcurrencyVersion()
		{
			if(Gx_mode != StatementType.Insert)
			{
				// The lock lasts until the surrounding transaction commits or rolls back.
				ReadWriteCommand command = connDefault.GetCommand("SELECT VersionNumber FROM Version WHERE VersionNumber = :VersionNumber  FOR UPDATE OF VersionNumber NOWAIT", false);
				if(command.IDbCommand.Parameters.Count == 0)
				{
					command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("VersionNumber", DbType.Int32));
				}
				command.SetParameter(0, rowVersion["VersionNumber"]);
				IDataReader r = command.FetchData();
				if(command.Locked)
				{
					r.Close();
					throw new VersionDataLockedException(String.Format(System.Globalization.CultureInfo.InvariantCulture, resourceManager.GetString("lock"), resourceManagerTables.GetString("Version")));
				}
				if(!command.HasMoreRows)
				{
					r.Close();
					throw new VersionDataChangedException(String.Format(System.Globalization.CultureInfo.InvariantCulture, resourceManager.GetString("waschg"), resourceManagerTables.GetString("Version")));
				}
				r.Close();
			}
		}

		private void InsertVersion()
		{
			CheckOptimisticConcurrencyVersion();
			AfterConfirmVersion();
			{
				ReadWriteCommand command = connDefault.GetCommand("INSERT INTO Version (VersionNumber) VALUES (:VersionNumber)", false);
				if(command.IDbCommand.Parameters.Count == 0)
				{
					command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("VersionNumber", DbType.Int32));
				}
				// With the duplicate flag set, a duplicate key is reported through DupKey instead
				// of a provider exception, and is then raised as VersionDuplicateKeyException.
				command.ErrorMask |= ErrorMask.Duplicates;
				command.SetParameter(0, rowVersion["VersionNumber"]);
				command.ExecuteStmt();
				if(command.DupKey)
				{
					throw new VersionDuplicateKeyException(resourceManager.GetString("noupdate"));
				}
			}
			OnVersionUpdated(new VersionEventArgs(rowVersion, StatementType.Insert));
			EndLevelVersion();
		}

		/// <summary>
		/// The table has only the key column, so an update writes nothing; it still locks the row
		/// and raises both events.
		/// </summary>
		private void UpdateVersion()
		{
			CheckOptimisticConcurrencyVersion();
			AfterConfirmVersion();
			OnVersionUpdated(new VersionEventArgs(rowVersion, StatementType.Update));
			EndLevelVersion();
		}

		private void Delete()
		{
			// Set before the concurrency check so the delete always takes the row lock.
			Gx_mode = StatementType.Delete;
			CheckOptimisticConcurrencyVersion();
			AfterConfirmVersion();
			{
				ReadWriteCommand command = connDefault.GetCommand("DELETE FROM Version " + " WHERE VersionNumber = :VersionNumber", false);
				if(command.IDbCommand.Parameters.Count == 0)
				{
					command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("VersionNumber", DbType.Int32));
				}
				// StrictDelete is requested for the delete statement; its handling lies in
				// ReadWriteCommand.
				command.ErrorMask |= ErrorMask.StrictDelete;
				command.SetParameter(0, rowVersion["VersionNumber"]);
				command.ExecuteStmt();
			}
			OnVersionUpdated(new VersionEventArgs(rowVersion, StatementType.Delete));
			// Marks the row used for the delete as deleted.
			rowVersion.Delete();
			sMode8 = Gx_mode;
			Gx_mode = StatementType.Delete;
			EndLevelVersion();
			Gx_mode = sMode8;
		}
		/// <summary>
		/// Non-Public member.
		/// </summary>
		private void EndLevelVersion()
		{
			IsModified = 0;
		}

		private void ScanByVersionNumber(int startRow, int maxRows)
		{
			m_WhereString = " WHERE TM1.VersionNumber = :VersionNumber";
			// A negative maxRows means no limit. Otherwise Oracle ROWNUM paging applies: for
			// example startRow 20 and maxRows 10 keep rownum up to 30 and then rnum above 20,
			// which gives rows 21 to 30 in key order.
			if(maxRows >= 0)
			{
				// Page zero needs no rnum column, so the simpler single-level ROWNUM filter is
				// used.
				if(startRow == 0)
				{
					scmdbuf = "SELECT * FROM ( SELECT " + m_SelectString8 + " FROM Version TM1" + m_WhereString + " ORDER BY TM1.VersionNumber) WHERE rownum <= " + (startRow + maxRows).ToString();
				}
				else
				{
					scmdbuf = "SELECT * FROM ( SELECT a.*, rownum rnum FROM ( SELECT " + m_SelectString8 + " FROM Version TM1" + m_WhereString + " ORDER BY TM1.VersionNumber) a WHERE rownum <= " + (startRow + maxRows).ToString() + " ) WHERE rnum > " + startRow.ToString();
				}
			}
			else
			{
				scmdbuf = "SELECT " + m_SelectString8 + " FROM Version TM1" + m_WhereString + " ORDER BY TM1.VersionNumber ";
			}
			cmVersionSelect4 = connDefault.GetCommand(scmdbuf, false);
			if(cmVersionSelect4.IDbCommand.Parameters.Count == 0)
			{
				cmVersionSelect4.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("VersionNumber", DbType.Int32));
			}
			cmVersionSelect4.SetParameter(0, rowVersion["VersionNumber"]);
			VersionSelect4 = cmVersionSelect4.FetchData();
			// Reset so that ScanLoadVersion alone decides whether a first row was read.
			RcdFound8 = 0;

			ScanLoadVersion();
			LoadDataVersion(maxRows);
		}

		/// <summary>
		/// Same paging as ScanByVersionNumber without the key filter; no parameter is bound.
		/// </summary>
		private void ScanStartVersion(int startRow, int maxRows)
		{
			m_WhereString = "";
			if(maxRows >= 0)
			{
				if(startRow == 0)
				{
					scmdbuf = "SELECT * FROM ( SELECT " + m_SelectString8 + " FROM Version TM1" + m_WhereString + " ORDER BY TM1.VersionNumber) WHERE rownum <= " + (startRow + maxRows).ToString();
				}
				else
				{
					scmdbuf = "SELECT * FROM ( SELECT a.*, rownum rnum FROM ( SELECT " + m_SelectString8 + " FROM Version TM1" + m_WhereString + " ORDER BY TM1.VersionNumber) a WHERE rownum <= " + (startRow + maxRows).ToString() + " ) WHERE rnum > " + startRow.ToString();
				}
			}
			else
			{
				scmdbuf = "SELECT " + m_SelectString8 + " FROM Version TM1" + m_WhereString + " ORDER BY TM1.VersionNumber ";
			}
			cmVersionSelect4 = connDefault.GetCommand(scmdbuf, false);
			VersionSelect4 = cmVersionSelect4.FetchData();
			RcdFound8 = 0;
			ScanLoadVersion();
			LoadDataVersion(maxRows);
		}

		private void ScanNextVersion()
		{
			// Advances the shared reader; HasMoreRows drives ScanLoadVersion.
			cmVersionSelect4.HasMoreRows = VersionSelect4.Read();
			RcdFound8 = 0;
			ScanLoadVersion();
		}
		/// <summary>
		/// Non-Public member.
		/// </summary>
		private void ScanLoadVersion()
		{
			Gx_mode = StatementType.Select;
			// The column value is written into rowVersion, the row that LoadRowVersion adds next.
			if(cmVersionSelect4.HasMoreRows)
			{
				RcdFound8 = 1;
				rowVersion["VersionNumber"] = dsDefault.Db.GetInt32(VersionSelect4, 0);
			}
		}

		private void ScanEndVersion()
		{
			VersionSelect4.Close();
		}

		private void AfterConfirmVersion()
		{
			OnVersionUpdating(new VersionEventArgs(rowVersion, Gx_mode));
		}

		private void CreateNewRowVersion()
		{
			rowVersion = VersionSet.Version.NewVersionRow();
		}

		private void LoadChildVersion(int startRow, int maxRows)
		{
			CreateNewRowVersion();
			// Constraint checking is saved here because BeginLoadData suspends it, and it is
			// restored after EndLoadData.
			bool auxConstraint = VersionSet.EnforceConstraints;
			VersionSet.Version.BeginLoadData();
			ScanStartVersion(startRow, maxRows);
			VersionSet.Version.EndLoadData();
			VersionSet.EnforceConstraints = auxConstraint;
		}

		private void LoadDataVersion(int maxRows)
		{
			int counterRecords = 0;
			if(RcdFound8 != 0)
			{
				ScanLoadVersion();
				// maxRows -1 never equals the counter, so the loop ends only when rows run out;
				// zero rows also ends it at once.
				while ( RcdFound8 != 0 && counterRecords != maxRows )
				{
					counterRecords ++;
					LoadRowVersion();
					// Each loaded row is added to the table, so a new detached row is needed for
					// the next record.
					CreateNewRowVersion();
					ScanNextVersion();
				}
			}
			if(counterRecords > 0)
			{
				RcdFound8 = 1;
			}
			ScanEndVersion();
			// Leaves rowVersion pointing at the last loaded row instead of the unused new row.
			if(VersionSet.Version.Count > 0)
			{
				rowVersion = VersionSet.Version[VersionSet.Version.Count - 1];
			}
		}

		/// <summary>
		/// Non-Public member that executes the ScanByVersionNumber() method and loads the VersionDataSet.
		/// </summary>
		/// <param name="startRow">Row in which the page will start.</param>
		/// <param name="maxRows">Maximum number of rows to be added.</param>
		private void LoadByVersionNumber(int startRow, int maxRows)
		{
			// The key lookup writes into rowVersion, which the caller has already given the
			// requested key.
			bool auxConstraint = VersionSet.EnforceConstraints;
			VersionSet.Version.BeginLoadData();
			ScanByVersionNumber(startRow, maxRows);
			VersionSet.Version.EndLoadData();
			VersionSet.EnforceConstraints = auxConstraint;
			if(VersionSet.Version.Count > 0)
			{
				rowVersion = VersionSet.Version[VersionSet.Version.Count - 1];
			}
		}

		/// <summary>
		/// Non-Public member.
		/// </summary>
		private void AddRowVersion()
		{
			VersionSet.Version.AddVersionRow(rowVersion);
		}
		/// <summary>
		/// This event is fired after an Insert, Update o Delete operation is made on a Version.
		/// </summary>
		public event VersionUpdateEventHandler VersionUpdated;

		private void OnVersionUpdated(VersionEventArgs e)
		{
			if(VersionUpdated != null)
			{
				VersionUpdated(this, e);
			}
		}
		/// <summary>
		/// This event is fired just before an Insert, Update o Delete operation is made on a Version.
		/// </summary>
		public event VersionUpdateEventHandler VersionUpdating;

		private void OnVersionUpdating(VersionEventArgs e)
		{
			if(VersionUpdating != null)
			{
				VersionUpdating(this, e);
			}
		}

		/// <summary>
		/// This delegate is required for the <c>VersionUpdated</c> and <c>VersionUpdating</c> events.
		/// </summary>
		public delegate void VersionUpdateEventHandler (Object sender, VersionEventArgs e);

		protected void Cleanup()
		{
			// The data store is disposed after each operation, so every call builds a new one in
			// InitializeMembers.
			dsDefault.Dispose();
		}
		/// <summary>
		/// Event arguments for the VersionDataAdapter event.
		/// </summary>
		public class VersionEventArgs : EventArgs
		{
			private StatementType m_statementType;
			private VersionDataSet.VersionRow m_dataRow;

			/// <summary>
			/// Constructor for the event arguments.
			/// </summary>
			/// <param name="row">Row that is about to be updated.</param>
			/// <param name="statementType">Statement that cause the event, be it insert, delete or update.</param>
			public VersionEventArgs(VersionDataSet.VersionRow row, StatementType statementType)
			{
				m_dataRow = row;
				m_statementType = statementType;
			}
			/// <summary>
			/// Returns the statement which caused the event, be it Insert, Update or Delete.
			/// </summary>
			public StatementType StatementType
			{
				get
				{
					return m_statementType;
				}
			}
			/// <summary>
			/// Gets or sets the row which is about to be updated on the persistent storage.
			/// </summary>
			public VersionDataSet.VersionRow Row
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
		/// Exception thrown when a Version is not found on the persistent storage.
		/// </summary>
		[Serializable]
		public class VersionNotFoundException : DataNotFoundException
		{
			public VersionNotFoundException() : base() {}
			public VersionNotFoundException(String message) : base(message) {}
			public VersionNotFoundException(String message, System.Exception inner) : base(message, inner) {}
			protected VersionNotFoundException(SerializationInfo info, StreamingContext context ) : base (info, context) {}
		}

		[Serializable]
		public class VersionDataLockedException : DataLockedException
		{
			public VersionDataLockedException() : base() {}
			public VersionDataLockedException(String message) : base(message) {}
			public VersionDataLockedException(String message, System.Exception inner) : base(message, inner) {}
			protected VersionDataLockedException(SerializationInfo info, StreamingContext context ) : base (info, context) {}
		}

		[Serializable]
		public class VersionDataChangedException : DataChangedException
		{
			public VersionDataChangedException() : base() {}
			public VersionDataChangedException(String message) : base(message) {}
			public VersionDataChangedException(String message, System.Exception inner) : base(message, inner) {}
			protected VersionDataChangedException(SerializationInfo info, StreamingContext context ) : base (info, context) {}
		}

		[Serializable]
		public class VersionDuplicateKeyException : DuplicateKeyException
		{
			public VersionDuplicateKeyException() : base() {}
			public VersionDuplicateKeyException(String message) : base(message) {}
			public VersionDuplicateKeyException(String message, System.Exception inner) : base(message, inner) {}
			protected VersionDuplicateKeyException(SerializationInfo info, StreamingContext context ) : base (info, context) {}
		}
		/// <summary>
		/// Non-public method
		/// </summary>
		private void Initialize()
		{
			this.resourceManager = Utils.ResourceManager.Instance;
			this.resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", System.Reflection.Assembly.GetExecutingAssembly());

			RcdFound8 = 0;
			scmdbuf = "";
			recordCount = 0;
			_Gxremove = false;
			IsModified = 0;
			m_WhereString = "";


			// An explicitly set transaction wins; otherwise the one stored in the thread's named
			// slot is used, which may also be null.
			if(this.Transaction == null || this.Transaction == m_SlotTransaction)
			{
				this.Transaction = m_SlotTransaction = (IDbTransaction)System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(Vallevan.Data.VallevanTransaction.TransactionSlotName));
			}

		}
	}
}
