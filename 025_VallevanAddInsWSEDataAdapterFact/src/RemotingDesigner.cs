/*
 * Provides a Windows Forms editor for remoting generator settings, which are read from and written
 * back to a property bag under "RemotingGenerator." keys. Initialize must run first: it keeps the
 * property bag and the DTE object, binds each option combo box to a list of description/value
 * pairs and to project names found in the open solution, then loads the stored values into the
 * controls. The chosen server project type drives the rest of the form through
 * SetProjectDependencies, which shows or hides the Windows Service group and the project name
 * panel, swaps the project name list, and for IIS forces the Http channel and port 80. Save checks
 * the port and then writes the control values back.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Vallevan.AddIns.Definition;
using Jalnora.Common.Properties;
using Vallevan.AddIns.Helper;
using System.ServiceProcess;

namespace Vallevan.AddIns.WSEDataAdapterFactory.Designers 
{
	/// <summary>
	/// Editor control hosted through ICustomAddinEditor; its controls stay unbound until Initialize
	/// supplies the property bag and DTE object.
	/// </summary>
	public class RemotingDesigner : UserControl, ICustomAddinEditor	
	{
		/// <summary>
		/// Each of these five lists holds description/value pair objects and becomes the DataSource
		/// of one option combo box in LoadComponents.
		/// </summary>
		ArrayList m_StartupTypeList = new ArrayList();
		ArrayList m_ServiceProjectList = new ArrayList();
		ArrayList m_LogOnAsList = new ArrayList();
		ArrayList m_ChannelList = new ArrayList();
		ArrayList m_FormatterList = new ArrayList();
		/// <summary>
		/// Project names read from the solution by LoadComponents; SetProjectDependencies hands one
		/// of the server lists to cmbServerProjectName depending on the selected server type.
		/// </summary>
		ArrayList m_WindowsServiceProjects = new ArrayList();
		ArrayList m_ConsoleApplicationProjects = new ArrayList();
		ArrayList m_WebApplicationProjects = new ArrayList();
		ArrayList m_RemotingClientProjects = new ArrayList();

		/// <summary>
		/// Used only by LoadComponents to query the solution's projects.
		/// </summary>
		private EnvDTE.DTE m_DTE;
		/// <summary>
		/// Read by LoadValues and written by Save; both use the same seventeen key names.
		/// </summary>
		private IPropertyBag	m_PropInstance;
		private ComboBox cmbRemotingClient;
		private Label lblRemotingClient;
		private CheckBox checkBox1;
		private Panel pnlServerProject;
		private ComboBox cmbServerProjectName;
		private Label lblServerProjectName;
		private TextBox txtPort;
		private TextBox txtServer;
		private Label label1;
		private ComboBox cmbServerProjectType;
		private Label lblProject;
		private ComboBox cmbProject;
		private Label lblChannel;
		private Label lblFormatter;
		private Label lblPort;
		private ComboBox cmbFormatter;
		private Label lblServer;
		private ComboBox cmbChannel;
		private GroupBox grpWindowService;
		private TextBox txtServiceName;
		private ComboBox cmbLogOnAs;
		private TextBox txtServiceDescription;
		private Label lblServiceName;
		private Label lblServiceDescription;
		private TextBox txtServiceDisplayName;
		private ComboBox cmbStartupType;
		private Label lblStartupType;
		private Label lblLogOnAs;
		private Panel pnlUserPassword;
		private TextBox txtPassword;
		private Label lblPassword;
		private TextBox txtUser;
		private Label lblUser;
		private Label lblDisplayName;
		private CheckBox chkDataSetSurrogate;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Only builds the controls; Initialize must still be called before the form shows real
		/// data.
		/// </summary>
		public RemotingDesigner()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit Dispose, not from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.cmbRemotingClient = new System.Windows.Forms.ComboBox();
            this.lblRemotingClient = new System.Windows.Forms.Label();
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
            this.lblChannel = new System.Windows.Forms.Label();
            this.lblFormatter = new System.Windows.Forms.Label();
            this.lblPort = new System.Windows.Forms.Label();
            this.cmbFormatter = new System.Windows.Forms.ComboBox();
            this.lblServer = new System.Windows.Forms.Label();
            this.cmbChannel = new System.Windows.Forms.ComboBox();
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
            this.chkDataSetSurrogate = new System.Windows.Forms.CheckBox();
            this.pnlServerProject.SuspendLayout();
            this.grpWindowService.SuspendLayout();
            this.pnlUserPassword.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmbRemotingClient
            // 
            this.cmbRemotingClient.Location = new System.Drawing.Point(168, 112);
            this.cmbRemotingClient.Name = "cmbRemotingClient";
            this.cmbRemotingClient.Size = new System.Drawing.Size(184, 21);
            this.cmbRemotingClient.TabIndex = 7;
            // 
            // lblRemotingClient
            // 
            this.lblRemotingClient.Location = new System.Drawing.Point(8, 112);
            this.lblRemotingClient.Name = "lblRemotingClient";
            this.lblRemotingClient.Size = new System.Drawing.Size(160, 23);
            this.lblRemotingClient.TabIndex = 50;
            this.lblRemotingClient.Text = "Remoting client project:";
            // 
            // checkBox1
            // 
            this.checkBox1.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBox1.Location = new System.Drawing.Point(8, 56);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.TabIndex = 4;
            this.checkBox1.Text = "Enable caching:";
            // 
            // pnlServerProject
            // 
            this.pnlServerProject.Controls.Add(this.cmbServerProjectName);
            this.pnlServerProject.Controls.Add(this.lblServerProjectName);
            this.pnlServerProject.Location = new System.Drawing.Point(360, 136);
            this.pnlServerProject.Name = "pnlServerProject";
            this.pnlServerProject.Size = new System.Drawing.Size(256, 32);
            this.pnlServerProject.TabIndex = 41;
            // 
            // cmbServerProjectName
            // 
            this.cmbServerProjectName.Location = new System.Drawing.Point(88, 8);
            this.cmbServerProjectName.Name = "cmbServerProjectName";
            this.cmbServerProjectName.Size = new System.Drawing.Size(160, 21);
            this.cmbServerProjectName.TabIndex = 0;
            // 
            // lblServerProjectName
            // 
            this.lblServerProjectName.Location = new System.Drawing.Point(8, 8);
            this.lblServerProjectName.Name = "lblServerProjectName";
            this.lblServerProjectName.Size = new System.Drawing.Size(80, 23);
            this.lblServerProjectName.TabIndex = 1;
            this.lblServerProjectName.Text = "Project name:";
            // 
            // txtPort
            // 
            this.txtPort.Location = new System.Drawing.Point(336, 8);
            this.txtPort.Name = "txtPort";
            this.txtPort.Size = new System.Drawing.Size(40, 20);
            this.txtPort.TabIndex = 1;
            this.txtPort.Text = "1234";
            // 
            // txtServer
            // 
            this.txtServer.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.txtServer.Location = new System.Drawing.Point(72, 8);
            this.txtServer.Name = "txtServer";
            this.txtServer.Size = new System.Drawing.Size(192, 21);
            this.txtServer.TabIndex = 0;
            this.txtServer.Text = "localhost";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 144);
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
            this.cmbServerProjectType.Location = new System.Drawing.Point(168, 144);
            this.cmbServerProjectType.Name = "cmbServerProjectType";
            this.cmbServerProjectType.Size = new System.Drawing.Size(184, 21);
            this.cmbServerProjectType.TabIndex = 8;
            this.cmbServerProjectType.SelectedIndexChanged += new System.EventHandler(this.cmbServerProjectType_SelectedIndexChanged);
            // 
            // lblProject
            // 
            this.lblProject.Location = new System.Drawing.Point(8, 88);
            this.lblProject.Name = "lblProject";
            this.lblProject.Size = new System.Drawing.Size(152, 16);
            this.lblProject.TabIndex = 47;
            this.lblProject.Text = "Project for client .config files:";
            // 
            // cmbProject
            // 
            this.cmbProject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbProject.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cmbProject.Location = new System.Drawing.Point(168, 80);
            this.cmbProject.Name = "cmbProject";
            this.cmbProject.Size = new System.Drawing.Size(184, 21);
            this.cmbProject.TabIndex = 6;
            // 
            // lblChannel
            // 
            this.lblChannel.Location = new System.Drawing.Point(8, 31);
            this.lblChannel.Name = "lblChannel";
            this.lblChannel.Size = new System.Drawing.Size(56, 23);
            this.lblChannel.TabIndex = 31;
            this.lblChannel.Text = "Channel:";
            // 
            // lblFormatter
            // 
            this.lblFormatter.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblFormatter.Location = new System.Drawing.Point(272, 31);
            this.lblFormatter.Name = "lblFormatter";
            this.lblFormatter.Size = new System.Drawing.Size(64, 23);
            this.lblFormatter.TabIndex = 35;
            this.lblFormatter.Text = "Formatter:";
            // 
            // lblPort
            // 
            this.lblPort.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblPort.Location = new System.Drawing.Point(272, 8);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(32, 23);
            this.lblPort.TabIndex = 45;
            this.lblPort.Text = "Port:";
            // 
            // cmbFormatter
            // 
            this.cmbFormatter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFormatter.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmbFormatter.Location = new System.Drawing.Point(336, 32);
            this.cmbFormatter.Name = "cmbFormatter";
            this.cmbFormatter.TabIndex = 3;
            // 
            // lblServer
            // 
            this.lblServer.Location = new System.Drawing.Point(8, 8);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new System.Drawing.Size(40, 23);
            this.lblServer.TabIndex = 36;
            this.lblServer.Text = "Server:";
            // 
            // cmbChannel
            // 
            this.cmbChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbChannel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmbChannel.Location = new System.Drawing.Point(72, 32);
            this.cmbChannel.Name = "cmbChannel";
            this.cmbChannel.TabIndex = 2;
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
            this.grpWindowService.Location = new System.Drawing.Point(8, 184);
            this.grpWindowService.Name = "grpWindowService";
            this.grpWindowService.Size = new System.Drawing.Size(616, 144);
            this.grpWindowService.TabIndex = 42;
            this.grpWindowService.TabStop = false;
            this.grpWindowService.Text = " Windows Service Information ";
            // 
            // txtServiceName
            // 
            this.txtServiceName.Location = new System.Drawing.Point(112, 24);
            this.txtServiceName.Name = "txtServiceName";
            this.txtServiceName.Size = new System.Drawing.Size(120, 20);
            this.txtServiceName.TabIndex = 0;
            this.txtServiceName.Text = "";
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
            this.cmbLogOnAs.TabIndex = 3;
            this.cmbLogOnAs.SelectedIndexChanged += new System.EventHandler(this.cmbLogOnAs_SelectedIndexChanged);
            // 
            // txtServiceDescription
            // 
            this.txtServiceDescription.Location = new System.Drawing.Point(112, 48);
            this.txtServiceDescription.Name = "txtServiceDescription";
            this.txtServiceDescription.Size = new System.Drawing.Size(488, 20);
            this.txtServiceDescription.TabIndex = 1;
            this.txtServiceDescription.Text = "";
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
            this.txtServiceDisplayName.TabIndex = 1;
            this.txtServiceDisplayName.Text = "";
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
            this.cmbStartupType.TabIndex = 2;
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
            this.pnlUserPassword.TabIndex = 68;
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(216, 8);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(152, 20);
            this.txtPassword.TabIndex = 2;
            this.txtPassword.Text = "";
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(160, 9);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(64, 23);
            this.lblPassword.TabIndex = 64;
            this.lblPassword.Text = "Password:";
            // 
            // txtUser
            // 
            this.txtUser.Location = new System.Drawing.Point(40, 8);
            this.txtUser.Name = "txtUser";
            this.txtUser.Size = new System.Drawing.Size(120, 20);
            this.txtUser.TabIndex = 1;
            this.txtUser.Text = "";
            // 
            // lblUser
            // 
            this.lblUser.Location = new System.Drawing.Point(8, 9);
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
            // chkDataSetSurrogate
            // 
            this.chkDataSetSurrogate.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkDataSetSurrogate.Location = new System.Drawing.Point(168, 56);
            this.chkDataSetSurrogate.Name = "chkDataSetSurrogate";
            this.chkDataSetSurrogate.Size = new System.Drawing.Size(144, 24);
            this.chkDataSetSurrogate.TabIndex = 5;
            this.chkDataSetSurrogate.Text = "Use DataSetSurrogate:";
            // 
            // RemotingDesigner
            // 
            this.Controls.Add(this.chkDataSetSurrogate);
            this.Controls.Add(this.cmbRemotingClient);
            this.Controls.Add(this.lblRemotingClient);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.pnlServerProject);
            this.Controls.Add(this.txtPort);
            this.Controls.Add(this.txtServer);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmbServerProjectType);
            this.Controls.Add(this.lblProject);
            this.Controls.Add(this.cmbProject);
            this.Controls.Add(this.lblChannel);
            this.Controls.Add(this.lblFormatter);
            this.Controls.Add(this.lblPort);
            this.Controls.Add(this.cmbFormatter);
            this.Controls.Add(this.lblServer);
            this.Controls.Add(this.cmbChannel);
            this.Controls.Add(this.grpWindowService);
            this.Name = "RemotingDesigner";
            this.Size = new System.Drawing.Size(632, 344);
            this.pnlServerProject.ResumeLayout(false);
            this.grpWindowService.ResumeLayout(false);
            this.pnlUserPassword.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Requires LoadComponents to have run, because SelectedValue on these combo boxes is
		/// matched against the ValueMember of their bound lists. The casts unbox the stored
		/// objects, so each stored value must already be of the matching enum, bool or string type.
		/// </summary>
		void LoadValues()
		{
			
			cmbChannel.SelectedValue = (Channel) m_PropInstance.GetPropertyValue("RemotingGenerator.Channel");
			cmbFormatter.SelectedValue = (Formatter) m_PropInstance.GetPropertyValue("RemotingGenerator.Formatter");
			cmbLogOnAs.SelectedValue = (ServiceAccount) m_PropInstance.GetPropertyValue("RemotingGenerator.WindowsServiceLogOnAs");
			// Changing the selected type raises SelectedIndexChanged and runs
			// SetProjectDependencies, which can replace the server project name list and, for IIS,
			// overwrite the channel and port. The port is therefore reloaded afterwards, and the
			// project name is selected below, after the right list is in place.
			cmbServerProjectType.SelectedValue = (RemotingServerProject) m_PropInstance.GetPropertyValue("RemotingGenerator.RemotingServerProjectType");
			cmbStartupType.SelectedValue = (ServiceStartMode) m_PropInstance.GetPropertyValue("RemotingGenerator.WindowsServiceStartupType");
			// The port is stored as a number (Save writes an int) and shown as text.
			txtPort.Text = m_PropInstance.GetPropertyValue("RemotingGenerator.ServerPort").ToString();

			cmbServerProjectName.SelectedItem = (string) m_PropInstance.GetPropertyValue("RemotingGenerator.RemotingServerProject");

			checkBox1.Checked = (bool) m_PropInstance.GetPropertyValue("RemotingGenerator.EnableCaching");
			chkDataSetSurrogate.Checked = (bool) m_PropInstance.GetPropertyValue("RemotingGenerator.UseDatasetSurrogate");

			cmbRemotingClient.SelectedItem = (string) m_PropInstance.GetPropertyValue("RemotingGenerator.RemotingClientProject");
			txtServiceDisplayName.Text = (string) m_PropInstance.GetPropertyValue("RemotingGenerator.WindowsServiceDisplayName");
			txtServiceDescription.Text = (string) m_PropInstance.GetPropertyValue("RemotingGenerator.WindowsServiceDescription");
			
			cmbProject.SelectedItem = (string) m_PropInstance.GetPropertyValue("RemotingGenerator.ClientProject");
			txtPassword.Text = (string) m_PropInstance.GetPropertyValue("RemotingGenerator.WindowsServiceLogPassword");
			txtUser.Text = (string) m_PropInstance.GetPropertyValue("RemotingGenerator.WindowsServiceLogUser");
			txtServiceName.Text = (string) m_PropInstance.GetPropertyValue("RemotingGenerator.WindowsServiceName");
			txtServer.Text = (string) m_PropInstance.GetPropertyValue("RemotingGenerator.ServerHost");
		}

		/// <summary>
		/// The order matters: the combo boxes must be bound before LoadValues can select stored
		/// values in them.
		/// </summary>
		public void Initialize(AddInDefinition definition, IPropertyBag propInstance, object envDTE)
		{
			m_PropInstance = propInstance;
			m_DTE = (EnvDTE.DTE) envDTE;

			LoadComponents();

			LoadValues();

		}

		/// <summary>
		/// Binds the fixed option lists, fills the project name lists from the solution, and picks
		/// a default server type; LoadValues may then override that default with stored values.
		/// </summary>
		void LoadComponents()
		{
			m_ChannelList.Add(new ChannelBind("Tcp", Channel.Tcp));
			m_ChannelList.Add(new ChannelBind("Http", Channel.Http));
			cmbChannel.DisplayMember = "Description";
			cmbChannel.ValueMember = "Value";
			cmbChannel.DataSource = m_ChannelList;
	
			m_FormatterList.Add(new FormatterBind("Binary", Formatter.Binary));
			m_FormatterList.Add(new FormatterBind("Soap", Formatter.Soap));
			cmbFormatter.DisplayMember = "Description";
			cmbFormatter.ValueMember = "Value";
			cmbFormatter.DataSource = m_FormatterList;
			
			m_LogOnAsList.Add(new ServiceAccountBind("Local Service", ServiceAccount.LocalService));
			m_LogOnAsList.Add(new ServiceAccountBind("Local System", ServiceAccount.LocalSystem));
			m_LogOnAsList.Add(new ServiceAccountBind("Network Service", ServiceAccount.NetworkService));
			m_LogOnAsList.Add(new ServiceAccountBind("User", ServiceAccount.User));
			cmbLogOnAs.DisplayMember = "Description";
			cmbLogOnAs.ValueMember = "ServiceAccount";
			cmbLogOnAs.DataSource = m_LogOnAsList;
	
			m_ServiceProjectList.Add(new RemotingServerProjectBind("Windows Service", RemotingServerProject.WindowsService));
			m_ServiceProjectList.Add(new RemotingServerProjectBind("Console Application", RemotingServerProject.ConsoleApplication));
			m_ServiceProjectList.Add(new RemotingServerProjectBind("Internet Information Services", RemotingServerProject.IISServer));
			m_ServiceProjectList.Add(new RemotingServerProjectBind("None", RemotingServerProject.None));
			cmbServerProjectType.DisplayMember = "Description";
			cmbServerProjectType.ValueMember = "RemotingServerProject";
			cmbServerProjectType.DataSource = m_ServiceProjectList;
			
			m_StartupTypeList.Add(new ServiceStartModeBind("Manual", ServiceStartMode.Manual));
			m_StartupTypeList.Add(new ServiceStartModeBind("Automatic", ServiceStartMode.Automatic));
			m_StartupTypeList.Add(new ServiceStartModeBind("Disabled", ServiceStartMode.Disabled));
			cmbStartupType.DataSource = m_StartupTypeList ; 
			cmbStartupType.DisplayMember = "Description";
			cmbStartupType.ValueMember = "ServiceStartMode";

			// Applies the visibility rules for the type the combo box holds right after binding,
			// before the project lists below are filled.
			SetProjectDependencies();

            // The project that receives client .config files is chosen from the solution's C#
            // class library projects.
            cmbProject.DataSource = DTEHelper.GetProjectsNames((EnvDTE._DTE)m_DTE,Jalnora.Template.Helper.LanguageId.CSharp,ProjectType.ClassLibrary,null,null);
			
			// The Windows Service and console lists are queried for Visual Basic projects, while
			// the web application and remoting client lists are queried for C# projects.
			m_WindowsServiceProjects = DTEHelper.GetProjectsNames((EnvDTE._DTE)m_DTE,Jalnora.Template.Helper.LanguageId.VisualBasic,ProjectType.WindowsService,null,null);
			m_ConsoleApplicationProjects = DTEHelper.GetProjectsNames((EnvDTE._DTE)m_DTE,Jalnora.Template.Helper.LanguageId.VisualBasic,ProjectType.ConsoleApplication,null,null);
			m_WebApplicationProjects = DTEHelper.GetProjectsNames((EnvDTE._DTE)m_DTE,Jalnora.Template.Helper.LanguageId.CSharp,ProjectType.ElderenWebApplication,null,null);
			m_RemotingClientProjects  = DTEHelper.GetProjectsNames((EnvDTE._DTE)m_DTE,Jalnora.Template.Helper.LanguageId.CSharp,ProjectType.RemotingClient,null,null);
			
			// Gives the client combo box a default name to offer when the solution has no remoting
			// client project yet.
			if (m_RemotingClientProjects.Count==0)
				m_RemotingClientProjects.Add("RemotingClient");
			cmbRemotingClient.DataSource = m_RemotingClientProjects;

			cmbServerProjectType.ValueMember = "RemotingServerProject";
			// Picks the first server type that has matching projects, in the order Windows
			// Service, IIS, Console Application, then None. For example, a solution with no
			// service projects but one web application gets IIS, which then switches the form to
			// Http on port 80.
			if (m_WindowsServiceProjects.Count >0)
				cmbServerProjectType.SelectedValue = RemotingServerProject.WindowsService;
			else
				if (m_WebApplicationProjects.Count >0)
					cmbServerProjectType.SelectedValue = RemotingServerProject.IISServer;
				else
					if (m_ConsoleApplicationProjects.Count >0)
						cmbServerProjectType.SelectedValue = RemotingServerProject.ConsoleApplication;
					else
						cmbServerProjectType.SelectedValue = RemotingServerProject.None;
			// Runs again so that the name list and visibility match the default type chosen above.
			SetProjectDependencies();
	
		}

		/// <summary>
		/// Returns false, writing nothing, when the port is not a number.
		/// </summary>
		public bool Save()
		{			
			// The port is checked first so that a bad value stops the save before any property is
			// written. For example, "12a4" shows the warning, moves focus to the port box and
			// returns false.
			int port;
			if (!int.TryParse(txtPort.Text, out port))
			{
				MessageBox.Show("The port must be a number.", "Remoting", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtPort.Focus();
				return false;
			}
			// Enum settings are saved from SelectedValue, so the enum value is stored rather than
			// its display text.
			m_PropInstance.SetPropertyValue("RemotingGenerator.Channel", cmbChannel.SelectedValue);
			m_PropInstance.SetPropertyValue("RemotingGenerator.Formatter", cmbFormatter.SelectedValue);
			m_PropInstance.SetPropertyValue("RemotingGenerator.WindowsServiceLogOnAs", cmbLogOnAs.SelectedValue);
			m_PropInstance.SetPropertyValue("RemotingGenerator.RemotingServerProjectType", cmbServerProjectType.SelectedValue);
			m_PropInstance.SetPropertyValue("RemotingGenerator.WindowsServiceStartupType", cmbStartupType.SelectedValue);
			m_PropInstance.SetPropertyValue("RemotingGenerator.ServerPort", port);

			// Project names come from the combo boxes' Text, which is the name string itself
			// because those lists hold plain names.
			m_PropInstance.SetPropertyValue("RemotingGenerator.RemotingServerProject", cmbServerProjectName.Text);
			m_PropInstance.SetPropertyValue("RemotingGenerator.EnableCaching", checkBox1.Checked);
			m_PropInstance.SetPropertyValue("RemotingGenerator.RemotingClientProject", cmbRemotingClient.Text);

			m_PropInstance.SetPropertyValue("RemotingGenerator.WindowsServiceDescription", txtServiceDescription.Text);
			m_PropInstance.SetPropertyValue("RemotingGenerator.WindowsServiceDisplayName", txtServiceDisplayName.Text);
			m_PropInstance.SetPropertyValue("RemotingGenerator.ClientProject", cmbProject.Text);
			m_PropInstance.SetPropertyValue("RemotingGenerator.WindowsServiceLogPassword", txtPassword.Text);
			m_PropInstance.SetPropertyValue("RemotingGenerator.WindowsServiceLogUser", txtUser.Text);
			m_PropInstance.SetPropertyValue("RemotingGenerator.WindowsServiceName", txtServiceName.Text);
			m_PropInstance.SetPropertyValue("RemotingGenerator.ServerHost", txtServer.Text);
			m_PropInstance.SetPropertyValue("RemotingGenerator.UseDatasetSurrogate", chkDataSetSurrogate.Checked);


			return true;
		
		}
		/// <summary>
		/// Applies every rule that depends on the server type. The service group shows only for
		/// Windows Service, and the name panel hides for None. For IIS, channel and port are locked
		/// after being set to Http and "80". For None, the name list keeps whatever DataSource it
		/// had before.
		/// </summary>
		private void SetProjectDependencies()
		{
			grpWindowService.Visible = cmbServerProjectType.SelectedValue.Equals(
				RemotingServerProject.WindowsService);
			cmbServerProjectName.Visible = !cmbServerProjectType.SelectedValue.Equals(RemotingServerProject.None);
			pnlServerProject.Visible = !cmbServerProjectType.SelectedValue.Equals(RemotingServerProject.None);
			cmbChannel.Enabled = !cmbServerProjectType.SelectedValue.Equals(RemotingServerProject.IISServer);
			txtPort.Enabled = !cmbServerProjectType.SelectedValue.Equals(RemotingServerProject.IISServer);

			if (cmbServerProjectType.SelectedValue.Equals(RemotingServerProject.ConsoleApplication))
			{
				cmbServerProjectName.DataSource = m_ConsoleApplicationProjects; 
			}
			else
				if (cmbServerProjectType.SelectedValue.Equals(RemotingServerProject.WindowsService))
				{
					cmbServerProjectName.DataSource = m_WindowsServiceProjects; 
				}
				else
					if (cmbServerProjectType.SelectedValue.Equals(RemotingServerProject.IISServer))
					{
						cmbServerProjectName.DataSource = m_WebApplicationProjects; 
						cmbChannel.SelectedValue = Channel.Http;
						txtPort.Text = "80";
					}
		}


		/// <summary>
		/// The user and password fields show only when the service runs under a named user account.
		/// </summary>
		private void cmbLogOnAs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			pnlUserPassword.Visible = cmbLogOnAs.SelectedValue.Equals(ServiceAccount.User);
		}

		/// <summary>
		/// Re-applies the server type rules each time the selection changes, including changes made
		/// from code in LoadComponents and LoadValues.
		/// </summary>
		private void cmbServerProjectType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SetProjectDependencies();
		}

	}
}
