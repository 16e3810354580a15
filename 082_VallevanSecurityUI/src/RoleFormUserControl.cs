/*
 * The form for one Role, built on SimpleUserControlBase, which gets the controller and binding
 * source through the overridden properties. SetInstance, ClearValues and SetReadOnlyFields are its
 * hooks for loading, clearing and locking the form. SetInstance binds the users grid directly to
 * the role's Users table and leaves the name editable only in Insert mode. The smart part info
 * built in the constructor opens the form as a modal window centred on its parent, with the
 * RoleImage icon and the "WorkWithRoles" text. Add User hands off to the controller, and Remove
 * User deletes the current row of the bound table.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Vallevan.Practices.CompositeUI;
using Vallevan.Practices.CompositeUI.Controllers;
using Vallevan.Practices.CompositeUI.Workspaces;
using Vallevan.Resources;

namespace Vallevan.Security.UI
{
    /// <summary>
    /// A role: its name (given only when the role is created) and the users in it.
    /// </summary>
    public class RoleFormUserControl : SimpleUserControlBase
    {
        /// <summary>
        /// Set through the [CreateNew] RoleController property and returned by the Controller
        /// override.
        /// </summary>
        private RoleController m_Controller;
        private BindingSource bindingSourceRole;
        private TextBox textBoxName;
        private DataGridView usersDataGridView;
        private Button buttonAddUser;
        private Button buttonRemoveUser;
        private ExtendedWindowSmartPartInfo smartPartInfo;
        private SmartPartInfoProvider smartPartinfoProvider;

        public RoleFormUserControl()
        {
            InitializeComponent();
            smartPartInfo = new ExtendedWindowSmartPartInfo();
            smartPartInfo.Title = ResourcesManager.Instance.GetString("WorkWithRoles");
            smartPartInfo.Description = smartPartInfo.Title;
            smartPartInfo.Icon = Properties.Resources.RoleImage;
            smartPartInfo.Modal = true;
            smartPartInfo.StartPosition = FormStartPosition.CenterParent;
            // The provider holds the single info object, and GetSmartPartInfo asks it for the
            // requested type.
            smartPartinfoProvider = new SmartPartInfoProvider();
            smartPartinfoProvider.Items.Add(smartPartInfo);
        }

        /// <summary>
        /// The layout has three rows: name label and box, then the users grid filling the spare
        /// height, then the buttons. The grid and the buttons span both columns.
        /// </summary>
        private void InitializeComponent()
        {
            bindingSourceRole = new BindingSource();
            bindingSourceRole.DataSource = typeof(Role);
            TableLayoutPanel layout = new TableLayoutPanel();
            layout.Dock = DockStyle.Fill;
            layout.ColumnCount = 2;
            layout.RowCount = 3;
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            Label labelName = new Label();
            labelName.Text = ResourcesManager.Instance.GetString("Name") + ":";
            labelName.AutoSize = true;
            textBoxName = new TextBox();
            textBoxName.Name = "textBoxName";
            textBoxName.Dock = DockStyle.Fill;
            textBoxName.DataBindings.Add(new Binding("Text", bindingSourceRole, "Name", true));
            usersDataGridView = new DataGridView();
            usersDataGridView.Name = "usersDataGridView";
            usersDataGridView.Dock = DockStyle.Fill;
            usersDataGridView.ReadOnly = true;
            usersDataGridView.AllowUserToAddRows = false;
            usersDataGridView.AllowUserToDeleteRows = false;
            usersDataGridView.RowHeadersVisible = false;
            usersDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            usersDataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.AutoSize = true;
            buttonAddUser = new Button();
            buttonAddUser.Name = "buttonAddUser";
            buttonAddUser.Text = "Add User...";
            buttonAddUser.AutoSize = true;
            buttonAddUser.Click += new EventHandler(buttonAddUser_Click);
            buttonRemoveUser = new Button();
            buttonRemoveUser.Name = "buttonRemoveUser";
            buttonRemoveUser.Text = "Remove User";
            buttonRemoveUser.AutoSize = true;
            buttonRemoveUser.Click += new EventHandler(buttonRemoveUser_Click);
            buttons.Controls.Add(buttonAddUser);
            buttons.Controls.Add(buttonRemoveUser);
            layout.Controls.Add(labelName, 0, 0);
            layout.Controls.Add(textBoxName, 1, 0);
            layout.Controls.Add(usersDataGridView, 0, 1);
            layout.SetColumnSpan(usersDataGridView, 2);
            layout.Controls.Add(buttons, 0, 2);
            layout.SetColumnSpan(buttons, 2);
            Controls.Add(layout);
            Size = new System.Drawing.Size(450, 320);
        }

        [CreateNew]
        public RoleController RoleController
        {
            get { return m_Controller; }
            set { m_Controller = value; }
        }

        protected override SimpleControllerBase Controller
        {
            get { return m_Controller; }
        }

        protected override BindingSource BindingSource
        {
            get { return bindingSourceRole; }
        }

        public override void SetInstance(object instance, VallevanMode mode)
        {
            base.SetInstance(instance, mode);
            // The grid uses the role's table itself rather than bindingSourceRole, so deleting a
            // row changes that table.
            usersDataGridView.DataSource = ((Role)instance).Users;
            // Outside Insert mode the name is read-only.
            textBoxName.ReadOnly = mode != VallevanMode.Insert;
        }

        protected override void ClearValues()
        {
            textBoxName.Text = "";
            // AcceptChanges after Clear leaves no pending deletions, so the emptied table reports
            // no changes.
            m_Controller.Users.Clear();
            m_Controller.Users.AcceptChanges();
        }

        protected override void SetReadOnlyFields()
        {
            textBoxName.ReadOnly = true;
            buttonAddUser.Enabled = false;
            buttonRemoveUser.Enabled = false;
        }

        public override ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            return smartPartinfoProvider.GetSmartPartInfo(smartPartInfoType);
        }

        private void buttonAddUser_Click(object sender, EventArgs e)
        {
            // The controller shows the selection list. This form adds no rows itself.
            m_Controller.CallUserSelectionList();
        }

        private void buttonRemoveUser_Click(object sender, EventArgs e)
        {
            // CurrentRow is null when the grid is empty, so the click then does nothing.
            if (usersDataGridView.CurrentRow != null)
                ((DataRowView)usersDataGridView.CurrentRow.DataBoundItem).Row.Delete();
        }
    }
}
