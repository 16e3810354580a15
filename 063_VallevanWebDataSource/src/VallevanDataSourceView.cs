/*
 * Exposes one table of the owning data source's DataSet to data-bound controls. Selects reload the
 * DataSet through the owner only when it has no pending changes; otherwise they just recount.
 * Updates, deletes and inserts change the in-memory rows, raise the view's changed event and, when
 * the owner's UpdateDatabase is set, write through the owner's Update.
 */
using System;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.Design.WebControls;
using System.Web.UI.WebControls;
using System.Collections;
using System.ComponentModel;
using System.Security.Permissions;
using System.Text;

namespace Vallevan.Web.DataSource
{
    public sealed class VallevanDataSourceView : DataSourceView
    {
        private string m_DataTableName;
        private VallevanDataSource m_Owner;
 
        public VallevanDataSourceView(VallevanDataSource owner, string dataTableName)
            : base( owner, dataTableName) {
            m_Owner = owner;
            m_DataTableName = dataTableName;
        }

        private DataTable DataTable {
            get {
                // Looked up by name on every access, so it follows the owner's current DataSet
                // when that is replaced.
                return m_Owner.DataSet.Tables[m_DataTableName];
            }
        }
        public override bool CanSort {
            get {
                return true;
            }
        }
        public override bool CanRetrieveTotalRowCount {
            get {
                return true;
            }
        }
        public override bool CanDelete {
            get {
                // Editing requires the owner to be Updatable and Util.IsDataProvider to return
                // false for its DataSet; CanInsert and CanUpdate use the same test.
                return (!Util.IsDataProvider(m_Owner.DataSet) && m_Owner.Updatable);
            }
        }
        public override bool CanPage {
            get { return m_Owner.AllowPaging; }
        }
        public override bool CanInsert {
            get {
                return (!Util.IsDataProvider(m_Owner.DataSet) && m_Owner.Updatable);
            }
        }
        public override bool CanUpdate {
            get {
                return (!Util.IsDataProvider(m_Owner.DataSet) && m_Owner.Updatable);
            }
        }

        protected override int ExecuteUpdate(IDictionary keys, IDictionary values, IDictionary oldValues) {
            // The row is found by primary key, built from the key values; the count returned is 1
            // when the row exists and 0 otherwise.
            DataRow row = DataTable.Rows.Find(GetKeyValue(keys, DataTable));
            
            if (row != null) {
                CopyValuesToRow(row, values);
                RaiseChangedEvent();
                if (m_Owner.UpdateDatabase) {
                    m_Owner.Update();
                }
                return 1;
            }

            return 0;
        }

        protected override int ExecuteDelete(IDictionary keys, IDictionary oldValues) {
            DataRow row = DataTable.Rows.Find(GetKeyValue(keys, DataTable));
  
            if (row != null) {
                // Delete only marks the row, so the DataSet keeps the change and ExecuteSelect
                // skips reloading until the changes are written.
                row.Delete();
                RaiseChangedEvent();
                if (m_Owner.UpdateDatabase) {
                    m_Owner.Update();
                }
                return 1; 
            }
            return 0;
        }

        protected override int ExecuteInsert(IDictionary values) {
            DataRow row = DataTable.NewRow();
            CopyValuesToRow(row, values);
            DataTable.Rows.Add(row);
            RaiseChangedEvent();
            if (m_Owner.UpdateDatabase) {
                m_Owner.Update();
            }
            return 1;
        }

		/// <summary>
		/// Read-only columns are skipped. A null becomes DBNull. A string becomes a Guid for Guid
		/// columns, or its Unicode bytes for byte[] columns. Anything else goes through
		/// Convert.ChangeType to the column type.
		/// </summary>
		private void CopyValuesToRow(DataRow row, IDictionary values) {
			foreach (string key in values.Keys) {
				if (!row.Table.Columns[key].ReadOnly) {

					if (values[key] == null) {
						row[key] = DBNull.Value;
					} else if (DataTable.Columns[key].DataType == typeof(Guid) && values[key] is string) {
						row[key] = new Guid((string)values[key]);
					} else if (DataTable.Columns[key].DataType == typeof(byte[]) && values[key] is string) {
						row[key] = Encoding.Unicode.GetBytes((string)values[key]);
					} else {
						row[key] = Convert.ChangeType(values[key], DataTable.Columns[key].DataType);
					}

				}
			}
		}		

        protected override IEnumerable ExecuteSelect(DataSourceSelectArguments arguments) {

			if (CanSort) {
				arguments.AddSupportedCapabilities(DataSourceCapabilities.Sort);
			}

			if (CanPage) {
				arguments.AddSupportedCapabilities(DataSourceCapabilities.Page);
			}

			if (CanRetrieveTotalRowCount) {
				arguments.AddSupportedCapabilities(DataSourceCapabilities.RetrieveTotalRowCount);
			}

			// Throws if the caller asked for sorting, paging or a total row count beyond the
			// capabilities just declared.
			arguments.RaiseUnsupportedCapabilitiesError(this);

            // With no pending edits, the whole DataSet is cleared and refilled, paged only when
            // MaximumRows is positive; with pending edits, the rows are kept and only the count is
            // refreshed.
            if (!DataTable.DataSet.HasChanges()) {
                DataTable.DataSet.Clear();
				m_Owner.Reload(arguments, (arguments.MaximumRows > 0), DataTable);
            }
            else {
                arguments.TotalRowCount = m_Owner.GetTotalRowCount(DataTable, arguments);
            }

			// A sort expression of ";" is treated like no sort expression, and the table's default
			// view is returned.
			if (!string.IsNullOrEmpty(arguments.SortExpression) && arguments.SortExpression != ";") {
				DataView view = new DataView(DataTable);
				view.Sort = arguments.SortExpression;
				return view;
			}

			return DataTable.DefaultView;
        }


        internal void RaiseChangedEvent() {
            OnDataSourceViewChanged(EventArgs.Empty);
        }




        /// <summary>
        /// Returns the key values in the order of the table's PrimaryKey columns, e.g. {"Id": "7"}
        /// becomes [7] for an int Id. Throws when a key column is missing from the dictionary, and
        /// returns an empty array when the table has no primary key.
        /// </summary>
        private Object[] GetKeyValue(IDictionary oldValues, DataTable table) {
            Object[] oa = new Object[table.PrimaryKey.Length];
            int i = 0;

            foreach (DataColumn oCol in table.PrimaryKey) {
                if (!oldValues.Contains(oCol.ColumnName)) {
                    throw new InvalidOperationException("Old values not set. Check if the primary key is well defined in the ASP.NET control.");
                }
                oa[i] = Convert.ChangeType(oldValues[oCol.ColumnName], oCol.DataType);
                i ++;
            }

            return oa;
        }
    }
}
