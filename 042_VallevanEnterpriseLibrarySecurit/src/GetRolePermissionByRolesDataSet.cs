/*
 * Holds the rows returned by a role-permission lookup as a typed DataSet with one table,
 * RolePermission, which has seven columns. The dataset constructor builds the table through
 * InitClassBase and then adds dataset-level metadata in InitClass. The table's InitClass creates
 * the columns and caches them in fields, and the typed row class reads and writes its cells
 * through those fields. When the schema is rebuilt elsewhere (Clone, ReadXmlSerializable,
 * deserialization or removing a table), InitVars must run to re-bind those fields by name. Row
 * changes reach the base DataTable hooks, which forward them to typed events carrying a
 * RolePermissionRow.
 */
namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets
{
    using System; 
    using System.Data; 
    using System.Xml; 
    using System.Runtime.Serialization; 

    ///<summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    [global::System.Serializable()]
    public class GetRolePermissionByRolesDataSet : DataSet {

        /// <summary>
        /// Typed table of RolePermission rows. Its column fields are set by InitClass when the
        /// table is built fresh, and by InitVars when the columns already exist. The typed row
        /// properties read through those fields, so typed reads depend on them being bound.
        /// </summary>
        [System.Serializable()]
        public class RolePermissionDataTable : DataTable, System.Collections.IEnumerable {
        
            /// <summary>
            /// The seven column fields are null until InitClass or InitVars assigns them, and each
            /// typed row accessor reaches its cell through the matching field.
            /// </summary>
            private DataColumn columnRoleId;
            
            private DataColumn columnPermissionId;
            
            private DataColumn columnVallevanObjectName;
            
            private DataColumn columnPermissionName;
            
            private DataColumn columnPermissionScope;

            private DataColumn columnPermissionTypeDescription;
            
            private DataColumn columnRoleName;
            

            ///<summary>
            ///Constructs a new named DataTable.
            ///</summary>
            ///<remarks>Name is "RolePermission"</remarks>
            public RolePermissionDataTable() {
                // The name is set first because the dataset's InitVars and the XML read paths find
                // this table by the name "RolePermission". InitClass runs inside the table's
                // BeginInit/EndInit bracket.
                this.TableName = "RolePermission";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            ///<summary>
            ///Constructs a new named DataTable with the same data as the DataTable given.
            ///</summary>
            ///<param name="table">the data to copy</param>
            internal RolePermissionDataTable(DataTable table) {
                // Copies only table-level settings, not columns or rows. The caller adds the
                // result to the dataset and then merges the source with missing schema added, so
                // the columns and data arrive afterwards and InitVars binds them. Case
                // sensitivity, locale and namespace are copied only where the source table differs
                // from its own dataset; otherwise the new table takes them from the dataset it
                // joins.
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                // Locales are compared by their string form, so two distinct CultureInfo objects
                // for the same culture count as equal and nothing is copied.
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                // Prefix and MinimumCapacity are copied every time, with no comparison against the
                // dataset.
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            /// <summary>
            /// Counts Rows, which still holds rows marked Deleted until AcceptChanges, so a deleted
            /// but unaccepted row is included. Browsable(false) hides the property from property
            /// grids.
            /// </summary>
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            /// <summary>
            /// Casts the row at the given position. An index outside 0 to Count-1 makes the Rows
            /// indexer throw IndexOutOfRangeException before the cast.
            /// </summary>
            public RolePermissionRow this[int index] {
                get {
                    return ((RolePermissionRow)(this.Rows[index]));
                }
            }
			
			/// <summary>
			/// Backing delegates for the four typed row events. Each stays null while it has no
			/// subscribers, and the On* overrides test for null before invoking.
			/// </summary>
			private RolePermissionRowChangeEventHandler rolePermissionRowChangedHandler;
			private RolePermissionRowChangeEventHandler rolePermissionRowChangingHandler;
			private RolePermissionRowChangeEventHandler rolePermissionRowDeletedHandler;
			private RolePermissionRowChangeEventHandler rolePermissionRowDeletingHandler;

            /// <summary>
            /// Add and remove are marked Synchronized, so they lock on this table instance.
            /// Delegate.Combine and Remove build a new delegate each time, and removing a handler
            /// that was never added leaves the list unchanged.
            /// </summary>
            public event RolePermissionRowChangeEventHandler RolePermissionRowChanged {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.rolePermissionRowChangedHandler = (RolePermissionRowChangeEventHandler)System.Delegate.Combine(this.rolePermissionRowChangedHandler, value);
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.rolePermissionRowChangedHandler = (RolePermissionRowChangeEventHandler)System.Delegate.Remove(this.rolePermissionRowChangedHandler, value);
                }
            }

			public event RolePermissionRowChangeEventHandler RolePermissionRowChanging {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.rolePermissionRowChangingHandler = (RolePermissionRowChangeEventHandler)System.Delegate.Combine(this.rolePermissionRowChangingHandler, value);
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.rolePermissionRowChangingHandler = (RolePermissionRowChangeEventHandler)System.Delegate.Remove(this.rolePermissionRowChangingHandler, value);
                }
            }

			public event RolePermissionRowChangeEventHandler RolePermissionRowDeleted {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.rolePermissionRowDeletedHandler = (RolePermissionRowChangeEventHandler)System.Delegate.Combine(this.rolePermissionRowDeletedHandler, value);
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.rolePermissionRowDeletedHandler = (RolePermissionRowChangeEventHandler)System.Delegate.Remove(this.rolePermissionRowDeletedHandler, value);
                }
            }

			public event RolePermissionRowChangeEventHandler RolePermissionRowDeleting {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add {
                    this.rolePermissionRowDeletingHandler = (RolePermissionRowChangeEventHandler)System.Delegate.Combine(this.rolePermissionRowDeletingHandler, value);
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove {
                    this.rolePermissionRowDeletingHandler = (RolePermissionRowChangeEventHandler)System.Delegate.Remove(this.rolePermissionRowDeletingHandler, value);
                }
            }

            /// <summary>
            /// Enumerates Rows directly, so items come out typed as object and callers cast them to
            /// RolePermissionRow.
            /// </summary>
            public virtual System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }

            /// <summary>
            /// base.Clone builds the copy through CreateInstance and gives it this table's
            /// structure. InitVars then binds the copy's column fields by name to the columns it
            /// ended up with, before it is returned.
            /// </summary>
            public override DataTable Clone() {
                RolePermissionDataTable cln = ((RolePermissionDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
        
            /// <summary>
            /// The base DataTable calls this when it needs a new instance of this table type, as
            /// during Clone, so copies stay RolePermissionDataTable instead of becoming a plain
            /// DataTable.
            /// </summary>
            protected override DataTable CreateInstance() {
                return new RolePermissionDataTable();
            }

            /// <summary>
            /// The row should come from NewRolePermissionRow and not yet be added.
            /// DataRowCollection.Add rejects a row that is already in a table or that was created
            /// by a different table.
            /// </summary>
            public void AddRolePermissionRow(RolePermissionRow row) {
                this.Rows.Add(row);
            }

            /// <summary>
            /// NewRow goes through NewRowFromBuilder, which builds a RolePermissionRow, so this
            /// cast holds. The row stays detached until it is added, and every cell starts as
            /// DBNull because InitClass sets DBNull defaults.
            /// </summary>
            public RolePermissionRow NewRolePermissionRow() {
                return ((RolePermissionRow)(this.NewRow()));
            }
        
            /// <summary>
            /// The base DataTable calls this for each row it creates, which makes the typed row
            /// class the concrete type of rows made by NewRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new RolePermissionRow(builder);
            }
        
            /// <summary>
            /// Reports the row class to the base DataTable, which uses it when it creates typed row
            /// arrays.
            /// </summary>
            protected override System.Type GetRowType() {
                return typeof(RolePermissionRow);
            }

            /// <summary>
            /// Rows.Remove takes the row out of the table entirely rather than marking it Deleted,
            /// so no pending delete is left for a later update.
            /// </summary>
            public void RemoveRolePermissionRow(RolePermissionRow row) {
                this.Rows.Remove(row);
            }

            /// <summary>
            /// Describes this table for XML serialization. The dataset's full schema is added to
            /// xs. The returned type is a sequence of two wildcards, any number of elements from
            /// the XML Schema namespace and then an element from the diffgram namespace, plus two
            /// fixed attributes naming the dataset namespace and this table type.
            /// </summary>
            public static System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(System.Xml.Schema.XmlSchemaSet xs) {
                System.Xml.Schema.XmlSchemaComplexType type = new System.Xml.Schema.XmlSchemaComplexType();
                System.Xml.Schema.XmlSchemaSequence sequence = new System.Xml.Schema.XmlSchemaSequence();
                // A throwaway dataset is built only so GetSchemaSerializable can produce its
                // schema, so its constructor and InitClass run on every call.
                GetRolePermissionByRolesDataSet ds = new GetRolePermissionByRolesDataSet();
                xs.Add(ds.GetSchemaSerializable());
                System.Xml.Schema.XmlSchemaAny any1 = new System.Xml.Schema.XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                any1.MinOccurs = new decimal(0);
                // decimal.MaxValue stands for an unbounded maximum. any2 keeps the default maximum
                // of 1, so with its minimum of 1 it must occur exactly once.
                any1.MaxOccurs = decimal.MaxValue;
                // Lax processing validates wildcard content only where a schema for it is known,
                // and accepts the rest unchecked.
                any1.ProcessContents = System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any1);
                System.Xml.Schema.XmlSchemaAny any2 = new System.Xml.Schema.XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                any2.MinOccurs = new decimal(1);
                any2.ProcessContents = System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any2);
                System.Xml.Schema.XmlSchemaAttribute attribute1 = new System.Xml.Schema.XmlSchemaAttribute();
                attribute1.Name = "namespace";
                // The attribute's fixed value is taken from the throwaway dataset's namespace,
                // which InitClassBase sets.
                attribute1.FixedValue = ds.Namespace;
                type.Attributes.Add(attribute1);
                System.Xml.Schema.XmlSchemaAttribute attribute2 = new System.Xml.Schema.XmlSchemaAttribute();
                attribute2.Name = "tableTypeName";
                attribute2.FixedValue = "RolePermissionDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                return type;
            }

#region constructors

			/// <summary>
			/// Restores a serialized table. The base constructor brings back its columns and rows,
			/// so only the column fields still need binding by name; the dataset's binary path
			/// depends on this when it calls InitVars(false).
			/// </summary>
			protected RolePermissionDataTable(SerializationInfo info, StreamingContext context) : 
					base(info, context) {
				this.InitVars();
			}

#endregion			
#region properties

            /// <summary>
            /// These accessors return the cached fields unchanged, so each returns null until
            /// InitClass or InitVars has run.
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
            
            public DataColumn PermissionNameColumn {
                get {
                    return this.columnPermissionName;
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
            
            public DataColumn RoleNameColumn {
                get {
                    return this.columnRoleName;
                }
            }
#endregion properties

#region methods
            public RolePermissionRow AddRolePermissionRow(int roleId, int permissionId, string vallevanObjectName, string permissionName, PermissionScopeEnum permissionScope, string permissionTypeDescription, string roleName) {
                // Setting ItemArray checks each value against its column. A string longer than the
                // column's MaxLength, for example a 51-character permissionTypeDescription against
                // the limit of 50, is rejected before anything is added.
                RolePermissionRow rowRolePermissionRow = ((RolePermissionRow)(this.NewRow()));
                // The array order must match the order in which InitClass adds the columns:
                // RoleId, PermissionId, VallevanObjectName, PermissionName, PermissionScope,
                // PermissionTypeDescription, RoleName. Reordering either list puts values into the
                // wrong columns.
                rowRolePermissionRow.ItemArray = new object[] {
                        roleId,
                        permissionId,
                        vallevanObjectName,
                        permissionName,
                        permissionScope,
                        permissionTypeDescription,
                        roleName};
                // Adding attaches the row, so RowChanging and RowChanged, and through them the
                // typed events, fire with DataRowAction.Add before the row is returned.
                this.Rows.Add(rowRolePermissionRow);
                return rowRolePermissionRow;
            }

			/// <summary>
			/// Re-binds the column fields by name after the columns were built by something other
			/// than InitClass. A name that is missing leaves its field null, because the
			/// DataColumnCollection string indexer returns null for unknown names.
			/// </summary>
			internal void InitVars() {              
                this.columnRoleId = base.Columns["RoleId"];
                this.columnPermissionId = base.Columns["PermissionId"];
                this.columnVallevanObjectName = base.Columns["VallevanObjectName"];
                this.columnPermissionName = base.Columns["PermissionName"];
                this.columnPermissionScope = base.Columns["PermissionScope"];
                this.columnPermissionTypeDescription = base.Columns["PermissionTypeDescription"];
                this.columnRoleName = base.Columns["RoleName"];
			}

            /// <summary>
            /// Creates the seven columns in the order AddRolePermissionRow's ItemArray relies on.
            /// Each column gets a caption, a DBNull default and string-valued extended properties
            /// that this file stores but never reads. It is public but can succeed only once per
            /// table: Columns.Add rejects a second column with the same name, and
            /// ExtendedProperties.Add rejects a key already present.
            /// </summary>
            public void InitClass() {
                // The empty string is the column expression, so the column holds stored values
                // rather than computed ones. MappingType.Element writes the column as a child
                // element in XML.
                this.columnRoleId = new DataColumn("RoleId", typeof(int), "", System.Data.MappingType.Element);
                base.Columns.Add(this.columnRoleId);
                this.columnRoleId.Caption = "Role";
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
                // With DBNull as default, a new row's RoleId reads as null, and its getter throws
                // until a value is set. IsRoleIdNull tells which case applies.
                this.columnRoleId.DefaultValue = ((object)(System.Convert.DBNull));
                this.columnPermissionId = new DataColumn("PermissionId", typeof(int), "", System.Data.MappingType.Element);
                base.Columns.Add(this.columnPermissionId);
                this.columnPermissionId.Caption = "Permission Id";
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
                this.columnPermissionId.DefaultValue = ((object)(System.Convert.DBNull));
                this.columnVallevanObjectName = new DataColumn("VallevanObjectName", typeof(string), "", System.Data.MappingType.Element);
                base.Columns.Add(this.columnVallevanObjectName);
                this.columnVallevanObjectName.Caption = "Vallevan Object Name";
                // MaxLength 255 is enforced by the DataColumn whenever a value is set. The Length
                // entry below only records the same number as metadata.
                this.columnVallevanObjectName.MaxLength = 255;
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
                this.columnVallevanObjectName.DefaultValue = ((object)(System.Convert.DBNull));
                this.columnPermissionName = new DataColumn("PermissionName", typeof(string), "", System.Data.MappingType.Element);
                base.Columns.Add(this.columnPermissionName);
                // PermissionName, PermissionScope and PermissionTypeDescription carry no
                // Vallevan.IsDescription or visibility keys, unlike the other four columns, so
                // lookups of those keys find nothing on these three.
                this.columnPermissionName.Caption = "Permission";
                this.columnPermissionName.MaxLength = 255;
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
                this.columnPermissionName.DefaultValue = ((object)(System.Convert.DBNull));
                // Stored as int; the row property converts to and from PermissionScopeEnum, and
                // the enum's type name is kept here only as metadata. The caption and description
                // differ from the column name.
                this.columnPermissionScope = new DataColumn("PermissionScope", typeof(int), "", System.Data.MappingType.Element);
                base.Columns.Add(this.columnPermissionScope);
                this.columnPermissionScope.Caption = "Component Type";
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
                this.columnPermissionScope.DefaultValue = ((object)(System.Convert.DBNull));
                this.columnPermissionTypeDescription = new DataColumn("PermissionTypeDescription", typeof(string), "", System.Data.MappingType.Element);
                base.Columns.Add(this.columnPermissionTypeDescription);
                this.columnPermissionTypeDescription.Caption = "Permission Type Description";
                // The 50-character limit here is tighter than the 255 used by the other three
                // string columns.
                this.columnPermissionTypeDescription.MaxLength = 50;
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
                this.columnPermissionTypeDescription.DefaultValue = ((object)(System.Convert.DBNull));
                this.columnRoleName = new DataColumn("RoleName", typeof(string), "", System.Data.MappingType.Element);
                base.Columns.Add(this.columnRoleName);
                this.columnRoleName.Caption = "Role Name";
                this.columnRoleName.MaxLength = 255;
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
                // RoleName is the only column whose casing metadata is something other than
                // "default".
                this.columnRoleName.ExtendedProperties.Add("Vallevan.Casing", "sentencecase");
                this.columnRoleName.ExtendedProperties.Add("Vallevan.IsPassword", "false");
                this.columnRoleName.ExtendedProperties.Add("Vallevan.InternalName", "RoleName");
                this.columnRoleName.DefaultValue = ((object)(System.Convert.DBNull));
                // Table-level metadata. Like the column entries, these values are strings that
                // nothing in this file reads.
                this.ExtendedProperties.Add("ParentLvl", "");
                this.ExtendedProperties.Add("LevelName", "GetRolePermissionByRoles");
                this.ExtendedProperties.Add("Description", "RolePermission");
                this.ExtendedProperties.Add("HasOrder", "false");
                this.ExtendedProperties.Add("OrderAttributes", "");
                this.ExtendedProperties.Add("Vallevan.NumberOfRows", "0");
            }

            /// <summary>
            /// Each of these overrides calls the base first, so handlers of the untyped DataTable
            /// event run before the typed handler. The typed handler receives the same row, cast to
            /// RolePermissionRow, and the same action.
            /// </summary>
            protected override void OnRowChanged(DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.rolePermissionRowChangedHandler != null)) {
                    this.rolePermissionRowChangedHandler(this, new RolePermissionRowChangeEvent(((RolePermissionRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Changing fires before the change is applied, so an exception thrown by a handler
            /// here propagates out of the call that made the change.
            /// </summary>
            protected override void OnRowChanging(DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.rolePermissionRowChangingHandler != null)) {
                    this.rolePermissionRowChangingHandler(this, new RolePermissionRowChangeEvent(((RolePermissionRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Deleted fires after the row is marked Deleted, so reading its current values then
            /// throws DeletedRowInaccessibleException; a handler must read DataRowVersion.Original
            /// instead.
            /// </summary>
            protected override void OnRowDeleted(DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.rolePermissionRowDeletedHandler != null)) {
                    this.rolePermissionRowDeletedHandler(this, new RolePermissionRowChangeEvent(((RolePermissionRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Deleting fires before the row is marked, while its current values can still be read.
            /// </summary>
            protected override void OnRowDeleting(DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.rolePermissionRowDeletingHandler != null)) {
                    this.rolePermissionRowDeletingHandler(this, new RolePermissionRowChangeEvent(((RolePermissionRow)(e.Row)), e.Action));
                }
            }
#endregion
        }

        ///<summary>
        ///Event data for changes to a RolePermission row.
        ///</summary>
        public class RolePermissionRowChangeEvent: System.EventArgs {
            
            private RolePermissionRow eventRow;

            private global::System.Data.DataRowAction eventAction;
            
            /// <summary>
            /// Captures the row and action once. Both are exposed read-only, so a handler sees
            /// exactly what the raising table passed.
            /// </summary>
            public RolePermissionRowChangeEvent(RolePermissionRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            public RolePermissionRow Row {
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
        /// Signature shared by all four typed events. The sender is the RolePermissionDataTable
        /// that raises the event.
        /// </summary>
        public delegate void RolePermissionRowChangeEventHandler(object sender, RolePermissionRowChangeEvent e);
        ///<summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public class RolePermissionRow : System.Data.DataRow {
            
            private RolePermissionDataTable tableRolePermission;
            
            internal RolePermissionRow(DataRowBuilder rb) : 
                    base(rb) {
                // The owning table is cached once, so each property reaches its column fields
                // without casting Table every time. The cast holds because in this file only
                // RolePermissionDataTable.NewRowFromBuilder creates these rows.
                this.tableRolePermission = ((RolePermissionDataTable)(this.Table));
            }
            
            /// <summary>
            /// Reading a DBNull cell makes the int unbox throw InvalidCastException, which is
            /// rethrown as StrongTypingException with the original as inner exception. Callers
            /// check IsRoleIdNull first. The same pattern holds for the six properties below.
            /// </summary>
            public int RoleId {
                get {
                    try {
                        return ((int)(this[this.tableRolePermission.RoleIdColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("Cannot get value RoleId because it is DBNull.", e);
                    }
                }
                // Writing through the DataRow indexer raises the table's Changing and Changed
                // events, and with them the typed events.
                set {
                    this[this.tableRolePermission.RoleIdColumn] = value;
                }
            }

            public bool IsRoleIdNull() {
                return this.IsNull(this.tableRolePermission.RoleIdColumn);
            }
            
            /// <summary>
            /// Stores DBNull, so IsRoleIdNull returns true and the getter throws until a new value
            /// is set.
            /// </summary>
            public void SetRoleIdNull() {
                this[this.tableRolePermission.RoleIdColumn] = System.Convert.DBNull;
            }
            
            public int PermissionId {
                get {
                    try {
                        return ((int)(this[this.tableRolePermission.PermissionIdColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("Cannot get value PermissionId because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tableRolePermission.PermissionIdColumn] = value;
                }
            }
            
            public bool IsPermissionIdNull() {
                return this.IsNull(this.tableRolePermission.PermissionIdColumn);
            }
            
            public void SetPermissionIdNull() {
                this[this.tableRolePermission.PermissionIdColumn] = System.Convert.DBNull;
            }
            
            /// <summary>
            /// A null cell fails the string cast with InvalidCastException, which becomes
            /// StrongTypingException exactly as for the int columns.
            /// </summary>
            public string VallevanObjectName {
                get {
                    try {
                        return ((string)(this[this.tableRolePermission.VallevanObjectNameColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("Cannot get value VallevanObjectName because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tableRolePermission.VallevanObjectNameColumn] = value;
                }
            }
            
            public bool IsVallevanObjectNameNull() {
                return this.IsNull(this.tableRolePermission.VallevanObjectNameColumn);
            }
            
            public void SetVallevanObjectNameNull() {
                this[this.tableRolePermission.VallevanObjectNameColumn] = System.Convert.DBNull;
            }
            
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
            
            public bool IsPermissionNameNull() {
                return this.IsNull(this.tableRolePermission.PermissionNameColumn);
            }
            
            public void SetPermissionNameNull() {
                this[this.tableRolePermission.PermissionNameColumn] = System.Convert.DBNull;
            }
            
            /// <summary>
            /// The cell holds an int, which is unboxed and then cast to PermissionScopeEnum. C#
            /// enum casts do not check that a member with that value exists, so a stored number
            /// that no member uses comes back as an unnamed enum value rather than an error.
            /// </summary>
            public PermissionScopeEnum PermissionScope {
                get {
                    try {
                        return ((PermissionScopeEnum)(int)(this[this.tableRolePermission.PermissionScopeColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("Cannot get value PermissionScope because it is DBNull.", e);
                    }
                }
                set {
                    // The enum is converted back to its int value so the cell matches the column's
                    // int type.
                    this[this.tableRolePermission.PermissionScopeColumn] = (int)value;
                }
            }
            
            public bool IsPermissionScopeNull() {
                return this.IsNull(this.tableRolePermission.PermissionScopeColumn);
            }
            
            public void SetPermissionScopeNull() {
                this[this.tableRolePermission.PermissionScopeColumn] = System.Convert.DBNull;
            }
            
            public string PermissionTypeDescription {
                get {
                    try {
                        return ((string)(this[this.tableRolePermission.PermissionTypeDescriptionColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("Cannot get value PermissionTypeDescription because it is DBNull.", e);
                    }
                }
                // Values longer than this column's 50-character MaxLength are rejected when set.
                set {
                    this[this.tableRolePermission.PermissionTypeDescriptionColumn] = value;
                }
            }

            public bool IsPermissionTypeDescriptionNull() {
                return this.IsNull(this.tableRolePermission.PermissionTypeDescriptionColumn);
            }
            
            public void SetPermissionTypeDescriptionNull() {
                this[this.tableRolePermission.PermissionTypeDescriptionColumn] = System.Convert.DBNull;
            }
            
            public string RoleName {
                get {
                    try {
                        return ((string)(this[this.tableRolePermission.RoleNameColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("Cannot get value RoleName because it is DBNull.", e);
                    }
                }
                set {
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
        /// Describes the whole dataset for XML serialization. Its own schema is added to xs, and
        /// the returned type is a sequence of one wildcard limited to the dataset's namespace. A
        /// throwaway dataset is built on each call only to produce that schema.
        /// </summary>
        public static System.Xml.Schema.XmlSchemaComplexType GetTypedDataSetSchema(System.Xml.Schema.XmlSchemaSet xs) {
            GetRolePermissionByRolesDataSet ds = new GetRolePermissionByRolesDataSet();
            System.Xml.Schema.XmlSchemaComplexType type = new System.Xml.Schema.XmlSchemaComplexType();
            System.Xml.Schema.XmlSchemaSequence sequence = new System.Xml.Schema.XmlSchemaSequence();
            xs.Add(ds.GetSchemaSerializable());
            System.Xml.Schema.XmlSchemaAny any = new System.Xml.Schema.XmlSchemaAny();
            any.Namespace = ds.Namespace;
            sequence.Items.Add(any);
            type.Particle = sequence;
            return type;
        }
#region members
        /// <summary>
        /// Typed table field. It is set by InitClassBase when the dataset is built fresh and by
        /// InitVars after a clone, read or deserialization, and it is null when no table named
        /// RolePermission is present.
        /// </summary>
        private RolePermissionDataTable tableRolePermission;

        /// <summary>
        /// Defaults to ExcludeSchema. The overriding property below only stores and returns this
        /// choice for the base DataSet to use.
        /// </summary>
        private System.Data.SchemaSerializationMode _schemaSerializationMode = System.Data.SchemaSerializationMode.ExcludeSchema;
#endregion
#region constructors
        ///<summary>
        ///Constructs the data set.
        ///</summary>
        public GetRolePermissionByRolesDataSet() {
            // The SchemaChanged handler is attached once the table exists. It reacts only to
            // removals, re-binding the typed field when a table or relation is removed.
            this.BeginInit();
            this.InitClass();
            System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler1 = new System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            base.Tables.CollectionChanged += schemaChangedHandler1;
            base.Relations.CollectionChanged += schemaChangedHandler1;
            this.EndInit();
        }
#endregion

        /// <summary>
        /// Content visibility tells designers to serialize the table's contents rather than the
        /// property reference.
        /// </summary>
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public RolePermissionDataTable RolePermission {
            get {
                return this.tableRolePermission;
            }
        }

        public override System.Data.SchemaSerializationMode SchemaSerializationMode {
            get {
                return this._schemaSerializationMode;
            }
            set {
                this._schemaSerializationMode = value;
            }
        }

        /// <summary>
        /// Tables and Relations are re-exposed only to hide them from designer serialization; each
        /// returns the base collection unchanged.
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
        /// Builds only the table through InitClassBase, so the dataset-level extended properties
        /// that InitClass adds are not created on this path.
        /// </summary>
        protected override void InitializeDerivedDataSet() {
            this.BeginInit();
            this.InitClassBase();
            this.EndInit();
        }

        /// <summary>
        /// Passes straight through to the base; the DefaultValue attribute marks true as the
        /// designer default.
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
        /// base.Clone copies the schema into a new instance, but the copy's typed field is unset.
        /// InitVars looks the table up by name and binds its column fields too.
        /// </summary>
        public override global::System.Data.DataSet Clone() {
            GetRolePermissionByRolesDataSet cln = ((GetRolePermissionByRolesDataSet)(base.Clone()));
            cln.InitVars();
            return cln;
        }

        /// <summary>
        /// These three return false to keep designers from writing Tables, Relations and
        /// RolePermission into generated code.
        /// </summary>
        protected override bool ShouldSerializeTables() {
            return false;
        }
        
        protected override bool ShouldSerializeRelations() {
            return false;
        }

        private bool ShouldSerializeRolePermission() {
            return false;
        }
        
        protected override void ReadXmlSerializable(XmlReader reader) {
            if ((this.DetermineSchemaSerializationMode(reader) == System.Data.SchemaSerializationMode.IncludeSchema)) {
                // With an inline schema, the constructor-built table is dropped by Reset and
                // rebuilt from what the XML declares. A plain DataSet reads the schema and data,
                // an empty typed table is added if RolePermission is present, and dataset settings
                // are copied.
                this.Reset();
                DataSet ds = new DataSet();
                ds.ReadXml(reader);
                if ((ds.Tables["RolePermission"] != null)) {
                    base.Tables.Add(new RolePermissionDataTable(ds.Tables["RolePermission"]));
                }
                this.DataSetName = ds.DataSetName;
                this.Prefix = ds.Prefix;
                this.Namespace = ds.Namespace;
                this.Locale = ds.Locale;
                this.CaseSensitive = ds.CaseSensitive;
                this.EnforceConstraints = ds.EnforceConstraints;
                // preserveChanges is false, so incoming values replace current ones for matching
                // rows. MissingSchemaAction.Add adds the columns and tables the target lacks,
                // which is how the empty typed table gets its columns before InitVars binds them.
                this.Merge(ds, false, System.Data.MissingSchemaAction.Add);
                this.InitVars();
            }
            else {
                // InitClass's dataset-level entries are set aside and put back after ReadXml for any
                // key the XML did not bring in. The typed schema built by the constructor is kept,
                // and ReadXml loads into it.
                System.Data.PropertyCollection savedProperties = ((System.Data.PropertyCollection)(this.ExtendedProperties.Clone()));
                this.ExtendedProperties.Clear();
                this.ReadXml(reader);
                foreach (System.Collections.DictionaryEntry savedEntry in savedProperties) {
                    if ((this.ExtendedProperties.ContainsKey(savedEntry.Key) == false)) {
                        this.ExtendedProperties.Add(savedEntry.Key, savedEntry.Value);
                    }
                }
                // The typed fields are re-bound after the read, as in the other branch.
                this.InitVars();
            }
        }
        
        /// <summary>
        /// Round-trips the schema through a memory stream: it writes this dataset's XML schema,
        /// rewinds, and parses the bytes back into an XmlSchema object. Without resetting Position
        /// the reader would start at the end of the stream.
        /// </summary>
        protected override System.Xml.Schema.XmlSchema GetSchemaSerializable() {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            this.WriteXmlSchema(new XmlTextWriter(stream, null));
            stream.Position = 0;
            return System.Xml.Schema.XmlSchema.Read(new XmlTextReader(stream), null);
        }
        
        /// <summary>
        /// Binds both the table field and the table's column fields.
        /// </summary>
        internal void InitVars() {
            this.InitVars(true);
        }
        
        /// <summary>
        /// initTable false skips the table's own InitVars for a caller whose table already bound
        /// its columns, as in the binary deserialization path through the table's serialization
        /// constructor. RemotingFormat is set to Binary on every call, including after Clone and
        /// XML reads.
        /// </summary>
        internal void InitVars(bool initTable) {
            this.tableRolePermission = ((RolePermissionDataTable)(base.Tables["RolePermission"]));
            if ((initTable == true)) {
                if ((this.tableRolePermission != null)) {
                    this.tableRolePermission.InitVars();
                }
            }
            this.RemotingFormat = SerializationFormat.Binary;
        }
        
        /// <summary>
        /// Only removals re-bind. When a table or relation is removed, the field is looked up again
        /// by name and becomes null if RolePermission is gone; additions are ignored.
        /// </summary>
        private void SchemaChanged(object sender, System.ComponentModel.CollectionChangeEventArgs e) {
            if ((e.Action == System.ComponentModel.CollectionChangeAction.Remove)) {
                this.InitVars();
            }
        }

#region serialization
        /// <summary>
        /// Restores a serialized dataset. The base constructor is told not to build the schema, so
        /// this constructor handles it. Binary data already carries the typed table, so only the
        /// fields are bound and the handlers attached. Otherwise the schema string stored under
        /// "XmlSchema" is either read into a temporary DataSet and merged, as in
        /// ReadXmlSerializable, or read directly into this dataset.
        /// </summary>
        protected GetRolePermissionByRolesDataSet(SerializationInfo info, StreamingContext context) : 
                base(info, context, false) {
            if ((this.IsBinarySerialized(info, context) == true)) {
                this.InitVars(false);
                System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler1 = new System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
                this.Tables.CollectionChanged += schemaChangedHandler1;
                this.Relations.CollectionChanged += schemaChangedHandler1;
                return;
            }
            string strSchema = ((string)(info.GetValue("XmlSchema", typeof(string))));
            if ((this.DetermineSchemaSerializationMode(info, context) == System.Data.SchemaSerializationMode.IncludeSchema)) {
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
                this.ReadXmlSchema(new XmlTextReader(new System.IO.StringReader(strSchema)));
            }
            // Rows are loaded after the schema is in place, into the tables that the schema
            // defined.
            this.GetSerializationData(info, context);
            // The removal handler is attached last, matching the public constructor's setup.
            System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler = new System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            base.Tables.CollectionChanged += schemaChangedHandler;
            this.Relations.CollectionChanged += schemaChangedHandler;
        }
#endregion

		/// <summary>
		/// Builds the table through InitClassBase, then adds dataset-level metadata as strings that
		/// nothing in this file reads. Because ExtendedProperties.Add rejects an existing key, it
		/// can succeed only once per instance.
		/// </summary>
		private void InitClass()
		{			
            this.InitClassBase();			
			this.ExtendedProperties.Add ("DataAdapterName", "GetRolePermissionByRolesDataAdapter");
			this.ExtendedProperties.Add ("Vallevan.PermissionBaseId", "2003");
			this.ExtendedProperties.Add ("DataSetName", "RolePermissionDataSet");
			this.ExtendedProperties.Add ("DataAdapterInterfaceName", "IGetRolePermissionByRolesDataAdapter");
			this.ExtendedProperties.Add ("ObjectName", "GetRolePermissionByRoles");
			this.ExtendedProperties.Add ("ObjectDescription", "GetRolePermissionByRoles");
			this.ExtendedProperties.Add ("ObjectType", "DataProvider");
			this.ExtendedProperties.Add ("ObjectPath", "\\Security\\Runtime");
			this.ExtendedProperties.Add ("NameSpace", "Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.SqlServer");
			this.ExtendedProperties.Add ("DataChangeFrequency", "PrettyOften");
			this.ExtendedProperties.Add ("CachePriority", "Medium");
			this.ExtendedProperties.Add ("DefaultBusinessComponent", "RolePermission");
			this.ExtendedProperties.Add ("Vallevan.BCForNewOption", "");
			this.ExtendedProperties.Add ("Vallevan.DescriptionAttribute", "");
			this.ExtendedProperties.Add ("Vallevan.LowCardinality", "False");
			
		}

		/// <summary>
		/// Shared by the public constructor and InitializeDerivedDataSet. It names the dataset,
		/// sets its XML namespace, and creates and registers the single typed table. A second call
		/// on the same dataset would add another table named RolePermission, which the Tables
		/// collection rejects.
		/// </summary>
		private void InitClassBase()
		{
            this.DataSetName = "GetRolePermissionByRolesDataSet";
            this.Namespace = "http://www.tempuri.org/GetRolePermissionByRoles";
            this.tableRolePermission = new RolePermissionDataTable();
            base.Tables.Add(this.tableRolePermission);
        }

    }
}
