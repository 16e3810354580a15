using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Jalnora.Template.Helper;

namespace Jalnora.TemplateEngine
{
	/// <summary>
	/// Parses a template file, turns it into source code through TemplateGenerator, compiles it
	/// with the CodeDOM compiler of the template's language and creates instances of it, in a
	/// separate application domain unless GenerateInMemory is set.
	/// </summary>
	public class TemplateCompiler
	{
		private string m_TemplatePath;
		private bool m_UseMetadata;
		private bool m_UseTemplateHelper;
		private bool m_GenerateInMemory = false;
		private bool m_GenerateDebug = false;
		private bool m_GenerateLineCompilerDirective = true;
		private ArrayList m_BreakPoints = new ArrayList();
		private List<string> m_CustomImportNamespaces = new List<string>();
		private List<string> m_CustomSearchPaths = new List<string>();

		private ArrayList m_Errors = new ArrayList();
		private Language m_Language;
		private string m_GeneratedSourceCode;
		private string m_ClassName;
		private string m_AssemblyPath;
		private Assembly m_CompiledAssembly;
		private ArrayList m_ReferencedAssemblyList = new ArrayList();

		public TemplateCompiler(string templatePath) : this(templatePath, true)
		{
		}

		/// <summary>
		/// useVallevanHelpers adds the metadata and template helper assemblies and namespaces
		/// to the generated code.
		/// </summary>
		public TemplateCompiler(string templatePath, bool useVallevanHelpers)
		{
			m_TemplatePath = templatePath;
			m_UseMetadata = useVallevanHelpers;
			m_UseTemplateHelper = useVallevanHelpers;
		}

		public string TemplatePath
		{
			get { return m_TemplatePath; }
		}

		public ArrayList Errors
		{
			get { return m_Errors; }
		}

		/// <summary>
		/// The template's language, known once the template has been parsed.
		/// </summary>
		public Language Language
		{
			get { return m_Language; }
		}

		public string GeneratedSourceCode
		{
			get { return m_GeneratedSourceCode; }
		}

		public ArrayList BreakPoints
		{
			get { return m_BreakPoints; }
			set { m_BreakPoints = value; }
		}

		public bool GenerateInMemory
		{
			get { return m_GenerateInMemory; }
			set { m_GenerateInMemory = value; }
		}

		public bool GenerateDebug
		{
			get { return m_GenerateDebug; }
			set { m_GenerateDebug = value; }
		}

		public bool GenerateLineCompilerDirective
		{
			get { return m_GenerateLineCompilerDirective; }
			set { m_GenerateLineCompilerDirective = value; }
		}

		public bool Parse(out TemplateObject templateObject)
		{
			using (FileStream stream = File.Open(m_TemplatePath, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				return Parse(Path.GetFileName(m_TemplatePath), Path.GetFullPath(m_TemplatePath), stream, out templateObject);
			}
		}

		/// <summary>
		/// Parses a template read from a stream; false when it has syntax errors, which
		/// Report.ErrorsString then lists.
		/// </summary>
		public bool Parse(string name, string path, Stream stream, out TemplateObject templateObject)
		{
			TemplateParser parser = new TemplateParser(name, path, stream);
			int errors = parser.parse();
			templateObject = parser.ParserTemplateObject;
			return errors == 0;
		}

		public void Compile()
		{
			m_Errors.Clear();
			m_GeneratedSourceCode = null;
			m_AssemblyPath = null;
			m_CompiledAssembly = null;
			m_ReferencedAssemblyList = new ArrayList();

			TemplateObject template;
			if (!Parse(out template))
			{
				m_Errors.Add("Input file has " + Report.Errors + " syntacticals errors" + '\n' + Report.ErrorsString);
				return;
			}
			m_Language = template.Directives.Language;

			string fullPath = Path.GetFullPath(m_TemplatePath);
			string className = PathUtil.GetName(Path.GetFileName(fullPath));
			ArrayList refAssemblies = new ArrayList();
			ArrayList referencedTemplates = new ArrayList();
			referencedTemplates.Add(fullPath);
			ArrayList referencedIncludes = new ArrayList();

			TemplateGenerator generator = new TemplateGenerator(m_GenerateDebug, true, m_BreakPoints, m_GenerateLineCompilerDirective, m_CustomImportNamespaces, m_CustomSearchPaths);
			CodeCompileUnit unit = generator.GenerateTemplateCode(className, template, m_Errors, refAssemblies, m_UseMetadata, m_UseTemplateHelper, referencedTemplates, referencedIncludes, new TemplateFileInfo());
			if (m_Errors.Count > 0)
			{
				return;
			}

			CodeDomProvider provider = m_Language.CodeDomProvider;
			CodeGeneratorOptions options = new CodeGeneratorOptions();
			// A blank line between members would shift the lines that #line maps.
			options.BlankLinesBetweenMembers = false;
			if (!SnippetMemberEndsLine(provider, options))
			{
				EndSnippetMembersWithLine(unit);
			}
			using (StringWriter writer = new StringWriter())
			{
				provider.GenerateCodeFromCompileUnit(unit, writer, options);
				m_GeneratedSourceCode = writer.ToString();
			}

			CompilerParameters parameters = new CompilerParameters();
			parameters.GenerateInMemory = m_GenerateInMemory;
			parameters.IncludeDebugInformation = m_GenerateDebug;
			if (!m_GenerateInMemory)
			{
				parameters.OutputAssembly = Path.Combine(PathUtil.TemporaryDirectory, className + "_" + Guid.NewGuid().ToString("N") + ".dll");
			}
			foreach (string name in new string[] { "System.dll", "System.Data.dll", "System.Drawing.dll", "System.Xml.dll" })
			{
				parameters.ReferencedAssemblies.Add(name);
			}
			AddReference(parameters, typeof(Template).Assembly.Location);
			AddReference(parameters, typeof(Jalnora.Helper.PropertyTable).Assembly.Location);
			if (m_UseMetadata)
			{
				AddReference(parameters, FindAssembly("Vallevan.Metadata", fullPath));
			}
			if (m_UseTemplateHelper)
			{
				AddReference(parameters, FindAssembly("Vallevan.TemplateHelper", fullPath));
			}
			foreach (string assembly in refAssemblies)
			{
				AddReference(parameters, FindAssembly(assembly, fullPath));
			}

			CompilerResults results = provider.CompileAssemblyFromSource(parameters, m_GeneratedSourceCode);
			foreach (CompilerError error in results.Errors)
			{
				if (!error.IsWarning)
				{
					m_Errors.Add(error.ToString());
				}
			}
			if (m_Errors.Count > 0)
			{
				return;
			}
			m_ClassName = "Jalnora.TemplateEngine." + className;
			if (m_GenerateInMemory)
			{
				m_CompiledAssembly = results.CompiledAssembly;
			}
			else
			{
				m_AssemblyPath = results.PathToAssembly;
			}
		}

		/// <summary>
		/// Creates the compiled template, or returns null when the last Compile failed.
		/// </summary>
		public Template CreateInstance()
		{
			if (m_CompiledAssembly != null)
			{
				return (Template)m_CompiledAssembly.CreateInstance(m_ClassName);
			}
			if (m_AssemblyPath == null)
			{
				return null;
			}
			AppDomainLoader.ReferencedAssemblyList = m_ReferencedAssemblyList;
			return AppDomainLoader.CreateInstance(m_AssemblyPath, m_ClassName);
		}

		/// <summary>
		/// Unloads the domain the instances were created in and deletes their assemblies.
		/// </summary>
		public void UnloadAssemblies()
		{
			AppDomainLoader.Unload();
		}

		/// <summary>
		/// The generator's #line members rely on the line break that the .NET code generators
		/// put after each snippet member; Mono's generators write the snippet alone.
		/// </summary>
		private static bool SnippetMemberEndsLine(CodeDomProvider provider, CodeGeneratorOptions options)
		{
			CodeTypeDeclaration probe = new CodeTypeDeclaration("Probe");
			probe.Members.Add(new CodeSnippetTypeMember("#"));
			probe.Members.Add(new CodeSnippetTypeMember("#"));
			using (StringWriter writer = new StringWriter())
			{
				provider.GenerateCodeFromType(probe, writer, options);
				return writer.ToString().IndexOf("##") == -1;
			}
		}

		private static void EndSnippetMembersWithLine(CodeCompileUnit unit)
		{
			foreach (CodeNamespace nameSpace in unit.Namespaces)
			{
				foreach (CodeTypeDeclaration type in nameSpace.Types)
				{
					foreach (CodeTypeMember member in type.Members)
					{
						CodeSnippetTypeMember snippet = member as CodeSnippetTypeMember;
						if (snippet != null)
						{
							snippet.Text += "\n";
						}
					}
				}
			}
		}

		private void AddReference(CompilerParameters parameters, string path)
		{
			if (!parameters.ReferencedAssemblies.Contains(path))
			{
				parameters.ReferencedAssemblies.Add(path);
			}
			if (File.Exists(path))
			{
				m_ReferencedAssemblyList.Add(new object[] { Path.GetFileNameWithoutExtension(path), path });
			}
		}

		/// <summary>
		/// Looks for an assembly beside the template, in the parser directories, the engine's
		/// directory and the add-ins bin directory; a name found in none of them is left for the
		/// compiler to resolve.
		/// </summary>
		private string FindAssembly(string name, string templatePath)
		{
			string fileName = name.EndsWith(".dll", StringComparison.OrdinalIgnoreCase) || name.EndsWith(".exe", StringComparison.OrdinalIgnoreCase) ? name : name + ".dll";
			ArrayList directories = new ArrayList();
			directories.Add(Path.GetDirectoryName(templatePath));
			directories.AddRange(PathUtil.ParserDirectories);
			directories.Add(PathUtil.ParserCurrentDirectory);
			directories.Add(PathUtil.AddInsBinDirectory);
			foreach (string directory in directories)
			{
				string path = Path.Combine(directory, fileName);
				if (File.Exists(path))
				{
					return Path.GetFullPath(path);
				}
			}
			return fileName;
		}
	}
}
