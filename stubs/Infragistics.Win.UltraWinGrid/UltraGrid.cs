// Stand-in for Infragistics' grid (Infragistics.Win.UltraWinGrid): a grid over a WinForms DataGridView showing an UltraDataSource, where the user adds and deletes rows; only the members this project calls.
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Infragistics.Win.UltraWinDataSource;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGrid : UserControl, ISupportInitialize
	{
		private DataGridView view;
		private UltraGridLayout layout = new UltraGridLayout();
		private object dataSource;

		public event BeforeRowInsertEventHandler BeforeRowInsert;
		public event RowEventHandler AfterRowInsert;
		public event EventHandler AfterRowsDeleted;

		public UltraGrid()
		{
			view = new DataGridView();
			view.Dock = DockStyle.Fill;
			view.AllowUserToAddRows = true;
			view.AllowUserToDeleteRows = true;
			view.UserAddedRow += new DataGridViewRowEventHandler(view_UserAddedRow);
			view.UserDeletedRow += new DataGridViewRowEventHandler(view_UserDeletedRow);
			Controls.Add(view);
		}

		public UltraGridLayout DisplayLayout
		{
			get { return layout; }
		}

		/// <summary>
		/// An UltraDataSource, whose rows the grid shows.
		/// </summary>
		public object DataSource
		{
			get { return dataSource; }
			set
			{
				dataSource = value;
				UltraDataSource source = value as UltraDataSource;
				if (source != null)
					source.Rows.Changed += new EventHandler(Rows_Changed);
				else
					BindData(value);
				Fill();
			}
		}

		/// <summary>
		/// The rows the user sees, without the row for a new entry.
		/// </summary>
		public UltraGridRowsCollection Rows
		{
			get
			{
				UltraGridRowsCollection rows = new UltraGridRowsCollection();
				foreach (DataGridViewRow row in view.Rows)
				{
					if (!row.IsNewRow)
						rows.Add(new UltraGridRow(row));
				}
				return rows;
			}
		}

		private void Rows_Changed(object sender, EventArgs e)
		{
			Fill();
		}

		private void Fill()
		{
			UltraDataSource source = dataSource as UltraDataSource;
			if (source == null)
				return;
			view.Columns.Clear();
			for (int i = 0; i < source.Band.Columns.Count; i++)
				view.Columns.Add(source.Band.Columns[i].Key, source.Band.Columns[i].Key);
			foreach (object[] values in source.Rows)
				view.Rows.Add(values);
		}

		private void view_UserAddedRow(object sender, DataGridViewRowEventArgs e)
		{
			BeforeRowInsertEventArgs before = new BeforeRowInsertEventArgs();
			if (BeforeRowInsert != null)
				BeforeRowInsert(this, before);
			if (before.Cancel)
			{
				BeginInvoke(new MethodInvoker(delegate { if (view.Rows.Count > 1) view.Rows.RemoveAt(view.Rows.Count - 2); }));
				return;
			}
			if (AfterRowInsert != null)
				AfterRowInsert(this, new RowEventArgs());
		}

		/// <summary>
		/// DataGridView raises UserDeletedRow once per row, so deleting several rows raises
		/// AfterRowsDeleted several times, unlike Infragistics, which raises it once after all
		/// selected rows are deleted.
		/// </summary>
		private void view_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
		{
			if (AfterRowsDeleted != null)
				AfterRowsDeleted(this, EventArgs.Empty);
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
