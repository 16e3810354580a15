using System;
using System.Collections;
using Vallevan.Data;
using Vallevan.Utils;
using System.Resources;
using System.Threading;
using System.Data;
using Vallevan.EnterpriseLibrary;
using Vallevan.EnterpriseLibrary.Security;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;


namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle
{
    /// <summary>
    /// DataReader for the table 'Roleuser'. This class iterates over the records in the
    /// table applying a filtering cirterion defined as a filter attribute.
    /// </summary>
    public class InAdministratorRoleDataReader: IDisposable 
    {

		// Variables used to implement Filter and Order
		private String filterCondition;
		private String filterString;
		private String filterStringCond;
		private String orderString;
		private String reverseOrderString;
		private ArrayList orderArray;

        private IDbTransaction daCurrentTransaction;
        private IDbTransaction m_SlotTransaction;

		/// <value>Set the transaction used for all queries</value>
		public IDbTransaction Transaction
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

        private void init_reader()
        {
            Initialize();
		    // Order is still the list set by the constructor or caller, so any changes made before
		    // Open are applied here.
		    orderString = GetOrderString ( Order, true);
		    reverseOrderString = GetOrderString ( Order, false);

            // A new data store is created on every Open, so one reader instance can be reopened
            // after it is disposed.
            this.dsDefault = new Vallevan.Data.DataStore(new Vallevan.Data.OracleHandler(), "System.Data.OracleClient", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
            this.m_Disposed = false;
            this.m_Closed = true;
        }

        public InAdministratorRoleDataReader()
        {
            Init_order_Roleuser();
            orderString = GetOrderString ( Order, true);
            reverseOrderString = GetOrderString ( Order, false);
        }

        /// <summary>
        /// Executes the query associated with the Reader for a particular username
        /// </summary>
        public IDataReader Open(String userName)
        {
            init_reader();
            m_Closed = false;
            connDefault = this.dsDefault.GetReadWriteConnection(daCurrentTransaction);
            // As in the adapter, the filter text is placed directly before the fixed terms and
            // must carry its own trailing connector.
            this.m_WhereString = " WHERE " + filterString + "  (T2.RoleIsAdministrator = 1) AND (T3.UserName = :UserName)";
            this.scmdbuf = "SELECT T2.RoleIsAdministrator, T3.UserName, TM1.RoleId, TM1.UserId FROM ((RoleUser TM1 INNER JOIN Role T2 ON T2.RoleId = TM1.RoleId) INNER JOIN \"User\" T3 ON T3.UserId = TM1.UserId)" + this.m_WhereString +" " + orderString +"  ";
            cmRoleUserSelect3 = connDefault.GetCommand(scmdbuf,false); 
            // The bind variable is added only when the command has none, so a reused command does
            // not get a second one.
            if (cmRoleUserSelect3.IDbCommand.Parameters.Count == 0 )
            {
                cmRoleUserSelect3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserName", DbType.AnsiString, 255));
            }

            cmRoleUserSelect3.SetParameter(0 , userName );
            cmRoleUserSelect3.ErrorMask = cmRoleUserSelect3.ErrorMask | ErrorMask.IgnoreErrorRecord;
            // Outside a transaction the configured reader behaviour is used; inside one the
            // default behaviour keeps the connection open for the transaction.
            RoleUserSelect3 = cmRoleUserSelect3.ExecuteReader(daCurrentTransaction==null?Configuration.ReaderCommandBehavior:CommandBehavior.Default);
            // The caller reads rows from this reader and must call Dispose or Close afterwards to
            // release the reader, connection and store.
            return RoleUserSelect3;
        }

        /// <summary>
        /// Performs the Close action on the associated SQL Query.
        /// </summary>
        public void Dispose()
        {

            // The flag makes repeated Dispose or Close calls do nothing.
            if (!m_Disposed)
            {
                m_Disposed = true;
                // The nested finally blocks make sure the connection is closed and the store
                // disposed even if closing the reader throws.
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
                        Cleanup();
                    }
                }
            }
        }
        public void Close()
        {
            // Close and Dispose do the same thing.
            Dispose();
        }


		/// <value>Set the name of the sorting order to be applied in the queries</value>
		public ArrayList Order
		{
			get
			{
				return orderArray;
			}
			set
			{
				orderArray =  value;
			}
		}
        public class OrderAttribute
        {
            public Attribute OrderAttributeName;
            public bool OrderAttributeAscending;
            public string OrderAttributeString;

            #region Constructors

            public OrderAttribute(Attribute orderAttributeName, bool orderAttributeAscending)
            {
                OrderAttributeName = orderAttributeName;
                OrderAttributeAscending = orderAttributeAscending;
                // The enum value indexes attributeNames, so both must stay in the same order.
                OrderAttributeString = attributeNames[(int)OrderAttributeName];
            }

            public OrderAttribute(Attribute orderAttributeName)
            {
                OrderAttributeName = orderAttributeName;
                OrderAttributeAscending = true;
                OrderAttributeString = attributeNames[(int)OrderAttributeName];
            }

            #endregion
        }

        /// <summary>
        /// Generates a string of attributes ordered by the position in ListOrder.
        /// </summary>
        /// <param name="ListOrder">
        /// An object of type <code>System.Collections.ArrayList</code> which 
        /// contains the attributes in sort-priority and their ascending/descending order.
        /// </param>
        /// <param name="AscendingOrder">
        /// A boolean indicating if the order must be ascending or descending.
        /// </param>
        /// <returns>A string with the attributes ordered and the ascending or descending order.</returns>
        public static string GetOrderString(ArrayList ListOrder, bool AscendingOrder)
        {
            string strOrder = "";
            string Separator = "";

            if (ListOrder.Count > 0)
            {
                Separator = " ORDER BY ";
            }

            foreach (OrderAttribute objOrder in ListOrder)
            {
                if (objOrder.OrderAttributeAscending == AscendingOrder)
                {
                    // A column stays ascending only when its flag matches AscendingOrder; with
                    // false, every direction is reversed.
                    strOrder = strOrder + Separator + " " + objOrder.OrderAttributeString;
                }
                else
                {
                    strOrder = strOrder + Separator + " " + objOrder.OrderAttributeString + " DESC";
                }
                Separator = ", ";
            }
            return strOrder;
        }




		/// <value>Set the name of the filter to be applied in the queries</value>
		public String Filter
		{
			get
			{
				return filterCondition;
			}

			set
			{
				filterCondition =  value;
				filterString = QueryHelper.AddFilterString(filterCondition);

			}
		}

		private void Init_order_Roleuser()
		{
			Order = new ArrayList();
		}

        // Static methods for getting attribute names
        
        static string[] attributeNames = new string[2] {"T2.RoleIsAdministrator" ,"T3.UserName"};

        public static string GetAttributeName(Attribute attribute)
        {
            return attributeNames[(int)attribute];
        }


        public enum Attribute
        {
            RoleIsAdministrator ,
UserName ,
}



		protected void Cleanup()
		{
			if (dsDefault != null)
				dsDefault.Dispose();
		}


        private void Initialize()
        {
            m_Disposed = false;
            m_Closed = false;
            scmdbuf = "";
            m_WhereString = "";
            
            // When no transaction is set, the one in the named thread slot is used, which may be
            // null.
            if (Transaction == null || Transaction == m_SlotTransaction)
			{
				Transaction = m_SlotTransaction = (IDbTransaction)Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
			}
        }

        private bool m_Disposed;
        private bool m_Closed;
        private String scmdbuf;
        private String m_WhereString;

		private Vallevan.Data.DataStore dsDefault ;
		private ReadWriteConnection connDefault;

        private ReadWriteCommand cmRoleUserSelect3 ;
		private IDataReader RoleUserSelect3  ;

    }
}
