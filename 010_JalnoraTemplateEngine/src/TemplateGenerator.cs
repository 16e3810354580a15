/*
 * Builds a CodeDOM compile unit that turns a parsed template, plus every subtemplate it pulls in,
 * into source classes deriving from Template that implement the engine's template interfaces.
 * GenerateTemplateCode prepares the namespace and imports, then calls TemplateClass for the main
 * template. SubTemplateClasses then parses each subtemplate file and emits its class, recursing
 * depth-first. Last, it adds a static factory that maps class names to new instances. Along the
 * way it fills the caller's lists of referenced assemblies, template files and include files and
 * the timestamp cache, while the constructor's debug flags decide where #line directives and
 * Debugger.Break calls appear.
 */
using System;
using System.CodeDom;
using System.Collections;
using System.IO;

namespace Jalnora.TemplateEngine
{
	public class TemplateGenerator
	{
		/// <summary>
		/// When true, matching entries in m_BreakPoints become Debugger.Break calls. Line
		/// directives are then suppressed unless m_DebugDkt is also true.
		/// </summary>
		private bool m_GenerateDebug = false;
		/// <summary>
		/// Only consulted while m_GenerateDebug is on; true keeps #line directives in debug builds.
		/// </summary>
		private bool m_DebugDkt= true;

		/// <summary>
		/// Holds Debugger.BreakPoint objects. The main constructor stores the caller's list
		/// reference, so the removals made by GenerateBreakPointStatement are visible to the
		/// caller, and each breakpoint is placed at most once.
		/// </summary>
		private ArrayList m_BreakPoints= new ArrayList();

		/// <summary>
		/// Master switch for every #line directive this class emits.
		/// </summary>
		private bool m_GenerateLineCompilerDirective = true;

        /// <summary>
        /// Namespaces added to the compile unit after the template's own Imports directives.
        /// </summary>
        private System.Collections.Generic.List<String> m_CustomImportNamespaces = new System.Collections.Generic.List<string>();
        /// <summary>
        /// Directories tried in order when a subtemplate file is not next to its parent template;
        /// the first directory holding the file wins.
        /// </summary>
        private System.Collections.Generic.List<String> m_CustomSearchPaths = new System.Collections.Generic.List<string>();


        /// <summary>
        /// All list arguments are kept by reference, not copied. CustomImportNamespaces and
        /// CustomSearchPaths are enumerated without null checks, so they must not be null.
        /// </summary>
        public TemplateGenerator(bool GenerateDebug ,bool DebugDkt,ArrayList BreakPoints,bool GenerateLineCompilerDirective, System.Collections.Generic.List<String> CustomImportNamespaces, System.Collections.Generic.List<String> CustomSearchPaths)
		{
			m_GenerateDebug = GenerateDebug;
			m_DebugDkt = DebugDkt;
			m_BreakPoints = BreakPoints;
			m_GenerateLineCompilerDirective = GenerateLineCompilerDirective;
            m_CustomImportNamespaces = CustomImportNamespaces;
            m_CustomSearchPaths = CustomSearchPaths;
		}

		/// <summary>
		/// Leaves debugging off, line directives on and all lists empty.
		/// </summary>
		public TemplateGenerator()
		{
		}

		/// <summary>
		/// Errors collects message strings for parse failures and missing subtemplates instead of
		/// throwing. refAssemblies, m_ReferencedTemplates and m_ReferencedIncludesFiles are
		/// appended to without duplicates, and templateInfoCache gains last-write times for newly
		/// seen files. The returned unit holds the main class, the subtemplate classes and the
		/// factory class.
		/// </summary>
		public CodeCompileUnit GenerateTemplateCode (string className, TemplateObject template , ArrayList  Errors, ArrayList refAssemblies , bool UseMetadata , bool UseTemplateHelper, ArrayList m_ReferencedTemplates , ArrayList m_ReferencedIncludesFiles , TemplateFileInfo templateInfoCache)
		{
				 
			//
			CodeCompileUnit codeCompileUnit = new CodeCompileUnit();
			//and a Namespace
			CodeNamespace samples = new CodeNamespace("Jalnora.TemplateEngine");
			// Add the namespace to the Code Compile Unit
			codeCompileUnit.Namespaces.Add( samples );

			//
			CodeNamespace nameSpace = samples;

			// The generated code depends on these imports: PropertyTable and PropertySpec are
			// written unqualified, and the Description, Category and Editor attributes and
			// UITypeEditor are written by short name.
			string[] imports= {"System","System.Collections", "System.Data" ,"System.Resources", "System.ComponentModel", "System.Drawing.Design", "Jalnora.Helper"};
			CodeDomTemplateHelper.AddImports(nameSpace , imports );
            
			// The metadata and helper namespaces are imported only when the caller asks for them.
			if (UseMetadata)
			{
				samples.Imports.Add(new CodeNamespaceImport("Vallevan.Metadata")); 
				samples.Imports.Add(new CodeNamespaceImport("Vallevan.Metadata.SerializedInfo"));
			}

			if (UseTemplateHelper)
			{
				samples.Imports.Add(new CodeNamespaceImport("Vallevan.AddIns.Helper")); 
			}

			foreach (string import in template.Directives.Imports)
			{
				samples.Imports.Add(new CodeNamespaceImport(import));
			}

            foreach (string import in m_CustomImportNamespaces)
            {
                samples.Imports.Add(new CodeNamespaceImport(import));
            }

			// Template assembly directives are merged into the caller's list only when absent, so
			// the list stays distinct.
			foreach (string assembly in template.Directives.Assembly)
			{
				if (!refAssemblies.Contains(assembly))
				{
					refAssemblies.Add(assembly);
				}
			}

			// The main class is emitted first with isMain true, so it is the class that gets
			// IMainTemplateInterface. Because it is already in samples.Types, a subtemplate whose
			// parsed name equals className is not emitted again.
			TemplateClass(samples , template, className, Errors, m_ReferencedTemplates , m_ReferencedIncludesFiles, templateInfoCache , true);
			
			SubTemplateClasses(samples , template, className , Errors, refAssemblies , m_ReferencedTemplates , m_ReferencedIncludesFiles , templateInfoCache);

            // Factory Class
            string typeName = "TemplatesClassesFactory";
            // A static holder class; its private constructor stops code outside the class from
            // creating instances.
            CodeTypeDeclaration factoryClass = new CodeTypeDeclaration(typeName);
            samples.Types.Add(factoryClass);
            factoryClass.CustomAttributes.Add(new CodeAttributeDeclaration("Serializable"));

            CodeConstructor factoryConstructor = new CodeConstructor();
            factoryConstructor.Name = typeName;
            factoryConstructor.Attributes = MemberAttributes.Private;
            factoryClass.Members.Add(factoryConstructor);

            CodeMemberMethod factoryMethod = new CodeMemberMethod();
            factoryMethod.Name = "GetTemplateInstance";
			factoryMethod.Attributes = MemberAttributes.Public | MemberAttributes.Static;
            factoryMethod.Parameters.Add(new CodeParameterDeclarationExpression(typeof(string), "templateName"));
            factoryMethod.ReturnType = new CodeTypeReference("Template");
            factoryClass.Members.Add(factoryMethod);

            // Adds one name test per listed template file that still exists on disk, including
            // entries the caller put in the list before this call. The compared name goes through
            // PathUtil.GetName, the same step Calls uses when it instantiates subtemplate classes.
            foreach (string templateFileName in m_ReferencedTemplates)
            {
                FileInfo keyTemplateFile = new FileInfo(templateFileName);
                if (keyTemplateFile.Exists)
                {
                    string templateClassName = keyTemplateFile.Name;
                    templateClassName = PathUtil.GetName(templateClassName);

                    CodeStatementCollection  stamentCollection = new CodeStatementCollection();

                    stamentCollection.Add(new CodeMethodReturnStatement(new CodeObjectCreateExpression(templateClassName)));
                    CodeStatement[] block = CodeDomTemplateHelper.CodeStamentCollectionToArray(stamentCollection) ;
                    // The generated code compares a string parameter, so the test compares
                    // contents. For example, templateName "Footer" makes the method return new
                    // Footer() when Footer.tpl was referenced.
                    CodeConditionStatement statIf = new CodeConditionStatement(
                        new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("templateName") ,
                         CodeBinaryOperatorType.IdentityEquality , new CodePrimitiveExpression(templateClassName))
                         ,  block );

                    factoryMethod.Statements.Add(statIf);
                }
            }

            // Reached when no name matched, including when no template files were referenced, so
            // callers get null for unknown names.
            factoryMethod.Statements.Add(new CodeMethodReturnStatement(CodeDomTemplateHelper.nullexp));

			return codeCompileUnit;
		}

		/// <summary>
		/// Emits one template class into samples. Member order matters because #line snippets are
		/// positional: each script or include body is preceded by a directive naming its source and
		/// followed by #line default. isMain adds the IsMainTemplate property and the main-template
		/// interface.
		/// </summary>
		private void TemplateClass (CodeNamespace samples , TemplateObject template , string className , ArrayList Errors, ArrayList m_ReferencedTemplates , ArrayList m_ReferencedIncludesFiles , TemplateFileInfo templateInfoCache , bool isMain)
		{
			CodeTypeDeclaration class1 = new CodeTypeDeclaration(className);
			// The base class is given as a type and the interfaces by name, so the interfaces only
			// need to resolve when the generated source is compiled.
			class1.BaseTypes.Add(typeof(Jalnora.TemplateEngine.Template));
			class1.BaseTypes.Add("Jalnora.TemplateEngine.ITemplateInterface");
			class1.BaseTypes.Add("Jalnora.TemplateEngine.ITemplateInfoInterface");
			samples.Types.Add( class1);
			class1.CustomAttributes.Add(new CodeAttributeDeclaration("Serializable"));

			CodeConstructor constructor = new CodeConstructor();
			constructor.Name=className;
			constructor.Attributes = System.CodeDom.MemberAttributes.Final | System.CodeDom.MemberAttributes.Public;

			// Line directives are emitted when enabled, unless debugging is on without DebugDkt,
			// and never for VB; the helper methods below apply the same rule.
			if (m_GenerateLineCompilerDirective && template.Directives.Language.Id != Jalnora.Template.Helper.LanguageId.VisualBasic)
			{
				if ((!m_GenerateDebug)||(m_DebugDkt))
				{
					CodeSnippetStatement snippetDirective = new CodeSnippetStatement("#line 1 \"" + Path.GetFullPath(template.SourcePath) +"\"");
					constructor.Statements.Add(snippetDirective);
				}
			}

			class1.Members.Add(constructor);

			// Adds the protected m_<Name> fields that Calls' Compile methods assign and the
			// RenderCode guards test.
			Declarations(class1, template);

			if (isMain)
			{	
				class1.BaseTypes.Add("Jalnora.TemplateEngine.IMainTemplateInterface");
				// The getter returns true and there is no setter.
				CodeMemberProperty MyCodeMemberProperty1 = new CodeMemberProperty();
				MyCodeMemberProperty1.Name = "IsMainTemplate";
				class1.Members.Add(MyCodeMemberProperty1);
				MyCodeMemberProperty1.Attributes = MemberAttributes.Public;
				MyCodeMemberProperty1.ImplementationTypes.Add("Jalnora.TemplateEngine.IMainTemplateInterface");
				MyCodeMemberProperty1.Type = new CodeTypeReference("System.Boolean");
				MyCodeMemberProperty1.GetStatements.Add(new CodeMethodReturnStatement(CodeDomTemplateHelper.trueexp)); 
			}

			CodeMemberMethod MyCodeMemberMethod;
			MyCodeMemberMethod = new CodeMemberMethod();
			// Replaces m_Properties with a fresh table from the static CreatePropertiesTable,
			// which drops any values set through the typed property accessors.
			MyCodeMemberMethod.Name="CreateEmptyPropertiesTable";
			MyCodeMemberMethod.ImplementationTypes.Add("Jalnora.TemplateEngine.ITemplateInterface");
			MyCodeMemberMethod.Attributes = MemberAttributes.Public;
			class1.Members.Add( MyCodeMemberMethod );

			CodeDomTemplateHelper.InsertAssign(MyCodeMemberMethod, new CodeVariableReferenceExpression("m_Properties"), new CodeMethodInvokeExpression(new CodeTypeReferenceExpression(className) , "CreatePropertiesTable") );
					

			Properties(class1, template, className);
			Calls (class1, template , Errors);

			CodeSnippetTypeMember snippet;
			// Script elements become verbatim class members, so their text must be member-level
			// code.
			foreach (TemplateObjectElement elem in template.TemplateElementsList)
			{
				if (elem.Type == TemplateElementType.Script)
				{
					GenerateLineStatement(template , elem , class1);
 
					snippet = new CodeSnippetTypeMember(elem.Text );
					class1.Members.Add(snippet);

					GenerateLineStatementDefault(template , class1);
				}
			}

			CodeSnippetTypeMember snippetInclude;
			// Include paths are resolved against the template's directory; an include whose file
			// does not exist is passed over without an Errors entry.
			foreach (TemplateObjectElement elem in template.TemplateElementsList)
			{
				if (elem.Type == TemplateElementType.Include)
				{
					string includeFile = TemplateObjectDirectives.GetIncludeFile(elem.Text);
					string fullIncludeFile = Path.Combine(Path.GetDirectoryName(template.SourcePath), includeFile);
					if (File.Exists(fullIncludeFile))
					{
						if (!m_ReferencedIncludesFiles.Contains(fullIncludeFile))
						{
							m_ReferencedIncludesFiles.Add(fullIncludeFile);
						}

						// The cache is keyed by full path and keeps the timestamp from the first
						// time the file is seen.
						if (!templateInfoCache.ReferencedIncludesFilesInfo.Contains(fullIncludeFile))
						{
							templateInfoCache.ReferencedIncludesFilesInfo.Add(fullIncludeFile , File.GetLastWriteTime(fullIncludeFile ));
						}

						// The whole file becomes one member snippet, placed after the script
						// members.
						StreamReader reader = new StreamReader(fullIncludeFile);
						string text = reader.ReadToEnd();
						reader.Close();

						GenerateLineStatementFromString(template, class1, "#line 1 \"" + Path.GetFullPath(fullIncludeFile) +"\"");

						snippetInclude = new CodeSnippetTypeMember(text);

						class1.Members.Add(snippetInclude);

						GenerateLineStatementDefault(template , class1);

					}

				}
			}


		}

		/// <summary>
		/// Recursion ends for any subtemplate whose parsed TemplateName already names a type in
		/// samples. TemplateClass adds each class before this method recurses into that class's own
		/// subtemplates, so a class name is emitted once even if several templates reference it.
		/// </summary>
		private void SubTemplateClasses (CodeNamespace samples , TemplateObject template , string className , ArrayList Errors , ArrayList refAssemblies , ArrayList m_ReferencedTemplates , ArrayList m_ReferencedIncludesFiles , TemplateFileInfo templateInfoCache)
		{

			string fullsubtemplateFile;
			FileStream stream;
			foreach (TemplateObjectSubTemplate subTemplate in template.Directives.SubTemplates)
			{
				// If subTemplate.File is rooted, Path.Combine returns it unchanged; otherwise it
				// is taken relative to the parent template's folder.
				fullsubtemplateFile = Path.Combine(Path.GetDirectoryName(template.SourcePath) + "\\", subTemplate.File);

                // Busco el SubTemplate en los OverWriteDirectories definidos por el usuario
                FileInfo subtemplateFileInfo = new FileInfo(fullsubtemplateFile);
                if (!subtemplateFileInfo.Exists)
                {
                    foreach (string myCustomSearchFile in m_CustomSearchPaths)
                    {
                        fullsubtemplateFile = Path.Combine(myCustomSearchFile, subTemplate.File);
                        subtemplateFileInfo = new FileInfo(fullsubtemplateFile);
                        if (subtemplateFileInfo.Exists)
                            break;
                    }
                }


				// At this point the FileInfo is for the first existing candidate, or for the last
				// candidate tried if none exists.
				if (subtemplateFileInfo.Exists)
				{					
					string templateClassName = subtemplateFileInfo.Name;
					string templateFileName = subtemplateFileInfo.FullName;

					// Full paths are recorded so GenerateTemplateCode can build a factory entry
					// per file.
					if (!m_ReferencedTemplates.Contains(templateFileName))
					{
						m_ReferencedTemplates.Add(templateFileName );
					}

					if (!templateInfoCache.ReferencedTemplatesInfo.Contains(templateFileName))
					{
						templateInfoCache.ReferencedTemplatesInfo.Add(templateFileName , subtemplateFileInfo.LastWriteTime );
					}

					// FileShare.Read lets other readers open the file while it is parsed; the
					// stream is closed right after parse returns.
					stream = File.Open(templateFileName, FileMode.Open , FileAccess.Read , FileShare.Read);

					// The class name actually emitted comes from the parsed object's TemplateName,
					// not from this file-name argument.
					TemplateParser  myParser = new TemplateParser (templateClassName , templateFileName , stream);
					
					myParser.yacc_verbose = false;

					// parse returns an error count; any positive count records one message with
					// the parser's report text, and no class is emitted.
					int error = myParser.parse ();
					stream.Close();

					if (error > 0  )
					{
						Errors.Add( "Input file has " + error +" syntacticals errors" + '\n' + Report.ErrorsString );
					}
					else
					{
						TemplateObject subtemplate = myParser.ParserTemplateObject;
						string subTemplateClassName=subtemplate.TemplateName;

						// Linear scan of the types emitted so far: the main class and earlier
						// subtemplates. The factory is added only after all recursion ends.
						bool notExist = true;
						foreach (CodeTypeDeclaration type in samples.Types)
						{
							if (type.Name==subTemplateClassName)
							{
								notExist=false;
							}
						}

						if (notExist)
						{
							// Subtemplate imports go into the shared namespace, so every generated
							// class sees them.
							foreach (string import in subtemplate.Directives.Imports)
							{
								samples.Imports.Add(new CodeNamespaceImport(import));
							}

							foreach (string assembly in subtemplate.Directives.Assembly)
							{
								if (!refAssemblies.Contains(assembly))
								{
									refAssemblies.Add(assembly);
								}
							}

							TemplateClass(samples , subtemplate , subTemplateClassName, Errors , m_ReferencedTemplates , m_ReferencedIncludesFiles , templateInfoCache , false);

							SubTemplateClasses(samples , subtemplate , subTemplateClassName , Errors , refAssemblies , m_ReferencedTemplates , m_ReferencedIncludesFiles , templateInfoCache);

						}

					}
				}
				else
				{
					// Message uses the file(line,1): error DKT2 form with the directive's line
					// from the parent template.
					Errors.Add(template.SourcePath +"(" + subTemplate.Line +",1): error DKT2: SubTemplate File " +fullsubtemplateFile +" not found" + '\n');
				}
			}
		}


		/// <summary>
		/// Each subtemplate gets a protected Template field named m_ plus its directive name,
		/// initialised to null.
		/// </summary>
		private void Declarations (CodeTypeDeclaration class1 , TemplateObject template)
		{
			foreach (TemplateObjectSubTemplate subTemplate in template.Directives.SubTemplates)
			{
				CodeDomTemplateHelper.InsertField(class1 , "Template" , "m_"+subTemplate.Name , MemberAttributes.Family , null);
			}
		}

		/// <summary>
		/// Emits the ITemplateInfoInterface properties and one typed accessor per declared template
		/// property. The my* backing fields are static, so a setter call on one instance changes
		/// the value seen by every instance of that generated class.
		/// </summary>
		private void Properties(CodeTypeDeclaration class1 , TemplateObject template , string className)
		{
			// Define the myDirectoryName field.
			CodeDomTemplateHelper.InsertField(class1 , "System.String" , "myDirectoryName" , MemberAttributes.Private | MemberAttributes.Static,  new CodePrimitiveExpression(Path.GetDirectoryName(template.SourcePath) + "\\"));

			CodeMemberProperty property;
			property = new CodeMemberProperty();
			property.Name="DirectoryName";
			class1.Members.Add( property );
			property.Attributes = System.CodeDom.MemberAttributes.Public;
			property.ImplementationTypes.Add("Jalnora.TemplateEngine.ITemplateInfoInterface");
			property.Type = new System.CodeDom.CodeTypeReference("System.String");
			property.SetStatements.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("myDirectoryName") , new CodePropertySetValueReferenceExpression())) ;
			property.GetStatements.Add(new CodeMethodReturnStatement(new CodeVariableReferenceExpression("myDirectoryName"))); 

			CodeDomTemplateHelper.InsertField(class1 , "System.String" , "myLanguageString" , MemberAttributes.Public | MemberAttributes.Static,  new CodePrimitiveExpression(template.Directives.LanguageString));

			property = new CodeMemberProperty();
			property.Name="LanguageString";
			class1.Members.Add( property );
			property.Attributes = MemberAttributes.Public;
			property.Type = new CodeTypeReference("System.String");
			property.ImplementationTypes.Add("Jalnora.TemplateEngine.ITemplateInfoInterface");
			property.SetStatements.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("myLanguageString") , new CodePropertySetValueReferenceExpression())) ;
			property.GetStatements.Add(new CodeMethodReturnStatement(new CodeVariableReferenceExpression("myLanguageString"))); 

			CodeDomTemplateHelper.InsertField(class1 , "System.String" , "myDescription" , MemberAttributes.Public | MemberAttributes.Static,  new CodePrimitiveExpression(template.Directives.Description ));

			property = new CodeMemberProperty();
			property.Name="Description";
			class1.Members.Add( property );
			property.Attributes = System.CodeDom.MemberAttributes.Public;
			property.Type = new System.CodeDom.CodeTypeReference("System.String");
			property.ImplementationTypes.Add("Jalnora.TemplateEngine.ITemplateInfoInterface");
			property.SetStatements.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("myDescription") , new CodePropertySetValueReferenceExpression())) ;
			property.GetStatements.Add(new CodeMethodReturnStatement(new CodeVariableReferenceExpression("myDescription"))); 

			CodeDomTemplateHelper.InsertField(class1 , "System.String" , "myTargetLanguage" , MemberAttributes.Public | MemberAttributes.Static,  new CodePrimitiveExpression(template.Directives.TargetLanguage ));

			property = new CodeMemberProperty();
			property.Name="TargetLanguage";
			class1.Members.Add( property );
			property.Attributes = MemberAttributes.Public;
			property.Type = new CodeTypeReference("System.String");
			property.ImplementationTypes.Add("Jalnora.TemplateEngine.ITemplateInfoInterface");
			property.SetStatements.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("myTargetLanguage") , new CodePropertySetValueReferenceExpression())) ;
			property.GetStatements.Add(new CodeMethodReturnStatement(new CodeVariableReferenceExpression("myTargetLanguage"))); 

			// Each new instance starts with its own table built by CreatePropertiesTable.
			CodeDomTemplateHelper.InsertField(class1 , "Jalnora.Helper.PropertyTable" , "m_Properties" , MemberAttributes.Family , new CodeMethodInvokeExpression(new CodeTypeReferenceExpression(className) , "CreatePropertiesTable")) ;

			property = new CodeMemberProperty();
			property.Name="PropertiesObject";
			class1.Members.Add( property );
			property.Attributes = System.CodeDom.MemberAttributes.Public;
			property.ImplementationTypes.Add("Jalnora.TemplateEngine.ITemplateInfoInterface");
			property.Type = new CodeTypeReference("Jalnora.Helper.PropertyTable");
			property.SetStatements.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("m_Properties") , new CodePropertySetValueReferenceExpression())) ;
			property.GetStatements.Add(new CodeMethodReturnStatement(new CodeVariableReferenceExpression("m_Properties"))); 
			
			CodeMemberProperty property1;
			// Each accessor reads and writes m_Properties under the property's name and casts on
			// read. Only the types seeded in CreatePropertiesTable start with a stored default.
			foreach (TemplateObjectProperty prop in template.Directives.Properties)
			{
				property1 = new CodeMemberProperty();
				property1.Name=prop.Name;
				class1.Members.Add( property1 );
				property1.Attributes = System.CodeDom.MemberAttributes.Public;
				property1.Type = new CodeTypeReference(prop.Type);
				// Description is always attached; Category and Editor are attached only when their
				// text is not empty.
				property1.CustomAttributes= new CodeAttributeDeclarationCollection(new CodeAttributeDeclaration[]{new CodeAttributeDeclaration("Description", new CodeAttributeArgument(new CodePrimitiveExpression(prop.Description)))});
				
				if (prop.Category!="")
				{
					property1.CustomAttributes.Add(new CodeAttributeDeclaration("Category", new CodeAttributeArgument(new CodePrimitiveExpression(prop.Category))));
				}

				if (prop.Editor!="")
				{
					// Produces Editor(typeof(<editor>), typeof(UITypeEditor)), which is why
					// System.Drawing.Design is imported.
					property1.CustomAttributes.Add(new CodeAttributeDeclaration("Editor", new CodeAttributeArgument(new CodeTypeOfExpression(prop.Editor)),new CodeAttributeArgument(new CodeTypeOfExpression("UITypeEditor"))));
				}

				property1.SetStatements.Add(new CodeAssignStatement(new CodeArrayIndexerExpression(new CodeVariableReferenceExpression("m_Properties")  , new CodePrimitiveExpression(prop.Name)) , new CodePropertySetValueReferenceExpression())) ;
				property1.GetStatements.Add(new CodeMethodReturnStatement(new CodeCastExpression(prop.Type , new CodeArrayIndexerExpression(new CodeVariableReferenceExpression("m_Properties")  ,  new CodePrimitiveExpression(prop.Name))))); 

			}

		}

		/// <summary>
		/// Adds Compile&lt;Name&gt; methods, RenderCode, an empty DisposeDomain and the static
		/// CreatePropertiesTable to the class. RenderCode is built by walking TemplateElementsList
		/// in order.
		/// </summary>
		private void Calls(CodeTypeDeclaration class1, TemplateObject template, ArrayList Errors )
		{
			
			#region Compile SubTemplates


			CodeMemberMethod myMethod;
			// Each Compile<Name> method assigns a new instance to m_<Name>, using the class named
			// after the subtemplate's file. RenderCode calls it before every use, so each call
			// site gets a fresh instance.
			foreach (TemplateObjectSubTemplate subTemplate in template.Directives.SubTemplates)
			{
				myMethod = new CodeMemberMethod();
				myMethod.Name="Compile" +subTemplate.Name;
				class1.Members.Add( myMethod );


				string fullsubtemplateFile = Path.Combine(Path.GetDirectoryName(template.SourcePath) + "\\", subTemplate.File);
				FileInfo subtemplateFileInfo = new FileInfo(fullsubtemplateFile);
				string subTemplateClassName=subtemplateFileInfo.Name;
				subTemplateClassName=PathUtil.GetName(subTemplateClassName);
				CodeDomTemplateHelper.InsertAssign(myMethod , new CodeVariableReferenceExpression("m_"+subTemplate.Name),  new CodeObjectCreateExpression(subTemplateClassName));

			}
			#endregion
			#region Method RenderCode( writer of type System.IO.TextWriter)

			CodeMemberMethod RenderCodeMethod = new CodeMemberMethod();
			RenderCodeMethod.Name = "RenderCode";
			RenderCodeMethod.Parameters.Add(new CodeParameterDeclarationExpression(new  CodeTypeReference("System.IO.TextWriter" ) , "writer"));
			RenderCodeMethod.ImplementationTypes.Add("Jalnora.TemplateEngine.ITemplateInterface");
			RenderCodeMethod.Attributes = MemberAttributes.Public;


			class1.Members.Add(RenderCodeMethod);

			// Line is the element's index in TemplateElementsList, not a source line. It is used
			// to look at neighbouring elements and is incremented for every element type.
			int Line=0;
			foreach (TemplateObjectElement element in template.TemplateElementsList)
			{
				if (element.Type == TemplateElementType.Code)
				{
					// A code block's directive points one line above the element (never below 1),
					// and then its text is inserted as a raw statement.
					GenerateBreakPointStatement(template , element , RenderCodeMethod);

					GenerateLineStatementMinus1(template , element , RenderCodeMethod);

					CodeSnippetStatement snippet = new CodeSnippetStatement(element.Text.ToString());
					RenderCodeMethod.Statements.Add(snippet);
 
				}
				else if (element.Type == TemplateElementType.NoCode)
				{
					string text = element.Text.ToString();
					// Trims a trailing whitespace-only line when code, a call or a script follows,
					// or when this is the last element. For example, "Hello\n   " becomes
					// "Hello\n".
					if (template.TemplateElementsList.Count > Line+1)
					{
						if (((TemplateObjectElement)template.TemplateElementsList[Line+1]).Type == TemplateElementType.Code || ((TemplateObjectElement)template.TemplateElementsList[Line+1]).Type == TemplateElementType.CallSubTemplate || ((TemplateObjectElement)template.TemplateElementsList[Line+1]).Type == TemplateElementType.Script)
						{
							text = CleanLast(text);
						}
					}
					else
					{
						text = CleanLast(text);
					}

					// After code or any directive element, a leading whitespace-only line is
					// dropped. For example, "  \nWorld" becomes "World", so directive lines leave
					// no blank lines in the output.
					if (Line>0)
					{
						if (((TemplateObjectElement)template.TemplateElementsList[Line-1]).Type == TemplateElementType.Code || ((TemplateObjectElement)template.TemplateElementsList[Line-1]).Type == TemplateElementType.CallSubTemplate || ((TemplateObjectElement)template.TemplateElementsList[Line-1]).Type == TemplateElementType.Script || ((TemplateObjectElement)template.TemplateElementsList[Line-1]).Type == TemplateElementType.Property || ((TemplateObjectElement)template.TemplateElementsList[Line-1]).Type == TemplateElementType.Assembly || ((TemplateObjectElement)template.TemplateElementsList[Line-1]).Type == TemplateElementType.Import || ((TemplateObjectElement)template.TemplateElementsList[Line-1]).Type == TemplateElementType.Include || ((TemplateObjectElement)template.TemplateElementsList[Line-1]).Type == TemplateElementType.SubTemplate || ((TemplateObjectElement)template.TemplateElementsList[Line-1]).Type == TemplateElementType.TemplateDirective)
						{
							text = CleanFirst(text);
						}
					}
					// Text emptied by trimming produces no Write call, breakpoint or directive.
					if (text!="")
					{						

						GenerateBreakPointStatement(template , element , RenderCodeMethod);
						GenerateLineStatement(template , element , RenderCodeMethod);

						CodeDomTemplateHelper.InvokeMethod(RenderCodeMethod , CodeDomTemplateHelper.thisexp , "Write" , new CodeVariableReferenceExpression("writer") , new CodePrimitiveExpression(text));
					}

				}
				else if (element.Type == TemplateElementType.InnerCode)
				{
					CodeSnippetStatement snippet1 = null;

					GenerateBreakPointStatement(template , element , RenderCodeMethod);
					GenerateLineStatement(template , element , RenderCodeMethod);

					// In VB the expression text is passed through a type reference expression so
					// it is written out unchanged. In C# it becomes a raw this.Write(writer,
					// expr); snippet.
					if (template.Directives.Language.Id == Jalnora.Template.Helper.LanguageId.VisualBasic)
					{
						CodeDomTemplateHelper.InvokeMethod(RenderCodeMethod , CodeDomTemplateHelper.thisexp , "Write" , new CodeVariableReferenceExpression("writer") , new CodeTypeReferenceExpression(element.Text.ToString()));
					}
					else
					{
						snippet1 = new CodeSnippetStatement("this.Write( writer ,"+ element.Text.ToString() +" ); \n");
						RenderCodeMethod.Statements.Add(snippet1);
					}


				}
				else if (element.Type == TemplateElementType.CallSubTemplate)
				{
					// The first word names the subtemplate and the rest is the property text. For
					// example, "Footer Title=x" gives the name "Footer" and the properties "
					// Title=x".
					string eleName = FindName(element.Text.ToString());
					string properties;

					TemplateObjectSubTemplate mySubTemplate=null;
					foreach (TemplateObjectSubTemplate subTemplate in template.Directives.SubTemplates)
					{
						if (subTemplate.Name==eleName)
						{
							mySubTemplate=subTemplate;
							break;
						}
					}
					

					properties=FindPropertysString(element.Text.ToString());

					if (mySubTemplate!=null)
					{
						// The same subtemplate object is reused for every call site, so its
						// properties are cleared before this site's property text is added.
						mySubTemplate.Properties.Clear();

						#region Compilacion del subTemplate
						
						mySubTemplate.AddProperty(properties);

						GenerateLineStatement(template , element , RenderCodeMethod);

						// The Compile call is placed before the guarded block, so m_<Name> is
						// assigned before the null test runs.
						CodeDomTemplateHelper.InvokeMethod(RenderCodeMethod , CodeDomTemplateHelper.thisexp , "Compile" +mySubTemplate.Name );

						#endregion
						#region Propiedades String

						CodeStatementCollection stamentBeforeCollection = new CodeStatementCollection();

						// With UseProperties, each parent property not set explicitly at this call
						// is forwarded by name as SetProperty("P", P).
						if (mySubTemplate.UseProperties)
						{
							foreach (TemplateObjectProperty property in template.Directives.Properties)
							{
								if (!ExistInSubTemplateProperties(mySubTemplate , property.Name))
								{

									CodeSnippetStatement snippetProperty=null;
									GenerateLineStatement(template , element , stamentBeforeCollection);

									if (template.Directives.Language.Id== Jalnora.Template.Helper.LanguageId.VisualBasic)
									{
										snippetProperty = new CodeSnippetStatement("m_" + mySubTemplate.Name + ".SetProperty( \"" +property.Name + "\", " +property.Name +" ) ");
										stamentBeforeCollection.Add(snippetProperty);
									}
									else
									{
										snippetProperty = new CodeSnippetStatement("m_" + mySubTemplate.Name + ".SetProperty( \"" +property.Name + "\", " +property.Name +" ); ");
										stamentBeforeCollection.Add(snippetProperty);
									}
								}
							}
						}

						#endregion
						#region Propiedades de la propiedad subTemplate

						// Indent & Header properties
						if (mySubTemplate.Indent)
						{
							CodeDomTemplateHelper.InvokeMethod(stamentBeforeCollection, new CodeVariableReferenceExpression("m_" + mySubTemplate.Name) , "SetProperty" ,  new CodePrimitiveExpression ("IndentLevel") , new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("IndentLevel") , CodeBinaryOperatorType.Add , new CodeVariableReferenceExpression("IndentSize")));
						}
						else
						{
							CodeDomTemplateHelper.InvokeMethod(stamentBeforeCollection, new CodeVariableReferenceExpression("m_" + mySubTemplate.Name) , "SetProperty" ,  new CodePrimitiveExpression ("IndentLevel") , new CodeVariableReferenceExpression("IndentLevel"));
						}


						// ObjectValue is inserted as raw expression text, so it must be valid in
						// the template's language.
						foreach (TemplateObjectSubProperty subProperty in mySubTemplate.Properties)
						{
							CodeSnippetStatement snippetCodeProp=null;
							GenerateLineStatement(template , element , stamentBeforeCollection);

							if (template.Directives.Language.Id== Jalnora.Template.Helper.LanguageId.VisualBasic)
							{
								snippetCodeProp = new CodeSnippetStatement("m_" + mySubTemplate.Name + ".SetProperty( \"" +subProperty.Name + "\", " +subProperty.ObjectValue +" ) ");
								stamentBeforeCollection.Add(snippetCodeProp);
							}
							else
							{
								snippetCodeProp = new CodeSnippetStatement("m_" + mySubTemplate.Name + ".SetProperty( \"" +subProperty.Name + "\", " +subProperty.ObjectValue +" ); ");
								stamentBeforeCollection.Add(snippetCodeProp);
							}
						}

						#endregion
						#region Llamada a sub Template

						GenerateLineStatement(template , element , stamentBeforeCollection);
						if (template.Directives.Language.Id== Jalnora.Template.Helper.LanguageId.VisualBasic)
						{
							CodeDomTemplateHelper.InvokeMethod(stamentBeforeCollection, new CodeVariableReferenceExpression("m_" + mySubTemplate.Name) , "Render", new CodeVariableReferenceExpression("Response") , new CodeArgumentReferenceExpression("m_NewLinePending"));
						}
						else
						{
							// The "ref " prefix is part of the argument name, so the C# output
							// reads Render(Response, ref m_NewLinePending); the VB call passes it
							// without a prefix.
							CodeDomTemplateHelper.InvokeMethod(stamentBeforeCollection, new CodeVariableReferenceExpression("m_" + mySubTemplate.Name) , "Render", new CodeVariableReferenceExpression("Response") , new CodeArgumentReferenceExpression("ref m_NewLinePending"));
						}

						// This directive is added to RenderCode before the guarded block, so it
						// precedes the whole if statement.
						GenerateLineStatement(template , element , RenderCodeMethod);
						
						#endregion

						CodeStatement[] statements = CodeDomTemplateHelper.CodeStamentCollectionToArray(stamentBeforeCollection) ;
						// Every SetProperty call and the Render call run only when m_<Name> is not
						// null.
						CodeConditionStatement stat = new CodeConditionStatement(new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("m_" + mySubTemplate.Name) , CodeBinaryOperatorType.IdentityInequality , CodeDomTemplateHelper.nullexp) , statements);
						RenderCodeMethod.Statements.Add(stat);
					}
					else
					{
						// An unknown subtemplate name adds an error and emits nothing for this
						// call.
						Errors.Add(template.SourcePath +"(" + element.Line +",1): error DKT2: Call To Sub Template " +eleName +" fails, Sub Template Definition not found. " + '\n');
					}
				}
				Line++;
			}

			#endregion

			#region Method DisposeDomain
			// Satisfies ITemplateInterface with an empty body.
			RenderCodeMethod = new CodeMemberMethod();
			RenderCodeMethod.Name = "DisposeDomain";
			RenderCodeMethod.ImplementationTypes.Add("Jalnora.TemplateEngine.ITemplateInterface");
			
			RenderCodeMethod.Attributes = MemberAttributes.Public;
			class1.Members.Add(RenderCodeMethod);
			#endregion

			#region Method CreatePropertiesTable
			// Static so that both the field initializer and CreateEmptyPropertiesTable can call it
			// through the class name.
			RenderCodeMethod = new CodeMemberMethod();
			RenderCodeMethod.Name = "CreatePropertiesTable";
			RenderCodeMethod.Attributes = MemberAttributes.Private | MemberAttributes.Static;
			RenderCodeMethod.ReturnType = new CodeTypeReference("Jalnora.Helper.PropertyTable");
			class1.Members.Add(RenderCodeMethod);

			CodeDomTemplateHelper.InsertVariableDeclaration(RenderCodeMethod , "Jalnora.Helper.PropertyTable" , "table" , new CodeObjectCreateExpression("PropertyTable"));

			if (template.Directives.Properties.Count > 0)
			{
				// spec is declared only when at least one property will assign it.
				CodeDomTemplateHelper.InsertVariableDeclaration(RenderCodeMethod , "PropertySpec" , "spec" , null);
			}

			foreach (TemplateObjectProperty property in template.Directives.Properties)
			{
				// For an Int32 property Count this emits spec = new PropertySpec("Count",
				// typeof(System.Int32), category, description), then adds spec to
				// table.Properties, declares System.Int32 myCount = 0 and sets table["Count"] =
				// myCount.
				CodeDomTemplateHelper.InsertAssign(RenderCodeMethod , new CodeVariableReferenceExpression("spec") ,  new CodeObjectCreateExpression("PropertySpec" , new CodePrimitiveExpression(property.Name) , new CodeTypeOfExpression(property.Type), new CodePrimitiveExpression(property.Category) , new CodePrimitiveExpression(property.Description) ));
				if (property.Editor!="")
				{
					CodeDomTemplateHelper.InsertAssign(RenderCodeMethod ,  new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("spec") , "EditorTypeName") , new CodePrimitiveExpression(property.Editor));
				}
				CodeDomTemplateHelper.InvokeMethod(RenderCodeMethod , new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("table") , "Properties") , "Add" , new CodeVariableReferenceExpression("spec"));
				if (property.Type=="System.String")
				{
					CodeDomTemplateHelper.InsertVariableDeclaration(RenderCodeMethod , property.Type , "my"+property.Name , new CodePrimitiveExpression(""));
				}
				else if (property.Type=="System.Boolean")
				{
					CodeDomTemplateHelper.InsertVariableDeclaration(RenderCodeMethod , property.Type , "my"+property.Name , CodeDomTemplateHelper.falseexp);
				}
				else if (property.Type =="System.Int16" || property.Type =="System.Int32" || property.Type =="System.Int64" || property.Type =="System.Decimal" || property.Type == "System.Double")
				{
					CodeDomTemplateHelper.InsertVariableDeclaration(RenderCodeMethod , property.Type , "my"+property.Name , new CodePrimitiveExpression(0));
				}

				// Only String, Boolean, Int16, Int32, Int64, Decimal and Double get a stored
				// default; other types get a spec but no table value.
				if (property.Type=="System.String" || property.Type=="System.Boolean" || property.Type =="System.Int16" || property.Type =="System.Int32" || property.Type =="System.Int64" || property.Type =="System.Decimal" || property.Type == "System.Double")
				{
					CodeDomTemplateHelper.InsertAssign(RenderCodeMethod , new CodeArrayIndexerExpression(new CodeVariableReferenceExpression("table") , new CodePrimitiveExpression(property.Name)) , new CodeVariableReferenceExpression("my"+property.Name  ));
				}
			}

			RenderCodeMethod.Statements.Add( new CodeMethodReturnStatement(new CodeVariableReferenceExpression("table")));

			#endregion

		}

		/// <summary>
		/// Exact, case-sensitive name match against the properties parsed for this call.
		/// </summary>
		private bool ExistInSubTemplateProperties (TemplateObjectSubTemplate mySubTemplate , string name)
		{
			foreach (TemplateObjectSubProperty property in mySubTemplate.Properties)
			{
				if (property.Name==name)
				{
					return true;
				}
			}
			
			return false;
		}


		/// <summary>
		/// Writes a #line for the element's template line into a method's statements, under the
		/// same flag and language rule as the class-level directives.
		/// </summary>
		private void GenerateLineStatement (TemplateObject template , TemplateObjectElement elem , CodeMemberMethod start)
		{
			if (m_GenerateLineCompilerDirective)
			{
				if ((!m_GenerateDebug)||(m_DebugDkt))
				{
					if (template.Directives.Language.Id== Jalnora.Template.Helper.LanguageId.VisualBasic)
					{
						return;
					}
					CodeSnippetStatement snippet = new CodeSnippetStatement("#line " +elem.Line +" \"" + Path.GetFullPath(template.SourcePath)+"\"");
					start.Statements.Add(snippet);
				}
			}
		}

		private void GenerateLineStatementMinus1 (TemplateObject template , TemplateObjectElement elem , CodeMemberMethod start)
		{
			if (m_GenerateLineCompilerDirective)
			{
				if ((!m_GenerateDebug)||(m_DebugDkt))
				{
					if (template.Directives.Language.Id== Jalnora.Template.Helper.LanguageId.VisualBasic)
					{
						return;
					}
					int Line = Math.Max(1,elem.Line-1);
					CodeSnippetStatement snippet = new CodeSnippetStatement("#line " +Line +" \"" + Path.GetFullPath(template.SourcePath)+"\"");
					start.Statements.Add(snippet);
				}
			}
		}

		/// <summary>
		/// Same directive, written into a statement collection so it lands inside the guarded
		/// subtemplate block.
		/// </summary>
		private void GenerateLineStatement (TemplateObject template , TemplateObjectElement elem , CodeStatementCollection statementCollection)
		{
			if (m_GenerateLineCompilerDirective)
			{
				if ((!m_GenerateDebug)||(m_DebugDkt))
				{
					if (template.Directives.Language.Id== Jalnora.Template.Helper.LanguageId.VisualBasic)
					{
						return;
					}
					CodeSnippetStatement snippet = new CodeSnippetStatement("#line " +elem.Line +" \"" + Path.GetFullPath(template.SourcePath)+"\"");
					statementCollection.Add(snippet);
				}
			}
		}
		/// <summary>
		/// Member-level form, used before script snippets.
		/// </summary>
		private void GenerateLineStatement (TemplateObject template , TemplateObjectElement elem , CodeTypeDeclaration class1)
		{
			if (m_GenerateLineCompilerDirective)
			{
				if ((!m_GenerateDebug)||(m_DebugDkt))
				{
					if (template.Directives.Language.Id== Jalnora.Template.Helper.LanguageId.VisualBasic)
					{
						return;
					}
					CodeSnippetTypeMember snippet = new CodeSnippetTypeMember("#line " +elem.Line +" \"" + Path.GetFullPath(template.SourcePath)+"\"");
					class1.Members.Add(snippet);
				}
			}
		}

		/// <summary>
		/// Restores normal line numbering after a template-mapped member.
		/// </summary>
		private void GenerateLineStatementDefault (TemplateObject template , CodeTypeDeclaration class1)
		{
			if (m_GenerateLineCompilerDirective)
			{
				if ((!m_GenerateDebug)||(m_DebugDkt))
				{
					if (template.Directives.Language.Id== Jalnora.Template.Helper.LanguageId.VisualBasic)
					{
						return;
					}
					CodeSnippetTypeMember snippet = new CodeSnippetTypeMember("#line default");
					class1.Members.Add(snippet);
				}
			}
		}

		/// <summary>
		/// Emits caller-built directive text as a member, used for the include-file #line.
		/// </summary>
		private void GenerateLineStatementFromString (TemplateObject template , CodeTypeDeclaration class1 , string statement)
		{
			if (m_GenerateLineCompilerDirective)
			{
				if ((!m_GenerateDebug)||(m_DebugDkt))
				{
					if (template.Directives.Language.Id== Jalnora.Template.Helper.LanguageId.VisualBasic)
					{
						return;
					}
					CodeSnippetTypeMember snippet = new CodeSnippetTypeMember(statement);
					class1.Members.Add(snippet);
				}
			}
		}

		/// <summary>
		/// Runs only in debug mode. A matched breakpoint is removed from the list, so it produces a
		/// single Debugger.Break, written in the template language's statement syntax.
		/// </summary>
		private void GenerateBreakPointStatement (TemplateObject template , TemplateObjectElement elem , CodeMemberMethod start)
		{
			if (m_GenerateDebug)
			{
				Jalnora.TemplateEngine.Debugger.BreakPoint myBreakPoint = FindBreakPoint(template.SourcePath , elem.Line);
				if (myBreakPoint!=null)
				{
					m_BreakPoints.Remove(myBreakPoint);

					if (template.Directives.Language.Id== Jalnora.Template.Helper.LanguageId.VisualBasic)
					{
						CodeSnippetStatement snippet = new CodeSnippetStatement("System.Diagnostics.Debugger.Break() ");
						start.Statements.Add(snippet);
					}
					else
					{
						CodeSnippetStatement snippet = new CodeSnippetStatement("System.Diagnostics.Debugger.Break(); ");
						start.Statements.Add(snippet);
					}
				}
			}
		}

		public string CleanLast(string text)
		{
			// For example, "a\nb\n  " returns "a\nb\n". Text with no newline, or whose last line
			// has visible characters, is returned unchanged.
			int pos = text.LastIndexOf("\n");
			if (pos !=-1)
			{
				string nuevo =text.Substring(pos+1);
				nuevo = nuevo.Trim();
				if (nuevo =="")
				{
					return text.Substring(0 , pos +1);
				}
			}
			return text;
		}

		public string CleanFirst(string text)
		{
			// For example, " \t\nx" returns "x". Text with no newline, or whose first line has
			// visible characters, is returned unchanged.
			int pos = text.IndexOf("\n");
			if (pos !=-1)
			{
				string nuevo =text.Substring(0 , pos);
				nuevo = nuevo.Trim();
				if (nuevo =="")
				{
					return text.Substring(pos +1);
				}
			}
			return text;
		}
	
		private Jalnora.TemplateEngine.Debugger.BreakPoint FindBreakPoint(string fileName , int line)
		{
			foreach (Jalnora.TemplateEngine.Debugger.BreakPoint myBreakPoint in m_BreakPoints)
			{
				if (myBreakPoint.FileName == fileName && myBreakPoint.Line <= line)
				{
					return myBreakPoint;
				}
			}

			return null;
		}
	
		private string FindName(string text)
		{
			// Splits on space, newline, carriage return and tab and returns the first non-blank
			// word, or "" when the text has none.
			string[] words = text.Split(new char[]{' ' , '\n' , '\r' , '\t'});	
			foreach (string word in words)
			{
				if (word.Trim()!="")
				{
					return word;
				}
			}
			return "";
		}

		private string FindPropertysString (string text)
		{
			string name = FindName(text);
			// An empty name makes IndexOf return 0, so the whole text is returned. Otherwise the
			// text after the name's first occurrence is returned, including its leading
			// whitespace.
			int pos = text.IndexOf(name);
			if (pos!=-1)
			{
				return text.Substring(pos + name.Length);
			}
			else
			{
				return text;
			}
		}
	}
}
