/*
 * Opens a forward-only reader over User rows whose UserName equals a given value, with an optional
 * extra filter and an ORDER BY built from the Order list. The constructor sets the default order
 * (UserName ascending). Each call to Open goes through init_reader, which resets state, rebuilds
 * the order strings from the current Order list, takes the thread-slot transaction when
 * appropriate and creates a fresh DataStore. Open then runs the query. Dispose or Close releases
 * the reader, then the connection, then the data store, in that order.
 */
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2
{
	using System;
	using Vallevan.Data;
	using Vallevan.Utils;
	using System.Data;
	using System.Data.Common;
	using System.Collections;
	using Vallevan.EnterpriseLibrary.Security.Database.DataSets;
	using Vallevan.Caching;
	using System.Configuration;
	using Vallevan.Configuration;
							
	/// <summary>
	/// DataReader implementation.
	/// GetUser Data Reader
	/// </summary>
	public class GetUserDataReader : System.IDisposable
	{
		public GetUserDataReader()
		{
			this.Init_order_User();
			orderString = GetOrderString(Order, true);
			reverseOrderString = GetOrderString(Order, false);
		}

		private void init_reader()
		{
			this.Initialize();
			orderString = GetOrderString(Order, true);
			reverseOrderString = GetOrderString(Order, false);
			// A new DataStore is created on every Open because Dispose, through Cleanup, disposes
			// the previous one.
			dsDefault = new DataStore(new Db2Handler(), "IBM.Data.DB2", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);	
			m_Disposed = false;
			m_Closed = true;
		}

		// the transaction to include this statement in
		private System.Data.IDbTransaction daCurrentTransaction = null;
		private System.Data.IDbTransaction m_SlotTransaction;
		// Get / Set transaction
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

		public System.Data.IDataReader Open(string userName)
		{
			init_reader();
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			// If Filter was never set, filterString is null and concatenates as empty, giving "
			// WHERE   TM1.UserName = ?". A set filter is spliced in directly before the UserName
			// predicate.
			m_WhereString = " WHERE " + filterString + "  TM1.UserName = ?";
			scmdbuf = "SELECT TM1.UserId, TM1.UserFullName, TM1.UserName FROM User TM1" + m_WhereString + " " + orderString + "   FOR FETCH ONLY";
			//----------------------------------------------------------------------------------------
			// Using cursor UserSelect3
			//----------------------------------------------------------------------------------------
			cmUserSelect3 = connDefault.GetNewCommand(scmdbuf, false);
			// The parameter is added only when the command has none, so a command that already
			// carries it does not get a second one.
			if (cmUserSelect3.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserName", System.Data.DbType.AnsiString, 255));
			}
			cmUserSelect3.SetParameter(0, userName);
			cmUserSelect3.ErrorMask = cmUserSelect3.ErrorMask | Vallevan.Data.ErrorMask.CacheIfNull;
			// Outside a transaction the configured reader behavior is used. Inside one,
			// CommandBehavior.Default is used.
			UserSelect3 = cmUserSelect3.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
			// The returned reader stays owned by this object, and Dispose closes it along with the
			// connection and data store.
			return UserSelect3;
		}

		public void Dispose()
		{
			// Repeated Dispose calls do nothing until init_reader clears m_Disposed on the next
			// Open.
			if (!m_Disposed)
			{
				m_Disposed = true;
				// The nested finally blocks make sure the connection is closed and Cleanup runs
				// even if closing the reader throws.
				try
				{
					if (UserSelect3 != null)
					{
						UserSelect3.Close();
					}
				}
				finally
				{
					try
					{
						if (this.connDefault != null)
						{
							this.connDefault.Close();
						}
					}
					finally
					{
						Cleanup();
					}
				}
			}
		}

		private bool m_Disposed;
		private bool m_Closed;

		public void Close()
		{
			Dispose();
		}

		/// <summary>
		/// Class orders.
		/// </summary>
		public System.Collections.ArrayList Order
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
		/// Construct a string clause with the sorting atributes list
		/// </summary>
		public static string GetOrderString(System.Collections.ArrayList ListOrder, bool AscendingOrder)
		{
			string orderCondition = "";
			string init = "";
			if (ListOrder.Count > 0)
			{
				init = " ORDER BY ";
			}
			foreach (OrderAttribute att in ListOrder)
			{
				// A ListOrder of [UserName ascending, UserId descending] gives " ORDER BY
				// TM1.UserName,  TM1.UserId DESC" when AscendingOrder is true. When it is false,
				// the DESC moves to UserName, which reverses the order. An empty list yields "".
				if (att.OrderAttributeAscending == AscendingOrder)
				{
					orderCondition = orderCondition + init + " " + att.OrderAttributeString;
				}
				else
				{
					orderCondition = orderCondition + init + " " + att.OrderAttributeString + " DESC";
				}
				init = ", ";
			}
			return orderCondition;
		}
		public enum Attribute
		{
			UserName,
			UserId,
			UserFullName,
		}
		public class OrderAttribute
		{
			public Attribute OrderAttributeName;
			public bool OrderAttributeAscending;
			public string OrderAttributeString;

			public OrderAttribute(Attribute orderAttributeName, bool orderAttributeAscending)
			{
				this.OrderAttributeName = orderAttributeName;
				this.OrderAttributeAscending = orderAttributeAscending;
				// The enum's numeric value indexes attributeNames, so the enum members and the
				// array entries must stay in the same order (UserName is 0 and maps to
				// "TM1.UserName").
				this.OrderAttributeString = (string) attributeNames[(int) OrderAttributeName];
			}
			public OrderAttribute(Attribute orderAttributeName)
			{
				this.OrderAttributeName = orderAttributeName;
				this.OrderAttributeAscending = true;
				this.OrderAttributeString = (string) attributeNames[(int) OrderAttributeName];
			}
		}
		private static string[] attributeNames = {
			"TM1.UserName",
			"TM1.UserId",
			"TM1.UserFullName"
		};

		string filterCondition;
		/// <summary>
		/// Condition to filt result. (Without WHERE clause)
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
				// Only the condition returned by QueryHelper.AddFilterString is used in SQL. It
				// must be set before Open, because Open reads filterString at that point.
				filterString = Vallevan.Data.QueryHelper.AddFilterString(filterCondition);
			}
		}

		/// <summary>
		/// Initializes Class orders.
		/// </summary>
		private void Init_order_User()
		{
			Order = new System.Collections.ArrayList();
			Order.Add(new OrderAttribute(Attribute.UserName, true));
		}
		public static string GetAttributeName(Attribute attribute)
		{
			return attributeNames[(int) attribute];
		}
		private string filterString;
		private string filterStringCond;
		private string orderString;
		private string reverseOrderString;
		private System.Collections.ArrayList orderArray;


		protected void Cleanup()
		{
			if (dsDefault != null)
			{
				dsDefault.Dispose();
			}
		}

		/// <summary>
		/// Initializes variables.
		/// </summary>
		private void Initialize()
		{

			// Init variables.
			m_Disposed = false;
			m_Closed = false;
			scmdbuf = "";
			m_WhereString = "";
			// An explicitly assigned transaction is kept. When none is set, or the current one was
			// itself taken from the thread slot, it is replaced with whatever the named slot holds
			// now.
			if (this.Transaction == null || this.Transaction == m_SlotTransaction)
			{
				this.Transaction = m_SlotTransaction = (System.Data.IDbTransaction) System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
			}
		}
		#region Custom Variable Declaration
		private DataStore dsDefault;
		private ReadWriteConnection connDefault;
		private string scmdbuf;
		private string m_WhereString;
		private ReadWriteCommand cmUserSelect3;
		private System.Data.IDataReader UserSelect3;
		#endregion
	}
} // end of namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2
