using System;
using System.Data;
using System.Data.Common;
using Vallevan.Data;
using Vallevan.Caching;
using Vallevan.EnterpriseLibrary.Security.Configuration;

using Vallevan.EnterpriseLibrary.Security.Database.DataSets;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL
{
	/// <summary>
	/// Generated Data Adapter class for
	/// Procedure GetUserRolesByUserNames which returns
	/// the recordset record list
	/// </summary>
	public class GetUserRolesByUserNamesDataAdapter : IDataAdapter, IGetUserRolesByUserNamesDataAdapter
	{
		#region Data Members
		// Declared on the Type Level for referencing in the Adapter
		private UserRolesDataSet GetUserRolesByUserNamesSet = null;
		//current transaction object
		private IDbTransaction daCurrentTransaction;
		private IDbTransaction m_SlotTransaction;
		//query filter condition
		private string filterCondition = string.Empty;
		private string filterString = string.Empty;
		private string filterStringCond = string.Empty;
		private string orderString = string.Empty;
		private string reverseOrderString = string.Empty;
		private System.Collections.ArrayList orderArray;
		private DbParameter[] fillDataParameters;
		// Internal Variables
		UserRolesDataSet.UserRow rowUser;
		UserRolesDataSet.RoleUserRow rowRoleUser;
		int m_RecordCount;
		int m_UserId;
		int m_RoleId;
		string scmdbuf ;
		String sDynWhereString;
		string sDynOrderString;
		string sDynRevOrderString;
		//some temporary variables
		DateTime m_UserCreationDate;
		DateTime m_UserLastActivityDate;
		DateTime m_UserLastLockoutDate;
		DateTime m_UserLastLoginDate;
		DateTime m_UserLastPasswordChangedDate;
		bool m__UserIdIsNull;
		bool m__UserFullNameIsNull;
		bool m__UserNameIsNull;
		bool m__UserCanLoginIsNull;
		bool m_UserCanLogin;
		bool m__UserCommentIsNull;
		bool m__UserCreationDateIsNull;
		bool m__UserEmailIsNull;
		bool m__UserIsApprovedIsNull;
		bool m_UserIsApproved;
		bool m__UserLastActivityDateIsNull;
		bool m__UserLastLockoutDateIsNull;
		bool m__UserLastLoginDateIsNull;
		bool m__UserPasswordQuestionIsNull;
		bool m__UserLastPasswordChangedDateIsNull;
		bool m__UserPasswordIsNull;
		bool m__UserPasswordAnswerIsNull;
		bool m__RoleIdIsNull;
		bool m__RoleNameIsNull;
		string   m_UserComment;
		string[] AV8UserNam;
		string   m_UserFullName;
		string   m_UserName;
		string   m_UserEmail;
		string   m_UserPasswordQuestion;
		string   m_RoleName;
		byte[] m_UserPassword;
		byte[] m_UserPasswordAnswer;
		
		DataStore dsDefault;
		System.Resources.ResourceManager resourceManager;
		System.Resources.ResourceManager resourceManagerTables;
		ReadWriteConnection	connDefault;
		ReadWriteCommand	cmUserSelect1;
		IDataReader	UserSelect1;
		ReadWriteCommand	cmUserSelect2;
		IDataReader	UserSelect2;
		ReadWriteCommand	cmRoleUserSelect1;
		IDataReader	RoleUserSelect1;
			
		#endregion
		
		#region Constructors / Destructors
		/// <summary>
		/// This is the constructor with the Data Source and Connection ID
		/// Note: It allows no "order by" columns to be mapped
		/// </summary>
		
		public GetUserRolesByUserNamesDataAdapter()
		{
			// The data store joins the thread-slot transaction by the same slot name that
			// Initialize reads from.
			dsDefault = new DataStore(new MySQLDriverHandler(), "MySQLDriverCS", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
            Init_order_User();
            orderString=GetOrderString(this.Order,true);
            reverseOrderString=GetOrderString(this.Order,false);
		}

		#endregion
		#region Public Properties
		/// <summary>
		///Returns/Sets the current database transaction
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
		///Returns/Sets the list of order attributes
		/// </summary>
		public System.Collections.ArrayList Order
		{
			get
			{
				return orderArray;
			}
			set
			{
				this.orderArray = value;
			}
		}

		/// <summary>
		/// This method uses order attribute mapping to return an order string.
		/// </summary>
		/// <param name="ListOrder"> Expects an array list containing the order attributes</param>
		/// <param name="AscendingOrder"> Pass "true" if ascending order is desired</param>
		public static string GetOrderString(System.Collections.ArrayList ListOrder, bool AscendingOrder)
		{
			string orderString="";
			string separator = "";

			// ORDER BY is written only before the first attribute, and each later one is joined
			// with a comma. An empty list gives an empty string.
			if(ListOrder.Count>0)
			{
				separator = " ORDER BY ";
			}
			
			foreach(OrderAttribute oAttribute in ListOrder)
			{
				// An attribute that matches the requested direction is written as is. A mismatch
				// adds DESC, so passing false reverses every attribute.
				if(oAttribute.OrderAttributeAscending == AscendingOrder )
				{
					orderString = orderString + separator + " " + oAttribute.OrderAttributeString;
				}
				else
				{
					orderString = orderString + separator + " " + oAttribute.OrderAttributeString +" DESC" ;
				}
				separator = ", ";
			}
			return orderString;
		}
		#endregion

		#region IDataAdapter Interface Members

        // Missing mappings are ignored
		/// <summary>
		/// Returns IDataAdapter.MissingMappingAction
		/// Set to MissingMappingAction.Passthrough by Default.
		/// </summary>
		public MissingMappingAction MissingMappingAction
		{
			get
			{
				return System.Data.MissingMappingAction.Passthrough;
			}
			set
			{
				//Do not remove
			}
		}

		/// <summary>
		/// Returns IDataAdapter.MissingSchemaAction
		/// Set to MissingSchemaAction.Ignore by Default.
		/// </summary>		
		public MissingSchemaAction MissingSchemaAction
		{
			get
			{
				return System.Data.MissingSchemaAction.Ignore;
			}
			set
			{
				//Do not remove
			}
		}

		/// <summary>
		/// Dummy Table Mapping.
		/// </summary>
		public ITableMappingCollection TableMappings
		{
			get
			{
                // A new, empty collection is returned on every read, so mappings added to it are
                // never kept.
                DataTableMappingCollection dt = new DataTableMappingCollection();
				return dt;
			}
		}

		/// <summary>
		/// Returns the Schema for the SELECT statement.
		/// Note: Returns the current dataset's table's collection.
		/// </summary>
		/// <param name="dataSet">A DataSet instance to be initialized.</param>
		/// <param name="schemaType">A value that specifies how the schema should be added to the DataSet.</param>
        /// <returns>An array of System.Data.DataTable objects</returns>
        public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
		{
            // No schema is read from the database. The result is just the tables the dataset
            // already has.
            DataTable[] ReturnTables = new DataTable[dataSet.Tables.Count];
            dataSet.Tables.CopyTo(ReturnTables, 0);
            return ReturnTables;
		}

		/// <summary>
		/// Updating is not supported by this adapter.
		/// </summary>
		/// <param name="dataSet">A DataSet instance.</param>
		public virtual int Update(DataSet dataSet)
		{
			throw new InvalidOperationException();
		}

        #endregion

		#region FillDataParameters
		/// <summary>
		/// Get the Parameters needed for the fill process.
		/// <para>
		/// <c>By default here is the parameter list generated by the System: </c>
		/// </para>
		/// <para>
		/// <list type="bullet">
		/// <item>
		/// <description>
		/// <c>UserName</c>	has been mapped from the <c>AV8UserNam</c> variable
		///  it is
		///  of type
		/// string
		/// </description>
		/// </item>
		/// </list>
		/// </para>
		/// </summary>
		/// <returns>An array of IDataParameter instances.</returns>
		public virtual IDataParameter[] GetFillParameters()
		{
			// The parameter list is built once, lazily, and then reused for later calls.
			if(fillDataParameters == null)
			{
				DbProviderFactory fact = DbProviderFactories.GetFactory("MySQLDriverCS");
				DbParameter param0= fact.CreateParameter();
				param0.ParameterName="UserName";
				param0.DbType=DbType.AnsiString;
				fillDataParameters= new DbParameter[] {param0};
			}
            return fillDataParameters;
		}

		/// <summary>
		/// Sets the Fill Parameters needed to get the Filled result.
		/// </summary>
		private void SetFillParameters(string[] userName)
		{
			// Parameters are created on the first call and given the user names on every call.
			if(fillDataParameters == null)
			{
				GetFillParameters();
			}
			fillDataParameters[0].Value = userName;
		}
		#endregion //FillDataParameters
		
		#region File Methods
		/// <summary>
		/// <para>
		/// <c>This procedure gets a recordset result </c>
		/// </para>
		/// </summary>
		/// <returns>The DataSet's first non-null record row position.</returns>
		/// <param name="dataSet">A UserRolesDataSet to be filled.</param>
		public virtual int Fill(UserRolesDataSet dataSet,string[] userName)
		{
            // The cache is checked first and keyed on the method name and the user-name array. On
            // a hit, the dataset is filled from the cache and no connection is opened.
            Cache cachePolicy = EnterpriseLibrary.Instance.GetCache();
            if (cachePolicy.Retrieve(dataSet, "Fill", FillMethod.UnPaged
                , new string[] { "UserName" }, new object[] { userName }))
            {
                return 0;
            }



			// Initialize must run before the connection is taken, because it may pull the
			// transaction from the thread slot. GetReadWriteConnection then uses that transaction.
			Initialize();
			connDefault = ((ReadWriteConnection)dsDefault.GetReadWriteConnection(this.daCurrentTransaction));
			GetUserRolesByUserNamesSet = dataSet;
			SetFillParameters(userName);
			AV8UserNam = userName;
			orderString=GetOrderString(this.Order,true);
			reverseOrderString=GetOrderString(this.Order,false);
			try
			{
				executePrivate(0, -1);

                // We want to execute the code below only if we are doing "Fill"
                // but not if we are executing the PagedFill method.
                // Cache the DataSet
                cachePolicy.Add(dataSet, "Fill", FillMethod.UnPaged
                    , new string[] { "UserName" }, new object[] { userName }
                    , Configuration.Cache.PrettyOften);
			}
			finally
			{
				Cleanup();
			}
			return 0;
		}

		/// <summary>
		/// <para>
		/// <c>This procedure gets a page of recorset record rows.</c>
		/// </para>
		/// </summary>
		/// <returns></returns>
		/// <param name="dataSet">A UserRolesDataSet to be filled.</param>
		/// <param name="startRow">Absolute starting row position for paging</param>
		/// <param name="maxRows">maximum number of rows on a page</param>
		public virtual int FillPage(UserRolesDataSet dataSet,string[] userName, int startRow, int maxRows)
		{
            Cache cachePolicy = EnterpriseLibrary.Instance.GetCache();
            // Page results are cached separately for each startRow and maxRows pair, so each page
            // of the same user list gets its own entry.
            if (cachePolicy.Retrieve(dataSet, "FillPage", FillMethod.Paged
                , new string[] { "UserName" }, new object[] { userName }, startRow, maxRows))
            {
                return 0;
            }



			Initialize();
			connDefault = ((ReadWriteConnection)dsDefault.GetReadWriteConnection(this.daCurrentTransaction));
			GetUserRolesByUserNamesSet = dataSet;
			SetFillParameters(userName);
			AV8UserNam = userName;
			orderString=GetOrderString(this.Order,true);
			reverseOrderString=GetOrderString(this.Order,false);
			try
			{
				executePrivate(startRow, maxRows);
                // Cache the DataSet
                cachePolicy.Add(dataSet, "FillPage", FillMethod.Paged
                    , new string[] { "UserName" }, new object[] { userName }, startRow, maxRows
                    , Configuration.Cache.PrettyOften);
			}
			finally
			{
				Cleanup();
			}
			return 0;
		}

		/// <summary>
		/// <para>
		/// <c>This method gets the recordset count.</c>
		/// </para>
		/// </summary>
		/// <returns>Returns the record dataadapter Count 'm_Reccount'.</returns>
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
		/// <para>               
		/// <c>Get the record count internally.</c>
		/// </para>
		/// </summary>
		/// <returns>returns the count of the m_Reccount parameter.</returns>
		private int GetInternalRecordCount(string[] userName)
		{
        
			connDefault = ((ReadWriteConnection)dsDefault.GetReadWriteConnection(this.daCurrentTransaction));
			//Prepare the query without 'grouping' , 'having' , 'order by' , 'joins' , 'subclauses'
			this.scmdbuf = "SELECT COUNT(*) FROM `User`";
			// This count uses the same IN-list filter as executePrivate, so it counts matching
			// User rows, not role rows.
			this.scmdbuf  = this.scmdbuf  + " WHERE (" + dsDefault.ValueList(userName, "`UserName` IN (", ")") + ")";
				
			cmUserSelect1 = (ReadWriteCommand)connDefault.GetCommand(scmdbuf, false);
			cmUserSelect1.ErrorMask |= ErrorMask.ComCanContinue;
			UserSelect1 = cmUserSelect1.FetchData();
			// A NULL count is read as 0.
			m_RecordCount = UserSelect1.IsDBNull(0) ? 0 : UserSelect1.GetInt32(0);
			UserSelect1.Close();
			return m_RecordCount;
		}

		/// <summary>
		/// <para>
		/// <c>This optional method gets a recordset result</c>
		/// </para>
		/// </summary>
		/// <returns>The DataSet's first non-null record row position.</returns>
		/// <param name="dataSet">An UserRolesDataSet to be filled.</param>
		public virtual int Fill(DataSet dataSet)
		{
			// A typed dataset is filled in place. Any other DataSet is filled through a temporary
			// UserRolesDataSet, which is then merged into it.
			GetUserRolesByUserNamesSet = dataSet as UserRolesDataSet;
			if(GetUserRolesByUserNamesSet != null)
			{
				return this.Fill(GetUserRolesByUserNamesSet);
			}
			GetUserRolesByUserNamesSet = new UserRolesDataSet();
			Fill(GetUserRolesByUserNamesSet);

			dataSet.Merge(GetUserRolesByUserNamesSet);
			return 0;
		}

		/// <summary>
		/// <para>
		/// <c>This optional method gets a page of recorset record rows </c>
		/// </para>
		/// </summary>
		/// <returns>The DataSet's first non-null record row position.</returns>
		/// <param name="dataSet">A UserRolesDataSet to be filled.</param>
		/// <param name="startRow">Absolute starting row position for paging</param>
		/// <param name="maxRows">Max rows on a page</param>
		public virtual int FillPage(DataSet dataSet, int startRow, int maxRows)
		{
			GetUserRolesByUserNamesSet = dataSet as UserRolesDataSet;
			if(GetUserRolesByUserNamesSet != null)
			{
				return FillPage(GetUserRolesByUserNamesSet,startRow, maxRows);
			}
			GetUserRolesByUserNamesSet = new UserRolesDataSet();
			FillPage(GetUserRolesByUserNamesSet, startRow, maxRows);
			dataSet.Merge(GetUserRolesByUserNamesSet);
			return 0;
		}

		/// <summary>
		/// <para>
		/// <c>This optional method gets a recordset result</c>
		/// </para>
		/// </summary>
		/// <returns>The DataSet's first non-null record row position.</returns>
		/// <param name="dataSet">A GetUserRolesByUserNamesDataSet to be filled.</param>
		public virtual int Fill(UserRolesDataSet dataSet)
		{
			// This overload needs GetFillParameters or an earlier fill to have run first, and it
			// throws ArgumentException otherwise. It then fills with the user names in the first parameter.
			if(fillDataParameters != null)
			{
				Fill(dataSet, fillDataParameters[0].Value as string[] ?? new string[0]);
			}
			else
			{
				throw new ArgumentException();
			}
			return 0;
		}

		/// <summary>
		/// <para>
		/// <c>This optional method gets a page of recorset record rows </c>
		/// </para>
		/// </summary>
		/// <returns>The DataSet's first non-null record row position.</returns>
		/// <param name="dataSet">A GetUserRolesByUserNamesDataSet to be filled.</param>
		/// <param name="startRow">Absolute starting row position for paging</param>
		/// <param name="maxRows">Max rows on a page</param>
		public virtual int FillPage(UserRolesDataSet dataSet, int startRow, int maxRows)
		{
			if(fillDataParameters != null)
			{
				this.FillPage(dataSet, fillDataParameters[0].Value as string[] ?? new string[0], startRow, maxRows);
			}
			else
			{
				throw new ArgumentException();
			}
			return 0;
		}
		#endregion //Filling

		#region Executing
		//Execute the SELECT . FROM string to fetch the record list
		private void executePrivate(int startRow, int maxRows)
		{
			
			sDynWhereString = "";
			//Build the static where conditions
			sDynWhereString = sDynWhereString + " WHERE (" + dsDefault.ValueList(AV8UserNam, "`UserName` IN (", ")") + ")";		
			//for filtering...
			sDynOrderString="";
			sDynRevOrderString="";
				
			this.sDynOrderString = this.sDynOrderString + "";
			this.sDynRevOrderString=this.sDynRevOrderString + "";
		
			// A negative maxRows means an unpaged read with no LIMIT clause. Fill passes -1 here,
			// and FillPage passes the caller's value unchanged.
			if(maxRows>=0)
			{
				// MySQL takes LIMIT n as the first n rows and LIMIT offset,n as n rows after
				// skipping offset. For example, startRow 20 with maxRows 10 gives "LIMIT 20,10",
				// which returns rows 21 to 30.
				if(startRow==0)
				{
					//compose the first command								
					this.scmdbuf=" SELECT `UserId`, `UserFullName`, `UserName`, `UserCanLogin`, `UserComment`, `UserCreationDate`, `UserEmail`," +
							" `UserIsApproved`, `UserLastActivityDate`, `UserLastLockoutDate`, `UserLastLoginDate`, `UserPasswordQuestion`" +
							", `UserLastPasswordChangedDate`, `UserPassword`, `UserPasswordAnswer` FROM `User`" + sDynWhereString + sDynOrderString +" LIMIT "+
						maxRows.ToString() ;
																					 
				}
				else
				{
					
					this.scmdbuf=" SELECT `UserId`, `UserFullName`, `UserName`, `UserCanLogin`, `UserComment`, `UserCreationDate`, `UserEmail`," +
							" `UserIsApproved`, `UserLastActivityDate`, `UserLastLockoutDate`, `UserLastLoginDate`, `UserPasswordQuestion`" +
							", `UserLastPasswordChangedDate`, `UserPassword`, `UserPasswordAnswer` FROM `User`" + sDynWhereString + sDynOrderString + " LIMIT " +
						startRow+","+maxRows ;
				}
			}
			else
			{

				this.scmdbuf="SELECT `UserId`, `UserFullName`, `UserName`, `UserCanLogin`, `UserComment`, `UserCreationDate`, `UserEmail`," +
						" `UserIsApproved`, `UserLastActivityDate`, `UserLastLockoutDate`, `UserLastLoginDate`, `UserPasswordQuestion`" +
						", `UserLastPasswordChangedDate`, `UserPassword`, `UserPasswordAnswer` FROM `User`" + sDynWhereString + sDynOrderString ;
			}
			//Get the Data from all Tables
			cmUserSelect2 = (ReadWriteCommand)connDefault.GetCommand(scmdbuf, false);
			cmUserSelect2.ErrorMask |= ErrorMask.ComCanContinue;
			UserSelect2 = cmUserSelect2.FetchData();
			
			int loopcount = 0;
			
			// With maxRows of -1, loopcount starts at 0 and only counts up, so it never equals -1
			// and the loop runs until the reader is drained. With a positive maxRows it stops
			// after that many users, even if the query returned more.
			while(cmUserSelect2.HasMoreRows && loopcount != maxRows)
			{
				// Column indexes here must match the order of the SELECT list above: 0 is UserId
				// and 14 is UserPasswordAnswer. They are not the indexes used by the Attribute
				// enum.
				m_UserId = dsDefault.Db.GetInt32(UserSelect2, 0, ref m__UserIdIsNull);
				m_UserFullName = dsDefault.Db.GetStringNE(UserSelect2, 1, ref m__UserFullNameIsNull);
				m_UserName = dsDefault.Db.GetString(UserSelect2, 2, ref m__UserNameIsNull);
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

				// Each column falls back to DBNull when its IsNull flag was set by the read above,
				// so a null in the database stays null in the dataset instead of taking the
				// default set in Initialize.
				rowUser = GetUserRolesByUserNamesSet.User.NewUserRow();
				((System.Data.DataRow)(rowUser))["UserId"]=(m__UserIdIsNull ? System.Convert.DBNull:(object)m_UserId);
				((System.Data.DataRow)(rowUser))["UserFullName"]=(m__UserFullNameIsNull ? System.Convert.DBNull: m_UserFullName);
				((System.Data.DataRow)(rowUser))["UserName"]=(m__UserNameIsNull ? System.Convert.DBNull: m_UserName);
				((System.Data.DataRow)(rowUser))["UserPassword"]=(m__UserPasswordIsNull ? System.Convert.DBNull: m_UserPassword);
				((System.Data.DataRow)(rowUser))["UserCanLogin"]=(m__UserCanLoginIsNull ? System.Convert.DBNull:(object)m_UserCanLogin);
				((System.Data.DataRow)(rowUser))["UserComment"]=(m__UserCommentIsNull ? System.Convert.DBNull: m_UserComment);
				((System.Data.DataRow)(rowUser))["UserCreationDate"]=(m__UserCreationDateIsNull ? System.Convert.DBNull:(object)m_UserCreationDate);
				((System.Data.DataRow)(rowUser))["UserEmail"]=(m__UserEmailIsNull ? System.Convert.DBNull: m_UserEmail);
				((System.Data.DataRow)(rowUser))["UserIsApproved"]=(m__UserIsApprovedIsNull ? System.Convert.DBNull:(object)m_UserIsApproved);
				((System.Data.DataRow)(rowUser))["UserLastActivityDate"]=(m__UserLastActivityDateIsNull ? System.Convert.DBNull:(object)m_UserLastActivityDate);
				((System.Data.DataRow)(rowUser))["UserLastLockoutDate"]=(m__UserLastLockoutDateIsNull ? System.Convert.DBNull:(object)m_UserLastLockoutDate);
				((System.Data.DataRow)(rowUser))["UserLastLoginDate"]=(m__UserLastLoginDateIsNull ? System.Convert.DBNull:(object)m_UserLastLoginDate);
				((System.Data.DataRow)(rowUser))["UserPasswordQuestion"]=(m__UserPasswordQuestionIsNull ? System.Convert.DBNull: m_UserPasswordQuestion);
				((System.Data.DataRow)(rowUser))["UserPasswordAnswer"]=(m__UserPasswordAnswerIsNull ? System.Convert.DBNull: m_UserPasswordAnswer);
				((System.Data.DataRow)(rowUser))["UserLastPasswordChangedDate"]=(m__UserLastPasswordChangedDateIsNull ? System.Convert.DBNull:(object)m_UserLastPasswordChangedDate);
				AddRowUser();

				loopcount ++;
				
				cmRoleUserSelect1 = (ReadWriteCommand)connDefault.GetCommand(

					"SELECT T1.`UserId`, T1.`RoleId`, T2.`RoleName` FROM (`RoleUser` T1 INNER JOIN `Role` T2 ON T2.`RoleId` = T1.`RoleId`) WHERE T1.`UserId` = @UserId ORDER BY T1.`UserId` ", false
				);
				// The command is fetched again for every user. The @UserId parameter is added only
				// when the command has no parameters yet, so a repeated fetch does not add a
				// second one.
				if(cmRoleUserSelect1.IDbCommand.Parameters.Count == 0)
				{
					cmRoleUserSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", System.Data.DbType.Int32));
				}
				// Role rows are keyed by the user id just read. When that id was NULL, m_UserId
				// still holds the value from the previous row or from Initialize.
				cmRoleUserSelect1.SetParameter(0, m_UserId);
				cmRoleUserSelect1.ErrorMask |= ErrorMask.ComCanContinue;
				RoleUserSelect1 = cmRoleUserSelect1.FetchData();
				while(cmRoleUserSelect1.HasMoreRows)
				{
					
					m_RoleId = dsDefault.Db.GetInt32(RoleUserSelect1, 1, ref m__RoleIdIsNull);
					m_RoleName = dsDefault.Db.GetString(RoleUserSelect1, 2, ref m__RoleNameIsNull);
					m_RoleName = dsDefault.Db.GetString(RoleUserSelect1, 2, ref m__RoleNameIsNull);

					rowRoleUser = GetUserRolesByUserNamesSet.RoleUser.NewRoleUserRow();
					((System.Data.DataRow)(rowRoleUser))["RoleId"]=(m__RoleIdIsNull ? System.Convert.DBNull:(object)m_RoleId);
					((System.Data.DataRow)(rowRoleUser))["RoleName"]=(m__RoleNameIsNull ? System.Convert.DBNull: m_RoleName);
					// This is set directly rather than through the DBNull check, so every role row
					// carries the parent's m_UserId even when the id column was NULL.
					rowRoleUser.UserId = m_UserId;
					this.AddRowRoleuser();
					cmRoleUserSelect1.HasMoreRows = RoleUserSelect1.Read();
				} // End of loop
				RoleUserSelect1.Close();
				
				// The outer reader advances only after the inner role reader has been closed, so
				// the two readers are never open on the connection at the same time.
				cmUserSelect2.HasMoreRows = UserSelect2.Read();
			}
			UserSelect2.Close();
			Cleanup();
			
		}
	
		#endregion //Executing

		#region DataStore Accessors
		/// <summary>
		/// Cleanup of temporary resources and opened connections
		/// </summary>
		protected void Cleanup()
		{
			dsDefault.Dispose();
		}
		#endregion //DataStore Accessors

		#region Add Rows

		private void AddRowUser()
		{
			GetUserRolesByUserNamesSet.User.AddUserRow(rowUser);
			// AcceptChanges marks the row as unchanged, so the filled dataset shows no pending
			// inserts.
			rowUser.AcceptChanges();
		}
		#endregion //Adding Rows

		#region Order Attributes mapping

		private void Init_order_User()
		{
			this.Order =new System.Collections.ArrayList();
		}
		#endregion //OrderAttribute mapping

		#region OrderAttributeMapping
		public static string GetAttributeName(Attribute attribute)
		{
			return attributeNames[(int)attribute];
		}
		/// <summary>
		/// The array is indexed by the Attribute enum value, so its order must match the enum's
		/// numbers. This is why UserPassword sits at index 3 here but is column 13 in the SELECT.
		/// </summary>
		private static string[] attributeNames = new string[]{
																 "`UserId`",
																 "`UserFullName`",
																 "`UserName`",
																 "`UserPassword`",
																 "`UserCanLogin`",
																 "`UserComment`",
																 "`UserCreationDate`",
																 "`UserEmail`",
																 "`UserIsApproved`",
																 "`UserLastActivityDate`",
																 "`UserLastLockoutDate`",
																 "`UserLastLoginDate`",
																 "`UserPasswordQuestion`",
																 "`UserPasswordAnswer`",
																 "`UserLastPasswordChangedDate`"};

		#region Attribute Mapping
		/// <summary>
		///  The "attribute names" as written on the stored procedure allowed order by columns
		/// These Should be the same as declared on the "select" recordset
		/// </summary>
		public enum Attribute
		{
			/// <summary>
			/// This recordset returns 15 attribs.
			/// This is "User.UserId".
			/// </summary>
			UserId		= 0,
		
			/// <summary>
			/// This recordset returns 15 attribs.
			/// This is "User.UserFullName".
			/// </summary>
			UserFullName		= 1,
		
			/// <summary>
			/// This recordset returns 15 attribs.
			/// This is "User.UserName".
			/// </summary>
			UserName		= 2,
		
			/// <summary>
			/// This recordset returns 15 attribs.
			/// This is "User.UserPassword".
			/// </summary>
			UserPassword		= 3,
		
			/// <summary>
			/// This recordset returns 15 attribs.
			/// This is "User.UserCanLogin".
			/// </summary>
			UserCanLogin		= 4,
		
			/// <summary>
			/// This recordset returns 15 attribs.
			/// This is "User.UserComment".
			/// </summary>
			UserComment		= 5,
		
			/// <summary>
			/// This recordset returns 15 attribs.
			/// This is "User.UserCreationDate".
			/// </summary>
			UserCreationDate = 6,
		
			/// <summary>
			/// This recordset returns 15 attribs.
			/// This is "User.UserEmail".
			/// </summary>
			UserEmail		= 7,
		
			/// <summary>
			/// This recordset returns 15 attribs.
			/// This is "User.UserIsApproved".
			/// </summary>
			UserIsApproved	= 8,
		
			/// <summary>
			/// This recordset returns 15 attribs.
			/// This is "User.UserLastActivityDate".
			/// </summary>
			UserLastActivityDate = 9,
		
			/// <summary>
			/// This recordset returns 15 attribs.
			/// This is "User.UserLastLockoutDate".
			/// </summary>
			UserLastLockoutDate = 10,
		
			/// <summary>
			/// This recordset returns 15 attribs.
			/// This is "User.UserLastLoginDate".
			/// </summary>
			UserLastLoginDate = 11,
		
			/// <summary>
			/// This recordset returns 15 attribs.
			/// This is "User.UserPasswordQuestion".
			/// </summary>
			UserPasswordQuestion = 12,
		
			/// <summary>
			/// This recordset returns 15 attribs.
			/// This is "User.UserPasswordAnswer".
			/// </summary>
			UserPasswordAnswer = 13,
		
			/// <summary>
			/// This recordset returns 15 attribs.
			/// This is "User.UserLastPasswordChangedDate".
			/// </summary>
			UserLastPasswordChangedDate = 14,
		
		}
		#endregion //AttributeMapping
		#region OrderAttrubeClass
		/// <summary>
		///This class is used to hold the order by attribute specifications (if set by the user).
		/// </summary>
		public class OrderAttribute
		{
			/// <summary>
			/// Sort attribute.
			/// </summary>
			public Attribute OrderAttributeName;

			/// <summary>
			/// Sort order.(Pass "True" to sort on ascending order);
			/// </summary>
			public bool OrderAttributeAscending;

			/// <summary>
			/// String version of the sort attribute.
			/// </summary>
			public string OrderAttributeString;
			
			/// <summary>
			/// Constructor expects attribute name and order type
			/// </summary>
			/// <param name="orderAttributeName">Pass an attribute by its name.</param>
			/// <param name="orderAttributeAscending">Pass "true" to sort in ascending order.</param>
			public OrderAttribute(Attribute orderAttributeName, bool orderAttributeAscending)
			{
				this.OrderAttributeName=orderAttributeName;
				this.OrderAttributeAscending=orderAttributeAscending;
				// An Attribute value outside 0 to 14 throws IndexOutOfRangeException here.
				OrderAttributeString=attributeNames[(int)OrderAttributeName];
			}

			/// <summary>
			/// Default constructor: All sort by for column names will be "ascending" by default
			/// </summary>
			/// <param name="orderAttributeName">Pass an attribute name.</param>
			public OrderAttribute(Attribute orderAttributeName)
			{
				this.OrderAttributeName=orderAttributeName;
				this.OrderAttributeAscending=true;
				OrderAttributeString=attributeNames[(int)OrderAttributeName];
			}
		} 
		#endregion //OrderAttrubeClass
		#endregion // OrderAttributeMapping

        #region Generated code AddRoleuser
		private void AddRowRoleuser()
		{
            // we should add the row here to the roleuser because at this way you 
            // can correctly handle the datarelations (if there are any).
            GetUserRolesByUserNamesSet.RoleUser.AddRoleUserRow(rowRoleUser);
			rowRoleUser.AcceptChanges();
		}
		#endregion //AddRoleuser

		#region Initialize Internal Variables
		/// <summary>
		/// Resets the internal variables and picks up the current transaction.
		/// </summary>
        private void Initialize()
		{
			//fill all defaults as defaults
			resourceManager = Utils.ResourceManager.Instance;
			// A new resource manager is created on every fill.
			resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", System.Reflection.Assembly.GetExecutingAssembly());
			scmdbuf="";
			m_RecordCount = 0;
			sDynWhereString="";
			sDynOrderString="";
			sDynRevOrderString="";
			m__UserIdIsNull = false;
			m_UserId = 0;
			m__UserFullNameIsNull = false;
			m_UserFullName = "";
			m__UserNameIsNull = false;
			m_UserName = "";
			m__UserCanLoginIsNull = false;
			m_UserCanLogin = false;
			m__UserCommentIsNull = false;
			m_UserComment = "";
			m__UserCreationDateIsNull = false;
			m_UserCreationDate = System.DateTime.MinValue;
			m__UserEmailIsNull = false;
			m_UserEmail = "";
			m__UserIsApprovedIsNull = false;
			m_UserIsApproved = false;
			m__UserLastActivityDateIsNull = false;
			m_UserLastActivityDate = System.DateTime.MinValue;
			m__UserLastLockoutDateIsNull = false;
			m_UserLastLockoutDate = System.DateTime.MinValue;
			m__UserLastLoginDateIsNull = false;
			m_UserLastLoginDate = System.DateTime.MinValue;
			m__UserPasswordQuestionIsNull = false;
			m_UserPasswordQuestion = "";
			m__UserLastPasswordChangedDateIsNull = false;
			m_UserLastPasswordChangedDate = System.DateTime.MinValue;
			m__UserPasswordIsNull = false;
			m_UserPassword = new byte[0];
			m__UserPasswordAnswerIsNull = false;
			m_UserPasswordAnswer = new byte[0];
			m__RoleIdIsNull = false;
			m_RoleId = 0;
			m__RoleNameIsNull = false;
			m_RoleName = "";
			//Using transaction:
			//pick up the transaction pointer

			if(Transaction == null || Transaction == m_SlotTransaction )
			{
				Transaction = m_SlotTransaction = (IDbTransaction) System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
			}			
		}
		#endregion //Init
	}
}
