/*
 * Runs a Windows Forms dialog that collects a destination folder and optional NDoc inputs, then
 * calls HelpGenerator for the given business framework and project and opens the resulting .chm
 * file. The constructor stores the framework, project and paths. Load restores saved settings and
 * enables the controls. Generate checks the inputs, creates the folder if the user agrees,
 * generates the help, opens it and closes the form. Every close goes through Form1_Closing, which
 * writes the current control values back into the saved settings.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using Vallevan.AddIns.HelpGenerator;
using Vallevan.AddIns.Helper;
using EnvDTE;
using Vallevan.Metadata;
using System.Diagnostics;
using Process = System.Diagnostics.Process;

namespace Vallevan.AddIns.HelpGenerator
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
        private System.ComponentModel.Container components;
        private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Button buttonBrowse;
		private System.Windows.Forms.Button buttonGenerate;
		private System.Windows.Forms.CheckBox checkBoxNDoc;
		private System.Windows.Forms.Label labelDocFile;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button buttonOpenHelp;
		private System.Windows.Forms.Label labelDocFile2;
		private System.Windows.Forms.GroupBox groupBoxNDocSettings;
		private System.Windows.Forms.TextBox textBoxNDocPath;
		private System.Windows.Forms.Button buttonBrowse2;
		private System.Windows.Forms.TextBox textBoxDocFile;
		private System.Windows.Forms.Button buttonBrowse3;
		private System.Windows.Forms.Label labelDocPath;
		private System.Windows.Forms.TextBox textBoxDocFile2;
		private System.Windows.Forms.Button buttonBrowse4;
		private System.Windows.Forms.StatusBar statusBar1;
		private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textbusinessF;
        /// <summary>
        /// Must be non-null by the time the form loads, because Reload and OpenHelp read its
        /// Namespace without a check; hideShowNDoc and GenerateHelp tolerate null.
        /// </summary>
        private BusinessFramework framework;
        private System.Windows.Forms.TextBox textDestPath;
        /// <summary>
        /// Passed unchanged as the first argument of HelpGenerator.Generate.
        /// </summary>
        private string sourcePath;
        private Project vallevanProject;
        /// <summary>
        /// Filled by LoadAppSetting in Form1_Load and persisted by SaveAppSetting in Form1_Closing.
        /// </summary>
        private HelpProjectSetting mySetting = new HelpProjectSetting();


        private ArrayList recentFiles = new ArrayList();

        /// <summary>
        /// destPath should end with a backslash: Form1_Load appends "help\\" directly, so "C:\out\"
        /// becomes "C:\out\help\" while "C:\out" would become "C:\outhelp\".
        /// </summary>
        public Form1(BusinessFramework businessFramework, Project dklProject, string destPath, string sPath)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            framework=businessFramework;
            textDestPath.Text = destPath;
            sourcePath=sPath;
            vallevanProject = dklProject;
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form1));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.textDestPath = new System.Windows.Forms.TextBox();
			this.buttonBrowse = new System.Windows.Forms.Button();
			this.buttonGenerate = new System.Windows.Forms.Button();
			this.checkBoxNDoc = new System.Windows.Forms.CheckBox();
			this.labelDocFile = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.buttonOpenHelp = new System.Windows.Forms.Button();
			this.labelDocFile2 = new System.Windows.Forms.Label();
			this.groupBoxNDocSettings = new System.Windows.Forms.GroupBox();
			this.labelDocPath = new System.Windows.Forms.Label();
			this.textBoxNDocPath = new System.Windows.Forms.TextBox();
			this.buttonBrowse2 = new System.Windows.Forms.Button();
			this.textBoxDocFile2 = new System.Windows.Forms.TextBox();
			this.buttonBrowse4 = new System.Windows.Forms.Button();
			this.textBoxDocFile = new System.Windows.Forms.TextBox();
			this.buttonBrowse3 = new System.Windows.Forms.Button();
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.buttonClose = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.textbusinessF = new System.Windows.Forms.TextBox();
			this.groupBoxNDocSettings.SuspendLayout();
			this.SuspendLayout();
			// 
			// textDestPath
			// 
			this.textDestPath.Enabled = false;
			this.textDestPath.Location = new System.Drawing.Point(160, 40);
			this.textDestPath.Name = "textDestPath";
			this.textDestPath.Size = new System.Drawing.Size(400, 21);
			this.textDestPath.TabIndex = 0;
			this.textDestPath.Text = "";
			// 
			// buttonBrowse
			// 
			this.buttonBrowse.Enabled = false;
			this.buttonBrowse.Location = new System.Drawing.Point(568, 40);
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.Size = new System.Drawing.Size(24, 23);
			this.buttonBrowse.TabIndex = 1;
			this.buttonBrowse.Text = "...";
			this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
			// 
			// buttonGenerate
			// 
			this.buttonGenerate.Enabled = false;
			this.buttonGenerate.Location = new System.Drawing.Point(48, 232);
			this.buttonGenerate.Name = "buttonGenerate";
			this.buttonGenerate.TabIndex = 2;
			this.buttonGenerate.Text = "Generate";
			this.buttonGenerate.Click += new System.EventHandler(this.buttonGenerate_Click);
			// 
			// checkBoxNDoc
			// 
			this.checkBoxNDoc.Enabled = false;
			this.checkBoxNDoc.Location = new System.Drawing.Point(16, 72);
			this.checkBoxNDoc.Name = "checkBoxNDoc";
			this.checkBoxNDoc.TabIndex = 3;
			this.checkBoxNDoc.Text = "Use NDoc";
			this.checkBoxNDoc.Visible = false;
			this.checkBoxNDoc.CheckedChanged += new System.EventHandler(this.checkBoxNDoc_CheckedChanged);
			// 
			// labelDocFile
			// 
			this.labelDocFile.Location = new System.Drawing.Point(16, 56);
			this.labelDocFile.Name = "labelDocFile";
			this.labelDocFile.Size = new System.Drawing.Size(192, 16);
			this.labelDocFile.TabIndex = 5;
			this.labelDocFile.Text = "Assembly Documentation File (.xml)";
			this.labelDocFile.Visible = false;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(136, 16);
			this.label2.TabIndex = 6;
			this.label2.Text = "Destination Directory";
			// 
			// buttonOpenHelp
			// 
			this.buttonOpenHelp.Enabled = false;
			this.buttonOpenHelp.Location = new System.Drawing.Point(328, 232);
			this.buttonOpenHelp.Name = "buttonOpenHelp";
			this.buttonOpenHelp.TabIndex = 8;
			this.buttonOpenHelp.Text = "Open Help";
			this.buttonOpenHelp.Visible = false;
			this.buttonOpenHelp.Click += new System.EventHandler(this.button1_Click);
			// 
			// labelDocFile2
			// 
			this.labelDocFile2.Location = new System.Drawing.Point(16, 88);
			this.labelDocFile2.Name = "labelDocFile2";
			this.labelDocFile2.Size = new System.Drawing.Size(232, 16);
			this.labelDocFile2.TabIndex = 5;
			this.labelDocFile2.Text = "Assembly DataSets Documentation File (.xml)";
			this.labelDocFile2.Visible = false;
			// 
			// groupBoxNDocSettings
			// 
			this.groupBoxNDocSettings.Controls.AddRange(new System.Windows.Forms.Control[] {
																							   this.labelDocPath,
																							   this.textBoxNDocPath,
																							   this.buttonBrowse2,
																							   this.labelDocFile2,
																							   this.textBoxDocFile2,
																							   this.buttonBrowse4,
																							   this.labelDocFile,
																							   this.textBoxDocFile,
																							   this.buttonBrowse3});
			this.groupBoxNDocSettings.Location = new System.Drawing.Point(16, 104);
			this.groupBoxNDocSettings.Name = "groupBoxNDocSettings";
			this.groupBoxNDocSettings.Size = new System.Drawing.Size(696, 120);
			this.groupBoxNDocSettings.TabIndex = 12;
			this.groupBoxNDocSettings.TabStop = false;
			this.groupBoxNDocSettings.Text = "NDoc Settings";
			this.groupBoxNDocSettings.Visible = false;
			// 
			// labelDocPath
			// 
			this.labelDocPath.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelDocPath.Location = new System.Drawing.Point(16, 24);
			this.labelDocPath.Name = "labelDocPath";
			this.labelDocPath.Size = new System.Drawing.Size(100, 16);
			this.labelDocPath.TabIndex = 5;
			this.labelDocPath.Text = "NDoc Console Path";
			this.labelDocPath.Visible = false;
			// 
			// textBoxNDocPath
			// 
			this.textBoxNDocPath.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.textBoxNDocPath.Location = new System.Drawing.Point(248, 24);
			this.textBoxNDocPath.Name = "textBoxNDocPath";
			this.textBoxNDocPath.Size = new System.Drawing.Size(400, 21);
			this.textBoxNDocPath.TabIndex = 4;
			this.textBoxNDocPath.Text = "";
			this.textBoxNDocPath.Visible = false;
			// 
			// buttonBrowse2
			// 
			this.buttonBrowse2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonBrowse2.Location = new System.Drawing.Point(656, 24);
			this.buttonBrowse2.Name = "buttonBrowse2";
			this.buttonBrowse2.Size = new System.Drawing.Size(24, 23);
			this.buttonBrowse2.TabIndex = 1;
			this.buttonBrowse2.Text = "...";
			this.buttonBrowse2.Visible = false;
			this.buttonBrowse2.Click += new System.EventHandler(this.buttonBrowse2_Click);
			// 
			// textBoxDocFile2
			// 
			this.textBoxDocFile2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.textBoxDocFile2.Location = new System.Drawing.Point(248, 88);
			this.textBoxDocFile2.Name = "textBoxDocFile2";
			this.textBoxDocFile2.Size = new System.Drawing.Size(400, 21);
			this.textBoxDocFile2.TabIndex = 4;
			this.textBoxDocFile2.Text = "";
			this.textBoxDocFile2.Visible = false;
			// 
			// buttonBrowse4
			// 
			this.buttonBrowse4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonBrowse4.Location = new System.Drawing.Point(656, 88);
			this.buttonBrowse4.Name = "buttonBrowse4";
			this.buttonBrowse4.Size = new System.Drawing.Size(24, 23);
			this.buttonBrowse4.TabIndex = 1;
			this.buttonBrowse4.Text = "...";
			this.buttonBrowse4.Visible = false;
			this.buttonBrowse4.Click += new System.EventHandler(this.buttonBrowse4_Click);
			// 
			// textBoxDocFile
			// 
			this.textBoxDocFile.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.textBoxDocFile.Location = new System.Drawing.Point(248, 56);
			this.textBoxDocFile.Name = "textBoxDocFile";
			this.textBoxDocFile.Size = new System.Drawing.Size(400, 21);
			this.textBoxDocFile.TabIndex = 4;
			this.textBoxDocFile.Text = "";
			this.textBoxDocFile.Visible = false;
			// 
			// buttonBrowse3
			// 
			this.buttonBrowse3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonBrowse3.Location = new System.Drawing.Point(656, 56);
			this.buttonBrowse3.Name = "buttonBrowse3";
			this.buttonBrowse3.Size = new System.Drawing.Size(24, 23);
			this.buttonBrowse3.TabIndex = 1;
			this.buttonBrowse3.Text = "...";
			this.buttonBrowse3.Visible = false;
			this.buttonBrowse3.Click += new System.EventHandler(this.buttonBrowse3_Click);
			// 
			// statusBar1
			// 
			this.statusBar1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.statusBar1.Location = new System.Drawing.Point(0, 263);
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.Size = new System.Drawing.Size(722, 32);
			this.statusBar1.SizingGrip = false;
			this.statusBar1.TabIndex = 7;
			// 
			// buttonClose
			// 
			this.buttonClose.Location = new System.Drawing.Point(144, 232);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.TabIndex = 13;
			this.buttonClose.Text = "Cancel";
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(16, 8);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(144, 16);
			this.label3.TabIndex = 6;
			this.label3.Text = "Business Framework";
			// 
			// textbusinessF
			// 
			this.textbusinessF.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.textbusinessF.Location = new System.Drawing.Point(160, 8);
			this.textbusinessF.Name = "textbusinessF";
			this.textbusinessF.ReadOnly = true;
			this.textbusinessF.Size = new System.Drawing.Size(168, 21);
			this.textbusinessF.TabIndex = 9;
			this.textbusinessF.Text = "";
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(722, 295);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		   this.buttonClose,
																		   this.groupBoxNDocSettings,
																		   this.textbusinessF,
																		   this.buttonOpenHelp,
																		   this.statusBar1,
																		   this.label2,
																		   this.checkBoxNDoc,
																		   this.buttonGenerate,
																		   this.buttonBrowse,
																		   this.textDestPath,
																		   this.label3});
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Menu = this.mainMenu1;
			this.Name = "Form1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Help Generator";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Form1_Closing);
			this.Load += new System.EventHandler(this.Form1_Load);
			this.groupBoxNDocSettings.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion



        private void Form1_Load(object sender, System.EventArgs e)
        {
            // The destination always starts from the constructor argument; the saved
            // DestinationPath is written on close but not read back here.
            textDestPath.Text += "help\\";

            //Cargar Configuracion 
            if (mySetting.LoadAppSetting())
            {
                // Setting Checked raises CheckedChanged when the value differs, which may show the
                // NDoc group; the next line hides it again so that Reload alone decides
                // visibility.
                checkBoxNDoc.Checked = mySetting.UseNDoc;
                hideShowNDoc(false);
                
                textBoxNDocPath.Text = mySetting.NDocPath;
                textBoxDocFile.Text = mySetting.DocumentationFilePath;
                textBoxDocFile2.Text = mySetting.DocumentationFile2Path;
            }
            // Runs whether or not settings loaded, so the controls disabled in the designer become
            // usable in every case.
            Reload();

            this.Focus();
        }

        private void Form1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            //Guardar Configuracion
            mySetting.UseNDoc = checkBoxNDoc.Checked;
            mySetting.DestinationPath = textDestPath.Text;
            mySetting.NDocPath = textBoxNDocPath.Text;
            mySetting.DocumentationFilePath = textBoxDocFile.Text;
            mySetting.DocumentationFile2Path = textBoxDocFile2.Text;

            mySetting.SaveAppSetting();
        }

        private void Reload()
        {
            //Controls
            textbusinessF.Text=framework.Namespace;

            // These controls start disabled or hidden in InitializeComponent and are switched on
            // only here.
            buttonBrowse.Enabled=true;
            buttonGenerate.Enabled=true;
            textDestPath.Enabled=true;
            checkBoxNDoc.Enabled=true;
            checkBoxNDoc.Visible = true; 

            // Re-shows the NDoc group that Form1_Load hid, now that the restored checkbox state is
            // final.
            if (checkBoxNDoc.Checked)
                hideShowNDoc(true);
        }



		private void buttonBrowse_Click(object sender, System.EventArgs e)
		{
            Vallevan.AddIns.Helper.DirBrowser db = new Vallevan.AddIns.Helper.DirBrowser();

            if (db.ShowDialog().Equals(DialogResult.OK))
            {
                // The trailing backslash matters because OpenHelp appends the file name without a
                // separator.
                textDestPath.Text = db.ReturnPath + "\\";
            }
		}

		private void buttonGenerate_Click(object sender, System.EventArgs e)
		{
            GenerateHelp();
        }

        private void GenerateHelp()
        {
            try
            {
                // Normalises a hand-typed destination so that OpenHelp's string concatenation
                // yields a valid path.
                if (!textDestPath.Text.EndsWith(@"\")) textDestPath.Text += @"\";

                if (checkBoxNDoc.Checked)
                {
                    // The NDoc path must be the folder that contains ndocconsole.exe; Path.Combine
                    // inserts a separator only if the text lacks one.
                    if (!File.Exists(Path.Combine(textBoxNDocPath.Text, "ndocconsole.exe")))
                        throw new Exception("The path for NDoc is not correct: \n " + Path.Combine(textBoxNDocPath.Text,"ndocconsole.exe") + " not exist.");

                    if (!File.Exists(textBoxDocFile.Text))
                        throw new Exception("The documentation file is not correct: \n " + textBoxDocFile.Text + " not exist.");

                    // The DataSet documentation file is required only for two-project frameworks,
                    // which matches the controls hideShowNDoc shows.
                    if (framework != null && framework.IsTwoProjectBusinessFramework == true)
                        if (!File.Exists(textBoxDocFile2.Text))
                            throw new Exception("The documentation DataSet file is not correct: \n " + textBoxDocFile2.Text + " not exist.");
                }


                if (Directory.Exists(textDestPath.Text))
                {
                    //Generar!
                    HelpGenerator hgen = new HelpGenerator();
                    hgen.Generate(sourcePath, framework, vallevanProject, textDestPath.Text, checkBoxNDoc.Checked
                                                , textBoxNDocPath.Text, textBoxDocFile.Text, textBoxDocFile2.Text,statusBar1);
                }
                else
                {
                    // If the user picks Cancel, nothing is generated, but control still falls
                    // through to OpenHelp and Close below.
                    DialogResult res = MessageBox.Show(this, "Directory " + textDestPath.Text + " not exist. Create it? ", "Directory not exists", MessageBoxButtons.OKCancel);

                    if (res == DialogResult.OK)
                    {
                        Directory.CreateDirectory(textDestPath.Text);
                        HelpGenerator hgen = new HelpGenerator();
                        hgen.Generate(sourcePath, framework, vallevanProject, textDestPath.Text, checkBoxNDoc.Checked
                                                    , textBoxNDocPath.Text, textBoxDocFile.Text, textBoxDocFile2.Text, statusBar1);
                    }
                }
                
                // Reached only when every check passed; any exception above skips these lines and
                // leaves the form open.
                buttonOpenHelp.Enabled = true;
                // An exception thrown by OpenHelp lands in the catch below, so the form stays open
                // when the viewer cannot start.
                OpenHelp();
                // Closing raises Form1_Closing, which saves the current settings.
                this.Close();
            }
            catch (Exception e)
            {
                // Clearing the status bar afterwards removes any progress text that Generate wrote
                // there before failing.
                MessageBox.Show("Error generating help : " + e.Message + " " + e.StackTrace, "Help Generator");
                statusBar1.Text = "";
            }
        }

        /// <summary>
        /// Not attached to any menu item in InitializeComponent.
        /// </summary>
        private void menuExit_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

		private void buttonBrowse2_Click(object sender, System.EventArgs e)
		{
            Vallevan.AddIns.Helper.DirBrowser db = new Vallevan.AddIns.Helper.DirBrowser();

            if (db.ShowDialog().Equals(DialogResult.OK))
            {
                // Stored with a trailing backslash; GenerateHelp still works without one because
                // it uses Path.Combine.
                textBoxNDocPath.Text = db.ReturnPath + "\\";
            }
        
		}

		private void buttonBrowse3_Click(object sender, System.EventArgs e)
		{
            OpenFileDialog fd = new OpenFileDialog();
            fd.AddExtension = true;
            fd.Title = "Select Business Framework Documentation File";
            fd.Filter = "Assembly File (*.xml)|*.xml";

            if (fd.ShowDialog(this) == DialogResult.OK)
            {
                // Only the primary documentation file is set here; buttonBrowse4 fills the DataSet
                // file.
                textBoxDocFile.Text = fd.FileName;
            }
        }

        /// <summary>
        /// Takes the same path as the Generate button.
        /// </summary>
        private void menuItem2_Click(object sender, System.EventArgs e)
        {
            GenerateHelp();
        }

        private void button1_Click(object sender, System.EventArgs e)
        {
            OpenHelp();
        }

        /// <summary>
        /// Does nothing if the folder or the .chm file is missing. The name is built as destination
        /// + "Help" + namespace + ".chm", so "C:\out\help\" with namespace "Sales.Core" gives
        /// "C:\out\help\HelpSales.Core.chm".
        /// </summary>
        private void OpenHelp()
        {
            if (Directory.Exists(textDestPath.Text))
            {
                string fileName = textDestPath.Text + "Help" + framework.Namespace + ".chm";

                if (File.Exists(fileName))
                {
                    FileInfo file = new FileInfo(fileName);

                    ProcessStartInfo psi = new ProcessStartInfo();
                    // Launches the Windows HTML Help viewer by name and quotes the path so that
                    // spaces survive.
                    psi.FileName = "hh";
                    psi.Arguments = "\"" + fileName + "\"";
                    // Runs the viewer from the folder of the hosting process's main module, not
                    // from the destination folder.
                    psi.WorkingDirectory = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);

                    Process process = new Process();
                    process.StartInfo = psi;
                    try
                    {
                        process.Start();
                    }
                    catch (Exception e)
                    {
                        string msg = String.Format("Error opening '{0}' .", fileName);
                        // Wraps the start failure with the file name and keeps the original as the
                        // inner exception.
                        throw new Exception(msg, e);
                    }
                }
            }
        }

        private void checkBoxNDoc_CheckedChanged(object sender, System.EventArgs e)
        {
            hideShowNDoc(checkBoxNDoc.Checked);
        }

        /// <summary>
        /// The DataSet file controls are toggled only for two-project frameworks. Otherwise they
        /// stay in their designer state, which is hidden.
        /// </summary>
        private void hideShowNDoc(bool isVisible)
        {
            groupBoxNDocSettings.Visible = isVisible;

            textBoxDocFile.Visible = isVisible;
            textBoxNDocPath.Visible = isVisible;
            buttonBrowse2.Visible = isVisible;
            buttonBrowse3.Visible = isVisible;
            labelDocFile.Visible = isVisible;
            labelDocPath.Visible=isVisible;

            // A null framework also leaves these three controls untouched.
            if (framework != null && framework.IsTwoProjectBusinessFramework == true)
            {
                buttonBrowse4.Visible = isVisible;
                labelDocFile2.Visible=isVisible;
                textBoxDocFile2.Visible=isVisible;
            }
        }

        private void buttonBrowse4_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog fd = new OpenFileDialog();
            fd.AddExtension = true;
            fd.Title = "Select Business Framework Documentation File";
            fd.Filter = "Assembly File (*.xml)|*.xml";

            if (fd.ShowDialog(this) == DialogResult.OK)
            {
                // Feeds the third path that GenerateHelp checks and passes to Generate for
                // two-project frameworks.
                textBoxDocFile2.Text = fd.FileName;
            }
        }

        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            // Closes without generating, but Form1_Closing still saves the current values.
            this.Close();
        }
    }
}
