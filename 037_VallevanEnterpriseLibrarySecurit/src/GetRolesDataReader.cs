/*
 * Opens a forward-only reader over one user's role rows in a DB2 database and leaves reading the
 * rows to the caller. Open resets state, creates a new data store and connection, builds the
 * SELECT from Filter and Order, binds the user name and returns the provider's reader. Dispose, or
 * Close which calls it, closes the reader and the connection and disposes the store. m_Disposed
 * makes a second call do nothing, and the next Open clears it again.
 */
using System;
using System.Data;
using System.Resources;
using System.Threading;
using System.Collections;
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2 
{
    public class GetRolesDataReader : IDisposable
    {
        /// <summary>
        /// No data store is created here; Open creates one on each call.
        /// </summary>
        public GetRolesDataReader() 
        {
            Init_order_Roleuser();
            orderString = GetOrderString(Order, true);
            reverseOrderString = GetOrderString(Order, false);
        }

        /// <summary>
        /// Runs at the start of each Open. It recomputes the order strings from the current Order
        /// and creates a fresh data store, so Filter and Order changes made after construction
        /// apply.
        /// </summary>
        private void init_reader()
        {
            this.Initialize();
            orderString = GetOrderString(Order, true);
			reverseOrderString = GetOrderString(Order, false);
            dsDefault = new Vallevan.Data.DataStore(new Vallevan.Data.Db2Handler(),"IBM.Data.DB2" , Configuration.ConnectionString , Vallevan.Data.VallevanTransaction.TransactionSlotName);
            m_Disposed = false;
            m_Closed = true;
        }

        public IDbTransaction Transaction
        {
            get { return daCurrentTransaction; }
            set { daCurrentTransaction = value; }
        }

		public enum Attribute 
		{
			RoleName
			// If adding attributes here, do not forget to update attributeNames array below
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
                OrderAttributeString = attributeNames[(int)OrderAttributeName];
            }

            public OrderAttribute(Attribute orderAttributeName)
            {
                OrderAttributeName = orderAttributeName;
                OrderAttributeAscending = true;
                OrderAttributeString = attributeNames[(int)OrderAttributeName];
            }
        }

        private IDbTransaction daCurrentTransaction;
        private IDbTransaction m_SlotTransaction;
        private string filterCondition;
        private string filterString;
        private string filterStringCond;
        private string orderString;
        private string reverseOrderString;
        private ArrayList orderArray;

        private Vallevan.Data.DataStore dsDefault;
        private Vallevan.Data.ReadWriteConnection connDefault;
        private Vallevan.Data.ReadWriteCommand cmRoleUserSelect3;
        private IDataReader RoleUserSelect3;

        /// <summary>
        /// The returned reader belongs to this object, and disposing this object closes it along
        /// with the connection.
        /// </summary>
        public IDataReader Open(String userName)
        {
			init_reader();
            m_Closed = false;
            connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
            {
                m_WhereString = " WHERE " + filterString + "  T3.UserName = ?";
                // No paging is applied. Every row matching the filter and user name is returned in
                // the order given by Order.
                scmdbuf = "SELECT T2.RoleName, TM1.RoleId, TM1.UserId, T3.UserName FROM ((RoleUser TM1 INNER JOIN Role T2 ON T2.RoleId = TM1.RoleId) INNER JOIN User T3 ON T3.UserId = TM1.UserId)" + m_WhereString + " " + orderString + "   FOR FETCH ONLY";
                cmRoleUserSelect3 = connDefault.GetNewCommand(scmdbuf,false);
                if (cmRoleUserSelect3.IDbCommand.Parameters.Count == 0)
                {
                    cmRoleUserSelect3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("userName",  DbType.AnsiString, 255));
                }
                cmRoleUserSelect3.SetParameter(0, userName);
                cmRoleUserSelect3.ErrorMask = cmRoleUserSelect3.ErrorMask | Vallevan.Data.ErrorMask.SQL_NO_RECORDS_FOUND;
                // Configuration.ReaderCommandBehavior is used only when no transaction is
                // attached; with a transaction the Default behavior is used.
                RoleUserSelect3 = cmRoleUserSelect3.ExecuteReader(this.daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default );
            }
        
            return RoleUserSelect3;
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
        /// Terms whose direction matches AscendingOrder are written plain and the others get DESC.
        /// An empty list yields an empty string.
        /// </summary>
        public static string GetOrderString(ArrayList ListOrder, Boolean AscendingOrder)
        {
            string sResult = "";
            string sPrefix = "";
            if (ListOrder.Count > 0)
            {
                sPrefix = " ORDER BY ";
            }

            foreach (OrderAttribute myOrderAttribute in ListOrder)
            {
                if (myOrderAttribute.OrderAttributeAscending == AscendingOrder)
                {
                    sResult = sResult + sPrefix + " " + myOrderAttribute.OrderAttributeString;
                }
                else
                    sResult = sResult + sPrefix + " " + myOrderAttribute.OrderAttributeString + " DESC";

                sPrefix = ", ";
            }
            return sResult;
        }

        
        #region IDisposable Members
        private bool m_Disposed;
        private bool m_Closed;

        /// <summary>
        /// Runs once; the nested finally blocks still close the connection and dispose the store
        /// when closing the reader throws. Calling it before Open skips the reader and connection,
        /// which are still null.
        /// </summary>
        public void Dispose()
        {
            if(!m_Disposed)
            {
                m_Disposed = true;
                try
                {
					if (RoleUserSelect3 != null)
						RoleUserSelect3.Close();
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
                        this.Cleanup();
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Acts the same as Dispose. A closed reader can be opened again, because Open resets
        /// m_Disposed.
        /// </summary>
        public void Close()
        {
            this.Dispose();
        }
        
        
        private string scmdbuf;
        private string m_WhereString;

        public string Filter
		{
			get
			{
				return filterCondition;
			}
			set
			{
				filterCondition = value;
                filterString = Vallevan.Data.QueryHelper.AddFilterString(filterCondition);
            }
		}

		private void Init_order_Roleuser()
		{
			Order = new ArrayList();
		}

        /// <summary>
        /// Indexed by the numeric value of Attribute, so each enum member needs an entry at the
        /// same position.
        /// </summary>
        private static string[] attributeNames = new string[] { "T2.RoleName" };

        public static string GetAttributeName(Attribute attribute)
        {
            return attributeNames[(int)attribute];
        }

        
        /// <summary>
        ///Initializes class instance's properties
        /// </summary>
        private void Initialize()
        {
            m_Disposed = false;
			m_Closed = false;
            scmdbuf = "";
            m_WhereString = "";
            
            // The thread slot's transaction is taken only when none is set or the current one came
            // from that slot, so an explicitly assigned transaction is kept.
            if(Transaction == null || Transaction == m_SlotTransaction)
            {
                Transaction = m_SlotTransaction = (IDbTransaction) System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(Vallevan.Data.VallevanTransaction.TransactionSlotName));
            }
        }

		/// <summary>
		/// The null check covers Dispose being called before any Open, when no store exists yet.
		/// </summary>
		protected void Cleanup()
        {
            if (dsDefault != null)
                dsDefault.Dispose();
        }
    }
}
