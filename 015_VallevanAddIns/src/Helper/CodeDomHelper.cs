using System.IO;
using EnvDTE;
using Jalnora.TemplateEngine;

namespace Vallevan.AddIns.Helper
{
	/// <summary>
	/// The template engine's CodeDOM helpers, plus adding generated sources to a project.
	/// </summary>
	public class CodeDomHelper : CodeDomTemplateHelper
	{
		/// <summary>
		/// Writes the code to path + fileName and puts that file in the project's root, in place
		/// of any item of the same name.
		/// </summary>
		public static void GenerateSourceFileFromString(Project project, string path, string fileName, string code)
		{
			FileUtil.GenerateFileFromString(path, fileName, code);
			DTEHelper.DeleteItem(fileName, project);
			project.ProjectItems.AddFromFileCopy(path + fileName);
			File.Delete(path + fileName);
		}
	}
}
