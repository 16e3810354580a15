/*
 * Shows one membership user in a form whose fields are bound through a single binding source to
 * MembershipUser properties of the same names. The SimpleUserControlBase base class receives that
 * binding source and the controller through the overridden properties, and the object builder
 * creates the controller new for this control.
 */
using System;
using System.Web.Security;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Vallevan.Practices.CompositeUI.Controllers;
using Vallevan.Practices.CompositeUI.Workspaces;

namespace Vallevan.Security.UI
{
    /// <summary>
    /// A membership user: e-mail, comment and approval can be changed; the rest is shown.
    /// </summary>
    public class ModifyUserControl : SimpleUserControlBase
    {
        private UserController m_Controller;
        private BindingSource bindingSourceUser;
        private TextBox textBoxUserName;
        private TextBox textBoxEmail;
        private TextBox textBoxComment;
        private CheckBox checkBoxIsApproved;
        private CheckBox checkBoxIsLockedOut;
        private TextBox textBoxCreationDate;
        private ExtendedWindowSmartPartInfo smartPartInfo;
        private SmartPartInfoProvider smartPartinfoProvider;

        public ModifyUserControl()
        {
            InitializeComponent();
            smartPartInfo = new ExtendedWindowSmartPartInfo();
            smartPartInfo.Title = Resources.Resources.WorkWithUsers;
            smartPartInfo.Description = smartPartInfo.Title;
            smartPartInfo.Modal = true;
            smartPartInfo.StartPosition = FormStartPosition.CenterParent;
            smartPartinfoProvider = new SmartPartInfoProvider();
            smartPartinfoProvider.Items.Add(smartPartInfo);
        }

        /// <summary>
        /// Setting the source to the MembershipUser type first lets each binding name its property
        /// before any user is attached. User name and creation date are read-only and the
        /// locked-out box is disabled, so only e-mail, comment and approval can be edited.
        /// </summary>
        private void InitializeComponent()
        {
            bindingSourceUser = new BindingSource();
            bindingSourceUser.DataSource = typeof(MembershipUser);
            TableLayoutPanel layout = new TableLayoutPanel();
            layout.Dock = DockStyle.Fill;
            layout.ColumnCount = 2;
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            textBoxUserName = AddTextBox(layout, Resources.Resources.userName, "UserName", true);
            textBoxEmail = AddTextBox(layout, Resources.Resources.EMail, "Email", false);
            textBoxComment = AddTextBox(layout, "Comment", "Comment", false);
            textBoxCreationDate = AddTextBox(layout, Resources.Resources.CreationDate, "CreationDate", true);
            checkBoxIsApproved = AddCheckBox(layout, "Approved", "IsApproved", true);
            checkBoxIsLockedOut = AddCheckBox(layout, "Locked Out", "IsLockedOut", false);
            Controls.Add(layout);
            Size = new System.Drawing.Size(450, 190);
        }

        /// <summary>
        /// property serves as both the data member and the name suffix; for example, Email gives
        /// textBoxEmail bound to MembershipUser.Email. Formatting is on, so the creation date
        /// appears as text.
        /// </summary>
        private TextBox AddTextBox(TableLayoutPanel layout, string caption, string property, bool readOnly)
        {
            Label label = new Label();
            label.Text = caption + ":";
            label.AutoSize = true;
            TextBox textBox = new TextBox();
            textBox.Name = "textBox" + property;
            textBox.Dock = DockStyle.Fill;
            textBox.ReadOnly = readOnly;
            textBox.DataBindings.Add(new Binding("Text", bindingSourceUser, property, true));
            layout.Controls.Add(label);
            layout.Controls.Add(textBox);
            return textBox;
        }

        private CheckBox AddCheckBox(TableLayoutPanel layout, string caption, string property, bool enabled)
        {
            CheckBox checkBox = new CheckBox();
            checkBox.Name = "checkBox" + property;
            checkBox.Text = caption;
            checkBox.Enabled = enabled;
            checkBox.DataBindings.Add(new Binding("Checked", bindingSourceUser, property, true));
            // The empty label fills the caption column, so the check box lands in the field
            // column.
            layout.Controls.Add(new Label());
            layout.Controls.Add(checkBox);
            return checkBox;
        }

        /// <summary>
        /// The object builder assigns a newly created controller here; Controller hands that same
        /// instance to the base.
        /// </summary>
        [CreateNew]
        public UserController UserController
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
            get { return bindingSourceUser; }
        }

        protected override void SetReadOnlyFields()
        {
            // Only these three need locking, because the other fields are read-only or disabled
            // from the start.
            textBoxEmail.ReadOnly = true;
            textBoxComment.ReadOnly = true;
            checkBoxIsApproved.Enabled = false;
        }

        public override ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            return smartPartinfoProvider.GetSmartPartInfo(smartPartInfoType);
        }
    }
}
