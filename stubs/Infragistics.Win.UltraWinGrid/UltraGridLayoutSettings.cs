// Stand-in for Infragistics' grid (Infragistics.Win.UltraWinGrid): the look of the whole grid, its default band settings and its value lists; only the members this project calls.
using System.Collections;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridLayout
	{
		private UltraGridOverride layoutOverride = new UltraGridOverride();
		private ValueListsCollection valueLists = new ValueListsCollection();
		private Appearance appearance = new Appearance();
		private Appearance captionAppearance = new Appearance();
		private UIElementBorderStyle borderStyle;

		public UltraGridOverride Override
		{
			get { return layoutOverride; }
		}

		public ValueListsCollection ValueLists
		{
			get { return valueLists; }
		}

		public Appearance Appearance
		{
			get { return appearance; }
		}

		public Appearance CaptionAppearance
		{
			get { return captionAppearance; }
		}

		public UIElementBorderStyle BorderStyle
		{
			get { return borderStyle; }
			set { borderStyle = value; }
		}
	}

	public partial class BandsCollection : IEnumerable
	{
		public UltraGridBand this[string key]
		{
			get
			{
				foreach (UltraGridBand band in bands)
				{
					if (band.Key == key)
						return band;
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
			return bands.GetEnumerator();
		}
	}

	/// <summary>
	/// Settings of a band (or of every band, on the layout) that the band does not set itself.
	/// </summary>
	public class UltraGridOverride
	{
		private Appearance rowAppearance = new Appearance();
		private Appearance rowAlternateAppearance = new Appearance();
		private Appearance selectedRowAppearance = new Appearance();
		private Appearance activeRowAppearance = new Appearance();
		private Appearance headerAppearance = new Appearance();
		private Appearance templateAddRowAppearance = new Appearance();
		private AllowAddNew allowAddNew;
		private UltraGrid grid;

		public Appearance RowAppearance { get { return rowAppearance; } }
		public Appearance RowAlternateAppearance { get { return rowAlternateAppearance; } }
		public Appearance SelectedRowAppearance { get { return selectedRowAppearance; } }
		public Appearance ActiveRowAppearance { get { return activeRowAppearance; } }
		public Appearance HeaderAppearance { get { return headerAppearance; } }
		public Appearance TemplateAddRowAppearance { get { return templateAddRowAppearance; } }

		/// <summary>
		/// The grid bound to a table whose add row follows the setting.
		/// </summary>
		internal UltraGrid Grid
		{
			set
			{
				grid = value;
				AllowAddNew = allowAddNew;
			}
		}

		/// <summary>
		/// Anything but Default and No shows the grid's add row (above the rows, wherever the
		/// setting places it).
		/// </summary>
		public AllowAddNew AllowAddNew
		{
			get { return allowAddNew; }
			set
			{
				allowAddNew = value;
				if (grid != null)
					grid.AddRowVisible = value != AllowAddNew.Default && value != AllowAddNew.No;
			}
		}
	}

	public enum AllowAddNew {Default, No, Yes, TemplateOnTop, TemplateOnBottom, FixedAddRowOnTop, FixedAddRowOnBottom}

	public class ValueListsCollection : CollectionBase
	{
		private Hashtable keys = new Hashtable();

		public ValueList this[string key]
		{
			get { return (ValueList)keys[key]; }
		}

		public bool Exists(string key)
		{
			return keys.ContainsKey(key);
		}

		public ValueList Add(string key)
		{
			ValueList valueList = new ValueList();
			keys[key] = valueList;
			List.Add(valueList);
			return valueList;
		}

		public void Remove(string key)
		{
			List.Remove(keys[key]);
			keys.Remove(key);
		}
	}
}
