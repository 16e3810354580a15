/*
 * A modal form that lets the user map attributes of a rule's source object onto the primary-key
 * attributes of its target table. EditProperty first calls the rule's PropertiesToObject and
 * LoadFromToObjects. LoadFromToObjects looks up both objects, fills the two grid columns' dropdown
 * lists and copies the rule's existing mappings into grid rows. The form is then shown, and only
 * when it closes with OK is rule.Attributes rebuilt from the grid. The shared canAddRow flag
 * limits the row count to the number of key columns. ValidateAttributes runs on OK and keeps the
 * form open while the mapping is empty or has duplicates.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Jalnora.ReverseEngineering.Core;
using Jalnora.ReverseEngineering.Core.DB;
using Jalnora.ReverseEngineering.Core.Rules;
using Jalnora.ReverseEngineering.Config;
using Jalnora.ReverseEngineering.Config.Properties;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.Misc;

namespace Jalnora.ReverseEngineering.Controls
{
	public class AddRelationRuleEditor : System.Windows.Forms.Form, IPropertyEditor
	{
		private DBObject fromObj;
		private DBObject toObj;
		private AddRelationRule rule;
		/// <summary>
		/// Recomputed by UpdateCanAddRow and read by attsGrid_BeforeRowInsert; starts true, so
		/// inserts are allowed until a target table is loaded.
		/// </summary>
		private bool canAddRow = true;
		private System.Windows.Forms.GroupBox fromGroup;
		private Infragistics.Win.UltraWinGrid.UltraGrid attsGrid;
		private Infragistics.Win.UltraWinDataSource.UltraDataSource ultraDataSource1;
		private Infragistics.Win.Misc.UltraButton OKBtn;
		private Infragistics.Win.Misc.UltraButton CancelBtn;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AddRelationRuleEditor()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			rule = null;
			fromObj = null;
			toObj = null;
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Relation", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("From Attribute");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("To Attribute");
			Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn1 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("From Attribute");
			Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn2 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("To Attribute");
			this.fromGroup = new System.Windows.Forms.GroupBox();
			this.attsGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.ultraDataSource1 = new Infragistics.Win.UltraWinDataSource.UltraDataSource();
			this.OKBtn = new Infragistics.Win.Misc.UltraButton();
			this.CancelBtn = new Infragistics.Win.Misc.UltraButton();
			this.fromGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.attsGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraDataSource1)).BeginInit();
			this.SuspendLayout();
			// 
			// fromGroup
			// 
			this.fromGroup.Controls.Add(this.attsGrid);
			this.fromGroup.Location = new System.Drawing.Point(8, 8);
			this.fromGroup.Name = "fromGroup";
			this.fromGroup.Size = new System.Drawing.Size(392, 144);
			this.fromGroup.TabIndex = 2;
			this.fromGroup.TabStop = false;
			this.fromGroup.Text = "Relation";
			// 
			// attsGrid
			// 
			this.attsGrid.DataSource = this.ultraDataSource1;
			this.attsGrid.DisplayLayout.AddNewBox.Hidden = false;
			this.attsGrid.DisplayLayout.AddNewBox.Prompt = " ";
			ultraGridBand1.AddButtonCaption = "Add";
			ultraGridColumn1.Header.VisiblePosition = 0;
			ultraGridColumn1.Width = 171;
			ultraGridColumn2.Header.VisiblePosition = 1;
			ultraGridColumn2.Width = 166;
			ultraGridBand1.Columns.AddRange(new object[] {
															 ultraGridColumn1,
															 ultraGridColumn2});
			this.attsGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			this.attsGrid.DisplayLayout.RowConnectorColor = System.Drawing.SystemColors.Control;
			this.attsGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
			this.attsGrid.Location = new System.Drawing.Point(8, 16);
			this.attsGrid.Name = "attsGrid";
			this.attsGrid.Size = new System.Drawing.Size(376, 120);
			this.attsGrid.TabIndex = 3;
			this.attsGrid.BeforeRowInsert += new Infragistics.Win.UltraWinGrid.BeforeRowInsertEventHandler(this.attsGrid_BeforeRowInsert);
			this.attsGrid.AfterRowInsert += new Infragistics.Win.UltraWinGrid.RowEventHandler(this.attsGrid_AfterRowInsert);
			this.attsGrid.AfterRowsDeleted += new System.EventHandler(this.attsGrid_AfterRowsDeleted);
			// 
			// ultraDataSource1
			// 
			this.ultraDataSource1.Band.Columns.AddRange(new object[] {
																		 ultraDataColumn1,
																		 ultraDataColumn2});
			this.ultraDataSource1.Band.Key = "Relation";
			// 
			// OKBtn
			// 
			this.OKBtn.Location = new System.Drawing.Point(112, 168);
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.Size = new System.Drawing.Size(80, 24);
			this.OKBtn.TabIndex = 3;
			this.OKBtn.Text = "OK";
			this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click_1);
			// 
			// CancelBtn
			// 
			this.CancelBtn.Location = new System.Drawing.Point(208, 168);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(80, 24);
			this.CancelBtn.TabIndex = 4;
			this.CancelBtn.Text = "Cancel";
			this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click_1);
			// 
			// AddRelationRuleEditor
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(406, 204);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.OKBtn);
			this.Controls.Add(this.fromGroup);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Name = "AddRelationRuleEditor";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Attributes Selection";
			this.fromGroup.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.attsGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraDataSource1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		public Jalnora.ReverseEngineering.Core.Rules.AddRelationRule Rule
		{
			get {return this.rule;}
			set {this.rule = value;}
		}

		#region IPropertyEditor Members

		/// <summary>
		/// Does nothing when no rule is set; a cancelled form leaves rule.Attributes untouched.
		/// </summary>
		public void EditProperty(Jalnora.ReverseEngineering.Config.Properties.CustomProperty prop)
		{
			if (this.rule !=null) 
			{
				this.rule.PropertiesToObject();
				// Reset first so that a Cancel set by LoadFromToObjects when the target has no key
				// can be told apart, and the form is not shown in that case.
				this.DialogResult = DialogResult.None;
				LoadFromToObjects();
				if (this.DialogResult == DialogResult.Cancel)
					return;
				if (this.ShowDialog() == DialogResult.OK)
				{
					BindGridToRule();
				}
			}
		}

		#endregion


		/// <summary>
		/// ShowDialog then returns Cancel, so EditProperty skips BindGridToRule.
		/// </summary>
		private void CancelAndClose()
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		#region Private Interface

		// Fills the rule attributes from the grid rows
		private void BindGridToRule ()
		{
			// Cleared first so that rows deleted in the grid also leave the rule; each remaining
			// row becomes one ForeignKey, in grid order.
			this.rule.Attributes.Clear();
			foreach (UltraGridRow row in this.attsGrid.Rows)
			{
				rule.Attributes.Add(new AddRelationRule.ForeignKey(row.Cells[0].Text,row.Cells[1].Text));
			}
		}

		// Load from and to objects of the rule
		private void LoadFromToObjects()
		{
			// If either lookup returns null, nothing is loaded, DialogResult stays None and the
			// form still opens.
			this.fromObj = DVGSystemClass.Instance.GetSelectedObject(rule.ObjName);
			this.toObj = DVGSystemClass.Instance.GetSelectedObject(rule.ToTableName);
			if ((this.fromObj != null)&&(this.toObj != null))	
			{
				// The cast expects the target object to be a DBTable.
				DBAttributeCollection PK = ((DBTable)toObj).GetKey();
				if (PK.Count == 0)
				{
					MessageBox.Show("TO table does not have primary key", "Warning", MessageBoxButtons.OK,MessageBoxIcon.Warning);
					this.DialogResult = DialogResult.Cancel;
					return;
				}else{
					// The From column offers every attribute of the source object, while the To
					// column offers only the target's key attributes.
					UltraGridColumn fromCol = this.attsGrid.DisplayLayout.Bands[0].Columns[0];
					UltraGridColumn toCol = this.attsGrid.DisplayLayout.Bands[0].Columns[1];
					ValueList fromItems = new Infragistics.Win.ValueList();
					foreach (DBAttribute att in this.fromObj.Attributes)
						fromItems.ValueListItems.Add(att.ExternalName);	
					fromCol.ValueList = fromItems;
					ValueList toItems = new Infragistics.Win.ValueList();
					foreach (DBAttribute att in PK)
						toItems.ValueListItems.Add(att.ExternalName);	
					toCol.ValueList = toItems;
					AddRuleAttributesAsRows();
				}
			}
		}


		// Fill grid rows using rule attributes
		private void AddRuleAttributesAsRows()
		{
			((UltraDataSource)this.attsGrid.DataSource).Rows.Clear();
			foreach(AddRelationRule.ForeignKey att in rule.Attributes)
			{
				((UltraDataSource)this.attsGrid.DataSource).Rows.Add(false, new object[] {att.fromAttName,att.toAttName});
			}
			// Recomputed here because the row count changes when the rows are replaced.
			UpdateCanAddRow();
		}

		// Determines if a row can be added to the grid
		// True if the primary key has not been assigned completely
		private void UpdateCanAddRow()
		{
			if (this.toObj != null)
			{
				DBAttributeCollection PK = ((DBTable)toObj).GetKey();
				// For example, with a two-column key and two rows this gives false, so a third
				// insert is refused; deleting a row makes it true again.
				this.canAddRow = (PK.Count > this.attsGrid.Rows.Count);
			}
		}


		// Validates the attributes mapping
		// Returns true if the mapping is valid
		private bool ValidateAttributes()
		{
			// An empty mapping is rejected before the duplicate check.
			if (this.attsGrid.Rows.Count == 0)
			{
				MessageBox.Show("No attributes added", "Warning", MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;
			}
			
			ArrayList usedFromAtts = new ArrayList();
			ArrayList usedToAtts = new ArrayList();
			// Each source and each target attribute may appear once; rows are scanned in order,
			// and the first repeat is reported, e.g. rows (A,X),(B,X) report "X has more than one
			// relation".
			foreach (UltraGridRow row in this.attsGrid.Rows)
			{
				if (!usedFromAtts.Contains(row.Cells[0].Text))
					usedFromAtts.Add(row.Cells[0].Text);
				else
				{
					MessageBox.Show(row.Cells[0].Text+" has more than one relation", "Warning", MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return false;
				}
				if (!usedToAtts.Contains(row.Cells[1].Text))
					usedToAtts.Add(row.Cells[1].Text);
				else
				{
					MessageBox.Show(row.Cells[1].Text+" has more than one relation", "Warning", MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return false;
				}
			}
			return true;
		}

		#endregion

		#region Control Events Handlers
		private void attsGrid_AfterRowInsert(object sender, Infragistics.Win.UltraWinGrid.RowEventArgs e)
		{
			UpdateCanAddRow();
		}

		private void attsGrid_BeforeRowInsert(object sender, Infragistics.Win.UltraWinGrid.BeforeRowInsertEventArgs e)
		{
			if (!this.canAddRow)
			{
				MessageBox.Show("The table primary key is already assigned", "Warning", MessageBoxButtons.OK,MessageBoxIcon.Warning);
				e.Cancel = true;
			}
		}

		private void attsGrid_AfterRowsDeleted(object sender, System.EventArgs e)
		{
			UpdateCanAddRow();
		}

		private void OKBtn_Click_1(object sender, System.EventArgs e)
		{
			// When validation fails, DialogResult is not set and the form stays open for
			// correction.
			if(ValidateAttributes())
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		private void CancelBtn_Click_1(object sender, System.EventArgs e)
		{
			CancelAndClose();
		}
		#endregion
	}
}
