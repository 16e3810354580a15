using Vallevan.AddIns.Helper;
using Jalnora.Template.Helper;


namespace Vallevan.AddIns.SmartDeviceGenerator
{
	/// <summary>
	/// Project types and languages for the Smart Devices Add-In
	/// </summary>
	public class AddInWinConfiguration : IVallevanAddInConfiguration	
	{		
		#region IVallevanAddInConfiguration Members

		/// <summary>
		/// Both languages are offered; the flags are combined so one value can carry either choice.
		/// </summary>
		public LanguageId Languages
		{
			get
			{
				return LanguageId.CSharp | LanguageId.VisualBasic;
			}
		}

		public ProjectType ProjectTypes
		{
			get
			{
				return ProjectType.SmartDevices;
			}
		}
		

		#endregion
	}
}
