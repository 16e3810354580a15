/*
 * Runs the same email LIKE query as the adapter, with the same Filter and Order settings, but
 * returns an open IDataReader instead of filling a data set, with no paging and no cache. Open
 * creates a new DataStore, resolves the transaction from the thread slot, binds the pattern and
 * executes. The caller then reads the rows and must call Close or Dispose, which closes the reader
 * and the connection and disposes the DataStore.
 */
using System;
using System.Collections;
using System.Data;
using System.Threading;
using System.Resources;

using Vallevan.Data;
using Vallevan.Utils;
using Vallevan.EnterpriseLibrary.Security.Database;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL
{
	/// <summary>
	/// Transaction, Filter and Order persist across Open calls; the reader, command, connection and
	/// DataStore belong to the latest Open.
	/// </summary>
	public class GetUsersByEmailDataReader : IDisposable
	{
		public enum Attribute {
			UserId = 0,
			UserName,
			UserFullName,
			UserCanLogin,
			UserPassword,
			UserComment,
			UserCreationDate,
			UserEmail,
			UserIsApproved,
			UserLastActivityDate,
			UserLastLockoutDate,
			UserLastLoginDate,
			UserPasswordQuestion,
			UserPasswordAnswer,
			UserLastPasswordChangedDate
		};
		public class OrderAttribute {

			public OrderAttribute(Attribute orderAttributeName, bool orderAttributeAscending)
			{
				this.OrderAttributeName = orderAttributeName;
				this.OrderAttributeAscending = orderAttributeAscending;
				this.OrderAttributeString = attributeNames[(int)this.OrderAttributeName];
			}
			public OrderAttribute(Attribute orderAttributeName)
			{
				this.OrderAttributeName = orderAttributeName;
				this.OrderAttributeAscending = true;
				this.OrderAttributeString = attributeNames[(int)this.OrderAttributeName];
			}
			public Attribute OrderAttributeName;
			public bool OrderAttributeAscending;
			public string OrderAttributeString;
		};
		/// <summary>
		/// Index i holds the quoted name of the Attribute with value i, so both lists must stay in
		/// the same order.
		/// </summary>
		private static string[] attributeNames = { "`UserId`", 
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
																			 "`UserLastPasswordChangedDate`" };

		private IDbTransaction daCurrentTransaction;
		private IDbTransaction m_SlotTransaction;
		private string filterCondition;
		private string filterString = "";
		private string filterStringCond;
		private string orderString = "";
		private string reverseOrderString = "";
		private ArrayList orderArray;
		private string scmdbuf;
		private string m_WhereString;
		private bool m_Disposed = false;
		private bool m_Closed = false;
		private string lV8Userema = "";
		private DataStore dsDefault;
		private ReadWriteConnection connDefault;
		private ReadWriteCommand cmUserSelect3;
		private IDataReader UserSelect3;

		public GetUsersByEmailDataReader() 
		{
			this.Order			= new System.Collections.ArrayList();
			this.orderString	= GetOrderString(this.Order, true);
			this.reverseOrderString	= GetOrderString(this.Order, false);
		}
 
		/// <summary>
		/// Resets m_Disposed so that an instance already disposed can be opened again. It also
		/// creates a new DataStore for this Open, which Dispose later disposes.
		/// </summary>
		private void init_reader() 
		{
			Initialize();
			// Rebuilt here so that sort keys added since construction are applied.
			orderString	= GetOrderString(this.Order, true);
			reverseOrderString	= GetOrderString(this.Order, false);
			dsDefault = new DataStore(new MySQLDriverHandler(), "MySQLDriverCS", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
			m_Disposed = false;
			m_Closed = true;
		}

		public IDbTransaction Transaction {
			get {
				return daCurrentTransaction;
			}
			set {
				daCurrentTransaction = value;
			}
		}

		#region IDataAdapter interface methods

		/// <summary>
		/// Takes the email directly and applies no LIMIT. The returned reader stays open and holds
		/// the connection until Dispose.
		/// </summary>
		public IDataReader Open(String useremail)
		{
			init_reader();
			m_Closed = false; 
		connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

		m_WhereString = " WHERE " + filterString + "  `UserEmail` like @Useremail";
		this.scmdbuf = "SELECT `UserId`, `UserName`, `UserFullName`, `UserCanLogin`, `UserComment`, `UserCreationDate`, `UserEmail`, `UserIsApproved`, `UserLastActivityDate`, `UserLastLockoutDate`, `UserLastLoginDate`, `UserPasswordQuestion`, `UserLastPasswordChangedDate`, `UserPassword`, `UserPasswordAnswer` FROM `User`" + m_WhereString + " " + orderString + "  ";

		cmUserSelect3 = connDefault.GetCommand(scmdbuf, false);

		#region Parameters Creation
		if(cmUserSelect3.IDbCommand.Parameters.Count == 0)
		{
				cmUserSelect3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@Useremail", System.Data.DbType.AnsiString));

		}
		#endregion Parameters Creation

		// Same derivation as the adapter: the right-trimmed email goes through StringUtil.PadRight
		// with 256 and "%" and is matched with LIKE, so % acts as a wildcard.
		lV8Userema = StringUtil.PadRight(StringUtil.RTrim(useremail),256,"%");
		cmUserSelect3.SetParameter(0, lV8Userema);
		cmUserSelect3.ErrorMask |= ErrorMask.RelaxEmptySource;

		// Without a transaction, the configured ReaderCommandBehavior is used; inside a
		// transaction, the default behavior is used.
		UserSelect3 = cmUserSelect3.ExecuteReader(
				 	daCurrentTransaction == null ? 
				 	Configuration.ReaderCommandBehavior : 
				 	CommandBehavior.Default);
		return UserSelect3;
		}

		/// <summary>
		/// Runs once until the next Open. The nested finally blocks make the connection close and
		/// the DataStore disposal still happen if closing the reader throws.
		/// </summary>
		public void Dispose()
		{
		 	if (!m_Disposed)
		 	{
				m_Disposed = true;
				try {
					if (UserSelect3 != null) UserSelect3.Close();
			 	}
			 	finally
			 	{
					try{ if (connDefault != null) connDefault.Close(); }
					finally
					{
						Cleanup();
					}
				}
			}
		}

		/// <summary>
		/// Same as Dispose.
		/// </summary>
		public void Close()
		{
			Dispose();
		}
        #region Order Management
		public System.Collections.ArrayList Order {
			set {
				this.orderArray = value;
			}
			get {
				return this.orderArray;
			}
		}

		/// <summary>
		/// Same rule as the adapter: keys whose flag matches AscendingOrder keep their direction
		/// and the others get DESC. An empty list gives an empty string.
		/// </summary>
		public static string GetOrderString(System.Collections.ArrayList ListOrder, bool AscendingOrder)
		{
			string orderString = "";
			string separator = "";

			if(ListOrder.Count > 0)
			{
				separator = " ORDER BY ";
			}
			foreach(OrderAttribute ListOrderAttribute in ListOrder)
			{
				if(ListOrderAttribute.OrderAttributeAscending == AscendingOrder)
				{
					orderString += separator + " " + ListOrderAttribute.OrderAttributeString;
				}
				else
				{
					orderString += separator + " " + ListOrderAttribute.OrderAttributeString + " DESC";
				}
				separator = ", ";
			}
			return orderString;
		}

		#endregion Order Management

		#endregion IDataAdapter interface methods

		public string Filter {
			get {
				return filterCondition;
			}
			set {
				filterCondition = value;
				filterString = QueryHelper.AddFilterString(filterCondition);
			}
		}

		#region Order Management
		private void Init_order_User()
		{
			this.Order = new System.Collections.ArrayList();
		}

		public static string GetAttributeName(Attribute attribute)
		{
			return attributeNames[(int)attribute];
		}
		#endregion Order Management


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
			lV8Userema = "";
			// Keeps a transaction the caller assigned; otherwise takes the thread slot's current
			// one.
			if (Transaction == null || Transaction == m_SlotTransaction)
				Transaction = m_SlotTransaction = (IDbTransaction)Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
		}
	}
}
