namespace  Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL
{
	using System;
	using System.Collections;
	using System.Data;
	using System.Threading;
	using Vallevan.EnterpriseLibrary.Security.Database.DataSets;
	using Vallevan;
	using Vallevan.Data;
	using Vallevan.Utils;
	
	/// <summary>
	/// DataReader component of GetUserList Procedure.
	/// </summary>		
	public class GetUserListDataReader : IDisposable
	{
		#region Private members of GetUserList Procedure.
		
	/// <summary>
	/// OrderAttribute structure to have access to the columns of GetUserList Procedure DataTable
	/// </summary>
	public enum Attribute {
		/// <summary>
		/// Attribute UserId
		/// </summary>
		UserId,
		/// <summary>
		/// Attribute UserFullName
		/// </summary>
		UserFullName,
		/// <summary>
		/// Attribute UserPassword
		/// </summary>
		UserPassword,
		/// <summary>
		/// Attribute UserName
		/// </summary>
		UserName
	};

	/// <summary>
	/// Sorting structure to give the GetUserList Procedure parameters order attribute and direction.
	/// </summary>
	public class OrderAttribute
	{	
		/// <summary>
		/// Order attribute type
		/// </summary>
		public GetUserListDataReader.Attribute OrderAttributeName;
		
		/// <summary>
		/// Enables the ordering to be ascending or not
		/// </summary>
		public bool OrderAttributeAscending;

		/// <summary>
		/// Returns the column name of the order attribute.
		/// </summary>
		public string OrderAttributeString;
		
		/// <summary>
		/// Orders a column in a particular sort direction.
		/// </summary>
		/// <param name="orderAttributeName">Column to order with</param>
		/// <param name="orderAttributeAscending">Sorts true in ascending order; false descending order</param>
		public OrderAttribute(GetUserListDataReader.Attribute orderAttributeName, bool orderAttributeAscending)
		{
			OrderAttributeName = orderAttributeName;
			OrderAttributeAscending = orderAttributeAscending;
			// OrderAttributeString is looked up by the enum's ordinal, so the Attribute members
			// must stay in the same order as attributeNames.
			OrderAttributeString = attributeNames[(int)OrderAttributeName];
		}

		/// <summary>
		/// Orders a column in ascending order.
		/// </summary>
		/// <param name="orderAttributeName">Column to order with</param>
		public OrderAttribute(GetUserListDataReader.Attribute orderAttributeName)
		{
			OrderAttributeName = orderAttributeName;
			OrderAttributeAscending = true;
			OrderAttributeString = attributeNames[(int)OrderAttributeName];
		}
	}	

	private System.Data.IDbTransaction daCurrentTransaction;
	private System.Data.IDbTransaction m_SlotTransaction;
	private string filterCondition;
	private string filterString;
	private string filterStringCond;
	private string orderString;
	private string reverseOrderString;
	private ArrayList orderArray;
	private string scmdbuf;
	private string m_WhereString;
	private bool m_Disposed;
	private bool m_Closed;
	private string lV8UserNam;
	private DataStore dsDefault;
	private ReadWriteConnection connDefault;
	private ReadWriteCommand cmUserSelect3;
	private IDataReader UserSelect3;

		#endregion

		#region Constructor

		/// <summary>
		/// DataReader constructor of GetUserList Procedure.
		/// </summary>		
		public GetUserListDataReader()
		{
			// Changes: Setup the default ordering 
			Init_order_User();

			//Initialize ordering accordingly to the declared order
			orderString = GetOrderString(Order, true);
			// The order list is empty here; init_reader rebuilds both strings on every Open.
			reverseOrderString = GetOrderString(Order, false);
		}

		/// <summary>
		/// Changes: initializes the datareader.
		/// </summary>
		private void init_reader()
		{
			this.Initialize();

			//Initialize ordering accordingly to the declared order
			orderString = GetOrderString(Order, true);
			reverseOrderString = GetOrderString(Order, false);

			// Changes: Instantiate the datastore 
			dsDefault = new DataStore(new MySQLDriverHandler(),
					"MySQLDriverCS", Configuration.ConnectionString, Vallevan.Data.VallevanTransaction.TransactionSlotName);
			m_Disposed = false;
			// Open sets m_Closed back to false right after this call returns.
			m_Closed = true;
		}

		#endregion

		#region Public interface of GetUserList Procedure.
		
		public System.Data.IDbTransaction Transaction {
			get{return daCurrentTransaction;}	
			set{daCurrentTransaction = value;}
		}

		/// <summary>
		/// Changes: Creates the datareader and executes the select procedure.
		/// </summary>
		public IDataReader Open(
		                    string userName,
		                    string userFullName)
		{
			init_reader();
			m_Closed = false;
		
			// Changes: initialize connections
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);;
	
			// filterString is placed before the fixed conditions. If no Filter was set it is null,
			// which concatenates as an empty string.
			m_WhereString = " WHERE " + filterString + "  (`UserName` like CONCAT('%',@UserName)) AND (`UserFullName` like CONCAT('%',@UserFullName))";

			scmdbuf = "SELECT `UserId`, `UserFullName`, `UserName`, `UserPassword` FROM `User`" + m_WhereString + " " + orderString + "  ";
			cmUserSelect3 = connDefault.GetCommand(scmdbuf, false);

			if (cmUserSelect3.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserName", DbType.AnsiString));
				cmUserSelect3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserFullName", DbType.AnsiString));
			}
			// The name is padded to 255 characters with '%'. With the leading '%' in the SQL, this
			// matches user names containing the trimmed text.
			lV8UserNam = StringUtil.PadRight(StringUtil.RTrim(userName),255,"%");
			cmUserSelect3.SetParameter(0,lV8UserNam);
			cmUserSelect3.SetParameter(1,StringUtil.PadRight(StringUtil.RTrim(userFullName),255,"%"));
			cmUserSelect3.ErrorMask |= ErrorMask.databaseError;
			// The configured reader behavior is used only when no transaction is active. Inside a
			// transaction CommandBehavior.Default is used.
			UserSelect3 = cmUserSelect3.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
			// The reader stays open on this object's connection. Callers should Close or Dispose
			// this object, not just the reader, so the connection and DataStore are released.
			return UserSelect3;
		}
		
		public void Dispose()
		{
			// Repeated calls do nothing after the first.
			if (!m_Disposed)
			{
				m_Disposed = true;
				// The nested finally blocks make sure the connection is closed and Cleanup runs
				// even if closing the reader throws.
				try
				{
					if (UserSelect3 != null)
						UserSelect3.Close();
				}
				finally
				{
					try
					{
						// Changes: it was not closing the connection
						if (connDefault != null)
							connDefault.Close();
					}
					finally
					{
						Cleanup();
					}
				}
			}
		}

		public void Close()
		{
			// Close is the same as Dispose; after it the instance is marked disposed.
			Dispose();
		}
		
		public ArrayList Order
		{
			get { return orderArray; }
			set	{ orderArray = value; }
		}
		
		/// <summary>
		/// Order the resulting columns in the GetUserList Procedure Datatable.
		/// </summary>
		/// <param name="ListOrder">The attributes to order</param>
		/// <param name="AscendingOrder">Order direction</param>
		/// <returns>The ordering string</returns>
		public static string GetOrderString(ArrayList ListOrder, bool AscendingOrder)
		{
			string Result = "";
			string Separator = "";
			// An empty list returns "", so no ORDER BY clause is added. Only the first column gets
			// " ORDER BY "; the rest are joined with commas.
			if (ListOrder.Count > 0)
				Separator = " ORDER BY ";
			foreach (GetUserListDataReader.OrderAttribute Attribute in ListOrder)
			{
				// DESC is added when an attribute's direction differs from AscendingOrder, so
				// passing false reverses every column.
				if (Attribute.OrderAttributeAscending == AscendingOrder)	
					Result += Separator + " " + Attribute.OrderAttributeString;
				else
					Result += Separator + " " + Attribute.OrderAttributeString + " DESC";
				Separator = ", ";
			}
			return Result;
		}	
		#endregion

		#region Public properties
		
		/// <summary>
		/// Filter Conditions.
		/// </summary>
		public string Filter
		{
			get
			{
				return filterCondition;
			}
			set
			{
				filterCondition = value;
				filterString = QueryHelper.AddFilterString(filterCondition);
			}
		}
		
		#endregion

		#region Initialization of Order array.
		
		private void Init_order_User(){ orderArray = new System.Collections.ArrayList(); }
		#endregion

		#region Initialization of Attribute names.
		private static readonly string[] attributeNames = 
			new string[] {"`UserId`","`UserFullName`","`UserPassword`","`UserName`"};
		#endregion

		/// <summary>
		/// Returns the column name of a particular attribute.
		/// </summary>
		/// <param name="attribute">The attribute of interest</param>
		/// <returns>The column name of the attribute</returns>
		public static string GetAttributeName(GetUserListDataReader.Attribute attribute)
		{
			// The array index is the enum's ordinal, so the two must stay in step.
			return attributeNames[(int)attribute];
		}
		
		#region Cleanup() and initialize() methods
		/// <summary>
		/// Cleanup...
		/// </summary>
		protected void Cleanup() 
		{
			if (dsDefault != null)
				dsDefault.Dispose();
		}
		
		/// <summary>
		/// Initialize of GetUserList Procedure.
		/// </summary>
		private void Initialize()
		{
			m_Disposed = false;
			m_Closed = false;
			scmdbuf = "" ;
			m_WhereString = "" ;
			lV8UserNam = "" ;
			// The thread-slot transaction is used only when none was set explicitly.
			if (Transaction == null || Transaction == m_SlotTransaction) {
				Transaction = m_SlotTransaction = (System.Data.IDbTransaction) Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
			}
		}
		#endregion
	} 
} 
