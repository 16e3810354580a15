/*
 * Shows a dialog whose list fills the window, and Methods replaces the list's items. A
 * double-click or Return closes the dialog with OK and records the selected item's text in
 * SelectedMethod.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace ValleVan.TemplateProject.Editors
{
	/// <summary>
	/// Picks one of the template's subtemplates; SelectedMethod is empty when none was picked.
	/// </summary>
	public class SubtemplateList : Form
	{
		private ListBox list = new ListBox();
		private string selectedMethod = "";

		public SubtemplateList()
		{
			Text = "Subtemplates";
			Width = 300;
			Height = 300;
			StartPosition = FormStartPosition.CenterParent;
			list.Dock = DockStyle.Fill;
			list.DoubleClick += delegate(object sender, EventArgs e) { Pick(); };
			list.KeyDown += delegate(object sender, KeyEventArgs e)
			{
				if (e.KeyCode == Keys.Return)
					Pick();
			};
			Controls.Add(list);
		}

		public ArrayList Methods
		{
			set
			{
				list.Items.Clear();
				foreach (object method in value)
					list.Items.Add(method);
			}
		}

		public string SelectedMethod
		{
			get { return selectedMethod; }
		}

		private void Pick()
		{
			// With nothing selected, the dialog still closes with OK and SelectedMethod keeps its
			// earlier value, which is empty unless a previous pick set it.
			if (list.SelectedItem != null)
				selectedMethod = list.SelectedItem.ToString();
			DialogResult = DialogResult.OK;
		}
	}
}
