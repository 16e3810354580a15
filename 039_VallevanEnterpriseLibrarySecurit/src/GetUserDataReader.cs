using System;
using System.Collections;
using System.Data;
using System.Configuration;
using Vallevan;
using Vallevan.Data;
using Vallevan.Utils;
using System.Resources;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL
{
	/// <summary>
	/// Provides a way to read a forward-only stream of data records from the Get User Data procedure.
	/// </summary>
	public class GetUserDataReader : IDisposable
	{
		/// <summary>
		/// Construct a default GetUserDataReader
		/// </summary>
		public GetUserDataReader()
		{
			Init_order_User();
			orderString = GetOrderString(Order, true);
			reverseOrderString = GetOrderString(Order, false);
		}

		private void init_reader()
		{
			Initialize();
			orderString = GetOrderString(Order, true);
			reverseOrderString = GetOrderString(Order, false);
			dsDefault = new DataStore(new MySQLDriverHandler(), "MySQLDriverCS" 
				, Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
			m_Disposed = false;
			m_Closed = true;
		}

		private IDbTransaction daCurrentTransaction;
		private IDbTransaction m_SlotTransaction;
		/// <summary>
		/// Current transaction which is participating on this instance.
		/// </summary>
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

		private string filterCondition;
		private string filterString;
		private string filterStringCond;

		private string orderString;
		private string reverseOrderString;

		private ArrayList orderArray;
		/// <summary>
		/// Order by which the data will be read.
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

		public static string GetOrderString(ArrayList ListOrder, bool AscendingOrder)
		{
			string ReturnValue = "";
			string OrderSeparator = "";
			if (ListOrder.Count > 0)
			{
				OrderSeparator = " ORDER BY ";
			}
			foreach (OrderAttribute orderAttribute in ListOrder)
			{
				if (orderAttribute.OrderAttributeAscending == AscendingOrder)
				{
					ReturnValue = ReturnValue + OrderSeparator + " " + orderAttribute.OrderAttributeString;
				}
				else
				{
					ReturnValue = ReturnValue + OrderSeparator + " " + orderAttribute.OrderAttributeString + " DESC";
				}
				OrderSeparator = ", ";
			}
			return ReturnValue;
		}

		/// <summary>
		/// <para> Executes the procedure with specified input/output parameters, retrieving a read-only IDataReader </para>
		/// </summary>
		/// <param name="userName"> Input parameter for the "User" procedure</param>
		/// <returns>Active IDataReader object</returns>
		public IDataReader Open(string userName)
		{
			init_reader();
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			m_WhereString = " WHERE " + filterString + "  `UserName` = @UserName";
			scmdbuf = "SELECT `UserId`, `UserFullName`, `UserName` FROM `User`" + m_WhereString + " " + orderString + "  ";
			cmUserSelect3 = connDefault.GetCommand(scmdbuf, false);
			if (cmUserSelect3.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserName", DbType.AnsiString));
			}
			cmUserSelect3.SetParameter(0, userName);
			cmUserSelect3.ErrorMask |= ErrorMask.SuppressNotFound;
			UserSelect3 = cmUserSelect3.ExecuteReader((daCurrentTransaction != null ? CommandBehavior.Default : Configuration.ReaderCommandBehavior));
			return UserSelect3;
		}

		/// <summary>
		/// <para>Consumes the remaining records from the IDataReader, closes all the connections and releases all resources.</para>
		/// </summary>
		public void Dispose()
		{
			if (! m_Disposed)
			{
				m_Disposed = true;
				try
				{
					if (UserSelect3 != null) UserSelect3.Close();
				}
				finally
				{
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
		/// <para>Consumes the remaining records from the IDataReader, closes all the connections and releases all resources.</para>
		/// </summary>
		public void Close()
		{
			Dispose();
		}

		public string Filter
		{
			get
			{
				return this.filterCondition;
			}
			set
			{
				this.filterCondition = value;
				this.filterString = QueryHelper.AddFilterString(this.filterCondition);
			}
		}

		/// <summary>
		/// Specifies the <see cref="Order">Orders</see> attributes that can be used
		/// </summary>
		public class OrderAttribute
		{
			public Attribute OrderAttributeName;
			public bool OrderAttributeAscending;
			public string OrderAttributeString;

			public OrderAttribute(Attribute orderAttributeName, bool orderAttributeAscending)
			{
				this.OrderAttributeName = orderAttributeName;
				this.OrderAttributeAscending = orderAttributeAscending;
				this.OrderAttributeString = attributeNames[(int)OrderAttributeName];
			}

			public OrderAttribute(Attribute orderAttributeName)
			{
				this.OrderAttributeName = orderAttributeName;
				this.OrderAttributeAscending = true;
				this.OrderAttributeString = attributeNames[(int)OrderAttributeName];
			}

		}

		/// <summary>
		/// Defines the attribute to be used on the <see cref="Order">Order</see>
		/// </summary>
		public enum Attribute
		{
			UserName ,
			UserId ,
			UserFullName ,
		}

		private static string[] attributeNames = {
		   "`UserName`",
		   "`UserId`",
		   "`UserFullName`",
		};

		private void Init_order_User()
		{
			Order = new ArrayList();
			Order.Add(new OrderAttribute(Attribute.UserName  , true ));
		}

		public static  string GetAttributeName(Attribute attribute)
		{
			return attributeNames[(int)attribute];
		}

		/// <summary>
		/// Frees all reader resources
		/// </summary>
		protected void Cleanup()
		{
			if (dsDefault != null) dsDefault.Dispose();
		}

		private void Initialize()
		{
			m_Disposed = false;
			m_Closed = false;
			scmdbuf = "";
			m_WhereString = "";
			if (Transaction == null || Transaction == m_SlotTransaction)
				Transaction = m_SlotTransaction = (IDbTransaction)System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
		}

		private DataStore dsDefault;

		private ReadWriteConnection connDefault;
		private ReadWriteCommand cmUserSelect3;
		private IDataReader UserSelect3;

		private string scmdbuf;
		private string m_WhereString;
		private bool m_Disposed;
		private bool m_Closed;
	}
}
