/*
 * Defines a typed ADO.NET DataSet with one table, RolePermission, whose seven columns hold role
 * and permission values, plus string metadata kept in extended properties. The constructor builds
 * the table through InitClass and InitClassBase. Every path that can replace tables or columns
 * then calls InitVars: Clone, XML reading, the serialization constructors, and removal from the
 * Tables or Relations collection. InitVars rebinds the cached table field by name and, through the
 * table's own InitVars, the cached column fields. Typed rows read and write through those cached
 * columns, so they must be bound before rows are used. Base row events are re-raised as typed
 * events that carry a RolePermissionRow.
 */
namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets
{
    using System;
    using System.Data;
    using System.Runtime.Serialization;
    using System.Xml;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.Xml.XPath;
    using System.ComponentModel;
    using Vallevan.EnterpriseLibrary.Security;

    /// <summary>
    /// The only table is reached through the RolePermission property, and its backing field has to
    /// be kept in step with base.Tables by InitVars whenever the collection's contents may have
    /// changed.
    /// </summary>
    [Serializable()]
    public class GetRolePermissionsDataSet : DataSet
    {
        /// <summary>
        /// Holds the table registered under the name "RolePermission" in base.Tables. It is null
        /// when a read or removal leaves no table of that name.
        /// </summary>
        private RolePermissionDataTable tableRolePermission;

        /// <summary>
        /// Content visibility lets designer serialization write the table's contents rather than a
        /// reference. The getter can return null after a read that brought no RolePermission table.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RolePermissionDataTable RolePermission
        {
            get
            {
                return this.tableRolePermission;
            }
        }

        /// <summary>
        /// Starts as ExcludeSchema, and the override below stores whatever is assigned without any
        /// check.
        /// </summary>
        private SchemaSerializationMode _schemaSerializationMode = System.Data.SchemaSerializationMode.ExcludeSchema;

        public GetRolePermissionsDataSet()
        {
            // BeginInit and EndInit bracket the build so the table and extended properties are
            // added as one initialisation step.
            this.BeginInit();
            this.InitClass();
            // One handler serves both collections, and SchemaChanged only acts on removals. For
            // example, removing the RolePermission table makes InitVars set the cached field to
            // null instead of leaving it pointing at the detached table.
            CollectionChangeEventHandler schemaChangedHandler1 = new CollectionChangeEventHandler(this.SchemaChanged);
            base.Tables.CollectionChanged += schemaChangedHandler1;
            base.Relations.CollectionChanged += schemaChangedHandler1;
            this.EndInit();
        }
        
        /// <summary>
        /// Base DataSet serialization reads this value to decide whether schema travels with the
        /// data.
        /// </summary>
        public override SchemaSerializationMode SchemaSerializationMode
        {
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
        /// Hidden from designer serialization because the tables are rebuilt by the class itself;
        /// the getter simply passes through to the base collection.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DataTableCollection Tables
        {
            get
            {
                return base.Tables;
            }
        }
        
        /// <summary>
        /// Hidden for the same reason as Tables; the base collection is returned unchanged.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DataRelationCollection Relations
        {
            get
            {
                return base.Relations;
            }
        }
 
        /// <summary>
        /// DefaultValue(true) tells designers which value need not be persisted; reads and writes
        /// go straight to the base property.
        /// </summary>
        [DefaultValue(true)]
        public new bool EnforceConstraints
        {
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
        /// A base DataSet hook that rebuilds only the schema part (name, namespace and table)
        /// through InitClassBase. It does not add the extended properties that InitClass adds.
        /// </summary>
        protected override void InitializeDerivedDataSet()
        {
            this.BeginInit();
            this.InitClassBase();
            this.EndInit();
        }
        
        /// <summary>
        /// base.Clone copies the schema without rows, giving new table and column objects. InitVars
        /// makes the clone's cached field point at the table the clone actually holds.
        /// </summary>
        public override DataSet Clone()
        {
            GetRolePermissionsDataSet cln = ((GetRolePermissionsDataSet)(base.Clone()));
            cln.InitVars();
            return cln;
        }

        /// <summary>
        /// Returning false keeps designer code generation from writing the tables, since the
        /// constructor already creates them.
        /// </summary>
        protected override bool ShouldSerializeTables()
        {
            return false;
        }

        /// <summary>
        /// Relations are likewise not persisted by designers; this class defines none of its own.
        /// </summary>
        protected override bool ShouldSerializeRelations()
        {
            return false;
        }
        
        /// <summary>
        /// The component model finds ShouldSerialize plus the property name by convention, so this
        /// false keeps the RolePermission property out of designer output.
        /// </summary>
        private bool ShouldSerializeRolePermission()
        {
            return false;
        }

        /// <summary>
        /// Handles DataSet XML deserialization in two ways, chosen by whether the incoming XML
        /// carries its own schema.
        /// </summary>
        protected override void ReadXmlSerializable(XmlReader reader)
        {
            if ((this.DetermineSchemaSerializationMode(reader) == System.Data.SchemaSerializationMode.IncludeSchema))
            {
                // Reset clears the constructor-built table and properties so the incoming schema
                // does not collide with them.
                this.Reset();
                // The XML is read into an untyped DataSet first, so its schema can be applied to a
                // typed table afterwards.
                System.Data.DataSet ds = new System.Data.DataSet();
                ds.ReadXml(reader);
                if ((ds.Tables["RolePermission"] != null))
                {
                    // The copy constructor copies only the table name and settings, not columns,
                    // so this table starts empty and gets its columns from the Merge below.
                    base.Tables.Add(new RolePermissionDataTable(ds.Tables["RolePermission"]));
                }
                this.DataSetName = ds.DataSetName;
                this.Prefix = ds.Prefix;
                this.Namespace = ds.Namespace;
                this.Locale = ds.Locale;
                this.CaseSensitive = ds.CaseSensitive;
                this.EnforceConstraints = ds.EnforceConstraints;
                // Merge with MissingSchemaAction.Add adds the columns the typed table lacks, plus
                // any other tables, and then copies the rows; preserveChanges false lets incoming
                // values win.
                this.Merge(ds, false, System.Data.MissingSchemaAction.Add);
                // Rebinding is required because the table is a new object and the copy constructor
                // left its column fields null; without this, typed row access would use stale or
                // null columns.
                this.InitVars();
            }
            else
            {
                // The extended properties added by InitClass are set aside while reading and put
                // back afterwards for any key the reader did not bring in.
                PropertyCollection savedProperties = ((PropertyCollection)(this.ExtendedProperties.Clone()));
                this.ExtendedProperties.Clear();
                this.ReadXml(reader);
                // A key present both in the saved set and in the XML keeps the value that was
                // read, because saved entries are only added for keys the reader did not supply.
                // For example, an incoming ObjectType entry survives and the saved one is dropped.
                foreach (System.Collections.DictionaryEntry entry in savedProperties)
                {
                    if (!this.ExtendedProperties.ContainsKey(entry.Key))
                    {
                        this.ExtendedProperties.Add(entry.Key, entry.Value);
                    }
                }
                // ReadXml may have added tables or columns, so the cached references are rebound
                // afterwards.
                this.InitVars();
            }
        }

        /// <summary>
        /// Produces the dataset's schema as an XmlSchema object by writing it to memory and parsing
        /// it back.
        /// </summary>
        protected override System.Xml.Schema.XmlSchema GetSchemaSerializable()
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            this.WriteXmlSchema(new XmlTextWriter(stream, null));
            // The stream must be rewound after writing, or the reader would start at the end and
            // find no schema.
            stream.Position = 0;
            return System.Xml.Schema.XmlSchema.Read(new XmlTextReader(stream), null);
        }

        /// <summary>
        /// Shorthand that also rebinds the table's column fields.
        /// </summary>
        internal void InitVars()
        {
            this.InitVars(true);
        }

        /// <summary>
        /// Looks the table up by name. A missing table yields null, while a table of that name that
        /// is not a RolePermissionDataTable makes the cast throw InvalidCastException. The false
        /// argument is used on the binary path, where the table's own serialization constructor has
        /// already bound its columns.
        /// </summary>
        internal void InitVars(bool initTable)
        {
            this.tableRolePermission = ((RolePermissionDataTable)(base.Tables["RolePermission"]));
            if ((initTable == true))
            {
                if ((this.tableRolePermission != null))
                {
                    this.tableRolePermission.InitVars();
                }
            }
            // Every rebind switches the remoting format to Binary, so any dataset that has passed
            // through InitVars serializes in binary form.
            this.RemotingFormat = System.Data.SerializationFormat.Binary;
        }

        /// <summary>
        /// Additions are ignored; only a removal from Tables or Relations triggers a rebind of the
        /// cached references.
        /// </summary>
        private void SchemaChanged(object sender, CollectionChangeEventArgs e)
        {
            if ((e.Action == System.ComponentModel.CollectionChangeAction.Remove))
            {
                this.InitVars();
            }
        }
      
        /// <summary>
        /// Hides the base static member. Each call creates a fresh dataset, adds its schema to the
        /// given set, and returns a complex type holding a single wildcard element in the dataset's
        /// namespace.
        /// </summary>
        public new static XmlSchemaComplexType GetTypedDataSetSchema(XmlSchemaSet xs)
        {
            GetRolePermissionsDataSet ds = new GetRolePermissionsDataSet();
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
        /// Passing false as constructSchema leaves the schema to this constructor, which rebuilds
        /// it in one of three ways: binary data, XML with included schema, or XML without it.
        /// </summary>
        protected GetRolePermissionsDataSet(SerializationInfo info, StreamingContext context) : 
                base(info, context, false)
        {
            // In binary form the base has already restored the tables, including the typed table
            // through its own serialization constructor. So only the dataset field is rebound, the
            // handlers are attached, and the constructor returns early.
            if ((this.IsBinarySerialized(info, context) == true))
            {
                this.InitVars(false);
                CollectionChangeEventHandler schemaChangedHandler1 = new CollectionChangeEventHandler(this.SchemaChanged);
                this.Tables.CollectionChanged += schemaChangedHandler1;
                this.Relations.CollectionChanged += schemaChangedHandler1;
                return;
            }
            // Holds the schema text that the serializing side stored under the key "XmlSchema".
            string strSchema = ((string)(info.GetValue("XmlSchema", typeof(string))));
            if ((this.DetermineSchemaSerializationMode(info, context) == SchemaSerializationMode.IncludeSchema))
            {
                System.Data.DataSet ds = new System.Data.DataSet();
                // Only the schema is read here; the rows arrive later through
                // GetSerializationData.
                ds.ReadXmlSchema(new XmlTextReader(new System.IO.StringReader(strSchema)));
                if ((ds.Tables["RolePermission"] != null))
                {
                    // As in ReadXmlSerializable, the typed table starts with settings only, and
                    // Merge supplies the columns.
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
            else
            {
                this.ReadXmlSchema(new XmlTextReader(new System.IO.StringReader(strSchema)));
            }
            // Loads the row data into the tables that now exist, so a schema must be in place
            // first.
            this.GetSerializationData(info, context);
            // The handlers are attached last, after the schema has been built and loaded.
            CollectionChangeEventHandler schemaChangedHandler = new CollectionChangeEventHandler(this.SchemaChanged);
            base.Tables.CollectionChanged += schemaChangedHandler;
            Relations.CollectionChanged += schemaChangedHandler;
        }

        /// <summary>
        /// Must run once, on a dataset without this table or these keys. ExtendedProperties is a
        /// Hashtable-based collection whose Add throws ArgumentException on a duplicate key, and a
        /// second table of the same name would also be rejected.
        /// </summary>
        private void InitClass()
        {
            this.InitClassBase();
            this.ExtendedProperties.Add("DataAdapterName", "GetRolePermissionsDataAdapter");
            this.ExtendedProperties.Add("Vallevan.PermissionBaseId", "8");
            this.ExtendedProperties.Add("DataSetName", "RolePermissionDataSet");
            this.ExtendedProperties.Add("DataAdapterInterfaceName", "IGetRolePermissionsDataAdapter");
            this.ExtendedProperties.Add("ObjectName", "GetRolePermissions");
            this.ExtendedProperties.Add("ObjectDescription", "GetRolePermissions");
            this.ExtendedProperties.Add("ObjectType", "DataProvider");
            this.ExtendedProperties.Add("ObjectPath", "\\Security\\Design");
            this.ExtendedProperties.Add("NameSpace", "Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.SqlServer");
            this.ExtendedProperties.Add("DataChangeFrequency", "PrettyOften");
            this.ExtendedProperties.Add("CachePriority", "Medium");
            this.ExtendedProperties.Add("DefaultBusinessComponent", "RolePermission");
            this.ExtendedProperties.Add("Vallevan.BCForNewOption", "");
            this.ExtendedProperties.Add("Vallevan.DescriptionAttribute", "");
            this.ExtendedProperties.Add("Vallevan.LowCardinality", "False");
        }

        /// <summary>
        /// Shared by the constructor and InitializeDerivedDataSet. It sets the name and namespace,
        /// creates the typed table (which builds its columns), adds it, and keeps the reference in
        /// the cached field.
        /// </summary>
        private void InitClassBase()
        {
            this.DataSetName = "GetRolePermissionsDataSet";
            this.Namespace = "http://www.tempuri.org/GetRolePermissions";
            this.tableRolePermission = new RolePermissionDataTable();
            base.Tables.Add(this.tableRolePermission);
        }

        /// <summary>
        /// Typed table whose column fields are cached for row access. Enumerating it yields the
        /// rows of its Rows collection.
        /// </summary>
        [Serializable()]
        public class RolePermissionDataTable : DataTable, System.Collections.IEnumerable
        {
            /// <summary>
            /// Each column field is set by InitClass when the column is built, or by InitVars when
            /// it is looked up by name; a column missing from Columns leaves its field null.
            /// </summary>
            private DataColumn columnRoleName;
            private DataColumn columnPermissionId;
            private DataColumn columnRoleId;
            private DataColumn columnVallevanObjectName;
            private DataColumn columnPermissionScope;
            private DataColumn columnPermissionTypeDescription;
            private DataColumn columnPermissionName;
            
            /// <summary>
            /// These four events fire after the base table's own events, from the OnRow overrides
            /// at the end of the class.
            /// </summary>
            public event RolePermissionRowChangeEventHandler RolePermissionRowChanged;
            
            public event RolePermissionRowChangeEventHandler RolePermissionRowChanging;
            
            public event RolePermissionRowChangeEventHandler RolePermissionRowDeleted;
            
            public event RolePermissionRowChangeEventHandler RolePermissionRowDeleting;

            /// <summary>
            /// The table name is set before the columns are built, so that the typed dataset can
            /// find the table under "RolePermission".
            /// </summary>
            public RolePermissionDataTable()
            {
                this.TableName = "RolePermission";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            /// <summary>
            /// Copies only the table name and settings, not columns or rows. The source must belong
            /// to a DataSet, because each setting is compared with that DataSet's value. A setting
            /// is copied only when it differs from the source's dataset. For example, CaseSensitive
            /// false on both the source and its dataset is not copied, so this table keeps
            /// following whichever dataset it joins.
            /// </summary>
            internal RolePermissionDataTable(DataTable table)
            {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive))
                {
                    this.CaseSensitive = table.CaseSensitive;
                }
                // Locales are compared through ToString, their culture names, rather than by
                // reference.
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString()))
                {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace))
                {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            /// <summary>
            /// Counts every entry in Rows, including rows marked Deleted that have not yet been
            /// accepted. Browsable(false) hides it from property grids.
            /// </summary>
            [Browsable(false)]
            public int Count
            {
                get
                {
                    return this.Rows.Count;
                }
            }
 
            /// <summary>
            /// Casts the row at that position. An index outside 0 to Count-1 makes the Rows indexer
            /// throw.
            /// </summary>
            public RolePermissionRow this[int index]
            {
                get
                {
                    return ((RolePermissionRow)(this.Rows[index]));
                }
            }
 
            /// <summary>
            /// Enumerates the same row objects, typed as object, so foreach callers must cast to
            /// RolePermissionRow.
            /// </summary>
            public virtual System.Collections.IEnumerator GetEnumerator()
            {
                return this.Rows.GetEnumerator();
            }

            /// <summary>
            /// The base clone yields a new table built through CreateInstance. InitVars points the
            /// clone's column fields at the columns the clone actually holds.
            /// </summary>
            public override DataTable Clone()
            {
                RolePermissionDataTable cln = ((RolePermissionDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            /// <summary>
            /// The base class calls this whenever it needs a new instance of the same table type,
            /// such as during Clone, so the result stays typed.
            /// </summary>
            protected override DataTable CreateInstance()
            {
                return new RolePermissionDataTable();
            }
 
            /// <summary>
            /// The row must be a detached row created by this table, for example through
            /// NewRolePermissionRow; a row that belongs to another table is rejected by Rows.Add.
            /// </summary>
            public void AddRolePermissionRow(RolePermissionRow row)
            {
                this.Rows.Add(row);
            }
            
            /// <summary>
            /// The cast holds because NewRow goes through NewRowFromBuilder below. The row stays
            /// detached, with every column at its DBNull default, until it is added.
            /// </summary>
            public RolePermissionRow NewRolePermissionRow()
            {
                return ((RolePermissionRow)(this.NewRow()));
            }            

            /// <summary>
            /// Every row this table creates comes from here, including rows made by Merge or by
            /// loading data, so each row's constructor can cache this table.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new RolePermissionRow(builder);
            }
            
            /// <summary>
            /// The base class uses this type when it creates row arrays for this table.
            /// </summary>
            protected override System.Type GetRowType()
            {
                return typeof(RolePermissionRow);
            }
 
            /// <summary>
            /// Rows.Remove takes the row out at once rather than marking it Deleted, so no deleted
            /// row remains for a later update to act on.
            /// </summary>
            public void RemoveRolePermissionRow(RolePermissionRow row)
            {
                this.Rows.Remove(row);
            }
  
            /// <summary>
            /// Builds the schema type that describes this table when it is exported on its own. The
            /// type holds any number of lax XML Schema elements followed by one required DataSet
            /// diffgram element, and two fixed attributes for the namespace and the table type
            /// name. It also adds the whole dataset schema to the given set.
            /// </summary>
            public static XmlSchemaComplexType GetTypedTableSchema(XmlSchemaSet xs)
            {
                XmlSchemaComplexType type = new XmlSchemaComplexType();
                XmlSchemaSequence sequence = new XmlSchemaSequence();
                GetRolePermissionsDataSet ds = new GetRolePermissionsDataSet();
                xs.Add(ds.GetSchemaSerializable());
                XmlSchemaAny any1 = new XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                any1.MinOccurs = new decimal(0);
                // decimal.MaxValue is the XmlSchema object model's way of writing an unbounded
                // maxOccurs.
                any1.MaxOccurs = decimal.MaxValue;
                any1.ProcessContents = XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any1);
                XmlSchemaAny any2 = new XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                // MinOccurs 1 makes the diffgram element required, unlike the optional schema
                // elements before it.
                any2.MinOccurs = new decimal(1);
                any2.ProcessContents = XmlSchemaContentProcessing.Lax;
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
            /// The base constructor restores the columns and rows, but InitClass does not run on
            /// this path, so InitVars must bind the column fields by name.
            /// </summary>
            protected RolePermissionDataTable(SerializationInfo info, StreamingContext context) : 
                    base(info, context)
            {
                this.InitVars();
            }
            
            /// <summary>
            /// Each column property returns a cached field, which is null when the last InitVars
            /// found no column of that name.
            /// </summary>
            public DataColumn RoleNameColumn
            {
                get
                {
                    return this.columnRoleName;
                }
            }
 
            public DataColumn PermissionIdColumn
            {
                get
                {
                    return this.columnPermissionId;
                }
            }
 
            public DataColumn RoleIdColumn
            {
                get
                {
                    return this.columnRoleId;
                }
            }
 
            public DataColumn VallevanObjectNameColumn
            {
                get
                {
                    return this.columnVallevanObjectName;
                }
            }
 
            public DataColumn PermissionScopeColumn
            {
                get
                {
                    return this.columnPermissionScope;
                }
            }
 
            public DataColumn PermissionTypeDescriptionColumn
            {
                get
                {
                    return this.columnPermissionTypeDescription;
                }
            }
 
            public DataColumn PermissionNameColumn
            {
                get
                {
                    return this.columnPermissionName;
                }
            }

            /// <summary>
            /// Values must follow the column order set in InitClass: RoleName, PermissionId,
            /// RoleId, VallevanObjectName, PermissionScope, PermissionTypeDescription,
            /// PermissionName.
            /// </summary>
            public RolePermissionRow AddRolePermissionRow(
                        string roleName, 
                        int permissionId, 
                        int roleId, 
                        string vallevanObjectName, 
                        PermissionScopeEnum permissionScope, 
                        string permissionTypeDescription, 
                        string permissionName)
            {
                // NewRow yields a detached RolePermissionRow with all defaults, and ItemArray then
                // overwrites all seven values in position order.
                RolePermissionRow rowRolePermissionRow = ((RolePermissionRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        roleName,
                        permissionId,
                        roleId,
                        vallevanObjectName,
                        permissionScope,
                        permissionTypeDescription,
                        permissionName};
                rowRolePermissionRow.ItemArray = columnValuesArray;
                // Adding the row marks it Added and raises the changing and changed events, typed
                // ones included.
                this.Rows.Add(rowRolePermissionRow);
                return rowRolePermissionRow;
            }
            
            /// <summary>
            /// Lookup is by column name, so renaming a column in InitClass without changing the
            /// string here would leave that field null.
            /// </summary>
            internal void InitVars()
            {
                this.columnRoleName = base.Columns["RoleName"];
                this.columnPermissionId = base.Columns["PermissionId"];
                this.columnRoleId = base.Columns["RoleId"];
                this.columnVallevanObjectName = base.Columns["VallevanObjectName"];
                this.columnPermissionScope = base.Columns["PermissionScope"];
                this.columnPermissionTypeDescription = base.Columns["PermissionTypeDescription"];
                this.columnPermissionName = base.Columns["PermissionName"];
            }
            
            /// <summary>
            /// Builds the seven columns in a fixed order that defines ItemArray positions. It can
            /// only run once per table, because adding a second column with the same name throws.
            /// Each column defaults to DBNull, so a new row reads as null until assigned. Entries
            /// such as AllowDBNulls and ReadOnly are only extended-property strings; the
            /// DataColumn's own AllowDBNull and ReadOnly keep their defaults, so the table itself
            /// accepts nulls and writes in these columns.
            /// </summary>
            public void InitClass()
            {
                this.columnRoleName = new DataColumn("RoleName", typeof(string), "", System.Data.MappingType.Element);
                this.columnRoleName.Caption = "Role Name";
                // MaxLength 255 makes the table reject longer strings in this column; the Length
                // entry below is only metadata.
                this.columnRoleName.MaxLength = 255;
                this.columnRoleName.DefaultValue = System.Convert.DBNull;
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
                this.columnRoleName.ExtendedProperties.Add("IsInReader", "true");
                this.columnRoleName.ExtendedProperties.Add("Vallevan.Casing", "sentencecase");
                this.columnRoleName.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnRoleName.ExtendedProperties.Add("Vallevan.InternalName", "RoleName");
                base.Columns.Add(this.columnRoleName);
                // PermissionId stores int values, so the typed getter unboxes it directly.
                this.columnPermissionId = new DataColumn("PermissionId", typeof(int), "", System.Data.MappingType.Element);
                this.columnPermissionId.Caption = "Permission Id";
                this.columnPermissionId.DefaultValue = System.Convert.DBNull;
                this.columnPermissionId.ExtendedProperties.Add("Vallevan.IsDescription", "false");
                this.columnPermissionId.ExtendedProperties.Add("Vallevan.IsVisibleOnForm", "true");
                this.columnPermissionId.ExtendedProperties.Add("Vallevan.IsVisibleOnWorkWith", "true");
                this.columnPermissionId.ExtendedProperties.Add("IsKey", "false");
                this.columnPermissionId.ExtendedProperties.Add("ReadOnly", "true");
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
                this.columnRoleId = new DataColumn("RoleId", typeof(int), "", System.Data.MappingType.Element);
                this.columnRoleId.Caption = "Role";
                this.columnRoleId.DefaultValue = System.Convert.DBNull;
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
                this.columnRoleId.ExtendedProperties.Add("IsInReader", "true");
                this.columnRoleId.ExtendedProperties.Add("Vallevan.Casing", "default");
                this.columnRoleId.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnRoleId.ExtendedProperties.Add("Vallevan.InternalName", "RoleId");
                base.Columns.Add(this.columnRoleId);
                this.columnVallevanObjectName = new DataColumn("VallevanObjectName", typeof(string), "", System.Data.MappingType.Element);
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
                // The scope is stored as a plain int column, and the typed row converts it to and
                // from PermissionScopeEnum.
                this.columnPermissionScope = new DataColumn("PermissionScope", typeof(int), "", System.Data.MappingType.Element);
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
                this.columnPermissionTypeDescription = new DataColumn("PermissionTypeDescription", typeof(string), "", System.Data.MappingType.Element);
                this.columnPermissionTypeDescription.Caption = "Permission Type Description";
                // This column's limit is 50 characters, shorter than the other string columns.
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
                this.columnPermissionName = new DataColumn("PermissionName", typeof(string), "", System.Data.MappingType.Element);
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
                // These are table-level metadata entries, separate from the per-column ones added
                // above.
                this.ExtendedProperties.Add("ParentLvl", "");
                this.ExtendedProperties.Add("LevelName", "GetRolePermissions");
                this.ExtendedProperties.Add("Description", "RolePermission");
                this.ExtendedProperties.Add("HasOrder", "false");
                this.ExtendedProperties.Add("OrderAttributes", "");
                this.ExtendedProperties.Add("Vallevan.NumberOfRows", "0");
            }

            /// <summary>
            /// The base handlers run first, then the typed event gets the same row cast to
            /// RolePermissionRow along with the same action.
            /// </summary>
            protected override void OnRowChanged(DataRowChangeEventArgs e)
            {
                base.OnRowChanged(e);
                if ((this.RolePermissionRowChanged != null))
                {
                    this.RolePermissionRowChanged(this, new RolePermissionRowChangeEvent(((RolePermissionRow)(e.Row)), e.Action));
                }
            }
  
            /// <summary>
            /// A handler that throws here aborts the change, as with the base RowChanging event;
            /// the typed event is raised after the base handlers.
            /// </summary>
            protected override void OnRowChanging(DataRowChangeEventArgs e)
            {
                base.OnRowChanging(e);
                if ((this.RolePermissionRowChanging != null))
                {
                    this.RolePermissionRowChanging(this, new RolePermissionRowChangeEvent(((RolePermissionRow)(e.Row)), e.Action));
                }
            }
  
            /// <summary>
            /// Raised after the base Deleted event, with the row already in the Deleted state.
            /// </summary>
            protected override void OnRowDeleted(DataRowChangeEventArgs e)
            {
                base.OnRowDeleted(e);
                if ((this.RolePermissionRowDeleted != null))
                {
                    this.RolePermissionRowDeleted(this, new RolePermissionRowChangeEvent(((RolePermissionRow)(e.Row)), e.Action));
                }
            }
 
            /// <summary>
            /// Raised before deletion completes, after the base Deleting handlers.
            /// </summary>
            protected override void OnRowDeleting(DataRowChangeEventArgs e)
            {
                base.OnRowDeleting(e);
                if ((this.RolePermissionRowDeleting != null))
                {
                    this.RolePermissionRowDeleting(this, new RolePermissionRowChangeEvent(((RolePermissionRow)(e.Row)), e.Action));
                }
            }
        }
 
        /// <summary>
        /// Typed row with a getter and setter for each column, plus a null test and a null setter
        /// for each. Getters throw StrongTypingException for a DBNull value, so callers should
        /// check the matching IsNull method first.
        /// </summary>
        public class RolePermissionRow : DataRow
        {
            private RolePermissionDataTable tableRolePermission;
            
            internal RolePermissionRow(DataRowBuilder rb) : 
                    base(rb)
            {
                // Rows are only created through the table's NewRowFromBuilder, so this cast holds.
                // The cached table supplies the column objects for every accessor.
                this.tableRolePermission = ((RolePermissionDataTable)(this.Table));
            }

            public string RoleName
            {
                get
                {
                    try
                    {
                        // A DBNull value fails the string cast with InvalidCastException, which is
                        // rethrown as StrongTypingException keeping the original as its inner
                        // exception.
                        return ((string)(this[this.tableRolePermission.RoleNameColumn]));
                    }
                    catch (System.InvalidCastException e)
                    {
                        throw new StrongTypingException("Cannot get value RoleName because it is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableRolePermission.RoleNameColumn] = value;
                }
            }
            
            public bool IsRoleNameNull()
            {
                return this.IsNull(this.tableRolePermission.RoleNameColumn);
            }

            public void SetRoleNameNull()
            {
                // Writing DBNull is the only way to clear a value; the typed setters take non-null
                // values of the column type.
                this[this.tableRolePermission.RoleNameColumn] = System.Convert.DBNull;
            }

            public int PermissionId
            {
                get
                {
                    try
                    {
                        // Unboxing DBNull to int fails the same way, so a new row's PermissionId
                        // throws until a value is set.
                        return ((int)(this[this.tableRolePermission.PermissionIdColumn]));
                    }
                    catch (System.InvalidCastException e)
                    {
                        throw new StrongTypingException("Cannot get value PermissionId because it is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableRolePermission.PermissionIdColumn] = value;
                }
            }
            
            public bool IsPermissionIdNull()
            {
                return this.IsNull(this.tableRolePermission.PermissionIdColumn);
            }
            
            public void SetPermissionIdNull()
            {
                this[this.tableRolePermission.PermissionIdColumn] = System.Convert.DBNull;
            }

            public int RoleId
            {
                get
                {
                    try
                    {
                        return ((int)(this[this.tableRolePermission.RoleIdColumn]));
                    }
                    catch (System.InvalidCastException e)
                    {
                        throw new StrongTypingException("Cannot get value RoleId because it is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableRolePermission.RoleIdColumn] = value;
                }
            }
            
            public bool IsRoleIdNull()
            {
                return this.IsNull(this.tableRolePermission.RoleIdColumn);
            }
            
            public void SetRoleIdNull()
            {
                this[this.tableRolePermission.RoleIdColumn] = System.Convert.DBNull;
            }

            public string VallevanObjectName
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tableRolePermission.VallevanObjectNameColumn]));
                    }
                    catch (System.InvalidCastException e)
                    {
                        throw new StrongTypingException("Cannot get value VallevanObjectName because it is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableRolePermission.VallevanObjectNameColumn] = value;
                }
            }
            
            public bool IsVallevanObjectNameNull()
            {
                return this.IsNull(this.tableRolePermission.VallevanObjectNameColumn);
            }
            public void SetVallevanObjectNameNull()
            {
                this[this.tableRolePermission.VallevanObjectNameColumn] = System.Convert.DBNull;
            }

            public PermissionScopeEnum PermissionScope
            {
                get
                {
                    try
                    {
                        // The stored int is unboxed and then converted to the enum without any
                        // range check. A stored 99, for example, comes back as
                        // (PermissionScopeEnum)99 even if no member has that value.
                        return ((PermissionScopeEnum)(int)(this[this.tableRolePermission.PermissionScopeColumn]));
                    }
                    catch (System.InvalidCastException e)
                    {
                        throw new StrongTypingException("Cannot get value PermissionScope because it is DBNull.", e);
                    }
                }
                set
                {
                    // The enum is stored as its int value, to match the column's int type.
                    this[this.tableRolePermission.PermissionScopeColumn] = ((int)(value));
                }
            }
            
            public bool IsPermissionScopeNull()
            {
                return this.IsNull(this.tableRolePermission.PermissionScopeColumn);
            }
            
            public void SetPermissionScopeNull()
            {
                this[this.tableRolePermission.PermissionScopeColumn] = System.Convert.DBNull;
            }

            public string PermissionTypeDescription
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tableRolePermission.PermissionTypeDescriptionColumn]));
                    }
                    catch (System.InvalidCastException e)
                    {
                        throw new StrongTypingException("Cannot get value PermissionTypeDescription because it is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableRolePermission.PermissionTypeDescriptionColumn] = value;
                }
            }
            
            public bool IsPermissionTypeDescriptionNull()
            {
                return this.IsNull(this.tableRolePermission.PermissionTypeDescriptionColumn);
            }
            
            public void SetPermissionTypeDescriptionNull()
            {
                this[this.tableRolePermission.PermissionTypeDescriptionColumn] = System.Convert.DBNull;
            }

            public string PermissionName
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tableRolePermission.PermissionNameColumn]));
                    }
                    catch (System.InvalidCastException e)
                    {
                        throw new StrongTypingException("Cannot get value PermissionName because it is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableRolePermission.PermissionNameColumn] = value;
                }
            }
            
            public bool IsPermissionNameNull()
            {
                return this.IsNull(this.tableRolePermission.PermissionNameColumn);
            }
            
            public void SetPermissionNameNull()
            {
                this[this.tableRolePermission.PermissionNameColumn] = System.Convert.DBNull;
            }
        }

        /// <summary>
        /// Event data for the typed row events, holding the row and the action that the base event
        /// reported.
        /// </summary>
        public class RolePermissionRowChangeEvent : System.EventArgs
        {
            private RolePermissionRow eventRow;
            private DataRowAction eventAction;

            public RolePermissionRowChangeEvent(RolePermissionRow row, DataRowAction action)
            {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            public RolePermissionRow Row
            {
                get
                {
                    return this.eventRow;
                }
            }
 
            public DataRowAction Action
            {
                get
                {
                    return this.eventAction;
                }
            }
        }

        /// <summary>
        /// Signature shared by the four typed row events of RolePermissionDataTable.
        /// </summary>
        public delegate void RolePermissionRowChangeEventHandler(object sender, RolePermissionRowChangeEvent e);
    }
}
