/*
 * Reads rows of the [User] table whose UserName begins with a given text into a typed UserDataSet,
 * either all matches or one page of them, behind the IDataAdapter interface. Every database-backed
 * fill first asks the shared cache, keyed by user name, filter text and ORDER BY text. On a miss
 * it resets its working fields, opens a connection, builds the SQL in executePrivate, copies each
 * fetched row into the dataset and adds the result to the cache. Sorting comes from the Order
 * list, which GetOrderString turns into SQL. An optional Filter is spliced in before the name
 * condition. Query text, readers and per-column values live in instance fields shared by the
 * helper methods, and Cleanup disposes the data store after each run.
 */
using System;

using System.Collections;
using System.Data;
using System.Data.Common;
using System.Threading;

using Vallevan;
using Vallevan.Caching;
using Vallevan.Data;
using Vallevan.Utils;

using Vallevan.EnterpriseLibrary.Security;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;


namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.SqlServer { 

    /// <summary>
    /// The generic IDataAdapter members are either routed to the typed fills or left inert:
    /// mappings and schema actions are fixed, and Update throws.
    /// </summary>
    public class GetUsersByNameDataAdapter : IDataAdapter, IGetUsersByNameDataAdapter
    {
		public GetUsersByNameDataAdapter() 
		{
			dsDefault = new DataStore( new SqlServer2005Handler(), "System.Data.SqlClient", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName) ;
			// Order starts as an empty list, so both order strings computed next are empty and
			// queries carry no ORDER BY until Order gets items and a fill rebuilds the strings.
			Init_order_User() ;
			// Current ordering
			orderString = GetOrderString( Order, true);
			reverseOrderString = GetOrderString( Order, false);
		}

		public IDbTransaction  Transaction
		{
			get { return daCurrentTransaction;}
			set { daCurrentTransaction = value;}
		}

		/// <summary>
		/// Assigning a new list does not rebuild orderString; Fill and FillPage recompute it from
		/// this list before every database run, and the cache key is built from it too.
		/// </summary>
		public ArrayList Order 
		{
			get { return orderArray;}
			set { orderArray = value;}
		}

		/// <summary>
		/// Builds an ORDER BY clause from the list, or "" for an empty list. Example: with
		/// [UserName ascending, UserId descending] and AscendingOrder true, the result is " ORDER
		/// BY  TM1.[UserName],  TM1.[UserId] DESC".
		/// </summary>
		public static string GetOrderString( ArrayList ListOrder, bool AscendingOrder)
		{
			string o;
			string sOrderSep;
			o = "" ;
			sOrderSep = "" ;
			if (ListOrder.Count > 0)
			{
				sOrderSep = " ORDER BY ";
			}
			foreach( OrderAttribute loop_item in ListOrder)
			{
				// With AscendingOrder false the sense flips: items marked ascending get DESC and
				// descending items get none, which yields the reversed sort kept in
				// reverseOrderString.
				if(loop_item.OrderAttributeAscending == AscendingOrder) 
				{
					o = o + sOrderSep + " " + loop_item.OrderAttributeString ;
				}
				else
				{
					o = o + sOrderSep + " " + loop_item.OrderAttributeString + " DESC";
				}
				// After the first item the separator becomes a comma, so " ORDER BY " is emitted
				// exactly once.
				sOrderSep = ", ";
			}
			return o ;
		}

		public MissingMappingAction MissingMappingAction
		{
			get
			{
				return MissingMappingAction.Passthrough;
			}
			// Assignments are ignored; the getter always reports Passthrough.
			set {}
		}

		public MissingSchemaAction MissingSchemaAction
		{
			get
			{
				return MissingSchemaAction.Ignore;
			}
			set {}
		}

		/// <summary>
		/// A new empty collection is returned on every read, so mappings added through it are not
		/// kept.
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
		/// Hands back the tables already present in dataSet without querying the database;
		/// schemaType plays no part.
		/// </summary>
		public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
		{
			DataTable[] tables = new DataTable[dataSet.Tables.Count];
			dataSet.Tables.CopyTo(tables, 0);
			return tables;
		}

		/// <summary>
		/// The adapter only reads; writing changes back always throws.
		/// </summary>
		public virtual int Update(DataSet dataSet)
		{
			throw new InvalidOperationException();
		}

		/// <summary>
		/// Creates a single AnsiString parameter named UserName through the SqlClient provider
		/// factory on first call and keeps the array, so later calls return the same object whose
		/// Value SetFillParameters writes.
		/// </summary>
		public virtual IDataParameter[] GetFillParameters()
		{
			if (fillDataParameters == null)
			{
				DbProviderFactory provider = DbProviderFactories.GetFactory("System.Data.SqlClient");
				DbParameter parameterUserName = provider.CreateParameter();;
				parameterUserName.ParameterName = "UserName";
				parameterUserName.DbType = DbType.AnsiString;
				fillDataParameters = new DbParameter[1]{parameterUserName};
			}

			return fillDataParameters;
		}

		/// <summary>
		/// Ensures the one-element parameter array exists, then stores the name in it so the
		/// parameterless Fill and FillPage overloads can read it back.
		/// </summary>
		private void SetFillParameters( string userName)
		{
			if (fillDataParameters == null)
			{
				GetFillParameters();
			}
			fillDataParameters[0].Value = userName;
		}

		/// <summary>
		/// Fills the dataset with every user whose name starts with userName. When the cache lookup
		/// succeeds, no database work happens at all.
		/// </summary>
		public virtual int Fill( Database.DataSets.UserDataSet dataSet, string userName)
		{
			Cache cache = EnterpriseLibrary.Instance.GetCache();
			if (!cache.Retrieve(dataSet, "Fill", FillMethod.DataView, new string[3]{ "UserName", "Filter", "Order"}, new object[3]{ userName, filterString ?? "", GetOrderString( Order, true)}))
			{
				// Initialize resets AV8UserNam to "", so it has to run before the name is stored
				// below.
				Initialize();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				// Block
				{
					GetUsersByNameSet = dataSet;
					SetFillParameters(userName);
					// executePrivate reads the name from this field, not from the method argument.
					AV8UserNam = userName ;
					// Current ordering
					orderString = GetOrderString( Order, true);
					reverseOrderString = GetOrderString( Order, false);

					try
					{

						executePrivate(0, -1);
						// Reached only when executePrivate returns without throwing, so a failed
						// read is never cached. orderString was just rebuilt from the same Order,
						// so this key equals the one Retrieve used.
						EnterpriseLibrary.Instance.GetCache().Add(dataSet, "Fill", FillMethod.DataView, new string[3]{ "UserName", "Filter", "Order"}, new object[3]{ userName, filterString ?? "", orderString}, Configuration.Cache.PrettyOften);
					}
					finally
					{
						// Runs even when the query throws, so the data store is disposed on every
						// path.
						Cleanup();
					}
				}
			}
			// Returns 0 whether the rows came from the cache or the database; the number of rows
			// loaded is not reported.
			return 0;
		}

		public virtual int FillPage( Database.DataSets.UserDataSet dataSet, string userName, int startRow, int maxRows)
		{
			Cache cache = EnterpriseLibrary.Instance.GetCache();
			// startRow and maxRows are part of the cache lookup, so each page of the same query is
			// cached on its own.
			if (!cache.Retrieve(dataSet, "FillPage", FillMethod.PageDataView, new string[3]{ "UserName", "Filter", "Order"}, new object[3]{ userName, filterString ?? "", GetOrderString( Order, true)}, startRow, maxRows))
			{
				Initialize();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				// Block
				{
					GetUsersByNameSet = dataSet;
					SetFillParameters(userName);
					AV8UserNam = userName ;
					// Current ordering
					orderString = GetOrderString( Order, true);
					reverseOrderString = GetOrderString( Order, false);

					try
					{

						executePrivate(startRow, maxRows);
						EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPage", FillMethod.PageDataView, new string[3]{ "UserName", "Filter", "Order"}, new object[3]{ userName, filterString ?? "", orderString}, startRow, maxRows, Configuration.Cache.PrettyOften);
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
		/// Counts matching rows using the same prefix pattern and filter as the fills, without
		/// consulting the cache or calling Initialize.
		/// </summary>
		public virtual int GetRecordCount(string userName)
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

		private int GetInternalRecordCount(string userName)
		{
			connDefault=dsDefault.GetReadWriteConnection(daCurrentTransaction);
			// Block
			{
				string sWhereBase;
				// Using cursor CsrUserSelect1
				sWhereBase = " WHERE " + filterString + "  TM1.[UserName] like @UserName";
				scmdbuf = "SELECT COUNT(*) FROM [User] TM1" + sWhereBase + "  ";
				cmUserSelect1 = connDefault.GetCommand(scmdbuf, false);
				if (cmUserSelect1.IDbCommand.Parameters.Count == 0)
				{
					cmUserSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserName", DbType.AnsiString, 255));
				};
				// The trimmed name is padded with % to the 255-character parameter size, turning
				// LIKE into a prefix match. Example: "ab  " becomes "ab" plus 253 %; an empty name
				// gives only % and matches every non-null name.
				lV8UserNam = StringUtil.PadRight( StringUtil.RTrim( userName), 255, "%") ;
				cmUserSelect1.SetParameter(0, lV8UserNam);
				cmUserSelect1.ErrorMask |= ErrorMask.DetailedException;
				UserSelect1 = cmUserSelect1.FetchData();
				// A NULL count comes back as 0.
				m_RecordCount = ( UserSelect1.IsDBNull(0) ? 0 : UserSelect1.GetInt32(0));;
				UserSelect1.Close();
				// End Using cursor CsrUserSelect1
				return m_RecordCount;
			}
		}		

		/// <summary>
		/// A typed UserDataSet is filled in place. Any other DataSet gets a temporary typed set
		/// that is filled and then merged into it. Both paths need the UserName parameter value set
		/// beforehand.
		/// </summary>
		public virtual int Fill(DataSet dataSet)
		{
			GetUsersByNameSet = ( dataSet as Database.DataSets.UserDataSet);
			if (GetUsersByNameSet != null)
			{
				return Fill(GetUsersByNameSet);
			}
			else
			{
				GetUsersByNameSet = new Database.DataSets.UserDataSet ();
				Fill(GetUsersByNameSet);
				dataSet.Merge(GetUsersByNameSet);
			}
			return 0;
		}

		public virtual int FillPage(DataSet dataSet, int startRow, int maxRows)
		{
			GetUsersByNameSet = ( dataSet as Database.DataSets.UserDataSet);
			if (GetUsersByNameSet != null)
			{
				return FillPage(GetUsersByNameSet, startRow, maxRows);
			}
			else
			{
				GetUsersByNameSet = new Database.DataSets.UserDataSet ();
				FillPage(GetUsersByNameSet, startRow, maxRows);
				dataSet.Merge(GetUsersByNameSet);
			}
			return 0;
		}

		/// <summary>
		/// Precondition: GetFillParameters must have been called, and its Value set, before this
		/// overload is used. Otherwise it throws ArgumentException. The stored value is turned into
		/// text and passed as the user name.
		/// </summary>
		public virtual int Fill(Database.DataSets.UserDataSet dataSet)
		{
			if (fillDataParameters != null)
			{
				Fill(dataSet, fillDataParameters[0].Value.ToString( ));
			}
			else
			{
				throw new ArgumentException();
			};
			return 0;
		}



		public virtual int FillPage(Database.DataSets.UserDataSet  dataSet, int startRow, int maxRows)
		{
			if (fillDataParameters != null)
			{
				FillPage(dataSet, fillDataParameters[0].Value.ToString( ), startRow, maxRows);
			}
			else
			{
				throw new ArgumentException();
			};
			return 0;
		}

        #region executePrivate

        /// <summary>
        /// Picks one of three queries. maxRows below 0 returns every match. startRow 0 uses a plain
        /// SELECT TOP. Any later page skips rows with a nested NOT IN query.
        /// </summary>
        private void executePrivate(int startRow, int maxRows)
		{
			string sWhereBase;
			// Using cursor CsrUserSelect2
			m_WhereString = " WHERE " + filterString + "  TM1.[UserName] like @UserName";
			if (maxRows >= 0)
			{
				if (startRow == 0)
				{
					scmdbuf = "SELECT TOP " + maxRows.ToString() + "  TM1.[UserId], TM1.[UserName], TM1.[UserFullName], TM1.[UserCanLogin], TM1.[UserComment], TM1.[UserCreationDate], TM1.[UserEmail], TM1.[UserIsApproved], TM1.[UserLastActivityDate], TM1.[UserLastLockoutDate], TM1.[UserLastLoginDate], TM1.[UserPasswordQuestion], TM1.[UserLastPasswordChangedDate], TM1.[UserPassword], TM1.[UserPasswordAnswer] FROM [User] TM1" + m_WhereString + orderString ;
				}
				else
				{
					sWhereBase = m_WhereString ;
					// m_WhereString always begins with " WHERE " here, so this test never finds it
					// empty, and the inner condition is joined with " AND ".
					if (String.Compare( sWhereBase.TrimEnd( new char[] {' '}), "".TrimEnd( new char[] {' '}), false, System.Globalization.CultureInfo.CurrentCulture) == 0)
					{
						sWhereSep = " WHERE " ;
					}
					else
					{
						sWhereSep = " AND " ;
					}
					int LRecordCount;
					LRecordCount = GetInternalRecordCount( AV8UserNam);
					// Rows actually available for the page. Example: 25 matches, startRow 20,
					// maxRows 10 gives 25 < 30 and 25 >= 20, so 5. With 15 matches it gives 0, and
					// the method returns without querying. Only that zero case is acted on.
					m_TopRowCount = (LRecordCount >= (startRow+maxRows) ? maxRows : (LRecordCount >= startRow ? LRecordCount-startRow : 0));
					if (m_TopRowCount == 0)
					{
						return;
					}
					// Innermost: ids of the first startRow rows in sort order. Middle: the next
					// maxRows ids not among them. Outer: full columns for those ids. Example:
					// startRow 20, maxRows 10 yields rows 21 to 30.
					scmdbuf = "SELECT TM1.[UserId], TM1.[UserName], TM1.[UserFullName], TM1.[UserCanLogin], TM1.[UserComment], TM1.[UserCreationDate], TM1.[UserEmail], TM1.[UserIsApproved], TM1.[UserLastActivityDate], TM1.[UserLastLockoutDate], TM1.[UserLastLoginDate], TM1.[UserPasswordQuestion], TM1.[UserLastPasswordChangedDate], TM1.[UserPassword], TM1.[UserPasswordAnswer] FROM [User] TM1 WHERE TM1.[UserId] IN ( SELECT TOP " + maxRows.ToString() + " TM1.[UserId]  FROM [User] TM1" + m_WhereString + sWhereSep + "TM1.[UserId] NOT IN ( SELECT TOP " + startRow.ToString() + " TM1.[UserId]  FROM [User] TM1" + m_WhereString + orderString + ")" + orderString + ")" + orderString;
				}
			}
			else
			{
				scmdbuf = "SELECT TM1.[UserId], TM1.[UserName], TM1.[UserFullName], TM1.[UserCanLogin], TM1.[UserComment], TM1.[UserCreationDate], TM1.[UserEmail], TM1.[UserIsApproved], TM1.[UserLastActivityDate], TM1.[UserLastLockoutDate], TM1.[UserLastLoginDate], TM1.[UserPasswordQuestion], TM1.[UserLastPasswordChangedDate], TM1.[UserPassword], TM1.[UserPasswordAnswer] FROM [User] TM1" + m_WhereString + orderString + " ";
            }

            cmUserSelect2 = connDefault.GetCommand(scmdbuf, false);
            if (cmUserSelect2.IDbCommand.Parameters.Count == 0)
            {
                cmUserSelect2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserName", DbType.AnsiString, 255));
            };
            lV8UserNam = StringUtil.PadRight(StringUtil.RTrim(AV8UserNam), 255, "%");
            cmUserSelect2.SetParameter(0, lV8UserNam);
            cmUserSelect2.ErrorMask |= ErrorMask.DetailedException;
            UserSelect2 = cmUserSelect2.FetchData();
            int nRowsThisPage;
            nRowsThisPage = 0;
            // Stops after maxRows rows. With maxRows -1 the counter can never equal it, so every
            // fetched row is read.
            while (cmUserSelect2.HasMoreRows && nRowsThisPage != maxRows)
            {
                // Column indexes follow the SELECT list, where UserPassword is 13 and
                // UserPasswordAnswer is 14. That order differs from the Attribute enum, so the two
                // must not be confused when columns are added.
                m_UserId = dsDefault.Db.GetInt32(UserSelect2, 0, ref m__UserIdIsNull);
                m_UserName = dsDefault.Db.GetString(UserSelect2, 1, ref m__UserNameIsNull);
                m_UserFullName = dsDefault.Db.GetStringNE(UserSelect2, 2, ref m__UserFullNameIsNull);
                m_UserCanLogin = dsDefault.Db.GetBoolean(UserSelect2, 3, ref m__UserCanLoginIsNull);
                m_UserComment = dsDefault.Db.GetString(UserSelect2, 4, ref m__UserCommentIsNull);
                m_UserCreationDate = dsDefault.Db.GetDateTime(UserSelect2, 5, ref m__UserCreationDateIsNull);
                m_UserEmail = dsDefault.Db.GetStringNE(UserSelect2, 6, ref m__UserEmailIsNull);
                m_UserIsApproved = dsDefault.Db.GetBoolean(UserSelect2, 7, ref m__UserIsApprovedIsNull);
                m_UserLastActivityDate = dsDefault.Db.GetDateTime(UserSelect2, 8, ref m__UserLastActivityDateIsNull);
                m_UserLastLockoutDate = dsDefault.Db.GetDateTime(UserSelect2, 9, ref m__UserLastLockoutDateIsNull);
                m_UserLastLoginDate = dsDefault.Db.GetDateTime(UserSelect2, 10, ref m__UserLastLoginDateIsNull);
                m_UserPasswordQuestion = dsDefault.Db.GetStringNE(UserSelect2, 11, ref m__UserPasswordQuestionIsNull);
                m_UserLastPasswordChangedDate = dsDefault.Db.GetDateTime(UserSelect2, 12, ref m__UserLastPasswordChangedDateIsNull);
                m_UserPassword = dsDefault.Db.GetBinary(UserSelect2, 13, ref m__UserPasswordIsNull);
                m_UserPasswordAnswer = dsDefault.Db.GetBinary(UserSelect2, 14, ref m__UserPasswordAnswerIsNull);
                rowUser = GetUsersByNameSet.User.NewUserRow();
                // Each column flagged NULL by the reader is stored as DBNull rather than the
                // default value held in its field.
                rowUser["UserId"] = (m__UserIdIsNull ? Convert.DBNull : m_UserId);
                rowUser["UserName"] = (m__UserNameIsNull ? Convert.DBNull : m_UserName);
                rowUser["UserFullName"] = (m__UserFullNameIsNull ? Convert.DBNull : m_UserFullName);
                rowUser["UserCanLogin"] = (m__UserCanLoginIsNull ? Convert.DBNull : m_UserCanLogin);
                rowUser["UserPassword"] = (m__UserPasswordIsNull ? Convert.DBNull : m_UserPassword);
                rowUser["UserComment"] = (m__UserCommentIsNull ? Convert.DBNull : m_UserComment);
                rowUser["UserCreationDate"] = (m__UserCreationDateIsNull ? Convert.DBNull : m_UserCreationDate);
                rowUser["UserEmail"] = (m__UserEmailIsNull ? Convert.DBNull : m_UserEmail);
                rowUser["UserIsApproved"] = (m__UserIsApprovedIsNull ? Convert.DBNull : m_UserIsApproved);
                rowUser["UserLastActivityDate"] = (m__UserLastActivityDateIsNull ? Convert.DBNull : m_UserLastActivityDate);
                rowUser["UserLastLockoutDate"] = (m__UserLastLockoutDateIsNull ? Convert.DBNull : m_UserLastLockoutDate);
                rowUser["UserLastLoginDate"] = (m__UserLastLoginDateIsNull ? Convert.DBNull : m_UserLastLoginDate);
                rowUser["UserPasswordQuestion"] = (m__UserPasswordQuestionIsNull ? Convert.DBNull : m_UserPasswordQuestion);
                rowUser["UserPasswordAnswer"] = (m__UserPasswordAnswerIsNull ? Convert.DBNull : m_UserPasswordAnswer);
                rowUser["UserLastPasswordChangedDate"] = (m__UserLastPasswordChangedDateIsNull ? Convert.DBNull : m_UserLastPasswordChangedDate);
                AddRowUser();
                nRowsThisPage = nRowsThisPage + 1;
                cmUserSelect2.HasMoreRows = UserSelect2.Read();
            }
            UserSelect2.Close();
            // End Using cursor CsrUserSelect2
            Cleanup();
        }

        #endregion


        protected void Cleanup() {
			dsDefault.Dispose();
		}

		/// <summary>
		/// AcceptChanges marks each loaded row Unchanged, so fetched rows do not show up as pending
		/// inserts in the dataset.
		/// </summary>
		private void AddRowUser()
		{
			GetUsersByNameSet.User.AddUserRow(rowUser);
			rowUser.AcceptChanges();
		}


        /// <summary>
        /// Setting the condition also rebuilds filterString through QueryHelper. That string is
        /// what goes into the WHERE clauses and the cache key.
        /// </summary>
        public string Filter
        {
            get { return filterCondition; }
            set
            {
                filterCondition = value;
                filterString = QueryHelper.AddFilterString(filterCondition);
            }
        }

		private void Init_order_User() 
		{

			Order = new ArrayList();
		}

		/// <summary>
		/// Each value's integer position indexes attributeNames, so the enum and that array must
		/// list columns in the same order.
		/// </summary>
		public enum Attribute
		{
			UserId ,
			UserName ,
			UserFullName ,
			UserCanLogin ,
			UserPassword ,
			UserComment ,
			UserCreationDate ,
			UserEmail ,
			UserIsApproved ,
			UserLastActivityDate ,
			UserLastLockoutDate ,
			UserLastLoginDate ,
			UserPasswordQuestion ,
			UserPasswordAnswer ,
			UserLastPasswordChangedDate 
		};

		/// <summary>
		/// The SQL column text is resolved from attributeNames once, at construction. The
		/// single-argument form sorts ascending.
		/// </summary>
		public class OrderAttribute
		{
			public Attribute OrderAttributeName;
			public bool OrderAttributeAscending;
			public string OrderAttributeString;
			public OrderAttribute(Attribute orderAttributeName, bool orderAttributeAscending)
			{
				OrderAttributeName = orderAttributeName ;
				OrderAttributeAscending = orderAttributeAscending ;
				OrderAttributeString = attributeNames[(int)OrderAttributeName];
			}
			public OrderAttribute(Attribute orderAttributeName)
			{
				OrderAttributeName = orderAttributeName ;
				OrderAttributeAscending = true ;
				OrderAttributeString = attributeNames[(int)OrderAttributeName];
			}
		};

		private static string[] attributeNames = {
				"TM1.[UserId]",
				"TM1.[UserName]",
				"TM1.[UserFullName]",
				"TM1.[UserCanLogin]",
				"TM1.[UserPassword]",
				"TM1.[UserComment]",
				"TM1.[UserCreationDate]",
				"TM1.[UserEmail]",
				"TM1.[UserIsApproved]",
				"TM1.[UserLastActivityDate]",
				"TM1.[UserLastLockoutDate]",
				"TM1.[UserLastLoginDate]",
				"TM1.[UserPasswordQuestion]",
				"TM1.[UserPasswordAnswer]",
				"TM1.[UserLastPasswordChangedDate]"
		};

        /// <summary>
        /// Casts the enum to its position in attributeNames; a value outside the array's range
        /// throws IndexOutOfRangeException.
        /// </summary>
        public static string GetAttributeName(Attribute attribute)
		{
			return attributeNames[(int)attribute];
		}

		/// <summary>
		/// Resets every per-query field to its empty or default value and loads the resource
		/// managers. It then adopts the ambient transaction if none was set from outside.
		/// </summary>
		private void Initialize()
		{
			resourceManager = ResourceManager.Instance ;
			resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", System.Reflection.Assembly.GetExecutingAssembly());
			AV8UserNam = "" ;
			scmdbuf = "" ;
			m_WhereString = "" ;
			lV8UserNam = "" ;
			m_RecordCount = 0 ;
			sWhereSep = "" ;
			m_TopRowCount = 0 ;
			m__UserIdIsNull = false ;
			m_UserId = 0 ;
			m__UserNameIsNull = false ;
			m_UserName = "" ;
			m__UserFullNameIsNull = false ;
			m_UserFullName = "" ;
			m__UserCanLoginIsNull = false ;
			m_UserCanLogin = false ;
			m__UserCommentIsNull = false ;
			m_UserComment = "" ;
			m__UserCreationDateIsNull = false ;
			m_UserCreationDate = DateTime.MinValue ;
			m__UserEmailIsNull = false ;
			m_UserEmail = "" ;
			m__UserIsApprovedIsNull = false ;
			m_UserIsApproved = false ;
			m__UserLastActivityDateIsNull = false ;
			m_UserLastActivityDate = DateTime.MinValue ;
			m__UserLastLockoutDateIsNull = false ;
			m_UserLastLockoutDate = DateTime.MinValue ;
			m__UserLastLoginDateIsNull = false ;
			m_UserLastLoginDate = DateTime.MinValue ;
			m__UserPasswordQuestionIsNull = false ;
			m_UserPasswordQuestion = "" ;
			m__UserLastPasswordChangedDateIsNull = false ;
			m_UserLastPasswordChangedDate = DateTime.MinValue ;
			m__UserPasswordIsNull = false ;
			m_UserPassword = new byte[0] ;
			m__UserPasswordAnswerIsNull = false ;
			m_UserPasswordAnswer = new byte[0] ;
			// A transaction the caller set explicitly is kept. Only an empty one, or one taken
			// from the thread slot on an earlier run, is replaced by whatever the slot currently
			// holds.
			if (Transaction == null || Transaction == m_SlotTransaction)
			{
				Transaction = m_SlotTransaction = (IDbTransaction)Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
			};
		}



		/// <summary>
		/// The dataset currently being filled; AddRowUser and executePrivate write into it.
		/// </summary>
		private DataSets.UserDataSet GetUsersByNameSet;

		/// <summary>
		/// daCurrentTransaction is passed to every connection request. m_SlotTransaction remembers
		/// which value came from the thread slot, so Initialize can tell it apart from a caller's
		/// own transaction.
		/// </summary>
		private IDbTransaction daCurrentTransaction;
		private IDbTransaction m_SlotTransaction;

		private string filterCondition;
		
		private string filterString;
		private string filterStringCond;

		private string orderString;

		private string reverseOrderString;
		private ArrayList orderArray;
		
		/// <summary>
		/// Created lazily by GetFillParameters; element 0 carries the user name for the
		/// parameterless fills.
		/// </summary>
		private System.Data.Common.DbParameter[] fillDataParameters;

		private DataSets.UserDataSet.UserRow rowUser;
        private int m_RecordCount;
        private int m_TopRowCount;
        private int m_UserId;
        private string scmdbuf;
        private string m_WhereString;
        private string sWhereSep;
        private DateTime m_UserCreationDate;
        private DateTime m_UserLastActivityDate;
        private DateTime m_UserLastLockoutDate;
        private DateTime m_UserLastLoginDate;
        private DateTime m_UserLastPasswordChangedDate;
        private bool m__UserIdIsNull;
        private bool m__UserNameIsNull;
        private bool m__UserFullNameIsNull;
        private bool m__UserCanLoginIsNull;
        private bool m_UserCanLogin;
        private bool m__UserCommentIsNull;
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
        private string m_UserComment;
        /// <summary>
        /// AV8UserNam holds the raw user name the queries read. lV8UserNam holds the padded LIKE
        /// pattern built from it.
        /// </summary>
        private string AV8UserNam;
        private string lV8UserNam;
        private string m_UserName;
        private string m_UserFullName;
        private string m_UserEmail;
        private string m_UserPasswordQuestion;
        private byte[] m_UserPassword;
        private byte[] m_UserPasswordAnswer;

        #region DataStore
        /// <summary>
        /// Disposed by Cleanup after each fill or count.
        /// </summary>
        private DataStore dsDefault;
		private System.Resources.ResourceManager resourceManager;
		private System.Resources.ResourceManager resourceManagerTables;
        #endregion

        private ReadWriteConnection connDefault;
		private ReadWriteCommand cmUserSelect1;
		private IDataReader UserSelect1;
		private ReadWriteCommand cmUserSelect2;
		private IDataReader UserSelect2;
	}
}
