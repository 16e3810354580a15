/*
 * Describes the Infragistics calendar combo as a control type: its class name, a fixed 121 by 21
 * size, the "date" prefix, and only ShouldBeginInit true.
 */
namespace Vallevan.Metadata.Forms.Infragistics
{
	public class InfragisticsWinDatePicker : IControlType
	{
		public string ClassName
		{
			get { return "Infragistics.Win.UltraWinSchedule.UltraCalendarCombo"; }
		}

		public Size Size
		{
			get { return new Size(121, 21); }
		}

		public string Prefix
		{
			get { return "date"; }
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
