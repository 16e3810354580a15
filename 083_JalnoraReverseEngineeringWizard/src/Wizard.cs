/*
 * Hosts a sequence of WizardPage controls in one form, showing one at a time in WizardPanel under
 * a banner, with Back, Next, Finish and Cancel buttons and an optional progress bar. AddPage fills
 * the page collection and hooks each page's StepFinished event. InitializeWizard must be called
 * afterwards to show page 0. Next and Finish only ask the current page to FinishStep; the
 * resulting StepFinished event runs the WizardPage_StepFinished hook and then advances unless
 * canceled or on the last page. Every page switch goes through SetWizardPanelControl, which
 * updates the index, buttons, window text, panel contents and banner, and raises
 * WizardPageChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Jalnora.ReverseEngineering.Wizard
{
	public class Wizard : System.Windows.Forms.Form
	{		
		#region Private Constants		
		/// <summary>
		/// Direction codes read only by ChangeWizardPage; any other value makes it do nothing.
		/// </summary>
		private const int			DIR_PREV						= 1;
		private const int			DIR_NEXT						= 2;
		/// <summary>
		/// Applied in the constructor both as size and MinimumSize, so the form can grow but never
		/// shrink below 700 by 580.
		/// </summary>
		private const int			WIDTH						= 700;
		private const int			HEIGHT						= 580;
		#endregion

		#region Private Members
		/// <summary>
		/// Zero-based index into wizardControls; CurrentStep and the window text add one for
		/// display.
		/// </summary>
		private int					currentPage;
		/// <summary>
		/// Cached copy of wizardControls.Count, reassigned after every add or remove, because
		/// navigation, button state and window text read this field rather than the collection.
		/// </summary>
		private int					pages;
		private string				title;
		/// <summary>
		/// True only while InitializeWizard shows the first page, so that switch raises no
		/// WizardPageChanged.
		/// </summary>
		private bool				initializing;
		private WizardPage			currentWizardPage;
		/// <summary>
		/// Page shown before the latest switch; null until a second page has been shown.
		/// </summary>
		private WizardPage			previousWizardPage;
		private WizardPageChangedEventHandler				pageChanged;
		private System.ComponentModel.IContainer				components;
		#endregion

		#region Public Delegates

		public delegate void WizardPageChangedEventHandler(object sender, WizardPageChangedEventArgs e);

		#endregion

		#region Protected Members
		protected System.Windows.Forms.Panel	ContainerPanel;
		private System.Windows.Forms.Panel		TopPanel;
		private System.Windows.Forms.Panel		BottomPanel;
		private System.Windows.Forms.Panel		WizardPanel;
		private Infragistics.Win.Misc.UltraButton			CancelBtn;
		private Infragistics.Win.Misc.UltraButton			BackBtn;
		private Infragistics.Win.Misc.UltraButton			NextBtn;
		private Infragistics.Win.Misc.UltraButton			FinishBtn;
		private System.Windows.Forms.Label		TopPanelTitle;
		private System.Windows.Forms.Label		TopPanelSubTitle;
		private System.Windows.Forms.PictureBox		TopPanelImage;
		private System.Windows.Forms.GroupBox		groupBox1;
		private System.Windows.Forms.GroupBox		groupBox2;
		private Infragistics.Win.UltraWinProgressBar.UltraProgressBar		progressBar;
		private System.Windows.Forms.Label		progressMsg;
		#endregion

		#region Private Members

		private WizardPageCollection wizardControls;

		#endregion

		#region Public Methods

		public Wizard()
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();

			// Set after InitializeComponent so they replace the designer's 648 by 462 client size.
			this.Width = WIDTH;
			this.Height = HEIGHT;
			this.MinimumSize = new Size(WIDTH, HEIGHT);
			this.TopPanel.BackColor = Color.White;

			//Clear text fields
			this.TopPanelSubTitle.Text = "";
			this.TopPanelTitle.Text = "";
			this.title = "";
			this.wizardControls = new WizardPageCollection();
			//No pages yet; the count follows the collection
			this.pages = 0;
		}

		public Wizard(string title) : this()
		{
			this.title = title;
		}

		public Wizard(string title, Color bannerBackColor) : this (title)
		{
			this.TopPanel.BackColor = bannerBackColor;
		}

		/// <summary>
		/// Constructors chain in order: the default one, then the title, then the colour, then this
		/// body, so each layer adds one setting.
		/// </summary>
		public Wizard(string title, Color bannerBackColor, Image bannerImage) : this (title, bannerBackColor)
		{
			this.TopPanelImage.Image = bannerImage;
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Wizard));
			this.ContainerPanel = new System.Windows.Forms.Panel();
			this.WizardPanel = new System.Windows.Forms.Panel();
			this.BottomPanel = new System.Windows.Forms.Panel();
			this.progressBar = new Infragistics.Win.UltraWinProgressBar.UltraProgressBar();
			this.FinishBtn = new Infragistics.Win.Misc.UltraButton();
			this.NextBtn = new Infragistics.Win.Misc.UltraButton();
			this.BackBtn = new Infragistics.Win.Misc.UltraButton();
			this.CancelBtn = new Infragistics.Win.Misc.UltraButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.progressMsg = new System.Windows.Forms.Label();
			this.TopPanel = new System.Windows.Forms.Panel();
			this.TopPanelImage = new System.Windows.Forms.PictureBox();
			this.TopPanelTitle = new System.Windows.Forms.Label();
			this.TopPanelSubTitle = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.ContainerPanel.SuspendLayout();
			this.BottomPanel.SuspendLayout();
			this.TopPanel.SuspendLayout();
			if ((this.TopPanelImage != null))
			{
				((System.ComponentModel.ISupportInitialize)(this.TopPanelImage)).BeginInit();
			}
			this.SuspendLayout();
			// 
			// ContainerPanel
			// 
			this.ContainerPanel.Controls.Add(this.WizardPanel);
			this.ContainerPanel.Controls.Add(this.BottomPanel);
			this.ContainerPanel.Controls.Add(this.TopPanel);
			this.ContainerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ContainerPanel.Location = new System.Drawing.Point(0, 0);
			this.ContainerPanel.Name = "ContainerPanel";
			this.ContainerPanel.Size = new System.Drawing.Size(648, 462);
			this.ContainerPanel.TabIndex = 0;
			// 
			// WizardPanel
			// 
			this.WizardPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.WizardPanel.Location = new System.Drawing.Point(0, 88);
			this.WizardPanel.Name = "WizardPanel";
			this.WizardPanel.Size = new System.Drawing.Size(648, 318);
			this.WizardPanel.TabIndex = 2;
			// 
			// BottomPanel
			// 
			this.BottomPanel.Controls.Add(this.progressBar);
			this.BottomPanel.Controls.Add(this.FinishBtn);
			this.BottomPanel.Controls.Add(this.NextBtn);
			this.BottomPanel.Controls.Add(this.BackBtn);
			this.BottomPanel.Controls.Add(this.CancelBtn);
			this.BottomPanel.Controls.Add(this.groupBox1);
			this.BottomPanel.Controls.Add(this.progressMsg);
			this.BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.BottomPanel.Location = new System.Drawing.Point(0, 406);
			this.BottomPanel.Name = "BottomPanel";
			this.BottomPanel.Size = new System.Drawing.Size(648, 56);
			this.BottomPanel.TabIndex = 1;
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(16, 15);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(240, 13);
			this.progressBar.TabIndex = 4;
			this.progressBar.Text = "[Formatted]";
			this.progressBar.Visible = false;
			// 
			// FinishBtn
			// 
			this.FinishBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.FinishBtn.Location = new System.Drawing.Point(552, 20);
			this.FinishBtn.Name = "FinishBtn";
			this.FinishBtn.Size = new System.Drawing.Size(75, 23);
			this.FinishBtn.TabIndex = 3;
			this.FinishBtn.Text = "&Finish";
			this.FinishBtn.Click += new System.EventHandler(this.FinishBtn_Click);
			// 
			// NextBtn
			// 
			this.NextBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.NextBtn.Location = new System.Drawing.Point(464, 20);
			this.NextBtn.Name = "NextBtn";
			this.NextBtn.Size = new System.Drawing.Size(75, 23);
			this.NextBtn.TabIndex = 2;
			this.NextBtn.Text = "&Next >";
			this.NextBtn.Click += new System.EventHandler(this.NextBtn_Click);
			// 
			// BackBtn
			// 
			this.BackBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.BackBtn.Location = new System.Drawing.Point(376, 20);
			this.BackBtn.Name = "BackBtn";
			this.BackBtn.Size = new System.Drawing.Size(75, 23);
			this.BackBtn.TabIndex = 1;
			this.BackBtn.Text = "< &Back";
			this.BackBtn.Click += new System.EventHandler(this.BackBtn_Click);
			// 
			// CancelBtn
			// 
			this.CancelBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.CancelBtn.Location = new System.Drawing.Point(288, 20);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(75, 23);
			this.CancelBtn.TabIndex = 0;
			this.CancelBtn.Text = "Cancel";
			this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(648, 8);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// progressMsg
			// 
			this.progressMsg.Location = new System.Drawing.Point(9, 33);
			this.progressMsg.Name = "progressMsg";
			this.progressMsg.Size = new System.Drawing.Size(277, 16);
			this.progressMsg.TabIndex = 0;
			this.progressMsg.Visible = false;
			// 
			// TopPanel
			// 
			this.TopPanel.Controls.Add(this.TopPanelImage);
			this.TopPanel.Controls.Add(this.TopPanelTitle);
			this.TopPanel.Controls.Add(this.TopPanelSubTitle);
			this.TopPanel.Controls.Add(this.groupBox2);
			this.TopPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.TopPanel.Location = new System.Drawing.Point(0, 0);
			this.TopPanel.Name = "TopPanel";
			this.TopPanel.Size = new System.Drawing.Size(648, 88);
			this.TopPanel.TabIndex = 0;
			// 
			// TopPanelImage
			// 
			this.TopPanelImage.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.TopPanelImage.Image = ((System.Drawing.Image)(resources.GetObject("TopPanelImage.Image")));
			this.TopPanelImage.Location = new System.Drawing.Point(552, 8);
			this.TopPanelImage.Name = "TopPanelImage";
			this.TopPanelImage.Size = new System.Drawing.Size(72, 72);
			this.TopPanelImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.TopPanelImage.TabIndex = 2;
			this.TopPanelImage.TabStop = false;
			// 
			// TopPanelTitle
			// 
			this.TopPanelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.TopPanelTitle.Location = new System.Drawing.Point(16, 16);
			this.TopPanelTitle.Name = "TopPanelTitle";
			this.TopPanelTitle.Size = new System.Drawing.Size(488, 23);
			this.TopPanelTitle.TabIndex = 0;
			// 
			// TopPanelSubTitle
			// 
			this.TopPanelSubTitle.Location = new System.Drawing.Point(16, 48);
			this.TopPanelSubTitle.Name = "TopPanelSubTitle";
			this.TopPanelSubTitle.Size = new System.Drawing.Size(488, 32);
			this.TopPanelSubTitle.TabIndex = 1;
			// 
			// groupBox2
			// 
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.groupBox2.Location = new System.Drawing.Point(0, 80);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(648, 8);
			this.groupBox2.TabIndex = 0;
			this.groupBox2.TabStop = false;
			// 
			// Wizard
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(648, 462);
			this.Controls.Add(this.ContainerPanel);
			this.Name = "Wizard";
			this.ContainerPanel.ResumeLayout(false);
			this.BottomPanel.ResumeLayout(false);
			this.TopPanel.ResumeLayout(false);
			if ((this.TopPanelImage != null))
			{
				((System.ComponentModel.ISupportInitialize)(this.TopPanelImage)).EndInit();
			}
			this.ResumeLayout(false);

		}

		#endregion

		#region Public Events

		/// <summary>
		/// Raised when a new WizardControl is shown.
		/// </summary>
		public event WizardPageChangedEventHandler WizardPageChanged
		{
			// Handlers are stored in pageChanged and invoked by DoPageChanged.
			add { pageChanged += value; }
			remove { pageChanged -= value; }
		}				
		#endregion

		#region Private Methods

		private void DoPageChanged()
		{
			if (pageChanged != null)
				pageChanged(this, new WizardPageChangedEventArgs(this.previousWizardPage, this.currentWizardPage));
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Returns the current WizardPage control.
		/// </summary>
		public WizardPage CurrentWizardPage
		{
			get { return this.currentWizardPage; }
		}

		/// <summary>
		/// Returns the current position within the page stack.  This number represents the
		/// 1-based position into the stack and is used for display purposes.
		/// </summary>
		public int CurrentStep
		{
			get
			{
				// For example, currentPage 0 gives step 1.
				return this.currentPage + 1;
			}
		}

		/// <summary>
		/// Returns the number of WizardControls in the collection.
		/// </summary>
		private int Pages
		{
			get { return pages; }
		}

		/// <summary>
		/// Gets and sets the Title property value.  This is the name of the Wizard and is used for 
		/// display in the window title.
		/// </summary>
		public string Title
		{
			get { return title; }
			set { title = value; }
		}

		/// <summary>
		/// Gets and sets the BannerBackColor property value.  It represents the background color for the
		/// banner at the top of the window
		/// </summary>
		public Color BannerBackColor
		{
			get { return this.TopPanel.BackColor; }
			set { this.TopPanel.BackColor = value; }
		}

		/// <summary>
		/// Gets and sets the BannerImage property value.  It represents the image that appears
		/// at the top right of the window.
		/// </summary>
		public Image BannerImage
		{
			get { return this.TopPanelImage.Image; }
			set { this.TopPanelImage.Image = value; }
		}
		#endregion

		#region Event Handlers
		private void BackBtn_Click(object sender, System.EventArgs e)
		{
			// On the first page Back does nothing; otherwise the page being left gets ResetPage
			// before the switch.
			if (this.currentPage > 0)
			{
				this.currentWizardPage.ResetPage();
				this.ChangeWizardPage(DIR_PREV);
			}
		}

		private void NextBtn_Click(object sender, System.EventArgs e)
		{
			//Do NOT get finish button clicks from here...
			if (this.currentPage+1 < this.pages)
			{
				// Runs only when a later page exists. For example, with pages 3 and currentPage 1,
				// the check 2 < 3 passes. Next does not move by itself; the page's StepFinished
				// event drives the advance through currControl_StepFinished.
				WizardPage currControl = wizardControls[this.currentPage];
				currControl.FinishStep();
			}
		}

		private void FinishBtn_Click(object sender, System.EventArgs e)
		{
			// Acts only on the last page, for example pages 3 and currentPage 2. The same
			// StepFinished path then stays put, because currentPage + 1 equals pages.
			if (this.currentPage+1 == this.pages)
			{
				WizardPage currControl = wizardControls[this.currentPage];
				currControl.FinishStep();
			}
		}
		
		/// <summary>
		/// No bounds check here; both callers test currentPage against 0 or pages first.
		/// </summary>
		private void ChangeWizardPage(int direction)
		{
			if (direction == DIR_PREV)
			{
				SetWizardPanelControl(this.currentPage - 1);
			}
			if (direction == DIR_NEXT)
			{
				SetWizardPanelControl(this.currentPage + 1);
			}
		}

		/// <summary>
		/// By calling this method you set the given page as the active one.
		/// </summary>
		/// <param name="page">The page to activate</param>
		public void SetActivePage(WizardPage page)
		{
			// Searches with Equals over the first pages entries; a page not found leaves the
			// wizard unchanged.
			for (int i=0;i<this.pages;i++)
			{
				if (this.wizardControls[i].Equals(page))
				{
					this.SetWizardPanelControl(i);
					return;
				}
			}
		}

		/// <summary>
		/// By calling this method you set the given page as the active one.
		/// </summary>
		/// <param name="index">The index of the page to activate</param>
		public void SetActivePage(int index)
		{
			SetWizardPanelControl(index);
		}

		/// <summary>
		/// This method resets this wizard so it displays the given Wizard Page control
		/// </summary>
		/// <param name="index">The index of the Wizard Page Control to display</param>
		private void SetWizardPanelControl(int index)
		{
			// currentPage is set first because EnableDisableControls and SetWindowText read it.
			// The banner is read after Reload, so titles a page assigns in Reload are shown.
			this.currentPage = index;
			this.previousWizardPage = this.currentWizardPage;
			this.currentWizardPage = wizardControls[index];
			//UI stuff
			this.EnableDisableControls();
			this.SetWindowText();
			// Clearing removes the previous page from the panel only; it stays in wizardControls
			// and can be shown again.
			this.WizardPanel.Controls.Clear();
			this.WizardPanel.Controls.Add(this.currentWizardPage);
			this.currentWizardPage.Reload();
			this.UpdateBanner();

			// Every switch raises the event except the first one made by InitializeWizard.
			if (!this.initializing)
			{
				this.DoPageChanged();
			}
		}

		private void currControl_StepFinished(object sender, WizardPage.StepFinishedEventArgs e)
		{
			// The hook runs before the advance check, so a subclass can set e.Canceled to keep the
			// current page.
			this.WizardPage_StepFinished(sender, e);
			
			if (!e.Canceled && this.currentPage + 1 < this.pages)
			{
				this.ChangeWizardPage(DIR_NEXT);
			}
		}

		protected virtual void WizardPage_StepFinished(object sender, WizardPage.StepFinishedEventArgs e)
		{
		}

		private void CancelBtn_Click(object sender, System.EventArgs e)
		{
			this.WizardClosing();
		}

		/// <summary>
		/// Cancel routes here; subclasses can override this to confirm or clean up before closing,
		/// or to keep the form open.
		/// </summary>
		protected virtual void WizardClosing()
		{
			Close();
		}

		#endregion

		#region Public functions

		/// <summary>
		/// Call this method to initialize the wizard after you've added all the WizardPages.
		/// </summary>
		public void InitializeWizard()
		{
			// With no pages added, index 0 on the empty collection throws, so pages must be added
			// first.
			this.initializing = true;
			this.SetWizardPanelControl(0);
			this.initializing = false;
		}

		/// <summary>
		/// This method enables or disables various controls in relation to the current page location within
		/// the page stack
		/// </summary>
		private void EnableDisableControls()
		{
			// Next and Finish are never enabled together. For example, with 3 pages, Next is
			// enabled on steps 1 and 2, and Finish only on step 3.
			this.BackBtn.Enabled = (currentPage > 0);
			this.NextBtn.Enabled = (currentPage +1 < this.pages);
			this.FinishBtn.Enabled = (currentPage +1 == this.pages);
			if (currentPage +1 < this.pages)
				NextBtn.Focus();
			if (currentPage +1 == this.pages)
				FinishBtn.Focus();
		}

		private void SetWindowText()
		{
			// For example, title "Import", currentPage 1 and pages 4 give "Import - Step 2 of 4".
			this.Text = title + " - Step " + (this.currentPage +1) + " of " + pages;
		}

		private void UpdateBanner()
		{
			this.TopPanelTitle.Text = this.currentWizardPage.BannerTitle;
			this.TopPanelSubTitle.Text = this.currentWizardPage.BannerSubTitle;
		}
		
		public WizardPage GetPage(int index)
		{
			return this.wizardControls[index];
		}

		public void AddPage(WizardPage newPage)
		{
			// The wizard listens to each added page so its FinishStep can move the wizard on; Fill
			// docking makes it cover WizardPanel.
			newPage.StepFinished +=new WizardPage.StepFinishedEventHandler(currControl_StepFinished);
			newPage.Dock = DockStyle.Fill;
			this.wizardControls.Add(newPage);
			this.pages = wizardControls.Count;
		}

		public void AddPage(WizardPage newPage, int index)
		{
			newPage.StepFinished +=new WizardPage.StepFinishedEventHandler(currControl_StepFinished);
			newPage.Dock = DockStyle.Fill;
			// Uses the same hookup as AddPage, but places the page at index instead of the end.
			this.wizardControls.Insert(index, newPage);
			this.pages = wizardControls.Count;
		}

		public void RemovePage(WizardPage page)
		{
			this.wizardControls.Remove(page);
			this.pages = wizardControls.Count;
		}

		public void RemovePage(int index)
		{
			this.wizardControls.RemoveAt(index);
			this.pages = wizardControls.Count;
		}

		#endregion

		#region Progress bar methods & properties

		public int MessageWidth
		{
			get { return this.progressMsg.Width; }
			set { this.progressMsg.Width = value; }
		}

		/// <summary>
		/// Each progress helper ends with RefreshControls so the change paints at once, even while
		/// long work holds the UI thread.
		/// </summary>
		protected void ShowHideProgressBar(bool visible)
		{
			this.progressBar.Visible = visible;
			this.RefreshControls();
		}

		protected void ShowHideProgressMessage(bool visible)
		{
			this.progressMsg.Visible = visible;
			this.RefreshControls();
		}

		protected void SetBarMaximum(int max)
		{
			progressBar.Maximum = max;
			this.RefreshControls();
		}

		protected void ProgressStepCompleted(int increment)
		{
			// An increment applies only while the sum stays below Maximum. For example, Maximum
			// 10, Value 8 and increment 2 gives 10 < 10, which fails, so the value stays at 8.
			if (progressBar.Value+increment < progressBar.Maximum)
			{
				progressBar.Value += increment;
				this.RefreshControls();
			}
		}

		protected void SetProgressMessage(string message)
		{
			// Message length is compared with the label's Width. A longer message loses its last
			// three characters to "...": 300 characters against width 277 become 297 characters
			// plus the ellipsis.
			int length = message.Length;
			if (length > progressMsg.Width)
			{
				message = message.Substring(0, length-3) + "...";
			}
			progressMsg.Text = message;
			this.RefreshControls();
		}

		/// <summary>
		/// Invalidate(true) marks the panel and its children, and Refresh repaints them
		/// immediately.
		/// </summary>
		private void RefreshControls()
		{
			BottomPanel.Invalidate(true);
			BottomPanel.Refresh();
			progressBar.Refresh();
			progressMsg.Refresh();
		}
		#endregion

		/// <summary>
		/// Captures the previous and current page at the moment of a switch, for WizardPageChanged
		/// handlers.
		/// </summary>
		public class WizardPageChangedEventArgs : EventArgs
		{
			private WizardPage previousPage;
			private WizardPage currentPage;

			public WizardPageChangedEventArgs(WizardPage previousPage, WizardPage currentPage)
			{
				this.previousPage = previousPage;
				this.currentPage = currentPage;
			}

			public WizardPage PreviousPage
			{
				get { return this.previousPage; }
			}

			public WizardPage CurrentPage
			{
				get { return this.currentPage; }
			}
		}
	} 
}
