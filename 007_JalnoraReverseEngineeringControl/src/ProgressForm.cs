/*
 * Shows a borderless progress dialog over a parent form while work runs elsewhere. Start resets
 * the bar and message and starts a new thread that runs ShowModal, which positions the form over
 * the parent and calls ShowDialog, so the dialog's message loop runs on that thread.
 * IncrementProgress, SetMessage, SetMaxium and Stop check InvokeRequired and re-post themselves
 * with BeginInvoke, so the worker can call them from its own thread. Stop closes the dialog and
 * restores the controls for the next Start.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinProgressBar;
using System.Resources;
using System.Threading;

namespace Jalnora.ReverseEngineering.Controls
{
	public class ProgressForm : System.Windows.Forms.Form
	{
		#region Private members
		/// <summary>
		/// Used to position the dialog and refreshed after it closes.
		/// </summary>
		private System.Windows.Forms.Form parentForm;

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label MessageTxt;
		private Infragistics.Win.UltraWinProgressBar.UltraProgressBar progressBar;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.PictureBox pictureBox;
		private System.Windows.Forms.Label progLabel;
		private System.ComponentModel.Container components = null;

		#endregion

		#region Constructors & Destructors
		/// <summary>
		///  Constructor
		/// </summary>
		public ProgressForm(Form parent)
		{
			InitializeComponent();
			this.parentForm = parent;
		}

		/// <summary>
		///  Dispose
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion 
        
		#region Private methods
		private void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(ProgressForm));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.progLabel = new System.Windows.Forms.Label();
			this.progressBar = new Infragistics.Win.UltraWinProgressBar.UltraProgressBar();
			this.MessageTxt = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.groupBox1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.pictureBox);
			this.groupBox1.Controls.Add(this.progLabel);
			this.groupBox1.Controls.Add(this.progressBar);
			this.groupBox1.Controls.Add(this.MessageTxt);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(5, 5);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(362, 90);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// pictureBox
			// 
			this.pictureBox.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox.Image")));
			this.pictureBox.Location = new System.Drawing.Point(40, 8);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new System.Drawing.Size(272, 40);
			this.pictureBox.TabIndex = 3;
			this.pictureBox.TabStop = false;
			this.pictureBox.Visible = false;
			// 
			// progLabel
			// 
			this.progLabel.Location = new System.Drawing.Point(16, 24);
			this.progLabel.Name = "progLabel";
			this.progLabel.Size = new System.Drawing.Size(56, 16);
			this.progLabel.TabIndex = 2;
			this.progLabel.Text = "Progress";
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(80, 24);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(256, 16);
			this.progressBar.TabIndex = 1;
			this.progressBar.Text = "[Formatted]";
			// 
			// MessageTxt
			// 
			this.MessageTxt.Location = new System.Drawing.Point(16, 56);
			this.MessageTxt.Name = "MessageTxt";
			this.MessageTxt.Size = new System.Drawing.Size(344, 24);
			this.MessageTxt.TabIndex = 0;
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.groupBox1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.DockPadding.Bottom = 5;
			this.panel1.DockPadding.Left = 5;
			this.panel1.DockPadding.Right = 5;
			this.panel1.DockPadding.Top = 5;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(376, 104);
			this.panel1.TabIndex = 1;
			// 
			// ProgressForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(376, 104);
			this.ControlBox = false;
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProgressForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "ProgressForm";
			this.groupBox1.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private void ShowModal()
		{
			this.Visible = false;

			int x, y;
			Point p = this.parentForm.Location;
			// Offsets the parent's centre. For a parent at (100, 100) sized 800x600, x = 100 + 400
			// - 170 = 330 and y = 100 + 300 - 50 = 350.
			x = p.X + this.parentForm.Width/2 - 170;
			y = this.parentForm.Location.Y + this.parentForm.Height/2 - 50;
			this.Location = new Point(x, y); 

			// Blocks this thread until Close is called, which Stop arranges through BeginInvoke.
			this.ShowDialog();
		}

		private void CloseDialog()
		{
			// Any exception while hiding, resetting or closing is swallowed, and the remaining
			// steps, including the parent refresh, are skipped.
			try
			{
				this.Visible = false;
				this.progressBar.Value = 0;
				this.Close();
				this.parentForm.Refresh();
			}
                
			catch { }
		}
		#endregion // Private methods 

		#region Public methods
		public void Start()
		{
			this.MessageTxt.Text = "";
			this.progressBar.Value = 0;
			System.Threading.Thread t = new Thread(new ThreadStart(ShowModal));
			t.Start();
		}
        
		private delegate void StepHandler(int step);

		public void IncrementProgress(int step)
		{
			if (this.InvokeRequired)
			{
				// BeginInvoke returns at once; the increment runs later on the dialog's thread, in
				// the order it was posted.
				this.BeginInvoke(new StepHandler(IncrementProgress), new object[] { step });
				return;
			}
			this.progressBar.Value += step;
		}

		private delegate void MessageHandler(string message, bool showProgressBar);

		public void SetMessage(string message, bool showProgressBar)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new MessageHandler(SetMessage), new object[] { message, showProgressBar });
				return;
			}
			// The picture replaces the label and bar when showProgressBar is false.
			this.pictureBox.Visible = !showProgressBar;
			this.progLabel.Visible = showProgressBar;
			this.progressBar.Visible = showProgressBar;
			this.MessageTxt.Text = message;
		}

		public void SetMaxium(int max)
		{
			if (this.InvokeRequired)
			{
				// Reuses StepHandler because its single int parameter matches.
				this.BeginInvoke(new StepHandler(SetMaxium), new object[] { max });
				return;
			}
			this.progressBar.Maximum = max;
			// Changing the maximum also restarts progress from zero.
			this.progressBar.Value = 0;
		}

		public void Stop()
		{   
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new MethodInvoker(Stop));
				return;
			}
			CloseDialog();
			// Controls are reset for the next Start after the close, on the dialog's thread.
			this.MessageTxt.Text = "";
			this.pictureBox.Visible = false;
			this.progLabel.Visible = true;
			this.progressBar.Visible = true;
		}
		#endregion // Public methods 
	}
}
