/*
 * Loads rows of an Oracle Application table (ApplicationId, ApplicationDescription) into a typed
 * ApplicationDataSet and writes changed rows back, exposed as an IDataAdapter. Each public entry
 * point calls InitializeMembers to build a new DataStore and gets a connection for the current
 * transaction, works through the shared fields ApplicationSet, rowApplication and RcdFound1, and
 * disposes the store in Cleanup. Reads ask the library cache first; on a miss the Scan methods
 * build a SELECT that may be paged, LoadDataApplication copies each record into the table, and the
 * result is cached. Update writes every changed row in one transaction, locking and comparing each
 * existing row first and raising ApplicationUpdating before and ApplicationUpdated after each
 * write.
 */
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle {
   using System;
   using System.Data;
   using System.Data.Common;
   using System.Reflection;
   using System.Resources;
   using System.Runtime.CompilerServices;
   using System.Runtime.Serialization;
   using System.Threading;

   using Vallevan.Caching;
   using Vallevan.Data;
   using Vallevan.EnterpriseLibrary.Security.Database.DataSets;
   using Vallevan.Utils;

   using ResourceManager = System.Resources.ResourceManager;

   public class ApplicationDataAdapter : IDataAdapter, IApplicationDataAdapter {
      /******************************************************************/
      /*                                                                */
      /*                         V A R I A B L E S                      */
      /*                                                                */
      /******************************************************************/

      private ApplicationDataSet                         ApplicationSet;

      /// <summary>
      /// Transaction handed to GetReadWriteConnection by every entry point; Initialize may replace
      /// it with the transaction stored in the current thread's named data slot.
      /// </summary>
      private IDbTransaction                             daCurrentTransaction;
      /// <summary>
      /// The transaction last taken from the thread slot. Initialize compares against it to tell a
      /// slot transaction from one a caller assigned explicitly.
      /// </summary>
      private IDbTransaction m_SlotTransaction;
      /// <summary>
      /// Working row shared by the load, scan and write methods. Scans fill it in place before it
      /// is added to the table, and Update points it at each row it writes.
      /// </summary>
      private Database.DataSets.ApplicationDataSet.ApplicationRow             rowApplication;
      /// <summary>
      /// Created lazily by GetFillParameters; Fill(ApplicationDataSet) reads the Value of element 0
      /// to decide between loading a single record and loading the whole table.
      /// </summary>
      private DbParameter[]                              fillDataParameters;

      /// <summary>
      /// Column list shared by both scan queries. The Oracle FIRST_ROWS(10) hint asks the optimizer
      /// to favour returning the first ten rows quickly.
      /// </summary>
      private readonly string                            m_SelectString1 = "/*+ FIRST_ROWS(10) */ TM1.ApplicationId, TM1.ApplicationDescription";

      /******************************************************************/
      /*                                                                */
      /*                      E V E N T   H A N D L E R S               */
      /*                                                                */
      /******************************************************************/

      public delegate void ApplicationUpdateEventHandler(
         object sender,
         ApplicationEventArgs e);

      /// <summary>
      /// Invoked after each insert, update or delete has run against the database.
      /// </summary>
      private ApplicationUpdateEventHandler applicationUpdatedHandler;
      /// <summary>
      /// Invoked by AfterConfirmApplication after the concurrency check and before the write
      /// statement runs.
      /// </summary>
      private ApplicationUpdateEventHandler applicationUpdatingHandler;

      /******************************************************************/
      /*                                                                */
      /*                 F U N C T I O N A L   F I E L D S              */
      /*                                                                */
      /******************************************************************/

      private short RcdFound1;
      /// <summary>
      /// Cleared by EndLevelApplication after each write and by Initialize.
      /// </summary>
      private short IsModified;

      /// <summary>
      /// Holds the last result of GetInternalRecordCount.
      /// </summary>
      private int recordCount;

      /// <summary>
      /// SQL text built by the scan methods before it is passed to GetCommand.
      /// </summary>
      private string scmdbuf;
      /// <summary>
      /// Filter text placed into the scan query; empty for a full-table scan.
      /// </summary>
      private string m_WhereString;
      /// <summary>
      /// True while the row being written was deleted in the dataset; ReadRowApplication sets it
      /// and Update uses it to choose Delete.
      /// </summary>
      private bool _Gxremove;

      /// <summary>
      /// Recreated by each InitializeMembers call and disposed by Cleanup, so a store is used for
      /// one public call only.
      /// </summary>
      private DataStore dsDefault;

      private ResourceManager resourceManager;
      private ResourceManager resourceManagerTables;

      /// <summary>
      /// Connection for the current call, obtained from dsDefault with the current transaction.
      /// </summary>
      private ReadWriteConnection connDefault;
      private ReadWriteCommand cmApplicationSelect1;
      private IDataReader ApplicationSelect1;
      /// <summary>
      /// Scan command and reader; they stay open from ScanStartApplication or ScanByApplicationId
      /// until ScanEndApplication closes the reader.
      /// </summary>
      private ReadWriteCommand cmApplicationSelect4;
      private IDataReader ApplicationSelect4;
      /// <summary>
      /// ApplicationDescription as it was when the row was loaded.
      /// CheckOptimisticConcurrencyApplication compares it with the database value.
      /// </summary>
      private object m__ApplicationDescriptionOriginal;
      /// <summary>
      /// Statement kind for the row being processed; it is passed to the ApplicationUpdating event
      /// and decides whether the concurrency check runs.
      /// </summary>
      private StatementType Gx_mode;
      private StatementType sMode1;

      /******************************************************************/
      /*                                                                */
      /*                     E X C E P T I O N S                        */
      /*                                                                */
      /******************************************************************/

      [Serializable]
      public class ApplicationNotFoundException : DataNotFoundException {
         /// <summary>
         /// Thrown by Fill(dataSet, applicationId) when no row has the requested ApplicationId.
         /// </summary>
         public ApplicationNotFoundException() : base() {
         }
         public ApplicationNotFoundException(String message) : base(message) {
         }
         public ApplicationNotFoundException(String message, Exception inner) : base(message, inner) {
         }
         /// <summary>
         /// Serialization constructor used when a serialized exception is rebuilt; the other three
         /// exception types here have one as well.
         /// </summary>
         protected ApplicationNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) {
         }
      }

      /// <summary>
      /// Thrown when the NOWAIT lock in CheckOptimisticConcurrencyApplication finds the row already
      /// locked by another session.
      /// </summary>
      [Serializable]
      public class ApplicationDataLockedException : DataLockedException {
         public ApplicationDataLockedException() : base() {
         }
         public ApplicationDataLockedException(String message) : base(message) {
         }
         public ApplicationDataLockedException(String message, Exception inner) : base(message, inner) {
         }
         protected ApplicationDataLockedException(SerializationInfo info, StreamingContext context) : base(info, context) {
         }
      }

      /// <summary>
      /// Thrown when the row to be updated or deleted no longer exists or its description differs
      /// from the value originally loaded.
      /// </summary>
      [Serializable]
      public class ApplicationDataChangedException : DataChangedException {
         public ApplicationDataChangedException() : base() {
         }
         public ApplicationDataChangedException(String message) : base(message) {
         }
         public ApplicationDataChangedException(String message, Exception inner) : base(message, inner) {
         }
         protected ApplicationDataChangedException(SerializationInfo info, StreamingContext context) : base(info, context) {
         }
      }

      /// <summary>
      /// Thrown by InsertApplication when the insert reports a duplicate key.
      /// </summary>
      [Serializable]
      public class ApplicationDuplicateKeyException : DuplicateKeyException {
         public ApplicationDuplicateKeyException() : base() {
         }
         public ApplicationDuplicateKeyException(String message) : base(message) {
         }
         public ApplicationDuplicateKeyException(String message, Exception inner) : base(message, inner) {
         }
         protected ApplicationDuplicateKeyException(SerializationInfo info, StreamingContext context) : base(info, context) {
         }
      }

      /// <summary>
      /// Thrown by CheckDeleteErrorsApplication when a Permission row still refers to the
      /// ApplicationId being deleted.
      /// </summary>
      [Serializable]
      public class PermissionInvalidDeleteException : InvalidDeleteException {
         public PermissionInvalidDeleteException() : base() {
         }
         public PermissionInvalidDeleteException(String message) : base(message) {
         }
         public PermissionInvalidDeleteException(String message, Exception inner) : base(message, inner) {
         }
         protected PermissionInvalidDeleteException(SerializationInfo info, StreamingContext context) : base(info, context) {
         }
      }

      /******************************************************************/
      /*                                                                */
      /*                          E V E N T   A R G S                   */
      /*                                                                */
      /******************************************************************/

      public class ApplicationEventArgs : EventArgs {
         /// <summary>
         /// Insert, Update, Delete or Select, taken from Gx_mode or given explicitly by the write
         /// methods.
         /// </summary>
         private StatementType m_statementType;
         private Database.DataSets.ApplicationDataSet.ApplicationRow m_dataRow;

         /// <summary>
         /// The row passed is the working row itself, so a handler reads the same values that are
         /// written.
         /// </summary>
         public ApplicationEventArgs (Database.DataSets.ApplicationDataSet.ApplicationRow row, StatementType statementType) {
            m_dataRow = row;
            m_statementType = statementType;
         }

         public StatementType StatementType {
            get {
               return m_statementType;
            }
         }

         public Database.DataSets.ApplicationDataSet.ApplicationRow Row {
            get {
               return m_dataRow;
            }
            set {
               m_dataRow = value;
            }
         }
      }

      /******************************************************************/
      /*                                                                */
      /*             C O N S T R U C T O R   &   D E S T R U C T O R    */
      /*                                                                */
      /******************************************************************/

      public ApplicationDataAdapter() {
      }

      private void InitializeMembers() {
         ApplicationSet = new ApplicationDataSet();
         Initialize();

         // The DataStore is built for the OracleClient provider with the configured connection
         // string and the transaction slot name, so it can take part in a transaction stored on
         // the thread.
         dsDefault = new DataStore(new OracleHandler(), "System.Data.OracleClient", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
      }

      /******************************************************************/
      /*                                                                */
      /*         I D A T A   A D A P T E R   I N T E R F A C E          */
      /*                                                                */
      /******************************************************************/

      public System.Data.IDbTransaction Transaction {
         set {
            daCurrentTransaction = value;
         }
         get {
            return daCurrentTransaction;
         }
      }

      /// <summary>
      /// The getter always returns Passthrough and the setter discards its value.
      /// </summary>
      public MissingMappingAction MissingMappingAction {
         get {
            return MissingMappingAction.Passthrough;
         }
         set {
         }
      }

      /// <summary>
      /// The getter always returns Ignore and the setter discards its value.
      /// </summary>
      public MissingSchemaAction MissingSchemaAction {
         get {
            return MissingSchemaAction.Ignore;
         }
         set {
         }
      }

      /// <summary>
      /// Each call returns a new, empty collection; changes made to it are not kept by the adapter.
      /// </summary>
      public ITableMappingCollection TableMappings {
         get {
            DataTableMappingCollection tableMapping = new DataTableMappingCollection();

            return tableMapping;
         }
      }

      /// <summary>
      /// Returns the tables already in the dataset, copied into an array; no database call is made
      /// and the tables are left unchanged.
      /// </summary>
      public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType) {
         DataTable[] tables = new DataTable[dataSet.Tables.Count];

         dataSet.Tables.CopyTo(tables, 0);

         return tables;
      }

      /// <summary>
      /// Reads the ApplicationId field from the record and loads that single application.
      /// </summary>
      public virtual int Fill(ApplicationDataSet dataSet, IDataRecord dataRecord) {
         return Fill(dataSet, Convert.ToString(dataRecord["ApplicationId"]));
      }

      public virtual int Fill(ApplicationDataSet dataSet, DataRow dataRecord) {
         return Fill(dataSet, Convert.ToString(dataRecord["ApplicationId"]));
      }

      /// <summary>
      /// Loads one application by key and throws ApplicationNotFoundException when it is missing;
      /// the message is built from the "inex" resource string and the localized table name. The
      /// return value is 0, not a row count.
      /// </summary>
      public virtual int Fill(ApplicationDataSet dataSet, string applicationId) {
         if (!FillByApplicationId(dataSet, applicationId)) {
            throw new ApplicationNotFoundException(
               string.Format(System.Globalization.CultureInfo.InvariantCulture, resourceManager.GetString("inex"), resourceManagerTables.GetString("Application")));
         }

         return 0;
      }

      public virtual int Fill(ApplicationDataSet dataSet) {
         // When GetFillParameters has been called and a value set, Fill loads the single record
         // with that ApplicationId. Otherwise it loads the whole table, either from the cache or
         // from the database.
         if (fillDataParameters != null && fillDataParameters[0].Value != null) {
            // Goes through Fill(dataSet, applicationId), so a key with no row throws
            // ApplicationNotFoundException instead of returning.
            Fill(dataSet, fillDataParameters[0].Value.ToString());
         }
         else if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "Fill", FillMethod.Default, new string[0], new object[0])) {
            try {
               InitializeMembers();

               this.connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

               this.ApplicationSet = dataSet;
               // A maxRows of -1 makes ScanStartApplication build an unpaged query, and
               // LoadDataApplication's loop never reaches rowCount == -1, so every row is read.
               LoadChildApplication(0, -1);
               // Marks the loaded rows Unchanged, so they do not look like new rows to a later
               // Update.
               dataSet.AcceptChanges();

               // Stored under the same key that Retrieve used above, so the next whole-table Fill
               // is served from the cache.
               EnterpriseLibrary.Instance.GetCache().Add(dataSet, "Fill", FillMethod.Default, new string[0], new object[0], Configuration.Cache.PrettyOften);
            } finally {
               Cleanup();
            }
         }

         return 0;
      }

      public virtual bool FillByApplicationId(ApplicationDataSet dataSet, string applicationId) {
         // The cache key includes the ApplicationId, so each id has its own entry. A hit returns
         // true without querying.
         if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillByApplicationId", FillMethod.WithKeys, new string[] { "ApplicationId" }, new object[] { applicationId })) {
            InitializeMembers();

            this.connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

            this.ApplicationSet = dataSet;
            // A detached row holding only the key; ScanByApplicationId reads its ApplicationId as
            // the query parameter and fills the rest in place if a record exists.
            rowApplication = this.ApplicationSet.Application.NewApplicationRow();
            rowApplication.ApplicationId = applicationId;
            try {
               LoadByApplicationId(0, -1);
               dataSet.AcceptChanges();

               // Only a found record is cached, so a missing id is queried again on each call.
               if (RcdFound1!=0)
                  EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillByApplicationId", FillMethod.WithKeys, new string[] { "ApplicationId" }, new object[] { applicationId }, Configuration.Cache.PrettyOften);
            } finally {
              Cleanup();
            }

            // RcdFound1 is still the value left by the scan, because Cleanup only disposes the
            // store.
            if (RcdFound1==0)
               return false;
         }

         return true;
      }

      /// <summary>
      /// A typed ApplicationDataSet is filled directly. Any other DataSet gets a new typed set,
      /// filled the same way, which is then merged into it.
      /// </summary>
      public virtual int Fill(System.Data.DataSet dataSet){
         ApplicationSet = dataSet as ApplicationDataSet;

         if(ApplicationSet != null){
            return Fill(ApplicationSet);
         }
         ApplicationSet = new ApplicationDataSet();
         Fill(ApplicationSet);
         dataSet.Merge(ApplicationSet);

         return 0;
      }

      public virtual int FillPage(ApplicationDataSet dataSet, int startRow, int maxRows) {
         // The cache key includes startRow and maxRows, so each page is cached on its own.
         if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPage", FillMethod.Page, new string[0], new object[0], startRow, maxRows)) {
            InitializeMembers();

            this.connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

            this.ApplicationSet = dataSet;
            try {
               // For example, startRow 20 and maxRows 10 load the rows numbered 21 to 30 in
               // ApplicationId order.
               LoadChildApplication(startRow, maxRows);
               dataSet.AcceptChanges();

               EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPage", FillMethod.Page, new string[0], new object[0], startRow, maxRows, Configuration.Cache.PrettyOften);
            } finally {
              Cleanup();
            }
         }

         return 0;
      }

      /// <summary>
      /// Always queries the database; the count is not read from or stored in the cache.
      /// </summary>
      public virtual int GetRecordCount() {
         try {
            InitializeMembers();

            return GetInternalRecordCount();
         } finally {
           Cleanup();
         }
      }

      private int GetInternalRecordCount() {
         this.connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

         // COUNT(*) returns exactly one row, so the single value is read without a loop; a null
         // value is treated as zero.
         cmApplicationSelect1 = connDefault.GetCommand("SELECT COUNT(*) FROM Application " , 
            false);
         ApplicationSelect1 = cmApplicationSelect1.FetchData();

         recordCount = (ApplicationSelect1.IsDBNull(0))?0:ApplicationSelect1.GetInt32(0);
         ApplicationSelect1.Close();

         return recordCount;
      }

      /// <summary>
      /// Builds, on first call, a single ApplicationId parameter from the OracleClient provider
      /// factory and returns the same array afterwards. A caller sets its Value before calling
      /// Fill(ApplicationDataSet) to load one record.
      /// </summary>
      public virtual IDataParameter[] GetFillParameters() {
         if (fillDataParameters == null) {
            DbProviderFactory factory = DbProviderFactories.GetFactory("System.Data.OracleClient");

            DbParameter dbParameter0 = factory.CreateParameter();
            dbParameter0.ParameterName = "ApplicationId";
            dbParameter0.DbType = DbType.AnsiString;

            fillDataParameters = new DbParameter[] { dbParameter0 };
         }

         return fillDataParameters;
      }

      /******************************************************************/
      /*                                                                */
      /*              D I R E C T   E X E C U T I O N   M O D E         */
      /*                                                                */
      /******************************************************************/

      public virtual int Update(DataSet dataSet){
         // InitializeMembers runs first because it creates dsDefault and may pick up the thread's
         // transaction before the connection is taken.
         InitializeMembers();

         ApplicationSet = dataSet as ApplicationDataSet;
         this.connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

         if (ApplicationSet != null) {
            try {
               // All rows are written in this one transaction, so a failure on any row rolls back
               // the earlier rows as well.
               connDefault.BeginTransaction();

               foreach (Database.DataSets.ApplicationDataSet.ApplicationRow row in ApplicationSet.Application) {
                  rowApplication = row;
                  // Unchanged rows are skipped. An Added row is inserted, a Deleted row is
                  // deleted, and any other changed row is updated.
                  if (Helpers.IsRowChanged(rowApplication)) {
                     ReadRowApplication();
                     if (rowApplication.RowState == DataRowState.Added) {
                        InsertApplication();
                     } else if (_Gxremove) {
                        Delete();
                     } else {
                        UpdateApplication();
                     }
                  }
               }

               // The cache entry is refreshed only after every row has been written and the
               // commit has succeeded. A thrown error skips this refresh.
               connDefault.Commit();
               EnterpriseLibrary.Instance.GetCache().Update(ApplicationSet, Configuration.Cache.PrettyOften);
               // AcceptChanges runs only after the commit, so on failure the dataset keeps its
               // pending changes and the same rows can be submitted again.
               dataSet.AcceptChanges();
            } catch(Exception ) {
               // Undoes every row written so far in this call before the error is rethrown to the
               // caller.
               this.connDefault.Rollback();
               throw;
            } finally {
              Cleanup();
            }
         } else {
            // Thrown when the argument is not an ApplicationDataSet; nothing is written in that
            // case.
            throw new ArgumentException(resourceManager.GetString("nulldset"));
         }

         return 0;
      }

      /******************************************************************/
      /*                                                                */
      /*             C O N T R O L   F U N C T I O N S   M E T H O D S  */
      /*                                                                */
      /******************************************************************/

      private void LoadRowApplication() {
         AddRowApplication();
      }

      private void ReadRowApplication() {
         // Sets the statement kind from the row state; it decides whether
         // CheckOptimisticConcurrencyApplication runs and is reported to the ApplicationUpdating
         // event.
         Gx_mode=Mode.FromRowState(rowApplication.RowState);
         if (rowApplication.RowState != DataRowState.Added) {
            // An Added row has no Original version, so its current description is captured
            // instead; for an insert the value is not compared anyway.
            m__ApplicationDescriptionOriginal = rowApplication["ApplicationDescription",DataRowVersion.Original];
         }
         else {
            m__ApplicationDescriptionOriginal = rowApplication["ApplicationDescription"];
         }
         _Gxremove = rowApplication.RowState == DataRowState.Deleted;
         if (_Gxremove) {
            // A DataRow in the Deleted state throws when its current values are read, so a copy
            // made from its original values is used to supply the key for the check and the delete
            // statement.
            rowApplication = (Database.DataSets.ApplicationDataSet.ApplicationRow)Utils.DataSetUtil.CloneOriginalDataRow(rowApplication);
         }
      }

      /// <summary>
      /// Reads the database row whose ApplicationId matches the working row, overwrites the working
      /// row's values with it and sets RcdFound1 to 1, or to 0 when no record exists.
      /// </summary>
      private void GetByPrimaryKey() {
         IDataReader reader;
         ReadWriteCommand getCommand = connDefault.GetCommand("SELECT ApplicationId, ApplicationDescription FROM Application WHERE ApplicationId = :ApplicationId " , 
            false);
         // Parameters are added only when the command has none, so a command that GetCommand
         // returns already set up keeps its existing parameter list.
         if (getCommand.IDbCommand.Parameters.Count==0) 
            getCommand.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("ApplicationId", DbType.AnsiString, 50));
         getCommand.SetParameter(0,rowApplication["ApplicationId"]);
         reader = getCommand.FetchData();

         if (getCommand.HasMoreRows) {
            RcdFound1 = 1;
            rowApplication["ApplicationId"] = dsDefault.Db.GetString(reader,0);
            rowApplication["ApplicationDescription"] = dsDefault.Db.GetString(reader,1);
            sMode1 = Gx_mode;
            Gx_mode = StatementType.Select;
            Gx_mode = sMode1;
         } else {
            RcdFound1 = 0;
         }
         reader.Close();
      }

      /// <summary>
      /// For update and delete, locks the database row and checks it still matches what was loaded.
      /// Oracle keeps the FOR UPDATE lock until the transaction commits or rolls back, and NOWAIT
      /// makes a row held by another session fail at once instead of waiting.
      /// </summary>
      private void CheckOptimisticConcurrencyApplication() {
         if(Gx_mode != StatementType.Insert) {
            IDataReader reader;
            ReadWriteCommand lockCommand = connDefault.GetCommand("SELECT ApplicationId, ApplicationDescription FROM Application WHERE ApplicationId = :ApplicationId  FOR UPDATE OF ApplicationDescription NOWAIT", 
               false);
            if (lockCommand.IDbCommand.Parameters.Count==0) 
               lockCommand.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("ApplicationId", DbType.AnsiString, 50));
            lockCommand.SetParameter(0,rowApplication["ApplicationId"]);
            reader = lockCommand.FetchData();

            if (lockCommand.Locked) {
               reader.Close();
               throw new ApplicationDataLockedException(
                  string.Format(System.Globalization.CultureInfo.InvariantCulture, resourceManager.GetString("lock"), resourceManagerTables.GetString("Application")));
            }
            // A missing row and a changed description both count as changed. For example, if
            // Billing was loaded and another session has since saved Billing v2,
            // ApplicationDataChangedException is thrown and nothing is written.
            if (!(lockCommand.HasMoreRows && Utils.StringUtil.ObjectStringEquals(m__ApplicationDescriptionOriginal, dsDefault.Db.GetString(reader,1)))) {
               reader.Close();
               throw new ApplicationDataChangedException(
                  string.Format(System.Globalization.CultureInfo.InvariantCulture, resourceManager.GetString("waschg"), resourceManagerTables.GetString("Application")));
            }
            reader.Close();
         }
      }

      /******************************************************************/
      /*                                                                */
      /*                O P E R A T I O N S   M E T H O D S             */
      /*                                                                */
      /******************************************************************/

      private void InsertApplication() {
         // For an insert the check does nothing when Gx_mode is Insert. The Updating event is
         // raised before the statement, so handlers see the row before it is written.
         CheckOptimisticConcurrencyApplication();
         AfterConfirmApplication();

         ReadWriteCommand insertCommand = connDefault.GetCommand("INSERT INTO Application (ApplicationId, ApplicationDescription) VALUES (:ApplicationId, :ApplicationDescription)", 
            false);

         // SetParameter works by position, so the order of Add here must match the order of the
         // SetParameter calls below.
         if (insertCommand.IDbCommand.Parameters.Count==0) {
            insertCommand.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("ApplicationId", DbType.AnsiString, 50));
            insertCommand.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("ApplicationDescription", DbType.AnsiString, 128));
         }

         // With AllowDuplicateKey set, a duplicate key is reported through DupKey and turned into
         // ApplicationDuplicateKeyException below.
         insertCommand.ErrorMask |= ErrorMask.AllowDuplicateKey;
         insertCommand.SetParameter(0,rowApplication["ApplicationId"]);
         insertCommand.SetParameter(1,rowApplication["ApplicationDescription"]);

         insertCommand.ExecuteStmt();
         if (insertCommand.DupKey) {
            throw new ApplicationDuplicateKeyException(resourceManager.GetString("noupdate"));
         }
         OnApplicationUpdated(new ApplicationEventArgs(rowApplication, StatementType.Insert));
         EndLevelApplication();
      }

      private void UpdateApplication() {
         CheckOptimisticConcurrencyApplication();
         AfterConfirmApplication();

         // Only the description is changed; the key in the WHERE clause identifies the row that
         // was locked by the concurrency check.
         ReadWriteCommand updateCommand = connDefault.GetCommand("UPDATE Application SET ApplicationDescription=:ApplicationDescription  WHERE ApplicationId = :ApplicationId", 
            false);
         // Here the description is parameter 0 and the key parameter 1, the same order in which
         // SetParameter fills them below.
         if (updateCommand.IDbCommand.Parameters.Count==0) {
            updateCommand.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("ApplicationDescription", DbType.AnsiString, 128));
            updateCommand.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("ApplicationId", DbType.AnsiString, 50));
         }
         updateCommand.SetParameter(0,rowApplication["ApplicationDescription"]);
         updateCommand.SetParameter(1,rowApplication["ApplicationId"]);

         updateCommand.ExecuteStmt();
         OnApplicationUpdated(new ApplicationEventArgs(rowApplication, StatementType.Update));
         EndLevelApplication();
      }

      private void Delete() {
         // Forces Delete mode so that the concurrency check runs and the Updating event reports a
         // delete whatever ReadRowApplication set.
         Gx_mode=StatementType.Delete;
         CheckOptimisticConcurrencyApplication();
         AfterConfirmApplication();

         ReadWriteCommand deleteCommand = connDefault.GetCommand("DELETE FROM Application  WHERE ApplicationId = :ApplicationId", 
            false);
         if (deleteCommand.IDbCommand.Parameters.Count==0) 
            deleteCommand.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("ApplicationId", DbType.AnsiString, 50));

         // With AllowForeignKey set, a foreign-key failure is reported through ForeignKeyError and
         // looked into by CheckDeleteErrorsApplication instead of being thrown directly.
         deleteCommand.ErrorMask |= ErrorMask.AllowForeignKey;
         deleteCommand.SetParameter(0,rowApplication["ApplicationId"]);

         deleteCommand.ExecuteStmt();
         if (deleteCommand.ForeignKeyError) {
            CheckDeleteErrorsApplication();
         }
         OnApplicationUpdated(new ApplicationEventArgs(rowApplication, StatementType.Delete));
         // Marks the working row deleted in the dataset after the database delete.
         rowApplication.Delete();
         sMode1 = Gx_mode;
         Gx_mode=StatementType.Delete;
         EndLevelApplication();
         Gx_mode = sMode1;
      }

      /******************************************************************/
      /*                                                                */
      /*             D Y N A M I C   F O R E I G N   K E Y   M E T H O D S */
      /*                                                                */
      /******************************************************************/

      private void CheckDeleteErrorsApplication() {
         IDataReader reader;
         // Looks for any Permission row that still refers to this ApplicationId; rownum <= 1 stops
         // Oracle after the first match, since one is enough to refuse the delete.
         ReadWriteCommand insDelCommand = connDefault.GetCommand("SELECT * FROM (SELECT PermissionId FROM Permission WHERE ApplicationId = :ApplicationId) WHERE rownum <= 1 " , 
            false);
         if (insDelCommand.IDbCommand.Parameters.Count==0) 
            insDelCommand.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("ApplicationId", DbType.AnsiString, 50));
         insDelCommand.SetParameter(0,rowApplication["ApplicationId"]);
         reader = insDelCommand.FetchData();

         if (insDelCommand.HasMoreRows) {
            reader.Close();
            // The message is built from the "del" resource string and the name of the table that
            // blocked the delete.
            throw new PermissionInvalidDeleteException(
                  string.Format(resourceManager.GetString("del"),"Permission"));
         }
         reader.Close();
      }

      /******************************************************************/
      /*                                                                */
      /*                      E N D   L E V E L                         */
      /*                                                                */
      /******************************************************************/

      private void EndLevelApplication() {
         // Runs after each successful write so that the next row starts unmodified.
         IsModified = 0;
      }


      /******************************************************************/
      /*                                                                */
      /*                         S C A N   M O D E                      */
      /*                                                                */
      /******************************************************************/

      private void ScanByApplicationId(int startRow, int maxRows) {
         // Filters on the key taken from the working row; the paging branches below are the same
         // as in ScanStartApplication.
         m_WhereString = " WHERE TM1.ApplicationId = :ApplicationId";
         // A negative maxRows means no limit. With startRow 0 and maxRows 10, rownum <= 10 keeps
         // the first ten rows. With startRow 20 and maxRows 10, the inner query keeps rows 1 to 30
         // and the outer one keeps rnum 21 to 30.
         if (maxRows >= 0) {
            if (startRow == 0) {
               scmdbuf = @"SELECT * FROM ( SELECT " + m_SelectString1 + @" FROM Application TM1" + m_WhereString + @" ORDER BY TM1.ApplicationId) WHERE rownum <= " + (startRow + maxRows);
            } else {
               scmdbuf = @"SELECT * FROM ( SELECT a.*, rownum rnum FROM ( SELECT " + m_SelectString1 + @" FROM Application TM1" + m_WhereString + @" ORDER BY TM1.ApplicationId) a WHERE rownum <= " + (startRow + maxRows) + @" ) WHERE rnum > " + startRow;
            }
         } else {
            scmdbuf = @"SELECT " + m_SelectString1 + @" FROM Application TM1" + m_WhereString + @" ORDER BY TM1.ApplicationId ";
         }
         cmApplicationSelect4 = connDefault.GetCommand(scmdbuf,
            false);
         if (cmApplicationSelect4.IDbCommand.Parameters.Count==0) 
            cmApplicationSelect4.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("ApplicationId", DbType.AnsiString, 50));
         // The key comes from the working row that FillByApplicationId prepared before the scan.
         cmApplicationSelect4.SetParameter(0,rowApplication["ApplicationId"]);
         ApplicationSelect4 = cmApplicationSelect4.FetchData();
         // RcdFound1 is reset so that only a fetched row can set it. The code checks HasMoreRows
         // right after FetchData without calling Read, so the first record is treated as already
         // current.
         RcdFound1 = 0;
         ScanLoadApplication();
         LoadDataApplication(maxRows);
      }

      private void ScanStartApplication(int startRow, int maxRows) {
         // An empty filter scans the whole table, so the query has no parameter to add.
         m_WhereString = "";
         if (maxRows >= 0) {
            if (startRow == 0) {
               scmdbuf = @"SELECT * FROM ( SELECT " + m_SelectString1 + @" FROM Application TM1" + m_WhereString + @" ORDER BY TM1.ApplicationId) WHERE rownum <= " + (startRow + maxRows);
            } else {
               scmdbuf = @"SELECT * FROM ( SELECT a.*, rownum rnum FROM ( SELECT " + m_SelectString1 + @" FROM Application TM1" + m_WhereString + @" ORDER BY TM1.ApplicationId) a WHERE rownum <= " + (startRow + maxRows) + @" ) WHERE rnum > " + startRow;
            }
         } else {
            scmdbuf = @"SELECT " + m_SelectString1 + @" FROM Application TM1" + m_WhereString + @" ORDER BY TM1.ApplicationId ";
         }
         cmApplicationSelect4 = connDefault.GetCommand(scmdbuf,
            false);
         ApplicationSelect4 = cmApplicationSelect4.FetchData();
         RcdFound1 = 0;
         ScanLoadApplication();
         LoadDataApplication(maxRows);
      }

      private void ScanNextApplication() {
         // Advances the reader and records whether a record is now current; ScanLoadApplication
         // then copies it or leaves RcdFound1 at 0.
         cmApplicationSelect4.HasMoreRows = ApplicationSelect4.Read();
         RcdFound1 = 0;
         ScanLoadApplication();
      }

      private void ScanLoadApplication() {
         // Copies the current record into the working row in place and sets RcdFound1 to 1; the
         // row is not added to the table here.
         Gx_mode = StatementType.Select;
         if (cmApplicationSelect4.HasMoreRows) {
            RcdFound1 = 1;
            rowApplication["ApplicationId"] = dsDefault.Db.GetString(ApplicationSelect4,0);
            rowApplication["ApplicationDescription"] = dsDefault.Db.GetString(ApplicationSelect4,1);
         }
      }

      private void ScanEndApplication() {
         // Ends the scan. The reader has to be closed before the connection is used for another
         // command.
         ApplicationSelect4.Close();
      }

      /******************************************************************/
      /*                                                                */
      /*                E V E N T S   M E T H O D S                     */
      /*                                                                */
      /******************************************************************/

      private void AfterConfirmApplication() {
         // Raises ApplicationUpdating with the working row and the current statement kind, before
         // the write statement is executed.
         OnApplicationUpdating(new ApplicationEventArgs(rowApplication, Gx_mode));
      }

      /******************************************************************/
      /*                                                                */
      /*            T A B L E   L O A D   M E T H O D S                 */
      /*                                                                */
      /******************************************************************/

      private void CreateNewRowApplication() {
         // The new row is detached; it joins the table only when AddRowApplication is called.
         rowApplication = ApplicationSet.Application.NewApplicationRow();
      }

      private void LoadChildApplication(int startRow, int maxRows) {
         CreateNewRowApplication();
         // EnforceConstraints is saved and restored around the load so that the load leaves the
         // dataset's setting as it found it.
         bool oldValue = ApplicationSet.EnforceConstraints;

         // BeginLoadData turns off notifications, index maintenance and constraints while the rows
         // are added; EndLoadData turns them back on and checks the loaded rows.
         ApplicationSet.Application.BeginLoadData();

         ScanStartApplication(startRow, maxRows);

         ApplicationSet.Application.EndLoadData();
         ApplicationSet.EnforceConstraints = oldValue;
      }

      /// <summary>
      /// Adds each fetched record to the table until the reader is exhausted or maxRows rows have
      /// been added. For example, with maxRows 2 and three records: add the first, read the second,
      /// add it, rowCount is 2, and the loop stops.
      /// </summary>
      private void LoadDataApplication(int maxRows) {
         int rowCount=0;
         if (RcdFound1!=0) {
            ScanLoadApplication();
            // Each pass adds the filled row, starts a fresh detached row and moves the reader on;
            // a maxRows of -1 never equals rowCount, so the loop runs to the end of the results.
            while (RcdFound1!=0 && rowCount!=maxRows) {
               rowCount++;
               LoadRowApplication();
               CreateNewRowApplication();
               ScanNextApplication();
            }
         }

         // The final read leaves RcdFound1 at 0, so it is set back to 1 to tell callers such as
         // FillByApplicationId that at least one record was loaded.
         if (rowCount > 0) {
            RcdFound1 = 1;
         }
         ScanEndApplication();
         if (ApplicationSet.Application.Count > 0) {
            // The working row is left on the last row in the table, which after a single-key load
            // is the record just read.
            rowApplication = ApplicationSet.Application[ApplicationSet.Application.Count - 1];
         }
      }

      /// <summary>
      /// Unlike LoadChildApplication it does not create a new row, because the scan needs the
      /// working row that already holds the key.
      /// </summary>
      private void LoadByApplicationId(int startRow, int maxRows) {
         bool oldValue = ApplicationSet.EnforceConstraints;

         ApplicationSet.Application.BeginLoadData();

         ScanByApplicationId(startRow, maxRows);

         ApplicationSet.Application.EndLoadData();
         ApplicationSet.EnforceConstraints = oldValue;

         if(ApplicationSet.Application.Count > 0){
            rowApplication = ApplicationSet.Application[ApplicationSet.Application.Count - 1];
         }
      }

      private void AddRowApplication() {
         ApplicationSet.Application.AddApplicationRow(rowApplication);
      }

      public event ApplicationUpdateEventHandler ApplicationUpdated {
         // Synchronized makes add and remove take a lock on this instance, so concurrent
         // subscriptions do not lose each other's handlers.
         [MethodImpl(MethodImplOptions.Synchronized)]
         add {
            applicationUpdatedHandler += value;
         }
         [MethodImpl(MethodImplOptions.Synchronized)]
         remove {
            applicationUpdatedHandler -= value;
         }
      }

      private void OnApplicationUpdated(ApplicationEventArgs e) {
         // Nothing is raised when there are no subscribers.
         if (applicationUpdatedHandler != null) {
            applicationUpdatedHandler(this, e);
         }
      }

      public event ApplicationUpdateEventHandler ApplicationUpdating {
         [MethodImpl(MethodImplOptions.Synchronized)]
         add {
            applicationUpdatingHandler += value;
         }
         [MethodImpl(MethodImplOptions.Synchronized)]
         remove {
            applicationUpdatingHandler -= value;
         }
      }

      private void OnApplicationUpdating(ApplicationEventArgs e) {
         if (applicationUpdatingHandler != null) {
            applicationUpdatingHandler(this, e);
         }
      }

      /// <summary>
      /// Disposes the store built by InitializeMembers; each public entry point creates a new one,
      /// so a disposed store is not used again.
      /// </summary>
      protected void Cleanup() {
         dsDefault.Dispose();
      }

      /******************************************************************/
      /*                                                                */
      /*                        I N I T I A L I Z E                     */
      /*                                                                */
      /******************************************************************/

      private void Initialize() {
         // Resets every per-call field, so a fresh state is in place before each operation.
         resourceManager = Utils.ResourceManager.Instance;
         resourceManagerTables = new ResourceManager("Vallevan.Tables", Assembly.GetExecutingAssembly());
         RcdFound1 = 0;
         scmdbuf = "";
         recordCount = 0;
         _Gxremove = false;
         // A new object is used as the starting original value; it is replaced by
         // ReadRowApplication before any comparison.
         m__ApplicationDescriptionOriginal = new object();
         IsModified = 0;
         m_WhereString = "";
         // A transaction the caller set explicitly is kept. When none is set, or the current one
         // came from the thread slot, the slot's present value is taken and remembered.
         if (this.Transaction == null || this.Transaction == m_SlotTransaction) {
            this.Transaction = m_SlotTransaction = (IDbTransaction)Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
         }
      }
   }
}
