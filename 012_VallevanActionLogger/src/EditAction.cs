/*
 * Shows one logged action in a dialog. The constructor picks a view control that matches the
 * action's runtime type. InitializeComponent then docks that control above a button panel, whose
 * buttons close the dialog with Cancel or Ignore.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Vallevan.ActionLogger
{
	public class EditAction : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private Infragistics.Win.Misc.UltraButton ultraButton1;
		private Infragistics.Win.Misc.UltraButton ultraButton2;
		private System.Windows.Forms.UserControl viewExceptionInformation2;

		public EditAction(ActionInformation actionInfo)
		{
			// The view must exist before InitializeComponent, which sets its Dock and size. An
			// action of none of these four types leaves the field null at that point.
			if(actionInfo is UpdateInformation)
			{
				viewExceptionInformation2 = new ViewUpdateInformation((UpdateInformation)actionInfo);
			}
			else if(actionInfo  is FillInformation)
			{
				viewExceptionInformation2 = new ViewFillInformation((FillInformation)actionInfo);
            }
			else if(actionInfo  is GetRecordCountInformation)
			{
                viewExceptionInformation2 = new ViewGetRecordCountInformation((GetRecordCountInformation)actionInfo);
			}
			else if(actionInfo  is ExceptionInformation)
			{
				viewExceptionInformation2 = new ViewExceptionInformation((ExceptionInformation)actionInfo);
			}
			InitializeComponent();
		}

		
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.ultraButton1 = new Infragistics.Win.Misc.UltraButton();
			this.ultraButton2 = new Infragistics.Win.Misc.UltraButton();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.ultraButton2);
			this.panel1.Controls.Add(this.ultraButton1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 440);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(568, 38);
			this.panel1.TabIndex = 0;
			// 
			// viewExceptionInformation2
			// 
			this.viewExceptionInformation2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.viewExceptionInformation2.Location = new System.Drawing.Point(0, 0);
			this.viewExceptionInformation2.Name = "viewExceptionInformation2";
			this.viewExceptionInformation2.Size = new System.Drawing.Size(568, 440);
			this.viewExceptionInformation2.TabIndex = 1;
			// 
			// ultraButton1
			// 
			this.ultraButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ultraButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ultraButton1.Location = new System.Drawing.Point(488, 8);
			this.ultraButton1.Name = "ultraButton1";
			this.ultraButton1.TabIndex = 2;
			this.ultraButton1.Text = "&Close";
			// 
			// ultraButton2
			// 
			this.ultraButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.ultraButton2.DialogResult = System.Windows.Forms.DialogResult.Ignore;
			this.ultraButton2.Location = new System.Drawing.Point(8, 8);
			this.ultraButton2.Name = "ultraButton2";
			this.ultraButton2.Size = new System.Drawing.Size(88, 23);
			this.ultraButton2.TabIndex = 3;
			this.ultraButton2.Text = "&Delete Action";
			// 
			// EditAction
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(568, 478);
			this.Controls.Add(this.viewExceptionInformation2);
			this.Controls.Add(this.panel1);
			this.Name = "EditAction";
			this.Text = "Edit Action";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
