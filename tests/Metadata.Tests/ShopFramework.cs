/*
 * Compiles the Shop test assembly from the C# source held in this class, using CodeDOM, and
 * optionally embeds a framework marker and two XSD schemas that are first written to disk beside
 * the output. AssemblyPath compiles once, lazily and under a lock, then caches the resulting path.
 * Folder is derived from that path, so reading either one can trigger the compile. Compile can
 * also be called directly to get a separate copy, for example one without resources.
 * WriteOrderLayouts builds its own temporary folder tree and does not depend on the compiled
 * assembly.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using Microsoft.CSharp;

namespace Metadata.Tests
{
    /// <summary>
    /// Test input: a small business framework assembly (typed data sets Customer and Order with
    /// their adapters, schemas and Framework.xml) compiled once from the source held here.
    /// </summary>
    public static class ShopFramework
    {
        /// <summary>
        /// Null until AssemblyPath is first read, then it holds the full path of Shop.dll; nothing
        /// resets it, so every caller in the process shares the one compiled file.
        /// </summary>
        private static string path;
        /// <summary>
        /// Lock object for the first compile only; it keeps parallel callers from each compiling a
        /// copy.
        /// </summary>
        private static readonly object gate = new object();

        /// <summary>
        /// Reading this compiles the assembly if it has not been compiled yet; the folder also
        /// holds the three resource files that were embedded.
        /// </summary>
        public static string Folder
        {
            get { return Path.GetDirectoryName(AssemblyPath); }
        }

        public static string AssemblyPath
        {
            get
            {
                // The lock covers both the null check and the compile, so a second caller waits
                // for the path instead of seeing null and starting another compile.
                lock (gate)
                {
                    if (path == null)
                        path = Compile("Shop", Source, true);
                    return path;
                }
            }
        }

        /// <summary>
        /// Compiles the source into a fresh folder; with resources, the schemas and Framework.xml
        /// are embedded.
        /// </summary>
        public static string Compile(string name, string source, bool withResources)
        {
            // A new GUID folder ("N" format: 32 hex digits, no hyphens) per call lets repeated
            // compiles under the same name coexist, including while an earlier copy is loaded.
            string folder = Path.Combine(Path.GetTempPath(), "metadata-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // These are the references that the DataSet-based types in Source need.
            CompilerParameters parameters = new CompilerParameters(new string[] { "System.dll", "System.Data.dll", "System.Xml.dll" });
            parameters.OutputAssembly = Path.Combine(folder, name + ".dll");
            // EmbeddedResources takes file paths, so each text is written into the output folder
            // first; without resources the types are the same but the framework marker and schemas
            // are absent.
            if (withResources)
            {
                parameters.EmbeddedResources.Add(Write(folder, "Shop.Framework.xml", "<Framework Name=\"Shop\" />"));
                parameters.EmbeddedResources.Add(Write(folder, "Shop.Customer.xsd", CustomerXsd));
                parameters.EmbeddedResources.Add(Write(folder, "Shop.Order.xsd", OrderXsd));
            }
            CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(parameters, source);
            // Only the first error is reported; the output path is returned only when compilation
            // succeeded.
            if (results.Errors.HasErrors)
                throw new InvalidOperationException(results.Errors[0].ToString());
            return parameters.OutputAssembly;
        }

        /// <summary>
        /// Writes the saved layouts of Order where the framework reads them: Metadata\Order.xml
        /// beside the project folder, which is returned.
        /// </summary>
        public static string WriteOrderLayouts()
        {
            // This uses its own GUID folder, separate from any compiled assembly.
            string folder = Path.Combine(Path.GetTempPath(), "metadata-layouts-" + Guid.NewGuid().ToString("N"));
            // Business is created empty so that the returned project folder exists; the layouts go
            // in its sibling Metadata, one level up from what the caller receives.
            Directory.CreateDirectory(Path.Combine(folder, "Business"));
            Directory.CreateDirectory(Path.Combine(folder, "Metadata"));
            // OrderLayouts is wrapped in CDATA, so DKL_LAYOUT holds the whole layout document as
            // text rather than as child elements; this works as long as the layouts contain no
            // "]]>".
            Write(Path.Combine(folder, "Metadata"), "Order.xml", "<Metadata><DKL_LAYOUT><![CDATA[" + OrderLayouts + "]]></DKL_LAYOUT></Metadata>");
            return Path.Combine(folder, "Business");
        }

        /// <summary>
        /// The Order form: the date with its label on top, then a Billing group with the customer
        /// and Paid side by side, then the lines grid; the lines grid shows Product and Quantity.
        /// </summary>
        public const string OrderLayouts = @"<Layouts>
  <Canvas Name=""Order:Normal"">
    <Table Name=""MainTable"">
      <Columns><Column /></Columns>
      <Rows>
        <Row><Cells><Cell><Controls>
          <Field Name=""OrderDate"" LabelPosition=""Top""><DataSourceField><Object Name=""OrderDate"" /></DataSourceField></Field>
        </Controls></Cell></Cells></Row>
        <Row><Cells><Cell><Controls>
          <Group Name=""Billing"" Description=""Billing"">
            <Table Name=""BillingTable"">
              <Columns><Column /><Column /></Columns>
              <Rows>
                <Row><Cells>
                  <Cell><Controls><Field Name=""CustomerId""><DataSourceField><Object Name=""CustomerId"" /></DataSourceField></Field></Controls></Cell>
                  <Cell><Controls><Field Name=""Paid""><DataSourceField><Object Name=""Paid"" /></DataSourceField></Field></Controls></Cell>
                </Cells></Row>
              </Rows>
            </Table>
          </Group>
        </Controls></Cell></Cells></Row>
        <Row><Cells><Cell><Controls>
          <Grid Name=""OrderLine"" />
        </Controls></Cell></Cells></Row>
      </Rows>
    </Table>
  </Canvas>
  <Grid Name=""OrderLine"">
    <Columns>
      <Field Name=""Product""><DataSourceField><Object Name=""Product"" /></DataSourceField></Field>
      <Field Name=""Quantity""><DataSourceField><Object Name=""Quantity"" /></DataSourceField></Field>
    </Columns>
  </Grid>
</Layouts>";

        /// <summary>
        /// Overwrites any file of the same name and returns the full path, which is what
        /// EmbeddedResources and the callers need.
        /// </summary>
        private static string Write(string folder, string fileName, string text)
        {
            string file = Path.Combine(folder, fileName);
            File.WriteAllText(file, text);
            return file;
        }

        /// <summary>
        /// Verbatim string, so every quote inside is doubled. The extended properties set in each
        /// constructor repeat the msprop values that Header puts in the schemas, e.g. Order's
        /// DataAdapterName "OrderDataAdapter" equals "{0}DataAdapter" with {0} = Order.
        /// </summary>
        public const string Source = @"
using System;
using System.Data;
namespace Shop
{
    public interface IConfigurationProvider { string ConnectionString { get; } }
    public class DataAdapterFactory { }

    [Serializable]
    public class Customer : DataSet
    {
        public Customer()
        {
            DataSetName = ""Customer"";
            ExtendedProperties[""ObjectName""] = ""Customer"";
            ExtendedProperties[""ObjectDescription""] = ""Customers"";
            ExtendedProperties[""ObjectType""] = ""BusinessComponent"";
            ExtendedProperties[""DataAdapterName""] = ""CustomerDataAdapter"";
            ExtendedProperties[""DataAdapterInterfaceName""] = ""ICustomerDataAdapter"";
            ExtendedProperties[""NameSpace""] = ""Shop"";
        }
    }

    [Serializable]
    public class Order : DataSet
    {
        public Order()
        {
            DataSetName = ""Order"";
            ExtendedProperties[""ObjectName""] = ""Order"";
            ExtendedProperties[""ObjectDescription""] = ""Orders"";
            ExtendedProperties[""ObjectType""] = ""BusinessComponent"";
            ExtendedProperties[""DataAdapterName""] = ""OrderDataAdapter"";
            ExtendedProperties[""DataAdapterInterfaceName""] = ""IOrderDataAdapter"";
            ExtendedProperties[""NameSpace""] = ""Shop"";
        }
    }

    public interface ICustomerDataAdapter { void Fill(Customer dataSet, int customerId); void Update(Customer dataSet); }
    public class CustomerDataAdapter : ICustomerDataAdapter
    {
        public void Fill(Customer dataSet, int customerId) { }
        public void Update(Customer dataSet) { }
    }

    public interface IOrderDataAdapter { void Fill(Order dataSet, int orderId); void Update(Order dataSet); }
    public class OrderDataAdapter : IOrderDataAdapter
    {
        public void Fill(Order dataSet, int orderId) { }
        public void FillByCustomer(Order dataSet, int customerId) { }
        public void Update(Order dataSet) { }
    }
}";

        /// <summary>
        /// Composite format string: {0} is the object name and {1} its description, so ("Order",
        /// "Orders") yields element Order with adapter OrderDataAdapter and interface
        /// IOrderDataAdapter. It ends inside the open xs:choice, so each schema appends its level
        /// elements, then closes choice, complexType and element before adding its annotation.
        /// Because it goes through string.Format, any literal brace added here would have to be
        /// doubled.
        /// </summary>
        private const string Header = @"<?xml version=""1.0"" encoding=""utf-8""?>
<xs:schema id=""{0}"" xmlns:xs=""http://www.w3.org/2001/XMLSchema"" xmlns:msprop=""urn:schemas-microsoft-com:xml-msprop"" xmlns:dkdata=""http://www.vallevan.com/XMLSchema"">
  <xs:element name=""{0}"" msprop:DataSetName=""{0}"" msprop:DataAdapterName=""{0}DataAdapter"" msprop:DataAdapterInterfaceName=""I{0}DataAdapter"" msprop:ObjectName=""{0}"" msprop:ObjectDescription=""{1}"" msprop:NameSpace=""Shop"" msprop:ObjectType=""BusinessComponent"">
    <xs:complexType>
      <xs:choice maxOccurs=""unbounded"">";

        /// <summary>
        /// Static readonly rather than const because it is built with string.Format. It has one
        /// level, Customer, keyed on the auto-numbered CustomerId. Its annotation declares a
        /// one-to-many relation, CustomerOrders, to the Order data set through CustomerId.
        /// </summary>
        public static readonly string CustomerXsd = string.Format(Header, "Customer", "Customers") + @"
        <xs:element name=""Customer"" msprop:ParentLvl="""" msprop:LevelName=""Customer"" msprop:Description=""Customer"">
          <xs:complexType>
            <xs:sequence>
              <xs:element name=""CustomerId"" type=""xs:int"" msprop:IsKey=""true"" msprop:AutoNumber=""true"" msprop:Length=""9"" msprop:Decimals=""0"" msprop:Caption=""Customer Id"" />
              <xs:element name=""CustomerName"" type=""xs:string"" msprop:Length=""40"" msprop:Decimals=""0"" msprop:Caption=""Customer Name"" />
              <xs:element name=""CustomerSince"" type=""xs:dateTime"" msprop:Length=""8"" msprop:Decimals=""0"" msprop:Caption=""Customer Since"" />
            </xs:sequence>
          </xs:complexType>
        </xs:element>
      </xs:choice>
    </xs:complexType>
  </xs:element>
  <xs:annotation>
    <xs:appinfo>
      <dkdata:relations>
        <dkdata:oneToMany>
          <dkdata:relation name=""CustomerOrders"" dkdata:Description=""Orders of the customer"" dkdata:DataSetName=""Order"" dkdata:DataAdapterName=""OrderDataAdapter"">
            <dkdata:attribute name=""CustomerId"" />
          </dkdata:relation>
        </dkdata:oneToMany>
      </dkdata:relations>
    </xs:appinfo>
  </xs:annotation>
</xs:schema>";

        /// <summary>
        /// Order has two levels: Order (empty ParentLvl) and OrderLine (ParentLvl Order). The
        /// many-to-one relation OrderCustomer matches CustomerId against Customer's primary key and
        /// lists CustomerName as the foreign attribute, which is the field marked ReadOnly here.
        /// The lookup resolves CustomerId through the Customer provider.
        /// </summary>
        public static readonly string OrderXsd = string.Format(Header, "Order", "Orders") + @"
        <xs:element name=""Order"" msprop:ParentLvl="""" msprop:LevelName=""Order"" msprop:Description=""Order"">
          <xs:complexType>
            <xs:sequence>
              <xs:element name=""OrderId"" type=""xs:int"" msprop:IsKey=""true"" msprop:AutoNumber=""true"" msprop:Length=""9"" msprop:Decimals=""0"" msprop:Caption=""Order Id"" />
              <xs:element name=""OrderDate"" type=""xs:dateTime"" msprop:VallevanType=""dtime"" msprop:Length=""8"" msprop:Decimals=""0"" msprop:Caption=""Order Date"" />
              <xs:element name=""CustomerId"" type=""xs:int"" msprop:Length=""9"" msprop:Decimals=""0"" msprop:Caption=""Customer"" />
              <xs:element name=""CustomerName"" type=""xs:string"" msprop:ReadOnly=""true"" msprop:Length=""40"" msprop:Decimals=""0"" msprop:Caption=""Customer Name"" />
              <xs:element name=""Paid"" type=""xs:boolean"" msprop:Length=""1"" msprop:Decimals=""0"" msprop:Caption=""Paid"" />
            </xs:sequence>
          </xs:complexType>
        </xs:element>
        <xs:element name=""OrderLine"" msprop:ParentLvl=""Order"" msprop:LevelName=""OrderLine"" msprop:Description=""Lines"">
          <xs:complexType>
            <xs:sequence>
              <xs:element name=""LineNumber"" type=""xs:int"" msprop:IsKey=""true"" msprop:Length=""4"" msprop:Decimals=""0"" msprop:Caption=""Line"" />
              <xs:element name=""Product"" type=""xs:string"" msprop:Length=""30"" msprop:Decimals=""0"" msprop:Caption=""Product"" />
              <xs:element name=""Quantity"" type=""xs:decimal"" msprop:Length=""9"" msprop:Decimals=""2"" msprop:Caption=""Quantity"" />
            </xs:sequence>
          </xs:complexType>
        </xs:element>
      </xs:choice>
    </xs:complexType>
  </xs:element>
  <xs:annotation>
    <xs:appinfo>
      <dkdata:relations>
        <dkdata:manyToOne>
          <dkdata:relation name=""OrderCustomer"" dkdata:BusinessComponent=""Customer"" dkdata:Description=""Customer"" dkdata:DataSetName=""Customer"" dkdata:DataAdapterName=""CustomerDataAdapter"">
            <dkdata:foreignKey><dkdata:attribute name=""CustomerId"" /></dkdata:foreignKey>
            <dkdata:foreignTableAttributes><dkdata:attribute name=""CustomerName"" /></dkdata:foreignTableAttributes>
            <dkdata:foreignTablePrimaryKey><dkdata:attribute name=""CustomerId"" /></dkdata:foreignTablePrimaryKey>
          </dkdata:relation>
        </dkdata:manyToOne>
      </dkdata:relations>
      <dkdata:LookupInfo>
        <dkdata:Lookup dkdata:DataProvider=""Customer"">
          <dkdata:LookupKey><dkdata:Attribute name=""CustomerId"" /></dkdata:LookupKey>
        </dkdata:Lookup>
      </dkdata:LookupInfo>
    </xs:appinfo>
  </xs:annotation>
</xs:schema>";
    }
}
