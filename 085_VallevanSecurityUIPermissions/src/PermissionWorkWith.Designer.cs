namespace Vallevan.Security.UI.Permissions
{
    partial class PermissionWorkWith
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.permissionTypeDataGridView = new System.Windows.Forms.DataGridView();
            this.columnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.descriptionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.permissionTypeDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(Vallevan.EnterpriseLibrary.Security.PermissionDefinition);
            // 
            // permissionTypeDataGridView
            // 
            this.permissionTypeDataGridView.AllowUserToAddRows = false;
            this.permissionTypeDataGridView.AllowUserToDeleteRows = false;
            this.permissionTypeDataGridView.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.Lavender;
            this.permissionTypeDataGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.permissionTypeDataGridView.AutoGenerateColumns = false;
            this.permissionTypeDataGridView.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.permissionTypeDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.permissionTypeDataGridView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.MidnightBlue;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 9F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.permissionTypeDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.permissionTypeDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnName,
            this.descriptionColumn});
            this.permissionTypeDataGridView.DataSource = this.bindingSource;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Tahoma", 9F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.CadetBlue;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.permissionTypeDataGridView.DefaultCellStyle = dataGridViewCellStyle3;
            this.permissionTypeDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.permissionTypeDataGridView.EnableHeadersVisualStyles = false;
            this.permissionTypeDataGridView.Location = new System.Drawing.Point(5, 5);
            this.permissionTypeDataGridView.Name = "permissionTypeDataGridView";
            this.permissionTypeDataGridView.ReadOnly = true;
            this.permissionTypeDataGridView.RowHeadersVisible = false;
            this.permissionTypeDataGridView.RowHeadersWidth = 5;
            this.permissionTypeDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.permissionTypeDataGridView.Size = new System.Drawing.Size(779, 405);
            this.permissionTypeDataGridView.TabIndex = 1;
            // 
            // columnName
            // 
            this.columnName.DataPropertyName = "Name";
            this.columnName.HeaderText = "Name";
            this.columnName.Name = "columnName";
            this.columnName.ReadOnly = true;
            this.columnName.Width = 200;
            // 
            // descriptionColumn
            // 
            this.descriptionColumn.DataPropertyName = "Description";
            this.descriptionColumn.HeaderText = "Description";
            this.descriptionColumn.Name = "descriptionColumn";
            this.descriptionColumn.ReadOnly = true;
            this.descriptionColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.descriptionColumn.Width = 300;
            // 
            // PermissionWorkWith
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.permissionTypeDataGridView);
            this.Name = "PermissionWorkWith";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(789, 415);
            this.Load += new System.EventHandler(PermssionTypeWorkWith2_Load);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.permissionTypeDataGridView)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.BindingSource bindingSource;
        private System.Windows.Forms.DataGridView permissionTypeDataGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnName;
        private System.Windows.Forms.DataGridViewTextBoxColumn descriptionColumn;
    }
}
