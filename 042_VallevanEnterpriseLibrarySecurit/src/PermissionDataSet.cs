/*
 * Defines a strongly typed DataSet that holds one table, Permission, together with typed row,
 * event-argument and delegate types for that table. The table's columns, primary key, unique
 * constraint and string metadata are all built in code. The dataset constructor builds the schema
 * through InitClass and InitClassBase, and the table's own InitClass creates each column and
 * caches it in a field. The typed column and row properties read through these cached fields, so
 * every path that rebuilds or copies the schema (Clone, XML read, deserialization, table removal)
 * must run InitVars afterwards to find the table and its columns again by name. Row changes are
 * raised first through the standard DataTable events and then through typed events that carry a
 * PermissionRow.
 */
namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets {
    using System;
    using System.Data;
    using System.Xml;
    using System.Xml.Schema;
    using System.Runtime.Serialization;
    using System.Collections;
    using System.ComponentModel;
    
    
    /// <summary>
    /// Marked Serializable so the dataset can go through runtime serialization; the protected
    /// SerializationInfo constructor below is the matching entry point.
    /// </summary>
    [Serializable()]
    public class PermissionDataSet : DataSet {

        /// <summary>
        /// Cached reference to the Permission table. InitClassBase sets it during construction, and
        /// InitVars reads it again by name later; it is null whenever the dataset holds no table
        /// named Permission.
        /// </summary>
        private PermissionDataTable tablePermission;

        /// <summary>
        /// Backing field for the overridden SchemaSerializationMode property; it starts as
        /// ExcludeSchema and is only stored and returned here.
        /// </summary>
        private SchemaSerializationMode _schemaSerializationMode = SchemaSerializationMode.ExcludeSchema;

        /// <summary>
        /// Builds the whole schema between BeginInit and EndInit, then subscribes SchemaChanged to
        /// both the table and relation collections so that later removals refresh the cached table
        /// field.
        /// </summary>
        public PermissionDataSet() {
            this.BeginInit();
            this.InitClass();
            // One handler instance serves both collections. It is attached only after InitClass
            // has added the table, so the initial add is never seen by it.
            System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler1 = new System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            this.Tables.CollectionChanged += schemaChangedHandler1;
            this.Relations.CollectionChanged += schemaChangedHandler1;
            this.EndInit();
        }

        /// <summary>
        /// Returns the cached field rather than looking the table up, so the result is whatever
        /// InitVars or InitClassBase last stored. Content visibility lets designers serialize the
        /// table's contents through this property.
        /// </summary>
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public PermissionDataTable Permission {
            get {
                return this.tablePermission;
            }
        }

        /// <summary>
        /// Overridden so the mode is read from and written to the field above.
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
        /// Re-declared only to mark the collection Hidden for designer serialization; the getter
        /// returns the base collection unchanged, and Relations below does the same.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DataTableCollection Tables {
            get {
                return base.Tables;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DataRelationCollection Relations {
            get {
                return base.Relations;
            }
        }

        /// <summary>
        /// Re-declared to carry DefaultValue(true); reads and writes go straight to the base
        /// property. Setting it to false turns off checks such as the primary key and the
        /// ApplicationId/PermissionName uniqueness for the whole dataset.
        /// </summary>
        [DefaultValue(true)]
        public new Boolean EnforceConstraints {
            get {
                return base.EnforceConstraints;
            }
            set {
                base.EnforceConstraints = value;
            }
        }

        /// <summary>
        /// The base DataSet calls this override when it needs the derived schema set up. It uses
        /// InitClassBase only, so the dataset gets its name, its namespace and a Permission table
        /// with all columns, but none of the dataset-level extended properties that InitClass adds.
        /// </summary>
        protected override void InitializeDerivedDataSet() {
            this.BeginInit();
            this.InitClassBase();
            this.EndInit();
        }

        /// <summary>
        /// base.Clone yields a PermissionDataSet carrying the copied schema. InitVars then points
        /// the clone's tablePermission and column fields at the table actually held in the clone's
        /// Tables collection, so its typed accessors use its own columns.
        /// </summary>
        public override DataSet Clone() {
            PermissionDataSet cln = ((PermissionDataSet)(base.Clone()));
            cln.InitVars();
            return cln;
        }

        /// <summary>
        /// Returning false here and from ShouldSerializeRelations keeps designers from writing out
        /// the Tables and Relations collections, which pairs with the Hidden attributes above.
        /// </summary>
        protected override bool ShouldSerializeTables() {
            return false;
        }

        protected override bool ShouldSerializeRelations() {
            return false;
        }

        /// <summary>
        /// Likewise reports that the Permission property needs no designer serialization.
        /// </summary>
        private bool ShouldSerializePermission()
        {
            return false;
        }

        /// <summary>
        /// Reads the dataset from XML in its IXmlSerializable form. When the reader carries an
        /// embedded schema, the current schema and data are discarded and rebuilt from the XML;
        /// otherwise the XML is read into the existing typed schema. Both paths end with InitVars
        /// so that the cached table and column fields match the result.
        /// </summary>
        protected override void ReadXmlSerializable(XmlReader reader) {
            if ((this.DetermineSchemaSerializationMode(reader) == SchemaSerializationMode.IncludeSchema)) {
                // Reset discards the current tables and data, so the embedded schema alone defines
                // what this instance holds afterwards.
                this.Reset();
                // The XML is first read into an untyped DataSet so its schema and rows can be
                // inspected before anything enters this instance.
                DataSet ds = new DataSet();
                ds.ReadXml(reader);
                // Only a table named Permission is wrapped. The copy constructor takes over its
                // name and settings but none of its columns, and the Merge below fills in columns
                // and rows. If the XML has no such table, nothing is wrapped here and Merge adds
                // the tables it does contain as plain DataTables.
                if ((ds.Tables["Permission"] != null)) {
                    base.Tables.Add(new PermissionDataTable(ds.Tables["Permission"]));
                }
                // Dataset-level settings are copied before the merge, so rows arrive under the
                // same case sensitivity, locale and constraint mode as the source.
                this.DataSetName = ds.DataSetName;
                this.Prefix = ds.Prefix;
                this.Namespace = ds.Namespace;
                this.Locale = ds.Locale;
                this.CaseSensitive = ds.CaseSensitive;
                this.EnforceConstraints = ds.EnforceConstraints;
                // preserveChanges set to false lets incoming values win. MissingSchemaAction.Add
                // creates every column the wrapped table lacks, which is how that table receives
                // its full column set.
                this.Merge(ds, false, System.Data.MissingSchemaAction.Add);
                // Binds tablePermission and the column fields to the merged table; without this,
                // the typed accessors would keep using columns from before the Reset.
                this.InitVars();
            }
            else {
                // This clears the extended properties that InitClass added; ReadXml then fills the
                // existing schema, and the cleared entries the XML did not bring in are put back.
                System.Data.PropertyCollection savedProperties = ((System.Data.PropertyCollection)(this.ExtendedProperties.Clone()));
                // The clone taken on the line above is the only copy of those entries while
                // ReadXml runs.
                this.ExtendedProperties.Clear();
                this.ReadXml(reader);
                // Example: InitClass stored CachePriority as Medium. If the XML brings its own
                // CachePriority, that value stays; if not, Medium is put back.
                foreach (System.Collections.DictionaryEntry savedEntry in savedProperties) {
                    if ((this.ExtendedProperties.ContainsKey(savedEntry.Key) == false)) {
                        this.ExtendedProperties.Add(savedEntry.Key, savedEntry.Value);
                    }
                }
                // The existing schema objects are kept on this path, and InitVars reads the table
                // and columns by name again so the cached fields match what ReadXml left in place.
                this.InitVars();
            }
        }

        /// <summary>
        /// Writes this dataset's schema into an in-memory stream and parses it back into an
        /// XmlSchema object. This is the schema that GetTypedDataSetSchema and GetTypedTableSchema
        /// add to their schema sets.
        /// </summary>
        protected override System.Xml.Schema.XmlSchema GetSchemaSerializable() {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            this.WriteXmlSchema(new XmlTextWriter(stream, null));
            // Rewinds to the start before parsing; left at the end, the reader would find no
            // content.
            stream.Position = 0;
            return System.Xml.Schema.XmlSchema.Read(new XmlTextReader(stream), null);
        }

        /// <summary>
        /// Shorthand that binds both the table field and the table's column fields.
        /// </summary>
        internal void InitVars() {
            this.InitVars(true);
        }

        /// <summary>
        /// Finds the table by name, so if no table named Permission is present the field becomes
        /// null and the column step is skipped. Passing false leaves the table's column fields as
        /// they are; the binary deserialization path relies on this, because the table's own
        /// deserialization constructor has already run InitVars.
        /// </summary>
        internal void InitVars(bool initTable) {
            this.tablePermission = ((PermissionDataTable)(base.Tables["Permission"]));
            if ((initTable == true)) {
                if ((this.tablePermission != null)) {
                    this.tablePermission.InitVars();
                }
            }
            // RemotingFormat is forced to Binary on every call, so runtime serialization of this
            // dataset uses the binary format after any refresh, whatever value was set before.
            this.RemotingFormat = global::System.Data.SerializationFormat.Binary;
        }

        /// <summary>
        /// Only removals trigger a refresh. Adding a table or relation does not, so a Permission
        /// table added later is not picked up until InitVars runs by another route.
        /// </summary>
        private void SchemaChanged(object sender, System.ComponentModel.CollectionChangeEventArgs e) {
            if ((e.Action == System.ComponentModel.CollectionChangeAction.Remove)) {
                this.InitVars();
            }
        }

        /// <summary>
        /// Adds a fresh instance's schema to the given set and returns a complex type whose content
        /// is a single any element limited to the dataset's namespace, so the typed schema is
        /// referenced rather than inlined. A new PermissionDataSet is built on each call just to
        /// produce that schema and namespace.
        /// </summary>
        public static System.Xml.Schema.XmlSchemaComplexType GetTypedDataSetSchema(XmlSchemaSet xs) {
            PermissionDataSet ds = new PermissionDataSet();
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
        /// Restores the dataset from runtime serialization. Passing false to the base constructor
        /// leaves schema construction to this constructor. A binary payload already carries the
        /// schema, so only the table field needs binding. Otherwise the schema string stored under
        /// XmlSchema is applied, either rebuilt as in ReadXmlSerializable or read into this
        /// instance, and the rows are then loaded by GetSerializationData.
        /// </summary>
        protected PermissionDataSet(SerializationInfo info, StreamingContext context) : 
                base(info, context, false) {
            // On the binary path the event handlers are attached here and the constructor returns
            // early, which skips the XmlSchema lookup and the data load below.
            if ((this.IsBinarySerialized(info, context) == true)) {
                // false keeps the column fields untouched, because the table's deserialization
                // constructor already bound them.
                this.InitVars(false);
                System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler1 = new System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
                this.Tables.CollectionChanged += schemaChangedHandler1;
                this.Relations.CollectionChanged += schemaChangedHandler1;
                return;
            }
            // Read before the mode check because both branches parse this same schema string.
            string strSchema = ((string)(info.GetValue("XmlSchema", typeof(string))));
            if ((this.DetermineSchemaSerializationMode(info, context) == SchemaSerializationMode.IncludeSchema)) {
                DataSet ds = new DataSet();
                // Only the schema is read into the temporary DataSet, so it carries no rows.
                ds.ReadXmlSchema(new XmlTextReader(new System.IO.StringReader(strSchema)));
                if ((ds.Tables["Permission"] != null)) {
                    base.Tables.Add(new PermissionDataTable(ds.Tables["Permission"]));
                }
                this.DataSetName = ds.DataSetName;
                this.Prefix = ds.Prefix;
                this.Namespace = ds.Namespace;
                this.Locale = ds.Locale;
                this.CaseSensitive = ds.CaseSensitive;
                this.EnforceConstraints = ds.EnforceConstraints;
                // Merging a schema-only DataSet adds columns to the wrapped table but no rows; the
                // rows come from GetSerializationData.
                this.Merge(ds, false, System.Data.MissingSchemaAction.Add);
                this.InitVars();
            }
            else {
                // In the other mode the stored schema is read directly into this dataset, with no
                // wrapping or merge.
                this.ReadXmlSchema(new XmlTextReader(new System.IO.StringReader(strSchema)));
            }
            // Data is loaded only after a schema exists, on both non-binary paths.
            this.GetSerializationData(info, context);
            // Handlers are attached last, so the schema building above never reaches
            // SchemaChanged.
            System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler = new System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            this.Tables.CollectionChanged += schemaChangedHandler;
            this.Relations.CollectionChanged += schemaChangedHandler;
        }

        /// <summary>
        /// Full schema setup used by the public constructor. InitClassBase creates the table first,
        /// then dataset-level metadata is stored as string key/value pairs in ExtendedProperties.
        /// Each Add throws if its key already exists, so this must run only while
        /// ExtendedProperties is still empty.
        /// </summary>
        private void InitClass() {
            this.InitClassBase();
            ExtendedProperties.Add("DataAdapterName","PermissionDataAdapter");
            ExtendedProperties.Add("BigImage"," ");
            ExtendedProperties.Add("SmallImage"," ");
            ExtendedProperties.Add("Image"," ");
            ExtendedProperties.Add("Vallevan.PermissionBaseId","1004");
            ExtendedProperties.Add("DataSetName","PermissionDataSet");
            ExtendedProperties.Add("DataAdapterInterfaceName","IPermissionDataAdapter");
            ExtendedProperties.Add("ObjectName","Permission");
            ExtendedProperties.Add("ObjectDescription","Permission");
            ExtendedProperties.Add("ObjectType","BusinessComponent");
            ExtendedProperties.Add("ObjectPath","\\Security\\Runtime");
            ExtendedProperties.Add("NameSpace","Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.SqlServer");
            ExtendedProperties.Add("DataChangeFrequency","PrettyOften");
            ExtendedProperties.Add("CachePriority","Medium");
            ExtendedProperties.Add("Vallevan.AddNewOptionToLowCardinality","True");
            ExtendedProperties.Add("Vallevan.DescriptionAttribute","");
            ExtendedProperties.Add("Vallevan.LowCardinality","False");
        }

        /// <summary>
        /// Sets the dataset name and namespace and adds a new Permission table, whose own
        /// constructor builds every column and constraint. The field is assigned directly here, so
        /// no InitVars call is needed on construction.
        /// </summary>
        private void InitClassBase() {
            this.DataSetName = "PermissionDataSet";
            // This namespace is the value that GetTypedDataSetSchema and GetTypedTableSchema place
            // in their any element and fixed attribute.
            this.Namespace = "http://www.tempuri.org/Permission";
            this.tablePermission = new PermissionDataTable();
            base.Tables.Add(this.tablePermission);
        }

        /// <summary>
        /// Typed table for permission rows. IEnumerable lets callers use foreach over it and yields
        /// the row objects, which are PermissionRow instances because NewRowFromBuilder creates
        /// every row.
        /// </summary>
        [Serializable()]
        public class PermissionDataTable : DataTable, System.Collections.IEnumerable {

            /// <summary>
            /// This and the following column fields are assigned when InitClass builds the columns
            /// and assigned again by name in InitVars; the typed row properties reach the cells
            /// through them.
            /// </summary>
            private DataColumn columnPermissionId;
            
            private DataColumn columnPermissionName;
            
            private DataColumn columnApplicationId;

            private DataColumn columnPermissionDescription;
            
            private DataColumn columnPermissionTypeId;
            
            private DataColumn columnPermissionTypeFullDescription;
            
            private DataColumn columnPermissionScope;
            
            private DataColumn columnVallevanObjectName;

            /// <summary>
            /// This and the three fields below back the typed row events. Each is null when nobody
            /// has subscribed, and the On overrides check for that before raising.
            /// </summary>
            private PermissionRowChangeEventHandler permissionRowChangedEvent;

            private PermissionRowChangeEventHandler permissionRowChangingEvent;

            private PermissionRowChangeEventHandler permissionRowDeletedEvent;

            private PermissionRowChangeEventHandler permissionRowDeletingEvent;

            /// <summary>
            /// Builds an empty table with all columns, the primary key and the unique constraint;
            /// BeginInit and EndInit bracket the setup.
            /// </summary>
            public PermissionDataTable() {
                this.TableName = "Permission";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            /// <summary>
            /// Copy constructor used when the schema is rebuilt from XML or a schema string. It
            /// copies the name, prefix and minimum capacity, and copies case sensitivity, locale
            /// and namespace only where they differ from the source's DataSet, so equal values keep
            /// following the owning dataset. No columns, rows or constraints are copied. The source
            /// table must belong to a DataSet, because table.DataSet is dereferenced.
            /// </summary>
            internal PermissionDataTable(DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                // Locales are compared by their string names, so two separate CultureInfo objects
                // for the same culture count as equal and the locale is not set.
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            /// <summary>
            /// Number of rows in Rows, hidden from property browsers.
            /// </summary>
            [Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }

            /// <summary>
            /// Casts the row at the index; an index outside 0 to Count-1 fails in the underlying
            /// Rows indexer.
            /// </summary>
            public PermissionRow this[int index] {
                get {
                    return ((PermissionRow)(this.Rows[index]));
                }
            }

            public virtual System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
                
            }

            /// <summary>
            /// As in the dataset's Clone, InitVars binds the copy's column fields to the columns
            /// the copy actually holds.
            /// </summary>
            public override DataTable Clone() {
                PermissionDataTable cln = ((PermissionDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }

            /// <summary>
            /// The base class calls this when it needs a new instance, so copies it makes are
            /// PermissionDataTable objects with the column set built by the constructor.
            /// </summary>
            protected override DataTable CreateInstance() {
                return new PermissionDataTable();
            }

            /// <summary>
            /// Adds a row obtained from NewPermissionRow. Rows.Add applies the table's rules, so a
            /// row missing PermissionName, ApplicationId, PermissionDescription or PermissionTypeId
            /// is refused, and a repeated ApplicationId/PermissionName pair is refused while
            /// EnforceConstraints is true.
            /// </summary>
            public void AddPermissionRow(PermissionRow row) {
                this.Rows.Add(row);
            }

            /// <summary>
            /// Returns a detached row with defaults applied. PermissionId takes its value from the
            /// auto-increment counter at this point: -1 for the first new row, then -2, and so on,
            /// even if an earlier row is never added.
            /// </summary>
            public PermissionRow NewPermissionRow() {
                return ((PermissionRow)(this.NewRow()));
            }

            /// <summary>
            /// NewRow calls this, so every row the table creates is a PermissionRow; the typed
            /// casts in the indexer, the Find method and the event overrides rely on that.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new PermissionRow(builder);
            }

            /// <summary>
            /// Tells the base class which row type this table uses, for example when it builds
            /// arrays of rows.
            /// </summary>
            protected override System.Type GetRowType() {
                return typeof(PermissionRow);
            }

            /// <summary>
            /// Rows.Remove takes the row out at once instead of marking it Deleted, so no pending
            /// delete is left for a later update.
            /// </summary>
            public void RemovePermissionRow(PermissionRow row) {
                this.Rows.Remove(row);
            }

            #region Schema get and serialization

            /// <summary>
            /// Builds the schema type for this table. The dataset schema is added to the set, and
            /// the type's sequence holds any number of elements from the XML Schema namespace
            /// followed by at least one from the diffgram namespace, both processed laxly. Fixed
            /// namespace and tableTypeName attributes name the dataset namespace and this class.
            /// </summary>
            public static XmlSchemaComplexType GetTypedTableSchema(XmlSchemaSet xs) {
                XmlSchemaComplexType type = new XmlSchemaComplexType();
                XmlSchemaSequence sequence = new XmlSchemaSequence();
                PermissionDataSet ds = new PermissionDataSet();
                xs.Add(ds.GetSchemaSerializable());
                XmlSchemaAny any1 = new XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                any1.MinOccurs = new decimal(0);
                // decimal.MaxValue is how XmlSchemaParticle expresses an unbounded upper limit.
                any1.MaxOccurs = decimal.MaxValue;
                any1.ProcessContents = XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any1);
                XmlSchemaAny any2 = new XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                any2.MinOccurs = new decimal(1);
                any2.ProcessContents = XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any2);
                XmlSchemaAttribute attribute1 = new XmlSchemaAttribute();
                attribute1.Name = "namespace";
                attribute1.FixedValue = ds.Namespace;
                type.Attributes.Add(attribute1);
                XmlSchemaAttribute attribute2 = new XmlSchemaAttribute();
                attribute2.Name = "tableTypeName";
                attribute2.FixedValue = "PermissionDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                return type;
            }

            /// <summary>
            /// Runtime deserialization of the table on its own: the base restores its columns and
            /// rows, then InitVars binds the column fields to them by name.
            /// </summary>
            protected PermissionDataTable(SerializationInfo info, StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }
			#endregion

            /// <summary>
            /// This and the column properties below return the cached fields. They are null for any
            /// column the current schema lacks after InitVars.
            /// </summary>
            public DataColumn PermissionIdColumn {
                get {
                    return this.columnPermissionId;
                }
            }

            public DataColumn PermissionNameColumn {
                get {
                    return this.columnPermissionName;
                }
            }

            public DataColumn ApplicationIdColumn {
                get {
                    return this.columnApplicationId;
                }
            }

            public DataColumn PermissionDescriptionColumn {
                get {
                    return this.columnPermissionDescription;
                }
            }

            public DataColumn PermissionTypeIdColumn {
                get {
                    return this.columnPermissionTypeId;
                }
            }
            
            public DataColumn PermissionTypeFullDescriptionColumn {
                get {
                    return this.columnPermissionTypeFullDescription;
                }
            }
            
            public DataColumn PermissionScopeColumn {
                get {
                    return this.columnPermissionScope;
                }
            }
            
            public DataColumn VallevanObjectNameColumn {
                get {
                    return this.columnVallevanObjectName;
                }
            }

            /// <summary>
            /// The add and remove accessors are Synchronized, so subscribing and unsubscribing lock
            /// on this table instance; the three events below follow the same pattern.
            /// </summary>
            public event PermissionRowChangeEventHandler PermissionRowChanged {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.permissionRowChangedEvent = ((PermissionRowChangeEventHandler)(global::System.Delegate.Combine(this.permissionRowChangedEvent, value)));
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.permissionRowChangedEvent = ((PermissionRowChangeEventHandler)(global::System.Delegate.Remove(this.permissionRowChangedEvent, value)));
                }
            }

            public event PermissionRowChangeEventHandler PermissionRowChanging {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.permissionRowChangingEvent = ((PermissionRowChangeEventHandler)(global::System.Delegate.Combine(this.permissionRowChangingEvent, value)));
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.permissionRowChangingEvent = ((PermissionRowChangeEventHandler)(global::System.Delegate.Remove(this.permissionRowChangingEvent, value)));
                }
            }

            public event PermissionRowChangeEventHandler PermissionRowDeleted {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.permissionRowDeletedEvent = ((PermissionRowChangeEventHandler)(global::System.Delegate.Combine(this.permissionRowDeletedEvent, value)));
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.permissionRowDeletedEvent = ((PermissionRowChangeEventHandler)(global::System.Delegate.Remove(this.permissionRowDeletedEvent, value)));
                }
            }

            public event PermissionRowChangeEventHandler PermissionRowDeleting {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.permissionRowDeletingEvent = ((PermissionRowChangeEventHandler)(global::System.Delegate.Combine(this.permissionRowDeletingEvent, value)));
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.permissionRowDeletingEvent = ((PermissionRowChangeEventHandler)(global::System.Delegate.Remove(this.permissionRowDeletingEvent, value)));
                }
            }

            /// <summary>
            /// Convenience overload. PermissionId is left to the auto-increment counter, and
            /// PermissionTypeFullDescription and PermissionScope stay DBNull. Values are set by
            /// column name, so a string over MaxLength fails on assignment, e.g. a 51-character
            /// applicationId against the limit of 50. Rows.Add applies the same rules as the other
            /// overload. The added row is returned so the assigned id can be read.
            /// </summary>
            public PermissionRow AddPermissionRow(string permissionName, string applicationId, string permissionDescription, int permissionTypeId, string vallevanObjectName) {
                PermissionRow rowPermissionRow = ((PermissionRow)(this.NewRow()));
                rowPermissionRow["PermissionName"] = permissionName;
                rowPermissionRow["ApplicationId"] = applicationId;
                rowPermissionRow["PermissionDescription"] = permissionDescription;
                rowPermissionRow["PermissionTypeId"] = permissionTypeId;
                rowPermissionRow["VallevanObjectName"] = vallevanObjectName;
                this.Rows.Add(rowPermissionRow);
                return rowPermissionRow;
            }

            /// <summary>
            /// Searches by the PermissionId primary key; DataRowCollection.Find returns null when
            /// no row matches, and the cast passes that null through.
            /// </summary>
            public PermissionRow FindByPermissionId(int permissionId) {
                return ((PermissionRow)(this.Rows.Find(new object[] {
                            permissionId})));
            }

            /// <summary>
            /// Binds each column field by name; a missing column yields null. Nothing is created or
            /// checked here.
            /// </summary>
            internal void InitVars() {
                this.columnPermissionId = base.Columns["PermissionId"];
                this.columnPermissionName = base.Columns["PermissionName"];
                this.columnApplicationId = base.Columns["ApplicationId"];
                this.columnPermissionDescription = base.Columns["PermissionDescription"];
                this.columnPermissionTypeId = base.Columns["PermissionTypeId"];
                this.columnPermissionTypeFullDescription = base.Columns["PermissionTypeFullDescription"];
                this.columnPermissionScope = base.Columns["PermissionScope"];
                this.columnVallevanObjectName = base.Columns["VallevanObjectName"];
            }

            /// <summary>
            /// Builds the eight columns in order, then the primary key, the unique constraint and
            /// the table-level metadata. The ExtendedProperties entries are plain strings in each
            /// column's property bag and are not enforced by ADO.NET; the ReadOnly entry, for
            /// example, does not set DataColumn.ReadOnly. The column names are fixed, so running
            /// this on a table that already has the columns fails with a duplicate-name error.
            /// </summary>
            public void InitClass() {
                this.columnPermissionId = new DataColumn("PermissionId", typeof(int), "", System.Data.MappingType.Element);
                base.Columns.Add(this.columnPermissionId);
                this.columnPermissionId.AllowDBNull = false;
                this.columnPermissionId.Caption = "Permission Id";
                this.columnPermissionId.Unique = true;
                // The counter runs downward from -1 in steps of -1, giving new rows -1, -2, -3 and
                // so on.
                this.columnPermissionId.AutoIncrement = true;
                this.columnPermissionId.AutoIncrementSeed = -1;
                this.columnPermissionId.AutoIncrementStep = -1;
                this.columnPermissionId.ExtendedProperties.Add("Vallevan.IsDescription","false");
                this.columnPermissionId.ExtendedProperties.Add("Vallevan.IsVisibleOnForm","true");
                this.columnPermissionId.ExtendedProperties.Add("Vallevan.IsVisibleOnWorkWith","true");
                this.columnPermissionId.ExtendedProperties.Add("AutoNumber","true");
                this.columnPermissionId.ExtendedProperties.Add("IsKey","true");
                this.columnPermissionId.ExtendedProperties.Add("ReadOnly","false");
                this.columnPermissionId.ExtendedProperties.Add("VallevanType","int");
                this.columnPermissionId.ExtendedProperties.Add("Description","Permission Id");
                this.columnPermissionId.ExtendedProperties.Add("Length","9");
                this.columnPermissionId.ExtendedProperties.Add("Decimals","0");
                this.columnPermissionId.ExtendedProperties.Add("IsDomainAttribute","true");
                this.columnPermissionId.ExtendedProperties.Add("DomainType","AutonumberedId");
                this.columnPermissionId.ExtendedProperties.Add("AllowDBNulls","false");
                this.columnPermissionId.ExtendedProperties.Add("IsInReader","true");
                this.columnPermissionId.ExtendedProperties.Add("Vallevan.Casing","default");
                this.columnPermissionId.ExtendedProperties.Add("Vallevan.IsPassword","false");
                this.columnPermissionId.ExtendedProperties.Add("Vallevan.InternalName","PermissionId");
                // PermissionName, like the other required strings, defaults to DBNull yet
                // disallows it, so a new row needs a value set before Rows.Add accepts it;
                // MaxLength 255 refuses longer values when they are assigned.
                this.columnPermissionName = new DataColumn("PermissionName", typeof(string), "", System.Data.MappingType.Element);
                base.Columns.Add(this.columnPermissionName);
                this.columnPermissionName.AllowDBNull = false;
                this.columnPermissionName.Caption = "Permission";
                this.columnPermissionName.MaxLength = 255;
                this.columnPermissionName.DefaultValue = System.Convert.DBNull;
                this.columnPermissionName.ExtendedProperties.Add("IsKey","false");
                this.columnPermissionName.ExtendedProperties.Add("ReadOnly","false");
                this.columnPermissionName.ExtendedProperties.Add("VallevanType","svchar");
                this.columnPermissionName.ExtendedProperties.Add("Description","Permission Id");
                this.columnPermissionName.ExtendedProperties.Add("Length","255");
                this.columnPermissionName.ExtendedProperties.Add("Decimals","0");
                this.columnPermissionName.ExtendedProperties.Add("IsDomainAttribute","true");
                this.columnPermissionName.ExtendedProperties.Add("DomainType","NameIdLong");
                this.columnPermissionName.ExtendedProperties.Add("AllowDBNulls","false");
                this.columnPermissionName.ExtendedProperties.Add("IsInReader","true");
                this.columnPermissionName.ExtendedProperties.Add("Vallevan.Casing","default");
                this.columnPermissionName.ExtendedProperties.Add("Vallevan.IsPassword","false");
                this.columnPermissionName.ExtendedProperties.Add("Vallevan.InternalName","PermissionName");
                // ApplicationId is limited to 50 characters and, together with PermissionName,
                // forms the unique constraint at the end of this method.
                this.columnApplicationId = new DataColumn("ApplicationId", typeof(string), "", System.Data.MappingType.Element);
                base.Columns.Add(this.columnApplicationId);
                this.columnApplicationId.AllowDBNull = false;
                this.columnApplicationId.Caption = "Application Id";
                this.columnApplicationId.MaxLength = 50;
                this.columnApplicationId.DefaultValue = System.Convert.DBNull;
                this.columnApplicationId.ExtendedProperties.Add("IsKey","false");
                this.columnApplicationId.ExtendedProperties.Add("ReadOnly","false");
                this.columnApplicationId.ExtendedProperties.Add("VallevanType","svchar");
                this.columnApplicationId.ExtendedProperties.Add("Description","Application");
                this.columnApplicationId.ExtendedProperties.Add("Length","50");
                this.columnApplicationId.ExtendedProperties.Add("Decimals","0");
                this.columnApplicationId.ExtendedProperties.Add("IsDomainAttribute","true");
                this.columnApplicationId.ExtendedProperties.Add("DomainType","NameId");
                this.columnApplicationId.ExtendedProperties.Add("AllowDBNulls","false");
                this.columnApplicationId.ExtendedProperties.Add("IsInReader","true");
                this.columnApplicationId.ExtendedProperties.Add("Vallevan.Casing","default");
                this.columnApplicationId.ExtendedProperties.Add("Vallevan.IsPassword","false");
                this.columnApplicationId.ExtendedProperties.Add("Vallevan.InternalName","ApplicationId");
                this.columnPermissionDescription = new DataColumn("PermissionDescription", typeof(string), "", System.Data.MappingType.Element);
                base.Columns.Add(this.columnPermissionDescription);
                this.columnPermissionDescription.AllowDBNull = false;
                this.columnPermissionDescription.Caption = "Permission Description";
                this.columnPermissionDescription.MaxLength = 128;
                this.columnPermissionDescription.DefaultValue = System.Convert.DBNull;
                this.columnPermissionDescription.ExtendedProperties.Add("IsKey","false");
                this.columnPermissionDescription.ExtendedProperties.Add("ReadOnly","false");
                this.columnPermissionDescription.ExtendedProperties.Add("VallevanType","svchar");
                this.columnPermissionDescription.ExtendedProperties.Add("Description","Description");
                this.columnPermissionDescription.ExtendedProperties.Add("Length","128");
                this.columnPermissionDescription.ExtendedProperties.Add("Decimals","0");
                this.columnPermissionDescription.ExtendedProperties.Add("IsDomainAttribute","true");
                this.columnPermissionDescription.ExtendedProperties.Add("DomainType","Description");
                this.columnPermissionDescription.ExtendedProperties.Add("AllowDBNulls","false");
                this.columnPermissionDescription.ExtendedProperties.Add("IsInReader","true");
                this.columnPermissionDescription.ExtendedProperties.Add("Vallevan.Casing","default");
                this.columnPermissionDescription.ExtendedProperties.Add("Vallevan.IsPassword","false");
                this.columnPermissionDescription.ExtendedProperties.Add("Vallevan.InternalName","PermissionDescription");
                // Required int column; its Length entry is metadata only, since MaxLength applies
                // to strings.
                this.columnPermissionTypeId = new DataColumn("PermissionTypeId", typeof(int), "", System.Data.MappingType.Element);
                base.Columns.Add(this.columnPermissionTypeId);
                this.columnPermissionTypeId.AllowDBNull = false;
                this.columnPermissionTypeId.Caption = "Permission Type Id";
                this.columnPermissionTypeId.DefaultValue = System.Convert.DBNull;
                this.columnPermissionTypeId.ExtendedProperties.Add("IsKey","false");
                this.columnPermissionTypeId.ExtendedProperties.Add("ReadOnly","false");
                this.columnPermissionTypeId.ExtendedProperties.Add("VallevanType","int");
                this.columnPermissionTypeId.ExtendedProperties.Add("Description","Permission Type");
                this.columnPermissionTypeId.ExtendedProperties.Add("Length","5");
                this.columnPermissionTypeId.ExtendedProperties.Add("Decimals","0");
                this.columnPermissionTypeId.ExtendedProperties.Add("AllowDBNulls","false");
                this.columnPermissionTypeId.ExtendedProperties.Add("IsInReader","true");
                this.columnPermissionTypeId.ExtendedProperties.Add("Vallevan.Casing","default");
                this.columnPermissionTypeId.ExtendedProperties.Add("Vallevan.IsPassword","false");
                this.columnPermissionTypeId.ExtendedProperties.Add("Vallevan.InternalName","PermissionTypeId");
                // This column and PermissionScope allow DBNull, and the short AddPermissionRow
                // overload never sets them, so their getters throw StrongTypingException until a
                // value is assigned.
                this.columnPermissionTypeFullDescription = new DataColumn("PermissionTypeFullDescription", typeof(string), "", System.Data.MappingType.Element);
                base.Columns.Add(this.columnPermissionTypeFullDescription);
                this.columnPermissionTypeFullDescription.AllowDBNull = true;
                this.columnPermissionTypeFullDescription.Caption = "Permission Type Full Description";
                this.columnPermissionTypeFullDescription.MaxLength = 128;
                this.columnPermissionTypeFullDescription.DefaultValue = System.Convert.DBNull;
                this.columnPermissionTypeFullDescription.ExtendedProperties.Add("IsKey","false");
                this.columnPermissionTypeFullDescription.ExtendedProperties.Add("ReadOnly","true");
                this.columnPermissionTypeFullDescription.ExtendedProperties.Add("VallevanType","svchar");
                this.columnPermissionTypeFullDescription.ExtendedProperties.Add("Description","Permission Type Full Description");
                this.columnPermissionTypeFullDescription.ExtendedProperties.Add("Length","128");
                this.columnPermissionTypeFullDescription.ExtendedProperties.Add("Decimals","0");
                this.columnPermissionTypeFullDescription.ExtendedProperties.Add("IsDomainAttribute","true");
                this.columnPermissionTypeFullDescription.ExtendedProperties.Add("DomainType","Description");
                this.columnPermissionTypeFullDescription.ExtendedProperties.Add("AllowDBNulls","true");
                this.columnPermissionTypeFullDescription.ExtendedProperties.Add("Vallevan.Casing","default");
                this.columnPermissionTypeFullDescription.ExtendedProperties.Add("Vallevan.IsPassword","false");
                this.columnPermissionTypeFullDescription.ExtendedProperties.Add("Vallevan.InternalName","PermissionTypeFullDescription");
                // Stored as int; PermissionRow.PermissionScope converts the value to and from
                // PermissionScopeEnum.
                this.columnPermissionScope = new DataColumn("PermissionScope", typeof(int), "", System.Data.MappingType.Element);
                base.Columns.Add(this.columnPermissionScope);
                this.columnPermissionScope.AllowDBNull = true;
                this.columnPermissionScope.Caption = "Component Type";
                this.columnPermissionScope.DefaultValue = System.Convert.DBNull;
                this.columnPermissionScope.ExtendedProperties.Add("IsKey","false");
                this.columnPermissionScope.ExtendedProperties.Add("ReadOnly","true");
                this.columnPermissionScope.ExtendedProperties.Add("VallevanType","int");
                this.columnPermissionScope.ExtendedProperties.Add("Description","Component Type");
                this.columnPermissionScope.ExtendedProperties.Add("Length","5");
                this.columnPermissionScope.ExtendedProperties.Add("Decimals","0");
                this.columnPermissionScope.ExtendedProperties.Add("IsEnumeration","true");
                this.columnPermissionScope.ExtendedProperties.Add("EnumerationType","PermissionScopeEnum");
                this.columnPermissionScope.ExtendedProperties.Add("AllowDBNulls","true");
                this.columnPermissionScope.ExtendedProperties.Add("IsInReader","true");
                this.columnPermissionScope.ExtendedProperties.Add("Vallevan.Casing","default");
                this.columnPermissionScope.ExtendedProperties.Add("Vallevan.IsPassword","false");
                this.columnPermissionScope.ExtendedProperties.Add("Vallevan.InternalName","PermissionScope");
                // Optional string of up to 255 characters, set by both AddPermissionRow overloads'
                // callers.
                this.columnVallevanObjectName = new DataColumn("VallevanObjectName", typeof(string), "", System.Data.MappingType.Element);
                base.Columns.Add(this.columnVallevanObjectName);
                this.columnVallevanObjectName.AllowDBNull = true;
                this.columnVallevanObjectName.Caption = "Vallevan Object Name";
                this.columnVallevanObjectName.MaxLength = 255;
                this.columnVallevanObjectName.DefaultValue = System.Convert.DBNull;
                this.columnVallevanObjectName.ExtendedProperties.Add("Vallevan.IsDescription","false");
                this.columnVallevanObjectName.ExtendedProperties.Add("Vallevan.IsVisibleOnForm","true");
                this.columnVallevanObjectName.ExtendedProperties.Add("Vallevan.IsVisibleOnWorkWith","true");
                this.columnVallevanObjectName.ExtendedProperties.Add("IsKey","false");
                this.columnVallevanObjectName.ExtendedProperties.Add("ReadOnly","false");
                this.columnVallevanObjectName.ExtendedProperties.Add("VallevanType","svchar");
                this.columnVallevanObjectName.ExtendedProperties.Add("Description","Vallevan Object Name");
                this.columnVallevanObjectName.ExtendedProperties.Add("Length","255");
                this.columnVallevanObjectName.ExtendedProperties.Add("Decimals","0");
                this.columnVallevanObjectName.ExtendedProperties.Add("AllowDBNulls","true");
                this.columnVallevanObjectName.ExtendedProperties.Add("IsInReader","true");
                this.columnVallevanObjectName.ExtendedProperties.Add("Vallevan.Casing","default");
                this.columnVallevanObjectName.ExtendedProperties.Add("Vallevan.IsPassword","false");
                this.columnVallevanObjectName.ExtendedProperties.Add("Vallevan.InternalName","VallevanObjectName");
                // PermissionId alone is the primary key that FindByPermissionId searches.
                this.PrimaryKey = new DataColumn[] {
                        this.columnPermissionId};
                // Non-primary unique constraint over ApplicationId and PermissionName. While
                // constraints are enforced, two rows with the same ApplicationId and
                // PermissionName cannot coexist, but the same name under a different ApplicationId
                // can.
                this.Constraints.Add(new UniqueConstraint("Unique_ApplicationIdPermissionName", new DataColumn[] {
                                this.columnApplicationId,
                                this.columnPermissionName}, false));
                // Table-level metadata strings, stored the same way as the column metadata.
                this.ExtendedProperties.Add("ParentLvl","");
                this.ExtendedProperties.Add("LevelName","Permission");
                this.ExtendedProperties.Add("Description","Permission");
                this.ExtendedProperties.Add("msprop:AllowInsert","true");
                this.ExtendedProperties.Add("msprop:AllowUpdate","true");
                this.ExtendedProperties.Add("msprop:AllowDelete","true");
                this.ExtendedProperties.Add("Vallevan.EditInDataGrid","True");
            }

        /// <summary>
        /// Raises the base RowChanged event first, then the typed event with the row cast to
        /// PermissionRow; the changing, deleted and deleting overrides below use the same order.
        /// </summary>
        protected override void OnRowChanged(System.Data.DataRowChangeEventArgs e) {
            base.OnRowChanged(e);
            if ((this.permissionRowChangedEvent != null)) {
                this.permissionRowChangedEvent(this, new PermissionRowChangeEvent(((PermissionRow)(e.Row)), e.Action));
            }
        }

        protected override void OnRowChanging(System.Data.DataRowChangeEventArgs e) {
            base.OnRowChanging(e);
            if ((this.permissionRowChangingEvent != null)) {
                this.permissionRowChangingEvent(this, new PermissionRowChangeEvent(((PermissionRow)(e.Row)), e.Action));
            }
        }

        protected override void OnRowDeleted(System.Data.DataRowChangeEventArgs e) {
            base.OnRowDeleted(e);
            if ((this.permissionRowDeletedEvent != null)) {
                this.permissionRowDeletedEvent(this, new PermissionRowChangeEvent(((PermissionRow)(e.Row)), e.Action));
            }
        }

        protected override void OnRowDeleting(System.Data.DataRowChangeEventArgs e) {
            base.OnRowDeleting(e);
            if ((this.permissionRowDeletingEvent != null)) {
                this.permissionRowDeletingEvent(this, new PermissionRowChangeEvent(((PermissionRow)(e.Row)), e.Action));
            }
        }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public class PermissionRow : DataRow {

            /// <summary>
            /// Owning table cached at construction, so each property reaches its cell through the
            /// table's cached column field instead of a name lookup.
            /// </summary>
            private PermissionDataTable tablePermission;
            
            internal PermissionRow(DataRowBuilder rb) : 
                    base(rb) {
                this.tablePermission = ((PermissionDataTable)(this.Table));
            }
            #region ModifyingAccesibilty
            
            /// <summary>
            /// No DBNull guard here: a DBNull cell fails the int unboxing with
            /// InvalidCastException, unlike the other getters, which rethrow it as
            /// StrongTypingException.
            /// </summary>
            public int PermissionId {
                get {
                    return ((int)(this[this.tablePermission.PermissionIdColumn]));
                }
                set {
                    this[this.tablePermission.PermissionIdColumn] = value;
                }
            }

            /// <summary>
            ///Gets a value indicating whether the PermissionId column value is implicitly null. 
            ///</summary>
            public bool IsPermissionIdNull() {
                return this.IsNull(this.tablePermission.PermissionIdColumn);
            }
            #endregion

            #region ModifyingAccesibilty

            /// <summary>
            /// Unboxes the cell as a string. A DBNull cell fails the cast and is rethrown as
            /// StrongTypingException with the original as its inner exception; the properties below
            /// repeat this pattern.
            /// </summary>
            public string PermissionName {
                get {
                    try {
                        return ((string)(this[this.tablePermission.PermissionNameColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new System.Data.StrongTypingException("Cannot get value PermissionName because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablePermission.PermissionNameColumn] = value;
                }
            }
            
            /// <summary>
            ///Gets a value indicating whether the PermissionName column value is implicitly null. 
            ///</summary>
            public bool IsPermissionNameNull() {
                return this.IsNull(this.tablePermission.PermissionNameColumn);
            }
            
            /// <summary>
            ///Sets the PermissionName column value to DBNull.
            ///</summary>
            public void SetPermissionNameNull() {
                // Writes DBNull into a column whose AllowDBNull is false, so the table's not-null
                // rule applies to the result.
                this[this.tablePermission.PermissionNameColumn] = System.Convert.DBNull;
            }
            #endregion

            #region ModifyingAccesibilty

            public string ApplicationId {
                get {
                    try {
                        return ((string)(this[this.tablePermission.ApplicationIdColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new System.Data.StrongTypingException("Cannot get value ApplicationId because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablePermission.ApplicationIdColumn] = value;
                }
            }
            
            /// <summary>
            ///Gets a value indicating whether the ApplicationId column value is implicitly null. 
            ///</summary>
            public bool IsApplicationIdNull() {
                return this.IsNull(this.tablePermission.ApplicationIdColumn);
            }
            
            /// <summary>
            ///Sets the ApplicationId column value to DBNull.
            ///</summary>
            public void SetApplicationIdNull() {
                this[this.tablePermission.ApplicationIdColumn] = System.Convert.DBNull;
            }
            #endregion

            #region ModifyingAccesibilty

            public string PermissionDescription {
                get {
                    try {
                        return ((string)(this[this.tablePermission.PermissionDescriptionColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new System.Data.StrongTypingException("Cannot get value PermissionDescription because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablePermission.PermissionDescriptionColumn] = value;
                }
            }
            
            /// <summary>
            ///Gets a value indicating whether the PermissionDescription column value is implicitly null. 
            ///</summary>
            public bool IsPermissionDescriptionNull() {
                return this.IsNull(this.tablePermission.PermissionDescriptionColumn);
            }
            
            /// <summary>
            ///Sets the PermissionDescription column value to DBNull.
            ///</summary>
            public void SetPermissionDescriptionNull() {
                this[this.tablePermission.PermissionDescriptionColumn] = System.Convert.DBNull;
            }
            #endregion

            #region ModifyingAccesibilty

            /// <summary>
            /// An int cannot be unboxed from DBNull, so the InvalidCastException branch is what
            /// turns a null cell into StrongTypingException.
            /// </summary>
            public int PermissionTypeId {
                get {
                    try {
                        return ((int)(this[this.tablePermission.PermissionTypeIdColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new System.Data.StrongTypingException("Cannot get value PermissionTypeId because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablePermission.PermissionTypeIdColumn] = value;
                }
            }
            
            /// <summary>
            ///Gets a value indicating whether the PermissionTypeId column value is implicitly null. 
            ///</summary>
            public bool IsPermissionTypeIdNull() {
                return this.IsNull(this.tablePermission.PermissionTypeIdColumn);
            }
            
            /// <summary>
            ///Sets the PermissionTypeId column value to DBNull.
            ///</summary>
            public void SetPermissionTypeIdNull() {
                this[this.tablePermission.PermissionTypeIdColumn] = System.Convert.DBNull;
            }
            #endregion

            #region ModifyingAccesibilty

            public string PermissionTypeFullDescription {
                get {
                    try {
                        return ((string)(this[this.tablePermission.PermissionTypeFullDescriptionColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new System.Data.StrongTypingException("Cannot get value PermissionTypeFullDescription because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablePermission.PermissionTypeFullDescriptionColumn] = value;
                }
            }
            
            /// <summary>
            ///Gets a value indicating whether the PermissionTypeFullDescription column value is implicitly null. 
            ///</summary>
            public bool IsPermissionTypeFullDescriptionNull() {
                return this.IsNull(this.tablePermission.PermissionTypeFullDescriptionColumn);
            }
            
            /// <summary>
            ///Sets the PermissionTypeFullDescription column value to DBNull.
            ///</summary>
            public void SetPermissionTypeFullDescriptionNull() {
                this[this.tablePermission.PermissionTypeFullDescriptionColumn] = System.Convert.DBNull;
            }
            #endregion

            #region ModifyingAccesibilty

            /// <summary>
            /// Stored as int and exposed as PermissionScopeEnum: the getter unboxes to int and then
            /// casts, and the setter casts back. The enum cast does no range check, so an int with
            /// no matching member comes back as that raw number.
            /// </summary>
            public PermissionScopeEnum PermissionScope {
                get {
                    try {
                        return ((PermissionScopeEnum)(((int)(this[this.tablePermission.PermissionScopeColumn]))));
                    }
                    catch (System.InvalidCastException e) {
                        throw new System.Data.StrongTypingException("Cannot get value PermissionScope because it is DBNull.", e);
                    }
                }
                set {
                    // Storing the int rather than the enum keeps the cell matching the column's
                    // int type.
                    this[this.tablePermission.PermissionScopeColumn] = ((int)(value));
                }
            }
            
            /// <summary>
            ///Gets a value indicating whether the PermissionScope column value is implicitly null. 
            ///</summary>
            public bool IsPermissionScopeNull() {
                return this.IsNull(this.tablePermission.PermissionScopeColumn);
            }
            
            /// <summary>
            ///Sets the PermissionScope column value to DBNull.
            ///</summary>
            public void SetPermissionScopeNull() {
                this[this.tablePermission.PermissionScopeColumn] = System.Convert.DBNull;
            }
            #endregion

            #region ModifyingAccesibilty

            /// <summary>
            /// Optional column: call IsVallevanObjectNameNull before reading, since a DBNull cell
            /// makes this getter throw StrongTypingException.
            /// </summary>
            public string VallevanObjectName {
                get {
                    try {
                        return ((string)(this[this.tablePermission.VallevanObjectNameColumn]));
                    }
                    catch (System.InvalidCastException e) {
                        throw new System.Data.StrongTypingException("Cannot get value VallevanObjectName because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablePermission.VallevanObjectNameColumn] = value;
                }
            }
            
            /// <summary>
            ///Gets a value indicating whether the VallevanObjectName column value is implicitly null. 
            ///</summary>
            public bool IsVallevanObjectNameNull() {
                return this.IsNull(this.tablePermission.VallevanObjectNameColumn);
            }
            
            /// <summary>
            ///Sets the VallevanObjectName column value to DBNull.
            ///</summary>
            public void SetVallevanObjectNameNull() {
                this[this.tablePermission.VallevanObjectNameColumn] = System.Convert.DBNull;
            }
            #endregion
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        public class PermissionRowChangeEvent : EventArgs {
            
            /// <summary>
            /// Row and action are captured at construction and exposed read-only afterwards.
            /// </summary>
            private PermissionRow eventRow;
            
            private DataRowAction eventAction;
            
            public PermissionRowChangeEvent(PermissionRow row, DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            public PermissionRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            /// <summary>
            /// The DataRowAction taken from the underlying DataRowChangeEventArgs, such as Add,
            /// Change or Delete.
            /// </summary>
            public DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }

        /// <summary>
        /// Signature shared by the four typed row events; the sender is the PermissionDataTable
        /// that raised the event.
        /// </summary>
        public delegate void PermissionRowChangeEventHandler(object sender, PermissionRowChangeEvent e);
    }
}
