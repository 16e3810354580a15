/*
 * Loads rows of the single-column Version table from a DB2 database into a typed VersionDataSet
 * and writes added, changed and deleted rows back inside one connection transaction. Each public
 * fill or update call runs InitializeMembers first, which resets the shared fields, resolves the
 * transaction and creates the DataStore; it then opens a connection and ends with Cleanup, which
 * disposes that store. The cursor-style helpers share state through fields: rowVersion is the row
 * being filled or written, RcdFound8 says whether the last read found a row, and Gx_mode holds the
 * statement kind. Fill results are looked up in and stored to the EnterpriseLibrary cache keyed by
 * method name, fill kind and key values.
 */
#pragma warning disable 108
using System;
using System.Globalization;
using System.Reflection;
using Vallevan.Data;
using System.Data;
using System.Data.Common;
using System.Resources;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Xml.Schema;
using Vallevan.Caching;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;
#pragma warning restore 108

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2
{
	public class VersionDataAdapter : IDataAdapter, IVersionDataAdapter
	{
		#region Members
		private VersionDataSet VersionSet;
		private IDbTransaction daCurrentTransaction;
		private IDbTransaction m_SlotTransaction;
		private VersionDataSet.VersionRow rowVersion;
		private DbParameter[] fillDataParameters;
		#endregion
		#region Constructors
		public VersionDataAdapter()
		{
		}
		#endregion
		#region DataAdapter Specific
		/// <summary>
		/// Must run before any connection is requested, because it creates the DataStore that
		/// GetReadWriteConnection and Cleanup use. A fresh store is built on every call.
		/// </summary>
		private void InitializeMembers()
		{
			VersionSet = new VersionDataSet();
			Initialize();
			dsDefault = new DataStore(new Vallevan.Data.Db2Handler(), "IBM.Data.DB2", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
		}
		public IDbTransaction Transaction
		{
			set { daCurrentTransaction = value; }
			get { return daCurrentTransaction; }
		}
		#region IDataAdapter Members
		/// <summary>
		/// The setter discards its value, so the getter always reports Passthrough.
		/// </summary>
		public MissingMappingAction MissingMappingAction
		{
			set { }
			get { return MissingMappingAction.Passthrough; }
		}
		public MissingSchemaAction MissingSchemaAction
		{
			set { }
			get { return MissingSchemaAction.Ignore; }
		}
		/// <summary>
		/// A new empty collection is built on every get, so mappings added through it are not kept.
		/// </summary>
		public ITableMappingCollection TableMappings
		{
			get
			{
				DataTableMappingCollection mappings = new DataTableMappingCollection();
				return mappings;
			}
		}
		/// <summary>
		/// Returns the tables the data set already holds; no database query or schema work is done.
		/// </summary>
		public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
		{
			DataTable[] dataTables = new DataTable[dataSet.Tables.Count];
			dataSet.Tables.CopyTo(dataTables, 0);
			return dataTables;
		}
		#endregion
		#region Typed Subclass
		#region Fill
		/// <summary>
		/// Fill Version using data from an IDataRecord.	
		/// </summary>
		public virtual int Fill(VersionDataSet dataSet, IDataRecord dataRecord)
		{
			// The unboxing cast needs the column to hold a boxed int; any other type throws
			// InvalidCastException.
			return Fill(dataSet, (int)dataRecord["VersionNumber"]);
		}
		/// <summary>
		/// Fill Version using data from a DataRow.	
		/// </summary>
		public virtual int Fill(VersionDataSet dataSet, DataRow dataRecord)
		{
			return Fill(dataSet, (int)dataRecord["VersionNumber"]);
		}
		#endregion
		#region FillByVersionNumber
		/// <summary>
		/// Returns 0 whether or not a row is found; a missing key is reported only through
		/// VersionNotFoundException.
		/// </summary>
		public virtual int Fill(VersionDataSet dataSet, int versionNumber)
		{
			if( !FillByVersionNumber(dataSet, versionNumber) )
				throw new VersionNotFoundException(String.Format(CultureInfo.InvariantCulture, resourceManager.GetString("inex"), resourceManagerTables.GetString("Version")));
			return 0;
		}
		public virtual int Fill(VersionDataSet dataSet)
		{
			// The parameters exist only after GetFillParameters; Int32.Parse throws
			// FormatException if the set value does not read as an integer.
			if (fillDataParameters != null && fillDataParameters[0].Value != null)
			{
				// When GetFillParameters has been called and a value set, Fill reads one row by the
				// key held in the first parameter instead of the whole table; an unset value loads
				// the whole table.
				this.Fill(dataSet, Int32.Parse(fillDataParameters[0].Value.ToString()));
			}
			else if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet,
				"Fill", FillMethod.FillAll, new string[0], new object[0]))
			{
				// A cache hit skips this block and leaves the data set as Retrieve filled it.
				try
				{
					InitializeMembers();
					conn_default = dsDefault.GetReadWriteConnection(daCurrentTransaction);
					VersionSet = dataSet;
					// StartRow 0 with maxRows -1 loads every row with no paging limit.
					LoadChildVersion(0,-1);
					dataSet.AcceptChanges();
					EnterpriseLibrary.Instance.GetCache().Add(dataSet,
						"Fill", FillMethod.FillAll, new string[0], new object[0], Configuration.Cache.PrettyOften);
				}
				finally
				{
					this.Cleanup();
				}
			}
			return 0;
		}
		/// <summary>
		/// Returns true on a cache hit or when the key exists. Only found rows are cached, so a
		/// missing key goes to the database on every call.
		/// </summary>
		public virtual bool FillByVersionNumber(VersionDataSet dataSet, int versionNumber)
		{
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet,
				"FillByVersionNumber", FillMethod.FillByKey, new string[] {"VersionNumber"}, 
				new object[] { versionNumber }))
			{
				InitializeMembers();
				conn_default = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				VersionSet = dataSet;
				// The new row is not added yet; it carries the key that ScanByVersionNumber binds
				// as its parameter, and LoadDataVersion adds it once a match is read.
				rowVersion = VersionSet.Version.NewVersionRow();
				rowVersion.VersionNumber = versionNumber;
				try
				{
					LoadByVersionNumber(0,-1);
					dataSet.AcceptChanges();
					// RcdFound8 is left at 1 by LoadDataVersion when at least one row was loaded.
					if( RcdFound8 != 0 )
						EnterpriseLibrary.Instance.GetCache().Add(dataSet,
						"FillByVersionNumber", FillMethod.FillByKey, new string[] {"VersionNumber"}, 
						new object[] { versionNumber }, Configuration.Cache.PrettyOften);
				}
				finally
				{
					this.Cleanup();
				}
				if( RcdFound8 == 0 )
					return false;
			}
			return true;
		}
		/// <summary>
		/// A plain DataSet is served by filling a fresh typed set and merging it in; the return
		/// value is 0 on this path.
		/// </summary>
		public virtual int Fill(DataSet dataSet)
		{
			VersionSet = dataSet as VersionDataSet;
			if (VersionSet != null)
				return Fill(VersionSet);
			VersionSet = new VersionDataSet();
			Fill(VersionSet);
			dataSet.Merge(VersionSet);
			return 0;
		}
		#endregion FillByVersionNumber
		#region FillPage
		public virtual int FillPage(VersionDataSet dataSet, int startRow, int maxRows)
		{
			// The page bounds are part of the cache key, so each startRow and maxRows pair is
			// cached separately.
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet,
				"FillPage", FillMethod.FillPage, new string[0], new object[0], startRow, maxRows))
			{
				InitializeMembers();
				conn_default = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				VersionSet = dataSet;
				try
				{
					LoadChildVersion(startRow, maxRows);
					dataSet.AcceptChanges();
					EnterpriseLibrary.Instance.GetCache().Add(dataSet,
						"FillPage", FillMethod.FillPage, new string[0], new object[0], startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally
				{
					this.Cleanup();
				}
			}
			return 0;
		}
		#endregion FillPage
		#region GetRecordCount
		/// <summary>
		/// Gets a count of records currently in Version.	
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
				this.Cleanup();
			}
		}
		/// <summary>
		/// Expects InitializeMembers to have run. A NULL count reads as 0.
		/// </summary>
		private int GetInternalRecordCount()
		{
			conn_default = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmVersionSelect1 = conn_default.GetNewCommand( "SELECT COUNT(*) FROM Version  FOR FETCH ONLY",false);
			VersionSelect1 = cmVersionSelect1.FetchData();
			recordCount = VersionSelect1.IsDBNull(0) ? 0 : VersionSelect1.GetInt32(0);
			VersionSelect1.Close();
			return recordCount;
		}
		#endregion
		#region GetFillParameters
		/// <summary>
		/// Built once and reused; a caller sets Value on the first parameter to make the
		/// parameterless Fill load one key instead of the whole table.
		/// </summary>
		public virtual IDataParameter[] GetFillParameters()
		{
			if (fillDataParameters == null)
			{
				DbProviderFactory factory = DbProviderFactories.GetFactory("IBM.Data.DB2");
				DbParameter pVersionNumber = factory.CreateParameter();
				pVersionNumber.ParameterName="VersionNumber";
				pVersionNumber.DbType=DbType.Int32;
				fillDataParameters = new DbParameter[]{pVersionNumber};
			}
			return fillDataParameters;
		}
		#endregion
		#region Update
		/// <summary>
		/// Add, update or delete all rows in the DataSet.
		/// </summary>
		public virtual int Update(DataSet dataSet)
		{
			// The store and connection are set up before the type check, so a non-typed data set
			// still gets them before ArgumentException is thrown.
			InitializeMembers();
			VersionSet = dataSet as VersionDataSet;
			conn_default = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			if( VersionSet != null )
			{
				try
				{
					conn_default.BeginTransaction();
					// The loop variable keeps the original row while the field may be swapped for
					// a clone by ReadRowVersion, so the Added check below reads the real row
					// state.
					foreach (VersionDataSet.VersionRow rowVersion in VersionSet.Version)
					{
						this.rowVersion = rowVersion;
						if (Vallevan.Data.Helpers.IsRowChanged(rowVersion))
						{
							ReadRowVersion();
							if( rowVersion.RowState == DataRowState.Added )
							{

								InsertVersion();

							}
							else
							{
								// _Gxremove is set by ReadRowVersion for rows in the Deleted
								// state.
								if( _Gxremove )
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
					// The cache is refreshed and changes accepted only after commit, so a failed
					// commit leaves the pending changes in the data set.
					conn_default.Commit();
					EnterpriseLibrary.Instance.GetCache().Update(VersionSet, (long)Configuration.Cache.PrettyOften);
					dataSet.AcceptChanges();
				}
				catch (Exception)
				{
					// Any failure in the loop or commit rolls back all rows written so far and
					// rethrows, and the data set keeps its pending changes.
					conn_default.Rollback();
					throw;
				}
				finally
				{
					this.Cleanup();
				}
			}
			else
			{
				throw new ArgumentException(resourceManager.GetString("nulldset") );
			}
			return 0;
		}
		private void LoadRowVersion()
		{
			AddRowVersion();

		}
		private void ReadRowVersion()
		{
			// Gx_mode comes from the row state through a helper and later decides whether the
			// concurrency check runs.
			Gx_mode = Vallevan.Utils.Mode.FromRowState(rowVersion.RowState);
			DataRowState GXR ;
			GXR = (DataRowState)(rowVersion.RowState);
			_Gxremove = (GXR == DataRowState.Deleted);
			// Reading current values of a deleted DataRow throws, so a copy built from the
			// original version is used to supply the key for the DELETE.
			if( _Gxremove )
			{
				// ... to obtain correct row data remove operation
				rowVersion = (VersionDataSet.VersionRow) Vallevan.Utils.DataSetUtil.CloneOriginalDataRow(rowVersion);
			}

		}
		private void GetByPrimaryKey()
		{
			IDataReader rdr;
			ReadWriteCommand DK_GetByPKCmd = conn_default.GetNewCommand("SELECT VersionNumber FROM Version WHERE VersionNumber = ?  FOR FETCH ONLY", false);
			if (DK_GetByPKCmd.IDbCommand.Parameters.Count == 0)
				DK_GetByPKCmd.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("VersionNumber", DbType.Int32));
			DK_GetByPKCmd.SetParameter(0, rowVersion["VersionNumber"]);
			rdr = DK_GetByPKCmd.FetchData();

			if (DK_GetByPKCmd.HasMoreRows)
			{
				RcdFound8 = 1;
				rowVersion["VersionNumber"] = dsDefault.Db.GetInt32(rdr, 0);
				sMode8 = Gx_mode;
				Gx_mode = StatementType.Select;

				Gx_mode = sMode8;

			}
			else
			{
				RcdFound8 = 0;
			}
			rdr.Close();
		}
		/// <summary>
		/// Runs unless Gx_mode is Insert. FOR UPDATE OF places a lock on the row for the rest of
		/// the transaction; a lock held elsewhere raises VersionDataLockedException, and a missing
		/// row raises VersionDataChangedException. The reader is closed on every path before
		/// throwing.
		/// </summary>
		private void CheckOptimisticConcurrencyVersion()
		{
			if( (Gx_mode != StatementType.Insert) )
			{
				IDataReader rdr;
				ReadWriteCommand DK_CmdOptmstc;
				DK_CmdOptmstc = conn_default.GetNewCommand("SELECT VersionNumber FROM Version WHERE VersionNumber = ?  FOR UPDATE OF VersionNumber", false);
				if (DK_CmdOptmstc.IDbCommand.Parameters.Count == 0)
					DK_CmdOptmstc.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("VersionNumber", DbType.Int32));
				DK_CmdOptmstc.SetParameter(0, rowVersion["VersionNumber"]);
				rdr = DK_CmdOptmstc.FetchData();

				if( DK_CmdOptmstc.Locked )
				{
					rdr.Close();
					throw new VersionDataLockedException(String.Format(CultureInfo.InvariantCulture, resourceManager.GetString("lock"), resourceManagerTables.GetString("Version")));
				}

				if( !(DK_CmdOptmstc.HasMoreRows) )
				{
					rdr.Close();
					throw new VersionDataChangedException(String.Format(CultureInfo.InvariantCulture, resourceManager.GetString("waschg"), resourceManagerTables.GetString("Version")));
				}
				rdr.Close();
			}

		}
		/// <summary>
		/// The concurrency check only queries when Gx_mode is not Insert. Handlers of
		/// VersionUpdating run before the INSERT and VersionUpdated after it.
		/// </summary>
		private void InsertVersion()
		{

			CheckOptimisticConcurrencyVersion();
			
			AfterConfirmVersion();
			
			ReadWriteCommand insertCmd;
			insertCmd = conn_default.GetNewCommand("INSERT INTO Version (VersionNumber) VALUES (?)", false);
			if (insertCmd.IDbCommand.Parameters.Count == 0)
				insertCmd.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("VersionNumber", DbType.Int32));
			// With Violation added to the mask the statement's outcome is checked through DupKey
			// below, which is turned into VersionDuplicateKeyException.
			insertCmd.ErrorMask |= ErrorMask.Violation;
			insertCmd.SetParameter(0, rowVersion["VersionNumber"]);
			insertCmd.ExecuteStmt();

			if (insertCmd.DupKey)
			{
				throw new VersionDuplicateKeyException( resourceManager.GetString("noupdate") );
			}
			OnVersionUpdated(new VersionEventArgs( rowVersion, StatementType.Insert) );
			EndLevelVersion( );
		}
		/// <summary>
		/// Locks and checks the row, then raises VersionUpdating and VersionUpdated with the row in
		/// rowVersion.
		/// </summary>
		private void UpdateVersion()
		{
			CheckOptimisticConcurrencyVersion();
			
			
			AfterConfirmVersion();

			OnVersionUpdated(new VersionEventArgs( rowVersion, StatementType.Update) );
			EndLevelVersion();

		}
		private void Delete()
		{
			// Set before the check so the lock query always runs for deletes.
			Gx_mode = StatementType.Delete;

			CheckOptimisticConcurrencyVersion();

			AfterConfirmVersion();

			ReadWriteCommand deleteCmd;
			deleteCmd = conn_default.GetNewCommand("DELETE FROM Version " 
				+" WHERE VersionNumber = ?", false);
			if (deleteCmd.IDbCommand.Parameters.Count == 0)
				deleteCmd.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("VersionNumber", DbType.Int32));
			// NotFound is added to the mask before executing, so the outcome of deleting a key
			// with no matching row is handled under that mask.
			deleteCmd.ErrorMask |= ErrorMask.NotFound;
			deleteCmd.SetParameter(0, rowVersion["VersionNumber"]);
			deleteCmd.ExecuteStmt();

			OnVersionUpdated(new VersionEventArgs(rowVersion, StatementType.Delete));
			rowVersion.Delete();
			// Gx_mode is saved and restored around EndLevelVersion so the mode stays as it was for
			// the caller.
			sMode8 = Gx_mode;
			Gx_mode = StatementType.Delete;
			EndLevelVersion( );
			Gx_mode = sMode8;
		}
		private void EndLevelVersion()
		{
			IsModified = 0;
		}

		/// <summary>
		/// Builds one of three queries: a FETCH FIRST query when startRow is 0, a rownumber()
		/// window when paging from a later row, and an unbounded read when maxRows is negative.
		/// Example: startRow 20 and maxRows 10 select DK_PAGENUM BETWEEN 21 AND 30. The key is
		/// bound from rowVersion, which must already hold it.
		/// </summary>
		private void ScanByVersionNumber(int startRow, int maxRows)
		{
			m_WhereString = " WHERE TM1.VersionNumber = ?";
			if( maxRows >= 0 )
			{
				if( startRow == 0)
				{
					scmdbuf = "SELECT   " + m_SelectString8 
					+ " FROM Version TM1" + m_WhereString
					+" ORDER BY TM1.VersionNumber FETCH FIRST " + maxRows + " ROWS ONLY";
				}
				else
				{
					// The conditional compares a non-empty clause with an empty string, so it
					// yields the ORDER BY TM1.VersionNumber clause either way.
					scmdbuf = " SELECT * FROM ( SELECT  " + m_SelectString8 + ", rownumber() OVER " +
						" ( " + ( (" ORDER BY TM1.VersionNumber").TrimEnd(' ') == ("").TrimEnd(' ')  ? " ORDER BY TM1.VersionNumber "  : " ORDER BY TM1.VersionNumber") +
						" ) AS DK_PAGENUM " +
						" FROM Version TM1 " + m_WhereString +
						@" ) AS DK_PAGE WHERE DK_PAGENUM BETWEEN " + (startRow + 1) + " AND " + (startRow + maxRows);
				}
			}
			else
			{
				scmdbuf = "SELECT " + m_SelectString8 + " FROM Version TM1" + m_WhereString +" ORDER BY TM1.VersionNumber  FOR FETCH ONLY";
			}
			cmVersionSelect4 = conn_default.GetNewCommand(scmdbuf, false);
			if (cmVersionSelect4.IDbCommand.Parameters.Count == 0)
				cmVersionSelect4.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("VersionNumber", DbType.Int32));
			cmVersionSelect4.SetParameter(0, rowVersion["VersionNumber"]);
			VersionSelect4 = cmVersionSelect4.FetchData();
			RcdFound8 = 0;
			ScanLoadVersion();
			LoadDataVersion(maxRows);
		}
		/// <summary>
		/// Same query shapes as ScanByVersionNumber but with no WHERE clause, so no parameter is
		/// bound.
		/// </summary>
		private void ScanStartVersion(int startRow, int maxRows)
		{
			m_WhereString = "";
			if( maxRows >= 0 )
			{
				if( startRow == 0)
				{
					scmdbuf = "SELECT   " + m_SelectString8 
					+ " FROM Version TM1" + m_WhereString
					+" ORDER BY TM1.VersionNumber FETCH FIRST " + maxRows + " ROWS ONLY";
				}
				else
				{
					scmdbuf = " SELECT * FROM ( SELECT  " + m_SelectString8 + ", rownumber() OVER " +
						" ( " + ( (" ORDER BY TM1.VersionNumber").TrimEnd(' ') == ("").TrimEnd(' ')  ? " ORDER BY TM1.VersionNumber "  : " ORDER BY TM1.VersionNumber") +
						" ) AS DK_PAGENUM " +
						" FROM Version TM1 " + m_WhereString +
						@" ) AS DK_PAGE WHERE DK_PAGENUM BETWEEN " + (startRow + 1) + " AND " + (startRow + maxRows);
				}
			}
			else
			{
				scmdbuf = "SELECT " + m_SelectString8 + " FROM Version TM1" + m_WhereString +" ORDER BY TM1.VersionNumber  FOR FETCH ONLY";
			}
			cmVersionSelect4 = conn_default.GetNewCommand(scmdbuf, false);
			VersionSelect4 = cmVersionSelect4.FetchData();
			RcdFound8 = 0;
			ScanLoadVersion();
			LoadDataVersion(maxRows);
		}
		private void ScanNextVersion()
		{
			// The reader's Read result drives HasMoreRows, which ScanLoadVersion checks.
			cmVersionSelect4.HasMoreRows = VersionSelect4.Read();
			RcdFound8 = 0;
			ScanLoadVersion();
		}
		/// <summary>
		/// Copies the current reader row into rowVersion and sets RcdFound8 to 1; at end of data
		/// RcdFound8 stays at the 0 set by its callers.
		/// </summary>
		private void ScanLoadVersion()
		{
			Gx_mode = StatementType.Select;
			if( cmVersionSelect4.HasMoreRows )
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
			// After Confirm Rules
			OnVersionUpdating(new VersionEventArgs(rowVersion, Gx_mode));
		}
		private void CreateNewRowVersion()
		{
			rowVersion = VersionSet.Version.NewVersionRow();
		}
		/// <summary>
		/// EnforceConstraints is captured before BeginLoadData and restored after EndLoadData, so
		/// the load leaves it as the caller had it.
		/// </summary>
		private void LoadChildVersion(int startRow, int maxRows)
		{
			CreateNewRowVersion();
			bool GX_CON = VersionSet.EnforceConstraints;
			VersionSet.Version.BeginLoadData();
			ScanStartVersion(startRow, maxRows);
			VersionSet.Version.EndLoadData();
			VersionSet.EnforceConstraints = GX_CON;
		}
		/// <summary>
		/// A new row is created after each one is added, so each record gets its own row. With
		/// maxRows -1 the count never equals it and every row is read; with maxRows 10 the loop
		/// stops after 10. The reader is closed in every case.
		/// </summary>
		private void LoadDataVersion(int maxRows)
		{
			int rows = 0;
			if( RcdFound8 != 0 )
			{
				ScanLoadVersion();
				while (RcdFound8 != 0 && rows != maxRows)
				{
					rows++;
					LoadRowVersion();
					CreateNewRowVersion();
					ScanNextVersion();
				}
			}

			if( rows > 0 )
			{
				RcdFound8 = 1;
			}
			ScanEndVersion();
			if( VersionSet.Version.Count > 0 )
			{
				// Leaves rowVersion on the last loaded row, or on the unadded blank row when the
				// table is empty.
				rowVersion = VersionSet.Version[VersionSet.Version.Count - 1];
			}
		}
		/// <summary>
		/// Expects rowVersion to already hold the key to search for.
		/// </summary>
		private void LoadByVersionNumber(int startRow, int maxRows)
		{
			bool GX_CON = VersionSet.EnforceConstraints;
			VersionSet.Version.BeginLoadData();
			ScanByVersionNumber(startRow, maxRows);
			VersionSet.Version.EndLoadData();
			VersionSet.EnforceConstraints = GX_CON;

			if( VersionSet.Version.Count > 0 )
			{
				rowVersion = VersionSet.Version[VersionSet.Version.Count - 1];
			}
		}
		private void AddRowVersion()
		{
			VersionSet.Version.AddVersionRow(rowVersion);
		}



		#region Correspondence Stuff
		#region VersionEventArgs
		/// <summary>
		/// Row has a setter, so an event handler can replace the row held in the arguments.
		/// </summary>
		public class VersionEventArgs: EventArgs 
		{
			private StatementType m_statementType;
			private VersionDataSet.VersionRow m_dataRow;
			public VersionEventArgs(VersionDataSet.VersionRow row, StatementType statementType) 
			{
				m_dataRow = row;
				m_statementType = statementType;
			}
			public StatementType StatementType 
			{
				get { return m_statementType; }
			}
			public VersionDataSet.VersionRow Row 
			{
				set { m_dataRow = value; }
				get { return m_dataRow; }
			}
		}
		#endregion
		#region VersionNotFoundException
		/// <summary>
		/// Represents the exception that is thrown when the adapter tries to get an invalid row
		/// </summary>
		[Serializable]
		public class VersionNotFoundException:DataNotFoundException
		{
			public VersionNotFoundException():base()
			{}
			public VersionNotFoundException(String message):base(message)
			{}
			public VersionNotFoundException(String message, Exception inner):base(message,inner)
			{}
			protected VersionNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) {}
		}
		#endregion
		#region VersionDataLockedException
		/// <summary>
		/// Represents the exception that is thrown when the adapter tries to perform changes in a locked row
		/// </summary>
		[Serializable]
		public class VersionDataLockedException: DataLockedException
		{
			public VersionDataLockedException():base()
			{}
			public VersionDataLockedException(String message):base(message)
			{}
			public VersionDataLockedException(String message, Exception inner):base(message,inner)
			{}
			protected VersionDataLockedException(SerializationInfo info, StreamingContext context) : base(info, context) {}
		}
		#endregion VersionDataLockedException
		#region VersionDataChangedException
		/// <summary>
		/// Represents the exception that is thrown when the adapter tries to change the values saved in the database. 
		/// The values are changed by other process.
		/// </summary>
		[Serializable]
		public class VersionDataChangedException: DataChangedException
		{
			public VersionDataChangedException():base()
			{}
			public VersionDataChangedException(String message):base(message)
			{}
			public VersionDataChangedException(String message, Exception inner):base(message,inner)
			{}
			protected VersionDataChangedException(SerializationInfo info, StreamingContext context) : base(info, context) {}
		}
		#endregion
		#region VersionDuplicateKeyException
		[Serializable]
		public class VersionDuplicateKeyException: DuplicateKeyException
		{
			public VersionDuplicateKeyException():base()
			{}
			public VersionDuplicateKeyException(String message):base(message)
			{}
			public VersionDuplicateKeyException(String message, Exception inner):base(message,inner)
			{}
			protected VersionDuplicateKeyException(SerializationInfo info, StreamingContext context) : base(info, context) {}
		}
		#endregion
		#region Update Events
		/// <summary>
		/// Both events share this signature; VersionUpdating fires before a statement is executed
		/// and VersionUpdated after it.
		/// </summary>
		public delegate void VersionUpdateEventHandler(object sender, VersionEventArgs e);
		#region VersionUpdated
		public event VersionUpdateEventHandler VersionUpdated;
		private void OnVersionUpdated(VersionEventArgs e) 
		{
			if (VersionUpdated != null)
				VersionUpdated(this, e);
		}
		#endregion
		#region VersionUpdating
		public event VersionUpdateEventHandler VersionUpdating;
		private void OnVersionUpdating(VersionEventArgs e) 
		{
			if (VersionUpdating != null)
				VersionUpdating(this, e);
		}
		#endregion
		#endregion
		#endregion
		#region Support Methods & Validation
		/// <summary>
		/// Releases the resources held by this Db Object.
		/// </summary>
		protected void Cleanup()
		{
			// Disposes the store created by InitializeMembers, so every public call that
			// initializes needs a matching Cleanup.
			dsDefault.Dispose();
		}
		private void Initialize()
		{
			resourceManager = Vallevan.Utils.ResourceManager.Instance;
			resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", Assembly.GetExecutingAssembly());
			RcdFound8 = 0;
			scmdbuf = "";
			recordCount = 0;
			_Gxremove = false;
			IsModified = 0;
			m_WhereString = "";
			// A transaction set by the caller is kept; otherwise, or if it is the one taken from
			// the thread slot before, the current value of the named thread data slot is used,
			// which may be null.
			if( Transaction == null || Transaction == m_SlotTransaction )
			{
				Transaction = m_SlotTransaction = (IDbTransaction)Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
			}
		}
		#endregion
		private ReadWriteCommand cmVersionSelect1;
		private IDataReader VersionSelect1;
		private ReadWriteCommand cmVersionSelect4;
		private IDataReader VersionSelect4;
		private DataStore dsDefault;
		/// <summary>
		/// 0 or 1; set by the scan helpers and read by FillByVersionNumber and LoadDataVersion.
		/// </summary>
		private short RcdFound8;
		private short IsModified;
		private int recordCount;
		private string scmdbuf;
		private readonly string m_SelectString8 = "TM1.VersionNumber";
		private string m_WhereString;
		private bool _Gxremove;
		private System.Resources.ResourceManager resourceManager;
		private System.Resources.ResourceManager resourceManagerTables;
		private ReadWriteConnection conn_default;
		/// <summary>
		/// Gx_mode is the current statement kind passed to events; sMode8 holds its saved value
		/// while it is temporarily changed.
		/// </summary>
		private System.Data.StatementType Gx_mode, sMode8;
		#endregion
		#endregion
		#endregion
	}
}
