using System;
using System.Collections;
using Jalnora.Template.Helper;

namespace Jalnora.TemplateEngine
{
	/// <summary>
	/// Kinds of the pieces a template file is split into.
	/// </summary>
	public enum TemplateElementType
	{
		/// <summary>&lt;script runat="template"&gt; members &lt;/script&gt;: class members.</summary>
		Script,
		/// <summary>&lt;%@ Include Name="file" %&gt;: a file of class members.</summary>
		Include,
		/// <summary>&lt;% statements %&gt;</summary>
		Code,
		/// <summary>&lt;%= expression %&gt;</summary>
		InnerCode,
		/// <summary>Text written to the output as it is.</summary>
		NoCode,
		/// <summary>&lt;%@ Property Name="" Type="" %&gt;</summary>
		Property,
		/// <summary>&lt;%@ SubTemplate Name="" File="" %&gt;</summary>
		SubTemplate,
		/// <summary>&lt;% CallSubTemplate Name Property="expression" %&gt;</summary>
		CallSubTemplate,
		/// <summary>&lt;%@ Import Namespace="" %&gt;</summary>
		Import,
		/// <summary>&lt;%@ Assembly Name="" %&gt;</summary>
		Assembly,
		/// <summary>&lt;%@ Template Language="" TargetLanguage="" Description="" %&gt;</summary>
		TemplateDirective
	}

	/// <summary>
	/// One piece of a template. Line is the template line the text starts on; for code blocks it
	/// is the line after the opening tag, which the generator maps one line earlier.
	/// </summary>
	[Serializable]
	public class TemplateObjectElement
	{
		private TemplateElementType m_Type;
		private string m_Text;
		private int m_Line;

		public TemplateObjectElement(TemplateElementType type, string text, int line)
		{
			m_Type = type;
			m_Text = text;
			m_Line = line;
		}

		public TemplateElementType Type
		{
			get { return m_Type; }
		}

		public string Text
		{
			get { return m_Text; }
		}

		public int Line
		{
			get { return m_Line; }
		}
	}

	[Serializable]
	public class TemplateObjectProperty
	{
		public string Name = "";
		public string Type = "";
		public string Category = "";
		public string Description = "";
		public string Editor = "";
	}

	/// <summary>
	/// One property value of a sub-template call: ObjectValue is an expression of the template's
	/// language.
	/// </summary>
	[Serializable]
	public class TemplateObjectSubProperty
	{
		public string Name;
		public string ObjectValue;

		public TemplateObjectSubProperty(string name, string objectValue)
		{
			Name = name;
			ObjectValue = objectValue;
		}
	}

	[Serializable]
	public class TemplateObjectSubTemplate
	{
		public string Name = "";
		public string File = "";
		public string FullPath = "";
		public int Line;
		public bool UseProperties;
		public bool Indent;
		public ArrayList Properties = new ArrayList();

		/// <summary>
		/// Adds the properties of a call, written as Name="expression" or Name='expression'.
		/// </summary>
		public void AddProperty(string properties)
		{
			foreach (DictionaryEntry entry in TemplateParser.ParseAttributes(properties))
			{
				Properties.Add(new TemplateObjectSubProperty((string)entry.Key, (string)entry.Value));
			}
		}
	}

	[Serializable]
	public class TemplateObjectDirectives
	{
		public ArrayList Imports = new ArrayList();
		public ArrayList Assembly = new ArrayList();
		public ArrayList Properties = new ArrayList();
		public ArrayList SubTemplates = new ArrayList();
		public ArrayList Includes = new ArrayList();
		public Language Language = Language.GetAvailableLanguages()[0];
		public string LanguageString = "C#";
		public string TargetLanguage = "";
		public string Description = "";

		/// <summary>
		/// Returns the file an Include directive names, from the directive's text.
		/// </summary>
		public static string GetIncludeFile(string directiveText)
		{
			IDictionary attributes = TemplateParser.ParseAttributes(directiveText);
			object name = attributes["Name"];
			if (name == null)
			{
				name = attributes["File"];
			}
			return name == null ? "" : (string)name;
		}
	}

	[Serializable]
	public class TemplateObject
	{
		public TemplateObjectDirectives Directives = new TemplateObjectDirectives();
		public ArrayList TemplateElementsList = new ArrayList();
		public string SourcePath;
		public string TemplateName;
	}

	/// <summary>
	/// Write times of the sub-templates and includes a compiled template was built from.
	/// </summary>
	[Serializable]
	public class TemplateFileInfo
	{
		public Hashtable ReferencedTemplatesInfo = new Hashtable();
		public Hashtable ReferencedIncludesFilesInfo = new Hashtable();
	}
}
