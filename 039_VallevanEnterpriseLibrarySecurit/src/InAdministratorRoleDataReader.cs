/*
 * Runs the administrator-role query for one user name on MySQL and hands the open IDataReader to
 * the caller, who reads the rows directly. Each Open builds a fresh data store and connection
 * through init_reader and picks up the thread-slot transaction when no explicit one is set. It
 * also applies the current Filter and Order. Dispose, or Close, closes the reader, then the
 * connection, then disposes the data store. The caller must call it once reading is done.
 */
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL
{
    /// <summary>
    /// The IInAdministratorRoleDataReader implementation for the DBMS MySQL.
    /// </summary>
    public class InAdministratorRoleDataReader :
        System.IDisposable
    {

        private System.Data.IDbTransaction                daCurrentTransaction;
        /// <summary>
        /// Transaction last taken from the thread's named data slot; Initialize compares against it
        /// to keep an explicitly set transaction.
        /// </summary>
        private System.Data.IDbTransaction                m_SlotTransaction;
        private string                          filterCondition;
        private string                          filterString;
        private string                          filterStringCond;
        private string                          orderString;
        private string                          reverseOrderString;
        private System.Collections.ArrayList    orderArray;
        private string          scmdbuf;
        private string          m_WhereString;
        /// <summary>
        /// Guards Dispose so a second call closes nothing again; Initialize clears it, so the
        /// object can be opened again after disposal.
        /// </summary>
        private bool            m_Disposed;
        private bool            m_Closed;

        private Vallevan.Data.DataStore dsDefault;

        private Vallevan.Data.ReadWriteConnection connDefault;

        private Vallevan.Data.ReadWriteCommand cmRoleUserSelect3;
        private System.Data.IDataReader                RoleUserSelect3;

        #region public InAdministratorRoleDataReader
        /// <summary>
        /// Constructor.
        /// </summary>
        public InAdministratorRoleDataReader()
        {
            // Order starts empty, so both order strings start as "".
            Init_order_Roleuser();
            orderString = GetOrderString(this.Order, true);
            reverseOrderString = GetOrderString(this.Order, false);
        }

        private void init_reader()
        {
            // Initialize runs first so Transaction is resolved from the thread slot before Open
            // asks for the connection.
            Initialize();
            orderString = GetOrderString(this.Order, true);
            reverseOrderString = GetOrderString(this.Order, false);
            // A new data store is created on every Open, and the order strings are recomputed, so
            // Order changes made after construction take effect.
            dsDefault = new Vallevan.Data.DataStore(new Vallevan.Data.MySQLDriverHandler(), "MySQLDriverCS", Configuration.ConnectionString, Vallevan.Data.VallevanTransaction.TransactionSlotName);
            m_Disposed = false;
            m_Closed = true;

        }

        /// <summary>
        /// The current active transaction.
        /// </summary>
        public System.Data.IDbTransaction Transaction
        {
            get
            {
                return this.daCurrentTransaction;
            }
            set
            {
                this.daCurrentTransaction = value;
            }
        }

        #endregion

        #region public IInAdministratorRoleDataReader

        /// <summary>
        /// Retrieves the requested records.
        /// </summary>
        /// <param name="userName">The user name.</param>
        public System.Data.IDataReader Open(string userName)
        {
            init_reader();
            // init_reader leaves m_Closed true; it becomes false here once opening starts.
            m_Closed = false;

            this.connDefault = dsDefault.GetReadWriteConnection(this.daCurrentTransaction);

            // filterString is placed verbatim ahead of the fixed conditions: administrator role
            // and user name equal to @UserName.
            m_WhereString = " WHERE " + this.filterString + "  (T2.`RoleIsAdministrator`) AND (T3.`UserName` = @UserName)";

            // No LIMIT clause, so every matching row is returned in orderString order.
            this.scmdbuf = "SELECT T2.`RoleIsAdministrator`, T3.`UserName`, T1.`RoleId`, T1.`UserId` FROM ((`RoleUser` T1 INNER JOIN `Role` T2 ON T2.`RoleId` = T1.`RoleId`) INNER JOIN `User` T3 ON T3.`UserId` = T1.`UserId`)" + m_WhereString + " " + orderString + "  ";

            this.cmRoleUserSelect3 = this.connDefault.GetCommand(this.scmdbuf, false);

            #region parameters
            // The parameter is added only when the command has none; otherwise only its value is
            // replaced.
            if (this.cmRoleUserSelect3.IDbCommand.Parameters.Count == 0)
            {
                this.cmRoleUserSelect3.IDbCommand.Parameters.Add(this.dsDefault.GetDbParameter("@UserName", System.Data.DbType.AnsiString));
            }

            this.cmRoleUserSelect3.SetParameter(0, userName);
            #endregion

            this.cmRoleUserSelect3.ErrorMask |= Vallevan.Data.ErrorMask.External;

            // Without a transaction the configured Configuration.ReaderCommandBehavior is used;
            // inside a transaction CommandBehavior.Default is passed.
            RoleUserSelect3 = this.cmRoleUserSelect3.ExecuteReader(daCurrentTransaction == null? Configuration.ReaderCommandBehavior : System.Data.CommandBehavior.Default);
            // The returned reader stays on this object's connection until Dispose or Close runs.
            return RoleUserSelect3;
        }

        #endregion

        #region public IDisposable
        public void Dispose()
        {
            if (!m_Disposed)
            {
                m_Disposed = true;
                // The nested finally blocks close the connection even if closing the reader
                // throws. They also dispose the data store even if closing the connection throws.
                try
                {
                    if (RoleUserSelect3 != null)
                        RoleUserSelect3.Close();
                }
		        finally
		        {
			        try
			        {
			        // Before any Open the reader, connection and store are all null, so Dispose
			        // then does nothing.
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
        #endregion

        public void Close()
        {
            // Close behaves exactly like Dispose.
            this.Dispose();
        }

        /// <summary>
        /// The order in which the results are returned.
        /// </summary>
        public System.Collections.ArrayList Order
        {
            get
            {
                return this.orderArray;
            }
            set
            {
                this.orderArray = value;
            }
        }

        /// <summary>
        /// Returns a string representing the generated order statement.
        /// </summary>
        /// <param name="ListOrder">Array of attributes representing the order fields.</param>
        /// <param name="AscendingOrder">True if the order's ascending.</param>
        public static string GetOrderString(System.Collections.ArrayList ListOrder, bool AscendingOrder)
        {
            string orderString = "";
            string delimiter = "";

            if (ListOrder.Count > 0)
            {
                delimiter = " ORDER BY ";
            }

            // Items whose direction differs from AscendingOrder get DESC; an empty Order yields ""
            // and no ORDER BY clause.
            foreach (OrderAttribute orderAttribute in (OrderAttribute[]) ListOrder.ToArray(typeof(OrderAttribute)))
            {
                if (orderAttribute.OrderAttributeAscending == AscendingOrder)
                {
                    orderString = orderString + delimiter + " " + orderAttribute.OrderAttributeString;
                }
                else
                {
                    orderString = orderString + delimiter + " " + orderAttribute.OrderAttributeString + " DESC";
                }
                delimiter = ", ";
            }
            return orderString;
        }

        /// <summary>
        /// The filtering string (comma separated).
        /// </summary>
        public string Filter
        {
            get
            {
                return this.filterCondition;
            }
            set
            {
                this.filterCondition = value;
                // filterString is read by Open, so Filter must be set before Open to affect the
                // query.
                this.filterString = Vallevan.Data.QueryHelper.AddFilterString(this.filterCondition);
            }
        }

        private void Init_order_Roleuser()
        {
            this.Order = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Translates an enumerated attribute into a string.
        /// </summary>
        /// <param name="attribute">The attribute the name is returned for.</param>
        public static string GetAttributeName(Attribute attribute)
        {
            // The enum value indexes attributeNames, so both must list the attributes in the same
            // order.
            return attributeNames[(int)attribute];
        }

        protected void Cleanup()
        {
            // dsDefault is null until the first Open, hence the check.
            if (this.dsDefault != null)
                this.dsDefault.Dispose();
        }

        /// <summary>
        /// Initializes the private variables.
        /// </summary>
        private void Initialize()
        {
            m_Disposed = false;
            m_Closed = false;
            scmdbuf = "";
            m_WhereString = "";

            // A null Transaction, or one still equal to the last slot transaction, is replaced by
            // the current slot value; an explicit one is kept.
            if (this.Transaction == null || this.Transaction == m_SlotTransaction)
            {
                this.Transaction = m_SlotTransaction = (System.Data.IDbTransaction)System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(Vallevan.Data.VallevanTransaction.TransactionSlotName));
            }
        }


        #region Order support.
        /// <summary>
        /// The enumeration of available SortableAttribute attributes.
        /// </summary>
        public enum Attribute
        {
            RoleIsAdministrator,
            UserName
        }

        /// <summary>
        /// Column expressions use the T2 and T3 aliases of the Open query and must follow the order
        /// of Attribute.
        /// </summary>
        private static string[] attributeNames = { "T2.`RoleIsAdministrator`", "T3.`UserName`" };

        /// <summary>
        /// A single sort attribute.
        /// </summary>
        public class OrderAttribute
        {
            public Attribute OrderAttributeName;
            public bool OrderAttributeAscending;
            public string OrderAttributeString;

            public OrderAttribute(Attribute orderAttributeName,
                bool orderAttributeAscending)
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
        }
        #endregion
    }
}
