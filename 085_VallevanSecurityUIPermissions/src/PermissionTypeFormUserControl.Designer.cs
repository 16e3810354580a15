namespace Vallevan.Security.UI.Permissions
{
    partial class PermissionTypeFormUserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.layoutManagerformPermissionType = new System.Windows.Forms.TableLayoutPanel();
            this.labelDescription = new Infragistics.Win.Misc.UltraLabel();
            this.labelComponentType = new Infragistics.Win.Misc.UltraLabel();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.bindingSourcePermissionType = new System.Windows.Forms.BindingSource(this.components);
            this.comboBoxComponentType = new System.Windows.Forms.ComboBox();
            this.layoutManagerformPermissionType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourcePermissionType)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutManagerformPermissionType
            // 
            this.layoutManagerformPermissionType.AutoSize = true;
            this.layoutManagerformPermissionType.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.layoutManagerformPermissionType.ColumnCount = 2;
            this.layoutManagerformPermissionType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.layoutManagerformPermissionType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.layoutManagerformPermissionType.Controls.Add(this.labelDescription, 0, 0);
            this.layoutManagerformPermissionType.Controls.Add(this.labelComponentType, 0, 1);
            this.layoutManagerformPermissionType.Controls.Add(this.textBoxDescription, 1, 0);
            this.layoutManagerformPermissionType.Controls.Add(this.comboBoxComponentType, 1, 1);
            this.layoutManagerformPermissionType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutManagerformPermissionType.Location = new System.Drawing.Point(0, 0);
            this.layoutManagerformPermissionType.Name = "layoutManagerformPermissionType";
            this.layoutManagerformPermissionType.RowCount = 2;
            this.layoutManagerformPermissionType.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutManagerformPermissionType.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutManagerformPermissionType.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.layoutManagerformPermissionType.Size = new System.Drawing.Size(692, 58);
            this.layoutManagerformPermissionType.TabIndex = 0;
            // 
            // labelDescription
            // 
            this.labelDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            appearance1.ForeColor = System.Drawing.Color.Black;
            appearance1.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.labelDescription.Appearance = appearance1;
            this.labelDescription.BackColor = System.Drawing.Color.Transparent;
            this.labelDescription.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDescription.Location = new System.Drawing.Point(3, 1);
            this.labelDescription.Margin = new System.Windows.Forms.Padding(3, 1, 5, 2);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(80, 25);
            this.labelDescription.TabIndex = 1;
            this.labelDescription.Tag = "labelPermissionTypeDescription";
            this.labelDescription.Text = "Description:";
            // 
            // labelComponentType
            // 
            this.labelComponentType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            appearance2.ForeColor = System.Drawing.Color.Black;
            appearance2.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.labelComponentType.Appearance = appearance2;
            this.labelComponentType.BackColor = System.Drawing.Color.Transparent;
            this.labelComponentType.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelComponentType.Location = new System.Drawing.Point(3, 29);
            this.labelComponentType.Margin = new System.Windows.Forms.Padding(3, 1, 5, 2);
            this.labelComponentType.Name = "labelComponentType";
            this.labelComponentType.Size = new System.Drawing.Size(114, 27);
            this.labelComponentType.TabIndex = 1;
            this.labelComponentType.Tag = "labelPermissionScope";
            this.labelComponentType.Text = "Component Type:";
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.textBoxDescription.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingSourcePermissionType, "Description", true));
            this.textBoxDescription.Font = new System.Drawing.Font("Tahoma", 9F);
            this.textBoxDescription.ForeColor = System.Drawing.Color.MidnightBlue;
            this.textBoxDescription.Location = new System.Drawing.Point(125, 3);
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new System.Drawing.Size(564, 22);
            this.textBoxDescription.TabIndex = 2;
            // 
            // bindingSourcePermissionType
            // 
            this.bindingSourcePermissionType.DataSource = typeof(Vallevan.EnterpriseLibrary.Security.PermissionType);
            // 
            // comboBoxComponentType
            // 
            this.comboBoxComponentType.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.comboBoxComponentType.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.bindingSourcePermissionType, "Scope", true));
            this.comboBoxComponentType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxComponentType.Font = new System.Drawing.Font("Tahoma", 9F);
            this.comboBoxComponentType.ForeColor = System.Drawing.Color.MidnightBlue;
            this.comboBoxComponentType.FormattingEnabled = true;
            this.comboBoxComponentType.Location = new System.Drawing.Point(125, 31);
            this.comboBoxComponentType.Name = "comboBoxComponentType";
            this.comboBoxComponentType.Size = new System.Drawing.Size(193, 22);
            this.comboBoxComponentType.TabIndex = 3;
            // 
            // PermissionTypeFormUserControl
            // 
            this.AutoScroll = true;
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Controls.Add(this.layoutManagerformPermissionType);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "PermissionTypeFormUserControl";
            this.Size = new System.Drawing.Size(692, 58);
            this.layoutManagerformPermissionType.ResumeLayout(false);
            this.layoutManagerformPermissionType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourcePermissionType)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel layoutManagerformPermissionType;
        private Infragistics.Win.Misc.UltraLabel labelDescription;
        private Infragistics.Win.Misc.UltraLabel labelComponentType;
        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.BindingSource bindingSourcePermissionType;
        private System.Windows.Forms.ComboBox comboBoxComponentType;
    }
}
