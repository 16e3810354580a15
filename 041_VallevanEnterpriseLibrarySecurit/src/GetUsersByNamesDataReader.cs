/*
 * Opens a forward-only reader of UserId and UserName for users whose UserName is in a given list.
 * Open resets state, picks up the ambient transaction from a thread data slot and rebuilds the
 * ORDER BY text from the Order list. It then creates a DataStore, gets a connection and runs a
 * query whose IN list is built from the names. The caller reads the returned reader and then calls
 * Close or Dispose to release the reader, connection and DataStore in that order.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Threading;
using System.Resources;
using System.Collections;
using Vallevan;
using Vallevan.Data;
using Vallevan.Utils;
using Vallevan.Caching;
using Vallevan.EnterpriseLibrary;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.SqlServer
{
	public class GetUsersByNamesDataReader: IDisposable
	{
		IDbTransaction daCurrentTransaction;
		IDbTransaction m_SlotTransaction;
		string          filterCondition;
		string          filterString;
		string          filterStringCond;
		string          orderString;
		string          reverseOrderString;
		ArrayList       orderArray;
		string    scmdbuf;
		bool m_Disposed;
		bool m_Closed;
		DataStore dsDefault;
		ReadWriteConnection connDefault;
		ReadWriteCommand cmUserSelect3;
		IDataReader UserSelect3;
		#region BEGIN GENERATED CODE
		public GetUsersByNamesDataReader()
		{			Init_order_User();
			orderString=GetOrderString(Order, true);
			reverseOrderString=GetOrderString(Order, false);
		}
		#region 'Internal methods'
		/// <summary>
		/// Open calls this each time, so a fresh DataStore is created and the order text reflects
		/// the current Order list.
		/// </summary>
		void init_reader()
		{
			Initialize();
			orderString=GetOrderString(Order, true);
			reverseOrderString=GetOrderString(Order, false);
			dsDefault = new DataStore(new SqlServer2005Handler(), "System.Data.SqlClient", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
			m_Disposed = false;
			m_Closed = true ;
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

		#endregion

    #region Commands

		/// <summary>
		/// The names go into the SQL text through ValueList, which wraps them in the given prefix
		/// and suffix; no command parameters are used. orderString is empty unless Order entries
		/// were added.
		/// </summary>
		public IDataReader Open(string[] userName)
		{
			init_reader();
			m_Closed = false;
			connDefault=dsDefault.GetReadWriteConnection(daCurrentTransaction);
			scmdbuf="SELECT TM1.[UserId], TM1.[UserName] FROM [User] TM1";
			scmdbuf = scmdbuf + " WHERE ("+dsDefault.ValueList(userName,"TM1.[UserName] IN (",")")+")";
			scmdbuf = scmdbuf + orderString;
			scmdbuf=scmdbuf ?? "";
			cmUserSelect3=connDefault.GetCommand(scmdbuf, false);
			cmUserSelect3.ErrorMask|=ErrorMask.IGNORE_NO_DATA;
			// Without a transaction the configured reader behavior is used; inside one, 0 (default
			// behavior) is passed.
			UserSelect3 = cmUserSelect3.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : 0);
			return UserSelect3;
		}

    #endregion

		#region IDisposable method implementations
		/// <summary>
		/// m_Disposed is set first, so repeated calls do nothing; the nested finally blocks close
		/// the connection and dispose the DataStore even if closing the reader throws.
		/// </summary>
		public void Dispose()
		{
			if (!m_Disposed)
			{
				try
				{
					m_Disposed =true;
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
		public void Close()
		{
			Dispose();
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

	/// <summary>
	/// Matching entries are ascending and others get " DESC"; for [UserId descending] and true the
	/// result is " ORDER BY  TM1.[UserId] DESC", and an empty list gives "". ListOrder must not be
	/// null.
	/// </summary>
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
		/// Indexed by casting Attribute to int, so it must list names in enum order.
		/// </summary>
		static private string[] attributeNames = 
		{
			"TM1.[UserId]"
		};

		static public string GetAttributeName(Attribute attribute)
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

		#region Constructor & Destructor
		/// <summary>
		/// The DataStore exists only after Open, hence the null check.
		/// </summary>
		protected void Cleanup()
		{
			if (dsDefault != null) dsDefault.Dispose();
		}
		#endregion
		#region Initialize (called from constructors)
		private void Initialize()
		{
			m_Disposed = false;
			m_Closed = false;
			scmdbuf = "";
			// An explicitly set transaction is kept; otherwise, or if the current one came from
			// the slot earlier, it is reloaded from the thread slot.
			if (Transaction == null || Transaction == m_SlotTransaction)
			{
				Transaction = m_SlotTransaction = (IDbTransaction) Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
			}
		}
		#endregion
		#endregion END GENERATED CODE
}
}
