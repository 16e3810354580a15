/*
 * Runs the same role and user-name query as the fill adapter against Oracle, but returns an open
 * IDataReader instead of filling a data set, leaving the rows for the caller to read. Open resets
 * state and picks up the thread's slot transaction when needed. It then creates a new DataStore,
 * takes a connection and executes the query with the current Order as its ORDER BY. The caller
 * ends the read with Dispose or Close, which closes the reader, then the connection, then disposes
 * the DataStore.
 */
using System;
using System.Data;
using System.Resources;
using System.Collections;
using System.Threading;
using System.Configuration;
using Vallevan.Utils;
using Vallevan.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle {
    /// <summary>
    /// Database DataReader Method: GetUsersInRole
    /// </summary>
     /// <title>Database DataReader Class</title>
    /// <summary>
    /// This Data Access Component is used to read data from the DB
    /// using a DataReader object.
    /// Implements the Fill method for method GetUsersInRole
    /// It is used to retrieve the table RoleUser.
    /// </summary>
    /// <param name="roleName">roleName is the formal name of the role</param>
    /// <param name="userName">userName is the username of the user</param>
    public class GetUsersInRoleDataReader : IDisposable {
        /// <summary>
        /// Columns available for ordering. Each value indexes attributeNames, so UserName (0) maps
        /// to T3.UserName.
        /// </summary>
        public enum Attribute {
            UserName
        };
        /// <summary>
        /// One ORDER BY entry holding its direction and its SQL column text, which is looked up
        /// when the entry is constructed.
        /// </summary>
        public class OrderAttribute {
            public Attribute OrderAttributeName;
            public bool OrderAttributeAscending;
            public string OrderAttributeString;

            public OrderAttribute(Attribute orderAttributeName, bool orderAttributeAscending) {
                this.OrderAttributeName = orderAttributeName;
                this.OrderAttributeAscending = orderAttributeAscending;
                this.OrderAttributeString = attributeNames[(int)this.OrderAttributeName];
            }
            public OrderAttribute(Attribute orderAttributeName) {
                this.OrderAttributeName = orderAttributeName;
                this.OrderAttributeAscending = true;
                this.OrderAttributeString = attributeNames[(int)this.OrderAttributeName];
            }
        }
        
        //
        // Declaration Section
        //
    
        private static string [] attributeNames = 
                new string [] {
                                  "T3.UserName"
                              };
        /// <summary>
        /// Transaction for the connection. When it is null or equal to m_SlotTransaction,
        /// Initialize replaces it with the thread slot's transaction.
        /// </summary>
        private IDbTransaction daCurrentTransaction = null;
        private IDbTransaction m_SlotTransaction;
        private string filterCondition;
        private string filterString;
        private string filterStringCond;
        private string orderString;
        private string reverseOrderString;
        private ArrayList orderArray;
        private string scmdbuf;
        private string dktmp_char2;
        private string sWhereString;
        /// <summary>
        /// m_Disposed makes Dispose run its closing steps once per Open, and init_reader sets it
        /// back to false.
        /// </summary>
        private bool m_Disposed;
        private bool m_Closed;
        private DataStore dsDefault;
        private ReadWriteConnection connDefault;
        private ReadWriteCommand cmRoleUserSelect3;
        private IDataReader RoleUserSelect3;

        //
        // Construction Section
        //

        public GetUsersInRoleDataReader() {
            // Order starts empty, so no ORDER BY is added unless items are put into Order before
            // Open.
            Init_order_Roleuser();
            orderString = GetOrderString(Order, true);
            reverseOrderString = GetOrderString(Order, false);
        }
        /// <summary>
        /// Called by each Open. It rebuilds the order strings from the current Order list and
        /// creates a new DataStore, so an instance can be opened again after Dispose. m_Closed is
        /// set to true here and back to false by Open right after.
        /// </summary>
        private void init_reader() {
            Initialize();
            
            orderString = GetOrderString(Order, true);
            reverseOrderString = GetOrderString(Order, false);
            dsDefault = new DataStore((IDbmsHandler) new OracleHandler(), "System.Data.OracleClient", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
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
        /// <summary>
        /// roleName and userName go into the SQL text as in the fill adapter. Quotes are doubled,
        /// an empty role name is compared to a single space, an empty userName adds no filter and a
        /// null userName throws. The returned reader stays owned by this object and is closed by
        /// Dispose.
        /// </summary>
        public IDataReader Open (string roleName, string userName) {
            init_reader();
            m_Closed = false;

            connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
            scmdbuf = "SELECT T3.UserName, TM1.RoleId, TM1.UserId, T2.RoleName " + "FROM ((RoleUser TM1 INNER JOIN Role T2 ON T2.RoleId = TM1.RoleId)" + " INNER JOIN \"User\" T3 ON T3.UserId = TM1.UserId)";
            scmdbuf = scmdbuf + " WHERE (T2.RoleName = " + (StringUtil.RTrim((string)(roleName)).TrimEnd(' ') == "" ? "' " : "'" + StringUtil.RTrim(StringUtil.StringReplace((string)(roleName), (string)("'"), (string)("''")))) + "')";
            sWhereString = "";
            if ((userName.Length != 0))
            {
                sWhereString = sWhereString + " and (T3.UserName like '" + StringUtil.PadRight(StringUtil.RTrim(StringUtil.StringReplace((string)(userName), (string)("'"), (string)("''"))), (short)(255), "%") + "')";
            }
            scmdbuf = scmdbuf + sWhereString;
            if (orderString.TrimEnd() != "")
            {
                scmdbuf += orderString;
            }
            cmRoleUserSelect3 = connDefault.GetCommand(scmdbuf, false);
            cmRoleUserSelect3.ErrorMask = cmRoleUserSelect3.ErrorMask | ErrorMask.AutoRowLock;
            // Without a transaction the configured reader behaviour is used; inside one, the
            // default behaviour is used.
            RoleUserSelect3 = cmRoleUserSelect3.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
            return RoleUserSelect3;
        }
        /// <summary>
        /// Each step sits in a finally, so the connection is closed and the DataStore disposed even
        /// if closing the reader throws. Null members are skipped, so Dispose before any Open only
        /// sets the flag.
        /// </summary>
        public void Dispose () {
            if (!m_Disposed) {
                m_Disposed = true;
                try {
                    if (RoleUserSelect3 != null)
                        RoleUserSelect3.Close();
                } finally {
                    try {
                        if (connDefault != null)
                            connDefault.Close();
                    } finally {
                        Cleanup();
                    }
                }
            }
        }
        public void Close () {
            Dispose();
        }

        public ArrayList Order {
            get {
                return this.orderArray;
            }
            set {
                this.orderArray = value;
            }
        }
        /// <summary>
        /// Builds ORDER BY the same way as the adapter: an empty list gives an empty string, and
        /// false flips each entry's direction.
        /// </summary>
        public static string GetOrderString(ArrayList ListOrder, bool AscendingOrder) {
            string stringSort = "";
            string stringDel = "";
            if (ListOrder.Count > 0) {
                stringDel = " ORDER BY ";
            }
            foreach (OrderAttribute attribute in ListOrder) {
                if (attribute.OrderAttributeAscending == AscendingOrder) {
                    stringSort = stringSort + stringDel + " " + attribute.OrderAttributeString;
                } else {
                    stringSort = stringSort + stringDel + " " + attribute.OrderAttributeString + " DESC";
                }
                stringDel = ", ";
            }
            return stringSort;
        }

        private void Init_order_Roleuser() 
        {
            Order = new ArrayList();
        }
        public static string GetAttributeName(GetUsersInRoleDataReader.Attribute attribute) 
        {
            return attributeNames[(int)attribute];
        }

        //
        // Protected Services Section
        //

        protected void Cleanup() {
            // dsDefault stays null until the first Open.
            if (this.dsDefault != null)
                this.dsDefault.Dispose();
        }

        //
        // Private Services Section
        //

        private void Initialize() {
            m_Disposed = false;
            m_Closed = false;
            scmdbuf = "";
            dktmp_char2 = "";
            sWhereString = "";

            // The thread slot's transaction replaces the current one only when none is set or the
            // current one came from that slot.
            if (Transaction == null || Transaction == m_SlotTransaction) {
                Transaction = m_SlotTransaction = (IDbTransaction) Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
            }
        }
    }
}
