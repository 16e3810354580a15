namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2ISeries
{
	/// <summary>
	/// Role Data Adaptor.
	/// </summary>
	public class RoleDataAdapter : System.Data.IDataAdapter, Vallevan.EnterpriseLibrary.Security.Database.DataSets.IRoleDataAdapter
	{
		/// <summary>
		/// Fill data private member.
		/// </summary>
		private Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet RoleSet;
		/// <summary>
		/// Data adapter current transaction.
		/// </summary>
		private System.Data.IDbTransaction daCurrentTransaction;
		private System.Data.IDbTransaction m_SlotTransaction;
		/// <summary>
		/// Current row of data being edited.
		/// </summary>
		private Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet.RoleRow rowRole;
		/// <summary>
		/// Fill data parameters.
		/// </summary>
		private System.Data.Common.DbParameter[] fillDataParameters;
		/// <summary>
		/// Delegate declaration for the RoleUpdated handler.
		/// </summary>
		public delegate void RoleUpdateEventHandler(object sender, RoleEventArgs e);
		/// <summary>
		/// Event triggered when RoleUpdated.
		/// </summary>
		public event RoleUpdateEventHandler RoleUpdated;
		/// <summary>
		/// Event triggered when RoleUpdating.
		/// </summary>
		public event RoleUpdateEventHandler RoleUpdating;
		private short RcdFound4;
		private short IsModified;
		private int recordCount;
		private string scmdbuf;
		private string m_WhereString;
		private readonly string m_SelectString4 = "TM1.RoleId, TM1.RoleName, TM1.RoleDescription, TM1.RoleIsAdministrator";
		private bool _Gxremove;
		private Vallevan.Data.DataStore dsDefault;
		/// <summary>
		/// This class represents the Role Event Arguments.
		/// </summary>
		public class RoleEventArgs : System.EventArgs
		{
			private System.Data.StatementType m_statementType;
			private Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet.RoleRow m_dataRow;
			/// <summary>
			/// Constructor that needs a DataRow and a StatementType to build an Event's Argument.
			/// </summary>
			/// <param name="row">DataRow to event (Insert, Update, Delete).</param>
			/// <param name="statementType">Statement type (System.StatementType.Insert, System.StatementType.Update, System.StatementType.Delete).</param>
			/// <returns>Event's Argument.</returns>
			public RoleEventArgs(Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet.RoleRow row, System.Data.StatementType statementType)
			{
				m_dataRow = row;
				m_statementType = statementType;
			}
			/// <summary>
			/// System.StatementType of the event.
			/// </summary>
			public System.Data.StatementType StatementType { get { return m_statementType; } }
			/// <summary>
			/// DataRow to the event.
			/// </summary>
			public Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet.RoleRow Row
			{
				get { return m_dataRow; }
				set { m_dataRow = value; }
			}
		}
		#region RoleDataAdapter Exceptions

		/// Data Not Found Exception.
		[System.Serializable()]
		public class RoleNotFoundException : DataNotFoundException
		{
			public RoleNotFoundException() : base() {}
			public RoleNotFoundException(string message) : base(message) {}
			public RoleNotFoundException(string message, System.Exception inner) : base(message, inner) {}

			protected RoleNotFoundException(
				System.Runtime.Serialization.SerializationInfo info,
				System.Runtime.Serialization.StreamingContext context)
				: base(info, context) {}
		}

		/// Index already exists exception.
		[System.Serializable()]
		public class IRoleNameIndexAlreadyExistsException : IndexAlreadyExistsException
		{
			public IRoleNameIndexAlreadyExistsException() : base() {}
			public IRoleNameIndexAlreadyExistsException(string message) : base(message) {}
			public IRoleNameIndexAlreadyExistsException(string message, System.Exception inner) : base(message, inner) {}

			protected IRoleNameIndexAlreadyExistsException(
				System.Runtime.Serialization.SerializationInfo info,
				System.Runtime.Serialization.StreamingContext context)
				: base(info, context) {}
		}

		/// Data Locked Exception.
		[System.Serializable()]
		public class RoleDataLockedException : DataLockedException
		{
			public RoleDataLockedException() : base() {}
			public RoleDataLockedException(string message) : base(message) {}
			public RoleDataLockedException(string message, System.Exception inner) : base(message, inner) {}

			protected RoleDataLockedException(
				System.Runtime.Serialization.SerializationInfo info,
				System.Runtime.Serialization.StreamingContext context)
				: base(info, context) {}
		}

		/// Data Changed Exception.
		[System.Serializable()]
		public class RoleDataChangedException : DataChangedException
		{
			public RoleDataChangedException() : base() {}
			public RoleDataChangedException(string message) : base(message) {}
			public RoleDataChangedException(string message, System.Exception inner) : base(message, inner) {}

			protected RoleDataChangedException(
				System.Runtime.Serialization.SerializationInfo info,
				System.Runtime.Serialization.StreamingContext context)
				: base(info, context) {}
		}

		/// Cannot Delete Data Exception.
		[System.Serializable()]
		public class RoleUserInvalidDeleteException : InvalidDeleteException
		{
			public RoleUserInvalidDeleteException() : base() {}
			public RoleUserInvalidDeleteException(string message) : base(message) {}
			public RoleUserInvalidDeleteException(string message, System.Exception inner) : base(message, inner) {}

			protected RoleUserInvalidDeleteException(
				System.Runtime.Serialization.SerializationInfo info,
				System.Runtime.Serialization.StreamingContext context)
				: base(info, context) {}
		}

		/// Cannot Delete Data Exception.
		[System.Serializable()]
		public class RolePermissionInvalidDeleteException : InvalidDeleteException
		{
			public RolePermissionInvalidDeleteException() : base() {}
			public RolePermissionInvalidDeleteException(string message) : base(message) {}
			public RolePermissionInvalidDeleteException(string message, System.Exception inner) : base(message, inner) {}

			protected RolePermissionInvalidDeleteException(
				System.Runtime.Serialization.SerializationInfo info,
				System.Runtime.Serialization.StreamingContext context)
				: base(info, context) {}
		}
		#endregion
		private System.Resources.ResourceManager resourceManager;
		private System.Resources.ResourceManager resourceManagerTables;
		Vallevan.Data.ReadWriteConnection connDefault;
		Vallevan.Data.ReadWriteCommand cmRoleSelect1;
		private System.Data.IDataReader RoleSelect1;
		Vallevan.Data.ReadWriteCommand cmRoleSelect2;
		private System.Data.IDataReader RoleSelect2;
		Vallevan.Data.ReadWriteCommand cmRoleSelect7;
		private System.Data.IDataReader RoleSelect7;
		private System.Data.StatementType Gx_mode;
		private System.Data.StatementType sMode4;
		private object m__RoleNameOriginal;
		private object m__RoleDescriptionOriginal;
		private object m__RoleIsAdministratorOriginal;
		public RoleDataAdapter()
		{
		}
		/// <summary>
		/// Initializes the data adapter members.
		/// </summary>
		private void InitializeMembers()
		{
			RoleSet = new Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet();
			Initialize();
			dsDefault = new Vallevan.Data.DataStore(new Vallevan.Data.ISeriesOleDbHandler(), "System.Data.OleDb", Configuration.ConnectionString, Vallevan.Data.VallevanTransaction.TransactionSlotName);
		}
		#region The members of the IDataAdapter

		/// <summary>
		/// <para>Specifies a System.Data.IDbTransaction to be used while filling data
		/// adapter or updating data source.</para>
		/// </summary>
		/// <value>A System.Data.IDbTransaction that represent the current
		/// transaction.</value>
		/// <remarks>
		/// When System.Data.IDataAdapter.Transaction returns a null reference, then the
		/// transaction is not part of a pending database transaction.
		/// </remarks>
		public System.Data.IDbTransaction Transaction
		{
			get { return daCurrentTransaction; }
			set	{ daCurrentTransaction = (System.Data.IDbTransaction) value; }
		}
		/// <summary>
		/// <para>Specifies a default System.Data.MissingMappingAction for filling data.</para>
		/// </summary>
		/// <value>A System.Data.MissingMappingAction that specify whether any unknown
		/// source tables are ignored or passed on to use the default behaviour to
		/// create a new table.</value>
		public System.Data.MissingMappingAction MissingMappingAction
		{
			get { return System.Data.MissingMappingAction.Passthrough; }
			set {}
		}
		/// <summary>
		/// <para>Specifies the default System.Data.MissingSchemaAction to be used while
		/// filling data.</para>
		/// </summary>
		/// <value>A System.Data.MissingSchemaAction specifying whether any unknown source
		/// tables are ignored or passed on to use the default behaviour to create a
		/// new table.</value>
		public System.Data.MissingSchemaAction MissingSchemaAction
		{
			get	{ return System.Data.MissingSchemaAction.Ignore; }
			set	{}
		}
		/// <summary>
		/// <para>Specifies the default mappings to be used when a table is filled.</para>
		/// </summary>
		/// <value>A System.Data.ITableMappingCollection instance.</value>
		public System.Data.ITableMappingCollection TableMappings
		{
			get
			{
				System.Data.Common.DataTableMappingCollection collection;
				collection = new System.Data.Common.DataTableMappingCollection();
				return collection;
			}
		}
		/// <summary>
		/// <para>Adds a System.Data.DataTable named "TABLENAME" to the specified System.Data.DataSet
		/// and configures the schema to match that in the data source based on the
		/// specified System.Data.SchemaType.</para>
		/// </summary>
		/// <param name="dataSet">The System.Data.DataSet to be filled with the schema
		/// from the data source.</param>
		/// <param name="schemaType">One of the System.Data.SchemaType values that specify
		/// how to insert the schema into the specified System.Data.DataSet.</param>
		/// <returns>A System.Data.DataTable[] that contains the schema.</returns>
		/// <remarks>
		/// When overridden in a derived class, the
		/// System.Data.IDataAdapter.FillSchema(System.Data.DataSet,System.Data.SchemaType) method retrieves a schema from the data source using the System.Data.IDbCommand found
		/// through the System.Data.IDataAdapter.SelectCommand, and configures the System.Data.DataTable named TABLENAME in the specified System.Data.DataSet using the System.Data.DataSet.System.Data.DataSet.Merge(System.Data.DataSet,System.Boolean,System.Data.MissingSchemaAction) method and creates any missing
		/// columns with support from the System.Data.IDataAdapter.MissingSchemaAction property.
		/// It also configures primary key and constraints.
		/// </remarks>
		/// <remarks>
		/// If the System.Data.DataConstraintCollection contains a System.Data.UniqueConstraint that spans more than one table within the specified System.Data.DataSet,
		/// the optional PrimaryKey will be nulled indicating a unique index is to be used instead of a primary key.
		/// </remarks>
		public virtual System.Data.DataTable[] FillSchema(System.Data.DataSet dataSet, System.Data.SchemaType schemaType)
		{
			System.Data.DataTable[] dataTable = new System.Data.DataTable[dataSet.Tables.Count];
			dataSet.Tables.CopyTo(dataTable, 0);
			return dataTable;
		}
		#endregion

		/// <summary>
		/// Fill a Dataset through a DataRecord based on the specified mapping.
		/// </summary>
		/// <param name="dataSet">The System.Data.DataSet to be filled with the schema from the data source.</param>
		/// <param name="dataRecord">DataRecord that contains the Role.RoleId values to search.</param>
		/// <returns>Returns the number of rows successfully added to or refreshed in the System.Data.DataSet. This does not include rows affected by statements that do not return rows.</returns>
		/// <remarks>
		/// The <code>System.Data.IDataAdapter.Fill(System.Data.DataSet)</code> method retrieve rows from the data source using the <code>System.Data.IDbCommand</code>
		/// found through the System.Data. IDataAdapter. <code>System.Data.IDataAdapter.SelectCommand</code> and fills the System.Data.DataSet.
		/// The <code>System.Data.DataSet.DataSetName</code> of the supplied System.Data.DataSet must be a valid System.Data.DataSetNameing object.
		/// </remarks>
		public virtual int Fill(Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet dataSet , System.Data.IDataRecord dataRecord)
		{
			// Reads RoleId from the record and delegates to the keyed Fill; the record must hold
			// an int RoleId column, otherwise the cast throws.
			return this.Fill(dataSet, (int) dataRecord["RoleId"]);
		}
		/// <summary>
		/// Fill a Dataset through a DataRow based on the specified mapping.
		/// </summary>
		/// <param name="dataSet">The System.Data.DataSet to be filled with the schema from the data source.</param>
		/// <param name="dataRow">DataRow that contains the Role.RoleId values to search.</param>
		/// <returns>Returns the number of rows successfully added to or refreshed in the System.Data.DataSet. This does not include rows affected by statements that do not return rows.</returns>
		/// <remarks>
		/// The <code>System.Data.IDataAdapter.Fill(System.Data.DataSet)</code> method retrieve rows from the data source using the <code>System.Data.IDbCommand</code> .
		/// found through the System.Data. IDataAdapter. <code>System.Data.IDataAdapter.SelectCommand</code> and fills the System.Data.DataSet .
		/// The <code>System.Data.DataSet.DataSetName</code> of the supplied System.Data.DataSet must be a valid System.Data.DataSetNaming object.
		/// </remarks>
		public virtual int Fill(Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet dataSet , System.Data.DataRow dataRecord)
		{
			// Same as the record overload: the row must carry an int value in RoleId, and a DBNull
			// value fails the cast.
			return this.Fill(dataSet, (int) dataRecord["RoleId"]);
		}

		/// <summary>
		/// Fill a data source by Role filtered by RoleId.
		/// </summary>
		/// <param name="dataSet">RoleDataSet to be filled.</param>
		/// <returns>
		/// Returns the number of rows successfully added to or refreshed in the System.Data.DataSet. This does not include rows affected by statements that do not return rows.
		/// </returns>
		/// <exception cref="RoleNotFoundException">If the query return no records.</exception>
		public virtual int Fill(Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet dataSet , int roleId)
		{
			// FillByRoleId reports false only when it ran the query and found no row; a cache hit
			// always counts as found.
			if (!this.FillByRoleId(dataSet, roleId))
			{
				throw new RoleNotFoundException(
					string.Format(System.Globalization.CultureInfo.InvariantCulture, 
								  resourceManager.GetString("inex"),
								  resourceManagerTables.GetString("Role")));
			}
			// Always returns zero whether or not rows were loaded, so callers must not use the
			// return value as a row count.
			return 0;
		}

		/// <summary>
		/// Fill a data source by Role.
		/// </summary>
		/// <param name="dataSet">RoleDataSet to be filled.</param>
		/// <returns>
		/// Returns the number of rows successfully added to or refreshed in the System.Data.DataSet. This does not include rows affected by statements that do not return rows.
		/// </returns>
		/// <remarks>
		/// The <code>System.Data.IDataAdapter.Fill(System.Data.DataSet)</code> method retrieve rows from the data source using the <code>System.Data.IDbCommand</code> .
		/// found through the System.Data. IDataAdapter. <code>System.Data.IDataAdapter.SelectCommand</code> and fills the System.Data.DataSet .
		/// The <code>System.Data.DataSet.DataSetName</code> of the supplied System.Data.DataSet must be a valid System.Data.DataSetNaming object.
		/// </remarks>
		public virtual int Fill(Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet dataSet)
		{
			if (fillDataParameters != null && fillDataParameters[0].Value != null)
			{
				// When GetFillParameters has created the parameter array and a value is set, that
				// first value is parsed as the RoleId, so it must be an integer string. With no
				// value set the whole table is loaded.
				this.Fill(dataSet, int.Parse(this.fillDataParameters[0].Value.ToString()));
			}
			else
			{
				// The cache lookup uses no key columns, so a single entry under "Fill" stands for
				// the whole table until it expires.
				if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "Fill", Vallevan.Caching.FillMethod.Filled, new string[] {  }, new object[] {  }))
				{
					try
					{
						// InitializeMembers creates a new DataStore on each call, and Cleanup
						// disposes it in the finally block, so nothing is held between calls.
						InitializeMembers();
						connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
						RoleSet = dataSet;
						// A start row of zero and a maximum of -1 load every row, because
						// LoadDataRole's row counter never equals -1.
						LoadChildRole(0,-1);
						// Rows are accepted before caching, so the cached set and the caller's set
						// have no pending changes that a later Update would write back.
						dataSet.AcceptChanges();
						EnterpriseLibrary.Instance.GetCache().Add(dataSet, "Fill", Vallevan.Caching.FillMethod.Filled, new string[] {  }, new object[] {  }, Configuration.Cache.PrettyOften);
					}
					finally
					{
						Cleanup();
					}
				}
			}
			return 0;
		}
		/// <summary>
		/// Fill a data source by Role filtered by RoleId.
		/// </summary>
		/// <param name="dataSet">RoleDataSet to be filled.</param>
		/// <returns>
		/// Returns the number of rows successfully added to or refreshed in the System.Data.DataSet. This does not include rows affected by statements that do not return rows.
		/// </returns>
		/// <remarks>
		/// The <code>System.Data.IDataAdapter.Fill(System.Data.DataSet)</code> method retrieve rows from the data source using the <code>System.Data.IDbCommand</code> .
		/// found through the System.Data. IDataAdapter. <code>System.Data.IDataAdapter.SelectCommand</code> and fills the System.Data.DataSet .
		/// The <code>System.Data.DataSet.DataSetName</code> of the supplied System.Data.DataSet must be a valid System.Data.DataSetNaming object.
		/// </remarks>
		public virtual bool FillByRoleId(Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet dataSet, int roleId)
		{
			// The cache is keyed on RoleId; only loads that found the row are cached, so a hit
			// returns true.
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillByRoleId", Vallevan.Caching.FillMethod.MasterKeyedFilled, new string[] { "RoleId" }, new object[] { roleId }))
			{
				InitializeMembers();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				RoleSet = dataSet;
				// The new row only carries the RoleId for the scan parameter and receives the
				// loaded values; it is never added to the table.
				rowRole = RoleSet.Role.NewRoleRow();
				rowRole.RoleId = roleId;
				try
				{
					LoadByRoleId(0,-1);
					dataSet.AcceptChanges();
					if (RcdFound4 != 0)
					{
						EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillByRoleId", Vallevan.Caching.FillMethod.MasterKeyedFilled, new string[] { "RoleId" }, new object[] { roleId }, Configuration.Cache.PrettyOften);
					}
				}
				finally
				{
					Cleanup();
				}
				// RcdFound4 is read after Cleanup, which only disposes the store, so the value set
				// by the scan still holds.
				if (RcdFound4 == 0)
				{
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Fill a data source by Role filtered by RoleName.
		/// </summary>
		/// <param name="dataSet">RoleDataSet to be filled.</param>
		/// <returns>
		/// Returns the number of rows successfully added to or refreshed in the System.Data.DataSet. This does not include rows affected by statements that do not return rows.
		/// </returns>
		/// <remarks>
		/// The <code>System.Data.IDataAdapter.Fill(System.Data.DataSet)</code> method retrieve rows from the data source using the <code>System.Data.IDbCommand</code> .
		/// found through the System.Data. IDataAdapter. <code>System.Data.IDataAdapter.SelectCommand</code> and fills the System.Data.DataSet .
		/// The <code>System.Data.DataSet.DataSetName</code> of the supplied System.Data.DataSet must be a valid System.Data.DataSetNaming object.
		/// </remarks>
		public virtual int FillByRoleName(Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet dataSet, string roleName)
		{
			// Cached per RoleName value; a name that matches no row is still cached, as an empty
			// result.
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillByRoleName", Vallevan.Caching.FillMethod.IndexFilled, new string[] { "RoleName" }, new object[] { roleName }))
			{
				InitializeMembers();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				RoleSet = dataSet;
				rowRole = RoleSet.Role.NewRoleRow();
				// Only the name is set on the key row; the scan matches RoleName exactly, with no
				// change of case.
				rowRole.RoleName = roleName;
				try
				{
					LoadByRoleName(0,-1);
					dataSet.AcceptChanges();
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillByRoleName", Vallevan.Caching.FillMethod.IndexFilled, new string[] { "RoleName" }, new object[] { roleName }, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}
		/// <summary>
		/// Fill a limited number of rows of data source by Role filtered by RoleName.
		/// </summary>
		/// <param name="dataSet">RoleDataSet to be filled.</param>
		/// <returns>
		/// Returns the number of rows successfully added to or refreshed in the System.Data.DataSet. This does not include rows affected by statements that do not return rows.
		/// </returns>
		/// <remarks>
		/// The <code>System.Data.IDataAdapter.Fill(System.Data.DataSet)</code> method retrieve rows from the data source using the <code>System.Data.IDbCommand</code> .
		/// found through the System.Data. IDataAdapter. <code>System.Data.IDataAdapter.SelectCommand</code> and fills the System.Data.DataSet .
		/// The <code>System.Data.DataSet.DataSetName</code> of the supplied System.Data.DataSet must be a valid System.Data.DataSetNaming object.
		/// </remarks>
		public virtual int FillPageByRoleName(Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet dataSet, string roleName, int startRow, int maxRows)
		{
			// The cache key includes startRow and maxRows, so each page of a given name is cached
			// apart from the others.
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPageByRoleName", Vallevan.Caching.FillMethod.IndexPageFilled, new string[] { "RoleName" }, new object[] { roleName }, startRow, maxRows))
			{
				InitializeMembers();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				RoleSet = dataSet;
				rowRole = RoleSet.Role.NewRoleRow();
				rowRole.RoleName = roleName;
				try
				{
					// Rows before startRow are read and skipped on the client, so a deep page
					// still fetches every earlier row of the match.
					LoadByRoleName(startRow, maxRows);
					dataSet.AcceptChanges();
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPageByRoleName", Vallevan.Caching.FillMethod.IndexPageFilled, new string[] { "RoleName" }, new object[] { roleName }, startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}




		/// <summary>
		/// Retrieve the number of records in the table filtered by RoleName.
		/// </summary>
		/// <param name="roleName">RoleName parameter.</param>
		/// <returns>Number of records with the required mask in table.</returns>
		public virtual int GetRecordCountByRoleName(string roleName)
		{
			try
			{
				InitializeMembers();
				return this.GetInternalRecordCountByRoleName(roleName);
			}
			finally
			{
				Cleanup();
			}
		}
		/// <summary>
		/// Retrieve the internal number of records in the table filtered by RoleName.
		/// </summary>
		/// <param name="roleName">RoleName parameter.</param>
		/// <returns>Number of records with the required mask in table.</returns>
		private int GetInternalRecordCountByRoleName(string roleName)
		{
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmRoleSelect1 = connDefault.GetNewCommand(
			"SELECT COUNT(*) FROM Role " + 
			"WHERE RoleName = ?  FOR FETCH ONLY",
			false);
			// Parameters are added only if the command has none yet, so a command returned again
			// by GetNewCommand keeps its parameter list.
			if (cmRoleSelect1.IDbCommand.Parameters.Count == 0)
			{
				cmRoleSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleName",System.Data.DbType.AnsiString, 255));
			}
			cmRoleSelect1.SetParameter(0, roleName);
			RoleSelect1 = cmRoleSelect1.FetchData();
			// A NULL count is treated as zero; the value is also left in recordCount.
			recordCount = RoleSelect1.IsDBNull(0) ? 0 : RoleSelect1.GetInt32(0);
			RoleSelect1.Close();
			return recordCount;
		}




		
		/// <summary>
		/// <para>Adds or refreshes rows in the System.Data.DataSet to match those in the data source using the
		/// System.Data.DataSet name.</para>
		/// </summary>
		/// <param name="dataSet">The System.Data.DataSet to fill with records and, if necessary, schema.</param>
		/// <returns>The number of rows successfully added to or refreshed in the System.Data.DataSet.
		/// This does not include rows affected by statements that do not return rows.</returns>
		/// <remarks>
		/// When an unhandled error occurs during the fill, the <b>System.Data.IDataAdapter.Fill(System.Data.DataSet)</b> method stops and the <b>Boolean</b> is
		/// <b>true</b>. No further rows are processed. System.Data.DataRow objects that have already been
		/// added to the System.Data.DataTable remain. If the System.Data.IDataAdapter.Fill(System.Data.DataSet) method is called
		/// again, the <b>DataRow</b> is added. Filling behavior can be modified by using the System.Data.IDataAdapter.FillError event.
		/// </remarks>
		public virtual int Fill(System.Data.DataSet dataSet)
		{
			// Only a RoleDataSet is filled directly; any other DataSet gets a fresh RoleDataSet
			// that is filled and then merged into it.
			RoleSet = dataSet as Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet;
			if (RoleSet != null)
			{
				return this.Fill(RoleSet);
			}
			RoleSet = new Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet();
			this.Fill(RoleSet);
			// Merge adds or replaces the Role table in the caller's set, and the method still
			// returns zero.
			dataSet.Merge(RoleSet);
			return 0;
		}
		/// <summary>
		/// Method to retrieve a limited number of rows from the data source.
		/// </summary>
		/// <param name="dataSet">The System.Data.DataSet to fill with records and, if necessary, schema.</param>
		/// <param name="startRow">Indicates the zero based record number to start accessing records.</param>
		/// <param name="maxRows">Indicates the maximum number of records to include in the filled RecordSet.</param>
		/// <returns>
		/// Returns the number of rows successfully added to or refreshed in the System.Data.DataSet. This does not include rows affected by statements that do not return rows.
		/// </returns>
		/// <remarks>	
		/// When an unhandled error occurs during the fill, the <b>System.Data.IDataAdapter.Fill(System.Data.DataSet)</b> method stops and the <b>Boolean</b> is
		/// <b>true</b>. No further rows are processed. System.Data.DataRow objects that have already been
		/// added to the System.Data.DataTable remain. If the System.Data.IDataAdapter.Fill(System.Data.DataSet) method is called
		/// again, the <b>DataRow</b> is added. Filling behavior can be modified by using the System.Data.IDataAdapter.FillError event.
		/// </remarks>
		public virtual int FillPage(Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet dataSet, int startRow, int maxRows)
		{
			// Keyed only on the page bounds, so every FillPage call with the same startRow and
			// maxRows shares one cache entry.
			if (!EnterpriseLibrary.Instance.GetCache().Retrieve(dataSet, "FillPage", Vallevan.Caching.FillMethod.PageFilled, new string[] {  }, new object[] {  }, startRow, maxRows))
			{
				InitializeMembers();
				connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
				RoleSet = dataSet;
				try
				{
					// LoadChildRole reads the whole table ordered by RoleId; startRow rows are
					// skipped and then at most maxRows rows are added.
					LoadChildRole(startRow,maxRows);
					dataSet.AcceptChanges();
					EnterpriseLibrary.Instance.GetCache().Add(dataSet, "FillPage", Vallevan.Caching.FillMethod.PageFilled, new string[] {  }, new object[] {  }, startRow, maxRows, Configuration.Cache.PrettyOften);
				}
				finally
				{
					Cleanup();
				}
			}
			return 0;
		}

		/// <summary>
		/// Retrieve the number of records in the table.
		/// </summary>
		/// <returns>Number of records with the required mask in table.</returns>
		public virtual int GetRecordCount()
		{
			try
			{
				InitializeMembers();
				return this.GetInternalRecordCount();
			}
			finally
			{
				Cleanup();
			}
		}
		/// <summary>
		/// Retrieve the internal number of records in the table.
		/// </summary>
		/// <returns>Number of records with the required mask in table.</returns>
		private int GetInternalRecordCount()
		{
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			cmRoleSelect2 = connDefault.GetNewCommand(
			"SELECT COUNT(*) FROM Role " + 
			" FOR FETCH ONLY",
			false);
			RoleSelect2 = cmRoleSelect2.FetchData();
			// A NULL count becomes zero.
			recordCount = RoleSelect2.IsDBNull(0) ? 0 : RoleSelect2.GetInt32(0);
			RoleSelect2.Close();
			return recordCount;
		}
		/// <summary>
		/// Method to get an array of IParameters that act as the current select statement's parameters.
		/// </summary>
		/// <returns>Array of IParameters that act as the current select statement's parameters.</returns>
		/// <remarks>
		/// This method should be used to determine which arguments should be passed as a parameter to the select statement of the data adapter.
		/// </remarks>
		public virtual System.Data.IDataParameter[] GetFillParameters()
		{
			// The parameter array is created once and reused; after this call and once a value is
			// set, the parameterless Fill switches to filling by the RoleId it carries.
			if (fillDataParameters == null)
			{
				System.Data.Common.DbProviderFactory factory;
				// The OleDb factory must be registered in the provider configuration, or
				// GetFactory throws.
				factory = System.Data.Common.DbProviderFactories.GetFactory("System.Data.OleDb");
				System.Data.Common.DbParameter dbParameter = factory.CreateParameter();
				dbParameter.ParameterName = "RoleId";
				dbParameter.DbType = System.Data.DbType.Int32;
				fillDataParameters = new System.Data.Common.DbParameter[]
				{
					dbParameter
				};
			}
			return fillDataParameters;
		}

		/// <summary>
		/// <para>Updates the data source with the inserts, updates, or deletes made to the specified System.Data.DataSet.</para>
		/// </summary>
		/// <param name="dataSet">The System.Data.DataSet to use to update the data source.</param>
		/// <returns>The number of rows successfully updated from the System.Data.DataSet.</returns>
		public virtual int Update(System.Data.DataSet dataSet)
		{
			InitializeMembers();
			// A set that is not a RoleDataSet leaves RoleSet null and is rejected further down
			// with an ArgumentException.
			RoleSet = dataSet as Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet;
			// The connection is opened before the type check, so a wrong type still pays for the
			// connection setup.
			connDefault = dsDefault.GetReadWriteConnection(daCurrentTransaction);
			if (RoleSet != null)
			{
				try
				{
					// All row changes run in one transaction; any exception, including a
					// concurrency or unique-name failure, rolls back every row and is rethrown.
					connDefault.BeginTransaction();
					foreach (Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet.RoleRow rowList in RoleSet.Role)
					{
						rowRole = rowList;
						// Unchanged rows are skipped; ReadRowRole must run before the branch
						// because it sets _Gxremove and the original values the checks use.
						if (Vallevan.Data.Helpers.IsRowChanged(rowRole))
						{
							this.ReadRowRole();
							if (rowRole.RowState == System.Data.DataRowState.Added)
							{
								this.InsertRole();
							}
							else
							{
								if (this._Gxremove)
								{
									this.Delete();
								}
								else
								{
									this.UpdateRole();
								}
							}
						}
					}
					// The cache is updated and changes accepted only after commit, so a failed
					// commit leaves the pending changes in the data set.
					connDefault.Commit();
					// The cache is updated before AcceptChanges, while row states still show what
					// changed; reversing the order would hide the changes.
					EnterpriseLibrary.Instance.GetCache().Update(RoleSet, (long) Configuration.Cache.PrettyOften);
					dataSet.AcceptChanges();
				}
				catch (System.Exception)
				{
					connDefault.Rollback();
					throw;
				}
				finally
				{
					Cleanup();
				}
			}
			else
			{
				throw new System.ArgumentException(resourceManager.GetString("nulldset"));
			}
			return 0;
		}
		private void LoadRowRole()
		{
			this.OnLoadActionsRole();
			this.AddRowRole();
		}
		private void ReadRowRole()
		{
			// Gx_mode follows the row state and is read by the name casing and the concurrency
			// check.
			Gx_mode = Vallevan.Utils.Mode.FromRowState(rowRole.RowState);
			if (rowRole.RowState != System.Data.DataRowState.Added)
			{
				// For updated and deleted rows the original values are kept for the concurrency
				// comparison in CheckOptimisticConcurrencyRole.
				m__RoleNameOriginal = rowRole["RoleName", System.Data.DataRowVersion.Original];
				m__RoleDescriptionOriginal = rowRole["RoleDescription", System.Data.DataRowVersion.Original];
				m__RoleIsAdministratorOriginal = rowRole["RoleIsAdministrator", System.Data.DataRowVersion.Original];
			}
			else
			{
				// An added row has no original version, so its current values are used instead;
				// they are never compared because inserts skip the check.
				m__RoleNameOriginal = rowRole["RoleName"];
				m__RoleDescriptionOriginal = rowRole["RoleDescription"];
				m__RoleIsAdministratorOriginal = rowRole["RoleIsAdministrator"];
			}
			this._Gxremove = rowRole.RowState == System.Data.DataRowState.Deleted;
			if (this._Gxremove)
			{
				// A deleted row's values cannot be read through its current version, so a copy
				// built from the original values is worked on instead.
				rowRole = (Vallevan.EnterpriseLibrary.Security.Database.DataSets.RoleDataSet.RoleRow) Vallevan.Utils.DataSetUtil.CloneOriginalDataRow(rowRole);
			}
		}
		private void LoadRole()
		{
			if (!rowRole.IsRoleNameNull())
			{
				if (Gx_mode == System.Data.StatementType.Insert || Gx_mode == System.Data.StatementType.Update)
				{
					// Names are stored in sentence case on insert and update, so the unique check
					// compares the cased value.
					rowRole.RoleName = Vallevan.Utils.StringUtil.ToSentenceCase(rowRole.RoleName);
				}
			}
		}
		private void OnLoadActionsRole()
		{
			if (!rowRole.IsRoleNameNull())
			{
				if (Gx_mode == System.Data.StatementType.Insert || Gx_mode == System.Data.StatementType.Update)
				{
					rowRole.RoleName = Vallevan.Utils.StringUtil.ToSentenceCase(rowRole.RoleName);
				}
			}
		}
		private void CheckExtendedTableRole()
		{
			if (!rowRole.IsRoleNameNull())
			{
				if (Gx_mode == System.Data.StatementType.Insert || Gx_mode == System.Data.StatementType.Update)
				{
					// Runs before the INSERT or UPDATE, so the sentence-cased name is what gets
					// written.
					rowRole.RoleName = Vallevan.Utils.StringUtil.ToSentenceCase(rowRole.RoleName);
				}
			}
		}
		private void CheckUniqueIndexRole()
		{
			Vallevan.Data.ReadWriteCommand cmRoleSelect = connDefault.GetNewCommand(
			"SELECT RoleName FROM Role " + 
			"WHERE ( RoleName = ?) and Not ( RoleId = ?)  FOR FETCH ONLY",
			false);
			if (cmRoleSelect.IDbCommand.Parameters.Count == 0)
			{
				cmRoleSelect.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleName",System.Data.DbType.AnsiString, 255));
				cmRoleSelect.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId",System.Data.DbType.Int32));
			}
			cmRoleSelect.SetParameter(0, rowRole["RoleName"]);
			cmRoleSelect.SetParameter(1, rowRole["RoleId"]);
			System.Data.IDataReader RoleSelect = cmRoleSelect.FetchData();
			if (cmRoleSelect.HasMoreRows)
			{
				RoleSelect.Close();
				// The unique-name check runs after the statement, inside the transaction, so
				// throwing here rolls the insert or update back.
				throw new IRoleNameIndexAlreadyExistsException(string.Format(resourceManager.GetString("1004"), "Role", "Role Name"));
			}
			RoleSelect.Close();
		}
		private void GetByPrimaryKey()
		{
			Vallevan.Data.ReadWriteCommand cmRoleSelect = connDefault.GetNewCommand(
			"SELECT RoleId, RoleName, RoleDescription, RoleIsAdministrator FROM Role " + 
			"WHERE RoleId = ?  FOR FETCH ONLY",
			false);
			if (cmRoleSelect.IDbCommand.Parameters.Count == 0)
			{
				cmRoleSelect.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId",System.Data.DbType.Int32));
			}
			cmRoleSelect.SetParameter(0, rowRole["RoleId"]);
			System.Data.IDataReader RoleSelect = cmRoleSelect.FetchData();
			if (cmRoleSelect.HasMoreRows)
			{
				this.RcdFound4 = 1;
				rowRole["RoleId"] = dsDefault.Db.GetInt32(RoleSelect, 0);
				rowRole["RoleName"] = dsDefault.Db.GetString(RoleSelect, 1);
				rowRole["RoleDescription"] = dsDefault.Db.GetString(RoleSelect, 2);
				rowRole["RoleIsAdministrator"] = dsDefault.Db.GetBoolean(RoleSelect, 3);
				sMode4 = Gx_mode;
				// The mode is switched to Select for loading and then restored, so the name casing
				// in LoadRole does not apply to data read from the database.
				Gx_mode = System.Data.StatementType.Select;
				this.LoadRole();
				Gx_mode = sMode4;
			}
			else
			{
				this.RcdFound4 = 0;
			}
			RoleSelect.Close();
		}
		private void CheckOptimisticConcurrencyRole()
		{
			// Inserts have no stored row to compare against, so the check covers only updates and
			// deletes.
			if (Gx_mode != System.Data.StatementType.Insert)
			{
				Vallevan.Data.ReadWriteCommand cmRoleSelect = connDefault.GetNewCommand(
				"SELECT RoleId, RoleName, RoleDescription, RoleIsAdministrator FROM Role " + 
				"WHERE RoleId = ?  FOR UPDATE ",
				false);
				if (cmRoleSelect.IDbCommand.Parameters.Count == 0)
				{
					cmRoleSelect.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId",System.Data.DbType.Int32));
				}
				cmRoleSelect.SetParameter(0, rowRole["RoleId"]);
				System.Data.IDataReader RoleSelect = cmRoleSelect.FetchData();
				if (cmRoleSelect.Locked)
				{
					RoleSelect.Close();
					throw new RoleDataLockedException(
						string.Format(System.Globalization.CultureInfo.InvariantCulture,
									  resourceManager.GetString("lock"),
									  resourceManagerTables.GetString("Role")));
				}
				// Fails if the row is gone, or if the name, description or administrator flag
				// differs from the original, which means another session changed the row after it
				// was read.
				if ((!cmRoleSelect.HasMoreRows) || (!Vallevan.Utils.StringUtil.ObjectStringEquals(this.m__RoleNameOriginal, dsDefault.Db.GetString(RoleSelect, 1)) || !Vallevan.Utils.StringUtil.ObjectStringEquals(this.m__RoleDescriptionOriginal, dsDefault.Db.GetString(RoleSelect, 2)) || !this.m__RoleIsAdministratorOriginal.Equals(dsDefault.Db.GetBoolean(RoleSelect, 3))) )
				{
					RoleSelect.Close();
					throw new RoleDataChangedException(
						string.Format(System.Globalization.CultureInfo.InvariantCulture,
									  resourceManager.GetString("waschg"),
									  resourceManagerTables.GetString("Role")));
				}
				RoleSelect.Close();
			}
		}

		private void InsertRole()
		{
			this.CheckOptimisticConcurrencyRole();
			this.CheckExtendedTableRole();
			this.AfterConfirmRole();
			Vallevan.Data.ReadWriteCommand cmRoleInsert = connDefault.GetNewCommand(
			"INSERT INTO Role (RoleName, RoleDescription, " + 
			"RoleIsAdministrator) " + 
			" VALUES (?, ?, ?)",
			false);
			if (cmRoleInsert.IDbCommand.Parameters.Count == 0)
			{
				cmRoleInsert.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleName",System.Data.DbType.AnsiString, 255));
				cmRoleInsert.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleDescription",System.Data.DbType.AnsiString, 128));
				cmRoleInsert.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleIsAdministrator",System.Data.DbType.Int16));
			}
			// A duplicate key is flagged on the command instead of thrown, so the code below can
			// decide what to do.
			cmRoleInsert.ErrorMask = cmRoleInsert.ErrorMask | Vallevan.Data.ErrorMask.UniqueIndex;
			cmRoleInsert.SetParameter(0, rowRole["RoleName"]);
			cmRoleInsert.SetParameter(1, rowRole["RoleDescription"]);
			// The flag is stored as a small integer, one for true and zero for false.
			cmRoleInsert.SetParameter(2, ((bool) rowRole["RoleIsAdministrator"] ? 1 : 0));
			cmRoleInsert.ExecuteStmt();
			// The identity is read only when the insert succeeded; IDENTITY_VAL_LOCAL returns the
			// value generated in this session.
			if (! (cmRoleInsert.ForeignKeyError || cmRoleInsert.DupKey) ) 
			{
				Vallevan.Data.ReadWriteCommand cmRoleSelect = connDefault.GetNewCommand(
				"SELECT IDENTITY_VAL_LOCAL() FROM Role " + 
				" FOR FETCH ONLY",
				true);
				System.Data.IDataReader RoleSelect = cmRoleSelect.FetchData();
				// The identity comes back as a decimal and is narrowed to int, so it must stay
				// within the int range.
				rowRole.RoleId = (int) RoleSelect.GetDecimal(0);
				RoleSelect.Close();
			}
			// Called on every insert, after the new RoleId is known, so the row's own id is
			// excluded from the duplicate search.
			CheckUniqueIndexRole();
			this.OnRoleUpdated(new RoleEventArgs(rowRole, System.Data.StatementType.Insert));
			this.EndLevelRole();
		}
		private void UpdateRole()
		{
			this.CheckOptimisticConcurrencyRole();
			this.CheckExtendedTableRole();
			this.AfterConfirmRole();
			Vallevan.Data.ReadWriteCommand cmRoleUpdate = connDefault.GetNewCommand(
			"UPDATE Role SET RoleName=?, RoleDescription=?, " + 
			"RoleIsAdministrator=? " + 
			" WHERE RoleId = ?",
			false);
			if (cmRoleUpdate.IDbCommand.Parameters.Count == 0)
			{
				cmRoleUpdate.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleName",System.Data.DbType.AnsiString, 255));
				cmRoleUpdate.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleDescription",System.Data.DbType.AnsiString, 128));
				cmRoleUpdate.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleIsAdministrator",System.Data.DbType.Int16));
				cmRoleUpdate.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId",System.Data.DbType.Int32));
			}
			cmRoleUpdate.ErrorMask = cmRoleUpdate.ErrorMask | Vallevan.Data.ErrorMask.UniqueIndex;
			cmRoleUpdate.SetParameter(0, rowRole["RoleName"]);
			cmRoleUpdate.SetParameter(1, rowRole["RoleDescription"]);
			cmRoleUpdate.SetParameter(2, ((bool) rowRole["RoleIsAdministrator"] ? 1 : 0));
			cmRoleUpdate.SetParameter(3, rowRole["RoleId"]);
			cmRoleUpdate.ExecuteStmt();
			// For updates the name is searched only when the database reported a duplicate key,
			// and the search turns that into the specific exception.
			if (cmRoleUpdate.DupKey)
			{
				CheckUniqueIndexRole();
			}
			this.OnRoleUpdated(new RoleEventArgs(rowRole, System.Data.StatementType.Update));
			this.EndLevelRole();
		}
		private void Delete()
		{
			// Set explicitly because ReadRowRole derived it from the Deleted row state, and the
			// events and the concurrency check must see Delete.
			Gx_mode = System.Data.StatementType.Delete;
			this.CheckOptimisticConcurrencyRole();
			this.AfterConfirmRole();
			Vallevan.Data.ReadWriteCommand cmRoleDelete = connDefault.GetNewCommand(
			"DELETE FROM Role " + 
			" WHERE RoleId = ?",
			false);
			if (cmRoleDelete.IDbCommand.Parameters.Count == 0)
			{
				cmRoleDelete.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId",System.Data.DbType.Int32));
			}
			// A foreign key violation is flagged instead of thrown, so CheckDeleteErrorsRole can
			// report which table still refers to the role.
			cmRoleDelete.ErrorMask = cmRoleDelete.ErrorMask | Vallevan.Data.ErrorMask.ForeignKey;
			cmRoleDelete.SetParameter(0, rowRole["RoleId"]);
			cmRoleDelete.ExecuteStmt();
			if (cmRoleDelete.ForeignKeyError)
			{
				// Checks RoleUser first and then RolePermission, and throws for the first one that
				// still has a row for this role.
				CheckDeleteErrorsRole();
			}
			this.OnRoleUpdated(new RoleEventArgs(rowRole, System.Data.StatementType.Delete));
			// Marks the working copy as deleted after the event has fired, so handlers still see
			// the row's values.
			rowRole.Delete();
			sMode4 = Gx_mode;
			Gx_mode = System.Data.StatementType.Delete;
			this.EndLevelRole();
			this.Gx_mode = sMode4;
		}
		private void CheckDeleteErrorsRole()
		{
			Vallevan.Data.ReadWriteCommand cmRoleSelect = connDefault.GetNewCommand(
			"SELECT RoleId, UserId FROM RoleUser " + 
			"WHERE RoleId = ? FETCH FIRST 1 ROWS ONLY  FOR FETCH ONLY",
			false);
			if (cmRoleSelect.IDbCommand.Parameters.Count == 0)
			{
				cmRoleSelect.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId",System.Data.DbType.Int32));
			}
			cmRoleSelect.SetParameter(0, rowRole["RoleId"]);
			System.Data.IDataReader RoleSelect = cmRoleSelect.FetchData();
			if (cmRoleSelect.HasMoreRows)
			{
				RoleSelect.Close();
				throw new RoleUserInvalidDeleteException(
					string.Format(resourceManager.GetString("del"), "RoleUser"));
			}
			RoleSelect.Close();
			Vallevan.Data.ReadWriteCommand cmRoleSelect1 = connDefault.GetNewCommand(
			"SELECT RoleId, PermissionId FROM RolePermission " + 
			"WHERE RoleId = ? FETCH FIRST 1 ROWS ONLY  FOR FETCH ONLY",
			false);
			if (cmRoleSelect1.IDbCommand.Parameters.Count == 0)
			{
				cmRoleSelect1.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId",System.Data.DbType.Int32));
			}
			cmRoleSelect1.SetParameter(0, rowRole["RoleId"]);
			System.Data.IDataReader RoleSelect1 = cmRoleSelect1.FetchData();
			if (cmRoleSelect1.HasMoreRows)
			{
				RoleSelect1.Close();
				throw new RolePermissionInvalidDeleteException(
					string.Format(resourceManager.GetString("del"), "RolePermission"));
			}
			RoleSelect1.Close();
		}
		private void EndLevelRole()
		{
			this.IsModified = 0;
		}

		private void ScanByRoleId(int startRow, int maxRows)
		{
			m_WhereString = " WHERE TM1.RoleId = ?";
			scmdbuf = "SELECT " + m_SelectString4 + "  FROM Role TM1" + m_WhereString + "  ORDER BY TM1.RoleId  FOR FETCH ONLY";
			cmRoleSelect7 = connDefault.GetNewCommand(scmdbuf, false);
			if (cmRoleSelect7.IDbCommand.Parameters.Count == 0)
			{
				cmRoleSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleId",System.Data.DbType.Int32));
			}
			cmRoleSelect7.SetParameter(0, rowRole["RoleId"]);
			RoleSelect7 = cmRoleSelect7.FetchData();
			// RcdFound4 is reset before loading, so the flag reflects only this scan.
			RcdFound4 = 0;
			ScanLoadRole();
		}
		private void ScanByRoleName(int startRow, int maxRows)
		{
			m_WhereString = " WHERE TM1.RoleName = ?";
			scmdbuf = "SELECT " + m_SelectString4 + "  FROM Role TM1" + m_WhereString + "  ORDER BY TM1.RoleId  FOR FETCH ONLY";
			cmRoleSelect7 = connDefault.GetNewCommand(scmdbuf, false);
			if (cmRoleSelect7.IDbCommand.Parameters.Count == 0)
			{
				cmRoleSelect7.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("RoleName",System.Data.DbType.AnsiString, 255));
			}
			cmRoleSelect7.SetParameter(0, rowRole["RoleName"]);
			RoleSelect7 = cmRoleSelect7.FetchData();
			RcdFound4 = 0;
			ScanLoadRole();
		}
		private void ScanStartRole(int startRow, int maxRows)
		{
			m_WhereString = "";
			scmdbuf = "SELECT " + m_SelectString4 + "  FROM Role TM1" + m_WhereString + "  ORDER BY TM1.RoleId  FOR FETCH ONLY";
			cmRoleSelect7 = connDefault.GetNewCommand(scmdbuf, false);
			RoleSelect7 = cmRoleSelect7.FetchData();
			RcdFound4 = 0;
			ScanLoadRole();
		}
		private void ScanNextRole()
		{
			// Advances the shared reader and records whether a row was read.
			cmRoleSelect7.HasMoreRows = RoleSelect7.Read();
			RcdFound4 = 0;
			ScanLoadRole();
		}
		private void SkipNextRole()
		{
			// Moves past a row without copying it into rowRole; used only to skip rows before the
			// page start.
			cmRoleSelect7.HasMoreRows = RoleSelect7.Read();
			RcdFound4 = 0;
			if (cmRoleSelect7.HasMoreRows)
			{
				RcdFound4 = 1;
			}
		}
		private void ScanLoadRole()
		{
			Gx_mode = System.Data.StatementType.Select;
			if (cmRoleSelect7.HasMoreRows)
			{
				RcdFound4 = 1;
				rowRole["RoleId"] = dsDefault.Db.GetInt32(RoleSelect7, 0);
				rowRole["RoleName"] = dsDefault.Db.GetString(RoleSelect7, 1);
				rowRole["RoleDescription"] = dsDefault.Db.GetString(RoleSelect7, 2);
				rowRole["RoleIsAdministrator"] = dsDefault.Db.GetBoolean(RoleSelect7, 3);
			}
		}
		private void ScanEndRole()
		{
			RoleSelect7.Close();
		}
		protected void Cleanup()
		{
			this.dsDefault.Dispose();
		}
		private void AfterConfirmRole()
		{
			this.OnRoleUpdating(new RoleEventArgs(rowRole, Gx_mode));
		}
		private void OnRoleUpdated(RoleEventArgs e)
		{
			if (RoleUpdated != null)
			{
				RoleUpdated(this, e);
			}
		}
		private void OnRoleUpdating(RoleEventArgs e)
		{
			if (RoleUpdating != null)
			{
				RoleUpdating(this, e);
			}
		}
		private void CreateNewRowRole()
		{
			rowRole = RoleSet.Role.NewRoleRow();
		}
		private void LoadChildRole(int startRow, int maxRows)
		{
			CreateNewRowRole();
			// Saves the constraint setting so it can be put back after the bulk load, because
			// BeginLoadData turns notifications and constraints off while loading.
			bool enforceConstraints = RoleSet.EnforceConstraints;
			RoleSet.Role.BeginLoadData();
			ScanStartRole(startRow, maxRows);
			this.LoadDataRole(startRow,maxRows);
			RoleSet.Role.EndLoadData();
			RoleSet.EnforceConstraints = enforceConstraints;
		}
		private void LoadDataRole(int startRow, int maxRows)
		{
			// Skips startRow rows, or fewer if the reader runs out first.
			while ((this.RcdFound4 != 0) && startRow > 0)
			{
				this.SkipNextRole();
				startRow--;
			}
			int rowsRetrieved = 0;
			if (this.RcdFound4 != 0)
			{
				// Copies the current reader row into rowRole, which the skip loop did not do.
				this.ScanLoadRole();
				// maxRows of -1 never matches the counter, so every remaining row is loaded.
				while (this.RcdFound4 != 0 && rowsRetrieved != maxRows)
				{
					rowsRetrieved++;
					this.LoadRowRole();
					// Each loaded row is added to the table, so a new row is needed for the next
					// record.
					this.CreateNewRowRole();
					this.ScanNextRole();
				}
			}
			// Sets found only if rows were added, so a page past the end returns nothing and
			// RcdFound4 stays zero.
			if (rowsRetrieved > 0)
			{
				this.RcdFound4 = 1;
			}
			// Closes the reader even when no rows were loaded.
			this.ScanEndRole();
		}
		private void LoadByRoleId(int startRow, int maxRows)
		{
			bool enforceConstraints = RoleSet.EnforceConstraints;
			RoleSet.Role.BeginLoadData();
			ScanByRoleId(startRow, maxRows);
			this.LoadDataRole(startRow,maxRows);
			RoleSet.Role.EndLoadData();
			RoleSet.EnforceConstraints = enforceConstraints;
		}
		private void LoadByRoleName(int startRow, int maxRows)
		{
			bool enforceConstraints = RoleSet.EnforceConstraints;
			RoleSet.Role.BeginLoadData();
			ScanByRoleName(startRow, maxRows);
			this.LoadDataRole(startRow,maxRows);
			RoleSet.Role.EndLoadData();
			RoleSet.EnforceConstraints = enforceConstraints;
		}
		private void AddRowRole()
		{
			RoleSet.Role.AddRoleRow(rowRole);
		}
		private void Initialize()
		{
			resourceManager = Vallevan.Utils.ResourceManager.Instance;
			resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", System.Reflection.Assembly.GetExecutingAssembly());
			RcdFound4 = 0;
			scmdbuf = "";
			recordCount = 0;
			_Gxremove = false;
			m__RoleNameOriginal = new object();
			m__RoleDescriptionOriginal = new object();
			m__RoleIsAdministratorOriginal = new object();
			IsModified = 0;
			m_WhereString = "";
			// When no transaction was set, the one stored in the thread's named data slot is used,
			// so adapters on the same thread share it.
			if (Transaction == null || Transaction == m_SlotTransaction)
			{
				Transaction = m_SlotTransaction = (System.Data.IDbTransaction) System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot(Vallevan.Data.VallevanTransaction.TransactionSlotName));
			} // Make Transaction session variable
		}
	} // end class RoleDataAdapter

}
