// Stand-in for Infragistics' grid (Infragistics.Win.UltraWinGrid): the settings of bands and columns; a column of the grid's shown table passes its caption, visibility, editability and format on to the column on screen, its visibility and editability to the add row's column; only the members this project calls.
using System.Collections;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridBand
	{
		private UltraGridOverride bandOverride = new UltraGridOverride();
		private BandHeader header = new BandHeader();

		public string Key
		{
			get { return key; }
		}

		public UltraGridOverride Override
		{
			get { return bandOverride; }
		}

		public BandHeader Header
		{
			get { return header; }
		}
	}

	public class BandHeader
	{
		private Appearance appearance = new Appearance();

		public Appearance Appearance
		{
			get { return appearance; }
		}
	}

	public partial class ColumnsCollection : IEnumerable
	{
		public UltraGridColumn this[string key]
		{
			get
			{
				foreach (UltraGridColumn column in columns)
				{
					if (column.Key == key)
						return column;
				}
				return null;
			}
		}

		public bool Exists(string key)
		{
			return this[key] != null;
		}

		public IEnumerator GetEnumerator()
		{
			return columns.GetEnumerator();
		}
	}

	public partial class UltraGridColumn
	{
		private DataGridViewColumn viewColumn;
		private DataGridViewColumn addRowColumn;
		private Activation cellActivation = Activation.AllowEdit;
		private Appearance cellAppearance = new Appearance();
		private Nullable nullable;
		private string format;
		private string maskInput;
		private char promptChar = '_';
		private ButtonDisplayStyle buttonDisplayStyle;
		private bool hidden;
		private ColumnStyle style;
		private object tag;

		public string Key
		{
			get { return key; }
		}

		/// <summary>
		/// The column on screen, which takes the settings made so far.
		/// </summary>
		internal DataGridViewColumn ViewColumn
		{
			get { return viewColumn; }
			set
			{
				viewColumn = value;
				header.ViewColumn = value;
				if (value == null)
					return;
				CellActivation = cellActivation;
				Hidden = hidden;
				if (format != null)
					Format = format;
			}
		}

		/// <summary>
		/// The column of the grid's add row, which takes the same editability and visibility.
		/// </summary>
		internal DataGridViewColumn AddRowColumn
		{
			set
			{
				addRowColumn = value;
				CellActivation = cellActivation;
				Hidden = hidden;
			}
		}

		/// <summary>
		/// Anything but AllowEdit makes the cells read-only.
		/// </summary>
		public Activation CellActivation
		{
			get { return cellActivation; }
			set
			{
				cellActivation = value;
				if (viewColumn != null)
					viewColumn.ReadOnly = value != Activation.AllowEdit;
				if (addRowColumn != null)
					addRowColumn.ReadOnly = value != Activation.AllowEdit;
			}
		}

		/// <summary>
		/// CellAppearance is not passed to the cells on screen, unlike Infragistics, which draws
		/// the cells with it.
		/// </summary>
		public Appearance CellAppearance
		{
			get { return cellAppearance; }
		}

		public Nullable Nullable
		{
			get { return nullable; }
			set { nullable = value; }
		}

		public string Format
		{
			get { return format; }
			set
			{
				format = value;
				if (viewColumn != null)
					viewColumn.DefaultCellStyle.Format = value;
			}
		}

		/// <summary>
		/// MaskInput and PromptChar are only stored, and typing in the column on screen is not
		/// masked, unlike Infragistics, which edits the cell through an input mask.
		/// </summary>
		public string MaskInput
		{
			get { return maskInput; }
			set { maskInput = value; }
		}

		public char PromptChar
		{
			get { return promptChar; }
			set { promptChar = value; }
		}

		public ButtonDisplayStyle ButtonDisplayStyle
		{
			get { return buttonDisplayStyle; }
			set { buttonDisplayStyle = value; }
		}

		public bool Hidden
		{
			get { return hidden; }
			set
			{
				hidden = value;
				if (viewColumn != null)
					viewColumn.Visible = !value;
				if (addRowColumn != null)
					addRowColumn.Visible = !value;
			}
		}

		/// <summary>
		/// Style is only stored, so every column edits as text, unlike Infragistics, where it picks
		/// an editor such as a check box, drop-down or date picker.
		/// </summary>
		public ColumnStyle Style
		{
			get { return style; }
			set { style = value; }
		}

		public object Tag
		{
			get { return tag; }
			set { tag = value; }
		}
	}

	public partial class ColumnHeader
	{
		private DataGridViewColumn viewColumn;
		private string caption;
		private Appearance appearance = new Appearance();

		internal DataGridViewColumn ViewColumn
		{
			set
			{
				viewColumn = value;
				if (value != null && caption != null)
					value.HeaderText = caption;
			}
		}

		public string Caption
		{
			get { return caption; }
			set
			{
				caption = value;
				if (viewColumn != null)
					viewColumn.HeaderText = value;
			}
		}

		public Appearance Appearance
		{
			get { return appearance; }
		}
	}

	public enum Activation {AllowEdit, ActivateOnly, NoEdit, Disabled}

	public enum Nullable {Automatic, Null, EmptyString, Nothing, Disallow}

	public enum ButtonDisplayStyle {OnMouseEnter, Always, OnCellActivate, OnRowActivate}

	public enum ColumnStyle {Default, Edit, EditButton, CheckBox, DropDown, DropDownList, DropDownValidate, Button, Date, Time, DateTime}
}
