using System ;
using System.Data ;
using System.Globalization ;
using System.Runtime.Serialization ;
using System.Reflection ;
using System.Resources ;
using System.Security;
using System.Threading ;
using System.Runtime.Remoting ;

using Microsoft.Practices.EnterpriseLibrary.Common;

using Vallevan.Caching;
using Vallevan.Utils;
using Vallevan.Data;

using Vallevan.EnterpriseLibrary.Security.Database.DataSets;
using System.Data.Common;
using Vallevan.EnterpriseLibrary.Security;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL
{
/// <summary>
/// PermissionTypeDataAdapter class.
/// </summary>
public class PermissionTypeDataAdapter: System.Data.IDataAdapter, IPermissionTypeDataAdapter
{
    // Default constructor
    public PermissionTypeDataAdapter()
    {
    }

	/// <summary>
	/// This runs again on every fill, count and update, so each call starts with fresh state and a
	/// new DataStore. Cleanup disposes that DataStore afterwards.
	/// </summary>
	private void InitializeMembers()
	{
		PermissionTypeSet = new PermissionTypeDataSet();
		Initialize() ;
        dsDefault = new DataStore(new Vallevan.Data.MySQLDriverHandler(), "MySQLDriverCS", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
	}

	#region Properties

	private PermissionTypeDataSet PermissionTypeSet;
	
	/// <summary>
	/// Current transaction
	/// </summary>
	public IDbTransaction Transaction
	{
		get { return daCurrentTransaction ; }
		set{ daCurrentTransaction = value ; }
	}	
	
	private IDbTransaction daCurrentTransaction ;
	private IDbTransaction m_SlotTransaction;

	/// <summary>
	/// Always Passthrough.
	/// </summary>
	public MissingMappingAction MissingMappingAction
	{
		// The adapter maps columns itself, so mapping settings are ignored.
		get { return MissingMappingAction.Passthrough; }
		set {}
	}

	/// <summary>
	/// If The table does not exist, return an empty set
	/// </summary>
	public MissingSchemaAction MissingSchemaAction
	{	 
		get { return MissingSchemaAction.Ignore; }
		set {}
	}

	/// <summary>
	/// Returns an empty table mapping collection, so any user specified table mapping is ignored.
	/// </summary>
	public ITableMappingCollection TableMappings
	{
		get 
		{ 
			// A new empty collection is returned on each call, so mappings added to it have no
			// effect.
			DataTableMappingCollection emptyTableMappings = new DataTableMappingCollection();
			return emptyTableMappings;
		}
	}

	#endregion
	
	#region Methods
	
	/// <summary>
	/// Returns the tables of the DataSet
	/// </summary>
	public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
	{
		DataTable[] loadedTables = new DataTable[dataSet.Tables.Count];
		dataSet.Tables.CopyTo(loadedTables, 0);
		return loadedTables ;	
	}           

	/// <summary>
	/// This method fills an instance of PermissionTypeDataSet using the PermissionTypeId
	/// read from an IDataRecord.
	/// </summary>   
	public virtual int Fill(PermissionTypeDataSet dataSet, IDataRecord dataRecord)
	{	        
		return Fill(dataSet,(int)dataRecord["PermissionTypeId"]);
    }

	/// <summary>
	/// This method fills an instance of PermissionTypeDataSet using the PermissionTypeId
	/// read from a DataRow.
	/// </summary>   
	public virtual int Fill(PermissionTypeDataSet dataSet, DataRow dataRecord)
	{	        
		return Fill(dataSet,(int)dataRecord["PermissionTypeId"]);
    }

	/// <summary>
	/// This method fills an instance of PermissionTypeDataSet using
	/// the primary or foreign keys described here:
	/// PermissionTypeId
	/// </summary>
	/// <exception cref="PermissionTypeNotFoundException">Thrown if the query does not satisfy the primary
	/// key</exception>
	public virtual int Fill(PermissionTypeDataSet dataSet,
							int permissionTypeId )
	{
		if (!FillByPermissionTypeId(
								  dataSet
								, permissionTypeId))
		{
			// The message is built from resource strings, with the table name filled into the
			// "inex" template.
			string error = string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("inex"),  resourceManagerTables.GetString("PermissionType"));
			throw new PermissionTypeNotFoundException(error);
		}
		return 0 ;
	}

	/// <summary>
	/// This method fills an instance of PermissionTypeDataSet using the primary keys described here:
	///PermissionTypeId
	/// 
	/// If fill parameters were set, the record with that key is loaded; otherwise all records are loaded
	///</summary>
	public virtual int Fill(PermissionTypeDataSet dataSet)
	{
		if (fillDataParameters != null && fillDataParameters[0].Value != null)
		{
			// With a fill parameter value set, only the first parameter is used, and it is parsed as the
			// id. A missing id makes Fill throw PermissionTypeNotFoundException.
			Fill(dataSet, int.Parse(fillDataParameters[0].Value.ToString()));
		}
		else
		{
            
            // Fill with no fill parameters is cached under a key with no arguments, so later calls
            // return the cached rows without querying until the cache entry expires.
            if(!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "Fill", FillMethod.All, new string[0], new object[0]))
			{			
				try
				{
					InitializeMembers();

                    connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
	    			PermissionTypeSet = dataSet ;
					LoadChildPermissiontype(0,-1);
					dataSet.AcceptChanges();
                    EnterpriseLibrary.Instance.GetCache().Add(
						dataSet, 
						"Fill", 
						FillMethod.All, 
						new string[0], 
						new object[0],
                        Configuration.Cache.AlmostNever);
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
	/// This method fills an instance of PermissionTypeDataSet using the primary keys:
	/// PermissionTypeId
	/// 
	/// </summary>
	public virtual bool FillByPermissionTypeId(
		PermissionTypeDataSet dataSet,
		int permissionTypeId)
	{
		// Look for the cached version of this dataset
        if (!EnterpriseLibrary.Instance.GetCache().Retrieve(
			dataSet, 
			"FillByPermissionTypeId", 
			FillMethod.ByPK, 
			new string[]{ "PermissionTypeId" }, 
			new object[]{permissionTypeId}))
		{
			InitializeMembers();

            connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			PermissionTypeSet = dataSet ;
	
			rowPermissionType = PermissionTypeSet.PermissionType.NewPermissionTypeRow();
					
			// pk
			rowPermissionType.PermissionTypeId = permissionTypeId;
		

			try
			{
				LoadByPermissionTypeId(0,-1);				
				dataSet.AcceptChanges();
                if (RcdFound3 != 0)
                    EnterpriseLibrary.Instance.GetCache().Add(
					dataSet, 
					"FillByPermissionTypeId", 
					FillMethod.ByPK, 
					new string[]{ "PermissionTypeId" }, 
					new object[]{permissionTypeId},
                    Configuration.Cache.AlmostNever);
			}
			finally
			{
				Cleanup();
			}
			
			// A cache hit returns true without checking for rows. RcdFound3 is only meaningful
			// after the query has run.
			if (RcdFound3 == 0)
			{
				return false;
			}
		}
		return true;
	}
    
	public virtual int Fill(DataSet dataSet)
	{
		PermissionTypeSet = dataSet as PermissionTypeDataSet;
		if (PermissionTypeSet != null)
		{
			return Fill(PermissionTypeSet);
		}
		else
		{
			// A plain DataSet is filled through a typed set and then merged, which leaves any
			// existing tables in place.
			PermissionTypeSet = new PermissionTypeDataSet() ;
			Fill(PermissionTypeSet);
			dataSet.Merge(PermissionTypeSet) ;
			return 0;
		}
	}		

	/// <summary>
	/// This method fills an instance of PermissionTypeDataSet using the primary keys described here:
	/// PermissionTypeId
	/// 
	/// Limits the output to a range of records.
	///</summary>
	public virtual int FillPage(PermissionTypeDataSet dataSet, int startRow, int maxRows)
	{
		// The page bounds are part of the cache key, so each page is cached separately.
		if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPage", FillMethod.Limit, new string[0], new object[0], startRow, maxRows))
		{					
			InitializeMembers();

            connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			PermissionTypeSet = dataSet ;

			try
			{
				LoadChildPermissiontype(startRow, maxRows);
				dataSet.AcceptChanges();
				EnterpriseLibrary.Instance.GetCache().Add(
					dataSet, 
					"FillPage", 
					FillMethod.Limit, 
					new string[0], 
					new object[0],
					startRow,
					maxRows,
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
	/// This method performs a GetRecordCount on the Dataset and returns  
	/// an integer value.
	/// Filter and Order conditions are not taken in account when the 
	/// record count is performed. The number represents
	/// the total number of records available in the table. 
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
		cmPermissionTypeSelect1 = connDefault.GetCommand("SELECT COUNT(*) FROM `PermissionType` " ,  false);	
		PermissionTypeSelect1 = cmPermissionTypeSelect1.FetchData();

		// COUNT(*) always returns a row. The DBNull check maps a null count to 0.
		recordCount = PermissionTypeSelect1.IsDBNull(0)?0:PermissionTypeSelect1.GetInt32(0) ;

		PermissionTypeSelect1.Close();

		return recordCount;
	}

	
	/// <summary>
	/// This method returns the parameters used to fill the Dataset.
	/// </summary>
	public virtual IDataParameter[] GetFillParameters()
	{
		// Built once and then reused, so values set on these parameters persist and switch Fill to
		// the single-record path.
		if (fillDataParameters == null)
		{
			// The provider is looked up by invariant name, so it must be registered in the
			// provider factories configuration.
			DbProviderFactory pf = DbProviderFactories.GetFactory( "MySQLDriverCS" );
			DbParameter dbParameterPermissionTypeId = pf.CreateParameter();
			dbParameterPermissionTypeId.ParameterName = "PermissionTypeId";
			dbParameterPermissionTypeId.DbType = DbType.Int32;

			fillDataParameters = new DbParameter[]{
				dbParameterPermissionTypeId};
		}
		return fillDataParameters;
	}

	/// <summary>
	/// This method is invoked by the Framework or by the user calling Update(). The Adapter
	/// then determins what records should be updated based upon the RowState property.
	/// </summary>	 
	public virtual int Update(DataSet dataSet)
	{
		InitializeMembers();

		PermissionTypeSet = dataSet as PermissionTypeDataSet ;

        connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
		if (PermissionTypeSet != null)
		{
			try
			{			
				// Every insert, update and delete in the loop shares this transaction. A failure
				// on any row rolls back all of them, and nothing is committed or accepted for that
				// call.
				connDefault.BeginTransaction();
			
		
				foreach (PermissionTypeDataSet.PermissionTypeRow  modifiedRow  in  PermissionTypeSet.PermissionType)
				{
					rowPermissionType = modifiedRow ;
					// Unchanged rows are skipped, so they cost no lock or statement.
					if (Helpers.IsRowChanged(rowPermissionType))
					{
					   	ReadRowPermissiontype();
					
						if (rowPermissionType.RowState == DataRowState.Added)
						{
							// Insert row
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
			    // The cache is refreshed and changes accepted only after Commit, so a failed
			    // commit leaves the pending changes in the data set.
				connDefault.Commit();
			    EnterpriseLibrary.Instance.GetCache().Update(PermissionTypeSet, (long)Configuration.Cache.AlmostNever );
				// AcceptChanges runs only after every row has been written, so a failure leaves
				// the row states in place and the same Update can be retried.
				dataSet.AcceptChanges() ;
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
			// Update accepts only a PermissionTypeDataSet, and any other DataSet throws.
			throw new ArgumentException(resourceManager.GetString("nulldset"));
		}
		return 0;
	}


	/// <summary>
	/// This method computes the derived fields of the current row and adds it to the table.
	/// </summary>
	private void LoadRowPermissiontype()
	{
		OnLoadActionsPermissiontype() ;
		AddRowPermissiontype();
	}

	/// <summary>
	/// This method determines the mode of the current row and keeps its original values
	/// for the optimistic concurrency check.
	/// </summary>
	private void ReadRowPermissiontype()
	{
	    Gx_mode= Mode.FromRowState(rowPermissionType.RowState);
		if (rowPermissionType.RowState != DataRowState.Added)
		{
			// Modified and deleted rows compare with the Original version, which is the value last
			// read from the database. Added rows have no Original version, so their current values
			// are kept instead.
			m__PermissionTypeDescriptionOriginal = rowPermissionType["PermissionTypeDescription",DataRowVersion.Original];
			m__PermissionScopeOriginal = rowPermissionType["PermissionScope",DataRowVersion.Original];
		}
		else
		{
			m__PermissionTypeDescriptionOriginal = rowPermissionType["PermissionTypeDescription"];
			m__PermissionScopeOriginal = rowPermissionType["PermissionScope"];
		}
		// Set before the clone so that Update can pick between Delete and UpdatePermissiontype
		// after this method returns.
		_Gxremove = (rowPermissionType.RowState == DataRowState.Deleted);
		
		if (_Gxremove)
		{
			// A deleted DataRow throws when its current values are read, so the delete path works
			// on a copy built from the original values.
			rowPermissionType = (PermissionTypeDataSet.PermissionTypeRow)Vallevan.Utils.DataSetUtil.CloneOriginalDataRow(rowPermissionType);
		}

	}

	private void LoadPermissiontype()
	{
		// Full description, for example scope 2 with description "Read" gives "2 / Read". The
		// scope's numeric value is used, not an enum name.
		rowPermissionType.PermissionTypeFullDescription= (rowPermissionType.PermissionScope).ToString().Trim()+" / "+rowPermissionType.PermissionTypeDescription;;
	}

	void OnLoadActionsPermissiontype()
	{
		rowPermissionType.PermissionTypeFullDescription= (rowPermissionType.PermissionScope).ToString().Trim()+" / "+rowPermissionType.PermissionTypeDescription;;
	}
		
	void CheckExtendedTablePermissiontype()
	{		
		rowPermissionType.PermissionTypeFullDescription= (rowPermissionType.PermissionScope).ToString().Trim()+" / "+rowPermissionType.PermissionTypeDescription;;
		// The scope must be a value defined in PermissionScopeEnum, and both inserts and updates
		// reject any other value before the write.
		if (! Enum.IsDefined(typeof(PermissionScopeEnum), (int)rowPermissionType["PermissionScope"]))
		{
			throw new PermissionScopeInvalidValue("Invalid Component Type Value");
		}
	}
	
	private void GetByPrimaryKey()
	{
		// Shared by FillByPermissionTypeId's reload of a single row; fills the current row in
		// place without adding it to the table, so callers that need it in the table must add it
		// themselves.
		string sSelectString1 = "SELECT `PermissionTypeId`, `PermissionTypeDescription`, `PermissionScope` FROM `PermissionType` WHERE `PermissionTypeId` ";
		sSelectString1 += "= @PermissionTypeId ";
		
		IDataReader dataRecords;
		  
		ReadWriteCommand cmPermissionTypeSelect3 = connDefault.GetCommand(sSelectString1 ,  false);	

		if (cmPermissionTypeSelect3.IDbCommand.Parameters.Count == 0)
		{
			cmPermissionTypeSelect3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionTypeId", DbType.Int32));
		}
		
		cmPermissionTypeSelect3.SetParameter(0, rowPermissionType["PermissionTypeId"]) ;
		
		dataRecords = cmPermissionTypeSelect3.FetchData();

		if (cmPermissionTypeSelect3.HasMoreRows)
		{
			RcdFound3 = 1;

			rowPermissionType["PermissionTypeId"] = dsDefault.Db.GetInt32(dataRecords,0);
			rowPermissionType["PermissionTypeDescription"] = dsDefault.Db.GetString(dataRecords,1);
			rowPermissionType["PermissionScope"] = dsDefault.Db.GetInt32(dataRecords,2);
			sMode3 = Gx_mode ;
			Gx_mode = StatementType.Select;
			LoadPermissiontype();
			Gx_mode =	sMode3 ;
		}
		else
		{
			RcdFound3 = 0;		
		}
		dataRecords.Close();
	}

	/// <summary>
	/// This method checks whether the selected record is locked or not
	/// If the selected record is locked, a PermissionTypeDataLockedException is thrown to the
	/// invoking method to show a message to the user
	/// If not, optimist locking is checked also to see if the database has been changed
	/// If it was changed, then the code throws an exeption to show a message to the user to refresh the row.
	/// </summary>
	private void CheckOptimisticConcurrencyPermissiontype()
	{
	    // Inserts skip the check because an added row has no stored record to compare against.
	    if (Gx_mode!=StatementType.Insert)
	    {
            // FOR UPDATE holds the row lock until the transaction that Update opened commits or
            // rolls back, so no other writer can change it between this check and the write that
            // follows.
            ReadWriteCommand cmPermissionTypeSelect2 = connDefault.GetCommand("SELECT `PermissionTypeId`, `PermissionTypeDescription`, `PermissionScope` FROM `PermissionType` WHERE `PermissionTypeId` = @PermissionTypeId  FOR UPDATE " ,  false);
								
			if (cmPermissionTypeSelect2.IDbCommand.Parameters.Count == 0)
			{
				cmPermissionTypeSelect2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionTypeId", DbType.Int32));
			}
			
			cmPermissionTypeSelect2.SetParameter(0, rowPermissionType["PermissionTypeId"]) ;
			
			IDataReader dataRecords;
			dataRecords = cmPermissionTypeSelect2.FetchData();
	
			if (cmPermissionTypeSelect2.Locked)
			{
				dataRecords.Close();
				throw new PermissionTypeDataLockedException(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("lock"),  resourceManagerTables.GetString("PermissionType")));
			}
			
			// A missing row, a changed description or a changed scope all count as a concurrent
			// change, so an update or delete only goes through when the row still matches the
			// values read when it was loaded. The description compares as strings, while the scope
			// compares with Equals against a boxed Int32.
			if (( !(cmPermissionTypeSelect2.HasMoreRows) ) || ( !(StringUtil.ObjectStringEquals(m__PermissionTypeDescriptionOriginal, dsDefault.Db.GetString(dataRecords,1) )) ) || ( !(m__PermissionScopeOriginal.Equals(( dsDefault.Db.GetInt32(dataRecords,2) ))) ) )
			{
				dataRecords.Close();
				throw new PermissionTypeDataChangedException(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("waschg"),  resourceManagerTables.GetString("PermissionType")));
			}
			dataRecords.Close();
		}
	}


    /// <summary>
    /// Inserts the current row as a new record.
    /// </summary> 
	private void InsertPermissiontype()
	{
	    CheckOptimisticConcurrencyPermissiontype();	    
	    CheckExtendedTablePermissiontype(); 
	    AfterConfirmPermissiontype();
			
		// The id column is left out because the database generates it, and it is read back below.
		ReadWriteCommand cmPermissionTypeInsert4 = connDefault.GetCommand("INSERT INTO `PermissionType` (`PermissionTypeDescription`, `PermissionScope`) VALUES (@PermissionTypeDescription, @PermissionScope)" ,  false);
		if (cmPermissionTypeInsert4.IDbCommand.Parameters.Count == 0)
		{
			cmPermissionTypeInsert4.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionTypeDescription", DbType.AnsiString));
			cmPermissionTypeInsert4.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionScope", DbType.Int32));
		}
		
		// A duplicate key is added to the error mask, so the command wrapper reports it instead of
		// treating it as a generic failure.
		cmPermissionTypeInsert4.ErrorMask |= Vallevan.Data.ErrorMask.DuplicateRecord;

		cmPermissionTypeInsert4.SetParameter(0, rowPermissionType["PermissionTypeDescription"]) ;

		cmPermissionTypeInsert4.SetParameter(1, rowPermissionType["PermissionScope"]) ;
		
		cmPermissionTypeInsert4.ExecuteStmt();	   

		ReadWriteCommand cmPermissionTypeSelectIdentity = connDefault.GetCommand("SELECT LAST_INSERT_ID() ", true);
		IDataReader PermissionTypeSelectIdentity = cmPermissionTypeSelectIdentity.FetchData();
		// LAST_INSERT_ID is scoped to the connection, so it returns the key generated by the
		// INSERT just above and not one from another session. The new key is written back so that
		// event handlers and the cache see the stored id.
		rowPermissionType.PermissionTypeId = (int)(double)(double) Convert.ToDecimal(PermissionTypeSelectIdentity.GetString(0));
		PermissionTypeSelectIdentity.Close();

		OnPermissionTypeUpdated(new PermissionTypeEventArgs(rowPermissionType, StatementType.Insert));
		EndLevelPermissiontype() ;
	}

    /// <summary>
    /// Updates the current row.
    /// </summary> 
	private void UpdatePermissiontype()
	{
	    CheckOptimisticConcurrencyPermissiontype();
	    CheckExtendedTablePermissiontype() ;
	    AfterConfirmPermissiontype();
		  			
		ReadWriteCommand cmPermissionTypeUpdate5 = connDefault.GetCommand("UPDATE `PermissionType` SET `PermissionTypeDescription`=@PermissionTypeDescription, `PermissionScope`=@PermissionScope  WHERE `PermissionTypeId` = @PermissionTypeId",  false);
		if (cmPermissionTypeUpdate5.IDbCommand.Parameters.Count == 0)
		{
			cmPermissionTypeUpdate5.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionTypeDescription", DbType.AnsiString));
			cmPermissionTypeUpdate5.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionScope", DbType.Int32));
			cmPermissionTypeUpdate5.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionTypeId", DbType.Int32));
		}
		
		cmPermissionTypeUpdate5.SetParameter(0, rowPermissionType["PermissionTypeDescription"]) ;

		cmPermissionTypeUpdate5.SetParameter(1, rowPermissionType["PermissionScope"]) ;

		cmPermissionTypeUpdate5.SetParameter(2, rowPermissionType["PermissionTypeId"]) ;
		
		cmPermissionTypeUpdate5.ExecuteStmt();
		OnPermissionTypeUpdated(new PermissionTypeEventArgs(rowPermissionType, StatementType.Update));
		EndLevelPermissiontype() ;
	}

	private void Delete()
	{
		Gx_mode = StatementType.Delete;

	    CheckOptimisticConcurrencyPermissiontype();
	    OnDeleteControlsPermissiontype();
	    AfterConfirmPermissiontype();
		 			
		ReadWriteCommand cmPermissionTypeDelete6 = connDefault.GetCommand("DELETE FROM `PermissionType`  WHERE `PermissionTypeId` = @PermissionTypeId",  false);
		if (cmPermissionTypeDelete6.IDbCommand.Parameters.Count == 0)
		{
			cmPermissionTypeDelete6.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionTypeId", DbType.Int32));
		}
		
	    // A foreign key failure is added to the mask so the delete does not throw at once.
	    // CheckDeleteErrorsPermissiontype then turns it into an exception that names the
	    // referencing table.
	    cmPermissionTypeDelete6.ErrorMask |= Vallevan.Data.ErrorMask.ForeignKeyError;

		cmPermissionTypeDelete6.SetParameter(0, rowPermissionType["PermissionTypeId"]) ;
		
		cmPermissionTypeDelete6.ExecuteStmt();

		// This only runs when the delete was refused, so that the blocking Permission rows can be
		// named.
		if (cmPermissionTypeDelete6.ForeignKeyError)
		{
			CheckDeleteErrorsPermissiontype() ;
		}

	    OnPermissionTypeUpdated(new PermissionTypeEventArgs(rowPermissionType, StatementType.Delete));
	    
		// The row is marked deleted only after the database delete and the Updated event have both
		// succeeded.
		rowPermissionType.Delete();

		// Gx_mode is saved and restored around EndLevelPermissiontype so the mode set at the start
		// of this method stays the same for the rest of the loop.
		sMode3 = Gx_mode ;
		Gx_mode = StatementType.Delete;
		EndLevelPermissiontype() ;
		Gx_mode =	sMode3 ;
	}

	void OnDeleteControlsPermissiontype()
	{
		// Recomputed before the Updating event so that handlers see a complete row for a delete
		// too.
		rowPermissionType.PermissionTypeFullDescription= (rowPermissionType.PermissionScope).ToString().Trim()+" / "+rowPermissionType.PermissionTypeDescription;;
	}
		
	void CheckDeleteErrorsPermissiontype()
	{
		IDataReader dataReaderToCheckDelete;

		ReadWriteCommand cmPermissionTypeDeleteCheckPermission = connDefault.GetCommand("SELECT `PermissionId` FROM `Permission` WHERE `PermissionTypeId` = @PermissionTypeId ",  false);
		if (cmPermissionTypeDeleteCheckPermission.IDbCommand.Parameters.Count == 0)
		{
			cmPermissionTypeDeleteCheckPermission.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionTypeId", DbType.Int32));
		}
		
		cmPermissionTypeDeleteCheckPermission.SetParameter(0, rowPermissionType["PermissionTypeId"]) ;
		dataReaderToCheckDelete = cmPermissionTypeDeleteCheckPermission.FetchData();

		if (cmPermissionTypeDeleteCheckPermission.HasMoreRows)
		{
			dataReaderToCheckDelete.Close();
			// Deleting a type that any Permission row still references is refused, and the
			// exception rolls back the whole Update.
			throw new PermissionInvalidDeleteException(string.Format(resourceManager.GetString("del"), "Permission"));
		}
		dataReaderToCheckDelete.Close();
	}

	private void EndLevelPermissiontype()
	{
		IsModified = 0;	
	}

	private void ScanByPermissionTypeId(int startRow, int maxRows)
	{
		m_WhereString = " WHERE TM1.`PermissionTypeId` = @PermissionTypeId";

		// A negative maxRows loads every row. For example, startRow 20 with maxRows 10 gives
		// "LIMIT 20,10", which skips 20 rows and returns the next 10.
		if (maxRows >= 0)
		{
			if (startRow == 0)
			{
				scmdbuf = " SELECT " + m_SelectString3 + sFromString3 + m_WhereString + " ORDER BY TM1.`PermissionTypeId`" +" LIMIT "+maxRows;
			}
			else
			{
				scmdbuf = " SELECT " + m_SelectString3 + sFromString3 + m_WhereString + " ORDER BY TM1.`PermissionTypeId`" +" LIMIT "+startRow + ","+maxRows;
			}
						
		}
		else
		{
			scmdbuf = "SELECT " + m_SelectString3 + sFromString3 + m_WhereString +" ORDER BY TM1.`PermissionTypeId` ";		   
		}
		cmPermissionTypeSelect4 = connDefault.GetCommand(scmdbuf ,  false);	

		if (cmPermissionTypeSelect4.IDbCommand.Parameters.Count == 0)
		{
			cmPermissionTypeSelect4.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionTypeId", DbType.Int32));
		}
		
		cmPermissionTypeSelect4.SetParameter(0, rowPermissionType["PermissionTypeId"]);

		PermissionTypeSelect4 = cmPermissionTypeSelect4.FetchData();
		
		RcdFound3 = 0;
		ScanLoadPermissiontype();
	}

	private void ScanStartPermissiontype(int startRow, int maxRows)
	{
		m_WhereString = "";
		if (maxRows >= 0)
		{
			if (startRow == 0)
			{
				scmdbuf = " SELECT " + m_SelectString3 + sFromString3 + m_WhereString + " ORDER BY TM1.`PermissionTypeId`" +" LIMIT " + maxRows;
			}
			else
			{
				scmdbuf = " SELECT " + m_SelectString3 + sFromString3 + m_WhereString + " ORDER BY TM1.`PermissionTypeId`" +" LIMIT " + startRow + "," + maxRows;
			}
						
		}
		else
		{
			scmdbuf = "SELECT " + m_SelectString3 + sFromString3 + m_WhereString +" ORDER BY TM1.`PermissionTypeId` ";		   
		}
		cmPermissionTypeSelect4 = connDefault.GetCommand(scmdbuf ,  false);

    	PermissionTypeSelect4 = cmPermissionTypeSelect4.FetchData();
		RcdFound3 = 0;
		ScanLoadPermissiontype();
    }

	private void ScanNextPermissiontype()
	{
		cmPermissionTypeSelect4.HasMoreRows = PermissionTypeSelect4.Read() ;
		RcdFound3 = 0;
		ScanLoadPermissiontype();
	}

	private void ScanLoadPermissiontype()
	{
		Gx_mode = StatementType.Select ;
		if (cmPermissionTypeSelect4.HasMoreRows)
		{
			RcdFound3 = 1 ;
			rowPermissionType["PermissionTypeId"] = dsDefault.Db.GetInt32(PermissionTypeSelect4,0);
			rowPermissionType["PermissionTypeDescription"] = dsDefault.Db.GetString(PermissionTypeSelect4,1);
			rowPermissionType["PermissionScope"] = dsDefault.Db.GetInt32(PermissionTypeSelect4,2);
		}		
	}

	private void ScanEndPermissiontype()
	{
		PermissionTypeSelect4.Close() ;
	}

	void AfterConfirmPermissiontype()
	{
		// Raised before the SQL runs. An exception thrown by a handler cancels the write and rolls
		// back the whole Update.
		OnPermissionTypeUpdating(new PermissionTypeEventArgs(rowPermissionType, Gx_mode));
	}
	
	private void CreateNewRowPermissiontype()
	{
		rowPermissionType = PermissionTypeSet.PermissionType.NewPermissionTypeRow() ;
	}
	  
	private void LoadChildPermissiontype(int startRow, int maxRows)
	{
		CreateNewRowPermissiontype();
		// EnforceConstraints is restored after EndLoadData, which re-checks constraints on the
		// loaded rows.
		bool enforceConstraints = PermissionTypeSet.EnforceConstraints;
		PermissionTypeSet.PermissionType.BeginLoadData();
		ScanStartPermissiontype(startRow, maxRows);
		LoadDataPermissiontype(maxRows);
		
		PermissionTypeSet.PermissionType.EndLoadData();
		PermissionTypeSet.EnforceConstraints = enforceConstraints;
	}

	private void LoadDataPermissiontype(int maxRows)
	{
		int rowCount = 0;
		if (RcdFound3 != 0)
		{
			ScanLoadPermissiontype() ;
			// The rowCount check also stops at the page size. With maxRows of -1 it never matches,
			// so the loop runs until the reader has no rows left.
			while ( (RcdFound3 != 0) && (rowCount != maxRows) )
			{
				rowCount++;
				LoadRowPermissiontype();
				// Each loaded row is added to the table, so a new blank row is needed before the
				// next record is read into it.
				CreateNewRowPermissiontype() ;
				ScanNextPermissiontype()  ;
			}
		}
		// RcdFound3 is 1 when any row was loaded, so FillByPermissionTypeId can tell a hit from a
		// miss.
		if (rowCount > 0)
		{
			RcdFound3 = 1;
		}
		
		ScanEndPermissiontype();						
	}

	private void LoadByPermissionTypeId(int  startRow, int maxRows)
	{
		bool enforceConstraints = PermissionTypeSet.EnforceConstraints;
		PermissionTypeSet.PermissionType.BeginLoadData();
		ScanByPermissionTypeId(startRow, maxRows);
		LoadDataPermissiontype(maxRows);
		
		PermissionTypeSet.PermissionType.EndLoadData();
		PermissionTypeSet.EnforceConstraints = enforceConstraints;
	}

	private void AddRowPermissiontype()
	{
		PermissionTypeSet.PermissionType.AddPermissionTypeRow(rowPermissionType);	
	}
	#endregion

	#region Events
	
	#region PermissionTypeUpdated
	/// <summary>
	/// Event arguments for the PermissionTypeUpdated event
	/// </summary>
	public class PermissionTypeEventArgs : System.EventArgs
		{
			private StatementType m_statementType;
			private PermissionTypeDataSet.PermissionTypeRow m_dataRow;
			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="row">The PermissionType Row</param>
			/// <param name="statementType">The StatementType</param>
			public PermissionTypeEventArgs(PermissionTypeDataSet.PermissionTypeRow row,
										   StatementType statementType)
			{
				m_dataRow = row;
				m_statementType = statementType;
			}
			/// <summary>
			/// StatementType property gets the private m_statementType property
			/// </summary>
			public StatementType StatementType
			{
				get { return m_statementType; }
			}
			/// <summary>
			/// Row property gets or sets the associated row for this PermissionType.
			/// </summary>
			public PermissionTypeDataSet.PermissionTypeRow Row
			{
				get { return m_dataRow; }
				set { m_dataRow = value; }
			}
		}

	/// <summary>
	/// Delegate to event handler for the PermissionTypeUpdated event
	/// </summary>
	public delegate void PermissionTypeUpdateEventHandler(object sender, PermissionTypeEventArgs e);
	/// <summary>
	/// Event raised after a PermissionType is updated to the database
	/// </summary>
	public event PermissionTypeUpdateEventHandler PermissionTypeUpdated;

	/// <summary>
	/// Raises the PermissionTypeUpdated event after a PermissionType is updated to the database
	/// </summary>
	private void OnPermissionTypeUpdated(PermissionTypeEventArgs e)
	{
		if (PermissionTypeUpdated != null)
		{
			PermissionTypeUpdated(this, e);
		}
	}

	/// <summary>
	/// Event raised before a PermissionType is updated to the database
	/// </summary>
	public event PermissionTypeUpdateEventHandler PermissionTypeUpdating;

	/// <summary>
	/// Raises the PermissionTypeUpdating event before a PermissionType is updated to the database
	/// </summary>
	private void OnPermissionTypeUpdating(PermissionTypeEventArgs e)
	{
		if (PermissionTypeUpdating != null)
		{
			PermissionTypeUpdating(this, e);
		}
	}
	
		
	/// <summary>
	/// PermissionTypeNotFoundException class.
	/// </summary>
	[Serializable]
	public class PermissionTypeNotFoundException : DataNotFoundException 
	{
		public PermissionTypeNotFoundException() { }
		public PermissionTypeNotFoundException(string message) : base(message) { }
		public PermissionTypeNotFoundException(string message, Exception inner) : base(message, inner) { }
		protected PermissionTypeNotFoundException(
			SerializationInfo info, 
			StreamingContext context) : base(info, context) { }
				
	}

	/// <summary>
	/// PermissionScopeInvalidValue class.
	/// </summary>
	[Serializable]
	public class PermissionScopeInvalidValue : UserException 
	{
		public PermissionScopeInvalidValue() { }
		public PermissionScopeInvalidValue(string message) : base(message) { }
		public PermissionScopeInvalidValue(string message, Exception inner) : base(message, inner) { }
		protected PermissionScopeInvalidValue(
			SerializationInfo info, 
			StreamingContext context) : base(info, context) { }
	}

	/// <summary>
	/// PermissionTypeDataLockedException class.
	/// </summary>
	[Serializable]
	public class PermissionTypeDataLockedException : DataLockedException 
	{
		public PermissionTypeDataLockedException() { }
		public PermissionTypeDataLockedException(string message) : base(message) { }
		public PermissionTypeDataLockedException(string message, Exception inner) : base(message, inner) { }
		protected PermissionTypeDataLockedException(
			SerializationInfo info, 
			StreamingContext context) : base(info, context) { }
	}

	/// <summary>
	/// PermissionTypeDataChangedException class.
	/// </summary>
	[Serializable]
	public class PermissionTypeDataChangedException : DataChangedException 
	{
		public PermissionTypeDataChangedException() { }
		public PermissionTypeDataChangedException(string message) : base(message) { }
		public PermissionTypeDataChangedException(string message, Exception inner) : base(message, inner) { }
		protected PermissionTypeDataChangedException(
			SerializationInfo info, 
			StreamingContext context) : base(info, context) { }
	}

	/// <summary>
	/// PermissionInvalidDeleteException class.
	/// </summary>
	[Serializable]
	public class PermissionInvalidDeleteException : InvalidDeleteException 
	{
		public PermissionInvalidDeleteException() { }
		public PermissionInvalidDeleteException(string message) : base(message) { }
		public PermissionInvalidDeleteException(string message, Exception inner) : base(message, inner) { }
		protected PermissionInvalidDeleteException(
			SerializationInfo info, 
			StreamingContext context) : base(info, context) { }
	}
	#endregion
	/// <summary>
	/// Clean up
	/// </summary>
	protected void Cleanup()
	{
        // Cleanup disposes only the DataStore, and the connection comes from it.
        dsDefault.Dispose();
  	}
	#endregion

	#region Variables

	private System.Resources.ResourceManager resourceManager ;
	private System.Resources.ResourceManager resourceManagerTables ;
	private DataStore dsDefault ;
	private PermissionTypeDataSet.PermissionTypeRow rowPermissionType ;
	private ReadWriteConnection connDefault ;
	private ReadWriteCommand cmPermissionTypeSelect1;
	private IDataReader PermissionTypeSelect1 ;
	private ReadWriteCommand cmPermissionTypeSelect4;
	private IDataReader PermissionTypeSelect4 ;
    protected DbParameter[] fillDataParameters ;

	StatementType Gx_mode ;
	StatementType sMode3 ;
	private short RcdFound3 ;
	private short IsModified ;
	private int recordCount;
	private string scmdbuf ;
	private string m_WhereString;
	private const string sFromString3 = " FROM `PermissionType` TM1";

	private readonly string m_SelectString3 = "TM1.`PermissionTypeId`, TM1.`PermissionTypeDescription`, TM1.`PermissionScope`";

	private bool _Gxremove;

	private object m__PermissionTypeDescriptionOriginal ;
	private object m__PermissionScopeOriginal ;

	/// <summary>
	/// Initialization code
	/// </summary>
	private void Initialize()
	{
		resourceManager = Vallevan.Utils.ResourceManager.Instance ;
		resourceManagerTables = new System.Resources.ResourceManager( "Vallevan.Tables", System.Reflection.Assembly.GetExecutingAssembly()) ;

		RcdFound3 = 0 ;
		scmdbuf = "";
		recordCount = 0 ;
		_Gxremove = false ;
		// These are placeholder objects that match no database value, so the concurrency check
		// would fail until ReadRowPermissiontype sets the real originals.
		m__PermissionTypeDescriptionOriginal = new object();
		m__PermissionScopeOriginal = new object();
		IsModified = 0 ;
		m_WhereString = "";

		// A transaction set by the caller takes priority. Otherwise the transaction stored in the
		// thread's named slot is used, and this may be null; it is read again on each call.
		if (Transaction == null || Transaction == m_SlotTransaction)
		{
			Transaction = m_SlotTransaction = (IDbTransaction)System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName)) ;
		}
	}

	#endregion

}

}
