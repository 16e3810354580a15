/*
 * A Windows Forms dialog that hosts a reorganization data control above a row of two buttons. The
 * constructor that takes a configuration path builds a configuration source, asks the
 * reorganization factory for the provider named "ReorganizationProvider" and hands it to the
 * hosted control. The first button asks the control to validate and, if that passes, runs the
 * control's Execute. The second button closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Vallevan.EnterpriseLibrary.Reorganization;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Infragistics.Win.Misc;

namespace Vallevan.Security.Database.Reorganization
{
    public class DatabaseReorganizationForm : Form
    {
        public delegate void DatabaseReorganizationFinishedEventHandler(DatabaseReorganizationFinishedEvent e);

        private DatabaseReorganizationControlData databaseReorganizationControlData2;
        private UltraButton buttonCreate;
        private UltraButton ultraButton1;
        private TableLayoutPanel tableLayoutPanel1;
        private FlowLayoutPanel flowLayoutPanel1;
        private System.ComponentModel.Container components;

        /// <summary>
        /// The chained parameterless constructor runs InitializeComponent first, so the hosted
        /// control exists before its adapter is assigned below. A null or empty path, or one naming
        /// no existing file, falls back to the default configuration source.
        /// </summary>
        public DatabaseReorganizationForm(string configurationFile)
            : this()
        {
            IConfigurationSource configurationSource;
            if (!String.IsNullOrEmpty(configurationFile) &&
                (new System.IO.FileInfo(configurationFile)).Exists)
            {
                // Then pass the other file for the source
                configurationSource = new FileConfigurationSource(configurationFile);
            }
            else
            {
                // Get the default configuration source
                configurationSource = ConfigurationSourceFactory.Create();
            }

            databaseReorganizationControlData2.BusinessFrameworkAdapter = ReorganizationFactory.GetReorganizationProvider(
                "ReorganizationProvider",
                configurationSource);
            // Only a reported version of 350 changes the caption; the click handler is unchanged,
            // so an upgrade takes the same validate-then-execute path as a create.
            if (databaseReorganizationControlData2.BusinessFrameworkAdapter.Version == 350)
            {
                // Then we are upgrading so change the button and do upgrade stuff
                buttonCreate.Text = "&Upgrade";
            }
        }

        public DatabaseReorganizationForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.buttonCreate = new UltraButton();
            this.ultraButton1 = new UltraButton();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.databaseReorganizationControlData2 = new DatabaseReorganizationControlData();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            //
            // buttonCreate
            //
            this.buttonCreate.Location = new Point(3, 3);
            this.buttonCreate.Name = "buttonCreate";
            this.buttonCreate.Size = new Size(80, 24);
            this.buttonCreate.TabIndex = 1;
            this.buttonCreate.Text = "C&reate";
            this.buttonCreate.Click += new EventHandler(this.ultraButton1_Click);
            //
            // ultraButton1
            //
            this.ultraButton1.DialogResult = DialogResult.Cancel;
            this.ultraButton1.Location = new Point(89, 3);
            this.ultraButton1.Name = "ultraButton1";
            this.ultraButton1.Size = new Size(75, 23);
            this.ultraButton1.TabIndex = 2;
            this.ultraButton1.Text = "&Cancel";
            this.ultraButton1.Click += new EventHandler(this.ultraButton1_Click_1);
            //
            // tableLayoutPanel1
            //
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.databaseReorganizationControlData2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 1);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.Size = new Size(726, 282);
            this.tableLayoutPanel1.TabIndex = 3;
            //
            // databaseReorganizationControlData2
            //
            this.databaseReorganizationControlData2.AutoSize = true;
            this.databaseReorganizationControlData2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.databaseReorganizationControlData2.Dock = DockStyle.Fill;
            this.databaseReorganizationControlData2.Location = new Point(3, 3);
            this.databaseReorganizationControlData2.MinimumSize = new Size(710, 90);
            this.databaseReorganizationControlData2.Name = "databaseReorganizationControlData2";
            this.databaseReorganizationControlData2.ReorganizationProvider = null;
            this.databaseReorganizationControlData2.Size = new Size(720, 267);
            this.databaseReorganizationControlData2.TabIndex = 0;
            //
            // flowLayoutPanel1
            //
            this.flowLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.buttonCreate);
            this.flowLayoutPanel1.Controls.Add(this.ultraButton1);
            this.flowLayoutPanel1.Location = new Point(556, 276);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new Size(167, 30);
            this.flowLayoutPanel1.TabIndex = 1;
            this.flowLayoutPanel1.WrapContents = false;
            //
            // DatabaseReorganizationForm
            //
            this.AutoScaleBaseSize = new Size(5, 13);
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.ClientSize = new Size(726, 282);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "DatabaseReorganizationForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Create Security Database";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void databaseReorganizationControlData1_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// If validation fails, nothing on the form changes and the user can retry. On success the
        /// create button is hidden so it is not offered again, and the remaining button is
        /// relabeled to close the form.
        /// </summary>
        private void ultraButton1_Click(object sender, EventArgs e)
        {
            if (databaseReorganizationControlData2.DoValidation())
            {
                buttonCreate.Visible = false;
                ultraButton1.Text = "&Close";
                databaseReorganizationControlData2.Execute();
            }
        }

        private void ultraButton1_Click_1(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
