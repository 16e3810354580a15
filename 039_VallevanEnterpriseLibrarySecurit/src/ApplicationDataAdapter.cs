/*
 * Moves rows of the Application table (ApplicationId, ApplicationDescription) between a MySQL
 * database and a typed ApplicationDataSet, trying the shared cache before any read. Each public
 * operation calls InitializeMembers for a fresh data store and transaction, works through instance
 * fields such as rowApplication, RcdFound1, Gx_mode and the scan command and reader, and disposes
 * the store in Cleanup. Reads go from Fill, FillPage or FillByApplicationId to
 * LoadChildApplication or LoadByApplicationId, which build a SELECT, open a reader and copy each
 * row into a new data row. Update walks changed rows in one transaction. For each row it locks the
 * stored row and compares its description, runs INSERT, UPDATE or DELETE, and raises the
 * ApplicationUpdating and ApplicationUpdated events around the statement.
 */
using Vallevan.Data;
using Vallevan.Caching;
using Vallevan.EnterpriseLibrary.Security;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;

#region Using directives

using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlTypes;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using System.Globalization;
using System.Resources;
using System.Reflection;
using DKL = Vallevan.Data.Helpers;

#endregion

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL
{
	public class ApplicationDataAdapter: IDataAdapter, IApplicationDataAdapter
	{
	
		#region Member Variables
		/// <summary>
		/// The data set being filled or saved; InitializeMembers replaces it with an empty set,
		/// then each read or write method points it at the caller's set.
		/// </summary>
		ApplicationDataSet			ApplicationSet;
		/// <summary>
		/// Passed to GetReadWriteConnection on every operation; stays null unless set through
		/// Transaction or taken from the thread slot in Initialize.
		/// </summary>
		IDbTransaction			daCurrentTransaction=null;
		/// <summary>
		/// Remembers the transaction last taken from the thread slot, so Initialize can tell a slot
		/// transaction, which it refreshes, from one set by the caller, which it keeps.
		/// </summary>
		IDbTransaction m_SlotTransaction;
		#region Standard Member Variables
		/// <summary>
		/// Shared row buffer: scans write fetched columns into it before it is added, and Update
		/// points it at each changed row in turn.
		/// </summary>
		ApplicationDataSet.ApplicationRow rowApplication;
		
		/// <summary>
		/// Built by GetFillParameters; once its first value is non-null, Fill(ApplicationDataSet)
		/// loads a single row by that value.
		/// </summary>
		private DbParameter[] fillDataParameters;
		
		/// <summary>
		/// 1 when the last fetch produced a row, 0 otherwise; the load loop and FillByApplicationId
		/// branch on it.
		/// </summary>
		private short RcdFound1=0;
		private short IsModified=0;
		private int recordCount=0;
		private string scmdbuf;
		/// <summary>
		/// Column order here fixes the reader indexes used in ScanLoadApplication: 0 is the id and
		/// 1 the description.
		/// </summary>
		private readonly string m_SelectString1 = "TM1.`ApplicationId`, TM1.`ApplicationDescription`";
		private string m_WhereString;
		private bool _Gxremove=false;
		
		/// <summary>
		/// Rebuilt by InitializeMembers for each operation and disposed in Cleanup; supplies the
		/// connection, parameters and typed reader helpers.
		/// </summary>
		private DataStore dsDefault;
		
		ResourceManager	resourceManager;
		ResourceManager	resourceManagerTables;
		
		#endregion
		#region Connection Member Variables
		private ReadWriteConnection connDefault=null;
		#endregion
				
		#region Select Member Variables
		/// <summary>
		/// Used only by GetInternalRecordCount for the COUNT query.
		/// </summary>
		private ReadWriteCommand			cmApplicationSelect1		=	null;
		private IDataReader ApplicationSelect1;
		
		/// <summary>
		/// Kept in fields because one scan spans several calls: ScanStart or ScanBy opens it,
		/// ScanNext advances it and ScanEnd closes the reader.
		/// </summary>
		private ReadWriteCommand			cmApplicationSelect4		=	null;
		private IDataReader ApplicationSelect4;
		
		/// <summary>
		/// Statement kind of the current row: set from the row state in ReadRowApplication, forced
		/// to Delete in Delete, and handed to the Updating event.
		/// </summary>
		StatementType Gx_mode=StatementType.Select; 
		StatementType sMode1;
		
		#endregion
		#region Original copies for optimistic concurrency
		/// <summary>
		/// Description as first loaded; CheckOptimisticConcurrencyApplication compares it with the
		/// stored value to detect a change by another writer.
		/// </summary>
		private object m__ApplicationDescriptionOriginal;
		#endregion		
		#endregion  // Member Variables

		#region Constructor
		/// <summary>
		/// Nothing is set up here; every operation calls InitializeMembers, so resources and the
		/// thread transaction are resolved per call.
		/// </summary>
		public ApplicationDataAdapter()
		{
		}
		
		/// <summary>
		/// Order matters: Initialize resets scan state and resolves Transaction before the new
		/// DataStore exists, and callers fetch the connection with daCurrentTransaction only after
		/// this returns.
		/// </summary>
		private void InitializeMembers()
		{
			ApplicationSet = new ApplicationDataSet();
			Initialize();
			dsDefault = new DataStore(new MySQLDriverHandler(),"MySQLDriverCS",Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
		}
		#endregion

		#region IDataAdapter members

		#region Properties
		/// <summary>
		/// When left null, the next operation fills it from the thread data slot; a value set here
		/// that differs from the slot transaction is kept.
		/// </summary>
		public  IDbTransaction Transaction
		{
			get
			{
				return daCurrentTransaction;
			}
			set
			{
				daCurrentTransaction=value;
			}
		}
		
		#endregion
		
		#region Methods
		/// <summary>
		/// Both setters discard the value, so these always report Passthrough and Ignore.
		/// </summary>
		public  MissingMappingAction MissingMappingAction
		{ 
			get { return MissingMappingAction.Passthrough; } 
			set {} 
		} 
		
		public  MissingSchemaAction MissingSchemaAction
		{
			get { return MissingSchemaAction.Ignore; } 
			set {}  
		} 
		
		/// <summary>
		/// A new empty collection is made on every get, so mappings added to it are not kept.
		/// </summary>
		public  ITableMappingCollection TableMappings
		{
			get 
			{ 
				DataTableMappingCollection t = new DataTableMappingCollection();
				return t; 
			} 
		} 
		
		/// <summary>
		/// Returns the set's existing tables in order; no schema is read from the database.
		/// </summary>
		public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
		{
			DataTable[] dataTables = new DataTable[dataSet.Tables.Count];
			dataSet.Tables.CopyTo(dataTables, 0);
			return dataTables;
		}
		
		/// <summary>
		/// The key comes from the record's ApplicationId column; the cast throws when that value is
		/// not a string, for example DBNull.
		/// </summary>
		public virtual int Fill(ApplicationDataSet dataSet, IDataRecord dataRecord)
		{
			return Fill(dataSet, (string) dataRecord["ApplicationId"]);
		}

		public virtual int Fill(ApplicationDataSet dataSet, DataRow dataRecord)
		{
			return Fill(dataSet, (string) dataRecord["ApplicationId"]);
		}		
						
		/// <summary>
		/// Returns 0 when the row is found; a missing id raises ApplicationNotFoundException, its
		/// text built from the "inex" resource and the table name.
		/// </summary>
		public virtual int Fill(ApplicationDataSet dataSet, string applicationId)
		{
			if(!FillByApplicationId(dataSet, applicationId))
				throw new ApplicationNotFoundException(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("inex"), resourceManagerTables.GetString("Application")));
			else
				return 0;
		}
		
		/// <summary>
		/// When GetFillParameters has been called and a value set, this fills one row by the
		/// parameter's value, and Fill(…, string) throws if it is absent. Without parameters or a
		/// value the whole table is loaded, ordered by ApplicationId.
		/// </summary>
		public virtual int Fill(ApplicationDataSet dataSet)
		{
		
			// Only the first parameter is consulted and its value is passed as ToString text; a
			// missing row still throws from Fill(…, string).
			if (fillDataParameters != null && fillDataParameters[0].Value != null)
			{
				Fill(dataSet, fillDataParameters[0].Value.ToString());
			}
			else if(!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "Fill", FillMethod.ENTIRE_TABLE, new string[]{}, new object[]{}))
			{
			
			
				// On a cache hit Retrieve has already filled dataSet and the database is skipped;
				// on a miss the load, AcceptChanges and cache Add all run before Cleanup.
				try
				{
					InitializeMembers();
					connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
					ApplicationSet = dataSet;
					// maxRows of -1 builds no LIMIT clause, and the loop cap in
					// LoadDataApplication never triggers because counter starts at 0 and only
					// grows.
					LoadChildApplication(0,-1);
					// AcceptChanges marks loaded rows Unchanged, so a later Update does not treat
					// them as inserts.
					dataSet.AcceptChanges();
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "Fill", FillMethod.ENTIRE_TABLE, new string[]{}, new object[]{}, Configuration.Cache.PrettyOften);
				}
				finally
				{
				
					Cleanup();
				}
			}
			
			return 0;
		}
		
		/// <summary>
		/// Returns true on a cache hit without inspecting the set; on a miss it returns whether the
		/// database held the id.
		/// </summary>
		public virtual bool FillByApplicationId(ApplicationDataSet dataSet,string applicationId)
		{
			if(!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillByApplicationId", FillMethod.PRIMARY_KEY, new string[]{"ApplicationId"}, new object[]{applicationId}))
			{
				InitializeMembers();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				
				ApplicationSet = dataSet;
				
				// A detached row carries the key into ScanByApplicationId as the query parameter;
				// it is added to the table only if a row is fetched.
				rowApplication = ApplicationSet.Application.NewApplicationRow();
				rowApplication.ApplicationId = applicationId;
				
				try
				{
					LoadByApplicationId(0,-1);
					dataSet.AcceptChanges();
					
					// Only a found row is cached, so a missing id is read from the database again.
					if (RcdFound1 != 0)
						EnterpriseLibrary.Instance.GetCache().Add(dataSet,"FillByApplicationId", FillMethod.PRIMARY_KEY, new string[]{"ApplicationId"}, new object[]{applicationId}, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
				// RcdFound1 is a field, so its value from the load is still readable after
				// Cleanup.
				if (RcdFound1==0)
					return false;
			}
			
			return true;
		}

		/// <summary>
		/// A typed set is filled directly; any other set gets a new ApplicationDataSet filled and
		/// then merged into it.
		/// </summary>
		public virtual int Fill(DataSet dataSet)
		{
			ApplicationSet=dataSet as ApplicationDataSet;
			if (ApplicationSet!=null)
				return Fill(ApplicationSet);
			ApplicationSet= new ApplicationDataSet();
			Fill(ApplicationSet);
			dataSet.Merge(ApplicationSet);
			return 0;
		}

		/// <summary>
		/// startRow is a zero-based offset and maxRows the page size, both passed to LIMIT and both
		/// part of the cache key; (20, 10) becomes "LIMIT 20,10", rows 21 to 30 in ApplicationId
		/// order.
		/// </summary>
		public virtual int FillPage(ApplicationDataSet dataSet, int startRow, int maxRows)
		{
			if(!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPage", FillMethod.RANGE, new string[]{}, new object[]{}, startRow, maxRows))
			{
			
				InitializeMembers();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				
				ApplicationSet = dataSet;
				
				
				
				try
				{
					LoadChildApplication(startRow, maxRows);
					dataSet.AcceptChanges();
					EnterpriseLibrary.Instance.GetCache().Add(dataSet,"FillPage", FillMethod.RANGE, new string[]{}, new object[]{}, startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally
				{
				
					Cleanup();
				}
			}
			
			return 0;
		}
		
		/// <summary>
		/// Not cached, so each call runs the COUNT query.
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
			
			cmApplicationSelect1 = connDefault.GetCommand("SELECT COUNT(*) FROM `Application` ", false);
			ApplicationSelect1 = cmApplicationSelect1.FetchData();
			// A NULL count is read as 0.
			recordCount = ApplicationSelect1.IsDBNull(0) ? 0 : ApplicationSelect1.GetInt32(0);
			ApplicationSelect1.Close();
			return recordCount;
		}
		
		/// <summary>
		/// The parameter is created once and kept; after this call and once a value is set,
		/// Fill(ApplicationDataSet) switches from a whole table load to a single row load.
		/// </summary>
		public virtual IDataParameter[] GetFillParameters()
		{
			if (fillDataParameters == null)
			{

				// GetFactory throws when no provider is registered under this invariant name.
				DbProviderFactory factory = DbProviderFactories.GetFactory("MySQLDriverCS");

				DbParameter parameter;

				parameter = factory.CreateParameter();
				parameter.ParameterName = "ApplicationId";
				parameter.DbType = DbType.AnsiString;
				
				fillDataParameters = new DbParameter[] {
													  parameter											  
												  };
			}
			return fillDataParameters;
		}

		public virtual int Update(DataSet dataSet)
		{
			InitializeMembers();
			ApplicationSet = dataSet as ApplicationDataSet;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

				
			if (ApplicationSet != null)
			{
				try
				{
					// Every row statement runs inside this transaction; any exception rolls back
					// all rows and is rethrown, leaving the data set's changes pending.
					connDefault.BeginTransaction();
					foreach (ApplicationDataSet.ApplicationRow dataRow in ApplicationSet.Application)
					{
						rowApplication = dataRow;
						// Unchanged rows are skipped. ReadRowApplication must run first: it sets
						// Gx_mode, _Gxremove and the original description, and for a deleted row
						// swaps rowApplication for a copy of its original values, as a Deleted
						// row's current values cannot be read.
						if (DKL.IsRowChanged(rowApplication))
						{
							ReadRowApplication();
							if (rowApplication.RowState == DataRowState.Added)
							{
								InsertApplication();
							}
							else
								if (_Gxremove)
							{
								Delete();
							}
							else
							{
								UpdateApplication();
							}
						}
					}
					// The cache is refreshed and changes accepted only after Commit, so a failed
					// Commit leaves the pending changes in the data set.
					connDefault.Commit();
					// The cache is refreshed with the saved set only after Commit succeeds.
					EnterpriseLibrary.Instance.GetCache().Update(ApplicationSet, (long) Configuration.Cache.PrettyOften);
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
				throw new ArgumentException(resourceManager.GetString("nulldset"));
			return 0;
		}		
		#endregion
		#endregion  // Members
		
		#region DataLocker event methods

		private void  LoadRowApplication()
		{
			AddRowApplication();
		}
		
		private void ReadRowApplication()
		{
			// Existing rows take the description from the Original version, the value as loaded;
			// added rows have no original, so the current value is used.
			Gx_mode = Utils.Mode.FromRowState(rowApplication.RowState);
			if (rowApplication.RowState != DataRowState.Added)
			{
				m__ApplicationDescriptionOriginal = rowApplication[ApplicationSet.Application.ApplicationDescriptionColumn.ColumnName,DataRowVersion.Original];
			}
			else
			{
				m__ApplicationDescriptionOriginal = rowApplication[ApplicationSet.Application.ApplicationDescriptionColumn.ColumnName];
			}
			_Gxremove= (rowApplication.RowState == DataRowState.Deleted);
			if (_Gxremove)
			{
				rowApplication = (ApplicationDataSet.ApplicationRow) Utils.DataSetUtil.CloneOriginalDataRow(rowApplication);
			}
		}		
 
		/// <summary>
		/// Looks up rowApplication's current id and overwrites both columns with the stored values,
		/// setting RcdFound1 to 1 or 0; Gx_mode is saved and restored around Close, so the caller's
		/// mode is kept.
		/// </summary>
		private void GetByPrimaryKey()
		{
			IDataReader ApplicationSelect;
		
			ReadWriteCommand cmApplicationSelect1 = connDefault.GetCommand("SELECT `ApplicationId`, `ApplicationDescription` FROM `Application` WHERE `ApplicationId` = @ApplicationId ", false);
			
			
			// The Count check keeps the parameter from being added twice when the returned command
			// already has one; slot 0 is then filled either way.
			if (cmApplicationSelect1.IDbCommand.Parameters.Count == 0)
				cmApplicationSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@ApplicationId", DbType.AnsiString));
			cmApplicationSelect1.SetParameter(0,rowApplication[ApplicationSet.Application.ApplicationIdColumn.ColumnName]);
			ApplicationSelect = cmApplicationSelect1.FetchData();
			if (cmApplicationSelect1.HasMoreRows)
			{
				RcdFound1 = 1;
				rowApplication[ApplicationSet.Application.ApplicationIdColumn.ColumnName] = dsDefault.Db.GetString(ApplicationSelect, 0);
				rowApplication[ApplicationSet.Application.ApplicationDescriptionColumn.ColumnName] = dsDefault.Db.GetString(ApplicationSelect, 1);
				
				sMode1 = Gx_mode;
				Gx_mode = StatementType.Select;
				ApplicationSelect.Close();
				Gx_mode = sMode1;
			}
			else
			{
				RcdFound1 = 0;
				ApplicationSelect.Close();
			}
		}
		
		/// <summary>
		/// Skipped in insert mode. Otherwise FOR UPDATE locks the row inside the transaction; a
		/// locked row raises ApplicationDataLockedException, and a missing row or a changed
		/// description raises ApplicationDataChangedException. Example: loaded "Sales", stored now
		/// "Billing", so the compare fails and no statement runs. Only the description is compared,
		/// since the id is the lookup key.
		/// </summary>
		private void CheckOptimisticConcurrencyApplication()
		{
			if ( Gx_mode != StatementType.Insert)
			{
				IDataReader ApplicationSelect;
				
					
				ReadWriteCommand cmApplicationSelect1 = connDefault.GetCommand("SELECT `ApplicationId`, `ApplicationDescription` FROM `Application` WHERE `ApplicationId` = @ApplicationId  FOR UPDATE ", false); 
				
				
				if (cmApplicationSelect1.IDbCommand.Parameters.Count == 0)
					cmApplicationSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@ApplicationId", DbType.AnsiString));
				cmApplicationSelect1.SetParameter(0,rowApplication[ApplicationSet.Application.ApplicationIdColumn.ColumnName]);
				ApplicationSelect = cmApplicationSelect1.FetchData();
				if ( cmApplicationSelect1.Locked)
				{
					ApplicationSelect.Close();
					throw new ApplicationDataLockedException(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("lock"), resourceManagerTables.GetString("Application")));
				}
				else
				{
					if (!(cmApplicationSelect1.HasMoreRows) || !(Utils.StringUtil.ObjectStringEquals(m__ApplicationDescriptionOriginal, dsDefault.Db.GetString(ApplicationSelect,1) )))
					{
						ApplicationSelect.Close();
						throw new ApplicationDataChangedException(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("waschg"), resourceManagerTables.GetString("Application")));
					}				
				}
				ApplicationSelect.Close();
			}
		}
		
		/// <summary>
		/// The concurrency check returns at once in insert mode. The Updating event fires before
		/// parameters are bound, so a handler's edits to the row's fields reach the INSERT.
		/// </summary>
		private void InsertApplication()
		{
		
			CheckOptimisticConcurrencyApplication();
			
			AfterConfirmApplication();
			 
			ReadWriteCommand cmApplicationSelect1 = connDefault.GetCommand("INSERT INTO `Application` (`ApplicationId`, `ApplicationDescription`) VALUES (@ApplicationId, @ApplicationDescription)", false);
			
			
			if (cmApplicationSelect1.IDbCommand.Parameters.Count == 0)
			{
				cmApplicationSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@ApplicationId", DbType.AnsiString));
				cmApplicationSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@ApplicationDescription", DbType.AnsiString));
			}
			
			
			// With this flag set, a duplicate key is read from DupKey after ExecuteStmt and raised
			// as ApplicationDuplicateKeyException.
			cmApplicationSelect1.ErrorMask |= ErrorMask.DUPLICATE_KEY_EXCEPTION;
			cmApplicationSelect1.SetParameter(0,rowApplication[ApplicationSet.Application.ApplicationIdColumn.ColumnName]);
			cmApplicationSelect1.SetParameter(1,rowApplication[ApplicationSet.Application.ApplicationDescriptionColumn.ColumnName]);
			cmApplicationSelect1.ExecuteStmt();
			if (cmApplicationSelect1.DupKey)
			{
				throw new ApplicationDuplicateKeyException(resourceManager.GetString("noupdate"));
			}			
			OnApplicationUpdated(new ApplicationEventArgs(rowApplication, StatementType.Insert));
		 	
			EndLevelApplication();
		}
		
		private void UpdateApplication()
		{
			
			CheckOptimisticConcurrencyApplication();
			
			AfterConfirmApplication();
			
			// Parameters are added and filled in SQL placeholder order: description at index 0, id
			// at index 1.
			ReadWriteCommand cmApplicationSelect1 = connDefault.GetCommand("UPDATE `Application` SET `ApplicationDescription`=@ApplicationDescription  WHERE `ApplicationId` = @ApplicationId", false);
			
			
			
			if (cmApplicationSelect1.IDbCommand.Parameters.Count == 0)
			{
				cmApplicationSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@ApplicationDescription", DbType.AnsiString));
				cmApplicationSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@ApplicationId", DbType.AnsiString));
			}
			cmApplicationSelect1.SetParameter(0,rowApplication[ApplicationSet.Application.ApplicationDescriptionColumn.ColumnName]);
			cmApplicationSelect1.SetParameter(1,rowApplication[ApplicationSet.Application.ApplicationIdColumn.ColumnName]);
			cmApplicationSelect1.ExecuteStmt();
			OnApplicationUpdated(new ApplicationEventArgs(rowApplication, StatementType.Update));
			
			EndLevelApplication();
		}
		
		private void  Delete()
		{
			// Forcing Delete mode makes the concurrency check run and tells Updating handlers the
			// row is being removed.
			Gx_mode = StatementType.Delete;
			
			CheckOptimisticConcurrencyApplication();
			
			AfterConfirmApplication();
			
			ReadWriteCommand cmApplicationSelect1 = connDefault.GetCommand("DELETE FROM `Application`  WHERE `ApplicationId` = @ApplicationId", false);
			
			if (cmApplicationSelect1.IDbCommand.Parameters.Count == 0)
				cmApplicationSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@ApplicationId", DbType.AnsiString));
			cmApplicationSelect1.ErrorMask |= ErrorMask.INFO_MSG_EXCEPTION;
			
			cmApplicationSelect1.SetParameter(0,rowApplication[ApplicationSet.Application.ApplicationIdColumn.ColumnName]);
			cmApplicationSelect1.ExecuteStmt();
			// On a foreign key error, CheckDeleteErrorsApplication looks for Permission rows using
			// this id and throws when any exists.
			if (cmApplicationSelect1.ForeignKeyError)
			{
				CheckDeleteErrorsApplication();				
			}
			OnApplicationUpdated(new ApplicationEventArgs(rowApplication,StatementType.Delete));
			rowApplication.Delete();
	
			sMode1 = Gx_mode;
			Gx_mode = StatementType.Delete;
			EndLevelApplication();
			Gx_mode = sMode1;
		}
		
		private void CheckDeleteErrorsApplication()
		{
			IDataReader ApplicationSelect;
			
			// Message comes from the "del" resource formatted with the literal table name
			// Permission.
			ReadWriteCommand cmApplicationSelect1 = connDefault.GetCommand("SELECT `PermissionId` FROM `Permission` WHERE `ApplicationId` = @ApplicationId ", false);
			
			
			
			if (cmApplicationSelect1.IDbCommand.Parameters.Count == 0)
				cmApplicationSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@ApplicationId", DbType.AnsiString));
			cmApplicationSelect1.SetParameter(0,rowApplication[ApplicationSet.Application.ApplicationIdColumn.ColumnName]);
			ApplicationSelect = cmApplicationSelect1.FetchData();
			if (cmApplicationSelect1.HasMoreRows)
			{
				ApplicationSelect.Close();
				throw new PermissionInvalidDeleteException(string.Format(resourceManager.GetString("del"),"Permission"));
			}
			ApplicationSelect.Close();
		}
		
		private void EndLevelApplication()
		{
			IsModified = 0;
		}
			
		#endregion
		#region Scanning methods

		/// <summary>
		/// Same query as ScanStartApplication plus a WHERE on the id. With maxRows &gt;= 0,
		/// startRow 0 gives "LIMIT n" and any other startRow gives "LIMIT start,n"; maxRows 0
		/// returns nothing, and a negative maxRows drops LIMIT so startRow is not used, e.g. (5,
		/// -1) returns every match.
		/// </summary>
		private void ScanByApplicationId(int startRow, int maxRows)
		{
			m_WhereString = " WHERE TM1.`ApplicationId` = @ApplicationId";
            if (maxRows >= 0)
			{
				if (startRow == 0)
				{
					scmdbuf = " SELECT " + m_SelectString1 + " FROM `Application` TM1" +
					m_WhereString + " ORDER BY TM1.`ApplicationId` LIMIT " + maxRows;  
				}
				else
				{
					scmdbuf = " SELECT " + m_SelectString1 + " FROM `Application` TM1" +
					m_WhereString + " ORDER BY TM1.`ApplicationId` LIMIT " + startRow + "," + maxRows; 
				}
			}
			else
			{
				scmdbuf = "SELECT " + m_SelectString1 + " FROM `Application` TM1" + 
				m_WhereString + " ORDER BY TM1.`ApplicationId` ";
			}
			
			cmApplicationSelect4 = connDefault.GetCommand(scmdbuf, false);
					
			
			
			if (cmApplicationSelect4.IDbCommand.Parameters.Count == 0)
				cmApplicationSelect4.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@ApplicationId", DbType.AnsiString));
			cmApplicationSelect4.SetParameter(0,rowApplication[ApplicationSet.Application.ApplicationIdColumn.ColumnName]);
			ApplicationSelect4 = cmApplicationSelect4.FetchData();
			// Reset before loading, because ScanLoadApplication sets RcdFound1 only when a row
			// exists.
			RcdFound1 = 0;
			ScanLoadApplication();
		}
		
		private void ScanStartApplication(int startRow, int maxRows)
		{
			m_WhereString = "";
            
			
			if (maxRows >= 0)
			{
				if (startRow == 0)
				{
					scmdbuf = " SELECT " + m_SelectString1 + " FROM `Application` TM1" +
					m_WhereString + " ORDER BY TM1.`ApplicationId` LIMIT " + maxRows;  
				}
				else
				{
					scmdbuf = " SELECT " + m_SelectString1 + " FROM `Application` TM1" +
					m_WhereString + " ORDER BY TM1.`ApplicationId` LIMIT " + startRow + "," + maxRows; 
				}
			}
			else
			{
				scmdbuf = "SELECT " + m_SelectString1 + " FROM `Application` TM1" + 
				m_WhereString + " ORDER BY TM1.`ApplicationId` ";
			}
			cmApplicationSelect4 = connDefault.GetCommand(scmdbuf, false);
			
					
			ApplicationSelect4 = cmApplicationSelect4.FetchData();
			RcdFound1 = 0;
			ScanLoadApplication();
		}
		
		private void ScanNextApplication()
		{
			// Read's result is stored in HasMoreRows so ScanLoadApplication sees the end of data.
			cmApplicationSelect4.HasMoreRows = ApplicationSelect4.Read();
			RcdFound1 = 0;
			ScanLoadApplication();
		}
		
		/// <summary>
		/// Copies the reader's current row into rowApplication by index; on end of data it leaves
		/// RcdFound1 as the caller set it.
		/// </summary>
		private void ScanLoadApplication()
		{
			Gx_mode = StatementType.Select;
			if (cmApplicationSelect4.HasMoreRows)
			{
				RcdFound1 = 1;
				rowApplication[ApplicationSet.Application.ApplicationIdColumn.ColumnName] = dsDefault.Db.GetString(ApplicationSelect4, 0);
				rowApplication[ApplicationSet.Application.ApplicationDescriptionColumn.ColumnName] = dsDefault.Db.GetString(ApplicationSelect4, 1);
			}
		}
		
		private void ScanEndApplication()
		{
			ApplicationSelect4.Close();
		}
		#endregion
		
		#region Before Confirm Methods

		
		/// <summary>
		/// Raises Updating with the current row and mode just before each statement's parameters
		/// are bound.
		/// </summary>
		private void AfterConfirmApplication()
		{
			// Before Confirm Rules
			ApplicationEventArgs eventArgs = new ApplicationEventArgs(rowApplication, Gx_mode);
			
			OnApplicationUpdating(eventArgs);
	 	}
		#endregion
	
		#region LoadDataMethods	

		private void 	CreateNewRowApplication()
		{
			rowApplication = (ApplicationDataSet.ApplicationRow) ApplicationSet.Application.NewApplicationRow();
		}
		
		/// <summary>
		/// BeginLoadData turns off notifications, index upkeep and constraints while rows are
		/// added; EnforceConstraints is saved and restored so the set keeps its setting after
		/// EndLoadData.
		/// </summary>
		private void LoadChildApplication(int startRow, int maxRows)
		{
			CreateNewRowApplication();
			
			bool enforceConstraints = ApplicationSet.EnforceConstraints;
			ApplicationSet.Application.BeginLoadData();
			
			ScanStartApplication(startRow, maxRows);
			LoadDataApplication(maxRows);
			
			ApplicationSet.Application.EndLoadData();
			ApplicationSet.EnforceConstraints = enforceConstraints;
		}
		
		/// <summary>
		/// Trace for LIMIT 2 with rows A and B: A is current, so add A, new buffer, advance to B;
		/// add B, new buffer, advance finds none and RcdFound1 becomes 0, ending with counter 2.
		/// The counter cap stops the loop once maxRows rows are added, whatever the reader still
		/// holds.
		/// </summary>
		private void LoadDataApplication(int maxRows)
		{
			int counter=0;
			if (RcdFound1 != 0)
			{
				ScanLoadApplication();
				while (RcdFound1 != 0 && counter != maxRows)
				{
					counter++;
					LoadRowApplication();
					CreateNewRowApplication();
					ScanNextApplication();
				}
			}
			if (counter>0)
			{
				// The loop always ends with RcdFound1 at 0 or at the cap, so it is set back to 1
				// to tell FillByApplicationId that a row was loaded.
				RcdFound1=1;
			}
			ScanEndApplication();
		}
		
		/// <summary>
		/// Unlike LoadChildApplication no new row is made here; the caller must have placed the key
		/// in rowApplication.
		/// </summary>
		private void LoadByApplicationId(int startRow, int maxRows)
		{
			bool enforceConstraints = ApplicationSet.EnforceConstraints;
			ApplicationSet.Application.BeginLoadData();
			
			
			ScanByApplicationId(startRow, maxRows);
			LoadDataApplication(maxRows);
			
			ApplicationSet.Application.EndLoadData();
			ApplicationSet.EnforceConstraints = enforceConstraints;
		}
		#endregion
		
		#region AddRowMethods	
		/// <summary>
		/// Attaches the filled buffer; the loop then creates a new buffer so the next fetch does
		/// not overwrite this row.
		/// </summary>
		private void AddRowApplication()
		{
			ApplicationSet.Application.AddApplicationRow(rowApplication);
		}
		#endregion
		
		#region ApplicationEvent
		public delegate void ApplicationUpdateEventHandler(object sender, ApplicationEventArgs e); 
		
		/// <summary>
		/// Row can be replaced, but the adapter keeps writing rowApplication after the event, so
		/// only edits to the row's fields change what is saved.
		/// </summary>
		public class ApplicationEventArgs: EventArgs
		{
		   private StatementType m_statementType; 
		   private ApplicationDataSet.ApplicationRow m_dataRow; 
		   
		   public ApplicationEventArgs(ApplicationDataSet.ApplicationRow row, StatementType statementType)
		   {
			  m_dataRow = row; 
			  m_statementType = statementType; 
		   }
		   
		   public System.Data.StatementType StatementType
		   {
			   get { return m_statementType; }
			}
	
		   public ApplicationDataSet.ApplicationRow Row
		   {
			   get { return m_dataRow; }
			   set { m_dataRow = value; }
			}
		} 
		
		/// <summary>
		/// Raised after each statement runs, inside the open transaction and before Commit.
		/// </summary>
		public event ApplicationUpdateEventHandler ApplicationUpdated;
		
		private void OnApplicationUpdated(ApplicationEventArgs e)
		{
			if (ApplicationUpdated != null) 
				ApplicationUpdated(this, e);
		} 
		
		/// <summary>
		/// Raised before each statement; an exception from a handler ends Update, rolling back the
		/// transaction.
		/// </summary>
		public event ApplicationUpdateEventHandler ApplicationUpdating;
		
		private void OnApplicationUpdating(ApplicationEventArgs e)
		{
			if (ApplicationUpdating != null) 
				ApplicationUpdating(this, e);
		} 
		#endregion
		
		#region Exceptions classes

		/// <summary>
		/// Raised by Fill(dataSet, applicationId) when no row has the id.
		/// </summary>
		[Serializable]
		public class ApplicationNotFoundException : DataNotFoundException
		{
			/// <summary>
			///     Default constructor.
			/// </summary>     
			public ApplicationNotFoundException()
			{
			}
	
			/// <summary>
			///     Constructor with a message.
			/// </summary>     
			public ApplicationNotFoundException(string message)
				: base(message)
			{
			}
	   
		 	/// <summary>
			/// Constructor with a message and an inner exception.
			/// </summary>     
			public ApplicationNotFoundException(string message, Exception inner)
				: base(message, inner)
			{
			      
			}
	   
		  	/// <summary>
			/// Constructor for serialization support.
			/// </summary>    
			protected ApplicationNotFoundException(
				System.Runtime.Serialization.SerializationInfo info,
				System.Runtime.Serialization.StreamingContext context)
				: base(info, context)
			{
			      
			}
		} 
		
		/// <summary>
		/// Raised when the FOR UPDATE select reports the row locked.
		/// </summary>
		[Serializable]
		public class ApplicationDataLockedException : DataLockedException
		{
			/// <summary>
			///     Default constructor.
			/// </summary>
			public ApplicationDataLockedException()
			{
			}
	
			/// <summary>
			///     Constructor with a message.
			/// </summary>
			public ApplicationDataLockedException(string message)
				: base(message)
			{
			}
	   
			/// <summary>
			/// Constructor with a message and an inner exception.
			/// </summary>
			public ApplicationDataLockedException(string message, Exception inner)
				: base(message, inner)
			{
			      
			}
	   
			/// <summary>
			/// Constructor for serialization support.
			/// </summary>     
			protected ApplicationDataLockedException(
				System.Runtime.Serialization.SerializationInfo info,
				System.Runtime.Serialization.StreamingContext context)
				: base(info, context)
			{
			      
			}
		} 
		
		/// <summary>
		/// Raised when the row is gone or its stored description no longer matches the original.
		/// </summary>
		[Serializable]
		public class ApplicationDataChangedException : DataChangedException
		{
			/// <summary>
			///     Default constructor.
			/// </summary>
			public ApplicationDataChangedException()
			{
			}
	
			/// <summary>
			///     Constructor with a message.
			/// </summary>
			public ApplicationDataChangedException(string message)
				: base(message)
			{
			}
	   
		 	/// <summary>
			/// Constructor with a message and an inner exception.
			/// </summary> 
			public ApplicationDataChangedException(string message, Exception inner)
				: base(message, inner)
			{
			      
			}
	   
			/// <summary>
			/// Constructor for serialization support.
			/// </summary>     
			protected ApplicationDataChangedException(
				System.Runtime.Serialization.SerializationInfo info,
				System.Runtime.Serialization.StreamingContext context)
				: base(info, context)
			{
			      
			}
		} 
		
		/// <summary>
		/// Raised by InsertApplication when the INSERT reports a duplicate key.
		/// </summary>
		[Serializable]
		public class ApplicationDuplicateKeyException : DuplicateKeyException
		{
			/// <summary>
			///     Default constructor.
			/// </summary>  

			public ApplicationDuplicateKeyException()
			{
			}
	
			/// <summary>
			///     Constructor with a message.
			/// </summary>
			public ApplicationDuplicateKeyException(string message)
				: base(message)
			{
			}
	   
			/// <summary>
			/// Constructor with a message and an inner exception.
			/// </summary>    
			public ApplicationDuplicateKeyException(string message, Exception inner)
				: base(message, inner)
			{
			      
			}
	   
			/// <summary>
			/// Constructor for serialization support.
			/// </summary>     
			protected ApplicationDuplicateKeyException(
				System.Runtime.Serialization.SerializationInfo info,
				System.Runtime.Serialization.StreamingContext context)
				: base(info, context)
			{
			      
			}
		}		
		/// <summary>
		/// Raised by CheckDeleteErrorsApplication when Permission rows still use the application's
		/// id.
		/// </summary>
		[Serializable]
		public class PermissionInvalidDeleteException : InvalidDeleteException
		{
			/// <summary>
			///     Default constructor.
			/// </summary>  

			public PermissionInvalidDeleteException()
			{
			}
	
			/// <summary>
			///     Constructor with a message.
			/// </summary>
			public PermissionInvalidDeleteException(string message)
				: base(message)
			{
			}
	   
			/// <summary>
			/// Constructor with a message and an inner exception.
			/// </summary>    
			public PermissionInvalidDeleteException(string message, Exception inner)
				: base(message, inner)
			{
			      
			}
	   
			/// <summary>
			/// Constructor for serialization support.
			/// </summary>     
			protected PermissionInvalidDeleteException(
				System.Runtime.Serialization.SerializationInfo info,
				System.Runtime.Serialization.StreamingContext context)
				: base(info, context)
			{
			      
			}
		}	
		#endregion
		
		/// <summary>
		/// Disposes the per-call DataStore; the Fill paths and Update call it from finally blocks.
		/// </summary>
		protected void Cleanup()
		{
			// close data stores
			dsDefault.Dispose();
		}
		private void Initialize()
		{
			resourceManager =  Utils.ResourceManager.Instance;
			resourceManagerTables  = new ResourceManager("Vallevan.Tables",Assembly.GetExecutingAssembly());
			RcdFound1=0;
			IsModified=0;
			scmdbuf="";
			m_WhereString = "";
			recordCount=0;
			_Gxremove=false;
			// A placeholder that ReadRowApplication replaces before any comparison is made.
			m__ApplicationDescriptionOriginal = new object ();
			// Thread.GetData returns null for an empty slot, leaving Transaction null, and a
			// transaction set by the caller is never replaced here.
			if (Transaction==null || Transaction==m_SlotTransaction) // If no transaction was set, try to retrieve it from the thread data
				Transaction = m_SlotTransaction = (IDbTransaction) System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName)); // Gets the transaction from threadslot if it exists
		}
	}

}
