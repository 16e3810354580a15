using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Threading;
using System.Reflection;
using System.Resources;
using Vallevan;
using Vallevan.Data;
using Vallevan.EnterpriseLibrary;
using Vallevan.EnterpriseLibrary.Security;
using Microsoft.Practices.EnterpriseLibrary.Common;
namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL
{
   ///<summary>
	///<para>Manages SQL-Data transfer operations for table "RolePermission".</para>
	///<para>Order can be specified for the following attributes:</para>
	///<code>
	///PermissionDescription,
	///PermissionName
	///</code>
	///</summary>
	public class GetPermissionsDataAdapter: IDataAdapter, DataSets.IGetPermissionsDataAdapter
	{

		///<summary>
		///Constructs a new instance of the GetPermissionsDataAdapter class.
		///</summary>
		public GetPermissionsDataAdapter()
		{
				dsDefault=new DataStore(new MySQLDriverHandler(),"MySQLDriverCS",Configuration.ConnectionString,VallevanTransaction.TransactionSlotName);
			Init_order_Rolepermission();
			orderString=GetOrderString(Order, true);
			reverseOrderString=GetOrderString(Order, false);

		}

		#region IDataAdapter
		///<summary>
		/// The current transaction. This should be set to the desired
		/// transaction object prior to any data operation.
		///</summary>
        public IDbTransaction Transaction
        {
            set{daCurrentTransaction=value;}
			get{return daCurrentTransaction;}
        }

		///<summary>
		///Clients specifies the desired ordering of data fill/seek operations 
		///before calling one of these methods.
		///</summary>
		public System.Collections.ArrayList Order
		{
			set{orderArray=value;}
			get{return orderArray;}
		}

		///<summary>
		///This method is building a SQL order string by replacing
		///<lu>
		///<li>IQL attribute names by SQL attribute names</li>
		///<li>prefixing each order column with 'ORDER BY' or ','</li>
		///<li>suffixing each order segment name with ascending/descending keyword</li>
		///</lu>
		///</summary>
		public static string GetOrderString(System.Collections.ArrayList ListOrder,bool AscendingOrder)
		{
			// An empty list returns an empty string, so the query has no ORDER BY at all. With
			// AscendingOrder false every direction is flipped, giving the reverse order. For
			// example, PermissionName ascending and then PermissionDescription descending gives "
			// ORDER BY  T2.`PermissionName`,  T2.`PermissionDescription` DESC" for true, and puts
			// DESC only on PermissionName for false.
			string s="";
			string comma="";
			if (ListOrder.Count>0)
			comma=" ORDER BY " ;
			foreach(OrderAttribute oa in ListOrder)
			{
				// Either we have ascending ordering
				// and the attribute is set to ascending
				// or ordering is descending and the attribute
				// is set to descending. Otherwise it is 
				// set to the reverse order.
				if (oa.OrderAttributeAscending == AscendingOrder)
					s=s+comma+ " " + oa.OrderAttributeString ;
				else
					s=s+comma+ " " + oa.OrderAttributeString + " DESC";
				comma=", ";
			}
			return s;
		}

		
		/// <summary>
		/// Missing mapping action; always Passthrough.
		/// </summary>
		public MissingMappingAction MissingMappingAction
        {
            // Assignments are ignored, and the getter always returns Passthrough.
            set{}
            get{return MissingMappingAction.Passthrough;}
        }

		/// <summary>
		/// Missing schema action; always Ignore.
		/// </summary>
		public MissingSchemaAction MissingSchemaAction
        {
            set{}
            get{return MissingSchemaAction.Ignore;}
		}

		/// <summary>
		/// Returns a new, empty collection of table mappings.
		/// </summary>
		public ITableMappingCollection TableMappings
        {
            get
            {
                DataTableMappingCollection tableMappings=new DataTableMappingCollection();
                return tableMappings;
            }
        }

		/// <summary>
		/// Returns the tables of the provided DataSet.
		/// </summary>
		/// <param name="dataSet">The DataSet whose tables are returned</param>
		/// <param name="schemaType">The schema type (not used)</param>
		/// <returns>An array with the tables of the DataSet</returns>
		public virtual DataTable[] FillSchema(DataSet dataSet,SchemaType schemaType)
		{
			DataTable[] tables=new DataTable[dataSet.Tables.Count];
			dataSet.Tables.CopyTo(tables,0);
			return tables;
		}

		/// <summary>
		/// Updating is not supported; always throws InvalidOperationException.
		/// </summary>
		/// 
		/// <param name="dataSet">The typed data set containing the modifications</param>
		/// <returns>Never returns</returns>
        public virtual int Update(DataSet dataSet)
        {
            // The adapter is read-only.
            throw new InvalidOperationException();
        }
		
		/// <summary>
		/// Get an array of the selected parameters
		/// </summary>
		/// <returns>Currently selected parameters as an array of DbParameter</returns>
        public virtual IDataParameter[] GetFillParameters()
        {
            // The parameter array is built once and then reused. Its values stay unset until
            // SetFillParameters runs.
            if (fillDataParameters==null)
            {
                DbProviderFactory factory=DbProviderFactories.GetFactory("MySQLDriverCS");
                DbParameter parameter;

                parameter=factory.CreateParameter();
                parameter.ParameterName="UserId";
                parameter.DbType=DbType.Int32;
                DbParameter parameter0=parameter;

                parameter=factory.CreateParameter();
                parameter.ParameterName="ApplicationId";
                parameter.DbType=DbType.AnsiString;
                DbParameter parameter1=parameter;

                fillDataParameters = new DbParameter[]{parameter0, parameter1};
            }
            return fillDataParameters;
        }

		/// <summary>
		/// Set all attributes in the set of data filling parameters.
		/// </summary>
		/// <param name="userId">The user id to be used at the next load operation.</param>
		/// <param name="applicationId">The application id to be used at the next load operation.</param>
        private void SetFillParameters(int userId,string applicationId)
        {
            // The array is created on first use. Index 0 holds UserId and index 1 holds
            // ApplicationId, matching the order in GetFillParameters.
            if (fillDataParameters==null)
                GetFillParameters();
            fillDataParameters[0].Value=userId;
            fillDataParameters[1].Value=applicationId;
        }

#endregion IDataAdapter

		public virtual int Fill(DataSets.GetPermissionsDataSet dataSet,int userId,string applicationId)
		{
			Vallevan.Caching.Cache cache=EnterpriseLibrary.Instance.GetCache();
			// On a cache hit, Retrieve fills the data set and the database is not touched. The key
			// is the method name together with the user, application, filter and order values.
			if (!cache.Retrieve(dataSet,"Fill",Vallevan.Caching.FillMethod.Fill,
				new string[]{"UserId","ApplicationId","Filter","Order"},
				new object[]
				{
				userId,applicationId,filterString ?? "",GetOrderString(Order, true)
				}))
			{
			Initialize();
			connDefault=dsDefault.GetReadWriteConnection(daCurrentTransaction);
			GetPermissionsSet=dataSet;
			SetFillParameters(userId,applicationId);
			AV8UserId=userId;
			AV9Applica=applicationId;
			// The order strings are rebuilt here, so changes made to Order after construction take
			// effect on this call.
			orderString=GetOrderString(Order, true);
			reverseOrderString=GetOrderString(Order, false);
			try
			{
				// -1 as maxRows loads every row. The result is cached only after the load
				// succeeds. If it throws, nothing is cached and Cleanup still runs.
				executePrivate(0,-1);
				EnterpriseLibrary.Instance.GetCache().Add(dataSet,"Fill",Vallevan.Caching.FillMethod.Fill,
					new string[]{"UserId","ApplicationId","Filter","Order"},
					new object[]
					{
					userId,applicationId,filterString ?? "",orderString
					},Configuration.Cache.AlmostNever);
				}
				finally
				{
				Cleanup();
				}
			}
			// Always returns 0, whether the rows came from the cache or the database, and not the
			// number of rows loaded.
			return 0;
		}
		
		public virtual int FillPage(DataSets.GetPermissionsDataSet dataSet,int userId,string applicationId,int startRow,int maxRows)
		{
			Vallevan.Caching.Cache cache=EnterpriseLibrary.Instance.GetCache();
			// The paged cache entry is keyed on startRow and maxRows as well, so each page is
			// cached on its own.
			if (!cache.Retrieve(dataSet,"FillPage",Vallevan.Caching.FillMethod.FillPage,
				new string[]{"UserId","ApplicationId","Filter","Order"},
				new object[]
				{
				userId,applicationId,filterString ?? "",GetOrderString(Order, true)
				},startRow,maxRows))
			{
			Initialize();
			connDefault=dsDefault.GetReadWriteConnection(daCurrentTransaction);
			GetPermissionsSet=dataSet;
			SetFillParameters(userId,applicationId);
			AV8UserId=userId;
			AV9Applica=applicationId;
			orderString=GetOrderString(Order, true);
			reverseOrderString=GetOrderString(Order, false);
			try
			{
				executePrivate(startRow,maxRows);
				EnterpriseLibrary.Instance.GetCache().Add(dataSet,"FillPage",Vallevan.Caching.FillMethod.FillPage,
					new string[]{"UserId","ApplicationId","Filter","Order"},
					new object[]
					{
					userId,applicationId,filterString ?? "",orderString
					},startRow,maxRows,Configuration.Cache.AlmostNever);
				}
				finally
				{
				Cleanup();
				}
			}
			return 0;
		}

		public virtual int GetRecordCount(int userId,string applicationId)
		{
			try
			{
                // First set fill parameters
                SetFillParameters(userId,applicationId);

                return GetInternalRecordCount(userId,applicationId);
			}
			finally
			{
				Cleanup();
			}
		}

		private int GetInternalRecordCount(int userId,string applicationId)
		{
			string whereString;
			connDefault=dsDefault.GetReadWriteConnection(daCurrentTransaction);
			whereString=" WHERE "+filterString+"  (Not (T1.`RoleId` = 0)) AND (T2.`ApplicationId` = @ApplicationId)";
			// The count applies Filter the same way a fill does.
			// Rows with RoleId 0 are left out, and only the given application counts. The inner
			// DISTINCT also covers PermissionId, RoleId, ApplicationId and UserId.
			scmdbuf="SELECT COUNT(*) FROM (SELECT DISTINCT T2.`PermissionDescription`, T2.`PermissionName`, T1.`PermissionId`, T1.`RoleId`, T2.`ApplicationId`, T3.`UserId` FROM ((`RolePermission` T1 INNER JOIN `Permission` T2 ON T2.`PermissionId` = T1.`PermissionId`) INNER JOIN `RoleUser` T3 ON T3.`RoleId` = T1.`RoleId` AND T3.`UserId` = @UserId)"+ whereString+"  ) AS QX";
			cmRolePermissionSelect1=connDefault.GetCommand(scmdbuf, false);
			// GetCommand may return a command that already has its parameters, so they are added
			// only the first time. SetParameter works by position, so the indexes below must
			// follow this order: @UserId, then @ApplicationId.
			if (cmRolePermissionSelect1.IDbCommand.Parameters.Count==0)
			{
				cmRolePermissionSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", DbType.Int32));
				cmRolePermissionSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@ApplicationId", DbType.AnsiString));
			}
			cmRolePermissionSelect1.SetParameter(0, userId);
			cmRolePermissionSelect1.SetParameter(1, applicationId);
			cmRolePermissionSelect1.ErrorMask|=Vallevan.Data.ErrorMask.RaiseError;
			RolePermissionSelect1=cmRolePermissionSelect1.FetchData();
			// A NULL count is read as 0.
			m_RecordCount=(RolePermissionSelect1.IsDBNull(0)==true?0:(RolePermissionSelect1.GetInt32(0)));
			RolePermissionSelect1.Close();
			return m_RecordCount;
		}


#region IDataAdapter
        public virtual int Fill(DataSet dataSet)
        {
            // A typed data set is filled directly. Any other DataSet is filled through a new typed
            // set, which is then merged into it.
            GetPermissionsSet=dataSet as DataSets.GetPermissionsDataSet;
            if (GetPermissionsSet != null)
                return Fill(GetPermissionsSet);
            GetPermissionsSet=new Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetPermissionsDataSet();
            Fill(GetPermissionsSet);
            dataSet.Merge       (GetPermissionsSet);
            return 0;
        }
        public virtual int FillPage(DataSet dataSet,int startRow,int maxRows)
        {
            GetPermissionsSet=dataSet as DataSets.GetPermissionsDataSet;
            if (GetPermissionsSet != null)
                return FillPage(GetPermissionsSet,startRow,maxRows);
            GetPermissionsSet=new Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetPermissionsDataSet();
			FillPage(GetPermissionsSet,startRow,maxRows);
			dataSet.Merge       (GetPermissionsSet);
			return 0;
		}
#endregion IDataAdapter

		///<summary>
		///Fill all data rows (matching the optional filter) in the provided DataSet,
		///using the current fill parameters.
		///</summary>
		///<params name="dataSet">The typed DataSet to be filled.</params>
		///<return>Always 0.</return>
		public virtual int Fill(DataSets.GetPermissionsDataSet dataSet)
		{
			// Reuses the values stored by an earlier SetFillParameters call, from a typed Fill,
			// FillPage or GetRecordCount. Without them it throws ArgumentException. The user id
			// goes through ToString and int.Parse to become an int again.
			if (fillDataParameters != null)
			{
				Fill(dataSet,int.Parse(fillDataParameters[0].Value.ToString()),fillDataParameters[1].Value.ToString()); 
			}
			else
				throw new ArgumentException();
			return 0;
		}


		///<summary>
		///Fill a list of data extents (matching the delimited by page size and 
		///the optional filter) in the provided DataSet.
		///</summary>
		///<params name="dataSet">The typed DataSet to be filled.</params>
		///<params name="startRow">The first row to be loaded.</params>
		///<params name="maxRows">The maximum number of rows to be loaded</params>
		///<return>Always 0.</return>
		public virtual int FillPage(DataSets.GetPermissionsDataSet dataSet,int startRow,int maxRows)
		{
			if (fillDataParameters != null)
			{
				FillPage(dataSet,int.Parse(fillDataParameters[0].Value.ToString()),fillDataParameters[1].Value.ToString(),startRow,maxRows); 
			}
			else
				throw new ArgumentException();
			return 0;
		}

 		/// <summary>
 		/// Builds the page query from the current filter and order, skips startRow rows on the
 		/// client, then loads up to maxRows rows. A maxRows of -1 never equals the counter, which
 		/// starts at 0 and only rises, so -1 loads every remaining row; 0 loads none.
 		/// </summary>
 		private void executePrivate(int startRow,int maxRows)
		{
			// The filter text goes directly ahead of the fixed conditions, so whatever
			// AddFilterString returns must join cleanly with them. When no Filter was set,
			// filterString is null, and C# concatenates null as an empty string.
			m_WhereString=" WHERE "+filterString+"  (Not (T1.`RoleId` = 0)) AND (T2.`ApplicationId` = @ApplicationId)";
			scmdbuf="SELECT DISTINCT T2.`PermissionDescription`, T2.`PermissionName` FROM ((`RolePermission` T1 INNER JOIN `Permission` T2 ON T2.`PermissionId` = T1.`PermissionId`) INNER JOIN `RoleUser` T3 ON T3.`RoleId` = T1.`RoleId` AND T3.`UserId` = @UserId)"
+ m_WhereString+" "+orderString+"  ";
			cmRolePermissionSelect2=connDefault.GetCommand(scmdbuf, false);
			if (cmRolePermissionSelect2.IDbCommand.Parameters.Count==0)
			{
				cmRolePermissionSelect2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", DbType.Int32));
				cmRolePermissionSelect2.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@ApplicationId", DbType.AnsiString));
			}
			cmRolePermissionSelect2.SetParameter(0, AV8UserId);
			cmRolePermissionSelect2.SetParameter(1, AV9Applica);
			cmRolePermissionSelect2.ErrorMask|=Vallevan.Data.ErrorMask.RaiseError;
			RolePermissionSelect2=cmRolePermissionSelect2.FetchData();
			// The skip happens on the client, not in SQL, so skipped rows are still fetched and
			// read. For example, startRow 20 with maxRows 10 reads past 20 rows and then adds the
			// next 10, or fewer if the result ends first.
			while (cmRolePermissionSelect2.HasMoreRows && startRow > 0)
			{
				startRow--;
				cmRolePermissionSelect2.HasMoreRows=RolePermissionSelect2.Read();
			}
			int nRowCount=0;
			while (cmRolePermissionSelect2.HasMoreRows && nRowCount != maxRows)
			{
				m_PermissionDescription=dsDefault.Db.GetString(RolePermissionSelect2, 0, ref m__PermissionDescriptionIsNull);
				m_PermissionName=dsDefault.Db.GetString(RolePermissionSelect2, 1, ref m__PermissionNameIsNull);

				m_PermissionDescription=dsDefault.Db.GetString(RolePermissionSelect2, 0, ref m__PermissionDescriptionIsNull);
				m_PermissionName=dsDefault.Db.GetString(RolePermissionSelect2, 1, ref m__PermissionNameIsNull);
				rowRolePermission=GetPermissionsSet.RolePermission.NewRolePermissionRow();
				rowRolePermission["PermissionDescription"]=m__PermissionDescriptionIsNull ? System.Convert.DBNull : (object) m_PermissionDescription;
				rowRolePermission["PermissionName"]=m__PermissionNameIsNull ? System.Convert.DBNull : (object) m_PermissionName;
				AddRowRolepermission();
				nRowCount++;
				cmRolePermissionSelect2.HasMoreRows=RolePermissionSelect2.Read();
			}
			RolePermissionSelect2.Close();
			Cleanup();
		}

		///
		/// Cleanup
		///
        protected void Cleanup()
        {
            dsDefault.Dispose();
        }


		private void AddRowRolepermission()
		{
			GetPermissionsSet.RolePermission.AddRolePermissionRow(rowRolePermission);
			// Rows are marked Unchanged, so the filled set shows no pending inserts.
			rowRolePermission.AcceptChanges();
		}

		///<summary>
		///Getter/Setter for the filter condition
		///</summary>
		///<remarks>
		///Binary operators '&lt;', '&lt;=', '=',' &gt;=', '&gt;', '&lt;&gt;'
		///are supported.
		///</remarks>
		public string Filter
		{
			set
			{
				filterCondition=value;
				filterString=QueryHelper.AddFilterString(filterCondition);
			}
			get{return filterCondition;}
		}
		///
		/// Initial Order configuration
		///
		private void Init_order_Rolepermission()
		{
			Order = new ArrayList();
			}

		public static string GetAttributeName(GetPermissionsDataAdapter.Attribute attribute)
		{
			// The enum value is used as the index into attributeNames, so every Attribute member
			// needs an entry at the same position.
			return attributeNames[(int)attribute];
		}

		public enum Attribute
		{
			PermissionDescription=0, PermissionName
		}

		public class OrderAttribute
		{
			public OrderAttribute(GetPermissionsDataAdapter.Attribute orderAttributeName, bool orderAttributeAscending)
			{
				OrderAttributeName = orderAttributeName;
				OrderAttributeAscending = orderAttributeAscending;
				OrderAttributeString = GetPermissionsDataAdapter.attributeNames[(int)OrderAttributeName];
			}

			public OrderAttribute(GetPermissionsDataAdapter.Attribute orderAttributeName)
			{
				OrderAttributeName = orderAttributeName;
				OrderAttributeAscending = true;
				OrderAttributeString = GetPermissionsDataAdapter.attributeNames[(int)OrderAttributeName];
			}

			// Attribute name and attribute string to use for ordering
			public GetPermissionsDataAdapter.Attribute OrderAttributeName;
			public bool OrderAttributeAscending;
			public string OrderAttributeString;
		}

		#region Utility

		/// <summary>
		/// Order columns are SQL column expressions that are placed unquoted into ORDER BY, in the
		/// same order as Attribute.
		/// </summary>
		static string[] attributeNames	= new string[]{ "T2.`PermissionDescription`" ,"T2.`PermissionName`"} ;

		private void Initialize()
		{
			resourceManager=Vallevan.Utils.ResourceManager.Instance;
			resourceManagerTables=new ResourceManager("Vallevan.Tables",Assembly.GetExecutingAssembly());
			AV8UserId=0;
			AV9Applica="";
			scmdbuf="";
			m_WhereString="";
			m_RecordCount=0;
			m__PermissionDescriptionIsNull=false;
			m_PermissionDescription="";
			m__PermissionNameIsNull=false;
			m_PermissionName="";
			// An explicitly set transaction takes priority. Otherwise the transaction stored in
			// the thread's named slot is used, which may be null.
			if (Transaction == null || Transaction == m_SlotTransaction)
				Transaction=m_SlotTransaction=(System.Data.IDbTransaction)System.Threading.Thread.GetData
				(System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
		}
		#endregion Utility
		#region filter data members

		string m_WhereString;
		string scmdbuf ;
        private IDbTransaction daCurrentTransaction;
        private IDbTransaction m_SlotTransaction;
		#endregion filter data members

		#region private data members
		bool m__PermissionDescriptionIsNull;
		bool m__PermissionNameIsNull;
		int AV8UserId;
		string AV9Applica;
		string filterCondition;
		string filterString;
		string filterStringCond;
		string orderString;
		string reverseOrderString;
		int m_RecordCount; 
		string m_PermissionDescription;
		string m_PermissionName;
		DataSets.GetPermissionsDataSet.RolePermissionRow rowRolePermission;
		#endregion private data members

        private DataStore dsDefault;
        private ResourceManager resourceManager;
		private ResourceManager resourceManagerTables;

		private Vallevan.Data.ReadWriteConnection connDefault;
		private Vallevan.Data.ReadWriteCommand cmRolePermissionSelect1;
		private System.Data.IDataReader RolePermissionSelect1;
		private ArrayList orderArray;
		private DbParameter[] fillDataParameters;
		private Vallevan.Data.ReadWriteCommand cmRolePermissionSelect2;
		private System.Data.IDataReader RolePermissionSelect2;
		private Vallevan.EnterpriseLibrary.Security.Database.DataSets.GetPermissionsDataSet GetPermissionsSet;
		
	}

	public class GetPermissionsDataReader: IDisposable
	{
		public GetPermissionsDataReader()
		{	
			Init_order_Rolepermission();
			orderString=GetOrderString(Order, true);
			reverseOrderString=GetOrderString(Order, false);
		}

		/// <summary>
		/// A new DataStore is created on every Open, because Dispose disposes the previous one
		/// through Cleanup.
		/// </summary>
		private void init_reader()
		{
			Initialize();
			orderString=GetOrderString(Order, true);
			reverseOrderString=GetOrderString(Order, false);
			dsDefault=new DataStore(new MySQLDriverHandler(),"MySQLDriverCS",Configuration.ConnectionString,VallevanTransaction.TransactionSlotName);

			m_Disposed=false;
			m_Closed=true;
		}

		string m_WhereString;
		private bool m_Disposed;
		private bool m_Closed;
		string scmdbuf ;

		#region Transaction

		///<summary>
		/// The transaction in which the commands are executed.
		///</summary>
        public IDbTransaction Transaction
        {
            set { daCurrentTransaction = value; }
            get { return daCurrentTransaction; }
        }

		#endregion Transaction

		#region IDataReader.methods

		///
		/// Open an IDataReader
		///
        public IDataReader Open(int userId,string applicationId)
		{
			init_reader();
			m_Closed=false;
			connDefault=dsDefault.GetReadWriteConnection(daCurrentTransaction);
			// Same query and filter placement as the adapter's page load, but every row is
			// streamed to the caller.
			m_WhereString=" WHERE "+filterString+"  (Not (T1.`RoleId` = 0)) AND (T2.`ApplicationId` = @ApplicationId)";
			scmdbuf="SELECT DISTINCT T2.`PermissionDescription`, T2.`PermissionName` FROM ((`RolePermission` T1 INNER JOIN `Permission` T2 ON T2.`PermissionId` = T1.`PermissionId`) INNER JOIN `RoleUser` T3 ON T3.`RoleId` = T1.`RoleId` AND T3.`UserId` = @UserId)"
+ m_WhereString+" "+orderString+"  ";
			cmRolePermissionSelect3=connDefault.GetCommand(scmdbuf, false);
			if (cmRolePermissionSelect3.IDbCommand.Parameters.Count==0)
			{
				cmRolePermissionSelect3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", DbType.Int32));
				cmRolePermissionSelect3.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@ApplicationId", DbType.AnsiString));
			}
			cmRolePermissionSelect3.SetParameter(0, userId);
			cmRolePermissionSelect3.SetParameter(1, applicationId);
			cmRolePermissionSelect3.ErrorMask|=Vallevan.Data.ErrorMask.RaiseError;
			// Inside a transaction the default behavior is used, and the configured reader
			// behavior applies only when there is no transaction. The caller must Dispose or Close
			// this adapter to release the reader, connection and data store.
			RolePermissionSelect3=cmRolePermissionSelect3.ExecuteReader((daCurrentTransaction == null) ? Configuration.ReaderCommandBehavior : CommandBehavior.Default);			return RolePermissionSelect3;
		}

		
		///
		/// Close the reader.
		/// 
		public void Dispose()
		{
			// Repeated calls do nothing. The nested finally blocks close the connection and
			// dispose the data store even if closing the reader throws.
			if (!m_Disposed)
			{
				m_Disposed=true;
				try
				{
					if (RolePermissionSelect3 != null) RolePermissionSelect3.Close();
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

		/// <summary>
		/// Closes the DataReader object.
		/// </summary>
		public void Close()
		{
			Dispose();
		}


		#endregion IDataReader.methods


		#region IQL.methods

		///
		/// Order String
		///
		public ArrayList Order
		{
			set{orderArray=value;}
			get{return orderArray;}
		}

		

		public static string GetOrderString(System.Collections.ArrayList ListOrder,bool AscendingOrder)
		{
			string s="";
			string comma="";
			if (ListOrder.Count>0)
			comma=" ORDER BY " ;
			foreach(OrderAttribute oa in ListOrder)
			{
				// Either we have ascending ordering
				// and the attribute is set to ascending
				// or ordering is descending and the attribute
				// is set to descending. Otherwise it is 
				// set to the reverse order.
				if (oa.OrderAttributeAscending == AscendingOrder)
					s=s+comma+ " " + oa.OrderAttributeString ;
				else
					s=s+comma+ " " + oa.OrderAttributeString + " DESC";
				comma=", ";
			}
			return s;
		}

		///
		/// Filter
		///
		public string Filter
		{
			set
			{
				filterCondition=value;
				filterString=QueryHelper.AddFilterString(filterCondition);
			}
			get{return filterCondition;}
		}

		///
		/// Initial Order configuration
		///
		private void Init_order_Rolepermission()
		{
			Order = new ArrayList();
			}

		public static string GetAttributeName(GetPermissionsDataReader.Attribute attribute)
		{
			return attributeNames[(int)attribute];
		}

		public enum Attribute
		{
			PermissionDescription=0, PermissionName
		}

		public class OrderAttribute
		{
			public OrderAttribute(GetPermissionsDataReader.Attribute orderAttributeName, bool orderAttributeAscending)
			{
				OrderAttributeName = orderAttributeName;
				OrderAttributeAscending = orderAttributeAscending;
				OrderAttributeString = GetPermissionsDataReader.attributeNames[(int)OrderAttributeName];
			}

			public OrderAttribute(GetPermissionsDataReader.Attribute orderAttributeName)
			{
				OrderAttributeName = orderAttributeName;
				OrderAttributeAscending = true;
				OrderAttributeString = GetPermissionsDataReader.attributeNames[(int)OrderAttributeName];
			}

			// Attribute name and attribute string to use for ordering
			public GetPermissionsDataReader.Attribute OrderAttributeName;
			public bool OrderAttributeAscending;
			public string OrderAttributeString;
		}
		#endregion IQL.methods
		#region Utility
		static string[] attributeNames	= new string[]{ "T2.`PermissionDescription`" ,"T2.`PermissionName`"} ;

		///
		/// Cleanup
		///
        protected void Cleanup()
        {
            if (dsDefault != null) dsDefault.Dispose();
        }

		private void Initialize()
		{
			m_Disposed=false;
			m_Closed=false;
			scmdbuf="";
			m_WhereString="";
			if (Transaction == null || Transaction == m_SlotTransaction)
				Transaction=m_SlotTransaction=(System.Data.IDbTransaction)System.Threading.Thread.GetData
				(System.Threading.Thread.GetNamedDataSlot(VallevanTransaction.TransactionSlotName));
		}


		#endregion Utility

		#region private data members
		string filterCondition;
		string filterString;
		string filterStringCond;
        private IDbTransaction daCurrentTransaction;
        private IDbTransaction m_SlotTransaction;
		string orderString;
		string reverseOrderString;
		ArrayList orderArray;
		#endregion private data members

		private DataStore dsDefault;
		private Vallevan.Data.ReadWriteConnection connDefault;
		private Vallevan.Data.ReadWriteCommand cmRolePermissionSelect3;
		private System.Data.IDataReader RolePermissionSelect3;
	}
}
