/*
 * Error dialog that shows a message with collapsible exception details. The constructor stores
 * both, and SetTexts fills the label and a read-only box with the exception's message, source,
 * target method name and stack trace. The Details button grows or shrinks the form to reveal or
 * hide that box.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;

namespace Jalnora.ReverseEngineering.Controls
{
	/// <summary>
	/// Summary description for ShowException.
	/// </summary>
	public class ShowException : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private UltraButton DetailsBtn;
		private UltraButton CloseBtn;
		private System.Windows.Forms.RichTextBox ExceptionText;
		private string errorMessage;
		private System.Windows.Forms.Label ErrorLabel;
		private Exception exception;

		/// <summary>
		/// exc must not be null, because SetTexts reads its Message.
		/// </summary>
		public ShowException(string message, Exception exc)
		{
			InitializeComponent();
			errorMessage = message;
			exception = exc;
			SetTexts();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ShowException));
			this.ErrorLabel = new System.Windows.Forms.Label();
			this.CloseBtn = new Infragistics.Win.Misc.UltraButton();
			this.DetailsBtn = new Infragistics.Win.Misc.UltraButton();
			this.ExceptionText = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			// 
			// ErrorLabel
			// 
			this.ErrorLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ErrorLabel.Location = new System.Drawing.Point(16, 16);
			this.ErrorLabel.Name = "ErrorLabel";
			this.ErrorLabel.Size = new System.Drawing.Size(352, 32);
			this.ErrorLabel.TabIndex = 0;
			// 
			// CloseBtn
			// 
			this.CloseBtn.Location = new System.Drawing.Point(151, 56);
			this.CloseBtn.Name = "CloseBtn";
			this.CloseBtn.TabIndex = 1;
			this.CloseBtn.Text = "Close";
			this.CloseBtn.Click += new System.EventHandler(this.CloseBtn_Click);
			// 
			// DetailsBtn
			// 
			this.DetailsBtn.Location = new System.Drawing.Point(288, 56);
			this.DetailsBtn.Name = "DetailsBtn";
			this.DetailsBtn.TabIndex = 2;
			this.DetailsBtn.Text = "Details >>";
			this.DetailsBtn.Click += new System.EventHandler(this.DetailsBtn_Click);
			// 
			// ExceptionText
			// 
			this.ExceptionText.Location = new System.Drawing.Point(8, 88);
			this.ExceptionText.Name = "ExceptionText";
			this.ExceptionText.ReadOnly = true;
			this.ExceptionText.Size = new System.Drawing.Size(360, 112);
			this.ExceptionText.TabIndex = 3;
			this.ExceptionText.Text = "";
			this.ExceptionText.WordWrap = false;
			// 
			// ShowException
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(376, 84);
			this.Controls.Add(this.ExceptionText);
			this.Controls.Add(this.DetailsBtn);
			this.Controls.Add(this.CloseBtn);
			this.Controls.Add(this.ErrorLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ShowException";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Error";
			this.ResumeLayout(false);
		}
		#endregion

		private void DetailsBtn_Click(object sender, System.EventArgs e)
		{
			// The caption records whether details are shown. The taller size uncovers
			// ExceptionText, which sits below the buttons, and the shorter size cuts it off again.
			if (DetailsBtn.Text.Equals("Details >>"))
			{
				DetailsBtn.Text = "<< Details";
				this.Size = new Size(386, 240);
			}
			else if (DetailsBtn.Text.Equals("<< Details"))
			{
				DetailsBtn.Text = "Details >>";
				this.Size = new Size(386, 120);
			}
		}

		private void SetTexts()
		{
			ErrorLabel.Text = errorMessage;

			string exceptiontext = "Exception: " + exception.Message + "\n";
			// Source, target and stack trace are each optional and skipped when null, as they are
			// for an exception that was never thrown.
			if (exception.Source != null)
				exceptiontext += "Source: " + exception.Source + "\n";
			if (exception.TargetSite != null)
				exceptiontext += "Target: " + exception.TargetSite.Name + "\n";
			if (exception.StackTrace != null)
				exceptiontext += exception.StackTrace;
			ExceptionText.Text = exceptiontext;
		}

		private void CloseBtn_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
