/*
 * A modal dialog that asks for a replacement data type for a ChangeTypeFix warning fix.
 * SetFixInformation fills the combo with the type names from the DataTypeConverter, preselects the
 * first, and shows the form. On OK it writes the chosen text into the fix's NewType and returns
 * true; on Cancel it returns false and leaves the fix untouched. The button handlers only set
 * DialogResult and close.
 */
using System;
using System.Windows.Forms;
using Jalnora.ReverseEngineering.Core;
using Jalnora.ReverseEngineering.Core.Warnings;
using Jalnora.ReverseEngineering.Core.DB;
using Jalnora.ReverseEngineering.Config.Util;

namespace Jalnora.ReverseEngineering.Controls
{
	/// <summary>
	/// Summary description for ChangeTypeFixInfo.
	/// </summary>
	public class ChangeTypeFixInfo : System.Windows.Forms.Form, IWrnFixInfoProvider
	{

		private System.Windows.Forms.GroupBox groupBox1;
		private Infragistics.Win.Misc.UltraButton OKBtn;
		private Infragistics.Win.Misc.UltraButton CancelBtn;
		private System.Windows.Forms.ComboBox comboTypes;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ChangeTypeFixInfo()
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
            this.comboTypes = new System.Windows.Forms.ComboBox();
            this.OKBtn = new Infragistics.Win.Misc.UltraButton();
            this.CancelBtn = new Infragistics.Win.Misc.UltraButton();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.comboTypes);
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(192, 64);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "New Type";
            // 
            // comboTypes
            // 
            this.comboTypes.Location = new System.Drawing.Point(8, 24);
            this.comboTypes.Name = "comboTypes";
            this.comboTypes.Size = new System.Drawing.Size(176, 21);
            this.comboTypes.TabIndex = 0;
            // 
            // OKBtn
            // 
            this.OKBtn.Location = new System.Drawing.Point(24, 80);
            this.OKBtn.Name = "OKBtn";
            this.OKBtn.TabIndex = 1;
            this.OKBtn.Text = "OK";
            this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.Location = new System.Drawing.Point(112, 80);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.TabIndex = 2;
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
            // 
            // ChangeTypeFixInfo
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(206, 108);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.OKBtn);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Name = "ChangeTypeFixInfo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ChangeTypeFixInfo";
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

        public bool SetFixInformation(WarningFix warningFix)
		{
			string[] gxTypes = (string[])Jalnora.ReverseEngineering.Core.Util.Types.DataTypeConverter.Converter.GXTypes.ToArray(typeof(string));

			for(int i = 0; i < gxTypes.Length;i++)
			{
				comboTypes.Items.Add(gxTypes[i]);
			}

			// The combo keeps its default editable style, so the value read back on OK is whatever
			// text is in it, typed or picked.
			comboTypes.Text = gxTypes[0];

			// Blocks until OKBtn_Click or CancelBtn_Click sets DialogResult; warningFix must be a
			// ChangeTypeFix for the cast below.
			if (ShowDialog() == DialogResult.OK)
			{
				((ChangeTypeFix)warningFix).NewType = comboTypes.Text;
				return true;
			}

			return false;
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
