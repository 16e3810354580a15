/*
 * Loads role-permission rows for one application and a set of role names from an Oracle database
 * into a typed RolePermissionDataSet, either all rows or one page, and can also count the matches.
 * Fill and FillPage first ask the shared cache for a stored result. On a miss they reset per-call
 * state, keep the arguments in fields and in the fill parameter array, and rebuild the ORDER BY
 * text from Order. They then run executePrivate, which builds the SQL, appends each row to the
 * target dataset and disposes the data store. The IDataAdapter overloads take their arguments from
 * the fill parameters, so those must already hold values. Update is not supported.
 */
using System;
using System.Collections;
using System.Data;
using Vallevan.Data;
using Vallevan.Utils;
using Microsoft.Practices.EnterpriseLibrary.PolicyInjection;
using Vallevan.EnterpriseLibrary.Security.Database.DataAdapters;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle
{
	public class GetRolePermissionByRolesDataAdapter : IDataAdapter, IGetRolePermissionByRolesDataAdapter
	{
		/// <summary>
		/// The data store is created once here and reused by later calls. The order list starts
		/// empty, so both order strings are empty text and queries are unordered until Order gets
		/// entries.
		/// </summary>
		public GetRolePermissionByRolesDataAdapter()
		{
			dsDefault = new DataStore(new Vallevan.Data.OracleHandler(), "System.Data.OracleClient", Configuration.ConnectionString, VallevanTransaction.TransactionSlotName);
			Init_order_Rolepermission();
			orderString = GetOrderString(Order, true);
			reverseOrderString = GetOrderString(Order, false);
		}
		#region Transaction Property

		/// <summary>
		/// Transaction chosen by the caller. When it is null, Initialize replaces it with the
		/// transaction stored in the thread's named data slot. The attribute keeps it out of binary
		/// serialization.
		/// </summary>
		[NonSerialized]
		private IDbTransaction daCurrentTransaction;
		/// <summary>
		/// Transaction last taken from the thread slot. Initialize compares Transaction with it to
		/// tell a slot-supplied value, which it refreshes, from one the caller set, which it keeps.
		/// </summary>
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
		#region Order
		private string filterCondition;
		private string filterString;
		private string filterStringCond;
		private string orderString;
		private string reverseOrderString;

		private ArrayList orderArray;

		/// <summary>
		/// Turns the list into an ORDER BY clause, or empty text for an empty list. With
		/// AscendingOrder true each entry keeps its own direction; with false every direction
		/// flips, giving the reverse order. Example: [RoleName ascending, PermissionId descending]
		/// gives " ORDER BY  T4.RoleName,  TM1.PermissionId DESC" for true and " ORDER BY
		/// T4.RoleName DESC,  TM1.PermissionId" for false. Every element must be this class's
		/// OrderAttribute, or the foreach cast throws.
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
				// Only the first entry gets the ORDER BY prefix; later entries are joined with
				// commas.
				sep = ", ";
			}
			return s;
		}

		/// <summary>
		/// List of OrderAttribute entries. Fill and FillPage read it on every call, so changes made
		/// after construction affect the next query.
		/// </summary>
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


		#endregion
		#region IDataAdapter methods

		/// <summary>
		/// Always reports Passthrough, and assignments are ignored; MissingSchemaAction below
		/// behaves the same way with Ignore.
		/// </summary>
		public MissingMappingAction MissingMappingAction
		{
			get
			{
				return MissingMappingAction.Passthrough;
			}
			set
			{
				return;
			}
		}

		public MissingSchemaAction MissingSchemaAction
		{
			get
			{
				return MissingSchemaAction.Ignore;
			}
			set
			{
				return;
			}
		}

		/// <summary>
		/// Returns a new, empty collection on each read, so mappings added through it are not kept.
		/// </summary>
		public ITableMappingCollection TableMappings
		{
			get
			{
				System.Data.Common.DataTableMappingCollection returnValue = new System.Data.Common.DataTableMappingCollection();
				return returnValue;
			}
		}

		/// <summary>
		/// Reports the tables the dataset already holds without querying the database; schemaType
		/// has no effect.
		/// </summary>
		public virtual DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
		{
			DataTable[] returnValue = new DataTable[dataSet.Tables.Count];
			dataSet.Tables.CopyTo(returnValue, 0);
			return returnValue;
		}

		/// <summary>
		/// The adapter is read-only: every call throws.
		/// </summary>
		public virtual int Update(DataSet dataSet)
		{
			throw new InvalidOperationException();
		}

		#endregion
		#region method "GetFillParameters"

		/// <summary>
		/// Creates the two parameters lazily through the System.Data.OracleClient provider factory
		/// and caches them, so every call returns the same array. Values a caller sets on it are
		/// what the parameterless Fill overloads later read. Index 0 is ApplicationId and index 1
		/// is RoleName.
		/// </summary>
		public virtual IDataParameter[] GetFillParameters()
		{
			if(fillDataParameters == null)
			{
				System.Data.Common.DbProviderFactory factory = System.Data.Common.DbProviderFactories.GetFactory("System.Data.OracleClient");
				System.Data.Common.DbParameter ApplicationId = factory.CreateParameter();
				ApplicationId.ParameterName = "ApplicationId";
				ApplicationId.DbType = DbType.AnsiString;
				System.Data.Common.DbParameter RoleName = factory.CreateParameter();
				RoleName.ParameterName = "RoleName";
				RoleName.DbType = DbType.AnsiString;
				this.fillDataParameters = new System.Data.Common.DbParameter[2] { ApplicationId, RoleName };
			}
			return fillDataParameters;
		}
		#endregion
		#region method "SetFillParameters"

		/// <summary>
		/// Writes the query arguments into the cached parameters, creating them first if needed.
		/// The RoleName parameter holds the string array itself.
		/// </summary>
		private void SetFillParameters(string applicationId, string[] roleName)
		{
			if(fillDataParameters == null)
			{
				this.GetFillParameters();
			}
			fillDataParameters[0].Value = applicationId;
			fillDataParameters[1].Value = roleName;
		}
		#endregion
		#region method "Fill"

		/// <summary>
		/// Returns 0 whatever the row count. When the cache's Retrieve reports true for this
		/// method, key and argument pair, the database is not touched. Otherwise the rows are
		/// loaded, and the filled dataset is added to the cache with the PrettyOften setting.
		/// </summary>
		public virtual int Fill(RolePermissionDataSet dataSet, string applicationId, string[] roleName)
		{
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "Fill", Vallevan.Caching.FillMethod.Cache1CacheKey,
				new string[] { "ApplicationId", "RoleName" },
				new object[] { applicationId, roleName }))
			{
				// Initialize must run before the connection is taken. It resets the scratch fields
				// and picks up the thread-slot transaction that GetReadWriteConnection then uses.
				Initialize();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				GetRolePermissionByRolesSet = dataSet;
				SetFillParameters(applicationId, roleName);
				// executePrivate reads the query arguments from these fields, not from parameters.
				AV8Applica = applicationId;
				AV9RoleNam = roleName;
				// Rebuilt on each call so the query follows the current Order list.
				this.orderString = GetOrderString(Order, true);
				this.reverseOrderString = GetOrderString(Order, false);
				try
				{
					// startRow 0 with maxRows -1 selects every matching row. The cache entry is
					// added only after a successful load. If the query throws, nothing is cached,
					// and the finally block still disposes the data store.
					executePrivate(0, -1);
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "Fill", Vallevan.Caching.FillMethod.Cache1CacheKey,
				new string[] { "ApplicationId", "RoleName" },
				new object[] { applicationId, roleName }, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}



		#endregion

		#region method "FillPage"

		/// <summary>
		/// Same flow as Fill, but only rows startRow+1 through startRow+maxRows are loaded. Both
		/// values are part of the cache lookup, so each page is cached separately.
		/// </summary>
		public virtual int FillPage(RolePermissionDataSet dataSet, string applicationId, string[] roleName, int startRow, int maxRows)
		{
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPage", Vallevan.Caching.FillMethod.Cache2CacheKey,
				new string[] { "ApplicationId", "RoleName" },
				new object[] { applicationId, roleName }, startRow, maxRows))
			{
				Initialize();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				GetRolePermissionByRolesSet = dataSet;
				SetFillParameters(applicationId, roleName);
				AV8Applica = applicationId;
				AV9RoleNam = roleName;
				this.orderString = GetOrderString(Order, true);
				this.reverseOrderString = GetOrderString(Order, false);
				try
				{
					executePrivate(startRow, maxRows);
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPage", Vallevan.Caching.FillMethod.Cache2CacheKey,
				new string[] { "ApplicationId", "RoleName" },
							new object[] { applicationId, roleName }, startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}



		#endregion

		#region method "GetRecordCount"

		/// <summary>
		/// Counts matching rows with a separate COUNT(*) query and does not consult the cache. It
		/// does not run Initialize, so it uses whatever Transaction currently holds.
		/// </summary>
		public virtual int GetRecordCount(string applicationId, string[] roleName)
		{
			try
			{
				SetFillParameters(applicationId, roleName);
				return GetInternalRecordCount(applicationId, roleName);
			}
			finally
			{
				this.Cleanup();
			}
		}

		private int GetInternalRecordCount(string applicationId, string[] roleName)
		{
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			// Same joins and filters as the row query, so the count equals the number of rows an
			// unpaged query returns.
			scmdbuf = "SELECT COUNT(*) FROM (((RolePermission T1 INNER JOIN Permission T2 ON T2.PermissionId = T1.PermissionId) INNER JOIN PermissionType T3 ON T3.PermissionTypeId = T2.PermissionTypeId) INNER JOIN Role T4 ON T4.RoleId = T1.RoleId)";
			scmdbuf += " WHERE (" + dsDefault.ValueList(roleName, "T4.RoleName IN (", ")") + ")";
			// An application id that trims to empty, such as "" or "   ", yields " and
			// (T2.ApplicationId = ' ')". Otherwise single quotes are doubled before quoting, so
			// O'Neil yields " and (T2.ApplicationId = 'O''Neil')".
			scmdbuf += @" and (T2.ApplicationId = " + (String.Compare((("" as string).TrimEnd(' ')), (StringUtil.RTrim(applicationId).TrimEnd(' ')), false, System.Globalization.CultureInfo.CurrentCulture) == 0 ? "' " : "'" + StringUtil.RTrim(StringUtil.StringReplace(applicationId, "'", "''"))) + "')";
			cmRolePermissionSelect1 = connDefault.GetCommand(scmdbuf, false);
			cmRolePermissionSelect1.ErrorMask = cmRolePermissionSelect1.ErrorMask | ErrorMask.ControlErrorRowset;
			RolePermissionSelect1 = cmRolePermissionSelect1.FetchData();
			// A NULL count is read as 0.
			m_RecordCount = RolePermissionSelect1.IsDBNull(0) ? 0 : RolePermissionSelect1.GetInt32(0);
			RolePermissionSelect1.Close();
			return m_RecordCount;
		}
		#endregion

		#region IDataAdapter methods

		/// <summary>
		/// A typed dataset is filled directly. Any other dataset receives the rows through a
		/// temporary RolePermissionDataSet that is then merged into it. Either way the arguments
		/// come from the stored fill parameters.
		/// </summary>
		public virtual int Fill(DataSet dataSet)
		{
			GetRolePermissionByRolesSet = dataSet as RolePermissionDataSet;
			if (this.GetRolePermissionByRolesSet != null)
				return Fill(this.GetRolePermissionByRolesSet);
			this.GetRolePermissionByRolesSet = new RolePermissionDataSet();
			this.Fill(this.GetRolePermissionByRolesSet);
			dataSet.Merge(this.GetRolePermissionByRolesSet);
			return 0;
		}

		public virtual int FillPage(DataSet dataSet, int startRow, int maxRows)
		{
			GetRolePermissionByRolesSet = dataSet as RolePermissionDataSet;
			if (this.GetRolePermissionByRolesSet != null)
				return FillPage(this.GetRolePermissionByRolesSet, startRow, maxRows);
			this.GetRolePermissionByRolesSet = new RolePermissionDataSet();
			this.FillPage(this.GetRolePermissionByRolesSet, startRow, maxRows);
			dataSet.Merge(this.GetRolePermissionByRolesSet);
			return 0;
		}

		/// <summary>
		/// Throws ArgumentException when the fill parameters were never created. The ApplicationId
		/// value must be set, because ToString is called on it. A RoleName value that is not a
		/// string array becomes an empty array.
		/// </summary>
		public virtual int Fill(RolePermissionDataSet dataSet)
		{
			if (this.fillDataParameters != null)
			{
				Fill(dataSet, fillDataParameters[0].Value.ToString(), fillDataParameters[1].Value as string[] ?? new string[] { });
			}
			else
			{
				throw new ArgumentException();
			}
			return 0;
		}

		/// <summary>
		/// Paged counterpart of the overload above, with the same preconditions.
		/// </summary>
		public virtual int FillPage(RolePermissionDataSet dataSet, int startRow, int maxRows)
		{
			if (this.fillDataParameters != null)
			{
				FillPage(dataSet, fillDataParameters[0].Value.ToString(), fillDataParameters[1].Value as string[] ?? new string[] { }, startRow, maxRows);
			}
			else
			{
				throw new ArgumentException();
			}
			return 0;
		}

		#endregion
		#region private class RolePermissionDataRecord

		/// <summary>
		/// Row under construction; executePrivate fills it and AddRowRolepermission adds it to the
		/// target table.
		/// </summary>
		private RolePermissionDataSet.RolePermissionRow rowRolePermission;

		#endregion

		#region method "execute"

		/// <summary>
		/// Builds the row query from the stored arguments and order text, runs it and appends each
		/// row to the target dataset; a maxRows below 0 means no limit. Paged queries nest the
		/// ordered select because Oracle assigns rownum before ORDER BY at the same level. Applying
		/// rownum to an already ordered subquery makes the page follow the sort.
		/// </summary>
		private void executePrivate(int startRow, int maxRows)
		{
			sDynWhereString = "";
			sDynWhereString += " WHERE (" + dsDefault.ValueList(AV9RoleNam, "T4.RoleName IN (", ")") + ")";
			sDynWhereString += @" and (T2.ApplicationId = " + (String.Compare((("" as string).TrimEnd(' ')), (StringUtil.RTrim(AV8Applica).TrimEnd(' ')), false, System.Globalization.CultureInfo.CurrentCulture) == 0 ? "' " : "'" + StringUtil.RTrim(StringUtil.StringReplace(AV8Applica, "'", "''"))) + "')";
			sDynOrderString = orderString;
			sDynRevOrderString = reverseOrderString;
			sDynOrderString = sDynOrderString ?? "";
			sDynRevOrderString = sDynRevOrderString ?? "";
			if (maxRows >= 0)
			{
				// For the first page one rownum limit is enough: startRow 0 and maxRows 10 keep
				// rownum <= 10.
				if (startRow == 0)
				{
					scmdbuf = "SELECT * FROM ( SELECT TM1.RoleId, TM1.PermissionId, T2.VallevanObjectName, T2.PermissionName, T3.PermissionScope, T3.PermissionTypeDescription, T4.RoleName, T2.PermissionTypeId, T2.ApplicationId FROM (((RolePermission TM1 INNER JOIN Permission T2 ON T2.PermissionId = TM1.PermissionId) INNER JOIN PermissionType T3 ON T3.PermissionTypeId = T2.PermissionTypeId) INNER JOIN Role T4 ON T4.RoleId = TM1.RoleId)" + sDynWhereString + sDynOrderString + ") WHERE rownum <= " + (startRow + maxRows);
				}
				else
				{
					// For later pages the inner rownum is kept as rnum and filtered outside.
					// startRow 20 and maxRows 10 keep rownum <= 30 and then rnum > 20, giving rows
					// 21 to 30.
					scmdbuf = "SELECT * FROM ( SELECT a.*, rownum rnum FROM ( SELECT TM1.RoleId, TM1.PermissionId, T2.VallevanObjectName, T2.PermissionName, T3.PermissionScope, T3.PermissionTypeDescription, T4.RoleName, T2.PermissionTypeId, T2.ApplicationId FROM (((RolePermission TM1 INNER JOIN Permission T2 ON T2.PermissionId = TM1.PermissionId) INNER JOIN PermissionType T3 ON T3.PermissionTypeId = T2.PermissionTypeId) INNER JOIN Role T4 ON T4.RoleId = TM1.RoleId)" + sDynWhereString + sDynOrderString + ") a WHERE rownum <= " + (startRow + maxRows) + " ) WHERE rnum > " + startRow;
				}
			}
			else
			{
				scmdbuf = "SELECT TM1.RoleId, TM1.PermissionId, T2.VallevanObjectName, T2.PermissionName, T3.PermissionScope, T3.PermissionTypeDescription, T4.RoleName, T2.PermissionTypeId, T2.ApplicationId FROM (((RolePermission TM1 INNER JOIN Permission T2 ON T2.PermissionId = TM1.PermissionId) INNER JOIN PermissionType T3 ON T3.PermissionTypeId = T2.PermissionTypeId) INNER JOIN Role T4 ON T4.RoleId = TM1.RoleId)" + sDynWhereString + sDynOrderString;
			}
			cmRolePermissionSelect2 = connDefault.GetCommand(scmdbuf, false);
			cmRolePermissionSelect2.ErrorMask = cmRolePermissionSelect2.ErrorMask | ErrorMask.ControlErrorRowset;
			RolePermissionSelect2 = cmRolePermissionSelect2.FetchData();
			{
				int m_whileloop2 = 0;
				// The counter stops the loop after maxRows rows. With maxRows -1 it never equals
				// the limit, so every fetched row is read.
				while (cmRolePermissionSelect2.HasMoreRows && m_whileloop2 != maxRows)
				{
					m_RoleId = dsDefault.Db.GetInt32(RolePermissionSelect2, 0, ref m__RoleIdIsNull);
					m_PermissionId = dsDefault.Db.GetInt32(RolePermissionSelect2, 1, ref m__PermissionIdIsNull);
					m_VallevanObjectName = dsDefault.Db.GetString(RolePermissionSelect2, 2, ref m__VallevanObjectNameIsNull);
					m_PermissionName = dsDefault.Db.GetString(RolePermissionSelect2, 3, ref m__PermissionNameIsNull);
					m_PermissionScope = dsDefault.Db.GetInt32(RolePermissionSelect2, 4, ref m__PermissionScopeIsNull);
					m_PermissionTypeDescription = dsDefault.Db.GetString(RolePermissionSelect2, 5, ref m__PermissionTypeDescriptionIsNull);
					m_RoleName = dsDefault.Db.GetString(RolePermissionSelect2, 6, ref m__RoleNameIsNull);
					m_PermissionTypeId = dsDefault.Db.GetInt32(RolePermissionSelect2, 7, ref m__PermissionTypeIdIsNull);
					m_ApplicationId = dsDefault.Db.GetString(RolePermissionSelect2, 8, ref m__ApplicationIdIsNull);
					m_VallevanObjectName = dsDefault.Db.GetString(RolePermissionSelect2, 2, ref m__VallevanObjectNameIsNull);
					m_PermissionName = dsDefault.Db.GetString(RolePermissionSelect2, 3, ref m__PermissionNameIsNull);
					m_PermissionTypeId = dsDefault.Db.GetInt32(RolePermissionSelect2, 7, ref m__PermissionTypeIdIsNull);
					m_ApplicationId = dsDefault.Db.GetString(RolePermissionSelect2, 8, ref m__ApplicationIdIsNull);
					m_PermissionScope = dsDefault.Db.GetInt32(RolePermissionSelect2, 4, ref m__PermissionScopeIsNull);
					m_PermissionTypeDescription = dsDefault.Db.GetString(RolePermissionSelect2, 5, ref m__PermissionTypeDescriptionIsNull);
					m_RoleName = dsDefault.Db.GetString(RolePermissionSelect2, 6, ref m__RoleNameIsNull);
					// Only the seven columns listed in attributeNames are copied into the row; a
					// set null flag becomes DBNull.
					rowRolePermission = GetRolePermissionByRolesSet.RolePermission.NewRolePermissionRow();
					rowRolePermission["RoleId"] = m__RoleIdIsNull ? Convert.DBNull : ((System.Object)(m_RoleId));
					rowRolePermission["PermissionId"] = m__PermissionIdIsNull ? Convert.DBNull : ((System.Object)(m_PermissionId));
					rowRolePermission["VallevanObjectName"] = m__VallevanObjectNameIsNull ? Convert.DBNull : ((System.Object)(m_VallevanObjectName));
					rowRolePermission["PermissionName"] = m__PermissionNameIsNull ? Convert.DBNull : ((System.Object)(m_PermissionName));
					rowRolePermission["PermissionScope"] = m__PermissionScopeIsNull ? Convert.DBNull : ((System.Object)(m_PermissionScope));
					rowRolePermission["PermissionTypeDescription"] = m__PermissionTypeDescriptionIsNull ? Convert.DBNull : ((System.Object)(m_PermissionTypeDescription));
					rowRolePermission["RoleName"] = m__RoleNameIsNull ? Convert.DBNull : ((System.Object)(m_RoleName));
					AddRowRolepermission();
					m_whileloop2++;
					// Advancing the reader updates HasMoreRows for the next loop test.
					cmRolePermissionSelect2.HasMoreRows = RolePermissionSelect2.Read();
				}
			}

			RolePermissionSelect2.Close();
			Cleanup();
		}

		/// <summary>
		/// Disposes the data store created in the constructor. It runs at the end of each query and
		/// in the finally blocks of the public entry points.
		/// </summary>
		protected void Cleanup()
		{
			dsDefault.Dispose();
		}
		#endregion
		/// <summary>
		/// Column expressions indexed by Attribute value, so their order must match the enum. A new
		/// enum member needs an entry at the same index, or lookups throw IndexOutOfRangeException.
		/// </summary>
		private static readonly string[] attributeNames = new string[] { "TM1.RoleId", "TM1.PermissionId", "T2.VallevanObjectName", "T2.PermissionName", "T3.PermissionScope", "T3.PermissionTypeDescription", "T4.RoleName" };

		/// <summary>
		/// AcceptChanges marks the new row Unchanged, so the dataset holds the results as loaded
		/// data rather than pending inserts.
		/// </summary>
		private void AddRowRolepermission()
		{
			GetRolePermissionByRolesSet.RolePermission.AddRolePermissionRow(rowRolePermission);
			rowRolePermission.AcceptChanges();
		}

		private void Init_order_Rolepermission()
		{
			Order = new ArrayList();
		}
		#region GetAttributeName

		/// <summary>
		/// Example: Attribute.PermissionScope (4) returns "T3.PermissionScope".
		/// </summary>
		public static string GetAttributeName(Attribute attribute)
		{
			return attributeNames[(int)attribute];
		}
		#endregion

		/// <summary>
		/// Resets the per-call scratch fields before a query and settles which transaction the
		/// connection will use.
		/// </summary>
		private void Initialize()
		{
			resourceManager = Vallevan.Utils.ResourceManager.Instance;
			resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", System.Reflection.Assembly.GetExecutingAssembly());
			AV8Applica = "";
			scmdbuf = "";
			m_RecordCount = 0;
			sDynWhereString = "";
			dktmp_char1 = "";
			sDynOrderString = "";
			sDynRevOrderString = "";
			m__RoleIdIsNull = false;
			m_RoleId = 0;
			m__PermissionIdIsNull = false;
			m_PermissionId = 0;
			m__VallevanObjectNameIsNull = false;
			m_VallevanObjectName = "";
			m__PermissionNameIsNull = false;
			m_PermissionName = "";
			m__PermissionScopeIsNull = false;
			m_PermissionScope = 0;
			m__PermissionTypeDescriptionIsNull = false;
			m_PermissionTypeDescription = "";
			m__RoleNameIsNull = false;
			m_RoleName = "";
			m__PermissionTypeIdIsNull = false;
			m_PermissionTypeId = 0;
			m__ApplicationIdIsNull = false;
			m_ApplicationId = "";
			// A caller-set transaction that differs from the last slot value is kept. Otherwise
			// the current value of the thread's named slot, which may be null, replaces both
			// fields.
			if (Transaction == null || Transaction == m_SlotTransaction)
				Transaction = m_SlotTransaction = (System.Data.IDbTransaction)System.Threading.Thread.GetData(
					System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
		}
		/// <summary>
		/// Target dataset of the current fill, set by Fill and FillPage before executePrivate runs.
		/// </summary>
		private RolePermissionDataSet GetRolePermissionByRolesSet;
		private int m_RecordCount = 0;
		private int m_RoleId = 0;
		private int m_PermissionId = 0;
		private int m_PermissionScope = 0;
		private int m_PermissionTypeId = 0;
		/// <summary>
		/// Application id and role names of the current query, kept for executePrivate.
		/// </summary>
		private string AV8Applica = "";
		private string[] AV9RoleNam;
		/// <summary>
		/// Cached by GetFillParameters; null until first needed.
		/// </summary>
		private System.Data.Common.DbParameter[] fillDataParameters;
		private string m_VallevanObjectName = "";
		private string m_PermissionName = "";
		private string m_PermissionTypeDescription = "";
		private string m_RoleName = "";
		private string m_ApplicationId = "";
		private string scmdbuf = "";
		private string sDynWhereString = "";
		private string dktmp_char1 = "";
		private string sDynOrderString = "";
		private string sDynRevOrderString = "";
		private bool m__RoleIdIsNull = false;
		private bool m__PermissionIdIsNull = false;
		private bool m__VallevanObjectNameIsNull = false;
		private bool m__PermissionNameIsNull = false;
		private bool m__PermissionScopeIsNull = false;
		private bool m__PermissionTypeDescriptionIsNull = false;
		private bool m__RoleNameIsNull = false;
		private bool m__PermissionTypeIdIsNull = false;
		private bool m__ApplicationIdIsNull = false;

		private DataStore dsDefault;
		private System.Resources.ResourceManager resourceManager;
		private System.Resources.ResourceManager resourceManagerTables;
		private ReadWriteConnection connDefault;

		private ReadWriteCommand cmRolePermissionSelect1;
		private System.Data.IDataReader RolePermissionSelect1;
		private ReadWriteCommand cmRolePermissionSelect2;
		private System.Data.IDataReader RolePermissionSelect2;

		/// <summary>
		/// One ORDER BY entry. Its column expression is fixed at construction from attributeNames,
		/// and the one-argument constructor sorts ascending.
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
