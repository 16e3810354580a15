using System.Windows.Forms;

namespace Vallevan.Addins.WCFGenerator.Designers
{
    partial class WCFDesigner
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmbServerProject = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.numPort = new System.Windows.Forms.NumericUpDown();
            this.cmbClientProject = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.chkCache = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtServerName = new System.Windows.Forms.TextBox();
            this.grpService = new System.Windows.Forms.GroupBox();
            this.pnlUsrPwd = new System.Windows.Forms.Panel();
            this.label11 = new System.Windows.Forms.Label();
            this.txtServicePassword = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtServiceUser = new System.Windows.Forms.TextBox();
            this.cmbLogon = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cmbStartup = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtServiceDescription = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtServiceDisplayName = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtServiceName = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numPort)).BeginInit();
            this.grpService.SuspendLayout();
            this.pnlUsrPwd.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmbServerProject
            // 
            this.cmbServerProject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbServerProject.FormattingEnabled = true;
            this.cmbServerProject.Location = new System.Drawing.Point(98, 16);
            this.cmbServerProject.Name = "cmbServerProject";
            this.cmbServerProject.Size = new System.Drawing.Size(160, 21);
            this.cmbServerProject.TabIndex = 0;
            this.cmbServerProject.SelectedIndexChanged += new System.EventHandler(this.cmbServerProject_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Project Type";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(10, 46);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 23);
            this.label2.TabIndex = 41;
            this.label2.Text = "Port:";
            // 
            // numPort
            // 
            this.numPort.Location = new System.Drawing.Point(98, 46);
            this.numPort.Maximum = new decimal(new int[] {
            65536,
            0,
            0,
            0});
            this.numPort.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numPort.Name = "numPort";
            this.numPort.Size = new System.Drawing.Size(55, 20);
            this.numPort.TabIndex = 4;
            this.numPort.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numPort.Value = new decimal(new int[] {
            80,
            0,
            0,
            0});
            // 
            // cmbClientProject
            // 
            this.cmbClientProject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbClientProject.FormattingEnabled = true;
            this.cmbClientProject.Location = new System.Drawing.Point(357, 46);
            this.cmbClientProject.Name = "cmbClientProject";
            this.cmbClientProject.Size = new System.Drawing.Size(152, 21);
            this.cmbClientProject.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(273, 49);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(55, 13);
            this.label3.TabIndex = 44;
            this.label3.Text = "Client App";
            // 
            // chkCache
            // 
            this.chkCache.AutoSize = true;
            this.chkCache.Location = new System.Drawing.Point(276, 80);
            this.chkCache.Name = "chkCache";
            this.chkCache.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.chkCache.Size = new System.Drawing.Size(93, 17);
            this.chkCache.TabIndex = 5;
            this.chkCache.Text = "Enable Cache";
            this.chkCache.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(276, 23);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(71, 13);
            this.label4.TabIndex = 46;
            this.label4.Text = "Project Name";
            // 
            // txtServerName
            // 
            this.txtServerName.Location = new System.Drawing.Point(357, 16);
            this.txtServerName.Name = "txtServerName";
            this.txtServerName.Size = new System.Drawing.Size(152, 20);
            this.txtServerName.TabIndex = 1;
            // 
            // grpService
            // 
            this.grpService.Controls.Add(this.pnlUsrPwd);
            this.grpService.Controls.Add(this.cmbLogon);
            this.grpService.Controls.Add(this.label9);
            this.grpService.Controls.Add(this.cmbStartup);
            this.grpService.Controls.Add(this.label8);
            this.grpService.Controls.Add(this.txtServiceDescription);
            this.grpService.Controls.Add(this.label7);
            this.grpService.Controls.Add(this.txtServiceDisplayName);
            this.grpService.Controls.Add(this.label6);
            this.grpService.Controls.Add(this.txtServiceName);
            this.grpService.Controls.Add(this.label5);
            this.grpService.Location = new System.Drawing.Point(13, 103);
            this.grpService.Name = "grpService";
            this.grpService.Size = new System.Drawing.Size(496, 135);
            this.grpService.TabIndex = 47;
            this.grpService.TabStop = false;
            this.grpService.Text = "Windows Service Information";
            this.grpService.Visible = false;
            // 
            // pnlUsrPwd
            // 
            this.pnlUsrPwd.Controls.Add(this.label11);
            this.pnlUsrPwd.Controls.Add(this.txtServicePassword);
            this.pnlUsrPwd.Controls.Add(this.label10);
            this.pnlUsrPwd.Controls.Add(this.txtServiceUser);
            this.pnlUsrPwd.Location = new System.Drawing.Point(212, 94);
            this.pnlUsrPwd.Name = "pnlUsrPwd";
            this.pnlUsrPwd.Size = new System.Drawing.Size(275, 35);
            this.pnlUsrPwd.TabIndex = 14;
            this.pnlUsrPwd.Visible = false;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(129, 11);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(53, 13);
            this.label11.TabIndex = 12;
            this.label11.Text = "Password";
            // 
            // txtServicePassword
            // 
            this.txtServicePassword.Location = new System.Drawing.Point(186, 9);
            this.txtServicePassword.Name = "txtServicePassword";
            this.txtServicePassword.Size = new System.Drawing.Size(89, 20);
            this.txtServicePassword.TabIndex = 13;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(4, 11);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(29, 13);
            this.label10.TabIndex = 10;
            this.label10.Text = "User";
            // 
            // txtServiceUser
            // 
            this.txtServiceUser.Location = new System.Drawing.Point(33, 9);
            this.txtServiceUser.Name = "txtServiceUser";
            this.txtServiceUser.Size = new System.Drawing.Size(89, 20);
            this.txtServiceUser.TabIndex = 11;
            // 
            // cmbLogon
            // 
            this.cmbLogon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLogon.FormattingEnabled = true;
            this.cmbLogon.Items.AddRange(new object[] {
            "LocalService",
            "LocalSystem",
            "NetworkService",
            "User"});
            this.cmbLogon.Location = new System.Drawing.Point(85, 102);
            this.cmbLogon.Name = "cmbLogon";
            this.cmbLogon.Size = new System.Drawing.Size(121, 21);
            this.cmbLogon.TabIndex = 9;
            this.cmbLogon.SelectedIndexChanged += new System.EventHandler(this.cmbLogon_SelectedIndexChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(16, 105);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(54, 13);
            this.label9.TabIndex = 8;
            this.label9.Text = "Log on as";
            // 
            // cmbStartup
            // 
            this.cmbStartup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStartup.FormattingEnabled = true;
            this.cmbStartup.Items.AddRange(new object[] {
            "Manual",
            "Automatic",
            "Disabled"});
            this.cmbStartup.Location = new System.Drawing.Point(85, 75);
            this.cmbStartup.Name = "cmbStartup";
            this.cmbStartup.Size = new System.Drawing.Size(121, 21);
            this.cmbStartup.TabIndex = 7;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(16, 78);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(41, 13);
            this.label8.TabIndex = 6;
            this.label8.Text = "Startup";
            // 
            // txtServiceDescription
            // 
            this.txtServiceDescription.Location = new System.Drawing.Point(85, 49);
            this.txtServiceDescription.Name = "txtServiceDescription";
            this.txtServiceDescription.Size = new System.Drawing.Size(405, 20);
            this.txtServiceDescription.TabIndex = 5;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(16, 52);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(60, 13);
            this.label7.TabIndex = 4;
            this.label7.Text = "Description";
            // 
            // txtServiceDisplayName
            // 
            this.txtServiceDisplayName.Location = new System.Drawing.Point(344, 23);
            this.txtServiceDisplayName.Name = "txtServiceDisplayName";
            this.txtServiceDisplayName.Size = new System.Drawing.Size(146, 20);
            this.txtServiceDisplayName.TabIndex = 3;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(263, 26);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(72, 13);
            this.label6.TabIndex = 2;
            this.label6.Text = "Display Name";
            // 
            // txtServiceName
            // 
            this.txtServiceName.Location = new System.Drawing.Point(85, 23);
            this.txtServiceName.Name = "txtServiceName";
            this.txtServiceName.Size = new System.Drawing.Size(89, 20);
            this.txtServiceName.TabIndex = 1;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(16, 26);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(35, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "Name";
            // 
            // WCFDesigner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpService);
            this.Controls.Add(this.txtServerName);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.chkCache);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cmbClientProject);
            this.Controls.Add(this.numPort);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cmbServerProject);
            this.Controls.Add(this.label1);
            this.Name = "WCFDesigner";
            this.Size = new System.Drawing.Size(527, 245);
            ((System.ComponentModel.ISupportInitialize)(this.numPort)).EndInit();
            this.grpService.ResumeLayout(false);
            this.grpService.PerformLayout();
            this.pnlUsrPwd.ResumeLayout(false);
            this.pnlUsrPwd.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ComboBox cmbServerProject;
        private Label label1;
        private Label label2;
        private NumericUpDown numPort;
        private ComboBox cmbClientProject;
        private Label label3;
        private CheckBox chkCache;
        private Label label4;
        private TextBox txtServerName;
        private GroupBox grpService;
        private TextBox txtServiceName;
        private Label label5;
        private TextBox txtServicePassword;
        private Label label11;
        private TextBox txtServiceUser;
        private Label label10;
        private ComboBox cmbLogon;
        private Label label9;
        private ComboBox cmbStartup;
        private Label label8;
        private TextBox txtServiceDescription;
        private Label label7;
        private TextBox txtServiceDisplayName;
        private Label label6;
        private Panel pnlUsrPwd;
    }
}
