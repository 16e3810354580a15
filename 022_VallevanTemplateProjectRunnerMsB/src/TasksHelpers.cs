/*
 * Joins a file name onto a folder with one backslash to form a project item name.
 */
namespace Vallevan.TemplateProjectRunner.MsBuild.Tasks
{
	using Vallevan.AddIns.Helper;
	using Microsoft.Build.Utilities;

	public class TasksHelpers
	{
		public TasksHelpers()
		{
		}
		public static string GetFileRelativePath(string name, string outputFileFolder)
		{
			// Example: (A.cs, Sub) and (A.cs, Sub\) both give Sub\A.cs, while an empty folder
			// gives A.cs; a null folder throws at EndsWith.
			if (outputFileFolder=="")
			{
				return name;
			}
			else if (outputFileFolder.EndsWith("\\"))
			{
				return outputFileFolder+name;
			}
			else
			{
				return outputFileFolder+"\\"+name;

			}

		}
	}
}
