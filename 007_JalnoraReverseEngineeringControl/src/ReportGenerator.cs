/*
 * Applies an XSLT stylesheet to an XML file and writes the result as an HTML file in the user's
 * temp folder, returning that file's path. Names come from a static counter shared by all
 * instances, so calls in one process produce temp0.html, temp1.html and so on.
 */
using System;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.IO;

namespace Jalnora.ReverseEngineering.Controls
{
	public class ReportGenerator
	{
		private static int lastGeneratedId = 0;

		public String GenerateReport(String xslFile, String xmlFile, Encoding encoding)
		{
			String targetFile = "";
			String path = Path.GetTempPath();
			XmlReaderSettings readerSettings = new XmlReaderSettings();
			// DTDs are parsed, but with XmlResolver set to null no external DTD or entity is
			// fetched.
			readerSettings.DtdProcessing = DtdProcessing.Parse;
			readerSettings.XmlResolver = null;
			XPathDocument navigator;
			using (XmlReader reader = XmlReader.Create(xmlFile, readerSettings))
				navigator = new XPathDocument(reader);
			XslCompiledTransform transform = new XslCompiledTransform();
			transform.Load(xslFile);
			XmlTextWriter writer;
			// The post-increment means the first call writes temp0.html; GetTempPath ends with a
			// separator, so plain concatenation gives a valid path.
			targetFile = path+"temp"+(lastGeneratedId++)+".html";
			writer = new XmlTextWriter(targetFile, encoding);
			transform.Transform(navigator, writer);
			writer.Close();
			return targetFile;
		}
	}
}
