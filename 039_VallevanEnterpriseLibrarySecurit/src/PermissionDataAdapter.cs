/*
 * Loads and saves rows of the MySQL `Permission` table through a typed PermissionDataSet, joined
 * with `PermissionType` for scope and type description. The fill and count methods run
 * InitializeMembers to build a fresh DataStore, take a connection on the adapter's transaction and
 * run a Scan method that builds the SELECT. LoadDataPermission then copies the rows into the
 * caller's set, and Cleanup disposes the store; fills try the shared cache first and add their
 * result afterwards. Update walks the changed rows inside one connection transaction, sending each
 * through concurrency, foreign-key and uniqueness checks around its INSERT, UPDATE or DELETE, and
 * raises PermissionUpdating before and PermissionUpdated after each statement. The helpers pass
 * state through fields such as rowPermission, Gx_mode and RcdFound2, so concurrent calls on one
 * instance would share them.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Threading;

using Vallevan;
using Vallevan.Caching;
using Vallevan.Data;
using Vallevan.Utils;
using Vallevan.EnterpriseLibrary.Security;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;


namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL
{
	/// <summary>
	/// Implements both the ADO.NET IDataAdapter contract and IPermissionDataAdapter; the mapping
	/// and schema members of IDataAdapter answer with fixed values rather than real mappings.
	/// </summary>
	public class PermissionDataAdapter: IDataAdapter, IPermissionDataAdapter
	{
		/// <summary>
		/// Data set the current call reads into or writes from; the fill methods point it at the
		/// caller's set, so loaded rows are added straight into that set.
		/// </summary>
		private PermissionDataSet PermissionSet;
		/// <summary>
		/// Transaction handed to GetReadWriteConnection by every operation; Initialize may replace
		/// it from the thread's named data slot.
		/// </summary>
		private IDbTransaction daCurrentTransaction;
		/// <summary>
		/// Remembers the transaction last taken from the thread slot, so Initialize can tell a
		/// slot-derived value from one the caller set through Transaction.
		/// </summary>
		private IDbTransaction m_SlotTransaction;

		/// <summary>
		/// Row currently being loaded or saved; scan, check and SQL helpers all read and write this
		/// field instead of taking the row as a parameter.
		/// </summary>
		private PermissionDataSet.PermissionRow rowPermission;
		/// <summary>
		/// Created lazily by GetFillParameters; once its first value is set,
		/// Fill(PermissionDataSet) loads that single permission instead of the whole table.
		/// </summary>
		private DbParameter[] fillDataParameters = null;

		#region Delegates and custom args
		//Delegates

		public delegate void PermissionUpdateEventHandler(object sender, PermissionEventArgs e);

		//Custom args

		public class PermissionEventArgs: EventArgs
		{
			private StatementType m_statementType;
			private PermissionDataSet.PermissionRow m_dataRow;

			/// <summary>
			/// Carries the row and the statement kind to PermissionUpdating and PermissionUpdated
			/// handlers; on the save path the kind comes from Gx_mode or is given explicitly.
			/// </summary>
			public PermissionEventArgs(PermissionDataSet.PermissionRow row, StatementType statementType)
			{
				m_dataRow = row;
				m_statementType = statementType;
			}

			public StatementType StatementType
			{
				get { return m_statementType; }
			}

			public PermissionDataSet.PermissionRow Row
			{
				get { return m_dataRow; }
				set { m_dataRow = value; }
			}
		}
		#endregion
		#region Custom Exceptions

		/// <summary>
		/// Every exception below has the usual four constructors; the protected one lets the
		/// runtime rebuild the exception from SerializationInfo when it is deserialized.
		/// </summary>
		[Serializable]
		public class PermissionNotFoundException: DataNotFoundException
		{
			public PermissionNotFoundException() {}
			public PermissionNotFoundException( String message ): base(message) {}
			public PermissionNotFoundException( String message, Exception inner ): base(message, inner) {}
			protected PermissionNotFoundException( SerializationInfo info, StreamingContext context ): base(info, context) {}
		}

		/// <summary>
		/// Thrown by CheckExtendedTablePermission when the row's PermissionTypeId matches no
		/// PermissionType row.
		/// </summary>
		[Serializable]
		public class PermissionTypeForeignKeyNotFoundException: Vallevan.ForeignKeyNotFoundException
		{
			public PermissionTypeForeignKeyNotFoundException() {}
			public PermissionTypeForeignKeyNotFoundException( String message ): base(message) {}
			public PermissionTypeForeignKeyNotFoundException( String message, Exception inner ): base(message, inner) {}
			protected PermissionTypeForeignKeyNotFoundException( SerializationInfo info, StreamingContext context ): base(info, context) {}
		}

		/// <summary>
		/// Thrown when the scope read from PermissionType is not a defined PermissionScopeEnum
		/// value.
		/// </summary>
		[Serializable]
		public class PermissionScopeInvalidValue: UserException
		{
			public PermissionScopeInvalidValue() {}
			public PermissionScopeInvalidValue( String message ): base(message) {}
			public PermissionScopeInvalidValue( String message, Exception inner ): base(message, inner) {}
			protected PermissionScopeInvalidValue( SerializationInfo info, StreamingContext context ): base(info, context) {}
		}

		/// <summary>
		/// Thrown by CheckIntegrityErrorsPermission when the row's ApplicationId has no row in
		/// Application.
		/// </summary>
		[Serializable]
		public class ApplicationForeignKeyNotFoundException: Vallevan.ForeignKeyNotFoundException
		{
			public ApplicationForeignKeyNotFoundException() {}
			public ApplicationForeignKeyNotFoundException( String message ): base(message) {}
			public ApplicationForeignKeyNotFoundException( String message, Exception inner ): base(message, inner) {}
			protected ApplicationForeignKeyNotFoundException( SerializationInfo info, StreamingContext context ): base(info, context) {}
		}

		/// <summary>
		/// This nested type has the same simple name as Vallevan.ForeignKeyNotFoundException;
		/// inside this class the unqualified name resolves to the nested one, which is why its base
		/// is written fully qualified.
		/// </summary>
		[Serializable]
		public class ForeignKeyNotFoundException: Vallevan.ForeignKeyNotFoundException
		{
			public ForeignKeyNotFoundException() {}
			public ForeignKeyNotFoundException( String message ): base(message) {}
			public ForeignKeyNotFoundException( String message, Exception inner ): base(message, inner) {}
			protected ForeignKeyNotFoundException( SerializationInfo info, StreamingContext context ): base(info, context) {}
		}

		/// <summary>
		/// Thrown when another permission already has the same ApplicationId and PermissionName.
		/// </summary>
		[Serializable]
		public class IPermissionApplicationIndexAlreadyExistsException: IndexAlreadyExistsException
		{
			public IPermissionApplicationIndexAlreadyExistsException() { }
			public IPermissionApplicationIndexAlreadyExistsException( String message ) : base(message) { }
			public IPermissionApplicationIndexAlreadyExistsException( String message, Exception inner ) : base(message, inner) { }
			protected IPermissionApplicationIndexAlreadyExistsException( SerializationInfo info, StreamingContext context ) : base(info, context) { }
		}

		/// <summary>
		/// Thrown when the stored row is locked while the save tries to read it FOR UPDATE.
		/// </summary>
		[Serializable]
		public class PermissionDataLockedException: DataLockedException
		{
			public PermissionDataLockedException() { }
			public PermissionDataLockedException( String message ) : base(message) { }
			public PermissionDataLockedException( String message, Exception inner ) : base(message, inner) { }
			protected PermissionDataLockedException( SerializationInfo info, StreamingContext context ) : base(info, context) { }
		}

		/// <summary>
		/// Thrown when the stored row is gone or differs from the original values held in the data
		/// set.
		/// </summary>
		[Serializable]
		public class PermissionDataChangedException: DataChangedException
		{
			public PermissionDataChangedException() { }
			public PermissionDataChangedException( String message ) : base(message) { }
			public PermissionDataChangedException( String message, Exception inner ) : base(message, inner) { }
			protected PermissionDataChangedException( SerializationInfo info, StreamingContext context ) : base(info, context) { }
		}

		/// <summary>
		/// Thrown when a delete is refused because RolePermission rows still refer to the
		/// permission.
		/// </summary>
		[Serializable]
		public class RolePermissionInvalidDeleteException: InvalidDeleteException
		{
			public RolePermissionInvalidDeleteException() { }
			public RolePermissionInvalidDeleteException( String message ) : base(message) { }
			public RolePermissionInvalidDeleteException( String message, Exception inner ) : base(message, inner) { }
			protected RolePermissionInvalidDeleteException( SerializationInfo info, StreamingContext context ) : base(info, context) { }
		}

		#endregion

		#region private members

		/// <summary>
		/// 1 when the last scan or key lookup stood on a row and 0 otherwise; LoadDataPermission
		/// and FillByPermissionId test it to know whether anything was found.
		/// </summary>
		private short RcdFound2;
		/// <summary>
		/// Cleared by EndLevelPermission after each saved row.
		/// </summary>
		private short IsModified;
		private int recordCount;
		/// <summary>
		/// SELECT text built by the Scan methods; it and m_WhereString are rebuilt on every scan.
		/// </summary>
		private string scmdbuf;
		private string m_WhereString;
		/// <summary>
		/// True while the row being saved was deleted in the data set; Update uses it to choose
		/// Delete over UpdatePermission.
		/// </summary>
		private bool _Gxremove;

		/// <summary>
		/// Original column values captured by ReadRowPermission;
		/// CheckOptimisticConcurrencyPermission compares them with the locked database row.
		/// </summary>
		private object m__PermissionNameOriginal;
		private object m__PermissionDescriptionOriginal;
		private object m__VallevanObjectNameOriginal;
		private object m__ApplicationIdOriginal;
		private object m__PermissionTypeIdOriginal;

		/// <summary>
		/// The column order here fixes the ordinals ScanLoadPermission reads: 0 is PermissionId, 3
		/// the joined PermissionScope, 5 the joined PermissionTypeDescription and 7
		/// PermissionTypeId. Reordering the list without changing those reads would put values into
		/// the wrong columns.
		/// </summary>
		private readonly string m_SelectString2 = "TM1.`PermissionId`, TM1.`PermissionName`, TM1.`PermissionDescription`, T2.`PermissionScope`, TM1.`VallevanObjectName`, T2.`PermissionTypeDescription`, TM1.`ApplicationId`, TM1.`PermissionTypeId`";

		/// <summary>
		/// Type description from the last PermissionType read and whether it was NULL; both feed
		/// PermissionTypeFullDescription.
		/// </summary>
		private bool m__PermissionTypeDescriptionIsNull;
		private string m_PermissionTypeDescription;

		/// <summary>
		/// Created anew by InitializeMembers and disposed by Cleanup, so it lives for one public
		/// call.
		/// </summary>
		private DataStore dsDefault;
		private System.Resources.ResourceManager resourceManager;
		private System.Resources.ResourceManager resourceManagerTables;

		private ReadWriteConnection connDefault;

		/// <summary>
		/// Commands 1 to 4 serve the count queries; command 8 and its reader hold the open scan
		/// that LoadDataPermission steps through.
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

		/// <summary>
		/// Statement kind of the row being handled; it is Select during loads, which keeps the load
		/// helpers from assigning an application. sMode2 saves it while a helper switches it for a
		/// moment.
		/// </summary>
		private StatementType Gx_mode;
		private StatementType sMode2;

		#endregion

		/// <summary>
		/// Does nothing; resources, data store and transaction are set up by InitializeMembers at
		/// the start of each operation.
		/// </summary>
		public PermissionDataAdapter()
		{
		}

		/// <summary>
		/// Initialize must run before the DataStore is built and before GetReadWriteConnection is
		/// called, because it fills in Transaction from the thread's named data slot. The store is
		/// given the configured connection string and the same slot name.
		/// </summary>
		private void InitializeMembers()
		{
			PermissionSet = new PermissionDataSet();
			Initialize();

			dsDefault = new DataStore(
				new MySQLDriverHandler(),
				"MySQLDriverCS",
				Configuration.ConnectionString,
				VallevanTransaction.TransactionSlotName
			);
		}

		#region Database access methods

		/// <summary>
		/// Gets or sets the transaction on which the data adapter operates
		/// If this is not set then the current thread's transaction is used
		/// </summary>
		public IDbTransaction Transaction
		{
			get { return daCurrentTransaction; }
			set { daCurrentTransaction = value; }
		}

		/// <summary>
		/// Always Passthrough; assignments are ignored.
		/// </summary>
		public MissingMappingAction MissingMappingAction
		{
			get { return MissingMappingAction.Passthrough; }
			set { /* not supported yet */ }
		}

		/// <summary>
		/// Always Ignore; assignments are ignored.
		/// </summary>
		public MissingSchemaAction MissingSchemaAction
		{
			get { return MissingSchemaAction.Ignore; }
			set { /* not supported yet */ }
		}

		/// <summary>
		/// Returns a new empty collection on every call, so mappings added through it are not kept.
		/// </summary>
		public ITableMappingCollection TableMappings
		{
			get { return new System.Data.Common.DataTableMappingCollection(); }
		}

		/// <summary>
		/// Does not query the database: it returns the tables already in the given data set, in
		/// their collection order.
		/// </summary>
		public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
		{
			DataTable[] dataTables = new DataTable[dataSet.Tables.Count];
			dataSet.Tables.CopyTo(dataTables, 0);
			return dataTables;
		}

		/// <summary>
		/// Both overloads read PermissionId from the record and cast it to int, so the column must
		/// exist and hold an Int32 or the cast throws.
		/// </summary>
		public virtual int Fill(PermissionDataSet dataSet, IDataRecord dataRecord)
		{
			return Fill(dataSet, (int)dataRecord["PermissionId"]);
		}

		public virtual int Fill(PermissionDataSet dataSet, DataRow dataRecord)
		{
			return Fill(dataSet, (int)dataRecord["PermissionId"]);
		}

		//
		// Fill a single Permission
		//
		public virtual int Fill( PermissionDataSet dataSet, int permissionId )
		{
			// Unlike FillByPermissionId, which returns false, a missing permission here throws
			// PermissionNotFoundException, with a message built from the inex resource and the
			// localized table name.
			if (!FillByPermissionId(dataSet, permissionId))
			{
				throw new PermissionNotFoundException(
					string.Format(
							CultureInfo.InvariantCulture,
							resourceManager.GetString("inex"),
							resourceManagerTables.GetString("Permission")
						)
				);
			}
			return 0;
		}

		/// <summary>
		/// With fill parameters set, only the first one's value is used, parsed as a PermissionId.
		/// Otherwise, or with no value set, all permissions are loaded, with the cache tried first.
		/// </summary>
		public virtual int Fill(Vallevan.EnterpriseLibrary.Security.Database.DataSets.PermissionDataSet dataSet)
		{
			// Only index 0 is consulted. For example, after GetFillParameters()[0].Value = 42 this
			// call loads permission 42 and throws if it is absent; the value is parsed from its
			// string form, so a non-numeric value throws FormatException.
			if (fillDataParameters != null && fillDataParameters[0].Value != null)
			{
				Fill(dataSet, int.Parse(fillDataParameters[0].Value.ToString()));
				return 0;
			}
			// The cache key for the full load is the method name with no key columns; on a hit no
			// connection is opened at all.
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "Fill", FillMethod.ByFillMethod, new string[0], new object[0]))
			{
				try
				{
					InitializeMembers();

					connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

					PermissionSet = dataSet;
					// startRow 0 with maxRows -1 means no LIMIT clause and no row cap, so the
					// whole table is read.
					LoadChildPermission(0, -1);
					// AcceptChanges marks the loaded rows Unchanged, so a later Update does not
					// try to insert them again.
					dataSet.AcceptChanges();

					// The result is cached only after a successful load; an exception skips Add,
					// and Cleanup still disposes the store.
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "Fill", FillMethod.ByFillMethod, new string[0], new object[0], Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

		/// <summary>
		/// Returns true on a cache hit or when the row was found, false only when the database has
		/// no such row.
		/// </summary>
		public virtual bool FillByPermissionId( PermissionDataSet dataSet, int permissionId )
		{
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillByPermissionId", FillMethod.ByIndex, new string[] {"PermissionId"}, new object[] {permissionId}))
			{
				InitializeMembers();

				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

				PermissionSet = dataSet;
				// A detached row holds the key value; the scan binds @PermissionId from it,
				// overwrites it with the loaded columns, and on a match this same row is the one
				// added to the table.
				rowPermission = PermissionSet.Permission.NewPermissionRow();

				rowPermission.PermissionId = permissionId;
				try
				{
					LoadByPermissionId(0, -1);
					dataSet.AcceptChanges();

					// Only successful lookups are cached, so a permission added later is still
					// found; the other key fills cache empty results as well.
					if (RcdFound2 != 0)
						EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillByPermissionId", FillMethod.ByIndex, new string[] {"PermissionId"}, new object[] {permissionId}, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}

				// RcdFound2 is read after Cleanup, which only disposes the store, so the flag
				// still reflects the load.
				if (RcdFound2 == 0)
					return false;
			}
			return true;
		}

		//
		// Fill a single Permission by ApplicationIdPermissionName
		//
		public virtual int FillByApplicationIdPermissionName( PermissionDataSet dataSet, string applicationId, string permissionName )
		{
			// Both key names and values make up the cache key, in the same order as the arrays
			// passed to Add below.
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillByApplicationIdPermissionName", FillMethod.ByKey, new string[] {"ApplicationId", "PermissionName"}, new object[] {applicationId, permissionName}))
			{
				InitializeMembers();

				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

				PermissionSet = dataSet;
				rowPermission = PermissionSet.Permission.NewPermissionRow();

				rowPermission.ApplicationId=applicationId;
				rowPermission.PermissionName=permissionName;
				try
				{
					LoadByApplicationIdPermissionName(0, -1);
					dataSet.AcceptChanges();

					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillByApplicationIdPermissionName", FillMethod.ByKey, new string[] {"ApplicationId", "PermissionName"}, new object[] {applicationId, permissionName}, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

		//
		// Fill all records by ApplicationIdPermissionName
		//
		public virtual int FillPageByApplicationIdPermissionName( PermissionDataSet dataSet, string applicationId, string permissionName, int startRow, int maxRows )
		{
			// Start row and row count are part of the cache key, so each page is cached on its
			// own. For startRow 20 and maxRows 10 the scan appends LIMIT 20,10 and
			// LoadDataPermission stops after 10 rows.
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPageByApplicationIdPermissionName", FillMethod.ByKeyPaged, new string[] {"ApplicationId", "PermissionName"}, new object[] {applicationId, permissionName}, startRow, maxRows))
			{
				
				InitializeMembers();

				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

				PermissionSet = dataSet;
				rowPermission = PermissionSet.Permission.NewPermissionRow();

				rowPermission.ApplicationId=applicationId;
				rowPermission.PermissionName=permissionName;
				try
				{
					LoadByApplicationIdPermissionName(startRow, maxRows);
					dataSet.AcceptChanges();

					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPageByApplicationIdPermissionName", FillMethod.ByKeyPaged, new string[] {"ApplicationId", "PermissionName"}, new object[] {applicationId, permissionName}, startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

		/// <summary>
		/// Count methods build members but use no data set and no cache, so every call goes to the
		/// database.
		/// </summary>
		public virtual int GetRecordCountByApplicationIdPermissionName(string applicationId, string permissionName )
		{
			try
			{
				InitializeMembers();
				return GetInternalRecordCountByApplicationIdPermissionName(applicationId, permissionName);
			}
			finally
			{
				Cleanup();
			}
		}

		private int GetInternalRecordCountByApplicationIdPermissionName(string applicationId, string permissionName )
		{
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

			// The Count check keeps the parameters from being added twice if GetCommand returns a
			// command that already has them. Values are set by position, so the SetParameter order
			// must match the Add order: @PermissionName first, then @ApplicationId.
			cmPermissionSelect1 = connDefault.GetCommand("SELECT COUNT(*) FROM `Permission` WHERE `PermissionName` = @PermissionName and `ApplicationId` = @ApplicationId ", false);
			if (cmPermissionSelect1.IDbCommand.Parameters.Count == 0)
			{
				cmPermissionSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionName", DbType.AnsiString));
				cmPermissionSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@ApplicationId", DbType.AnsiString));
			}
			cmPermissionSelect1.SetParameter(0, permissionName);cmPermissionSelect1.SetParameter(1, applicationId);
			PermissionSelect1 = cmPermissionSelect1.FetchData();
			// A NULL count becomes 0; the value is taken at ordinal 0 with no Read call, so the
			// reader is expected to stand on the result row after FetchData.
			recordCount = PermissionSelect1.IsDBNull(0) ? 0 : PermissionSelect1.GetInt32(0);
			PermissionSelect1.Close();
			return recordCount;
		}

		//
		// Fill all records by ApplicationId
		//
		public virtual int FillByApplicationId( PermissionDataSet dataSet, string applicationId )
		{
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillByApplicationId", FillMethod.ByKey, new string[] {"ApplicationId"}, new object[] {applicationId}))
			{
				InitializeMembers();

				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

				PermissionSet = dataSet;
				rowPermission = PermissionSet.Permission.NewPermissionRow();

				rowPermission.ApplicationId=applicationId;
				try
				{
					LoadByApplicationId(0, -1);
					dataSet.AcceptChanges();

					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillByApplicationId", FillMethod.ByKey, new string[] {"ApplicationId"}, new object[] {applicationId}, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

		//
		// Fill all records by ApplicationId
		//
		public virtual int FillPageByApplicationId( PermissionDataSet dataSet, string applicationId, int startRow, int maxRows )
		{
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPageByApplicationId", FillMethod.ByKeyPaged, new string[] {"ApplicationId"}, new object[] {applicationId}, startRow, maxRows))
			{
				
				InitializeMembers();

				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

				PermissionSet = dataSet;
				rowPermission = PermissionSet.Permission.NewPermissionRow();

				rowPermission.ApplicationId=applicationId;
				try
				{
					LoadByApplicationId(startRow, maxRows);
					dataSet.AcceptChanges();

					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPageByApplicationId", FillMethod.ByKeyPaged, new string[] {"ApplicationId"}, new object[] {applicationId}, startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

		public virtual int GetRecordCountByApplicationId(string applicationId )
		{
			try
			{
				InitializeMembers();
				return GetInternalRecordCountByApplicationId(applicationId);
			}
			finally
			{
				Cleanup();
			}
		}

		/// <summary>
		/// Same pattern as the name-and-application count, filtered on ApplicationId alone.
		/// </summary>
		private int GetInternalRecordCountByApplicationId(string applicationId )
		{
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

			cmPermissionSelect2 = connDefault.GetCommand("SELECT COUNT(*) FROM `Permission` WHERE `ApplicationId` = @ApplicationId ", false);
			if (cmPermissionSelect2.IDbCommand.Parameters.Count == 0)
			{
				cmPermissionSelect2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@ApplicationId", DbType.AnsiString));
			}
			cmPermissionSelect2.SetParameter(0, applicationId);
			PermissionSelect2 = cmPermissionSelect2.FetchData();
			recordCount = PermissionSelect2.IsDBNull(0) ? 0 : PermissionSelect2.GetInt32(0);
			PermissionSelect2.Close();
			return recordCount;
		}

		//
		// Fill all records by PermissionTypeId
		//
		public virtual int FillByPermissionTypeId( PermissionDataSet dataSet, int permissionTypeId )
		{
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillByPermissionTypeId", FillMethod.ByKey, new string[] {"PermissionTypeId"}, new object[] {permissionTypeId}))
			{
				InitializeMembers();

				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

				PermissionSet = dataSet;
				rowPermission = PermissionSet.Permission.NewPermissionRow();

				rowPermission.PermissionTypeId=permissionTypeId;
				try
				{
					LoadByPermissionTypeId(0, -1);
					dataSet.AcceptChanges();

					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillByPermissionTypeId", FillMethod.ByKey, new string[] {"PermissionTypeId"}, new object[] {permissionTypeId}, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

		//
		// Fill all records by PermissionTypeId
		//
		public virtual int FillPageByPermissionTypeId( PermissionDataSet dataSet, int permissionTypeId, int startRow, int maxRows )
		{
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPageByPermissionTypeId", FillMethod.ByKeyPaged, new string[] {"PermissionTypeId"}, new object[] {permissionTypeId}, startRow, maxRows))
			{
				
				InitializeMembers();

				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

				PermissionSet = dataSet;
				rowPermission = PermissionSet.Permission.NewPermissionRow();

				rowPermission.PermissionTypeId=permissionTypeId;
				try
				{
					LoadByPermissionTypeId(startRow, maxRows);
					dataSet.AcceptChanges();

					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPageByPermissionTypeId", FillMethod.ByKeyPaged, new string[] {"PermissionTypeId"}, new object[] {permissionTypeId}, startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

		public virtual int GetRecordCountByPermissionTypeId(int permissionTypeId )
		{
			try
			{
				InitializeMembers();
				return GetInternalRecordCountByPermissionTypeId(permissionTypeId);
			}
			finally
			{
				Cleanup();
			}
		}

		/// <summary>
		/// Same pattern, filtered on the Int32 PermissionTypeId.
		/// </summary>
		private int GetInternalRecordCountByPermissionTypeId(int permissionTypeId )
		{
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

			cmPermissionSelect3 = connDefault.GetCommand("SELECT COUNT(*) FROM `Permission` WHERE `PermissionTypeId` = @PermissionTypeId ", false);
			if (cmPermissionSelect3.IDbCommand.Parameters.Count == 0)
			{
				cmPermissionSelect3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionTypeId", DbType.Int32));
			}
			cmPermissionSelect3.SetParameter(0, permissionTypeId);
			PermissionSelect3 = cmPermissionSelect3.FetchData();
			recordCount = PermissionSelect3.IsDBNull(0) ? 0 : PermissionSelect3.GetInt32(0);
			PermissionSelect3.Close();
			return recordCount;
		}

		/// <summary>
		/// A PermissionDataSet is filled directly. Any other DataSet gets a temporary
		/// PermissionDataSet, filled from all permissions or from the fill parameter, merged into
		/// it, so the caller's set gains the Permission table and its rows.
		/// </summary>
		public virtual int Fill(DataSet dataSet)
		{
			if((PermissionSet = dataSet as PermissionDataSet) != null)
				return Fill(PermissionSet);

			PermissionSet = new PermissionDataSet();
			Fill(PermissionSet);
			dataSet.Merge(PermissionSet);

			return 0;
		}

		/// <summary>
		/// Like Fill(PermissionDataSet) without the fill-parameter branch, limited to one page and
		/// cached per startRow and maxRows.
		/// </summary>
		public virtual int FillPage(PermissionDataSet dataSet, int startRow, int maxRows)
		{
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPage", FillMethod.PagedByFillMethod, new string[0], new object[0], startRow, maxRows))
			{
				InitializeMembers();

				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				
				PermissionSet = dataSet;

				try
				{
					LoadChildPermission(startRow, maxRows);
					dataSet.AcceptChanges();

					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPage", FillMethod.PagedByFillMethod, new string[0], new object[0], startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

		public virtual int GetRecordCount( )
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
		/// Counts every Permission row; a NULL result becomes 0.
		/// </summary>
		private int GetInternalRecordCount(  )
		{
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

			cmPermissionSelect4 = connDefault.GetCommand("SELECT COUNT(*) FROM `Permission` ", false);
			PermissionSelect4 = cmPermissionSelect4.FetchData();
			recordCount = PermissionSelect4.IsDBNull(0) ? 0 : PermissionSelect4.GetInt32(0);
			PermissionSelect4.Close();
			return recordCount;
		}

		/// <summary>
		/// The parameter is created on the first call through the MySQLDriverCS provider factory,
		/// which must be registered with DbProviderFactories or GetFactory throws. Later calls
		/// return the same array, so a value set on it stays in effect for every later
		/// Fill(PermissionDataSet) on this instance.
		/// </summary>
		public virtual IDataParameter[] GetFillParameters()
		{
			if(fillDataParameters == null)
			{
				DbProviderFactory factory = DbProviderFactories.GetFactory("MySQLDriverCS");
				DbParameter parameter;
				parameter = factory.CreateParameter();
				parameter.ParameterName = "PermissionId";
				parameter.DbType = DbType.Int32;
				fillDataParameters = new DbParameter[]{parameter};
			}
			return fillDataParameters;
		}

		/// <summary>
		/// All changed rows are saved in one transaction begun on the connection: a failure on any
		/// row rolls back the earlier statements of this call and rethrows, leaving the data set's
		/// pending changes in place.
		/// </summary>
		public virtual int Update(DataSet dataSet)
		{
			InitializeMembers();

			PermissionSet = dataSet as PermissionDataSet;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

			if(PermissionSet != null)
			{
				try
				{
					connDefault.BeginTransaction();
					foreach (PermissionDataSet.PermissionRow row in PermissionSet.Permission)
					{
						rowPermission = row;
						// ReadRowPermission runs before the branch because it sets Gx_mode and
						// _Gxremove and, for a deleted row, swaps rowPermission for a copy holding
						// the original values.
						if (Helpers.IsRowChanged(rowPermission))
						{
							ReadRowPermission();
							// Added rows are inserted; rows flagged by _Gxremove were deleted in
							// the data set and are deleted from the table; the remaining changed
							// rows are updated.
							if (rowPermission.RowState == DataRowState.Added)
							{
								InsertPermission();
							}
							else
							{
								if (_Gxremove)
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
					// The cache is refreshed and changes accepted only after Commit, so a failed
					// Commit leaves the pending changes in the data set.
					connDefault.Commit();
					EnterpriseLibrary.Instance.GetCache().Update(PermissionSet, Configuration.Cache.PrettyOften);
					// AcceptChanges after the commit turns Added and Modified rows into Unchanged
					// and drops rows marked deleted from the set.
					dataSet.AcceptChanges();
				}
				catch(Exception)
				{
					// Rollback undoes every statement sent by this call, including rows that had
					// already passed all their checks.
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
				// Reached when the argument is null or is not a PermissionDataSet.
				throw new ArgumentException(resourceManager.GetString("nulldset"));
			}
			return 0;
		}

		#endregion
		#region Event Wrappers

		/// <summary>
		/// Used for every scanned row: derives PermissionTypeFullDescription, then adds the row to
		/// the table.
		/// </summary>
		private void LoadRowPermission(  )
		{
			OnLoadActionsPermission();
			AddRowPermission();
		}

		/// <summary>
		/// Existing rows give their originals through DataRowVersion.Original, because a Modified
		/// row's current values may already differ; an Added row has no original version, so its
		/// current values stand in. Reading a Deleted row's current values throws, so the row is
		/// then replaced by a copy built from its original values for the rest of the save.
		/// </summary>
		private void ReadRowPermission()
		{
			Gx_mode = Mode.FromRowState(rowPermission.RowState);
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
			_Gxremove = (rowPermission.RowState == DataRowState.Deleted);
			if (_Gxremove)
			{
				rowPermission = (PermissionDataSet.PermissionRow)Vallevan.Utils.DataSetUtil.CloneOriginalDataRow(rowPermission);
			}
		}

		/// <summary>
		/// Looks up the row's PermissionType and copies scope and description; unlike the save-time
		/// check, a missing type is tolerated and simply leaves the scope unset by this call.
		/// </summary>
		private void LoadPermission()
		{
			// Only when saving a new row with a null or empty ApplicationId does
			// Util.AddApplication supply one; in other modes the field stays empty.
			if( rowPermission.IsApplicationIdNull() || rowPermission.ApplicationId.Length == 0 )
			{
				if( Gx_mode == StatementType.Insert )
				{
					rowPermission.ApplicationId = Util.AddApplication();
				}
			}

			IDataReader PermissionPermissionType;
			ReadWriteCommand cmPermissionPermissionType = connDefault.GetCommand("SELECT `PermissionScope`, `PermissionTypeDescription` FROM `PermissionType` WHERE `PermissionTypeId` = @PermissionTypeId ", false);
			if (cmPermissionPermissionType.IDbCommand.Parameters.Count == 0)
			{
				cmPermissionPermissionType.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionTypeId", DbType.Int32));
			}
			cmPermissionPermissionType.SetParameter(0, rowPermission["PermissionTypeId"]);
			PermissionPermissionType = cmPermissionPermissionType.FetchData();
			if (cmPermissionPermissionType.HasMoreRows)
			{
				rowPermission["PermissionScope"] = dsDefault.Db.GetInt32(PermissionPermissionType, 0);
				m_PermissionTypeDescription = dsDefault.Db.GetString(PermissionPermissionType, 1, ref m__PermissionTypeDescriptionIsNull);
			}
			PermissionPermissionType.Close();
			// The full description is built only when both parts are non-null; for a scope whose
			// text is "1" and description "Read" the result is "1 / Read".
			if (!rowPermission.IsPermissionScopeNull() && !m__PermissionTypeDescriptionIsNull )
			{
				rowPermission.PermissionTypeFullDescription = rowPermission.PermissionScope.ToString().Trim()
             +
									 
                  " / " +
									 
             m_PermissionTypeDescription;
			}
		}

		/// <summary>
		/// Runs on each scanned row after ScanLoadPermission has already set scope and description,
		/// so unlike LoadPermission it sends no query.
		/// </summary>
		private void OnLoadActionsPermission()
		{
			if( rowPermission.IsApplicationIdNull() || rowPermission.ApplicationId.Length == 0 )
			{
				if( Gx_mode == StatementType.Insert )
				{
					rowPermission.ApplicationId = Util.AddApplication();
				}
			}

			if (!rowPermission.IsPermissionScopeNull() && !m__PermissionTypeDescriptionIsNull )
			{
				rowPermission.PermissionTypeFullDescription = rowPermission.PermissionScope.ToString().Trim()
             +
									 
                  " / " +
									 
             m_PermissionTypeDescription;
			}
		}

		/// <summary>
		/// Save-time form of the PermissionType lookup: a missing type throws
		/// PermissionTypeForeignKeyNotFoundException before any INSERT or UPDATE is sent, and an
		/// undefined scope throws PermissionScopeInvalidValue.
		/// </summary>
		private void CheckExtendedTablePermission()
		{
			if( rowPermission.IsApplicationIdNull() || rowPermission.ApplicationId.Length == 0 )
			{
				if( Gx_mode == StatementType.Insert )
				{
					rowPermission.ApplicationId = Util.AddApplication();
				}
			}

			IDataReader PermissionPermissionType;
			ReadWriteCommand cmPermissionPermissionType = connDefault.GetCommand("SELECT `PermissionScope`, `PermissionTypeDescription` FROM `PermissionType` WHERE `PermissionTypeId` = @PermissionTypeId ", false);
			if (cmPermissionPermissionType.IDbCommand.Parameters.Count == 0)
			{
				cmPermissionPermissionType.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionTypeId", DbType.Int32));
			}
			cmPermissionPermissionType.SetParameter(0, rowPermission["PermissionTypeId"]);
			PermissionPermissionType = cmPermissionPermissionType.FetchData();
			// The reader is closed before throwing, as on every other exit from this method.
			if (!cmPermissionPermissionType.HasMoreRows)
			{
				PermissionPermissionType.Close();
				throw new PermissionTypeForeignKeyNotFoundException(
					string.Format(
						CultureInfo.InvariantCulture,
						resourceManager.GetString("inex"),
						resourceManagerTables.GetString("PermissionType")
					)
				);
			}
			rowPermission["PermissionScope"] = dsDefault.Db.GetInt32(PermissionPermissionType, 0);
			m_PermissionTypeDescription = dsDefault.Db.GetString(PermissionPermissionType, 1, ref m__PermissionTypeDescriptionIsNull);
			PermissionPermissionType.Close();

			// The scope is cast from the row's untyped value to int and must be a defined
			// PermissionScopeEnum member; a NULL scope skips the check.
			if (!rowPermission.IsPermissionScopeNull() && !Enum.IsDefined(typeof(PermissionScopeEnum), (int)rowPermission["PermissionScope"]))
			{
				throw new PermissionScopeInvalidValue("Invalid Component Type Value");
			}

			if (!rowPermission.IsPermissionScopeNull() && !m__PermissionTypeDescriptionIsNull )
			{
				rowPermission.PermissionTypeFullDescription = rowPermission.PermissionScope.ToString().Trim()
             +
									 
                  " / " +
									 
             m_PermissionTypeDescription;
			}
		}
		/// <summary>
		/// Called only after a statement reports a foreign-key error. A missing Application row
		/// gives ApplicationForeignKeyNotFoundException; if the application exists, the error is
		/// reported as the generic ForeignKeyNotFoundException with the refinterror message, so
		/// every path through this method ends in an exception.
		/// </summary>
		private void CheckIntegrityErrorsPermission()
		{
			IDataReader PermissionApplication;
			ReadWriteCommand cmPermissionApplication = connDefault.GetCommand("SELECT `ApplicationId` FROM `Application` WHERE `ApplicationId` = @ApplicationId ", false);
			if (cmPermissionApplication.IDbCommand.Parameters.Count == 0)
			{
				cmPermissionApplication.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@ApplicationId", DbType.AnsiString));
			}
			cmPermissionApplication.SetParameter(0, rowPermission["ApplicationId"]);
			PermissionApplication = cmPermissionApplication.FetchData();
			if (!cmPermissionApplication.HasMoreRows)
			{
				PermissionApplication.Close();
				throw new ApplicationForeignKeyNotFoundException(
					string.Format(
						CultureInfo.InvariantCulture,
						resourceManager.GetString("inex"),
						resourceManagerTables.GetString("Application")
					)
				);
			}
			PermissionApplication.Close();

			throw new ForeignKeyNotFoundException(resourceManager.GetString("refinterror"));
		}

		/// <summary>
		/// Looks for another row with the same ApplicationId and PermissionName; excluding the
		/// row's own PermissionId keeps a saved row from matching itself. Saving id 7 as
		/// application A, name Edit fails only if some id other than 7 already has A and Edit.
		/// </summary>
		private void CheckUniqueIndexPermission()
		{
			IDataReader PermissionKey;
			ReadWriteCommand cmPermissionKey = connDefault.GetCommand("SELECT `ApplicationId` FROM `Permission` WHERE ( `ApplicationId` = @ApplicationId and `PermissionName` = @PermissionName) and Not ( `PermissionId` = @PermissionId) ", false);
			if (cmPermissionKey.IDbCommand.Parameters.Count == 0)
			{
				cmPermissionKey.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@ApplicationId", DbType.AnsiString));
				cmPermissionKey.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionName", DbType.AnsiString));
				cmPermissionKey.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionId", DbType.Int32));
			}
			cmPermissionKey.SetParameter(0, rowPermission["ApplicationId"]);cmPermissionKey.SetParameter(1, rowPermission["PermissionName"]);cmPermissionKey.SetParameter(2, rowPermission["PermissionId"]);
			PermissionKey = cmPermissionKey.FetchData();
			if (cmPermissionKey.HasMoreRows)
			{
				PermissionKey.Close();
				throw new IPermissionApplicationIndexAlreadyExistsException(
					string.Format(
						resourceManager.GetString("1004"),
            	"Permission",
            	"Application Id, Permission"
					)
				);
			}
			PermissionKey.Close();
		}

		/// <summary>
		/// Reloads the row's stored columns by PermissionId and sets RcdFound2 to 1 or 0; Gx_mode
		/// is switched to Select around LoadPermission and then restored, so LoadPermission never
		/// assigns an application here.
		/// </summary>
		private void GetByPrimaryKey()
		{
			IDataReader PermissionByPrimaryKey;
			ReadWriteCommand cmPermissionByPrimaryKey = connDefault.GetCommand("SELECT `PermissionId`, `PermissionName`, `PermissionDescription`, `VallevanObjectName`, `ApplicationId`, `PermissionTypeId` FROM `Permission` WHERE `PermissionId` = @PermissionId ", false);
			if (cmPermissionByPrimaryKey.IDbCommand.Parameters.Count == 0)
			{
				cmPermissionByPrimaryKey.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionId", DbType.Int32));
			}
			cmPermissionByPrimaryKey.SetParameter(0, rowPermission["PermissionId"]);
			PermissionByPrimaryKey = cmPermissionByPrimaryKey.FetchData();
			if (cmPermissionByPrimaryKey.HasMoreRows)
			{
				RcdFound2 = 1;
				rowPermission["PermissionId"] = dsDefault.Db.GetInt32(PermissionByPrimaryKey, 0);
				rowPermission["PermissionName"] = dsDefault.Db.GetString(PermissionByPrimaryKey, 1);
				rowPermission["PermissionDescription"] = dsDefault.Db.GetString(PermissionByPrimaryKey, 2);
				rowPermission["VallevanObjectName"] = dsDefault.Db.GetString(PermissionByPrimaryKey, 3);
				rowPermission["ApplicationId"] = dsDefault.Db.GetString(PermissionByPrimaryKey, 4);
				rowPermission["PermissionTypeId"] = dsDefault.Db.GetInt32(PermissionByPrimaryKey, 5);
				sMode2 = Gx_mode ;
				Gx_mode = StatementType.Select ;
				LoadPermission();
				Gx_mode = sMode2 ;
			}
			else
			{
				RcdFound2 = 0;
			}
			PermissionByPrimaryKey.Close();
		}

		/// <summary>
		/// Skipped for inserts. Otherwise the stored row is read with FOR UPDATE, which in MySQL
		/// locks it until the surrounding transaction ends, and each column is compared with the
		/// value captured by ReadRowPermission.
		/// </summary>
		private void CheckOptimisticConcurrencyPermission()
		{
			if (Gx_mode != StatementType.Insert)
			{
				IDataReader PermissionByPrimaryKey;
				ReadWriteCommand cmPermissionByPrimaryKey = connDefault.GetCommand("SELECT `PermissionId`, `PermissionName`, `PermissionDescription`, `VallevanObjectName`, `ApplicationId`, `PermissionTypeId` FROM `Permission` WHERE `PermissionId` = @PermissionId  FOR UPDATE ", false);
				if (cmPermissionByPrimaryKey.IDbCommand.Parameters.Count == 0)
				{
					cmPermissionByPrimaryKey.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionId", DbType.Int32));
				}
				cmPermissionByPrimaryKey.SetParameter(0, rowPermission["PermissionId"]);
				PermissionByPrimaryKey = cmPermissionByPrimaryKey.FetchData();
				// A lock held elsewhere ends the save with PermissionDataLockedException.
				if (cmPermissionByPrimaryKey.Locked)
				{
					PermissionByPrimaryKey.Close();
					throw new PermissionDataLockedException(
						string.Format(
								CultureInfo.InvariantCulture,
								resourceManager.GetString("lock"),
								resourceManagerTables.GetString("Permission")
							)
					);
				}
				// A vanished row or any differing column ends the save with
				// PermissionDataChangedException. String columns are compared through
				// StringUtil.ObjectStringEquals; PermissionTypeId uses Equals between the boxed
				// original and the Int32 read, so only a boxed int original can match.
				if (!cmPermissionByPrimaryKey.HasMoreRows || !(StringUtil.ObjectStringEquals(m__PermissionNameOriginal, dsDefault.Db.GetString(PermissionByPrimaryKey, 1)) 
            && StringUtil.ObjectStringEquals(m__PermissionDescriptionOriginal, dsDefault.Db.GetString(PermissionByPrimaryKey, 2)) 
            && StringUtil.ObjectStringEquals(m__VallevanObjectNameOriginal, dsDefault.Db.GetString(PermissionByPrimaryKey, 3)) 
            && StringUtil.ObjectStringEquals(m__ApplicationIdOriginal, dsDefault.Db.GetString(PermissionByPrimaryKey, 4)) 
            && m__PermissionTypeIdOriginal.Equals(dsDefault.Db.GetInt32(PermissionByPrimaryKey, 5)) ))
				{
					PermissionByPrimaryKey.Close();
					throw new PermissionDataChangedException(
						string.Format(
								CultureInfo.InvariantCulture,
								resourceManager.GetString("waschg"),
								resourceManagerTables.GetString("Permission")
							)
					);
				}
				PermissionByPrimaryKey.Close();
			}
		}

		/// <summary>
		/// Order of steps: concurrency check (it does nothing in Insert mode), type lookup and
		/// scope check, PermissionUpdating, the INSERT, reading the generated id, the uniqueness
		/// check, the foreign-key diagnosis, then PermissionUpdated.
		/// </summary>
		private void InsertPermission()
		{
			CheckOptimisticConcurrencyPermission();
			CheckExtendedTablePermission();
			AfterConfirmPermission( );

			ReadWriteCommand cmPermissionInsert;

			cmPermissionInsert = connDefault.GetCommand("INSERT INTO `Permission` (`PermissionName`, `PermissionDescription`, `VallevanObjectName`, `ApplicationId`, `PermissionTypeId`) VALUES (@PermissionName, @PermissionDescription, @VallevanObjectName, @ApplicationId, @PermissionTypeId)", false);
			if (cmPermissionInsert.IDbCommand.Parameters.Count == 0)
			{
				cmPermissionInsert.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionName", DbType.AnsiString));
				cmPermissionInsert.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionDescription", DbType.AnsiString));
				cmPermissionInsert.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@VallevanObjectName", DbType.AnsiString));
				cmPermissionInsert.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@ApplicationId", DbType.AnsiString));
				cmPermissionInsert.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionTypeId", DbType.Int32));
			}
			cmPermissionInsert.ErrorMask |= ErrorMask.GX_NOMASK | ErrorMask.GX_MASKLOOPLOCK ;
			cmPermissionInsert.SetParameter(0, rowPermission["PermissionName"]);
			cmPermissionInsert.SetParameter(1, rowPermission["PermissionDescription"]);
			cmPermissionInsert.SetParameter(2, rowPermission["VallevanObjectName"]);
			cmPermissionInsert.SetParameter(3, rowPermission["ApplicationId"]);
			cmPermissionInsert.SetParameter(4, rowPermission["PermissionTypeId"]);
			cmPermissionInsert.ExecuteStmt();
			// The generated id is read only when the INSERT reported neither a foreign-key nor a
			// duplicate-key error; MySQL's LAST_INSERT_ID gives the auto-increment value of the
			// last insert on this connection, read here as a string and converted through decimal
			// to int.
			if (!cmPermissionInsert.ForeignKeyError)
			{
				if (!cmPermissionInsert.DupKey)
				{
					IDataReader dr;
					ReadWriteCommand getCmd;
					getCmd = connDefault.GetCommand("SELECT LAST_INSERT_ID() ", true);
					dr = getCmd.FetchData();
					rowPermission.PermissionId= (int)Convert.ToDecimal(dr.GetString(0));
					dr.Close();
				}
			}
			// Runs after the INSERT whatever its outcome; once the new PermissionId is on the row,
			// the row excludes itself and only another permission with the same application and
			// name makes it throw.
			CheckUniqueIndexPermission();
			// A foreign-key error always becomes an exception through
			// CheckIntegrityErrorsPermission.
			if (cmPermissionInsert.ForeignKeyError)
			{
				CheckIntegrityErrorsPermission();
			}

			OnPermissionUpdated( new PermissionEventArgs(rowPermission, StatementType.Insert) );

			EndLevelPermission();
		}
		/// <summary>
		/// Same check sequence as InsertPermission; the UPDATE matches on PermissionId, which is
		/// therefore bound last at position 5, and the uniqueness check runs only when the
		/// statement reports a duplicate key.
		/// </summary>
		private void UpdatePermission()
		{
			CheckOptimisticConcurrencyPermission();
			CheckExtendedTablePermission();
			AfterConfirmPermission( );

			ReadWriteCommand cmPermissionUpdate;

			cmPermissionUpdate = connDefault.GetCommand("UPDATE `Permission` SET `PermissionName`=@PermissionName, `PermissionDescription`=@PermissionDescription, `VallevanObjectName`=@VallevanObjectName, `ApplicationId`=@ApplicationId, `PermissionTypeId`=@PermissionTypeId  WHERE `PermissionId` = @PermissionId", false);
			if (cmPermissionUpdate.IDbCommand.Parameters.Count == 0)
			{
				cmPermissionUpdate.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionName", DbType.AnsiString));
				cmPermissionUpdate.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionDescription", DbType.AnsiString));
				cmPermissionUpdate.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@VallevanObjectName", DbType.AnsiString));
				cmPermissionUpdate.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@ApplicationId", DbType.AnsiString));
				cmPermissionUpdate.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionTypeId", DbType.Int32));
				cmPermissionUpdate.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionId", DbType.Int32));
			}
			cmPermissionUpdate.ErrorMask |= ErrorMask.GX_NOMASK | ErrorMask.GX_MASKLOOPLOCK ;
			cmPermissionUpdate.SetParameter(0, rowPermission["PermissionName"]);
			cmPermissionUpdate.SetParameter(1, rowPermission["PermissionDescription"]);
			cmPermissionUpdate.SetParameter(2, rowPermission["VallevanObjectName"]);
			cmPermissionUpdate.SetParameter(3, rowPermission["ApplicationId"]);
			cmPermissionUpdate.SetParameter(4, rowPermission["PermissionTypeId"]);
			cmPermissionUpdate.SetParameter(5, rowPermission["PermissionId"]);
			cmPermissionUpdate.ExecuteStmt();
			if (cmPermissionUpdate.ForeignKeyError)
			{
				CheckIntegrityErrorsPermission();
			}
			if (cmPermissionUpdate.DupKey)
			{
				CheckUniqueIndexPermission();
			}
			OnPermissionUpdated( new PermissionEventArgs(rowPermission, StatementType.Update) );

			EndLevelPermission();
		}

		/// <summary>
		/// Gx_mode is set to Delete first, so the concurrency check runs and PermissionUpdating
		/// receives Delete.
		/// </summary>
		private void Delete()
		{
			Gx_mode = StatementType.Delete;

			CheckOptimisticConcurrencyPermission();
			OnDeleteControlsPermission();

			AfterConfirmPermission( );

			ReadWriteCommand cmPermissionDelete;

			cmPermissionDelete = connDefault.GetCommand("DELETE FROM `Permission`  WHERE `PermissionId` = @PermissionId", false);
			if (cmPermissionDelete.IDbCommand.Parameters.Count == 0)
			{
				cmPermissionDelete.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionId", DbType.Int32));
			}
			cmPermissionDelete.ErrorMask |= ErrorMask.GX_NOMASK;
			cmPermissionDelete.SetParameter(0, rowPermission["PermissionId"]);
			cmPermissionDelete.ExecuteStmt();
			// Only when the DELETE reports a foreign-key error are referencing RolePermission rows
			// looked up to explain it.
			if (cmPermissionDelete.ForeignKeyError)
			{
				CheckDeleteErrorsPermission();
			}

			OnPermissionUpdated( new PermissionEventArgs(rowPermission, StatementType.Delete));

			// The row is marked deleted in the data set after the database statement;
			// rowPermission here is the copy made by ReadRowPermission.
			rowPermission.Delete();

			sMode2 = Gx_mode ;
			Gx_mode = StatementType.Delete ;
			EndLevelPermission();
			Gx_mode = sMode2 ;

		}

		/// <summary>
		/// Fills scope and full description before the delete, so the row passed to the events
		/// carries them; a missing type is not an error here.
		/// </summary>
		private void OnDeleteControlsPermission()
		{
			IDataReader PermissionPermissionType;
			ReadWriteCommand cmPermissionPermissionType = connDefault.GetCommand("SELECT `PermissionScope`, `PermissionTypeDescription` FROM `PermissionType` WHERE `PermissionTypeId` = @PermissionTypeId ", false);
			if (cmPermissionPermissionType.IDbCommand.Parameters.Count == 0)
			{
				cmPermissionPermissionType.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionTypeId", DbType.Int32));
			}
			cmPermissionPermissionType.SetParameter(0, rowPermission["PermissionTypeId"]);
			PermissionPermissionType = cmPermissionPermissionType.FetchData();
			if (cmPermissionPermissionType.HasMoreRows)
			{
				rowPermission["PermissionScope"] = dsDefault.Db.GetInt32(PermissionPermissionType, 0);
				m_PermissionTypeDescription = dsDefault.Db.GetString(PermissionPermissionType, 1, ref m__PermissionTypeDescriptionIsNull);
			}
			PermissionPermissionType.Close();
			if (!rowPermission.IsPermissionScopeNull() && !m__PermissionTypeDescriptionIsNull )
			{
				rowPermission.PermissionTypeFullDescription = rowPermission.PermissionScope.ToString().Trim()
             +
									 
                  " / " +
									 
             m_PermissionTypeDescription;
			}
		}
		/// <summary>
		/// Any RolePermission row that still refers to this PermissionId turns the delete into
		/// RolePermissionInvalidDeleteException.
		/// </summary>
		private void CheckDeleteErrorsPermission()
		{
			IDataReader PermissionRolePermission;
			ReadWriteCommand cmPermissionRolePermission = connDefault.GetCommand("SELECT `RoleId`, `PermissionId` FROM `RolePermission` WHERE `PermissionId` = @PermissionId ", false);
			if (cmPermissionRolePermission.IDbCommand.Parameters.Count == 0)
			{
				cmPermissionRolePermission.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionId", DbType.Int32));
			}
			cmPermissionRolePermission.SetParameter(0, rowPermission["PermissionId"]);
			PermissionRolePermission = cmPermissionRolePermission.FetchData();
			if (cmPermissionRolePermission.HasMoreRows)
			{
				PermissionRolePermission.Close();
				throw new RolePermissionInvalidDeleteException(
						string.Format(
								resourceManager.GetString("del"),
								"RolePermission"
							)
				);
			}
			PermissionRolePermission.Close();
		}
		private void EndLevelPermission()
		{
			IsModified = 0;
		}
		/// <summary>
		/// Builds the filtered SELECT on the Permission to PermissionType inner join, which leaves
		/// out permissions whose type row is missing. maxRows below 0 means no LIMIT; maxRows 10
		/// gives LIMIT 10 at startRow 0 and LIMIT 30,10 at startRow 30, offset first as MySQL
		/// expects. Ordering by PermissionId keeps pages in a fixed order.
		/// </summary>
		private void ScanByPermissionId(int startRow, int maxRows)
		{
			m_WhereString = " WHERE TM1.`PermissionId` = @PermissionId";
			if (maxRows >= 0)
			{
				if (startRow == 0)
				{
					scmdbuf = " SELECT " + m_SelectString2 + " FROM (`Permission` TM1 INNER JOIN `PermissionType` T2 ON T2.`PermissionTypeId` = TM1.`PermissionTypeId`)" + m_WhereString + " ORDER BY TM1.`PermissionId` LIMIT " + maxRows;
				}
				else
				{
					scmdbuf = " SELECT " + m_SelectString2 + " FROM (`Permission` TM1 INNER JOIN `PermissionType` T2 ON T2.`PermissionTypeId` = TM1.`PermissionTypeId`)" + m_WhereString + " ORDER BY TM1.`PermissionId` LIMIT " + startRow + "," + maxRows;
				}
			}
			else
			{
				scmdbuf = "SELECT " + m_SelectString2 + " FROM (`Permission` TM1 INNER JOIN `PermissionType` T2 ON T2.`PermissionTypeId` = TM1.`PermissionTypeId`)" + m_WhereString + " ORDER BY TM1.`PermissionId` ";
			}
			// RcdFound2 is reset before ScanLoadPermission sets it from HasMoreRows.
			cmPermissionSelect8 = connDefault.GetCommand(scmdbuf, false);
			if (cmPermissionSelect8.IDbCommand.Parameters.Count == 0)
			{
				cmPermissionSelect8.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionId", DbType.Int32));
			}
			cmPermissionSelect8.SetParameter(0, rowPermission["PermissionId"]);
			PermissionSelect8 = cmPermissionSelect8.FetchData();
			RcdFound2 = 0;
			ScanLoadPermission();
		}

		/// <summary>
		/// Same shape as ScanByPermissionId, filtered on PermissionTypeId.
		/// </summary>
		private void ScanByPermissionTypeId(int startRow, int maxRows)
		{
			m_WhereString = " WHERE TM1.`PermissionTypeId` = @PermissionTypeId";
			if (maxRows >= 0)
			{
				if (startRow == 0)
				{
					scmdbuf = " SELECT " + m_SelectString2 + " FROM (`Permission` TM1 INNER JOIN `PermissionType` T2 ON T2.`PermissionTypeId` = TM1.`PermissionTypeId`)" + m_WhereString + " ORDER BY TM1.`PermissionId` LIMIT " + maxRows;
				}
				else
				{
					scmdbuf = " SELECT " + m_SelectString2 + " FROM (`Permission` TM1 INNER JOIN `PermissionType` T2 ON T2.`PermissionTypeId` = TM1.`PermissionTypeId`)" + m_WhereString + " ORDER BY TM1.`PermissionId` LIMIT " + startRow + "," + maxRows;
				}
			}
			else
			{
				scmdbuf = "SELECT " + m_SelectString2 + " FROM (`Permission` TM1 INNER JOIN `PermissionType` T2 ON T2.`PermissionTypeId` = TM1.`PermissionTypeId`)" + m_WhereString + " ORDER BY TM1.`PermissionId` ";
			}
			cmPermissionSelect8 = connDefault.GetCommand(scmdbuf, false);
			if (cmPermissionSelect8.IDbCommand.Parameters.Count == 0)
			{
				cmPermissionSelect8.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionTypeId", DbType.Int32));
			}
			cmPermissionSelect8.SetParameter(0, rowPermission["PermissionTypeId"]);
			PermissionSelect8 = cmPermissionSelect8.FetchData();
			RcdFound2 = 0;
			ScanLoadPermission();
		}

		/// <summary>
		/// Same shape, filtered on ApplicationId.
		/// </summary>
		private void ScanByApplicationId(int startRow, int maxRows)
		{
			m_WhereString = " WHERE TM1.`ApplicationId` = @ApplicationId";
			if (maxRows >= 0)
			{
				if (startRow == 0)
				{
					scmdbuf = " SELECT " + m_SelectString2 + " FROM (`Permission` TM1 INNER JOIN `PermissionType` T2 ON T2.`PermissionTypeId` = TM1.`PermissionTypeId`)" + m_WhereString + " ORDER BY TM1.`PermissionId` LIMIT " + maxRows;
				}
				else
				{
					scmdbuf = " SELECT " + m_SelectString2 + " FROM (`Permission` TM1 INNER JOIN `PermissionType` T2 ON T2.`PermissionTypeId` = TM1.`PermissionTypeId`)" + m_WhereString + " ORDER BY TM1.`PermissionId` LIMIT " + startRow + "," + maxRows;
				}
			}
			else
			{
				scmdbuf = "SELECT " + m_SelectString2 + " FROM (`Permission` TM1 INNER JOIN `PermissionType` T2 ON T2.`PermissionTypeId` = TM1.`PermissionTypeId`)" + m_WhereString + " ORDER BY TM1.`PermissionId` ";
			}
			cmPermissionSelect8 = connDefault.GetCommand(scmdbuf, false);
			if (cmPermissionSelect8.IDbCommand.Parameters.Count == 0)
			{
				cmPermissionSelect8.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@ApplicationId", DbType.AnsiString));
			}
			cmPermissionSelect8.SetParameter(0, rowPermission["ApplicationId"]);
			PermissionSelect8 = cmPermissionSelect8.FetchData();
			RcdFound2 = 0;
			ScanLoadPermission();
		}

		/// <summary>
		/// Same shape, filtered on both name and application; parameters are bound name first,
		/// matching their order in the WHERE text.
		/// </summary>
		private void ScanByApplicationIdPermissionName(int startRow, int maxRows)
		{
			m_WhereString = " WHERE TM1.`PermissionName` = @PermissionName and TM1.`ApplicationId` = @ApplicationId";
			if (maxRows >= 0)
			{
				if (startRow == 0)
				{
					scmdbuf = " SELECT " + m_SelectString2 + " FROM (`Permission` TM1 INNER JOIN `PermissionType` T2 ON T2.`PermissionTypeId` = TM1.`PermissionTypeId`)" + m_WhereString + " ORDER BY TM1.`PermissionId` LIMIT " + maxRows;
				}
				else
				{
					scmdbuf = " SELECT " + m_SelectString2 + " FROM (`Permission` TM1 INNER JOIN `PermissionType` T2 ON T2.`PermissionTypeId` = TM1.`PermissionTypeId`)" + m_WhereString + " ORDER BY TM1.`PermissionId` LIMIT " + startRow + "," + maxRows;
				}
			}
			else
			{
				scmdbuf = "SELECT " + m_SelectString2 + " FROM (`Permission` TM1 INNER JOIN `PermissionType` T2 ON T2.`PermissionTypeId` = TM1.`PermissionTypeId`)" + m_WhereString + " ORDER BY TM1.`PermissionId` ";
			}
			cmPermissionSelect8 = connDefault.GetCommand(scmdbuf, false);
			if (cmPermissionSelect8.IDbCommand.Parameters.Count == 0)
			{
				cmPermissionSelect8.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@PermissionName", DbType.AnsiString));
				cmPermissionSelect8.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@ApplicationId", DbType.AnsiString));
			}
			cmPermissionSelect8.SetParameter(0, rowPermission["PermissionName"]);
			cmPermissionSelect8.SetParameter(1, rowPermission["ApplicationId"]);
			PermissionSelect8 = cmPermissionSelect8.FetchData();
			RcdFound2 = 0;
			ScanLoadPermission();
		}

		/// <summary>
		/// Unfiltered scan used by Fill and FillPage; with an empty WHERE it binds no parameters.
		/// </summary>
		private void ScanStartPermission(int startRow, int maxRows)
		{
			m_WhereString = "";
			if (maxRows >= 0)
			{
				if (startRow == 0)
				{
					scmdbuf = " SELECT " + m_SelectString2 + " FROM (`Permission` TM1 INNER JOIN `PermissionType` T2 ON T2.`PermissionTypeId` = TM1.`PermissionTypeId`)" + m_WhereString + " ORDER BY TM1.`PermissionId` LIMIT " + maxRows;
				}
				else
				{
					scmdbuf = " SELECT " + m_SelectString2 + " FROM (`Permission` TM1 INNER JOIN `PermissionType` T2 ON T2.`PermissionTypeId` = TM1.`PermissionTypeId`)" + m_WhereString + " ORDER BY TM1.`PermissionId` LIMIT " + startRow + "," + maxRows;
				}
			}
			else
			{
				scmdbuf = "SELECT " + m_SelectString2 + " FROM (`Permission` TM1 INNER JOIN `PermissionType` T2 ON T2.`PermissionTypeId` = TM1.`PermissionTypeId`)" + m_WhereString + " ORDER BY TM1.`PermissionId` ";
			}
			cmPermissionSelect8 = connDefault.GetCommand(scmdbuf, false);
			PermissionSelect8 = cmPermissionSelect8.FetchData();
			RcdFound2 = 0;
			ScanLoadPermission();
		}

		/// <summary>
		/// Advances the reader and copies the next row, if any, into rowPermission; HasMoreRows
		/// takes the result of Read so ScanLoadPermission sees the end of the results.
		/// </summary>
		private void ScanNextPermission()
		{
			cmPermissionSelect8.HasMoreRows = PermissionSelect8.Read();
			RcdFound2 = 0;
			ScanLoadPermission();
		}

		/// <summary>
		/// Copies the current reader row into rowPermission by ordinal and sets RcdFound2; past the
		/// last row it leaves the row untouched and RcdFound2 at 0. Forcing Gx_mode to Select keeps
		/// the load helpers from assigning an application.
		/// </summary>
		private void ScanLoadPermission()
		{
			Gx_mode = StatementType.Select;
			if (cmPermissionSelect8.HasMoreRows)
			{
				RcdFound2 = 1;
				rowPermission["PermissionId"] = dsDefault.Db.GetInt32(PermissionSelect8, 0);
				rowPermission["PermissionName"] = dsDefault.Db.GetString(PermissionSelect8, 1);
				rowPermission["PermissionDescription"] = dsDefault.Db.GetString(PermissionSelect8, 2);
				rowPermission["PermissionScope"] = dsDefault.Db.GetInt32(PermissionSelect8, 3);
				rowPermission["VallevanObjectName"] = dsDefault.Db.GetString(PermissionSelect8, 4);
				m_PermissionTypeDescription = dsDefault.Db.GetString(PermissionSelect8, 5, ref m__PermissionTypeDescriptionIsNull);
				rowPermission["ApplicationId"] = dsDefault.Db.GetString(PermissionSelect8, 6);
				rowPermission["PermissionTypeId"] = dsDefault.Db.GetInt32(PermissionSelect8, 7);
				rowPermission["PermissionScope"] = dsDefault.Db.GetInt32(PermissionSelect8, 3);
				m_PermissionTypeDescription = dsDefault.Db.GetString(PermissionSelect8, 5, ref m__PermissionTypeDescriptionIsNull);
			}
		}

		private void ScanEndPermission()
		{
			PermissionSelect8.Close();
		}

		/// <summary>
		/// Raises PermissionUpdating with the current mode before any write statement; an exception
		/// from a handler stops the save and, inside Update, rolls it back.
		/// </summary>
		private void AfterConfirmPermission()
		{
			OnPermissionUpdating( new PermissionEventArgs(rowPermission, Gx_mode) );
		}

		private void CreateNewRowPermission()
		{
			rowPermission = PermissionSet.Permission.NewPermissionRow();
		}

		/// <summary>
		/// Full-table load: starts a new holder row, runs the unfiltered scan and copies the rows
		/// with data loading switched on around it.
		/// </summary>
		private void LoadChildPermission(int startRow, int maxRows)
		{
			CreateNewRowPermission();
			// EnforceConstraints is saved and restored around the load; EndLoadData checks the
			// table's constraints again once loading ends.
			bool constraints = PermissionSet.EnforceConstraints ;
			PermissionSet.Permission.BeginLoadData();
			ScanStartPermission(startRow, maxRows);
			LoadDataPermission(maxRows);
			PermissionSet.Permission.EndLoadData();
			PermissionSet.EnforceConstraints = constraints ;
		}

		/// <summary>
		/// The scan has already copied the first match into rowPermission; ScanLoadPermission is
		/// called again for that same row, then each pass adds the row, starts a new one and
		/// advances. With maxRows 3 the loop adds three rows and stops; with -1 rcdCnt never equals
		/// it, so all rows are added. The empty row made after the last added one is never
		/// attached.
		/// </summary>
		private void LoadDataPermission(int maxRows)
		{
			int rcdCnt = 0;
			if (RcdFound2 != 0)
			{
				ScanLoadPermission();
				while (RcdFound2 != 0 && rcdCnt != maxRows)
				{
					rcdCnt++;
					LoadRowPermission();
					CreateNewRowPermission();
					ScanNextPermission();
				}
			}
			// After the loop RcdFound2 is 0 at the end of results; it is set back to 1 whenever at
			// least one row was added, so FillByPermissionId sees the find.
			if (rcdCnt > 0)
			{
				RcdFound2 = 1;
			}
			ScanEndPermission();
		}

		/// <summary>
		/// Key-filtered loads reuse the holder row created by the calling Fill method, so the key
		/// values stored on it feed the scan parameters.
		/// </summary>
		private void LoadByPermissionId(int startRow, int maxRows)
		{
			bool constraints = PermissionSet.EnforceConstraints ;
			PermissionSet.Permission.BeginLoadData();
			ScanByPermissionId(startRow, maxRows);
			LoadDataPermission(maxRows);
			PermissionSet.Permission.EndLoadData();
			PermissionSet.EnforceConstraints = constraints ;
		}
		private void LoadByApplicationIdPermissionName(int startRow, int maxRows)
		{
			bool constraints = PermissionSet.EnforceConstraints ;
			PermissionSet.Permission.BeginLoadData();
			ScanByApplicationIdPermissionName(startRow, maxRows);
			LoadDataPermission(maxRows);
			PermissionSet.Permission.EndLoadData();
			PermissionSet.EnforceConstraints = constraints ;
		}
		private void LoadByApplicationId(int startRow, int maxRows)
		{
			bool constraints = PermissionSet.EnforceConstraints ;
			PermissionSet.Permission.BeginLoadData();
			ScanByApplicationId(startRow, maxRows);
			LoadDataPermission(maxRows);
			PermissionSet.Permission.EndLoadData();
			PermissionSet.EnforceConstraints = constraints ;
		}
		private void LoadByPermissionTypeId(int startRow, int maxRows)
		{
			bool constraints = PermissionSet.EnforceConstraints ;
			PermissionSet.Permission.BeginLoadData();
			ScanByPermissionTypeId(startRow, maxRows);
			LoadDataPermission(maxRows);
			PermissionSet.Permission.EndLoadData();
			PermissionSet.EnforceConstraints = constraints ;
		}

		/// <summary>
		/// With BeginLoadData in effect, constraint checks and index upkeep for the added row wait
		/// until EndLoadData.
		/// </summary>
		private void AddRowPermission()
		{
			PermissionSet.Permission.AddPermissionRow(rowPermission);
		}

		#endregion

		#region delegates add and remove

		/// <summary>
		/// Synchronized accessors lock on this instance while the handler list changes.
		/// </summary>
		public event      PermissionUpdateEventHandler PermissionUpdated
		{
		   [ MethodImpl( MethodImplOptions.Synchronized )]
			  add{  PermissionUpdatedEvent += value;}
		   [ MethodImpl( MethodImplOptions.Synchronized )]
			  remove{  PermissionUpdatedEvent -= value;}
		}
		public event      PermissionUpdateEventHandler PermissionUpdating
		{
		   [ MethodImpl( MethodImplOptions.Synchronized )]
			  add{  PermissionUpdatingEvent += value;}
		   [ MethodImpl( MethodImplOptions.Synchronized )]
			  remove{  PermissionUpdatingEvent -= value;}
		}
		#endregion
		#region invoke event handlers

		private PermissionUpdateEventHandler PermissionUpdatedEvent;
		/// <summary>
		/// Handlers run synchronously on the saving thread, inside the Update transaction, after
		/// the row's statement has been sent.
		/// </summary>
		private void OnPermissionUpdated(PermissionEventArgs e)
		{
			if (PermissionUpdatedEvent != null)PermissionUpdatedEvent(this, e) ;
		}
		private PermissionUpdateEventHandler PermissionUpdatingEvent;
		private  void OnPermissionUpdating(PermissionEventArgs e)
		{
			if (PermissionUpdatingEvent != null)PermissionUpdatingEvent(this, e) ;
		}
		#endregion

		//
		// Helper methods
		//
    	protected void Cleanup()
		{
			// Disposes the DataStore made by InitializeMembers; the next operation builds a new
			// one.
			dsDefault.Dispose();
		}

		/// <summary>
		/// Resets the per-call flags, original-value holders and description before each operation.
		/// Transaction is replaced by the thread's slot value only when it is null or still the
		/// value taken from the slot last time, so a transaction set by the caller is kept.
		/// </summary>
		private void Initialize()
		{
			#region members initialization
			resourceManager = Vallevan.Utils.ResourceManager.Instance;
			resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", Assembly.GetExecutingAssembly());
			RcdFound2 = 0;
			scmdbuf = "";
			recordCount = 0;
			_Gxremove = false;

			// Placeholders only; ReadRowPermission puts the real originals here before any
			// concurrency check reads them.
			m__PermissionNameOriginal = new object();
			m__PermissionDescriptionOriginal = new object();
			m__VallevanObjectNameOriginal = new object();
			m__ApplicationIdOriginal = new object();
			m__PermissionTypeIdOriginal = new object();
			m__PermissionTypeDescriptionIsNull = false;
			m_PermissionTypeDescription = "";
			IsModified = 0;
			m_WhereString = "";
			#endregion
			if (this.Transaction == null || this.Transaction == m_SlotTransaction)
			{
				this.Transaction = m_SlotTransaction = (IDbTransaction)Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
			}
		}
	}
}
