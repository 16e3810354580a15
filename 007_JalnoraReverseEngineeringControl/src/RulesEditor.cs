/*
 * User control for creating, editing, deleting, loading and saving the rules held by
 * DVGSystemClass.Instance. The combo picks a rule type, and SetNewRule builds a fresh Rule and
 * shows its Properties in the PropertyGrid; AddBtn then validates and stores it. Picking an entry
 * in the right-hand list loads that existing Rule into the same grid and switches AddBtn to "Save"
 * mode. currentRule, the AddBtn caption and the selectedFromList flag are the shared state that
 * ties these handlers together. After every change to the stored rules the list is rebuilt and
 * RedoAnalysisFlag is set.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using Jalnora.ReverseEngineering.Core;
using Jalnora.ReverseEngineering.Core.Rules;
using Jalnora.ReverseEngineering.Config;

using Infragistics.Win;
using Infragistics.Win.Misc;

namespace Jalnora.ReverseEngineering.Controls
{
	/// <summary>
	/// Summary description for RulesEditor.
	/// </summary>
	public class RulesEditor : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox ComboRules;
		private System.Windows.Forms.PropertyGrid RuleGrid;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.GroupBox groupBox2;
		private UltraButton AddBtn;
		private System.Windows.Forms.ListBox RulesList;
		private UltraButton DeleteBtn;
		/// <summary>
		/// Flat list of the grid's property items. RefreshGridItems refreshes it, and the Tab
		/// handlers walk it to find the next or previous property.
		/// </summary>
		private GridItemCollection allGridItems;
		/// <summary>
		/// Set while RulesList_SelectedIndexChanged writes ComboRules.Text, so the combo's change
		/// handler does not replace the chosen rule with a new one.
		/// </summary>
		private bool selectedFromList;
		/// <summary>
		/// One editor instance shared with AddRelationRule through its static PropertyEditor. Its
		/// Rule is repointed whenever an Add Relation rule becomes current.
		/// </summary>
		private AddRelationRuleEditor addRelationEditor = null;
		/// <summary>
		/// Rule shown in the grid: either a new unsaved rule or one taken from RulesList. AddBtn
		/// applies the grid's edits to this object in place.
		/// </summary>
		private Rule currentRule;
		private UltraButton LoadBtn;
		private UltraButton SaveBtn;
		private OpenFileDialog openFileDlg;
		private SaveFileDialog saveFileDlg;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public RulesEditor()
		{
			InitializeComponent();
			selectedFromList = false;

			LoadRulesList();
			currentRule = null;
			// This fires ComboRules_SelectedIndexChanged, which creates a Rename rule and fills
			// the grid, so the grid has a selected item before RefreshGridItems runs. Index 0 must
			// not be Add Relation, because addRelationEditor is only created below.
			ComboRules.SelectedIndex = 0;
			// Second refresh, this time attaching the Tab key listener.
			RefreshGridItems(true);
			addRelationEditor = new AddRelationRuleEditor();
			AddRelationRule.PropertyEditor = addRelationEditor;

			ComboRules.KeyPress += new KeyPressEventHandler(ComboRules_KeyPress); 
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
            this.label1 = new System.Windows.Forms.Label();
            this.ComboRules = new System.Windows.Forms.ComboBox();
            this.RuleGrid = new System.Windows.Forms.PropertyGrid();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.AddBtn = new Infragistics.Win.Misc.UltraButton();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.DeleteBtn = new Infragistics.Win.Misc.UltraButton();
            this.RulesList = new System.Windows.Forms.ListBox();
            this.LoadBtn = new Infragistics.Win.Misc.UltraButton();
            this.SaveBtn = new Infragistics.Win.Misc.UltraButton();
            this.openFileDlg = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDlg = new System.Windows.Forms.SaveFileDialog();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label1.Location = new System.Drawing.Point(16, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Rule Types:";
            // 
            // ComboRules
            // 
            this.ComboRules.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ComboRules.Items.AddRange(new object[] {
            "Rename",
            "Replace",
            "Change Type",
            "Add Relation"});
            this.ComboRules.Location = new System.Drawing.Point(88, 24);
            this.ComboRules.Name = "ComboRules";
            this.ComboRules.Size = new System.Drawing.Size(216, 21);
            this.ComboRules.TabIndex = 1;
            this.ComboRules.SelectedIndexChanged += new System.EventHandler(this.ComboRules_SelectedIndexChanged);
            // 
            // RuleGrid
            // 
            this.RuleGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			            | System.Windows.Forms.AnchorStyles.Left)
			            | System.Windows.Forms.AnchorStyles.Right)));
            this.RuleGrid.CommandsVisibleIfAvailable = true;
            this.RuleGrid.LargeButtons = false;
            this.RuleGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.RuleGrid.Location = new System.Drawing.Point(8, 56);
            this.RuleGrid.Name = "RuleGrid";
            this.RuleGrid.Size = new System.Drawing.Size(304, 222);
            this.RuleGrid.TabIndex = 2;
            this.RuleGrid.Text = "PropertyGrid";
            this.RuleGrid.ViewBackColor = System.Drawing.SystemColors.Window;
            this.RuleGrid.ViewForeColor = System.Drawing.SystemColors.WindowText;
            this.RuleGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.RuleGrid_PropertyValueChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.AddBtn);
            this.groupBox1.Controls.Add(this.RuleGrid);
            this.groupBox1.Controls.Add(this.ComboRules);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupBox1.Location = new System.Drawing.Point(5, 5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(320, 334);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "New Rule";
            // 
            // AddBtn
            // 
            this.AddBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.AddBtn.Location = new System.Drawing.Point(120, 294);
            this.AddBtn.Name = "AddBtn";
            this.AddBtn.TabIndex = 3;
            this.AddBtn.Text = "Add Rule";
            this.AddBtn.Click += new System.EventHandler(this.AddBtn_Click);
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(325, 5);
            this.splitter1.MinExtra = 300;
            this.splitter1.MinSize = 320;
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 334);
            this.splitter1.TabIndex = 4;
            this.splitter1.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.SaveBtn);
            this.groupBox2.Controls.Add(this.LoadBtn);
            this.groupBox2.Controls.Add(this.DeleteBtn);
            this.groupBox2.Controls.Add(this.RulesList);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(328, 5);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(307, 334);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Existing Rules";
            // 
            // DeleteBtn
            // 
            this.DeleteBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.DeleteBtn.Location = new System.Drawing.Point(208, 296);
            this.DeleteBtn.Name = "DeleteBtn";
            this.DeleteBtn.Size = new System.Drawing.Size(56, 23);
            this.DeleteBtn.TabIndex = 1;
            this.DeleteBtn.Text = "Delete";
            this.DeleteBtn.Click += new System.EventHandler(this.DeleteBtn_Click);
            // 
            // RulesList
            // 
            this.RulesList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			            | System.Windows.Forms.AnchorStyles.Left)
			            | System.Windows.Forms.AnchorStyles.Right)));
            this.RulesList.HorizontalScrollbar = true;
            this.RulesList.Location = new System.Drawing.Point(8, 24);
            this.RulesList.Name = "RulesList";
            this.RulesList.Size = new System.Drawing.Size(294, 251);
            this.RulesList.TabIndex = 0;
            this.RulesList.SelectedIndexChanged += new System.EventHandler(this.RulesList_SelectedIndexChanged);
            // 
            // LoadBtn
            // 
            this.LoadBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.LoadBtn.Location = new System.Drawing.Point(48, 296);
            this.LoadBtn.Name = "LoadBtn";
            this.LoadBtn.Size = new System.Drawing.Size(56, 23);
            this.LoadBtn.TabIndex = 2;
            this.LoadBtn.Text = "Load";
            this.LoadBtn.Click += new System.EventHandler(this.LoadBtn_Click);
            // 
            // SaveBtn
            // 
            this.SaveBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.SaveBtn.Location = new System.Drawing.Point(128, 296);
            this.SaveBtn.Name = "SaveBtn";
            this.SaveBtn.Size = new System.Drawing.Size(56, 23);
            this.SaveBtn.TabIndex = 3;
            this.SaveBtn.Text = "Save";
            this.SaveBtn.Click += new System.EventHandler(this.SaveBtn_Click);
            // 
            // openFileDlg
            // 
            this.openFileDlg.DefaultExt = "rules";
            this.openFileDlg.Filter = "DBRet rules (*.rules)|*.rules";
            this.openFileDlg.RestoreDirectory = true;
            this.openFileDlg.Title = "Rules file selection";
            // 
            // saveFileDlg
            // 
            this.saveFileDlg.DefaultExt = "rules";
            this.saveFileDlg.Filter = "DBRet rules (*.rules)|*.rules";
            this.saveFileDlg.RestoreDirectory = true;
            this.saveFileDlg.Title = "Save rules file";
            // 
            // RulesEditor
            // 
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.groupBox1);
            this.DockPadding.All = 5;
            this.Name = "RulesEditor";
            this.Size = new System.Drawing.Size(640, 344);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Re-extracts the list of the properties from the grid. We need to be aware of this whenever
		/// we set or change the visibility of the elements we want to display/hide. Since we want to bind
		/// a second listener to an object in the grid once we started editing a specific property we need to
		/// find the component in the grid on the go and bind directly an eventhandler instead of relying on the grid
		/// event to find out when a component gets the focus.
		/// </summary>
		private void RefreshGridItems(bool addListener)
		{
			// Switching to NoSort first makes the selected item's parent the flat list of every
			// property rather than one category. Categorized is restored afterwards for display.
			RuleGrid.PropertySort = PropertySort.NoSort;
			allGridItems = RuleGrid.SelectedGridItem.Parent.GridItems;

			// Mono's grid has no active control until it gets the focus, and then no Tab hook.
			if (addListener && RuleGrid.ActiveControl != null)
				RuleGrid.ActiveControl.Controls[1].KeyDown +=new KeyEventHandler(RuleGrid_KeyDown);

			RuleGrid.PropertySort = PropertySort.Categorized;
			RuleGrid.Refresh();
		}

		/// <summary>
		/// Adds a new rule or saves the editing one
		/// </summary>
		private void AddBtn_Click(object sender, System.EventArgs e)
		{
			// Nothing happens when no rule type is chosen or validation fails; the validators have
			// already shown their warning.
			if (currentRule == null || !ValidProperties())
				return;

			// Get the values from the Properties objects
			currentRule.PropertiesToObject();

			// The caption doubles as the mode. "Add Rule" stores the new rule. "Save" means
			// currentRule is already a stored rule that PropertiesToObject above has updated in
			// place, so only the caption is reset.
			if (AddBtn.Text.Equals("Add Rule"))
			{
				DVGSystemClass.Instance.AddRule(currentRule);
			}
			else if (AddBtn.Text.Equals("Save"))
			{
				AddBtn.Text = "Add Rule";
			}

			LoadRulesList();
			// Starts a fresh rule of the combo's current type, so later edits do not change the
			// rule just stored.
			SetNewRule();
			DVGSystemClass.Instance.RedoAnalysisFlag = true;
		}

		/// <summary>
		/// Deletes a rule from the list
		/// </summary>
		private void DeleteBtn_Click(object sender, System.EventArgs e)
		{
            // All selected items are deleted together; an empty selection does nothing.
            if (RulesList.SelectedItems.Count == 0)
				return;

            RuleCollection rulesToDelete = new RuleCollection();
            foreach (object rule in RulesList.SelectedItems)
                rulesToDelete.Add((Rule)rule);

			DVGSystemClass.Instance.DeleteAndUndoRules(rulesToDelete);
			LoadRulesList();
			SetNewRule();
			DVGSystemClass.Instance.RedoAnalysisFlag = true;
		}

		/// <summary>
		/// Sets the corresponding properties of a new rule
		/// </summary>
		private void ComboRules_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!selectedFromList)
				SetNewRule();
		}

		private void SetNewRule()
		{
			currentRule = null;
			// Matches the combo's visible text. Any other text leaves currentRule null and the
			// grid unchanged.
			if (ComboRules.Text.Equals("Rename"))
			{
				currentRule = Rule.NewRule(Rule.RENAME);
			}
			else if (ComboRules.Text.Equals("Replace"))
			{
				currentRule = Rule.NewRule(Rule.REPLACE);
			}
			else if (ComboRules.Text.Equals("Change Type"))
			{
				currentRule = Rule.NewRule(Rule.CHANGE_TYPE);
			}
			else if (ComboRules.Text.Equals("Add Relation"))
			{
				currentRule = Rule.NewRule(Rule.ADD_RELATION);
				// The shared relation editor must point at the new rule before the grid shows it.
				addRelationEditor.Rule = (AddRelationRule) currentRule;
			}

			if (currentRule == null)
				return;

			// Copies the rule's values into its Properties object, which is what the grid edits;
			// AddBtn_Click copies them back with PropertiesToObject.
			currentRule.ObjectToProperties();
			RuleGrid.SelectedObject = currentRule.Properties;	

			// Refresh the editable attributes
			RefreshGridItems(false);
			AddBtn.Text = "Add Rule";
		}

		/// <summary>
		/// Validates the properties according to the type of the current rule
		/// </summary>
		private bool ValidProperties()
		{
			// Exact type match, so a subclass of one of these rule types falls through to true
			// without any checks.
			if (currentRule.GetType().Equals(typeof(RenameRule)))
				return ValidRenameRule();
			else if (currentRule.GetType().Equals(typeof(ReplaceRule)))
				return ValidReplaceRule();
			else if (currentRule.GetType().Equals(typeof(ChangeTypeRule)))
				return ValidChangeTypeRule();
			else if (currentRule.GetType().Equals(typeof(AddRelationRule)))
				return ValidAddRelationRule();
			else
				return true;
		}

		private bool ValidRenameRule()
		{
			string name = (string) currentRule.Properties.GetProperty("ObjName").Value;
			string newName = (string) currentRule.Properties.GetProperty("NewName").Value;
			
			// Whitespace-only values count as empty. The first failing field shows a warning and
			// ends the check.
			if (name.Trim().Equals(""))
			{
				MessageBox.Show(this,"The name can't be empty","Warning",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			if (newName.Trim().Equals(""))
			{
				MessageBox.Show(this,"The new name can't be empty","Warning",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			return true;
		}

		private bool ValidReplaceRule()
		{
			string oldText = (string) currentRule.Properties.GetProperty("ToReplace").Value;
			string newText = (string) currentRule.Properties.GetProperty("ReplaceWith").Value;
			
			if (oldText.Trim().Equals(""))
			{
				MessageBox.Show(this,"To replace property can't be empty","Warning",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			if (newText.Trim().Equals(""))
			{
				MessageBox.Show(this,"Replace with property can't be empty","Warning",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			return true;
		}

		private bool ValidChangeTypeRule()
		{
			string oldType = (string) currentRule.Properties.GetProperty("OldType").Value;
			string newType = (string) currentRule.Properties.GetProperty("NewType").Value;
			
			if (oldType.Trim().Equals(""))
			{
				MessageBox.Show(this,"Old type property can't be empty","Warning",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			if (newType.Trim().Equals(""))
			{
				MessageBox.Show(this,"New type property can't be empty","Warning",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			// Length and decimals may be left blank; any other value has to pass IsNumber.
			string oldLenght = currentRule.Properties.GetProperty("OldLength").Value.ToString();
			string oldDecimals = currentRule.Properties.GetProperty("OldDecimals").Value.ToString();
			string newLenght = currentRule.Properties.GetProperty("NewLength").Value.ToString();
			string newDecimals = currentRule.Properties.GetProperty("NewDecimals").Value.ToString();
			
			if (!oldLenght.Trim().Equals("") && !IsNumber(oldLenght))
			{
				MessageBox.Show(this,"Old length property must be numeric","Warning",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			if (!oldDecimals.Trim().Equals("") && !IsNumber(oldDecimals))
			{
				MessageBox.Show(this,"Old decimals property must be numeric","Warning",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			if (!newLenght.Trim().Equals("") && !IsNumber(newLenght))
			{
				MessageBox.Show(this,"New length property must be numeric","Warning",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			if (!newDecimals.Trim().Equals("") && !IsNumber(newDecimals))
			{
				MessageBox.Show(this,"New decimals property must be numeric","Warning",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			return true;
		}

		private bool ValidAddRelationRule()
		{
			string fromTable = (string) currentRule.Properties.GetProperty("FromTableName").Value; 
			string toTable = (string) currentRule.Properties.GetProperty("ToTableName").Value;

			if (fromTable.Trim().Equals(""))
			{
				MessageBox.Show(this,"Choose a FROM Table","Warning",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			if (toTable.Trim().Equals(""))
			{
				MessageBox.Show(this,"Choose a TO Table","Warning",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
            AddRelationRule.ForeignKeyAttributes relationAttributes = (AddRelationRule.ForeignKeyAttributes) currentRule.Properties.GetProperty("Attributes").Value;
			// Besides both table names, at least one attribute entry is required.
			if (relationAttributes.Count == 0)
			{
				MessageBox.Show(this,"No relation attributes added","Warning",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			return true;
		}

		private bool IsNumber(string text)
		{
			try
			{
				// The pattern is not anchored, so it succeeds when the text holds at least one
				// digit anywhere: "12" and "1a" pass, "ab" fails.
				Regex rg = new Regex(@"[0-9]+");
				return rg.IsMatch(text);
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Fills the rules list on the right
		/// </summary>
		private void LoadRulesList()
		{
			// Rebuilt from scratch in a fixed order: global, attribute, index, then table rules.
			// Items are the Rule objects themselves, so the list shows each rule's ToString and a
			// selection hands back the rule.
			RulesList.Items.Clear();

			foreach(Rule rule in DVGSystemClass.Instance.GlobalRules)
				RulesList.Items.Add(rule);
			foreach(Rule rule in DVGSystemClass.Instance.AttributeRules)
				RulesList.Items.Add(rule);
			foreach(Rule rule in DVGSystemClass.Instance.IndexRules)
				RulesList.Items.Add(rule);
			foreach(Rule rule in DVGSystemClass.Instance.TableRules)
				RulesList.Items.Add(rule);
		}

		private void RuleGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			// Lets the rule recompute its properties after an edit, then repaints so that changed
			// values show.
			if (currentRule != null)
				currentRule.RefreshProperties();
			RuleGrid.Refresh();
		}

		/// <summary>
		/// Selects a rule from the right rule list and show its properties in the left property grid
		/// </summary>
		private void RulesList_SelectedIndexChanged(object sender, System.EventArgs e)
		{			
			if (RulesList.SelectedItem == null)
				return;

			selectedFromList = true;
			// The list entry itself becomes currentRule, so later edits and Save act on the stored
			// rule.
			currentRule = (Rule) RulesList.SelectedItem;
			currentRule.ObjectToProperties();
			RuleGrid.SelectedObject = currentRule.Properties;

            Type currentType = currentRule.GetType();
            if (currentType.Equals(typeof(RenameRule)))
				ComboRules.Text = "Rename";
			else if (currentType.Equals(typeof(ReplaceRule)))
				ComboRules.Text = "Replace";
			else if (currentType.Equals(typeof(ChangeTypeRule)))
				ComboRules.Text = "Change Type";
			else if (currentType.Equals(typeof(AddRelationRule)))
			{
				ComboRules.Text = "Add Relation";
				addRelationEditor.Rule = (AddRelationRule) currentRule;
			}
			
			// Refresh the editable attributes
			RefreshGridItems(false);
			// Puts AddBtn into Save mode for this rule.
			AddBtn.Text = "Save";
			this.selectedFromList = false;
		}

		/// <summary>
		/// Avoids the combo from entering in editing mode if a key is pressed when having focus on it
		/// </summary>
		private void ComboRules_KeyPress(object sender, KeyPressEventArgs e)
		{
			e.Handled = true;
		}

		/// <summary>
		/// Sets the focus to the following property in the property grid when TAB key is pressed
		/// </summary>
		private void RuleGrid_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Tab)
			{
				if (!e.Shift)
					SetFocusNextProperty();
				else
					SetFocusPreviousProperty();
			}
		}

		private void SetFocusNextProperty()
		{
			GridItem g;
			IEnumerator gridItemEnumerator = allGridItems.GetEnumerator();
			while (gridItemEnumerator.MoveNext()) 
			{
				g = (GridItem) gridItemEnumerator.Current;
				// The current property is found by label, so two properties with the same label
				// resolve to the first. Past the last item it wraps: with A, B, C and C selected,
				// A is chosen.
				if (g.Label.Equals(RuleGrid.SelectedGridItem.Label))
				{
					if (gridItemEnumerator.MoveNext())
					{
						g = (GridItem)gridItemEnumerator.Current;
						g.Select();
					}
					else
						allGridItems[0].Select();

					// Moves keyboard focus to the control after the grid's first inner control in
					// tab order.
					GetNextControl(RuleGrid.ActiveControl.Controls[0],true).Focus();
					return;
				}
			}
		}

		private void SetFocusPreviousProperty()
		{
			GridItem g;
			int max = allGridItems.Count;
			for (int i=0; i<max; i++)
			{
				g = allGridItems[i];
				if(g.Label.Equals(RuleGrid.SelectedGridItem.Label))
				{					
					// Wraps backward: with A, B, C and A selected, C is chosen.
					if (i == 0)
						g = allGridItems[max-1];
					else
						g = allGridItems[i-1];

					g.Select();
					GetNextControl(RuleGrid.ActiveControl.Controls[0],true).Focus();
					return;
				}
			}
		}


		private void LoadBtn_Click(object sender, System.EventArgs e)
		{
			// Offers the database name as the default file name.
			openFileDlg.FileName = DVGSystemClass.Instance.DatabaseName;
			if (openFileDlg.ShowDialog() == DialogResult.OK)
			{
				DVGSystemClass.Instance.LoadRulesFromFile(openFileDlg.FileName);
				// Only the list is refreshed; currentRule and the grid keep their current content.
				LoadRulesList();
			}
		}

		private void SaveBtn_Click(object sender, System.EventArgs e)
		{
			saveFileDlg.FileName = DVGSystemClass.Instance.DatabaseName;
			if (saveFileDlg.ShowDialog() == DialogResult.OK)
			{
				DVGSystemClass.Instance.SaveRulesToFile(saveFileDlg.FileName);
			}
		}
	}
}
