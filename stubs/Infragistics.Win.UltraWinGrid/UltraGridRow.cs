// Stand-in for Infragistics' grid (Infragistics.Win.UltraWinGrid): a row of a grid and its cells; only the members this project calls.
using System;
using System.Collections;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	public class UltraGridRow
	{
		private DataGridViewRow row;

		internal UltraGridRow(DataGridViewRow row)
		{
			this.row = row;
		}

		public CellsCollection Cells
		{
			get { return new CellsCollection(row); }
		}
	}

	public class CellsCollection
	{
		private DataGridViewRow row;

		internal CellsCollection(DataGridViewRow row)
		{
			this.row = row;
		}

		public UltraGridCell this[int index]
		{
			get { return new UltraGridCell(row.Cells[index]); }
		}
	}

	public class UltraGridCell
	{
		private DataGridViewCell cell;

		internal UltraGridCell(DataGridViewCell cell)
		{
			this.cell = cell;
		}

		public string Text
		{
			// Gives the raw value's ToString, or an empty string for null; Infragistics' Text is
			// the text the cell displays, with the column's formatting applied.
			get { return cell.Value == null ? "" : cell.Value.ToString(); }
		}
	}

	public class UltraGridRowsCollection : CollectionBase
	{
		internal void Add(UltraGridRow row)
		{
			List.Add(row);
		}

		public UltraGridRow this[int index]
		{
			get { return (UltraGridRow)List[index]; }
		}
	}

	public class RowEventArgs : EventArgs
	{
	}

	public class BeforeRowInsertEventArgs : EventArgs
	{
		private bool cancel;

		public bool Cancel
		{
			get { return cancel; }
			set { cancel = value; }
		}
	}

	public delegate void RowEventHandler(object sender, RowEventArgs e);

	public delegate void BeforeRowInsertEventHandler(object sender, BeforeRowInsertEventArgs e);
}
