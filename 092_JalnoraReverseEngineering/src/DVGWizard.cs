/*
 * Runs a Windows Forms reverse-engineering wizard. Main parses command-line switches into static
 * fields, may write the executable path to the registry, and then runs DVGWizard. DVGWizard builds
 * a start page and two later pages, and handles each page's StepFinished event. The steps load or
 * create metadata, run the analysis and write an XPZ file, and plugin pages are inserted before
 * and after the analysis. As a runtime listener it drives the progress display and records
 * reported errors in anyError. FirstPage collects connection data, a metadata path and a KB path,
 * and passes them on as a four-item list in a fixed order.
 */
namespace Jalnora.ReverseEngineering
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.Windows.Forms;
	using System.IO;
	using System.ComponentModel;
	using System.Resources;

	using Microsoft.Win32;

	using Jalnora.ReverseEngineering.Core;
	using Jalnora.ReverseEngineering.Config;
	using Jalnora.ReverseEngineering.Config.Logger;
	using Jalnora.ReverseEngineering.Config.Util;
	using Jalnora.ReverseEngineering.Config.Util.Resources;
	using Jalnora.ReverseEngineering.Core.GX;
	using Jalnora.ReverseEngineering.Controls;
	using Jalnora.ReverseEngineering.Data;
	using Jalnora.ReverseEngineering.Wizard;
	using Jalnora.ReverseEngineering.Plugins;

	/// <summary>
	/// Summary description for DVGWizard.
	/// </summary>
	public class DVGWizard : Wizard.Wizard, IRuntimeListener
	{
		#region Private fields
		/// <summary>
		/// Switches are matched with StartsWith on the lower-cased argument, so "/registerall" also
		/// matches REGISTER, and any argument beginning with "/s" counts as SILENT.
		/// </summary>
		private const string REGISTER					= "/register";
		private const string REGISTER_ALL				= "/registerall";
		private const string SILENT						= "/s";
		private const string KBPATH						= "/kbpath:";

		/// <summary>
		/// Read once when the type initializes, comparing the config value with "full" without
		/// regard to case; it picks the window size here and shows or hides FirstPage's path group
		/// and load button.
		/// </summary>
		public static bool fullLayout					= StringUtil.EqualsIgnoreCase(Config.Config.Get("app", "WizardLayout"), "full");

		private bool usingMetadata						= false;
		/// <summary>
		/// Only HandleError sets this. Each step handler clears it first and checks it after its
		/// DVGSystemClass calls, to decide whether to cancel the step.
		/// </summary>
		private bool anyError							= false;

		/// <summary>
		/// Main sets this just before Application.Run, so the exit handler cleans up only for a
		/// wizard that actually started.
		/// </summary>
		private static bool appInitialized				= false;
		private static bool onlyRegister				= false;
		private static bool registerAllUsers			= false;
		private static bool silentReg					= false;
		/// <summary>
		/// These are static because ParseCommandLineArgs fills them before any form exists; Main
		/// then passes them back into the constructor.
		/// </summary>
		private static string gxKBPath					= "";
		private static string mdataParmPath				= "";
		private static bool validMDataFile				= false;

		private static Size DEFAULT_SIZE				= new Size(750,590);
		private static Size FULL_SIZE					= new Size(750,655);

		private ConnectionInfo connInfo					= null;
		private MetadataCreator mdataCreator			= null;
		#endregion
		#region Public Constructor(s)
		public DVGWizard(String kbPath, String mdataPath)
			: base(DVGSystemClass.AppName + " - " + DVGSystemClass.AppVersion)
		{
			if (fullLayout)
			{
				this.Size = FULL_SIZE;
			}
			else
			{
				this.Size = DEFAULT_SIZE;
			}
			
			ResourceManager resources = new System.Resources.ResourceManager( typeof(DVGWizard));
			if (DVGSystemClass.Product!=DVGSystemClass.Products.DOORKEEPER)
			{
				this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			}
			else
			{
				this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.DKIcon")));
				this.MinimizeBox = false;
			}

			Application.ApplicationExit						+=new EventHandler(Application_ApplicationExit);
			DVGSystemClass.Instance.AddRuntimeListener(this);
			this.Layout										+= new LayoutEventHandler (DVGWizard_Layout);

			this.StartPosition								= System.Windows.Forms.FormStartPosition.CenterScreen;

			// Relative paths resolve against the executable's folder from here on.
			Directory.SetCurrentDirectory(Application.StartupPath);

			usingMetadata									= false;
			anyError										= false;

			gxKBPath										= kbPath;
			mdataParmPath									= mdataPath;
			// A blank or whitespace-only KB path skips the deletion of leftover XPZ files.
			if (!gxKBPath.Trim().Equals(""))
			{
				DeleteTemporariesXPZs();
			}
			
			// connInfo must exist before CreateWizardControls, because FirstPage receives this
			// same instance and fills it.
			connInfo										= new ConnectionInfo();
			mdataCreator									= new MetadataCreator();

			CreateWizardControls();
			MessageWidth									= 350;
			Config.Config.AppLoaded							= true;
		}
		#endregion
		#region Public methods
		[STAThread]
		public static void Main(string[] args) 
		{
			try
			{
				ParseCommandLineArgs(args);
				if (DVGSystemClass.Product==DVGSystemClass.Products.ELDEREN)
				{
					// This call is silent when "/s" was given or when the wizard will run
					// normally. For example, "/register" alone gives silentReg false and
					// onlyRegister true, so the result message is shown; with no arguments it is
					// suppressed.
					RegisterProduct(silentReg || !onlyRegister);
				}
				if (!onlyRegister)
				{
					// The wizard runs when no metadata argument was given, or when
					// ParseCommandLineArgs found that file on disk.
					if (mdataParmPath.Equals("") || (validMDataFile && !mdataParmPath.Equals("")))
					{
						if (DVGSystemClass.Product==DVGSystemClass.Products.ELDEREN)
						{
							SplashScreen.ShowSplashScreen();
							SplashScreen.SetStatus(Messages.Get("msgldasmbs"));
						}
						// This flag is set before the message loop starts, so that
						// Application_ApplicationExit deletes temp files and saves recent files.
						appInitialized									= true;
						Application.Run(new DVGWizard(gxKBPath, mdataParmPath));
					}
					else
					{
						MessageBox.Show("Metadata file not found", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					}
				}
				else
				{
					// Only registration was requested, so no message loop is started.
					Application.Exit();
				}
			}
			catch (System.Exception e)
			{
				// The splash screen may still be open when startup fails, so it is closed before
				// the error dialog is shown.
				SplashScreen.CloseForm();
				new ShowException("Unexpected error", e).ShowDialog();
			}
		}
		#endregion

		#region Private methods
		#region Static methods
		/// <summary>
		/// Any argument that matches no switch is taken as the metadata path, and the last such
		/// argument wins. For a KB switch, the value keeps the case of the original argument and
		/// loses one trailing quote. For example, /kbpath:C:\KB" gives C:\KB.
		/// </summary>
		private static void ParseCommandLineArgs(String[] args)
		{
			for (int i = 0; i < args.Length; i++)
			{
				string arg			= args[i].Trim();
				string larg			= arg.ToLower();
				if ((!larg.StartsWith(KBPATH)) && (!larg.StartsWith(REGISTER)) && (!larg.StartsWith(SILENT)) && (!larg.StartsWith(REGISTER_ALL)))
				{
					mdataParmPath = arg;
					if (File.Exists(mdataParmPath))
					{
						validMDataFile = true;
					}
				}
				else
				{
					if (larg.StartsWith(REGISTER))
					{
						registerAllUsers	= larg.Equals(REGISTER_ALL);
						onlyRegister		= true;
					}
					else if (larg.StartsWith(SILENT))
					{
						silentReg			= true;
					}
					else if (larg.StartsWith(KBPATH))
					{
						gxKBPath			= arg.Substring(KBPATH.Length).Trim();
						if (gxKBPath.EndsWith("\""))
						{
							gxKBPath		= gxKBPath.Substring(0, gxKBPath.Length-1);
						}
					}
				}
			}
		}

		/// <summary>
		/// CreateSubKey opens the key or creates it. The key goes under LocalMachine for
		/// "/registerall" and under CurrentUser otherwise. Failures show a message only when not
		/// silent, and are logged only when debug logging is enabled.
		/// </summary>
		private static void RegisterProduct(bool silent)
		{
			try
			{
				RegistryKey rk				= null;
				if (registerAllUsers)
				{
					rk						= Microsoft.Win32.Registry.LocalMachine.CreateSubKey("Software\\JalnoRa\\ReverseEngineering");
				}
				else
				{
					rk						= Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\JalnoRa\\ReverseEngineering");
				}
				rk.SetValue("AppPath", Application.ExecutablePath);
				if (!silent)
				{
					MessageBox.Show(Messages.Get("msgregok"), "Reverse Engineering", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
				}
			}
			catch (Exception e)
			{
				if (!silent)
				{
					MessageBox.Show("Error registering product\n"+e.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
				if (Log.IsDebugEnabled)
					Log.Error("Error registering product", e);
			}
		}
		#endregion
		/// <summary>
		/// Removes the fixed XPZ names that Step4Finished can write, so stale output from an
		/// earlier run is gone.
		/// </summary>
		private void DeleteTemporariesXPZs()
		{
			DVGSystemClass.Instance.FilesManager.DeleteFile(gxKBPath+"\\dbret.xpz");
			DVGSystemClass.Instance.FilesManager.DeleteFile(gxKBPath+"\\GXW.xpz");
			DVGSystemClass.Instance.FilesManager.DeleteFile(Application.StartupPath + "\\GXW.xpz");
		}

		private void Application_ApplicationExit(object sender, EventArgs e)
		{
			// The flag is cleared afterwards, so a second exit event does no cleanup.
			if (appInitialized)
			{
				DVGSystemClass.Instance.FilesManager.DeleteTempFiles();
				DVGSystemClass.Instance.FilesManager.SaveRecentFile();
			}
			appInitialized = false;
		}

		/// <summary>
		/// Page order matters: UpdateSystemState selects pages by index. InitializeWizard runs only
		/// after all three pages are added.
		/// </summary>
		private void CreateWizardControls()
		{
			FirstPage						page1;			

			page1							= new FirstPage(this.connInfo, mdataParmPath, gxKBPath);
			this.AddPage(page1);
			this.AddPage(new WizardThirdPage());
			this.AddPage(new WizardFourthPage());
			
			this.InitializeWizard();
			SplashScreen.SetStatus(Messages.Get("msgstrtwzd"), false);
		}

		protected override void WizardClosing()		// Called when user clicks over the "X"
		{
			// Closing the window ends the application, which fires Application_ApplicationExit and
			// its cleanup.
			Application.Exit();
		}
				
		private void DVGWizard_Layout(object sender, LayoutEventArgs e)
		{
			// This runs on every layout pass, closing the splash screen and bringing the wizard to
			// the front, except for the DOORKEEPER product.
			if (DVGSystemClass.Product!=DVGSystemClass.Products.DOORKEEPER)
			{
				SplashScreen.CloseForm();
				this.Activate();
			}
		}

		public void UpdateSystemState()
		{
			// The state enum is one-based against the zero-based page list; for example, a State
			// value of 2 activates page index 1.
			this.SetActivePage((int)(DVGSystemClass.State) - 1);
		}

		protected override void WizardPage_StepFinished(object sender, WizardPage.StepFinishedEventArgs e)
		{	//Connection options page
			// Exact type comparison is used, so subclasses or plugin pages match none of these
			// branches and nothing is done for them.
			if (sender.GetType().Equals(typeof(FirstPage)))
			{
				Step1Finished(e);
				return;
			}
			if (sender.GetType().Equals(typeof(WizardThirdPage)))
			{	
				Step3Finished(e);
				return;
			}
			if (sender.GetType().Equals(typeof(WizardFourthPage)))
			{
				Step4Finished(e);
			}
		}

		private void Step1Finished(WizardPage.StepFinishedEventArgs e)
		{
			anyError												= false;
			// The indexes follow FirstPage.GetEventData: 0 is the metadata checkbox, 1 the KB
			// checkbox, 2 the metadata path and 3 the KB path; an unchecked option gives an empty
			// path.
			usingMetadata											= (bool)e.EventData[0];
			
			bool mustOpenKB											= (bool)e.EventData[1];
			DVGSystemClass.Instance.MetadataPath					= e.EventData[2].ToString();
			DVGSystemClass.Instance.KBPath							= e.EventData[3].ToString();			
			
			if (Log.IsDebugEnabled)
				Log.Debug("Checking KB path....");

			// KBPathOK is consulted only when the KB option was checked.
			if (!mustOpenKB || (mustOpenKB && DVGSystemClass.Instance.KBPathOK()))
			{
				if (Log.IsDebugEnabled)
					Log.Debug("KB path -> OK");

				if (usingMetadata)
				{
					try
					{
						if (Log.IsDebugEnabled)
							Log.Debug("Using saved medatata: " + DVGSystemClass.Instance.MetadataPath);

						DVGSystemClass.Instance.LoadMetadata();
						// Errors reported through HandleError do not throw, so anyError is checked
						// after loading as well as catching exceptions.
						if (anyError)
							e.Canceled									= true;
						else 
						{
							PluginsManager.Instance.SetPluginsConnection(mdataCreator.Connection);
							// Plugin pages are inserted only after the metadata loads without a
							// reported error.
							BeforeAnalisisEvents();
						}
					}
					catch (Exception ex)
					{
						e.Canceled	= true;
						MessageBox.Show(this, "Error loading metadata\n" + ex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					}
				}
				else
				{
					// Without saved metadata, the metadata is built from the connection instead.
					Step2Finished(e);
					return;
				}
			}
			else
			{
				e.Canceled	= true;
				string str;
				// The step is cancelled and the KB path that failed the check is shown.
				str	= "There is no " + Core.Util.ProductData.Project + " in:\n";
				MessageBox.Show(this, str + DVGSystemClass.Instance.KBPath, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
		}

		private void Step2Finished(WizardPage.StepFinishedEventArgs e)
		{
			anyError												= false;

			try
			{
				// CreateMetadata uses connInfo, which FirstPage.FinishStep filled before raising
				// the event. A false result cancels the step without a message from this method.
				if (mdataCreator.CreateMetadata(connInfo))
				{
					DVGSystemClass.Instance.MetadataPath			= this.connInfo.MetadataPath;
					if (Log.IsDebugEnabled)
						Log.Debug("Using metadata: " + DVGSystemClass.Instance.MetadataPath);

					DVGSystemClass.Instance.LoadMetadata();
					if (anyError)
						e.Canceled									= true;
					else
					{
						PluginsManager.Instance.SetPluginsConnection(mdataCreator.Connection);
						BeforeAnalisisEvents();
					}
				}
				else
					e.Canceled										= true;
			}
			catch (Exception ex)
			{
				e.Canceled											= true;
				MessageBox.Show(this, "Error loading metadata\n" + ex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
		}

		private void Step3Finished(WizardPage.StepFinishedEventArgs e)
		{
			anyError												= false;

			if (Log.IsDebugEnabled)
				Log.Debug("Starting analysis...");
			DVGSystemClass.Instance.Analyze();
			if (Log.IsDebugEnabled)
				Log.Debug("Generating EldeRen Objects...");
			// Both calls run even if Analyze reported an error, and anyError is checked only
			// afterwards.
			DVGSystemClass.Instance.ConvertMetadata();
			if (Log.IsDebugEnabled)
				Log.Debug("EldeRen Objects Created...");

			if (anyError)
				e.Canceled											= true;
			else
				AfterAnalisisEvents();
		}


		private void Step4Finished(WizardPage.StepFinishedEventArgs e)
		{
			anyError												= false;
			// A pending reanalysis runs before the XPZ is written.
			if (DVGSystemClass.Instance.RedoAnalysisFlag)
			{
				DVGSystemClass.Instance.ReAnalyze();
			}
			string xpzFileName										= (string)e.EventData[0];			
			// A blank name from the page becomes dbret_file.xpz in the KB folder when a KB is
			// connected, or in the startup folder otherwise.
			if (xpzFileName.Trim().Equals(""))
			{
				if (!DVGSystemClass.Instance.KBConnected)
				{
					xpzFileName										= Application.StartupPath + "\\dbret_file.xpz";
				}
				else
				{
					xpzFileName										= DVGSystemClass.Instance.KBPath + "\\dbret_file.xpz";
				}
			}
			
			// These rules override any name chosen above. A connected trial KB writes
			// KBPath\dbret.xpz, a connected DOORKEEPER writes KBPath\GXW.xpz, and the GXW product
			// always writes GXW.xpz in the startup folder.
			if (DVGSystemClass.Instance.KBConnected && DVGSystemClass.Instance.KBLoader.IsTrialVersion())
			{
				xpzFileName											= DVGSystemClass.Instance.KBPath + "\\dbret.xpz";
			}
			else
			{
				if (DVGSystemClass.Instance.KBConnected && DVGSystemClass.Product==DVGSystemClass.Products.DOORKEEPER)
				{
					xpzFileName										= DVGSystemClass.Instance.KBPath + "\\GXW.xpz";
				}
				else if (DVGSystemClass.Product==DVGSystemClass.Products.GXW)
				{
					xpzFileName										= Application.StartupPath + "\\GXW.xpz";
				}
			}

			if (Log.IsDebugEnabled)
				Log.Debug("Generating XPZ...");
			DVGSystemClass.Instance.GenerateXPZ(xpzFileName);
			DVGSystemClass.Instance.ConsolidateXPZ(xpzFileName);
			// The step is always cancelled here. The application exits only when no error was
			// reported, otherwise the user stays on this page.
			e.Canceled												= true;
			if (!anyError)
			{
				Application.Exit();
			}
		}

		#region IRuntimeListener Members
		public void Start()
		{
			this.ShowHideProgressBar(true);
			this.ShowHideProgressMessage(true);
		}

		public void ObjectSelectedForReport(string objPreffix, string objName)
		{
			// Report requests are ignored unless the fourth page is the active one.
			if (this.CurrentWizardPage.GetType().Equals(typeof(WizardFourthPage)))
			{
				GXObject gxAux				= DVGSystemClass.Instance.GetGXObject(objPreffix, objName);
				((WizardFourthPage)this.CurrentWizardPage).ShowObjectReport(gxAux);
			}
		}

		public void AttributeSelectedForReport(string attName)
		{
			if (this.CurrentWizardPage.GetType().Equals(typeof(WizardFourthPage)))
			{
				((WizardFourthPage)this.CurrentWizardPage).ShowAttributeReport(attName);
			}
		}

		public void UpdateObject(string message)
		{
			// Each call advances the bar by one step toward the maximum that SetObjectsQuantity
			// set.
			this.SetProgressMessage(message);
			this.ProgressStepCompleted(1);
		}

		public void HandleError(string errorMessage, Exception innerException)
		{
			// Stop hides the progress display and restores the cursor before the flag is set and
			// the dialog is shown; innerException.Message is read without a null check.
			Stop();
			anyError = true;
			MessageBox.Show(this, errorMessage + "\n" + innerException.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
		}

		public void HandleError(string errorMessage)
		{
			Stop();
			anyError = true;
			MessageBox.Show(this, errorMessage, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
		}

		public void SetProcessName(string processName)
		{
			this.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.SetProgressMessage(processName);
		}

		public void SetProcessNoProgress(string processName)
		{
			// This is used for work without a count: the bar is hidden, the message kept and a
			// wait cursor shown until Stop or SetProcessName restores the arrow.
			this.SetProgressMessage(processName);
			this.ShowHideProgressBar(false);
			this.ShowHideProgressMessage(true);
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
		}

		public void SetObjectsQuantity(int objsQty)
		{
			this.SetBarMaximum(objsQty);
		}

		public void Stop()
		{
			this.ShowHideProgressBar(false);
			this.ShowHideProgressMessage(false);
			this.Cursor = System.Windows.Forms.Cursors.Arrow;
		}
		#endregion
		#region Windows.Forms - Generated code		
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DVGWizard));

			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(692, 546);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "DVGWizard";
		}

		#endregion

		public void UpdateAfterReAnalysis()
		{
			// This refreshes whatever page is current so that it shows the reanalysed data.
			this.CurrentWizardPage.Reload();
		}

		#region plugin methods
		private void BeforeAnalisisEvents()
		{
			// Pages are given consecutive positions starting at CurrentStep, so they keep the
			// order the plugins returned; for example, CurrentStep 1 with two pages gives
			// positions 1 and 2.
			WizardPageCollection	auxColl			= PluginsManager.Instance.CallPluginsBeforeAnalisis();
			int currentStep							= this.CurrentStep;
			foreach (WizardPage page in auxColl)
			{
				this.AddPage(page, currentStep++);
			}
		}

		private void AfterAnalisisEvents()
		{
			// This works like BeforeAnalisisEvents, using the pages the plugins return after
			// analysis.
			WizardPageCollection	auxColl			= PluginsManager.Instance.CallPluginsAfterAnalisis();
			int currentStep							= this.CurrentStep;
			foreach (WizardPage page in auxColl)
			{
				this.AddPage(page, currentStep++);
			}
		}
		#endregion
		#endregion		
	}
						   
    /// <summary>
	/// Summary description for FirstPage.
	/// </summary>
	public class FirstPage : WizardPage
	{
		/// <summary>
		/// This is the same ConnectionInfo instance that DVGWizard passes to
		/// MetadataCreator.CreateMetadata.
		/// </summary>
		private ConnectionInfo connInfo = null;

		private System.Windows.Forms.FolderBrowserDialog folderBrowserDlg;
		private System.Windows.Forms.OpenFileDialog openFileDlg;
		private System.Windows.Forms.GroupBox pathControls;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor server;
		private Jalnora.ReverseEngineering.Controls.DBConnectionControl2 dbConnectionControl1;

		private Jalnora.ReverseEngineering.Controls.BrowseableEdit metadataPath;
		private Jalnora.ReverseEngineering.Controls.BrowseableEdit kbPath;
		private System.Windows.Forms.CheckBox checkKB;
		private System.Windows.Forms.CheckBox checkMData;
	
		public FirstPage(ConnectionInfo connInf, string mdataPath, string gxKBPath)
		{
			this.bannerTitle		= "Start Options";
			this.bannerSubTitle		= "Enter the connection information to start";

			this.folderBrowserDlg.Description = "Select the " + Core.Util.ProductData.Project + " path";

			this.connInfo			= connInf;
		
			dbConnectionControl1.ConnectionInformation							= connInfo;
			pathControls.Visible																= DVGWizard.fullLayout;
			LoadRecentFiles();
			if (!mdataPath.Equals(""))
			{
				metadataPath.Text							 					= mdataPath;
			}
			// A KB path from the command line checks and locks the KB option, so the user cannot
			// turn it off.
			if (!gxKBPath.Equals(""))
			{
				kbPath.Text									 					= gxKBPath;
				checkKB.Checked				 									= true;
				checkKB.Enabled				 									= false;
			}
			// The path editors are enabled to match the checkbox state set above.
			EnableDisableControls();
			dbConnectionControl1.LoadButton.Visible								= DVGWizard.fullLayout;
		}

		#region Wizard.Windows.Form - Generated Code
		public override void InitializeComponent()
		{
			this.server				= new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.pathControls		= new System.Windows.Forms.GroupBox();
			this.checkMData			= new System.Windows.Forms.CheckBox();
			this.checkKB			= new System.Windows.Forms.CheckBox();
			this.folderBrowserDlg	= new System.Windows.Forms.FolderBrowserDialog();
			this.openFileDlg		= new System.Windows.Forms.OpenFileDialog();
			this.dbConnectionControl1 = new Jalnora.ReverseEngineering.Controls.DBConnectionControl2();
			this.metadataPath = new Jalnora.ReverseEngineering.Controls.BrowseableEdit();
			this.kbPath = new Jalnora.ReverseEngineering.Controls.BrowseableEdit();
			((System.ComponentModel.ISupportInitialize)(this.server)).BeginInit();
			this.pathControls.SuspendLayout();
			this.SuspendLayout();
			// 
			// server
			// 
			this.server.Location = new System.Drawing.Point(0, 0);
			this.server.Name = "server";
			this.server.TabIndex = 0;
			// 
			// pathControls
			// 
			this.pathControls.Controls.Add(this.kbPath);
			this.pathControls.Controls.Add(this.metadataPath);
			this.pathControls.Controls.Add(this.checkMData);
			this.pathControls.Controls.Add(this.checkKB);
			this.pathControls.Location = new System.Drawing.Point(72, 416);
			this.pathControls.Name = "pathControls";
			this.pathControls.Size = new System.Drawing.Size(592, 56);
			this.pathControls.TabIndex = 7;
			this.pathControls.TabStop = false;
			this.pathControls.Text = "Options";
			// 
			// checkMData
			// 
			this.checkMData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.checkMData.Location = new System.Drawing.Point(16, 24);
			this.checkMData.Name = "checkMData";
			this.checkMData.Size = new System.Drawing.Size(104, 16);
			this.checkMData.TabIndex = 17;
			this.checkMData.Text = "Open metadata";
			this.checkMData.CheckedChanged += new System.EventHandler(this.checkMData_CheckedChanged);
			// 
			// checkKB
			// 
			this.checkKB.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.checkKB.Location = new System.Drawing.Point(304, 24);
			this.checkKB.Name = "checkKB";
			this.checkKB.Size = new System.Drawing.Size(96, 16);
			this.checkKB.TabIndex = 16;
			this.checkKB.Text = "KB Connected";
			this.checkKB.CheckedChanged += new System.EventHandler(this.checkKB_CheckedChanged);
			// 
			// folderBrowserDlg
			// 
			this.folderBrowserDlg.ShowNewFolderButton = false;
			// 
			// openFileDlg
			// 
			this.openFileDlg.Filter = "XML File (*.xml)|*.xml";
			this.openFileDlg.RestoreDirectory = true;
			this.openFileDlg.Title = "Open metadata file";
			// 
			// dbConnectionControl1
			// 
			this.dbConnectionControl1.ConnectionInformation = null;
			this.dbConnectionControl1.Location = new System.Drawing.Point(72, 8);
			this.dbConnectionControl1.Name = "dbConnectionControl1";
			this.dbConnectionControl1.Size = new System.Drawing.Size(592, 400);
			this.dbConnectionControl1.TabIndex = 8;
			// 
			// metadataPath
			// 
			this.metadataPath.BrowseType = Jalnora.ReverseEngineering.Config.BrowseTypes.OpenFile;
			this.metadataPath.ButtonVisible = true;
			this.metadataPath.ConcatenatePaths = false;
			this.metadataPath.ControlType = Jalnora.ReverseEngineering.Config.ControlTypes.MRUComboBox;
			this.metadataPath.DialogTitle = "Select a metadata file";
			this.metadataPath.Editable = true;
			this.metadataPath.Filter = "xml file (*.xml)|*.xml";
			this.metadataPath.LabelText = "";
			this.metadataPath.Location = new System.Drawing.Point(120, 20);
			this.metadataPath.Name = "metadataPath";
			this.metadataPath.NumericInput = false;
			this.metadataPath.PasswordChar = '\0';
			this.metadataPath.Size = new System.Drawing.Size(168, 24);
			this.metadataPath.TabIndex = 18;
			// 
			// kbPath
			// 
			this.kbPath.BrowseType = Jalnora.ReverseEngineering.Config.BrowseTypes.Folder;
			this.kbPath.ButtonVisible = true;
			this.kbPath.ConcatenatePaths = false;
			this.kbPath.ControlType = Jalnora.ReverseEngineering.Config.ControlTypes.MRUComboBox;
			this.kbPath.DialogTitle = "Select a knowledge base folder";
			this.kbPath.Editable = true;
			this.kbPath.Filter = "";
			this.kbPath.LabelText = "";
			this.kbPath.Location = new System.Drawing.Point(400, 20);
			this.kbPath.Name = "kbPath";
			this.kbPath.NumericInput = false;
			this.kbPath.PasswordChar = '\0';
			this.kbPath.Size = new System.Drawing.Size(168, 24);
			this.kbPath.TabIndex = 19;
			// 
			// FirstPage
			// 
			this.Controls.Add(this.dbConnectionControl1);
			this.Controls.Add(this.pathControls);
			this.Name = "FirstPage";
			this.Size = new System.Drawing.Size(728, 480);
			((System.ComponentModel.ISupportInitialize)(this.server)).EndInit();
			this.pathControls.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public override void FinishStep()
		{
			// Control values are copied into connInfo before the event is raised, so Step2Finished
			// sees the current entries.
			this.connInfo.ControlsToProperties();
			this.connInfo.PropertiesToObject();
			DoStepFinished();
		}

		public override void DoStepFinished()
		{
			// Without a subscriber the event is skipped silently.
			if (this.stepFinished != null)
				this.stepFinished(this, new StepFinishedEventArgs(GetEventData()));
		}

		private ArrayList GetEventData()
		{
			// The order of items is the contract read by index in DVGWizard.Step1Finished; an
			// unchecked option adds an empty string in place of its path.
			ArrayList result				= new ArrayList(); 
			result.Add(checkMData.Checked);
			result.Add(checkKB.Checked);
			if (checkMData.Checked)			
				result.Add(metadataPath.Text.Trim());
			else
				result.Add("");
			if (checkKB.Checked)
				result.Add(kbPath.Text.Trim());
			else
				result.Add("");

			return result;
		}

		private void LoadRecentFiles()
		{
			// Only the first recent connection is loaded into the connection control, while all
			// recent metadata files and KB folders become choices.
			if (Core.DVGSystemClass.Instance.FilesManager.RecentConnections.Count > 0)
			{
				this.dbConnectionControl1.LoadFromFile(Core.DVGSystemClass.Instance.FilesManager.RecentConnections[0].ToString());
			}

			foreach (string mdataFile in Core.DVGSystemClass.Instance.FilesManager.RecentMetadatas)
			{
				this.metadataPath.AddItem(mdataFile);
			}

			foreach (string kbFolder in Core.DVGSystemClass.Instance.FilesManager.RecentKBases)
			{
				this.kbPath.AddItem(kbFolder);
			}
		}

		#region Event Handlers

		private void checkMData_CheckedChanged(object sender, System.EventArgs e)
		{
			EnableDisableControls();
		}

		private void checkKB_CheckedChanged(object sender, System.EventArgs e)
		{
			EnableDisableControls();
		}

		private void EnableDisableControls()
		{
			// Each path editor is enabled only while its checkbox is checked.
			metadataPath.Enabled		= checkMData.Checked;
			kbPath.Enabled				= checkKB.Checked;
		}
		#endregion

	}
}
