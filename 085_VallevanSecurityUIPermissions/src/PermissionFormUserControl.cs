/*
 * Provides a modal edit form for one PermissionDefinition. A binding source ties Name,
 * Description, PermissionTypeId and VallevanObjectName to two text boxes and two combo boxes. The
 * base class reaches the record through the Controller and BindingSource overrides and the
 * ClearValues and SetReadOnlyFields hooks. Both lists come from IPermissionProvider, either on
 * Load or, when not inserting, directly in SetInstance. Because the lists are read through the
 * controller's work item, the injected controller must be set before either path runs.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using Vallevan.Practices.CompositeUI.Workspaces;
using Vallevan.Security.UI.Permissions.Properties;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Vallevan.EnterpriseLibrary.Security;
using Vallevan.Practices.CompositeUI;

namespace Vallevan.Security.UI.Permissions
{
    /// <summary>
    /// Summary description for PermissionFormUserControl.
    /// </summary>
    public class PermissionFormUserControl : SimpleUserControlBase
    {
        /// <summary>
        /// Set by the CreateNew injection below and also returned as the base class Controller.
        /// </summary>
        private PermissionController m_Controller;

        private ExtendedWindowSmartPartInfo smartPartInfo;

        private SmartPartInfoProvider smartPartinfoProvider;
        private TableLayoutPanel layoutManagerformPermission;

        private System.ComponentModel.IContainer components;

        private Panel Form_Fill_Panel;

        private ComboBox comboBoxTargetObject;
        private ComboBox comboBoxType;
        private TextBox textBoxDescription;
        private TextBox textBoxName;
        private BindingSource permissionDefinitionBindingSource;
        private Label labelTargetObject;
        private Label labelType;
        private Label labelDescription;
        private Label labelName;

        private ResourceManager m_ResourceManager = Vallevan.Resources.ResourcesManager.Instance;

        public PermissionFormUserControl()
            : base()
        {
            InitializeComponent();
            AddSmartPartInfo();
            Localize();
        }

        /// <summary>
        /// Replaces the designer label texts, so it runs after InitializeComponent; a resource
        /// string S shows as "S:".
        /// </summary>
        private void Localize()
        {
            this.labelDescription.Text = string.Format("{0}:", m_ResourceManager.GetString("Description"));
            this.labelName.Text = string.Format("{0}:", m_ResourceManager.GetString("Name"));
            this.labelTargetObject.Text = string.Format("{0}:", m_ResourceManager.GetString("ComponentType"));
            this.labelType.Text = string.Format("{0}:", m_ResourceManager.GetString("Type"));
        }

        /// <summary>
        /// Setting SelectedIndex to 0 requires each list to hold at least one item; on an empty
        /// list it throws ArgumentOutOfRangeException.
        /// </summary>
        protected override void ClearValues()
        {
            this.textBoxDescription.Text = "";
            this.textBoxName.Text = "";
            this.comboBoxTargetObject.SelectedIndex = 0;
            this.comboBoxType.SelectedIndex = 0;
            this.textBoxDescription.Focus();
        }

        /// <summary>
        /// The combo boxes have no ReadOnly property, so they are disabled instead.
        /// </summary>
        protected override void SetReadOnlyFields()
        {
            this.textBoxDescription.ReadOnly = true;
            this.textBoxName.ReadOnly = true;
            this.comboBoxTargetObject.Enabled = false;
            this.comboBoxType.Enabled = false;
        }

        /// <summary>
        /// Title and Description both use the "Permissions" resource; the provider holds this info
        /// so GetSmartPartInfo can return it.
        /// </summary>
        public void AddSmartPartInfo()
        {
            smartPartInfo = new ExtendedWindowSmartPartInfo();
            smartPartInfo.Title = m_ResourceManager.GetString("Permissions");
            smartPartInfo.Description = m_ResourceManager.GetString("Permissions");
            smartPartInfo.Icon = Properties.Resources.PermissionType;
            smartPartInfo.Modal = true;
            smartPartInfo.StartPosition = FormStartPosition.CenterParent;
            smartPartinfoProvider = new SmartPartInfoProvider();
            smartPartinfoProvider.Items.Add(smartPartInfo);
        }

        /// <summary>
        /// Passes the request to the provider built in AddSmartPartInfo, which supplies the modal,
        /// parent-centered window settings.
        /// </summary>
        public override ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            return smartPartinfoProvider.GetSmartPartInfo(smartPartInfoType);
        }

        /// <summary>
        /// ObjectBuilder creates a new PermissionController and assigns it here when the control is
        /// built.
        /// </summary>
        [CreateNew]
        public PermissionController PermissionController
        {
            get
            {
                return m_Controller;
            }
            set
            {
                m_Controller = value;
            }
        }

        protected override Vallevan.Practices.CompositeUI.Controllers.SimpleControllerBase Controller
        {
            get
            {
                return m_Controller;
            }
        }

        /// <summary>
        /// Gives the base class the designer's binding source, which carries all four field
        /// bindings.
        /// </summary>
        protected override BindingSource BindingSource
        {
            get
            {
                return this.permissionDefinitionBindingSource;
            }
        }

        /// <summary>
        /// A permission that is edited is bound after its lists are filled, so that its type and
        /// target are selected in them; a new one is bound first and gets the first target and
        /// type when Load fills the lists. The name, which the update finds the row by, is
        /// read-only outside Insert.
        /// </summary>
        public override void SetInstance(object instance, VallevanMode mode)
        {
            // Load is unhooked before the direct call, so the lists are filled once for this
            // instance and not again when the control loads.
            if (mode != VallevanMode.Insert)
            {
                Load -= PermissionFormUserControl_Load;
                PermissionFormUserControl_Load(this, EventArgs.Empty);
            }
            base.SetInstance(instance, mode);
            textBoxName.ReadOnly = mode != VallevanMode.Insert;
        }

        private void PermissionFormUserControl_Load(object sender, System.EventArgs e)
        {
            this.comboBoxTargetObject.DataSource = m_Controller.WorkItem.Services.Get<IPermissionProvider>().GetPermissionTargetDefinitions();
            // SelectedValue is bound to VallevanObjectName, so the stored value is the chosen
            // target's TargetName.
            this.comboBoxTargetObject.ValueMember = "TargetName";
            this.comboBoxTargetObject.DisplayMember = "TargetName";

            // Shows each type's Description, while the bound PermissionTypeId receives its Id.
            this.comboBoxType.DataSource = m_Controller.WorkItem.Services.Get<IPermissionProvider>().GetPermissionTypes();
            this.comboBoxType.DisplayMember = "Description";
            this.comboBoxType.ValueMember = "Id";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// The binding source's DataSource is the PermissionDefinition type, so the bindings exist
        /// before any instance is set. Rows 0 to 3 hold Name, Description, Type and Target. The
        /// Load handler is attached at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Form_Fill_Panel = new System.Windows.Forms.Panel();
            this.layoutManagerformPermission = new System.Windows.Forms.TableLayoutPanel();
            this.labelTargetObject = new System.Windows.Forms.Label();
            this.labelType = new System.Windows.Forms.Label();
            this.labelDescription = new System.Windows.Forms.Label();
            this.comboBoxTargetObject = new System.Windows.Forms.ComboBox();
            this.permissionDefinitionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.comboBoxType = new System.Windows.Forms.ComboBox();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelName = new System.Windows.Forms.Label();
            this.Form_Fill_Panel.SuspendLayout();
            this.layoutManagerformPermission.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.permissionDefinitionBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // Form_Fill_Panel
            // 
            this.Form_Fill_Panel.AutoScroll = true;
            this.Form_Fill_Panel.AutoSize = true;
            this.Form_Fill_Panel.Controls.Add(this.layoutManagerformPermission);
            this.Form_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.Form_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Form_Fill_Panel.Location = new System.Drawing.Point(0, 0);
            this.Form_Fill_Panel.Name = "Form_Fill_Panel";
            this.Form_Fill_Panel.Size = new System.Drawing.Size(829, 112);
            this.Form_Fill_Panel.TabIndex = 0;
            // 
            // layoutManagerformPermission
            // 
            this.layoutManagerformPermission.AutoScroll = true;
            this.layoutManagerformPermission.AutoSize = true;
            this.layoutManagerformPermission.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.layoutManagerformPermission.ColumnCount = 2;
            this.layoutManagerformPermission.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.layoutManagerformPermission.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.layoutManagerformPermission.Controls.Add(this.labelTargetObject, 0, 3);
            this.layoutManagerformPermission.Controls.Add(this.labelType, 0, 2);
            this.layoutManagerformPermission.Controls.Add(this.labelDescription, 0, 1);
            this.layoutManagerformPermission.Controls.Add(this.comboBoxTargetObject, 1, 3);
            this.layoutManagerformPermission.Controls.Add(this.comboBoxType, 1, 2);
            this.layoutManagerformPermission.Controls.Add(this.textBoxDescription, 1, 1);
            this.layoutManagerformPermission.Controls.Add(this.textBoxName, 1, 0);
            this.layoutManagerformPermission.Controls.Add(this.labelName, 0, 0);
            this.layoutManagerformPermission.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutManagerformPermission.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.layoutManagerformPermission.Location = new System.Drawing.Point(0, 0);
            this.layoutManagerformPermission.Name = "layoutManagerformPermission";
            this.layoutManagerformPermission.RowCount = 4;
            this.layoutManagerformPermission.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutManagerformPermission.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutManagerformPermission.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutManagerformPermission.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutManagerformPermission.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.layoutManagerformPermission.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.layoutManagerformPermission.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.layoutManagerformPermission.Size = new System.Drawing.Size(829, 112);
            this.layoutManagerformPermission.TabIndex = 0;
            // 
            // labelTargetObject
            // 
            this.labelTargetObject.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelTargetObject.AutoSize = true;
            this.labelTargetObject.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTargetObject.Location = new System.Drawing.Point(3, 91);
            this.labelTargetObject.Name = "labelTargetObject";
            this.labelTargetObject.Size = new System.Drawing.Size(89, 14);
            this.labelTargetObject.TabIndex = 9;
            this.labelTargetObject.Text = "Target Object:";
            this.labelTargetObject.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelType
            // 
            this.labelType.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelType.AutoSize = true;
            this.labelType.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelType.Location = new System.Drawing.Point(3, 63);
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size(39, 14);
            this.labelType.TabIndex = 8;
            this.labelType.Text = "Type:";
            this.labelType.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDescription
            // 
            this.labelDescription.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelDescription.AutoSize = true;
            this.labelDescription.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDescription.Location = new System.Drawing.Point(3, 35);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(71, 14);
            this.labelDescription.TabIndex = 7;
            this.labelDescription.Text = "Description:";
            this.labelDescription.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // comboBoxTargetObject
            // 
            this.comboBoxTargetObject.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.permissionDefinitionBindingSource, "VallevanObjectName", true));
            this.comboBoxTargetObject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxTargetObject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTargetObject.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxTargetObject.ForeColor = System.Drawing.Color.MidnightBlue;
            this.comboBoxTargetObject.FormattingEnabled = true;
            this.comboBoxTargetObject.Location = new System.Drawing.Point(98, 87);
            this.comboBoxTargetObject.Name = "comboBoxTargetObject";
            this.comboBoxTargetObject.Size = new System.Drawing.Size(728, 22);
            this.comboBoxTargetObject.TabIndex = 3;
            // 
            // permissionDefinitionBindingSource
            // 
            this.permissionDefinitionBindingSource.DataSource = typeof(Vallevan.EnterpriseLibrary.Security.PermissionDefinition);
            // 
            // comboBoxType
            // 
            this.comboBoxType.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.permissionDefinitionBindingSource, "PermissionTypeId", true));
            this.comboBoxType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxType.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxType.ForeColor = System.Drawing.Color.MidnightBlue;
            this.comboBoxType.FormattingEnabled = true;
            this.comboBoxType.Location = new System.Drawing.Point(98, 59);
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.Size = new System.Drawing.Size(728, 22);
            this.comboBoxType.TabIndex = 2;
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.permissionDefinitionBindingSource, "Description", true));
            this.textBoxDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxDescription.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxDescription.ForeColor = System.Drawing.Color.MidnightBlue;
            this.textBoxDescription.Location = new System.Drawing.Point(98, 31);
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new System.Drawing.Size(728, 22);
            this.textBoxDescription.TabIndex = 1;
            // 
            // textBoxName
            // 
            this.textBoxName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.permissionDefinitionBindingSource, "Name", true));
            this.textBoxName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxName.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxName.ForeColor = System.Drawing.Color.MidnightBlue;
            this.textBoxName.Location = new System.Drawing.Point(98, 3);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(728, 22);
            this.textBoxName.TabIndex = 0;
            // 
            // labelName
            // 
            this.labelName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelName.AutoSize = true;
            this.labelName.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelName.Location = new System.Drawing.Point(3, 7);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(42, 14);
            this.labelName.TabIndex = 6;
            this.labelName.Text = "Name:";
            this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // PermissionFormUserControl
            // 
            this.AutoScroll = true;
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Controls.Add(this.Form_Fill_Panel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "PermissionFormUserControl";
            this.Size = new System.Drawing.Size(829, 112);
            this.Load += new System.EventHandler(this.PermissionFormUserControl_Load);
            this.Form_Fill_Panel.ResumeLayout(false);
            this.Form_Fill_Panel.PerformLayout();
            this.layoutManagerformPermission.ResumeLayout(false);
            this.layoutManagerformPermission.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.permissionDefinitionBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
