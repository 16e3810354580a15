/*
 * Dialog bound to one TestDefinition that fills its boxes from the definition and lists each
 * action by its Description. Removing an action changes the definition's action list at once, so
 * Cancel does not bring a removed action back.
 */
using System;
using System.Windows.Forms;

namespace Vallevan.ActionLogger
{
	/// <summary>
	/// Names a recorded test and lets its actions be reviewed; an action opened and deleted in
	/// EditAction leaves the test. The definition's name, description and type are set only on OK.
	/// </summary>
	public class EditTestInformation : System.Windows.Forms.Form
	{
		private TestDefinition m_Definition;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtDescription;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox cmbType;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ListBox listActions;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;

		public EditTestInformation(TestDefinition definition)
		{
			InitializeComponent();
			m_Definition = definition;
			// An empty name shows the definition's suggestion in the box; the definition itself
			// keeps the empty name until OK writes the box back.
			txtName.Text = definition.Name.Length > 0 ? definition.Name : definition.GetTestNameSuggestion();
			txtDescription.Text = definition.Description;
			// The enum values are bound first so that SelectedItem can match the definition's
			// current TestType.
			cmbType.DataSource = Enum.GetValues(typeof(TestType));
			cmbType.SelectedItem = definition.Type;
			LoadActions();
		}

		private void LoadActions()
		{
			// Clearing first keeps a reload from duplicating rows, so each list position stays
			// equal to its index in Actions, which the double-click handler relies on.
			listActions.Items.Clear();
			foreach (Action action in m_Definition.Actions)
				listActions.Items.Add(action.ActionInformation.Description);
		}

		private void listActions_DoubleClick(object sender, EventArgs e)
		{
			// -1 when nothing is selected, so the handler returns.
			int index = listActions.SelectedIndex;
			if (index < 0)
				return;
			EditAction editAction = new EditAction(m_Definition.Actions[index].ActionInformation);
			if (editAction.ShowDialog(this) == DialogResult.Ignore)
			{
				// Ignore from EditAction means delete; the list is rebuilt so positions match
				// Actions again.
				m_Definition.Actions.RemoveAt(index);
				LoadActions();
			}
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			m_Definition.Name = txtName.Text;
			m_Definition.Description = txtDescription.Text;
			m_Definition.Type = (TestType)cmbType.SelectedItem;
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtDescription = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.cmbType = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.listActions = new System.Windows.Forms.ListBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 11);
			this.label1.Name = "label1";
			this.label1.Text = "Name";
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(112, 8);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(336, 20);
			this.txtName.TabIndex = 0;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 39);
			this.label2.Name = "label2";
			this.label2.Text = "Description";
			// 
			// txtDescription
			// 
			this.txtDescription.Location = new System.Drawing.Point(112, 36);
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.Size = new System.Drawing.Size(336, 20);
			this.txtDescription.TabIndex = 1;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 67);
			this.label3.Name = "label3";
			this.label3.Text = "Type";
			// 
			// cmbType
			// 
			this.cmbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbType.Location = new System.Drawing.Point(112, 64);
			this.cmbType.Name = "cmbType";
			this.cmbType.Size = new System.Drawing.Size(160, 21);
			this.cmbType.TabIndex = 2;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 96);
			this.label4.Name = "label4";
			this.label4.Text = "Actions";
			// 
			// listActions
			// 
			this.listActions.Location = new System.Drawing.Point(112, 96);
			this.listActions.Name = "listActions";
			this.listActions.Size = new System.Drawing.Size(336, 160);
			this.listActions.TabIndex = 3;
			this.listActions.DoubleClick += new System.EventHandler(this.listActions_DoubleClick);
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(292, 272);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 4;
			this.btnOk.Text = "&OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(373, 272);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "&Cancel";
			// 
			// EditTestInformation
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(456, 304);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.listActions);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.cmbType);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.txtDescription);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditTestInformation";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Test Information";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
