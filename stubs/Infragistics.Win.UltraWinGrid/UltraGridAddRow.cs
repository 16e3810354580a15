// Stand-in for Infragistics' grid (Infragistics.Win.UltraWinGrid): the add row of a grid bound to a table, which the layout's AllowAddNew shows: a row above the rows, with their columns, whose values become a new row of the table when the user leaves it (Mono's DataGridView adds a blank row to a bound table before the one the user types, so the rows on screen take no new row themselves); only the members this project calls.
using System;
using System.Data;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGrid
	{
		private DataGridView addRow;
		private DataTable addTable;

		internal bool AddRowVisible
		{
			set { addRow.Visible = value; }
		}

		private void BindAddRow(DataTable table)
		{
			if (addRow == null)
			{
				addRow = new DataGridView();
				addRow.Dock = DockStyle.Top;
				addRow.AllowUserToAddRows = false;
				addRow.ColumnHeadersVisible = false;
				addRow.ScrollBars = ScrollBars.None;
				addRow.Leave += new EventHandler(addRow_Leave);
				Controls.Add(addRow);
			}
			addTable = table;
			layout.Override.Grid = this;
		}

		/// <summary>
		/// An empty add row with the columns of the rows on screen.
		/// </summary>
		private void FillAddRow()
		{
			addRow.Columns.Clear();
			foreach (DataGridViewColumn column in view.Columns)
				addRow.Columns.Add((DataGridViewColumn)column.Clone());
			addRow.Rows.Add();
			addRow.Height = addRow.Rows[0].Height + 3;
		}

		/// <summary>
		/// The values typed make a new row of the table (its defaults where none was typed), and
		/// the add row is empty again; a row the table refuses stays in the add row.
		/// </summary>
		private void addRow_Leave(object sender, EventArgs e)
		{
			addRow.EndEdit();
			DataRow row = addTable.NewRow();
			bool typed = false;
			foreach (DataGridViewCell cell in addRow.Rows[0].Cells)
			{
				if (cell.Value != null && !(cell.Value is DBNull))
				{
					row[cell.OwningColumn.DataPropertyName] = cell.Value;
					typed = true;
				}
			}
			if (!typed)
				return;
			try
			{
				addTable.Rows.Add(row);
				addRow.Rows.Clear();
				addRow.Rows.Add();
			}
			catch (DataException exception)
			{
				MessageBox.Show(exception.Message);
			}
		}
	}
}
