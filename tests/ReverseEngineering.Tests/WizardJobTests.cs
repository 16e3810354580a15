/*
 * Runs the reverse-engineering wizard's jobs end to end: reading a database into a metadata XML
 * file, loading that file back, analyzing it into GX objects, renaming by a rule, reporting,
 * exporting and listing an export. All tests share state through the singleton
 * DVGSystemClass.Instance and through the base class's Folder and Errors. Each test therefore sets
 * MetadataPath or KBPath itself before the call that reads it. Most follow the wizard's order:
 * CreateDatabase, then CreateMetadata, then LoadMetadata or Analyze, and only then the steps that
 * read GX objects. Failures are checked through the messages gathered in Errors and the false
 * results the calls return.
 */
using System.IO;
using System.IO.Compression;
using System.Xml;
using Jalnora.ReverseEngineering.Controls;
using Jalnora.ReverseEngineering.Core;
using Jalnora.ReverseEngineering.Core.DB;
using Jalnora.ReverseEngineering.Core.GX;
using Jalnora.ReverseEngineering.Core.Rules;
using Jalnora.ReverseEngineering.Data;
using Xunit;

/// <summary>
/// The wizard's jobs, each through the steps its pages run.
/// </summary>
public class WizardJobTests : Session
{
	[Fact]
	public void ReadsTheDatabaseOverOdbcIntoAMetadataFile()
	{
		// CreateDatabase comes first so that the read finds the customer and orders tables and the
		// customer_orders view that the assertions look up.
		CreateDatabase();
		// CreateMetadata returns true on success; the test then loads revtest.xml from Folder,
		// where this call is expected to write it.
		Assert.True(new MetadataCreator().CreateMetadata(Connection("3306")));

		XmlDocument doc = new XmlDocument();
		doc.Load(Path.Combine(Folder, "revtest.xml"));
		Assert.Equal("MySQL", doc.SelectSingleNode("/Metadata/Info/DBMS").InnerText);
		// The XPath picks the customer_id attribute of the customer table; IsPrimaryKey and
		// Autonumber are written as the text True, so they are compared as strings.
		Assert.Equal("True", doc.SelectSingleNode("//Table[Name='customer']/Attributes/Attribute[Name='customer_id']/IsPrimaryKey").InnerText);
		Assert.Equal("True", doc.SelectSingleNode("//Table[Name='customer']/Attributes/Attribute[Name='customer_id']/Autonumber").InnerText);
		// Only the first ForeignKey of orders is checked; it must point at customer through
		// customer_id.
		XmlNode fk = doc.SelectSingleNode("//Table[Name='orders']/ForeignKeys/ForeignKey");
		Assert.Equal("customer", fk.SelectSingleNode("FKTable").InnerText);
		Assert.Equal("customer_id", fk.SelectSingleNode("Relations/Relation/FKAttribute").InnerText);
		Assert.NotNull(doc.SelectSingleNode("//Views/View[Name='customer_orders']"));
	}

	[Fact]
	public void ReportsAConnectionToNoServer()
	{
		// With "1" instead of "3306" the connection fails, so CreateMetadata returns false,
		// records the error heading plus a newline and the driver's text, and leaves no metadata
		// file behind.
		Assert.False(new MetadataCreator().CreateMetadata(Connection("1")));
		Assert.Contains(Errors.ToArray(), e => ((string)e).StartsWith("Error connecting to the database\n") && ((string)e).Contains("Can't connect"));
		Assert.False(File.Exists(Path.Combine(Folder, "revtest.xml")));
	}

	[Fact]
	public void ReportsAMissingMetadataFolder()
	{
		ConnectionInfo info = Connection("3306");
		// Nothing in this test creates the none folder, so the metadata path lies under a
		// directory that does not exist.
		info.Properties.GetProperty("MetadataPath").Value = Path.Combine(Folder, "none", "revtest.xml");
		// PropertiesToObject runs after the property edit and before CreateMetadata, so the
		// changed MetadataPath is applied to the object that the call receives.
		info.PropertiesToObject();
		Assert.False(new MetadataCreator().CreateMetadata(info));
		Assert.Contains("Metadata path doesn't exist", Errors.ToArray());
	}

	[Fact]
	public void OpensTheMetadataFileAgain()
	{
		CreateDatabase();
		new MetadataCreator().CreateMetadata(Connection("3306"));
		// LoadMetadata reads from whatever MetadataPath holds, so the path is set before the call.
		DVGSystemClass.Instance.MetadataPath = Path.Combine(Folder, "revtest.xml");
		DVGSystemClass.Instance.LoadMetadata();

		DBTable orders = (DBTable)DVGSystemClass.Instance.GetDBObject("orders");
		// Three objects: the two tables and the view.
		Assert.Equal(3, DVGSystemClass.Instance.DBObjects.Count);
		Assert.True(DVGSystemClass.Instance.GetDBObject("customer_orders").IsView());
		Assert.Equal("customer", orders.ForeignKeys[0].FKTableName);
		Assert.True(orders.GetAttribute("customer_id").IsForeignKey);
		// GetKey gives the key attributes; the first is matched by its column name order_id.
		Assert.Equal("order_id", orders.GetKey()[0].ExternalName);
		Assert.Equal("MySQL", DVGSystemClass.Instance.DBMS);
	}

	[Fact]
	public void AnEnumWithNoValuesKeepsTheRestOfTheMetadataFile()
	{
		string file = Path.Combine(Folder, "enum.xml");
		// The enum attribute has an empty EnumValues element; the note attribute after it and the
		// other table after this one must still be read.
		File.WriteAllText(file,
			"<Metadata><Info><DBMS>MySQL</DBMS><Database>d</Database></Info><Tables>" +
			"<Table><Name>flags</Name><Attributes>" +
			"<Attribute><Name>kind</Name><Type>enum</Type><EnumValues/></Attribute>" +
			"<Attribute><Name>note</Name><Type>text</Type></Attribute></Attributes></Table>" +
			"<Table><Name>other</Name><Attributes><Attribute><Name>id</Name><Type>int</Type></Attribute></Attributes></Table>" +
			"</Tables></Metadata>");
		DVGSystemClass.Instance.MetadataPath = file;
		DVGSystemClass.Instance.LoadMetadata();

		// A count of two shows that the table following flags was loaded as well.
		Assert.Equal(2, DVGSystemClass.Instance.DBObjects.Count);
		Assert.NotNull(DVGSystemClass.Instance.GetDBObject("flags").GetAttribute("note"));
	}

	[Fact]
	public void ReportsABrokenMetadataFile()
	{
		string file = Path.Combine(Folder, "broken.xml");
		// The text stops early and the second attribute's Name element is closed by a Type end
		// tag, so the document is not well formed.
		File.WriteAllText(file,
			"<Metadata><Info><DBMS>MySQL</DBMS></Info><Tables>" +
			"<Table><Name>one</Name><Attributes><Attribute><Name>id</Name><Type>int</Type></Attribute></Attributes></Table>" +
			"<Table><Name>two</Name><Attributes><Attribute><Name>id</Type></Attribute>");
		DVGSystemClass.Instance.MetadataPath = file;
		DVGSystemClass.Instance.LoadMetadata();

		// The failed load is reported through Errors, with the heading Error loading metadata and
		// a newline, instead of reaching the test as an exception.
		Assert.Contains(Errors.ToArray(), e => ((string)e).StartsWith("Error loading metadata\n"));
	}

	[Fact]
	public void AnalyzesTheSelectionIntoTransactionsAndAttributes()
	{
		// Analyze leaves the analyzed GX objects in DVGSystemClass.Instance, looked up below by
		// kind (TRN, DV, TBL) and name.
		Analyze();

		GXTransaction orders = (GXTransaction)DVGSystemClass.Instance.GetGXObject("TRN", "orders");
		Assert.NotNull(DVGSystemClass.Instance.GetGXObject("TRN", "customer"));
		// The primary key is the first attribute of level 0 of the orders transaction.
		Assert.Equal("order_id", orders.Levels[0].Attributes[0].Name);
		Assert.True(orders.Levels[0].Attributes[0].IsPrimaryKey);
		// The foreign key takes the name of the key it points at, so both are one attribute.
		Assert.True(orders.GetAttribute("customer_id").IsForeignKey);
		// GXAttributes holds attributes by name, so customer_id has one data type, Numeric, for
		// both tables.
		Assert.Equal("Numeric", DVGSystemClass.Instance.GXAttributes.Get("customer_id").DataType.Type);
		Assert.Equal("customer_orders", ((GXDataView)DVGSystemClass.Instance.GetGXObject("DV", "customer_orders")).ExternalName);
		// The view becomes only a data view (DV), with no transaction of its name.
		Assert.Null(DVGSystemClass.Instance.GetGXObject("TRN", "customer_orders"));
	}

	[Fact]
	public void ShowsTheReportOfAnObject()
	{
		Analyze();
		GXObject table = DVGSystemClass.Instance.GetGXObject("TBL", "orders");
		string xml = Path.Combine(Folder, "orders.xml");
		// Serialize writes the orders table object as XML, the input of the report's transform.
		table.Serialize(xml);

		// The report page's generator, with the style sheet the program ships in dvgxml (the test
		// host is not the program's folder).
		string xslt = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "dvgxml", "gxobjects.xslt");
		// GenerateReport returns the path of the file it writes, which is read back as the HTML
		// text.
		string html = File.ReadAllText(new ReportGenerator().GenerateReport(xslt, xml, System.Text.Encoding.UTF8));
		Assert.Contains("orders", html);
		Assert.Contains("customer_id", html);
		// The report prints a numeric type with its length and decimals, as Numeric(10,2).
		Assert.Contains("Numeric(10,2)", html);
	}

	[Fact]
	public void RenamesAnAttributeByARule()
	{
		Analyze();
		// ObjectToProperties runs before the GetProperty calls and PropertiesToObject after them,
		// so the values set here are carried onto the rule before AddRule.
		Rule rule = Rule.NewRule(Rule.RENAME);
		rule.ObjectToProperties();
		rule.Properties.GetProperty("ObjName").Value = "city";
		rule.Properties.GetProperty("NewName").Value = "CustomerCity";
		rule.PropertiesToObject();
		DVGSystemClass.Instance.AddRule(rule);
		// The assertions below read the result of ReAnalyze, which runs the analysis again with
		// the added rule.
		DVGSystemClass.Instance.ReAnalyze();

		GXTable customer = (GXTable)DVGSystemClass.Instance.GetGXObject("TBL", "customer");
		Assert.NotNull(customer.GetAttribute("CustomerCity"));
		Assert.Null(customer.GetAttribute("city"));
		// The renamed attribute keeps the column name city as its ExternalName.
		Assert.Equal("city", customer.GetAttribute("CustomerCity").ExternalName);
	}

	[Fact]
	public void WritesTheExportFileThatTheImportDialogLists()
	{
		Analyze();
		string xpz = Path.Combine(Folder, "sales.xpz");
		// GenerateXPZ writes a zip whose first entry is named after the file plus _1, sales_1.xml
		// for sales.xpz.
		DVGSystemClass.Instance.GenerateXPZ(xpz);

		using (ZipArchive zip = ZipFile.OpenRead(xpz))
			Assert.Equal("sales_1.xml", zip.Entries[0].Name);

		string list = Path.Combine(Folder, "sales.out");
		// GenerateContent reads the export and writes its list of files to sales.out, each object
		// as a File element holding its name and an extension for its kind.
		new ImportDialog.GxImportDialog().GenerateContent(xpz, list);
		XmlDocument doc = new XmlDocument();
		doc.Load(list);
		// The checks run against the raw inner XML, so each entry must appear exactly as
		// <File>name</File>.
		string files = doc.DocumentElement.InnerXml;
		foreach (string file in new string[] {"orders.bc", "customer.bc", "orders.tbl", "customer.tbl", "customer_id.att", "city.att"})
			Assert.Contains("<File>" + file + "</File>", files);
	}

	[Fact]
	public void ImportDialogListsEveryObjectOfAnExportWithoutWhitespace()
	{
		string xml = Path.Combine(Folder, "flat_1.xml"), list = Path.Combine(Folder, "flat.out");
		// All on one line with no whitespace between elements: three objects and three attributes,
		// so the list must hold six File elements.
		File.WriteAllText(xml, "<ExportFile><Objects>" +
			"<GXObject><Table><Name>a</Name></Table></GXObject><GXObject><Table><Name>b</Name></Table></GXObject><GXObject><Table><Name>c</Name></Table></GXObject>" +
			"</Objects><Attributes>" +
			"<GXAtt><Attribute><Name>x</Name></Attribute></GXAtt><GXAtt><Attribute><Name>y</Name></Attribute></GXAtt><GXAtt><Attribute><Name>z</Name></Attribute></GXAtt>" +
			"</Attributes></ExportFile>");
		// Here GenerateContent is given the XML file itself rather than a zip.
		new ImportDialog.GxImportDialog().GenerateContent(xml, list);
		XmlDocument doc = new XmlDocument();
		doc.Load(list);
		Assert.Equal(6, doc.SelectNodes("/Files/File").Count);
	}

	[Fact]
	public void ConsolidationOpensTheKnowledgeBaseThroughTheProgramsFactory()
	{
		// KBPath is set to the folder, and the empty model.gxw is written into it before the
		// check.
		DVGSystemClass.Instance.KBPath = Folder;
		File.WriteAllText(Path.Combine(Folder, "model.gxw"), "");

		// KBPathOK returns true for the folder even though opening the knowledge base fails; that
		// failure goes to Errors and KBConnected stays false.
		Assert.True(DVGSystemClass.Instance.KBPathOK());
		// The factory stand-in gave the provider; opening it is where this machine stops.
		Assert.Contains(Errors.ToArray(), e => ((string)e).StartsWith("Error opening Knowledge Base\nThe Knowledge Base cannot be opened."));
		Assert.False(DVGSystemClass.Instance.KBConnected);
	}
}
