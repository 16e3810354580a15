// Stand-in for Infragistics' editors (Infragistics.Win.UltraWinEditors): an editable drop-down over a WinForms ComboBox; ValueChanged follows its text; only the members this project calls.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
	public class UltraComboEditor : ComboBox, ISupportInitialize
	{
		public event EventHandler ValueChanged;

		public bool AutoComplete
		{
			get { return AutoCompleteMode != AutoCompleteMode.None; }
			set
			{
				AutoCompleteMode = value ? AutoCompleteMode.Append : AutoCompleteMode.None;
				AutoCompleteSource = value ? AutoCompleteSource.ListItems : AutoCompleteSource.None;
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (ValueChanged != null)
				ValueChanged(this, e);
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
