/*
 * A typed DataSet holding one table, "Version", whose single int column VersionNumber is non-null
 * and is the primary key. The constructor builds the table and its schema in InitClass between
 * BeginInit and EndInit. VersionDataSet and VersionDataTable each cache their table or column in a
 * private field, and both Clone overrides call InitVars to reread these by name from the copy.
 * Rows are VersionRow objects made by NewRowFromBuilder, and each row keeps its owning table to
 * reach VersionNumberColumn.
 */
#pragma warning disable 1591

namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public class VersionDataSet : global::System.Data.DataSet {
        
        /// <summary>
        /// Cached "Version" table; InitClass sets it when the set is built and InitVars resets it
        /// on a clone.
        /// </summary>
        private VersionDataTable tableVersion;
        
        public VersionDataSet() {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }
        
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public VersionDataTable Version {
            get {
                return this.tableVersion;
            }
        }
        
        public override global::System.Data.DataSet Clone() {
            // InitVars looks up the copy's own "Version" table in its Tables collection, so the
            // clone's Version property returns the clone's table.
            VersionDataSet cln = ((VersionDataSet)(base.Clone()));
            cln.InitVars();
            return cln;
        }
        
        internal void InitVars() {
            // Lookup by table name; when no table has that name the field becomes null and no
            // column is rebound.
            this.tableVersion = ((VersionDataTable)(base.Tables["Version"]));
            if ((this.tableVersion != null)) {
                this.tableVersion.InitVars();
            }
        }
        
        private void InitClass() {
            this.DataSetName = "VersionDataSet";
            this.Namespace = "http://www.tempuri.org/Version";
            this.tableVersion = new VersionDataTable();
            base.Tables.Add(this.tableVersion);
            // ExtendedProperties is a Hashtable-based collection whose Add throws on a repeated
            // key, so InitClass must run only once per instance.
            this.ExtendedProperties.Add("DataAdapterName", "VersionDataAdapter");
            this.ExtendedProperties.Add("DataSetName", "VersionDataSet");
            this.ExtendedProperties.Add("DataAdapterInterfaceName", "IVersionDataAdapter");
            this.ExtendedProperties.Add("ObjectName", "Version");
            this.ExtendedProperties.Add("ObjectDescription", "Version");
            this.ExtendedProperties.Add("ObjectType", "BusinessComponent");
            this.ExtendedProperties.Add("DataChangeFrequency", "PrettyOften");
            this.ExtendedProperties.Add("CachePriority", "Medium");
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public class VersionDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            /// <summary>
            /// Cached VersionNumber column; every typed row accessor reads and writes through it.
            /// </summary>
            private global::System.Data.DataColumn columnVersionNumber;
            
            public VersionDataTable() {
                // The name is set before InitClass so the dataset and InitVars can find the table
                // by "Version".
                this.TableName = "Version";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            public global::System.Data.DataColumn VersionNumberColumn {
                get {
                    return this.columnVersionNumber;
                }
            }
            
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            public VersionRow this[int index] {
                get {
                    return ((VersionRow)(this.Rows[index]));
                }
            }
            
            public void AddVersionRow(VersionRow row) {
                this.Rows.Add(row);
            }
            
            public VersionRow AddVersionRow(int versionNumber) {
                // NewRow goes through NewRowFromBuilder, so the cast to VersionRow holds.
                VersionRow rowVersionRow = ((VersionRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        versionNumber};
                rowVersionRow.ItemArray = columnValuesArray;
                // Rows.Add checks the primary key, so adding version 3 to a table that already has
                // 3 throws a ConstraintException and nothing is added.
                this.Rows.Add(rowVersionRow);
                return rowVersionRow;
            }
            
            public VersionRow FindByVersionNumber(int versionNumber) {
                // Find searches by the primary key value and returns null when no row has that
                // version number.
                return ((VersionRow)(this.Rows.Find(new object[] {
                            versionNumber})));
            }
            
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            public override global::System.Data.DataTable Clone() {
                VersionDataTable cln = ((VersionDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            protected override global::System.Data.DataTable CreateInstance() {
                // Base cloning and copying create the new table through this, so the cast in Clone
                // gets a VersionDataTable.
                return new VersionDataTable();
            }
            
            internal void InitVars() {
                // After cloning, the column is found again by name in the copy's Columns.
                this.columnVersionNumber = base.Columns["VersionNumber"];
            }
            
            private void InitClass() {
                this.columnVersionNumber = new global::System.Data.DataColumn("VersionNumber", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVersionNumber);
                // With AllowDBNull false and the column as primary key, every row in the table
                // needs a distinct, non-null version number.
                this.columnVersionNumber.AllowDBNull = false;
                this.PrimaryKey = new global::System.Data.DataColumn[] {
                            this.columnVersionNumber};
            }
            
            public VersionRow NewVersionRow() {
                return ((VersionRow)(this.NewRow()));
            }
            
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                // NewRow calls this, so every row of this table is a VersionRow.
                return new VersionRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(VersionRow);
            }
            
            public void RemoveVersionRow(VersionRow row) {
                this.Rows.Remove(row);
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public class VersionRow : global::System.Data.DataRow {
            
            private VersionDataTable tableVersion;
            
            internal VersionRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                // Table is cast once here; the typed accessors below depend on this field.
                this.tableVersion = ((VersionDataTable)(this.Table));
            }
            
            public int VersionNumber {
                get {
                    // Casting DBNull to int throws InvalidCastException, so check
                    // IsVersionNumberNull first where a null value is possible.
                    return ((int)(this[this.tableVersion.VersionNumberColumn]));
                }
                set {
                    this[this.tableVersion.VersionNumberColumn] = value;
                }
            }
            
            public bool IsVersionNumberNull() {
                return this.IsNull(this.tableVersion.VersionNumberColumn);
            }
            
            public void SetVersionNumberNull() {
                this[this.tableVersion.VersionNumberColumn] = global::System.Convert.DBNull;
            }
            
        }
    }
}

#pragma warning restore 1591
