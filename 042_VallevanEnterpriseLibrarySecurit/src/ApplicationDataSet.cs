/*
 * Typed dataset over one table, Application, keyed by a string ApplicationId of at most 50
 * characters, with a required description of at most 128. The constructors build the schema once
 * through InitClass, and the typed accessors read cached table and column fields. After Clone,
 * InitVars refreshes those caches by name so they point at the objects held in the clone's
 * collections. NewRowFromBuilder makes every row an ApplicationRow, which the table's casts rely
 * on.
 */
#pragma warning disable 1591

namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public class ApplicationDataSet : global::System.Data.DataSet {
        
        /// <summary>
        /// Cached reference to the table in Tables, read by the Application property and reset by
        /// InitVars.
        /// </summary>
        private ApplicationDataTable tableApplication;
        
        /// <summary>
        /// BeginInit and EndInit bracket InitClass so the schema is built as one initialization.
        /// </summary>
        public ApplicationDataSet() {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }
        
        /// <summary>
        /// Content visibility makes the designer serialize the table's contents rather than the
        /// property itself.
        /// </summary>
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public ApplicationDataTable Application {
            get {
                return this.tableApplication;
            }
        }
        
        /// <summary>
        /// The base clone is cast back to ApplicationDataSet, then InitVars points its cached table
        /// field at the table in its own Tables collection.
        /// </summary>
        public override global::System.Data.DataSet Clone() {
            ApplicationDataSet cln = ((ApplicationDataSet)(base.Clone()));
            cln.InitVars();
            return cln;
        }
        
        /// <summary>
        /// Looks the table up by name, so tableApplication stays null when no table is named
        /// Application, and only then is the table's column cache left untouched.
        /// </summary>
        internal void InitVars() {
            this.tableApplication = ((ApplicationDataTable)(base.Tables["Application"]));
            if ((this.tableApplication != null)) {
                this.tableApplication.InitVars();
            }
        }
        
        /// <summary>
        /// ExtendedProperties rejects duplicate keys, so these Add calls rely on InitClass running
        /// once, from the constructor.
        /// </summary>
        private void InitClass() {
            this.DataSetName = "ApplicationDataSet";
            this.Namespace = "http://www.tempuri.org/Application";
            this.tableApplication = new ApplicationDataTable();
            base.Tables.Add(this.tableApplication);
            this.ExtendedProperties.Add("DataAdapterName", "ApplicationDataAdapter");
            this.ExtendedProperties.Add("DataSetName", "ApplicationDataSet");
            this.ExtendedProperties.Add("DataAdapterInterfaceName", "IApplicationDataAdapter");
            this.ExtendedProperties.Add("ObjectName", "Application");
            this.ExtendedProperties.Add("ObjectDescription", "Application");
            this.ExtendedProperties.Add("ObjectType", "BusinessComponent");
            this.ExtendedProperties.Add("DataChangeFrequency", "PrettyOften");
            this.ExtendedProperties.Add("CachePriority", "Medium");
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public class ApplicationDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            /// <summary>
            /// Column caches read by the typed row properties; InitVars resets them from Columns by
            /// name.
            /// </summary>
            private global::System.Data.DataColumn columnApplicationId;
            
            private global::System.Data.DataColumn columnApplicationDescription;
            
            /// <summary>
            /// The name must be "Application" because the dataset's InitVars finds the table by
            /// that name.
            /// </summary>
            public ApplicationDataTable() {
                this.TableName = "Application";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            public global::System.Data.DataColumn ApplicationIdColumn {
                get {
                    return this.columnApplicationId;
                }
            }
            
            public global::System.Data.DataColumn ApplicationDescriptionColumn {
                get {
                    return this.columnApplicationDescription;
                }
            }
            
            /// <summary>
            /// Counts every entry in Rows, including rows marked deleted but not yet accepted.
            /// </summary>
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            /// <summary>
            /// Indexes Rows directly, so an index outside 0 to Count - 1 throws.
            /// </summary>
            public ApplicationRow this[int index] {
                get {
                    return ((ApplicationRow)(this.Rows[index]));
                }
            }
            
            /// <summary>
            /// The row must come from this table's NewApplicationRow; the primary key makes a
            /// duplicate ApplicationId throw.
            /// </summary>
            public void AddApplicationRow(ApplicationRow row) {
                this.Rows.Add(row);
            }
            
            /// <summary>
            /// Values fill ItemArray in column order, id then description: ("app1", "Main") sets
            /// ApplicationId to "app1" and ApplicationDescription to "Main". The row is then added,
            /// which enforces the key.
            /// </summary>
            public ApplicationRow AddApplicationRow(string applicationId, string applicationDescription) {
                ApplicationRow rowApplicationRow = ((ApplicationRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        applicationId,
                        applicationDescription};
                rowApplicationRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowApplicationRow);
                return rowApplicationRow;
            }
            
            /// <summary>
            /// Searches by the PrimaryKey set in InitClass; returns null when no row has this id.
            /// </summary>
            public ApplicationRow FindByApplicationId(string applicationId) {
                return ((ApplicationRow)(this.Rows.Find(new object[] {
                            applicationId})));
            }
            
            /// <summary>
            /// Lets foreach walk the rows, each of which is an ApplicationRow.
            /// </summary>
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            /// <summary>
            /// As in the dataset's Clone, the cast relies on CreateInstance, and InitVars re-reads
            /// the column caches from the clone's Columns.
            /// </summary>
            public override global::System.Data.DataTable Clone() {
                ApplicationDataTable cln = ((ApplicationDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            /// <summary>
            /// DataTable's clone and copy paths create the new table through this method, so they
            /// yield an ApplicationDataTable.
            /// </summary>
            protected override global::System.Data.DataTable CreateInstance() {
                return new ApplicationDataTable();
            }
            
            /// <summary>
            /// Re-reads the caches by column name; a missing column leaves its field null.
            /// </summary>
            internal void InitVars() {
                this.columnApplicationId = base.Columns["ApplicationId"];
                this.columnApplicationDescription = base.Columns["ApplicationDescription"];
            }
            
            private void InitClass() {
                this.columnApplicationId = new global::System.Data.DataColumn("ApplicationId", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnApplicationId);
                this.columnApplicationId.AllowDBNull = false;
                // Setting a value longer than 50 characters throws.
                this.columnApplicationId.MaxLength = 50;
                this.columnApplicationDescription = new global::System.Data.DataColumn("ApplicationDescription", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnApplicationDescription);
                this.columnApplicationDescription.AllowDBNull = false;
                this.columnApplicationDescription.MaxLength = 128;
                // ApplicationId alone is the key: it must be unique, and FindByApplicationId
                // searches it.
                this.PrimaryKey = new global::System.Data.DataColumn[] {
                            this.columnApplicationId};
            }
            
            public ApplicationRow NewApplicationRow() {
                return ((ApplicationRow)(this.NewRow()));
            }
            
            /// <summary>
            /// Makes NewRow build an ApplicationRow, which the casts in NewApplicationRow,
            /// AddApplicationRow and the indexer rely on.
            /// </summary>
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new ApplicationRow(builder);
            }
            
            protected override global::System.Type GetRowType() {
                return typeof(ApplicationRow);
            }
            
            public void RemoveApplicationRow(ApplicationRow row) {
                this.Rows.Remove(row);
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public class ApplicationRow : global::System.Data.DataRow {
            
            private ApplicationDataTable tableApplication;
            
            /// <summary>
            /// Caches the owning table so each property can reach its column objects.
            /// </summary>
            internal ApplicationRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableApplication = ((ApplicationDataTable)(this.Table));
            }
            
            /// <summary>
            /// Casts directly, so a DBNull value throws InvalidCastException itself rather than the
            /// StrongTypingException the description getter raises.
            /// </summary>
            public string ApplicationId {
                get {
                    return ((string)(this[this.tableApplication.ApplicationIdColumn]));
                }
                set {
                    this[this.tableApplication.ApplicationIdColumn] = value;
                }
            }
            
            public bool IsApplicationIdNull() {
                return this.IsNull(this.tableApplication.ApplicationIdColumn);
            }
            
            public void SetApplicationIdNull() {
                this[this.tableApplication.ApplicationIdColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// On DBNull the cast fails and the InvalidCastException is wrapped in a
            /// StrongTypingException, so callers check IsApplicationDescriptionNull first.
            /// </summary>
            public string ApplicationDescription {
                get {
                    try {
                        return ((string)(this[this.tableApplication.ApplicationDescriptionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Cannot get value ApplicationDescription because it is DBNull.", e);
                    }
                }
                set {
                    this[this.tableApplication.ApplicationDescriptionColumn] = value;
                }
            }
            
            public bool IsApplicationDescriptionNull() {
                return this.IsNull(this.tableApplication.ApplicationDescriptionColumn);
            }
            
            public void SetApplicationDescriptionNull() {
                this[this.tableApplication.ApplicationDescriptionColumn] = global::System.Convert.DBNull;
            }
            
        }
    }
}

#pragma warning restore 1591
