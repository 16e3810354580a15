using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Jalnora.ReverseEngineering.Wizard
{
	/// <summary>
	/// Base for wizard pages. The wizard reads BannerTitle and BannerSubTitle each time the page is
	/// activated and calls Reload, ResetPage and FinishStep at the matching moments.
	/// </summary>
	public class WizardPage : UserControl
	{
		#region Delegates

		public delegate void StepFinishedEventHandler(object sender, StepFinishedEventArgs e);

		#endregion
			
		#region Protected Members

		protected string bannerTitle;
		protected string bannerSubTitle;
		protected Container components;
		protected StepFinishedEventHandler stepFinished;

		#endregion

		#region Public Methods

		public WizardPage() : base()
		{
			this.InitializeComponent();
			// Empty rather than null, so the default constructor leaves the banner labels blank.
			this.bannerTitle = "";
			this.bannerSubTitle = "";
		}

		public WizardPage(string bannerTitle, string bannerSubTitle) : this()
		{			
			this.bannerTitle = bannerTitle;
			this.bannerSubTitle = bannerSubTitle;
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

		/// <summary>
		/// Called from the base constructor, so an override runs before the body of a derived
		/// constructor.
		/// </summary>
		public virtual void InitializeComponent()
		{
		}
		#endregion

		#region Public Events

		/// <summary>
		/// Raised when the current step is finished...then automatically goes to the next step
		/// </summary>
		public event StepFinishedEventHandler StepFinished
		{
			add { stepFinished += value; }
			remove { stepFinished -= value; }
		}
		
		#endregion

		#region Public Properties

		/// <summary>
		/// Gets the title to be displayed in the Wizard banner.
		/// </summary>
		public string BannerTitle
		{
			get { return this.bannerTitle; }
		}

		/// <summary>
		/// Gets the subtitle to be displayed in the Wizard banner.
		/// </summary>
		public string BannerSubTitle
		{
			get { return this.bannerSubTitle; }
		}
		#endregion

		#region Public Methods

		public class StepFinishedEventArgs : EventArgs
		{
			#region Private Fields
			/// <summary>
			/// Stored as given. Handlers see and fill the same list.
			/// </summary>
			ArrayList eventData;
			bool canceled;
			#endregion

			#region Public Methods

			/// <summary>
			/// This object is used to return result data back for the current step.
			/// </summary>
			public StepFinishedEventArgs(ArrayList evtData)
			{
				this.eventData = evtData;
				this.canceled = false;
			}
			#endregion

			#region Public Properties

			/// <summary>
			/// This class contains the data for the current actions.
			/// </summary>
			public ArrayList EventData
			{
				get { return this.eventData; }
			}

			/// <summary>
			/// Gets or sets whether or not this event has been canceled
			/// </summary>
			public bool Canceled
			{
				get { return this.canceled; }
				set { this.canceled = value; }
			}
			#endregion
		}

		public virtual void DoStepFinished()
		{
			if (stepFinished != null)
				stepFinished(this, new StepFinishedEventArgs(new ArrayList()));
		}

		/// <summary>
		/// Overridable method to define cleanup code once the pages go to the next screen.
		/// </summary>
		public virtual void FinishStep()
		{
			// An override must still raise StepFinished, directly or through the base call, for
			// the wizard to move on.
			DoStepFinished();
		}

		/// <summary>
		/// Overridable method to handle initialization work before the page is shown.
		/// </summary>
		public virtual void Reload()
		{
		}

		/// <summary>
		/// Overridable method to handle reinitialization work before the page is shown in a back step scenario.
		/// </summary>
		public virtual void ResetPage()
		{
		}

		#endregion
	}
}
