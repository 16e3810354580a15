/*
 * Implements the opening page of a start-up wizard: the user either collects database information
 * through a new or saved connection file, or opens a previously generated metadata XML file, and
 * can optionally name a folder path to connect to. The constructor pre-fills the path boxes from
 * constructor arguments or from the most recent entries kept by the files manager. Every checkbox
 * or radio change runs EnableDisableControls, which keeps the radio pairs consistent, enables the
 * matching inputs and recomputes selectedOption. FinishStep validates the chosen paths and
 * DoStepFinished hands the choice on through the stepFinished event.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Jalnora.ReverseEngineering.Controls;
using Jalnora.ReverseEngineering.Core;
using Jalnora.ReverseEngineering.Core.Util;
using Infragistics.Win.Misc;

namespace Jalnora.ReverseEngineering
{

	public class WizardFirstPage : Jalnora.ReverseEngineering.Wizard.WizardPage
	{
		/// <summary>
		/// Each path is reset to "" in FinishStep, and only the one belonging to the chosen option
		/// is filled again.
		/// </summary>
		private string metadataPath, connPath, kbPath;
		/// <summary>
		/// True when a metadata path came from the constructor; the Load handler then finishes the
		/// step without user input.
		/// </summary>
		private bool mdataPathByParm;
		private bool kbPathByParm;
		/// <summary>
		/// Option code sent first in the step arguments: 1 new connection, 2 saved connection, 3
		/// metadata file.
		/// </summary>
		private int selectedOption;
		private System.Windows.Forms.TextBox MdataPathTxt;
		private System.Windows.Forms.TextBox KBPathTxt;
        private System.Windows.Forms.GroupBox groupBox1;
        private UltraButton KBBrowseBtn;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.CheckBox checkKB;
		private System.Windows.Forms.RadioButton radioMetadata;
        private RadioButton radioConnection;
        private OpenFileDialog openFileDlg;
        private FolderBrowserDialog folderBrowserDlg;
        private GroupBox groupBox2;
        private UltraButton MdataBrowseBtn;
        private UltraButton ConnBrowseBtn;
        private TextBox ConnPathTxt;
        private RadioButton radioSavedConn;
        private RadioButton radioNewConn;
        private GroupBox groupBox3;
        private Panel panel1;
        private Panel panel2;

		/// <summary>
		/// Both arguments must be non-null, since Equals is called on them; an empty string means
		/// not supplied. The controls are used below, so InitializeComponent must already have run.
		/// </summary>
		public WizardFirstPage(string mdataPath, string gxKBPath)
		{
			this.Load += new EventHandler(WizardFirstPage_Load);

			metadataPath = mdataPath;
			connPath = "";
			kbPath = gxKBPath;
			folderBrowserDlg.Description = "Select the " + ProductData.Project + " path";
			checkKB.Text = "Connect to " + ProductData.Project; 
			selectedOption = 1;

			bannerTitle = "Start Options";
			bannerSubTitle = "Choose an option to start";

			kbPathByParm = false;
			// The recent lists are read from their last index, so the newest entry is assumed to
			// be at the end.
			int cantKB = DVGSystemClass.Instance.FilesManager.RecentKBases.Count;
			if (!kbPath.Equals(""))
			{
				kbPathByParm = true;
				KBPathTxt.Text = kbPath;
			}
			else
			{
				if (cantKB > 0)
					KBPathTxt.Text = DVGSystemClass.Instance.FilesManager.RecentKBases[cantKB - 1].ToString();
			}

			mdataPathByParm = false;
			int cantMdata = DVGSystemClass.Instance.FilesManager.RecentMetadatas.Count;
			if (!metadataPath.Equals(""))
			{
				mdataPathByParm = true;
				radioMetadata.Checked = true;
				MdataPathTxt.Text = metadataPath;
			}
			else
			{
				if (cantMdata > 0)
					MdataPathTxt.Text = DVGSystemClass.Instance.FilesManager.RecentMetadatas[cantMdata - 1].ToString();
			}

			int cantConn = DVGSystemClass.Instance.FilesManager.RecentConnections.Count;
			if (cantConn > 0)
				ConnPathTxt.Text = DVGSystemClass.Instance.FilesManager.RecentConnections[cantConn - 1].ToString();


			// Without an argument the designer defaults stand: new connection selected and every
			// path box disabled.
			if (kbPathByParm || mdataPathByParm) {
				EnableDisableControls();
			} 

		}
         

        #region "WizardPage Overrides"

		public override void InitializeComponent()
		{
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.KBBrowseBtn = new UltraButton();
            this.KBPathTxt = new System.Windows.Forms.TextBox();
            this.checkKB = new System.Windows.Forms.CheckBox();
            this.radioConnection = new System.Windows.Forms.RadioButton();
            this.MdataPathTxt = new System.Windows.Forms.TextBox();
            this.radioMetadata = new System.Windows.Forms.RadioButton();
            this.label5 = new System.Windows.Forms.Label();
            this.openFileDlg = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDlg = new System.Windows.Forms.FolderBrowserDialog();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.ConnPathTxt = new System.Windows.Forms.TextBox();
            this.radioSavedConn = new System.Windows.Forms.RadioButton();
            this.radioNewConn = new System.Windows.Forms.RadioButton();
            this.ConnBrowseBtn = new UltraButton();
            this.MdataBrowseBtn = new UltraButton();
           
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.KBBrowseBtn);
            this.groupBox1.Controls.Add(this.KBPathTxt);
            this.groupBox1.Controls.Add(this.checkKB);
            this.groupBox1.Location = new System.Drawing.Point(56, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(568, 104);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // KBBrowseBtn
            // 
            this.KBBrowseBtn.Enabled = false;
            this.KBBrowseBtn.Location = new System.Drawing.Point(440, 55);
            this.KBBrowseBtn.Name = "KBBrowseBtn";
            this.KBBrowseBtn.TabIndex = 15;
            this.KBBrowseBtn.Text = "Browse ...";
            this.KBBrowseBtn.Click += new System.EventHandler(this.KBBrowseBtn_Click);
            // 
            // KBPathTxt
            // 
            this.KBPathTxt.Enabled = false;
            this.KBPathTxt.Location = new System.Drawing.Point(48, 56);
            this.KBPathTxt.Name = "KBPathTxt";
            this.KBPathTxt.Size = new System.Drawing.Size(384, 20);
            this.KBPathTxt.TabIndex = 10;
            this.KBPathTxt.Text = "";
            // 
            // checkKB
            // 
            this.checkKB.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.checkKB.Location = new System.Drawing.Point(32, 32);
            this.checkKB.Name = "checkKB";
            this.checkKB.Size = new System.Drawing.Size(184, 24);
            this.checkKB.TabIndex = 8;
            this.checkKB.CheckedChanged += new System.EventHandler(this.Control_Click);
            // 
            // radioConnection
            // 
            this.radioConnection.Checked = true;
            this.radioConnection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.radioConnection.Location = new System.Drawing.Point(32, 24);
            this.radioConnection.Name = "radioConnection";
            this.radioConnection.Size = new System.Drawing.Size(176, 16);
            this.radioConnection.TabIndex = 13;
            this.radioConnection.TabStop = true;
            this.radioConnection.Text = "Collect Database Information";
            this.radioConnection.CheckedChanged += new System.EventHandler(this.Control_Click);
            // 
            // MdataPathTxt
            // 
            this.MdataPathTxt.Enabled = false;
            this.MdataPathTxt.Location = new System.Drawing.Point(48, 192);
            this.MdataPathTxt.Name = "MdataPathTxt";
            this.MdataPathTxt.Size = new System.Drawing.Size(384, 20);
            this.MdataPathTxt.TabIndex = 6;
            this.MdataPathTxt.Text = "";
            // 
            // radioMetadata
            // 
            this.radioMetadata.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.radioMetadata.Location = new System.Drawing.Point(32, 168);
            this.radioMetadata.Name = "radioMetadata";
            this.radioMetadata.Size = new System.Drawing.Size(288, 16);
            this.radioMetadata.TabIndex = 4;
            this.radioMetadata.Text = "Open previously generated Database Information";
            this.radioMetadata.CheckedChanged += new System.EventHandler(this.Control_Click);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(0, 0);
            this.label5.Name = "label5";
            this.label5.TabIndex = 0;
            // 
            // openFileDlg
            // 
            this.openFileDlg.Filter = "XML File (*.xml)|*.xml";
            this.openFileDlg.RestoreDirectory = true;
            this.openFileDlg.Title = "Open metadata file";
            // 
            // folderBrowserDlg
            // 
            this.folderBrowserDlg.ShowNewFolderButton = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.groupBox3);
            this.groupBox2.Controls.Add(this.MdataBrowseBtn);
            this.groupBox2.Controls.Add(this.MdataPathTxt);
            this.groupBox2.Controls.Add(this.radioConnection);
            this.groupBox2.Controls.Add(this.radioMetadata);
            this.groupBox2.Location = new System.Drawing.Point(56, 8);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(568, 248);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.ConnPathTxt);
            this.groupBox3.Controls.Add(this.radioSavedConn);
            this.groupBox3.Controls.Add(this.radioNewConn);
            this.groupBox3.Controls.Add(this.ConnBrowseBtn);
            this.groupBox3.Location = new System.Drawing.Point(48, 48);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(472, 104);
            this.groupBox3.TabIndex = 20;
            this.groupBox3.TabStop = false;
            // 
            // ConnPathTxt
            // 
            this.ConnPathTxt.Enabled = false;
            this.ConnPathTxt.Location = new System.Drawing.Point(40, 72);
            this.ConnPathTxt.Name = "ConnPathTxt";
            this.ConnPathTxt.Size = new System.Drawing.Size(336, 20);
            this.ConnPathTxt.TabIndex = 17;
            this.ConnPathTxt.Text = "";
            // 
            // radioSavedConn
            // 
            this.radioSavedConn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.radioSavedConn.Location = new System.Drawing.Point(16, 48);
            this.radioSavedConn.Name = "radioSavedConn";
            this.radioSavedConn.Size = new System.Drawing.Size(176, 16);
            this.radioSavedConn.TabIndex = 15;
            this.radioSavedConn.Text = "Saved Connection Information";
            this.radioSavedConn.CheckedChanged += new System.EventHandler(this.Control_Click);
            // 
            // radioNewConn
            // 
            this.radioNewConn.Checked = true;
            this.radioNewConn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.radioNewConn.Location = new System.Drawing.Point(16, 16);
            this.radioNewConn.Name = "radioNewConn";
            this.radioNewConn.Size = new System.Drawing.Size(168, 16);
            this.radioNewConn.TabIndex = 19;
            this.radioNewConn.TabStop = true;
            this.radioNewConn.Text = "New Connection Information";
            this.radioNewConn.CheckedChanged += new System.EventHandler(this.Control_Click);
            // 
            // ConnBrowseBtn
            // 
            this.ConnBrowseBtn.Enabled = false;
            this.ConnBrowseBtn.Location = new System.Drawing.Point(384, 71);
            this.ConnBrowseBtn.Name = "ConnBrowseBtn";
            this.ConnBrowseBtn.TabIndex = 18;
            this.ConnBrowseBtn.Text = "Browse ...";
            this.ConnBrowseBtn.Click += new System.EventHandler(this.ConnBrowseBtn_Click);
            // 
            // MdataBrowseBtn
            // 
            this.MdataBrowseBtn.Enabled = false;
            this.MdataBrowseBtn.Location = new System.Drawing.Point(440, 191);
            this.MdataBrowseBtn.Name = "MdataBrowseBtn";
            this.MdataBrowseBtn.TabIndex = 14;
            this.MdataBrowseBtn.Text = "Browse ...";
            this.MdataBrowseBtn.Click += new System.EventHandler(this.MdataBrowseBtn_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(5, 5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(774, 267);
            this.panel1.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(5, 272);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(774, 147);
            this.panel2.TabIndex = 3;
            
            // 
            // WizardFirstPage
            // 
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.DockPadding.All = 5;
            this.Name = "WizardFirstPage";
            this.Size = new System.Drawing.Size(784, 424);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

		}


		/// <summary>
		/// A failed check shows a message and returns without raising stepFinished, so the user
		/// stays on the page.
		/// </summary>
		public override void FinishStep()
		{
			metadataPath = "";
			connPath = "";
			kbPath = "";

			if (checkKB.Checked)
			{
				if (KBPathTxt.Text.Trim().Equals(""))
				{
					string sKnowl = ProductData.Project + " Path is empty";
					MessageBox.Show(this, sKnowl, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				else
				{
					kbPath = KBPathTxt.Text;
				}
			}

			
            // The Enabled test matters because radioNewConn stays checked but disabled while the
            // metadata option is selected.
            if (radioNewConn.Checked && radioNewConn.Enabled) {
                //nuevaCon
                this.DoStepFinished();
                return;
            }

            if (radioSavedConn.Checked && radioSavedConn.Enabled)
            {
				if (!System.IO.File.Exists(ConnPathTxt.Text))
				{
					MessageBox.Show(this, "Connection File doesn't exist", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				else
				{
					connPath = ConnPathTxt.Text;
				}
				
				this.DoStepFinished();
				return;
			}

			if (radioMetadata.Checked)
			{
				if (!System.IO.File.Exists(MdataPathTxt.Text))
				{
					MessageBox.Show(this, "Metadata File doesn't exist", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				else
				{
					metadataPath = MdataPathTxt.Text;
				}

				this.DoStepFinished();
				return;
			}

		}


		/// <summary>
		/// The receiver reads the list by position, so the order option, KB flag, metadata path,
		/// connection path, KB path must not change.
		/// </summary>
		public override void DoStepFinished()
		{
			if (stepFinished != null)
			{
				ArrayList args = new ArrayList();
				args.Add(selectedOption);
				args.Add(this.checkKB.Checked);
				args.Add(this.metadataPath);
				args.Add(this.connPath);	
				args.Add(this.kbPath);	

				stepFinished(this, new StepFinishedEventArgs(args));
			}
		}
				
		
        #endregion

        #region "Control Events"

        private void Control_Click(object sender, System.EventArgs e)
		{
			this.EnableDisableControls();
		}

		private void EnableDisableControls()
		{
			if (this.kbPathByParm)
			{
				this.checkKB.Checked = true;
				this.checkKB.Enabled = false;
				this.KBPathTxt.Enabled = false;
				this.KBBrowseBtn.Enabled = false;
			}

			// Each assignment raises CheckedChanged only when the value changes, so the re-entrant
			// calls this causes stop once both pairs are consistent. In each pair the first line
			// decides, e.g. metadata checked sets radioConnection false, then radioMetadata true.
			this.radioConnection.Checked = !this.radioMetadata.Checked;
			this.radioMetadata.Checked = !this.radioConnection.Checked;
			this.radioNewConn.Checked = !this.radioSavedConn.Checked;
			this.radioSavedConn.Checked = !this.radioNewConn.Checked;
			this.radioNewConn.Enabled = this.radioConnection.Checked;
			this.radioSavedConn.Enabled = this.radioConnection.Checked;

			this.MdataPathTxt.Enabled = this.radioMetadata.Checked;
			this.MdataBrowseBtn.Enabled = this.radioMetadata.Checked;

			if (!this.kbPathByParm)
			{
				this.KBPathTxt.Enabled = this.checkKB.Checked;
				this.KBBrowseBtn.Enabled = this.checkKB.Checked;
			}
            
			this.ConnPathTxt.Enabled = this.radioSavedConn.Checked && this.radioSavedConn.Enabled;
			this.ConnBrowseBtn.Enabled = this.radioSavedConn.Checked && this.radioSavedConn.Enabled;
			this.UpdateSelectedOption();
		}

        /// <summary>
        /// The checks run in order and a later match overrides an earlier one: with metadata
        /// selected and radioNewConn still checked but disabled, the result is 3. If nothing
        /// matches, the previous value is kept.
        /// </summary>
        private void UpdateSelectedOption()
        {
            if (this.radioNewConn.Checked && this.radioNewConn.Enabled)
                selectedOption = 1;

            if (this.radioSavedConn.Checked && this.radioSavedConn.Enabled)
                selectedOption = 2;

            if (this.radioMetadata.Checked)
				selectedOption = 3;
            

        }

		private void MdataBrowseBtn_Click(object sender, System.EventArgs e)
		{
			this.openFileDlg.Title = "Open metadata file";
			string path = this.MdataPathTxt.Text;
			// For "C:\data\meta.xml" the dialog opens in "C:\data"; a name with no backslash opens
			// DVGPath, and empty text keeps whatever folder the shared dialog had before.
			if (!path.Equals(""))
			{
				int index = path.LastIndexOf("\\");
				if (index != -1)
					this.openFileDlg.InitialDirectory = path.Substring(0, index);
				else
					this.openFileDlg.InitialDirectory = DVGSystemClass.Instance.FilesManager.DVGPath;
			}
			
			if (openFileDlg.ShowDialog() == DialogResult.OK)
			{
				MdataPathTxt.Text = openFileDlg.FileName;
			}
		}

		private void KBBrowseBtn_Click(object sender, System.EventArgs e)
		{
			if (this.folderBrowserDlg.ShowDialog() == DialogResult.OK)
			{
				this.KBPathTxt.Text = this.folderBrowserDlg.SelectedPath;
			}
		}

		private void ConnBrowseBtn_Click(object sender, System.EventArgs e)
		{
			// The dialog is shared with the metadata browse button, so its title is set again on
			// each use; the XML filter applies here too.
			this.openFileDlg.Title = "Open connection file";
			string path = this.ConnPathTxt.Text;
			
			if (!path.Equals(""))
			{
				int index = path.LastIndexOf("\\");
				if (index != -1)
					this.openFileDlg.InitialDirectory = path.Substring(0, index);
				else
					this.openFileDlg.InitialDirectory = DVGSystemClass.Instance.FilesManager.DVGPath;
			}

			if (openFileDlg.ShowDialog() == DialogResult.OK)
			{
				ConnPathTxt.Text = openFileDlg.FileName;
			}
		}

        /// <summary>
        /// The metadata path argument is sent exactly as given, with option 3 already set by the
        /// constructor's selection of radioMetadata.
        /// </summary>
        private void WizardFirstPage_Load(object sender, System.EventArgs e)
        {
			if (mdataPathByParm)
			{
				this.DoStepFinished();
			}

        }

        #endregion


    }


}
