/*
 * Holds user records in a typed DataSet with one table, User, of fifteen columns, so callers get
 * named, typed access to rows instead of string-indexed access. GetUsersByNameDataSet builds its
 * schema in InitClass and InitClassBase. After anything that rebuilds or removes tables (Clone, an
 * XML read, deserialization, table removal) it calls InitVars, which rebinds the cached tableUser
 * field and through it UserDataTable's cached column fields. UserRow reads and writes values
 * through those cached columns and turns DBNull on a typed read into StrongTypingException.
 * UserDataTable re-raises the base row events as typed UserRowChangeEvent events. Both
 * serialization paths, XML through ReadXmlSerializable and the SerializationInfo constructor,
 * either merge a schema-bearing copy into an empty typed table or read into the schema already
 * built.
 */
namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets {
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Runtime.Serialization;
    using System.Xml;
    using System.Xml.Schema;
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    [Serializable()]
    public class GetUsersByNameDataSet : DataSet {
        
        /// <summary>
        /// Cached reference to the table named "User" in base.Tables. InitClassBase sets it and
        /// InitVars refreshes it. It is null whenever no table of that name is present, for example
        /// after it has been removed.
        /// </summary>
        private UserDataTable tableUser;
        
        /// <summary>
        /// Backs the SchemaSerializationMode override and starts as ExcludeSchema. The XML reading
        /// paths below branch on the mode found in the incoming data, not on this field.
        /// </summary>
        private SchemaSerializationMode _schemaSerializationMode = System.Data.SchemaSerializationMode.ExcludeSchema;
        
        /// <summary>
        /// Builds the full schema between BeginInit and EndInit, then hooks SchemaChanged to both
        /// the Tables and Relations collections so that a later removal re-runs InitVars. The
        /// handler is attached only after InitClass has added the User table.
        /// </summary>
        public GetUsersByNameDataSet() {
            this.BeginInit();
            this.InitClass();
            System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler1 = new System.ComponentModel.CollectionChangeEventHandler (this.SchemaChanged);
            base.Tables.CollectionChanged += schemaChangedHandler1;
            base.Relations.CollectionChanged += schemaChangedHandler1;
            this.EndInit();
        }
        
        /// <summary>
        /// Returns the cached tableUser rather than looking the table up, so it is only as current
        /// as the last InitVars call. After the User table is removed it returns null.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UserDataTable User {
            get
            {
                return this.tableUser;
            }
        }
        
        /// <summary>
        /// Overridden so the value lives in _schemaSerializationMode. The getter returns whatever
        /// was last set, and ExcludeSchema until something sets it.
        /// </summary>
        public override SchemaSerializationMode SchemaSerializationMode {
            get
            {
                return this._schemaSerializationMode;
            }
            set
            {
                this._schemaSerializationMode = value;
            }
        }
        
        /// <summary>
        /// Hidden from designer serialization so the collection that InitClass fills is not
        /// persisted a second time. It returns the same collection object as base.Tables.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DataTableCollection Tables {
            get
            {
                return base.Tables;
            }
        }
        
        /// <summary>
        /// Same pattern as Tables. InitClass defines no relations, so this collection starts empty.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DataRelationCollection Relations {
            get
            {
                return base.Relations;
            }
        }

        /// <summary>
        /// Re-declared so DefaultValue(true) can be attached for designers and property grids.
        /// Reads and writes pass straight to the base property, so turning it off suspends
        /// constraint checks exactly as on a plain DataSet.
        /// </summary>
        [DefaultValueAttribute(true)]
        public new Boolean EnforceConstraints {
            get
            {
                return base.EnforceConstraints;
            }
            set
            {
                base.EnforceConstraints = value;
            }
        }
        
        /// <summary>
        /// Rebuilds only the base schema (name, namespace, empty User table) inside
        /// BeginInit/EndInit. Unlike the public constructor, it neither adds the dataset-level
        /// extended properties from InitClass nor hooks SchemaChanged.
        /// </summary>
        protected override void InitializeDerivedDataSet() {
            this.BeginInit();
            this.InitClassBase();
            this.EndInit();
        }
        
        /// <summary>
        /// base.Clone copies the structure into a new instance of this type without copying rows.
        /// InitVars must then run on the copy; otherwise its tableUser and column fields would not
        /// point at the copy's own table and columns.
        /// </summary>
        public override DataSet Clone() {
            GetUsersByNameDataSet cln = ((GetUsersByNameDataSet)(base.Clone()));
            cln.InitVars();
            return cln;
        }
        
        /// <summary>
        /// Returning false tells designers and property grids not to persist the Tables collection,
        /// because the constructor recreates its content.
        /// </summary>
        protected override Boolean ShouldSerializeTables() {
            return false;
        }
        
        /// <summary>
        /// Same as ShouldSerializeTables, for the Relations collection.
        /// </summary>
        protected override Boolean ShouldSerializeRelations() {
            return false;
        }
        
        /// <summary>
        /// Found by its name as the ShouldSerialize method of the User property. Returning false
        /// keeps that property out of designer persistence.
        /// </summary>
        private Boolean ShouldSerializeUser() {
            return false;
        }
        
        /// <summary>
        /// Reads the dataset from XML through the IXmlSerializable path, choosing a branch by the
        /// mode recorded in the incoming XML. IncludeSchema means the input carries its own schema,
        /// so this instance is reset and rebuilt from it. Otherwise the XML is read into the schema
        /// the constructor already built.
        /// </summary>
        protected override void ReadXmlSerializable(XmlReader reader) {
            if ((this.DetermineSchemaSerializationMode(reader) == SchemaSerializationMode.IncludeSchema)) {
                // Reset empties tables and relations, so the User table made by the constructor is
                // gone before the one described by the XML is added.
                this.Reset();
                // The XML is loaded into a plain DataSet first, so its schema and rows can be
                // examined before anything enters this typed instance.
                DataSet ds = new DataSet();
                ds.ReadXml(reader);
                // Adds only an empty typed shell; the UserDataTable copy constructor takes the
                // name and a few table settings but no columns. The Merge below then creates the
                // columns in that shell and copies the rows, so the rows come out as UserRow
                // objects.
                if ((ds.Tables["User"] != null)) {
                    base.Tables.Add(new UserDataTable(ds.Tables["User"]));
                }
                // Copies the source dataset's own settings onto this instance, EnforceConstraints
                // included, before any rows are merged in.
                this.DataSetName = ds.DataSetName;
                this.Prefix = ds.Prefix;
                this.Namespace = ds.Namespace;
                this.Locale = ds.Locale;
                this.CaseSensitive = ds.CaseSensitive;
                this.EnforceConstraints = ds.EnforceConstraints;
                // preserveChanges false lets incoming values replace current ones, and
                // MissingSchemaAction.Add creates every column the empty shell lacks.
                this.Merge(ds, false, System.Data.MissingSchemaAction.Add);
                // Binds tableUser and the column fields to the objects Merge has just created.
                this.InitVars();
            }
            else {
                // Extended properties are cleared first so that those read from the XML do not
                // collide with the ones added by InitClass.
                // Entries missing from the XML are put back afterwards.
                System.Collections.Hashtable savedProperties = new System.Collections.Hashtable(this.ExtendedProperties);
                this.ExtendedProperties.Clear();
                // ReadXml here works against the schema already present on this instance.
                this.ReadXml(reader);
                foreach (System.Collections.DictionaryEntry savedEntry in savedProperties) {
                    // Only keys absent after the read are restored, so a value read from the XML
                    // wins over the saved one. For example, if the XML holds ObjectType but not
                    // CachePriority, the ObjectType read from the XML stays and the saved
                    // CachePriority is added back.
                    if ((this.ExtendedProperties.ContainsKey(savedEntry.Key) == false)) {
                        this.ExtendedProperties.Add(savedEntry.Key, savedEntry.Value);
                    }
                }
                // Rebinds the cached fields and resets RemotingFormat to Binary after the read.
                this.InitVars();
            }
        }

        /// <summary>
        /// Turns this dataset's schema into an XmlSchema object by writing WriteXmlSchema output to
        /// memory and parsing it back. GetTypedDataSetSchema and GetTypedTableSchema both add its
        /// result to an XmlSchemaSet.
        /// </summary>
        protected override System.Xml.Schema.XmlSchema GetSchemaSerializable() {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            this.WriteXmlSchema(new XmlTextWriter(stream, null));
            // Rewinds the stream. Without this the reader would start at the end of what was just
            // written and find no schema to read.
            stream.Position = 0;
            // With a null validation handler, XmlSchema.Read throws on a schema error instead of
            // reporting it through a callback.
            return System.Xml.Schema.XmlSchema.Read(new XmlTextReader(stream), null);
        }
        
        /// <summary>
        /// Shorthand for InitVars(true), which rebinds both the dataset field and the table's
        /// column fields.
        /// </summary>
        internal void InitVars() {
            this.InitVars(true);
        }
        
        /// <summary>
        /// Looks the table up by the name "User". The direct cast throws InvalidCastException if a
        /// table of that name is not a UserDataTable. A missing table leaves tableUser null, which
        /// is why the null check guards the table's own InitVars.
        /// </summary>
        internal void InitVars(bool initTable) {
            this.tableUser = ((UserDataTable)(base.Tables["User"]));
            // With initTable false only the dataset field is rebound and the table's column fields
            // are left as they are. The binary branch of the deserialization constructor uses this
            // form.
            if ((initTable == true)) {
                if ((this.tableUser != null)) {
                    this.tableUser.InitVars();
                }
            }
            // Every InitVars call sets RemotingFormat to Binary. After a clone, an XML read,
            // deserialization or a table removal, the dataset therefore serializes in binary
            // format even if Xml had been set before.
            this.RemotingFormat = System.Data.SerializationFormat.Binary;
        }
        
        /// <summary>
        /// Reacts only to Remove actions on Tables or Relations. Example: after
        /// ds.Tables.Remove("User"), InitVars finds no User table, tableUser becomes null and
        /// ds.User returns null. Adding a table afterwards raises an Add action, which is ignored,
        /// so that table is not rebound.
        /// </summary>
        private void SchemaChanged(object sender, System.ComponentModel.CollectionChangeEventArgs e) {
            if ((e.Action == System.ComponentModel.CollectionChangeAction.Remove)) {
                this.InitVars();
            }
        }
        
        /// <summary>
        /// Builds a throwaway instance and adds its schema to the caller's XmlSchemaSet. It returns
        /// a complex type whose only content is one any-element limited to this dataset's
        /// namespace, so the element's real structure is described by the schema just added to the
        /// set.
        /// </summary>
        public static XmlSchemaComplexType GetTypedDataSetSchema(XmlSchemaSet xs) {
            GetUsersByNameDataSet ds = new GetUsersByNameDataSet();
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
        /// The false third argument keeps the base constructor from constructing the schema from
        /// the stream. What this constructor does next depends on the format recorded in info.
        /// </summary>
        protected GetUsersByNameDataSet(SerializationInfo info, StreamingContext context) : 
                base(info, context, false) {
            // In binary format the content is not rebuilt here. Only tableUser is rebound, without
            // re-running the table's InitVars, and the SchemaChanged handler is attached before
            // returning.
            if ((this.IsBinarySerialized(info, context) == true)) {
                this.InitVars(false);
                System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler1 = new System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
                this.Tables.CollectionChanged += schemaChangedHandler1;
                this.Relations.CollectionChanged += schemaChangedHandler1;
                return;
            }
            // The schema travels as an XML string under the key XmlSchema. It is read before the
            // mode check because both branches parse it.
            string strSchema = ((string)(info.GetValue("XmlSchema", typeof(string))));
            // For IncludeSchema the schema string is parsed into a plain DataSet, an empty
            // UserDataTable shell is added and Merge supplies its columns. This is the same
            // sequence ReadXmlSerializable uses for XML input, but here no rows arrive yet.
            if ((this.DetermineSchemaSerializationMode(info, context) == SchemaSerializationMode.IncludeSchema)) {
                DataSet ds = new DataSet();
                ds.ReadXmlSchema(new XmlTextReader(new System.IO.StringReader(strSchema)));
                if ((ds.Tables["User"] != null)) {
                    base.Tables.Add(new UserDataTable(ds.Tables["User"]));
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
                // Otherwise the schema string is read straight into this instance.
                this.ReadXmlSchema(new XmlTextReader(new System.IO.StringReader(strSchema)));
            }
            // Loads the serialized rows into whichever schema the branch above built, so it must
            // come after that schema exists.
            this.GetSerializationData(info, context);
            // Attached only once schema and data are in place, so the rebuild runs without
            // SchemaChanged being called.
            System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler = new System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            base.Tables.CollectionChanged += schemaChangedHandler;
            this.Relations.CollectionChanged += schemaChangedHandler;
        }

        /// <summary>
        /// Builds the base schema, then adds the dataset-level extended properties as plain strings
        /// that DataSet does not interpret. ExtendedProperties.Add throws ArgumentException for a
        /// key that is already present, so InitClass can run only once on an instance.
        /// </summary>
        private void InitClass() {
            this.InitClassBase();
            this.ExtendedProperties.Add("DataAdapterName", "GetUsersByNameDataAdapter");
            this.ExtendedProperties.Add("Vallevan.PermissionBaseId", "2007");
            this.ExtendedProperties.Add("DataSetName", "UserDataSet");
            this.ExtendedProperties.Add("DataAdapterInterfaceName", "IGetUsersByNameDataAdapter");
            this.ExtendedProperties.Add("ObjectName", "GetUsersByName");
            this.ExtendedProperties.Add("ObjectDescription", "GetUsersByName");
            this.ExtendedProperties.Add("ObjectType", "DataProvider");
            this.ExtendedProperties.Add("ObjectPath", "\\Security\\Runtime");
            this.ExtendedProperties.Add("NameSpace", "Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.SqlServer");
            this.ExtendedProperties.Add("DataChangeFrequency", "PrettyOften");
            this.ExtendedProperties.Add("CachePriority", "Medium");
            this.ExtendedProperties.Add("DefaultBusinessComponent", "User");
            this.ExtendedProperties.Add("Vallevan.BCForNewOption", "");
            this.ExtendedProperties.Add("Vallevan.DescriptionAttribute", "");
            this.ExtendedProperties.Add("Vallevan.LowCardinality", "False");
        }

        /// <summary>
        /// Sets the dataset name and XML namespace that WriteXmlSchema and the schema helpers emit.
        /// It then creates the User table and stores it in tableUser before adding it, so the field
        /// is valid without an InitVars call.
        /// </summary>
        private void InitClassBase() {
            this.DataSetName = "GetUsersByNameDataSet";
            this.Namespace = "http://www.tempuri.org/GetUsersByName";
            this.tableUser = new UserDataTable();
            this.Tables.Add(this.tableUser);
        }

        /// <summary>
        /// Signature shared by the four typed row events of UserDataTable.
        /// </summary>
        public delegate void UserRowChangeEventHandler(object sender, UserRowChangeEvent e);
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [Serializable()]
        public class UserDataTable : DataTable, System.Collections.IEnumerable {
            
            /// <summary>
            /// Each column field caches the DataColumn for one named column. InitClass creates
            /// them, and InitVars fetches them again by name after cloning or deserialization,
            /// leaving a field null when its column is absent.
            /// </summary>
            private DataColumn columnUserId;
            
            private DataColumn columnUserName;
            
            private DataColumn columnUserFullName;
            
            private DataColumn columnUserCanLogin;
            
            private DataColumn columnUserPassword;
            
            private DataColumn columnUserComment;
            
            private DataColumn columnUserCreationDate;
            
            private DataColumn columnUserEmail;
            
            private DataColumn columnUserIsApproved;
            
            private DataColumn columnUserLastActivityDate;
            
            private DataColumn columnUserLastLockoutDate;
            
            private DataColumn columnUserLastLoginDate;
            
            private DataColumn columnUserPasswordQuestion;
            
            private DataColumn columnUserPasswordAnswer;
            
            private DataColumn columnUserLastPasswordChangedDate;
            
            /// <summary>
            /// The name "User" is the name the dataset's InitVars and XML paths look up, so it must
            /// stay in step with them. BeginInit/EndInit bracket the column setup done by
            /// InitClass.
            /// </summary>
            public UserDataTable() {
                this.TableName = "User";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            /// <summary>
            /// Makes an empty typed shell from a table read into a plain DataSet; no columns or
            /// rows are copied, because Merge supplies them. The source table must belong to a
            /// DataSet, since its settings are compared with the dataset's. Case sensitivity,
            /// locale and namespace are copied only when they differ, so a setting the table merely
            /// inherited stays unset here. Example: if the table and its dataset are both
            /// case-insensitive, CaseSensitive is not set.
            /// </summary>
            internal UserDataTable(DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                // Locales are compared through ToString, that is by culture name, not by object
                // reference.
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                // Prefix and MinimumCapacity are copied whether or not they differ from the
                // dataset's values.
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            /// <summary>
            /// Counts Rows directly, so rows marked Deleted but not yet accepted are included.
            /// Browsable(false) hides it from property grids.
            /// </summary>
            [BrowsableAttribute(false)]
            public int Count {
                get
                {
                    return this.Rows.Count;
                }
            }
            
            /// <summary>
            ///Gets the row at the specified index.
            ///</summary>
            public UserRow this[int index] {
                // Casts the row at the given position. An index outside 0..Count-1 makes the row
                // collection throw IndexOutOfRangeException.
                get
                {
                    return ((UserRow)(this.Rows[index]));
                }
            }
            
            /// <summary>
            /// Enumerates Rows, so a foreach over the table yields each row as object, castable to
            /// UserRow, including rows marked Deleted.
            /// </summary>
            public virtual System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            /// <summary>
            /// Base Clone copies the column structure into a new UserDataTable produced by
            /// CreateInstance. InitVars then points the copy's column fields at its own columns.
            /// </summary>
            public override DataTable Clone() {
                UserDataTable cln = ((UserDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            /// <summary>
            /// Lets base Clone and Copy create a UserDataTable instead of a plain DataTable.
            /// </summary>
            protected override DataTable CreateInstance() {
                return new UserDataTable();
            }
            
            /// <summary>
            /// The row must come from NewUserRow on this table and must not be attached yet;
            /// otherwise the row collection throws ArgumentException.
            /// </summary>
            public void AddUserRow(UserRow row) {
                this.Rows.Add(row);
            }

            /// <summary>
            /// NewRow goes through NewRowFromBuilder, so the cast succeeds. The row starts detached
            /// and holds the column defaults: DBNull in most columns, "" in UserFullName, UserEmail
            /// and UserPasswordQuestion.
            /// </summary>
            public UserRow NewUserRow() {
                return ((UserRow)(this.NewRow()));
            }
            
            /// <summary>
            /// Called by the base table when it needs a new row object, which is what makes NewRow
            /// return a UserRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new UserRow(builder);
            }

            /// <summary>
            /// Tells the base table which row type it holds; it uses this type when it builds typed
            /// row arrays.
            /// </summary>
            protected override Type GetRowType() {
                return typeof(UserRow);
            }

            /// <summary>
            /// Rows.Remove takes the row out of the collection at once, unlike row.Delete, which
            /// only marks it. A removed row therefore does not show up as a deletion in GetChanges.
            /// </summary>
            public void RemoveUserRow(UserRow row) {
                this.Rows.Remove(row);
            }

            /// <summary>
            /// Adds the dataset schema to the caller's set and describes the table element as two
            /// any-particles. The first allows any number of elements from the XML Schema
            /// namespace; MinOccurs is 0, and MaxOccurs decimal.MaxValue is how XmlSchemaParticle
            /// expresses unbounded. The second requires at least one element from the diffgram
            /// namespace, and both validate laxly. Two fixed attributes, namespace and
            /// tableTypeName, carry the dataset namespace and the name UserDataTable.
            /// </summary>
            public static XmlSchemaComplexType GetTypedTableSchema(XmlSchemaSet xs) {
                XmlSchemaComplexType type = new XmlSchemaComplexType();
                XmlSchemaSequence sequence = new XmlSchemaSequence();
                GetUsersByNameDataSet ds = new GetUsersByNameDataSet();
                xs.Add(ds.GetSchemaSerializable());
                XmlSchemaAny any1 = new XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                any1.MinOccurs = new decimal(0);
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
                attribute2.FixedValue = "UserDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                return type;
            }
            
            /// <summary>
            /// The base constructor restores the table from the serialized data. InitVars then
            /// binds the column fields to the restored columns by name.
            /// </summary>
            protected UserDataTable(SerializationInfo info, StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }
            
            /// <summary>
            /// Each column accessor returns its cached field. It is null before InitClass or
            /// InitVars has run, or when the named column is absent.
            /// </summary>
            public DataColumn UserIdColumn {
                get
                {
                    return this.columnUserId;
                }
            }
            
            public DataColumn UserNameColumn {
                get
                {
                    return this.columnUserName;
                }
            }
            
            public DataColumn UserFullNameColumn {
                get
                {
                    return this.columnUserFullName;
                }
            }
            
            public DataColumn UserCanLoginColumn {
                get
                {
                    return this.columnUserCanLogin;
                }
            }
            
            public DataColumn UserPasswordColumn {
                get
                {
                    return this.columnUserPassword;
                }
            }
            
            public DataColumn UserCommentColumn {
                get
                {
                    return this.columnUserComment;
                }
            }
            
            public DataColumn UserCreationDateColumn {
                get
                {
                    return this.columnUserCreationDate;
                }
            }
            
            public DataColumn UserEmailColumn {
                get
                {
                    return this.columnUserEmail;
                }
            }
            
            public DataColumn UserIsApprovedColumn {
                get
                {
                    return this.columnUserIsApproved;
                }
            }
            
            public DataColumn UserLastActivityDateColumn {
                get
                {
                    return this.columnUserLastActivityDate;
                }
            }
            
            public DataColumn UserLastLockoutDateColumn {
                get
                {
                    return this.columnUserLastLockoutDate;
                }
            }
            
            public DataColumn UserLastLoginDateColumn {
                get
                {
                    return this.columnUserLastLoginDate;
                }
            }
            
            public DataColumn UserPasswordQuestionColumn {
                get
                {
                    return this.columnUserPasswordQuestion;
                }
            }
            
            public DataColumn UserPasswordAnswerColumn {
                get
                {
                    return this.columnUserPasswordAnswer;
                }
            }
            
            public DataColumn UserLastPasswordChangedDateColumn {
                get
                {
                    return this.columnUserLastPasswordChangedDate;
                }
            }

            /// <summary>
            ///Raised when a UserRow is changed.
            ///</summary>
            public event UserRowChangeEventHandler UserRowChanged;
            
            /// <summary>
            ///Raised when a UserRow is changing.
            ///</summary>
            public event UserRowChangeEventHandler UserRowChanging;

            /// <summary>
            ///Raised when a UserRow is deleted.
            ///</summary>
            public event UserRowChangeEventHandler UserRowDeleted;
            
            /// <summary>
            ///Raised when a UserRow is deleting.
            ///</summary>
            public event UserRowChangeEventHandler UserRowDeleting;

            /// <summary>
            /// Fills all 15 columns in one step through ItemArray, whose order must match the order
            /// in which InitClass adds the columns: position 0 is UserId, 4 is UserPassword and 14
            /// is UserLastPasswordChangedDate. Two DateTime arguments passed in swapped order still
            /// compile and land in each other's columns. If a value breaks a rule, for example a
            /// 300-character userName against MaxLength 255, setting ItemArray throws and the row
            /// is never added.
            /// </summary>
            public UserRow AddUserRow(int userId, string userName, string userFullName, bool userCanLogin, byte[] userPassword, string userComment, System.DateTime userCreationDate, string userEmail, bool userIsApproved, System.DateTime userLastActivityDate, System.DateTime userLastLockoutDate, System.DateTime userLastLoginDate, string userPasswordQuestion, byte[] userPasswordAnswer, System.DateTime userLastPasswordChangedDate) {
                UserRow rowUserRow = ((UserRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        userId,
                        userName,
                        userFullName,
                        userCanLogin,
                        userPassword,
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
                rowUserRow.ItemArray = columnValuesArray;
                // The row is attached only after every value is set, so row-change handlers see it
                // complete.
                this.Rows.Add(rowUserRow);
                return rowUserRow;
            }
            
            /// <summary>
            /// Looks each column up by name. DataColumnCollection returns null for a missing name,
            /// so a renamed column leaves its field null, and typed access through that column then
            /// fails.
            /// </summary>
            internal void InitVars() {
                this.columnUserId = base.Columns["UserId"];
                this.columnUserName = base.Columns["UserName"];
                this.columnUserFullName = base.Columns["UserFullName"];
                this.columnUserCanLogin = base.Columns["UserCanLogin"];
                this.columnUserPassword = base.Columns["UserPassword"];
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
            /// Creates the 15 columns in the fixed order AddUserRow relies on. Each column gets a
            /// .NET type, a caption and a default, plus string metadata in ExtendedProperties that
            /// DataColumn itself does not enforce. Only MaxLength limits values, and it is set only
            /// for UserName (255), UserFullName (128) and UserPasswordQuestion (255). The method is
            /// public, but a second call throws DuplicateNameException at the first column because
            /// the names already exist.
            /// </summary>
            public void InitClass() {
                // The empty expression makes this a stored column rather than a computed one, and
                // MappingType.Element writes its value as a child element in XML.
                this.columnUserId = new DataColumn("UserId", typeof(int), "", System.Data.MappingType.Element);
                this.columnUserId.Caption = "User Id";
                // DBNull default: a new row holds DBNull here, so reading UserId before setting it
                // throws StrongTypingException.
                this.columnUserId.DefaultValue = global::System.Convert.DBNull;
                this.columnUserId.ExtendedProperties.Add("Vallevan.IsDescription", "false");
                this.columnUserId.ExtendedProperties.Add("Vallevan.IsVisibleOnForm", "true");
                this.columnUserId.ExtendedProperties.Add("Vallevan.IsVisibleOnWorkWith", "true");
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
                this.columnUserName = new DataColumn("UserName", typeof(string), "", System.Data.MappingType.Element);
                this.columnUserName.Caption = "User Name";
                // MaxLength 255: assigning a longer string to this column throws
                // ArgumentException.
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
                this.columnUserFullName = new DataColumn("UserFullName", typeof(string), "", System.Data.MappingType.Element);
                this.columnUserFullName.Caption = "User Full Name";
                this.columnUserFullName.MaxLength = 128;
                // Empty-string default: a fresh row reads "" here, and IsUserFullNameNull returns
                // false for it.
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
                this.columnUserCanLogin = new DataColumn("UserCanLogin", typeof(bool), "", System.Data.MappingType.Element);
                this.columnUserCanLogin.Caption = "User Can Login";
                this.columnUserCanLogin.DefaultValue = global::System.Convert.DBNull;
                this.columnUserCanLogin.ExtendedProperties.Add("IsKey", "false");
                this.columnUserCanLogin.ExtendedProperties.Add("ReadOnly", "true");
                this.columnUserCanLogin.ExtendedProperties.Add("VallevanType", "boolean");
                this.columnUserCanLogin.ExtendedProperties.Add("Description", "User Can Login");
                this.columnUserCanLogin.ExtendedProperties.Add("Length", "1");
                this.columnUserCanLogin.ExtendedProperties.Add("Decimals", "0");
                this.columnUserCanLogin.ExtendedProperties.Add("AllowDBNulls", "false");
                this.columnUserCanLogin.ExtendedProperties.Add("IsInReader", "true");
                this.columnUserCanLogin.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnUserCanLogin.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnUserCanLogin.ExtendedProperties.Add("Vallevan.InternalName", "UserCanLogin");
                base.Columns.Add(this.columnUserCanLogin);
                // Column of type byte[] with a DBNull default, so a fresh row has no password
                // bytes until one is set.
                this.columnUserPassword = new DataColumn("UserPassword", typeof(byte[]), "", System.Data.MappingType.Element);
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
                this.columnUserPassword.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnUserPassword.ExtendedProperties.Add("Vallevan.InternalName", "UserPassword");
                base.Columns.Add(this.columnUserPassword);
                this.columnUserComment = new DataColumn("UserComment", typeof(string), "", System.Data.MappingType.Element);
                this.columnUserComment.Caption = "User Comment";
                this.columnUserComment.DefaultValue = global::System.Convert.DBNull;
                this.columnUserComment.ExtendedProperties.Add("IsKey", "false");
                this.columnUserComment.ExtendedProperties.Add("ReadOnly", "true");
                this.columnUserComment.ExtendedProperties.Add("VallevanType", "vchar");
                this.columnUserComment.ExtendedProperties.Add("Description", "User Comment");
                // UserComment gets no MaxLength, so the Length entry among its extended properties
                // does not limit the stored text.
                this.columnUserComment.ExtendedProperties.Add("Length", "5");
                this.columnUserComment.ExtendedProperties.Add("Decimals", "0");
                this.columnUserComment.ExtendedProperties.Add("AllowDBNulls", "true");
                this.columnUserComment.ExtendedProperties.Add("IsInReader", "true");
                this.columnUserComment.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnUserComment.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnUserComment.ExtendedProperties.Add("Vallevan.InternalName", "UserComment");
                base.Columns.Add(this.columnUserComment);
                this.columnUserCreationDate = new DataColumn("UserCreationDate", typeof(System.DateTime), "", System.Data.MappingType.Element);
                this.columnUserCreationDate.Caption = "User Creation Date";
                this.columnUserCreationDate.DefaultValue = global::System.Convert.DBNull;
                this.columnUserCreationDate.ExtendedProperties.Add("IsKey", "false");
                this.columnUserCreationDate.ExtendedProperties.Add("ReadOnly", "true");
                this.columnUserCreationDate.ExtendedProperties.Add("VallevanType", "dtime");
                this.columnUserCreationDate.ExtendedProperties.Add("Description", "User Creation Date");
                this.columnUserCreationDate.ExtendedProperties.Add("Length", "7");
                this.columnUserCreationDate.ExtendedProperties.Add("Decimals", "5");
                this.columnUserCreationDate.ExtendedProperties.Add("AllowDBNulls", "false");
                this.columnUserCreationDate.ExtendedProperties.Add("IsInReader", "true");
                this.columnUserCreationDate.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnUserCreationDate.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnUserCreationDate.ExtendedProperties.Add("Vallevan.InternalName", "UserCreationDate");
                base.Columns.Add(this.columnUserCreationDate);
                this.columnUserEmail = new DataColumn("UserEmail", typeof(string), "", System.Data.MappingType.Element);
                this.columnUserEmail.Caption = "User Email";
                // Empty-string default, so a fresh row reads "" for UserEmail rather than
                // throwing.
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
                this.columnUserEmail.ExtendedProperties.Add("IsInReader", "true");
                this.columnUserEmail.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnUserEmail.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnUserEmail.ExtendedProperties.Add("Vallevan.InternalName", "UserEmail");
                base.Columns.Add(this.columnUserEmail);
                this.columnUserIsApproved = new DataColumn("UserIsApproved", typeof(bool), "", System.Data.MappingType.Element);
                this.columnUserIsApproved.Caption = "User Is Approved";
                this.columnUserIsApproved.DefaultValue = global::System.Convert.DBNull;
                this.columnUserIsApproved.ExtendedProperties.Add("IsKey", "false");
                this.columnUserIsApproved.ExtendedProperties.Add("ReadOnly", "true");
                this.columnUserIsApproved.ExtendedProperties.Add("VallevanType", "boolean");
                this.columnUserIsApproved.ExtendedProperties.Add("Description", "User Is Approved");
                this.columnUserIsApproved.ExtendedProperties.Add("Length", "1");
                this.columnUserIsApproved.ExtendedProperties.Add("Decimals", "0");
                this.columnUserIsApproved.ExtendedProperties.Add("AllowDBNulls", "false");
                this.columnUserIsApproved.ExtendedProperties.Add("IsInReader", "true");
                this.columnUserIsApproved.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnUserIsApproved.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnUserIsApproved.ExtendedProperties.Add("Vallevan.InternalName", "UserIsApproved");
                base.Columns.Add(this.columnUserIsApproved);
                this.columnUserLastActivityDate = new DataColumn("UserLastActivityDate", typeof(System.DateTime), "", System.Data.MappingType.Element);
                this.columnUserLastActivityDate.Caption = "User Last Activity Date";
                this.columnUserLastActivityDate.DefaultValue = global::System.Convert.DBNull;
                this.columnUserLastActivityDate.ExtendedProperties.Add("IsKey", "false");
                this.columnUserLastActivityDate.ExtendedProperties.Add("ReadOnly", "true");
                this.columnUserLastActivityDate.ExtendedProperties.Add("VallevanType", "dtime");
                this.columnUserLastActivityDate.ExtendedProperties.Add("Description", "User Last Activity Date");
                this.columnUserLastActivityDate.ExtendedProperties.Add("Length", "7");
                this.columnUserLastActivityDate.ExtendedProperties.Add("Decimals", "5");
                this.columnUserLastActivityDate.ExtendedProperties.Add("AllowDBNulls", "false");
                this.columnUserLastActivityDate.ExtendedProperties.Add("IsInReader", "true");
                this.columnUserLastActivityDate.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnUserLastActivityDate.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnUserLastActivityDate.ExtendedProperties.Add("Vallevan.InternalName", "UserLastActivityDate");
                base.Columns.Add(this.columnUserLastActivityDate);
                this.columnUserLastLockoutDate = new DataColumn("UserLastLockoutDate", typeof(System.DateTime), "", System.Data.MappingType.Element);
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
                this.columnUserLastLockoutDate.ExtendedProperties.Add("IsInReader", "true");
                this.columnUserLastLockoutDate.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnUserLastLockoutDate.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnUserLastLockoutDate.ExtendedProperties.Add("Vallevan.InternalName", "UserLastLockoutDate");
                base.Columns.Add(this.columnUserLastLockoutDate);
                this.columnUserLastLoginDate = new DataColumn("UserLastLoginDate", typeof(System.DateTime), "", System.Data.MappingType.Element);
                this.columnUserLastLoginDate.Caption = "User Last Login Date";
                this.columnUserLastLoginDate.DefaultValue = global::System.Convert.DBNull;
                this.columnUserLastLoginDate.ExtendedProperties.Add("IsKey", "false");
                this.columnUserLastLoginDate.ExtendedProperties.Add("ReadOnly", "true");
                this.columnUserLastLoginDate.ExtendedProperties.Add("VallevanType", "dtime");
                this.columnUserLastLoginDate.ExtendedProperties.Add("Description", "User Last Login Date");
                this.columnUserLastLoginDate.ExtendedProperties.Add("Length", "7");
                this.columnUserLastLoginDate.ExtendedProperties.Add("Decimals", "5");
                this.columnUserLastLoginDate.ExtendedProperties.Add("AllowDBNulls", "false");
                this.columnUserLastLoginDate.ExtendedProperties.Add("IsInReader", "true");
                this.columnUserLastLoginDate.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnUserLastLoginDate.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnUserLastLoginDate.ExtendedProperties.Add("Vallevan.InternalName", "UserLastLoginDate");
                base.Columns.Add(this.columnUserLastLoginDate);
                this.columnUserPasswordQuestion = new DataColumn("UserPasswordQuestion", typeof(string), "", System.Data.MappingType.Element);
                this.columnUserPasswordQuestion.Caption = "User Password Question";
                this.columnUserPasswordQuestion.MaxLength = 255;
                // Empty-string default together with MaxLength 255, the same combination the other
                // limited string columns use.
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
                this.columnUserPasswordQuestion.ExtendedProperties.Add("IsInReader", "true");
                this.columnUserPasswordQuestion.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnUserPasswordQuestion.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnUserPasswordQuestion.ExtendedProperties.Add("Vallevan.InternalName", "UserPasswordQuestion");
                base.Columns.Add(this.columnUserPasswordQuestion);
                this.columnUserPasswordAnswer = new DataColumn("UserPasswordAnswer", typeof(byte[]), "", System.Data.MappingType.Element);
                this.columnUserPasswordAnswer.Caption = "User Password Answer";
                this.columnUserPasswordAnswer.DefaultValue = global::System.Convert.DBNull;
                this.columnUserPasswordAnswer.ExtendedProperties.Add("IsKey", "false");
                this.columnUserPasswordAnswer.ExtendedProperties.Add("ReadOnly", "true");
                this.columnUserPasswordAnswer.ExtendedProperties.Add("VallevanType", "bitstr");
                this.columnUserPasswordAnswer.ExtendedProperties.Add("Description", "User Password Answer");
                this.columnUserPasswordAnswer.ExtendedProperties.Add("Length", "0");
                this.columnUserPasswordAnswer.ExtendedProperties.Add("Decimals", "0");
                this.columnUserPasswordAnswer.ExtendedProperties.Add("AllowDBNulls", "true");
                this.columnUserPasswordAnswer.ExtendedProperties.Add("IsInReader", "true");
                this.columnUserPasswordAnswer.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnUserPasswordAnswer.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnUserPasswordAnswer.ExtendedProperties.Add("Vallevan.InternalName", "UserPasswordAnswer");
                base.Columns.Add(this.columnUserPasswordAnswer);
                this.columnUserLastPasswordChangedDate = new DataColumn("UserLastPasswordChangedDate", typeof(System.DateTime), "", System.Data.MappingType.Element);
                this.columnUserLastPasswordChangedDate.Caption = "User Last Password Changed Date";
                this.columnUserLastPasswordChangedDate.DefaultValue = global::System.Convert.DBNull;
                this.columnUserLastPasswordChangedDate.ExtendedProperties.Add("IsKey", "false");
                this.columnUserLastPasswordChangedDate.ExtendedProperties.Add("ReadOnly", "true");
                this.columnUserLastPasswordChangedDate.ExtendedProperties.Add("VallevanType", "dtime");
                this.columnUserLastPasswordChangedDate.ExtendedProperties.Add("Description", "User Last Password Changed Date");
                this.columnUserLastPasswordChangedDate.ExtendedProperties.Add("Length", "7");
                this.columnUserLastPasswordChangedDate.ExtendedProperties.Add("Decimals", "5");
                this.columnUserLastPasswordChangedDate.ExtendedProperties.Add("AllowDBNulls", "false");
                this.columnUserLastPasswordChangedDate.ExtendedProperties.Add("IsInReader", "true");
                this.columnUserLastPasswordChangedDate.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnUserLastPasswordChangedDate.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnUserLastPasswordChangedDate.ExtendedProperties.Add("Vallevan.InternalName", "UserLastPasswordChangedDate");
                base.Columns.Add(this.columnUserLastPasswordChangedDate);
                // Table-level extended properties are added after the columns; like the column
                // ones, they are strings DataTable does not interpret.
                this.ExtendedProperties.Add("ParentLvl", "");
                this.ExtendedProperties.Add("LevelName", "GetUsersByName");
                this.ExtendedProperties.Add("Description", "User");
                this.ExtendedProperties.Add("HasOrder", "false");
                this.ExtendedProperties.Add("OrderAttributes", "");
                this.ExtendedProperties.Add("Vallevan.NumberOfRows", "0");
            }
            
            /// <summary>
            /// Calls base first, so plain RowChanged handlers run before the typed one. The typed
            /// event is raised only when it has subscribers, and it carries the row cast to UserRow
            /// with the same action.
            /// </summary>
            protected override void OnRowChanged(DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.UserRowChanged != null)) {
                    this.UserRowChanged(this, new UserRowChangeEvent(((UserRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Same order for the changing event, which fires before the change is committed. An
            /// exception thrown by a handler here aborts the change.
            /// </summary>
            protected override void OnRowChanging(DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.UserRowChanging != null)) {
                    this.UserRowChanging(this, new UserRowChangeEvent(((UserRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Fires after the row has been marked deleted. e.Row is still the UserRow, but its
            /// typed getters now throw, because a deleted row's current values cannot be read.
            /// </summary>
            protected override void OnRowDeleted(DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.UserRowDeleted != null)) {
                    this.UserRowDeleted(this, new UserRowChangeEvent(((UserRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Fires before the row is marked deleted, so handlers can still read its values
            /// through the typed getters.
            /// </summary>
            protected override void OnRowDeleting(DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.UserRowDeleting != null)) {
                    this.UserRowDeleting(this, new UserRowChangeEvent(((UserRow)(e.Row)), e.Action));
                }
            }
        }

        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public class UserRow : DataRow {
            
            /// <summary>
            /// Owning table, cached once at construction so each property can reach its column
            /// through the table's cached column fields.
            /// </summary>
            private UserDataTable tableUser;
            
            /// <summary>
            /// Internal, so rows are created only through the table's NewRowFromBuilder.
            /// </summary>
            internal UserRow(DataRowBuilder rb) : 
                    base(rb) {
                this.tableUser = ((UserDataTable)(this.Table));
            }

            /// <summary>
            /// Reads through the cached column. A DBNull value fails the cast with
            /// InvalidCastException, which is rethrown as StrongTypingException with the original
            /// as its inner exception. Check IsUserIdNull first to avoid the exception.
            /// </summary>
            public int UserId {
                get
                {
                    try {
                        return ((int)(this[this.tableUser.UserIdColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("Cannot get value UserId because it is DBNull.", e);
                    }
                }
                set
                {
                    // Assigns through the DataRow indexer, which converts the value to the column
                    // type, applies constraints and raises the row-changing and row-changed events
                    // when the row is attached.
                    this[this.tableUser.UserIdColumn] = value;
                }
            }
            
            /// <summary>
            /// True when the value is DBNull, for example on a row from NewUserRow before UserId is
            /// set.
            /// </summary>
            public bool IsUserIdNull() {
                return this.IsNull(this.tableUser.UserIdColumn);
            }
            
            /// <summary>
            /// Stores DBNull; the typed getter throws until a value is set again.
            /// </summary>
            public void SetUserIdNull() {
                this[this.tableUser.UserIdColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Same pattern as UserId. DBNull is the default, so a fresh row throws here until a
            /// name is set.
            /// </summary>
            public string UserName {
                get
                {
                    try {
                        return ((string)(this[this.tableUser.UserNameColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("Cannot get value UserName because it is DBNull.", e);
                    }
                }
                set
                {
                    // A string longer than the column's MaxLength of 255 is rejected with
                    // ArgumentException.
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
            /// The default is "", so a fresh row returns "" instead of throwing. This getter throws
            /// only after SetUserFullNameNull or when a DBNull arrives from a load or merge.
            /// </summary>
            public string UserFullName {
                get
                {
                    try {
                        return ((string)(this[this.tableUser.UserFullNameColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("Cannot get value UserFullName because it is DBNull.", e);
                    }
                }
                set
                {
                    // Limited by MaxLength 128 on the column.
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
            /// A fresh row holds DBNull, so this throws rather than returning false. Use
            /// IsUserCanLoginNull to tell an unset value from false.
            /// </summary>
            public bool UserCanLogin {
                get
                {
                    try {
                        return ((bool)(this[this.tableUser.UserCanLoginColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("Cannot get value UserCanLogin because it is DBNull.", e);
                    }
                }
                set
                {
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
            /// Returns the byte array stored in the row. DBNull, the default, gives
            /// StrongTypingException.
            /// </summary>
            public byte[] UserPassword {
                get
                {
                    try {
                        return ((byte[])(this[this.tableUser.UserPasswordColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("Cannot get value UserPassword because it is DBNull.", e);
                    }
                }
                set
                {
                    // Setting a byte array marks the row changed just like any other column value.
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
            /// DBNull default with no MaxLength, so any length of text is accepted and an unset
            /// comment throws on read.
            /// </summary>
            public string UserComment {
                get
                {
                    try {
                        return ((string)(this[this.tableUser.UserCommentColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("Cannot get value UserComment because it is DBNull.", e);
                    }
                }
                set
                {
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
            /// DBNull default. A DateTime cannot hold null, so an unset value throws rather than
            /// yielding DateTime.MinValue.
            /// </summary>
            public System.DateTime UserCreationDate {
                get
                {
                    try {
                        return ((System.DateTime)(this[this.tableUser.UserCreationDateColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("Cannot get value UserCreationDate because it is DBNull.", e);
                    }
                }
                set
                {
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
            /// The default is "", so a fresh row returns "" here; only an explicit null makes the
            /// getter throw.
            /// </summary>
            public string UserEmail {
                get
                {
                    try {
                        return ((string)(this[this.tableUser.UserEmailColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("Cannot get value UserEmail because it is DBNull.", e);
                    }
                }
                set
                {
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
            /// A fresh row holds DBNull, so this throws until a value is set; IsUserIsApprovedNull
            /// tells an unset value from false.
            /// </summary>
            public bool UserIsApproved {
                get
                {
                    try {
                        return ((bool)(this[this.tableUser.UserIsApprovedColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("Cannot get value UserIsApproved because it is DBNull.", e);
                    }
                }
                set
                {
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
            /// DBNull default; guard reads with IsUserLastActivityDateNull.
            /// </summary>
            public System.DateTime UserLastActivityDate {
                get
                {
                    try {
                        return ((System.DateTime)(this[this.tableUser.UserLastActivityDateColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("Cannot get value UserLastActivityDate because it is DBNull.", e);
                    }
                }
                set
                {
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
            /// DBNull default; an unset lockout date throws on read instead of returning a
            /// placeholder date.
            /// </summary>
            public System.DateTime UserLastLockoutDate {
                get
                {
                    try {
                        return ((System.DateTime)(this[this.tableUser.UserLastLockoutDateColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("Cannot get value UserLastLockoutDate because it is DBNull.", e);
                    }
                }
                set
                {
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
            /// DBNull default; guard reads with IsUserLastLoginDateNull.
            /// </summary>
            public System.DateTime UserLastLoginDate {
                get
                {
                    try {
                        return ((System.DateTime)(this[this.tableUser.UserLastLoginDateColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("Cannot get value UserLastLoginDate because it is DBNull.", e);
                    }
                }
                set
                {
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
            /// The default is "" and the column's MaxLength is 255, so a fresh row reads "" and
            /// longer text is rejected on set.
            /// </summary>
            public string UserPasswordQuestion {
                get
                {
                    try {
                        return ((string)(this[this.tableUser.UserPasswordQuestionColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("Cannot get value UserPasswordQuestion because it is DBNull.", e);
                    }
                }
                set
                {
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
            /// Byte-array value with a DBNull default; an unset answer throws StrongTypingException
            /// on read.
            /// </summary>
            public byte[] UserPasswordAnswer {
                get
                {
                    try {
                        return ((byte[])(this[this.tableUser.UserPasswordAnswerColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("Cannot get value UserPasswordAnswer because it is DBNull.", e);
                    }
                }
                set
                {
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
            /// DBNull default like the other date columns; guard reads with
            /// IsUserLastPasswordChangedDateNull.
            /// </summary>
            public System.DateTime UserLastPasswordChangedDate {
                get
                {
                    try {
                        return ((System.DateTime)(this[this.tableUser.UserLastPasswordChangedDateColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("Cannot get value UserLastPasswordChangedDate because it is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableUser.UserLastPasswordChangedDateColumn] = value;
                }
            }
            
            public bool IsUserLastPasswordChangedDateNull() {
                return this.IsNull(this.tableUser.UserLastPasswordChangedDateColumn);
            }
            
            /// <summary>
            /// Stores DBNull, after which the getter throws until a date is set again.
            /// </summary>
            public void SetUserLastPasswordChangedDateNull() {
                this[this.tableUser.UserLastPasswordChangedDateColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Provides data for the row changed event.
        ///</summary>
        public class UserRowChangeEvent : EventArgs {
            
            /// <summary>
            /// Row and action are fixed at construction; handlers read them through the read-only
            /// properties.
            /// </summary>
            private UserRow eventRow;

            private DataRowAction eventAction;

            public UserRowChangeEvent(UserRow row, DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            public UserRow Row {
                get
                {
                    return this.eventRow;
                }
            }
            
            /// <summary>
            /// The same DataRowAction as in the base event, for example Add when a row is first
            /// attached, Change after an edit, Delete when the row is marked deleted.
            /// </summary>
            public DataRowAction Action {
                get
                {
                    return this.eventAction;
                }
            }
        }
    }
}
