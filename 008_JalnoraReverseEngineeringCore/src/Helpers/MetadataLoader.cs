/*
 * Loads database metadata from an XML file into the caller's DBObjectCollection by a hand-written
 * recursive descent over one shared XmlTextReader. Load clears the collection, reads the
 * connection block up to the end of Info into the DVGSystemClass singleton, then scans the rest
 * for Tables and Views. Each Read method loops on reader.Read until the end tag of its own element
 * and returns there, so its caller resumes at the next node. Child sections such as Attributes,
 * ForeignKeys and Indexes are handed to their own readers, which keeps their inner Name elements
 * away from the outer loop. Errors are logged when debug logging is on and rethrown, failing the
 * whole load.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using Jalnora.ReverseEngineering.Core.DB;
using Jalnora.ReverseEngineering.Core.GX;
using Jalnora.ReverseEngineering.Config.Logger;

namespace Jalnora.ReverseEngineering.Core.Helpers
{
	public class MetadataLoader
	{
		#region Internal structure
		private struct FK
		{
			public string			fromTable;
			public string			toTable;
			public ArrayList		fromAtts;
			public ArrayList		toAtts;
		}

		private struct PKString
		{
			public string			tableName;
			public string			pksString;
		}
		#endregion

		#region Internal variables
		// Temporal structures
		private ArrayList				fksList;
		private ArrayList				pksStringsList;

		// Collection of selected objects
		private DBObjectCollection		dbObjects;

		// Main XmlTextReader
		private XmlTextReader			reader;
 		#endregion

		#region Constructor
		/// <summary>
		/// Load clears and refills the collection passed here, so the caller sees the results
		/// through the collection it handed in.
		/// </summary>
		public MetadataLoader(DBObjectCollection dbObjs)
		{
			dbObjects = dbObjs;
			fksList = new ArrayList();
			pksStringsList = new ArrayList();
		}
		#endregion

		/* METHODS */
		public void Load(string filePath)
		{
			// The reader is closed also when an error ends the load, which the caller reports.
			StreamReader sr = new StreamReader(filePath);
			// Kept in a field because every Read method advances this same reader rather than
			// receiving it as a parameter.
			reader = new XmlTextReader(sr);

			// Cleared before parsing, so a load that fails part way leaves the objects added
			// before the error instead of the previous contents.
			dbObjects.Clear();

			try
			{
				// The order matters: ReadConnectionInformation stops on the end tag of Info and
				// ReadObjects continues from there to the end of the file; with no Info element
				// the first loop consumes the whole document and no objects are read.
				ReadConnectionInformation();
				ReadObjects();
			}
			finally
			{
				reader.Close();
			}
		}

		/// <summary>
		/// Takes the DBMS, Database and ODBCDatasource texts found anywhere before the end of Info;
		/// an element that is absent leaves an empty string.
		/// </summary>
		private void ReadConnectionInformation()
		{
			string nodeName = "";

			XmlNodeType nType;

			string DBMS = "";
			string DBName = "";
			string ODBCDatasource = "";
			try
			{
				while (reader.Read())
				{
					nType = reader.NodeType;
					if(nType.Equals(XmlNodeType.Element))
					{
						nodeName = reader.Name;
						if(nodeName.Equals("DBMS"))
							DBMS = reader.ReadString();
						if(nodeName.Equals("Database"))
							DBName = reader.ReadString();
						if(nodeName.Equals("ODBCDatasource"))
							ODBCDatasource = reader.ReadString();
			
					}
					if(nType.Equals(XmlNodeType.EndElement))
					{
						nodeName = reader.Name;
						if(nodeName.Equals("Info"))
							break;
					}
				}
				// Stored only after the loop finishes, so a read error leaves the singleton's
				// earlier values in place; GXTypeToDBType.GetDefaultDBType reads DBMS from here.
				DVGSystemClass.Instance.DBMS = DBMS;
				DVGSystemClass.Instance.DatabaseName = DBName;
				DVGSystemClass.Instance.ODBCDatasource = ODBCDatasource;
			}
			catch(Exception e)
			{
				// Errors are logged only when debug logging is on, and passed on so the load fails.
				if (Log.IsDebugEnabled)
				{
					Log.Error("Error reading connection information", e);
				}
				throw;
			}
		}

		/// <summary>
		/// Runs to the end of the document; each Tables or Views element reached adds its objects,
		/// so several such sections accumulate into the same collection.
		/// </summary>
		private void ReadObjects()
		{
			string nodeName = "";

			XmlNodeType nType;
			try
			{
				while (reader.Read())
				{
					nType = reader.NodeType;
					if(nType.Equals(XmlNodeType.Element))
					{
						nodeName = reader.Name;
						if(nodeName.Equals("Tables"))
							ReadTables();
						if(nodeName.Equals("Views"))
							ReadViews();
					}			
				}
			}
			catch(Exception e)
			{
				if (Log.IsDebugEnabled)
				{
					Log.Error("Error reading objects information", e);
				}
				throw;
			}
		}

		/// <summary>
		/// Builds one DBTable per Table element and adds it at the Table end tag; Name also becomes
		/// ExternalName.
		/// </summary>
		private void ReadTables()
		{
			string nodeName = "";

			XmlNodeType nType;
			// Stays null until a Table element starts; a Name or Attributes element before it
			// makes the load fail.
			DBTable newTable = null;
			try
			{
				while (reader.Read())
				{
					nType = reader.NodeType;
					if(nType.Equals(XmlNodeType.Element))
					{
						nodeName = reader.Name;
						if(nodeName.Equals("Table"))
							newTable = new DBTable();
						if(nodeName.Equals("Attributes"))
						{
							// Empty sections are skipped because an empty element produces no end
							// tag node, and the sub-reader would then read on past the following
							// siblings until some later closing tag of the same name.
							if (!reader.IsEmptyElement)
								ReadAttributes(newTable);
						}
						if(nodeName.Equals("ForeignKeys"))
						{
							if (!reader.IsEmptyElement)
								ReadForeignKeys(newTable);
						}
						if(nodeName.Equals("Indexes"))
						{
							if (!reader.IsEmptyElement)
								ReadIndexes(newTable);
						}
						if(nodeName.Equals("Name"))
						{
							newTable.Name = reader.ReadString();
							newTable.ExternalName = newTable.Name;
						}
						if(nodeName.Equals("Schema"))
							newTable.Schema = reader.ReadString();
						if(nodeName.Equals("RecordFormat"))
							newTable.RecordFormat = reader.ReadString();
						if(nodeName.Equals("SynonymOf"))
							newTable.SynonymOf = reader.ReadString();
					}
					if(nType.Equals(XmlNodeType.EndElement))
					{
						nodeName = reader.Name;
						// Added only at its end tag, after all child sections have filled it.
						if(nodeName.Equals("Table"))
							dbObjects.Add(newTable);
						// Returning here leaves the reader on the Tables end tag, so ReadObjects
						// goes on with the next node.
						if(nodeName.Equals("Tables"))
							break;
					}
				}
			}
			catch(Exception e)
			{
				if (Log.IsDebugEnabled)
				{
					Log.Error("Error reading tables information", e);
				}
				throw;
			}
		}

		/// <summary>
		/// Follows the same pattern as ReadTables for View elements, but reads only Attributes,
		/// Name, Schema and RecordFormat and sets no foreign keys or indexes.
		/// </summary>
		private void ReadViews()
		{
			string nodeName = "";

			XmlNodeType nType;
			DBView newView = null;
			try
			{
				while (reader.Read())
				{
					nType = reader.NodeType;
					if(nType.Equals(XmlNodeType.Element))
					{
						nodeName = reader.Name;
						if(nodeName.Equals("View"))
							newView = new DBView();
						if(nodeName.Equals("Attributes"))
						{
							if (!reader.IsEmptyElement)
								ReadAttributes(newView);
						}
						if(nodeName.Equals("Name"))
						{
							newView.Name = reader.ReadString();
							newView.ExternalName = newView.Name;
						}
						if(nodeName.Equals("Schema"))
							newView.Schema = reader.ReadString();
						if(nodeName.Equals("RecordFormat"))
							newView.RecordFormat = reader.ReadString();
					}
					if(nType.Equals(XmlNodeType.EndElement))
					{
						nodeName = reader.Name;
						if(nodeName.Equals("View"))
							dbObjects.Add(newView);
						if(nodeName.Equals("Views"))
							break;
					}
				}
			}
			catch(Exception e)
			{
				if (Log.IsDebugEnabled)
				{
					Log.Error("Error reading views information", e);
				}
				throw;
			}
		}
		
		/// <summary>
		/// Reads each Attribute's children into locals and creates the DBAttribute only at its end
		/// tag, so the children may come in any order. Positions count from 0 within each call, so
		/// one object's three attributes get 0, 1 and 2 in document order.
		/// </summary>
		private void ReadAttributes(DBObject currentObject)
		{
			string nodeName = "";

			string attName = "";
			string colHeading = "";
			string colText = "";
			string attDescription = "";
			bool isPK = false;
			bool allowNulls = true;
			bool isAutonumber = false;
			bool isEnumerated = false;
			ArrayList enumValues = null;

			int attPosition = 0;

			XmlNodeType nType;
			DBAttribute newAtt = null;
			DBAttributeFKCollection newAttFKs = null;
			DBDataType newAttType = null;
			try
			{
				while (reader.Read())
				{
					nType = reader.NodeType;
					if(nType.Equals(XmlNodeType.Element))
					{
						nodeName = reader.Name;
						if(nodeName.Equals("Attribute"))
						{
							// Per-attribute reset. AllowNulls goes back to false here, so an
							// attribute without an AllowNulls element ends up not nullable even
							// though the local starts as true.
							isPK = false;
							allowNulls = false;
							isAutonumber = false;
							isEnumerated = false;
							enumValues = null;
							newAttFKs = new DBAttributeFKCollection();
							attName = "";
							attDescription = "";
							colHeading = "";
							colText = "";
							newAttType = new DBDataType();
						}
						if(nodeName.Equals("Name"))
							attName = reader.ReadString();
						if(nodeName.Equals("Description"))
							attDescription = reader.ReadString();
						if(nodeName.Equals("Type"))
							newAttType.Name = reader.ReadString();
						if(nodeName.Equals("Length"))
						{
							// A Length or Decimals text that does not parse, an empty element
							// included, is logged when debugging and otherwise ignored; the type
							// keeps the value it had when created and reading goes on.
							try
							{
								newAttType.Length = Int64.Parse(reader.ReadString());
							}
							catch(Exception e)
							{
								if (Log.IsDebugEnabled)
								{
									Log.Error("Error reading length information", e);
								}
							}
						}
						if(nodeName.Equals("Decimals"))
						{
							try
							{
								newAttType.Decimals = Convert.ToInt32(reader.ReadString());
							}
							catch(Exception e)
							{
								if (Log.IsDebugEnabled)
								{
									Log.Error("Error reading decimals information", e);
								}
							}
						}
						if(nodeName.Equals("IsPrimaryKey"))
						{
							// Convert.ToBoolean accepts only true or false, in any letter case;
							// text such as 1 fails and leaves the flag at its reset value of
							// false.
							try
							{
								isPK = Convert.ToBoolean(reader.ReadString());
							}
							catch(Exception e)
							{
								if (Log.IsDebugEnabled)
								{
									Log.Error("Error reading PK information", e);
								}
							}
						}
						if(nodeName.Equals("AllowNulls"))
						{
							try
							{
								allowNulls = Convert.ToBoolean(reader.ReadString());
							}
							catch(Exception e)
							{
								if (Log.IsDebugEnabled)
								{
									Log.Error("Error reading allownulls information", e);
								}
							}
						}
						if(nodeName.Equals("Autonumber"))
						{
							try
							{
								isAutonumber = Convert.ToBoolean(reader.ReadString());
							}
							catch(Exception e)
							{
								if (Log.IsDebugEnabled)
								{
									Log.Error("Error reading autonumber information", e);
								}
							}
						}
						if(nodeName.Equals("EnumValues"))
						{
							// The element alone marks the attribute as enumerated, even when it
							// lists no values; an empty element is skipped for the same end-tag
							// reason as in ReadTables.
							isEnumerated = true;
							if (!reader.IsEmptyElement)
								enumValues = ReadAttributeEnumValues();
						}
						if(nodeName.Equals("ColumnHeading"))
							colHeading = reader.ReadString();
						if(nodeName.Equals("ColumnText"))
							colText = reader.ReadString();
					}
					if(nType.Equals(XmlNodeType.EndElement))
					{
						nodeName = reader.Name;
						if(nodeName.Equals("Attribute"))
						{
							newAtt = new DBAttribute();
							newAtt.Name = attName;
							newAtt.ColumnHeading = colHeading;
							newAtt.ColumnText = colText;
							newAtt.Description = attDescription;
							newAtt.ExternalName = attName;
							newAtt.IsPrimaryKey = isPK;
							newAtt.AllowNulls = allowNulls;
							newAtt.Autonumber = isAutonumber;
							newAtt.Enumerated = isEnumerated;
							// Null when EnumValues was absent or empty, and then nothing is
							// copied.
							if(enumValues != null)
							{
								foreach(string s in enumValues)
									newAtt.EnumValues.Add(s);
							}
							newAtt.Type = newAttType;
							newAtt.Position = attPosition++;
							currentObject.Attributes.Add(newAtt);
						}
						if(nodeName.Equals("Attributes"))
							break;
					}
				}
			}
			catch(Exception e)
			{
				if (Log.IsDebugEnabled)
				{
					Log.Error("Error reading attributes information", e);
				}
				throw;
			}
		}

		/// <summary>
		/// Collects the text of each Value element up to the EnumValues end tag, in document order
		/// and keeping duplicates.
		/// </summary>
		private ArrayList ReadAttributeEnumValues()
		{
			string nodeName = "";
			XmlNodeType nType;
			ArrayList listOfEnumValues = new ArrayList();
			try
			{
				while (reader.Read())
				{
					nType = reader.NodeType;
					if(nType.Equals(XmlNodeType.Element))
					{
						nodeName = reader.Name;
						if(nodeName.Equals("Value"))
							listOfEnumValues.Add(reader.ReadString());
					}
					if(nType.Equals(XmlNodeType.EndElement))
					{
						nodeName = reader.Name;
						if(nodeName.Equals("EnumValues"))
							break;
					}
				}
			}
			catch(Exception e)
			{
				if (Log.IsDebugEnabled)
				{
					Log.Error("Error reading enumerated attribute", e);
				}
				throw;
			}
			return listOfEnumValues;
		}

		/// <summary>
		/// Builds one DBForeignKey per ForeignKey element and adds it to the table at that
		/// element's end tag.
		/// </summary>
		private void ReadForeignKeys(DBTable newTable)
		{
			string nodeName = "";
			XmlNodeType nType;
			string fkTable = "";
			string fkId = "";

			DBForeignKey newFK = null;
			try
			{
				while (reader.Read())
				{
					nType = reader.NodeType;
					if(nType.Equals(XmlNodeType.Element))
					{
						nodeName = reader.Name;
						if(nodeName.Equals("ForeignKey"))
						{
							newFK = new DBForeignKey();
							fkId = "";
							fkTable = "";
						}
						if(nodeName.Equals("FKId"))
							fkId = reader.ReadString();
						if(nodeName.Equals("FKTable"))
							fkTable = reader.ReadString();
						if(nodeName.Equals("Relations"))
						{
							// FKId and FKTable are copied in when Relations starts, so they count
							// only if they come before it; FKId, FKTable, Relations sets both,
							// while Relations, FKId leaves DBFKId empty.
							newFK.DBFKId = fkId;
							newFK.FKTableName = fkTable;
							ReadForeignKeyRelations(newTable, newFK);
						}
					}
					if(nType.Equals(XmlNodeType.EndElement))
					{
						nodeName = reader.Name;
						if(nodeName.Equals("ForeignKey"))
							newTable.ForeignKeys.Add(newFK);
						if(nodeName.Equals("ForeignKeys"))
							break;
					}
				}
			}
			catch(Exception e)
			{
				if (Log.IsDebugEnabled)
				{
					Log.Error("Error reading table foreign keys", e);
				}
				throw;
			}
		}

		/// <summary>
		/// Pairs the Attribute and FKAttribute texts of each Relation and passes them to
		/// AttributeAsFK at its end tag; both reset to empty at each Relation start, so a missing
		/// one is passed as an empty string.
		/// </summary>
		private void ReadForeignKeyRelations(DBTable newTable, DBForeignKey foreignKey)
		{
			string nodeName = "";

			XmlNodeType nType;
			string att = "";
			string fkAtt = "";
			try
			{
				while (reader.Read())
				{
					nType = reader.NodeType;
					if(nType.Equals(XmlNodeType.Element))
					{
						nodeName = reader.Name;
						if(nodeName.Equals("Relation"))
						{
							att = "";
							fkAtt = "";
						}
						if(nodeName.Equals("Attribute"))
							att = reader.ReadString();
						if(nodeName.Equals("FKAttribute"))
							fkAtt = reader.ReadString();
					}
					if(nType.Equals(XmlNodeType.EndElement))
					{
						nodeName = reader.Name;
						if(nodeName.Equals("Relation"))
							newTable.AttributeAsFK(foreignKey, att, fkAtt);
						if(nodeName.Equals("Relations"))
							break;
					}
				}
			}
			catch(Exception e)
			{
				if (Log.IsDebugEnabled)
				{
					Log.Error("Error reading foreign key relations", e);
				}
				throw;
			}
		}

		private void ReadAttributeForeignKeys(DBAttributeFKCollection foreignKeys)
		{
			string nodeName = "";
			XmlNodeType nType;
			string fkTable = "";
			string fkName = "";
			string fkId = "";
			try
			{
				while (reader.Read())
				{
					nType = reader.NodeType;
					if(nType.Equals(XmlNodeType.Element))
					{
						nodeName = reader.Name;
						if(nodeName.Equals("ForeignKey"))
						{
							fkTable = "";
							fkName = "";
						}
						if(nodeName.Equals("FKId"))
							fkId = reader.ReadString();
						if(nodeName.Equals("FKTable"))
							fkTable = reader.ReadString();
						if(nodeName.Equals("FKAttribute"))
							fkName = reader.ReadString();
					}
					if(nType.Equals(XmlNodeType.EndElement))
					{
						nodeName = reader.Name;
						if(nodeName.Equals("ForeignKey"))
						{
							DBAttributeFK newFK = new DBAttributeFK(fkId, fkTable, fkName);
							foreignKeys.Add(newFK);
						}
						if(nodeName.Equals("ForeignKeys"))
							break;
					}
				}
			}
			catch(Exception e)
			{
				if (Log.IsDebugEnabled)
				{
					Log.Error("Error reading attributes foreign keys", e);
				}
				throw;
			}
		}

		/// <summary>
		/// Reads Index elements into DBIndex objects and adds each at its end tag; Name, Unique and
		/// RecordFormat set its properties and a nonempty Attributes child fills its column list.
		/// </summary>
		private void ReadIndexes(DBTable currentTable)
		{
			string nodeName = "";
			
			XmlNodeType nType;
			
			// Current reading index
			DBIndex currentIndex = null;
			
			// Call to PL/SQL table_idxs
			string plsqlCall = "table_idxs( '" + currentTable.Name + "', [";
  
			// Indexes number
			int currIdx = 0;
			
			// Index function call
			string plsqlIndexCall = "";

			try
			{
				while (reader.Read())
				{
					nType = reader.NodeType;
					if(nType.Equals(XmlNodeType.Element))
					{
						nodeName = reader.Name;
						if(nodeName.Equals("Index"))
							currentIndex = new DBIndex();
						if(nodeName.Equals("Name"))
						{
							currentIndex.Name = reader.ReadString();
							currentIndex.ExternalName = currentIndex.Name;
						}
						if(nodeName.Equals("Unique"))
						{
							// boolean
							bool res = Convert.ToBoolean(reader.ReadString());
							if(res)
								currentIndex.UniqueDuplicate = "Unique";
							else
								currentIndex.UniqueDuplicate = "Duplicate";
						
							plsqlIndexCall = "index( '" + currentTable.Name + "', '" + currentIndex.Name + "', '" 
											 + currentIndex.UniqueDuplicate + "', [";
						}
						if(nodeName.Equals("RecordFormat"))
							currentIndex.RecordFormat = reader.ReadString();
						if(nodeName.Equals("Attributes"))
						{
							if (!reader.IsEmptyElement)
								ReadIndexAttributes(currentIndex, ref plsqlIndexCall);
						}

					}
					if(nType.Equals(XmlNodeType.EndElement))
					{
						nodeName = reader.Name;
						if(nodeName.Equals("Index"))
						{
							// Checks if it's the first index
							if(currIdx == 0)
								plsqlCall += "'" + currentIndex.Name + "'";
							else
								plsqlCall += ", '" + currentIndex.Name + "'";

							currIdx++;

							plsqlIndexCall += "] ).";

							// New index was read
							currentTable.Indexes.Add(currentIndex);
						}
						if(nodeName.Equals("Indexes"))
						{
							plsqlCall += "] ).";
							break;
						}
					}
				}
			}
			catch(Exception e)
			{
				if (Log.IsDebugEnabled)
				{
					Log.Error("Error reading indexes information", e);
				}
				throw;
			}
		}

		/// <summary>
		/// Collects one AttributeOrder per Attribute element with its Name and Order texts and adds
		/// it at the end tag, so the two may come in either order.
		/// </summary>
		private void ReadIndexAttributes(DBIndex currentIndex, ref string idxLine)
		{
			string nodeName = "";
			
			AttributeOrder att = new AttributeOrder();
			
			int n = 0;
			XmlNodeType nType;
			try
			{
				while (reader.Read())
				{
					nType = reader.NodeType;
					if(nType.Equals(XmlNodeType.Element))
					{
						nodeName = reader.Name;
						if(nodeName.Equals("Attribute"))
							att = new AttributeOrder();
						if(nodeName.Equals("Name"))
							att.attributeName = reader.ReadString();
						if(nodeName.Equals("Order"))
							att.order = reader.ReadString();
					}
					if(nType.Equals(XmlNodeType.EndElement))
					{
						nodeName = reader.Name;
						if(nodeName.Equals("Attribute"))
						{
							if(n == 0)
								idxLine += "['" + att.attributeName + "', '" + att.order + "']";
							else
								idxLine += ", ['" + att.attributeName + "', '" + att.order + "']";

							n++;

							currentIndex.Attributes.Add(att);
						}
						if(nodeName.Equals("Attributes"))
							break;
					}
				}
			}
			catch(Exception e)
			{
				if (Log.IsDebugEnabled)
				{
					Log.Error("Error reading index attributes information", e);
				}
				throw;
			}
		}

		private void WritePKAndAtts(string tableName, string pkStr, string attStr)
		{
			PKString pkString = new PKString();
			pkString.tableName = tableName;
			pkString.pksString = pkStr;
			pksStringsList.Add(pkString);

			string line = "table_atts( '" + tableName + "', " + attStr + " ).";
		}

		private void UpdateFK(string fromTable, string toTable, string fromAtt, string toAtt)
		{
			bool inserted = false;
			foreach(FK fk in fksList)
			{
				if(fromTable.Equals(fk.fromTable) && toTable.Equals(fk.toTable))
				{
					if(!fk.toAtts.Contains(toAtt))
					{
						fk.fromAtts.Add(fromAtt);
						fk.toAtts.Add(toAtt);
						inserted = true;
						break;
					}
				}
			}
			if(!inserted)
			{
				FK newFK = new FK();
				newFK.fromTable = fromTable;
				newFK.toTable = toTable;
				newFK.fromAtts = new ArrayList();
				newFK.toAtts = new ArrayList();
				newFK.fromAtts.Add(fromAtt);
				newFK.toAtts.Add(toAtt);
				fksList.Add(newFK);
			}
		}

		private void WriteFKs(string tableName)
		{
			string fkLine ="";

			string subordTablesList  = "subord_tables( '" + tableName + "', [";
			
			int n=0;

			foreach(FK fk in fksList)
			{
				if(fk.fromTable.Equals(tableName))
				{
					fkLine = "table_fk( '" + fk.fromTable + "', [";
				
					int m=0;
					foreach(string s in fk.fromAtts)
					{
						if(m==0)
							fkLine += "'" + s + "'";
						else
							fkLine += ", '" + s + "'";
						m++;
					}

					fkLine += "], '" + fk.toTable + "', [";

					if(n==0)
						subordTablesList += "'" + fk.toTable + "'";
					else
						subordTablesList += ", '" + fk.toTable + "'";
					n++;

					m=0;
					foreach(string s in fk.toAtts)
					{
						if(m==0)
							fkLine += "'" + s + "'";
						else
							fkLine += ", '" + s + "'";
						m++;
					}
					
					fkLine += "] ).";
				}
			}
			subordTablesList += "] ).";
			fksList.Clear();
		}

	}//end of class
}//end of namespace
