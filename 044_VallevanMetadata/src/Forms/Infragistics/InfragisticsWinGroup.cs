/*
 * Describes the Infragistics group box as a control type: Size is 0 by 0, the prefix is "group",
 * and both layout flags are true.
 */
namespace Vallevan.Metadata.Forms.Infragistics
{
	public class InfragisticsWinGroup : IControlType
	{
		public string ClassName
		{
			get { return "Infragistics.Win.Misc.UltraGroupBox"; }
		}

		public Size Size
		{
			get { return new Size(0, 0); }
		}

		public string Prefix
		{
			get { return "group"; }
		}

		public bool ShouldSuspendLayout
		{
			get { return true; }
		}

		public bool ShouldBeginInit
		{
			get { return true; }
		}
	}
}
