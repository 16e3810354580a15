/*
 * Describes the Infragistics check editor as a control type: its class name, a fixed 20 by 20
 * size, the "check" prefix, and both layout flags false.
 */
namespace Vallevan.Metadata.Forms.Infragistics
{
	public class InfragisticsWinCheckBox : IControlType
	{
		public string ClassName
		{
			get { return "Infragistics.Win.UltraWinEditors.UltraCheckEditor"; }
		}

		public Size Size
		{
			get { return new Size(20, 20); }
		}

		public string Prefix
		{
			get { return "check"; }
		}

		public bool ShouldSuspendLayout
		{
			get { return false; }
		}

		public bool ShouldBeginInit
		{
			get { return false; }
		}
	}
}
