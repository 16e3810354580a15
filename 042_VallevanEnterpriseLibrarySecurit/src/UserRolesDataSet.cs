/*
 * Keeps users together with their role assignments in memory as two typed tables, User and
 * RoleUser, joined on UserId by a foreign key and a relation both named User_RoleUser. The set's
 * constructor builds both tables, then adds the foreign key to RoleUser so deleting or re-keying a
 * user cascades to its role rows, and registers the nested relation that UserRow.GetRoleUserRows
 * and RoleUserRow.UserRow follow by name. User rows get negative ids from auto-increment, and the
 * cascading update carries a changed UserId into the child rows. Every typed accessor reads
 * column, table or relation fields cached at construction, which Clone rebinds by name through
 * InitVars.
 */
#pragma warning disable 1591

namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public class UserRolesDataSet : global::System.Data.DataSet {
        
        /// <summary>
        /// Reference to the User table, the parent side of the User_RoleUser relation; set by
        /// InitClass and re-read by InitVars.
        /// </summary>
        private UserDataTable tableUser;
        
        /// <summary>
        /// Reference to the RoleUser table, the child side of that relation.
        /// </summary>
        private RoleUserDataTable tableRoleUser;
        
        /// <summary>
        /// Cached User_RoleUser relation; InitVars re-reads it by that name, the same name
        /// GetRoleUserRows and RoleUserRow.UserRow look up on their tables.
        /// </summary>
        private global::System.Data.DataRelation relationUser_RoleUser;
        
        /// <summary>
        /// BeginInit and EndInit bracket InitClass, which builds both tables, the foreign key and
        /// the relation.
        /// </summary>
        public UserRolesDataSet() {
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
        
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public RoleUserDataTable RoleUser {
            get {
                return this.tableRoleUser;
            }
        }
        
        /// <summary>
        /// The cast holds because base.Clone creates this same type; InitVars then rebinds both
        /// table fields, their column fields and the relation field to the copy's own objects, so
        /// the User and RoleUser properties refer to tables inside the copy.
        /// </summary>
        public override global::System.Data.DataSet Clone() {
            UserRolesDataSet cln = ((UserRolesDataSet)(base.Clone()));
            cln.InitVars();
            return cln;
        }
        
        /// <summary>
        /// The names User, RoleUser and User_RoleUser must match TableName in each table class and
        /// the name given in InitClass; a missing table is skipped, and a missing relation leaves
        /// the field null.
        /// </summary>
        internal void InitVars() {
            this.tableUser = ((UserDataTable)(base.Tables["User"]));
            if ((this.tableUser != null)) {
                this.tableUser.InitVars();
            }
            this.tableRoleUser = ((RoleUserDataTable)(base.Tables["RoleUser"]));
            if ((this.tableRoleUser != null)) {
                this.tableRoleUser.InitVars();
            }
            this.relationUser_RoleUser = this.Relations["User_RoleUser"];
        }
        
        /// <summary>
        /// Both tables are added before the foreign key and relation are built, because those refer
        /// to columns of both tables and need them in the same set.
        /// </summary>
        private void InitClass() {
            this.DataSetName = "UserRolesDataSet";
            this.Namespace = "http://www.tempuri.org/UserRoles";
            this.tableUser = new UserDataTable();
            base.Tables.Add(this.tableUser);
            this.tableRoleUser = new RoleUserDataTable();
            base.Tables.Add(this.tableRoleUser);
            // Parent columns come first: User.UserId is the parent key and RoleUser.UserId the
            // child key, so while constraints are enforced a RoleUser row whose UserId matches no
            // User row is rejected.
            global::System.Data.ForeignKeyConstraint fkc = new global::System.Data.ForeignKeyConstraint("User_RoleUser", new global::System.Data.DataColumn[] {
                        this.tableUser.UserIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableRoleUser.UserIdColumn});
            this.tableRoleUser.Constraints.Add(fkc);
            // With None, calling AcceptChanges or RejectChanges on a User row does not carry over
            // to its RoleUser rows.
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            // Deleting a User row deletes its RoleUser rows too.
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            // Changing a User row's UserId rewrites the UserId in its RoleUser rows: a user added
            // with auto-increment id -1 whose id is later set to 42 takes its role rows from -1 to
            // 42 with it.
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // The final false keeps the relation from adding constraints of its own, since the
            // foreign key above, with its chosen rules, already covers the same columns.
            this.relationUser_RoleUser = new global::System.Data.DataRelation("User_RoleUser", new global::System.Data.DataColumn[] {
                        this.tableUser.UserIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableRoleUser.UserIdColumn}, false);
            // Nested makes XML output write each user's RoleUser elements inside that user's
            // element instead of as a separate top-level list.
            this.relationUser_RoleUser.Nested = true;
            this.Relations.Add(this.relationUser_RoleUser);
            // String metadata kept with the set; nothing in this file reads these entries.
            this.ExtendedProperties.Add("DataAdapterName", "UserRolesDataAdapter");
            this.ExtendedProperties.Add("DataSetName", "UserRolesDataSet");
            this.ExtendedProperties.Add("DataAdapterInterfaceName", "IUserRolesDataAdapter");
            this.ExtendedProperties.Add("ObjectName", "UserRoles");
            this.ExtendedProperties.Add("ObjectDescription", "UserRoles");
            this.ExtendedProperties.Add("ObjectType", "BusinessComponent");
            this.ExtendedProperties.Add("DataChangeFrequency", "PrettyOften");
            this.ExtendedProperties.Add("CachePriority", "Medium");
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public class UserDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            /// <summary>
            /// Column references cached for the UserRow accessors; InitClass creates them and
            /// InitVars rebinds them by name after a clone.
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
            /// TableName is set first so the table is already called User when the set adds it and
            /// InitVars looks it up.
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
            /// Rows.Count counts rows marked Deleted as well as live ones.
            /// </summary>
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            /// <summary>
            /// Zero-based position into Rows; the cast holds because every row this table creates
            /// is a UserRow.
            /// </summary>
            public UserRow this[int index] {
                get {
                    return ((UserRow)(this.Rows[index]));
                }
            }
            
            /// <summary>
            /// Rows.Add rejects a row that already belongs to a table, a duplicate UserId or
            /// UserName, and a row with a required column still DBNull.
            /// </summary>
            public void AddUserRow(UserRow row) {
                this.Rows.Add(row);
            }
            
            /// <summary>
            /// Values go in column order, so argument order must follow InitClass; the leading null
            /// leaves UserId at its auto-increment value, -1 for the first row, -2 for the next. A
            /// null argument also counts as no value: userFullName, userEmail and
            /// userPasswordQuestion then keep their empty-string default, userComment and
            /// userPasswordAnswer stay DBNull, and a null userName or userPassword leaves a
            /// required column empty, so Rows.Add rejects the row.
            /// </summary>
            public UserRow AddUserRow(string userName, string userFullName, byte[] userPassword, bool userCanLogin, string userComment, global::System.DateTime userCreationDate, string userEmail, bool userIsApproved, global::System.DateTime userLastActivityDate, global::System.DateTime userLastLockoutDate, global::System.DateTime userLastLoginDate, string userPasswordQuestion, byte[] userPasswordAnswer, global::System.DateTime userLastPasswordChangedDate) {
                UserRow rowUserRow = ((UserRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        null,
                        userName,
                        userFullName,
                        userPassword,
                        userCanLogin,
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
                this.Rows.Add(rowUserRow);
                return rowUserRow;
            }
            
            /// <summary>
            /// Searches the UserId primary key and returns null when no row matches; a row that
            /// auto-increment gave id -1 is found with FindByUserId(-1).
            /// </summary>
            public UserRow FindByUserId(int userId) {
                return ((UserRow)(this.Rows.Find(new object[] {
                            userId})));
            }
            
            /// <summary>
            /// Yields every row in Rows, including rows marked Deleted, typed as object.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            /// <summary>
            /// base.Clone copies the column schema without rows into a UserDataTable made by
            /// CreateInstance; InitVars then rebinds all fifteen column fields to the copy.
            /// </summary>
            public override global::System.Data.DataTable Clone() {
                UserDataTable cln = ((UserDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            /// <summary>
            /// Makes the base class clone into a UserDataTable rather than a plain DataTable, which
            /// the cast in Clone needs.
            /// </summary>
            protected override global::System.Data.DataTable CreateInstance() {
                return new UserDataTable();
            }
            
            /// <summary>
            /// Each lookup is by column name; a column renamed in InitClass but not here leaves its
            /// field null and breaks the matching UserRow accessors.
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
            
            private void InitClass() {
                // UserId is required and counts down from -1 by -1, giving locally added users -1,
                // -2, -3 and so on; these negative ids differ from zero or positive ids already in
                // the table, and when one is changed the set's cascading update rule carries the
                // new value into that user's RoleUser rows.
                this.columnUserId = new global::System.Data.DataColumn("UserId", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserId);
                this.columnUserId.AllowDBNull = false;
                this.columnUserId.AutoIncrement = true;
                this.columnUserId.AutoIncrementSeed = -1;
                this.columnUserId.AutoIncrementStep = -1;
                // UserName is required, capped at 255 characters, and kept distinct by the
                // Unique_UserName constraint below.
                this.columnUserName = new global::System.Data.DataColumn("UserName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserName);
                this.columnUserName.AllowDBNull = false;
                this.columnUserName.MaxLength = 255;
                // UserFullName may hold DBNull, but its default is an empty string, so new rows
                // start with an empty string rather than DBNull; its length is capped at 128.
                this.columnUserFullName = new global::System.Data.DataColumn("UserFullName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserFullName);
                this.columnUserFullName.AllowDBNull = true;
                this.columnUserFullName.MaxLength = 128;
                this.columnUserFullName.DefaultValue = ((object)(""));
                // UserPassword stores a byte array, is required and has no default, so it must be
                // set before the row can be added.
                this.columnUserPassword = new global::System.Data.DataColumn("UserPassword", typeof(byte[]), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserPassword);
                this.columnUserPassword.AllowDBNull = false;
                // UserCanLogin is required and starts as true on every new row.
                this.columnUserCanLogin = new global::System.Data.DataColumn("UserCanLogin", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserCanLogin);
                this.columnUserCanLogin.AllowDBNull = false;
                this.columnUserCanLogin.DefaultValue = ((object)(true));
                // UserComment may hold DBNull and has neither a default nor a length cap, so new
                // rows start with DBNull here.
                this.columnUserComment = new global::System.Data.DataColumn("UserComment", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserComment);
                this.columnUserComment.AllowDBNull = true;
                // UserCreationDate is required with no default; the same holds for each of the
                // other four DateTime columns below, so all five dates must be set before a row
                // built with NewUserRow can be added.
                this.columnUserCreationDate = new global::System.Data.DataColumn("UserCreationDate", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserCreationDate);
                this.columnUserCreationDate.AllowDBNull = false;
                // UserEmail may hold DBNull, defaults to an empty string and allows up to 256
                // characters, one more than UserName.
                this.columnUserEmail = new global::System.Data.DataColumn("UserEmail", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserEmail);
                this.columnUserEmail.AllowDBNull = true;
                this.columnUserEmail.MaxLength = 256;
                this.columnUserEmail.DefaultValue = ((object)(""));
                // UserIsApproved is required but, unlike UserCanLogin, has no default, so it must
                // be set explicitly.
                this.columnUserIsApproved = new global::System.Data.DataColumn("UserIsApproved", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserIsApproved);
                this.columnUserIsApproved.AllowDBNull = false;
                this.columnUserLastActivityDate = new global::System.Data.DataColumn("UserLastActivityDate", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserLastActivityDate);
                this.columnUserLastActivityDate.AllowDBNull = false;
                this.columnUserLastLockoutDate = new global::System.Data.DataColumn("UserLastLockoutDate", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserLastLockoutDate);
                this.columnUserLastLockoutDate.AllowDBNull = false;
                this.columnUserLastLoginDate = new global::System.Data.DataColumn("UserLastLoginDate", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserLastLoginDate);
                this.columnUserLastLoginDate.AllowDBNull = false;
                // UserPasswordQuestion may hold DBNull, defaults to an empty string and is capped
                // at 255 characters.
                this.columnUserPasswordQuestion = new global::System.Data.DataColumn("UserPasswordQuestion", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserPasswordQuestion);
                this.columnUserPasswordQuestion.AllowDBNull = true;
                this.columnUserPasswordQuestion.MaxLength = 255;
                this.columnUserPasswordQuestion.DefaultValue = ((object)(""));
                // UserPasswordAnswer stores a byte array, may hold DBNull and has no default.
                this.columnUserPasswordAnswer = new global::System.Data.DataColumn("UserPasswordAnswer", typeof(byte[]), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserPasswordAnswer);
                this.columnUserPasswordAnswer.AllowDBNull = true;
                this.columnUserLastPasswordChangedDate = new global::System.Data.DataColumn("UserLastPasswordChangedDate", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserLastPasswordChangedDate);
                this.columnUserLastPasswordChangedDate.AllowDBNull = false;
                // The UserId key is what FindByUserId searches and what the User_RoleUser foreign
                // key refers to as its parent column.
                this.PrimaryKey = new global::System.Data.DataColumn[] {
                            this.columnUserId};
                // The false argument makes this a plain unique constraint, not the primary key;
                // while constraints are enforced, two rows with the same UserName cause a
                // ConstraintException.
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Unique_UserName", new global::System.Data.DataColumn[] {
                                this.columnUserName}, false));
            }
            
            /// <summary>
            /// The detached row already holds its auto-increment UserId and four defaults: empty
            /// strings in UserFullName, UserEmail and UserPasswordQuestion, and true in
            /// UserCanLogin.
            /// </summary>
            public UserRow NewUserRow() {
                return ((UserRow)(this.NewRow()));
            }
            
            /// <summary>
            /// NewRow calls this, so every row in this table is a UserRow.
            /// </summary>
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new UserRow(builder);
            }
            
            /// <summary>
            /// Tells the base class to build UserRow arrays when it returns rows of this table.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(UserRow);
            }
            
            /// <summary>
            /// Rows.Remove takes the row out at once instead of marking it Deleted, so no pending
            /// delete stays among the table's changes.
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
            /// Owning table, cached once so every accessor reaches the column fields directly.
            /// </summary>
            private UserDataTable tableUser;
            
            internal UserRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableUser = ((UserDataTable)(this.Table));
            }
            
            /// <summary>
            /// The int cast is not wrapped, so a DBNull UserId surfaces as InvalidCastException,
            /// not StrongTypingException.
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
            
            public void SetUserIdNull() {
                this[this.tableUser.UserIdColumn] = global::System.Convert.DBNull;
            }
            
            public string UserName {
                get {
                    try {
                        // DBNull cannot be cast to string, so the InvalidCastException is rethrown
                        // as a StrongTypingException that names the column and keeps the original
                        // as inner exception.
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
            
            public void SetUserNameNull() {
                this[this.tableUser.UserNameColumn] = global::System.Convert.DBNull;
            }
            
            public string UserFullName {
                get {
                    // New rows start with an empty string here, so this getter throws only once
                    // DBNull has been stored, for example through SetUserFullNameNull or from
                    // loaded data.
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
            
            public byte[] UserPassword {
                get {
                    try {
                        // The column has no default, so a detached row from NewUserRow whose
                        // password has not been set yet throws a StrongTypingException here.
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
            
            public bool UserCanLogin {
                get {
                    try {
                        // Rows start with true here, so the cast fails only after DBNull has been
                        // stored.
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
            
            public string UserComment {
                get {
                    try {
                        // UserComment has no default, so a new row throws here until a value is
                        // set; check IsUserCommentNull first.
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
            
            public global::System.DateTime UserCreationDate {
                get {
                    try {
                        // Each DateTime accessor casts the stored value and turns DBNull into a
                        // StrongTypingException; new rows hold DBNull in all five date columns
                        // until set.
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
            
            public string UserEmail {
                get {
                    try {
                        // Defaults to an empty string, so DBNull appears here only when stored
                        // explicitly or loaded.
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
            
            public bool UserIsApproved {
                get {
                    try {
                        // No default here, so a fresh row from NewUserRow throws until
                        // UserIsApproved is assigned.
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
            
            public global::System.DateTime UserLastActivityDate {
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
            
            public global::System.DateTime UserLastLockoutDate {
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
            
            public global::System.DateTime UserLastLoginDate {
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
            
            public byte[] UserPasswordAnswer {
                get {
                    try {
                        // Optional column with no default, so new rows hold DBNull; check
                        // IsUserPasswordAnswerNull before reading.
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
            
            public global::System.DateTime UserLastPasswordChangedDate {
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
            
            /// <summary>
            /// Follows the User_RoleUser relation from this row's UserId to every RoleUser row with
            /// the same UserId, giving an empty array when there are none; the cast holds because
            /// the child table's GetRowType makes GetChildRows build a RoleUserRow array. The
            /// relation is found by name on the table, so this works only while the table belongs
            /// to a set that defines it. For user 5 linked to roles 1 and 2, the array has two
            /// rows.
            /// </summary>
            public RoleUserRow[] GetRoleUserRows() {
                return ((RoleUserRow[])(base.GetChildRows(this.Table.ChildRelations["User_RoleUser"])));
            }
            
        }
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public class RoleUserDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            /// <summary>
            /// Columns here run UserId, RoleId, RoleName; this table is separate from the
            /// RoleUserDataTable of RoleUsersDataSet and orders its ids the other way round.
            /// </summary>
            private global::System.Data.DataColumn columnUserId;
            
            private global::System.Data.DataColumn columnRoleId;
            
            private global::System.Data.DataColumn columnRoleName;
            
            /// <summary>
            /// TableName RoleUser must match the name the set's InitVars looks up.
            /// </summary>
            public RoleUserDataTable() {
                this.TableName = "RoleUser";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            public global::System.Data.DataColumn UserIdColumn {
                get {
                    return this.columnUserId;
                }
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
            
            public RoleUserRow this[int index] {
                get {
                    return ((RoleUserRow)(this.Rows[index]));
                }
            }
            
            public void AddRoleUserRow(RoleUserRow row) {
                this.Rows.Add(row);
            }
            
            /// <summary>
            /// Arguments come user id first, matching this table's column order; the null leaves
            /// RoleName DBNull, which the column allows. While constraints are enforced the userId
            /// must already exist in the User table, and repeating a (userId, roleId) pair breaks
            /// the primary key.
            /// </summary>
            public RoleUserRow AddRoleUserRow(int userId, int roleId) {
                RoleUserRow rowRoleUserRow = ((RoleUserRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        userId,
                        roleId,
                        null};
                rowRoleUserRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowRoleUserRow);
                return rowRoleUserRow;
            }
            
            /// <summary>
            /// Key order is UserId then RoleId, so FindByUserIdRoleId(7, 3) looks for user 7 in
            /// role 3 and returns null when that link is absent.
            /// </summary>
            public RoleUserRow FindByUserIdRoleId(int userId, int roleId) {
                return ((RoleUserRow)(this.Rows.Find(new object[] {
                            userId,
                            roleId})));
            }
            
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            /// <summary>
            /// base.Clone builds the copy through CreateInstance with the schema and no rows;
            /// InitVars rebinds the three column fields.
            /// </summary>
            public override global::System.Data.DataTable Clone() {
                RoleUserDataTable cln = ((RoleUserDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                return new RoleUserDataTable();
            }
            
            /// <summary>
            /// Lookups are by column name; keep them in step with InitClass.
            /// </summary>
            internal void InitVars() {
                this.columnUserId = base.Columns["UserId"];
                this.columnRoleId = base.Columns["RoleId"];
                this.columnRoleName = base.Columns["RoleName"];
            }
            
            private void InitClass() {
                // Both ids are required and neither auto-increments; UserId is also the child
                // column of the set's foreign key, so its values must exist in the User table.
                this.columnUserId = new global::System.Data.DataColumn("UserId", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserId);
                this.columnUserId.AllowDBNull = false;
                this.columnRoleId = new global::System.Data.DataColumn("RoleId", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRoleId);
                this.columnRoleId.AllowDBNull = false;
                // RoleName may hold DBNull and is capped at 255 characters; nothing in this set
                // fills it from another table.
                this.columnRoleName = new global::System.Data.DataColumn("RoleName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRoleName);
                this.columnRoleName.AllowDBNull = true;
                this.columnRoleName.MaxLength = 255;
                // The two-column key allows one row per user and role pairing and gives
                // FindByUserIdRoleId its index.
                this.PrimaryKey = new global::System.Data.DataColumn[] {
                            this.columnUserId,
                            this.columnRoleId};
            }
            
            public RoleUserRow NewRoleUserRow() {
                return ((RoleUserRow)(this.NewRow()));
            }
            
            /// <summary>
            /// NewRow calls this, so every row here is a RoleUserRow, which the casts in
            /// GetRoleUserRows and the indexer need.
            /// </summary>
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new RoleUserRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(RoleUserRow);
            }
            
            /// <summary>
            /// Removes the row outright instead of marking it Deleted.
            /// </summary>
            public void RemoveRoleUserRow(RoleUserRow row) {
                this.Rows.Remove(row);
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public class RoleUserRow : global::System.Data.DataRow {
            
            private RoleUserDataTable tableRoleUser;
            
            internal RoleUserRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                // The builder has attached the row to its table, so Table is this set's
                // RoleUserDataTable, cached for the accessors.
                this.tableRoleUser = ((RoleUserDataTable)(this.Table));
            }
            
            /// <summary>
            /// The int casts for UserId and RoleId are not wrapped, so DBNull there throws
            /// InvalidCastException rather than StrongTypingException.
            /// </summary>
            public int UserId {
                get {
                    return ((int)(this[this.tableRoleUser.UserIdColumn]));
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
            
            public int RoleId {
                get {
                    return ((int)(this[this.tableRoleUser.RoleIdColumn]));
                }
                set {
                    this[this.tableRoleUser.RoleIdColumn] = value;
                }
            }
            
            public bool IsRoleIdNull() {
                return this.IsNull(this.tableRoleUser.RoleIdColumn);
            }
            
            public void SetRoleIdNull() {
                this[this.tableRoleUser.RoleIdColumn] = global::System.Convert.DBNull;
            }
            
            public string RoleName {
                get {
                    try {
                        // RoleName allows DBNull and a row added through AddRoleUserRow holds
                        // DBNull here, so check IsRoleNameNull first or a StrongTypingException is
                        // thrown.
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
            
            public void SetRoleNameNull() {
                this[this.tableRoleUser.RoleNameColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Returns the User row whose UserId matches this row's UserId through the
            /// User_RoleUser relation, or null when there is none; the setter makes the given user
            /// the parent by copying its UserId into this row.
            /// </summary>
            public UserRow UserRow {
                get {
                    return ((UserRow)(this.GetParentRow(this.Table.ParentRelations["User_RoleUser"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["User_RoleUser"]);
                }
            }
            
        }
    }
}

#pragma warning restore 1591
