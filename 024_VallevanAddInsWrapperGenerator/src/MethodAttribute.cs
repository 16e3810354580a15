/*
 * Generates ASP.NET web service wrappers and plain data types for a business framework object by
 * building CodeDOM graphs and writing them into a Visual Studio project through EnvDTE helpers.
 * MethodAttribute and ClassAttribute pair a method description or a framework object with two
 * attributes that later become custom attributes on the generated method or class. Settings
 * derives namespace and class names from the object and its metadata levels, and both generators
 * rely on it so that their type names match. TypeGenerator emits the data classes for each level.
 * WebServiceGenerator emits a WebService subclass named after the data adapter with DataSet-based
 * and/or array-based methods, then adds its code file and a matching .asmx directive file,
 * preferring the App_Code folder.
 */
using System;
using System.Data;
using System.Reflection;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Windows.Forms;

using EnvDTE;
using Language = Jalnora.Template.Helper.Language;
using CodeNamespace = System.CodeDom.CodeNamespace;

using Jalnora.Template.Helper;

using Vallevan.Metadata;
using Vallevan.Metadata.SerializedInfo;
using Vallevan.AddIns.Helper;

namespace Vallevan.AddIns.WrapperGenerator
{
	/// <summary>
	/// Carries one adapter method and the two attributes that WebServiceGenerator copies onto the
	/// web method it generates for that method; GetCodeAttribute converts each one into a CodeDOM
	/// attribute.
	/// </summary>
	public class MethodAttribute
	{
		private MethodInfoString method;
		private Attribute attribute;
		private Attribute soapAttribute;

		public MethodAttribute(MethodInfoString method,Attribute attribute,Attribute soapAttribute)
		{
			this.method = method;
			this.attribute = attribute;
			this.soapAttribute = soapAttribute;
		}

		public MethodInfoString Method
		{
			get
			{
				return method;
			}
		}

		public Attribute Attribute 
		{
			get
			{
				return attribute;
			}
		}

		public Attribute SoapAttribute 
		{
			get
			{
				return soapAttribute;
			}
		}
	}
	/// <summary>
	/// Carries the framework object and the two attributes that WebServiceGenerator places on the
	/// generated web service class.
	/// </summary>
	public class ClassAttribute
	{
		private FrameworkObject fo;
		private Attribute attribute;
		private Attribute soapAttribute;

		public ClassAttribute(FrameworkObject fo,Attribute attribute,Attribute soapAttribute)
		{
			this.fo = fo;
			this.attribute = attribute;
			this.soapAttribute = soapAttribute;
		}

		public FrameworkObject FrameworkObject
		{
			get
			{
				return fo;
			}
		}

		public Attribute Attribute 
		{
			get
			{
				return attribute;
			}
		}

		public Attribute SoapAttribute 
		{
			get
			{
				return soapAttribute;
			}
		}
	}

	/// <summary>
	/// Naming rules shared by the generators. For namespace N, object Person and level Address,
	/// GetObjectNamespace gives N.Person, GetObjectDataClass gives AddressData for a business
	/// object or Address otherwise, and GetObjectDataFullClass gives N.Person.AddressData.
	/// </summary>
	public class Settings
	{
		public Settings()
		{
		}

		public static string GetObjectNamespace(FrameworkObject fo)
		{
			return fo.BusinessFramework.Namespace + "." + fo.ObjectName;
		}
		public static string GetObjectDataClass(FrameworkObject fo,Metadata.Level level)
		{
			string name = level.Name;
			if(fo.ObjectType == ObjectType.BusinessObject)
				name+="Data";
			return name;
		}
		public static string GetObjectDataFullClass(FrameworkObject fo,Metadata.Level level)
		{
			return fo.BusinessFramework.Namespace + "." + fo.ObjectName + "." + GetObjectDataClass(fo,level);
		}
		/// <summary>
		/// Unlike GetObjectDataFullClass, this ignores the object type and always ends with the
		/// bare level name, with no Data suffix.
		/// </summary>
		public static string GetObjectDataClassInstanceName(FrameworkObject fo,Metadata.Level level)
		{
            return fo.BusinessFramework.Namespace + "." + fo.ObjectName + "." + level.Name;
		}
	}

	public class TypeGenerator
	{
        public TypeGenerator()
		{
        }
        /// <summary>
        /// The output namespace comes from the framework object rather than from namespaceName, so
        /// the types land in the same namespace that Settings.GetObjectDataFullClass produces for
        /// the web service methods.
        /// </summary>
        public void Generate(Project project, String namespaceName, Language language, ClassAttribute classAttribute)
        {
            FrameworkObject fo = classAttribute.FrameworkObject;
            CodeCompileUnit outputTypes = new CodeCompileUnit();
            CodeNamespace outputNamespace = new CodeNamespace(Settings.GetObjectNamespace(fo));
            outputTypes.Namespaces.Add(outputNamespace);
            //declaro los imports
            outputNamespace.Imports.Add(new CodeNamespaceImport("System"));
            outputNamespace.Imports.Add(new CodeNamespaceImport(fo.BusinessFramework.Namespace));
            // The data-set namespace is imported only when it differs from the main namespace,
            // which keeps the same import from being emitted twice.
            if (fo.BusinessFramework.IsTwoProjectBusinessFramework && fo.BusinessFramework.NamespaceDataSets != fo.BusinessFramework.Namespace)
                outputNamespace.Imports.Add(new CodeNamespaceImport(fo.BusinessFramework.NamespaceDataSets));

            // GenerateLevel is called once for each level listed at the top of the metadata; it
            // does not recurse, and it adds only array fields for sublevels.
            foreach (Metadata.Level level in fo.Metadata.Levels)
            {
                GenerateLevel(fo, level, outputNamespace);
            }
            // When an App_Code folder can be obtained or created, the file is placed inside it;
            // otherwise GenerateSourceFile is called without a folder.
            ProjectItem folder = DTEHelper.GetOrCreateFolder("App_Code", project);
            if (folder != null)
                CodeDomHelper.GenerateSourceFileInFolder(project, language, FileUtil.TemporaryDirectory, fo.ObjectName, outputTypes, folder);
            else
                CodeDomHelper.GenerateSourceFile(project, language, FileUtil.TemporaryDirectory, fo.ObjectName, outputTypes);
        }
        /// <summary>
        /// A business object gets two classes per level: LevelData, which holds two public fields
        /// of the level type named by MarshallerGenerator's original and current field names, and
        /// the level class itself. Any other object type gets only the level class. Each attribute
        /// item becomes a public field on the level class.
        /// </summary>
        private void GenerateLevel(FrameworkObject fo, Metadata.Level level, CodeNamespace outputNamespace)
        {
            CodeTypeDeclaration outputType = null;
            if (fo.ObjectType == ObjectType.BusinessObject)
            {

                outputType = new CodeTypeDeclaration(Settings.GetObjectDataClass(fo, level));
                CodeMemberField newField = new CodeMemberField(level.Name, MarshallerGenerator.GetOriginalFieldValue(level));
                newField.Attributes = MemberAttributes.Public;
                outputType.Members.Add(newField);
                newField = new CodeMemberField(level.Name, MarshallerGenerator.GetCurrentFieldValue(level));
                newField.Attributes = MemberAttributes.Public;
                outputType.Members.Add(newField);
                outputNamespace.Types.Add(outputType);

            }
            CodeTypeDeclaration outputTypeLevel = new CodeTypeDeclaration(level.Name);
            outputNamespace.Types.Add(outputTypeLevel);
            //Atributes
            CodeMemberField field;
            foreach (AttributeItem attribute in level.AttributeItems)
            {
                // Enumeration attributes are typed by their enumeration type; all other attributes
                // are typed by their CLR type.
                if (attribute.IsEnumeration)
                        field = new CodeMemberField(attribute.EnumerationType, attribute.Name);
                    else
                        field = new CodeMemberField(attribute.ClrType, attribute.Name);
                field.Attributes = MemberAttributes.Public;
                outputTypeLevel.Members.Add(field);
            }
            foreach (Metadata.Level subLevel in level.LevelItems)
            {
                // Each sublevel becomes a one-dimensional array of its data class, initialized to
                // an empty array so the generated field never starts out null.
                field = new CodeMemberField(new CodeTypeReference(Settings.GetObjectDataClass(fo, subLevel), 1), subLevel.Name);
                field.InitExpression = new CodeArrayCreateExpression(Settings.GetObjectDataClass(fo, subLevel), 0);
                field.Attributes = MemberAttributes.Public;
                // outputType is non-null only for business objects, so this test must match the
                // one above; for a business object, sublevel arrays go on the Data class, and for
                // any other type they go on the level class.
                if (fo.ObjectType == ObjectType.BusinessObject)
                    outputType.Members.Add(field);
                else
                    outputTypeLevel.Members.Add(field);
            }
        }
	}

	public class WebServiceGenerator
	{
		/// <summary>
		/// The class is named after the data adapter and derives from WebService. Each method in
		/// methodList yields a DataSet-based member, an array-based member, or both, depending on
		/// the two flags.
		/// </summary>
		public void Generate(Project project, String namespaceName, Language language, ClassAttribute classAttribute,MethodAttribute[] methodList,bool isGenerateDataSets,bool isGenerateData)
		{
			FrameworkObject fo = classAttribute.FrameworkObject;
			//Objeto en el que voy a tener las definiciones de los tipos
			CodeCompileUnit outputTypes = new CodeCompileUnit();
			//Voy a generar las definiciones en un namespace....
			CodeNamespace outputNamespace = new CodeNamespace(namespaceName);
			outputTypes.Namespaces.Add(outputNamespace);
			// myNamespace is a second reference to the same namespace object, so imports added
			// through it appear in outputTypes.
			CodeNamespace myNamespace = outputNamespace;
			//declaro los imports
			CodeDomHelper.AddImports(myNamespace,"System","System.Web","System.Web.Services","System.Web.Services.Protocols","System.Data","System.EnterpriseServices");
			//Ahora voy a generar mi proxy. Necesito el nombre del objeto y el adapter
			CodeTypeDeclaration myClass = new CodeTypeDeclaration(fo.DataAdapterName); 
			myClass.BaseTypes.Add("System.Web.Services.WebService");
			outputNamespace.Types.Add(myClass);
			//Agrego las definiciones de la clase
			myClass.CustomAttributes.Add(CodeDomHelper.GetCodeAttribute(classAttribute.Attribute));
			myClass.CustomAttributes.Add(CodeDomHelper.GetCodeAttribute(classAttribute.SoapAttribute));
            foreach (MethodAttribute m in methodList)
            {
                // Update is skipped for BusinessFrameworkClass objects, so neither variant of it
                // is generated.
                if (m.Method.Name == "Update" &&
                    fo.ObjectType == ObjectType.BusinessFrameworkClass )
                    continue; //el método no se genera....
                if (isGenerateDataSets)
                    myClass.Members.Add(GenerateDataSet(m, fo));
                if (isGenerateData)
                    myClass.Members.Add(GenerateData(m, fo));
            }
			//Los marshallers....
			if (isGenerateData)
				new MarshallerGenerator().Generate(fo,myClass);

            // The same base name is used for the code file and the .asmx file. Any existing .asmx
            // item is deleted first, so the regenerated file does not clash with it.
            string wsName = fo.DataAdapterName + ".asmx";
			DTEHelper.DeleteItem(wsName, project);
            ProjectItem folder = DTEHelper.GetOrCreateFolder("App_Code", project);
            if (folder != null)
                CodeDomHelper.GenerateSourceFileInFolder(project, language, FileUtil.TemporaryDirectory, wsName, outputTypes, folder);
            else
                CodeDomHelper.GenerateSourceFile(project, language, FileUtil.TemporaryDirectory, wsName, outputTypes);
            // The .asmx directive points at the generated code file. For adapter PersonAdapter,
            // namespace WS and a provider extension of cs, it reads
            // Codebehind="~/App_Code/PersonAdapter.asmx.cs" and Class="WS.PersonAdapter".
            CodeDomHelper.GenerateSourceFileFromString(project, FileUtil.TemporaryDirectory, wsName, "<%@ WebService Language=\"" + language.AspxName + "\" Codebehind=\"~/App_Code/" + fo.DataAdapterName + ".asmx." + language.CodeDomProvider.FileExtension + "\" Class=\"" + namespaceName + "." + fo.DataAdapterName + "\" %>");
		}

		/// <summary>
		/// Needs at least one parameter, because the first parameter's type becomes the return type
		/// and its name becomes the returned variable. An untyped DataSet is replaced by the typed
		/// data set, but the return type is replaced only for Update and Fill.
		/// </summary>
		public CodeMemberMethod GenerateDataSet(MethodAttribute methodAttribute,FrameworkObject fo)
		{
			MethodInfoString method = methodAttribute.Method;
			CodeMemberMethod methodCode = new CodeMemberMethod();
			ParameterInfoString parameter = method.ParameterInfo[0];
			string parameterType = parameter.ParameterType;
			if((method.Name == "Update" || method.Name == "Fill") && parameterType == "System.Data.DataSet")
				parameterType = fo.DataSetFullName; //System.Data.DataSet --> DataSetPerson
            methodCode.ReturnType = new CodeTypeReference(parameterType);
			methodCode.Name = method.Name;
			methodCode.Attributes = MemberAttributes.Final|MemberAttributes.Public;
            // The declarations are built from the same ParameterInfo array that the loop walks, so
            // index i in p matches index i in the loop.
            CodeParameterDeclarationExpressionCollection p = new CodeParameterDeclarationExpressionCollection(CodeDomHelper.ReflectionParameterInfoToCodeDomParameterDeclaration(method.ParameterInfo));
			for(int i = 0 ; i < method.ParameterInfo.Length; i++)
			{
				if(method.ParameterInfo[i].ParameterType == "System.Data.DataSet")
					p[i].Type = new CodeTypeReference(fo.DataSetFullName);  //System.Data.DataSet --> DataSetPerson
			}
			methodCode.Parameters.AddRange(p);

			//Adapter
			methodCode.Statements.Add(new CodeVariableDeclarationStatement(fo.DataAdapterFullName, "ret",new CodeObjectCreateExpression(fo.DataAdapterFullName)));
			//Invoco el método
			CodeDomHelper.InvokeMethod(methodCode, new CodeVariableReferenceExpression("ret"), method.Name, CodeDomHelper.ReflectionParametersToCodeExpression(method.ParameterInfo));
			methodCode.CustomAttributes.Add(CodeDomHelper.GetCodeAttribute(methodAttribute.SoapAttribute));
			methodCode.CustomAttributes.Add(CodeDomHelper.GetCodeAttribute(methodAttribute.Attribute));
			// The method returns the first parameter, which the adapter call has just filled or
			// updated.
			methodCode.Statements.Add(new CodeMethodReturnStatement(new CodeVariableReferenceExpression(parameter.Name)));
			return methodCode;
		}

        /// <summary>
        /// Genera un método completo del Web Service y retorna el código del mismo
        /// </summary>
        public CodeMemberMethod GenerateData(MethodAttribute methodAttribute, FrameworkObject fo)
		{
			// Every variant returns an array of the root level's data class. Each DataSet
			// parameter is replaced by one array parameter named from the object name, and that
			// parameter is dropped for methods whose names start with Fill. The generated body
			// calls this.<Object>ToDataSet and this.DataSetTo<Object>. Generate adds the
			// MarshallerGenerator output to the same class under the same isGenerateData flag.
			MethodInfoString method = methodAttribute.Method;
			CodeMemberMethod methodCode = new CodeMemberMethod();
			ParameterInfoString parameter = method.ParameterInfo[0];
			CodeTypeReference parameterType = new CodeTypeReference(Settings.GetObjectDataFullClass(fo,fo.Metadata.RootLevel), 1);
            methodCode.ReturnType = parameterType;
            methodCode.Name = method.Name;
            methodCode.Attributes = MemberAttributes.Final | MemberAttributes.Public;
			for(int i = 0 ; i < method.ParameterInfo.Length; i++)
			{
				if(method.ParameterInfo[i].ParameterType == "System.Data.DataSet" ||
					method.ParameterInfo[i].ParameterType == fo.DataSetFullName)
				{
					if(!method.Name.StartsWith("Fill"))
						methodCode.Parameters.Add(new CodeParameterDeclarationExpression(parameterType,CodeDomHelper.LocalVariableName(fo.ObjectName)));
				}
				else
					methodCode.Parameters.Add(new CodeParameterDeclarationExpression(method.ParameterInfo[i].ParameterType,method.ParameterInfo[i].Name));
			}
			//Adapter
            methodCode.Statements.Add(new CodeVariableDeclarationStatement(fo.DataAdapterFullName, "ret", new CodeObjectCreateExpression(fo.DataAdapterFullName)));
			//Trato a Update distinto porque recibe un arreglo y hay que llamar
			//al método que convierte el arreglo en dataset
            if (method.Name == "Update")
                methodCode.Statements.Add(new CodeVariableDeclarationStatement(fo.DataSetFullName, parameter.Name, new CodeMethodInvokeExpression(CodeDomHelper.thisexp, fo.ObjectName + "ToDataSet", new CodeVariableReferenceExpression(CodeDomHelper.LocalVariableName(fo.ObjectName)))));
            else
                methodCode.Statements.Add(new CodeVariableDeclarationStatement(fo.DataSetFullName, parameter.Name, new CodeObjectCreateExpression(fo.DataSetFullName, CodeDomHelper.EmptyExpressionList)));
			//Invoco el método
			CodeDomHelper.InvokeMethod(methodCode, new CodeVariableReferenceExpression("ret"), method.Name, CodeDomHelper.ReflectionParametersToCodeExpression(method.ParameterInfo));
			methodCode.CustomAttributes.Add(CodeDomHelper.GetCodeAttribute(methodAttribute.SoapAttribute));
			methodCode.CustomAttributes.Add(CodeDomHelper.GetCodeAttribute(methodAttribute.Attribute));
            // The filled or updated data set is turned back into the array type declared as the
            // return type.
            methodCode.Statements.Add(new CodeMethodReturnStatement(new CodeMethodInvokeExpression(CodeDomHelper.thisexp, "DataSetTo" + fo.ObjectName, new CodeVariableReferenceExpression(parameter.Name))));
            return methodCode;
		}
	}
}
