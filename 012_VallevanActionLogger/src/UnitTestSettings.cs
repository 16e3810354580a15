/*
 * Dialog that lists test names and is pre-filled from a TestSettings object; read-only properties
 * hand the control values back to the caller. The list and class-name box are protected so a
 * subclass can disable them.
 */
using System;
using System.Windows.Forms;

namespace Vallevan.ActionLogger
{
	/// <summary>
	/// Asks where and under which names the recorded tests are generated, starting from the
	/// saved settings; the caller reads the answers from the properties after OK.
	/// </summary>
	public class UnitTestSettings : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelTests;
		protected System.Windows.Forms.ListBox listTests;
		private System.Windows.Forms.Label labelClassName;
		protected System.Windows.Forms.TextBox txtClassName;
		private System.Windows.Forms.RadioButton rbNUnitFile;
		private System.Windows.Forms.RadioButton rbProject;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtFolderName;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtProjectName;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtNUnitPath;
		private System.Windows.Forms.CheckBox chkOpenProject;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;

		public UnitTestSettings(TestDefinitionArray testList, TestSettings testSettings, string suggestedClassName)
		{
			InitializeComponent();
			// Names are for display only; no property reads the list's selection.
			foreach (TestDefinition definition in testList)
				listTests.Items.Add(definition.Name);
			txtClassName.Text = suggestedClassName;
			// Only 1 selects the NUnit file option; any other stored value, for example 3 or 0,
			// checks rbProject instead.
			rbNUnitFile.Checked = testSettings.WhereToSave == 1;
			// When rbProject becomes checked here, CheckedChanged fires, since InitializeComponent
			// already attached it, and sets the project-only controls to match.
			rbProject.Checked = testSettings.WhereToSave != 1;
			txtFolderName.Text = testSettings.FolderName;
			txtProjectName.Text = testSettings.ProjectName;
			txtNUnitPath.Text = testSettings.NUnitPath;
			chkOpenProject.Checked = testSettings.OpenVSProject;
		}

		public string ClassName
		{
			get { return txtClassName.Text; }
		}

		/// <summary>
		/// 1 writes a single NUnit file; 3 writes it into a Visual Studio project.
		/// </summary>
		public int WhereToSave
		{
			// Any value other than 1 read in comes back as 3.
			get { return rbNUnitFile.Checked ? 1 : 3; }
		}

		public string FolderName
		{
			get { return txtFolderName.Text; }
		}

		public string ProjectName
		{
			get { return txtProjectName.Text; }
		}

		public string NUnitPath
		{
			get { return txtNUnitPath.Text; }
		}

		public bool OpenProject
		{
			get { return chkOpenProject.Checked; }
		}

		/// <summary>
		/// The project name and open-project option only apply to the project option, so they
		/// follow its checked state.
		/// </summary>
		private void rbProject_CheckedChanged(object sender, EventArgs e)
		{
			txtProjectName.Enabled = rbProject.Checked;
			chkOpenProject.Enabled = rbProject.Checked;
		}

		private void InitializeComponent()
		{
			this.labelTests = new System.Windows.Forms.Label();
			this.listTests = new System.Windows.Forms.ListBox();
			this.labelClassName = new System.Windows.Forms.Label();
			this.txtClassName = new System.Windows.Forms.TextBox();
			this.rbNUnitFile = new System.Windows.Forms.RadioButton();
			this.rbProject = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.txtFolderName = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtProjectName = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txtNUnitPath = new System.Windows.Forms.TextBox();
			this.chkOpenProject = new System.Windows.Forms.CheckBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelTests
			// 
			this.labelTests.Location = new System.Drawing.Point(8, 8);
			this.labelTests.Name = "labelTests";
			this.labelTests.Text = "Tests";
			// 
			// listTests
			// 
			this.listTests.Location = new System.Drawing.Point(112, 8);
			this.listTests.Name = "listTests";
			this.listTests.Size = new System.Drawing.Size(336, 82);
			this.listTests.TabIndex = 0;
			// 
			// labelClassName
			// 
			this.labelClassName.Location = new System.Drawing.Point(8, 103);
			this.labelClassName.Name = "labelClassName";
			this.labelClassName.Text = "Test Class";
			// 
			// txtClassName
			// 
			this.txtClassName.Location = new System.Drawing.Point(112, 100);
			this.txtClassName.Name = "txtClassName";
			this.txtClassName.Size = new System.Drawing.Size(336, 20);
			this.txtClassName.TabIndex = 1;
			// 
			// rbNUnitFile
			// 
			this.rbNUnitFile.Location = new System.Drawing.Point(112, 128);
			this.rbNUnitFile.Name = "rbNUnitFile";
			this.rbNUnitFile.Size = new System.Drawing.Size(120, 24);
			this.rbNUnitFile.TabIndex = 2;
			this.rbNUnitFile.Text = "NUnit File";
			// 
			// rbProject
			// 
			this.rbProject.Location = new System.Drawing.Point(240, 128);
			this.rbProject.Name = "rbProject";
			this.rbProject.Size = new System.Drawing.Size(180, 24);
			this.rbProject.TabIndex = 3;
			this.rbProject.Text = "Visual Studio Project";
			this.rbProject.CheckedChanged += new System.EventHandler(this.rbProject_CheckedChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 163);
			this.label1.Name = "label1";
			this.label1.Text = "Folder";
			// 
			// txtFolderName
			// 
			this.txtFolderName.Location = new System.Drawing.Point(112, 160);
			this.txtFolderName.Name = "txtFolderName";
			this.txtFolderName.Size = new System.Drawing.Size(336, 20);
			this.txtFolderName.TabIndex = 4;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 191);
			this.label2.Name = "label2";
			this.label2.Text = "Project";
			// 
			// txtProjectName
			// 
			this.txtProjectName.Location = new System.Drawing.Point(112, 188);
			this.txtProjectName.Name = "txtProjectName";
			this.txtProjectName.Size = new System.Drawing.Size(336, 20);
			this.txtProjectName.TabIndex = 5;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 219);
			this.label3.Name = "label3";
			this.label3.Text = "NUnit Path";
			// 
			// txtNUnitPath
			// 
			this.txtNUnitPath.Location = new System.Drawing.Point(112, 216);
			this.txtNUnitPath.Name = "txtNUnitPath";
			this.txtNUnitPath.Size = new System.Drawing.Size(336, 20);
			this.txtNUnitPath.TabIndex = 6;
			// 
			// chkOpenProject
			// 
			this.chkOpenProject.Location = new System.Drawing.Point(112, 244);
			this.chkOpenProject.Name = "chkOpenProject";
			this.chkOpenProject.Size = new System.Drawing.Size(200, 24);
			this.chkOpenProject.TabIndex = 7;
			this.chkOpenProject.Text = "Open generated project";
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(292, 280);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 8;
			this.btnOk.Text = "&OK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(373, 280);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 9;
			this.btnCancel.Text = "&Cancel";
			// 
			// UnitTestSettings
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(456, 312);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.chkOpenProject);
			this.Controls.Add(this.txtNUnitPath);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.txtProjectName);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txtFolderName);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.rbProject);
			this.Controls.Add(this.rbNUnitFile);
			this.Controls.Add(this.txtClassName);
			this.Controls.Add(this.labelClassName);
			this.Controls.Add(this.listTests);
			this.Controls.Add(this.labelTests);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UnitTestSettings";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Generate Unit Tests";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
