/*
 * Describes, as XML attributes plus a Languages list, one template an output project renders and
 * where its output goes. Fields with a DefaultValue are left out of the XML by XmlSerializer while
 * they hold that value, so a missing attribute reads back as the default.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Vallevan.AddIns.Definition
{
	/// <summary>
	/// A template an output project renders: its file, the file it writes and how that file joins
	/// the project; TemplatesLanguages override the files per language.
	/// </summary>
	[Serializable]
	public class TemplateReference
	{
		[XmlAttribute()]
		public string TemplateFile = "";

		[XmlAttribute()]
		public string OutputFile = "";

		[XmlAttribute()]
		[DefaultValue("")]
		public string OutputFolder = "";

		[XmlAttribute()]
		[DefaultValue(true)]
		public bool Overwrite = true;

		[XmlAttribute()]
		[DefaultValue(false)]
		public bool StartupObject = false;

		[XmlAttribute()]
		public string CodeBehindFor;

		[XmlAttribute()]
		[DefaultValue("")]
		public string BuildAction = "";

		[XmlAttribute()]
		[DefaultValue("")]
		public string CustomTool = "";

		/// <summary>
		/// Stored as the enum's name; donothing, the default, is not written.
		/// </summary>
		[XmlAttribute()]
		[DefaultValue(CopyToOutput.donothing)]
		public CopyToOutput CopyToOutput = CopyToOutput.donothing;

		[XmlAttribute()]
		[DefaultValue("")]
		public string XPathCondition = "";

		[XmlAttribute()]
		[DefaultValue("")]
		public string XPathFrameworkObjectCondition = "";

		[XmlAttribute()]
		[DefaultValue("")]
		public string XPathPropertiesCondition = "";

		[XmlAttribute()]
		[DefaultValue("")]
		public string XPathBusinessFrameworkCondition = "";

		/// <summary>
		/// Written as a Languages element with one Language child per entry; null writes no
		/// element.
		/// </summary>
		[XmlArray(ElementName="Languages")]
		[XmlArrayItem(ElementName="Language")]
		public TemplateLanguage[] TemplatesLanguages;
	}
}
