using System;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Threading;
using System.Collections;
using Vallevan.Utils;
using Vallevan.Data;
using Vallevan.Caching;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2 {
	/// <summary>
	/// DataAdapter object for Business Rule GetUsersByName.
	/// </summary>
	public class GetUsersByNameDataAdapter : IDataAdapter, Vallevan.EnterpriseLibrary.Security.Database.DataSets.IGetUsersByNameDataAdapter {
		private Vallevan.EnterpriseLibrary.Security.Database.DataSets.UserDataSet GetUsersByNameSet;
		private System.Data.IDbTransaction daCurrentTransaction;
		private System.Data.IDbTransaction m_SlotTransaction;
		private string filterCondition;
		private string filterString;
		private string filterStringCond;


		private string orderString;
		private string reverseOrderString;
		private ArrayList orderArray;

		private DbParameter[] fillDataParameters;

		private Vallevan.EnterpriseLibrary.Security.Database.DataSets.UserDataSet.UserRow rowUser;

		public enum Attribute
		{
			UserId,
			UserName,
			UserFullName,
			UserCanLogin,
			UserPassword,
			UserComment,
			UserCreationDate,
			UserEmail,
			UserIsApproved,
			UserLastActivityDate,
			UserLastLockoutDate,
			UserLastLoginDate,
			UserPasswordQuestion,
			UserPasswordAnswer,
			UserLastPasswordChangedDate
		}

		public class OrderAttribute
		{
			public Attribute OrderAttributeName;
			public bool OrderAttributeAscending;
			public string OrderAttributeString;

			public OrderAttribute(Attribute orderAttributeName, bool orderAttributeAscending)
			{
				OrderAttributeName = orderAttributeName;
				OrderAttributeAscending = orderAttributeAscending;
				OrderAttributeString = attributeNames[(int) OrderAttributeName];
			}

			public OrderAttribute(Attribute orderAttributeName)
			{
				OrderAttributeName = orderAttributeName;
				OrderAttributeAscending = true;
				OrderAttributeString = attributeNames[(int) OrderAttributeName];
			}
		}

		private static string[] attributeNames = new string[]{
			"TM1.UserId",
			"TM1.UserName",
			"TM1.UserFullName",
			"TM1.UserCanLogin",
			"TM1.UserPassword",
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

		public GetUsersByNameDataAdapter()
		{
			dsDefault = new Vallevan.Data.DataStore(new Vallevan.Data.Db2Handler(), "IBM.Data.DB2", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);

			Init_order_User();
			orderString = GetOrderString(Order, true);
			reverseOrderString = GetOrderString(Order, false);
		}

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

		public static string GetOrderString(ArrayList ListOrder, bool AscendingOrder)
		{
			string sOrderString = "";
			string sOrder = "";

			if (ListOrder.Count > 0)
				sOrder = " ORDER BY ";

			foreach (OrderAttribute listOrder in ListOrder)
			{
				if (listOrder.OrderAttributeAscending == AscendingOrder)
					sOrderString = sOrderString + sOrder + " " + listOrder.OrderAttributeString;
				else
					sOrderString = sOrderString + sOrder + " " + listOrder.OrderAttributeString + " DESC";
				sOrder = ", ";
			}

			return sOrderString;
		}

		public MissingMappingAction MissingMappingAction
		{
			get
			{
				return System.Data.MissingMappingAction.Passthrough;
			}
			set
			{
			}
		}

		public MissingSchemaAction MissingSchemaAction
		{
			get
			{
				return System.Data.MissingSchemaAction.Ignore;
			}
			set
			{
			}
		}

		public ITableMappingCollection TableMappings
		{
			get
			{
				DataTableMappingCollection mappings = new DataTableMappingCollection();

				return mappings;
			}
		}

		/// <summary>
		/// Returns the <see cref="DataTable"/> instances already held by the given <see cref="DataSet"/>.
		/// </summary>
		/// <param name="dataSet">The <see cref="DataSet"/> whose tables are returned.</param>
		/// <param name="schemaType">Option for the creation of <see cref="DataColumn"/> and
		/// <see cref="Constraint"/> options.</param>
		/// <returns>An array of the <see cref="DataTable"/> objects of the dataSet.</returns>
		public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
		{
			DataTable[] dataTables = new DataTable[dataSet.Tables.Count];
			dataSet.Tables.CopyTo(dataTables, 0);
			return dataTables;
		}


		/// <summary>
		/// Method not supported. Always throws an <see cref="InvalidOperationException"/>.
		/// </summary>
		/// <param name="dataSet">The <see cref="DataSet"/> to be updated.</param>
		/// <returns>Integer indicator of number rows updated.</returns>
		public virtual int Update(DataSet dataSet)
		{
			throw new InvalidOperationException();
		}

		#region Get parameters or Create parameters
		/// <summary>
		/// Gets an array of initialized <see cref="DbParameter"/> instances containing
		/// necessary fill parameters.
		/// </summary>
		/// <returns><see cref="DbParameter"/> instances containing the fill parameters.</returns>
		public virtual IDataParameter[] GetFillParameters()
		{
			if (fillDataParameters == null)
			{
				DbProviderFactory dbProviderFactory = DbProviderFactories.GetFactory("IBM.Data.DB2");
				DbParameter paramUserName = dbProviderFactory.CreateParameter();
				paramUserName.ParameterName = "UserName";
				paramUserName.DbType = DbType.AnsiString;
			
				fillDataParameters = new DbParameter[]{
					paramUserName
				};
			}
			return fillDataParameters;
		}

		private void SetFillParameters(string userName)
		{
			if (fillDataParameters == null)
			{
				GetFillParameters();
			}
			fillDataParameters[0].Value = userName;
		}
		#endregion
		#region Fill
		/// <summary>
		/// This method sets the values in a given <see cref="UserDataSet"/> by using the other
		/// Business Rule's Data Source Access Methods. It also supports caching by
		/// filling the DataSet if it already exists in the Cache.
		/// </summary>
		/// <param name="dataSet">The UserDataSet to be filled.</param>
		/// <param name="userName">Filter attribute UserName</param>
		/// <returns>Integer indicator of number rows added.</returns>
		public virtual int Fill(Vallevan.EnterpriseLibrary.Security.Database.DataSets.UserDataSet dataSet, string userName)
		{
			Cache cache = EnterpriseLibrary.Instance.GetCache();
			if (!cache.Retrieve(dataSet, "Fill" + filterString + GetOrderString(Order, true), FillMethod.NoPage, new string[]{"UserName" }, new object[]{userName}))
			{
				Initialize();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				GetUsersByNameSet = dataSet;
				SetFillParameters(userName);

				AV8UserNam = userName;

				orderString = GetOrderString(Order, true);
				reverseOrderString = GetOrderString(Order, false);

				try
				{
					executePrivate(0, -1);
					cache.Add(dataSet, "Fill" + filterString + GetOrderString(Order, true), FillMethod.NoPage, new string[]{"UserName" }, new object[]{userName}, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}		
			return 0;
		}

		/// <summary>
		/// This method sets the values in a given <see cref="UserDataSet"/> by using the other
		/// Business Rule's Data Source Access Methods. It also supports caching by
		/// filling the DataSet if it already exists in the Cache.
		/// </summary>
		/// <param name="dataSet">The <see cref="UserDataSet"/> to be filled.</param>
		/// <param name="userName">Filter attribute Filter UserName</param>
		/// <param name="startRow">Start index of required records</param>
		/// <param name="maxRows">Maximum number of records required</param>
		/// <returns>Integer indicator of number rows added.</returns>
		public virtual int FillPage(Vallevan.EnterpriseLibrary.Security.Database.DataSets.UserDataSet dataSet, string userName, int startRow, int maxRows)
		{
			Cache cache = EnterpriseLibrary.Instance.GetCache();
			
			if (!cache.Retrieve(dataSet, "FillPage" + filterString + GetOrderString(Order, true), FillMethod.Page, new string[]{"UserName" }, new object[]{userName}, startRow, maxRows))
			{
				Initialize();

				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				GetUsersByNameSet = dataSet;
				SetFillParameters(userName);

				AV8UserNam = userName;

				orderString = GetOrderString(Order, true);
				reverseOrderString = GetOrderString(Order, false);

				try
				{
					executePrivate(startRow, maxRows);
					cache.Add(dataSet, "FillPage" + filterString + GetOrderString(Order, true), FillMethod.Page, new string[]{"UserName" }, new object[]{userName}, startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}
		#endregion
		#region GetRecordCount
		/// <summary>
		/// This method is used to obtain the number of records available for the given user name.
		/// </summary>
		/// <param name="userName">Filter attribute UserName</param>
		/// <returns>Returns the number of records available for the given filter conditions</returns>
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
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
		
			string whereString = " WHERE " + filterString + "  " + "TM1.UserName like ?";


			scmdbuf = "SELECT COUNT(*) FROM User TM1"+whereString+"   FOR FETCH ONLY";
			cmUserSelect1 = connDefault.GetNewCommand(scmdbuf,false);

			if (((Command)cmUserSelect1).IDbCommand.Parameters.Count == 0)
			{
				((Command)cmUserSelect1).IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserName", System.Data.DbType.AnsiString,255));
			}


			lV8UserNam = StringUtil.PadRight(StringUtil.RTrim(userName), 255, "%");
			((Command)cmUserSelect1).SetParameter(0, lV8UserNam);

			((Command)cmUserSelect1).ErrorMask = (ErrorMask)((int)((Command)cmUserSelect1).ErrorMask | (int)ErrorMask.NoRecordFound);

			UserSelect1 = cmUserSelect1.FetchData();

			m_RecordCount = UserSelect1.IsDBNull(0) ? 0 : UserSelect1.GetInt32(0);

			UserSelect1.Close();
			
			return m_RecordCount;
		}
#endregion
	   #region Generated Code
		/// <summary>
		/// Adds, refreshes, or resynchronizes one or more <see cref="DataTable"/> instances
		/// in the <see cref="DataSet"/> to match those in the data source.
		/// </summary>
		/// <param name="dataSet"> A <see cref="DataSet"/> instance to be filled with the data.</param>
		/// <returns>Integer indicator of number rows added.</returns>
		public virtual int Fill(DataSet dataSet)
		{
			GetUsersByNameSet = dataSet as Vallevan.EnterpriseLibrary.Security.Database.DataSets.UserDataSet;
			if (GetUsersByNameSet != null)
			{
				return Fill(GetUsersByNameSet);
			}
			else
			{
				GetUsersByNameSet = new Vallevan.EnterpriseLibrary.Security.Database.DataSets.UserDataSet();
				Fill(GetUsersByNameSet);
				dataSet.Merge(GetUsersByNameSet);
				return 0;
			}
		}
		
		/// <summary>
		/// Adds, refreshes, or resynchronizes a page of <see cref="DataTable"/> instances
		/// in the <see cref="DataSet"/> to match those in the data source.
		/// </summary>
		/// <param name="dataSet">A <see cref="DataSet"/> instance to be filled with the data</param>
		/// <param name="startRow">Start index of the page.</param>
		/// <param name="maxRows">Maximum Number of records</param>
		/// <returns>Integer indicator of number rows added.</returns>
		public virtual int FillPage(DataSet dataSet, int startRow, int maxRows)
		{
			GetUsersByNameSet = dataSet as Vallevan.EnterpriseLibrary.Security.Database.DataSets.UserDataSet;
			if (GetUsersByNameSet != null)
			{
				return FillPage(GetUsersByNameSet, startRow, maxRows);
			}
			else
			{
				GetUsersByNameSet = new Vallevan.EnterpriseLibrary.Security.Database.DataSets.UserDataSet();
				FillPage(GetUsersByNameSet, startRow, maxRows);
				dataSet.Merge(GetUsersByNameSet);
				return 0;
			}
		}
		
		/// <summary>
		/// This method will be involved incase a strongly typed
		///<see cref="UserDataSet"/> has been passed as parameter.
		/// </summary>
		/// <param name="dataSet"> The <see cref="UserDataSet"/> to be filled.</param>
		/// <returns>Integer indicator of the number rows added.</returns>
		public virtual int Fill(Vallevan.EnterpriseLibrary.Security.Database.DataSets.UserDataSet dataSet)
		{
			if( fillDataParameters != null )
			{
				Fill(dataSet, fillDataParameters[0].Value.ToString());
			}
			else
			{
				throw new ArgumentException();
			}

			return 0;
		}
		
		/// <summary>
		/// This method will be involved incase a strongly typed
		///<see cref="UserDataSet"/> has been passed as parameter.
		/// </summary>
		/// <param name="dataSet"> The <see cref="UserDataSet"/> to be filled.</param>
		/// <param name="startRow">Start index of the page.</param>
		/// <param name="maxRows">Maximum Number of records</param>
		/// <returns>Integer indicator of the number rows added.</returns>
		public virtual int FillPage(Vallevan.EnterpriseLibrary.Security.Database.DataSets.UserDataSet dataSet, int startRow, int maxRows)
		{
			if( fillDataParameters != null )
			{
				FillPage(dataSet, fillDataParameters[0].Value.ToString(), startRow, maxRows);
			}
			else
			{
				throw new ArgumentException();
			}

			return 0;
		}

		private void executePrivate(int startRow, int maxRows)
		{
			m_WhereString = " WHERE " + filterString + "  " +"TM1.UserName like ?";


			if (maxRows >= 0 )
			{
				if (startRow == 0)
				{
					scmdbuf = "SELECT   TM1.UserId, TM1.UserName, TM1.UserFullName, TM1.UserCanLogin, TM1.UserComment, TM1.UserCreationDate, TM1.UserEmail, TM1.UserIsApproved, TM1.UserLastActivityDate, TM1.UserLastLockoutDate, TM1.UserLastLoginDate, TM1.UserPasswordQuestion, TM1.UserLastPasswordChangedDate, TM1.UserPassword, TM1.UserPasswordAnswer FROM User TM1"+m_WhereString+orderString+" FETCH FIRST "+maxRows+" ROWS ONLY";
				}
				else
				{
					if (m_WhereString.TrimEnd(' ').CompareTo("".TrimEnd(' ')) == 0)
					{
						sWhereSep = " WHERE ";
					}
					else
					{
						sWhereSep = " AND ";
					}
                            
					scmdbuf = " SELECT * FROM ( SELECT  TM1.UserId, TM1.UserName, TM1.UserFullName, TM1.UserCanLogin, TM1.UserComment, TM1.UserCreationDate, TM1.UserEmail, TM1.UserIsApproved, TM1.UserLastActivityDate, TM1.UserLastLockoutDate, TM1.UserLastLoginDate, TM1.UserPasswordQuestion, TM1.UserLastPasswordChangedDate, TM1.UserPassword, TM1.UserPasswordAnswer, rownumber() OVER  ( "+(orderString.CompareTo("".TrimEnd(' ')) != 0 ? orderString : " ORDER BY TM1.UserId ")+" ) AS DK_PAGENUM  FROM User TM1 "+m_WhereString+" ) AS DK_PAGE WHERE DK_PAGENUM BETWEEN "+(startRow+1)+" AND "+(startRow+maxRows)+"";
				}
			}
			else
			{
				scmdbuf = "SELECT TM1.UserId, TM1.UserName, TM1.UserFullName, TM1.UserCanLogin, TM1.UserComment, TM1.UserCreationDate, TM1.UserEmail, TM1.UserIsApproved, TM1.UserLastActivityDate, TM1.UserLastLockoutDate, TM1.UserLastLoginDate, TM1.UserPasswordQuestion, TM1.UserLastPasswordChangedDate, TM1.UserPassword, TM1.UserPasswordAnswer FROM User TM1"+m_WhereString+orderString+"  FOR FETCH ONLY";
			}
			cmUserSelect2 = connDefault.GetNewCommand(scmdbuf,false);

			if (((Command)cmUserSelect2).IDbCommand.Parameters.Count == 0)
			{
				((Command)cmUserSelect2).IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserName", System.Data.DbType.AnsiString,255));
			}


			lV8UserNam = StringUtil.PadRight(StringUtil.RTrim(AV8UserNam), 255, "%");
			((Command)cmUserSelect2).SetParameter(0, lV8UserNam);

			((Command)cmUserSelect2).ErrorMask = (ErrorMask)((int)((Command)cmUserSelect2).ErrorMask | (int)ErrorMask.NoRecordFound);

			UserSelect2 = cmUserSelect2.FetchData();

			int count = 0;
			while ( (((Command)cmUserSelect2).HasMoreRows) && (count != maxRows))
			{
				m_UserId = dsDefault.Db.GetInt32(UserSelect2, 0, ref m__UserIdIsNull );
				m_UserName = dsDefault.Db.GetString(UserSelect2, 1, ref m__UserNameIsNull );
				m_UserFullName = dsDefault.Db.GetStringNE(UserSelect2, 2, ref m__UserFullNameIsNull );
				m_UserCanLogin = dsDefault.Db.GetBoolean(UserSelect2, 3, ref m__UserCanLoginIsNull );
				m_UserComment = dsDefault.Db.GetString(UserSelect2, 4, ref m__UserCommentIsNull );
				m_UserCreationDate = dsDefault.Db.GetDateTime(UserSelect2, 5, ref m__UserCreationDateIsNull );
				m_UserEmail = dsDefault.Db.GetStringNE(UserSelect2, 6, ref m__UserEmailIsNull );
				m_UserIsApproved = dsDefault.Db.GetBoolean(UserSelect2, 7, ref m__UserIsApprovedIsNull );
				m_UserLastActivityDate = dsDefault.Db.GetDateTime(UserSelect2, 8, ref m__UserLastActivityDateIsNull );
				m_UserLastLockoutDate = dsDefault.Db.GetDateTime(UserSelect2, 9, ref m__UserLastLockoutDateIsNull );
				m_UserLastLoginDate = dsDefault.Db.GetDateTime(UserSelect2, 10, ref m__UserLastLoginDateIsNull );
				m_UserPasswordQuestion = dsDefault.Db.GetStringNE(UserSelect2, 11, ref m__UserPasswordQuestionIsNull );
				m_UserLastPasswordChangedDate = dsDefault.Db.GetDateTime(UserSelect2, 12, ref m__UserLastPasswordChangedDateIsNull );
				m_UserPassword = dsDefault.Db.GetBinary(UserSelect2, 13, ref m__UserPasswordIsNull );
				m_UserPasswordAnswer = dsDefault.Db.GetBinary(UserSelect2, 14, ref m__UserPasswordAnswerIsNull );

				rowUser = GetUsersByNameSet.User.NewUserRow();

				rowUser["UserId"] = m__UserIdIsNull ? (System.Object)System.Convert.DBNull : m_UserId;
				rowUser["UserName"] = m__UserNameIsNull ? (System.Object)System.Convert.DBNull : m_UserName;
				rowUser["UserFullName"] = m__UserFullNameIsNull ? (System.Object)System.Convert.DBNull : m_UserFullName;
				rowUser["UserCanLogin"] = m__UserCanLoginIsNull ? (System.Object)System.Convert.DBNull : m_UserCanLogin;
				rowUser["UserPassword"] = m__UserPasswordIsNull ? (System.Object)System.Convert.DBNull : m_UserPassword;
				rowUser["UserComment"] = m__UserCommentIsNull ? (System.Object)System.Convert.DBNull : m_UserComment;
				rowUser["UserCreationDate"] = m__UserCreationDateIsNull ? (System.Object)System.Convert.DBNull : m_UserCreationDate;
				rowUser["UserEmail"] = m__UserEmailIsNull ? (System.Object)System.Convert.DBNull : m_UserEmail;
				rowUser["UserIsApproved"] = m__UserIsApprovedIsNull ? (System.Object)System.Convert.DBNull : m_UserIsApproved;
				rowUser["UserLastActivityDate"] = m__UserLastActivityDateIsNull ? (System.Object)System.Convert.DBNull : m_UserLastActivityDate;
				rowUser["UserLastLockoutDate"] = m__UserLastLockoutDateIsNull ? (System.Object)System.Convert.DBNull : m_UserLastLockoutDate;
				rowUser["UserLastLoginDate"] = m__UserLastLoginDateIsNull ? (System.Object)System.Convert.DBNull : m_UserLastLoginDate;
				rowUser["UserPasswordQuestion"] = m__UserPasswordQuestionIsNull ? (System.Object)System.Convert.DBNull : m_UserPasswordQuestion;
				rowUser["UserPasswordAnswer"] = m__UserPasswordAnswerIsNull ? (System.Object)System.Convert.DBNull : m_UserPasswordAnswer;
				rowUser["UserLastPasswordChangedDate"] = m__UserLastPasswordChangedDateIsNull ? (System.Object)System.Convert.DBNull : m_UserLastPasswordChangedDate;
				AddRowUser();

				count++;
				((Command)cmUserSelect2).HasMoreRows = UserSelect2.Read();
			}

			UserSelect2.Close();

			Cleanup();
		}

		/// <summary>
		/// Releases all the resources used by this data store.
		/// </summary>
		protected void Cleanup()
		{
			dsDefault.Dispose();
		}

		private Vallevan.Data.DataStore dsDefault;


        private void AddRowUser()
        {
			GetUsersByNameSet.User.AddUserRow(rowUser);
			rowUser.AcceptChanges();
        }

		/// <summary>
		/// Sets/Gets the filter for the business rule
		/// </summary>
		public string Filter
		{
			get
			{
				return this.filterCondition;
			}
			set
			{
				this.filterCondition = value;
				filterString = Vallevan.Data.QueryHelper.AddFilterString(filterCondition); 
				
			}
		}
		void Init_order_User()
		{
			Order = new ArrayList();
		}

		private System.Resources.ResourceManager resourceManager;
		private System.Resources.ResourceManager resourceManagerTables;

		private Vallevan.Data.ReadWriteConnection connDefault;

		private Vallevan.Data.ReadWriteCommand cmUserSelect1;
		private System.Data.IDataReader UserSelect1;
		private Vallevan.Data.ReadWriteCommand cmUserSelect2;
		private System.Data.IDataReader UserSelect2;


		public static string GetAttributeName(Attribute attribute)
		{
			return attributeNames[(int)attribute];
		}

        private void Initialize()
        {
			resourceManager = Vallevan.Utils.ResourceManager.Instance;
            resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", Assembly.GetExecutingAssembly());
			AV8UserNam = "";
			scmdbuf = "";
			m_WhereString = "";
			lV8UserNam = "";
			m_RecordCount = 0;
			sWhereSep = "";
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
            if( this.Transaction == null || this.Transaction == m_SlotTransaction)
            {
                Transaction = m_SlotTransaction = (System.Data.IDbTransaction)Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
            }
        }

		private int m_RecordCount;
		private int m_UserId;
		private string scmdbuf;
		private string m_WhereString;
		private string sWhereSep;
		private string AV8UserNam;
		private string lV8UserNam;
		private string dktmp_char1;
		private string dktmp_char2;
		private string dktmp_char3;
		private DateTime m_UserCreationDate;
		private DateTime m_UserLastActivityDate;
		private DateTime m_UserLastLockoutDate;
		private DateTime m_UserLastLoginDate;
		private DateTime m_UserLastPasswordChangedDate;
		private string m_UserComment;
		private string m_UserName;
		private string m_UserFullName;
		private string m_UserEmail;
		private string m_UserPasswordQuestion;
		private byte[] m_UserPassword;
		private byte[] m_UserPasswordAnswer;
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
		#endregion
	}
}
