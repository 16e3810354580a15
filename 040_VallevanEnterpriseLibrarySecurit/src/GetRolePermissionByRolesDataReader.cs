/*
 * Opens a forward-only reader over the role-permission rows for one application and a set of role
 * names, sorted by the Order list, from an Oracle database. Each Open creates a fresh data store,
 * settles the transaction, builds the same filtered join query as the data adapter and returns the
 * live IDataReader. The caller reads from it and then calls Dispose or Close on this object, which
 * closes the reader, the connection and the data store. Open may be called again afterwards, since
 * it clears the disposed flag.
 */
using System;
using System.Collections;
using System.Data;
using Vallevan.Data;
using Vallevan.Utils;
using Vallevan.EnterpriseLibrary.Security.Database.DataAdapters;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle
{
	public class GetRolePermissionByRolesDataReader : IDisposable
	{
		/// <summary>
		/// Order starts empty, so Open emits no ORDER BY until entries are added.
		/// </summary>
		public GetRolePermissionByRolesDataReader()
		{
			Init_order_Rolepermission();
			orderString = GetOrderString(Order, true);
			reverseOrderString = GetOrderString(Order, false);
		}

		/// <summary>
		/// Runs at the start of every Open. It rebuilds the order text from the current Order list,
		/// replaces any earlier data store with a new one, and clears m_Disposed so the next
		/// Dispose releases this store.
		/// </summary>
		private void init_reader()
		{
			Initialize();
			orderString = GetOrderString(Order, true);
			reverseOrderString = GetOrderString(Order, false);
			dsDefault = new DataStore(new Vallevan.Data.OracleHandler(), "System.Data.OracleClient", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
			m_Disposed = false;
			m_Closed = true;
		}
		#region Transaction Property

		[NonSerialized]
		private IDbTransaction daCurrentTransaction;
		private IDbTransaction m_SlotTransaction;

		public IDbTransaction Transaction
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
		#region method "Open"

		public IDataReader Open(string applicationId, string[] roleName)
		{
			init_reader();
			m_Closed = false;
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			scmdbuf = "SELECT TM1.RoleId, TM1.PermissionId, T2.VallevanObjectName, T2.PermissionName, T3.PermissionScope, T3.PermissionTypeDescription, T4.RoleName, T2.PermissionTypeId, T2.ApplicationId FROM (((RolePermission TM1 INNER JOIN Permission T2 ON T2.PermissionId = TM1.PermissionId) INNER JOIN PermissionType T3 ON T3.PermissionTypeId = T2.PermissionTypeId) INNER JOIN Role T4 ON T4.RoleId = TM1.RoleId)";
			scmdbuf += " WHERE (" + dsDefault.ValueList(roleName, "T4.RoleName IN (", ")") + ")";
			// An application id that trims to empty compares the column with a single space;
			// otherwise the value is quoted with its single quotes doubled.
			scmdbuf += @" and (T2.ApplicationId = " + (String.Compare((("" as string).TrimEnd(' ')), (StringUtil.RTrim(applicationId).TrimEnd(' ')), false, System.Globalization.CultureInfo.CurrentCulture) == 0 ? "' " : "'" + StringUtil.RTrim(StringUtil.StringReplace(applicationId, "'", "''"))) + "')";
			scmdbuf += orderString;
			scmdbuf = scmdbuf ?? "";
			cmRolePermissionSelect3 = connDefault.GetCommand(scmdbuf, false);
			cmRolePermissionSelect3.ErrorMask = cmRolePermissionSelect3.ErrorMask | ErrorMask.ControlErrorRowset;
			// Without a transaction the configured reader behavior applies; inside a transaction
			// the default behavior is used.
			RolePermissionSelect3 = cmRolePermissionSelect3.ExecuteReader(daCurrentTransaction == null ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);
			return RolePermissionSelect3;
		}

		/// <summary>
		/// The m_Disposed flag makes this run once per Open. The nested finally blocks close the
		/// connection and dispose the data store even when closing the reader throws.
		/// </summary>
		public void Dispose()
		{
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

		public void Close()
		{
			Dispose();
		}

		#endregion
		#region Order
		private string filterCondition;
		private string filterString;
		private string filterStringCond;
		private string orderString;
		private string reverseOrderString;

		private ArrayList orderArray;

		/// <summary>
		/// Same rule as in the data adapter: an empty list gives empty text, and passing false
		/// flips every entry's direction.
		/// </summary>
		public static string GetOrderString(ArrayList ListOrder, bool AscendingOrder)
		{
			string s = "", sep = "";

			if (ListOrder.Count > 0)
				sep = " ORDER BY ";

			foreach (OrderAttribute ord in ListOrder)
			{
				if (ord.OrderAttributeAscending == AscendingOrder)
					s += sep + " " + ord.OrderAttributeString;
				else
					s += sep + " " + ord.OrderAttributeString + " DESC";
				sep = ", ";
			}
			return s;
		}

		public ArrayList Order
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

		private void Init_order_Rolepermission()
		{
			Order = new ArrayList();
		}

		#endregion
		/// <summary>
		/// Indexed by Attribute value; a new enum member needs an entry at the same index.
		/// </summary>
		private static readonly string[] attributeNames = new string[] { "TM1.RoleId", "TM1.PermissionId", "T2.VallevanObjectName", "T2.PermissionName", "T3.PermissionScope", "T3.PermissionTypeDescription", "T4.RoleName" };
		#region GetAttributeName

		public static string GetAttributeName(Attribute attribute)
		{
			return attributeNames[(int)attribute];
		}
		#endregion
		/// <summary>
		/// The null check covers Dispose being called before any Open has created a store.
		/// </summary>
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
			dktmp_char2 = "";
			// A caller-set transaction that differs from the last slot value is kept; otherwise
			// the thread slot's current value replaces both fields.
			if (Transaction == null || Transaction == m_SlotTransaction)
				Transaction = m_SlotTransaction = (System.Data.IDbTransaction)System.Threading.Thread.GetData(
					System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
		}
		private string scmdbuf = "";
		private string dktmp_char2 = "";
		private bool m_Disposed = false;
		private bool m_Closed = false;

		private DataStore dsDefault;
		private ReadWriteConnection connDefault;

		private ReadWriteCommand cmRolePermissionSelect3;
		private System.Data.IDataReader RolePermissionSelect3;

		/// <summary>
		/// One ORDER BY entry, with its column expression resolved at construction; the
		/// one-argument constructor sorts ascending.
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

		public enum Attribute
		{
			RoleId = 0,
			PermissionId = 1,
			VallevanObjectName = 2,
			PermissionName = 3,
			PermissionScope = 4,
			PermissionTypeDescription = 5,
			RoleName = 6
		}
	}
}
