/*
 * Defines a typed DataSet that holds one table, Permission, whose rows pair a VallevanObjectName
 * with a PermissionScope. GetUniqueVallevanObjectsDataSet creates the table in its constructor and
 * records string metadata in ExtendedProperties. PermissionDataTable holds two nullable columns
 * and makes the base table create PermissionRow objects. The scope is stored as an int column, and
 * PermissionRow converts it to and from PermissionScopeEnum in its accessors. Both Clone overrides
 * call InitVars afterward to refresh the cached table and column references.
 */
#pragma warning disable 1591

namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public class GetUniqueVallevanObjectsDataSet : global::System.Data.DataSet {
        
        /// <summary>
        /// Cached typed table that the Permission property returns. It must be refreshed through
        /// InitVars whenever the set is cloned.
        /// </summary>
        private PermissionDataTable tablePermission;
        
        public GetUniqueVallevanObjectsDataSet() {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }
        
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public PermissionDataTable Permission {
            get {
                return this.tablePermission;
            }
        }
        
        public override global::System.Data.DataSet Clone() {
            // The copy's field is rebound to its own Permission table. Without this, the clone's
            // property would return this set's table.
            GetUniqueVallevanObjectsDataSet cln = ((GetUniqueVallevanObjectsDataSet)(base.Clone()));
            cln.InitVars();
            return cln;
        }
        
        /// <summary>
        /// The field becomes null when no "Permission" table exists, and then column rebinding is
        /// skipped. A table of another type under that name throws InvalidCastException at the
        /// cast.
        /// </summary>
        internal void InitVars() {
            this.tablePermission = ((PermissionDataTable)(base.Tables["Permission"]));
            if ((this.tablePermission != null)) {
                this.tablePermission.InitVars();
            }
        }
        
        /// <summary>
        /// Runs once from the constructor. A second call would collide with the existing table name
        /// and extended property keys.
        /// </summary>
        private void InitClass() {
            this.DataSetName = "GetUniqueVallevanObjectsDataSet";
            this.Namespace = "http://www.tempuri.org/GetUniqueVallevanObjects";
            this.tablePermission = new PermissionDataTable();
            base.Tables.Add(this.tablePermission);
            // Keyed string entries stored on the set. They play no part in the table schema or row
            // access.
            this.ExtendedProperties.Add("DataAdapterName", "GetUniqueVallevanObjectsDataAdapter");
            this.ExtendedProperties.Add("DataSetName", "GetUniqueVallevanObjectsDataSet");
            this.ExtendedProperties.Add("DataAdapterInterfaceName", "IGetUniqueVallevanObjectsDataAdapter");
            this.ExtendedProperties.Add("ObjectName", "GetUniqueVallevanObjects");
            this.ExtendedProperties.Add("ObjectDescription", "GetUniqueVallevanObjects");
            this.ExtendedProperties.Add("ObjectType", "DataProvider");
            this.ExtendedProperties.Add("DataChangeFrequency", "PrettyOften");
            this.ExtendedProperties.Add("CachePriority", "Medium");
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public class PermissionDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            /// <summary>
            /// Cached so each PermissionRow accessor indexes by column object. InitVars re-reads
            /// both fields after cloning.
            /// </summary>
            private global::System.Data.DataColumn columnVallevanObjectName;
            
            private global::System.Data.DataColumn columnPermissionScope;
            
            public PermissionDataTable() {
                // The name "Permission" is the key the owning set's InitVars uses to find this
                // table again.
                this.TableName = "Permission";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            public global::System.Data.DataColumn VallevanObjectNameColumn {
                get {
                    return this.columnVallevanObjectName;
                }
            }
            
            public global::System.Data.DataColumn PermissionScopeColumn {
                get {
                    return this.columnPermissionScope;
                }
            }
            
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            /// <summary>
            /// Any index outside 0 to Count-1 throws IndexOutOfRangeException from the underlying
            /// row collection.
            /// </summary>
            public PermissionRow this[int index] {
                get {
                    return ((PermissionRow)(this.Rows[index]));
                }
            }
            
            public void AddPermissionRow(PermissionRow row) {
                this.Rows.Add(row);
            }
            
            /// <summary>
            /// The enum is stored as its int value, matching the int column, and the values follow
            /// the column order VallevanObjectName, PermissionScope. An object name longer than 255
            /// characters is rejected when ItemArray is set, so the row is never added.
            /// </summary>
            public PermissionRow AddPermissionRow(string vallevanObjectName, PermissionScopeEnum permissionScope) {
                PermissionRow rowPermissionRow = ((PermissionRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        vallevanObjectName,
                        ((int)(permissionScope))};
                rowPermissionRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowPermissionRow);
                return rowPermissionRow;
            }
            
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            /// <summary>
            /// The copy comes from CreateInstance and has the columns but no rows. InitVars then
            /// rebinds both column fields to the copy.
            /// </summary>
            public override global::System.Data.DataTable Clone() {
                PermissionDataTable cln = ((PermissionDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            /// <summary>
            /// Ensures that tables created by DataTable, such as clones, are of this typed class.
            /// </summary>
            protected override global::System.Data.DataTable CreateInstance() {
                return new PermissionDataTable();
            }
            
            /// <summary>
            /// A column lookup by a name that is absent yields null for that field.
            /// </summary>
            internal void InitVars() {
                this.columnVallevanObjectName = base.Columns["VallevanObjectName"];
                this.columnPermissionScope = base.Columns["PermissionScope"];
            }
            
            private void InitClass() {
                // Both columns accept DBNull. Only VallevanObjectName has a length limit, of 255
                // characters; PermissionScope is a plain int.
                this.columnVallevanObjectName = new global::System.Data.DataColumn("VallevanObjectName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVallevanObjectName);
                this.columnVallevanObjectName.AllowDBNull = true;
                this.columnVallevanObjectName.MaxLength = 255;
                this.columnPermissionScope = new global::System.Data.DataColumn("PermissionScope", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPermissionScope);
                this.columnPermissionScope.AllowDBNull = true;
            }
            
            /// <summary>
            /// Returns a detached row with DBNull in both fields. Set its values, then pass it to
            /// AddPermissionRow.
            /// </summary>
            public PermissionRow NewPermissionRow() {
                return ((PermissionRow)(this.NewRow()));
            }
            
            /// <summary>
            /// Every row this table creates is a PermissionRow, so the casts in the indexer and
            /// NewPermissionRow hold.
            /// </summary>
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new PermissionRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(PermissionRow);
            }
            
            /// <summary>
            /// The row leaves the collection immediately instead of remaining as a Deleted row.
            /// </summary>
            public void RemovePermissionRow(PermissionRow row) {
                this.Rows.Remove(row);
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public class PermissionRow : global::System.Data.DataRow {
            
            /// <summary>
            /// Owning table captured at construction, through which the accessors reach the cached
            /// columns.
            /// </summary>
            private PermissionDataTable tablePermission;
            
            internal PermissionRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablePermission = ((PermissionDataTable)(this.Table));
            }
            
            public string VallevanObjectName {
                get {
                    try {
                        // An empty value makes the string cast fail, and that is rethrown as
                        // StrongTypingException. IsVallevanObjectNameNull tests for this without
                        // throwing.
                        return ((string)(this[this.tablePermission.VallevanObjectNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value VallevanObjectName because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablePermission.VallevanObjectNameColumn] = value;
                }
            }
            
            public bool IsVallevanObjectNameNull() {
                return this.IsNull(this.tablePermission.VallevanObjectNameColumn);
            }
            
            public void SetVallevanObjectNameNull() {
                this[this.tablePermission.VallevanObjectNameColumn] = global::System.Convert.DBNull;
            }
            
            public PermissionScopeEnum PermissionScope {
                get {
                    try {
                        // First unboxes to int, then casts to the enum. The int-to-enum cast does
                        // not check that the number is a defined member, so any stored int is
                        // returned as is. DBNull fails the unboxing and becomes
                        // StrongTypingException.
                        return ((PermissionScopeEnum)(((int)(this[this.tablePermission.PermissionScopeColumn]))));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value PermissionScope because it is DBNull.", e);
                    }
                }
                set {
                    // The enum is written as an int because the column type is int. Storing the
                    // enum itself would not match the column type.
                    this[this.tablePermission.PermissionScopeColumn] = ((int)(value));
                }
            }
            
            public bool IsPermissionScopeNull() {
                return this.IsNull(this.tablePermission.PermissionScopeColumn);
            }
            
            public void SetPermissionScopeNull() {
                // Marks the scope as empty. The PermissionScope getter then throws until a value
                // is assigned again.
                this[this.tablePermission.PermissionScopeColumn] = global::System.Convert.DBNull;
            }
            
        }
    }
}

#pragma warning restore 1591
