/*
 * Builds the modal edit form for one PermissionType. The constructor lays out a description text
 * box and a scope combo box that share one binding source, fills the combo from
 * PermissionScopeMetaData, replaces the label texts with localized ones, and prepares the window
 * info that the host reads through GetSmartPartInfo. The overrides give the base class the
 * controller, the binding source, and the clear and read-only behaviour.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Vallevan.Practices.CompositeUI.Workspaces;
using Vallevan.EnterpriseLibrary.Security;
using System.Resources;
using Vallevan.Resources;
using Vallevan.Practices.CompositeUI.Controllers;
using Microsoft.Practices.ObjectBuilder;
using Vallevan.Security.UI.Permissions.Properties;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Vallevan.Security.UI.Permissions
{
    public partial class PermissionTypeFormUserControl : SimpleUserControlBase
    {
        private PermissionTypeController m_Controller;
        private ResourceManager m_ResourceManager = ResourcesManager.Instance;

        private ExtendedWindowSmartPartInfo smartPartInfo;
        private SmartPartInfoProvider smartPartinfoProvider;

        public PermissionTypeFormUserControl()
        {
            InitializeComponent();
            AddSmartPartInfo();
            // The designer already binds the combo's SelectedValue to Scope, so the Value of the
            // chosen entry is what is written to Scope, and a Scope value is shown through the
            // Description of the entry whose Value matches it.
            comboBoxComponentType.DataSource = PermissionScopeMetaData.GetData();
            comboBoxComponentType.DisplayMember = "Description";
            comboBoxComponentType.ValueMember = "Value";
            Localize();
        }

        private void Localize()
        {
            // A missing resource string formats as empty, which leaves the label as a bare colon.
            labelDescription.Text = String.Format("{0}:", m_ResourceManager.GetString("Description"));
            labelComponentType.Text = String.Format("{0}:", m_ResourceManager.GetString("ComponentType"));
        }

        public void AddSmartPartInfo()
        {
            smartPartInfo = new ExtendedWindowSmartPartInfo();
            smartPartInfo.Title = m_ResourceManager.GetString("PermissionsType");
            smartPartInfo.Description = m_ResourceManager.GetString("PermissionsType");
            smartPartInfo.Icon = Properties.Resources.PermissionType;
            smartPartInfo.Modal = true;
            smartPartInfo.StartPosition = FormStartPosition.CenterParent;
            // GetSmartPartInfo reads from this provider, so it would fail on a null field if this
            // method had not run first; the constructor runs it before anything else can ask.
            smartPartinfoProvider = new SmartPartInfoProvider();
            smartPartinfoProvider.Items.Add(smartPartInfo);
        }

        public override ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            return smartPartinfoProvider.GetSmartPartInfo(smartPartInfoType);
        }

        protected override void ClearValues()
        {
            textBoxDescription.Text = "";
            // Index 0 picks the first scope entry, so this needs the scope list to hold at least
            // one entry, or setting the index throws.
            comboBoxComponentType.SelectedIndex = 0;
            textBoxDescription.Focus();
        }

        protected override void SetReadOnlyFields()
        {
            textBoxDescription.ReadOnly = true;
            comboBoxComponentType.Enabled = false;
        }

        #region Properties

        /// <summary>
        /// ObjectBuilder injects a new controller here when it builds this control, and the field
        /// is null until that happens or the setter is called.
        /// </summary>
        [CreateNew]
        public PermissionTypeController PermissionTypeController
        {
            get { return m_Controller; }
            set { m_Controller = value; }
        }

        override protected SimpleControllerBase Controller
        {
            get { return m_Controller; }
        }

        protected override BindingSource BindingSource
        {
            get { return this.bindingSourcePermissionType; }
        }
        #endregion

    }
}
