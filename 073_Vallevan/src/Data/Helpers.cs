using System;
using System.Data;
using Vallevan.Utils;

namespace Vallevan.Data
{
	/// <summary>
	/// Summary description for Helpers.
	/// </summary>
	public class Helpers
	{
		public static bool IsNullOrDBNull(object o)
		{
			// Reference comparison works because DBNull.Value is a single shared instance.
			return o == null || o == DBNull.Value;

		}
		/// <summary>
		/// Recursive: a row counts as changed if it or any descendant is changed, or if a child
		/// table holds deleted rows matching its key.
		/// </summary>
		public static bool IsRowChanged(DataRow row)
		{
			
			if (row.RowState == DataRowState.Unchanged)
			{
				foreach (DataRelation dr in row.Table.ChildRelations)
				{
					foreach (DataRow childRow in row.GetChildRows(dr.RelationName))
					{
						if (IsRowChanged(childRow))
						{
      // mark the parent row as changed when a child row is changed
						  row[0] = row[0];
		    			      return true;
						}
			}

				// look for deleted child rows
				object[] values =  Array.ConvertAll<DataColumn, object>(dr.ParentColumns, c => row[c]);
				string[] names = Array.ConvertAll<DataColumn, string>(dr.ChildColumns, c => c.ColumnName);
				string filter =  DataSetUtil.GetSelectFilter(names,values);
				DataView dv = new DataView(dr.ChildTable,filter,"",DataViewRowState.Deleted);
				if (dv.Count > 0)
				{
					return true;
				}
			}// all relations

			}
			else
			{
				return true;
			}
			return false;
		}
	
	}}
