/*
 * Shows the analysis report for the objects held by the shared DVGSystemClass instance, with
 * Settings and Rules editors on separate tabs. Reload fills the object tree; picking an object in
 * it writes that object to a temporary XML file, which the report control then displays. Leaving
 * the Settings tab saves the edited settings and may mark the analysis for a redo, which runs when
 * the Report tab is shown again. On finish the page hands the wizard a path, which is empty unless
 * a save dialog ran. For NET_Manager the tab control is dropped and the tree, splitter and report
 * sit directly on the page.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using Jalnora.ReverseEngineering.Core;
using Jalnora.ReverseEngineering.Core.Util;
using Jalnora.ReverseEngineering.Plugins;
using Infragistics.Win.UltraWinToolbars;
using Jalnora.ReverseEngineering.Controls;
using Jalnora.ReverseEngineering.Core.GX;
using Jalnora.ReverseEngineering.Wizard;
using MessageBox = System.Windows.Forms.MessageBox;
using System.Windows.Forms;
using Panel = System.Windows.Forms.Panel;
using Splitter = System.Windows.Forms.Splitter;
using GXReport = Jalnora.ReverseEngineering.Controls.GXReport;

namespace Jalnora.ReverseEngineering
{
	public class WizardFourthPage : WizardPage
	{
		/// <summary>
		/// Reset to "" at each FinishStep; stays empty when a KB is connected, when running as
		/// NET_Manager, or when the dialog is cancelled.
		/// </summary>
		private string xpzPath;
		private System.Windows.Forms.SaveFileDialog saveFileDlg;
		private Infragistics.Win.UltraWinTabControl.UltraTabControl tabControl;
		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl reportTabPage;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl settingsTabPage;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl rulesTabPage;
		private GXObjectsTree gxObjects;
		private GXReport gxReport;
		private GeneralSettings generalSettings;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
		private System.Windows.Forms.Panel reportTabPage_Fill_Panel;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _reportTabPage_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _reportTabPage_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _reportTabPage_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _reportTabPage_Toolbars_Dock_Area_Bottom;
		private Panel leftPanel;
		private Splitter splitter1;
		private Panel rightPanel;
        RulesEditor rulesEditor;

		#region Constructor and Wizard Methods

		public WizardFourthPage()
		{
            xpzPath = "";
			this.bannerTitle = "Reverse Engineering Report";
			// The subtitle reflects the KB connection state at construction only; it is not
			// updated later.
			if (DVGSystemClass.Instance.KBConnected) 
			{
                this.bannerSubTitle = "Report showing the objects that will be included in the " + ProductData.Project;
			}
			else
			{
				this.bannerSubTitle = "Report showing the objects that will be included in the generated export file";
			}

			// Relies on the panels and tab pages created by InitializeComponent, so those must
			// already exist here.
			InitializeControls();
			
			// NET_Manager removes the tab control in InitializeControls, so no tab-change handling
			// is attached there and settings are never saved through a tab switch.
			if (DVGSystemClass.Product!= DVGSystemClass.Products.NET_Manager)
				this.tabControl.ActiveTabChanged +=new Infragistics.Win.UltraWinTabControl.ActiveTabChangedEventHandler(tabControl_ActiveTabChanged);

			// MinSize limits the docked left tree panel and MinExtra limits the report area, so
			// neither can be dragged below 200 pixels.
			splitter1.MinExtra = 200;
			splitter1.MinSize  = 200;
		}

		/// <summary>
		/// Tab order matters: Report is Tabs[0] and Settings is Tabs[1], the indexes
		/// tabControl_ActiveTabChanged tests. The tool keys "ReportBack", "ReportNext" and
		/// "GXFilterOptions" must match the strings used in the toolbar handlers.
		/// </summary>
		public override void InitializeComponent()
		{
            components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("ReportToolbar");
            Infragistics.Win.UltraWinToolbars.LabelTool labelTool1 = new Infragistics.Win.UltraWinToolbars.LabelTool("LabelFilter");
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool1 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("GXFilterOptions");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ReportBack");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ReportNext");
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool2 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("GXTreeFilter");
            Infragistics.Win.ValueList valueList1 = new Infragistics.Win.ValueList(0);
            Infragistics.Win.UltraWinToolbars.LabelTool labelTool2 = new Infragistics.Win.UltraWinToolbars.LabelTool("LabelFilter");
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool3 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("GXFilterOptions");
            Infragistics.Win.ValueList valueList2 = new Infragistics.Win.ValueList(0);
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ReportBack");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WizardFourthPage));
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ReportNext");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.LabelTool labelTool3 = new Infragistics.Win.UltraWinToolbars.LabelTool("FirstSep");
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.reportTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.reportTabPage_Fill_Panel = new System.Windows.Forms.Panel();
            this.rightPanel = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.leftPanel = new System.Windows.Forms.Panel();
            this._reportTabPage_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._reportTabPage_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._reportTabPage_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._reportTabPage_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.settingsTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.rulesTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.saveFileDlg = new System.Windows.Forms.SaveFileDialog();
            this.tabControl = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.reportTabPage.SuspendLayout();
            this.reportTabPage_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // reportTabPage
            // 
            this.reportTabPage.Controls.Add(this.reportTabPage_Fill_Panel);
            this.reportTabPage.Controls.Add(this._reportTabPage_Toolbars_Dock_Area_Left);
            this.reportTabPage.Controls.Add(this._reportTabPage_Toolbars_Dock_Area_Right);
            this.reportTabPage.Controls.Add(this._reportTabPage_Toolbars_Dock_Area_Top);
            this.reportTabPage.Controls.Add(this._reportTabPage_Toolbars_Dock_Area_Bottom);
            this.reportTabPage.Location = new System.Drawing.Point(2, 21);
            this.reportTabPage.Name = "reportTabPage";
            this.reportTabPage.Size = new System.Drawing.Size(800, 474);
            // 
            // reportTabPage_Fill_Panel
            // 
            this.reportTabPage_Fill_Panel.Controls.Add(this.rightPanel);
            this.reportTabPage_Fill_Panel.Controls.Add(this.splitter1);
            this.reportTabPage_Fill_Panel.Controls.Add(this.leftPanel);
            this.reportTabPage_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.reportTabPage_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reportTabPage_Fill_Panel.Location = new System.Drawing.Point(0, 53);
            this.reportTabPage_Fill_Panel.Name = "reportTabPage_Fill_Panel";
            this.reportTabPage_Fill_Panel.Size = new System.Drawing.Size(800, 421);
            this.reportTabPage_Fill_Panel.TabIndex = 0;
            // 
            // rightPanel
            // 
            this.rightPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rightPanel.Location = new System.Drawing.Point(227, 0);
            this.rightPanel.Name = "rightPanel";
            this.rightPanel.Size = new System.Drawing.Size(573, 421);
            this.rightPanel.TabIndex = 2;
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(224, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 421);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // leftPanel
            // 
            this.leftPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.leftPanel.Location = new System.Drawing.Point(0, 0);
            this.leftPanel.Name = "leftPanel";
            this.leftPanel.Size = new System.Drawing.Size(224, 421);
            this.leftPanel.TabIndex = 0;
            // 
            // _reportTabPage_Toolbars_Dock_Area_Left
            // 
            this._reportTabPage_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._reportTabPage_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._reportTabPage_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._reportTabPage_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._reportTabPage_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 53);
            this._reportTabPage_Toolbars_Dock_Area_Left.Name = "_reportTabPage_Toolbars_Dock_Area_Left";
            this._reportTabPage_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 421);
            this._reportTabPage_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // ultraToolbarsManager1
            // 
            this.ultraToolbarsManager1.DesignerFlags = 1;
            appearance.BackColor = System.Drawing.SystemColors.Control;
            appearance.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            this.ultraToolbarsManager1.DockAreaAppearance = appearance;
            this.ultraToolbarsManager1.DockWithinContainer = this.reportTabPage;
            this.ultraToolbarsManager1.LockToolbars = true;
            this.ultraToolbarsManager1.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.WindowsXP;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            ultraToolbar1.Text = "ReportToolbar";
            comboBoxTool1.InstanceProps.Width = 138;
            buttonTool1.InstanceProps.IsFirstInGroup = true;
            ultraToolbar1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            labelTool1,
            comboBoxTool1,
            buttonTool1,
            buttonTool2});
            this.ultraToolbarsManager1.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
            this.ultraToolbarsManager1.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            this.ultraToolbarsManager1.ToolbarSettings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            this.ultraToolbarsManager1.ToolbarSettings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            this.ultraToolbarsManager1.ToolbarSettings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            this.ultraToolbarsManager1.ToolbarSettings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            this.ultraToolbarsManager1.ToolbarSettings.PaddingTop = 2;
            this.ultraToolbarsManager1.ToolbarSettings.ToolSpacing = 2;
            comboBoxTool2.SharedProps.Caption = "Filter";
            comboBoxTool2.ValueList = valueList1;
            labelTool2.SharedProps.Caption = "Filter";
            comboBoxTool3.SharedProps.Caption = "FilterOptions";
            comboBoxTool3.Text = "All";
            valueListItem1.DataValue = "All";
            valueListItem1.DisplayText = "All";
            valueListItem2.DataValue = "Only warnings";
            valueListItem2.DisplayText = "Only warnings";
            valueListItem3.DataValue = "Only errors";
            valueListItem3.DisplayText = "Only errors";
            valueList2.ValueListItems.Add(valueListItem1);
            valueList2.ValueListItems.Add(valueListItem2);
            valueList2.ValueListItems.Add(valueListItem3);
            comboBoxTool3.ValueList = valueList2;
            appearance2.Image = ((object)(resources.GetObject("appearance2.Image")));
            buttonTool3.SharedProps.AppearancesLarge.AppearanceOnToolbar = appearance2;
            appearance3.Image = ((object)(resources.GetObject("appearance3.Image")));
            appearance3.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance3.TextHAlign = Infragistics.Win.HAlign.Left;
            buttonTool3.SharedProps.AppearancesSmall.AppearanceOnToolbar = appearance3;
            buttonTool3.SharedProps.Caption = "Back";
            buttonTool3.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance4.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance4.TextHAlign = Infragistics.Win.HAlign.Left;
            buttonTool4.SharedProps.AppearancesLarge.Appearance = appearance4;
            appearance5.Image = ((object)(resources.GetObject("appearance5.Image")));
            buttonTool4.SharedProps.AppearancesLarge.AppearanceOnToolbar = appearance5;
            appearance6.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance6.TextHAlign = Infragistics.Win.HAlign.Left;
            buttonTool4.SharedProps.AppearancesSmall.Appearance = appearance6;
            appearance7.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance7.TextHAlign = Infragistics.Win.HAlign.Left;
            buttonTool4.SharedProps.AppearancesSmall.AppearanceOnMenu = appearance7;
            appearance8.Image = ((object)(resources.GetObject("appearance8.Image")));
            appearance8.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance8.TextHAlign = Infragistics.Win.HAlign.Left;
            buttonTool4.SharedProps.AppearancesSmall.AppearanceOnToolbar = appearance8;
            appearance9.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance9.TextHAlign = Infragistics.Win.HAlign.Left;
            buttonTool4.SharedProps.AppearancesSmall.HotTrackAppearanceOnToolbar = appearance9;
            appearance10.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance10.TextHAlign = Infragistics.Win.HAlign.Left;
            buttonTool4.SharedProps.AppearancesSmall.PressedAppearance = appearance10;
            appearance11.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance11.TextHAlign = Infragistics.Win.HAlign.Left;
            buttonTool4.SharedProps.AppearancesSmall.PressedAppearanceOnMenu = appearance11;
            appearance12.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance12.TextHAlign = Infragistics.Win.HAlign.Left;
            buttonTool4.SharedProps.AppearancesSmall.PressedAppearanceOnToolbar = appearance12;
            buttonTool4.SharedProps.Caption = "Next";
            buttonTool4.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            labelTool3.SharedProps.Caption = "Sep";
            this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            comboBoxTool2,
            labelTool2,
            comboBoxTool3,
            buttonTool3,
            buttonTool4,
            labelTool3});
            this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
            this.ultraToolbarsManager1.ToolValueChanged += new Infragistics.Win.UltraWinToolbars.ToolEventHandler(this.ultraToolbarsManager1_ToolValueChanged);
            // 
            // _reportTabPage_Toolbars_Dock_Area_Right
            // 
            this._reportTabPage_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._reportTabPage_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._reportTabPage_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._reportTabPage_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._reportTabPage_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(800, 53);
            this._reportTabPage_Toolbars_Dock_Area_Right.Name = "_reportTabPage_Toolbars_Dock_Area_Right";
            this._reportTabPage_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 421);
            this._reportTabPage_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _reportTabPage_Toolbars_Dock_Area_Top
            // 
            this._reportTabPage_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._reportTabPage_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._reportTabPage_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._reportTabPage_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._reportTabPage_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._reportTabPage_Toolbars_Dock_Area_Top.Name = "_reportTabPage_Toolbars_Dock_Area_Top";
            this._reportTabPage_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(800, 53);
            this._reportTabPage_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _reportTabPage_Toolbars_Dock_Area_Bottom
            // 
            this._reportTabPage_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._reportTabPage_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._reportTabPage_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._reportTabPage_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._reportTabPage_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 474);
            this._reportTabPage_Toolbars_Dock_Area_Bottom.Name = "_reportTabPage_Toolbars_Dock_Area_Bottom";
            this._reportTabPage_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(800, 0);
            this._reportTabPage_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // settingsTabPage
            // 
            this.settingsTabPage.Location = new System.Drawing.Point(-10000, -10000);
            this.settingsTabPage.Name = "settingsTabPage";
            this.settingsTabPage.Size = new System.Drawing.Size(800, 474);
            // 
            // rulesTabPage
            // 
            this.rulesTabPage.Location = new System.Drawing.Point(-10000, -10000);
            this.rulesTabPage.Name = "rulesTabPage";
            this.rulesTabPage.Size = new System.Drawing.Size(800, 474);
            // 
            // saveFileDlg
            // 
            this.saveFileDlg.Filter = "XPZ File (*.xpz)|*.xpz";
            this.saveFileDlg.RestoreDirectory = true;
            this.saveFileDlg.Title = "Save XPZ file";
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.ultraTabSharedControlsPage1);
            this.tabControl.Controls.Add(this.reportTabPage);
            this.tabControl.Controls.Add(this.settingsTabPage);
            this.tabControl.Controls.Add(this.rulesTabPage);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(2, 5);
            this.tabControl.Name = "tabControl";
            this.tabControl.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.tabControl.ShowTabListButton = Infragistics.Win.DefaultableBoolean.False;
            this.tabControl.Size = new System.Drawing.Size(804, 497);
            this.tabControl.TabIndex = 1;
            ultraTab1.TabPage = this.reportTabPage;
            ultraTab1.Text = "Report";
            ultraTab2.TabPage = this.settingsTabPage;
            ultraTab2.Text = "Settings";
            ultraTab3.TabPage = this.rulesTabPage;
            ultraTab3.Text = "Rules";
            this.tabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3});
            this.tabControl.ViewStyle = Infragistics.Win.UltraWinTabControl.ViewStyle.Office2003;
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(800, 474);
            // 
            // WizardFourthPage
            // 
            this.Controls.Add(this.tabControl);
            this.DockPadding.Bottom = 2;
            this.DockPadding.Left = 2;
            this.DockPadding.Right = 2;
            this.DockPadding.Top = 5;
            this.Name = "WizardFourthPage";
            this.Size = new System.Drawing.Size(808, 504);
            this.reportTabPage.ResumeLayout(false);
            this.reportTabPage_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		private void InitializeControls()
		{
			#region Tab Page Objects

			// Report Tab Page

			this.gxObjects = new GXObjectsTree();
			this.gxObjects.Dock = System.Windows.Forms.DockStyle.Fill;
			// The tree starts with no objects; Reload assigns them and builds the tree.
			this.gxObjects.GXOjects = null;
			this.gxObjects.Location = new System.Drawing.Point(0, 0);
			this.gxObjects.Name = "gxObjects";
			this.gxObjects.Size = new System.Drawing.Size(256, 474);
			this.gxObjects.TabIndex = 0;
			this.gxObjects.ObjectSelected += new GXObjectsTree.ObjectSelectionEventHandler(this.gxObjects_ObjectSelected);
			this.leftPanel.Controls.Add(this.gxObjects);
			
			this.gxReport = new GXReport();
			this.gxReport.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gxReport.Location = new System.Drawing.Point(0, 0);
			this.gxReport.Name = "gxReport";
			this.gxReport.ObjectName = "";
			this.gxReport.Size = new System.Drawing.Size(541, 474);
			this.gxReport.TabIndex = 0;
			this.rightPanel.Controls.Add(this.gxReport);



			// Settings Tab Page

			this.generalSettings = new GeneralSettings();
			this.generalSettings.Dock = System.Windows.Forms.DockStyle.Fill;
			this.generalSettings.Location = new System.Drawing.Point(0,0);
			this.generalSettings.Name = "generalSettings";
			this.generalSettings.Size = new System.Drawing.Size(800, 474);
			this.generalSettings.TabIndex = 0;
			this.settingsTabPage.Controls.Add(this.generalSettings);

			// Rules Tab Page

			this.rulesEditor = new RulesEditor();
			this.rulesEditor.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rulesEditor.Location = new System.Drawing.Point(0,0);
			this.rulesEditor.Name = "rulesEditor";
			this.rulesEditor.Size = new System.Drawing.Size(800, 474);
			this.rulesEditor.TabIndex = 0;
			this.rulesTabPage.Controls.Add(this.rulesEditor);

			#endregion

			
			if (DVGSystemClass.Product == DVGSystemClass.Products.NET_Manager)
			{
				/**
				 *  NET Manager Specific
				 **/
				this.Controls.Remove(this.tabControl);

				// The three panels are moved to the page and re-added in the same order they had
				// in the fill panel, which keeps the left-dock, splitter and fill layout.
				this.reportTabPage_Fill_Panel.Controls.Remove(this.rightPanel);
				this.reportTabPage_Fill_Panel.Controls.Remove(this.splitter1);
				this.reportTabPage_Fill_Panel.Controls.Remove(this.leftPanel);

				this.Controls.Add(this.rightPanel);
				this.Controls.Add(this.splitter1);
				this.Controls.Add(this.leftPanel);

			}

		}

		#region WizardPage overreides

		public override void DoStepFinished()
		{
			// With no subscriber the step ends silently; the result list always holds exactly one
			// entry, the path.
			if (this.stepFinished!=null)
			{
				ArrayList result = new ArrayList();
				result.Add(this.xpzPath);
				this.stepFinished(this, new StepFinishedEventArgs(result));
			}
		}

		public override void FinishStep()
		{
			this.xpzPath = "";

			// A file is asked for only when there is no KB and the product is not NET_Manager.
			if (!DVGSystemClass.Instance.KBConnected && DVGSystemClass.Product != DVGSystemClass.Products.NET_Manager)
			{
                // On Cancel the method returns without raising stepFinished, so the step is not
                // finished.
                if (this.saveFileDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
                    
					this.xpzPath = this.saveFileDlg.FileName;
					this.DoStepFinished();					
					return;
				}
			}
			else
			{
				//hay conexion a una kb;
				this.DoStepFinished();				
			}
		}

		public override void Reload()
		{
			// Settings are reloaded before the tree is rebuilt from the current analysed objects.
			this.generalSettings.Reload();
			this.gxObjects.GXOjects = DVGSystemClass.Instance.GXObjects;
			this.gxObjects.LoadTree();
		}

		public override void ResetPage()
		{
			// Clears the displayed report and resets the shared analysis state.
			this.gxReport.ClearFile();
			DVGSystemClass.Instance.ResetAnalisis();
		}

		#endregion

		void gxObjects_ObjectSelected(object sender, GXObjectsTree.ObjectSelectionEventArgs e)
		{
			if (e.SelectedObject != null)
				this.ShowObjectReport(e.SelectedObject);
		}	

		public void ShowObjectReport(GXObject selObj)
		{
			// GetTempPath ends with a separator, so prefix "Trn" and name "Customer" give
			// "<temp>TrnCustomer.xml"; the same object always maps to the same file and overwrites
			// it.
			string logFile = System.IO.Path.GetTempPath() + selObj.ObjPreffix + selObj.Name + ".xml";
			selObj.Serialize(logFile);

			// Este lo tengo que borrar

			DVGSystemClass.Instance.FilesManager.AddFileToDelete(logFile);
			this.gxReport.ObjectName = selObj.Name;
			this.gxReport.ShowObjectFile(logFile);
		}

		public void ShowAttributeReport(string attName)
		{
			// Nothing is written here: the file named after the attribute must already exist in
			// the temp folder, and it is not registered for deletion.
			string logFile = System.IO.Path.GetTempPath() + attName + ".xml";	
			this.gxReport.ObjectName = attName;
			this.gxReport.ShowAttributeFile(logFile);

		}

		public void SaveCurrentReport()
		{
			this.gxReport.SaveReportToFile();
		}

		private void tabControl_ActiveTabChanged(object sender, Infragistics.Win.UltraWinTabControl.ActiveTabChangedEventArgs e)
		{
			// Tabs[1] is the Settings tab; this branch runs when the user leaves it for any other
			// tab.
			if (this.tabControl.Tabs[1].Equals(e.PreviousActiveTab))   //Cuando el usuario vuelva del Settings tab
			{			
				DVGSystemClass.Instance.TemporarySettings = this.generalSettings.Settings;
				DVGSystemClass.Instance.SaveTemporarySettings();
				// The flag is rechecked only while it is unset.
				if (!DVGSystemClass.Instance.RedoAnalysisFlag)
					DVGSystemClass.Instance.UpdateRedoAnalysisFlag();
			}
			// Re-analysis runs only on arriving at the Report tab with the redo flag set.
			if (this.tabControl.Tabs[0].Equals(e.Tab) && DVGSystemClass.Instance.RedoAnalysisFlag)  //Cuando se seleccione el Report Tab original
				DVGSystemClass.Instance.ReAnalyze();
		}

		#region Drill Actions

		private void ultraToolbarsManager1_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			//Drill

			if (e.Tool.Key.Equals("ReportBack"))
				this.gxReport.Back();

			if (e.Tool.Key.Equals("ReportNext"))
				this.gxReport.Next();
		}
		#endregion

		#region Filter Actions
		private void ultraToolbarsManager1_ToolValueChanged(object sender, Infragistics.Win.UltraWinToolbars.ToolEventArgs e)
		{
			//Filters
			if (e.Tool.Key.Equals("GXFilterOptions"))
			{
				// The value list offers "All", "Only warnings" and "Only errors", and the tree
				// receives that text as given.
				string filter = ((ComboBoxTool)e.Tool).Text;
				this.gxObjects.FilterChanged(filter);
			}
		}

		#endregion


	}
}
