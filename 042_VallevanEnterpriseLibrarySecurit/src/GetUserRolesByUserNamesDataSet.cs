#pragma warning disable 1591

namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    [global::System.Serializable()]
    public class GetUserRolesByUserNamesDataSet : global::System.Data.DataSet {
        
        /// <summary>
        /// Cached reference to the table named RoleUser. InitClassBase sets it and InitVars
        /// re-reads it. It is null whenever Tables holds no table of that name, for example after
        /// that table is removed, because SchemaChanged then rebinds it.
        /// </summary>
        private RoleUserDataTable tableRoleUser;

        /// <summary>
        /// Cached reference to the table named User, kept in step with Tables in the same way as
        /// tableRoleUser.
        /// </summary>
        private UserDataTable tableUser;

        /// <summary>
        /// Content visibility tells the designer serializer to look inside the table rather than at
        /// the reference, and the matching ShouldSerializeRoleUser returning false keeps it out of
        /// generated code. The getter returns the cached field instead of searching Tables, so it
        /// is only current after InitClassBase or InitVars has run.
        /// </summary>
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public RoleUserDataTable RoleUser {
            get {
                return this.tableRoleUser;
            }
        }

        /// <summary>
        /// Returns the cached User table field. Like RoleUser it is refreshed only by InitVars,
        /// which SchemaChanged calls when a table or relation is removed. Adding a table under this
        /// name later does not update it.
        /// </summary>
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public UserDataTable User {
            get {
                return this.tableUser;
            }
        }

        /// <summary>
        /// Backing field for the overridden SchemaSerializationMode, starting at ExcludeSchema. The
        /// serialization constructor and ReadXmlSerializable do not consult this field. Each
        /// decides its path from the mode it detects in the incoming data.
        /// </summary>
        private global::System.Data.SchemaSerializationMode _schemaSerializationMode = global::System.Data.SchemaSerializationMode.ExcludeSchema;
        /// <summary>
        /// BeginInit and EndInit bracket the schema build so the tables and the relation are set up
        /// as one initialization. The SchemaChanged handler is attached only after InitClass has
        /// added both tables and the relation. It is attached to both Tables and Relations, so a
        /// removal from either collection refreshes the cached fields.
        /// </summary>
        public GetUserRolesByUserNamesDataSet() {
            this.BeginInit();
            // InitClass first runs InitClassBase, which creates the tables and the relation, and
            // then adds the dataset-level extended properties. In this file only this public
            // constructor calls InitClass.
            this.InitClass();
            global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler1 = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            base.Tables.CollectionChanged += schemaChangedHandler1;
            base.Relations.CollectionChanged += schemaChangedHandler1;
            this.EndInit();
        }

        /// <summary>
        /// Overridden so the mode lives in this instance's own field, which starts at ExcludeSchema
        /// rather than at the base class default.
        /// </summary>
        public override global::System.Data.SchemaSerializationMode SchemaSerializationMode {
            get {
                return this._schemaSerializationMode;
            }
            set {
                this._schemaSerializationMode = value;
            }
        }

        /// <summary>
        /// Re-exposed only to hide the collection from the designer. Both accessors return the base
        /// collections unchanged, so tables added or removed through them change what InitVars
        /// finds by name.
        /// </summary>
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public new global::System.Data.DataTableCollection Tables {
            get {
                return base.Tables;
            }
        }

        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public new global::System.Data.DataRelationCollection Relations {
            get {
                return base.Relations;
            }
        }

        /// <summary>
        /// Passes straight through to the base property, so setting it to false turns off
        /// constraint checking for both tables at once. The relation adds no constraints either
        /// way, because InitClassBase creates it with createConstraints false.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(true)]
        public new bool EnforceConstraints {
            get {
                return base.EnforceConstraints;
            }
            set {
                base.EnforceConstraints = value;
            }
        }

        /// <summary>
        /// Builds the tables and the relation through InitClassBase, inside BeginInit and EndInit.
        /// It skips the dataset-level extended properties that InitClass adds. It is an override
        /// for the base DataSet to call, and no code in this file calls it.
        /// </summary>
        protected override void InitializeDerivedDataSet() {
            this.BeginInit();
            this.InitClassBase();
            this.EndInit();
        }

        /// <summary>
        /// base.Clone copies the schema into a new instance of this runtime type, so the cast
        /// holds. InitVars then rebinds the clone's table fields, and each table's column fields,
        /// to the clone's own objects so that its RoleUser and User properties and row accessors
        /// work on the copy.
        /// </summary>
        public override global::System.Data.DataSet Clone() {
            GetUserRolesByUserNamesDataSet cln = ((GetUserRolesByUserNamesDataSet)(base.Clone()));
            cln.InitVars();
            return cln;
        }

        /// <summary>
        /// Returning false here, and in the three ShouldSerialize methods below, keeps the designer
        /// from writing code for Tables, Relations and the two typed tables. The constructor builds
        /// all of them anyway.
        /// </summary>
        protected override bool ShouldSerializeTables() {
            return false;
        }
        
        protected override bool ShouldSerializeRelations() {
            return false;
        }

        private bool ShouldSerializeRoleUser() {
            return false;
        }

        private bool ShouldSerializeUser() {
            return false;
        }
        
        /// <summary>
        /// Called when the dataset is read through XML serialization. The schema mode detected in
        /// the reader decides the path. With an inline schema, the content is parsed into a plain
        /// DataSet and rebuilt as typed tables. Otherwise the XML is read straight into the typed
        /// tables this instance already has. Both paths finish with InitVars so the cached fields
        /// match what was loaded.
        /// </summary>
        protected override void ReadXmlSerializable(global::System.Xml.XmlReader reader) {
            if ((this.DetermineSchemaSerializationMode(reader) == global::System.Data.SchemaSerializationMode.IncludeSchema)) {
                // Reset removes the existing tables, relations and data first, so the typed tables
                // added next do not collide with the ones built by the constructor.
                this.Reset();
                // A plain DataSet reads both the schema and the rows. Its tables supply the names
                // and settings that the typed shells copy, and it is the source for the Merge
                // below.
                global::System.Data.DataSet ds = new global::System.Data.DataSet();
                ds.ReadXml(reader);
                // A typed table is added only when the incoming data has a table with that exact
                // name. A missing one leaves its field null after InitVars. Tables with other
                // names still arrive through Merge, as untyped tables.
                if ((ds.Tables["RoleUser"] != null)) {
                    base.Tables.Add(new RoleUserDataTable(ds.Tables["RoleUser"]));
                }
                if ((ds.Tables["User"] != null)) {
                    base.Tables.Add(new UserDataTable(ds.Tables["User"]));
                }
                // Dataset-level settings are copied before merging, so Locale, CaseSensitive and
                // EnforceConstraints are already in force when the rows arrive.
                this.DataSetName = ds.DataSetName;
                this.Prefix = ds.Prefix;
                this.Namespace = ds.Namespace;
                this.Locale = ds.Locale;
                this.CaseSensitive = ds.CaseSensitive;
                this.EnforceConstraints = ds.EnforceConstraints;
                // The typed shells start without columns, so Merge with MissingSchemaAction.Add
                // adds the columns, any extra tables and the relations, then copies the rows.
                // preserveChanges false means incoming values replace any existing ones.
                this.Merge(ds, false, global::System.Data.MissingSchemaAction.Add);
                // Rebinds the table fields and, through each table's InitVars, the column fields
                // by name to the columns Merge just created.
                this.InitVars();
            }
            else {
                // Extended properties are copied aside and cleared so ReadXml can load the ones
                // stored in the XML. Each saved key is then put back only if the XML did not
                // supply it. Example: saved keys ObjectType and CachePriority, XML holding only
                // ObjectType, gives the XML value for ObjectType and the saved value for
                // CachePriority.
                System.Data.PropertyCollection savedProperties = ((System.Data.PropertyCollection)(this.ExtendedProperties.Clone()));
                this.ExtendedProperties.Clear();
                this.ReadXml(reader);
                foreach (System.Collections.DictionaryEntry savedEntry in savedProperties) {
                    if ((this.ExtendedProperties.ContainsKey(savedEntry.Key) == false)) {
                        this.ExtendedProperties.Add(savedEntry.Key, savedEntry.Value);
                    }
                }
                // Rebinds the cached fields to whatever tables and columns exist after ReadXml has
                // filled them.
                this.InitVars();
            }

        }

        /// <summary>
        /// Writes this instance's schema to memory and parses it back as an XmlSchema object.
        /// GetTypedDataSetSchema and both GetTypedTableSchema methods call it on a freshly
        /// constructed instance.
        /// </summary>
        protected override global::System.Xml.Schema.XmlSchema GetSchemaSerializable() {
            global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream();
            this.WriteXmlSchema(new global::System.Xml.XmlTextWriter(stream, null));
            // Rewinding is needed because WriteXmlSchema leaves the stream positioned at its end.
            // Without it, the reader would start at the end and find no schema to read.
            stream.Position = 0;
            return global::System.Xml.Schema.XmlSchema.Read(new global::System.Xml.XmlTextReader(stream), null);
        }

        /// <summary>
        /// Shorthand for InitVars(true), which rebinds the table fields and each table's column
        /// fields. Clone, ReadXmlSerializable, SchemaChanged and the schema-including
        /// deserialization path all call it.
        /// </summary>
        internal void InitVars() {
            this.InitVars(true);
        }

        /// <summary>
        /// Looks both tables up by name and casts them to the typed classes. A missing name gives
        /// null. A table with either name that is not of the typed class makes the cast throw
        /// InvalidCastException. initTable false skips column rebinding; the binary deserialization
        /// path uses it because each typed table's serialization constructor has already bound its
        /// own columns.
        /// </summary>
        internal void InitVars(bool initTable) {
            this.tableRoleUser = ((RoleUserDataTable)(base.Tables["RoleUser"]));
            if ((initTable == true)) {
                if ((this.tableRoleUser != null)) {
                    this.tableRoleUser.InitVars();
                }
            }
            this.tableUser = ((UserDataTable)(base.Tables["User"]));
            if ((initTable == true)) {
                if ((this.tableUser != null)) {
                    this.tableUser.InitVars();
                }
            }
            // Each InitVars call sets RemotingFormat to Binary, whatever it was before. That
            // includes the calls after clones, XML reads and table removals. The public
            // constructor path never reaches this line.
            this.RemotingFormat = global::System.Data.SerializationFormat.Binary;
        }

        /// <summary>
        /// Only Remove actions trigger a rebind; additions and other actions are ignored. Example:
        /// removing the RoleUser table fires Remove, InitVars finds no RoleUser table, and the
        /// RoleUser property returns null from then on.
        /// </summary>
        private void SchemaChanged(object sender, global::System.ComponentModel.CollectionChangeEventArgs e) {
            if ((e.Action == global::System.ComponentModel.CollectionChangeAction.Remove)) {
                this.InitVars();
            }
        }

        /// <summary>
        /// Adds this dataset's full schema to xs and returns a complex type whose single particle
        /// is a sequence with one any element in the dataset namespace. Each call constructs a new
        /// instance just to obtain the schema and namespace, which also runs InitClass.
        /// </summary>
        public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedDataSetSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
            GetUserRolesByUserNamesDataSet ds = new GetUserRolesByUserNamesDataSet();
            global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
            global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
            xs.Add(ds.GetSchemaSerializable());
            // The any element takes its namespace from the new instance, so it always matches the
            // Namespace that InitClassBase assigns.
            global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
            any.Namespace = ds.Namespace;
            sequence.Items.Add(any);
            type.Particle = sequence;
            return type;
        }

        /// <summary>
        /// Passing false to the base constructor stops the base from building the schema itself, so
        /// this constructor chooses how. Binary data already carries typed tables. Otherwise the
        /// XmlSchema string is applied in one of two ways before the rows are loaded.
        /// </summary>
        protected GetUserRolesByUserNamesDataSet(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context, false) {
            if ((this.IsBinarySerialized(info, context) == true)) {
                // For binary data only the table fields are bound, because each table's own
                // serialization constructor has already bound its columns. The handlers are then
                // attached and the method returns before GetSerializationData.
                this.InitVars(false);
                global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler1 = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
                this.Tables.CollectionChanged += schemaChangedHandler1;
                this.Relations.CollectionChanged += schemaChangedHandler1;
                return;
            }
            // The XmlSchema entry is read whenever the data is not binary. If the entry is absent,
            // SerializationInfo.GetValue throws SerializationException.
            string strSchema = ((string)(info.GetValue("XmlSchema", typeof(string))));
            // With IncludeSchema the schema text is parsed into a plain DataSet and rebuilt as
            // typed tables, as in ReadXmlSerializable. The difference is that only the schema is
            // merged at this point; the rows come later from GetSerializationData.
            if ((this.DetermineSchemaSerializationMode(info, context) == global::System.Data.SchemaSerializationMode.IncludeSchema)) {
                global::System.Data.DataSet ds = new global::System.Data.DataSet();
                // ReadXmlSchema on the plain DataSet reads table and column definitions only, so
                // the Merge below brings across schema and no rows.
                ds.ReadXmlSchema(new global::System.Xml.XmlTextReader(new global::System.IO.StringReader(strSchema)));
                if ((ds.Tables["RoleUser"] != null)) {
                    base.Tables.Add(new RoleUserDataTable(ds.Tables["RoleUser"]));
                }
                if ((ds.Tables["User"] != null)) {
                    base.Tables.Add(new UserDataTable(ds.Tables["User"]));
                }
                this.DataSetName = ds.DataSetName;
                this.Prefix = ds.Prefix;
                this.Namespace = ds.Namespace;
                this.Locale = ds.Locale;
                this.CaseSensitive = ds.CaseSensitive;
                this.EnforceConstraints = ds.EnforceConstraints;
                this.Merge(ds, false, global::System.Data.MissingSchemaAction.Add);
                this.InitVars();
            }
            else {
                // Without an included schema, the schema text is read straight into this instance
                // instead of going through typed shells.
                this.ReadXmlSchema(new global::System.Xml.XmlTextReader(new global::System.IO.StringReader(strSchema)));
            }
            // Loads the rows for both non-binary paths, once the tables exist to receive them.
            this.GetSerializationData(info, context);
            // Handlers are attached only after the schema and data are in place, so nothing done
            // above runs SchemaChanged.
            global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            base.Tables.CollectionChanged += schemaChangedHandler;
            this.Relations.CollectionChanged += schemaChangedHandler;
        }

        /// <summary>
        /// Adds dataset-level string metadata after the schema is built. The property collection
        /// rejects duplicate keys, so running InitClass a second time on the same instance would
        /// throw ArgumentException at the first key.
        /// </summary>
        private void InitClass() {
            this.InitClassBase();
            // Each value is stored as a plain string, including the numeric-looking and empty
            // ones. The code here never reads these entries back.
            this.ExtendedProperties.Add(@"DataAdapterName", @"GetUserRolesByUserNamesDataAdapter");
            this.ExtendedProperties.Add(@"Vallevan.PermissionBaseId", @"2005");
            this.ExtendedProperties.Add(@"DataSetName", @"UserRolesDataSet");
            this.ExtendedProperties.Add(@"DataAdapterInterfaceName", @"IGetUserRolesByUserNamesDataAdapter");
            this.ExtendedProperties.Add(@"ObjectName", @"GetUserRolesByUserNames");
            this.ExtendedProperties.Add(@"ObjectDescription", @"GetUserRolesByUserNames");
            this.ExtendedProperties.Add(@"ObjectType", @"DataProvider");
            this.ExtendedProperties.Add(@"ObjectPath", @"\Security\Runtime");
            this.ExtendedProperties.Add(@"NameSpace", @"Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.SqlServer");
            this.ExtendedProperties.Add(@"DataChangeFrequency", @"PrettyOften");
            this.ExtendedProperties.Add(@"CachePriority", @"Medium");
            this.ExtendedProperties.Add(@"DefaultBusinessComponent", @"User");
            this.ExtendedProperties.Add(@"Vallevan.BCForNewOption", @"");
            this.ExtendedProperties.Add(@"Vallevan.DescriptionAttribute", @"");
            this.ExtendedProperties.Add(@"Vallevan.LowCardinality", @"False");
        }

        /// <summary>
        /// Sets the name and namespace, creates both typed tables, adds RoleUser and then User, and
        /// only then builds the relation. The relation refers to both UserId columns, so both
        /// tables must already exist.
        /// </summary>
        private void InitClassBase() {
            this.DataSetName = "GetUserRolesByUserNamesDataSet";
            this.Namespace = "http://www.tempuri.org/GetUserRolesByUserNames";
            this.tableRoleUser = new RoleUserDataTable();
            base.Tables.Add(this.tableRoleUser);
            this.tableUser = new UserDataTable();
            base.Tables.Add(this.tableUser);
            // Parent User.UserId, child RoleUser.UserId, created with createConstraints false, so
            // neither a unique nor a foreign-key constraint is made. Duplicate user ids and orphan
            // role rows are both accepted. Example: user 7 with RoleUser rows for roles 1 and 2
            // gives two rows from GetRoleUserRows. A RoleUser row with UserId 9 and no user 9 gets
            // null from GetUserRow.
            this.Relations.Add("User_RoleUser", new global::System.Data.DataColumn[] {
                        this.tableUser.UserIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableRoleUser.UserIdColumn}, false);
            // Nested makes XML output write each RoleUser element inside the element of its parent
            // User row rather than as a separate list.
            this.Relations["User_RoleUser"].Nested = true;

        }

        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.Serializable()]
        public class RoleUserDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            /// <summary>
            /// Column fields are set by InitClass when the table is built and re-read by name in
            /// InitVars. RoleUserRow reaches its cells only through these fields, so a null field
            /// makes the matching row property throw.
            /// </summary>
            private global::System.Data.DataColumn columnUserId;

            private global::System.Data.DataColumn columnRoleId;

            private global::System.Data.DataColumn columnRoleName;

            /// <summary>
            /// Backing delegates for the four typed events. Each stays null until a handler is
            /// added, and the On* overrides test for null before invoking it.
            /// </summary>
            private RoleUserRowChangeEventHandler roleUserRowChanging;

            private RoleUserRowChangeEventHandler roleUserRowChanged;

            private RoleUserRowChangeEventHandler roleUserRowDeleting;

            private RoleUserRowChangeEventHandler roleUserRowDeleted;

            /// <summary>
            /// TableName must stay RoleUser, because the dataset finds this table by that name in
            /// InitVars and in both schema-including read paths. InitClass inside BeginInit and
            /// EndInit then adds the three columns and the metadata.
            /// </summary>
            public RoleUserDataTable() {
                this.TableName = "RoleUser";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            /// <summary>
            /// Builds an empty typed shell from a table read from XML or a schema. It always copies
            /// the name, prefix and capacity. It copies case sensitivity, locale and namespace only
            /// when they differ from the source dataset's values, so otherwise they follow this
            /// dataset's settings. No columns are created; the caller's Merge adds them.
            /// table.DataSet must not be null, since every comparison reads it.
            /// </summary>
            internal RoleUserDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                // Locales are compared by their string names, so two CultureInfo objects for the
                // same culture count as equal and nothing is copied.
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
            /// Hidden from property grids. It is simply the Rows count, so rows marked Deleted but
            /// not yet accepted are still counted.
            /// </summary>
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }

            /// <summary>
            /// Casts the row at the index to RoleUserRow. An index outside 0 to Count - 1 throws
            /// IndexOutOfRangeException from Rows.
            /// </summary>
            public RoleUserRow this[int index] {
                get {
                    return ((RoleUserRow)(this.Rows[index]));
                }
            }

            /// <summary>
            /// Enumerates Rows directly, so a foreach loop also meets Deleted rows. Reading a
            /// column of such a row throws.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }

            /// <summary>
            /// Rebinds the clone's column fields by name after the base copy, so the clone's row
            /// accessors use the clone's own columns.
            /// </summary>
            public override global::System.Data.DataTable Clone() {
                RoleUserDataTable cln = ((RoleUserDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }

            /// <summary>
            /// Gives the base table a new typed instance whenever it needs a fresh table of this
            /// kind, for example in Clone.
            /// </summary>
            protected override global::System.Data.DataTable CreateInstance() {
                return new RoleUserDataTable();
            }

            /// <summary>
            /// Adds a row made by NewRoleUserRow. Rows.Add throws ArgumentException if the row
            /// already belongs to this or another table. Adding also raises RoleUserRowChanging and
            /// RoleUserRowChanged with action Add.
            /// </summary>
            public void AddRoleUserRow(RoleUserRow row) {
                this.Rows.Add(row);
            }

            /// <summary>
            /// The new row is detached and holds each column's default value. All three defaults
            /// are DBNull, so every getter throws StrongTypingException until a value is set.
            /// </summary>
            public RoleUserRow NewRoleUserRow() {
                return ((RoleUserRow)(this.NewRow()));
            }

            /// <summary>
            /// NewRow goes through this override, which is why rows created by this table are
            /// RoleUserRow objects and the casts in this class hold for them.
            /// </summary>
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new RoleUserRow(builder);
            }

            /// <summary>
            /// Tells the base table which row type to use when it builds typed row arrays. This is
            /// what lets the RoleUserRow[] cast in UserRow.GetRoleUserRows succeed.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(RoleUserRow);
            }

            /// <summary>
            /// Removes the row from the table outright instead of marking it Deleted, so no deleted
            /// version is kept for a later update.
            /// </summary>
            public void RemoveRoleUserRow(RoleUserRow row) {
                this.Rows.Remove(row);
            }

            /// <summary>
            /// Describes this table alone. It adds the whole dataset schema to xs, then declares
            /// content as any number of elements from the XML Schema namespace followed by one
            /// required element from the diffgram namespace. Fixed attributes carry the dataset
            /// namespace and the type name. Each call builds a new dataset instance just to get the
            /// schema.
            /// </summary>
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                GetUserRolesByUserNamesDataSet ds = new GetUserRolesByUserNamesDataSet();
                xs.Add(ds.GetSchemaSerializable());
                global::System.Xml.Schema.XmlSchemaAny any1 = new global::System.Xml.Schema.XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                // MinOccurs 0 with MaxOccurs decimal.MaxValue makes the schema part optional and
                // unbounded. The diffgram part below sets MinOccurs 1 and leaves MaxOccurs at its
                // default of one, so exactly one is expected.
                any1.MinOccurs = new decimal(0);
                any1.MaxOccurs = decimal.MaxValue;
                // Lax processing validates the matched elements only where a schema for them is
                // known, and accepts them unchecked otherwise.
                any1.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any1);
                global::System.Xml.Schema.XmlSchemaAny any2 = new global::System.Xml.Schema.XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                any2.MinOccurs = new decimal(1);
                any2.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any2);
                // The two attributes carry fixed values: the namespace of the freshly built
                // dataset and the literal type name RoleUserDataTable.
                global::System.Xml.Schema.XmlSchemaAttribute attribute1 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute1.Name = "namespace";
                attribute1.FixedValue = ds.Namespace;
                type.Attributes.Add(attribute1);
                global::System.Xml.Schema.XmlSchemaAttribute attribute2 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute2.Name = "tableTypeName";
                attribute2.FixedValue = "RoleUserDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                return type;
            }

            /// <summary>
            /// Runs after the base table restores its columns and rows from serialized data, and
            /// only binds the column fields by name.
            /// </summary>
            protected RoleUserDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }

            /// <summary>
            /// Returns the cached column. It is null if InitVars ran on a table with no UserId
            /// column. InitClassBase also reads it as the child side of User_RoleUser, so it must
            /// be set before the relation is built.
            /// </summary>
            public global::System.Data.DataColumn UserIdColumn {
                get {
                    return this.columnUserId;
                }
            }

            public global::System.Data.DataColumn RoleIdColumn {
                get {
                    return this.columnRoleId;
                }
            }

            public global::System.Data.DataColumn RoleNameColumn {
                get {
                    return this.columnRoleName;
                }
            }

            /// <summary>
            /// Custom accessors combine handlers into the private delegate. Synchronized locks the
            /// table instance during each add or remove, so concurrent subscriptions do not
            /// overwrite one another. Raising the event in the On* overrides takes no lock.
            /// </summary>
            public event RoleUserRowChangeEventHandler RoleUserRowChanged {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.roleUserRowChanged = ((RoleUserRowChangeEventHandler)(global::System.Delegate.Combine(this.roleUserRowChanged, value)));
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.roleUserRowChanged = ((RoleUserRowChangeEventHandler)(global::System.Delegate.Remove(this.roleUserRowChanged, value)));
                }
            }

            public event RoleUserRowChangeEventHandler RoleUserRowChanging {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.roleUserRowChanging = ((RoleUserRowChangeEventHandler)(global::System.Delegate.Combine(this.roleUserRowChanging, value)));
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.roleUserRowChanging = ((RoleUserRowChangeEventHandler)(global::System.Delegate.Remove(this.roleUserRowChanging, value)));
                }
            }

            public event RoleUserRowChangeEventHandler RoleUserRowDeleted {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.roleUserRowDeleted = ((RoleUserRowChangeEventHandler)(global::System.Delegate.Combine(this.roleUserRowDeleted, value)));
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.roleUserRowDeleted = ((RoleUserRowChangeEventHandler)(global::System.Delegate.Remove(this.roleUserRowDeleted, value)));
                }
            }

            public event RoleUserRowChangeEventHandler RoleUserRowDeleting {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.roleUserRowDeleting = ((RoleUserRowChangeEventHandler)(global::System.Delegate.Combine(this.roleUserRowDeleting, value)));
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.roleUserRowDeleting = ((RoleUserRowChangeEventHandler)(global::System.Delegate.Remove(this.roleUserRowDeleting, value)));
                }
            }

            /// <summary>
            /// Creates, fills and adds a row in one call, raising the Changing and Changed events
            /// with action Add. The parameters are all value types except roleName, so this
            /// overload cannot leave UserId or RoleId as DBNull; use NewRoleUserRow and the
            /// Set...Null methods for that.
            /// </summary>
            public RoleUserRow AddRoleUserRow(int userId, int roleId, string roleName) {
                RoleUserRow rowRoleUserRow = ((RoleUserRow)(this.NewRow()));
                // Slot order must match the column order from InitClass: UserId, RoleId, RoleName.
                // Each slot is written to the column at the same index.
                rowRoleUserRow.ItemArray = new object[] {
                        userId,
                        roleId,
                        roleName};
                this.Rows.Add(rowRoleUserRow);
                return rowRoleUserRow;
            }

            /// <summary>
            /// Rebinds each column field by exact column name. A renamed or missing column leaves
            /// its field null, and the row property that uses it then throws.
            /// </summary>
            internal void InitVars() {
                this.columnUserId = base.Columns["UserId"];
                this.columnRoleId = base.Columns["RoleId"];
                this.columnRoleName = base.Columns["RoleName"];
            }

            /// <summary>
            /// Builds the three columns in the order AddRoleUserRow relies on, then adds
            /// table-level metadata. Every column defaults to DBNull, and RoleName alone gets a
            /// MaxLength. Strings such as IsKey, ReadOnly and AllowDBNulls are metadata only. The
            /// columns keep AllowDBNull true and ReadOnly false, and no primary key is set, so
            /// Rows.Find throws MissingPrimaryKeyException on this table.
            /// </summary>
            public void InitClass() {
                // The empty expression string makes this an ordinary stored column rather than a
                // computed one. MappingType.Element writes it as a child element in XML.
                this.columnUserId = new global::System.Data.DataColumn("UserId", typeof(int), "", global::System.Data.MappingType.Element);
                this.columnUserId.Caption = "User Id";
                this.columnUserId.DefaultValue = global::System.Convert.DBNull;
                this.columnUserId.ExtendedProperties.Add("Vallevan.IsDescription", "false");
                this.columnUserId.ExtendedProperties.Add("Vallevan.IsVisibleOnForm", "true");
                this.columnUserId.ExtendedProperties.Add("Vallevan.IsVisibleOnWorkWith", "true");
                // IsKey true is only a string here; no PrimaryKey or unique constraint is created
                // from it, so duplicate UserId values are accepted in this table.
                this.columnUserId.ExtendedProperties.Add("IsKey", "true");
                this.columnUserId.ExtendedProperties.Add("ReadOnly", "true");
                this.columnUserId.ExtendedProperties.Add("VallevanType", "int");
                this.columnUserId.ExtendedProperties.Add("Description", "User Id");
                this.columnUserId.ExtendedProperties.Add("Length", "9");
                this.columnUserId.ExtendedProperties.Add("Decimals", "0");
                this.columnUserId.ExtendedProperties.Add("IsDomainAttribute", "true");
                this.columnUserId.ExtendedProperties.Add("DomainType", "Id");
                this.columnUserId.ExtendedProperties.Add("AllowDBNulls", "false");
                this.columnUserId.ExtendedProperties.Add("IsInReader", "true");
                this.columnUserId.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnUserId.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnUserId.ExtendedProperties.Add("Vallevan.InternalName", "UserId");
                base.Columns.Add(this.columnUserId);
                this.columnRoleId = new global::System.Data.DataColumn("RoleId", typeof(int), "", global::System.Data.MappingType.Element);
                this.columnRoleId.Caption = "Role";
                this.columnRoleId.DefaultValue = global::System.Convert.DBNull;
                this.columnRoleId.ExtendedProperties.Add("Vallevan.IsDescription", "false");
                this.columnRoleId.ExtendedProperties.Add("Vallevan.IsVisibleOnForm", "true");
                this.columnRoleId.ExtendedProperties.Add("Vallevan.IsVisibleOnWorkWith", "true");
                this.columnRoleId.ExtendedProperties.Add("IsKey", "false");
                this.columnRoleId.ExtendedProperties.Add("ReadOnly", "true");
                this.columnRoleId.ExtendedProperties.Add("VallevanType", "int");
                this.columnRoleId.ExtendedProperties.Add("Description", "Role");
                this.columnRoleId.ExtendedProperties.Add("Length", "9");
                this.columnRoleId.ExtendedProperties.Add("Decimals", "0");
                this.columnRoleId.ExtendedProperties.Add("IsDomainAttribute", "true");
                this.columnRoleId.ExtendedProperties.Add("DomainType", "Id");
                this.columnRoleId.ExtendedProperties.Add("AllowDBNulls", "false");
                this.columnRoleId.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnRoleId.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnRoleId.ExtendedProperties.Add("Vallevan.InternalName", "RoleId");
                base.Columns.Add(this.columnRoleId);
                this.columnRoleName = new global::System.Data.DataColumn("RoleName", typeof(string), "", global::System.Data.MappingType.Element);
                this.columnRoleName.Caption = "Role Name";
                // The DataColumn enforces MaxLength, so assigning a RoleName longer than 255
                // characters throws ArgumentException. A 255-character name is accepted.
                this.columnRoleName.MaxLength = 255;
                this.columnRoleName.DefaultValue = global::System.Convert.DBNull;
                this.columnRoleName.ExtendedProperties.Add("Vallevan.IsDescription", "false");
                this.columnRoleName.ExtendedProperties.Add("Vallevan.IsVisibleOnForm", "true");
                this.columnRoleName.ExtendedProperties.Add("Vallevan.IsVisibleOnWorkWith", "true");
                this.columnRoleName.ExtendedProperties.Add("IsKey", "false");
                this.columnRoleName.ExtendedProperties.Add("ReadOnly", "true");
                this.columnRoleName.ExtendedProperties.Add("VallevanType", "svchar");
                this.columnRoleName.ExtendedProperties.Add("Description", "Role Name");
                this.columnRoleName.ExtendedProperties.Add("Length", "255");
                this.columnRoleName.ExtendedProperties.Add("Decimals", "0");
                this.columnRoleName.ExtendedProperties.Add("AllowDBNulls", "true");
                this.columnRoleName.ExtendedProperties.Add("Vallevan.Casing", "sentencecase");
                this.columnRoleName.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnRoleName.ExtendedProperties.Add("Vallevan.InternalName", "RoleName");
                base.Columns.Add(this.columnRoleName);
                // Table-level metadata names User as the parent level and UserId as the order
                // attribute. The table itself does not sort rows by it; Rows keeps insertion
                // order.
                this.ExtendedProperties.Add("ParentLvl", "User");
                this.ExtendedProperties.Add("LevelName", "GetUserRolesByUserNames1");
                this.ExtendedProperties.Add("Description", "RoleUser");
                this.ExtendedProperties.Add("HasOrder", "true");
                this.ExtendedProperties.Add("OrderAttributes", "UserId");
                this.ExtendedProperties.Add("Vallevan.NumberOfRows", "0");
            }

            /// <summary>
            /// The base table raises its own RowChanged first, then the typed event fires with the
            /// same row, cast to RoleUserRow, and the same action. Handlers on the base event
            /// therefore run before RoleUserRowChanged handlers.
            /// </summary>
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.roleUserRowChanged != null)) {
                    this.roleUserRowChanged(this, new RoleUserRowChangeEvent(((RoleUserRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Fires before the change is committed. An exception thrown by a RoleUserRowChanging
            /// handler propagates out of the edit and stops it.
            /// </summary>
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.roleUserRowChanging != null)) {
                    this.roleUserRowChanging(this, new RoleUserRowChangeEvent(((RoleUserRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Raised after Delete has marked the row Deleted, so reading its current values from a
            /// handler throws. The row is still in Rows until AcceptChanges.
            /// </summary>
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.roleUserRowDeleted != null)) {
                    this.roleUserRowDeleted(this, new RoleUserRowChangeEvent(((RoleUserRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Raised from Delete before the row's state changes, so handlers can still read its
            /// current values here.
            /// </summary>
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.roleUserRowDeleting != null)) {
                    this.roleUserRowDeleting(this, new RoleUserRowChangeEvent(((RoleUserRow)(e.Row)), e.Action));
                }
            }
        }

        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.Serializable()]
        public class UserDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            /// <summary>
            /// Fields for the fifteen User columns, set by InitClass and rebound by name in
            /// InitVars. UserRow reads and writes its cells only through them.
            /// </summary>
            private global::System.Data.DataColumn columnUserId;

            private global::System.Data.DataColumn columnUserFullName;

            private global::System.Data.DataColumn columnUserName;

            private global::System.Data.DataColumn columnUserPassword;

            private global::System.Data.DataColumn columnUserCanLogin;

            private global::System.Data.DataColumn columnUserComment;

            private global::System.Data.DataColumn columnUserCreationDate;

            private global::System.Data.DataColumn columnUserEmail;

            private global::System.Data.DataColumn columnUserIsApproved;

            private global::System.Data.DataColumn columnUserLastActivityDate;

            private global::System.Data.DataColumn columnUserLastLockoutDate;

            private global::System.Data.DataColumn columnUserLastLoginDate;

            private global::System.Data.DataColumn columnUserPasswordQuestion;

            private global::System.Data.DataColumn columnUserPasswordAnswer;

            private global::System.Data.DataColumn columnUserLastPasswordChangedDate;

            /// <summary>
            /// Backing delegates for the four typed User events, null until a handler is added.
            /// </summary>
            private UserRowChangeEventHandler userRowChanging;

            private UserRowChangeEventHandler userRowChanged;

            private UserRowChangeEventHandler userRowDeleting;

            private UserRowChangeEventHandler userRowDeleted;

            /// <summary>
            /// TableName must stay User, the name InitVars and both schema-including read paths
            /// look this table up by. InitClass adds the fifteen columns and the metadata.
            /// </summary>
            public UserDataTable() {
                this.TableName = "User";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            /// <summary>
            /// Follows the same shell rule as the RoleUser constructor. Name, prefix and capacity
            /// are always copied; case sensitivity, locale and namespace are copied only when they
            /// differ from the source dataset. Columns come later from Merge, and table.DataSet
            /// must not be null.
            /// </summary>
            internal UserDataTable(global::System.Data.DataTable table) {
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

            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }

            /// <summary>
            /// Casts the row at the index to UserRow. An out-of-range index throws
            /// IndexOutOfRangeException from Rows.
            /// </summary>
            public UserRow this[int index] {
                get {
                    return ((UserRow)(this.Rows[index]));
                }
            }

            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }

            /// <summary>
            /// Rebinds the clone's fifteen column fields to its own columns after the base copy.
            /// </summary>
            public override global::System.Data.DataTable Clone() {
                UserDataTable cln = ((UserDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }

            protected override global::System.Data.DataTable CreateInstance() {
                return new UserDataTable();
            }

            public void AddUserRow(UserRow row) {
                this.Rows.Add(row);
            }

            /// <summary>
            /// The new row holds each column's default: an empty string for UserFullName, UserEmail
            /// and UserPasswordQuestion, and DBNull for the other twelve columns.
            /// </summary>
            public UserRow NewUserRow() {
                return ((UserRow)(this.NewRow()));
            }

            /// <summary>
            /// NewRow goes through this override, so rows created by this table are UserRow objects
            /// and the casts in this class hold for them.
            /// </summary>
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new UserRow(builder);
            }

            /// <summary>
            /// Tells the base table which row type to use for the typed row arrays it builds for
            /// this table.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(UserRow);
            }

            public void RemoveUserRow(UserRow row) {
                this.Rows.Remove(row);
            }

            /// <summary>
            /// Same layout as the RoleUser version. The only difference is the fixed tableTypeName
            /// value, UserDataTable.
            /// </summary>
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                GetUserRolesByUserNamesDataSet ds = new GetUserRolesByUserNamesDataSet();
                xs.Add(ds.GetSchemaSerializable());
                global::System.Xml.Schema.XmlSchemaAny any1 = new global::System.Xml.Schema.XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                any1.MinOccurs = new decimal(0);
                any1.MaxOccurs = decimal.MaxValue;
                any1.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any1);
                global::System.Xml.Schema.XmlSchemaAny any2 = new global::System.Xml.Schema.XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                any2.MinOccurs = new decimal(1);
                any2.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any2);
                global::System.Xml.Schema.XmlSchemaAttribute attribute1 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute1.Name = "namespace";
                attribute1.FixedValue = ds.Namespace;
                type.Attributes.Add(attribute1);
                global::System.Xml.Schema.XmlSchemaAttribute attribute2 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute2.Name = "tableTypeName";
                attribute2.FixedValue = "UserDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                return type;
            }

            /// <summary>
            /// Runs after the base table restores columns and rows from serialized data, then binds
            /// all fifteen column fields by name.
            /// </summary>
            protected UserDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }

            /// <summary>
            /// Parent key of User_RoleUser. InitClassBase reads this property while building the
            /// relation, so the table's InitClass must already have run.
            /// </summary>
            public global::System.Data.DataColumn UserIdColumn {
                get {
                    return this.columnUserId;
                }
            }

            public global::System.Data.DataColumn UserFullNameColumn {
                get {
                    return this.columnUserFullName;
                }
            }

            public global::System.Data.DataColumn UserNameColumn {
                get {
                    return this.columnUserName;
                }
            }

            public global::System.Data.DataColumn UserPasswordColumn {
                get {
                    return this.columnUserPassword;
                }
            }

            public global::System.Data.DataColumn UserCanLoginColumn {
                get {
                    return this.columnUserCanLogin;
                }
            }

            public global::System.Data.DataColumn UserCommentColumn {
                get {
                    return this.columnUserComment;
                }
            }

            public global::System.Data.DataColumn UserCreationDateColumn {
                get {
                    return this.columnUserCreationDate;
                }
            }

            public global::System.Data.DataColumn UserEmailColumn {
                get {
                    return this.columnUserEmail;
                }
            }

            public global::System.Data.DataColumn UserIsApprovedColumn {
                get {
                    return this.columnUserIsApproved;
                }
            }

            public global::System.Data.DataColumn UserLastActivityDateColumn {
                get {
                    return this.columnUserLastActivityDate;
                }
            }

            public global::System.Data.DataColumn UserLastLockoutDateColumn {
                get {
                    return this.columnUserLastLockoutDate;
                }
            }

            public global::System.Data.DataColumn UserLastLoginDateColumn {
                get {
                    return this.columnUserLastLoginDate;
                }
            }

            public global::System.Data.DataColumn UserPasswordQuestionColumn {
                get {
                    return this.columnUserPasswordQuestion;
                }
            }

            public global::System.Data.DataColumn UserPasswordAnswerColumn {
                get {
                    return this.columnUserPasswordAnswer;
                }
            }

            public global::System.Data.DataColumn UserLastPasswordChangedDateColumn {
                get {
                    return this.columnUserLastPasswordChangedDate;
                }
            }

            /// <summary>
            /// Same synchronized accessor pattern as the RoleUser events. Handlers receive a
            /// UserRowChangeEvent that carries the row and its action.
            /// </summary>
            public event UserRowChangeEventHandler UserRowChanged {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.userRowChanged = ((UserRowChangeEventHandler)(global::System.Delegate.Combine(this.userRowChanged, value)));
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.userRowChanged = ((UserRowChangeEventHandler)(global::System.Delegate.Remove(this.userRowChanged, value)));
                }
            }

            public event UserRowChangeEventHandler UserRowChanging {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.userRowChanging = ((UserRowChangeEventHandler)(global::System.Delegate.Combine(this.userRowChanging, value)));
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.userRowChanging = ((UserRowChangeEventHandler)(global::System.Delegate.Remove(this.userRowChanging, value)));
                }
            }

            public event UserRowChangeEventHandler UserRowDeleted {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.userRowDeleted = ((UserRowChangeEventHandler)(global::System.Delegate.Combine(this.userRowDeleted, value)));
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.userRowDeleted = ((UserRowChangeEventHandler)(global::System.Delegate.Remove(this.userRowDeleted, value)));
                }
            }

            public event UserRowChangeEventHandler UserRowDeleting {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.userRowDeleting = ((UserRowChangeEventHandler)(global::System.Delegate.Combine(this.userRowDeleting, value)));
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.userRowDeleting = ((UserRowChangeEventHandler)(global::System.Delegate.Remove(this.userRowDeleting, value)));
                }
            }

            /// <summary>
            /// Fills all fifteen columns and adds the row, raising Changing and Changed with action
            /// Add. The int, bool and DateTime parameters are value types, so this overload cannot
            /// store DBNull in those columns. To leave one null, create the row with NewUserRow,
            /// call the matching Set...Null method and add it with AddUserRow.
            /// </summary>
            public UserRow AddUserRow(int userId, string userFullName, string userName, byte[] userPassword, bool userCanLogin, string userComment, System.DateTime userCreationDate, string userEmail, bool userIsApproved, System.DateTime userLastActivityDate, System.DateTime userLastLockoutDate, System.DateTime userLastLoginDate, string userPasswordQuestion, byte[] userPasswordAnswer, System.DateTime userLastPasswordChangedDate) {
                UserRow rowUserRow = ((UserRow)(this.NewRow()));
                // Each slot goes to the column at the same index, so this array must follow the
                // InitClass column order. Moving a column there without moving its slot here puts
                // values in the wrong columns or fails type conversion.
                rowUserRow.ItemArray = new object[] {
                        userId,
                        userFullName,
                        userName,
                        userPassword,
                        userCanLogin,
                        userComment,
                        userCreationDate,
                        userEmail,
                        userIsApproved,
                        userLastActivityDate,
                        userLastLockoutDate,
                        userLastLoginDate,
                        userPasswordQuestion,
                        userPasswordAnswer,
                        userLastPasswordChangedDate};
                // Adding raises UserRowChanging and UserRowChanged. No constraint checks UserId,
                // because the relation was created without constraints.
                this.Rows.Add(rowUserRow);
                return rowUserRow;
            }

            /// <summary>
            /// Rebinds all fifteen column fields by exact name. A column missing from the table
            /// leaves its field null, and the UserRow property that uses it then throws.
            /// </summary>
            internal void InitVars() {
                this.columnUserId = base.Columns["UserId"];
                this.columnUserFullName = base.Columns["UserFullName"];
                this.columnUserName = base.Columns["UserName"];
                this.columnUserPassword = base.Columns["UserPassword"];
                this.columnUserCanLogin = base.Columns["UserCanLogin"];
                this.columnUserComment = base.Columns["UserComment"];
                this.columnUserCreationDate = base.Columns["UserCreationDate"];
                this.columnUserEmail = base.Columns["UserEmail"];
                this.columnUserIsApproved = base.Columns["UserIsApproved"];
                this.columnUserLastActivityDate = base.Columns["UserLastActivityDate"];
                this.columnUserLastLockoutDate = base.Columns["UserLastLockoutDate"];
                this.columnUserLastLoginDate = base.Columns["UserLastLoginDate"];
                this.columnUserPasswordQuestion = base.Columns["UserPasswordQuestion"];
                this.columnUserPasswordAnswer = base.Columns["UserPasswordAnswer"];
                this.columnUserLastPasswordChangedDate = base.Columns["UserLastPasswordChangedDate"];
            }

            /// <summary>
            /// Builds the fifteen columns in the order AddUserRow fills them, then adds table
            /// metadata with no parent level and no order attributes. As with RoleUser, the
            /// AllowDBNulls, ReadOnly and IsKey strings leave DataColumn behaviour unchanged: every
            /// column accepts DBNull, none is read-only, and no primary key is set.
            /// </summary>
            public void InitClass() {
                this.columnUserId = new global::System.Data.DataColumn("UserId", typeof(int), "", global::System.Data.MappingType.Element);
                this.columnUserId.Caption = "User Id";
                this.columnUserId.DefaultValue = global::System.Convert.DBNull;
                this.columnUserId.ExtendedProperties.Add("Vallevan.IsDescription", "false");
                this.columnUserId.ExtendedProperties.Add("Vallevan.IsVisibleOnForm", "true");
                this.columnUserId.ExtendedProperties.Add("Vallevan.IsVisibleOnWorkWith", "true");
                // AutoNumber is only a metadata string. The column's AutoIncrement stays false, so
                // UserId stays DBNull in a new row until a value is assigned.
                this.columnUserId.ExtendedProperties.Add("AutoNumber", "true");
                this.columnUserId.ExtendedProperties.Add("IsKey", "false");
                this.columnUserId.ExtendedProperties.Add("ReadOnly", "true");
                this.columnUserId.ExtendedProperties.Add("VallevanType", "int");
                this.columnUserId.ExtendedProperties.Add("Description", "User Id");
                this.columnUserId.ExtendedProperties.Add("Length", "9");
                this.columnUserId.ExtendedProperties.Add("Decimals", "0");
                this.columnUserId.ExtendedProperties.Add("IsDomainAttribute", "true");
                this.columnUserId.ExtendedProperties.Add("DomainType", "Id");
                this.columnUserId.ExtendedProperties.Add("AllowDBNulls", "false");
                this.columnUserId.ExtendedProperties.Add("IsInReader", "true");
                this.columnUserId.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnUserId.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnUserId.ExtendedProperties.Add("Vallevan.InternalName", "UserId");
                base.Columns.Add(this.columnUserId);
                this.columnUserFullName = new global::System.Data.DataColumn("UserFullName", typeof(string), "", global::System.Data.MappingType.Element);
                this.columnUserFullName.Caption = "User Full Name";
                this.columnUserFullName.MaxLength = 128;
                // Unlike most columns, UserFullName defaults to an empty string. A new row
                // therefore returns an empty string from the getter instead of throwing, and
                // IsUserFullNameNull is false. UserEmail and UserPasswordQuestion follow the same
                // rule. MaxLength 128 throws ArgumentException on a longer value.
                this.columnUserFullName.DefaultValue = "";
                this.columnUserFullName.ExtendedProperties.Add("IsKey", "false");
                this.columnUserFullName.ExtendedProperties.Add("ReadOnly", "true");
                this.columnUserFullName.ExtendedProperties.Add("VallevanType", "svchar");
                this.columnUserFullName.ExtendedProperties.Add("Description", "User Full Name");
                this.columnUserFullName.ExtendedProperties.Add("Length", "128");
                this.columnUserFullName.ExtendedProperties.Add("Decimals", "0");
                this.columnUserFullName.ExtendedProperties.Add("AllowDBNulls", "true");
                this.columnUserFullName.ExtendedProperties.Add("TreatEmptyAsNull", "true");
                this.columnUserFullName.ExtendedProperties.Add("IsInReader", "true");
                this.columnUserFullName.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnUserFullName.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnUserFullName.ExtendedProperties.Add("Vallevan.InternalName", "UserFullName");
                base.Columns.Add(this.columnUserFullName);
                this.columnUserName = new global::System.Data.DataColumn("UserName", typeof(string), "", global::System.Data.MappingType.Element);
                this.columnUserName.Caption = "User Name";
                // MaxLength 255 is enforced on assignment, so setting a 256-character UserName
                // throws ArgumentException. The metadata says nulls are not allowed, but the
                // column still accepts DBNull.
                this.columnUserName.MaxLength = 255;
                this.columnUserName.DefaultValue = global::System.Convert.DBNull;
                this.columnUserName.ExtendedProperties.Add("IsKey", "false");
                this.columnUserName.ExtendedProperties.Add("ReadOnly", "true");
                this.columnUserName.ExtendedProperties.Add("VallevanType", "svchar");
                this.columnUserName.ExtendedProperties.Add("Description", "User Name");
                this.columnUserName.ExtendedProperties.Add("Length", "255");
                this.columnUserName.ExtendedProperties.Add("Decimals", "0");
                this.columnUserName.ExtendedProperties.Add("IsDomainAttribute", "true");
                this.columnUserName.ExtendedProperties.Add("DomainType", "NameIdLong");
                this.columnUserName.ExtendedProperties.Add("AllowDBNulls", "false");
                this.columnUserName.ExtendedProperties.Add("IsInReader", "true");
                this.columnUserName.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnUserName.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnUserName.ExtendedProperties.Add("Vallevan.InternalName", "UserName");
                base.Columns.Add(this.columnUserName);
                // A byte[] column with a DBNull default. No MaxLength is set, and the Length
                // metadata of 0 places no limit on the array size.
                this.columnUserPassword = new global::System.Data.DataColumn("UserPassword", typeof(byte[]), "", global::System.Data.MappingType.Element);
                this.columnUserPassword.Caption = "User Password";
                this.columnUserPassword.DefaultValue = global::System.Convert.DBNull;
                this.columnUserPassword.ExtendedProperties.Add("Vallevan.IsDescription", "false");
                this.columnUserPassword.ExtendedProperties.Add("Vallevan.IsVisibleOnForm", "true");
                this.columnUserPassword.ExtendedProperties.Add("Vallevan.IsVisibleOnWorkWith", "true");
                this.columnUserPassword.ExtendedProperties.Add("IsKey", "false");
                this.columnUserPassword.ExtendedProperties.Add("ReadOnly", "true");
                this.columnUserPassword.ExtendedProperties.Add("VallevanType", "bitstr");
                this.columnUserPassword.ExtendedProperties.Add("Description", "User Password");
                this.columnUserPassword.ExtendedProperties.Add("Length", "0");
                this.columnUserPassword.ExtendedProperties.Add("Decimals", "0");
                this.columnUserPassword.ExtendedProperties.Add("AllowDBNulls", "false");
                this.columnUserPassword.ExtendedProperties.Add("IsInReader", "true");
                this.columnUserPassword.ExtendedProperties.Add("Vallevan.Casing", "default");
                // "Vallevan.IsPassword" is stored as "false" for this column too; it is text
                // metadata and changes nothing in the table.
                this.columnUserPassword.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnUserPassword.ExtendedProperties.Add("Vallevan.InternalName", "UserPassword");
                base.Columns.Add(this.columnUserPassword);
                // A bool column defaulting to DBNull. UserCanLogin throws StrongTypingException on
                // a new row until a value is set, so test IsUserCanLoginNull first when the value
                // may be missing.
                this.columnUserCanLogin = new global::System.Data.DataColumn("UserCanLogin", typeof(bool), "", global::System.Data.MappingType.Element);
                this.columnUserCanLogin.Caption = "User Can Login";
                this.columnUserCanLogin.DefaultValue = global::System.Convert.DBNull;
                this.columnUserCanLogin.ExtendedProperties.Add("IsKey", "false");
                this.columnUserCanLogin.ExtendedProperties.Add("ReadOnly", "true");
                this.columnUserCanLogin.ExtendedProperties.Add("VallevanType", "boolean");
                this.columnUserCanLogin.ExtendedProperties.Add("Description", "User Can Login");
                this.columnUserCanLogin.ExtendedProperties.Add("Length", "1");
                this.columnUserCanLogin.ExtendedProperties.Add("Decimals", "0");
                this.columnUserCanLogin.ExtendedProperties.Add("AllowDBNulls", "false");
                this.columnUserCanLogin.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnUserCanLogin.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnUserCanLogin.ExtendedProperties.Add("Vallevan.InternalName", "UserCanLogin");
                base.Columns.Add(this.columnUserCanLogin);
                // No MaxLength is set here, so the Length metadata of 5 does not limit
                // UserComment, and longer strings are accepted.
                this.columnUserComment = new global::System.Data.DataColumn("UserComment", typeof(string), "", global::System.Data.MappingType.Element);
                this.columnUserComment.Caption = "User Comment";
                this.columnUserComment.DefaultValue = global::System.Convert.DBNull;
                this.columnUserComment.ExtendedProperties.Add("IsKey", "false");
                this.columnUserComment.ExtendedProperties.Add("ReadOnly", "true");
                this.columnUserComment.ExtendedProperties.Add("VallevanType", "vchar");
                this.columnUserComment.ExtendedProperties.Add("Description", "User Comment");
                this.columnUserComment.ExtendedProperties.Add("Length", "5");
                this.columnUserComment.ExtendedProperties.Add("Decimals", "0");
                this.columnUserComment.ExtendedProperties.Add("AllowDBNulls", "true");
                this.columnUserComment.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnUserComment.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnUserComment.ExtendedProperties.Add("Vallevan.InternalName", "UserComment");
                base.Columns.Add(this.columnUserComment);
                // DateTime columns default to DBNull. The Length and Decimals metadata strings
                // neither round nor limit the stored DateTime value.
                this.columnUserCreationDate = new global::System.Data.DataColumn("UserCreationDate", typeof(global::System.DateTime), "", global::System.Data.MappingType.Element);
                this.columnUserCreationDate.Caption = "User Creation Date";
                this.columnUserCreationDate.DefaultValue = global::System.Convert.DBNull;
                this.columnUserCreationDate.ExtendedProperties.Add("IsKey", "false");
                this.columnUserCreationDate.ExtendedProperties.Add("ReadOnly", "true");
                this.columnUserCreationDate.ExtendedProperties.Add("VallevanType", "dtime");
                this.columnUserCreationDate.ExtendedProperties.Add("Description", "User Creation Date");
                this.columnUserCreationDate.ExtendedProperties.Add("Length", "7");
                this.columnUserCreationDate.ExtendedProperties.Add("Decimals", "5");
                this.columnUserCreationDate.ExtendedProperties.Add("AllowDBNulls", "false");
                this.columnUserCreationDate.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnUserCreationDate.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnUserCreationDate.ExtendedProperties.Add("Vallevan.InternalName", "UserCreationDate");
                base.Columns.Add(this.columnUserCreationDate);
                // Defaults to an empty string and has no MaxLength, so the Length metadata of 256
                // is not enforced on UserEmail.
                this.columnUserEmail = new global::System.Data.DataColumn("UserEmail", typeof(string), "", global::System.Data.MappingType.Element);
                this.columnUserEmail.Caption = "User Email";
                this.columnUserEmail.DefaultValue = "";
                this.columnUserEmail.ExtendedProperties.Add("Vallevan.IsDescription", "false");
                this.columnUserEmail.ExtendedProperties.Add("Vallevan.IsVisibleOnForm", "true");
                this.columnUserEmail.ExtendedProperties.Add("Vallevan.IsVisibleOnWorkWith", "true");
                this.columnUserEmail.ExtendedProperties.Add("IsKey", "false");
                this.columnUserEmail.ExtendedProperties.Add("ReadOnly", "true");
                this.columnUserEmail.ExtendedProperties.Add("VallevanType", "svchar");
                this.columnUserEmail.ExtendedProperties.Add("Description", "User Email");
                this.columnUserEmail.ExtendedProperties.Add("Length", "256");
                this.columnUserEmail.ExtendedProperties.Add("Decimals", "0");
                this.columnUserEmail.ExtendedProperties.Add("AllowDBNulls", "true");
                this.columnUserEmail.ExtendedProperties.Add("TreatEmptyAsNull", "true");
                this.columnUserEmail.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnUserEmail.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnUserEmail.ExtendedProperties.Add("Vallevan.InternalName", "UserEmail");
                base.Columns.Add(this.columnUserEmail);
                // Like UserCanLogin, this bool column defaults to DBNull rather than false, so a
                // new row has no approval value until one is set.
                this.columnUserIsApproved = new global::System.Data.DataColumn("UserIsApproved", typeof(bool), "", global::System.Data.MappingType.Element);
                this.columnUserIsApproved.Caption = "User Is Approved";
                this.columnUserIsApproved.DefaultValue = global::System.Convert.DBNull;
                this.columnUserIsApproved.ExtendedProperties.Add("IsKey", "false");
                this.columnUserIsApproved.ExtendedProperties.Add("ReadOnly", "true");
                this.columnUserIsApproved.ExtendedProperties.Add("VallevanType", "boolean");
                this.columnUserIsApproved.ExtendedProperties.Add("Description", "User Is Approved");
                this.columnUserIsApproved.ExtendedProperties.Add("Length", "1");
                this.columnUserIsApproved.ExtendedProperties.Add("Decimals", "0");
                this.columnUserIsApproved.ExtendedProperties.Add("AllowDBNulls", "false");
                this.columnUserIsApproved.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnUserIsApproved.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnUserIsApproved.ExtendedProperties.Add("Vallevan.InternalName", "UserIsApproved");
                base.Columns.Add(this.columnUserIsApproved);
                this.columnUserLastActivityDate = new global::System.Data.DataColumn("UserLastActivityDate", typeof(global::System.DateTime), "", global::System.Data.MappingType.Element);
                this.columnUserLastActivityDate.Caption = "User Last Activity Date";
                this.columnUserLastActivityDate.DefaultValue = global::System.Convert.DBNull;
                this.columnUserLastActivityDate.ExtendedProperties.Add("IsKey", "false");
                this.columnUserLastActivityDate.ExtendedProperties.Add("ReadOnly", "true");
                this.columnUserLastActivityDate.ExtendedProperties.Add("VallevanType", "dtime");
                this.columnUserLastActivityDate.ExtendedProperties.Add("Description", "User Last Activity Date");
                this.columnUserLastActivityDate.ExtendedProperties.Add("Length", "7");
                this.columnUserLastActivityDate.ExtendedProperties.Add("Decimals", "5");
                this.columnUserLastActivityDate.ExtendedProperties.Add("AllowDBNulls", "false");
                this.columnUserLastActivityDate.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnUserLastActivityDate.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnUserLastActivityDate.ExtendedProperties.Add("Vallevan.InternalName", "UserLastActivityDate");
                base.Columns.Add(this.columnUserLastActivityDate);
                this.columnUserLastLockoutDate = new global::System.Data.DataColumn("UserLastLockoutDate", typeof(global::System.DateTime), "", global::System.Data.MappingType.Element);
                this.columnUserLastLockoutDate.Caption = "User Last Lockout Date";
                this.columnUserLastLockoutDate.DefaultValue = global::System.Convert.DBNull;
                this.columnUserLastLockoutDate.ExtendedProperties.Add("Vallevan.IsDescription", "false");
                this.columnUserLastLockoutDate.ExtendedProperties.Add("Vallevan.IsVisibleOnForm", "true");
                this.columnUserLastLockoutDate.ExtendedProperties.Add("Vallevan.IsVisibleOnWorkWith", "true");
                this.columnUserLastLockoutDate.ExtendedProperties.Add("IsKey", "false");
                this.columnUserLastLockoutDate.ExtendedProperties.Add("ReadOnly", "true");
                this.columnUserLastLockoutDate.ExtendedProperties.Add("VallevanType", "dtime");
                this.columnUserLastLockoutDate.ExtendedProperties.Add("Description", "User Last Lockout Date");
                this.columnUserLastLockoutDate.ExtendedProperties.Add("Length", "7");
                this.columnUserLastLockoutDate.ExtendedProperties.Add("Decimals", "5");
                this.columnUserLastLockoutDate.ExtendedProperties.Add("AllowDBNulls", "false");
                this.columnUserLastLockoutDate.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnUserLastLockoutDate.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnUserLastLockoutDate.ExtendedProperties.Add("Vallevan.InternalName", "UserLastLockoutDate");
                base.Columns.Add(this.columnUserLastLockoutDate);
                this.columnUserLastLoginDate = new global::System.Data.DataColumn("UserLastLoginDate", typeof(global::System.DateTime), "", global::System.Data.MappingType.Element);
                this.columnUserLastLoginDate.Caption = "User Last Login Date";
                this.columnUserLastLoginDate.DefaultValue = global::System.Convert.DBNull;
                this.columnUserLastLoginDate.ExtendedProperties.Add("IsKey", "false");
                this.columnUserLastLoginDate.ExtendedProperties.Add("ReadOnly", "true");
                this.columnUserLastLoginDate.ExtendedProperties.Add("VallevanType", "dtime");
                this.columnUserLastLoginDate.ExtendedProperties.Add("Description", "User Last Login Date");
                this.columnUserLastLoginDate.ExtendedProperties.Add("Length", "7");
                this.columnUserLastLoginDate.ExtendedProperties.Add("Decimals", "5");
                this.columnUserLastLoginDate.ExtendedProperties.Add("AllowDBNulls", "false");
                this.columnUserLastLoginDate.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnUserLastLoginDate.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnUserLastLoginDate.ExtendedProperties.Add("Vallevan.InternalName", "UserLastLoginDate");
                base.Columns.Add(this.columnUserLastLoginDate);
                // MaxLength 255 is enforced here, unlike UserEmail and UserComment. Together with
                // the empty-string default, a new row reads as an empty question rather than
                // DBNull.
                this.columnUserPasswordQuestion = new global::System.Data.DataColumn("UserPasswordQuestion", typeof(string), "", global::System.Data.MappingType.Element);
                this.columnUserPasswordQuestion.Caption = "User Password Question";
                this.columnUserPasswordQuestion.MaxLength = 255;
                this.columnUserPasswordQuestion.DefaultValue = "";
                this.columnUserPasswordQuestion.ExtendedProperties.Add("Vallevan.IsDescription", "false");
                this.columnUserPasswordQuestion.ExtendedProperties.Add("Vallevan.IsVisibleOnForm", "true");
                this.columnUserPasswordQuestion.ExtendedProperties.Add("Vallevan.IsVisibleOnWorkWith", "true");
                this.columnUserPasswordQuestion.ExtendedProperties.Add("IsKey", "false");
                this.columnUserPasswordQuestion.ExtendedProperties.Add("ReadOnly", "true");
                this.columnUserPasswordQuestion.ExtendedProperties.Add("VallevanType", "svchar");
                this.columnUserPasswordQuestion.ExtendedProperties.Add("Description", "User Password Question");
                this.columnUserPasswordQuestion.ExtendedProperties.Add("Length", "255");
                this.columnUserPasswordQuestion.ExtendedProperties.Add("Decimals", "0");
                this.columnUserPasswordQuestion.ExtendedProperties.Add("AllowDBNulls", "true");
                this.columnUserPasswordQuestion.ExtendedProperties.Add("TreatEmptyAsNull", "true");
                this.columnUserPasswordQuestion.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnUserPasswordQuestion.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnUserPasswordQuestion.ExtendedProperties.Add("Vallevan.InternalName", "UserPasswordQuestion");
                base.Columns.Add(this.columnUserPasswordQuestion);
                // Second byte[] column. Its DBNull default means UserPasswordAnswer throws until
                // it is set, and IsUserPasswordAnswerNull is the non-throwing test.
                this.columnUserPasswordAnswer = new global::System.Data.DataColumn("UserPasswordAnswer", typeof(byte[]), "", global::System.Data.MappingType.Element);
                this.columnUserPasswordAnswer.Caption = "User Password Answer";
                this.columnUserPasswordAnswer.DefaultValue = global::System.Convert.DBNull;
                this.columnUserPasswordAnswer.ExtendedProperties.Add("IsKey", "false");
                this.columnUserPasswordAnswer.ExtendedProperties.Add("ReadOnly", "true");
                this.columnUserPasswordAnswer.ExtendedProperties.Add("VallevanType", "bitstr");
                this.columnUserPasswordAnswer.ExtendedProperties.Add("Description", "User Password Answer");
                this.columnUserPasswordAnswer.ExtendedProperties.Add("Length", "0");
                this.columnUserPasswordAnswer.ExtendedProperties.Add("Decimals", "0");
                this.columnUserPasswordAnswer.ExtendedProperties.Add("AllowDBNulls", "true");
                this.columnUserPasswordAnswer.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnUserPasswordAnswer.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnUserPasswordAnswer.ExtendedProperties.Add("Vallevan.InternalName", "UserPasswordAnswer");
                base.Columns.Add(this.columnUserPasswordAnswer);
                this.columnUserLastPasswordChangedDate = new global::System.Data.DataColumn("UserLastPasswordChangedDate", typeof(global::System.DateTime), "", global::System.Data.MappingType.Element);
                this.columnUserLastPasswordChangedDate.Caption = "User Last Password Changed Date";
                this.columnUserLastPasswordChangedDate.DefaultValue = global::System.Convert.DBNull;
                this.columnUserLastPasswordChangedDate.ExtendedProperties.Add("IsKey", "false");
                this.columnUserLastPasswordChangedDate.ExtendedProperties.Add("ReadOnly", "true");
                this.columnUserLastPasswordChangedDate.ExtendedProperties.Add("VallevanType", "dtime");
                this.columnUserLastPasswordChangedDate.ExtendedProperties.Add("Description", "User Last Password Changed Date");
                this.columnUserLastPasswordChangedDate.ExtendedProperties.Add("Length", "7");
                this.columnUserLastPasswordChangedDate.ExtendedProperties.Add("Decimals", "5");
                this.columnUserLastPasswordChangedDate.ExtendedProperties.Add("AllowDBNulls", "false");
                this.columnUserLastPasswordChangedDate.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnUserLastPasswordChangedDate.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnUserLastPasswordChangedDate.ExtendedProperties.Add("Vallevan.InternalName", "UserLastPasswordChangedDate");
                base.Columns.Add(this.columnUserLastPasswordChangedDate);
                // Empty ParentLvl and OrderAttributes and HasOrder false mark this table as the
                // top level in the metadata. The table does not act on these strings.
                this.ExtendedProperties.Add("ParentLvl", "");
                this.ExtendedProperties.Add("LevelName", "GetUserRolesByUserNames");
                this.ExtendedProperties.Add("Description", "User");
                this.ExtendedProperties.Add("HasOrder", "false");
                this.ExtendedProperties.Add("OrderAttributes", "");
                this.ExtendedProperties.Add("Vallevan.NumberOfRows", "0");
            }

            /// <summary>
            /// The base event is raised first, then the typed event with the row cast to UserRow
            /// and the same action.
            /// </summary>
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.userRowChanged != null)) {
                    this.userRowChanged(this, new UserRowChangeEvent(((UserRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Fires before the change is committed. An exception from a UserRowChanging handler
            /// propagates out of the edit and stops it.
            /// </summary>
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.userRowChanging != null)) {
                    this.userRowChanging(this, new UserRowChangeEvent(((UserRow)(e.Row)), e.Action));
                }
            }

            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.userRowDeleted != null)) {
                    this.userRowDeleted(this, new UserRowChangeEvent(((UserRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Raised before the row is marked Deleted, so handlers can still read its current
            /// values. UserRowDeleted follows after the state change.
            /// </summary>
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.userRowDeleting != null)) {
                    this.userRowDeleting(this, new UserRowChangeEvent(((UserRow)(e.Row)), e.Action));
                }
            }
        }

        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public class RoleUserRow : global::System.Data.DataRow {
            
            /// <summary>
            /// Owning table, cast once when the row is built. Every property reaches its cell
            /// through this table's column fields, so those fields must be bound before any
            /// accessor is used.
            /// </summary>
            private RoleUserDataTable tableRoleUser;

            /// <summary>
            /// Called from the table's NewRowFromBuilder, which is why Table can be cast to
            /// RoleUserDataTable here.
            /// </summary>
            internal RoleUserRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableRoleUser = ((RoleUserDataTable)(this.Table));
            }

            /// <summary>
            /// Follows User_RoleUser from child to parent by matching UserId. It returns null when
            /// no User row has that id or when UserId is DBNull.
            /// </summary>
            public UserRow GetUserRow() {
                return ((UserRow)(this.GetParentRow("User_RoleUser")));
            }

            /// <summary>
            /// Unboxing a DBNull cell to int throws InvalidCastException, which the getter rethrows
            /// as StrongTypingException with the original as inner exception. Call IsUserIdNull
            /// first to avoid it.
            /// </summary>
            public int UserId {
                get {
                    try {
                        return ((int)(this[this.tableRoleUser.UserIdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value UserId because it is DBNull.", e);
                    }
                }
                // Changing UserId moves the row to a different User parent, because the relation
                // matches on this column. No constraint stops it from pointing at a user that does
                // not exist.
                set {
                    this[this.tableRoleUser.UserIdColumn] = value;
                }
            }

            /// <summary>
            /// IsNull tests the cell without throwing, which makes it the check to use before
            /// reading UserId.
            /// </summary>
            public bool IsUserIdNull() {
                return this.IsNull(this.tableRoleUser.UserIdColumn);
            }

            /// <summary>
            /// Stores DBNull. The column accepts it because its AllowDBNull stays true, whatever
            /// the metadata says.
            /// </summary>
            public void SetUserIdNull() {
                this[this.tableRoleUser.UserIdColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Same DBNull rule as UserId. RoleId has no default other than DBNull, so it throws
            /// until it is set.
            /// </summary>
            public int RoleId {
                get {
                    try {
                        return ((int)(this[this.tableRoleUser.RoleIdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value RoleId because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tableRoleUser.RoleIdColumn] = value;
                }
            }

            public bool IsRoleIdNull() {
                return this.IsNull(this.tableRoleUser.RoleIdColumn);
            }

            public void SetRoleIdNull() {
                this[this.tableRoleUser.RoleIdColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// RoleName defaults to DBNull, and reading it then throws StrongTypingException.
            /// Assigning more than 255 characters throws ArgumentException from the column's
            /// MaxLength.
            /// </summary>
            public string RoleName {
                get {
                    try {
                        return ((string)(this[this.tableRoleUser.RoleNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value RoleName because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tableRoleUser.RoleNameColumn] = value;
                }
            }

            public bool IsRoleNameNull() {
                return this.IsNull(this.tableRoleUser.RoleNameColumn);
            }

            public void SetRoleNameNull() {
                this[this.tableRoleUser.RoleNameColumn] = global::System.Convert.DBNull;
            }
        }

        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public class UserRow : global::System.Data.DataRow {
            
            /// <summary>
            /// Owning table, cast once at construction from the Table that NewRowFromBuilder
            /// supplies. Every property goes through its column fields.
            /// </summary>
            private UserDataTable tableUser;

            internal UserRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableUser = ((UserDataTable)(this.Table));
            }

            /// <summary>
            /// Returns the RoleUser rows whose UserId equals this row's UserId, or an empty array
            /// if none match. The cast to RoleUserRow[] relies on the child table's GetRowType
            /// override.
            /// </summary>
            public RoleUserRow[] GetRoleUserRows() {
                return ((RoleUserRow[])(this.GetChildRows("User_RoleUser")));
            }

            /// <summary>
            /// DBNull until set, since the column is neither auto-incremented nor defaulted.
            /// Reading it first throws StrongTypingException.
            /// </summary>
            public int UserId {
                get {
                    try {
                        return ((int)(this[this.tableUser.UserIdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value UserId because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUser.UserIdColumn] = value;
                }
            }

            public bool IsUserIdNull() {
                return this.IsNull(this.tableUser.UserIdColumn);
            }

            public void SetUserIdNull() {
                this[this.tableUser.UserIdColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// A new row returns an empty string here because of the column default. The getter
            /// throws only if DBNull was stored explicitly or loaded from data.
            /// </summary>
            public string UserFullName {
                get {
                    try {
                        return ((string)(this[this.tableUser.UserFullNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value UserFullName because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUser.UserFullNameColumn] = value;
                }
            }

            public bool IsUserFullNameNull() {
                return this.IsNull(this.tableUser.UserFullNameColumn);
            }

            public void SetUserFullNameNull() {
                this[this.tableUser.UserFullNameColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// UserName defaults to DBNull, unlike UserFullName, so it throws until set.
            /// Assignments over 255 characters throw ArgumentException.
            /// </summary>
            public string UserName {
                get {
                    try {
                        return ((string)(this[this.tableUser.UserNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value UserName because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUser.UserNameColumn] = value;
                }
            }

            public bool IsUserNameNull() {
                return this.IsNull(this.tableUser.UserNameColumn);
            }

            public void SetUserNameNull() {
                this[this.tableUser.UserNameColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Casts the cell to byte[]. It throws StrongTypingException while the cell holds its
            /// DBNull default.
            /// </summary>
            public byte[] UserPassword {
                get {
                    try {
                        return ((byte[])(this[this.tableUser.UserPasswordColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value UserPassword because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUser.UserPasswordColumn] = value;
                }
            }

            public bool IsUserPasswordNull() {
                return this.IsNull(this.tableUser.UserPasswordColumn);
            }

            public void SetUserPasswordNull() {
                this[this.tableUser.UserPasswordColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// The cast to bool fails on the DBNull default, so this throws on a fresh row.
            /// IsUserCanLoginNull distinguishes no value from false.
            /// </summary>
            public bool UserCanLogin {
                get {
                    try {
                        return ((bool)(this[this.tableUser.UserCanLoginColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value UserCanLogin because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUser.UserCanLoginColumn] = value;
                }
            }

            public bool IsUserCanLoginNull() {
                return this.IsNull(this.tableUser.UserCanLoginColumn);
            }

            public void SetUserCanLoginNull() {
                this[this.tableUser.UserCanLoginColumn] = global::System.Convert.DBNull;
            }

            public string UserComment {
                get {
                    try {
                        return ((string)(this[this.tableUser.UserCommentColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value UserComment because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUser.UserCommentColumn] = value;
                }
            }

            public bool IsUserCommentNull() {
                return this.IsNull(this.tableUser.UserCommentColumn);
            }

            public void SetUserCommentNull() {
                this[this.tableUser.UserCommentColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Date getters unbox to DateTime. DBNull, the default for all five date columns, makes
            /// them throw StrongTypingException.
            /// </summary>
            public System.DateTime UserCreationDate {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableUser.UserCreationDateColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value UserCreationDate because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUser.UserCreationDateColumn] = value;
                }
            }

            public bool IsUserCreationDateNull() {
                return this.IsNull(this.tableUser.UserCreationDateColumn);
            }

            public void SetUserCreationDateNull() {
                this[this.tableUser.UserCreationDateColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Returns an empty string on a new row because of the column default. It throws only
            /// once SetUserEmailNull or loaded data has stored DBNull.
            /// </summary>
            public string UserEmail {
                get {
                    try {
                        return ((string)(this[this.tableUser.UserEmailColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value UserEmail because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUser.UserEmailColumn] = value;
                }
            }

            public bool IsUserEmailNull() {
                return this.IsNull(this.tableUser.UserEmailColumn);
            }

            public void SetUserEmailNull() {
                this[this.tableUser.UserEmailColumn] = global::System.Convert.DBNull;
            }

            public bool UserIsApproved {
                get {
                    try {
                        return ((bool)(this[this.tableUser.UserIsApprovedColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value UserIsApproved because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUser.UserIsApprovedColumn] = value;
                }
            }

            public bool IsUserIsApprovedNull() {
                return this.IsNull(this.tableUser.UserIsApprovedColumn);
            }

            public void SetUserIsApprovedNull() {
                this[this.tableUser.UserIsApprovedColumn] = global::System.Convert.DBNull;
            }

            public System.DateTime UserLastActivityDate {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableUser.UserLastActivityDateColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value UserLastActivityDate because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUser.UserLastActivityDateColumn] = value;
                }
            }

            public bool IsUserLastActivityDateNull() {
                return this.IsNull(this.tableUser.UserLastActivityDateColumn);
            }

            public void SetUserLastActivityDateNull() {
                this[this.tableUser.UserLastActivityDateColumn] = global::System.Convert.DBNull;
            }

            public System.DateTime UserLastLockoutDate {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableUser.UserLastLockoutDateColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value UserLastLockoutDate because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUser.UserLastLockoutDateColumn] = value;
                }
            }

            public bool IsUserLastLockoutDateNull() {
                return this.IsNull(this.tableUser.UserLastLockoutDateColumn);
            }

            public void SetUserLastLockoutDateNull() {
                this[this.tableUser.UserLastLockoutDateColumn] = global::System.Convert.DBNull;
            }

            public System.DateTime UserLastLoginDate {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableUser.UserLastLoginDateColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value UserLastLoginDate because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUser.UserLastLoginDateColumn] = value;
                }
            }

            public bool IsUserLastLoginDateNull() {
                return this.IsNull(this.tableUser.UserLastLoginDateColumn);
            }

            public void SetUserLastLoginDateNull() {
                this[this.tableUser.UserLastLoginDateColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Defaults to an empty string like UserEmail, but with MaxLength 255 enforced on
            /// assignment.
            /// </summary>
            public string UserPasswordQuestion {
                get {
                    try {
                        return ((string)(this[this.tableUser.UserPasswordQuestionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value UserPasswordQuestion because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUser.UserPasswordQuestionColumn] = value;
                }
            }

            public bool IsUserPasswordQuestionNull() {
                return this.IsNull(this.tableUser.UserPasswordQuestionColumn);
            }

            public void SetUserPasswordQuestionNull() {
                this[this.tableUser.UserPasswordQuestionColumn] = global::System.Convert.DBNull;
            }

            public byte[] UserPasswordAnswer {
                get {
                    try {
                        return ((byte[])(this[this.tableUser.UserPasswordAnswerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value UserPasswordAnswer because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUser.UserPasswordAnswerColumn] = value;
                }
            }

            public bool IsUserPasswordAnswerNull() {
                return this.IsNull(this.tableUser.UserPasswordAnswerColumn);
            }

            public void SetUserPasswordAnswerNull() {
                this[this.tableUser.UserPasswordAnswerColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Last of the five DateTime properties, with the same DBNull behaviour and the same
            /// IsNull and SetNull pair.
            /// </summary>
            public System.DateTime UserLastPasswordChangedDate {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableUser.UserLastPasswordChangedDateColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value UserLastPasswordChangedDate because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tableUser.UserLastPasswordChangedDateColumn] = value;
                }
            }

            public bool IsUserLastPasswordChangedDateNull() {
                return this.IsNull(this.tableUser.UserLastPasswordChangedDateColumn);
            }

            public void SetUserLastPasswordChangedDateNull() {
                this[this.tableUser.UserLastPasswordChangedDateColumn] = global::System.Convert.DBNull;
            }
        }

        /// <summary>
        ///Row event argument class
        ///</summary>
        public class RoleUserRowChangeEvent : global::System.EventArgs {
            
            /// <summary>
            /// Holder for the row and action passed to the typed RoleUser events. The fields have
            /// only getters, and a new instance is built for each event from the base event's row
            /// and action.
            /// </summary>
            private RoleUserRow eventRow;

            private global::System.Data.DataRowAction eventAction;

            public RoleUserRowChangeEvent(RoleUserRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }

            public RoleUserRow Row {
                get {
                    return this.eventRow;
                }
            }

            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }

        /// <summary>
        ///Row event argument class
        ///</summary>
        public class UserRowChangeEvent : global::System.EventArgs {
            
            /// <summary>
            /// Holder for the row and action passed to the typed User events, built fresh for each
            /// event.
            /// </summary>
            private UserRow eventRow;

            private global::System.Data.DataRowAction eventAction;

            public UserRowChangeEvent(UserRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }

            public UserRow Row {
                get {
                    return this.eventRow;
                }
            }

            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }

        /// <summary>
        /// Handler signature for the four RoleUser events. sender is the RoleUserDataTable raising
        /// the event.
        /// </summary>
        public delegate void RoleUserRowChangeEventHandler(object sender, RoleUserRowChangeEvent e);

        /// <summary>
        /// Handler signature for the four User events. sender is the UserDataTable raising the
        /// event.
        /// </summary>
        public delegate void UserRowChangeEventHandler(object sender, UserRowChangeEvent e);
    }
}

#pragma warning restore 1591
