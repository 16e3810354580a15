/*
 * Reads rows of the MySQL `User` table whose `UserName` matches a LIKE pattern into a typed
 * UserDataSet, either all at once or one page at a time, and can also count the matching rows.
 * Fill and FillPage first look in the library cache, keyed by user name, filter text and ascending
 * order string. On a miss they reset per-call state in Initialize, open a connection on the
 * current transaction, store the name in the fill parameter and call executePrivate, which builds
 * the SELECT, copies each record into a new UserRow and then lets the caller add the result to the
 * cache. The Filter and Order properties shape the WHERE and ORDER BY text, and OrderAttribute
 * with Attribute maps enum values to quoted column names. The overloads that take no name reuse
 * the one stored in the fill parameter by an earlier call.
 */
using System; 
using System.Data; 
using System.Text; 
using System.Reflection;
using System.Resources;
using System.Collections;
using System.Threading; 
using System.Data.Common;
using Vallevan.Data; 
using Vallevan.Utils; 
using Vallevan.Caching;
using Vallevan.EnterpriseLibrary; 
using Vallevan.EnterpriseLibrary.Security.Database.DataSets; 

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL
{
	/// <summary>
	///	Fills a <see cref="UserDataSet"/> with values from a datasource using a SQL query.
	/// </summary>
	/// <remarks>
	/// <para>
	///
	///  This is generated from the following definition : 
	/// "
	/// Get Users By Name Custom Select. Bind String with % for wildcard search., 
	/// DataAccess
	/// "
	/// </para>
	/// </remarks>
	///
	public class GetUsersByNameDataAdapter : System.Data.IDataAdapter, IGetUsersByNameDataAdapter
	{
		/// <summary>
		/// Target data set that executePrivate and AddRowUser add rows to; every Fill, FillPage and
		/// DataSet overload assigns it before executing.
		/// </summary>
		UserDataSet GetUsersByNameSet;
		//An IDbTransaction to be used by the GetUsersByNameDataAdapter
		System.Data.IDbTransaction daCurrentTransaction;
		/// <summary>
		/// Transaction last read from the thread's named data slot in Initialize; comparing against
		/// it lets Initialize tell a slot-supplied transaction from one the caller set.
		/// </summary>
		System.Data.IDbTransaction m_SlotTransaction;
		/// <summary>
		/// Raw filter text as given to Filter; only the processed filterString below reaches the
		/// SQL and the cache key.
		/// </summary>
		private string filterCondition;
		private string filterString;
		private string filterStringCond;
		/// <summary>
		/// ORDER BY clause built from Order with each direction as given; reverseOrderString holds
		/// the same list with every direction flipped.
		/// </summary>
		private string orderString;
		private string reverseOrderString;
		//An ArrayList to hold order attributes
		private System.Collections.ArrayList orderArray;
		/// <summary>
		/// One-element array created lazily by GetFillParameters; element 0 holds the last user
		/// name passed in, which the name-less Fill and FillPage overloads read back.
		/// </summary>
		private System.Data.Common.DbParameter[] fillDataParameters;

		private UserDataSet.UserRow rowUser;
		/// <summary>
		/// The constructor for the GetUsersByNameDataAdapter class
		/// </summary>
		public GetUsersByNameDataAdapter()
		{
            // One data store per adapter, built with the MySQL driver handler and the transaction
            // slot name; each fill or count disposes it through Cleanup and the field stays
            // assigned.
            dsDefault = new DataStore(new MySQLDriverHandler(), "MySQLDriverCS", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
		// Order starts empty, so both order strings are "" here; Fill and FillPage rebuild them on
		// every call anyway.
		Init_order_User();
			orderString = GetOrderString ( Order, true);
			reverseOrderString = GetOrderString ( Order, false);
		}

		//An IDbTransaction to be used by the GetUsersByNameDataAdapter
			
		public System.Data.IDbTransaction Transaction
		{
			get
			{
				return daCurrentTransaction;
			}
			// Assigning a transaction other than the one taken from the thread slot stops
			// Initialize from replacing it.
			set
			{
				daCurrentTransaction = value;
			}
		}

		//An ArrayList to hold order attributes
		
		public ArrayList Order
		{
			get
			{
				return orderArray;
			}
			// The list is read by GetOrderString on each Fill or FillPage, so changes take effect
			// on the next call.
			set
			{
				orderArray = value;
			}
		}

		/// <summary>
		/// Items whose ascending flag equals AscendingOrder are written plainly and the rest get
		/// DESC, so passing false flips every direction. Example: (UserName, asc) and (UserId,
		/// desc) with true give " ORDER BY  `UserName`,  `UserId` DESC"; with false they give "
		/// ORDER BY  `UserName` DESC,  `UserId`". An empty list gives "", and an element that is
		/// not an OrderAttribute throws InvalidCastException in the foreach.
		/// </summary>
		public static string GetOrderString(System.Collections.ArrayList ListOrder, bool AscendingOrder)
		{ 
			string strOrder = "";
			string delimiter = "";

			if ( ListOrder.Count > 0 )
			{
				delimiter = " ORDER BY ";
			}
			foreach(GetUsersByNameDataAdapter.OrderAttribute orderAttribute in ListOrder )
			{		
				if (orderAttribute.OrderAttributeAscending == AscendingOrder) 
				{
					strOrder = strOrder + delimiter + " " + orderAttribute.OrderAttributeString;
				}
				else 
				{
					strOrder = strOrder + delimiter + " " + orderAttribute.OrderAttributeString + " DESC";
				}
				// Only the first item is preceded by ORDER BY; each later one is joined with a
				// comma.
				delimiter = ", ";
			}
			return strOrder;
		}

		public MissingMappingAction MissingMappingAction 
		{
			get
			{
				return MissingMappingAction.Passthrough;
			}
			// The getter always reports Passthrough and the assigned value is discarded.
			set
			{
				// Do nothing. This is required to satisfy the IDataAdapter interface
			}
		}

		public MissingSchemaAction MissingSchemaAction 
		{
			get
			{
				return MissingSchemaAction.Ignore;
			}
			set
			{
				// Do nothing. This is required to satisfy the IDataAdapter interface
			}
		}

        public ITableMappingCollection TableMappings
		{
			get
			{
				// A new empty collection is returned on every get, so mappings added through it
				// are not kept.
				DataTableMappingCollection tableMappings = new System.Data.Common.DataTableMappingCollection();
				return tableMappings;
			}
		}

		public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
		{
			// Returns the tables already present in dataSet; nothing is read from the database.
			DataTable[] tables = new DataTable[dataSet.Tables.Count];
			dataSet.Tables.CopyTo(tables, 0);
			return tables;
		}

		public virtual int Update(DataSet dataSet)
		{
			// The adapter only reads; every Update call throws.
			throw new InvalidOperationException();
		}

		//Fill parameters
		
		/// <summary>
		/// Gets the parameters used in the fill method.
		/// </summary>
		public virtual IDataParameter[] GetFillParameters() 
		{
		if (fillDataParameters == null) {
			// Built once and cached, so later calls return the same array; GetFactory throws if no
			// provider is registered under this invariant name.
			DbProviderFactory factory = DbProviderFactories.GetFactory("MySQLDriverCS");
			DbParameter parameter = factory.CreateParameter();
			parameter.ParameterName = "UserName";
			parameter.DbType = System.Data.DbType.AnsiString;
			fillDataParameters = new System.Data.Common.DbParameter[]{parameter};
		}
			return fillDataParameters;
		}

		private void SetFillParameters(string userName)
		{
			if (fillDataParameters == null) {
				GetFillParameters();
			}
			// Element 0 is what the name-less Fill and FillPage overloads read back, so this call
			// also fixes the name they will use.
			fillDataParameters[0].Value = userName;
		}

		public virtual int Fill(Vallevan.EnterpriseLibrary.Security.Database.DataSets.UserDataSet dataSet, string userName) 
		{
			// The cache key is the method name, the overload id and UserName, Filter and Order
			// paired with the name, the filter text ("" + turns a null filter into "") and the
			// current ascending order string. When Retrieve returns true the data set counts as
			// filled and no query runs.
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "Fill", FillMethod.UserDataSetStringSqlString, new string[]{"UserName", "Filter", "Order"}, new object[]{userName, "" + filterString, GetOrderString(Order, true)})) 
			{ 
				// Initialize runs before the connection is obtained so that a transaction picked
				// up from the thread slot is the one the connection uses.
				Initialize();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				GetUsersByNameSet = dataSet;
				SetFillParameters(userName);
				// Raw name that executePrivate turns into the LIKE pattern.
				AV8UserNam = userName; 
				orderString = GetOrderString ( Order, true);
				reverseOrderString = GetOrderString ( Order, false);
				try
				{
					// startRow 0 with maxRows -1 selects every matching row with no LIMIT clause.
					executePrivate(0, -1);
					// Stored under the same key shape as the lookup above, so a later call with
					// the same name, filter and order is served from the cache.
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "Fill", FillMethod.UserDataSetStringSqlString, new string[]{"UserName", "Filter", "Order"}, new object[]{userName, "" + filterString, orderString}, Configuration.Cache.PrettyOften);
				}
				finally
				{
					// Runs even when the query throws; in that case the cache Add above is
					// skipped.
					Cleanup();
				}
			}
			// 0 is returned on every path, cache hit or not; row counts have to be read from the
			// data set.
			return 0;
		}
		
		public virtual int FillPage(Vallevan.EnterpriseLibrary.Security.Database.DataSets.UserDataSet dataSet, string userName, int startRow, int maxRows) 
		{
			// Page bounds go to the cache separately from the key values, so each startRow and
			// maxRows pair is cached on its own.
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPage", FillMethod.UserDataSetStringSqlStringIntegerInteger, new string[]{"UserName", "Filter", "Order"}, new object[]{userName, "" + filterString, GetOrderString(Order, true)}, startRow, maxRows)) 
			{ 
				Initialize();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				GetUsersByNameSet = dataSet;
				SetFillParameters(userName);
				AV8UserNam = userName; 
				orderString = GetOrderString ( Order, true);
				reverseOrderString = GetOrderString ( Order, false);
				try
				{
					// Example: startRow 20 and maxRows 10 produce "LIMIT 20,10", which MySQL reads
					// as skip 20 and return 10.
					executePrivate(startRow, maxRows);
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPage", FillMethod.UserDataSetStringSqlStringIntegerInteger, new string[]{"UserName", "Filter", "Order"}, new object[]{userName, "" + filterString, orderString}, startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			
			return 0;
		}
		
        /// <summary>
        /// Gets the RecordCount attribute.
        /// </summary>
		public virtual int GetRecordCount(string userName) 
		{   
		    try
		    {
			    // Also stores the name in the fill parameter, so a later name-less Fill uses this
			    // name.
			    SetFillParameters(userName);
				return GetInternalRecordCount(userName);
			}
			finally
			{
				// Disposes the data store even if the count query throws.
				Cleanup();
			}
		}
		
        //Gets the RecordCount attribute
		private int GetInternalRecordCount(string userName) 
		{
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			// Same WHERE text as executePrivate, so the count matches what a full Fill loads for
			// the same name and Filter; a null filterString concatenates as empty.
			string whereString = " WHERE " + filterString + "  `UserName` like @UserName";
			scmdbuf = "SELECT COUNT(*) FROM `User`" + whereString + "  ";
			cmUserSelect1 = connDefault.GetCommand(scmdbuf, false);
			// The parameter is added only when the command has none, so a command returned with
			// its parameter already in place is not given a second one.
			if (cmUserSelect1.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserName", System.Data.DbType.AnsiString));
			}
			// Trailing spaces are trimmed and the name is padded with % out to 255 characters; for
			// example "bob " becomes "bob" followed by %, which LIKE matches against any name
			// starting with "bob".
			lV8UserNam = StringUtil.PadRight(StringUtil.RTrim(userName), 255, "%");
			cmUserSelect1.SetParameter(0, lV8UserNam);
			cmUserSelect1.ErrorMask = cmUserSelect1.ErrorMask | ErrorMask.IngoreSQLError;
			UserSelect1 = cmUserSelect1.FetchData();
			// A NULL COUNT result is reported as 0.
			if (UserSelect1.IsDBNull(0)==false) {
				m_RecordCount = UserSelect1.GetInt32(0); 
			} else {
				m_RecordCount = 0; 
			}
			UserSelect1.Close();
			return m_RecordCount;
		} 

		
        
		public virtual int Fill(System.Data.DataSet dataSet)
		{
			// A typed UserDataSet is filled directly; any other DataSet gets a fresh UserDataSet
			// that is filled and then merged into it.
			GetUsersByNameSet = dataSet as UserDataSet;
			if (GetUsersByNameSet != null) 
			{
				return Fill(GetUsersByNameSet);
			} 
			GetUsersByNameSet = new UserDataSet();
			Fill(GetUsersByNameSet);
			dataSet.Merge(GetUsersByNameSet);
			return 0;
		}

		public virtual int FillPage(System.Data.DataSet dataSet, int startRow, int maxRows)
		{
			// Same dispatch as Fill(DataSet), but passes the page bounds through.
			GetUsersByNameSet = dataSet as UserDataSet;
			if (GetUsersByNameSet != null) 
			{
				return FillPage(GetUsersByNameSet, startRow, maxRows);
			} 
			GetUsersByNameSet = new UserDataSet();
			FillPage(GetUsersByNameSet, startRow, maxRows);
			dataSet.Merge(GetUsersByNameSet);
			return 0; 
		}

		public virtual int Fill(Vallevan.EnterpriseLibrary.Security.Database.DataSets.UserDataSet dataSet)
		{
			// The name comes from the last SetFillParameters call; if the parameter array was
			// never created this throws ArgumentException.
			if (fillDataParameters != null) 
			{
				Fill(dataSet, fillDataParameters[0].Value.ToString());
			} 
			else 
			{
				throw new ArgumentException();
			}
			return 0;
		}

		public virtual int FillPage(Vallevan.EnterpriseLibrary.Security.Database.DataSets.UserDataSet dataSet, int startRow, int maxRows)
		{
			if (fillDataParameters != null) 
			{
				FillPage(dataSet, fillDataParameters[0].Value.ToString(), startRow, maxRows);
			} 
			else 
			{
				throw new ArgumentException();
			}
			return 0;
		}

		// Execute
		
		//Execute
		private void executePrivate(int startRow, int maxRows) 
		{
			m_WhereString = " WHERE " + filterString + "  `UserName` like @UserName";
            int pageCount;
            // maxRows of 0 or more adds a LIMIT: "LIMIT n" when startRow is 0, otherwise "LIMIT
            // start,n"; a negative maxRows omits it.
            if ( maxRows >= 0){
             if ( startRow == 0 )
                scmdbuf = " SELECT `UserId`, `UserName`, `UserFullName`, `UserCanLogin`, `UserComment`, `UserCreationDate`, `UserEmail`, `UserIsApproved`, `UserLastActivityDate`, `UserLastLockoutDate`, `UserLastLoginDate`, `UserPasswordQuestion`, `UserLastPasswordChangedDate`, `UserPassword`, `UserPasswordAnswer` FROM `User`" + m_WhereString + orderString + " LIMIT " + maxRows;
             else 
                scmdbuf = " SELECT `UserId`, `UserName`, `UserFullName`, `UserCanLogin`, `UserComment`, `UserCreationDate`, `UserEmail`, `UserIsApproved`, `UserLastActivityDate`, `UserLastLockoutDate`, `UserLastLoginDate`, `UserPasswordQuestion`, `UserLastPasswordChangedDate`, `UserPassword`, `UserPasswordAnswer` FROM `User`" + m_WhereString + orderString + " LIMIT " + startRow + ","+ maxRows;
            }
            else
	            scmdbuf = "SELECT `UserId`, `UserName`, `UserFullName`, `UserCanLogin`, `UserComment`, `UserCreationDate`, `UserEmail`, `UserIsApproved`, `UserLastActivityDate`, `UserLastLockoutDate`, `UserLastLoginDate`, `UserPasswordQuestion`, `UserLastPasswordChangedDate`, `UserPassword`, `UserPasswordAnswer` FROM `User`" + m_WhereString + orderString + " ";
			cmUserSelect2 = connDefault.GetCommand(scmdbuf, false);
			if (cmUserSelect2.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserName", System.Data.DbType.AnsiString));
			}
			// Same pattern rule as in GetInternalRecordCount: trimmed name padded with % to 255
			// characters.
			lV8UserNam = StringUtil.PadRight(StringUtil.RTrim(AV8UserNam), 255, "%");
			cmUserSelect2.SetParameter(0, lV8UserNam);
			cmUserSelect2.ErrorMask = cmUserSelect2.ErrorMask | ErrorMask.IngoreSQLError;
			UserSelect2 = cmUserSelect2.FetchData();
			// pageCount counts rows added; with maxRows -1 the test pageCount != maxRows never
			// ends the loop, so only HasMoreRows stops it.
			pageCount = 0;
			while (cmUserSelect2.HasMoreRows  && pageCount!=maxRows)
			{
				//Get the values of the current row
				m_UserId = dsDefault.Db.GetInt32(UserSelect2, 0, ref m__UserIdIsNull);
				// Reader ordinals follow the SELECT column list, not the Attribute enum; for
				// example UserPassword is ordinal 13 here but enum value 4.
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
				// Each column is set to DBNull when the getter flagged the value as null,
				// otherwise to the value read, so nullable columns round-trip as nulls in the
				// typed row.
				rowUser = GetUsersByNameSet.User.NewUserRow();

				//Set the value for int
				if(m__UserIdIsNull)
				{
					rowUser["UserId"] = Convert.DBNull;
				}
				else
				{
					rowUser["UserId"] = this.m_UserId;
				}
				//Set the value for string
				if(m__UserNameIsNull)
				{
					rowUser["UserName"] = Convert.DBNull;
				}
				else
				{
					rowUser["UserName"] = this.m_UserName;
				}
				//Set the value for string
				if(m__UserFullNameIsNull)
				{
					rowUser["UserFullName"] = Convert.DBNull;
				}
				else
				{
					rowUser["UserFullName"] = this.m_UserFullName;
				}
				//Set the value for bool
				if(m__UserCanLoginIsNull)
				{
					rowUser["UserCanLogin"] = Convert.DBNull;
				}
				else
				{
					rowUser["UserCanLogin"] = this.m_UserCanLogin;
				}
				//Set the value for byte[]
				if(m__UserPasswordIsNull)
				{
					rowUser["UserPassword"] = Convert.DBNull;
				}
				else
				{
					rowUser["UserPassword"] = this.m_UserPassword;
				}
				//Set the value for string
				if(m__UserCommentIsNull)
				{
					rowUser["UserComment"] = Convert.DBNull;
				}
				else
				{
					rowUser["UserComment"] = this.m_UserComment;
				}
				//Set the value for DateTime
				if(m__UserCreationDateIsNull)
				{
					rowUser["UserCreationDate"] = Convert.DBNull;
				}
				else
				{
					rowUser["UserCreationDate"] = this.m_UserCreationDate;
				}
				//Set the value for string
				if(m__UserEmailIsNull)
				{
					rowUser["UserEmail"] = Convert.DBNull;
				}
				else
				{
					rowUser["UserEmail"] = this.m_UserEmail;
				}
				//Set the value for bool
				if(m__UserIsApprovedIsNull)
				{
					rowUser["UserIsApproved"] = Convert.DBNull;
				}
				else
				{
					rowUser["UserIsApproved"] = this.m_UserIsApproved;
				}
				//Set the value for DateTime
				if(m__UserLastActivityDateIsNull)
				{
					rowUser["UserLastActivityDate"] = Convert.DBNull;
				}
				else
				{
					rowUser["UserLastActivityDate"] = this.m_UserLastActivityDate;
				}
				//Set the value for DateTime
				if(m__UserLastLockoutDateIsNull)
				{
					rowUser["UserLastLockoutDate"] = Convert.DBNull;
				}
				else
				{
					rowUser["UserLastLockoutDate"] = this.m_UserLastLockoutDate;
				}
				//Set the value for DateTime
				if(m__UserLastLoginDateIsNull)
				{
					rowUser["UserLastLoginDate"] = Convert.DBNull;
				}
				else
				{
					rowUser["UserLastLoginDate"] = this.m_UserLastLoginDate;
				}
				//Set the value for string
				if(m__UserPasswordQuestionIsNull)
				{
					rowUser["UserPasswordQuestion"] = Convert.DBNull;
				}
				else
				{
					rowUser["UserPasswordQuestion"] = this.m_UserPasswordQuestion;
				}
				//Set the value for byte[]
				if(m__UserPasswordAnswerIsNull)
				{
					rowUser["UserPasswordAnswer"] = Convert.DBNull;
				}
				else
				{
					rowUser["UserPasswordAnswer"] = this.m_UserPasswordAnswer;
				}
				//Set the value for DateTime
				if(m__UserLastPasswordChangedDateIsNull)
				{
					rowUser["UserLastPasswordChangedDate"] = Convert.DBNull;
				}
				else
				{
					rowUser["UserLastPasswordChangedDate"] = this.m_UserLastPasswordChangedDate;
				}
				// Each row is added and accepted before the next read, so the data set shows no
				// pending changes after the fill.
				AddRowUser();
				pageCount++;
				// Read returns false after the last record, which ends the loop.
				cmUserSelect2.HasMoreRows = UserSelect2.Read();
			}
			UserSelect2.Close();
			Cleanup();
		} 
		
		/// <summary>
        /// Dispose Objects.
        /// </summary>
        protected void Cleanup()
        {
            dsDefault.Dispose();
		}

		//Call AddRow
		private void AddRowUser()
		{
			GetUsersByNameSet.User.AddUserRow(rowUser);
			// AcceptChanges leaves the row Unchanged, so a later Update on the data set would see
			// nothing to write.
			rowUser.AcceptChanges();
		}

		/// <summary>
		/// Gets or sets the Filter.
		/// </summary>
		public string Filter{
			get{ 
				return filterCondition;
			}
			set{ 
				// filterString is recomputed on every set and goes both into the WHERE text and
				// the cache key, so changing Filter gives a different cache entry.
				filterCondition = value;
			    filterString = QueryHelper.AddFilterString ( filterCondition );
			}
		}

		//Init order array with <valid> values
		//Init d'un order avec des <valid> values
		private void Init_order_User()
		{
			// Callers add OrderAttribute items to this list; any other element type fails in
			// GetOrderString.
			Order = new ArrayList ();
		}

		/// <summary>
		/// Gets the attribute name
		/// </summary>
		/// <returns>A string with the attribute name</returns>	
		public static string GetAttributeName(GetUsersByNameDataAdapter.Attribute attribute) 
		{
			// The enum value is the array index; a value cast from an int outside 0 to 14 throws
			// IndexOutOfRangeException.
			return attributeNames[(int)attribute];
		}
		
		/// <summary>
		/// Order matches the Attribute enum values, which differs from the SELECT column order in
		/// executePrivate.
		/// </summary>
		private static readonly string[] attributeNames = {
																"`UserId`",
																"`UserName`",
																"`UserFullName`",
																"`UserCanLogin`",
																"`UserPassword`",
																"`UserComment`",
																"`UserCreationDate`",
																"`UserEmail`",
																"`UserIsApproved`",
																"`UserLastActivityDate`",
																"`UserLastLockoutDate`",
																"`UserLastLoginDate`",
																"`UserPasswordQuestion`",
																"`UserPasswordAnswer`",
																"`UserLastPasswordChangedDate`"	
															  };

        /// <summary>
        /// Defines a class that specifies what attribute to order by.
        /// </summary>
		public class OrderAttribute 
		{ 
			/// <summary>
			/// Gets or sets the OrderAttributeName.
			/// </summary>
			public Attribute OrderAttributeName;
			/// <summary>
			/// Gets or sets the OrderAttributeAscending.
			/// </summary>
			public bool OrderAttributeAscending;
			/// <summary>
			/// Gets or sets the OrderAttributeString.
			/// </summary>
			public string OrderAttributeString;
			/// <summary>
			/// The OrderAttribute constructor.
			/// </summary>
			public OrderAttribute(GetUsersByNameDataAdapter.Attribute orderAttributeName, bool orderAttributeAscending){
   				 OrderAttributeName = orderAttributeName;
				OrderAttributeAscending = orderAttributeAscending;
                  				 // The quoted column name is fixed at construction, so
                  				 // GetOrderString reads it without a lookup.
                  				 OrderAttributeString = GetUsersByNameDataAdapter.attributeNames[(int)OrderAttributeName];
			}
			/// <summary>
			/// The OrderAttribute constructor.
			/// </summary>
			 public OrderAttribute(GetUsersByNameDataAdapter.Attribute orderAttributeName){
   				 OrderAttributeName = orderAttributeName;
				// Without a direction argument the attribute sorts ascending.
				OrderAttributeAscending = true;
                  				 OrderAttributeString = GetUsersByNameDataAdapter.attributeNames[(int)OrderAttributeName];
			}
		}
		/// <summary>
		/// Defines an enum of available attributes.
        /// </summary>
		public enum Attribute : int 
		{ 
			/// <summary>
			/// Each value is an index into attributeNames; adding or reordering entries must keep
			/// both in step.
			/// </summary>
			UserId = 0,
			UserName = 1,
			UserFullName = 2,
			UserCanLogin = 3,
			UserPassword = 4,
			UserComment = 5,
			UserCreationDate = 6,
			UserEmail = 7,
			UserIsApproved = 8,
			UserLastActivityDate = 9,
			UserLastLockoutDate = 10,
			UserLastLoginDate = 11,
			UserPasswordQuestion = 12,
			UserPasswordAnswer = 13,
			UserLastPasswordChangedDate = 14,

		}

		/// <summary>
		/// Raw user name for the current fill; lV8UserNam holds the padded LIKE pattern derived
		/// from it.
		/// </summary>
		string AV8UserNam;
		private string lV8UserNam;
		//User_User variable declarations
		private String scmdbuf;
		private String m_WhereString;
		//RecordCount
		private int m_RecordCount;
		//User_User variable declarations
		private bool m__UserIdIsNull;
		//variable declaration
		private int m_UserId;
		/// <summary>
		/// Each value field here pairs with an IsNull flag that the Db getter sets by reference for
		/// the current record.
		/// </summary>
		private bool m__UserNameIsNull;
		//variable declaration
		private string m_UserName;
		private bool m__UserFullNameIsNull;
		//variable declaration
		private string m_UserFullName;
		private bool m__UserCanLoginIsNull;
		//variable declaration
		private bool m_UserCanLogin;
		private bool m__UserCommentIsNull;
		//variable declaration
		private string m_UserComment;
		private bool m__UserCreationDateIsNull;
		//variable declaration
		private DateTime m_UserCreationDate;
		private bool m__UserEmailIsNull;
		//variable declaration
		private string m_UserEmail;
		private bool m__UserIsApprovedIsNull;
		//variable declaration
		private bool m_UserIsApproved;
		private bool m__UserLastActivityDateIsNull;
		//variable declaration
		private DateTime m_UserLastActivityDate;
		private bool m__UserLastLockoutDateIsNull;
		//variable declaration
		private DateTime m_UserLastLockoutDate;
		private bool m__UserLastLoginDateIsNull;
		//variable declaration
		private DateTime m_UserLastLoginDate;
		private bool m__UserPasswordQuestionIsNull;
		//variable declaration
		private string m_UserPasswordQuestion;
		private bool m__UserLastPasswordChangedDateIsNull;
		//variable declaration
		private DateTime m_UserLastPasswordChangedDate;
		private bool m__UserPasswordIsNull;
		//variable declaration
		private byte[] m_UserPassword;
		private bool m__UserPasswordAnswerIsNull;
		//variable declaration
		private byte[] m_UserPasswordAnswer;

		/// <summary>
		/// Disposed by Cleanup after every fill or count.
		/// </summary>
		private DataStore dsDefault;

		System.Resources.ResourceManager resourceManager;
		System.Resources.ResourceManager resourceManagerTables;

//Initialize	
		void Initialize() 
		 {
			resourceManager = Vallevan.Utils.ResourceManager.Instance;
			resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", Assembly.GetExecutingAssembly());

			//Variable initialization 
			AV8UserNam = "";
			// Per-call fields are reset at the start of each fill, so values from an earlier call
			// do not carry into this one.
			scmdbuf = "";
			m_WhereString = "";
			lV8UserNam = "";
			m_RecordCount = 0;
			m__UserIdIsNull = false;
			//initial value 
			m_UserId = 0;
			m__UserNameIsNull = false;
			//initial value 
			m_UserName = "";
			m__UserFullNameIsNull = false;
			//initial value 
			m_UserFullName = "";
			m__UserCanLoginIsNull = false;
			//initial value 
			m_UserCanLogin = false;
			m__UserCommentIsNull = false;
			//initial value 
			m_UserComment = "";
			m__UserCreationDateIsNull = false;
			//initial value 
			m_UserCreationDate = DateTime.MinValue;
			m__UserEmailIsNull = false;
			//initial value 
			m_UserEmail = "";
			m__UserIsApprovedIsNull = false;
			//initial value 
			m_UserIsApproved = false;
			m__UserLastActivityDateIsNull = false;
			//initial value 
			m_UserLastActivityDate = DateTime.MinValue;
			m__UserLastLockoutDateIsNull = false;
			//initial value 
			m_UserLastLockoutDate = DateTime.MinValue;
			m__UserLastLoginDateIsNull = false;
			//initial value 
			m_UserLastLoginDate = DateTime.MinValue;
			m__UserPasswordQuestionIsNull = false;
			//initial value 
			m_UserPasswordQuestion = "";
			m__UserLastPasswordChangedDateIsNull = false;
			//initial value 
			m_UserLastPasswordChangedDate = DateTime.MinValue;
			m__UserPasswordIsNull = false;
			//initial value 
			m_UserPassword = new byte[0];
			m__UserPasswordAnswerIsNull = false;
			//initial value 
			m_UserPasswordAnswer = new byte[0];
			// The thread-slot transaction is taken when the caller set none, or when the current
			// one came from the slot before, so it is refreshed each call; one set explicitly by
			// the caller is kept.
			if(Transaction == null || Transaction == m_SlotTransaction)
			{
                // If nothing is stored in the slot, GetData returns null and Transaction stays
                // null.
                Transaction = m_SlotTransaction = (System.Data.IDbTransaction)Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
			}

		}
		
		//Declaration 'DataSet' command object for select
		private ReadWriteConnection connDefault;
		/// <summary>
		/// Command and reader used by GetInternalRecordCount; the Select2 pair below belongs to
		/// executePrivate.
		/// </summary>
		private ReadWriteCommand cmUserSelect1; 
		private IDataReader UserSelect1;
		
		//Declaration 'DataSet' command object for select
		private ReadWriteCommand cmUserSelect2; 
		private IDataReader UserSelect2;
		
	}
}
