/*
 * Writes analysis results as the XML of an export file and packs it into the requested zip file.
 * The constructor opens the XML in the temporary folder under the ExportFile root. Callers then
 * write the Source block, open the Objects or Attributes list, add GXObject or GXAtt elements, and
 * close each list with EndList. Close finishes the sequence: it ends the root, compresses the file
 * and deletes the temporary XML. Every method shares one writer, and the closed flag makes any
 * call after Close throw.
 */
using System.IO;
using System.Text;
using System.Xml;

using Jalnora.ReverseEngineering.Core.GX;

namespace Jalnora.ReverseEngineering.Core.XPZ
{
	/// <summary>
	/// Export file: a zip file holding "name_1.xml" for "name.xpz". The XML lists each object as
	/// a GXObject element (a Transaction, Table, DataView or SubtypeGroup) and each attribute as a
	/// GXAtt element; inside objects, attributes are named by Item elements.
	/// </summary>
	public class XPZDocument
	{
		private string xpzPath;
		private string xmlPath;
		/// <summary>
		/// Elements stay open across calls, so each StartObjects or StartAttributes must be
		/// balanced by one EndList before Close ends the root.
		/// </summary>
		private XmlTextWriter writer;
		private bool closed;

		/// <summary>
		/// Starts the XML in the temporary folder.
		/// </summary>
		public XPZDocument(string xpzFile)
		{
			xpzPath = xpzFile;
			// Example: "Sales.xpz" gives "Sales_1.xml" in the temporary folder; the writer creates
			// that file, replacing one of the same name.
			xmlPath = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(xpzFile) + "_1.xml");
			writer = new XmlTextWriter(xmlPath, Encoding.UTF8);
			writer.Formatting = Formatting.Indented;
			writer.WriteStartDocument();
			writer.WriteStartElement("ExportFile");
			closed = false;
		}

		public void WriteSource(string product, string dbms, string database)
		{
			CheckOpen();
			writer.WriteStartElement("Source");
			writer.WriteElementString("Product", product);
			writer.WriteElementString("DBMS", dbms);
			writer.WriteElementString("Database", database);
			writer.WriteEndElement();
		}

		public void StartObjects()
		{
			CheckOpen();
			writer.WriteStartElement("Objects");
		}

		public void StartAttributes()
		{
			CheckOpen();
			writer.WriteStartElement("Attributes");
		}

		/// <summary>
		/// Ends the Objects or Attributes list.
		/// </summary>
		public void EndList()
		{
			CheckOpen();
			writer.WriteEndElement();
		}

		public void WriteObject(GXObject obj, string folder)
		{
			CheckOpen();
			// GXObject and the element StartObject opens stay open through the branch and are
			// closed by the two WriteEndElement calls at the end, so each branch must close every
			// other element it opens.
			writer.WriteStartElement("GXObject");
			if (obj.IsTransaction())
			{
				GXTransaction trn = (GXTransaction)obj;
				StartObject("Transaction", obj, folder);
				writer.WriteStartElement("Levels");
				foreach (GXTransactionLevel level in trn.Levels)
					WriteLevel(level);
				writer.WriteEndElement();
			}
			else if (obj.IsTable())
			{
				GXTable table = (GXTable)obj;
				StartObject("Table", obj, folder);
				WriteItems(table.Attributes);
				WriteIndexes(table.Indexes);
			}
			else if (obj.IsDataView())
			{
				GXDataView dataview = (GXDataView)obj;
				StartObject("DataView", obj, folder);
				writer.WriteElementString("AssociatedTable", dataview.AssociatedTableName);
				writer.WriteElementString("ExternalName", dataview.ExternalName);
				writer.WriteElementString("Schema", dataview.ExternalSchema);
				writer.WriteElementString("Datastore", dataview.Datastore);
				WriteItems(dataview.Attributes);
				WriteIndexes(dataview.Indexes);
			}
			else if (obj.IsSubTypeGroup())
			{
				GXSubTypeGroup group = (GXSubTypeGroup)obj;
				StartObject("SubtypeGroup", obj, folder);
				writer.WriteStartElement("Subtypes");
				foreach (GXSubTypeAttribute att in group.Attributes)
				{
					writer.WriteStartElement("Item");
					writer.WriteAttributeString("supertype", att.SuperType);
					writer.WriteString(att.Name);
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
			else
			{
				// Any other kind of object is written with only its name, description and folder.
				StartObject("Object", obj, folder);
			}
			writer.WriteEndElement();
			writer.WriteEndElement();
		}

		public void WriteAttribute(GXAttribute att)
		{
			CheckOpen();
			writer.WriteStartElement("GXAtt");
			writer.WriteStartElement("Attribute");
			writer.WriteElementString("Name", att.Name);
			writer.WriteElementString("Description", att.Description);
			writer.WriteElementString("Type", att.DataType.Type);
			writer.WriteElementString("Length", att.DataType.Length.ToString());
			writer.WriteElementString("Decimals", att.DataType.Decimals.ToString());
			writer.WriteElementString("AllowNulls", att.AllowNulls.ToString());
			writer.WriteElementString("Autonumber", att.Autonumber.ToString());
			writer.WriteEndElement();
			writer.WriteEndElement();
		}

		/// <summary>
		/// Ends the XML and writes the zip file; nothing can be written after.
		/// </summary>
		public void Close()
		{
			CheckOpen();
			writer.WriteEndElement();
			writer.WriteEndDocument();
			writer.Close();
			closed = true;
			// The writer is closed first so the XML is complete before compression at level 9, and
			// the XML is deleted only after CompressFile returns; closed is already set, so a
			// failure here still leaves the document closed.
			DVGSystemClass.Instance.FilesManager.CompressFile(xmlPath, xpzPath, 9);
			File.Delete(xmlPath);
		}

		private void CheckOpen()
		{
			// Close calls this too, so a second Close throws InvalidDocumentStateException.
			if (closed)
				throw new InvalidDocumentStateException("closed");
		}

		private void StartObject(string element, GXObject obj, string folder)
		{
			writer.WriteStartElement(element);
			writer.WriteElementString("Name", obj.Name);
			writer.WriteElementString("Description", obj.Description);
			writer.WriteElementString("Folder", folder);
		}

		private void WriteLevel(GXTransactionLevel level)
		{
			writer.WriteStartElement("Level");
			// A level without a base table gets an empty BaseTable; sublevels are written inside
			// their parent Level after its Items, so the nesting follows the level tree.
			writer.WriteElementString("BaseTable", level.BaseTable == null ? "" : level.BaseTable.Name);
			WriteItems(level.Attributes);
			foreach (GXTransactionLevel sublevel in level.Levels)
				WriteLevel(sublevel);
			writer.WriteEndElement();
		}

		private void WriteItems(GXAttributeCollection attributes)
		{
			writer.WriteStartElement("Items");
			foreach (GXAttribute att in attributes)
			{
				writer.WriteStartElement("Item");
				// The key flag and external name go in XML attributes, and the attribute name is
				// the element's text.
				writer.WriteAttributeString("key", att.IsPrimaryKey.ToString());
				writer.WriteAttributeString("externalName", att.ExternalName);
				writer.WriteString(att.Name);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		private void WriteIndexes(GXIndexCollection indexes)
		{
			writer.WriteStartElement("Indexes");
			foreach (GXIndex index in indexes)
			{
				writer.WriteStartElement("Index");
				writer.WriteAttributeString("name", index.Name);
				// A null external name is written as an empty string; each index column then
				// becomes an Item carrying its order.
				writer.WriteAttributeString("externalName", index.ExternalName == null ? "" : index.ExternalName);
				writer.WriteAttributeString("type", index.UniqueDuplicate);
				foreach (AttributeOrder att in index.Attributes)
				{
					writer.WriteStartElement("Item");
					writer.WriteAttributeString("order", att.order);
					writer.WriteString(att.attributeName);
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}
	}
}
