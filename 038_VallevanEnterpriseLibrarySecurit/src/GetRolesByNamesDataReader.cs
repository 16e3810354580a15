/*
 * Returns an open data reader over the Role rows whose RoleName is in a given list, leaving the
 * reading to the caller. Open calls init_reader, which refreshes the transaction from the thread
 * slot, rebuilds the order strings and creates a fresh DataStore. It then runs the same IN query
 * the adapter uses. Dispose or Close releases the reader, the connection and the DataStore in that
 * order, and because Open clears m_Disposed, this happens once after each Open.
 */
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries {
   using System;
   using System.Data;
   using Vallevan.Caching;
   using Vallevan.Data;
   using Vallevan.Utils;
   using Vallevan.EnterpriseLibrary;
   using Vallevan.EnterpriseLibrary.Security.Database.DataSets;

   public class GetRolesByNamesDataReader : System.IDisposable {
      private IDbTransaction daCurrentTransaction;
      private IDbTransaction m_SlotTransaction;
      private string filterCondition;
      private string filterString;
      private string filterStringCond;
      private string orderString;
      private string reverseOrderString;
      private System.Collections.ArrayList orderArray;

      private string scmdbuf;
      /// <summary>
      /// Null until the first Open; Cleanup checks for that, so disposing before any Open releases
      /// nothing.
      /// </summary>
      DataStore dsDefault;
      private bool m_Disposed;
      private bool m_Closed;
      private ReadWriteConnection connDefault;
      private ReadWriteCommand cmRoleSelect3;
      private IDataReader RoleSelect3;

      private static string[] attributeNames = new string[]
      {
         "RoleId"
      };

      public enum Attribute
      {
         RoleId
      }

      /// <summary>
      /// One entry of the Order list; the column text is taken from attributeNames when it is
      /// constructed.
      /// </summary>
      public class OrderAttribute
      {
         public Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries.GetRolesByNamesDataReader.Attribute OrderAttributeName;
         public bool OrderAttributeAscending;
         public string OrderAttributeString;

         public OrderAttribute ( Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries.GetRolesByNamesDataReader.Attribute orderAttributeName , bool orderAttributeAscending )
         {
            OrderAttributeName = orderAttributeName;
            OrderAttributeAscending = orderAttributeAscending;
            OrderAttributeString = attributeNames[(int) OrderAttributeName];
         }
         public OrderAttribute ( Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries.GetRolesByNamesDataReader.Attribute orderAttributeName )
         {
            OrderAttributeName = orderAttributeName;
            OrderAttributeAscending = true;
            OrderAttributeString = attributeNames[(int) OrderAttributeName];
         }
      }

      public GetRolesByNamesDataReader ( )
      {
         Init_order_Role();
         orderString = GetOrderString(Order , true);
         reverseOrderString = GetOrderString(Order , false);
      }

      /// <summary>
      /// Runs on every Open, so each Open works on its own DataStore and its current Order, and a
      /// following Dispose releases again.
      /// </summary>
      private void init_reader() {

       Initialize();
         orderString = GetOrderString(Order , true);
         reverseOrderString = GetOrderString(Order , false);
       dsDefault = new DataStore(new ISeriesOleDbHandler() , "System.Data.OleDb" , Configuration.ConnectionString , VallevanTransaction.TransactionSlotName);
       m_Disposed = false;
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
            daCurrentTransaction = value;
         }
      }

      public IDataReader Open( string[] roleName)
      {
         init_reader();
         m_Closed = false;

         connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

         scmdbuf = "SELECT" + " RoleId" + ", RoleName" + " FROM Role" ;
         // The condition text is produced by dsDefault.ValueList from roleName, with "RoleName IN
         // (" and ")" as the surrounding text.
         scmdbuf = scmdbuf + " WHERE (" + dsDefault.ValueList(roleName , "RoleName IN (" , ")") + ")";
         scmdbuf += orderString ;
         scmdbuf += " FOR FETCH ONLY" ;
         cmRoleSelect3 = connDefault.GetNewCommand(scmdbuf , false);
         cmRoleSelect3.ErrorMask = cmRoleSelect3.ErrorMask | ErrorMask.EndOfFile;
         // Without a transaction, Configuration.ReaderCommandBehavior is passed; inside a
         // transaction, 0 is passed instead.
         RoleSelect3 = cmRoleSelect3.ExecuteReader((Transaction == null) ? Configuration.ReaderCommandBehavior : 0);

         // The caller must call Dispose or Close to release the reader, the connection and the
         // DataStore.
         return RoleSelect3;
      }

      /// <summary>
      /// m_Disposed is set first, so a repeated call does nothing. The nested finally blocks make
      /// the connection close and Cleanup still run if an earlier Close throws.
      /// </summary>
      public void Dispose()
      {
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
                            if (connDefault != null) connDefault.Close();
                        }
                        finally
                        {
                            Cleanup();
                        }
                    }
                }
      }

      public void Close() {
         Dispose();
      }

      public System.Collections.ArrayList Order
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
      /// Same construction as the adapter's version; Open uses only the ascending string.
      /// </summary>
      public static string GetOrderString ( System.Collections.ArrayList ListOrder , bool AscendingOrder )
      {
         string orderStr = "";
         string prefix = "";
         if ( ListOrder.Count > 0 )
         {
            prefix = " ORDER BY ";
         }
         foreach ( OrderAttribute attribute in ListOrder )
         {
            if ( attribute.OrderAttributeAscending == AscendingOrder )
            {
               orderStr = orderStr + prefix + " " + attribute.OrderAttributeString;
            }
            else
            {
               orderStr = orderStr + prefix + " " + attribute.OrderAttributeString + " DESC";
            }
            prefix = ", ";
         }
         return orderStr;
      }

      private void Init_order_Role ()
      {
         this.Order = new System.Collections.ArrayList();

      }

      public static string GetAttributeName ( GetRolesByNamesDataReader.Attribute attribute )
      {
         return attributeNames[(int) attribute];
      }
      protected void Cleanup() {
            if (dsDefault != null) dsDefault.Dispose();
      }
      private void Initialize ( ) {
            this.m_Disposed = false;
            this.m_Closed = false;
            this.scmdbuf = "";

       // The thread slot's transaction is re-read when none is set or the current one came from
       // the slot; a different transaction set by the caller is kept.
       if (Transaction == null || Transaction == m_SlotTransaction) {
         Transaction = m_SlotTransaction = (System.Data.IDbTransaction) System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
       }
      }

   }

}
