/*
 * Opens a forward-only IDataReader over the `Role` rows whose `RoleName` is in a given list,
 * sorted by the Order list, and owns the resources behind it. Open resets state through
 * init_reader, which also creates a new MySQL DataStore, then builds the SELECT, gets a connection
 * and executes it. The caller reads from the returned reader and then calls Close or Dispose on
 * this object, which closes the reader and the connection and disposes the store. Unlike the
 * adapter, no cache, paging or row copying is involved.
 */
using System;
using System.Data;
using System.Resources;
using System.Collections;
using Vallevan;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL
{
    public class GetRolesByNamesDataReader : IDisposable
    {
        public GetRolesByNamesDataReader()
        {
							
			Init_order_Role();
			// Order is empty here, so both strings start empty; init_reader rebuilds them on each
			// Open.
			orderString = GetOrderString( Order, true );
			reverseOrderString = GetOrderString( Order, false );
        }

        private void init_reader()
        {
            Initialize();
            orderString = GetOrderString( Order, true );
			reverseOrderString = GetOrderString( Order, false );
            // A new store is created for every Open; Cleanup disposes it when this object is
            // disposed.
            dsDefault = new Vallevan.Data.DataStore(new Vallevan.Data.MySQLDriverHandler(),  "MySQLDriverCS", Configuration.ConnectionString, Vallevan.Data.VallevanTransaction.TransactionSlotName );
			// Clearing m_Disposed lets Dispose run again after this Open.
			m_Disposed = false;
			// Open sets m_Closed back to false straight after this call.
			m_Closed = true;
		}

		#region Transaction property
		private IDbTransaction daCurrentTransaction;
		private IDbTransaction m_SlotTransaction;
        /// <summary>
        /// As in the adapter, an assigned transaction is kept across Open, while a null one is
        /// refreshed from the thread slot.
        /// </summary>
        public IDbTransaction Transaction
        {
            get { return this.daCurrentTransaction; }
			set { this.daCurrentTransaction = value; }
        }
		#endregion Transaction property
		
		#region OpenFiltered method
        public IDataReader Open(string[] roleName)
        {
            init_reader();
            m_Closed = false;
            connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
            scmdbuf = "SELECT `RoleId`, `RoleName` FROM " + "`Role`";
            scmdbuf = scmdbuf + " WHERE (" + dsDefault.ValueList(roleName, "`RoleName` IN (", ")") + ")";
            // No LIMIT is added, so the reader returns every matching row.
            scmdbuf = scmdbuf + orderString;
            scmdbuf = scmdbuf ?? "";
			cmRoleSelect3 = connDefault.GetCommand(scmdbuf, false);
                cmRoleSelect3.ErrorMask |= Vallevan.Data.ErrorMask.SetToNull;

            // Outside a transaction the configured reader behaviour is used; inside one,
            // CommandBehavior.Default.
            RoleSelect3 = cmRoleSelect3.ExecuteReader(daCurrentTransaction == null? Configuration.ReaderCommandBehavior: CommandBehavior.Default);
            // Closing only this returned reader does not run Cleanup; that happens only through
            // Dispose or Close on this object.
            return RoleSelect3;
		}
		#endregion

		#region IDataReader implementation
        public void Dispose()
        {
            // Runs only once per Open. The nested finally blocks ensure that the connection close
            // and Cleanup still run when closing the reader throws. Before Open, RoleSelect3 is
            // still null and is skipped.
            if (!m_Disposed)
            {
                m_Disposed = true;
                try
                {
                    if (RoleSelect3 != null) RoleSelect3.Close();
                }
                finally
                {
                    try
                    {
                        if (this.connDefault != null) this.connDefault.Close();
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
		#endregion IDataReader implementation

		#region Order properties
		private string orderString;
		private string reverseOrderString;
		private ArrayList orderArray;
		public ArrayList Order
		{
            get { return this.orderArray; }
            set {
                this.orderArray = value;
            }
		}
		
		// Create a SQL ORDER By clause out of ArrayList of Order Attributes
		// NOTE: This is a static method.
        public static string GetOrderString(ArrayList ListOrder, bool AscendingOrder)
        {
            string strReturn = "";
            string separator = "";

            // As in the adapter, an empty list gives no ORDER BY and every element must be an
            // OrderAttribute.
            if (ListOrder.Count > 0)
            {
                separator = " ORDER BY ";
            }

            foreach (OrderAttribute SO in ListOrder)
            {
                if (SO.OrderAttributeAscending == AscendingOrder)
                {
                    strReturn = strReturn + separator + " " + SO.OrderAttributeString;
                }
                else
                {
                    strReturn = strReturn + separator + " " + SO.OrderAttributeString + " DESC";
                }

                separator = ", ";
            }

            return strReturn;
        }
		#endregion Order properties

		#region Filter properties
		private string filterCondition;
		private string filterString;
		private string filterStringCond;
		#endregion Filter properties

		#region Default Order methods
        private void Init_order_Role()
        {
			Order = new ArrayList();
		}
		#endregion Default Order methods

		#region colsRole enum
		/// <summary>
		/// Enum values index attributeNames, which must keep one entry per member.
		/// </summary>
		public enum Attribute
        {
			RoleId,
		}
		
		// Static array of Order Attribute names defined by colsRole enum
		private static string[] attributeNames = {"`RoleId`"};

		#region OrderAttribute inner class
		public class OrderAttribute
		{ 
            public GetRolesByNamesDataReader.Attribute OrderAttributeName;
			public bool OrderAttributeAscending;
			
			public string OrderAttributeString;
		
            public OrderAttribute(GetRolesByNamesDataReader.Attribute orderAttributeName, bool orderAttributeAscending)
			{
				OrderAttributeName = orderAttributeName;
				OrderAttributeAscending = orderAttributeAscending;
                OrderAttributeString = GetRolesByNamesDataReader.attributeNames[(int)OrderAttributeName];
    		}

            public OrderAttribute(GetRolesByNamesDataReader.Attribute orderAttributeName)
			{
				OrderAttributeName = orderAttributeName;
				OrderAttributeAscending = true;
                OrderAttributeString = GetRolesByNamesDataReader.attributeNames[(int)OrderAttributeName];
			}
		}
		#endregion OrderAttribute inner class

		#endregion colsRole enum

        // Returns the DB Table Column name that maps the enumerated Attribute
        public static string GetAttributeName(GetRolesByNamesDataReader.Attribute attribute)
        {
            return attributeNames[(int)attribute];
        }

		#region IDataReader Cleanup
        /// <summary>
        /// The null check covers Dispose running before Open has created a store.
        /// </summary>
        protected void Cleanup()
        {
			if (dsDefault != null) dsDefault.Dispose();
		}
		#endregion IDataReader Cleanup

		#region Initialize method
        private void Initialize()
        {
            m_Disposed = false;
            m_Closed = false;
            scmdbuf = "";

			// Same rule as the adapter: only a null transaction or one taken earlier from the slot
			// is replaced.
			if (Transaction == null || Transaction == m_SlotTransaction)
				Transaction = m_SlotTransaction = (IDbTransaction) System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(Vallevan.Data.VallevanTransaction.TransactionSlotName));
        }
		#endregion Initialize method

        Vallevan.Data.ReadWriteCommand cmRoleSelect3;
        private IDataReader RoleSelect3;
		Vallevan.Data.DataStore dsDefault;
		Vallevan.Data.ReadWriteConnection connDefault;
		string scmdbuf;
		bool m_Disposed;
		bool m_Closed;
    }
}
