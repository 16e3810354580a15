// Stands in for the .NET Framework web forms designer classes that Mono 6.8's System.Design leaves
// unimplemented (they throw NotImplementedException): DesignTimeData, the sample rows a designer shows
// for a data source at design time.
using System.Collections;
using System.ComponentModel;
using System.Data;

namespace System.Web.UI.Design
{
	public static class DesignTimeData
	{
		private const int SampleRows = 5;

		/// <summary>
		/// A table with the fields of the reference data (a typed list, as a DataView is) and sample
		/// rows whose values follow each field's type: numbers count the rows, flags alternate, dates
		/// run from today, and other fields are text: "Databound" when useDataBoundData, "abc" otherwise.
		/// </summary>
		public static DataTable CreateSampleDataTable(IEnumerable referenceData, bool useDataBoundData)
		{
			DataTable table = new DataTable();
			foreach (PropertyDescriptor field in ((ITypedList)referenceData).GetItemProperties(null))
			{
				Type type = Nullable.GetUnderlyingType(field.PropertyType) ?? field.PropertyType;
				TypeCode code = Type.GetTypeCode(type);
				bool sampled = !type.IsEnum && code >= TypeCode.Boolean && code <= TypeCode.DateTime;
				DataColumn column = table.Columns.Add(field.Name, sampled ? type : typeof(string));
				if (!sampled)
					column.DefaultValue = useDataBoundData ? "Databound" : "abc";
			}
			AddSampleRows(table, SampleRows);
			return table;
		}

		/// <summary>
		/// The table's rows, with sample rows added up to minimumRows.
		/// </summary>
		public static IEnumerable GetDesignTimeDataSource(DataTable dataTable, int minimumRows)
		{
			AddSampleRows(dataTable, minimumRows);
			return dataTable.DefaultView;
		}

		private static void AddSampleRows(DataTable table, int rows)
		{
			while (table.Rows.Count < rows)
			{
				// Text columns take their sample text as default value.
				DataRow row = table.NewRow();
				int index = table.Rows.Count;
				foreach (DataColumn column in table.Columns)
				{
					if (column.DataType == typeof(bool))
						row[column] = index % 2 == 0;
					else if (column.DataType == typeof(DateTime))
						row[column] = DateTime.Today.AddDays(index);
					else if (column.DataType != typeof(string))
						row[column] = Convert.ChangeType(index, column.DataType);
				}
				table.Rows.Add(row);
			}
		}
	}
}
