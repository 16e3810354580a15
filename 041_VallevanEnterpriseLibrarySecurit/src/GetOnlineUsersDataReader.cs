/*
 * Runs the same [User] query as the data adapter, with the activity date, optional Filter and
 * Order, and returns a live IDataReader to the caller instead of filling a data set. Each Open
 * call creates a new data store, connection and command. When done, the caller calls Close or
 * Dispose, which closes the reader, then the connection, then disposes the store. Each step runs
 * in a finally, so later steps still run if an earlier one throws. Filter and Order must be set
 * before Open because they are built into the SQL text.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Resources;
using System.Threading;
using Vallevan.Data;
using Vallevan.EnterpriseLibrary.Security;
using Vallevan.EnterpriseLibrary.Security.Database;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.SqlServer
{
	public class GetOnlineUsersDataReader : IDisposable
	{
        private IDbTransaction daCurrentTransaction;
        private IDbTransaction m_SlotTransaction;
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
		private DataStore dsDefault;
		private ReadWriteConnection connDefault;
		private ReadWriteCommand cmUserSelect3;
		private IDataReader UserSelect3;
		private static string[] attributeNames = new string [] {"TM1.[UserId]","TM1.[UserName]"} ;

		public GetOnlineUsersDataReader ()
		{
			Init_order_User();
			orderString = GetOrderString(Order, true);
			reverseOrderString = GetOrderString(Order, false);
		}

		/// <summary>
		/// Creates a new data store on every Open and resets m_Disposed, so a reader that was
		/// disposed can be opened and disposed again.
		/// </summary>
		private void init_reader()
		{
			this.Initialize();
			orderString = GetOrderString(Order, true);
			reverseOrderString = GetOrderString(Order, false);
			dsDefault = new DataStore(new SqlServer2005Handler(), "System.Data.SqlClient", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
			this.m_Disposed = false;
			this.m_Closed = true;
		}
		public IDbTransaction Transaction
		{
			get { return daCurrentTransaction; }
			set { daCurrentTransaction = value; }
		}

		public enum Attribute
		{
			UserId,
			UserName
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
				OrderAttributeString = GetOnlineUsersDataReader.attributeNames[(int)OrderAttributeName];
			}
			public OrderAttribute(Attribute orderAttributeName)
			{
				OrderAttributeName = orderAttributeName;
				OrderAttributeAscending = true;
				OrderAttributeString = GetOnlineUsersDataReader.attributeNames[(int)OrderAttributeName];
			}
		}

		public IDataReader Open(DateTime userLastActivityDate)
		{
			this.init_reader();
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			// With no filter, the null filterString concatenates as empty and only the date test
			// remains.
			m_WhereString = " WHERE " + filterString + "  TM1.[UserLastActivityDate] >= @UserLastActivityDate";
			scmdbuf = "SELECT TM1.[UserId], TM1.[UserName], TM1.[UserLastActivityDate] FROM [User] TM1" + m_WhereString + " " + orderString + "  ";
			cmUserSelect3 = connDefault.GetCommand(scmdbuf, false);
				// The date parameter is added only when the command has none, so it is always at
				// index 0.
				if (cmUserSelect3.IDbCommand.Parameters.Count == 0)
				{
				cmUserSelect3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserLastActivityDate",DbType.DateTime));
				}
			// Unlike the adapter, the date is bound as given, milliseconds included.
			cmUserSelect3.SetParameterDateTimeObject(0,userLastActivityDate);
			cmUserSelect3.ErrorMask=cmUserSelect3.ErrorMask | ErrorMask.RecordNotFoundOnConnectionObject;
			// Without a transaction the command behavior comes from configuration; inside a
			// transaction CommandBehavior.Default is used.
			UserSelect3 = cmUserSelect3.ExecuteReader(daCurrentTransaction==null?Configuration.ReaderCommandBehavior:CommandBehavior.Default);
			return UserSelect3;
		}
		/// <summary>
		/// m_Disposed is set first, so repeated calls do nothing until the next Open.
		/// </summary>
		public void Dispose()
		{
			if(!m_Disposed)
			{
				m_Disposed=true;
				try
				{
					if (UserSelect3 != null)
						UserSelect3.Close();
				}
				finally
				{
					try
					{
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
			Dispose();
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

		/// <summary>
		/// Same builder as the adapter's. Example: [UserId descending] gives " ORDER BY
		/// TM1.[UserId] DESC" for true and " ORDER BY  TM1.[UserId]" for false.
		/// </summary>
		public static string GetOrderString(ArrayList ListOrder, bool AscendingOrder)
		{
			string sOrderString = "";
			string sOrderSep = "";
			if (ListOrder.Count > 0)
				sOrderSep = " ORDER BY ";
			foreach (GetOnlineUsersDataReader.OrderAttribute oAttribute in ListOrder)
			{
				if (oAttribute.OrderAttributeAscending == AscendingOrder)
					sOrderString = sOrderString + sOrderSep + " " + oAttribute.OrderAttributeString;
				else
					sOrderString = sOrderString + sOrderSep + " " + oAttribute.OrderAttributeString + " DESC";
				sOrderSep = ", ";
			}
			return sOrderString;
		}

		public string Filter
		{
		    get { return filterCondition; }
		    set { filterCondition = value;
	              filterString = QueryHelper.AddFilterString(filterCondition); }
		}

		private void Init_order_User()
		{
			Order = new ArrayList();
		}

		public static string GetAttributeName(Attribute attribute)
		{
			return attributeNames[(int) attribute];
		}
		/// <summary>
		/// dsDefault exists only after Open, so calling Dispose before Open finds it null.
		/// </summary>
		protected void Cleanup()
		{
			if (dsDefault != null)
				dsDefault.Dispose();
		}
		/// <summary>
		/// An explicitly set transaction is kept. When none is set, or the current one came from
		/// the slot, it is read again from the thread's named data slot.
		/// </summary>
		private void Initialize()
		{
			m_Disposed=false;
			m_Closed = false;
			scmdbuf = "";
			m_WhereString = "";
                        if (Transaction == null || Transaction == m_SlotTransaction)
                        {
				Transaction = m_SlotTransaction = (IDbTransaction)Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
                        }
		}
	}
}
