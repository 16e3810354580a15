/*
 * Declares the languages and project kind this smart device component add-in accepts: C# or Visual
 * Basic, always as a component library project.
 */
using Vallevan.AddIns.Helper;
using Jalnora.Template.Helper;

namespace Vallevan.AddIns.SmartDeviceGeneratorComponent
{
	public class AddInWinConfiguration : IVallevanAddInConfiguration
	{
		
		#region IVallevanAddInConfiguration Members

		public Jalnora.Template.Helper.LanguageId Languages
		{
			get
			{
				return LanguageId.CSharp|LanguageId.VisualBasic;
			}
		}
        public ProjectType ProjectTypes
		{
			get
			{
				return ProjectType.ComponentLibrary;
			}
		}

		#endregion	
	}
}
