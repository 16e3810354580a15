/*
 * Opens a forward-only IDataReader over the users of a named role, using the same RoleUser, Role
 * and User join, exact role match, optional user-name LIKE filter and Order-based sorting as the
 * adapter, but without caching or paging. Each Open creates a fresh DataStore and connection and
 * hands the live reader to the caller. Close or Dispose then closes the reader, then the
 * connection, then disposes the store.
 */
using System;
using System.Collections;
using System.Data;
using System.Resources;
using Vallevan;
using Vallevan.Utils;
using Vallevan.Data;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL
{
    public class GetUsersInRoleDataReader : IDisposable
    {
        #region Constructor
        /// <summary>
        /// Starts with an empty Order list; Open recomputes the order text, so Order may be set
        /// after construction.
        /// </summary>
        public GetUsersInRoleDataReader()
        {
            Init_order_Roleuser			        (							                		);
            orderString					        =   GetOrderString				    (Order, true);
            reverseOrderString			        =   GetOrderString				    (Order, false);
        }
        #endregion
        #region Attributes
        public enum Attribute
        {
            UserName
        }
        public class OrderAttribute
        {
            public Attribute                    OrderAttributeName;
            public bool                         OrderAttributeAscending;
            public string                       OrderAttributeString;
            public OrderAttribute(Attribute orderAttributeName,
                bool orderAttributeAscending)
            {
                OrderAttributeName              =   orderAttributeName;
                OrderAttributeAscending         =   orderAttributeAscending;
                OrderAttributeString            =   attributeNames[(int)OrderAttributeName];
            }
            public OrderAttribute(Attribute orderAttributeName)
            {
                OrderAttributeName              =   orderAttributeName;
                OrderAttributeAscending         =   true;
                OrderAttributeString            =   attributeNames[(int)OrderAttributeName];
            }
        }
        #endregion
        #region Properties
        /// <summary>
        /// Explicit transaction; when it is null or equal to the last slot value, Initialize takes
        /// the thread's slot transaction instead.
        /// </summary>
        public IDbTransaction Transaction
        {
            set
            {
                daCurrentTransaction		    =   value;
            }
            get
            {
                return daCurrentTransaction;
            }
        }
        #endregion
        #region Dispose & Constructor suppor methods
        /// <summary>
        /// Prepares one Open: resets fields, rebuilds the order text, creates a new DataStore and
        /// clears m_Disposed, so a later Dispose runs again.
        /// </summary>
        private void init_reader()
        {
            Initialize					        (							                		);
            orderString					        =   GetOrderString				    (Order, true);
            reverseOrderString			        =   GetOrderString				    (Order, false);
            dsDefault					        =   new DataStore			        (new MySQLDriverHandler(), "MySQLDriverCS", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
            m_Disposed					        =   false;
            m_Closed					        =   true;
        }
        /// <summary>
        /// Runs once per Open because the flag blocks repeats. The nested finally blocks make the
        /// connection close and the store disposal happen even when closing the reader throws.
        /// </summary>
        public void Dispose()
        {
            if ( ! m_Disposed)
            {
                m_Disposed					    =   true;
                try
                {
                    if (RoleUserSelect3 != null) RoleUserSelect3.Close		(							    							);
                }
                finally							
                {
                    try
                    {
                        if (connDefault != null) connDefault.Close		(							    							);
                    }
                    finally
                    {
                        Cleanup					(							    							);
                    }
                }
            }
        }
        #endregion
        #region DataReader methods
        /// <summary>
        /// Builds the filtered, ordered SELECT and returns its open reader. A null userName throws
        /// at the Length check; an empty one drops the user filter.
        /// </summary>
        public IDataReader Open
        (
            string roleName,
            string userName
        )
        {
            init_reader										            	    (															    );
            m_Closed							        =   false;
            connDefault						            =   dsDefault.GetReadWriteConnection    	(daCurrentTransaction						);
            scmdbuf							            =   "SELECT T3.`UserName`, T1.`RoleId`, T1.`UserId`" + ", T2.`RoleName` FROM ((`RoleUser` T1 INNER JOIN " + "`Role` T2 ON T2.`RoleId` = T1.`RoleId`) INNER JOIN `User`" + " T3 ON T3.`UserId` = T1.`UserId`)";
            scmdbuf							            +=  " WHERE (T2.`RoleName` = '" + EscapeLiteral(roleName) + "')";
            sWhereString					            =   "";
            if (userName.Length != 0)
            {
                // The user name is escaped, right-trimmed and padded with '%' to a width of 255,
                // so the LIKE pattern ends in wildcards.
                sWhereString					        +=  " and (T3.`UserName` like " + "'" + Vallevan.Utils.StringUtil.PadRight(StringUtil.RTrim(EscapeLiteral(userName)), 255, "%") + "'" + ")";
            }
                
            scmdbuf						                +=  sWhereString;
            if (orderString.TrimEnd(' ') != "".TrimEnd(' '))
            {
                scmdbuf						            +=  orderString;
            }
            
            cmRoleUserSelect3				            =   connDefault.GetCommand				(scmdbuf, false);
            cmRoleUserSelect3.ErrorMask		            |=  ErrorMask.SuppressDataNotFoundMessage;
            // Without a transaction the configured reader behavior is used; inside a transaction
            // the default behavior is used.
            RoleUserSelect3					            =   cmRoleUserSelect3.ExecuteReader     (daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
            return RoleUserSelect3;
        }
        #endregion
        #region IDataAdapter Members


        /// <summary>
        /// Same as Dispose.
        /// </summary>
        public void Close()
        {
            Dispose();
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
        /// Same rules as the adapter: the first key is prefixed with ' ORDER BY ', later ones with
        /// ', ', and ' DESC' is added when a key's direction differs from AscendingOrder.
        /// </summary>
        public static string GetOrderString(ArrayList ListOrder, bool AscendingOrder)
        {
            string sOrderString = "";
            string sOrder = "";

            if (ListOrder.Count > 0)
            {
                sOrder = " ORDER BY ";
            }
            foreach (OrderAttribute attrib in ListOrder)
            {
                if (attrib.OrderAttributeAscending == AscendingOrder)
                {
                    sOrderString += sOrder + " " + attrib.OrderAttributeString;
                }
                else
                {
                    sOrderString += sOrder + " " + attrib.OrderAttributeString + " DESC";
                }

                sOrder = ", ";
            }

            return sOrderString;
        }
        #endregion
        #region Internal procedures and functions
        private void Init_order_Roleuser()
        {
            Order							            =   new ArrayList(									);
        }

        /// <summary>
        /// Doubles backslashes, then single quotes, before the value is placed inside a quoted SQL
        /// literal.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return StringUtil.StringReplace(StringUtil.StringReplace(value, "\\", "\\\\"), "'", "''");
        }
        #endregion
        #region Miscellaneous
        public static string GetAttributeName(Attribute attribute)
        {
            return attributeNames[(int)attribute];
        }

        #endregion
        #region Cleanup procedures
        /// <summary>
        /// The null check covers a Dispose before any Open, when no DataStore exists yet.
        /// </summary>
        protected void Cleanup()
        {
            if (dsDefault != null) dsDefault.Dispose();
        }
        #endregion
        #region Variable declarations
        /// <summary>
        /// SQL column text for each Attribute value, in enum order.
        /// </summary>
        private static readonly string[] attributeNames = { "T3.`UserName`" };
        private System.Data.IDbTransaction daCurrentTransaction;
        private System.Data.IDbTransaction m_SlotTransaction;
        private string filterCondition;
        private string filterString;
        private string filterStringCond;
        private string orderString;
        private string reverseOrderString;
        private ArrayList orderArray;
        private string scmdbuf;
        private string sWhereString;
        private bool m_Disposed;
        private bool m_Closed;
        private DataStore dsDefault;
        private ReadWriteConnection connDefault;
        private ReadWriteCommand cmRoleUserSelect3;
        private IDataReader RoleUserSelect3;
        /// <summary>
        /// Resets the per-call fields and picks the transaction: a caller-set one that differs from
        /// the last slot value is kept, otherwise the thread's named data slot is read again.
        /// </summary>
        private void Initialize()
        {
            #region Variable initialization
            m_Disposed					=   false;
            m_Closed					=   false;
            scmdbuf						=   "";
            sWhereString				=   "";
            #endregion
            #region Preamble
            if ( Transaction == null || Transaction == m_SlotTransaction )
            {
                Transaction					=   m_SlotTransaction = (System.Data.IDbTransaction)System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
            }
            #endregion
        }
        #endregion
    }
}
