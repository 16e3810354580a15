using System;
using System.CodeDom;
using System.IO;
using System.Reflection;
using Jalnora.Template.Helper;
using Vallevan.Metadata.SerializedInfo;

namespace Vallevan.AddIns.WrapperGenerator
{
	/// <summary>
	/// The add-ins' CodeDOM helpers with those the wrapper generator adds: local names, attribute
	/// declarations, parameter lists taken from reflected methods and whole generated files.
	/// </summary>
	public class CodeDomHelper : Vallevan.AddIns.Helper.CodeDomHelper
	{
		public static new void AddImports(CodeNamespace nameSpace, params string[] importList)
		{
			Vallevan.AddIns.Helper.CodeDomHelper.AddImports(nameSpace, importList);
		}

		/// <summary>
		/// The name with its first letter in lower case: "OrderRow" gives "orderRow".
		/// </summary>
		public static string LocalVariableName(string name)
		{
			return name.Substring(0, 1).ToLower() + name.Substring(1);
		}

		/// <summary>
		/// Declares the attribute with, as named arguments, the properties it sets away from their
		/// defaults.
		/// </summary>
		public static CodeAttributeDeclaration GetCodeAttribute(Attribute attribute)
		{
			Type type = attribute.GetType();
			CodeAttributeDeclaration declaration = new CodeAttributeDeclaration(type.FullName);
			object defaults = Activator.CreateInstance(type);
			foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (!property.CanWrite || property.GetIndexParameters().Length > 0)
					continue;
				object value = property.GetValue(attribute, null);
				if (Object.Equals(value, property.GetValue(defaults, null)))
					continue;
				CodeExpression expression;
				if (value is Enum)
					expression = new CodeFieldReferenceExpression(new CodeTypeReferenceExpression(value.GetType()), value.ToString());
				else
					expression = new CodePrimitiveExpression(value);
				declaration.Arguments.Add(new CodeAttributeArgument(property.Name, expression));
			}
			return declaration;
		}

		public static CodeParameterDeclarationExpression[] ReflectionParameterInfoToCodeDomParameterDeclaration(ParameterInfoString[] parameters)
		{
			CodeParameterDeclarationExpression[] declarations = new CodeParameterDeclarationExpression[parameters.Length];
			for (int i = 0; i < parameters.Length; i++)
				declarations[i] = new CodeParameterDeclarationExpression(parameters[i].ParameterType, parameters[i].Name);
			return declarations;
		}

		public static CodeExpression[] ReflectionParametersToCodeExpression(ParameterInfoString[] parameters)
		{
			CodeExpression[] expressions = new CodeExpression[parameters.Length];
			for (int i = 0; i < parameters.Length; i++)
				expressions[i] = new CodeArgumentReferenceExpression(parameters[i].Name);
			return expressions;
		}

		/// <summary>
		/// Writes the unit as name plus the language's extension under path and puts that file in
		/// the project's root, in place of any item of the same name.
		/// </summary>
		public static void GenerateSourceFile(EnvDTE.Project project, Language language, string path, string name, CodeCompileUnit unit)
		{
			string fileName = WriteSource(language, path, name, unit);
			Vallevan.AddIns.Helper.DTEHelper.DeleteItem(fileName, project);
			project.ProjectItems.AddFromFileCopy(path + fileName);
			File.Delete(path + fileName);
		}

		/// <summary>
		/// As GenerateSourceFile, into a folder of the project.
		/// </summary>
		public static void GenerateSourceFileInFolder(EnvDTE.Project project, Language language, string path, string name, CodeCompileUnit unit, EnvDTE.ProjectItem folder)
		{
			string fileName = WriteSource(language, path, name, unit);
			Vallevan.AddIns.Helper.DTEHelper.DeleteItemInFolder(fileName, folder.ProjectItems);
			folder.ProjectItems.AddFromFileCopy(path + fileName);
			File.Delete(path + fileName);
		}

		private static string WriteSource(Language language, string path, string name, CodeCompileUnit unit)
		{
			string fileName = name + language.DotExtension;
			using (StreamWriter writer = new StreamWriter(path + fileName, false, Vallevan.AddIns.Helper.FileUtil.vallevanOutputEncoding))
				language.CodeDomProvider.GenerateCodeFromCompileUnit(unit, writer, new System.CodeDom.Compiler.CodeGeneratorOptions());
			return fileName;
		}
	}
}
