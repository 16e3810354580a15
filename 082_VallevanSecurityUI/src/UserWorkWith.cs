using System;
using System.Data;
using System.Text;
using System.Web.Security;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Vallevan.Resources;

namespace Vallevan.Security.UI
{
    [SmartPart]
    public partial class UserWorkWith : UserControl, ISmartPartInfoProvider
    {
        /// <summary>
        /// Localize runs after InitializeComponent because it overwrites the designer's fixed texts
        /// with resource strings.
        /// </summary>
        public UserWorkWith()
        {
            InitializeComponent();
            Load += new EventHandler(WorkWithUsers_Load);
            Localize();
        }

        private void Localize()
        {
            this.labelUserName.Text = Resources.Resources.userName;
            this.labelEmail.Text = Resources.Resources.EMail;
            this.columnCreationDate.HeaderText = Resources.Resources.CreationDate;
            this.columnUserName.HeaderText = Resources.Resources.userName;
            this.columnLastActivityDate.HeaderText = Resources.Resources.LastActivityDate;
            this.columnIsOnline.HeaderText = Resources.Resources.IsOnline;

            this.smartPartInfo = new SmartPartInfo(Resources.Resources.WorkWithUsers, Resources.Resources.WorkWithUsers);

            this.smartPartinfoProvider = new SmartPartInfoProvider();
            this.smartPartinfoProvider.Items.Add(this.smartPartInfo);
        }

        /// <summary>
        /// Number of users requested from the controller per AddUsersToState call.
        /// </summary>
        const int pageSize = 60;

        MembershipUserCollection m_UserList;

        /// <summary>
        /// loadedRows is the count of users in the controller's Data, and totalRows is the count the
        /// controller reports as matching the filter. Scrolling fetches more only while loadedRows is
        /// below totalRows.
        /// </summary>
        private int loadedRows;
        private int totalRows;

        private SmartPartInfo smartPartInfo;
        SmartPartInfoProvider smartPartinfoProvider = null;

        UserWorkWithController m_Controller = null;

        /// <summary>
        /// ObjectBuilder creates and injects a new controller when this view is built through a
        /// work item. Until then m_Controller is null.
        /// </summary>
        [CreateNew]
        public UserWorkWithController Controller
        {
            get { return m_Controller; }
            set { m_Controller = value; }
        }

        /// <summary>
        /// Data comes from the work item state key WorkWithList when the view is built. The scroll
        /// handler, like Reload, binds to the controller's Data instead, the list each fetch fills.
        /// </summary>
        [State("WorkWithList")]
        public MembershipUserCollection Data
        {
            get { return m_UserList; }
            set { m_UserList = value; }
        }

        #region ISmartPartInfoProvider Members

        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            return this.smartPartinfoProvider.GetSmartPartInfo(smartPartInfoType);
        }

        #endregion

        /// <summary>
        /// Loading is skipped in the designer, where no controller has been injected.
        /// </summary>
        private void WorkWithUsers_Load(object sender, EventArgs e)
        {
            if (!DesignMode)
            {
                Reload();
            }
        }

        /// <summary>
        /// Once loadedRows equals totalRows, scrolling fetches nothing. The handler replaces the
        /// designer's binding source, so CurrentDataRow reads from the new one afterwards.
        /// </summary>
        private void membershipUserDataGridView_Scroll(object sender, ScrollEventArgs e)
        {
            if (loadedRows < totalRows)
            {
                //The data needs to be rebound to refresh the columns.
                membershipUserBindingSource = new BindingSource();
                membershipUserDataGridView.DataSource = membershipUserBindingSource;

                // Both filters are trimmed, so surrounding spaces do not change the search.
                m_Controller.AddUsersToState(loadedRows, pageSize, textBoxUserName.Text.Trim(), this.textBoxEmail.Text.Trim(), out totalRows);

                loadedRows = m_Controller.Data.Count;
                membershipUserBindingSource.DataSource = m_Controller.Data;
            }
        }

        [CommandHandler("Insert")]
        public void Insert(object sender, EventArgs e)
        {
            m_Controller.Insert();
            Reload();
        }

        [CommandHandler("Refresh")]
        public void Refresh(object sender, EventArgs e)
        {
            Reload();
        }

        /// <summary>
        /// Controller data is cleared first, so the fetch does not add to the old list: the list
        /// starts again from its first page.
        /// </summary>
        private void Reload()
        {  
            m_Controller.Data = null;
            loadedRows = 0;
            m_Controller.AddUsersToState(loadedRows / pageSize, pageSize, textBoxUserName.Text.Trim(), this.textBoxEmail.Text.Trim(), out totalRows);
            loadedRows = m_Controller.Data.Count;

            // A new binding source, filled before the grid takes it so that its columns find their
            // properties: the old one would keep its rows for an empty list, and move the grid to
            // the old position, past the end of a shorter list.
            membershipUserBindingSource = new BindingSource();
            membershipUserBindingSource.DataSource = m_Controller.Data;
            membershipUserDataGridView.DataSource = membershipUserBindingSource;
        }

        [CommandHandler("Delete")]
        public void Delete(object sender, EventArgs e)
        {
            // Delete is ignored unless a row is selected and the controller's work item is the
            // active one.
            if (CurrentDataRow != null && m_Controller.WorkItem.Status == WorkItemStatus.Active)
            {
                m_Controller.Delete(CurrentDataRow);
                Reload();
            }
        }

        [CommandHandler("ResetPassword")]
        public void toolStripBtnResetPassword_Click(object sender, EventArgs e)
        {
            if (CurrentDataRow != null)
                MessageBox.Show(String.Format("{0}: {1}", CurrentDataRow.UserName.ToUpper(), m_Controller.ResetPassword(CurrentDataRow)), AppDomain.CurrentDomain.FriendlyName);
        }

        [CommandHandler("Display")]
        public void View(object sender, EventArgs e)
        {
            if (CurrentDataRow != null)
            {
                m_Controller.Display(CurrentDataRow);
                Reload();
            }
        }

        [CommandHandler("Select")]
        public void Select(object sender, EventArgs e)
        {
            // Setting DialogResult closes the hosting dialog. The caller reads CurrentDataRow
            // after it closes.
            if (CurrentDataRow != null)
                ParentForm.DialogResult = DialogResult.OK;
        }

        [CommandHandler("Update")]
        public void Update(object sender, EventArgs e)
        {
            if (CurrentDataRow != null)
            {
                m_Controller.Update(CurrentDataRow);
                Reload();
            }
        }

        [CommandHandler("Roles")]
        public void Roles(object sender, EventArgs e)
        {
            if (CurrentDataRow != null)
                m_Controller.WorkWithUserRoles(CurrentDataRow);
        }

        [CommandHandler("Unlock")]
        public void Unlock(object sender, EventArgs e)
        {
            // The user name is upper-cased in both messages, and the application domain name is
            // the caption.
            if (CurrentDataRow != null)
                if (m_Controller.Unlock(CurrentDataRow))
                    MessageBox.Show(String.Format(ResourcesManager.Instance.GetString("UserUnlocked"), CurrentDataRow.UserName.ToUpper()), AppDomain.CurrentDomain.FriendlyName);
                else
                    MessageBox.Show(String.Format(ResourcesManager.Instance.GetString("UserCannotBeUnlocked"), CurrentDataRow.UserName.ToUpper()), AppDomain.CurrentDomain.FriendlyName);
        }

        /// <summary>
        /// Returns null when the grid has no selected row, even if the binding source has a current
        /// item.
        /// </summary>
        internal MembershipUser CurrentDataRow
        {
            get
            {
                if (membershipUserDataGridView.SelectedRows.Count == 0) return null;
                else return (MembershipUser)membershipUserBindingSource.Current;
            }
        }
    }
}
