/*
 * Loads and saves rows of the MySQL `Role` table through a typed RoleDataSet, acting as an
 * IDataAdapter. Each path that reaches the database first runs InitializeMembers, which resets
 * per-call state and builds a fresh DataStore, then disposes that store through Cleanup in a
 * finally block. Fill methods first ask the library cache and query the database only on a miss,
 * adding the loaded result back to the cache afterwards. Reads run a scan sequence (start, load,
 * next, end) that copies one reader row at a time into the shared rowRole field and sets the
 * RcdFound4 flag. Update walks the changed rows inside one transaction and, for each row, runs an
 * optimistic-concurrency check, raises the RoleUpdating and RoleUpdated events, and ends with a
 * commit or a rollback.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Runtime.Serialization;
using System.Reflection;
using System.Resources;
using System.Globalization;

using Vallevan.Data;
using Vallevan.Utils;
using Vallevan.Caching;

/*
 RoleDataAdapter : A custom data adapter for Role
*/
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL
{
	/// <summary>
	/// Per-call state lives in instance fields (rowRole, Gx_mode, RcdFound4, the readers,
	/// dsDefault), so calls on one instance share that state. InitializeMembers rebuilds most of it
	/// at the start of each database call.
	/// </summary>
	public class RoleDataAdapter : IDataAdapter, Vallevan.EnterpriseLibrary.Security.Database.DataSets.IRoleDataAdapter
	{
		// Non-Changing Members
		private Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet RoleSet;

		// DataAdapter Current Transaction
		private IDbTransaction daCurrentTransaction = null;
		/// <summary>
		/// Holds the transaction last taken from the thread's named data slot. Initialize compares
		/// the current transaction with it to tell a slot transaction from one the caller set
		/// explicitly.
		/// </summary>
		private IDbTransaction m_SlotTransaction;

		// Custom Members
		private Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet.RoleRow rowRole;		// Row for current table
		/// <summary>
		/// Stays null until GetFillParameters runs; Fill(RoleDataSet) uses only element 0 and only
		/// when its Value is non-null.
		/// </summary>
		private DbParameter[] fillDataParameters = null;										// Fill parameters
	
		// Members that can be assigned to or changed
		public event RoleUpdateEventHandler RoleUpdated;
	
		// Members that can be assigned to or changed
		public event RoleUpdateEventHandler RoleUpdating;

		/// <summary>
		/// Does no setup; the DataStore, resource managers and transaction are prepared per
		/// operation by InitializeMembers.
		/// </summary>
		public RoleDataAdapter() {}
	
		/// <summary>
		/// Callers that fill replace the RoleDataSet created here with their own dataset right
		/// after this call. The new DataStore is disposed by Cleanup, so each call to this method
		/// should be paired with one Cleanup.
		/// </summary>
		private void InitializeMembers() 
		{ 
			//Change Logic
			RoleSet = new Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet() ;

			// Initialize runs before the DataStore is built so the transaction is resolved from
			// the thread slot first.
			Initialize();

			// Datastore
			dsDefault = new DataStore(new MySQLDriverHandler(), "MySQLDriverCS", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
		} 

		/// <summary>
		/// When left null, or still equal to the slot transaction, Initialize replaces it with the
		/// transaction found in the thread's named data slot on the next operation.
		/// </summary>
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
		/// Always reports Passthrough; the setter discards any value.
		/// </summary>
		public MissingMappingAction MissingMappingAction
		{
			get 
			{
				return MissingMappingAction.Passthrough;
			} 

			set {}
		}
		
		/// <summary>
		/// Always reports Ignore; the setter discards any value, as this adapter builds no schema
		/// from mappings.
		/// </summary>
		public MissingSchemaAction MissingSchemaAction
		{
			get 
			{ 
				return MissingSchemaAction.Ignore;	
			}

			set {}
		}

		/// <summary>
		/// Returns a new empty collection on every get, so mappings added to it are not kept.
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
		/// Does not touch the database or use schemaType; it returns the tables already in the
		/// dataset, and returns an empty array when there are none.
		/// </summary>
		public virtual DataTable[] FillSchema(DataSet dataSet , SchemaType schemaType)
		{
			DataTable[] dta = new DataTable[ dataSet.Tables.Count ];
			dataSet.Tables.CopyTo( dta, 0 );
			return dta;
		}

		/// <summary>
		/// The "RoleId" column must hold a boxed int, because the cast is an unboxing; any other
		/// type throws InvalidCastException.
		/// </summary>
		public virtual int Fill(Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet dataSet, IDataRecord dataRecord )
		{
			return Fill( dataSet, (int) dataRecord[ "RoleId" ] );
		}

		public virtual int Fill(Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet dataSet, DataRow dataRecord )
		{
			return Fill( dataSet, (int) dataRecord[ "RoleId" ] );
		}

		/// <summary>
		/// Turns a false result from FillByRoleId into a RoleNotFoundException; on success it
		/// returns 0, not a row count.
		/// </summary>
		public virtual int Fill(Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet dataSet, int roleId )
		{
			if ( ! FillByRoleId(dataSet, roleId) )
			{
				string msg = String.Format(CultureInfo.InvariantCulture, resourceManager.GetString("inex"), resourceManagerTables.GetString("Role"));
				throw new RoleNotFoundException( msg );
			}
			return 0;
		}

		public virtual int Fill(Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet dataSet)
		{
			// Takes the single-key path only when GetFillParameters has been called and the caller
			// has set a value. Otherwise it loads the whole table, or reads it from the cache.
			if ( fillDataParameters != null && fillDataParameters[0].Value != null )
			{
				// The parameter value goes through ToString and int.Parse, so a non-numeric value
				// throws here.
				this.Fill( dataSet, int.Parse( fillDataParameters[0].Value.ToString() ) );
			}
			else if( ! EnterpriseLibrary.Instance.GetCache().Retrieve( dataSet, "Fill", FillMethod.Full, new string[0], new object[0] ) )
			{
				try 
				{
					// InitializeMembers sits inside the try here, so a failure while building the
					// store still reaches Cleanup.
					InitializeMembers();
					connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
					RoleSet = dataSet;
					// startRow 0 with maxRows -1 builds a query with no LIMIT, and LoadDataRole
					// never stops early because rowsRead never equals -1.
					LoadChildRole( 0, -1);

					//Accept all that we loaded.
					dataSet.AcceptChanges();
						
					// Only a successful load reaches this line, so an exception leaves nothing new
					// in the cache.
					EnterpriseLibrary.Instance.GetCache().Add( dataSet, "Fill", FillMethod.Full, new string[0], new object[0], Configuration.Cache.PrettyOften );
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

		/// <summary>
		/// A cache hit returns true without checking for a row. On a miss, RcdFound4 after
		/// LoadDataRole tells whether any row came back, and only a found row is cached. This means
		/// a missing id is queried again on each call.
		/// </summary>
		public virtual bool FillByRoleId(Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet dataSet, int roleId)
		{
			if( ! EnterpriseLibrary.Instance.GetCache().Retrieve( dataSet, "FillByRoleId", FillMethod.Unique, new string[] { "RoleId" }, new object[] { roleId } ) )
			{
				InitializeMembers();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				RoleSet = dataSet;
				// The new row carries the key for ScanByRoleId; once a match is read, this same
				// row object receives the data and is added to the table.
				rowRole = RoleSet.Role.NewRoleRow();
				rowRole.RoleId = roleId;
				try 
				{
					LoadByRoleId( 0, -1);

					//Accept all that we loaded.
					dataSet.AcceptChanges();
						
					if (RcdFound4 != 0)
						EnterpriseLibrary.Instance.GetCache().Add( dataSet, "FillByRoleId", FillMethod.Unique, new string[] { "RoleId" }, new object[] { roleId }, Configuration.Cache.PrettyOften );
				}
				finally
				{
					Cleanup();
				}
				// Checked after Cleanup, because RcdFound4 is a plain field that Cleanup leaves
				// untouched.
				if (RcdFound4 == 0)
					return false;
			}
			return true;

		}

		/// <summary>
		/// Names are matched with SQL equality and may return several rows. The result, even an
		/// empty one, is cached under the name, and the method returns 0 rather than a count.
		/// </summary>
		public virtual int FillByRoleName(Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet dataSet, string roleName)
		{
			if( ! EnterpriseLibrary.Instance.GetCache().Retrieve( dataSet, "FillByRoleName", FillMethod.NonUnique, new string[] { "RoleName" }, new object[] { roleName } ) )
			{
				InitializeMembers();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				RoleSet = dataSet;
				rowRole = RoleSet.Role.NewRoleRow();
				rowRole.RoleName = roleName;
				try 
				{
					LoadByRoleName( 0, -1);

					//Accept all that we loaded.
					dataSet.AcceptChanges();
						
					EnterpriseLibrary.Instance.GetCache().Add( dataSet, "FillByRoleName", FillMethod.NonUnique, new string[] { "RoleName" }, new object[] { roleName }, Configuration.Cache.PrettyOften );
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

		/// <summary>
		/// startRow and maxRows become MySQL LIMIT values. For example, startRow 20 and maxRows 10
		/// build "LIMIT 20,10", which returns the 21st through 30th roles ordered by RoleId.
		/// </summary>
		public virtual int FillPageByRoleName(Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet dataSet, string roleName, int startRow, int maxRows)
		{
			if( ! EnterpriseLibrary.Instance.GetCache().Retrieve( dataSet, "FillPageByRoleName", FillMethod.NonUniquePage, new string[] { "RoleName" }, new object[] { roleName }, startRow, maxRows ) )
			{
				InitializeMembers();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				RoleSet = dataSet;
				rowRole = RoleSet.Role.NewRoleRow();
				rowRole.RoleName = roleName;
				try 
				{
					LoadByRoleName( startRow, maxRows);

					//Accept all that we loaded.
					dataSet.AcceptChanges();
						
					// The cache key includes startRow and maxRows, so each page is stored
					// separately from the unpaged FillByRoleName result.
					EnterpriseLibrary.Instance.GetCache().Add( dataSet, "FillPageByRoleName", FillMethod.NonUniquePage, new string[] { "RoleName" }, new object[] { roleName }, startRow, maxRows, Configuration.Cache.PrettyOften );
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

		/// <summary>
		/// Runs the count without consulting the cache, so it reflects the database even when fills
		/// are served from cache.
		/// </summary>
		public virtual int GetRecordCountByRoleName(string roleName)
		{
			try 
			{
				this.InitializeMembers();
				return GetInternalRecordCountByRoleName( roleName );
			}
			finally
			{
				this.Cleanup();
			}
		}

		private int GetInternalRecordCountByRoleName(string roleName)
		{
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			// The parameter is added only when the command has none, so a command object that
			// comes back already prepared keeps exactly one parameter.
			cmRoleSelect1 = connDefault.GetCommand( "SELECT COUNT(*) FROM `Role` WHERE `RoleName` = @RoleName " , false);
			if( cmRoleSelect1.IDbCommand.Parameters.Count == 0 )
				cmRoleSelect1.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "@RoleName", DbType.AnsiString ) );
			cmRoleSelect1.SetParameter(0, roleName);
			RoleSelect1 = cmRoleSelect1.FetchData();
			// A NULL count is treated as 0; otherwise the first column is read as Int32.
			recordCount = RoleSelect1.IsDBNull(0) ? 0 : RoleSelect1.GetInt32(0);
			RoleSelect1.Close();
			return recordCount;
		}

		/// <summary>
		/// A RoleDataSet is filled directly. Any other DataSet receives a freshly filled
		/// RoleDataSet through Merge, so its own tables gain the Role table and rows.
		/// </summary>
		public virtual int Fill(DataSet dataSet)
		{
			RoleSet = dataSet as Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet;
			if ( RoleSet != null )
			{
				return Fill( RoleSet );
			}
			RoleSet = new Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet();
			Fill( RoleSet );
			dataSet.Merge( RoleSet );
			return 0;
		}

		/// <summary>
		/// Works like the full Fill with paging: startRow 0 with maxRows 5 builds "LIMIT 5", while
		/// a negative maxRows drops the LIMIT and ignores startRow.
		/// </summary>
		public virtual int FillPage(Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet dataSet, int startRow, int maxRows)
		{
			if( ! EnterpriseLibrary.Instance.GetCache().Retrieve( dataSet, "FillPage", FillMethod.Page, new string[0], new object[0], startRow, maxRows ) )
			{
				InitializeMembers();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				RoleSet = dataSet;
				try 
				{
					LoadChildRole( startRow, maxRows);

					//Accept all that we loaded.
					dataSet.AcceptChanges();
						
					EnterpriseLibrary.Instance.GetCache().Add( dataSet, "FillPage", FillMethod.Page, new string[0], new object[0], startRow, maxRows, Configuration.Cache.PrettyOften );
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

		/// <summary>
		/// Counts every Role row with no filter and no cache, using the same init and cleanup
		/// pairing as the other database calls.
		/// </summary>
		public virtual int GetRecordCount()
		{
			try 
			{
				this.InitializeMembers();
				return GetInternalRecordCount();
			}
			finally
			{
				this.Cleanup();
			}
		}

		private int GetInternalRecordCount()
		{
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmRoleSelect2 = connDefault.GetCommand( "SELECT COUNT(*) FROM `Role` " , false);
			RoleSelect2 = cmRoleSelect2.FetchData();
			recordCount = RoleSelect2.IsDBNull(0) ? 0 : RoleSelect2.GetInt32(0);
			RoleSelect2.Close();
			return recordCount;
		}

		/// <summary>
		/// Gets the parameters used by Fill. On first use a single RoleId parameter
		/// of type Int32 is created.
		/// </summary>
		public virtual IDataParameter[] GetFillParameters()
		{
			if( fillDataParameters == null )
			{
				// DbProviderFactories.GetFactory throws when no provider is registered under this
				// invariant name.
				DbProviderFactory factory = DbProviderFactories.GetFactory( "MySQLDriverCS" );

				DbParameter parameter;
				parameter = factory.CreateParameter();
				parameter.ParameterName = "RoleId";
				parameter.DbType = DbType.Int32;
				fillDataParameters = new DbParameter[]{ parameter };
			}
			return fillDataParameters;
		}

		/// <summary>
		/// Only a RoleDataSet is accepted. Rows are processed in table order. Added rows are
		/// inserted, deleted rows are deleted, and other changed rows are updated, all on one
		/// connection inside the transaction started here.
		/// </summary>
		public virtual int Update(DataSet dataSet) 
		{
			InitializeMembers();
			RoleSet = dataSet as Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet;
			// The connection is requested before the type check, with the caller's or the slot's
			// transaction.
			connDefault = dsDefault.GetReadWriteConnection( daCurrentTransaction );

			if( RoleSet != null )
			{
				try 
				{
					connDefault.BeginTransaction();
					foreach( Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet.RoleRow tmp0 in RoleSet.Role )
					{
						rowRole = tmp0;
						// Unchanged rows are skipped, so they get neither a concurrency check nor
						// events.
						if( Vallevan.Data.Helpers.IsRowChanged( rowRole ) )
						{
							ReadRowRole( );

							if( rowRole.RowState == DataRowState.Added )
							{
								InsertRole( );
							}
							else 
							{
								// _Gxremove was set by ReadRowRole just above, and rowRole now
								// points at a copy of the deleted row's original values.
								if( _Gxremove )
								{
									Delete( );
								}
								else
								{
									UpdateRole( );
								}
							}
						}
					}

					connDefault.Commit();
					//Update the Cache for this Dataset
					EnterpriseLibrary.Instance.GetCache().Update( RoleSet, Configuration.Cache.PrettyOften );
					// AcceptChanges comes after the loop, the Commit and the cache update, so a
					// failed loop or commit never clears pending changes; a DataSet of another type
					// throws ArgumentException instead.
					dataSet.AcceptChanges();
				}
				catch( Exception )
				{
					// Any failure in a row rolls back the work of all earlier rows in this call
					// before the exception is rethrown.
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
				throw new System.ArgumentException( resourceManager.GetString( "nulldset" ) ) ;
			}
			return 0;
		}

		/// <summary>
		/// Runs the load-time name rule before the row is added. During a scan Gx_mode is Select,
		/// so the sentence-case rule leaves loaded names unchanged.
		/// </summary>
		private void LoadRowRole( )
		{
			OnLoadActionsRole( );
			AddRowRole( );
		}

		/// <summary>
		/// Captures the values the concurrency check compares against. For an existing row these
		/// are the Original versions; for an added row they are the current values.
		/// </summary>
		private void ReadRowRole( )
		{
			Gx_mode = Vallevan.Utils.Mode.FromRowState( rowRole.RowState ) ;

			if( rowRole.RowState != DataRowState.Added ) 
			{
				m_RoleNameOriginal = rowRole[ "RoleName", DataRowVersion.Original];
				m_RoleDescriptionOriginal = rowRole[ "RoleDescription", DataRowVersion.Original];
				m_RoleIsAdministratorOriginal = rowRole[ "RoleIsAdministrator", DataRowVersion.Original];
			}
			else
			{
				m_RoleNameOriginal = rowRole[ "RoleName" ];
				m_RoleDescriptionOriginal = rowRole[ "RoleDescription" ];
				m_RoleIsAdministratorOriginal = rowRole[ "RoleIsAdministrator" ];
			}

			_Gxremove = rowRole.RowState == DataRowState.Deleted;
			if( _Gxremove )
			{
				// A Deleted DataRow cannot be read through its default version, so the rest of the
				// save works on a copy built from its original values.
				rowRole = (Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet.RoleRow) Vallevan.Utils.DataSetUtil.CloneOriginalDataRow( rowRole );
			}

		}

		/// <summary>
		/// Reformats RoleName to sentence case only when the mode is Insert or Update; a null name
		/// is left alone. The same rule appears in OnLoadActionsRole and CheckExtendedTableRole.
		/// </summary>
		private void LoadRole( )
		{
			if( ! rowRole.IsRoleNameNull() )
			{
				if( ((Gx_mode == StatementType.Insert) || (Gx_mode == StatementType.Update)) )
				{
					rowRole.RoleName = Vallevan.Utils.StringUtil.ToSentenceCase( rowRole.RoleName );
				}
			}
		}

		// Class specific functions
		private void OnLoadActionsRole( )
		{
			if( ! rowRole.IsRoleNameNull() )
			{
				if( ((Gx_mode == StatementType.Insert) || (Gx_mode == StatementType.Update)) )
				{
					rowRole.RoleName = Vallevan.Utils.StringUtil.ToSentenceCase( rowRole.RoleName );
				}
			}
		}

		/*
			This function is responsible for validating complex logic within a 
			single table record. For example, a valid record may have a start_date
			and an end_date, however the start_date must be lower than the end_date.
			Or a record for an employee may require a valid department ID and a
			valid manager ID.
		*/
		private void CheckExtendedTableRole( )
		{
			// For an insert or update this runs before RoleUpdating fires and before the SQL, so
			// both event handlers and the database see the reformatted name.
			if( ! rowRole.IsRoleNameNull() )
			{
				if( ((Gx_mode == StatementType.Insert) || (Gx_mode == StatementType.Update)) )
				{
					rowRole.RoleName = Vallevan.Utils.StringUtil.ToSentenceCase( rowRole.RoleName );
				}
			}
		}

		/*
			This function is resposible for validating the uniqueness of indexes
			throughout the table's records which may not be the primary key. For
			example, an index may be on the table TABLE2 on field Field02. A valid
			record on the table must satisfy both, the relation from table TABLE1
			to TABLE2 (enforced in the CheckExtendedTableXX() function) as well as the
			uniqueness of values for the field Field02.
		*/
		private void CheckUniqueIndexRole( )
		{
			// Looks for another role with the same name but a different RoleId. Any such row
			// raises IRoleNameIndexAlreadyExistsException with the "1004" resource message.
			IDataReader DataStoreHelperLocalReader;
			ReadWriteCommand cmRoleChk1 = connDefault.GetCommand( "SELECT `RoleName` FROM `Role` WHERE ( `RoleName` = @RoleName) and Not ( `RoleId` = @RoleId) " , false);
			if( cmRoleChk1.IDbCommand.Parameters.Count == 0 )
			{
				cmRoleChk1.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "@RoleName", DbType.AnsiString ) );
				cmRoleChk1.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "@RoleId", DbType.Int32 ) );
			}
			cmRoleChk1.SetParameter(0, rowRole["RoleName"]);
			cmRoleChk1.SetParameter(1, rowRole["RoleId"]);
			DataStoreHelperLocalReader = cmRoleChk1.FetchData() ;
			if (cmRoleChk1.HasMoreRows)
			{
				DataStoreHelperLocalReader.Close();
				string msg = String.Format( resourceManager.GetString( "1004" ), "Role", "Role Name" );
				throw new IRoleNameIndexAlreadyExistsException(msg);
			}
			DataStoreHelperLocalReader.Close();
		}

		/// <summary>
		/// Gets a record from Role with the given Primary Key
		/// </summary>
		private void GetByPrimaryKey( )
		{
			// Reads one role by the RoleId in rowRole and sets RcdFound4 to 1 or 0. Gx_mode is
			// switched to Select around LoadRole so the name rule does not reformat the stored
			// value.
			IDataReader DataStoreHelperLocalReader;
			ReadWriteCommand cmRoleSelect3 = connDefault.GetCommand( "SELECT `RoleId`, `RoleName`, `RoleDescription`, `RoleIsAdministrator` FROM `Role` WHERE `RoleId` = @RoleId " , false);
			if( cmRoleSelect3.IDbCommand.Parameters.Count == 0 )
			{
				cmRoleSelect3.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "@RoleId", DbType.Int32 ) );
			}
			cmRoleSelect3.SetParameter(0, rowRole["RoleId"]); 
			DataStoreHelperLocalReader = cmRoleSelect3.FetchData() ;
			if (cmRoleSelect3.HasMoreRows)
			{
				RcdFound4 = 1;

				rowRole["RoleId"] = dsDefault.Db.GetInt32(DataStoreHelperLocalReader, 0); 
				rowRole["RoleName"] = dsDefault.Db.GetString(DataStoreHelperLocalReader, 1);
				rowRole["RoleDescription"] = dsDefault.Db.GetString(DataStoreHelperLocalReader, 2);
				rowRole["RoleIsAdministrator"] = dsDefault.Db.GetBoolean(DataStoreHelperLocalReader, 3); 
				sMode4 = Gx_mode ;
				Gx_mode = StatementType.Select;
				LoadRole( );
				Gx_mode = sMode4 ;
			}
			else
			{
				RcdFound4 = 0;
			}
			DataStoreHelperLocalReader.Close();
		}

		/*
			This function implements Optimistic Concurrency Control. It will
			read the values from the current Gx_mode record, and lock it. Then,
			it will compare the original values which are held in the DataRow
			with the values read from the database.
		*/
		private void CheckOptimisticConcurrencyRole()
		{
			// Inserts skip the check, because there is no stored row to compare.
			if( Gx_mode != StatementType.Insert )
			{
				IDataReader DataStoreHelperLocalReader;
				// FOR UPDATE locks the row in the current transaction, so it cannot change between
				// this comparison and the write that follows.
				ReadWriteCommand cmRoleUp = connDefault.GetCommand( "SELECT `RoleId`, `RoleName`, `RoleDescription`, `RoleIsAdministrator` FROM `Role` WHERE `RoleId` = @RoleId  FOR UPDATE " , false);
				if( cmRoleUp.IDbCommand.Parameters.Count == 0 )
				{
					cmRoleUp.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "@RoleId", DbType.Int32 ) );
				}
				cmRoleUp.SetParameter(0, rowRole["RoleId"]);
				DataStoreHelperLocalReader = cmRoleUp.FetchData() ;
				if (cmRoleUp.Locked)
				{
					DataStoreHelperLocalReader.Close();
					string msg = String.Format(CultureInfo.InvariantCulture, resourceManager.GetString("lock"), resourceManagerTables.GetString("Role"));
					throw new RoleDataLockedException(msg);
				}
				
				// The || chain stops at a missing row before any column is read. For example, a
				// row loaded as "Admins" and later renamed to "Administrators" in the database
				// fails the name comparison and throws RoleDataChangedException.
				if ( (! cmRoleUp.HasMoreRows) || (! Vallevan.Utils.StringUtil.ObjectStringEquals(m_RoleNameOriginal, dsDefault.Db.GetString(DataStoreHelperLocalReader, 1))) || (! Vallevan.Utils.StringUtil.ObjectStringEquals(m_RoleDescriptionOriginal, dsDefault.Db.GetString(DataStoreHelperLocalReader, 2))) || (! m_RoleIsAdministratorOriginal.Equals(dsDefault.Db.GetBoolean(DataStoreHelperLocalReader, 3))) )
				{
					DataStoreHelperLocalReader.Close();
					string msg = String.Format(CultureInfo.InvariantCulture, resourceManager.GetString("waschg"), resourceManagerTables.GetString("Role"));
					throw new RoleDataChangedException(msg);
				}
			
				DataStoreHelperLocalReader.Close();
			}
		}

		/// <summary>
		/// The order is concurrency check, name normalisation, RoleUpdating, INSERT, read of the
		/// new key, name-uniqueness check, RoleUpdated. Handlers of RoleUpdated therefore see the
		/// generated RoleId.
		/// </summary>
		private void InsertRole( )
		{
			this.CheckOptimisticConcurrencyRole();
			this.CheckExtendedTableRole();
			this.AfterConfirmRole();
			IDataReader DataStoreHelperLocalReader;
			ReadWriteCommand cmRoleIns = connDefault.GetCommand( "INSERT INTO `Role` (`RoleName`, `RoleDescription`, `RoleIsAdministrator`) VALUES (@RoleName, @RoleDescription, @RoleIsAdministrator)" , false);
			if( cmRoleIns.IDbCommand.Parameters.Count == 0 )
			{
				cmRoleIns.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "@RoleName", DbType.AnsiString ) );
				cmRoleIns.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "@RoleDescription", DbType.AnsiString ) );
				cmRoleIns.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "@RoleIsAdministrator", DbType.Int16 ) );
			}
			// Foreign-key and duplicate-key failures are masked on this command, and the code then
			// reads them as the ForeignKeyError and DupKey flags instead of catching an exception.
			cmRoleIns.ErrorMask |= ErrorMask.ForeignKeyError | ErrorMask.DuplicateKeyError;
			cmRoleIns.SetParameter(0, rowRole["RoleName"]);
			cmRoleIns.SetParameter(1, rowRole["RoleDescription"]);
			cmRoleIns.SetParameter(2, rowRole["RoleIsAdministrator"]);
			cmRoleIns.ExecuteStmt() ; 
			if (!cmRoleIns.ForeignKeyError && !cmRoleIns.DupKey)
			{
				// LAST_INSERT_ID belongs to this connection, so it returns the id from the INSERT
				// just above; it is read as a string and converted through decimal to int.
				ReadWriteCommand cmRoleSeq10 = connDefault.GetCommand( "SELECT LAST_INSERT_ID() " , true);
				DataStoreHelperLocalReader = cmRoleSeq10.FetchData();
				rowRole.RoleId = (int) Convert.ToDecimal(DataStoreHelperLocalReader.GetString(0));
				DataStoreHelperLocalReader.Close();
			}
			// Runs whether or not the INSERT flagged an error, so a duplicate name surfaces as
			// IRoleNameIndexAlreadyExistsException, which makes Update roll back.
			this.CheckUniqueIndexRole();
			OnRoleUpdated( new RoleEventArgs( rowRole, StatementType.Insert ) );

			this.EndLevelRole();

		}
	
		/// <summary>
		/// Writes all three columns by RoleId. The name-uniqueness query runs only when the command
		/// reports a duplicate key, turning that into the specific index exception.
		/// </summary>
		private void UpdateRole( )
		{
			this.CheckOptimisticConcurrencyRole();
			this.CheckExtendedTableRole();
			this.AfterConfirmRole();
			ReadWriteCommand cmRoleUpd = connDefault.GetCommand( "UPDATE `Role` SET `RoleName`=@RoleName, `RoleDescription`=@RoleDescription, `RoleIsAdministrator`=@RoleIsAdministrator  WHERE `RoleId` = @RoleId" , false);
			if( cmRoleUpd.IDbCommand.Parameters.Count == 0 )
			{
				cmRoleUpd.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "@RoleName", DbType.AnsiString ) );
				cmRoleUpd.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "@RoleDescription", DbType.AnsiString ) );
				cmRoleUpd.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "@RoleIsAdministrator", DbType.Int16 ) );
				cmRoleUpd.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "@RoleId", DbType.Int32 ) );
			}
			cmRoleUpd.ErrorMask |= ErrorMask.ForeignKeyError;
			cmRoleUpd.SetParameter(0, rowRole["RoleName"]);
			cmRoleUpd.SetParameter(1, rowRole["RoleDescription"]);
			cmRoleUpd.SetParameter(2, rowRole["RoleIsAdministrator"]);
			cmRoleUpd.SetParameter(3, rowRole["RoleId"]);
			cmRoleUpd.ExecuteStmt() ;
			if (cmRoleUpd.DupKey)
			{
				this.CheckUniqueIndexRole();
			}
			OnRoleUpdated( new RoleEventArgs( rowRole, StatementType.Update ) );

			this.EndLevelRole();

		}

		/// <summary>
		/// Gx_mode is forced to Delete first so the concurrency check runs and RoleUpdating reports
		/// a delete. A foreign-key failure is explained by CheckDeleteErrorsRole.
		/// </summary>
		private void Delete( )
		{
			Gx_mode = StatementType.Delete;
			this.CheckOptimisticConcurrencyRole();
			this.AfterConfirmRole();
			ReadWriteCommand cmRoleDel = connDefault.GetCommand( "DELETE FROM `Role`  WHERE `RoleId` = @RoleId" , false);
			if( cmRoleDel.IDbCommand.Parameters.Count == 0 )
			{
				cmRoleDel.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "@RoleId", DbType.Int32 ) );
			}
			cmRoleDel.ErrorMask |= ErrorMask.ForeignKeyConstraint;
			cmRoleDel.SetParameter(0, rowRole["RoleId"]);
			cmRoleDel.ExecuteStmt() ; 
			if (cmRoleDel.ForeignKeyError)
			{
				this.CheckDeleteErrorsRole();
			}
			OnRoleUpdated( new RoleEventArgs( rowRole, StatementType.Delete ) );
			// Marks the working copy from ReadRowRole as deleted after RoleUpdated has fired.
			rowRole.Delete();

			//We set the statement type before page/level ends.
			sMode4 = Gx_mode;
			Gx_mode = StatementType.Delete;

			this.EndLevelRole();

			//and we reset to the original state.
			Gx_mode = sMode4;
		}

		/*
			This function is resposible for validating the foreign key
			constraints, including level foreign keys and restricted foreign
			keys, before deleting any Data-Store record.
		*/
		private void CheckDeleteErrorsRole( )
		{
			// Checks RoleUser first and then RolePermission, so a role referenced by both reports
			// RoleUserInvalidDeleteException. Each message names the table that still holds the
			// RoleId.
			IDataReader DataStoreHelperLocalReader;
			ReadWriteCommand cmRoleChk2 = connDefault.GetCommand( "SELECT `RoleId`, `UserId` FROM `RoleUser` WHERE `RoleId` = @RoleId " , false);
			if( cmRoleChk2.IDbCommand.Parameters.Count == 0 )
			{
				cmRoleChk2.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "@RoleId", DbType.Int32 ) );
			}
			cmRoleChk2.SetParameter(0, rowRole["RoleId"]);
			DataStoreHelperLocalReader = cmRoleChk2.FetchData() ;
			if (cmRoleChk2.HasMoreRows)
			{
				DataStoreHelperLocalReader.Close();
				string msg = String.Format(resourceManager.GetString("del"), "RoleUser");
				throw new RoleUserInvalidDeleteException(msg);
			}
			DataStoreHelperLocalReader.Close();
			ReadWriteCommand cmRoleChk3 = connDefault.GetCommand( "SELECT `RoleId`, `PermissionId` FROM `RolePermission` WHERE `RoleId` = @RoleId " , false);
			if( cmRoleChk3.IDbCommand.Parameters.Count == 0 )
			{
				cmRoleChk3.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "@RoleId", DbType.Int32 ) );
			}
			cmRoleChk3.SetParameter(0, rowRole["RoleId"]);
			DataStoreHelperLocalReader = cmRoleChk3.FetchData();
			if (cmRoleChk3.HasMoreRows)
			{
				DataStoreHelperLocalReader.Close();
				string msg = String.Format(resourceManager.GetString("del"), "RolePermission");
				throw new RolePermissionInvalidDeleteException(msg);
			}
			DataStoreHelperLocalReader.Close();

		}
	
		/*
			This function is used termintate the processing of the record
		*/
		private void EndLevelRole()
		{
			// Resets the per-record modified flag; Delete sets Gx_mode to Delete around this call
			// and restores it afterwards.
			IsModified = 0;
		}

		/*
			This function is used to implement our selection method for the
			record (or collection of records).
		*/
		private void ScanByRoleId(int startRow, int maxRows)
		{
			// All three scan builders share one pattern: maxRows below 0 means no LIMIT; startRow
			// 0 gives "LIMIT maxRows"; any other startRow gives "LIMIT startRow,maxRows". Rows are
			// always ordered by RoleId.
			m_WhereString = " WHERE TM1.`RoleId` = @RoleId" ;
			// Execute the SQL Statement
			if (maxRows >= 0)
			{
				if(startRow == 0)
					scmdbuf = " SELECT " + this.m_SelectString4 + " FROM `Role` TM1" + m_WhereString + " ORDER BY TM1.`RoleId` LIMIT " + maxRows.ToString();
				else
					scmdbuf = " SELECT " + this.m_SelectString4 + " FROM `Role` TM1" + m_WhereString + " ORDER BY TM1.`RoleId` LIMIT " + startRow.ToString() + "," + maxRows.ToString();
			}
			else
				scmdbuf = "SELECT " + this.m_SelectString4 + " FROM `Role` TM1" + m_WhereString + " ORDER BY TM1.`RoleId` ";
			cmRoleSelect6 = connDefault.GetCommand( scmdbuf , false);
			if( cmRoleSelect6.IDbCommand.Parameters.Count == 0 )
			{
				cmRoleSelect6.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "@RoleId", DbType.Int32 ) );
			}
			// The key comes from rowRole, so the caller must create that row and set RoleId before
			// scanning.
			cmRoleSelect6.SetParameter(0,rowRole["RoleId"]);
			RoleSelect6 = cmRoleSelect6.FetchData();
			RcdFound4 = 0;
			ScanLoadRole();
		}
		private void ScanByRoleName(int startRow, int maxRows)
		{
			m_WhereString = " WHERE TM1.`RoleName` = @RoleName" ;
			// Execute the SQL Statement
			if (maxRows >= 0)
			{
				if(startRow == 0)
					scmdbuf = " SELECT " + this.m_SelectString4 + " FROM `Role` TM1" + m_WhereString + " ORDER BY TM1.`RoleId` LIMIT " + maxRows.ToString();
				else
					scmdbuf = " SELECT " + this.m_SelectString4 + " FROM `Role` TM1" + m_WhereString + " ORDER BY TM1.`RoleId` LIMIT " + startRow.ToString() + "," + maxRows.ToString();
			}
			else
				scmdbuf = "SELECT " + this.m_SelectString4 + " FROM `Role` TM1" + m_WhereString + " ORDER BY TM1.`RoleId` ";
			cmRoleSelect6 = connDefault.GetCommand( scmdbuf , false);
			if( cmRoleSelect6.IDbCommand.Parameters.Count == 0 )
			{
				cmRoleSelect6.IDbCommand.Parameters.Add( dsDefault.GetDbParameter( "@RoleName", DbType.AnsiString ) );
			}
			// RoleName is bound as a parameter rather than concatenated into scmdbuf; only the
			// numeric paging values are spliced into the SQL text.
			cmRoleSelect6.SetParameter(0,rowRole["RoleName"]);
			RoleSelect6 = cmRoleSelect6.FetchData();
			RcdFound4 = 0;
			ScanLoadRole();
		}
		/// <summary>
		/// Scans the whole table with no WHERE clause. It is used by both the full fill and the
		/// paged fill.
		/// </summary>
		private void ScanStartRole(int startRow, int maxRows)
		{
			m_WhereString = "";
			// Execute the SQL Statement
			if (maxRows >= 0)
			{
				if(startRow == 0)
					scmdbuf = " SELECT " + this.m_SelectString4 + " FROM `Role` TM1" + m_WhereString + " ORDER BY TM1.`RoleId` LIMIT " + maxRows.ToString();
				else
					scmdbuf = " SELECT " + this.m_SelectString4 + " FROM `Role` TM1" + m_WhereString + " ORDER BY TM1.`RoleId` LIMIT " + startRow.ToString() + "," + maxRows.ToString();
			}
			else
				scmdbuf = "SELECT " + this.m_SelectString4 + " FROM `Role` TM1" + m_WhereString + " ORDER BY TM1.`RoleId` ";
			cmRoleSelect6 = connDefault.GetCommand( scmdbuf , false);
			RoleSelect6 = cmRoleSelect6.FetchData();
			RcdFound4 = 0;
			ScanLoadRole();
		}
		/// <summary>
		/// Advances the open reader, stores whether a row was read in the command's HasMoreRows,
		/// and loads it into the current rowRole.
		/// </summary>
		private void ScanNextRole()
		{
			((Vallevan.Data.Command) cmRoleSelect6).HasMoreRows = RoleSelect6.Read();
			RcdFound4 = 0;
			ScanLoadRole();
		}
		/*
			This function will fill the parameters of the current
			record from the fields of the Select statement. The fields
			have been processed to assure correct assignments for variables
			that are not really fields.
		*/
		private void ScanLoadRole()
		{
			// Select mode keeps the sentence-case rule from changing names while rows are loaded.
			Gx_mode = StatementType.Select;
			// RcdFound4 is left at the 0 its caller set when the reader has no row; this is how
			// the scan loop ends.
			if (cmRoleSelect6.HasMoreRows)
			{
				RcdFound4 = 1;

				rowRole["RoleId"] = dsDefault.Db.GetInt32(RoleSelect6, 0); 
				rowRole["RoleName"] = dsDefault.Db.GetString(RoleSelect6, 1);
				rowRole["RoleDescription"] = dsDefault.Db.GetString(RoleSelect6, 2);
				rowRole["RoleIsAdministrator"] = dsDefault.Db.GetBoolean(RoleSelect6, 3); 
			}
		}
		private void ScanEndRole()
		{
			// Close the cursor
			RoleSelect6.Close();
		}

		private void AfterConfirmRole( )
		{
			// After Confirm Rules
			OnRoleUpdating( new RoleEventArgs( rowRole, this.Gx_mode ) );
		}

		/// <summary>
		/// Builds a detached row; it joins the table only through AddRowRole. The last row created
		/// after the final scan is never added.
		/// </summary>
		private void CreateNewRowRole( )
		{
			rowRole = RoleSet.Role.NewRoleRow();
		}

		/*
			This function is used to load Role records by
			levels tied to the hierarchy.
		*/
		private void LoadChildRole( int startRow, int maxRows )
		{
			CreateNewRowRole( );
			
			// Add support for Optimistic concurrency...
			bool temp = RoleSet.EnforceConstraints;
			// BeginLoadData suspends notifications, index upkeep and constraints while rows are
			// added. EndLoadData re-enables them, and EnforceConstraints is restored to the value
			// saved before loading.
			RoleSet.Role.BeginLoadData();
				
			ScanStartRole(startRow, maxRows);
			LoadDataRole(maxRows);
				
			RoleSet.Role.EndLoadData();
			
			RoleSet.EnforceConstraints = temp;
		}
		
		/// <summary>
		/// The row in rowRole is loaded again, then added in a loop that stops when the scan finds
		/// no row or rowsRead reaches maxRows. For example, maxRows 2 with five matches adds two
		/// rows, and maxRows -1 adds every row.
		/// </summary>
		private void LoadDataRole(int maxRows)
		{
			int rowsRead = 0;
			// Read Loop
			if (RcdFound4 != 0)
			{ 
				ScanLoadRole();
				while ((RcdFound4 != 0) && (rowsRead != maxRows))
				{
					rowsRead++;
					LoadRowRole();
					CreateNewRowRole();
					ScanNextRole();
						
				} // readloop
			} // datastorehelper.getrcdfound
			// We got at least 1 Role.
			if (rowsRead > 0)
				RcdFound4 = 1;
			// The reader is closed here for every load path, including the case where no row was
			// read.
			ScanEndRole();
		}

		/// <summary>
		/// Same load frame as LoadChildRole, but the scan is filtered by RoleId; the key row set up
		/// by FillByRoleId becomes the first loaded row.
		/// </summary>
		private void LoadByRoleId(int startRow, int maxRows)
		{
			// Add support for Optimistic concurrency...
			bool temp = RoleSet.EnforceConstraints;
			RoleSet.Role.BeginLoadData();

			ScanByRoleId(startRow, maxRows);
			LoadDataRole(maxRows);

			RoleSet.Role.EndLoadData();

			RoleSet.EnforceConstraints = temp;
		}

		/// <summary>
		/// Shared by FillByRoleName and FillPageByRoleName; the paging values pass straight into
		/// ScanByRoleName.
		/// </summary>
		private void LoadByRoleName(int startRow, int maxRows)
		{
			// Add support for Optimistic concurrency...
			bool temp = RoleSet.EnforceConstraints;
			RoleSet.Role.BeginLoadData();

			ScanByRoleName(startRow, maxRows);
			LoadDataRole(maxRows);

			RoleSet.Role.EndLoadData();

			RoleSet.EnforceConstraints = temp;
		}

		private void AddRowRole( )
		{
			// Adds to the typed table's collection; during a load, BeginLoadData has suspended
			// constraint checks.
			RoleSet.Role.AddRoleRow( rowRole );
		}

		//Methods
		private void OnRoleUpdated(RoleEventArgs e)
		{
			// Handlers run synchronously inside Update's transaction, so an exception they throw
			// rolls back the whole Update.
			if (RoleUpdated != null)
			{
				RoleUpdated(this, e);
			}
		}
	
		//Methods
		private void OnRoleUpdating(RoleEventArgs e)
		{
			if (RoleUpdating != null)
			{
				RoleUpdating(this, e);
			}
		}

		/// <summary>
		/// Variables cleanup
		/// </summary>
		protected void Cleanup() 
		{
			// Disposes only the DataStore built by InitializeMembers; the transaction and the
			// other fields are left in place.
			dsDefault.Dispose();
		}

		/// <summary>
		/// Connections and initial variable setup
		/// </summary>
		private void Initialize() 
		{
			// Initialize Members
			resourceManager = global::Vallevan.Utils.ResourceManager.Instance;	resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", Assembly.GetExecutingAssembly());
			// Resets the per-call state before each operation. The three Original fields get
			// distinct placeholder objects until ReadRowRole fills them.
			RcdFound4 = 0;
			scmdbuf = "";
			recordCount = 0;
			_Gxremove = false;
			m_RoleNameOriginal= new object();
			m_RoleDescriptionOriginal= new object();
			m_RoleIsAdministratorOriginal= new object();
			IsModified = 0;
			m_WhereString= "";

			// Set the transaction if needed
			if(this.Transaction == null || this.Transaction == m_SlotTransaction)
			{
				// Looks the transaction up in a thread-local named slot, so a transaction started
				// on this thread is picked up. A different transaction assigned through
				// Transaction is kept instead.
				this.Transaction = m_SlotTransaction = System.Threading.Thread.GetData( System.Threading.Thread.GetNamedDataSlot( VallevanTransaction.TransactionSlotName ) ) as IDbTransaction;
			}
		}

		/// <summary>
		/// Passed to RoleUpdating and RoleUpdated; StatementType tells handlers whether the row is
		/// being inserted, updated or deleted.
		/// </summary>
		public class RoleEventArgs : EventArgs
		{
			private StatementType m_statementType;
			private Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet.RoleRow m_dataRow;
			public RoleEventArgs(Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet.RoleRow row, StatementType statementType)
			{
				m_dataRow = row;
				m_statementType = statementType;
			}
			public StatementType StatementType
			{
				get{ return m_statementType; }
			}
			public Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet.RoleRow Row
			{
				get{ return m_dataRow; }
				// Row is settable, but the adapter does not read it back after raising an event.
				set{ m_dataRow = value; }
			}
		}

		/******************************************************
		* Class Exceptions
		******************************************************/ 
		// Business Components Exceptions
		[Serializable]
		public class RoleNotFoundException : DataNotFoundException
		{
			/// <summary>
			/// Thrown by Fill(int) when no role with the requested id exists in the cache or the
			/// database.
			/// </summary>
			public RoleNotFoundException() : base() {}
			public RoleNotFoundException(string message) : base(message) {}
			public RoleNotFoundException(string message, System.Exception inner) : base(message, inner) {}
			protected RoleNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) {}
		}

		[Serializable]
		public class IRoleNameIndexAlreadyExistsException : IndexAlreadyExistsException 
		{ 
			/// <summary>
			/// Thrown by CheckUniqueIndexRole when another role already uses the same name.
			/// </summary>
			public IRoleNameIndexAlreadyExistsException() : base() {}
			public IRoleNameIndexAlreadyExistsException(string message) : base(message) {}
			public IRoleNameIndexAlreadyExistsException(string message, System.Exception inner) : base(message, inner) {}
			protected IRoleNameIndexAlreadyExistsException(SerializationInfo info, StreamingContext context) : base(info, context) {}
		}
		// Data Store Exceptions
		[Serializable]
		public class RoleDataLockedException : DataLockedException
		{
			/// <summary>
			/// Thrown by the concurrency check when the row lock reports the record as locked.
			/// </summary>
			public RoleDataLockedException() : base() {}
			public RoleDataLockedException(string message) : base(message) {}
			public RoleDataLockedException(string message, System.Exception inner) : base(message, inner) {}
			protected RoleDataLockedException(SerializationInfo info, StreamingContext context) : base(info, context) {}
		}

		[Serializable]
		public class RoleDataChangedException : DataChangedException
		{ 
			/// <summary>
			/// Thrown when the record is gone or any compared column differs from its original
			/// value.
			/// </summary>
			public RoleDataChangedException() : base() {}
			public RoleDataChangedException(string message) : base(message) {}
			public RoleDataChangedException(string message, System.Exception inner) : base(message, inner) {}
			protected RoleDataChangedException(SerializationInfo info, StreamingContext context) : base(info, context) {}
		}

		[Serializable]
		public class RoleUserInvalidDeleteException : InvalidDeleteException
		{ 
			/// <summary>
			/// Raised when a delete fails because RoleUser rows still reference the role.
			/// </summary>
			public RoleUserInvalidDeleteException() : base() {}
			public RoleUserInvalidDeleteException(string message) : base(message) {}
			public RoleUserInvalidDeleteException(string message, System.Exception inner) : base(message, inner) {}
			protected RoleUserInvalidDeleteException(SerializationInfo info, StreamingContext context) : base(info, context) {}
		}

		[Serializable]
		public class RolePermissionInvalidDeleteException : InvalidDeleteException
		{ 
			/// <summary>
			/// Raised when a delete fails because RolePermission rows still reference the role.
			/// </summary>
			public RolePermissionInvalidDeleteException() : base() {}
			public RolePermissionInvalidDeleteException(string message) : base(message) {}
			public RolePermissionInvalidDeleteException(string message, System.Exception inner) : base(message, inner) {}
			protected RolePermissionInvalidDeleteException(SerializationInfo info, StreamingContext context) : base(info, context) {}
		}

		/// <summary>
		/// Shared by the RoleUpdating and RoleUpdated events; the sender is the adapter instance.
		/// </summary>
		public delegate void RoleUpdateEventHandler(object sender, RoleEventArgs e);


		//Members
		private short RcdFound4;
		/// <summary>
		/// Set to 0 by Initialize and EndLevelRole; no shown method reads it.
		/// </summary>
		private short IsModified;
		private int recordCount;
		private string scmdbuf;
		private string m_WhereString;
		/// <summary>
		/// True while Update processes a deleted row; it selects Delete over UpdateRole.
		/// </summary>
		private bool _Gxremove;
		private DataStore dsDefault;
		private System.Resources.ResourceManager resourceManager;
		private System.Resources.ResourceManager resourceManagerTables;
		private ReadWriteConnection connDefault;
		private ReadWriteCommand cmRoleSelect1;
		private IDataReader RoleSelect1;
		private ReadWriteCommand cmRoleSelect2;
		private IDataReader RoleSelect2;
		/// <summary>
		/// The scan command and its reader stay open across ScanStart/ScanNext calls until
		/// ScanEndRole closes the reader.
		/// </summary>
		private ReadWriteCommand cmRoleSelect6;
		private IDataReader RoleSelect6;
		/// <summary>
		/// The current statement mode; the name rule, the concurrency check and the event arguments
		/// all read it.
		/// </summary>
		private StatementType Gx_mode;
		/// <summary>
		/// Holds Gx_mode while a method temporarily switches modes, so the earlier mode can be
		/// restored afterwards.
		/// </summary>
		private StatementType sMode4;
		// Variable for Concurrency
		private object m_RoleNameOriginal ;
		/// <summary>
		/// Set by ReadRowRole; CheckOptimisticConcurrencyRole compares these values with the locked
		/// database row.
		/// </summary>
		private object m_RoleDescriptionOriginal ;
		private object m_RoleIsAdministratorOriginal ;
		// Select statements
		private readonly string m_SelectString4 = "TM1.`RoleId`, TM1.`RoleName`, TM1.`RoleDescription`, TM1.`RoleIsAdministrator`";
	}
}
