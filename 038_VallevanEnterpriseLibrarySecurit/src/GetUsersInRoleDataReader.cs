/*
 * Opens a forward-only reader over the role-membership query, returning UserName, RoleId, UserId
 * and RoleName for one role name with an optional user-name prefix. Open resets state, builds a
 * new DataStore, gets a connection, assembles the SQL with the current Order text and returns the
 * live reader to the caller. The caller must call Close or Dispose afterwards. That call closes
 * the reader, then the connection, then disposes the DataStore, each in a nested finally.
 */
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries
{
	using System;
	using System.Data;
	using System.Data.OleDb;
	
	using Vallevan;
	using Vallevan.Data;
	/// <summary>
	/// Procedure GetUsersInRole
	/// </summary>
	public class GetUsersInRoleDataReader : System.IDisposable
	{
		// Generated source code
		public GetUsersInRoleDataReader()
		{
			// Order starts empty, so queries are unordered until OrderAttribute items are added.
			Init_order_Roleuser();
			orderString = GetOrderString(Order, true);
			reverseOrderString = GetOrderString(Order, false);
		}
		private void init_reader()
		{
			Initialize();
			// Preparing Data Reader
			orderString = GetOrderString(Order, true);
			reverseOrderString = GetOrderString(Order, false);
			// A new DataStore is created on every Open, and Dispose releases it through Cleanup.
			dsDefault = new DataStore(new ISeriesOleDbHandler(), "System.Data.OleDb", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
			m_Disposed = false;
			// Marks the reader closed until Open sets m_Closed to false after this returns.
			m_Closed = true;
		}
		private IDbTransaction daCurrentTransaction;
		private IDbTransaction m_SlotTransaction;
		public System.Data.IDbTransaction Transaction
		{
			get{ return daCurrentTransaction;}
			set{ daCurrentTransaction = value;}
		}
		/// <summary>
		/// Method to Open the Data Reader
		/// </summary>
		public System.Data.IDataReader Open(string roleName, string userName)
		{
			// Init_parameters
			init_reader();
			// Open
			m_Closed = false;
			// The connection is taken after init_reader, because Initialize may have replaced
			// Transaction from the thread slot.
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			// Preparing Open Select 
			scmdbuf = "SELECT T3.UserName, T1.RoleId, T1.UserId, T2.RoleName FROM ((RoleUser T1 INNER JOIN Role T2 ON T2.RoleId = T1.RoleId) INNER JOIN User T3 ON T3.UserId = T1.UserId)";
			// Single quotes in the role name are doubled before splicing. An empty userName skips
			// the user filter, and a non-empty one is turned into a '%'-padded LIKE prefix.
			scmdbuf = scmdbuf + " WHERE (T2.RoleName = '" + Vallevan.Utils.StringUtil.StringReplace(roleName, "'", "''")  + "')";
			sWhereString = ""; 
			if (userName.Length != 0)
			{
				sWhereString = sWhereString + " and (T3.UserName like '" + (Vallevan.Utils.StringUtil.PadRight(Vallevan.Utils.StringUtil.RTrim(Vallevan.Utils.StringUtil.StringReplace(userName, "'", "''") ), 255, "%")) + "')";
			}
			scmdbuf = scmdbuf + sWhereString;
			if (orderString.TrimEnd(' ') != "".TrimEnd(' '))
			{
				scmdbuf += orderString;
			}
			scmdbuf += " FOR FETCH ONLY";
			cmRoleUserSelect3 = connDefault.GetNewCommand(scmdbuf, false);
			cmRoleUserSelect3.ErrorMask = cmRoleUserSelect3.ErrorMask | ErrorMask.Warning;
			// The configured CommandBehavior is used only when no transaction is set. Inside a
			// transaction, CommandBehavior.Default is used.
			RoleUserSelect3 = cmRoleUserSelect3.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
			// The returned reader stays tied to connDefault, which remains open until Close or
			// Dispose is called.
			return RoleUserSelect3;		
		}
		
		#region IDisposable Members

		public void Dispose()	
		{
			// The m_Disposed flag makes repeated Close or Dispose calls do nothing until the next
			// Open resets it.
			if (!m_Disposed)
			{
				m_Disposed = true;
				try
				{
					if (RoleUserSelect3 != null) RoleUserSelect3.Close();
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
		#endregion

		public void Close()
		{
			Dispose ();
		}
		public System.Collections.ArrayList Order
		{
			get		{ return orderArray;}
			set		{ orderArray = value;}
		}

		/// <summary>
		/// CreateOrderString is used to CreateOrderString to add as a ORDER BY clause based an an arraylist of order by attributes
		/// </summary>
		/// <param name="ListOrder">
		/// The ArrayList of ORDER BY atttibutes to combine
		/// </param>
		/// <param name="AscendingOrder">
		/// Ascending or Descending ORDER BY
		/// </param>
		/// <returns>
		/// Composite ORDER BY string
		/// </returns>
		public static string GetOrderString(System.Collections.ArrayList ListOrder, bool AscendingOrder)
		{
			string ReturnString = "";
			string SeparatingString = "";

			if (ListOrder.Count > 0)
			{
				SeparatingString = " ORDER BY ";
			}
			// This follows the same rules as the adapter's GetOrderString: an empty list gives "",
			// and an item whose direction differs from AscendingOrder gets DESC.
			foreach (OrderAttribute Order in ListOrder)
			{
				if (Order.OrderAttributeAscending == AscendingOrder)
				{
					ReturnString += SeparatingString + " " + Order.OrderAttributeString;
				}
				else
				{
					ReturnString += SeparatingString + " " + Order.OrderAttributeString + " DESC";;
				}
				SeparatingString = ", ";
			}
			return ReturnString;
		}
		private string filterCondition = "";
		private string filterString = "";
		private string filterStringCond = "";
		private string orderString;
		private string reverseOrderString;
		private System.Collections.ArrayList orderArray;
		private void Init_order_Roleuser()
		{
			Order = new System.Collections.ArrayList();
		}

		public static string GetAttributeName(Attribute attribute)
		{
			return attributeNames[(int)attribute];
		}

		protected void Cleanup()
		{
			if (dsDefault != null) dsDefault.Dispose();
		}

		private void Initialize()
		{
			m_Disposed = false;
			m_Closed = false;
			scmdbuf = "";
			sWhereString = "";
			// A transaction the caller set explicitly is kept. Otherwise the value is taken from
			// the thread's named slot and remembered in m_SlotTransaction.
			if(this.Transaction == null || this.Transaction == m_SlotTransaction)
			{
				Transaction = m_SlotTransaction = (IDbTransaction) System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
			}
		}
		private bool m_Disposed;
		private bool m_Closed;
		private Vallevan.Data.DataStore dsDefault;

		// Variable definition for Select
		private Vallevan.Data.ReadWriteConnection connDefault;
		private Vallevan.Data.ReadWriteCommand cmRoleUserSelect3;
		private System.Data.IDataReader RoleUserSelect3;
		private string scmdbuf;
		private string sWhereString;
		private static string[] attributeNames = 
		{
			 // UserName
			"T3.UserName"
		};
		public enum Attribute 
		{
			// UserName
			UserName
		}

		/// <summary>
		/// Creates an OrderAttribute
		/// </summary>
		/// <param name="orderAttributeName">
		/// The name of the attribute
		/// </param>
		/// <param name="orderAttributeAscending">
		/// Ascending or Descending ORDER BY
		/// </param>
		public class OrderAttribute
		{
			public OrderAttribute(Attribute orderAttributeName, bool orderAttributeAscending)
			{
				OrderAttributeName = orderAttributeName;
				OrderAttributeAscending = orderAttributeAscending;
				OrderAttributeString = GetAttributeName(OrderAttributeName);
			}

            public OrderAttribute(Attribute orderAttributeName)
			{
				OrderAttributeName = orderAttributeName;
                OrderAttributeAscending = true;
				OrderAttributeString = GetAttributeName(OrderAttributeName);
			}


            public Attribute OrderAttributeName;

            public bool OrderAttributeAscending;

			public string OrderAttributeString;
		}
	}
}
