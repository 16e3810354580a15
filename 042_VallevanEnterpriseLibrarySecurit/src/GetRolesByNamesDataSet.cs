/*
 * Holds a list of roles, each an optional integer id and an optional name of up to 255 characters,
 * as a typed single-table DataSet over standard ADO.NET. The constructor builds the Role table,
 * and the table's constructor builds its two columns. Rows the table creates come back as RoleRow
 * through NewRowFromBuilder, and each RoleRow keeps its table so its properties can use the cached
 * column objects. No key or unique constraint is defined, so the same id or name may appear in
 * several rows. Clone lets the base copy the schema, and InitVars then re-reads the table and its
 * columns by name.
 */
#pragma warning disable 1591

namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public class GetRolesByNamesDataSet : global::System.Data.DataSet {
        
        /// <summary>
        /// Typed reference to the single Role table, set in InitClass and reset on a clone by
        /// InitVars.
        /// </summary>
        private RoleDataTable tableRole;
        
        public GetRolesByNamesDataSet() {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }
        
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public RoleDataTable Role {
            get {
                return this.tableRole;
            }
        }
        
        public override global::System.Data.DataSet Clone() {
            GetRolesByNamesDataSet cln = ((GetRolesByNamesDataSet)(base.Clone()));
            // The base Clone gives a copy with the schema but no rows; InitVars makes its typed
            // field refer to the copy's own Role table.
            cln.InitVars();
            return cln;
        }
        
        internal void InitVars() {
            this.tableRole = ((RoleDataTable)(base.Tables["Role"]));
            // Tables[name] returns null for a missing table, so the column rebinding is skipped
            // rather than failing.
            if ((this.tableRole != null)) {
                this.tableRole.InitVars();
            }
        }
        
        private void InitClass() {
            this.DataSetName = "GetRolesByNamesDataSet";
            this.Namespace = "http://www.tempuri.org/GetRolesByNames";
            this.tableRole = new RoleDataTable();
            base.Tables.Add(this.tableRole);
            // Metadata strings under fixed keys. A second Add with the same key would throw, so
            // this runs once, from the constructor.
            this.ExtendedProperties.Add("DataAdapterName", "GetRolesByNamesDataAdapter");
            this.ExtendedProperties.Add("DataSetName", "GetRolesByNamesDataSet");
            this.ExtendedProperties.Add("DataAdapterInterfaceName", "IGetRolesByNamesDataAdapter");
            this.ExtendedProperties.Add("ObjectName", "GetRolesByNames");
            this.ExtendedProperties.Add("ObjectDescription", "GetRolesByNames");
            this.ExtendedProperties.Add("ObjectType", "DataProvider");
            this.ExtendedProperties.Add("DataChangeFrequency", "PrettyOften");
            this.ExtendedProperties.Add("CachePriority", "Medium");
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public class RoleDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            /// <summary>
            /// Cached column objects, indexed directly by RoleRow; InitVars rebinds them by name on
            /// a cloned table.
            /// </summary>
            private global::System.Data.DataColumn columnRoleId;
            
            private global::System.Data.DataColumn columnRoleName;
            
            public RoleDataTable() {
                this.TableName = "Role";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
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
            
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            public RoleRow this[int index] {
                get {
                    // The cast is valid because NewRowFromBuilder makes every row of this table a
                    // RoleRow. Out-of-range indexes throw from Rows.
                    return ((RoleRow)(this.Rows[index]));
                }
            }
            
            public void AddRoleRow(RoleRow row) {
                this.Rows.Add(row);
            }
            
            /// <summary>
            /// ItemArray is filled by position in column order: AddRoleRow(3, "R") gives RoleId 3
            /// and RoleName "R". Nothing here checks for an existing row with the same id or name.
            /// </summary>
            public RoleRow AddRoleRow(int roleId, string roleName) {
                RoleRow rowRoleRow = ((RoleRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        roleId,
                        roleName};
                rowRoleRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowRoleRow);
                return rowRoleRow;
            }
            
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            public override global::System.Data.DataTable Clone() {
                RoleDataTable cln = ((RoleDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                // Lets base-class copying create a RoleDataTable rather than a plain DataTable, so
                // the typed members keep working on the copy.
                return new RoleDataTable();
            }
            
            internal void InitVars() {
                this.columnRoleId = base.Columns["RoleId"];
                this.columnRoleName = base.Columns["RoleName"];
            }
            
            private void InitClass() {
                this.columnRoleId = new global::System.Data.DataColumn("RoleId", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRoleId);
                // RoleId may be DBNull, so callers reading RoleId should test IsRoleIdNull first.
                this.columnRoleId.AllowDBNull = true;
                this.columnRoleName = new global::System.Data.DataColumn("RoleName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRoleName);
                this.columnRoleName.AllowDBNull = true;
                // A RoleName longer than 255 characters is rejected when it is assigned.
                this.columnRoleName.MaxLength = 255;
            }
            
            public RoleRow NewRoleRow() {
                return ((RoleRow)(this.NewRow()));
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                // NewRow goes through here, so every row this table creates is a RoleRow.
                return new RoleRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(RoleRow);
            }
            
            public void RemoveRoleRow(RoleRow row) {
                // Removes the row from the collection immediately instead of marking it deleted.
                this.Rows.Remove(row);
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public class RoleRow : global::System.Data.DataRow {
            
            private RoleDataTable tableRole;
            
            internal RoleRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                // Keeps the typed owner table so the properties can use its column objects
                // directly.
                this.tableRole = ((RoleDataTable)(this.Table));
            }
            
            public int RoleId {
                get {
                    try {
                        // DBNull in RoleId makes the cast throw InvalidCastException, which is
                        // rethrown as StrongTypingException.
                        return ((int)(this[this.tableRole.RoleIdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value RoleId because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tableRole.RoleIdColumn] = value;
                }
            }
            
            public bool IsRoleIdNull() {
                return this.IsNull(this.tableRole.RoleIdColumn);
            }
            
            public void SetRoleIdNull() {
                // Stores DBNull, which the column allows; IsRoleIdNull returns true afterwards.
                this[this.tableRole.RoleIdColumn] = global::System.Convert.DBNull;
            }
            
            public string RoleName {
                get {
                    try {
                        return ((string)(this[this.tableRole.RoleNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value RoleName because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tableRole.RoleNameColumn] = value;
                }
            }
            
            public bool IsRoleNameNull() {
                return this.IsNull(this.tableRole.RoleNameColumn);
            }
            
            public void SetRoleNameNull() {
                // Stores DBNull in RoleName; reading RoleName afterwards throws
                // StrongTypingException until a string is set again.
                this[this.tableRole.RoleNameColumn] = global::System.Convert.DBNull;
            }
            
        }
    }
}

#pragma warning restore 1591
