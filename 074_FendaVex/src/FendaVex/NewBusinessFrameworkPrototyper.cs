/*
 * Main window of a desktop tool that loads a business framework assembly, shows its objects in a
 * docked tree and opens each one in a tabbed MDI child form. Reload turns a file path or assembly
 * name into a BusinessFramework, fills the hidden list view and the tree through LoadItems, and
 * keeps a recent files menu of at most ten entries that the Load and Closing handlers restore and
 * save with the window settings. RunWorkWith and RunBrowser either reuse a matching open tab or
 * create a new child and reveal the right-hand task pane. Selecting a tab lets that child fill the
 * shared explorer bar, and explorer bar events are forwarded back to it. SetConfig and Logout
 * share the authorization configuration path kept in AuthorizationManager, and the recording
 * commands collect test definitions into one shared generator.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using Vallevan.Metadata;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinToolbars;
using Vallevan.ActionLogger;
using Log=Vallevan.ActionLogger.Logger;

namespace FendaVex
{
	public class NewBusinessFrameworkPrototyper : System.Windows.Forms.Form
	{
		/// <summary>
		/// Orders list view rows by the text of a single subitem column; descending order swaps the
		/// two operands instead of negating the result.
		/// </summary>
		public class CustomerListViewItemSorter : System.Collections.IComparer
		{
			SortOrder order;
			int column;

			public CustomerListViewItemSorter(SortOrder order, int column)
			{
				this.order = order;
				this.column = column;
			}

			/// <summary>
			/// Both arguments must be ListViewItem instances with more than column subitems.
			/// Example: with column 1 holding "Alpha" and "Beta", ascending returns a negative
			/// value for (Alpha, Beta) and descending returns a positive one.
			/// </summary>
			public int Compare(object x, object y)
			{
				String itemA = ((ListViewItem)x).SubItems[column].Text;
				String itemB = ((ListViewItem)y).SubItems[column].Text;

				if (order == SortOrder.Ascending)
					return itemA.CompareTo(itemB);
				else
					return itemB.CompareTo(itemA);
			}
		}

		#region attributes

		/// <summary>
		/// Created hidden in InitializeComponent, yet Reload still fills it and the context menu
		/// handlers read the selected object from it.
		/// </summary>
		System.Windows.Forms.ListView listView1;
		System.Windows.Forms.ColumnHeader headerName;
		System.Windows.Forms.ColumnHeader headerDescription;
		private System.Windows.Forms.ContextMenu contextMenuBC;
		private System.Windows.Forms.ContextMenu contextMenuDP;
		private System.Windows.Forms.ImageList imageList1;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuItem menuItemBC_WorkWith;
		private System.Windows.Forms.MenuItem menuItemBC_Explore;
		private System.Windows.Forms.MenuItem menuItemDP_Browse;
		/// <summary>
		/// Null until a Reload succeeds; it is replaced only when the new assembly is recognized as
		/// a framework, so a rejected assembly leaves the previous framework loaded.
		/// </summary>
		private BusinessFramework framework;
		/// <summary>
		/// Recently opened framework paths, oldest first; Reload caps it at ten and the Closing
		/// handler hands it to mySetting for saving.
		/// </summary>
		private ArrayList recentFiles = new ArrayList();
		/// <summary>
		/// Code run from the constructor sees this default instance; the Load event later replaces
		/// it with the stored settings.
		/// </summary>
		private PrototyperSetting mySetting = new PrototyperSetting();

		private System.Windows.Forms.ColumnHeader headerType;
		private Infragistics.Win.UltraWinTabbedMdi.UltraTabbedMdiManager ultraTabbedMdiManager1;
		private Infragistics.Win.UltraWinDock.UltraDockManager ultraDockManager1;
		private Infragistics.Win.UltraWinDock.UnpinnedTabArea _NewBusinessFrameworkPrototyperUnpinnedTabAreaLeft;
		private Infragistics.Win.UltraWinDock.UnpinnedTabArea _NewBusinessFrameworkPrototyperUnpinnedTabAreaRight;
		private Infragistics.Win.UltraWinDock.UnpinnedTabArea _NewBusinessFrameworkPrototyperUnpinnedTabAreaTop;
		private Infragistics.Win.UltraWinDock.UnpinnedTabArea _NewBusinessFrameworkPrototyperUnpinnedTabAreaBottom;
		private Infragistics.Win.UltraWinDock.AutoHideControl _NewBusinessFrameworkPrototyperAutoHideControl;
		private System.Windows.Forms.Splitter splitter1;
		private Infragistics.Win.UltraWinTree.UltraTree ultraTree1;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Bottom;
		private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar ultraExplorerBar1;
        private ImageList imageListExplorerbar;
		/// <summary>
		/// Right-hand dock area holding the task explorer bar; LoadDockManager creates it closed
		/// and RunWorkWith or RunBrowser shows it when they open a new child.
		/// </summary>
		private Infragistics.Win.UltraWinDock.DockAreaPane dapRigth;
		private Infragistics.Win.UltraWinDock.DockAreaPane dapLeft;
		/// <summary>
		/// Accumulates recorded test definitions across recordings; its TestCount decides whether
		/// the generate and save commands are enabled.
		/// </summary>
		private UnitTestGeneratorUI m_UnitTestGenerator = new UnitTestGeneratorUI();
		/// <summary>
		/// Definition being filled while recording: StartRecord creates it and gives it to the
		/// logger, EndRecord hands it to the generator.
		/// </summary>
		private TestDefinition m_CurrentUnitTestDefinition;

		#endregion attributes

		#region Accessors

		public BusinessFramework Framework 
		{
			get
            {
				return framework;
			}
		}

		#endregion Accesors

		#region Constructor & main

		/// <summary>
		/// Builds the controls, docks them, parses the command line, optionally loads a framework
		/// and its configuration, then syncs the recording menu state.
		/// </summary>
		public NewBusinessFrameworkPrototyper(string[] args)
		{
            Application.EnableVisualStyles();

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// LoadDockManager moves the tree and explorer bar created by InitializeComponent into
			// dock panes, so it has to run after it.
			LoadDockManager();
			
			ValleVan.Tools.PrototyperStub.PrototyperCommandLine cmdLine = new 
			ValleVan.Tools.PrototyperStub.PrototyperCommandLine();
			// A usage error only shows the usage text; construction continues with whatever values
			// the parser holds.
			try
			{
				cmdLine.Parse(args);
			}
			catch(Vallevan.Utilities.CommandLineParser.UsageException e)
			{
				MessageBox.Show(cmdLine.GetUsage(e.Message));
			}
			
			string config = cmdLine.config; //config file
			string bf = cmdLine.businessFramework; //BF
			
			// Any argument at all triggers a load attempt with the businessFramework value.
			if (args.Length > 0)
			{
				Reload(bf);
			}

			// The configuration is applied only when Reload produced a framework, since SetConfig
			// reads types from it.
			if (framework != null)
			{
				SetConfig(config);
			}
			
			// Disables End Record and the test commands at startup, as nothing is recording and no
			// tests are collected yet.
			this.SetActionRecordingMenuState();
		}


		[STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
			AppDomain currentDomain = AppDomain.CurrentDomain;
			// With the WindowsPrincipal policy, threads in this domain get the logged-on Windows
			// user as their current principal.
			currentDomain.SetPrincipalPolicy(
				System.Security.Principal.PrincipalPolicy.WindowsPrincipal);
			// The resolver is attached before the form is created, so assemblies that fail normal
			// binding while the form or a loaded framework runs are looked up next to the
			// executable.
			currentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
			Application.Run(new NewBusinessFrameworkPrototyper(args));
		}

		/// <summary>
		/// Resolved assemblies keyed by full file path, so each file is passed to Assembly.LoadFrom
		/// at most once per process.
		/// </summary>
		static Hashtable assemblies = new Hashtable();

		static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args) 
		{
			String assemblyName = args.Name;
			String[] nameParts = assemblyName.Split(new Char[1]{','});
			assemblyName = nameParts[0];
			System.IO.FileInfo fi = new System.IO.FileInfo(Application.ExecutablePath);
			String assemblyFilename = System.IO.Path.Combine(fi.Directory.FullName,
				assemblyName + ".dll");
			if(System.IO.File.Exists(assemblyFilename)) 
			{
				Assembly dll = (Assembly)assemblies[assemblyFilename];
				if (dll==null)
				{
					dll = Assembly.LoadFrom(assemblyFilename);
					assemblies.Add(assemblyFilename, dll);
				}
				return dll;
			} 
			else 
			{
				// Returning null lets the runtime report the binding failure as it would without
				// the handler.
				return null;
			}
		}

		#endregion Constructor & main
		#region Methods
		/// <summary>
		/// Publishes the framework to AuthorizationManager and, when permission-based authorization
		/// is switched on in the application settings, records the chosen configuration file and
		/// may ask the user to log in.
		/// </summary>
		void SetConfig(String config)
		{
			// Adding the config file 
			if (framework!=null) 
			{
				Vallevan.Designer.AuthorizationManager.framework = framework;
				// Reset first, so the stored path stays empty unless the permission check below
				// passes.
				Vallevan.Designer.AuthorizationManager.config = "";
				// Only frameworks exposing an EnterpriseLibrary type go further; others keep an
				// empty configuration path.
				Type enterpriseLibraryConfigurationController = framework.GetFrameworkObjectType("EnterpriseLibrary");
				if (enterpriseLibraryConfigurationController!=null) 
				{
					FieldInfo fieldInfo = 
						enterpriseLibraryConfigurationController.GetField("Instance");
					// Reading the static Instance field through reflection makes the runtime run
					// that type's static initialization before the settings are checked.
					object temp = fieldInfo.GetValue(null);
					// The comparison ignores case, so "true", "True" and "TRUE" all enable the
					// path.
					if (System.Configuration.ConfigurationManager.AppSettings["Vallevan.EnablePermissionBasedAuthorization"]!=null &&
						string.Compare(System.Configuration.ConfigurationManager.AppSettings["Vallevan.EnablePermissionBasedAuthorization"],"true",true)==0) 
					{
						Vallevan.Designer.AuthorizationManager.config = config;
						// Provider type "1" shows the login dialog modally, so SetConfig does not
						// return until it is closed.
						if (System.Configuration.ConfigurationManager.AppSettings["Vallevan.AuthenticationProviderType"]=="1") 
						{
							// default login form
							Vallevan.WinHelper.Login form = new Vallevan.WinHelper.Login();
							form.ShowDialog();
						} 
					}
				}
			}
		}

		/// <summary>
		/// Lets the user pick a .config file and applies it through SetConfig; cancelling leaves
		/// the current configuration untouched.
		/// </summary>
		void ChangeConfig()
		{
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.AddExtension = true;
			dialog.Title = "Select Enterprise Library Configuration File";
			dialog.Filter = "Config file (*.config)|*.config";
			dialog.DefaultExt = "config";

			if (dialog.ShowDialog(this) == DialogResult.OK) 
			{
				SetConfig(dialog.FileName);
			}
		}

		#endregion
		#region Windows Form

		#region Dispose
		
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion Dispose

		#region InitializeComponent
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewBusinessFrameworkPrototyper));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTree.UltraTreeColumnSet ultraTreeColumnSet1 = new Infragistics.Win.UltraWinTree.UltraTreeColumnSet();
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("MainMenu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("File");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Action");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Enterprise Library");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Window");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool5 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Help");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool File = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("File");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool86 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Open");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool87 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Logout");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool buttonTool83 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Recent Files");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool88 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool Window = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Window");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool84 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Show All");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool89 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close All Documents");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool Help = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Help");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool90 = new Infragistics.Win.UltraWinToolbars.ButtonTool("About");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool93 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Open");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool96 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool99 = new Infragistics.Win.UltraWinToolbars.ButtonTool("About");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool108 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cascade");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool109 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Tile Horizontal");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool buttonTool97 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Recent Files");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool100 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close All Documents");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool101 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Show All");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool102 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Show Objects");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool104 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Start Record");
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool106 = new Infragistics.Win.UltraWinToolbars.ButtonTool("End Record");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool buttonTool86_1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Action");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool104_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Start Record");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool106_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("End Record");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool107 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GenerateTests");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool107_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveTests");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool107_2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("LoadTests");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool107_3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Configuration");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool107_4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GenerateTests");
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool107_5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Configuration");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool107_6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveTests");
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool107_7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("LoadTests");
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool buttonTool106_2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Enterprise Library");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool86_2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ChangeConfig");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool81 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ChangeConfig");
            Infragistics.Win.UltraWinToolbars.ButtonTool Logout = new Infragistics.Win.UltraWinToolbars.ButtonTool("Logout");
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.listView1 = new System.Windows.Forms.ListView();
            this.headerName = new System.Windows.Forms.ColumnHeader();
            this.headerDescription = new System.Windows.Forms.ColumnHeader();
            this.headerType = new System.Windows.Forms.ColumnHeader();
            this.contextMenuBC = new System.Windows.Forms.ContextMenu();
            this.menuItemBC_WorkWith = new System.Windows.Forms.MenuItem();
            this.menuItemBC_Explore = new System.Windows.Forms.MenuItem();
            this.contextMenuDP = new System.Windows.Forms.ContextMenu();
            this.menuItemDP_Browse = new System.Windows.Forms.MenuItem();
            this.ultraTabbedMdiManager1 = new Infragistics.Win.UltraWinTabbedMdi.UltraTabbedMdiManager(this.components);
            this.ultraDockManager1 = new Infragistics.Win.UltraWinDock.UltraDockManager(this.components);
            this._NewBusinessFrameworkPrototyperUnpinnedTabAreaLeft = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._NewBusinessFrameworkPrototyperUnpinnedTabAreaRight = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._NewBusinessFrameworkPrototyperUnpinnedTabAreaTop = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._NewBusinessFrameworkPrototyperUnpinnedTabAreaBottom = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._NewBusinessFrameworkPrototyperAutoHideControl = new Infragistics.Win.UltraWinDock.AutoHideControl();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.ultraTree1 = new Infragistics.Win.UltraWinTree.UltraTree();
            this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraExplorerBar1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
            this.imageListExplorerbar = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabbedMdiManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraDockManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTree1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExplorerBar1)).BeginInit();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "trn.ico");
            this.imageList1.Images.SetKeyName(1, "dataprovider.ico");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "");
            this.imageList1.Images.SetKeyName(4, "");
            this.imageList1.Images.SetKeyName(5, "");
            this.imageList1.Images.SetKeyName(6, "");
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.headerName,
            this.headerDescription,
            this.headerType});
            this.listView1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.listView1.FullRowSelect = true;
            this.listView1.Location = new System.Drawing.Point(328, 40);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(120, 280);
            this.listView1.SmallImageList = this.imageList1;
            this.listView1.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listView1.TabIndex = 1;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.SmallIcon;
            this.listView1.Visible = false;
            this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            this.listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView1_ColumnClick);
            // 
            // headerName
            // 
            this.headerName.Text = "Name";
            this.headerName.Width = 135;
            // 
            // headerDescription
            // 
            this.headerDescription.Text = "Description";
            this.headerDescription.Width = 150;
            // 
            // headerType
            // 
            this.headerType.Text = "Type";
            this.headerType.Width = 120;
            // 
            // contextMenuBC
            // 
            this.contextMenuBC.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemBC_WorkWith});
            // 
            // menuItemBC_WorkWith
            // 
            this.menuItemBC_WorkWith.Index = 0;
            this.menuItemBC_WorkWith.Text = "Work with ...";
            this.menuItemBC_WorkWith.Click += new System.EventHandler(this.menuItemBC_WorkWith_Click);
            // 
            // menuItemBC_Explore
            // 
            this.menuItemBC_Explore.Index = -1;
            this.menuItemBC_Explore.Text = "Explore ...";
            this.menuItemBC_Explore.Click += new System.EventHandler(this.menuItemBC_Explore_Click);
            // 
            // contextMenuDP
            // 
            this.contextMenuDP.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemDP_Browse});
            // 
            // menuItemDP_Browse
            // 
            this.menuItemDP_Browse.Index = 0;
            this.menuItemDP_Browse.Text = "Browse ...";
            this.menuItemDP_Browse.Click += new System.EventHandler(this.menuItemDP_Browse_Click);
            // 
            // ultraTabbedMdiManager1
            // 
            this.ultraTabbedMdiManager1.MdiParent = this;
			this.ultraTabbedMdiManager1.SupportThemes = false;
            appearance1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance1.FontData.BoldAsString = "True";
            this.ultraTabbedMdiManager1.TabSettings.ActiveTabAppearance = appearance1;
            this.ultraTabbedMdiManager1.TabSelected += new Infragistics.Win.UltraWinTabbedMdi.MdiTabEventHandler(this.ultraTabbedMdiManager1_TabSelected);
            // 
            // ultraDockManager1
            // 
            this.ultraDockManager1.HostControl = this;
            this.ultraDockManager1.ShowCloseButton = false;
            // 
            // _NewBusinessFrameworkPrototyperUnpinnedTabAreaLeft
            // 
            this._NewBusinessFrameworkPrototyperUnpinnedTabAreaLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this._NewBusinessFrameworkPrototyperUnpinnedTabAreaLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._NewBusinessFrameworkPrototyperUnpinnedTabAreaLeft.Location = new System.Drawing.Point(0, 23);
            this._NewBusinessFrameworkPrototyperUnpinnedTabAreaLeft.Name = "_NewBusinessFrameworkPrototyperUnpinnedTabAreaLeft";
            this._NewBusinessFrameworkPrototyperUnpinnedTabAreaLeft.Owner = this.ultraDockManager1;
            this._NewBusinessFrameworkPrototyperUnpinnedTabAreaLeft.Size = new System.Drawing.Size(0, 498);
            this._NewBusinessFrameworkPrototyperUnpinnedTabAreaLeft.TabIndex = 5;
            // 
            // _NewBusinessFrameworkPrototyperUnpinnedTabAreaRight
            // 
            this._NewBusinessFrameworkPrototyperUnpinnedTabAreaRight.Dock = System.Windows.Forms.DockStyle.Right;
            this._NewBusinessFrameworkPrototyperUnpinnedTabAreaRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._NewBusinessFrameworkPrototyperUnpinnedTabAreaRight.Location = new System.Drawing.Point(832, 23);
            this._NewBusinessFrameworkPrototyperUnpinnedTabAreaRight.Name = "_NewBusinessFrameworkPrototyperUnpinnedTabAreaRight";
            this._NewBusinessFrameworkPrototyperUnpinnedTabAreaRight.Owner = this.ultraDockManager1;
            this._NewBusinessFrameworkPrototyperUnpinnedTabAreaRight.Size = new System.Drawing.Size(0, 498);
            this._NewBusinessFrameworkPrototyperUnpinnedTabAreaRight.TabIndex = 6;
            // 
            // _NewBusinessFrameworkPrototyperUnpinnedTabAreaTop
            // 
            this._NewBusinessFrameworkPrototyperUnpinnedTabAreaTop.Dock = System.Windows.Forms.DockStyle.Top;
            this._NewBusinessFrameworkPrototyperUnpinnedTabAreaTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._NewBusinessFrameworkPrototyperUnpinnedTabAreaTop.Location = new System.Drawing.Point(0, 23);
            this._NewBusinessFrameworkPrototyperUnpinnedTabAreaTop.Name = "_NewBusinessFrameworkPrototyperUnpinnedTabAreaTop";
            this._NewBusinessFrameworkPrototyperUnpinnedTabAreaTop.Owner = this.ultraDockManager1;
            this._NewBusinessFrameworkPrototyperUnpinnedTabAreaTop.Size = new System.Drawing.Size(832, 0);
            this._NewBusinessFrameworkPrototyperUnpinnedTabAreaTop.TabIndex = 7;
            // 
            // _NewBusinessFrameworkPrototyperUnpinnedTabAreaBottom
            // 
            this._NewBusinessFrameworkPrototyperUnpinnedTabAreaBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._NewBusinessFrameworkPrototyperUnpinnedTabAreaBottom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._NewBusinessFrameworkPrototyperUnpinnedTabAreaBottom.Location = new System.Drawing.Point(0, 521);
            this._NewBusinessFrameworkPrototyperUnpinnedTabAreaBottom.Name = "_NewBusinessFrameworkPrototyperUnpinnedTabAreaBottom";
            this._NewBusinessFrameworkPrototyperUnpinnedTabAreaBottom.Owner = this.ultraDockManager1;
            this._NewBusinessFrameworkPrototyperUnpinnedTabAreaBottom.Size = new System.Drawing.Size(832, 0);
            this._NewBusinessFrameworkPrototyperUnpinnedTabAreaBottom.TabIndex = 8;
            // 
            // _NewBusinessFrameworkPrototyperAutoHideControl
            // 
            this._NewBusinessFrameworkPrototyperAutoHideControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._NewBusinessFrameworkPrototyperAutoHideControl.Location = new System.Drawing.Point(0, 0);
            this._NewBusinessFrameworkPrototyperAutoHideControl.Name = "_NewBusinessFrameworkPrototyperAutoHideControl";
            this._NewBusinessFrameworkPrototyperAutoHideControl.Owner = this.ultraDockManager1;
            this._NewBusinessFrameworkPrototyperAutoHideControl.Size = new System.Drawing.Size(0, 0);
            this._NewBusinessFrameworkPrototyperAutoHideControl.TabIndex = 9;
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(0, 23);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 498);
            this.splitter1.TabIndex = 10;
            this.splitter1.TabStop = false;
            // 
            // ultraTree1
            // 
            this.ultraTree1.ColumnSettings.RootColumnSet = ultraTreeColumnSet1;
            this.ultraTree1.ImageList = this.imageList1;
            this.ultraTree1.Location = new System.Drawing.Point(88, 56);
            this.ultraTree1.Name = "ultraTree1";
            this.ultraTree1.Size = new System.Drawing.Size(192, 312);
            this.ultraTree1.TabIndex = 12;
            // 
            // ultraToolbarsManager1
            // 
            this.ultraToolbarsManager1.DesignerFlags = 1;
            this.ultraToolbarsManager1.DockWithinContainer = this;
            this.ultraToolbarsManager1.LockToolbars = true;
            this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
            this.ultraToolbarsManager1.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.OfficeXP;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            ultraToolbar1.IsMainMenuBar = true;
            ultraToolbar1.Text = "MainMenu";
            ultraToolbar1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool1,
            popupMenuTool2,
            popupMenuTool3,
            popupMenuTool4,
            popupMenuTool5});
            this.ultraToolbarsManager1.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
            File.SharedProps.Caption = "&File";
            File.SharedProps.CustomizerCaption = "File";
            File.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool86,
            buttonTool87,
            buttonTool83,
            buttonTool88});
            Window.SharedProps.Caption = "&Window";
            Window.SharedProps.CustomizerCaption = "Window";
            buttonTool89.InstanceProps.IsFirstInGroup = true;
            Window.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool84,
            buttonTool89});
            Help.SharedProps.Caption = "&Help";
            Help.SharedProps.CustomizerCaption = "Help";
            Help.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool90});
            appearance5.Image = ((object)(resources.GetObject("appearance1.Image")));
            buttonTool93.SharedProps.AppearancesSmall.Appearance = appearance5;
            buttonTool93.SharedProps.Caption = "&Open";
            buttonTool93.SharedProps.CustomizerCaption = "Open";
            buttonTool96.SharedProps.Caption = "&Exit";
            buttonTool96.SharedProps.CustomizerCaption = "Exit";
            buttonTool99.SharedProps.Caption = "&About";
            buttonTool99.SharedProps.CustomizerCaption = "About";
            buttonTool108.SharedProps.Caption = "&Cascade";
            buttonTool108.SharedProps.CustomizerCaption = "Cascade";
            buttonTool109.SharedProps.Caption = "&Tile Horizontal";
            buttonTool109.SharedProps.CustomizerCaption = "Title Horizontal";
            buttonTool97.SharedProps.Caption = "&Recent Files";
            buttonTool97.SharedProps.CustomizerCaption = "Recent Files";
            buttonTool100.SharedProps.Caption = "&Close All Documents";
            buttonTool100.SharedProps.CustomizerCaption = "Close All Documents";
            buttonTool101.SharedProps.Caption = "&Show All Bars";
            buttonTool101.SharedProps.CustomizerCaption = "&Show All";
            buttonTool102.SharedProps.Caption = "Show &Objects";
            buttonTool102.SharedProps.CustomizerCaption = "Show &Explorer";
            appearance14.Image = ((object)(resources.GetObject("appearance2.Image")));
            buttonTool104.SharedProps.AppearancesSmall.Appearance = appearance14;
            buttonTool104.SharedProps.Caption = "&Start Recording";
            buttonTool104.SharedProps.CustomizerCaption = "Start Record";
            appearance15.Image = ((object)(resources.GetObject("appearance3.Image")));
            buttonTool106.SharedProps.AppearancesSmall.Appearance = appearance15;
            buttonTool106.SharedProps.Caption = "&End Recording";
            buttonTool106.SharedProps.CustomizerCaption = "End Record";
            buttonTool86_1.SharedProps.Caption = "&Unit Testing";
            buttonTool86_1.SharedProps.CustomizerCaption = "Action";
            buttonTool86_1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool104_1,
            buttonTool106_1,
            buttonTool107,
            buttonTool107_1,
            buttonTool107_2,
            buttonTool107_3});
            appearance16.Image = ((object)(resources.GetObject("appearance4.Image")));
            buttonTool107_4.SharedProps.AppearancesSmall.Appearance = appearance16;
            buttonTool107_4.SharedProps.Caption = "&Generate Tests";
            buttonTool107_5.SharedProps.Caption = "&Configuration";
            appearance17.Image = ((object)(resources.GetObject("appearance5.Image")));
            buttonTool107_6.SharedProps.AppearancesSmall.Appearance = appearance17;
            buttonTool107_6.SharedProps.Caption = "&Save Tests";
            appearance18.Image = ((object)(resources.GetObject("appearance6.Image")));
            buttonTool107_7.SharedProps.AppearancesSmall.Appearance = appearance18;
            buttonTool107_7.SharedProps.Caption = "&Load Tests";
            buttonTool106_2.SharedProps.Caption = "&Enterprise Library";
            buttonTool106_2.SharedProps.CustomizerCaption = "Enterprise Library";
            buttonTool106_2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool86_2});
            buttonTool81.SharedProps.Caption = "&Change Config";
            buttonTool81.SharedProps.CustomizerCaption = "Change Config";
            Logout.SharedProps.Caption = "&Logout";
            Logout.SharedProps.CustomizerCaption = "Logout";
            this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            File,
            Window,
            Help,
            buttonTool93,
            buttonTool96,
            buttonTool99,
            buttonTool108,
            buttonTool109,
            buttonTool97,
            buttonTool100,
            buttonTool101,
            buttonTool102,
            buttonTool104,
            buttonTool106,
            buttonTool86_1,
            buttonTool107_4,
            buttonTool107_5,
            buttonTool107_6,
            buttonTool107_7,
            buttonTool106_2,
            buttonTool81,
            Logout});
            this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
            // 
            // _NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Left
            // 
            this._NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(158)), ((System.Byte)(190)), ((System.Byte)(245)));
            this._NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 23);
            this._NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Left.Name = "_NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Left";
            this._NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 498);
            this._NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Right
            // 
            this._NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(158)), ((System.Byte)(190)), ((System.Byte)(245)));
            this._NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(832, 23);
            this._NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Right.Name = "_NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Right";
            this._NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 498);
            this._NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Top
            // 
            this._NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(158)), ((System.Byte)(190)), ((System.Byte)(245)));
            this._NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Top.Name = "_NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Top";
            this._NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(832, 23);
            this._NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Bottom
            // 
            this._NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(158)), ((System.Byte)(190)), ((System.Byte)(245)));
            this._NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 521);
            this._NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Bottom.Name = "_NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Bottom";
            this._NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(832, 0);
            this._NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // ultraExplorerBar1
            // 
            this.ultraExplorerBar1.ImageListLarge = this.imageListExplorerbar;
            this.ultraExplorerBar1.ImageListSmall = this.imageListExplorerbar;
            this.ultraExplorerBar1.Location = new System.Drawing.Point(472, 48);
            this.ultraExplorerBar1.Name = "ultraExplorerBar1";
            this.ultraExplorerBar1.Size = new System.Drawing.Size(192, 280);
            this.ultraExplorerBar1.TabIndex = 18;
            this.ultraExplorerBar1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ultraExplorerBar1_MouseDown);
            this.ultraExplorerBar1.ItemClick += new Infragistics.Win.UltraWinExplorerBar.ItemClickEventHandler(this.ultraExplorerBar1_ItemClick);
            this.ultraExplorerBar1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ultraExplorerBar1_KeyDown);
            this.ultraExplorerBar1.ItemCheckStateChanged += new Infragistics.Win.UltraWinExplorerBar.ItemCheckStateChangedEventHandler(this.ultraExplorerBar1_ItemCheckStateChanged);
            // 
            // imageListExplorerbar
            // 
            this.imageListExplorerbar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListExplorerbar.ImageStream")));
            this.imageListExplorerbar.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListExplorerbar.Images.SetKeyName(0, "");
            this.imageListExplorerbar.Images.SetKeyName(1, "");
            this.imageListExplorerbar.Images.SetKeyName(2, "");
            this.imageListExplorerbar.Images.SetKeyName(3, "");
            this.imageListExplorerbar.Images.SetKeyName(4, "");
            this.imageListExplorerbar.Images.SetKeyName(5, "");
            this.imageListExplorerbar.Images.SetKeyName(6, "");
            this.imageListExplorerbar.Images.SetKeyName(7, "");
            this.imageListExplorerbar.Images.SetKeyName(8, "");
            this.imageListExplorerbar.Images.SetKeyName(9, "");
            this.imageListExplorerbar.Images.SetKeyName(10, "");
            this.imageListExplorerbar.Images.SetKeyName(11, "trn.ico");
            this.imageListExplorerbar.Images.SetKeyName(12, "");
            this.imageListExplorerbar.Images.SetKeyName(13, "");
            this.imageListExplorerbar.Images.SetKeyName(14, "");
            this.imageListExplorerbar.Images.SetKeyName(15, "");
            this.imageListExplorerbar.Images.SetKeyName(16, "");
            // 
            // NewBusinessFrameworkPrototyper
            // 
            this.AllowDrop = true;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(832, 521);
            this.Controls.Add(this._NewBusinessFrameworkPrototyperAutoHideControl);
            this.Controls.Add(this.ultraExplorerBar1);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.ultraTree1);
            this.Controls.Add(this._NewBusinessFrameworkPrototyperUnpinnedTabAreaTop);
            this.Controls.Add(this._NewBusinessFrameworkPrototyperUnpinnedTabAreaBottom);
            this.Controls.Add(this._NewBusinessFrameworkPrototyperUnpinnedTabAreaLeft);
            this.Controls.Add(this._NewBusinessFrameworkPrototyperUnpinnedTabAreaRight);
            this.Controls.Add(this._NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._NewBusinessFrameworkPrototyper_Toolbars_Dock_Area_Bottom);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.Name = "NewBusinessFrameworkPrototyper";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ValleVan Business Framework Prototyper";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.BusinessFrameworkPrototyper_Closing);
            this.Load += new System.EventHandler(this.BusinessFrameworkPrototyper_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabbedMdiManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraDockManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTree1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExplorerBar1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion InitializeComponent
		#endregion

		#region RunWorkWith, RunBrowser

		/// <summary>
		/// Opens the work-with form for a business component, or focuses and refreshes an already
		/// open one for the same data set.
		/// </summary>
		private void RunWorkWith(FrameworkObject fo)
		{
            Cursor backCursor = this.Cursor;
			this.Cursor = Cursors.WaitCursor;

			// Only tabs in the active tab's group are searched; with no active tab a new form is
			// always created.
			if (ultraTabbedMdiManager1.ActiveTab!=null)
			{
				foreach(Infragistics.Win.UltraWinTabbedMdi.MdiTab mdiTab in ultraTabbedMdiManager1.ActiveTab.TabGroup.Tabs)
				{
					if (mdiTab.Form is Vallevan.Designer.FormWorkWithGeneric) 
					{
						Vallevan.Designer.FormWorkWithGeneric mdichild
							= (Vallevan.Designer.FormWorkWithGeneric)mdiTab.Form;
						// Forms are matched by DataSetName, and a match is refreshed with FillData
						// before the method returns early.
						if (mdichild.frameworkObject.DataSetName == fo.DataSetName) 
						{
							mdichild.Focus();
							mdichild.FillData();

							this.Cursor = backCursor;

							Activate();
							return;
						}
					}
				}				
			}

			// A new child always reveals the task pane that LoadDockManager created closed.
			dapRigth.Show();

	        // The current test settings go to the child, so forms opened before the Load event use
	        // the default settings object.
	        Vallevan.Designer.FormWorkWithGeneric form = new Vallevan.Designer.FormWorkWithGeneric(fo,false,false, mySetting.TestSettings);
			form.MdiParent = this;
			form.Show();
			this.Cursor = backCursor;

			Activate();
		}

		/// <summary>
		/// Same lookup as RunWorkWith for provider forms, except that an existing match is only
		/// focused, not refreshed.
		/// </summary>
		private void RunBrowser(FrameworkObject fo)
		{
            Cursor backCursor = this.Cursor;
			this.Cursor = Cursors.WaitCursor;

			if (ultraTabbedMdiManager1.ActiveTab!=null)
			{
				foreach(Infragistics.Win.UltraWinTabbedMdi.MdiTab mdiTab in ultraTabbedMdiManager1.ActiveTab.TabGroup.Tabs)
				{
					if (mdiTab.Form is Vallevan.Designer.FormProviderGeneric) 
					{
						Vallevan.Designer.FormProviderGeneric mdichild
							= (Vallevan.Designer.FormProviderGeneric)mdiTab.Form;
						if (mdichild.frameworkObject.DataSetName == fo.DataSetName) 
						{
							mdichild.Focus();

							this.Cursor = backCursor;

							Activate();
							return;
						}
					}
				}
			}

			dapRigth.Show();

			Vallevan.Designer.FormProviderGeneric form = new Vallevan.Designer.FormProviderGeneric(fo, mySetting.TestSettings);
			form.MdiParent = this;
			form.Show();
			this.Cursor = backCursor;

			Activate();
            this.Focus();
		}

		/// <summary>
		/// Only swaps the cursor and reactivates the window; it opens no form.
		/// </summary>
		private void RunExplore(FrameworkObject fo)
		{
            Cursor backCursor = this.Cursor;
			this.Cursor = Cursors.WaitCursor;

			this.Cursor = backCursor;

			Activate();
            this.Focus();

		}
		#endregion RunWorkWith, RunBrowser

		#region ListView events

		/// <summary>
		/// Picks the context menu for the selection: business components get the work-with menu,
		/// every other object type the browse menu, and no selection removes the menu so a right
		/// click shows nothing.
		/// </summary>
		private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListView itemSender = (ListView) sender;
			if ( itemSender.SelectedItems.Count == 0 ) 
			{
				itemSender.ContextMenu = null;
				return;
			}

			if ( ((FrameworkObject)itemSender.SelectedItems[0].Tag).ObjectTypeString.Equals("BusinessComponent") )
			{ 
				itemSender.ContextMenu = contextMenuBC;
			}
			else
			{
				itemSender.ContextMenu = contextMenuDP;
			}
		}

		/// <summary>
		/// Requires a selected item; with MultiSelect off, index 0 is the only possible selection.
		/// </summary>
		private FrameworkObject GetFrameworkObjectFromListView(ListView sender)
		{
			return (FrameworkObject) (sender.SelectedItems[0].Tag);
		}

		private void listView1_DoubleClick(object sender, System.EventArgs e)
		{
			FrameworkObject fo = GetFrameworkObjectFromListView((ListView)sender);
			// Any object type other than BusinessComponent goes to the browser form.
			if ( fo.ObjectType==ObjectType.BusinessComponent ) 
			{ 
				RunWorkWith(fo);
			}
			else
			{ 
				RunBrowser(fo);
			}
		}

		private void menuItemDP_Browse_Click(object sender, System.EventArgs e)
		{
			// The menu item's parent context menu records the control it was opened over, which is
			// the list view whose selection is read.
			RunBrowser(GetFrameworkObjectFromListView((ListView)((ContextMenu)((MenuItem) sender).Parent)
				.SourceControl));
		}

		private void menuItemBC_WorkWith_Click(object sender, System.EventArgs e)
		{
			RunWorkWith(GetFrameworkObjectFromListView((ListView)((ContextMenu)((MenuItem) sender).Parent)
				.SourceControl));
		}

		private void menuItemBC_Explore_Click(object sender, System.EventArgs e)
		{
			RunExplore(GetFrameworkObjectFromListView((ListView)((ContextMenu)((MenuItem) sender).Parent)
				.SourceControl));
		}

		#endregion ListView events

		#region Menu events

		/// <summary>
		/// Toggles the sort order and installs a sorter for the clicked column.
		/// </summary>
		private void listView1_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			ListView myList = (ListView) sender;
			// The order flips on every click whatever the column, so after an ascending sort on
			// Name, clicking Type sorts Type descending.
			myList.Sorting = myList.Sorting == SortOrder.Ascending ? 
				SortOrder.Descending : SortOrder.Ascending;

			// Call the sort method to manually sort.
			myList.ListViewItemSorter = new NewBusinessFrameworkPrototyper.CustomerListViewItemSorter(
				myList.Sorting,e.Column);
		}

		private void menuItemOpen_Click(object sender, System.EventArgs e)
		{
			OpenAssembly();
		}

		/// <summary>
		/// Any file may be chosen, as the dialog sets no filter; cancelling does nothing.
		/// </summary>
		void OpenAssembly()
		{
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.AddExtension = true;
			dialog.Title = "Select Business Framework Assembly";

			if (dialog.ShowDialog(this) == DialogResult.OK) 
			{
				Reload(dialog.FileName);
			}		
		}

		/// <summary>
		/// Closes all documents and shows the login dialog again, but only when a configuration
		/// path was recorded and that file enables permission-based authorization with provider
		/// type "1" and a non-empty provider.
		/// </summary>
		void Logout()
		{
			if (Vallevan.Designer.AuthorizationManager.config!=null &&
				Vallevan.Designer.AuthorizationManager.config!="") 
			{
				AppSettingsReader ar = new AppSettingsReader(Vallevan.Designer.AuthorizationManager.config);
				// Unlike SetConfig, only the exact spellings "True" and "true" are accepted here.
				if (ar.GetAppSettingValue("Vallevan.EnablePermissionBasedAuthorization")=="True" || 
					ar.GetAppSettingValue("Vallevan.EnablePermissionBasedAuthorization")=="true")
				{
					if (ar.GetAppSettingValue("Vallevan.AuthenticationProviderType")=="1" && 
						ar.GetAppSettingValue("Vallevan.AuthenticationProvider").Length>0) 
					{
						CloseAll();
						Vallevan.WinHelper.Login form = new Vallevan.WinHelper.Login();
						form.ShowDialog();
					}
				}
			}
		}

		/// <summary>
		/// Loads a framework either from an existing file path or, when no such file exists, from
		/// an assembly name, then refreshes the list view, the tree and AuthorizationManager.
		/// </summary>
		void Reload(string fileName)
		{
			// A value that is not an existing file is treated as an assembly name, such as one
			// passed on the command line.
			if (!System.IO.File.Exists(fileName)) 
			{
				string dump = "";
				try 
				{
					// LoadWithPartialName resolves a simple or partial display name through the
					// runtime's probing and the global assembly cache, returning null when nothing
					// matches.
					Assembly ass = Assembly.LoadWithPartialName(fileName);
					if (ass != null) 
					{
                        Cursor backCursor = this.Cursor;
                        this.Cursor = Cursors.WaitCursor;

                        BusinessFramework bFramework = null;
						try 
						{
							bFramework = new BusinessFramework(ass);
						}
						catch (Exception exc) 
						{
							MessageBox.Show(this, exc.Message, "ValleVan Prototyper", 
								MessageBoxButtons.OK,MessageBoxIcon.Error);
							return;
						}

						this.Cursor = backCursor;

						// These location details are kept for the outer catch, which appends them
						// to its error text if a later step throws.
						dump += " AssemblyPath: " + BusinessFramework.GetAssemblyPath(ass.CodeBase) +
							" CodeBase: " + ass.CodeBase + 
							" Location : " + ass.Location + 
							" FullName : " + ass.FullName;
						if (bFramework.IsVallevanBusinessFramework) 
						{
							// The list is cleared only after the assembly is confirmed as a
							// framework, so a rejected assembly keeps the old contents.
							listView1.Items.Clear();
							foreach (FrameworkObject fo in bFramework.ObjectCollection) 
							{
								// Subitems follow the header order Name, Description, Type; image
								// 0 marks business components and 1 every other object in
								// imageList1.
								ListViewItem item = new ListViewItem(
									new string[] {
										fo.ObjectName,
										fo.ObjectDescription,
										fo.ObjectTypeString
									}, 
									(fo.ObjectTypeString == "BusinessComponent" ? 0 : 1)
								);
								item.Tag = fo;
								listView1.Items.Add(item);
							}
							// The field is set before LoadItems because LoadItems reads the
							// framework from it.
							framework = bFramework;
							Vallevan.Designer.AuthorizationManager.framework = framework;
							LoadItems("WW", "Business Framework Objects");
						}
						else 
						{
							MessageBox.Show(this, "The assembly " + fileName + 
								" is not a ValleVan Business Framework", "ValleVan Prototyper", 
								MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
					else 
					{
						MessageBox.Show(this, "Assembly " + fileName + " not found. Base Directory: " +
							AppDomain.CurrentDomain.BaseDirectory, "ValleVan Prototyper", 
							MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
				}
				catch (Exception exc) 
				{
					MessageBox.Show(this, "Assembly " + fileName + " not found. " + exc.Message 
						+ exc.StackTrace + " " + dump, 
						"ValleVan Prototyper", MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
			}
			else 
			{
				Cursor backCursor = this.Cursor;
				this.Cursor = Cursors.WaitCursor;

				BusinessFramework bFramework = null;
				try 
				{
					bFramework = new BusinessFramework(fileName);
				}
				catch (Exception exc) 
				{
					MessageBox.Show(this, exc.Message, "ValleVan Prototyper", 
						MessageBoxButtons.OK,MessageBoxIcon.Error);
					return;
				}
				this.Cursor = backCursor;

				if (bFramework.IsVallevanBusinessFramework) 
				{
					listView1.Items.Clear();
					foreach (FrameworkObject fo in bFramework.ObjectCollection) 
					{
						ListViewItem item = new ListViewItem(
							new string[] {
								fo.ObjectName,
								fo.ObjectDescription,
								fo.ObjectTypeString
							}, 
							(fo.ObjectTypeString == "BusinessComponent" ? 0 : 1)
						);
						item.Tag = fo;
						listView1.Items.Add(item);
					}
					framework = bFramework;
					Vallevan.Designer.AuthorizationManager.framework = framework;
					LoadItems("WW", "Business Framework Objects");
					// Only this file-path branch records recent files, and a path already in the
					// list is not moved, so the list keeps first-open order.
					if (recentFiles.IndexOf(fileName) == -1) 
					{
						// I don't have it, so we have to add it
						PopupMenuTool recentFilesPopupMenu 
							= (PopupMenuTool)(((ultraToolbarsManager1.Toolbars["MainMenu"].Tools["File"] as PopupMenuTool).Tools["Recent Files"]));
						// Example: with ten paths stored, opening an eleventh drops the oldest
						// from both the list and the popup menu, which must hold the same order
						// for index 0 to match.
						if (recentFiles.Count >= 10) 
						{
							// remove the first one...
							recentFiles.RemoveAt(0);
							recentFilesPopupMenu.Tools.RemoveAt(0);
						}
						recentFiles.Add(fileName);
						// The tool key is the path itself, which lets recentFile_ToolClick pass
						// e.Tool.Key straight to Reload.
						ButtonTool tool = new ButtonTool(fileName);
						tool.SharedProps.Caption = fileName;
						tool.SharedProps.Tag = "Recent";
						tool.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.recentFile_ToolClick);
						// A tool with this key may already exist from the Load handler, and the
						// manager's tool collection is keyed, so a duplicate is not added.
						if (!ultraToolbarsManager1.Tools.Exists(fileName))
						{
							ultraToolbarsManager1.Tools.Add(tool);
							recentFilesPopupMenu.Tools.AddTool(fileName);
						}
					}
				}
				else 
				{
					MessageBox.Show(this, "The assembly " + fileName + 
						" is not a ValleVan Business Framework", 
						"ValleVan Prototyper", MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
			}
		}

		private void menuItemExit_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void menuItemAbout_Click(object sender, System.EventArgs e)
		{
			menuAbout();
		}

		/// <summary>
		/// Shows version, executable path and, when a framework is loaded, its assembly path and
		/// connection string.
		/// </summary>
		void menuAbout()
		{
			string assemblyInfo = "Version: " + Application.ProductVersion + "\nExecuting in: " + Application.ExecutablePath;
			if (framework != null) 
			{
				assemblyInfo += "\nBusiness Framework: " + framework.FrameworkAssemblyPath;
				assemblyInfo += "\nConnection String: " + GetConnectionString(framework);
			}
			MessageBox.Show(this, "ValleVan Business Framework Prototyper\n\n" + assemblyInfo + 
				"\n\n© ValleVan, 2001-2008\n", "About", 
				MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Reads ConnectionString from the framework's DefaultConfigurationProvider type, or
		/// returns an empty string when the framework has no such type.
		/// </summary>
		private string GetConnectionString(BusinessFramework bf)
		{
			Type t = bf.GetFrameworkObjectType("DefaultConfigurationProvider");
			if (t != null) 
			{
				// Passing null arguments to Activator.CreateInstance selects the public
				// parameterless constructor.
				object cp = Activator.CreateInstance(t,null);
				PropertyInfo pi = cp.GetType().GetProperty("ConnectionString");
				return pi.GetValue(cp,null).ToString();
			}
			else 
			{
				return "";
			}
		}
		#endregion Menu events

		#region private events
		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			OpenAssembly();
		}

		private void menuItemWorkWith_Click(object sender, System.EventArgs e)
		{
		}

		private void menuItemExplore_Click(object sender, System.EventArgs e)
		{
		}

		private void menuItemBrowse_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Copies window size, position, column widths, recent files and window state into
		/// mySetting and saves them.
		/// </summary>
		private void BusinessFrameworkPrototyper_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Sizes of 200 pixels or less are not saved, so the stored value stays the last larger
			// one.
			if (this.Height > 200) 
			{
				mySetting.Height = this.Height;
			}
			if (this.Width > 200) 
			{
				mySetting.Width = this.Width;
			}
			// Negative coordinates are skipped; a minimized window, for instance, reports a
			// negative location.
			if (this.Location.X >= 0 && this.Location.Y >= 0)
			{
				// save the settings just if there is someting usefull
				mySetting.FormLocation = this.Location;
			}
			mySetting.ColumnNameWidth = listView1.Columns[0].Width;
			mySetting.ColumnDescriptionWidth = listView1.Columns[1].Width;
			mySetting.ColumnTypeWidth = listView1.Columns[2].Width;
			// The live list is handed over; SaveAppSetting writes it with the other values.
			mySetting.RecentFiles = recentFiles;
			mySetting.WindowState = this.WindowState;
			mySetting.SaveAppSetting();
		
		}

		/// <summary>
		/// Restores the saved window settings and rebuilds the recent files menu; it runs when the
		/// form is first shown, after the constructor.
		/// </summary>
		private void BusinessFrameworkPrototyper_Load(object sender, System.EventArgs e)
		{
			mySetting = PrototyperSetting.LoadAppSetting();
			// Same 200-pixel thresholds as the Closing handler, so a too-small stored size leaves
			// the designer size in place.
			if (mySetting.Height > 200) 
			{
				this.Height = mySetting.Height;
			}
			if (mySetting.Width > 200) 
			{
				this.Width = mySetting.Width;
			}
			if (mySetting.FormLocation.X >=0  && mySetting.FormLocation.Y >= 0)
			{
				// if the loaded value is something usefull
				this.Location = mySetting.FormLocation;
			}
			this.WindowState = mySetting.WindowState;
			listView1.Columns[0].Width = mySetting.ColumnNameWidth;
			listView1.Columns[1].Width = mySetting.ColumnDescriptionWidth;
			listView1.Columns[2].Width = mySetting.ColumnTypeWidth;

			// Clone gives recentFiles its own list, so Reload edits do not change
			// mySetting.RecentFiles until Closing reassigns it.
			recentFiles = (ArrayList) mySetting.RecentFiles.Clone();
			PopupMenuTool recentFilesPopupMenu 
				= (PopupMenuTool)(((ultraToolbarsManager1.Toolbars["MainMenu"].Tools["File"] as PopupMenuTool).Tools["Recent Files"]));
			foreach (string filename in mySetting.RecentFiles) 
			{
				ButtonTool tool = new ButtonTool(filename);
				tool.SharedProps.Caption = filename;
				tool.SharedProps.Tag = "Recent";
				tool.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.recentFile_ToolClick);
				// Paths whose tool key already exists, for example one added by a command-line
				// load, are not registered twice.
				if (!ultraToolbarsManager1.Tools.Exists(filename))
				{
					ultraToolbarsManager1.Tools.Add(tool);
					recentFilesPopupMenu.Tools.AddTool(filename);
				}
			}
		}

		/// <summary>
		/// Docks the object tree in a left tab group and the task explorer bar in a right one, then
		/// closes the right area until a child form is opened.
		/// </summary>
		private void LoadDockManager() 
		{
			this.SuspendLayout();

			// The tree control becomes the content of a pane captioned "Business Framework
			// Objects"; Fill docking below makes it take the whole pane.
			DockableControlPane dcp = new DockableControlPane("explorerbar1","Business Framework Objects",this.ultraTree1);
			DockableGroupPane dgp = new DockableGroupPane();
			dgp.ChildPaneStyle = ChildPaneStyle.TabGroup;
			dgp.Panes.Add(dcp);
			dgp.Size = new Size(189,521);
			dapLeft = new DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedLeft);
			dapLeft.Panes.Add(dgp);
			dapLeft.Size = new Size(194,521);
			this.ultraDockManager1.DockAreas.Add(dapLeft);
			this.ultraTree1.Dock=DockStyle.Fill;
			this.ultraTabbedMdiManager1.TabSettings.TabAppearance.FontData.Bold=DefaultableBoolean.True;

			// The task bar starts with no groups; each active child fills it later through
			// SetFormTasks.
			clearUltraExplorerBar1();
			DockableControlPane dcp2 = new DockableControlPane("explorerbar2","Tasks",this.ultraExplorerBar1);
			DockableGroupPane dgp2 = new DockableGroupPane();
			dgp2.ChildPaneStyle = ChildPaneStyle.TabGroup;
			dgp2.Panes.Add(dcp2);
			dgp2.Size = new Size(189,521);
			dapRigth = new DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedRight);
			dapRigth.Panes.Add(dgp2);
			dapRigth.Size = new Size(194,521);
			this.ultraDockManager1.DockAreas.Add(dapRigth);
			this.ultraExplorerBar1.Dock=DockStyle.Fill;
			this.ultraTabbedMdiManager1.TabSettings.TabAppearance.FontData.Bold=DefaultableBoolean.True;

			// The task pane cannot be dragged out of its dock area, and it starts closed.
			dapRigth.DefaultPaneSettings.AllowDragging= DefaultableBoolean.False;
			dapRigth.Close();

            this.ResumeLayout();


		}

        /// <summary>
        /// Removes every group so the next active form can add its own tasks without leftovers from
        /// the previous one.
        /// </summary>
        void clearUltraExplorerBar1()
        {
			ultraExplorerBar1.Groups.Clear();
        }

		private void menuItemRecentFile_Click(object sender, System.EventArgs e)
		{
			MenuItem menuItem = ((MenuItem)sender);
			// The menu item text is used as the path to load.
			Reload(menuItem.Text);
		}

		/// <summary>
		/// Opens the object behind the active tree node; folder and error nodes carry no tag, so
		/// clicking them does nothing.
		/// </summary>
		private void ultraTree_Click(object sender, System.EventArgs e)
		{
			Infragistics.Win.UltraWinTree.UltraTree itemSender = (Infragistics.Win.UltraWinTree.UltraTree) sender;
			if (itemSender.ActiveNode != null) 
			{
				FrameworkObject fo = 
					(FrameworkObject)itemSender.ActiveNode.Tag;
				if (fo!=null) 
				{
					if ( fo.ObjectType==ObjectType.BusinessComponent ) 
					{ 
						RunWorkWith(fo);
					}
					else
					{ 
						RunBrowser(fo);
					}
				}
			}
		}

		private void ultraTree_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			Infragistics.Win.UltraWinTree.UltraTree itemSender = (Infragistics.Win.UltraWinTree.UltraTree) sender;
			if (e.KeyCode == Keys.Enter) 
			{				
				// Enter acts like a click on the active node; the null event arguments are never
				// read by ultraTree_Click.
				ultraTree_Click(itemSender,null);
			}
		}

		/// <summary>
		/// Rebuilds the tree from the loaded framework: top-level folders with their contents,
		/// root-level objects, then one node per object that failed to load, all expanded.
		/// </summary>
		private void LoadItems(string tag, string text) 
		{
			// Requires framework to be set; Reload assigns it just before calling here.
			if (framework.IsVallevanBusinessFramework) 
			{
				this.ultraTree1.SuspendLayout();
				this.ultraTree1.Dock=DockStyle.Fill;
				this.ultraTree1.BorderStyle = UIElementBorderStyle.None;
				this.ultraTree1.ImageList = imageList1;
				// The click and key handlers are attached here rather than in InitializeComponent,
				// each time this runs.
				this.ultraTree1.Click +=new System.EventHandler(this.ultraTree_Click);
				this.ultraTree1.KeyDown+=new System.Windows.Forms.KeyEventHandler(ultraTree_KeyDown);
				
				ultraTree1.Nodes.Clear();
				this.ultraTree1.Visible=true;
				this.ultraTree1.ResumeLayout(true);

				// FolderLoader arranges the framework's objects into folders by their menu paths;
				// its root holds top-level folders and loose items.
				Folder rootFolder = FolderLoader.LoadTreeWithMenuPath(this.framework);
				Infragistics.Win.UltraWinTree.UltraTreeNode node;

				foreach (Folder folder in rootFolder.Folders) 
				{
					node = new Infragistics.Win.UltraWinTree.UltraTreeNode();
					node.Text = folder.Name;
					// Image indexes refer to imageList1: 2 for folders, 0 for business components,
					// 1 for other objects and 4 for error nodes.
					node.Override.NodeAppearance.Image = 2;
					this.ultraTree1.Nodes.Add(node);
					LoadItemsInFolder(folder,node);
				}

				Infragistics.Win.UltraWinTree.UltraTreeNode node2;

				foreach (FrameworkObject fo in rootFolder.Items) 
				{
					node2 = new Infragistics.Win.UltraWinTree.UltraTreeNode();
					// The description is shown when present, otherwise the object name.
					node2.Text = (fo.ObjectDescription.Length == 0 ? fo.ObjectName : fo.ObjectDescription);
					node2.Tag = fo;
					if (fo.ObjectType == ObjectType.BusinessComponent)
					{
						node2.Override.NodeAppearance.Image = 0;
					}
					else 
					{
						node2.Override.NodeAppearance.Image = 1;
					}
					node2.Override.NodeAppearance.Cursor = Cursors.Hand;
					this.ultraTree1.Nodes.Add(node2);
				}

				Infragistics.Win.UltraWinTree.UltraTreeNode nodeError;
				string temp;
				// Error nodes get no tag and show the object name and its error message on two
				// lines.
				foreach (FrameworkObject fo in framework.ObjectErrorsCollection) 
				{
					if (fo.HasError) 
					{
						nodeError = new Infragistics.Win.UltraWinTree.UltraTreeNode();
						temp = "";
						temp = fo.ObjectName;
						nodeError.Text = temp + "\n" + fo.ErrorMessage;
						nodeError.Override.NodeAppearance.Image = 4;
						this.ultraTree1.Nodes.Add(nodeError);
					}
				}			
				this.ultraTree1.ExpandAll();
			}
		}

		/// <summary>
		/// Adds a folder's subfolders first, recursing depth-first, then its objects, using the
		/// same images and text rules as the root level.
		/// </summary>
		private void LoadItemsInFolder(Folder rootFolder, Infragistics.Win.UltraWinTree.UltraTreeNode rootNode)
		{
			Infragistics.Win.UltraWinTree.UltraTreeNode node;
			foreach (Folder folder in rootFolder.Folders) 
			{
				node = new Infragistics.Win.UltraWinTree.UltraTreeNode();
				node.Text = folder.Name;
				node.Override.NodeAppearance.Image = 2;
				rootNode.Nodes.Add(node);
				LoadItemsInFolder(folder,node);
			}

			Infragistics.Win.UltraWinTree.UltraTreeNode node2;
			foreach (FrameworkObject fo in rootFolder.Items) 
			{
				node2 = new Infragistics.Win.UltraWinTree.UltraTreeNode();
				node2.Text = fo.ObjectDescription.Length == 0 ? fo.ObjectName : fo.ObjectDescription;
				node2.Tag = fo;
                
				if (fo.ObjectType == ObjectType.BusinessComponent)
				{
					node2.Override.NodeAppearance.Image = 0;
				}
				else 
				{
					node2.Override.NodeAppearance.Image = 1;
				}
				node2.Override.NodeAppearance.Cursor = Cursors.Hand;
				rootNode.Nodes.Add(node2);
			}
		}

		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			this.LayoutMdi(System.Windows.Forms.MdiLayout.Cascade);
		}

		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			this.LayoutMdi(System.Windows.Forms.MdiLayout.TileHorizontal);
		}
		#endregion private events

		/// <summary>
		/// Dispatches main menu commands by tool key; keys with no case, such as Show Objects or
		/// the recent file paths, do nothing here.
		/// </summary>
		private void ultraToolbarsManager1_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			switch (e.Tool.Key)
			{
				case "Exit":
					this.Close();
					break;
				case "Open":
					OpenAssembly();
					break;
				case "Logout":
					Logout();
					break;
				case "Cascade":
					this.LayoutMdi(System.Windows.Forms.MdiLayout.Cascade);
					break;	
				case "Tile Horizontal":
					this.LayoutMdi(System.Windows.Forms.MdiLayout.TileHorizontal);
					break;	
				case "Close All Documents":
					CloseAll();
					break;
				case "Show All":
					this.ultraDockManager1.ShowAll();
					break;
				case "Start Record":
					StartRecord();
					break;
				case "End Record":
					this.EndRecord();
					break;
				case "Configuration":
					this.UnitTestConfiguration();
					break;
				case "GenerateTests":
					this.GenerateTests();
					break;
				case "SaveTests":
					this.SaveTests();
					break;
				case "LoadTests":
					this.LoadTests();
					break;	
				case "ChangeConfig":
					this.ChangeConfig();
					break;
				case "About":
					this.menuAbout();
					break;
			}
		}

		private void recentFile_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			// The key is the file path set when the recent file tool was created.
			Reload(e.Tool.Key);
		}

		
		/// <summary>
		/// Start and End Record are mutually exclusive on the shared recording flag, and generate
		/// and save need at least one collected test.
		/// </summary>
		private void SetActionRecordingMenuState()
		{
			ultraToolbarsManager1.Tools["Start Record"].SharedProps.Enabled = !Vallevan.Designer.Helper.Recording;
			ultraToolbarsManager1.Tools["End Record"].SharedProps.Enabled = Vallevan.Designer.Helper.Recording;

			ultraToolbarsManager1.Tools["GenerateTests"].SharedProps.Enabled = this.m_UnitTestGenerator.TestCount>0;
			ultraToolbarsManager1.Tools["SaveTests"].SharedProps.Enabled = this.m_UnitTestGenerator.TestCount>0;
		}

		/// <summary>
		/// Turns on recording, marks the title and gives the logger a fresh definition to record
		/// into.
		/// </summary>
		private void StartRecord()
		{
			Vallevan.Designer.Helper.Recording = true;
			this.Text = "ValleVan Business Framework Prototyper - Recording ...";
			m_CurrentUnitTestDefinition = new TestDefinition();
			// The logger writes recorded actions into this shared definition until EndRecord
			// collects it.
			Log.CurrentTestDefinition = m_CurrentUnitTestDefinition;
			this.SetActionRecordingMenuState();
		}

		private void UnitTestConfiguration()
		{
			ActionLoggerSettings configuration = new ActionLoggerSettings(mySetting.TestSettings);
			configuration.ShowDialog(this);
		}

		/// <summary>
		/// Stops recording and adds the current definition to the generator, which enables the
		/// generate and save commands.
		/// </summary>
		private void EndRecord()
		{
			Vallevan.Designer.Helper.Recording = false;
			this.m_UnitTestGenerator.AddTest(m_CurrentUnitTestDefinition, this);
			this.Text = "ValleVan Business Framework Prototyper";
			this.SetActionRecordingMenuState();
		}

		private void GenerateTests()
		{
			// Generation uses the loaded framework and the current test settings.
			this.m_UnitTestGenerator.Generate(this,this.framework,mySetting.TestSettings);
			this.SetActionRecordingMenuState();
		}

		private void LoadTests()
		{
			// Loading may change the number of collected tests, so the menu state is refreshed
			// afterwards.
			this.m_UnitTestGenerator.Load(this);
			this.SetActionRecordingMenuState();
		}

		private void SaveTests()
		{
			// Saving does not change the test count, so no menu refresh is needed.
			this.m_UnitTestGenerator.Save(this);
		}

		/// <summary>
		/// Closes every MDI child and empties the task bar, which otherwise would keep the last
		/// form's tasks.
		/// </summary>
		void CloseAll() 
		{
			foreach(Form form in this.MdiChildren)
				form.Close();

			clearUltraExplorerBar1();
		}

        /// <summary>
        /// Clears the task bar and lets the newly selected form add its own tasks if it implements
        /// IFormTasks.
        /// </summary>
        private void ultraTabbedMdiManager1_TabSelected(object sender, Infragistics.Win.UltraWinTabbedMdi.MdiTabEventArgs e)
        {
			clearUltraExplorerBar1();
			if (ultraTabbedMdiManager1.ActiveTab.Form is Vallevan.Designer.IFormTasks) 
			{
				SetFormTasks((Vallevan.Designer.IFormTasks)ultraTabbedMdiManager1.ActiveTab.Form);
			}
		}

		void SetFormTasks(Vallevan.Designer.IFormTasks form)
		{
			form.SetTasks(ultraExplorerBar1);
		}

		/// <summary>
		/// Explorer bar events are forwarded to the active child only when it implements
		/// IFormTasks; otherwise they are ignored.
		/// </summary>
		private void ultraExplorerBar1_ItemClick(object sender, Infragistics.Win.UltraWinExplorerBar.ItemEventArgs e)
		{
			if (this.ultraTabbedMdiManager1.ActiveTab!=null && this.ultraTabbedMdiManager1.ActiveTab.Form is Vallevan.Designer.IFormTasks) 
			{
				Vallevan.Designer.IFormTasks form = 
					(Vallevan.Designer.IFormTasks)this.ultraTabbedMdiManager1.ActiveTab.Form;
				form.ultraExplorerBar1_ItemClick(sender, e);
			}
		}

		private void ultraExplorerBar1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (this.ultraTabbedMdiManager1.ActiveTab!=null && this.ultraTabbedMdiManager1.ActiveTab.Form is Vallevan.Designer.IFormTasks)
			{
				Vallevan.Designer.IFormTasks form = 
					(Vallevan.Designer.IFormTasks)this.ultraTabbedMdiManager1.ActiveTab.Form;
				form.ultraExplorerBar1_KeyDown(sender, e);
			}
		}

		private void ultraExplorerBar1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (this.ultraTabbedMdiManager1.ActiveTab != null && this.ultraTabbedMdiManager1.ActiveTab.Form is Vallevan.Designer.IFormTasks)
			{
				Vallevan.Designer.IFormTasks form = 
					(Vallevan.Designer.IFormTasks)this.ultraTabbedMdiManager1.ActiveTab.Form;
				form.ultraExplorerBar1_MouseDown(sender, e);
			}
		}

		/// <summary>
		/// A check state change is forwarded to the active form's item click handler.
		/// </summary>
		private void ultraExplorerBar1_ItemCheckStateChanged(object sender, Infragistics.Win.UltraWinExplorerBar.ItemEventArgs e)
		{
			if (this.ultraTabbedMdiManager1.ActiveTab != null && this.ultraTabbedMdiManager1.ActiveTab.Form is Vallevan.Designer.IFormTasks)
			{
				Vallevan.Designer.IFormTasks form = 
					(Vallevan.Designer.IFormTasks)this.ultraTabbedMdiManager1.ActiveTab.Form;
				form.ultraExplorerBar1_ItemClick(sender, e);
			}
		}
	}
}
