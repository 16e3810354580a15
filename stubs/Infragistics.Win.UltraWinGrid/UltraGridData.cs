// Stand-in for Infragistics' grid (Infragistics.Win.UltraWinGrid): a grid bound to a DataSet, DataTable or DataView shows the rows of its table (of the data set's first table without a parent), with one band per table and child relation and one column per data column, the first band's columns showing on screen; only the members this project calls.
using System.Data;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGrid
	{
		private void BindData(object value)
		{
			DataTable table = null;
			if (value is DataTable)
				table = (DataTable)value;
			else if (value is DataView)
				table = ((DataView)value).Table;
			else if (value is DataSet)
			{
				foreach (DataTable candidate in ((DataSet)value).Tables)
				{
					if (candidate.ParentRelations.Count == 0)
					{
						table = candidate;
						break;
					}
				}
			}
			layout.BandsSerializer.Clear();
			if (table == null)
			{
				view.DataSource = null;
				return;
			}
			view.AllowUserToAddRows = false;
			view.AutoGenerateColumns = true;
			view.DataBindingComplete -= new DataGridViewBindingCompleteEventHandler(view_DataBindingComplete);
			view.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(view_DataBindingComplete);
			BindAddRow(table);
			AddBand(table.TableName, table, -1);
			view.DataSource = value is DataView ? value : table;
		}

		/// <summary>
		/// The columns on screen exist once bound: the first band's columns show through them, and
		/// through the add row's copies of them, from then on.
		/// </summary>
		private void view_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
		{
			if (layout.BandsSerializer.Count == 0)
				return;
			FillAddRow();
			foreach (UltraGridColumn column in ((UltraGridBand)layout.BandsSerializer[0]).Columns)
			{
				column.ViewColumn = view.Columns[column.Key];
				column.AddRowColumn = addRow.Columns[column.Key];
			}
		}

		private void AddBand(string key, DataTable table, int parentIndex)
		{
			UltraGridBand band = new UltraGridBand(key, parentIndex);
			int index = layout.BandsSerializer.Add(band);
			foreach (DataColumn dataColumn in table.Columns)
			{
				UltraGridColumn column = new UltraGridColumn(dataColumn.ColumnName);
				column.Header.Caption = dataColumn.Caption;
				band.Columns.AddRange(new object[] { column });
			}
			foreach (DataRelation relation in table.ChildRelations)
				AddBand(relation.RelationName, relation.ChildTable, index);
		}
	}
}
