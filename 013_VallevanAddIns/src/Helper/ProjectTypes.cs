/*
 * Maps a project type and language to the name of the project template used to create that
 * project. The table is a static array of read-only ProjectTemplates values. GetTemplateName scans
 * it in order and returns the first entry whose type and language both match.
 */
using System;
using Jalnora.Template.Helper;

namespace Vallevan.AddIns.Helper
{
	#region class ProjectTypes
	/// <summary>
	/// Summary description for ProjectTypes.
	/// </summary>
	public class ProjectTypes
	{
		/// <summary>
		/// Each of the eight project types has one C# entry and one Visual Basic entry. The
		/// smart-device entries use names without the Windows\ prefix.
		/// </summary>
		private static ProjectTemplates[] projectTypes = new ProjectTemplates[]
														 {
															 new ProjectTemplates(ProjectType.WinApplication, LanguageId.CSharp, @"Windows\Windows Application"),
															 new ProjectTemplates(ProjectType.WebApplication, LanguageId.CSharp, @"WebApplication"),
															 new ProjectTemplates(ProjectType.WebServicesApplication, LanguageId.CSharp, @"WebService"),
															 new ProjectTemplates(ProjectType.WinApplication, LanguageId.VisualBasic, @"Windows\Windows Application"),
															 new ProjectTemplates(ProjectType.WebApplication, LanguageId.VisualBasic, @"WebApplication"),
															 new ProjectTemplates(ProjectType.WebServicesApplication, LanguageId.VisualBasic, @"WebService"),
															 new ProjectTemplates(ProjectType.ClassLibrary, LanguageId.CSharp, @"Windows\Class Library"),
															 new ProjectTemplates(ProjectType.ClassLibrary, LanguageId.VisualBasic, @"Windows\Class Library"),
															 new ProjectTemplates(ProjectType.ConsoleApplication, LanguageId.CSharp, @"Windows\Console Application"),
															 new ProjectTemplates(ProjectType.ConsoleApplication, LanguageId.VisualBasic, @"Windows\Console Application"),
															 new ProjectTemplates(ProjectType.SmartDevicesApplication, LanguageId.CSharp, @"Windows Application"),
															 new ProjectTemplates(ProjectType.SmartDevicesApplication, LanguageId.VisualBasic, @"Windows Application"),
															 new ProjectTemplates(ProjectType.WindowsService, LanguageId.CSharp, @"Windows\Windows Service"),
															 new ProjectTemplates(ProjectType.WindowsService, LanguageId.VisualBasic, @"Windows\Windows Service"),
															 new ProjectTemplates(ProjectType.SmartDeviceClassLibrary, LanguageId.CSharp, "Class Library"),
                                                             new ProjectTemplates(ProjectType.SmartDeviceClassLibrary, LanguageId.VisualBasic, "Class Library")
														 };
		
		public static string GetTemplateName(ProjectType projectType, LanguageId languageId)
		{
			foreach(ProjectTemplates pt in projectTypes)
			{
				// Language is compared by equality, so a combined value such as CSharp|VisualBasic
				// matches no entry. Example: ClassLibrary with VisualBasic returns Windows\Class
				// Library.
				if (pt.LanguageId== languageId && pt.ProjectType == projectType)
				{
					return pt.TemplateName;
				}
			}
			// A literal marker string is returned instead of null, so callers that need to detect
			// a miss compare against it.
			return "not found";
		}
	}
	#endregion

	/// <summary>
	/// Summary description for ProjectTemplates.
	/// </summary>
	public struct ProjectTemplates
	{
		/// <summary>
		/// Set only by the constructor and exposed through read-only properties, so a table entry
		/// cannot change after creation.
		/// </summary>
		private ProjectType type;
		private LanguageId language;
		private string templateName;
		
		public ProjectTemplates(ProjectType type, LanguageId language,string templateName)
		{
			this.type = type;
			this.language = language;
			this.templateName = templateName;
		}

		public ProjectType ProjectType
		{
			get
			{
				return this.type;
			}
		}

		public LanguageId LanguageId
		{
			get
			{
				return this.language;
			}
		}

		public string TemplateName
		{
			get
			{
				return this.templateName;
			}
		}

	}
}
