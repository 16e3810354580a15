/*
 * User control that shows an ExceptionInformation's call description and message; the message box
 * is read-only, multiline and anchored to grow with the control.
 */
using System.Windows.Forms;

namespace Vallevan.ActionLogger
{
	/// <summary>
	/// Shows one recorded call that threw: the method description and the exception.
	/// </summary>
	public class ViewExceptionInformation : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtMessage;

		public ViewExceptionInformation()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Texts are copied once here; later changes to the information object do not reach the
		/// control.
		/// </summary>
		public ViewExceptionInformation(ExceptionInformation exceptionInformation)
		{
			InitializeComponent();
			lblDescription.Text = exceptionInformation.Description;
			txtMessage.Text = exceptionInformation.Message;
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.lblDescription = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.txtMessage = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Text = "Method Called";
			// 
			// lblDescription
			// 
			this.lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblDescription.Location = new System.Drawing.Point(128, 8);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(408, 23);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 48);
			this.label2.Name = "label2";
			this.label2.Text = "Message";
			// 
			// txtMessage
			// 
			this.txtMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtMessage.Location = new System.Drawing.Point(128, 48);
			this.txtMessage.Multiline = true;
			this.txtMessage.Name = "txtMessage";
			this.txtMessage.ReadOnly = true;
			this.txtMessage.Size = new System.Drawing.Size(408, 408);
			// 
			// ViewExceptionInformation
			// 
			this.Controls.Add(this.txtMessage);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.label1);
			this.Name = "ViewExceptionInformation";
			this.Size = new System.Drawing.Size(544, 464);
			this.ResumeLayout(false);
		}
	}
}
