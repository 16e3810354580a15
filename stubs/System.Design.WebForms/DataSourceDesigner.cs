// Stands in for the .NET Framework web forms designer classes that Mono 6.8's System.Design leaves
// unimplemented (their constructors throw NotImplementedException): the data source designer, its views
// and their schema, with what the data source designer (064) and its host use.
using System.Collections;
using System.Data;
using System.Linq;

namespace System.Web.UI.Design
{
	public class DataSourceDesigner : ControlDesigner
	{
		public event EventHandler DataSourceChanged;
		public event EventHandler SchemaRefreshed;

		public virtual bool CanConfigure
		{
			get { return false; }
		}

		public virtual bool CanRefreshSchema
		{
			get { return false; }
		}

		/// <summary>
		/// Only a designer that CanConfigure configures its data source.
		/// </summary>
		public virtual void Configure()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Only a designer that CanRefreshSchema refreshes it.
		/// </summary>
		public virtual void RefreshSchema(bool preferSilent)
		{
			throw new NotSupportedException();
		}

		public virtual string[] GetViewNames()
		{
			return new string[0];
		}

		public virtual DesignerDataSourceView GetView(string viewName)
		{
			return null;
		}

		protected virtual void OnDataSourceChanged(EventArgs e)
		{
			if (DataSourceChanged != null)
				DataSourceChanged(this, e);
		}

		protected virtual void OnSchemaRefreshed(EventArgs e)
		{
			if (SchemaRefreshed != null)
				SchemaRefreshed(this, e);
		}
	}

	/// <summary>
	/// A view of a data source as the designer shows it: its schema and rows to show at design time.
	/// </summary>
	public abstract class DesignerDataSourceView
	{
		private DataSourceDesigner m_Owner;
		private string m_Name;

		protected DesignerDataSourceView(DataSourceDesigner owner, string viewName)
		{
			m_Owner = owner;
			m_Name = viewName;
		}

		public DataSourceDesigner DataSourceDesigner
		{
			get { return m_Owner; }
		}

		public string Name
		{
			get { return m_Name; }
		}

		public virtual IDataSourceViewSchema Schema
		{
			get { return null; }
		}

		/// <summary>
		/// At least minimumRows sample rows with the schema's fields (none without a schema).
		/// </summary>
		public virtual IEnumerable GetDesignTimeData(int minimumRows, out bool isSampleData)
		{
			isSampleData = true;
			DataTable fields = new DataTable();
			if (Schema != null)
			{
				foreach (IDataSourceFieldSchema field in Schema.GetFields())
					fields.Columns.Add(field.Name, field.DataType);
			}
			return DesignTimeData.GetDesignTimeDataSource(DesignTimeData.CreateSampleDataTable(new DataView(fields), true), minimumRows);
		}
	}

	public interface IDataSourceViewSchema
	{
		string Name { get; }
		IDataSourceFieldSchema[] GetFields();
	}

	public interface IDataSourceFieldSchema
	{
		string Name { get; }
		Type DataType { get; }
	}

	/// <summary>
	/// The schema of a type: a typed DataSet's tables, or a typed DataTable, with their columns, read
	/// from a new instance of the type.
	/// </summary>
	public sealed class TypeSchema
	{
		private Type m_Type;

		public TypeSchema(Type type)
		{
			m_Type = type;
		}

		public IDataSourceViewSchema[] GetViews()
		{
			object instance = Activator.CreateInstance(m_Type);
			DataSet dataSet = instance as DataSet;
			DataTable[] tables = dataSet != null ? dataSet.Tables.Cast<DataTable>().ToArray() : new DataTable[] { (DataTable)instance };
			return tables.Select(t => (IDataSourceViewSchema)new DataTableSchema(t)).ToArray();
		}

		private sealed class DataTableSchema : IDataSourceViewSchema
		{
			private DataTable m_Table;

			public DataTableSchema(DataTable table)
			{
				m_Table = table;
			}

			public string Name
			{
				get { return m_Table.TableName; }
			}

			public IDataSourceFieldSchema[] GetFields()
			{
				return m_Table.Columns.Cast<DataColumn>().Select(c => (IDataSourceFieldSchema)new DataColumnSchema(c)).ToArray();
			}
		}

		private sealed class DataColumnSchema : IDataSourceFieldSchema
		{
			private DataColumn m_Column;

			public DataColumnSchema(DataColumn column)
			{
				m_Column = column;
			}

			public string Name
			{
				get { return m_Column.ColumnName; }
			}

			public Type DataType
			{
				get { return m_Column.DataType; }
			}
		}
	}
}
