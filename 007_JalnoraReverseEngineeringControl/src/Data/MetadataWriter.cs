using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Xml;

using Jalnora.ReverseEngineering.Data.Runtime;

namespace Jalnora.ReverseEngineering.Data
{
	/// <summary>
	/// Writes the metadata read from a database as the XML the metadata loader reads: an Info
	/// element with the DBMS, database and datasource, then Tables and Views with their
	/// attributes, and for tables their foreign keys and indexes.
	/// </summary>
	public class MetadataWriter
	{
		private DataSet dataSet;
		private ConnectionInfo connInfo;
		private XmlTextWriter writer;

		public MetadataWriter(DataSet dataSet, ConnectionInfo connInfo)
		{
			this.dataSet = dataSet;
			this.connInfo = connInfo;
		}

		public void WriteMetadata(string fileName)
		{
			try
			{
				writer = new XmlTextWriter(fileName, Encoding.UTF8);
				writer.Formatting = Formatting.Indented;
				writer.WriteStartDocument();
				writer.WriteStartElement("Metadata");
				writer.WriteStartElement("Info");
				writer.WriteElementString("DBMS", connInfo.DBMS);
				writer.WriteElementString("Database", connInfo.Database);
				writer.WriteElementString("ODBCDatasource", connInfo.Mechanism.Equals("Datasource") ? connInfo.Datasource : "");
				writer.WriteEndElement();
				if (dataSet.Tables.Contains("Objects"))
				{
					WriteObjects("Tables", "Table", "BASE TABLE");
					WriteObjects("Views", "View", "VIEW");
				}
				writer.WriteEndElement();
				writer.WriteEndDocument();
			}
			catch (Exception ex)
			{
				DBEventsHandler.Instance.SendError("Error writing the metadata file", ex);
			}
			finally
			{
				if (writer != null)
					writer.Close();
			}
		}

		private void WriteObjects(string listElement, string element, string type)
		{
			writer.WriteStartElement(listElement);
			foreach (DataRow obj in dataSet.Tables["Objects"].Rows)
			{
				if (!obj["TABLE_TYPE"].ToString().Equals(type))
					continue;
				string name = obj["TABLE_NAME"].ToString();
				writer.WriteStartElement(element);
				writer.WriteElementString("Name", name);
				writer.WriteElementString("Schema", connInfo.Database);
				WriteAttributes(name);
				if (element.Equals("Table"))
				{
					WriteForeignKeys(name);
					WriteIndexes(name);
				}
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		private DataRow[] Rows(string table, string tableName)
		{
			return dataSet.Tables[table].Select("TABLE_NAME = '" + tableName.Replace("'", "''") + "'");
		}

		private void WriteAttributes(string tableName)
		{
			writer.WriteStartElement("Attributes");
			foreach (DataRow col in Rows("Columns", tableName))
			{
				string columnType = col["COLUMN_TYPE"].ToString();
				string dataType = col["DATA_TYPE"].ToString();
				writer.WriteStartElement("Attribute");
				writer.WriteElementString("Name", col["COLUMN_NAME"].ToString());
				writer.WriteElementString("Description", col["COLUMN_COMMENT"].ToString());
				writer.WriteElementString("Type", dataType);
				if (col["CHARACTER_MAXIMUM_LENGTH"] != DBNull.Value)
					writer.WriteElementString("Length", col["CHARACTER_MAXIMUM_LENGTH"].ToString());
				else if (col["NUMERIC_PRECISION"] != DBNull.Value)
					writer.WriteElementString("Length", col["NUMERIC_PRECISION"].ToString());
				if (col["NUMERIC_SCALE"] != DBNull.Value)
					writer.WriteElementString("Decimals", col["NUMERIC_SCALE"].ToString());
				writer.WriteElementString("IsPrimaryKey", col["COLUMN_KEY"].ToString().Equals("PRI").ToString());
				writer.WriteElementString("AllowNulls", col["IS_NULLABLE"].ToString().Equals("YES").ToString());
				writer.WriteElementString("Autonumber", (col["EXTRA"].ToString().IndexOf("auto_increment") >= 0).ToString());
				if (dataType.Equals("enum"))
				{
					writer.WriteStartElement("EnumValues");
					foreach (string value in EnumValues(columnType))
						writer.WriteElementString("Value", value);
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// The values of "enum('a','b')".
		/// </summary>
		private static ArrayList EnumValues(string columnType)
		{
			ArrayList values = new ArrayList();
			int start = columnType.IndexOf('(');
			int end = columnType.LastIndexOf(')');
			if (start < 0 || end <= start)
				return values;
			foreach (string part in columnType.Substring(start + 1, end - start - 1).Split(','))
				values.Add(part.Trim().Trim('\'').Replace("''", "'"));
			return values;
		}

		private void WriteForeignKeys(string tableName)
		{
			writer.WriteStartElement("ForeignKeys");
			string current = null;
			foreach (DataRow fk in Rows("ForeignKeys", tableName))
			{
				string fkName = fk["CONSTRAINT_NAME"].ToString();
				if (!fkName.Equals(current))
				{
					if (current != null)
					{
						writer.WriteEndElement();
						writer.WriteEndElement();
					}
					current = fkName;
					writer.WriteStartElement("ForeignKey");
					writer.WriteElementString("FKId", fkName);
					writer.WriteElementString("FKTable", fk["REFERENCED_TABLE_NAME"].ToString());
					writer.WriteStartElement("Relations");
				}
				writer.WriteStartElement("Relation");
				writer.WriteElementString("Attribute", fk["COLUMN_NAME"].ToString());
				writer.WriteElementString("FKAttribute", fk["REFERENCED_COLUMN_NAME"].ToString());
				writer.WriteEndElement();
			}
			if (current != null)
			{
				writer.WriteEndElement();
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		private void WriteIndexes(string tableName)
		{
			writer.WriteStartElement("Indexes");
			string current = null;
			foreach (DataRow idx in Rows("Indexes", tableName))
			{
				string idxName = idx["INDEX_NAME"].ToString();
				if (!idxName.Equals(current))
				{
					if (current != null)
					{
						writer.WriteEndElement();
						writer.WriteEndElement();
					}
					current = idxName;
					writer.WriteStartElement("Index");
					writer.WriteElementString("Name", idxName);
					writer.WriteElementString("Unique", (Convert.ToInt32(idx["NON_UNIQUE"]) == 0).ToString());
					writer.WriteStartElement("Attributes");
				}
				writer.WriteStartElement("Attribute");
				writer.WriteElementString("Name", idx["COLUMN_NAME"].ToString());
				writer.WriteElementString("Order", idx["COLLATION"].ToString().Equals("D") ? "Descending" : "Ascending");
				writer.WriteEndElement();
			}
			if (current != null)
			{
				writer.WriteEndElement();
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}
	}
}
