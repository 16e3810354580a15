using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Web.Security;
using System.Windows.Forms;

namespace Vallevan.Security.UI
{
    partial class UserWorkWith
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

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
            this.membershipUserBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.membershipUserDataGridView = new System.Windows.Forms.DataGridView();
            this.columnUserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCreationDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnLastActivityDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnIsOnline = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelUserName = new System.Windows.Forms.Label();
            this.labelEmail = new System.Windows.Forms.Label();
            this.textBoxUserName = new System.Windows.Forms.TextBox();
            this.textBoxEmail = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.membershipUserBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.membershipUserDataGridView)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // membershipUserBindingSource
            // 
            this.membershipUserBindingSource.DataSource = typeof(System.Web.Security.MembershipUser);
            // 
            // membershipUserDataGridView
            // 
            this.membershipUserDataGridView.AllowUserToAddRows = false;
            this.membershipUserDataGridView.AllowUserToOrderColumns = true;
            this.membershipUserDataGridView.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.Lavender;
            this.membershipUserDataGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.membershipUserDataGridView.AutoGenerateColumns = false;
            this.membershipUserDataGridView.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.membershipUserDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.membershipUserDataGridView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.MidnightBlue;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 9F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.membershipUserDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.membershipUserDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnUserName,
            this.dataGridViewTextBoxColumn6,
            this.columnCreationDate,
            this.columnLastActivityDate,
            this.columnIsOnline});
            this.tableLayoutPanel1.SetColumnSpan(this.membershipUserDataGridView, 2);
            this.membershipUserDataGridView.DataSource = this.membershipUserBindingSource;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Tahoma", 9F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.CadetBlue;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.membershipUserDataGridView.DefaultCellStyle = dataGridViewCellStyle3;
            this.membershipUserDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.membershipUserDataGridView.EnableHeadersVisualStyles = false;
            this.membershipUserDataGridView.Location = new System.Drawing.Point(8, 64);
            this.membershipUserDataGridView.MinimumSize = new System.Drawing.Size(715, 265);
            this.membershipUserDataGridView.MultiSelect = false;
            this.membershipUserDataGridView.Name = "membershipUserDataGridView";
            this.membershipUserDataGridView.ReadOnly = true;
            this.membershipUserDataGridView.RowHeadersVisible = false;
            this.membershipUserDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.membershipUserDataGridView.Size = new System.Drawing.Size(715, 265);
            this.membershipUserDataGridView.TabIndex = 0;
            this.membershipUserDataGridView.Scroll += new System.Windows.Forms.ScrollEventHandler(this.membershipUserDataGridView_Scroll);
            // 
            // columnUserName
            // 
            this.columnUserName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.columnUserName.DataPropertyName = "UserName";
            this.columnUserName.HeaderText = "User Name";
            this.columnUserName.Name = "dataGridViewTextBoxColumn5";
            this.columnUserName.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn6.DataPropertyName = "Email";
            this.dataGridViewTextBoxColumn6.HeaderText = "E-Mail";
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.ReadOnly = true;
            // 
            // columnCreationDate
            // 
            this.columnCreationDate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.columnCreationDate.DataPropertyName = "CreationDate";
            this.columnCreationDate.HeaderText = "CreationDate";
            this.columnCreationDate.Name = "CreationDate";
            this.columnCreationDate.ReadOnly = true;
            // 
            // columnLastActivityDate
            // 
            this.columnLastActivityDate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.columnLastActivityDate.DataPropertyName = "LastActivityDate";
            this.columnLastActivityDate.HeaderText = "Last Activity Date";
            this.columnLastActivityDate.Name = "dataGridViewTextBoxColumn11";
            this.columnLastActivityDate.ReadOnly = true;
            // 
            // columnIsOnline
            // 
            this.columnIsOnline.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.columnIsOnline.DataPropertyName = "IsOnline";
            this.columnIsOnline.HeaderText = "IsOnline";
            this.columnIsOnline.Name = "IsOnline";
            this.columnIsOnline.ReadOnly = true;
            this.columnIsOnline.Width = 55;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.membershipUserDataGridView, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.labelUserName, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelEmail, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.textBoxUserName, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.textBoxEmail, 1, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(5);
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(731, 337);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // labelUserName
            // 
            this.labelUserName.AutoSize = true;
            this.labelUserName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelUserName.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelUserName.Location = new System.Drawing.Point(8, 5);
            this.labelUserName.Name = "label1";
            this.labelUserName.Size = new System.Drawing.Size(70, 28);
            this.labelUserName.TabIndex = 1;
            this.labelUserName.Text = "User Name:";
            // 
            // labelEmail
            // 
            this.labelEmail.AutoSize = true;
            this.labelEmail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelEmail.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelEmail.Location = new System.Drawing.Point(8, 33);
            this.labelEmail.Name = "label2";
            this.labelEmail.Size = new System.Drawing.Size(70, 28);
            this.labelEmail.TabIndex = 2;
            this.labelEmail.Text = "E-mail:";
            // 
            // textBoxUserName
            // 
            this.textBoxUserName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxUserName.Font = new System.Drawing.Font("Tahoma", 9F);
            this.textBoxUserName.ForeColor = System.Drawing.Color.MidnightBlue;
            this.textBoxUserName.Location = new System.Drawing.Point(84, 8);
            this.textBoxUserName.Name = "textBoxUserName";
            this.textBoxUserName.Size = new System.Drawing.Size(639, 22);
            this.textBoxUserName.TabIndex = 3;
            // 
            // textBoxEmail
            // 
            this.textBoxEmail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxEmail.Font = new System.Drawing.Font("Tahoma", 9F);
            this.textBoxEmail.ForeColor = System.Drawing.Color.MidnightBlue;
            this.textBoxEmail.Location = new System.Drawing.Point(84, 36);
            this.textBoxEmail.Name = "textBoxEmail";
            this.textBoxEmail.Size = new System.Drawing.Size(639, 22);
            this.textBoxEmail.TabIndex = 4;
            // 
            // UserWorkWith
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "UserWorkWith";
            this.Size = new System.Drawing.Size(731, 337);
            ((System.ComponentModel.ISupportInitialize)(this.membershipUserBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.membershipUserDataGridView)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.BindingSource membershipUserBindingSource;
        private System.Windows.Forms.DataGridView membershipUserDataGridView;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label labelUserName;
        private System.Windows.Forms.Label labelEmail;
        private System.Windows.Forms.TextBox textBoxUserName;
        private System.Windows.Forms.TextBox textBoxEmail;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnUserName;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCreationDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnLastActivityDate;
        private System.Windows.Forms.DataGridViewCheckBoxColumn columnIsOnline;

    }
}
