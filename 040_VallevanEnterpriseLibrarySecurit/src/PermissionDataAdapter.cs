/*
 * Reads and writes rows of the Oracle Permission table for a typed PermissionDataSet behind the
 * ADO.NET IDataAdapter contract. Each Fill entry point first asks the shared library cache for a
 * result keyed by method name and filter values. On a miss it builds a fresh DataStore, gets a
 * connection on the current transaction, runs one of the Scan queries (joined to PermissionType)
 * row by row into the data set, accepts changes, caches the result and disposes the store in
 * Cleanup. Update walks the changed rows inside one database transaction and routes each to
 * insert, update or delete. Each of those checks locking, concurrency and foreign keys, and raises
 * PermissionUpdating before and PermissionUpdated after its statement. The methods share mutable
 * instance state (row buffer, mode, found flag, commands and readers), so calls on one instance
 * depend on running one at a time.
 */
using System.Data;
using System.Data.Common;
using System;
using System.Text;
using Vallevan.Data;
using System.Globalization;
using Vallevan.Utils;
using System.Resources;
using System.Reflection;
using System.Runtime.Serialization;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle
{
	/// <summary>
	/// The int-returning Fill methods all return 0 rather than a row count, so callers read the
	/// data set itself to see what was loaded.
	/// </summary>
	public class PermissionDataAdapter : IDataAdapter, Vallevan.EnterpriseLibrary.Security.Database.DataSets.IPermissionDataAdapter
	{
		/// <summary>
		/// Data set that the Load and Scan helpers add rows to; each fill points it at the caller's
		/// data set, so rows land directly in the caller's object.
		/// </summary>
		private Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionDataSet PermissionSet;
		/// <summary>
		/// Transaction handed to GetReadWriteConnection; when it is null, Initialize takes the one
		/// held in the thread's named data slot.
		/// </summary>
		private IDbTransaction  daCurrentTransaction = null;
		/// <summary>
		/// Transaction last read from the thread's named data slot; it lets Initialize tell a
		/// slot-derived transaction from one a caller assigned through Transaction.
		/// </summary>
		private IDbTransaction m_SlotTransaction;
		/// <summary>
		/// Shared row buffer: query parameters are read from it, scanned values are written into
		/// it, and Update points it at each changed row in turn.
		/// </summary>
		private Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionDataSet.PermissionRow rowPermission;
		/// <summary>
		/// Created by GetFillParameters; when parameter 0 has a Value, the parameterless typed Fill
		/// loads only that PermissionId.
		/// </summary>
		private DbParameter[]  fillDataParameters;
		public delegate void PermissionUpdateEventHandler(object sender, PermissionEventArgs e);
		/// <summary>
		/// Raised after each insert, update or delete statement has run, with the affected row and
		/// the statement type.
		/// </summary>
		public event PermissionUpdateEventHandler PermissionUpdated;
		/// <summary>
		/// Raised from AfterConfirmPermission after validation and before the SQL statement runs.
		/// </summary>
		public event PermissionUpdateEventHandler PermissionUpdating;
		/// <summary>
		/// Prepares per-call state: a throwaway typed data set, reset fields, the resolved
		/// transaction and a new DataStore; every caller pairs it with Cleanup, which disposes that
		/// store.
		/// </summary>
		private void InitializeMembers()
		{
			// Fill and Update replace this right after the call, pointing it at the caller's set.
			PermissionSet = new Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionDataSet();
			// Runs before the DataStore is built, so the Transaction it resolves is in place for
			// the GetReadWriteConnection calls that follow.
			Initialize();
			dsDefault = new Vallevan.Data.DataStore(new OracleHandler(), "System.Data.OracleClient", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
		}




        #region IDataAdapter Members
        /// <summary>
        /// Set before a fill or update to run it on a given transaction; Initialize replaces it
        /// only when it is null or still the slot-derived one.
        /// </summary>
        public IDbTransaction Transaction
        {
            get { return daCurrentTransaction; }
            set { this.daCurrentTransaction = value; }
        }

        /// <summary>
        /// Fixed at Passthrough; the setter ignores any value.
        /// </summary>
        public MissingMappingAction MissingMappingAction
        {
            set {}
            get { return MissingMappingAction.Passthrough; }
        }

        /// <summary>
        /// Fixed at Ignore; the setter discards the value.
        /// </summary>
        public MissingSchemaAction MissingSchemaAction
        {
            set {}
            get { return MissingSchemaAction.Ignore; }
        }

        /// <summary>
        /// Returns a new empty collection on every get, so mappings added to it are not kept.
        /// </summary>
        public ITableMappingCollection TableMappings
        {
            get 
            {
              DataTableMappingCollection l_tableMapping = new DataTableMappingCollection();
              return l_tableMapping;
            }
        }

        /// <summary>
        /// Builds no schema and ignores schemaType: it returns an array copy of the tables already
        /// in the data set, so a set holding one Permission table yields a one-element array.
        /// </summary>
        public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
        {
            DataTable[] ret = new DataTable[dataSet.Tables.Count];
            dataSet.Tables.CopyTo(ret, 0);
            return ret;            
        }

        #endregion


		#region Fill method overloads
		/// <summary>
		/// Takes the key from the record's PermissionId column; Convert.ToInt32 throws when that
		/// column holds DBNull.
		/// </summary>
		public virtual int Fill(Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionDataSet dataSet, IDataRecord dataRecord)
		{
			return this.Fill(dataSet, Convert.ToInt32(dataRecord["PermissionId"]));
		}

		/// <summary>
		/// Same as the IDataRecord overload, reading PermissionId from a DataRow.
		/// </summary>
		public virtual int Fill(Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionDataSet dataSet, DataRow dataRecord)
		{
			return this.Fill(dataSet, Convert.ToInt32(dataRecord["PermissionId"]));
		}
		/// <summary>
		/// Loads one permission by key and turns a miss into PermissionNotFoundException, whose
		/// message is the "inex" resource formatted with the table's display name; returns 0 on
		/// success.
		/// </summary>
		public virtual int Fill(Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionDataSet dataSet, System.Int32 permissionId)
		{
			if (!FillByPermissionId(dataSet, permissionId))
			{
				throw new PermissionNotFoundException(string.Format(CultureInfo.InvariantCulture, this.resourceManager.GetString("inex"), this.resourceManagerTables.GetString("Permission")));
			}
			return 0;
		}

		/// <summary>
		/// On the full-load path a cache hit fills the set without touching the database; on a miss
		/// LoadChildPermission reads every row with no paging (maxRows -1) and the result is stored
		/// in the cache.
		/// </summary>
		public virtual int Fill(Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionDataSet dataSet)
		{
            // When GetFillParameters has been called and a value set, a plain Fill loads only the
            // PermissionId in parameter 0, and its Value must parse as an int. It also bypasses the
            // full-table cache. With no value set the whole table is loaded.
            if (fillDataParameters != null && fillDataParameters[ 0 ].Value != null)
            {
                // Int32.Parse on the value's text throws FormatException for a non-numeric value;
                // a key with no row throws through Fill(dataSet, int).
                Fill(dataSet, Int32.Parse(fillDataParameters[ 0 ].Value.ToString()));
            }
            else if (!EnterpriseLibrary.Instance.GetCache().Retrieve( dataSet, "Fill", Caching.FillMethod.FullFill, new string[0], new object[0] ))
            {
                try
                {
                    // Inside the try so Cleanup disposes the store even when the connection or the
                    // query fails.
                    InitializeMembers();
                    connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

                    PermissionSet = dataSet;
                    LoadChildPermission(0, -1);
                    // Marks the loaded rows Unchanged so a later Update does not treat them as
                    // inserts.
                    dataSet.AcceptChanges();
                    EnterpriseLibrary.Instance.GetCache().Add( dataSet, "Fill", Caching.FillMethod.FullFill, new string[0], new object[0], Configuration.Cache.PrettyOften );
                }
                finally
                {
                    this.Cleanup();
                }
            }
			return 0;
		}

		/// <summary>
		/// Returns true when the key was found, either in the cache or in the database, and false
		/// when the query found no row.
		/// </summary>
		public virtual bool FillByPermissionId(Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionDataSet dataSet, System.Int32 permissionId)
		{
            if (!EnterpriseLibrary.Instance.GetCache().Retrieve( dataSet, "FillByPermissionId", Caching.FillMethod.Filter, new string[] { "PermissionId" }, new object[] { permissionId } ))
            {
                InitializeMembers();
                connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				
                PermissionSet = dataSet;
                // The new detached row first supplies the PermissionId parameter, then receives
                // the first scanned row's values and is added to the table by LoadDataPermission.
                this.rowPermission = PermissionSet.Permission.NewPermissionRow();
                this.rowPermission.PermissionId = permissionId;
                try
                {
                    LoadByPermissionId(0,-1);
                    dataSet.AcceptChanges();
                    // Only a found row is cached, so a later call for a missing key queries the
                    // database again.
                    if (RcdFound2 != 0)
                        EnterpriseLibrary.Instance.GetCache().Add( dataSet, "FillByPermissionId", Caching.FillMethod.Filter, new string[] { "PermissionId" }, new object[] { permissionId }, Configuration.Cache.PrettyOften );
                }
                finally
                {
                    this.Cleanup();
                }
                // RcdFound2 is set only on a database read. On a cache hit this block is skipped
                // and the method returns true, since only a found row is cached.
                if (RcdFound2 == 0)
                {
                    return false;
                }
            }
			return true;
		}

		/// <summary>
		/// Loads permissions matching both application and name; the result is cached even when no
		/// row matched.
		/// </summary>
		public virtual int FillByApplicationIdPermissionName(Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionDataSet dataSet, System.String applicationId, System.String permissionName)
		{
            if (!EnterpriseLibrary.Instance.GetCache().Retrieve( dataSet, "FillByApplicationIdPermissionName", Caching.FillMethod.EntityCollection, new string[] { "ApplicationId", "PermissionName" }, new object[] { applicationId, permissionName } ))
            {
                InitializeMembers();
                connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
                PermissionSet = dataSet;
                this.rowPermission = PermissionSet.Permission.NewPermissionRow();
                this.rowPermission.ApplicationId = applicationId;
                this.rowPermission.PermissionName = permissionName;

                try
                {
                    LoadByApplicationIdPermissionName(0,-1);
                    dataSet.AcceptChanges();
                    EnterpriseLibrary.Instance.GetCache().Add( dataSet, "FillByApplicationIdPermissionName", Caching.FillMethod.EntityCollection, new string[] { "ApplicationId", "PermissionName" }, new object[] { applicationId, permissionName }, Configuration.Cache.PrettyOften );
                }
                finally
                {
                    this.Cleanup();
                }
            }
			return 0;
		}

		/// <summary>
		/// Paged form: skips startRow rows and loads at most maxRows, with both in the cache key so
		/// each page is cached separately; startRow 20 and maxRows 10 load rows 21 to 30 in
		/// PermissionId order.
		/// </summary>
		public virtual int FillPageByApplicationIdPermissionName(Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionDataSet dataSet, System.String applicationId, System.String permissionName, int startRow, int maxRows)
		{
            if (!EnterpriseLibrary.Instance.GetCache().Retrieve( dataSet, "FillPageByApplicationIdPermissionName", Caching.FillMethod.EntityCollectionPage, new string[] { "ApplicationId", "PermissionName" }, new object[] { applicationId, permissionName }, startRow, maxRows) )
            {
                InitializeMembers();
                connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
									
                PermissionSet = dataSet;
                this.rowPermission = PermissionSet.Permission.NewPermissionRow();
                this.rowPermission.ApplicationId = applicationId;
                this.rowPermission.PermissionName = permissionName;

                try
                {
                    LoadByApplicationIdPermissionName(startRow, maxRows);
                    dataSet.AcceptChanges();
                    EnterpriseLibrary.Instance.GetCache().Add( dataSet, "FillPageByApplicationIdPermissionName", Caching.FillMethod.EntityCollectionPage, new string[] { "ApplicationId", "PermissionName" }, new object[] { applicationId, permissionName }, startRow, maxRows, Configuration.Cache.PrettyOften );
                }
                finally
                {
                    this.Cleanup();
                }
            }
			return 0;
		}

		/// <summary>
		/// Counts matching rows with no cache lookup; InitializeMembers and Cleanup bracket the
		/// query so the store is disposed after the count.
		/// </summary>
		public virtual int GetRecordCountByApplicationIdPermissionName(System.String applicationId, System.String permissionName)
		{
			try
			{
				InitializeMembers();
				return GetInternalRecordCountByApplicationIdPermissionName(applicationId, permissionName);
			}
			finally
			{
				this.Cleanup();
			}
			
		}

		/// <summary>
		/// Parameters are added only to a command that has none, so a returned command already
		/// carrying them gets no duplicates; values are then set by position, in the order the
		/// parameters were added.
		/// </summary>
		private int GetInternalRecordCountByApplicationIdPermissionName(System.String applicationId, System.String permissionName)
		{
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmPermissionSelect1 = (Vallevan.Data.ReadWriteCommand)connDefault.GetCommand("SELECT COUNT(*) FROM Permission WHERE PermissionName = :PermissionName and ApplicationId = :ApplicationId ", false);
			if (cmPermissionSelect1.IDbCommand.Parameters.Count == 0)
			{
				cmPermissionSelect1.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("PermissionName", DbType.AnsiString, 255));
				cmPermissionSelect1.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("ApplicationId", DbType.AnsiString, 50));
			}
			cmPermissionSelect1.SetParameter(0, permissionName);
			cmPermissionSelect1.SetParameter(1, applicationId);
			PermissionSelect1 = cmPermissionSelect1.FetchData();
			// COUNT(*) returns one row even with no matches; a null value is read as 0.
			recordCount =  PermissionSelect1.IsDBNull(0)?0:PermissionSelect1.GetInt32(0);
			PermissionSelect1.Close();
			return recordCount;
		}

		/// <summary>
		/// Loads every permission of one application in PermissionId order and caches the result,
		/// empty or not.
		/// </summary>
		public virtual int FillByApplicationId(Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionDataSet dataSet, System.String applicationId)
		{
            if (!EnterpriseLibrary.Instance.GetCache().Retrieve( dataSet, "FillByApplicationId", Caching.FillMethod.EntityCollection, new string[] { "ApplicationId" }, new object[] { applicationId } ))
            {
                InitializeMembers();
                connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

                PermissionSet = dataSet;
                this.rowPermission = PermissionSet.Permission.NewPermissionRow();
                this.rowPermission.ApplicationId = applicationId;
                try
                {
                    LoadByApplicationId(0,-1);
                    dataSet.AcceptChanges();
                    EnterpriseLibrary.Instance.GetCache().Add( dataSet, "FillByApplicationId", Caching.FillMethod.EntityCollection, new string[] { "ApplicationId" }, new object[] { applicationId }, Configuration.Cache.PrettyOften );
                }
                finally
                {
                    this.Cleanup();
                }
            }
			return 0;
		}

		/// <summary>
		/// Paged form of FillByApplicationId; the page bounds are part of the cache key.
		/// </summary>
		public virtual int FillPageByApplicationId(Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionDataSet dataSet, System.String applicationId, int startRow, int maxRows)
		{
            if( !EnterpriseLibrary.Instance.GetCache().Retrieve( dataSet, "FillPageByApplicationId", Caching.FillMethod.EntityCollectionPage, new string[] { "ApplicationId" }, new object[] { applicationId }, startRow, maxRows ))
            {
                InitializeMembers();
                connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

                PermissionSet = dataSet;
                this.rowPermission = PermissionSet.Permission.NewPermissionRow();
                this.rowPermission.ApplicationId = applicationId;

                try
                {
                    LoadByApplicationId(startRow, maxRows);
                    dataSet.AcceptChanges();
                    EnterpriseLibrary.Instance.GetCache().Add( dataSet, "FillPageByApplicationId", Caching.FillMethod.EntityCollectionPage, new string[] { "ApplicationId" }, new object[] { applicationId }, startRow, maxRows, Configuration.Cache.PrettyOften );
                }
                finally
                {
                    this.Cleanup();
                }
            }
            return 0;
		}

		/// <summary>
		/// Counts an application's permissions straight from the database; nothing is cached.
		/// </summary>
		public virtual int GetRecordCountByApplicationId(System.String applicationId)
		{
			try
			{
				InitializeMembers();
				return GetInternalRecordCountByApplicationId(applicationId);
			}
			finally
			{
				this.Cleanup();
			}
			
		}

		/// <summary>
		/// Same pattern as the other count queries, with the single ApplicationId parameter.
		/// </summary>
		private int GetInternalRecordCountByApplicationId(System.String applicationId)
		{
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmPermissionSelect2 = (Vallevan.Data.ReadWriteCommand)connDefault.GetCommand("SELECT COUNT(*) FROM Permission WHERE ApplicationId = :ApplicationId ", false);
			if (cmPermissionSelect2.IDbCommand.Parameters.Count == 0)
			{
				cmPermissionSelect2.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("ApplicationId", DbType.AnsiString, 50));
			}
			cmPermissionSelect2.SetParameter(0, applicationId);
			PermissionSelect2 = cmPermissionSelect2.FetchData();
			recordCount =  PermissionSelect2.IsDBNull(0)?0:PermissionSelect2.GetInt32(0);
			PermissionSelect2.Close();
			return recordCount;
		}

		/// <summary>
		/// Loads every permission of one PermissionTypeId and caches the result.
		/// </summary>
		public virtual int FillByPermissionTypeId(Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionDataSet dataSet, System.Int32 permissionTypeId)
		{
            if( !EnterpriseLibrary.Instance.GetCache().Retrieve( dataSet, "FillByPermissionTypeId", Caching.FillMethod.EntityCollection, new string[] { "PermissionTypeId" }, new object[] { permissionTypeId } ))
            {
                InitializeMembers();
                connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

                PermissionSet = dataSet;
                this.rowPermission = PermissionSet.Permission.NewPermissionRow();
                this.rowPermission.PermissionTypeId = permissionTypeId;
                try
                {
                    LoadByPermissionTypeId(0,-1);
                    dataSet.AcceptChanges();
                    EnterpriseLibrary.Instance.GetCache().Add( dataSet, "FillByPermissionTypeId", Caching.FillMethod.EntityCollection, new string[] { "PermissionTypeId" }, new object[] { permissionTypeId }, Configuration.Cache.PrettyOften );
                }
                finally
                {
                    this.Cleanup();
                }
            }
			return 0;
		}

		/// <summary>
		/// Paged form of FillByPermissionTypeId, cached per page.
		/// </summary>
		public virtual int FillPageByPermissionTypeId(Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionDataSet dataSet, System.Int32 permissionTypeId, int startRow, int maxRows)
		{
            if (!EnterpriseLibrary.Instance.GetCache().Retrieve( dataSet, "FillPageByPermissionTypeId", Caching.FillMethod.EntityCollectionPage, new string[] { "PermissionTypeId" }, new object[] { permissionTypeId }, startRow, maxRows ))
            {
                InitializeMembers();
                connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

                PermissionSet = dataSet;
                this.rowPermission = PermissionSet.Permission.NewPermissionRow();
                this.rowPermission.PermissionTypeId = permissionTypeId;

                try
                {
                    LoadByPermissionTypeId(startRow, maxRows);
                    dataSet.AcceptChanges();
                    EnterpriseLibrary.Instance.GetCache().Add( dataSet, "FillPageByPermissionTypeId", Caching.FillMethod.EntityCollectionPage, new string[] { "PermissionTypeId" }, new object[] { permissionTypeId }, startRow, maxRows, Configuration.Cache.PrettyOften );
                }
                finally
                {
                    this.Cleanup();
                }
            }
			return 0;
		}

		/// <summary>
		/// Counts permissions of one type straight from the database; nothing is cached.
		/// </summary>
		public virtual int GetRecordCountByPermissionTypeId(System.Int32 permissionTypeId)
		{
			try
			{
				InitializeMembers();
				return GetInternalRecordCountByPermissionTypeId(permissionTypeId);
			}
			finally
			{
				this.Cleanup();
			}
			
		}

		/// <summary>
		/// Same pattern as the other count queries, with an Int32 PermissionTypeId parameter.
		/// </summary>
		private int GetInternalRecordCountByPermissionTypeId(System.Int32 permissionTypeId)
		{
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmPermissionSelect3 = (Vallevan.Data.ReadWriteCommand)connDefault.GetCommand("SELECT COUNT(*) FROM Permission WHERE PermissionTypeId = :PermissionTypeId ", false);
			if (cmPermissionSelect3.IDbCommand.Parameters.Count == 0)
			{
				cmPermissionSelect3.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("PermissionTypeId", DbType.Int32));
			}
			cmPermissionSelect3.SetParameter(0, permissionTypeId);
			PermissionSelect3 = cmPermissionSelect3.FetchData();
			recordCount =  PermissionSelect3.IsDBNull(0)?0:PermissionSelect3.GetInt32(0);
			PermissionSelect3.Close();
			return recordCount;
		}

		/// <summary>
		/// A typed PermissionDataSet goes to the typed overload; any other DataSet gets a fresh
		/// typed set filled and merged into it, so the caller's set gains a Permission table and
		/// rows.
		/// </summary>
		public virtual int Fill(DataSet dataSet)
		{
			PermissionSet = dataSet as Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionDataSet;
			if (PermissionSet != null)
			{
				return this.Fill(PermissionSet);
			}
			else
			{
				PermissionSet = new Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionDataSet();
				Fill(PermissionSet);
				// Merge copies the filled rows into the caller's set; the returned 0 is not a row
				// count.
				dataSet.Merge(PermissionSet);
				return 0;
			}

		}

		/// <summary>
		/// Pages over all permissions in PermissionId order without a filter; startRow 0 and
		/// maxRows 25 return the first 25 rows.
		/// </summary>
		public virtual int FillPage(Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionDataSet dataSet, int startRow, int maxRows)
		{
            if (!EnterpriseLibrary.Instance.GetCache().Retrieve( dataSet, "FillPage", Caching.FillMethod.Page, new string[0], new object[0], startRow, maxRows ))
            {
                InitializeMembers();
                connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

                PermissionSet = dataSet;
                try
                {
                    LoadChildPermission(startRow, maxRows);
                    dataSet.AcceptChanges();
                    EnterpriseLibrary.Instance.GetCache().Add( dataSet, "FillPage", Caching.FillMethod.Page, new string[0], new object[0], startRow, maxRows, Configuration.Cache.PrettyOften );
                }
                finally
                {
                    this.Cleanup();
                }
            }
            return 0;
		}





		/// <summary>
		/// Counts the whole Permission table; InitializeMembers and Cleanup bracket the query.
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
		/// No parameters are needed, so the command is used as returned.
		/// </summary>
		private int GetInternalRecordCount()
		{
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmPermissionSelect4 = (Vallevan.Data.ReadWriteCommand)connDefault.GetCommand("SELECT COUNT(*) FROM Permission ", false);
			PermissionSelect4 = cmPermissionSelect4.FetchData();
			recordCount =  PermissionSelect4.IsDBNull(0)?0:PermissionSelect4.GetInt32(0);
			PermissionSelect4.Close();
			return recordCount;
		}
		#endregion





		/// <summary>
		/// Creates the single PermissionId parameter on the first call and returns the same array
		/// afterwards, so a Value set on it steers later parameterless Fill calls.
		/// DbProviderFactories.GetFactory throws when the System.Data.OracleClient provider is not
		/// registered.
		/// </summary>
		public virtual IDataParameter[] GetFillParameters()
		{
			if (fillDataParameters == null)
			{
				DbProviderFactory f = DbProviderFactories.GetFactory("System.Data.OracleClient");
				DbParameter param0 = f.CreateParameter();
				param0.ParameterName = "PermissionId";
				param0.DbType = DbType.Int32;
				this.fillDataParameters = new DbParameter[] { param0 };
			}

			return fillDataParameters;
		}





		/// <summary>
		/// Saves every changed Permission row in one database transaction, in table order. Any
		/// exception rolls back every statement already run in this call and is rethrown, and
		/// AcceptChanges is then skipped. A set that is not a PermissionDataSet throws
		/// ArgumentException with the "nulldset" message.
		/// </summary>
		public virtual int Update(DataSet dataSet)
		{
			InitializeMembers();
			PermissionSet = dataSet as Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionDataSet;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			if (PermissionSet != null)
			{
                try
                {
                    connDefault.BeginTransaction();
                    foreach( Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionDataSet.PermissionRow row in PermissionSet.Permission )
                    {
                        // Points the shared row buffer at this row; every helper below reads and
                        // writes it.
                        rowPermission = row;
                        if (Helpers.IsRowChanged(rowPermission))
                        {
                            // Captures the mode and the loaded values before the branch, and for a
                            // deleted row swaps the buffer as well.
                            ReadRowPermission();
                            if (rowPermission.RowState == DataRowState.Added)
                            {
                                InsertPermission();
                            }
                            else
                            {
                                // Rows that are neither Added nor Deleted are saved as updates.
                                if (this._Gxremove)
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

                    // The cache update and AcceptChanges run only after Commit, so a failed Commit
                    // leaves the pending changes in the data set.
                    connDefault.Commit();
                    EnterpriseLibrary.Instance.GetCache().Update( PermissionSet, Configuration.Cache.PrettyOften );
                    dataSet.AcceptChanges();
                }
                catch(System.Exception )
                {
                   // Undoes every statement run in this call, including rows saved before the
                   // failing one.
                   connDefault.Rollback();
                   throw;
                }
                finally
                {
                    this.Cleanup();
                }
			}
			else
			{
				throw new ArgumentException(this.resourceManager.GetString("nulldset"));
			}
			return 0;
		}




		/// <summary>
		/// Finishes a scanned row: derives its display fields, then adds the buffer to the table.
		/// </summary>
		private void LoadRowPermission()
		{
			this.OnLoadActionsPermission();
			AddRowPermission();
		}

		/// <summary>
		/// Records the mode and the values the row had when loaded, which
		/// CheckOptimisticConcurrencyPermission compares with the database. Added rows have no
		/// Original version, so their current values are used instead.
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
            // Reading a deleted DataRow's current values throws, so Delete works on the row
            // returned by DataSetUtil.CloneOriginalDataRow instead.
            this._Gxremove = (rowPermission.RowState == DataRowState.Deleted);
            if (this._Gxremove)
            {
                rowPermission = (Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionDataSet.PermissionRow) DataSetUtil.CloneOriginalDataRow(rowPermission);
            }
		}

		/// <summary>
		/// Looks up the PermissionType row and copies its scope into the row and its description
		/// into m_PermissionTypeDescription; unlike CheckExtendedTablePermission, a missing type is
		/// not an error and leaves both as they were.
		/// </summary>
		private void LoadPermission()
		{
			// An empty or null ApplicationId is filled from Util.AddApplication only in Insert
			// mode.
			if (rowPermission.IsApplicationIdNull() || rowPermission.ApplicationId.Length == 0)
			{
				if (Gx_mode == StatementType.Insert)
				{
					rowPermission.ApplicationId = Util.AddApplication();
				}
			}
			IDataReader PermissionSelect;
			Vallevan.Data.ReadWriteCommand cmPermission;
			cmPermission = (Vallevan.Data.ReadWriteCommand)connDefault.GetCommand("SELECT PermissionScope, PermissionTypeDescription FROM PermissionType WHERE PermissionTypeId = :PermissionTypeId ", false);
			if (cmPermission.IDbCommand.Parameters.Count == 0)
			{
				cmPermission.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("PermissionTypeId", DbType.Int32));
			}
			cmPermission.SetParameter(0, rowPermission["PermissionTypeId"]);

			PermissionSelect = cmPermission.FetchData();
			if (cmPermission.HasMoreRows)
			{
				// PermissionScope lives on PermissionType and is copied into the Permission row as
				// a derived column.
				rowPermission["PermissionScope"] = dsDefault.Db.GetInt32(PermissionSelect,0);
				m_PermissionTypeDescription = this.dsDefault.Db.GetString(PermissionSelect,1,ref m__PermissionTypeDescriptionIsNull);
			}
			PermissionSelect.Close();
			// The combined text is built only when both parts are non-null: the scope's text,
			// trimmed, then " / ", then the type description.
			if (!(rowPermission.IsPermissionScopeNull()) && !(m__PermissionTypeDescriptionIsNull))
			{
				rowPermission.PermissionTypeFullDescription = rowPermission.PermissionScope.ToString().Trim() + " / " + m_PermissionTypeDescription;
			}
		}

		/// <summary>
		/// Variant of LoadPermission without the lookup, for rows already scanned with the join,
		/// whose scope and type description are already in the buffer and
		/// m_PermissionTypeDescription.
		/// </summary>
		private void OnLoadActionsPermission()
		{
			if (rowPermission.IsApplicationIdNull() || rowPermission.ApplicationId.Length == 0)
			{
				if (Gx_mode == StatementType.Insert)
				{
					rowPermission.ApplicationId = Util.AddApplication();
				}
			}

			if (!(rowPermission.IsPermissionScopeNull()) && !(m__PermissionTypeDescriptionIsNull))
			{
				rowPermission.PermissionTypeFullDescription = rowPermission.PermissionScope.ToString().Trim() + " / " + m_PermissionTypeDescription;
			}
		}

		/// <summary>
		/// Validation run before insert and update: fills a missing ApplicationId on insert,
		/// requires the referenced PermissionType to exist, copies its scope, checks that the scope
		/// is a PermissionScopeEnum member and rebuilds the combined description.
		/// </summary>
		private void CheckExtendedTablePermission()
		{
			if (rowPermission.IsApplicationIdNull() || rowPermission.ApplicationId.Length == 0)
			{
				if (Gx_mode == StatementType.Insert)
				{
					rowPermission.ApplicationId = Util.AddApplication();
				}
			}
			IDataReader PermissionSelect;
			Vallevan.Data.ReadWriteCommand cmPermission;
			cmPermission = (Vallevan.Data.ReadWriteCommand)connDefault.GetCommand("SELECT PermissionScope, PermissionTypeDescription FROM PermissionType WHERE PermissionTypeId = :PermissionTypeId ", false);
			if (cmPermission.IDbCommand.Parameters.Count == 0)
			{
				cmPermission.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("PermissionTypeId", DbType.Int32));
			}
			cmPermission.SetParameter(0, rowPermission["PermissionTypeId"]);

			PermissionSelect = cmPermission.FetchData();
			// No PermissionType row for the id throws PermissionTypeForeignKeyNotFoundException;
			// the reader is closed first so it is not left open.
			if (!cmPermission.HasMoreRows)
			{
				PermissionSelect.Close();
				throw new PermissionTypeForeignKeyNotFoundException(string.Format(CultureInfo.InvariantCulture, this.resourceManager.GetString("inex"), this.resourceManagerTables.GetString("PermissionType")));
			}
			rowPermission["PermissionScope"] = dsDefault.Db.GetInt32(PermissionSelect,0);
			m_PermissionTypeDescription = this.dsDefault.Db.GetString(PermissionSelect,1,ref m__PermissionTypeDescriptionIsNull);
			PermissionSelect.Close();
			if (!(rowPermission.IsPermissionScopeNull()))
			{
				// Enum.IsDefined accepts only values declared in PermissionScopeEnum; any other
				// stored scope value stops the save.
				if (!Enum.IsDefined(typeof(Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionScopeEnum), (int)rowPermission["PermissionScope"]))
				{
					throw new PermissionScopeInvalidValue("Invalid Component Type Value");
				}
			}
			if (!(rowPermission.IsPermissionScopeNull()) && !(m__PermissionTypeDescriptionIsNull))
			{
				rowPermission.PermissionTypeFullDescription = rowPermission.PermissionScope.ToString().Trim() + " / " + m_PermissionTypeDescription;
			}
		}


		/// <summary>
		/// Called after a statement reported a foreign-key error. It throws on every path:
		/// ApplicationForeignKeyNotFoundException when no Application row has this ApplicationId,
		/// and the general ForeignKeyNotFoundException otherwise.
		/// </summary>
		private void CheckIntegrityErrorsPermission()
		{
			IDataReader PermissionSelect;
			Vallevan.Data.ReadWriteCommand cmPermission;
			cmPermission = (Vallevan.Data.ReadWriteCommand)connDefault.GetCommand("SELECT ApplicationId FROM Application WHERE ApplicationId = :ApplicationId ", false);
			if (cmPermission.IDbCommand.Parameters.Count == 0)
			{
				cmPermission.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("ApplicationId", DbType.AnsiString, 50));
			}
			cmPermission.SetParameter(0, rowPermission["ApplicationId"]);

			PermissionSelect = cmPermission.FetchData();
			if (!cmPermission.HasMoreRows)
			{
				PermissionSelect.Close();
				throw new ApplicationForeignKeyNotFoundException(string.Format(CultureInfo.InvariantCulture, this.resourceManager.GetString("inex"), this.resourceManagerTables.GetString("Application")));
			}
			PermissionSelect.Close();
			throw new ForeignKeyNotFoundException(this.resourceManager.GetString("refinterror"));
		}

		/// <summary>
		/// Throws IPermissionApplicationIndexAlreadyExistsException when a row with a different
		/// PermissionId already has this ApplicationId and PermissionName; excluding the row's own
		/// id lets an update keep its name.
		/// </summary>
		private void CheckUniqueIndexPermission()
		{
			IDataReader PermissionSelect;
			Vallevan.Data.ReadWriteCommand cmPermission;
			cmPermission = (Vallevan.Data.ReadWriteCommand)connDefault.GetCommand("SELECT ApplicationId FROM Permission WHERE ( ApplicationId = :ApplicationId and PermissionName = :PermissionName) and Not ( PermissionId = :PermissionId) ", false);
			if (cmPermission.IDbCommand.Parameters.Count == 0)
			{
				cmPermission.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("ApplicationId", DbType.AnsiString, 50));
				cmPermission.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("PermissionName", DbType.AnsiString, 255));
				cmPermission.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("PermissionId", DbType.Int32));
			}
			cmPermission.SetParameter(0, rowPermission["ApplicationId"]);
			cmPermission.SetParameter(1, rowPermission["PermissionName"]);
			cmPermission.SetParameter(2, rowPermission["PermissionId"]);

			PermissionSelect = cmPermission.FetchData();
			if (cmPermission.HasMoreRows)
			{
				PermissionSelect.Close();
				throw new IPermissionApplicationIndexAlreadyExistsException(string.Format(resourceManager.GetString("1004"), "Permission", "Application Id, Permission"));
			}
			PermissionSelect.Close();
		}

		/// <summary>
		/// Reads one Permission row by key into the buffer and sets RcdFound2 to 1 or 0. On a hit
		/// it runs LoadPermission in Select mode and then restores the caller's mode, so the
		/// insert-only ApplicationId default is not applied.
		/// </summary>
		private void GetByPrimaryKey()
		{
			IDataReader PermissionSelect;
			Vallevan.Data.ReadWriteCommand cmPermission;
			cmPermission = (Vallevan.Data.ReadWriteCommand)connDefault.GetCommand("SELECT PermissionId, PermissionName, PermissionDescription, VallevanObjectName, ApplicationId, PermissionTypeId FROM Permission WHERE PermissionId = :PermissionId ", false);
			if (cmPermission.IDbCommand.Parameters.Count == 0)
			{
				cmPermission.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("PermissionId", DbType.Int32));
			}
			cmPermission.SetParameter(0, rowPermission["PermissionId"]);

			PermissionSelect = cmPermission.FetchData();
			if (cmPermission.HasMoreRows)
			{
				this.RcdFound2 = 1;
				rowPermission["PermissionId"] = dsDefault.Db.GetInt32(PermissionSelect,0);
				rowPermission["PermissionName"] = dsDefault.Db.GetString(PermissionSelect,1);
				rowPermission["PermissionDescription"] = dsDefault.Db.GetString(PermissionSelect,2);
				rowPermission["VallevanObjectName"] = dsDefault.Db.GetString(PermissionSelect,3);
				rowPermission["ApplicationId"] = dsDefault.Db.GetString(PermissionSelect,4);
				rowPermission["PermissionTypeId"] = dsDefault.Db.GetInt32(PermissionSelect,5);
				sMode2 = Gx_mode;
				Gx_mode = StatementType.Select;
				LoadPermission();
				Gx_mode = sMode2;
			}
			else
			{
				this.RcdFound2 = 0;
			}
			PermissionSelect.Close();
		}

		/// <summary>
		/// Skipped for inserts. Locks the stored row with FOR UPDATE NOWAIT, then compares it with
		/// the values captured by ReadRowPermission; the lock is held until the transaction ends.
		/// </summary>
		private void CheckOptimisticConcurrencyPermission()
		{
			if (Gx_mode != StatementType.Insert)
			{
				IDataReader PermissionSelect;
				Vallevan.Data.ReadWriteCommand cmPermission;
				cmPermission = (Vallevan.Data.ReadWriteCommand)connDefault.GetCommand("SELECT PermissionId, PermissionName, PermissionDescription, VallevanObjectName, ApplicationId, PermissionTypeId FROM Permission WHERE PermissionId = :PermissionId " + " FOR UPDATE OF PermissionName, PermissionDescription, VallevanObjectName, ApplicationId, PermissionTypeId NOWAIT", false);
				if (cmPermission.IDbCommand.Parameters.Count == 0)
				{
					cmPermission.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("PermissionId", DbType.Int32));
				}
				cmPermission.SetParameter(0, rowPermission["PermissionId"]);

				PermissionSelect = cmPermission.FetchData();
				// NOWAIT makes a read of a row locked by another session fail at once instead of
				// waiting; Locked reports that case, which becomes PermissionDataLockedException.
				if (cmPermission.Locked)
				{
					PermissionSelect.Close();
					throw new PermissionDataLockedException(string.Format(CultureInfo.InvariantCulture, this.resourceManager.GetString("lock"), this.resourceManagerTables.GetString("Permission")));
				}
				// A missing row or any differing column means the row changed since it was loaded,
				// for example PermissionName loaded as "Read" but now "Write" in the database. The
				// OR stops at the first true test, so no column is read when there is no row.
				if (!(cmPermission.HasMoreRows) || !StringUtil.ObjectStringEquals(m__PermissionNameOriginal, dsDefault.Db.GetString(PermissionSelect,1)) || !StringUtil.ObjectStringEquals(m__PermissionDescriptionOriginal, dsDefault.Db.GetString(PermissionSelect,2)) || !StringUtil.ObjectStringEquals(m__VallevanObjectNameOriginal, dsDefault.Db.GetString(PermissionSelect,3)) || !StringUtil.ObjectStringEquals(m__ApplicationIdOriginal, dsDefault.Db.GetString(PermissionSelect,4)) || !m__PermissionTypeIdOriginal.Equals(dsDefault.Db.GetInt32(PermissionSelect,5)))
				{
					PermissionSelect.Close();
					throw new PermissionDataChangedException(string.Format(CultureInfo.InvariantCulture, this.resourceManager.GetString("waschg"), this.resourceManagerTables.GetString("Permission")));
				}
				PermissionSelect.Close();
			}
		}




		/// <summary>
		/// Inserts the buffer's row: validation, PermissionUpdating, the INSERT, reading back the
		/// generated key, a uniqueness check, then PermissionUpdated.
		/// </summary>
		private void InsertPermission()
		{
			CheckOptimisticConcurrencyPermission();
			this.CheckExtendedTablePermission();
			AfterConfirmPermission();
			Vallevan.Data.ReadWriteCommand cmPermission;
			cmPermission = (Vallevan.Data.ReadWriteCommand)connDefault.GetCommand("INSERT INTO Permission (PermissionName, PermissionDescription, VallevanObjectName, ApplicationId, PermissionTypeId) VALUES (:PermissionName, :PermissionDescription, :VallevanObjectName, :ApplicationId, :PermissionTypeId)", false);
			if (cmPermission.IDbCommand.Parameters.Count == 0)
			{
				cmPermission.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("PermissionName", DbType.AnsiString, 255));
				cmPermission.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("PermissionDescription", DbType.AnsiString, 128));
				cmPermission.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("VallevanObjectName", DbType.AnsiString, 255));
				cmPermission.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("ApplicationId", DbType.AnsiString, 50));
				cmPermission.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("PermissionTypeId", DbType.Int32));
			}
			// With these bits set, the statement's foreign-key and duplicate-key errors are
			// checked afterwards through ForeignKeyError and DupKey.
			cmPermission.ErrorMask = cmPermission.ErrorMask | Vallevan.Data.ErrorMask.ErrInvalidForeignKey;
            cmPermission.ErrorMask = cmPermission.ErrorMask | Vallevan.Data.ErrorMask.ErrDupKey;
			cmPermission.SetParameter(0, rowPermission["PermissionName"]);
			cmPermission.SetParameter(1, rowPermission["PermissionDescription"]);
			cmPermission.SetParameter(2, rowPermission["VallevanObjectName"]);
			cmPermission.SetParameter(3, rowPermission["ApplicationId"]);
			cmPermission.SetParameter(4, rowPermission["PermissionTypeId"]);
			cmPermission.ExecuteStmt();
            // The generated key is read only when the insert reported neither error.
            if (!cmPermission.ForeignKeyError && !cmPermission.DupKey)
            {
                Vallevan.Data.ReadWriteCommand cmLastKey;
                // CURRVAL returns the value the PermissionId sequence last produced in this
                // session; Oracle NUMBER reads as decimal, hence GetDecimal and the cast to int.
                cmLastKey = (Vallevan.Data.ReadWriteCommand) connDefault.GetCommand("SELECT PermissionId.CURRVAL FROM DUAL ", true);
                IDataReader PermissionSelect = cmLastKey.FetchData();
                rowPermission.PermissionId = (int) PermissionSelect.GetDecimal(0);
                PermissionSelect.Close();
            }

		    // Runs after every insert, not only on DupKey; with the new PermissionId set, any
		    // other row with the same ApplicationId and name throws.
		    CheckUniqueIndexPermission();
            if (cmPermission.ForeignKeyError)
            {
               CheckIntegrityErrorsPermission();
            }
			// Handlers see the row with its new PermissionId.
			OnPermissionUpdated(new PermissionEventArgs(rowPermission, StatementType.Insert));
			EndLevelPermission();
		}

		/// <summary>
		/// Same flow as InsertPermission with an UPDATE keyed on PermissionId; no key is read back,
		/// and the uniqueness check runs only when the database reported a duplicate key.
		/// </summary>
		private void UpdatePermission()
		{
			CheckOptimisticConcurrencyPermission();
			this.CheckExtendedTablePermission();
			AfterConfirmPermission();
			Vallevan.Data.ReadWriteCommand cmPermission;
			cmPermission = (Vallevan.Data.ReadWriteCommand)connDefault.GetCommand("UPDATE Permission SET PermissionName=:PermissionName, PermissionDescription=:PermissionDescription, VallevanObjectName=:VallevanObjectName, ApplicationId=:ApplicationId, PermissionTypeId=:PermissionTypeId " + " WHERE PermissionId = :PermissionId", false);
			if (cmPermission.IDbCommand.Parameters.Count == 0)
			{
				cmPermission.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("PermissionName", DbType.AnsiString, 255));
				cmPermission.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("PermissionDescription", DbType.AnsiString, 128));
				cmPermission.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("VallevanObjectName", DbType.AnsiString, 255));
				cmPermission.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("ApplicationId", DbType.AnsiString, 50));
				cmPermission.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("PermissionTypeId", DbType.Int32));
				cmPermission.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("PermissionId", DbType.Int32));
			}
			cmPermission.ErrorMask = cmPermission.ErrorMask | Vallevan.Data.ErrorMask.ErrInvalidForeignKey;
            cmPermission.ErrorMask = cmPermission.ErrorMask | Vallevan.Data.ErrorMask.ErrDupKey;
			cmPermission.SetParameter(0, rowPermission["PermissionName"]);
			cmPermission.SetParameter(1, rowPermission["PermissionDescription"]);
			cmPermission.SetParameter(2, rowPermission["VallevanObjectName"]);
			cmPermission.SetParameter(3, rowPermission["ApplicationId"]);
			cmPermission.SetParameter(4, rowPermission["PermissionTypeId"]);
			cmPermission.SetParameter(5, rowPermission["PermissionId"]);
            cmPermission.ExecuteStmt();
			if (cmPermission.ForeignKeyError)
            {
                   CheckIntegrityErrorsPermission();
            }
            if (cmPermission.DupKey)
            {
                   CheckUniqueIndexPermission();
            }
			OnPermissionUpdated(new PermissionEventArgs(rowPermission, StatementType.Update));
			EndLevelPermission();
		}



		/// <summary>
		/// Deletes the buffer's row after the concurrency check; a foreign-key error from the
		/// DELETE becomes RolePermissionInvalidDeleteException when RolePermission still refers to
		/// the row.
		/// </summary>
		private void Delete()
		{
			Gx_mode = StatementType.Delete;
			CheckOptimisticConcurrencyPermission();
			OnDeleteControlsPermission();
			AfterConfirmPermission();
			Vallevan.Data.ReadWriteCommand cmPermission;
			cmPermission = (Vallevan.Data.ReadWriteCommand)connDefault.GetCommand("DELETE FROM Permission " + " WHERE PermissionId = :PermissionId", false);
			if (cmPermission.IDbCommand.Parameters.Count == 0)
			{
			cmPermission.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("PermissionId", DbType.Int32));
			}
			cmPermission.ErrorMask = cmPermission.ErrorMask | Vallevan.Data.ErrorMask.ErrInvalidForeignKey;
			cmPermission.SetParameter(0, rowPermission["PermissionId"]);
			cmPermission.ExecuteStmt();
			if (cmPermission.ForeignKeyError)
            {
                   CheckDeleteErrorsPermission();
            }
			OnPermissionUpdated(new PermissionEventArgs(rowPermission, StatementType.Delete));
			// Marks the buffer row deleted only after PermissionUpdated handlers have seen it.
			rowPermission.Delete();
			sMode2 = Gx_mode;
			Gx_mode = StatementType.Delete;
			EndLevelPermission();
			Gx_mode = sMode2;
		}



		/// <summary>
		/// Fills scope and combined description for the row being deleted so PermissionUpdating
		/// handlers see them; a missing type is ignored.
		/// </summary>
		private void OnDeleteControlsPermission()
		{
			IDataReader PermissionSelect;
			Vallevan.Data.ReadWriteCommand cmPermission;
			cmPermission = (Vallevan.Data.ReadWriteCommand)connDefault.GetCommand("SELECT PermissionScope, PermissionTypeDescription FROM PermissionType WHERE PermissionTypeId = :PermissionTypeId ", false);
			if (cmPermission.IDbCommand.Parameters.Count == 0)
			{
				cmPermission.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("PermissionTypeId", DbType.Int32));
			}
			cmPermission.SetParameter(0, rowPermission["PermissionTypeId"]);

			PermissionSelect = cmPermission.FetchData();
			if (cmPermission.HasMoreRows)
			{
				rowPermission["PermissionScope"] = dsDefault.Db.GetInt32(PermissionSelect,0);
				m_PermissionTypeDescription = this.dsDefault.Db.GetString(PermissionSelect,1,ref m__PermissionTypeDescriptionIsNull);
			}
			PermissionSelect.Close();
			if (!(rowPermission.IsPermissionScopeNull()) && !(m__PermissionTypeDescriptionIsNull))
			{
				rowPermission.PermissionTypeFullDescription = rowPermission.PermissionScope.ToString().Trim() + " / " + m_PermissionTypeDescription;
			}
		}

		/// <summary>
		/// rownum &lt;= 1 stops at the first referencing RolePermission row; one is enough to
		/// refuse the delete.
		/// </summary>
		private void CheckDeleteErrorsPermission()
		{
			IDataReader PermissionSelect;
			Vallevan.Data.ReadWriteCommand cmPermission;
			cmPermission = (Vallevan.Data.ReadWriteCommand)connDefault.GetCommand("SELECT * FROM (SELECT RoleId, PermissionId FROM RolePermission WHERE PermissionId = :PermissionId) WHERE rownum <= 1 ", false);
			if (cmPermission.IDbCommand.Parameters.Count == 0)
			{
				cmPermission.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("PermissionId", DbType.Int32));
			}
			cmPermission.SetParameter(0, rowPermission["PermissionId"]);

			PermissionSelect = cmPermission.FetchData();
			if (cmPermission.HasMoreRows)
			{
				PermissionSelect.Close();
				throw new RolePermissionInvalidDeleteException(string.Format(this.resourceManager.GetString("del"), "RolePermission"));
			}
			PermissionSelect.Close();
		}

		/// <summary>
		/// Clears IsModified at the end of each save step.
		/// </summary>
		private void EndLevelPermission()
		{
			IsModified = 0;
		}

		/// <summary>
		/// Builds the query for one PermissionId: a maxRows of 0 or more wraps the ordered query in
		/// rownum limits, and -1 means no limit.
		/// </summary>
		private void ScanByPermissionId(int startRow, int maxRows)
		{
			m_WhereString="";
			m_WhereString += " WHERE TM1.PermissionId = :PermissionId";
			if (maxRows >= 0)
			{
				if (startRow == 0)
				{
					// rownum is assigned before ORDER BY, so the ordering is done in the inner
					// query; for the first page one limit of startRow + maxRows rows is enough.
					scmdbuf = "SELECT * FROM ( SELECT " + this.m_SelectString2 + " FROM (Permission TM1 INNER JOIN PermissionType T2 ON T2.PermissionTypeId = TM1.PermissionTypeId)" + m_WhereString + " ORDER BY TM1.PermissionId) WHERE rownum <= " + (startRow + maxRows).ToString() + "";
				}
				else
				{
					// A predicate rownum > n never matches, so the inner query exposes rownum as
					// rnum and the outer filter drops the first startRow rows; startRow 20 and
					// maxRows 10 keep rnum 21 to 30.
					scmdbuf = "SELECT * FROM ( SELECT a.*, rownum rnum FROM ( SELECT " + this.m_SelectString2 + " FROM (Permission TM1 INNER JOIN PermissionType T2 ON T2.PermissionTypeId = TM1.PermissionTypeId)" + m_WhereString + " ORDER BY TM1.PermissionId) a WHERE rownum <= " + (startRow + maxRows).ToString() + " ) WHERE rnum > " + startRow + "";
				}
			}
			else
			{
				scmdbuf = "SELECT " + this.m_SelectString2 + " FROM (Permission TM1 INNER JOIN PermissionType T2 ON T2.PermissionTypeId = TM1.PermissionTypeId)" + m_WhereString + " ORDER BY TM1.PermissionId ";
			}
			cmPermissionSelect8 = (Vallevan.Data.ReadWriteCommand)connDefault.GetCommand(scmdbuf, false);
			if (cmPermissionSelect8.IDbCommand.Parameters.Count == 0)
			{
				cmPermissionSelect8.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("PermissionId", DbType.Int32));
			}
			cmPermissionSelect8.SetParameter(0, rowPermission["PermissionId"]);

			PermissionSelect8 = cmPermissionSelect8.FetchData();
			// ScanLoadPermission sets it back to 1 when the command's HasMoreRows reports a row.
			RcdFound2 = 0;
			ScanLoadPermission();
			LoadDataPermission(maxRows);
		}

		/// <summary>
		/// Same shape as ScanByPermissionId, filtered by PermissionTypeId.
		/// </summary>
		private void ScanByPermissionTypeId(int startRow, int maxRows)
		{
			m_WhereString="";
			m_WhereString += " WHERE TM1.PermissionTypeId = :PermissionTypeId";
			if (maxRows >= 0)
			{
				if (startRow == 0)
				{
					scmdbuf = "SELECT * FROM ( SELECT " + this.m_SelectString2 + " FROM (Permission TM1 INNER JOIN PermissionType T2 ON T2.PermissionTypeId = TM1.PermissionTypeId)" + m_WhereString + " ORDER BY TM1.PermissionId) WHERE rownum <= " + (startRow + maxRows).ToString() + "";
				}
				else
				{
					scmdbuf = "SELECT * FROM ( SELECT a.*, rownum rnum FROM ( SELECT " + this.m_SelectString2 + " FROM (Permission TM1 INNER JOIN PermissionType T2 ON T2.PermissionTypeId = TM1.PermissionTypeId)" + m_WhereString + " ORDER BY TM1.PermissionId) a WHERE rownum <= " + (startRow + maxRows).ToString() + " ) WHERE rnum > " + startRow + "";
				}
			}
			else
			{
				scmdbuf = "SELECT " + this.m_SelectString2 + " FROM (Permission TM1 INNER JOIN PermissionType T2 ON T2.PermissionTypeId = TM1.PermissionTypeId)" + m_WhereString + " ORDER BY TM1.PermissionId ";
			}
			cmPermissionSelect8 = (Vallevan.Data.ReadWriteCommand)connDefault.GetCommand(scmdbuf, false);
			if (cmPermissionSelect8.IDbCommand.Parameters.Count == 0)
			{
				cmPermissionSelect8.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("PermissionTypeId", DbType.Int32));
			}
			cmPermissionSelect8.SetParameter(0, rowPermission["PermissionTypeId"]);

			PermissionSelect8 = cmPermissionSelect8.FetchData();
			RcdFound2 = 0;
			ScanLoadPermission();
			LoadDataPermission(maxRows);
		}

		/// <summary>
		/// Same shape as ScanByPermissionId, filtered by ApplicationId.
		/// </summary>
		private void ScanByApplicationId(int startRow, int maxRows)
		{
			m_WhereString="";
			m_WhereString += " WHERE TM1.ApplicationId = :ApplicationId";
			if (maxRows >= 0)
			{
				if (startRow == 0)
				{
					scmdbuf = "SELECT * FROM ( SELECT " + this.m_SelectString2 + " FROM (Permission TM1 INNER JOIN PermissionType T2 ON T2.PermissionTypeId = TM1.PermissionTypeId)" + m_WhereString + " ORDER BY TM1.PermissionId) WHERE rownum <= " + (startRow + maxRows).ToString() + "";
				}
				else
				{
					scmdbuf = "SELECT * FROM ( SELECT a.*, rownum rnum FROM ( SELECT " + this.m_SelectString2 + " FROM (Permission TM1 INNER JOIN PermissionType T2 ON T2.PermissionTypeId = TM1.PermissionTypeId)" + m_WhereString + " ORDER BY TM1.PermissionId) a WHERE rownum <= " + (startRow + maxRows).ToString() + " ) WHERE rnum > " + startRow + "";
				}
			}
			else
			{
				scmdbuf = "SELECT " + this.m_SelectString2 + " FROM (Permission TM1 INNER JOIN PermissionType T2 ON T2.PermissionTypeId = TM1.PermissionTypeId)" + m_WhereString + " ORDER BY TM1.PermissionId ";
			}
			cmPermissionSelect8 = (Vallevan.Data.ReadWriteCommand)connDefault.GetCommand(scmdbuf, false);
			if (cmPermissionSelect8.IDbCommand.Parameters.Count == 0)
			{
				cmPermissionSelect8.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("ApplicationId", DbType.AnsiString, 50));
			}
			cmPermissionSelect8.SetParameter(0, rowPermission["ApplicationId"]);

			PermissionSelect8 = cmPermissionSelect8.FetchData();
			RcdFound2 = 0;
			ScanLoadPermission();
			LoadDataPermission(maxRows);
		}

		/// <summary>
		/// Same shape as ScanByPermissionId, filtered by name and application; the parameters are
		/// added and set in that order to match the WHERE clause.
		/// </summary>
		private void ScanByApplicationIdPermissionName(int startRow, int maxRows)
		{
			m_WhereString="";
			m_WhereString += " WHERE TM1.PermissionName = :PermissionName and TM1.ApplicationId = :ApplicationId";
			if (maxRows >= 0)
			{
				if (startRow == 0)
				{
					scmdbuf = "SELECT * FROM ( SELECT " + this.m_SelectString2 + " FROM (Permission TM1 INNER JOIN PermissionType T2 ON T2.PermissionTypeId = TM1.PermissionTypeId)" + m_WhereString + " ORDER BY TM1.PermissionId) WHERE rownum <= " + (startRow + maxRows).ToString() + "";
				}
				else
				{
					scmdbuf = "SELECT * FROM ( SELECT a.*, rownum rnum FROM ( SELECT " + this.m_SelectString2 + " FROM (Permission TM1 INNER JOIN PermissionType T2 ON T2.PermissionTypeId = TM1.PermissionTypeId)" + m_WhereString + " ORDER BY TM1.PermissionId) a WHERE rownum <= " + (startRow + maxRows).ToString() + " ) WHERE rnum > " + startRow + "";
				}
			}
			else
			{
				scmdbuf = "SELECT " + this.m_SelectString2 + " FROM (Permission TM1 INNER JOIN PermissionType T2 ON T2.PermissionTypeId = TM1.PermissionTypeId)" + m_WhereString + " ORDER BY TM1.PermissionId ";
			}
			cmPermissionSelect8 = (Vallevan.Data.ReadWriteCommand)connDefault.GetCommand(scmdbuf, false);
			if (cmPermissionSelect8.IDbCommand.Parameters.Count == 0)
			{
				cmPermissionSelect8.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("PermissionName", DbType.AnsiString, 255));
				cmPermissionSelect8.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("ApplicationId", DbType.AnsiString, 50));
			}
			cmPermissionSelect8.SetParameter(0, rowPermission["PermissionName"]);
			cmPermissionSelect8.SetParameter(1, rowPermission["ApplicationId"]);

			PermissionSelect8 = cmPermissionSelect8.FetchData();
			RcdFound2 = 0;
			ScanLoadPermission();
			LoadDataPermission(maxRows);
		}

		/// <summary>
		/// Unfiltered scan over the whole table, reached from Fill and FillPage through
		/// LoadChildPermission; the empty m_WhereString leaves the queries without a WHERE clause.
		/// </summary>
		private void ScanStartPermission(int startRow, int maxRows)
		{
			m_WhereString="";
			if (maxRows >= 0)
			{
				if (startRow == 0)
				{
					scmdbuf = "SELECT * FROM ( SELECT " + this.m_SelectString2 + " FROM (Permission TM1 INNER JOIN PermissionType T2 ON T2.PermissionTypeId = TM1.PermissionTypeId)" + m_WhereString + " ORDER BY TM1.PermissionId) WHERE rownum <= " + (startRow + maxRows).ToString() + "";
				}
				else
				{
					scmdbuf = "SELECT * FROM ( SELECT a.*, rownum rnum FROM ( SELECT " + this.m_SelectString2 + " FROM (Permission TM1 INNER JOIN PermissionType T2 ON T2.PermissionTypeId = TM1.PermissionTypeId)" + m_WhereString + " ORDER BY TM1.PermissionId) a WHERE rownum <= " + (startRow + maxRows).ToString() + " ) WHERE rnum > " + startRow + "";
				}
			}
			else
			{
				scmdbuf = "SELECT " + this.m_SelectString2 + " FROM (Permission TM1 INNER JOIN PermissionType T2 ON T2.PermissionTypeId = TM1.PermissionTypeId)" + m_WhereString + " ORDER BY TM1.PermissionId ";
			}
			cmPermissionSelect8 = (Vallevan.Data.ReadWriteCommand)connDefault.GetCommand(scmdbuf, false);
			PermissionSelect8 = cmPermissionSelect8.FetchData() ;
			RcdFound2 = 0;
			ScanLoadPermission();
			LoadDataPermission(maxRows);
		}

		/// <summary>
		/// Advances the reader, records in HasMoreRows whether a row remains, then loads it.
		/// </summary>
		private void ScanNextPermission()
		{
			cmPermissionSelect8.HasMoreRows = PermissionSelect8.Read() ;
			RcdFound2 = 0;
			ScanLoadPermission();
		}

		/// <summary>
		/// Copies the reader's current row into the buffer by column position, matching
		/// m_SelectString2, and switches to Select mode so the load actions apply no insert
		/// defaults.
		/// </summary>
		private void ScanLoadPermission()
		{
			Gx_mode = StatementType.Select;
			if (cmPermissionSelect8.HasMoreRows)
			{
				RcdFound2 = 1;
				rowPermission["PermissionId"] = dsDefault.Db.GetInt32(PermissionSelect8,0);
				rowPermission["PermissionName"] = dsDefault.Db.GetString(PermissionSelect8,1);
				rowPermission["PermissionDescription"] = dsDefault.Db.GetString(PermissionSelect8,2);
				rowPermission["PermissionScope"] = dsDefault.Db.GetInt32(PermissionSelect8,3);
				rowPermission["VallevanObjectName"] = dsDefault.Db.GetString(PermissionSelect8,4);
				m_PermissionTypeDescription = this.dsDefault.Db.GetString(PermissionSelect8,5,ref m__PermissionTypeDescriptionIsNull);
				rowPermission["ApplicationId"] = dsDefault.Db.GetString(PermissionSelect8,6);
				rowPermission["PermissionTypeId"] = dsDefault.Db.GetInt32(PermissionSelect8,7);
				rowPermission["PermissionScope"] = dsDefault.Db.GetInt32(PermissionSelect8,3);
				m_PermissionTypeDescription = this.dsDefault.Db.GetString(PermissionSelect8,5,ref m__PermissionTypeDescriptionIsNull);
			}
		}





		/// <summary>
		/// Closes the scan reader at the end of LoadDataPermission.
		/// </summary>
		private void ScanEndPermission()
		{
			PermissionSelect8.Close();
		}




		/// <summary>
		/// Raises PermissionUpdating with the current mode, after the checks and before each
		/// INSERT, UPDATE or DELETE.
		/// </summary>
		private void AfterConfirmPermission()
		{
			OnPermissionUpdating(new PermissionEventArgs(this.rowPermission, Gx_mode));
		}



		/// <summary>
		/// Gives the buffer a fresh detached row so the next scanned values do not overwrite a row
		/// already added.
		/// </summary>
		private void CreateNewRowPermission()
		{
			this.rowPermission = this.PermissionSet.Permission.NewPermissionRow();
		}





		/// <summary>
		/// Runs the unfiltered scan between BeginLoadData and EndLoadData and then puts the data
		/// set's EnforceConstraints back to its saved value.
		/// </summary>
		private void LoadChildPermission(int startRow, int maxRows)
		{
			this.CreateNewRowPermission();
			bool enforceConstraints = this.PermissionSet.EnforceConstraints;
			this.PermissionSet.Permission.BeginLoadData();
			this.ScanStartPermission(startRow, maxRows);
			this.PermissionSet.Permission.EndLoadData();
			this.PermissionSet.EnforceConstraints = enforceConstraints;
		}

		/// <summary>
		/// Adds up to maxRows scanned rows to the table; a negative maxRows never equals count, so
		/// every row is loaded. With maxRows 10 and 15 rows available, the loop stops after the
		/// tenth add. RcdFound2 is left at 1 when at least one row was added, which
		/// FillByPermissionId checks.
		/// </summary>
		private void LoadDataPermission(int maxRows)
		{
			int count = 0;
			if (RcdFound2 != 0)
			{
				// Copies the current reader row into the buffer before the loop adds it.
				ScanLoadPermission();
				while (RcdFound2 != 0 && count != maxRows)
				{
					++count;
					this.LoadRowPermission();
					this.CreateNewRowPermission();
					ScanNextPermission();
				}
			}
			if (count > 0)
			{
				RcdFound2 = 1;
			}
			ScanEndPermission();
			// Points the buffer at the table's last row; the detached row created on the final
			// pass is not added.
			if (this.PermissionSet.Permission.Count > 0)
			{
				this.rowPermission = this.PermissionSet.Permission[this.PermissionSet.Permission.Count - 1];
			}
		}

		/// <summary>
		/// The filtered loaders share one pattern: load-data mode around the scan,
		/// EnforceConstraints restored, and the buffer left on the table's last row.
		/// </summary>
		private void LoadByPermissionId(int startRow, int maxRows)
		{
			bool enforceConstraints = this.PermissionSet.EnforceConstraints;
			this.PermissionSet.Permission.BeginLoadData();
			this.ScanByPermissionId(startRow, maxRows);
			this.PermissionSet.Permission.EndLoadData();
			this.PermissionSet.EnforceConstraints = enforceConstraints;
			if (this.PermissionSet.Permission.Count > 0)
			{
				this.rowPermission = this.PermissionSet.Permission[this.PermissionSet.Permission.Count - 1];
			}
		}

		/// <summary>
		/// Same pattern as LoadByPermissionId for the application and name filter.
		/// </summary>
		private void LoadByApplicationIdPermissionName(int startRow, int maxRows)
		{
			bool enforceConstraints = this.PermissionSet.EnforceConstraints;
			this.PermissionSet.Permission.BeginLoadData();
			this.ScanByApplicationIdPermissionName(startRow, maxRows);
			this.PermissionSet.Permission.EndLoadData();
			this.PermissionSet.EnforceConstraints = enforceConstraints;
			if (this.PermissionSet.Permission.Count > 0)
			{
				this.rowPermission = this.PermissionSet.Permission[this.PermissionSet.Permission.Count - 1];
			}
		}

		/// <summary>
		/// Same pattern as LoadByPermissionId for the ApplicationId filter.
		/// </summary>
		private void LoadByApplicationId(int startRow, int maxRows)
		{
			bool enforceConstraints = this.PermissionSet.EnforceConstraints;
			this.PermissionSet.Permission.BeginLoadData();
			this.ScanByApplicationId(startRow, maxRows);
			this.PermissionSet.Permission.EndLoadData();
			this.PermissionSet.EnforceConstraints = enforceConstraints;
			if (this.PermissionSet.Permission.Count > 0)
			{
				this.rowPermission = this.PermissionSet.Permission[this.PermissionSet.Permission.Count - 1];
			}
		}

		/// <summary>
		/// Same pattern as LoadByPermissionId for the PermissionTypeId filter.
		/// </summary>
		private void LoadByPermissionTypeId(int startRow, int maxRows)
		{
			bool enforceConstraints = this.PermissionSet.EnforceConstraints;
			this.PermissionSet.Permission.BeginLoadData();
			this.ScanByPermissionTypeId(startRow, maxRows);
			this.PermissionSet.Permission.EndLoadData();
			this.PermissionSet.EnforceConstraints = enforceConstraints;
			if (this.PermissionSet.Permission.Count > 0)
			{
				this.rowPermission = this.PermissionSet.Permission[this.PermissionSet.Permission.Count - 1];
			}
		}



		/// <summary>
		/// AddPermissionRow attaches the detached buffer to the table.
		/// </summary>
		private void AddRowPermission()
		{
			this.PermissionSet.Permission.AddPermissionRow(this.rowPermission);
		}







		/// <summary>
		/// Handlers run synchronously inside Update's transaction, so an exception from a handler
		/// rolls the whole Update back.
		/// </summary>
		private void OnPermissionUpdated(PermissionEventArgs e)
		{

			if (this.PermissionUpdated != null)
				PermissionUpdated(this, e);
		}

		/// <summary>
		/// Same as OnPermissionUpdated; an exception here stops the statement before it runs.
		/// </summary>
		private void OnPermissionUpdating(PermissionEventArgs e)
		{

			if (this.PermissionUpdating != null)
				PermissionUpdating(this, e);
		}
		/// <summary>
		/// Disposes the DataStore built by InitializeMembers; the fill, count and update paths call
		/// it from finally blocks.
		/// </summary>
		protected void Cleanup()
		{
			this.dsDefault.Dispose() ;
		}

		/// <summary>
		/// Resets per-call fields and picks up the ambient transaction.
		/// </summary>
		private void Initialize()
		{
			this.resourceManager = Vallevan.Utils.ResourceManager.Instance;
			this.resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", Assembly.GetExecutingAssembly());

			this.RcdFound2 = 0;
			this.scmdbuf = "";
			this.recordCount = 0;
			this._Gxremove = false;
			// Fresh placeholder objects replace any originals captured by an earlier Update.
			this.m__PermissionNameOriginal = new Object();
			this.m__PermissionDescriptionOriginal = new Object();
			this.m__VallevanObjectNameOriginal = new Object();
			this.m__ApplicationIdOriginal = new Object();
			this.m__PermissionTypeIdOriginal = new Object();
			this.m__PermissionTypeDescriptionIsNull = false;
			this.m_PermissionTypeDescription = "";
			this.IsModified = 0;
			this.m_WhereString = "";
			// A transaction the caller set through Transaction is kept; a null one, or the one
			// taken from the slot last time, is replaced with what the current thread's named data
			// slot holds now, which may be null.
			if (Transaction == null || Transaction == m_SlotTransaction)
			{
				Transaction  = m_SlotTransaction = (IDbTransaction) System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(Vallevan.Data.VallevanTransaction.TransactionSlotName));
			}
		}



		/// <summary>
		/// Event data for PermissionUpdating and PermissionUpdated. A handler can replace Row, but
		/// the adapter does not read the args back after raising an event.
		/// </summary>
		public class PermissionEventArgs : System.EventArgs
		{
			private StatementType m_statementType;
			private Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionDataSet.PermissionRow m_dataRow;

			public PermissionEventArgs(Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionDataSet.PermissionRow row, StatementType statementType)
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

			public Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionDataSet.PermissionRow Row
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
		/// Thrown when a lookup by PermissionId finds no row; the protected constructor lets the
		/// exception be rebuilt when it is deserialized.
		/// </summary>
		[Serializable]
		public class PermissionNotFoundException : DataNotFoundException
		{
			public PermissionNotFoundException()
			{
			}

			public PermissionNotFoundException(string message)
				: base(message)
			{
			}

			public PermissionNotFoundException(string message, Exception inner)
				: base(message, inner)
			{
			}

			protected PermissionNotFoundException(SerializationInfo info, StreamingContext context)
				: base(info, context)
			{
			}
		}
		/// <summary>
		/// Thrown when a saved row's PermissionTypeId matches no PermissionType row.
		/// </summary>
		[Serializable]
		public class PermissionTypeForeignKeyNotFoundException : Vallevan.ForeignKeyNotFoundException
		{
			public PermissionTypeForeignKeyNotFoundException()
			{
			}

			public PermissionTypeForeignKeyNotFoundException(string message)
				: base(message)
			{
			}

			public PermissionTypeForeignKeyNotFoundException(string message, Exception inner)
				: base(message, inner)
			{
			}

			protected PermissionTypeForeignKeyNotFoundException(SerializationInfo info, StreamingContext context)
				: base(info, context)
			{
			}
		}

		/// <summary>
		/// Thrown when PermissionScope is not a value declared in PermissionScopeEnum.
		/// </summary>
		[Serializable]
		public class PermissionScopeInvalidValue : UserException
		{
			public PermissionScopeInvalidValue()
			{
			}

			public PermissionScopeInvalidValue(string message)
				: base(message)
			{
			}

			public PermissionScopeInvalidValue(string message, Exception inner)
				: base(message, inner)
			{
			}

			protected PermissionScopeInvalidValue(SerializationInfo info, StreamingContext context)
				: base(info, context)
			{
			}
		}

		/// <summary>
		/// Thrown from CheckIntegrityErrorsPermission when ApplicationId matches no Application
		/// row.
		/// </summary>
		[Serializable]
		public class ApplicationForeignKeyNotFoundException : Vallevan.ForeignKeyNotFoundException
		{
			public ApplicationForeignKeyNotFoundException()
			{
			}

			public ApplicationForeignKeyNotFoundException(string message)
				: base(message)
			{
			}

			public ApplicationForeignKeyNotFoundException(string message, Exception inner)
				: base(message, inner)
			{
			}

			protected ApplicationForeignKeyNotFoundException(SerializationInfo info, StreamingContext context)
				: base(info, context)
			{
			}
		}

		/// <summary>
		/// Nested type with the same simple name as Vallevan.ForeignKeyNotFoundException; inside
		/// this class the unqualified name refers to this one.
		/// </summary>
		[Serializable]
		public class ForeignKeyNotFoundException : Vallevan.ForeignKeyNotFoundException
		{
			public ForeignKeyNotFoundException()
			{
			}

			public ForeignKeyNotFoundException(string message)
				: base(message)
			{
			}

			public ForeignKeyNotFoundException(string message, Exception inner)
				: base(message, inner)
			{
			}

			protected ForeignKeyNotFoundException(SerializationInfo info, StreamingContext context)
				: base(info, context)
			{
			}
		}

		/// <summary>
		/// Thrown when another permission already uses the same ApplicationId and PermissionName.
		/// </summary>
		[Serializable]
		public class IPermissionApplicationIndexAlreadyExistsException : IndexAlreadyExistsException
		{
			public IPermissionApplicationIndexAlreadyExistsException()
			{
			}

			public IPermissionApplicationIndexAlreadyExistsException(string message)
				: base(message)
			{
			}

			public IPermissionApplicationIndexAlreadyExistsException(string message, Exception inner)
				: base(message, inner)
			{
			}

			protected IPermissionApplicationIndexAlreadyExistsException(SerializationInfo info, StreamingContext context)
				: base(info, context)
			{
			}
		}

		/// <summary>
		/// Thrown when the FOR UPDATE NOWAIT read finds the row locked by another session.
		/// </summary>
		[Serializable]
		public class PermissionDataLockedException : DataLockedException
		{
			public PermissionDataLockedException()
			{
			}

			public PermissionDataLockedException(string message)
				: base(message)
			{
			}

			public PermissionDataLockedException(string message, Exception inner)
				: base(message, inner)
			{
			}

			protected PermissionDataLockedException(SerializationInfo info, StreamingContext context)
				: base(info, context)
			{
			}
		}

		/// <summary>
		/// Thrown when the stored row differs from the values the caller loaded, or no longer
		/// exists.
		/// </summary>
		[Serializable]
		public class PermissionDataChangedException : DataChangedException
		{
			public PermissionDataChangedException()
			{
			}

			public PermissionDataChangedException(string message)
				: base(message)
			{
			}

			public PermissionDataChangedException(string message, Exception inner)
				: base(message, inner)
			{
			}

			protected PermissionDataChangedException(SerializationInfo info, StreamingContext context)
				: base(info, context)
			{
			}
		}

		/// <summary>
		/// Thrown when a delete is refused because RolePermission still refers to the permission.
		/// </summary>
		[Serializable]
		public class RolePermissionInvalidDeleteException : InvalidDeleteException
		{
			public RolePermissionInvalidDeleteException()
			{
			}

			public RolePermissionInvalidDeleteException(string message)
				: base(message)
			{
			}

			public RolePermissionInvalidDeleteException(string message, Exception inner)
				: base(message, inner)
			{
			}

			protected RolePermissionInvalidDeleteException(SerializationInfo info, StreamingContext context)
				: base(info, context)
			{
			}
		}

		#region Instance variables
		/// <summary>
		/// 1 when the last read or scan found a row and 0 otherwise; LoadDataPermission also sets 1
		/// after adding rows.
		/// </summary>
		private short RcdFound2;
		/// <summary>
		/// SQL text assembled by the Scan methods.
		/// </summary>
		private string  scmdbuf;
		/// <summary>
		/// Last value read by a GetInternalRecordCount method.
		/// </summary>
		private int recordCount;
		private short IsModified;
		private string m_WhereString;
		/// <summary>
		/// True while the current Update row is a Deleted one.
		/// </summary>
		private bool _Gxremove;
		/// <summary>
		/// This and the next four hold the values captured by ReadRowPermission for the concurrency
		/// comparison.
		/// </summary>
		private object m__PermissionNameOriginal;
		private object m__PermissionDescriptionOriginal;
		private object m__VallevanObjectNameOriginal;
		private object m__ApplicationIdOriginal;
		private object m__PermissionTypeIdOriginal;
		/// <summary>
		/// Set by dsDefault.Db.GetString when the type description column is null; guards the
		/// building of PermissionTypeFullDescription.
		/// </summary>
		private bool m__PermissionTypeDescriptionIsNull;
		private string m_PermissionTypeDescription;
		#endregion

		#region Data members

		/// <summary>
		/// Created in InitializeMembers and disposed in Cleanup on every call.
		/// </summary>
		private DataStore dsDefault;
		private System.Resources.ResourceManager resourceManager;
		private System.Resources.ResourceManager resourceManagerTables;
		/// <summary>
		/// Connection for the current call, taken on daCurrentTransaction.
		/// </summary>
		private ReadWriteConnection connDefault;
		/// <summary>
		/// Command and reader pairs: 1 to 4 serve the record counts, and 8 serves the row scans
		/// shared by every Scan method.
		/// </summary>
		private ReadWriteCommand cmPermissionSelect1;
		private IDataReader PermissionSelect1;
		private ReadWriteCommand cmPermissionSelect2;
		private IDataReader PermissionSelect2;
		private ReadWriteCommand cmPermissionSelect3;
		private IDataReader PermissionSelect3;
		private ReadWriteCommand cmPermissionSelect4;
		private IDataReader PermissionSelect4;
		private ReadWriteCommand cmPermissionSelect8;
		private IDataReader PermissionSelect8;
		#endregion
		/// <summary>
		/// Current statement mode: Select during loads, taken from the row state during Update.
		/// </summary>
		private StatementType Gx_mode;
		/// <summary>
		/// Holds Gx_mode while a helper switches modes for a moment.
		/// </summary>
		private StatementType sMode2;
		/// <summary>
		/// Column list for every scan: the FIRST_ROWS(10) hint asks Oracle to optimize for
		/// returning the first ten rows, and the positions 0 to 7 are the ones ScanLoadPermission
		/// reads.
		/// </summary>
		private readonly string m_SelectString2 = "/*+ FIRST_ROWS(10) */ TM1.PermissionId, TM1.PermissionName, TM1.PermissionDescription, T2.PermissionScope, TM1.VallevanObjectName, T2.PermissionTypeDescription, TM1.ApplicationId, TM1.PermissionTypeId";
	}
}
