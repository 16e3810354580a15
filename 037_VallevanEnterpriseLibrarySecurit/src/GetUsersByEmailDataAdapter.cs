#region Using directives

using System;
using System.Resources;
using System.Data;
using System.Data.Common;
using System.Configuration;
using System.Threading;
using System.Reflection;
using System.Collections;
using Vallevan;
using Vallevan.Caching;
using Vallevan.Data;
using Vallevan.Utils;
using Vallevan.EnterpriseLibrary;
using Vallevan.EnterpriseLibrary.Security;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;

#endregion


namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2
{
	/// <summary>
	/// ADO.NET fill/update data adapter for the following statement: GetUsersByEmail
	/// </summary>
	public class GetUsersByEmailDataAdapter: IDataAdapter, IGetUsersByEmailDataAdapter
	{
		#region Enums

		//attribute list
		public enum Attribute
		{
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
			UserLastPasswordChangedDate = 14
		};

		//attribute usable for the order specifier
		public class OrderAttribute
		{
			public Attribute OrderAttributeName;
			public bool OrderAttributeAscending;
			public string OrderAttributeString;

			public OrderAttribute(Attribute orderAttributeName, bool orderAttributeAscending)
			{
				this.OrderAttributeName = orderAttributeName;
				this.OrderAttributeAscending = orderAttributeAscending;
				this.OrderAttributeString = attributeNames[(int) OrderAttributeName];
			}

			public OrderAttribute(Attribute orderAttributeName)
			{
				this.OrderAttributeName = orderAttributeName;
				this.OrderAttributeAscending = true;
				this.OrderAttributeString = attributeNames[(int) OrderAttributeName];
			}
		}

		#endregion

		#region Instance variables

        UserDataSet GetUsersByEmailSet = null;

		private IDbTransaction	daCurrentTransaction;
		private IDbTransaction m_SlotTransaction;
		private string			filterCondition;
		private string			filterString;
		private string			filterStringCond;
		private string			orderString;
		private string			reverseOrderString;
		private ArrayList		orderArray;
		private DbParameter[]	fillDataParameters = null;
		private UserDataSet.UserRow rowUser;
		private Int32		m_RecordCount;
		private System.Int32 m_UserId;
		private string       scmdbuf;
		private string       m_WhereString;
		private string       sWhereSep;
		private string       dktmp_char1;
		private string       dktmp_char2;
		private string       dktmp_char3;
		private DateTime     m_UserCreationDate;
		private DateTime     m_UserLastActivityDate;
		private DateTime     m_UserLastLockoutDate;
		private DateTime     m_UserLastLoginDate;
		private DateTime     m_UserLastPasswordChangedDate;
		private bool  m__UserIdIsNull;
		private bool  m__UserNameIsNull;
		private bool  m__UserFullNameIsNull;
		private bool  m__UserCanLoginIsNull;
		private System.Boolean m_UserCanLogin;
		private bool  m__UserCommentIsNull;
		private bool  m__UserCreationDateIsNull;
		private bool  m__UserEmailIsNull;
		private bool  m__UserIsApprovedIsNull;
		private System.Boolean m_UserIsApproved;
		private bool  m__UserLastActivityDateIsNull;
		private bool  m__UserLastLockoutDateIsNull;
		private bool  m__UserLastLoginDateIsNull;
		private bool  m__UserPasswordQuestionIsNull;
		private bool  m__UserLastPasswordChangedDateIsNull;
		private bool  m__UserPasswordIsNull;
		private bool  m__UserPasswordAnswerIsNull;
		private System.String m_UserComment;
		private string       AV8Userema, lV8Userema;
		private System.String m_UserName;
		private System.String m_UserFullName;
		private System.String m_UserEmail;
		private System.String m_UserPasswordQuestion;
		private byte[] m_UserPassword;
		private byte[] m_UserPasswordAnswer;
		private Vallevan.Data.DataStore dsDefault;
		private System.Resources.ResourceManager resourceManager;
		private System.Resources.ResourceManager resourceManagerTables;
		private Vallevan.Data.ReadWriteConnection connDefault;
		private Vallevan.Data.ReadWriteCommand cmUserSelect1;
		private IDataReader UserSelect1;
		private Vallevan.Data.ReadWriteCommand cmUserSelect2;
		private IDataReader UserSelect2;


		#endregion

		#region Constructors
		public GetUsersByEmailDataAdapter()
		{
			this.dsDefault = new Vallevan.Data.DataStore(new Vallevan.Data.Db2Handler(), "IBM.Data.DB2", Configuration.ConnectionString, Vallevan.Data.VallevanTransaction.TransactionSlotName);
			Init_order_User();
			orderString = GetOrderString(Order, true);
			reverseOrderString = GetOrderString(Order, false);
		}

		#endregion

		#region Properties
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
		/// Gets or sets the order specifier for the resultset
		/// </summary>
		public ArrayList Order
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
		/// Get an SQL order string corresponding to the specified <c>ListOrder</c>
		/// ie. "ORDER BY field1, field2"
		/// </summary>
		/// <param name="ListOrder">Array of OrderAttribute</param>
		/// <param name="AscendingOrder">True for ASC / False for DESC</param>
		/// <returns>SQL order string</returns>
		public static string GetOrderString(ArrayList ListOrder, bool AscendingOrder)
		{
			string sOrder = "";
			string sSep = "";

			if (ListOrder.Count > 0)
			{
				sSep = " ORDER BY ";
			}

			foreach (OrderAttribute oa in ListOrder)
			{
				if (oa.OrderAttributeAscending == AscendingOrder)
				{
					sOrder = sOrder + sSep + " " + oa.OrderAttributeString;
				}
				else
				{
					sOrder = sOrder + sSep + " " + oa.OrderAttributeString + " DESC";
				}
				sSep = ", ";
			}
			return sOrder;
		}


		public MissingMappingAction MissingMappingAction
		{
			get
			{
				return MissingMappingAction.Passthrough;
			}
			set
			{
				//not supported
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
				//not supported
			}
		}

		public ITableMappingCollection TableMappings
		{
			get
			{
				DataTableMappingCollection tableMappings = new DataTableMappingCollection();
				return tableMappings;
			}
		}
		#endregion

		#region Methods

		public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
		{
			DataTable[] dataTables = new DataTable[dataSet.Tables.Count];
			dataSet.Tables.CopyTo(dataTables, 0);
			return dataTables;
		}

		public virtual int Update(DataSet dataSet)
		{
			throw new InvalidOperationException();
		}

        public virtual IDataParameter[] GetFillParameters()
		{
			if (fillDataParameters == null)
			{
				DbProviderFactory dbFactory = DbProviderFactories.GetFactory("IBM.Data.DB2");
				DbParameter Useremail = dbFactory.CreateParameter(); 
				Useremail.ParameterName = "Useremail";
				Useremail.DbType = DbType.AnsiString;
				this.fillDataParameters = new DbParameter[] { Useremail };
			}
			return fillDataParameters;
		}

		private void SetFillParameters(string useremail)
		{
			if (fillDataParameters == null)
				GetFillParameters();

			//shared parameters
			fillDataParameters[0].Value = useremail;
		}

		/// <summary>
		/// Fill(UserDataSet dataSet, string useremail)
		/// </summary>
		/// <remarks>
		/// Fills the <c>dataSet</c> <see cref="DataSet"/> with the results of the query execution using <c>useremail</c>
		///                 as the dynamic parameter
		/// </remarks>
		/// <param name="dataSet">The strong-typed <see cref="UserDataSet"/> object from the caller</param>
		/// <param name="useremail">Bound to the :AV8UserEmail dynamic parameter for this statement</param>
		/// <returns>0 upon success</returns>
		public virtual int Fill(UserDataSet dataSet, string useremail)
		{
			Cache theCache = EnterpriseLibrary.Instance.GetCache();
			if (! theCache.Retrieve(
				dataSet,
				"Fill",
				FillMethod.FillSchema,
				new string[]{"Useremail", "Filter", "Order"},
				new object[]{useremail, filterCondition == null ? "" : filterCondition, GetOrderString(Order, true)}
			))
			{
				Initialize();

				connDefault		= dsDefault.GetReadWriteConnection(daCurrentTransaction);
				GetUsersByEmailSet = dataSet;
				SetFillParameters(useremail);
				AV8Userema = useremail;

				orderString = GetOrderString(Order, true);
				reverseOrderString = GetOrderString(Order, false);

				try
				{
					// Execute the fill
					executePrivate(0, -1);
					EnterpriseLibrary.Instance.GetCache().Add(
						dataSet,
						"Fill",
						FillMethod.FillSchema,
						new string[]{"Useremail", "Filter", "Order"},
						new object[]{useremail, filterCondition == null ? "" : filterCondition, orderString},
						Configuration.Cache.PrettyOften
					);
				}
				finally
				{
					Cleanup();
				}
			}

			return 0;
		}

		/// <summary>
		/// FillPage(UserDataSet dataSet, string useremail, int startRow, int maxRows)
		/// </summary>
		/// <remarks>
		/// Fills the <c>dataSet</c> <see cref="DataSet"/> with the results of the query execution using <c>useremail</c>
		///                 as the dynamic parameter
		/// </remarks>
		/// <param name="dataSet">The strong-typed <see cref="UserDataSet"/> object from the caller</param>
		/// <param name="useremail">Bound to the :AV8UserEmail dynamic parameter for this statement</param>
		/// <param name="startRow">Page fetch start point</param>
		/// <param name="maxRows">Maximum of rows to fetch</param>
		/// <returns>0 upon success</returns>
		public virtual int FillPage(UserDataSet dataSet, string useremail, int startRow, int maxRows)
		{
			Cache theCache = EnterpriseLibrary.Instance.GetCache();
			if (! theCache.Retrieve(
				dataSet,
				"FillPage",
				FillMethod.FillSchemaPage,
				new string[]{"Useremail", "Filter", "Order"},
				new object[]{useremail, filterCondition == null ? "" : filterCondition, GetOrderString(Order, true)},
				startRow,
				maxRows
			))
			{
				Initialize();

				connDefault		= dsDefault.GetReadWriteConnection(daCurrentTransaction);
				GetUsersByEmailSet = dataSet;
				SetFillParameters(useremail);
				AV8Userema = useremail;

				orderString = GetOrderString(Order, true);
				reverseOrderString = GetOrderString(Order, false);

				try
				{
					// Execute the fill
					executePrivate(startRow, maxRows);
					EnterpriseLibrary.Instance.GetCache().Add(
						dataSet,
						"FillPage",
						FillMethod.FillSchemaPage,
						new string[]{"Useremail", "Filter", "Order"},
						new object[]{useremail, filterCondition == null ? "" : filterCondition, orderString},
						startRow,
						maxRows,
						Configuration.Cache.PrettyOften
					);
				}
				finally
				{
					Cleanup();
				}
			}

			return 0;
		}

		/// <summary>
		/// GetRecordCount(string useremail)
		/// </summary>
		/// <remarks>
		/// Executes a "SELECT COUNT(*) ..." and return the count.
		///                 This makes use of the filter, not of the order by clause
		/// </remarks>
		/// <param name="useremail">Bound to the AX_UserEmail dynamic parameter for this statement</param>
		/// <returns>Number of returned records upon success</returns>
		public virtual int GetRecordCount(string useremail)
		{
			try
			{
				SetFillParameters(useremail);
				return GetInternalRecordCount(useremail);
			}
			finally
			{
				Cleanup();
			}
		}

		private int GetInternalRecordCount(string useremail)
		{
			connDefault		= dsDefault.GetReadWriteConnection(daCurrentTransaction);
			string dtmp_char = " WHERE " + filterString + "  TM1.UserEmail like ?";
			scmdbuf = "SELECT COUNT(*) FROM User TM1" + dtmp_char + "   FOR FETCH ONLY";
			cmUserSelect1 = connDefault.GetNewCommand(scmdbuf, false);
			if (cmUserSelect1.IDbCommand.Parameters.Count == 0)
				cmUserSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("Useremail", DbType.AnsiString, (short) 256));
			lV8Userema = StringUtil.PadRight(StringUtil.RTrim(useremail), 256, "%");
			cmUserSelect1.SetParameter(0,lV8Userema);
			cmUserSelect1.ErrorMask |= ErrorMask.Fatal;
			UserSelect1 = cmUserSelect1.FetchData();
			this.m_RecordCount = !UserSelect1.IsDBNull(0) ? UserSelect1.GetInt32(0) : 0;
			UserSelect1.Close();
			return m_RecordCount;
		}

		/// <summary>
		/// Fill(DataSet dataSet) - (For use by the .NET framework)
		/// </summary>
		/// <remarks>
		/// Fills the <c>dataSet</c> <see cref="DataSet"/> with the results of the query execution using <se>filterCondition</se>
		///                 as the filter condition
		/// </remarks>
		/// <param name="dataSet">The <see cref="DataSet"/> object from the caller</param>
		/// <returns>0 upon success</returns>
		public virtual int Fill(DataSet dataSet)
		{
			GetUsersByEmailSet = dataSet as UserDataSet;
			if (GetUsersByEmailSet != null)
				return Fill(GetUsersByEmailSet);
			else
			{
				//GetUsersByEmail could not infer the proper dataSet type for its dataSet parameter
				GetUsersByEmailSet = new UserDataSet();
				Fill(GetUsersByEmailSet);
				dataSet.Merge(GetUsersByEmailSet);
				return 0;
			}
		}

		/// <summary>
		/// FillPage(DataSet dataSet, int startRow, int maxRows) - (For use by the .NET framework)
		/// </summary>
		/// <remarks>
		/// Fills the <c>dataSet</c> <see cref="DataSet"/> with the results of the query execution using <se>filterCondition</se>
		///                 as the filter condition
		/// </remarks>
		/// <param name="dataSet">The <see cref="DataSet"/> object from the caller</param>
		/// <param name="startRow">Page fetch start point</param>
		/// <param name="maxRows">Maximum of rows to fetch</param>
		/// <returns>0 upon success</returns>
		public virtual int FillPage(DataSet dataSet, int startRow, int maxRows)
		{
			GetUsersByEmailSet = dataSet as UserDataSet;
			if (GetUsersByEmailSet != null)
				return FillPage(GetUsersByEmailSet, startRow, maxRows);
			else
			{
				//GetUsersByEmail could not infer the proper dataSet type for its dataSet parameter
				GetUsersByEmailSet = new UserDataSet();
				FillPage(GetUsersByEmailSet, startRow, maxRows);
				dataSet.Merge(GetUsersByEmailSet);
				return 0;
			}
		}
		/// <summary>
		/// Fill(UserDataSet dataSet) 
		/// </summary>
		/// <remarks>
		/// Fills the <c>dataSet</c> <see cref="DataSet"/> with the results of the query execution using preset <c>fillDataParameters</c> 
		///                 as the fetch parameters
		/// </remarks>
		/// <param name="dataSet">The strong-typed <see cref="UserDataSet"/> object from the caller</param>
		/// <returns>0 upon success</returns>
		public virtual int Fill(UserDataSet dataSet)
		{
			if (fillDataParameters != null)
				Fill(
					dataSet, 
					fillDataParameters[0].Value.ToString()
				);
			else
				throw new ArgumentException();
			return 0;
		}
		/// <summary>
		/// FillPage(UserDataSet dataSet, int startRow, int maxRows) 
		/// </summary>
		/// <remarks>
		/// Fills the <c>dataSet</c> <see cref="DataSet"/> with the results of the query execution using preset <c>fillDataParameters</c> 
		///                 as the fetch parameters
		/// </remarks>
		/// <param name="dataSet">The strong-typed <see cref="UserDataSet"/> object from the caller</param>
		/// <param name="startRow">Page fetch start point</param>
		/// <param name="maxRows">Maximum of rows to fetch</param>
		/// <returns>0 upon success</returns>
		public virtual int FillPage(UserDataSet dataSet, int startRow, int maxRows)
		{
			if (fillDataParameters != null)
				FillPage(
					dataSet, 
					fillDataParameters[0].Value.ToString(),
					startRow,
					maxRows
				);
			else
				throw new ArgumentException();
			return 0;
		}
		/// <summary>
		/// executePrivate(int startRow, int maxRows) 
		/// </summary>
		/// <remarks>
		/// Executes the statement and fills the dataSet
		/// </remarks>
		/// <param name="startRow">Position of first record to return</param>
		/// <param name="maxRows">Maximum number of records to return</param>
		private void executePrivate(int startRow, int maxRows)
		{
			m_WhereString = " WHERE " + filterString + "  TM1.UserEmail like ?";
			int record;
			if (maxRows >= 0)
			{
				if (startRow == 0)
				{
				scmdbuf = "SELECT   TM1.UserId, TM1.UserName, TM1.UserFullName, TM1.UserCanLogin, TM1.UserComment, TM1.UserCreationDate, TM1.UserEmail, TM1.UserIsApproved, TM1.UserLastActivityDate, TM1.UserLastLockoutDate, TM1.UserLastLoginDate, TM1.UserPasswordQuestion, TM1.UserLastPasswordChangedDate, TM1.UserPassword, TM1.UserPasswordAnswer FROM User TM1" + m_WhereString + orderString + " FETCH FIRST " + maxRows.ToString() + " ROWS ONLY";
				}
				else
				{
			    if (m_WhereString.TrimEnd(' ') == "".TrimEnd(' '))
			       sWhereSep = " WHERE ";
			       else
			       sWhereSep = " AND ";
					scmdbuf =
						" SELECT * FROM ( SELECT " +
						" TM1.UserId, TM1.UserName, TM1.UserFullName, TM1.UserCanLogin, TM1.UserComment, TM1.UserCreationDate, TM1.UserEmail, TM1.UserIsApproved, TM1.UserLastActivityDate, TM1.UserLastLockoutDate, TM1.UserLastLoginDate, TM1.UserPasswordQuestion, TM1.UserLastPasswordChangedDate, TM1.UserPassword, TM1.UserPasswordAnswer, " +
						" rownumber() OVER  ( " +
						(orderString + "".TrimEnd(' ') != "".TrimEnd(' ') ? orderString : " ORDER BY TM1.UserId ") +						" ) AS DK_PAGENUM " +
						" FROM User TM1 " +m_WhereString+						" ) AS DK_PAGE " +
						" WHERE DK_PAGENUM BETWEEN " +
						(startRow + 1).ToString() +
						" AND " +
						(startRow + maxRows).ToString();
				}
			}
			else
			{
scmdbuf = "SELECT TM1.UserId, TM1.UserName, TM1.UserFullName, TM1.UserCanLogin, TM1.UserComment, TM1.UserCreationDate, TM1.UserEmail, TM1.UserIsApproved, TM1.UserLastActivityDate, TM1.UserLastLockoutDate, TM1.UserLastLoginDate, TM1.UserPasswordQuestion, TM1.UserLastPasswordChangedDate, TM1.UserPassword, TM1.UserPasswordAnswer " + "FROM User TM1" +  m_WhereString + orderString +"  FOR FETCH ONLY";
			}
			cmUserSelect2 = connDefault.GetNewCommand(scmdbuf, false);
			if (cmUserSelect2.IDbCommand.Parameters.Count == 0)
				cmUserSelect2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("Useremail", DbType.AnsiString, (short) 256));
			lV8Userema = StringUtil.PadRight(StringUtil.RTrim(AV8Userema), 256, "%");
			cmUserSelect2.SetParameter(0,lV8Userema);
			cmUserSelect2.ErrorMask |= ErrorMask.Fatal;
			UserSelect2 = cmUserSelect2.FetchData();
			record = 0;
			while (cmUserSelect2.HasMoreRows && record != maxRows)
			{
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
				rowUser = GetUsersByEmailSet.User.NewUserRow();
				rowUser["UserId"] =  m__UserIdIsNull ? (object) DBNull.Value : m_UserId;
				rowUser["UserName"] =  m__UserNameIsNull ? (object) DBNull.Value : m_UserName;
				rowUser["UserFullName"] =  m__UserFullNameIsNull ? (object) DBNull.Value : m_UserFullName;
				rowUser["UserCanLogin"] =  m__UserCanLoginIsNull ? (object) DBNull.Value : m_UserCanLogin;
				rowUser["UserPassword"] =  m__UserPasswordIsNull ? (object) DBNull.Value : m_UserPassword;
				rowUser["UserComment"] =  m__UserCommentIsNull ? (object) DBNull.Value : m_UserComment;
				rowUser["UserCreationDate"] =  m__UserCreationDateIsNull ? (object) DBNull.Value : m_UserCreationDate;
				rowUser["UserEmail"] =  m__UserEmailIsNull ? (object) DBNull.Value : m_UserEmail;
				rowUser["UserIsApproved"] =  m__UserIsApprovedIsNull ? (object) DBNull.Value : m_UserIsApproved;
				rowUser["UserLastActivityDate"] =  m__UserLastActivityDateIsNull ? (object) DBNull.Value : m_UserLastActivityDate;
				rowUser["UserLastLockoutDate"] =  m__UserLastLockoutDateIsNull ? (object) DBNull.Value : m_UserLastLockoutDate;
				rowUser["UserLastLoginDate"] =  m__UserLastLoginDateIsNull ? (object) DBNull.Value : m_UserLastLoginDate;
				rowUser["UserPasswordQuestion"] =  m__UserPasswordQuestionIsNull ? (object) DBNull.Value : m_UserPasswordQuestion;
				rowUser["UserPasswordAnswer"] =  m__UserPasswordAnswerIsNull ? (object) DBNull.Value : m_UserPasswordAnswer;
				rowUser["UserLastPasswordChangedDate"] =  m__UserLastPasswordChangedDateIsNull ? (object) DBNull.Value : m_UserLastPasswordChangedDate;
				AddRowUser();
				record++;
				cmUserSelect2.HasMoreRows = UserSelect2.Read();
			}
			UserSelect2.Close();
			Cleanup();
		}

		protected void Cleanup()
		{
			//cleanup
			dsDefault.Dispose();
		}

		/// <summary>
		///  AddRowUser()
		/// </summary>
		/// <remarks>
		/// Adds a row to the <c>UserDataSet</c>
		/// </remarks>
		private void AddRowUser()
		{
			GetUsersByEmailSet.User.AddUserRow(rowUser);
			rowUser.AcceptChanges();
		}
		public string Filter
		{
			get
			{
				return filterCondition;
			}
			set
			{
				this.filterCondition = value;
				this.filterString = Vallevan.Data.QueryHelper.AddFilterString(this.filterCondition);
			}
		}

		private void Init_order_User()
		{
			Order = new ArrayList();
		}

		//table attribute names
		private static string[] attributeNames = {
			"TM1.UserId",  "TM1.UserName",  "TM1.UserFullName",  "TM1.UserCanLogin",  "TM1.UserPassword",  "TM1.UserComment",  "TM1.UserCreationDate",  "TM1.UserEmail",  "TM1.UserIsApproved",  "TM1.UserLastActivityDate",  "TM1.UserLastLockoutDate",  "TM1.UserLastLoginDate",  "TM1.UserPasswordQuestion",  "TM1.UserPasswordAnswer",  "TM1.UserLastPasswordChangedDate"   };

		/// <summary>
		/// Gets the attribute name for the corresponding table and attribute
		/// </summary>
		/// <param name="attribute">Attribute enum of the corresponding attribute</param>
		/// <returns>Attribute name
		/// ie. "TM1.field"</returns>
		public static string GetAttributeName(Attribute attribute)
		{
			return attributeNames[(int) attribute];
		}

		/// <summary>
		/// Initializes the data adapter.  Can be called multiple times.  Ensures that member
		/// variables are cleared, and output variables and parameters are not inadvertently
		/// passed back to the query.
		/// </summary>
		private void Initialize()
		{
			// Initializing global variables
			resourceManager = Vallevan.Utils.ResourceManager.Instance;
			resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", Assembly.GetExecutingAssembly());
			AV8Userema = "";
			scmdbuf = "";
			m_WhereString = "";
			lV8Userema = "";
			m_RecordCount=0;
			sWhereSep="";
			dktmp_char1 = "";
			dktmp_char2 = "";
			dktmp_char3 = "";
			m__UserIdIsNull = false;
			m_UserId = 0;
			m__UserNameIsNull = false;
			m_UserName = "";
			m__UserFullNameIsNull = false;
			m_UserFullName = "";
			m__UserCanLoginIsNull = false;
			m_UserCanLogin = false;
			m__UserCommentIsNull = false;
			m_UserComment = "";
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
			m_UserPassword = new byte[0];
			m__UserPasswordAnswerIsNull = false;
			m_UserPasswordAnswer = new byte[0];

			// If no transaction was passed in, attempt to get the transaction from thread-local storage.
			// This is a concession for applications using multiple data adapters or data access components.
			if (Transaction == null || Transaction == m_SlotTransaction)
				Transaction = m_SlotTransaction = (IDbTransaction) System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(Vallevan.Data.VallevanTransaction.TransactionSlotName));
		}
		#endregion
	}
}
