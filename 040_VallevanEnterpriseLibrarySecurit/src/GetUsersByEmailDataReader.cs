/*
 * Opens an Oracle data reader over rows of the "User" table whose email matches a LIKE pattern
 * built from a given value, with optional extra filter and ordering. The constructor creates an
 * empty Order list. Open recomputes the order clauses from Order, builds a new DataStore, and
 * takes the transaction from a thread data slot when needed. It then composes the SELECT from the
 * filter and order text, binds the email parameter and returns the reader. Dispose closes the
 * reader, then the connection, then disposes the data store, with each step running even if an
 * earlier one throws.
 */
using System;
using System.Collections;
using System.Data;
using Vallevan.Data;
using Vallevan.Utils;
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle
{
	public class GetUsersByEmailDataReader : System.IDisposable
	{
		public enum Attribute
		{
			UserId,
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
		}
		/// <summary>
		/// Indexed by (int)Attribute, so entries must stay in enum order; for example
		/// Attribute.UserEmail (7) maps to "TM1.UserEmail".
		/// </summary>
		private static string[] attributeNames = {
			"TM1.UserId",
			"TM1.UserName",
			"TM1.UserFullName",
			"TM1.UserCanLogin",
			"TM1.UserPassword",
			"TM1.UserComment",
			"TM1.UserCreationDate",
			"TM1.UserEmail",
			"TM1.UserIsApproved",
			"TM1.UserLastActivityDate",
			"TM1.UserLastLockoutDate",
			"TM1.UserLastLoginDate",
			"TM1.UserPasswordQuestion",
			"TM1.UserPasswordAnswer",
			"TM1.UserLastPasswordChangedDate"
	};
		public class OrderAttribute
		{
			public Attribute OrderAttributeName;
			public bool OrderAttributeAscending;
			public string OrderAttributeString;
			public OrderAttribute(GetUsersByEmailDataReader.Attribute orderAttributeName, bool orderAttributeAscending)
			{
				OrderAttributeName = orderAttributeName;
				OrderAttributeAscending = orderAttributeAscending;
				OrderAttributeString = attributeNames[(int)OrderAttributeName];
			}
			public OrderAttribute(GetUsersByEmailDataReader.Attribute orderAttributeName)
			{
				OrderAttributeName = orderAttributeName;
				OrderAttributeAscending = true;
				OrderAttributeString = attributeNames[(int)OrderAttributeName];
			}
		}
		IDbTransaction daCurrentTransaction;
		IDbTransaction m_SlotTransaction;
		string	filterCondition=null;
		string	filterString=null;
		string	filterStringCond=null;
		string	orderString=null;
		string	reverseOrderString=null;
		ArrayList orderArray=null;
		private	System.String	scmdbuf;
		private	System.String     m_WhereString;
		private	System.Boolean	m_Disposed;
		private	System.Boolean	m_Closed;
		private	System.String	lV8Userema;
		private	DataStore	dsDefault;
		private ReadWriteConnection connDefault ;
		private	ReadWriteCommand	cmUserSelect3;
		private	IDataReader	UserSelect3;
		public GetUsersByEmailDataReader() 
		{
			Init_order_User();
			// Open recomputes both strings, so an Order list assigned after construction still
			// takes effect.
			orderString=GetOrderString(Order,true);
			reverseOrderString=GetOrderString(Order,false);
		}
		private void init_reader()
		{
			Initialize();
			orderString=GetOrderString(Order,true);
			reverseOrderString=GetOrderString(Order,false);
			dsDefault = new DataStore(new OracleHandler(),"System.Data.OracleClient" ,Configuration.ConnectionString,VallevanTransaction.TransactionSlotName);
			m_Disposed = false;
			m_Closed = true;
		}
		public IDbTransaction Transaction
		{
			set {daCurrentTransaction = value;}
			get {return daCurrentTransaction;}
		}
		public IDataReader Open(System.String useremail)
		{

			// Each call builds a fresh DataStore and resets the query text, and Open does not
			// dispose the previous store first.
			init_reader();
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			// The text from Filter goes directly before the email condition, and it is null and
			// adds nothing when Filter was never set.
			m_WhereString =  " WHERE " + filterString +
				"  TM1.UserEmail like :Useremail";
			scmdbuf = "SELECT TM1.UserComment, TM1.UserId, TM1.UserName, TM1.UserFullName, TM1.UserCanLogin, TM1.UserCreationDate, TM1.UserEmail, TM1.UserIsApproved, TM1.UserLastActivityDate, TM1.UserLastLockoutDate, TM1.UserLastLoginDate, TM1.UserPasswordQuestion, TM1.UserLastPasswordChangedDate, TM1.UserPassword, TM1.UserPasswordAnswer FROM \"User\" TM1" + m_WhereString + " " + orderString + "  ";

			cmUserSelect3 = connDefault.GetCommand(scmdbuf ,false);
			// The single parameter is added only when the command has none, so a command that
			// already carries it is not given a second one.
			if (cmUserSelect3.IDbCommand.Parameters.Count == 0)
			{
				cmUserSelect3.IDbCommand.Parameters.Add (dsDefault.GetDbParameter("Useremail", DbType.AnsiString, 256));
			}
			// Trailing blanks are trimmed and the value is padded to 256 characters with '%', so
			// "ann" matches every email that starts with "ann".
			lV8Userema = StringUtil.PadRight(StringUtil.RTrim(useremail), 256, "%");
			cmUserSelect3.SetParameter(0,lV8Userema);
			cmUserSelect3.ErrorMask|=(ErrorMask)Vallevan.Data.ErrorMask.NotFound;
			// Without an explicit transaction, the configured reader behavior is used. Inside a
			// transaction, the default behavior is used instead.
			UserSelect3 = cmUserSelect3.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
			return UserSelect3;
		}
		public void Dispose()
		{
			// The flag makes repeated Dispose or Close calls do nothing.
			if (!m_Disposed)
			{
				m_Disposed = true;
				try{if (UserSelect3 != null) UserSelect3.Close();}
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
		public ArrayList Order
		{
			set {orderArray = value;}
			get {return orderArray;}
		}
		/// <summary>
		/// Each entry gets " DESC" when its own direction differs from AscendingOrder. [UserName
		/// asc, UserEmail desc] with true gives " ORDER BY  TM1.UserName,  TM1.UserEmail DESC", and
		/// with false the DESC moves to UserName. An empty list gives "".
		/// </summary>
		public static string GetOrderString(ArrayList ListOrder, bool AscendingOrder)
		{
			string	OrderString="";
			string	and="";
			if (ListOrder.Count > 0 ) and = " ORDER BY ";
			foreach(OrderAttribute oa in ListOrder)
			{
				if (oa.OrderAttributeAscending == AscendingOrder)
					OrderString = OrderString + and + " " + oa.OrderAttributeString;
				else
					OrderString = OrderString + and + " " + oa.OrderAttributeString + " DESC";
				and=", ";
			}
			return OrderString;
		}
		public string Filter
		{
			get{return filterCondition;}
			set 
			{
				filterCondition = value; 
				// The helper's output is stored here and is read only by Open, so the filter must
				// be set before Open.
				filterString = QueryHelper.AddFilterString(filterCondition);
			}
		}
		void Init_order_User()
		{
			Order=new ArrayList();
		}
		public static string GetAttributeName (Attribute attribute)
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
			m_WhereString = "";
			lV8Userema = "";
			// A transaction the caller set is kept. One that is absent or was taken from the slot
			// earlier is reloaded from the thread's named slot on every Open.
			if (Transaction == null || Transaction == m_SlotTransaction)
				Transaction = m_SlotTransaction = (IDbTransaction)System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
		}    
	}
}
