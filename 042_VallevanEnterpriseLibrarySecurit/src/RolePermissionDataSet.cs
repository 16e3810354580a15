/*
 * Holds role-to-permission link rows in memory as a DataSet with one table named "RolePermission",
 * which has typed row accessors, typed row events and serialization that rebuilds the typed table.
 * The public constructor builds the table and its columns through InitClass. InitVars re-binds the
 * cached table and column fields after anything that can swap them out: Clone, an XML read,
 * deserialization or the removal of a table or relation. Each row is keyed by the RoleId and
 * PermissionId pair, and FindByRoleIdPermissionId looks rows up by that pair. The table's raw row
 * events are passed on to typed handlers through RolePermissionRowChangeEvent.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Runtime.CompilerServices;
using System.Collections;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets {
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    [global::System.Serializable()]
    public class RolePermissionDataSet : DataSet {

        /// <summary>
        /// Cached typed table behind the RolePermission property. InitClassBase sets it and
        /// InitVars re-reads it from Tables by name, so it is null whenever no table of that name
        /// is present, for example after XML that lacked it.
        /// </summary>
        private RolePermissionDataTable tableRolePermission;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RolePermissionDataTable RolePermission {
            get {
                return this.tableRolePermission;
            }
        }

        /// <summary>
        /// Backing field for the SchemaSerializationMode override below. It starts as
        /// ExcludeSchema, so the typed class supplies its own schema instead of having the schema
        /// written alongside the data.
        /// </summary>
        private SchemaSerializationMode _schemaSerializationMode = SchemaSerializationMode.ExcludeSchema;

        /// <summary>
        /// BeginInit and EndInit bracket the build so the table and its key are added as one
        /// initialization. The change handler is attached only after InitClass has added the table.
        /// From then on, removing a table or relation re-runs InitVars.
        /// </summary>
        public RolePermissionDataSet() {
            this.BeginInit();
            this.InitClass();
            CollectionChangeEventHandler schemaChangedHandler1 = new System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            base.Tables.CollectionChanged += schemaChangedHandler1;
            base.Relations.CollectionChanged += schemaChangedHandler1;
            this.EndInit();
        }

        /// <summary>
        /// Reads and writes the field above instead of the base value.
        /// </summary>
        public override SchemaSerializationMode SchemaSerializationMode {
            get {
                return this._schemaSerializationMode;
            }
            set {
                this._schemaSerializationMode = value;
            }
        }
        
        /// <summary>
        /// Hidden from designer serialization. It returns the base collection unchanged, so it
        /// behaves like the base member.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DataTableCollection Tables {
            get {
                return base.Tables;
            }
        }
        
        /// <summary>
        /// Hidden from designer serialization in the same way and returns the base relations
        /// unchanged.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DataRelationCollection Relations {
            get {
                return base.Relations;
            }
        }

        /// <summary>
        /// Passes straight through to the base. The attribute only tells designers that true is the
        /// default.
        /// </summary>
        [DefaultValue(true)]
        public new bool EnforceConstraints {
            get {
                return base.EnforceConstraints;
            }
            set {
                base.EnforceConstraints = value;
            }
        }

        /// <summary>
        /// Builds only the table, name and namespace through InitClassBase, without the
        /// dataset-level extended properties that InitClass adds.
        /// </summary>
        protected override void InitializeDerivedDataSet() {
            this.BeginInit();
            this.InitClassBase();
            this.EndInit();
        }
        
        /// <summary>
        /// The base clone copies the schema but not the rows. InitVars then re-reads the table and
        /// column fields from the copy's own Tables, so the typed properties of the clone point at
        /// its table and not at the source's.
        /// </summary>
        public override DataSet Clone() {
            RolePermissionDataSet cln = ((RolePermissionDataSet)(base.Clone()));
            cln.InitVars();
            return cln;
        }

        /// <summary>
        /// Returning false keeps designer serialization from persisting the tables. InitClass
        /// rebuilds the table in code instead.
        /// </summary>
        protected override bool ShouldSerializeTables() {
            return false;
        }
        
        /// <summary>
        /// Same as above for relations.
        /// </summary>
        protected override bool ShouldSerializeRelations() {
            return false;
        }

        /// <summary>
        /// Same as above for the typed table property.
        /// </summary>
        private bool ShouldSerializeRolePermission() {
            return false;
        }

        /// <summary>
        /// Two paths, chosen by whether the XML carries its own schema. With a schema, the dataset
        /// is reset and the XML is read into a plain DataSet. Its table is wrapped in an empty
        /// typed table, and the columns and rows arrive through Merge. Without a schema, the XML is
        /// read straight into the existing typed table. Both paths end with InitVars so the cached
        /// fields match what was read.
        /// </summary>
        protected override void ReadXmlSerializable(XmlReader reader) {
            // DetermineSchemaSerializationMode inspects the reader's content to tell whether a
            // schema is included.
            if ((this.DetermineSchemaSerializationMode(reader) == SchemaSerializationMode.IncludeSchema)) {
                // Reset removes the current table, rows and settings, so the typed table is
                // rebuilt from the incoming schema alone.
                this.Reset();
                DataSet ds = new DataSet();
                ds.ReadXml(reader);
                // If the XML has no such table, no typed table is added, and after InitVars the
                // RolePermission property is null.
                if ((ds.Tables["RolePermission"] != null)) {
                    // The internal constructor copies only names and settings and creates no
                    // columns. The Merge below supplies them.
                    base.Tables.Add(new RolePermissionDataTable(ds.Tables["RolePermission"]));
                }
                this.DataSetName = ds.DataSetName;
                this.Prefix = ds.Prefix;
                this.Namespace = ds.Namespace;
                this.Locale = ds.Locale;
                this.CaseSensitive = ds.CaseSensitive;
                // Copied before Merge so the merge runs under the incoming constraint setting.
                this.EnforceConstraints = ds.EnforceConstraints;
                // preserveChanges is false, so incoming values replace current ones.
                // MissingSchemaAction.Add adds every column the typed table lacks, which here is
                // all of them, because the wrapped table starts empty.
                this.Merge(ds, false, System.Data.MissingSchemaAction.Add);
                // Binds the column fields to the columns the merge just created.
                this.InitVars();
            }
            else {
                // This clears the extended properties added in InitClass as well. After ReadXml, the
                // ones the XML itself did not carry are put back.
                System.Data.PropertyCollection savedProperties = ((System.Data.PropertyCollection)(this.ExtendedProperties.Clone()));
                this.ExtendedProperties.Clear();
                // Reads rows into the existing typed schema built by the constructor.
                this.ReadXml(reader);
                // Keys that the XML supplied win. Only the keys it left out are restored from the
                // saved copy.
                foreach (System.Collections.DictionaryEntry savedEntry in savedProperties) {
                    if ((this.ExtendedProperties.ContainsKey(savedEntry.Key) == false)) {
                        this.ExtendedProperties.Add(savedEntry.Key, savedEntry.Value);
                    }
                }
                // Re-binds the fields in case the read replaced the table or columns.
                this.InitVars();
            }
        }

        /// <summary>
        /// Writes this dataset's schema to memory and parses it back into an XmlSchema object, so
        /// callers get the schema of the typed layout.
        /// </summary>
        protected override System.Xml.Schema.XmlSchema GetSchemaSerializable() {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            this.WriteXmlSchema(new XmlTextWriter(stream, null));
            // Writing leaves the stream at its end. Rewinding lets XmlSchema.Read see the schema
            // from its start.
            stream.Position = 0;
            return System.Xml.Schema.XmlSchema.Read(new XmlTextReader(stream), null);
        }
        
        /// <summary>
        /// Shorthand that also re-binds the table's column fields.
        /// </summary>
        internal void InitVars() {
            this.InitVars(true);
        }

        /// <summary>
        /// With initTable false, only the table field is re-read and the table's own column fields
        /// are left as they are. The binary deserialization path uses this.
        /// </summary>
        internal void InitVars(bool initTable) {
            this.tableRolePermission = ((RolePermissionDataTable)(base.Tables["RolePermission"]));
            if ((initTable == true)) {
                if ((this.tableRolePermission != null)) {
                    this.tableRolePermission.InitVars();
                }
            }
            // Each call switches the remoting format to binary. A dataset that went through Clone,
            // an XML read or deserialization therefore serializes in binary form.
            this.RemotingFormat = System.Data.SerializationFormat.Binary;
        }
        
        /// <summary>
        /// Only Remove actions re-bind. Adding a table or relation is ignored here.
        /// </summary>
        private void SchemaChanged(object sender, System.ComponentModel.CollectionChangeEventArgs e) {
            if ((e.Action == System.ComponentModel.CollectionChangeAction.Remove)) {
                this.InitVars();
            }
        }

        /// <summary>
        /// Creates a throwaway dataset only to obtain its schema, and adds that schema to the given
        /// set on each call. The returned type is a sequence holding one wildcard element in the
        /// dataset's namespace.
        /// </summary>
        public static XmlSchemaComplexType GetTypedDataSetSchema(XmlSchemaSet xs) {
            RolePermissionDataSet ds = new RolePermissionDataSet();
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
        /// The base constructor is told not to construct the schema, so this constructor does it.
        /// Binary data has already been restored by the base, so only the table field is bound and
        /// the handlers are attached. XML data is restored from the stored schema text, and the
        /// rows follow through GetSerializationData.
        /// </summary>
        protected RolePermissionDataSet(SerializationInfo info, StreamingContext context) : 
                base(info, context, false) {
            if ((this.IsBinarySerialized(info, context) == true)) {
                // Passing false leaves the column fields alone. The table's own serialization
                // constructor has already bound them through its InitVars.
                this.InitVars(false);
                System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler1 = new System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
                this.Tables.CollectionChanged += schemaChangedHandler1;
                this.Relations.CollectionChanged += schemaChangedHandler1;
                return;
            }
            // The "XmlSchema" entry holds the schema as a string, and it is read before either
            // branch uses it.
            string strSchema = ((string)(info.GetValue("XmlSchema", typeof(string))));
            // Same rebuild as in ReadXmlSerializable, but from the schema only. No rows are read
            // at this step.
            if ((this.DetermineSchemaSerializationMode(info, context) == SchemaSerializationMode.IncludeSchema)) {
                DataSet ds = new DataSet();
                ds.ReadXmlSchema(new XmlTextReader(new System.IO.StringReader(strSchema)));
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
                // Without an included schema, the stored schema text is read directly into this
                // instance.
                this.ReadXmlSchema(new XmlTextReader(new System.IO.StringReader(strSchema)));
            }
            // Fills the tables just built with the row data stored in the serialization info.
            this.GetSerializationData(info, context);
            // Attached last, as in the public constructor, so the rebuild above does not trigger
            // SchemaChanged.
            System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler = new System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            base.Tables.CollectionChanged += schemaChangedHandler;
            this.Relations.CollectionChanged += schemaChangedHandler;
        }

        /// <summary>
        /// Runs InitClassBase and then adds string metadata that callers read through
        /// ExtendedProperties. The values change nothing in how the DataSet behaves.
        /// ExtendedProperties.Add throws on a duplicate key, so this must run at most once per
        /// instance.
        /// </summary>
        private void InitClass() {
            this.InitClassBase();
            this.ExtendedProperties.Add("DataAdapterName", "RolePermissionDataAdapter");
            this.ExtendedProperties.Add("BigImage", " ");
            this.ExtendedProperties.Add("SmallImage", " ");
            this.ExtendedProperties.Add("Image", " ");
            this.ExtendedProperties.Add("Vallevan.PermissionBaseId", "1005");
            this.ExtendedProperties.Add("DataSetName", "RolePermissionDataSet");
            this.ExtendedProperties.Add("DataAdapterInterfaceName", "IRolePermissionDataAdapter");
            this.ExtendedProperties.Add("ObjectName", "RolePermission");
            this.ExtendedProperties.Add("ObjectDescription", "RolePermission");
            this.ExtendedProperties.Add("ObjectType", "BusinessComponent");
            this.ExtendedProperties.Add("ObjectPath", "\\Security\\Design");
            this.ExtendedProperties.Add("NameSpace", "Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.SqlServer");
            this.ExtendedProperties.Add("DataChangeFrequency", "PrettyOften");
            this.ExtendedProperties.Add("CachePriority", "Medium");
            this.ExtendedProperties.Add("Vallevan.AddNewOptionToLowCardinality", "True");
            this.ExtendedProperties.Add("Vallevan.DescriptionAttribute", "");
            this.ExtendedProperties.Add("Vallevan.LowCardinality", "False");
        }
        
        /// <summary>
        /// Shared by the constructor path and InitializeDerivedDataSet. It sets the dataset name
        /// and namespace and creates the typed table, whose constructor builds all seven columns
        /// and the key. It then registers the table in Tables, where InitVars later finds it by
        /// name.
        /// </summary>
        private void InitClassBase() {
            this.DataSetName = "RolePermissionDataSet";
            this.Namespace = "http://www.tempuri.org/RolePermission";
            this.tableRolePermission = new RolePermissionDataTable();
            base.Tables.Add(this.tableRolePermission);
        }

        /// <summary>
        /// Typed table. Rows are created as RolePermissionRow through NewRowFromBuilder, and
        /// enumeration walks Rows directly.
        /// </summary>
        [global::System.Serializable()]
        public class RolePermissionDataTable : DataTable, System.Collections.IEnumerable {
            
            /// <summary>
            /// Column fields. InitClass sets them when it builds the columns, and InitVars re-reads
            /// them by name after a clone or deserialization. A field stays null if its column is
            /// absent.
            /// </summary>
            private DataColumn columnRoleId;
            
            private DataColumn columnPermissionId;
            
            private DataColumn columnVallevanObjectName;

            private DataColumn columnPermissionScope;

            private DataColumn columnPermissionTypeDescription;

            private DataColumn columnPermissionName;

            private DataColumn columnRoleName;

            /// <summary>
            /// Delegate fields behind the four typed events. Each is null while no handler is
            /// attached, and the On* overrides check for that.
            /// </summary>
            private RolePermissionRowChangeEventHandler rolePermissionRowChanging;
            
            private RolePermissionRowChangeEventHandler rolePermissionRowChanged;
            
            private RolePermissionRowChangeEventHandler rolePermissionRowDeleting;
            
            private RolePermissionRowChangeEventHandler rolePermissionRowDeleted;

            /// <summary>
            /// The table name is set before InitClass, so the table already has its final name when
            /// its columns and key are added.
            /// </summary>
            public RolePermissionDataTable() {
                this.TableName = "RolePermission";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            /// <summary>
            /// Copies only the table-level settings that differ from its parent dataset's, so
            /// inherited values are not pinned on the new table. The source table must belong to a
            /// DataSet. No columns are created here.
            /// </summary>
            internal RolePermissionDataTable(DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                // Locales are compared by their culture names.
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                // Prefix and MinimumCapacity are copied in every case.
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            /// <summary>
            /// Hidden from property browsers. It is the same number as Rows.Count.
            /// </summary>
            [Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
                
            /// <summary>
            /// Casts the row at the position. An index outside 0 to Count - 1 throws from Rows.
            /// </summary>
            public RolePermissionRow this[int index] {
                get {
                    return ((RolePermissionRow)(this.Rows[index]));
                }
            }

            /// <summary>
            /// Yields the rows in collection order. They are RolePermissionRow objects because of
            /// NewRowFromBuilder.
            /// </summary>
            public virtual System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }

            /// <summary>
            /// The base clone copies the schema without rows. InitVars binds the clone's column
            /// fields to its own columns.
            /// </summary>
            public override DataTable Clone() {
                RolePermissionDataTable cln = ((RolePermissionDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }

            /// <summary>
            /// The base Clone and Copy use this to create an instance of the typed table instead of
            /// a plain DataTable.
            /// </summary>
            protected override DataTable CreateInstance() {
                return new RolePermissionDataTable();
            }
            
            /// <summary>
            /// The row must come from this table's NewRolePermissionRow and not yet be attached.
            /// Adding a row whose RoleId and PermissionId pair already exists violates the primary
            /// key.
            /// </summary>
            public void AddRolePermissionRow(RolePermissionRow row) {
                this.Rows.Add(row);
            }

            /// <summary>
            /// The new row starts detached with every column DBNull. RoleId and PermissionId must
            /// be set before it can be added.
            /// </summary>
            public RolePermissionRow NewRolePermissionRow() {
                return ((RolePermissionRow)(this.NewRow()));
            }
            
            /// <summary>
            /// Each row the table creates goes through here, which is why the casts to
            /// RolePermissionRow elsewhere hold.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new RolePermissionRow(builder);
            }
            
            /// <summary>
            /// Tells the base the row type, so typed rows are used when the table builds row
            /// arrays.
            /// </summary>
            protected override Type GetRowType() {
                return typeof(RolePermissionRow);
            }

            /// <summary>
            /// Rows.Remove deletes the row and accepts that change at once. The row leaves no
            /// Deleted state behind for a later save.
            /// </summary>
            public void RemoveRolePermissionRow(RolePermissionRow row) {
                this.Rows.Remove(row);
            }

            /// <summary>
            /// Describes the table's XML shape for schema consumers. The sequence allows any number
            /// of XML Schema elements, followed by at least one diffgram element. The namespace and
            /// tableTypeName attributes are fixed, and the schema of a throwaway dataset is added
            /// to the set on each call.
            /// </summary>
            public static XmlSchemaComplexType GetTypedTableSchema(XmlSchemaSet xs) {
                XmlSchemaComplexType type = new XmlSchemaComplexType();
                XmlSchemaSequence sequence = new XmlSchemaSequence();
                RolePermissionDataSet ds = new RolePermissionDataSet();
                xs.Add(ds.GetSchemaSerializable());
                XmlSchemaAny any1 = new XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                // MinOccurs 0 and an unbounded MaxOccurs allow any number of schema elements,
                // including none.
                any1.MinOccurs = new decimal(0);
                any1.MaxOccurs = decimal.MaxValue;
                any1.ProcessContents = System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any1);
                XmlSchemaAny any2 = new XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                // At least one diffgram element is required after the schema elements.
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
            /// The base restores columns and rows, and InitVars then binds the column fields to
            /// them by name.
            /// </summary>
            protected RolePermissionDataTable(SerializationInfo info, StreamingContext context)  : 
                    base(info, context) {
                this.InitVars();
            }

            /// <summary>
            /// The column properties return the cached fields. They are null on a table made by the
            /// internal constructor until InitVars has run.
            /// </summary>
            public DataColumn RoleIdColumn {
                get {
                    return this.columnRoleId;
                }
            }
            
            public DataColumn PermissionIdColumn {
                get {
                    return this.columnPermissionId;
                }
            }

            public DataColumn VallevanObjectNameColumn {
                get {
                    return this.columnVallevanObjectName;
                }
            }

            public DataColumn PermissionScopeColumn {
                get {
                    return this.columnPermissionScope;
                }
            }

            public DataColumn PermissionTypeDescriptionColumn {
                get {
                    return this.columnPermissionTypeDescription;
                }
            }

            public DataColumn PermissionNameColumn {
                get {
                    return this.columnPermissionName;
                }
            }

            public DataColumn RoleNameColumn {
                get {
                    return this.columnRoleName;
                }
            }

            /// <summary>
            /// Synchronized accessors lock on the table instance while combining or removing
            /// delegates, so concurrent subscriptions do not lose handlers.
            /// </summary>
            public event RolePermissionRowChangeEventHandler RolePermissionRowChanged {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add {
                    this.rolePermissionRowChanged = ((RolePermissionRowChangeEventHandler)(System.Delegate.Combine(this.rolePermissionRowChanged, value)));
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove {
                    this.rolePermissionRowChanged = ((RolePermissionRowChangeEventHandler)(System.Delegate.Remove(this.rolePermissionRowChanged, value)));
                }
            }

            public event RolePermissionRowChangeEventHandler RolePermissionRowChanging {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add {
                    this.rolePermissionRowChanging = ((RolePermissionRowChangeEventHandler)(System.Delegate.Combine(this.rolePermissionRowChanging, value)));
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove {
                    this.rolePermissionRowChanging = ((RolePermissionRowChangeEventHandler)(System.Delegate.Remove(this.rolePermissionRowChanging, value)));
                }
            }

            public event RolePermissionRowChangeEventHandler RolePermissionRowDeleted {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add {
                    this.rolePermissionRowDeleted = ((RolePermissionRowChangeEventHandler)(System.Delegate.Combine(this.rolePermissionRowDeleted, value)));
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove {
                    this.rolePermissionRowDeleted = ((RolePermissionRowChangeEventHandler)(System.Delegate.Remove(this.rolePermissionRowDeleted, value)));
                }
            }

            public event RolePermissionRowChangeEventHandler RolePermissionRowDeleting {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add {
                    this.rolePermissionRowDeleting = ((RolePermissionRowChangeEventHandler)(System.Delegate.Combine(this.rolePermissionRowDeleting, value)));
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove {
                    this.rolePermissionRowDeleting = ((RolePermissionRowChangeEventHandler)(System.Delegate.Remove(this.rolePermissionRowDeleting, value)));
                }
            }

            /// <summary>
            /// Sets only the two key columns. The other five stay DBNull. For example,
            /// AddRolePermissionRow(3, 7) adds a row with RoleId 3 and PermissionId 7 whose
            /// RoleName reads as null. A second call with (3, 7) breaks the primary key.
            /// </summary>
            public RolePermissionRow AddRolePermissionRow(int roleId, int permissionId) {
                RolePermissionRow rowRolePermissionRow = ((RolePermissionRow)(this.NewRow()));
                rowRolePermissionRow["RoleId"] = roleId;
                rowRolePermissionRow["PermissionId"] = permissionId;
                this.Rows.Add(rowRolePermissionRow);
                return rowRolePermissionRow;
            }

            /// <summary>
            /// The key values must be given in PrimaryKey order, RoleId first. Find returns null
            /// when no row matches, and it throws if the table has no primary key.
            /// </summary>
            public RolePermissionRow FindByRoleIdPermissionId(int roleId, int permissionId) {
                return ((RolePermissionRow)(this.Rows.Find(new object[] {
                            roleId,
                            permissionId})));
            }
            
            /// <summary>
            /// Looks up each column by name, so a table rebuilt from XML or by a clone gets fields
            /// pointing at its own columns.
            /// </summary>
            internal void InitVars() {
                this.columnRoleId = base.Columns["RoleId"];
                this.columnPermissionId = base.Columns["PermissionId"];
                this.columnVallevanObjectName = base.Columns["VallevanObjectName"];
                this.columnPermissionScope = base.Columns["PermissionScope"];
                this.columnPermissionTypeDescription = base.Columns["PermissionTypeDescription"];
                this.columnPermissionName = base.Columns["PermissionName"];
                this.columnRoleName = base.Columns["RoleName"];
            }

            /// <summary>
            /// Builds the seven columns in a fixed order, sets the composite primary key and adds
            /// table metadata. Public, but a second call fails because column names and property
            /// keys must be unique.
            /// </summary>
            public void InitClass() {
                // The empty expression means the value is stored, not computed. Element mapping
                // writes the column as a child element in XML.
                this.columnRoleId = new System.Data.DataColumn("RoleId", typeof(int), "", System.Data.MappingType.Element);
                // Null is not allowed, and the default is DBNull, so a new row must receive a
                // RoleId before it can be added.
                this.columnRoleId.AllowDBNull = false;
                this.columnRoleId.Caption = "Role";
                this.columnRoleId.DefaultValue = System.Convert.DBNull;
                // The string properties on each column are metadata only and do not change
                // validation or storage.
                this.columnRoleId.ExtendedProperties.Add("Vallevan.IsDescription", "false");
                this.columnRoleId.ExtendedProperties.Add("Vallevan.IsVisibleOnForm", "true");
                this.columnRoleId.ExtendedProperties.Add("Vallevan.IsVisibleOnWorkWith", "true");
                this.columnRoleId.ExtendedProperties.Add("IsKey", "true");
                this.columnRoleId.ExtendedProperties.Add("ReadOnly", "true");
                this.columnRoleId.ExtendedProperties.Add("VallevanType", "int");
                this.columnRoleId.ExtendedProperties.Add("Description", "Role");
                this.columnRoleId.ExtendedProperties.Add("Length", "9");
                this.columnRoleId.ExtendedProperties.Add("Decimals", "0");
                this.columnRoleId.ExtendedProperties.Add("IsDomainAttribute", "true");
                this.columnRoleId.ExtendedProperties.Add("DomainType", "Id");
                this.columnRoleId.ExtendedProperties.Add("AllowDBNulls", "false");
                this.columnRoleId.ExtendedProperties.Add("IsInReader", "true");
                this.columnRoleId.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnRoleId.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnRoleId.ExtendedProperties.Add("Vallevan.InternalName", "RoleId");
                base.Columns.Add(this.columnRoleId);
                // Same rules as RoleId: a value is required before the row is added.
                this.columnPermissionId = new System.Data.DataColumn("PermissionId", typeof(int), "", System.Data.MappingType.Element);
                this.columnPermissionId.AllowDBNull = false;
                this.columnPermissionId.Caption = "Permission Id";
                this.columnPermissionId.DefaultValue = System.Convert.DBNull;
                this.columnPermissionId.ExtendedProperties.Add("Vallevan.IsDescription", "false");
                this.columnPermissionId.ExtendedProperties.Add("Vallevan.IsVisibleOnForm", "true");
                this.columnPermissionId.ExtendedProperties.Add("Vallevan.IsVisibleOnWorkWith", "true");
                this.columnPermissionId.ExtendedProperties.Add("IsKey", "true");
                this.columnPermissionId.ExtendedProperties.Add("ReadOnly", "false");
                this.columnPermissionId.ExtendedProperties.Add("VallevanType", "int");
                this.columnPermissionId.ExtendedProperties.Add("Description", "Permission Id");
                this.columnPermissionId.ExtendedProperties.Add("Length", "9");
                this.columnPermissionId.ExtendedProperties.Add("Decimals", "0");
                this.columnPermissionId.ExtendedProperties.Add("IsDomainAttribute", "true");
                this.columnPermissionId.ExtendedProperties.Add("DomainType", "AutonumberedId");
                this.columnPermissionId.ExtendedProperties.Add("AllowDBNulls", "false");
                this.columnPermissionId.ExtendedProperties.Add("IsInReader", "true");
                this.columnPermissionId.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnPermissionId.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnPermissionId.ExtendedProperties.Add("Vallevan.InternalName", "PermissionId");
                base.Columns.Add(this.columnPermissionId);
                // Nullable string column. MaxLength 255 makes assigning a 256-character string
                // throw.
                this.columnVallevanObjectName = new System.Data.DataColumn("VallevanObjectName", typeof(string), "", System.Data.MappingType.Element);
                this.columnVallevanObjectName.AllowDBNull = true;
                this.columnVallevanObjectName.Caption = "Vallevan Object Name";
                this.columnVallevanObjectName.MaxLength = 255;
                this.columnVallevanObjectName.DefaultValue = System.Convert.DBNull;
                this.columnVallevanObjectName.ExtendedProperties.Add("Vallevan.IsDescription", "false");
                this.columnVallevanObjectName.ExtendedProperties.Add("Vallevan.IsVisibleOnForm", "true");
                this.columnVallevanObjectName.ExtendedProperties.Add("Vallevan.IsVisibleOnWorkWith", "true");
                this.columnVallevanObjectName.ExtendedProperties.Add("IsKey", "false");
                this.columnVallevanObjectName.ExtendedProperties.Add("ReadOnly", "true");
                this.columnVallevanObjectName.ExtendedProperties.Add("VallevanType", "svchar");
                this.columnVallevanObjectName.ExtendedProperties.Add("Description", "Vallevan Object Name");
                this.columnVallevanObjectName.ExtendedProperties.Add("Length", "255");
                this.columnVallevanObjectName.ExtendedProperties.Add("Decimals", "0");
                this.columnVallevanObjectName.ExtendedProperties.Add("AllowDBNulls", "true");
                this.columnVallevanObjectName.ExtendedProperties.Add("IsInReader", "true");
                this.columnVallevanObjectName.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnVallevanObjectName.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnVallevanObjectName.ExtendedProperties.Add("Vallevan.InternalName", "VallevanObjectName");
                base.Columns.Add(this.columnVallevanObjectName);
                // Stored as an int. The row exposes it as PermissionScopeEnum.
                this.columnPermissionScope = new System.Data.DataColumn("PermissionScope", typeof(int), "", System.Data.MappingType.Element);
                this.columnPermissionScope.AllowDBNull = true;
                this.columnPermissionScope.Caption = "Component Type";
                this.columnPermissionScope.DefaultValue = System.Convert.DBNull;
                this.columnPermissionScope.ExtendedProperties.Add("IsKey", "false");
                this.columnPermissionScope.ExtendedProperties.Add("ReadOnly", "true");
                this.columnPermissionScope.ExtendedProperties.Add("VallevanType", "int");
                this.columnPermissionScope.ExtendedProperties.Add("Description", "Component Type");
                this.columnPermissionScope.ExtendedProperties.Add("Length", "5");
                this.columnPermissionScope.ExtendedProperties.Add("Decimals", "0");
                this.columnPermissionScope.ExtendedProperties.Add("IsEnumeration", "true");
                this.columnPermissionScope.ExtendedProperties.Add("EnumerationType", "PermissionScopeEnum");
                this.columnPermissionScope.ExtendedProperties.Add("AllowDBNulls", "true");
                this.columnPermissionScope.ExtendedProperties.Add("IsInReader", "true");
                this.columnPermissionScope.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnPermissionScope.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnPermissionScope.ExtendedProperties.Add("Vallevan.InternalName", "PermissionScope");
                base.Columns.Add(this.columnPermissionScope);
                // MaxLength 50, so a 51-character description is rejected on assignment.
                this.columnPermissionTypeDescription = new System.Data.DataColumn("PermissionTypeDescription", typeof(string), "", System.Data.MappingType.Element);
                this.columnPermissionTypeDescription.AllowDBNull = true;
                this.columnPermissionTypeDescription.Caption = "Permission Type Description";
                this.columnPermissionTypeDescription.MaxLength = 50;
                this.columnPermissionTypeDescription.DefaultValue = System.Convert.DBNull;
                this.columnPermissionTypeDescription.ExtendedProperties.Add("IsKey", "false");
                this.columnPermissionTypeDescription.ExtendedProperties.Add("ReadOnly", "true");
                this.columnPermissionTypeDescription.ExtendedProperties.Add("VallevanType", "svchar");
                this.columnPermissionTypeDescription.ExtendedProperties.Add("Description", "Permission Type Description");
                this.columnPermissionTypeDescription.ExtendedProperties.Add("Length", "50");
                this.columnPermissionTypeDescription.ExtendedProperties.Add("Decimals", "0");
                this.columnPermissionTypeDescription.ExtendedProperties.Add("IsDomainAttribute", "true");
                this.columnPermissionTypeDescription.ExtendedProperties.Add("DomainType", "DescriptionShort");
                this.columnPermissionTypeDescription.ExtendedProperties.Add("AllowDBNulls", "true");
                this.columnPermissionTypeDescription.ExtendedProperties.Add("IsInReader", "true");
                this.columnPermissionTypeDescription.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnPermissionTypeDescription.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnPermissionTypeDescription.ExtendedProperties.Add("Vallevan.InternalName", "PermissionTypeDescription");
                base.Columns.Add(this.columnPermissionTypeDescription);
                // Nullable string column limited to 255 characters.
                this.columnPermissionName = new System.Data.DataColumn("PermissionName", typeof(string), "", System.Data.MappingType.Element);
                this.columnPermissionName.AllowDBNull = true;
                this.columnPermissionName.Caption = "Permission";
                this.columnPermissionName.MaxLength = 255;
                this.columnPermissionName.DefaultValue = System.Convert.DBNull;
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
                // Nullable string column limited to 255 characters.
                this.columnRoleName = new System.Data.DataColumn("RoleName", typeof(string), "", System.Data.MappingType.Element);
                this.columnRoleName.AllowDBNull = true;
                this.columnRoleName.Caption = "Role Name";
                this.columnRoleName.MaxLength = 255;
                this.columnRoleName.DefaultValue = System.Convert.DBNull;
                this.columnRoleName.ExtendedProperties.Add("Vallevan.IsDescription", "false");
                this.columnRoleName.ExtendedProperties.Add("Vallevan.IsVisibleOnForm", "true");
                this.columnRoleName.ExtendedProperties.Add("Vallevan.IsVisibleOnWorkWith", "true");
                this.columnRoleName.ExtendedProperties.Add("IsKey", "false");
                this.columnRoleName.ExtendedProperties.Add("ReadOnly", "false");
                this.columnRoleName.ExtendedProperties.Add("VallevanType", "svchar");
                this.columnRoleName.ExtendedProperties.Add("Description", "Role Name");
                this.columnRoleName.ExtendedProperties.Add("Length", "255");
                this.columnRoleName.ExtendedProperties.Add("Decimals", "0");
                this.columnRoleName.ExtendedProperties.Add("AllowDBNulls", "true");
                this.columnRoleName.ExtendedProperties.Add("IsInReader", "true");
                this.columnRoleName.ExtendedProperties.Add("Vallevan.Casing", "sentencecase");
                this.columnRoleName.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnRoleName.ExtendedProperties.Add("Vallevan.InternalName", "RoleName");
                base.Columns.Add(this.columnRoleName);
                // Composite key. One role may hold many permissions, and rows (3, 7) and (3, 8)
                // can both exist, but a second (3, 7) cannot. Setting PrimaryKey also makes both
                // columns non-nullable and unique as a pair.
                System.Data.DataColumn[] pkColumns1 = new System.Data.DataColumn[2];
                pkColumns1[0] = this.columnRoleId;
                pkColumns1[1] = this.columnPermissionId;
                this.PrimaryKey = pkColumns1;
                // Table-level metadata stored as strings. It does not change what the table
                // allows.
                this.ExtendedProperties.Add("ParentLvl", "");
                this.ExtendedProperties.Add("LevelName", "RolePermission");
                this.ExtendedProperties.Add("Description", "RolePermission");
                this.ExtendedProperties.Add("msprop:AllowInsert", "true");
                this.ExtendedProperties.Add("msprop:AllowUpdate", "true");
                this.ExtendedProperties.Add("msprop:AllowDelete", "true");
                this.ExtendedProperties.Add("Vallevan.EditInDataGrid", "True");

            }

            /// <summary>
            /// The base runs first, so standard RowChanged handlers see the change before the typed
            /// handlers. The cast holds because each row here is a RolePermissionRow.
            /// </summary>
            protected override void OnRowChanged(DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.rolePermissionRowChanged != null)) {
                    this.rolePermissionRowChanged(this, new RolePermissionRowChangeEvent(((RolePermissionRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Raised before a change is committed. Base handlers run first, then typed handlers.
            /// </summary>
            protected override void OnRowChanging(DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.rolePermissionRowChanging != null)) {
                    this.rolePermissionRowChanging(this, new RolePermissionRowChangeEvent(((RolePermissionRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Raised after a row is deleted. Base handlers run first, then typed handlers.
            /// </summary>
            protected override void OnRowDeleted(DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.rolePermissionRowDeleted != null)) {
                    this.rolePermissionRowDeleted(this, new RolePermissionRowChangeEvent(((RolePermissionRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Raised before a row is deleted. Base handlers run first, then typed handlers.
            /// </summary>
            protected override void OnRowDeleting(DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.rolePermissionRowDeleting != null)) {
                    this.rolePermissionRowDeleting(this, new RolePermissionRowChangeEvent(((RolePermissionRow)(e.Row)), e.Action));
                }
            }
        }

        /// <summary>
        /// Typed row. Each property reads and writes the table's column by its cached DataColumn
        /// instead of by name.
        /// </summary>
        public class RolePermissionRow : DataRow {
            
            private RolePermissionDataTable tableRolePermission;

            /// <summary>
            /// Caches the owning table once. Rows are built only through the table's
            /// NewRowFromBuilder, so the cast holds.
            /// </summary>
            internal RolePermissionRow(DataRowBuilder rb) : 
                    base(rb) {
                this.tableRolePermission = ((RolePermissionDataTable)(this.Table));
            }

            /// <summary>
            /// There is no try/catch here, unlike the nullable properties. Reading before a value
            /// is set, while the row still holds DBNull, fails with the raw cast exception.
            /// </summary>
            public int RoleId {
                get {
                    return ((int)(this[this.tableRolePermission.RoleIdColumn]));
                }
                set {
                    this[this.tableRolePermission.RoleIdColumn] = value;
                }
            }

            /// <summary>
            /// Useful on a new row before RoleId is assigned, since it starts as DBNull.
            /// </summary>
            public bool IsRoleIdNull() {
                return this.IsNull(this.tableRolePermission.RoleIdColumn);
            }
            
            public int PermissionId {
                get {
                    return ((int)(this[this.tableRolePermission.PermissionIdColumn]));
                }
                set {
                    this[this.tableRolePermission.PermissionIdColumn] = value;
                }
            }

            /// <summary>
            /// Useful on a new row before PermissionId is assigned, since it starts as DBNull.
            /// </summary>
            public bool IsPermissionIdNull() {
                return this.IsNull(this.tableRolePermission.PermissionIdColumn);
            }

            public string VallevanObjectName {
                get {
                    // A DBNull value makes the string cast fail. That failure is reported as
                    // StrongTypingException, so call IsVallevanObjectNameNull first when null is
                    // possible.
                    try {
                        return ((string)(this[this.tableRolePermission.VallevanObjectNameColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new System.Data.StrongTypingException("Cannot get value VallevanObjectName because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tableRolePermission.VallevanObjectNameColumn] = value;
                }
            }
            
            public bool IsVallevanObjectNameNull() {
                return this.IsNull(this.tableRolePermission.VallevanObjectNameColumn);
            }
            
            /// <summary>
            /// Writes DBNull, which the column accepts because it allows nulls.
            /// </summary>
            public void SetVallevanObjectNameNull() {
                this[this.tableRolePermission.VallevanObjectNameColumn] = System.Convert.DBNull;
            }

            /// <summary>
            /// Unboxes the stored int, then converts it to the enum. Any int converts, including
            /// values the enum does not name.
            /// </summary>
            public PermissionScopeEnum PermissionScope {
                get {
                    try {
                        return ((PermissionScopeEnum)(((int)(this[this.tableRolePermission.PermissionScopeColumn]))));
                    }
                    catch (System.InvalidCastException e) {
                        throw new System.Data.StrongTypingException("Cannot get value PermissionScope because it is DBNull.", e);
                    }
                }
                set {
                    // Stores the enum's underlying int, matching the column type.
                    this[this.tableRolePermission.PermissionScopeColumn] = ((int)(value));
                }
            }

            public bool IsPermissionScopeNull() {
                return this.IsNull(this.tableRolePermission.PermissionScopeColumn);
            }
            
            /// <summary>
            /// Writes DBNull, which the nullable column accepts.
            /// </summary>
            public void SetPermissionScopeNull() {
                this[this.tableRolePermission.PermissionScopeColumn] = System.Convert.DBNull;
            }

            public string PermissionTypeDescription {
                get {
                    try {
                        return ((string)(this[this.tableRolePermission.PermissionTypeDescriptionColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new System.Data.StrongTypingException("Cannot get value PermissionTypeDescription because it is DBNull.", e);
                    }
                }
                set {
                    // Values longer than 50 characters are rejected by the column's MaxLength.
                    this[this.tableRolePermission.PermissionTypeDescriptionColumn] = value;
                }
            }

            public bool IsPermissionTypeDescriptionNull() {
                return this.IsNull(this.tableRolePermission.PermissionTypeDescriptionColumn);
            }
            
            /// <summary>
            /// Writes DBNull, which the nullable column accepts.
            /// </summary>
            public void SetPermissionTypeDescriptionNull() {
                this[this.tableRolePermission.PermissionTypeDescriptionColumn] = System.Convert.DBNull;
            }

            public string PermissionName {
                get {
                    try {
                        return ((string)(this[this.tableRolePermission.PermissionNameColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new System.Data.StrongTypingException("Cannot get value PermissionName because it is DBNull.", e);
                    }
                }
                set {
                    // Values longer than 255 characters are rejected by the column's MaxLength.
                    this[this.tableRolePermission.PermissionNameColumn] = value;
                }
            }

            public bool IsPermissionNameNull() {
                return this.IsNull(this.tableRolePermission.PermissionNameColumn);
            }
            
            public void SetPermissionNameNull() {
                this[this.tableRolePermission.PermissionNameColumn] = System.Convert.DBNull;
            }

            public string RoleName {
                get {
                    try {
                        return ((string)(this[this.tableRolePermission.RoleNameColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new System.Data.StrongTypingException("Cannot get value RoleName because it is DBNull.", e);
                    }
                }
                set {
                    // Values longer than 255 characters are rejected by the column's MaxLength.
                    this[this.tableRolePermission.RoleNameColumn] = value;
                }
            }

            public bool IsRoleNameNull() {
                return this.IsNull(this.tableRolePermission.RoleNameColumn);
            }
            
            public void SetRoleNameNull() {
                this[this.tableRolePermission.RoleNameColumn] = System.Convert.DBNull;
            }
        }

        /// <summary>
        /// Arguments for the typed row events. They pair the affected row with the DataRowAction
        /// the table reported, and both are fixed at construction.
        /// </summary>
        public class RolePermissionRowChangeEvent : System.EventArgs {
            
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
        /// Signature shared by all four typed row events. The sender is the table raising the
        /// event.
        /// </summary>
        public delegate void RolePermissionRowChangeEventHandler(object sender, RolePermissionRowChangeEvent e);
    }
}
