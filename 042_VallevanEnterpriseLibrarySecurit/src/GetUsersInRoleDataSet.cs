/*
 * Holds the users that belong to a role in a DataSet with one table named RoleUser. Each row pairs
 * a user, by name and id, with a role, by id and name. The constructor runs InitClass, which
 * creates the typed table and attaches string metadata. RoleUserDataTable then builds and caches
 * four columns, and RoleUserRow reads and writes its values through them. After a clone, InitVars
 * finds the table and columns again by name, so the cached fields refer to the copy rather than
 * the original.
 */
#pragma warning disable 1591

namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public class GetUsersInRoleDataSet : global::System.Data.DataSet {
        
        /// <summary>
        /// Reference to the table added in InitClass, refreshed by InitVars after cloning.
        /// </summary>
        private RoleUserDataTable tableRoleUser;
        
        /// <summary>
        /// BeginInit and EndInit bracket the schema setup as one initialization step.
        /// </summary>
        public GetUsersInRoleDataSet() {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }
        
        /// <summary>
        /// Content visibility makes the designer serialize the table's contents, since the property
        /// has no setter.
        /// </summary>
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public RoleUserDataTable RoleUser {
            get {
                return this.tableRoleUser;
            }
        }
        
        /// <summary>
        /// base.Clone copies the schema without rows. InitVars then binds tableRoleUser to the
        /// copy's own RoleUser table, so the copy's property does not return this set's table.
        /// </summary>
        public override global::System.Data.DataSet Clone() {
            GetUsersInRoleDataSet cln = ((GetUsersInRoleDataSet)(base.Clone()));
            cln.InitVars();
            return cln;
        }
        
        /// <summary>
        /// The table is looked up by the name "RoleUser". If it is absent, the field and property
        /// become null. A plain DataTable under that name makes the cast throw.
        /// </summary>
        internal void InitVars() {
            this.tableRoleUser = ((RoleUserDataTable)(base.Tables["RoleUser"]));
            if ((this.tableRoleUser != null)) {
                this.tableRoleUser.InitVars();
            }
        }
        
        /// <summary>
        /// Runs once per instance from the constructor; a repeat would throw, because
        /// ExtendedProperties.Add rejects keys that already exist.
        /// </summary>
        private void InitClass() {
            this.DataSetName = "GetUsersInRoleDataSet";
            // This is the XML namespace used when the set is written to or read from XML.
            this.Namespace = "http://www.tempuri.org/GetUsersInRole";
            this.tableRoleUser = new RoleUserDataTable();
            base.Tables.Add(this.tableRoleUser);
            // These metadata entries are string pairs carried with the DataSet; nothing here reads
            // them back.
            this.ExtendedProperties.Add("DataAdapterName", "GetUsersInRoleDataAdapter");
            this.ExtendedProperties.Add("DataSetName", "GetUsersInRoleDataSet");
            this.ExtendedProperties.Add("DataAdapterInterfaceName", "IGetUsersInRoleDataAdapter");
            this.ExtendedProperties.Add("ObjectName", "GetUsersInRole");
            this.ExtendedProperties.Add("ObjectDescription", "GetUsersInRole");
            this.ExtendedProperties.Add("ObjectType", "DataProvider");
            this.ExtendedProperties.Add("DataChangeFrequency", "PrettyOften");
            this.ExtendedProperties.Add("CachePriority", "Medium");
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public class RoleUserDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            /// <summary>
            /// The four column fields are set in InitClass and again by InitVars after a clone, and
            /// every RoleUserRow accessor goes through them.
            /// </summary>
            private global::System.Data.DataColumn columnUserName;
            
            private global::System.Data.DataColumn columnRoleId;
            
            private global::System.Data.DataColumn columnUserId;
            
            private global::System.Data.DataColumn columnRoleName;
            
            /// <summary>
            /// InitVars on the DataSet finds this table by exactly this name.
            /// </summary>
            public RoleUserDataTable() {
                this.TableName = "RoleUser";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            public global::System.Data.DataColumn UserNameColumn {
                get {
                    return this.columnUserName;
                }
            }
            
            public global::System.Data.DataColumn RoleIdColumn {
                get {
                    return this.columnRoleId;
                }
            }
            
            public global::System.Data.DataColumn UserIdColumn {
                get {
                    return this.columnUserId;
                }
            }
            
            public global::System.Data.DataColumn RoleNameColumn {
                get {
                    return this.columnRoleName;
                }
            }
            
            /// <summary>
            /// Browsable(false) hides the count from property grids; the value is the live row
            /// count.
            /// </summary>
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            /// <summary>
            /// Valid indexes run from 0 to Count - 1; indexes outside that range throw from the row
            /// collection.
            /// </summary>
            public RoleUserRow this[int index] {
                get {
                    return ((RoleUserRow)(this.Rows[index]));
                }
            }
            
            /// <summary>
            /// The row should come from NewRoleUserRow on this table and must be detached, or the
            /// collection throws.
            /// </summary>
            public void AddRoleUserRow(RoleUserRow row) {
                this.Rows.Add(row);
            }
            
            /// <summary>
            /// Values are assigned by position in the column order InitClass builds: UserName,
            /// RoleId, UserId, RoleName. For example, AddRoleUserRow("admin", 3, 7, "Editors")
            /// stores 3 as RoleId and 7 as UserId. Because both ids are int, passing them in
            /// swapped order compiles and stores each id in the other column. A null string leaves
            /// its column DBNull, and names over 255 characters are rejected.
            /// </summary>
            public RoleUserRow AddRoleUserRow(string userName, int roleId, int userId, string roleName) {
                RoleUserRow rowRoleUserRow = ((RoleUserRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        userName,
                        roleId,
                        userId,
                        roleName};
                rowRoleUserRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowRoleUserRow);
                return rowRoleUserRow;
            }
            
            /// <summary>
            /// Yields rows as DataRow objects in collection order; callers cast each one to
            /// RoleUserRow.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            /// <summary>
            /// The base clone creates a rowless copy through CreateInstance. InitVars then rebinds
            /// the four column fields to the copy's columns.
            /// </summary>
            public override global::System.Data.DataTable Clone() {
                RoleUserDataTable cln = ((RoleUserDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            /// <summary>
            /// Makes base cloning produce a RoleUserDataTable, so the cast in Clone succeeds.
            /// </summary>
            protected override global::System.Data.DataTable CreateInstance() {
                return new RoleUserDataTable();
            }
            
            /// <summary>
            /// Each column is found by name. A missing one leaves its field null, and the matching
            /// row accessor would then fail.
            /// </summary>
            internal void InitVars() {
                this.columnUserName = base.Columns["UserName"];
                this.columnRoleId = base.Columns["RoleId"];
                this.columnUserId = base.Columns["UserId"];
                this.columnRoleName = base.Columns["RoleName"];
            }
            
            /// <summary>
            /// The order in which columns are added here fixes the positions that AddRoleUserRow
            /// relies on. All four columns accept DBNull.
            /// </summary>
            private void InitClass() {
                this.columnUserName = new global::System.Data.DataColumn("UserName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserName);
                this.columnUserName.AllowDBNull = true;
                this.columnUserName.MaxLength = 255;
                this.columnRoleId = new global::System.Data.DataColumn("RoleId", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRoleId);
                this.columnRoleId.AllowDBNull = true;
                this.columnUserId = new global::System.Data.DataColumn("UserId", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserId);
                this.columnUserId.AllowDBNull = true;
                this.columnRoleName = new global::System.Data.DataColumn("RoleName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRoleName);
                this.columnRoleName.AllowDBNull = true;
                this.columnRoleName.MaxLength = 255;
            }
            
            /// <summary>
            /// NewRow goes through NewRowFromBuilder, so the cast holds. The row stays detached
            /// until it is added.
            /// </summary>
            public RoleUserRow NewRoleUserRow() {
                return ((RoleUserRow)(this.NewRow()));
            }
            
            /// <summary>
            /// The base NewRow calls this factory, which makes every row of this table a
            /// RoleUserRow.
            /// </summary>
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new RoleUserRow(builder);
            }
            
            /// <summary>
            /// Reports RoleUserRow as the row type, so arrays of rows built by the base class are
            /// typed to match.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(RoleUserRow);
            }
            
            /// <summary>
            /// Takes the row out of the collection outright instead of marking it as deleted.
            /// </summary>
            public void RemoveRoleUserRow(RoleUserRow row) {
                this.Rows.Remove(row);
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public class RoleUserRow : global::System.Data.DataRow {
            
            /// <summary>
            /// The owning table, cached in the constructor so accessors can reach its typed
            /// columns.
            /// </summary>
            private RoleUserDataTable tableRoleUser;
            
            /// <summary>
            /// Rows are built through RoleUserDataTable.NewRowFromBuilder, which is why casting
            /// Table to RoleUserDataTable holds.
            /// </summary>
            internal RoleUserRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableRoleUser = ((RoleUserDataTable)(this.Table));
            }
            
            /// <summary>
            /// A DBNull value makes the cast throw InvalidCastException, which is rethrown as
            /// StrongTypingException. Check IsUserNameNull first when the value may be empty.
            /// </summary>
            public string UserName {
                get {
                    try {
                        return ((string)(this[this.tableRoleUser.UserNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value UserName because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tableRoleUser.UserNameColumn] = value;
                }
            }
            
            public bool IsUserNameNull() {
                return this.IsNull(this.tableRoleUser.UserNameColumn);
            }
            
            public void SetUserNameNull() {
                this[this.tableRoleUser.UserNameColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Follows the same DBNull rule: an unset RoleId throws instead of returning 0.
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
            
            /// <summary>
            /// Always allowed here, because InitClass sets AllowDBNull on every column.
            /// </summary>
            public void SetRoleIdNull() {
                this[this.tableRoleUser.RoleIdColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Follows the same DBNull rule as RoleId; check IsUserIdNull before reading.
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
                set {
                    this[this.tableRoleUser.UserIdColumn] = value;
                }
            }
            
            public bool IsUserIdNull() {
                return this.IsNull(this.tableRoleUser.UserIdColumn);
            }
            
            public void SetUserIdNull() {
                this[this.tableRoleUser.UserIdColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Follows the same DBNull rule, and a set value must fit within 255 characters.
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
            
            /// <summary>
            /// Afterwards IsRoleNameNull returns true and reading RoleName throws
            /// StrongTypingException.
            /// </summary>
            public void SetRoleNameNull() {
                this[this.tableRoleUser.RoleNameColumn] = global::System.Convert.DBNull;
            }
            
        }
    }
}

#pragma warning restore 1591
