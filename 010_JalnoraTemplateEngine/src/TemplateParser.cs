/*
 * Turns the template text into a TemplateObject in one forward pass. The whole stream is read into
 * a string and walked with a cursor (position, line, column), collecting plain text until a script
 * block or "<%" starts. ReadScript and ReadTag then consume that block and add elements, and
 * Directive also fills TemplateObject.Directives. Errors are recorded in the static Report, which
 * parse clears first, so the count it returns covers only this parse. The static ParseAttributes
 * is also used by other classes to read directive and call attributes.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Jalnora.Template.Helper;

namespace Jalnora.TemplateEngine
{
	/// <summary>
	/// Splits a template into a TemplateObject:
	/// &lt;%@ Directive Attribute="value" %&gt; (Template, Property, Assembly, Import, Include,
	/// SubTemplate), &lt;%= expression %&gt;, &lt;% statements %&gt;,
	/// &lt;% CallSubTemplate Name Property="expression" %&gt;, &lt;script runat="template"&gt;
	/// members &lt;/script&gt;, and plain text. Errors go to Report.
	/// </summary>
	public class TemplateParser
	{
		/// <summary>
		/// When true, parse prints a one-line summary of element and error counts to the console.
		/// </summary>
		public bool yacc_verbose = false;

		private string m_Name;
		private string m_SourcePath;
		private Stream m_Stream;
		private TemplateObject m_TemplateObject;

		/// <summary>
		/// The whole template text, read once by parse; m_Pos indexes into it and m_Line and
		/// m_Column are the 1-based position of m_Pos, changed only by Advance.
		/// </summary>
		private string m_Text;
		private int m_Pos;
		private int m_Line;
		private int m_Column;

		/// <summary>
		/// \G anchors each match at the start position, so pairs must follow one another with only
		/// whitespace between them. Names are word characters and dots, and a value may not contain
		/// its own quote. For example, ` Name="a" Type='int'` gives two pairs.
		/// </summary>
		private static Regex m_AttributeRegex = new Regex("\\G\\s*(?<name>[\\w.]+)\\s*=\\s*(\"(?<value>[^\"]*)\"|'(?<value>[^']*)')", RegexOptions.Compiled);
		/// <summary>
		/// Also anchored at the start position and case-insensitive, with optional quotes, so
		/// `&lt;SCRIPT runat=template&gt;` matches as well.
		/// </summary>
		private static Regex m_ScriptRegex = new Regex("\\G<script\\s+runat\\s*=\\s*[\"']?template[\"']?\\s*>", RegexOptions.Compiled | RegexOptions.IgnoreCase);

		public TemplateParser(string name, string sourcePath, Stream stream)
		{
			m_Name = name;
			m_SourcePath = sourcePath;
			m_Stream = stream;
		}

		public TemplateObject ParserTemplateObject
		{
			get { return m_TemplateObject; }
		}

		/// <summary>
		/// Parses the whole stream and returns the number of errors found.
		/// </summary>
		public int parse()
		{
			// Report is static, so it is cleared before every parse; otherwise the returned count
			// would include errors from earlier templates.
			Report.Reset();
			Location.Push(m_SourcePath);
			// The final true lets a byte order mark override Encoding.Default.
			m_Text = new StreamReader(m_Stream, Encoding.Default, true).ReadToEnd();
			m_Pos = 0;
			m_Line = 1;
			m_Column = 1;
			m_TemplateObject = new TemplateObject();
			m_TemplateObject.SourcePath = m_SourcePath;
			m_TemplateObject.TemplateName = PathUtil.GetName(m_Name);

			StringBuilder text = new StringBuilder();
			// The template line where the current run of plain text began, stored with the NoCode
			// element.
			int textLine = 1;
			while (m_Pos < m_Text.Length)
			{
				// Script blocks are tested before "<%" at the same position; anything else is
				// appended to the text run one character at a time.
				bool script = m_ScriptRegex.Match(m_Text, m_Pos).Success;
				if (script || string.CompareOrdinal(m_Text, m_Pos, "<%", 0, 2) == 0)
				{
					if (text.Length > 0)
					{
						AddElement(TemplateElementType.NoCode, text.ToString(), textLine);
						text.Length = 0;
					}
					// An unclosed block stops the parse; its error is already in Report and the
					// text after it is dropped.
					if (!(script ? ReadScript() : ReadTag()))
					{
						break;
					}
					textLine = m_Line;
				}
				else
				{
					if (text.Length == 0)
					{
						textLine = m_Line;
					}
					text.Append(m_Text[m_Pos]);
					Advance(1);
				}
			}
			// Flushes text that follows the last tag up to the end of the file.
			if (text.Length > 0)
			{
				AddElement(TemplateElementType.NoCode, text.ToString(), textLine);
			}
			if (yacc_verbose)
			{
				Console.WriteLine(m_SourcePath + ": " + m_TemplateObject.TemplateElementsList.Count + " elements, " + Report.Errors + " errors");
			}
			// Directive errors don't stop the parse, so this count includes them as well as an
			// unclosed-tag error.
			return Report.Errors;
		}

		/// <summary>
		/// Reads the pairs Name="value" or Name='value' of a directive, in order, with names
		/// compared ignoring case. Text that is not such a pair is left out.
		/// </summary>
		public static IDictionary ParseAttributes(string text)
		{
			string rest;
			return ParseAttributes(text, out rest);
		}

		/// <summary>
		/// rest is what remains after the last matched pair, trimmed; for `Name="a" x` it is "x".
		/// With a repeated name, the later value replaces the earlier one. The keys are compared
		/// ignoring case, so attributes["Name"] also finds name="a".
		/// </summary>
		private static IDictionary ParseAttributes(string text, out string rest)
		{
			ListDictionary attributes = new ListDictionary(StringComparer.OrdinalIgnoreCase);
			int pos = 0;
			Match match = m_AttributeRegex.Match(text, pos);
			while (match.Success)
			{
				attributes[match.Groups["name"].Value] = match.Groups["value"].Value;
				// The next match must start exactly here because of \G, so any gap that is not
				// whitespace ends the loop.
				pos = match.Index + match.Length;
				match = m_AttributeRegex.Match(text, pos);
			}
			rest = text.Substring(pos).Trim();
			return attributes;
		}

		/// <summary>
		/// Moves the cursor count characters, stopping at the end of the text; each '\n' starts a
		/// new line at column 1, and '\r' counts as a column.
		/// </summary>
		private void Advance(int count)
		{
			for (int i = 0; i < count && m_Pos < m_Text.Length; i++)
			{
				if (m_Text[m_Pos] == '\n')
				{
					m_Line++;
					m_Column = 1;
				}
				else
				{
					m_Column++;
				}
				m_Pos++;
			}
		}

		private void Error(int line, int column, string message)
		{
			Report.Error(1, new Location(line, column), message);
		}

		private void AddElement(TemplateElementType type, string text, int line)
		{
			m_TemplateObject.TemplateElementsList.Add(new TemplateObjectElement(type, text, line));
		}

		/// <summary>
		/// The element's text lies between the tags, and its line is the one the body starts on
		/// after the opening tag. The first "&lt;/script&gt;" found, in any case, ends the block.
		/// </summary>
		private bool ReadScript()
		{
			int line = m_Line;
			int column = m_Column;
			Match open = m_ScriptRegex.Match(m_Text, m_Pos);
			int end = m_Text.IndexOf("</script>", open.Index + open.Length, StringComparison.OrdinalIgnoreCase);
			if (end == -1)
			{
				Error(line, column, "'<script runat=\"template\">' is not closed with '</script>'");
				return false;
			}
			Advance(open.Length);
			AddElement(TemplateElementType.Script, m_Text.Substring(m_Pos, end - m_Pos), m_Line);
			// The count is taken from m_Pos, which Advance already moved, so this lands just past
			// "</script>".
			Advance(end + "</script>".Length - m_Pos);
			return true;
		}

		/// <summary>
		/// The tag ends at the first "%&gt;" after "&lt;%". line and column are taken before
		/// advancing, so errors point at the "&lt;%".
		/// </summary>
		private bool ReadTag()
		{
			int line = m_Line;
			int column = m_Column;
			int end = m_Text.IndexOf("%>", m_Pos + 2, StringComparison.Ordinal);
			if (end == -1)
			{
				Error(line, column, "'<%' is not closed with '%>'");
				return false;
			}
			string body = m_Text.Substring(m_Pos + 2, end - m_Pos - 2);
			Advance(end + 2 - m_Pos);

			// "<%@" is a directive, "<%=" an expression, a first word of CallSubTemplate (any
			// case) a call, and anything else statements.
			if (body.StartsWith("@"))
			{
				Directive(body.Substring(1), line, column);
			}
			else if (body.StartsWith("="))
			{
				if (body.Substring(1).Trim().Length == 0)
				{
					Error(line, column, "Empty expression in '<%= %>'");
				}
				// An empty expression is reported but still added as an element.
				AddElement(TemplateElementType.InnerCode, body.Substring(1).Trim(), line);
			}
			else if (FirstWord(body).Equals("CallSubTemplate", StringComparison.OrdinalIgnoreCase))
			{
				// Leaves the sub-template name and its pairs: `<% CallSubTemplate Header Title="x"
				// %>` gives ` Header Title="x"`.
				string call = body.TrimStart().Substring("CallSubTemplate".Length);
				if (FirstWord(call).Length == 0)
				{
					Error(line, column, "CallSubTemplate needs the name of a sub-template");
				}
				AddElement(TemplateElementType.CallSubTemplate, call, line);
			}
			else
			{
				// Only Code elements get line + 1; every other element keeps the line of its "<%".
				AddElement(TemplateElementType.Code, body, line + 1);
			}
			return true;
		}

		private static string FirstWord(string text)
		{
			// Leading whitespace is skipped; text such as "@x" or "" gives "".
			Match match = Regex.Match(text, "^\\s*(\\w+)");
			return match.Success ? match.Groups[1].Value : "";
		}

		/// <summary>
		/// Leftover text that is not a pair rejects the whole directive, so no element is added and
		/// its directive fields stay unchanged. Directive names match in any case.
		/// </summary>
		private void Directive(string body, int line, int column)
		{
			string name = FirstWord(body);
			string rest;
			// With an empty name, this is the whole trimmed body.
			string attributesText = body.TrimStart().Substring(name.Length);
			IDictionary attributes = ParseAttributes(attributesText, out rest);
			if (rest.Length > 0)
			{
				Error(line, column, "Invalid attribute text '" + rest + "' in directive " + name);
				return;
			}
			TemplateObjectDirectives directives = m_TemplateObject.Directives;
			switch (name.ToLower())
			{
				case "template":
					// An unknown language returns before TargetLanguage and Description are read
					// and before the element is added.
					if (attributes["Language"] != null)
					{
						string languageString = (string)attributes["Language"];
						Language language = FindLanguage(languageString);
						if (language == null)
						{
							Error(line, column, "Unknown template language '" + languageString + "'");
							return;
						}
						directives.Language = language;
						directives.LanguageString = languageString;
					}
					if (attributes["TargetLanguage"] != null)
						directives.TargetLanguage = (string)attributes["TargetLanguage"];
					if (attributes["Description"] != null)
						directives.Description = (string)attributes["Description"];
					AddElement(TemplateElementType.TemplateDirective, attributesText, line);
					break;
				case "property":
					if (!Required(attributes, line, column, name, "Name", "Type"))
						return;
					TemplateObjectProperty property = new TemplateObjectProperty();
					property.Name = (string)attributes["Name"];
					property.Type = (string)attributes["Type"];
					if (attributes["Category"] != null)
						property.Category = (string)attributes["Category"];
					if (attributes["Description"] != null)
						property.Description = (string)attributes["Description"];
					if (attributes["Editor"] != null)
						property.Editor = (string)attributes["Editor"];
					directives.Properties.Add(property);
					AddElement(TemplateElementType.Property, attributesText, line);
					break;
				case "assembly":
					if (!Required(attributes, line, column, name, "Name"))
						return;
					directives.Assembly.Add(attributes["Name"]);
					AddElement(TemplateElementType.Assembly, attributesText, line);
					break;
				case "import":
					if (!Required(attributes, line, column, name, "Namespace"))
						return;
					directives.Imports.Add(attributes["Namespace"]);
					AddElement(TemplateElementType.Import, attributesText, line);
					break;
				case "include":
					if (!Required(attributes, line, column, name, "Name"))
						return;
					directives.Includes.Add(attributes["Name"]);
					AddElement(TemplateElementType.Include, attributesText, line);
					break;
				case "subtemplate":
					if (!Required(attributes, line, column, name, "Name"))
						return;
					TemplateObjectSubTemplate subTemplate = new TemplateObjectSubTemplate();
					subTemplate.Name = (string)attributes["Name"];
					subTemplate.Line = line;
					if (attributes["File"] != null)
					{
						subTemplate.File = (string)attributes["File"];
						// The file is resolved against the directory of this template's own path;
						// without File, FullPath stays "".
						subTemplate.FullPath = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(m_SourcePath)), subTemplate.File));
					}
					subTemplate.UseProperties = IsTrue(attributes["UseProperties"]);
					subTemplate.Indent = IsTrue(attributes["Indent"]);
					directives.SubTemplates.Add(subTemplate);
					AddElement(TemplateElementType.SubTemplate, attributesText, line);
					break;
				default:
					Error(line, column, "Unknown directive '" + name + "'");
					break;
			}
		}

		/// <summary>
		/// Stops at the first missing or empty attribute, so one directive reports at most one such
		/// error.
		/// </summary>
		private bool Required(IDictionary attributes, int line, int column, string directive, params string[] names)
		{
			foreach (string name in names)
			{
				if (attributes[name] == null || ((string)attributes[name]).Length == 0)
				{
					Error(line, column, "Directive " + directive + " needs the attribute " + name);
					return false;
				}
			}
			return true;
		}

		private static bool IsTrue(object value)
		{
			// Only "true" in any case, with surrounding whitespace, counts; a missing or other
			// value is false.
			return value != null && ((string)value).Trim().ToLower() == "true";
		}

		/// <summary>
		/// Matches the language by its short name (c#, vb), its description (C#, Visual Basic) or
		/// its id (CSharp, VisualBasic), ignoring case.
		/// </summary>
		private static Language FindLanguage(string name)
		{
			// The first language in GetAvailableLanguages order that matches wins.
			foreach (Language language in Language.GetAvailableLanguages())
			{
				if (string.Compare(name, language.AspxName, true) == 0 || string.Compare(name, language.Description, true) == 0 || string.Compare(name, language.Id.ToString(), true) == 0)
				{
					return language;
				}
			}
			return null;
		}
	}

	/// <summary>
	/// Errors of the last parse, each as "file(line,column): error DKTn: text".
	/// </summary>
	public class Report
	{
		/// <summary>
		/// Static, so shared by every parser in the application domain.
		/// </summary>
		private static ArrayList m_Messages = new ArrayList();

		public static int Errors
		{
			get { return m_Messages.Count; }
		}

		public static string ErrorsString
		{
			get
			{
				StringBuilder result = new StringBuilder();
				foreach (ErrorMessage message in m_Messages)
				{
					result.Append(message.text).Append('\n');
				}
				return result.ToString();
			}
		}

		public static void Reset()
		{
			m_Messages.Clear();
		}

		public static void Error(int code, Location location, string text)
		{
			// The parser's Error always passes code 1, giving "error DKT1".
			m_Messages.Add(new ErrorMessage(code, location.Name + "(" + location.Row + "," + location.Column + "): error DKT" + code + ": " + text));
		}
	}

	/// <summary>
	/// Where the engine's own files are: the directory of this assembly, ending with a separator.
	/// </summary>
	public class TemplateParserInfo
	{
		public string GetTemplateParserDirectory()
		{
			// Always appends a backslash, not Path.DirectorySeparatorChar.
			return Path.GetDirectoryName(GetType().Assembly.Location) + "\\";
		}
	}
}
