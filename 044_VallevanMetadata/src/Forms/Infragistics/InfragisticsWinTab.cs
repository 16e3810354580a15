/*
 * Describes a tab control for form generation: a fixed class name, a fixed 12x12 size, no name
 * prefix, and both SuspendLayout and BeginInit requested.
 */
using Vallevan.Metadata;

namespace Vallevan.Metadata.Forms.Infragistics
{
	public class InfragisticsWinTab : IControlType
	{
		public InfragisticsWinTab()
		{
		}	
	
		#region Properties

		public string ClassName
		{
			get 
			{
				return "Infragistics.Win.UltraWinTabControl.UltraTabControl";
			}
		}

		public Size Size
		{
			get 
			{
				return new System.Drawing.Size(12,12);		
			}
		}
	
		public string Prefix
		{
			get {return "";}
		}
	
		public bool ShouldSuspendLayout
		{
			get {return true;}
		}

		public bool ShouldBeginInit
		{
			get {return true;}
		}

		#endregion
	}
}
