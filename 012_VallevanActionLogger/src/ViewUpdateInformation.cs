/*
 * Shows an update action read-only: its description in a label, and the root table of its input
 * and output data sets bound to two grids.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace Vallevan.ActionLogger
{
	public class ViewUpdateInformation : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.Label label1;
		private Infragistics.Win.UltraWinGrid.UltraGrid gridDataSetIn;
		private Infragistics.Win.UltraWinGrid.UltraGrid gridDataSetOut;
		private UpdateInformation m_UpdateInformation;

		/// <summary>
		/// The designer uses this parameterless form, which leaves the label at its placeholder
		/// text and both grids unbound.
		/// </summary>
		public ViewUpdateInformation()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public ViewUpdateInformation(UpdateInformation updateInformation)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Binding comes after InitializeComponent, since the label and grids are created
			// there.
			m_UpdateInformation = updateInformation;
			lblDescription.Text = updateInformation.Description;
			gridDataSetOut.DataSource = Util.GetRootDataTable(m_UpdateInformation.DataSetOut);
			gridDataSetIn.DataSource = Util.GetRootDataTable(m_UpdateInformation.DataSetIn);
		}

		protected override void Dispose( bool disposing )
		{
			// InitializeComponent does not create components, so the null check skips it unless it
			// was set. base.Dispose handles the child controls.
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.lblDescription = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.gridDataSetIn = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.gridDataSetOut = new Infragistics.Win.UltraWinGrid.UltraGrid();
			((System.ComponentModel.ISupportInitialize)(this.gridDataSetIn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridDataSetOut)).BeginInit();
			this.SuspendLayout();
			// 
			// label4
			// 
			this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label4.Location = new System.Drawing.Point(8, 256);
			this.label4.Name = "label4";
			this.label4.TabIndex = 21;
			this.label4.Text = "Output DataSet";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 48);
			this.label3.Name = "label3";
			this.label3.TabIndex = 23;
			this.label3.Text = "Input DataSet";
			// 
			// lblDescription
			// 
			this.lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblDescription.Location = new System.Drawing.Point(128, 8);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(408, 23);
			this.lblDescription.TabIndex = 24;
			this.lblDescription.Text = "label1";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.TabIndex = 25;
			this.label1.Text = "Method Called";
			// 
			// gridDataSetIn
			// 
			this.gridDataSetIn.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gridDataSetIn.Cursor = System.Windows.Forms.Cursors.Default;
			this.gridDataSetIn.Location = new System.Drawing.Point(128, 48);
			this.gridDataSetIn.Name = "gridDataSetIn";
			this.gridDataSetIn.Size = new System.Drawing.Size(408, 184);
			this.gridDataSetIn.TabIndex = 26;
			// 
			// gridDataSetOut
			// 
			this.gridDataSetOut.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gridDataSetOut.Cursor = System.Windows.Forms.Cursors.Default;
			this.gridDataSetOut.Location = new System.Drawing.Point(128, 248);
			this.gridDataSetOut.Name = "gridDataSetOut";
			this.gridDataSetOut.Size = new System.Drawing.Size(408, 208);
			this.gridDataSetOut.TabIndex = 27;
			// 
			// ViewUpdateInformation
			// 
			this.Controls.Add(this.gridDataSetOut);
			this.Controls.Add(this.gridDataSetIn);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label4);
			this.Name = "ViewUpdateInformation";
			this.Size = new System.Drawing.Size(544, 464);
			((System.ComponentModel.ISupportInitialize)(this.gridDataSetIn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridDataSetOut)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
