/*
 * Defines a strongly typed DataSet that holds one table, User, with fifteen columns describing an
 * account: an id, name, full name, password and answer bytes, two flags, email, comment, a
 * password question and five dates. The outer set builds its schema in InitClass and InitClassBase
 * and keeps the table in tableUser. InitVars rebinds that field by name after cloning, XML
 * reading, deserialization or removal of a table. The nested UserDataTable caches each column in a
 * field that UserRow's typed properties read, so those fields must be bound before any row
 * property is used. Row events from the base DataTable are raised again with typed
 * UserRowChangeEvent arguments.
 */
#pragma warning disable 1591

namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    [global::System.Serializable()]
    public class UserDataSet : global::System.Data.DataSet {
        /// <summary>
        /// Cached reference to the table named User. It is null whenever that table is absent, for
        /// example after the table is removed from Tables and SchemaChanged reruns InitVars.
        /// </summary>
        private UserDataTable tableUser;

        /// <summary>
        /// Returns the cached field rather than looking the table up, so it is only as current as
        /// the last call to InitVars or InitClassBase.
        /// </summary>
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public UserDataTable User {
            get {
                return this.tableUser;
            }
        }

        /// <summary>
        /// Starts as ExcludeSchema. The property below lets callers change it, and the base DataSet
        /// reads the overridden property when it decides whether serialized output carries the
        /// schema.
        /// </summary>
        private global::System.Data.SchemaSerializationMode _schemaSerializationMode = global::System.Data.SchemaSerializationMode.ExcludeSchema;

        /// <summary>
        /// Builds the schema between BeginInit and EndInit, then subscribes SchemaChanged to both
        /// the table and relation collections. The subscription happens only after InitClass has
        /// added the User table, so that first add never reaches the handler, which reacts only to
        /// removals.
        /// </summary>
        public UserDataSet() {
            this.BeginInit();
            this.InitClass();
            // One delegate instance serves both collections, so a removal in either one triggers
            // the same rebind.
            global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler1 = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            base.Tables.CollectionChanged += schemaChangedHandler1;
            base.Relations.CollectionChanged += schemaChangedHandler1;
            this.EndInit();
        }
        
        public override global::System.Data.SchemaSerializationMode SchemaSerializationMode {
            get {
                return this._schemaSerializationMode;
            }
            set {
                this._schemaSerializationMode = value;
            }
        }

        /// <summary>
        /// Re-exposed only to hide it from designer serialization. Reads and writes go straight to
        /// the base collection, so this and base.Tables are the same object.
        /// </summary>
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::System.Data.DataTableCollection Tables {
            get {
                return base.Tables;
            }
        }
        
        /// <summary>
        /// Hidden from designer serialization for the same reason as Tables. Returns the base
        /// collection unchanged.
        /// </summary>
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::System.Data.DataRelationCollection Relations {
            get {
                return base.Relations;
            }
        }

        /// <summary>
        /// DefaultValue(true) marks true as the designer default, while the value itself is stored
        /// in the base DataSet. While it is false, the primary key and the UserName unique
        /// constraint are not checked. Setting it back to true with violating rows present raises
        /// ConstraintException.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(true)]
        public bool EnforceConstraints {
            get {
                return base.EnforceConstraints;
            }
            set {
                base.EnforceConstraints = value;
            }
        }

        /// <summary>
        /// Rebuilds only the bare schema through InitClassBase. An instance set up this way
        /// therefore lacks the dataset-level extended properties that InitClass adds.
        /// </summary>
        protected override void InitializeDerivedDataSet() {
            this.BeginInit();
            this.InitClassBase();
            this.EndInit();
        }
        
        /// <summary>
        /// The cast requires the base clone to be a UserDataSet. InitVars then points tableUser,
        /// and the table's column fields, at the clone's own table and columns instead of whatever
        /// the new instance had cached.
        /// </summary>
        public override global::System.Data.DataSet Clone() {
            UserDataSet cln = ((UserDataSet)(base.Clone()));
            cln.InitVars();
            return cln;
        }

        /// <summary>
        /// Returning false here and in the two methods below stops designer code generation from
        /// emitting the tables, the relations or the User property. The constructor rebuilds the
        /// schema instead.
        /// </summary>
        protected override bool ShouldSerializeTables() {
            return false;
        }
        
        protected override bool ShouldSerializeRelations() {
            return false;
        }

        /// <summary>
        /// This method is private, but component-model serialization finds it by name through the
        /// ShouldSerialize convention.
        /// </summary>
        private bool ShouldSerializeUser() {
            return false;
        }

        /// <summary>
        /// Runs when the set is read as IXmlSerializable. A marker in the stream decides the
        /// branch. If the schema is included, the whole set is rebuilt from the stream. Otherwise
        /// the stream is read into the schema this instance already has.
        /// </summary>
        protected override void ReadXmlSerializable(global::System.Xml.XmlReader reader) {
            if ((this.DetermineSchemaSerializationMode(reader) == global::System.Data.SchemaSerializationMode.IncludeSchema)) {
                // Reset drops the table that InitClass created, so the stream's schema replaces it
                // instead of arriving next to a second User table.
                this.Reset();
                // Reading into a plain DataSet first gives an untyped copy. Its User table
                // supplies the table settings, and later, through Merge, the columns and rows.
                global::System.Data.DataSet ds = new global::System.Data.DataSet();
                ds.ReadXml(reader);
                if ((ds.Tables["User"] != null)) {
                    // The typed table added here has no columns yet, because the copy constructor
                    // takes only table-level settings. Merge with MissingSchemaAction.Add fills in
                    // the missing columns and the data. If the stream has no User table, nothing
                    // is added and tableUser ends up null after InitVars.
                    base.Tables.Add(new UserDataTable(ds.Tables["User"]));
                }
                // These six assignments make the name, prefix, namespace, locale, case rule and
                // constraint switch match the stream's dataset rather than the values
                // InitClassBase set.
                this.DataSetName = ds.DataSetName;
                this.Prefix = ds.Prefix;
                this.Namespace = ds.Namespace;
                this.Locale = ds.Locale;
                this.CaseSensitive = ds.CaseSensitive;
                this.EnforceConstraints = ds.EnforceConstraints;
                // Merge's false argument means changes are not preserved as current values over
                // incoming ones. MissingSchemaAction.Add creates any column or table in ds that
                // this set lacks.
                this.Merge(ds, false, global::System.Data.MissingSchemaAction.Add);
                // Binds tableUser and the column fields to the table and columns Merge produced.
                // Without this call, the typed accessors would not reflect the merged schema.
                this.InitVars();
            }
            else {
                // Clears the extended properties InitClass added before the stream is read into
                // the existing schema, then restores any that the stream did not supply.
                global::System.Data.PropertyCollection extendedProperties = ((global::System.Data.PropertyCollection)(this.ExtendedProperties.Clone()));
                this.ExtendedProperties.Clear();
                // Reads the stream into this instance's existing User table and schema.
                this.ReadXml(reader);
                foreach (global::System.Collections.DictionaryEntry entry in extendedProperties) {
                    if ((this.ExtendedProperties.ContainsKey(entry.Key) == false)) {
                        this.ExtendedProperties.Add(entry.Key, entry.Value);
                    }
                }
                // Rebinds the cached fields after the read, so typed accessors use whatever table
                // and columns are present now.
                this.InitVars();
            }
        }

        /// <summary>
        /// Round-trips the schema through memory. WriteXmlSchema emits it, including extended
        /// properties as annotations, and XmlSchema.Read parses it back into an object model.
        /// </summary>
        protected override global::System.Xml.Schema.XmlSchema GetSchemaSerializable() {
            global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream();
            this.WriteXmlSchema(new global::System.Xml.XmlTextWriter(stream, null));
            // Rewinding is required because the writer leaves the stream at its end, and reading
            // from there would find no schema.
            stream.Position = 0;
            return global::System.Xml.Schema.XmlSchema.Read(new global::System.Xml.XmlTextReader(stream), null);
        }
        
        /// <summary>
        /// Shorthand for a full rebind that also refreshes the table's column fields.
        /// </summary>
        internal void InitVars() {
            this.InitVars(true);
        }
        
        /// <summary>
        /// Looks the table up by the name User, so a renamed or removed table leaves tableUser null
        /// and skips the column rebind.
        /// </summary>
        internal void InitVars(bool initTable) {
            this.tableUser = ((UserDataTable)(base.Tables["User"]));
            // initTable is false only on the binary deserialization path. The table's column
            // fields are not refreshed from here on that path.
            if ((initTable == true)) {
                if ((this.tableUser != null)) {
                    this.tableUser.InitVars();
                }
            }
            // Every rebind forces the binary remoting format, so the latest InitVars call
            // overrides any format a caller set earlier.
            this.RemotingFormat = global::System.Data.SerializationFormat.Binary;
        }
        
        /// <summary>
        /// Only removals matter here. Added tables or relations leave the cached fields valid, but
        /// a removed User table must clear tableUser, which InitVars does by failing the name
        /// lookup. Add and Refresh actions do nothing.
        /// </summary>
        private void SchemaChanged(object sender, global::System.ComponentModel.CollectionChangeEventArgs e) {
            if ((e.Action == global::System.ComponentModel.CollectionChangeAction.Remove)) {
                this.InitVars();
            }
        }
        
        /// <summary>
        /// Builds a throwaway instance only to obtain its schema. That schema is added to the
        /// caller's set as a side effect. The returned type's sequence holds a single xs:any
        /// element restricted to the set's namespace.
        /// </summary>
        public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedDataSetSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
            UserDataSet ds = new UserDataSet();
            global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
            global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
            xs.Add(ds.GetSchemaSerializable());
            global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
            any.Namespace = ds.Namespace;
            sequence.Items.Add(any);
            type.Particle = sequence;
            return type;
        }
        
        /// <summary>
        /// Used by runtime serialization. Passing false to the base constructor tells it not to
        /// build the schema, so this constructor restores it itself: a binary path, an
        /// included-schema path or an excluded-schema path.
        /// </summary>
        protected UserDataSet(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context, false) {
            // The binary path sets up only the cached table field and the removal hook, then
            // returns early. No schema string is read on this path.
            if ((this.IsBinarySerialized(info, context) == true)) {
                this.InitVars(false);
                global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler1 = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
                this.Tables.CollectionChanged += schemaChangedHandler1;
                this.Relations.CollectionChanged += schemaChangedHandler1;
                return;
            }
            // In XML form the schema arrives as a string under the key XmlSchema.
            // SerializationInfo.GetValue throws SerializationException if that key is missing.
            string strSchema = ((string)(info.GetValue("XmlSchema", typeof(string))));
            // Performs the same rebuild as the IncludeSchema branch of ReadXmlSerializable. The
            // difference is that ReadXmlSchema loads structure only, and the rows are loaded later
            // by GetSerializationData.
            if ((this.DetermineSchemaSerializationMode(info, context) == global::System.Data.SchemaSerializationMode.IncludeSchema)) {
                global::System.Data.DataSet ds = new global::System.Data.DataSet();
                ds.ReadXmlSchema(new global::System.Xml.XmlTextReader(new global::System.IO.StringReader(strSchema)));
                if ((ds.Tables["User"] != null)) {
                    // As in ReadXmlSerializable, this adds a column-less typed table, and Merge
                    // below supplies its columns from the parsed schema.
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
                // With the schema excluded, the string is read straight into this instance's own
                // schema.
                this.ReadXmlSchema(new global::System.Xml.XmlTextReader(new global::System.IO.StringReader(strSchema)));
            }
            // Loads the serialized data into whichever schema the branch above produced, so it
            // must run after that schema exists.
            this.GetSerializationData(info, context);
            // Attached after the schema is built, as in the default constructor. One delegate
            // serves both collections and reacts only to removals.
            global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            base.Tables.CollectionChanged += schemaChangedHandler;
            this.Relations.CollectionChanged += schemaChangedHandler;
        }
        
        /// <summary>
        /// Performs the full schema build: the bare structure from InitClassBase plus string-valued
        /// extended properties on the dataset. ExtendedProperties.Add throws on a duplicate key, so
        /// running this twice on one instance fails. These entries are written into schema output
        /// as annotations. In this class, only the restore loop in ReadXmlSerializable reads them
        /// back.
        /// </summary>
        private void InitClass() {
            this.InitClassBase();
            this.ExtendedProperties.Add("DataAdapterName", "UserDataAdapter");
            this.ExtendedProperties.Add("BigImage", " ");
            this.ExtendedProperties.Add("SmallImage", " ");
            this.ExtendedProperties.Add("Image", " ");
            this.ExtendedProperties.Add("Vallevan.PermissionBaseId", "1001");
            this.ExtendedProperties.Add("DataSetName", "UserDataSet");
            this.ExtendedProperties.Add("DataAdapterInterfaceName", "IUserDataAdapter");
            this.ExtendedProperties.Add("ObjectName", "User");
            this.ExtendedProperties.Add("ObjectDescription", "User");
            this.ExtendedProperties.Add("ObjectType", "BusinessComponent");
            this.ExtendedProperties.Add("ObjectPath", "\\Security\\Runtime");
            this.ExtendedProperties.Add("NameSpace", "Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.SqlServer");
            this.ExtendedProperties.Add("DataChangeFrequency", "PrettyOften");
            this.ExtendedProperties.Add("CachePriority", "Medium");
            this.ExtendedProperties.Add("Vallevan.AddNewOptionToLowCardinality", "True");
            this.ExtendedProperties.Add("Vallevan.DescriptionAttribute", "");
            this.ExtendedProperties.Add("Vallevan.LowCardinality", "False");
        }
        
        /// <summary>
        /// Sets the dataset name and namespace, then creates and adds the typed table. tableUser is
        /// assigned before the add, so it is non-null once this method returns.
        /// </summary>
        private void InitClassBase() {
            this.DataSetName = "UserDataSet";
            this.Namespace = "http://www.tempuri.org/User";
            this.tableUser = new UserDataTable();
            // Adding the table raises a CollectionChanged Add event. SchemaChanged ignores Add
            // events, and in the constructor it is not subscribed yet anyway.
            base.Tables.Add(this.tableUser);
        }
        
        /// <summary>
        /// Typed table with one field per column. The fields are bound either by InitClass when the
        /// table creates its columns or by InitVars when the columns already exist. It raises its
        /// row events again with typed arguments and enumerates its rows directly.
        /// </summary>
        [global::System.Serializable()]
        public class UserDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            /// <summary>
            /// Each of these fields caches the column with the matching name. UserRow reads them
            /// for every typed property, so they must be bound before any row accessor runs.
            /// </summary>
            private global::System.Data.DataColumn columnUserId;
            
            private global::System.Data.DataColumn columnUserName;
            
            private global::System.Data.DataColumn columnUserFullName;
            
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
            /// Backing delegates for the four typed events. Each stays null while it has no
            /// subscribers, and the matching On override checks for that before invoking.
            /// </summary>
            private UserRowChangeEventHandler userRowChangedHandler;
            
            private UserRowChangeEventHandler userRowChangingHandler;
            
            private UserRowChangeEventHandler userRowDeletedHandler;
            
            private UserRowChangeEventHandler userRowDeletingHandler;
            
            /// <summary>
            /// TableName is set before InitClass, so columns and constraints are created on a table
            /// already named User, which is the name the set and InitVars look up.
            /// </summary>
            public UserDataTable() {
                this.TableName = "User";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            /// <summary>
            /// Copies only table-level settings from an untyped table and adds no columns; the
            /// callers here rely on Merge for those. The source table must belong to a DataSet,
            /// because table.DataSet is read. Case rule, locale and namespace are copied only when
            /// they differ from the source set's, so values equal to the set's stay inherited from
            /// the set this table joins. For example, if both the source table and its set are
            /// case-insensitive, CaseSensitive is left untouched.
            /// </summary>
            internal UserDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                // Locales are compared by their string names, so two culture objects with the same
                // name count as equal.
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                // Prefix and MinimumCapacity are copied unconditionally, unlike the three
                // inherited settings above.
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            /// <summary>
            /// Browsable(false) hides it from property grids. The value is simply Rows.Count, which
            /// includes rows marked deleted but not yet accepted.
            /// </summary>
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }

            /// <summary>
            /// Casts the row at the given position. An index outside 0 to Count-1 makes Rows throw
            /// before the cast is reached.
            /// </summary>
            public UserRow this[int index] {
                get {
                    return ((UserRow)(this.Rows[index]));
                }
            }
            
            /// <summary>
            /// Enumerates Rows directly, so items come back as object. Rows marked deleted are
            /// included, and reading their current values throws DeletedRowInaccessibleException.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            /// <summary>
            /// Rebinds the column fields to the clone's own columns after the base copy, so the
            /// clone's rows do not read through stale fields.
            /// </summary>
            public override global::System.Data.DataTable Clone() {
                UserDataTable cln = ((UserDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            /// <summary>
            /// The base DataTable calls this when it needs an empty table of the same type, as
            /// during Clone. Returning the typed table keeps clones typed.
            /// </summary>
            protected override global::System.Data.DataTable CreateInstance() {
                return new UserDataTable();
            }

            /// <summary>
            /// Adds a row created by NewUserRow. Rows.Add enforces the null, length, unique and key
            /// rules at this point.
            /// </summary>
            public void AddUserRow(UserRow row) {
                this.Rows.Add(row);
            }

            /// <summary>
            /// NewRow goes through NewRowFromBuilder, so the result is a detached UserRow. It holds
            /// the column defaults and the next auto-increment UserId.
            /// </summary>
            public UserRow NewUserRow() {
                return ((UserRow)(this.NewRow()));
            }
            
            /// <summary>
            /// The base calls this hook for every row it creates, including loaded and merged rows,
            /// so every row of this table is a UserRow. The casts in the event overrides depend on
            /// that.
            /// </summary>
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new UserRow(builder);
            }
            
            /// <summary>
            /// Tells the base which row class this table produces.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(UserRow);
            }

            /// <summary>
            /// Rows.Remove detaches the row completely. By contrast, calling Delete on the row only
            /// marks it deleted until changes are accepted.
            /// </summary>
            public void RemoveUserRow(UserRow row) {
                this.Rows.Remove(row);
            }
            
            /// <summary>
            /// Describes the table to XML schema consumers. The type holds a sequence of any number
            /// of XML Schema elements followed by one diffgram element, both processed laxly, plus
            /// two fixed attributes naming the set's namespace and the table type. The whole set's
            /// schema is added to xs as a side effect.
            /// </summary>
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                UserDataSet ds = new UserDataSet();
                xs.Add(ds.GetSchemaSerializable());
                global::System.Xml.Schema.XmlSchemaAny any1 = new global::System.Xml.Schema.XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                any1.MinOccurs = new decimal(0);
                // decimal.MaxValue is how XmlSchemaParticle represents an unbounded maximum
                // occurrence.
                any1.MaxOccurs = decimal.MaxValue;
                any1.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any1);
                global::System.Xml.Schema.XmlSchemaAny any2 = new global::System.Xml.Schema.XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                // MinOccurs 1 together with the default MaxOccurs of 1 makes the diffgram element
                // required exactly once.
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
            /// Serialization constructor. The base restores columns and rows, then InitVars binds
            /// the fields by name, because InitClass does not run on this path.
            /// </summary>
            protected UserDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }
            
            /// <summary>
            /// This and the following column properties return the cached fields, so they are null
            /// until InitClass or InitVars has run.
            /// </summary>
            public global::System.Data.DataColumn UserIdColumn {
                get {
                    return this.columnUserId;
                }
            }
            
            public global::System.Data.DataColumn UserNameColumn {
                get {
                    return this.columnUserName;
                }
            }
            
            public global::System.Data.DataColumn UserFullNameColumn {
                get {
                    return this.columnUserFullName;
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
            /// Synchronized accessors lock the table instance while adding or removing a handler,
            /// so concurrent subscriptions do not overwrite each other. The same holds for the
            /// three events below.
            /// </summary>
            public event UserRowChangeEventHandler UserRowChanged {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.userRowChangedHandler += value;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.userRowChangedHandler -= value;
                }
            }
            
            public event UserRowChangeEventHandler UserRowChanging {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.userRowChangingHandler += value;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.userRowChangingHandler -= value;
                }
            }
            
            public event UserRowChangeEventHandler UserRowDeleted {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.userRowDeletedHandler += value;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.userRowDeletedHandler -= value;
                }
            }
            
            public event UserRowChangeEventHandler UserRowDeleting {
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.userRowDeletingHandler += value;
                }
                [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.userRowDeletingHandler -= value;
                }
            }

            /// <summary>
            /// Assigns every column except UserId, which keeps the negative value NewRow generated,
            /// then adds the row and returns it. Example: on a fresh table, the first call gives
            /// UserId -1 and the second gives -2. Passing a name already in the table violates
            /// Unique_UserName, and the add throws ConstraintException while constraints are
            /// enforced.
            /// </summary>
            public UserRow AddUserRow(string userName, string userFullName, byte[] userPassword, bool userCanLogin, string userComment, System.DateTime userCreationDate, string userEmail, bool userIsApproved, System.DateTime userLastActivityDate, System.DateTime userLastLockoutDate, System.DateTime userLastLoginDate, string userPasswordQuestion, byte[] userPasswordAnswer, System.DateTime userLastPasswordChangedDate) {
                // The cast succeeds because NewRowFromBuilder always builds a UserRow.
                UserRow rowUserRow = ((UserRow)(this.NewRow()));
                // Values are set by column name, not through the cached fields, so this method
                // depends only on the columns existing.
                rowUserRow["UserName"] = userName;
                rowUserRow["UserFullName"] = userFullName;
                rowUserRow["UserPassword"] = userPassword;
                rowUserRow["UserCanLogin"] = userCanLogin;
                rowUserRow["UserComment"] = userComment;
                rowUserRow["UserCreationDate"] = userCreationDate;
                rowUserRow["UserEmail"] = userEmail;
                rowUserRow["UserIsApproved"] = userIsApproved;
                rowUserRow["UserLastActivityDate"] = userLastActivityDate;
                rowUserRow["UserLastLockoutDate"] = userLastLockoutDate;
                rowUserRow["UserLastLoginDate"] = userLastLoginDate;
                rowUserRow["UserPasswordQuestion"] = userPasswordQuestion;
                rowUserRow["UserPasswordAnswer"] = userPasswordAnswer;
                rowUserRow["UserLastPasswordChangedDate"] = userLastPasswordChangedDate;
                // Rows.Add runs the null, length and unique checks. If any check fails, the
                // exception propagates and the row is not added to the table.
                this.Rows.Add(rowUserRow);
                return rowUserRow;
            }
            
            /// <summary>
            /// Rows.Find searches the primary key set in InitClass. It returns null when no row has
            /// that id, and the cast passes null through.
            /// </summary>
            public UserRow FindByUserId(int userId) {
                return ((UserRow)(this.Rows.Find(new object[] {
                            userId})));
            }
            
            /// <summary>
            /// Binds each field by name to a column that already exists, as after cloning, merging
            /// or deserialization. A column missing from the table leaves its field null instead of
            /// throwing, because the name indexer returns null.
            /// </summary>
            internal void InitVars() {
                this.columnUserId = base.Columns["UserId"];
                this.columnUserName = base.Columns["UserName"];
                this.columnUserFullName = base.Columns["UserFullName"];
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
            /// Creates all fifteen columns in order, then the key, the UserName unique constraint
            /// and the table's extended properties. Column names must be new, so a second call on
            /// the same table throws DuplicateNameException.
            /// </summary>
            public void InitClass() {
                // The id column is unique, non-null and auto-incrementing downward from -1. Rows
                // created in memory receive -1, -2, -3 and so on.
                this.columnUserId = new global::System.Data.DataColumn("UserId", typeof(int), "", global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserId);
                this.columnUserId.AllowDBNull = false;
                this.columnUserId.Caption = "User Id";
                this.columnUserId.Unique = true;
                this.columnUserId.AutoIncrement = true;
                this.columnUserId.AutoIncrementSeed = -1;
                this.columnUserId.AutoIncrementStep = -1;
                // Per-column extended properties are string metadata carried into schema output.
                // The DataColumn itself enforces only the settings assigned directly on it, such
                // as AllowDBNull, MaxLength, Unique, DefaultValue and auto-increment. For example,
                // a Length entry is not enforced unless MaxLength is also set.
                this.columnUserId.ExtendedProperties.Add("Vallevan.IsDescription", "false");
                this.columnUserId.ExtendedProperties.Add("Vallevan.IsVisibleOnForm", "true");
                this.columnUserId.ExtendedProperties.Add("Vallevan.IsVisibleOnWorkWith", "true");
                this.columnUserId.ExtendedProperties.Add("AutoNumber", "true");
                this.columnUserId.ExtendedProperties.Add("IsKey", "true");
                this.columnUserId.ExtendedProperties.Add("ReadOnly", "false");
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
                // Required, at most 255 characters, and defaulting to DBNull, so a row must be
                // given a name before it is added. Assigning a 256-character name is rejected
                // immediately.
                this.columnUserName = new global::System.Data.DataColumn("UserName", typeof(string), "", global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserName);
                this.columnUserName.AllowDBNull = false;
                this.columnUserName.Caption = "User Name";
                this.columnUserName.MaxLength = 255;
                this.columnUserName.DefaultValue = ((object)(global::System.Convert.DBNull));
                this.columnUserName.ExtendedProperties.Add("IsKey", "false");
                this.columnUserName.ExtendedProperties.Add("ReadOnly", "false");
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
                // Optional, limited to 128 characters, and defaulting to an empty string. A new
                // row therefore reports IsUserFullNameNull() as false until SetUserFullNameNull is
                // called.
                this.columnUserFullName = new global::System.Data.DataColumn("UserFullName", typeof(string), "", global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserFullName);
                this.columnUserFullName.AllowDBNull = true;
                this.columnUserFullName.Caption = "User Full Name";
                this.columnUserFullName.MaxLength = 128;
                this.columnUserFullName.DefaultValue = ((object)(""));
                this.columnUserFullName.ExtendedProperties.Add("IsKey", "false");
                this.columnUserFullName.ExtendedProperties.Add("ReadOnly", "false");
                this.columnUserFullName.ExtendedProperties.Add("VallevanType", "svchar");
                this.columnUserFullName.ExtendedProperties.Add("Description", "Full Name");
                this.columnUserFullName.ExtendedProperties.Add("Length", "128");
                this.columnUserFullName.ExtendedProperties.Add("Decimals", "0");
                this.columnUserFullName.ExtendedProperties.Add("AllowDBNulls", "true");
                this.columnUserFullName.ExtendedProperties.Add("TreatEmptyAsNull", "true");
                this.columnUserFullName.ExtendedProperties.Add("IsInReader", "true");
                this.columnUserFullName.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnUserFullName.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnUserFullName.ExtendedProperties.Add("Vallevan.InternalName", "UserFullName");
                // Stored as a byte array. It is required and defaults to DBNull, so it must be
                // assigned before the row is added. MaxLength applies only to string columns, so
                // array size is not limited here.
                this.columnUserPassword = new global::System.Data.DataColumn("UserPassword", typeof(byte[]), "", global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserPassword);
                this.columnUserPassword.AllowDBNull = false;
                this.columnUserPassword.Caption = "User Password";
                this.columnUserPassword.DefaultValue = ((object)(global::System.Convert.DBNull));
                this.columnUserPassword.ExtendedProperties.Add("Vallevan.IsDescription", "false");
                this.columnUserPassword.ExtendedProperties.Add("Vallevan.IsVisibleOnForm", "true");
                this.columnUserPassword.ExtendedProperties.Add("Vallevan.IsVisibleOnWorkWith", "true");
                this.columnUserPassword.ExtendedProperties.Add("IsKey", "false");
                this.columnUserPassword.ExtendedProperties.Add("ReadOnly", "false");
                this.columnUserPassword.ExtendedProperties.Add("VallevanType", "bitstr");
                this.columnUserPassword.ExtendedProperties.Add("Description", "Password");
                this.columnUserPassword.ExtendedProperties.Add("Length", "0");
                this.columnUserPassword.ExtendedProperties.Add("Decimals", "0");
                this.columnUserPassword.ExtendedProperties.Add("AllowDBNulls", "false");
                this.columnUserPassword.ExtendedProperties.Add("IsInReader", "true");
                this.columnUserPassword.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnUserPassword.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnUserPassword.ExtendedProperties.Add("Vallevan.InternalName", "UserPassword");
                // Defaults to true, so a row whose flag is never set reads UserCanLogin as true.
                this.columnUserCanLogin = new global::System.Data.DataColumn("UserCanLogin", typeof(bool), "", global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserCanLogin);
                this.columnUserCanLogin.AllowDBNull = false;
                this.columnUserCanLogin.Caption = "User Can Login";
                this.columnUserCanLogin.DefaultValue = ((object)(true));
                this.columnUserCanLogin.ExtendedProperties.Add("IsKey", "false");
                this.columnUserCanLogin.ExtendedProperties.Add("ReadOnly", "false");
                this.columnUserCanLogin.ExtendedProperties.Add("VallevanType", "boolean");
                this.columnUserCanLogin.ExtendedProperties.Add("Description", "User Can Login");
                this.columnUserCanLogin.ExtendedProperties.Add("Length", "1");
                this.columnUserCanLogin.ExtendedProperties.Add("Decimals", "0");
                this.columnUserCanLogin.ExtendedProperties.Add("AllowDBNulls", "false");
                this.columnUserCanLogin.ExtendedProperties.Add("IsInReader", "true");
                this.columnUserCanLogin.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnUserCanLogin.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnUserCanLogin.ExtendedProperties.Add("Vallevan.InternalName", "UserCanLogin");
                // Optional with a DBNull default. Reading UserComment on a fresh row therefore
                // throws StrongTypingException unless IsUserCommentNull is checked first.
                this.columnUserComment = new global::System.Data.DataColumn("UserComment", typeof(string), "", global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserComment);
                this.columnUserComment.AllowDBNull = true;
                this.columnUserComment.Caption = "User Comment";
                this.columnUserComment.DefaultValue = ((object)(global::System.Convert.DBNull));
                this.columnUserComment.ExtendedProperties.Add("IsKey", "false");
                this.columnUserComment.ExtendedProperties.Add("ReadOnly", "false");
                this.columnUserComment.ExtendedProperties.Add("VallevanType", "vchar");
                this.columnUserComment.ExtendedProperties.Add("Description", "User Comment");
                this.columnUserComment.ExtendedProperties.Add("Length", "5");
                this.columnUserComment.ExtendedProperties.Add("Decimals", "0");
                this.columnUserComment.ExtendedProperties.Add("AllowDBNulls", "true");
                this.columnUserComment.ExtendedProperties.Add("IsInReader", "true");
                this.columnUserComment.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnUserComment.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnUserComment.ExtendedProperties.Add("Vallevan.InternalName", "UserComment");
                // Like the four other DateTime columns below, this one is required and defaults to
                // DBNull. A row with any of the five dates unset cannot be added.
                this.columnUserCreationDate = new global::System.Data.DataColumn("UserCreationDate", typeof(global::System.DateTime), "", global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserCreationDate);
                this.columnUserCreationDate.AllowDBNull = false;
                this.columnUserCreationDate.Caption = "User Creation Date";
                this.columnUserCreationDate.DefaultValue = ((object)(global::System.Convert.DBNull));
                this.columnUserCreationDate.ExtendedProperties.Add("IsKey", "false");
                this.columnUserCreationDate.ExtendedProperties.Add("ReadOnly", "false");
                this.columnUserCreationDate.ExtendedProperties.Add("VallevanType", "dtime");
                this.columnUserCreationDate.ExtendedProperties.Add("Description", "User Creation Date");
                this.columnUserCreationDate.ExtendedProperties.Add("Length", "7");
                this.columnUserCreationDate.ExtendedProperties.Add("Decimals", "5");
                this.columnUserCreationDate.ExtendedProperties.Add("AllowDBNulls", "false");
                this.columnUserCreationDate.ExtendedProperties.Add("IsInReader", "true");
                this.columnUserCreationDate.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnUserCreationDate.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnUserCreationDate.ExtendedProperties.Add("Vallevan.InternalName", "UserCreationDate");
                // Optional and defaulting to an empty string. No MaxLength is set, so the extended
                // Length value of 256 is not enforced.
                this.columnUserEmail = new global::System.Data.DataColumn("UserEmail", typeof(string), "", global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserEmail);
                this.columnUserEmail.AllowDBNull = true;
                this.columnUserEmail.Caption = "User Email";
                this.columnUserEmail.DefaultValue = ((object)(""));
                this.columnUserEmail.ExtendedProperties.Add("Vallevan.IsDescription", "false");
                this.columnUserEmail.ExtendedProperties.Add("Vallevan.IsVisibleOnForm", "true");
                this.columnUserEmail.ExtendedProperties.Add("Vallevan.IsVisibleOnWorkWith", "true");
                this.columnUserEmail.ExtendedProperties.Add("IsKey", "false");
                this.columnUserEmail.ExtendedProperties.Add("ReadOnly", "false");
                this.columnUserEmail.ExtendedProperties.Add("VallevanType", "svchar");
                this.columnUserEmail.ExtendedProperties.Add("Description", "User Email");
                this.columnUserEmail.ExtendedProperties.Add("Length", "256");
                this.columnUserEmail.ExtendedProperties.Add("Decimals", "0");
                this.columnUserEmail.ExtendedProperties.Add("AllowDBNulls", "true");
                this.columnUserEmail.ExtendedProperties.Add("TreatEmptyAsNull", "true");
                this.columnUserEmail.ExtendedProperties.Add("IsInReader", "true");
                this.columnUserEmail.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnUserEmail.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnUserEmail.ExtendedProperties.Add("Vallevan.InternalName", "UserEmail");
                // Unlike UserCanLogin, this flag has no usable default, so it must be set
                // explicitly before the row is added.
                this.columnUserIsApproved = new global::System.Data.DataColumn("UserIsApproved", typeof(bool), "", global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserIsApproved);
                this.columnUserIsApproved.AllowDBNull = false;
                this.columnUserIsApproved.Caption = "User Is Approved";
                this.columnUserIsApproved.DefaultValue = ((object)(global::System.Convert.DBNull));
                this.columnUserIsApproved.ExtendedProperties.Add("IsKey", "false");
                this.columnUserIsApproved.ExtendedProperties.Add("ReadOnly", "false");
                this.columnUserIsApproved.ExtendedProperties.Add("VallevanType", "boolean");
                this.columnUserIsApproved.ExtendedProperties.Add("Description", "User Is Approved");
                this.columnUserIsApproved.ExtendedProperties.Add("Length", "1");
                this.columnUserIsApproved.ExtendedProperties.Add("Decimals", "0");
                this.columnUserIsApproved.ExtendedProperties.Add("AllowDBNulls", "false");
                this.columnUserIsApproved.ExtendedProperties.Add("IsInReader", "true");
                this.columnUserIsApproved.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnUserIsApproved.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnUserIsApproved.ExtendedProperties.Add("Vallevan.InternalName", "UserIsApproved");
                this.columnUserLastActivityDate = new global::System.Data.DataColumn("UserLastActivityDate", typeof(global::System.DateTime), "", global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserLastActivityDate);
                this.columnUserLastActivityDate.AllowDBNull = false;
                this.columnUserLastActivityDate.Caption = "User Last Activity Date";
                this.columnUserLastActivityDate.DefaultValue = ((object)(global::System.Convert.DBNull));
                this.columnUserLastActivityDate.ExtendedProperties.Add("IsKey", "false");
                this.columnUserLastActivityDate.ExtendedProperties.Add("ReadOnly", "false");
                this.columnUserLastActivityDate.ExtendedProperties.Add("VallevanType", "dtime");
                this.columnUserLastActivityDate.ExtendedProperties.Add("Description", "User Last Activity Date");
                this.columnUserLastActivityDate.ExtendedProperties.Add("Length", "7");
                this.columnUserLastActivityDate.ExtendedProperties.Add("Decimals", "5");
                this.columnUserLastActivityDate.ExtendedProperties.Add("AllowDBNulls", "false");
                this.columnUserLastActivityDate.ExtendedProperties.Add("IsInReader", "true");
                this.columnUserLastActivityDate.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnUserLastActivityDate.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnUserLastActivityDate.ExtendedProperties.Add("Vallevan.InternalName", "UserLastActivityDate");
                this.columnUserLastLockoutDate = new global::System.Data.DataColumn("UserLastLockoutDate", typeof(global::System.DateTime), "", global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserLastLockoutDate);
                this.columnUserLastLockoutDate.AllowDBNull = false;
                this.columnUserLastLockoutDate.Caption = "User Last Lockout Date";
                this.columnUserLastLockoutDate.DefaultValue = ((object)(global::System.Convert.DBNull));
                this.columnUserLastLockoutDate.ExtendedProperties.Add("Vallevan.IsDescription", "false");
                this.columnUserLastLockoutDate.ExtendedProperties.Add("Vallevan.IsVisibleOnForm", "true");
                this.columnUserLastLockoutDate.ExtendedProperties.Add("Vallevan.IsVisibleOnWorkWith", "true");
                this.columnUserLastLockoutDate.ExtendedProperties.Add("IsKey", "false");
                this.columnUserLastLockoutDate.ExtendedProperties.Add("ReadOnly", "false");
                this.columnUserLastLockoutDate.ExtendedProperties.Add("VallevanType", "dtime");
                this.columnUserLastLockoutDate.ExtendedProperties.Add("Description", "User Last Lockout Date");
                this.columnUserLastLockoutDate.ExtendedProperties.Add("Length", "7");
                this.columnUserLastLockoutDate.ExtendedProperties.Add("Decimals", "5");
                this.columnUserLastLockoutDate.ExtendedProperties.Add("AllowDBNulls", "false");
                this.columnUserLastLockoutDate.ExtendedProperties.Add("IsInReader", "true");
                this.columnUserLastLockoutDate.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnUserLastLockoutDate.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnUserLastLockoutDate.ExtendedProperties.Add("Vallevan.InternalName", "UserLastLockoutDate");
                this.columnUserLastLoginDate = new global::System.Data.DataColumn("UserLastLoginDate", typeof(global::System.DateTime), "", global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserLastLoginDate);
                this.columnUserLastLoginDate.AllowDBNull = false;
                this.columnUserLastLoginDate.Caption = "User Last Login Date";
                this.columnUserLastLoginDate.DefaultValue = ((object)(global::System.Convert.DBNull));
                this.columnUserLastLoginDate.ExtendedProperties.Add("IsKey", "false");
                this.columnUserLastLoginDate.ExtendedProperties.Add("ReadOnly", "false");
                this.columnUserLastLoginDate.ExtendedProperties.Add("VallevanType", "dtime");
                this.columnUserLastLoginDate.ExtendedProperties.Add("Description", "User Last Login Date");
                this.columnUserLastLoginDate.ExtendedProperties.Add("Length", "7");
                this.columnUserLastLoginDate.ExtendedProperties.Add("Decimals", "5");
                this.columnUserLastLoginDate.ExtendedProperties.Add("AllowDBNulls", "false");
                this.columnUserLastLoginDate.ExtendedProperties.Add("IsInReader", "true");
                this.columnUserLastLoginDate.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnUserLastLoginDate.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnUserLastLoginDate.ExtendedProperties.Add("Vallevan.InternalName", "UserLastLoginDate");
                // Optional, at most 255 characters, and an empty string by default.
                this.columnUserPasswordQuestion = new global::System.Data.DataColumn("UserPasswordQuestion", typeof(string), "", global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserPasswordQuestion);
                this.columnUserPasswordQuestion.AllowDBNull = true;
                this.columnUserPasswordQuestion.Caption = "User Password Question";
                this.columnUserPasswordQuestion.MaxLength = 255;
                this.columnUserPasswordQuestion.DefaultValue = ((object)(""));
                this.columnUserPasswordQuestion.ExtendedProperties.Add("Vallevan.IsDescription", "false");
                this.columnUserPasswordQuestion.ExtendedProperties.Add("Vallevan.IsVisibleOnForm", "true");
                this.columnUserPasswordQuestion.ExtendedProperties.Add("Vallevan.IsVisibleOnWorkWith", "true");
                this.columnUserPasswordQuestion.ExtendedProperties.Add("IsKey", "false");
                this.columnUserPasswordQuestion.ExtendedProperties.Add("ReadOnly", "false");
                this.columnUserPasswordQuestion.ExtendedProperties.Add("VallevanType", "svchar");
                this.columnUserPasswordQuestion.ExtendedProperties.Add("Description", "User Password Question");
                this.columnUserPasswordQuestion.ExtendedProperties.Add("Length", "255");
                this.columnUserPasswordQuestion.ExtendedProperties.Add("Decimals", "0");
                this.columnUserPasswordQuestion.ExtendedProperties.Add("AllowDBNulls", "true");
                this.columnUserPasswordQuestion.ExtendedProperties.Add("TreatEmptyAsNull", "true");
                this.columnUserPasswordQuestion.ExtendedProperties.Add("IsInReader", "true");
                this.columnUserPasswordQuestion.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnUserPasswordQuestion.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnUserPasswordQuestion.ExtendedProperties.Add("Vallevan.InternalName", "UserPasswordQuestion");
                // Optional byte array with a DBNull default, so reading it on a fresh row throws
                // StrongTypingException.
                this.columnUserPasswordAnswer = new global::System.Data.DataColumn("UserPasswordAnswer", typeof(byte[]), "", global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserPasswordAnswer);
                this.columnUserPasswordAnswer.AllowDBNull = true;
                this.columnUserPasswordAnswer.Caption = "User Password Answer";
                this.columnUserPasswordAnswer.DefaultValue = ((object)(global::System.Convert.DBNull));
                this.columnUserPasswordAnswer.ExtendedProperties.Add("IsKey", "false");
                this.columnUserPasswordAnswer.ExtendedProperties.Add("ReadOnly", "false");
                this.columnUserPasswordAnswer.ExtendedProperties.Add("VallevanType", "bitstr");
                this.columnUserPasswordAnswer.ExtendedProperties.Add("Description", "User Password Answer");
                this.columnUserPasswordAnswer.ExtendedProperties.Add("Length", "0");
                this.columnUserPasswordAnswer.ExtendedProperties.Add("Decimals", "0");
                this.columnUserPasswordAnswer.ExtendedProperties.Add("AllowDBNulls", "true");
                this.columnUserPasswordAnswer.ExtendedProperties.Add("IsInReader", "true");
                this.columnUserPasswordAnswer.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnUserPasswordAnswer.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnUserPasswordAnswer.ExtendedProperties.Add("Vallevan.InternalName", "UserPasswordAnswer");
                this.columnUserLastPasswordChangedDate = new global::System.Data.DataColumn("UserLastPasswordChangedDate", typeof(global::System.DateTime), "", global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserLastPasswordChangedDate);
                this.columnUserLastPasswordChangedDate.AllowDBNull = false;
                this.columnUserLastPasswordChangedDate.Caption = "User Last Password Changed Date";
                this.columnUserLastPasswordChangedDate.DefaultValue = ((object)(global::System.Convert.DBNull));
                this.columnUserLastPasswordChangedDate.ExtendedProperties.Add("IsKey", "false");
                this.columnUserLastPasswordChangedDate.ExtendedProperties.Add("ReadOnly", "false");
                this.columnUserLastPasswordChangedDate.ExtendedProperties.Add("VallevanType", "dtime");
                this.columnUserLastPasswordChangedDate.ExtendedProperties.Add("Description", "User Last Password Changed Date");
                this.columnUserLastPasswordChangedDate.ExtendedProperties.Add("Length", "7");
                this.columnUserLastPasswordChangedDate.ExtendedProperties.Add("Decimals", "5");
                this.columnUserLastPasswordChangedDate.ExtendedProperties.Add("AllowDBNulls", "false");
                this.columnUserLastPasswordChangedDate.ExtendedProperties.Add("IsInReader", "true");
                this.columnUserLastPasswordChangedDate.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnUserLastPasswordChangedDate.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnUserLastPasswordChangedDate.ExtendedProperties.Add("Vallevan.InternalName", "UserLastPasswordChangedDate");
                // Makes UserId the key that Rows.Find, and therefore FindByUserId, searches.
                this.PrimaryKey = new global::System.Data.DataColumn[] {
                        this.columnUserId};
                // Adds a second unique constraint, named Unique_UserName; the final false marks it
                // as not the primary key. Comparisons follow the table's CaseSensitive setting, so
                // on a case-insensitive table "Ann" and "ann" collide.
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Unique_UserName", new global::System.Data.DataColumn[] {
                                this.columnUserName}, false));
                // Table-level string metadata, written into schema output like the column entries.
                this.ExtendedProperties.Add("ParentLvl", "");
                this.ExtendedProperties.Add("LevelName", "User");
                this.ExtendedProperties.Add("Description", "User");
                this.ExtendedProperties.Add("msprop:AllowInsert", "true");
                this.ExtendedProperties.Add("msprop:AllowUpdate", "true");
                this.ExtendedProperties.Add("msprop:AllowDelete", "true");
                this.ExtendedProperties.Add("Vallevan.EditInDataGrid", "True");
            }

            /// <summary>
            /// Base handlers run first. The typed handler then receives the same row and action
            /// wrapped in UserRowChangeEvent.
            /// </summary>
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.userRowChangedHandler != null)) {
                    this.userRowChangedHandler(this, new UserRowChangeEvent(((UserRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Raised before a change takes effect. An exception thrown by a handler propagates to
            /// the code making the change.
            /// </summary>
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.userRowChangingHandler != null)) {
                    this.userRowChangingHandler(this, new UserRowChangeEvent(((UserRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// By this point the row is in the Deleted state. Handlers can read the row and its
            /// action, but reading current column values throws.
            /// </summary>
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.userRowDeletedHandler != null)) {
                    this.userRowDeletedHandler(this, new UserRowChangeEvent(((UserRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Raised before deletion, while the row's values are still readable.
            /// </summary>
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.userRowDeletingHandler != null)) {
                    this.userRowDeletingHandler(this, new UserRowChangeEvent(((UserRow)(e.Row)), e.Action));
                }
            }
        }
        
        /// <summary>
        /// Typed row whose properties read and write through the owning table's cached column
        /// fields. Getters turn the InvalidCastException from casting DBNull into
        /// StrongTypingException, with the original as inner exception. Every column except UserId
        /// also has IsNull and SetNull helpers.
        /// </summary>
        public class UserRow : global::System.Data.DataRow {
            
            private UserDataTable tableUser;
            
            internal UserRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                // Caches the owning table once. All later column access goes through that table's
                // fields, so they must already be bound.
                this.tableUser = ((UserDataTable)(this.Table));
            }

            /// <summary>
            /// Unlike the other getters, this one has no wrapper, so a DBNull here would surface as
            /// a plain InvalidCastException. NewRow fills the value from the auto-increment.
            /// </summary>
            public int UserId {
                get {
                    return ((int)(this[this.tableUser.UserIdColumn]));
                }
                set {
                    this[this.tableUser.UserIdColumn] = value;
                }
            }

            public bool IsUserIdNull() {
                return this.IsNull(this.tableUser.UserIdColumn);
            }
            
            /// <summary>
            /// Casting DBNull to string throws InvalidCastException, which is rethrown as
            /// StrongTypingException. Test IsUserNameNull first when the value may be missing.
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
            
            /// <summary>
            /// UserName does not allow nulls, so once the row is in the table, the column's null
            /// check rejects this assignment.
            /// </summary>
            public void SetUserNameNull() {
                this[this.tableUser.UserNameColumn] = global::System.Convert.DBNull;
            }

            /// <summary>
            /// Starts as an empty string on a new row, so this getter throws only after
            /// SetUserFullNameNull or after loading a null.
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
            /// Raises StrongTypingException when the value is DBNull. Because the column is
            /// required, that happens only on a row that is not yet filled or not yet added.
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
            /// Because the column defaults to true, this getter throws only after
            /// SetUserCanLoginNull, and that null is rejected once the row is in the table.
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

            /// <summary>
            /// UserComment is optional and starts as DBNull, so check IsUserCommentNull before
            /// reading.
            /// </summary>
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
            /// Casts the stored value to DateTime. A DBNull, possible only before the row is added,
            /// raises StrongTypingException.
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
            /// A fresh row holds an empty string here, not DBNull, so an email that was never set
            /// reads as an empty string without throwing.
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

            /// <summary>
            /// The column has no usable default, so reading this on a detached row that has not
            /// been assigned throws StrongTypingException.
            /// </summary>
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

            /// <summary>
            /// Same pattern as UserCreationDate: required, so DBNull appears only before the row is
            /// added.
            /// </summary>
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

            /// <summary>
            /// Required like the other dates. A row that has never been locked out still needs some
            /// DateTime value here before it can be added.
            /// </summary>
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

            /// <summary>
            /// Same cast and wrapping as the other DateTime getters.
            /// </summary>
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
            /// Defaults to an empty string, so it reads without throwing until
            /// SetUserPasswordQuestionNull is used or a null is loaded.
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

            /// <summary>
            /// Starts as DBNull, so check IsUserPasswordAnswerNull before reading.
            /// </summary>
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
            /// Required like the other dates, so a DBNull here means the row has not yet been
            /// completed.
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
        /// Immutable pair of the affected row and the DataRowAction taken. The table's four On
        /// overrides build one per notification.
        /// </summary>
        public class UserRowChangeEvent : global::System.EventArgs {
            
            private UserRow eventRow;
            
            private global::System.Data.DataRowAction eventAction;
            
            public UserRowChangeEvent(UserRow row, global::System.Data.DataRowAction action) {
                // Stored as given: a null row is not checked here, though the table's overrides
                // always pass the row from the base event.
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
        /// Signature of the four typed table events. The sender is the UserDataTable that raised
        /// the event.
        /// </summary>
        public delegate void UserRowChangeEventHandler(object sender, UserRowChangeEvent e);
    }
}

#pragma warning restore 1591
