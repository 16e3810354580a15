/*
 * Describes the Infragistics grid as a control type: its class name, a fixed 600 by 200 size, the
 * "grid" prefix, and only ShouldBeginInit true.
 */
namespace Vallevan.Metadata.Forms.Infragistics
{
	public class InfragisticsWinGrid : IControlType
	{
		public string ClassName
		{
			get { return "Infragistics.Win.UltraWinGrid.UltraGrid"; }
		}

		public Size Size
		{
			get { return new Size(600, 200); }
		}

		public string Prefix
		{
			get { return "grid"; }
		}

		public bool ShouldSuspendLayout
		{
			get { return false; }
		}

		public bool ShouldBeginInit
		{
			get { return true; }
		}
	}
}
