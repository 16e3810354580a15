/*
 * A modal form for adding a membership user, with six text fields and an approval check box laid
 * out as label–field rows. The SaveAndClose and SaveAndNew command handlers both go through
 * CreateUser. CreateUser first checks that the two passwords match, then asks the membership
 * provider to create the user and reports any failed status through the work item's message
 * service. Success closes the dialog with OK, or, for SaveAndNew, clears the text fields for the
 * next user. The work item must be injected before either command runs.
 */
using System;
using System.Web.Security;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.SmartParts;
using Vallevan.Practices.CompositeUI;
using Vallevan.Practices.CompositeUI.Services;
using Vallevan.Practices.CompositeUI.Workspaces;

namespace Vallevan.Security.UI
{
    /// <summary>
    /// Creates a membership user through the membership provider; the provider's answer other than
    /// success is shown and the wizard stays open.
    /// </summary>
    public class CreateUserWizardControl : UserControl, ISimpleUserControl
    {
        private TextBox textBoxUserName;
        private TextBox textBoxPassword;
        private TextBox textBoxConfirmPassword;
        private TextBox textBoxEmail;
        private TextBox textBoxQuestion;
        private TextBox textBoxAnswer;
        private CheckBox checkBoxIsApproved;
        private WorkItem m_WorkItem;
        private ExtendedWindowSmartPartInfo smartPartInfo;
        /// <summary>
        /// Holds the single window info built in the constructor, so the hosting workspace opens
        /// this control modal, centred on its parent and titled Create User.
        /// </summary>
        private SmartPartInfoProvider smartPartinfoProvider;

        public CreateUserWizardControl()
        {
            InitializeComponent();
            smartPartInfo = new ExtendedWindowSmartPartInfo();
            smartPartInfo.Title = "Create User";
            smartPartInfo.Description = smartPartInfo.Title;
            smartPartInfo.Modal = true;
            smartPartInfo.StartPosition = FormStartPosition.CenterParent;
            smartPartinfoProvider = new SmartPartInfoProvider();
            smartPartinfoProvider.Items.Add(smartPartInfo);
        }

        private void InitializeComponent()
        {
            TableLayoutPanel layout = new TableLayoutPanel();
            layout.Dock = DockStyle.Fill;
            layout.ColumnCount = 2;
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            textBoxUserName = AddTextBox(layout, Resources.Resources.userName, "textBoxUserName", false);
            textBoxPassword = AddTextBox(layout, "Password", "textBoxPassword", true);
            textBoxConfirmPassword = AddTextBox(layout, "Confirm Password", "textBoxConfirmPassword", true);
            textBoxEmail = AddTextBox(layout, Resources.Resources.EMail, "textBoxEmail", false);
            textBoxQuestion = AddTextBox(layout, "Security Question", "textBoxQuestion", false);
            textBoxAnswer = AddTextBox(layout, "Security Answer", "textBoxAnswer", false);
            checkBoxIsApproved = new CheckBox();
            checkBoxIsApproved.Name = "checkBoxIsApproved";
            checkBoxIsApproved.Text = "Approved";
            checkBoxIsApproved.Checked = true;
            layout.Controls.Add(new Label());
            layout.Controls.Add(checkBoxIsApproved);
            Controls.Add(layout);
            Size = new System.Drawing.Size(450, 220);
        }

        /// <summary>
        /// The two-column panel fills row by row, so each label and text box added here form one
        /// row; the caption gets a trailing colon.
        /// </summary>
        private static TextBox AddTextBox(TableLayoutPanel layout, string caption, string name, bool password)
        {
            Label label = new Label();
            label.Text = caption + ":";
            label.AutoSize = true;
            TextBox textBox = new TextBox();
            textBox.Name = name;
            textBox.Dock = DockStyle.Fill;
            textBox.UseSystemPasswordChar = password;
            layout.Controls.Add(label);
            layout.Controls.Add(textBox);
            return textBox;
        }

        [ServiceDependency]
        public WorkItem WorkItem
        {
            set { m_WorkItem = value; }
        }

        public Control Control
        {
            get { return this; }
        }

        /// <summary>
        /// Left empty because the wizard always creates a new user, so the instance and mode it
        /// receives are not used.
        /// </summary>
        public void SetInstance(object instance, VallevanMode mode)
        {
        }

        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            return smartPartinfoProvider.GetSmartPartInfo(smartPartInfoType);
        }

        [CommandHandler("SaveAndClose")]
        public void SaveAndClose(object sender, EventArgs e)
        {
            // Setting DialogResult on the modal parent form closes it; on failure the form stays
            // open with the entered values.
            if (CreateUser())
                ParentForm.DialogResult = DialogResult.OK;
        }

        [CommandHandler("SaveAndNew")]
        public void SaveAndNew(object sender, EventArgs e)
        {
            if (CreateUser())
            {
                // The approval check box keeps its state.
                foreach (TextBox textBox in new TextBox[] { textBoxUserName, textBoxPassword, textBoxConfirmPassword, textBoxEmail, textBoxQuestion, textBoxAnswer })
                    textBox.Text = "";
                textBoxUserName.Focus();
            }
        }

        private bool CreateUser()
        {
            // Passing true makes the lookup fail with an error instead of returning null when no
            // message service is registered.
            IUIMessageService messages = m_WorkItem.Services.Get<IUIMessageService>(true);
            if (textBoxPassword.Text != textBoxConfirmPassword.Text)
            {
                messages.ShowError("The passwords do not match");
                return false;
            }
            MembershipCreateStatus status;
            // No provider user key is passed, and the outcome comes back only through status. For
            // example, a taken name gives DuplicateUserName, and that enum name is the text
            // ShowError displays.
            Membership.Provider.CreateUser(textBoxUserName.Text, textBoxPassword.Text, textBoxEmail.Text,
                textBoxQuestion.Text, textBoxAnswer.Text, checkBoxIsApproved.Checked, null, out status);
            if (status != MembershipCreateStatus.Success)
            {
                messages.ShowError(status.ToString());
                return false;
            }
            return true;
        }
    }
}
