/*
 * Holds users looked up by name in a DataSet with one table named User, whose rows carry an
 * integer UserId and a UserName. The constructor runs InitClass, which creates the typed table and
 * attaches string metadata. UserDataTable then builds and caches its two columns, and UserRow
 * reads and writes its values through them. After a clone, InitVars looks the table and columns up
 * by name again, so the cached fields refer to the copy's objects.
 */
#pragma warning disable 1591

namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public class GetUsersByNamesDataSet : global::System.Data.DataSet {
        
        /// <summary>
        /// Reference to the table added in InitClass, refreshed by InitVars whenever the set is
        /// cloned.
        /// </summary>
        private UserDataTable tableUser;
        
        /// <summary>
        /// BeginInit and EndInit bracket the schema setup as a single initialization step.
        /// </summary>
        public GetUsersByNamesDataSet() {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }
        
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public UserDataTable User {
            get {
                return this.tableUser;
            }
        }
        
        /// <summary>
        /// base.Clone copies the schema without rows. InitVars then rebinds tableUser to the copy's
        /// own User table.
        /// </summary>
        public override global::System.Data.DataSet Clone() {
            GetUsersByNamesDataSet cln = ((GetUsersByNamesDataSet)(base.Clone()));
            cln.InitVars();
            return cln;
        }
        
        /// <summary>
        /// The table is found by the name "User". If it is absent, the field and the User property
        /// become null.
        /// </summary>
        internal void InitVars() {
            this.tableUser = ((UserDataTable)(base.Tables["User"]));
            if ((this.tableUser != null)) {
                this.tableUser.InitVars();
            }
        }
        
        /// <summary>
        /// Runs once per instance; repeating it would throw, because ExtendedProperties.Add rejects
        /// duplicate keys.
        /// </summary>
        private void InitClass() {
            this.DataSetName = "GetUsersByNamesDataSet";
            this.Namespace = "http://www.tempuri.org/GetUsersByNames";
            this.tableUser = new UserDataTable();
            base.Tables.Add(this.tableUser);
            // These metadata entries are string pairs carried with the DataSet; this class does
            // not read them.
            this.ExtendedProperties.Add("DataAdapterName", "GetUsersByNamesDataAdapter");
            this.ExtendedProperties.Add("DataSetName", "GetUsersByNamesDataSet");
            this.ExtendedProperties.Add("DataAdapterInterfaceName", "IGetUsersByNamesDataAdapter");
            this.ExtendedProperties.Add("ObjectName", "GetUsersByNames");
            this.ExtendedProperties.Add("ObjectDescription", "GetUsersByNames");
            this.ExtendedProperties.Add("ObjectType", "DataProvider");
            this.ExtendedProperties.Add("DataChangeFrequency", "PrettyOften");
            this.ExtendedProperties.Add("CachePriority", "Medium");
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public class UserDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            /// <summary>
            /// Set in InitClass and again by InitVars after a clone; UserRow reads its values
            /// through these fields.
            /// </summary>
            private global::System.Data.DataColumn columnUserId;
            
            private global::System.Data.DataColumn columnUserName;
            
            /// <summary>
            /// The DataSet's InitVars depends on this exact table name.
            /// </summary>
            public UserDataTable() {
                this.TableName = "User";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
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
            
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            /// <summary>
            /// Valid indexes run from 0 to Count - 1; the row collection throws outside that range.
            /// </summary>
            public UserRow this[int index] {
                get {
                    return ((UserRow)(this.Rows[index]));
                }
            }
            
            /// <summary>
            /// The row must come from NewUserRow on this table and be detached, or the collection
            /// throws.
            /// </summary>
            public void AddUserRow(UserRow row) {
                this.Rows.Add(row);
            }
            
            /// <summary>
            /// The arguments map by position to UserId and then UserName, the order InitClass adds
            /// the columns. For example, AddUserRow(7, "admin") stores 7 and "admin". A null name
            /// leaves that column DBNull, and a name over 255 characters is rejected.
            /// </summary>
            public UserRow AddUserRow(int userId, string userName) {
                UserRow rowUserRow = ((UserRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        userId,
                        userName};
                rowUserRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowUserRow);
                return rowUserRow;
            }
            
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            /// <summary>
            /// The base clone makes a rowless copy through CreateInstance. InitVars then points the
            /// column fields at the copy's columns.
            /// </summary>
            public override global::System.Data.DataTable Clone() {
                UserDataTable cln = ((UserDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            /// <summary>
            /// Lets base cloning produce a UserDataTable, so the cast in Clone succeeds.
            /// </summary>
            protected override global::System.Data.DataTable CreateInstance() {
                return new UserDataTable();
            }
            
            /// <summary>
            /// A column missing under its name leaves its field null, and the row accessors would
            /// then fail.
            /// </summary>
            internal void InitVars() {
                this.columnUserId = base.Columns["UserId"];
                this.columnUserName = base.Columns["UserName"];
            }
            
            /// <summary>
            /// The order in which columns are added fixes their positions for ItemArray; both
            /// columns accept DBNull.
            /// </summary>
            private void InitClass() {
                this.columnUserId = new global::System.Data.DataColumn("UserId", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserId);
                this.columnUserId.AllowDBNull = true;
                this.columnUserName = new global::System.Data.DataColumn("UserName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserName);
                this.columnUserName.AllowDBNull = true;
                this.columnUserName.MaxLength = 255;
            }
            
            /// <summary>
            /// NewRow goes through NewRowFromBuilder, so the cast holds. The row stays detached
            /// until it is added.
            /// </summary>
            public UserRow NewUserRow() {
                return ((UserRow)(this.NewRow()));
            }
            
            /// <summary>
            /// The base NewRow calls this factory, which makes every row of this table a UserRow.
            /// </summary>
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new UserRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(UserRow);
            }
            
            /// <summary>
            /// Removes the row outright instead of marking it as deleted.
            /// </summary>
            public void RemoveUserRow(UserRow row) {
                this.Rows.Remove(row);
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public class UserRow : global::System.Data.DataRow {
            
            /// <summary>
            /// The owning table, cached so that accessors can reach its typed column references.
            /// </summary>
            private UserDataTable tableUser;
            
            internal UserRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableUser = ((UserDataTable)(this.Table));
            }
            
            /// <summary>
            /// DBNull makes the cast throw InvalidCastException, which is rethrown as
            /// StrongTypingException. Call IsUserIdNull first when the value may be empty.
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
            /// Follows the same DBNull rule as UserId.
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
            /// Allowed because UserName has AllowDBNull set; afterwards reading UserName throws.
            /// </summary>
            public void SetUserNameNull() {
                this[this.tableUser.UserNameColumn] = global::System.Convert.DBNull;
            }
            
        }
    }
}

#pragma warning restore 1591
