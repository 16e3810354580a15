using Vallevan.AddIns.Helper;

using Jalnora.Template.Helper;

#pragma warning disable 618, 612

namespace Vallevan.AddIns.HelpGenerator
{
	public class AddInWinConfiguration : IVallevanAddInConfiguration
	{
		#region IVallevanAddInConfiguration Members

		// Defines what languages are supported by AddIn
		public LanguageId Languages
		{
			get
			{
				// Flags combine, so the add-in is offered for both C# and VB projects.
				return LanguageId.CSharp | LanguageId.VisualBasic;
			}
		}

		// Defines what projects types are necessary to propose the AddIn
		public ProjectType ProjectTypes
		{
			get
			{
				return ProjectType.TemplateProject | ProjectType.WindowsProject;
			}
		}

		#endregion
	}
}
