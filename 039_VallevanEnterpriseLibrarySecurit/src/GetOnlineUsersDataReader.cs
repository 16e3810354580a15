namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL
{
	using System;
	using System.Data;
	using System.Data.Common;
	using System.Collections;
	using Vallevan.Data;
	using Vallevan.EnterpriseLibrary;
	using Vallevan.EnterpriseLibrary.Security.Database.DataSets;
	/// <summary> 
	/// DataAdapterMySQL GetOnlineUsersDataReader
	/// </summary> 
	///
	public class GetOnlineUsersDataReader: IDisposable
	{
		/// <summary>
		/// The order must match the Attribute enum, because entries are looked up by casting the
		/// enum value to an index.
		/// </summary>
		private static string[] attributeNames = new string[] {"`UserId`", "`UserName`"};
		public class OrderAttribute
		{
			public GetOnlineUsersDataReader.Attribute OrderAttributeName;
			public bool OrderAttributeAscending;
			public string OrderAttributeString;
			public OrderAttribute(GetOnlineUsersDataReader.Attribute orderAttributeName, bool orderAttributeAscending)
			{
				OrderAttributeName = orderAttributeName;
				OrderAttributeAscending = orderAttributeAscending;
				OrderAttributeString = attributeNames[(int)OrderAttributeName];
			}
			public OrderAttribute(GetOnlineUsersDataReader.Attribute orderAttributeName)
			{
				OrderAttributeName = orderAttributeName;
				OrderAttributeAscending = true;
				OrderAttributeString = attributeNames[(int)OrderAttributeName];
			}
		}
		public enum Attribute
		{
			UserId,
			UserName
		}
		// Filter Condition
		private string filterCondition;
		// Filter String
		private string filterString;
		// Filter String used when combined with where conditions
		private string filterStringCond;
		// order string
		private string orderString;
		// reverse order string
		private string reverseOrderString;

		// order ArrayList
		private ArrayList orderArray;
		private DataStore dsDefault;
		private ReadWriteConnection connDefault;
		private ReadWriteCommand cmUserSelect3 ;
		private IDataReader UserSelect3 ;
		private string scmdbuf;
		private string m_WhereString;
		

		// Closed GetOnlineUsers in SelectRow
		private bool m_Disposed;
		private bool m_Closed;
		/// <summary>
		/// Contructor for DataReader
		/// </summary>
		public GetOnlineUsersDataReader()
		{
			Init_order_User();
			orderString = GetOrderString(Order, true);
			reverseOrderString = GetOrderString(Order, false);	
		}

		/// <summary> 
		/// Initialize Reader
		/// </summary>
		private void init_reader()
		{
			Initialize();
			orderString = GetOrderString(Order, true);
			reverseOrderString = GetOrderString(Order, false);	
			// create the dataservice
			dsDefault = new DataStore(new MySQLDriverHandler(), "MySQLDriverCS", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
			m_Disposed = false;
			// This is overwritten immediately by Open, which marks the reader as open.
			m_Closed = true;
		}

		#region Public methods
		/// <summary>
		/// Transaction
		/// </summary>
		private IDbTransaction daCurrentTransaction;  
		private IDbTransaction m_SlotTransaction;  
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
		///  Open returns a DataReader <br/>
		/// </summary>
		/// <returns>
		///  <see cref="IDataReader"/></returns>
		/// <seealso cref="IDataReader"/>
		
		public IDataReader Open(DateTime userLastActivityDate)
		{
			init_reader();
			// reader is open
			m_Closed = false;
			// Connection Initialization
			
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			// Define SQL Parameters assignment
			m_WhereString = " WHERE " + filterString + "  `UserLastActivityDate` >= @UserLastActivityDate";

			// Script to SQL

			scmdbuf = 
	"SELECT `UserId`, `UserName`, `UserLastActivityDate` FROM `User`" + m_WhereString + " " + orderString + "  ";
			// Create command using DataService layer

			cmUserSelect3 = connDefault.GetCommand(scmdbuf, false);
			// Add parameters to Query

			if (cmUserSelect3.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserLastActivityDate", DbType.DateTime));
			}
			cmUserSelect3.SetParameterDateTimeObject(0, userLastActivityDate);
			// Execute SQL Query and return datatable
			// Since this is an independent reader we return Sequential
			cmUserSelect3.ErrorMask = cmUserSelect3.ErrorMask | ErrorMask.NoRecordFound;
			// Outside a transaction the configured reader behavior is used. Inside one, Default is
			// used so the connection is not tied to the reader's lifetime.
			UserSelect3 = cmUserSelect3.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
			return UserSelect3;
		}

		/// <summary>
		/// Dispose Reader - acts as Close
		/// </summary>
		public void Dispose()
		{
			// Repeat calls do nothing. Calling Dispose before Open only disposes the data store.
			if (!m_Disposed)
			{
				m_Disposed = true;
				// close cursor
				try 
				{
					if (UserSelect3 != null) UserSelect3.Close();
				}
				finally
				{
					// close connection
					try
					{
						if (connDefault != null) connDefault.Close();
					}
					finally
					{
						Cleanup();
					}
				}
			}
		}

		/// <summary> Close Reader
		///
		/// <br/><br/> Description: Close resources opened by the Reader <br/>
		/// </summary>
		public void Close()
		{
			Dispose();
		}
		
		/// <summary>
		/// Define Order of TypedDataReader
		/// </summary>
		/// <remarks>
		/// This property holds the list of <see cref="OrderAttribute"/> items to order by.<br/>
		/// Each item tells whether its order is ascending or not. <br/>
		///
		///An example is:
		/// <code>drGetOnlineUsers.Order.Add(new GetOnlineUsersDataReader.OrderAttribute(GetOnlineUsersDataReader.Attribute.UserName, false));</code>
		///</remarks>
		/// <returns>
		///  <see cref="ArrayList"/></returns>
		public ArrayList Order
		{
			set
			{
				orderArray = value;
			}
			get
			{ 
				return orderArray;
			}
		}	

/// <summary>
///  GetOrderString(ArrayList ListOrder, bool AscendingOrder): Get Order SQLString for a list of Attributes: ListOrder
/// </summary>
		public static String GetOrderString(ArrayList ListOrder, bool AscendingOrder)
		{
			string s = "";
			string conj = "";
			if (ListOrder.Count > 0)
			{
				conj = " ORDER BY ";
			}
      
			foreach (GetOnlineUsersDataReader.OrderAttribute oa in ListOrder)
			{
				if (oa.OrderAttributeAscending == AscendingOrder)
				{
					s = s + conj + " " + oa.OrderAttributeString;
				}
				else
				{
					s = s + conj + " " + oa.OrderAttributeString + " DESC";
				}
				conj = ", ";
			}
			return s;
		}
        
		#region Public Properties
		/// <summary>
		/// Filter<br/>
		/// 
		/// <br/><br/> 
		/// Description: Assign the criteria to be used in the Where clause <br/>
		/// </summary>
		public string Filter
		{
			get
			{
				return (filterCondition);
			}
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
		///  GetAttributeName(Attribute attribute): Get Attribute Name of Attribute in the SQLString context
		/// </summary>
		public static string GetAttributeName(Attribute attribute)
		{
			return attributeNames[(int) attribute];
		}

		#endregion
		#region IDisposable members
		protected void Cleanup()
		{
			if (dsDefault != null) dsDefault.Dispose();
		}

		#endregion
		#endregion
		#region AutoGenExecuteMethod
		private void Initialize()
		{
			m_Disposed = false;
			m_Closed = false;
			scmdbuf = "";
		  
			m_WhereString = "";
		 
			// A transaction set on this instance takes precedence. Otherwise the thread's named
			// slot is used, and it may be null.
			if (Transaction == null || Transaction == m_SlotTransaction)
			{
				Transaction = m_SlotTransaction = (IDbTransaction)System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
			}
		}

		#endregion        

	} // end of public class GetOnlineUsersDataReader
} // end of namespace
