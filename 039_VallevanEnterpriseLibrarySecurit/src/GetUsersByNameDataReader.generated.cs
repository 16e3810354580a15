using System; 
using System.Data; 
using System.Resources;
using System.Collections;
using System.Threading; 
using System.Data.Common;
using Vallevan.Data; 
using Vallevan.Utils;	
using Vallevan.EnterpriseLibrary; 
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;


namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL
{
//Declaration of class GetUsersByNameDataReader
	/// <summary>
	///	Retrieves database information.
	/// </summary>
	/// <remarks>
	/// <para>
	///
	///  This is generated from the following definition : 
	/// "
	/// Get Users By Name Custom Select. Bind String with % for wildcard search., 
	/// DataReader
	/// "
	/// </para>
	/// </remarks>
	///
	public class GetUsersByNameDataReader : IDisposable
	{
		private System.Data.IDbTransaction daCurrentTransaction;
		private System.Data.IDbTransaction m_SlotTransaction;
		private string filterCondition;
		private string filterString;
		private string filterStringCond;
		private string orderString;
		private string reverseOrderString;
		//An ArrayList to hold order attributes
		private System.Collections.ArrayList orderArray;
		/// <summary>
		/// The constructor for the GetUsersByNameDataReader class
		/// </summary>
		public GetUsersByNameDataReader()
		{
			Init_order_User();
			orderString = GetOrderString ( Order, true);
			reverseOrderString = GetOrderString ( Order, false);
		}

		//Initialisation
		private void init_reader() 
		{
			Initialize();
			orderString = GetOrderString ( Order, true);
			reverseOrderString = GetOrderString ( Order, false);
            dsDefault = new DataStore(new MySQLDriverHandler(), "MySQLDriverCS", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
			m_Disposed = false;
			m_Closed = true;
		}

		//An IDbTransaction to be used by the GetUsersByNameDataReader
			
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

		//Open
		public System.Data.IDataReader Open(string userName) 
		{
			init_reader();
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			m_WhereString = " WHERE " + filterString + "  `UserName` like @UserName";
			scmdbuf = "SELECT `UserId`, `UserName`, `UserFullName`, `UserCanLogin`, `UserComment`, `UserCreationDate`, `UserEmail`, `UserIsApproved`, `UserLastActivityDate`, `UserLastLockoutDate`, `UserLastLoginDate`, `UserPasswordQuestion`, `UserLastPasswordChangedDate`, `UserPassword`, `UserPasswordAnswer` FROM `User`" + m_WhereString + " " + orderString + "  ";
			cmUserSelect3 = connDefault.GetCommand(scmdbuf, false);
			if (cmUserSelect3.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserName", System.Data.DbType.AnsiString));
			}
			lV8UserNam = StringUtil.PadRight(StringUtil.RTrim(userName), 255, "%");
			cmUserSelect3.SetParameter(0, lV8UserNam);
			cmUserSelect3.ErrorMask = cmUserSelect3.ErrorMask | ErrorMask.IngoreSQLError;
			UserSelect3 = cmUserSelect3.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
			return UserSelect3;
		}

		// the Dispose method
		public void Dispose()
		{
			if ( !m_Disposed ) 
			{
				m_Disposed = true;
				try{
					if (UserSelect3 != null) UserSelect3.Close();
				} finally {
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

		/// <summary>
		/// Closes the reader.
		/// </summary>
		public void Close() 
		{
			this.Dispose();
		}

		/// <summary>
		/// Gets or sets the Order value.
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
		/// Gets the Order string.
		/// </summary>
		/// <param name="ListOrder">Takes an ArrayList with the Order specification.</param>
		public static string GetOrderString(System.Collections.ArrayList ListOrder, bool AscendingOrder)
		{ 
			string strOrder = "";
			string delimiter = "";

			if ( ListOrder.Count > 0 )
			{
				delimiter = " ORDER BY ";
			}
			foreach(GetUsersByNameDataReader.OrderAttribute orderAttribute in ListOrder )
			{		
				if (orderAttribute.OrderAttributeAscending == AscendingOrder) 
				{
					strOrder = strOrder + delimiter + " " + orderAttribute.OrderAttributeString;
				}
				else 
				{
					strOrder = strOrder + delimiter + " " + orderAttribute.OrderAttributeString + " DESC";
				}
				delimiter = ", ";
			}
			return strOrder;
		}

		public string Filter{
			get{ 
				return filterCondition;
			}
			set{ 
				filterCondition = value;
			    filterString = QueryHelper.AddFilterString ( filterCondition );
			}
		}

		//Init order array with <valid> values
		private void Init_order_User()
		{
			Order = new ArrayList (); }

		/// <summary>
		/// Gets the attribute name
		/// </summary>
		/// <returns>A string with the attribute name</returns>	
		public static string GetAttributeName(GetUsersByNameDataReader.Attribute attribute) 
		{
			return attributeNames[(int)attribute];
		}
		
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
		/// Defines a class which specifies order.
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
			/// Constructor of the OrderAttribute.
			/// </summary>
			public OrderAttribute(GetUsersByNameDataReader.Attribute orderAttributeName, bool orderAttributeAscending){
   				 OrderAttributeName = orderAttributeName;
				OrderAttributeAscending = orderAttributeAscending;
                  				 OrderAttributeString = GetUsersByNameDataReader.attributeNames[(int)OrderAttributeName];
			}
			/// <summary>
			/// Constructor of the OrderAttribute.
			/// </summary>
			 public OrderAttribute(GetUsersByNameDataReader.Attribute orderAttributeName){
   				 OrderAttributeName = orderAttributeName;
				OrderAttributeAscending = true;
                  				 OrderAttributeString = GetUsersByNameDataReader.attributeNames[(int)OrderAttributeName];
			}
		}

		/// <summary>
		/// Defines an enum of available attributes.
		/// </summary>
		public enum Attribute : int 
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
			UserLastPasswordChangedDate = 14,

		}

		/// <summary>
		/// Disposes the data store object.
		/// </summary>
		protected void Cleanup()
		{
			if (dsDefault != null) dsDefault.Dispose();
		}

//Initialize	
		void Initialize() 
		{
			m_Disposed = false;
			m_Closed = false;
			//Variable initialization
			scmdbuf = "";
			m_WhereString = "";
			lV8UserNam = "";
			if(Transaction == null || Transaction == m_SlotTransaction)
			{
                Transaction = m_SlotTransaction = (System.Data.IDbTransaction)Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
			}
		}//Initialize

		string lV8UserNam;
		private string scmdbuf; 
		private string m_WhereString;
		private Boolean m_Disposed;
		private Boolean m_Closed;
		//Declaration 'DataSource' var 
		private DataStore dsDefault;
		

		//Declaration 'DataSet' command object for select
		private ReadWriteConnection connDefault;
		private ReadWriteCommand cmUserSelect3; 
		private IDataReader UserSelect3;
	}//end of class
}
