/*
 * Builds a read-only view of one FillInformation: its description goes into a label, each
 * parameter becomes a name and value row of a two-column list, and the grid shows a table taken
 * from the output DataSet. InitializeComponent must run first in both constructors, because it
 * creates the controls the second constructor fills.
 */
using System.Windows.Forms;

namespace Vallevan.ActionLogger
{
	/// <summary>
	/// Shows one recorded fill call: the method description, its arguments and the data it
	/// filled.
	/// </summary>
	public class ViewFillInformation : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ListView listParameters;
		private System.Windows.Forms.Label label3;
		private Infragistics.Win.UltraWinGrid.UltraGrid gridDataSetOut;

		public ViewFillInformation()
		{
			InitializeComponent();
		}

		public ViewFillInformation(FillInformation fillInformation)
		{
			InitializeComponent();
			lblDescription.Text = fillInformation.Description;
			// The loop count follows Parameters while the names are read at the same index, so
			// ParameterNames needs at least as many entries; Convert.ToString shows a null
			// parameter as an empty string.
			for (int i = 0; i < fillInformation.Parameters.Length; i++)
				listParameters.Items.Add(new ListViewItem(new string[] { fillInformation.ParameterNames[i], System.Convert.ToString(fillInformation.Parameters[i]) }));
			// The grid is bound to whatever Util.GetRootDataTable returns for the DataSet, not to
			// the DataSet itself.
			gridDataSetOut.DataSource = Util.GetRootDataTable(fillInformation.DataSetOut);
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.lblDescription = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.listParameters = new System.Windows.Forms.ListView();
			this.label3 = new System.Windows.Forms.Label();
			this.gridDataSetOut = new Infragistics.Win.UltraWinGrid.UltraGrid();
			((System.ComponentModel.ISupportInitialize)(this.gridDataSetOut)).BeginInit();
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
			this.label2.Text = "Parameters";
			// 
			// listParameters
			// 
			this.listParameters.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.listParameters.Columns.Add("Name", 150);
			this.listParameters.Columns.Add("Value", 250);
			this.listParameters.FullRowSelect = true;
			this.listParameters.Location = new System.Drawing.Point(128, 48);
			this.listParameters.Name = "listParameters";
			this.listParameters.Size = new System.Drawing.Size(408, 96);
			this.listParameters.View = System.Windows.Forms.View.Details;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 160);
			this.label3.Name = "label3";
			this.label3.Text = "Output DataSet";
			// 
			// gridDataSetOut
			// 
			this.gridDataSetOut.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gridDataSetOut.Location = new System.Drawing.Point(128, 160);
			this.gridDataSetOut.Name = "gridDataSetOut";
			this.gridDataSetOut.Size = new System.Drawing.Size(408, 296);
			// 
			// ViewFillInformation
			// 
			this.Controls.Add(this.gridDataSetOut);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.listParameters);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.label1);
			this.Name = "ViewFillInformation";
			this.Size = new System.Drawing.Size(544, 464);
			((System.ComponentModel.ISupportInitialize)(this.gridDataSetOut)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
