/*
 * Describes a tab page control for form generation: a fixed class name, a fixed 12x12 size and no
 * name prefix. It requests neither SuspendLayout nor BeginInit, unlike the tab control, which
 * requests both.
 */
using Vallevan.Metadata;

namespace Vallevan.Metadata.Forms.Infragistics
{
	public class InfragisticsWinTabPage : IControlType
	{
		public InfragisticsWinTabPage()
		{
		}	
	
		#region Properties

		public string ClassName
		{
			get 
			{
				return "Infragistics.Win.UltraWinTabControl.UltraTabPageControl";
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
			get {return false;}
		}

		public bool ShouldBeginInit
		{
			get {return false;}
		}

		#endregion
	}
}
