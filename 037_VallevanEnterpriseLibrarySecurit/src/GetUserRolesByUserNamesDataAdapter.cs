namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2 {
	using System;
	using System.Resources;
	using System.Collections;
	using System.Data;
	using System.Data.Common;

	using Vallevan.Data;
	using Vallevan.EnterpriseLibrary;

	using Vallevan.EnterpriseLibrary.Security;
	using Vallevan.EnterpriseLibrary.Security.Database.DataSets;

	/// <summary>
	/// Implements the <see cref="System.Data.IDataAdapter" /> interface obtaining data from <b>DB2</b>.
	/// </summary>
	public class GetUserRolesByUserNamesDataAdapter : IDataAdapter, Vallevan.EnterpriseLibrary.Security.Database.DataSets.IGetUserRolesByUserNamesDataAdapter {
		private UserRolesDataSet GetUserRolesByUserNamesSet;
		IDbTransaction daCurrentTransaction;
		IDbTransaction m_SlotTransaction;
		public IDbTransaction Transaction {
			get { return daCurrentTransaction; }
			set { daCurrentTransaction = value; }
		}

		#region Attribute Enumerators
		/// <summary>Enumerator of available attributes</summary>
		public enum Attribute{ UserId,UserFullName,UserName,UserPassword,UserCanLogin,UserComment,
		UserCreationDate,UserEmail,UserIsApproved,UserLastActivityDate,UserLastLockoutDate,
		UserLastLoginDate,UserPasswordQuestion,UserPasswordAnswer,UserLastPasswordChangedDate}

		/// <summary>
		/// Constant array representing columns names with name of the tables in formt "TM1.comun column name of database".
		/// </summary>
		private static string[] attributeNames = {"TM1.UserId","TM1.UserFullName","TM1.UserName","TM1.UserPassword",
				"TM1.UserCanLogin","TM1.UserComment","TM1.UserCreationDate","TM1.UserEmail","TM1.UserIsApproved",
				"TM1.UserLastActivityDate","TM1.UserLastLockoutDate","TM1.UserLastLoginDate","TM1.UserPasswordQuestion",
				"TM1.UserPasswordAnswer","TM1.UserLastPasswordChangedDate"};
		
		/// <summary>Gets the string to use as SQL attribute from his <see cref="Attribute" /> enumerator.</summary>
		/// <param name="attribute">The attribute to get its string from <see cref="attributeNames" /> array.</param>
		public static string GetAttributeName(Attribute attribute){
			// Indexes attributeNames by the enum's ordinal, so the array order must stay in step
			// with the Attribute enum; adding or reordering a member in one without the other maps
			// it to the wrong column.
			return attributeNames[(int)attribute];
		}

		/// <summary>
		/// OrderAttribute class. Store the <see cref="Attribute" /> enumerator for member of order and the specification on certain or decent order.
		/// <seealso cref="Order" /> property.
		/// </summary>
		public class OrderAttribute{
			/// <summary><see cref="Attribute" /> enumerator to use as order criteria.</summary>
			public Attribute OrderAttributeName;
			/// <summary>Specifies the order criteria.<br/>If <see langword="true" /> then the order to use is ascending and if <see langword="false" /> then descending.</summary>
			public bool OrderAttributeAscending;
			/// <summary>SQL attribute obtained from <see cref="attributeNames" /> array.</summary>
			public string OrderAttributeString;
			/// <summary>Creates a new instance of <see cref="OrderAttribute" />.</summary>
			/// <param name="orderAttributeName">The <see cref="Attribute" /> enumerator to use as order criteria.</param>
			/// <param name="orderAttributeAscending">If <see langword="true" /> then the order to use is ascending and if <see langword="false" /> then descending.</param>
			public OrderAttribute(Attribute orderAttributeName, bool orderAttributeAscending){
				OrderAttributeName = orderAttributeName;
				OrderAttributeAscending = orderAttributeAscending;
				// The SQL column text is resolved once, here, so later changes to
				// OrderAttributeName do not update OrderAttributeString.
				OrderAttributeString = attributeNames[(int)OrderAttributeName];
			}
			/// <summary>Creates a new instance of <see cref="OrderAttribute" />.</summary>
			/// <param name="orderAttributeName">The <see cref="Attribute" /> enumerator to use as order criteria.</param>
			public OrderAttribute(Attribute orderAttributeName){
				OrderAttributeName = orderAttributeName;
				OrderAttributeAscending = true;
				OrderAttributeString = attributeNames[(int)OrderAttributeName];
			}
		}
		#endregion

		#region Order list

		/// <summary>String buffer to build SQL sentences.</summary>
		private string filterCondition, filterString, filterStringCond, orderString, reverseOrderString;

		private DbParameter[] fillDataParameters;

		/// <summary>Gets or sets the order list for ordering the resulting rows.</summary>
		public ArrayList Order {
			get { return orderArray; }
			set { orderArray = value; }
		}

		/// <summary>
		/// Gets the ORDER BY string for composing the full SQL sentence.
		/// </summary>
		/// <param name="ListOrder">The order list to use for generating the ORDER BY sentence.</param>
		/// <param name="AscendingOrder">If <see langword="true" /> then the order to use is ascending and if <see langword="false" /> then descending.</param>
		public static string GetOrderString(ArrayList ListOrder, bool AscendingOrder){
			// Builds the ORDER BY text from OrderAttribute entries. The AscendingOrder flag is
			// compared against each entry's own direction, so passing false flips every entry. For
			// example, with UserName ascending and UserId descending, true gives " ORDER BY
			// TM1.UserName,  TM1.UserId DESC" and false gives " ORDER BY  TM1.UserName DESC,
			// TM1.UserId". An empty list gives "".
			string OrderString = "";
			string Coma = "";
			if (ListOrder.Count > 0){
				Coma = " ORDER BY ";
			}
			// Every element must be an OrderAttribute; any other object in the ArrayList fails the
			// foreach cast.
			foreach (OrderAttribute Order in ListOrder){
				if (Order.OrderAttributeAscending == AscendingOrder){
					OrderString = OrderString + Coma + " " + Order .OrderAttributeString; 
				}
				else{
					OrderString = OrderString + Coma + " " + Order .OrderAttributeString + " DESC"; 
				}
				// Only the first column gets the " ORDER BY " prefix; each later one is joined
				// with a comma.
				Coma = ", ";
			}
			return OrderString;
		}

		#endregion

		/// <summary><see cref="RowRoleUser" /> object.</summary>
		private UserRolesDataSet.RoleUserRow rowRoleUser;
		/// <summary><see cref="RowUser" /> object.</summary>
		private UserRolesDataSet.UserRow rowUser;
		private int m_RecordCount;
		private int m_UserId;
		private int m_RoleId;
		private string   scmdbuf;
		string sDynWhereString;
		string sDynOrderString;
		string sDynRevOrderString;
		string sWhereSep;

		string m_SubSelTopString6;


		string m_WhereString3;

		/// <summary>Date of creation of the user account on the system. <see cref="Vallevan.EnterpriseLibrary.Table.UserCreationDate" />.</summary>
		private System.DateTime m_UserCreationDate;

		/// <summary>The last time the user was authenticated or accessed the application. <see cref="Vallevan.EnterpriseLibrary.Table.UserLastActivityDate" />.</summary>
		private System.DateTime m_UserLastActivityDate;

		/// <summary>The last time the user's account was locked out. If the user never has been locked out, then the date is null. <see cref="Vallevan.EnterpriseLibrary.Table.UserLastLockoutDate" />.</summary>
		private System.DateTime m_UserLastLockoutDate;

		/// <summary>Date of the last time the user logged into the site. <see cref="Vallevan.EnterpriseLibrary.Table.UserLastLoginDate" />.</summary>
		private System.DateTime m_UserLastLoginDate;

		/// <summary>The last time the password that is associated with the user was changed. <see cref="Vallevan.EnterpriseLibrary.Table.UserLastPasswordChangedDate" />.</summary>
		private System.DateTime m_UserLastPasswordChangedDate;

		/// <summary>System-generated, surrogate key attached to a role <see cref="Vallevan.EnterpriseLibrary.Table.UserId" />.</summary>
		private bool m__UserIdIsNull;
		/// <summary>The username for the account holder <see cref="Vallevan.EnterpriseLibrary.Table.UserFullName" />.</summary>
		private bool m__UserFullNameIsNull;
		/// <summary>The username for the account holder <see cref="Vallevan.EnterpriseLibrary.Table.UserName" />.</summary>
		private bool m__UserNameIsNull;
		/// <summary>Whether the user is able to login into the system <see cref="Vallevan.EnterpriseLibrary.Table.UserCanLogin" />.</summary>
		private bool m__UserCanLoginIsNull; 
		private bool m_UserCanLogin; 
		/// <summary>Comment about the user <see cref="Vallevan.EnterpriseLibrary.Table.UserComment" />.</summary>
		private bool m__UserCommentIsNull;
		/// <summary>Date of creation of the user account on the system. <see cref="Vallevan.EnterpriseLibrary.Table.UserCreationDate" />.</summary>
		private bool m__UserCreationDateIsNull;
		/// <summary>The email associated with the user <see cref="Vallevan.EnterpriseLibrary.Table.UserEmail" />.</summary>
		private bool m__UserEmailIsNull;
		/// <summary>Determines whether the user has been approved and can be authenticated. <see cref="Vallevan.EnterpriseLibrary.Table.UserIsApproved" />.</summary>
		private bool m__UserIsApprovedIsNull;
		private bool m_UserIsApproved;
		/// <summary>The last time the user was authenticated or accessed the application. <see cref="Vallevan.EnterpriseLibrary.Table.UserLastActivityDate" />.</summary>
		private bool m__UserLastActivityDateIsNull;
		/// <summary>The last time the user's account was locked out. If the user never has been locked out, then the date is null. <see cref="Vallevan.EnterpriseLibrary.Table.UserLastLockoutDate" />.</summary>
		private bool m__UserLastLockoutDateIsNull;
		/// <summary>Date of the last time the user logged into the site. <see cref="Vallevan.EnterpriseLibrary.Table.UserLastLoginDate" />.</summary>
		private bool m__UserLastLoginDateIsNull;
		/// <summary>The passphrase for the account holder <see cref="Vallevan.EnterpriseLibrary.Table.UserPasswordQuestion" />.</summary>
		private bool m__UserPasswordQuestionIsNull;
		/// <summary>The last time the password that is associated with the user was changed. <see cref="Vallevan.EnterpriseLibrary.Table.UserLastPasswordChangedDate" />.</summary>
		private bool m__UserLastPasswordChangedDateIsNull;
		/// <summary>The password associated with the user name. <see cref="Vallevan.EnterpriseLibrary.Table.UserPassword" />.</summary>
		private bool m__UserPasswordIsNull;
		/// <summary>The passphrase response for the account holder <see cref="Vallevan.EnterpriseLibrary.Table.UserPasswordAnswer" />.</summary>
		private bool m__UserPasswordAnswerIsNull;

		/// <summary>Filter SQL type for using subselect in <b>FROM</b> clause.</summary>
		private bool whereFixed;
		private bool m__RoleIdIsNull;
		private bool m__RoleNameIsNull;

		/// <summary>Comment about the user <see cref="Vallevan.EnterpriseLibrary.Table.UserComment" />.</summary>
		private string m_UserComment;

		string[] AV8UserNam;

		/// <summary>The username for the account holder <see cref="Vallevan.EnterpriseLibrary.Table.UserFullName" />.</summary>
		private string m_UserFullName;

		/// <summary>The username for the account holder <see cref="Vallevan.EnterpriseLibrary.Table.UserName" />.</summary>
		private string m_UserName;

		/// <summary>The email associated with the user <see cref="Vallevan.EnterpriseLibrary.Table.UserEmail" />.</summary>
		private string m_UserEmail;

		/// <summary>The passphrase for the account holder <see cref="Vallevan.EnterpriseLibrary.Table.UserPasswordQuestion" />.</summary>
		private string m_UserPasswordQuestion;
		private string m_RoleName;

		/// <summary>The password associated with the user name. <see cref="Vallevan.EnterpriseLibrary.Table.UserPassword" />.</summary>
		private byte[] m_UserPassword;

		/// <summary>The passphrase response for the account holder <see cref="Vallevan.EnterpriseLibrary.Table.UserPasswordAnswer" />.</summary>
		private byte[] m_UserPasswordAnswer;


		private Vallevan.Data.DataStore dsDefault;
		/// <summary>Resource manager.</summary>
		private ResourceManager resourceManager, resourceManagerTables;

		private Vallevan.Data.ReadWriteConnection connDefault;
		private Vallevan.Data.ReadWriteCommand cmUserSelect1;
		private IDataReader UserSelect1;
		private Vallevan.Data.ReadWriteCommand cmUserSelect2;
		private IDataReader UserSelect2;
		private Vallevan.Data.ReadWriteCommand cmRoleUserSelect1;
		private IDataReader RoleUserSelect1;

		/// <summary>Initialization of the data adapter.</summary>
		private void Initialize(){
			// A new ResourceManager for "Vallevan.Tables" is created on every Initialize call,
			// that is, once per fill that misses the cache.
			resourceManager = Utils.ResourceManager.Instance;
			resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", System.Reflection.Assembly.GetExecutingAssembly());

			// Resets all per-row buffers and null flags. A fill that misses the cache always
			// starts from the same state, whatever an earlier call left behind.
			scmdbuf="";
			m_RecordCount=0;
			sDynWhereString="";
			sDynOrderString="";
			sDynRevOrderString="";
			sWhereSep="";
			m__UserIdIsNull=false;
			m_UserId=0;
			m__UserFullNameIsNull=false;
			m_UserFullName="";
			m__UserNameIsNull=false;
			m_UserName="";
			m__UserCanLoginIsNull=false;
			m_UserCanLogin=false;
			m__UserCommentIsNull=false;
			m_UserComment="";
			m__UserCreationDateIsNull=false;
			m_UserCreationDate=DateTime.MinValue;
			m__UserEmailIsNull=false;
			m_UserEmail="";
			m__UserIsApprovedIsNull=false;
			m_UserIsApproved=false;
			m__UserLastActivityDateIsNull=false;
			m_UserLastActivityDate=DateTime.MinValue;
			m__UserLastLockoutDateIsNull=false;
			m_UserLastLockoutDate=DateTime.MinValue;
			m__UserLastLoginDateIsNull=false;
			m_UserLastLoginDate=DateTime.MinValue;
			m__UserPasswordQuestionIsNull=false;
			m_UserPasswordQuestion="";
			m__UserLastPasswordChangedDateIsNull=false;
			m_UserLastPasswordChangedDate=DateTime.MinValue;
			m__UserPasswordIsNull=false;
			m_UserPassword=new byte[0];
			m__UserPasswordAnswerIsNull=false;
			m_UserPasswordAnswer=new byte[0];
			m_SubSelTopString6="";
			m_WhereString3="";
			whereFixed = false;
			m__RoleIdIsNull=false;
			m_RoleId=0;
			m__RoleNameIsNull=false;
			m_RoleName="";

            // If transaction slot exists
            if(Transaction==null || Transaction==m_SlotTransaction)
                Transaction = m_SlotTransaction = (IDbTransaction) System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
        }

		/// <summary>Performs the SQL query from the SQL server (method where the SQL string is build).</summary>
		private void executePrivate(int startRow, int maxRows) {
			sDynWhereString = "";
			// The user-name filter is always present. The array is turned into an IN list by
			// ValueList, so sDynWhereString is never empty past this point.
			sDynWhereString = sDynWhereString + " WHERE (" + (dsDefault.ValueList(AV8UserNam,"TM1.UserName IN (" , ")")) + ")";
			sDynOrderString = orderString;
			sDynRevOrderString = reverseOrderString;
			sDynOrderString = sDynOrderString ?? "";
			sDynRevOrderString = sDynRevOrderString ?? "";
			sWhereSep = "";
			// Because the WHERE clause above is always set, this branch always picks " AND ".
			if (sDynWhereString.TrimEnd() != "")
				sWhereSep = " AND ";
			else
				sWhereSep = " WHERE ";

			// Setting up select depending on max number of rows requested
			if (maxRows>=0){
				if (startRow==0){
					// First page: FETCH FIRST n ROWS ONLY limits rows without a row-number
					// subquery.
					scmdbuf = "SELECT   TM1.UserId, TM1.UserFullName, TM1.UserName, TM1.UserCanLogin, TM1.UserComment, TM1.UserCreationDate, TM1.UserEmail, TM1.UserIsApproved, TM1.UserLastActivityDate, TM1.UserLastLockoutDate, TM1.UserLastLoginDate, TM1.UserPasswordQuestion, TM1.UserLastPasswordChangedDate, TM1.UserPassword, TM1.UserPasswordAnswer FROM User TM1" + sDynWhereString + sDynOrderString + " FETCH FIRST " + maxRows.ToString() + " ROWS ONLY";
				}
				else{
					// Later pages number the rows with rownumber() and keep a 1-based range.
					// startRow is 0-based, so startRow 20 with maxRows 10 gives BETWEEN 21 AND 30.
					// When no order is given, rows are numbered by UserId so page boundaries are
					// repeatable between calls.
					scmdbuf = " SELECT * FROM ( SELECT  TM1.UserId, TM1.UserFullName, TM1.UserName, TM1.UserCanLogin, TM1.UserComment, TM1.UserCreationDate, TM1.UserEmail, TM1.UserIsApproved, TM1.UserLastActivityDate, TM1.UserLastLockoutDate, TM1.UserLastLoginDate, TM1.UserPasswordQuestion, TM1.UserLastPasswordChangedDate, TM1.UserPassword, TM1.UserPasswordAnswer, rownumber() OVER  ( " + (sDynOrderString.TrimEnd() == "" ? " ORDER BY TM1.UserId " : sDynOrderString) + " ) AS DK_PAGENUM  FROM User TM1 " + sDynWhereString + " ) AS DK_PAGE WHERE DK_PAGENUM BETWEEN " + (startRow+1).ToString() + " AND " + (startRow+maxRows).ToString();
				}
			}
			else{
				scmdbuf = "SELECT TM1.UserId, TM1.UserFullName, TM1.UserName, TM1.UserCanLogin, TM1.UserComment, TM1.UserCreationDate, TM1.UserEmail, TM1.UserIsApproved, TM1.UserLastActivityDate, TM1.UserLastLockoutDate, TM1.UserLastLoginDate, TM1.UserPasswordQuestion, TM1.UserLastPasswordChangedDate, TM1.UserPassword, TM1.UserPasswordAnswer FROM User TM1" + sDynWhereString + sDynOrderString ;
			}
			// Appended to all three shapes, so the cursor is opened read-only.
			scmdbuf += " FOR FETCH ONLY";

			cmUserSelect2 = connDefault.GetNewCommand(scmdbuf, false);
			// Adds NoMoreRows to the command's error mask so an end-of-rows condition goes through
			// HasMoreRows and does not stop the read loop.
			cmUserSelect2.ErrorMask = cmUserSelect2.ErrorMask | Vallevan.Data.ErrorMask.NoMoreRows;
			UserSelect2 = cmUserSelect2.FetchData();
			int c_Count;
			// The c_Count != maxRows test never stops the loop when maxRows is -1, so an unlimited
			// fill reads every row. A page stops after exactly maxRows rows even if the reader has
			// more.
			for (c_Count = 0;cmUserSelect2.HasMoreRows && c_Count != maxRows;c_Count++) {

				// Column indexes follow the SELECT list above, not the Attribute enum.
				// UserPassword and UserPasswordAnswer are read last, at 13 and 14, so the SELECT
				// text and these indexes must change together.
				m_UserId = dsDefault.Db.GetInt32(UserSelect2, 0,ref m__UserIdIsNull);
				m_UserFullName = dsDefault.Db.GetStringNE(UserSelect2, 1,ref m__UserFullNameIsNull);
				m_UserName = dsDefault.Db.GetString(UserSelect2, 2,ref m__UserNameIsNull);
				m_UserCanLogin = dsDefault.Db.GetBoolean(UserSelect2, 3,ref m__UserCanLoginIsNull);
				m_UserComment = dsDefault.Db.GetString(UserSelect2, 4,ref m__UserCommentIsNull);
				m_UserCreationDate = dsDefault.Db.GetDateTime(UserSelect2, 5,ref m__UserCreationDateIsNull);
				m_UserEmail = dsDefault.Db.GetStringNE(UserSelect2, 6,ref m__UserEmailIsNull);
				m_UserIsApproved = dsDefault.Db.GetBoolean(UserSelect2, 7,ref m__UserIsApprovedIsNull);
				m_UserLastActivityDate = dsDefault.Db.GetDateTime(UserSelect2, 8,ref m__UserLastActivityDateIsNull);
				m_UserLastLockoutDate = dsDefault.Db.GetDateTime(UserSelect2, 9,ref m__UserLastLockoutDateIsNull);
				m_UserLastLoginDate = dsDefault.Db.GetDateTime(UserSelect2, 10,ref m__UserLastLoginDateIsNull);
				m_UserPasswordQuestion = dsDefault.Db.GetStringNE(UserSelect2, 11,ref m__UserPasswordQuestionIsNull);
				m_UserLastPasswordChangedDate = dsDefault.Db.GetDateTime(UserSelect2, 12,ref m__UserLastPasswordChangedDateIsNull);
				m_UserPassword = dsDefault.Db.GetBinary(UserSelect2, 13,ref m__UserPasswordIsNull);
				m_UserPasswordAnswer = dsDefault.Db.GetBinary(UserSelect2, 14,ref m__UserPasswordAnswerIsNull);

				rowUser=GetUserRolesByUserNamesSet.User.NewUserRow();

				// Each null flag set by the reader turns into DBNull in the row. Otherwise the
				// typed value is boxed, so a real false, 0 or MinValue stays distinct from a
				// missing value.
				rowUser["UserId"] = m__UserIdIsNull ? Convert.DBNull : (object) m_UserId;
				rowUser["UserFullName"] = m__UserFullNameIsNull ? Convert.DBNull : (object) m_UserFullName;
				rowUser["UserName"] = m__UserNameIsNull ? Convert.DBNull : (object) m_UserName;
				rowUser["UserPassword"] = m__UserPasswordIsNull ? Convert.DBNull : (object) m_UserPassword;
				rowUser["UserCanLogin"] = m__UserCanLoginIsNull ? Convert.DBNull : (object) m_UserCanLogin;
				rowUser["UserComment"] = m__UserCommentIsNull ? Convert.DBNull : (object) m_UserComment;
				rowUser["UserCreationDate"] = m__UserCreationDateIsNull ? Convert.DBNull : (object) m_UserCreationDate;
				rowUser["UserEmail"] = m__UserEmailIsNull ? Convert.DBNull : (object) m_UserEmail;
				rowUser["UserIsApproved"] = m__UserIsApprovedIsNull ? Convert.DBNull : (object) m_UserIsApproved;
				rowUser["UserLastActivityDate"] = m__UserLastActivityDateIsNull ? Convert.DBNull : (object) m_UserLastActivityDate;
				rowUser["UserLastLockoutDate"] = m__UserLastLockoutDateIsNull ? Convert.DBNull : (object) m_UserLastLockoutDate;
				rowUser["UserLastLoginDate"] = m__UserLastLoginDateIsNull ? Convert.DBNull : (object) m_UserLastLoginDate;
				rowUser["UserPasswordQuestion"] = m__UserPasswordQuestionIsNull ? Convert.DBNull : (object) m_UserPasswordQuestion;
				rowUser["UserPasswordAnswer"] = m__UserPasswordAnswerIsNull ? Convert.DBNull : (object) m_UserPasswordAnswer;
				rowUser["UserLastPasswordChangedDate"] = m__UserLastPasswordChangedDateIsNull ? Convert.DBNull : (object) m_UserLastPasswordChangedDate;

				AddRowUser();
				// Advances only after the current row is stored. The first row comes from
				// FetchData, so Read is called once per stored row to fetch the next one.
				cmUserSelect2.HasMoreRows = UserSelect2.Read();
			}
			UserSelect2.Close();
				m_WhereString3 = "";
				if (maxRows>=0){
					if (startRow==0){
						// The role query rebuilds the same user filter and the same row limit as a
						// subquery of UserIds. Joining on it keeps roles to the users of this
						// page. It orders by the user page's order, or by UserId when none is set.
						m_SubSelTopString6 = "(  SELECT TM1.UserId FROM User TM1" + sDynWhereString + (sDynOrderString.TrimEnd() == "" ? " ORDER BY TM1.UserId " : sDynOrderString) + " FETCH FIRST " + (maxRows).ToString() + " ROWS ONLY" + "  )";
						scmdbuf = "SELECT T1.UserId, T1.RoleId, T2.RoleName FROM ((RoleUser T1 INNER JOIN Role T2 ON T2.RoleId = T1.RoleId) INNER JOIN  " + m_SubSelTopString6 + "  TMX ON TMX.UserId = T1.UserId)" + m_WhereString3 + " ORDER BY T1.UserId";						
					}
					else{
						// Same 1-based range as the user page, numbered in the same order. For
						// startRow 20 and maxRows 10, roles are loaded for users 21 to 30 of that
						// numbering.
						m_SubSelTopString6 = "( SELECT * FROM ( SELECT TM1.UserId, rownumber() OVER  ( " + (sDynOrderString.TrimEnd() == "" ? " ORDER BY TM1.UserId " : sDynOrderString) + " ) AS DK_PAGENUM  FROM User TM1 " + sDynWhereString + " ) AS DK_PAGE WHERE DK_PAGENUM BETWEEN " + (startRow+1).ToString() + " AND " + (startRow+maxRows).ToString() + " )";
						scmdbuf = "SELECT T1.UserId, T1.RoleId, T2.RoleName FROM ((RoleUser T1 INNER JOIN Role T2 ON T2.RoleId = T1.RoleId) INNER JOIN  " + m_SubSelTopString6 + "  TMX ON TMX.UserId = T1.UserId)" + m_WhereString3 + " ORDER BY T1.UserId";						
					}
				}
				else{
					// m_WhereString3 was set to "" just above, so this branch always runs and no
					// extra condition is appended.
					if (m_WhereString3.TrimEnd()=="" ) {
						sWhereSep = "";
					}
					else{
						sWhereSep = "";
						if (sDynWhereString.TrimEnd() != "" ) {
							sWhereSep = " AND ";
						}
						else
							sWhereSep = " WHERE ";
						// Drops the first seven characters of the extra condition, and is reached
						// only when that condition is non-empty.
						m_WhereString3 = m_WhereString3.Substring(7, m_WhereString3.Length - 7) ;
					}
					m_SubSelTopString6 = "User";
					// The unlimited case joins the whole User table under alias TM1, so the
					// TM1-based WHERE built earlier applies unchanged to the role query.
					scmdbuf = "SELECT T1.UserId, T1.RoleId, T2.RoleName FROM ((RoleUser T1 INNER JOIN Role T2 ON T2.RoleId = T1.RoleId) INNER JOIN  " + m_SubSelTopString6 + "  TM1 ON TM1.UserId = T1.UserId)" + sDynWhereString + " " + sWhereSep + " " + m_WhereString3 + " ORDER BY T1.UserId " + " FOR FETCH ONLY"; 
				}
				cmRoleUserSelect1 = connDefault.GetNewCommand(scmdbuf, false);
				cmRoleUserSelect1.ErrorMask = cmRoleUserSelect1.ErrorMask | Vallevan.Data.ErrorMask.NoMoreRows;
				RoleUserSelect1 = cmRoleUserSelect1.FetchData();
				while (cmRoleUserSelect1.HasMoreRows) {

					m_UserId = dsDefault.Db.GetInt32(RoleUserSelect1, 0,ref m__UserIdIsNull);
					m_RoleId = dsDefault.Db.GetInt32(RoleUserSelect1, 1,ref m__RoleIdIsNull);
					m_RoleName = dsDefault.Db.GetString(RoleUserSelect1, 2,ref m__RoleNameIsNull);

					m_RoleName = dsDefault.Db.GetString(RoleUserSelect1, 2,ref m__RoleNameIsNull);

					rowRoleUser=GetUserRolesByUserNamesSet.RoleUser.NewRoleUserRow();

					rowRoleUser["RoleId"] = m__RoleIdIsNull ? Convert.DBNull : (object) m_RoleId;
					rowRoleUser["RoleName"] = m__RoleNameIsNull ? Convert.DBNull : (object) m_RoleName;
					// UserId is set through the typed property and not through the null-aware
					// indexer. A null UserId flag is not carried into the row, and the value links
					// the role row to its user row.
					rowRoleUser.UserId = m_UserId;

					AddRowRoleuser();
					cmRoleUserSelect1.HasMoreRows = RoleUserSelect1.Read();
				}
				RoleUserSelect1.Close();
			// Disposes the data store at the end of every fill. The callers also call Cleanup in
			// their finally blocks, so it runs twice on success.
			Cleanup();
		}

		/// <summary>Free resources.</summary>
		protected void Cleanup(){
			dsDefault.Dispose();
		}

		/// <summary>Add the <see cref="RowRoleUser" /> to <b>DataSet</b>.</summary>
		private void AddRowRoleuser() {
			GetUserRolesByUserNamesSet.RoleUser.AddRoleUserRow(rowRoleUser);
			// Rows are marked Unchanged straight away, so the filled set carries no pending
			// inserts. Update is not supported by this adapter in any case.
			rowRoleUser.AcceptChanges();
		}

		/// <summary>Add the <see cref="RowUser" /> to <b>DataSet</b>.</summary>
		private void AddRowUser() {
			GetUserRolesByUserNamesSet.User.AddUserRow(rowUser);
			// Same as for role rows: a loaded user row is left in the Unchanged state.
			rowUser.AcceptChanges();
		}

		#region ADO.NET Operations
		ArrayList orderArray;
		/// <summary><see cref="Order" /> array list.</summary>
		private void Init_order_User() {
			Order = new ArrayList();
		}
		/// <summary>Creates a new instance of Data Adapter.</summary>
		public GetUserRolesByUserNamesDataAdapter() {
			// The data store is bound to the DB2 handler, the "IBM.Data.DB2" provider, the
			// configured connection string and the thread transaction slot name when the adapter
			// is constructed.
			dsDefault = new Vallevan.Data.DataStore((IDbmsHandler)new Vallevan.Data.Db2Handler(), "IBM.Data.DB2", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
			Init_order_User();
			// The order list is empty at this point, so both strings start as "". They are rebuilt
			// on every fill from the current Order list.
			orderString = GetOrderString(Order, true);
			reverseOrderString = GetOrderString(Order, false);
		}

		/// <summary>
		/// The setter ignores assignments. The value is always Passthrough.
		/// </summary>
		public MissingMappingAction MissingMappingAction {
			get {
				return MissingMappingAction.Passthrough;
			}
			set {
			}
		}
		/// <summary>
		/// The setter ignores assignments. The value is always Ignore.
		/// </summary>
		public MissingSchemaAction MissingSchemaAction {
			get {
				return MissingSchemaAction.Ignore;
			}
			set {
			}
		}
		/// <summary>
		/// Returns a new, empty collection on every get, so mappings added to it are not kept.
		/// </summary>
		public ITableMappingCollection TableMappings {
			get {
				DataTableMappingCollection TableMappings = new DataTableMappingCollection();
				return TableMappings;
			}
		}
		/// <summary>
		/// Does not read any schema. It returns the tables already present in dataSet, in their
		/// existing order, and ignores schemaType.
		/// </summary>
		public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType) {
			DataTable[] dataTables = new DataTable[dataSet.Tables.Count];
			dataSet.Tables.CopyTo(dataTables, 0);
			return dataTables;
		}
		public virtual int Update(DataSet dataSet) {
			// This adapter is read-only. Any call to Update throws.
			throw new InvalidOperationException();
		}
		#endregion

		public virtual IDataParameter[] GetFillParameters() {
			// The parameter array is created once per adapter instance and reused after that.
			if (this.fillDataParameters == null) {
				// Requires the IBM DB2 provider to be registered with DbProviderFactories.
				// Otherwise GetFactory throws.
				DbProviderFactory factory = DbProviderFactories.GetFactory("IBM.Data.DB2");

				DbParameter parameter0 = factory.CreateParameter();
				parameter0.ParameterName = "UserName";
				parameter0.DbType = DbType.AnsiString;



				this.fillDataParameters = new DbParameter[]{parameter0};
			}
			return this.fillDataParameters;
		}
		/// <summary>
		/// Assigns the value only when the parameters are first created. Later calls leave the
		/// first call's value in place. Fill(UserRolesDataSet) relies on the array existing to
		/// decide whether it may run.
		/// </summary>
		private void SetFillParameters (string[] userName) {
			if (this.fillDataParameters == null) {
				GetFillParameters();
			}
			this.fillDataParameters[0].Value = userName;
		}


		/// <summary>Fill the <see cref="GetUserRolesByUserNamesDataAdapter" /> with a <see cref="UserRolesDataSet" /> and a <see cref="Vallevan.EnterpriseLibrary.Table.UserName" />s.</summary>
		/// <param name="dataSet"> <see cref="UserRolesDataSet" /> to load.</param>
		/// <param name="userName"><see cref="Vallevan.EnterpriseLibrary.Table.UserName" />s to load.</param>
		/// <remarks><p><see cref="Vallevan.EnterpriseLibrary.Table.UserName" />s to fill the <see cref="DataSet" />. They must be passed as array and can be a list of many values.</p></remarks>
		/// <returns>Number of rows affected.</returns>
		public virtual int Fill(UserRolesDataSet dataSet, string[] userName) {
			Vallevan.Caching.Cache cache = EnterpriseLibrary.Instance.GetCache();
			// The cache key combines the method name and order, the "UserName" parameter name and the array
			// value. On a hit the data set is filled from the cache and the database is not
			// opened.
			if (!cache.Retrieve(dataSet, "Fill" + GetOrderString(Order, true), Vallevan.Caching.FillMethod.FillWithParameters, new string[]{"UserName"}, new object[]{userName})) {
				// Initialize runs only on a cache miss, and before the connection is taken, so its
				// thread-slot transaction lookup is in place before GetReadWriteConnection uses
				// daCurrentTransaction.
				Initialize();

				// Fill function
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				GetUserRolesByUserNamesSet = dataSet;
				SetFillParameters (userName);
				// The SQL filter comes from AV8UserNam, not from fillDataParameters, so this
				// assignment is what limits the query to the names passed.
				AV8UserNam = userName;
				orderString = GetOrderString(Order, true);
				reverseOrderString = GetOrderString(Order, false);
				try{
					// Starting at row 0 with maxRows -1 loads every matching user and all of their
					// roles.
					executePrivate(0, -1);
					// The result is stored only after the query completes. An exception skips the
					// Add, so failures are never cached.
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "Fill" + GetOrderString(Order, true), Vallevan.Caching.FillMethod.FillWithParameters, new string[]{"UserName"}, new object[]{userName}, Configuration.Cache.PrettyOften);
				}
				finally{
					Cleanup();
				}
			}
			// Always returns 0, not the number of rows loaded.
			return 0;
		}

		/// <summary>Fill the <see cref="GetUserRolesByUserNamesDataAdapter" /> with a <see cref="UserRolesDataSet" /> and a <see cref="Vallevan.EnterpriseLibrary.Table.UserName" />s. Gets a page of data starting at <i>startRow</i> position of size <i>maxRows</i>.</summary>
		/// <param name="dataSet">             <see cref="UserRolesDataSet" /> to load.</param>
		/// <param name="userName">        <see cref="Vallevan.EnterpriseLibrary.Table.UserName" />s to load.</param>
		/// <param name="startRow">Row from which starts retrieving portion of data.</param>
		/// <param name="maxRows">Maximum rows to retrieve in this portion.</param>
		/// <remarks><p><see cref="Vallevan.EnterpriseLibrary.Table.UserName" />s to fill the <see cref="DataSet" />. They must be passed as array and can be a list of many values.</p></remarks>
		/// <returns>Number of rows affected.</returns>
		public virtual int FillPage(UserRolesDataSet dataSet, string[] userName, int startRow, int maxRows) {
			Vallevan.Caching.Cache cache = EnterpriseLibrary.Instance.GetCache();
			// startRow and maxRows are part of this cache key, so each page is cached on its own.
			// Page entries are kept apart from the "Fill" entries for the same names.
			if (!cache.Retrieve(dataSet, "FillPage" + GetOrderString(Order, true), Vallevan.Caching.FillMethod.FillPageWithParameters, new string[]{"UserName"}, new object[]{userName}, startRow, maxRows)) {
				Initialize();

				// Fill function
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				GetUserRolesByUserNamesSet = dataSet;
				SetFillParameters (userName);
				AV8UserNam = userName;
				orderString = GetOrderString(Order, true);
				reverseOrderString = GetOrderString(Order, false);
				try{
					executePrivate(startRow,maxRows);
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPage" + GetOrderString(Order, true), Vallevan.Caching.FillMethod.FillPageWithParameters, new string[]{"UserName"}, new object[]{userName}, startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally{
					Cleanup();
				}
			}
			// Always returns 0, whatever the page size.
			return 0;
		}

		/// <summary>Gets the record count of the new <b>SELECT</b> using the same where as a <see cref="Fill" /> for a given <see cref="Vallevan.EnterpriseLibrary.Table.UserName" />s.</summary>
		/// <param name="userName"><see cref="Vallevan.EnterpriseLibrary.Table.UserName" />s to validate.</param>
		/// <remarks><p><see cref="Vallevan.EnterpriseLibrary.Table.UserName" />s to check the record count. They must be passed as array and can be a list of many values.</p></remarks>
		public virtual int GetRecordCount(string[] userName) {
			try{
				// Sets the fill parameters as Fill does. The count itself takes the names directly
				// from userName.
				SetFillParameters (userName);
				// Count all records for select
				return GetInternalRecordCount(userName);
			}
			finally{
				Cleanup();
			}
		}
		private int GetInternalRecordCount(string[] userName) {
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			// Uses the same IN filter as executePrivate, but without the TM1 alias and without any
			// paging or ordering, so it counts every matching user. The result is not cached.
			scmdbuf = "SELECT COUNT(*) FROM User";
			scmdbuf = scmdbuf + " WHERE (" + (dsDefault.ValueList(userName,"UserName IN (" , ")")) + ")";
			scmdbuf += " FOR FETCH ONLY";
			cmUserSelect1 = connDefault.GetNewCommand(scmdbuf, false);
			cmUserSelect1.ErrorMask = cmUserSelect1.ErrorMask | Vallevan.Data.ErrorMask.NoMoreRows;
			UserSelect1 = cmUserSelect1.FetchData();
			// A NULL count is reported as 0.
			m_RecordCount = UserSelect1.IsDBNull( 0 ) ? 0 : UserSelect1.GetInt32( 0 );
			UserSelect1.Close();
			return m_RecordCount;
		}

		#region Abstract classes redefinitions
		/// <summary>Fill the <see cref="GetUserRolesByUserNamesDataAdapter" /> with a <see cref="DataSet" />.</summary>
		/// <param name="dataSet"><see cref="DataSet" /> to load.</param>
		/// <returns>Number of rows loaded.</returns>
		public virtual int Fill(DataSet dataSet) {
			// A typed UserRolesDataSet is filled directly. Any other DataSet is filled through a
			// temporary typed set and then merged, so its schema may gain the typed tables.
			GetUserRolesByUserNamesSet = dataSet as UserRolesDataSet;
			if (GetUserRolesByUserNamesSet != null)
				return Fill(GetUserRolesByUserNamesSet);

			GetUserRolesByUserNamesSet = new UserRolesDataSet();
			Fill(GetUserRolesByUserNamesSet);
			
			dataSet.Merge(GetUserRolesByUserNamesSet);

			return 0;
		}

		/// <summary>Fill the <see cref="GetUserRolesByUserNamesDataAdapter" /> with a <see cref="DataSet" />. Gets a page of data starting at <i>startRow</i> position of size <i>maxRows</i>.</summary>
		/// <param name="dataSet">             <see cref="DataSet" /> to load.</param>
		/// <param name="startRow">Row from which starts retrieving portion of data.</param>
		/// <param name="maxRows">Maximum rows to retrieve in this portion.</param>
		/// <returns> Number of rows loaded</returns>
		public virtual int FillPage(DataSet dataSet, int startRow, int maxRows) {
			GetUserRolesByUserNamesSet = dataSet as UserRolesDataSet;
			if (GetUserRolesByUserNamesSet != null)
				return FillPage(GetUserRolesByUserNamesSet, startRow, maxRows);

			GetUserRolesByUserNamesSet = new UserRolesDataSet();
			FillPage(GetUserRolesByUserNamesSet, startRow, maxRows);
			
			dataSet.Merge(GetUserRolesByUserNamesSet);

			return 0;
		}

		/// <summary>Fills the <see cref="GetUserRolesByUserNamesDataAdapter" /> with a <see cref="UserRolesDataSet" /> <see cref="Vallevan.EnterpriseLibrary.Table.UserName" />s.</summary>
		/// <param name="dataSet"><see cref="UserRolesDataSet" /> to load.</param>
		/// <remarks>The <see cref="Vallevan.EnterpriseLibrary.Table.UserName" />s can be on the <b>DataSet</b> if was previously loaded using function <see cref="Fill(Vallevan.EnterpriseLibrary.Security.Database.DataSets.UserRolesDataSet,string[])">Fill(UserRolesDataSet,string[])</see>. The function returns a <see cref="UserRolesDataSet" />.</remarks>
		public virtual int Fill(UserRolesDataSet dataSet) {
			// Allowed only after parameters have been created by an earlier call on this adapter.
			// Otherwise it throws ArgumentException. It then fills with the names stored in the
			// parameters.
			if (fillDataParameters != null)
				Fill(dataSet, (string[])fillDataParameters[0].Value ?? new string[]{});
			else
				throw new System.ArgumentException();

			return 0;
		}

		/// <summary>Fill the <see cref="GetUserRolesByUserNamesDataAdapter" /> with a <see cref="UserRolesDataSet" /> <see cref="Vallevan.EnterpriseLibrary.Table.UserName" />s. Gets a page of data starting at <i>startRow</i> position of size <i>maxRows</i>.</summary>
		/// <param name="dataSet"> <see cref="UserRolesDataSet" /> to load.</param>
		/// <param name="startRow">Row from which starts retrieving portion of data.</param>
		/// <param name="maxRows">Maximum rows to retrieve in this portion.</param>
		/// <remarks>The <see cref="Vallevan.EnterpriseLibrary.Table.UserName" />s can be on the <b>DataSet</b> if was previously loaded using function <see cref="FillPage(Vallevan.EnterpriseLibrary.Security.Database.DataSets.UserRolesDataSet,string[],int,int)">FillPage(UserRolesDataSet,string[],int,int)</see>. The function returns a <see cref="UserRolesDataSet" />.</remarks>
		public virtual int FillPage(UserRolesDataSet dataSet, int startRow, int maxRows) {
			// Same precondition as Fill(UserRolesDataSet): it throws unless parameters exist, and
			// it pages over the stored names.
			if (fillDataParameters != null)
				FillPage(dataSet, (string[])fillDataParameters[0].Value ?? new string[]{}, startRow, maxRows);
			else
				throw new System.ArgumentException();

			return 0;
		}

		#endregion
	}
}
