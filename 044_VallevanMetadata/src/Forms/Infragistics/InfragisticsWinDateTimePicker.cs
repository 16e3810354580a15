/*
 * Describes the Infragistics date-time editor as a control type: its class name, a fixed 160 by 21
 * size, the "dateTime" prefix, and only ShouldBeginInit true.
 */
namespace Vallevan.Metadata.Forms.Infragistics
{
	public class InfragisticsWinDateTimePicker : IControlType
	{
		public string ClassName
		{
			get { return "Infragistics.Win.UltraWinEditors.UltraDateTimeEditor"; }
		}

		public Size Size
		{
			get { return new Size(160, 21); }
		}

		public string Prefix
		{
			get { return "dateTime"; }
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
