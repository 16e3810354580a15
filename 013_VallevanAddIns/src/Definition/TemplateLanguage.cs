using System;
using System.Xml.Serialization;
using Jalnora.Template.Helper;

namespace Vallevan.AddIns.Definition
{
	/// <summary>
	/// The template and output files a template reference uses for one language.
	/// </summary>
	[Serializable]
	public class TemplateLanguage
	{
		[XmlAttribute()]
		public LanguageId Language = LanguageId.CSharp;

		[XmlAttribute()]
		public string TemplateFile = "";

		[XmlAttribute()]
		public string OutputFile = "";
	}
}
