/*
 * A smart part listing roles in a read-only, single-select grid with one Name column. On Load and
 * after every command, Refill asks the controller to Fill and then binds a fresh BindingSource to
 * the controller's State["WorkWithList"] entry. The Refresh, Insert, Update and Delete command
 * handlers call the controller and then reload. Update and Delete act only when a Role is current.
 * CurrentDataRow reads the binding source set by the latest Refill.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Vallevan.Resources;

namespace Vallevan.Security.UI
{
    /// <summary>
    /// The list of roles; its commands open the role form through the controller.
    /// </summary>
    [SmartPart]
    public class RoleWorkWith : UserControl, ISmartPartInfoProvider
    {
        private RoleWorkWithController m_Controller;
        /// <summary>
        /// Replaced on every Refill. CurrentDataRow reads the current one.
        /// </summary>
        private BindingSource bindingSource;
        private DataGridView roleDataGridView;

        public RoleWorkWith()
        {
            bindingSource = new BindingSource();
            roleDataGridView = new DataGridView();
            roleDataGridView.Name = "roleDataGridView";
            roleDataGridView.Dock = DockStyle.Fill;
            roleDataGridView.ReadOnly = true;
            roleDataGridView.AllowUserToAddRows = false;
            roleDataGridView.MultiSelect = false;
            roleDataGridView.RowHeadersVisible = false;
            roleDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            roleDataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            // Only the Name column added below is shown, whatever other properties the items have.
            roleDataGridView.AutoGenerateColumns = false;
            DataGridViewTextBoxColumn nameColumn = new DataGridViewTextBoxColumn();
            nameColumn.Name = "columnName";
            nameColumn.DataPropertyName = "Name";
            nameColumn.HeaderText = ResourcesManager.Instance.GetString("Name");
            roleDataGridView.Columns.Add(nameColumn);
            // The grid starts on an empty source until Load fills it.
            roleDataGridView.DataSource = bindingSource;
            Controls.Add(roleDataGridView);
            Size = new System.Drawing.Size(500, 300);
            Load += new EventHandler(RoleWorkWith_Load);
        }

        [CreateNew]
        public RoleWorkWithController Controller
        {
            get { return m_Controller; }
            set { m_Controller = value; }
        }

        private void RoleWorkWith_Load(object sender, EventArgs e)
        {
            Refill();
        }

        private void Refill()
        {
            // Fill must run first so that State["WorkWithList"] holds the current list before it
            // is bound.
            m_Controller.Fill();
            // A new binding source each time: the grid then starts from the first row of the list.
            bindingSource = new BindingSource();
            bindingSource.DataSource = m_Controller.State["WorkWithList"];
            roleDataGridView.DataSource = bindingSource;
        }

        [CommandHandler("Refresh")]
        public void Refresh(object sender, EventArgs e)
        {
            Refill();
        }

        [CommandHandler("Insert")]
        public void Insert(object sender, EventArgs e)
        {
            // Insert goes through the controller. The reload afterwards picks up whatever it
            // changed.
            m_Controller.Insert();
            Refill();
        }

        [CommandHandler("Update")]
        public void Update(object sender, EventArgs e)
        {
            // CurrentDataRow is null when the list is empty or no row is current, and then nothing
            // happens.
            if (CurrentDataRow != null)
            {
                m_Controller.Update(CurrentDataRow);
                Refill();
            }
        }

        [CommandHandler("Delete")]
        public void Delete(object sender, EventArgs e)
        {
            if (CurrentDataRow != null)
            {
                m_Controller.Delete(CurrentDataRow);
                Refill();
            }
        }

        public Role CurrentDataRow
        {
            // A Current item that is not a Role also gives null.
            get { return bindingSource.Current as Role; }
        }

        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            // A new info object on each call, whatever type is requested. Title and description
            // are both the localized "WorkWithRoles" text.
            return new SmartPartInfo(ResourcesManager.Instance.GetString("WorkWithRoles"), ResourcesManager.Instance.GetString("WorkWithRoles"));
        }
    }
}
