/*
 * A two-list picker over DataTables. Initialize copies the given objects into an available table
 * and a selected table keyed by the value member, and each list box shows its table's current rows
 * sorted by display text. The > and < buttons call Move, which deletes the highlighted row from
 * one table and then either restores a matching deleted row in the other or adds a new one there.
 * Because the selected table starts with all changes accepted, its row states later tell the
 * caller what was added, removed or kept. Initialize must run before the buttons or SelectedItems
 * are used.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Vallevan.Practices.CompositeUI;
using Vallevan.Practices.CompositeUI.Workspaces;

namespace Vallevan.Security.UI
{
    /// <summary>
    /// Picks some of many: the items available on the left, the ones selected on the right. The
    /// selected items are the rows of SelectedItems, unchanged as given, Added or Deleted as the user
    /// moves them.
    /// </summary>
    public class MNListBoxControl : UserControl, ISimpleUserControl
    {
        private ListBox listBoxAvailable;
        private ListBox listBoxSelected;
        private Button buttonAdd;
        private Button buttonRemove;
        private DataTable m_Available;
        private DataTable m_Selected;
        private string m_ValueMember;
        private string m_DisplayMember;
        private ExtendedWindowSmartPartInfo smartPartInfo;
        private SmartPartInfoProvider smartPartinfoProvider;

        public MNListBoxControl()
        {
            InitializeComponent();
            smartPartInfo = new ExtendedWindowSmartPartInfo();
            smartPartInfo.Modal = true;
            smartPartinfoProvider = new SmartPartInfoProvider();
            smartPartinfoProvider.Items.Add(smartPartInfo);
        }

        private void InitializeComponent()
        {
            TableLayoutPanel layout = new TableLayoutPanel();
            layout.Dock = DockStyle.Fill;
            layout.ColumnCount = 3;
            layout.RowCount = 1;
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90F));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            listBoxAvailable = new ListBox();
            listBoxAvailable.Name = "listBoxAvailable";
            listBoxAvailable.Dock = DockStyle.Fill;
            listBoxSelected = new ListBox();
            listBoxSelected.Name = "listBoxSelected";
            listBoxSelected.Dock = DockStyle.Fill;
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.FlowDirection = FlowDirection.TopDown;
            buttons.Dock = DockStyle.Fill;
            buttonAdd = new Button();
            buttonAdd.Name = "buttonAdd";
            buttonAdd.Text = ">";
            buttonAdd.Click += new EventHandler(buttonAdd_Click);
            buttonRemove = new Button();
            buttonRemove.Name = "buttonRemove";
            buttonRemove.Text = "<";
            buttonRemove.Click += new EventHandler(buttonRemove_Click);
            buttons.Controls.Add(buttonAdd);
            buttons.Controls.Add(buttonRemove);
            layout.Controls.Add(listBoxAvailable, 0, 0);
            layout.Controls.Add(buttons, 1, 0);
            layout.Controls.Add(listBoxSelected, 2, 0);
            Controls.Add(layout);
            Size = new System.Drawing.Size(500, 300);
        }

        public Control Control
        {
            get { return this; }
        }

        public DataTable SelectedItems
        {
            get { return m_Selected; }
        }

        /// <summary>
        /// With hideSelected, the items already selected are not offered on the left.
        /// </summary>
        public void Initialize(IList available, IList selected, string displayMember, string valueMember, bool hideSelected)
        {
            // The members must be stored first, because ToTable builds its columns from them.
            m_DisplayMember = displayMember;
            m_ValueMember = valueMember;
            m_Selected = ToTable(selected);
            // Accepting makes the given selection the baseline, so later removals show as Deleted
            // rows and additions as Added ones.
            m_Selected.AcceptChanges();
            m_Available = ToTable(available);
            if (hideSelected)
            {
                foreach (DataRow row in m_Selected.Rows)
                {
                    // Find searches the primary key, which is the value column. A matching row is
                    // deleted, and the AcceptChanges below removes it for good.
                    DataRow offered = m_Available.Rows.Find(row[valueMember]);
                    if (offered != null)
                        offered.Delete();
                }
            }
            m_Available.AcceptChanges();
            Bind(listBoxAvailable, m_Available);
            Bind(listBoxSelected, m_Selected);
        }

        private DataTable ToTable(IList items)
        {
            DataTable table = new DataTable();
            // When the display and value members are the same, one column serves both, and the two
            // assignments below write the same cell. The value column is the key, so two items
            // with equal values make Rows.Add throw.
            table.Columns.Add(m_ValueMember, typeof(object));
            if (m_DisplayMember != m_ValueMember)
                table.Columns.Add(m_DisplayMember, typeof(object));
            table.PrimaryKey = new DataColumn[] { table.Columns[m_ValueMember] };
            foreach (object item in items)
            {
                PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(item);
                DataRow row = table.NewRow();
                row[m_ValueMember] = properties[m_ValueMember].GetValue(item);
                row[m_DisplayMember] = properties[m_DisplayMember].GetValue(item);
                table.Rows.Add(row);
            }
            return table;
        }

        private void Bind(ListBox listBox, DataTable table)
        {
            // CurrentRows leaves out Deleted rows, so a moved item disappears from its list at
            // once; sorting by the display member orders the entries.
            listBox.DataSource = new DataView(table, "", m_DisplayMember, DataViewRowState.CurrentRows);
            listBox.DisplayMember = m_DisplayMember;
            listBox.ValueMember = m_ValueMember;
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            Move(listBoxAvailable, m_Available, m_Selected);
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            Move(listBoxSelected, m_Selected, m_Available);
        }

        /// <summary>
        /// An item moved back where it was deleted from gets its row back, not a new one.
        /// </summary>
        private void Move(ListBox listBox, DataTable from, DataTable to)
        {
            DataRowView item = listBox.SelectedItem as DataRowView;
            if (item == null)
                return;
            object value = item.Row[m_ValueMember];
            object display = item.Row[m_DisplayMember];
            // Delete removes an Added row outright and marks an Unchanged row as Deleted.
            item.Row.Delete();
            // Example with hideSelected: A was given as selected. Removing it marks A Deleted on
            // the right and adds a new A on the left. Adding it back removes that new A and
            // restores the right-hand row with RejectChanges, so A ends Unchanged.
            foreach (DataRow row in to.Select("", "", DataViewRowState.Deleted))
            {
                if (row[m_ValueMember, DataRowVersion.Original].Equals(value))
                {
                    row.RejectChanges();
                    return;
                }
            }
            DataRow added = to.NewRow();
            added[m_ValueMember] = value;
            added[m_DisplayMember] = display;
            to.Rows.Add(added);
        }

        public void SetInstance(object instance, VallevanMode mode)
        {
        }

        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            return smartPartinfoProvider.GetSmartPartInfo(smartPartInfoType);
        }
    }
}
