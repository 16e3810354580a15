/*
 * Loads users and their role links from the User, RoleUser and Role tables into a typed
 * UserRolesDataSet, and writes changed user rows back, with their role links, inside one database
 * transaction. Each public Fill method first asks the library cache for a stored result. Only on a
 * miss does it build a fresh data store, open a connection, run a scan and cache the filled set.
 * Reads share one user cursor: a Scan method opens it, LoadDataUser skips and loads rows, and each
 * loaded user pulls its role links through a second cursor. Update walks the changed user rows,
 * checks each against the locked database row, hashes new passwords, writes the row and then its
 * role links. All steps pass their state through instance fields such as rowUser, rowRoleUser,
 * Gx_mode and the record-found flags, so calls on one instance depend on running one at a time.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Odbc;
using System.Runtime.Serialization;
using System.Globalization;
using System.Threading;
using System.Resources;
using System.Reflection;
using Vallevan.Data;
using Vallevan.Utils;

using Vallevan.EnterpriseLibrary.Security.Database.DataSets;
#region Custom Usings
using Vallevan.Caching;
using Vallevan;
#endregion

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries
{
	/// <summary>
	/// Every SQL text here binds values by position through ? placeholders, so the order in which
	/// parameters are added and set on each command must match the order of the placeholders in its
	/// statement.
	/// </summary>
	public class UserRolesDataAdapter : IDataAdapter, IUserRolesDataAdapter
	{
		/// <summary>
		/// The data set the current call fills or saves. InitializeMembers replaces it with a new
		/// empty set, so each public call assigns the caller's set only after initializing.
		/// </summary>
		private UserRolesDataSet UserRolesSet;
		/// <summary>
		/// Passed to GetReadWriteConnection on every call; when left null, Initialize fills it from
		/// the thread's transaction slot.
		/// </summary>
		private IDbTransaction daCurrentTransaction;
		/// <summary>
		/// Remembers the transaction last taken from the thread slot, so Initialize can tell a
		/// caller-set transaction from one it picked up itself.
		/// </summary>
		private IDbTransaction m_SlotTransaction;
		/// <summary>
		/// Working role link row: scans copy column values into it, and saves point it at each
		/// changed link in turn.
		/// </summary>
		private UserRolesDataSet.RoleUserRow rowRoleUser;
		/// <summary>
		/// Working user row: the key-holding row for keyed fills, the target of each scan, and
		/// during Update the changed row being saved.
		/// </summary>
		private UserRolesDataSet.UserRow rowUser;
		/// <summary>
		/// Stays null until GetFillParameters creates it; while null, Fill(UserRolesDataSet) loads
		/// every user.
		/// </summary>
		private DbParameter[] fillDataParameters;
		/// <summary>
		/// 1 while the user cursor stands on a row, 0 once it has run out; load loops stop on 0,
		/// and FillByUserId reads it to report whether the user exists.
		/// </summary>
		private short RcdFound7;
		/// <summary>
		/// The same flag for the role link cursor; LoadDataRoleuser loops while it is 1.
		/// </summary>
		private short RcdFound6;
		private short IsModified;
		/// <summary>
		/// Holds the result of the last count query and is the value the count methods return.
		/// </summary>
		private int recordCount;
		private string scmdbuf;
		/// <summary>
		/// WHERE clause of the last built user scan, empty for the full scan.
		/// </summary>
		private string m_WhereString;
		/// <summary>
		/// True when the user row being saved was deleted; set by ReadRowUser and picks the Delete
		/// branch in Update.
		/// </summary>
		private bool _Gxremove;
		/// <summary>
		/// True when the role link being saved was deleted; set by ReadRowRoleuser and picks
		/// DeleteRoleuser.
		/// </summary>
		private bool _Gxremove41;
		/// <summary>
		/// Carries a mismatch found in one comparison group of CheckOptimisticConcurrencyUser into
		/// the next group, so the throw in the last group fires for any mismatch.
		/// </summary>
		private bool _Condition;
		/// <summary>
		/// Password bytes as stored before this save. It is an empty array for added rows and for a
		/// DBNull original. BeforeUpdateUser compares the current password with it to decide
		/// whether to hash.
		/// </summary>
		private byte[] m__UserPasswordPrevious;
		/// <summary>
		/// Pairs each row whose password was hashed during this Update with its password before
		/// hashing. After a rollback, Update writes these back, so the row again holds the plain
		/// value. Example: "pw" is hashed to H, the commit fails, and the row holds "pw" again
		/// rather than H.
		/// </summary>
		private List<KeyValuePair<UserRolesDataSet.UserRow, byte[]>> m__UserPasswordsBeforeHash = new List<KeyValuePair<UserRolesDataSet.UserRow, byte[]>>();
		/// <summary>
		/// This and the following fields hold the values each column had when the row was loaded,
		/// captured by ReadRowUser. CheckOptimisticConcurrencyUser compares them with the locked
		/// database row.
		/// </summary>
		private object m__UserFullNameOriginal;
		private object m__UserNameOriginal;
		private object m__UserPasswordOriginal;
		private object m__UserCanLoginOriginal;
		private object m__UserCommentOriginal;
		private object m__UserCreationDateOriginal;
		private object m__UserEmailOriginal;
		private object m__UserIsApprovedOriginal;
		private object m__UserLastActivityDateOriginal;
		private object m__UserLastLockoutDateOriginal;
		private object m__UserLastLoginDateOriginal;
		private object m__UserPasswordQuestionOriginal;
		private object m__UserPasswordAnswerOriginal;
		private object m__UserLastPasswordChangedDateOriginal;

		#region Custom Members
#endregion

		#region Main Methods

		/// <summary>
		/// Runs at the start of every call that touches the database, in this order: a new empty
		/// data set, then Initialize (resources, reset fields, transaction pick-up), then a new OLE
		/// DB data store on the configured connection string. Each call pairs it with Cleanup,
		/// which disposes that store.
		/// </summary>
		private void InitializeMembers()
		{
			UserRolesSet = new UserRolesDataSet();
			Initialize();
			this.dsDefault = new Vallevan.Data.DataStore(new Vallevan.Data.ISeriesOleDbHandler(), "System.Data.OleDb", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
		}
		
		/// <summary>
		/// Setting this before a call makes the adapter's connection use that transaction;
		/// Initialize keeps a caller-set value.
		/// </summary>
		public IDbTransaction Transaction
		{
			get
			{
				return daCurrentTransaction;
			}
			set
			{
				this.daCurrentTransaction = value;
			}
		}

		/// <summary>
		/// Always reports Passthrough; the setter discards whatever it is given.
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
		/// Always reports Ignore; the setter discards its value.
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
		/// Builds a new empty collection on each read, so mappings added through it are not kept.
		/// </summary>
		public ITableMappingCollection TableMappings
		{
			get
			{
				DataTableMappingCollection collection = new DataTableMappingCollection();
				return collection;
			}
		}
		
		/// <summary>
		/// Touches no database and ignores schemaType: it returns the tables already in the set, in
		/// their order in the Tables collection.
		/// </summary>
		public virtual DataTable[] FillSchema(DataSet dataSet,SchemaType schemaType)
		{
			DataTable[] tables = new DataTable[dataSet.Tables.Count];

			dataSet.Tables.CopyTo(tables, 0);
			return tables;
		}

		/// <summary>
		/// The UserId column must hold a boxed int: unboxing a long or decimal to int throws
		/// InvalidCastException.
		/// </summary>
		public virtual int Fill(UserRolesDataSet dataSet, IDataRecord dataRecord)
		{
			return Fill(dataSet, (int)dataRecord["UserId"]);
		}

		public virtual int Fill(UserRolesDataSet dataSet, DataRow dataRecord)
		{
			return Fill(dataSet, (int)dataRecord["UserId"]);
		}

		/// <summary>
		/// Loads one user through FillByUserId and throws UserNotFoundException when it reports
		/// false. The message is the "inex" resource formatted with the User table's display name.
		/// Returns 0 on success.
		/// </summary>
		public virtual int Fill(UserRolesDataSet dataSet, int userId)
		{
			if (!FillByUserId(dataSet, userId))
				throw new UserNotFoundException(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("inex"), resourceManagerTables.GetString("User")));
			return 0;
		}

		/// <summary>
		/// Three paths in order: a UserId set on the fill parameters loads only that user; a cache
		/// hit returns at once; otherwise every user is scanned. The -1 arguments mean no skip and
		/// no limit, because LoadDataUser skips only while startRow &gt; 0 and stops only when its
		/// count equals maxRows.
		/// </summary>
		public virtual int Fill(UserRolesDataSet dataSet)
		{
			if (fillDataParameters != null && fillDataParameters[0].Value != null)
			{
				// When fill parameters were prepared through GetFillParameters and a value set, the
				// first value is treated as a UserId, and only that user is loaded.
				Fill(dataSet,int.Parse(fillDataParameters[0].Value.ToString()));
				return 0;
			}
			// A hit under the "Fill" key returns 0 without opening a connection or touching the
			// data set's change state.
			if (EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "Fill", FillMethod.Fill, new string[0], new object[0]))
				return 0;
			try
			{
				// InitializeMembers sits inside the try block, so Cleanup disposes the data store
				// even when connecting or scanning fails.
				InitializeMembers();

				this.connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				this.UserRolesSet = dataSet;
				LoadChildUser(-1, -1);
				// Marks the loaded rows Unchanged, so a later Update on this set does not take
				// them for new rows and insert them again.
				dataSet.AcceptChanges();
				EnterpriseLibrary.Instance.GetCache().Add(dataSet, "Fill", FillMethod.Fill, new string[0], new object[0], Configuration.Cache.PrettyOften);
				return 0;
			}
			finally
			{
				Cleanup();
			}
		}

		/// <summary>
		/// Returns true when the user was found or served from cache, and false otherwise; it
		/// throws nothing for a missing user. The key travels in a new detached row whose UserId
		/// the scan binds as its parameter.
		/// </summary>
		public virtual bool FillByUserId(UserRolesDataSet dataSet,int userId)
		{
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet,"FillByUserId",FillMethod.Key,new string[] {"UserId"},new object[] {userId}))
			{
				InitializeMembers();

				this.connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				this.UserRolesSet = dataSet;
				// NewUserRow does not add the row to the table; it joins the table only if the
				// scan finds the user, because the scan copies the database values into this same
				// row before LoadRowUser adds it.
				this.rowUser = UserRolesSet.User.NewUserRow();
				this.rowUser.UserId = userId;
				try
				{
					LoadByUserId(-1,-1);
					dataSet.AcceptChanges();
					if (RcdFound7 != 0)
						EnterpriseLibrary.Instance.GetCache().Add(dataSet,"FillByUserId",FillMethod.Key,new string[] {"UserId"},new object[] {userId}, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
				// RcdFound7 is checked only after a real query. A cache hit returns true without
				// it, because only loads that found the row are cached.
				if (RcdFound7 == 0)
					return false;
				
			}
			return true;
		}

		/// <summary>
		/// Loads every user whose UserName equals the argument. The result is cached even when
		/// nothing matches, so a repeated call with the same name is served from cache. Always
		/// returns 0.
		/// </summary>
		public virtual int FillByUserName(UserRolesDataSet dataSet,string userName)
		{
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet,"FillByUserName",FillMethod.KeyNotUnique,new string[] {"UserName"},new object[] {userName}))
			{
				InitializeMembers();

				this.connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				this.UserRolesSet = dataSet;
				this.rowUser = UserRolesSet.User.NewUserRow();
				this.rowUser.UserName = userName;
				try
				{
					LoadByUserName(-1,-1);
					dataSet.AcceptChanges();
					EnterpriseLibrary.Instance.GetCache().Add(dataSet,"FillByUserName",FillMethod.KeyNotUnique,new string[] {"UserName"},new object[] {userName}, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

		/// <summary>
		/// Same search by name, paged: startRow matching rows are skipped in UserId order, then at
		/// most maxRows are loaded. Example: startRow 10 and maxRows 5 load the 11th to 15th
		/// matches. Both numbers are part of the cache key.
		/// </summary>
		public virtual int FillPageByUserName(UserRolesDataSet dataSet,string userName, int startRow, int maxRows)
		{
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet,"FillPageByUserName",FillMethod.KeyPage,new string[] {"UserName"},new object[] {userName}, startRow, maxRows))
			{
				InitializeMembers();

				this.connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				this.UserRolesSet = dataSet;
				this.rowUser = UserRolesSet.User.NewUserRow();
				this.rowUser.UserName = userName;
				try
				{
					LoadByUserName(startRow, maxRows);
					dataSet.AcceptChanges();
					EnterpriseLibrary.Instance.GetCache().Add(dataSet,"FillPageByUserName",FillMethod.KeyPage,new string[] {"UserName"},new object[] {userName},startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

		/// <summary>
		/// Counts matching users without filling a data set and without consulting the cache.
		/// </summary>
		public virtual int GetRecordCountByUserName(string userName)
		{
			try
			{
				InitializeMembers();
				return GetInternalRecordCountByUserName(userName);
			}
			finally
			{
				Cleanup();
			}
		}

		/// <summary>
		/// Parameters are added only when the command has none yet, then set by position. A NULL
		/// count reads as 0.
		/// </summary>
		private int GetInternalRecordCountByUserName(string userName)
		{
			this.connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			this.cmUserSelect1 = connDefault.GetNewCommand(sSelect1,false);
			if (cmUserSelect1.IDbCommand.Parameters.Count == 0)
				cmUserSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserName", DbType.AnsiString,255));
			cmUserSelect1.SetParameter(0, userName);
			this.UserSelect1 = cmUserSelect1.FetchData();
			recordCount = UserSelect1.IsDBNull(0)?0:UserSelect1.GetInt32(0);
			UserSelect1.Close();
		
			return recordCount;
		}

		/// <summary>
		/// Loads every user whose UserEmail equals the argument and caches the result, empty or
		/// not. Always returns 0.
		/// </summary>
		public virtual int FillByUserEmail(UserRolesDataSet dataSet,string userEmail)
		{
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet,"FillByUserEmail",FillMethod.KeyNotUnique,new string[] {"UserEmail"},new object[] {userEmail}))
			{
				InitializeMembers();

				this.connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				this.UserRolesSet = dataSet;
				this.rowUser = UserRolesSet.User.NewUserRow();
				this.rowUser.UserEmail = userEmail;
				try
				{
					LoadByUserEmail(-1,-1);
					dataSet.AcceptChanges();
					EnterpriseLibrary.Instance.GetCache().Add(dataSet,"FillByUserEmail",FillMethod.KeyNotUnique,new string[] {"UserEmail"},new object[] {userEmail}, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

		/// <summary>
		/// Paged form of the e-mail search, with the same skip-then-take rule as
		/// FillPageByUserName.
		/// </summary>
		public virtual int FillPageByUserEmail(UserRolesDataSet dataSet,string userEmail, int startRow, int maxRows)
		{
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet,"FillPageByUserEmail",FillMethod.KeyPage,new string[] {"UserEmail"},new object[] {userEmail}, startRow, maxRows))
			{
				InitializeMembers();

				this.connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				this.UserRolesSet = dataSet;
				this.rowUser = UserRolesSet.User.NewUserRow();
				this.rowUser.UserEmail = userEmail;
				try
				{
					LoadByUserEmail(startRow, maxRows);
					dataSet.AcceptChanges();
					EnterpriseLibrary.Instance.GetCache().Add(dataSet,"FillPageByUserEmail",FillMethod.KeyPage,new string[] {"UserEmail"},new object[] {userEmail},startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

		/// <summary>
		/// Counts users with this e-mail, with no cache and no data set.
		/// </summary>
		public virtual int GetRecordCountByUserEmail(string userEmail)
		{
			try
			{
				InitializeMembers();
				return GetInternalRecordCountByUserEmail(userEmail);
			}
			finally
			{
				Cleanup();
			}
		}

		/// <summary>
		/// Uses SetParameterString for the e-mail, as the e-mail scans do, while the name count
		/// binds with SetParameter.
		/// </summary>
		private int GetInternalRecordCountByUserEmail(string userEmail)
		{
			this.connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			this.cmUserSelect2 = connDefault.GetNewCommand(sSelect2,false);
			if (cmUserSelect2.IDbCommand.Parameters.Count == 0)
				cmUserSelect2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserEmail", DbType.AnsiString,256));
			cmUserSelect2.SetParameterString(0, userEmail);
			this.UserSelect2 = cmUserSelect2.FetchData();
			recordCount = UserSelect2.IsDBNull(0)?0:UserSelect2.GetInt32(0);
			UserSelect2.Close();
		
			return recordCount;
		}

		/// <summary>
		/// A typed set is filled directly. Any other DataSet receives the User and RoleUser tables
		/// by filling a new typed set and merging it in, so the caller's set gains those tables and
		/// rows.
		/// </summary>
		public virtual int Fill( System.Data.DataSet dataSet )
		{
			this.UserRolesSet = dataSet as UserRolesDataSet;
			if (this.UserRolesSet != null)
				return Fill(this.UserRolesSet);
			this.UserRolesSet = new UserRolesDataSet();
			Fill(this.UserRolesSet);
			dataSet.Merge(this.UserRolesSet);
			return 0;
		}

		/// <summary>
		/// Pages through all users in UserId order with the skip-then-take rule of LoadDataUser,
		/// caching each page under its startRow and maxRows.
		/// </summary>
		public virtual int FillPage(UserRolesDataSet dataSet, int startRow, int maxRows)
		{
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet,"FillPage",FillMethod.FillPage, new string[0], new object[0], startRow, maxRows))
			{
				InitializeMembers();

				this.connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				this.UserRolesSet = dataSet;
				try
				{
					LoadChildUser(startRow, maxRows);
					dataSet.AcceptChanges();
					EnterpriseLibrary.Instance.GetCache().Add(dataSet,"FillPage",FillMethod.FillPage, new string[0], new object[0], startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

		/// <summary>
		/// Counts all users, with no cache.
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
			this.connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			this.cmUserSelect3 = connDefault.GetNewCommand(sSelect3,false);
			this.UserSelect3 = cmUserSelect3.FetchData();
			recordCount = UserSelect3.IsDBNull(0)?0:UserSelect3.GetInt32(0);
			UserSelect3.Close();
		
			return recordCount;
		}

		/// <summary>
		/// Creates the one Int32 UserId parameter once, through the OLE DB provider factory, and
		/// returns the same array on every call. A caller sets its Value to make
		/// Fill(UserRolesDataSet) load only that user.
		/// </summary>
		public virtual IDataParameter[] GetFillParameters()
		{
			if (fillDataParameters == null)
			{
				DbProviderFactory dataProvider = DbProviderFactories.GetFactory("System.Data.OleDb");
				DbParameter paramUserId_1 = dataProvider.CreateParameter();
				paramUserId_1.ParameterName = "UserId";
				paramUserId_1.DbType = DbType.Int32;

				fillDataParameters=new DbParameter[] {paramUserId_1};
			}
			return fillDataParameters;
		}

		/// <summary>
		/// Saves one typed set in a single transaction. Only rows of the User table drive the loop;
		/// the role links of a user are written while that user row is saved. A change to a link
		/// therefore takes effect when its user row is also changed. A set that is not a
		/// UserRolesDataSet throws ArgumentException with the "nulldset" resource text.
		/// </summary>
		public virtual int Update(System.Data.DataSet dataSet)
		{
			InitializeMembers();
			this.UserRolesSet = dataSet as UserRolesDataSet;
			this.connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			if (UserRolesSet != null)
			{
				try
				{
					connDefault.BeginTransaction();
					// Emptied at the start so a rollback restores only passwords hashed during
					// this call.
					m__UserPasswordsBeforeHash.Clear();

					foreach (UserRolesDataSet.UserRow rowUser in UserRolesSet.User)
					{
						// Copied into the field because every helper below reads and replaces
						// this.rowUser rather than taking a parameter.
						this.rowUser = rowUser;
						if (Vallevan.Data.Helpers.IsRowChanged(rowUser))
						{
							// Must run before the branch: it sets Gx_mode, captures the original
							// values and sets _Gxremove, which chooses between Delete and
							// UpdateUser.
							ReadRowUser();
							if ( this.rowUser.RowState == DataRowState.Added ) { 
								InsertUser();
							} else { 
								if (_Gxremove) {
									Delete();
								} else {
									UpdateUser();
								}
							} 
						}
					}
					// The cache is refreshed and the changes are accepted only after the commit, so
					// a failed commit leaves the pending changes in the data set.
					connDefault.Commit();
					EnterpriseLibrary.Instance.GetCache().Update(UserRolesSet,Configuration.Cache.PrettyOften);
					dataSet.AcceptChanges();
				}
				catch (Exception)
				{
					// Rolls the database back, then puts the plain passwords back into their rows.
					// AcceptChanges has not run, so the rows keep their pending changes and the
					// same set can be saved again. The bare throw keeps the original exception and
					// its stack.
					connDefault.Rollback();
					foreach (KeyValuePair<UserRolesDataSet.UserRow, byte[]> entry in m__UserPasswordsBeforeHash)
						entry.Key.UserPassword = entry.Value;
					m__UserPasswordsBeforeHash.Clear();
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

		/// <summary>
		/// Called only after a scan, while Gx_mode is Select, so OnLoadActionsRoleuser leaves the
		/// loaded RoleName unchanged; the row is then added to the RoleUser table.
		/// </summary>
		private void LoadRowRoleuser ()
		{  
			OnLoadActionsRoleuser();
			AddRowRoleuser();
		}

		#endregion

		#region Core Method

		/// <summary>
		/// The current values of a deleted DataRow cannot be read, as ADO.NET throws
		/// DeletedRowInaccessibleException. A deleted link is therefore swapped for a clone of its
		/// original values before its key is used.
		/// </summary>
		private void ReadRowRoleuser()
		{
			Gx_mode = Mode.FromRowState(rowRoleUser.RowState);
			_Gxremove41 = rowRoleUser.RowState == DataRowState.Deleted;
			if (_Gxremove41)
			{
				rowRoleUser = (UserRolesDataSet.RoleUserRow) Vallevan.Utils.DataSetUtil.CloneOriginalDataRow(rowRoleUser);
			}
		}

		#endregion

		#region Load methods

		/// <summary>
		/// Rewrites RoleName with StringUtil.ToSentenceCase only for Insert or Update mode, and
		/// leaves a null name alone.
		/// </summary>
		private void OnLoadActionsRoleuser() {
			if (!rowRoleUser.IsRoleNameNull()) 
			{
				if (Gx_mode == StatementType.Insert || Gx_mode == StatementType.Update)
					rowRoleUser.RoleName = StringUtil.ToSentenceCase(rowRoleUser.RoleName);
			}
		}

		#endregion

		#region Extended Validation methods

		/// <summary>
		/// Before a link is written, its RoleName is converted as on load and looked up in Role.
		/// The found RoleId overwrites the link's RoleId, so the name decides which role is linked.
		/// A missing role throws RoleForeignKeyNotFoundException. A null name is replaced by an
		/// empty string and the RoleId is kept.
		/// </summary>
		private void CheckExtendedTableRoleuser() {
			if (!rowRoleUser.IsRoleNameNull())
			{
				if (Gx_mode == StatementType.Insert || Gx_mode == StatementType.Update)
					 rowRoleUser.RoleName = StringUtil.ToSentenceCase(rowRoleUser.RoleName);
			}
			if (!rowRoleUser.IsRoleNameNull() )
			{ 
				IDataReader UserRolesDataAdapter1;
				ReadWriteCommand cmdtmp = connDefault.GetNewCommand(sSelect4 ,false);
				if (cmdtmp.IDbCommand.Parameters.Count == 0)
					cmdtmp.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleName", DbType.AnsiString,255));
				// The lookup runs with the name after conversion.
				cmdtmp.SetParameter(0, rowRoleUser["RoleName"]);
				UserRolesDataAdapter1= cmdtmp.FetchData();
				if (!cmdtmp.HasMoreRows)
				{
					// The reader is closed before throwing, since the throw leaves the method and
					// nothing else would close it.
					UserRolesDataAdapter1.Close();
					throw new RoleForeignKeyNotFoundException(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("inex"),resourceManagerTables.GetString("Role")));
				}
				rowRoleUser["RoleId"] = dsDefault.Db.GetInt32(UserRolesDataAdapter1,0);
				UserRolesDataAdapter1.Close();
			}
			else
				rowRoleUser["RoleName"] = "";
		}

		#endregion

		#region Concurrency Check methods

		/// <summary>
		/// Skipped for inserts. For other modes it reads the link with FOR UPDATE. A locked row
		/// throws RoleUserDataLockedException, and a row no longer present throws
		/// RoleUserDataChangedException. A link holds only its two keys, so existence is the whole
		/// check.
		/// </summary>
		private void CheckOptimisticConcurrencyRoleuser()
		{
			if (Gx_mode != StatementType.Insert)
			{
				IDataReader UserRolesDataAdapter2;
				ReadWriteCommand cmdtmp = connDefault.GetNewCommand(sSelect5 ,false);
				if (cmdtmp.IDbCommand.Parameters.Count == 0)
				{
					cmdtmp.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId", DbType.Int32));
					cmdtmp.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserId", DbType.Int32));
				}
				cmdtmp.SetParameter(0, rowRoleUser["RoleId"]);
				cmdtmp.SetParameter(1, rowRoleUser["UserId"]);
				UserRolesDataAdapter2 = cmdtmp.FetchData();
				if (cmdtmp.Locked)
				{
					UserRolesDataAdapter2.Close();
					throw new RoleUserDataLockedException(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("lock"), resourceManagerTables.GetString("RoleUser")));
				}
				if (!cmdtmp.HasMoreRows)
				{
					UserRolesDataAdapter2.Close();
					throw new RoleUserDataChangedException(string.Format(CultureInfo.InvariantCulture,resourceManager.GetString("waschg"), resourceManagerTables.GetString("RoleUser")));
				}
				UserRolesDataAdapter2.Close();
			}
		}

		#endregion

		#region Insert, Update and Delete Methods

		/// <summary>
		/// Order: concurrency check (a no-op in Insert mode), RoleId resolved from RoleName,
		/// Updating event, INSERT, Updated event. Because the event runs before the parameters are
		/// set, a handler's change to the row reaches the INSERT. A duplicate pair is read from
		/// cmdtmp.DupKey after execution and turned into RoleUserDuplicateKeyException.
		/// </summary>
		private void InsertRoleuser()
		{
			CheckOptimisticConcurrencyRoleuser();

			CheckExtendedTableRoleuser();

			AfterConfirmRoleuser();

			ReadWriteCommand cmdtmp = connDefault.GetNewCommand(sSelect6,false);
			if (cmdtmp.IDbCommand.Parameters.Count == 0)
			{
				cmdtmp.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserId", DbType.Int32));
				cmdtmp.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId", DbType.Int32));
			}
			cmdtmp.ErrorMask |= Vallevan.Data.ErrorMask.DupKey;
			cmdtmp.SetParameter(0, rowRoleUser["UserId"]);
			cmdtmp.SetParameter(1, rowRoleUser["RoleId"]);
			cmdtmp.ExecuteStmt();
			if (cmdtmp.DupKey)
				throw new RoleUserDuplicateKeyException(resourceManager.GetString("noupdate"));
			OnRoleUserUpdated(new RoleUserEventArgs(this.rowRoleUser, StatementType.Insert));
		}

		/// <summary>
		/// Runs no write statement: it checks that the link still exists, resolves RoleId from
		/// RoleName and raises the Updating and Updated events.
		/// </summary>
		private void UpdateRoleuser()
		{
			CheckOptimisticConcurrencyRoleuser();

			CheckExtendedTableRoleuser();

			AfterConfirmRoleuser();
			OnRoleUserUpdated(new RoleUserEventArgs(this.rowRoleUser, StatementType.Update));
		}

		/// <summary>
		/// Order: lock and existence check, RoleName fetched for event handlers, Updating event,
		/// DELETE by RoleId and UserId, Updated event, and finally the row is marked deleted in the
		/// set.
		/// </summary>
		private void DeleteRoleuser()
		{
			Gx_mode = StatementType.Delete;
			CheckOptimisticConcurrencyRoleuser();

			OnDeleteControlsRoleuser();

			AfterConfirmRoleuser();

			ReadWriteCommand cmdtmp = connDefault.GetNewCommand(sSelect7,false);
			if (cmdtmp.IDbCommand.Parameters.Count == 0)
			{
				cmdtmp.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId", DbType.Int32));
				cmdtmp.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserId", DbType.Int32));
			}
			cmdtmp.ErrorMask |= Vallevan.Data.ErrorMask.NotFound;
			cmdtmp.SetParameter(0, rowRoleUser["RoleId"]);
			cmdtmp.SetParameter(1, rowRoleUser["UserId"]);
			cmdtmp.ExecuteStmt();
			OnRoleUserUpdated(new RoleUserEventArgs(this.rowRoleUser, StatementType.Delete));
			rowRoleUser.Delete();
			StatementType sMode6 = Gx_mode;
			Gx_mode = StatementType.Delete;
			Gx_mode = sMode6;

		}

		#endregion

		#region Advanced Methods

		/// <summary>
		/// Reads the role's name by RoleId so that event handlers see it; if no Role row matches,
		/// RoleName keeps its value. Gx_mode is Delete here, so the sentence-case branch does not
		/// run.
		/// </summary>
		private void OnDeleteControlsRoleuser() {
			IDataReader roleNameReader;
			ReadWriteCommand cmdtmp = connDefault.GetNewCommand(sSelectRoleName,false);
			if (cmdtmp.IDbCommand.Parameters.Count == 0)
				cmdtmp.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId", DbType.Int32));
			cmdtmp.SetParameter(0, rowRoleUser["RoleId"]);
			roleNameReader = cmdtmp.FetchData();
			if (cmdtmp.HasMoreRows)
				rowRoleUser["RoleName"] = dsDefault.Db.GetString(roleNameReader,0);
			roleNameReader.Close();
			if (!rowRoleUser.IsRoleNameNull()) 
			{
				if (Gx_mode == StatementType.Insert || Gx_mode == StatementType.Update)
					rowRoleUser.RoleName = StringUtil.ToSentenceCase(rowRoleUser.RoleName);
			}
		}

		#endregion

		#region Scan methods

		/// <summary>
		/// Opens the link cursor for rowRoleUser.UserId, which CreateNewRowRoleuser copied from the
		/// current user. The query joins Role to get each name, ordered by RoleId. Result columns
		/// are 0 UserId, 1 RoleName and 2 RoleId, the indexes ScanLoadRoleuser reads.
		/// </summary>
		private void ScanStartRoleuser()
		{
			this.cmRoleUserSelect2 = connDefault.GetNewCommand(sSelectStringRoleuser2, false);
			if (cmRoleUserSelect2.IDbCommand.Parameters.Count == 0)
				cmRoleUserSelect2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserId", DbType.Int32));
			cmRoleUserSelect2.SetParameter(0, rowRoleUser["UserId"]);
			this.RoleUserSelect2 = cmRoleUserSelect2.FetchData();
			RcdFound6 = 0;
			ScanLoadRoleuser();
		}

		/// <summary>
		/// Moves the link cursor and copies the next row's values, leaving RcdFound6 at 0 when the
		/// reader is exhausted.
		/// </summary>
		private void ScanNextRoleuser()
		{
			cmRoleUserSelect2.HasMoreRows=this.RoleUserSelect2.Read();
			RcdFound6 = 0;
			ScanLoadRoleuser();
		}
		
		/// <summary>
		/// Moves the link cursor without copying any column, only updating RcdFound6.
		/// </summary>
		private void SkipNextRoleuser()
		{
			cmRoleUserSelect2.HasMoreRows=this.RoleUserSelect2.Read();
			RcdFound6 = 0;
			if (cmRoleUserSelect2.HasMoreRows)
				RcdFound6 = 1;
		}

		/// <summary>
		/// Sets Select mode so load-time name handling leaves values alone. When the cursor has no
		/// row, the working row is untouched and RcdFound6 stays 0, which ends LoadDataRoleuser.
		/// </summary>
		private void ScanLoadRoleuser()
		{
			Gx_mode = StatementType.Select;
			if (cmRoleUserSelect2.HasMoreRows)
			{
				RcdFound6 = 1;
				rowRoleUser["RoleName"] = dsDefault.Db.GetString(RoleUserSelect2,1);
				rowRoleUser["RoleId"] = dsDefault.Db.GetInt32(RoleUserSelect2,2);
				rowRoleUser["RoleName"] = dsDefault.Db.GetString(RoleUserSelect2,1);
			}
		}
		
		/// <summary>
		/// Closes the link reader after the last row; it is reopened for the next user's links.
		/// </summary>
		private void ScanEndRoleuser()
		{
			this.RoleUserSelect2.Close();
		}

		#endregion

		#region After...Event Handler methods

		/// <summary>
		/// Raises RoleUserUpdating with the current mode before the write, using the same row
		/// object the statement reads afterwards.
		/// </summary>
		private void AfterConfirmRoleuser()
		{
			OnRoleUserUpdating(new RoleUserEventArgs(this.rowRoleUser, Gx_mode));
		}
		#endregion

		#region Other Methods

		/// <summary>
		/// Adds the filled working row to the RoleUser table.
		/// </summary>
		private void AddRowRoleuser()
		{
			UserRolesSet.RoleUser.AddRoleUserRow(rowRoleUser);
		}
		#endregion

		#region Core Method

		/// <summary>
		/// Adds the loaded user row, then reads and adds all of its role links before the user
		/// cursor moves on.
		/// </summary>
		private void LoadRowUser ()
		{  
			AddRowUser();
			LoadChildRoleuser() ;
		}

		/// <summary>
		/// Prepares the row in rowUser for saving. Non-deleted rows get their five date columns
		/// passed through DateTimeUtil.ResetMillisecondsObject. The originals are captured for the
		/// concurrency check, and a deleted row is swapped for a clone of its original values.
		/// </summary>
		private void ReadRowUser()
		{
			Gx_mode = Mode.FromRowState(rowUser.RowState);
			if (rowUser.RowState != DataRowState.Deleted)
			{
				rowUser["UserCreationDate"] = DateTimeUtil.ResetMillisecondsObject(rowUser["UserCreationDate"]);
				rowUser["UserLastActivityDate"] = DateTimeUtil.ResetMillisecondsObject(rowUser["UserLastActivityDate"]);
				rowUser["UserLastLockoutDate"] = DateTimeUtil.ResetMillisecondsObject(rowUser["UserLastLockoutDate"]);
				rowUser["UserLastLoginDate"] = DateTimeUtil.ResetMillisecondsObject(rowUser["UserLastLoginDate"]);
				rowUser["UserLastPasswordChangedDate"] = DateTimeUtil.ResetMillisecondsObject(rowUser["UserLastPasswordChangedDate"]);
			}
			// An Added row has no Original version, and reading DataRowVersion.Original on it
			// throws. So for new rows the current values stand in as originals and the previous
			// password is empty.
			if (rowUser.RowState != DataRowState.Added)
			{
				// A DBNull original password becomes an empty array, so BeforeUpdateUser always
				// compares byte arrays.
				m__UserPasswordPrevious = (byte[])(rowUser["UserPassword",DataRowVersion.Original] == System.Convert.DBNull ? new byte[0] : rowUser["UserPassword",DataRowVersion.Original]);
				m__UserFullNameOriginal = rowUser["UserFullName",DataRowVersion.Original];
				m__UserNameOriginal = rowUser["UserName",DataRowVersion.Original];
				m__UserPasswordOriginal = rowUser["UserPassword",DataRowVersion.Original];
				m__UserCanLoginOriginal = rowUser["UserCanLogin",DataRowVersion.Original];
				m__UserCommentOriginal = rowUser["UserComment",DataRowVersion.Original];
				m__UserCreationDateOriginal = rowUser["UserCreationDate",DataRowVersion.Original];
				m__UserEmailOriginal = rowUser["UserEmail",DataRowVersion.Original];
				m__UserIsApprovedOriginal = rowUser["UserIsApproved",DataRowVersion.Original];
				m__UserLastActivityDateOriginal = rowUser["UserLastActivityDate",DataRowVersion.Original];
				m__UserLastLockoutDateOriginal = rowUser["UserLastLockoutDate",DataRowVersion.Original];
				m__UserLastLoginDateOriginal = rowUser["UserLastLoginDate",DataRowVersion.Original];
				m__UserPasswordQuestionOriginal = rowUser["UserPasswordQuestion",DataRowVersion.Original];
				m__UserPasswordAnswerOriginal = rowUser["UserPasswordAnswer",DataRowVersion.Original];
				m__UserLastPasswordChangedDateOriginal = rowUser["UserLastPasswordChangedDate",DataRowVersion.Original];
			}
			else
			{
				m__UserPasswordPrevious = new byte[0];
				m__UserFullNameOriginal = rowUser["UserFullName"];
				m__UserNameOriginal = rowUser["UserName"];
				m__UserPasswordOriginal = rowUser["UserPassword"];
				m__UserCanLoginOriginal = rowUser["UserCanLogin"];
				m__UserCommentOriginal = rowUser["UserComment"];
				m__UserCreationDateOriginal = rowUser["UserCreationDate"];
				m__UserEmailOriginal = rowUser["UserEmail"];
				m__UserIsApprovedOriginal = rowUser["UserIsApproved"];
				m__UserLastActivityDateOriginal = rowUser["UserLastActivityDate"];
				m__UserLastLockoutDateOriginal = rowUser["UserLastLockoutDate"];
				m__UserLastLoginDateOriginal = rowUser["UserLastLoginDate"];
				m__UserPasswordQuestionOriginal = rowUser["UserPasswordQuestion"];
				m__UserPasswordAnswerOriginal = rowUser["UserPasswordAnswer"];
				m__UserLastPasswordChangedDateOriginal = rowUser["UserLastPasswordChangedDate"];
			}
			_Gxremove = rowUser.RowState == DataRowState.Deleted;
			// Later steps read rowUser["UserId"], which a deleted row no longer allows, so the
			// clone of its original values takes its place.
			if (_Gxremove)
			{
				rowUser = (UserRolesDataSet.UserRow) Vallevan.Utils.DataSetUtil.CloneOriginalDataRow(rowUser);
			}
		}

		#endregion

		#region Extra validations classes

		/// <summary>
		/// Searches for another user with this UserName and a different UserId, and throws
		/// IUserNameIndexAlreadyExistsException if one exists. Example: inserting "jsmith" when
		/// user 7 already has that name and the new row got UserId 12. The query finds user 7, the
		/// exception is thrown, and Update rolls back.
		/// </summary>
		private void CheckUniqueIndexUser()
		{
			IDataReader UserRolesDataAdapter3;
			ReadWriteCommand cmdtmp = connDefault.GetNewCommand(sSelect8,false);
			if (cmdtmp.IDbCommand.Parameters.Count == 0)
			{
				cmdtmp.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserName", DbType.AnsiString,255));
				cmdtmp.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserId", DbType.Int32));
			}
			cmdtmp.SetParameter(0, rowUser["UserName"]);
			cmdtmp.SetParameter(1, rowUser["UserId"]);
			UserRolesDataAdapter3 = cmdtmp.FetchData();
			if (cmdtmp.HasMoreRows)
			{
				UserRolesDataAdapter3.Close();
				throw new IUserNameIndexAlreadyExistsException(string.Format(resourceManager.GetString("1004"),"User", "User Name"));
			}
			UserRolesDataAdapter3.Close();
		}

		#endregion

		#region Record buffer methods

		/// <summary>
		/// Reads the full user row for rowUser.UserId into rowUser and sets RcdFound7 to 1 or 0. On
		/// a hit, the loaded password becomes the previous password that BeforeUpdateUser compares
		/// against.
		/// </summary>
		private void GetByPrimaryKey()
		{
			IDataReader UserRolesDataAdapter4;
			ReadWriteCommand cmdtmp = connDefault.GetNewCommand(sSelect9,false);			
			if (cmdtmp.IDbCommand.Parameters.Count == 0)
				cmdtmp.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserId", DbType.Int32));
			cmdtmp.SetParameter(0, rowUser["UserId"]);
			UserRolesDataAdapter4 = cmdtmp.FetchData();
			if (cmdtmp.HasMoreRows)
			{
				RcdFound7 = 1;
				rowUser["UserId"] = dsDefault.Db.GetInt32(UserRolesDataAdapter4,0);
				rowUser["UserFullName"] = dsDefault.Db.GetStringNE(UserRolesDataAdapter4,1);
				rowUser["UserName"] = dsDefault.Db.GetString(UserRolesDataAdapter4,2);
				rowUser["UserCanLogin"] = dsDefault.Db.GetBoolean(UserRolesDataAdapter4,3);
				rowUser["UserComment"] = dsDefault.Db.GetString(UserRolesDataAdapter4,4);
				rowUser["UserCreationDate"] = dsDefault.Db.GetDateTime(UserRolesDataAdapter4,5);
				rowUser["UserEmail"] = dsDefault.Db.GetStringNE(UserRolesDataAdapter4,6);
				rowUser["UserIsApproved"] = dsDefault.Db.GetBoolean(UserRolesDataAdapter4,7);
				rowUser["UserLastActivityDate"] = dsDefault.Db.GetDateTime(UserRolesDataAdapter4,8);
				rowUser["UserLastLockoutDate"] = dsDefault.Db.GetDateTime(UserRolesDataAdapter4,9);
				rowUser["UserLastLoginDate"] = dsDefault.Db.GetDateTime(UserRolesDataAdapter4,10);
				rowUser["UserPasswordQuestion"] = dsDefault.Db.GetStringNE(UserRolesDataAdapter4,11);
				rowUser["UserLastPasswordChangedDate"] = dsDefault.Db.GetDateTime(UserRolesDataAdapter4,12);
				rowUser["UserPassword"] = dsDefault.Db.GetBinary(UserRolesDataAdapter4,13);
				rowUser["UserPasswordAnswer"] = dsDefault.Db.GetBinary(UserRolesDataAdapter4,14);
				m__UserPasswordPrevious = rowUser.UserPassword;
				StatementType sMode7 = Gx_mode;
				Gx_mode = StatementType.Select;
				Gx_mode = sMode7;
			}
			else
			{
				RcdFound7 = 0;
			}
			UserRolesDataAdapter4.Close();
		}

		#endregion

		#region Optimistic Concurrency Control (Insert, Update and Delete)

		/// <summary>
		/// Skipped for inserts. Otherwise it reads the user row with FOR UPDATE and throws
		/// UserDataLockedException if it is locked. It compares every non-key column with the
		/// captured originals in three groups. A missing row or any difference throws
		/// UserDataChangedException in the last group. Example: another session changed UserEmail
		/// since the load, so group two sets _Condition and group three throws.
		/// </summary>
		private void CheckOptimisticConcurrencyUser()
		{
			if (Gx_mode != StatementType.Insert)
			{
				IDataReader UserRolesDataAdapter5;
				ReadWriteCommand cmdtmp = connDefault.GetNewCommand(sSelect10,false);
				if (cmdtmp.IDbCommand.Parameters.Count == 0)
					cmdtmp.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserId", DbType.Int32));
				cmdtmp.SetParameter(0, rowUser["UserId"]);
				UserRolesDataAdapter5 = cmdtmp.FetchData();
				if (cmdtmp.Locked)
				{
					UserRolesDataAdapter5.Close();
					throw new UserDataLockedException(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("lock"), resourceManagerTables.GetString("User")));
				}

				_Condition = false;
				// With || and !HasMoreRows first, no column is read when the row is missing; the
				// later groups start with _Condition and short-circuit the same way. Indexes 13
				// and 14 are the binary columns, as in sSelect10's column list.
				if (!cmdtmp.HasMoreRows || !StringUtil.ObjectStringEquals(m__UserFullNameOriginal, dsDefault.Db.GetStringNE(UserRolesDataAdapter5,1)) || !StringUtil.ObjectStringEquals(m__UserNameOriginal, dsDefault.Db.GetString(UserRolesDataAdapter5,2)) || !BlobUtil.IsEqual(m__UserPasswordOriginal, dsDefault.Db.GetBinary(UserRolesDataAdapter5,13)) || ! m__UserCanLoginOriginal.Equals(dsDefault.Db.GetBoolean(UserRolesDataAdapter5,3)) || !StringUtil.ObjectStringEquals(m__UserCommentOriginal, dsDefault.Db.GetString(UserRolesDataAdapter5,4)))
				{
					_Condition = true;
				}
				if (_Condition || !DateTimeUtil.ObjectDateTimeEquals(m__UserCreationDateOriginal, dsDefault.Db.GetDateTime(UserRolesDataAdapter5,5)) || !StringUtil.ObjectStringEquals(m__UserEmailOriginal, dsDefault.Db.GetStringNE(UserRolesDataAdapter5,6)) || !m__UserIsApprovedOriginal.Equals(dsDefault.Db.GetBoolean(UserRolesDataAdapter5,7)) || !DateTimeUtil.ObjectDateTimeEquals(m__UserLastActivityDateOriginal, dsDefault.Db.GetDateTime(UserRolesDataAdapter5,8)) || !DateTimeUtil.ObjectDateTimeEquals(m__UserLastLockoutDateOriginal, dsDefault.Db.GetDateTime(UserRolesDataAdapter5,9)))
				{
					_Condition = true;
				}
				if (_Condition || !DateTimeUtil.ObjectDateTimeEquals(m__UserLastLoginDateOriginal, dsDefault.Db.GetDateTime(UserRolesDataAdapter5,10)) || !StringUtil.ObjectStringEquals(m__UserPasswordQuestionOriginal, dsDefault.Db.GetStringNE(UserRolesDataAdapter5,11)) || !BlobUtil.IsEqual(m__UserPasswordAnswerOriginal, dsDefault.Db.GetBinary(UserRolesDataAdapter5,14)) || !DateTimeUtil.ObjectDateTimeEquals(m__UserLastPasswordChangedDateOriginal, dsDefault.Db.GetDateTime(UserRolesDataAdapter5,12)))
				{
					UserRolesDataAdapter5.Close();
					throw new UserDataChangedException(string.Format(CultureInfo.InvariantCulture,resourceManager.GetString("waschg"), resourceManagerTables.GetString("User")));
				}
				UserRolesDataAdapter5.Close();
			}
		}

		/// <summary>
		/// Order: concurrency check (no-op for Insert), Updating event, password hashing, INSERT,
		/// then the new identity is read into rowUser.UserId. After that come the name uniqueness
		/// check, the Updated event and the user's role links, which are matched on the new UserId.
		/// A handler in the Updating event still sees the plain password.
		/// </summary>
		private void InsertUser()
		{
			CheckOptimisticConcurrencyUser();
			AfterConfirmUser();
	
			BeforeInsertUser();
			IDataReader UserRolesDataAdapter6;
			ReadWriteCommand UserRolesDataAdapterc;
			ReadWriteCommand cmdtmp = connDefault.GetNewCommand(sSelect11,false);
			if (cmdtmp.IDbCommand.Parameters.Count == 0)
			{
				cmdtmp.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserFullName", DbType.AnsiString,128));
				cmdtmp.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserName", DbType.AnsiString,255));
				cmdtmp.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserPassword", DbType.Binary));
				cmdtmp.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserCanLogin", DbType.Int16));
				cmdtmp.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserComment", DbType.AnsiString));
				cmdtmp.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserCreationDate", DbType.DateTime));
				cmdtmp.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserEmail", DbType.AnsiString,256));
				cmdtmp.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserIsApproved", DbType.Int16));
				cmdtmp.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserLastActivityDate", DbType.DateTime));
				cmdtmp.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserLastLockoutDate", DbType.DateTime));
				cmdtmp.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserLastLoginDate", DbType.DateTime));
				cmdtmp.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserPasswordQuestion", DbType.AnsiString,255));
				cmdtmp.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserPasswordAnswer", DbType.Binary));
				cmdtmp.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserLastPasswordChangedDate", DbType.DateTime));
			}
			// DupKey is added to the command's error mask before execution, so a duplicate is read
			// from cmdtmp.DupKey afterwards.
			cmdtmp.ErrorMask |= Vallevan.Data.ErrorMask.DupKey;
			cmdtmp.SetParameterString(0, rowUser["UserFullName"]);
			cmdtmp.SetParameter(1, rowUser["UserName"]);
			cmdtmp.SetParameter(2, rowUser["UserPassword"]);
			// The unboxing cast throws InvalidCastException if UserCanLogin is DBNull; true is
			// sent as 1 and false as 0 into the Int16 parameter.
			cmdtmp.SetParameter(3, (bool)rowUser["UserCanLogin"]?1:0);
			cmdtmp.SetParameter(4, rowUser["UserComment"]);
			cmdtmp.SetParameterDateTimeObject(5, rowUser["UserCreationDate"]);
			cmdtmp.SetParameterString(6, rowUser["UserEmail"]);
			cmdtmp.SetParameter(7, (bool)rowUser["UserIsApproved"]?1:0);
			cmdtmp.SetParameterDateTimeObject(8, rowUser["UserLastActivityDate"]);
			cmdtmp.SetParameterDateTimeObject(9, rowUser["UserLastLockoutDate"]);
			cmdtmp.SetParameterDateTimeObject(10, rowUser["UserLastLoginDate"]);
			cmdtmp.SetParameterString(11, rowUser["UserPasswordQuestion"]);
			// Positions 12 and 13 follow the INSERT column list, where UserPasswordAnswer comes
			// before UserLastPasswordChangedDate, the reverse of the SELECT order.
			cmdtmp.SetParameter(12, rowUser["UserPasswordAnswer"]);
			cmdtmp.SetParameterDateTimeObject(13, rowUser["UserLastPasswordChangedDate"]);
			cmdtmp.ExecuteStmt();
			if (!cmdtmp.ForeignKeyError && !cmdtmp.DupKey)
			{
				// The identity is fetched only when the insert raised neither a foreign-key nor a
				// duplicate-key flag. IDENTITY_VAL_LOCAL returns a decimal, which is cast to int,
				// e.g. 57m becomes 57.
				UserRolesDataAdapterc = connDefault.GetNewCommand(sSelect12, true);
				UserRolesDataAdapter6 = UserRolesDataAdapterc.FetchData();
				rowUser.UserId = (int)UserRolesDataAdapter6.GetDecimal(0);
				UserRolesDataAdapter6.Close();
			}
			CheckUniqueIndexUser();
			OnUserUpdated(new UserEventArgs(this.rowUser, StatementType.Insert));
			ProcessLevelUser() ;
			EndLevelUser();
		}

		/// <summary>
		/// Order: lock and change check, Updating event, hashing if the password changed, UPDATE by
		/// UserId (parameter 14, last), name check only when a duplicate key was flagged, Updated
		/// event, then the user's role links.
		/// </summary>
		private void UpdateUser()
		{
			CheckOptimisticConcurrencyUser();
			AfterConfirmUser();
	
			BeforeUpdateUser();
			ReadWriteCommand cmdtmp = connDefault.GetNewCommand(sSelect13,false);
			if (cmdtmp.IDbCommand.Parameters.Count == 0)
			{
				cmdtmp.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserFullName", DbType.AnsiString,128));
				cmdtmp.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserName", DbType.AnsiString,255));
				cmdtmp.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserPassword", DbType.Binary));
				cmdtmp.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserCanLogin", DbType.Int16));
				cmdtmp.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserComment", DbType.AnsiString));
				cmdtmp.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserCreationDate", DbType.DateTime));
				cmdtmp.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserEmail", DbType.AnsiString,256));
				cmdtmp.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserIsApproved", DbType.Int16));
				cmdtmp.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserLastActivityDate", DbType.DateTime));
				cmdtmp.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserLastLockoutDate", DbType.DateTime));
				cmdtmp.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserLastLoginDate", DbType.DateTime));
				cmdtmp.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserPasswordQuestion", DbType.AnsiString,255));
				cmdtmp.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserPasswordAnswer", DbType.Binary));
				cmdtmp.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserLastPasswordChangedDate", DbType.DateTime));
				cmdtmp.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserId", DbType.Int32));
			}
			cmdtmp.ErrorMask |= Vallevan.Data.ErrorMask.DupKey;
			cmdtmp.SetParameterString(0, rowUser["UserFullName"]);
			cmdtmp.SetParameter(1, rowUser["UserName"]);
			cmdtmp.SetParameter(2, rowUser["UserPassword"]);
			cmdtmp.SetParameter(3, (bool)rowUser["UserCanLogin"]?1:0);
			cmdtmp.SetParameter(4, rowUser["UserComment"]);
			cmdtmp.SetParameterDateTimeObject(5, rowUser["UserCreationDate"]);
			cmdtmp.SetParameterString(6, rowUser["UserEmail"]);
			cmdtmp.SetParameter(7, (bool)rowUser["UserIsApproved"]?1:0);
			cmdtmp.SetParameterDateTimeObject(8, rowUser["UserLastActivityDate"]);
			cmdtmp.SetParameterDateTimeObject(9, rowUser["UserLastLockoutDate"]);
			cmdtmp.SetParameterDateTimeObject(10, rowUser["UserLastLoginDate"]);
			cmdtmp.SetParameterString(11, rowUser["UserPasswordQuestion"]);
			cmdtmp.SetParameter(12, rowUser["UserPasswordAnswer"]);
			cmdtmp.SetParameterDateTimeObject(13, rowUser["UserLastPasswordChangedDate"]);
			cmdtmp.SetParameter(14, rowUser["UserId"]);
			cmdtmp.ExecuteStmt();
			if (cmdtmp.DupKey)
			{
				CheckUniqueIndexUser();
			}
			OnUserUpdated(new UserEventArgs(this.rowUser, StatementType.Update));
			ProcessLevelUser() ;
			EndLevelUser();
		}

		/// <summary>
		/// Order: mode set to Delete, lock and change check, this user's changed role links
		/// written, Updating event, DELETE by UserId, Updated event, row marked deleted. Gx_mode is
		/// saved and restored around EndLevelUser.
		/// </summary>
		private void Delete()
		{
			Gx_mode = StatementType.Delete;
			CheckOptimisticConcurrencyUser();
	
			ProcessNestedLevelRoleuser() ;
			AfterConfirmUser();
	
			ReadWriteCommand cmdtmp = connDefault.GetNewCommand(sSelect14,false);
			if (cmdtmp.IDbCommand.Parameters.Count == 0)
				cmdtmp.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserId", DbType.Int32));
			cmdtmp.ErrorMask |= Vallevan.Data.ErrorMask.NotFound;
			cmdtmp.SetParameter(0, rowUser["UserId"]);
			cmdtmp.ExecuteStmt();
			OnUserUpdated(new UserEventArgs(this.rowUser, StatementType.Delete));
			rowUser.Delete();
			StatementType sMode7 = Gx_mode;
			Gx_mode = StatementType.Delete;
			EndLevelUser();
			Gx_mode = sMode7;
		}

		/// <summary>
		/// Walks the whole RoleUser table and saves only changed links that belong to the current
		/// user. Deleted links are matched by their original UserId, because their current values
		/// cannot be read. Each matching link sets Gx_mode explicitly, so callers that need their
		/// own mode restore it afterwards.
		/// </summary>
		private void ProcessNestedLevelRoleuser()
		{
			bool IsConditionRecord;
			foreach (DataRow dr in UserRolesSet.RoleUser)
			{
				this.rowRoleUser = (UserRolesDataSet.RoleUserRow) dr;
				if (Vallevan.Data.Helpers.IsRowChanged(rowRoleUser))
				{
					if (rowRoleUser.RowState != DataRowState.Deleted)
						IsConditionRecord = rowRoleUser.UserId == rowUser.UserId;
					else
						IsConditionRecord = rowRoleUser["UserId",DataRowVersion.Original].Equals(rowUser["UserId"]);
					if (IsConditionRecord)
					{
						ReadRowRoleuser();
						if (this.rowRoleUser.RowState == DataRowState.Added)
						{
							Gx_mode = StatementType.Insert;
							InsertRoleuser();
						}
						else
						{
							if (_Gxremove41)
							{
								Gx_mode = StatementType.Delete;
								DeleteRoleuser();
							}
							else
							{
								Gx_mode = StatementType.Update;
								UpdateRoleuser();
							}
						}
					}
				}
			}
		}
		#endregion

		#region Advanced Methods

		/// <summary>
		/// Keeps the caller's Gx_mode across link processing, which overwrites it for each link.
		/// </summary>
		private void ProcessLevelUser()
		{
			StatementType sMode7 = Gx_mode;
			ProcessNestedLevelRoleuser();
			Gx_mode = sMode7;
		}

		/// <summary>
		/// Resets IsModified to 0 once a user has been fully saved.
		/// </summary>
		private void EndLevelUser()
		{
			IsModified = 0;
		}

		#endregion

		#region Scan methods  By primary and unique key

		/// <summary>
		/// Builds a keyed scan on the shared user cursor using the fifteen-column list, whose order
		/// matches the indexes ScanLoadUser reads. startRow and maxRows are not put into the SQL;
		/// LoadDataUser applies them while reading.
		/// </summary>
		private void ScanByUserId(int startRow,int maxRows)
		{
			m_WhereString ="" + " WHERE TM1."+"UserId" + " = ?";
			string m_SqlBuffer;
			m_SqlBuffer = "SELECT " + this.m_SelectString7 + "  FROM " + "User" + " TM1" + m_WhereString + "  ORDER BY TM1."+"UserId"+ "  FOR FETCH ONLY";
			this.cmUserSelect8 = connDefault.GetNewCommand(m_SqlBuffer, false);
			if (cmUserSelect8.IDbCommand.Parameters.Count == 0)
				cmUserSelect8.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserId", DbType.Int32));
			cmUserSelect8.SetParameter(0, rowUser["UserId"]);
			this.UserSelect8 = cmUserSelect8.FetchData();

			RcdFound7 = 0;
			ScanLoadUser();
		}
		/// <summary>
		/// Adds the UserId parameter to a command that has none and binds rowUser.UserId at
		/// position 0.
		/// </summary>
		private void SetParametersUserIdUser(ReadWriteCommand m_Command)
		{
			if (m_Command.IDbCommand.Parameters.Count == 0)
				m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserId", DbType.Int32));
			m_Command.SetParameter(0, rowUser["UserId"]);
		}

		/// <summary>
		/// Same scan keyed on UserEmail, bound as a string of at most 256 characters.
		/// </summary>
		private void ScanByUserEmail(int startRow,int maxRows)
		{
			m_WhereString ="" + " WHERE TM1."+"UserEmail" + " = ?";
			string m_SqlBuffer;
			m_SqlBuffer = "SELECT " + this.m_SelectString7 + "  FROM " + "User" + " TM1" + m_WhereString + "  ORDER BY TM1."+"UserId"+ "  FOR FETCH ONLY";
			this.cmUserSelect8 = connDefault.GetNewCommand(m_SqlBuffer, false);
			if (cmUserSelect8.IDbCommand.Parameters.Count == 0)
				cmUserSelect8.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserEmail", DbType.AnsiString,256));
			cmUserSelect8.SetParameterString(0, rowUser["UserEmail"]);
			this.UserSelect8 = cmUserSelect8.FetchData();

			RcdFound7 = 0;
			ScanLoadUser();
		}
		/// <summary>
		/// E-mail counterpart of SetParametersUserIdUser.
		/// </summary>
		private void SetParametersUserEmailUser(ReadWriteCommand m_Command)
		{
			if (m_Command.IDbCommand.Parameters.Count == 0)
				m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserEmail", DbType.AnsiString,256));
			m_Command.SetParameterString(0, rowUser["UserEmail"]);
		}

		/// <summary>
		/// Same scan keyed on UserName, bound as a string of at most 255 characters.
		/// </summary>
		private void ScanByUserName(int startRow,int maxRows)
		{
			m_WhereString ="" + " WHERE TM1."+"UserName" + " = ?";
			string m_SqlBuffer;
			m_SqlBuffer = "SELECT " + this.m_SelectString7 + "  FROM " + "User" + " TM1" + m_WhereString + "  ORDER BY TM1."+"UserId"+ "  FOR FETCH ONLY";
			this.cmUserSelect8 = connDefault.GetNewCommand(m_SqlBuffer, false);
			if (cmUserSelect8.IDbCommand.Parameters.Count == 0)
				cmUserSelect8.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserName", DbType.AnsiString,255));
			cmUserSelect8.SetParameter(0, rowUser["UserName"]);
			this.UserSelect8 = cmUserSelect8.FetchData();

			RcdFound7 = 0;
			ScanLoadUser();
		}
		/// <summary>
		/// Name counterpart of SetParametersUserIdUser.
		/// </summary>
		private void SetParametersUserNameUser(ReadWriteCommand m_Command)
		{
			if (m_Command.IDbCommand.Parameters.Count == 0)
				m_Command.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserName", DbType.AnsiString,255));
			m_Command.SetParameter(0, rowUser["UserName"]);
		}
		#endregion
		
		#region Scan methods

		/// <summary>
		/// Opens the shared user cursor on every user in UserId order, with no WHERE clause and no
		/// parameters, then loads the first row if there is one.
		/// </summary>
		private void ScanStartUser(int startRow,int maxRows)
		{
			m_WhereString = "";
			string m_SqlBuffer;
			m_SqlBuffer = "SELECT " + this.m_SelectString7 + "  FROM " + "User" + " TM1" + m_WhereString + "  ORDER BY TM1."+"UserId"+ "  FOR FETCH ONLY";
			this.cmUserSelect8 = connDefault.GetNewCommand(m_SqlBuffer, false);
			this.UserSelect8 = cmUserSelect8.FetchData();

			RcdFound7 = 0;
			ScanLoadUser();
		}
		/// <summary>
		/// The full scan has no placeholders, so there is nothing to bind.
		/// </summary>
		private void SetParametersUserUser(ReadWriteCommand m_Command)
		{
		}
		/// <summary>
		/// Stores the Read() result in HasMoreRows, which ScanLoadUser tests before copying values.
		/// </summary>
		private void ScanNextUser()
		{
			cmUserSelect8.HasMoreRows=this.UserSelect8.Read();
			RcdFound7 = 0;
			ScanLoadUser();
		}
		
		/// <summary>
		/// Advances the user cursor without copying columns; LoadDataUser uses it to skip rows
		/// before a page.
		/// </summary>
		private void SkipNextUser()
		{
			cmUserSelect8.HasMoreRows=this.UserSelect8.Read();
			RcdFound7 = 0;
			if (cmUserSelect8.HasMoreRows)
				RcdFound7 = 1;
		}

		/// <summary>
		/// Copies the fifteen columns into rowUser when the cursor has a row and sets RcdFound7 to
		/// 1; otherwise nothing changes and RcdFound7 keeps the 0 its caller set.
		/// </summary>
		private void ScanLoadUser()
		{
			Gx_mode = StatementType.Select;
			if (cmUserSelect8.HasMoreRows)
			{
				RcdFound7 = 1;
				rowUser["UserId"] = dsDefault.Db.GetInt32(UserSelect8,0);
				rowUser["UserFullName"] = dsDefault.Db.GetStringNE(UserSelect8,1);
				rowUser["UserName"] = dsDefault.Db.GetString(UserSelect8,2);
				rowUser["UserCanLogin"] = dsDefault.Db.GetBoolean(UserSelect8,3);
				rowUser["UserComment"] = dsDefault.Db.GetString(UserSelect8,4);
				rowUser["UserCreationDate"] = dsDefault.Db.GetDateTime(UserSelect8,5);
				rowUser["UserEmail"] = dsDefault.Db.GetStringNE(UserSelect8,6);
				rowUser["UserIsApproved"] = dsDefault.Db.GetBoolean(UserSelect8,7);
				rowUser["UserLastActivityDate"] = dsDefault.Db.GetDateTime(UserSelect8,8);
				rowUser["UserLastLockoutDate"] = dsDefault.Db.GetDateTime(UserSelect8,9);
				rowUser["UserLastLoginDate"] = dsDefault.Db.GetDateTime(UserSelect8,10);
				rowUser["UserPasswordQuestion"] = dsDefault.Db.GetStringNE(UserSelect8,11);
				rowUser["UserLastPasswordChangedDate"] = dsDefault.Db.GetDateTime(UserSelect8,12);
				rowUser["UserPassword"] = dsDefault.Db.GetBinary(UserSelect8,13);
				rowUser["UserPasswordAnswer"] = dsDefault.Db.GetBinary(UserSelect8,14);
			}
		}
		
		/// <summary>
		/// Closes the user reader; LoadDataUser calls it once, after the last row.
		/// </summary>
		private void ScanEndUser()
		{
			this.UserSelect8.Close();
		}
		#endregion

		#region After...Event Handler methods

		/// <summary>
		/// Raises UserUpdating before BeforeInsertUser or BeforeUpdateUser hashes, so a handler
		/// sees the plain password and can change values that are then written.
		/// </summary>
		private void AfterConfirmUser()
		{
			OnUserUpdating(new UserEventArgs(this.rowUser, Gx_mode));
		}
		#endregion

		#region Before...Event Handler methods

		/// <summary>
		/// Every inserted password is hashed with EnterpriseLibrary.Instance.CreateHash; the plain
		/// bytes are recorded first so a rollback can restore them.
		/// </summary>
		private void BeforeInsertUser()
		{
			m__UserPasswordsBeforeHash.Add(new KeyValuePair<UserRolesDataSet.UserRow, byte[]>(rowUser, rowUser.UserPassword));
			rowUser.UserPassword = EnterpriseLibrary.Instance.CreateHash(rowUser.UserPassword);
		}

		/// <summary>
		/// Hashes only when the password differs from the stored one, so a hash loaded from the
		/// database is not hashed again. Example: a row loaded with hash H and left alone is
		/// written as H; set to new bytes, it is hashed first.
		/// </summary>
		private void BeforeUpdateUser()
		{
			if (!BlobUtil.IsEqual(rowUser.UserPassword,m__UserPasswordPrevious))
			{
				m__UserPasswordsBeforeHash.Add(new KeyValuePair<UserRolesDataSet.UserRow, byte[]>(rowUser, rowUser.UserPassword));
				rowUser.UserPassword = EnterpriseLibrary.Instance.CreateHash(rowUser.UserPassword);
			}
		}
		#endregion

		#region Create new row methods

		/// <summary>
		/// A fresh detached row for the next scan result, needed because the previous row has been
		/// added to the table.
		/// </summary>
		private void CreateNewRowUser()
		{
			rowUser = UserRolesSet.User.NewUserRow();
		}

		#endregion

		#region LoadChild methods

		/// <summary>
		/// Full-table load. BeginLoadData on both tables suspends notifications, index upkeep and
		/// constraints while rows arrive; EndLoadData checks them again. The saved
		/// EnforceConstraints value is put back at the end.
		/// </summary>
		private void LoadChildUser(int startRow,int maxRows)
		{
			CreateNewRowUser() ;
			bool enforced = UserRolesSet.EnforceConstraints;
			UserRolesSet.RoleUser.BeginLoadData();
			UserRolesSet.User.BeginLoadData();
			ScanStartUser(startRow, maxRows) ;
			LoadDataUser(startRow, maxRows);
			UserRolesSet.RoleUser.EndLoadData();
			UserRolesSet.User.EndLoadData();
			UserRolesSet.EnforceConstraints = enforced;
		}

		/// <summary>
		/// Trace with ten rows, startRow 2 and maxRows 3. The scan stands on row 1, two skips move
		/// it to row 3, and the loop adds rows 3, 4 and 5 before the count reaches 3. maxRows -1
		/// never equals the count, so all remaining rows load; maxRows 0 loads none.
		/// </summary>
		private void LoadDataUser(int startRow, int maxRows)
		{
			while (RcdFound7 != 0 && startRow > 0)
			{
				SkipNextUser();
				startRow--;
			}
			int recordCount = 0;
			if (RcdFound7 != 0)
			{
				ScanLoadUser();
				while (RcdFound7 != 0 && recordCount != maxRows)
				{
					recordCount++;
					LoadRowUser() ;
					CreateNewRowUser() ;
					ScanNextUser();
				}
			}
			// After the loop runs out of rows RcdFound7 is 0, so it is set back to 1 here whenever
			// a row was loaded. That lets FillByUserId tell a found user from a missing one.
			if (recordCount > 0)
				RcdFound7 = 1;
			ScanEndUser();
		}

		/// <summary>
		/// Unlike LoadChildUser it creates no new row: the caller's key-holding rowUser supplies
		/// the parameter and then receives the first result.
		/// </summary>
		private void LoadByUserId(int startRow,int maxRows)
		{
			bool enforced = UserRolesSet.EnforceConstraints;
			UserRolesSet.RoleUser.BeginLoadData();
			UserRolesSet.User.BeginLoadData();
			ScanByUserId(startRow, maxRows) ;
			LoadDataUser(startRow, maxRows);
			UserRolesSet.RoleUser.EndLoadData();
			UserRolesSet.User.EndLoadData();
			UserRolesSet.EnforceConstraints = enforced;
		}

		private void LoadByUserName(int startRow,int maxRows)
		{
			bool enforced = UserRolesSet.EnforceConstraints;
			UserRolesSet.RoleUser.BeginLoadData();
			UserRolesSet.User.BeginLoadData();
			ScanByUserName(startRow, maxRows) ;
			LoadDataUser(startRow, maxRows);
			UserRolesSet.RoleUser.EndLoadData();
			UserRolesSet.User.EndLoadData();
			UserRolesSet.EnforceConstraints = enforced;
		}

		private void LoadByUserEmail(int startRow,int maxRows)
		{
			bool enforced = UserRolesSet.EnforceConstraints;
			UserRolesSet.RoleUser.BeginLoadData();
			UserRolesSet.User.BeginLoadData();
			ScanByUserEmail(startRow, maxRows) ;
			LoadDataUser(startRow, maxRows);
			UserRolesSet.RoleUser.EndLoadData();
			UserRolesSet.User.EndLoadData();
			UserRolesSet.EnforceConstraints = enforced;
		}
		/// <summary>
		/// Starts a link row carrying the current user's UserId, which ScanStartRoleuser binds as
		/// its parameter.
		/// </summary>
		private void CreateNewRowRoleuser()
		{
			rowRoleUser = UserRolesSet.RoleUser.NewRoleUserRow();
			this.rowRoleUser.UserId=(int) rowUser.UserId;
		}

		private void LoadChildRoleuser()
		{
			CreateNewRowRoleuser() ;
			ScanStartRoleuser() ;
			LoadDataRoleuser() ;
		}

		/// <summary>
		/// Loads every link of the current user, with no paging, until the cursor runs out, then
		/// closes the link reader.
		/// </summary>
		private void LoadDataRoleuser()
		{	
			while (RcdFound6 != 0)
			{
				LoadRowRoleuser() ;
				CreateNewRowRoleuser() ;
				ScanNextRoleuser();
			}
			ScanEndRoleuser();
		}

		#endregion

		#region Other Methods

		/// <summary>
		/// Adds the filled working row to the User table.
		/// </summary>
		private void AddRowUser()
		{
			UserRolesSet.User.AddUserRow(rowUser);
		}
		#endregion

		#region Events Raising

		/// <summary>
		/// Carries the link row and statement type to RoleUserUpdating and RoleUserUpdated
		/// handlers; the row is the adapter's own working row, not a copy.
		/// </summary>
		public class RoleUserEventArgs : System.EventArgs
		{
			private StatementType m_statementType;
			private UserRolesDataSet.RoleUserRow m_dataRow;
			public RoleUserEventArgs(UserRolesDataSet.RoleUserRow row, StatementType statementType)
			{
				this.m_dataRow = row;
				this.m_statementType = statementType;
			}

			public StatementType StatementType
			{
				get
				{
					return m_statementType;
				}
			}
			public UserRolesDataSet.RoleUserRow Row
			{
				get
				{
					return m_dataRow;
				}
				set
				{
					m_dataRow = (UserRolesDataSet.RoleUserRow)value;
				}
			}
		}

		public event RoleUserUpdateEventHandler RoleUserUpdated;
		public delegate void RoleUserUpdateEventHandler(object sender, RoleUserEventArgs e);
		/// <summary>
		/// Raised after a link's INSERT or DELETE has run, and after the checks for an update.
		/// </summary>
		private void OnRoleUserUpdated(RoleUserEventArgs e) 
		{
			if (RoleUserUpdated != null) 
				RoleUserUpdated(this, e);
		}
		public event RoleUserUpdateEventHandler RoleUserUpdating;
		/// <summary>
		/// Raised before a link is written, with the mode the adapter is about to apply.
		/// </summary>
		private void OnRoleUserUpdating(RoleUserEventArgs e) 
		{
			if (RoleUserUpdating != null) 
				RoleUserUpdating(this, e);
		}

		/// <summary>
		/// Carries the user row and statement type to UserUpdating and UserUpdated handlers, again
		/// as the adapter's working row.
		/// </summary>
		public class UserEventArgs : System.EventArgs
		{
			private StatementType m_statementType;
			private UserRolesDataSet.UserRow m_dataRow;
			public UserEventArgs(UserRolesDataSet.UserRow row, StatementType statementType)
			{
				this.m_dataRow = row;
				this.m_statementType = statementType;
			}

			public StatementType StatementType
			{
				get
				{
					return m_statementType;
				}
			}
			public UserRolesDataSet.UserRow Row
			{
				get
				{
					return m_dataRow;
				}
				set
				{
					m_dataRow = (UserRolesDataSet.UserRow)value;
				}
			}
		}

		public event UserUpdateEventHandler UserUpdated;
		public delegate void UserUpdateEventHandler(object sender, UserEventArgs e);
		/// <summary>
		/// Raised after the user statement has run and before the user's role links are processed.
		/// </summary>
		private void OnUserUpdated(UserEventArgs e) 
		{
			if (UserUpdated != null) 
				UserUpdated(this, e);
		}
		public event UserUpdateEventHandler UserUpdating;
		/// <summary>
		/// Raised before hashing and before the user statement runs.
		/// </summary>
		private void OnUserUpdating(UserEventArgs e) 
		{
			if (UserUpdating != null) 
				UserUpdating(this, e);
		}

		#endregion Events Raising

		#region Cleanup

		/// <summary>
		/// Disposes the data store that InitializeMembers created; every public call that
		/// initializes reaches it through finally.
		/// </summary>
		protected void Cleanup()
		{
			dsDefault.Dispose();
		}

		#endregion
		#region Custom Code
		#endregion 
		#region Initialisation

		/// <summary>
		/// Resets the per-call state: record flags, removal flags, original-value holders and the
		/// WHERE clause. It then picks up the thread's transaction unless the caller set a
		/// different one.
		/// </summary>
		private void Initialize()
		{
			this.resourceManager = Vallevan.Utils.ResourceManager.Instance;
			// Table display names for messages come from the Vallevan.Tables resources in this
			// assembly.
			this.resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", typeof(UserRolesDataAdapter).Assembly);
	
			RcdFound7 = 0;
			scmdbuf = "";
			recordCount = 0;
			_Gxremove = false;
			_Gxremove41 = false;
			RcdFound6 = 0;
			m__UserPasswordPrevious = new byte[0];
			m__UserFullNameOriginal = new object();
			m__UserNameOriginal = new object();
			m__UserPasswordOriginal = new object();
			m__UserCanLoginOriginal = new object();
			m__UserCommentOriginal = new object();
			m__UserCreationDateOriginal = new object();
			m__UserEmailOriginal = new object();
			m__UserIsApprovedOriginal = new object();
			m__UserLastActivityDateOriginal = new object();
			m__UserLastLockoutDateOriginal = new object();
			m__UserLastLoginDateOriginal = new object();
			m__UserPasswordQuestionOriginal = new object();
			m__UserPasswordAnswerOriginal = new object();
			m__UserLastPasswordChangedDateOriginal = new object();
			_Condition = false;
			IsModified = 0;
			this.m_WhereString = "";
			// Thread.GetData returns what the current thread stored in the named slot, or null. A
			// caller-set transaction T1 is kept because it is neither null nor the value last
			// taken from the slot; otherwise the slot is read again on each call.
			if (this.Transaction == null || this.Transaction == m_SlotTransaction)
				this.Transaction = m_SlotTransaction = (System.Data.IDbTransaction)System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
		}
		#endregion
		#region ResourceManager

		private System.Resources.ResourceManager resourceManager;
		private System.Resources.ResourceManager resourceManagerTables;
		#endregion

		#region StmtVars

		/// <summary>
		/// Connection for the current call, obtained from dsDefault with daCurrentTransaction.
		/// </summary>
		private ReadWriteConnection connDefault;
		/// <summary>
		/// Command and reader pairs: 1 to 3 serve the three count queries, RoleUserSelect2 the link
		/// cursor, and UserSelect8 the user cursor shared by every user scan.
		/// </summary>
		private ReadWriteCommand cmUserSelect1;
		private IDataReader UserSelect1;
		private ReadWriteCommand cmUserSelect2;
		private IDataReader UserSelect2;
		private ReadWriteCommand cmUserSelect3;
		private IDataReader UserSelect3;
		private ReadWriteCommand cmRoleUserSelect2;
		private IDataReader RoleUserSelect2;
		private ReadWriteCommand cmUserSelect8;
		private IDataReader UserSelect8;

		#endregion

		#region Sdt Methods

		#endregion

		#region STD Methods

		#endregion

		#region Misc Methods

		/// <summary>
		/// Statement type of the current step. It is read by the role name handling and the
		/// concurrency checks, and passed to the Updating events.
		/// </summary>
		private StatementType Gx_mode;
		#endregion

		#region Object variables

		/// <summary>
		/// Rebuilt by every InitializeMembers and disposed by Cleanup.
		/// </summary>
		private Vallevan.Data.DataStore dsDefault;
		#endregion//Datastores
		#region SQL Statements

		/// <summary>
		/// Column order sets the reader indexes: 0 UserId through 12 UserLastPasswordChangedDate,
		/// then 13 UserPassword and 14 UserPasswordAnswer. ScanLoadUser depends on this order.
		/// </summary>
		private readonly string m_SelectString7 = "TM1.UserId, TM1.UserFullName, TM1.UserName, TM1.UserCanLogin, TM1.UserComment, TM1.UserCreationDate, TM1.UserEmail, TM1.UserIsApproved, TM1.UserLastActivityDate, TM1.UserLastLockoutDate, TM1.UserLastLoginDate, TM1.UserPasswordQuestion, TM1.UserLastPasswordChangedDate, TM1.UserPassword, TM1.UserPasswordAnswer";
		private const string sSelect1 = "SELECT COUNT(*) FROM User WHERE " + "UserName" + " = ?  FOR FETCH ONLY";
		private const string sSelect2 = "SELECT COUNT(*) FROM User WHERE " + "UserEmail" + " = ?  FOR FETCH ONLY";
		private const string sSelect3 = "SELECT COUNT(*) FROM User  FOR FETCH ONLY";
		private const string sSelect4 = "SELECT RoleId FROM Role WHERE " + "RoleName" + " = ?  FOR FETCH ONLY";
		/// <summary>
		/// FOR UPDATE locks the link row for the running transaction; the concurrency check reads
		/// the lock state from the command's Locked flag.
		/// </summary>
		private const string sSelect5 = "SELECT " + "UserId, RoleId" + " FROM " + "RoleUser" + " WHERE " + "RoleId" + " = ? AND " + "UserId" + " = ?  FOR UPDATE ";
		private const string sSelect6 = "INSERT INTO RoleUser (" + "UserId, RoleId" + ") VALUES (?, ?)";
		private const string sSelect7 = "DELETE FROM RoleUser " + " WHERE " + "RoleId = ? AND " + "UserId = ?";
		private const string sSelectRoleName = "SELECT " + "RoleName" + " FROM " + "Role" + " WHERE " + "RoleId" + " = ?  FOR FETCH ONLY";
		/// <summary>
		/// Result columns are 0 UserId, 1 RoleName and 2 RoleId, the indexes read by
		/// ScanLoadRoleuser.
		/// </summary>
		private const string sSelectStringRoleuser2 = "SELECT T1.UserId, T2.RoleName, T1.RoleId FROM (RoleUser T1 INNER JOIN Role T2 ON T2.RoleId = T1.RoleId) WHERE T1."+"UserId" + " = ? ORDER BY T1."+"RoleId"+ ", T1."+"UserId"+ "  FOR FETCH ONLY";
		/// <summary>
		/// Excludes the row's own UserId, so saving a user under its unchanged name does not count
		/// as a clash.
		/// </summary>
		private const string sSelect8 = "SELECT " + "UserName" + " FROM " + "User" + " WHERE (" + " UserName = ?)" + " and Not (" + " UserId = ?)"+ "  FOR FETCH ONLY";
		private const string sSelect9 = "SELECT " + "UserId, UserFullName, UserName, UserCanLogin, UserComment, UserCreationDate, UserEmail, UserIsApproved, UserLastActivityDate, UserLastLockoutDate, UserLastLoginDate, UserPasswordQuestion, UserLastPasswordChangedDate, UserPassword, UserPasswordAnswer" + " FROM " + "User" + " WHERE " + "UserId" + " = ?  FOR FETCH ONLY";
		/// <summary>
		/// Same columns as sSelect9, but with FOR UPDATE, since the concurrency check must hold the
		/// row until commit.
		/// </summary>
		private const string sSelect10 = "SELECT " + "UserId, UserFullName, UserName, UserCanLogin, UserComment, UserCreationDate, UserEmail, UserIsApproved, UserLastActivityDate, UserLastLockoutDate, UserLastLoginDate, UserPasswordQuestion, UserLastPasswordChangedDate, UserPassword, UserPasswordAnswer" + " FROM " + "User" + " WHERE " + "UserId" + " = ?  FOR UPDATE ";
		/// <summary>
		/// Column order here is the order InsertUser binds its fourteen parameters.
		/// </summary>
		private const string sSelect11 = "INSERT INTO " + "User" + " (" + "UserFullName, UserName, UserPassword, UserCanLogin, UserComment, UserCreationDate, UserEmail, UserIsApproved, UserLastActivityDate, UserLastLockoutDate, UserLastLoginDate, UserPasswordQuestion, UserPasswordAnswer, UserLastPasswordChangedDate" + ") VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
		/// <summary>
		/// IDENTITY_VAL_LOCAL gives the identity value most recently assigned on this connection,
		/// which InsertUser reads right after its INSERT.
		/// </summary>
		private const string sSelect12 = "SELECT IDENTITY_VAL_LOCAL() FROM " + "User" + "  FOR FETCH ONLY";
		/// <summary>
		/// UserId is the fifteenth placeholder, matching parameter 14 in UserUpdateUser's binding
		/// order.
		/// </summary>
		private const string sSelect13 = "UPDATE " + "User" + " SET " + "UserFullName=?, UserName=?, UserPassword=?, UserCanLogin=?, UserComment=?, UserCreationDate=?, UserEmail=?, UserIsApproved=?, UserLastActivityDate=?, UserLastLockoutDate=?, UserLastLoginDate=?, UserPasswordQuestion=?, UserPasswordAnswer=?, UserLastPasswordChangedDate=?"+ "  WHERE " + "UserId" + " = ?";
		private const string sSelect14 = "DELETE FROM User " + " WHERE " + "UserId = ?";

		#endregion

		#region Exceptions

		/// <summary>
		/// Thrown by Fill(dataSet, userId) when FillByUserId finds no user.
		/// </summary>
		[global::System.Serializable]
		public class UserNotFoundException : DataNotFoundException
		{
			public UserNotFoundException() : base() { }
			public UserNotFoundException(string message) : base(message) { }
			public UserNotFoundException(string message, System.Exception inner) : base(message, inner) { }
			protected UserNotFoundException( 
				System.Runtime.Serialization.SerializationInfo info, 
				System.Runtime.Serialization.StreamingContext context ) : base(info, context) { }
		}

		/// <summary>
		/// Thrown when a link's RoleName matches no Role row.
		/// </summary>
		[global::System.Serializable]
		public class RoleForeignKeyNotFoundException : ForeignKeyNotFoundException
		{
			public RoleForeignKeyNotFoundException() : base() { }
			public RoleForeignKeyNotFoundException(string message) : base(message) { }
			public RoleForeignKeyNotFoundException(string message, System.Exception inner) : base(message, inner) { }
			protected RoleForeignKeyNotFoundException( 
				System.Runtime.Serialization.SerializationInfo info, 
				System.Runtime.Serialization.StreamingContext context ) : base(info, context) { }
		}

		/// <summary>
		/// Thrown when a role link row is locked during its check.
		/// </summary>
		[global::System.Serializable]
		public class RoleUserDataLockedException : DataLockedException
		{
			public RoleUserDataLockedException() : base() { }
			public RoleUserDataLockedException(string message) : base(message) { }
			public RoleUserDataLockedException(string message, System.Exception inner) : base(message, inner) { }
			protected RoleUserDataLockedException( 
				System.Runtime.Serialization.SerializationInfo info, 
				System.Runtime.Serialization.StreamingContext context ) : base(info, context) { }
		}

		/// <summary>
		/// Thrown when a role link to be updated or deleted is no longer in the database.
		/// </summary>
		[global::System.Serializable]
		public class RoleUserDataChangedException : DataChangedException
		{
			public RoleUserDataChangedException() : base() { }
			public RoleUserDataChangedException(string message) : base(message) { }
			public RoleUserDataChangedException(string message, System.Exception inner) : base(message, inner) { }
			protected RoleUserDataChangedException( 
				System.Runtime.Serialization.SerializationInfo info, 
				System.Runtime.Serialization.StreamingContext context ) : base(info, context) { }
		}

		/// <summary>
		/// Thrown when inserting a UserId and RoleId pair that already exists.
		/// </summary>
		[global::System.Serializable]
		public class RoleUserDuplicateKeyException : DuplicateKeyException
		{
			public RoleUserDuplicateKeyException() : base() { }
			public RoleUserDuplicateKeyException(string message) : base(message) { }
			public RoleUserDuplicateKeyException(string message, System.Exception inner) : base(message, inner) { }
			protected RoleUserDuplicateKeyException( 
				System.Runtime.Serialization.SerializationInfo info, 
				System.Runtime.Serialization.StreamingContext context ) : base(info, context) { }
		}

		/// <summary>
		/// Thrown when another user already has the saved UserName.
		/// </summary>
		[global::System.Serializable]
		public class IUserNameIndexAlreadyExistsException : IndexAlreadyExistsException
		{
			public IUserNameIndexAlreadyExistsException() : base() { }
			public IUserNameIndexAlreadyExistsException(string message) : base(message) { }
			public IUserNameIndexAlreadyExistsException(string message, System.Exception inner) : base(message, inner) { }
			protected IUserNameIndexAlreadyExistsException( 
				System.Runtime.Serialization.SerializationInfo info, 
				System.Runtime.Serialization.StreamingContext context ) : base(info, context) { }
		}

		/// <summary>
		/// Thrown when the user row is locked during the concurrency check.
		/// </summary>
		[global::System.Serializable]
		public class UserDataLockedException : DataLockedException
		{
			public UserDataLockedException() : base() { }
			public UserDataLockedException(string message) : base(message) { }
			public UserDataLockedException(string message, System.Exception inner) : base(message, inner) { }
			protected UserDataLockedException( 
				System.Runtime.Serialization.SerializationInfo info, 
				System.Runtime.Serialization.StreamingContext context ) : base(info, context) { }
		}

		/// <summary>
		/// Thrown when the user row is gone, or any column differs from the values captured when it
		/// was loaded.
		/// </summary>
		[global::System.Serializable]
		public class UserDataChangedException : DataChangedException
		{
			public UserDataChangedException() : base() { }
			public UserDataChangedException(string message) : base(message) { }
			public UserDataChangedException(string message, System.Exception inner) : base(message, inner) { }
			protected UserDataChangedException( 
				System.Runtime.Serialization.SerializationInfo info, 
				System.Runtime.Serialization.StreamingContext context ) : base(info, context) { }
		}

		#endregion
		#region Stmt Ending tags -- Do NOT remove!

		#endregion
	}
}
