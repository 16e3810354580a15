/*
 * A UserControl that shows one PermissionTarget's Permissions table in a grid that fills it, with
 * the target's scope as its Text. LoadComponent binds the table to the grid and subscribes to the
 * table's ColumnChanged. When binding completes, each column takes its caption from the table, Id
 * and Description are hidden, and only bool columns stay editable. Ticks are committed straight
 * into the row. The ColumnChanged handler then fills the row when All or None is ticked, and
 * otherwise hands the row to the target to set All and None. m_Updating keeps the row changes made
 * by the target from re-entering that handler.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Vallevan.Security.UI
{
    /// <summary>
    /// The grid of one scope's permissions: a tick per permission type, and All and None that tick or
    /// clear the whole row and follow the ticks.
    /// </summary>
    public class PermissionTargetUI : UserControl
    {
        /// <summary>
        /// The target owns the Permissions table and the SetAllValues, SetNoneValues and
        /// SetAllNoneColumnValues calls that rewrite a row.
        /// </summary>
        private PermissionTarget m_PermissionTarget;
        private DataGridView permissionsDataGridView;
        /// <summary>
        /// True only while Permissions_ColumnChanged runs. The Set calls change other columns of
        /// the same row, which raises ColumnChanged again, and those nested events must return at
        /// once instead of recursing.
        /// </summary>
        private bool m_Updating;

        public PermissionTargetUI(PermissionTarget permissionTarget)
        {
            m_PermissionTarget = permissionTarget;
            permissionsDataGridView = new DataGridView();
            permissionsDataGridView.Name = "permissionsDataGridView";
            permissionsDataGridView.Dock = DockStyle.Fill;
            permissionsDataGridView.AllowUserToAddRows = false;
            permissionsDataGridView.AllowUserToDeleteRows = false;
            permissionsDataGridView.RowHeadersVisible = false;
            permissionsDataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            // Columns exist only once the grid is bound, so headers, visibility and read-only
            // flags are set in this handler, not in the constructor.
            permissionsDataGridView.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(permissionsDataGridView_DataBindingComplete);
            permissionsDataGridView.CurrentCellDirtyStateChanged += new EventHandler(permissionsDataGridView_CurrentCellDirtyStateChanged);
            permissionsDataGridView.CellContentClick += new DataGridViewCellEventHandler(permissionsDataGridView_CellContentClick);
            Controls.Add(permissionsDataGridView);
            Text = permissionTarget.PermissionScope.ToString();
        }

        public DataGridView Grid
        {
            get { return permissionsDataGridView; }
        }

        /// <summary>
        /// Binds the grid to the permissions table once its columns are complete.
        /// </summary>
        public void LoadComponent()
        {
            permissionsDataGridView.DataSource = m_PermissionTarget.Permissions;
            // Removing the handler first keeps a single subscription when LoadComponent runs more
            // than once. Removing a handler that was never added does nothing.
            m_PermissionTarget.Permissions.ColumnChanged -= new DataColumnChangeEventHandler(Permissions_ColumnChanged);
            m_PermissionTarget.Permissions.ColumnChanged += new DataColumnChangeEventHandler(Permissions_ColumnChanged);
        }

        private void permissionsDataGridView_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            foreach (DataGridViewColumn column in permissionsDataGridView.Columns)
            {
                // Each generated column finds its DataColumn by DataPropertyName, the name of the
                // table column it was created for.
                DataColumn dataColumn = m_PermissionTarget.Permissions.Columns[column.DataPropertyName];
                column.HeaderText = dataColumn.Caption;
                column.Visible = dataColumn.ColumnName != "Id" && dataColumn.ColumnName != "Description";
                // Only bool columns, the permission ticks and All and None, can be edited. Every
                // other visible column is display only.
                column.ReadOnly = dataColumn.DataType != typeof(bool);
            }
        }

        private void permissionsDataGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // A checkbox cell turns dirty on the click but would keep its value in the cell until
            // focus left it. Committing now pushes the new value into the bound row.
            if (permissionsDataGridView.IsCurrentCellDirty)
                permissionsDataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        /// <summary>
        /// A tick reaches the table at once, so All and None follow it and a save sees it.
        /// </summary>
        private void permissionsDataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // A click on a column header has RowIndex -1 and no bound row.
            if (e.RowIndex < 0)
                return;
            permissionsDataGridView.EndEdit();
            // With a DataTable source the bound item is a DataRowView. Ending its edit writes the
            // pending row values to the table.
            DataRowView row = permissionsDataGridView.Rows[e.RowIndex].DataBoundItem as DataRowView;
            if (row != null)
                row.EndEdit();
        }

        private void Permissions_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            // Ignores the nested events raised by the Set calls below.
            if (m_Updating)
                return;
            m_Updating = true;
            try
            {
                Vallevan.EnterpriseLibrary.Security.Database.Administration.PermissionTargetPermissions.PermissionsRow row = (Vallevan.EnterpriseLibrary.Security.Database.Administration.PermissionTargetPermissions.PermissionsRow)e.Row;
                // ProposedValue is the new cell value. Ticking All (true) or None (true) fills the
                // row. Clearing All or None, or changing any permission column, takes the last
                // branch.
                if (e.Column.ColumnName == "All" && (bool)e.ProposedValue)
                    m_PermissionTarget.SetAllValues(row);
                else if (e.Column.ColumnName == "None" && (bool)e.ProposedValue)
                    m_PermissionTarget.SetNoneValues(row);
                else
                    m_PermissionTarget.SetAllNoneColumnValues(row);
            }
            finally
            {
                // The finally resets the flag even when a Set call throws, so later edits are not
                // silently skipped.
                m_Updating = false;
            }
        }
    }
}
