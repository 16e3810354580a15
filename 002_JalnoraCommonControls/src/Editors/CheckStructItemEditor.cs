/*
 * Produces DevExpress repository items that decide how a value is edited: a two-state check box
 * for bool values, an image editor that allows null, and, for enum values, a combo box of the
 * enum's names with typing completion; other values fall back to a plain text editor. The combo
 * editor also serves as the IAutoCompleteHelper that StructEditor.DoAutoComplete queries, so the
 * helper methods read the combo box most recently created by GetItem.
 */
using System;
using Jalnora.Common.Descriptors;
using DevExpress.XtraEditors.Repository;

namespace Jalnora.Common.Controls.Editors
{
	public abstract class StructItemEditor
	{
		public abstract object GetItem(object value, StructEditor editor);
	}

	class CheckStructItemEditor : StructItemEditor
	{
		public override object GetItem(object value, StructEditor editor)
		{
			// A null value or any type other than bool gets a text editor.
			if (value != null && value.GetType() == typeof(bool))
			{
				RepositoryItemCheckEdit repository = new RepositoryItemCheckEdit();
				repository.AllowGrayed = false;
				repository.ValueChecked = true;
				repository.ValueUnchecked = false;
				return repository;
			}
			else
			{
				return new RepositoryItemTextEdit();
			}
		}
	}

	public class ImageStructItemEditor : StructItemEditor
	{
		public override object GetItem(object value, StructEditor editor)
		{
			RepositoryItemImageEdit item = new RepositoryItemImageEdit();
			item.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
			item.ReadOnly = false;
			item.ShowMenu = true;
			return item;
		}
	}

	public class ComboStructItemEditor : StructItemEditor, IAutoCompleteHelper
	{
		StructEditor m_Editor;
		RepositoryItemComboBox comboBox;

		public override object GetItem(object value, StructEditor editor)
		{
			m_Editor = editor;
			if (value != null && value.GetType().IsEnum)
			{
				comboBox = new RepositoryItemComboBox();
                comboBox.EditValueChanged += new EventHandler(comboBox_EditValueChanged);
                string []values = Enum.GetNames(value.GetType());
				foreach (string val in values)
				{
					comboBox.Items.Add(val);
				}
				return comboBox;
			}
			else
			{
				return new RepositoryItemTextEdit();
			}
		}

        private void comboBox_EditValueChanged(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.ComboBoxEdit edit = sender as DevExpress.XtraEditors.ComboBoxEdit;
            int st, length;
            // An empty result from DoAutoComplete leaves the typed text as it is.
            string match = m_Editor.DoAutoComplete(this, edit.Text, out st, out length);
            if (match.Length > 0)
            {
                edit.Text = match;
                edit.SelectionStart = st;
                edit.SelectionLength = length;
            }
        }

        #region IAutoCompleteHelper Members

        /// <summary>
        /// Counts items whose lower-cased text starts with the lower-cased input; with items Red,
        /// Green and Grey, "gr" gives 2.
        /// </summary>
        public int GetMatchCount(string text)
        {
            string ltext = text.ToLower();
            int result = 0;
            foreach (object item in comboBox.Items)
            {
                if (item.ToString().ToLower().StartsWith(ltext))
                {
                    result++;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the first match in list order with its stored casing, so "gr" gives "Green", or
        /// an empty string when none match.
        /// </summary>
        public string Match(string partialText)
        {
            string ltext = partialText.ToLower();
            foreach (object item in comboBox.Items)
            {
                if (item.ToString().ToLower().StartsWith(ltext))
                {
                    return item.ToString();
                }
            }
            return "";
        }

        #endregion
    }
}
