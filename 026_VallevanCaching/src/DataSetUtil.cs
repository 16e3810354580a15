/*
 * Builds partial copies of a cached DataSet so that a narrower request can be answered from a
 * broader cached one. Rows are chosen from the root table by primary key, by an equality filter or
 * by a row range. GetDataSetWithRows then clones the schema and copies each chosen row together
 * with every descendant reached through child relations.
 */
using System;
using System.Data;
using System.Globalization;
using System.Text;

namespace Vallevan.Caching
{
	/// <summary>
	/// Helper methods for extracting rows from cached datasets.
	/// </summary>
	public class DataSetUtil
	{
		public static DataSet GetPrimaryKeyRows(DataSet completeDataSet, object[] primaryKeyValues)
		{
			DataTable completeTable = GetRootTable(completeDataSet);
			// Rows.Find matches on the root table's primary key. When no row matches, the method
			// returns null rather than an empty DataSet, so the caller can go on to try other
			// cached entries.
			DataRow result = completeTable.Rows.Find(primaryKeyValues);
			return result == null ? null : GetDataSetWithRows(completeDataSet, new DataRow[] {result});
		}

		public static DataSet GetFillByRows(DataSet completeDataSet, string[] parameters, object[] fillByValues)
		{
			DataTable completeTable = GetRootTable(completeDataSet);
			string filter = GetSelectFilter(parameters, fillByValues);
			// The filter has the form "A = 5 and B = 'x'" and keeps only rows equal on every named
			// column.
			DataRow[] rows = completeTable.Select(filter);
			return GetDataSetWithRows(completeDataSet, rows);
		}

		public static DataSet GetFillPageByRows(DataSet completeDataSet, string[] parameters, object[] fillByValues, int startRow, int maxRows)
		{
			DataTable completeTable = GetRootTable(completeDataSet);
			string filter = GetSelectFilter(parameters, fillByValues);
			DataRow[] rows = completeTable.Select(filter);
			DataSet completeDataSetResult = GetDataSetWithRows(completeDataSet, rows);

			// Paging runs on the filtered copy, so startRow counts among matching rows only.
			return GetFillPageRows(completeDataSetResult, fillByValues, startRow, maxRows);
		}
	
		public static DataSet GetFillPageRows(DataSet completeDataSet, object[] fillByValues, int start, int maxRows)
		{
			DataTable completeTable = GetRootTable(completeDataSet);

			// copy all rows
			// move all childs
			int end = Math.Max(start, Math.Min(start + maxRows, completeTable.Rows.Count));
			// end is clamped to the row count and never below start. For example, start 20 and
			// maxRows 10 over 25 rows gives end 25 and five rows, while start 30 gives end 30 and
			// an empty page.
			DataRow[] results = new DataRow[end-start];
			for (int i = start; i < end; i++)
			{
				results[i-start] = completeTable.Rows[i];
			}
			return GetDataSetWithRows(completeDataSet, results);
		}

		private static DataSet GetDataSetWithRows(DataSet completeDataSet, DataRow[] rows)
		{
		
			// Clone copies tables, relations and constraints but no rows, and BeginLoadData holds
			// off constraint checks until EndLoadData.
			DataSet partialDataSet = completeDataSet.Clone();
			foreach (DataTable table in partialDataSet.Tables)
			{
				table.BeginLoadData();
			}
			foreach (DataRow row in rows)
			{
				AddRelatedRows(partialDataSet, row);
			}
			// Rows added by value arrive in the Added state; accepting them leaves the copy with
			// no pending inserts.
			partialDataSet.AcceptChanges();
			foreach (DataTable table in partialDataSet.Tables)
			{
				table.EndLoadData();
			}
			return partialDataSet;
		}

		public static void AddRelatedRows(DataSet dataSet, DataRow row)
		{
			// Each row is copied by value into the same-named table, then each child row is copied
			// recursively, so a parent's whole subtree comes along.
			dataSet.Tables[row.Table.TableName].Rows.Add(row.ItemArray);
			foreach (DataRelation relation in row.Table.ChildRelations)
			{
				foreach (DataRow childrow in row.GetChildRows(relation))
				{
					AddRelatedRows(dataSet, childrow);
				}
			}
		}

		/// <summary>
		/// Find the root table in the DataSet.
		/// </summary>
		/// <remarks>
		/// A recursive relationship is not supported.
		/// </remarks>
		/// <param name="dataSet"></param>
		/// <returns></returns>
		public static DataTable GetRootTable(DataSet dataSet) 
		{
			foreach (DataTable table in dataSet.Tables)
			{
				// The first table in collection order with no parent relation wins.
				if (table.ParentRelations.Count == 0)
				{
					return table;
				}
			}
			throw new InvalidOperationException("No root table in dataset");
		}

		public static string GetSelectFilter(string[] parameters, object[] fillByValues)
		{
			StringBuilder selectFilter = new StringBuilder();
			
			for (int i = 0; i < parameters.Length; i++)
			{
				// The literal format follows each value's runtime type.
				selectFilter.Append(parameters[i]).Append(" = ").Append(FormatParameter(fillByValues[i].GetType(), fillByValues[i]));
				if (i < fillByValues.Length-1)
				{
					selectFilter.Append(" and ");
				}
			}

			return selectFilter.ToString();
		}

		/// <summary>
		/// Format a parameter for a DataTable filter expression.
		/// </summary>
		/// <param name="parameterType"></param>
		/// <param name="parameterValue"></param>
		/// <returns></returns>
		private static string FormatParameter(Type parameterType, object parameterValue) 
		{
			if (parameterType == typeof(System.String))
			{
				// Embedded quotes are doubled, so O'Brien becomes 'O''Brien'.
				return "'" + ((string)parameterValue).Replace("'", "''") + "'"; 
			}
			else if (IsNumeric(parameterType) || parameterType == typeof(Boolean))
			{
				return Convert.ToString(parameterValue, CultureInfo.InvariantCulture); 
			}
			else if (parameterType == typeof(System.DateTime))
			{
				// A DataColumn expression takes a date literal between # marks, written here in
				// the invariant culture.
				return "#" + ((System.DateTime)parameterValue).ToString(CultureInfo.InvariantCulture) + "#"; 
			}
			else 
			{
				throw new InvalidOperationException("Parameter type not handled " + parameterType.Name); 
			}
		}

		private static bool IsNumeric(Type type) 
		{
			return type == typeof(System.Byte) || 
				type == typeof(System.Int16) ||  
				type == typeof(System.Int32) ||  
				type == typeof(System.Int64) ||  
				type == typeof(System.Single) ||  
				type == typeof(System.Double) || 
				type == typeof(System.Decimal); 
		}

		public static object[] GetPrimaryKeyValues(DataRow row)
		{
			object[] result = new object[row.Table.PrimaryKey.Length];
			int i = 0;
			foreach (DataColumn column in row.Table.PrimaryKey)
			{
				// A deleted row has no current version, so its key is read from the Original
				// version.
				result[i++] = row.RowState == DataRowState.Deleted ? row[column, DataRowVersion.Original] : row[column];
			}
			return result;
		}
	}
}
