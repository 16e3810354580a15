/*
 * Keeps role names in a parent table and role-permission pairs in a child table, joined by a
 * DataRelation on their RoleName columns, on top of the standard ADO.NET DataSet. InitClass adds
 * both tables before it builds the relation, because a relation can only be added once its columns
 * belong to tables of this DataSet. A parent row finds its children through
 * GetGetRolePermission1Rows, and a child finds its parent through its GetRolePermissionRow
 * property. Both look the relation up by the same name string that InitClass and InitVars use, so
 * the four must stay identical. Clone copies the schema through the base class, and InitVars then
 * re-reads both tables and the relation by name.
 */
#pragma warning disable 1591

namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public class GetRolePermissionDataSet : global::System.Data.DataSet {
        
        /// <summary>
        /// Parent table, whose only column is RoleName.
        /// </summary>
        private GetRolePermissionDataTable tableGetRolePermission;
        
        /// <summary>
        /// Child table with RoleName and PermissionName; the RoleName value is what ties a child
        /// row to a parent row.
        /// </summary>
        private GetRolePermission1DataTable tableGetRolePermission1;
        
        /// <summary>
        /// Cached relation object; InitVars looks it up again by name after cloning.
        /// </summary>
        private global::System.Data.DataRelation relationGetRolePermission_GetRolePermission1;
        
        public GetRolePermissionDataSet() {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }
        
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public GetRolePermissionDataTable GetRolePermission {
            get {
                return this.tableGetRolePermission;
            }
        }
        
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public GetRolePermission1DataTable GetRolePermission1 {
            get {
                return this.tableGetRolePermission1;
            }
        }
        
        public override global::System.Data.DataSet Clone() {
            GetRolePermissionDataSet cln = ((GetRolePermissionDataSet)(base.Clone()));
            // The base Clone copies the schema with no rows. InitVars then points the typed fields
            // at the copy's own tables and relation.
            cln.InitVars();
            return cln;
        }
        
        internal void InitVars() {
            this.tableGetRolePermission = ((GetRolePermissionDataTable)(base.Tables["GetRolePermission"]));
            if ((this.tableGetRolePermission != null)) {
                this.tableGetRolePermission.InitVars();
            }
            this.tableGetRolePermission1 = ((GetRolePermission1DataTable)(base.Tables["GetRolePermission1"]));
            if ((this.tableGetRolePermission1 != null)) {
                this.tableGetRolePermission1.InitVars();
            }
            // The Relations indexer returns null for an unknown name, so a copy without this
            // relation leaves the field null instead of throwing.
            this.relationGetRolePermission_GetRolePermission1 = this.Relations["GetRolePermission_GetRolePermission1"];
        }
        
        private void InitClass() {
            this.DataSetName = "GetRolePermissionDataSet";
            this.Namespace = "http://www.tempuri.org/GetRolePermission";
            this.tableGetRolePermission = new GetRolePermissionDataTable();
            base.Tables.Add(this.tableGetRolePermission);
            this.tableGetRolePermission1 = new GetRolePermission1DataTable();
            base.Tables.Add(this.tableGetRolePermission1);
            // The final false means no unique constraint is created on the parent RoleName and no
            // foreign key on the child. Duplicate parent names are allowed, and a child's RoleName
            // need not match any parent. For example, a parent with RoleName A and children (A,
            // P1) and (A, P2) relate as one parent with two child rows.
            this.relationGetRolePermission_GetRolePermission1 = new global::System.Data.DataRelation("GetRolePermission_GetRolePermission1", new global::System.Data.DataColumn[] {
                        this.tableGetRolePermission.RoleNameColumn}, new global::System.Data.DataColumn[] {
                        this.tableGetRolePermission1.RoleNameColumn}, false);
            // With Nested set, XML written from this DataSet puts each child row inside its
            // parent's element, and XML read back is expected in the same shape.
            this.relationGetRolePermission_GetRolePermission1.Nested = true;
            this.Relations.Add(this.relationGetRolePermission_GetRolePermission1);
            // Metadata strings under fixed keys. ExtendedProperties rejects a duplicate key, so
            // this block runs only once, from the constructor.
            this.ExtendedProperties.Add("DataAdapterName", "GetRolePermissionDataAdapter");
            this.ExtendedProperties.Add("DataSetName", "GetRolePermissionDataSet");
            this.ExtendedProperties.Add("DataAdapterInterfaceName", "IGetRolePermissionDataAdapter");
            this.ExtendedProperties.Add("ObjectName", "GetRolePermission");
            this.ExtendedProperties.Add("ObjectDescription", "GetRolePermission");
            this.ExtendedProperties.Add("ObjectType", "DataProvider");
            this.ExtendedProperties.Add("DataChangeFrequency", "PrettyOften");
            this.ExtendedProperties.Add("CachePriority", "Medium");
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public class GetRolePermissionDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            /// <summary>
            /// Cached parent key column, also used as the parent side of the relation.
            /// </summary>
            private global::System.Data.DataColumn columnRoleName;
            
            public GetRolePermissionDataTable() {
                this.TableName = "GetRolePermission";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            public global::System.Data.DataColumn RoleNameColumn {
                get {
                    return this.columnRoleName;
                }
            }
            
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            public GetRolePermissionRow this[int index] {
                get {
                    return ((GetRolePermissionRow)(this.Rows[index]));
                }
            }
            
            public void AddGetRolePermissionRow(GetRolePermissionRow row) {
                this.Rows.Add(row);
            }
            
            /// <summary>
            /// Only the role name is set here. Permission rows are added to the child table with
            /// the same RoleName to link them to this parent.
            /// </summary>
            public GetRolePermissionRow AddGetRolePermissionRow(string roleName) {
                GetRolePermissionRow rowGetRolePermissionRow = ((GetRolePermissionRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        roleName};
                rowGetRolePermissionRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowGetRolePermissionRow);
                return rowGetRolePermissionRow;
            }
            
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            /// <summary>
            /// Copies only this table's schema, then rebinds its one column field on the copy.
            /// </summary>
            public override global::System.Data.DataTable Clone() {
                GetRolePermissionDataTable cln = ((GetRolePermissionDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                // Lets base-class operations such as Clone create this typed table instead of a
                // plain DataTable.
                return new GetRolePermissionDataTable();
            }
            
            internal void InitVars() {
                this.columnRoleName = base.Columns["RoleName"];
            }
            
            private void InitClass() {
                this.columnRoleName = new global::System.Data.DataColumn("RoleName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRoleName);
                this.columnRoleName.AllowDBNull = true;
                // The 255-character limit matches the child's RoleName limit, so any parent key
                // also fits in the child column.
                this.columnRoleName.MaxLength = 255;
            }
            
            public GetRolePermissionRow NewGetRolePermissionRow() {
                return ((GetRolePermissionRow)(this.NewRow()));
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                // Every row NewRow creates for this table is built here, so rows of this table are
                // GetRolePermissionRow instances.
                return new GetRolePermissionRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(GetRolePermissionRow);
            }
            
            public void RemoveGetRolePermissionRow(GetRolePermissionRow row) {
                // Because the relation has no foreign key constraint, removing a parent does not
                // cascade. Its child rows stay, keeping a RoleName that may now match no parent.
                this.Rows.Remove(row);
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public class GetRolePermissionRow : global::System.Data.DataRow {
            
            private GetRolePermissionDataTable tableGetRolePermission;
            
            internal GetRolePermissionRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                // Keeps the typed table so the properties below can reach RoleNameColumn directly.
                this.tableGetRolePermission = ((GetRolePermissionDataTable)(this.Table));
            }
            
            public string RoleName {
                get {
                    try {
                        // DBNull fails this cast, and the InvalidCastException is rethrown as
                        // StrongTypingException; check IsRoleNameNull first.
                        return ((string)(this[this.tableGetRolePermission.RoleNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value RoleName because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGetRolePermission.RoleNameColumn] = value;
                }
            }
            
            public bool IsRoleNameNull() {
                return this.IsNull(this.tableGetRolePermission.RoleNameColumn);
            }
            
            public void SetRoleNameNull() {
                this[this.tableGetRolePermission.RoleNameColumn] = global::System.Convert.DBNull;
            }
            
            public GetRolePermission1Row[] GetGetRolePermission1Rows() {
                // Finds the relation by name among the table's child relations and returns the
                // child rows whose RoleName equals this row's, or an empty array when none match.
                // The cast to the typed array relies on the child table reporting
                // GetRolePermission1Row from GetRowType.
                return ((GetRolePermission1Row[])(base.GetChildRows(this.Table.ChildRelations["GetRolePermission_GetRolePermission1"])));
            }
            
        }
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public class GetRolePermission1DataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            /// <summary>
            /// Child side of the relation: its values are matched against parent RoleName values.
            /// </summary>
            private global::System.Data.DataColumn columnRoleName;
            
            /// <summary>
            /// Permission name paired with the role in the same row; it plays no part in the
            /// relation.
            /// </summary>
            private global::System.Data.DataColumn columnPermissionName;
            
            public GetRolePermission1DataTable() {
                this.TableName = "GetRolePermission1";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            public global::System.Data.DataColumn RoleNameColumn {
                get {
                    return this.columnRoleName;
                }
            }
            
            public global::System.Data.DataColumn PermissionNameColumn {
                get {
                    return this.columnPermissionName;
                }
            }
            
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            public GetRolePermission1Row this[int index] {
                get {
                    return ((GetRolePermission1Row)(this.Rows[index]));
                }
            }
            
            public void AddGetRolePermission1Row(GetRolePermission1Row row) {
                this.Rows.Add(row);
            }
            
            /// <summary>
            /// Values are positional, in column order. AddGetRolePermission1Row("A", "P1") sets
            /// RoleName A and PermissionName P1, which relates the row to a parent whose RoleName
            /// is A.
            /// </summary>
            public GetRolePermission1Row AddGetRolePermission1Row(string roleName, string permissionName) {
                GetRolePermission1Row rowGetRolePermission1Row = ((GetRolePermission1Row)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        roleName,
                        permissionName};
                rowGetRolePermission1Row.ItemArray = columnValuesArray;
                this.Rows.Add(rowGetRolePermission1Row);
                return rowGetRolePermission1Row;
            }
            
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            public override global::System.Data.DataTable Clone() {
                GetRolePermission1DataTable cln = ((GetRolePermission1DataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                // Used by base-class copying so a clone of this table stays a
                // GetRolePermission1DataTable.
                return new GetRolePermission1DataTable();
            }
            
            internal void InitVars() {
                this.columnRoleName = base.Columns["RoleName"];
                this.columnPermissionName = base.Columns["PermissionName"];
            }
            
            private void InitClass() {
                this.columnRoleName = new global::System.Data.DataColumn("RoleName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRoleName);
                this.columnRoleName.AllowDBNull = true;
                this.columnRoleName.MaxLength = 255;
                this.columnPermissionName = new global::System.Data.DataColumn("PermissionName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPermissionName);
                this.columnPermissionName.AllowDBNull = true;
                // Both child columns accept DBNull and hold at most 255 characters.
                this.columnPermissionName.MaxLength = 255;
            }
            
            public GetRolePermission1Row NewGetRolePermission1Row() {
                return ((GetRolePermission1Row)(this.NewRow()));
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                // Makes every row this table creates a GetRolePermission1Row, which the typed
                // indexer and the parent's child-row cast depend on.
                return new GetRolePermission1Row(builder);
            }
            
            protected override global::System.Type GetRowType() {
                // Gives the base class the element type for row arrays of this table. That is what
                // lets the parent's GetGetRolePermission1Rows cast its result.
                return typeof(GetRolePermission1Row);
            }
            
            public void RemoveGetRolePermission1Row(GetRolePermission1Row row) {
                this.Rows.Remove(row);
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public class GetRolePermission1Row : global::System.Data.DataRow {
            
            private GetRolePermission1DataTable tableGetRolePermission1;
            
            internal GetRolePermission1Row(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                // Typed owner table, cached once when the row is built.
                this.tableGetRolePermission1 = ((GetRolePermission1DataTable)(this.Table));
            }
            
            public string RoleName {
                get {
                    try {
                        return ((string)(this[this.tableGetRolePermission1.RoleNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value RoleName because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGetRolePermission1.RoleNameColumn] = value;
                }
            }
            
            public bool IsRoleNameNull() {
                return this.IsNull(this.tableGetRolePermission1.RoleNameColumn);
            }
            
            public void SetRoleNameNull() {
                this[this.tableGetRolePermission1.RoleNameColumn] = global::System.Convert.DBNull;
            }
            
            public string PermissionName {
                get {
                    try {
                        // A DBNull PermissionName throws StrongTypingException here;
                        // IsPermissionNameNull tells the caller beforehand.
                        return ((string)(this[this.tableGetRolePermission1.PermissionNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value PermissionName because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGetRolePermission1.PermissionNameColumn] = value;
                }
            }
            
            public bool IsPermissionNameNull() {
                return this.IsNull(this.tableGetRolePermission1.PermissionNameColumn);
            }
            
            public void SetPermissionNameNull() {
                this[this.tableGetRolePermission1.PermissionNameColumn] = global::System.Convert.DBNull;
            }
            
            public GetRolePermissionRow GetRolePermissionRow {
                get {
                    // Looks the relation up by name on the table's parent relations. The result is
                    // null when no parent row has this row's RoleName, as when RoleName is DBNull.
                    return ((GetRolePermissionRow)(this.GetParentRow(this.Table.ParentRelations["GetRolePermission_GetRolePermission1"])));
                }
                set {
                    // SetParentRow links the rows by copying the parent's key into this row's
                    // RoleName. That shared value is the whole link.
                    this.SetParentRow(value, this.Table.ParentRelations["GetRolePermission_GetRolePermission1"]);
                }
            }
            
        }
    }
}

#pragma warning restore 1591
