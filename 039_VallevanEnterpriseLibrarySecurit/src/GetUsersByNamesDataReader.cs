/*
 * Gives forward-only, reader-style access to User rows whose UserName is in a given list, instead
 * of loading a dataset. Open builds a fresh data store, gets a connection bound to the current
 * transaction, appends the ORDER BY built from Order, and returns the live IDataReader. The caller
 * reads from it and then calls Dispose or Close, which closes the reader, then the connection,
 * then the store. Ordering is built the same way as in the data adapter.
 */
using System;
using System.Collections;
using System.Data;
using Vallevan.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL
{
	public class GetUsersByNamesDataReader : IDisposable
	{
		private IDbTransaction daCurrentTransaction;
		private IDbTransaction m_SlotTransaction;
		private string filterCondition = "";
		private string filterString = "";
		private string filterStringCond = "";
		private string orderString;
		private string reverseOrderString;
		private System.Collections.ArrayList orderArray;
		private string scmdbuf = "";
		private bool m_Disposed = false;
		private bool m_Closed = true;
		private Vallevan.Data.DataStore dsDefault;

		private Vallevan.Data.ReadWriteConnection connDefault;
		private Vallevan.Data.ReadWriteCommand cmUserSelect3;
		private IDataReader UserSelect3;
		private static string[] attributeNames = {"`UserId`"};

		public GetUsersByNamesDataReader() {
			Init_order_User();
			orderString = GetOrderString(Order, true);
			reverseOrderString = GetOrderString(Order, false);
		}
		
		/// <summary>
		/// Runs at each Open, so Order changes made after construction take effect and each Open
		/// gets its own data store. It also clears m_Disposed, so Dispose works again for the new
		/// store.
		/// </summary>
		private void init_reader() {
			Initialize();
			
			orderString = GetOrderString(Order, true);
			reverseOrderString = GetOrderString(Order, false);

			dsDefault = new Vallevan.Data.DataStore(new MySQLDriverHandler(), "MySQLDriverCS", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
			m_Disposed = false;
			m_Closed = true;
		}

		public System.Data.IDbTransaction Transaction {
			get {
				return daCurrentTransaction;
			}
			set {
				daCurrentTransaction = value;
			}
		}
		/// <summary>
		/// Dispose releases only the reader, connection and store from the latest Open, because
		/// each Open overwrites these fields.
		/// </summary>
		public System.Data.IDataReader Open(string[] userName) {
			init_reader();
			m_Closed = false;

			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			scmdbuf = "SELECT `UserId`, `UserName` FROM `User`";
			scmdbuf += " WHERE (" + ((DataStore)dsDefault).ValueList( userName, "`UserName` IN (", ")" ) + ")";
			scmdbuf += orderString;
			scmdbuf = scmdbuf == null?"":scmdbuf;
			cmUserSelect3 = connDefault.GetCommand(scmdbuf ,false);
			cmUserSelect3.ErrorMask |= ErrorMask.IgnoreRelock;
			// The reader behaviour from Configuration applies only when no transaction is set.
			// Under a transaction, CommandBehavior.Default is used.
			UserSelect3 = cmUserSelect3.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
			return UserSelect3;
		}

		/// <summary>
		/// The flag makes repeated calls do nothing, and the nested finally blocks make each later
		/// step run even if closing the reader or the connection throws. Before any Open, all three
		/// fields are null and nothing is closed.
		/// </summary>
		public void Dispose() {
			if (!m_Disposed) {
				m_Disposed = true;
				try {
					if (UserSelect3 != null) UserSelect3.Close();
				}
				finally {
					try {
						if (this.connDefault != null) this.connDefault.Close();
					}
					finally {
						if (dsDefault != null) Cleanup();
					}
				}
			}
		}

		public void Close() {
			this.Dispose();
		}

		public System.Collections.ArrayList Order {
			get {
				return orderArray;
			}
			set {
				orderArray = value;
			}
		}
		public class OrderAttribute {
			public Attribute OrderAttributeName;
			public bool OrderAttributeAscending;
			public string OrderAttributeString;
			public OrderAttribute(Attribute orderAttributeName, bool orderAttributeAscending) {
				OrderAttributeName = orderAttributeName;
				OrderAttributeAscending = orderAttributeAscending;
				OrderAttributeString = attributeNames[(int)OrderAttributeName];
			}
			public OrderAttribute(Attribute orderAttributeName) {
				OrderAttributeName = orderAttributeName;
				OrderAttributeAscending = true; //default setting
				OrderAttributeString = attributeNames[(int)OrderAttributeName];
			}
		}
		public enum Attribute : int {
			UserId = 0,
		}
		/// <summary>
		/// Same rule as the adapter version: an empty Order gives an empty string, and entries
		/// whose direction differs from AscendingOrder get DESC.
		/// </summary>
		public static string GetOrderString(System.Collections.ArrayList ListOrder, bool AscendingOrder) {
						string orderString = "";
			string orderExpression = "";
			
			// In first iteration we have to open ORDER BY clause.
			// and for other iterations include a ", " string as exp separator
			if (ListOrder.Count > 0){ 
				orderExpression = " ORDER BY ";
			}
			
			// Cycle on Attributes to let only the attributes to be order on in order clause
			foreach(OrderAttribute currentOrderAttr in ListOrder) {
				if (currentOrderAttr.OrderAttributeAscending == AscendingOrder) {
					orderString += orderExpression + " " + currentOrderAttr.OrderAttributeString;}
				else {
					orderString += orderExpression + " " + currentOrderAttr.OrderAttributeString + " DESC";
				}
				orderExpression = ", ";
			}

			return orderString;
		}
		private void Init_order_User() {
			Order = new System.Collections.ArrayList();
		}

		public static string GetAttributeName(Attribute attribute) {
			return attributeNames[(int)attribute];
		}
		protected void Cleanup() {
			dsDefault.Dispose();
		}
		private void Initialize() {
			m_Disposed = false;
			m_Closed = false;
			scmdbuf = "";

			// A transaction set by the caller wins. Otherwise the one in the thread's named slot
			// is taken, again on each open.
			if (Transaction == null || Transaction == m_SlotTransaction) { //Get the transaction object from thread storage.
				Transaction = m_SlotTransaction = (IDbTransaction)System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
			}
		}
	}
}
