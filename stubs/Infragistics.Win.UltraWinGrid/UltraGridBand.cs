// Stand-in for Infragistics' grid (Infragistics.Win.UltraWinGrid): a band of columns and its columns; only the members this project calls.
using System.Collections;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridBand
	{
		private string key;
		private string addButtonCaption = "";
		private ArrayList columns = new ArrayList();

		public UltraGridBand(string key, int parentIndex)
		{
			this.key = key;
		}

		public string AddButtonCaption
		{
			get { return addButtonCaption; }
			set { addButtonCaption = value; }
		}

		public ColumnsCollection Columns
		{
			get { return new ColumnsCollection(columns); }
		}
	}

	public partial class ColumnsCollection
	{
		private ArrayList columns;

		internal ColumnsCollection(ArrayList columns)
		{
			this.columns = columns;
		}

		public UltraGridColumn this[int index]
		{
			get { return (UltraGridColumn)columns[index]; }
		}

		public void AddRange(object[] newColumns)
		{
			columns.AddRange(newColumns);
		}
	}

	public partial class UltraGridColumn
	{
		private string key;
		private int width;
		private ColumnHeader header = new ColumnHeader();
		private ValueList valueList;

		public UltraGridColumn(string key)
		{
			this.key = key;
		}

		public ColumnHeader Header
		{
			get { return header; }
		}

		/// <summary>
		/// Width is only stored, and the column on screen keeps its own width, unlike Infragistics,
		/// where it sizes the column.
		/// </summary>
		public int Width
		{
			get { return width; }
			set { width = value; }
		}

		/// <summary>
		/// Values offered for the column's cells.
		/// </summary>
		public ValueList ValueList
		{
			get { return valueList; }
			set { valueList = value; }
		}
	}

	public partial class ColumnHeader
	{
		private int visiblePosition;

		public int VisiblePosition
		{
			get { return visiblePosition; }
			set { visiblePosition = value; }
		}
	}
}
