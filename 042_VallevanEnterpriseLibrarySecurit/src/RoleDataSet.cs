/*
 * Keeps roles in memory as a DataSet holding one typed table named Role, whose rows are RoleRow
 * objects with typed properties for id, name, description and administrator flag. The set's
 * constructor creates the table, and the table's constructor defines its four columns, the RoleId
 * primary key and a uniqueness rule on RoleName. Rows come from the table's NewRow override, so
 * every row is a RoleRow, and each typed accessor goes through column and table references cached
 * in fields. Clone produces a fresh schema copy, so it calls InitVars to rebind those cached
 * fields by name before the copy is used.
 */
#pragma warning disable 1591

namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public class RoleDataSet : global::System.Data.DataSet {
        
        /// <summary>
        /// Reference to the Role table, set by InitClass during construction and re-read by
        /// InitVars after a clone; the Role property returns it as is.
        /// </summary>
        private RoleDataTable tableRole;
        
        /// <summary>
        /// BeginInit and EndInit bracket InitClass so the table and its settings are added as one
        /// initialization step.
        /// </summary>
        public RoleDataSet() {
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
        
        /// <summary>
        /// The cast holds because base.Clone creates an instance of this same type; InitVars then
        /// points tableRole, and through it the column fields, at the table that the clone's Tables
        /// collection actually holds.
        /// </summary>
        public override global::System.Data.DataSet Clone() {
            RoleDataSet cln = ((RoleDataSet)(base.Clone()));
            cln.InitVars();
            return cln;
        }
        
        /// <summary>
        /// The lookup is by the name Role, which must match TableName in RoleDataTable; when no
        /// table has that name the field becomes null and the column rebinding is skipped.
        /// </summary>
        internal void InitVars() {
            this.tableRole = ((RoleDataTable)(base.Tables["Role"]));
            if ((this.tableRole != null)) {
                this.tableRole.InitVars();
            }
        }
        
        private void InitClass() {
            this.DataSetName = "RoleDataSet";
            this.Namespace = "http://www.tempuri.org/Role";
            this.tableRole = new RoleDataTable();
            base.Tables.Add(this.tableRole);
            // Extended properties are string metadata carried with the set; nothing in this file
            // reads them back.
            this.ExtendedProperties.Add("DataAdapterName", "RoleDataAdapter");
            this.ExtendedProperties.Add("DataSetName", "RoleDataSet");
            this.ExtendedProperties.Add("DataAdapterInterfaceName", "IRoleDataAdapter");
            this.ExtendedProperties.Add("ObjectName", "Role");
            this.ExtendedProperties.Add("ObjectDescription", "Role");
            this.ExtendedProperties.Add("ObjectType", "BusinessComponent");
            this.ExtendedProperties.Add("DataChangeFrequency", "PrettyOften");
            this.ExtendedProperties.Add("CachePriority", "Medium");
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public class RoleDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            /// <summary>
            /// Column references cached so row accessors avoid name lookups; InitClass creates them
            /// and InitVars rebinds them by name after a clone.
            /// </summary>
            private global::System.Data.DataColumn columnRoleId;
            
            private global::System.Data.DataColumn columnRoleName;
            
            private global::System.Data.DataColumn columnRoleDescription;
            
            private global::System.Data.DataColumn columnRoleIsAdministrator;
            
            /// <summary>
            /// TableName is set first so the table is already called Role when RoleDataSet adds it
            /// and InitVars later finds it by that name.
            /// </summary>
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
            
            public global::System.Data.DataColumn RoleDescriptionColumn {
                get {
                    return this.columnRoleDescription;
                }
            }
            
            public global::System.Data.DataColumn RoleIsAdministratorColumn {
                get {
                    return this.columnRoleIsAdministrator;
                }
            }
            
            /// <summary>
            /// Rows.Count also counts rows marked Deleted that have not been accepted yet, so it
            /// can be larger than the number of live roles.
            /// </summary>
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            /// <summary>
            /// The index is zero-based and must lie in 0..Count-1, otherwise Rows throws; the cast
            /// holds because NewRowFromBuilder makes every row in this table a RoleRow.
            /// </summary>
            public RoleRow this[int index] {
                get {
                    return ((RoleRow)(this.Rows[index]));
                }
            }
            
            /// <summary>
            /// Rows.Add rejects a row that already belongs to a table, one whose RoleName repeats
            /// an existing row, and one with a required column still DBNull.
            /// </summary>
            public void AddRoleRow(RoleRow row) {
                this.Rows.Add(row);
            }
            
            /// <summary>
            /// The null first element means no value is given for RoleId, so it keeps the
            /// auto-increment value NewRow assigned: the first row added gets -1, the next -2. A
            /// null roleName or roleDescription is likewise treated as no value, leaving a required
            /// column DBNull, so Rows.Add rejects the row; a name over 255 or a description over
            /// 128 characters is rejected too.
            /// </summary>
            public RoleRow AddRoleRow(string roleName, string roleDescription, bool roleIsAdministrator) {
                RoleRow rowRoleRow = ((RoleRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        null,
                        roleName,
                        roleDescription,
                        roleIsAdministrator};
                rowRoleRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowRoleRow);
                return rowRoleRow;
            }
            
            /// <summary>
            /// Rows.Find searches the RoleId primary key and returns null when no row has that id;
            /// for example, a row given id -1 by auto-increment is found with FindByRoleId(-1).
            /// </summary>
            public RoleRow FindByRoleId(int roleId) {
                return ((RoleRow)(this.Rows.Find(new object[] {
                            roleId})));
            }
            
            /// <summary>
            /// Yields each row in Rows, including rows marked Deleted; each is a RoleRow but is
            /// typed as object here.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            /// <summary>
            /// base.Clone builds the copy through CreateInstance and copies the schema but not the
            /// rows; InitVars then rebinds the column fields to the copy's own columns.
            /// </summary>
            public override global::System.Data.DataTable Clone() {
                RoleDataTable cln = ((RoleDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            /// <summary>
            /// Lets the base class create a RoleDataTable rather than a plain DataTable when it
            /// clones, which the cast in Clone depends on.
            /// </summary>
            protected override global::System.Data.DataTable CreateInstance() {
                return new RoleDataTable();
            }
            
            /// <summary>
            /// Every lookup is by column name, so renaming a column in InitClass without changing
            /// it here leaves that field null and breaks its row accessors.
            /// </summary>
            internal void InitVars() {
                this.columnRoleId = base.Columns["RoleId"];
                this.columnRoleName = base.Columns["RoleName"];
                this.columnRoleDescription = base.Columns["RoleDescription"];
                this.columnRoleIsAdministrator = base.Columns["RoleIsAdministrator"];
            }
            
            private void InitClass() {
                // RoleId is required and counts down from -1 in steps of -1, so locally added rows
                // get -1, -2, -3 and so on, values that differ from any zero or positive ids
                // already in the table.
                this.columnRoleId = new global::System.Data.DataColumn("RoleId", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRoleId);
                this.columnRoleId.AllowDBNull = false;
                this.columnRoleId.AutoIncrement = true;
                this.columnRoleId.AutoIncrementSeed = -1;
                this.columnRoleId.AutoIncrementStep = -1;
                // RoleName is required and capped at 255 characters; the Unique_RoleName
                // constraint below also keeps names distinct across rows.
                this.columnRoleName = new global::System.Data.DataColumn("RoleName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRoleName);
                this.columnRoleName.AllowDBNull = false;
                this.columnRoleName.MaxLength = 255;
                this.columnRoleDescription = new global::System.Data.DataColumn("RoleDescription", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRoleDescription);
                this.columnRoleDescription.AllowDBNull = false;
                this.columnRoleDescription.MaxLength = 128;
                this.columnRoleIsAdministrator = new global::System.Data.DataColumn("RoleIsAdministrator", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRoleIsAdministrator);
                this.columnRoleIsAdministrator.AllowDBNull = false;
                // Making RoleId the primary key gives Rows.Find its index for FindByRoleId and
                // also forces RoleId values to be unique.
                this.PrimaryKey = new global::System.Data.DataColumn[] {
                            this.columnRoleId};
                // The false argument marks this as a plain unique constraint, not the primary key;
                // while constraints are enforced, adding a row or renaming one so that two rows
                // share a RoleName throws a ConstraintException.
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Unique_RoleName", new global::System.Data.DataColumn[] {
                                this.columnRoleName}, false));
            }
            
            /// <summary>
            /// Returns a detached RoleRow that already holds its auto-increment RoleId; it joins
            /// the table only when passed to AddRoleRow.
            /// </summary>
            public RoleRow NewRoleRow() {
                return ((RoleRow)(this.NewRow()));
            }
            
            /// <summary>
            /// NewRow calls this to build each row, so every row this table creates is a RoleRow.
            /// </summary>
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new RoleRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(RoleRow);
            }
            
            /// <summary>
            /// Rows.Remove takes the row out at once instead of marking it Deleted, so no pending
            /// delete is left among the table's changes.
            /// </summary>
            public void RemoveRoleRow(RoleRow row) {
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
                this.tableRole = ((RoleDataTable)(this.Table));
            }
            
            /// <summary>
            /// The int cast is not wrapped, so reading RoleId while it holds DBNull throws
            /// InvalidCastException rather than the StrongTypingException the other accessors use.
            /// </summary>
            public int RoleId {
                get {
                    return ((int)(this[this.tableRole.RoleIdColumn]));
                }
                set {
                    this[this.tableRole.RoleIdColumn] = value;
                }
            }
            
            /// <summary>
            /// Callers check this before reading the typed properties, which throw on DBNull
            /// instead of returning null.
            /// </summary>
            public bool IsRoleIdNull() {
                return this.IsNull(this.tableRole.RoleIdColumn);
            }
            
            public void SetRoleIdNull() {
                this[this.tableRole.RoleIdColumn] = global::System.Convert.DBNull;
            }
            
            public string RoleName {
                get {
                    // A DBNull value cannot be cast to string; the InvalidCastException is
                    // rethrown as a StrongTypingException naming the column, with the original
                    // kept as inner exception.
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
                this[this.tableRole.RoleNameColumn] = global::System.Convert.DBNull;
            }
            
            public string RoleDescription {
                get {
                    try {
                        return ((string)(this[this.tableRole.RoleDescriptionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value RoleDescription because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tableRole.RoleDescriptionColumn] = value;
                }
            }
            
            public bool IsRoleDescriptionNull() {
                return this.IsNull(this.tableRole.RoleDescriptionColumn);
            }
            
            public void SetRoleDescriptionNull() {
                this[this.tableRole.RoleDescriptionColumn] = global::System.Convert.DBNull;
            }
            
            public bool RoleIsAdministrator {
                get {
                    try {
                        return ((bool)(this[this.tableRole.RoleIsAdministratorColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value RoleIsAdministrator because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tableRole.RoleIsAdministratorColumn] = value;
                }
            }
            
            public bool IsRoleIsAdministratorNull() {
                return this.IsNull(this.tableRole.RoleIsAdministratorColumn);
            }
            
            public void SetRoleIsAdministratorNull() {
                this[this.tableRole.RoleIsAdministratorColumn] = global::System.Convert.DBNull;
            }
            
        }
    }
}

#pragma warning restore 1591
