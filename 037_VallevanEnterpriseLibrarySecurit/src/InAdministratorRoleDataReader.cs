using System;
using System.Collections;
using System.Resources;
using System.Data;
using System.Threading;
using Vallevan.Data;
using Vallevan.Utils;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2
{
	/// <summary>
	/// Forward-only data reader for database DB2.
	/// Sample code:
	/// <code>
	/// InAdministratorRoleDataReader dr = new InAdministratorRoleDataReader() ;
	/// dr.Transaction = myTransaction ;
	/// dr.Open(userName) ;
	/// dr.Close() ;
	/// </code>
	/// </summary>
	public class InAdministratorRoleDataReader : IDisposable
	{
		/// <summary>
		/// Enumeration that contains the possible attribute names than can be used for ordering.
		/// </summary>
		public enum Attribute
		{
			RoleIsAdministrator ,
			UserName ,
		}

		private static string[] attributeNames =
			{
			"T2.RoleIsAdministrator" ,
			"T3.UserName" ,
			} ;

		/// <summary>
		/// Returns the string representation of the attribute name passed.
		/// </summary>
		/// <param name="attribute">Attribute name</param>
		/// <returns>String representation of the attribute name</returns>
		public static string GetAttributeName(Attribute attribute)
		{
			return attributeNames[(int)attribute];
		}

		public class OrderAttribute
		{
			public OrderAttribute(Attribute orderAttributeName, bool orderAttributeAscending)
			{
				OrderAttributeName      = orderAttributeName;
				OrderAttributeAscending = orderAttributeAscending;
				OrderAttributeString    = attributeNames[(int)OrderAttributeName];
			}

			public OrderAttribute(Attribute orderAttributeName)
			{
				OrderAttributeName      = orderAttributeName;
				OrderAttributeAscending = true;
				OrderAttributeString    = attributeNames[(int)OrderAttributeName];
			}

			public Attribute OrderAttributeName;
			public bool OrderAttributeAscending;
			public string OrderAttributeString;
		}
		public static string GetOrderString(ArrayList ListOrder, bool AscendingOrder)
		{
			string s = "" ;
			string separator = "" ;
			if (ListOrder.Count>0) separator = " ORDER BY " ;
			foreach (OrderAttribute o in ListOrder)
			{
				if (o.OrderAttributeAscending == AscendingOrder)
				{
					s += separator + " " + o.OrderAttributeString ;
				}
				else
				{
					s += separator + " " + o.OrderAttributeString + " DESC" ;
				}
				separator = ", " ;
			}
			return s ;
		}
		/// <summary>
		/// Current transaction.
		/// </summary>
		public IDbTransaction Transaction
		{
			get
			{
				return daCurrentTransaction ;
			}
			set
			{
				daCurrentTransaction = value ;
			}
		}
		/// <summary>
		/// Gets or sets filtering conditions.
		/// </summary>
		public string Filter
		{
			get
			{
				return filterCondition;
			}
			set
			{
				filterCondition = value ;
				filterString = QueryHelper.AddFilterString(filterCondition) ;
			}
		}
		private IDbTransaction daCurrentTransaction	= null;
		private IDbTransaction m_SlotTransaction;
		private string         filterCondition		= "";
		private string         filterString			= "";
		private string         filterStringCond		= "";
		private string         orderString			= "";
		private string         reverseOrderString	= "";
		private ArrayList      orderArray			= null;

		/// <summary>
		/// Order attributes ArrayList.
		/// </summary>
		public ArrayList Order
		{
			get
			{
				return orderArray ;
			}
			set
			{
				orderArray = value ;
			}
		}
		/// <summary>
		/// Default constructor. This constructor can only be called after the ConnectionString property has been set to valid values.
		/// </summary>
		public InAdministratorRoleDataReader()
		{
			this.Init_order_Roleuser() ;
			orderString        = GetOrderString(Order, true ) ;
			reverseOrderString = GetOrderString(Order, false) ;
		}
		/// <summary>
		/// This initialization has to be done each time an Open() operation is executed.
		/// </summary>
		private void init_reader()
		{
			this.Initialize() ;
			orderString        = GetOrderString(Order, true ) ;
			reverseOrderString = GetOrderString(Order, false) ;
			// A new store is created on every Open, because Dispose disposes the previous one.
			dsDefault         = new DataStore(new Db2Handler(), "IBM.Data.DB2", Configuration.ConnectionString, Vallevan.Data.VallevanTransaction.TransactionSlotName) ;
			m_Disposed        = false;
			// This is immediately overridden by Open, which sets m_Closed to false.
			m_Closed          = true;
		}

		/************************************************ OPEN *********************/
 
		/// <summary>
		/// Opens a data reader to read data from a query <c>SELECT   T2.RoleIsAdministrator, T3.UserName, TM1.RoleId, TM1.UserId FROM RoleUser TM1 INNER JOIN role T2 ON T2.RoleId = TM1.RoleId INNER JOIN user T3 ON T3.UserId = TM1.UserId</c>.
		/// Can be called multiple time.
		/// </summary>
		/// <example>
		/// <code>
		/// InAdministratorRoleDataReader dr = new InAdministratorRoleDataReader() ;
		/// dr.Transaction = myTransaction ;
		/// dr.Open(userName) ;
		/// </code></example>
		/// <param name="userName">Parameter userName.</param>
		/// <returns>IDataReader object</returns>
		public IDataReader Open(string userName) 
		{
			Dispose();
			RoleUserSelect3 = null;
			connDefault = null;
			init_reader();
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction) ;
			// Filter is placed as in the adapter, directly before the fixed condition, so it must
			// supply its own connective.
			m_WhereString = " WHERE " + filterString + "  (T2.RoleIsAdministrator = 1) AND (T3.UserName = ?)";
			// Unlike the adapter, this query is never paged, and Order applies as set at the time
			// of Open.
			scmdbuf = "SELECT T2.RoleIsAdministrator, T3.UserName, TM1.RoleId, TM1.UserId FROM ((RoleUser TM1 INNER JOIN Role T2 ON T2.RoleId = TM1.RoleId) INNER JOIN User T3 ON T3.UserId = TM1.UserId)" + m_WhereString + " " + orderString + "   FOR FETCH ONLY" ;
			cmRoleUserSelect3 = connDefault.GetNewCommand(scmdbuf, false) ;
			if (cmRoleUserSelect3.IDbCommand.Parameters.Count == 0)
			{
				cmRoleUserSelect3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserName", DbType.AnsiString, 255)) ;
			}
			cmRoleUserSelect3.SetParameter(0, userName) ;
			cmRoleUserSelect3.ErrorMask = cmRoleUserSelect3.ErrorMask | ErrorMask.TableNotFound ;
			// Outside a transaction, the configured behavior is used. Inside a transaction, the
			// default behavior is used so the connection stays under the transaction's control.
			RoleUserSelect3 = cmRoleUserSelect3.ExecuteReader(daCurrentTransaction==null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default) ;
			// The caller reads from this reader, but must still call Close or Dispose on this
			// object to release the command, connection and store.
			return RoleUserSelect3 ;
		}
		private ReadWriteCommand cmRoleUserSelect3 ;
		private IDataReader RoleUserSelect3 ;

		/// <summary>
		/// Releases resources assigned to the DataReader.
		/// If a transaction is attached to the DataReader, and the transaction is committed, then the DataReader will
		/// already be closed by the Database API. Otherwise, the DataReader will be closed as soon as you call <see cref="Close()"/>.
		/// It is not obligatory to call <see cref="Close()"/> if a transaction is attached to the DataReader and the committal
		/// of the transaction depends on its completion before calling Close().
		/// </summary>
		public void Dispose()
		{
			// The flag is set before any closing step, so a second call, or a failure partway
			// through, never runs the sequence again.
			if (!m_Disposed)
			{
				m_Disposed = true;
				try
				{
					// The nested finally blocks ensure the connection is closed and the store
					// disposed, even when closing the reader throws.
					if (RoleUserSelect3 != null) RoleUserSelect3.Close() ;
				} finally {
					try
					{
						if (connDefault != null) connDefault.Close() ;
					} finally {
						this.Cleanup() ;
					}
				}
			}
		}
		/// <summary>
		/// Closes the <c>DataReader</c>. Releases the datareader resources obtained by <see cref="Open(string)"/>.
		/// In addition, if a transaction is attached to the <c>DataReader</c>, the <c>DataReader</c> will be attached to the 
		/// transaction, and closing the DataReader will consist on registering the DataReader on the transaction 
		/// object. The <c>DataReader</c> will remain open until the transaction is committed or rolled back.
		/// </summary>
		public void Close()
		{
			// Close is the same as Dispose, so calling either one afterwards does nothing until
			// Open is called again.
			Dispose();
		}
		/// <summary>
		/// General cleanup.
		/// </summary>
		protected void Cleanup()
		{
			if (dsDefault != null) dsDefault.Dispose() ;
		}
		private void Init_order_Roleuser()
		{
			// Description: This method initializes the ArrayList with the
			//              ordering criteria.
			this.Order = new System.Collections.ArrayList() ;
		}
		/// <summary>
		/// Initializes the variables used in the data reader.
		/// </summary>
		private void Initialize()
		{
			m_Disposed = false ;
			m_Closed = false ;
			scmdbuf = "";
			m_WhereString = "";
			// This uses the same thread data slot as the adapter, so both pick up the same ambient
			// transaction.
			if (Transaction == null || Transaction == m_SlotTransaction)
				Transaction = m_SlotTransaction = (IDbTransaction)Thread.GetData(Thread.GetNamedDataSlot(Vallevan.Data.VallevanTransaction.TransactionSlotName)) ;
		}

		private string scmdbuf;
		private string m_WhereString;
		private bool m_Disposed;
		private bool m_Closed;
		private DataStore dsDefault ;
		private ReadWriteConnection connDefault ;
	}
} // End of namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2
