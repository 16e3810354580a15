/*
 * Opens a forward-only reader over the RolePermission, Permission, PermissionType and Role join,
 * filtered by role names and one application id and ordered by Order. Open resets state, rebuilds
 * the order strings, creates a new DataStore, gets a connection on the current transaction and
 * returns the executed reader. The caller reads it and then calls Dispose or Close. Dispose closes
 * the reader, then the connection, then disposes the store, with nested finally blocks so each
 * step runs even if an earlier one throws.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Resources;
using System.Data.OleDb;
using System.Collections;
using Vallevan.Data;
using Vallevan.Utils;
using Vallevan.Caching;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL
{
	/// <summary>
	///	This class is used to retrieve the RolePermission rows  as a DataReader
	/// </summary>
	public class GetRolePermissionByRolesDataReader: IDisposable
	{

	/// <summary>
	/// Transaction passed when the connection is requested; it stays null until the caller sets it
	/// or Initialize takes one from the thread slot.
	/// </summary>
	private IDbTransaction daCurrentTransaction = null;
	/// <summary>
	/// Last transaction taken from the thread slot, so Initialize can tell it apart from one the
	/// caller set.
	/// </summary>
	private IDbTransaction m_SlotTransaction;
	
	string filterCondition;
	string filterString;
	string filterStringCond;
	
	string orderString;
	string reverseOrderString;
    /// <summary>
    /// Starts empty, so the query has no ORDER BY until terms are added.
    /// </summary>
    private ArrayList orderArray;

		public GetRolePermissionByRolesDataReader()
		{
    	    Init_order_Rolepermission();
    	    orderString = GetOrderString(Order, true);
    	    reverseOrderString = GetOrderString(Order, false);
		}		

		private void init_reader()
		{
			// Runs on every Open, so flags, the order strings and the store are fresh for each
			// query.
			Initialize();

    	    orderString = GetOrderString(Order, true);
    	    reverseOrderString = GetOrderString(Order, false);

			// Each Open gets its own store, which Dispose later releases through Cleanup.
			dsDefault = new DataStore(new MySQLDriverHandler(), "MySQLDriverCS",
			    Configuration.ConnectionString,
				Vallevan.Data.VallevanTransaction.TransactionSlotName);
			m_Disposed = false;
			m_Closed = true;
		}	

		/// <summary>
		/// Gets or sets the transaction to be used when fetching data
		/// </summary>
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

		private string scmdbuf;
		
		// DataStore for the MySQL server
		private DataStore dsDefault;
		
		// Database Connections
		ReadWriteConnection connDefault;
		
		// Command
		ReadWriteCommand cmRolePermissionSelect3;
		
		// Data reader logic name
		IDataReader RolePermissionSelect3;

		/// <summary>
		/// Stops Dispose from running twice; init_reader clears it on the next Open.
		/// </summary>
		private bool m_Disposed;
		private bool m_Closed;
		
		public IDataReader Open(string applicationId, string[] roleName )
		{
			init_reader();
			m_Closed = false;
	        connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
	        scmdbuf = "SELECT T1.`RoleId`, T1.`PermissionId`, T2.`VallevanObjectName`, T2.`PermissionName`, T3.`PermissionScope`, T3.`PermissionTypeDescription`, T4.`RoleName`, T2.`PermissionTypeId`, T2.`ApplicationId` FROM (((`RolePermission` T1 INNER JOIN `Permission` T2 ON T2.`PermissionId` = T1.`PermissionId`) INNER JOIN `PermissionType` T3 ON T3.`PermissionTypeId` = T2.`PermissionTypeId`) INNER JOIN `Role` T4 ON T4.`RoleId` = T1.`RoleId`)";
	        scmdbuf += " WHERE (" + dsDefault.ValueList(roleName, "T4.`RoleName` IN (", ")") + ")";
	        // The application id goes in as a quoted literal, with backslashes doubled and then
	        // single quotes doubled.
	        scmdbuf += " and (T2.`ApplicationId` = '" + Vallevan.Utils.StringUtil.StringReplace(Vallevan.Utils.StringUtil.StringReplace(applicationId,"\\","\\\\"),"'","''") + "')";
	        // Appends the ORDER BY clause, or nothing when Order is empty.
	        scmdbuf += orderString;

        scmdbuf = (scmdbuf == null)? "" : scmdbuf;

	        cmRolePermissionSelect3 = connDefault.GetCommand(scmdbuf, false);

	        cmRolePermissionSelect3.ErrorMask |= ErrorMask.LogErrors;
	
			// Without a transaction the configured reader behavior is used; inside one,
			// CommandBehavior.Default is used.
			RolePermissionSelect3 = cmRolePermissionSelect3.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default );
			return RolePermissionSelect3;
		}
		public void Dispose()
		{
			// A second Dispose returns at once until the next Open resets the flag.
			if (!m_Disposed)
			{
				m_Disposed = true;
				try
				{
					if (RolePermissionSelect3 != null)
						RolePermissionSelect3.Close();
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
		
		/// <summary>
		/// Close does the same as Dispose.
		/// </summary>
		public void Close()
		{
			Dispose();
		}

		/// <summary>
		/// Gets or sets the order of the table to be used when fetching data
		/// </summary>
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
		/// Returns the string that will be appended to the Select statement
		///	to order the result rows
		/// </summary>
		public static string GetOrderString(ArrayList ListOrder, bool AscendingOrder)
		{
			string returnedOrderString = "";
			string orderSeparator = "";
			
			// Example: one RoleName term that is ascending, with AscendingOrder true, gives "
			// ORDER BY  T4.`RoleName`"; with false it ends in DESC.
			if (ListOrder.Count > 0)
			{
				orderSeparator= " ORDER BY ";
			}
			foreach ( GetRolePermissionByRolesDataReader.OrderAttribute orderAttribute in ListOrder)
			{
				if (orderAttribute.OrderAttributeAscending == AscendingOrder)
					returnedOrderString += orderSeparator + " " + orderAttribute.OrderAttributeString;
				else
					returnedOrderString += orderSeparator + " " + orderAttribute.OrderAttributeString + " DESC";
					
				orderSeparator= ", ";
			}
			return returnedOrderString;
		}

		private void Init_order_Rolepermission()
		{
	        Order = new ArrayList();
		}
		public enum Attribute
		{
			RoleId = 0,
			PermissionId = 1,
			VallevanObjectName = 2,
			PermissionName = 3,
			PermissionScope = 4,
			PermissionTypeDescription = 5,
			RoleName = 6,
		}
		
		public class OrderAttribute 
		{
			public Attribute OrderAttributeName;
			public bool OrderAttributeAscending;
			public string OrderAttributeString;
			
			public OrderAttribute( Attribute orderAttributeName, bool orderAttributeAscending)
			{
				OrderAttributeName =  orderAttributeName;
				OrderAttributeAscending = orderAttributeAscending;
				OrderAttributeString = attributeNames[(int)OrderAttributeName];
			}

			public OrderAttribute( Attribute orderAttributeName)
			{
				OrderAttributeName =  orderAttributeName;
				OrderAttributeAscending = true;
				OrderAttributeString = attributeNames[(int)OrderAttributeName];
			}
		}
		
		/// <summary>
		/// Column names by Attribute value, using the query's table aliases and backtick quoting;
		/// the order must match the Attribute enum.
		/// </summary>
		private static string[] attributeNames = {
			"T1." + '`' + "RoleId" + '`',
			"T1." + '`' + "PermissionId" + '`',
			"T2." + '`' + "VallevanObjectName" + '`',
			"T2." + '`' + "PermissionName" + '`',
			"T3." + '`' + "PermissionScope" + '`',
			"T3." + '`' + "PermissionTypeDescription" + '`',
			"T4." + '`' + "RoleName" + '`'
		};
		
		public static string GetAttributeName( Attribute attribute)
		{
			return attributeNames[(int)attribute];
		}
				
		/// <summary>
		/// Release the data
		/// </summary>
		protected void Cleanup()
		{
			// dsDefault is null when Dispose runs before any Open.
			if (dsDefault != null)
				dsDefault.Dispose();
		}
		private void Initialize()
		{
			m_Disposed = false;
			m_Closed = false;
			scmdbuf = "";
			// The thread-slot transaction is used only when none was set explicitly. It is read
			// again on later Open calls.
			if ( this.Transaction == null || this.Transaction == m_SlotTransaction)
			{
           		// GetData returns null when nothing is stored in the slot, which leaves
           		// Transaction null.
           		this.Transaction = m_SlotTransaction = (IDbTransaction)System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot( Vallevan.Data.VallevanTransaction.TransactionSlotName ));
			}
		}

	}
}
