/*
 * Edits the WCF generator settings stored in an add-in property bag through a user control.
 * Initialize keeps the bag and the DTE object, fills the combos, and then loads each stored value
 * into its control. Save writes every control back under the same "WCFGenerator." keys. Changing
 * the server type or the logon account shows or hides the dependent fields.
 */
using System;
using System.Windows.Forms;
using Vallevan.AddIns.Definition;
using EnvDTE;
using Jalnora.Common.Properties;
using Vallevan.AddIns.Helper;
using Jalnora.Template.Helper;
using System.ServiceProcess;

namespace Vallevan.Addins.WCFGenerator.Designers
{
    public partial class WCFDesigner : UserControl, ICustomAddinEditor
    {
        #region ICustomAddinEditor

        /// <summary>
        /// LoadComponents must run before LoadValues, because selecting the stored server type and
        /// client project only works once those combos have a data source and a value member.
        /// </summary>
        public void Initialize(AddInDefinition definition, IPropertyBag propInstance, object envDTE)
        {
            m_PropInstance = propInstance;
            m_DTE = ((DTE)envDTE);

            LoadComponents();
            LoadValues();
        }

        public bool Save()
        {
            // SelectedValue gives the item's ServerProject enum because ValueMember names that
            // property, and numPort.Value is stored as a decimal.
            m_PropInstance.SetPropertyValue("WCFGenerator.ServerProjectType", cmbServerProject.SelectedValue);
            m_PropInstance.SetPropertyValue("WCFGenerator.ServerPort", numPort.Value);
            m_PropInstance.SetPropertyValue("WCFGenerator.ApplicationClientProjectName", cmbClientProject.Text);
            m_PropInstance.SetPropertyValue("WCFGenerator.ServerProjectName", txtServerName.Text);
            m_PropInstance.SetPropertyValue("WCFGenerator.EnableCaching", chkCache.Checked);

            m_PropInstance.SetPropertyValue("WCFGenerator.WindowsServiceName", txtServiceName.Text);
            m_PropInstance.SetPropertyValue("WCFGenerator.WindowsServiceDisplayName", txtServiceDisplayName.Text);
            m_PropInstance.SetPropertyValue("WCFGenerator.WindowsServiceDescription", txtServiceDescription.Text);
            // The startup and logon items are spelled as ServiceStartMode and ServiceAccount
            // member names, so Enum.Parse maps the shown text back to the enum. It throws if the
            // text names no member, for instance when nothing is selected.
            m_PropInstance.SetPropertyValue("WCFGenerator.WindowsServiceStartupType", Enum.Parse(typeof(ServiceStartMode), cmbStartup.Text));
            m_PropInstance.SetPropertyValue("WCFGenerator.WindowsServiceLogOnAs", Enum.Parse(typeof(ServiceAccount), cmbLogon.Text));
            m_PropInstance.SetPropertyValue("WCFGenerator.WindowsServiceLogUser", txtServiceUser.Text);
            m_PropInstance.SetPropertyValue("WCFGenerator.WindowsServiceLogPassword", txtServicePassword.Text);
            
            return true;
        }

        #endregion

        #region Attributes

        /// <summary>
        /// The bag is read by LoadValues and written by Save, so Initialize must have run first.
        /// </summary>
        private DTE m_DTE;
        private IPropertyBag m_PropInstance;

        #endregion

        #region constructors

        public WCFDesigner()
        {
            InitializeComponent();
        }

        #endregion

        #region private methods

        /// <summary>
        /// The port and caching flag go through ToString and a parse, so any stored type whose text
        /// is a plain number or boolean loads. numPort throws if the number falls outside its 1 to
        /// 65536 range.
        /// </summary>
        private void LoadValues()
        {
            cmbServerProject.SelectedValue = (WCFServerProject)m_PropInstance.GetPropertyValue("WCFGenerator.ServerProjectType");
            numPort.Value = int.Parse(m_PropInstance.GetPropertyValue("WCFGenerator.ServerPort").ToString());
            cmbClientProject.SelectedItem = (string)m_PropInstance.GetPropertyValue("WCFGenerator.ApplicationClientProjectName");
            chkCache.Checked = bool.Parse(m_PropInstance.GetPropertyValue("WCFGenerator.EnableCaching").ToString());
            txtServerName.Text = (string)m_PropInstance.GetPropertyValue("WCFGenerator.ServerProjectName");

            txtServiceName.Text = (string)m_PropInstance.GetPropertyValue("WCFGenerator.WindowsServiceName");
            txtServiceDisplayName.Text = (string)m_PropInstance.GetPropertyValue("WCFGenerator.WindowsServiceDisplayName");
            txtServiceDescription.Text = (string)m_PropInstance.GetPropertyValue("WCFGenerator.WindowsServiceDescription");
            txtServiceUser.Text = (string)m_PropInstance.GetPropertyValue("WCFGenerator.WindowsServiceLogUser");
            txtServicePassword.Text = (string)m_PropInstance.GetPropertyValue("WCFGenerator.WindowsServiceLogPassword");

            // Any exception here is swallowed, and if the logon value fails, the startup combo is
            // left unset as well.
            try
            {
                cmbLogon.Text = m_PropInstance.GetPropertyValue("WCFGenerator.WindowsServiceLogOnAs").ToString();
                cmbStartup.Text = m_PropInstance.GetPropertyValue("WCFGenerator.WindowsServiceStartupType").ToString();
            }
            catch { }
        }

        private void LoadComponents()
        {
            cmbClientProject.DataSource = DTEHelper.GetProjectsNames((_DTE)m_DTE, LanguageId.CSharp, ProjectType.Application, null, null);

            LoadServerProjects();
        }

        private void LoadServerProjects()
        {
            cmbServerProject.DataSource = WCFDesignerHelper.ServerProjects();
            cmbServerProject.DisplayMember = WCFServerProjectItem.DisplayProperty;
            cmbServerProject.ValueMember = WCFServerProjectItem.ValuePropety;
        }
        #endregion

        private void cmbServerProject_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetProjectDependencies();
        }

        private void cmbLogon_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The panel shows only when the selected item equals "User", the text of
            // ServiceAccount.User.
            pnlUsrPwd.Visible = cmbLogon.SelectedItem.Equals(ServiceAccount.User.ToString());
        }

        /// <summary>
        /// Windows Service shows the service group, and IIS forces the port to 80 and locks it. Any
        /// other type unlocks the port but keeps its value, so switching from IIS to Console
        /// Application leaves 80 editable.
        /// </summary>
        private void SetProjectDependencies()
        {
            grpService.Visible = ((WCFServerProjectItem)cmbServerProject.SelectedItem).ServerProject == WCFServerProject.WindowsService;
            if (((WCFServerProjectItem)cmbServerProject.SelectedItem).ServerProject == WCFServerProject.IISServer)
            {
                numPort.Value = 80;
                numPort.Enabled = false;
            }
            else
                numPort.Enabled = true;
        }
    }
}
