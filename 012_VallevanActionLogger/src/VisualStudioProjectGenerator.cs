/*
 * Fills two templates to write an NUnit test project and its ".user" companion, and adds a source
 * file for compilation by editing an existing project's XML in place.
 */
using System;
using Vallevan.Metadata;
using System.IO;
using System.Xml;

namespace Vallevan.ActionLogger
{
	public class VisualStudioProjectGenerator
	{
		public VisualStudioProjectGenerator()
		{
		}

		public void Generate(Vallevan.Metadata.BusinessFramework businessFramework, string fullProjectName, string projectPath, string projectName, string className, string nunitPath)
		{
			string fullTemplateName = Util.GetFullTemplateName("NUnitProject.csproj.dkt");
			// The test file name comes from className, so "OrderTests" becomes "OrderTests.cs"
			// inside the project.
			TemplateUtil.ApplyTemplate(fullTemplateName, fullProjectName,
			new object[] { "BusinessFramework", businessFramework }, new object[] { "NUnitPath", nunitPath }, new object[] { "TestName", className + ".cs" }, new object[] { "ProjectName", projectName });

			FileInfo fileInfo = new FileInfo(projectName);
			// Cuts at the first dot, so "My.Tests.csproj" yields "My"; a name with no dot makes
			// IndexOf return -1 and Substring throw.
			string projectNameWithoutExt = (fileInfo.Name.Substring(0, fileInfo.Name.IndexOf(".")));
			
			//Template para generar el proyecto VStudio
			string NUnitProjectUserFileName = Util.GetFullTemplateName("NUnitProject.csproj.user.dkt");
			// The companion sits beside the project: "Tests.csproj" gives "Tests.csproj.user".
			string NUnitProjectUserFullFileName = fullProjectName + ".user";
			TemplateUtil.ApplyTemplate(NUnitProjectUserFileName, NUnitProjectUserFullFileName
				, new object[] { "NUnitPath", nunitPath }
				, new object[] { "ProjectName", projectNameWithoutExt }
				, new object[] { "ProjectPath", new FileInfo(fullProjectName).DirectoryName });
		}
		

		public void AddFileToProject(string fullProjectFileName, string fileName)
		{
			XmlDocument doc = new XmlDocument();
			// With no resolver, Load does not fetch external DTDs or entities referenced by the
			// project file.
			doc.XmlResolver = null;
			doc.Load(fullProjectFileName);

			XmlElement newNode = doc.CreateElement("File");

			XmlAttribute attribCategory = doc.CreateAttribute("RelPath");
			attribCategory.Value = fileName;			
			newNode.Attributes.Append(attribCategory);

			//Subtype.
			XmlAttribute attribSubtype = doc.CreateAttribute("Subtype");
			attribSubtype.Value = "Code";			
			newNode.Attributes.Append(attribSubtype);

			XmlAttribute attribBuildAction = doc.CreateAttribute("BuildAction");
			attribBuildAction.Value = "Compile";
			newNode.Attributes.Append(attribBuildAction);

			// The project must contain a Files/Include element; otherwise this returns null and
			// the append below throws.
			XmlNode filesNodes = doc.SelectSingleNode("//Files/Include");

			filesNodes.AppendChild(newNode);

			doc.Save(fullProjectFileName);

		}
		
	}

	public enum TestType {Default,Test,Setup,TearDown};


}
