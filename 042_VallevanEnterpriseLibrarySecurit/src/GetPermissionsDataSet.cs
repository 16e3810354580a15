/*
 * Holds the result of a permissions query in memory as a typed DataSet with one table,
 * RolePermission, which has two nullable string columns for a permission's description and name.
 * It also defines typed row, event-argument and delegate types for that table. InitClass builds
 * the schema and tags the set, the table and each column with descriptive extended properties.
 * InitVars rebinds the cached table and column fields by name after cloning, XML reading or
 * deserialization, and SchemaChanged reruns it whenever a table or relation is removed. Incoming
 * XML or serialized data either rebuilds the table from an embedded schema or fills the existing
 * schema.
 */
namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets {
    using System;
    using System.Data;
    using System.Xml;
    using System.Runtime.Serialization;
    using System.Collections;
    using System.Xml.Schema;
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    [Serializable()]
    public class GetPermissionsDataSet : DataSet {
        
        /// <summary>
        /// Cached RolePermission table. InitClassBase sets it directly and InitVars refreshes it.
        /// It becomes null when the set holds no table of that name, because InitVars casts the
        /// result of a name lookup.
        /// </summary>
        private RolePermissionDataTable tableRolePermission;

        /// <summary>
        /// Starts as ExcludeSchema, so unless a caller changes it, serialization leaves the schema
        /// out and this class rebuilds the schema itself.
        /// </summary>
        private System.Data.SchemaSerializationMode _schemaSerializationMode = System.Data.SchemaSerializationMode.ExcludeSchema;

        /// <summary>
        /// Builds the schema inside BeginInit/EndInit. The removal handler is attached only after
        /// InitClass has added the table, and it reacts only to removals.
        /// </summary>
        public GetPermissionsDataSet() {
            this.BeginInit();
            this.InitClass();
            System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler1 = new System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            this.Tables.CollectionChanged += schemaChangedHandler1;
            this.Relations.CollectionChanged += schemaChangedHandler1;
            this.EndInit();
        }
        
        /// <summary>
        /// Returns the cached field without a lookup, so it is only as current as the last InitVars
        /// or InitClassBase call.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public RolePermissionDataTable RolePermission {
            get {
                return this.tableRolePermission;
            }
        }
        
        /// <summary>
        /// Incoming data does not read this value: the deserialization constructor and
        /// ReadXmlSerializable ask DetermineSchemaSerializationMode about the payload itself.
        /// </summary>
        public override System.Data.SchemaSerializationMode SchemaSerializationMode {
            get {
                return this._schemaSerializationMode;
            }
            set {
                this._schemaSerializationMode = value;
            }
        }
        
        /// <summary>
        /// Hides the base property only to change its designer visibility; it returns the same
        /// collection.
        /// </summary>
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public new DataTableCollection Tables {
            get {
                return base.Tables;
            }
        }
        
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public new DataRelationCollection Relations {
            get {
                return base.Relations;
            }
        }
        
        /// <summary>
        /// Passes straight through to the base value; the attribute only declares true as the
        /// designer default.
        /// </summary>
        [global::System.ComponentModel.DefaultValueAttribute(true)]
        public new bool EnforceConstraints {
            get {
                return base.EnforceConstraints;
            }
            set {
                base.EnforceConstraints = value;
            }
        }
        
        /// <summary>
        /// Builds only the base schema (name, namespace and table). It does not add the set-level
        /// extended properties that InitClass adds.
        /// </summary>
        protected override void InitializeDerivedDataSet() {
            this.BeginInit();
            this.InitClassBase();
            this.EndInit();
        }
        
        /// <summary>
        /// base.Clone produces another instance of this type with the schema copied. InitVars then
        /// points the clone's cached fields at the clone's own table and columns instead of leaving
        /// them on whatever the clone was built with.
        /// </summary>
        public override System.Data.DataSet Clone() {
            GetPermissionsDataSet cln = ((GetPermissionsDataSet)(base.Clone()));
            cln.InitVars();
            return cln;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        protected override bool ShouldSerializeTables() {
            return false;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        protected override bool ShouldSerializeRelations() {
            return false;
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        private bool ShouldSerializeRolePermission() {
            return false;
        }
        
        /// <summary>
        /// Reads this set from XML. When the payload embeds its schema, the set is rebuilt from
        /// that schema. Otherwise the XML is read into the current schema while the set-level
        /// extended properties are kept.
        /// </summary>
        protected override void ReadXmlSerializable(XmlReader reader) {
            if ((this.DetermineSchemaSerializationMode(reader) == System.Data.SchemaSerializationMode.IncludeSchema)) {
                // Reset removes the existing table. This raises a Remove change, so SchemaChanged
                // runs InitVars and the cached field is null until the InitVars call at the end of
                // this branch.
                this.Reset();
                DataSet ds = new DataSet();
                ds.ReadXml(reader);
                if ((ds.Tables["RolePermission"] != null)) {
                    // The copy constructor carries only table-level settings such as name, prefix
                    // and capacity, so the new typed table starts with no columns.
                    base.Tables.Add(new RolePermissionDataTable(ds.Tables["RolePermission"]));
                }
                this.DataSetName = ds.DataSetName;
                this.Prefix = ds.Prefix;
                this.Namespace = ds.Namespace;
                this.Locale = ds.Locale;
                this.CaseSensitive = ds.CaseSensitive;
                this.EnforceConstraints = ds.EnforceConstraints;
                // With MissingSchemaAction.Add, the merge brings the columns into the empty typed
                // table along with the rows; preserveChanges false lets the incoming values win.
                this.Merge(ds, false, System.Data.MissingSchemaAction.Add);
                this.InitVars();
            }
            else {
                // The extended properties set in InitClass are dropped here and added back afterwards
                // for any key the XML did not bring in.
                System.Data.PropertyCollection savedProperties = ((System.Data.PropertyCollection)(this.ExtendedProperties.Clone()));
                // For example, if all fifteen InitClass keys were present and the XML carries only
                // ObjectType, the XML's ObjectType value is kept and the other fourteen saved
                // entries are re-added.
                this.ExtendedProperties.Clear();
                this.ReadXml(reader);
                foreach (System.Collections.DictionaryEntry savedEntry in savedProperties) {
                    if ((this.ExtendedProperties.ContainsKey(savedEntry.Key) == false)) {
                        this.ExtendedProperties.Add(savedEntry.Key, savedEntry.Value);
                    }
                }
                // ReadXml may have replaced tables or columns, so the cached fields are bound
                // again by name.
                this.InitVars();
            }
        }

        /// <summary>
        /// Produces this set's schema as an XmlSchema object by writing it to memory and parsing it
        /// back. The rewind is needed because the write leaves the stream at its end, where the
        /// read would find nothing.
        /// </summary>
        protected override System.Xml.Schema.XmlSchema GetSchemaSerializable() {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            this.WriteXmlSchema(new XmlTextWriter(stream, null));
            stream.Position = 0;
            return System.Xml.Schema.XmlSchema.Read(new XmlTextReader(stream), null);
        }
        
        /// <summary>
        /// Full rebind: the set's table field and the table's column fields.
        /// </summary>
        internal void InitVars() {
            this.InitVars(true);
        }
        
        /// <summary>
        /// Looks the table up by name and, when initTable is true, also rebinds that table's column
        /// fields. The deserialization constructor passes false on the binary path because the
        /// table's own deserialization constructor has already bound its columns.
        /// </summary>
        internal void InitVars(bool initTable) {
            this.tableRolePermission = ((RolePermissionDataTable)(base.Tables["RolePermission"]));
            if ((initTable == true)) {
                if ((this.tableRolePermission != null)) {
                    this.tableRolePermission.InitVars();
                }
            }
            // Each rebind sets the binary remoting format, so a later binary serialization of this
            // set uses binary rather than XML. The format is also in place for any set this call
            // rebinds after a clone or read.
            this.RemotingFormat = System.Data.SerializationFormat.Binary;
        }
        
        /// <summary>
        /// Only removals trigger a rebind. Additions leave the cached fields as they were until
        /// some other path sets them.
        /// </summary>
        private void SchemaChanged(object sender, System.ComponentModel.CollectionChangeEventArgs e) {
            if ((e.Action == System.ComponentModel.CollectionChangeAction.Remove)) {
                this.InitVars();
            }
        }
        
        /// <summary>
        /// Creates a throwaway instance to get its schema and adds that schema to xs, so each call
        /// adds one more schema. It returns a type whose content is a single wildcard element in
        /// the set's namespace.
        /// </summary>
        public static XmlSchemaComplexType GetTypedDataSetSchema(XmlSchemaSet xs) {
            GetPermissionsDataSet ds = new GetPermissionsDataSet();
            XmlSchemaComplexType type = new XmlSchemaComplexType();
            XmlSchemaSequence sequence = new XmlSchemaSequence();
            xs.Add(ds.GetSchemaSerializable());
            XmlSchemaAny any = new XmlSchemaAny();
            any.Namespace = ds.Namespace;
            sequence.Items.Add(any);
            type.Particle = sequence;
            return type;
        }
        
        /// <summary>
        /// Deserialization constructor. The false passed to the base stops the base from building a
        /// schema, so this constructor binds or builds the schema itself before attaching the
        /// removal handler.
        /// </summary>
        protected GetPermissionsDataSet(SerializationInfo info, StreamingContext context) : 
                base(info, context, false) {
            // Binary payloads already hold the restored typed table, so only the set's table field
            // needs binding before the method returns early.
            if ((this.IsBinarySerialized(info, context) == true)) {
                this.InitVars(false);
                System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler1 = new System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
                this.Tables.CollectionChanged += schemaChangedHandler1;
                this.Relations.CollectionChanged += schemaChangedHandler1;
                return;
            }
            // On the XML path the schema arrives as a string under the XmlSchema key.
            string strSchema = ((string)(info.GetValue("XmlSchema", typeof(string))));
            // This mirrors the schema branch of ReadXmlSerializable but reads only the schema. The
            // rows come afterwards from GetSerializationData.
            if ((this.DetermineSchemaSerializationMode(info, context) == System.Data.SchemaSerializationMode.IncludeSchema)) {
                DataSet ds = new DataSet();
                XmlTextReader schemaReader = new XmlTextReader(new System.IO.StringReader(strSchema));
                // A DTD in the schema string causes an exception instead of being processed. The
                // null resolver means no external resource is fetched while reading.
                schemaReader.DtdProcessing = DtdProcessing.Prohibit;
                schemaReader.XmlResolver = null;
                ds.ReadXmlSchema(schemaReader);
                if ((ds.Tables["RolePermission"] != null)) {
                    base.Tables.Add(new RolePermissionDataTable(ds.Tables["RolePermission"]));
                }
                this.DataSetName = ds.DataSetName;
                this.Prefix = ds.Prefix;
                this.Namespace = ds.Namespace;
                this.Locale = ds.Locale;
                this.CaseSensitive = ds.CaseSensitive;
                this.EnforceConstraints = ds.EnforceConstraints;
                this.Merge(ds, false, System.Data.MissingSchemaAction.Add);
                this.InitVars();
            }
            else {
                // Without an embedded schema choice, the schema text is read directly into this
                // instance rather than through a separate DataSet.
                XmlTextReader schemaReader = new XmlTextReader(new System.IO.StringReader(strSchema));
                schemaReader.DtdProcessing = DtdProcessing.Prohibit;
                schemaReader.XmlResolver = null;
                this.ReadXmlSchema(schemaReader);
            }
            // Loads the serialized data into whichever schema the branch above produced.
            this.GetSerializationData(info, context);
            // Attached on both XML paths, after all tables exist, so later removals trigger a
            // rebind.
            System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler = new System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            base.Tables.CollectionChanged += schemaChangedHandler;
            this.Relations.CollectionChanged += schemaChangedHandler;
        }
        
        /// <summary>
        /// Builds the base schema and then adds fifteen set-level extended properties.
        /// PropertyCollection.Add throws on a duplicate key, so this can run only once on a fresh
        /// instance.
        /// </summary>
        private void InitClass() {
            this.InitClassBase();
            this.ExtendedProperties.Add("DataAdapterName", "GetPermissionsDataAdapter");
            this.ExtendedProperties.Add("Vallevan.PermissionBaseId", "1");
            this.ExtendedProperties.Add("DataSetName", "GetPermissionsDataSet");
            this.ExtendedProperties.Add("DataAdapterInterfaceName", "IGetPermissionsDataAdapter");
            this.ExtendedProperties.Add("ObjectName", "GetPermissions");
            this.ExtendedProperties.Add("ObjectDescription", "GetPermissions");
            this.ExtendedProperties.Add("ObjectType", "DataProvider");
            this.ExtendedProperties.Add("ObjectPath", "\\Security\\Runtime");
            this.ExtendedProperties.Add("NameSpace", "Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.SqlServer");
            this.ExtendedProperties.Add("DataChangeFrequency", "AlmostNever");
            this.ExtendedProperties.Add("CachePriority", "Medium");
            this.ExtendedProperties.Add("DefaultBusinessComponent", "RolePermission");
            this.ExtendedProperties.Add("Vallevan.BCForNewOption", "");
            this.ExtendedProperties.Add("Vallevan.DescriptionAttribute", "");
            this.ExtendedProperties.Add("Vallevan.LowCardinality", "False");
        }
        
        /// <summary>
        /// The table's own constructor builds its columns. The field is assigned here directly, so
        /// no InitVars call is needed at construction.
        /// </summary>
        private void InitClassBase() {
            this.DataSetName = "GetPermissionsDataSet";
            this.Namespace = "http://www.tempuri.org/GetPermissions";
            this.tableRolePermission = new RolePermissionDataTable();
            base.Tables.Add(this.tableRolePermission);
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [Serializable()]
        public class RolePermissionDataTable : DataTable, System.Collections.IEnumerable {
            
            /// <summary>
            /// Cached column references, set by InitClass at construction or by InitVars name
            /// lookups afterwards.
            /// </summary>
            private DataColumn columnPermissionDescription;
            
            private DataColumn columnPermissionName;

            /// <summary>
            /// The table name is set before the columns are built inside BeginInit/EndInit.
            /// </summary>
            public RolePermissionDataTable() {
                this.TableName = "RolePermission";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            /// <summary>
            /// Copies only table-level settings, with no columns or rows; callers merge those in
            /// afterwards. Case sensitivity, locale and namespace are copied only where they differ
            /// from the owning set, and locales are compared by culture name. The source table must
            /// belong to a DataSet, because its DataSet is dereferenced.
            /// </summary>
            internal RolePermissionDataTable(DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
            public RolePermissionRow this[int index] {
                get {
                    return ((RolePermissionRow)(this.Rows[index]));
                }
            }

            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
            public virtual IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }

            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
            public override DataTable Clone() {
                RolePermissionDataTable cln = ((RolePermissionDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
            protected override DataTable CreateInstance() {
                return new RolePermissionDataTable();
            }
            
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
            public void AddRolePermissionRow(RolePermissionRow row) {
                this.Rows.Add(row);
            }

            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
            public RolePermissionRow NewRolePermissionRow() {
                return ((RolePermissionRow)(this.NewRow()));
            }
            
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new RolePermissionRow(builder);
            }
            
            /// <summary>
            /// Tells the base which row type this table uses when it creates typed row arrays.
            /// </summary>
            protected override Type GetRowType() {
                return typeof(RolePermissionRow);
            }
            
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
            public void RemoveRolePermissionRow(RolePermissionRow row) {
                this.Rows.Remove(row);
            }
            
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
            public static XmlSchemaComplexType GetTypedTableSchema(XmlSchemaSet xs) {
                XmlSchemaComplexType type = new XmlSchemaComplexType();
                XmlSchemaSequence sequence = new XmlSchemaSequence();
                GetPermissionsDataSet ds = new GetPermissionsDataSet();
                xs.Add(ds.GetSchemaSerializable());
                XmlSchemaAny any1 = new XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                any1.MinOccurs = new decimal(0);
                // decimal.MaxValue is how XmlSchema represents an unbounded maxOccurs.
                any1.MaxOccurs = decimal.MaxValue;
                any1.ProcessContents = System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any1);
                XmlSchemaAny any2 = new XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                any2.MinOccurs = new decimal(1);
                any2.ProcessContents = System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any2);
                XmlSchemaAttribute attribute1 = new XmlSchemaAttribute();
                attribute1.Name = "namespace";
                attribute1.FixedValue = ds.Namespace;
                type.Attributes.Add(attribute1);
                XmlSchemaAttribute attribute2 = new XmlSchemaAttribute();
                attribute2.Name = "tableTypeName";
                attribute2.FixedValue = "RolePermissionDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                return type;
            }

            /// <summary>
            /// The base restores the columns from the payload, and InitVars then binds the cached
            /// fields to them by name.
            /// </summary>
            protected RolePermissionDataTable(SerializationInfo info, StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }
            
            /// <summary>
            /// Either column property returns null if the last InitVars found no column by that
            /// name.
            /// </summary>
            public DataColumn PermissionDescriptionColumn {
                get {
                    return this.columnPermissionDescription;
                }
            }
            
            public DataColumn PermissionNameColumn {
                get {
                    return this.columnPermissionName;
                }
            }

            /// <summary>
            /// The overrides below raise these typed events after the matching base DataTable
            /// events.
            /// </summary>
            public event RolePermissionRowChangeEventHandler RolePermissionRowChanged;

            public event RolePermissionRowChangeEventHandler RolePermissionRowChanging;            

            public event RolePermissionRowChangeEventHandler RolePermissionRowDeleted;

            public event RolePermissionRowChangeEventHandler RolePermissionRowDeleting;

            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
            public RolePermissionRow AddRolePermissionRow(string permissionDescription, string permissionName) {
                RolePermissionRow rowRolePermissionRow = ((RolePermissionRow)(this.NewRow()));
                rowRolePermissionRow.ItemArray = new object[] {
                        permissionDescription,
                        permissionName};
                this.Rows.Add(rowRolePermissionRow);
                return rowRolePermissionRow;
            }
            
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
            internal void InitVars() {
                this.columnPermissionDescription = base.Columns["PermissionDescription"];
                this.columnPermissionName = base.Columns["PermissionName"];
            }

            /// <summary>
            /// Builds both string columns in a fixed order, with length limits, a DBNull default
            /// and descriptive extended properties, then adds the table-level properties. Calling
            /// it a second time would fail on the duplicate column names.
            /// </summary>
            public void InitClass() {
                this.columnPermissionDescription = new DataColumn("PermissionDescription", typeof(string), "", System.Data.MappingType.Element);
                this.columnPermissionDescription.Caption = "Permission Description";
                // Values longer than 128 characters are rejected when assigned.
                this.columnPermissionDescription.MaxLength = 128;
                // With a DBNull default, a new row reads as null here until a value is set, and
                // the typed getter then throws.
                this.columnPermissionDescription.DefaultValue = global::System.Convert.DBNull;
                this.columnPermissionDescription.ExtendedProperties.Add("IsKey", "false");
                this.columnPermissionDescription.ExtendedProperties.Add("ReadOnly", "true");
                this.columnPermissionDescription.ExtendedProperties.Add("VallevanType", "svchar");
                this.columnPermissionDescription.ExtendedProperties.Add("Description", "Permission Description");
                this.columnPermissionDescription.ExtendedProperties.Add("Length", "128");
                this.columnPermissionDescription.ExtendedProperties.Add("Decimals", "0");
                this.columnPermissionDescription.ExtendedProperties.Add("IsDomainAttribute", "true");
                this.columnPermissionDescription.ExtendedProperties.Add("DomainType", "Description");
                this.columnPermissionDescription.ExtendedProperties.Add("AllowDBNulls", "true");
                this.columnPermissionDescription.ExtendedProperties.Add("IsInReader", "true");
                this.columnPermissionDescription.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnPermissionDescription.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnPermissionDescription.ExtendedProperties.Add("Vallevan.InternalName", "PermissionDescription");
                base.Columns.Add(this.columnPermissionDescription);
                // The name column allows up to 255 characters, twice the description's 128 minus
                // one.
                this.columnPermissionName = new DataColumn("PermissionName", typeof(string), "", System.Data.MappingType.Element);
                this.columnPermissionName.Caption = "Permission";
                this.columnPermissionName.MaxLength = 255;
                this.columnPermissionName.DefaultValue = global::System.Convert.DBNull;
                this.columnPermissionName.ExtendedProperties.Add("IsKey", "false");
                this.columnPermissionName.ExtendedProperties.Add("ReadOnly", "true");
                this.columnPermissionName.ExtendedProperties.Add("VallevanType", "svchar");
                this.columnPermissionName.ExtendedProperties.Add("Description", "Permission");
                this.columnPermissionName.ExtendedProperties.Add("Length", "255");
                this.columnPermissionName.ExtendedProperties.Add("Decimals", "0");
                this.columnPermissionName.ExtendedProperties.Add("IsDomainAttribute", "true");
                this.columnPermissionName.ExtendedProperties.Add("DomainType", "NameIdLong");
                this.columnPermissionName.ExtendedProperties.Add("AllowDBNulls", "true");
                this.columnPermissionName.ExtendedProperties.Add("IsInReader", "true");
                this.columnPermissionName.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnPermissionName.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnPermissionName.ExtendedProperties.Add("Vallevan.InternalName", "PermissionName");
                base.Columns.Add(this.columnPermissionName);
                this.ExtendedProperties.Add("ParentLvl", "");
                this.ExtendedProperties.Add("LevelName", "GetPermissions");
                this.ExtendedProperties.Add("Description", "RolePermission");
                this.ExtendedProperties.Add("HasOrder", "false");
                this.ExtendedProperties.Add("OrderAttributes", "");
                this.ExtendedProperties.Add("Vallevan.NumberOfRows", "0");
            }

            /// <summary>
            /// The base event runs first, then the typed event. The cast relies on rows being
            /// created through NewRowFromBuilder.
            /// </summary>
            protected override void OnRowChanged(DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.RolePermissionRowChanged != null)) {
                    this.RolePermissionRowChanged(this, new RolePermissionRowChangeEvent(((RolePermissionRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Raised before a change is committed, following the same order as OnRowChanged.
            /// </summary>
            protected override void OnRowChanging(DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.RolePermissionRowChanging != null)) {
                    this.RolePermissionRowChanging(this, new RolePermissionRowChangeEvent(((RolePermissionRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Typed counterpart of RowDeleted, raised after the base event.
            /// </summary>
            protected override void OnRowDeleted(DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.RolePermissionRowDeleted != null)) {
                    this.RolePermissionRowDeleted(this, new RolePermissionRowChangeEvent(((RolePermissionRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Typed counterpart of RowDeleting, raised after the base event.
            /// </summary>
            protected override void OnRowDeleting(DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.RolePermissionRowDeleting != null)) {
                    this.RolePermissionRowDeleting(this, new RolePermissionRowChangeEvent(((RolePermissionRow)(e.Row)), e.Action));
                }
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public class RolePermissionRow : DataRow {
            
            /// <summary>
            /// Owning table, captured once so each accessor can reach its column without a name
            /// lookup.
            /// </summary>
            private RolePermissionDataTable tableRolePermission;

            internal RolePermissionRow(DataRowBuilder rb) : 
                    base(rb) {
                this.tableRolePermission = ((RolePermissionDataTable)(this.Table));
            }
            
            /// <summary>
            /// The indexer returns DBNull for a null field, and casting DBNull to string throws
            /// InvalidCastException, which is rethrown as StrongTypingException. Callers should
            /// check IsPermissionDescriptionNull first.
            /// </summary>
            public string PermissionDescription {
                get {
                    try {
                        return ((string)(this[this.tableRolePermission.PermissionDescriptionColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("Cannot get value PermissionDescription because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tableRolePermission.PermissionDescriptionColumn] = value;
                }
            }
            
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
            public bool IsPermissionDescriptionNull() {
                return this.IsNull(this.tableRolePermission.PermissionDescriptionColumn);
            }
            
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
            public void SetPermissionDescriptionNull() {
                this[this.tableRolePermission.PermissionDescriptionColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Same DBNull handling as PermissionDescription; check IsPermissionNameNull before
            /// reading.
            /// </summary>
            public string PermissionName {
                get {
                    try {
                        return ((string)(this[this.tableRolePermission.PermissionNameColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("Cannot get value PermissionName because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tableRolePermission.PermissionNameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
            public bool IsPermissionNameNull() {
                return this.IsNull(this.tableRolePermission.PermissionNameColumn);
            }
            
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
            public void SetPermissionNameNull() {
                this[this.tableRolePermission.PermissionNameColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        public class RolePermissionRowChangeEvent : EventArgs {
            
            /// <summary>
            /// Typed row and action, filled once in the constructor and exposed read-only.
            /// </summary>
            private RolePermissionRow eventRow;
            
            private DataRowAction eventAction;

            public RolePermissionRowChangeEvent(RolePermissionRow row, DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            public RolePermissionRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            public DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }

        /// <summary>
        /// Signature shared by the four typed row events on RolePermissionDataTable.
        /// </summary>
        public delegate void RolePermissionRowChangeEventHandler(object sender, RolePermissionRowChangeEvent e);
    }
}
