/*
 * Returns an open IDataReader over RoleUser rows joined to Role and User, matched by one role name
 * and one user name. Open builds a new data store and picks up a thread-slot transaction when none
 * is set. It then composes the SQL from the Filter text and the Order list, binds both names and
 * executes. The caller reads the result and then calls Close or Dispose, which closes the reader,
 * the connection and the data store in that order. Filter and Order must be set before Open to
 * affect the query.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections;
using System.Threading;
using Vallevan.Data;
using Vallevan.Utils;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;
using DataStoreDb2Impl = Vallevan.Data.DataStore;
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2 {
   public class IsUserInRoleDataReader : IDisposable
   {   
      #region PROCEDURE;_COMPONENT_
      // Isolation

      private IDbTransaction daCurrentTransaction;
      private IDbTransaction m_SlotTransaction;

      private string filterCondition;
      private string filterString;
      private string filterStringCond;
      private string orderString;
      private string reverseOrderString;
      private ArrayList orderArray;
      private string scmdbuf;
      String m_WhereString;

      bool m_Disposed;
      bool m_Closed;
      private DataStoreDb2Impl dsDefault;
      private ReadWriteConnection connDefault;
      // DataImpl statements
      private ReadWriteCommand cmRoleUserSelect3;
      private IDataReader RoleUserSelect3;

      /// <summary>
      /// Only an empty Order list is prepared here; no store or connection exists until Open, so
      /// Dispose before Open finds nothing to release.
      /// </summary>
      public IsUserInRoleDataReader()
      {
	     Init_order_Roleuser();

	     this.orderString = GetOrderString( Order, true);
	     this.reverseOrderString = GetOrderString( Order, false);
      }
      private void init_reader()
      {
         Initialize();
	     this.orderString = GetOrderString( Order, true);
	     this.reverseOrderString = GetOrderString( Order, false);	

	     // Every Open builds a new data store from Configuration.ConnectionString; m_Closed set
	     // here is immediately reset to false by Open.
	     dsDefault = new DataStoreDb2Impl(new Vallevan.Data.Db2Handler(), "IBM.Data.DB2", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName); m_Disposed = false;
	     m_Closed = true;
      }

      public IDbTransaction Transaction
      {
	     get
	     {
	        return daCurrentTransaction;
	     }
	     set
	     {
	        this.daCurrentTransaction = value;
	     }
      }

      public IDataReader Open(string roleName, string userName)
      {
         // Open creates the reader and the connection that Dispose releases; Dispose skips
         // whatever Open did not create.
         init_reader();

	     // we have not closed nor disposed this reader.
	     m_Closed = false;
	     connDefault =  this.dsDefault.GetReadWriteConnection(this.daCurrentTransaction);
         // Load Data from DataStore
         m_WhereString = " WHERE " + filterString + "  (T2.RoleName = ?) AND (T3.UserName = ?)";
	     // Example: with Order holding RoleName ascending, the text ends "...WHERE <filter>
	     // (T2.RoleName = ?) AND (T3.UserName = ?)  ORDER BY  T2.RoleName   FOR FETCH ONLY"; an
	     // empty Order adds no ORDER BY.
	     this.scmdbuf = "SELECT "
	       + GetAttributeName(Attribute.RoleName) + ", "
	       + GetAttributeName(Attribute.UserName) + ", "
	       + "TM1.RoleId, TM1.UserId FROM ((RoleUser TM1 "
	       + "INNER JOIN Role T2 "
	       + "ON T2.RoleId = TM1.RoleId) "
	       + "INNER JOIN User T3 "
	       + "ON T3.UserId = TM1.UserId)"
	       + m_WhereString + " " + orderString + "   FOR FETCH ONLY";
	     this.cmRoleUserSelect3 = connDefault.GetNewCommand(scmdbuf, false);
	     // The positional markers bind in order, index 0 to the role name and index 1 to the user
	     // name, each an ANSI string of size 255. Adding them is skipped when the command already
	     // carries parameters.
	     if (this.cmRoleUserSelect3.IDbCommand.Parameters.Count == 0) {
		    this.cmRoleUserSelect3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleName", DbType.AnsiString, 255));
		    this.cmRoleUserSelect3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("UserName", DbType.AnsiString, 255));
	     }
	     this.cmRoleUserSelect3.SetParameter(0, roleName);
	     this.cmRoleUserSelect3.SetParameter(1, userName);

	     this.cmRoleUserSelect3.ErrorMask |= Vallevan.Data.ErrorMask.RecordNotFoundWarning;
	     // Without a transaction, closing the returned reader also releases the connection; inside
	     // a transaction Default keeps the connection open for it.
	     this.RoleUserSelect3 = this.cmRoleUserSelect3.ExecuteReader((daCurrentTransaction == null) ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);

         return this.RoleUserSelect3;
      }

      public void Dispose()
      {
	     if (!m_Disposed)
	     {
	        m_Disposed = true; //set this true first in case exceptions occur.
	        // The nested finally blocks make the connection close and Cleanup run even when
	        // closing the reader or the connection throws.
	        try
	        {
		       if (this.RoleUserSelect3 != null)
		          this.RoleUserSelect3.Close();
	        }
	        finally
	        {	
		       try
		       {
			      if (this.connDefault != null)
			         this.connDefault.Close();
		       }
		       finally
		       {
			      Cleanup();
		       }
	        }
	     }
      }

      /// <summary>
      /// Close has no separate behaviour; it is Dispose.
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
      /// Example: for [RoleName ascending, UserName descending] and true this gives " ORDER BY
      /// T2.RoleName,  T3.UserName DESC"; for false each direction flips, giving " ORDER BY
      /// T2.RoleName DESC,  T3.UserName". An empty list gives "".
      /// </summary>
      public static string GetOrderString(System.Collections.ArrayList ListOrder, bool AscendingOrder)
      {
         string sOrder ="";
         string sComma = "";
		 if (ListOrder.Count > 0)
			sComma = " ORDER BY ";
		 foreach(OrderAttribute orderItem in ListOrder)
		 {
			if (orderItem.OrderAttributeAscending == AscendingOrder)
			   sOrder += sComma + " " + orderItem.OrderAttributeString;
			else
			   sOrder += sComma + " " + orderItem.OrderAttributeString + " DESC";
			sComma = ", ";
		 }
		 return sOrder;
      }

      public string Filter
      {
	     get
	     {
	        return filterCondition;
	     }
	     // The raw condition is kept for the getter, and the QueryHelper form is what Open puts
	     // after WHERE; a change applies on the next Open.
	     set
	     {
	        filterCondition = value;
	        filterString = QueryHelper.AddFilterString(filterCondition);
	     }
      }
      private void Init_order_Roleuser()
      {
	     this.Order = new ArrayList();
      }

      public static string GetAttributeName(Attribute attribute)
      {
	     return attributeNames[(int)attribute];
      }

      protected void Cleanup()
      {
	     if (this.dsDefault != null)
	        this.dsDefault.Dispose();
      }

      private void Initialize()
      {
	     m_Disposed = false;
	     m_Closed = false;
	     scmdbuf = "";
	     m_WhereString = "";
	     // An explicitly set Transaction is kept. If none is set, or the current one came from the
	     // slot earlier, it is read again from the named thread slot and may come back null.
	     if (this.Transaction == null || this.Transaction == m_SlotTransaction)
	     {
		    this.Transaction = m_SlotTransaction = (IDbTransaction)Thread.GetData(Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
	     }	   
      }

      /// <summary>
      /// Indexed by the Attribute enum value, so this order must match the enum: RoleName 0,
      /// UserName 1.
      /// </summary>
      private static string[] attributeNames = new string[] {"T2.RoleName", "T3.UserName"};

      /// <summary>
      /// The column text is looked up once, when the attribute is constructed; the single-argument
      /// constructor always sorts ascending.
      /// </summary>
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

      public enum Attribute : int
      {
	     RoleName = 0,
	     UserName = 1,
      }
   }
   #endregion
}
