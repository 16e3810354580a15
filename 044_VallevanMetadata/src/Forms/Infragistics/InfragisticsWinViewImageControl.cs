/*
 * Describes the image viewer control for a field: a fixed class name, a 240x200 size that ignores
 * the field, the "viewImage" prefix, and neither SuspendLayout nor BeginInit.
 */
using Vallevan.Metadata;

namespace Vallevan.Metadata.Forms.Infragistics
{
	public class InfragisticsWinViewImageControl : IControlType
	{
		#region Constructors

		public InfragisticsWinViewImageControl()
		{
		}	

		#endregion
	
		#region Properties

		public string ClassName
		{
			get 
			{
				return "ViewImageControl";
			}
		}

		public Size Size
		{
			get {return new System.Drawing.Size(240,200);}
		}
	
		public string Prefix
		{
			get {return "viewImage";}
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
