using System;
using System.Data;
using System.Globalization;
using System.Text;
using Vallevan.Data;

namespace Vallevan.Utils
{
    /// <summary>
    /// Utilities to manage a DataSet
    /// </summary>
    public class DataSetUtil
    {
        /// <summary>
        /// Obtains a new dataset with the passed primary key and its related entities
        /// </summary>
        /// <param name="completeDataSet"></param>
        /// <param name="primaryKeyValues"></param>
        /// <returns></returns>
        public static DataSet GetPrimaryKeyRows(DataSet completeDataSet, object[] primaryKeyValues)
        {            
            // Rows.Find needs a primary key on the root table, and the values must follow the
            // order of its key columns.
            DataRow row = GetRootTable(completeDataSet).Rows.Find(primaryKeyValues);
            if (row != null)
            {
                return GetDataSetWithRows(completeDataSet, new DataRow[] { row });
            }
            else
            {
                // Null, not an empty data set, signals that no root row has this key, so callers
                // must check for null.
                return null;
            }
        }

        /// <summary>
        /// Obtains a new dataset with the passed fill parameters and related entities
        /// </summary>
        /// <param name="completeDataSet"></param>
        /// <param name="parameters"></param>
        /// <param name="fillByValues"></param>
        /// <returns></returns>
        public static DataSet GetFillByRows(DataSet completeDataSet, string[] parameters, object[] fillByValues)
        {
            // Only root rows are filtered; each matching row brings its whole child hierarchy into
            // the new data set.
            return GetDataSetWithRows(completeDataSet, GetRootTable(completeDataSet).Select(GetSelectFilter(parameters, fillByValues)));
        }

        /// <summary>
        /// Obtaine a new dataset with the passed parameters and related entities, and the page rows
        /// </summary>
        /// <param name="completeDataSet"></param>
        /// <param name="parameters"></param>
        /// <param name="fillByValues"></param>
        /// <param name="startRow"></param>
        /// <param name="maxRows"></param>
        /// <returns></returns>
        public static DataSet GetFillPageByRows(DataSet completeDataSet, string[] parameters, object[] fillByValues, int startRow, int maxRows)
        {
            // Filtering happens first, so startRow counts positions among matching root rows only,
            // not in the complete table.
            DataSet resultDataSet = GetDataSetWithRows(completeDataSet, GetRootTable(completeDataSet).Select(GetSelectFilter(parameters, fillByValues)));
            return GetFillPageRows(resultDataSet, fillByValues, startRow, maxRows);
        }

        /// <summary>
        /// Obtaine a new dataset with the passed parameters and related entities, and the page rows
        /// </summary>
        /// <param name="completeDataSet"></param>
        /// <param name="fillByValues"></param>
        /// <param name="start"></param>
        /// <param name="maxRows"></param>
        /// <returns></returns>
        public static DataSet GetFillPageRows(DataSet completeDataSet, object[] fillByValues, int start, int maxRows)
        {
            DataTable rootTable = GetRootTable(completeDataSet);
            // Example: start 20, maxRows 10 and 25 root rows give end 25 and a page of 5 rows; a
            // start past the last row gives an empty page.
            int end = Math.Max(start, Math.Min(start + maxRows, rootTable.Rows.Count));
            DataRow[] resultRows = new DataRow[end - start];

            // Rows are taken in the table's current Rows order.
            for (int i = start; i < end; i++)
            {
                resultRows[i - start] = rootTable.Rows[i];
            }

            return GetDataSetWithRows(completeDataSet, resultRows);
        }

        /// <summary>
        /// Returns an empty typed DataSet plus the table hierarchy (all related entities will be populated)
        /// </summary>
        /// <param name="completeDataSet"></param>
        /// <param name="rows"></param>
        /// <returns></returns>
        private static DataSet GetDataSetWithRows(DataSet completeDataSet, DataRow[] rows)
        {
            // Clone copies tables, relations and constraints but no rows.
            DataSet result = completeDataSet.Clone();

            //Call BeginLoadData for all tables in clone DataSet
            foreach (DataTable table in result.Tables)
            {
                // Loading with notifications, indexes and constraints suspended; they come back in
                // EndLoadData, which throws if the copied rows break a constraint.
                table.BeginLoadData();
            }

            for (int i = 0; i < rows.Length; i++)
            {
                AddRelatedRows(result, rows[i]);
            }

            // Marks every copied row Unchanged before loading ends, so the new data set shows no
            // pending inserts to an adapter.
            result.AcceptChanges();
            foreach (DataTable table in result.Tables)
            {
                table.EndLoadData();
            }

            return result;
        }

        /// <summary>
        /// Copies a row to a typed DataSet with the same table structure
        /// </summary>
        /// <param name="dataSet"></param>
        /// <param name="row"></param>
        public static void AddRelatedRows(DataSet dataSet, DataRow row)
        {
            // The target table is looked up by name, so both data sets need the same table names.
            // The copy holds the current values only. A source row in Deleted state has no current
            // values and cannot be read here.
            dataSet.Tables[row.Table.TableName].Rows.Add(row.ItemArray);

            // A parent is always added before its children, so this also works when constraints
            // are active. A row reached through more than one relation is added once for each
            // path.
            foreach (DataRelation relation in row.Table.ChildRelations)
            {
                foreach (DataRow childRow in row.GetChildRows(relation))
                {
                    DataSetUtil.AddRelatedRows(dataSet, childRow);
                }
            }
        }

        /// <summary>
        /// Gets the table that is the root of the table hierarchy (the table who is the parent of all other tables)
        /// </summary>
        /// <param name="dataSet"></param>
        /// <returns></returns>
        public static DataTable GetRootTable(DataSet dataSet)
        {
            // The first table in Tables order without a parent relation wins. When every table has
            // one, for example through cyclic relations, this throws.
            foreach (DataTable table in dataSet.Tables)
            {
                if (table.ParentRelations.Count == 0)
                {
                    return table;
                }
            }

            throw new InvalidOperationException("No root table in dataset");
        }

        /// <summary>
        /// Constructs a filter (where) string for a Fill By operation, for filtering the table
        /// </summary>
        /// <param name="parameters"></param>
        /// <param name="fillByValues"></param>
        /// <returns></returns>
        public static string GetSelectFilter(string[] parameters, object[] fillByValues)
        {
            // Example: parameters {"Id","Name"} and values {5,"O'Neil"} give "Id = 5 and Name =
            // 'O''Neil'". Both arrays need the same length, and no value may be null.
            StringBuilder strResult = new StringBuilder();
            for (int i = 0; i < parameters.Length; i++)
            {
                strResult.Append(parameters[i]).Append(" = ").Append(FormatParameter(fillByValues[i].GetType(), fillByValues[i]));

                if (i < fillByValues.Length - 1)
                {
                    strResult.Append(" and ");
                }
            }

            return strResult.ToString();
        }

        /// <summary>
        /// Formats a parameter string to be included into an SQL sentences
        /// </summary>
        /// <param name="parameterType"></param>
        /// <param name="parameterValue"></param>
        /// <returns></returns>
        private static string FormatParameter(Type parameterType, object parameterValue)
        {
            // The branch is chosen by the value's runtime type, not by the column type.
            if (parameterType == typeof(string))
            {
                // Doubling single quotes keeps the value inside the literal.
                return "'" + parameterValue.ToString().Replace("'", "''") + "'";
            }
            else if (IsNumeric(parameterType) || parameterType == typeof(bool))
            {
                return Convert.ToString(parameterValue, CultureInfo.InvariantCulture);
            }
            else if (parameterType == typeof(DateTime))
            {
                // DataColumn expressions mark date literals with #.
                return "#" + ((DateTime)parameterValue).ToString(CultureInfo.InvariantCulture) + "#";
            }
            else if (parameterType == typeof(Guid))
            {
                return "'" + ((Guid)parameterValue).ToString() + "'";
            }
            else
            {
                // Any other type throws, including DBNull and char.
                throw new InvalidOperationException("Parameter type not handled " + parameterType.Name);
            }
        }

        /// <summary>
        /// Indicates if the passed type is numeric
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private static bool IsNumeric(Type type)
        {
            // Unsigned types and sbyte are not listed, so FormatParameter throws on them.
            return type == typeof(byte) ||
                type == typeof(short) ||
                type == typeof(int) ||
                type == typeof(long) ||
                type == typeof(float) ||
                type == typeof(double) ||
                type == typeof(decimal);
        }

        /// <summary>
        /// Gets an array with the primary key original values for the passed DataRow
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public static object[] GetPrimaryKeyValuesOriginal(DataRow row)
        {
            // Needs an Original version. An Added row has none, and reading it throws.
            object[] values = new object[row.Table.PrimaryKey.Length];
            int i = 0;
            foreach (DataColumn column in row.Table.PrimaryKey)
            {
                // Values follow PrimaryKey order, the order Rows.Find expects.
                values[i++] = row[column, DataRowVersion.Original];
            }
            return values;
        }

        /// <summary>
        /// Gets an array with primary key values
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public static object[] GetPrimaryKeyValues(DataRow row)
        {
            object[] values = new object[row.Table.PrimaryKey.Length];
            int i = 0;
            foreach (DataColumn column in row.Table.PrimaryKey)
            {
                values[i++] = row[column];
            }
            return values;
        }

        /// <summary>
        /// Get the primary key column names
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public static string[] GetPrimaryKeyNames(DataRow row)
        {
            // Names come in the same order as GetPrimaryKeyValues, so the two arrays pair up index
            // by index for GetSelectFilter.
            string[] values = new string[row.Table.PrimaryKey.Length];
            int i = 0;
            foreach (DataColumn column in row.Table.PrimaryKey)
            {
                values[i++] = column.ColumnName;
            }
            return values;
        }

        /// <summary>
        /// Builds a detached row from the original values. The caller must add it to a table, and
        /// the source row must not be Added.
        /// </summary>
        public static DataRow CloneOriginalDataRow(DataRow row)
        {
            DataRow newRow = row.Table.NewRow();
            foreach (DataColumn column in row.Table.Columns)
            {
                newRow[column] = row[column, DataRowVersion.Original];
            }
            return newRow;
        }

    }
}
