/*
 * Holds one foreign-key value with its table, column and type, plus a generated field name.
 */
using System;

namespace Vallevan.ActionLogger.ForeignKeyReferences
{
	public class ForeignKeyReference
	{
		public string TableName;
		public string ColumnName;
		public object Value;
		public string FieldName;
		public Type Type;
		public bool Referenced = false;
		private static int FieldNameId = 0;

		public ForeignKeyReference(string tableName, string columnName, object value, Type type)
		{
			TableName = tableName;
			ColumnName = columnName;
			Value = value;
			// The static counter is shared by every instance, so the third one built, for column
			// Id, gets FieldName m_Id_3.
			FieldNameId++;
			Type = type;
			FieldName = "m_" + ColumnName + "_" + FieldNameId;
		}
	}
}
