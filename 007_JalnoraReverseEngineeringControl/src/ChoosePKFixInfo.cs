/*
 * A modal dialog that lets the user choose primary key attributes for a ChoosePrimaryKeyFix
 * warning fix. SetFixInformation looks up the warning's object by name, lists each of its
 * attributes by name and external name, and shows the form. On OK the external names of the
 * selected rows are appended to the fix's PKAttributes. Enter and Escape map to OK and Cancel
 * through AcceptButton and CancelButton.
 */
using System;
using System.Windows.Forms;
using Jalnora.ReverseEngineering.Core;
using Jalnora.ReverseEngineering.Core.Warnings;
using Jalnora.ReverseEngineering.Core.DB;

namespace Jalnora.ReverseEngineering.Controls
{
	/// <summary>
	/// Summary description for ChoosePKFixInfo.
	/// </summary>
	public class ChoosePKFixInfo : System.Windows.Forms.Form, IWrnFixInfoProvider
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button OKBtn;
		private System.Windows.Forms.Button CancelBtn;
		private System.Windows.Forms.ListView listView;
		private System.Windows.Forms.ColumnHeader AttributeName;
		private System.Windows.Forms.ColumnHeader AttributeExternalName;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ChoosePKFixInfo()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.listView = new System.Windows.Forms.ListView();
            this.OKBtn = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.AttributeName = new System.Windows.Forms.ColumnHeader();
            this.AttributeExternalName = new System.Windows.Forms.ColumnHeader();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.listView);
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(288, 200);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Attributes";
            // 
            // listView
            // 
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                       this.AttributeName,
                                                                                       this.AttributeExternalName});
            this.listView.FullRowSelect = true;
            this.listView.GridLines = true;
            this.listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView.HideSelection = false;
            this.listView.Location = new System.Drawing.Point(8, 16);
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(272, 176);
            this.listView.TabIndex = 1;
            this.listView.View = System.Windows.Forms.View.Details;
            // 
            // OKBtn
            // 
            this.OKBtn.Location = new System.Drawing.Point(71, 216);
            this.OKBtn.Name = "OKBtn";
            this.OKBtn.TabIndex = 1;
            this.OKBtn.Text = "OK";
            this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(159, 216);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.TabIndex = 2;
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
            // 
            // AttributeName
            // 
            this.AttributeName.Text = "Name";
            this.AttributeName.Width = 134;
            // 
            // AttributeExternalName
            // 
            this.AttributeExternalName.Text = "External Name";
            this.AttributeExternalName.Width = 134;
            // 
            // ChoosePKFixInfo
            // 
            this.AcceptButton = this.OKBtn;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.CancelBtn;
            this.ClientSize = new System.Drawing.Size(304, 246);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.OKBtn);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChoosePKFixInfo";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Choose Primary Key Attributes";
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		public bool SetFixInformation(WarningFix warningFix)
		{
			// With no object for this name, the dialog is never shown and false is returned.
			DBObject obj = DVGSystemClass.Instance.GetSelectedObject(warningFix.ObjectName);

			if (obj != null)
			{
                LoadAttributes(obj);

				if (ShowDialog() == DialogResult.OK)
				{
					// Sub-item index 1 is the External Name column, so that value is stored.
					// Selecting no rows still returns true with nothing added, and existing
					// PKAttributes entries are kept.
					foreach(ListViewItem item in listView.SelectedItems)
					{
						((ChoosePrimaryKeyFix)warningFix).PKAttributes.Add(item.SubItems[1].Text);
					}
					return true;
				}
			}
			return false;
		}

        private void LoadAttributes(DBObject dbObj)
        {
            // Rows are rebuilt from the object on each call, with AnalysisKeyName in the Name
            // column and ExternalName in the External Name column.
            listView.Items.Clear();
            foreach (DBAttribute attr in dbObj.Attributes)
            {
                listView.Items.Add(new ListViewItem(new string[] { attr.AnalysisKeyName, attr.ExternalName }));
            }
        }

		private void OKBtn_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void CancelBtn_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
	}
}
