using System.IO;
using EnvDTE;
using Vallevan.Metadata;

namespace Vallevan.AddIns.HelpGenerator
{
	/// <summary>
	/// Writes the HTML Help project of a business framework into the help folder: the pages found
	/// in the source folder, a table of contents and an index with one entry per business
	/// component and data provider, and, with NDoc, the NDoc project documenting the framework's
	/// assemblies, whose contents are merged into the table of contents. Then it compiles the help.
	/// </summary>
	public class HelpGenerator
	{
		public const string DocumentationName = "Documentation";

		public void Generate(string sourcePath, BusinessFramework framework, Project vallevanProject, string destPath, bool useNDoc,
			string nDocPath, string documentationFile, string documentationFile2, System.Windows.Forms.StatusBar status)
		{
			string helpName = "Help" + framework.Namespace;

			status.Text = "Writing the help project " + helpName;
			GenerateTOC toc = new GenerateTOC(destPath, helpName);
			toc.StartProjectHelpFile();
			if (Directory.Exists(sourcePath))
			{
				foreach (string page in Directory.GetFiles(sourcePath, "*.htm*"))
				{
					File.Copy(page, Path.Combine(destPath, Path.GetFileName(page)), true);
					toc.InsertFileProjectHelpFile(Path.GetFileName(page));
				}
			}

			toc.StartTOC();
			toc.InsertTOCElement(framework.Namespace, "Default.html");
			toc.StartTOCMenu();
			foreach (FrameworkObject fo in framework.ObjectCollection)
				toc.InsertTOCElement(Title(fo), fo.ObjectName + ".html");
			toc.CloseTOCMenu();
			toc.CloseTOC();

			if (framework.ObjectCollection.Length == 0)
			{
				toc.WriteEmptyIndexFile();
			}
			else
			{
				toc.StartIndexFile();
				foreach (FrameworkObject fo in framework.ObjectCollection)
					toc.InsertIndexElement(Title(fo), fo.ObjectName + ".html");
				toc.CloseIndexFile();
			}
			toc.CloseProjectHelpFile();

			if (useNDoc)
			{
				status.Text = "Writing the NDoc project";
				GenerateNDocFile nDoc = new GenerateNDocFile(destPath, DocumentationName, status);
				nDoc.StartNDoc();
				nDoc.StartNDocAssemblies();
				nDoc.InsertNDocAssembly(framework.FrameworkAssemblyPath, documentationFile);
				if (framework.IsTwoProjectBusinessFramework)
					nDoc.InsertNDocAssembly(framework.SecondFrameworkAssemblyPath, documentationFile2);
				nDoc.CloseNDocAssemblies();
				nDoc.InsertNDocdocumenters(Path.Combine(destPath, "doc"), DocumentationName, GenerateTOC.CompilerProgramPath(), framework.Namespace);
				nDoc.CloseNDoc();
				nDoc.CompileNDocProject(Path.Combine(nDocPath, "ndocconsole.exe"), Path.Combine(destPath, DocumentationName + ".ndoc"));
				new CombineTocs(destPath, helpName, DocumentationName);
			}

			status.Text = "Compiling " + helpName + ".chm";
			toc.CompileHelpProject();
			status.Text = "";
		}

		private static string Title(FrameworkObject fo)
		{
			return fo.ObjectDescription.Length == 0 ? fo.ObjectName : fo.ObjectDescription;
		}
	}
}
