/*
 * Reads role-permission links for one application from MySQL and loads them into a two-table typed
 * data set: one row per distinct role name, and under it one row per permission of that role. Each
 * Fill or FillPage call first asks the library cache for a result stored under the role,
 * permission and application arguments. On a miss it resets state with Initialize, opens a
 * connection through the data store, copies the arguments into fields, rebuilds the ORDER BY text,
 * runs executePrivate and then caches the set. Grouping in executePrivate depends on rows arriving
 * sorted by role name.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL
{
	public class GetRolePermissionDataAdapter
		: System.Data.IDataAdapter,
		Vallevan.EnterpriseLibrary.Security.Database.DataSets.IGetRolePermissionDataAdapter
	{

		/// <summary>
		/// Target set that executePrivate and the AddRow helpers write into; every Fill and
		/// FillPage assigns it before the query runs.
		/// </summary>
		private Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetRolePermissionDataSet GetRolePermissionSet;

		private System.Data.IDbTransaction daCurrentTransaction;
		/// <summary>
		/// Remembers the transaction Initialize took from the thread slot, so a later Initialize
		/// can tell a slot transaction from one the caller set through Transaction.
		/// </summary>
		private System.Data.IDbTransaction m_SlotTransaction;

		public System.Data.IDbTransaction Transaction
		{
			get { return daCurrentTransaction; }
			set { daCurrentTransaction = value; }
		}
		/// <summary>
		/// List of OrderAttribute items that GetOrderString turns into the ORDER BY clause; Fill
		/// and FillPage rebuild the clause from it on each call, so a replaced list takes effect on
		/// the next fill.
		/// </summary>
		public System.Collections.ArrayList Order
		{
			get { return orderArray; }
			set { orderArray = value; }

		}
		private string filterCondition;

		private string filterString;

		private string filterStringCond;

		private string orderString;

		private string reverseOrderString;

		private System.Collections.ArrayList orderArray;


		public class OrderAttribute
		{
			public Attribute OrderAttributeName;
			public bool OrderAttributeAscending;
			public string OrderAttributeString;

			public OrderAttribute (Attribute orderAttributeName, bool orderAttributeAscending)
			{
				this.OrderAttributeName = orderAttributeName;
				this.OrderAttributeAscending = orderAttributeAscending;
				// The SQL column text is looked up in attributeNames by the enum's index, e.g.
				// Attribute.RoleName (0) gives T2.`RoleName`.
				this.OrderAttributeString = attributeNames[(int) OrderAttributeName];
			}
			public OrderAttribute (Attribute orderAttributeName)
			{
				this.OrderAttributeName = orderAttributeName;
				this.OrderAttributeAscending = true;
				this.OrderAttributeString = attributeNames[(int) OrderAttributeName];
			}
		}


		/// <summary>
		/// Builds the ORDER BY clause; an item gets no DESC when its own direction matches
		/// AscendingOrder and gets DESC otherwise. For the default single ascending RoleName item,
		/// true yields " ORDER BY  T2.`RoleName`" and false yields " ORDER BY  T2.`RoleName` DESC";
		/// an empty list yields "".
		/// </summary>
		public static string GetOrderString (System.Collections.ArrayList ListOrder, bool AscendingOrder)
		{
			String OrderString = "";
			String separator = "";
			if (ListOrder.Count > 0) separator = " ORDER BY ";
			foreach (OrderAttribute item in ListOrder)
			{
				if (item.OrderAttributeAscending == AscendingOrder)
				{
					OrderString = OrderString + separator + " " + item.OrderAttributeString;
				}
				else
				{
					OrderString = OrderString + separator + " " + item.OrderAttributeString + " DESC";
				}
				// After the first item the separator becomes a comma, so later items append as ",
				// column".
				separator = ", ";
			}

			return OrderString;
		}

		/// <summary>
		/// Creates the MySQL data store bound to the configured connection string and transaction
		/// slot name, then sets the default order on role name and both order strings.
		/// </summary>
		public GetRolePermissionDataAdapter()
		{
			dsDefault = new Vallevan.Data.DataStore (new Vallevan.Data.MySQLDriverHandler(),"MySQLDriverCS",Configuration.ConnectionString,Vallevan.Data.VallevanTransaction.TransactionSlotName);

			Init_order_Getrolepermission();
			orderString = GetOrderString (Order, true);
			reverseOrderString = GetOrderString (Order, false);
		}
		#region IDataAdapter Members

		public System.Data.MissingMappingAction MissingMappingAction
		{
			get {return System.Data.MissingMappingAction.Passthrough; }
			// Assignments are ignored; the getter always reports Passthrough.
			set {}
		}

		public System.Data.MissingSchemaAction MissingSchemaAction
		{
			get { return System.Data.MissingSchemaAction.Ignore; }
			set{}
		}

		public System.Data.ITableMappingCollection TableMappings
		{
			// A new empty collection is returned on each read, so mappings added to it are not
			// kept.
			get {
				System.Data.Common.DataTableMappingCollection mappings = 
					new System.Data.Common.DataTableMappingCollection ();
				return mappings;
			}
		}
		/// <summary>
		/// Does not touch the database and ignores schemaType; it returns the set's existing tables
		/// in their current order.
		/// </summary>
		public virtual System.Data.DataTable[] FillSchema(System.Data.DataSet dataSet, System.Data.SchemaType schemaType)
		{
			System.Data.DataTable [] arrDataTable = new DataTable[dataSet.Tables.Count];

			dataSet.Tables.CopyTo (arrDataTable, 0);
			return arrDataTable;
		}
		// default update
		public virtual int Update(System.Data.DataSet dataSet)
		{
			// The adapter only reads, so any Update call throws.
			throw new InvalidOperationException ();
		}
		#endregion
		/// <summary>
		/// Cached parameter array in the fixed order RoleName, PermissionName, ApplicationId;
		/// SetFillParameters and the one-argument Fill overloads address it by index, so that order
		/// must hold.
		/// </summary>
		private System.Data.Common.DbParameter[] fillDataParameters = null;
		public virtual System.Data.IDataParameter[] GetFillParameters()
		{
			if (fillDataParameters == null) {
				// The factory is found by the invariant name "MySQLDriverCS", which must be
				// registered with DbProviderFactories or GetFactory throws.
				DbProviderFactory DBFactory = DbProviderFactories.GetFactory("MySQLDriverCS");
				DbParameter prmRoleName = DBFactory.CreateParameter();
				prmRoleName.ParameterName = "RoleName";
				prmRoleName.DbType = DbType.AnsiString;

				DbParameter prmPermissionName = DBFactory.CreateParameter();
				prmPermissionName.ParameterName = "PermissionName";
				prmPermissionName.DbType = DbType.AnsiString;

				DbParameter prmApplicationId = DBFactory.CreateParameter();
				prmApplicationId.ParameterName = "ApplicationId";
				prmApplicationId.DbType = DbType.AnsiString;

				fillDataParameters = new System.Data.Common.DbParameter[]
				{
					prmRoleName,
					prmPermissionName,
					prmApplicationId,
				};
			}

			return fillDataParameters;
		}
		/// <summary>
		/// Stores the arguments in the cached parameters, creating them first if needed; the
		/// one-argument Fill and FillPage overloads later read these values back.
		/// </summary>
		private void SetFillParameters(string roleName,string permissionName,string applicationId)
		{
			if (fillDataParameters == null) {
				this.GetFillParameters();
			}
			fillDataParameters[0].Value = roleName;
			fillDataParameters[1].Value = permissionName;
			fillDataParameters[2].Value = applicationId;
		}

		/// <summary>
		/// Doubles backslashes and then single quotes, e.g. a\b'c becomes a\\b''c, before the value
		/// is placed between quotes in the SQL text.
		/// </summary>
		private static string EscapeLiteral(string value)
		{
			return Vallevan.Utils.StringUtil.StringReplace(Vallevan.Utils.StringUtil.StringReplace(value, "\\", "\\\\"), "'", "''");
		}

		public virtual int Fill (
			Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetRolePermissionDataSet dataSet,string roleName,string permissionName,string applicationId
			)
		{
			// The cache key is the method name plus argument names and values; when Retrieve
			// returns true no query runs and the method returns 0.
			if (EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet,"Fill", Vallevan.Caching.FillMethod.Fill,new String[] {"RoleName","PermissionName","ApplicationId"},new object[] {roleName,permissionName,applicationId}) == false)
			{

				// Initialize clears the per-query fields and picks up the thread's transaction, so
				// it must run before the connection is opened and before the arguments are copied
				// into fields.
				this.Initialize();

				this.connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				GetRolePermissionSet = dataSet;

				SetFillParameters(roleName,permissionName,applicationId);

				// The SQL builder in executePrivate reads these fields rather than the method
				// parameters.
				AV8RoleNam = roleName;
				AV9Permiss = permissionName;
				AV10Applic = applicationId;




				orderString = GetOrderString (Order, true);
				reverseOrderString = GetOrderString (Order, false);
				try
				{
				
					// Row 0 and maxRows -1 load every role group, because count starts at 0 and
					// only grows, so it never equals -1.
					executePrivate (0,-1);
					// Caching happens only after executePrivate returns normally, so a failed
					// query stores nothing; the finally block runs Cleanup either way.
					EnterpriseLibrary.Instance.GetCache().Add(dataSet,"Fill", Vallevan.Caching.FillMethod.Fill,new String[] {"RoleName","PermissionName","ApplicationId"},new object[] {roleName,permissionName,applicationId},Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			// Always returns 0, whatever number of rows was loaded.
			return 0;
		}

		public virtual int FillPage (
			Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetRolePermissionDataSet dataSet,string roleName,string permissionName,string applicationId
			,int startRow,int maxRows
			)
		{
			// startRow and maxRows are part of the cache key, so each page is cached separately.
			if (EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet,"FillPage", Vallevan.Caching.FillMethod.FillPage,new String[] {"RoleName","PermissionName","ApplicationId"},new object[] {roleName,permissionName,applicationId},startRow,maxRows) == false)
			{
				this.Initialize();

				this.connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

				GetRolePermissionSet = dataSet;

				SetFillParameters(roleName,permissionName,applicationId);

				AV8RoleNam = roleName;
				AV9Permiss = permissionName;
				AV10Applic = applicationId;




				orderString = GetOrderString (Order, true);
				reverseOrderString = GetOrderString (Order, false);
				try
				{
				
					executePrivate (startRow,maxRows);
					EnterpriseLibrary.Instance.GetCache().Add(dataSet,"FillPage", Vallevan.Caching.FillMethod.FillPage,new String[] {"RoleName","PermissionName","ApplicationId"},new object[] {roleName,permissionName,applicationId},startRow,maxRows,Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

		/// <summary>
		/// Neither consults the cache nor calls Initialize. COUNT(*) counts joined role-permission
		/// pairs, not distinct roles, so it can exceed the number of parent rows Fill produces: two
		/// permissions of one role count 2 but give 1 parent row.
		/// </summary>
		public virtual int  GetRecordCount(
			string roleName, string permissionName, string applicationId
			)
		{
			try
			{
				SetFillParameters(roleName,permissionName,applicationId);
				return GetInternalRecordCount (roleName,permissionName,applicationId);
			}
			finally
			{
				Cleanup();
			}

		}
		private int GetInternalRecordCount(
			string roleName, string permissionName, string applicationId
			)
		{

			this.connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);

			this.scmdbuf = "SELECT COUNT(*) " +
				"FROM ((`RolePermission` T1 INNER JOIN `Role` " +
				"T2 ON T2.`RoleId` = " +
				"T1.`RoleId`) INNER JOIN `Permission` T3 ON " +
				"T3.`PermissionId` = T1.`PermissionId`)";

			 // The application filter is always applied, so an empty applicationId matches only
			 // rows whose ApplicationId is the empty string.
			 this.scmdbuf += " WHERE (T3.`ApplicationId` = '" + EscapeLiteral (applicationId)  + "')";

			sWhereString = "";
			// An empty role or permission name drops that filter and means any value; a null one
			// throws at Length.
			if (roleName.Length != 0) sWhereString += " and (T2.`RoleName` = '" + EscapeLiteral(roleName) + "')";
			if (permissionName.Length != 0) sWhereString += " and (T3.`PermissionName` = '" + EscapeLiteral(permissionName) + "')";
			this.scmdbuf += sWhereString;
			cmRolePermissionSelect1 = connDefault.GetCommand(this.scmdbuf,false);
			cmRolePermissionSelect1.ErrorMask |= Vallevan.Data.ErrorMask.IgnoreNoRows;
			RolePermissionSelect1 = cmRolePermissionSelect1.FetchData();
			// A NULL count is read as 0.
			m_RecordCount = (RolePermissionSelect1.IsDBNull(0)) ? 0 : RolePermissionSelect1.GetInt32(0);
			RolePermissionSelect1.Close();
			return m_RecordCount;
		}
		#region IDataAdapter Members 

		/// <summary>
		/// A typed set is filled from the values left in the cached parameters; any other set gets
		/// a fresh typed set filled the same way and merged into it.
		/// </summary>
		public virtual int Fill(System.Data.DataSet dataSet)
		{
			
			GetRolePermissionSet = dataSet as Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetRolePermissionDataSet;
			if (GetRolePermissionSet != null) return Fill (GetRolePermissionSet);
			GetRolePermissionSet = new Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetRolePermissionDataSet();
			Fill (GetRolePermissionSet);
			dataSet.Merge (GetRolePermissionSet);
			return 0;
		}

		public virtual int FillPage(System.Data.DataSet dataSet,int startRow,int maxRows)
		{
			GetRolePermissionSet = dataSet as Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetRolePermissionDataSet;
			if (GetRolePermissionSet != null) return FillPage (GetRolePermissionSet, startRow, maxRows);
			GetRolePermissionSet = new Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetRolePermissionDataSet();
			FillPage (GetRolePermissionSet, startRow, maxRows);
			dataSet.Merge (GetRolePermissionSet);
			return 0;
		}

		#endregion

		#region IGetRolePermissionDataAdapter Members

		/// <summary>
		/// Requires the parameter array to exist from an earlier fill, count or GetFillParameters
		/// call; otherwise it throws ArgumentException.
		/// </summary>
		public virtual int Fill (
			Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetRolePermissionDataSet dataSet
			)
		{
			if (fillDataParameters != null) {
				Fill( dataSet,
					fillDataParameters[0].Value.ToString(),
					fillDataParameters[1].Value.ToString(),
					fillDataParameters[2].Value.ToString()
					);
			}
			else
				throw new ArgumentException ();
			return 0;
		}

		public virtual int FillPage (
			Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetRolePermissionDataSet dataSet
			,int startRow,int maxRows
			)
		{
			if (fillDataParameters != null) {
				FillPage( dataSet,
					fillDataParameters[0].Value.ToString(),
					fillDataParameters[1].Value.ToString(),
					fillDataParameters[2].Value.ToString()
					,startRow,maxRows
					);
			}
			else
				throw new ArgumentException ();
			return 0;
		}
		#endregion

		/// <summary>
		/// Builds the same join as the count query with the output columns, applies the same
		/// filters, and appends the ORDER BY text only when it is not blank.
		/// </summary>
		private void executePrivate (int startRow, int maxRows)
		{

			this.scmdbuf = "SELECT T2.`RoleName`, T3.`PermissionName`, T1.`RoleId`, T1.`PermissionId`, T3.`ApplicationId` " +
				"FROM ((`RolePermission` T1 INNER JOIN `Role` " +
				"T2 ON T2.`RoleId` = " +
				"T1.`RoleId`) INNER JOIN `Permission` T3 ON " +
				"T3.`PermissionId` = T1.`PermissionId`)";

			 this.scmdbuf += " WHERE (T3.`ApplicationId` = '" + EscapeLiteral (AV10Applic)  + "')";

			this.sWhereString = "";
			if (AV8RoleNam.Length != 0) sWhereString += " and (T2.`RoleName` = '" + EscapeLiteral(AV8RoleNam) + "')";
			if (AV9Permiss.Length != 0) sWhereString += " and (T3.`PermissionName` = '" + EscapeLiteral(AV9Permiss) + "')";
			this.scmdbuf += sWhereString;
			if (String.Compare (orderString.TrimEnd (' '), "".TrimEnd (' '), false, System.Globalization.CultureInfo.CurrentCulture) != 0) this.scmdbuf += orderString;
			this.cmRolePermissionSelect2 = connDefault.GetCommand (this.scmdbuf, false);
			this.cmRolePermissionSelect2.ErrorMask |= Vallevan.Data.ErrorMask.IgnoreNoRows;
			this.RolePermissionSelect2 = this.cmRolePermissionSelect2.FetchData ();

			// Each pass skips a whole role group, reading until the role name changes. With rows
			// A,A,B,C and startRow 1, both A rows are skipped and filling starts at B.
			while (this.cmRolePermissionSelect2.HasMoreRows && startRow > 0) {			
				startRow -= 1;
				string skipRoleName = this.RolePermissionSelect2.GetString(0).TrimEnd (' ');
				do {
					this.cmRolePermissionSelect2.HasMoreRows = this.RolePermissionSelect2.Read();
				} while (this.cmRolePermissionSelect2.HasMoreRows && this.RolePermissionSelect2.GetString(0).TrimEnd (' ') == skipRoleName);
			}
			int count = 0;
			// Each pass adds one parent row for the current role, then the inner loop adds a child
			// row for every consecutive row with the same role name, including the current one.
			// Rows A/p1, A/p2, B/p3 give parent A with children p1 and p2, then parent B with p3.
			// maxRows limits parent rows, not children.
			while (this.cmRolePermissionSelect2.HasMoreRows && (count != maxRows)) {			
				BrkGetrolepermission = false;
				this.m_RoleName = dsDefault.Db.GetString(this.RolePermissionSelect2, 0, ref m__RoleNameIsNull);
				this.m_PermissionName = dsDefault.Db.GetString(this.RolePermissionSelect2, 1, ref m__PermissionNameIsNull);
				this.m_RoleId = dsDefault.Db.GetInt32(this.RolePermissionSelect2, 2, ref m__RoleIdIsNull);
				this.m_PermissionId = dsDefault.Db.GetInt32(this.RolePermissionSelect2, 3, ref m__PermissionIdIsNull);
				this.m_ApplicationId = dsDefault.Db.GetString(this.RolePermissionSelect2, 4, ref m__ApplicationIdIsNull);
				this.m_RoleName = dsDefault.Db.GetString(this.RolePermissionSelect2, 0, ref m__RoleNameIsNull);
				this.m_PermissionName = dsDefault.Db.GetString(this.RolePermissionSelect2, 1, ref m__PermissionNameIsNull);
				this.m_ApplicationId = dsDefault.Db.GetString(this.RolePermissionSelect2, 4, ref m__ApplicationIdIsNull);
				this.rowGetRolePermission = GetRolePermissionSet.GetRolePermission.NewGetRolePermissionRow();
				// Only RoleName is stored on the parent row; the other column values are read into
				// fields but not copied.
				rowGetRolePermission["RoleName"] = (m__RoleNameIsNull) ? System.Convert.DBNull : (object) m_RoleName;
				AddRowGetrolepermission();
				count++;
				// Role names are compared with trailing spaces trimmed, case-sensitively, under
				// the current culture.
				for (;this.cmRolePermissionSelect2.HasMoreRows && (String.Compare(this.RolePermissionSelect2.GetString(0).TrimEnd (' '), m_RoleName.TrimEnd (' '), false, System.Globalization.CultureInfo.CurrentCulture) == 0);) {
					BrkGetrolepermission = false;
					this.m_PermissionName = dsDefault.Db.GetString(this.RolePermissionSelect2, 1, ref m__PermissionNameIsNull);
					this.m_RoleId = dsDefault.Db.GetInt32(this.RolePermissionSelect2, 2, ref m__RoleIdIsNull);
					this.m_PermissionId = dsDefault.Db.GetInt32(this.RolePermissionSelect2, 3, ref m__PermissionIdIsNull);
					this.m_PermissionName = dsDefault.Db.GetString(this.RolePermissionSelect2, 1, ref m__PermissionNameIsNull);
					this.rowGetRolePermission1 = GetRolePermissionSet.GetRolePermission1.NewGetRolePermission1Row();
					rowGetRolePermission1["PermissionName"] = (m__PermissionNameIsNull) ? System.Convert.DBNull : (object) m_PermissionName;
					// The child row is linked to its parent through the shared RoleName value.
					rowGetRolePermission1.RoleName = rowGetRolePermission.RoleName;
					AddRowGetrolepermission1();
					BrkGetrolepermission = true;
					this.cmRolePermissionSelect2.HasMoreRows = this.RolePermissionSelect2.Read();
				}
				// When the inner loop consumed no row, the reader is advanced here so the outer
				// loop cannot stay on the same row.
				if (!BrkGetrolepermission){
					BrkGetrolepermission = true;
					this.cmRolePermissionSelect2.HasMoreRows = this.RolePermissionSelect2.Read();
				}
			}
			// The reader is closed before the data store is disposed.
			this.RolePermissionSelect2.Close();

			Cleanup();
		}

		/// <summary>
		/// Disposes the data store created in the constructor; the public fill and count paths run
		/// it in a finally block.
		/// </summary>
		protected void Cleanup()
		{
			dsDefault.Dispose();
		}
		private void AddRowGetrolepermission()
		{
			GetRolePermissionSet.GetRolePermission.AddGetRolePermissionRow(this.rowGetRolePermission);
			// Marks the loaded row unchanged, so the set shows no pending inserts after a fill.
			rowGetRolePermission.AcceptChanges ();
		}
		private void Init_order_Getrolepermission ()
		{
			Order = new ArrayList ();
			Order.Add (new OrderAttribute (Attribute.RoleName, true));
		}
		/// <summary>
		/// Enum values index attributeNames, so the two must stay in step.
		/// </summary>
		public enum Attribute
		{
			RoleName
		}
		public static string GetAttributeName (Attribute attribute)
		{
			return (attributeNames [(int) attribute]);
		}

		private static String [] attributeNames = 
		{	"T2.`RoleName`"
		};
		private void AddRowGetrolepermission1()
		{
			GetRolePermissionSet.GetRolePermission1.AddGetRolePermission1Row(this.rowGetRolePermission1);
			rowGetRolePermission1.AcceptChanges ();
		}
		private Vallevan.Data.DataStore dsDefault;
		private System.Resources.ResourceManager resourceManager;
		private System.Resources.ResourceManager resourceManagerTables;
		private Vallevan.Data.ReadWriteConnection connDefault;
		private Vallevan.Data.ReadWriteCommand cmRolePermissionSelect1;
		private System.Data.IDataReader RolePermissionSelect1;
		private Vallevan.Data.ReadWriteCommand cmRolePermissionSelect2;
		private System.Data.IDataReader RolePermissionSelect2;

		private int m_RecordCount;
		private int m_RoleId;
		private int m_PermissionId;
		private string scmdbuf;
		private string sWhereString;
		private Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetRolePermissionDataSet.GetRolePermissionRow rowGetRolePermission;
		private Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetRolePermissionDataSet.GetRolePermission1Row rowGetRolePermission1;
		private bool BrkGetrolepermission;
		private bool m__RoleNameIsNull;
		private bool m__PermissionNameIsNull;
		private bool m__RoleIdIsNull;
		private bool m__PermissionIdIsNull;
		private bool m__ApplicationIdIsNull;
		private string AV8RoleNam;
		private string AV9Permiss;
		private string AV10Applic;
		private string m_RoleName;
		private string m_PermissionName;
		private string m_ApplicationId;

		/// <summary>
		/// Resets every per-query field so values from a previous call do not carry into the next
		/// query.
		/// </summary>
		private void Initialize()
		{	
			resourceManager = Vallevan.Utils.ResourceManager.Instance;
			resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", System.Reflection.Assembly.GetExecutingAssembly());
			AV8RoleNam = "";
			AV9Permiss = "";
			AV10Applic = "";
			scmdbuf = "";
			sWhereString = "";
			m_RecordCount = 0;
			BrkGetrolepermission = false;
			m__RoleNameIsNull=false;
			m_RoleName = "";
			m__PermissionNameIsNull=false;
			m_PermissionName = "";
			m__RoleIdIsNull=false;
			m_RoleId = 0;
			m__PermissionIdIsNull=false;
			m_PermissionId = 0;
			m__ApplicationIdIsNull=false;
			m_ApplicationId = "";
			
			// A transaction set explicitly by the caller is kept; when none is set, or the current
			// one came from the slot, it is refreshed from the thread's named data slot.
			if (Transaction == null || Transaction == m_SlotTransaction)
				Transaction = m_SlotTransaction = (System.Data.IDbTransaction) System.Threading.Thread.GetData (System.Threading.Thread.GetNamedDataSlot (Vallevan.Data.VallevanTransaction.TransactionSlotName));
		}
	}
}
