using System;
using System.Threading;
using System.Data;
using System.Data.Common;
using Vallevan.Data;
using Vallevan.Caching;
using Vallevan.Utils;
using System.Globalization;
using System.Resources;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle
{
	/// <summary>
	/// Role Permission DataAdapter class.
	/// </summary>
	/// <remarks>
	/// This class is used to fill and update the RolePermissionDataSet
	/// </remarks>
	public class RolePermissionDataAdapter : IDataAdapter, Vallevan.EnterpriseLibrary.Security.Database.DataSets.IRolePermissionDataAdapter
	{
		///<summary>
		///Role Permission Data Adapter Constructor
		///</summary>
		public RolePermissionDataAdapter()
		{
		}
		private void InitializeMembers()
		{
			RolePermissionSet = new Vallevan.EnterpriseLibrary.Security.Database.DataSets.RolePermissionDataSet();
			Initialize();
			dsDefault = new DataStore(new OracleHandler(), "System.Data.OracleClient", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
		}

		/// <summary>
		/// Gets or sets the transaction used by the adapter.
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
		/// Gets or sets the behaviour for the missing mapping action.
		/// </summary>
		public MissingMappingAction MissingMappingAction
		{
			get
			{
				// Mappings are fixed: MissingMappingAction is always Passthrough and the setter
				// ignores its value.
				return MissingMappingAction.Passthrough;
			}
			set
			{
			}
		}

		/// <summary>
		/// Gets or sets the behaviour for the missing schema action.
		/// </summary>
		public MissingSchemaAction MissingSchemaAction
		{
			get
			{
				// MissingSchemaAction is always Ignore and the setter ignores its value.
				return MissingSchemaAction.Ignore;
			}
			set
			{
			}
		}

		/// <summary>
		/// Retrieves a collection of TableMappings that specify how the source data is translated.
		/// </summary>
		public ITableMappingCollection TableMappings
		{
			get
			{
				// A new empty collection is returned on each get, so mappings added by a caller
				// are lost.
				return new DataTableMappingCollection();
			}
		}

		/// <summary>
		/// Retrieves schema information for Role Permission Data Set.
		/// </summary>
		public virtual System.Data.DataTable[] FillSchema(System.Data.DataSet dataSet, System.Data.SchemaType schemaType)
		{
			// No schema is read from the database. This returns the tables already in the DataSet,
			// whatever schemaType is.
			System.Data.DataTable[] dataTables = new System.Data.DataTable[dataSet.Tables.Count];
			dataSet.Tables.CopyTo( dataTables, 0);
			return dataTables;
		}

		/// <summary>
		/// Fill Role Permission DataSet with data from an given dataRecord.
		/// </summary>
		/// <param name="dataSet">an instance of RolePermissionDataSet to populate</param>
		/// <param name="dataRecord">an instance of IDataRecord with RolePermission data</param>
		public virtual int Fill( Vallevan.EnterpriseLibrary.Security.Database.DataSets.RolePermissionDataSet dataSet, IDataRecord dataRecord)
		{
			return Fill( dataSet, Convert.ToInt32( dataRecord[ "RoleId"]), Convert.ToInt32( dataRecord[ "PermissionId"]));
		}

		/// <summary>
		/// Fill Role Permission DataSet with data from an given dataRecord.
		/// </summary>
		/// <param name="dataSet">an instance of RolePermissionDataSet to populate</param>
		/// <param name="dataRecord">an instance of DataRow with RolePermission data</param>
		public virtual int Fill( Vallevan.EnterpriseLibrary.Security.Database.DataSets.RolePermissionDataSet dataSet, DataRow dataRecord)
		{
			return Fill( dataSet, Convert.ToInt32( dataRecord[ "RoleId"]), Convert.ToInt32( dataRecord[ "PermissionId"]));
		}

		/// <summary>
		/// Fill Role Permission with data retrieved from RolePermissionDab database using
		/// a given key dataset.
		/// </summary>
		public virtual int Fill( Vallevan.EnterpriseLibrary.Security.Database.DataSets.RolePermissionDataSet dataSet, int roleId, int permissionId)
		{
			// A missing row becomes RolePermissionNotFoundException here, while
			// FillByRoleIdPermissionId itself only returns false.
			if( ! FillByRoleIdPermissionId( dataSet, roleId, permissionId))
				throw new RolePermissionNotFoundException( string.Format( CultureInfo.InvariantCulture, resourceManager.GetString( "inex"), resourceManagerTables.GetString( "RolePermission")));
			return 0;
		}

		/// <summary>
		/// Fill Role Permission DataSet using the default SELECT statment.
		/// </summary>
		public virtual int Fill( Vallevan.EnterpriseLibrary.Security.Database.DataSets.RolePermissionDataSet dataSet)
		{
			if( fillDataParameters != null && fillDataParameters[0].Value != null)
			{
				// Once GetFillParameters has been called and a value set, this overload no longer
				// reads the whole table; it fills by the key held in those two parameters, which
				// must then hold integer values.
				Fill( dataSet, int.Parse( fillDataParameters[0].Value.ToString()), 
					int.Parse( fillDataParameters[1].Value.ToString()));
			}
			else if( ! EnterpriseLibrary.Instance.GetCache().Retrieve( dataSet, "Fill", FillMethod.NoCustomMethod, new string[ ] { }, new object[ ] { }))
			{
				try
				{
					// InitializeMembers creates a new DataStore on each call and Cleanup disposes
					// it in the finally, so each public call opens and releases its own store.
					InitializeMembers();
					connDefault = dsDefault.GetReadWriteConnection( daCurrentTransaction);
					// The caller's DataSet replaces the one InitializeMembers created, so rows
					// load directly into it.
					RolePermissionSet = dataSet;
					LoadChildRolepermission( 0, -1);
					// AcceptChanges marks the loaded rows Unchanged, so a later Update does not
					// write them back as inserts.
					dataSet.AcceptChanges();
					// The result is cached under the method name and its key values, so the same
					// call with the same arguments is served from the cache until the entry
					// expires.
					EnterpriseLibrary.Instance.GetCache().Add( dataSet, "Fill", FillMethod.NoCustomMethod, new string[ ] { }, new object[ ] { }, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

		/// <summary>
		/// Fill Role Permission DataSet with data retrieved from RolePermissionDab database that has a RoleId matching a given value.
		/// </summary>
		public virtual bool FillByRoleIdPermissionId( Vallevan.EnterpriseLibrary.Security.Database.DataSets.RolePermissionDataSet dataSet, int roleId, int permissionId)
		{
			// On a cache hit the DataSet is filled from the cache and the database is not opened.
			if( !EnterpriseLibrary.Instance.GetCache().Retrieve( dataSet, "FillByRoleIdPermissionId", FillMethod.FillByPrimaryKey, new string[ ] { "RoleId", "PermissionId"}, new object[ ] { roleId, permissionId}))
			{
				InitializeMembers();
				connDefault = dsDefault.GetReadWriteConnection( daCurrentTransaction);
				RolePermissionSet = dataSet;
				// This detached row only carries the key values that the scan binds as parameters.
				// It is never added to the table.
				rowRolePermission = RolePermissionSet.RolePermission.NewRolePermissionRow();
				rowRolePermission.RoleId = roleId;
				rowRolePermission.PermissionId = permissionId;
				try
				{
					LoadByRoleIdPermissionId( 0, -1);
					dataSet.AcceptChanges();
					if( RcdFound5 != 0)
						EnterpriseLibrary.Instance.GetCache().Add( dataSet, "FillByRoleIdPermissionId", FillMethod.FillByPrimaryKey, new string[ ] { "RoleId", "PermissionId"}, new object[ ] { roleId, permissionId}, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
				// RcdFound5 is only checked after a cache miss. A cache hit returns true, since
				// only a found row is cached.
				if( RcdFound5 == 0)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Fill Role Permission DataSet with data retrieved from Role database that has a RoleId matching a given value.
		/// </summary>
		public virtual int FillByRoleId( Vallevan.EnterpriseLibrary.Security.Database.DataSets.RolePermissionDataSet dataSet, int roleId)
		{
			if( !EnterpriseLibrary.Instance.GetCache().Retrieve( dataSet, "FillByRoleId", FillMethod.CustomMethod, new string[ ] { "RoleId"}, new object[ ] { roleId}))
			{
				InitializeMembers();
				connDefault = dsDefault.GetReadWriteConnection( daCurrentTransaction);
				RolePermissionSet = dataSet;
				rowRolePermission = RolePermissionSet.RolePermission.NewRolePermissionRow();
				rowRolePermission.RoleId = roleId;
				try
				{
					LoadByRoleId( 0, -1);
					dataSet.AcceptChanges();
					EnterpriseLibrary.Instance.GetCache().Add( dataSet, "FillByRoleId", FillMethod.CustomMethod, new string[ ] { "RoleId"}, new object[ ] { roleId}, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

		/// <summary>
		/// Fill Role Permission Page DataSet with data retrieved from Role database that has a RoleId matching a given value.
		/// </summary>
		public virtual int FillPageByRoleId( Vallevan.EnterpriseLibrary.Security.Database.DataSets.RolePermissionDataSet dataSet, int roleId, int startRow, int maxRows)
		{
			// startRow and maxRows are part of the cache key, so each page is cached apart from
			// the others.
			if( !EnterpriseLibrary.Instance.GetCache().Retrieve( dataSet, "FillPageByRoleId", FillMethod.CustomPage, new string[ ] { "RoleId"}, new object[ ] { roleId}, startRow, maxRows))
			{
				InitializeMembers();
				connDefault = dsDefault.GetReadWriteConnection( daCurrentTransaction);
				RolePermissionSet = dataSet;
				rowRolePermission = RolePermissionSet.RolePermission.NewRolePermissionRow();
				rowRolePermission.RoleId = roleId;
				try
				{
					LoadByRoleId( startRow, maxRows);
					dataSet.AcceptChanges();
					EnterpriseLibrary.Instance.GetCache().Add( dataSet, "FillPageByRoleId", FillMethod.CustomPage, new string[ ] { "RoleId"}, new object[ ] { roleId}, startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

		/// <summary>
		/// Gets the RecordCount of Role Permission related to the Role given its RoleId.
		/// </summary>
		public virtual int GetRecordCountByRoleId( int roleId)
		{
			try
			{
				InitializeMembers();
				return GetInternalRecordCountByRoleId( roleId);
			}
			finally
			{
				Cleanup();
			}
		}

		private int GetInternalRecordCountByRoleId( int roleId)
		{
			connDefault = dsDefault.GetReadWriteConnection( daCurrentTransaction);
			// GetCommand may return a command that already has its parameters, so the parameter is
			// added only when the collection is empty. Adding it again would bind extra
			// parameters.
			cmRolePermissionSelect1 = connDefault.GetCommand( "SELECT COUNT(*) FROM RolePermission WHERE RoleId = :RoleId ", false);
			if( ((Command) cmRolePermissionSelect1).IDbCommand.Parameters.Count == 0)
				((Command) cmRolePermissionSelect1).IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "RoleId", System.Data.DbType.Int32));
			((Command) cmRolePermissionSelect1).SetParameter( 0, roleId);
			RolePermissionSelect1 = cmRolePermissionSelect1.FetchData();
			// COUNT(*) never returns NULL, but a null value would still be read as 0.
			recordCount = RolePermissionSelect1.IsDBNull(0)?0:RolePermissionSelect1.GetInt32(0);
			RolePermissionSelect1.Close();
			return recordCount;
		}

		/// <summary>
		/// Fill Role Permission DataSet with data retrieved from Permission database that has a PermissionId matching a given value.
		/// </summary>
		public virtual int FillByPermissionId( Vallevan.EnterpriseLibrary.Security.Database.DataSets.RolePermissionDataSet dataSet, int permissionId)
		{
			if( !EnterpriseLibrary.Instance.GetCache().Retrieve( dataSet, "FillByPermissionId", FillMethod.CustomMethod, new string[ ] { "PermissionId"}, new object[ ] { permissionId}))
			{
				InitializeMembers();
				connDefault = dsDefault.GetReadWriteConnection( daCurrentTransaction);
				RolePermissionSet = dataSet;
				rowRolePermission = RolePermissionSet.RolePermission.NewRolePermissionRow();
				rowRolePermission.PermissionId = permissionId;
				try
				{
					LoadByPermissionId( 0, -1);
					dataSet.AcceptChanges();
					EnterpriseLibrary.Instance.GetCache().Add( dataSet, "FillByPermissionId", FillMethod.CustomMethod, new string[ ] { "PermissionId"}, new object[ ] { permissionId}, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

		/// <summary>
		/// Fill Role Permission Page DataSet with data retrieved from Permission database that has a PermissionId matching a given value.
		/// </summary>
		public virtual int FillPageByPermissionId( Vallevan.EnterpriseLibrary.Security.Database.DataSets.RolePermissionDataSet dataSet, int permissionId, int startRow, int maxRows)
		{
			if( !EnterpriseLibrary.Instance.GetCache().Retrieve( dataSet, "FillPageByPermissionId", FillMethod.CustomPage, new string[ ] { "PermissionId"}, new object[ ] { permissionId}, startRow, maxRows))
			{
				InitializeMembers();
				connDefault = dsDefault.GetReadWriteConnection( daCurrentTransaction);
				RolePermissionSet = dataSet;
				rowRolePermission = RolePermissionSet.RolePermission.NewRolePermissionRow();
				rowRolePermission.PermissionId = permissionId;
				try
				{
					LoadByPermissionId( startRow, maxRows);
					dataSet.AcceptChanges();
					EnterpriseLibrary.Instance.GetCache().Add( dataSet, "FillPageByPermissionId", FillMethod.CustomPage, new string[ ] { "PermissionId"}, new object[ ] { permissionId}, startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

		/// <summary>
		/// Gets the RecordCount of Role Permission related to the Permission given its PermissionId.
		/// </summary>
		public virtual int GetRecordCountByPermissionId( int permissionId)
		{
			try
			{
				InitializeMembers();
				return GetInternalRecordCountByPermissionId( permissionId);
			}
			finally
			{
				Cleanup();
			}
		}

		private int GetInternalRecordCountByPermissionId( int permissionId)
		{
			connDefault = dsDefault.GetReadWriteConnection( daCurrentTransaction);
			cmRolePermissionSelect2 = connDefault.GetCommand( "SELECT COUNT(*) FROM RolePermission WHERE PermissionId = :PermissionId ", false);
			if( ((Command) cmRolePermissionSelect2).IDbCommand.Parameters.Count == 0)
				((Command) cmRolePermissionSelect2).IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "PermissionId", System.Data.DbType.Int32));
			((Command) cmRolePermissionSelect2).SetParameter( 0, permissionId);
			RolePermissionSelect2 = cmRolePermissionSelect2.FetchData();
			recordCount = RolePermissionSelect2.IsDBNull(0)?0:RolePermissionSelect2.GetInt32(0);
			RolePermissionSelect2.Close();
			return recordCount;
		}

		/// <summary>
		/// Fill Role Permission DataSet with data.
		/// </summary>
		public virtual int Fill( System.Data.DataSet dataSet)
		{
			// A plain DataSet is filled through a temporary typed set and then merged in, so its
			// own schema and rows are kept alongside the new ones.
			RolePermissionSet = dataSet as Vallevan.EnterpriseLibrary.Security.Database.DataSets.RolePermissionDataSet;
			if( RolePermissionSet != null)
			{
				return Fill( RolePermissionSet);
			}
			RolePermissionSet = new Vallevan.EnterpriseLibrary.Security.Database.DataSets.RolePermissionDataSet();
			Fill( RolePermissionSet);
			dataSet.Merge( RolePermissionSet);
			return 0;
		}

		/// <summary>
		/// Fill  Role Permission Page DataSet with data.
		/// </summary>
		public virtual int FillPage( Vallevan.EnterpriseLibrary.Security.Database.DataSets.RolePermissionDataSet dataSet, int startRow, int maxRows)
		{
			if( !EnterpriseLibrary.Instance.GetCache().Retrieve( dataSet, "FillPage", FillMethod.FixedPage, new string[ ] { }, new object[ ] { }, startRow, maxRows))
			{
				InitializeMembers();
				connDefault = dsDefault.GetReadWriteConnection( daCurrentTransaction);
				RolePermissionSet = dataSet;
				try
				{
					LoadChildRolepermission( startRow, maxRows);
					dataSet.AcceptChanges();
					EnterpriseLibrary.Instance.GetCache().Add( dataSet, "FillPage", FillMethod.FixedPage, new string[ ] { }, new object[ ] { }, startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

		/// <summary>
		/// Gets the RecordCount of Role Permission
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
			connDefault = dsDefault.GetReadWriteConnection( daCurrentTransaction);
			cmRolePermissionSelect3 = connDefault.GetCommand( "SELECT COUNT(*) FROM RolePermission ", false);
			RolePermissionSelect3 = cmRolePermissionSelect3.FetchData();
			recordCount = RolePermissionSelect3.IsDBNull(0)?0:RolePermissionSelect3.GetInt32(0);
			RolePermissionSelect3.Close();
			return recordCount;
		}

		/// <summary>
		/// Gets the Fill command parameters.
		/// </summary>
		public virtual IDataParameter[] GetFillParameters()
		{
			// The parameters are built once and reused. Their Values start unset, and once this
			// array exists and a value is set the key-based path in Fill is taken.
			if( fillDataParameters == null)
			{
				// The factory is looked up by the invariant name System.Data.OracleClient, which
				// must be registered in configuration for this call to work.
				DbProviderFactory dpf = System.Data.Common.DbProviderFactories.GetFactory("System.Data.OracleClient");
				DbParameter paramROLEID = dpf.CreateParameter();
				paramROLEID.ParameterName= "RoleId";
				paramROLEID.DbType = System.Data.DbType.Int32;
				DbParameter paramPERMISSIONID = dpf.CreateParameter();
				paramPERMISSIONID.ParameterName= "PermissionId";
				paramPERMISSIONID.DbType = System.Data.DbType.Int32;
				fillDataParameters = new System.Data.Common.DbParameter[] {
 paramROLEID,paramPERMISSIONID };
			}
			return fillDataParameters;
		}

		/// <summary>
		/// Update Role Permission DataSet data to Oracle Database.
		/// </summary>
		public virtual int Update(System.Data.DataSet dataSet)
		{
			InitializeMembers();
			RolePermissionSet = dataSet as Vallevan.EnterpriseLibrary.Security.Database.DataSets.RolePermissionDataSet;
			connDefault = dsDefault.GetReadWriteConnection( daCurrentTransaction);
			if( RolePermissionSet != null)
			{
				try
				{
				// ***** Start of the Commit command block.
					connDefault.BeginTransaction();
					// Rows are written in table order inside one transaction. The first failure
					// rolls back every row already written.
					foreach( Vallevan.EnterpriseLibrary.Security.Database.DataSets.RolePermissionDataSet.RolePermissionRow currentRow in RolePermissionSet.RolePermission)
					{
						rowRolePermission = currentRow;
						// Unchanged rows are skipped, so they are neither checked nor locked and
						// raise no events.
						if ( Helpers.IsRowChanged ( rowRolePermission))
						{
							// ReadRowRolepermission must run first: it sets Gx_mode and _Gxremove,
							// and for a deleted row it swaps in a copy that still has readable
							// original values.
							ReadRowRolepermission();
							if ( rowRolePermission.RowState == System.Data.DataRowState.Added)
							{
								InsertRolepermission();
							}
							else if ( this._Gxremove)
							{
								Delete();
							}
							else
							{
								UpdateRolepermission();
							}
						}
					}
					// The cache is updated and changes accepted only after Commit, so a failed
					// Commit leaves the cache untouched and the pending changes in the data set.
					connDefault.Commit();
					EnterpriseLibrary.Instance.GetCache().Update( RolePermissionSet, Configuration.Cache.PrettyOften);
					dataSet.AcceptChanges();
				// ***** End of the Commit command block.
				}
				catch( Exception)
				{
					// Every exception from the loop rolls back the whole batch and is rethrown
					// unchanged.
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

		private void LoadRowRolepermission()
		{
			OnLoadActionsRolepermission();
			AddRowRolepermission();
		}

		private void ReadRowRolepermission()
		{
			Gx_mode = Mode.FromRowState(rowRolePermission.RowState);
			_Gxremove = ( rowRolePermission.RowState == System.Data.DataRowState.Deleted);
			if ( _Gxremove)
			{
				// The values of a deleted DataRow cannot be read in its current version. The clone
				// holds the original values so the key can still be bound in the DELETE.
				rowRolePermission = (Vallevan.EnterpriseLibrary.Security.Database.DataSets.RolePermissionDataSet.RolePermissionRow) Vallevan.Utils.DataSetUtil.CloneOriginalDataRow( rowRolePermission);
			}
		}

		private void LoadRolepermission()
		{
			Vallevan.Data.ReadWriteCommand cmRolePermissionSelect4 = connDefault.GetCommand( "SELECT RoleName FROM Role WHERE RoleId = :RoleId ", false);
			if( ((Command) cmRolePermissionSelect4).IDbCommand.Parameters.Count == 0)
				((Command) cmRolePermissionSelect4).IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "RoleId", System.Data.DbType.Int32));
			((Command) cmRolePermissionSelect4).SetParameter( 0, rowRolePermission[ "RoleId"]);
			IDataReader RolePermissionSelect4 = cmRolePermissionSelect4.FetchData();
			if( ((Command) cmRolePermissionSelect4).HasMoreRows)
			{
				rowRolePermission[ "RoleName"] = dsDefault.Db.GetString( RolePermissionSelect4, 0);
			}
			RolePermissionSelect4.Close();
			if( rowRolePermission[ "RoleName"] != System.DBNull.Value)
			{
				if( Gx_mode == System.Data.StatementType.Insert || Gx_mode == System.Data.StatementType.Update)
				{
					rowRolePermission.RoleName = StringUtil.ToSentenceCase( rowRolePermission.RoleName);
				}
			}
			Vallevan.Data.ReadWriteCommand cmRolePermissionSelect5 = connDefault.GetCommand( "SELECT PermissionTypeId, VallevanObjectName, PermissionName FROM Permission WHERE PermissionId = :PermissionId ", false);
			if( ((Command) cmRolePermissionSelect5).IDbCommand.Parameters.Count == 0)
				((Command) cmRolePermissionSelect5).IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "PermissionId", System.Data.DbType.Int32));
			((Command) cmRolePermissionSelect5).SetParameter( 0, rowRolePermission[ "PermissionId"]);
			IDataReader RolePermissionSelect5 = cmRolePermissionSelect5.FetchData();
			if( ((Command) cmRolePermissionSelect5).HasMoreRows)
			{
				m_PermissionTypeId = dsDefault.Db.GetInt32( RolePermissionSelect5, 0, ref m__PermissionTypeIdIsNull);
				rowRolePermission[ "VallevanObjectName"] = dsDefault.Db.GetString( RolePermissionSelect5, 1);
				rowRolePermission[ "PermissionName"] = dsDefault.Db.GetString( RolePermissionSelect5, 2);
			}
			RolePermissionSelect5.Close();
			// If no permission row was found, the IsNull flag keeps its last value. A flag left
			// over from an earlier row can pick the type lookup or the default branch.
			if( !m__PermissionTypeIdIsNull)
			{
				Vallevan.Data.ReadWriteCommand cmPermissionTypeSelect = connDefault.GetCommand( "SELECT PermissionScope, PermissionTypeDescription FROM PermissionType WHERE PermissionTypeId = :PermissionTypeId ", false);
				if( ((Command) cmPermissionTypeSelect).IDbCommand.Parameters.Count == 0)
					((Command) cmPermissionTypeSelect).IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "PermissionTypeId", System.Data.DbType.Int32));
				((Command) cmPermissionTypeSelect).SetParameter( 0, m_PermissionTypeId);
				IDataReader PermissionTypeSelect = cmPermissionTypeSelect.FetchData();
				if( ((Command) cmPermissionTypeSelect).HasMoreRows)
				{
					rowRolePermission[ "PermissionScope"] = dsDefault.Db.GetInt32( PermissionTypeSelect, 0);
					rowRolePermission[ "PermissionTypeDescription"] = dsDefault.Db.GetString( PermissionTypeSelect, 1);
				}
				PermissionTypeSelect.Close();
			}
			else
			{
				// A permission without a type gets scope 0 and an empty description instead of
				// DBNull.
				rowRolePermission[ "PermissionScope"] = 0;
				rowRolePermission[ "PermissionTypeDescription"] = "";
			}
		}

		private void OnLoadActionsRolepermission()
		{
			// RoleName is sentence-cased only in Insert or Update mode. Rows loaded by a scan are
			// in Select mode and keep the stored text.
			if( rowRolePermission[ "RoleName"] != System.DBNull.Value)
			{
				if( Gx_mode == System.Data.StatementType.Insert || Gx_mode == System.Data.StatementType.Update)
				{
					rowRolePermission.RoleName = StringUtil.ToSentenceCase( rowRolePermission.RoleName);
				}
			}
		}

		private void CheckExtendedTableRolepermission()
		{
			Vallevan.Data.ReadWriteCommand cmRolePermissionSelect7 = connDefault.GetCommand( "SELECT PermissionTypeId, VallevanObjectName, PermissionName FROM Permission WHERE PermissionId = :PermissionId ", false);
			if( ((Command) cmRolePermissionSelect7).IDbCommand.Parameters.Count == 0)
				((Command) cmRolePermissionSelect7).IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "PermissionId", System.Data.DbType.Int32));
			((Command) cmRolePermissionSelect7).SetParameter( 0, rowRolePermission[ "PermissionId"]);
			IDataReader RolePermissionSelect7 = cmRolePermissionSelect7.FetchData();
			if (!((Command) cmRolePermissionSelect7).HasMoreRows)
			{
				RolePermissionSelect7.Close();
				throw new PermissionForeignKeyNotFoundException( string.Format( CultureInfo.InvariantCulture, resourceManager.GetString( "inex"), resourceManagerTables.GetString( "Permission")));
			}
			m_PermissionTypeId = dsDefault.Db.GetInt32( RolePermissionSelect7, 0, ref m__PermissionTypeIdIsNull);
			rowRolePermission[ "VallevanObjectName"] = dsDefault.Db.GetString( RolePermissionSelect7, 1);
			rowRolePermission[ "PermissionName"] = dsDefault.Db.GetString( RolePermissionSelect7, 2);
			RolePermissionSelect7.Close();
			if( !m__PermissionTypeIdIsNull)
			{
				Vallevan.Data.ReadWriteCommand cmRolePermissionSelect8 = connDefault.GetCommand( "SELECT PermissionScope, PermissionTypeDescription FROM PermissionType WHERE PermissionTypeId = :PermissionTypeId ", false);
				if( ((Command) cmRolePermissionSelect8).IDbCommand.Parameters.Count == 0)
					((Command) cmRolePermissionSelect8).IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "PermissionTypeId", System.Data.DbType.Int32));
				((Command) cmRolePermissionSelect8).SetParameter( 0, m_PermissionTypeId);
				IDataReader RolePermissionSelect8 = cmRolePermissionSelect8.FetchData();
				if (!((Command) cmRolePermissionSelect8).HasMoreRows)
				{
					RolePermissionSelect8.Close();
					throw new PermissionTypeForeignKeyNotFoundException( string.Format( CultureInfo.InvariantCulture, resourceManager.GetString( "inex"), resourceManagerTables.GetString( "PermissionType")));
				}
				rowRolePermission[ "PermissionScope"] = dsDefault.Db.GetInt32( RolePermissionSelect8, 0);
				rowRolePermission[ "PermissionTypeDescription"] = dsDefault.Db.GetString( RolePermissionSelect8, 1);
				RolePermissionSelect8.Close();
			}
			else
			{
				rowRolePermission[ "PermissionScope"] = 0;
				rowRolePermission[ "PermissionTypeDescription"] = "";
			}
			// A scope that is not a defined PermissionScopeEnum value is rejected. The 0 set above
			// for a null type must therefore be a defined member, or rows without a type fail
			// here.
			if( rowRolePermission[ "PermissionScope"] != System.DBNull.Value && ! Enum.IsDefined( typeof( Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionScopeEnum), (int) rowRolePermission["PermissionScope"] ))
				throw new PermissionScopeInvalidValue("Invalid Component Type Value");
			if( rowRolePermission[ "RoleName"] != System.DBNull.Value)
			{
				// The sentence-case conversion runs before the name lookup, so the lookup searches
				// for the converted spelling of the name.
				if( Gx_mode == System.Data.StatementType.Insert || Gx_mode == System.Data.StatementType.Update)
				{
					rowRolePermission.RoleName = StringUtil.ToSentenceCase( rowRolePermission.RoleName);
				}
			}
			// When the row carries a RoleName, the role is looked up by name and RoleId is
			// overwritten with what is found. The name, not the id the caller set, decides which
			// role is linked.
			if( rowRolePermission[ "RoleName"] != System.DBNull.Value)
			{
				Vallevan.Data.ReadWriteCommand cmRolePermissionSelect9 = connDefault.GetCommand( "SELECT RoleId FROM Role WHERE RoleName = :RoleName ", false);
				if( ((Command) cmRolePermissionSelect9).IDbCommand.Parameters.Count == 0)
					((Command) cmRolePermissionSelect9).IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "RoleName", System.Data.DbType.AnsiString, 255));
				((Command) cmRolePermissionSelect9).SetParameter( 0, rowRolePermission[ "RoleName"]);
				IDataReader RolePermissionSelect9 = cmRolePermissionSelect9.FetchData();
				if (!((Command) cmRolePermissionSelect9).HasMoreRows)
				{
					RolePermissionSelect9.Close();
					throw new RoleForeignKeyNotFoundException( string.Format( CultureInfo.InvariantCulture, resourceManager.GetString( "inex"), resourceManagerTables.GetString( "Role")));
				}
				rowRolePermission[ "RoleId"] = dsDefault.Db.GetInt32( RolePermissionSelect9, 0);
				RolePermissionSelect9.Close();
			}
			else
				rowRolePermission[ "RoleName"] = "";
		}

		private void GetByPrimaryKey()
		{
			Vallevan.Data.ReadWriteCommand cmRolePermissionSelect10 = connDefault.GetCommand( "SELECT RoleId, PermissionId FROM RolePermission WHERE RoleId = :RoleId AND PermissionId = :PermissionId ", false);
			if( ((Command) cmRolePermissionSelect10).IDbCommand.Parameters.Count == 0)
			{
				((Command) cmRolePermissionSelect10).IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "RoleId", System.Data.DbType.Int32));
				((Command) cmRolePermissionSelect10).IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "PermissionId", System.Data.DbType.Int32));
			}
			((Command) cmRolePermissionSelect10).SetParameter( 0, rowRolePermission[ "RoleId"]);
			((Command) cmRolePermissionSelect10).SetParameter( 1, rowRolePermission[ "PermissionId"]);
			IDataReader RolePermissionSelect10 = cmRolePermissionSelect10.FetchData();
			if( ((Command) cmRolePermissionSelect10).HasMoreRows)
			{
				RcdFound5 = 1;
				rowRolePermission[ "RoleId"] = dsDefault.Db.GetInt32( RolePermissionSelect10, 0);
				rowRolePermission[ "PermissionId"] = dsDefault.Db.GetInt32( RolePermissionSelect10, 1);
				// Gx_mode is saved and set to Select while related data loads, so the
				// sentence-case step in LoadRolepermission does not run. The mode is restored
				// afterwards.
				sMode5 = Gx_mode;
				Gx_mode = System.Data.StatementType.Select;
				LoadRolepermission();
				Gx_mode = sMode5;
			}
			else
				RcdFound5 = 0;
			RolePermissionSelect10.Close();
		}

		private void CheckOptimisticConcurrencyRolepermission()
		{
			// An insert has no existing row to lock or compare, so it skips this check.
			if ( Gx_mode != System.Data.StatementType.Insert)
			{
				// FOR UPDATE NOWAIT locks the row for the rest of the transaction and fails at
				// once if another session holds it, rather than blocking.
				Vallevan.Data.ReadWriteCommand cmRolePermissionSelect11 = connDefault.GetCommand( "SELECT RoleId, PermissionId FROM RolePermission WHERE RoleId = :RoleId AND PermissionId = :PermissionId  FOR UPDATE OF RoleId NOWAIT", false);
				if( ((Command) cmRolePermissionSelect11).IDbCommand.Parameters.Count == 0)
				{
					((Command) cmRolePermissionSelect11).IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "RoleId", System.Data.DbType.Int32));
					((Command) cmRolePermissionSelect11).IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "PermissionId", System.Data.DbType.Int32));
				}
				((Command) cmRolePermissionSelect11).SetParameter( 0, rowRolePermission[ "RoleId"]);
				((Command) cmRolePermissionSelect11).SetParameter( 1, rowRolePermission[ "PermissionId"]);
				IDataReader RolePermissionSelect11 = cmRolePermissionSelect11.FetchData();
				// Locked is checked before HasMoreRows so that a row held by someone else is
				// reported as locked rather than as changed or gone.
				if (((Command) cmRolePermissionSelect11).Locked)
				{
					RolePermissionSelect11.Close();
					throw new RolePermissionDataLockedException( string.Format( CultureInfo.InvariantCulture, resourceManager.GetString( "lock"), resourceManagerTables.GetString( "RolePermission")));
				}
				// No row under the key means it was deleted or its key changed since it was read,
				// which is reported as a concurrency change.
				if (!((Command) cmRolePermissionSelect11).HasMoreRows)
				{
					RolePermissionSelect11.Close();
					throw new RolePermissionDataChangedException( string.Format( CultureInfo.InvariantCulture, resourceManager.GetString( "waschg"), resourceManagerTables.GetString( "RolePermission")));
				}
				RolePermissionSelect11.Close();
			}
		}

		private void InsertRolepermission()
		{
			CheckOptimisticConcurrencyRolepermission();
			// The foreign-key checks run before the Updating event and the INSERT, so a link to a
			// missing permission, permission type or role fails without touching the table.
			CheckExtendedTableRolepermission();
			AfterConfirmRolepermission();
			Vallevan.Data.ReadWriteCommand cmRolePermissionSelect12 = connDefault.GetCommand( "INSERT INTO RolePermission (RoleId, PermissionId) VALUES (:RoleId, :PermissionId)", false);
			if( ((Command) cmRolePermissionSelect12).IDbCommand.Parameters.Count == 0)
			{
				((Command) cmRolePermissionSelect12).IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "RoleId", System.Data.DbType.Int32));
				((Command) cmRolePermissionSelect12).IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "PermissionId", System.Data.DbType.Int32));
			}
			((Command) cmRolePermissionSelect12).ErrorMask |= ErrorMask.DK_DUPLICATE_KEY;
			((Command) cmRolePermissionSelect12).SetParameter( 0, rowRolePermission[ "RoleId"]);
			((Command) cmRolePermissionSelect12).SetParameter( 1, rowRolePermission[ "PermissionId"]);
			cmRolePermissionSelect12.ExecuteStmt();
			if ( cmRolePermissionSelect12.DupKey)
			{
				throw new RolePermissionDuplicateKeyException( resourceManager.GetString( "noupdate"));
			}
			OnRolePermissionUpdated( new RolePermissionEventArgs( rowRolePermission, System.Data.StatementType.Insert));
			EndLevelRolepermission();
		}

		private void UpdateRolepermission()
		{
			CheckOptimisticConcurrencyRolepermission();
			CheckExtendedTableRolepermission();
			AfterConfirmRolepermission();
			// Update only validates the row and raises events. No UPDATE statement is sent,
			// because the row holds nothing but its two key columns.
			OnRolePermissionUpdated( new RolePermissionEventArgs( rowRolePermission, System.Data.StatementType.Update));
			EndLevelRolepermission();
		}

		private void Delete()
		{
			// Gx_mode is forced to Delete here. Mode.FromRowState has already set it, but the
			// events and the checks that follow depend on it.
			Gx_mode = System.Data.StatementType.Delete;
			CheckOptimisticConcurrencyRolepermission();
			OnDeleteControlsRolepermission();
			AfterConfirmRolepermission();
			Vallevan.Data.ReadWriteCommand cmRolePermissionSelect13 = connDefault.GetCommand( "DELETE FROM RolePermission  WHERE RoleId = :RoleId AND PermissionId = :PermissionId", false);
			if( ((Command) cmRolePermissionSelect13).IDbCommand.Parameters.Count == 0)
			{
				((Command) cmRolePermissionSelect13).IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "RoleId", System.Data.DbType.Int32));
				((Command) cmRolePermissionSelect13).IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "PermissionId", System.Data.DbType.Int32));
			}
			((Command) cmRolePermissionSelect13).ErrorMask |= ErrorMask.DK_REFERENCES_KEY;
			((Command) cmRolePermissionSelect13).SetParameter( 0, rowRolePermission[ "RoleId"]);
			((Command) cmRolePermissionSelect13).SetParameter( 1, rowRolePermission[ "PermissionId"]);
			cmRolePermissionSelect13.ExecuteStmt();
			OnRolePermissionUpdated( new RolePermissionEventArgs( rowRolePermission, System.Data.StatementType.Delete));
			// The clone is deleted after the DELETE and the Updated event, so handlers still see a
			// readable row.
			rowRolePermission.Delete();
			sMode5 = Gx_mode;
			Gx_mode = System.Data.StatementType.Delete;
			EndLevelRolepermission();
			Gx_mode = sMode5;
		}

		private void OnDeleteControlsRolepermission()
		{
			Vallevan.Data.ReadWriteCommand cmRolePermissionSelect14 = connDefault.GetCommand( "SELECT RoleName FROM Role WHERE RoleId = :RoleId ", false);
			if( ((Command) cmRolePermissionSelect14).IDbCommand.Parameters.Count == 0)
				((Command) cmRolePermissionSelect14).IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "RoleId", System.Data.DbType.Int32));
			((Command) cmRolePermissionSelect14).SetParameter( 0, rowRolePermission[ "RoleId"]);
			IDataReader RolePermissionSelect14 = cmRolePermissionSelect14.FetchData();
			if( ((Command) cmRolePermissionSelect14).HasMoreRows)
			{
				rowRolePermission[ "RoleName"] = dsDefault.Db.GetString( RolePermissionSelect14, 0);
			}
			RolePermissionSelect14.Close();
			if( rowRolePermission[ "RoleName"] != System.DBNull.Value)
			{
				if( Gx_mode == System.Data.StatementType.Insert || Gx_mode == System.Data.StatementType.Update)
				{
					rowRolePermission.RoleName = StringUtil.ToSentenceCase( rowRolePermission.RoleName);
				}
			}
			Vallevan.Data.ReadWriteCommand cmRolePermissionSelect15 = connDefault.GetCommand( "SELECT PermissionTypeId, VallevanObjectName, PermissionName FROM Permission WHERE PermissionId = :PermissionId ", false);
			if( ((Command) cmRolePermissionSelect15).IDbCommand.Parameters.Count == 0)
				((Command) cmRolePermissionSelect15).IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "PermissionId", System.Data.DbType.Int32));
			((Command) cmRolePermissionSelect15).SetParameter( 0, rowRolePermission[ "PermissionId"]);
			IDataReader RolePermissionSelect15 = cmRolePermissionSelect15.FetchData();
			if( ((Command) cmRolePermissionSelect15).HasMoreRows)
			{
				m_PermissionTypeId = dsDefault.Db.GetInt32( RolePermissionSelect15, 0, ref m__PermissionTypeIdIsNull);
				rowRolePermission[ "VallevanObjectName"] = dsDefault.Db.GetString( RolePermissionSelect15, 1);
				rowRolePermission[ "PermissionName"] = dsDefault.Db.GetString( RolePermissionSelect15, 2);
			}
			RolePermissionSelect15.Close();
			if( !m__PermissionTypeIdIsNull)
			{
				Vallevan.Data.ReadWriteCommand cmRolePermissionSelect16 = connDefault.GetCommand( "SELECT PermissionScope, PermissionTypeDescription FROM PermissionType WHERE PermissionTypeId = :PermissionTypeId ", false);
				if( ((Command) cmRolePermissionSelect16).IDbCommand.Parameters.Count == 0)
					((Command) cmRolePermissionSelect16).IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "PermissionTypeId", System.Data.DbType.Int32));
				((Command) cmRolePermissionSelect16).SetParameter( 0, m_PermissionTypeId);
				IDataReader RolePermissionSelect16 = cmRolePermissionSelect16.FetchData();
				if( ((Command) cmRolePermissionSelect16).HasMoreRows)
				{
					rowRolePermission[ "PermissionScope"] = dsDefault.Db.GetInt32( RolePermissionSelect16, 0);
					rowRolePermission[ "PermissionTypeDescription"] = dsDefault.Db.GetString( RolePermissionSelect16, 1);
				}
				RolePermissionSelect16.Close();
			}
			else
			{
				rowRolePermission[ "PermissionScope"] = 0;
				rowRolePermission[ "PermissionTypeDescription"] = "";
			}
		}

		private void EndLevelRolepermission()
		{
			// IsModified is reset after each insert, update or delete, but nothing shown reads it.
			IsModified = 0;
		}

		private void ScanByRoleIdPermissionId( int startRow, int maxRows)
		{
			m_WhereString = " WHERE TM1.RoleId = :RoleId and TM1.PermissionId = :PermissionId";
			// A negative maxRows, such as the -1 that the unpaged Fill methods pass, means no
			// limit; that branch builds the query with neither ROWNUM wrapper.
			if( maxRows >= 0)
			{
				// When startRow is 0 nothing needs skipping, so a single ROWNUM cap of maxRows is
				// enough and the rnum column is never added.
				if( startRow == 0)
				{
					// The ORDER BY sits inside the subquery so that ROWNUM is counted over sorted
					// rows. Moving it outward would cap an unsorted set and return pages that
					// differ from call to call.
					scmdbuf = "SELECT * FROM ( SELECT " + m_SelectString5 + " FROM (((RolePermission TM1 INNER JOIN Role T2 ON T2.RoleId = TM1.RoleId) INNER JOIN Permission T3 ON T3.PermissionId = TM1.PermissionId) INNER JOIN PermissionType T4 ON T4.PermissionTypeId = T3.PermissionTypeId)" + m_WhereString + " ORDER BY TM1.RoleId, TM1.PermissionId) WHERE rownum <= " + ( startRow + maxRows).ToString();
				}
				else
				{
					// Oracle applies ROWNUM before an outer filter, so paging needs this nested
					// form: the inner query caps rows at startRow + maxRows and the outer query
					// drops the first startRow. With startRow 20 and maxRows 10, rows 21 to 30
					// come back.
					scmdbuf = "SELECT * FROM ( SELECT a.*, rownum rnum FROM ( SELECT " + m_SelectString5 + " FROM (((RolePermission TM1 INNER JOIN Role T2 ON T2.RoleId = TM1.RoleId) INNER JOIN Permission T3 ON T3.PermissionId = TM1.PermissionId) INNER JOIN PermissionType T4 ON T4.PermissionTypeId = T3.PermissionTypeId)" + m_WhereString + " ORDER BY TM1.RoleId, TM1.PermissionId) a WHERE rownum <= " + ( startRow + maxRows).ToString() + " ) WHERE rnum > " + startRow.ToString();
				}
			}
			else
			{
				// All joins are inner joins, so a link whose role, permission or permission type
				// is missing is left out of the result. A permission with a null PermissionTypeId
				// is left out for the same reason.
				scmdbuf = "SELECT " + m_SelectString5 + " FROM (((RolePermission TM1 INNER JOIN Role T2 ON T2.RoleId = TM1.RoleId) INNER JOIN Permission T3 ON T3.PermissionId = TM1.PermissionId) INNER JOIN PermissionType T4 ON T4.PermissionTypeId = T3.PermissionTypeId)" + m_WhereString + " ORDER BY TM1.RoleId, TM1.PermissionId ";
			}
			cmRolePermissionSelect6 = connDefault.GetCommand( scmdbuf, false);
			if( ((Command) cmRolePermissionSelect6).IDbCommand.Parameters.Count == 0)
			{
				((Command) cmRolePermissionSelect6).IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "RoleId", System.Data.DbType.Int32));
				((Command) cmRolePermissionSelect6).IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "PermissionId", System.Data.DbType.Int32));
			}
			((Command) cmRolePermissionSelect6).SetParameter( 0, rowRolePermission[ "RoleId"]);
			((Command) cmRolePermissionSelect6).SetParameter( 1, rowRolePermission[ "PermissionId"]);
			RolePermissionSelect6 = cmRolePermissionSelect6.FetchData();
			RcdFound5 = 0;
			ScanLoadRolepermission();
			LoadDataRolepermission( maxRows);
		}

		private void ScanByPermissionId( int startRow, int maxRows)
		{
			m_WhereString = " WHERE TM1.PermissionId = :PermissionId";
			if( maxRows >= 0)
			{
				if( startRow == 0)
				{
					scmdbuf = "SELECT * FROM ( SELECT " + m_SelectString5 + " FROM (((RolePermission TM1 INNER JOIN Role T2 ON T2.RoleId = TM1.RoleId) INNER JOIN Permission T3 ON T3.PermissionId = TM1.PermissionId) INNER JOIN PermissionType T4 ON T4.PermissionTypeId = T3.PermissionTypeId)" + m_WhereString + " ORDER BY TM1.RoleId, TM1.PermissionId) WHERE rownum <= " + ( startRow + maxRows).ToString();
				}
				else
				{
					scmdbuf = "SELECT * FROM ( SELECT a.*, rownum rnum FROM ( SELECT " + m_SelectString5 + " FROM (((RolePermission TM1 INNER JOIN Role T2 ON T2.RoleId = TM1.RoleId) INNER JOIN Permission T3 ON T3.PermissionId = TM1.PermissionId) INNER JOIN PermissionType T4 ON T4.PermissionTypeId = T3.PermissionTypeId)" + m_WhereString + " ORDER BY TM1.RoleId, TM1.PermissionId) a WHERE rownum <= " + ( startRow + maxRows).ToString() + " ) WHERE rnum > " + startRow.ToString();
				}
			}
			else
			{
				scmdbuf = "SELECT " + m_SelectString5 + " FROM (((RolePermission TM1 INNER JOIN Role T2 ON T2.RoleId = TM1.RoleId) INNER JOIN Permission T3 ON T3.PermissionId = TM1.PermissionId) INNER JOIN PermissionType T4 ON T4.PermissionTypeId = T3.PermissionTypeId)" + m_WhereString + " ORDER BY TM1.RoleId, TM1.PermissionId ";
			}
			cmRolePermissionSelect6 = connDefault.GetCommand( scmdbuf, false);
			if( ((Command) cmRolePermissionSelect6).IDbCommand.Parameters.Count == 0)
			{
				((Command) cmRolePermissionSelect6).IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "PermissionId", System.Data.DbType.Int32));
			}
			((Command) cmRolePermissionSelect6).SetParameter( 0, rowRolePermission[ "PermissionId"]);
			RolePermissionSelect6 = cmRolePermissionSelect6.FetchData();
			RcdFound5 = 0;
			ScanLoadRolepermission();
			LoadDataRolepermission( maxRows);
		}

		private void ScanByRoleId( int startRow, int maxRows)
		{
			m_WhereString = " WHERE TM1.RoleId = :RoleId";
			if( maxRows >= 0)
			{
				if( startRow == 0)
				{
					scmdbuf = "SELECT * FROM ( SELECT " + m_SelectString5 + " FROM (((RolePermission TM1 INNER JOIN Role T2 ON T2.RoleId = TM1.RoleId) INNER JOIN Permission T3 ON T3.PermissionId = TM1.PermissionId) INNER JOIN PermissionType T4 ON T4.PermissionTypeId = T3.PermissionTypeId)" + m_WhereString + " ORDER BY TM1.RoleId, TM1.PermissionId) WHERE rownum <= " + ( startRow + maxRows).ToString();
				}
				else
				{
					scmdbuf = "SELECT * FROM ( SELECT a.*, rownum rnum FROM ( SELECT " + m_SelectString5 + " FROM (((RolePermission TM1 INNER JOIN Role T2 ON T2.RoleId = TM1.RoleId) INNER JOIN Permission T3 ON T3.PermissionId = TM1.PermissionId) INNER JOIN PermissionType T4 ON T4.PermissionTypeId = T3.PermissionTypeId)" + m_WhereString + " ORDER BY TM1.RoleId, TM1.PermissionId) a WHERE rownum <= " + ( startRow + maxRows).ToString() + " ) WHERE rnum > " + startRow.ToString();
				}
			}
			else
			{
				scmdbuf = "SELECT " + m_SelectString5 + " FROM (((RolePermission TM1 INNER JOIN Role T2 ON T2.RoleId = TM1.RoleId) INNER JOIN Permission T3 ON T3.PermissionId = TM1.PermissionId) INNER JOIN PermissionType T4 ON T4.PermissionTypeId = T3.PermissionTypeId)" + m_WhereString + " ORDER BY TM1.RoleId, TM1.PermissionId ";
			}
			cmRolePermissionSelect6 = connDefault.GetCommand( scmdbuf, false);
			if( ((Command) cmRolePermissionSelect6).IDbCommand.Parameters.Count == 0)
			{
				((Command) cmRolePermissionSelect6).IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "RoleId", System.Data.DbType.Int32));
			}
			((Command) cmRolePermissionSelect6).SetParameter( 0, rowRolePermission[ "RoleId"]);
			RolePermissionSelect6 = cmRolePermissionSelect6.FetchData();
			RcdFound5 = 0;
			ScanLoadRolepermission();
			LoadDataRolepermission( maxRows);
		}

		private void ScanStartRolepermission( int startRow, int maxRows)
		{
			m_WhereString = "";
			if( maxRows >= 0)
			{
				if( startRow == 0)
				{
					scmdbuf = "SELECT * FROM ( SELECT " + m_SelectString5 + " FROM (((RolePermission TM1 INNER JOIN Role T2 ON T2.RoleId = TM1.RoleId) INNER JOIN Permission T3 ON T3.PermissionId = TM1.PermissionId) INNER JOIN PermissionType T4 ON T4.PermissionTypeId = T3.PermissionTypeId)" + m_WhereString + " ORDER BY TM1.RoleId, TM1.PermissionId) WHERE rownum <= " + ( startRow + maxRows).ToString();
				}
				else
				{
					scmdbuf = "SELECT * FROM ( SELECT a.*, rownum rnum FROM ( SELECT " + m_SelectString5 + " FROM (((RolePermission TM1 INNER JOIN Role T2 ON T2.RoleId = TM1.RoleId) INNER JOIN Permission T3 ON T3.PermissionId = TM1.PermissionId) INNER JOIN PermissionType T4 ON T4.PermissionTypeId = T3.PermissionTypeId)" + m_WhereString + " ORDER BY TM1.RoleId, TM1.PermissionId) a WHERE rownum <= " + ( startRow + maxRows).ToString() + " ) WHERE rnum > " + startRow.ToString();
				}
			}
			else
			{
				scmdbuf = "SELECT " + m_SelectString5 + " FROM (((RolePermission TM1 INNER JOIN Role T2 ON T2.RoleId = TM1.RoleId) INNER JOIN Permission T3 ON T3.PermissionId = TM1.PermissionId) INNER JOIN PermissionType T4 ON T4.PermissionTypeId = T3.PermissionTypeId)" + m_WhereString + " ORDER BY TM1.RoleId, TM1.PermissionId ";
			}
			cmRolePermissionSelect6 = connDefault.GetCommand( scmdbuf, false);
			RolePermissionSelect6 = cmRolePermissionSelect6.FetchData();
			RcdFound5 = 0;
			ScanLoadRolepermission();
			LoadDataRolepermission( maxRows);
		}

		private void ScanNextRolepermission()
		{
			((Command) cmRolePermissionSelect6).HasMoreRows = RolePermissionSelect6.Read();
			RcdFound5 = 0;
			ScanLoadRolepermission();
		}

		private void ScanLoadRolepermission()
		{
			// Every scanned row is loaded in Select mode, so RoleName keeps its stored casing on
			// reads.
			Gx_mode = System.Data.StatementType.Select;
			if( ((Command) cmRolePermissionSelect6).HasMoreRows)
			{
				RcdFound5 = 1;
				m_PermissionTypeId = dsDefault.Db.GetInt32( RolePermissionSelect6, 0, ref m__PermissionTypeIdIsNull);
				rowRolePermission[ "VallevanObjectName"] = dsDefault.Db.GetString( RolePermissionSelect6, 1);
				rowRolePermission[ "PermissionScope"] = dsDefault.Db.GetInt32( RolePermissionSelect6, 2);
				rowRolePermission[ "PermissionTypeDescription"] = dsDefault.Db.GetString( RolePermissionSelect6, 3);
				rowRolePermission[ "PermissionName"] = dsDefault.Db.GetString( RolePermissionSelect6, 4);
				rowRolePermission[ "RoleName"] = dsDefault.Db.GetString( RolePermissionSelect6, 5);
				rowRolePermission[ "RoleId"] = dsDefault.Db.GetInt32( RolePermissionSelect6, 6);
				rowRolePermission[ "PermissionId"] = dsDefault.Db.GetInt32( RolePermissionSelect6, 7);
				// Columns 0 to 5 are read a second time into the same fields. The values are
				// unchanged, so the row ends the same either way.
				rowRolePermission[ "RoleName"] = dsDefault.Db.GetString( RolePermissionSelect6, 5);
				m_PermissionTypeId = dsDefault.Db.GetInt32( RolePermissionSelect6, 0, ref m__PermissionTypeIdIsNull);
				rowRolePermission[ "VallevanObjectName"] = dsDefault.Db.GetString( RolePermissionSelect6, 1);
				rowRolePermission[ "PermissionName"] = dsDefault.Db.GetString( RolePermissionSelect6, 4);
				rowRolePermission[ "PermissionScope"] = dsDefault.Db.GetInt32( RolePermissionSelect6, 2);
				rowRolePermission[ "PermissionTypeDescription"] = dsDefault.Db.GetString( RolePermissionSelect6, 3);
			}
		}

		private void ScanEndRolepermission()
		{
			RolePermissionSelect6.Close();
		}

		private void AfterConfirmRolepermission()
		{
			OnRolePermissionUpdating( new RolePermissionEventArgs( rowRolePermission, Gx_mode));
		}

		private void CreateNewRowRolepermission()
		{
			rowRolePermission = RolePermissionSet.RolePermission.NewRolePermissionRow();
		}

		private void LoadChildRolepermission(int startRow, int maxRows)
		{
			// A detached row is created before the scan because ScanLoadRolepermission writes into
			// rowRolePermission.
			CreateNewRowRolepermission();
			// BeginLoadData suspends constraints and indexes while rows are added. The saved
			// EnforceConstraints value is put back afterwards, so the caller's setting survives
			// the load.
			bool enforceConstraints = RolePermissionSet.EnforceConstraints;
			RolePermissionSet.RolePermission.BeginLoadData();
			ScanStartRolepermission(startRow, maxRows);
			RolePermissionSet.RolePermission.EndLoadData();
			RolePermissionSet.EnforceConstraints = enforceConstraints;
		}

		private void LoadDataRolepermission( int maxRows)
		{
			int recordsToReturn = 0;
			if( RcdFound5 != 0)
			{
				// ScanLoadRolepermission has already run for the first row in the Scan method.
				// This second call reloads the same reader position into rowRolePermission before
				// the loop adds it.
				ScanLoadRolepermission();
				// The loop stops on end of data or once recordsToReturn reaches maxRows. A
				// negative maxRows is never reached by the counter, so every row is read.
				while( RcdFound5 != 0 && recordsToReturn != maxRows)
				{
					recordsToReturn++;
					LoadRowRolepermission();
					// Each loaded row is added to the table, so a fresh detached row is needed
					// before the next read overwrites the fields.
					CreateNewRowRolepermission();
					ScanNextRolepermission();
				}
			}
			// RcdFound5 is 0 after the last read, so it is set back to 1 here when at least one
			// row was added. FillByRoleIdPermissionId relies on it to tell found from not found.
			if ( recordsToReturn > 0)
			{
				RcdFound5 = 1;
			}
			ScanEndRolepermission();
			if (RolePermissionSet.RolePermission.Count > 0)
			{
				// The row left in rowRolePermission at the end is detached and unused, so the
				// field is pointed at the last row actually in the table.
				rowRolePermission = RolePermissionSet.RolePermission[RolePermissionSet.RolePermission.Count-1];
			}
		}

		private void LoadByRoleIdPermissionId(int startRow, int maxRows)
		{
			bool enforceConstraints = RolePermissionSet.EnforceConstraints;
			RolePermissionSet.RolePermission.BeginLoadData();
			ScanByRoleIdPermissionId( startRow, maxRows);
			RolePermissionSet.RolePermission.EndLoadData();
			RolePermissionSet.EnforceConstraints = enforceConstraints;
			if (RolePermissionSet.RolePermission.Count > 0)
			{
				rowRolePermission = RolePermissionSet.RolePermission[RolePermissionSet.RolePermission.Count-1];
			}
		}

		private void LoadByRoleId(int startRow, int maxRows)
		{
			bool enforceConstraints = RolePermissionSet.EnforceConstraints;
			RolePermissionSet.RolePermission.BeginLoadData();
			ScanByRoleId( startRow, maxRows);
			RolePermissionSet.RolePermission.EndLoadData();
			RolePermissionSet.EnforceConstraints = enforceConstraints;
			if (RolePermissionSet.RolePermission.Count > 0)
			{
				rowRolePermission = RolePermissionSet.RolePermission[RolePermissionSet.RolePermission.Count-1];
			}
		}

		private void LoadByPermissionId(int startRow, int maxRows)
		{
			bool enforceConstraints = RolePermissionSet.EnforceConstraints;
			RolePermissionSet.RolePermission.BeginLoadData();
			ScanByPermissionId( startRow, maxRows);
			RolePermissionSet.RolePermission.EndLoadData();
			RolePermissionSet.EnforceConstraints = enforceConstraints;
			if (RolePermissionSet.RolePermission.Count > 0)
			{
				rowRolePermission = RolePermissionSet.RolePermission[RolePermissionSet.RolePermission.Count-1];
			}
		}

		private void AddRowRolepermission()
		{
			// The row must still be detached. Adding a row that is already in a table throws.
			RolePermissionSet.RolePermission.AddRolePermissionRow( rowRolePermission);
		}

		/// <summary>
		/// Represents the method that will handle the <see cref="RolePermissionUpdated"/> event.
		/// </summary>
		public delegate void RolePermissionUpdateEventHandler(object sender, RolePermissionEventArgs e);

		/// <summary>
		/// Occurs when the Role Permission data has been updated. 
		/// </summary>
		public event RolePermissionUpdateEventHandler RolePermissionUpdated;

		/// <summary>
		/// Raises the <see cref="RolePermissionUpdated"/> event.
		/// </summary>
		private void OnRolePermissionUpdated(RolePermissionEventArgs e)
		{
			// The handler list is read twice, so a handler removed on another thread between the
			// null check and the call can still cause a null reference.
			if (RolePermissionUpdated != null)
			{
				RolePermissionUpdated(this, e);
			}        
		}

		/// <summary>
		/// Occurs when the Role Permission data is being updated. 
		/// </summary>
		public event RolePermissionUpdateEventHandler RolePermissionUpdating;

		/// <summary>
		/// Raises the <see cref="RolePermissionUpdating"/> event.
		/// </summary>
		private void OnRolePermissionUpdating(RolePermissionEventArgs e)
		{
			if (RolePermissionUpdating != null)
			{
				RolePermissionUpdating(this, e);
			}
		}
		/// <summary>
		/// Provides data for the <see cref="RolePermissionUpdated"/> and <see cref="RolePermissionUpdating"/> events.
		/// </summary>
		public class RolePermissionEventArgs : EventArgs
		{
			private System.Data.StatementType m_statementType;
			private Vallevan.EnterpriseLibrary.Security.Database.DataSets.RolePermissionDataSet.RolePermissionRow m_dataRow;
			/// <summary>
			/// RolePermissionEventArgs constructor.
			/// </summary>
			public RolePermissionEventArgs(Vallevan.EnterpriseLibrary.Security.Database.DataSets.RolePermissionDataSet.RolePermissionRow row, System.Data.StatementType statementType)
			{
				m_dataRow = row;
				m_statementType = statementType;
			}
			/// <summary>
			/// Indicates the action that caused the event.
			/// </summary>
			public System.Data.StatementType StatementType
			{
				get { return m_statementType; }
			}
			/// <summary>
			/// Represents the Role Permission Row data being processed.
			/// </summary>
			public Vallevan.EnterpriseLibrary.Security.Database.DataSets.RolePermissionDataSet.RolePermissionRow Row
			{
				get { return m_dataRow;}
				set { m_dataRow = value; }
			}
		}

		/// <summary>
		/// Represents the exception thrown when the Role Permission data to be fetch could not be found.  
		/// </summary>
		/// <remarks>
		/// This exception should be thrown when an update, delete or fill operation could not be performed because the requested Role Permission data was not found.
		/// </remarks>
		[System.SerializableAttribute()]
		public class RolePermissionNotFoundException : DataNotFoundException
		{
			/// <summary>
			/// Creates a new instance of <see cref="RolePermissionNotFoundException"/>.	
			/// </summary>
			public RolePermissionNotFoundException()
				: base() {}

			/// <summary>
			/// Creates a new instance of <see cref="RolePermissionNotFoundException"/> with the specified error message.
			/// </summary>
			/// <param name="message">The message that describes the error.</param>
			public RolePermissionNotFoundException(string message)
				: base(message) {}

			/// <summary>
			/// Creates a new instance of <see cref="RolePermissionNotFoundException"/> with the specified error message and inner exception.	
			/// </summary>
			/// <param name="message">The message that describes the error.</param>
			/// <param name="inner">The inner exception contained in <see cref="RolePermissionNotFoundException"/>.</param>
			public RolePermissionNotFoundException(string message, Exception inner)
				: base(message, inner) {}

			/// <summary>
			/// Creates a new instance of <see cref="RolePermissionNotFoundException"/> from specified serialization data.
			/// </summary>
			/// <param name="info">A <see cref="System.Runtime.Serialization.SerializationInfo">SerializationInfo</see> object that specifies the serialization information.</param> 
			/// <param name="context">A <see cref="System.Runtime.Serialization.StreamingContext">StreamingContext</see> structure that specifies the serialization context.</param> 
			protected RolePermissionNotFoundException(System.Runtime.Serialization.SerializationInfo info,System.Runtime.Serialization.StreamingContext context)
				: base(info, context) {}
		}

		/// <summary>
		/// Represents the exception thrown when a foreign key relationship refers to a non-existent entry on Permission table.
		/// </summary>
		[System.SerializableAttribute()]
		public class PermissionForeignKeyNotFoundException : ForeignKeyNotFoundException
		{
			/// <summary>
			/// Creates a new instance of <see cref="PermissionForeignKeyNotFoundException"/>.	
			/// </summary>
			public PermissionForeignKeyNotFoundException()
				: base() {}

			/// <summary>
			/// Creates a new instance of <see cref="PermissionForeignKeyNotFoundException"/> with the specified error message.
			/// </summary>
			/// <param name="message">The message that describes the error.</param>
			public PermissionForeignKeyNotFoundException(string message)
				: base(message) {}

			/// <summary>
			/// Creates a new instance of <see cref="PermissionForeignKeyNotFoundException"/> with the specified error message and inner exception.	
			/// </summary>
			/// <param name="message">The message that describes the error.</param>
			/// <param name="inner">The inner exception contained in <see cref="PermissionForeignKeyNotFoundException"/>.</param>
			public PermissionForeignKeyNotFoundException(string message, Exception inner)
				: base(message, inner) {}

			/// <summary>
			/// Creates a new instance of <see cref="PermissionForeignKeyNotFoundException"/> from specified serialization data.
			/// </summary>
			/// <param name="info">A <see cref="System.Runtime.Serialization.SerializationInfo">SerializationInfo</see> object that specifies the serialization information.</param> 
			/// <param name="context">A <see cref="System.Runtime.Serialization.StreamingContext">StreamingContext</see> structure that specifies the serialization context.</param> 
			protected PermissionForeignKeyNotFoundException(System.Runtime.Serialization.SerializationInfo info,System.Runtime.Serialization.StreamingContext context)
				: base(info, context) {}

		}

		/// <summary>
		/// Represents the exception thrown when a foreign key relationship refers to a non-existent entry on PermissionType table.
		/// </summary>
		[System.SerializableAttribute()]
		public class PermissionTypeForeignKeyNotFoundException : ForeignKeyNotFoundException
		{
			/// <summary>
			/// Creates a new instance of <see cref="PermissionTypeForeignKeyNotFoundException"/>.	
			/// </summary>
			public PermissionTypeForeignKeyNotFoundException()
				: base() {}

			/// <summary>
			/// Creates a new instance of <see cref="PermissionTypeForeignKeyNotFoundException"/> with the specified error message.
			/// </summary>
			/// <param name="message">The message that describes the error.</param>
			public PermissionTypeForeignKeyNotFoundException(string message)
				: base(message) {}

			/// <summary>
			/// Creates a new instance of <see cref="PermissionTypeForeignKeyNotFoundException"/> with the specified error message and inner exception.	
			/// </summary>
			/// <param name="message">The message that describes the error.</param>
			/// <param name="inner">The inner exception contained in <see cref="PermissionTypeForeignKeyNotFoundException"/>.</param>
			public PermissionTypeForeignKeyNotFoundException(string message, Exception inner)
				: base(message, inner) {}

			/// <summary>
			/// Creates a new instance of <see cref="PermissionTypeForeignKeyNotFoundException"/> from specified serialization data.
			/// </summary>
			/// <param name="info">A <see cref="System.Runtime.Serialization.SerializationInfo">SerializationInfo</see> object that specifies the serialization information.</param> 
			/// <param name="context">A <see cref="System.Runtime.Serialization.StreamingContext">StreamingContext</see> structure that specifies the serialization context.</param> 
			protected PermissionTypeForeignKeyNotFoundException(System.Runtime.Serialization.SerializationInfo info,System.Runtime.Serialization.StreamingContext context)
				: base(info, context) {}

		}
		/// <summary>
		/// Represents the exception thrown when the Permission Scope data has an invalid value.
		/// </summary>
		[System.SerializableAttribute()]
		public class PermissionScopeInvalidValue : UserException
		{
		/// <summary>
		/// Creates a new instance of <see cref="PermissionScopeInvalidValue"/>.	
		/// </summary>
		public PermissionScopeInvalidValue() : base() {}

			/// <summary>
			/// Creates a new instance of <see cref="PermissionScopeInvalidValue"/> with the specified error message.
			/// </summary>
			/// <param name="message">The message that describes the error.</param>
			public PermissionScopeInvalidValue(string message)
				: base(message) {}

			/// <summary>
			/// Creates a new instance of <see cref="PermissionScopeInvalidValue"/> with the specified error message and inner exception.	
			/// </summary>
			/// <param name="message">The message that describes the error.</param>
			/// <param name="inner">The inner exception contained in <see cref="PermissionScopeInvalidValue"/>.</param>
			public PermissionScopeInvalidValue(string message, Exception inner)
				: base(message, inner) {}

			/// <summary>
			/// Creates a new instance of <see cref="PermissionScopeInvalidValue"/> from specified serialization data.
			/// </summary>
			/// <param name="info">A <see cref="System.Runtime.Serialization.SerializationInfo">SerializationInfo</see> object that specifies the serialization information.</param> 
			/// <param name="context">A <see cref="System.Runtime.Serialization.StreamingContext">StreamingContext</see> structure that specifies the serialization context.</param> 
			protected PermissionScopeInvalidValue(System.Runtime.Serialization.SerializationInfo info,System.Runtime.Serialization.StreamingContext context)
				: base(info, context) {}
		}
		/// <summary>
		/// Represents the exception thrown when a foreign key relationship refers to a non-existent entry on Role table.
		/// </summary>
		[System.SerializableAttribute()]
		public class RoleForeignKeyNotFoundException : ForeignKeyNotFoundException
		{
			/// <summary>
			/// Creates a new instance of <see cref="RoleForeignKeyNotFoundException"/>.	
			/// </summary>
			public RoleForeignKeyNotFoundException()
				: base() {}

			/// <summary>
			/// Creates a new instance of <see cref="RoleForeignKeyNotFoundException"/> with the specified error message.
			/// </summary>
			/// <param name="message">The message that describes the error.</param>
			public RoleForeignKeyNotFoundException(string message)
				: base(message) {}

			/// <summary>
			/// Creates a new instance of <see cref="RoleForeignKeyNotFoundException"/> with the specified error message and inner exception.	
			/// </summary>
			/// <param name="message">The message that describes the error.</param>
			/// <param name="inner">The inner exception contained in <see cref="RoleForeignKeyNotFoundException"/>.</param>
			public RoleForeignKeyNotFoundException(string message, Exception inner)
				: base(message, inner) {}

			/// <summary>
			/// Creates a new instance of <see cref="RoleForeignKeyNotFoundException"/> from specified serialization data.
			/// </summary>
			/// <param name="info">A <see cref="System.Runtime.Serialization.SerializationInfo">SerializationInfo</see> object that specifies the serialization information.</param> 
			/// <param name="context">A <see cref="System.Runtime.Serialization.StreamingContext">StreamingContext</see> structure that specifies the serialization context.</param> 
			protected RoleForeignKeyNotFoundException(System.Runtime.Serialization.SerializationInfo info,System.Runtime.Serialization.StreamingContext context)
				: base(info, context) {}

		}

		/// <summary>
		/// Represents the exception thrown when the Role Permission data to be fetch is locked.  
		/// </summary>
		/// <remarks>
		/// This exception should be thrown when an delete or update operation could not be performed because the requested Role Permission data being modified is locked.
		/// </remarks>
		[System.SerializableAttribute()]
		public class RolePermissionDataLockedException : DataLockedException
		{
			/// <summary>
			/// Creates a new instance of <see cref="RolePermissionDataLockedException"/>.	
			/// </summary>
			public RolePermissionDataLockedException()
				: base() {}

			/// <summary>
			/// Creates a new instance of <see cref="RolePermissionDataLockedException"/> with the specified error message.
			/// </summary>
			/// <param name="message">The message that describes the error.</param>
			public RolePermissionDataLockedException(string message)
				: base(message) {}

			/// <summary>
			/// Creates a new instance of <see cref="RolePermissionDataLockedException"/> with the specified error message and inner exception.	
			/// </summary>
			/// <param name="message">The message that describes the error.</param>
			/// <param name="inner">The inner exception contained in <see cref="RolePermissionDataLockedException"/>.</param>
			public RolePermissionDataLockedException(string message, Exception inner)
				: base(message, inner) {}

			/// <summary>
			/// Creates a new instance of <see cref="RolePermissionDataLockedException"/> from specified serialization data.
			/// </summary>
			/// <param name="info">A <see cref="System.Runtime.Serialization.SerializationInfo">SerializationInfo</see> object that specifies the serialization information.</param> 
			/// <param name="context">A <see cref="System.Runtime.Serialization.StreamingContext">StreamingContext</see> structure that specifies the serialization context.</param> 
			protected RolePermissionDataLockedException(System.Runtime.Serialization.SerializationInfo info,System.Runtime.Serialization.StreamingContext context)
				: base(info, context) {}
		}

		/// <summary>
		/// Represents the exception thrown when the Role Permission data to be fetch has changed.  
		/// </summary>
		/// <remarks>
		/// This exception should be thrown when an delete or update operation could not be performed because the requested Role Permission data being modified has changed since the last time it was fetched.
		/// </remarks>
		[System.SerializableAttribute()]
		public class RolePermissionDataChangedException : DataChangedException
		{
			/// <summary>
			/// Creates a new instance of <see cref="RolePermissionDataChangedException"/>.	
			/// </summary>
			public RolePermissionDataChangedException()
				: base() {}

			/// <summary>
			/// Creates a new instance of <see cref="RolePermissionDataChangedException"/> with the specified error message.
			/// </summary>
			/// <param name="message">The message that describes the error.</param>
			public RolePermissionDataChangedException(string message)
				: base(message) {}

			/// <summary>
			/// Creates a new instance of <see cref="RolePermissionDataChangedException"/> with the specified error message and inner exception.	
			/// </summary>
			/// <param name="message">The message that describes the error.</param>
			/// <param name="inner">The inner exception contained in <see cref="RolePermissionDataChangedException"/>.</param>
			public RolePermissionDataChangedException(string message, Exception inner)
				: base(message, inner) {}

			/// <summary>
			/// Creates a new instance of <see cref="RolePermissionDataChangedException"/> from specified serialization data.
			/// </summary>
			/// <param name="info">A <see cref="System.Runtime.Serialization.SerializationInfo">SerializationInfo</see> object that specifies the serialization information.</param> 
			/// <param name="context">A <see cref="System.Runtime.Serialization.StreamingContext">StreamingContext</see> structure that specifies the serialization context.</param> 
			protected RolePermissionDataChangedException(System.Runtime.Serialization.SerializationInfo info,System.Runtime.Serialization.StreamingContext context)
				: base(info, context) {}
		}

		/// <summary>
		/// Represents the exception thrown when the Role Permission data to be inserted cannot be inserted because it already exist in the database.
		/// </summary>
		[System.SerializableAttribute()]
		public class RolePermissionDuplicateKeyException : DuplicateKeyException
		{
			/// <summary>
			/// Creates a new instance of <see cref="RolePermissionDuplicateKeyException"/>.	
			/// </summary>
			public RolePermissionDuplicateKeyException()
				: base() {}

			/// <summary>
			/// Creates a new instance of <see cref="RolePermissionDuplicateKeyException"/> with the specified error message.
			/// </summary>
			/// <param name="message">The message that describes the error.</param>
			public RolePermissionDuplicateKeyException(string message)
				: base(message) {}

			/// <summary>
			/// Creates a new instance of <see cref="RolePermissionDuplicateKeyException"/> with the specified error message and inner exception.	
			/// </summary>
			/// <param name="message">The message that describes the error.</param>
			/// <param name="inner">The inner exception contained in <see cref="RolePermissionDuplicateKeyException"/>.</param>
			public RolePermissionDuplicateKeyException(string message, Exception inner)
				: base(message, inner) {}

			/// <summary>
			/// Creates a new instance of <see cref="RolePermissionDuplicateKeyException"/> from specified serialization data.
			/// </summary>
			/// <param name="info">A <see cref="System.Runtime.Serialization.SerializationInfo">SerializationInfo</see> object that specifies the serialization information.</param> 
			/// <param name="context">A <see cref="System.Runtime.Serialization.StreamingContext">StreamingContext</see> structure that specifies the serialization context.</param> 
			protected RolePermissionDuplicateKeyException(System.Runtime.Serialization.SerializationInfo info,System.Runtime.Serialization.StreamingContext context)
				: base(info, context) {}
		}
		/// <summary>
		/// Disposes the default <see cref="DataStore"/> instance.
		/// </summary>
		protected void Cleanup()
		{
			// Only the DataStore is disposed. Readers are closed where they are used, and commands
			// are not released here.
			dsDefault.Dispose();
		}

		/// <summary>
		/// Initialize class members.
		/// </summary>
		private void Initialize()
		{
			resourceManager = Vallevan.Utils.ResourceManager.Instance;
			// Table display names for messages are read from the Vallevan.Tables resources in this
			// assembly.
			resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", System.Reflection.Assembly.GetExecutingAssembly());
			RcdFound5 = 0;
			scmdbuf = "";
			recordCount = 0;
			_Gxremove = false;
			m__PermissionTypeIdIsNull = false;
			m_PermissionTypeId = 0;
			IsModified = 0;
			m_WhereString = "";
			// An explicitly set transaction is kept. Otherwise the adapter uses the one stored in
			// the thread's named data slot, which may be null.
			if (Transaction == null || Transaction == m_SlotTransaction)
				Transaction = m_SlotTransaction = (IDbTransaction)Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
		}

		private Vallevan.EnterpriseLibrary.Security.Database.DataSets.RolePermissionDataSet RolePermissionSet;
		private IDbTransaction daCurrentTransaction;
		private IDbTransaction m_SlotTransaction;
		private Vallevan.EnterpriseLibrary.Security.Database.DataSets.RolePermissionDataSet.RolePermissionRow rowRolePermission;
		private System.Data.Common.DbParameter[] fillDataParameters;
		private DataStore dsDefault;
		private System.Resources.ResourceManager resourceManager;
		private System.Resources.ResourceManager resourceManagerTables;
		private short RcdFound5;
		private short IsModified;
		private int recordCount;
		Vallevan.Data.ReadWriteConnection connDefault;
		Vallevan.Data.ReadWriteCommand cmRolePermissionSelect1;
		IDataReader RolePermissionSelect1;
		Vallevan.Data.ReadWriteCommand cmRolePermissionSelect2;
		IDataReader RolePermissionSelect2;
		Vallevan.Data.ReadWriteCommand cmRolePermissionSelect3;
		IDataReader RolePermissionSelect3;
		Vallevan.Data.ReadWriteCommand cmRolePermissionSelect6;
		IDataReader RolePermissionSelect6;
		private int m_PermissionTypeId ;
		/// <summary>
		/// Column order in this list matches the ordinal reads in ScanLoadRolepermission.
		/// Reordering it breaks that mapping.
		/// </summary>
		readonly string m_SelectString5 = "/*+ FIRST_ROWS(10) */ T3.PermissionTypeId, T3.VallevanObjectName, T4.PermissionScope, T4.PermissionTypeDescription, T3.PermissionName, T2.RoleName, TM1.RoleId, TM1.PermissionId" ;
		private string scmdbuf;
		private string m_WhereString;
		private System.Data.StatementType Gx_mode;
		private System.Data.StatementType sMode5;
		private bool _Gxremove;
		private bool m__PermissionTypeIdIsNull;
	}
}
