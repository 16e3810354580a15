using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;

namespace Vallevan.Web.DataSource.Design
{
	partial class VallevanDataSourceForm
	{
		private System.ComponentModel.IContainer components;

		#region Windows Form Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.Label label1;
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VallevanDataSourceForm));
			this.comboBoxComponent = new System.Windows.Forms.ComboBox();
			this.comboFillMethod = new System.Windows.Forms.ComboBox();
			this.checkUpdatable = new System.Windows.Forms.CheckBox();
			this.checkParameters = new System.Windows.Forms.CheckBox();
			label1 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
			System.Windows.Forms.Button button1 = new System.Windows.Forms.Button();
			System.Windows.Forms.Button button2 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(label1, "label1");
			label1.Name = "label1";
			// 
			// label2
			// 
			resources.ApplyResources(label2, "label2");
			label2.Name = "label2";
			// 
			// button1
			// 
			resources.ApplyResources(button1, "button1");
			button1.DialogResult = System.Windows.Forms.DialogResult.OK;
			button1.Name = "button1";
			button1.UseVisualStyleBackColor = true;
			button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			resources.ApplyResources(button2, "button2");
			button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			button2.Name = "button2";
			button2.UseVisualStyleBackColor = true;
			// 
			// comboBoxComponent
			// 
			resources.ApplyResources(this.comboBoxComponent, "comboBoxComponent");
			this.comboBoxComponent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxComponent.FormattingEnabled = true;
			this.comboBoxComponent.Name = "comboBoxComponent";
			// 
			// comboFillMethod
			// 
			resources.ApplyResources(this.comboFillMethod, "comboFillMethod");
			this.comboFillMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboFillMethod.FormattingEnabled = true;
			this.comboFillMethod.Name = "comboFillMethod";
			// 
			// checkUpdatable
			// 
			resources.ApplyResources(this.checkUpdatable, "checkUpdatable");
			this.checkUpdatable.Name = "checkUpdatable";
			this.checkUpdatable.UseVisualStyleBackColor = true;
			// 
			// checkParameters
			// 
			resources.ApplyResources(this.checkParameters, "checkParameters");
			this.checkParameters.Name = "checkParameters";
			this.checkParameters.UseVisualStyleBackColor = true;
			// 
			// VallevanDataSourceForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(button2);
			this.Controls.Add(button1);
			this.Controls.Add(label2);
			this.Controls.Add(label1);
			this.Controls.Add(this.checkParameters);
			this.Controls.Add(this.checkUpdatable);
			this.Controls.Add(this.comboFillMethod);
			this.Controls.Add(this.comboBoxComponent);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "DataSetDataSourceForm";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.ComboBox comboBoxComponent;
		private System.Windows.Forms.ComboBox comboFillMethod;
		private System.Windows.Forms.CheckBox checkUpdatable;
		private System.Windows.Forms.CheckBox checkParameters;
	}
}
