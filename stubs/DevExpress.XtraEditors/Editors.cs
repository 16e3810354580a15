// Stand-in for DevExpress.XtraEditors (DevExpress WinForms editors): the in-place editors and their
// repository items over standard WinForms controls; only the members this project calls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
	/// <summary>
	/// An editor control made by a repository item; EditValue is what it holds.
	/// </summary>
	public class BaseEdit : Panel
	{
		protected Control inner;

		public BaseEdit(Control inner)
		{
			this.inner = inner;
			inner.Dock = DockStyle.Fill;
			Controls.Add(inner);
			inner.KeyDown += delegate(object sender, KeyEventArgs e) { OnKeyDown(e); };
			inner.KeyPress += delegate(object sender, KeyPressEventArgs e) { OnKeyPress(e); };
			inner.KeyUp += delegate(object sender, KeyEventArgs e) { OnKeyUp(e); };
			inner.TextChanged += delegate(object sender, EventArgs e) { OnEditValueChanged(); };
		}

		public event EventHandler EditValueChanged;

		protected void OnEditValueChanged()
		{
			if (EditValueChanged != null)
				EditValueChanged(this, EventArgs.Empty);
		}

		public override string Text
		{
			get { return inner.Text; }
			set { inner.Text = value; }
		}

		/// <summary>
		/// EditValue here is always the inner control's text, so a number or other object set into
		/// it reads back as a string, unlike DevExpress, where EditValue keeps the object that was
		/// assigned.
		/// </summary>
		public virtual object EditValue
		{
			get { return inner.Text; }
			set { inner.Text = value == null ? "" : value.ToString(); }
		}

		public void FocusEditor()
		{
			inner.Focus();
		}
	}

	public class TextEdit : BaseEdit
	{
		public TextEdit() : base(new TextBox())
		{
		}
	}

	public class ComboBoxEdit : BaseEdit
	{
		public ComboBoxEdit(RepositoryItemComboBox item) : base(new ComboBox())
		{
			ComboBox combo = (ComboBox)inner;
			combo.DropDownStyle = item.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
			foreach (ComboBoxItem value in item.Items)
				combo.Items.Add(value.Value);
			combo.SelectedIndexChanged += delegate(object sender, EventArgs e) { OnEditValueChanged(); };
		}

		public override object EditValue
		{
			get { return ((ComboBox)inner).SelectedItem == null ? inner.Text : ((ComboBox)inner).SelectedItem; }
			set
			{
				ComboBox combo = (ComboBox)inner;
				combo.SelectedItem = null;
				foreach (object item in combo.Items)
				{
					if (value != null && item.ToString() == value.ToString())
						combo.SelectedItem = item;
				}
				// With the text editor disabled, a value that matches no item by its string is
				// dropped and EditValue reads back as empty text, unlike DevExpress, whose
				// ComboBoxEdit keeps any EditValue, listed or not.
				if (combo.SelectedItem == null && combo.DropDownStyle == ComboBoxStyle.DropDown)
					combo.Text = value == null ? "" : value.ToString();
			}
		}

		public int SelectionStart
		{
			get { return ((ComboBox)inner).SelectionStart; }
			set { ((ComboBox)inner).SelectionStart = value; }
		}

		public int SelectionLength
		{
			get { return ((ComboBox)inner).SelectionLength; }
			set { ((ComboBox)inner).SelectionLength = value; }
		}
	}

	public class CheckEdit : BaseEdit
	{
		private RepositoryItemCheckEdit item;

		public CheckEdit(RepositoryItemCheckEdit item) : base(new CheckBox())
		{
			this.item = item;
			((CheckBox)inner).CheckedChanged += delegate(object sender, EventArgs e) { OnEditValueChanged(); };
		}

		public override object EditValue
		{
			get { return ((CheckBox)inner).Checked ? item.ValueChecked : item.ValueUnchecked; }
			set { ((CheckBox)inner).Checked = Equals(value, item.ValueChecked) || "True".Equals(value); }
		}
	}
}

namespace DevExpress.XtraEditors.Controls
{
	public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

	public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }

	public class ComboBoxItem
	{
		private object value;

		public ComboBoxItem(object value)
		{
			this.value = value;
		}

		public object Value
		{
			get { return value; }
		}

		public override string ToString()
		{
			return value == null ? "" : value.ToString();
		}
	}

	public class ComboBoxItemCollection : System.Collections.CollectionBase
	{
		public int Add(object item)
		{
			return List.Add(item as ComboBoxItem ?? new ComboBoxItem(item));
		}

		public ComboBoxItem this[int index]
		{
			get { return (ComboBoxItem)List[index]; }
		}
	}

	public class CloseUpEventArgs : EventArgs
	{
		private object value;

		public CloseUpEventArgs(object value)
		{
			this.value = value;
		}

		public object Value
		{
			get { return value; }
			set { this.value = value; }
		}
	}

	public delegate void CloseUpEventHandler(object sender, CloseUpEventArgs e);
}

namespace DevExpress.XtraEditors.Repository
{
	/// <summary>
	/// Describes an editor; CreateEditor makes the control, wired to the item's key events.
	/// </summary>
	public abstract class RepositoryItem : Component
	{
		/// <summary>
		/// ReadOnly is never applied to the editors this stub makes, unlike DevExpress, where a
		/// read-only item's editor does not let the user change the value.
		/// </summary>
		public bool ReadOnly;

		public event KeyEventHandler KeyDown;
		public event KeyPressEventHandler KeyPress;
		public event KeyEventHandler KeyUp;
		public event EventHandler EditValueChanged;

		protected abstract BaseEdit CreateEditorControl();

		public BaseEdit CreateEditor()
		{
			BaseEdit edit = CreateEditorControl();
			edit.KeyDown += delegate(object sender, KeyEventArgs e) { if (KeyDown != null) KeyDown(sender, e); };
			edit.KeyPress += delegate(object sender, KeyPressEventArgs e) { if (KeyPress != null) KeyPress(sender, e); };
			edit.KeyUp += delegate(object sender, KeyEventArgs e) { if (KeyUp != null) KeyUp(sender, e); };
			edit.EditValueChanged += delegate(object sender, EventArgs e) { if (EditValueChanged != null) EditValueChanged(sender, e); };
			return edit;
		}
	}

	public class RepositoryItemTextEdit : RepositoryItem
	{
		public bool ValidateOnEnterKey;

		protected override BaseEdit CreateEditorControl()
		{
			return new TextEdit();
		}
	}

	public class RepositoryItemButtonEdit : RepositoryItemTextEdit
	{
		public TextEditStyles TextEditStyle;
	}

	public class RepositoryItemComboBox : RepositoryItemButtonEdit
	{
		private ComboBoxItemCollection items = new ComboBoxItemCollection();

		public ComboBoxItemCollection Items
		{
			get { return items; }
		}

		public event CloseUpEventHandler CloseUp;
		public event CancelEventHandler QueryPopUp;

		protected override BaseEdit CreateEditorControl()
		{
			ComboBoxEdit edit = new ComboBoxEdit(this);
			ComboBox combo = (ComboBox)edit.Controls[0];
			combo.DropDown += delegate(object sender, EventArgs e) { if (QueryPopUp != null) QueryPopUp(edit, new CancelEventArgs()); };
			combo.DropDownClosed += delegate(object sender, EventArgs e) { if (CloseUp != null) CloseUp(edit, new CloseUpEventArgs(edit.EditValue)); };
			return edit;
		}
	}

	public class RepositoryItemCheckEdit : RepositoryItem
	{
		public bool AllowGrayed;
		public object ValueChecked = true;
		public object ValueUnchecked = false;

		protected override BaseEdit CreateEditorControl()
		{
			return new CheckEdit(this);
		}
	}

	public class RepositoryItemImageEdit : RepositoryItem
	{
		public DevExpress.Utils.DefaultBoolean AllowNullInput;
		public bool ShowMenu;

		/// <summary>
		/// An image item gets a plain text box here, unlike DevExpress, which makes an ImageEdit
		/// with a picture popup.
		/// </summary>
		protected override BaseEdit CreateEditorControl()
		{
			return new TextEdit();
		}
	}

	public class RepositoryItemCollection : System.Collections.CollectionBase
	{
		public int Add(RepositoryItem item)
		{
			return List.Add(item);
		}
	}
}
