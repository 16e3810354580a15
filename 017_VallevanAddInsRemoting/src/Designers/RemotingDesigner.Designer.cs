using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Vallevan.AddIns.Definition;
using Jalnora.Common.Properties;
using EnvDTE;
using Vallevan.AddIns.Helper;
using System.ServiceProcess;


namespace Vallevan.AddIns.Remoting.Designers
{
    public partial class RemotingDesigner : UserControl, ICustomAddinEditor
    {
        #region Instance Variables
        private DTE m_DTE;
        private IPropertyBag m_PropInstance;
        #endregion

        #region Class Variables
        System.Collections.ArrayList m_StartupTypeList = new System.Collections.ArrayList();
        System.Collections.ArrayList m_ServiceProjectList = new System.Collections.ArrayList();
        System.Collections.ArrayList m_LogOnAsList = new System.Collections.ArrayList();
        System.Collections.ArrayList m_WindowsServiceProjects = new System.Collections.ArrayList();
        System.Collections.ArrayList m_ConsoleApplicationProjects = new System.Collections.ArrayList();
        System.Collections.ArrayList m_WebApplicationProjects = new System.Collections.ArrayList();
        System.Collections.ArrayList m_RemotingClientProjects = new System.Collections.ArrayList();
        #endregion


        public RemotingDesigner()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
            if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

        #region Metodos de Inicializacion
        private void LoadValues()
        {
            try
            {
                cmbLogOnAs.SelectedValue = (ServiceAccount)m_PropInstance.GetPropertyValue("RemotingGenerator.WindowsServiceLogOnAs");
                cmbStartupType.SelectedValue = (ServiceStartMode)m_PropInstance.GetPropertyValue("RemotingGenerator.WindowsServiceStartupType");
            }
            catch
            { }
            cmbServerProjectType.SelectedValue = (RemotingServerProject)m_PropInstance.GetPropertyValue("RemotingGenerator.RemotingServerProjectType");
            txtPort.Text = m_PropInstance.GetPropertyValue("RemotingGenerator.ServerPort").ToString();
            cmbServerProjectName.SelectedItem = (string)m_PropInstance.GetPropertyValue("RemotingGenerator.RemotingServerProject");

            checkBox1.Checked = (bool)m_PropInstance.GetPropertyValue("RemotingGenerator.EnableCaching");
            chkCompression.Checked = (bool)m_PropInstance.GetPropertyValue("RemotingGenerator.EnableCompression");

            txtServiceDisplayName.Text = (string)m_PropInstance.GetPropertyValue("RemotingGenerator.WindowsServiceDisplayName");
            txtServiceDescription.Text = (string)m_PropInstance.GetPropertyValue("RemotingGenerator.WindowsServiceDescription");
            
            cmbProject.SelectedItem = (string)m_PropInstance.GetPropertyValue("RemotingGenerator.ClientProject");
            txtPassword.Text = (string)m_PropInstance.GetPropertyValue("RemotingGenerator.WindowsServiceLogPassword");
            txtUser.Text = (string)m_PropInstance.GetPropertyValue("RemotingGenerator.WindowsServiceLogUser");
            txtServiceName.Text = (string)m_PropInstance.GetPropertyValue("RemotingGenerator.WindowsServiceName");
            txtServer.Text = (string)m_PropInstance.GetPropertyValue("RemotingGenerator.ServerHost");
        }
        #endregion
        #region Definicion del Control y sus variables
        private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.Panel pnlServerProject;
		private System.Windows.Forms.ComboBox cmbServerProjectName;
		private System.Windows.Forms.Label lblServerProjectName;
		private System.Windows.Forms.TextBox txtPort;
		private System.Windows.Forms.TextBox txtServer;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cmbServerProjectType;
		private System.Windows.Forms.Label lblProject;
		private System.Windows.Forms.ComboBox cmbProject;
		private System.Windows.Forms.Label lblPort;
		private System.Windows.Forms.Label lblServer;
		private System.Windows.Forms.GroupBox grpWindowService;
		private System.Windows.Forms.TextBox txtServiceName;
		private System.Windows.Forms.ComboBox cmbLogOnAs;
		private System.Windows.Forms.TextBox txtServiceDescription;
		private System.Windows.Forms.Label lblServiceName;
		private System.Windows.Forms.Label lblServiceDescription;
		private System.Windows.Forms.TextBox txtServiceDisplayName;
		private System.Windows.Forms.ComboBox cmbStartupType;
		private System.Windows.Forms.Label lblStartupType;
		private System.Windows.Forms.Label lblLogOnAs;
		private System.Windows.Forms.Panel pnlUserPassword;
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.TextBox txtUser;
		private System.Windows.Forms.Label lblUser;
		private System.Windows.Forms.Label lblDisplayName;
        private System.Windows.Forms.CheckBox chkCompression;
        private System.ComponentModel.Container components = null;

		private void InitializeComponent()
		{
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.pnlServerProject = new System.Windows.Forms.Panel();
            this.cmbServerProjectName = new System.Windows.Forms.ComboBox();
            this.lblServerProjectName = new System.Windows.Forms.Label();
            this.txtPort = new System.Windows.Forms.TextBox();
            this.txtServer = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbServerProjectType = new System.Windows.Forms.ComboBox();
            this.lblProject = new System.Windows.Forms.Label();
            this.cmbProject = new System.Windows.Forms.ComboBox();
            this.lblPort = new System.Windows.Forms.Label();
            this.lblServer = new System.Windows.Forms.Label();
            this.grpWindowService = new System.Windows.Forms.GroupBox();
            this.txtServiceName = new System.Windows.Forms.TextBox();
            this.cmbLogOnAs = new System.Windows.Forms.ComboBox();
            this.txtServiceDescription = new System.Windows.Forms.TextBox();
            this.lblServiceName = new System.Windows.Forms.Label();
            this.lblServiceDescription = new System.Windows.Forms.Label();
            this.txtServiceDisplayName = new System.Windows.Forms.TextBox();
            this.cmbStartupType = new System.Windows.Forms.ComboBox();
            this.lblStartupType = new System.Windows.Forms.Label();
            this.lblLogOnAs = new System.Windows.Forms.Label();
            this.pnlUserPassword = new System.Windows.Forms.Panel();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtUser = new System.Windows.Forms.TextBox();
            this.lblUser = new System.Windows.Forms.Label();
            this.lblDisplayName = new System.Windows.Forms.Label();
            this.chkCompression = new System.Windows.Forms.CheckBox();
            this.pnlServerProject.SuspendLayout();
            this.grpWindowService.SuspendLayout();
            this.pnlUserPassword.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBox1
            // 
            this.checkBox1.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBox1.Location = new System.Drawing.Point(497, 31);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(104, 24);
            this.checkBox1.TabIndex = 5;
            this.checkBox1.Text = "Enable caching:";
            // 
            // pnlServerProject
            // 
            this.pnlServerProject.Controls.Add(this.cmbServerProjectName);
            this.pnlServerProject.Controls.Add(this.lblServerProjectName);
            this.pnlServerProject.Location = new System.Drawing.Point(361, 0);
            this.pnlServerProject.Name = "pnlServerProject";
            this.pnlServerProject.Size = new System.Drawing.Size(256, 32);
            this.pnlServerProject.TabIndex = 1;
            // 
            // cmbServerProjectName
            // 
            this.cmbServerProjectName.Location = new System.Drawing.Point(80, 5);
            this.cmbServerProjectName.Name = "cmbServerProjectName";
            this.cmbServerProjectName.Size = new System.Drawing.Size(160, 21);
            this.cmbServerProjectName.TabIndex = 0;
            // 
            // lblServerProjectName
            // 
            this.lblServerProjectName.Location = new System.Drawing.Point(3, 7);
            this.lblServerProjectName.Name = "lblServerProjectName";
            this.lblServerProjectName.Size = new System.Drawing.Size(80, 23);
            this.lblServerProjectName.TabIndex = 1;
            this.lblServerProjectName.Text = "Project name:";
            // 
            // txtPort
            // 
            this.txtPort.Location = new System.Drawing.Point(402, 33);
            this.txtPort.Name = "txtPort";
            this.txtPort.Size = new System.Drawing.Size(40, 20);
            this.txtPort.TabIndex = 3;
            this.txtPort.Text = "1234";
            // 
            // txtServer
            // 
            this.txtServer.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtServer.Location = new System.Drawing.Point(160, 30);
            this.txtServer.Name = "txtServer";
            this.txtServer.Size = new System.Drawing.Size(184, 21);
            this.txtServer.TabIndex = 2;
            this.txtServer.Text = "localhost";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(152, 23);
            this.label1.TabIndex = 49;
            this.label1.Text = "Remoting server project:";
            // 
            // cmbServerProjectType
            // 
            this.cmbServerProjectType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbServerProjectType.Items.AddRange(new object[] {
            "None",
            "Console Application",
            "Windows Service"});
            this.cmbServerProjectType.Location = new System.Drawing.Point(160, 3);
            this.cmbServerProjectType.Name = "cmbServerProjectType";
            this.cmbServerProjectType.Size = new System.Drawing.Size(184, 21);
            this.cmbServerProjectType.TabIndex = 0;
            this.cmbServerProjectType.SelectedIndexChanged += new System.EventHandler(this.cmbServerProjectType_SelectedIndexChanged);
            // 
            // lblProject
            // 
            this.lblProject.Location = new System.Drawing.Point(8, 60);
            this.lblProject.Name = "lblProject";
            this.lblProject.Size = new System.Drawing.Size(152, 16);
            this.lblProject.TabIndex = 47;
            this.lblProject.Text = "Project for client .config files:";
            // 
            // cmbProject
            // 
            this.cmbProject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbProject.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cmbProject.Location = new System.Drawing.Point(160, 57);
            this.cmbProject.Name = "cmbProject";
            this.cmbProject.Size = new System.Drawing.Size(184, 21);
            this.cmbProject.TabIndex = 4;
            // 
            // lblPort
            // 
            this.lblPort.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPort.Location = new System.Drawing.Point(364, 36);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(32, 23);
            this.lblPort.TabIndex = 45;
            this.lblPort.Text = "Port:";
            // 
            // lblServer
            // 
            this.lblServer.Location = new System.Drawing.Point(8, 30);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new System.Drawing.Size(40, 23);
            this.lblServer.TabIndex = 36;
            this.lblServer.Text = "Server:";
            // 
            // grpWindowService
            // 
            this.grpWindowService.Controls.Add(this.txtServiceName);
            this.grpWindowService.Controls.Add(this.cmbLogOnAs);
            this.grpWindowService.Controls.Add(this.txtServiceDescription);
            this.grpWindowService.Controls.Add(this.lblServiceName);
            this.grpWindowService.Controls.Add(this.lblServiceDescription);
            this.grpWindowService.Controls.Add(this.txtServiceDisplayName);
            this.grpWindowService.Controls.Add(this.cmbStartupType);
            this.grpWindowService.Controls.Add(this.lblStartupType);
            this.grpWindowService.Controls.Add(this.lblLogOnAs);
            this.grpWindowService.Controls.Add(this.pnlUserPassword);
            this.grpWindowService.Controls.Add(this.lblDisplayName);
            this.grpWindowService.Location = new System.Drawing.Point(11, 94);
            this.grpWindowService.Name = "grpWindowService";
            this.grpWindowService.Size = new System.Drawing.Size(616, 144);
            this.grpWindowService.TabIndex = 6;
            this.grpWindowService.TabStop = false;
            this.grpWindowService.Text = " Windows Service Information ";
            // 
            // txtServiceName
            // 
            this.txtServiceName.Location = new System.Drawing.Point(112, 24);
            this.txtServiceName.Name = "txtServiceName";
            this.txtServiceName.Size = new System.Drawing.Size(120, 20);
            this.txtServiceName.TabIndex = 2;
            // 
            // cmbLogOnAs
            // 
            this.cmbLogOnAs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLogOnAs.ItemHeight = 13;
            this.cmbLogOnAs.Items.AddRange(new object[] {
            "LocalService",
            "LocalSystem",
            "NetworkService",
            "User"});
            this.cmbLogOnAs.Location = new System.Drawing.Point(112, 96);
            this.cmbLogOnAs.Name = "cmbLogOnAs";
            this.cmbLogOnAs.Size = new System.Drawing.Size(121, 21);
            this.cmbLogOnAs.TabIndex = 6;
            this.cmbLogOnAs.SelectedIndexChanged += new System.EventHandler(this.cmbLogOnAs_SelectedIndexChanged);
            // 
            // txtServiceDescription
            // 
            this.txtServiceDescription.Location = new System.Drawing.Point(112, 48);
            this.txtServiceDescription.Name = "txtServiceDescription";
            this.txtServiceDescription.Size = new System.Drawing.Size(488, 20);
            this.txtServiceDescription.TabIndex = 4;
            // 
            // lblServiceName
            // 
            this.lblServiceName.Location = new System.Drawing.Point(16, 24);
            this.lblServiceName.Name = "lblServiceName";
            this.lblServiceName.Size = new System.Drawing.Size(88, 23);
            this.lblServiceName.TabIndex = 65;
            this.lblServiceName.Text = "Name:";
            // 
            // lblServiceDescription
            // 
            this.lblServiceDescription.Location = new System.Drawing.Point(16, 48);
            this.lblServiceDescription.Name = "lblServiceDescription";
            this.lblServiceDescription.Size = new System.Drawing.Size(88, 23);
            this.lblServiceDescription.TabIndex = 67;
            this.lblServiceDescription.Text = "Description:";
            // 
            // txtServiceDisplayName
            // 
            this.txtServiceDisplayName.Location = new System.Drawing.Point(440, 24);
            this.txtServiceDisplayName.Name = "txtServiceDisplayName";
            this.txtServiceDisplayName.Size = new System.Drawing.Size(160, 20);
            this.txtServiceDisplayName.TabIndex = 3;
            // 
            // cmbStartupType
            // 
            this.cmbStartupType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStartupType.ItemHeight = 13;
            this.cmbStartupType.Items.AddRange(new object[] {
            "Manual",
            "Automatic",
            "Disabled"});
            this.cmbStartupType.Location = new System.Drawing.Point(112, 72);
            this.cmbStartupType.Name = "cmbStartupType";
            this.cmbStartupType.Size = new System.Drawing.Size(121, 21);
            this.cmbStartupType.TabIndex = 5;
            // 
            // lblStartupType
            // 
            this.lblStartupType.Location = new System.Drawing.Point(16, 72);
            this.lblStartupType.Name = "lblStartupType";
            this.lblStartupType.Size = new System.Drawing.Size(88, 23);
            this.lblStartupType.TabIndex = 62;
            this.lblStartupType.Text = "Startup type:";
            // 
            // lblLogOnAs
            // 
            this.lblLogOnAs.Location = new System.Drawing.Point(16, 96);
            this.lblLogOnAs.Name = "lblLogOnAs";
            this.lblLogOnAs.Size = new System.Drawing.Size(88, 23);
            this.lblLogOnAs.TabIndex = 61;
            this.lblLogOnAs.Text = "Log on as:";
            // 
            // pnlUserPassword
            // 
            this.pnlUserPassword.Controls.Add(this.txtPassword);
            this.pnlUserPassword.Controls.Add(this.lblPassword);
            this.pnlUserPassword.Controls.Add(this.txtUser);
            this.pnlUserPassword.Controls.Add(this.lblUser);
            this.pnlUserPassword.Location = new System.Drawing.Point(232, 88);
            this.pnlUserPassword.Name = "pnlUserPassword";
            this.pnlUserPassword.Size = new System.Drawing.Size(376, 40);
            this.pnlUserPassword.TabIndex = 7;
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(208, 8);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(160, 20);
            this.txtPassword.TabIndex = 1;
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(150, 8);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(64, 23);
            this.lblPassword.TabIndex = 64;
            this.lblPassword.Text = "Password:";
            // 
            // txtUser
            // 
            this.txtUser.Location = new System.Drawing.Point(34, 9);
            this.txtUser.Name = "txtUser";
            this.txtUser.Size = new System.Drawing.Size(110, 20);
            this.txtUser.TabIndex = 0;
            // 
            // lblUser
            // 
            this.lblUser.Location = new System.Drawing.Point(3, 8);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(40, 23);
            this.lblUser.TabIndex = 0;
            this.lblUser.Text = "User:";
            // 
            // lblDisplayName
            // 
            this.lblDisplayName.Location = new System.Drawing.Point(360, 24);
            this.lblDisplayName.Name = "lblDisplayName";
            this.lblDisplayName.Size = new System.Drawing.Size(80, 23);
            this.lblDisplayName.TabIndex = 66;
            this.lblDisplayName.Text = "Display Name:";
            // 
            // chkCompression
            // 
            this.chkCompression.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkCompression.Location = new System.Drawing.Point(471, 55);
            this.chkCompression.Name = "chkCompression";
            this.chkCompression.Size = new System.Drawing.Size(130, 24);
            this.chkCompression.TabIndex = 50;
            this.chkCompression.Text = "Enable compression:";
            // 
            // RemotingDesigner
            // 
            this.Controls.Add(this.chkCompression);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.pnlServerProject);
            this.Controls.Add(this.txtPort);
            this.Controls.Add(this.txtServer);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmbServerProjectType);
            this.Controls.Add(this.lblProject);
            this.Controls.Add(this.cmbProject);
            this.Controls.Add(this.lblPort);
            this.Controls.Add(this.lblServer);
            this.Controls.Add(this.grpWindowService);
            this.Name = "RemotingDesigner";
            this.Size = new System.Drawing.Size(632, 250);
            this.pnlServerProject.ResumeLayout(false);
            this.grpWindowService.ResumeLayout(false);
            this.grpWindowService.PerformLayout();
            this.pnlUserPassword.ResumeLayout(false);
            this.pnlUserPassword.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
        #endregion
        #region Implementation of the interface ICustomAddinEditor
        public void Initialize(AddInDefinition definition, IPropertyBag propInstance, object envDTE)
        {
            this.m_PropInstance = propInstance;
            this.m_DTE = (DTE)envDTE;

            LoadComponents();
            LoadValues();
        }

        private void LoadComponents()
        {
            m_LogOnAsList.Add(new ServiceAccountBind("Local Service", ServiceAccount.LocalService));
            m_LogOnAsList.Add(new ServiceAccountBind("Local System", ServiceAccount.LocalSystem));
            m_LogOnAsList.Add(new ServiceAccountBind("Network Service", ServiceAccount.NetworkService));
            m_LogOnAsList.Add(new ServiceAccountBind("User", ServiceAccount.User));
            this.cmbLogOnAs.DisplayMember = "Description";
            this.cmbLogOnAs.ValueMember = "ServiceAccount";
            this.cmbLogOnAs.DataSource = m_LogOnAsList;

            m_ServiceProjectList.Add(new RemotingServerProjectBind("Windows Service", RemotingServerProject.WindowsService));
            m_ServiceProjectList.Add(new RemotingServerProjectBind("Console Application", RemotingServerProject.ConsoleApplication));
            m_ServiceProjectList.Add(new RemotingServerProjectBind("Internet Information Services", RemotingServerProject.IISServer));
            m_ServiceProjectList.Add(new RemotingServerProjectBind("None", RemotingServerProject.None));
            this.cmbServerProjectType.DisplayMember = "Description";
            this.cmbServerProjectType.ValueMember = "RemotingServerProject";
            this.cmbServerProjectType.DataSource = m_ServiceProjectList;

            m_StartupTypeList.Add(new ServiceStartModeBind("Manual", ServiceStartMode.Manual));
            m_StartupTypeList.Add(new ServiceStartModeBind("Automatic", ServiceStartMode.Automatic));
            m_StartupTypeList.Add(new ServiceStartModeBind("Disabled", ServiceStartMode.Disabled));
            this.cmbStartupType.DataSource = m_StartupTypeList;
            this.cmbStartupType.DisplayMember = "Description";
            this.cmbStartupType.ValueMember = "ServiceStartMode";
            SetProjectDependencies();

            cmbProject.DataSource = DTEHelper.GetProjectsNames((_DTE)m_DTE,
                Jalnora.Template.Helper.LanguageId.CSharp | Jalnora.Template.Helper.LanguageId.VisualBasic,
                ProjectType.Class,
                null, null);

            m_WindowsServiceProjects = DTEHelper.GetProjectsNames((_DTE)m_DTE,
                Jalnora.Template.Helper.LanguageId.CSharp,
                ProjectType.WindowsService,
                null, null);

            m_ConsoleApplicationProjects = DTEHelper.GetProjectsNames((_DTE)m_DTE,
                Jalnora.Template.Helper.LanguageId.CSharp,
                ProjectType.ConsoleApplication,
                null, null);

            m_WebApplicationProjects = DTEHelper.GetProjectsNames((_DTE)m_DTE,
                Jalnora.Template.Helper.LanguageId.CSharp | Jalnora.Template.Helper.LanguageId.VisualBasic,
                ProjectType.WebApplication,
                null, null);

            m_RemotingClientProjects = DTEHelper.GetProjectsNames((_DTE)m_DTE,
                Jalnora.Template.Helper.LanguageId.CSharp | Jalnora.Template.Helper.LanguageId.VisualBasic,
                ProjectType.RemotingClient,
                null, null);

            if (this.m_RemotingClientProjects.Count == 0)
            {
                this.m_RemotingClientProjects.Add("RemotingClient");
            }

            this.cmbServerProjectType.ValueMember = "RemotingServerProject";
            if (m_WindowsServiceProjects.Count > 0)
            {
                this.cmbServerProjectType.SelectedValue = RemotingServerProject.WindowsService;
            }
            else if (m_WebApplicationProjects.Count > 0)
            {
                this.cmbServerProjectType.SelectedValue = RemotingServerProject.IISServer;
            }
            else if (m_ConsoleApplicationProjects.Count > 0)
            {
                this.cmbServerProjectType.SelectedValue = RemotingServerProject.ConsoleApplication;
            }
            else
            {
                this.cmbServerProjectType.SelectedValue = RemotingServerProject.None;
            }
            SetProjectDependencies();
        }

        public bool Save()
        {
            int port;
            if (!int.TryParse(this.txtPort.Text, out port))
            {
                MessageBox.Show("The port must be a number.", "Remoting", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.txtPort.Focus();
                return false;
            }
            m_PropInstance.SetPropertyValue("RemotingGenerator.WindowsServiceLogOnAs", this.cmbLogOnAs.SelectedValue);
            m_PropInstance.SetPropertyValue("RemotingGenerator.RemotingServerProjectType", this.cmbServerProjectType.SelectedValue);
            m_PropInstance.SetPropertyValue("RemotingGenerator.WindowsServiceStartupType", this.cmbStartupType.SelectedValue);
            m_PropInstance.SetPropertyValue("RemotingGenerator.ServerPort", port);
            m_PropInstance.SetPropertyValue("RemotingGenerator.RemotingServerProject", this.cmbServerProjectName.Text);
            m_PropInstance.SetPropertyValue("RemotingGenerator.EnableCaching", this.checkBox1.Checked);
            m_PropInstance.SetPropertyValue("RemotingGenerator.EnableCompression", this.chkCompression.Checked);
            m_PropInstance.SetPropertyValue("RemotingGenerator.WindowsServiceDescription", this.txtServiceDescription.Text);
            m_PropInstance.SetPropertyValue("RemotingGenerator.WindowsServiceDisplayName", this.txtServiceDisplayName.Text);
            m_PropInstance.SetPropertyValue("RemotingGenerator.ClientProject", this.cmbProject.Text);
            m_PropInstance.SetPropertyValue("RemotingGenerator.WindowsServiceLogPassword", this.txtPassword.Text);
            m_PropInstance.SetPropertyValue("RemotingGenerator.WindowsServiceLogUser", this.txtUser.Text);
            m_PropInstance.SetPropertyValue("RemotingGenerator.WindowsServiceName", this.txtServiceName.Text);
            m_PropInstance.SetPropertyValue("RemotingGenerator.ServerHost", this.txtServer.Text);
            return true;
        }

        private void SetProjectDependencies()
        {
            grpWindowService.Visible = cmbServerProjectType.SelectedValue.Equals(RemotingServerProject.WindowsService);
            cmbServerProjectName.Visible = !cmbServerProjectType.SelectedValue.Equals(RemotingServerProject.None);
            pnlServerProject.Visible = !cmbServerProjectType.SelectedValue.Equals(RemotingServerProject.None);
            txtPort.Enabled = !cmbServerProjectType.SelectedValue.Equals(RemotingServerProject.IISServer);

            if (cmbServerProjectType.SelectedValue.Equals(RemotingServerProject.ConsoleApplication))
            {
                cmbServerProjectName.DataSource = m_ConsoleApplicationProjects;
            }
            else if (cmbServerProjectType.SelectedValue.Equals(RemotingServerProject.WindowsService))
            {
                cmbServerProjectName.DataSource = m_WindowsServiceProjects;
            }
            else if (cmbServerProjectType.SelectedValue.Equals(RemotingServerProject.IISServer))
            {
                cmbServerProjectName.DataSource = m_WebApplicationProjects;
                txtPort.Text = "80";
            }
        }

        private void cmbLogOnAs_SelectedIndexChanged(object sender, EventArgs e)
        {
            pnlUserPassword.Visible = cmbLogOnAs.SelectedValue.Equals(ServiceAccount.User);
        }

        private void cmbServerProjectType_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetProjectDependencies();
        }
        #endregion
    }
}
