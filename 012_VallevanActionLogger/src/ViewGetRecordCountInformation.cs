/*
 * Shows a recorded record-count call: the constructor that takes the information writes its
 * description, and its count turned to text with ToString, into two labels that
 * InitializeComponent places beside their captions.
 */
using System.Windows.Forms;

namespace Vallevan.ActionLogger
{
	/// <summary>
	/// Shows one recorded record count call and the count it returned.
	/// </summary>
	public class ViewGetRecordCountInformation : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label lblRecordCount;

		/// <summary>
		/// With this constructor both value labels stay empty.
		/// </summary>
		public ViewGetRecordCountInformation()
		{
			InitializeComponent();
		}

		public ViewGetRecordCountInformation(GetRecordCountInformation recordCountInformation)
		{
			InitializeComponent();
			lblDescription.Text = recordCountInformation.Description;
			lblRecordCount.Text = recordCountInformation.RecordCount.ToString();
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.lblDescription = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.lblRecordCount = new System.Windows.Forms.Label();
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
			this.label2.Text = "Record Count";
			// 
			// lblRecordCount
			// 
			this.lblRecordCount.Location = new System.Drawing.Point(128, 48);
			this.lblRecordCount.Name = "lblRecordCount";
			// 
			// ViewGetRecordCountInformation
			// 
			this.Controls.Add(this.lblRecordCount);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.label1);
			this.Name = "ViewGetRecordCountInformation";
			this.Size = new System.Drawing.Size(544, 464);
			this.ResumeLayout(false);
		}
	}
}
