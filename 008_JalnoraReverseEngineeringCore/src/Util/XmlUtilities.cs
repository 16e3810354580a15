/*
 * Writes an XML cross-reference report for one GX attribute to a temporary file named after it.
 * WriteAttributeCrossReference opens the shared static writer, registers the file with
 * FilesManager for deletion and writes the root element. WriteAttributeInfo and
 * WriteObjectsWithAttribute write into that same writer, and WriteObjects writes each list of
 * names. The helpers work only while the public method has the writer open, and overlapping calls
 * would share one writer.
 */
using System;
using Jalnora.ReverseEngineering.Core.GX;
using System.IO;
using System.Xml;
using System.Text;
using System.Windows.Forms;

namespace Jalnora.ReverseEngineering.Core.Util
{
	public class XmlUtilities
	{
		static XmlTextWriter writer;
		public static void WriteAttributeCrossReference(GXAttribute attribute)
		{
			// The path is the temp folder plus the attribute name and ".xml", so a second report
			// for the same attribute goes to the same file.
			string fileName = Path.GetTempPath() + attribute.Name + ".xml";
			writer = new XmlTextWriter(fileName, Encoding.GetEncoding("ISO-8859-1"));
			DVGSystemClass.Instance.FilesManager.AddFileToDelete(fileName);
			writer.Formatting = Formatting.Indented;
			writer.WriteStartDocument();
			writer.WriteStartElement("AttCrossReference");
			writer.WriteElementString("DVGPath", Application.StartupPath);
			writer.WriteElementString("Product", ((int)DVGSystemClass.Product).ToString());
			WriteAttributeInfo(attribute);
			WriteObjectsWithAttribute(attribute);
			writer.WriteEndElement();
			writer.WriteEndDocument();
			writer.Flush();
			writer.Close();
		}
		static void WriteAttributeInfo(GXAttribute attribute)
		{
			writer.WriteStartElement("AttInfo");
			writer.WriteElementString("Name", attribute.Name);
			writer.WriteElementString("Type", attribute.DataType.Type);
			writer.WriteElementString("Length", attribute.DataType.Length.ToString());
			writer.WriteElementString("Decimals", attribute.DataType.Decimals.ToString());
			writer.WriteElementString("AllowNulls", attribute.AllowNulls.ToString());
			writer.WriteEndElement();
		}
		static void WriteObjectsWithAttribute(GXAttribute attribute)
		{
			writer.WriteStartElement("ObjectsWithAtt");
			GXObjectCollection tables = new GXObjectCollection();
			GXObjectCollection transactions = new GXObjectCollection();
			GXObjectCollection dataviews = new GXObjectCollection();
			GXObjectCollection groups = new GXObjectCollection();
			GXObjectCollection objects = DVGSystemClass.Instance.GetGXObjectsWithAttribute(attribute.Name);
			// The tests are separate ifs, so one object can land in more than one list, e.g. a
			// table that is also a subtype group.
			foreach(GXObject obj in objects)
			{
				if(obj.IsTable())
				{
					tables.Add(obj);
				}
				if(obj.IsTransaction() && DVGSystemClass.Product != DVGSystemClass.Products.GXQUERY)
				{
					transactions.Add(obj);
				}
				// Dataviews get their own list only for ELDEREN; elsewhere a dataview with no
				// table of the same name is reported as a table.
				if(obj.IsDataView() && DVGSystemClass.Product == DVGSystemClass.Products.ELDEREN)
				{
					dataviews.Add(obj);
				}
				else if(obj.IsDataView() && (DVGSystemClass.Instance.GetGXObject("TBL", obj.Name) == null))
				{
					tables.Add(obj);
				}
				if(obj.IsSubTypeGroup() && DVGSystemClass.Product != DVGSystemClass.Products.GXQUERY)
				{
					groups.Add(obj);
				}
			}
			WriteObjects(tables, "Tables", "Table");
			WriteObjects(transactions, "Transactions", "Transaction");
			// VALLEVAN output has no Dataviews section or IsInDataviews flag.
			if(DVGSystemClass.Product != DVGSystemClass.Products.VALLEVAN)
			{
				WriteObjects(dataviews, "Dataviews", "Dataview");
			}
			WriteObjects(groups, "Groups", "Group");
			// ObjectsWithAtt is closed before the IsIn* flags, so the flags become children of
			// AttCrossReference, not of ObjectsWithAtt.
			writer.WriteEndElement();
			// Under GXQUERY the transaction and group lists stay empty, so their sections are
			// written empty and their flags are False.
			bool isInTables = tables.Count > 0;
			bool isInTrns = transactions.Count > 0;
			bool isInDataviews = dataviews.Count > 0;
			bool isInGroups = groups.Count > 0;
			writer.WriteElementString("IsInTables", isInTables.ToString());
			writer.WriteElementString("IsInTransactions", isInTrns.ToString());
			if(DVGSystemClass.Product != DVGSystemClass.Products.VALLEVAN)
			{
				writer.WriteElementString("IsInDataviews", isInDataviews.ToString());
			}
			writer.WriteElementString("IsInGroups", isInGroups.ToString());
		}
		static	void WriteObjects(GXObjectCollection objects, string elemsName, string eName)
		{
			writer.WriteStartElement(elemsName);
			foreach(GXObject obj in objects)
			{
				writer.WriteStartElement(eName);
				writer.WriteElementString("Name", obj.Name);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}
	}
}
