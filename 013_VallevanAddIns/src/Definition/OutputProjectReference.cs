using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Vallevan.AddIns.Definition
{
	/// <summary>
	/// A reference an output project gets: by name, of the kind Type tells, when its XPath
	/// conditions hold.
	/// </summary>
	[Serializable]
	public class OutputProjectReference
	{
		[XmlAttribute()]
		public string Name = "";

		[XmlAttribute()]
		public ProjectReference Type = ProjectReference.Project;

		[XmlAttribute()]
		[DefaultValue("")]
		public string XPathBusinessFrameworkCondition = "";

		[XmlAttribute()]
		[DefaultValue("")]
		public string XPathPropertiesCondition = "";
	}
}
