/*
 * Caches permission types in one PermissionType table keyed by PermissionTypeId. Each row holds a
 * description, a scope stored as an int and exposed as PermissionScopeEnum, and an optional full
 * description. The set creates and caches the table. The table creates its columns and primary
 * key, and each row reads its columns through a cached reference to its table. New rows get
 * negative, decreasing ids from the auto-increment column, and FindByPermissionTypeId looks rows
 * up through the primary key. Only the full-description column allows DBNull, so for rows held in
 * the table its getter is the one that can throw StrongTypingException.
 */
#pragma warning disable 1591

namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public class PermissionTypeDataSet : global::System.Data.DataSet {
        
        /// <summary>
        /// Cached typed table. InitVars reassigns it after Clone and leaves it null if Tables has
        /// no "PermissionType" entry.
        /// </summary>
        private PermissionTypeDataTable tablePermissionType;
        
        /// <summary>
        /// InitClass runs inside a BeginInit/EndInit bracket, so the table and extended properties
        /// are set up as one initialization step.
        /// </summary>
        public PermissionTypeDataSet() {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }
        
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public PermissionTypeDataTable PermissionType {
            get {
                return this.tablePermissionType;
            }
        }
        
        public override global::System.Data.DataSet Clone() {
            // base.Clone copies the schema, including the primary key, but no rows. InitVars then
            // rebinds the copy's cached table and columns to the copy's own objects.
            PermissionTypeDataSet cln = ((PermissionTypeDataSet)(base.Clone()));
            cln.InitVars();
            return cln;
        }
        
        internal void InitVars() {
            // The cast assumes the "PermissionType" entry is a PermissionTypeDataTable and throws
            // InvalidCastException for any other table type.
            this.tablePermissionType = ((PermissionTypeDataTable)(base.Tables["PermissionType"]));
            if ((this.tablePermissionType != null)) {
                this.tablePermissionType.InitVars();
            }
        }
        
        private void InitClass() {
            this.DataSetName = "PermissionTypeDataSet";
            this.Namespace = "http://www.tempuri.org/PermissionType";
            this.tablePermissionType = new PermissionTypeDataTable();
            base.Tables.Add(this.tablePermissionType);
            // Metadata strings that nothing in this file reads. PropertyCollection.Add throws on a
            // repeated key, so InitClass runs once per instance.
            this.ExtendedProperties.Add("DataAdapterName", "PermissionTypeDataAdapter");
            this.ExtendedProperties.Add("DataSetName", "PermissionTypeDataSet");
            this.ExtendedProperties.Add("DataAdapterInterfaceName", "IPermissionTypeDataAdapter");
            this.ExtendedProperties.Add("ObjectName", "PermissionType");
            this.ExtendedProperties.Add("ObjectDescription", "PermissionType");
            this.ExtendedProperties.Add("ObjectType", "BusinessComponent");
            this.ExtendedProperties.Add("DataChangeFrequency", "PrettyOften");
            this.ExtendedProperties.Add("CachePriority", "Medium");
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public class PermissionTypeDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            /// <summary>
            /// Column references used by the row accessors and by FindByPermissionTypeId's key.
            /// InitClass creates them and InitVars refreshes them by name.
            /// </summary>
            private global::System.Data.DataColumn columnPermissionTypeId;
            
            private global::System.Data.DataColumn columnPermissionTypeDescription;
            
            private global::System.Data.DataColumn columnPermissionScope;
            
            private global::System.Data.DataColumn columnPermissionTypeFullDescription;
            
            public PermissionTypeDataTable() {
                // The name is set before InitClass, so the set can add the table and later find it
                // as "PermissionType".
                this.TableName = "PermissionType";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            public global::System.Data.DataColumn PermissionTypeIdColumn {
                get {
                    return this.columnPermissionTypeId;
                }
            }
            
            public global::System.Data.DataColumn PermissionTypeDescriptionColumn {
                get {
                    return this.columnPermissionTypeDescription;
                }
            }
            
            public global::System.Data.DataColumn PermissionScopeColumn {
                get {
                    return this.columnPermissionScope;
                }
            }
            
            public global::System.Data.DataColumn PermissionTypeFullDescriptionColumn {
                get {
                    return this.columnPermissionTypeFullDescription;
                }
            }
            
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    // Counts all rows in Rows, including rows marked Deleted that have not yet
                    // been accepted.
                    return this.Rows.Count;
                }
            }
            
            public PermissionTypeRow this[int index] {
                get {
                    // The cast holds because NewRowFromBuilder makes every row a
                    // PermissionTypeRow. Indexes outside 0..Count-1 throw from Rows.
                    return ((PermissionTypeRow)(this.Rows[index]));
                }
            }
            
            public void AddPermissionTypeRow(PermissionTypeRow row) {
                // Rows.Add checks constraints. A duplicate PermissionTypeId throws
                // ConstraintException, and a DBNull description or scope throws
                // NoNullAllowedException.
                this.Rows.Add(row);
            }
            
            public PermissionTypeRow AddPermissionTypeRow(string permissionTypeDescription, PermissionScopeEnum permissionScope) {
                // NewRow already gives the row its next auto-increment id, before any value is
                // written.
                PermissionTypeRow rowPermissionTypeRow = ((PermissionTypeRow)(this.NewRow()));
                // A null entry in ItemArray leaves that column's current value in place. For
                // PermissionTypeId that is the id NewRow assigned; for
                // PermissionTypeFullDescription it is DBNull. The scope is stored as its int value
                // to match the column type.
                object[] columnValuesArray = new object[] {
                        null,
                        permissionTypeDescription,
                        ((int)(permissionScope)),
                        null};
                rowPermissionTypeRow.ItemArray = columnValuesArray;
                // A null permissionTypeDescription stays DBNull, so this Add throws
                // NoNullAllowedException. A description over 50 characters is refused when
                // ItemArray is set.
                this.Rows.Add(rowPermissionTypeRow);
                return rowPermissionTypeRow;
            }
            
            public PermissionTypeRow FindByPermissionTypeId(int permissionTypeId) {
                // DataRowCollection.Find searches the primary key set in InitClass and returns
                // null when no row has that id. For example, in a table holding only ids -1 and
                // -2, Find(5) returns null.
                return ((PermissionTypeRow)(this.Rows.Find(new object[] {
                            permissionTypeId})));
            }
            
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                // Yields untyped DataRow objects, so callers cast each one to PermissionTypeRow.
                return this.Rows.GetEnumerator();
            }
            
            public override global::System.Data.DataTable Clone() {
                // CreateInstance makes base.Clone return a PermissionTypeDataTable. InitVars then
                // points the column fields at the copy's columns.
                PermissionTypeDataTable cln = ((PermissionTypeDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                // Without this override, Clone and Copy would give a plain DataTable, and the
                // casts in both Clone methods would fail.
                return new PermissionTypeDataTable();
            }
            
            internal void InitVars() {
                // Name lookups. A missing column leaves its field null, and the row property for
                // it then throws when used.
                this.columnPermissionTypeId = base.Columns["PermissionTypeId"];
                this.columnPermissionTypeDescription = base.Columns["PermissionTypeDescription"];
                this.columnPermissionScope = base.Columns["PermissionScope"];
                this.columnPermissionTypeFullDescription = base.Columns["PermissionTypeFullDescription"];
            }
            
            private void InitClass() {
                // Column order fixes the positions used by AddPermissionTypeRow's ItemArray: id,
                // description, scope, full description.
                this.columnPermissionTypeId = new global::System.Data.DataColumn("PermissionTypeId", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPermissionTypeId);
                this.columnPermissionTypeId.AllowDBNull = false;
                this.columnPermissionTypeId.AutoIncrement = true;
                // With seed -1 and step -1, a fresh table numbers new rows -1, -2, -3 and so on,
                // counting down by one per NewRow.
                this.columnPermissionTypeId.AutoIncrementSeed = -1;
                this.columnPermissionTypeId.AutoIncrementStep = -1;
                this.columnPermissionTypeDescription = new global::System.Data.DataColumn("PermissionTypeDescription", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPermissionTypeDescription);
                // Required and capped at 50 characters. The setter accepts any string, but longer
                // values and DBNull are refused by the column.
                this.columnPermissionTypeDescription.AllowDBNull = false;
                this.columnPermissionTypeDescription.MaxLength = 50;
                this.columnPermissionScope = new global::System.Data.DataColumn("PermissionScope", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPermissionScope);
                // Required int that holds the PermissionScopeEnum value. The row accessors cast
                // between int and the enum.
                this.columnPermissionScope.AllowDBNull = false;
                this.columnPermissionTypeFullDescription = new global::System.Data.DataColumn("PermissionTypeFullDescription", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPermissionTypeFullDescription);
                // The only column that allows DBNull, and it is capped at 128 characters.
                this.columnPermissionTypeFullDescription.AllowDBNull = true;
                this.columnPermissionTypeFullDescription.MaxLength = 128;
                // Making the id the primary key makes it unique, disallows DBNull for it, and
                // enables Rows.Find in FindByPermissionTypeId.
                this.PrimaryKey = new global::System.Data.DataColumn[] {
                            this.columnPermissionTypeId};
            }
            
            public PermissionTypeRow NewPermissionTypeRow() {
                return ((PermissionTypeRow)(this.NewRow()));
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                // Makes every row this table creates a PermissionTypeRow, including rows created
                // while loading data.
                return new PermissionTypeRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                // Tells the DataTable base which row class to use when it builds typed row arrays.
                return typeof(PermissionTypeRow);
            }
            
            public void RemovePermissionTypeRow(PermissionTypeRow row) {
                // Removes the row from the collection outright, leaving it detached, whereas
                // row.Delete would only mark it Deleted.
                this.Rows.Remove(row);
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public class PermissionTypeRow : global::System.Data.DataRow {
            
            private PermissionTypeDataTable tablePermissionType;
            
            internal PermissionTypeRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                // The builder has tied the row to its table by the time the base constructor
                // returns, so this captures the owning PermissionTypeDataTable.
                this.tablePermissionType = ((PermissionTypeDataTable)(this.Table));
            }
            
            public int PermissionTypeId {
                get {
                    // There is no StrongTypingException wrapper here. The column disallows DBNull,
                    // so a row in the table holds an int; a DBNull in a detached row would surface
                    // as a raw InvalidCastException.
                    return ((int)(this[this.tablePermissionType.PermissionTypeIdColumn]));
                }
                set {
                    this[this.tablePermissionType.PermissionTypeIdColumn] = value;
                }
            }
            
            public bool IsPermissionTypeIdNull() {
                return this.IsNull(this.tablePermissionType.PermissionTypeIdColumn);
            }
            
            public void SetPermissionTypeIdNull() {
                this[this.tablePermissionType.PermissionTypeIdColumn] = global::System.Convert.DBNull;
            }
            
            public string PermissionTypeDescription {
                get {
                    try {
                        // DBNull fails the string cast and is rethrown as StrongTypingException.
                        // Rows in the table always hold a value because the column is required.
                        return ((string)(this[this.tablePermissionType.PermissionTypeDescriptionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value PermissionTypeDescription because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablePermissionType.PermissionTypeDescriptionColumn] = value;
                }
            }
            
            public bool IsPermissionTypeDescriptionNull() {
                return this.IsNull(this.tablePermissionType.PermissionTypeDescriptionColumn);
            }
            
            public void SetPermissionTypeDescriptionNull() {
                this[this.tablePermissionType.PermissionTypeDescriptionColumn] = global::System.Convert.DBNull;
            }
            
            public PermissionScopeEnum PermissionScope {
                get {
                    try {
                        // The stored int is cast to the enum without checking that it names a
                        // declared member. For example, a stored 7 comes back as
                        // (PermissionScopeEnum)7 whether or not 7 is declared.
                        return ((PermissionScopeEnum)(((int)(this[this.tablePermissionType.PermissionScopeColumn]))));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value PermissionScope because it is DBNull.", e);
                    }
                }
                set {
                    // Writes the enum's int value so the stored type matches the int column, the
                    // same conversion AddPermissionTypeRow uses.
                    this[this.tablePermissionType.PermissionScopeColumn] = ((int)(value));
                }
            }
            
            public bool IsPermissionScopeNull() {
                return this.IsNull(this.tablePermissionType.PermissionScopeColumn);
            }
            
            public void SetPermissionScopeNull() {
                this[this.tablePermissionType.PermissionScopeColumn] = global::System.Convert.DBNull;
            }
            
            public string PermissionTypeFullDescription {
                get {
                    try {
                        // The column allows DBNull, so this getter throws StrongTypingException
                        // for an unset value. Check IsPermissionTypeFullDescriptionNull first.
                        return ((string)(this[this.tablePermissionType.PermissionTypeFullDescriptionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value PermissionTypeFullDescription because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tablePermissionType.PermissionTypeFullDescriptionColumn] = value;
                }
            }
            
            public bool IsPermissionTypeFullDescriptionNull() {
                return this.IsNull(this.tablePermissionType.PermissionTypeFullDescriptionColumn);
            }
            
            public void SetPermissionTypeFullDescriptionNull() {
                // Clears the optional column with DBNull.Value. This is allowed here because,
                // unlike the other three columns, this one accepts DBNull.
                this[this.tablePermissionType.PermissionTypeFullDescriptionColumn] = global::System.Convert.DBNull;
            }
            
        }
    }
}

#pragma warning restore 1591
