/*
 * Reads and writes the single-column Version table through OLE DB, filling a typed VersionDataSet
 * and writing its pending changes back. Each fill, count or update that reaches the database
 * builds a fresh DataStore and connection, points the shared VersionSet and rowVersion fields at
 * the caller's data, runs a forward-only scan or per-row statements, and disposes the store in a
 * finally block. Fills check an application cache first and store what they load. Updates run in
 * one transaction, raise Updating and then Updated for each changed row, and roll back on any
 * exception. A second class hands out a live IDataReader over the same table and releases it on
 * Dispose.
 */
using System;
using System.Data;
using System.Reflection;
using System.Resources;
using System.Data.Common;
using System.Data.OleDb;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Globalization;

using Vallevan.Data;
using Vallevan.Caching;
using Vallevan.Utils;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries
{
	/// <summary>
	/// The instance keeps per-call state in fields (current row, scan command, found flag), so one
	/// instance must not run two operations at once.
	/// </summary>
	public class VersionDataAdapter : System.Data.IDataAdapter, Vallevan.EnterpriseLibrary.Security.Database.DataSets.IVersionDataAdapter
	{
		/// <summary>
		/// The data set being filled or saved. Fill and Update point it at the caller's object, so
		/// loaded rows land directly in the caller's tables.
		/// </summary>
		private Vallevan.EnterpriseLibrary.Security.Database.DataSets.VersionDataSet VersionSet;
		/// <summary>
		/// Transaction the caller sets explicitly. When it is left null, Initialize takes the one
		/// stored in the thread's named data slot.
		/// </summary>
		private System.Data.IDbTransaction daCurrentTransaction;
		/// <summary>
		/// Remembers which transaction came from the thread slot, so Initialize can tell it apart
		/// from one the caller set.
		/// </summary>
		private System.Data.IDbTransaction m_SlotTransaction;
		private Vallevan.EnterpriseLibrary.Security.Database.DataSets.VersionDataSet.VersionRow rowVersion;
		/// <summary>
		/// Created lazily by GetFillParameters. The same array is kept, so a value set on its first
		/// entry steers the parameterless typed Fill.
		/// </summary>
		private System.Data.Common.DbParameter[] fillDataParameters;

		public delegate void VersionUpdateEventHandler(object sender, VersionEventArgs e);
		private VersionUpdateEventHandler VersionUpdatedEvent;
		private VersionUpdateEventHandler VersionUpdatingEvent;

		/// <summary>
		/// 1 while the scan is positioned on a row, 0 when no row is left. FillByVersionNumber
		/// reads it after loading to decide whether the key was found.
		/// </summary>
		private short RcdFound8;
		private short IsModified;
		private int recordCount;
		private string scmdbuf;
		private string m_WhereString;
		private bool _Gxremove;

		/// <summary>
		/// Column list shared by both scan queries; the table has only this key column.
		/// </summary>
		private readonly string m_SelectString8 = "TM1.VersionNumber";

		/// <summary>
		/// Rebuilt by InitializeMembers on each operation and disposed by Cleanup, so no connection
		/// outlives a call.
		/// </summary>
		private DataStore dsDefault;
		private System.Resources.ResourceManager resourceManager;
		private System.Resources.ResourceManager resourceManagerTables;
		private ReadWriteConnection connDefault;
		private ReadWriteCommand cmVersionSelect1;
		private IDataReader VersionSelect1;
		private ReadWriteCommand cmVersionSelect4;
		private IDataReader VersionSelect4;
		private StatementType Gx_mode;
		private StatementType sMode8;

		/// <summary>Event class for Version data.</summary>
		public class VersionEventArgs : System.EventArgs
		{
			private StatementType  m_statementType;
			private Vallevan.EnterpriseLibrary.Security.Database.DataSets.VersionDataSet.VersionRow m_dataRow;

			/// <summary>
			/// Constructor for row event.
			/// </summary>
			/// <returns>The instance.</returns>
			public VersionEventArgs( Vallevan.EnterpriseLibrary.Security.Database.DataSets.VersionDataSet.VersionRow row, StatementType statementType)
			{
				m_dataRow = row;
				m_statementType = statementType;
			}

			/// <summary>Returns statement type.</summary>
			/// <value>Type of statement that updated the table.</value>
			/// <returns>Type of statement that updated the table.</returns>
			public StatementType StatementType
			{
				get
				{
					return m_statementType;
				}
			}

			/// <summary>Returns instance of DataRow.</summary>
			/// <value>The Row property returns the DataRow of the event.</value>
			/// <returns>The Row property returns the DataRow of the event.</returns>
			public Vallevan.EnterpriseLibrary.Security.Database.DataSets.VersionDataSet.VersionRow Row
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

		public VersionDataAdapter()
		{
		}

		/// <summary>
		/// Resets counters and flags, reloads resources and the slot transaction, then creates a
		/// new DataStore from the configured connection string. Callers then obtain connDefault
		/// from it.
		/// </summary>
		private void InitializeMembers()
		{
			VersionSet = new Vallevan.EnterpriseLibrary.Security.Database.DataSets.VersionDataSet();
			Initialize();
			dsDefault = new DataStore(new Vallevan.Data.ISeriesOleDbHandler(), "System.Data.OleDb", Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries.Configuration.ConnectionString, Vallevan.Data.VallevanTransaction.TransactionSlotName);
		}

		#region IDataAdapter Members

		/// <summary>Gets/Sets an IDbTransaction to started with.</summary>
		/// <value>Transaction for the adapter.</value>
		/// <returns>Returns the transaction associated to the adapter.</returns>
		public System.Data.IDbTransaction Transaction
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
		/// Fixed at Passthrough, and the setter discards its value.
		/// </summary>
		public System.Data.MissingMappingAction MissingMappingAction
		{
			get
			{
				return MissingMappingAction.Passthrough;
			}
			set
			{			
			}
		}

		public System.Data.MissingSchemaAction MissingSchemaAction
		{
			get
			{
				return MissingSchemaAction.Ignore;
			}
			set
			{			
			}
		}

		/// <SUMMARY>Returns a generic ITableMappingCollection object.</SUMMARY>
		/// <VALUE>Instance of generic collection object.</VALUE>
		/// <RETURNS>Returns generic empty table mappings collection.</RETURNS>
		public System.Data.ITableMappingCollection TableMappings
		{
			// Returns a new, empty collection on every get, and the adapter never reads mappings.
			get
			{
				ITableMappingCollection newColl=new DataTableMappingCollection();
				return newColl;
			}			
		}

		/// <SUMMARY>
		/// Get the table schema into the passed DataSet.
		/// </SUMMARY>
		/// <PARAM name="dataSet">DataSet to receive the table schema.</PARAM>
		/// <PARAM name="schemaType">Specifies how to insert schema.</PARAM>
		/// <RETURNS>An array of DataTable objects.</RETURNS>
		public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
		{
			// Copies the tables the data set already holds into an array. The database is not
			// queried and schemaType plays no part.
			DataTable[] aDtable=new DataTable[dataSet.Tables.Count];
			dataSet.Tables.CopyTo(aDtable, 0);
			return aDtable;
		}

		public virtual int Fill(Vallevan.EnterpriseLibrary.Security.Database.DataSets.VersionDataSet dataSet, System.Data.IDataRecord dataRecord)
		{
			// The unboxing cast needs the VersionNumber field to hold a boxed int; DBNull or
			// another numeric type throws InvalidCastException.
			return Fill(dataSet, (int) dataRecord["VersionNumber"]);
		}

		public virtual int Fill(Vallevan.EnterpriseLibrary.Security.Database.DataSets.VersionDataSet dataSet, System.Data.DataRow dataRecord)
		{
			return Fill(dataSet, (int) dataRecord["VersionNumber"]);
		}

		/// <SUMMARY>
		/// Fills a Version row on the passed DataSet.
		/// </SUMMARY>
		/// <PARAM name="dataSet">DataSet to receive the row.</PARAM>
		/// <PARAM name="versionNumber">Parameter VersionNumber of table Version for fill</PARAM>
		/// <REMARKS>Throws DataNotFoundException if row not found.</REMARKS>
		public virtual int Fill(Vallevan.EnterpriseLibrary.Security.Database.DataSets.VersionDataSet dataSet, int versionNumber)
		{
			// FillByVersionNumber returns false only when the database was queried and no row
			// matched. A cache hit always counts as found.
			if (!FillByVersionNumber(dataSet, versionNumber))
			{
				throw new VersionNotFoundException(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("inex"), resourceManagerTables.GetString("Version")));
			}
			return 0;
		}

		/// <SUMMARY>
		/// Fills all Version rows on the passed DataSet.
		/// </SUMMARY>
		/// <PARAM name="dataSet">DataSet to receive the rows.</PARAM>
		public virtual int Fill(Vallevan.EnterpriseLibrary.Security.Database.DataSets.VersionDataSet dataSet)
		{
			// The check reads only the first parameter, the one GetFillParameters creates. Its
			// value is passed through ToString and int.Parse, so a non-numeric value throws
			// FormatException.
			if (fillDataParameters != null && fillDataParameters[0].Value != null)
			{
				// Once GetFillParameters has been called and a value set, this overload fills by
				// the key held in the first parameter. With no value set the whole table is
				// loaded.
				Fill(dataSet, int.Parse(fillDataParameters[0].Value.ToString()));
			}
			else
			{
				// On a cache hit the data set is filled from the cache and no connection is
				// opened.
				if (!EnterpriseLibrary.Instance.GetCache().Retrieve( dataSet, "Fill", FillMethod.Normal, new string[ 0 ], new object[ 0 ] ))
				{
					try
					{
						InitializeMembers();
						// The connection joins daCurrentTransaction when one is set, so a fill
						// inside an open unit of work sees its uncommitted rows.
						connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
						VersionSet = dataSet;
                    
						// A startRow of 0 with maxRows -1 loads every row, because the row counter
						// in LoadDataVersion never equals -1.
						LoadChildVersion(0, -1);
						// AcceptChanges marks the loaded rows Unchanged, so a later Update does
						// not try to insert them again.
						dataSet.AcceptChanges();
						EnterpriseLibrary.Instance.GetCache().Add( dataSet, "Fill", FillMethod.Normal, new string[ 0 ], new object[ 0 ], Configuration.Cache.PrettyOften );
					}
					finally
					{
						Cleanup();
					}
				
				}
			}
			return 0;
		}

		/// <SUMMARY>
		/// Fills a Version row on the passed DataSet.
		/// </SUMMARY>
		/// <PARAM name="dataSet">DataSet to receive the row.</PARAM>
		/// <PARAM name="versionNumber">Parameter VersionNumber of table Version for fill</PARAM>
		/// <REMARKS>Returns false if no rows are found.</REMARKS>
		public virtual bool FillByVersionNumber(Vallevan.EnterpriseLibrary.Security.Database.DataSets.VersionDataSet dataSet, int versionNumber)
		{
			// On a cache hit, the method returns true even though no query ran. Only loads that
			// found the key are cached.
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillByVersionNumber", FillMethod.Filtered, new string[] { "VersionNumber" }, new object[] { versionNumber } ) )
			{
				InitializeMembers();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				VersionSet = dataSet;
				// A detached row carries the key into ScanByVersionNumber's parameter. If a match
				// is found, the same row is filled and added to the table.
				rowVersion =  VersionSet.Version.NewVersionRow();
				rowVersion.VersionNumber = versionNumber;
				try
				{
					LoadByVersionNumber(0, -1);
					dataSet.AcceptChanges();
					if (RcdFound8 != 0)
						EnterpriseLibrary.Instance.GetCache().Add( dataSet, "FillByVersionNumber", FillMethod.Filtered, new string[] { "VersionNumber" }, new object[] { versionNumber }, Configuration.Cache.PrettyOften );
				}
				finally
				{
					Cleanup();
				}
				// Ends a miss here, after Cleanup has run, so the connection is released before
				// the caller sees false.
				if (RcdFound8 == 0) return false;
			}
			return true;
		}

		/// <summary>
		/// Fills an object derived from DataSet.
		/// </summary>
		/// <param name="dataSet">DataSet to receive the row.</param>
		public virtual int Fill(System.Data.DataSet dataSet)
		{	
			// A typed data set is filled in place. Any other DataSet gets a temporary typed one
			// whose tables are then merged into it.
			VersionSet = dataSet as Vallevan.EnterpriseLibrary.Security.Database.DataSets.VersionDataSet;
			if (VersionSet != null)
			{
				return Fill(VersionSet);
			}
			VersionSet = new Vallevan.EnterpriseLibrary.Security.Database.DataSets.VersionDataSet();
			Fill(VersionSet);
			dataSet.Merge(VersionSet);

			return 0;
		}

		public virtual int FillPage(Vallevan.EnterpriseLibrary.Security.Database.DataSets.VersionDataSet dataSet, int startRow, int maxRows)
		{
			// The cache key includes startRow and maxRows, so each page is cached separately. For
			// example, (20, 10) and (30, 10) are two entries.
			if ( !EnterpriseLibrary.Instance.GetCache().Retrieve( dataSet, "FillPage", FillMethod.PageNumbered, new string[ 0 ], new object[ 0 ], startRow, maxRows ) )
			{
				InitializeMembers();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				VersionSet = dataSet;
				try
				{
					LoadChildVersion(startRow, maxRows);
					dataSet.AcceptChanges();
					EnterpriseLibrary.Instance.GetCache().Add( dataSet, "FillPage", FillMethod.PageNumbered, new string[] {}, new object [] {}, startRow, maxRows, Configuration.Cache.PrettyOften );
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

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
			// Runs without the cache and without parameters. The count always reflects the
			// database at the time of the call.
			cmVersionSelect1 = connDefault.GetNewCommand("SELECT COUNT(*) FROM Version " + " FOR FETCH ONLY", false);
			VersionSelect1 = cmVersionSelect1.FetchData();
			// A NULL count is mapped to 0. The code relies on FetchData leaving the reader on its
			// first row, as it reads column 0 right away.
			recordCount = VersionSelect1.IsDBNull(0) ? 0 : VersionSelect1.GetInt32(0);
			VersionSelect1.Close();
			return recordCount;
		}

		/// <summary>
		/// Returns the fill parameters associated with the adapter.
		/// </summary>
		public virtual IDataParameter[] GetFillParameters()
		{
			// Only the first call creates the parameter. It is an Int32 named VersionNumber with
			// no value, which Fill(VersionDataSet) treats as "load everything".
			if (fillDataParameters == null)
			{			
				DbParameter workParm = DbProviderFactories.GetFactory( "System.Data.OleDb" ).CreateParameter();
				workParm.ParameterName = "VersionNumber";
				workParm.DbType = System.Data.DbType.Int32;

				fillDataParameters = new DbParameter[] { workParm };
			}
			return fillDataParameters;
		}

		public virtual int Update(System.Data.DataSet dataSet)
		{
			InitializeMembers();
			VersionSet = dataSet as Vallevan.EnterpriseLibrary.Security.Database.DataSets.VersionDataSet;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			if (VersionSet != null)
			{
				try
				{
					// Every row's statement runs in this one transaction, so either all changes in
					// the data set reach the table or none do.
					connDefault.BeginTransaction();
                    
					foreach(Vallevan.EnterpriseLibrary.Security.Database.DataSets.VersionDataSet.VersionRow row in VersionSet.Version.Rows)
					{
						rowVersion=row;
						// Unchanged rows are skipped. Each changed row goes through ReadRowVersion
						// before its statement, which sets Gx_mode and the delete flag.
						if (Helpers.IsRowChanged(rowVersion))
						{
							ReadRowVersion();
							if (rowVersion.RowState == DataRowState.Added)
							{
								InsertVersion();
							}
							else
							{
								// A row that is neither Added nor Deleted is treated as Modified.
								if (_Gxremove)
								{
									Delete();									
								}
								else
								{
									// Issues no UPDATE, since the only column is the key. It locks
									// and re-reads the row and raises both events.
									UpdateVersion();
								}
							}							
						}
					}
					
					// The cache is refreshed and changes accepted only after commit, so a failed
					// commit leaves the pending changes in the data set and the cache untouched.
					connDefault.Commit();				
					EnterpriseLibrary.Instance.GetCache().Update( this.VersionSet, Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries.Configuration.Cache.PrettyOften );
					dataSet.AcceptChanges();
				}
				catch(Exception)
				{
					// Any failure, including a lock or concurrency exception from a single row,
					// rolls back every row already written in this call, then rethrows.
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
				// Raised for a null argument or a DataSet that is not a VersionDataSet.
				throw new ArgumentException(resourceManager.GetString("nulldset"));
			}
			return 0;
		}

		private void LoadRowVersion()
		{
			AddRowVersion();
		}

		private void ReadRowVersion()
		{
			// The statement type comes from the row state, so the Updating event and the
			// concurrency check can tell inserts from changes and deletes.
			Gx_mode = Vallevan.Utils.Mode.FromRowState(rowVersion.RowState);
			_Gxremove = (rowVersion.RowState == DataRowState.Deleted);
			if (_Gxremove)
			{
				// A deleted row's current values cannot be read in ADO.NET. Its original version
				// is copied into a new row so the key can still be bound to the DELETE.
				rowVersion = (Vallevan.EnterpriseLibrary.Security.Database.DataSets.VersionDataSet.VersionRow) Vallevan.Utils.DataSetUtil.CloneOriginalDataRow(rowVersion);
			}
		}

		/// <summary>
		/// Looks up the current key and, if found, copies the stored value back into rowVersion. It
		/// sets RcdFound8 to 1 or 0.
		/// </summary>
		private void GetByPrimaryKey()
		{
			IDataReader reader;
			ReadWriteCommand stmt = connDefault.GetNewCommand("SELECT VersionNumber FROM Version WHERE VersionNumber = ? " + " FOR FETCH ONLY", false);
			if (stmt.IDbCommand.Parameters.Count == 0)
			{
				stmt.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("VersionNumber", System.Data.DbType.Int32));
			}
			stmt.SetParameter(0, rowVersion["VersionNumber"]);
			reader = stmt.FetchData();
			if (stmt.HasMoreRows)
			{
				RcdFound8 = 1;
				rowVersion["VersionNumber"] = dsDefault.Db.GetInt32(reader, 0);
				sMode8 = Gx_mode;
				Gx_mode = StatementType.Select;
				Gx_mode = sMode8;
			}
			else
			{
				RcdFound8 = 0;
			}
			reader.Close();
		}

		private void CheckOptimisticConcurrencyVersion()
		{
			// Inserts skip the check, because there is no stored row to lock yet.
			if (Gx_mode != StatementType.Insert)
			{
				IDataReader reader;
				// FOR UPDATE takes a row lock inside the update transaction, so the row cannot
				// change or vanish before this call commits.
				ReadWriteCommand stmt = connDefault.GetNewCommand("SELECT VersionNumber FROM Version WHERE VersionNumber = ? " + " FOR UPDATE ", false);
				if (stmt.IDbCommand.Parameters.Count == 0)
				{
					stmt.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("VersionNumber", System.Data.DbType.Int32));
				}
				stmt.SetParameter(0, rowVersion["VersionNumber"]);
				reader = stmt.FetchData();
				// A lock held by another unit of work is reported before the missing-row case, and
				// the reader is closed before each throw.
				if (stmt.Locked)
				{
					reader.Close();
					throw new VersionDataLockedException(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("lock"), resourceManagerTables.GetString("Version")));
				}
				// No row means the key was deleted after this data set read it. With only a key
				// column, "changed" can only mean gone.
				if (!stmt.HasMoreRows)
				{
					reader.Close();
					throw new VersionDataChangedException(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("waschg"), resourceManagerTables.GetString("Version")));
				}
				reader.Close();
			}
		}
		private void InsertVersion()
		{
			// Gx_mode is Insert here, from ReadRowVersion, so this call returns without querying.
			CheckOptimisticConcurrencyVersion();
			AfterConfirmVersion();
			ReadWriteCommand stmt = connDefault.GetNewCommand("INSERT INTO Version (VersionNumber) VALUES (?)", false);
			if (stmt.IDbCommand.Parameters.Count == 0)
			{
				stmt.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("VersionNumber", System.Data.DbType.Int32));
			}
			// The mask makes the command report a duplicate key through DupKey instead of failing
			// the statement. The check below turns that into VersionDuplicateKeyException.
			stmt.ErrorMask |= ErrorMask.DuplicateKey;
			stmt.SetParameter(0, rowVersion["VersionNumber"]);
			stmt.ExecuteStmt();
			if (stmt.DupKey)
			{
				throw new VersionDuplicateKeyException(resourceManager.GetString("noupdate"));
			}
			OnVersionUpdated(new VersionEventArgs(rowVersion, StatementType.Insert));
			EndLevelVersion();
		}

		private void UpdateVersion()
		{
			CheckOptimisticConcurrencyVersion();
			AfterConfirmVersion();
			OnVersionUpdated(new VersionEventArgs(rowVersion, StatementType.Update));
			EndLevelVersion();
		}

		private void Delete()
		{
			// Setting Delete before the check makes the concurrency query run and the Updating
			// event report Delete.
			Gx_mode = StatementType.Delete;
			CheckOptimisticConcurrencyVersion();
			AfterConfirmVersion();
			ReadWriteCommand stmt = connDefault.GetNewCommand("DELETE FROM Version " + " WHERE VersionNumber = ?", false);
			if (stmt.IDbCommand.Parameters.Count == 0)
			{
				stmt.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("VersionNumber", System.Data.DbType.Int32));
			}
			// The NotFound mask lets a DELETE that touches no row pass without an error. The FOR
			// UPDATE check above has already confirmed the row exists.
			stmt.ErrorMask |= ErrorMask.NotFound;
			stmt.SetParameter(0, rowVersion["VersionNumber"]);
			stmt.ExecuteStmt();
			// Updated fires after the statement but before the cloned row is marked deleted, so
			// handlers still see its values.
			OnVersionUpdated(new VersionEventArgs(rowVersion, StatementType.Delete));
			rowVersion.Delete();
			sMode8 = Gx_mode;
			Gx_mode = StatementType.Delete;
			EndLevelVersion();
			Gx_mode = sMode8;
		}

		private void EndLevelVersion()
		{
			IsModified = 0;
		}

		private void ScanByVersionNumber(int startRow, int maxRows)
		{
			// The key filter is bound from rowVersion, which FillByVersionNumber seeds before the
			// scan starts.
			m_WhereString = " WHERE TM1.VersionNumber = ?";
			string stmt = "SELECT " + m_SelectString8 + "  FROM Version TM1" + m_WhereString + "  ORDER BY TM1.VersionNumber " + " FOR FETCH ONLY";
			cmVersionSelect4 = connDefault.GetNewCommand(stmt, false);
			if (cmVersionSelect4.IDbCommand.Parameters.Count == 0)
			{
				cmVersionSelect4.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("VersionNumber", System.Data.DbType.Int32));
			}
			cmVersionSelect4.SetParameter(0, rowVersion["VersionNumber"]);
			VersionSelect4 = cmVersionSelect4.FetchData();
			RcdFound8 = 0;
			ScanLoadVersion();		
		}

		private void ScanStartVersion(int startRow, int maxRows)
		{
			m_WhereString = "";
			string stmt = "SELECT " + m_SelectString8 + "  FROM Version TM1" + m_WhereString + "  ORDER BY TM1.VersionNumber " + " FOR FETCH ONLY";
			cmVersionSelect4 = connDefault.GetNewCommand(stmt, false);
			VersionSelect4 = cmVersionSelect4.FetchData();
			RcdFound8 = 0;
			ScanLoadVersion();
		}

		private void ScanNextVersion()
		{
			// Advances the shared reader and records whether a row was read. ScanLoadVersion then
			// copies it.
			cmVersionSelect4.HasMoreRows = VersionSelect4.Read();
			RcdFound8 = 0;
			ScanLoadVersion();
		}

		private void SkipNextVersion()
		{
			// Moves past a row without copying its value. LoadDataVersion uses this to skip the
			// first startRow rows.
			cmVersionSelect4.HasMoreRows = VersionSelect4.Read();
			RcdFound8 = 0;
			if (cmVersionSelect4.HasMoreRows)
			{
				RcdFound8 = 1;
			}
		}

		private void ScanLoadVersion()
		{
			// The value is copied only when the reader is on a row. Otherwise RcdFound8 keeps the
			// 0 its caller set.
			Gx_mode = StatementType.Select;
			if (cmVersionSelect4.HasMoreRows)
			{
				RcdFound8 = 1;
				// Writes into the row that LoadRowVersion will add next, so each loop pass needs a
				// fresh row from CreateNewRowVersion.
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
			// BeginLoadData relaxes constraint checking while rows arrive. The caller's
			// EnforceConstraints setting is put back once EndLoadData has run.
			bool enforce = VersionSet.EnforceConstraints;
			VersionSet.Version.BeginLoadData();
			ScanStartVersion(startRow, maxRows);
			LoadDataVersion(startRow, maxRows);
			VersionSet.Version.EndLoadData();
			VersionSet.EnforceConstraints = enforce;
		}

		private void LoadDataVersion(int startRow, int maxRows)
		{
			// startRow is a zero-based offset. For example, with rows 1 to 10, startRow 2 calls
			// SkipNextVersion twice, leaving the reader on row 3.
			while (RcdFound8 != 0 && startRow > 0)
			{
				startRow--;
				SkipNextVersion();
			}
			int count;
			count = 0;
			// With startRow 2 and maxRows 3 from the example above, rows 3, 4 and 5 are added. A
			// startRow past the end leaves RcdFound8 at 0, and nothing is added.
			if (RcdFound8 != 0)
			{
				ScanLoadVersion();
				// Each pass adds the loaded row, prepares an empty one, and reads the next. The
				// last read sets RcdFound8 to 0 when the rows run out.
				while (RcdFound8 != 0 && count != maxRows)
				{
					count++;
					LoadRowVersion();
					CreateNewRowVersion();
					ScanNextVersion();
				}
			}
			// Restores the found flag that the final empty read cleared. A single-key fill that
			// added one row therefore still reports success.
			if (count > 0)
			{
				RcdFound8 = 1;
			}
			ScanEndVersion();
		}

		private void LoadByVersionNumber(int startRow, int maxRows)
		{
			// Unlike LoadChildVersion, this keeps the row FillByVersionNumber created, since it
			// holds the key being searched.
			bool enforce = VersionSet.EnforceConstraints;
			VersionSet.Version.BeginLoadData();
			ScanByVersionNumber(startRow, maxRows);
			LoadDataVersion(startRow, maxRows);
			VersionSet.Version.EndLoadData();
			VersionSet.EnforceConstraints = enforce;
		}

		private void AddRowVersion()
		{
			VersionSet.Version.AddVersionRow(rowVersion);
		}

		public event VersionUpdateEventHandler VersionUpdated
		{
			// Synchronized accessors lock the adapter instance, so subscribing from several
			// threads cannot lose a handler.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				VersionUpdatedEvent += value;
			}
			
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				VersionUpdatedEvent -= value;
			}
		}

		/// <summary>
		/// Handlers run on the calling thread inside the update transaction. An exception thrown by
		/// a handler rolls back the whole Update.
		/// </summary>
		private void OnVersionUpdated(VersionEventArgs e)
		{
			if (VersionUpdatedEvent != null)
			{
				VersionUpdatedEvent(this, e);
			}
		}
		public event VersionUpdateEventHandler VersionUpdating
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				VersionUpdatingEvent += value;
			}
			
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				VersionUpdatingEvent -= value;
			}
		}

		private void OnVersionUpdating(VersionEventArgs e)
		{
			if (VersionUpdatingEvent != null)
			{
				VersionUpdatingEvent(this, e);
			}
		}
		/// <summary>
		/// Disposes the store built by InitializeMembers. It assumes that method ran first, so
		/// dsDefault is not null.
		/// </summary>
		protected void Cleanup()
		{
			dsDefault.Dispose();
		}

		private void Initialize()
		{
			RcdFound8 = 0;
			scmdbuf = "";
			recordCount = 0;
			_Gxremove = false;
			IsModified = 0;
			m_WhereString = "";
            resourceManager = Vallevan.Utils.ResourceManager.Instance;
			resourceManagerTables =  new System.Resources.ResourceManager("Vallevan.Tables", Assembly.GetExecutingAssembly());

			// A transaction the caller assigned explicitly is kept. Only a null one, or one that
			// came from the slot, is replaced by the slot's current value.
			if (Transaction == null || Transaction == m_SlotTransaction)
			{	
				Transaction = m_SlotTransaction = (IDbTransaction) Thread.GetData(Thread.GetNamedDataSlot(Vallevan.Data.VallevanTransaction.TransactionSlotName));
			}
		}

		[global::System.Serializable()]
		public class VersionNotFoundException : DataNotFoundException 
		{
			public VersionNotFoundException() { }
			public VersionNotFoundException(string message) : base(message) { }
			public VersionNotFoundException(string message, System.Exception inner) : base(message, inner) { }
			protected VersionNotFoundException(
				System.Runtime.Serialization.SerializationInfo info,
				System.Runtime.Serialization.StreamingContext context)
				: base(info, context) { }
		}

		[global::System.Serializable()]
		public class VersionDataLockedException : DataLockedException 
		{
			public VersionDataLockedException() { }
			public VersionDataLockedException(string message) : base(message) { }
			public VersionDataLockedException(string message, System.Exception inner) : base(message, inner) { }
			protected VersionDataLockedException(
				System.Runtime.Serialization.SerializationInfo info,
				System.Runtime.Serialization.StreamingContext context)
				: base(info, context) { }
		}

		[global::System.Serializable()]
		public class VersionDataChangedException : DataChangedException 
		{
			public VersionDataChangedException() { }
			public VersionDataChangedException(string message) : base(message) { }
			public VersionDataChangedException(string message, System.Exception inner) : base(message, inner) { }
			protected VersionDataChangedException(
				System.Runtime.Serialization.SerializationInfo info,
				System.Runtime.Serialization.StreamingContext context)
				: base(info, context) { }
		}

		[global::System.Serializable()]
		public class VersionDuplicateKeyException : DuplicateKeyException 
		{
			public VersionDuplicateKeyException() { }
			public VersionDuplicateKeyException(string message) : base(message) { }
			public VersionDuplicateKeyException(string message, System.Exception inner) : base(message, inner) { }
			protected VersionDuplicateKeyException(
				System.Runtime.Serialization.SerializationInfo info,
				System.Runtime.Serialization.StreamingContext context)
				: base(info, context) { }
		}
		#endregion
	}

	#region DataReader
	/// <summary>
	/// Gives callers a forward-only IDataReader over the Version table. The reader stays open,
	/// along with its connection and store, until this object is disposed or closed.
	/// </summary>
	public class VersionDataReader : System.IDisposable
	{
		private System.Data.IDbTransaction daCurrentTransaction;
		private System.Data.IDbTransaction m_SlotTransaction;
		private string scmdbuf;
		bool m_Disposed;
		bool m_Closed;

		private DataStore dsDefault;
		private ReadWriteConnection connDefault;
		private ReadWriteCommand cmVersionSelect5;
		private IDataReader VersionSelect5;

		public VersionDataReader()
		{
		}

		/// <summary>
		/// Initialize briefly sets m_Closed to false; it ends as true here until an Open call marks
		/// a live reader.
		/// </summary>
		private void init_reader()
		{
			Initialize();
			dsDefault = new DataStore(new Vallevan.Data.ISeriesOleDbHandler(), "System.Data.OleDb", Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries.Configuration.ConnectionString, Vallevan.Data.VallevanTransaction.TransactionSlotName);
			m_Disposed = false;
			m_Closed = true;
		}

		/// <summary>Gets/Sets an IDbTransaction to started with.</summary>
		/// <value>Transaction for the adapter.</value>
		/// <returns>Returns the transaction associated to the adapter.</returns>
		public System.Data.IDbTransaction Transaction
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


		#region Public Methods

		/// <summary>
		/// Returns the live reader without buffering. The caller reads from it and must later call
		/// Dispose or Close on this object, not only on the reader.
		/// </summary>
		public System.Data.IDataReader Open()
		{
			init_reader();
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmVersionSelect5 = connDefault.GetNewCommand("SELECT TM1.VersionNumber " + 
				"FROM Version TM1" + 
				" ORDER BY TM1.VersionNumber " + 
				" FOR FETCH ONLY", false);
			// With no transaction the configured command behavior is used; inside a transaction
			// CommandBehavior.Default is passed instead.
			VersionSelect5 = cmVersionSelect5.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
			return VersionSelect5;
		}

		/// <summary>
		/// Same as Open, filtered to one key. Since the key is unique, the reader yields at most
		/// one row.
		/// </summary>
		public System.Data.IDataReader OpenByVersionNumber(int versionNumber)
		{
			init_reader();
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmVersionSelect5 = connDefault.GetNewCommand("SELECT TM1.VersionNumber " + 
				"FROM Version TM1" + 
				" WHERE TM1.VersionNumber = ?" + 
				" ORDER BY TM1.VersionNumber " + 
				" FOR FETCH ONLY", false);
			if (cmVersionSelect5.IDbCommand.Parameters.Count == 0)
			{
				cmVersionSelect5.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("VersionNumber", System.Data.DbType.Int32));
			}
			cmVersionSelect5.SetParameter(0, versionNumber);
			VersionSelect5 = cmVersionSelect5.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
			return VersionSelect5;
		}

		/// <summary>
		/// Safe to call more than once, and safe before Open, because every resource is
		/// null-checked. The nested finally blocks close the connection and dispose the store even
		/// if closing the reader throws.
		/// </summary>
		public void Dispose()
		{
			if (! m_Disposed)
			{
				m_Disposed=true;
				try
				{
					// m_Closed is set before Close is called, so a throwing Close is not retried
					// on a second Dispose.
					if ( ! m_Closed && VersionSelect5 != null )
					{
						m_Closed=true;
						VersionSelect5.Close();
					}
				}
				finally
				{
					// Runs even if closing the reader failed, so the connection is closed and the
					// store disposed.
					try
					{
						if (connDefault != null)
							connDefault.Close();
					}
					finally
					{
						Cleanup();
					}
				}
			}
		}

		public void Close()
		{
			Dispose();
		}

		#endregion

		#region Private Methods
		
		/// <summary>
		/// The null check allows Dispose before any Open, when no store exists yet.
		/// </summary>
		protected void Cleanup()
		{
			if (dsDefault != null)
				dsDefault.Dispose();
		}

		private void Initialize()
		{
			m_Disposed=false;
			m_Closed=false;
			scmdbuf="";
			// An unset Transaction, or one taken from the slot before, is read again from the
			// slot, so one that has ended is not kept.
			if (Transaction == null || Transaction == m_SlotTransaction)
			{	
				Transaction = m_SlotTransaction = (IDbTransaction) System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(Vallevan.Data.VallevanTransaction.TransactionSlotName));
			}
		}
		#endregion

	}
	#endregion
}
