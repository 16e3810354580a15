/*
 * Fills the User table of a typed GetUsersByNamesDataSet with the UserId of every user whose
 * UserName is in a given list, with optional paging and a count query. Each Fill first asks the
 * library cache for a stored result and returns without touching the database on a hit. On a miss
 * it resets state, takes the ambient transaction, gets a connection and stores the names, then
 * executePrivate builds and runs the SELECT and adds one row per record. The result is then
 * cached, and the DataStore is disposed in a finally block. The IDataAdapter members adapt this to
 * untyped DataSets and stored fill parameters.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Threading;
using System.Reflection;
using System.Resources;
using System.Collections;
using Vallevan;
using Vallevan.Data;
using Vallevan.Utils;
using Vallevan.Caching;
using Vallevan.EnterpriseLibrary;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.SqlServer
{
	public class GetUsersByNamesDataAdapter : System.Data.IDataAdapter, IGetUsersByNamesDataAdapter
	{
		GetUsersByNamesDataSet GetUsersByNamesSet;
		IDbTransaction daCurrentTransaction;
		IDbTransaction m_SlotTransaction;
		string          filterCondition;
		string          filterString;
		string          filterStringCond;
		string          orderString;
		string          reverseOrderString;
		ArrayList       orderArray;
		/// <summary>
		/// Single-entry parameter array created lazily; its Value carries the string[] of names
		/// between SetFillParameters and the parameterless Fill overloads.
		/// </summary>
		DbParameter[] fillDataParameters;

		GetUsersByNamesDataSet.UserRow rowUser;
		int m_RecordCount;
		int m_TopRowCount;
		int m_UserId;
		string scmdbuf;
		string sDynWhereString;
		string sDynOrderString;
		string sDynRevOrderString;
		string sWhereSep;
		bool m__UserIdIsNull;
		bool m__UserNameIsNull;
		string[] AV8UserNam;
		string m_UserName;
		DataStore dsDefault;
		System.Resources.ResourceManager resourceManager;
		System.Resources.ResourceManager resourceManagerTables;
		ReadWriteConnection connDefault;
		ReadWriteCommand cmUserSelect1;
		IDataReader UserSelect1;
		ReadWriteCommand cmUserSelect2;
		IDataReader UserSelect2;
		#region BEGIN GENERATED CODE
		public GetUsersByNamesDataAdapter()
		{
			dsDefault = new DataStore(new SqlServer2005Handler(), "System.Data.SqlClient", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
			Init_order_User();
			orderString=GetOrderString(Order, true);
			reverseOrderString=GetOrderString(Order, false);
		}

		#region 'Transactions'
		public IDbTransaction Transaction
		{
			get
			{
				return daCurrentTransaction;
			}
			set
			{
				daCurrentTransaction=value;
			}
		}
		#endregion

		#region Order accessors

		public ArrayList Order
		{
			get
			{
				return orderArray;
			}
			set
			{
				orderArray    = value;
			}
		}

	static public string GetOrderString(ArrayList ListOrder, bool AscendingOrder)
		{
			string resultOrderString = "";
			string orderSeparator = "";

			if (ListOrder.Count > 0)
			{
				orderSeparator = " ORDER BY ";
			}

			foreach (OrderAttribute orderAttribute in ListOrder)
			{
				if (orderAttribute.OrderAttributeAscending == AscendingOrder)
				{
					resultOrderString = resultOrderString + orderSeparator + " " + orderAttribute.OrderAttributeString;
				}
				else
				{
					resultOrderString = resultOrderString + orderSeparator + " " + orderAttribute.OrderAttributeString + " DESC";
				}
				orderSeparator = ", ";
			}

			return resultOrderString;
		}
		#endregion

		#region Security Acccessors
		#region System.Data.IDataAdapter members

		/// <summary>
		/// Fixed at Passthrough; assignments are ignored.
		/// </summary>
		public System.Data.MissingMappingAction MissingMappingAction
		{
			get
			{
				return MissingMappingAction.Passthrough;
			}
			set
			{
			}
		}

		public System.Data.MissingSchemaAction MissingSchemaAction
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
		/// A new, empty collection is returned on each read, so mappings added to it are not kept.
		/// </summary>
		public System.Data.ITableMappingCollection TableMappings
		{
			get
			{
				DataTableMappingCollection retVal = new DataTableMappingCollection();
				return retVal;
			}
		}

		/// <summary>
		/// Returns the tables already in the DataSet; schemaType is not used and no schema is read
		/// from the database.
		/// </summary>
		public virtual System.Data.DataTable[] FillSchema(System.Data.DataSet dataSet, System.Data.SchemaType schemaType)
		{
			DataTable[] Tables = new DataTable[dataSet.Tables.Count];
			dataSet.Tables.CopyTo(Tables, 0);
			return Tables;
		}

		/// <summary>
		/// This adapter only reads; Update always throws InvalidOperationException.
		/// </summary>
		public virtual int Update(System.Data.DataSet dataSet)
		{
			throw new System.InvalidOperationException();
		}

		/// <summary>
		/// The parameter is created once through the SqlClient provider factory and cached, so
		/// later calls return the same array and the same parameter object.
		/// </summary>
		public virtual System.Data.IDataParameter[] GetFillParameters()
		{
			if (fillDataParameters == null)
			{
				DbProviderFactory providerFactory = DbProviderFactories.GetFactory("System.Data.SqlClient");
				DbParameter parameter1 = providerFactory.CreateParameter();
				parameter1.ParameterName = "UserName";
				parameter1.DbType = DbType.AnsiString;
				fillDataParameters = new DbParameter[] {
					parameter1};
			}

			return fillDataParameters;
		}

		/// <summary>
		/// Makes sure the parameter exists before storing the names array as its Value.
		/// </summary>
		void SetFillParameters(string[] userName)
		{
			if (fillDataParameters == null)
			{
				GetFillParameters();
			}
			fillDataParameters[0].Value = userName;
		}

		#endregion
		#endregion

    #region Fill methods

		/// <summary>
		/// A cache hit fills dataSet from the cache and returns 0 at once. Otherwise maxRows -1 is
		/// passed so the read loop has no row limit. The return value is always 0, not the number
		/// of rows added.
		/// </summary>
		public virtual int Fill(GetUsersByNamesDataSet dataSet, string[] userName)
		{
			if (EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "Fill", FillMethod.DataSet, new string[] {"UserName"}, new object[] {userName}))
			{
				return 0;
			}
			Initialize();
			connDefault=dsDefault.GetReadWriteConnection(daCurrentTransaction);
			GetUsersByNamesSet=dataSet;			SetFillParameters(userName);
			AV8UserNam = userName;
			orderString=GetOrderString(Order, true);
			reverseOrderString=GetOrderString(Order, false);
			try
			{
				executePrivate(0,-1);
				EnterpriseLibrary.Instance.GetCache().Add(dataSet, "Fill", FillMethod.DataSet, new string[] {"UserName"}, new object[] {userName}, Configuration.Cache.PrettyOften);
			}
			finally
			{
				Cleanup();
			}
			return 0;
		}

		/// <summary>
		/// The cache key also includes startRow and maxRows, so each page is stored separately.
		/// </summary>
		public virtual int FillPage(GetUsersByNamesDataSet dataSet, string[] userName, int startRow, int maxRows)
		{
			if (EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPage", FillMethod.Page, new string[] {"UserName"}, new object[] {userName}, startRow, maxRows))
			{
				return 0;
			}
			Initialize();
			connDefault=dsDefault.GetReadWriteConnection(daCurrentTransaction);
			GetUsersByNamesSet=dataSet;			SetFillParameters(userName);
			AV8UserNam = userName;
			orderString=GetOrderString(Order, true);
			reverseOrderString=GetOrderString(Order, false);
			try
			{
				executePrivate(startRow,maxRows);
				EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPage", FillMethod.Page, new string[] {"UserName"}, new object[] {userName}, startRow, maxRows, Configuration.Cache.PrettyOften);
			}
			finally
			{
				Cleanup();
			}
			return 0;
		}
		#region 'Get Record count'
		/// <summary>
		/// Stores the names as fill parameters and returns the count; the DataStore is disposed in
		/// the finally block even if the query throws.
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
		/// Counts users whose UserName is in the list, turning a NULL result into 0. executePrivate
		/// also calls this for paged reads, sharing the open connection.
		/// </summary>
		int GetInternalRecordCount(string[] userName)
		{
			connDefault=dsDefault.GetReadWriteConnection(daCurrentTransaction);
			scmdbuf="SELECT COUNT(*) FROM [User]";
			scmdbuf = scmdbuf + " WHERE ("+dsDefault.ValueList(userName,"[UserName] IN (",")")+")";
			cmUserSelect1=connDefault.GetCommand(scmdbuf, false);
			cmUserSelect1.ErrorMask|=ErrorMask.IGNORE_NO_DATA;
			UserSelect1 = cmUserSelect1.FetchData();
			m_RecordCount=UserSelect1.IsDBNull(0) ? 0 : UserSelect1.GetInt32(0);
			UserSelect1.Close();
			return m_RecordCount;
		}
		#endregion

		#region System.Data.IDataAdapter members

		/// <summary>
		/// A typed dataset is filled directly; any other DataSet gets a new typed set filled and
		/// merged into it. Both paths need the names stored earlier through SetFillParameters.
		/// </summary>
		public virtual int Fill(DataSet dataSet)
		{
			if ((GetUsersByNamesSet=dataSet as GetUsersByNamesDataSet)!=null)
			{
				return Fill(GetUsersByNamesSet);
			}
			GetUsersByNamesSet=new GetUsersByNamesDataSet();
			Fill(GetUsersByNamesSet);
			dataSet.Merge(GetUsersByNamesSet);
			return 0;
		}

		public virtual int FillPage(DataSet dataSet, int startRow, int maxRows)
		{
			if ((GetUsersByNamesSet=dataSet as GetUsersByNamesDataSet)!=null)
			{
				return FillPage(GetUsersByNamesSet, startRow, maxRows);
			}
			GetUsersByNamesSet=new GetUsersByNamesDataSet();
			FillPage(GetUsersByNamesSet,startRow,maxRows);
			dataSet.Merge(GetUsersByNamesSet);
			return 0;
		}

		public virtual int Fill(GetUsersByNamesDataSet dataSet)
		{
			if (fillDataParameters != null)
			{
				// If the stored Value is not a string[], an empty list is used instead of failing.
				Fill(dataSet, fillDataParameters[0].Value as string[] ?? new string[] {	});
			}
			else
			{
				// Thrown when no fill parameters were ever created, since there are then no names
				// to query.
				throw new ArgumentException();
			}
			return 0;
		}

		public virtual int FillPage(GetUsersByNamesDataSet dataSet, int startRow, int maxRows)
		{
			if (fillDataParameters != null)
			{
				FillPage(dataSet, fillDataParameters[0].Value as string[] ?? new string[] {	}, startRow, maxRows);
			}
			else
			{
				throw new ArgumentException();
			}
			return 0;
		}
		#endregion

		/// <summary>
		/// Builds the SELECT from the names and the order text, then reads rows into the User
		/// table. maxRows below 0 means all rows, and startRow 0 uses a simple TOP query.
		/// </summary>
		void executePrivate(int startRow, int maxRows)
		{
			sDynWhereString="";
								sDynWhereString = sDynWhereString +							" WHERE ("+dsDefault.ValueList(AV8UserNam,"TM1.[UserName] IN (",")")+")";
			sDynOrderString=orderString;
			sDynRevOrderString=reverseOrderString;
			sDynOrderString=sDynOrderString ?? "";
			sDynRevOrderString=sDynRevOrderString ?? "";
			sWhereSep="";
			// The WHERE text is always non-empty here, so " AND " is chosen to join the paging
			// condition.
			if (String.Compare(sDynWhereString.TrimEnd(' '),"".TrimEnd(' ')) != 0)
			{
				sWhereSep = " AND ";
			}
			else
			{
				sWhereSep = " WHERE ";
			}
			if (maxRows >= 0)
			{
				if(startRow==0)
					scmdbuf="SELECT TOP "+maxRows.ToString()+"  TM1.[UserId], TM1.[UserName] FROM [User] TM1"+sDynWhereString+sDynOrderString;
				else
				{
					int RecordCount=GetInternalRecordCount(AV8UserNam);
					// Rows left for this page: with 25 matches, startRow 20 and maxRows 10, 25 <
					// 30 but 25 >= 20, giving 5; with 15 matches it is 0 and the method returns
					// without querying; with 50 it is 10.
					m_TopRowCount=RecordCount >= startRow+maxRows ? maxRows : RecordCount >= startRow ? RecordCount-startRow : 0;
					if (m_TopRowCount==0)
					{
						return ;
					}

					// Takes the first maxRows ids, in the requested order, that are not among the
					// first startRow ids, then orders that page again. Consistent paging needs an
					// Order, since TOP without ORDER BY has no defined order.
					scmdbuf=
"SELECT TM1.[UserId], TM1.[UserName] FROM [User] TM1 WHERE TM1.[UserId] IN (" +
" SELECT TOP "+maxRows.ToString()+" TM1.[UserId]  FROM [User] TM1"+sDynWhereString+sWhereSep +
"TM1.[UserId] NOT IN (" +
" SELECT TOP "+startRow.ToString()+" TM1.[UserId]  FROM [User] TM1"+sDynWhereString+sDynOrderString+")"+sDynOrderString+")"+sDynOrderString;
				}
			}
			else
				scmdbuf="SELECT TM1.[UserId], TM1.[UserName] FROM [User] TM1"+sDynWhereString+sDynOrderString;
			cmUserSelect2=connDefault.GetCommand(scmdbuf, false);
			cmUserSelect2.ErrorMask|=ErrorMask.IGNORE_NO_DATA;
			UserSelect2 = cmUserSelect2.FetchData();
			int i =0;
			// i counts rows added, so maxRows -1 never stops the loop and maxRows 0 adds no rows.
			while (cmUserSelect2.HasMoreRows && (i != maxRows))
			{
				m_UserId=dsDefault.Db.GetInt32(UserSelect2, 0, out m__UserIdIsNull);
				m_UserName=dsDefault.Db.GetString(UserSelect2, 1, out m__UserNameIsNull);
				rowUser=GetUsersByNamesSet.User.NewUserRow();
				// The row gets the UserId, or DBNull when the column was NULL.
				rowUser["UserId"]=m__UserIdIsNull ?DBNull.Value : (object)m_UserId;
				AddRowUser();
				i++;
				cmUserSelect2.HasMoreRows=UserSelect2.Read();
			}
			UserSelect2.Close();
			Cleanup();
		}

    #endregion

    #region Row Add methods
		protected void Cleanup()
		{
			dsDefault.Dispose();
		}
		/// <summary>
		/// AcceptChanges marks the new row Unchanged, so the filled dataset does not report it as a
		/// pending insert.
		/// </summary>
		void AddRowUser()
		{
			GetUsersByNamesSet.User.AddUserRow(rowUser);
			rowUser.AcceptChanges();
		}
		#endregion

    #region Order helper methods

		private void Init_order_User()
		{
			Order        = new ArrayList();
		}

		#endregion

		#region Order Attributes

		public enum Attribute
		{
			UserId
		};

		/// <summary>
		/// Indexed by casting Attribute to int, so its entries must match the enum order.
		/// </summary>
		static private string[] attributeNames = 
		{
			"TM1.[UserId]"
		};

		public static string GetAttributeName(Attribute attribute)
		{
			return attributeNames[(int) attribute];
		}

		#region Order Attribute Inner class

		public class OrderAttribute
		{
			public Attribute OrderAttributeName;
			public bool OrderAttributeAscending;
			public string OrderAttributeString;

			public OrderAttribute(Attribute orderAttributeName, bool orderAttributeAscending)
			{
				OrderAttributeName   	= orderAttributeName;
				OrderAttributeAscending = orderAttributeAscending;
				OrderAttributeString	= attributeNames[(int) OrderAttributeName];
			}

			public OrderAttribute(Attribute orderAttributeName)
			{
				OrderAttributeName   	= orderAttributeName;
				OrderAttributeAscending = true;
				OrderAttributeString	= attributeNames[(int) OrderAttributeName];
			}
		}

		#endregion

		#endregion
		#region Initialize (called from constructors)
		/// <summary>
		/// Resets per-call fields before each Fill. An explicitly set Transaction is kept;
		/// otherwise, or if it came from the thread slot before, it is reloaded from the slot.
		/// </summary>
		private void Initialize()
		{
			resourceManager = Vallevan.Utils.ResourceManager.Instance;
			resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", Assembly.GetExecutingAssembly());
			scmdbuf = "";
			m_RecordCount =  0;
			sDynWhereString="";
			sDynOrderString="";
			sDynRevOrderString="";
			sWhereSep="";
			m_TopRowCount =  0;
			m__UserIdIsNull =  false;
			m_UserId =  0;
			m__UserNameIsNull =  false;
			m_UserName =  "";
			if (Transaction == null || Transaction == m_SlotTransaction)
			{
				Transaction = m_SlotTransaction = (IDbTransaction) Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
			}
		}
		#endregion
		#endregion END GENERATED CODE
	}
}
