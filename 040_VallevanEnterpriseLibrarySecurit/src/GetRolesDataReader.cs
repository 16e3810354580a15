/*
 * Opens a forward-only reader over the Role names, role ids, user ids and user names linked
 * through RoleUser for one user name, joining RoleUser, Role and "User". Open calls init_reader,
 * which resets state, rebuilds the order strings and creates a DataStore. Open then gets a
 * connection tied to the current transaction, builds the SQL from Filter and Order, and returns
 * the executed reader. Filter and Order only take effect if set before Open. Close or Dispose
 * closes the reader, then the connection, then disposes the DataStore.
 */
#pragma warning disable 1591
using System;
using System.Data;
using System.Collections;
using System.Threading;
using Vallevan.Data;
using Vallevan.Utils;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle
{
	/// <summary>
	/// DataReader Class Used to Read Cursor
	/// </summary>

	public class GetRolesDataReader : System.IDisposable
	{
		#region Properties

		/// <summary>
		/// <para>Transaction Handle where the Data Adapter is Enrolled</para> 
		/// </summary>
		private IDbTransaction daCurrentTransaction;
		/// <summary>
		/// Holds the transaction last read from the thread's named slot, so Initialize can tell a
		/// caller-set Transaction, which it keeps, from one it filled in itself, which it
		/// refreshes.
		/// </summary>
		private IDbTransaction m_SlotTransaction;

		private string filterCondition;

		private string filterString;

		private string filterStringCond;

		private string orderString;

		private string reverseOrderString;

		private System.Collections.ArrayList orderArray;

		private string scmdbuf;

		private string m_WhereString;

		private bool m_Disposed;

		private bool m_Closed;

		// transaction management
		Vallevan.Data.DataStore dsDefault;
		Vallevan.Data.ReadWriteConnection connDefault;
		Vallevan.Data.ReadWriteCommand cmRoleUserSelect3;
		System.Data.IDataReader RoleUserSelect3;

		#endregion Properties

		public GetRolesDataReader()
		{
			Init_order_Roleuser();
			this.orderString = GetOrderString(Order, true);
			this.reverseOrderString = GetOrderString(Order, false);
		}

		private void init_reader() 
		{
			Initialize();
			this.orderString = GetOrderString(Order, true);
			this.reverseOrderString = GetOrderString(Order, false);
			// The DataStore is created on each Open, not in the constructor, so a reader reopened
			// after Dispose gets a fresh one rather than the disposed one.
			this.dsDefault = new Vallevan.Data.DataStore(new Vallevan.Data.OracleHandler(), "System.Data.OracleClient", Configuration.ConnectionString, Vallevan.Data.VallevanTransaction.TransactionSlotName); 
			this.m_Disposed = false;
			this.m_Closed = true;
		}
		#region Programmer Methods

		//<summary>Transaction where the Data Adapter Participates</summary>
		public IDbTransaction Transaction
		{
			get { return daCurrentTransaction; }
			set { daCurrentTransaction = value; }
		}

		public System.Data.IDataReader Open(string userName)
		{
			init_reader();
			this.m_Closed = false;
			this.connDefault = dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
			// With no Filter set, filterString is null and this yields just the user-name
			// condition; otherwise the filter text goes directly before it, so any connector
			// between them has to come from what AddFilterString returned.
			this.m_WhereString = " WHERE " + filterString + "  T3.UserName = :userName"; 	
			this.scmdbuf = "SELECT T2.RoleName, TM1.RoleId, TM1.UserId, T3.UserName FROM ((RoleUser TM1 INNER JOIN Role T2 ON T2.RoleId = TM1.RoleId) INNER JOIN \"User\" T3 ON T3.UserId = TM1.UserId)"+this.m_WhereString+" "+this.orderString+"  ";
			this.cmRoleUserSelect3 = this.connDefault.GetCommand(scmdbuf, false);
			// The parameter is added only when the command has none, so a command that already
			// carries it is not given a second one.
			if (this.cmRoleUserSelect3.IDbCommand.Parameters.Count == 0 )
				this.cmRoleUserSelect3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("userName", System.Data.DbType.AnsiString, 255)); 
			this.cmRoleUserSelect3.SetParameter(0, userName);
			this.cmRoleUserSelect3.ErrorMask |= ErrorMask.ErrDuplicateRow;
			// Outside a transaction the configured reader behavior is used; inside one, Default is
			// used.
			RoleUserSelect3 = this.cmRoleUserSelect3.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : System.Data.CommandBehavior.Default);
			return RoleUserSelect3;
		}

		public void Dispose()
		{
			// Makes repeated Dispose or Close calls do nothing until a later Open resets the flag
			// through init_reader.
			if ( this.m_Disposed == false )
			{
				this.m_Disposed = true;
				try
				{
					if ( RoleUserSelect3 != null )
						RoleUserSelect3.Close() ;
				}
				finally
				{
					// The nested finally blocks still close the connection and dispose the
					// DataStore if closing the reader throws.
					try
					{
						// This Close is Required.
						if ( connDefault != null )
							connDefault.Close();
					}
					finally
					{
						Cleanup() ;   
					}
				}
			}
		}

		public void Close()
		{
			Dispose() ;
		}


		/// <summary> Order Attributes List </summary>
		public System.Collections.ArrayList Order
		{
			get { return orderArray; }
			set { orderArray = value; }
		}

		/// <summary> Translates Order Attributes List to Order Expression </summary>

		public static string GetOrderString(System.Collections.ArrayList ListOrder, bool AscendingOrder)
		{
			string sOrder = "";
			string sSep = ""; 
			// An empty list leaves the separator empty and the loop never runs, so the result is
			// "" and the query gets no ORDER BY.
			if (ListOrder.Count > 0)
				sSep = " ORDER BY ";

			foreach (OrderAttribute Order in ListOrder)
			{
				// An attribute whose flag matches AscendingOrder gets no suffix and any other gets
				// DESC, so passing false flips every attribute; for one ascending RoleName, true
				// gives " ORDER BY  T2.RoleName" and false gives " ORDER BY  T2.RoleName DESC".
				if (Order.OrderAttributeAscending == AscendingOrder)
					sOrder = sOrder + sSep + " " + Order.OrderAttributeString;
				else
					sOrder = sOrder + sSep + " " + Order.OrderAttributeString + " DESC"; 
				sSep = ", "; 
			}
			return sOrder;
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
				this.filterString = Vallevan.Data.QueryHelper.AddFilterString(this.filterCondition);
			}
		}
		#endregion

		#region Order public methods

		private void Init_order_Roleuser()
		{

			Order = new System.Collections.ArrayList();
			// Empty Order
		}
		#endregion

		#region Attributes Support

		public class OrderAttribute
		{
			// This class represents an order Attribute
			// The following three public fields represent the attribute,
			// the ascending order and the attribute expression

			public Attribute OrderAttributeName;
			public bool OrderAttributeAscending;
			public string OrderAttributeString; 

			public OrderAttribute(Attribute orderAttributeName, bool orderAttributeAscending)
			{
				this.OrderAttributeName = orderAttributeName;
				this.OrderAttributeAscending = orderAttributeAscending;
				// The SQL column text is looked up by the enum's integer value, so each Attribute
				// member needs an entry at the same index in attributeNames.
				this.OrderAttributeString = attributeNames[(int)OrderAttributeName];
			}
			public OrderAttribute(Attribute orderAttributeName)
			{
				this.OrderAttributeName = orderAttributeName;
				this.OrderAttributeAscending = true;
				this.OrderAttributeString = attributeNames[(int)OrderAttributeName];
			}
		}

		public enum Attribute {
			RoleName
		}

		// Attributes Name array

		private static readonly string[] attributeNames =
		{
			"T2.RoleName"
		};
		/// <summary> Returns the Attribute Name as a string </summary>
		public static string GetAttributeName(Attribute attribute)
		{
			return attributeNames[(int)attribute];
		}
		#endregion

		protected void Cleanup()
		{
			if ( dsDefault != null )
				dsDefault.Dispose();
		}

		/// <summary> Executes the initialization code </summary>
		private void Initialize()
		{
			this.m_Disposed = false;
			this.m_Closed = false;
			this.scmdbuf = "";
			this.m_WhereString = "";
			// A Transaction that is null or still equal to the last slot value is re-read from the
			// thread slot on every Open; one set by the caller to anything else is left alone.
			if ( Transaction == null || Transaction == m_SlotTransaction )
				this.Transaction = m_SlotTransaction = (IDbTransaction)Thread.GetData(Thread.GetNamedDataSlot(Vallevan.Data.VallevanTransaction.TransactionSlotName));

		}
	}	// End of GetRolesDataReader Class
}	// End of namespace
