/*
 * Loads the users whose names appear in a given list, together with their role assignments, from
 * an Oracle database into a typed UserRolesDataSet, and exposes this through the IDataAdapter
 * interface. Fill and FillPage first ask a shared cache for a stored result keyed by method,
 * parameter name, name list and page bounds. On a miss they reset member state, choose a
 * transaction, store the names and run executePrivate, which issues two queries in turn: one fills
 * the User table and one fills RoleUser with role ids and names joined from Role. The fill
 * parameter array outlives each call, so the overloads without a name list reuse whatever list was
 * stored last.
 */
using System;
using Vallevan.Utils;
using Vallevan.Data;
using System.Data;
using System.Data.Common;
using System.Resources;
using System.Reflection;
using System.Collections;
using System.Threading;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;
using System.Globalization;
using Vallevan.Caching;


namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle
{
	public class GetUserRolesByUserNamesDataAdapter : IDataAdapter, IGetUserRolesByUserNamesDataAdapter
	{
		/// <summary>
		/// Typed data set that executePrivate, AddRowUser and AddRowRoleuser write rows into; Fill
		/// and FillPage reassign it on every call.
		/// </summary>
		private DataSets.UserRolesDataSet GetUserRolesByUserNamesSet;

		/// <summary>
		/// Transaction handed to GetReadWriteConnection; it is either assigned by the caller or
		/// copied from the thread slot in Initialize.
		/// </summary>
		private IDbTransaction daCurrentTransaction;
		/// <summary>
		/// Last transaction read from the thread slot, so Initialize can tell a slot transaction,
		/// which it refreshes, from one the caller set, which it keeps.
		/// </summary>
		private IDbTransaction m_SlotTransaction;
		private string filterCondition;
		private string filterString;
		private string filterStringCond;
		private string orderString;
		private string reverseOrderString;
		private System.Collections.ArrayList orderArray;
		/// <summary>
		/// Single-element array holding the "UserName" parameter, created lazily by
		/// GetFillParameters; its Value keeps the last name list passed in.
		/// </summary>
		private DbParameter[] fillDataParameters;
		private UserRolesDataSet.RoleUserRow rowRoleUser;
		private UserRolesDataSet.UserRow rowUser;
		/// <summary>
		/// Result of the last COUNT query, kept as a member and also returned.
		/// </summary>
		private int m_RecordCount;
		private int m_UserId;
		private int m_RoleId;
		private string scmdbuf;
		private string sDynWhereString;
		private string sDynOrderString;
		private string sDynRevOrderString;
		private string m_SubSelTopString6;
		private string m_WhereString3;
		private string sWhereSep;
		private DateTime m_UserCreationDate;
		private DateTime m_UserLastActivityDate;
		private DateTime m_UserLastLockoutDate;
		private DateTime m_UserLastLoginDate;
		private DateTime m_UserLastPasswordChangedDate;
		private bool m__UserCommentIsNull;
		private bool m__UserIdIsNull;
		private bool m__UserFullNameIsNull;
		private bool m__UserNameIsNull;
		private bool m__UserCanLoginIsNull;
		private bool m_UserCanLogin;
		private bool m__UserCreationDateIsNull;
		private bool m__UserEmailIsNull;
		private bool m__UserIsApprovedIsNull;
		private bool m_UserIsApproved;
		private bool m__UserLastActivityDateIsNull;
		private bool m__UserLastLockoutDateIsNull;
		private bool m__UserLastLoginDateIsNull;
		private bool m__UserPasswordQuestionIsNull;
		private bool m__UserLastPasswordChangedDateIsNull;
		private bool m__UserPasswordIsNull;
		private bool m__UserPasswordAnswerIsNull;
		private bool whereFixed;
		private bool m__RoleIdIsNull;
		private bool m__RoleNameIsNull;
		private string m_UserComment;
		/// <summary>
		/// Name list copied from the Fill or FillPage argument; executePrivate builds its WHERE
		/// clause from it.
		/// </summary>
		private string[] AV8UserNam;
		private string m_UserFullName;
		private string m_UserName;
		private string m_UserEmail;
		private string m_UserPasswordQuestion;
		private string m_RoleName;
		private byte[] m_UserPassword;
		private byte[] m_UserPasswordAnswer;
		private DataStore dsDefault;
		private System.Resources.ResourceManager resourceManager;
		private System.Resources.ResourceManager resourceManagerTables;
		private ReadWriteConnection connDefault;
		private ReadWriteCommand cmUserSelect1;
		private IDataReader UserSelect1;
		private ReadWriteCommand cmUserSelect2;
		private IDataReader UserSelect2;
		private ReadWriteCommand cmRoleUserSelect1;
		private IDataReader RoleUserSelect1;

		/// <summary>
		/// The order list starts empty, so both order strings built here are "".
		/// </summary>
		public GetUserRolesByUserNamesDataAdapter()
		{
			dsDefault = new DataStore(new OracleHandler(), "System.Data.OracleClient", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);

			Init_order_User();

			orderString = GetOrderString(Order, true);
			reverseOrderString = GetOrderString(Order, false);
		}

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

		public System.Collections.ArrayList Order
		{
			get
			{
				return orderArray;
			}
			set
			{
				orderArray = value;
			}
		}

		/// <summary>
		/// Builds an ORDER BY clause from OrderAttribute items, writing DESC where an item's
		/// direction differs from AscendingOrder, so false reverses every column. Example:
		/// [UserName ascending, UserId descending] gives " ORDER BY  TM1.UserName,  TM1.UserId
		/// DESC" for true and " ORDER BY  TM1.UserName DESC,  TM1.UserId" for false. An empty list
		/// gives "".
		/// </summary>
		public static string GetOrderString(System.Collections.ArrayList ListOrder, bool AscendingOrder)
		{
			string sOrder = "";
			string sep = "";

			if (ListOrder.Count > 0)
				sep = " ORDER BY ";

			foreach(OrderAttribute order in ListOrder)
			{
				if (order.OrderAttributeAscending == AscendingOrder)
					sOrder += sep + " " + order.OrderAttributeString;
				else
					sOrder += sep + " " + order.OrderAttributeString + " DESC";

				// Only the first item gets the " ORDER BY " prefix; every later item is joined
				// with a comma.
				sep = ", ";
			}

			return sOrder;
		}

		#region IDataAdapter Members

		/// <summary>
		/// Fixed at Passthrough; the setter throws away any assigned value.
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
		/// Fixed at Ignore; the setter throws away any assigned value.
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
		/// Returns a new, empty collection on every call, so mappings added to it are not kept.
		/// </summary>
		public  ITableMappingCollection TableMappings
		{
			get
			{
				DataTableMappingCollection DTMC = new DataTableMappingCollection();
				return DTMC;
			}
		}

		/// <summary>
		/// Reads no schema from the database: it ignores schemaType and returns the tables the data
		/// set already holds, in collection order.
		/// </summary>
		public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
		{
			DataTable [] dataTable = new DataTable[dataSet.Tables.Count];
			dataSet.Tables.CopyTo(dataTable, 0);  
			return dataTable;
		}

		#endregion

		#region IDbDataAdapter Members

		/// <summary>
		/// Read-only adapter: Update always throws InvalidOperationException.
		/// </summary>
		public virtual int Update(DataSet dataSet)
		{
			throw new System.InvalidOperationException();
		}

		/// <summary>
		/// Creates the single AnsiString parameter through the provider factory on the first call
		/// and returns the same array on later calls. Its Value stays unset until SetFillParameters
		/// runs.
		/// </summary>
		public virtual IDataParameter[] GetFillParameters()
		{
			if (fillDataParameters == null)
			{
				DbParameter param;
				DbProviderFactory factory;
				
				factory = DbProviderFactories.GetFactory("System.Data.OracleClient");

				param = factory.CreateParameter();
				param.ParameterName = "UserName";
				param.DbType = System.Data.DbType.AnsiString;
				fillDataParameters = new DbParameter[]{ param };
			}
			return fillDataParameters;
		}

		/// <summary>
		/// The parameter array is created on the first call; every call stores the given userName.
		/// </summary>
		private void SetFillParameters(string[] userName)
		{
			if (fillDataParameters == null)
			{
				GetFillParameters();      
			}
			fillDataParameters[0].Value = userName;
		}

		/// <summary>
		/// Returns 0 on both paths, not a row count. On a cache hit the database is not touched.
		/// </summary>
		public virtual int Fill(UserRolesDataSet dataSet, string[] userName)
		{
			Cache cache = EnterpriseLibrary.Instance.GetCache();

			if (!cache.Retrieve(dataSet, "Fill", FillMethod.FillParameterized
					, new string[] { "UserName" }, new object[] { userName }))
			{
				// Resets the row buffers and picks the transaction before a connection is
				// requested, because the connection is opened with daCurrentTransaction.
				Initialize();

				connDefault = this.dsDefault.GetReadWriteConnection(daCurrentTransaction);

				//Starts method body
				//(1) Setting Fill parameters to class members
				GetUserRolesByUserNamesSet = dataSet;
				SetFillParameters(userName);

				AV8UserNam = userName;

				//(2) Executing
				orderString = GetOrderString(Order, true);
				reverseOrderString = GetOrderString(Order, false);

				try 
				{
					// startRow 0 with maxRows -1 selects every matching user with no rownum limit.
					executePrivate(0, -1);	
					// The result is cached only after executePrivate returns; an exception skips
					// this line, so a failed load is never cached.
					cache.Add(dataSet, "Fill", FillMethod.FillParameterized, new string[] { "UserName" }, new object[] { userName }, Configuration.Cache.PrettyOften); 	
				}
				finally 
				{
					// Disposes the data store even when executePrivate throws before reaching its
					// own Cleanup call.
					Cleanup();
				}
			}

			return 0;
		}

		/// <summary>
		/// Same flow as the name-list Fill, but startRow and maxRows are part of the cache key and
		/// are passed on to executePrivate, so each page is cached separately.
		/// </summary>
		public virtual int FillPage(UserRolesDataSet dataSet, string[] userName, int startRow, int maxRows)
		{
			Cache cache = EnterpriseLibrary.Instance.GetCache();

			if (!cache.Retrieve(dataSet, "FillPage", FillMethod.FillPageParameterized, new string[] { "UserName" }, new object[] { userName }, startRow, maxRows))
			{
				Initialize();

				connDefault = this.dsDefault.GetReadWriteConnection(daCurrentTransaction);

				//Starts method body
				//(1) Setting Fill parameters to class members
				GetUserRolesByUserNamesSet = dataSet;
				SetFillParameters(userName);

				AV8UserNam = userName;

				//(2) Executing
				orderString = GetOrderString(Order, true);
				reverseOrderString = GetOrderString(Order, false);

				try 
				{
					executePrivate(startRow, maxRows);	
					cache.Add(dataSet, "FillPage", FillMethod.FillPageParameterized, new string[] { "UserName" }, new object[] { userName }, startRow, maxRows, Configuration.Cache.PrettyOften); 	
				}
				finally 
				{
					Cleanup();
				}
			}

			return 0;
		}

		/// <summary>
		/// Runs without Initialize and without the cache, so it uses Transaction exactly as it
		/// stands and queries the database every time. The names are stored as fill parameters, so
		/// later parameterless fills use them.
		/// </summary>
		public virtual int GetRecordCount(string[] userName)
		{
		
			try
			{ 
				SetFillParameters(userName);
				return GetInternalRecordCount(userName);
			}
			finally 
			{
				Cleanup();
			}
		}

		/// <summary>
		/// Counts the rows in "User" whose UserName is in the list. The IN clause comes from
		/// dsDefault.ValueList with the given prefix and suffix, and a DBNull count is reported as
		/// 0.
		/// </summary>
		private int GetInternalRecordCount(string[] userName)
		{
			connDefault = this.dsDefault.GetReadWriteConnection(daCurrentTransaction);
			//Starts method body
			//(1) Setting Fill parameters to class members
			scmdbuf = "SELECT COUNT(*) FROM \"User\"";

			scmdbuf += " WHERE (" + dsDefault.ValueList(userName, "UserName IN (", ")") + ")";

			//(2) Executing
			cmUserSelect1 = connDefault.GetCommand(scmdbuf, false);
			cmUserSelect1.ErrorMask |= ErrorMask.NoBof;
			UserSelect1 = cmUserSelect1.FetchData();

			m_RecordCount = UserSelect1.IsDBNull(0) ? 0 : UserSelect1.GetInt32(0);

			UserSelect1.Close();

			return m_RecordCount;
		}

		/// <summary>
		/// A UserRolesDataSet is filled directly. Any other data set gets a temporary typed set,
		/// filled and then merged in. Both paths use the stored-parameter overload, which throws
		/// ArgumentException when no name list has been set before.
		/// </summary>
		public virtual int Fill(System.Data.DataSet dataSet)
		{
			GetUserRolesByUserNamesSet = dataSet as DataSets.UserRolesDataSet;
			if (GetUserRolesByUserNamesSet != null)
			{
				return this.Fill(GetUserRolesByUserNamesSet);
			}

			GetUserRolesByUserNamesSet = new DataSets.UserRolesDataSet();
			this.Fill(GetUserRolesByUserNamesSet);
			dataSet.Merge(GetUserRolesByUserNamesSet);
			return 0;
		}

		/// <summary>
		/// Paging version of the untyped Fill, with the same conversion and merge and the same need
		/// for stored parameters.
		/// </summary>
		public virtual int FillPage(System.Data.DataSet dataSet, int startRow, int maxRows)
		{
			GetUserRolesByUserNamesSet = dataSet as DataSets.UserRolesDataSet;
			if (GetUserRolesByUserNamesSet != null)
			{
				return this.FillPage(GetUserRolesByUserNamesSet, startRow, maxRows);
			}

			GetUserRolesByUserNamesSet = new DataSets.UserRolesDataSet();
			this.FillPage(GetUserRolesByUserNamesSet, startRow, maxRows);
			dataSet.Merge(GetUserRolesByUserNamesSet);
			return 0;
		}

		/// <summary>
		/// Throws ArgumentException unless fill parameters already exist. Otherwise it fills with
		/// the name list stored in the first parameter.
		/// </summary>
		public virtual int Fill(UserRolesDataSet dataSet)
		{
			if (fillDataParameters != null)
				Fill(dataSet, fillDataParameters[0].Value as string[] ?? new string[0]);
			else
				throw new System.ArgumentException();
			return 0;
		}
		
		/// <summary>
		/// Same as the overload above, but the stored name list is passed to FillPage with the
		/// given page bounds.
		/// </summary>
		public virtual int FillPage(UserRolesDataSet dataSet, int startRow, int maxRows)
		{
			if (fillDataParameters != null)
				FillPage(dataSet, fillDataParameters[0].Value as string[] ?? new string[0], startRow, maxRows);
			else
				throw new System.ArgumentException();
			return 0;
		}

		#endregion

		/// <summary>
		/// Expects connDefault, AV8UserNam and GetUserRolesByUserNamesSet to be set already by Fill
		/// or FillPage. maxRows below 0 means no limit, and startRow is used only when maxRows is 0
		/// or more.
		/// </summary>
		private void executePrivate(int startRow, int maxRows)
		{
			//(2) Executing
			sDynWhereString = "";
			// TM1 is the alias for "User" in every query below, so the filter refers to
			// TM1.UserName.
			sDynWhereString += " WHERE (" + dsDefault.ValueList(AV8UserNam, "TM1.UserName IN (", ")") + ")";

			sDynOrderString = "";
			sDynRevOrderString = "";

			sDynOrderString = sDynOrderString ?? "";
			sDynRevOrderString = sDynRevOrderString ?? "";

			int m;
			// Picks one of three query shapes. With startRow 0 a single rownum limit is enough.
			// Otherwise rownum is numbered in a nested query and the earlier rows are dropped.
			// Example: startRow 20 and maxRows 10 keep rownum <= 30 and then rnum > 20, which
			// gives rows 21 to 30.
			if(maxRows>=0)
			{
				if(startRow==0)
					scmdbuf = "SELECT * FROM ( SELECT TM1.UserComment, TM1.UserId, TM1.UserFullName, TM1.UserName, TM1.UserCanLogin, TM1.UserCreationDate, TM1.UserEmail, TM1.UserIsApproved, TM1.UserLastActivityDate, TM1.UserLastLockoutDate, TM1.UserLastLoginDate, TM1.UserPasswordQuestion, TM1.UserLastPasswordChangedDate, TM1.UserPassword, TM1.UserPasswordAnswer FROM \"User\" TM1" + sDynWhereString + sDynOrderString + ") WHERE rownum <= " + (startRow + maxRows);
				else
					scmdbuf = "SELECT * FROM ( SELECT a.*, rownum rnum FROM ( SELECT TM1.UserComment, TM1.UserId, TM1.UserFullName, TM1.UserName, TM1.UserCanLogin, TM1.UserCreationDate, TM1.UserEmail, TM1.UserIsApproved, TM1.UserLastActivityDate, TM1.UserLastLockoutDate, TM1.UserLastLoginDate, TM1.UserPasswordQuestion, TM1.UserLastPasswordChangedDate, TM1.UserPassword, TM1.UserPasswordAnswer FROM \"User\" TM1" + sDynWhereString + sDynOrderString + ") a WHERE rownum <= " + (startRow + maxRows) + " ) WHERE rnum > " + startRow.ToString();
			}
			else
			   scmdbuf =  "SELECT TM1.UserComment, TM1.UserId, TM1.UserFullName, TM1.UserName, TM1.UserCanLogin, TM1.UserCreationDate, TM1.UserEmail, TM1.UserIsApproved, TM1.UserLastActivityDate, TM1.UserLastLockoutDate, TM1.UserLastLoginDate, TM1.UserPasswordQuestion, TM1.UserLastPasswordChangedDate, TM1.UserPassword, TM1.UserPasswordAnswer FROM \"User\" TM1" + sDynWhereString + sDynOrderString;

			cmUserSelect2 = connDefault.GetCommand(scmdbuf, false);
			cmUserSelect2.ErrorMask |= ErrorMask.NoBof;
			UserSelect2 = cmUserSelect2.FetchData();
			// m never equals -1, so an unlimited read runs until HasMoreRows is false, while a
			// limit stops after maxRows rows. The column values are read first, and Read() at the
			// end of each pass moves to the next row and updates HasMoreRows.
			for(m = 0; (((Command)cmUserSelect2).HasMoreRows && m != maxRows); m++)
			{
			// The indexes 0 to 14 follow the column order of the SELECT above, not the order of
			// attributeNames, so changing the SELECT list means changing these indexes too.
			this.m_UserComment = dsDefault.Db.GetString    (UserSelect2, 0, ref this.m__UserCommentIsNull);
			this.m_UserId      = dsDefault.Db.GetInt32     (UserSelect2, 1, ref this.m__UserIdIsNull);
			this.m_UserFullName= dsDefault.Db.GetStringNE  (UserSelect2, 2, ref this.m__UserFullNameIsNull);
			this.m_UserName    = dsDefault.Db.GetString    (UserSelect2, 3, ref this.m__UserNameIsNull);
			this.m_UserCanLogin= dsDefault.Db.GetBoolean   (UserSelect2, 4, ref this.m__UserCanLoginIsNull);
			this.m_UserCreationDate = dsDefault.Db.GetDateTime(UserSelect2, 5, ref this.m__UserCreationDateIsNull);
			this.m_UserEmail   = dsDefault.Db.GetStringNE  (UserSelect2, 6, ref this.m__UserEmailIsNull);
			this.m_UserIsApproved = dsDefault.Db.GetBoolean(UserSelect2, 7, ref this.m__UserIsApprovedIsNull);
			this.m_UserLastActivityDate = dsDefault.Db.GetDateTime(UserSelect2, 8, ref this.m__UserLastActivityDateIsNull);
			this.m_UserLastLockoutDate = dsDefault.Db.GetDateTime(UserSelect2, 9, ref this.m__UserLastLockoutDateIsNull);
			this.m_UserLastLoginDate = dsDefault.Db.GetDateTime(UserSelect2, 10, ref this.m__UserLastLoginDateIsNull);
			this.m_UserPasswordQuestion= dsDefault.Db.GetStringNE(UserSelect2, 11, ref this.m__UserPasswordQuestionIsNull);
			this.m_UserLastPasswordChangedDate = dsDefault.Db.GetDateTime(UserSelect2, 12, ref this.m__UserLastPasswordChangedDateIsNull);
			this.m_UserPassword= dsDefault.Db.GetBinary(UserSelect2, 13, ref this.m__UserPasswordIsNull);
			this.m_UserPasswordAnswer= dsDefault.Db.GetBinary(UserSelect2, 14, ref this.m__UserPasswordAnswerIsNull);
				// Each column whose null flag was set by the reader is stored as DBNull; otherwise
				// the value read is stored.
				this.rowUser = GetUserRolesByUserNamesSet.User.NewUserRow();

				rowUser["UserId"] = ((m__UserIdIsNull) ? Convert.DBNull : (object)m_UserId);
				rowUser["UserFullName"] = ((m__UserFullNameIsNull) ? Convert.DBNull : m_UserFullName);
				rowUser["UserName"] = ((m__UserNameIsNull) ? Convert.DBNull : m_UserName);
				rowUser["UserPassword"] = ((m__UserPasswordIsNull) ? Convert.DBNull : m_UserPassword);
				rowUser["UserCanLogin"] = ((m__UserCanLoginIsNull) ? Convert.DBNull : (object)m_UserCanLogin);
				rowUser["UserComment"] = ((m__UserCommentIsNull) ? Convert.DBNull : m_UserComment);
				rowUser["UserCreationDate"] = ((m__UserCreationDateIsNull) ? Convert.DBNull : (object)m_UserCreationDate);
				rowUser["UserEmail"] = ((m__UserEmailIsNull) ? Convert.DBNull : m_UserEmail);
				rowUser["UserIsApproved"] = ((m__UserIsApprovedIsNull) ? Convert.DBNull : (object)m_UserIsApproved);
				rowUser["UserLastActivityDate"] = ((m__UserLastActivityDateIsNull) ? Convert.DBNull : (object)m_UserLastActivityDate);
				rowUser["UserLastLockoutDate"] = ((m__UserLastLockoutDateIsNull) ? Convert.DBNull : (object)m_UserLastLockoutDate);
				rowUser["UserLastLoginDate"] = ((m__UserLastLoginDateIsNull) ? Convert.DBNull : (object)m_UserLastLoginDate);
				rowUser["UserPasswordQuestion"] = ((m__UserPasswordQuestionIsNull) ? Convert.DBNull : m_UserPasswordQuestion);
				rowUser["UserPasswordAnswer"] = ((m__UserPasswordAnswerIsNull) ? Convert.DBNull : m_UserPasswordAnswer);
				rowUser["UserLastPasswordChangedDate"] = ((m__UserLastPasswordChangedDateIsNull) ? Convert.DBNull : (object)m_UserLastPasswordChangedDate);
				AddRowUser();
				((Command)cmUserSelect2).HasMoreRows = UserSelect2.Read();
			}
			UserSelect2.Close();
			m_WhereString3 = "";
			// The role query must cover the same users as the page. When paged, it joins RoleUser
			// to a subquery of the same window of user ids, ordered by UserId and aliased TMX.
			if(maxRows>=0)
			{
				if(startRow==0)
					m_SubSelTopString6 = "( SELECT * FROM ( SELECT TM1.UserId FROM \"User\" TM1" + sDynWhereString + " ORDER BY TM1.UserId ) WHERE rownum <= " + (startRow + maxRows) + ")";
				else
					m_SubSelTopString6 = "( SELECT * FROM ( SELECT a.*, rownum rnum FROM ( SELECT TM1.UserId FROM \"User\" TM1" + sDynWhereString + " ORDER BY TM1.UserId ) a WHERE rownum <= " + (startRow + maxRows) + " ) WHERE rnum > " + startRow.ToString() + ")";
			
				scmdbuf = "SELECT T1.UserId, T1.RoleId, T2.RoleName FROM ((RoleUser T1 INNER JOIN Role T2 ON T2.RoleId = T1.RoleId) INNER JOIN  " + m_SubSelTopString6 + "  TMX ON TMX.UserId = T1.UserId)" + m_WhereString3 + " ORDER BY T1.UserId";
			}else{
				// In the unpaged case the full "User" table is joined as TM1, so the TM1.UserName
				// filter in sDynWhereString applies to it directly.
				if(string.Compare(m_WhereString3.TrimEnd(' '), "".TrimEnd(' '),false, CultureInfo.CurrentCulture)==0)
				{
					sWhereSep = "";
				}
				else
				{
					sWhereSep = "";
					if(string.Compare(sDynWhereString.TrimEnd(' '), "".TrimEnd(' '), false, CultureInfo.CurrentCulture)!=0)
						sWhereSep = " AND ";
					else
						sWhereSep = " WHERE ";
					m_WhereString3 = m_WhereString3.Substring(7);
				}
				m_SubSelTopString6 = "\"User\"";

				scmdbuf = "SELECT T1.UserId, T1.RoleId, T2.RoleName FROM ((RoleUser T1 INNER JOIN Role T2 ON T2.RoleId = T1.RoleId) INNER JOIN  " + m_SubSelTopString6 + "  TM1 ON TM1.UserId = T1.UserId)" + sDynWhereString + " " + sWhereSep + " " + m_WhereString3+" ORDER BY T1.UserId ";
			}
			cmRoleUserSelect1 = connDefault.GetCommand(scmdbuf, false);
			cmRoleUserSelect1.ErrorMask |= ErrorMask.NoBof;
			RoleUserSelect1 = cmRoleUserSelect1.FetchData();
			// Reads in the same way as the user loop but with no row limit: every role row
			// returned for the selected users is added.
			while (((Command)cmRoleUserSelect1).HasMoreRows)
			{
			this.m_UserId      = dsDefault.Db.GetInt32     (RoleUserSelect1, 0, ref this.m__UserIdIsNull);
			this.m_RoleId      = dsDefault.Db.GetInt32     (RoleUserSelect1, 1, ref this.m__RoleIdIsNull);
			this.m_RoleName    = dsDefault.Db.GetString    (RoleUserSelect1, 2, ref this.m__RoleNameIsNull);
			this.m_RoleName    = dsDefault.Db.GetString    (RoleUserSelect1, 2, ref this.m__RoleNameIsNull);
				this.rowRoleUser = GetUserRolesByUserNamesSet.RoleUser.NewRoleUserRow();

				rowRoleUser["RoleId"] = ((m__RoleIdIsNull) ? Convert.DBNull : (object)m_RoleId);
				rowRoleUser["RoleName"] = ((m__RoleNameIsNull) ? Convert.DBNull : m_RoleName);
				// UserId is set through the typed property, with no null check, unlike RoleId and
				// RoleName.
				rowRoleUser.UserId = m_UserId;
				AddRowRoleuser();
				((Command)cmRoleUserSelect1).HasMoreRows = RoleUserSelect1.Read();
			}
			RoleUserSelect1.Close();
			
			// Disposes the data store here as well; Fill and FillPage call Cleanup again in their
			// finally blocks.
			Cleanup();
		} // Execute

		/// <summary>
		/// Disposes the shared DataStore that the connection came from; it runs after each fill and
		/// after each count.
		/// </summary>
		protected void Cleanup()
		{
			this.dsDefault.Dispose();
		}

		/// <summary>
		/// AcceptChanges leaves each new row Unchanged, so the data set holds no pending inserts
		/// after a fill.
		/// </summary>
		private void AddRowRoleuser()
		{
			GetUserRolesByUserNamesSet.RoleUser.AddRoleUserRow(rowRoleUser);
			rowRoleUser.AcceptChanges();
		} // AddRowRoleuser
		private void AddRowUser()
		{
			GetUserRolesByUserNamesSet.User.AddUserRow(rowUser);
			rowUser.AcceptChanges();
		} // AddRowUser
		private void Init_order_User()
		{
			Order = new ArrayList();
		} // Init_order_User

		/// <summary>
		/// Looks up the column name by the enum's numeric value, so Attribute and attributeNames
		/// must keep the same order and the same length of 15.
		/// </summary>
		public static string GetAttributeName(Attribute attribute)
		{
			return attributeNames[(int)attribute];
		}

		/// <summary>
		/// Resets every row buffer and null flag before a fill, so values left over from a previous
		/// call cannot leak into new rows.
		/// </summary>
		private void Initialize()
		{
			this.resourceManager        = Vallevan.Utils.ResourceManager.Instance;
			this.resourceManagerTables  = new System.Resources.ResourceManager("Vallevan.Tables", Assembly.GetExecutingAssembly());
			scmdbuf = "";
			m_RecordCount = 0;
			sDynWhereString = "";
			sDynOrderString = "";
			sDynRevOrderString = "";
			m__UserCommentIsNull = false;
			m_UserComment = "";
			m__UserIdIsNull = false;
			m_UserId = 0;
			m__UserFullNameIsNull = false;
			m_UserFullName = "";
			m__UserNameIsNull = false;
			m_UserName = "";
			m__UserCanLoginIsNull = false;
			m_UserCanLogin = false;
			m__UserCreationDateIsNull = false;
			m_UserCreationDate = DateTime.MinValue;
			m__UserEmailIsNull = false;
			m_UserEmail = "";
			m__UserIsApprovedIsNull = false;
			m_UserIsApproved = false;
			m__UserLastActivityDateIsNull = false;
			m_UserLastActivityDate = DateTime.MinValue;
			m__UserLastLockoutDateIsNull = false;
			m_UserLastLockoutDate = DateTime.MinValue;
			m__UserLastLoginDateIsNull = false;
			m_UserLastLoginDate = DateTime.MinValue;
			m__UserPasswordQuestionIsNull = false;
			m_UserPasswordQuestion = "";
			m__UserLastPasswordChangedDateIsNull = false;
			m_UserLastPasswordChangedDate = DateTime.MinValue;
			m__UserPasswordIsNull = false;
			m_UserPassword = new byte[1];
			m__UserPasswordAnswerIsNull = false;
			m_UserPasswordAnswer = new byte[1];
			m_SubSelTopString6 = "";
			m_WhereString3 = "";
			whereFixed = false;
			sWhereSep = "";
			m__RoleIdIsNull = false;
			m_RoleId = 0;
			m__RoleNameIsNull = false;
			m_RoleName = "";
			// A caller-assigned transaction is kept. If none is set, or the current one came from
			// the thread slot, it is read from the slot again, so each fill follows the thread's
			// current transaction.
			if(Transaction==null || Transaction==m_SlotTransaction)
				this.Transaction = m_SlotTransaction = (IDbTransaction)Thread.GetData(Thread.GetNamedDataSlot(Vallevan.Data.VallevanTransaction.TransactionSlotName));
		}

		/// <summary>
		/// Column names in TM1 form, indexed by Attribute; they are used by GetAttributeName and
		/// OrderAttribute.
		/// </summary>
		private static string [] attributeNames = 
		{
			"TM1.UserId",
			"TM1.UserFullName",
			"TM1.UserName",
			"TM1.UserPassword",
			"TM1.UserCanLogin",
			"TM1.UserComment",
			"TM1.UserCreationDate",
			"TM1.UserEmail",
			"TM1.UserIsApproved",
			"TM1.UserLastActivityDate",
			"TM1.UserLastLockoutDate",
			"TM1.UserLastLoginDate",
			"TM1.UserPasswordQuestion",
			"TM1.UserPasswordAnswer",
			"TM1.UserLastPasswordChangedDate"
		};

		public enum Attribute
		{
			UserId,
			UserFullName,
			UserName,
			UserPassword,
			UserCanLogin,
			UserComment,
			UserCreationDate,
			UserEmail,
			UserIsApproved,
			UserLastActivityDate,
			UserLastLockoutDate,
			UserLastLoginDate,
			UserPasswordQuestion,
			UserPasswordAnswer,
			UserLastPasswordChangedDate,
		}

		/// <summary>
		/// Ordering item consumed by GetOrderString. The column text is resolved from
		/// attributeNames when the item is constructed, and the one-argument constructor defaults
		/// to ascending order.
		/// </summary>
		public class OrderAttribute
		{
			public Attribute   OrderAttributeName;
			public bool        OrderAttributeAscending;
			public string      OrderAttributeString;

			public OrderAttribute(Attribute orderAttributeName, bool orderAttributeAscending)
			{
				OrderAttributeName      = orderAttributeName;
				OrderAttributeAscending = orderAttributeAscending;
				OrderAttributeString    = attributeNames[(int)OrderAttributeName];
			}

			public OrderAttribute(Attribute orderAttributeName)
			{
				OrderAttributeName      = orderAttributeName;
				OrderAttributeAscending = true;
				OrderAttributeString    = attributeNames[(int)OrderAttributeName];
			}
		}
	}
}
