// Stand-in for Infragistics' data source (Infragistics.Win.UltraWinDataSource): rows of values under a band of columns, the grid's data; only the members this project calls.
using System.Collections;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinDataSource
{
	public class UltraDataSource : Component, ISupportInitialize
	{
		private UltraDataBand band = new UltraDataBand();
		private UltraDataRowsCollection rows = new UltraDataRowsCollection();

		public UltraDataBand Band
		{
			get { return band; }
		}

		public UltraDataRowsCollection Rows
		{
			get { return rows; }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}

	public class UltraDataBand
	{
		private string key = "";
		private ArrayList columns = new ArrayList();

		public string Key
		{
			get { return key; }
			set { key = value; }
		}

		public UltraDataColumnsCollection Columns
		{
			get { return new UltraDataColumnsCollection(columns); }
		}
	}

	public class UltraDataColumnsCollection
	{
		private ArrayList columns;

		internal UltraDataColumnsCollection(ArrayList columns)
		{
			this.columns = columns;
		}

		public int Count
		{
			get { return columns.Count; }
		}

		public UltraDataColumn this[int index]
		{
			get { return (UltraDataColumn)columns[index]; }
		}

		public void AddRange(object[] newColumns)
		{
			columns.AddRange(newColumns);
		}
	}

	public class UltraDataColumn
	{
		private string key;

		public UltraDataColumn(string key)
		{
			this.key = key;
		}

		public string Key
		{
			get { return key; }
		}
	}

	/// <summary>
	/// Each row is an object[] of cell values.
	/// </summary>
	public class UltraDataRowsCollection : CollectionBase
	{
		public event System.EventHandler Changed;

		/// <summary>
		/// raiseEvents is ignored here: Changed fires on every add and nothing is returned, while
		/// Infragistics' Add returns the new UltraDataRow and its indexer gives that row rather
		/// than the object[] itself.
		/// </summary>
		public void Add(bool raiseEvents, object[] values)
		{
			List.Add(values);
			if (Changed != null)
				Changed(this, System.EventArgs.Empty);
		}

		public object[] this[int index]
		{
			get { return (object[])List[index]; }
		}

		protected override void OnClearComplete()
		{
			if (Changed != null)
				Changed(this, System.EventArgs.Empty);
		}
	}
}
